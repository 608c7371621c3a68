/*
 * Asks a remote licence service for a status code each time the footer loads, passing the site's
 * host (with port when non-default) and the client id from Functions.ClientID. The code picks the
 * coloured message shown in lblLicence. If the call or any later step throws, the label is hidden
 * so the page still renders.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class footer : System.Web.UI.UserControl
{
    protected Label lblLicence;

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            www.estats.com.au.Check licence = new www.estats.com.au.Check();
            // Codes 0 and 1 both show as licensed. A code outside 0 to 6 leaves the label with
            // whatever text the markup gave it.
            int result = licence.GetResult(Request.Url.Authority, Functions.ClientID);

            if (result == 0)
            {
                lblLicence.Text = "<span style='color: Green'>This product is licensed.</span><br />";
            }
            else if (result == 1)
            {
                lblLicence.Text = "<span style='color: Green'>This product is licensed.</span><br />";
            }
            else if (result == 2)
            {
                lblLicence.Text = "<span style='color: #fc9000'>This product is a trial version.</span><br />";
            }
            else if (result == 3)
            {
                lblLicence.Text = "<span style='color: #fc9000'>A licence error has occured.</span><br />";
            }
            else if (result == 4)
            {
                lblLicence.Text = "<span style='color: #fc9000'>This trial version has expired.</span><br />";
            }
            else if (result == 5)
            {
                lblLicence.Text = "<span style='color: Red'>This product is being used illegally.</span><br />";
            }
            else if (result == 6)
            {
                lblLicence.Text = "<span style='color: Red'>This product has been deactivated.</span><br />";
            }              
        }
        catch (System.Net.WebException)
        {
            lblLicence.Visible = false;
        }
        catch (Exception)
        {
            lblLicence.Visible = false;
        }
    }
}
