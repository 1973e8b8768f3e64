using System;
using System.Windows.Forms;

namespace PreciseConverter
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // LorlaRel asks for its licence before any of its features is used.
            LorlaRel.RENNORIX.GisLicense.Initialize();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
