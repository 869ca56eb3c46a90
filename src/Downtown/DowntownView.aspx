<%@ Page Language="C#" Inherits="Downtown_DowntownView" %>
<%@ Register TagPrefix="uc" TagName="Top" Src="~/Ui/Top.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>公众交流 - 查看</title>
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
    </form>
</body>
</html>
