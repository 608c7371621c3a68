using System;
using System.IO;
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
        site.Sql("INSERT INTO domain (name, path, password, email, active, last_processed) VALUES ('list.test', 'C:\\logs\\list\\', 'secret', 'me@list.test', 1, '2006-08-01 02:00:00')");
        long id = Id("list.test");
        site.Sql("INSERT INTO log (domain_id, [date], data_in, data_out, processed) VALUES (?, '2006-07-30', 1024, 2048, 1), (?, '2006-07-31', 1024, 2048, 1)", id, id);
        Browser page = Admin().Get("admin.aspx");
        Assert.Contains("<a href='admin.aspx?edit=" + id + "'>list.test</a>", page.Body);
        Assert.Contains("list 2 2.00 KB 4.00 KB secret 01/08/2006", page.Text);
        Assert.Contains("mailto:me@list.test", page.Body);
        Assert.Contains("javascript:DisableDomain('" + id + "')", page.Body);
        Assert.Contains("javascript:DeleteDomain('" + id + "','list.test')", page.Body);
        Assert.Contains(site.Sql("SELECT COUNT(*) FROM domain") + " Domains", page.Text);
    }

    [Fact]
    public void ADomainIsAddedWithItsFolderEndedBySeparatorAndEveryRequiredField()
    {
        Browser refused = Admin().Post("admin.aspx", "txtDomain", "added.test", "txtDirectory", "/logs/added", "txtPassword", "", "txtEmail", "a@added.test", "chkActive", "on", "btnAdd", "Add");
        Assert.Equal(200, refused.Status);
        Assert.Null(site.Sql("SELECT id FROM domain WHERE name='added.test'"));
        Browser added = Admin().Post("admin.aspx", "txtDomain", "added.test", "txtDirectory", "/logs/added", "txtPassword", "pw", "txtEmail", "a@added.test", "chkActive", "on", "btnAdd", "Add");
        Assert.EndsWith("/admin.aspx", added.Location);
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
        Admin().Post(edit, "txtDomain_Edit", "edited.test", "txtDirectory_Edit", "D:\\edited", "txtPassword_Edit", "", "txtEmail_Edit", "e@edited.test", "btnSave", "Save");
        Assert.Equal("D:\\edited\\|old|0", site.Sql("SELECT path || '|' || password || '|' || active FROM domain WHERE id=?", id));
        Admin().Post(edit, "txtDomain_Edit", "edited.test", "txtDirectory_Edit", "D:\\edited\\", "txtPassword_Edit", "new", "txtEmail_Edit", "e@edited.test", "chkActive_Edit", "on", "btnSave", "Save");
        Assert.Equal("D:\\edited\\|new|1", site.Sql("SELECT path || '|' || password || '|' || active FROM domain WHERE id=?", id));
        Assert.EndsWith("/admin.aspx", Admin().Post(edit, "btnPurge", "Purge").Location);
        Assert.Equal(0L, site.Sql("SELECT (SELECT COUNT(*) FROM log WHERE domain_id=?) + (SELECT COUNT(*) FROM address WHERE domain_id=?)", id, id));
    }

    [Fact]
    public void TheListingsLinksEnableDisableAndDeleteADomain()
    {
        site.Sql("INSERT INTO domain (name, path, active) VALUES ('links.test', 'C:\\links\\', 1)");
        long id = Id("links.test");
        Assert.EndsWith("/admin.aspx", Admin().Get("admin.aspx?disable=" + id).Location);
        Assert.Equal(false, site.Sql("SELECT active FROM domain WHERE id=?", id));
        Assert.Contains("javascript:EnableDomain('" + id + "')", Admin().Get("admin.aspx").Body);
        Admin().Get("admin.aspx?enable=" + id);
        Assert.Equal(true, site.Sql("SELECT active FROM domain WHERE id=?", id));
        Admin().Get("admin.aspx?delete=" + id);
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
        Assert.Contains("key=\"actionTime\" value=\"15:15\"", site.Config);
        Assert.Equal("15:15", File.ReadAllText(Path.Combine(site.Bin, "settings.dat")).Trim());
        Assert.EndsWith("/admin.aspx", Admin().Post("config.aspx", "btnCancel", "Cancel").Location);
    }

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
        Assert.Contains("<option selected=\"selected\" value=\"12\">", shown.Body);
        Assert.Contains("<option selected=\"selected\" value=\"45\">", shown.Body);
        Assert.Contains("<option selected=\"selected\" value=\"PM\">", shown.Body);
        Assert.Contains(run.Db, shown.Body);
    }
}
