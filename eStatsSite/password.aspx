<%@ Page Language="C#" Inherits="frmPassword" %>
<%@ Register Src="menu.ascx" TagName="menu" TagPrefix="uc1" %>
<%@ Register Src="footer.ascx" TagName="footer" TagPrefix="uc2" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title id="title" runat="server">eStats Xtreme :: domain.example</title>
    <script type="text/javascript" src="scripts/scripts.js"></script>
    <link href="styles/main.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <form id="form1" runat="server">
        <uc1:menu ID="Menu1" runat="server" EnableViewState="false" />
        <div id="contents">
            <div id="lblDomainName" class="content-title" runat="server">
                domain.example</div>
            <div>
                <div>
                    <table>
                        <tr>
                            <td>
                                Current Password:
                            </td>
                            <td>
                                <asp:TextBox ID="txtCurrent" runat="server" MaxLength="16" TextMode="Password" Width="100px"></asp:TextBox>
                                <asp:CustomValidator ID="passwordValidator" runat="server" ControlToValidate="txtCurrent" Display="Dynamic" ErrorMessage="Invalid Password" SetFocusOnError="True" OnServerValidate="passwordValidator_ServerValidate"></asp:CustomValidator></td>
                        </tr>
                        <tr>
                            <td>
                                New Password:
                            </td>
                            <td>
                                <asp:TextBox ID="txtNew" runat="server" MaxLength="16" TextMode="Password" Width="100px"></asp:TextBox>
                                <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtNew" Display="None" ErrorMessage="New Password Required" SetFocusOnError="True"></asp:RequiredFieldValidator></td>
                        </tr>
                        <tr>
                            <td>
                                Confirm New Password:
                            </td>
                            <td>
                                <asp:TextBox ID="txtConfirm" runat="server" MaxLength="16" Width="100px" TextMode="Password"></asp:TextBox>
                                <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtConfirm" Display="None" ErrorMessage="Confirm New Password Required" SetFocusOnError="True"></asp:RequiredFieldValidator>
                                <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToCompare="txtConfirm" ControlToValidate="txtNew" Display="None" ErrorMessage="New Passwords do not match" SetFocusOnError="True"></asp:CompareValidator></td>
                        </tr>
                        <tr>
                            <td>
                                &nbsp;<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtCurrent" Display="None" ErrorMessage="Current Password Required" SetFocusOnError="True"></asp:RequiredFieldValidator></td>
                            <td>
                                <asp:Button ID="btnSave" runat="server" Text="Save" CssClass="cbtn" Height="23px" Width="70px" OnClick="btnSave_Click" />
                                <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="False" CssClass="cbtn" Height="23px" Width="70px" OnClick="btnCancel_Click" />
                            </td>
                        </tr>
                    </table>
                </div>
            </div>
        </div>
        <uc2:footer ID="Footer1" runat="server" EnableViewState="false" />
        <asp:ValidationSummary ID="ValidationSummary1" runat="server" ShowMessageBox="True" ShowSummary="False" />
    </form>
</body>
</html>
