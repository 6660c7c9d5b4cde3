/*
 * Shared page helpers. They give the current Indian time, read the academic year and college name
 * from appSettings, and build app-relative image URLs. They also build HTML fragments for report
 * headings and for print/Excel buttons. The HTML is returned as strings for the page to write. The
 * buttons act on the client-side element with id tblReport.
 */
using System;
using System.Configuration;
using System.Text;
using System.Web;

namespace NsCommonDAL
{
    public class General
    {
        // India Standard Time is UTC + 5:30
        public static DateTime ConvertUTCTimeToIndianTime()
        {
            // 330 minutes is 5h30. For example, 18:45 UTC becomes 00:15 the next day.
            return DateTime.UtcNow.AddMinutes(330);
        }

        // the academic year in force, "2024-2025" form, as the office sets it in web.config
        public static string AcadamicYear
        {
            get
            {
                // A missing key yields "" rather than null.
                return ConfigurationManager.AppSettings["AcadamicYear"] ?? string.Empty;
            }
        }

        public static string GetImagePath(string foldername, string filename)
        {
            // "~/" resolves against the application's virtual root. For an app at /college,
            // ("Photos", "a.jpg") gives "/college/Photos/a.jpg".
            return VirtualPathUtility.ToAbsolute("~/" + foldername + "/" + filename);
        }

        public static string ReportHead(string title)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<table width='100%' cellpadding='2' cellspacing='0'>");
            // A missing CollegeName key concatenates as empty text, leaving a blank heading row.
            sb.Append("<tr><td align='center' class='reportHeading1'>" + ConfigurationManager.AppSettings["CollegeName"] + "</td></tr>");
            sb.Append("<tr><td align='center' class='reportHeading2'>" + title + "</td></tr>");
            sb.Append("</table>");
            return sb.ToString();
        }

        // print (and, when asked, excel) buttons for the report shown in the 'tblReport' div
        public static string AppendUtilityButtons(bool showexcel, string otherbuttons)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<div id='divutilitybuttons'>");
            // Only the report's markup is written into the new blank window, not the page's
            // stylesheets. The window is printed and then closed.
            sb.Append("<input type='button' value='Print' class='buttonStyle' onclick=\"var w=window.open('');w.document.write(document.getElementById('tblReport').innerHTML);w.document.close();w.print();w.close();\"/>");
            if (showexcel)
            {
                // This opens a data URL with the report markup as application/vnd.ms-excel, so the
                // browser hands the HTML table to a spreadsheet program.
                sb.Append("<input type='button' value='Excel' class='buttonStyle' onclick=\"window.open('data:application/vnd.ms-excel,'+encodeURIComponent(document.getElementById('tblReport').innerHTML));\"/>");
            }
            // Extra buttons are appended as given, after Print and Excel, inside the same div.
            sb.Append(otherbuttons);
            sb.Append("</div>");
            return sb.ToString();
        }
    }
}
