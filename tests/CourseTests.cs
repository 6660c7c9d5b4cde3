/*
 * Exercises the course, branch, semester, section and regulation lookups through Site.Call,
 * checking the returned HTML for an administrator, for user 9101 and for an unsigned or empty
 * sign-in. The one-time setup Rows must run first. It creates or reuses the courses A-BT and A-MBA
 * and reseeds the rows of A-BT. It stores the generated ids in c, m and b1 so the tests can build
 * the option values they expect. A-MBA deliberately gets no rows so the last test can check empty
 * output. tblBranchSections, tblRegulations, tblUserCourses and tblUserBranches are emptied whole,
 * not just for this area.
 */
using System;
using System.Collections;
using NUnit.Framework;

namespace CAP.Tests
{
    // courses 'A-BT', 'A-MBA', rollnos 'A1..', user 9101
    public class CourseTests
    {
        /// <summary>
        /// Both strings go to Site.SignIn and differ in UserId and LevelId. The tests expect Admin
        /// to see every course, and User to see only the course that tblUserCourses maps to 9101.
        /// </summary>
        const string Admin = "UserId=5&LevelId=1", User = "UserId=9101&LevelId=2";
        /// <summary>
        /// c and m hold the ids of A-BT and A-MBA, and b1 holds the id of branch ACS under A-BT.
        /// Only Rows sets them, so they stay zero until the one-time setup has run.
        /// </summary>
        int c, m, b1;

        /// <summary>
        /// Convert.ToInt32 accepts whatever boxed numeric type Site.Scalar returns, unlike the
        /// direct unboxing cast in LookupTests.Id.
        /// </summary>
        internal static int Id(string sql) => Convert.ToInt32(Site.Scalar(sql));

        // kept, so that its id stays small (SaveCoursesCertificates holds it in a byte)
        internal static int Course(string name)
        {
            // The insert runs only when no course of that name exists, so reruns reuse the same
            // row. The select below then reads the id whether the row is new or old.
            Site.Sql("insert into tblCourses (coursename) select '" + name + "' where not exists (select 1 from tblCourses where coursename = '" + name + "')");
            return Id("select courseid from tblCourses where coursename = '" + name + "'");
        }

        /// <summary>
        /// Looks a semester up by name within course c only, so the tests can match its generated
        /// id in an option value.
        /// </summary>
        int Sem(string name) => Id("select semesterid from tblSemesters where semestername = '" + name + "' and courseid = " + c);

        /// <summary>
        /// Each call builds a separate Site object and signs it in with the given string.
        /// </summary>
        static Site As(string user)
        {
            Site site = new Site();
            site.SignIn(user);
            return site;
        }

        [OneTimeSetUp]
        public void Rows()
        {
            c = Course("A-BT");
            m = Course("A-MBA");
            // Deletes come before inserts so every run starts from the same rows. The students get
            // batches 2024, 2023, 2021 and 2020, but only 2024 and 2023 have a semester, and A-V
            // has no batch. The by-batch test expects 2021 and 2020 to show up as alumni. Only
            // A-BT gets regulations and the mapping to user 9101.
            Site.Sql(string.Format(@"delete from tblBranches where courseid = {0}; delete from tblSemesters where courseid = {0}; delete from tblStudents where rollno like 'A1%';
                delete from tblBranchSections; delete from tblRegulations; delete from tblUserCourses; delete from tblUserBranches;
                insert into tblBranches (courseid, branch, branchname) values ({0}, 'ACS', 'A-CS'), ({0}, 'AEC', 'A-EC');
                insert into tblSemesters (courseid, semestername, batch) values ({0}, 'A-I', 2024), ({0}, 'A-III', 2023), ({0}, 'A-V', null);
                insert into tblStudents (rollno, studentname, courseid, batch) select 'A1' || b, 'A-S', {0}, b from unnest(array[2024, 2023, 2021, 2020]) b;
                insert into tblUserCourses values (9101, {0}); insert into tblRegulations values ({0}, 'AR20'), ({0}, 'AR23');", c));
            // The branch id is generated by the database, so it is read back here. The next
            // statement needs it, which is why it can't join the batch above. Its section count 3
            // matches the three sections A, B and C that LoadBranchSectionsListsTheSections
            // expects.
            b1 = Id("select branchid from tblBranches where branch = 'ACS' and courseid = " + c);
            Site.Sql(string.Format("insert into tblUserBranches values (9101, {1}); insert into tblBranchSections values ({0}, {1}, 2024, 3)", c, b1));
        }

        /// <summary>
        /// mode is passed as semesterorbatch, 'S' or 'B' in these tests. Item 0 of the result is
        /// the branch select and item 1 the semester or batch select.
        /// </summary>
        IList BranchesAndSemesters(string user, char mode) => (IList)As(user).Call("LoadBranchAndSemestersDropDown", new { courseid = c, branchcontrolid = "b",
            branchonchangemethod = "", branchdefaultall = false, semestercontrolid = "s", semesteronchangemethod = "", semesterdefaultall = false, semesterorbatch = mode });

        /// <summary>
        /// Always asks for batch 2024, the batch of the single tblBranchSections row, using a Site
        /// that is not signed in.
        /// </summary>
        object Sections(int branch) => new Site().Call("LoadBranchSections", new { courseid = c, branchid = branch, batch = 2024, defaulttext = "", controlid = "x" });
        object Regulations(int course) => new Site().Call("LoadRegulations", new { courseid = course, controlid = "r", isdefaultall = false });
        /// <summary>
        /// Item 0 holds the branch rows and item 1 the semester rows.
        /// </summary>
        IList CheckList(int course) => (IList)new Site().Call("LoadBranchAndSemestersCheckList", new { courseid = course, branchcontrolid = "tb", semestercontrolid = "ts" });

        [Test]
        public void LoadCoursesListsAllToAnAdministrator()
        {
            // Contains is used rather than AreEqual because an administrator gets every row in
            // tblCourses, including the B- courses that LookupTests inserts.
            StringAssert.Contains("<option value='" + m + "'>A-MBA</option>", (string)As(Admin).Call("LoadCourses", new { controlid = "d", onchangemethod = "", isdefaultall = false }));
        }

        [Test]
        public void LoadCoursesGivesOthersTheirOwnAndNobodyNone()
        {
            var args = new { controlid = "d", onchangemethod = "", isdefaultall = true };
            // With isdefaultall true, -All- with value 0 leads the list. After it comes only A-BT,
            // the one course mapped to 9101.
            Assert.AreEqual("<select id='d' ><option value='0'>-All-</option><option value='" + c + "'>A-BT</option></select>", As(User).Call("LoadCourses", args));
            Assert.AreEqual("<select id='d' ><option value='0'>-All-</option></select>", As("").Call("LoadCourses", args));
        }

        [Test]
        public void LoadBranchAndSemestersDropDownListsTheCourse()
        {
            IList html = BranchesAndSemesters(Admin, 'S');
            // In 'S' mode the first branch is marked selected. Its title carries the branch code
            // and its text the branch name.
            StringAssert.Contains("<option selected='selected' value='" + b1 + "' title='ACS'>A-CS</option><option  value='", (string)html[0]);
            // The semester option id joins the course name and the semester name, and the title
            // carries the batch.
            StringAssert.Contains("<option id='A-BT A-I' value='" + Sem("A-I") + "' title='2024'>A-I</option>", (string)html[1]);
        }

        [Test]
        public void BranchAndSemestersByBatchAddAlumniAndFollowTheUser()
        {
            // In 'B' mode the batches of the semesters come first. Then the student batches 2021
            // and 2020, which have no semester, follow as alumni with value -1, newest first.
            StringAssert.EndsWith("' title='A-III'>2023</option><option id='2021' value='-1' title='alumni'>2021</option><option id='2020' value='-1' title='alumni'>2020</option></select>",
                (string)BranchesAndSemesters(Admin, 'B')[1]);
            // User 9101 gets only ACS, because tblUserBranches maps it to b1 alone.
            StringAssert.EndsWith("-Branch-</option><option selected='selected' value='" + b1 + "' title='ACS'>A-CS</option></select>", (string)BranchesAndSemesters(User, 'B')[0]);
        }

        [Test]
        public void LoadBranchesDropDownListsTheUsersBranches()
        {
            // Unlike the 'B' dropdown for the same user, no option here is marked selected.
            StringAssert.EndsWith("-Branch-</option><option  value='" + b1 + "' title='ACS'>A-CS</option></select>", (string)As(User).Call("LoadBranchesDropDown",
                new { courseid = c, branchcontrolid = "b", branchonchangemethod = "", branchdefaultall = false }));
        }

        [Test]
        public void LoadBranchSectionsListsTheSections()
        {
            Assert.AreEqual("<select id='x'><option selected='selected' value='1'>Section- A</option><option  value='2'>Section- B</option><option  value='3'>Section- C</option></select>", Sections(b1));
        }

        [Test]
        public void SectionsWithoutARowAreOneAndForAllBranchesDisabled()
        {
            // Branch 0 has no section row and gets a single Section A. Branch -1 gets a disabled
            // select holding only -Section-.
            Assert.AreEqual("<select id='x'><option selected='selected' value='1'>Section- A</option></select>", Sections(0));
            Assert.AreEqual("<select id='x' disabled='disabled'><option value='0'>-Section-</option></select>", Sections(-1));
        }

        [Test]
        public void LoadRegulationsListsTheCourses()
        {
            Assert.AreEqual("<select id='r'><option value='0'>-Select-</option><option value='AR20'>AR20</option><option value='AR23'>AR23</option></select>", Regulations(c));
        }

        [Test]
        public void LoadBranchAndSemestersCheckListListsTheCourse()
        {
            IList html = CheckList(c);
            // The checkbox handler receives the control id and a row index that starts at 0.
            StringAssert.Contains("value='" + b1 + "' onclick=\"OnClickRowCheckBox('tb',0)\"/></td><td align='left'>A-CS<", (string)html[0]);
            // Semester rows are named by their batch, so A-III sits in a row named 2023.
            StringAssert.Contains("<tr name='2023'><td align='left'><input type='checkbox' value='" + Sem("A-III") + "'", (string)html[1]);
        }

        [Test]
        public void ACourseWithoutRowsGivesEmptyLists()
        {
            // A-MBA has no regulations or branches, so only -Select- remains and the branch check
            // list is an empty string.
            Assert.AreEqual("<select id='r'><option value='0'>-Select-</option></select>", Regulations(m));
            Assert.AreEqual("", CheckList(m)[0]);
        }
    }
}
