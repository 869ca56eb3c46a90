<%@ Control Language="C#" Inherits="Ui_ChooseRole" %>
<asp:DropDownList ID="ddlRole" runat="server" DataTextField="RoleName" DataValueField="RoleID" />
