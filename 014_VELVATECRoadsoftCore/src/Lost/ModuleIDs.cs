namespace VELVATEC.Roadsoft.Core.EntityMirroring.Plugins
{
    /// <summary>
    /// The module IDs of the entity mirror plug-ins, which the ViewManager names under an alias; none of its members is called yet.
    /// </summary>
    public static class ModuleIDs
    {
    }
}
