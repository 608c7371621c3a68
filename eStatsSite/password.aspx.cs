/*
 * Lets a logged-in domain user change their [domain] password. On every request, postbacks
 * included, it redirects the admin account away, then opens the shared conn and comm fields and
 * uses the user name, which holds the numeric domain id, to show the domain name. On save, the
 * validator first compares the entered current password with the stored one. btnSave_Click then
 * writes the new password using a fresh command and connection and returns to default.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public class frmPassword : System.Web.UI.Page
{
    protected HtmlTitle title;
    protected ASP.menu_ascx Menu1;
    protected HtmlGenericControl lblDomainName;
    protected TextBox txtCurrent;
    protected CustomValidator passwordValidator;
    protected TextBox txtNew;
    protected RequiredFieldValidator RequiredFieldValidator2;
    protected TextBox txtConfirm;
    protected RequiredFieldValidator RequiredFieldValidator3;
    protected CompareValidator CompareValidator1;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected Button btnSave;
    protected Button btnCancel;
    protected ASP.footer_ascx Footer1;
    protected ValidationSummary ValidationSummary1;
    protected HtmlForm form1;
    /// <summary>
    /// Shared between Page_Load and DisplayDomainName; Page_Load opens and closes this connection
    /// around that call.
    /// </summary>
    protected OleDbConnection conn;
    protected OleDbCommand comm;
    private int domain_id;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (this.Page.User.Identity.Name == "admin")
        {
            // Ending the response here keeps the non-numeric admin name from reaching the
            // int.Parse calls below.
            Response.Redirect("admin.aspx", true);
        }

        txtCurrent.Focus();

        conn = new OleDbConnection();
        conn.ConnectionString = Database.ConnectionString();
        comm = new OleDbCommand();
        comm.Connection = conn;

        try
        {
            conn.Open();

            DisplayDomainName(int.Parse(this.Page.User.Identity.Name));
        }
        catch (Exception ex)
        {
            Response.Write("Error: " + ex.Message);
        }
        finally
        {
            conn.Close();
        }

    }

    /// <summary>
    /// Expects conn to be open already. If the query fails or finds no row, the error is written
    /// out and the label and title fall back to an empty name.
    /// </summary>
    private void DisplayDomainName(int domain_id)
    {
        comm.CommandText = "SELECT name FROM [domain] WHERE id=" + domain_id.ToString();

        string domain_name = "";

        try
        {
            domain_name = comm.ExecuteScalar().ToString();
        }
        catch (Exception ex)
        {
            Response.Write(ex.ToString());
        }

        lblDomainName.InnerHtml = domain_name.Trim().ToUpper();
        title.Text = "eStats Xtreme :: " + domain_name.Trim().ToUpper();
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("default.aspx", false);
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        if (Page.IsValid)
        {
            domain_id = int.Parse(this.Page.User.Identity.Name);

            // Builds a new command on its own connection, because the Page_Load connection was
            // already closed by this point.
            comm = new OleDbCommand();
            comm.Connection = new OleDbConnection(Database.ConnectionString());

            comm.CommandText = "UPDATE [domain] SET [password]=? WHERE id=" + domain_id.ToString();
            comm.Parameters.AddWithValue("@password", txtNew.Text);

            try
            {
                comm.Connection.Open();
                comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Response.Write(comm.CommandText + "<br>");
                Response.Write("Error: " + ex.Message);
                // Returns before the redirect so the written command and error stay visible.
                return;
            }
            finally
            {
                comm.Connection.Close();
            }

            Response.Redirect("default.aspx", false);
        }
    }

    /// <summary>
    /// Reads the stored password for the cookie's domain id and accepts only an exact,
    /// case-sensitive match with the entered value. If the read fails, current_pwd stays empty.
    /// </summary>
    protected void passwordValidator_ServerValidate(object source, ServerValidateEventArgs args)
    {
        domain_id = int.Parse(this.Page.User.Identity.Name);

        OleDbCommand comm = new OleDbCommand();
        comm.Connection = new OleDbConnection(Database.ConnectionString());

        comm.CommandText = "SELECT password FROM [domain] WHERE id=" + domain_id.ToString();

        string current_pwd = "";

        try
        {
            comm.Connection.Open();
            current_pwd = comm.ExecuteScalar().ToString();
        }
        catch (Exception ex)
        {
            Response.Write("Error: " + ex.Message);
        }
        finally
        {
            comm.Connection.Close();
        }

        if (current_pwd == args.Value)
        {
            args.IsValid = true;
        }
        else
        {
            args.IsValid = false;
        }
    }
}
