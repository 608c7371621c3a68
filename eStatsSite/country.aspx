<%@ Page Language="C#" Inherits="frmCountry" %>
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
            <div class="panel">
                <div class="panel-title">VISITORS BY COUNTRY</div>
                <div class="panel-contents">
                    <table id="tblCountries2" class="tabular" runat="server">
                        <tr class="header"><td>Rank</td><td></td><td>Country</td><td>Hits</td><td>Data In</td><td>Data Out</td><td>Visitors</td><td>Share</td></tr>
                    </table>
                </div>
            </div>
            <div id="countryPanel" class="panel" visible="false" runat="server">
                <a name="con"></a>
                <div id="country" class="panel-title" runat="server"></div>
                <div class="panel-contents">
                    <div id="notice" runat="server">Fifty visitors are shown a page.</div>
                    <table id="tblCountry" class="tabular" runat="server">
                    </table>
                    <div id="paging" runat="server">
                        <input type="button" id="btnPrevious" value="Previous" class="cbtn" runat="server" />
                        <asp:Label ID="lblStatus" runat="server"></asp:Label>
                        <input type="button" id="btnNext" value="Next" class="cbtn" runat="server" />
                    </div>
                </div>
            </div>
        </div>
        <uc2:footer ID="Footer1" runat="server" EnableViewState="false" />
    </form>
</body>
</html>
