<%@ Page Language="C#" Inherits="Setting_ChangePW" %>
<html>
<head id="Head1" runat="server">
<title>修改密码</title>
<script type="text/javascript">
function $(id) { return document.getElementById(id); }
function Save() {
    if ($('tbPWN').value != $('tbPWC').value) { $('lbError').innerHTML = '两次输入的新密码不一致！'; return; }
    Setting_ChangePW.CheckPW($('tbPWO').value, function (res) {
        if (res.value != 'OK') { $('lbError').innerHTML = res.value || res.error; return; }
        Setting_ChangePW.Save($('tbPWO').value, $('tbPWN').value, function (r) {
            $('lbError').innerHTML = r.value == '1' ? '密码修改成功！' : '密码修改失败！';
        });
    });
}
</script>
</head>
<body>
<form id="form1" runat="server">
原密码 <asp:TextBox ID="tbPWO" runat="server" TextMode="Password" /><br />
新密码 <asp:TextBox ID="tbPWN" runat="server" TextMode="Password" /><br />
确认新密码 <asp:TextBox ID="tbPWC" runat="server" TextMode="Password" /><br />
<asp:Label ID="lbError" runat="server" />
<asp:ImageButton ID="btnSave" runat="server" AlternateText="保存" OnClientClick="Save();return false;" />
</form>
</body>
</html>
