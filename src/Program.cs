using System;
using System.Linq;
using System.Windows.Forms;

namespace AtherisCustomerFWU
{
    static class Program
    {
        /// <summary>
        /// Loads the update package beside the program, then runs the wizard. The /log switch
        /// writes a log file.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Common.LogEnabled = args.Any(arg => arg.Equals("/log", StringComparison.OrdinalIgnoreCase));
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Common.updateInfo = new UpdateInfo(Common.resfile);
            Application.Run(new appContextDevice());
        }
    }
}
