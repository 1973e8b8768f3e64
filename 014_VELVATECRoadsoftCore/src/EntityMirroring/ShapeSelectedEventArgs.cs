using System;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    /// <summary>
    ///     Event data for When a Shape has been selected
    /// </summary>
    public class ShapeSelectedEventArgs : EventArgs
    {
        /// <summary>
        ///     Initializes a new instance of the ShapeSelectedEventArgs class
        /// </summary>
        public ShapeSelectedEventArgs(RoadsoftLayerType layerType, int assetID, bool isShapeNew = false)
        {
            // AssetID is required even for a new, unsaved shape. In that case IsShapeNew is true
            // and the ID is generated locally rather than taken from storage.
            LayerType = layerType;
            AssetID = assetID;
            IsShapeNew = isShapeNew;
        }

        /// <summary>
        ///     The AssetId of the shape that has been selected
        /// </summary>
        public int AssetID { get; }

        /// <summary>
        ///     Determines whether the shape that has been selected is new and still needs to be saved
        ///     The <seealso cref="AssetID" /> is still required and must be generated locally
        /// </summary>
        public bool IsShapeNew { get; }

        /// <summary>
        ///     The layer type that the selected shape belongs to
        /// </summary>
        public RoadsoftLayerType LayerType { get; }
    }
}
