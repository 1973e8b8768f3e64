namespace DALRINOR.Winforms.Controls
{
    /// <summary>
    /// The namespace of the controls, under the spelling DALRINOR.Winforms, that the sidewalk module's settings and defaults (035) import; none of its members is called yet.
    /// </summary>
    public static class WinformsControls
    {
    }
}

namespace DALRINOR.Winforms.Drawing.DrawingModes
{
    /// <summary>
    /// The namespace of the drawing modes (and of DALRINOR.Winforms.Drawing above it) that the sidewalk module's report engine (035) imports; none of its members is called yet.
    /// </summary>
    public static class DrawingModeHelpers
    {
    }
}

namespace DALRINOR.WinForms.Controls.MapComponent.LayerObjects
{
    /// <summary>
    /// The namespace of the map-component layer objects that the traffic signal data manager (034) imports; none of its members is called yet.
    /// </summary>
    public static class MapComponentLayerObjects
    {
    }
}

namespace DALRINOR.WinForms.Controls.Docking
{
    /// <summary>
    /// The namespace of the docking controls that the traffic count module's CustomFieldsForm (015) imports; none of its members is called yet.
    /// </summary>
    public static class DockingControls
    {
    }
}

namespace DALRINOR.WinForms.Controls.Controls
{
    /// <summary>
    /// The namespace of the nested controls that the traffic count module's StationForm (015) imports; none of its members is called yet.
    /// </summary>
    public static class ControlsControls
    {
    }
}

namespace DALRINOR.WinForms.Controls.Extensions
{
    /// <summary>
    /// The namespace of the control extensions that the map program's MapViewerForm designer (027) imports; none of its members is called yet.
    /// </summary>
    public static class ControlExtensionsNamespace
    {
    }
}

namespace DALRINOR.WinForms.Controls.Util
{
    /// <summary>
    /// The namespace of the control utilities that the map program's MapViewerForm designer (027) imports; none of its members is called yet.
    /// </summary>
    public static class ControlsUtil
    {
    }
}

namespace DALRINOR.WinForms.Controls.GridCell
{
    /// <summary>
    /// The namespace of the grid cells that the sign module's SignModuleForm (041) imports; none of its members is called yet.
    /// </summary>
    public static class GridCellControls
    {
    }
}

namespace DALRINOR.WinForms.Controls.VirtualTreeView
{
    /// <summary>
    /// The namespace of the virtual tree view that the MIRE export form (042) imports; none of its members is called yet.
    /// </summary>
    public static class VirtualTreeViewControls
    {
    }
}

namespace DALRINOR.WinForms.DataEntry
{
    /// <summary>
    /// The namespace of the data-entry helpers that the crash module's report engine (032) imports; none of its members is called yet.
    /// </summary>
    public static class DataEntryHelpers
    {
    }
}

namespace DALRINOR.WinForms.Extensions
{
    /// <summary>
    /// The namespace of the WinForms extensions that the crash module's report engine (032) imports; none of its members is called yet.
    /// </summary>
    public static class WinFormsExtensionsNamespace
    {
    }
}

namespace DALRINOR.WinForms.Utilities
{
    /// <summary>
    /// The namespace of the WinForms utilities that the crash module's SegCurveInterchgRankingForm (032) imports; none of its members is called yet.
    /// </summary>
    public static class WinFormsUtilities
    {
    }
}
