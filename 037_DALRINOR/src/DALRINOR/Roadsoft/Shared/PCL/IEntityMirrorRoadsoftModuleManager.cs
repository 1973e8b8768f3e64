namespace DALRINOR.Roadsoft.Shared.PCL
{
    /// <summary>
    /// This interface is copied from IRoadsoftModuleManager in Roadsoft/Module to prevent circular dependency.  It should not
    /// have any methods added.  Instead use extension methods if possible so that the Plugin project and debugger inherit the
    /// same interface.
    /// </summary>
    public interface IEntityMirrorRoadsoftModuleManager
    {
        /// <summary>
        /// Layer type that the plugin's module manager serves.
        /// </summary>
        RoadsoftLayerType RSLayerType { get; }
    }
}
