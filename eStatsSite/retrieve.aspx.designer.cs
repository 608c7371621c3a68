// The controls of retrieve.aspx that frmRetrieve's code uses, typed as its markup makes them.
public partial class frmRetrieve
{
    protected global::System.Web.UI.WebControls.Label success;
    protected global::System.Web.UI.HtmlControls.HtmlTableRow row1;
    protected global::System.Web.UI.WebControls.TextBox txtUsername;
    protected global::System.Web.UI.HtmlControls.HtmlTableRow row2;
    protected global::System.Web.UI.HtmlControls.HtmlTable tblLinks;
}
