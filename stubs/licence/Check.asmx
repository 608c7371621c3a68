<%@ WebService Language="C#" Class="Check" %>
// Stand-in for the licence web service, served beside the site at /licence/Check.asmx. It always
// refuses: every GetResult answers 4, "trial expired", so sign-in is restricted to admin.
using System.Web.Services;

[WebService(Namespace = "http://tempuri.org/")]
public class Check : WebService
{
    [WebMethod]
    public int GetResult(string domain, int clientid)
    {
        return 4;
    }
}
