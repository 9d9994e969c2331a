<%@ Page Language="C#" AutoEventWireup="true" Inherits="Assessment_PrintPreview" %>

<!DOCTYPE html>
<html>
<head>
    <title>Print Preview</title>
</head>
<body>
    <span id="spTitle" runat="server"></span>
    <div id="PrintAreaDiv" runat="server"></div>
</body>
</html>
