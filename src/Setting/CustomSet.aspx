<%@ Page Language="C#" Inherits="Setting_CustomSet" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>自定义设置</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:RadioButtonList ID="rblType" runat="server" DataTextField="Name" DataValueField="ID" RepeatDirection="Horizontal"></asp:RadioButtonList>
        <asp:ListBox ID="Box" runat="server" DataTextField="Name" DataValueField="ID" Rows="10" onchange="document.getElementById('tbItem').value = this.options[this.selectedIndex].text;"></asp:ListBox>
        <br />
        <input type="text" id="tbItem" />
        <input type="button" value="添加" onclick="AddItem();" />
        <input type="button" value="修改" onclick="EditItem();" />
        <input type="button" value="删除" onclick="DelItem();" />
        <input type="button" value="上移" onclick="MoveItem('Up');" />
        <input type="button" value="下移" onclick="MoveItem('Down');" />
    </form>
    <script type="text/javascript">
        var box = document.getElementById("Box");
        var curType = "";
        var radios = document.getElementById("rblType").getElementsByTagName("input");
        for (var i = 0; i < radios.length; i++) {
            if (radios[i].checked) curType = radios[i].value;
        }
        // 重新加载某类型的条目
        function getDetail(type, selId) {
            curType = type;
            Setting_CustomSet.GetDetail(type, function (res) {
                box.options.length = 0;
                for (var i = 0; i < res.value.length; i++) {
                    box.options.add(new Option(res.value[i].Name, res.value[i].ID));
                    if (res.value[i].ID == selId) box.selectedIndex = i;
                }
            });
        }
        function AddItem() {
            var name = document.getElementById("tbItem").value;
            Setting_CustomSet.Add(curType, name, function (res) {
                if (res.value != "Error") box.options.add(new Option(name, res.value));
            });
        }
        function EditItem() {
            if (box.selectedIndex < 0) return;
            var opt = box.options[box.selectedIndex];
            var name = document.getElementById("tbItem").value;
            Setting_CustomSet.Edit(opt.value, name, function (res) {
                if (res.value == "1") opt.text = name;
            });
        }
        function DelItem() {
            if (box.selectedIndex < 0 || !confirm("确实要删除吗？")) return;
            var idx = box.selectedIndex;
            Setting_CustomSet.Del(box.options[idx].value, function (res) {
                if (res.value == "1") box.remove(idx);
            });
        }
        function MoveItem(type) {
            if (box.selectedIndex < 0) return;
            var id = box.options[box.selectedIndex].value;
            Setting_CustomSet.ChangeRank(type, id, function (res) {
                if (res.value == "Ok") getDetail(curType, id);
            });
        }
    </script>
</body>
</html>
