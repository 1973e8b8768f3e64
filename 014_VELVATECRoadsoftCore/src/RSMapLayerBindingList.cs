/*
 * Extends the map layer binding list with lookups by Roadsoft layer type and by legacy layer name.
 * The type indexer returns the first layer of that type or null. The name indexer falls back to it
 * when the base name lookup finds nothing and the name matches a module's legacy name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DALRINOR.Roadsoft.Shared.PCL;

using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.Core {
	public class RSMapLayerBindingList :MapLayerBindingList<RSMapLayer> {
		#region Constructors
		public RSMapLayerBindingList() : base() { }
		public RSMapLayerBindingList(IList<RSMapLayer> list) : base(list) { }
		public RSMapLayerBindingList(IEnumerable<RSMapLayer> list) : base(list) { }
		#endregion

		#region Indexer - RoadsoftLayerType
		public RSMapLayer this[RoadsoftLayerType layerType] {
			get {
				// Unknown and External are rejected with a CoreException; external layers are read
				// through GetExternalLayers instead.
				if (layerType == RoadsoftLayerType.Unknown
				|| layerType == RoadsoftLayerType.External) {
					throw new CoreException("Layers.Unknown and Layers.External are invalid MapLayerBindingList indexers.", new System.ArgumentException("layerType"));
				}
				return this.Items.FirstOrDefault(ml => ml.RSLayerType == layerType);
			}
		}
		#endregion

		#region Indexer - LayerName
		public override RSMapLayer this[String layerName] {
			get {
				RSMapLayer L = base[layerName];
				if (L == null) {
					// legacy layer names might get handed in (e.g. rdway, address, sidewalk, crash)
					var layertype = RoadsoftLayerType.Modules.FirstOrDefault(la => la.LegacyName == layerName);
					if (layertype != RoadsoftLayerType.External
					&& layertype != RoadsoftLayerType.Unknown) {
						L = this[layertype];
					}
				}
				return L;
			}
		}
		#endregion

		#region Public Methods
		public bool Contains(RoadsoftLayerType layerType) {
			// Unlike the type indexer, this accepts Unknown and External without throwing.
			return this.Items.FirstOrDefault(ml => ml.RSLayerType == layerType) != null;
		}
		/// <summary>
		/// Goes through the name indexer, so legacy names also count as found.
		/// </summary>
		public bool Contains(String layerName) {
			return this[layerName] != null;
		}
		public bool ContainsDisplayName(String displayName) {
			foreach (var layer in this) {
				// Uses exact, case-sensitive comparison.
				if (layer.DisplayName.Equals(displayName)) {
					return true;
				}
			}
			return false;
		}
		public IEnumerable<RSMapLayer> GetExternalLayers() {
			return this.Items.Where(ml => ml.RSLayerType == RoadsoftLayerType.External);
		}
		#endregion
	}
}
