using DALRINOR.Common.PCL;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    /// <summary>
    /// Justification for an Entity.View.Core dependency on Common.PCL - The majority of settings are implemented in the Common.PCL layer
    /// </summary>
    public interface IModuleSettingsPortable
    {
        RoadsoftModuleType Module { get; }

        RoadsoftLayerType LayerType { get; }
    }
}
