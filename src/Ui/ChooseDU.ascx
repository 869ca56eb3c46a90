<%@ Control Language="C#" Inherits="Ui_ChooseDU" %>
<asp:DropDownList ID="ddlDept" runat="server" />
<select id="ddlUser" runat="server"><option value="">--请选择--</option></select>
<input type="hidden" id="uvalue" runat="server" />
<input type="hidden" id="<%= ClientID %>_tbPid" value="<%= ClientID %>_" />
<script type="text/javascript">
//pid: 控件前缀; 选中部门dvalue、员工uvalue后载入员工
function generate_DepUser_DataTable(pid, dvalue, uvalue) {
    if (dvalue != '') document.getElementById(pid + 'ddlDept').value = dvalue;
    if (uvalue != '') document.getElementById(pid + 'uvalue').value = uvalue;
    reloaduser_user(pid, '');
}
//部门改变: 清空所选员工后重新载入
function reloaduser(pid) {
    document.getElementById(pid + 'uvalue').value = '';
    reloaduser_user(pid, '');
}
//载入所选部门的员工, 选中uid(空则取uvalue)
function reloaduser_user(pid, uid) {
    var dept = document.getElementById(pid + 'ddlDept').value;
    var sel = document.getElementById(pid + 'ddlUser');
    if (uid == '') uid = document.getElementById(pid + 'uvalue').value;
    sel.options.length = 1;
    if (dept == '' || dept == '0') return;
    Ui_ChooseDU.GetUserList(parseInt(dept), function (res) {
        var rows = res.value || [];
        for (var i = 0; i < rows.length; i++) {
            var o = new Option(rows[i].U_ZName, rows[i].UserID);
            sel.options.add(o);
            if (String(rows[i].UserID) == uid) o.selected = true;
        }
    });
}
</script>
