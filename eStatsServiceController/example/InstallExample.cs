using System;
using System.Collections;
using System.Configuration.Install;

namespace eStatsServiceController
{
    /// <summary>
    /// Does the setup host's part for Installer1: builds the InstallContext with the parameters
    /// the setup passes, then calls Install.
    ///   InstallExample.exe SITE_ROOT SMTP_HOST SMTP_USER SMTP_PASSWORD ADMIN_PASSWORD FROM
    /// </summary>
    static class InstallExample
    {
        static void Main(string[] args)
        {
            Installer1 installer = new Installer1();
            installer.Context = new InstallContext();
            // The setup passes the installer's own assembly: the tray program in the site's bin folder.
            installer.Context.Parameters["assemblypath"] = args[0] + @"\bin\eStatsServiceController.exe";
            installer.Context.Parameters["strSMTP"] = args[1];
            installer.Context.Parameters["strSMTPUSER"] = args[2];
            installer.Context.Parameters["strSMTPPWD"] = args[3];
            installer.Context.Parameters["strADMINPWD"] = args[4];
            installer.Context.Parameters["strFROM"] = args[5];
            installer.Install(new Hashtable());
        }
    }
}
