using System.IO;

/// <summary>
/// A copy of the installed site started with site.sh on its own port, with a domain, two country
/// ranges and the SMTP stand-in as mail host.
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
            .Replace("key=\"from\" value=\"\"", "key=\"from\" value=\"stats@example.com\""));
        StartSite(Port);
    }
}
