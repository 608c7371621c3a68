using System.Data;
using System.Data.OleDb;
using System.Configuration;

public class Database
{

  ///<summary>
  /// Returns the connection string to the database
  ///</summary>
  public static string ConnectionString() {
    AppSettingsReader cfg = new System.Configuration.AppSettingsReader();
    // Share Deny None lets other connections open the same database file at the same time.
    return "Provider=Microsoft.Jet.OLEDB.4.0;Mode=Share Deny None;Data Source=" + (string)cfg.GetValue("dbPath", typeof(string));

  }
}
