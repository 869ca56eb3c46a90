<%@ Page Language="C#" Inherits="Platform_FirstShow" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>首页</title></head>
<body>
<form id="form1" runat="server">
    <div id="Common_Pop" runat="server" style="visibility:hidden">
        <div id="Common_Pop_Center_C_T" runat="server"></div>
        <asp:CheckBox ID="cbPopShow" runat="server" Text="今日不再提示" />
        <input type="button" value="关闭" onclick="closePop();" />
    </div>
    <h3>我的日程</h3>
    <asp:Repeater ID="Repeater1" runat="server">
        <ItemTemplate><div><a href="../Schedule/ScheduleView.aspx?id=<%# CG(Eval("Id").ToString()) %>"><%# Eval("Name") %></a> <%# Eval("ExeTime") %></div></ItemTemplate>
    </asp:Repeater>
    <h3>我的会议</h3>
    <asp:Repeater ID="Repeater2" runat="server">
        <ItemTemplate><div><a href="../Meeting/MeetingView.aspx?id=<%# CG(Eval("ID").ToString()) %>"><%# Eval("Name") %></a> <%# Eval("STime") %></div></ItemTemplate>
    </asp:Repeater>
    <asp:HyperLink ID="hlReview" runat="server" Visible="false" NavigateUrl="../Meeting/MeetingAdd.aspx" Text="会议" />
    <h3>新闻</h3>
    <asp:Repeater ID="Repeater3" runat="server">
        <ItemTemplate><div><a href="../News/NewsView.aspx?id=<%# CG(Eval("id").ToString()) %>"><%# Eval("Name") %></a> <%# Eval("RTime") %></div></ItemTemplate>
    </asp:Repeater>
    <h3>公众交流</h3>
    <asp:Repeater ID="Repeater4" runat="server">
        <ItemTemplate><div><a href="../Downtown/DowntownView.aspx?id=<%# CG(Eval("ID").ToString()) %>"><%# Eval("Name") %></a> <%# Eval("RTime") %></div></ItemTemplate>
    </asp:Repeater>
    <h3>通讯录</h3>
    <asp:Repeater ID="Repeater5" runat="server">
        <ItemTemplate><div><a href="../Book/BookView.aspx?id=<%# CG(Eval("ID").ToString()) %>"><%# Eval("Name") %></a> <%# Eval("Company") %></div></ItemTemplate>
    </asp:Repeater>
    <div id="div_OSout" runat="server">
        <h3>办公用品领用申请</h3>
        <asp:Repeater ID="Repeater6" runat="server">
            <ItemTemplate><div><a href="../OfficeSupplies/OfficeSuppliesView.aspx?id=<%# CG(Eval("OId").ToString()) %>"><%# Eval("Name") %></a> <%# Eval("Num") %> <%# Eval("UName") %> <%# Eval("DateTime") %></div></ItemTemplate>
        </asp:Repeater>
    </div>
    <h3>我的工作总结</h3>
    <asp:Repeater ID="Repeater7" runat="server">
        <ItemTemplate><div><a href="../Generalize/GeneralizeView.aspx?id=<%# CG(Eval("ID").ToString()) %>"><%# Eval("Title") %> <%# Eval("CreateTime") %></a></div></ItemTemplate>
    </asp:Repeater>
    <h3>待我审核的流程</h3>
    <asp:Repeater ID="Repeater8" runat="server">
        <ItemTemplate><div><a href="../Workflow/WorkflowView.aspx?id=<%# CG(Eval("ID").ToString()) %>"><%# Eval("Name") %></a> <%# Eval("UName") %> <%# Eval("CreateTime") %></div></ItemTemplate>
    </asp:Repeater>
</form>
<script type="text/javascript">
function closePop() {
    Platform_FirstShow.ShowPop(document.getElementById('cbPopShow').checked, function (res) { });
    document.getElementById('Common_Pop').style.visibility = 'hidden';
}
</script>
</body>
</html>
