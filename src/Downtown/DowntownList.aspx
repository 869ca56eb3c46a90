<%@ Page Language="C#" Inherits="Downtown_DowntownList" %>
<%@ Register TagPrefix="uc" TagName="ChooseCS" Src="~/Ui/ChooseCS.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>公众交流</title>
    <script type="text/javascript">
        function showdlg(act, id) { window.location.href = 'DowntownView.aspx?id=' + id; }
        function IsClose(id) { window.location.href = 'DowntownEdit.aspx?id=' + id; }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <img id="btnAdd" runat="server" alt="添加" onclick="window.location.href='DowntownAdd.aspx'" />
        <input type="hidden" id="SearchShowState" runat="server" />
        <div id="Common_TableSearch" runat="server">
            类别 <uc:ChooseCS ID="ChooseCS1" runat="server" />
            标题 <asp:TextBox ID="tbName" runat="server" />
            <asp:ImageButton ID="btnSearch" runat="server" AlternateText="搜索" OnClick="btnSearch_Click" />
        </div>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False"
            OnRowDataBound="GridView1_RowDataBound" OnRowCommand="GridView1_RowCommand">
            <Columns>
                <asp:BoundField DataField="ID" />
                <asp:BoundField DataField="IfTop" />
                <asp:BoundField DataField="CsName" HeaderText="类别" />
                <asp:BoundField DataField="Name" HeaderText="标题" />
                <asp:BoundField DataField="ClickNum" HeaderText="点击" />
                <asp:BoundField DataField="RTime" HeaderText="时间" />
                <asp:TemplateField HeaderText="编辑">
                    <ItemTemplate><asp:HyperLink ID="hylDown" runat="server" NavigateUrl="javascript:void(0)" Text="编辑" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="删除">
                    <ItemTemplate><asp:LinkButton ID="btnDel" runat="server" CommandName="del" CommandArgument='<%# Eval("ID") %>' Text="删除" /></ItemTemplate>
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
