<%@ Page Language="C#" Inherits="Tool" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Program</title></head>
<body>
<form id="form1" runat="server">
    <asp:Label ID="lbLoginName" runat="server" /> <a href="Logout.aspx" target="_top">退出</a>
    <asp:TextBox ID="tbTopSearchName" runat="server" />
    <asp:Button ID="btnTopSearch" runat="server" Text="搜索" OnClientClick="return topSearch();" />
    <ul>
        <li id="M_Index" runat="server"><a href="Platform/FirstShow.aspx" target="main" onclick="return menu(this);">首页</a></li>
        <li id="M_News" runat="server"><a href="News/NewsList.aspx" target="main" onclick="return menu(this);">新闻</a></li>
        <li id="M_Downtown" runat="server"><a href="Downtown/DowntownList.aspx" target="main" onclick="return menu(this);">公众交流</a></li>
        <li id="M_Meeting" runat="server"><a href="Meeting/MeetingAdd.aspx" target="main" onclick="return menu(this);">会议</a></li>
        <li id="M_Book" runat="server"><a href="Book/BookList.aspx" target="main" onclick="return menu(this);">通讯录</a></li>
        <li id="M_OfficeSupplies" runat="server"><a href="OfficeSupplies/OfficeSuppliesList.aspx" target="main" onclick="return menu(this);">办公用品</a></li>
        <li id="M_Schedule" runat="server"><a href="Schedule/ScheduleList.aspx" target="main" onclick="return menu(this);">日程</a></li>
        <li id="M_Generalize" runat="server"><a href="Generalize/GeneralizeList.aspx" target="main" onclick="return menu(this);">工作总结</a></li>
        <li id="M_Workflow" runat="server"><a href="Workflow/WorkflowAdd.aspx" target="main" onclick="return menu(this);">工作流程</a></li>
        <li id="M_Setting" runat="server" visible="false"><a href="Setting/User.aspx" target="main" onclick="return menu(this);">设置</a></li>
    </ul>
</form>
<script type="text/javascript">
function menu(a) {
    Tool.SetMenu(a.getAttribute('href'), function () { location.reload(); });
    return true;
}
function topSearch() {
    Tool.GetKey(document.getElementById('tbTopSearchName').value, function (res) {
        parent.frames['main'].location = 'Search/DoSearch.aspx?key=' + res.value;
    });
    return false;
}
</script>
</body>
</html>
