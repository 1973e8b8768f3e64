namespace ClassLibGlobal
{
    /// <summary>
    /// Art der DPI-Ermittlung für screen_monitoraufloesung.gib_dpi (Werte wie MONITOR_DPI_TYPE von GetDpiForMonitor)
    /// </summary>
    public enum DpiType
    {
        Effective = 0,
        Angular = 1,
        Raw = 2,
    }
}
