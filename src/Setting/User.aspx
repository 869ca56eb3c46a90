<%@ Page Language="C#" Inherits="Setting_User" %>
<%@ Register TagPrefix="uc" TagName="ChooseDept" Src="~/Ui/ChooseDept.ascx" %>
<html>
<head>
<title>用户管理</title>
<script type="text/javascript">
function OpenPage(url) { location.href = url; }
function dialogSetting_UserEdit() { }
dialogSetting_UserEdit.ShowDialog = function (q) { window.open('UserEdit.aspx?' + q); };
function dialogSetting_GuideSetting() { }
dialogSetting_GuideSetting.ShowDialog = function (q) { window.open('GuideSetting.aspx?' + q); };
function Initpw(id) {
    if (!confirm('将密码重置为123456？')) return;
    Setting_User.Initpw(id, function (res) { alert(res.value == '1' ? '密码已重置为123456' : '重置失败'); });
}
</script>
</head>
<body>
<form id="form1" runat="server">
<input type="hidden" id="SearchShowState" runat="server" />
<table id="Common_TableSearch" runat="server"><tr><td>
姓名 <asp:TextBox ID="tbName" runat="server" />
部门 <uc:ChooseDept ID="ChooseDept1" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="搜索" OnClick="btnSearch_Click" />
</td></tr></table>
<a href="UserAdd.aspx">添加用户</a>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnRowDataBound="GridView1_RowDataBound" OnRowCommand="GridView1_RowCommand">
<Columns>
<asp:BoundField DataField="UserID" />
<asp:BoundField DataField="Name" HeaderText="姓名" />
<asp:BoundField DataField="Username" HeaderText="登录名" />
<asp:BoundField DataField="DeptName" HeaderText="部门" />
<asp:BoundField DataField="RoleName" HeaderText="角色" />
<asp:BoundField DataField="Tel" HeaderText="电话" />
<asp:BoundField DataField="Mob" HeaderText="手机" />
<asp:BoundField DataField="Email" HeaderText="邮箱" />
<asp:TemplateField HeaderText="操作">
<ItemTemplate>
<asp:HyperLink ID="RelLink2" runat="server" NavigateUrl="javascript:;" Text="修改" />
<asp:HyperLink ID="RelLink3" runat="server" NavigateUrl="javascript:;" Text="向导" />
<a href="javascript:Initpw('<%# BaseBN.Encrypt(Eval("UserID").ToString()) %>')">重置密码</a>
<asp:LinkButton ID="btnDel" runat="server" CommandName="Del" CommandArgument='<%# Eval("UserID") %>' OnClientClick="return confirm('确定删除？');" Text="删除" />
</ItemTemplate>
</asp:TemplateField>
</Columns>
</asp:GridView>
每页<asp:Label ID="lbNumpp" runat="server" />条 共<asp:Label ID="lbTotalCount" runat="server" />条
第<asp:Label ID="lbCurPage" runat="server" />/<asp:Label ID="lbTotalPage" runat="server" />页
<asp:Button ID="btnD" runat="server" Text="首页" OnClick="btnD_Click" />
<asp:Button ID="btnS" runat="server" Text="上一页" OnClick="btnS_Click" />
<asp:Button ID="btnX" runat="server" Text="下一页" OnClick="btnX_Click" />
<asp:Button ID="btnZ" runat="server" Text="尾页" OnClick="btnZ_Click" />
<asp:TextBox ID="tbTurnPage" runat="server" />
<asp:ImageButton ID="btnGoto" runat="server" AlternateText="转到" OnClick="btnGoto_Click" />
<input type="hidden" id="CurPage" runat="server" value="0" />
<input type="hidden" id="hidTotalPage" runat="server" value="0" />
</form>
</body>
</html>
