/*
 * Writes one line per distinct country in the range table straight into the response during page
 * load. Each line is an img tag pointing at images/flags/<country>.jpg, followed by the country
 * name.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;


public class images : System.Web.UI.Page
{
  protected HtmlForm form1;

  protected void Page_Load(object sender, EventArgs e)
  {

    OleDbDataAdapter daRanges = new OleDbDataAdapter();
    daRanges.SelectCommand = new OleDbCommand();
    daRanges.SelectCommand.Connection = new OleDbConnection(Database.ConnectionString());
    daRanges.SelectCommand.CommandText = "SELECT range.country FROM range GROUP BY range.country";
    DataTable dtRanges = new DataTable();
    // Any failure to open or fill is swallowed, so the table stays empty and the page writes
    // nothing. The finally closes the connection either way.
    try
    {
      daRanges.SelectCommand.Connection.Open();
      daRanges.Fill(dtRanges);
    }
    catch { }
    finally
    {
      daRanges.SelectCommand.Connection.Close();
    }

    for (int i = 0; i < dtRanges.Rows.Count; i++)
    {
      string country=dtRanges.Rows[i]["country"].ToString();
      Response.Write("<img src=\"images/flags/" + country + ".jpg\" />" + country + "<br>");
    }


  }
}
