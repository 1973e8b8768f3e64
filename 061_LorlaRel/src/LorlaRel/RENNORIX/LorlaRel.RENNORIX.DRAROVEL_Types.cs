using System;
using System.Runtime.InteropServices;

namespace LorlaRel.RENNORIX
{
    #region Enums

    /// <summary>
    /// Variant types.
    /// </summary>
    public enum DRAROVEL_VariantType
    {
        /// <summary>
        /// Unknown type.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Unsupported type.
        /// </summary>
        Unsupported = 1,

        /// <summary>
        /// No value.
        /// </summary>
        Nothing = 2,

        /// <summary>
        /// Integer.
        /// </summary>
        Int = 3,

        /// <summary>
        /// Unsigned integer.
        /// </summary>
        UInt = 4,

        /// <summary>
        /// 64-bit integer.
        /// </summary>
        Int64 = 5,

        /// <summary>
        /// Unsigned 64-bit integer.
        /// </summary>
        UInt64 = 6,

        /// <summary>
        /// Floating point.
        /// </summary>
        Float = 7,

        /// <summary>
        /// Fixed point.
        /// </summary>
        Fixed = 8,

        /// <summary>
        /// Date and time.
        /// </summary>
        DateTime = 9,

        /// <summary>
        /// Boolean.
        /// </summary>
        Boolean = 10,

        /// <summary>
        /// Ansi string.
        /// </summary>
        AnsiString = 11,

        /// <summary>
        /// Wide string.
        /// </summary>
        WideString = 12
    }

    /// <summary>
    /// Coordinate used for vector to grid conversion.
    /// </summary>
    public enum DRAROVEL_VectorToGridCoordinate
    {
        /// <summary>
        /// No coordinate.
        /// </summary>
        None = 0,

        /// <summary>
        /// Z coordinate.
        /// </summary>
        Z = 1,

        /// <summary>
        /// M coordinate.
        /// </summary>
        M = 2,

        /// <summary>
        /// Z and M coordinates.
        /// </summary>
        ZM = 3
    }

    /// <summary>
    /// Viewer mode.
    /// </summary>
    public enum DRAROVEL_ViewerMode
    {
        /// <summary>
        /// Selection.
        /// </summary>
        Select = 0,

        /// <summary>
        /// Dragging.
        /// </summary>
        Drag = 1,

        /// <summary>
        /// Zooming.
        /// </summary>
        Zoom = 2,

        /// <summary>
        /// Editing.
        /// </summary>
        Edit = 3,

        /// <summary>
        /// Extended zooming.
        /// </summary>
        ZoomEx = 4,

        /// <summary>
        /// User defined.
        /// </summary>
        UserDefined = 5,

        /// <summary>
        /// Editing with snapping to the editor's snap layers; same as Edit (the editor snaps
        /// whenever its SnapLayer is set).
        /// </summary>
        EditSnap = Edit
    }

    /// <summary>
    /// Source of viewshed observer elevation.
    /// </summary>
    public enum DRAROVEL_ViewshedObserverElevation
    {
        /// <summary>
        /// Z coordinate.
        /// </summary>
        Z = 0,

        /// <summary>
        /// M coordinate.
        /// </summary>
        M = 1,

        /// <summary>
        /// Z and M coordinates.
        /// </summary>
        ZM = 2,

        /// <summary>
        /// On DEM.
        /// </summary>
        OnDem = 3,

        /// <summary>
        /// On DEM plus M coordinate.
        /// </summary>
        OnDemPlusM = 4,

        /// <summary>
        /// Zero level.
        /// </summary>
        Zero = 5
    }

    /// <summary>
    /// Viewshed output type.
    /// </summary>
    public enum DRAROVEL_ViewshedOutput
    {
        /// <summary>
        /// Visibility.
        /// </summary>
        Visibility = 0,

        /// <summary>
        /// Number of observers.
        /// </summary>
        NumberOfObservers = 1
    }

    /// <summary>
    /// Virtual fields.
    /// </summary>
    [Flags]
    public enum DRAROVEL_VirtualField
    {
        /// <summary>Shape uid.</summary>
        GisUid = 1,
        /// <summary>Selected state.</summary>
        GisSelected = 2,
        /// <summary>Hidden state.</summary>
        GisHidden = 4,
        /// <summary>Area.</summary>
        GisArea = 8,
        /// <summary>Length.</summary>
        GisLength = 16,
        /// <summary>Z coordinate.</summary>
        GisCoordZ = 32,
        /// <summary>M coordinate.</summary>
        GisCoordM = 64,
        /// <summary>Current time.</summary>
        GisNow = 128,
        /// <summary>Minimum X.</summary>
        GisMinX = 256,
        /// <summary>Minimum Y.</summary>
        GisMinY = 512,
        /// <summary>Minimum Z.</summary>
        GisMinZ = 1024,
        /// <summary>Minimum M.</summary>
        GisMinM = 2048,
        /// <summary>Maximum X.</summary>
        GisMaxX = 4096,
        /// <summary>Maximum Y.</summary>
        GisMaxY = 8192,
        /// <summary>Maximum Z.</summary>
        GisMaxZ = 16384,
        /// <summary>Maximum M.</summary>
        GisMaxM = 32768,
        /// <summary>Center X.</summary>
        GisCenterX = 65536,
        /// <summary>Center Y.</summary>
        GisCenterY = 131072,
        /// <summary>Center Z.</summary>
        GisCenterZ = 262144,
        /// <summary>Center M.</summary>
        GisCenterM = 524288,
        /// <summary>Centroid X.</summary>
        GisCentroidX = 1048576,
        /// <summary>Centroid Y.</summary>
        GisCentroidY = 2097152,
        /// <summary>Number of points.</summary>
        GisNumPoints = 4194304,
        /// <summary>Number of parts.</summary>
        GisNumParts = 8388608,
        /// <summary>Aggregated count.</summary>
        GisAggregatedCount = 16777216,
        /// <summary>Aggregated value.</summary>
        GisAggregatedValue = 33554432,
        /// <summary>Shape type.</summary>
        GisShapeType = 67108864,
        /// <summary>Viewer scale.</summary>
        GisViewerScale = 134217728,
        /// <summary>Viewer level.</summary>
        GisViewerLevel = 268435456
    }

    /// <summary>
    /// Height reference.
    /// </summary>
    public enum T_HeightReference
    {
        /// <summary>Above ground level.</summary>
        AGL = 0,
        /// <summary>Mean sea level.</summary>
        MSL = 1
    }

    /// <summary>
    /// Source of elevation.
    /// </summary>
    public enum T_ObserverElevation
    {
        /// <summary>Z coordinate.</summary>
        Z = 0,
        /// <summary>M coordinate.</summary>
        M = 1,
        /// <summary>Z and M coordinates.</summary>
        ZM = 2,
        /// <summary>On DEM.</summary>
        OnDem = 3,
        /// <summary>On DEM plus M coordinate.</summary>
        OnDemPlusM = 4,
        /// <summary>Zero level.</summary>
        Zero = 5
    }

    #endregion

    #region Structures

    /// <summary>
    /// Zone range.
    /// </summary>
    public struct DRAROVEL_Zone
    {
        /// <summary>
        /// Start of the zone.
        /// </summary>
        public int Start;

        /// <summary>
        /// End of the zone.
        /// </summary>
        public int Stop;
    }

    /// <summary>
    /// Texture tile information.
    /// </summary>
    public struct T_texTileInfo
    {
        /// <summary>
        /// Subset.
        /// </summary>
        public int Subset;

        /// <summary>
        /// DirectX texture.
        /// </summary>
        public global::SharpDX.Direct3D9.Texture TexDX;

        /// <summary>
        /// Transparency.
        /// </summary>
        public uint Transp;

        /// <summary>
        /// Count.
        /// </summary>
        public uint Count;
    }

    #endregion

    #region Delegates

    /// <summary>
    /// Wait for not busy procedure.
    /// </summary>
    /// <param name="_sender">the sender</param>
    public delegate void DRAROVEL_WaitForNotBusyProc(object _sender);

    /// <summary>
    /// Add attribute event.
    /// </summary>
    /// <param name="_name">attribute name</param>
    /// <param name="_val">attribute value</param>
    /// <param name="_tp">attribute type</param>
    public delegate void T_ExecAddAttrEvent(string _name, string _val, char _tp);

    /// <summary>
    /// Add coordinate event.
    /// </summary>
    /// <param name="_ptg">point</param>
    public delegate void T_ExecAddCoordEvent(DRAROVEL_Point3D _ptg);

    /// <summary>
    /// Add part event.
    /// </summary>
    public delegate void T_ExecAddPartEvent();

    /// <summary>
    /// End shape event.
    /// </summary>
    public delegate void T_ExecEndShapeEvent();

    /// <summary>
    /// New shape event.
    /// </summary>
    /// <param name="_shp_type">shape type</param>
    /// <param name="_dim">dimension</param>
    public delegate void T_ExecNewShapeEvent(DRAROVEL_ShapeType _shp_type, DRAROVEL_DimensionType _dim);

    /// <summary>
    /// Set layer event.
    /// </summary>
    /// <param name="_name">layer name</param>
    /// <param name="_caption">layer caption</param>
    /// <param name="_gtype">geometry type</param>
    public delegate void T_ExecSetLayerEvent(string _name, string _caption, int _gtype);

    /// <summary>
    /// Native notice callback.
    /// </summary>
    /// <param name="_arg">argument</param>
    /// <param name="_msg">message</param>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public unsafe delegate void T_noticeDelegate(void* _arg, IntPtr _msg);

    #endregion
}
