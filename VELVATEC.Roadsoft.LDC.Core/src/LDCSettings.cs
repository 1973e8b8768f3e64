namespace VELVATEC.Roadsoft.LDC.Core
{
    /// <summary>
    /// The settings of a data collector that a module's defaults DAL keeps (the driveway defaults
    /// DAL holds one); its callers read none of its members yet.
    /// </summary>
    public class LDCSettings
    {
    }
}
