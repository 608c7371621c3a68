/*
 * Two admin-only pages. frmSummary lists app_log rows for a chosen month and year as an HTML table
 * of start time, domain count, log count and elapsed time. Its methods read through one OleDb
 * adapter and connection shared across the page instance. frmConfig shows appSettings values,
 * splitting the stored 24-hour actionTime into hour, minute and AM/PM drop-downs. On save it
 * converts that choice back, writes the settings to web.config and writes the action time to
 * bin\settings.dat. Both pages sign out and redirect any user whose name is not "admin".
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
using System.IO;

using System.Data.OleDb;

public class frmSummary : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected ASP.menu_ascx Menu1;
    protected DropDownList ddlMonths;
    protected DropDownList ddlYears;
    protected Button btnDisplay;
    protected HtmlTable tblSummary;
    protected ASP.footer_ascx Footer1;
    protected ValidationSummary ValidationSummary1;
    protected HtmlForm frmAdminArea;

    /// <summary>
    /// Created once per page instance and shared by LoadYears and LoadSummary.
    /// </summary>
    OleDbDataAdapter oda = new OleDbDataAdapter();
    OleDbConnection conn = new OleDbConnection(Database.ConnectionString());

    protected void Page_Load(object sender, EventArgs e)
    {
        // Any other identity, including an empty anonymous name, is signed out; Redirect with true
        // ends the response, so nothing below runs.
        if (this.Page.User.Identity.Name != "admin")
        {
            FormsAuthentication.SignOut();
            Response.Redirect("unauthorised.htm", true);
        }

        // The command is rebuilt on every request, postbacks included, so btnDisplay_Click can
        // reuse oda after the finally block has closed the connection, because Fill opens a closed
        // connection and closes it again.
        oda.SelectCommand = new OleDbCommand();
        oda.SelectCommand.Connection = conn;

        try
        {
            conn.Open();

            if (!this.Page.IsPostBack)
            {
                LoadYears();

                try
                {

                    // Assigning a SelectedValue that is not in the list throws, for example when
                    // the log has no rows for the current year. The catch then selects the last
                    // year returned and skips the month assignment.
                    ddlYears.SelectedValue = System.DateTime.Now.Year.ToString();
                    ddlMonths.SelectedValue = System.DateTime.Now.Month.ToString();
                }
                catch (Exception)
                {
                    ddlYears.SelectedIndex = ddlYears.Items.Count - 1;
                }


                // If no years were loaded, SelectedValue is empty and int.Parse throws, and the
                // outer catch leaves the table unbuilt.
                LoadSummary(int.Parse(ddlMonths.SelectedValue), int.Parse(ddlYears.SelectedValue));
            }

        }
        catch (Exception) { }
        finally
        {
            // Runs whether loading succeeded or not.
            conn.Close();
        }
    }


    /// <summary>
    /// Load all derivable years from log.
    /// </summary>
    private void LoadYears()
    {
        // Grouping yields each distinct year of start_time once. With no ORDER BY, the order is
        // whatever the provider returns, and the fallback in Page_Load picks whichever year comes
        // last.
        oda.SelectCommand.CommandText = @"SELECT Year([start_time]) AS yy
        FROM app_log
        GROUP BY Year([start_time])";

        DataTable dt = new DataTable();

        try { oda.Fill(dt); }
        catch (Exception ex) { Response.Write("Error: " + ex.Message); }

        // If Fill failed, dt has no rows and the list stays empty.
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            string year = dt.Rows[i]["yy"].ToString();
            ddlYears.Items.Add(new ListItem(year, year));
        }


    }


    private void LoadSummary(int month, int year)
    {
        // Month and year are integers concatenated into the filter; ascending order makes the
        // table run oldest first.
        oda.SelectCommand.CommandText = @"SELECT * FROM app_log 
        WHERE MONTH(start_time)=" + month.ToString() + @" AND YEAR(start_time)=" + year.ToString() + @"
        ORDER BY start_time ASC";

        DataTable dt = new DataTable();

        try { oda.Fill(dt); }
        catch (Exception ex) { Response.Write("Error: " + ex.Message); }

        for (int i = 0; i < dt.Rows.Count; i++)
        {
            HtmlTableRow row = new HtmlTableRow();


            // These casts expect non-null dates and 32-bit integer counts; a DBNull or other
            // column type throws here.
            DateTime startDate = (DateTime)dt.Rows[i]["start_time"];
            DateTime endDate = (DateTime)dt.Rows[i]["end_time"];
            int domains = (int)dt.Rows[i]["domain_count"];
            int logs = (int)dt.Rows[i]["log_count"];

            HtmlTableCell dateCell = new HtmlTableCell();
            dateCell.InnerHtml = startDate.ToString();
            row.Cells.Add(dateCell);


            HtmlTableCell domainCell = new HtmlTableCell();
            domainCell.InnerHtml = Functions.FormatCount(domains);
            domainCell.Style.Add("padding-right", "10px");
            domainCell.Align = "right";
            row.Cells.Add(domainCell);


            HtmlTableCell countCell = new HtmlTableCell();
            countCell.InnerHtml = Functions.FormatCount(logs);
            countCell.Style.Add("padding-right", "10px");
            countCell.Align = "right";
            row.Cells.Add(countCell);


            // For example, a start of 10:00:00 and an end of 10:01:30 give 90000 ms, which is
            // passed to FormatTime.
            TimeSpan elapse = endDate - startDate;

            HtmlTableCell timeCell = new HtmlTableCell();
            timeCell.InnerHtml = Functions.FormatTime((long)elapse.TotalMilliseconds);
            timeCell.Style.Add("padding-right", "10px");
            timeCell.Align = "right";
            row.Cells.Add(timeCell);



            // Rows are appended to whatever tblSummary already holds.
            this.tblSummary.Rows.Add(row);

        }

    }



    protected void btnDisplay_Click(object sender, EventArgs e)
    {
        // This runs after Page_Load on a postback, reading the month and year the user chose.
        int month = int.Parse(ddlMonths.SelectedValue);
        int year = int.Parse(ddlYears.SelectedValue);

        LoadSummary(month, year);
    }
}

public class frmConfig : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected ASP.menu_ascx Menu1;
    protected DropDownList ddlHours;
    protected DropDownList ddlMins;
    protected DropDownList ddlPeriod;
    protected TextBox txtPassword;
    protected Label lblDatabase;
    protected TextBox txtSmtp;
    protected TextBox txtUsername;
    protected TextBox txtSmtpPwd;
    protected TextBox txtAdminEmail;
    protected Button btnSave;
    protected Button btnCancel;
    protected ASP.footer_ascx Footer1;
    protected ValidationSummary ValidationSummary1;
    protected HtmlForm frmAdminArea;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (this.Page.User.Identity.Name != "admin")
        {
            FormsAuthentication.SignOut();
            Response.Redirect("unauthorised.htm", true);
        }

        if (!this.Page.IsPostBack)
            LoadData();
    }


    private void LoadData()
    {
        // GetValue throws when a key is absent from appSettings.
        System.Configuration.AppSettingsReader settings = new AppSettingsReader();

        txtPassword.Text = (string)settings.GetValue("adminPwd", typeof(string));
        lblDatabase.Text = (string)settings.GetValue("dbPath", typeof(string));
        txtAdminEmail.Text = (string)settings.GetValue("from", typeof(string));
        txtSmtp.Text = (string)settings.GetValue("host", typeof(string));
        txtSmtpPwd.Text = (string)settings.GetValue("password", typeof(string));
        txtUsername.Text = (string)settings.GetValue("username", typeof(string));


        // Expects an "HH:mm" value; without a colon, actionTime[1] throws.
        string[] actionTime = ((string)settings.GetValue("actionTime", typeof(string))).Split(":".ToCharArray());

        string hour = actionTime[0];
        string minute = actionTime[1];

        ddlPeriod.SelectedValue = "AM";

        // Worked cases: "14:30" gives 02 PM, "12:05" gives 12 PM (hr - 12 is 0), "00:15" gives 12
        // AM, and "09:00" stays 09 AM. AM hours keep the stored text, so ddlHours values must use
        // the same two-digit form.
        if (int.Parse(hour) > 11)
        {
            int hr = int.Parse(hour);
            hour = (hr - 12).ToString("00");

            if (hr - 12 < 1)
            {
                hour = "12";
            }

            ddlPeriod.SelectedValue = "PM";
        }
        else if (int.Parse(hour) == 0)
        {
            hour = "12";
        }

        // Assigning a value that is not among the items throws.
        ddlHours.SelectedValue = hour;
        ddlMins.SelectedValue = minute;

    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("admin.aspx", false);
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Reflects the form's validators after they have run on postback.
        if (this.Page.IsValid)
        {
            string adminPwd = txtPassword.Text;
            string smtpPwd = txtSmtpPwd.Text;

            string host = txtSmtp.Text.Trim();
            string username = txtUsername.Text.Trim();
            string from = txtAdminEmail.Text.Trim();

            int hr = 0;
            // The reverse of LoadData: 12 AM gives 0, 12 PM gives 12, and 3 PM gives 15. Any other
            // period leaves hr at 0.
            if (ddlPeriod.SelectedValue == "AM")
            {
                hr = int.Parse(ddlHours.SelectedValue);

                if (hr == 12)
                    hr = 0;
            }
            else if (ddlPeriod.SelectedValue == "PM")
            {
                hr = int.Parse(ddlHours.SelectedValue) + 12;

                if (hr == 24)
                    hr = 12;
            }

            // For example, 15 and "30" give "15:30", the form LoadData splits on the colon.
            string actionTime = hr.ToString("00") + ":" + ddlMins.SelectedValue;


            // Opens the application's root web.config. Indexing a key absent from it yields null
            // and throws; the catch shows the message, and return skips the file write and the
            // redirect.
            Configuration config = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration("~");

            try
            {
                config.AppSettings.Settings["host"].Value = host;
                config.AppSettings.Settings["from"].Value = from;
                config.AppSettings.Settings["username"].Value = username;
                config.AppSettings.Settings["password"].Value = smtpPwd;
                config.AppSettings.Settings["adminPwd"].Value = adminPwd;
                config.AppSettings.Settings["actionTime"].Value = actionTime;

                config.Save();

            }
            catch (Exception ex)
            {
                Response.Write(ex.Message);
                return;
            }

            // Overwrites the file (append is false) with only the action time, at a path mapped
            // relative to the page.
            StreamWriter sw = new StreamWriter(Server.MapPath("bin\\settings.dat"), false);

            try
            {
                sw.WriteLine(actionTime);
                sw.Flush();
            }
            catch (Exception ex)
            {
                Response.Write("Error: " + ex.Message);
            }
            finally
            {
                sw.Close();
            }

            // With false, the request completes normally instead of being ended.
            Response.Redirect("admin.aspx", false);
        }
    }
}
