using System;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.OM;

namespace VELVATEC.Roadsoft.Road.Curve
{
    /// <summary>
    /// The deterioration curve window of a segment (lost with its resources, see CurveDisplayForm2).
    /// </summary>
    public static class CurveDisplayForm
    {
        /// <summary>Shows the segment's deterioration curve; true when the user changed it. Lost.</summary>
        public static bool DeteriorationCurve(ViewManager viewManager, Segment segment)
        {
            throw new NotSupportedException("CurveDisplayForm.DeteriorationCurve is lost.");
        }
    }
}
