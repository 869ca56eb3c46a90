<%@ Page Language="C#" Inherits="Generalize_GeneralizeEdit" %>
<%@ Register TagPrefix="uc" TagName="ChooseCS" Src="~/Ui/ChooseCS.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>工作总结</title></head>
<body>
<form id="form1" runat="server">
<h3 id="Common_ActTitle" runat="server">编辑记录</h3>
类别 <uc:ChooseCS ID="ChooseCS1" runat="server" /><br />
工作内容 <asp:TextBox ID="tbSubstance" runat="server" TextMode="MultiLine" Rows="5" Columns="60" /><br />
心得分享 <asp:TextBox ID="tbShare" runat="server" TextMode="MultiLine" Rows="5" Columns="60" /><br />
存在问题 <asp:TextBox ID="tbProblem" runat="server" TextMode="MultiLine" Rows="5" Columns="60" /><br />
解决办法 <asp:TextBox ID="tbSolution" runat="server" TextMode="MultiLine" Rows="5" Columns="60" /><br />
工作计划 <asp:TextBox ID="tbPlans" runat="server" TextMode="MultiLine" Rows="5" Columns="60" /><br />
批注 <asp:TextBox ID="tbComments" runat="server" TextMode="MultiLine" Rows="3" Columns="60" ReadOnly="true" /><br />
<asp:ImageButton ID="btnSave" runat="server" AlternateText="保存" OnClientClick="save();return false;" />
<a href="GeneralizeList.aspx">返回</a>
</form>
<script type="text/javascript">
var id = '<%= id %>';
function v(id) { return document.getElementById(id).value; }
function done(res) {
    if (res.value > 0) { alert('保存成功'); location.href = 'GeneralizeList.aspx'; }
    else alert('保存失败');
}
function save() {
    if (/[?&]where=m(&|$)/.test(location.search))
        Generalize_GeneralizeEdit.Comment(id, v('<%= tbComments.ClientID %>'), done);
    else
        Generalize_GeneralizeEdit.Save(id, v('<%= ChooseCS1.ClientID %>_ddlCS'), v('<%= tbSubstance.ClientID %>'), v('<%= tbShare.ClientID %>'),
            v('<%= tbProblem.ClientID %>'), v('<%= tbSolution.ClientID %>'), v('<%= tbPlans.ClientID %>'), done);
}
</script>
</body>
</html>
