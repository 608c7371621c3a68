/*
 * Emails a user their stored password. A server validator first checks that the entered name
 * exists in the domain table. The button handler then reads that row's email and password and
 * sends them through the SMTP host and credentials in appSettings. On success the input rows are
 * hidden and a success panel is shown. Database and mail errors are written into the response, and
 * the form stays as it was.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using System.Net.Mail;

public partial class frmRetrieve : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        txtUsername.Focus();
    }

    protected void domainValidator_ServerValidate(object source, ServerValidateEventArgs args)
    {
        // The input counts as valid only when some domain row matches the trimmed name. If the
        // query throws, count stays 0 and the input is rejected.
        OleDbCommand cmd = new OleDbCommand();
        cmd.Connection = new OleDbConnection(Database.ConnectionString());

        cmd.CommandText = "SELECT COUNT(*) FROM [domain] WHERE name=?";
        cmd.Parameters.AddWithValue("@name", args.Value.Trim());

        int count = 0;
        try
        {
            cmd.Connection.Open();
            count = int.Parse(cmd.ExecuteScalar().ToString());
        }
        catch (Exception ex)
        {
            Response.Write("Error: " + ex.Message);
        }
        finally
        {
            cmd.Connection.Close();
        }

        if (count > 0)
        {
            args.IsValid = true;
        }
        else
        {
            args.IsValid = false;
        }
    }

    protected void btnRetrieve_Click(object sender, EventArgs e)
    {
        // The && short-circuits, so no mail is sent when any validator has failed.
        if (Page.IsValid == true && SendPassword())
        {
            row1.Visible = false;
            row2.Visible = false;
            success.Visible = true;

            // Only the top margin differs: 70px for IE and 75px for other browsers.
            if (Request.Browser.Browser == "IE")
            {
                tblLinks.Style["margin-top"] = "70px";
            }
            else
            {
                tblLinks.Style["margin-top"] = "75px";
            }
        }
    }

    private bool SendPassword()
    {
        OleDbCommand cmd = new OleDbCommand();
        cmd.Connection = new OleDbConnection(Database.ConnectionString());

        cmd.CommandText = "SELECT email FROM [domain] WHERE name=?";
        // This one parameter serves both queries below, so the email and the password come from
        // the same name.
        cmd.Parameters.AddWithValue("@name", txtUsername.Text.Trim());

        string to = "";
        string password = "";

        try
        {
            cmd.Connection.Open();

            to = (string)cmd.ExecuteScalar();

            cmd.CommandText = "SELECT password FROM [domain] WHERE name=?";
            // When no row matches, ExecuteScalar returns null and ToString throws. The catch then
            // returns false.
            password = cmd.ExecuteScalar().ToString();
        }
        catch (Exception ex)
        {
            Response.Write("Error: " + ex.Message);
            return false;
        }
        finally
        {
            cmd.Connection.Close();
        }

        // These four reads sit outside any try, so a missing key throws out of the click handler.
        AppSettingsReader appSettings = new AppSettingsReader();

        string serverUsed = (string)appSettings.GetValue("host", typeof(string));
        string from = (string)appSettings.GetValue("from", typeof(string));

        string username = (string)appSettings.GetValue("username", typeof(string));
        string passwordUsed = (string)appSettings.GetValue("password", typeof(string));

        SmtpClient smtp = new SmtpClient(serverUsed);
        smtp.Credentials = new System.Net.NetworkCredential(username, passwordUsed);

        MailMessage mail = new MailMessage(new MailAddress(from, "cyneVio Administrator"), new MailAddress(to));

        mail.Subject = "Your Retrieved Password";
        mail.IsBodyHtml = false;
        mail.Body = "Dear user, \r\n\r\n Your Password is " + password + ".\r\n\r\n\r\nRegards, \r\n\r\ncyneVio Administrator";

        try
        {
            smtp.Send(mail);
        }
        catch (Exception ex)
        {
            // On a send failure the method returns false, so the success panel stays hidden.
            Response.Write("Error: " + ex.Message);
            return false;
        }
        return true;
    }
}
