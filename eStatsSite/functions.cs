/*
 * Static helpers that read a client number from the application settings and turn counts,
 * millisecond durations and byte sizes into display strings. Each method is independent and keeps
 * no state; the size formatters return an HTML non-breaking space when no range matches, as for
 * NaN.
 */
using System;
using System.Configuration;
using System.Globalization;

public class Functions {
  ///<summary>
  /// the client for current session/host
  ///</summary>
  public static int ClientID {
    get {
      AppSettingsReader cfg = new System.Configuration.AppSettingsReader();
      // Reads the setting afresh on each access; a missing or non-integer value makes the reader
      // throw.
      int client = (int)cfg.GetValue("clientid", typeof(int));
      return client;
    }
  }

  ///<summary>
  /// Formatting number with thousands separator and no decimals.
  ///</summary>
  public static string FormatCount(int count) {
    NumberFormatInfo f = new NumberFormatInfo();
    f.NumberDecimalDigits = 0;
    f.NumberGroupSeparator = ",";
    // With "," grouping and no decimals, 1234567 becomes "1,234,567".
    return count.ToString("n",f);
  }

  ///<summary>
  /// Formatting time of ms milliseconds
  ///</summary>
  public static string FormatTime(long ms) {
    // Whole seconds only: the division truncates, so 1999 ms shows as "1s"; 3723000 ms gives 3723
    // s, traced as "1h 2m 3s".
    int s = (int)(ms / 1000);
    TimeSpan span = new TimeSpan(0,0,0,s);
    int days = span.Days;
    int hrs = span.Hours;
    int min = span.Minutes;
    int sec = span.Seconds;
    if (days > 0) {
      return days.ToString() +"d "+ hrs.ToString() +"h "+ min.ToString() + "m " + sec.ToString() + "s";
    }
    else if (hrs > 0) {
      return hrs.ToString() + "h " + min.ToString() + "m " + sec.ToString() +"s";
    }
    else if (min > 0) {
      return min.ToString() + "m " + sec.ToString() +" s";
    }
    return sec.ToString()+"s";
  }

  ///<summary>
  /// Converting size in bytes to use suitable unit
  ///</summary>
  public static string FormatSize(double size) {
    NumberFormatInfo f = new NumberFormatInfo();
    f.NumberDecimalDigits = 2;
    f.NumberGroupSeparator = ",";
    string res = "&nbsp;";
    if (size < 1024) {
      f.NumberDecimalDigits = 0;
      res = size.ToString("n",f)+" B";
    }
    else if (size >= 1024 && size <= 1024*1024) {
      size = size / 1024;
      res = size.ToString("n",f)+" KB";
    }
    else if (size > 1024*1024 && size <= 1024*1024*1024) {
      size = size / (1024*1024);
      res = size.ToString("n",f)+" MB";
    }
    else if (size > 1024*1024*1024) {
      size = size / (1024*1024*1024);
      res = size.ToString("n",f)+" GB";
    }
    return res;
  }

  ///<summary>
  /// Converting size in bytes to use suitable unit
  ///</summary>
  public static string FormatSizeSmall(double size) {
    NumberFormatInfo f = new NumberFormatInfo();
    f.NumberDecimalDigits = 0;
    f.NumberGroupSeparator = ",";
    string res = "&nbsp;";
    if (size < 1000) {
      f.NumberDecimalDigits = 0;
      res = size.ToString("n",f)+" B";
    }
    else if (size >= 1000 && size <= 1000*1000) {
      // Decimal units with no fraction digits, so 1400 shows "1 KB" and 2400000 shows "2 MB".
      size = size / 1000;
      res = size.ToString("n",f)+" KB";
    }
    else if (size > 1000*1000 && size <= 1000*1000*1000) {
      size = size / (1000*1000);
      res = size.ToString("n",f)+" MB";
    }
    else if (size > 1000*1000*1000) {
      size = size / (1000*1000*1000);
      res = size.ToString("n",f)+" GB";
    }
    return res;
  }
}
