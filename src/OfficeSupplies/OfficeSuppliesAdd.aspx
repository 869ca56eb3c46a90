<%@ Page Language="C#" Inherits="OfficeSupplies_OfficeSuppliesAdd" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>添加办公用品</title></head>
<body>
<form id="form1" runat="server">
名称 <input type="text" id="tbName" onblur="chkName()" /> <span id="spName"></span><br />
库存 <input type="text" id="tbInventory" /><br />
备注 <textarea id="content1" name="content1" rows="5" cols="60"></textarea><br />
<input type="button" id="btnSave" value="保存" onclick="save()" />
<a href="OfficeSuppliesList.aspx">返回</a>
</form>
<script type="text/javascript">
function chkName(next) {
    OfficeSupplies_OfficeSuppliesAdd.ChkName(document.getElementById('tbName').value, function (res) {
        var used = res.value == 'y';
        document.getElementById('spName').innerHTML = used ? '名称已存在' : '';
        if (!used && next) next();
    });
}
function save() {
    chkName(function () {
        OfficeSupplies_OfficeSuppliesAdd.Save(document.getElementById('tbName').value,
            document.getElementById('tbInventory').value, document.getElementById('content1').value, function (res) {
                if (res.value > 0) { alert('保存成功'); location.href = 'OfficeSuppliesList.aspx'; }
                else alert('保存失败');
            });
    });
}
</script>
</body>
</html>
