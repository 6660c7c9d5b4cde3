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
    protected System.Web.UI.WebControls.Label lblError;
    protected System.Web.UI.WebControls.FileUpload filePlan;
    protected System.Web.UI.WebControls.Button btnUpload;
    protected System.Web.UI.WebControls.HiddenField hdnFilePath;
    protected System.Web.UI.WebControls.HiddenField hdnType;

    protected void Page_Load(object sender, EventArgs e)
    {
        lblError.Text = "";
    }
    protected void btnUpload_Click(object sender, EventArgs e)
    {
        if (filePlan.PostedFile.FileName != "")
        {
            string filePath = "";
            string teachingPlansAppend = "";
            if ((Request.QueryString["stype"] == null) && (Request.QueryString["type"] == null))
            {
                if (Session["FacultyId"] != null && Session["SubjectId"] != null && Session["SectionId"] != null)
                {
                    try
                    {
                        Int16 FacultyId = Convert.ToInt16(Session["FacultyId"]);
                        Int16 SubjectId = Convert.ToInt16(Session["SubjectId"]);
                        Int16 SectionId = Convert.ToInt16(Session["SectionId"]);
                        teachingPlansAppend = System.IO.Path.GetExtension(filePlan.PostedFile.FileName).ToLower();
                        filePath = Server.MapPath("TeachingPlans") + "/TP_" + FacultyId + "_" + SubjectId + "_" + SectionId + teachingPlansAppend;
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
                string folderPath = Request.QueryString["stype"];
                string filePath1 = "";
                string fileName1 = "";
                filePath1 = filePlan.PostedFile.FileName;
                teachingPlansAppend = System.IO.Path.GetExtension(filePath1).ToLower();

                if (folderPath == "PR")
                {
                    filePath = Server.MapPath("TempPhotos") + "/PR_" + Session.SessionID + teachingPlansAppend;
                    fileName1 = "Project report attached ";
                }

                else if (folderPath == "EM")
                {
                    filePath = Server.MapPath("TempPhotos") + "/EM_" + Session.SessionID + teachingPlansAppend;
                    fileName1 = "External marks attached ";
                }

                else if (folderPath == "EP")
                {
                    if ((teachingPlansAppend == ".doc") || (teachingPlansAppend == ".docx"))
                    {
                        string subId = System.IO.Path.GetFileName(Request.QueryString["sid"]);
                        string examId = System.IO.Path.GetFileName(Request.QueryString["eid"]);
                        filePath = Server.MapPath("EP") + "/P_" + subId + "_" + examId + teachingPlansAppend;
                        fileName1 = "Paper attached";
                    }
                    else
                    {
                        lblError.Text = "Please select word file..";
                    }
                }

                else if (folderPath == "CA")
                {
                    if ((teachingPlansAppend == ".xls") || (teachingPlansAppend == ".xlsx"))
                    {
                        filePath = Server.MapPath("TempPhotos") + "/CA_" + Session.SessionID.ToString() + teachingPlansAppend;
                        fileName1 = "Attendance sheet attached";
                    }
                    else
                    {
                        lblError.Text = "Please select excel file..";
                    }
                }

                else if (folderPath == "IM")
                {
                    if ((teachingPlansAppend == ".xls") || (teachingPlansAppend == ".xlsx"))
                    {
                        filePath = Server.MapPath("TempPhotos") + "/IM_" + Session.SessionID.ToString() + teachingPlansAppend;
                        fileName1 = "Attendance sheet attached";
                    }
                    else
                    {
                        lblError.Text = "Please select excel file..";
                    }
                }

                else if (folderPath == "NA")
                {
                    if ((teachingPlansAppend == ".xls") || (teachingPlansAppend == ".xlsx"))
                    {
                        filePath = Server.MapPath("TempPhotos") + "/NA_" + Session.SessionID.ToString() + teachingPlansAppend;
                        fileName1 = "Students sheet attached";
                    }
                    else
                    {
                        lblError.Text = "Please select excel file..";
                    }
                }

                else if (folderPath == "SV")
                {
                    if ((teachingPlansAppend == ".xls") || (teachingPlansAppend == ".xlsx"))
                    {
                        filePath = Server.MapPath("TempPhotos") + "/SV_" + Session.SessionID.ToString() + teachingPlansAppend;
                        fileName1 = "File attached";
                    }
                    else
                    {
                        lblError.Text = "Please select excel file..";
                    }
                }

                else if (folderPath == "XS")
                {
                    if ((teachingPlansAppend == ".xls") || (teachingPlansAppend == ".xlsx"))
                    {
                        filePath = Server.MapPath("TempPhotos") + "/XS_" + Session.SessionID.ToString() + teachingPlansAppend;
                        fileName1 = "File attached";
                    }
                    else
                    {
                        lblError.Text = "Please select excel file..";
                    }
                }

                else if (folderPath == "LI")
                {
                    if ((teachingPlansAppend == ".xls") || (teachingPlansAppend == ".xlsx"))
                    {
                        filePath = Server.MapPath("TempPhotos") + "/LI_" + Session.SessionID.ToString() + teachingPlansAppend;
                        fileName1 = "File attached";
                    }
                    else
                    {
                        lblError.Text = "Please select excel file..";
                    }
                }

                else if (folderPath == "ES")
                {
                    if ((teachingPlansAppend == ".xls") || (teachingPlansAppend == ".xlsx"))
                    {
                        filePath = Server.MapPath("TempPhotos") + "/ES_" + Session.SessionID.ToString() + teachingPlansAppend;
                        fileName1 = "File attached";
                    }
                    else
                    {
                        lblError.Text = "Please select excel file..";
                    }
                }

                else if (folderPath == "FR")
                {
                    if ((teachingPlansAppend == ".xls") || (teachingPlansAppend == ".xlsx"))
                    {
                        filePath = Server.MapPath("TempPhotos") + "/FR_" + Session.SessionID.ToString() + teachingPlansAppend;
                        fileName1 = "File attached";
                    }
                    else
                    {
                        lblError.Text = "Please select excel file..";
                    }
                }

                else if (folderPath == "ED")
                {
                    if ((teachingPlansAppend == ".xls") || (teachingPlansAppend == ".xlsx"))
                    {
                        filePath = Server.MapPath("TempPhotos") + "/ED_" + Session.SessionID.ToString() + teachingPlansAppend;
                        fileName1 = "File attached";
                    }
                    else
                    {
                        lblError.Text = "Please select excel file..";
                    }
                }

                else if (folderPath == "AN")
                {
                    if ((teachingPlansAppend == ".xls") || (teachingPlansAppend == ".xlsx"))
                    {
                        filePath = Server.MapPath("TempPhotos") + "/AN_" + Session.SessionID.ToString() + teachingPlansAppend;
                        fileName1 = "File attached";
                    }
                    else
                    {
                        lblError.Text = "Please select excel file..";
                    }
                }

                else if (folderPath == "GR")
                {
                    if ((teachingPlansAppend == ".xls") || (teachingPlansAppend == ".xlsx"))
                    {
                        filePath = Server.MapPath("TempPhotos") + "/GR_" + Session.SessionID.ToString() + teachingPlansAppend;
                        fileName1 = "File attached";
                    }
                    else
                    {
                        lblError.Text = "Please select excel file..";
                    }
                }

                else if (folderPath == "SF")
                {
                    if ((teachingPlansAppend == ".xls") || (teachingPlansAppend == ".xlsx"))
                    {
                        filePath = Server.MapPath("TempPhotos") + "/SF_" + Session.SessionID.ToString() + teachingPlansAppend;
                        fileName1 = "File attached";
                    }
                    else
                    {
                        lblError.Text = "Please select excel file..";
                    }
                }

                else if (folderPath=="CR" && Session["UserId"] != null)
                { 
                    filePath=Server.MapPath("TempPhotos") + "/CR_" + Session["UserId"].ToString() + teachingPlansAppend;
                    fileName1 = "File attached";
                }


                if (filePath != "")
                {
                    try
                    {
                        filePlan.PostedFile.SaveAs(filePath);
                    }
                    catch (Exception ex)
                    {
                        lblError.Text = ex.Message;
                    }
                    finally
                    {
                        if (lblError.Text == "")
                        {
                            if (folderPath != "EP")
                            {
                                ScriptManager.RegisterStartupScript(btnUpload, btnUpload.GetType(), "Attach", "<script language='javascript'>closeProjectReportWindow('(" + HttpUtility.JavaScriptStringEncode(filePath1.Replace('\\', '/')) + ")','" + HttpUtility.JavaScriptStringEncode(teachingPlansAppend) + "')</script> ", false);
                            }
                            else
                            {
                                ScriptManager.RegisterStartupScript(btnUpload, btnUpload.GetType(), "Attach", "<script language='javascript'>closeProjectReportWindow('" + fileName1 + "','" + teachingPlansAppend + "')</script> ", false);
                            }
                            lblError.Text = fileName1;
                        }
                    }
                }
            }
            else if (Request.QueryString["type"] != null)
            {
                string type = System.IO.Path.GetFileName(Request.QueryString["type"].ToString());
                string filename = System.IO.Path.GetFileName(Request.QueryString["filename"].ToString());
                string fileName1 = System.IO.Path.GetFileName(filePlan.PostedFile.FileName);
                string newFile = Server.MapPath("TempCont") + "/LP_" + type + "_" + filename + fileName1;
                filePlan.PostedFile.SaveAs(newFile);
                hdnFilePath.Value = "LP_" + type + "_" + filename;
                hdnType.Value = type.Trim();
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
