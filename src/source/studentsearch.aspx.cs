/*
 * Serves a student lookup page whose two Ajax-callable methods query a data layer and return an
 * HTML table fragment for a popup. Page_Load registers the page type with the Ajax library so
 * client script can call those methods. Each call builds a fresh data-access object and turns
 * every returned row into a clickable table row. A null query result yields an empty string.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using NsCAPDAL;
using System.Text;
using Ajax;

public partial class studentsearch : System.Web.UI.Page
{

    #region Private Declarations

    /// <summary>
    /// Reassigned at the start of each Ajax method, so no state carries over between calls.
    /// </summary>
    CAPAdminDAL objDal;

    #endregion

    #region Event Handlers

    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(studentsearch));
    }


    #endregion

    #region Ajax Methods

    [AjaxMethod]
    public string FillStudents(int CourseId, int BranchId, int SemesterId, int Section)
    {
        objDal = new CAPAdminDAL();
        StringBuilder sb = new StringBuilder();
        DataTable dt = objDal.GetStudentsByCourseBranch(CourseId, BranchId, SemesterId, Section, 'R');

        // A null table yields an empty string, while an empty table still yields the header row
        // with no data rows.
        if (dt != null)
        {
            sb.Append("<table width='100%' class='popupTable'>");
            sb.Append("<tr class='gvHeaderStyle'>");
            sb.Append("<td style='width:20%' align='left'>Roll.No</td>");
            sb.Append("<td style='width:65%' align='left'>Student Name</td>");
            sb.Append("</tr>");

            foreach (DataRow dr in dt.Rows)
            {
                // The roll number is first JavaScript-string encoded and then HTML-attribute
                // encoded, because it sits inside a quoted script argument within a double-quoted
                // onclick attribute. The browser reverses the attribute encoding first, then the
                // script parser reverses the escaping.
                sb.Append("<tr onmouseover='setBackgroundColor(this,true)' onmouseout='setDefaultColor(this)'  onclick=\"_onSelectClick('" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(dr["RollNo"].ToString())) + "')\">");
                sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["RollNo"].ToString()) + "</td>");
                sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["StudentName"].ToString()) + "</td>");
                sb.Append("</tr>");
            }

            sb.Append("</table>");

        }

        return sb.ToString();

    }

    [AjaxMethod]
    public string SearchStudents(string searchWord)
    {
        StringBuilder sb = new StringBuilder();
        objDal = new CAPAdminDAL();

        DataTable dt = objDal.StudentsSearch(searchWord);
        if (dt != null)
        {
            sb.Append("<table width='100%' class='popupTable'>");
            sb.Append("<tr class='gvHeaderStyle'>");
            sb.Append("<td style='width:20%' align='left'>Roll.No</td>");
            sb.Append("<td style='width:65%' align='left'>Student Name</td>");
            sb.Append("</tr>");

            foreach (DataRow dr in dt.Rows)
            {
                // The markup matches FillStudents, but here the Code column becomes the value
                // passed to _onSelectClick, with Name shown beside it.
                sb.Append("<tr onmouseover='setBackgroundColor(this,true)' onmouseout='setDefaultColor(this)'  onclick=\"_onSelectClick('" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(dr["Code"].ToString())) + "')\">");
                sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["Code"].ToString()) + "</td>");
                sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["Name"].ToString()) + "</td>");
                sb.Append("</tr>");
            }

            sb.Append("</table>");
        }

        return sb.ToString();

    }

    #endregion

}
