using System.Diagnostics;
using System.IO;

/// <summary>
/// A copy of the installed site started with site.sh on its own port, with a domain, two country
/// ranges, the SMTP stand-in as mail host, and a page through which a test signs itself in.
/// </summary>
public class SiteRun : Installed
{
    public const int Port = 18080;
    public string MailLog { get { return File.ReadAllText(Root + ".run/smtp.log"); } }
    public string Config { get { return File.ReadAllText(Path.Combine(Root, "web.config")); } }

    public SiteRun()
    {
        Sql("INSERT INTO domain (name, path, password, email, active) VALUES ('example.com', '/tmp', 'pw', 'owner@example.com', 1)");
        Sql("INSERT INTO range (start_ip, end_ip, country) VALUES (1, 2, 'AUSTRALIA'), (3, 4, 'GERMANY'), (5, 6, 'AUSTRALIA')");
        string config = Path.Combine(Root, "web.config");
        File.WriteAllText(config, File.ReadAllText(config)
            .Replace("key=\"host\" value=\"\"", "key=\"host\" value=\"127.0.0.1\"")
            .Replace("key=\"from\" value=\"\"", "key=\"from\" value=\"stats@example.com\"")
            .Replace("</configuration>", "<location path=\"testlogin.aspx\"><system.web><authorization><allow users=\"*\" /></authorization></system.web></location></configuration>"));
        // The tests' own sign-in, behind the licence refusal: a forms ticket for the name given.
        File.WriteAllText(Path.Combine(Root, "testlogin.aspx"), "<%@ Page Language=\"C#\" %><script runat=\"server\">"
            + "void Page_Load(object s, System.EventArgs e) { FormsAuthentication.SetAuthCookie(Request[\"id\"], false); }</script>");
        SiteScript("start");
    }

    void SiteScript(string command)
    {
        ProcessStartInfo info = new ProcessStartInfo("bash", "site.sh " + command);
        info.WorkingDirectory = Repo;
        info.UseShellExecute = false;
        info.EnvironmentVariables["SITE"] = Root;
        info.EnvironmentVariables["PORT"] = Port.ToString();
        Process.Start(info).WaitForExit();
    }

    public Browser SignedIn(string name)
    {
        return new Browser(Port).Get("testlogin.aspx?id=" + name);
    }

    public override void Dispose()
    {
        SiteScript("stop");
        base.Dispose();
        Directory.Delete(Root + ".run", true);
    }
}
