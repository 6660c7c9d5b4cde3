/*
 * Drives ASP.NET Web Forms pages over HTTP through Site.Get and Site.Post. Each post replays the
 * __VIEWSTATE and __EVENTVALIDATION hidden fields of the page just fetched. Most tests go through
 * Upload, which loads uploadfile.aspx with a query, posts one file under the filePlan control, and
 * returns the response page. Label reads the lblError text from that page. Saved asserts that the
 * file exists in a folder under Site.Root, returns its text and deletes it, so a later upload with
 * the same name starts clean. The tests check the folder and name each stype or type produces, and
 * that path segments in the query keep files in their folder.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.RegularExpressions;
using NUnit.Framework;

namespace CAP.Tests
{
    public class PageTests
    {
        /// <summary>
        /// Controls inside the master page's content placeholder get this prefix in their posted
        /// names, so every posted field name must carry it.
        /// </summary>
        const string Prefix = "ctl00$CapPlaceHolder$";

        static string Hidden(string page, string name)
        {
            // The pattern needs id before value in the tag. An unmatched name yields an empty
            // string, because a failed match's group value is empty.
            return Regex.Match(page, "id=\"" + name + "\" value=\"([^\"]*)\"").Groups[1].Value;
        }

        // opens uploadfile.aspx?query and posts the file with the Upload button, as the browser does
        static string Upload(Site site, string query, string filename, string content)
        {
            // The GET comes first so the replayed view state and event validation belong to the
            // same page and query.
            string page = site.Get("uploadfile.aspx" + query);
            MultipartFormDataContent form = new MultipartFormDataContent();
            form.Add(new StringContent(Hidden(page, "__VIEWSTATE")), "__VIEWSTATE");
            form.Add(new StringContent(Hidden(page, "__EVENTVALIDATION")), "__EVENTVALIDATION");
            StringContent file = new StringContent(content);
            // The quoted name must equal the file control's posted name. The quoted filename is
            // what the server sees as the uploaded file's name.
            file.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data") { Name = "\"" + Prefix + "filePlan\"", FileName = "\"" + filename + "\"" };
            form.Add(file);
            // Posting the button's name with its value is what makes the server run the Upload
            // click.
            form.Add(new StringContent("Upload"), Prefix + "btnUpload");
            return site.Post("uploadfile.aspx" + query, form);
        }

        static string Label(string page)
        {
            // Takes the label text up to the first '<', or an empty string when the label is not
            // rendered.
            return Regex.Match(page, "id=\"ctl00_CapPlaceHolder_lblError\"[^>]*>([^<]*)<").Groups[1].Value;
        }

        static string Saved(string folder, string name)
        {
            // When the assert fails, the test stops before reading or deleting anything.
            string path = Path.Combine(Site.Root, folder, name);
            Assert.That(File.Exists(path), path + " was not saved");
            string text = File.ReadAllText(path);
            File.Delete(path);
            return text;
        }

        [Test]
        public void UnderConstructionOpensInTheMasterPage()
        {
            string page = new Site().Get("UnderConstruction.aspx");
            StringAssert.Contains("Under Construction", page);
            StringAssert.Contains("<form", page);
        }

        [Test]
        public void Mytest1ShowsTodayInIndiaAndKeepsWhatWasTyped()
        {
            Site site = new Site();
            string page = site.Get("Mytest1.aspx");
            // The expected value is the date of UTC plus 330 minutes in dd-MM-yyyy format, the
            // same shift used in LookupTests.
            StringAssert.Contains("value=\"" + DateTime.UtcNow.AddMinutes(330).ToString("dd-MM-yyyy") + "\" name=\"" + Prefix + "t\"", page);

            page = site.Post("Mytest1.aspx", new FormUrlEncodedContent(new[] {
                new System.Collections.Generic.KeyValuePair<string, string>("__VIEWSTATE", Hidden(page, "__VIEWSTATE")),
                new System.Collections.Generic.KeyValuePair<string, string>("__EVENTVALIDATION", Hidden(page, "__EVENTVALIDATION")),
                new System.Collections.Generic.KeyValuePair<string, string>(Prefix + "t", "01-03-2008"),
                new System.Collections.Generic.KeyValuePair<string, string>(Prefix + "btn", "Submit") }));
            // After the Submit postback, the posted text is expected back in the box instead of
            // the default date.
            StringAssert.Contains("value=\"01-03-2008\" name=\"" + Prefix + "t\"", page);
        }

        [Test]
        public void UploadSavesTheTeachingPlanOfTheSessionOnce()
        {
            Site site = new Site();
            // The saved name joins FacultyId, SubjectId and SectionId, and the extension is
            // lowercased from .PDF.
            site.SignIn("UserId=2&FacultyId=31&SubjectId=32&SectionId=3");
            Upload(site, "", "Plan.PDF", "plan");
            Assert.AreEqual("plan", Saved("TeachingPlans", "TP_31_32_3.pdf"));

            // A second upload in the same session is expected to save nothing.
            Upload(site, "", "Plan.PDF", "again");
            Assert.False(File.Exists(Path.Combine(Site.Root, "TeachingPlans", "TP_31_32_3.pdf")), "the session still held the teaching plan");

            // a page uploaded as a plan is sent back as it is, not run
            site.SignIn("FacultyId=31&SubjectId=32&SectionId=3");
            // Before this upload the test signs in again without UserId.
            Upload(site, "", "Plan.aspx", "<%= 6 * 7 %>");
            Assert.AreEqual("<%= 6 * 7 %>", site.Get("TeachingPlans/TP_31_32_3.aspx"));
            Saved("TeachingPlans", "TP_31_32_3.aspx");
        }

        [Test]
        public void UploadSavesByStypeUnderTheSessionOrTheGivenIds()
        {
            Site site = new Site();
            string page = Upload(site, "?stype=PR", "Ann's report.pdf", "report");
            Assert.AreEqual("Project report attached ", Label(page));
            StringAssert.Contains("closeProjectReportWindow('(Ann\\u0027s report.pdf)','.pdf')", page);
            Assert.AreEqual("report", Saved("TempPhotos", "PR_" + site.SessionId + ".pdf"));

            // stype EP names the file P_sid_eid and lowercases the extension.
            page = Upload(site, "?stype=EP&sid=7&eid=9", "paper.DOCX", "paper");
            Assert.AreEqual("Paper attached", Label(page));
            StringAssert.Contains("closeProjectReportWindow('Paper attached','.docx')", page);
            Assert.AreEqual("paper", Saved("EP", "P_7_9.docx"));
            // The sid with path segments is still expected to give P_7_9.docx in EP.
            Upload(site, "?stype=EP&sid=/../../TempCont/7&eid=9", "paper.docx", "kept in EP");
            Assert.AreEqual("kept in EP", Saved("EP", "P_7_9.docx"));

            page = Upload(site, "?stype=SF", "marks.xlsx", "marks");
            Assert.AreEqual("File attached", Label(page));
            Assert.AreEqual("marks", Saved("TempPhotos", "SF_" + site.SessionId + ".xlsx"));

            // stype CR names the file by the signed-in UserId, 45, rather than by the session id.
            site.SignIn("UserId=45&LevelId=2");
            Upload(site, "?stype=CR", "scan.jpg", "scan");
            Assert.AreEqual("scan", Saved("TempPhotos", "CR_45.jpg"));
        }

        [Test]
        public void UploadRefusesTheWrongFileType()
        {
            Site site = new Site();
            // EP accepts only a word file, so the pdf is refused and nothing is saved.
            string page = Upload(site, "?stype=EP&sid=7&eid=8", "paper.pdf", "paper");
            Assert.AreEqual("Please select word file..", Label(page));
            Assert.False(File.Exists(Path.Combine(Site.Root, "EP", "P_7_8.pdf")));

            // Each of these stypes demands an excel file and refuses a csv. SF is included even
            // though it accepted an xlsx in the previous test.
            foreach (string stype in new[] { "CA", "IM", "NA", "SV", "XS", "LI", "ES", "FR", "ED", "AN", "GR", "SF" })
            {
                page = Upload(site, "?stype=" + stype, "sheet.csv", "sheet");
                Assert.AreEqual("Please select excel file..", Label(page), stype);
                Assert.False(File.Exists(Path.Combine(Site.Root, "TempPhotos", stype + "_" + site.SessionId + ".csv")), stype);
            }
        }

        [Test]
        public void UploadWithTypeSavesToTempContAndSetsTheHiddenFields()
        {
            Site site = new Site();
            // type and filename build the prefix LP_LP1_12_, and the original file name is
            // appended in TempCont. The hidden fields echo that prefix and the type.
            string page = Upload(site, "?type=LP1&filename=12_", "notes.txt", "notes");
            Assert.AreEqual("notes", Saved("TempCont", "LP_LP1_12_notes.txt"));
            StringAssert.Contains("name=\"" + Prefix + "hdnFilePath\" value=\"LP_LP1_12_\"", page);
            StringAssert.Contains("name=\"" + Prefix + "hdnType\" value=\"LP1\"", page);
            StringAssert.Contains("alert('File Uploaded');CloseThisWindow();", page);
            // A type with path segments is still expected to land in TempCont as
            // LP_LP1_12_notes.txt.
            Upload(site, "?type=/../../EP/LP1&filename=12_", "notes.txt", "kept in TempCont");
            Assert.AreEqual("kept in TempCont", Saved("TempCont", "LP_LP1_12_notes.txt"));
            // CloseThisWindow reads the hidden fields with jQuery, which the master page loads
            StringAssert.Contains("jQuery", site.Get(Regex.Match(page, "<script[^>]* src=\"([^\"]*jquery[^\"]*)\"").Groups[1].Value));
        }

        [Test]
        public void UploadWithoutAFileSaysSelectFile()
        {
            // An empty file name and content make the page answer Select file.
            Assert.AreEqual("Select file", Label(Upload(new Site(), "?stype=PR", "", "")));
        }
    }
}
