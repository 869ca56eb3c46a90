<%@ Page Language="C#" Inherits="Workflow_WorkflowView" %>
<%@ Register TagPrefix="uc" TagName="Top" Src="~/Ui/Top.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>工作流</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc:Top ID="Top1" runat="server" /><br />
        名称：<asp:Label ID="lbName" runat="server" /><br />
        类别：<asp:Label ID="lbTName" runat="server" /><br />
        创建人：<asp:Label ID="lbUName" runat="server" /><br />
        时间：<asp:Label ID="lbRTime" runat="server" /><br />
        <asp:Image ID="imgRstate" runat="server" /><br />
        内容：<asp:Literal ID="ltRemark" runat="server" /><br />
        <div id="div_Attachment" runat="server" visible="false">附件：<asp:Label ID="lbAttachment" runat="server" /></div>
        <div id="divReview" runat="server" visible="false">审核人：
            <asp:Repeater ID="Repeater1" runat="server">
                <ItemTemplate><%# Eval("UserName") %> </ItemTemplate>
            </asp:Repeater>
        </div>
    </form>
</body>
</html>
