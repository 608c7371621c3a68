/*
 * Handles the login page. On first load it checks a client setting and a remote Check service to
 * decide which panel the page shows. On submit it authenticates either the built-in admin account,
 * against an app setting, or a domain account, against the [domain] table. Authentication happens
 * inside the password validator's server event, which records the matched domain id in domain_id.
 * btnLogin_Click runs after validation and uses that field to issue the forms cookie and stamp
 * last_logged_in, sending admin to admin.aspx and domain users to default.aspx.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public class frmLogin : System.Web.UI.Page
{
    protected HtmlGenericControl illegal;
    protected HtmlGenericControl deactivated;
    protected HtmlGenericControl unlicensed;
    protected TextBox txtUsername;
    protected TextBox txtPassword;
    protected Button btnLogin;
    protected Label lblExpired;
    protected CustomValidator PasswordValidator;
    protected HyperLink lnkForgotPassword;
    protected HtmlGenericControl loginContents;
    protected ASP.footer_ascx Footer1;
    protected HiddenField domainname;
    protected HiddenField fulldomainname;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected RequiredFieldValidator RequiredFieldValidator2;
    protected ValidationSummary ValidationSummary1;
    protected HtmlForm frmStatsLogin;
    protected HtmlGenericControl body;

    /// <summary>
    /// Filled by AuthenticateUser during validation and read by btnLogin_Click in the same request.
    /// It stays empty for admin logins, and it starts empty on every request because page fields
    /// are not kept between postbacks.
    /// </summary>
    string domain_id = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            int result = Functions.ClientID;

            // When ClientID is 0, the page records where it is hosted and has the browser
            // auto-submit the form to an external registration page on load.
            if (result==0)
            {
                string Currenturl = Request.Url.AbsoluteUri;
             
                string[] arr;
                arr = Currenturl.Split("/".ToCharArray());

                Currenturl = Currenturl.Replace(arr[arr.Length-1],"");
                 

                domainname.Value = Request.Url.Authority;
                fulldomainname.Value = Currenturl;

                body.Attributes.Add("onload", "frmStatsLogin.action='http://www.register.example/register.asp';frmStatsLogin.submit()");
            }

            AppSettingsReader rdr = new AppSettingsReader();
            string host = ((string)rdr.GetValue("host", typeof(string))).Trim();

            // The value is trimmed first, so a host setting made only of spaces also hides the
            // forgot-password link.
            if (host.Length == 0)
            {
                lnkForgotPassword.Visible = false;
            }

            txtUsername.Focus();

            // Runs on the ClientID 0 path too, so the panel choice below is still made before the
            // auto-submit.
            ValidateDomain();

            
        }
    }

    /// <summary>
    /// Asks the remote Check service for a status code for this host and client id, then shows one
    /// panel. Code 4 keeps the form but labels it admin-only, 3 shows unlicensed, 5 shows illegal,
    /// 6 shows deactivated, and any other code shows the normal form.
    /// </summary>
    private void ValidateDomain()
    {
        try
        {
            www.estats.com.au.Check check = new www.estats.com.au.Check();
            int Validresult = check.GetResult(Request.Url.Authority, Functions.ClientID);

            if (Validresult == 4)
            {
                lblExpired.Text = "Login Restricted To Admin Only";
                lnkForgotPassword.Visible = false;
                unlicensed.Visible = false;
                loginContents.Visible = true;
                illegal.Visible = false;
                deactivated.Visible = false;
            }
            else if (Validresult == 3)
            {
                lnkForgotPassword.Visible = false;
                unlicensed.Visible = true;
                loginContents.Visible = false;
                illegal.Visible = false;
                deactivated.Visible = false;
            }
            else if (Validresult == 5)
            {
                loginContents.Visible = false;
                illegal.Visible = true;
                deactivated.Visible = false;
                lnkForgotPassword.Visible = false;
                unlicensed.Visible = false;
            }
            else if (Validresult == 6)
            {
                // Writes the code and an asterisk, "6*", into the response ahead of the page
                // markup.
                Response.Write(Validresult.ToString() + "*");
                loginContents.Visible = false;
                illegal.Visible = false;
                unlicensed.Visible = false;
                deactivated.Visible = true;
                lnkForgotPassword.Visible = false;
            }
            else
            {
                loginContents.Visible = true;
                illegal.Visible = false;
                deactivated.Visible = false;
                unlicensed.Visible = false;
            }
        }
        catch (System.Net.WebException)
        {
            loginContents.Visible = true;
            illegal.Visible = false;
            deactivated.Visible = false;
            unlicensed.Visible = false;
        }
        catch (Exception)
        {
            loginContents.Visible = true;
            illegal.Visible = false;
            deactivated.Visible = false;
            unlicensed.Visible = false;
        }
    }

    /// <summary>
    /// Runs after the validators, so a true Page.IsValid means PasswordValidator_ServerValidate
    /// accepted the credentials. For a domain user, that same validation set domain_id, which
    /// becomes the cookie name and the id passed to UpdateLogin. Redirecting with false lets the
    /// request finish instead of aborting it.
    /// </summary>
    protected void btnLogin_Click(object sender, EventArgs e)
    {
        if (Page.IsValid)
        {
            if (txtUsername.Text == "admin")
            {
                FormsAuthentication.SetAuthCookie("admin", false);
                Response.Redirect("admin.aspx", false);
            }
            else
            {
                FormsAuthentication.SetAuthCookie(domain_id, false);

                // int.Parse relies on domain_id holding the numeric row id set by AuthenticateUser
                // earlier in this request.
                UpdateLogin(int.Parse(domain_id));
                Response.Redirect("default.aspx", false);
            }
        }
    }

    /// <summary>
    /// Sets last_logged_in to the database's Now() for one domain row. Errors are written to the
    /// response, and finally closes the connection either way, so the caller's redirect still
    /// follows.
    /// </summary>
    private void UpdateLogin(int domain_id)
    {
        OleDbConnection conn = new OleDbConnection();
        conn.ConnectionString = Database.ConnectionString();
        OleDbCommand comm = new OleDbCommand();
        comm.Connection = conn;

        comm.CommandText = "UPDATE [domain] SET last_logged_in=Now() WHERE id=" + domain_id;

        try
        {
            conn.Open();
            comm.ExecuteNonQuery();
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
    /// Returns true only for the literal username admin with a password equal to the adminPwd app
    /// setting.
    /// </summary>
    private bool AuthenticateAdmin(string username, string password)
    {
        AppSettingsReader rdr = new AppSettingsReader();
        string adminPassword = (string)rdr.GetValue("adminPwd", typeof(string));

        if (username == "admin" && password == adminPassword)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Reads every [domain] row with the given name through a positional parameter and compares
    /// each stored password with the input. On a match it stores that row's id in domain_id, so
    /// with duplicate names the last matching row wins. Any error, such as a null password failing
    /// the string cast, makes the result false, even after an earlier match.
    /// </summary>
    private bool AuthenticateUser(string domain, string password)
    {
        OleDbConnection conn = new OleDbConnection();
        conn.ConnectionString = Database.ConnectionString();
        OleDbCommand comm = new OleDbCommand();
        comm.Connection = conn;

        comm.CommandText = "SELECT * FROM [domain] WHERE name=?";
        comm.Parameters.AddWithValue("@name", domain);

        bool bResult = false;

        try
        {
            conn.Open();
            OleDbDataReader dr = comm.ExecuteReader();

            while (dr.Read())
            {
                if ((string)dr["password"] == password)
                {
                    domain_id = dr["id"].ToString();
                    bResult = true;
                }
            }
        }
        catch (Exception ex)
        {
            bResult = false;
            Response.Write(ex.Message);
        }
        finally
        {
            conn.Close();
        }

        return bResult;
    }

    /// <summary>
    /// Repeats the remote status lookup so that status 4 limits login to admin, then checks admin
    /// or domain credentials. A network error sets status 1, and any other exception leaves it at
    /// 0, so both fall through to normal authentication.
    /// </summary>
    protected void PasswordValidator_ServerValidate(object source, ServerValidateEventArgs args)
    {
        bool bResult = false;
        int iStatus = 0;

        try
        {
            www.estats.com.au.Check check = new www.estats.com.au.Check();
            iStatus = check.GetResult(Request.Url.Authority, Functions.ClientID);
        }
        catch (System.Net.WebException)
        {
            iStatus = 1;
        }
        catch (Exception ex)
        {
            Response.Write(ex.ToString());
        }

        
        if (iStatus == 4)
        {
            if (txtUsername.Text == "admin")
            {
                bResult = AuthenticateAdmin(txtUsername.Text, args.Value);
            }
            else
            {
                bResult = false;
            }
        }
        else
        {
            if (txtUsername.Text == "admin")
            {
                bResult = AuthenticateAdmin(txtUsername.Text, args.Value);
            }
            else
            {
                bResult = AuthenticateUser(txtUsername.Text, args.Value);
            }
        }

        if (bResult)
        {
            args.IsValid = true;
        }
        else
        {
            args.IsValid = false;
        }
    }
}
