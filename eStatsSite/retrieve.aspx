<%@ Page Language="C#" AutoEventWireup="true" CodeFile="retrieve.aspx.cs" Inherits="frmRetrieve" %>

<html>
<head runat="server"><title>cyneVio Xtreme :: Retrieve Password</title><link href="styles/style.css" rel="stylesheet" type="text/css" /></head>
<body>
    <form id="PasswordForm" runat="server">
        <table>
            <tr>
                <td>
                    <div>
                        <table>
                            <tr>
                                <td>
                                    <asp:Label ID="success" runat="server" Visible="false">Password Sent.</asp:Label>
                                    <table border="0">
                                        <tr id="row1" runat="server" valign="middle">
                                            <td valign="top" class="ME_StandardText">
                                                <b>Domain:</b></td>
                                            <td>
                                                <asp:TextBox ID="txtUsername" runat="server" CssClass="ME_Input" Width="140px" CausesValidation="true"></asp:TextBox>
                                            </td>
                                        </tr>
                                        <tr id="row2" runat="server">
                                            <td valign="top" class="ME_StandardText">
                                            </td>
                                            <td style="padding-top: 10px">
                                                <asp:Button ID="btnRetrieve" runat="server" Text="Retrieve Password" CssClass="cbtn" Height="20px" Width="100px" OnClick="btnRetrieve_Click" />
                                            </td>
                                        </tr>
                                    </table>
                                </td>
                            </tr>
                        </table>
                        <table id="tblLinks" runat="server" style="width: 100%; border-collapse: collapse; margin-top: 25px">
                            <tr>
                                <td>
                                    <asp:CustomValidator ID="domainValidator" runat="server" style="margin-left: 10px" ControlToValidate="txtUsername" Display="Dynamic" ErrorMessage="Invalid Domain" SetFocusOnError="true" OnServerValidate="domainValidator_ServerValidate"></asp:CustomValidator>
                                </td>
                                <td align="right">
                                    <asp:HyperLink ID="lnkLogin" runat="server" Style="margin-right: 10px; float: right" NavigateUrl="login.aspx">Back to Login</asp:HyperLink>
                                </td>
                            </tr>
                        </table>
                    </div>
                </td>
            </tr>
        </table>
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtUsername" Display="None" ErrorMessage="Domain Required" SetFocusOnError="true"></asp:RequiredFieldValidator>&nbsp;
        <asp:ValidationSummary ID="ValidationSummary1" runat="server" ShowMessageBox="true" ShowSummary="false" />
    </form>
</body>
</html>
