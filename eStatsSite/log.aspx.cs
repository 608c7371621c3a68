/*
 * Builds a one-day statistics report for the domain whose numeric id is the signed-in user's name,
 * for the day given by the d, m and y query-string values. Page_Load creates one OleDb connection
 * that a data adapter and a command share, and opens it once. It then calls the loaders in
 * sequence. Each loader rewrites the adapter's SelectCommand text, fills a new DataTable and
 * appends rows to an HTML table already on the page. loadSummary reads the day's log row and
 * passes its page count and outgoing-data total on as denominators for the percentage columns. Any
 * exception that reaches Page_Load hides the report panels and shows the no-logs message.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using StatsLib;

public partial class frmLog : System.Web.UI.Page
{
    /// <summary>
    /// Created on each request in Page_Load and shared by every loader; all of them assume the
    /// connection is already open.
    /// </summary>
    protected OleDbConnection conn;
    protected OleDbDataAdapter oda;
    protected OleDbCommand comm;

    /// <summary>
    /// Overwritten at the start of Page_Load and then used as the domain filter in every query this
    /// page runs.
    /// </summary>
    private int domain_id = 1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // These parses and the DateTime below run before the try block, so a non-numeric or
        // missing value raises out of Page_Load instead of reaching the no-logs branch.
        domain_id = int.Parse(this.Page.User.Identity.Name);
        int day = int.Parse(Request.QueryString["d"]);
        int month = int.Parse(Request.QueryString["m"]);
        int year = int.Parse(Request.QueryString["y"]);

        // The DateTime constructor throws ArgumentOutOfRangeException for an impossible date, such
        // as d=31 with m=2.
        summary.InnerHtml = "Daily Summary For " + new DateTime(year, month, day).ToLongDateString();

        // The adapter's SelectCommand and the scalar command share this connection, so one Open
        // call below serves every query.
        conn = new OleDbConnection();
        conn.ConnectionString = Database.ConnectionString();
        oda = new OleDbDataAdapter();
        oda.SelectCommand = new OleDbCommand();
        oda.SelectCommand.Connection = conn;
        comm = new OleDbCommand();
        comm.Connection = conn;

        try
        {
            conn.Open();
            // Hidden first and shown again only by the catch block, so a successful load never
            // displays the no-logs message.
            no_logs.Visible = false;
            // loadSummary runs first because it throws when the day has no log row, which stops
            // the remaining loaders and sends control to the catch. It also calls loadTopPages and
            // loadTopNonPages itself.
            loadSummary(day, month, year);
            DisplayDomainName(domain_id);
            loadTopErrors(year, month, day);
            loadTopReferers(year, month, day);
            loadTopCountries(year, month, day);
            loadTopOS(year, month, day);
            loadTopBrowsers(year, month, day);
            loadTopSE(year, month, day);
        }
        catch (Exception)
        {
            // Reached when any loader throws, most often when loadSummary finds no log row for the
            // requested day.
            no_logs.Visible = true;
            panels.Visible = false;
        }
        finally
        {
            // Runs on both success and failure, so the connection opened above is always closed.
            conn.Close();
        }
    }

    /// <summary>
    /// Shows the domain's name, trimmed and upper-cased, in the header and the page title. When no
    /// row matches, ExecuteScalar returns null and ToString throws NullReferenceException. That
    /// exception is swallowed, so name stays empty and the title gets only its fixed prefix.
    /// </summary>
    private void DisplayDomainName(int domain_id)
    {
        comm.CommandText = "SELECT name FROM [domain] WHERE id=" + domain_id.ToString();
        string name = "";
        try
        {
            name = comm.ExecuteScalar().ToString();
        }
        catch
        {
        }
        lblDomainName.InnerHtml = name.Trim().ToUpper();
        title.Text = "eStats Xtreme :: " + name.Trim().ToUpper();
    }

    /// <summary>
    /// Uses only the first matching log row. When none exists, Rows[0] throws
    /// IndexOutOfRangeException, and a DBNull column makes the Parse calls throw because its
    /// ToString is empty. In both cases the rethrow sends the error to Page_Load's catch, which
    /// shows the no-logs message.
    /// </summary>
    private void loadSummary(int day, int month, int year)
    {
        DataTable dt = new DataTable();

        // Comparing the year, month and day parts separately ignores any time of day stored in the
        // date column.
        oda.SelectCommand.CommandText = "SELECT * FROM log WHERE Year(date)=" + year + " AND Month(date)=" + month + " AND Day(date)=" + day + " AND domain_id=" + domain_id;

        try
        {
            oda.Fill(dt);

            string log_id = dt.Rows[0]["id"].ToString();
            // The same URL, carrying this log's id, goes to both movie elements: one through a
            // value attribute, the other through src.
            movie.Attributes.Add("value", "flash/map.swf?logid=" + log_id);
            movie2.Attributes.Add("src", "flash/map.swf?logid=" + log_id);

            double data_in = double.Parse(dt.Rows[0]["data_in"].ToString());
            double data_out = double.Parse(dt.Rows[0]["data_out"].ToString());
            // Total traffic is the sum of both directions; for example, 1500 in and 2500 out give
            // 4000, which is passed to FormatSize.
            double data = data_in + data_out;
            int entry_count = int.Parse(dt.Rows[0]["entry_count"].ToString());
            int error_count = int.Parse(dt.Rows[0]["error_count"].ToString());
            int page_count = int.Parse(dt.Rows[0]["page_count"].ToString());
            int session_count = int.Parse(dt.Rows[0]["session_count"].ToString());
            int searches = int.Parse(dt.Rows[0]["se_count"].ToString());

            double file_size = double.Parse(dt.Rows[0]["file_size"].ToString());
            long time_taken = long.Parse(dt.Rows[0]["time_taken"].ToString());
            DateTime end_time = (DateTime)dt.Rows[0]["end_time"];

            tdDataIn_Mon.InnerText = Functions.FormatSize(data_in);
            tdDataOut_Mon.InnerText = Functions.FormatSize(data_out);
            tdTotalData_Mon.InnerText = Functions.FormatSize(data);
            tdEntryCount_Mon.InnerText = Functions.FormatCount(entry_count);
            tdError_Mon.InnerText = Functions.FormatCount(error_count);
            tdPage_Mon.InnerText = Functions.FormatCount(page_count);
            tdSearch_Mon.InnerText = Functions.FormatCount(searches);
            tdSessions_Mon.InnerText = Functions.FormatCount(session_count);

            tdSize_Mon.InnerText = Functions.FormatSize(file_size);
            // The capture date is shown as day/month/year no matter what the server culture is.
            tdCaptured_Mon.InnerText = end_time.ToString("dd/MM/yyyy");
            tdTime_Mon.InnerText = Functions.FormatTime(time_taken);

            // These run inside the try, after the summary row has been read. page_count becomes
            // the denominator for page shares, and data_out becomes the denominator for the data
            // shares of non-page files.
            loadTopPages(year, month, day, page_count);
            loadTopNonPages(year, month, day, data_out);
        }
        catch (Exception ex)
        {
            // Rethrown so Page_Load's catch block handles the failure.
            throw ex;
        }
    }

    /// <summary>
    /// Lists at most ten referers, sorted by hits with ties ordered alphabetically by referer. If
    /// Fill fails, the error text is written to the response and the table stays empty, so the None
    /// row is shown.
    /// </summary>
    private void loadTopReferers(int year, int month, int day)
    {
        oda.SelectCommand.CommandText = "SELECT TOP 10 top_referer.* FROM log INNER JOIN top_referer ON log.id = top_referer.log_id WHERE Year(log.date)=" + year + " AND Month(log.date)=" + month + " AND Day(log.date)=" + day + " AND log.domain_id=" + domain_id + " ORDER BY hits DESC, referer ASC";
        DataTable dt = new DataTable();

        try
        {
            oda.Fill(dt);
        }
        catch (Exception ex)
        {
            Response.Write("Error: " + ex.ToString());
        }

        for (int i = 0; i < dt.Rows.Count; i++)
        {
            HtmlTableRow tr = new HtmlTableRow();
            HtmlTableCell td = new HtmlTableCell();
            string referer = dt.Rows[i]["referer"].ToString();
            string clean_referer = referer;

            // Only the visible text is cut, so a 150-character referer displays its first 100
            // characters plus "...", while the link target below keeps the full value.
            if (clean_referer.Length > 100)
            {
                clean_referer = clean_referer.Substring(0, 100) + "...";
            }

            // Encoding after truncation means the cut can't split an HTML entity.
            clean_referer = HttpUtility.HtmlEncode(clean_referer);

            // Only absolute http or https referers become links; anything else stays plain encoded
            // text.
            if (IsWebUrl(referer))
            {
                clean_referer = "<a href=\"" + HttpUtility.HtmlEncode(referer) + "\" target=\"_blank\">" + clean_referer + "</a>";
            }

            td.InnerHtml = clean_referer;
            tr.Cells.Add(td);

            HtmlTableCell td2 = new HtmlTableCell();
            td2.InnerHtml = dt.Rows[i]["hits"].ToString();
            td2.Style.Add("text-align", "right");
            td2.Style.Add("padding-right", "10px");
            tr.Cells.Add(td2);

            tblReferers.Rows.Add(tr);
        }

        // A single row after the loop means no data row was appended; that row is cleared and
        // replaced with one "None" cell.
        if (tblReferers.Rows.Count == 1)
        {
            HtmlTableRow tr = new HtmlTableRow();
            HtmlTableCell td = new HtmlTableCell();
            td.InnerHtml = "None";
            tr.Cells.Add(td);
            tblReferers.Rows.Clear();
            tblReferers.Rows.Add(tr);
        }
    }

    /// <summary>
    /// Uri.TryCreate returns false for null, for relative paths and for malformed text. Of the
    /// absolute URIs it accepts, only http and https pass, so an ftp address returns false.
    /// </summary>
    private static bool IsWebUrl(string url)
    {
        Uri uri;
        return Uri.TryCreate(url, UriKind.Absolute, out uri)
            && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
    }

    /// <summary>
    /// Has no TOP limit, so every country stored for the day is listed, sorted by hits and then by
    /// name. Each row holds four cells: flag, name, sessions and formatted hits.
    /// </summary>
    private void loadTopCountries(int year, int month, int day)
    {
        oda.SelectCommand.CommandText = "SELECT top_country.* FROM log INNER JOIN top_country ON log.id = top_country.log_id WHERE Year(log.date)=" + year + " AND Month(log.date)=" + month + " AND Day(log.date)=" + day + " AND log.domain_id=" + domain_id + " ORDER BY hits DESC, country ASC";
        DataTable dt = new DataTable();

        try
        {
            oda.Fill(dt);
        }
        catch (Exception ex)
        {
            Response.Write("Error: " + ex.ToString());
        }

        for (int i = 0; i < dt.Rows.Count; i++)
        {
            HtmlTableRow tr = new HtmlTableRow();
            string country = dt.Rows[i]["country"].ToString();

            HtmlTableCell td = new HtmlTableCell();
            // The flag image's file name is the country value itself with .jpg appended.
            td.InnerHtml = "<img src=\"images/flags/" + country + ".jpg\" alt='" + country + "' />";
            td.Width = "1%";
            tr.Cells.Add(td);

            HtmlTableCell td2 = new HtmlTableCell();
            td2.InnerHtml = "&nbsp;" + country;
            tr.Cells.Add(td2);

            HtmlTableCell td3 = new HtmlTableCell();
            td3.InnerHtml = dt.Rows[i]["sessions"].ToString();
            td3.Style.Add("padding-right", "10px");
            td3.Align = "right";
            tr.Cells.Add(td3);

            int hits = int.Parse(dt.Rows[i]["hits"].ToString());
            HtmlTableCell td4 = new HtmlTableCell();
            td4.InnerHtml = Functions.FormatCount(hits);
            td4.Style.Add("padding-right", "10px");
            td4.Align = "right";
            tr.Cells.Add(td4);

            tblCountries.Rows.Add(tr);
        }

        if (tblCountries.Rows.Count == 1)
        {
            HtmlTableRow tr = new HtmlTableRow();
            HtmlTableCell td = new HtmlTableCell();
            td.InnerHtml = "None";
            tr.Cells.Add(td);
            tblCountries.Rows.Clear();
            tblCountries.Rows.Add(tr);
        }
    }

    /// <summary>
    /// Each row's se_id picks both the display name from SearchEngines.List and the icon file under
    /// images/sengines. Rows are sorted by hits only.
    /// </summary>
    private void loadTopSE(int year, int month, int day)
    {
        oda.SelectCommand.CommandText = "SELECT top_sengine.* FROM log INNER JOIN top_sengine ON log.id = top_sengine.log_id WHERE Year(log.date)=" + year + " AND Month(log.date)=" + month + " AND Day(log.date)=" + day + " AND log.domain_id=" + domain_id + " AND se_id <> 5 ORDER BY hits DESC";
        DataTable dt = new DataTable();

        try
        {
            oda.Fill(dt);
        }
        catch (Exception ex)
        {
            Response.Write("Error: " + ex.ToString());
        }

        for (int i = 0; i < dt.Rows.Count; i++)
        {
            HtmlTableRow tr = new HtmlTableRow();
            HtmlTableCell td = new HtmlTableCell();
            string se_id = dt.Rows[i]["se_id"].ToString();
            // The id is parsed and used directly as the index into SearchEngines.List.
            string se_name = ((SearchEngine)SearchEngines.List[int.Parse(se_id)]).Name;

            td.InnerHtml = "<img src='images/sengines/" + se_id + ".png' alt='" + se_name + "' />&nbsp;" + se_name;
            tr.Cells.Add(td);

            HtmlTableCell td2 = new HtmlTableCell();
            td2.InnerHtml = dt.Rows[i]["sessions"].ToString();
            td2.Align = "right";
            td2.Style.Add("padding-right", "10px");
            tr.Cells.Add(td2);

            int hits = int.Parse(dt.Rows[i]["hits"].ToString());
            HtmlTableCell td3 = new HtmlTableCell();
            td3.InnerHtml = Functions.FormatCount(hits);
            td3.Align = "right";
            td3.Style.Add("padding-right", "10px");
            tr.Cells.Add(td3);

            tblSearchEngines.Rows.Add(tr);
        }

        // The same empty-table rule as the other loaders: a lone remaining row is replaced by a
        // "None" cell.
        if (tblSearchEngines.Rows.Count == 1)
        {
            HtmlTableRow tr = new HtmlTableRow();
            HtmlTableCell td = new HtmlTableCell();
            td.InnerHtml = "None";
            tr.Cells.Add(td);
            tblSearchEngines.Rows.Clear();
            tblSearchEngines.Rows.Add(tr);
        }
    }

    /// <summary>
    /// Follows the same pattern as the search-engine loader. browser_id is both the index into
    /// Browsers.List and the icon file name under images/browsers.
    /// </summary>
    private void loadTopBrowsers(int year, int month, int day)
    {
        oda.SelectCommand.CommandText = "SELECT top_browser.* FROM log INNER JOIN top_browser ON log.id = top_browser.log_id WHERE Year(log.date)=" + year + " AND Month(log.date)=" + month + " AND Day(log.date)=" + day + " AND log.domain_id=" + domain_id + " ORDER BY hits DESC";
        DataTable dt = new DataTable();

        try
        {
            oda.Fill(dt);
        }
        catch (Exception ex)
        {
            Response.Write("Error: " + ex.ToString());
        }

        for (int i = 0; i < dt.Rows.Count; i++)
        {
            HtmlTableRow tr = new HtmlTableRow();
            HtmlTableCell td = new HtmlTableCell();
            string browser_id = dt.Rows[i]["browser_id"].ToString();
            string browser_name = ((Browser)Browsers.List[int.Parse(browser_id)]).Name;

            td.InnerHtml = "<img src='images/browsers/" + browser_id + ".png' alt='" + browser_name + "' />&nbsp;" + browser_name;
            tr.Cells.Add(td);

            HtmlTableCell td2 = new HtmlTableCell();
            td2.InnerHtml = dt.Rows[i]["sessions"].ToString();
            td2.Align = "right";
            td2.Style.Add("padding-right", "10px");
            tr.Cells.Add(td2);

            int hits = int.Parse(dt.Rows[i]["hits"].ToString());
            HtmlTableCell td3 = new HtmlTableCell();
            td3.InnerHtml = Functions.FormatCount(hits);
            td3.Align = "right";
            td3.Style.Add("padding-right", "10px");
            tr.Cells.Add(td3);

            tblBrowsers.Rows.Add(tr);
        }

        if (tblBrowsers.Rows.Count == 1)
        {
            HtmlTableRow tr = new HtmlTableRow();
            HtmlTableCell td = new HtmlTableCell();
            td.InnerHtml = "None";
            tr.Cells.Add(td);
            tblBrowsers.Rows.Clear();
            tblBrowsers.Rows.Add(tr);
        }
    }

    /// <summary>
    /// Follows the same pattern again. os_id indexes OSS.List and names the icon under images/oss.
    /// </summary>
    private void loadTopOS(int year, int month, int day)
    {
        oda.SelectCommand.CommandText = "SELECT top_os.* FROM log INNER JOIN top_os ON log.id = top_os.log_id WHERE Year(log.date)=" + year + " AND Month(log.date)=" + month + " AND Day(log.date)=" + day + " AND log.domain_id=" + domain_id + " ORDER BY hits DESC";
        DataTable dt = new DataTable();

        try
        {
            oda.Fill(dt);
        }
        catch (Exception ex)
        {
            Response.Write("Error: " + ex.ToString());
        }

        for (int i = 0; i < dt.Rows.Count; i++)
        {
            HtmlTableRow tr = new HtmlTableRow();
            HtmlTableCell td = new HtmlTableCell();
            string os_id = dt.Rows[i]["os_id"].ToString();
            string os_name = ((OS)OSS.List[int.Parse(os_id)]).Name;

            td.InnerHtml = "<img src='images/oss/" + os_id + ".png' alt='" + os_name + "' />&nbsp;" + os_name;
            tr.Cells.Add(td);

            HtmlTableCell td2 = new HtmlTableCell();
            td2.InnerHtml = dt.Rows[i]["sessions"].ToString();
            td2.Align = "right";
            td2.Style.Add("padding-right", "10px");
            tr.Cells.Add(td2);

            int hits = int.Parse(dt.Rows[i]["hits"].ToString());
            HtmlTableCell td3 = new HtmlTableCell();
            td3.InnerHtml = Functions.FormatCount(hits);
            td3.Align = "right";
            td3.Style.Add("padding-right", "10px");
            tr.Cells.Add(td3);

            tblOS.Rows.Add(tr);
        }

        if (tblOS.Rows.Count == 1)
        {
            HtmlTableRow tr = new HtmlTableRow();
            HtmlTableCell td = new HtmlTableCell();
            td.InnerHtml = "None";
            tr.Cells.Add(td);
            tblOS.Rows.Clear();
            tblOS.Rows.Add(tr);
        }
    }

    /// <summary>
    /// Works in two passes over the same rows. The first finds the largest share of total, and the
    /// second draws each bar scaled so that share is 100px wide. For example, with total 200 and
    /// hits 50 and 20, the shares are 0.25 and 0.10, max is 0.25, and the widths are 100px and
    /// 40px.
    /// </summary>
    private void loadTopPages(int year, int month, int day, int total)
    {
        oda.SelectCommand.CommandText = "SELECT top_page.* FROM log INNER JOIN top_page ON log.id = top_page.log_id WHERE Year(log.date)=" + year + " AND Month(log.date)=" + month + " AND Day(log.date)=" + day + " AND log.domain_id=" + domain_id + " ORDER BY hits DESC, page ASC";
        DataTable dt = new DataTable();

        try
        {
            oda.Fill(dt);
        }
        catch (Exception ex)
        {
            Response.Write("Error: " + ex.ToString());
        }

        // Stays 0 when there are no rows; the second loop then never runs, so max is never used as
        // a divisor.
        double max = 0;

        for (int i = 0; i < dt.Rows.Count; i++)
        {
            int hits = int.Parse(dt.Rows[i]["hits"].ToString());
            double percent = (double)hits / (double)total;
            if (percent >= max)
            {
                max = percent;
            }
        }

        for (int i = 0; i < dt.Rows.Count; i++)
        {
            HtmlTableRow tr = new HtmlTableRow();
            HtmlTableCell td = new HtmlTableCell();
            string page = dt.Rows[i]["page"].ToString();

            td.InnerText = page;
            tr.Cells.Add(td);

            int hits = int.Parse(dt.Rows[i]["hits"].ToString());
            HtmlTableCell td2 = new HtmlTableCell();
            td2.InnerHtml = Functions.FormatCount(hits);
            td2.Style.Add("padding-right", "10px");
            td2.Align = "right";
            tr.Cells.Add(td2);

            int error_count = int.Parse(dt.Rows[i]["error_count"].ToString());
            HtmlTableCell td3 = new HtmlTableCell();
            td3.InnerHtml = Functions.FormatCount(error_count);
            td3.Style.Add("padding-right", "10px");
            td3.Align = "right";
            tr.Cells.Add(td3);

            double size = double.Parse(dt.Rows[i]["size"].ToString());
            HtmlTableCell td4 = new HtmlTableCell();
            // The stored size divided by 1024 and shown with two decimals; 2048 becomes "2.00 KB".
            td4.InnerHtml = (size / 1024).ToString("0.00 KB");
            td4.Style.Add("padding-right", "10px");
            td4.Align = "right";
            tr.Cells.Add(td4);

            // time_taken is divided by 1000 and labelled in seconds, so 1500 shows as "1.50 s".
            double time_taken = (double.Parse(dt.Rows[i]["time_taken"].ToString())) / 1000;

            HtmlTableCell td5 = new HtmlTableCell();
            td5.InnerHtml = time_taken.ToString("0.00 s");
            td5.Style.Add("padding-right", "10px");
            td5.Align = "right";
            tr.Cells.Add(td5);

            double percent = (double)hits / (double)total;
            // The bar width scales the share against the largest share, while the text and title
            // show the share of all pages, so the two numbers differ unless this row is the
            // largest.
            int width = (int)System.Math.Round(percent / max * 100);

            HtmlTableCell td6 = new HtmlTableCell();
            td6.InnerHtml = "<span class=\"graph\" style=\"width: " + width + "px\" title=\"" + percent.ToString("0.00%") + "\"></span>" + percent.ToString("0.00%");
            tr.Cells.Add(td6);

            tblTopPages.Rows.Add(tr);
        }

        if (tblTopPages.Rows.Count == 1)
        {
            HtmlTableRow tr = new HtmlTableRow();
            HtmlTableCell td = new HtmlTableCell();
            td.InnerHtml = "None";
            tr.Cells.Add(td);
            tblTopPages.Rows.Clear();
            tblTopPages.Rows.Add(tr);
        }
    }

    /// <summary>
    /// Ranks non-page files by hits but scales the bars by data sent, computed as size times hits
    /// over the day's outgoing total. For example, size 10240 with 3 hits is 30720; over a total of
    /// 61440 that is 0.5, shown as "50.00%".
    /// </summary>
    private void loadTopNonPages(int year, int month, int day, double total)
    {
        oda.SelectCommand.CommandText = "SELECT top_nonpage.* FROM log INNER JOIN top_nonpage ON log.id = top_nonpage.log_id WHERE Year(log.date)=" + year + " AND Month(log.date)=" + month + " AND Day(log.date)=" + day + " AND log.domain_id=" + domain_id + " ORDER BY hits DESC, page ASC";
        DataTable dt = new DataTable();

        try
        {
            oda.Fill(dt);
        }
        catch (Exception ex)
        {
            Response.Write("Error: " + ex.ToString());
        }

        // The first pass finds the largest data share, so the row that sent the most data gets a
        // 100px bar even if it isn't first by hits.
        double max = 0;

        for (int i = 0; i < dt.Rows.Count; i++)
        {
            int hits = int.Parse(dt.Rows[i]["hits"].ToString());
            double size = double.Parse(dt.Rows[i]["size"].ToString());
            double data_transferred = size * hits;
            double percent = data_transferred / total;

            if (percent >= max)
            {
                max = percent;
            }
        }

        for (int i = 0; i < dt.Rows.Count; i++)
        {
            HtmlTableRow tr = new HtmlTableRow();
            HtmlTableCell td = new HtmlTableCell();
            string page = dt.Rows[i]["page"].ToString();

            td.InnerText = page;
            tr.Cells.Add(td);

            int hits = int.Parse(dt.Rows[i]["hits"].ToString());
            HtmlTableCell td2 = new HtmlTableCell();
            td2.InnerHtml = Functions.FormatCount(hits);
            td2.Style.Add("padding-right", "10px");
            td2.Align = "right";
            tr.Cells.Add(td2);

            int error_count = int.Parse(dt.Rows[i]["error_count"].ToString());
            HtmlTableCell td3 = new HtmlTableCell();
            td3.InnerHtml = Functions.FormatCount(error_count);
            td3.Style.Add("padding-right", "10px");
            td3.Align = "right";
            tr.Cells.Add(td3);

            double size = double.Parse(dt.Rows[i]["size"].ToString());
            HtmlTableCell td4 = new HtmlTableCell();
            td4.InnerHtml = (size / 1024).ToString("0.00 KB");
            td4.Style.Add("padding-right", "10px");
            td4.Align = "right";
            tr.Cells.Add(td4);

            double time_taken = (double.Parse(dt.Rows[i]["time_taken"].ToString())) / 1000;

            HtmlTableCell td5 = new HtmlTableCell();
            td5.InnerHtml = time_taken.ToString("0.00 s");
            td5.Style.Add("padding-right", "10px");
            td5.Align = "right";
            tr.Cells.Add(td5);

            double data_transferred = size * hits;
            double percent = data_transferred / total;
            int width = (int)System.Math.Round(percent / max * 100);

            // When every row transferred nothing, max is 0 and percent / max is NaN. This override
            // keeps zero-data rows at width 0.
            if (data_transferred == 0)
            {
                width = 0;
            }

            HtmlTableCell td6 = new HtmlTableCell();
            // The title attribute repeats the share so it also appears when the pointer rests on
            // the bar.
            td6.InnerHtml = "<span title=\"" + percent.ToString("0.00%") + "\" class=\"graph\" style=\"width: " + width + "px\"></span>" + percent.ToString("0.00%");
            tr.Cells.Add(td6);

            tblTopNonPages.Rows.Add(tr);
        }

        if (tblTopNonPages.Rows.Count == 1)
        {
            HtmlTableRow tr = new HtmlTableRow();
            HtmlTableCell td = new HtmlTableCell();
            td.InnerHtml = "None";
            tr.Cells.Add(td);
            tblTopNonPages.Rows.Clear();
            tblTopNonPages.Rows.Add(tr);
        }
    }

    /// <summary>
    /// The inner join with the error table adds each code's description and drops rows whose code
    /// has no entry there. Rows are sorted by highest code first, then by hits, then by page name.
    /// Each row holds page, hits, code and description.
    /// </summary>
    private void loadTopErrors(int year, int month, int day)
    {
        oda.SelectCommand.CommandText = "SELECT top_error.*, error.description FROM log INNER JOIN (error INNER JOIN top_error ON error.code = top_error.error_code) ON log.id = top_error.log_id WHERE Year(log.date)=" + year + " AND Month(log.date)=" + month + " AND Day(log.date)=" + day + " AND log.domain_id=" + domain_id + " ORDER BY error_code DESC, hits DESC, page ASC";
        DataTable dt = new DataTable();

        try
        {
            oda.Fill(dt);
        }
        catch (Exception ex)
        {
            Response.Write("Error: " + ex.ToString());
        }

        for (int i = 0; i < dt.Rows.Count; i++)
        {
            HtmlTableRow tr = new HtmlTableRow();
            HtmlTableCell td = new HtmlTableCell();
            string page = dt.Rows[i]["page"].ToString();

            // InnerText encodes the page path, so characters in it are shown literally rather than
            // read as markup.
            td.InnerText = page;
            tr.Cells.Add(td);

            int hits = int.Parse(dt.Rows[i]["hits"].ToString());
            HtmlTableCell td2 = new HtmlTableCell();
            td2.InnerHtml = Functions.FormatCount(hits);
            td2.Style.Add("padding-right", "10px");
            td2.Align = "right";
            tr.Cells.Add(td2);

            HtmlTableCell td3 = new HtmlTableCell();
            td3.InnerHtml = dt.Rows[i]["error_code"].ToString();
            td3.Align = "center";
            tr.Cells.Add(td3);

            HtmlTableCell td4 = new HtmlTableCell();
            td4.InnerHtml = dt.Rows[i]["description"].ToString();
            tr.Cells.Add(td4);

            tblErrors.Rows.Add(tr);
        }

        // Replaces a lone remaining row with "None" when the day recorded no errors or the query
        // failed.
        if (tblErrors.Rows.Count == 1)
        {
            HtmlTableRow tr = new HtmlTableRow();
            HtmlTableCell td = new HtmlTableCell();
            td.InnerHtml = "None";
            tr.Cells.Add(td);
            tblErrors.Rows.Clear();
            tblErrors.Rows.Add(tr);
        }
    }
}
