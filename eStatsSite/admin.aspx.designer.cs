// The controls of admin.aspx that frmAdmin's code uses, typed as its markup makes them.
public partial class frmAdmin
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl body;
    protected global::System.Web.UI.WebControls.Panel pnlDomains;
    protected global::System.Web.UI.HtmlControls.HtmlTable tblDomains;
    protected global::System.Web.UI.WebControls.Panel pnlAdd;
    protected global::System.Web.UI.WebControls.TextBox txtDomain;
    protected global::System.Web.UI.WebControls.TextBox txtDirectory;
    protected global::System.Web.UI.WebControls.TextBox txtPassword;
    protected global::System.Web.UI.WebControls.TextBox txtEmail;
    protected global::System.Web.UI.WebControls.CheckBox chkActive;
    protected global::System.Web.UI.WebControls.Panel pnlEdit;
    protected global::System.Web.UI.WebControls.TextBox txtDomain_Edit;
    protected global::System.Web.UI.WebControls.TextBox txtDirectory_Edit;
    protected global::System.Web.UI.WebControls.TextBox txtPassword_Edit;
    protected global::System.Web.UI.WebControls.TextBox txtEmail_Edit;
    protected global::System.Web.UI.WebControls.CheckBox chkActive_Edit;
    protected global::System.Web.UI.HtmlControls.HtmlTableCell td_Logs;
}
