using DALRINOR.Roadsoft.Shared.PCL;
namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Unspecified is the default, value zero.
    /// </summary>
    public enum RestartMode
    {
        Unspecified,
        Restart,
        RestartWithLogin,

        // The names the callers use. The map's StartupContext reads NoRestart (quit), SoftRestart (the main form
        // again, same session) and HardRestart (back to the login); MainForm compares with Normal (no reload asked).
        NoRestart = Unspecified,
        Normal = Unspecified,
        SoftRestart = Restart,
        HardRestart = RestartWithLogin,
        // Chosen (no file tells their values): the requests to reload the map with the same session are a soft
        // restart; FullRestart (after a migration) goes back through the login.
        Reload = Restart,
        Soft = Restart,
        DataOnly = Restart,
        AsNecessary = Restart,
        UserError = Restart,
        FullRestart = RestartWithLogin
    }
}
