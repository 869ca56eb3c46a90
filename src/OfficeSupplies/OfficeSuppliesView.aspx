<%@ Page Language="C#" Inherits="OfficeSupplies_OfficeSuppliesView" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>办公用品</title></head>
<body>
<form id="form1" runat="server">
名称 <asp:Label ID="lbName" runat="server" /><br />
库存 <asp:Label ID="lbInventory" runat="server" /><br />
备注 <asp:Literal ID="ltRemark" runat="server" /><br />
<div id="div_In" runat="server"><a href="OfficeSuppliesIn.aspx?id=<%= Server.UrlEncode(Request.QueryString["id"]) %>">入库</a></div>
<h3>使用记录</h3>
<table>
    <tr><th>领用人</th><th>数量</th><th>备注</th><th>时间</th></tr>
    <asp:Repeater ID="Repeater1" runat="server">
        <ItemTemplate>
            <tr><td><%# Eval("UName") %></td><td><%# Eval("Num") %></td><td><%# Eval("Remark") %></td><td><%# Eval("DateTime") %></td></tr>
        </ItemTemplate>
    </asp:Repeater>
</table>
<h3>领用申请</h3>
<table>
    <tr><th>申请人</th><th>数量</th><th>备注</th><th>时间</th><th>审批</th><th>操作</th></tr>
    <asp:Repeater ID="Repeater2" runat="server" OnItemDataBound="Repeater2_ItemDataBound" OnItemCommand="Repeater2_ItemCommand">
        <ItemTemplate>
            <tr><td><%# Eval("UName") %></td><td><%# Eval("Num") %></td><td><%# Eval("Remark") %></td><td><%# Eval("DateTime") %></td><td><%# Eval("Approval") %></td>
                <td>
                    <asp:ImageButton ID="btn1" runat="server" Visible="false" AlternateText="通过" CommandName="btn1" CommandArgument='<%# Eval("Id") %>' />
                    <asp:ImageButton ID="btn2" runat="server" Visible="false" AlternateText="驳回" CommandName="btn2" CommandArgument='<%# Eval("Id") %>' />
                </td>
            </tr>
        </ItemTemplate>
    </asp:Repeater>
</table>
<a href="OfficeSuppliesList.aspx">返回</a>
</form>
</body>
</html>
