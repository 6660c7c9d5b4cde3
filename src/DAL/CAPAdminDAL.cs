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
