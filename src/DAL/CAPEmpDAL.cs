/*
 * Read-only queries for the library screens. They cover lookup lists of publisher places and
 * subjects, plus case-insensitive substring searches over titles, authors and publishers. Each
 * returns a DataTable sorted by name, or null on a database error, through CAPDB.GetDataTable.
 * Search words go in as parameters.
 */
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
            return CAPDB.GetDataTable("select placeid, placename from tblPublisherPlaces order by placename");
        }

        // titles containing the word; departmentids "1,2": only titles for one of those departments, "" for all
        public DataTable SearchBookTitle(string departmentids, string searchword)
        {
            // Each title's departmentids text is split on commas. For example, "2,5" becomes
            // {2,5}, and the departments column joins the names of those branches in name order.
            // The && overlap test keeps the title for @departmentids "1,2" because both share "2",
            // but drops it for "3". An empty searchword makes the pattern '%%', which matches
            // every title. A % or _ typed in the word acts as a wildcard.
            return CAPDB.GetDataTable("select t.titleid, t.title, s.callno, t.subjectid, t.departmentids, s.subjectname, " +
                "(select string_agg(b.branch, ',' order by b.branch) from tblBranches b where b.branchid::text = any(string_to_array(t.departmentids, ','))) as departments " +
                "from tblBookTitles t join tblLibrarySubjects s on s.subjectid = t.subjectid where t.title ilike '%' || @searchword || '%' " +
                "and (@departmentids = '' or string_to_array(t.departmentids, ',') && string_to_array(@departmentids, ',')) order by t.title",
                new NpgsqlParameter("@searchword", searchword), new NpgsqlParameter("@departmentids", departmentids));
        }

        public DataTable SearchBookAuthor(string searchword)
        {
            // Same substring match as the title search: an empty word returns every author.
            return CAPDB.GetDataTable("select authorid, authorname from tblBookAuthors where authorname ilike '%' || @searchword || '%' order by authorname",
                new NpgsqlParameter("@searchword", searchword));
        }

        public DataTable SearchBookPublisher(string searchword)
        {
            return CAPDB.GetDataTable("select publisherid, publishername from tblBookPublishers where publishername ilike '%' || @searchword || '%' order by publishername",
                new NpgsqlParameter("@searchword", searchword));
        }

        public DataTable GetLibrarySubjects()
        {
            // Subjects carry callno; SearchBookTitle joins on subjectid to show the same call
            // number beside each title.
            return CAPDB.GetDataTable("select subjectid, subjectname, callno from tblLibrarySubjects order by subjectname");
        }
    }
}
