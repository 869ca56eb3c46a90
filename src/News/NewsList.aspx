<%@ Page Language="C#" Inherits="News_NewsList" %>
<%@ Register TagPrefix="uc" TagName="ChooseCS" Src="~/Ui/ChooseCS.ascx" %>
<%@ Register TagPrefix="uc" TagName="ChooseDate" Src="~/Ui/ChooseDate.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>新闻</title>
</head>
<body>
    <form id="form1" runat="server">
        <img id="btnAdd" runat="server" alt="添加" onclick="window.location.href='NewsAdd.aspx'" />
        <input type="hidden" id="SearchShowState" runat="server" />
        <div id="Common_TableSearch" runat="server">
            类别 <uc:ChooseCS ID="ChooseCS1" runat="server" />
            标题 <asp:TextBox ID="tbName" runat="server" />
            日期 <uc:ChooseDate ID="ChooseDate1" runat="server" /> 至 <uc:ChooseDate ID="ChooseDate2" runat="server" />
            <asp:ImageButton ID="btnSearch" runat="server" AlternateText="搜索" OnClick="btnSearch_Click" />
        </div>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False"
            OnRowDataBound="GridView1_RowDataBound" OnRowCommand="GridView1_RowCommand">
            <Columns>
                <asp:BoundField DataField="id" />
                <asp:BoundField DataField="Hide" />
                <asp:BoundField DataField="ClickRate" HeaderText="点击" />
                <asp:BoundField DataField="Name" HeaderText="标题" />
                <asp:BoundField DataField="UName" HeaderText="发布人" />
                <asp:BoundField DataField="RTime" HeaderText="时间" />
                <asp:TemplateField HeaderText="编辑">
                    <ItemTemplate><asp:HyperLink ID="LinkButton3" runat="server" NavigateUrl="#" Text="编辑" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="删除">
                    <ItemTemplate><asp:LinkButton ID="btnDel" runat="server" CommandName="Del" CommandArgument='<%# Eval("id") %>' Text="删除" /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:HiddenField ID="CurPage" runat="server" Value="0" />
        <asp:HiddenField ID="hidTotalPage" runat="server" Value="0" />
        共 <asp:Label ID="lbTotalCount" runat="server" /> 条，每页 <asp:Label ID="lbNumpp" runat="server" /> 条，
        第 <asp:Label ID="lbCurPage" runat="server" />/<asp:Label ID="lbTotalPage" runat="server" /> 页
        <asp:LinkButton ID="btnD" runat="server" Text="首页" OnClick="btnD_Click" />
        <asp:LinkButton ID="btnS" runat="server" Text="上一页" OnClick="btnS_Click" />
        <asp:LinkButton ID="btnX" runat="server" Text="下一页" OnClick="btnX_Click" />
        <asp:LinkButton ID="btnZ" runat="server" Text="末页" OnClick="btnZ_Click" />
        <asp:TextBox ID="tbTurnPage" runat="server" Width="30" />
        <asp:ImageButton ID="btnGoto" runat="server" AlternateText="转到" OnClick="btnGoto_Click" />
    </form>
</body>
</html>
