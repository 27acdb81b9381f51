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
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The editor form is the main window; closing it ends the application.
            Application.Run(new frmEditor());
        }
    }
}
