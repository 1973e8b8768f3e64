using System.Collections;
using DALRINOR.Common.WinForms.BindingLists;
using VELVATEC.Roadsoft.PavementMark.OM.Linear;

namespace VELVATEC.PavementMark.Shared.Linear
{
    /// <summary>The current segment's own data (the segment the map selection made current).</summary>
    public class LinearMarkSegmentSelectionInfoForm : SegmentGridForm
    {
        public LinearMarkSegmentSelectionInfoForm(LinearMarkDataManagerBase dataManager)
            : base(dataManager)
        {
        }

        protected override IList GetRows()
        {
            Segment segment = DataManager.CurrentSegment;
            // The single segment is wrapped in a list so the grid shows its properties as one row.
            return segment == null ? null : new SortableBindingList<Segment> { segment };
        }
    }
}
