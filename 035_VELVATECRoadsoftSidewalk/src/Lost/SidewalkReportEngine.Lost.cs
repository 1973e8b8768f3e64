using C1.Win.FlexReport;

namespace VELVATEC.Roadsoft.Sidewalk
{
    /// <summary>
    /// The layout changes of the single-side, double-side and cross-county prints: as the sign
    /// module's prints do, each subreport whose table holds no rows is shrunk to no height, so the
    /// print leaves no empty space where it stands (ReportFieldVisibility hides it).
    /// </summary>
    public partial class SidewalkReportEngine
    {
        void SingleSideCustomC1ReportDesign(C1FlexReport c1Report)
        {
            ShrinkEmptySubreports(c1Report);
        }

        void DoubleSideCustomC1ReportDesign(C1FlexReport c1Report)
        {
            ShrinkEmptySubreports(c1Report);
        }

        void CrossCountiesCustomC1ReportDesign(C1FlexReport c1Report)
        {
            ShrinkEmptySubreports(c1Report);
        }

        /// <summary>Gives each subreport of SubreportDataSourceIndexes whose table is empty a height of 0.</summary>
        private void ShrinkEmptySubreports(C1FlexReport c1Report)
        {
            foreach (var pair in SubreportDataSourceIndexes)
            {
                C1FlexReport subreport = (c1Report.Fields[pair.Key] as Field)?.Subreport;
                if (subreport != null && ReportDataSet.Tables[pair.Value].Rows.Count == 0)
                {
                    subreport.Layout.CustomHeight = 0;
                }
            }
        }
    }
}
