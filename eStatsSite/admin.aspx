<%@ Page Language="C#" Inherits="frmAdmin" %>
<%@ Register Src="menu.ascx" TagName="menu" TagPrefix="uc1" %>
<%@ Register Src="footer.ascx" TagName="footer" TagPrefix="uc2" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>eStats Xtreme :: Administration</title>
    <script type="text/javascript" src="scripts/scripts.js"></script>
    <link href="styles/main.css" rel="stylesheet" type="text/css" />
</head>
<body id="body" runat="server">
    <form id="frmAdminArea" runat="server">
        <uc1:menu ID="Menu1" runat="server" EnableViewState="false" />
        <div id="contents">
            <div class="content-title">
                Administration</div>
            <asp:Panel ID="pnlDomains" runat="server" CssClass="panel">
                <div class="panel-title">DOMAIN LISTINGS</div>
                <table id="tblDomains" class="tabular" runat="server">
                    <tr class="header">
                        <td>Domain</td><td>Folder</td><td>E-mail</td><td>Valid Logs</td><td>Data In</td><td>Data Out</td>
                        <td>Password</td><td>Last Processed</td><td>Last Login</td><td>Enabled</td><td>Delete</td>
                    </tr>
                </table>
            </asp:Panel>
            <asp:Panel ID="pnlAdd" runat="server" CssClass="panel">
                <div class="panel-title">ADD DOMAIN</div>
                <table>
                    <tr>
                        <td>Domain:</td>
                        <td>
                            <asp:TextBox ID="txtDomain" runat="server" Width="200px"></asp:TextBox>
                            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtDomain" Display="None" ErrorMessage="Domain Required" SetFocusOnError="True"></asp:RequiredFieldValidator></td>
                    </tr>
                    <tr>
                        <td>Log Folder:</td>
                        <td>
                            <asp:TextBox ID="txtDirectory" runat="server" Width="200px"></asp:TextBox>
                            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtDirectory" Display="None" ErrorMessage="Log Folder Required" SetFocusOnError="True"></asp:RequiredFieldValidator></td>
                    </tr>
                    <tr>
                        <td>Password:</td>
                        <td>
                            <asp:TextBox ID="txtPassword" runat="server" Width="200px"></asp:TextBox>
                            <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtPassword" Display="None" ErrorMessage="Password Required" SetFocusOnError="True"></asp:RequiredFieldValidator></td>
                    </tr>
                    <tr>
                        <td>E-mail:</td>
                        <td>
                            <asp:TextBox ID="txtEmail" runat="server" Width="200px"></asp:TextBox>
                            <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txtEmail" Display="None" ErrorMessage="E-mail Required" SetFocusOnError="True"></asp:RequiredFieldValidator></td>
                    </tr>
                    <tr>
                        <td>Active:</td>
                        <td><asp:CheckBox ID="chkActive" runat="server" Checked="true" /></td>
                    </tr>
                    <tr>
                        <td></td>
                        <td><asp:Button ID="btnAdd" runat="server" Text="Add" CssClass="cbtn" Height="23px" Width="70px" OnClick="btnAdd_Click" /></td>
                    </tr>
                </table>
            </asp:Panel>
            <asp:Panel ID="pnlEdit" runat="server" CssClass="panel" Visible="false">
                <div class="panel-title">EDIT DOMAIN</div>
                <table>
                    <tr>
                        <td>Domain:</td>
                        <td>
                            <asp:TextBox ID="txtDomain_Edit" runat="server" Width="200px"></asp:TextBox>
                            <asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="txtDomain_Edit" Display="None" ErrorMessage="Domain Required" SetFocusOnError="True"></asp:RequiredFieldValidator></td>
                    </tr>
                    <tr>
                        <td>Log Folder:</td>
                        <td>
                            <asp:TextBox ID="txtDirectory_Edit" runat="server" Width="200px"></asp:TextBox>
                            <asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="txtDirectory_Edit" Display="None" ErrorMessage="Log Folder Required" SetFocusOnError="True"></asp:RequiredFieldValidator></td>
                    </tr>
                    <tr>
                        <td>Password:</td>
                        <td><asp:TextBox ID="txtPassword_Edit" runat="server" Width="200px"></asp:TextBox></td>
                    </tr>
                    <tr>
                        <td>E-mail:</td>
                        <td>
                            <asp:TextBox ID="txtEmail_Edit" runat="server" Width="200px"></asp:TextBox>
                            <asp:RequiredFieldValidator ID="RequiredFieldValidator7" runat="server" ControlToValidate="txtEmail_Edit" Display="None" ErrorMessage="E-mail Required" SetFocusOnError="True"></asp:RequiredFieldValidator></td>
                    </tr>
                    <tr>
                        <td>Active:</td>
                        <td><asp:CheckBox ID="chkActive_Edit" runat="server" /></td>
                    </tr>
                    <tr>
                        <td>Valid Logs:</td>
                        <td id="td_Logs" runat="server"></td>
                    </tr>
                    <tr>
                        <td></td>
                        <td>
                            <asp:Button ID="btnSave" runat="server" Text="Save" CssClass="cbtn" Height="23px" Width="70px" OnClick="btnSave_Click" />
                            <asp:Button ID="btnPurge" runat="server" Text="Purge" CausesValidation="False" CssClass="cbtn" Height="23px" Width="70px" OnClick="btnPurge_Click" OnClientClick="return confirm('Delete all logs of this domain?')" />
                            <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="False" CssClass="cbtn" Height="23px" Width="70px" OnClick="btnCancel_Click" />
                        </td>
                    </tr>
                </table>
            </asp:Panel>
        </div>
        <uc2:footer ID="Footer1" runat="server" EnableViewState="false" />
        <asp:ValidationSummary ID="ValidationSummary1" runat="server" ShowMessageBox="True" ShowSummary="False" />
    </form>
</body>
</html>
