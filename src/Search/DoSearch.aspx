<%@ Page Language="C#" Inherits="Search_DoSearch" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>搜索</title></head>
<body>
<form id="form1" runat="server">
    共 <asp:Label ID="lbcount" runat="server" Text="0" /> 条
    <asp:Repeater ID="Repeater1" runat="server" OnItemDataBound="Repeater1_ItemDataBound">
        <ItemTemplate><div>[<%# Eval("mytype") %>] <asp:Label ID="ltlname" runat="server" /></div></ItemTemplate>
    </asp:Repeater>
    <asp:HyperLink ID="lbn_First" runat="server" Text="首页" />
    <asp:HyperLink ID="lbn_Prev" runat="server" Text="上一页" />
    <asp:HyperLink ID="lbn_Next" runat="server" Text="下一页" />
    <asp:HyperLink ID="lbn_Last" runat="server" Text="尾页" />
    第 <asp:Literal ID="ltl_Pageindex" runat="server" /> / <asp:Literal ID="ltl_PageCount" runat="server" /> 页
</form>
</body>
</html>
