<%@ Page Language="C#" Inherits="Generalize_GeneralizeView" %>
<%@ Register TagPrefix="uc" TagName="Top" Src="~/Ui/Top.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>工作总结</title></head>
<body>
<form id="form1" runat="server">
<uc:Top ID="Top1" runat="server" />
类别 <asp:Label ID="lbTName" runat="server" /><br />
作者 <asp:Label ID="lbUName" runat="server" /><br />
时间 <asp:Label ID="lbRTime" runat="server" /><br />
工作内容 <asp:TextBox ID="tbSubstance" runat="server" TextMode="MultiLine" Rows="5" Columns="60" ReadOnly="true" /><br />
心得分享 <asp:TextBox ID="tbShare" runat="server" TextMode="MultiLine" Rows="5" Columns="60" ReadOnly="true" /><br />
存在问题 <asp:TextBox ID="tbProblem" runat="server" TextMode="MultiLine" Rows="5" Columns="60" ReadOnly="true" /><br />
解决办法 <asp:TextBox ID="tbSolution" runat="server" TextMode="MultiLine" Rows="5" Columns="60" ReadOnly="true" /><br />
工作计划 <asp:TextBox ID="tbPlans" runat="server" TextMode="MultiLine" Rows="5" Columns="60" ReadOnly="true" /><br />
批注 <asp:TextBox ID="tbComments" runat="server" TextMode="MultiLine" Rows="3" Columns="60" ReadOnly="true" /><br />
<a href="GeneralizeList.aspx">返回</a>
</form>
</body>
</html>
