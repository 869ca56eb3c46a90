<%@ Page Language="C#" Inherits="Downtown_DowntownAdd" %>
<%@ Register TagPrefix="uc" TagName="ChooseCS" Src="~/Ui/ChooseCS.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>公众交流 - 添加</title>
    <script type="text/javascript">
        function down(time, name, path) {
            var item = path + '~' + name;
            var hf = document.getElementById('hfFile');
            hf.value = hf.value == '' ? item : hf.value + ',' + item;
            var div = document.createElement('div');
            div.appendChild(document.createTextNode(name + ' '));
            var a = document.createElement('a');
            a.href = 'javascript:void(0)';
            a.innerHTML = '删除';
            a.onclick = function () { clearFile(div, item); };
            div.appendChild(a);
            document.getElementById('div_filelist').appendChild(div);
        }
        function clearFile(div, item) {
            var hf = document.getElementById('hfFile');
            var list = hf.value.split(','), kept = [];
            for (var i = 0; i < list.length; i++) if (list[i] != '' && list[i] != item) kept.push(list[i]);
            hf.value = kept.join(',');
            div.parentNode.removeChild(div);
            Downtown_DowntownAdd.ClearFile(item.split('~')[0].replace('/upload/', ''), function (res) { });
        }
        function save() {
            var iftop = document.getElementById('rblIfTop_0').checked ? '1' : '0';
            Downtown_DowntownAdd.Save(document.getElementById('ChooseCS1_ddlCS').value, document.getElementById('tbName').value,
                document.getElementById('content1').value, document.getElementById('hfFile').value, iftop, function (res) {
                    if (res.error) { alert(res.error); return; }
                    window.location.href = 'DowntownList.aspx';
                });
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        类别 <uc:ChooseCS ID="ChooseCS1" runat="server" /><br />
        标题 <asp:TextBox ID="tbName" runat="server" /><br />
        内容 <textarea id="content1" runat="server" rows="10" cols="60"></textarea><br />
        置顶 <asp:RadioButtonList ID="rblIfTop" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="1">是</asp:ListItem>
            <asp:ListItem Value="0" Selected="True">否</asp:ListItem>
        </asp:RadioButtonList><br />
        附件 <iframe src="../Ui/FileUpload.aspx" frameborder="0" height="30"></iframe>
        <div id="div_filelist"></div>
        <asp:HiddenField ID="hfFile" runat="server" />
        <input type="button" value="保存" onclick="save()" />
    </form>
</body>
</html>
