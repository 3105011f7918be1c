using System;
using System.Windows.Forms;

namespace RootEX_GUI
{
    /// <summary>
    /// Entry point for the annotation tool; visual styles have to be enabled before any form is
    /// created.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        ///  The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
