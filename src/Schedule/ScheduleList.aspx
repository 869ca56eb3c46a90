<%@ Page Language="C#" Inherits="Schedule_ScheduleList" %>
<%@ Register TagPrefix="uc" TagName="ChooseDU" Src="~/Ui/ChooseDU.ascx" %>
<%@ Register TagPrefix="uc" TagName="ChooseDate" Src="~/Ui/ChooseDate.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>日程</title>
</head>
<body>
    <form id="form1" runat="server">
    <asp:RadioButtonList ID="rblflag" runat="server" AutoPostBack="true" RepeatLayout="Flow" RepeatDirection="Horizontal" OnSelectedIndexChanged="rblflag_SelectedIndexChanged">
        <asp:ListItem Value="1" Selected="True">未完成</asp:ListItem>
        <asp:ListItem Value="2">已完成</asp:ListItem>
    </asp:RadioButtonList>
    <img id="btnAdd" runat="server" alt="添加" onclick="location.href='ScheduleAdd.aspx';" />
    <div id="Common_TableSearch" runat="server">
        <ul id="ul_ChooseDU" runat="server" visible="false">
            <li>
                <asp:RadioButtonList ID="rbl_whose" runat="server" AutoPostBack="true" RepeatLayout="Flow" RepeatDirection="Horizontal">
                    <asp:ListItem Value="0" Selected="True">本人</asp:ListItem>
                    <asp:ListItem Value="1">其他人</asp:ListItem>
                </asp:RadioButtonList>
            </li>
            <li id="li_whose" runat="server"><uc:ChooseDU ID="ChooseDU1" runat="server" /></li>
        </ul>
        等级 <asp:DropDownList ID="ddlGrade" runat="server">
            <asp:ListItem Value="">全部</asp:ListItem>
            <asp:ListItem Value="1">一般</asp:ListItem>
            <asp:ListItem Value="2">重要</asp:ListItem>
            <asp:ListItem Value="3">紧急</asp:ListItem>
        </asp:DropDownList>
        标题 <asp:TextBox ID="tbName" runat="server" />
        日期 <uc:ChooseDate ID="ChooseDate1" runat="server" /> 至 <uc:ChooseDate ID="ChooseDate2" runat="server" />
        <asp:ImageButton ID="btnSearch" runat="server" AlternateText="搜索" OnClick="btnSearch_Click" />
        <input type="hidden" id="SearchShowState" runat="server" />
    </div>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnRowDataBound="GridView1_RowDataBound" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:BoundField DataField="F_EmergencyID" HeaderText="编号" />
            <asp:TemplateField HeaderText="标题">
                <ItemTemplate><asp:HyperLink ID="HyperLink1" runat="server" Text='<%# Eval("F_Title") %>' /></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="F_Start" HeaderText="日期" DataFormatString="{0:yyyy-MM-dd}" />
            <asp:BoundField DataField="flag" HeaderText="已完成" />
            <asp:BoundField DataField="F_Name" HeaderText="等级" />
            <asp:TemplateField>
                <ItemTemplate>
                    <a href='ScheduleEdit.aspx?id=<%# BaseBN.Encrypt(Eval("F_EmergencyID").ToString()) %>'>编辑</a>
                    <asp:LinkButton ID="btnFinish" runat="server" CommandName="FinishValue" CommandArgument='<%# Eval("F_EmergencyID") %>'>完成</asp:LinkButton>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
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
