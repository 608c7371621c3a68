using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The administration pages, signed in as admin.</summary>
[Collection("site")]
public class AdminTests
{
    readonly SiteRun site;

    public AdminTests(SiteRun site) { this.site = site; }

    Browser Admin() { return site.SignedIn("admin"); }

    long Id(string name) { return (long)site.Sql("SELECT id FROM domain WHERE name=?", name); }

    [Fact]
    public void TheListingShowsEveryDomainWithItsTotals()
    {
        // The password holds < and & so the listing's HTML encoding can be checked below.
        site.Sql("INSERT INTO domain (name, path, password, email, active, last_processed) VALUES ('list.test', 'C:\\logs\\list\\', 'se<cr&et', 'me@list.test', 1, '2006-08-01 02:00:00')");
        long id = Id("list.test");
        // Two logs of 1024 bytes in and 2048 bytes out make the totals 2.00 KB and 4.00 KB.
        site.Sql("INSERT INTO log (domain_id, [date], data_in, data_out, processed) VALUES (?, '2006-07-30', 1024, 2048, 1), (?, '2006-07-31', 1024, 2048, 1)", id, id);
        Browser page = Admin().Get("admin.aspx");
        Assert.Contains("<a href='admin.aspx?edit=" + id + "'>list.test</a>", page.Body);
        // The last-processed time 2006-08-01 is shown day first, as 01/08/2006.
        Assert.Contains("list 2 2.00 KB 4.00 KB se&lt;cr&amp;et 01/08/2006", page.Text);
        Assert.Contains("mailto:me@list.test", page.Body);
        Assert.Matches("javascript:DisableDomain\\('" + id + "','\\w+'\\)", page.Body);
        Assert.Matches("javascript:DeleteDomain\\('" + id + "','list.test','\\w+'\\)", page.Body);
        // The count includes domains added by other tests on the shared site.
        Assert.Contains(site.Sql("SELECT COUNT(*) FROM domain") + " Domains", page.Text);
    }

    [Fact]
    public void ADomainIsAddedWithItsFolderEndedBySeparatorAndEveryRequiredField()
    {
        // An empty password refuses the add: the page comes back with status 200 and no row is
        // written.
        Browser refused = Admin().Post("admin.aspx", "txtDomain", "added.test", "txtDirectory", "/logs/added", "txtPassword", "", "txtEmail", "a@added.test", "chkActive", "on", "btnAdd", "Add");
        Assert.Equal(200, refused.Status);
        Assert.Null(site.Sql("SELECT id FROM domain WHERE name='added.test'"));
        Browser added = Admin().Post("admin.aspx", "txtDomain", "added.test", "txtDirectory", "/logs/added", "txtPassword", "pw", "txtEmail", "a@added.test", "chkActive", "on", "btnAdd", "Add");
        Assert.EndsWith("/admin.aspx", added.Location);
        // A backslash is appended even to a path written with forward slashes.
        Assert.Equal("/logs/added\\", site.Sql("SELECT path FROM domain WHERE name='added.test'"));
        Assert.Equal(true, site.Sql("SELECT active FROM domain WHERE name='added.test'"));
    }

    [Fact]
    public void ADomainIsEditedPurgedOrLeft()
    {
        site.Sql("INSERT INTO domain (name, path, password, email, active) VALUES ('edit.test', 'C:\\edit\\', 'old', 'e@edit.test', 1)");
        long id = Id("edit.test");
        site.Sql("INSERT INTO log (domain_id, [date], processed) VALUES (?, '2006-08-01', 1)", id);
        site.Sql("INSERT INTO address (domain_id, ip_address, country, [year], hits) VALUES (?, '1.2.3.4', 'AUSTRALIA', 2006, 1)", id);
        string edit = "admin.aspx?edit=" + id;
        Browser page = Admin().Get(edit);
        Assert.Contains("value=\"edit.test\"", page.Body);
        Assert.Matches("id=\"td_Logs\">1</td>", page.Body);
        Assert.EndsWith("/admin.aspx", Admin().Post(edit, "btnCancel", "Cancel").Location);
        // An empty password keeps the old one, the unchecked box stores 0, and the missing final
        // backslash is added.
        Admin().Post(edit, "txtDomain_Edit", "edited.test", "txtDirectory_Edit", "D:\\edited", "txtPassword_Edit", "", "txtEmail_Edit", "e@edited.test", "btnSave", "Save");
        Assert.Equal("D:\\edited\\|old|0", site.Sql("SELECT path || '|' || password || '|' || active FROM domain WHERE id=?", id));
        // A path that already ends in a backslash does not get a second one.
        Admin().Post(edit, "txtDomain_Edit", "edited.test", "txtDirectory_Edit", "D:\\edited\\", "txtPassword_Edit", "new", "txtEmail_Edit", "e@edited.test", "chkActive_Edit", "on", "btnSave", "Save");
        Assert.Equal("D:\\edited\\|new|1", site.Sql("SELECT path || '|' || password || '|' || active FROM domain WHERE id=?", id));
        Assert.EndsWith("/admin.aspx", Admin().Post(edit, "btnPurge", "Purge").Location);
        // Purge removes the domain's log and address rows.
        Assert.Equal(0L, site.Sql("SELECT (SELECT COUNT(*) FROM log WHERE domain_id=?) + (SELECT COUNT(*) FROM address WHERE domain_id=?)", id, id));
    }

    [Fact]
    public void TheListingsLinksEnableDisableAndDeleteADomain()
    {
        site.Sql("INSERT INTO domain (name, path, active) VALUES ('links.test', 'C:\\links\\', 1)");
        long id = Id("links.test");
        Browser admin = Admin();
        // The token is read from the listing's Disable link.
        string token = Regex.Match(admin.Get("admin.aspx").Body, "DisableDomain\\('" + id + "','(\\w+)'\\)").Groups[1].Value;
        // Without the listing's token, as from another site's page, the domain is only listed.
        foreach (string action in new[] { "disable", "delete" })
            Assert.Contains("links.test", admin.Get("admin.aspx?" + action + "=" + id).Body);
        Assert.Equal(true, site.Sql("SELECT active FROM domain WHERE id=?", id));
        Assert.EndsWith("/admin.aspx", admin.Get("admin.aspx?disable=" + id + "&token=" + token).Location);
        Assert.Equal(false, site.Sql("SELECT active FROM domain WHERE id=?", id));
        // The Enable link shown after disabling carries the same token.
        Assert.Contains("javascript:EnableDomain('" + id + "','" + token + "')", admin.Get("admin.aspx").Body);
        admin.Get("admin.aspx?enable=" + id + "&token=" + token);
        Assert.Equal(true, site.Sql("SELECT active FROM domain WHERE id=?", id));
        admin.Get("admin.aspx?delete=" + id + "&token=" + token);
        Assert.Null(site.Sql("SELECT id FROM domain WHERE id=?", id));
    }

    [Fact]
    public void TheConfigurationIsSavedToWebConfigAndTheTimeToSettingsDat()
    {
        Browser saved = Admin().Post("config.aspx", "txtSmtp", "127.0.0.1", "txtUsername", "mailer", "txtSmtpPwd", "mailpw",
            "txtAdminEmail", "stats@example.com", "txtPassword", "admin", "ddlHours", "03", "ddlMins", "15", "ddlPeriod", "PM", "btnSave", "Save");
        Assert.EndsWith("/admin.aspx", saved.Location);
        Assert.Contains("key=\"username\" value=\"mailer\"", site.Config);
        Assert.Contains("key=\"password\" value=\"mailpw\"", site.Config);
        // 03:15 PM is saved as 15:15.
        Assert.Contains("key=\"actionTime\" value=\"15:15\"", site.Config);
        Assert.Equal("15:15", File.ReadAllText(Path.Combine(site.Bin, "settings.dat")).Trim());
        Assert.EndsWith("/admin.aspx", Admin().Post("config.aspx", "btnCancel", "Cancel").Location);
    }

    [Fact]
    public void ASaveThatFailsSaysWhyAndLeavesSettingsDat()
    {
        // The old time is kept to show that the failed save leaves settings.dat untouched.
        string config = Path.Combine(site.Root, "web.config"), settings = Path.Combine(site.Bin, "settings.dat"), time = File.ReadAllText(settings);
        // web.config read-only, for root too.
        File.SetAttributes(config, FileAttributes.ReadOnly);
        System.Diagnostics.Process.Start("chattr", "+i " + config).WaitForExit();
        try
        {
            Browser failed = Admin().Post("config.aspx", "txtSmtp", "127.0.0.1", "txtAdminEmail", "stats@example.com", "txtPassword", "admin",
                "ddlHours", "04", "ddlMins", "45", "ddlPeriod", "AM", "btnSave", "Save");
            Assert.Equal(200, failed.Status);
            // "Access to the path" starts the message .NET gives for a file it may not write.
            Assert.Contains("Access to the path", failed.Body);
            Assert.Equal(time, File.ReadAllText(settings));
        }
        finally
        {
            // The flags are cleared in finally so that later tests in the collection can save
            // web.config again.
            System.Diagnostics.Process.Start("chattr", "-i " + config).WaitForExit();
            File.SetAttributes(config, FileAttributes.Normal);
        }
    }

    /// <summary>
    /// 12 AM is midnight and saves as 00, 12 PM stays 12, and other AM hours are unchanged.
    /// </summary>
    [Theory]
    [InlineData("12", "AM", "00")]
    [InlineData("12", "PM", "12")]
    [InlineData("09", "AM", "09")]
    public void TheTimeIsSavedOn24HourClock(string hour, string period, string saved)
    {
        Admin().Post("config.aspx", "txtSmtp", "127.0.0.1", "txtAdminEmail", "stats@example.com", "txtPassword", "admin",
            "ddlHours", hour, "ddlMins", "30", "ddlPeriod", period, "btnSave", "Save");
        Assert.Equal(saved + ":30", File.ReadAllText(Path.Combine(site.Bin, "settings.dat")).Trim());
        Assert.Contains("key=\"actionTime\" value=\"" + saved + ":30\"", site.Config);
    }
}

/// <summary>The configuration page of a site that starts with its processing time at 12:45.</summary>
[Collection("processed")]
public class ConfigShownTests
{
    readonly ProcessingRun run;

    public ConfigShownTests(ProcessingRun run) { this.run = run; }

    [Fact]
    public void TheTimeIsShownOn12HourClock()
    {
        Browser shown = run.SignedIn("admin").Get("config.aspx");
        // The starting time of 12:45 shows as 12, 45 and PM.
        Assert.Contains("<option selected=\"selected\" value=\"12\">", shown.Body);
        Assert.Contains("<option selected=\"selected\" value=\"45\">", shown.Body);
        Assert.Contains("<option selected=\"selected\" value=\"PM\">", shown.Body);
        Assert.Contains(run.Db, shown.Body);
    }
}
