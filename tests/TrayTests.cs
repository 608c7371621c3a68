/*
 * Exercises the tray controller and the installer against an installed copy. TraySession starts an
 * X server and a tray, writes the services file that maps the service name to the installed exe,
 * and runs a Windows Forms message loop on an STA background thread. Tray loads the Controller
 * type from the built exe, creates it on that thread and reaches its private menu, icon, timer and
 * timer_Elapsed by reflection. Tests poll, click menu items or write processing.dat, then wait on
 * the icon text, the enabled items and the service's lock file. Each test closes its Tray and
 * stops the service so that the next one starts clean.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// A window session for the tray program: Xvfb with trayer as its tray, a thread that runs the
/// program's message loop as Program.Main does, and an installed copy whose service the tray
/// program controls, registered beside the program as the build does.
/// </summary>
public class TraySession : Installed
{
    readonly Process xvfb, trayer;
    /// <summary>
    /// The tray program looks the service up in this file, one name=path line per service.
    /// </summary>
    public readonly string Registry = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "services");
    public Control Ui;

    public TraySession()
    {
        // The pause gives the X server time to come up before DISPLAY points at it and trayer
        // connects.
        xvfb = Process.Start("Xvfb", ":97 -screen 0 800x600x24");
        Thread.Sleep(1500);
        Environment.SetEnvironmentVariable("DISPLAY", ":97");
        trayer = Process.Start("trayer", "--edge top --align right --widthtype pixel --width 100");
        // TrayTests moves this file aside to make the service lookup fail.
        File.WriteAllText(Registry, "eStats Xtreme=" + Path.Combine(Bin, "eStatsService.exe") + "\n");
        // The tray program runs from bin, where it reads processing.dat.
        Environment.CurrentDirectory = Bin;
        // The constructor blocks until Ui has a handle, because Invoke on a control without one
        // throws.
        ManualResetEvent ready = new ManualResetEvent(false);
        Thread thread = new Thread(() =>
        {
            Ui = new Control();
            Ui.CreateControl();
            ready.Set();
            // Application.Run with no form keeps the loop going until the process ends. The thread
            // is a background one so it doesn't keep the process alive, and it is STA as Windows
            // Forms needs.
            Application.Run();
        });
        thread.IsBackground = true;
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        ready.WaitOne();
    }

    /// <summary>
    /// Removes the services file and puts the working directory back to Repo before the base
    /// cleanup.
    /// </summary>
    public override void Dispose()
    {
        File.Delete(Registry);
        Environment.CurrentDirectory = Repo;
        base.Dispose();
        // Windows Forms keeps its X connection until the test process ends: the session goes then.
        Process.Start("setsid", "sh -c \"while kill -0 " + Process.GetCurrentProcess().Id + "; do sleep 1; done; kill "
            + xvfb.Id + " " + trayer.Id + "\"");
    }
}

/// <summary>The tray program's Controller, made on the session's message-loop thread as Program.Main makes it.</summary>
class Tray
{
    /// <summary>
    /// Loaded once. The controller's members are private, so everything below goes through
    /// reflection.
    /// </summary>
    static readonly Type ControllerType = Assembly.LoadFrom(Path.Combine(Installed.Built, "bin", "eStatsServiceController.exe")).GetType("eStatsServiceController.Controller");
    object controller;
    readonly Control ui;
    public ContextMenuStrip Menu { get { return (ContextMenuStrip)Field("menu"); } }
    public NotifyIcon Icon { get { return (NotifyIcon)Field("notifyIcon"); } }

    public Tray(TraySession session)
    {
        ui = session.Ui;
        // Created on the loop thread, through its non-public constructor, so its icon, menu and
        // timer belong to that thread.
        ui.Invoke((MethodInvoker)(() => controller = Activator.CreateInstance(ControllerType, true)));
    }

    object Field(string name) { return ControllerType.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(controller); }

    /// <summary>One of the timer's polls, made where the timer makes them: on the message-loop thread.</summary>
    public void Poll() { ui.Invoke((MethodInvoker)(() => ControllerType.GetMethod("timer_Elapsed", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(controller, new object[] { null, null }))); }

    /// <summary>
    /// BeginInvoke returns at once, so a handler that opens a window doesn't hold up the test,
    /// which then polls with Wait.
    /// </summary>
    public void Click(int item) { Menu.BeginInvoke((MethodInvoker)(() => Menu.Items[item].PerformClick())); }

    /// <summary>
    /// Gives up silently after 150 tries of 100 ms, about 15 s. Callers assert afterwards, so a
    /// timeout shows as a failed assert.
    /// </summary>
    public static void Wait(Func<bool> done) { for (int i = 0; i < 150 && !done(); i++) Thread.Sleep(100); }

    /// <summary>Leaves the tray as the test found it: the icon gone, its timer stopped.</summary>
    public void Close()
    {
        ((System.Timers.Timer)Field("timer")).Stop();
        // The timer is stopped first so no poll runs after the icon is disposed. Disposing on the
        // loop thread removes the icon from the tray.
        Menu.Invoke((MethodInvoker)(() => Icon.Dispose()));
    }
}

public class TrayTests : IClassFixture<TraySession>
{
    readonly TraySession session;

    public TrayTests(TraySession session) { this.session = session; }

    /// <summary>
    /// processing.dat holds "true" while logs are being processed and "false" otherwise.
    /// </summary>
    void WriteStatus(string status) { File.WriteAllText(Path.Combine(session.Bin, "processing.dat"), status + "\n"); }

    [Fact]
    public void EveryTenSecondsTheIconShowsTheServicesState()
    {
        Tray tray = new Tray(session);
        try
        {
            // Before setup, the service reads as stopped: item 2 (Start) is enabled and item 3
            // (Stop) is not.
            tray.Poll();
            Assert.Equal("eStats Xtreme is Stopped", tray.Icon.Text);
            Assert.True(tray.Menu.Items[2].Enabled);
            Assert.False(tray.Menu.Items[3].Enabled);
            session.Run("eSetupLoader.exe");
            // A poll sets the text, then Stop, then Start: wait for the last.
            Tray.Wait(() => tray.Icon.Text == "eStats Xtreme is idle." && !tray.Menu.Items[2].Enabled);
            Assert.Equal("eStats Xtreme is idle.", tray.Icon.Text);
            Assert.False(tray.Menu.Items[2].Enabled);
            Assert.True(tray.Menu.Items[3].Enabled);
            WriteStatus("true");
            Tray.Wait(() => tray.Icon.Text == "eStats Xtreme is processing logs.");
            Assert.Equal("eStats Xtreme is processing logs.", tray.Icon.Text);
            // With the services file moved aside, the lookup fails. It is moved back before the
            // assert so a failure doesn't leave it missing.
            File.Move(session.Registry, session.Registry + ".off");
            tray.Poll();
            File.Move(session.Registry + ".off", session.Registry);
            Assert.Equal("eStats Service failed or does not exist.", tray.Icon.Text);
        }
        finally
        {
            // Resets the status and stops the service, waiting for its lock file to go, so that
            // later tests find it stopped.
            WriteStatus("false");
            tray.Click(3);
            Tray.Wait(() => !File.Exists(Path.Combine(session.Bin, "eStatsService.exe.lock")));
            tray.Close();
        }
    }

    [Fact]
    public void StartAndStopFromTheMenu()
    {
        Tray tray = new Tray(session);
        string lockFile = Path.Combine(session.Bin, "eStatsService.exe.lock");
        // The poll sets which items are enabled; PerformClick on a disabled item does nothing.
        tray.Poll();
        tray.Click(2);
        Tray.Wait(() => File.Exists(lockFile));
        Assert.True(File.Exists(lockFile));
        tray.Poll();
        tray.Click(3);
        Tray.Wait(() => !File.Exists(lockFile));
        Assert.False(File.Exists(lockFile));
        tray.Close();
    }

    [Fact]
    public void AboutOpensFromTheMenuAndByDoubleClickingTheIcon()
    {
        Tray tray = new Tray(session);
        tray.Click(0);
        AssertAboutOpensAndCloses(tray);
        // OnDoubleClick is protected, so it is called by reflection on the loop thread.
        tray.Menu.BeginInvoke((MethodInvoker)(() => typeof(NotifyIcon).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tray.Icon, new object[] { EventArgs.Empty })));
        AssertAboutOpensAndCloses(tray);
        tray.Close();
    }

    static void AssertAboutOpensAndCloses(Tray tray)
    {
        Form about = null;
        // The lambda both polls and keeps the form it found.
        Tray.Wait(() => (about = Open()) != null);
        Assert.NotNull(about);
        string text = "";
        foreach (Control c in about.Controls) text += c.Text + "|";
        Assert.Contains("eStats Xtreme Service Controller|Version 1.0.0.0|Copyright", text);
        // The click runs on the form's thread. The About box must close afterwards, not just be
        // hidden.
        about.Invoke((MethodInvoker)(() => ((Button)about.AcceptButton).PerformClick()));
        Tray.Wait(() => Open() == null);
        Assert.Null(Open());
    }

    /// <summary>
    /// Finds the About box among the open forms by type name.
    /// </summary>
    static Form Open()
    {
        foreach (Form f in Application.OpenForms)
            if (f.GetType().Name == "AboutBox1") return f;
        return null;
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        // A separate process, since Quit ends the whole program.
        using (Process program = session.Start("eStatsServiceController.exe"))
        {
            // Gives the icon time to appear in the tray before the click.
            Thread.Sleep(5000);
            // A right click on the icon, alone at the right of the tray; Up then picks the menu's last item, Quit.
            Process.Start("xdotool", "mousemove 787 13 click 3 sleep 1 key Up Return").WaitForExit();
            bool ended = program.WaitForExit(10000);
            if (!ended) program.Kill();
            // Output is read after the exit. It must be empty, so any exception trace fails the
            // test.
            string output = program.StandardOutput.ReadToEnd() + program.StandardError.ReadToEnd();
            Assert.True(ended, "still running after Quit " + output);
            Assert.Equal(0, program.ExitCode);
            Assert.Equal("", output);
        }
    }
}

public class InstallerTests
{
    [Fact]
    public void InstallingWritesTheSettingsIntoWebConfigAndTheServicesConfig()
    {
        using (Installed site = new Installed())
        {
            File.Copy(Path.Combine(Installed.Repo, "eStatsSite", "web", "web.config"), Path.Combine(site.Root, "web.config"), true);
            // Arguments are the site root, then the mail host, user and password, the admin
            // password and the sender address.
            string output = site.Run("InstallExample.exe", site.Root + " mail.test mailer mailpw secret stats@mail.test");
            string config = File.ReadAllText(Path.Combine(site.Root, "web.config"));
            string db = site.Root + "\\data\\data.mdb";
            foreach (string setting in new[] { "dbPath\" value=\"" + db, "host\" value=\"mail.test", "username\" value=\"mailer",
                "password\" value=\"mailpw", "adminPwd\" value=\"secret", "from\" value=\"stats@mail.test" })
                Assert.True(config.Contains("key=\"" + setting + "\""), setting + output);
            // The service's own config gets the same dbPath.
            Assert.Contains("key=\"dbPath\" value=\"" + db + "\"", File.ReadAllText(Path.Combine(site.Bin, "eStatsService.exe.config")));
        }
    }
}
