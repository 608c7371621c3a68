/*
 * Builds the navigation menu for whichever page hosts this control. On each load it asks
 * Check.GetResult for a licence result for the request host and Functions.ClientID, and stores
 * both in hidden fields. It then appends a page-specific set of links to the existing menu markup.
 * The order link shows only on the admin, configuration and summary pages, and only when the
 * result is 2 and the service was reachable.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using www.estats.com.au;
using System.Net;

public class ucMenu : System.Web.UI.UserControl
{
  protected HyperLink lnkOrder;
  protected HtmlGenericControl menu;
  protected HiddenField clientid;
  protected HiddenField resultcode;

  protected void Page_Load(object sender, EventArgs e)
  {
    loadMenu();
  }

  private void loadMenu()
  {
    // Stays 0 when the check throws, and 0 never equals 2, so a failed check hides the order link.
    int licenceResult=0;
    bool licenceAvailable = true;
    try
    {
      Check licence = new Check();
      licenceResult = licence.GetResult(Request.Url.Authority, Functions.ClientID);
      resultcode.Value = licenceResult.ToString();
      clientid.Value = Functions.ClientID.ToString();
    }
    catch (WebException ex)
    {
      // Only a network failure lands here, and the final check then hides the order link on every
      // page.
      licenceAvailable = false;
    }
    catch (Exception ex)
    {
    }

    // Each test is a substring match on the whole absolute URI, query string included. Branches
    // run in order, so the first page name found anywhere in the URI decides the menu.
    if (Request.Url.AbsoluteUri.IndexOf("log.aspx") > -1)
    {
      lnkOrder.Visible = false;
      string currentHTML = menu.InnerHtml;
      // Carries the current y and m query values back to default.aspx, URL-encoded and then
      // attribute-encoded for the href; a missing value gives an empty parameter.
      menu.InnerHtml = currentHTML +
      "<a href=\"default.aspx?y=" + HttpUtility.HtmlAttributeEncode(HttpUtility.UrlEncode(Request.QueryString["y"])) + "&m=" + HttpUtility.HtmlAttributeEncode(HttpUtility.UrlEncode(Request.QueryString["m"])) + "\">Back</a>" +
      "<a href='#summary'>Summary</a>" +
      "<a href='#toppages'>Top Pages</a>" +
      "<a href='#nonpages'>Top NonPages</a>" +
      "<a href='#errors'>Top Errors</a>" +
      "<a href='#referers'>Top Referers</a>" +
      "<a href='#geo'>Geographics</a>" +
      "<a href='#os'>Browsers / Os</a>" +
      "<a style='border-top: solid 1px Gray' href='logout.aspx'>Log out</a>";

    }
    else if (Request.Url.AbsoluteUri.IndexOf("admin.aspx") > -1)
    {
      lnkOrder.Visible = true;

      menu.InnerHtml = menu.InnerHtml +
      "<a href='summary.aspx'>Processing Summary</a>" +
      "<a href='config.aspx'>Configuration</a>" +
      "<a style='border-top: solid 1px Gray' href='logout.aspx'>Log out</a>";


      // Overrides the visibility set above, so only licence result 2 shows the order link.
      if (licenceResult==2)
      {
        lnkOrder.Visible = true;
      }
      else
      {
        lnkOrder.Visible = false;
      }

    }
    else if (Request.Url.AbsoluteUri.IndexOf("config.aspx") > -1)
    {


      lnkOrder.Visible = true;

      menu.InnerHtml = menu.InnerHtml +
      "<a href='admin.aspx'>Domain Listings</a>" +
      "<a href='summary.aspx'>Processing Summary</a>" +
      "<a style='border-top: solid 1px Gray' href='logout.aspx'>Log out</a>";

      if (licenceResult==2)
      {
        lnkOrder.Visible = true;
      }
      else
      {
        lnkOrder.Visible = false;
      }


    }
    else if (Request.Url.AbsoluteUri.IndexOf("summary.aspx") > -1)
    {
      lnkOrder.Visible = true;

      menu.InnerHtml = menu.InnerHtml +
      "<a href='admin.aspx'>Domain Listings</a>" +
      "<a href='config.aspx'>Configuration</a>" +
      "<a style='border-top: solid 1px Gray' href='logout.aspx'>Log out</a>";

      if (licenceResult==2)
      {
        lnkOrder.Visible = true;
      }
      else
      {
        lnkOrder.Visible = false;
      }


    }
    else if (Request.Url.AbsoluteUri.IndexOf("password.aspx") > -1)
    {
      lnkOrder.Visible = false;

      menu.InnerHtml = menu.InnerHtml +
      "<a href='default.aspx'>Back</a>" +
      "<a style='border-top: solid 1px Gray' href='logout.aspx'>Log out</a>";

    }
    else if (Request.Url.AbsoluteUri.IndexOf("country.aspx") > -1)
    {
      lnkOrder.Visible = false;

      menu.InnerHtml = menu.InnerHtml +
      "<a href='default.aspx'>Statistics Summary</a>" +
      "<a href='password.aspx'>Change Password</a>" +
      "<a style='border-top: solid 1px Gray' href='logout.aspx'>Log out</a>";
    }
    else
    {
      // Any page not matched above, such as default.aspx, gets the country and password links.
      lnkOrder.Visible = false;

      menu.InnerHtml = menu.InnerHtml +
      "<a href='country.aspx'>Country Summary</a>" +
      "<a href='password.aspx'>Change Password</a>" +
      "<a style='border-top: solid 1px Gray' href='logout.aspx'>Log out</a>";
    }

    // Runs last, so it overrides every branch above whenever the service could not be reached.
    if (licenceAvailable == false)
    {
      lnkOrder.Visible = false;
    }
  }
}
