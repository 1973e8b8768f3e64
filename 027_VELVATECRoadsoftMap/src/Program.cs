using System;
using System.Windows.Forms;

namespace VELVATEC.Roadsoft.Map
{
  static class Program
  {
    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main(string[] args)
    {
      // The core reads the map's assembly (its version, copyright, scripts folder) from here.
      VELVATEC.Roadsoft.Core.CoreProvisions.VELVATECRoadsoftMapAssembly = typeof(Program).Assembly;

      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);

      if (!Utils.InitializeCommandLineArgs(args))
      {
        return;
      }

      Application.Run(new StartupContext());
    }
  }
}
