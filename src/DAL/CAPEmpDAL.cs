using System;
using System.Data;
using Npgsql;

namespace NsCAPDAL
{
    public class CAPEmpDAL
    {
        // library
        public DataTable GetPublisherPlaces()
        {
            throw new NotImplementedException();
        }

        public DataTable SearchBookTitle(string departmentids, string searchword)
        {
            throw new NotImplementedException();
        }

        public DataTable SearchBookAuthor(string searchword)
        {
            throw new NotImplementedException();
        }

        public DataTable SearchBookPublisher(string searchword)
        {
            throw new NotImplementedException();
        }

        public DataTable GetLibrarySubjects()
        {
            throw new NotImplementedException();
        }
    }
}
