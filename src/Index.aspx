<%@ Page Language="C#" Inherits="Index" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>登录</title></head>
<body>
<form id="form1" runat="server">
    用户名 <asp:TextBox ID="tbUserName" runat="server" />
    密码 <asp:TextBox ID="tbPassword" runat="server" TextMode="Password" />
    <asp:CheckBox ID="cbRemember" runat="server" Text="记住用户名" />
    <asp:ImageButton ID="btnLogin" runat="server" AlternateText="登录" OnClick="btnLogin_Click" OnClientClick="return checkLogin();" />
    <span id="msg"></span>
</form>
<script type="text/javascript">
var loginChecked = false;
function checkLogin() {
    if (loginChecked) return true;
    Index.IfCanLogin(document.getElementById('tbUserName').value, document.getElementById('tbPassword').value, function (res) {
        if (res.value == "On") {
            loginChecked = true;
            document.getElementById('btnLogin').click();
        } else {
            document.getElementById('msg').innerHTML = "用户名或密码错误";
        }
    });
    return false;
}
</script>
</body>
</html>
