<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" Inherits="uploadfile" Title="Untitled Page" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
<script type="text/javascript">
function closeProjectReportWindow(filename, extension)
{
    if (window.opener)
    {
        window.close();
    }
}
function CloseThisWindow()
{
    if (window.opener)
    {
        var pathVal = $("#<%=hdnFilePath.ClientID%>").val();
        var _Type = $("#<%=hdnType.ClientID%>").val();
        window.opener.getFiles(_Type, pathVal);
        window.close();
    }
}
</script>
<asp:Label ID="lblError" runat="server" CssClass="style24"></asp:Label>
<asp:FileUpload ID="filePlan" runat="server" /><asp:Button ID="btnUpload" runat="server" Text="Upload" OnClick="btnUpload_Click" />
<asp:HiddenField ID="hdnFilePath" runat="server" />
<asp:HiddenField ID="hdnType" runat="server" />
</asp:Content>

