namespace LorlaRel.RENNORIX.PVL {
    /// <summary>
    /// </summary>
    public interface IGIS_PvlViewerWnd : IGIS_PvlControl {
        /// <summary>
        /// Set viewer 3D render mode.
        /// </summary>
        /// <param name="_value">
        ///   new value
        /// </param>
        void fset_3DMode(
           LorlaRel.RENNORIX.DRAROVEL_Viewer3DMode _value
        );
        /// <summary>
        /// If 3D mode is on.
        /// </summary>
        /// <returns>
        ///   value
        /// </returns>
        bool fget_View3D(
        );
        /// <summary>
        /// If 3D mode is on.
        /// </summary>
        /// <param name="_value">
        ///   new value
        /// </param>
        void fset_View3D(
           bool _value
        );
        /// <summary>
        /// Read only access to 3D viewer object.
        /// </summary>
        /// <returns>
        ///   value
        /// </returns>
        LorlaRel.RENNORIX.IGIS_Viewer3D fget_Viewer3D(
        );
        /// <summary>
        /// Set Viewer for 3D mode.
        /// </summary>
        /// <param name="_viewer">
        ///   viewer to be set
        /// </param>
        void fset_Viewer3D(
           LorlaRel.RENNORIX.IGIS_Viewer3D _viewer
        );
        /// <summary>
        /// The same paint, renderer and busy event pairs appear on the bitmap viewer, so a handler
        /// written against these signatures fits both viewers.
        /// </summary>
        DRAROVEL_PaintEvent fget_BeforePaintEvent();
        void fset_BeforePaintEvent(DRAROVEL_PaintEvent _value);
        DRAROVEL_PaintEvent fget_AfterPaintEvent();
        void fset_AfterPaintEvent(DRAROVEL_PaintEvent _value);
        DRAROVEL_RendererEvent fget_BeforePaintRendererEvent();
        void fset_BeforePaintRendererEvent(DRAROVEL_RendererEvent _value);
        DRAROVEL_RendererEvent fget_AfterPaintRendererEvent();
        void fset_AfterPaintRendererEvent(DRAROVEL_RendererEvent _value);
        DRAROVEL_RendererEvent fget_PaintExtraEvent();
        void fset_PaintExtraEvent(DRAROVEL_RendererEvent _value);
        DRAROVEL_RendererEvent fget_BeforeUpdateEvent();
        void fset_BeforeUpdateEvent(DRAROVEL_RendererEvent _value);
        DRAROVEL_RendererEvent fget_AfterUpdateEvent();
        void fset_AfterUpdateEvent(DRAROVEL_RendererEvent _value);
        DRAROVEL_BusyEvent fget_BusyEvent();
        void fset_BusyEvent(DRAROVEL_BusyEvent _value);
        /// <summary>
        /// Mode and editor changes report only the sender; read fget_Mode after the event to learn
        /// the new mode.
        /// </summary>
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent fget_ModeChangeEvent();
        void fset_ModeChangeEvent(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent _value);
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent fget_EditorChangeEvent();
        void fset_EditorChangeEvent(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent _value);
        DRAROVEL_ViewerMode fget_Mode();
        void fset_Mode(DRAROVEL_ViewerMode _value);
        DRAROVEL_PvlEvent fget_ExtentChangeEvent();
        void fset_ExtentChangeEvent(DRAROVEL_PvlEvent _value);
        DRAROVEL_PvlEvent fget_VisibleExtentChangeEvent();
        void fset_VisibleExtentChangeEvent(DRAROVEL_PvlEvent _value);
        DRAROVEL_PvlEvent fget_ZoomChangeEvent();
        void fset_ZoomChangeEvent(DRAROVEL_PvlEvent _value);
        /// <summary>
        /// Tap events carry a button, a shift state and float coordinates, so sub-pixel positions
        /// from touch input are kept.
        /// </summary>
        DRAROVEL_PvlMouseEvent fget_TapSimpleEvent();
        void fset_TapSimpleEvent(DRAROVEL_PvlMouseEvent _value);
        DRAROVEL_PvlMouseEvent fget_TapLongEvent();
        void fset_TapLongEvent(DRAROVEL_PvlMouseEvent _value);
        DRAROVEL_PvlMouseEvent fget_TapDoubleEvent();
        void fset_TapDoubleEvent(DRAROVEL_PvlMouseEvent _value);

    }//~iterface IGIS_PvlViewerWnd
} // namespace LorlaRel.RENNORIX.PVL
