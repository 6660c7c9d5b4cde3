<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" Inherits="Mytest1" Title="Untitled Page" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
<script type="text/javascript">
    function OnClick()
    {
        document.getElementById('<%=t.ClientID%>').value="01-03-2008"
    }
</script>
<asp:TextBox ID="t" runat="server"></asp:TextBox>
<input type="button" value="Click" onclick="OnClick()" />
<asp:Button ID="btn" runat="server" Text="Submit" />
</asp:Content>

