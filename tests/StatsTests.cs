/*
 * Drives the statistics pages through the shared ProcessingRun of the "processed" collection,
 * mostly signed in as domain "1" and looking at the logs processed for Yesterday. Each test
 * fetches a page through Browser and checks its markup or text for counts, sizes, shares and links
 * derived from that day's data. Some tests first add rows with run.Sql to make a case the
 * processed logs don't have, such as an earlier year or a domain with sixty addresses.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The statistics pages, signed in as the site's owner, on the logs the service processed.</summary>
[Collection("processed")]
public class StatsTests
{
    readonly ProcessingRun run;
    static readonly DateTime Day = ProcessingRun.Yesterday;
    /// <summary>
    /// Numbers are unpadded: month 3, day 5 gives m=3&amp;d=5, which must match the links the pages
    /// write.
    /// </summary>
    static readonly string DayQuery = "y=" + Day.Year + "&m=" + Day.Month + "&d=" + Day.Day;

    public StatsTests(ProcessingRun run) { this.run = run; }

    /// <summary>
    /// Signs in as the owner of domain "1", whose logs the run processed.
    /// </summary>
    Browser Owner(string page) { return run.SignedIn("1").Get(page); }

    [Fact]
    public void TheSummaryShowsTheMonthsDailyBarsAndTheMonthAndYearTotals()
    {
        Browser page = Owner("default.aspx?y=" + Day.Year + "&m=" + Day.Month);
        Assert.Contains("VIEWS BY UNIQUE VISITORS FOR " + Day.ToString("MMMM yyyy").ToUpper(), page.Body);
        // Four visitors give a 100px bar, the full height, because that day is the busiest in the
        // month.
        Assert.Contains("<div>4</div><a href=\"log.aspx?" + DayQuery + "\" Style=\"height: 100px\"", page.Body);
        Assert.Contains("<div>305<br />KB</div><a href=\"log.aspx?" + DayQuery + "\"", page.Body);
        Assert.Matches("Unique Visitors:</td>\\s*<td[^>]*>4</td>", page.Body);
        Assert.Matches("Data \\(Outgoing\\):</td>\\s*<td[^>]*>297.85 KB</td>", page.Body);
        // The footer id is "m1" followed by month minus one, so month 3 gives "m12" and month 11
        // gives "m110".
        Assert.Contains("id=\"m1" + (Day.Month - 1) + "\" class=\"footer-highlight\"", page.Body);
    }

    [Fact]
    public void YearBarsAreScaledToTheBusiestYearAndLinkToTheOtherYears()
    {
        // A log a year earlier with 2 sessions, half of this year's 4.
        run.Sql("INSERT INTO log (domain_id, [date], session_count, processed) VALUES (1, ?, 2, 1)", new DateTime(Day.Year - 1, 6, 15));
        Browser page = Owner("default.aspx?y=" + Day.Year + "&m=" + Day.Month);
        // Bars scale to the busiest year: 2 of 4 sessions gives 50px against 100px. Other years
        // are links to their month 1, while the year shown is a span with class "hovered".
        Assert.Contains("<div>2</div><a href=\"default.aspx?y=" + (Day.Year - 1) + "&m=1\" Style=\"width: 27px; height: 50px\"", page.Body);
        Assert.Contains("<div>4</div><span class=\"hovered\" Style=\"width: 27px; height: 100px\">", page.Body);
        Assert.Contains("<div>2</div><span class=\"hovered\"", Owner("default.aspx?y=" + (Day.Year - 1) + "&m=6").Body);
    }

    [Fact]
    public void TheDailyLogShowsTheDaysSummaryAndTopLists()
    {
        Browser page = Owner("log.aspx?" + DayQuery);
        string text = page.Text;
        Assert.Contains("Daily Summary For " + Day.ToString("dddd, d MMMM yyyy"), text);
        // 305 entries; the map feed's hits for that day add up to the same figure.
        Assert.Matches("Entry Count:</td>\\s*<td[^>]*>305</td>", page.Body);
        foreach (string shown in new[] { "/index.htm", "/logo.gif", "Not Found", "Service Unavailable",
            "http://www.google.com/search?q=stats", "AUSTRALIA", "GERMANY", "UNKNOWN", "IE 6", "Windows XP" })
            Assert.Contains(shown, text);
        Assert.DoesNotContain("No logs were processed", text);
        // A day with no processed log shows the message instead of lists.
        Assert.Contains("No logs were processed", Owner("log.aspx?y=2001&m=1&d=1").Text);
    }

    [Fact]
    public void CountriesShowTheirHitsDataVisitorsAndShare()
    {
        Browser page = Owner("country.aspx");
        // Columns are country, hits, two data sizes, visitors and share: 2 of 4 visitors is
        // 50.00%, 1 is 25.00%.
        Assert.Contains("AUSTRALIA 302 58.98 KB 294.92 KB 2 50.00%", page.Text);
        Assert.Contains("GERMANY 2 400 B 1.95 KB 1 25.00%", page.Text);
        // Bar width is 4px per percent: 50% gives 200px and 25% gives 100px.
        Assert.Contains("style=\"width: 200px\" title=\"50.00%\"", page.Body);
        Assert.Contains("style=\"width: 100px\" title=\"25.00%\"", page.Body);
        // The c parameter narrows the addresses to one country.
        Browser germany = Owner("country.aspx?c=GERMANY");
        Assert.Contains("9.9.9.9", germany.Text);
        Assert.DoesNotContain("1.2.3.4", germany.Text);
    }

    [Fact]
    public void AddressesArePagedFiftyAtATime()
    {
        run.Sql("INSERT INTO domain (id, name) VALUES (3, 'many.test')");
        for (int i = 0; i < 60; i++)
            run.Sql("INSERT INTO address (domain_id, ip_address, country, [year], hits, data_in, data_out) VALUES (3, ?, 'FRANCE', 2006, ?, 1, 1)", "10.0.0." + i, 100 - i);
        Browser first = run.SignedIn("3").Get("country.aspx?c=FRANCE");
        Assert.Contains("1 to 50", first.Text);
        Assert.Contains("10.0.0.49", first.Text);
        Assert.DoesNotContain("10.0.0.50", first.Text);
        // The first page has no Previous button and the last has no Next. Page links keep c and
        // jump to the #con anchor.
        Assert.DoesNotContain("btnPrevious", first.Body);
        Assert.Contains("c=FRANCE&amp;page=2#con", first.Body);
        Browser last = run.SignedIn("3").Get("country.aspx?c=FRANCE&page=2");
        Assert.Contains("51 to 60", last.Text);
        Assert.Contains("10.0.0.59", last.Text);
        Assert.Contains("c=FRANCE&amp;page=1#con", last.Body);
        Assert.DoesNotContain("btnNext", last.Body);
    }

    [Fact]
    public void TheMapFeedGivesTheSitesCountryAndTheDaysCountries()
    {
        // Finds the day's log id; the date column is compared as a yyyy-MM-dd text.
        object id = run.Sql("SELECT id FROM log WHERE domain_id=1 AND date(date)=?", Day.ToString("yyyy-MM-dd"));
        // The feed gives the site's location, the country count, a doubled '&', then numbered
        // country, sessions and hits groups. Sessions 2+1+1 match the 4 visitors, and hits 302+2+1
        // match the 305 entries.
        Assert.Equal("locationz=AUSTRALIA&countries=3&&country_1=AUSTRALIA&sessions_1=2&hits_1=302"
            + "&country_2=GERMANY&sessions_2=1&hits_2=2&country_3=UNKNOWN&sessions_3=1&hits_3=1",
            Owner("getCountries.aspx?id=" + id).Body.Trim());
        // With no id the count is 0.
        Assert.StartsWith("locationz=AUSTRALIA&countries=0", Owner("getCountries.aspx").Body);
        // Another domain's log gives none of its countries.
        Assert.Equal("locationz=AUSTRALIA&countries=0&", Owner("getCountries.aspx?id=" + run.Sql("SELECT id FROM log WHERE domain_id=4")).Body.Trim());
    }

    [Fact]
    public void TheProcessingSummaryListsTheMonthsRuns()
    {
        // The date has an unpadded day and a padded month (day 5 of month 3 gives "5/03/"),
        // followed by two cells of 2 and a duration in seconds.
        string today = "<tr><td>" + DateTime.Now.Day + DateTime.Now.ToString("/MM/yyyy") + "[^<]*</td><td[^>]*>2</td><td[^>]*>2</td><td[^>]*>\\d+s</td>";
        // The processing summary is an admin page, so this signs in as "admin".
        Browser page = run.SignedIn("admin").Get("summary.aspx");
        Assert.Contains("<option selected=\"selected\" value=\"" + DateTime.Now.Year + "\">", page.Body);
        Assert.Matches(today, page.Body);
        Assert.Contains("<a href='admin.aspx'>Domain Listings</a><a href='config.aspx'>Configuration</a>", page.Body);
        // Display shows the month picked: this month's run, and no run in another month.
        string year = DateTime.Now.Year.ToString(), month = DateTime.Now.Month.ToString(), other = (DateTime.Now.Month % 12 + 1).ToString();
        // Posting another month lists no run rows and keeps that month selected; posting this
        // month back shows today's row again.
        Assert.DoesNotMatch("<tr><td>\\d", page.Post("summary.aspx", "ddlMonths", other, "ddlYears", year, "btnDisplay", "Display").Body);
        Assert.Contains("<option selected=\"selected\" value=\"" + other + "\">", page.Body);
        Assert.Matches(today, page.Post("summary.aspx", "ddlMonths", month, "ddlYears", year, "btnDisplay", "Display").Body);
    }
}
