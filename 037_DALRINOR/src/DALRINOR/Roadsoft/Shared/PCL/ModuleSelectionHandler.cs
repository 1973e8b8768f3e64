/*
 * Carries requests to show a module asset. A caller invokes ViewModuleAsset, which wraps the layer
 * type and asset ID in a MapSelectionChangedEventArgs and raises SelectionRequested for any
 * subscribers. SelectionHandler exposes one static handler slot that callers share, and it is null
 * until something assigns it.
 */
using System;

namespace DALRINOR.Roadsoft.Shared.PCL
{
	public class SelectionHandler
	{
        public static IModuleSelectionHandler ModSelectionHandler { get; set; }
	}

	public class ModuleSelectionHandler : IModuleSelectionHandler
	{
		public event EventHandler<MapSelectionChangedEventArgs> SelectionRequested;

		protected virtual void OnSelectionRequested(MapSelectionChangedEventArgs e)
		{
			// With no subscribers the null-conditional call does nothing, so the request is
			// silently dropped.
			SelectionRequested?.Invoke(this, e);
		}

		/// <summary>
		/// Plain storage: ViewModuleAsset does not update this property or
		/// CurrentRoadsoftLayerType.
		/// </summary>
		public int CurrentModuleAssetID
        {
			get;
			set;
        }

		public RoadsoftLayerType CurrentRoadsoftLayerType
		{
			get;
			set;
		}

		public void ViewModuleAsset(RoadsoftLayerType layerType, int moduleAssetID)
		{
			// Always passes an empty display string, so subscribers get only the layer type and
			// the ID.
			OnSelectionRequested(new MapSelectionChangedEventArgs(layerType, moduleAssetID, ""));
		}

		/// <summary>
		/// Immutable snapshot of a layer type, asset ID and display string, each set once in the
		/// constructor.
		/// </summary>
		public class ModuleSelection
		{
			public int CurrentModuleAssetID{get;}
			public RoadsoftLayerType CurrentRoadsoftLayerType { get; }
			public string CurrentModuleAssetDisplayString { get; }

			public ModuleSelection(RoadsoftLayerType currentRoadsoftLayerType, int currentModuleAssetID, string currentModuleAssetDisplayString)
			{
				CurrentRoadsoftLayerType = currentRoadsoftLayerType;
				CurrentModuleAssetID = currentModuleAssetID;
				CurrentModuleAssetDisplayString = currentModuleAssetDisplayString;
			}
		}

	}

	public class MapSelectionChangedEventArgs : EventArgs
    {
        public RoadsoftLayerType LayerType { get; }
        public int ModuleAssetID { get; }
        public string AssetDisplayString { get; }

		public MapSelectionChangedEventArgs(RoadsoftLayerType layerType, int moduleAssetID, string assetDisplayString)
        {
            LayerType = layerType;
            ModuleAssetID = moduleAssetID;
            AssetDisplayString = assetDisplayString;
        }
    }

}
