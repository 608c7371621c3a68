/*
 * Runs an administration page for a list of domains held in an OLE DB database, each with a name,
 * directory path, email, password and active flag, plus log rows tied to a domain. Page_Load first
 * asks a remote check service about the current host, then admits only the user named "admin", and
 * on a first request picks an action from the query string: edit, delete, enable, disable, or else
 * the listing. The delete, enable and disable actions change one row and then redirect back to
 * admin.aspx, so the listing is rebuilt on the next request. LoadDomains shares the conn field
 * with getDataIn and getDataOut, which run their queries on that connection and so must only be
 * called while LoadDomains holds it open. The add, save, cancel and purge buttons run on postback,
 * and save and purge read the domain id from the "edit" query string.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public partial class frmAdmin : System.Web.UI.Page
{
	/// <summary>
	/// Created fresh in each Page_Load; LoadDomains uses its SelectCommand first for the domain
	/// query and then again for each row's log count.
	/// </summary>
	protected OleDbDataAdapter	oda;
	/// <summary>
	/// Set and opened by LoadDomains and read by getDataIn and getDataOut; it is null until
	/// LoadDomains runs.
	/// </summary>
	protected OleDbConnection conn;

	protected void Page_Load(object sender, System.EventArgs e)
	{
		// Stays 0 if the call below throws, so the branch that sends the page elsewhere is skipped
		// whenever the check fails.
		int clientAuthenticationStatus = 0;
		bool isURLValid = true;
		try
		{
			www.estats.com.au.Check obj = new www.estats.com.au.Check();
			// Sends the request's host and port, not the path, together with Functions.ClientID.
			clientAuthenticationStatus = obj.GetResult(Request.Url.Authority, Functions.ClientID);
		}
		catch (System.Net.WebException)
		{
			// if no connection to the internet, skip the licence check
			isURLValid = false;
		}
		catch (System.Exception ex)
		{
		}

		// A WebException clears isURLValid and other exceptions leave the status at 0, so only a
		// successful call that returns 4 adds the onload script, which posts frmAdminArea to
		// another address as soon as the page loads.
		if (isURLValid && (clientAuthenticationStatus == 4))
		{
			body.Attributes.Add("onload", "frmAdminArea.action='http://www.vendor.example/order.asp';frmAdminArea.submit()");
		}
		

		// The name comparison is exact and case-sensitive; any other signed-in name is signed out.
		if (this.Page.User.Identity.Name != "admin")
		{
			// this user is not permitted
			System.Web.Security.FormsAuthentication.SignOut();
			// Passing true ends the response here, so nothing below runs for a user who is not
			// admin.
			Response.Redirect("unauthorised.htm", true);
		}

		// Must exist before the dispatch below, because LoadDomains sets and uses
		// oda.SelectCommand.
		oda = new OleDbDataAdapter();

		// The listing's enable, disable and delete links carry this session's token: a request
		// without it, such as another site's page can make, only lists the domains.
		if (Session["token"] == null)
		{
			// The "N" format gives 32 hex digits with no hyphens; because the value is kept in the
			// session, the links rendered in the listing and the action request that follows carry
			// the same value.
			Session["token"] = Guid.NewGuid().ToString("N");
		}
		string token = (string)Session["token"];

		// Button postbacks skip this dispatch and reach their click handlers instead.
		if (!Page.IsPostBack)
		{
			if (Request.QueryString["edit"] != null)
			{
				// Checked first and needs no token because it only reads, so a URL with both edit
				// and delete opens the editor.
				LoadEdit(int.Parse(Request.QueryString["edit"]));
			}
			else if (Request.QueryString["delete"] != null && Request.QueryString["token"] == token)
			{
				// Reached only when the token matches; a delete, enable or disable with a missing
				// or wrong token falls through to the listing.
				DeleteDomain(int.Parse(Request.QueryString["delete"]));
			}
			else if (Request.QueryString["enable"] != null && Request.QueryString["token"] == token)
			{
				EnableDomain(int.Parse(Request.QueryString["enable"]));
			}
			else if (Request.QueryString["disable"] != null && Request.QueryString["token"] == token)
			{
				DisableDomain(int.Parse(Request.QueryString["disable"]));
			}
			else
			{
				LoadDomains();
			}
		}
	}

	/// <summary>
	/// Sets one domain's flag and then redirects; the id is an int, so the text added to the SQL is
	/// digits only.
	/// </summary>
	private void EnableDomain(int id)
	{
		OleDbCommand cmd = new OleDbCommand();
		cmd.Connection = new OleDbConnection(Database.ConnectionString());
		// Yes and No are boolean literals of the Access SQL dialect that the bracketed names and
		// DELETE * here use.
		cmd.CommandText = "UPDATE [domain] SET [active]=Yes WHERE id=" + id.ToString();

		try
		{
			cmd.Connection.Open();
			cmd.ExecuteNonQuery();
		}
		catch (Exception ex)
		{
			Response.Write("Error: " + ex.Message);
		}
		finally
		{
			if (cmd.Connection != null)
			{
				cmd.Connection.Close();
			}
		}

		// Passing false avoids ending the thread, and the browser then loads the plain listing
		// URL, so a refresh does not repeat the action.
		Response.Redirect("admin.aspx", false);
	}

	/// <summary>
	/// Mirror of EnableDomain that writes No into the active flag.
	/// </summary>
	private void DisableDomain(int id)
	{
		OleDbCommand cmd = new OleDbCommand();
		cmd.Connection = new OleDbConnection(Database.ConnectionString());
		cmd.CommandText = "UPDATE [domain] SET [active]=No WHERE id=" + id.ToString();

		try
		{
			cmd.Connection.Open();
			cmd.ExecuteNonQuery();
		}
		catch (Exception ex)
		{
			Response.Write("Error: " + ex.Message);
		}
		finally
		{
			if (cmd.Connection != null)
			{
				cmd.Connection.Close();
			}
		}

		Response.Redirect("admin.aspx", false);
	}

	/// <summary>
	/// Removes only the domain row; log and address rows carrying its id are left, and
	/// btnPurge_Click is what deletes those.
	/// </summary>
	private void DeleteDomain(int id)
	{
		OleDbCommand cmd = new OleDbCommand();

		cmd.Connection = new OleDbConnection(Database.ConnectionString());
		cmd.CommandText = "DELETE FROM [domain] WHERE id=" + id.ToString();

		try
		{
			cmd.Connection.Open();
			cmd.ExecuteNonQuery();
		}
		catch (Exception ex)
		{
			Response.Write("Error: " + ex.Message);
		}
		finally
		{
			if (cmd.Connection != null)
			{
				cmd.Connection.Close();
			}
		}

		Response.Redirect("admin.aspx", false);
	}

	/// <summary>
	/// Shows only the edit panel and fills its fields from one row; the box is unchecked first, so
	/// an inactive domain or an id with no row leaves it unchecked.
	/// </summary>
	private void LoadEdit(int id)
	{
		pnlDomains.Visible = false;
		pnlAdd.Visible = false;
		pnlEdit.Visible = true;
		chkActive_Edit.Checked = false;

		OleDbCommand cmd = new OleDbCommand();
		cmd.Connection = new OleDbConnection(Database.ConnectionString());
		cmd.CommandText = "SELECT * FROM [domain] WHERE id=" + id.ToString();

		try
		{
			cmd.Connection.Open();
			OleDbDataReader rs = cmd.ExecuteReader();
			while (rs.Read())
			{
				txtDomain_Edit.Text = rs["name"].ToString();
				txtDirectory_Edit.Text = rs["path"].ToString();
				txtEmail_Edit.Text = rs["email"].ToString();
				txtPassword_Edit.Text = rs["password"].ToString();
				// The active column reads back as a boolean, whose ToString is "True" or "False".
				if (rs["active"].ToString() == "True")
				{
					chkActive_Edit.Checked = true;
				}
			}
			// The reader must be closed before the same connection can run the count query below.
			rs.Close();

			cmd.CommandText = "SELECT COUNT(*) FROM log WHERE domain_id = " + id.ToString() + " AND is_valid=Yes";
			// Counts only log rows marked is_valid, matching the figure in the listing.
			td_Logs.InnerHtml = cmd.ExecuteScalar().ToString();
		}
		catch (Exception ex)
		{
			Response.Write("Error: " + ex.Message);
		}
		finally
		{
			if (cmd.Connection != null)
			{
				cmd.Connection.Close();
			}
		}
	}

	/// <summary>
	/// Opens conn, fills a table with every domain ordered by name, then on that open connection
	/// sums data and counts logs for each domain while adding one eleven-cell row per domain and a
	/// totals row.
	/// </summary>
	private void LoadDomains()
	{
		conn = new OleDbConnection(Database.ConnectionString());
		oda.SelectCommand = new OleDbCommand();
		oda.SelectCommand.Connection = conn;
		oda.SelectCommand.CommandText = "SELECT * FROM [domain] ORDER BY [domain].name ASC";

		DataTable domains = new DataTable();

		try
		{
			oda.SelectCommand.Connection.Open();
			// Because the connection was opened beforehand, Fill leaves it open for the per-row
			// queries.
			oda.Fill(domains);

			int logs_sum = 0; 

			double	data_in_sum = 0;
			double	data_out_sum = 0;
			// The -1 starting values are overwritten for every row before they are used.
			double	data_in = -1;
			double	data_out = -1;
			
			for (int i = 0; i < domains.Rows.Count; i++)
			{
				string	id = domains.Rows[i]["id"].ToString();
				string	domain = domains.Rows[i]["name"].ToString();
				string	path = domains.Rows[i]["path"].ToString();
				// The cast needs a real boolean; a null flag throws, and the catch below writes
				// the error and stops adding rows.
				bool	active = (bool)domains.Rows[i]["active"];
				string	password = domains.Rows[i]["password"].ToString();
				string email = domains.Rows[i]["email"].ToString();

				data_in = getDataIn(int.Parse(id));
				data_out = getDataOut(int.Parse(id));
				data_in_sum += data_in;
				data_out_sum += data_out;

				HtmlTableRow row = new HtmlTableRow();

				HtmlTableCell td_domain = new HtmlTableCell();
				td_domain.InnerHtml = "<a href='admin.aspx?edit=" + id + "'>" + domain + "</a>";
				row.Cells.Add(td_domain);

				// Takes the last folder of a path that ends in a backslash: for "C:\sites\alpha\"
				// (length 15) the last backslash before the final one is at 8, so dirstart is 9,
				// dirlength is 15 - 9 - 1 = 5, and the result is "alpha".
				int dirstart = path.Substring(0, path.Length - 1).LastIndexOf("\\") + 1;
				int dirlength = path.Length - dirstart - 1;
				string dirname = path.Substring(dirstart, dirlength);
				HtmlTableCell td_path = new HtmlTableCell();
				td_path.InnerHtml = dirname;
				td_path.Attributes.Add("title", path);
				row.Cells.Add(td_path);

				HtmlTableCell td_address = new HtmlTableCell();
				td_address.InnerHtml = "<a href='mailto:" + email + "'><img src='images/Emails.gif' border='0'></a>";
				td_address.Attributes.Add("title", email);
				td_address.Align = "center";
				row.Cells.Add(td_address);

				// Reuses the adapter's command, already connected and open, for this domain's
				// valid-log count.
				oda.SelectCommand.CommandText = "SELECT COUNT(*) FROM log WHERE domain_id = " + id + " AND is_valid=Yes";
				
				int logs = int.Parse(oda.SelectCommand.ExecuteScalar().ToString());
				logs_sum += logs;
				
				HtmlTableCell td_logs = new HtmlTableCell();
				td_logs.InnerHtml = Functions.FormatCount(logs);
				td_logs.Align = "right";
				td_logs.Style.Add("padding-right", "10px");
				row.Cells.Add(td_logs);

				// data in 
				HtmlTableCell td_datain = new HtmlTableCell();
				td_datain.InnerHtml = Functions.FormatSize(data_in);
				td_datain.Align = "right";
				td_datain.Style.Add("padding-right", "10px");
				row.Cells.Add(td_datain);

				// data out 
				HtmlTableCell td_dataout = new HtmlTableCell();
				td_dataout.InnerHtml = Functions.FormatSize(data_out);
				td_dataout.Align = "right";
				td_dataout.Style.Add("padding-right", "10px");
				row.Cells.Add(td_dataout);

				HtmlTableCell td_password = new HtmlTableCell();
				// InnerText HTML-encodes the password, so it shows as text rather than being
				// parsed as markup.
				td_password.InnerText = password;
				row.Cells.Add(td_password);

				HtmlTableCell td_lastprocessed = new HtmlTableCell();
				td_lastprocessed.Style.Add("text-align", "center");
				// A null date turns into an empty string, so the DateTime cast runs only when a
				// value is present.
				if (domains.Rows[i]["last_processed"].ToString().Trim().Length > 0)
				{
					td_lastprocessed.InnerHtml = ((DateTime) domains.Rows[i]["last_processed"]).ToString("dd/MM/yyyy");
				}
				else
				{
					td_lastprocessed.InnerHtml = "";
				}
				row.Cells.Add(td_lastprocessed);

				HtmlTableCell td_lastlogin = new HtmlTableCell();
				td_lastlogin.Style.Add("text-align", "center");
				if (domains.Rows[i]["last_logged_in"].ToString().Trim().Length > 0)
				{
					td_lastlogin.InnerHtml = ((DateTime) domains.Rows[i]["last_logged_in"]).ToString("dd/MM/yyyy");
				}
				else
				{
					td_lastlogin.InnerHtml = "";
				}
				row.Cells.Add(td_lastlogin);


				// enable
				HtmlTableCell td_enabled = new HtmlTableCell();
				td_enabled.Style.Add("text-align", "center");
				td_enabled.Style.Add("padding-right", "5px");
				// The link calls the opposite action to the current state, passing the id and the
				// session token to the page's script function.
				if (active)
				{
					td_enabled.InnerHtml = "<a class='active' href=\"javascript:DisableDomain('" + id + "','" + Session["token"] + "')\" title='Disable " + domain + "'></a>";
				}
				else
				{
					td_enabled.InnerHtml = "<a class='inactive' href=\"javascript:EnableDomain('" + id + "','" + Session["token"] + "')\" title='Enable " + domain + "'></a>";
				}
				row.Cells.Add(td_enabled);

				HtmlTableCell td_delete = new HtmlTableCell();
				td_delete.Style.Add("text-align", "center");
				td_delete.Style.Add("padding-right", "5px");
				// Also passes the domain name, as the third argument before the token.
				td_delete.InnerHtml = "<a class='delete' href=\"javascript:DeleteDomain('" + id + "','" + domain + "','" + Session["token"] + "')\" title='Delete " + domain + "'></a>";
				row.Cells.Add(td_delete);

				tblDomains.Rows.Add(row);
			}

			// Blank cells keep the totals row at the same eleven columns as the data rows.
			HtmlTableRow rowTotal = new HtmlTableRow();
			rowTotal.Attributes.Add("class", "header");

			HtmlTableCell td_domain_total = new HtmlTableCell();
			td_domain_total.InnerHtml = Functions.FormatCount(domains.Rows.Count) + " Domains";
			rowTotal.Cells.Add(td_domain_total);

			HtmlTableCell td_path_total = new HtmlTableCell();
			rowTotal.Cells.Add(td_path_total);

			HtmlTableCell td_address_total = new HtmlTableCell();
			rowTotal.Cells.Add(td_address_total);
			
			HtmlTableCell td_logs_total = new HtmlTableCell();
			td_logs_total.Style.Add("padding-right", "10px");
			td_logs_total.InnerHtml = Functions.FormatCount(logs_sum);
			td_logs_total.Align = "right";
			rowTotal.Cells.Add(td_logs_total);

			HtmlTableCell td_datain_total = new HtmlTableCell();
			td_datain_total.Style.Add("padding-right", "10px");
			td_datain_total.InnerHtml = Functions.FormatSize(data_in_sum);
			td_datain_total.Align = "right";
			rowTotal.Cells.Add(td_datain_total);

			HtmlTableCell td_dataout_total = new HtmlTableCell();
			td_dataout_total.Style.Add("padding-right", "10px");
			td_dataout_total.InnerHtml = Functions.FormatSize(data_out_sum);
			td_dataout_total.Align = "right";
			rowTotal.Cells.Add(td_dataout_total);

			HtmlTableCell td_password_total = new HtmlTableCell();
			rowTotal.Cells.Add(td_password_total);

			HtmlTableCell td_lastprocessed_total = new HtmlTableCell();
			rowTotal.Cells.Add(td_lastprocessed_total);

			HtmlTableCell td_lastlogin_total = new HtmlTableCell();
			rowTotal.Cells.Add(td_lastlogin_total);

			HtmlTableCell td_enabled_total = new HtmlTableCell();
			rowTotal.Cells.Add(td_enabled_total);

			HtmlTableCell td_delete_total = new HtmlTableCell();
			rowTotal.Cells.Add(td_delete_total);

			tblDomains.Rows.Add(rowTotal);
		}
		catch (Exception ex)
		{
			// Writes the full exception text, stack trace included, where the other handlers write
			// only Message.
			Response.Write("Error: " + ex.ToString());
		}
		finally
		{
			// Closes the shared conn even after an error; the same object is the adapter's
			// connection.
			oda.SelectCommand.Connection.Close();
		}

	}
	
	/// <summary>
	/// Sums data_in for one domain on the open shared connection; with no log rows the scalar is
	/// null and ToString throws, and an all-null sum gives "" and Parse throws, and either way the
	/// empty catch leaves 0.
	/// </summary>
	private double getDataIn(int domain_id)
	{
		OleDbCommand cmd = new OleDbCommand();
		cmd.Connection = conn;
		cmd.CommandText = @"SELECT Sum(log.data_in) AS SumOfdata_in
        FROM log
        GROUP BY log.domain_id
        HAVING (((log.domain_id)=" + domain_id.ToString() + "))";
		double total = 0;
		try
		{
			total = double.Parse(cmd.ExecuteScalar().ToString());
		}
		catch (Exception ex)
		{
		}
		return total;
	}

	private double getDataOut(int domain_id)
	{
		OleDbCommand cmd = new OleDbCommand();
		cmd.Connection = conn;
		// ExecuteScalar reads the first column, so the alias copied from getDataIn has no effect.
		cmd.CommandText = @"SELECT Sum(log.data_out) AS SumOfdata_in
        FROM log
        GROUP BY log.domain_id
        HAVING (((log.domain_id)=" + domain_id.ToString() + "))";
		double total = 0;
		try
		{
			total = double.Parse(cmd.ExecuteScalar().ToString());
		}
		catch (Exception ex)
		{
		}
		return total;
	}

	protected void btnAdd_Click(object sender, System.EventArgs e)
	{
		if (Page.IsValid)
		{
			string domain = txtDomain.Text.Trim();
			string directory = txtDirectory.Text.Trim();
			string password = txtPassword.Text.Trim();
			string email = txtEmail.Text.Trim();
			bool active = chkActive.Checked;

			// Forces a trailing backslash, which the folder-name extraction in LoadDomains relies
			// on.
			if (!directory.EndsWith("\\"))
			{
				directory += "\\";
			}

			string s_active = "No";
			if (active)
				s_active = "Yes";

			OleDbCommand cmd = new OleDbCommand();
			cmd.Connection = new OleDbConnection(Database.ConnectionString());
			cmd.CommandText = @"INSERT INTO [domain] 
            ([name], [path], [password], [active], [email]) 
            VALUES (?, ?, ?, " + s_active + ", ?)";
			// OLE DB binds ? placeholders by position, not by name, so these must be added in the
			// order name, path, password, email.
			cmd.Parameters.AddWithValue("@name", domain);
			cmd.Parameters.AddWithValue("@path", directory);
			cmd.Parameters.AddWithValue("@password", password);
			cmd.Parameters.AddWithValue("@email", email);

			int ret = 0;

			try
			{
				cmd.Connection.Open();
				ret = cmd.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				Response.Write("Error: " + ex.Message);
			}
			finally
			{
				if (cmd.Connection != null)
				{
					cmd.Connection.Close();
				}
			}

			// Redirects only when a row was inserted; otherwise the page renders again with the
			// error and the entered values.
			if (ret > 0)
			{
				Response.Redirect("admin.aspx", false);
			}
		}
	}

	protected void btnSave_Click(object sender, System.EventArgs e)
	{
		if (Page.IsValid)
		{
			// The postback goes to the same URL, so the id from the edit link is still in the
			// query string; TryParse leaves 0 if it is missing or not a number.
			string id = Request.QueryString["edit"];
			string domain = txtDomain_Edit.Text.Trim();
			string directory = txtDirectory_Edit.Text.Trim();
			string password = txtPassword_Edit.Text.Trim();
			string email = txtEmail_Edit.Text.Trim();

			if (!directory.EndsWith("\\"))
			{
				directory += "\\";
			}

			string active = "No";
			if (chkActive_Edit.Checked)
				active = "Yes";

			int editId;
			int.TryParse(id, out editId);

			OleDbCommand cmd = new OleDbCommand();
			cmd.Connection = new OleDbConnection(Database.ConnectionString());
			cmd.CommandText = "UPDATE [domain] SET [email]=?, [name]=?, [path]=?, [active]=" + active + " WHERE id=?";
			// A blank password leaves the stored one unchanged, because the column is left out of
			// the UPDATE.
			if (password.Length > 0)
			{
				cmd.CommandText = "UPDATE [domain] SET [email]=?, [name]=?, [path]=?, [active]=" + active + ", [password]=? WHERE id=?";
			}
			cmd.Parameters.AddWithValue("@email", email);
			cmd.Parameters.AddWithValue("@name", domain);
			cmd.Parameters.AddWithValue("@path", directory);
			if (password.Length > 0)
			{
				cmd.Parameters.AddWithValue("@password", password);
			}
			// Added last to match the final ? in either form of the command.
			cmd.Parameters.AddWithValue("@id", editId);
			
			try
			{
				cmd.Connection.Open();
				cmd.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				Response.Write("Error: " + ex.Message);
			}
			finally
			{
				if (cmd.Connection != null)
				{
					cmd.Connection.Close();
				}
			}

			Response.Redirect("admin.aspx", false);
		}
	}

	protected void btnCancel_Click(object sender, System.EventArgs e)
	{
		Response.Redirect("admin.aspx");
	}

	protected void btnPurge_Click(object sender, System.EventArgs e)
	{
		int editId;
		// The id comes from the edit URL, so purging applies to the domain being edited; the
		// domain row itself is kept.
		int.TryParse(Request.QueryString["edit"], out editId);

		OleDbCommand cmd = new OleDbCommand();
		cmd.Connection = new OleDbConnection(Database.ConnectionString());
		cmd.CommandText = "DELETE * FROM log WHERE domain_id=?";
		cmd.Parameters.AddWithValue("@domain_id", editId);

		try
		{
			cmd.Connection.Open();
			cmd.ExecuteNonQuery();
			// Changing CommandText keeps the Parameters collection, so the same domain id binds to
			// this second delete.
			cmd.CommandText = "DELETE * FROM [address] WHERE domain_id=?";
			cmd.ExecuteNonQuery();
		}
		catch (Exception ex)
		{
			Response.Write("Error: " + ex.Message);
		}
		finally
		{
			if (cmd.Connection != null)
			{
				cmd.Connection.Close();
			}
		}

		Response.Redirect("admin.aspx", false);
	}
}
