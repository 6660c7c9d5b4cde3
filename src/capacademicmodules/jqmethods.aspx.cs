/*
 * Serves the browser script of an academic admin page through static page methods. Most methods
 * query a data-access class and build an HTML fragment as a string: select lists, checkbox tables,
 * detail panels or report tables. The client inserts that fragment into the page. Other methods
 * return arrays of the small nested row classes, which ASP.NET serializes back to the caller.
 * Several lookups read "UserId" and "LevelId" from session to choose between full and per-user
 * data. Certificate saves move uploads from TempPhotos into a permanent folder, write through the
 * data-access class, and treat an empty returned string as success before deleting replaced files.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Text;
using System.IO;
using System.Web.UI.Adapters;
using System.Web.SessionState;
using System.Web.Services;
using System.Web.Services.Protocols;
using NsCommonDAL;

public partial class jqmethods : System.Web.UI.Page, IRequiresSessionState
{
    /// <summary>
    /// Nothing runs on an ordinary page request; all work happens in the static WebMethods, which
    /// script calls directly without a page lifecycle.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// Returns a fixed prefix joined to the given name; a null name leaves only the prefix, because
    /// string concatenation treats null as empty.
    /// </summary>
    [WebMethod]
    public static string SayHello(string yourname)
    {
        return "Hello...." + yourname;
    }
    /// <summary>
    /// Builds a year select list centred on a reference year Y. It has belownoofyears years before
    /// Y, then Y preselected, then abovenoofyears years after it. For example, below=2 and above=1
    /// give the options Y-2, Y-1, Y (selected) and Y+1, after a leading option with value 0 that
    /// shows defaulttext.
    /// </summary>
    [WebMethod]
    public static string LoadBatches(int belownoofyears, int abovenoofyears, string defaulttext, bool showpresentacademicyear)
    {
        StringBuilder sbatch = new StringBuilder();
        // The select id is fixed as 'ddlbatch', so client code that reads the chosen batch has to
        // look up that id. defaulttext is inserted into the markup unchanged.
        sbatch.Append("<select id='ddlbatch'>");
        sbatch.Append("<option value='0'>" + defaulttext + "</option>");

        // Stays 0 when the academic-year text has a blank first part, which gives a list around
        // year 0.
        int presentyear = 0;
        if (showpresentacademicyear)
        {
            // With showpresentacademicyear set, the calendar year of the converted current time
            // becomes the reference year. The academic-year setting is then ignored.
            DateTime indtime = General.ConvertUTCTimeToIndianTime();
            presentyear = indtime.Year;
        }
        else
        {
            // The academic year is split on '-' and its first part becomes the start year. Text
            // without a dash is used whole. int.Parse throws FormatException on a non-numeric
            // first part, and nothing here catches it.
            string[] yrarr = General.AcadamicYear.Split('-');
            if (yrarr[0].Trim() != string.Empty)
            {
                presentyear = int.Parse(yrarr[0]);
            }
        }

        int Fromyear = 0;
        if (belownoofyears > 0)
        {
            // Fromyear starts belownoofyears before the reference year. The loop counts the
            // parameter down while Fromyear counts up, so exactly belownoofyears options are
            // written, ending at Y-1. Negative or zero counts skip this block.
            Fromyear = presentyear - belownoofyears;
            for(; belownoofyears > 0; belownoofyears--)
            {
                sbatch.Append("<option value='" + Fromyear + "'>" + Fromyear + "</option>");
                Fromyear++;
            }
        }

        // The reference year is always emitted and always carries the selected attribute, even
        // when both counts are zero and it is the only year in the list.
        sbatch.Append("<option value='" + presentyear + "' selected='selected'>" + presentyear + "</option>");

        if (abovenoofyears > 0)
        {
            // Restarts from the reference year. The loop increments before appending, so it writes
            // Y+1 through Y+abovenoofyears and never repeats Y.
            Fromyear = presentyear;
            
            for (int i = 1; i <= abovenoofyears; i++)
            {
                Fromyear = Fromyear + 1;
                sbatch.Append("<option value='" + Fromyear + "'>" + Fromyear + "</option>");
            }
        }
        sbatch.Append("</select>");
        return sbatch.ToString();
    }
    /// <summary>
    /// Builds a course select list filtered by the logged-in user. Level 1 sees every course from
    /// the first table of GetCourses(false). Higher levels see GetUserCourses for their user id. A
    /// missing or zero user id, or level 0, yields only the default option.
    /// </summary>
    [WebMethod]
    public static string LoadCourses(string controlid, string onchangemethod,bool isdefaultall)
    {
        StringBuilder coursesb = new StringBuilder();
        NsCAPDAL.CAPAdminDAL courseAdmin = new NsCAPDAL.CAPAdminDAL();
        // The onchange attribute is written only when onchangemethod differs from the empty
        // string, and its value is wrapped in double quotes. A null onchangemethod passes the test
        // and writes an empty handler.
        coursesb.Append("<select id='" + controlid + "' " + (onchangemethod != string.Empty ? "onchange=\"" + onchangemethod + "\"" : string.Empty) + ">");
        
        int levelid = 0;
        int userid = 0;
        // Session values go through Convert.ToInt16, so a stored id outside the Int16 range throws
        // OverflowException instead of being truncated.
        if (HttpContext.Current.Session["LevelId"] != null)
            levelid = Convert.ToInt16(HttpContext.Current.Session["LevelId"]);
        if (HttpContext.Current.Session["UserId"] != null)
            userid = Convert.ToInt16(HttpContext.Current.Session["UserId"]);

        System.Data.DataTable dt_courses = null;
        if (userid > 0)
        {
            // Level 1 is the only level that loads the unfiltered course list. Any level above 1
            // gets the per-user list, and level 0 leaves dt_courses null.
            if (levelid == 1)
            {
                dt_courses = courseAdmin.GetCourses(false)[0];
            }
            else if (levelid > 1)
            {
                dt_courses = courseAdmin.GetUserCourses(userid);
            }
        }

        // The leading option always has value 0. Only its label changes, so client code can test
        // for 0 whether it reads as "all" or "nothing chosen".
        if (isdefaultall)
        {
            coursesb.Append("<option value='0'>-All-</option>");
        }
        else
        {
            coursesb.Append("<option value='0'>-Select-</option>");
        }

        if (dt_courses != null)
        {
            foreach (System.Data.DataRow dr_courses in dt_courses.Rows)
            {
                // Each row must provide courseid and coursename columns. Their values are written
                // into the markup as returned.
                coursesb.Append("<option value='" + dr_courses["courseid"].ToString() + "'>" + dr_courses["coursename"].ToString() + "</option>");
            }
        }

        coursesb.Append("</select>");
        return coursesb.ToString();
    }

    /// <summary>
    /// Builds two select lists from one lookup and returns them as a two-element array: index 0
    /// holds the branches and index 1 holds the semesters or batches. semesterorbatch 'S' lists
    /// semesters, 'B' lists batches plus older alumni batches, and any other value also takes the
    /// batch path without the alumni extension. Without a session UserId both lists keep only their
    /// default options.
    /// </summary>
    [WebMethod]
    public static string[] LoadBranchAndSemestersDropDown(int courseid, string branchcontrolid, string branchonchangemethod, bool branchdefaultall, string semestercontrolid, string semesteronchangemethod, bool semesterdefaultall, char semesterorbatch)
    {
        NsCAPDAL.CAPAdminDAL courseAdmin = new NsCAPDAL.CAPAdminDAL();
        StringBuilder sb_sem = new StringBuilder();
        StringBuilder sb_bra = new StringBuilder();

        System.Data.DataSet dsbranchessem = null;
        if (HttpContext.Current.Session["UserId"] != null)
        {
            // LevelId is read only when UserId is present. A null LevelId converts to 0 through
            // Convert.ToInt16(object).
            int levelid = Convert.ToInt16(HttpContext.Current.Session["LevelId"]);
            int userid = Convert.ToInt16(HttpContext.Current.Session["UserId"]);
            if (levelid == 1)
            {
                // Forcing the id to 1 for level 1 sends that caller to the full course lookup
                // below. Users with id 0 or 1 land there as well, because only ids above 1 get the
                // per-user query.
                userid = 1;
            }

            if (userid > 1)
            {
                dsbranchessem = courseAdmin.GetUserBranchesAndSemesters(userid, courseid);
            }
            else
            {
                dsbranchessem = courseAdmin.GetBranchesAndSemestersByCourseId(courseid);
            }
        }

        // Unlike LoadCourses, the onchange value is appended without quotes. A handler containing
        // spaces or quotes therefore ends the attribute early.
        sb_bra.Append("<select id='" + branchcontrolid + "' " + (branchonchangemethod != string.Empty ? "onchange=" + branchonchangemethod : string.Empty) + ">");
        sb_sem.Append("<select id='" + semestercontrolid + "' " + (semesteronchangemethod != string.Empty ? "onchange=" + semesteronchangemethod : string.Empty) + ">");

        // isselected marks the first branch row as selected. When -All- is the preselected
        // default, the flag is cleared so no data row competes with it. With the -Branch-
        // placeholder, which is not selected, the first real branch becomes the initial choice.
        bool isselected = true;
        if (branchdefaultall)
        {
            sb_bra.Append("<option value='-1' selected='selected'>-All-</option>");
            isselected = false;
        }
        else
        {
            sb_bra.Append("<option value='0'>-Branch-</option>");
        }
        // The semester list gets a leading -All- option (value -1) only when requested. Otherwise
        // it starts directly with data rows and has no placeholder.
        if (semesterdefaultall)
        {
            sb_sem.Append("<option value='-1'>-All-</option>");
        }

        if (dsbranchessem != null)
        {
            // The lookup must return at least two tables: table 0 holds branches and table 1 holds
            // semesters with their batch. With fewer tables both lists keep only their defaults.
            if (dsbranchessem.Tables.Count >= 2)
            {
                foreach (System.Data.DataRow dr_branch in dsbranchessem.Tables[0].Rows)
                {
                    // The branch short code goes into the title attribute and the full name into
                    // the visible text, so script can read either without another call.
                    sb_bra.Append("<option " + (isselected ? "selected='selected'" : string.Empty) + " value='" + dr_branch["branchid"].ToString() + "' title='" + dr_branch["branch"].ToString() + "'>" + dr_branch["branchname"].ToString() + "</option>");
                    isselected = false;
                }
                int maxbatch = 0;
                foreach (System.Data.DataRow dr_semester in dsbranchessem.Tables[1].Rows)
                {
                    // In semester mode each row shows semestername and carries the batch in its
                    // title. In batch mode the roles swap: the batch is shown and semestername
                    // goes to the title. Rows whose batch is DBNull are left out of batch mode
                    // only.
                    if(semesterorbatch == 'S')
                        sb_sem.Append("<option id='" + dr_semester["semnamewithcourse"].ToString() + "' value='" + dr_semester["semesterid"].ToString() + "' title='" + dr_semester["batch"].ToString() + "'>" + dr_semester["semestername"].ToString() + "</option>");
                    else if(dr_semester["batch"] != DBNull.Value)
                    {
                        sb_sem.Append("<option id='" + dr_semester["semnamewithcourse"].ToString() + "' value='" + dr_semester["semesterid"].ToString() + "' title='" + dr_semester["semestername"].ToString() + "'>" + dr_semester["batch"].ToString() + "</option>");
                        // maxbatch ends up as the batch of the last row that had one, which is the
                        // highest only if the rows arrive in ascending batch order.
                        maxbatch = Convert.ToInt16(dr_semester["batch"]);
                    }
                }

                // Alumni batches are added only in batch mode for a real course. maxbatch is first
                // lowered by one so the last listed batch is not repeated. For example, if the
                // last current batch is B, the alumni options are the course's batches up to B-1,
                // newest first.
                if(courseid > 0 && semesterorbatch == 'B')
                {
                    maxbatch--;
                    System.Data.DataTable dt_batch = courseAdmin.GetBatches(courseid);
                    if (dt_batch != null)
                    {
                        // DataTable.Select filters the course's batches to those not above
                        // maxbatch and sorts them descending, all in memory on the returned table.
                        System.Data.DataRow[] dr_batches = dt_batch.Select("batch<=" + maxbatch, "batch desc");
                        foreach (System.Data.DataRow dr_b in dr_batches)
                        {
                            // Every alumni option has value -1 and title 'alumni' and carries its
                            // batch in id and text, so the client has to read the id, not the
                            // value, to learn which past batch was picked.
                            sb_sem.Append("<option id='" + dr_b["batch"].ToString()  + "' value='-1' title='alumni'>" +  dr_b["batch"].ToString() + "</option>");
                        }
                    }
                    else
                    {
                        // When no batch table comes back, three consecutive batches below maxbatch
                        // are written instead. With B as the last current batch this gives B-1,
                        // B-2 and B-3. If no row had a batch, maxbatch is 0 here and the options
                        // become -1, -2 and -3.
                        for (int i = 0; i < 3; i++)
                        {
                            sb_sem.Append("<option id='" + maxbatch + "' value='-1' title='alumni'>" + maxbatch + "</option>");
                            maxbatch--;
                        }
                    }
                }
            }
        }
        sb_bra.Append("</select>");
        sb_sem.Append("</select>");
        return new string[]{sb_bra.ToString(),sb_sem.ToString()};
    }
    /// <summary>
    /// Builds only the branch select for a course, using the same session rule as
    /// LoadBranchAndSemestersDropDown. The default option is always the selected one and no branch
    /// row is preselected. A course id of 0 or less skips the lookup and appends a -All- option
    /// with value -1 instead.
    /// </summary>
    [WebMethod]
    public static string LoadBranchesDropDown(int courseid, string branchcontrolid, string branchonchangemethod, bool branchdefaultall)
    {
        NsCAPDAL.CAPAdminDAL courseAdmin = new NsCAPDAL.CAPAdminDAL();
        StringBuilder sb_bra = new StringBuilder();
        // The onchange value is written unquoted, as in the combined branch and semester builder.
        sb_bra.Append("<select id='" + branchcontrolid + "' " + (branchonchangemethod != string.Empty ? "onchange=" + branchonchangemethod : string.Empty) + ">");
        if (branchdefaultall)
        {
            sb_bra.Append("<option value='-1' selected='selected'>-All-</option>");
        }
        else
        {
            sb_bra.Append("<option value='0' selected='selected'>-Branch-</option>");
        }
        if(courseid > 0)
        {
            System.Data.DataSet dsbranchessem = null;
            if (HttpContext.Current.Session["UserId"] != null)
            {
                int levelid = Convert.ToInt16(HttpContext.Current.Session["LevelId"]);
                int userid = Convert.ToInt16(HttpContext.Current.Session["UserId"]);
                // Level 1 is mapped to the full course lookup; any user id above 1 gets only the
                // branches assigned to that user.
                if (levelid == 1)
                {
                    userid = 1;
                }

                if (userid > 1)
                {
                    dsbranchessem = courseAdmin.GetUserBranchesAndSemesters(userid, courseid);
                }
                else
                {
                    dsbranchessem = courseAdmin.GetBranchesAndSemestersByCourseId(courseid);
                }
            }
            if (dsbranchessem != null)
            {
                if (dsbranchessem.Tables.Count >= 2)
                {
                    // Only table 0 (branches) is used, but two tables are still required before
                    // any branch is written.
                    foreach (System.Data.DataRow dr_branch in dsbranchessem.Tables[0].Rows)
                    {
                        sb_bra.Append("<option  value='" + dr_branch["branchid"].ToString() + "' title='" + dr_branch["branch"].ToString() + "'>" + dr_branch["branchname"].ToString() + "</option>");
                    }
                }
            }
        }
        else
        {
            // With branchdefaultall also set, this produces a second -All- option after the first,
            // both with value -1.
            sb_bra.Append("<option value='-1'>-All-</option>");
        }
        sb_bra.Append("</select>");
        return sb_bra.ToString();
    }
    /// <summary>
    /// Builds a section select from the section count stored for a course, branch and batch. The
    /// list is disabled when batch is 0 or branchid is -1. Sections are numbered from 1 and
    /// labelled by letter, so value 1 shows "Section- A", 2 shows "Section- B", and so on. If no
    /// section rows exist, one section is assumed.
    /// </summary>
    [WebMethod]
    public static string LoadBranchSections(int courseid, int branchid, int batch, string defaulttext, string controlid)
    {
        StringBuilder sb_sec = new StringBuilder();
        NsCAPDAL.CAPAdminDAL courseAdmin = new NsCAPDAL.CAPAdminDAL();
        sb_sec.Append("<select id='" + controlid + "'");
        if (batch == 0 || branchid == -1)
        {
            sb_sec.Append(" disabled='disabled'");
        }
        sb_sec.Append(">");
        // The default option is added only for non-empty text. A null defaulttext passes the test
        // and writes an option with empty text.
        if(defaulttext != string.Empty)
        {
            sb_sec.Append("<option value='0'>" + defaulttext + "</option>");
        }
        // Sections load only for a positive batch and a non-negative branch id. A negative batch
        // or a branch id below -1 falls to the placeholder branch without disabling the list.
        if (batch > 0 && branchid >= 0)
        {
            System.Data.DataTable dt_sections = courseAdmin.GetBranchSections(courseid, branchid, batch);
            if (dt_sections != null)
            {
                bool isselected = true;
                int noofsections = 1;
                if (dt_sections.Rows.Count > 0)
                {
                    // The count comes from the first row only. Convert.ToInt16 throws on DBNull,
                    // so that column must be filled whenever rows exist.
                    noofsections = Convert.ToInt16(dt_sections.Rows[0]["noofsections"]);
                }
                for (int i = 1; i <= noofsections; i++)
                {
                    // i + 64 turns section numbers into capital letters by character code: 1
                    // becomes 'A' and 3 becomes 'C'. The first section is preselected.
                    sb_sec.Append("<option " + (isselected ? "selected='selected'" : string.Empty) + " value='" + i.ToString() + "'>Section- " + Convert.ToChar(i + 64) + "</option>");
                    isselected = false;
                }
            }
        }
        else
        {
            // If defaulttext was also given, the list now holds two options with value 0.
            sb_sec.Append("<option value='0'>-Section-</option>");
        }
        sb_sec.Append("</select>");
        return sb_sec.ToString();
    }
    /// <summary>
    /// Builds a regulation select for a course. The regulation column serves as both value and
    /// text, so the client gets the regulation label back, not an id. Value 0 marks the All or
    /// Select default.
    /// </summary>
    [WebMethod]
    public static string LoadRegulations(int courseid, string controlid,bool isdefaultall)
    {
        StringBuilder sbregulation = new StringBuilder();
        NsCAPDAL.CAPAdminDAL courseAdmin = new NsCAPDAL.CAPAdminDAL();
        DataTable regulations = courseAdmin.GetRegulations(courseid);
        sbregulation.Append("<select id='" + controlid + "'><option value='0'>" + (isdefaultall ? "-All-" : "-Select-") + "</option>");
        if (regulations != null)
        {
            foreach (System.Data.DataRow regulation in regulations.Rows)
            {
                sbregulation.Append("<option value='" + regulation["regulation"].ToString() + "'>" + regulation["regulation"].ToString() + "</option>");
            }
        }
        sbregulation.Append("</select>");
        return sbregulation.ToString();
    }
    /// <summary>
    /// Builds two checkbox tables, branches and semesters, for a course and returns them as a
    /// two-element array. This lookup ignores the session user and always uses the full per-course
    /// query. With fewer than two tables both strings come back empty.
    /// </summary>
    [WebMethod]
    public static string[] LoadBranchAndSemestersCheckList(int courseid, string branchcontrolid,string semestercontrolid)
    {
        NsCAPDAL.CAPAdminDAL courseAdmin = new NsCAPDAL.CAPAdminDAL();
        StringBuilder sb_sem = new StringBuilder();
        StringBuilder sb_bra = new StringBuilder();

        System.Data.DataSet dsbranchessem = courseAdmin.GetBranchesAndSemestersByCourseId(courseid);

        if (dsbranchessem != null)
        {
            if (dsbranchessem.Tables.Count >= 2)
            {
                // The branch table is emitted only when there is at least one branch. The semester
                // table below is written whenever both tables exist, even with zero rows, so its
                // header and All checkbox can appear alone.
                if (dsbranchessem.Tables[0].Rows.Count > 0)
                {
                    sb_bra.Append("<table id='" + branchcontrolid + "' class='popupTable' cellpadding='2' cellspacing='0'>");
                    sb_bra.Append("<tr class='gvHeaderStyle'>");
                    // The second argument passed to the client handlers is 0 here and 1 in the
                    // certificates list, matching the zero-based column that holds the checkbox in
                    // each table.
                    sb_bra.Append("<td align='left'><input type='checkbox' onclick=\"OnClickHeaderCheckBox('" + branchcontrolid + "',0,this)\"/>All</td>");
                    sb_bra.Append("<td align='left'>Branch</td>");
                    sb_bra.Append("</tr>");
                    foreach (System.Data.DataRow dr_branch in dsbranchessem.Tables[0].Rows)
                    {
                        sb_bra.Append("<tr>");
                        sb_bra.Append("<td align='left'><input type='checkbox' value='" + dr_branch["branchid"].ToString() + "' onclick=\"OnClickRowCheckBox('" + branchcontrolid + "',0)\"/></td>");
                        sb_bra.Append("<td align='left'>" + dr_branch["branchname"].ToString() + "</td>");
                        sb_bra.Append("</tr>");
                    }
                    sb_bra.Append("</table>");
                }
                sb_sem.Append("<table id='" + semestercontrolid + "' class='popupTable' cellpadding='2' cellspacing='0'>");
                sb_sem.Append("<tr class='gvHeaderStyle'>");
                sb_sem.Append("<td align='left'><input type='checkbox' onclick=\"OnClickHeaderCheckBox('" + semestercontrolid + "',0,this)\"/>All</td>");
                sb_sem.Append("<td align='left'>Semester</td>");
                sb_sem.Append("</tr>");
                foreach (System.Data.DataRow dr_semester in dsbranchessem.Tables[1].Rows)
                {
                    // Each semester row carries its batch in the name attribute. Client script can
                    // then pick out the rows that belong to a batch.
                    sb_sem.Append("<tr name='" + dr_semester["batch"].ToString() + "'>");
                    sb_sem.Append("<td align='left'><input type='checkbox' value='" + dr_semester["semesterid"].ToString() + "' onclick=\"OnClickRowCheckBox('" + semestercontrolid + "',0)\"/></td>");
                    sb_sem.Append("<td align='left'>" + dr_semester["semestername"].ToString() + "</td>");
                    sb_sem.Append("</tr>");
                }
                sb_sem.Append("</table>");
            }
        }
        return new string[] { sb_bra.ToString(), sb_sem.ToString() };
    }
    /// <summary>
    /// Builds the master certificate checklist used to link certificates to courses. There are
    /// three outcomes: a table with serial numbers and checkboxes valued by cid, a "no data" span
    /// for an empty result, or an error span when the lookup returns null. The optional Save row
    /// calls the client function named in savemethod.
    /// </summary>
    [WebMethod]
    public static string LoadCertificatesCheckList(bool showsavebutton,string savemethod)
    {
        StringBuilder sb_table = new StringBuilder();
        NsCAPDAL.CAPAdminDAL courseAdmin = new NsCAPDAL.CAPAdminDAL();
        DataTable dt_certs = courseAdmin.GetCertificates();

        if (dt_certs != null)
        {
            if (dt_certs.Rows.Count > 0)
            {
                sb_table.Append("<table cellpadding='2' cellspacing='0' class='popupTable' id='tblcertificates'>");
                sb_table.Append("<tr class='gvHeaderStyle'>");
                sb_table.Append("<td>Sl.No</td>");
                sb_table.Append("<td>All<br/><input type='checkbox' onclick=\"OnClickHeaderCheckBox('tblcertificates',1,this)\"/></td>");
                sb_table.Append("<td align='left'>Certificate Name</td>");
                sb_table.Append("</tr>");
                int sno = 1;
                foreach (System.Data.DataRow dr_cert in dt_certs.Rows)
                {
                    sb_table.Append("<tr>");
                    sb_table.Append("<td>" + sno + "</td>");
                    sb_table.Append("<td><input type='checkbox' value='" + dr_cert["cid"].ToString() + "' onclick=\"OnClickRowCheckBox('tblcertificates',1)\"/></td>");
                    sb_table.Append("<td align='left'>" + dr_cert["CName"].ToString() + "</td>");
                    sb_table.Append("</tr>");
                    sno++;
                }
                if (showsavebutton)
                {
                    // savemethod is placed inside a single-quoted onclick, so a handler text
                    // containing a single quote ends the attribute.
                    sb_table.Append("<tr><td colspan='3' align='center'><input type='button' name='btnsave' value='Save' class='buttonStyle' onclick='" + savemethod + "'> </td></tr>");
                }
                sb_table.Append("</table>");
            }
            else
            {
                sb_table.Append("<span class='style24'>No certifcates data</span>");
            }
        }
        else
        {
            sb_table.Append("<span class='style24'>Error when getting certificates</span>");
        }
        return sb_table.ToString();
    }
    /// <summary>
    /// Returns the certificate ids linked to a course for the client to tick in the checklist. When
    /// the lookup returns null or no rows, the array still has one element, 0, because listcount is
    /// raised to 1. The client therefore always receives a non-empty array, and {0} means none.
    /// </summary>
    [WebMethod]
    public static int[] GetCourseCertificates(int courseid)
    {
        NsCAPDAL.CAPAdminDAL courseAdmin = new NsCAPDAL.CAPAdminDAL();
        DataTable dt_certs = courseAdmin.GetCertificatesByCourse(courseid);
        int listcount = dt_certs == null ? 1 : dt_certs.Rows.Count;
        listcount = listcount == 0 ? 1 : listcount;
        int[] arrcertificateids = new int[listcount];
        int i = 0;
        if (dt_certs != null)
        {
            foreach (System.Data.DataRow dr_cert in dt_certs.Rows)
            {
                // The value goes through ToString before Convert.ToInt32. A DBNull id gives an
                // empty string and throws FormatException.
                arrcertificateids[i] = Convert.ToInt32(dr_cert["Certificateid"].ToString());
                i++;
            }
        }
        return arrcertificateids;
    }
    /// <summary>
    /// Replaces a course's certificate links. It builds a table of (course, certificate) pairs and
    /// hands it to the data-access class together with delete text for that course. The result
    /// string comes from the data-access class, or is an exception message on failure. An empty
    /// certificate array sends an empty table with the delete text.
    /// </summary>
    [WebMethod]
    public static string SaveCoursesCertificates(int courseid, int[] arrcertificateid)
    {
        string retvalue = string.Empty;
        DataTable dt_datacourcer = new DataTable();
        // Both columns are typed byte, so a course or certificate id outside 0–255 fails when
        // assigned to the row. The catch below then returns the exception message.
        dt_datacourcer.Columns.Add("Courseid", typeof(byte));
        dt_datacourcer.Columns.Add("Certificateid", typeof(byte));

        try
        {


            // The course id is an int parameter, so only its numeric form ends up in this delete
            // text.
            string deletecommand = "delete from tblCoursesWithCertificates where courseid=" + courseid;

            for (int i = 0; i < arrcertificateid.Length; i++)
            {
                DataRow dr = dt_datacourcer.NewRow();
                dr["Courseid"] = courseid;
                dr["Certificateid"] = arrcertificateid[i];
                dt_datacourcer.Rows.Add(dr);
            }
            NsCAPDAL.CAPAdminDAL courseAdmin = new NsCAPDAL.CAPAdminDAL();

            // The table and the delete text go to the data-access class in one call, and its
            // returned string is passed to the client unchanged.
            retvalue = courseAdmin.InsertUpdateCourseCertificates(dt_datacourcer, deletecommand);
        }
        catch (Exception ex)
        {
            // Every failure, including a null array from the client, is reported as the exception
            // message instead of being thrown to the page-method caller.
            retvalue = ex.Message;
        }
        return retvalue;
    }

    /// <summary>
    /// Shows a student's details and certificate checklist for a roll number. The result has a
    /// student table, then a certificate table with a checkbox, Attach button and file link per
    /// certificate, then Save or Update, Delete and Cancel buttons. Table 0 of the lookup is the
    /// student and table 1 is the certificates.
    /// </summary>
    [WebMethod]
    public static string ShowStudentCertificates(string rollno)
    {

        StringBuilder sb_table = new StringBuilder();
        NsCAPDAL.CAPAdminDAL courseAdmin = new NsCAPDAL.CAPAdminDAL();
        DataSet ds = courseAdmin.GetStudentCertificates(rollno);

        // A null result or fewer than two tables yields only the error span.
        if (ds != null && ds.Tables.Count > 1)
        {
            System.Data.DataTable dt_student = ds.Tables[0];
            System.Data.DataTable dt_cert = ds.Tables[1];
            if (dt_student.Rows.Count > 0)
            {
                System.Data.DataRow dr_student = dt_student.Rows[0];
                // The roll number found is stored in session under "crollno" before any markup is
                // built, so later requests in the session can reuse it.
                HttpContext.Current.Session["crollno"] = dr_student["rollno"].ToString();
                // The student id travels in the table's name attribute. Client script reads it
                // from there to call SaveStudentCertificates.
                sb_table.Append("<table id='tblstudent' width='60%' cellpadding='2' cellspacing='0' class='popupTable' name='" + dr_student["studentid"].ToString() + "'>");
                sb_table.Append("<tr class='gvHeaderStyle'><td colspan='2' align='left'>Student Details</td></tr>");
                sb_table.Append("<tr><td align='right'>Roll.No:</td><td align='left' id='tdrollno'>" + dr_student["rollno"].ToString() + "</td></tr>");
                sb_table.Append("<tr><td align='right'>Name:</td><td align='left'>" + dr_student["studentname"].ToString() + "</td></tr>");
                sb_table.Append("<tr><td align='right'>Semester:</td><td align='left'>" + dr_student["semestername"].ToString() + "</td></tr>");
                // The branch row is shown only when the branch value is non-empty, so students
                // without a branch get a four-row details table.
                if (dr_student["branch"].ToString() != string.Empty)
                {
                    sb_table.Append("<tr><td align='right'>Branch:</td><td align='left'>" + dr_student["branch"].ToString() + "</td></tr>");
                }
                sb_table.Append("</table>");
                // The student table is already written, so a student with no certificate rows gets
                // the details followed by a message span.
                if (dt_cert.Rows.Count > 0)
                {
                    sb_table.Append("<br/><table id='tblcertificates' width='60%' cellpadding='2' cellspacing='0' class='popupTable'>");
                    sb_table.Append("<tr class='gvHeaderStyle'>");
                    sb_table.Append("<td>Sl.No</td>");
                    sb_table.Append("<td></td>");
                    sb_table.Append("<td align='left'>Certificate</td>");
                    sb_table.Append("<td>File</td>");
                    sb_table.Append("<td></td>");
                    sb_table.Append("</tr>");
                    int sno = 1;
                    bool isexists = false;
                    foreach (System.Data.DataRow dr_cert in dt_cert.Rows)
                    {
                        sb_table.Append("<tr>");
                        sb_table.Append("<td>" + sno + "</td>");
                        // cstatus "true" ticks the checkbox and "false" disables the Attach
                        // button. Any other value leaves the box unticked with Attach enabled.
                        sb_table.Append("<td><input type='checkbox' title='" + dr_cert["cname"].ToString() + "' value='" + dr_cert["certificateid"].ToString() + "' " + (dr_cert["cstatus"].ToString() == "true" ? "checked='checked'" : string.Empty) + " onclick='onStudentCertificateCheckBoxClick(this)'/></td>");
                        sb_table.Append("<td align='left'>" + dr_cert["cname"].ToString() + "</td>");
                        // The button's name matches the id of the span in the next cell. The
                        // attach dialog can use it to find where to place the file link.
                        sb_table.Append("<td><input type='button' " + (dr_cert["cstatus"].ToString() == "false" ? "disabled='disabled'" : string.Empty) + " value='Attach' class='buttonStyle' name='spn_" + dr_cert["certificateid"].ToString() + "' onclick='showAttachFileDialog(this)'/></td>");
                        
                        sb_table.Append("<td><span id='spn_" + dr_cert["certificateid"].ToString() + "'>");
                        // "-" and empty both mean no stored file, so no download link is drawn.
                        if (dr_cert["fname"].ToString() != string.Empty && dr_cert["fname"].ToString() != "-")
                        {
                            
                            // filepath is the scanned file's location from General.GetImagePath,
                            // used as the link target. The icon comes from the images folder.
                            string filepath = General.GetImagePath("scannedfiles", dr_cert["fname"].ToString());
                            sb_table.Append("<a href='" + filepath + "' target='_blank'><img src='" + General.GetImagePath("images", "download.jpg") + "' border='0' title='download' name='" + dr_cert["fname"].ToString() + "'></a>");
                        }
                        sb_table.Append("</span></td>");
                        sb_table.Append("</tr>");
                        sno++;
                        // One ticked certificate is enough to switch the button to Update and add
                        // the Delete button.
                        if (dr_cert["cstatus"].ToString() == "true")
                        {
                            isexists = true;
                        }
                    } 
                    sb_table.Append("<tr>");
                    sb_table.Append("<td colspan='2' align='right' nowrap='nowrap'>");
                    sb_table.Append("<input type='button' name='btnsave' value='" + (isexists ? "Update" : "Save") + "' class='buttonStyle' onclick='onStudentCertificatesSaveClick()'/>");
                    if (isexists)
                    {
                        sb_table.Append("<input type='button' value='Delete' class='buttonStyle' onclick='onStudentCertificateDeleteClick()'/>");
                    }
                    sb_table.Append("</td>");
                    // Cancel runs inline script that clears the details container and the
                    // roll-number box and resizes the frame, without calling the server.
                    sb_table.Append("<td colspan='3' align='left'><input type='button' value='Cancel' class='buttonStyle' onclick=\"$('#divdetails').html('');$('#txtrollno').val('');ResizeIFrame();\"/></td>");
                    sb_table.Append("</tr>");
                    sb_table.Append("</table>");
                }
                else
                {
                    sb_table.Append("<span class='style24'>No certificates to selected student course</span>");
                }
            }
            else
            {
                sb_table.Append("<span class='style24'>Invalid roll number</span>");
            }
        }
        else
        {
            sb_table.Append("<span class='style24'>Error when getting data</span>");
        }
        return sb_table.ToString();
    }
    /// <summary>
    /// Saves a student's certificate set. arrcertificateid drives the loop, and arrfilename and
    /// arrmode are read at the same index, so they must be at least as long. Each entry becomes a
    /// certificate row and a checklist row. New uploads are moved from TempPhotos into scannedfiles
    /// during the loop. The data-access call then gets both tables and delete text for the
    /// student's checklist. Only after an empty result are discarded files removed.
    /// </summary>
    [WebMethod]
    public static string SaveStudentCertificates(int studentid, string rollno, int[] arrcertificateid, string[] arrfilename, char[] arrmode, string[] arrdeletedfiles)
    {
        string retvalue = string.Empty;
        DataTable dt_stcert = new DataTable();
        dt_stcert.Columns.Add("StudentId", typeof(int));
        // CId is typed byte, so certificate ids above 255 fail on assignment and return as an
        // exception message.
        dt_stcert.Columns.Add("CId", typeof(byte));
        dt_stcert.Columns.Add("OriginalZerox", typeof(char));
        dt_stcert.Columns.Add("DOS", typeof(DateTime));
        dt_stcert.Columns.Add("hallticketno", typeof(string));
        dt_stcert.Columns.Add("filefullname", typeof(string));

        DataTable dt_checklist = new DataTable();
        // serialno is never set here, so every checklist row leaves it null.
        dt_checklist.Columns.Add("serialno", typeof(int));
        dt_checklist.Columns.Add("studentid", typeof(int));
        dt_checklist.Columns.Add("cid", typeof(byte));
        dt_checklist.Columns.Add("transtype", typeof(char));
        dt_checklist.Columns.Add("dot", typeof(DateTime));

        try
        {
            string tempfilespath = HttpContext.Current.Server.MapPath("TempPhotos");
            string actualfilespath = HttpContext.Current.Server.MapPath("scannedfiles");
            for (int i = 0; i < arrcertificateid.Length; i++)
            {
                //checking for new or existed image
                string filefullname = string.Empty;
                // Mode 'N' marks a fresh upload. It is renamed to student id, underscore,
                // certificate id and the original extension. For example, student 57 with
                // certificate 3 and upload "scan.pdf" gives "57_3.pdf". Any other mode keeps the
                // client's file name as stored.
                if (arrmode[i] == 'N')
                {
                    filefullname = studentid + "_" + arrcertificateid[i] + Path.GetExtension(arrfilename[i]);
                }
                else
                {
                    filefullname = arrfilename[i];
                }
                DataRow drstudentcert = dt_stcert.NewRow();
                drstudentcert["StudentId"] = studentid;
                drstudentcert["CId"] = arrcertificateid[i];
                // Every row is recorded with 'S' in OriginalZerox, a timestamp from the converted
                // current time, and an empty hall ticket number.
                drstudentcert["OriginalZerox"] = 'S';
                drstudentcert["DOS"] = General.ConvertUTCTimeToIndianTime();
                drstudentcert["hallticketno"] = string.Empty;
                drstudentcert["filefullname"] = filefullname;
                dt_stcert.Rows.Add(drstudentcert);
                //copy the file from temporary loc to permanent loc
                if (arrmode[i] == 'N')
                {
                    // Only the file-name part of the client value is used to search TempPhotos, so
                    // directory parts in arrfilename are dropped. If the temp file is missing,
                    // nothing moves, but the row still carries the new name.
                    string searchname = Path.GetFileName(arrfilename[i]);
                    string[] files = System.IO.Directory.GetFiles(tempfilespath, searchname);
                    if (files.Length > 0)
                    {
                        // The old permanent file is deleted first because File.Move fails when the
                        // target exists. File.Delete does not throw when the file is absent. The
                        // move happens inside the loop, ahead of the database call.
                        System.IO.File.Delete(actualfilespath + "//" + filefullname);
                        System.IO.File.Move(tempfilespath + "//" + searchname, actualfilespath + "//" + filefullname);
                    }
                }

                DataRow drchecklist = dt_checklist.NewRow();
                drchecklist["studentid"] = studentid;
                drchecklist["cid"] = arrcertificateid[i];
                // Every checklist row is written with transaction type "R" and its own timestamp.
                drchecklist["transtype"] = "R";
                drchecklist["dot"] = General.ConvertUTCTimeToIndianTime();
                dt_checklist.Rows.Add(drchecklist);
            }
            // studentid is an int, so only digits go into this delete text. It goes to the
            // data-access class with both tables.
            string deletecommand = "delete from tblchecklist where studentid=" + studentid;
            NsCAPDAL.CAPAdminDAL courseAdmin = new NsCAPDAL.CAPAdminDAL();

            retvalue = courseAdmin.InsertUpdateStudentCertificates(dt_stcert, deletecommand, dt_checklist);
            // Old files are removed only after the database call reports success with an empty
            // string.
            if (retvalue == string.Empty)
            {
                for (int i = 0; i < arrdeletedfiles.Length; i++)
                {
                    // "-" entries are placeholders and are skipped. A name still used by a saved
                    // row is kept, so a new upload reusing the same target name (such as
                    // "57_3.pdf") is not deleted right after being moved in.
                    if (arrdeletedfiles[i] != "-" && !dt_stcert.Rows.Cast<DataRow>().Any(r => r["filefullname"].ToString() == arrdeletedfiles[i]))
                    {
                        // Path.GetFileName limits the deletion to a file directly inside
                        // scannedfiles, whatever path the client sent.
                        string filepath = HttpContext.Current.Server.MapPath("scannedfiles") + "//" + Path.GetFileName(arrdeletedfiles[i]);
                        if (System.IO.File.Exists(filepath))
                        {
                            System.IO.File.Delete(filepath);
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            retvalue = ex.Message;
        }
        return retvalue;
    }
    /// <summary>
    /// Deletes a student's certificate records first. Only when that returns an empty string does
    /// it delete the listed files from scannedfiles and the current user's temporary files. Any
    /// file-system exception is returned as its message, but the records have already been removed
    /// by then.
    /// </summary>
    [WebMethod]
    public static string RemoveStudentCertificates(int studentid,string[] arrfilename)
    {
        string retvalue = string.Empty;

        NsCAPDAL.CAPAdminDAL courseAdmin = new NsCAPDAL.CAPAdminDAL();
        retvalue = courseAdmin.DeleteStudentCertificates(studentid);

        if (retvalue == string.Empty)
        {
            try
            {
                
                for (int i = 0; i < arrfilename.Length; i++)
                {
                    //delete from actual files location
                    string filepath = HttpContext.Current.Server.MapPath("scannedfiles") + "//" + Path.GetFileName(arrfilename[i]);
                    if (System.IO.File.Exists(filepath))
                    {
                        System.IO.File.Delete(filepath);
                    }
                }
                //delete from temp spcanned files
                string[] filestodel = System.IO.Directory.GetFiles(HttpContext.Current.Server.MapPath("TempPhotos"), HttpContext.Current.Session["UserId"].ToString() + "_UC*.*");
                foreach (string filename in filestodel)
                {
                    if (System.IO.File.Exists(filename))
                    {
                        System.IO.File.Delete(filename);
                    }
                }
            }
            catch (Exception ex)
            {
                retvalue = ex.Message;
            }
        }
        return retvalue;
    }

    //staff checklist
    [WebMethod]
    public static string ShowStaffCertificates(string employeecode)
    {
        StringBuilder sb_table = new StringBuilder();
        NsCAPDAL.CAPAdminDAL courseAdmin = new NsCAPDAL.CAPAdminDAL();
        string isresignedorrelived = string.Empty;
        // isresignedorrelived is passed by reference so the data-access call can fill it. The
        // markup built below does not read it.
        DataSet ds = courseAdmin.ShowEmployeeCheckList(employeecode, ref isresignedorrelived);

        if (ds != null)
        {
            if (ds.Tables.Count > 1)
            {
                System.Data.DataTable dt_staff = ds.Tables[0];
                System.Data.DataTable dt_cert = ds.Tables[1];
                if (dt_staff.Rows.Count > 0)
                {
                    DataRow dr_staff = dt_staff.Rows[0];
                    // The employee id travels in the table's name attribute, and the code cell
                    // reuses the id 'tdrollno' from the student panel, so the same client script
                    // can read both.
                    sb_table.Append("<table id='tblstaff' width='60%' cellpadding='2' cellspacing='0' class='popupTable' name='" + dr_staff["employeeid"].ToString() + "'>");
                    sb_table.Append("<tr class='gvHeaderStyle'><td colspan='2' align='left'>Staff Details</td></tr>");
                    sb_table.Append("<tr><td align='right'>Emp.Code:</td><td align='left' id='tdrollno'>" + dr_staff["employeecode"].ToString() + "</td></tr>");
                    sb_table.Append("<tr><td align='right'>Name:</td><td align='left'>" + dr_staff["employeename"].ToString() + "</td></tr>");
                    sb_table.Append("<tr><td align='right'>Designation:</td><td align='left'>" + dr_staff["designation"].ToString() + "</td></tr>");
                    sb_table.Append("<tr><td align='right'>Department:</td><td align='left'>" + dr_staff["departmentname"].ToString() + "</td></tr>");
                    sb_table.Append("</table>");
                    if (dt_cert.Rows.Count > 0)
                    {
                        sb_table.Append("<br/><table id='tblcertificates' width='60%' cellpadding='2' cellspacing='0' class='popupTable'>");
                        sb_table.Append("<tr class='gvHeaderStyle'>");
                        sb_table.Append("<td>Sl.No</td>");
                        sb_table.Append("<td></td>");
                        sb_table.Append("<td align='left'>Certificate</td>");
                        sb_table.Append("<td>File</td>");
                        sb_table.Append("<td></td>");
                        sb_table.Append("</tr>");
                        int sno = 1;
                        bool isexists = false;
                        foreach (System.Data.DataRow dr_cert in dt_cert.Rows)
                        {
                            sb_table.Append("<tr>");
                            sb_table.Append("<td>" + sno + "</td>");
                            // "Y" ticks the box and "N" disables Attach. Any other status leaves
                            // the box unticked with Attach enabled.
                            sb_table.Append("<td><input type='checkbox' title='" + dr_cert["cname"].ToString() + "' value='" + dr_cert["cid"].ToString() + "' " + (dr_cert["sstatus"].ToString() == "Y" ? "checked='checked'" : string.Empty) + " onclick='onStaffCertificateCheckBoxClick(this)'/></td>");
                            sb_table.Append("<td align='left'>" + dr_cert["cname"].ToString() + "</td>");
                            sb_table.Append("<td><input type='button' " + (dr_cert["sstatus"].ToString() == "N" ? "disabled='disabled'" : string.Empty) + " value='Attach' class='buttonStyle' name='spn_" + dr_cert["cid"].ToString() + "' onclick='showAttachFileDialog(this)'/></td>");

                            sb_table.Append("<td><span id='spn_" + dr_cert["cid"].ToString() + "'>");
                            if (dr_cert["filefullname"].ToString() != string.Empty && dr_cert["filefullname"].ToString() != "-")
                            {
                                // The view icon passes the staff file path to the client handler
                                // onFileViewClcik instead of linking to it directly.
                                string filepath = General.GetImagePath("staffscannedfiles", dr_cert["filefullname"].ToString());
                                sb_table.Append("<a href='#'><img src='" + General.GetImagePath("images", "view_small.png") + "' border='0' title='view' name='" + dr_cert["filefullname"].ToString() + "' onclick=\"onFileViewClcik('" + filepath + "')\"></a>");
                            }
                            sb_table.Append("</span></td>");
                            sb_table.Append("</tr>");
                            sno++;
                            if (dr_cert["sstatus"].ToString() == "Y")
                            {
                                isexists = true;
                            }
                        }
                        sb_table.Append("<tr>");
                        sb_table.Append("<td colspan='2' align='right' nowrap='nowrap'>");
                        sb_table.Append("<input type='button' name='btnsave' value='" + (isexists ? "Update" : "Save") + "' class='buttonStyle' onclick='onStaffCertificatesSaveClick()'/>");
                        if (isexists)
                        {
                            sb_table.Append("<input type='button' value='Delete' class='buttonStyle' onclick='onStaffCertificateDeleteClick()'/>");
                        }
                        sb_table.Append("</td>");
                        sb_table.Append("<td colspan='3' align='left'><input type='button' value='Cancel' class='buttonStyle' onclick=\"$('#divdetails').html('');$('#txtrollno').val('');ResizeIFrame();\"/></td>");
                        sb_table.Append("</tr>");
                        sb_table.Append("</table>");
                    }
                    else
                    {
                        sb_table.Append("<span class='style24'>No certificates to selected student course</span>");
                    }
                }
                else
                {
                    sb_table.Append("<span class='style24'>Invalid roll number</span>");
                }
            }
        }
        else
        {
            sb_table.Append("<span class='style24'>Error when getting data</span>");
        }
        return sb_table.ToString();
    }
    /// <summary>
    /// Saves an employee's certificate set with the same parallel-array rules as
    /// SaveStudentCertificates. New uploads are named
    /// "&lt;employeeid&gt;_&lt;certificateid&gt;&lt;extension&gt;" and moved into
    /// staffscannedfiles. Only one table is sent, with no checklist rows or hall ticket column.
    /// SaveEmployeeCheckList gets the employee id, that table and two nulls.
    /// </summary>
    [WebMethod]
    public static string SaveStaffCertificates(int employeeid, int[] arrcertificateid, string[] arrfilename, char[] arrmode, string[] arrdeletedfiles)
    {
        string retvalue = string.Empty;
        DataTable dt_stcert = new DataTable();
        dt_stcert.Columns.Add("EmployeeID", typeof(int));
        // Cid is typed byte, so certificate ids above 255 fail on assignment and come back as the
        // exception message.
        dt_stcert.Columns.Add("Cid", typeof(byte));
        dt_stcert.Columns.Add("OriginalZerox", typeof(char));
        dt_stcert.Columns.Add("DOS", typeof(DateTime));
        dt_stcert.Columns.Add("filefullname", typeof(string));

        try
        {
            string tempfilespath = HttpContext.Current.Server.MapPath("TempPhotos");
            string actualfilespath = HttpContext.Current.Server.MapPath("staffscannedfiles");
            
            for (int i = 0; i < arrcertificateid.Length; i++)
            {
                //checking for new or existed image
                string filefullname = string.Empty;
                if (arrmode[i] == 'N')
                {
                    filefullname = employeeid + "_" + arrcertificateid[i] + Path.GetExtension(arrfilename[i]);
                }
                else
                {
                    filefullname = arrfilename[i];
                }
                DataRow drstaffcert = dt_stcert.NewRow();
                drstaffcert["EmployeeID"] = employeeid;
                drstaffcert["Cid"] = arrcertificateid[i];
                drstaffcert["OriginalZerox"] = 'S';
                drstaffcert["DOS"] = General.ConvertUTCTimeToIndianTime();
                drstaffcert["filefullname"] = filefullname;
                dt_stcert.Rows.Add(drstaffcert);
                //copy the file from temporary loc to permanent loc
                if (arrmode[i] == 'N')
                {
                    string searchname = Path.GetFileName(arrfilename[i]);
                    string[] files = System.IO.Directory.GetFiles(tempfilespath, searchname);
                    if (files.Length > 0)
                    {
                        // The existing permanent file is removed before the move so File.Move does
                        // not fail on an existing target.
                        System.IO.File.Delete(actualfilespath + "//" + filefullname);
                        System.IO.File.Move(tempfilespath + "//" + searchname, actualfilespath + "//" + filefullname);
                    }
                }

            }

            NsCAPDAL.CAPAdminDAL courseAdmin = new NsCAPDAL.CAPAdminDAL();

            retvalue = courseAdmin.SaveEmployeeCheckList(employeeid, dt_stcert, null, null);
            // File cleanup runs only after an empty result from SaveEmployeeCheckList.
            if (retvalue == string.Empty)
            {
                for (int i = 0; i < arrdeletedfiles.Length; i++)
                {
                    // Skips "-" placeholders and any name still held by a saved row, so a file
                    // just moved in under a reused name survives.
                    if (arrdeletedfiles[i] != "-" && !dt_stcert.Rows.Cast<DataRow>().Any(r => r["filefullname"].ToString() == arrdeletedfiles[i]))
                    {
                        string filepath = HttpContext.Current.Server.MapPath("staffscannedfiles") + "//" + Path.GetFileName(arrdeletedfiles[i]);
                        if (System.IO.File.Exists(filepath))
                        {
                            System.IO.File.Delete(filepath);
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            retvalue = ex.Message;
        }
        return retvalue;
    }
    /// <summary>
    /// Deletes an employee's certificate records and, only on an empty result, the listed staff
    /// files and the current user's temporary uploads. File errors are returned as messages after
    /// the records are already gone.
    /// </summary>
    [WebMethod]
    public static string RemoveStaffCertificates(int employeeid, string[] arrfilename)
    {
        string retvalue = string.Empty;

        NsCAPDAL.CAPAdminDAL courseAdmin = new NsCAPDAL.CAPAdminDAL();
        retvalue = courseAdmin.DeleteStaffCertificates(employeeid);

        if (retvalue == string.Empty)
        {
            try
            {

                for (int i = 0; i < arrfilename.Length; i++)
                {
                    //delete from actual files location
                    string filepath = HttpContext.Current.Server.MapPath("staffscannedfiles") + "//" + Path.GetFileName(arrfilename[i]);
                    if (System.IO.File.Exists(filepath))
                    {
                        System.IO.File.Delete(filepath);
                    }
                }
                //delete from temp spcanned files
                string[] filestodel = System.IO.Directory.GetFiles(HttpContext.Current.Server.MapPath("TempPhotos"), HttpContext.Current.Session["UserId"].ToString() + "_EUC*.*");
                foreach (string filename in filestodel)
                {
                    if (System.IO.File.Exists(filename))
                    {
                        System.IO.File.Delete(filename);
                    }
                }
            }
            catch (Exception ex)
            {
                retvalue = ex.Message;
            }
        }
        return retvalue;
    }

    /// <summary>
    /// Maps publisher place rows into an array for the caller. A null table gives an empty array.
    /// Ids go through Convert.ToInt16 before widening to int, so values outside the Int16 range
    /// throw.
    /// </summary>
    [WebMethod]
    public static PublisherPlaces[] GetPlacesArray()
    {
        List<PublisherPlaces> list = new List<PublisherPlaces>();
        NsCAPDAL.CAPEmpDAL emp = new NsCAPDAL.CAPEmpDAL();
        DataTable dt = emp.GetPublisherPlaces();
        if (dt != null)
        {
            PublisherPlaces pubpla;
            foreach (DataRow dr in dt.Rows)
            {
                pubpla = new PublisherPlaces();
                pubpla.PlaceId = Convert.ToInt16(dr["placeid"]);
                pubpla.PlaceName = dr["placename"].ToString();
                list.Add(pubpla);
            }
        }
        return list.ToArray();
    }
    /// <summary>
    /// Searches book titles by word. The first search argument is always empty. Each row is mapped
    /// with its subject and department details, and a null result gives an empty array.
    /// </summary>
    [WebMethod]
    public static LibraryTitles[] GetBookTitlesArray(string searchword)
    {
        List<LibraryTitles> list = new List<LibraryTitles>();
        NsCAPDAL.CAPEmpDAL emp = new NsCAPDAL.CAPEmpDAL();
        // The column names read below must match the search result: "Departments" for names and
        // "departmentids" for ids.
        DataTable dt = emp.SearchBookTitle(string.Empty,searchword);
        if (dt != null)
        {
            LibraryTitles lib_title;
            foreach (DataRow dr in dt.Rows)
            {
                lib_title = new LibraryTitles();
                lib_title.TitleId = Convert.ToInt16(dr["titleid"]);
                lib_title.BookTitle = dr["title"].ToString();
                lib_title.CallNo = dr["callno"].ToString();
                lib_title.SubjectId = Convert.ToInt16(dr["subjectid"]);
                lib_title.DepartmentIds = dr["departmentids"].ToString();
                lib_title.DepartmentNames = dr["Departments"].ToString();
                lib_title.SubjectName = dr["subjectname"].ToString();
                list.Add(lib_title);
            }
        }
        return list.ToArray();
    }
    /// <summary>
    /// Returns authors matching the search word as id and name pairs. A null result gives an empty
    /// array.
    /// </summary>
    [WebMethod]
    public static BookAuthor[] GetBookAuthorArray(string searchword)
    {
        List<BookAuthor> list = new List<BookAuthor>();
        NsCAPDAL.CAPEmpDAL emp = new NsCAPDAL.CAPEmpDAL();
        DataTable dt = emp.SearchBookAuthor(searchword);
        if (dt != null)
        {
            BookAuthor bookauthors;
            foreach (DataRow dr in dt.Rows)
            {
                bookauthors = new BookAuthor();
                bookauthors.AuthorId = Convert.ToInt16(dr["authorid"]);
                bookauthors.AuthorName = dr["authorname"].ToString();
                list.Add(bookauthors);
            }
        }
        return list.ToArray();
    }
    /// <summary>
    /// Returns publishers matching the search word, with surrounding whitespace trimmed from each
    /// name.
    /// </summary>
    [WebMethod]
    public static BookPublisher[] GetBookPublisherArray(string searchword)
    {
        List<BookPublisher> list = new List<BookPublisher>();
        NsCAPDAL.CAPEmpDAL emp = new NsCAPDAL.CAPEmpDAL();
        DataTable dt = emp.SearchBookPublisher(searchword);
        if (dt != null)
        {
            BookPublisher bookpublisher;
            foreach (DataRow dr in dt.Rows)
            {
                bookpublisher = new BookPublisher();
                bookpublisher.PublisherId = Convert.ToInt16(dr["publisherid"]);
                bookpublisher.PublisherName = dr["publishername"].ToString().Trim();
                list.Add(bookpublisher);
            }
        }
        return list.ToArray();
    }

    /// <summary>
    /// Lists all library subjects with trimmed names and call numbers. A null table gives an empty
    /// array.
    /// </summary>
    [WebMethod]
    public static LibSubjects[] GetLibrarySubjectsArray()
    {
        List<LibSubjects> list = new List<LibSubjects>();
        NsCAPDAL.CAPEmpDAL emp = new NsCAPDAL.CAPEmpDAL();
        DataTable dt = emp.GetLibrarySubjects();
        if (dt != null)
        {
            LibSubjects libsubject;
            foreach (DataRow dr in dt.Rows)
            {
                libsubject = new LibSubjects();
                libsubject.SubjectId = Convert.ToInt16(dr["subjectid"]);
                libsubject.SubjectName = dr["subjectname"].ToString().Trim();
                libsubject.CallNo = dr["callno"].ToString();
                list.Add(libsubject);
            }
        }
        return list.ToArray();
    }
    /// <summary>
    /// Builds the editable agents grid: a New Agent button, a header, and one row per agent with
    /// edit and delete icons. Each row carries the agent id in its name attribute and the
    /// HTML-encoded address in its title, so the edit and delete handlers can read them from the
    /// clicked row.
    /// </summary>
    [WebMethod]
    public static string FillAgentsGrid()
    {
        StringBuilder storesb = new StringBuilder();
        NsCAPDAL.CAPAdminDAL admin = new NsCAPDAL.CAPAdminDAL();

        DataTable agents = admin.GetAgents();
        if (agents != null)
        {
            storesb.Append("<table width='80%'><tr><td  align='left' style='width:5%' nowrap='nowrap'><div class='newbuttonStyle' onclick='onAgentNewClick()'><b>New Agent</b></div></td><td></td></tr></table>");
            storesb.Append("<table width='80%' id='tblagents' class='popupTable' cellpadding='2' cellspacing='0'>");
            storesb.Append("<tr class='gvHeaderStyle'>");
            storesb.Append("<td>Sl.No</td>");
            storesb.Append("<td align='left'>Code</td>");
            storesb.Append("<td align='left'>Name</td>");
            storesb.Append("<td align='left'>Contact.No1</td>");
            storesb.Append("<td align='left'>Contact.No2</td>");
            storesb.Append("<td></td>");
            storesb.Append("<td></td>");
            storesb.Append("</tr>");
            if (agents.Rows.Count > 0)
            {
                int sno = 1;
                foreach (System.Data.DataRow dr in agents.Rows)
                {
                    // Text fields are HTML-encoded before insertion, so characters such as '<' or
                    // '&' in agent data show as text instead of markup.
                    storesb.Append("<tr name='" + dr["agentid"].ToString() + "' title='" + HttpUtility.HtmlEncode(dr["agentaddress"].ToString()) + "'>");
                    storesb.Append("<td>" + sno + "</td>");
                    storesb.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["agentcode"].ToString()) + "</td>");
                    storesb.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["agentname"].ToString()) + "</td>");
                    storesb.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["contactno1"].ToString()) + "</td>");
                    storesb.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["contactno2"].ToString()) + "</td>");
                    storesb.Append("<td align='center'><div class='editimage' onclick='onAgentEditClick(this)'>&nbsp;</div></td>");
                    storesb.Append("<td align='center'><div class='deleteimage' onclick='onAgentDeleteClick(this)'>&nbsp;</div></td>");
                    storesb.Append("</tr>");
                    sno++;
                }
            }
            else
            {
                // colspan 7 matches the seven header cells, so the empty message spans the full
                // width.
                storesb.Append("<tr><td colspan='7' align='left' class='style24'>No agents data</td></tr>");
            }
            storesb.Append("</table>");
        }
        else
        {
            storesb.Append("<span class='style24'>Error when getting data !</span>");
        }
        return storesb.ToString();
    }
    /// <summary>
    /// Builds the agent select with fixed id 'ddlagent' and a value-0 default. defaulttext is
    /// inserted unencoded, while agent names are HTML-encoded.
    /// </summary>
    [WebMethod]
    public static string FillAgentsDropDown(string defaulttext)
    {
        StringBuilder storesb = new StringBuilder();
        NsCAPDAL.CAPAdminDAL admin = new NsCAPDAL.CAPAdminDAL();

        DataTable agents = admin.GetAgents();
        storesb.Append("<select id='ddlagent'><option value='0'>" + defaulttext + "</option>");
        if (agents != null)
        {
            foreach (System.Data.DataRow dr in agents.Rows)
            {
                storesb.Append("<option value='" + dr["agentid"].ToString() + "'>" + HttpUtility.HtmlEncode(dr["agentname"].ToString()) + "</option>");
            }
        }
        storesb.Append("</select>");
        return storesb.ToString();
    }
    /// <summary>
    /// Passes the agent fields to InsertUpdateAgent and returns its result string. Whether a given
    /// agentid inserts or updates is decided there.
    /// </summary>
    [WebMethod]
    public static string SaveAgent(int agentid, string agentcode, string agentname, string agentaddress, string contactno1, string contactno2)
    {
        NsCAPDAL.CAPAdminDAL admin = new NsCAPDAL.CAPAdminDAL();
        return admin.InsertUpdateAgent(agentid, agentcode, agentname, agentaddress, contactno1, contactno2);
    }
    /// <summary>
    /// Returns the result string of DeleteAgent for the given id without changing it.
    /// </summary>
    [WebMethod]
    public static string RemoveAgent(int agentid)
    {
        
        NsCAPDAL.CAPAdminDAL admin = new NsCAPDAL.CAPAdminDAL();

        return admin.DeleteAgent(agentid);
    }
    /// <summary>
    /// Builds a printable agents report inside a 1000-pixel scrolling div. It has a heading from
    /// General.ReportHead and the utility buttons from General.AppendUtilityButtons. All agent
    /// fields are HTML-encoded. An empty table or a null result gives a message span with no report
    /// frame.
    /// </summary>
    [WebMethod]
    public static string ShowAgentsList()
    {
        StringBuilder storesb = new StringBuilder();
        NsCAPDAL.CAPAdminDAL admin = new NsCAPDAL.CAPAdminDAL();

        DataTable agents = admin.GetAgents();
        if (agents != null)
        {
            if (agents.Rows.Count > 0)
            {
                //report heading
                storesb.Append("<div id='tblReport' style='background-color:White;width:1000px;overflow-x:scroll'>");
                storesb.Append("<table width='95%' cellpadding='2' cellspacing='0' class='reportTable'>");
                storesb.Append("<tr><td colspan='6' align='center'>" + General.ReportHead("AGENTS LIST") + "</td></tr>");
                storesb.Append("<tr class='reportHeading2WithBackground'>");
                storesb.Append("<td class='headcellBorder'>Sl.No</td>");
                storesb.Append("<td class='headcellBorder' align='left'>Code</td>");
                storesb.Append("<td class='headcellBorder' align='left'>Name</td>");
                storesb.Append("<td class='headcellBorder' align='left'>Address</td>");
                storesb.Append("<td class='headcellBorder' align='left'>Contact.No 1</td>");
                storesb.Append("<td class='headcellBorder' align='left'>Contact.No 2</td>");
                storesb.Append("</tr>");
                int sno = 1;
                foreach (System.Data.DataRow dr in agents.Rows)
                {
                    storesb.Append("<tr>");
                    storesb.Append("<td class='cellBorder'>" + sno + "</td>");
                    storesb.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(dr["agentcode"].ToString()) + "</td>");
                    storesb.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(dr["agentname"].ToString()) + "</td>");
                    storesb.Append("<td class='cellBorder' valign='top' align='left'>" + HttpUtility.HtmlEncode(dr["agentaddress"].ToString()) + "</td>");
                    storesb.Append("<td class='cellBorder' valign='top' align='left'>" + HttpUtility.HtmlEncode(dr["contactno1"].ToString()) + "</td>");
                    storesb.Append("<td class='cellBorder' valign='top' align='left'>" + HttpUtility.HtmlEncode(dr["contactno2"].ToString()) + "</td>");
                    storesb.Append("</tr>");
                    sno++;
                }
                storesb.Append("</table>");
                storesb.Append("</div>");

                //utility append
                storesb.Append("<br/>" + General.AppendUtilityButtons(true, string.Empty));
            }
            else
            {
                storesb.Append("<span class='style24'>No data found</span>");
            }
        }
        else
        {
            storesb.Append("<span class='style24'>Error when getting agents list</span>");
        }
        return storesb.ToString();
    }
    [WebMethod]
    public static HostelItems[] GetHostelItemsArray(int categoryid)
    {
        List<HostelItems> list = new List<HostelItems>();
        NsCAPDAL.CAPStoresDAL stores = new NsCAPDAL.CAPStoresDAL();
        // The category id is passed as text because GetHostelStockRegister takes a string.
        DataTable dt = stores.GetHostelStockRegister(categoryid.ToString());
        if (dt != null)
        {
            HostelItems hslitems;
            double avquantity;
            foreach (DataRow dr in dt.Rows)
            {
                hslitems = new HostelItems();
                hslitems.ItemId = Convert.ToInt16(dr["itemid"]);
                hslitems.ItemName = dr["itemname"].ToString();
                hslitems.UnitRate = Convert.ToDouble(dr["itemrate"]);
                hslitems.ItemUnits = dr["itemunits"].ToString();

                avquantity = Convert.ToDouble(dr["opbalance"]) + Convert.ToDouble(dr["rcvdqty"]) - Convert.ToDouble(dr["issuedqty"]);
                avquantity = Math.Round(avquantity, 2);
                hslitems.AvailableQuantity = avquantity;
                list.Add(hslitems);
            }
        }
        return list.ToArray();
    }
    /// <summary>
    /// Returns the alumni master entries as value, text and type. Each row's mtype must convert to
    /// a single char: Convert.ToChar throws on a longer string or on DBNull.
    /// </summary>
    [WebMethod]
    public static AlumniHistoryMasters[] GetAlumniHistoryMasters()
    {
        List<AlumniHistoryMasters> list = new List<AlumniHistoryMasters>();
        NsCAPDAL.CAPAdminDAL admin = new NsCAPDAL.CAPAdminDAL();
        DataTable dt = admin.GetAlumniMasters();
        if (dt != null)
        {
            AlumniHistoryMasters ahm;
            foreach (DataRow dr in dt.Rows)
            {
                ahm = new AlumniHistoryMasters();
                ahm.DataValue = Convert.ToInt16(dr["datavalue"]);
                ahm.DataText = dr["datatext"].ToString();
                ahm.MasterType = Convert.ToChar(dr["mtype"]);
                list.Add(ahm);
            }
        }
        return list.ToArray();
    }
    /// <summary>
    /// Returns the path General.GetImagePath builds for a folder and file name, so script can get
    /// the same URLs the server-side markup uses.
    /// </summary>
    [WebMethod]
    public static string GetFilePath(string foldername,string filename)
    {
        return General.GetImagePath(foldername, filename);
    }
    /// <summary>
    /// Passes the SMS login fields to updatesmsloginpwddetails and returns its result string.
    /// </summary>
    [WebMethod]
    public static string savesmslogin(Int16 rowid, string USERID, string SENDERID, string PASSWORD)
    {
        NsCAPDAL.CAPAdminDAL courseAdmin = new NsCAPDAL.CAPAdminDAL();
        string result = courseAdmin.updatesmsloginpwddetails(rowid, USERID, SENDERID, PASSWORD);
        return result;
    }
    /// <summary>
    /// Builds the SMS login form. When a stored row exists, its user id, password and sender id
    /// prefill the inputs and the button reads Update; otherwise the inputs are empty and it reads
    /// Save. Both versions call savesmslogindetails. With no dataset or no tables the method
    /// returns an empty string.
    /// </summary>
    [WebMethod]
    public static string getlogin()
    {
        NsCAPDAL.CAPAdminDAL courseAdmin = new NsCAPDAL.CAPAdminDAL();
        DataSet ds = courseAdmin.getloginpwddetails();
        DataTable dt;
        StringBuilder sb = new StringBuilder();
        if (ds != null && ds.Tables.Count > 0)
        {
            sb.Append("<table id='tblgrid' >");
            dt = ds.Tables[0];
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                sb.Append("<tr>");
                sb.Append("<td>User Id</td><td align='left'><input type='text' id='txtuserid' value='" + dr["userid"].ToString() + "'/></td>");
                sb.Append("</tr>");
                sb.Append("<tr>");
                // The stored password is written into the input's value attribute, so it is
                // present in the returned markup.
                sb.Append("<td>Password</td><td align='left'><input type='password' id='txtpwd' value='" + dr["password"].ToString() + "'/></td>");
                sb.Append("</tr>");
                sb.Append("<tr>");
                sb.Append("<td>Sender Id</td><td align='left'><input type='text' id='txtsenderid' value='" + dr["senderid"].ToString() + "'/></td>");
                sb.Append("</tr>");
                sb.Append("<tr><td colspan='3' align='center'><input type='button' id='btnsave' value='Update' class='buttonStyle' onclick='savesmslogindetails()'/></td></tr>");
            }
            else
            {
                sb.Append("<tr>");
                sb.Append("<td>User Id</td><td align='left'><input type='text' id='txtuserid' value=''/></td>");
                sb.Append("</tr>");

                sb.Append("<tr>");
                sb.Append("<td>Password</td><td align='left'><input type='password' id='txtpwd' value=''/></td>");
                sb.Append("</tr>");
                sb.Append("<tr>");
                sb.Append("<td>Sender Id</td><td align='left'><input type='text' id='txtsenderid' value=''/></td>");
                sb.Append("<tr><td colspan='3' align='center'><input type='button' id='btnsave' value='Save' class='buttonStyle' onclick='savesmslogindetails()'/></td></tr>");
                sb.Append("</tr>");
            }
            sb.Append("</table>");
        }
        return sb.ToString();
    }
    /// <summary>
    /// Builds a TC report grouped by course and branch. A heading row precedes the first student
    /// and each student whose course or branch differs from the previous row. The branch cell is
    /// omitted when branch is "-1". For example, rows A/X, A/X, A/Y give headings before rows 1 and
    /// 3, with serial numbers 1, 2 and 3.
    /// </summary>
    [WebMethod]
    public static string GetTcTakennotTekenreport(Int16 Batch, Int16 Courseid, Int16 Branchid, Int16 Takenstatus, Int16 Selectedradiovalue)
    {
        StringBuilder sb_table = new StringBuilder();
        NsCAPDAL.CAPAdminDAL courseAdmin = new NsCAPDAL.CAPAdminDAL();
        DataSet ds = courseAdmin.GetStudentTakenNottakenList(Batch, Courseid, Branchid, Takenstatus, Selectedradiovalue);
        Int16 slno = 1;
        Int16 count = 0;
        if (ds.Tables.Count > 0)
        {
            // The table is opened here, but no closing tag is appended anywhere in the method.
            sb_table.Append("<table class='cellBorder' cellpadding='2' width='60%' cellspacing='0' class='reportTable' id='tblgrid' align='center'>");
            System.Data.DataTable dtstudent = ds.Tables[0];
            if (dtstudent.Rows.Count > 0)
            {
                sb_table.Append("<tr class='reportHeading2WithBackground'>");
                sb_table.Append("<td class='cellBorder'>Slno</td>");
                sb_table.Append("<td class='cellBorder'>RollNo</td>");
                sb_table.Append("<td class='cellBorder'>TCissueDate</td>");
                sb_table.Append("<td class='cellBorder'>AppliedDate</td>");
                sb_table.Append("</tr>");
                DataRow dr1 = dtstudent.Rows[0];
                sb_table.Append("<tr class='reportHeading2WithBackground'>");
                sb_table.Append("<td class='cellBorder'>" + dr1["courseName"].ToString() + "</td>");
                if (dr1["branch"].ToString() != "-1")
                {
                    sb_table.Append("<td class='cellBorder'>" + dr1["branch"].ToString() + "</td>");
                }
                sb_table.Append("</tr>");
                sb_table.Append("<tr>");
                // The first row is written before the loop. Post-increment prints 1 and leaves
                // slno at 2 for the loop's first row.
                sb_table.Append("<td class='cellBorder'>" + slno++ + "</td>");
                sb_table.Append("<td class='cellBorder'>" + dr1["rollno"].ToString() + "</td>");
                sb_table.Append("<td class='cellBorder'>" + dr1["TCDate"].ToString() + "</td>");
                sb_table.Append("<td class='cellBorder'>" + dr1["AppforTc"].ToString() + "</td>");
                sb_table.Append("</tr>");
                // count starts at 0 and rises with i, so dr is always the row just before dr2 and
                // each comparison is with the previous student.
                for (int i = 1; i < dtstudent.Rows.Count; i++)
                {
                    System.Data.DataRow dr = dtstudent.Rows[count];
                    System.Data.DataRow dr2 = dtstudent.Rows[i];
                    if (dr["coursename"].ToString() != dr2["coursename"].ToString() || dr["branch"].ToString() != dr2["branch"].ToString())
                    {
                        sb_table.Append("<tr class='reportHeading2WithBackground'>");
                        sb_table.Append("<td class='cellBorder'>" + dr2["courseName"].ToString() + "</td>");
                        if (dr2["branch"].ToString() != "-1")
                        {
                            sb_table.Append("<td class='cellBorder'>" + dr2["branch"].ToString() + "</td>");
                        }
                        sb_table.Append("</tr>");
                    }
                    sb_table.Append("<tr>");

                    sb_table.Append("<td class='cellBorder'>" + slno + "</td>");
                    sb_table.Append("<td class='cellBorder'>" + dr2["rollno"].ToString() + "</td>");
                    sb_table.Append("<td class='cellBorder'>" + dr2["TCDate"].ToString() + "</td>");
                    sb_table.Append("<td class='cellBorder'>" + dr2["AppforTc"].ToString() + "</td>");
                    sb_table.Append("</tr>");

                    count++;
                    slno++;
                }
            }
            else
            {
                // With no student rows, the message row sits directly inside the opened table.
                sb_table.Append("<tr>");
                sb_table.Append("<td>Student Data Not Found with DOA</td>");
                sb_table.Append("</tr>");
            }
        }
        else
        {
            // When the dataset has no tables, the message row is returned without any enclosing
            // table.
            sb_table.Append("<tr>");
            sb_table.Append("<td>No Student Data Found with selected Options</td>");
            sb_table.Append("</tr>");
        }
        return sb_table.ToString();
    }
    /// <summary>
    /// Builds the syllabus coverage report for a course, branch, semester and section between two
    /// dates given as text. It shows a summary row from the first record, twelve column headings,
    /// then one row per subject. A semester subheading is inserted whenever semestername changes.
    /// The table tags are always written, so an empty result is an empty table.
    /// </summary>
    [WebMethod]
    public static string showsyllabuscoverage(Int32 Courseid, Int32 Branchid, Int32 Semesterid, Int32 Sectionid, string Fromdate, string Todate)
    {
        NsCAPDAL.CAPAdminDAL courseAdmin = new NsCAPDAL.CAPAdminDAL();
        int slno = 1;
        StringBuilder sb_table = new StringBuilder();
        DataSet ds = courseAdmin.Getsyllabuscoverage(Courseid, Branchid, Semesterid, Sectionid, Fromdate, Todate);
        sb_table.Append("<table cellpadding='2' width='80%' cellspacing='0' class='popupTable' id='tblgrid'>");
        if (ds != null && ds.Tables.Count > 0)
        {
            System.Data.DataTable dtcoverage = ds.Tables[0];
            if (dtcoverage.Rows.Count > 0)
            {
                System.Data.DataRow drrow = dtcoverage.Rows[0];
                // sem starts at the first row's semester, so no subheading appears before the
                // first data row; only later changes add one.
                string sem = drrow["semestername"].ToString();
                sb_table.Append("<tr class='reportHeading2WithBackground'>");
                sb_table.Append("<td class='cellBorder'>Dept:</td>");
                sb_table.Append("<td >" + drrow["deptname"].ToString() + "</td>");
                sb_table.Append("<td class='cellBorder'>Branch&Sec</td>");
                sb_table.Append("<td >" + drrow["branch"].ToString() + "," + drrow["section"].ToString() + "</td>");
                sb_table.Append("<td class='cellBorder'>Semester</td>");
                sb_table.Append("<td >" + drrow["semestername"].ToString() + "</td>");
                sb_table.Append("<td ></td>");
                sb_table.Append("<td ></td>");
                sb_table.Append("<td ></td>");
                sb_table.Append("<td ></td>");
                sb_table.Append("<td ></td>");
                sb_table.Append("<td ></td>");
                sb_table.Append("</tr>");
                
                sb_table.Append("<tr class='reportHeading2WithBackground'>");
                sb_table.Append("<td class='cellBorder'>SLNo</td>");
                sb_table.Append("<td class='cellBorder'>Subject</td>");
                sb_table.Append("<td class='cellBorder'>Name of the Teacher</td>");
                sb_table.Append("<td class='cellBorder'>No.of Periods alloted as per Class time table per week</td>");
                sb_table.Append("<td class='cellBorder'>Alloted DAte</td>");
                sb_table.Append("<td class='cellBorder'>Cumulative No.of periods alloted as on date (X)</td>");
                sb_table.Append("<td class='cellBorder'>No.of periods engaged so far (Y)</td>");
                sb_table.Append("<td class='cellBorder'>No. of Units to be Covered as per Lecture schedule</td>");
                sb_table.Append("<td class='cellBorder'> No.of units of syllabus covered</td>");
                sb_table.Append("<td class='cellBorder'>% of syllabus covered</td>");
                // The '<' inside this heading text is written as a raw character, not encoded.
                sb_table.Append("<td class='cellBorder'>Reasons for not engaging full no.of periods alloted  ( Y < X )</td>");
                sb_table.Append("<td class='cellBorder'>Remarks of HOD</td>");
                sb_table.Append("</tr>");
                foreach (System.Data.DataRow dr1 in dtcoverage.Rows)
                {
                   
                    if (sem != dr1["semestername"].ToString())
                    {
                        sb_table.Append("<tr class='reportHeading2WithBackground'>");
                        sb_table.Append("<td class='cellBorder'>Semester:-</td>");
                        sb_table.Append("<td >" + dr1["semestername"].ToString() + "</td>");
                        sb_table.Append("<td ></td>");
                        sb_table.Append("<td ></td>");
                        sb_table.Append("<td ></td>");
                        sb_table.Append("<td ></td>");
                        sb_table.Append("<td ></td>");
                        sb_table.Append("<td ></td>");
                        sb_table.Append("<td ></td>");
                        sb_table.Append("<td ></td>");
                        sb_table.Append("<td ></td>");
                        sb_table.Append("<td ></td>");
                        sb_table.Append("</tr>");
                        // Updating sem after the subheading means consecutive rows of the same
                        // semester share one heading.
                        sem = dr1["semestername"].ToString();
                    }
                    
                    sb_table.Append("<tr class='cellBorder'>");
                    sb_table.Append("<td>" + slno + "</td>");
                    sb_table.Append("<td>" + dr1["subjectname"].ToString() + "</td>");
                    sb_table.Append("<td>" + dr1["empname"].ToString() + "</td>");
                    sb_table.Append("<td>" + dr1["nopaspertt"].ToString() + "</td>");
                    sb_table.Append("<td>" + dr1["uptodate"].ToString() + "</td>");
                    sb_table.Append("<td>" + dr1["cnopasondate"].ToString() + "</td>");
                    sb_table.Append("<td>" + dr1["nopengaged"].ToString() + "</td>");
                    sb_table.Append("<td>" + dr1["noutobecovered"].ToString() + "</td>");
                    sb_table.Append("<td>" + dr1["noucovered"].ToString() + "</td>");
                    sb_table.Append("<td>" + dr1["ucoveredpercent"].ToString() + "</td>");
                    sb_table.Append("<td>" + dr1["facultyremarks"].ToString() + "</td>");
                    sb_table.Append("<td>" + dr1["hodremarks"].ToString() + "</td>");
                    sb_table.Append("</tr>");
                    slno = slno + 1;
                }
            }
        }
        sb_table.Append("</table>");
        return sb_table.ToString();
    }
    /// <summary>
    /// Maps venue rows into id and name pairs, with serialno as the id. Row count is read directly,
    /// so the lookup must return a table.
    /// </summary>
    [WebMethod]
    public static Venues[] FillVenues()
    {
        List<Venues> list = new List<Venues>();
        NsCAPDAL.CAPAdminDAL courseAdmin = new NsCAPDAL.CAPAdminDAL();

        DataTable venues = courseAdmin.GetVenues();

        if (venues.Rows.Count > 0)
        {
            Venues venue;
            foreach (DataRow dr in venues.Rows)
            {
                venue = new Venues();
                venue.VenueId = Convert.ToInt16(dr["serialno"]);
                venue.VenueName = dr["venuename"].ToString();
                list.Add(venue);
            }
        }
        return list.ToArray();
    }
    /// <summary>
    /// Maps organization rows into id and name pairs, using serialno as the id, like the venues
    /// list.
    /// </summary>
    [WebMethod]
    public static Organizations[] FillOrganizations()
    {
        List<Organizations> list = new List<Organizations>();
        NsCAPDAL.CAPAdminDAL courseAdmin = new NsCAPDAL.CAPAdminDAL();

        DataTable orgs = courseAdmin.GetOrganizations();

        if (orgs.Rows.Count > 0)
        {
            Organizations org;
            foreach (DataRow dr in orgs.Rows)
            {
                org = new Organizations();
                org.OrganizationId = Convert.ToInt16(dr["serialno"]);
                org.OrganizationName = dr["organization"].ToString();
                list.Add(org);
            }
        }
        return list.ToArray();
    }
    /// <summary>
    /// Maps committee designation rows into id and name pairs for client lists.
    /// </summary>
    [WebMethod]
    public static ComitteDesignations[] FillComitteDesignations()
    {
        List<ComitteDesignations> list = new List<ComitteDesignations>();
        NsCAPDAL.CAPAdminDAL courseAdmin = new NsCAPDAL.CAPAdminDAL();

        DataTable designations = courseAdmin.GetComitteDesignations();

        if (designations.Rows.Count > 0)
        {
            ComitteDesignations comm;
            foreach (DataRow dr in designations.Rows)
            {
                comm = new ComitteDesignations();
                comm.DesignationId = Convert.ToInt16(dr["designationid"]);
                comm.Designation = dr["designation"].ToString();
                list.Add(comm);
            }
        }
        return list.ToArray();
    }
    /// <summary>
    /// Returns students whose rows match the search word, with id, roll number and name. The id
    /// uses Convert.ToInt32, unlike the Int16 conversions elsewhere, so larger student ids fit.
    /// </summary>
    [WebMethod]
    public static Students[] StudentSearchbyName(string searchword)
    {
        List<Students> list = new List<Students>();
        NsCAPDAL.CAPAdminDAL courseAdmin = new NsCAPDAL.CAPAdminDAL();

        DataTable studentlist = courseAdmin.GetStudentsByName(searchword);

        if (studentlist.Rows.Count > 0)
        {
            Students student;
            foreach (DataRow dr in studentlist.Rows)
            {
                student = new Students();
                student.StudentId = Convert.ToInt32(dr["studentid"]);
                student.RollNo = dr["rollno"].ToString();
                student.StudentName = dr["studentname"].ToString();
                list.Add(student);
            }
        }
        return list.ToArray();
    }
    /// <summary>
    /// Maps resource specializations into id and name pairs, with serialno as the id. A null table
    /// gives an empty array.
    /// </summary>
    [WebMethod]
    public static ResourceSpecializations[] FillResourceSpecializations()
    {
        List<ResourceSpecializations> list = new List<ResourceSpecializations>();
        NsCAPDAL.CAPAdminDAL courseAdmin = new NsCAPDAL.CAPAdminDAL();

        DataTable specializations = courseAdmin.GetResourceSpecializations();

        if (specializations != null)
        {
            ResourceSpecializations specialization;
            foreach (DataRow dr in specializations.Rows)
            {
                specialization = new ResourceSpecializations();
                specialization.Specializationid = Convert.ToInt16(dr["serialno"]);
                specialization.Specialization = dr["specialization"].ToString();
                list.Add(specialization);
            }
        }
        return list.ToArray();
    }
    /// <summary>
    /// Result shape for GetPlacesArray; its public properties become the fields of each serialized
    /// element.
    /// </summary>
    public class PublisherPlaces
    {
        private int _placeid;
        public int PlaceId
        {
            get
            {
                return _placeid;
            }
            set
            {
                _placeid = value;
            }
        }
        public string PlaceName
        {
            get
            {
                return _placename;
            }
            set
            {
                _placename = value;
            }
        }
        /// <summary>
        /// Initialized to empty so an unset name serializes as an empty string instead of null.
        /// </summary>
        private string _placename = string.Empty;
    }
    /// <summary>
    /// Result shape for GetBookTitlesArray: title, call number, subject, and department ids and
    /// names as delimited text from the lookup.
    /// </summary>
    public class LibraryTitles
    {
        private int _titleid;
        private int _subjectid;
        public int TitleId
        {
            get
            {
                return _titleid;
            }
            set
            {
                _titleid = value;
            }
        }
        public string BookTitle
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
            }
        }
        public int SubjectId
        {
            get
            {
                return _subjectid;
            }
            set
            {
                _subjectid = value;
            }
        }
        public string DepartmentIds
        {
            get
            {
                return _departmentids;
            }
            set
            {
                _departmentids = value;
            }
        }
        public string DepartmentNames
        {
            get
            {
                return _departmentnames;
            }
            set
            {
                _departmentnames = value;
            }
        }
        public string CallNo
        {
            get
            {
                return _callno;
            }
            set
            {
                _callno = value;
            }
        }
        public string SubjectName
        {
            get
            {
                return _subjectname;
            }
            set
            {
                _subjectname = value;
            }
        }
        /// <summary>
        /// String backing fields start empty so unset properties serialize as empty strings.
        /// </summary>
        private string _title = string.Empty;
        private string _departmentids = string.Empty;
        private string _departmentnames = string.Empty;
        private string _callno = string.Empty;
        private string _subjectname = string.Empty;
    }
    /// <summary>
    /// Result shape for GetBookAuthorArray.
    /// </summary>
    public class BookAuthor
    {
        private int _authorid;
        public int AuthorId
        {
            get
            {
                return _authorid;
            }
            set
            {
                _authorid = value;
            }
        }
        public string AuthorName
        {
            get
            {
                return _authorname;
            }
            set
            {
                _authorname = value;
            }
        }
        private string _authorname = string.Empty;
    }
    /// <summary>
    /// Result shape for GetBookPublisherArray; the name is trimmed before it is stored.
    /// </summary>
    public class BookPublisher
    {
        private int _publisherid;
        public int PublisherId
        {
            get
            {
                return _publisherid;
            }
            set
            {
                _publisherid = value;
            }
        }
        public string PublisherName
        {
            get
            {
                return _publishername;
            }
            set
            {
                _publishername = value;
            }
        }
        private string _publishername = string.Empty;
    }
    /// <summary>
    /// Result shape for GetLibrarySubjectsArray.
    /// </summary>
    public class LibSubjects
    {
        private int _subjectid;
        public int SubjectId
        {
            get
            {
                return _subjectid;
            }
            set
            {
                _subjectid = value;
            }
        }
        public string SubjectName
        {
            get
            {
                return _subjectname;
            }
            set
            {
                _subjectname = value;
            }
        }
        public string CallNo
        {
            get
            {
                return _callno;
            }
            set
            {
                _callno = value;
            }
        }
        private string _subjectname = string.Empty;
        private string _callno = string.Empty;
    }
    /// <summary>
    /// Result shape for GetHostelItemsArray; AvailableQuantity holds the two-decimal value computed
    /// there, not a stored column.
    /// </summary>
    public class HostelItems
    {
        private int _itemid;
        private double _unitrate;
        private double _availquantity;
        public int ItemId
        {
            get
            {
                return _itemid;
            }
            set
            {
                _itemid = value;
            }
        }
        public string ItemName
        {
            get
            {
                return _itemname;
            }
            set
            {
                _itemname = value;
            }
        }
        public double UnitRate
        {
            get
            {
                return _unitrate;
            }
            set
            {
                _unitrate = value;
            }
        }
        public double AvailableQuantity
        {
            get
            {
                return _availquantity;
            }
            set
            {
                _availquantity = value;
            }
        }
        public string ItemUnits
        {
            get
            {
                return _itemunits;
            }
            set
            {
                _itemunits = value;
            }
        }
        private string _itemname = string.Empty;
        private string _itemunits = string.Empty;
    }

    /// <summary>
    /// Result shape for GetAlumniHistoryMasters; MasterType is the single-character mtype of each
    /// row.
    /// </summary>
    public class AlumniHistoryMasters
    {
        private int datavalue;
        public int DataValue
        {
            get
            {
                return datavalue;
            }
            set
            {
                datavalue = value;
            }
        }
        public string DataText
        {
            get
            {
                return datatext;
            }
            set
            {
                datatext = value;
            }
        }
        public char MasterType
        {
            get
            {
                return mastertype;
            }
            set
            {
                mastertype = value;
            }
        }
        private string datatext = string.Empty;
        /// <summary>
        /// '-' is the default type for an entry whose type is never assigned.
        /// </summary>
        private char mastertype = '-';
    }
    /// <summary>
    /// Result shape for FillVenues.
    /// </summary>
    public class Venues
    {
        private int _venueid;
        public int VenueId
        {
            get
            {
                return _venueid;
            }
            set
            {
                _venueid = value;
            }
        }
        public string VenueName
        {
            get
            {
                return _venuename;
            }
            set
            {
                _venuename = value;
            }
        }
        private string _venuename = string.Empty;
    }
    /// <summary>
    /// Result shape for FillOrganizations.
    /// </summary>
    public class Organizations
    {
        private int _organizationid;
        public int OrganizationId
        {
            get
            {
                return _organizationid;
            }
            set
            {
                _organizationid = value;
            }
        }
        public string OrganizationName
        {
            get
            {
                return _organization;
            }
            set
            {
                _organization = value;
            }
        }
        private string _organization = string.Empty;
    }
    /// <summary>
    /// Result shape for FillComitteDesignations.
    /// </summary>
    public class ComitteDesignations
    {
        private int _id;
        public int DesignationId
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }
        public string Designation
        {
            get
            {
                return _designation;
            }
            set
            {
                _designation = value;
            }
        }
        private string _designation = string.Empty;
    }
    /// <summary>
    /// Result shape for StudentSearchbyName.
    /// </summary>
    public class Students
    {
        private int _studentid;
        public int StudentId
        {
            get
            {
                return _studentid;
            }
            set
            {
                _studentid = value;
            }
        }
        public string RollNo
        {
            get
            {
                return _rollno;
            }
            set
            {
                _rollno = value;
            }
        }
        public string StudentName
        {
            get
            {
                return _studentname;
            }
            set
            {
                _studentname = value;
            }
        }
        private string _rollno = string.Empty;
        private string _studentname = string.Empty;
    }
    /// <summary>
    /// Result shape for FillResourceSpecializations.
    /// </summary>
    public class ResourceSpecializations
    {
        private int _id;
        public int Specializationid
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }
        public string Specialization
        {
            get
            {
                return _specialization;
            }
            set
            {
                _specialization = value;
            }
        }
        private string _specialization = string.Empty;
    }
}
