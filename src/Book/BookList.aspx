<%@ Page Language="C#" Inherits="Book_BookList" %>
<%@ Register TagPrefix="uc" TagName="ChooseDU" Src="~/Ui/ChooseDU.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>通讯录</title>
</head>
<body>
    <form id="form1" runat="server">
    <a href="BookEdit.aspx">添加</a>
    <div id="Common_TableSearch" runat="server">
        姓名 <asp:TextBox ID="tbName" runat="server" />
        手机 <asp:TextBox ID="tbMob" runat="server" />
        电话 <asp:TextBox ID="tbTel" runat="server" />
        单位 <asp:TextBox ID="tbCompany" runat="server" />
        <ul id="ul_ChooseDU" runat="server" visible="false">
            <li>
                <asp:RadioButtonList ID="rbl_whose" runat="server" AutoPostBack="true" RepeatLayout="Flow" RepeatDirection="Horizontal">
                    <asp:ListItem Value="0" Selected="True">本人</asp:ListItem>
                    <asp:ListItem Value="1">下属</asp:ListItem>
                </asp:RadioButtonList>
            </li>
            <li id="li_whose" runat="server"><uc:ChooseDU ID="ChooseDU1" runat="server" /></li>
        </ul>
        <asp:ImageButton ID="btnSearch" runat="server" AlternateText="搜索" OnClick="btnSearch_Click" />
        <input type="hidden" id="SearchShowState" runat="server" />
    </div>
    <table>
        <tr><th>姓名</th><th>职务</th><th>手机</th><th>电话</th><th>单位</th><th></th></tr>
        <asp:Repeater ID="Repeater1" runat="server" OnItemCommand="Repeater1_ItemCommand">
            <ItemTemplate>
                <tr>
                    <td><a href='BookView.aspx?id=<%# GetEdit(Eval("PKID").ToString()) %>'><%# Eval("Name") %></a></td>
                    <td><%# Eval("Duty") %></td>
                    <td><%# Eval("Mob") %></td>
                    <td><%# Eval("Tel") %></td>
                    <td><%# Eval("Company") %></td>
                    <td>
                        <a href='BookEdit.aspx?id=<%# GetEdit(Eval("PKID").ToString()) %>&code=<%# GetEdit(Eval("PKID").ToString()) %>'>编辑</a>
                        <asp:LinkButton ID="btnDel" runat="server" CommandName="del" CommandArgument='<%# Eval("PKID") %>'>删除</asp:LinkButton>
                    </td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    每页 <asp:Label ID="lbNumpp" runat="server" /> 条，共 <asp:Label ID="lbTotalCount" runat="server" /> 条，
    第 <asp:Label ID="lbCurPage" runat="server" />/<asp:Label ID="lbTotalPage" runat="server" /> 页
    <asp:LinkButton ID="btnD" runat="server" OnClick="btnD_Click">首页</asp:LinkButton>
    <asp:LinkButton ID="btnS" runat="server" OnClick="btnS_Click">上一页</asp:LinkButton>
    <asp:LinkButton ID="btnX" runat="server" OnClick="btnX_Click">下一页</asp:LinkButton>
    <asp:LinkButton ID="btnZ" runat="server" OnClick="btnZ_Click">尾页</asp:LinkButton>
    <asp:TextBox ID="tbTurnPage" runat="server" />
    <asp:ImageButton ID="btnGoto" runat="server" AlternateText="转到" OnClick="btnGoto_Click" />
    <asp:HiddenField ID="CurPage" runat="server" Value="0" />
    <asp:HiddenField ID="hidTotalPage" runat="server" Value="0" />
    </form>
</body>
</html>
