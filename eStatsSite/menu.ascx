<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="menu.ascx.cs" Inherits="ucMenu" %>
<div class="menu">
    <div class="title">MENU</div>
    <asp:HyperLink ID="lnkOrder" runat="server" Text="Purchase Licence" NavigateUrl="javascript:frmAdminArea.action='http://www.vendor.example/order.asp';frmAdminArea.submit()" />
    <div id="menu" runat="server">
    </div>
</div>
<asp:HiddenField ID="clientid" runat="server" />
<asp:HiddenField ID="resultcode" runat="server" />
