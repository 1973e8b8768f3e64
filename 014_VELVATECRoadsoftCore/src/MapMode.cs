using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// COM-visible, so the member order sets the values seen outside .NET; add new modes only at
    /// the end.
    /// </summary>
    [Guid("4371EE68-AD3A-4699-A559-96218F08380B"), ComVisible(true)]
    public enum MapMode
    {
        [Description("Select by Point / Rectangle")] SelectPointRectangle,
        [Description("Select by Circle")] SelectCircle,
        [Description("Select by Lasso")] SelectLasso,
        [Description("Select by Polygon")] SelectPolygon,
        [Description("Pan")] Pan,
        [Description("Zoom by Rectangle")] Zoom,
        [Description("Zoom 'Ex' - Visual In/Out")] ZoomEx,
        [Description("Edit")] Edit,
        [Description("Measure Tool")] MeasureTool,
        [Description("Select by Attribute")] SelectByAttribute,
        [Description("Single Select for Info")] SingleSelect,

        // The names the map's forms use. The map's buttons set ZoomWithMouse, Measure and SingleElementSelection
        // and check ZoomExtend, Measure and SpatialSelect; they are the same modes.
        SelectByPointRectangle = SelectPointRectangle,
        SelectByCircle = SelectCircle,
        SelectByLasso = SelectLasso,
        SelectByPolygon = SelectPolygon,
        ZoomWithMouse = ZoomEx,
        ZoomExtend = ZoomEx,
        Measure = MeasureTool,
        Measuring = MeasureTool,
        SingleElementSelection = SingleSelect,
        SpatialSelect = SingleSelect,
        // Chosen: the map falls back from these modes to "the single-select attribute mode" (Attributes_SS), taken
        // as SelectByAttribute; no code sets the four others, which stand as modes of their own.
        Attributes_SS = SelectByAttribute,
        Normal = SelectPointRectangle, // 015's segment map: its Normal mode sets the viewer to select
        Attributes = SingleSelect + 1,
        DragZoom,
        Geometric_Edit_2,
        Geometric_Edit_2_Nodes,
        ZoomInTarget = Zoom, ZoomInDrag = ZoomEx // the project segment map's names: its buttons set the viewer's Zoom and ZoomEx modes by them
    }
}
