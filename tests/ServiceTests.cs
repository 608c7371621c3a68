/*
 * Builds one processed installation and lets tests query its database. ProcessingRun adds domains,
 * country ranges and log rows, and writes log files in W3C extended format. It then runs the
 * loader under a German culture and schedules the service twice, a minute apart; the first run
 * meets a processing.dat it cannot write. It watches that file for a true-then-false change and
 * then starts the site. ServiceTests only read the database and the values recorded on the
 * fixture, while LoaderTests uses its own copy that is never started.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

/// <summary>
/// xUnit builds one ProcessingRun for every class in the "processed" collection and disposes it
/// after the last test, so the slow run happens once.
/// </summary>
[CollectionDefinition("processed")]
public class Processed : ICollectionFixture<ProcessingRun> { }

/// <summary>
/// Starts the installed service through the loader, with logs for two domains and settings.dat a
/// minute ahead, waits for the run to end, then starts the site on the processed logs.
/// </summary>
public class ProcessingRun : Installed
{
    /// <summary>
    /// Computed once from the UTC date; both the log headers and the test queries use it.
    /// </summary>
    public static readonly DateTime Yesterday = DateTime.UtcNow.Date.AddDays(-1);
    /// <summary>
    /// Holds each value read from processing.dat that differs from the one before it, in order.
    /// </summary>
    public readonly List<string> StatusSeen = new List<string>();
    public readonly string LoaderOutput;
    public readonly long UnprocessedRowsAfterStart;

    public ProcessingRun()
    {
        string logs = Path.Combine(Root, "logs"), inactive = Path.Combine(Root, "inactive");
        Directory.CreateDirectory(logs);
        Directory.CreateDirectory(inactive);
        // This domain is active and receives the files for yesterday, today, a stored date and a
        // missing field.
        Sql("INSERT INTO domain (name, path, password, email, active) VALUES ('stats.test', ?, 'pw', 'owner@stats.test', 1)", logs);
        // This domain is inactive, so any log row for domain 2 would show it had been processed.
        Sql("INSERT INTO domain (name, path, password, email, active) VALUES ('off.example.com', ?, 'pw', 'off@example.com', 0)", inactive);
        // A busy day: eleven countries, ZAMBIA the most visited and last by name, and more bytes out than an int holds.
        string busy = Path.Combine(Root, "busy");
        Directory.CreateDirectory(busy);
        // The fixed id 4 lets the busy-day test find its log row by domain_id.
        Sql("INSERT INTO domain (id, name, path, password, email, active) VALUES (4, 'busy.test', ?, 'pw', 'busy@busy.test', 1)", busy);
        string[] countries = { "AUSTRIA", "BELGIUM", "CANADA", "DENMARK", "EGYPT", "FRANCE", "GREECE", "HUNGARY", "INDIA", "JAPAN", "ZAMBIA" };
        StringBuilder busyLines = new StringBuilder();
        for (int i = 1; i <= countries.Length; i++)
        {
            Sql("INSERT INTO range (start_ip, end_ip, country) VALUES (?, ?, ?)", 335544320 + i, 335544320 + i, countries[i - 1]);
            // The first ten countries get one 1000-byte line each; ZAMBIA's lines are added below.
            if (i < countries.Length)
                busyLines.AppendLine(Line("20.0.0." + i, "/busy.htm", 200, "-"));
        }
        // Replaces sc-bytes 1000 with 2000000000; two such lines make 4000000000, more than
        // Int32.MaxValue.
        string zambia = Line("20.0.0.11", "/busy.htm", 200, "-").Replace(" 1000 200 ", " 2000000000 200 ");
        busyLines.AppendLine(zambia).AppendLine(zambia);
        Log(busy, "busy.log", Yesterday, Fields, busyLines.ToString());
        // 1.2.3.0 - 1.2.3.255, 9.9.9.9 alone, and 127.0.0.1, where www.stats.test is (.ci/run)
        Sql("INSERT INTO range (start_ip, end_ip, country) VALUES (16909056, 16909311, 'AUSTRALIA'), (151587081, 151587081, 'GERMANY'), (2130706433, 2130706433, 'AUSTRALIA')");
        // A processed row for stored.log's date, so that file is skipped.
        Sql("INSERT INTO log (domain_id, [date], processed) VALUES (1, ?, 1)", Day(-2));
        // An unprocessed row that should be deleted once the service starts.
        Sql("INSERT INTO log (domain_id, [date], processed) VALUES (1, ?, 0)", Day(-9));

        StringBuilder lines = new StringBuilder();
        lines.AppendLine(Line("1.2.3.4", "/index.htm", 200, "http://www.google.com/search?q=stats"));
        lines.AppendLine(Line("1.2.3.4", "/Index.HTM", 200, "http://www.example.com/index.htm"));
        lines.AppendLine(Line("9.9.9.9", "/shop.aspx", 404, "-"));
        lines.AppendLine(Line("9.9.9.9", "/app.php", 503, "-"));
        lines.AppendLine(Line("5.6.7.8", "/old.htm", 302, "-"));
        for (int i = 0; i < 300; i++)
            lines.AppendLine(Line("1.2.3.255", "/logo.gif", 200, "-"));
        Log(logs, "yesterday.log", Yesterday, Fields, lines.ToString());
        Log(logs, "today.log", DateTime.UtcNow.Date, Fields, Line("1.2.3.4", "/today.htm", 200, "-"));
        Log(logs, "stored.log", Day(-2), Fields, Line("1.2.3.4", "/stored.htm", 200, "-"));
        // Removes cs-bytes from the header only; the lines still carry the value.
        Log(logs, "nobytes.log", Day(-3), Fields.Replace(" cs-bytes", ""), Line("1.2.3.4", "/x.htm", 200, "-"));
        Log(inactive, "yesterday.log", Yesterday, Fields, Line("1.2.3.4", "/off.htm", 200, "-"));

        // The service runs under a culture that writes decimal commas and its own month names.
        Culture = "de_DE.UTF-8";
        LoaderOutput = Run("eSetupLoader.exe");
        // Gives the started service time to delete unprocessed rows before they are counted.
        Thread.Sleep(3000);
        UnprocessedRowsAfterStart = (long)Sql("SELECT COUNT(*) FROM log WHERE processed=0");

        // The first run finds processing.dat unwritable (a folder) and fails at its start; the next one must still run.
        string status = Path.Combine(Bin, "processing.dat");
        File.Delete(status);
        Directory.CreateDirectory(status);
        // Picks the next minute, or the one after when fewer than ten seconds remain, so
        // settings.dat is written before that minute begins.
        DateTime at = DateTime.Now.AddMinutes(DateTime.Now.Second > 50 ? 2 : 1);
        File.WriteAllText(Path.Combine(Bin, "settings.dat"), at.ToString("HH:mm") + "\n");
        // Waits past the start of the scheduled minute so the failing run has had its turn before
        // the folder is removed.
        while (DateTime.Now < at.AddSeconds(5))
            Thread.Sleep(100);
        Directory.Delete(status);
        at = at.AddMinutes(1);
        File.WriteAllText(Path.Combine(Bin, "settings.dat"), at.ToString("HH:mm") + "\n");
        DateTime until = at.AddMinutes(2);
        // Polls until a "true" has been seen and the latest value is "false", or until two minutes
        // after the second scheduled time.
        while (DateTime.Now < until && !(StatusSeen.Contains("true") && StatusSeen[StatusSeen.Count - 1] == "false"))
        {
            try
            {
                // ReadAllText throws an IOException while the file is missing or being written;
                // that poll is simply skipped.
                string seen = File.ReadAllText(status).Trim();
                if (seen.Length > 0 && (StatusSeen.Count == 0 || StatusSeen[StatusSeen.Count - 1] != seen))
                    StatusSeen.Add(seen);
            }
            catch (IOException) { }
            Thread.Sleep(10);
        }
        Thread.Sleep(4000);
        string config = Path.Combine(Root, "web.config");
        // Changes the file only if actionTime reads exactly 02:00.
        File.WriteAllText(config, File.ReadAllText(config).Replace("key=\"actionTime\" value=\"02:00\"", "key=\"actionTime\" value=\"12:45\""));
        // Uses its own port, apart from SiteRun.Port.
        StartSite(18090);
    }

    const string Fields = "date time s-ip cs-method cs-uri-stem cs-uri-query s-port c-ip cs(User-Agent) cs(Referer) sc-status sc-bytes cs-bytes time-taken cs-host";

    static DateTime Day(int days) { return DateTime.UtcNow.Date.AddDays(days); }

    static string Line(string ip, string stem, int status, string referer)
    {
        // Every line is a GET with sc-bytes 1000, cs-bytes 200 and time-taken 20. The tests expect
        // log rows dated by the file's #Date header, not by the line's 2000-01-01.
        return "2000-01-01 10:00:00 10.0.0.1 GET " + stem + " - 80 " + ip
            + " Mozilla/4.0+(compatible;+MSIE+6.0;+Windows+NT+5.1) " + referer + " " + status + " 1000 200 20 www.example.com";
    }

    static void Log(string dir, string name, DateTime date, string fields, string lines)
    {
        File.WriteAllText(Path.Combine(dir, name), "#Software: test\n#Date: " + date.ToString("yyyy-MM-dd")
            + " 00:00:00\n#Fields: " + fields + "\n" + lines);
    }
}

[Collection("processed")]
public class ServiceTests
{
    readonly ProcessingRun run;

    public ServiceTests(ProcessingRun run) { this.run = run; }

    /// <summary>
    /// Convert.ToInt64 turns a null from ExecuteScalar into 0.
    /// </summary>
    long Count(string sql, params object[] values) { return Convert.ToInt64(run.Sql(sql, values)); }

    /// <summary>
    /// date() cuts the stored date down to yyyy-MM-dd so it can be compared with the string.
    /// </summary>
    long YesterdayLog { get { return Count("SELECT id FROM log WHERE domain_id=1 AND date(date)=?", ProcessingRun.Yesterday.ToString("yyyy-MM-dd")); } }

    [Fact]
    public void TheServiceProcessesEachActiveDomainAtTheSetTime()
    {
        Assert.Equal("", run.LoaderOutput);
        Assert.Equal(new[] { "true", "false" }, run.StatusSeen.GetRange(run.StatusSeen.Count - 2, 2));
        long id = YesterdayLog;
        // The 5 lines plus 300 logo hits make 305 entries, each with 1000 bytes out.
        Assert.Equal(305, Count("SELECT entry_count FROM log WHERE id=? AND processed=1 AND is_valid=1", id));
        Assert.Equal(305 * 1000, Count("SELECT data_out FROM log WHERE id=?", id));
        Assert.Equal(4, Count("SELECT session_count FROM log WHERE id=?", id));
        Assert.Equal(0, Count("SELECT COUNT(*) FROM entry"));
        foreach (string top in new[] { "top_page", "top_nonpage", "top_error", "top_referer", "top_country", "top_os", "top_browser", "top_sengine" })
            Assert.True(Count("SELECT COUNT(*) FROM " + top + " WHERE log_id=?", id) > 0, top);
        // Every line has the same user agent, so one OS row holds all the hits.
        Assert.Equal(305, Count("SELECT hits FROM top_os WHERE log_id=? AND os_id=1", id));
        Assert.Equal(4, Count("SELECT COUNT(*) FROM address WHERE domain_id=1 AND year=?", ProcessingRun.Yesterday.Year));
        // Two active domains give two processed logs, and off.example.com is left out.
        Assert.Equal(1, Count("SELECT COUNT(*) FROM app_log WHERE domain_count=2 AND log_count=2"));
        Assert.Equal(1, Count("SELECT COUNT(*) FROM app_log"));
        Assert.Equal(2, Count("SELECT COUNT(*) FROM domain WHERE last_processed IS NOT NULL"));
        Assert.Equal(0, Count("SELECT COUNT(*) FROM log WHERE domain_id=2"));
    }

    [Fact]
    public void ABusyDaysTotalsAndTopTenAreKeptUnderADecimalCommaCulture()
    {
        long id = Count("SELECT id FROM log WHERE domain_id=4");
        // 10 × 1000 + 2 × 2000000000 = 4000010000.
        Assert.Equal(4000010000, Count("SELECT data_out FROM log WHERE id=?", id));
        Assert.Equal(4000000000, Count("SELECT data_out FROM address WHERE ip_address='20.0.0.11'"));
        Assert.Equal(2, Count("SELECT hits FROM top_country WHERE log_id=? AND country='ZAMBIA'", id));
        // 4000010000 / 12 hits is 333334166.666…, so size holds the mean per hit, stored as a
        // number despite the culture's decimal comma.
        Assert.Equal("12|333334166.667", run.Sql("SELECT hits || '|' || round([size], 3) FROM top_page WHERE log_id=?", id));
    }

    [Fact]
    public void OnStartLogRowsLeftUnprocessedAreDeleted()
    {
        Assert.Equal(0, run.UnprocessedRowsAfterStart);
    }

    [Fact]
    public void AFileForAStoredDateOrForTodayIsSkipped()
    {
        // Only the added processed row exists; stored.log added none.
        Assert.Equal(1, Count("SELECT COUNT(*) FROM log WHERE date(date)=?", DateTime.UtcNow.Date.AddDays(-2).ToString("yyyy-MM-dd")));
        Assert.Equal(0, Count("SELECT COUNT(*) FROM log WHERE date(date)=?", DateTime.UtcNow.Date.ToString("yyyy-MM-dd")));
    }

    [Fact]
    public void AFileLackingARequiredFieldLeavesItsLogInvalid()
    {
        Assert.Equal(0, Count("SELECT is_valid FROM log WHERE date(date)=?", DateTime.UtcNow.Date.AddDays(-3).ToString("yyyy-MM-dd")));
    }

    [Fact]
    public void PagesAreKnownLowerCaseExtensionsAndErrorsAre4xxOr5xx()
    {
        long id = YesterdayLog;
        // The pages are /index.htm, /shop.aspx, /app.php and /old.htm; /Index.HTM and /logo.gif
        // are not pages.
        Assert.Equal(4, Count("SELECT page_count FROM log WHERE id=?", id));
        Assert.Equal(1, Count("SELECT COUNT(*) FROM top_nonpage WHERE log_id=? AND page='/Index.HTM'", id));
        Assert.Equal(1, Count("SELECT COUNT(*) FROM top_page WHERE log_id=? AND page='/shop.aspx' AND error_count=1", id));
        Assert.Equal(2, Count("SELECT error_count FROM log WHERE id=?", id));
        // 404 and 503 count as errors, 302 does not.
        Assert.Equal(404 + 503, Count("SELECT SUM(error_code) FROM top_error WHERE log_id=?", id));
    }

    [Fact]
    public void CountriesComeFromTheRangeTableInclusiveElseUnknown()
    {
        Assert.Equal("AUSTRALIA", run.Sql("SELECT country FROM address WHERE ip_address='1.2.3.255'"));
        Assert.Equal("GERMANY", run.Sql("SELECT country FROM address WHERE ip_address='9.9.9.9'"));
        Assert.Equal("UNKNOWN", run.Sql("SELECT country FROM address WHERE ip_address='5.6.7.8'"));
        Assert.Equal(302, Count("SELECT hits FROM top_country WHERE country='AUSTRALIA'"));
    }
}

public class LoaderTests
{
    [Fact]
    public void TheLoaderPrintsWhyTheServiceCannotStart()
    {
        using (Installed site = new Installed())
        {
            // Without bin/services the loader fails to start the service and prints the exception.
            File.Delete(Path.Combine(site.Bin, "services"));
            Assert.Contains("InvalidOperationException", site.Run("eSetupLoader.exe"));
        }
    }
}
