using System;
using System.Diagnostics;
using System.IO;
using Mono.Data.Sqlite;

/// <summary>A fresh copy of the built program laid out as installed (site/), in a temp folder.</summary>
public class Installed : IDisposable
{
    public static readonly string Built = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../site"));
    public static readonly string Repo = Path.GetFullPath(Path.Combine(Built, ".."));
    public readonly string Root = Path.Combine(Path.GetTempPath(), "estats-" + Guid.NewGuid().ToString("N"));
    public string Bin { get { return Path.Combine(Root, "bin"); } }
    public string Db { get { return Path.Combine(Root, "data", "data.mdb"); } }

    /// <summary>The LANG the programs run under, when not the machine's.</summary>
    protected string Culture;

    public Installed()
    {
        foreach (string dir in Directory.GetDirectories(Built, "*", SearchOption.AllDirectories))
            Directory.CreateDirectory(dir.Replace(Built, Root));
        foreach (string file in Directory.GetFiles(Built, "*", SearchOption.AllDirectories))
            if (!file.EndsWith(".lock") && !file.EndsWith("data.mdb"))
                File.Copy(file, file.Replace(Built, Root));
        Sql(File.ReadAllText(Path.Combine(Repo, "data", "schema.sql")));
        // The tests' own sign-in, behind the licence refusal: a forms ticket for the name given.
        File.WriteAllText(Path.Combine(Root, "testlogin.aspx"), "<%@ Page Language=\"C#\" %><script runat=\"server\">"
            + "void Page_Load(object s, System.EventArgs e) { FormsAuthentication.SetAuthCookie(Request[\"id\"], false); }</script>");
        File.Copy(Path.Combine(Repo, "eStatsSite", "web", "web.config"), Path.Combine(Root, "web.config"), true);
        foreach (string config in new[] { Path.Combine(Bin, "eStatsService.exe.config"), Path.Combine(Root, "web.config") })
            File.WriteAllText(config, System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(config),
                "key=\"dbPath\" value=\"[^\"]*\"", "key=\"dbPath\" value=\"" + Db + "\"")
                .Replace("</configuration>", "<location path=\"testlogin.aspx\"><system.web><authorization><allow users=\"*\" /></authorization></system.web></location></configuration>"));
    }

    public object Sql(string sql, params object[] values)
    {
        using (SqliteConnection c = new SqliteConnection("Data Source=" + Db + ";Default Timeout=30"))
        {
            c.Open();
            SqliteCommand cmd = c.CreateCommand();
            cmd.CommandText = sql;
            foreach (object v in values)
                cmd.Parameters.Add(new SqliteParameter { Value = v });
            return cmd.ExecuteScalar();
        }
    }

    /// <summary>Starts a program of bin/ under Mono as its users do, from bin, with what it prints redirected.</summary>
    public Process Start(string exe, string args = "")
    {
        ProcessStartInfo info = new ProcessStartInfo("mono", exe + " " + args);
        info.WorkingDirectory = Bin;
        info.UseShellExecute = false;
        info.RedirectStandardOutput = true;
        info.RedirectStandardError = true;
        info.EnvironmentVariables["MONO_IOMAP"] = "all";
        if (Culture != null)
            info.EnvironmentVariables["LANG"] = Culture;
        info.EnvironmentVariables["MONO_EVENTLOG_TYPE"] = "local:" + Path.Combine(Root, "eventlog");
        return Process.Start(info);
    }

    /// <summary>Runs a program of bin/ to its end; returns what it printed on standard output.</summary>
    public string Run(string exe, string args = "")
    {
        using (Process p = Start(exe, args))
        {
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }
    }

    public int SitePort;

    /// <summary>Starts (or restarts) this copy of the site as the README does, on its own port; returns site.sh's exit code.</summary>
    public int StartSite(int port)
    {
        SitePort = port;
        return SiteScript("start");
    }

    int SiteScript(string command)
    {
        ProcessStartInfo info = new ProcessStartInfo("bash", "site.sh " + command);
        info.WorkingDirectory = Repo;
        info.UseShellExecute = false;
        info.EnvironmentVariables["SITE"] = Root;
        info.EnvironmentVariables["PORT"] = SitePort.ToString();
        using (Process p = Process.Start(info))
        {
            p.WaitForExit();
            return p.ExitCode;
        }
    }

    /// <summary>A browser signed in as this name (a domain id, or admin) through the tests' own page.</summary>
    public Browser SignedIn(string name)
    {
        return new Browser(SitePort).Get("testlogin.aspx?id=" + name);
    }

    public virtual void Dispose()
    {
        if (SitePort != 0)
        {
            SiteScript("stop");
            Directory.Delete(Root + ".run", true);
        }
        string lockFile = Path.Combine(Bin, "eStatsService.exe.lock");
        if (File.Exists(lockFile))
            Process.Start("kill", "-TERM " + File.ReadAllText(lockFile).Trim()).WaitForExit();
        for (int i = 0; i < 100 && File.Exists(lockFile); i++)
            System.Threading.Thread.Sleep(100);
        Directory.Delete(Root, true);
    }
}
