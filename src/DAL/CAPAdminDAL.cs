/*
 * Wraps each administrative query of the college system in its own method. These cover course,
 * branch, semester and certificate look-ups, the student and staff certificate checklists, agents,
 * SMS login rows, TC and syllabus-coverage reports, and name searches. Every method builds
 * PostgreSQL text with Npgsql parameters and passes it to the static CAPDB helpers. Reads go
 * through GetDataTable or GetDataSet, single commands through Execute, and the multi-step saves
 * through InTransaction, whose delegate runs every command on the connection and transaction it is
 * handed. The class keeps no state between calls, so callers may use any instance in any order.
 */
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
            // A null DataSet is passed on as null rather than touched. Otherwise the caller gets
            // the table collection, whose first table holds courseid and coursename in id order.
            DataSet ds = CAPDB.GetDataSet("select courseid, coursename from tblCourses order by courseid");
            return ds == null ? null : ds.Tables;
        }

        public DataTable GetUserCourses(int userid)
        {
            // Only courses linked to the user through tblUserCourses come back, so a user with no
            // links gets an empty table.
            return CAPDB.GetDataTable("select c.courseid, c.coursename from tblCourses c join tblUserCourses u on u.courseid = c.courseid"
                + " where u.userid = @userid order by c.courseid", new NpgsqlParameter("@userid", userid));
        }

        // semesters in course order: the last one with a batch holds the oldest batch on the rolls
        const string semestersql = "select s.semesterid, s.semestername, c.coursename || ' ' || s.semestername as semnamewithcourse, s.batch"
            + " from tblSemesters s join tblCourses c on c.courseid = s.courseid where s.courseid = @courseid order by s.semesterid";

        public DataSet GetUserBranchesAndSemesters(int userid, int courseid)
        {
            // The two statements joined by ';' return two result sets in one DataSet: the user's
            // branches of the course first, then the semesters from semestersql. Both statements
            // share the single @courseid parameter.
            return CAPDB.GetDataSet("select b.branchid, b.branch, b.branchname from tblBranches b join tblUserBranches u on u.branchid = b.branchid"
                + " where u.userid = @userid and b.courseid = @courseid order by b.branchid;" + semestersql,
                new NpgsqlParameter("@userid", userid), new NpgsqlParameter("@courseid", courseid));
        }

        public DataSet GetBranchesAndSemestersByCourseId(int courseid)
        {
            // Gives the same pair of result sets as GetUserBranchesAndSemesters, but with every
            // branch of the course instead of only those linked to a user.
            return CAPDB.GetDataSet("select branchid, branch, branchname from tblBranches where courseid = @courseid order by branchid;" + semestersql,
                new NpgsqlParameter("@courseid", courseid));
        }

        // the batches (years of joining) of the course's students, those on the rolls and those gone
        public DataTable GetBatches(int courseid)
        {
            // Distinct with descending order lists each year once, newest first, so batches 2019,
            // 2021, 2021 come back as 2021, 2019. Null batches are filtered out so no blank entry
            // appears.
            return CAPDB.GetDataTable("select distinct batch from tblStudents where courseid = @courseid and batch is not null order by batch desc",
                new NpgsqlParameter("@courseid", courseid));
        }

        public DataTable GetBranchSections(int courseid, int branchid, int batch)
        {
            // Returns one row with noofsections when sections are set for that course, branch and
            // batch, and an empty table otherwise.
            return CAPDB.GetDataTable("select noofsections from tblBranchSections where courseid = @courseid and branchid = @branchid and batch = @batch",
                new NpgsqlParameter("@courseid", courseid), new NpgsqlParameter("@branchid", branchid), new NpgsqlParameter("@batch", batch));
        }

        public DataTable GetRegulations(int courseid)
        {
            return CAPDB.GetDataTable("select regulation from tblRegulations where courseid = @courseid order by regulation",
                new NpgsqlParameter("@courseid", courseid));
        }

        public DataTable GetCertificates()
        {
            return CAPDB.GetDataTable("select cid, cname from tblCertificates order by cid");
        }

        public DataTable GetCertificatesByCourse(int courseid)
        {
            // Only certificate ids come back; their names live in tblCertificates and are read by
            // GetCertificates.
            return CAPDB.GetDataTable("select certificateid from tblCoursesWithCertificates where courseid = @courseid order by certificateid",
                new NpgsqlParameter("@courseid", courseid));
        }

        public string InsertUpdateCourseCertificates(DataTable coursecertificates, string deletecommand)
        {
            // The caller's deletecommand runs first, exactly as given and with no parameters, and
            // then one insert runs per row. For example, rows (5, 201) and (5, 202) give two
            // inserts after the delete.
            return CAPDB.InTransaction(delegate (NpgsqlConnection con, NpgsqlTransaction tran)
            {
                new NpgsqlCommand(deletecommand, con, tran).ExecuteNonQuery();
                foreach (DataRow dr in coursecertificates.Rows)
                {
                    NpgsqlCommand cmd = new NpgsqlCommand("insert into tblCoursesWithCertificates (courseid, certificateid) values (@courseid, @certificateid)", con, tran);
                    // DataRow lookup by name ignores case unless two columns differ only by case,
                    // so "Courseid" finds a courseid column. Certificateid goes through
                    // Convert.ToInt16, so a value above 32767 throws OverflowException.
                    cmd.Parameters.AddWithValue("@courseid", Convert.ToInt32(dr["Courseid"]));
                    cmd.Parameters.AddWithValue("@certificateid", Convert.ToInt16(dr["Certificateid"]));
                    cmd.ExecuteNonQuery();
                }
            });
        }

        // the student, and every certificate of the student's course with whether the student has submitted it
        public DataSet GetStudentCertificates(string rollno)
        {
            // The first result set uses left joins, so a student with no semester or branch still
            // appears with nulls, and an unknown rollno gives an empty first table. The second has
            // one row per certificate of the student's course, with cstatus 'true' when a
            // tblStudentCertificates row exists and fname '-' when it does not.
            return CAPDB.GetDataSet("select s.studentid, s.rollno, s.studentname, m.semestername, b.branch from tblStudents s"
                + " left join tblSemesters m on m.semesterid = s.semesterid left join tblBranches b on b.branchid = s.branchid where s.rollno = @rollno;"
                + "select c.cid as certificateid, c.cname, case when sc.cid is null then 'false' else 'true' end as cstatus, coalesce(sc.filefullname, '-') as fname"
                + " from tblStudents s join tblCoursesWithCertificates cc on cc.courseid = s.courseid join tblCertificates c on c.cid = cc.certificateid"
                + " left join tblStudentCertificates sc on sc.studentid = s.studentid and sc.cid = c.cid where s.rollno = @rollno order by c.cid",
                new NpgsqlParameter("@rollno", rollno));
        }

        public string InsertUpdateStudentCertificates(DataTable certificates, string deletecommand, DataTable checklist)
        {
            // The steps run in a fixed order: clear the stored certificates of each StudentId in
            // the table, insert every certificate row, run the caller's deletecommand, then insert
            // every checklist row.
            return CAPDB.InTransaction(delegate (NpgsqlConnection con, NpgsqlTransaction tran)
            {
                NpgsqlCommand cmd;
                foreach (DataRow dr in certificates.Rows)
                {
                    // The delete runs once per row. Three rows of the same student clear that
                    // student's certificates on the first pass and find nothing on the next two,
                    // and an empty certificates table clears nothing.
                    cmd = new NpgsqlCommand("delete from tblStudentCertificates where studentid = @studentid", con, tran);
                    cmd.Parameters.AddWithValue("@studentid", Convert.ToInt32(dr["StudentId"]));
                    cmd.ExecuteNonQuery();
                }
                foreach (DataRow dr in certificates.Rows)
                {
                    cmd = new NpgsqlCommand("insert into tblStudentCertificates (studentid, cid, originalzerox, dos, hallticketno, filefullname)"
                        + " values (@studentid, @cid, @originalzerox, @dos, @hallticketno, @filefullname)", con, tran);
                    cmd.Parameters.AddWithValue("@studentid", Convert.ToInt32(dr["StudentId"]));
                    cmd.Parameters.AddWithValue("@cid", Convert.ToInt16(dr["CId"]));
                    // DBNull.ToString() gives an empty string, so a missing value is stored as ''
                    // rather than null.
                    cmd.Parameters.AddWithValue("@originalzerox", dr["OriginalZerox"].ToString());
                    // DOS is bound as the row holds it, so its .NET type, or DBNull for null, sets
                    // the parameter.
                    cmd.Parameters.AddWithValue("@dos", dr["DOS"]);
                    cmd.Parameters.AddWithValue("@hallticketno", dr["hallticketno"].ToString());
                    cmd.Parameters.AddWithValue("@filefullname", dr["filefullname"].ToString());
                    cmd.ExecuteNonQuery();
                }
                // The caller's statement runs only after the certificate inserts and just before
                // the checklist inserts, so the checklist rows it removes are replaced within the
                // same delegate.
                new NpgsqlCommand(deletecommand, con, tran).ExecuteNonQuery();
                // serialno is numbered by the table
                foreach (DataRow dr in checklist.Rows)
                {
                    cmd = new NpgsqlCommand("insert into tblchecklist (studentid, cid, transtype, dot) values (@studentid, @cid, @transtype, @dot)", con, tran);
                    cmd.Parameters.AddWithValue("@studentid", Convert.ToInt32(dr["studentid"]));
                    cmd.Parameters.AddWithValue("@cid", Convert.ToInt16(dr["cid"]));
                    cmd.Parameters.AddWithValue("@transtype", dr["transtype"].ToString());
                    cmd.Parameters.AddWithValue("@dot", dr["dot"]);
                    cmd.ExecuteNonQuery();
                }
            });
        }

        public string DeleteStudentCertificates(int studentid)
        {
            // Both deletes travel in one command text, removing the student's certificates and
            // checklist rows for the same @studentid.
            return CAPDB.Execute("delete from tblStudentCertificates where studentid = @studentid; delete from tblchecklist where studentid = @studentid",
                new NpgsqlParameter("@studentid", studentid));
        }

        // the employee, and every certificate with whether the employee has submitted it
        public DataSet ShowEmployeeCheckList(string employeecode, ref string isresignedorrelived)
        {
            // The subquery finds the employee id by code. For an unknown code, the first table is
            // empty while the second still lists every certificate, each with sstatus 'N' and
            // filefullname '-'.
            DataSet ds = CAPDB.GetDataSet("select employeeid, employeecode, employeename, designation, departmentname, status from tblEmployees where employeecode = @employeecode;"
                + "select c.cid, c.cname, case when ec.cid is null then 'N' else 'Y' end as sstatus, coalesce(ec.filefullname, '-') as filefullname"
                + " from tblCertificates c left join tblEmployeeCertificates ec on ec.cid = c.cid"
                + " and ec.employeeid = (select employeeid from tblEmployees where employeecode = @employeecode) order by c.cid",
                new NpgsqlParameter("@employeecode", employeecode));
            // The ref argument is overwritten only when the employee is found and the status is
            // anything but "W". Otherwise it keeps the caller's value, so callers must set it
            // before the call.
            if (ds != null && ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows[0]["status"].ToString() != "W")
            {
                isresignedorrelived = ds.Tables[0].Rows[0]["status"].ToString();
            }
            return ds;
        }

        public string SaveEmployeeCheckList(int employeeid, DataTable certificates, string[] a, string[] b)
        {
            return CAPDB.InTransaction(delegate (NpgsqlConnection con, NpgsqlTransaction tran)
            {
                // Stored certificates are cleared by the employeeid argument. The inserts below
                // use each row's own EmployeeID column, and an empty table simply leaves the
                // employee with none.
                NpgsqlCommand cmd = new NpgsqlCommand("delete from tblEmployeeCertificates where employeeid = @employeeid", con, tran);
                cmd.Parameters.AddWithValue("@employeeid", employeeid);
                cmd.ExecuteNonQuery();
                foreach (DataRow dr in certificates.Rows)
                {
                    cmd = new NpgsqlCommand("insert into tblEmployeeCertificates (employeeid, cid, originalzerox, dos, filefullname)"
                        + " values (@employeeid, @cid, @originalzerox, @dos, @filefullname)", con, tran);
                    cmd.Parameters.AddWithValue("@employeeid", Convert.ToInt32(dr["EmployeeID"]));
                    cmd.Parameters.AddWithValue("@cid", Convert.ToInt16(dr["Cid"]));
                    cmd.Parameters.AddWithValue("@originalzerox", dr["OriginalZerox"].ToString());
                    cmd.Parameters.AddWithValue("@dos", dr["DOS"]);
                    cmd.Parameters.AddWithValue("@filefullname", dr["filefullname"].ToString());
                    cmd.ExecuteNonQuery();
                }
            });
        }

        public string DeleteStaffCertificates(int employeeid)
        {
            return CAPDB.Execute("delete from tblEmployeeCertificates where employeeid = @employeeid", new NpgsqlParameter("@employeeid", employeeid));
        }

        public DataTable GetStudentsByName(string searchword)
        {
            // The search word is concatenated into the ilike pattern, so matching ignores case and
            // any % or _ in it acts as a wildcard. An empty word becomes '%%', which matches every
            // non-null name.
            return CAPDB.GetDataTable("select studentid, rollno, studentname from tblStudents where studentname ilike '%' || @searchword || '%' order by studentname, rollno",
                new NpgsqlParameter("@searchword", searchword));
        }

        // agents, alumni, SMS login, reports and look-ups
        public DataTable GetAgents()
        {
            return CAPDB.GetDataTable("select agentid, agentcode, agentname, agentaddress, contactno1, contactno2 from tblAgents order by agentname");
        }

        // agentid 0 adds a new agent, else updates that one
        public string InsertUpdateAgent(int agentid, string agentcode, string agentname, string agentaddress, string contactno1, string contactno2)
        {
            // The insert leaves agentid for the table to assign. @agentid is bound in both cases,
            // but only the update text uses it, and an update to an id that does not exist changes
            // no rows.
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
            // Rows are grouped by mtype and sorted by text within each group.
            return CAPDB.GetDataTable("select datavalue, datatext, mtype from tblAlumniMasters order by mtype, datatext");
        }

        // rowid 0 (the page's Save, when there is no row yet) adds the row, numbered after the last one; else updates that row
        public string updatesmsloginpwddetails(Int16 rowid, string userid, string senderid, string password)
        {
            // The insert numbers the row from the table itself: an empty table gets coalesce(null,
            // 0) + 1 = 1, and rows 1 to 3 give 4. A nonzero rowid that matches no row updates
            // nothing.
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
            // Comparing two booleans picks the TC state: takenstatus 1 keeps students with a
            // tcissueddate, and any other value keeps those without one. The 0 and -1 tests
            // short-circuit their filters. Ordering uses the raw b.branch, so branchless rows sort
            // after named branches within a course, while only the output shows '-1'.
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
            // chr(64 + section) maps section 1 to 'A' and 2 to 'B'. The percent divides by nullif,
            // so 12 of 40 units gives 30.00 and 0 units to cover gives null instead of a division
            // error. The date range includes both ends.
            return CAPDB.GetDataSet("select sm.semestername, b.branchname as deptname, b.branch, chr(64 + v.section) as section, sb.subjectname, e.employeename as empname, " +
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
        // one page of 20 rows (in name order) from the 1-based row startrow; count: all rows that match
        public DataTable GetSearchResults(string searchword, int startrow, ref int count)
        {
            // count(*) over () is computed before limit, so total counts every match, not just the
            // page. The offset is startrow minus 1, so startrow 21 skips 20 rows and returns rows
            // 21 to 40. union all keeps a student and an employee with the same code as separate
            // rows.
            DataTable dt = CAPDB.GetDataTable("select code, name, rtype, count(*) over () as total from (" +
                "select rollno as code, studentname as name, 'Student' as rtype from tblStudents " +
                "where strpos(lower(rollno), lower(@word)) > 0 or strpos(lower(studentname), lower(@word)) > 0 union all " +
                "select employeecode, employeename, 'Employee' from tblEmployees " +
                "where strpos(lower(employeecode), lower(@word)) > 0 or strpos(lower(employeename), lower(@word)) > 0) r " +
                "order by name, code, rtype limit 20 offset @startrow - 1",
                new NpgsqlParameter("@word", searchword), new NpgsqlParameter("@startrow", startrow));
            if (dt != null)
            {
                // A page past the last match is empty and sets count to 0. A null table leaves
                // count as the caller passed it.
                count = dt.Rows.Count > 0 ? Convert.ToInt32(dt.Rows[0]["total"]) : 0;
                // The helper column is dropped, so callers see only code, name and rtype.
                dt.Columns.Remove("total");
            }
            return dt;
        }

        public DataTable GetStudentsByCourseBranch(int courseid, int branchid, int semesterid, int section, char status)
        {
            // All five filters must match exactly. The status char is sent as a one-character
            // string.
            return CAPDB.GetDataTable("select rollno, studentname from tblStudents where courseid = @courseid and branchid = @branchid " +
                "and semesterid = @semesterid and section = @section and status = @status order by rollno",
                new NpgsqlParameter("@courseid", courseid), new NpgsqlParameter("@branchid", branchid),
                new NpgsqlParameter("@semesterid", semesterid), new NpgsqlParameter("@section", section),
                new NpgsqlParameter("@status", status.ToString()));
        }

        public DataTable StudentsSearch(string searchword)
        {
            // This is the student half of GetSearchResults without paging. strpos matches the word
            // literally, so % and _ match only themselves, unlike the ilike search in
            // GetStudentsByName.
            return CAPDB.GetDataTable("select rollno as code, studentname as name from tblStudents " +
                "where strpos(lower(rollno), lower(@word)) > 0 or strpos(lower(studentname), lower(@word)) > 0 order by studentname, rollno",
                new NpgsqlParameter("@word", searchword));
        }
    }
}
