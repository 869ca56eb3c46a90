<%@ Control Language="C#" Inherits="Ui_Top" %>
<asp:Label ID="lblocation" runat="server" />
