namespace VELVATEC.Roadsoft.Core
{
    //Concatenation of LoadFramework() (AllFWData) and LoadBasemap() (Basemap) into one interface
    public enum FrameworkLoadType
    {
        /// <summary>
        /// Selects which load path runs. AllFWData and Basemap merge two former load calls.
        /// </summary>
        AllFWData,
        Basemap,
        Bridge,
        Crash,
        CrashReload,
        // Named by the callers of GetLocalDataDistributionInfo; FrameworkLoadForm words them as Framework Data.
        ManualRefresh,
        Prepare,
        Quick,
        Select,
        Static
    }
}
