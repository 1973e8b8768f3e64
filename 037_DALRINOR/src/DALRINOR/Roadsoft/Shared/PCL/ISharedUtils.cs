namespace DALRINOR.Roadsoft.Shared.PCL
{

    /// <summary>
    /// Created by the Plugin Host and distributed to Shared Data and  
    /// UI elements, so they can query the host for common info.
    /// 
    /// A minimalist implementation of a Mediator pattern. Because 
    /// we want to follow process flows without jumping all over 
    /// the place.
    /// </summary>
    public interface ISharedUtils
    {
        /// <summary>
        /// Resolves which module owns a map layer.
        /// </summary>
        RoadsoftModuleType GetModuleForLayer(RoadsoftLayerType layer);
    }
}
