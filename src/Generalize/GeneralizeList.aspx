<%@ Page Language="C#" Inherits="Generalize_GeneralizeList" %>
<%@ Register TagPrefix="uc" TagName="ChooseCS" Src="~/Ui/ChooseCS.ascx" %>
<%@ Register TagPrefix="uc" TagName="ChooseDU" Src="~/Ui/ChooseDU.ascx" %>
<%@ Register TagPrefix="uc" TagName="ChooseDate" Src="~/Ui/ChooseDate.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>工作总结</title></head>
<body>
<form id="form1" runat="server">
<a href="GeneralizeAdd.aspx">新增</a>
<input type="hidden" id="SearchShowState" runat="server" value="block" />
<div id="Common_TableSearch" runat="server">
    <ul id="ul_ChooseDU" runat="server" visible="false">
        <li><asp:RadioButtonList ID="rbl_whose" runat="server" AutoPostBack="true" RepeatDirection="Horizontal">
            <asp:ListItem Value="meone" Selected="True">个人业务</asp:ListItem>
            <asp:ListItem Value="ones">下属业务</asp:ListItem>
        </asp:RadioButtonList></li>
        <li id="li_whose" runat="server"><uc:ChooseDU ID="ChooseDU1" runat="server" /></li>
    </ul>
    类别 <uc:ChooseCS ID="ChooseCS1" runat="server" />
    日期 <uc:ChooseDate ID="ChooseDate1" runat="server" /> 至 <uc:ChooseDate ID="ChooseDate2" runat="server" />
    <asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" OnClick="btnSearch_Click" />
</div>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnRowDataBound="GridView1_RowDataBound" OnRowCommand="GridView1_RowCommand">
    <Columns>
        <asp:BoundField DataField="ID" HeaderText="ID" />
        <asp:BoundField DataField="Title" HeaderText="类别" />
        <asp:BoundField DataField="Content" HeaderText="工作内容" />
        <asp:BoundField DataField="ThisMan" HeaderText="作者" />
        <asp:BoundField DataField="ThisDept" HeaderText="部门" />
        <asp:BoundField DataField="CreatDateTime" HeaderText="时间" />
        <asp:TemplateField HeaderText="操作">
            <ItemTemplate>
                <asp:HyperLink ID="HyperLink1" runat="server">查看</asp:HyperLink>
                <asp:HyperLink ID="HyperLink2" runat="server">编辑</asp:HyperLink>
                <asp:HyperLink ID="HyperLink5" runat="server">只读</asp:HyperLink>
                <asp:HyperLink ID="HyperLink6" runat="server" Visible="false">批注</asp:HyperLink>
                <asp:LinkButton ID="btnDel" runat="server" CommandName="mydel" CommandArgument='<%# Eval("ID") %>'>删除</asp:LinkButton>
            </ItemTemplate>
        </asp:TemplateField>
    </Columns>
</asp:GridView>
<asp:HiddenField ID="CurPage" runat="server" Value="0" />
<asp:HiddenField ID="hidTotalPage" runat="server" Value="0" />
共 <asp:Label ID="lbTotalCount" runat="server" /> 条，每页 <asp:Label ID="lbNumpp" runat="server" /> 条，
第 <asp:Label ID="lbCurPage" runat="server" />/<asp:Label ID="lbTotalPage" runat="server" /> 页
<asp:LinkButton ID="btnD" runat="server" OnClick="btnD_Click">首页</asp:LinkButton>
<asp:LinkButton ID="btnS" runat="server" OnClick="btnS_Click">上页</asp:LinkButton>
<asp:LinkButton ID="btnX" runat="server" OnClick="btnX_Click">下页</asp:LinkButton>
<asp:LinkButton ID="btnZ" runat="server" OnClick="btnZ_Click">末页</asp:LinkButton>
<asp:TextBox ID="tbTurnPage" runat="server" Columns="3" />
<asp:ImageButton ID="btnGoto" runat="server" AlternateText="转到" OnClick="btnGoto_Click" />
</form>
</body>
</html>
