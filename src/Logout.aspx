<%@ Page Language="C#" Inherits="Logout" %>
<html><body><form id="form1" runat="server"></form></body></html>
