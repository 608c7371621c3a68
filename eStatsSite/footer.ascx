<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="footer.ascx.cs" Inherits="footer" %>
<div id="footer">
    <img src="images/logo_small.gif" alt="eStats Xtreme" /> &copy; 2006-2007 Example Software Co.<br /><asp:Label ID="lblLicence" runat="server" />
    <a href="http://www.vendor.example">www.vendor.example</a>
</div>
