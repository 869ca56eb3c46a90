<%@ Page Language="C#" Inherits="Setting_Roles" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>角色设置</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Table ID="DepTable" runat="server"></asp:Table>
        <a href="Javascript:ShowPage('Add','','');">添加角色</a>
        <div id="divEdit" style="display:none">
            角色名称：<asp:TextBox ID="tbName" runat="server"></asp:TextBox>
            <asp:ImageButton ID="btnSave" runat="server" AlternateText="保存" OnClientClick="return Save();" />
            <asp:Label ID="lbError" runat="server"></asp:Label>
        </div>
        <asp:HiddenField ID="hidid" runat="server" />
        <div>
            <asp:CheckBox ID="CheckBox0" runat="server" Text="首页" /><br />
            <asp:CheckBox ID="CheckBox1" runat="server" Text="新闻" /><br />
            <asp:CheckBox ID="CheckBox2" runat="server" Text="公共交流" /><br />
            <asp:CheckBox ID="CheckBox31" runat="server" Text="会议（审核本部门）" />
            <asp:CheckBox ID="CheckBox3" runat="server" Text="会议（全部）" /><br />
            <asp:CheckBox ID="CheckBox41" runat="server" Text="通讯录（下属）" />
            <asp:CheckBox ID="CheckBox4" runat="server" Text="通讯录（全部）" /><br />
            <asp:CheckBox ID="CheckBox5" runat="server" Text="办公用品" /><br />
            <asp:CheckBox ID="CheckBox61" runat="server" Text="日程（部门）" />
            <asp:CheckBox ID="CheckBox6" runat="server" Text="日程（全部）" /><br />
            <asp:CheckBox ID="CheckBox71" runat="server" Text="工作总结（本部门）" />
            <asp:CheckBox ID="CheckBox7" runat="server" Text="工作总结（全部）" /><br />
            <asp:CheckBox ID="CheckBox81" runat="server" Text="查询（下属）" />
            <asp:CheckBox ID="CheckBox8" runat="server" Text="查询（全部）" /><br />
            <asp:CheckBox ID="CheckBox9" runat="server" Text="系统设置" /><br />
            <input type="button" value="保存权限" onclick="SavePur();" />
        </div>
    </form>
    <script type="text/javascript">
        // 每个复选框授予一个模块的权限码
        var codes = {
            CheckBox0: ["<%= PubConst.Platform_Name_OSout %>"],
            CheckBox1: ["<%= (int)Flag.Purview.NewsAdd %>", "<%= (int)Flag.Purview.NewsEdit %>", "001100010008", "001100010010"],
            CheckBox2: ["Downtown_Body", "10000004", "10000005"],
            CheckBox31: ["Auditor"],
            CheckBox3: ["Deletor"],
            CheckBox41: ["<%= _p.p5831 %>", "<%= _p.p47211 %>", "<%= _p.p47511 %>"],
            CheckBox4: ["<%= _p.p5821 %>", "<%= _p.p47201 %>", "<%= _p.p47501 %>"],
            CheckBox5: ["<%= Privilege.办公用品添加 %>", "<%= Privilege.办公用品登记 %>", "<%= Privilege.办公用品管理 %>", "procurement"],
            CheckBox61: ["日程管理权限_日程管理_数据权限_部门"],
            CheckBox6: ["日程管理权限_日程管理_数据权限_全部"],
            CheckBox71: ["20"],
            CheckBox7: ["10"],
            CheckBox81: ["公文签报|查阅下属", "人事管理|查阅下属", "费用报销|查阅下属"],
            CheckBox8: ["公文签报|查阅全部", "人事管理|查阅全部", "费用报销|查阅全部"],
            CheckBox9: ["/Pages/Setting/GuideSetting.aspx", "/Pages/Setting/User.aspx", "<%= ProSet.cST_UserAdd %>", "<%= ProSet.cST_Dep %>", "<%= ProSet.cST_Roles %>", "Purpose/ApTaoZhuang", "308"]
        };
        // 各角色的权限码串
        var purs = {};
<% foreach (System.Data.DataRow r in MyDll.Func.GetDataTable("select id,pstr from [roles]").Rows) { %>
        purs["<%= r["id"] %>"] = "<%= HttpUtility.JavaScriptStringEncode(r["pstr"].ToString()) %>";
<% } %>
        var mode = "";
        function $id(id) { return document.getElementById(id); }
        function ShowPage(m, id, name) {
            mode = m;
            $id("hidid").value = id;
            $id("tbName").value = name;
            $id("lbError").innerHTML = "";
            $id("divEdit").style.display = "";
        }
        function Save() {
            var done = function (res) {
                if (res.value == "1") location.reload();
                else $id("lbError").innerHTML = "保存失败";
            };
            if (mode == "Add") Setting_Roles.Add($id("tbName").value, done);
            else Setting_Roles.Edit($id("hidid").value, $id("tbName").value, done);
            return false;
        }
        function Del(id) {
            Setting_Roles.Del(id, function (res) { location.reload(); });
        }
        function SwitchPur(id) {
            var old = $id("tr_" + $id("hidid").value);
            if (old) old.style.fontWeight = "";
            $id("hidid").value = id;
            $id("tr_" + id).style.fontWeight = "bold";
            var have = "," + (purs[id] || "") + ",";
            for (var cb in codes) {
                var on = true;
                for (var i = 0; i < codes[cb].length; i++) {
                    if (have.indexOf("," + codes[cb][i] + ",") == -1) on = false;
                }
                $id(cb).checked = on;
            }
        }
        function SavePur() {
            var id = $id("hidid").value;
            var list = [];
            for (var cb in codes) {
                if ($id(cb).checked) list = list.concat(codes[cb]);
            }
            var pstr = list.join(",");
            Setting_Roles.SavePur(id, pstr, function (res) {
                if (res.value == "1") { purs[id] = pstr; alert("保存成功"); }
                else alert("保存失败");
            });
        }
    </script>
</body>
</html>
