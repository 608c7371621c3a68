/*
 * Runs a notification-area icon that watches the Windows service named "eStats Xtreme" and lets
 * the user start or stop it. The constructor builds the context menu, the icon and a ten-second
 * timer. Each tick runs timer_Elapsed on the UI thread, which refreshes the service status and,
 * while the service runs, asks getStatus whether it is processing logs. Each poll sets the
 * tooltip, the icon and which of Start and Stop is enabled, so the click handlers act on the
 * status the last poll loaded. Quit stops the timer, removes the icon and ends the message loop
 * that Program.Main starts.
 */
using System;
using System.Windows.Forms;
using System.ServiceProcess;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Timers;
using System.Threading;
using System.Reflection;

namespace eStatsServiceController
{
    class Controller
    {
        private IContainer container;
        private NotifyIcon notifyIcon;
        private ContextMenuStrip menu;
        /// <summary>
        /// ServiceController keeps its status values until Refresh is called, and only
        /// timer_Elapsed calls it, so Status read in the click handlers is the state from the last
        /// poll.
        /// </summary>
        private ServiceController sc;
        private System.Timers.Timer timer;

        public Controller()
        {
            sc = new ServiceController("eStats Xtreme");
            // The interval is in milliseconds: 1000 * 10 = 10000, a poll every ten seconds. The
            // first poll comes only after one full interval, so until then the icon shows the
            // paused image set below with no tooltip text.
            timer = new System.Timers.Timer(1000 * 10);
            timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
            timer.Start();

            // Item order matters: About at 0, separator at 1, Start at 2, Stop at 3, separator at
            // 4, Quit at 5. timer_Elapsed enables Start and Stop by indexes 2 and 3, so adding or
            // reordering items means updating those indexes.
            menu = new ContextMenuStrip();

            ToolStripMenuItem mnuAbout = new ToolStripMenuItem();
            mnuAbout.Click += new EventHandler(mnuAbout_Click);
            mnuAbout.Text = "About eStats";
            // Images come from resources embedded in this assembly, named by namespace, folder and
            // file name. Renaming an .ico file means changing every such string, here and in
            // timer_Elapsed.
            mnuAbout.Image = (new Icon(Assembly.GetExecutingAssembly().
                      GetManifestResourceStream("eStatsServiceController.icons.eStatsXtreme.ico"))).ToBitmap();
            mnuAbout.Font = new Font("Tahoma", 8.25f, System.Drawing.FontStyle.Bold);


            menu.Items.Add(mnuAbout);
            menu.Items.Add(new ToolStripSeparator());

            ToolStripMenuItem mnuStart = new ToolStripMenuItem();
            mnuStart.Click += new EventHandler(mnuStart_Click);
            mnuStart.Text = "Start";
            mnuStart.Image = (new Icon(Assembly.GetExecutingAssembly().
                      GetManifestResourceStream("eStatsServiceController.icons.play.ico"))).ToBitmap();

            menu.Items.Add(mnuStart);
            ToolStripMenuItem mnuStop = new ToolStripMenuItem();
            mnuStop.Click += new EventHandler(mnuStop_Click);
            mnuStop.Text = "Stop";
            mnuStop.Image = (new Icon(Assembly.GetExecutingAssembly().
                      GetManifestResourceStream("eStatsServiceController.icons.stop.ico"))).ToBitmap();
            menu.Items.Add(mnuStop);


            menu.Items.Add(new ToolStripSeparator());

            ToolStripMenuItem mnuExit = new ToolStripMenuItem();
            mnuExit.Click += new EventHandler(mnuExit_Click);
            mnuExit.Text = "Quit";

            menu.Items.Add(mnuExit);

            // The polls change the icon and the menu on this thread, the one that paints them: the
            // timer hands each poll to the menu's handle, made here.
            IntPtr handle = menu.Handle;
            timer.SynchronizingObject = menu;

            container = new Container();
            notifyIcon = new NotifyIcon(container);
            // The starting icon is the same paused image that the stopped, pending and failure
            // cases show.
            notifyIcon.Icon = new Icon(Assembly.GetExecutingAssembly().
                      GetManifestResourceStream("eStatsServiceController.icons.eStatsXtreme_Paused.ico"));
            notifyIcon.Visible = true;
            notifyIcon.ContextMenuStrip = menu;
            notifyIcon.DoubleClick += new EventHandler(notifyIcon_DoubleClick);


        }

        /// <summary>
        /// Opens a new about box modally, the same as the About menu item; ShowDialog blocks this
        /// handler until the box closes.
        /// </summary>
        private void notifyIcon_DoubleClick(object sender, EventArgs e)
        {
            AboutBox1 about = new AboutBox1();
            about.ShowDialog();

        }

        void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The current icon is captured before any branch, the catch included, replaces it, so
            // it can be disposed at the end.
            Icon shown = notifyIcon.Icon;
            try
            {
                // Without Refresh, Status would keep returning the value first loaded, and the
                // display would never change.
                sc.Refresh();

                // If stopped
                if (sc.Status == ServiceControllerStatus.Stopped)
                {
                    // Status is printed by its enum name, so the tooltip reads "<display name> is
                    // Stopped".
                    notifyIcon.Text = sc.DisplayName + " is " + sc.Status;
                    notifyIcon.Icon = new Icon(
                        Assembly.GetExecutingAssembly().GetManifestResourceStream(
                        "eStatsServiceController.icons.eStatsXtreme_Paused.ico"));
                    menu.Items[3].Enabled = false; // Stop
                    menu.Items[2].Enabled = true; // Start
                }
                // If Running
                else if (sc.Status == ServiceControllerStatus.Running)
                {
                    
                    // getStatus opens processing.dat relative to the current directory. If the
                    // file is missing, the StreamReader constructor throws outside getStatus's
                    // try, and the catch below shows the failure text.
                    bool running = getStatus();
                    if (running)
                    {
                        notifyIcon.Text = sc.DisplayName + " is processing logs.";
                        notifyIcon.Icon = new Icon(
                                Assembly.GetExecutingAssembly().GetManifestResourceStream(
                                "eStatsServiceController.icons.eStatsXtreme.ico"));  
                    }
                    else
                    {
                        notifyIcon.Text = sc.DisplayName + " is idle.";
                        notifyIcon.Icon = new Icon(
                                Assembly.GetExecutingAssembly().GetManifestResourceStream(
                                "eStatsServiceController.icons.eStatsXtreme_Normal.ico"));
                    }

                    menu.Items[3].Enabled = true; // Stop
                    menu.Items[2].Enabled = false; // Start
   
                }
                // For all other types e.g. pending
                else
                {
                    // Pending, paused and other states change only the icon; the tooltip and the
                    // Start and Stop items keep whatever the previous poll set.
                    notifyIcon.Icon = new Icon(
                                Assembly.GetExecutingAssembly().GetManifestResourceStream(
                                "eStatsServiceController.icons.eStatsXtreme_Paused.ico"));
                }
            }
            catch (Exception ex)
            {
                // Any exception lands here, for example a service that is not installed (Status
                // throws) or a missing processing.dat. The Start and Stop items are left as they
                // were.
                notifyIcon.Text = "eStats Service failed or does not exist.";
                notifyIcon.Icon = new Icon(
                            Assembly.GetExecutingAssembly().GetManifestResourceStream(
                            "eStatsServiceController.icons.eStatsXtreme_Paused.ico"));
            }
            // Every poll loads its icon anew; the one it replaced is released.
            shown.Dispose();
        }

        /// <summary>
        /// Returns true only when the first line of processing.dat is exactly "true",
        /// case-sensitive and with no surrounding spaces. An empty file makes ReadLine return null,
        /// and a failed read leaves "", so both give false.
        /// </summary>
        private bool getStatus()
        {
            StreamReader streamIn = new StreamReader("processing.dat");
            string read = "";
            try
            {
                read = streamIn.ReadLine();
            }
            catch (Exception ex)
            {
                // Don't worry about it!
            }
            finally
            {
                // Closing in finally releases the file handle even when ReadLine throws, before
                // the next poll opens the file again.
                streamIn.Close();
            }

            if (read == "true")
            {
                return true;
            }    
            else
            {
                return false;
            }
        }
        private void mnuAbout_Click(object sender, EventArgs e)
        {

            AboutBox1 about = new AboutBox1();
            about.ShowDialog();
        
        }

        /// <summary>
        /// Ends the message loop started by Application.Run in Main, once the timer is stopped and
        /// the icon disposed (Mono does not put it in the container): an icon left to the finalizer
        /// outlives the loop and the program with it.
        /// </summary>
        private void mnuExit_Click(object sender, EventArgs e)
        {
            // Exit the program
            timer.Stop();
            notifyIcon.Dispose();
            Application.Exit();
        }

        /// <summary>
        /// Acts only when the last poll saw Running. Stop returns without waiting, so the new state
        /// appears at a later poll. An error from the service manager is shown in a message box.
        /// </summary>
        private void mnuStop_Click(object sender, EventArgs e)
        {
            if (sc.Status == ServiceControllerStatus.Running)
            {
                try
                {
                    sc.Stop();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        void mnuStart_Click(object sender, EventArgs e)
        {
            // Starts only when the last poll saw Stopped, so a click in a pending state does
            // nothing. Start does not wait for the service, and any error is shown in a message
            // box.
            if (sc.Status == ServiceControllerStatus.Stopped)
            {
                try
                {
                    sc.Start();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }
    }
}
