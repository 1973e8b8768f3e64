using System.Collections;
using VELVATEC.Roadsoft.PavementMark.OM.Linear;

namespace VELVATEC.PavementMark.Shared.Linear
{
    /// <summary>The data collection runs that recorded the current segment (LMARK_DataCollect through LMARK_LinearSegment.Collect).</summary>
    public class LinearMarkHistoryForm : SegmentGridForm
    {
        public LinearMarkHistoryForm(LinearMarkDataManagerBase dataManager)
            : base(dataManager)
        {
        }

        protected override IList GetRows()
        {
            Segment segment = DataManager.CurrentSegment;
            return segment == null ? null : DAL.OMDAL.DataCollect.Retrieve(segment);
        }
    }
}
