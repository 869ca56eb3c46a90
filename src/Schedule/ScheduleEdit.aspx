<%@ Page Language="C#" Inherits="Schedule_ScheduleEdit" %>
<%@ Register TagPrefix="uc" TagName="ChooseDate" Src="~/Ui/ChooseDate.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>日程</title>
</head>
<body>
    <form id="form1" runat="server">
    <table>
        <tr><td>名称</td><td><asp:TextBox ID="tbName" runat="server" /></td></tr>
        <tr><td>日期</td><td><uc:ChooseDate ID="ChooseDate1" runat="server" /></td></tr>
        <tr><td>等级</td><td>
            <asp:DropDownList ID="ddlGrade" runat="server">
                <asp:ListItem Value="1">一般</asp:ListItem>
                <asp:ListItem Value="2">重要</asp:ListItem>
                <asp:ListItem Value="3">紧急</asp:ListItem>
            </asp:DropDownList></td></tr>
    </table>
    <input type="button" value="保存" onclick="save();" />
    </form>
    <script type="text/javascript">
        function v(id) { return document.getElementById(id).value; }
        function save() {
            Schedule_ScheduleEdit.Save('<%= id %>', v('<%= tbName.ClientID %>'), v('<%= ChooseDate1.ClientID %>_tbDate'), v('<%= ddlGrade.ClientID %>'), function (res) {
                if (res.error) { alert(res.error); return; }
                location.href = 'ScheduleList.aspx';
            });
        }
    </script>
</body>
</html>
