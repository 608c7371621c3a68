/*
 * Copies the posted clientid form field into the clientid appSetting of the root web.config and
 * then redirects to thankyou.htm.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class updateregistration : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        System.Configuration.Configuration cfg = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration("~");

        try
        {
            // If the clientid key is absent or the save fails, the message is written, but the
            // redirect below still runs.
            cfg.AppSettings.Settings["clientid"].Value = this.Request.Form["clientid"];
            cfg.Save();
        }
        catch (Exception ex)
        {
            Response.Write(ex.Message);
        }
        
        Response.Redirect("thankyou.htm");
    }
}
