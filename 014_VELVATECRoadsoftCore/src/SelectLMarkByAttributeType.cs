using System.ComponentModel;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Common.DB;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// The Sort index sets the list order. An empty SQL means selecting segments directly with no
    /// lookup.
    /// </summary>
    public enum SelectLMarkByAttributeType
    {
        [Description( "Linear Segment" )]
        [Sort( ListSortDirection.Ascending, 0 )]
        [AssociatedSQL( "" )]
        LinearSegment,

        [Description( "Framework Segment" )]
        [Sort( ListSortDirection.Ascending, 1 )]
        [AssociatedSQL( "LMARK_GetSegsByFWSegment" )]
        FrameworkSegment,

        [Description( "PR" )]
        [Sort( ListSortDirection.Ascending, 2 )]
        [AssociatedSQL( "LMARK_GetSegsByPR" )]
        PR,

        // The map's select menu names it (with a separator after it). No file gives its place, text or select
        // procedure: it stands at the end, with no procedure (selecting by it is lost).
        [Description( "Selection" )]
        [Sort( ListSortDirection.Ascending, 3 )]
        Selection
    }
}
