<%@ Page Language="C#" Inherits="Setting_UserEdit" %>
<%@ Register TagPrefix="uc" TagName="ChooseDept" Src="~/Ui/ChooseDept.ascx" %>
<%@ Register TagPrefix="uc" TagName="ChooseRole" Src="~/Ui/ChooseRole.ascx" %>
<html>
<head>
<title>修改用户</title>
<script type="text/javascript">
function $(id) { return document.getElementById(id); }
function Save() {
    var id = /[?&]edit_id=([^&]*)/.exec(location.search)[1];
    var sex = document.querySelector('input[name=rblSex]:checked').value;
    Setting_UserEdit.Save(id, $('tbName').value, sex, $('ChooseDept1_ddlDept').value, $('ChooseRole1_ddlRole').value,
        $('tbTel').value, $('tbMob').value, $('tbEmail').value, function (r) {
            if (r.value != '1') { $('lbError').innerHTML = '保存失败！'; return; }
            alert('保存成功！');
            var d = window.opener && window.opener.dialogSetting_UserEdit;
            if (d && d.returnValue) d.returnValue();
            window.close();
        });
}
</script>
</head>
<body>
<form id="form1" runat="server">
登录名 <asp:TextBox ID="tbUsername" runat="server" ReadOnly="true" /><br />
姓名 <asp:TextBox ID="tbName" runat="server" /><br />
性别 <asp:RadioButtonList ID="rblSex" runat="server" RepeatLayout="Flow" RepeatDirection="Horizontal">
<asp:ListItem Value="0">男</asp:ListItem><asp:ListItem Value="1">女</asp:ListItem>
</asp:RadioButtonList><br />
部门 <uc:ChooseDept ID="ChooseDept1" runat="server" /><br />
角色 <uc:ChooseRole ID="ChooseRole1" runat="server" /><br />
电话 <asp:TextBox ID="tbTel" runat="server" /><br />
手机 <asp:TextBox ID="tbMob" runat="server" /><br />
邮箱 <asp:TextBox ID="tbEmail" runat="server" /><br />
<span id="lbError"></span>
<input type="button" value="保存" onclick="Save()" />
</form>
</body>
</html>
