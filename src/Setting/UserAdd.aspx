<%@ Page Language="C#" Inherits="Setting_UserAdd" %>
<%@ Register TagPrefix="uc" TagName="ChooseDept" Src="~/Ui/ChooseDept.ascx" %>
<%@ Register TagPrefix="uc" TagName="ChooseRole" Src="~/Ui/ChooseRole.ascx" %>
<html>
<head id="Head1" runat="server">
<title>添加用户</title>
<script type="text/javascript">
function $(id) { return document.getElementById(id); }
function Save() {
    var username = $('tbUsername').value;
    Setting_UserAdd.CheckUsername(username, function (res) {
        if (res.value != 'OK') { $('lbError').innerHTML = res.value || res.error; return; }
        var sex = document.querySelector('input[name=rblSex]:checked').value;
        Setting_UserAdd.Save(username, $('tbPassword').value, $('tbName').value, sex, $('ChooseDept1_ddlDept').value,
            $('ChooseRole1_ddlRole').value, $('tbTel').value, $('tbMob').value, $('tbEmail').value, function (r) {
                $('lbError').innerHTML = r.value == '1' ? '保存成功！' : '保存失败！';
            });
    });
}
</script>
</head>
<body>
<form id="form1" runat="server">
登录名 <asp:TextBox ID="tbUsername" runat="server" /><br />
密码 <asp:TextBox ID="tbPassword" runat="server" TextMode="Password" /><br />
姓名 <asp:TextBox ID="tbName" runat="server" /><br />
性别 <asp:RadioButtonList ID="rblSex" runat="server" RepeatLayout="Flow" RepeatDirection="Horizontal">
<asp:ListItem Value="0" Selected="True">男</asp:ListItem><asp:ListItem Value="1">女</asp:ListItem>
</asp:RadioButtonList><br />
部门 <uc:ChooseDept ID="ChooseDept1" runat="server" /><br />
角色 <uc:ChooseRole ID="ChooseRole1" runat="server" /><br />
电话 <asp:TextBox ID="tbTel" runat="server" /><br />
手机 <asp:TextBox ID="tbMob" runat="server" /><br />
邮箱 <asp:TextBox ID="tbEmail" runat="server" /><br />
<asp:Label ID="lbError" runat="server" />
<asp:ImageButton ID="btnSave" runat="server" AlternateText="保存" OnClientClick="Save();return false;" />
</form>
</body>
</html>
