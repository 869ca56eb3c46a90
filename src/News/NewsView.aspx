<%@ Page Language="C#" Inherits="News_NewsView" %>
<%@ Register TagPrefix="uc" TagName="Top" Src="~/Ui/Top.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>新闻 - 查看</title>
    <script type="text/javascript">
        var nid = '<%= HttpUtility.JavaScriptStringEncode(Request.QueryString["id"]) %>';
        function getNote() {
            News_NewsView.GetNote(nid, function (res) {
                var div = document.getElementById('div_Note');
                div.innerHTML = '';
                var rows = res.value || [];
                for (var i = 0; i < rows.length; i++) {
                    var p = document.createElement('div');
                    var who = String(rows[i].IfHide) == 'True' ? '匿名' : (rows[i].RealName || '');
                    p.appendChild(document.createTextNode(who + '：' + (rows[i].Remark || '')));
                    div.appendChild(p);
                }
            });
        }
        function doNote() {
            var ifhide = document.getElementById('ckHide').checked ? 'True' : 'False';
            News_NewsView.DoNote(nid, document.getElementById('tbReview').value, ifhide, function (res) {
                if (res.error) { alert(res.error); return; }
                document.getElementById('tbReview').value = '';
                getNote();
            });
        }
        window.onload = getNote;
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <uc:Top ID="Top1" runat="server" />
        <h3><asp:Label ID="lbName" runat="server" /></h3>
        类别：<asp:Label ID="lbTName" runat="server" />
        点击：<asp:Label ID="lbClickRate" runat="server" />
        发布人：<asp:Label ID="lbUName" runat="server" />
        时间：<asp:Label ID="lbRTime" runat="server" />
        <div><asp:Literal ID="ltRemark" runat="server" /></div>
        <div id="div_Attachment" runat="server" visible="false">
            附件：<asp:Label ID="lbAttachment" runat="server" />
        </div>
        <div id="div_Note" runat="server"></div>
        <asp:TextBox ID="tbReview" runat="server" TextMode="MultiLine" />
        <asp:CheckBox ID="ckHide" runat="server" Text="匿名" />
        <input type="button" value="评论" onclick="doNote()" />
    </form>
</body>
</html>
