/*
 * Tests the search page methods by posting to them the way the pages' script objects do. Each test
 * first deletes its own rows by a roll-number or code prefix (Q1 to Q4), then inserts fresh
 * students or employees straight into the database through Site. It then loads the page in a new
 * Site session and calls the method through ajax.axd with a JSON array of arguments. The checks
 * look for fragments of the HTML that comes back, so markup, spacing and quoting in the expected
 * strings must match exactly.
 */
using System;
using System.Text;
using System.Net.Http;
using NUnit.Framework;

namespace CAP.Tests
{
    // the [AjaxMethod]s of searchresults.aspx and studentsearch.aspx, called as the pages' script objects call them
    public class SearchTests
    {
        /// <summary>
        /// The page and method go into the query string and the arguments go in the body as a JSON
        /// array in the method's parameter order. Site.Post fails the test on any non-success
        /// status, so a server fault never reaches the caller as a string.
        /// </summary>
        static string Ajax(Site site, string page, string method, string args)
        {
            return site.Post("ajax.axd?type=" + page + "&method=" + method, new StringContent(args, Encoding.UTF8, "application/json"));
        }

        /// <summary>
        /// Values are pasted into the SQL text, so any quote in them must already be doubled, as in
        /// Q1''02. Branch 2 and semester 3 are fixed here, and the FillStudents test passes "2" and
        /// "3" to match them.
        /// </summary>
        static void Student(string rollno, string name, int courseid, int section, char status)
        {
            Site.Sql("insert into tblStudents (rollno, studentname, courseid, branchid, semesterid, section, status) values ('" +
                rollno + "', '" + name + "', " + courseid + ", 2, 3, " + section + ", '" + status + "')");
        }

        [Test]
        public void SearchFindsStudentsAndEmployeesByWord()
        {
            // Deleting first lets the test rerun, and the row numbers asserted below hold only if
            // these three rows are the sole matches for the word.
            Site.Sql("delete from tblStudents where rollno like 'Q1%'; delete from tblEmployees where employeecode like 'Q1%'");
            Student("Q1001", "Qzwarth Anna", 1, 1, 'R');
            Student("Q1''02", "Qzwarth O''Dell", 1, 1, 'R');
            Site.Sql("insert into tblEmployees (employeecode, employeename) values ('Q1E01', 'Qzwarth Bala')");
            Site site = new Site();
            string page = site.Get("searchresults.aspx");
            // Checks that the page emitted the script proxy with this parameter order, which the
            // argument arrays below follow.
            StringAssert.Contains("searchresults.ShowSearchResults = function (startrow, searchword, pageno, callback)", page);

            // The word is given in mixed case to check that matching ignores case; the other
            // arguments are startrow 1 and page 1.
            string html = Ajax(site, "searchresults", "ShowSearchResults", "[1, \"qzWARTH\", 1]");
            // The expected numbering follows the names alphabetically, with students and employees
            // in one list: Anna 1, Bala 2, O'Dell 3.
            StringAssert.Contains("<td>1</td><td align='left'>Q1001</td><td align='left'>Qzwarth Anna</td><td align='left'>Student</td>", html);
            StringAssert.Contains("studentprofile.aspx?rollno=Q1001", html);
            StringAssert.Contains("<td>2</td><td align='left'>Q1E01</td><td align='left'>Qzwarth Bala</td><td align='left'>Employee</td>", html);
            StringAssert.Contains("employeeprofile.aspx?ecode=Q1E01", html);
            StringAssert.Contains("<td>3</td><td align='left'>Q1&#39;02</td><td align='left'>Qzwarth O&#39;Dell</td>", html);
            StringAssert.Contains("studentprofile.aspx?rollno=Q1\\u002702')", html);
            // Three rows fit on one page, so no page list is drawn.
            StringAssert.DoesNotContain("ddlpages", html);
            // by code too
            StringAssert.Contains("Qzwarth Bala", Ajax(site, "searchresults", "ShowSearchResults", "[1, \"q1e0\", 1]"));
        }

        [Test]
        public void SearchPagesByTwentyRows()
        {
            Site.Sql("delete from tblStudents where rollno like 'Q2%'");
            // 23 rows fill one page of 20 and leave 3 for a second page. Padding the number to two
            // digits keeps name order the same as number order.
            for (int i = 1; i <= 23; i++)
                Student("Q2" + i.ToString("000"), "Qzpage " + i.ToString("00"), 1, 1, 'R');
            Site site = new Site();
            site.Get("searchresults.aspx");

            string first = Ajax(site, "searchresults", "ShowSearchResults", "[1, \"Qzpage\", 1]");
            StringAssert.Contains("Qzpage 20", first);
            StringAssert.DoesNotContain("Qzpage 21", first);
            // On page 1, Previous is disabled and Next is live. The page list has two entries
            // because 23 rows need two pages of 20.
            StringAssert.Contains("value='Previous' class='buttonStyle' disabled='disabled'", first);
            StringAssert.Contains("value='Next' class='buttonStyle'  onclick", first);
            StringAssert.Contains("<option value='1' selected='selected'>1</option><option value='2' >2</option></select>", first);

            // startrow 21 is (2 - 1) * 20 + 1. Numbering restarts at 1 on each page, so Q2021 is
            // row 1 and Q2023 is row 3.
            string second = Ajax(site, "searchresults", "ShowSearchResults", "[21, \"Qzpage\", 2]");
            StringAssert.Contains("<td>1</td><td align='left'>Q2021</td>", second);
            StringAssert.Contains("<td>3</td><td align='left'>Q2023</td>", second);
            StringAssert.DoesNotContain("Qzpage 20", second);
            StringAssert.Contains("value='Previous' class='buttonStyle'  onclick", second);
            StringAssert.Contains("value='Next' class='buttonStyle' disabled='disabled'", second);
            StringAssert.Contains("<option value='2' selected='selected'>2</option>", second);
        }

        [Test]
        public void SearchSaysNoDataOrError()
        {
            Site site = new Site();
            site.Get("searchresults.aspx");
            // A word that matches nothing gives exactly this span and nothing else.
            Assert.AreEqual("<span class='style24'>No data found</span>", Ajax(site, "searchresults", "ShowSearchResults", "[1, \"Qzq-nobody\", 1]"));
            // startrow is 1-based: row 0 is refused by the database
            Assert.AreEqual("<span class='style24'>Sorry, error while getting data </span>", Ajax(site, "searchresults", "ShowSearchResults", "[0, \"Qzq-nobody\", 1]"));
        }

        [Test]
        public void FillStudentsListsTheSectionOnTheRolls()
        {
            Site.Sql("delete from tblStudents where rollno like 'Q3%'; delete from tblCourses where coursename = 'Qzcourse'");
            // A new course is created for this test, and its id is read back from the returning
            // clause so the rows below can use it.
            int courseid = Convert.ToInt32(Site.Scalar("insert into tblCourses (coursename) values ('Qzcourse') returning courseid"));
            // Q3002 is inserted before Q3001, so the order asserted below comes from the method
            // and not from the order of insertion.
            Student("Q3002", "Qzfill Bala", courseid, 1, 'R');
            Student("Q3001", "Qzfill Anna", courseid, 1, 'R');
            Student("Q3003", "Qzfill Left", courseid, 1, 'L');
            Student("Q3004", "Qzfill Other", courseid, 2, 'R');
            Site site = new Site();
            site.Get("studentsearch.aspx");

            // The arguments are strings in the order course, branch, semester, section. Q3003
            // (status L) and Q3004 (section 2) must be left out.
            string html = Ajax(site, "studentsearch", "FillStudents", "[\"" + courseid + "\", \"2\", \"3\", \"1\"]");
            StringAssert.Contains("onclick=\"_onSelectClick('Q3001')\"><td align='left'>Q3001</td><td align='left'>Qzfill Anna</td></tr><tr", html);
            StringAssert.Contains("<td align='left'>Q3002</td><td align='left'>Qzfill Bala</td></tr></table>", html);
            StringAssert.DoesNotContain("Q3003", html);
            StringAssert.DoesNotContain("Q3004", html);
        }

        [Test]
        public void SearchStudentsFindsStudentsByRollNoOrName()
        {
            Site.Sql("delete from tblStudents where rollno like 'Q4%'; delete from tblEmployees where employeecode like 'Q4%'");
            Student("Q4001", "Qzfind Anna", 1, 1, 'R');
            Site.Sql("insert into tblEmployees (employeecode, employeename) values ('Q4E01', 'Qzfind Staff')");
            Site site = new Site();
            site.Get("studentsearch.aspx");

            // The word is upper case, and the employee whose name holds the same word must not
            // appear. The second call matches a lower-case roll-number prefix.
            string html = Ajax(site, "studentsearch", "SearchStudents", "[\"QZFIND\"]");
            StringAssert.Contains("onclick=\"_onSelectClick('Q4001')\"><td align='left'>Q4001</td><td align='left'>Qzfind Anna</td></tr></table>", html);
            StringAssert.DoesNotContain("Qzfind Staff", html);
            StringAssert.Contains("Qzfind Anna", Ajax(site, "studentsearch", "SearchStudents", "[\"q400\"]"));
        }
    }
}
