using System;
using LorlaRel.RENNORIX;

namespace VELVATEC.Tatuk
{
    public abstract partial class MapLayer
    {
        /// <summary>Raised when the layer has been added to a viewer (by OnAddedToViewer).</summary>
        public event EventHandler AddedToViewer;

        /// <summary>
        /// Adds the layer to the viewer at a position: order counts the viewer's layers from the top, from 1
        /// (0 puts it on top, as 1 does).
        /// </summary>
        public void AddLayerToViewer(IGIS_Viewer viewer, int order)
        {
            AddLayerToViewer(viewer);
            RequireLayer().ZOrder = order > 0 ? order - 1 : 0;
        }
    }
}
