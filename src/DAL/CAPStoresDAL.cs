using System;
using System.Data;
using Npgsql;

namespace NsCAPDAL
{
    public class CAPStoresDAL
    {
        // hostel stores
        // the items of the category with their opening balance and the quantities received and issued since
        public DataTable GetHostelStockRegister(string categoryid)
        {
            return CAPDB.GetDataTable("select i.itemid, i.itemname, i.itemrate, i.itemunits, i.opbalance, " +
                "coalesce((select sum(r.quantity) from tblHostelReceipts r where r.itemid = i.itemid), 0) as rcvdqty, " +
                "coalesce((select sum(s.quantity) from tblHostelIssues s where s.itemid = i.itemid), 0) as issuedqty " +
                "from tblHostelItems i where i.categoryid = cast(@categoryid as int) order by i.itemname",
                new NpgsqlParameter("@categoryid", categoryid));
        }
    }
}
