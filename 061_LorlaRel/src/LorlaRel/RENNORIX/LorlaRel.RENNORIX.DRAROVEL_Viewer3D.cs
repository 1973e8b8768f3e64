namespace LorlaRel.RENNORIX
{
    #region Structures

    /// <summary>
    /// Viewer3D base plane settings.
    /// </summary>
    public struct DRAROVEL_Viewer3DBasePlane
    {
        /// <summary>
        /// True if base plane is active.
        /// </summary>
        public bool Active;

        /// <summary>
        /// Base plane level.
        /// </summary>
        public double Level;

        /// <summary>
        /// Base plane transparency.
        /// </summary>
        public int Transparency;

        /// <summary>
        /// Base plane background color.
        /// </summary>
        public DRAROVEL_Color BackgroundColor;

        /// <summary>
        /// Base plane grid color.
        /// </summary>
        public DRAROVEL_Color GridColor;
    }

    /// <summary>
    /// Viewer3D flood settings.
    /// </summary>
    public struct DRAROVEL_Viewer3DFlood
    {
        /// <summary>
        /// True if flood is active.
        /// </summary>
        public bool Active;

        /// <summary>
        /// Flood level.
        /// </summary>
        public double Level;

        /// <summary>
        /// Flood color.
        /// </summary>
        public DRAROVEL_Color Color;

        /// <summary>
        /// Flood transparency.
        /// </summary>
        public int Transparency;
    }

    #endregion

    #region Enums

    /// <summary>
    /// Viewer3D private rendering mode.
    /// </summary>
    public enum DRAROVEL_Viewer3DMode
    {
        /// <summary>
        /// Camera position.
        /// </summary>
        CameraPosition,

        /// <summary>
        /// Camera position at specific XYZ.
        /// </summary>
        CameraXYZ,

        /// <summary>
        /// Camera position at specific XY while Z is hold constant.
        /// </summary>
        CameraXY,

        /// <summary>
        /// Camera rotation while position is hold constant.
        /// </summary>
        CameraRotation,

        /// <summary>
        /// Light rotation.
        /// </summary>
        SunPosition,

        /// <summary>
        /// Camera zoom.
        /// </summary>
        Zoom,

        /// <summary>
        /// Selection proccess.
        /// </summary>
        Select
    }

    /// <summary>
    /// Viewer level of details caches size.
    /// </summary>
    public enum DRAROVEL_Viewer3DDemCacheSize
    {
        /// <summary>
        /// Medium size.
        /// </summary>
        Medium = 0,

        /// <summary>
        /// Size adjusted to current window.
        /// </summary>
        Window = 1
    }

    /// <summary>
    /// Dem wall shape.
    /// </summary>
    public enum DRAROVEL_Viewer3DDemWall
    {
        /// <summary>
        /// Texture wall.
        /// </summary>
        Texture = 0,

        /// <summary>
        /// Invisible wall.
        /// </summary>
        Invisible = 1,

        /// <summary>
        /// Solid wall.
        /// </summary>
        Solid = 2
    }

    /// <summary>
    /// Viewer3D reference level calculation modes.
    /// </summary>
    public enum DRAROVEL_Viewer3DReferenceLevelMode
    {
        /// <summary>
        /// Above reference level.
        /// </summary>
        AboveZero = 0,

        /// <summary>
        /// Above DEM height.
        /// </summary>
        AboveDem = 1,

        /// <summary>
        /// Default.
        /// </summary>
        Default = 2
    }

    /// <summary>
    /// Viewer3D reference level calculation modes.
    /// </summary>
    public enum DRAROVEL_Viewer3DReferenceMode
    {
        /// <summary>
        /// Base DEM surface without applying ReferenceLevel parameter.
        /// </summary>
        Base = 0,

        /// <summary>
        /// Do not use DEM at all. Use Dem.GridZero.
        /// </summary>
        Zero = 1,

        /// <summary>
        /// DEM surface adjusted by ReferenceLevel parameter.
        /// </summary>
        OnDem = 2,

        /// <summary>
        /// Highest Base DEM surface, but not lower then ReferenceLevel.
        /// </summary>
        Lowest = 3,

        /// <summary>
        /// Lowest Base DEM surface, but not higher then ReferenceLevel.
        /// </summary>
        Highest = 4,

        /// <summary>
        /// Smooth flying contact between OnDem and Lowest/Highest.
        /// Setting will be dynamically changed when camera distance from DEM is changed.
        /// Can be used for example to make a flying between Above Sea Level basemap to Above DEM Country scene.
        /// For more details please see <see cref="LorlaRel.RENNORIX.DRAROVEL_Viewer3D.ReferenceMarginMin"/> and
        /// <see cref="LorlaRel.RENNORIX.DRAROVEL_Viewer3D.ReferenceMarginMax"/> properties. 
        /// </summary>
        FlyOnDem = 5
    }

    /// <summary>
    /// Viewer3D transparency priority.
    /// </summary>
    public enum DRAROVEL_Viewer3DTransparencyPriority
    {
        /// <summary>
        /// Automatic.
        /// </summary>
        Auto = 0,

        /// <summary>
        /// For vector layers.
        /// </summary>
        Vector = 1,

        /// <summary>
        /// For Dem.
        /// </summary>
        Dem = 2
    }

    /// <summary>
    /// Viewer3D behaviours to render when camera is above horizon.
    /// </summary>
    public enum DRAROVEL_Viewer3DViewRestriction
    {
        /// <summary>
        /// No restrictions.
        /// </summary>
        None = 0,

        /// <summary>
        /// Restricted to the view above horizon.
        /// </summary>
        AboveHorizon = 1
    }

    #endregion
}
