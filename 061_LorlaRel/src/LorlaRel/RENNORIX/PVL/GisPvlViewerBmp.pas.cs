using System.Drawing;

namespace LorlaRel.RENNORIX.PVL {

    /// <summary>
    /// </summary>
    public interface IGIS_PvlViewerBmp : IGIS_PvlObject {
        /// <summary>
        /// Set renderer.
        /// </summary>
        /// <param name="_value">
        ///   new value
        /// </param>
        void fset_Renderer(
           LorlaRel.RENNORIX.DRAROVEL_RendererAbstract _value
        );
        /// <summary>
        /// Currently used layer renderer.
        /// </summary>
        /// <returns>
        ///   current renderer or null
        /// </returns>
        DRAROVEL_RendererAbstract fget_Renderer(
          );
        /// <summary>
        /// If draw a basemap only.
        /// </summary>
        /// <param name="_value">
        ///   new value
        /// </param>
        void fset_DrawBasemapOnly(
           bool _value
        );
        /// <summary>
        /// If draw a basemap only.
        /// </summary>
        /// <returns>
        ///   value
        /// </returns>
        bool fget_DrawBasemapOnly(
        );
        /// <summary>
        /// </summary>
        /// <param name="_value">
        ///   new value
        /// </param>
        void fset_TilePicture(
           LorlaRel.RENNORIX.DRAROVEL_Bitmap _value
        );
        /// <summary>
        /// </summary>
        /// <returns>
        ///   value
        /// </returns>
        LorlaRel.RENNORIX.DRAROVEL_Bitmap fget_TilePicture(
        );
        /// <summary>
        /// Get TileRect.
        /// </summary>
        /// <returns>
        ///   value
        /// </returns>
        Rectangle fget_TileRect(
        );
        /// <summary>
        /// Set TileRect.
        /// </summary>
        /// <param name="_val">
        ///   new value
        /// </param>
        void fset_TileRect(
           Rectangle _val
        );
        /// <summary>
        /// The three members below hold a flag and a context object used while painting; the flag
        /// is set and read alongside the context object, which can only be read here and has no
        /// setter.
        /// </summary>
        bool fget_KeepContextInternal(
        );
        void fset_KeepContextInternal(
           bool _val
        );
        object fget_ContextInternal(
        );
        /// <summary>
        /// The paint and renderer event slots follow, each exposed as a getter and setter pair with
        /// no property wrapper, so callers assign handlers through the fset methods.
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
        /// <summary>
        /// The update events bracket a refresh of the viewer, while the paint events bracket
        /// drawing; handlers for one pair are not invoked through the other.
        /// </summary>
        DRAROVEL_RendererEvent fget_BeforeUpdateEvent();
        void fset_BeforeUpdateEvent(DRAROVEL_RendererEvent _value);
        DRAROVEL_RendererEvent fget_AfterUpdateEvent();
        void fset_AfterUpdateEvent(DRAROVEL_RendererEvent _value);
        DRAROVEL_BusyEvent fget_BusyEvent();
        void fset_BusyEvent(DRAROVEL_BusyEvent _value);
        /// <summary>
        /// Extent, visible extent and zoom changes share the plain sender-only event signature, so
        /// handlers must query the viewer for the new values.
        /// </summary>
        DRAROVEL_PvlEvent fget_ExtentChangeEvent();
        void fset_ExtentChangeEvent(DRAROVEL_PvlEvent _value);
        DRAROVEL_PvlEvent fget_VisibleExtentChangeEvent();
        void fset_VisibleExtentChangeEvent(DRAROVEL_PvlEvent _value);
        DRAROVEL_PvlEvent fget_ZoomChangeEvent();
        void fset_ZoomChangeEvent(DRAROVEL_PvlEvent _value);
        /// <summary>
        /// Print map.
        /// </summary>
        /// <param name="_bmp">
        ///   bitmap image
        /// </param>
        void PrintBmp(
           ref DRAROVEL_Bitmap _bmp
        );
        /// <summary>
        /// Print map.
        /// </summary>
        /// <param name="_bmp">
        ///   bitmap image
        /// </param>
        /// <param name="_full">
        ///   if true, size of DRAROVEL_Bitmap will not be recalculated to
        ///   viewer's visible area (disable paging)
        /// </param>
        void PrintBmp(
           ref DRAROVEL_Bitmap _bmp ,
           bool _full
        );

    }//~iterface IGIS_PvlViewerBmp
} // namespace LorlaRel.RENNORIX.PVL
