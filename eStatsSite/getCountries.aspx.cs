/*
 * Sends the country statistics of one log as an ampersand-separated key=value text reply.
 * Page_Load reads the log id from the query string and opens one OleDb connection. It looks up the
 * domain name for the signed-in user, resolves that domain's IPv4 address, and hands the same
 * command to getCountry to map the address to a country. It then fills a table of per-country rows
 * and writes them with numbered keys. Exceptions are written into the reply, and the connection is
 * closed in finally.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.OleDb;
using System.Net;
using System.Net.Sockets;

public partial class getCountries : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without an id, a fixed default reply is written and no database work is done.
        if (Request.QueryString["id"] != null)
        {
            string id = Request.QueryString["id"];
            Response.CacheControl = "no-cache";

            OleDbDataAdapter adapter = new OleDbDataAdapter();
            adapter.SelectCommand = new OleDbCommand();
            adapter.SelectCommand.Connection = new OleDbConnection(Database.ConnectionString());
            adapter.SelectCommand.CommandText = "SELECT top_country.* FROM log INNER JOIN top_country ON log.id = top_country.log_id WHERE log.id = ? AND log.domain_id = ? ORDER BY hits DESC, country ASC";
            int log_id;
            // A non-numeric id leaves log_id at 0.
            int.TryParse(id, out log_id);
            // OleDb parameters are positional, so log_id must be added before the user id to match
            // the order of the placeholders.
            adapter.SelectCommand.Parameters.AddWithValue("?", log_id);
            DataTable countries = new DataTable();
            string domain_name = "";
            try
            {
                adapter.SelectCommand.Connection.Open();

                // The identity name must parse as an integer, which is used both as the query's
                // domain_id and as the domain table id; otherwise a FormatException reaches the
                // general catch.
                int iUserId = int.Parse(this.Page.User.Identity.Name);
                adapter.SelectCommand.Parameters.AddWithValue("?", iUserId);

                OleDbCommand comm = new OleDbCommand();
                comm.Connection = adapter.SelectCommand.Connection;
                comm.CommandText = "SELECT name FROM [domain] WHERE id = " + iUserId.ToString();
                domain_name = comm.ExecuteScalar().ToString();
                
                IPHostEntry host = Dns.GetHostEntry("www." + domain_name);
                // Array.Find returns null when the host has no IPv4 address, so ToString then
                // throws into the general catch.
                string ip_address = Array.Find(host.AddressList, a => a.AddressFamily == AddressFamily.InterNetwork).ToString();
                // getCountry overwrites comm's CommandText, so comm no longer holds the domain
                // query afterwards.
                string country_from_ip = getCountry(ref comm, ip_address);

                adapter.Fill(countries);

                Response.Write("locationz=" + country_from_ip + "&countries=" + countries.Rows.Count.ToString() + "&");

                for (int i = 0; i < countries.Rows.Count; i++)
                {
                    string country = countries.Rows[i]["country"].ToString();
                    string sessions = countries.Rows[i]["sessions"].ToString();
                    string hits = countries.Rows[i]["hits"].ToString();
                    // Keys are 1-based: row 0 is written as country_1, sessions_1 and hits_1.
                    int x = i + 1;
                    Response.Write("&country_" + x.ToString() + "=" + country + "&sessions_" + x.ToString() + "=" + sessions + "&hits_" + x.ToString() + "=" + hits);
                }
            }
            catch (SocketException socketEx)
            {
                Response.Write(socketEx.ToString()+"<br>");
                Response.Write(socketEx.ErrorCode.ToString()+"<br>");
                Response.Write(socketEx.StackTrace+"<br>");
                
            }
            catch (Exception ex)
            {
                Response.Write(ex.ToString());
            }
            finally
            {
                adapter.SelectCommand.Connection.Close();
            }
        }
        else //result not found/initial connection
        {
            Response.Write("locationz=AUSTRALIA&countries=0<br />");

        }
    }

    private string getCountry(ref OleDbCommand comm, string ip_address)
    {
        string[] split_ip_address = ip_address.Split(".".ToCharArray());
        long ip_number = long.Parse(split_ip_address[3]) + long.Parse(split_ip_address[2]) * 256 + long.Parse(split_ip_address[1]) * 256 * 256 + long.Parse(split_ip_address[0]) * 256 * 256 * 256;

        string country_name = "";

        comm.CommandText = "SELECT country FROM range WHERE (Int(start_ip) <= " + ip_number.ToString() + ") AND (Int(end_ip) >= " + ip_number.ToString() + ")";

        try
        {
            // A null result means no range contains the number; any query failure also yields
            // UNKNOWN.
            object oValue = comm.ExecuteScalar();
            if (oValue != null)
            {
                country_name = oValue.ToString().Trim();
            }
            else
            {
                country_name = "UNKNOWN";
            }
        }
        catch
        {
            country_name = "UNKNOWN";
        }

        return country_name;


    }
}
