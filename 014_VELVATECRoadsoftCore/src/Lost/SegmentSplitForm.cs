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
    }
}
