// Start of the management console stand-in: Start.exe CONFIGURATION-FILE [SITE-NAME] opens the
// logging module at server level, or at the named site.
using System;
using System.Windows.Forms;
using Microsoft.Web.Management.Host;
using Microsoft.Web.Management.Iis.Client;

namespace Start
{
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: Start.exe applicationHost.config [site name]");
                return 1;
            }
            Application.EnableVisualStyles();
            Application.Run(new ManagementConsole(new LoggingModuleProvider(), args[0], args.Length > 1 ? args[1] : null));
            return 0;
        }
    }
}
