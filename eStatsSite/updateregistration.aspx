<%@ Page Language="C#" AutoEventWireup="true" CodeFile="updateregistration.aspx.cs" Inherits="updateregistration" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">

<html xmlns="http://www.w3.org/1999/xhtml" >
<head runat="server">
    <title>Untitled Page</title>
</head>
<body id="body" runat="server">
    <form id="frmUpdate" runat="server">
    <div>
        
    </div>
    </form>
</body>
</html>
