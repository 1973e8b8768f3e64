using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LorlaRel.RENNORIX;
using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.Shared
{
    /// <summary>
    /// The dialog where the user places the split point of a segment on a map. The dialog is lost;
    /// each entry point raises.
    /// </summary>
    public class SegmentSplitForm : Form
    {
        /// <summary>
        /// Shows the dialog for splitting the shape; true when the user confirmed a split, with the
        /// two halves, the bearing and the mile point of the split. Lost.
        /// </summary>
        public static bool SplitSegment(DRAROVEL_ShapeArc shapeToBeSplit, int segmentID, double bmp, double emp, int forRate, int totalMiles,
            IEnumerable<MapLayer> mapLayersToDisplay, Dictionary<DRAROVEL_Shape, int> intersectingShapes, Form hostingForm,
            out DRAROVEL_ShapeArc leftShape, out DRAROVEL_ShapeArc rightShape, out string bearing, out double splitMP, bool sidewalk)
        {
            throw new NotSupportedException("SegmentSplitForm.SplitSegment is lost: the split dialog is not in this repository.");
        }

        /// <summary>
        /// Shows the dialog for moving the split point shared by two adjacent segments; true when the
        /// user confirmed, with the two reshaped segments and the new mile point. Lost.
        /// </summary>
        public static bool AdjustSplit(List<DRAROVEL_Shape> segmentsToAdjust, int segment1ID, int segment2ID, double bmp, double emp, double originalSplitPoint,
            int forRate, int totalMiles, IEnumerable<MapLayer> mapLayersToDisplay, Dictionary<DRAROVEL_Shape, int> intersectingShapes, Form hostingForm,
            out DRAROVEL_ShapeArc shape1, out DRAROVEL_ShapeArc shape2, out double adjustMP)
        {
            throw new NotSupportedException("SegmentSplitForm.AdjustSplit is lost: the split dialog is not in this repository.");
        }

        /// <summary>
        /// Like <see cref="AdjustSplit"/>, with the split point measured from a reference point. Lost.
        /// </summary>
        public static bool AdjustSplitWithReference(List<DRAROVEL_Shape> segmentsToAdjust, int segment1ID, int segment2ID, double bmp, double emp, double originalSplitPoint,
            double referenceMP, int prno, MapLayer fwsegMapLayer, IEnumerable<MapLayer> mapLayersToDisplay, Dictionary<DRAROVEL_Shape, int> intersectingShapes, Form hostingForm, bool isFeet,
            ref DRAROVEL_ShapeArc shape1, ref DRAROVEL_ShapeArc shape2, ref double newSplitMP, ref double referenceMilepoint, ref bool refIsFeet)
        {
            throw new NotSupportedException("SegmentSplitForm.AdjustSplitWithReference is lost: the split dialog is not in this repository.");
        }

        /// <summary>
        /// Like <see cref="SplitSegment"/>, with the split point measured from a reference point. Lost.
        /// </summary>
        public static bool SplitSegmentWithReference(DRAROVEL_ShapeArc shapeToBeSplit, int segmentID, double bmp, double emp, double referenceMP,
            int prno, MapLayer fwsegMapLayer, IEnumerable<MapLayer> mapLayersToDisplay, Dictionary<DRAROVEL_Shape, int> intersectingShapes, Form hostingForm, bool isFeet,
            ref DRAROVEL_ShapeArc shape1, ref DRAROVEL_ShapeArc shape2, ref string referenceLeftPath, ref double newSplitMP, ref double referenceMilepoint, ref bool refIsFeet)
        {
            throw new NotSupportedException("SegmentSplitForm.SplitSegmentWithReference is lost: the split dialog is not in this repository.");
        }
    }
}
