using System;
using System.Windows.Forms;

namespace Vellevia.TP.Editor
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // "network" starts the network edition (printing through the network print service).
            ShareMemery.IsNetWorkDevice = args.Length > 0 && args[0] == "network";
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The editor form is the main window; closing it ends the application.
            Application.Run(new frmEditor());
        }
    }
}
