/*
 * Runs at install time and points the site's settings at the install folder. Install derives that
 * folder from assemblypath and edits web.config there, writing the database path and the mail and
 * admin values passed as installer parameters. It then edits eStatsService.exe.config under bin,
 * writing only the database path. In each file it finds configuration, then its appSettings child,
 * rewrites matching values and saves only if appSettings exists; a FormatException is ignored and
 * any other error becomes an InstallException.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Xml;

namespace eStatsServiceController
{
    [RunInstaller(true)]
    public partial class Installer1 : System.Configuration.Install.Installer
    {
        public Installer1()
        {
            InitializeComponent();
        }

        public override void Install(IDictionary stateSaver)
        {
            // base.Install runs before either file is read, so a failure there leaves both files
            // untouched.
            base.Install(stateSaver);
            string assemblyPath = Context.Parameters["assemblypath"];

            string webConfigLocation;
            XmlDocument webConfigDoc;
            XmlNode webConfigRootNode, webConfigNode;
            try
            {
                // assemblypath is this installer's own assembly, the tray program in the site's bin
                // folder. The install folder prefix drops its last 22 + 9 = 31 characters,
                // "bin\eStatsServiceController.exe", and keeps the separator that ends the folder.
                // The same expression builds every path below, so change them together. A null
                // assemblypath, or one shorter than 31 characters, throws and fails the install.
                webConfigLocation = assemblyPath.Substring(0, (assemblyPath.Length - @"\bin\eStatsService.exe".Length) - (@"\service".Length + 1)) + "web.config";

                // Set the settings in the eStats Web.config file
                webConfigDoc = new XmlDocument();
                // With no resolver, Load does not fetch DTDs or external entities named in the
                // file.
                webConfigDoc.XmlResolver = null;
                webConfigDoc.Load(webConfigLocation);
                webConfigRootNode = null;
                // Only top-level nodes are scanned, and the last one named configuration wins.
                // Without one, or without appSettings below it, the file is neither changed nor
                // saved, and no error is raised.
                foreach (XmlNode n in webConfigDoc.ChildNodes)
                {
                    if (n.Name == "configuration")
                    {
                        webConfigRootNode = n;
                    }
                }
                if (webConfigRootNode != null)
                {
                    webConfigNode = null;
                    foreach (XmlNode n in webConfigRootNode.ChildNodes)
                    {
                        if (n.Name == "appSettings")
                        {
                            webConfigNode = n;
                        }
                    }
                    if (webConfigNode != null)
                    {
                        // Each child whose key attribute matches one of the six names below gets
                        // its value attribute replaced. Keys match case-sensitively, every if is
                        // tested independently, duplicate keys all get the same value, and other
                        // entries stay as they are.
                        foreach (XmlNode n in webConfigNode.ChildNodes)
                        {
                            if (n.Attributes["key"] != null)
                            {
                                if (n.Attributes["key"].Value == "dbPath")
                                {
                                    // For the folder prefix X:\site\ this becomes
                                    // X:\site\data\data.mdb.
                                    n.Attributes["value"].Value =
                                        assemblyPath.Substring(0,
                                        (assemblyPath.Length - @"\bin\eStatsService.exe".Length) - (@"\service".Length + 1))
                                        + @"data\data.mdb";
                                }
                                if (n.Attributes["key"].Value == "host")
                                {
                                    // The mail and admin values are copied from the installer
                                    // parameters strSMTP, strSMTPUSER, strSMTPPWD, strADMINPWD and
                                    // strFROM, so the setup must pass parameters with those names.
                                    n.Attributes["value"].Value =
                                        Context.Parameters["strSMTP"];
                                }
                                if (n.Attributes["key"].Value == "username")
                                {
                                    n.Attributes["value"].Value =
                                        Context.Parameters["strSMTPUSER"];
                                }
                                if (n.Attributes["key"].Value == "password")
                                {
                                    n.Attributes["value"].Value =
                                        Context.Parameters["strSMTPPWD"];
                                }
                                if (n.Attributes["key"].Value == "adminPwd")
                                {
                                    n.Attributes["value"].Value =
                                        Context.Parameters["strADMINPWD"];
                                }
                                if (n.Attributes["key"].Value == "from")
                                {
                                    n.Attributes["value"].Value =
                                        Context.Parameters["strFROM"];
                                }
                            }
                        }
                        // Overwrites the file in place, and does so whenever appSettings was
                        // found, even if no key matched.
                        webConfigDoc.Save(webConfigLocation);
                    }
                }
            }
            catch (FormatException)
            {
            }
            catch (Exception ex)
            {
                // ex.ToString() puts the exception type and stack trace in the message. Throwing
                // from Install fails the installation before the service config is edited.
                throw new InstallException(ex.ToString());
            }


            try
            {
                // Uses the same prefix as web.config, so the file is the service's application
                // config in the bin folder.
                string serviceConfigLocation =
                    assemblyPath.Substring(0, (assemblyPath.Length - @"\bin\eStatsService.exe".Length) - (@"\service".Length + 1))
                    + @"\bin\eStatsService.exe.config";
                XmlDocument serviceConfigDoc = new XmlDocument();
                serviceConfigDoc.XmlResolver = null;
                serviceConfigDoc.Load(serviceConfigLocation);
                XmlNode serviceConfigRootNode = null;
                foreach (XmlNode n in serviceConfigDoc.ChildNodes)
                {
                    if (n.Name == "configuration")
                    {
                        serviceConfigRootNode = n;
                    }
                }
                if (serviceConfigRootNode != null)
                {
                    XmlNode serviceConfigNode = null;
                    foreach (XmlNode n in serviceConfigRootNode.ChildNodes)
                    {
                        if (n.Name == "appSettings")
                        {
                            serviceConfigNode = n;
                        }
                    }
                    if (serviceConfigNode != null)
                    {
                        foreach (XmlNode n in serviceConfigNode.ChildNodes)
                        {
                            // Only dbPath is set here, to the same value as in web.config, so the
                            // site and the service use the same database file.
                            if (n.Attributes["key"] != null &&
                                n.Attributes["key"].Value == "dbPath")
                            {

                                n.Attributes["value"].Value =
                                    assemblyPath.Substring(0,
                                    (assemblyPath.Length - @"\bin\eStatsService.exe".Length) - (@"\service".Length + 1))
                                    + @"data\data.mdb";
                            }
                        }
                        // The save rule is the same as for web.config: the file is written only
                        // when appSettings exists.
                        serviceConfigDoc.Save(serviceConfigLocation);
                    }
                }
            }
            catch (FormatException)
            {
            }
            catch (Exception ex)
            {
                // An error in this second file fails the install after web.config has already been
                // saved.
                throw new InstallException(ex.ToString());
            }

        }
    }
}
