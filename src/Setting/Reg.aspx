<%@ Page Language="C#" Inherits="Setting_Reg" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>授权注册</title></head>
<body>
<form id="form1" runat="server" target="regResult">
    机器码：<span id="spHD"></span><br />
    注册名称：<asp:TextBox ID="tbName" runat="server" />
    <asp:ImageButton ID="btnSave" runat="server" AlternateText="注册" OnClick="btnSave_Click" />
</form>
<iframe name="regResult" style="display:none"></iframe>
<script type="text/javascript">
// 注册结果在 regResult 中打开，其脚本调用 parent.$.dialog（对话框 dialogSetting_Lic）
var $ = { dialog: { ac: true, get: function (id) { return { button: function (b) { return this; } }; } } };
function OpenPage(url) { location.href = url; }
Setting_Reg.GetHDid(function (hd) {
    Setting_Reg.GetMoAddress(function (mo) { document.getElementById('spHD').innerHTML = hd.value + mo.value; });
});
</script>
</body>
</html>
