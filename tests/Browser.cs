/*
 * Drives the site over HTTP the way a user would. Every request goes through Send with one cookie
 * store and does not follow redirects. The last response's status, Location and body are kept for
 * the tests to check. Post first gets the page, so that its hidden inputs are posted back along
 * with the given fields.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>A user's browser against the started site: cookies, forms posted back with their hidden fields.</summary>
public class Browser
{
    readonly string site;
    /// <summary>
    /// One store is used for every request, so a sign-in cookie set by one response is sent with
    /// every later request.
    /// </summary>
    readonly CookieContainer cookies = new CookieContainer();
    public int Status;
    public string Location = "";
    public string Body = "";

    public Browser(int port) { site = "http://127.0.0.1:" + port + "/"; }

    public Browser Get(string path) { return Send(path, null); }

    /// <summary>Gets the form at path, then posts it back with these fields (a button's name and text among them).</summary>
    public Browser Post(string path, params string[] fields)
    {
        // Loading the form first lets its hidden fields go into the post.
        Get(path);
        Dictionary<string, string> form = new Dictionary<string, string>();
        // Only inputs marked type="hidden" are kept. A missing name or value becomes an empty
        // string, and values are HTML-decoded because they come from attributes.
        foreach (Match m in Regex.Matches(Body, "<input[^>]*type=\"hidden\"[^>]*>"))
            form[Regex.Match(m.Value, "name=\"([^\"]*)\"").Groups[1].Value] = WebUtility.HtmlDecode(Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value);
        // The fields come as name/value pairs. A given name replaces a hidden field of the same
        // name.
        for (int i = 0; i < fields.Length; i += 2)
            form[fields[i]] = fields[i + 1];
        StringBuilder data = new StringBuilder();
        foreach (KeyValuePair<string, string> f in form)
            data.Append(WebUtility.UrlEncode(f.Key) + "=" + WebUtility.UrlEncode(f.Value) + "&");
        return Send(path, data.ToString());
    }

    public Browser Send(string path, string data)
    {
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(site + path);
        // Redirects are not followed, so a 302 and its Location stay visible.
        request.AllowAutoRedirect = false;
        request.CookieContainer = cookies;
        if (data != null)
        {
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            byte[] bytes = Encoding.UTF8.GetBytes(data);
            using (Stream s = request.GetRequestStream()) s.Write(bytes, 0, bytes.Length);
        }
        HttpWebResponse response;
        try { response = (HttpWebResponse)request.GetResponse(); }
        catch (WebException e) when (e.Response != null) { response = (HttpWebResponse)e.Response; }
        using (response)
        using (StreamReader reader = new StreamReader(response.GetResponseStream()))
        {
            Status = (int)response.StatusCode;
            Location = response.Headers["Location"] ?? "";
            Body = reader.ReadToEnd();
        }
        return this;
    }

    /// <summary>The page's text without its markup.</summary>
    public string Text { get { return Regex.Replace(Regex.Replace(Body, "<[^>]*>", " "), @"\s+", " "); } }
}
