using System;
using System.Data;
using Npgsql;

namespace NsCAPDAL
{
    public class CAPAdminDAL
    {
        // courses, branches, certificates, students and staff
        public DataTableCollection GetCourses(bool isdefaultall)
        {
            throw new NotImplementedException();
        }

        public DataTable GetUserCourses(int userid)
        {
            throw new NotImplementedException();
        }

        public DataSet GetUserBranchesAndSemesters(int userid, int courseid)
        {
            throw new NotImplementedException();
        }

        public DataSet GetBranchesAndSemestersByCourseId(int courseid)
        {
            throw new NotImplementedException();
        }

        public DataTable GetBatches(int courseid)
        {
            throw new NotImplementedException();
        }

        public DataTable GetBranchSections(int courseid, int branchid, int batch)
        {
            throw new NotImplementedException();
        }

        public DataTable GetRegulations(int courseid)
        {
            throw new NotImplementedException();
        }

        public DataTable GetCertificates()
        {
            throw new NotImplementedException();
        }

        public DataTable GetCertificatesByCourse(int courseid)
        {
            throw new NotImplementedException();
        }

        public string InsertUpdateCourseCertificates(DataTable coursecertificates, string deletecommand)
        {
            throw new NotImplementedException();
        }

        public DataSet GetStudentCertificates(string rollno)
        {
            throw new NotImplementedException();
        }

        public string InsertUpdateStudentCertificates(DataTable certificates, string deletecommand, DataTable checklist)
        {
            throw new NotImplementedException();
        }

        public string DeleteStudentCertificates(int studentid)
        {
            throw new NotImplementedException();
        }

        public DataSet ShowEmployeeCheckList(string employeecode, ref string isresignedorrelived)
        {
            throw new NotImplementedException();
        }

        public string SaveEmployeeCheckList(int employeeid, DataTable certificates, string[] a, string[] b)
        {
            throw new NotImplementedException();
        }

        public string DeleteStaffCertificates(int employeeid)
        {
            throw new NotImplementedException();
        }

        public DataTable GetStudentsByName(string searchword)
        {
            throw new NotImplementedException();
        }

        // agents, alumni, SMS login, reports and look-ups



        public DataTable GetAgents()
        {
            throw new NotImplementedException();
        }

        public string InsertUpdateAgent(int agentid, string agentcode, string agentname, string agentaddress, string contactno1, string contactno2)
        {
            throw new NotImplementedException();
        }

        public string DeleteAgent(int agentid)
        {
            throw new NotImplementedException();
        }

        public DataTable GetAlumniMasters()
        {
            throw new NotImplementedException();
        }

        public string updatesmsloginpwddetails(Int16 rowid, string userid, string senderid, string password)
        {
            throw new NotImplementedException();
        }

        public DataSet getloginpwddetails()
        {
            throw new NotImplementedException();
        }

        public DataSet GetStudentTakenNottakenList(Int16 batch, Int16 courseid, Int16 branchid, Int16 takenstatus, Int16 selectedradiovalue)
        {
            throw new NotImplementedException();
        }

        public DataSet Getsyllabuscoverage(int courseid, int branchid, int semesterid, int sectionid, string fromdate, string todate)
        {
            throw new NotImplementedException();
        }

        public DataTable GetVenues()
        {
            throw new NotImplementedException();
        }

        public DataTable GetOrganizations()
        {
            throw new NotImplementedException();
        }

        public DataTable GetComitteDesignations()
        {
            throw new NotImplementedException();
        }

        public DataTable GetResourceSpecializations()
        {
            throw new NotImplementedException();
        }

        // searching students and employees



        // one page of 20 rows (in name order) from the 1-based row startrow; count: all rows that match
        public DataTable GetSearchResults(string searchword, int startrow, ref int count)
        {
            DataTable dt = CAPDB.GetDataTable("select code, name, rtype, count(*) over () as total from (" +
                "select rollno as code, studentname as name, 'Student' as rtype from tblStudents " +
                "where strpos(lower(rollno), lower(@word)) > 0 or strpos(lower(studentname), lower(@word)) > 0 union all " +
                "select employeecode, employeename, 'Employee' from tblEmployees " +
                "where strpos(lower(employeecode), lower(@word)) > 0 or strpos(lower(employeename), lower(@word)) > 0) r " +
                "order by name, code, rtype limit 20 offset @startrow - 1",
                new NpgsqlParameter("@word", searchword), new NpgsqlParameter("@startrow", startrow));
            if (dt != null)
            {
                count = dt.Rows.Count > 0 ? Convert.ToInt32(dt.Rows[0]["total"]) : 0;
                dt.Columns.Remove("total");
            }
            return dt;
        }

        public DataTable GetStudentsByCourseBranch(int courseid, int branchid, int semesterid, int section, char status)
        {
            return CAPDB.GetDataTable("select rollno, studentname from tblStudents where courseid = @courseid and branchid = @branchid " +
                "and semesterid = @semesterid and section = @section and status = @status order by rollno",
                new NpgsqlParameter("@courseid", courseid), new NpgsqlParameter("@branchid", branchid),
                new NpgsqlParameter("@semesterid", semesterid), new NpgsqlParameter("@section", section),
                new NpgsqlParameter("@status", status.ToString()));
        }

        public DataTable StudentsSearch(string searchword)
        {
            return CAPDB.GetDataTable("select rollno as code, studentname as name from tblStudents " +
                "where strpos(lower(rollno), lower(@word)) > 0 or strpos(lower(studentname), lower(@word)) > 0 order by studentname, rollno",
                new NpgsqlParameter("@word", searchword));
        }
    }
}
