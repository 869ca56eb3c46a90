<%@ Page Language="C#" Inherits="OfficeSupplies_OfficeSuppliesEdit" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>编辑办公用品</title></head>
<body>
<form id="form1" runat="server">
名称 <asp:TextBox ID="tbName" runat="server" onblur="chkName()" /> <span id="spName"></span><br />
库存 <asp:TextBox ID="tbInventory" runat="server" /><br />
备注 <textarea id="content1" runat="server" rows="5" cols="60"></textarea><br />
<input type="button" id="btnSave" value="保存" onclick="save()" />
<a href="OfficeSuppliesList.aspx">返回</a>
</form>
<script type="text/javascript">
var id = '<%= id %>';
function chkName(next) {
    OfficeSupplies_OfficeSuppliesEdit.ChkName(id, document.getElementById('<%= tbName.ClientID %>').value, function (res) {
        var used = res.value == 'y';
        document.getElementById('spName').innerHTML = used ? '名称已存在' : '';
        if (!used && next) next();
    });
}
function save() {
    chkName(function () {
        OfficeSupplies_OfficeSuppliesEdit.Save(id, document.getElementById('<%= tbName.ClientID %>').value,
            document.getElementById('<%= tbInventory.ClientID %>').value, document.getElementById('<%= content1.ClientID %>').value, function (res) {
                if (res.value > 0) { alert('保存成功'); location.href = 'OfficeSuppliesList.aspx'; }
                else alert('保存失败');
            });
    });
}
</script>
</body>
</html>
