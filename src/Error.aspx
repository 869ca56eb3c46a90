<%@ Page Language="C#" Inherits="Error" %>
<html><head><title>错误</title></head><body>操作出错，请返回重试。</body></html>
