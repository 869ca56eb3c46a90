<%@ Page Language="C#" Inherits="Setting_Department" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>部门设置</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Table ID="DepTable" runat="server"></asp:Table>
        <div id="divEdit" style="display:none">
            上级部门：<asp:Label ID="lbPName" runat="server"></asp:Label><br />
            部门名称：<asp:TextBox ID="tbName" runat="server"></asp:TextBox>
            <asp:HiddenField ID="hidPid" runat="server" />
            <asp:ImageButton ID="btnSave" runat="server" AlternateText="保存" OnClientClick="return Save();" />
            <asp:Label ID="lbError" runat="server"></asp:Label>
        </div>
    </form>
    <script type="text/javascript">
        var mode = "";
        function $id(id) { return document.getElementById(id); }
        function ShowPage(m, id, name) {
            mode = m;
            $id("hidPid").value = id;
            if (m == "Add") {
                $id("lbPName").textContent = name;
                $id("tbName").value = "";
            } else {
                $id("lbPName").innerHTML = "";
                $id("tbName").value = name;
            }
            $id("lbError").innerHTML = "";
            $id("divEdit").style.display = "";
        }
        function Save() {
            var name = $id("tbName").value;
            var done = function (res) {
                if (res.value == "1") location.reload();
                else $id("lbError").innerHTML = "保存失败";
            };
            if (mode == "Add") Setting_Department.Add($id("hidPid").value, name, done);
            else Setting_Department.Edit($id("hidPid").value, name, done);
            return false;
        }
        function Del(id) {
            if (!confirm("确实要删除吗？")) return;
            Setting_Department.Del(id, function (res) { location.reload(); });
        }
        var links = document.getElementsByTagName("a");
        for (var i = 0; i < links.length; i++) {
            if (links[i].getAttribute("do") == "del") {
                links[i].onclick = function () { Del(this.getAttribute("data")); return false; };
            }
        }
    </script>
</body>
</html>
