<%@ Control Language="C#" Inherits="Ui_ChooseDept" %>
<asp:DropDownList ID="ddlDept" runat="server" />
