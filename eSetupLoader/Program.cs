/*
 * Asks the Windows service control manager to start one service by its fixed name, printing any
 * failure to the console.
 */
using System;
using System.ServiceProcess;

namespace eSetup_Loader
{
    class Program
    {
        public static void Main()
        {
            try
            {
                ServiceController ctrl = new ServiceController("eStats Xtreme");
                // Start sends the request and returns without waiting for the service to reach
                // Running.
                ctrl.Start();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }
    }
}
