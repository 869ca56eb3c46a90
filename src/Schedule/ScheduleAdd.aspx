<%@ Page Language="C#" Inherits="Schedule_ScheduleAdd" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>日程</title>
</head>
<body>
    <form id="form1" runat="server">
    <table>
        <tr><td>名称</td><td><input type="text" id="tbName" /></td></tr>
        <tr><td>日期</td><td><input type="text" id="tbExeTime" /></td></tr>
        <tr><td>等级</td><td>
            <select id="ddlGrade">
                <option value="1">一般</option>
                <option value="2">重要</option>
                <option value="3">紧急</option>
            </select></td></tr>
    </table>
    <input type="button" value="保存" onclick="save();" />
    </form>
    <script type="text/javascript">
        function v(id) { return document.getElementById(id).value; }
        function save() {
            Schedule_ScheduleAdd.Save(v('tbName'), v('tbExeTime'), v('ddlGrade'), function (res) {
                if (res.error) { alert(res.error); return; }
                location.href = 'ScheduleList.aspx';
            });
        }
    </script>
</body>
</html>
