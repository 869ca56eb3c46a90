<%@ Control Language="C#" Inherits="Ui_ChooseDatetime" %>
<asp:TextBox ID="tbDate" runat="server" />
