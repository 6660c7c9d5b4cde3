<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" Inherits="searchresults" Title="Untitled Page" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
<style type="text/css">
.viewimage:after { content: 'View'; cursor: pointer; text-decoration: underline; }
</style>
<script type="text/javascript">
var searchword = '';
var pageno = 1;
function onSearchClick()
{
    searchword = document.getElementById('txtSearch').value;
    pageno = 1;
    showPage();
}
function onPageNavigateClick(direction)
{
    if (direction == 'P')
        pageno--;
    else if (direction == 'N')
        pageno++;
    else
        pageno = parseInt(document.getElementById('ddlpages').value, 10);
    showPage();
}
function showPage()
{
    // startrow is 1-based: page n starts at row (n - 1) * 20 + 1
    searchresults.ShowSearchResults((pageno - 1) * 20 + 1, searchword, pageno, function (res)
    {
        document.getElementById('divResults').innerHTML = res.value != null ? res.value : res.error;
    });
}
</script>
<input type="text" id="txtSearch" onkeydown="if (event.keyCode == 13) { onSearchClick(); return false; }" />
<input type="button" id="btnSearch" value="Search" onclick="onSearchClick()" />
<div id="divResults"></div>
</asp:Content>
