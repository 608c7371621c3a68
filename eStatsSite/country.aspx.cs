/*
 * Builds a per-domain country statistics page for the logged-in user, whose identity name is
 * parsed as the domain id; the admin account is redirected to admin.aspx instead. Page_Load opens
 * one shared OleDb connection, then runs the domain title step, the country summary table and,
 * when a c query value is present, a paged per-IP breakdown for that country, closing the
 * connection in finally afterwards. The summary first totals the distinct IP counts of every
 * country so that each bar can be scaled against the first row. The breakdown lays out one
 * Hits/Data In/Data Out column group per year found for the country. Rows and buttons link back to
 * this page through query strings built by CountryUrlValue.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public partial class frmCountry : System.Web.UI.Page
{
    /// <summary>
    /// Set once in Page_Load from the user name and passed to every helper; it is concatenated
    /// straight into SQL text, which works because it is an int.
    /// </summary>
    private int domain_id;
    /// <summary>
    /// Shared by every query on the page; it is only open inside the try in Page_Load, so the
    /// helpers must be called from there.
    /// </summary>
    private OleDbConnection conn;
    /// <summary>
    /// Only used by DisplayDomainName; the other methods create their own commands on the same
    /// connection.
    /// </summary>
    private OleDbCommand comm;
    
    protected void Page_Load(object sender, EventArgs e)
    {
        // The admin check must come before int.Parse, because "admin" is not numeric.
        if(this.Page.User.Identity.Name=="admin")
        {
            // Passing false does not end the response, so the return below is what stops the rest
            // of Page_Load from running for admin.
            Response.Redirect("admin.aspx",false);
            return;
        }

        // Any other non-numeric name throws here, before the try block, so the page's own error
        // output does not catch it.
        domain_id = int.Parse(this.Page.User.Identity.Name);

        conn = new OleDbConnection();
        conn.ConnectionString = Database.ConnectionString();

        comm = new OleDbCommand();
        comm.Connection = conn;

        // The steps run in order on the one open connection; if an earlier step throws, the later
        // steps are skipped and only the error text is written.
        try
        {
            conn.Open();
            DisplayDomainName(domain_id);
            loadCountryGraph(domain_id);

            if (Request.QueryString["c"] != null)
            {
                LoadCountryDetails(domain_id, Request.QueryString["c"]);
                
            }
        }
        catch (Exception ex)
        {
            Response.Write("Error: " + ex.Message);
        }
        finally
        {
            conn.Close();
        }
    
    }

    /// <summary>
    /// ExecuteScalar returns null when no domain row matches, so ToString throws; the empty catch
    /// then leaves the name blank and the title shows only its prefix.
    /// </summary>
    private void DisplayDomainName(int domain_id)
    {
        comm.CommandText = "SELECT name FROM [domain] WHERE id=" + domain_id.ToString();

        string domainName="";
        try
        {
            domainName = comm.ExecuteScalar().ToString();
        }
        catch
        {
        }

        lblDomainName.InnerHtml = domainName.Trim().ToUpper();

        title.Text = "eStats Xtreme :: " + domainName.Trim().ToUpper();
    }

    /// <summary>
    /// Fills the detail panel for one country. The country value is HTML-encoded for markup but
    /// passed raw as a query parameter, so the database sees the exact text from the query string.
    /// </summary>
    private void LoadCountryDetails(int domain_id, string country)
    {
        countryPanel.Visible = true;

        string countryHtml = HttpUtility.HtmlEncode(country);
        this.country.InnerHtml = "<img src=\"images/flags/" + countryHtml + ".jpg\" alt=\"" + countryHtml + "\" />&nbsp;&nbsp;<span style='font-size:14px;'>" + countryHtml + "</span>";

        OleDbDataAdapter adapter = new OleDbDataAdapter();
        adapter.SelectCommand = new OleDbCommand();
        adapter.SelectCommand.Connection = conn;
        // OleDb binds ? placeholders by position, so the "@country" name below is ignored and only
        // the order of added parameters matters. IPs are ranked by their total hits across all
        // years.
        adapter.SelectCommand.CommandText = @"SELECT address.ip_address
        FROM address
        GROUP BY address.domain_id, address.ip_address, address.country
        HAVING (((address.domain_id)=" + domain_id.ToString() + @") AND ((address.country)=?))
        ORDER BY Sum(address.hits) DESC";
        adapter.SelectCommand.Parameters.AddWithValue("@country", country);

        DataTable ipAddressTable = new DataTable();
        DataTable yearTable = new DataTable();
        
        try
        {
            adapter.Fill(ipAddressTable);

            // The year query reuses the same command and its country parameter, so the parameters
            // must not be cleared before this fill. The returned years become the column groups.
            adapter.SelectCommand.CommandText = @"SELECT address.year
            FROM address
            GROUP BY address.domain_id, address.country, address.year
            HAVING (((address.domain_id)=" + domain_id.ToString() + ") AND ((address.country)=?)) ORDER BY [year] ASC";

            adapter.Fill(yearTable);
        }
        catch (Exception ex)
        {
            Response.Write("Error: " + ex.Message);
        }

        // Rank and IP cells span both header rows; each year adds a three-column cell to the first
        // row and three sub-headings to the second, so the data rows below must add exactly three
        // cells per year.
        HtmlTableRow headerRow1 = new HtmlTableRow();

        HtmlTableCell hc1 = new HtmlTableCell();
        hc1.InnerHtml = "&nbspRank";
        hc1.Attributes.Add("class", "ip");
        hc1.RowSpan = 2;
        hc1.Width = "40px";

        headerRow1.Cells.Add(hc1);
        
        HtmlTableCell hc2 = new HtmlTableCell();
        hc2.InnerHtml = "&nbsp;IP ADDRESS";
        hc2.Attributes.Add("class", "ip");
        hc2.RowSpan = 2;
        hc2.Width = "150px";
        headerRow1.Cells.Add(hc2);

        HtmlTableRow headerRow2 = new HtmlTableRow();
        HtmlTableCell hc3 = new HtmlTableCell();
        hc3.InnerHtml = "";
        
        for (int i = 0; i < yearTable.Rows.Count; i++)
        {
            HtmlTableCell hc4 = new HtmlTableCell();
            hc4.InnerHtml =  yearTable.Rows[i]["year"].ToString();
            hc4.ColSpan = 3;
            hc4.Align = "center";
            
            // Year headings alternate between two classes so adjacent year groups can be told
            // apart.
            if(i%2==0)
                hc4.Attributes.Add("class", "year1");
            else
                hc4.Attributes.Add("class", "year2");

            headerRow1.Cells.Add(hc4);

            HtmlTableCell hc5 = new HtmlTableCell();
            hc5.InnerHtml = "Hits";
            hc5.Attributes.Add("class", "sub-heading");
            headerRow2.Cells.Add(hc5);

            HtmlTableCell hc5a = new HtmlTableCell();
            hc5a.InnerHtml = "Data In";
            hc5a.Attributes.Add("class", "sub-heading");
            headerRow2.Cells.Add(hc5a);

            HtmlTableCell hc5b = new HtmlTableCell();
            hc5b.InnerHtml = "Data Out";
            hc5b.Attributes.Add("class", "sub-heading");
            headerRow2.Cells.Add(hc5b);
        }
        

        tblCountry.Rows.Add(headerRow1);
        tblCountry.Rows.Add(headerRow2);

        //paging=====================================================================
        if (ipAddressTable.Rows.Count > 50)
        {
            paging.Visible = true;
            notice.Visible = true;
        }
        else
        {
            paging.Visible = false;
            notice.Visible = false;
        }


        // For example, with 120 IPs and page=3, p is 2, start_recs is 100, end_recs 150 is clamped
        // to 120, and the label reads "101 to 120". With no page value, the range is 0 to min(50,
        // count). With no IPs at all, both are 0 and the label reads "1 to 0".
        int num_recs = ipAddressTable.Rows.Count;
        int start_recs = 0;
        int end_recs = 0;
        int range = 50;

        if (Request.QueryString["page"] == null)
        {
            start_recs = 0;

            if (num_recs > range)
                end_recs = range;
            else
                end_recs = num_recs;
        }
        else
        {
            int p = int.Parse(Request.QueryString["page"]) - 1;
            start_recs = p * range;
             end_recs = start_recs + range;

            if (end_recs > num_recs)
                end_recs = num_recs;

        }

        lblStatus.Text = (start_recs + 1).ToString() + " to " + end_recs.ToString();

        // Previous is hidden on the first slice; otherwise it links to the current page number
        // minus one.
        if (start_recs == 0)
        {
            btnPrevious.Visible = false;
        }
        else
        {
            btnPrevious.Visible = true;
            btnPrevious.Attributes.Add("onclick", "window.location.href='country.aspx?c=" + CountryUrlValue(Request.QueryString["c"]) + "&page=" + (int.Parse(Request["page"]) - 1) + "#con'");
        }

        // Next is hidden once the slice reaches the last IP. With no page value the current page
        // is 1, so Next goes to page 2. The #con fragment keeps the view at the detail section.
        if (end_recs == num_recs)
        {
            btnNext.Visible = false;
        }
        else
        {
            btnNext.Visible = true;

            if (Request.QueryString["page"] != null)
            {
                btnNext.Attributes.Add("onclick", "window.location.href='country.aspx?c=" + CountryUrlValue(Request.QueryString["c"]) + "&page=" + (int.Parse(Request["page"]) + 1) + "#con'");
            }
            else
            {
                btnNext.Attributes.Add("onclick", "window.location.href='country.aspx?c=" + CountryUrlValue(Request.QueryString["c"]) + "&page=2#con'");
            }
        }

        //Individial IP on year Column=======
        for (int i = start_recs; i < end_recs; i++)
        {
            // i is the index across all IPs, so rank numbers continue across pages; for example,
            // page 2 starts at rank 51.
            HtmlTableRow dataRow = new HtmlTableRow();
            if (i % 2 == 1)
                dataRow.Attributes.Add("class", "alt");

            HtmlTableCell dataCell1 = new HtmlTableCell();
            dataCell1.InnerHtml = (i + 1).ToString();
            dataCell1.Attributes.Add("class","ip_class");
            dataRow.Cells.Add(dataCell1);

            string ip = ipAddressTable.Rows[i]["ip_address"].ToString();
            HtmlTableCell dataCell2 = new HtmlTableCell();
            dataCell2.InnerHtml = ip;
            dataCell2.Attributes.Add("class", "ip_class");
            dataRow.Cells.Add(dataCell2);

            // One query runs for each IP shown, so a full page issues 50 extra queries.
            DataTable addressTable = new DataTable();
            // Clearing drops the country parameter so that the single ? in the new text binds to
            // the IP. This changes the shared adapter command, so it must come after both earlier
            // fills.
            adapter.SelectCommand.Parameters.Clear();
            adapter.SelectCommand.CommandText = "SELECT hits, data_in, data_out, [year] FROM [address] WHERE domain_id=" + domain_id.ToString() + " AND ip_address=? ORDER BY [year] ASC";
            adapter.SelectCommand.Parameters.AddWithValue("@ip", ip);
          
            try
            {
                    adapter.Fill(addressTable);
            }
            catch (Exception ex)
            {
                Response.Write("Error: " + ex.Message);
            }


            // Each header year is matched against this IP's rows by string comparison; if several
            // rows share a year, the last one wins. Years with no row leave three empty cells,
            // which keeps the columns aligned with the headers.
            for (int j = 0; j < yearTable.Rows.Count; j++)
            {
                string headerYear = yearTable.Rows[j]["year"].ToString();

                int hits = 0;
                double data_in = 0.0;
                double data_out = 0.0;
                
                int found = 0;
                for (int k = 0; k < addressTable.Rows.Count; k++)
                {
                    string year = addressTable.Rows[k]["year"].ToString();

                    if (headerYear == year)
                    {
                        found = 1;
                        hits = int.Parse(addressTable.Rows[k]["hits"].ToString());
                        data_in = double.Parse(addressTable.Rows[k]["data_in"].ToString());
                        data_out = double.Parse(addressTable.Rows[k]["data_out"].ToString());
                    }
                }

                
                HtmlTableCell dataCell5 = new HtmlTableCell(); //hits
                HtmlTableCell dataCell6 = new HtmlTableCell(); //data in
                HtmlTableCell dataCell7 = new HtmlTableCell(); //data out
               
               

                dataCell5.Style.Add("padding-right", "10px");
                dataCell6.Style.Add("padding-right", "10px");
                dataCell7.Style.Add("padding-right", "10px");

                
                if (found > 0)
                {
                    dataCell5.InnerHtml = Functions.FormatCount(hits);
                    dataCell6.InnerHtml = Functions.FormatSize(data_in);
                    dataCell7.InnerHtml = Functions.FormatSize(data_out);
                    
                    dataCell5.Align = "Right";
                    dataCell6.Align = "Right";
                    dataCell7.Align = "Right";
                    
                }
                
                // Within each year group, only the Data Out cell gets the ip_class class.
                dataCell7.Attributes.Add("class", "ip_class");
                dataRow.Cells.Add(dataCell5);
                dataRow.Cells.Add(dataCell6);
                dataRow.Cells.Add(dataCell7);
                
            }
            
            tblCountry.Rows.Add(dataRow);

        }
    }

    /// <summary>
    /// The country ends up inside a URL that sits in a single-quoted JavaScript string in an
    /// onclick attribute, so it is URL-encoded first and then JavaScript-string-encoded. For
    /// example, "United States" becomes "United+States".
    /// </summary>
    private static string CountryUrlValue(string country)
    {
        return HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(country));
    }

    /// <summary>
    /// Counts the distinct IPs for one domain and country by counting the rows of a grouped
    /// subquery. Any failure is swallowed and returns 0, which then adds nothing to the page's IP
    /// total.
    /// </summary>
    private int getIPCount(int domain_id, string country)
    {

        OleDbCommand command = new OleDbCommand();
        command.Connection = conn;
        command.CommandText = @"SELECT COUNT(address.ip_address) FROM
        (SELECT address.ip_address
        FROM address
        GROUP BY address.ip_address, address.domain_id, address.country
        HAVING (((address.domain_id)=" + domain_id.ToString() + ") AND ((address.country)=?)))";
        command.Parameters.AddWithValue("@country", country);

        int ipCount = 0;
        try
        {
            ipCount = int.Parse(command.ExecuteScalar().ToString());
        }
        catch (Exception ex)
        {
        }

        return ipCount;
    }


    /// <summary>
    /// Produces one summary row per country, ordered by the number of address rows and then by
    /// hits, followed by a totals row. Bar widths are scaled against whichever country comes first
    /// in this order.
    /// </summary>
    private void loadCountryGraph(int domain_id)
    {

        OleDbDataAdapter adapter = new OleDbDataAdapter();
        adapter.SelectCommand = new OleDbCommand();
        adapter.SelectCommand.Connection = conn;
        adapter.SelectCommand.CommandText = @"SELECT address.country, Sum(address.hits) AS SumOfhits, Sum(address.data_out) AS SumOfdata_out, Sum(address.data_in) AS SumOfdata_in
        FROM address
        GROUP BY address.domain_id, address.country
        HAVING (((address.domain_id)=" + domain_id.ToString() + ")) ORDER BY Count(address.ip_address) DESC, Sum(address.hits) DESC";

        DataTable dataTable = new DataTable();

        try
        {
            adapter.Fill(dataTable);
        }
        catch (Exception ex)
        {
            Response.Write("Error: " + ex.Message);
        }
        // ipSum is the denominator for every percentage, and firstShare is the first row's share
        // that sets the 200px scale.
        int ipSum = 0;
        int ipOne = 0;
        double firstShare = 0.0;


        int totalHits = 0;
        double totalIn = 0;
        double totalOut = 0;

        //calculate IP total
        ArrayList ipCounts = new ArrayList();
        // Runs one count query per country before any row is built, so ipSum is complete by the
        // time firstShare and every ratio are taken.
        for (int i = 0; i < dataTable.Rows.Count; i++)
        {
            string country = dataTable.Rows[i]["country"].ToString();
            int count = getIPCount(domain_id, country);
            ipCounts.Add(count);
            ipSum = ipSum + count;
        }

        for (int i = 0; i < dataTable.Rows.Count; i++)
        {
            HtmlTableRow thisRow = new HtmlTableRow();
            // Row ids r0, r1, and so on are passed to the hover handlers so each row can be
            // referred to by its id.
            thisRow.ID = "r" + i.ToString();

            string country = dataTable.Rows[i]["country"].ToString();
            int ipCount = (int)ipCounts[i];

            if (i == 0)
            {
                ipOne = ipCount;
                // The bar width is scaled against the first row, which is drawn 200px wide, and
                // other rows are sized relative to it. For example, with ipSum=100 and a first
                // row of 40, firstShare is 0.4, so a row with 10 visitors gets ratio 0.1 and
                // (0.1/0.4)*200 = 50px.
                firstShare = (double)ipOne / (double)ipSum;
            }
           
            // The per-country sums are parsed from their text form and also added to the running
            // totals shown in the footer.
            int hits = int.Parse(dataTable.Rows[i]["SumOfhits"].ToString());
            double data_out = double.Parse(dataTable.Rows[i]["SumOfdata_out"].ToString());
            double data_in = double.Parse(dataTable.Rows[i]["SumOfdata_in"].ToString());

            totalHits = totalHits + hits;
            totalIn = totalIn + data_in;
            totalOut = totalOut + data_out;

            thisRow.Style.Add("cursor", "pointer");
            // Clicking a row reloads this page with that country in c, which is what triggers the
            // detail panel in Page_Load.
            thisRow.Attributes.Add("onclick", "location='country.aspx?c=" + CountryUrlValue(country) + "#con'");
            thisRow.Attributes.Add("onmouseover", "h1('" + thisRow.ID + "')");
            thisRow.Attributes.Add("onmouseout", "u1('" + thisRow.ID + "')");
            thisRow.Attributes.Add("title", "Click here to view the individual Visitors for this country.");

            HtmlTableCell cell1 = new HtmlTableCell();
            cell1.InnerHtml = (i + 1).ToString();
            cell1.Width = "25px";

            thisRow.Cells.Add(cell1);

            HtmlTableCell cell2 = new HtmlTableCell();
            string countryHtml = HttpUtility.HtmlEncode(country);
            cell2.InnerHtml = "<img src=\"images/flags/" + countryHtml + ".jpg\" alt=\"" + countryHtml + "\" />";
            cell2.Width = "40px";
            thisRow.Cells.Add(cell2);

            
            HtmlTableCell cell3 = new HtmlTableCell();
            cell3.InnerHtml = countryHtml;
            thisRow.Cells.Add(cell3);

            HtmlTableCell cell4 = new HtmlTableCell();
            cell4.InnerHtml = Functions.FormatCount(hits);
            cell4.Align = "Right";
            thisRow.Cells.Add(cell4);

            HtmlTableCell cell5 = new HtmlTableCell();
            cell5.InnerHtml = Functions.FormatSize(data_in);
            cell5.Align = "Right";
            thisRow.Cells.Add(cell5);

            HtmlTableCell cell5x = new HtmlTableCell();
            cell5x.InnerHtml = Functions.FormatSize(data_out);
            cell5x.Align = "Right";
            thisRow.Cells.Add(cell5x);

            HtmlTableCell cell7 = new HtmlTableCell();
            cell7.InnerHtml = Functions.FormatCount(ipCount);
            cell7.Align = "Right";
            cell7.Attributes.Add("Style", "padding-right:6px;");
            thisRow.Cells.Add(cell7);


            // The percentage uses two decimals; for example, 10 of 100 IPs shows as "10.00%", both
            // in the tooltip and as text.
            double ratio = (double)ipCount / (double)ipSum;
            int barWidth = (int)System.Math.Round((ratio / firstShare) * 200);

            HtmlTableCell cell6 = new HtmlTableCell();
            cell6.InnerHtml = "<span class=\"graph\" style=\"width: " + barWidth + "px\" title=\"" + ratio.ToString("0.00%") + "\"></span>" + ratio.ToString("0.00%");
            cell6.Attributes.Add("Style", "padding-left:6px;");
            thisRow.Cells.Add(cell6);

            tblCountries2.Rows.Add(thisRow);
        }

        
        // The footer's three empty cells sit under the rank, flag and country columns, so the
        // totals line up with hits, data in, data out and IP count. The last cell is always the
        // fixed text 100%.
        HtmlTableRow totalRow = new HtmlTableRow();
        totalRow.Attributes.Add("class", "header");

        HtmlTableCell cell2a = new HtmlTableCell();
        totalRow.Cells.Add(cell2a);

        HtmlTableCell cell3a = new HtmlTableCell();
        totalRow.Cells.Add(cell3a);

        HtmlTableCell cell3b = new HtmlTableCell();
        totalRow.Cells.Add(cell3b);

        HtmlTableCell cell4a = new HtmlTableCell();
        cell4a.InnerHtml = Functions.FormatCount(totalHits);
        cell4a.Align = "Right";
        totalRow.Cells.Add(cell4a);

        HtmlTableCell cell5a = new HtmlTableCell();
        cell5a.InnerHtml = Functions.FormatSize(totalIn);
        cell5a.Align = "Right";
        totalRow.Cells.Add(cell5a);

        HtmlTableCell cell5b = new HtmlTableCell();
        cell5b.InnerHtml = Functions.FormatSize(totalOut);
        cell5b.Align = "Right";
        totalRow.Cells.Add(cell5b);

        HtmlTableCell cell8a = new HtmlTableCell();
        cell8a.InnerHtml = Functions.FormatCount(ipSum);
        cell8a.Align = "Right";
        cell8a.Attributes.Add("Style", "padding-right:6px;");
        totalRow.Cells.Add(cell8a);

        HtmlTableCell cell8b = new HtmlTableCell();
        cell8b.InnerHtml = "100%";
        cell8b.Attributes.Add("Style", "padding-left:15px;");
        totalRow.Cells.Add(cell8b);

        tblCountries2.Rows.Add(totalRow);
    }

 }
