namespace VELVATEC.Roadsoft.Bridge.OM.DataLayer
{
    /// <summary>
    /// The namespace of the bridge object model's data layer that the bridge inspection list (020) imports; none of its members is called yet.
    /// </summary>
    public static class BridgeDataLayer
    {
    }
}
