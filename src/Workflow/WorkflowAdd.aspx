<%@ Page Language="C#" Inherits="Workflow_WorkflowAdd" %>
<%@ Register TagPrefix="uc" TagName="ChooseCS" Src="~/Ui/ChooseCS.ascx" %>
<%@ Register TagPrefix="uc" TagName="ChooseDU" Src="~/Ui/ChooseDU.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>工作流</title>
</head>
<body>
    <form id="form1" runat="server">
        类别：<uc:ChooseCS ID="ChooseCS1" runat="server" /><br />
        名称：<input type="text" id="tbName" /><br />
        内容：<textarea id="tbRemark" name="tbRemark" rows="8" cols="60"></textarea><br />
        附件：<iframe src="../Ui/FileUpload.aspx" height="40" width="400" frameborder="0"></iframe>
        <div id="div_filelist"></div>
        <input type="hidden" id="hfFile" />
        <input type="checkbox" id="checkflow" />送审，审核人：<uc:ChooseDU ID="ChooseDU1" runat="server" /><br />
        <span id="lbError"></span><br />
        <input type="button" value="保存" onclick="Save();" />
    </form>
    <script type="text/javascript">
        var hfFile = document.getElementById("hfFile");
        // 上传完成（Ui/FileUpload.aspx 调用）
        function down(time, name, path) {
            var item = path + "~" + name;
            hfFile.value = hfFile.value == "" ? item : hfFile.value + "," + item;
            var div = document.createElement("div");
            var a = document.createElement("a");
            a.href = path;
            a.target = "_blank";
            a.appendChild(document.createTextNode(name));
            var btn = document.createElement("input");
            btn.type = "button";
            btn.value = "删除";
            btn.onclick = function () { DelFile(div, item); };
            div.appendChild(a);
            div.appendChild(btn);
            document.getElementById("div_filelist").appendChild(div);
        }
        function DelFile(div, item) {
            var arr = hfFile.value.split(",");
            for (var i = 0; i < arr.length; i++) {
                if (arr[i] == item) { arr.splice(i, 1); break; }
            }
            hfFile.value = arr.join(",");
            div.parentNode.removeChild(div);
            var path = item.split("~")[0];
            Workflow_WorkflowAdd.ClearFile(path.substring(path.lastIndexOf("/") + 1), function (res) { });
        }
        function Save() {
            var flowto = document.getElementById("ChooseDU1_uvalue").value;
            Workflow_WorkflowAdd.Save(document.getElementById("ChooseCS1_ddlCS").value, document.getElementById("tbName").value,
                document.getElementById("tbRemark").value, hfFile.value, document.getElementById("checkflow").checked,
                flowto == "" ? "0" : flowto,
                function (res) {
                    if (res.value == "1") {
                        alert("保存成功！");
                        location.href = location.href;
                    }
                    else {
                        document.getElementById("lbError").innerHTML = "保存失败！";
                    }
                });
        }
    </script>
</body>
</html>
