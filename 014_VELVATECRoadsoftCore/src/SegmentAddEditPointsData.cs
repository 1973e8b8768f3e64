/*
 * Carries the shape that the segment edit dialog returns after the user saves.
 */
using LorlaRel.RENNORIX;

namespace VELVATEC.Roadsoft.Core
{
    public class SegmentAddEditPointsData
    {
        public SegmentAddEditPointsData(DRAROVEL_Shape shape)
        {
            Shape = shape;
        }

        public DRAROVEL_Shape Shape { get; }
    }
}
