using System.Collections;
using VELVATEC.Roadsoft.PavementMark.OM.Linear;

namespace VELVATEC.PavementMark.Shared.Linear
{
    /// <summary>The inspections of the current segment.</summary>
    public class InspectionForm : SegmentGridForm
    {
        private InspectionForm(LinearMarkDataManagerBase dataManager, bool editable)
            : base(dataManager)
        {
            Editable = editable;
        }

        /// <summary>Whether the user may change inspections (the module gives its write permission).</summary>
        public bool Editable { get; private set; }

        public static InspectionForm AsEditable(LinearMarkDataManagerBase dataManager, bool editable)
        {
            return new InspectionForm(dataManager, editable);
        }

        protected override IList GetRows()
        {
            Segment segment = DataManager.CurrentSegment;
            return segment == null ? null : DAL.OMDAL.Inspection.Retrieve(segment);
        }
    }
}
