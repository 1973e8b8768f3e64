/*
 * A report detail field tied to the report part passed to its constructor, which cannot be changed
 * afterwards.
 */
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.Roadsoft.Shared.PCL.Reports.Helpers;

namespace DALRINOR.Roadsoft.Shared.PCL.Reports
{
    public class ReportField: ReportDetailField
    {

        public ReportField(ReportPart reportPart)
        {
            ReportPart = reportPart;
        }

        public ReportPart ReportPart { get; }
    }
}
