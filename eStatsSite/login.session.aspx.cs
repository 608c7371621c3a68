using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Configuration;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class frmLogin : System.Web.UI.Page
{
    public string strConnectionString;
    public string strProvider;
    // Failed attempts are counted in the session, so the count outlives the request.
    public int intLoginAttempts
    {
        get { return Session["intLoginAttempts"] == null ? 0 : (int)Session["intLoginAttempts"]; }
        set { Session["intLoginAttempts"] = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (ValidateLicense())
        {
            if (Session["sDomain"] != "")
            {
                Response.Redirect("default.aspx");
            }
            else
            {
                frmStatsLogin.Action = "login.aspx?URL=" + Server.UrlEncode(Request.QueryString["URL"]);
                loginContents.Visible = true;
                deactivated.Visible = false;
                illegal.Visible = false;
                unlicensed.Visible = false;
            }
        }
    }

    //validate password and username
    protected bool ValidateLogON()
    {
        //check the database for a match with username and password sent

        DataSet rsStatsConfig = new DataSet();
        DataTable rsStatsConfig_Table;
        DataRow rsStatsConfig_Row;

        strConnectionString = WebConfigurationManager.AppSettings["StatsLogin_ConnectionString"];
        strProvider = WebConfigurationManager.AppSettings["StatsLogin_Provider"];

        StatsDataAccess oStats = new StatsDataAccess(strConnectionString, strProvider);

        //check the password
        if (strProvider == "SQLOLEDB")
        {
            //check the password with MD5
            String Password = Encrypt.GetMd5Sum(txtPassword.Text);

            oStats.SQLString = "SELECT * FROM tblDomains WHERE fld_DomainName = '" + txtUsername.Text.Replace("'", "''") + "' and fld_Password = '" + Password + "'";
        }
        else
        {
            oStats.SQLString = "SELECT * FROM tblDomains WHERE fld_DomainName = '" + txtUsername.Text.Replace("'", "''") + "' and fld_Password = '" + txtPassword.Text.Replace("'", "''") + "'";
        }

        rsStatsConfig = oStats.LoadDataSet();
        rsStatsConfig_Table = rsStatsConfig.Tables[0];
        if (rsStatsConfig_Table.Rows.Count > 0)
        {
            rsStatsConfig_Row = rsStatsConfig.Tables[0].Rows[0];
            string strDomainID = rsStatsConfig_Row["pk_DomainID"].ToString();
            //check if domain is activated
            oStats.SQLString = "SELECT * FROM tblDomains WHERE fld_activated = 1 and pk_DomainID = " + strDomainID;
            rsStatsConfig = oStats.LoadDataSet();
            rsStatsConfig_Table = rsStatsConfig.Tables[0];
            if (rsStatsConfig_Table.Rows.Count > 0)
            {
                rsStatsConfig_Row = rsStatsConfig.Tables[0].Rows[0];
                //Set session variables
                if (Session["xls"] != null)
                {
                    //session var was not cleared on previous logoff, so clear it now
                    Session["xls"] = null;
                }
                Session["sDomain"] = rsStatsConfig_Row["pk_DomainID"].ToString();
                Session["mainDomainName"] = rsStatsConfig_Row["fld_DomainName"].ToString();
                Session["sFriendlyName"] = rsStatsConfig_Row["fld_FriendlyName"].ToString(); ;
                Session["base_url"] = rsStatsConfig_Row["fld_base_url"].ToString();
                Session["Currency_Symb"] = rsStatsConfig_Row["fld_Currency_Symb"].ToString();
                Session["Product_or"] = rsStatsConfig_Row["fld_Product_or"].ToString();
                Session["intUserLevel"] = 1;
                Session["intMenus"] = 7; //default
                Session["DBType"] = rsStatsConfig_Row["fld_DBType"].ToString();
                Session["DBPerms"] = (int)rsStatsConfig_Row["fld_DBPerms"];
                Session["Restriction"] = rsStatsConfig_Row["fld_Restriction"].ToString();

                //Get Custom Report Name
                StatsDataAccess oDataConfig = new StatsDataAccess(strConnectionString, strProvider);
                oDataConfig.SQLString = "SELECT fld_Custom_Rep FROM tblDomainConfig WHERE fk_DomainID = " + Session["sDomain"];
                System.Data.DataSet rsStatsConfigCustom = oDataConfig.LoadDataSet();
                DataTable rsStatsConfigCustom_Table = rsStatsConfigCustom.Tables[0];
                if (rsStatsConfigCustom_Table.Rows.Count > 0)
                {
                    rsStatsConfig_Row = rsStatsConfigCustom.Tables[0].Rows[0];
                    Session["sCustomRep"] = rsStatsConfig_Row["fld_Custom_Rep"].ToString();
                }
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    //manage password clicks

    protected void btnLogin_Click(object sender, System.EventArgs e)
    {
        //authenticate
        if (ValidateLogON())
        {
            //set the session timeout (minutes)
            Session.Timeout = 36000;
            Response.Redirect("default.aspx");
        }
        else
        {
            intLoginAttempts = intLoginAttempts + 1;
            if (intLoginAttempts >= 3)
            {
                //stop counting
                lblExpired.Text = "Too Many Attempts - Takes Too Long";
                PasswordValidator.Text = "";
            }
            ValidationSummary1.ShowSummary = false;
            Page.Validate();
        }
    }

    //validate form input
    protected void PasswordValidator_ServerValidate(object sender, ServerValidateEventArgs args)
    {
        txtUsername.Text = txtUsername.Text.Replace("www.", "");

        if (intLoginAttempts >= 3)
        {
            lblExpired.Text = "Too Many Attempts - Takes Too Long";
            args.IsValid = false;
            return;
        }
        else
        {
            args.IsValid = ValidateLogON();
        }
    }

    //The purpose is to validate the license it at the login page because if we use a custom master page then the Page_Load does not fire at the default.aspx
    public bool ValidateLicense()
    {
        //check domain license
        if (Session["DomainLicense"] != null && ((string)Session["DomainLicense"]).Length > 0)
        {
            return true;
        }

        //Valid License for the Domain
        string validLicKey = WebConfigurationManager.AppSettings["LicKey"];

        string Domain = Request.ServerVariables["SERVER_NAME"];
        Domain = Domain.Replace("www.", "");

        string decryLic = Encrypt.DomainDecrypt(validLicKey, Domain);
        var strVal = decryLic.Split(';').ToList();

        string customLic = strVal[0];
        string myDomain = strVal[1].ToString();

        if (myDomain == Domain)
        {
            //deactivated to set dates in UAT env
            deactivated.Visible = false;
            //license not revoked
            if (myDomain == "localhost" || customLic == validLicKey)
            {
                //valid license
                Session["DomainLicense"] = customLic;
                loginContents.Visible = true;
                return true;
            }
            else
            {
                //invalid license - check the grace period

                if (validateDeact())
                {
                    loginContents.Visible = false;
                    return false;
                }
                else
                {
                    //license expired - revert to LITE license
                    Session["DomainLicense"] = validLicKey;
                    loginContents.Visible = true;
                    return true;
                }
            }
        }
        else
        {
            //this is an illegal usage of licenses - they need to buy their own
            illegal.Visible = true;
            loginContents.Visible = false;
            return false;
        }
    }

    public bool validateDeact()
    {
        //validate the pre-set expiry date
        string Domain = Request.ServerVariables["SERVER_NAME"];
        Domain = Domain.Replace("www.", "");
        string gooddeact = WebConfigurationManager.AppSettings["Deact"];
        string graceDays = WebConfigurationManager.AppSettings["GracePeriod"];
        //deactivationDate
        DateTime grace = DateTime.Parse(gooddeact).AddDays(int.Parse(graceDays));
        if (DateTime.Now <= grace)
        {
            deactivated.Visible = true;
            lbldeactDate.Text = "You have " + dategrace(DateTime.Now, grace) + " day(s) left to renew your license on " + Domain;
            lblgraceDate.Text = grace.ToString("dd-MMM-yyyy") + ".";
            return true;
        }
        else
        {
            //this grace period has passed we just deactivated the account
            return false;
        }
    }

    public int dategrace(DateTime now, DateTime grace)
    {
        //	Get the Date Diff
        TimeSpan diff = grace - now;
        return diff.Days;
    }
}
