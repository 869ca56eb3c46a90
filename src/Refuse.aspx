<%@ Page Language="C#" Inherits="Refuse" %>
<html><head><title>无权限</title></head><body>您没有访问此页面的权限。</body></html>
