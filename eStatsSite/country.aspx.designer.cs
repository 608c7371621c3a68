// The controls of country.aspx that frmCountry's code uses, typed as its markup makes them.
public partial class frmCountry
{
    protected global::System.Web.UI.HtmlControls.HtmlTitle title;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblDomainName;
    protected global::System.Web.UI.HtmlControls.HtmlTable tblCountries2;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl countryPanel;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl country;
    protected global::System.Web.UI.HtmlControls.HtmlTable tblCountry;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl notice;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl paging;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton btnPrevious;
    protected global::System.Web.UI.WebControls.Label lblStatus;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton btnNext;
}
