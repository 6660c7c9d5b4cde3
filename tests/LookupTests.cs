/*
 * Checks lookup, save and report web methods through one shared Site, comparing returned lists of
 * dictionaries or HTML against rows the tests insert. Rows runs once first and seeds the rows the
 * later tests share. It clears earlier rows of this area (B- names, B10 roll numbers, employee
 * B901) and empties tblBookTitles and tblLibrarySubjects. It then seeds two courses, two branches
 * of B-TC1, one semester, one library subject and seven students with TC dates. course and cs keep
 * the ids of B-TC1 and its branch B-CS. Most tests clear the tables they check before inserting.
 * GetBookTitlesArray instead relies on the truncation done in Rows. Pick turns one returned item
 * into a short array of named values so expectations stay compact.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using NUnit.Framework;

namespace CAP.Tests
{
    public class LookupTests
    {
        /// <summary>
        /// One Site object serves every test in the fixture and is never signed in here.
        /// </summary>
        readonly Site site = new Site();
        int course, cs;

        // shared tables get only this area's rows: 'B-..' courses, 'B10..' roll numbers, employee 'B901'
        [OneTimeSetUp]
        public void Rows()
        {
            // Deletes run before inserts so reruns start alike. In the student insert, nullif(n,
            // 5) leaves B1005 without an applied date, and a null i leaves B1004 and B1005 without
            // an issued date. The left join on branch name keeps B1006, whose br is null, with no
            // branch. Joining 'B-TC' with cn puts B1006 in B-TC2 and the rest in B-TC1.
            Site.Sql("delete from tblStudents where rollno like 'B10%'; delete from tblBranches where branch like 'B-%'; delete from tblSemesters where semestername like 'B-%'; " +
                "delete from tblCourses where coursename like 'B-%'; delete from tblEmployees where employeecode = 'B901'; truncate tblBookTitles, tblLibrarySubjects; " +
                "insert into tblCourses (coursename) values ('B-TC1'), ('B-TC2'); insert into tblEmployees (employeecode, employeename) values ('B901', 'B Tutor'); " +
                "insert into tblBranches (courseid, branch, branchname) select courseid, b, b || ' Dept' from tblCourses, (values ('B-CS'), ('B-EC')) v(b) where coursename = 'B-TC1'; " +
                "insert into tblSemesters (courseid, semestername) select courseid, 'B-Sem 3' from tblCourses where coursename = 'B-TC1'; " +
                "insert into tblLibrarySubjects (subjectname, callno) values ('B-Maths', 'B510'); " +
                // B100n applied on 2024-03-0n (not B1005), got the TC on 2024-03-1i
                "insert into tblStudents (rollno, studentname, courseid, branchid, batch, tcapplieddate, tcissueddate) select 'B100' || n, 'B', c.courseid, b.branchid, y, " +
                "('2024-03-0' || nullif(n, 5))::date, ('2024-03-1' || i)::date from (values (1, 1, 'B-CS', 2020, 0), (2, 1, 'B-CS', 2020, 1), (3, 1, 'B-EC', 2020, 2), " +
                "(4, 1, 'B-CS', 2020, null), (5, 1, 'B-CS', 2020, null), (6, 2, null, 2020, 6), (7, 1, 'B-CS', 2021, 7)) v(n, cn, br, y, i) " +
                "join tblCourses c on c.coursename = 'B-TC' || cn left join tblBranches b on b.branch = br");
            // Ids are generated by the database, so they are read back after the seed.
            course = Id("select courseid from tblCourses where coursename = 'B-TC1'");
            cs = Id("select branchid from tblBranches where branch = 'B-CS'");
        }

        /// <summary>
        /// This is an unboxing cast, so it throws unless Site.Scalar returns a boxed int.
        /// </summary>
        static int Id(string sql) => (int)Site.Scalar(sql);

        /// <summary>
        /// Methods without parameters still get an empty anonymous object, and the result is cast
        /// to IList.
        /// </summary>
        IList Arr(string name, object args = null) => (IList)site.Call(name, args ?? new { });

        /// <summary>
        /// keys is split on spaces and each key is looked up in item i, keeping key order. For
        /// example, Pick(d, 1, "ItemName AvailableQuantity") gives { d[1]["ItemName"],
        /// d[1]["AvailableQuantity"] }.
        /// </summary>
        static object[] Pick(IList d, int i, string keys) => keys.Split(' ').Select(k => ((IDictionary)d[i])[k]).ToArray();

        [Test]
        public void SayHello() => Assert.AreEqual("Hello....B1", site.Call("SayHello", new { yourname = "B1" }));

        [Test]
        public void GetFilePath() => Assert.AreEqual("/EP/B1.pdf", site.Call("GetFilePath", new { foldername = "EP", filename = "B1.pdf" }));

        string Batches(int below, int above, bool present) =>
            (string)site.Call("LoadBatches", new { belownoofyears = below, abovenoofyears = above, defaulttext = "-B-", showpresentacademicyear = present });

        [Test]
        public void LoadBatches()
        {
            // The expected list follows the AcadamicYear value read from web.config. Below 1 and
            // above 3 give five options, y - 1 through y + 3, with y selected.
            int y = int.Parse(Regex.Match(File.ReadAllText(Site.Root + "/web.config"), "AcadamicYear\" value=\"(\\d+)").Groups[1].Value);
            Assert.AreEqual($"<select id='ddlbatch'><option value='0'>-B-</option><option value='{y - 1}'>{y - 1}</option><option value='{y}' selected='selected'>{y}</option>" +
                $"<option value='{y + 1}'>{y + 1}</option><option value='{y + 2}'>{y + 2}</option><option value='{y + 3}'>{y + 3}</option></select>", Batches(1, 3, false));
            // With showpresentacademicyear true and both ranges 0, the single option is the year
            // of UTC plus 330 minutes, not the configured year.
            y = DateTime.UtcNow.AddMinutes(330).Year;
            Assert.AreEqual($"<select id='ddlbatch'><option value='0'>-B-</option><option value='{y}' selected='selected'>{y}</option></select>", Batches(0, 0, true));
        }

        // none when empty; 'B-2', 'B-1' (and 'B3', which "b-" leaves out) come by name with their ids
        [TestCase("FillVenues", "tblVenues", "serialno", "venuename", "VenueId VenueName")]
        [TestCase("FillOrganizations", "tblOrganizations", "serialno", "organization", "OrganizationId OrganizationName")]
        [TestCase("FillComitteDesignations", "tblComitteDesignations", "designationid", "designation", "DesignationId Designation")]
        [TestCase("FillResourceSpecializations", "tblResourceSpecializations", "serialno", "specialization", "Specializationid Specialization")]
        [TestCase("GetPlacesArray", "tblPublisherPlaces", "placeid", "placename", "PlaceId PlaceName")]
        [TestCase("GetBookAuthorArray", "tblBookAuthors", "authorid", "authorname", "AuthorId AuthorName", true)]
        [TestCase("GetBookPublisherArray", "tblBookPublishers", "publisherid", "publishername", "PublisherId PublisherName", true)]
        public void Lookup(string method, string table, string idcol, string col, string keys, bool search = false)
        {
            // The searching methods get the lowercase word "b-". The expected count of 2 shows
            // 'B-1' and 'B-2' matching and 'B3' left out.
            object args = search ? new { searchword = "b-" } : null;
            // Truncating first is what lets the empty-table check hold.
            Site.Sql($"truncate {table}");
            Assert.IsEmpty(Arr(method, args));
            Site.Sql($"insert into {table} ({col}) values ('B-2'), ('B-1')" + (search ? ", ('B3')" : ""));
            IList d = Arr(method, args);
            Assert.AreEqual(2, d.Count);
            // B-1 is expected first even though it was inserted after B-2. Its id is read from the
            // table because it is generated.
            Assert.AreEqual(new object[] { Id($"select {idcol} from {table} where {col} = 'B-1'"), "B-1" }, Pick(d, 0, keys));
        }

        [Test]
        public void GetLibrarySubjectsArray() =>
            Assert.AreEqual(new object[] { Id("select subjectid from tblLibrarySubjects"), "B-Maths", "B510" }, Pick(Arr("GetLibrarySubjectsArray"), 0, "SubjectId SubjectName CallNo"));

        [Test]
        public void GetBookTitlesArray()
        {
            // Both titles get the seeded subject and the same departmentids: the comma-joined ids
            // of the B- branches. The lowercase search "algebra" is expected to match only
            // B-Algebra.
            Site.Sql("insert into tblBookTitles (title, subjectid, departmentids) select t, subjectid, (select string_agg(branchid::text, ',') from tblBranches where branch like 'B-%') " +
                "from tblLibrarySubjects, (values ('B-Algebra'), ('B-Calc')) v(t)");
            IList d = Arr("GetBookTitlesArray", new { searchword = "algebra" });
            Assert.AreEqual(1, d.Count);
            // limit 1 is enough because both titles store the same departmentids. DepartmentNames
            // is expected to resolve those ids to "B-CS,B-EC". CallNo and SubjectName come from
            // the subject row.
            Assert.AreEqual(new object[] { Id("select titleid from tblBookTitles where title like '%Algebra'"), "B-Algebra", "B510", Id("select subjectid from tblLibrarySubjects"),
                Site.Scalar("select departmentids from tblBookTitles limit 1"), "B-CS,B-EC", "B-Maths" }, Pick(d, 0, "TitleId BookTitle CallNo SubjectId DepartmentIds DepartmentNames SubjectName"));
        }

        [Test]
        public void GetHostelItemsArray()
        {
            // Available quantity for B-Rice works out as opening 10 + receipts 5 + 2.25 − issue 3
            // = 14.25. B-Salt keeps its opening 4. B-Soap is in category 8, so category 9 yields
            // two items, with Rice first.
            Site.Sql("truncate tblHostelReceipts, tblHostelIssues, tblHostelItems; " +
                "insert into tblHostelItems (categoryid, itemname, itemrate, itemunits, opbalance) values (9, 'B-Salt', 20, 'kg', 4), (9, 'B-Rice', 42.5, 'kg', 10), (8, 'B-Soap', 30, 'no', 5); " +
                "insert into tblHostelReceipts (itemid, quantity) select itemid, q from tblHostelItems, (values (5), (2.25)) v(q) where itemname = 'B-Rice'; " +
                "insert into tblHostelIssues (itemid, quantity) select itemid, 3 from tblHostelItems where itemname = 'B-Rice'");
            IList d = Arr("GetHostelItemsArray", new { categoryid = 9 });
            Assert.AreEqual(2, d.Count);
            Assert.AreEqual(new object[] { Id("select itemid from tblHostelItems where itemname = 'B-Rice'"), "B-Rice", 42.5m, 14.25m, "kg" }, Pick(d, 0, "ItemId ItemName UnitRate AvailableQuantity ItemUnits"));
            Assert.AreEqual(new object[] { "B-Salt", 4 }, Pick(d, 1, "ItemName AvailableQuantity"));
        }

        [Test]
        public void GetAlumniHistoryMasters()
        {
            // Only the 'O' row is expected at index 0. Its DataValue is read back from the table.
            Site.Sql("delete from tblAlumniMasters; insert into tblAlumniMasters (datatext, mtype) values ('B-MTech', 'Q'), ('B-Engineer', 'O')");
            IList d = Arr("GetAlumniHistoryMasters");
            Assert.AreEqual(new object[] { Id("select datavalue from tblAlumniMasters where mtype = 'O'"), "B-Engineer", "O" }, Pick(d, 0, "DataValue DataText MasterType"));
        }

        [Test]
        public void SmsLoginSavedThenUpdated()
        {
            // With tblSMSLogin empty, the form shows a blank user id and a Save button. Each save
            // returns an empty string. After the second save, with rowid 1, the form is expected
            // to show the second values and an Update button.
            Site.Sql("delete from tblSMSLogin");
            string form = (string)site.Call("getlogin", new { });
            StringAssert.Contains("id='txtuserid' value=''", form);
            StringAssert.Contains("value='Save'", form);
            Assert.AreEqual("", site.Call("savesmslogin", new { rowid = 0, USERID = "B1u", SENDERID = "B1s", PASSWORD = "B1p" }));
            Assert.AreEqual("", site.Call("savesmslogin", new { rowid = 1, USERID = "B2u", SENDERID = "B2s", PASSWORD = "B2p" }));
            form = (string)site.Call("getlogin", new { });
            foreach (string v in new[] { "txtuserid' value='B2u'", "txtpwd' value='B2p'", "txtsenderid' value='B2s'", "value='Update'" })
                StringAssert.Contains(v, form);
        }

        /// <summary>
        /// Wraps the TC report. taken picks students with or without an issued TC, and applied
        /// picks whether an applied date is required.
        /// </summary>
        string Tc(int batch, int courseid, int branchid, int taken, int applied) =>
            (string)site.Call("GetTcTakennotTekenreport", new { Batch = batch, Courseid = courseid, Branchid = branchid, Takenstatus = taken, Selectedradiovalue = applied });

        /// <summary>
        /// Builds one report row of four cells: serial number, roll number, TC date and applied
        /// date, with empty strings for missing dates.
        /// </summary>
        static string Row(object n, string roll, string tc, string app) => "<tr><td class='cellBorder'>" + string.Join("</td><td class='cellBorder'>", n, roll, tc, app) + "</td></tr>";

        [Test]
        public void TcReportByCourseAndBranch()
        {
            // Each group heading holds the course name and then the branch name. With branch -1
            // the B-TC1 students with a TC are grouped under B-CS and B-EC, and the serial number
            // keeps counting across groups. B1004 and B1005 have no TC, B1006 is in B-TC2 and
            // B1007 in batch 2021, so none of them appear.
            string h = "<tr class='reportHeading2WithBackground'><td class='cellBorder'>B-TC1</td><td class='cellBorder'>";
            StringAssert.EndsWith("AppliedDate</td></tr>" + h + "B-CS</td></tr>" + Row(1, "B1001", "10-03-2024", "01-03-2024") + Row(2, "B1002", "11-03-2024", "02-03-2024") +
                h + "B-EC</td></tr>" + Row(3, "B1003", "12-03-2024", "03-03-2024"), Tc(2020, course, -1, 1, 1));
        }

        [Test]
        public void TcReportFilters()
        {
            // taken 0 lists students without a TC. applied 1 keeps only B1004, which has an
            // applied date, while applied 0 also adds B1005 with both dates blank.
            StringAssert.EndsWith("B-CS</td></tr>" + Row(1, "B1004", "", "04-03-2024"), Tc(2020, course, cs, 0, 1));
            StringAssert.EndsWith(Row(1, "B1004", "", "04-03-2024") + Row(2, "B1005", "", ""), Tc(2020, course, cs, 0, 0));
            // Batch 0 and course 0 widen the report to every batch and course, bringing in B1007
            // and B1006. The B-TC2 heading ends right after the course cell because B1006 has no
            // branch.
            string all = Tc(0, 0, -1, 1, 1);
            StringAssert.Contains("B1007", all);
            StringAssert.Contains("<td class='cellBorder'>B-TC2</td></tr><tr>", all);
            // No student has batch 2019, so only the not-found row is expected.
            StringAssert.EndsWith("<tr><td>Student Data Not Found with DOA</td></tr>", Tc(2019, course, -1, 1, 1));
        }

        string Coverage(int section) => (string)site.Call("showsyllabuscoverage", new { Courseid = course, Branchid = cs,
            Semesterid = Id("select semesterid from tblSemesters where semestername = 'B-Sem 3'"), Sectionid = section, Fromdate = "01-08-2024", Todate = "31-08-2024" });

        [Test]
        public void SyllabusCoverage()
        {
            // The cross join with the two subjects makes six coverage rows. Section 1 has one date
            // inside the requested range and one after it, so two rows per subject remain. 33.33
            // is noucovered 1 over noutobecovered 3, times 100, to two decimals.
            Site.Sql("truncate tblSyllabusCoverage, tblSubjects; insert into tblSubjects (subjectname) values ('B-Maths'), ('B-Physics'); " +
                "insert into tblSyllabusCoverage (branchid, semesterid, section, subjectid, employeeid, uptodate, nopaspertt, cnopasondate, nopengaged, noutobecovered, noucovered, facultyremarks, hodremarks) " +
                "select b.branchid, s.semesterid, x, j.subjectid, e.employeeid, d::date, 5, 20, 18, 3, 1, 'B-leave', 'B-ok' from tblBranches b, tblSemesters s, tblEmployees e, tblSubjects j, " +
                "(values (1, '2024-08-10'), (1, '2024-09-20'), (2, '2024-08-12')) v(x, d) where b.branch = 'B-CS' and s.semestername = 'B-Sem 3' and e.employeecode = 'B901'");
            // # in the row template is replaced with the serial number and the subject name.
            string html = Coverage(1), r = "<tr class='cellBorder'><td>#</td><td>B Tutor</td><td>5</td><td>10-08-2024</td><td>20</td><td>18</td><td>3</td><td>1</td><td>33.33</td><td>B-leave</td><td>B-ok</td></tr>";
            // The Branch&Sec cell joins the branch code with the section letter, A for section 1.
            StringAssert.Contains(">B-CS Dept</td><td class='cellBorder'>Branch&Sec</td><td >B-CS,A</td><td class='cellBorder'>Semester</td><td >B-Sem 3<", html);
            StringAssert.EndsWith(r.Replace("#", "1</td><td>B-Maths") + r.Replace("#", "2</td><td>B-Physics") + "</table>", html);
            // Section 3 has no coverage rows, so the grid table is empty.
            StringAssert.EndsWith("id='tblgrid'></table>", Coverage(3));
        }
    }
}
