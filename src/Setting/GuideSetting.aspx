<%@ Page Language="C#" Inherits="Setting_GuideSetting" %>
<html>
<head><title>向导设置</title></head>
<body>
向导设置
</body>
</html>
