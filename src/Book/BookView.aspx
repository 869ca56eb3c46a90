<%@ Page Language="C#" Inherits="Book_BookView" %>
<%@ Register TagPrefix="uc" TagName="Top" Src="~/Ui/Top.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>通讯录</title>
</head>
<body>
    <form id="form1" runat="server">
    <uc:Top ID="Top1" runat="server" />
    <table>
        <tr><td>姓名</td><td><asp:Label ID="lbName" runat="server" /></td></tr>
        <tr><td>职务</td><td><asp:Label ID="lbDuty" runat="server" /></td></tr>
        <tr><td>电子邮件</td><td><asp:Label ID="lbEmail" runat="server" /></td></tr>
        <tr><td>手机</td><td><asp:Label ID="lbMob" runat="server" /></td></tr>
        <tr><td>电话</td><td><asp:Label ID="lbTel" runat="server" /></td></tr>
        <tr><td>传真</td><td><asp:Label ID="lbFax" runat="server" /></td></tr>
        <tr><td>单位</td><td><asp:Label ID="lbCompany" runat="server" /></td></tr>
        <tr><td>地址</td><td><asp:Label ID="lbAddr" runat="server" /></td></tr>
        <tr><td>主页</td><td><asp:Label ID="lbHomepage" runat="server" /></td></tr>
        <tr><td>所有人</td><td><asp:Label ID="lbUName" runat="server" /></td></tr>
    </table>
    </form>
</body>
</html>
