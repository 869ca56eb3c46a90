<%@ Page Language="C#" Inherits="OfficeSupplies_OfficeSuppliesList" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>办公用品</title></head>
<body>
<form id="form1" runat="server">
<a id="btnAdd" runat="server" href="OfficeSuppliesAdd.aspx">添加</a>
<input type="hidden" id="SearchShowState" runat="server" value="block" />
<div id="Common_TableSearch" runat="server">
    名称 <asp:TextBox ID="tbName" runat="server" />
    <asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" OnClick="btnSearch_Click" />
</div>
<table>
    <tr><th>名称</th><th>库存</th><th>备注</th><th>操作</th></tr>
    <asp:Repeater ID="Repeater1" runat="server" OnItemCommand="Repeater1_ItemCommand">
        <ItemTemplate>
            <tr>
                <td><a href="OfficeSuppliesView.aspx?id=<%# GetEdit(Eval("id").ToString()) %>"><%# Eval("name") %></a></td>
                <td><%# Eval("inventory") %></td>
                <td><%# Eval("remark") %></td>
                <td>
                    <a href="OfficeSuppliesOut.aspx?id=<%# GetEdit(Eval("id").ToString()) %>">申请</a>
                    <asp:PlaceHolder ID="phReg" runat="server" Visible="<%# GetVisiable() %>">
                        <a href="OfficeSuppliesEdit.aspx?id=<%# GetEdit(Eval("id").ToString()) %>">编辑</a>
                        <a href="OfficeSuppliesIn.aspx?id=<%# GetEdit(Eval("id").ToString()) %>">入库</a>
                        <asp:LinkButton ID="btnDel" runat="server" CommandName="del" CommandArgument='<%# Eval("id") %>'>删除</asp:LinkButton>
                    </asp:PlaceHolder>
                </td>
            </tr>
        </ItemTemplate>
    </asp:Repeater>
</table>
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
