<%@ Page Language="C#" Inherits="Meeting_MeetingView" %>
<%@ Register TagPrefix="uc" TagName="Top" Src="~/Ui/Top.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>会议申请</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc:Top ID="Top1" runat="server" /><br />
        会议名称：<asp:Label ID="lbName" runat="server" /><br />
        申请人：<asp:Label ID="lbUName" runat="server" /><br />
        开始时间：<asp:Label ID="lbSTime" runat="server" /><br />
        会议地点：<asp:Label ID="lbPlace" runat="server" /><br />
        会议时长：<asp:Label ID="lbTimeL" runat="server" /><br />
        与会人员：<asp:Label ID="lbInvolved" runat="server" /><br />
        会议内容：<asp:Literal ID="ltRemark" runat="server" /><br />
        <div id="div_Attachment" runat="server" visible="false">附件：<asp:Label ID="lbAttachment" runat="server" /></div>
    </form>
</body>
</html>
