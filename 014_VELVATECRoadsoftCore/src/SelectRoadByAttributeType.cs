using System;
using System.ComponentModel;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Common.DB;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Sort indexes 0 to 6 set the display order, independent of declaration order. An empty SQL on
    /// RoadSegment means no lookup query runs; every other member names the lookup query its
    /// attribute uses. Keep the indexes unique when adding members.
    /// </summary>
    public enum SelectRoadByAttributeType
    {
        [Description( "Road Segment" )]
        [Sort( ListSortDirection.Ascending, 0 )]
        [AssociatedSQL( "" )]
        RoadSegment,

        [Description( "Framework Segment" )]
        [Sort( ListSortDirection.Ascending, 1 )]
        [AssociatedSQL( "ROAD_GetSegsByFWSegment" )]
        FrameworkSegment,

        [Description( "PR" )]
        [Sort( ListSortDirection.Ascending, 2 )]
        [AssociatedSQL( "ROAD_GetSegsByPR" )]
        PR,

        [Description( "NFC" )]
        [Sort( ListSortDirection.Ascending, 3 )]
        [AssociatedSQL( "ROAD_GetSegsByNFC" )]
        NFC,

        [Description( "Act51" )]
        [Sort( ListSortDirection.Ascending, 4 )]
        [AssociatedSQL( "ROAD_GetSegsByAct51" )]
        Act51,

        [Description( "Surface Type" )]
        [Sort( ListSortDirection.Ascending, 5 )]
        [AssociatedSQL( "ROAD_GetSegsBySurfaceType" )]
        SurfaceType,

        [Description( "Lanes" )]
        [Sort( ListSortDirection.Ascending, 6 )]
        [AssociatedSQL( "ROAD_GetSegsByLanes" )]
        Lanes,

        // The map's select menu names these two (it puts a separator after each). No file gives their place or
        // their text: they stand at the end.
        // Road ID selects, as the entries above, the segments that share the attribute (their road) with those in
        // the box; its procedure's name is chosen after theirs (name chosen: ROAD_GetSegsByRoadID).
        [Description( "Road ID" )]
        [Sort( ListSortDirection.Ascending, 7 )]
        [AssociatedSQL( "ROAD_GetSegsByRoadID" )]
        RoadID,

        // No file tells what selecting by the selection selects (the plain selection is RoadSegment's), so it has
        // no procedure: selecting by it is lost.
        [Description( "Selection" )]
        [Sort( ListSortDirection.Ascending, 8 )]
        Selection
    }
}
