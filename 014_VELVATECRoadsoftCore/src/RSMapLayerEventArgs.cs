/*
 * Event data carrying the map layer that a map-layer event concerns.
 */
using System;
using System.Diagnostics;

namespace VELVATEC.Roadsoft.Core {
	public class RSMapLayerEventArgs : EventArgs {
		#region Private Fields
		private readonly RSMapLayer _Layer; 
		#endregion

		#region Constructors
		internal RSMapLayerEventArgs(RSMapLayer layer) {
			// Rejecting null here means handlers can rely on Layer being set.
			if (layer == null) { throw new ArgumentNullException("layer"); }
			_Layer = layer;
		} 
		#endregion

		#region Public Properties
		public RSMapLayer Layer {
			[DebuggerStepThrough]
			get {
				return _Layer;
			}
		} 
		#endregion
	}
}
