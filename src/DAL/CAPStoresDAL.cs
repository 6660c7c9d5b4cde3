using System;
using System.Data;
using Npgsql;

namespace NsCAPDAL
{
    public class CAPStoresDAL
    {
        // hostel stores
        public DataTable GetHostelStockRegister(string categoryid)
        {
            throw new NotImplementedException();
        }
    }
}
