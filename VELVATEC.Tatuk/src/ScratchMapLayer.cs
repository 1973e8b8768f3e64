using System;
using LorlaRel.RENNORIX;

namespace VELVATEC.Tatuk
{
    /// <summary>
    /// A map layer held in memory only, for shapes drawn while working (selections, markers, previews).
    /// </summary>
    public class ScratchMapLayer : MapLayer
    {
        private readonly bool _Hidden;

        public ScratchMapLayer()
            : this(false)
        {
        }

        /// <summary>
        /// A scratch layer with a unique name; <paramref name="hidden"/> keeps it out of the viewer's
        /// legend.
        /// </summary>
        public ScratchMapLayer(bool hidden)
        {
            _Hidden = hidden;
            Name = "Scratch_" + Guid.NewGuid().ToString("N");
            DisplayName = "Scratch";
            Type = LayerType.Vector;
            DRAROVEL_LayerVector layer = new DRAROVEL_LayerVector();
            layer.Name = Name;
            layer.HideFromLegend = hidden;
            base.DRAROVELLayer = layer;
        }

        /// <summary>
        /// Makes a scratch layer, opened; a temporary layer is kept out of the legend.
        /// </summary>
        public static ScratchMapLayer Create(bool isTemporaryLayer = false)
        {
            ScratchMapLayer layer = new ScratchMapLayer(isTemporaryLayer);
            layer.OpenLayer();
            return layer;
        }

        public bool Hidden { get { return _Hidden; } }

        /// <summary>
        /// The kernel's in-memory vector layer holding the shapes.
        /// </summary>
        public new DRAROVEL_LayerVector DRAROVELLayer
        {
            get { return (DRAROVEL_LayerVector)base.DRAROVELLayer; }
        }

        public override bool CanOpen()
        {
            return DRAROVELLayer != null;
        }

        public override object Clone()
        {
            ScratchMapLayer clone = new ScratchMapLayer(_Hidden);
            CreateDeepCopy(clone, true);
            clone.Name = clone.DRAROVELLayer.Name;
            return clone;
        }
    }
}
