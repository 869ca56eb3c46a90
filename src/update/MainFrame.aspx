<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head><title>Program</title></head>
<frameset rows="150,*">
    <frame name="top" src="../Tool.aspx" />
    <frame name="main" src="../Platform/FirstShow.aspx" />
</frameset>
</html>
