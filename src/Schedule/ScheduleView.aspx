<%@ Page Language="C#" Inherits="Schedule_ScheduleView" %>
<%@ Register TagPrefix="uc" TagName="Top" Src="~/Ui/Top.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>日程</title>
</head>
<body>
    <form id="form1" runat="server">
    <uc:Top ID="Top1" runat="server" />
    <table>
        <tr><td>名称</td><td><asp:Label ID="lbName" runat="server" /></td></tr>
        <tr><td>日期</td><td><asp:Label ID="lbExeTime" runat="server" /></td></tr>
        <tr><td>等级</td><td><asp:Label ID="lbGrade" runat="server" /></td></tr>
        <tr><td>所有人</td><td><asp:Label ID="lbUName" runat="server" /></td></tr>
    </table>
    </form>
</body>
</html>
