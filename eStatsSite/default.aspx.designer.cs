// The controls of default.aspx that frmDefault's code uses, as the page class ASP.default_aspx
// builds them.
public partial class frmDefault
{
    protected System.Web.UI.HtmlControls.HtmlTitle title;
    protected global::ASP.menu_ascx Menu1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl lblDomainName;
    protected System.Web.UI.HtmlControls.HtmlGenericControl lblViews_Sessions;
    protected System.Web.UI.HtmlControls.HtmlTable tblGraph;
    protected System.Web.UI.HtmlControls.HtmlGenericControl lblViews_Pages;
    protected System.Web.UI.HtmlControls.HtmlTable tblGraph2;
    protected System.Web.UI.HtmlControls.HtmlGenericControl lblViews_Bandwith;
    protected System.Web.UI.HtmlControls.HtmlTable tblBandwidth;
    protected System.Web.UI.HtmlControls.HtmlGenericControl lblSummary_Month;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdNoLogs_Mon;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdDataOut_Mon;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdEntryCount_Mon;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdDataIn_Mon;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdError_Mon;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdTotal_Mon;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdPage_Mon;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdTime_Mon;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdSessions_Mon;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdSize_Mon;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdSearch_Mon;
    protected System.Web.UI.HtmlControls.HtmlTable tblYear;
    protected System.Web.UI.HtmlControls.HtmlGenericControl lblViews_Year;
    protected System.Web.UI.HtmlControls.HtmlTable tblMonth;
    protected System.Web.UI.HtmlControls.HtmlGenericControl lblSummary_Year;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdNoLogs_Yr;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdDataOut_Yr;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdEntryCount_Yr;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdDataIn_Yr;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdError_Yr;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdTotal_Yr;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdPage_Yr;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdTime_Yr;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdSessions_Yr;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdSize_Yr;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdSearch_Yr;
    protected global::ASP.footer_ascx Footer1;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
}
