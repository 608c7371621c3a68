/*
 * Builds the statistics dashboard for the signed-in domain: the numeric user name picks the
 * domain, and the y and m query values pick the month and year shown. Page_Load opens one OleDb
 * connection, then calls the loaders in a fixed order, and each loader writes HTML into the page's
 * labels, cells and tables. The summaries and daily graphs reuse one shared command by overwriting
 * its text, while the month and year charts fill a DataTable through their own command on the same
 * connection. The daily graphs run one query per day and scale each bar against the largest value,
 * so the tallest bar is 100px high. A query error inside a loader is written into the response,
 * and the next loader still runs.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Collections;

public partial class frmDefault : System.Web.UI.Page
{
    /// <summary>
    /// Numeric id of the domain, parsed from the user name; every query filters log rows by it.
    /// </summary>
    int domain_id;

    /// <summary>
    /// Opened once in Page_Load and closed in its finally block; every loader needs it open.
    /// </summary>
    OleDbConnection conn;
    /// <summary>
    /// Shared by DisplayDomainName, both summaries and the three daily graphs, which run strictly
    /// one after another because an open reader on it blocks its next use.
    /// </summary>
    OleDbCommand comm;


    protected void Page_Load(object sender, EventArgs e)
    {
        // The admin account has no numeric id, so it goes to the admin page; Redirect with true
        // ends the response here, so the int.Parse below is never reached for it.
        if (Page.User.Identity.Name == "admin")
        {
            Response.Redirect("admin.aspx", true);
        }

        // Any other user name must be an integer domain id.
        domain_id = int.Parse(Page.User.Identity.Name);

        DateTime dt = System.DateTime.Now;
        int month = dt.Month;
        int year = dt.Year;

        // With neither y nor m, the current month is shown; if either is present both are parsed,
        // so the links built by the month and year charts always carry both.
        if (Request.QueryString["y"] != null || Request.QueryString["m"] != null)
        {
            month = int.Parse( Request.QueryString["m"] );
            year = int.Parse( Request.QueryString["y"] );
        }
        
        // The connection string comes from Database; the connection stays open across all loaders.
        conn = new OleDbConnection();
        conn.ConnectionString = Database.ConnectionString();

        comm = new OleDbCommand();
        comm.Connection = conn;

        try
        {
            conn.Open();

            // Each loader catches its own query errors, so one failing table does not stop the
            // rest. A month outside 1 to 12 makes DateTime throw in loadSessionGraph outside its
            // try, which the catch below reports, skipping every loader after it.
            DisplayDomainName(domain_id);
            loadSessionGraph(month, year);
            loadPageGraph(month, year);
            loadSummaryMonth(month, year);
            loadBandwidthGraph(month, year);
            
            // The year summary and the month chart depend only on the year; loadByYear spans all
            // years.
            loadSummaryYear(year);

            loadByMonth( year );
            loadByYear();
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


    void DisplayDomainName(int domain_id)
    {
        // When no domain row matches, ExecuteScalar returns null and ToString throws inside the
        // empty catch. That leaves name empty, so the label and title show only their fixed text.
        comm.CommandText = "SELECT name FROM [domain] WHERE id=" + domain_id.ToString();
        String name = "";

        try
        {
            name = comm.ExecuteScalar().ToString();
        }
        catch { }


        lblDomainName.InnerHtml = name.Trim().ToUpper();
        title.Text = "eStats Xtreme :: " + name.Trim().ToUpper();
    }


    /// <summary>
    /// Fills the monthly summary cells from a single aggregate row.
    /// </summary>
    void loadSummaryMonth(int month, int year)
    {
        lblSummary_Month.InnerHtml = "SUMMARY FOR " + new DateTime(year, month, 1).ToString("MMMM yyyy").ToUpper();

        // The query groups by domain, month, year, processed and is_valid, and HAVING pins every
        // group key, so at most one row comes back. It holds the totals over the domain's
        // processed, valid log rows for that month, and Count gives how many such log rows there
        // are.
        comm.CommandText = "SELECT " +
                "Count(log.domain_id) AS CountOfdomain_id, " +
                "Sum(log.file_size) AS SumOffile_size, " +
                "Sum(log.time_taken) AS SumOftime_taken, " +
                "Sum(log.data_out) AS SumOfdata_out, " +
                "Sum(log.data_in) AS SumOfdata_in, " +
                "Sum(log.entry_count) AS SumOfentry_count, " +
                "Sum(log.page_count) AS SumOfpage_count, " +
                "Sum(log.session_count) AS SumOfsession_count, " +
                "Sum(log.se_count) AS SumOfse_count, " +
                "Sum(log.error_count) AS SumOferror_count, " +
                "Sum(log.nonpage_count) AS SumOfnonpage_count " +
                "FROM log " +
                "GROUP BY log.domain_id, Month([date]), Year([date]), log.processed, log.is_valid " +
                "HAVING (((log.domain_id)=" + domain_id.ToString() + ") " +
                "AND ((Month([date]))=" + month.ToString() + ") " +
                "AND ((Year([date]))=" + year.ToString() + ") " +
                "AND ((log.processed)=Yes) AND ((log.is_valid)=Yes));";


        OleDbDataReader rs = null;

        try
        {
            rs = comm.ExecuteReader();

            // Runs at most once; with no matching row the cells keep whatever the markup holds.
            while (rs.Read())
            {
                Int32 countV = Int32.Parse(rs["CountOfdomain_id"].ToString());

                double dataIn = double.Parse(rs["SumOfdata_in"].ToString());
                double dataOut = double.Parse(rs["SumOfdata_out"].ToString());

                // Total traffic is incoming plus outgoing: for example, 1,500 in and 8,500 out
                // gives 10,000 before FormatSize.
                double total = dataIn + dataOut;

                Int32 entryV = Int32.Parse(rs["SumOfentry_count"].ToString());
                Int32 errorV = Int32.Parse(rs["SumOferror_count"].ToString());
                Int32 pageV = Int32.Parse(rs["SumOfpage_count"].ToString());
                Int32 sessionV = Int32.Parse(rs["SumOfsession_count"].ToString());
                Int32 searchV = Int32.Parse(rs["SumOfse_count"].ToString());

                double sizeV = double.Parse(rs["SumOffile_size"].ToString());
                // The time sum is read as a long because FormatTime takes one.
                long timeV = long.Parse(rs["SumOftime_taken"].ToString());


                tdNoLogs_Mon.InnerText = countV.ToString();

                tdEntryCount_Mon.InnerText = Functions.FormatCount(entryV);
                tdError_Mon.InnerText = Functions.FormatCount(errorV);
                tdPage_Mon.InnerText = Functions.FormatCount(pageV);
                tdSessions_Mon.InnerText = Functions.FormatCount(sessionV);
                tdSearch_Mon.InnerText = Functions.FormatCount(searchV);

                tdDataOut_Mon.InnerText = Functions.FormatSize(dataOut);
                tdDataIn_Mon.InnerText = Functions.FormatSize(dataIn);
                tdTotal_Mon.InnerText = Functions.FormatSize(total);
                tdTime_Mon.InnerText = Functions.FormatTime(timeV);
                tdSize_Mon.InnerText = Functions.FormatSize(sizeV);

            }

            rs.Close();
        }
        catch (Exception ex)
        {
            Response.Write("Error: " + ex.Message);
        }
        finally
        {
            // A value that fails to parse must not leave the reader open on the shared command.
            if (rs != null) rs.Close();
        }
    }


    /// <summary>
    /// Same layout as loadSummaryMonth, but the query groups by year only, so the totals span all
    /// twelve months and go into the _Yr cells.
    /// </summary>
    void loadSummaryYear(int year)
    {
        lblSummary_Year.InnerHtml = "SUMMARY FOR " + year.ToString();

        comm.CommandText = "SELECT " +
                "Count(log.domain_id) AS CountOfdomain_id, " +
                "Sum(log.file_size) AS SumOffile_size, " +
                "Sum(log.time_taken) AS SumOftime_taken, " +
                "Sum(log.data_out) AS SumOfdata_out, " +
                "Sum(log.data_in) AS SumOfdata_in, " +
                "Sum(log.entry_count) AS SumOfentry_count, " +
                "Sum(log.page_count) AS SumOfpage_count, " +
                "Sum(log.session_count) AS SumOfsession_count, " +
                "Sum(log.se_count) AS SumOfse_count, " +
                "Sum(log.error_count) AS SumOferror_count, " +
                "Sum(log.nonpage_count) AS SumOfnonpage_count " +
            
                "FROM log " +
                "GROUP BY log.domain_id, Year([date]), log.processed, log.is_valid " +
                "HAVING (((log.domain_id)=" + domain_id.ToString() + ") " +
                "AND ((Year([date]))=" + year.ToString() + ") " +
                "AND ((log.processed)=Yes) AND ((log.is_valid)=Yes));";


        OleDbDataReader rs = null;

        try
        {
            rs = comm.ExecuteReader();

            while (rs.Read())
            {
                Int32 countV = Int32.Parse(rs["CountOfdomain_id"].ToString());

                double dataIn = double.Parse(rs["SumOfdata_in"].ToString());
                double dataOut = double.Parse(rs["SumOfdata_out"].ToString());

                double total = dataIn + dataOut;

                Int32 entryV = Int32.Parse(rs["SumOfentry_count"].ToString());
                Int32 errorV = Int32.Parse(rs["SumOferror_count"].ToString());
                Int32 pageV = Int32.Parse(rs["SumOfpage_count"].ToString());
                Int32 sessionV = Int32.Parse(rs["SumOfsession_count"].ToString());
                Int32 searchV = Int32.Parse(rs["SumOfse_count"].ToString());

                double sizeV = double.Parse(rs["SumOffile_size"].ToString());
                long timeV = long.Parse(rs["SumOftime_taken"].ToString());


                tdNoLogs_Yr.InnerText = countV.ToString();

                tdEntryCount_Yr.InnerText = Functions.FormatCount(entryV);
                tdError_Yr.InnerText = Functions.FormatCount(errorV);
                tdPage_Yr.InnerText = Functions.FormatCount(pageV);
                tdSessions_Yr.InnerText = Functions.FormatCount(sessionV);
                tdSearch_Yr.InnerText = Functions.FormatCount(searchV);

                tdDataOut_Yr.InnerText = Functions.FormatSize(dataOut);
                tdDataIn_Yr.InnerText = Functions.FormatSize(dataIn);
                tdTotal_Yr.InnerText = Functions.FormatSize(total);
                tdTime_Yr.InnerText = Functions.FormatTime(timeV);
                tdSize_Yr.InnerText = Functions.FormatSize(sizeV);
                
            }

            rs.Close();
        }
        catch (Exception ex)
        {
            Response.Write("Error: " + ex.Message);
        }
        finally
        {
            // A value that fails to parse must not leave the reader open on the shared command.
            if (rs != null) rs.Close();
        }
    }


    void loadSessionGraph(int month, int year)
    {
        // Sets both the number of bars and the number of queries: for example, 29 for February
        // 2024.
        int maxDay = DateTime.DaysInMonth(year, month);

        lblViews_Sessions.InnerHtml = "VIEWS BY UNIQUE VISITORS FOR " + new DateTime(year, month, 1).ToString("MMMM yyyy").ToUpper();



        // Maps day number to count; the query loop fills it and the drawing loop reads it.
        Hashtable h = new Hashtable();
        int max = 0;

        // gets the values
        try
        {
            // One query per day. The whole loop sits in one try, so an error stops at that day and
            // no later day is added to h.
            for (int i = 1; i <= maxDay; i++)
            {
                comm.CommandText =  "SELECT session_count FROM log WHERE domain_id = " + domain_id.ToString() + 
                                    " AND Year(date)=" + year.ToString() +
                                    " AND Month(date)=" + month.ToString() +
                                    " AND Day(date)=" + i.ToString();

                // convert result to int and if it is bigger than the current most
                // overwrite it

                object value = comm.ExecuteScalar();

                // No row for the day gives a null scalar and a count of 0; when several rows
                // match, ExecuteScalar reads only the first.
                int count = 0;

                if (value != null)
                {
                    count = int.Parse( value.ToString() );
                }

                // Keeps the month's largest day, which becomes the 100px reference.
                if (count >= max)
                {
                    max = count;
                }

                h.Add(i, count);
            }
        }
        catch (Exception ex)
        {
            Response.Write("Error: " + ex.Message);
        }

        HtmlTableRow tr1 = new HtmlTableRow();

        HtmlTableRow tr3 = new HtmlTableRow();
        tr3.Attributes.Add("class", "table-footer");




        // Year, Month, Day, ID, Height, for - ToolTip, onmouseover - id, onmouseout - id
        
        for (int i = 1; i <= maxDay; i++)
        {
            // create the bars
            HtmlTableCell td3 = new HtmlTableCell();

            // A day missing from h makes the unboxing cast throw; the empty catch leaves y at 0,
            // so the day gets an empty cell.
            int y = 0;
            try
            {
                y = (int)h[i];
            }
            catch { }
            

            // The bar height in px is the day's share of the largest day: 45 of 300 gives p = 15
            // and a 15px bar, and the largest day gets 100px.
            double p = ((double)y / (double)max) * 100.0;
            int x = (int)p;

            // A day with any visitors keeps at least a 1px bar, as in the page and bandwidth graphs.
            if (x == 0 && p > 0)
                x = 1;

            // The count sits above a link to that day's log page; the mouse handlers receive the
            // id of this day's footer cell, "s" plus the day.
            if (x > 0)
            {
                td3.InnerHtml = "<div>" + Functions.FormatCount(y) +
                        "</div><a href=\"log.aspx?y=" + year.ToString() + "&m=" + month.ToString() + "&d=" + i.ToString() + "\" " +
                        "Style=\"height: " + x.ToString() + "px\" onmouseover=\"h('s" + i + "')\" onmouseout=\"u('s" + i + "')\"></a>";
                        
            }
            else
            {
                td3.InnerHtml = "<span><span class='empty'></span></span>";
            }

            tr1.Cells.Add(td3);


            // create the strip and ruler below
            HtmlTableCell tdheader3 = new HtmlTableCell();
            // The s prefix keeps these ids distinct from the p and b footer cells of the other two
            // daily graphs on the same page.
            tdheader3.Attributes.Add("id", "s" + i.ToString());
            tdheader3.InnerText = i.ToString();

            tr3.Cells.Add(tdheader3);

        }


       
        // The bar row goes above the row of day numbers.
        tblGraph.Rows.Add(tr1);
        tblGraph.Rows.Add(tr3);
    }

    /// <summary>
    /// Same as loadSessionGraph, but for daily outgoing bytes (data_out) held as doubles and drawn
    /// into tblBandwidth.
    /// </summary>
    void loadBandwidthGraph(int month, int year)
    {
        int maxDay = DateTime.DaysInMonth(year, month);

        lblViews_Bandwith.InnerHtml = "BANDWIDTH USAGE (OUTGOING) FOR " + new DateTime(year, month, 1).ToString("MMMM yyyy").ToUpper();
        


        Hashtable h = new Hashtable();
        double max = 0.00;

        // gets the values
        try
        {
            for (int i = 1; i <= maxDay; i++)
            {
                comm.CommandText =  "SELECT data_out FROM log WHERE domain_id = " + domain_id.ToString() + 
                                    " AND Year(date)=" + year.ToString() +
                                    " AND Month(date)=" + month.ToString() +
                                    " AND Day(date)=" + i.ToString();

                object value = comm.ExecuteScalar();

                double count = 0;

                if (value != null)
                {
                    // The value is stored as a double because the drawing loop unboxes h[i] with
                    // (double); a boxed long there would throw, be swallowed, and draw an empty
                    // day.
                    count = long.Parse( value.ToString() );
                }

                if (count >= max)
                {
                    max = count;
                }

                h.Add(i, count);
            }
        }
        catch (Exception ex)
        {
            Response.Write("Error: " + ex.Message);
        }

        HtmlTableRow tr1 = new HtmlTableRow();

        HtmlTableRow tr3 = new HtmlTableRow();
        tr3.Attributes.Add("class", "table-footer");
       
        for (int i = 1; i <= maxDay; i++)
        {
            // create the bars
            HtmlTableCell td3 = new HtmlTableCell();

            double y = 0;
            try
            {
                y = (double)h[i];
            }
            catch { }
            

            // For example, 2,000,000 bytes on a day whose largest day is 50,000,000 gives p = 4
            // and a 4px bar.
            double p = (y / max) * 100.0;
            int x = (int)p;

            // A day with a little traffic, such as 0.3 percent of the largest, still gets a 1px
            // bar rather than an empty cell.
            if (x == 0 && p > 0)
                x = 1;

            if (x > 0)
            {
                // Each space in the FormatSizeSmall text becomes a line break, so the label stacks
                // on several lines above the bar.
                td3.InnerHtml = "<div>" + Functions.FormatSizeSmall(y).Replace(" ", "<br />") +
                    "</div><a href=\"log.aspx?y=" + year.ToString() + "&m=" + month.ToString() + "&d=" + i.ToString() + "\" " +
                    "Style=\"height: " + x.ToString() + "px\" onmouseover=\"h('b" + i + "')\" onmouseout=\"u('b" + i + "')\"></a>";
            }
            else
            {
                td3.InnerHtml = "<span><span class='empty'></span></span>";
            }

            tr1.Cells.Add(td3);


            // create the strip and ruler below
            HtmlTableCell tdheader3 = new HtmlTableCell();
            // The b prefix ties the mouse handlers to this graph's day cells.
            tdheader3.Attributes.Add("id", "b" + i.ToString());
            tdheader3.InnerText = i.ToString();

            tr3.Cells.Add(tdheader3);

        }

        tblBandwidth.Rows.Add(tr1);
        tblBandwidth.Rows.Add(tr3);
    }

    /// <summary>
    /// Same as loadSessionGraph, but for daily page_count, drawn into tblGraph2 with footer ids
    /// prefixed by p.
    /// </summary>
    void loadPageGraph(int month, int year)
    {
        int maxDay = DateTime.DaysInMonth(year, month);

        lblViews_Pages.InnerHtml = "VIEWS BY PAGE FOR " + new DateTime(year, month, 1).ToString("MMMM yyyy").ToUpper();

        Hashtable h = new Hashtable();
        int max = 0;

        // gets the values
        try
        {
            for (int i = 1; i <= maxDay; i++)
            {
                comm.CommandText =  "SELECT page_count FROM log WHERE domain_id = " + domain_id.ToString() +
                                    " AND Year(date)=" + year.ToString() +
                                    " AND Month(date)=" + month.ToString() +
                                    " AND Day(date)=" + i.ToString();

                object value = comm.ExecuteScalar();

                int count = 0;

                if (value != null)
                {
                    count = int.Parse( value.ToString() );
                }

                if (count >= max)
                {
                    max = count;
                }

                h.Add(i, count);
            }
        }
        catch (Exception ex)
        {
            Response.Write("Error: " + ex.Message);
        }

        HtmlTableRow tr1 = new HtmlTableRow();

        HtmlTableRow tr3 = new HtmlTableRow();
        tr3.Attributes.Add("class", "table-footer");

        // Year, Month, Day, ID, Height, for - ToolTip, onmouseover - id, onmouseout - id
        
        for (int i = 1; i <= maxDay; i++)
        {
            // create the bars
            HtmlTableCell td3 = new HtmlTableCell();

            int y = 0;
            try
            {
                y = (int)h[i];
            }
            catch { }
            

            // Scaled like the session graph: 120 of 400 gives a 30px bar.
            double p = ((double)y / (double)max) * 100.0;
            int x = (int)p;


            if (x > 0)
            {
                td3.InnerHtml = "<div>" + Functions.FormatCount(y) + 
                    "</div><a href=\"log.aspx?y=" + year.ToString() + "&m=" + month.ToString() + "&d=" + i.ToString() + "\" " +
                    "Style=\"height: " + x.ToString() + "px\" onmouseover=\"h('p" + i + "')\" onmouseout=\"u('p" + i + "')\"></a>";
            }
            else
            {
                // A share above 0 but under 1 percent still gets a 1px bar, the same result as the
                // x == 0 && p > 0 rule in the other two graphs.
                if (p > 0)
                { 
                    td3.InnerHtml = "<div>" + Functions.FormatCount(y) +
                        "</div><a href=\"log.aspx?y=" + year.ToString() + "&m=" + month.ToString() + "&d=" + i.ToString() + "\" " +
                        "Style=\"height: 1px\" onmouseover=\"h('p" + i + "')\" onmouseout=\"u('p" + i + "')\"></a>";
                }
                else
                {
                    td3.InnerHtml = "<span><span class='empty'></span></span>";
                }
            }

            tr1.Cells.Add(td3);


            // create the strip and ruler below
            HtmlTableCell tdheader3 = new HtmlTableCell();
            tdheader3.Attributes.Add("id", "p" + i.ToString());
            tdheader3.InnerText = i.ToString();

            tr3.Cells.Add(tdheader3);

        }



        tblGraph2.Rows.Add(tr1);
        tblGraph2.Rows.Add(tr3);
    }

    /// <summary>
    /// Charts the year's sessions per month in twelve columns. The month in view is highlighted and
    /// not linked; each other month with sessions links back to this page for that year and month.
    /// </summary>
    void loadByMonth(int year)
    {
        OleDbDataAdapter da = new OleDbDataAdapter();
        da.SelectCommand = new OleDbCommand();
        da.SelectCommand.Connection = conn;
        // Returns one row per month that has processed, valid logs for the domain; months without
        // such logs are absent.
        da.SelectCommand.CommandText =  "SELECT " + 
                                        "Month([date]) AS m, " + 
                                        "Sum(log.session_count) AS SumOfsession_count " +
                                        "FROM log " +
                                        "GROUP BY Month([date]), log.domain_id, Year([date]), log.is_valid, log.processed " +
                                        "HAVING (((log.domain_id)=" + domain_id.ToString() + ") " +
                                        "AND ((Year([date]))=" + year.ToString() + ") " +
                                        "AND ((log.is_valid)=Yes) AND ((log.processed)=Yes)) " +
                                        "ORDER BY Month([date]) ASC";

        
        DataTable t = new DataTable();

        try
        {
            // On failure t stays empty, so all twelve columns render with names but no bars.
            da.Fill(t);
        }
        catch (Exception ex)
        {
            Response.Write("Error: " + ex.Message);
        }




        lblViews_Year.InnerHtml = "LOG TOTALS PER MONTH FOR " + year.ToString();


        HtmlTableRow tr1 = new HtmlTableRow();
        HtmlTableRow tr3 = new HtmlTableRow();
        tr3.Attributes.Add("class", "table-footer");


        int max = 0;

        // Maps month to its session total; the grouped query yields each month once, so Add never
        // meets a duplicate key.
        Hashtable h = new Hashtable();

        for (int i = 0; i < t.Rows.Count; i++)
        {
            int month = int.Parse( t.Rows[i]["m"].ToString() );
            int count = int.Parse( t.Rows[i]["SumOfsession_count"].ToString() );

            h.Add(month, count);

            if (count >= max)
            {
                max = count;
            }

        }

        // The month to highlight is the m query value, or the current month when m is absent, and
        // it is compared as text against month.ToString().
        string showHighlightForMonth = "";

        if( Request.QueryString["m"] == null )
            showHighlightForMonth = DateTime.Now.Month.ToString();
        else
            showHighlightForMonth = Request.QueryString["m"];


        // Always twelve columns, January to December, whether or not a month has data.
        for (int i = 0; i < 12; i++)
        {
            int month = i + 1;

            int count = 0;

            if (h.ContainsKey(month))
            {
                count = (int)h[month];
            }

            double p = ((double)count / (double)max) * 100.0;
            int x = (int)p;

            HtmlTableCell td1 = new HtmlTableCell();
            td1.Attributes.Add("class", "mc");


            HtmlTableCell td3 = new HtmlTableCell();
            // The ids run from "m10" to "m111": "m1" followed by the zero-based index, and the
            // hover calls use them.
            td3.Attributes.Add("id", "m1" + i.ToString());

            // A fixed year is used only to get the month's short name.
            DateTime dt = new DateTime(2006, month, 1);

            // The short month name in the current culture, upper-cased, such as JAN.
            td3.InnerText = dt.ToString("MMM").ToUpper();
            
            // A month with no bar gets an empty cell above its name, and footer-highlight is only
            // set inside this branch.
            if (x > 0)
            {
                if (showHighlightForMonth == month.ToString())
                {
                    td3.Attributes.Add("class", "footer-highlight");
                    td1.InnerHtml = "<div>" + Functions.FormatCount(count) + 
                        "</div><span class='hovered' Style=\"width: 27px; height: " + x.ToString() + "px\" " +
                        "onmouseover=\"h('m1" + i + "')\" onmouseout=\"u('m1" + i + "')\"></span>";
                }
                else
                {
                    td1.InnerHtml = "<div>" + Functions.FormatCount(count) + 
                        "</div><a href=\"default.aspx?y=" + year.ToString() + "&m=" + month.ToString() + "\" " +
                        "Style=\"width: 27px; height: " + x.ToString() + "px\" onmouseover=\"h('m1" + i + "')\" onmouseout=\"u('m1" + i + "')\"></a>";                
                }
            }

            tr1.Cells.Add(td1);
            tr3.Cells.Add(td3);
        }

        

        tblMonth.Rows.Add(tr1);
        tblMonth.Rows.Add(tr3);
    }

    /// <summary>
    /// Charts total sessions per year, one column for each year that has processed, valid logs for
    /// the domain, oldest first.
    /// </summary>
    void loadByYear()
    {
        OleDbDataAdapter da = new OleDbDataAdapter();
        da.SelectCommand = new OleDbCommand();
        da.SelectCommand.Connection = conn;
        da.SelectCommand.CommandText =  "SELECT " +
                                        "Year([date]) AS y, " +
                                        "Sum(log.session_count) AS SumOfsession_count " +
                                        "FROM log " +
                                        "GROUP BY Year([date]), log.domain_id, log.is_valid, log.processed " +
                                        "HAVING (((log.domain_id)=" + domain_id.ToString() + ") AND ((log.is_valid)=Yes) AND ((log.processed)=Yes)) " +
                                        "ORDER BY Year([date]) ASC";
        
        
        DataTable t = new DataTable();

        try
        {
            da.Fill(t);
        }
        catch (Exception ex)
        {
            Response.Write("Error: " + ex.Message);
        }




        HtmlTableRow tr1 = new HtmlTableRow();
        HtmlTableRow tr3 = new HtmlTableRow();
        tr3.Attributes.Add("class", "table-footer");


        // The first pass finds the largest year, so the second pass can scale every bar against
        // it.
        int max = 0;

        for (int i = 0; i < t.Rows.Count; i++)
        {
            int count = int.Parse( t.Rows[i]["SumOfsession_count"].ToString() );

            if (count >= max)
            {
                max = count;
            }

        }
        
        
        for (int i = 0; i < t.Rows.Count; i++)
        {
            HtmlTableCell td1 = new HtmlTableCell();

            string y = t.Rows[i]["y"].ToString();

            int count = int.Parse( t.Rows[i]["SumOfsession_count"].ToString() );
            double p = ((double)count / (double)max) * 100.0;
            int x = (int)p;

            HtmlTableCell td3 = new HtmlTableCell();
            td3.Attributes.Add("id", "y" + i.ToString());
            td3.InnerText = y;

            // The year named by y, or the current year when y is absent, is drawn as a highlighted
            // span without a link. Any other year links to its January through
            // default.aspx?y=Y&m=1.
            if (Request.QueryString["y"] != null && y == Request.QueryString["y"])
            {
                td1.InnerHtml = "<div>" + Functions.FormatCount(count) + "</div><span class=\"hovered\" Style=\"width: 27px; height: " + x + "px\"></span>";
                td3.Attributes.Add("class", "footer-highlight");
            }
            else if (y == DateTime.Now.Year.ToString() && Request.QueryString["y"] == null)
            {
                td1.InnerHtml = "<div>" + Functions.FormatCount(count) + "</div><span class=\"hovered\" Style=\"width: 27px; height: " + x + "px\"></span>";
                td3.Attributes.Add("class", "footer-highlight");
            }
            else 
            {
                td1.InnerHtml = "<div>" + Functions.FormatCount(count) + "</div><a href=\"default.aspx?y=" + y + "&m=1\" " +
                    "Style=\"width: 27px; height: " + x + "px\" onmouseover=\"h('y" + i + "')\" onmouseout=\"u('y" + i + "')\"></a>";                
            }

            tr1.Cells.Add(td1);
            tr3.Cells.Add(td3);
        }
        

        // The bar row goes above the row of year labels.
        tblYear.Rows.Add(tr1);
        tblYear.Rows.Add(tr3);
    }
}
