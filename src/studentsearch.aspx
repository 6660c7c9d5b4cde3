<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" Inherits="studentsearch" Title="Untitled Page" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
<script type="text/javascript">
function getValue(id)
{
    return document.getElementById(id).value;
}
function showStudents(res)
{
    document.getElementById('divStudents').innerHTML = res.value != null ? res.value : res.error;
}
function onFillClick()
{
    studentsearch.FillStudents(getValue('txtCourseId'), getValue('txtBranchId'), getValue('txtSemesterId'), getValue('txtSection'), showStudents);
}
function onSearchClick()
{
    studentsearch.SearchStudents(getValue('txtSearch'), showStudents);
}
function setBackgroundColor(row, highlight)
{
    row.style.backgroundColor = highlight ? '#ffffcc' : '';
}
function setDefaultColor(row)
{
    row.style.backgroundColor = '';
}
function _onSelectClick(rollno)
{
    document.getElementById('txtSelected').value = rollno;
}
</script>
Course Id <input type="text" id="txtCourseId" size="5" />
Branch Id <input type="text" id="txtBranchId" size="5" />
Semester Id <input type="text" id="txtSemesterId" size="5" />
Section <input type="text" id="txtSection" size="5" />
<input type="button" id="btnFill" value="Show Students" onclick="onFillClick()" /><br />
Roll No or Name <input type="text" id="txtSearch" onkeydown="if (event.keyCode == 13) { onSearchClick(); return false; }" />
<input type="button" id="btnSearch" value="Search" onclick="onSearchClick()" /><br />
Selected Roll No <input type="text" id="txtSelected" readonly="readonly" />
<div id="divStudents"></div>
</asp:Content>
