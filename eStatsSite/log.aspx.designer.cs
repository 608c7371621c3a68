// The controls of log.aspx that frmLog's code uses, typed as its markup makes them.
public partial class frmLog
{
    protected global::System.Web.UI.HtmlControls.HtmlTitle title;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblDomainName;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl summary;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl no_logs;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl panels;
    protected global::System.Web.UI.HtmlControls.HtmlTableCell tdDataIn_Mon;
    protected global::System.Web.UI.HtmlControls.HtmlTableCell tdDataOut_Mon;
    protected global::System.Web.UI.HtmlControls.HtmlTableCell tdTotalData_Mon;
    protected global::System.Web.UI.HtmlControls.HtmlTableCell tdEntryCount_Mon;
    protected global::System.Web.UI.HtmlControls.HtmlTableCell tdError_Mon;
    protected global::System.Web.UI.HtmlControls.HtmlTableCell tdPage_Mon;
    protected global::System.Web.UI.HtmlControls.HtmlTableCell tdSearch_Mon;
    protected global::System.Web.UI.HtmlControls.HtmlTableCell tdSessions_Mon;
    protected global::System.Web.UI.HtmlControls.HtmlTableCell tdSize_Mon;
    protected global::System.Web.UI.HtmlControls.HtmlTableCell tdCaptured_Mon;
    protected global::System.Web.UI.HtmlControls.HtmlTableCell tdTime_Mon;
    protected global::System.Web.UI.HtmlControls.HtmlTable tblTopPages;
    protected global::System.Web.UI.HtmlControls.HtmlTable tblTopNonPages;
    protected global::System.Web.UI.HtmlControls.HtmlTable tblErrors;
    protected global::System.Web.UI.HtmlControls.HtmlTable tblReferers;
    protected global::System.Web.UI.HtmlControls.HtmlTable tblCountries;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl movie;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl movie2;
    protected global::System.Web.UI.HtmlControls.HtmlTable tblOS;
    protected global::System.Web.UI.HtmlControls.HtmlTable tblBrowsers;
    protected global::System.Web.UI.HtmlControls.HtmlTable tblSearchEngines;
}
