/*
 * Exercises the site that SiteRun starts, through Browser over HTTP: sign-in, password retrieval
 * and change, registration, menus and a restart. The tests in the "site" collection share one
 * running copy with its database and web.config, so what one test writes the others can see.
 * SiteScriptTests uses a copy of its own to check that site.sh refuses to start when a port is
 * taken.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

/// <summary>
/// One SiteRun serves the whole collection and is stopped and deleted after the last test.
/// </summary>
[CollectionDefinition("site")]
public class Site : ICollectionFixture<SiteRun> { }

[Collection("site")]
public class SiteTests
{
    readonly SiteRun site;

    public SiteTests(SiteRun site) { this.site = site; }

    /// <summary>
    /// A new Browser has no cookies, so each call is a fresh anonymous visitor.
    /// </summary>
    static Browser User() { return new Browser(SiteRun.Port); }

    [Fact]
    public void AdminSignsInAndASiteOwnerIsRefusedWhileTheLicenceAnswers4()
    {
        // The right admin name and password give a 302 to admin.aspx.
        Browser admin = User().Post("login.aspx", "txtUsername", "admin", "txtPassword", "admin", "btnLogin", "Log In");
        Assert.Equal(302, admin.Status);
        Assert.EndsWith("/admin.aspx", admin.Location);

        Browser login = User().Get("login.aspx");
        Assert.Contains("Login Restricted To Admin Only", login.Text);
        Assert.Contains("frmStatsLogin.submit()", login.Body);
        Assert.DoesNotContain("lnkForgotPassword", login.Body);
        // pw is example.com's real password in the database, yet the owner is still refused.
        Assert.Contains("Invalid Domain or Password", User().Post("login.aspx", "txtUsername", "example.com", "txtPassword", "pw", "btnLogin", "Log In").Text);
    }

    [Fact]
    public void AWrongPasswordOrAnEmptyFieldIsRefused()
    {
        Browser wrong = User().Post("login.aspx", "txtUsername", "admin", "txtPassword", "nope", "btnLogin", "Log In");
        Assert.Equal(200, wrong.Status);
        Assert.Contains("Invalid Domain or Password", wrong.Text);
        // An empty password shows no invalid-password message, and the later Get of admin.aspx
        // still redirects to login, so no sign-in happened.
        Browser empty = User().Post("login.aspx", "txtUsername", "admin", "txtPassword", "", "btnLogin", "Log In");
        Assert.Equal(200, empty.Status);
        Assert.DoesNotContain("Invalid Domain or Password", empty.Text);
        Assert.Contains("login.aspx", empty.Get("admin.aspx").Location);
    }

    [Fact]
    public void RegistrationSavesThePostedClientId()
    {
        // Send posts raw form data without loading the page first, so no hidden fields go with it.
        Browser b = User().Send("updateregistration.aspx", "clientid=4321");
        Assert.EndsWith("/thankyou.htm", b.Location);
        Assert.Contains("key=\"clientid\" value=\"4321\"", site.Config);
        // A later post overwrites the value and leaves 0 in the shared web.config.
        User().Send("updateregistration.aspx", "clientid=0");
        Assert.Contains("key=\"clientid\" value=\"0\"", site.Config);
    }

    [Fact]
    public void AForgottenPasswordIsMailedToTheDomainsAddress()
    {
        // MailLog reads smtp.log in the run folder that sits beside Root.
        Assert.Contains("Password Sent.", User().Post("retrieve.aspx", "txtUsername", "example.com", "btnRetrieve", "Retrieve Password").Text);
        string mail = site.MailLog;
        Assert.Contains("owner@example.com", mail);
        Assert.Contains("Your Password is pw.", mail);
        // An unknown name gets an Invalid Domain message and no confirmation.
        Browser unknown = User().Post("retrieve.aspx", "txtUsername", "nosuch.com", "btnRetrieve", "Retrieve Password");
        Assert.Contains("Invalid Domain", unknown.Text);
        Assert.DoesNotContain("Password Sent.", unknown.Text);
    }

    [Fact]
    public void ASiteOwnerChangesTheirPassword()
    {
        // Adds domain id 50 with the password old.
        site.Sql("INSERT INTO domain (id, name, path, password) VALUES (50, 'change.example.com', '/tmp/change/', 'old')");
        // testlogin.aspx sets a forms ticket with the name 50.
        Browser owner = site.SignedIn("50");
        // A wrong current password, and then a mismatched confirmation, each leave the page at 200
        // and the stored password unchanged.
        owner.Post("password.aspx", "txtCurrent", "bad", "txtNew", "new", "txtConfirm", "new", "btnSave", "Save");
        Assert.Equal(200, owner.Status);
        owner.Post("password.aspx", "txtCurrent", "old", "txtNew", "new", "txtConfirm", "other", "btnSave", "Save");
        Assert.Equal(200, owner.Status);
        Assert.Equal("old", site.Sql("SELECT password FROM domain WHERE id=50"));
        owner.Post("password.aspx", "txtCurrent", "old", "txtNew", "new", "txtConfirm", "new", "btnSave", "Save");
        // Only the valid change redirects to default.aspx and stores the new password.
        Assert.True(owner.Location.EndsWith("/default.aspx"), owner.Status + owner.Body);
        Assert.Equal("new", site.Sql("SELECT password FROM domain WHERE id=50"));
    }

    [Fact]
    public void SigningOutEndsTheSession()
    {
        Browser owner = site.SignedIn("1");
        Assert.Equal(200, owner.Get("password.aspx").Status);
        Assert.EndsWith("/default.aspx", owner.Get("logout.aspx").Location);
        // password.aspx now redirects to login, so logging out removed the ticket.
        Assert.Contains("login.aspx", owner.Get("password.aspx").Location);
    }

    [Fact]
    public void TheFlagListHasOneLinePerCountry()
    {
        Browser admin = site.SignedIn("admin").Get("images.aspx");
        // SiteRun's three ranges name two countries, AUSTRALIA twice, so two flag images are
        // expected.
        Assert.True(2 == Regex.Matches(admin.Body, "<img src=\"images/flags/").Count, admin.Body);
        Assert.Contains("GERMANY.jpg", admin.Body);
    }

    [Fact]
    public void APathWithAug2006IsServedByTheLogPage()
    {
        Browser owner = site.SignedIn("1").Get("aug2006.htm");
        // The body names frmLog.Page_Load, which shows the log page's code answered the request.
        Assert.Contains("frmLog.Page_Load", owner.Body);
    }

    [Fact]
    public void EveryPageHasTheMenuItsPageGivesAndTheLicenceFooter()
    {
        Browser owner = site.SignedIn("1").Get("password.aspx");
        Assert.Contains("<a href='default.aspx'>Back</a><a style='border-top: solid 1px Gray' href='logout.aspx'>Log out</a>", owner.Body);
        // The footer appears both when signed in and on the anonymous login page.
        Assert.Contains("This trial version has expired.", owner.Text);
        Assert.Contains("This trial version has expired.", User().Get("login.aspx").Text);
    }

    [Fact]
    public void StartingTheRunningSiteAgainServesItAgain()
    {
        User().Get("login.aspx");
        // Running site.sh start on a copy that is already running exits with 0, and the site still
        // serves pages.
        Assert.Equal(0, site.StartSite(SiteRun.Port));
        Assert.Equal(200, User().Get("login.aspx").Status);
    }
}

public class SiteScriptTests
{
    [Fact]
    public void StartFailsWhenTheFastCgiServersPortIsTaken()
    {
        using (Installed site = new Installed())
        {
            // Holds 18101, one above the port given to StartSite, and expects site.sh to exit with
            // 1.
            TcpListener taken = new TcpListener(IPAddress.Loopback, 18101);
            taken.Start();
            // A background thread accepts and closes connections until Stop makes AcceptTcpClient
            // throw.
            new Thread(() => { try { while (true) taken.AcceptTcpClient().Close(); } catch (Exception) { } }) { IsBackground = true }.Start();
            try
            {
                Assert.Equal(1, site.StartSite(18100));
            }
            finally
            {
                // Releases the port even when the assertion fails.
                taken.Stop();
            }
        }
    }
}
