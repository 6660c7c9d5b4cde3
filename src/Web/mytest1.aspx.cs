/*
 * Pre-fills text box t with the date from NsCommonDAL.General.ConvertUTCTimeToIndianTime,
 * formatted day-month-year, when the page is first requested.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class Mytest1 : System.Web.UI.Page
{
    protected System.Web.UI.WebControls.TextBox t;
    protected System.Web.UI.WebControls.Button btn;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Skipped on postback, because Page_Load runs after posted values are loaded and would
        // otherwise overwrite what the user typed into t.
        if (!IsPostBack)
        {
            t.Text = NsCommonDAL.General.ConvertUTCTimeToIndianTime().ToString("dd-MM-yyyy");
        }
    }
}
