using System.Collections.Generic;
using LorlaRel.RENNORIX;
using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.Core
{
    public partial class BuiltinMapLayer
    {
        /// <summary>
        /// Made on first dispose; Dispose locks on it so two threads dispose once.
        /// </summary>
        private object _DisposeLock;

        /// <summary>
        /// The kernel's vector layer holding the layer's shapes; null until the layer is opened.
        /// </summary>
        public new DRAROVEL_LayerVector DRAROVELLayer
        {
            get { return (DRAROVEL_LayerVector)base.DRAROVELLayer; }
        }

        /// <summary>
        /// Road miles of the selected road shapes, summed from their segment headers.
        /// </summary>
        public decimal RoadSelectionMiles { get; set; }

        /// <summary>
        /// Lane miles of the selected road shapes, summed from their segment headers.
        /// </summary>
        public decimal RoadSelectionLaneMiles { get; set; }

        /// <summary>
        /// The other shapes of this layer lying within <paramref name="distance"/> (layer units) of
        /// the shape, each with the integer value of its field <paramref name="fieldName"/>.
        /// </summary>
        public Dictionary<DRAROVEL_Shape, int> GetIntersectingShapes(DRAROVEL_Shape shape, double distance, string fieldName)
        {
            Dictionary<DRAROVEL_Shape, int> result = new Dictionary<DRAROVEL_Shape, int>();
            DRAROVEL_Extent extent = shape.Extent;
            Extent search = new Extent(extent.XMin - distance, extent.XMax + distance, extent.YMin - distance, extent.YMax + distance);
            foreach (DRAROVEL_Shape other in GetShapes(search))
            {
                if (other.Uid == shape.Uid) continue;
                DRAROVEL_Line nearest = new DRAROVEL_Line();
                double d = shape.Distance2Shape(other, ref nearest);
                if (d >= 0 && d <= distance)
                {
                    result[other] = System.Convert.ToInt32(other.GetField(fieldName));
                }
            }
            return result;
        }
    }
}
