using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace www.estats.com.au
{
    /// <summary>
    /// Web-reference proxy of the licence web service. Its address is the appSettings key
    /// "www.estats.com.au.Check".
    /// </summary>
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "CheckSoap", Namespace = "http://tempuri.org/")]
    public partial class Check : SoapHttpClientProtocol
    {
        public Check()
        {
            // Without the key, the proxy's Url is left as it was.
            string urlSetting = ConfigurationManager.AppSettings["www.estats.com.au.Check"];
            if (urlSetting != null)
                this.Url = urlSetting;
        }

        [SoapDocumentMethod("http://tempuri.org/GetResult", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/")]
        public int GetResult(string domain, int clientid)
        {
            object[] results = this.Invoke("GetResult", new object[] { domain, clientid });
            // The first returned value is the result code, which footer maps for 0 to 6.
            return (int)results[0];
        }
    }
}
