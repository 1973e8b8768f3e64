using System;
using System.Collections;
using System.Linq;
using DALRINOR.Common.WinForms.BindingLists;
using VELVATEC.Roadsoft.PavementMark.OM.Linear;

namespace VELVATEC.PavementMark.Shared.Linear
{
    /// <summary>The segments of the current route with their lengths and length units.</summary>
    public class SegmentTotalsForm : SegmentGridForm
    {
        public SegmentTotalsForm(LinearMarkDataManagerBase dataManager)
            : base(dataManager)
        {
        }

        /// <summary>The segments of the current route whose user or calculated length unit is none of SegmentLengthUnit's.</summary>
        public SortableBindingList<Segment> SegmentsWithUndefinedLengthUnits
        {
            get
            {
                SortableBindingList<Segment> segments = new SortableBindingList<Segment>();
                foreach (Segment segment in DataManager.CurrentSegmentList.Where(s =>
                    !Enum.IsDefined(typeof(SegmentLengthUnit), s.UserLengthUnit) || !Enum.IsDefined(typeof(SegmentLengthUnit), s.CalculatedLengthUnit)))
                {
                    segments.Add(segment);
                }
                return segments;
            }
        }

        protected override IList GetRows()
        {
            return DataManager.CurrentSegmentList;
        }
    }
}
