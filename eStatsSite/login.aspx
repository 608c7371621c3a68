<%@ reference control="~/footer.ascx" %>
<%@ Page Language="C#" AutoEventWireup="true" CodeFile="login.aspx.cs" Inherits="frmLogin"
    Debug="true" EnableSessionState="True" EnableViewState="True" %>
<%@ Register Src="footer.ascx" TagName="footer" TagPrefix="uc1" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.Data.OleDb" %>
<%@ Import Namespace="System.Data.SqlClient" %>

<html>
<head id="head" runat="server">
    <title>eStats Xtreme :: Login</title>
    <link href="styles/style.css" rel="stylesheet" type="text/css" />
</head>
<body id="body" runat="server">
    <form id="frmStatsLogin" runat="server">
        <table border="0" cellpadding="0" cellspacing="0" width="100%">
            <tr>
                <td align="center" valign="middle">
        <table border="0" cellpadding="0" cellspacing="0">
            <tr>
                <td align="center" valign="middle">
        <div id="illegal" runat="server" style="text-align: center; vertical-align: middle;
            width: 370px; height: 250px; padding-left: 20px; padding-right: 20px">
            eStats Xtreme has detected illegal use of the license.
            <br />
            Please have your domain name administrator contact
            <br />
            <a href="mailto:sales@vendor.example">sales@vendor.example</a> . Thank you.
        </div>
        <div id="deactivated" runat="server" style="text-align: center; vertical-align: middle;
            width: 370px; height: 250px; padding-left: 20px; padding-right: 20px">
            The eStats Xtreme license for the domain has expired. Please have your domain name administrator renew it.
        </div>
        <div id="unlicensed" runat="server" style="text-align: center; vertical-align: middle;
            width: 370px; height: 250px; padding-left: 20px; padding-right: 20px">
            eStats Xtreme has detected that your subscription to eStats Xtreme service has expired. Please renew your license
            to begin using the service again. Please contact <a href="mailto:support@vendor.example">
                support@vendor.example</a> for assistance
            <br>
            <br>
            Thank you.
        </div>
        <div id="loginContents" runat="server" style="text-align: center; vertical-align: middle;
            width: 370px; height: 250px;">
                <h4 align="center">
                    eStats Xtreme administration
                </h4>
                <table border="0" cellpadding="0" cellspacing="0">
                    <tr>
                        <td>
                            &nbsp;
                        </td>
                    </tr>
                </table>
                <table border="0" cellpadding="1" cellspacing="0" width="320">
                    <tr class="ME_Dark">
                        <td width="140">
                            &nbsp;Domain label:
                        </td>
                        <td>
                            &nbsp;<asp:TextBox ID="txtUsername" CssClass="ME_Input" Width="140px" runat="server"></asp:TextBox>
                        </td>
                    </tr>
                    <tr class="ME_Dark">
                        <td width="140">
                            &nbsp;Password:
                        </td>
                        <td>
                            &nbsp;<asp:TextBox ID="txtPassword" CssClass="ME_Input" TextMode="Password" Width="140px"
                                runat="server"></asp:TextBox>
                        </td>
                    </tr>
                </table>
                <table border="0" cellpadding="1" cellspacing="0" width="320">
                    <tr>
                        <td align="left">
                            <asp:Button ID="btnLogin" CssClass="cbtn" Height="20px" Width="50px" Text="Log In"
                                runat="server" OnClick="btnLogin_Click"></asp:Button>
                            <asp:Label ID="lblExpired" Style="margin-left: 10px" runat="server"></asp:Label>
                            <asp:CustomValidator ID="PasswordValidator" Style="margin-left: 10px" ControlToValidate="txtPassword"
                                Display="Dynamic" SetFocusOnError="true" ErrorMessage="Invalid Domain or Password"
                                OnServerValidate="PasswordValidator_ServerValidate" runat="server" />
                        </td>
                        <td align="right">
                            <asp:HyperLink ID="lnkForgotPassword" Style="margin-right: 10px" NavigateUrl="retrieve.aspx"
                                runat="server">Forgot Password?</asp:HyperLink>
                        </td>
                    </tr>
                </table>
        </div>
                </td>
            </tr>
        </table>

        <uc1:footer ID="Footer1" runat="server" />

                </td>
            </tr>
        </table>
        <asp:HiddenField ID="domainname" runat="server" />
        <asp:HiddenField ID="fulldomainname" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtUsername"
            Display="None" ErrorMessage="Domain Required" SetFocusOnError="true"></asp:RequiredFieldValidator><asp:RequiredFieldValidator
                ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtPassword" Display="None"
                ErrorMessage="Password Required" SetFocusOnError="true"></asp:RequiredFieldValidator>&nbsp;
        <asp:ValidationSummary ID="ValidationSummary1" runat="server" ShowMessageBox="True"
            ShowSummary="False" />
    </form>
</body>
</html>
