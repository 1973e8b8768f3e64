using System.Collections.Generic;
using LorlaRel.RENNORIX;

namespace VELVATEC.Tatuk
{
    public partial class SqlMapLayer
    {
        /// <summary>
        /// The other shapes of this layer lying within <paramref name="distance"/> (layer units) of
        /// the shape, each with the integer value of its field <paramref name="fieldName"/>.
        /// </summary>
        public Dictionary<DRAROVEL_Shape, int> GetIntersectingShapes(DRAROVEL_Shape shape, double distance, string fieldName)
        {
            var result = new Dictionary<DRAROVEL_Shape, int>();
            DRAROVEL_Extent extent = shape.Extent;
            var search = new Extent(extent.XMin - distance, extent.XMax + distance, extent.YMin - distance, extent.YMax + distance);
            foreach (DRAROVEL_Shape other in GetShapes(search))
            {
                if (other.Uid == shape.Uid) continue;
                var nearest = new DRAROVEL_Line();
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
