/*
 * Saves a file posted through filePlan to a server folder chosen from the query string and
 * session, then signals the opener window with startup script. With neither stype nor type in the
 * query string, it stores a teaching plan named by faculty, subject and section ids taken from
 * session. With stype, a per-code rule picks the folder, the name prefix and the allowed
 * extensions. With type, the file goes to TempCont and two hidden fields are filled. lblError
 * carries both the messages and the success signal: Page_Load empties it, failures fill it, and
 * the stype path reports success only while it is still empty.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using NsCommonDAL;
using System.Data.SqlClient;

public class uploadfile : System.Web.UI.Page
{
    /// <summary>
    /// Shows errors and, after a successful stype upload, the attached message.
    /// </summary>
    protected System.Web.UI.WebControls.Label lblError;
    protected System.Web.UI.WebControls.FileUpload filePlan;
    protected System.Web.UI.WebControls.Button btnUpload;
    /// <summary>
    /// In type mode, hdnFilePath and hdnType hold values that the page's rendered script reads and
    /// passes to window.opener.getFiles.
    /// </summary>
    protected System.Web.UI.WebControls.HiddenField hdnFilePath;
    protected System.Web.UI.WebControls.HiddenField hdnType;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs before the button's Click handler, so text left from an earlier postback can't
        // spoil the emptiness check in btnUpload_Click.
        lblError.Text = "";
    }
    protected void btnUpload_Click(object sender, EventArgs e)
    {
        // An empty client file name means no file was chosen.
        if (filePlan.PostedFile.FileName != "")
        {
            string filePath = "";
            string fileExtension = "";
            // The modes are tested in order, so stype wins when both stype and type are present.
            if ((Request.QueryString["stype"] == null) && (Request.QueryString["type"] == null))
            {
                // If any of the three session values is missing, nothing is saved and no message
                // is shown.
                if (Session["FacultyId"] != null && Session["SubjectId"] != null && Session["SectionId"] != null)
                {
                    try
                    {
                        // Convert.ToInt16 throws for non-numeric values or values outside -32768
                        // to 32767; the catch below then shows the message.
                        Int16 FacultyId = Convert.ToInt16(Session["FacultyId"]);
                        Int16 SubjectId = Convert.ToInt16(Session["SubjectId"]);
                        Int16 SectionId = Convert.ToInt16(Session["SectionId"]);
                        fileExtension = System.IO.Path.GetExtension(filePlan.PostedFile.FileName).ToLower();
                        // For FacultyId 12, SubjectId 7, SectionId 3 and "Plan.PDF", the path is
                        // TeachingPlans/TP_12_7_3.pdf. The name depends only on the ids and the
                        // lowercased extension, so a later upload for the same ids targets the
                        // same file.
                        filePath = Server.MapPath("TeachingPlans") + "/TP_" + FacultyId + "_" + SubjectId + "_" + SectionId + fileExtension;
                        // SaveAs runs before the ids are removed, so if it throws they stay in
                        // session for another try.
                        filePlan.PostedFile.SaveAs(filePath);
                        // remove subjectid and facultyid from session variable after teachingplan upload
                        Session.Remove("SubjectId");
                        Session.Remove("FacultyId");
                        Session.Remove("SectionId");
                    }
                    catch (Exception ex)
                    {
                        lblError.Text = "Error : " + ex.Message;
                    }
                }
            }
            else if (Request.QueryString["stype"] != null)
            {
                string stype = Request.QueryString["stype"];
                string postedFilePath = "";
                string attachedMessage = "";
                // The client file name is kept so it can be passed back to the opener script on
                // success.
                postedFilePath = filePlan.PostedFile.FileName;
                fileExtension = System.IO.Path.GetExtension(postedFilePath).ToLower();

                // Each code fixes a folder, a name prefix and the accepted extensions. PR and EM
                // take any extension, EP takes only Word files, CA through SF take only Excel
                // files, and CR takes any extension but needs UserId in session. An unknown code
                // leaves filePath empty, so nothing is saved and no message appears.
                if (stype == "PR")
                {
                    // Naming by session ID gives each session one file per code and extension,
                    // e.g. TempPhotos/PR_<session id>.pdf, which a repeat upload reuses.
                    filePath = Server.MapPath("TempPhotos") + "/PR_" + Session.SessionID + fileExtension;
                    attachedMessage = "Project report attached ";
                }

                else if (stype == "EM")
                {
                    filePath = Server.MapPath("TempPhotos") + "/EM_" + Session.SessionID + fileExtension;
                    attachedMessage = "External marks attached ";
                }

                else if (stype == "EP")
                {
                    if ((fileExtension == ".doc") || (fileExtension == ".docx"))
                    {
                        // GetFileName keeps only the last path segment of sid and eid, so
                        // separators in them add no directories; sid 12, eid 5 and a .docx give
                        // EP/P_12_5.docx.
                        string subId = System.IO.Path.GetFileName(Request.QueryString["sid"]);
                        string examId = System.IO.Path.GetFileName(Request.QueryString["eid"]);
                        filePath = Server.MapPath("EP") + "/P_" + subId + "_" + examId + fileExtension;
                        attachedMessage = "Paper attached";
                    }
                    else
                    {
                        // A rejected extension leaves filePath empty and fills lblError, so the
                        // save block below is skipped.
                        lblError.Text = "Please select word file..";
                    }
                }

                else if (stype == "CA")
                {
                    if ((fileExtension == ".xls") || (fileExtension == ".xlsx"))
                    {
                        filePath = Server.MapPath("TempPhotos") + "/CA_" + Session.SessionID.ToString() + fileExtension;
                        attachedMessage = "Attendance sheet attached";
                    }
                    else
                    {
                        lblError.Text = "Please select excel file..";
                    }
                }

                else if (stype == "IM")
                {
                    if ((fileExtension == ".xls") || (fileExtension == ".xlsx"))
                    {
                        filePath = Server.MapPath("TempPhotos") + "/IM_" + Session.SessionID.ToString() + fileExtension;
                        attachedMessage = "Attendance sheet attached";
                    }
                    else
                    {
                        lblError.Text = "Please select excel file..";
                    }
                }

                else if (stype == "NA")
                {
                    if ((fileExtension == ".xls") || (fileExtension == ".xlsx"))
                    {
                        filePath = Server.MapPath("TempPhotos") + "/NA_" + Session.SessionID.ToString() + fileExtension;
                        attachedMessage = "Students sheet attached";
                    }
                    else
                    {
                        lblError.Text = "Please select excel file..";
                    }
                }

                else if (stype == "SV")
                {
                    if ((fileExtension == ".xls") || (fileExtension == ".xlsx"))
                    {
                        filePath = Server.MapPath("TempPhotos") + "/SV_" + Session.SessionID.ToString() + fileExtension;
                        attachedMessage = "File attached";
                    }
                    else
                    {
                        lblError.Text = "Please select excel file..";
                    }
                }

                else if (stype == "XS")
                {
                    if ((fileExtension == ".xls") || (fileExtension == ".xlsx"))
                    {
                        filePath = Server.MapPath("TempPhotos") + "/XS_" + Session.SessionID.ToString() + fileExtension;
                        attachedMessage = "File attached";
                    }
                    else
                    {
                        lblError.Text = "Please select excel file..";
                    }
                }

                else if (stype == "LI")
                {
                    if ((fileExtension == ".xls") || (fileExtension == ".xlsx"))
                    {
                        filePath = Server.MapPath("TempPhotos") + "/LI_" + Session.SessionID.ToString() + fileExtension;
                        attachedMessage = "File attached";
                    }
                    else
                    {
                        lblError.Text = "Please select excel file..";
                    }
                }

                else if (stype == "ES")
                {
                    if ((fileExtension == ".xls") || (fileExtension == ".xlsx"))
                    {
                        filePath = Server.MapPath("TempPhotos") + "/ES_" + Session.SessionID.ToString() + fileExtension;
                        attachedMessage = "File attached";
                    }
                    else
                    {
                        lblError.Text = "Please select excel file..";
                    }
                }

                else if (stype == "FR")
                {
                    if ((fileExtension == ".xls") || (fileExtension == ".xlsx"))
                    {
                        filePath = Server.MapPath("TempPhotos") + "/FR_" + Session.SessionID.ToString() + fileExtension;
                        attachedMessage = "File attached";
                    }
                    else
                    {
                        lblError.Text = "Please select excel file..";
                    }
                }

                else if (stype == "ED")
                {
                    if ((fileExtension == ".xls") || (fileExtension == ".xlsx"))
                    {
                        filePath = Server.MapPath("TempPhotos") + "/ED_" + Session.SessionID.ToString() + fileExtension;
                        attachedMessage = "File attached";
                    }
                    else
                    {
                        lblError.Text = "Please select excel file..";
                    }
                }

                else if (stype == "AN")
                {
                    if ((fileExtension == ".xls") || (fileExtension == ".xlsx"))
                    {
                        filePath = Server.MapPath("TempPhotos") + "/AN_" + Session.SessionID.ToString() + fileExtension;
                        attachedMessage = "File attached";
                    }
                    else
                    {
                        lblError.Text = "Please select excel file..";
                    }
                }

                else if (stype == "GR")
                {
                    if ((fileExtension == ".xls") || (fileExtension == ".xlsx"))
                    {
                        filePath = Server.MapPath("TempPhotos") + "/GR_" + Session.SessionID.ToString() + fileExtension;
                        attachedMessage = "File attached";
                    }
                    else
                    {
                        lblError.Text = "Please select excel file..";
                    }
                }

                else if (stype == "SF")
                {
                    if ((fileExtension == ".xls") || (fileExtension == ".xlsx"))
                    {
                        filePath = Server.MapPath("TempPhotos") + "/SF_" + Session.SessionID.ToString() + fileExtension;
                        attachedMessage = "File attached";
                    }
                    else
                    {
                        lblError.Text = "Please select excel file..";
                    }
                }

                else if (stype=="CR" && Session["UserId"] != null)
                { 
                    // Named by user id rather than session ID; without UserId this branch doesn't
                    // match and filePath stays empty.
                    filePath=Server.MapPath("TempPhotos") + "/CR_" + Session["UserId"].ToString() + fileExtension;
                    attachedMessage = "File attached";
                }


                // filePath is empty for an unknown code, a rejected extension, or CR without
                // UserId.
                if (filePath != "")
                {
                    try
                    {
                        filePlan.PostedFile.SaveAs(filePath);
                    }
                    catch (Exception ex)
                    {
                        // Filling lblError here is what makes the finally block skip the success
                        // script.
                        lblError.Text = ex.Message;
                    }
                    finally
                    {
                        // Still empty means SaveAs succeeded, because the earlier writes to
                        // lblError in this path all leave filePath empty.
                        if (lblError.Text == "")
                        {
                            if (stype != "EP")
                            {
                                // Passes the client path with backslashes turned to slashes and
                                // wrapped in parentheses, e.g. C:\docs\r.pdf becomes
                                // (C:/docs/r.pdf), encoded for a JavaScript string.
                                ScriptManager.RegisterStartupScript(btnUpload, btnUpload.GetType(), "Attach", "<script language='javascript'>closeProjectReportWindow('(" + HttpUtility.JavaScriptStringEncode(postedFilePath.Replace('\\', '/')) + ")','" + HttpUtility.JavaScriptStringEncode(fileExtension) + "')</script> ", false);
                            }
                            else
                            {
                                // EP passes the fixed text "Paper attached" instead of the client
                                // path.
                                ScriptManager.RegisterStartupScript(btnUpload, btnUpload.GetType(), "Attach", "<script language='javascript'>closeProjectReportWindow('" + attachedMessage + "','" + fileExtension + "')</script> ", false);
                            }
                            lblError.Text = attachedMessage;
                        }
                    }
                }
            }
            else if (Request.QueryString["type"] != null)
            {
                // Both query values are cut to their last path segment before being used in the
                // file name.
                string type = System.IO.Path.GetFileName(Request.QueryString["type"].ToString());
                // This mode expects a filename query value; without one, ToString on the null
                // value throws.
                string filename = System.IO.Path.GetFileName(Request.QueryString["filename"].ToString());
                string postedFileName = System.IO.Path.GetFileName(filePlan.PostedFile.FileName);
                // type "A", filename "x" and posted "n.pdf" give TempCont/LP_A_xn.pdf, while
                // hdnFilePath below gets only LP_A_x, without the posted name.
                string newFile = Server.MapPath("TempCont") + "/LP_" + type + "_" + filename + postedFileName;
                filePlan.PostedFile.SaveAs(newFile);
                hdnFilePath.Value = "LP_" + type + "_" + filename;
                hdnType.Value = type.Trim();
                // Unlike the stype path, this one registers its script through ClientScript and
                // sets no lblError message.
                ClientScript.RegisterStartupScript(this.GetType(), "ttt", "<script language='javascript'>alert('File Uploaded');CloseThisWindow();</script>");
                return;
            }
        }
        else
        {
            lblError.Text = "Select file";
        }
    }
}
