using System.Collections;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.PavementMark.OM.Linear;

namespace VELVATEC.PavementMark.Shared.Linear
{
    /// <summary>The projects of the current segment.</summary>
    public class ProjectForm : SegmentGridForm
    {
        public ProjectForm(LinearMarkDataManagerBase dataManager, ModulePermissions permissions)
            : base(dataManager)
        {
            Permissions = permissions;
        }

        /// <summary>
        /// Held for callers; the grid keeps the base's read-only setting.
        /// </summary>
        public ModulePermissions Permissions { get; private set; }

        protected override IList GetRows()
        {
            Segment segment = DataManager.CurrentSegment;
            // No current segment: no rows.
            return segment == null ? null : DAL.OMDAL.Project.Retrieve(segment);
        }
    }
}
