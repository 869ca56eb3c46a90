<%@ Control Language="C#" Inherits="Ui_ChooseDate" %>
<asp:TextBox ID="tbDate" runat="server" />
