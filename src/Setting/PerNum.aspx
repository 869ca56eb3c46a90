<%@ Page Language="C#" Inherits="Setting_PerNum" %>
<html>
<head>
<title>每页行数</title>
<script type="text/javascript">
function SetPerNum() {
    Setting_PerNum.SetPerNum(document.getElementById('tbNum').value, function (res) {
        alert(res.value > 0 ? '设置成功！' : '设置失败！');
    });
}
</script>
</head>
<body>
<form id="form1" runat="server">
每页行数 <asp:TextBox ID="tbNum" runat="server" />
<input type="button" value="保存" onclick="SetPerNum()" />
</form>
</body>
</html>
