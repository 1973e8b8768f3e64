namespace VELVATEC.Roadsoft.Globals
{
    /// <summary>
    /// The namespace of the program-wide values that the map point editing and archivable layer code imports; none of its members is called yet.
    /// </summary>
    public static class RoadsoftGlobals
    {
    }
}
