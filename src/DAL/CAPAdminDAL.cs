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
            return CAPDB.GetDataTable("select agentid, agentcode, agentname, agentaddress, contactno1, contactno2 from tblAgents order by agentname");
        }

        // agentid 0 adds a new agent, else updates that one
        public string InsertUpdateAgent(int agentid, string agentcode, string agentname, string agentaddress, string contactno1, string contactno2)
        {
            string sql = agentid == 0
                ? "insert into tblAgents (agentcode, agentname, agentaddress, contactno1, contactno2) values (@agentcode, @agentname, @agentaddress, @contactno1, @contactno2)"
                : "update tblAgents set agentcode = @agentcode, agentname = @agentname, agentaddress = @agentaddress, contactno1 = @contactno1, contactno2 = @contactno2 where agentid = @agentid";
            return CAPDB.Execute(sql, new NpgsqlParameter("@agentid", agentid), new NpgsqlParameter("@agentcode", agentcode),
                new NpgsqlParameter("@agentname", agentname), new NpgsqlParameter("@agentaddress", agentaddress),
                new NpgsqlParameter("@contactno1", contactno1), new NpgsqlParameter("@contactno2", contactno2));
        }

        public string DeleteAgent(int agentid)
        {
            return CAPDB.Execute("delete from tblAgents where agentid = @agentid", new NpgsqlParameter("@agentid", agentid));
        }

        public DataTable GetAlumniMasters()
        {
            return CAPDB.GetDataTable("select datavalue, datatext, mtype from tblAlumniMasters order by mtype, datatext");
        }

        // rowid 0 (the page's Save, when there is no row yet) adds the row, numbered after the last one; else updates that row
        public string updatesmsloginpwddetails(Int16 rowid, string userid, string senderid, string password)
        {
            string sql = rowid == 0
                ? "insert into tblSMSLogin (rowid, userid, senderid, password) select coalesce(max(rowid), 0) + 1, @userid, @senderid, @password from tblSMSLogin"
                : "update tblSMSLogin set userid = @userid, senderid = @senderid, password = @password where rowid = @rowid";
            return CAPDB.Execute(sql, new NpgsqlParameter("@rowid", rowid), new NpgsqlParameter("@userid", userid),
                new NpgsqlParameter("@senderid", senderid), new NpgsqlParameter("@password", password));
        }

        public DataSet getloginpwddetails()
        {
            return CAPDB.GetDataSet("select rowid, userid, password, senderid from tblSMSLogin order by rowid");
        }

        // batch 0: every batch, courseid 0: every course, branchid -1: every branch; takenstatus 1: TC issued, else not issued;
        // selectedradiovalue 1: only those who applied for a TC, else all. branch is '-1' for students of a course without branches
        public DataSet GetStudentTakenNottakenList(Int16 batch, Int16 courseid, Int16 branchid, Int16 takenstatus, Int16 selectedradiovalue)
        {
            return CAPDB.GetDataSet("select c.coursename, coalesce(b.branch, '-1') as branch, s.rollno, to_char(s.tcissueddate, 'DD-MM-YYYY') as tcdate, " +
                "to_char(s.tcapplieddate, 'DD-MM-YYYY') as appfortc from tblStudents s join tblCourses c on c.courseid = s.courseid " +
                "left join tblBranches b on b.branchid = s.branchid where (@batch = 0 or s.batch = @batch) and (@courseid = 0 or s.courseid = @courseid) " +
                "and (@branchid = -1 or s.branchid = @branchid) and (s.tcissueddate is not null) = (@takenstatus = 1) " +
                "and (@selectedradiovalue <> 1 or s.tcapplieddate is not null) order by c.coursename, b.branch, s.rollno",
                new NpgsqlParameter("@batch", batch), new NpgsqlParameter("@courseid", courseid), new NpgsqlParameter("@branchid", branchid),
                new NpgsqlParameter("@takenstatus", takenstatus), new NpgsqlParameter("@selectedradiovalue", selectedradiovalue));
        }

        // the coverage records of the section between the dates (dd-mm-yyyy), section shown as its letter
        public DataSet Getsyllabuscoverage(int courseid, int branchid, int semesterid, int sectionid, string fromdate, string todate)
        {
            return CAPDB.GetDataSet("select sm.semestername, b.branchname as deptname, chr(64 + v.section) as section, sb.subjectname, e.employeename as empname, " +
                "v.nopaspertt, to_char(v.uptodate, 'DD-MM-YYYY') as uptodate, v.cnopasondate, v.nopengaged, v.noutobecovered, v.noucovered, " +
                "round(v.noucovered * 100.0 / nullif(v.noutobecovered, 0), 2) as ucoveredpercent, v.facultyremarks, v.hodremarks " +
                "from tblSyllabusCoverage v join tblSemesters sm on sm.semesterid = v.semesterid join tblBranches b on b.branchid = v.branchid " +
                "join tblSubjects sb on sb.subjectid = v.subjectid join tblEmployees e on e.employeeid = v.employeeid " +
                "where sm.courseid = @courseid and v.branchid = @branchid and v.semesterid = @semesterid and v.section = @sectionid " +
                "and v.uptodate between to_date(@fromdate, 'DD-MM-YYYY') and to_date(@todate, 'DD-MM-YYYY') order by sm.semestername, sb.subjectname, v.uptodate",
                new NpgsqlParameter("@courseid", courseid), new NpgsqlParameter("@branchid", branchid), new NpgsqlParameter("@semesterid", semesterid),
                new NpgsqlParameter("@sectionid", sectionid), new NpgsqlParameter("@fromdate", fromdate), new NpgsqlParameter("@todate", todate));
        }

        public DataTable GetVenues()
        {
            return CAPDB.GetDataTable("select serialno, venuename from tblVenues order by venuename");
        }

        public DataTable GetOrganizations()
        {
            return CAPDB.GetDataTable("select serialno, organization from tblOrganizations order by organization");
        }

        public DataTable GetComitteDesignations()
        {
            return CAPDB.GetDataTable("select designationid, designation from tblComitteDesignations order by designation");
        }

        public DataTable GetResourceSpecializations()
        {
            return CAPDB.GetDataTable("select serialno, specialization from tblResourceSpecializations order by specialization");
        }

        // searching students and employees



        public DataTable GetSearchResults(string searchword, int startrow, ref int count)
        {
            throw new NotImplementedException();
        }

        public DataTable GetStudentsByCourseBranch(int courseid, int branchid, int semesterid, int section, char status)
        {
            throw new NotImplementedException();
        }

        public DataTable StudentsSearch(string searchword)
        {
            throw new NotImplementedException();
        }
    }
}
