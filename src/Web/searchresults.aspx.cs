/*
 * Builds the HTML for one page of people search results and returns it as a string to client
 * script. ShowSearchResults asks CAPAdminDAL for the rows and a total match count. It renders the
 * rows sorted by name, each with a link that opens a profile, and adds a pager row when the total
 * exceeds 20. A null table gives an error span and an empty table gives "No data found", so the
 * caller always gets markup it can display.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
public class searchresults : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {
        // Registers this page type with the Ajax library on every load, so client script can call
        // methods marked AjaxMethod.
        Ajax.Utility.RegisterTypeForAjax(typeof(searchresults));
    }

    [Ajax.AjaxMethod]
    public string ShowSearchResults(int startrow, string searchword, int pageno)
    {
        StringBuilder sb = new StringBuilder();
        NsCAPDAL.CAPAdminDAL capAdmin = new NsCAPDAL.CAPAdminDAL();
        int count = 0;
        // count is passed by reference; its value after the call is the total number of matches
        // used by the pager, not the number of rows in dt.
        DataTable dt = capAdmin.GetSearchResults(searchword, startrow, ref count);
        if (dt != null)
        {
            if (dt.Rows.Count > 0)
            {
                sb.Append("<table id='tblsearchdetails' width='80%' cellpadding='2' cellspacing='0' class='popupTable'>");
                sb.Append("<tr class='gvHeaderStyle'>");
                sb.Append("<td>Sl.No</td>");
                sb.Append("<td align='left'>Roll.No/Emp.Code</td>");
                sb.Append("<td align='left'>Name</td>");
                sb.Append("<td align='left'></td>");
                sb.Append("<td></td>");
                sb.Append("</tr>");
                // Serial numbers start at 1 on every call, whatever startrow is.
                int sno = 1;
                // For count 45, 45 / 20.0 is 2.25 and Ceiling gives 3 pages; dividing by 20.0
                // rather than 20 keeps the fraction, so the last partial page is counted.
                double pages = Math.Ceiling(count / 20.0);
                // An empty filter selects every row, and the sort expression orders them by Name.
                DataRow[] rows = dt.Select(String.Empty, "Name");
                foreach (DataRow dr in rows)
                {
                    sb.Append("<tr>");
                    sb.Append("<td>" + sno + "</td>");
                    sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["code"].ToString()) + "</td>");
                    sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["name"].ToString()) + "</td>");
                    sb.Append("<td align='left'>" + dr["rtype"].ToString() + "</td>");
                    sb.Append("<td><div class='viewimage' onclick=\" ");
                    if (dr["rtype"].ToString().ToLower() == "student")
                    {
                        // The code sits inside a JavaScript string inside an onclick attribute, so
                        // it is encoded for JavaScript first and then for the attribute. Row types
                        // other than student or employee get an onclick that does nothing.
                        sb.Append("window.open('Academics/studentprofile.aspx?rollno=" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(dr["code"].ToString())) + "')");
                    }
                    else if (dr["rtype"].ToString().ToLower() == "employee")
                    {
                        sb.Append("window.open('Employee/employeeprofile.aspx?ecode=" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(dr["code"].ToString())) + "')");
                    }
                    sb.Append("\"></div></td>");
                    sb.Append("</tr>");
                    sno++;
                }
                // With exactly 20 matches there is no pager row.
                if (count > 20)
                {
                    sb.Append("<tr class='gvHeaderStyle'>");
                    sb.Append("<td colspan='3' align='left'>");
                    sb.Append("<div style='float:left'><input type='button' value='Previous' class='buttonStyle' " + (pageno == 1 ? "disabled='disabled'" : String.Empty) + " onclick=\"onPageNavigateClick('P')\"/></div>");
                    sb.Append("<div style='float:left;width:20px'>&nbsp;</div>");
                    // pageno is compared with the double pages; on page 3 of 3 Next is disabled,
                    // as Previous is on page 1.
                    sb.Append("<div style='float:left'><input type='button' value='Next' class='buttonStyle' " + (pageno == pages ? "disabled='disabled'" : String.Empty) + " onclick=\"onPageNavigateClick('N')\"/></div>");
                    sb.Append("</td>");
                    sb.Append("<td align='right' colspan='2'>");
                    // The buttons pass 'P' or 'N' to onPageNavigateClick; this list passes null.
                    sb.Append("<select id='ddlpages' onchange='onPageNavigateClick(null)'>");
                    for (int i = 1; i <= pages; i++)
                    {
                        sb.Append("<option value='" + i.ToString() + "' " + (pageno == i ? "selected='selected'" : String.Empty) + ">" + i.ToString() + "</option>");
                    }
                    sb.Append("</select>");
                    sb.Append("</td>");
                    sb.Append("</tr>");
                }
                sb.Append("</table>");
            }
            else
            {
                sb.Append("<span class='style24'>No data found</span>");
            }
        }
        else
        {
            sb.Append("<span class='style24'>Sorry, error while getting data </span>");
        }
        return sb.ToString();
    }

}
