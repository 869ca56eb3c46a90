<%@ Page Language="C#" Inherits="Meeting_MeetingEdit" %>
<%@ Register TagPrefix="uc" TagName="ChooseDatetime" Src="~/Ui/ChooseDatetime.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>会议申请</title>
</head>
<body>
    <form id="form1" runat="server">
        会议名称：<asp:TextBox ID="tbName" runat="server" /><br />
        与会人员：<input type="checkbox" id="cbAll" onclick="SelectAll(this.checked);" />全选
        <asp:CheckBoxList ID="cbInvolved" runat="server" DataTextField="Name" DataValueField="ID" RepeatDirection="Horizontal" /><br />
        开始时间：<uc:ChooseDatetime ID="ChooseDatetime1" runat="server" /><br />
        会议地点：<asp:TextBox ID="tbPlace" runat="server" /><br />
        会议时长：<asp:TextBox ID="tbTimeL" runat="server" /><br />
        会议内容：<textarea id="content1" runat="server" rows="8" cols="60"></textarea><br />
        附件：<iframe src="../Ui/FileUpload.aspx" height="40" width="400" frameborder="0"></iframe>
        <div id="div_filelist" runat="server"></div>
        <asp:HiddenField ID="hfFile" runat="server" />
        <span id="lbError"></span><br />
        <input type="button" value="保存" onclick="Save();" />
    </form>
    <script type="text/javascript">
        var id = "<%=id%>";
        var hfFile = document.getElementById("hfFile");
        // 参会人：ssql 属性依次是各复选框的值
        function GetInvolved() {
            var vals = document.getElementById("cbInvolved").getAttribute("ssql").split(",");
            var arr = [];
            for (var i = 0; i < vals.length; i++) {
                var cb = document.getElementById("cbInvolved_" + i);
                if (cb && cb.checked) arr.push(vals[i]);
            }
            return arr.join(",");
        }
        function SelectAll(checked) {
            var vals = document.getElementById("cbInvolved").getAttribute("ssql").split(",");
            for (var i = 0; i < vals.length; i++) {
                var cb = document.getElementById("cbInvolved_" + i);
                if (cb) cb.checked = checked;
            }
        }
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
            btn.onclick = function (e) { deleteObj(btn, item, e); };
            div.appendChild(a);
            div.appendChild(btn);
            document.getElementById("div_filelist").appendChild(div);
        }
        // 删除附件：删文件并保存附件列表
        function deleteObj(obj, item, e) {
            var arr = hfFile.value.split(",");
            for (var i = 0; i < arr.length; i++) {
                if (arr[i] == item) { arr.splice(i, 1); break; }
            }
            hfFile.value = arr.join(",");
            obj.parentNode.parentNode.removeChild(obj.parentNode);
            var path = item.split("~")[0];
            Meeting_MeetingEdit.ClearFile(id, path.substring(path.lastIndexOf("/") + 1), function (res) {
                Meeting_MeetingEdit.SaveFile(id, hfFile.value, function (res) { });
            });
        }
        function Save() {
            Meeting_MeetingEdit.Save(id, document.getElementById("tbName").value, GetInvolved(),
                document.getElementById("ChooseDatetime1_tbDate").value, document.getElementById("tbPlace").value,
                document.getElementById("tbTimeL").value, document.getElementById("content1").value, hfFile.value,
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
