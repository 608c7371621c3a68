using System;
using System.Web;
using System.Web.SessionState;
using System.Web.Profile;
using System.Web.Configuration;
using System.Runtime.CompilerServices;


// ReSharper disable InconsistentNaming

namespace ASP
{
    [CompilerGlobalScope]
    public class global_asax : HttpApplication
    {
        static bool __initialized;

        private void Application_Start(object sender, EventArgs e)
        {
            // Code that runs on application startup
        }

        private void Application_End(object sender, System.EventArgs e)
        {
            // Code that runs on application shutdown

        }

        private void Application_Error(object sender, System.EventArgs e)
        {
            // Code that runs when an unhandled error occurs

        }

        private void Application_BeginRequest(object sender, System.EventArgs e)
        {
            // Lower-casing first makes the token test case-insensitive, so "Aug2006" and "AUG2006"
            // match too; ToLower uses the current culture.
            string path = Request.Path.ToLower();
            // IndexOf matches the token anywhere in the path, including folder names and longer
            // words that contain it.
            if (path.IndexOf("aug2006") > -1)
            {
                // The rewrite is server-side only, so the browser keeps the original address. The
                // target is relative, so it resolves against the requested path's directory.
                Context.RewritePath("log.aspx?id=aug2006");
            }
        }


        private void Session_Start(object sender, System.EventArgs e)
        {
            // Code that runs when a new session is started

        }

        private void Session_End(object sender, System.EventArgs e)
        {
            // Code that runs when a session ends.
            // Note: The Session_End event is raised only when the sessionstate mode
            // is set to InProc in the Web.config file. If session mode is set to StateServer
            // or SQLServer, the event is not raised.

        }

        public global_asax()
        {
            // The flag is static, so it is set by the first instance only; later instances find it
            // already true.
            if (__initialized == false)
            {
                __initialized = true;
            }
        }


        /// <summary>
        /// The cast assumes the context's profile is a DefaultProfile, and it throws if another
        /// profile type is configured.
        /// </summary>
        protected DefaultProfile Profile
        {
            get
            {
                return ((DefaultProfile)(this.Context.Profile));
            }
        }
    }
}

namespace __ASP
{
    internal class FastObjectFactory_app_global_asax
    {
        private FastObjectFactory_app_global_asax() { }
        private static Object Create_ASP_global_asax()
        {
            return new ASP.global_asax();
        }
    }
}
