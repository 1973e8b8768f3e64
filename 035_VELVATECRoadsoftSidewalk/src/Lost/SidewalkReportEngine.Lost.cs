using System;
using C1.Win.FlexReport;

namespace VELVATEC.Roadsoft.Sidewalk
{
    /// <summary>
    /// The layout changes of the single-side, double-side and cross-county prints: the part of the
    /// report engine that held them is lost, so these prints stop with an error.
    /// </summary>
    public partial class SidewalkReportEngine
    {
        void SingleSideCustomC1ReportDesign(C1FlexReport c1Report)
        {
            throw new NotSupportedException("SidewalkReportEngine.SingleSideCustomC1ReportDesign is lost.");
        }

        void DoubleSideCustomC1ReportDesign(C1FlexReport c1Report)
        {
            throw new NotSupportedException("SidewalkReportEngine.DoubleSideCustomC1ReportDesign is lost.");
        }

        void CrossCountiesCustomC1ReportDesign(C1FlexReport c1Report)
        {
            throw new NotSupportedException("SidewalkReportEngine.CrossCountiesCustomC1ReportDesign is lost.");
        }
    }
}
