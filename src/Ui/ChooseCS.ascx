<%@ Control Language="C#" Inherits="Ui_ChooseCS" %>
<asp:DropDownList ID="ddlCS" runat="server" DataTextField="CompanyName" DataValueField="CompanyID" />
