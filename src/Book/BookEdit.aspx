<%@ Page Language="C#" Inherits="Book_BookEdit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>通讯录</title>
</head>
<body>
    <form id="form1" runat="server">
    <table>
        <tr><td>姓名</td><td><asp:TextBox ID="tbName" runat="server" /></td></tr>
        <tr><td>职务</td><td><asp:TextBox ID="tbDuty" runat="server" /></td></tr>
        <tr><td>电子邮件</td><td><asp:TextBox ID="tbEmail" runat="server" /></td></tr>
        <tr><td>手机</td><td><asp:TextBox ID="tbMob" runat="server" /></td></tr>
        <tr><td>电话</td><td><asp:TextBox ID="tbTel" runat="server" /></td></tr>
        <tr><td>传真</td><td><asp:TextBox ID="tbFax" runat="server" /></td></tr>
        <tr><td>单位</td><td><asp:TextBox ID="tbCompany" runat="server" /></td></tr>
        <tr><td>地址</td><td><asp:TextBox ID="tbAddr" runat="server" /></td></tr>
        <tr><td>主页</td><td><asp:TextBox ID="tbHomepage" runat="server" /></td></tr>
    </table>
    <input type="button" value="保存" onclick="save();" />
    </form>
    <script type="text/javascript">
        function v(id) { return document.getElementById(id).value; }
        function save() {
            Book_BookEdit.Save('<%= id %>', v('tbName'), v('tbDuty'), v('tbEmail'), v('tbMob'), v('tbTel'), v('tbFax'),
                v('tbCompany'), v('tbAddr'), v('tbHomepage'), function (res) {
                    if (res.error) { alert(res.error); return; }
                    location.href = 'BookList.aspx';
                });
        }
    </script>
</body>
</html>
