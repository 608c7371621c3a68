<%@ Page Language="C#" Inherits="frmLog" %>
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
            <div id="no_logs" class="panel" runat="server">
                No logs were processed for this day.</div>
            <div id="panels" runat="server">
                <div class="panel">
                    <a name="summary"></a>
                    <div id="summary" class="panel-title" runat="server"></div>
                    <div class="panel-contents">
                        <table class="tabular">
                            <tr>
                                <td class="label">Unique Visitors:</td>
                                <td id="tdSessions_Mon" class="data" runat="server"></td>
                                <td class="label">Data (Outgoing):</td>
                                <td id="tdDataOut_Mon" class="data" runat="server"></td>
                            </tr>
                            <tr>
                                <td class="label">Entry Count:</td>
                                <td id="tdEntryCount_Mon" class="data" runat="server"></td>
                                <td class="label">Data (Incoming):</td>
                                <td id="tdDataIn_Mon" class="data" runat="server"></td>
                            </tr>
                            <tr>
                                <td class="label">Page Count:</td>
                                <td id="tdPage_Mon" class="data" runat="server"></td>
                                <td class="label">Data (Total):</td>
                                <td id="tdTotalData_Mon" class="data" runat="server"></td>
                            </tr>
                            <tr>
                                <td class="label">Error Count:</td>
                                <td id="tdError_Mon" class="data" runat="server"></td>
                                <td class="label">Log File Size:</td>
                                <td id="tdSize_Mon" class="data" runat="server"></td>
                            </tr>
                            <tr>
                                <td class="label">Search Engine Sessions:</td>
                                <td id="tdSearch_Mon" class="data" runat="server"></td>
                                <td class="label">Processing Time:</td>
                                <td id="tdTime_Mon" class="data" runat="server"></td>
                            </tr>
                            <tr>
                                <td class="label">Captured:</td>
                                <td id="tdCaptured_Mon" class="data" runat="server"></td>
                                <td class="label"></td>
                                <td class="data"></td>
                            </tr>
                        </table>
                    </div>
                </div>
                <div class="panel">
                    <a name="toppages"></a>
                    <div class="panel-title">TOP PAGES</div>
                    <div class="panel-contents">
                        <table id="tblTopPages" class="tabular" runat="server">
                            <tr class="header"><td>Page</td><td>Hits</td><td>Errors</td><td>Size</td><td>Time</td><td>Share</td></tr>
                        </table>
                    </div>
                </div>
                <div class="panel">
                    <a name="nonpages"></a>
                    <div class="panel-title">TOP NON-PAGES</div>
                    <div class="panel-contents">
                        <table id="tblTopNonPages" class="tabular" runat="server">
                            <tr class="header"><td>File</td><td>Hits</td><td>Errors</td><td>Size</td><td>Time</td><td>Share</td></tr>
                        </table>
                    </div>
                </div>
                <div class="panel">
                    <a name="errors"></a>
                    <div class="panel-title">TOP ERRORS</div>
                    <div class="panel-contents">
                        <table id="tblErrors" class="tabular" runat="server">
                            <tr class="header"><td>Page</td><td>Hits</td><td>Code</td><td>Description</td></tr>
                        </table>
                    </div>
                </div>
                <div class="panel">
                    <a name="referers"></a>
                    <div class="panel-title">TOP REFERERS</div>
                    <div class="panel-contents">
                        <table id="tblReferers" class="tabular" runat="server">
                            <tr class="header"><td>Referer</td><td>Hits</td></tr>
                        </table>
                    </div>
                </div>
                <div class="panel">
                    <a name="geo"></a>
                    <div class="panel-title">GEOGRAPHICS</div>
                    <div class="panel-contents">
                        <object type="application/x-shockwave-flash" width="500" height="250">
                            <param id="movie" name="movie" runat="server" />
                            <embed id="movie2" width="500" height="250" runat="server" />
                        </object>
                        <table id="tblCountries" class="tabular" runat="server">
                            <tr class="header"><td></td><td>Country</td><td>Visitors</td><td>Hits</td></tr>
                        </table>
                    </div>
                </div>
                <div class="panel">
                    <a name="os"></a>
                    <div class="panel-title">BROWSERS / OPERATING SYSTEMS / SEARCH ENGINES</div>
                    <div class="panel-contents">
                        <table id="tblBrowsers" class="tabular" runat="server">
                            <tr class="header"><td>Browser</td><td>Visitors</td><td>Hits</td></tr>
                        </table>
                        <table id="tblOS" class="tabular" runat="server">
                            <tr class="header"><td>Operating System</td><td>Visitors</td><td>Hits</td></tr>
                        </table>
                        <table id="tblSearchEngines" class="tabular" runat="server">
                            <tr class="header"><td>Search Engine</td><td>Visitors</td><td>Hits</td></tr>
                        </table>
                    </div>
                </div>
            </div>
        </div>
        <uc2:footer ID="Footer1" runat="server" EnableViewState="false" />
    </form>
</body>
</html>
