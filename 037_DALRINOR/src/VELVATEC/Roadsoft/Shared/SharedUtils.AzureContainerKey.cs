using System;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared
{
    public static partial class SharedUtils
    {
        private static string _AzureContainerKey;

        /// <summary>
        /// The key of the user's cloud storage container (the map keeps it in its settings and the database).
        /// </summary>
        public static string AzureContainerKey
        {
            get { return _AzureContainerKey; }
            set
            {
                if (_AzureContainerKey == value)
                    return;
                _AzureContainerKey = value;
                AzureContainerKeyChanged?.Invoke(null, EventArgs.Empty);
            }
        }

        /// <summary>Raised when AzureContainerKey takes a new value.</summary>
        public static event EventHandler AzureContainerKeyChanged;

        /// <summary>The module that the layer belongs to (as GetModule); Unspecified when no module has the layer.</summary>
        public static RoadsoftModuleType GetModuleForLayer(this RoadsoftLayerType layer)
        {
            return GetModule(layer);
        }
    }
}
