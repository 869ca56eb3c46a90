<%@ Page Language="C#" Inherits="OfficeSupplies_OfficeSuppliesIn" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>办公用品入库</title></head>
<body>
<form id="form1" runat="server">
名称 <asp:Label ID="lbName" runat="server" /><br />
数量 <input type="text" id="tbNum" /><br />
备注 <textarea id="tbRemark" name="tbRemark" rows="5" cols="60"></textarea><br />
<input type="button" id="btnSave" value="保存" onclick="save()" />
<a href="OfficeSuppliesList.aspx">返回</a>
</form>
<script type="text/javascript">
function save() {
    OfficeSupplies_OfficeSuppliesIn.Save('<%= id %>', document.getElementById('tbNum').value, document.getElementById('tbRemark').value, function (res) {
        if (res.value > 0) { alert('保存成功'); location.href = 'OfficeSuppliesList.aspx'; }
        else alert('保存失败');
    });
}
</script>
</body>
</html>
