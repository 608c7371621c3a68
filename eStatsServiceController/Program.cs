using System;
using System.Windows.Forms;

namespace eStatsServiceController
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Controller c = new Controller();
            Application.EnableVisualStyles();
            // Runs with no form; the loop ends only when Quit calls Application.Exit.
            Application.Run();
        }
    }
}
