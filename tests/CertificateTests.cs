/*
 * Tests the student and staff certificate web methods against a real database and real files under
 * Site.Root. SetUp reuses CourseTests.Course and Id through the static import. It rebuilds the
 * rows: course A-C with certificates 201 and 202, student A2001 in A-C with one semester and one
 * branch, and A2002 in A-N with neither. It then signs in before each test. The tests check the
 * HTML the show methods build, the table rows the saves leave, and how uploaded scans move from
 * TempPhotos into scannedfiles or staffscannedfiles.
 */
using System.Collections;
using System.IO;
using NUnit.Framework;
using static CAP.Tests.CourseTests;

namespace CAP.Tests
{
    // courses 'A-C', 'A-N', certificates 201-203, rollnos 'A2..', employee 'AE01', user 9101
    public class CertificateTests
    {
        /// <summary>
        /// a and n are the ids of courses A-C and A-N; sid and eid are the ids of student A2001 and
        /// employee AE01.
        /// </summary>
        int a, n, sid, eid;
        Site site = new Site();

        static string F(string folder, string name) => Path.Combine(Site.Root, folder, name);
        /// <summary>
        /// Writes a small placeholder file so the save and remove methods have a real file to move
        /// or delete.
        /// </summary>
        static void Put(string folder, string name) => File.WriteAllText(F(folder, name), "scan");
        string Show(string rollno) => (string)site.Call("ShowStudentCertificates", new { rollno });
        string ShowStaff(string code) => (string)site.Call("ShowStaffCertificates", new { employeecode = code });
        object Certs() => site.Call("LoadCertificatesCheckList", new { showsavebutton = true, savemethod = "" });
        IList CourseList(int course) => (IList)site.Call("GetCourseCertificates", new { courseid = course });
        /// <summary>
        /// Every save is for A2001. The id, file and mode arrays run in parallel by index, and the
        /// deleted-files argument is always a one-element array.
        /// </summary>
        object SaveStudent(int[] ids, string[] files, string[] modes, string deleted) => site.Call("SaveStudentCertificates",
            new { studentid = sid, rollno = "A2001", arrcertificateid = ids, arrfilename = files, arrmode = modes, arrdeletedfiles = new[] { deleted } });

        [SetUp]
        public void Rows()
        {
            a = Course("A-C");
            n = Course("A-N");
            // on conflict do nothing keeps certificates 201 to 203 across runs, while the deletes
            // clear earlier runs. The join using courseid pairs one semester with one branch, so
            // exactly one A2001 row is inserted.
            Site.Sql(string.Format(@"insert into tblCertificates values (201, 'A-Birth'), (202, 'A-TC'), (203, 'A-Marks') on conflict do nothing;
                delete from tblCoursesWithCertificates; delete from tblStudentCertificates; delete from tblchecklist; delete from tblEmployeeCertificates;
                delete from tblStudents where rollno like 'A2%'; delete from tblEmployees where employeecode = 'AE01'; delete from tblSemesters where courseid = {0};
                delete from tblBranches where courseid = {0}; insert into tblCoursesWithCertificates values ({0}, 201), ({0}, 202);
                insert into tblSemesters (courseid, semestername) values ({0}, 'A-II'); insert into tblBranches (courseid, branch, branchname) values ({0}, 'AME', 'A-Mech');
                insert into tblStudents (rollno, studentname, courseid, semesterid, branchid) select 'A2001', 'A-Ravi K', {0}, semesterid, branchid
                    from tblSemesters join tblBranches using (courseid) where courseid = {0};
                insert into tblStudents (rollno, studentname, courseid) values ('A2002', 'A-Ravi T', {1});
                insert into tblEmployees (employeecode, employeename, designation) values ('AE01', 'A-Lakshmi', 'A-Lecturer');", a, n));
            sid = Id("select studentid from tblStudents where rollno = 'A2001'");
            eid = Id("select employeeid from tblEmployees where employeecode = 'AE01'");
            // The temp file names used below start with this user id.
            site.SignIn("UserId=9101");
        }

        [Test]
        public void LoadCertificatesCheckListListsThem()
        {
            // Certificate 202 is the second row, so its checkbox passes index 1.
            StringAssert.Contains("value='202' onclick=\"OnClickRowCheckBox('tblcertificates',1)\"/></td><td align='left'>A-TC<", (string)Certs());
        }

        [Test]
        public void LoadCertificatesCheckListWithoutAnySaysSo()
        {
            Site.Sql("delete from tblCertificates");
            Assert.AreEqual("<span class='style24'>No certifcates data</span>", Certs());
        }

        [Test]
        public void GetCourseCertificatesGivesTheIdsOrOneZero()
        {
            CollectionAssert.AreEqual(new[] { 201, 202 }, CourseList(a));
            // A course with no certificates gives a single 0 rather than an empty list.
            CollectionAssert.AreEqual(new[] { 0 }, CourseList(n));
        }

        [Test]
        public void SaveCoursesCertificatesReplacesTheCourses()
        {
            // The new list 202, 203 replaces 201, 202 entirely.
            Assert.AreEqual("", site.Call("SaveCoursesCertificates", new { courseid = a, arrcertificateid = new[] { 202, 203 } }));
            CollectionAssert.AreEqual(new[] { 202, 203 }, CourseList(a));
        }

        [Test]
        public void ShowStudentCertificatesMarksTheSubmittedOnes()
        {
            // Seeds 201 as submitted with file x.jpg. Below, 201 must be checked, and 202 must
            // show a double space where the checked attribute would be.
            Site.Sql("insert into tblStudentCertificates values (" + sid + ", 201, 'S', now(), '', 'x.jpg')");
            string html = Show("A2001");
            StringAssert.Contains("name='" + sid + "'>", html);
            StringAssert.Contains("A-II</td></tr><tr><td align='right'>Branch:</td><td align='left'>AME<", html);
            StringAssert.Contains("value='201' checked='checked' ", html);
            StringAssert.Contains("title='A-TC' value='202'  ", html);
            StringAssert.Contains("/scannedfiles/x.jpg'", html);
        }

        [Test]
        public void ShowCertificatesAnswers()
        {
            // Unknown roll numbers and employee codes get the same message. A student whose course
            // has no certificates gets its own message.
            StringAssert.Contains(">Invalid roll number<", Show("A2999"));
            StringAssert.Contains(">Invalid roll number<", ShowStaff("AE99"));
            StringAssert.Contains(">No certificates to selected student course<", Show("A2002"));
        }

        [Test]
        public void SaveStudentCertificatesReplacesThemAndMovesNewFiles()
        {
            Put("TempPhotos", "9101_UC.jpg");
            // Mode N moves the temp scan to scannedfiles as studentid_certificateid with its
            // extension kept. Mode O with "-" keeps 202 marked without a file, and each saved
            // certificate adds one checklist row of transtype R.
            Assert.AreEqual("", SaveStudent(new[] { 201, 202 }, new[] { "9101_UC.jpg", "-" }, new[] { "N", "O" }, "-"));
            Assert.IsTrue(File.Exists(F("scannedfiles", sid + "_201.jpg")) && !File.Exists(F("TempPhotos", "9101_UC.jpg")));
            Assert.AreEqual(2L, Site.Scalar("select count(*) from tblchecklist where transtype = 'R'"));
            string html = Show("A2001");
            StringAssert.Contains("value='202' checked", html);
            StringAssert.Contains("/scannedfiles/" + sid + "_201.jpg", html);
            // a new scan in place of the one saved
            File.WriteAllText(F("TempPhotos", "9101_UC.jpg"), "rescan");
            // Naming the saved file as deleted while sending a new scan must replace its content
            // with the rescan.
            Assert.AreEqual("", SaveStudent(new[] { 201, 202 }, new[] { "9101_UC.jpg", "-" }, new[] { "N", "O" }, sid + "_201.jpg"));
            Assert.AreEqual("rescan", File.ReadAllText(F("scannedfiles", sid + "_201.jpg")));

            // Leaving 201 out removes its file and its checklist row, so only 202's row remains.
            Assert.AreEqual("", SaveStudent(new[] { 202 }, new[] { "-" }, new[] { "O" }, sid + "_201.jpg"));
            Assert.IsFalse(File.Exists(F("scannedfiles", sid + "_201.jpg")));
            Assert.AreEqual(1L, Site.Scalar("select count(*) from tblchecklist"));
            StringAssert.DoesNotContain("value='201' checked", Show("A2001"));
        }

        [Test]
        public void RemoveStudentCertificatesDeletesRowsAndFiles()
        {
            Site.Sql("insert into tblStudentCertificates values (" + sid + ", 201, 'S', now(), '', 'A2.jpg'); insert into tblchecklist (studentid, cid) values (" + sid + ", 201)");
            Put("scannedfiles", "A2.jpg");
            Put("EP", "A2.jpg");
            // The second name tries to reach the sibling EP folder; only the file inside
            // scannedfiles may be removed.
            Assert.AreEqual("", site.Call("RemoveStudentCertificates", new { studentid = sid, arrfilename = new[] { "A2.jpg", "../EP/A2.jpg" } }));
            Assert.IsTrue(File.Exists(F("EP", "A2.jpg")), "a file outside scannedfiles was deleted");
            File.Delete(F("EP", "A2.jpg"));
            Assert.AreEqual(0L, Site.Scalar("select (select count(*) from tblStudentCertificates) + (select count(*) from tblchecklist)"));
            Assert.IsFalse(File.Exists(F("scannedfiles", "A2.jpg")));
        }

        [Test]
        public void ShowStaffCertificatesMarksTheSubmittedOnes()
        {
            // Seeds 202 as submitted with e.jpg. 203 must show unchecked, 202 checked with its
            // staffscannedfiles link.
            Site.Sql("insert into tblEmployeeCertificates values (" + eid + ", 202, 'S', now(), 'e.jpg')");
            string html = ShowStaff("AE01");
            StringAssert.Contains("Designation:</td><td align='left'>A-Lecturer<", html);
            StringAssert.Contains("value='203'  ", html);
            StringAssert.Contains("value='202' checked='checked' ", html);
            StringAssert.Contains("onFileViewClcik('/staffscannedfiles/e.jpg')", html);
        }

        [Test]
        public void SaveStaffCertificatesReplacesThemAndMovesNewFiles()
        {
            Site.Sql("insert into tblEmployeeCertificates values (" + eid + ", 202, 'S', now(), '-')");
            Put("TempPhotos", "9101_EUC.pdf");
            // The employee had 202 saved without a file; saving only a new 201 must uncheck 202.
            // The scan keeps its .pdf extension as employeeid_201.pdf.
            Assert.AreEqual("", site.Call("SaveStaffCertificates", new { employeeid = eid, arrcertificateid = new[] { 201 },
                arrfilename = new[] { "9101_EUC.pdf" }, arrmode = new[] { "N" }, arrdeletedfiles = new[] { "-" } }));
            string file = F("staffscannedfiles", eid + "_201.pdf");
            Assert.IsTrue(File.Exists(file) && !File.Exists(F("TempPhotos", "9101_EUC.pdf")));
            File.Delete(file);
            string html = ShowStaff("AE01");
            StringAssert.Contains("value='201' checked", html);
            StringAssert.Contains("value='202'  ", html);
            StringAssert.Contains("/staffscannedfiles/" + eid + "_201.pdf", html);
        }

        [Test]
        public void RemoveStaffCertificatesDeletesRowsAndFiles()
        {
            Site.Sql("insert into tblEmployeeCertificates values (" + eid + ", 202, 'S', now(), 'AE.jpg')");
            Put("staffscannedfiles", "AE.jpg");
            // Removal must clear the employee's rows and delete the named file from
            // staffscannedfiles.
            Assert.AreEqual("", site.Call("RemoveStaffCertificates", new { employeeid = eid, arrfilename = new[] { "AE.jpg" } }));
            Assert.AreEqual(0L, Site.Scalar("select count(*) from tblEmployeeCertificates"));
            Assert.IsFalse(File.Exists(F("staffscannedfiles", "AE.jpg")));
        }

        [Test]
        public void StudentSearchbyNameFindsPartsOfNames()
        {
            // The lowercase word must find both A-Ravi students. The first is A2001, since A-Ravi
            // K sorts before A-Ravi T, and each entry is a dictionary keyed StudentId, RollNo and
            // StudentName.
            IList found = (IList)site.Call("StudentSearchbyName", new { searchword = "a-ravi" });
            IDictionary first = (IDictionary)found[0];
            Assert.AreEqual(new object[] { 2, sid, "A2001", "A-Ravi K" }, new[] { found.Count, first["StudentId"], first["RollNo"], first["StudentName"] });
            Assert.IsEmpty((IList)site.Call("StudentSearchbyName", new { searchword = "A-Nobody" }));
        }
    }
}
