/*
 * Implements the WinForms side of a viewer window and of the PVL control layer.
 * SelectionFlash.pTPR renders the map once with a temporary renderer into a separate flash
 * context. It then repaints the window several times while toggling the selection transparency,
 * and puts the previous renderer back. Beside it sit a factory that creates bitmap viewers, GDI
 * helpers that XOR-draw dotted rectangles and lines straight onto the viewer window, and a routine
 * that binds PVL control names to WinForms metaclasses. DRAROVEL_PvlControlWinForms wraps one
 * native WinForms control that a subclass creates in doCreate. Its PVL properties and events map
 * onto that control, with sizes and positions scaled by the context's PPIFix.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using Internal;
using System.Drawing;
using System.Windows.Forms;
namespace LorlaRel.RENNORIX.WinForms
{
    /// <summary>
    ///   Window based map control.
    /// </summary>
    public partial class DRAROVEL_ViewerWnd : System.Windows.Forms.Panel
                                        , IGIS_Viewer
                                        , IGIS_ViewerParent
                                        , LorlaRel.RENNORIX.IGIS_ViewerWnd
    {
        #region Internal classes

        /// <summary>
        /// Groups a ResourceManager with a DRAROVEL_ViewerWnd reference in one value type.
        /// </summary>
        internal struct QYB
        {
            public System.Resources.ResourceManager
                resource_man ;
            public DRAROVEL_ViewerWnd uj ;
        }

        internal sealed partial class SelectionFlash

        {
            /// <summary>
            /// Flashes the current selection on the window. The map is first drawn once in
            /// DRAROVEL_DrawMode.Flash through a temporary renderer bound to flashContext. The
            /// window is then repainted 2 × _times times, with the selection transparency switched
            /// on and off. The renderer that was active on entry is restored before the method
            /// returns.
            /// </summary>
            public void pTPR (
                ) {
                // In 3D view nothing is flashed, and this return happens before fTilerHelper is
                // suspended, so there is nothing to resume.
                if ( ur.View3D )
                    return ;

                // fTilerHelper is paused for the whole flash and resumed in the outer finally, even on an
                // early return.
                if ( ur.fTilerHelper != null )
                    ur.fTilerHelper.Suspend( true ) ;
                // Every return and exception from here on passes through the outer finally, which
                // resumes fTilerHelper.
                try {
                    // In the FDoubleBuffered mode the flash needs windowRenderTarget as its draw target; with no target
                    // there is nothing to draw on.
                    if ( ur.FDoubleBuffered && ur.windowRenderTarget is null )
                        return ;
                    // paintInProgress guards against re-entry. Application.DoEvents below can dispatch a
                    // message that calls this method again while a flash is still running.
                    if ( ur.paintInProgress )
                        return ;
                    // Set only after both early-return checks, so a rejected call never leaves the
                    // flag set.
                    ur.paintInProgress = true ;
                    int I; ;
                    // r keeps the renderer that is active on entry. The finally block frees the
                    // temporary renderer and reinstalls r through this reference.
                    var r = ur.fRenderer ;
                    try {
                        // The flash context takes the same surface the window itself uses: the
                        // window render target in FDoubleBuffered mode, otherwise glControl when
                        // isSrendering is set. With neither flag set, AssignDrawContext is not
                        // called at all.
                        if ( ur.FDoubleBuffered ) {
                            ur.flashContext.AssignDrawContext( ur.factoryWindows,
                                                    null,
                                                    ur.windowRenderTarget
                                                   ) ;
                        } else if ( ur.isSrendering ) {
                            ur.flashContext.AssignDrawContext( null,
                                                    null,
                                                    ur.glControl
                                                   ) ;
                        }

                        // The base map is detached from flashContext, so the flash draw does not repaint
                        // it.
                        ur.flashContext.AssignBaseMap( null,true ) ;
                        try {
                            // The current renderer's context is released before a new instance
                            // replaces it in fRenderer. The old object is still held in r, and
                            // RestoreContext later reactivates it.
                            ur.fRenderer.ReleaseContext();
                            ur.fRenderer = ur.fRenderer.CreateInstance();

                            // The temporary renderer covers the whole control from the origin (0,
                            // 0) with its current Width, Height, PPI and FontScale, and it draws
                            // into flashContext instead of the window's own context.
                            ur.fRenderer.CreateContext(ur as IGIS_ViewerParent,
                                ur.fGIS_IView as IGIS_Viewer,ur.flashContext, LorlaRel.RTL.__Global.Point( 0, 0 ),ur.Width, ur.Height,ur.PPI,
                                ur.FontScale);
                            
                            
                            try
                            {
                                // The label register is cleared before drawing, so labels placed
                                // in an earlier paint do not block labels in this flash pass.
                                ur.fGIS_IView.LabelsReg.Reset();
                                ur.fRenderer.PrepareDraw();
                                ur.fGIS_IView.BeginPaintInternal();
                                // BeginPaintInternal comes before Draw, and EndPaintInternal and
                                // AfterDraw sit in the finally. This keeps the view's paint state
                                // balanced even if Draw throws.
                                ur.Draw(ur.fRenderer,DRAROVEL_DrawMode.Flash);
                            }
                            finally
                            {
                                ur.fGIS_IView.EndPaintInternal();
                                ur.fRenderer.AfterDraw();
                            }

                            // flashInProgress stays true only while the flash loop runs, and the finally
                            // clears it even if a repaint throws.
                            ur.flashInProgress = true ;
                            try {
                                // Each pass shows the selection with SelectionTransparency, waits
                                // _delay, hides it with 0 and waits again, except after the last
                                // pass. With _times = 3 that gives 6 repaints and 5 waits. With
                                // _times of 0 or less the loop is skipped and only the restore
                                // repaint in the finally happens.
                                for ( I = 1 ; I <= _times ; I ++ ) {
                                    // DoEvents before and after each repaint lets the window
                                    // process the paint message right away. Without it, the on and
                                    // off states would merge into one paint.
                                    System.Windows.Forms.Application
                                          .DoEvents() ;
                                    ur.flashSelectionTransparency = ur.SelectionTransparency ;
                                    ur.ControlRepaint() ;
                                    System.Windows.Forms.Application
                                          .DoEvents() ;
                                    LorlaRel.RTL.__Global.Sleep( _delay ) ;
                                    // Setting the transparency to 0 is the off half of the blink.
                                    // flashSelectionTransparency is left at 0 when the loop ends.
                                    ur.flashSelectionTransparency = 0 ;
                                    ur.ControlRepaint() ;
                                    System.Windows.Forms.Application
                                          .DoEvents() ;
                                    // Skipping the wait after the final pass avoids a pause at the
                                    // end, before cleanup starts.
                                    if ( I != _times )
                                        LorlaRel.RTL.__Global.Sleep( _delay ) ;
                                }
                            } finally {
                                ur.flashInProgress = false ;
                            }
                        } finally {
                        }
                    } finally {
                        // Cleanup order matters. The re-entry flag is cleared first. The temporary
                        // renderer's context and flashContext are then released, and the temporary
                        // renderer is freed. Only after that is the saved renderer r put back and
                        // its context restored.
                        ur.paintInProgress = false ;
                        // This runs on the temporary renderer that is still in fRenderer, so the
                        // context released here is the one created for flashContext.
                        ur.fRenderer.ReleaseContext() ;
                        ur.flashContext.Clear() ;
                        ;
                        // FreeObject takes its argument by ref as an object, so the renderer is
                        // copied into a local object variable and whatever comes back is cast into
                        // fRenderer.
                        var obj = (object)ur.fRenderer;
                        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                        ur.fRenderer = (DRAROVEL_RendererAbstract)obj;
                        // This overwrites whatever FreeObject left in fRenderer, so fRenderer ends up as the
                        // renderer that was active before the flash.
                        ur.fRenderer = (DRAROVEL_RendererAbstract)r ;
                        // RestoreContext reactivates the context that r released before the flash,
                        // and the final ControlRepaint redraws the window with the restored
                        // renderer.
                        ur.fRenderer.RestoreContext() ;
                        ur.ControlRepaint() ;
                    }
                } finally {
                    // fTilerHelper is checked again, so a null there never throws.
                    if ( ur.fTilerHelper != null )
                        ur.fTilerHelper.Continue() ;
                }
            }
        }

        /// <summary>
        /// Pairs a DRAROVEL_ViewerWnd reference with a GESTUREINFO record in one value type.
        /// </summary>
        internal struct GestureContext
        {
            public DRAROVEL_ViewerWnd ul ;
            public LorlaRel.RTL.GESTUREINFO gi ;
        }

        /// <summary>
        /// Carries two Int32 values w and h together with a DRAROVEL_ViewerWnd reference.
        /// </summary>
        internal struct SkiaGlContext
        {
            public Int32 w ;
            public Int32 h ;
            public DRAROVEL_ViewerWnd uo ;
        }
        /// <summary>
        /// Bundles the canvases, flags, scale and PaintEventArgs of one paint call, so they can
        /// travel together as one value.
        /// </summary>
        internal struct WindowPaintState
        {
            public DRAROVEL_ViewerWnd uq ;
            public Object wndCanvas ;
            public Object paintCanvas ;
            public Boolean nativeCanvas ;
            public Boolean basemapCache ;
            public Single rct_scale ;
            public System.Windows.Forms.PaintEventArgs _e ;
            public Object cnv;
            public Int32 nsid;
            public DRAROVEL_Bitmap basemapBmp;
        }
        /// <summary>
        /// Groups a System.Drawing Bitmap, the Graphics object and a Boolean flag with a
        /// DRAROVEL_ViewerWnd reference.
        /// </summary>
        internal struct BackgroundPaintState
        {
            public DRAROVEL_ViewerWnd uk ;
            public System.Drawing.Bitmap bmp ;
            public Boolean _full ;
            public System.Drawing.Graphics grph ;

        }
        /// <summary>
        /// Wraps a Boolean array in a struct, so it can be stored and passed as a single value.
        /// </summary>
        internal struct BasemapBackup
        {
            public Boolean[] basemap_store ;
        }

        #endregion // Internal classes
    }

}

namespace Internal
{
    /// <summary>
    /// Viewer factory that creates bitmap based viewers (DRAROVEL_ViewerBmp). Each call returns a new
    /// instance.
    /// </summary>
    internal class mYx
    : LorlaRel.RENNORIX.DRAROVEL_ViewerBmpFactory

    {
        public mYx( ) {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            cc6.VTki();}

        /// <summary>
        /// The viewer comes back typed as Object, so callers cast it to the viewer interface they
        /// need.
        /// </summary>
        public override Object CreateViewer ( ) {
            var viewer = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp() ;
            return viewer ;
        }

    }

    /// <summary>
    /// Draws outlines straight onto a viewer window through gdi32 calls. Because the pen is
    /// combined with the screen by XOR, drawing the same shape twice with the same colour puts the
    /// original pixels back. This allows a rubber-band outline to be erased without a full repaint.
    /// </summary>
    internal class IYT
    {
        /// <summary>
        /// Sets the raster operation mode on a device context, which decides how pen pixels combine
        /// with the screen.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        internal static extern Int32 SetROP2 (
                                      IntPtr p0,
                                      Int32 p1
                                  ) ;
        /// <summary>
        /// Creates a GDI pen from a style, a width and a colour. The returned handle has to be
        /// released with DeleteObject.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        internal static extern IntPtr CreatePen (
                                          Int32 p0,
                                          Int32 p1,
                                          Int32 p2
                                      ) ;
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        internal static extern Boolean DeleteObject (
                                      IntPtr p0
                                  ) ;
        /// <summary>
        /// Selects a GDI object into the device context and returns the object that was selected
        /// before, so it can be put back.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        internal static extern IntPtr SelectObject (
                                     IntPtr p0,
                                     IntPtr p1
                                 ) ;
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        internal static extern void MoveToEx (
                                  IntPtr p0,
                                  Int32 p1,
                                  Int32 p2,
                                  IntPtr p3
                              ) ;
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        internal static extern void LineTo (
                                  IntPtr p0,
                                  Int32 p1,
                                  Int32 p2
                              ) ;
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        internal static extern void Rectangle (
                                  IntPtr p0,
                                  Int32 p1,
                                  Int32 p2,
                                  Int32 p3,
                                  Int32 p4
                              ) ;
        /// <summary>
        /// Returns a handle to a stock GDI object. Stock objects are owned by the system and are
        /// never passed to DeleteObject here.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        internal static extern IntPtr GetStockObject (
                                   Int32 p0
                               ) ;

        public IYT( ) {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            cc6.VTki();}

        /// <summary>
        /// Draws a rectangle outline whose corner is at (a, b), with c as its width and d as its
        /// height. For a = 10, b = 20, c = 30, d = 40, Rectangle receives the corners (10, 20) and
        /// (40, 60). A second call with the same arguments erases it.
        /// </summary>
        public static void YTPu(
                LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd w, Int32 a, Int32 b, Int32 c,
                Int32 d, Color clr
            ) {
            var g  = w.CreateGraphics() ;
            var fgHDC   = g.GetHdc() ;
            // Style 2 is the GDI dotted pen, with a width of 1. The 16777215 mask keeps the low 24
            // bits of the ARGB value and drops the alpha byte.
            var fgPen   = CreatePen( 2, 1, clr.ToArgb() & 16777215 ) ;
            // Mode 7 is R2_XORPEN, so each pen pixel is XORed with the pixel already on screen.
            SetROP2( fgHDC, 7 ) ;
            var fgOldPen   = SelectObject( fgHDC, fgPen ) ;
            // Stock object 5 is the null brush, so Rectangle draws only the outline and leaves the
            // interior untouched.
            var fgOldBrush = SelectObject( fgHDC, GetStockObject( 5 ) ) ;
            Rectangle( fgHDC, a, b, a + c, b + d ) ;
            // The old brush and pen go back into the device context before the pen is deleted,
            // because GDI must not delete a pen while it is still selected.
            SelectObject( fgHDC, fgOldBrush ) ;
            SelectObject( fgHDC, fgOldPen ) ;

            DeleteObject( fgPen ) ;
            // ReleaseHdc has to be called before Graphics.Dispose, to end the raw HDC access that
            // GetHdc began.
            g.ReleaseHdc( fgHDC ) ;
            g.Dispose() ;
        }
        /// <summary>
        /// Draws an XOR dotted line from (a, b) to (c, d). Here c and d are absolute end
        /// coordinates, not a width and height as in YTPu. Pen setup and cleanup follow the same
        /// order as in YTPu.
        /// </summary>
        public static void NTPJ(
                LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd w,
                Int32 a,
                Int32 b,
                Int32 c,
                Int32 d,
                Color clr
            ) {
            var g  = w.CreateGraphics() ;
            var fgHDC  = g.GetHdc() ;
            var fgPen  = CreatePen( 2, 1, clr.ToArgb() & 16777215 ) ;
            SetROP2( fgHDC, 7 ) ;
            var fgOldPen   = SelectObject( fgHDC, fgPen ) ;
            var fgOldBrush = SelectObject( fgHDC, GetStockObject( 5 ) ) ;
            // The previous position is not needed, so a null pointer is passed for it.
            MoveToEx( fgHDC, a, b, new IntPtr( 0 ) ) ;
            // LineTo draws up to (c, d) but leaves out that end pixel, as GDI lines do.
            LineTo( fgHDC, c, d ) ;
            SelectObject( fgHDC, fgOldBrush ) ;
            SelectObject( fgHDC, fgOldPen ) ;
            DeleteObject( fgPen ) ;
            g.ReleaseHdc( fgHDC ) ;
            g.Dispose() ;
        }
    }
}
namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    ///   WinForms PVL initializer.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class Unit_WinForms_GisPvl
    {
        /// <summary>
        ///   Self register Platform.
        /// </summary>
        public static void SelfRegisterPvl()
        {
            // Binds each PVL control name to the metaclass singleton of the WinForms class that
            // implements it. Code elsewhere can then look up the platform class by its name.
            // "Button" maps to PvlLinkButtonWinForms, not to a class named after Button.
            __Global.RegisterPVLPlatformControl("Label",
                                               global::Internal.PvlLabelWinForms.MetaClass.Instance);
            __Global.RegisterPVLPlatformControl("IconButton",
                                               global::Internal.PvlIconButtonWinForms.MetaClass.Instance);
            __Global.RegisterPVLPlatformControl("Button",
                                               global::Internal.PvlLinkButtonWinForms.MetaClass.Instance);
            __Global.RegisterPVLPlatformControl("ModalButton",
                                               global::Internal.PvlModalButtonWinForms.MetaClass.Instance);
            __Global.RegisterPVLPlatformControl("Edit",
                                               global::Internal.T_PvlEdit.MetaClass.Instance);
            __Global.RegisterPVLPlatformControl("Memo",
                                               global::Internal.T_PvlMemo.MetaClass.Instance);
            __Global.RegisterPVLPlatformControl("ListBox",
                                               global::Internal.PvlListBoxWinForms.MetaClass.Instance);
            __Global.RegisterPVLPlatformControl("SVGList",
                                               global::Internal.PvlSVGListWinForms.MetaClass.Instance);
            __Global.RegisterPVLPlatformControl("ColorPreview",
                                               global::Internal.DRAROVEL_PvlColorPreview.MetaClass.Instance);
            __Global.RegisterPVLPlatformControl("ColorWheel",
                                               global::Internal.DRAROVEL_PvlColorWheel.MetaClass.Instance);
            __Global.RegisterPVLPlatformControl("ColorBar",
                                               global::Internal.DRAROVEL_PvlColorBarWinForms.MetaClass.Instance);
            __Global.RegisterPVLPlatformControl("SizeComboBox",
                                               global::Internal.PvlParamSizeComboBox.MetaClass.Instance);
            __Global.RegisterPVLPlatformControl("ColorComboBox",
                                               global::Internal.PvlColorComboBox.MetaClass.Instance);
            __Global.RegisterPVLPlatformControl("CustomBitmapComboBox",
                                               global::Internal.PvlCustomBitmapComboBox.MetaClass.Instance);
            __Global.RegisterPVLPlatformControl("ColorRampComboBox",
                                               global::Internal.DRAROVEL_PvlColorRampComboBoxWinForms.MetaClass.Instance);
            __Global.RegisterPVLPlatformControl("ComboBox",
                                               global::Internal.PvlComboBoxWinForms.MetaClass.Instance);
            __Global.RegisterPVLPlatformControl("ComboEdit",
                                               global::Internal.PvlComboEditWinForms.MetaClass.Instance);
            __Global.RegisterPVLPlatformControl("SearchBox",
                                               global::Internal.E5s.MetaClass.Instance);
            __Global.RegisterPVLPlatformControl("RadioButton",
                                               DRAROVEL_PvlRadioButtonNative.MetaClass.Instance);
            __Global.RegisterPVLPlatformControl("CheckBox",
                                               global::Internal.PvlCheckBoxWinForms.MetaClass.Instance);
            __Global.RegisterPVLPlatformControl("Panel",
                                               DRAROVEL_PvlPanelNative.MetaClass.Instance);
            __Global.RegisterPVLPlatformControl("PreviewPanel",
                                               DRAROVEL_PvlPreviewPanelNative.MetaClass.Instance);
            __Global.RegisterPVLPlatformControl("GroupBox",
                                               DRAROVEL_PvlGroupBoxNative.MetaClass.Instance);
            __Global.RegisterPVLPlatformControl("Tree",
                                               global::Internal.PvlTreeWinForms.MetaClass.Instance);
            __Global.RegisterPVLPlatformControl("TreeNode",
                                               global::Internal.PvlTreeNodeWinForms.MetaClass.Instance);
            __Global.RegisterPVLPlatformControl("TrackBar",
                                               global::Internal.PvlTrackBarWinForms.MetaClass.Instance);
            __Global.RegisterPVLPlatformControl("Canvas",
                                               DRAROVEL_PvlCanvasNative.MetaClass.Instance);
        }

        public Unit_WinForms_GisPvl( ) {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            cc6.VTki();}
    }

    /// <summary>
    ///  PVL base control.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public abstract class DRAROVEL_PvlControlWinForms
    : DRAROVEL_PvlBaseWinForms
    , IGIS_PvlControl
    {
        #region eee
        /// <summary>
        /// One ToolTip per control, created in the constructor. fget_Hint and fset_Hint read and
        /// write this control's entry in it.
        /// </summary>
        internal System.Windows.Forms.ToolTip LTPd ;
        /// <summary>
        /// The nine delegate fields below store the PVL event handlers. Each setter stores a
        /// handler and then hooks or unhooks the matching WinForms event, so the stored delegate is
        /// called from a forwarding method below.
        /// </summary>
        internal DRAROVEL_PvlEvent KTPy ;
        internal DRAROVEL_PvlEvent wTPG ;
        internal DRAROVEL_PvlMouseEvent CTPW ;
        internal DRAROVEL_PvlMouseMoveEvent eTPE ;
        internal DRAROVEL_PvlMouseEvent lTPY ;
        internal DRAROVEL_PvlMouseWheelEvent xTPI ;
        internal DRAROVEL_PvlEvent pTPC ;
        internal DRAROVEL_PvlEvent lTPf ;
        #endregion
        /// <inheritdoc/>
        protected internal abstract void doCreate(
                                            DRAROVEL_PvlContext _context
                                        ) ;

        #region eee

        /// <inheritdoc/>
        public DRAROVEL_PvlControlWinForms(
            DRAROVEL_PvlContext _context , IGIS_PvlBase _parent
        )   : base( _context, _parent )
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            // doCreate runs before any use of oControl. The lines after it cast oControl to a
            // WinForms Control, so a subclass's doCreate has to leave a Control there, or those
            // casts yield null and the property accesses throw.
            cc6.VTki();doCreate( _context ) ;

            LTPd = new ToolTip()  ;
            // The RightToLeft flag of the context is copied onto the native control once, at
            // construction.
            if ( _context.RightToLeft )
                ( oControl as System.Windows.Forms.Control ).RightToLeft = System.Windows.Forms.RightToLeft.Yes ;
            else
                ( oControl as System.Windows.Forms.Control ).RightToLeft = System.Windows.Forms.RightToLeft.No ;
            (_context.Platform as DRAROVEL_PvlContextWinForms).oOwner.Add( this );

        }
        #endregion

        /// <inheritdoc/>
        protected internal override void doDestroy (
                                      )
        {
            if ( oParent is DRAROVEL_PvlControl ) (oParent as DRAROVEL_PvlControl).Platform = null;
            // The link from the parent to the platform is cleared before base teardown; this is
            // skipped when oParent is null or not a DRAROVEL_PvlControl.
            base.doDestroy() ;
        }
        /// <inheritdoc/>
        protected internal virtual void DoRedraw(
                                     )
        {

        }

        /// <summary>
        /// The explicit interface members forward to the protected internal methods. For the
        /// virtual ones, a subclass override is what callers through IGIS_PvlControl get.
        /// </summary>
        void IGIS_PvlControl.DoRedraw (
                              )
        {
            DoRedraw();
        }

        /// <inheritdoc/>
        protected internal virtual void ProcessMessages (
                                     )
        {
            // Pumps pending WinForms messages, so queued paints and input are handled before the
            // caller continues.
            Application.DoEvents();
        }

        void IGIS_PvlControl.ProcessMessages (
                              )
        {
            ProcessMessages();
        }
        /// <summary>
        /// Unlike the other forwarders, this one passes the result of Parent() to the handler, not
        /// the WinForms sender.
        /// </summary>
        internal virtual void dKBr (
                            Object _sender ,
                            System.EventArgs _e
                        )
        {
            var me = this ;
            if ( KTPy != null )
                KTPy( me.Parent() ) ;
        }
        internal virtual void cKBN (
                            Object _sender ,
                            System.EventArgs _e
                        )
        {
            if ( wTPG != null )
                wTPG( _sender ) ;
        }

        /// <summary>
        /// Converts the WinForms button and modifier state into PVL types and passes the position
        /// in the control's pixel coordinates, with no PPIFix scaling.
        /// </summary>
        internal virtual void eKBM (
                            Object _sender ,
                            MouseEventArgs _e
                        )
        {
            if ( CTPW != null )
                CTPW( _sender ,
                             PvlMouseButtons.ToPvlMouseButton( _e.Button ),
                             PvlShiftState.FromMouse( _e ),
                             _e.X,
                             _e.Y
                            ) ;
        }
        internal virtual void WKBl (
                            Object _sender ,
                            MouseEventArgs _e
                        )
        {
            if ( eTPE != null )
                eTPE( _sender ,
                             PvlShiftState.FromMouse( _e ),
                             _e.X,
                             _e.Y
                            ) ;
        }
        internal virtual void CKBB (
                            Object _sender ,
                            MouseEventArgs _e
                        )
        {
            if ( lTPY != null )
                lTPY( _sender ,
                             PvlMouseButtons.ToPvlMouseButton( _e.Button ),
                             PvlShiftState.FromMouse( _e ),
                             _e.X,
                             _e.Y
                            ) ;
        }
        /// <summary>
        /// The wheel handler receives a handled flag by ref, starting at false, together with the
        /// wheel Delta as WinForms reports it.
        /// </summary>
        internal virtual void OKBk (
                            Object _sender ,
                            MouseEventArgs _e
                        )
        {
            Boolean handled = false ;
            if ( xTPI != null )
                xTPI( _sender , PvlShiftState.FromMouse( _e ), _e.Delta, ref handled );

        }
        internal virtual void dKBH (
                            Object _sender ,
                            System.EventArgs _e
                        )
        {
            if ( pTPC != null )
                pTPC( _sender ) ;
        }
        internal virtual void pKB6 (
                            Object _sender ,
                            System.EventArgs _e
                        )
        {
            if ( lTPf != null )
                lTPf( _sender ) ;
        }

        /// <inheritdoc/>
        protected internal DRAROVEL_PvlEvent fget_OnClick (
                                          )
        {
            var result = this.KTPy;
            return result;
        }

        DRAROVEL_PvlEvent IGIS_PvlControl.fget_OnClick (
                                           )
        {
            return (DRAROVEL_PvlEvent)( fget_OnClick() );
        }

        /// <inheritdoc/>
        protected internal void fset_OnClick (
                                DRAROVEL_PvlEvent _value
                          )
        {
            // The handler is stored before the WinForms event is hooked or unhooked. Each non-null
            // assignment adds another Click subscription to dKBr, and each null assignment removes
            // one. The other event setters follow the same pattern.
            this.KTPy = _value ;
            if ( _value != null )
                ( oControl as System.Windows.Forms.Control )
                    .Click += dKBr ;
            else
                ( oControl as System.Windows.Forms.Control )
                    .Click -= dKBr ;
        }

        void IGIS_PvlControl.fset_OnClick (
                           DRAROVEL_PvlEvent _value
                   )
        {
            fset_OnClick( _value ) ;
        }

        /// <inheritdoc/>
        protected internal DRAROVEL_PvlEvent fget_OnDblClick (
                                          )
        {
            var result = this.wTPG;
            return result;
        }

        DRAROVEL_PvlEvent IGIS_PvlControl.fget_OnDblClick (
                                           )
        {
            return (DRAROVEL_PvlEvent)( fget_OnDblClick() );
        }

        /// <inheritdoc/>
        protected internal void fset_OnDblClick (
                                DRAROVEL_PvlEvent _value
                          )
        {
            this.wTPG = _value ;
            if ( _value != null )
                ( oControl as System.Windows.Forms.Control )
                    .DoubleClick += cKBN ;
            else
                ( oControl as System.Windows.Forms.Control )
                    .DoubleClick -= cKBN ;
        }

        void IGIS_PvlControl.fset_OnDblClick (
                           DRAROVEL_PvlEvent _value
                   )
        {
            fset_OnDblClick( _value ) ;
        }

        /// <inheritdoc/>
        protected internal DRAROVEL_PvlMouseEvent fget_OnMouseDown (
                                          )
        {
            var result = this.CTPW;

            return result;
        }

        DRAROVEL_PvlMouseEvent IGIS_PvlControl.fget_OnMouseDown (
                                           )
        {
            return (DRAROVEL_PvlMouseEvent)( fget_OnMouseDown() );
        }

        /// <inheritdoc/>
        protected internal void fset_OnMouseDown (
                                DRAROVEL_PvlMouseEvent _value
                          )
        {
            this.CTPW = _value ;
            if ( _value != null )
                ( oControl as System.Windows.Forms.Control )
                    .MouseDown += eKBM ;
            else
                ( oControl as System.Windows.Forms.Control )
                    .MouseDown -= eKBM ;
        }

        void IGIS_PvlControl.fset_OnMouseDown (
                           DRAROVEL_PvlMouseEvent _value
                   )
        {
            fset_OnMouseDown( _value ) ;
        }

        /// <inheritdoc/>
        protected internal DRAROVEL_PvlMouseMoveEvent fget_OnMouseMove (
                                          )
        {
            var result = this.eTPE ;

            return result ;
        }

        DRAROVEL_PvlMouseMoveEvent IGIS_PvlControl.fget_OnMouseMove (
                                           )
        {
            return (DRAROVEL_PvlMouseMoveEvent)( fget_OnMouseMove() );
        }

        /// <inheritdoc/>
        protected internal void fset_OnMouseMove (
                                DRAROVEL_PvlMouseMoveEvent _value
                          )
        {
            this.eTPE = _value ;
            if ( _value != null )
                ( oControl as System.Windows.Forms.Control )
                    .MouseMove += WKBl ;
            else
                ( oControl as System.Windows.Forms.Control )
                    .MouseMove -= WKBl ;
        }

        void IGIS_PvlControl.fset_OnMouseMove (
                           DRAROVEL_PvlMouseMoveEvent _value
                   )
        {
            fset_OnMouseMove( _value ) ;
        }

        /// <inheritdoc/>
        protected internal DRAROVEL_PvlMouseEvent fget_OnMouseUp (
                                          )
        {
            var result = this.lTPY ;

            return result ;
        }

        DRAROVEL_PvlMouseEvent IGIS_PvlControl.fget_OnMouseUp (
                                           )
        {
            return (DRAROVEL_PvlMouseEvent)( fget_OnMouseUp() );
        }

        /// <inheritdoc/>
        protected internal void fset_OnMouseUp (
                                DRAROVEL_PvlMouseEvent _value
                          )
        {
            this.lTPY = _value ;
            if ( _value != null )
                ( oControl as System.Windows.Forms.Control )
                    .MouseUp += CKBB ;
            else
                ( oControl as System.Windows.Forms.Control )
                    .MouseUp -= CKBB ;
        }

        void IGIS_PvlControl.fset_OnMouseUp (
                           DRAROVEL_PvlMouseEvent _value
                   )
        {
            fset_OnMouseUp( _value ) ;
        }

        /// <inheritdoc/>
        protected internal DRAROVEL_PvlMouseWheelEvent fget_OnMouseWheel (
                                          )
        {
            var result = this.xTPI ;

            return result ;
        }

        DRAROVEL_PvlMouseWheelEvent IGIS_PvlControl.fget_OnMouseWheel (
                                           )
        {
            return (DRAROVEL_PvlMouseWheelEvent)( fget_OnMouseWheel() );
        }

        /// <inheritdoc/>
        protected internal void fset_OnMouseWheel (
                                DRAROVEL_PvlMouseWheelEvent _value
                          )
        {
            this.xTPI = _value ;
            if ( _value != null )
                ( oControl as System.Windows.Forms.Control )
                    .MouseWheel += OKBk ;
            else
                ( oControl as System.Windows.Forms.Control )
                    .MouseWheel -= OKBk ;
        }

        void IGIS_PvlControl.fset_OnMouseWheel (
                           DRAROVEL_PvlMouseWheelEvent _value
                   )
        {
            fset_OnMouseWheel( _value ) ;
        }

        /// <inheritdoc/>
        protected internal DRAROVEL_PvlEvent fget_OnMouseEnter (
                                          )
        {
            var result = this.pTPC ;

            return result ;
        }

        DRAROVEL_PvlEvent IGIS_PvlControl.fget_OnMouseEnter (
                                           )
        {
            return (DRAROVEL_PvlEvent)( fget_OnMouseEnter() );
        }

        /// <inheritdoc/>
        protected internal void fset_OnMouseEnter (
                                DRAROVEL_PvlEvent _value
                          )
        {
            this.pTPC = _value ;
            if ( _value != null )
                ( oControl as System.Windows.Forms.Control )
                    .MouseEnter += dKBH ;
            else
                ( oControl as System.Windows.Forms.Control )
                    .MouseEnter -= dKBH ;
        }

        void IGIS_PvlControl.fset_OnMouseEnter (
                           DRAROVEL_PvlEvent _value
                   )
        {
            fset_OnMouseEnter( _value ) ;
        }

        /// <inheritdoc/>
        protected internal DRAROVEL_PvlEvent fget_OnMouseLeave (
                                          )
        {
            var result = this.lTPf ;

            return result ;
        }

        DRAROVEL_PvlEvent IGIS_PvlControl.fget_OnMouseLeave (
                                           )
        {
            return (DRAROVEL_PvlEvent)( fget_OnMouseLeave() );
        }

        /// <inheritdoc/>
        protected internal void fset_OnMouseLeave (
                                DRAROVEL_PvlEvent _value
                          )
        {
            this.lTPf = _value ;
            if ( _value != null )
                ( oControl as System.Windows.Forms.Control )
                    .MouseLeave += pKB6 ;
            else
                ( oControl as System.Windows.Forms.Control )
                    .MouseLeave -= pKB6 ;
        }

        void IGIS_PvlControl.fset_OnMouseLeave (
                           DRAROVEL_PvlEvent _value
                   )
        {
            fset_OnMouseLeave( _value ) ;
        }


        /// <inheritdoc/>
        protected internal void add (
                           Object _control
                   )
        {
            (_control as System.Windows.Forms.Control )
                .Parent = (oControl as System.Windows.Forms.Control );
        }

        /// <inheritdoc/>
        protected internal void fset_Context (
                                DRAROVEL_PvlContext _value
                          )
        {
            (oContext.Platform as DRAROVEL_PvlContextWinForms).oOwner.Remove( this ) ;
            // The Remove above has to read the old oContext, which this assignment replaces. The
            // control then joins the new context's owner list, and its native control is
            // reparented to the new NativeParent.
            this.oContext = _value ;
            ( oContext.Platform as DRAROVEL_PvlContextWinForms ).oOwner.Add( this ) ;
            ( oControl as System.Windows.Forms.Control )
                .Parent = (_value.NativeParent as System.Windows.Forms.Control);
        }

        void IGIS_PvlControl.fset_Context (
                           DRAROVEL_PvlContext _value
                   )
        {
            fset_Context( _value ) ;
        }

        /// <inheritdoc/>
        protected internal override Object fget_NativeControl (
                                          )
        {
            var result = this.oControl;

            return result;
        }

        /// <inheritdoc/>
        protected internal virtual Boolean fget_IsStyled (
                                           )
        {
            var result = true;
            return result;
        }

        Boolean IGIS_PvlControl.fget_IsStyled (
                                        )
        {
            return (Boolean)( fget_IsStyled() );
        }

        /// <inheritdoc/>
        protected internal Int32 fget_Anchors (
                                        )
        {
            // Converts WinForms AnchorStyles (Top 1, Bottom 2, Left 4, Right 8) into PVL anchor
            // bits (Top 1, Left 2, Bottom 4, Right 8). Left and Bottom swap values, while Top and
            // Right keep theirs. For example, Top | Left (5) becomes 1 | 2 = 3.
            int result = default;


            result = 0;
            if ( ( 4 & ( ( int )( ( oControl as System.Windows.Forms.Control ).Anchor ) ) ) != 0 )
                result |= ( 2 ) ;
            if ( ( 1 & ( ( int )( ( oControl as System.Windows.Forms.Control ).Anchor ) ) ) != 0 )
                result |= ( 1 ) ;
            if ( ( 8 & ( ( int )( ( oControl as System.Windows.Forms.Control ).Anchor ) ) ) != 0 )
                result |= ( 8 ) ;
            if ( ( 2 & ( ( int )( ( oControl as System.Windows.Forms.Control ).Anchor ) ) ) != 0 )
                result |= ( 4 ) ;
            return result ;
        }

        Int32 IGIS_PvlControl.fget_Anchors (
                                      )
        {
            return (Int32)( fget_Anchors() );
        }

        /// <inheritdoc/>
        protected internal void fset_Anchors (
                               Int32 _value
                         )
        {
            // Reverse of fget_Anchors. PVL value 3 gives Left | Top, and bits above 15 are
            // ignored. With 0, Anchor is set to no styles at all.
            System.Windows.Forms.AnchorStyles rt;

            System.Windows.Forms.AnchorStyles wt;

            wt = default ;
            rt = wt;

            if ( ( 2 & _value ) != 0 )
                rt |= System.Windows.Forms.AnchorStyles.Left;
            if ( ( 1 & _value ) != 0 )
                rt |= System.Windows.Forms.AnchorStyles.Top;
            if ( ( 8 & _value ) != 0 )
                rt |= System.Windows.Forms.AnchorStyles.Right;
            if ( ( 4 & _value ) != 0 )
                rt |= System.Windows.Forms.AnchorStyles.Bottom;
            ( oControl as System.Windows.Forms.Control ).Anchor = rt;
        }

        void IGIS_PvlControl.fset_Anchors (
                           Int32 _value
                   )
        {
            fset_Anchors( _value ) ;
        }

        /// <inheritdoc/>
        protected internal virtual DRAROVEL_PvlAlign fget_Align (
                                          )
        {

            // Maps Dock onto the PVL alignment, with Fill reported as Client.
            DRAROVEL_PvlAlign result;

            System.Windows.Forms.DockStyle wt = ( oControl as System.Windows.Forms.Control ).Dock;
            switch (wt)
            {
                case System.Windows.Forms.DockStyle.None:
                    result = DRAROVEL_PvlAlign.None;
                    break;
                case System.Windows.Forms.DockStyle.Top:
                    result = DRAROVEL_PvlAlign.Top;
                    break;
                case System.Windows.Forms.DockStyle.Bottom:
                    result = DRAROVEL_PvlAlign.Bottom;
                    break;
                case System.Windows.Forms.DockStyle.Left:
                    result = DRAROVEL_PvlAlign.Left;
                    break;
                case System.Windows.Forms.DockStyle.Right:
                    result = DRAROVEL_PvlAlign.Right;
                    break;
                case System.Windows.Forms.DockStyle.Fill:
                    result = DRAROVEL_PvlAlign.Client;
                    break;
                // Reached only when Dock holds a value outside the six named ones. Dock is then
                // reset to None, so this getter can change the control.
                default:
                    fset_Align(DRAROVEL_PvlAlign.None);
                    result = DRAROVEL_PvlAlign.None;
                    break;
            }
        
        return result ;
         }

        DRAROVEL_PvlAlign IGIS_PvlControl.fget_Align (
                                           )
        {
            return (DRAROVEL_PvlAlign)( fget_Align() );
        }

        /// <inheritdoc/>
        protected internal void fset_Align (
                                DRAROVEL_PvlAlign _value
                          )
        {
            DRAROVEL_PvlAlign wt = _value;
            // A value outside the six handled members matches no case and leaves Dock unchanged.
            switch (wt)
            {
                case DRAROVEL_PvlAlign.None:
                    ( oControl as System.Windows.Forms.Control )
                        .Dock = System.Windows.Forms.DockStyle.None;
                    break;
                case DRAROVEL_PvlAlign.Top:
                    ( oControl as System.Windows.Forms.Control )
                        .Dock = System.Windows.Forms.DockStyle.Top;
                    break;
                case DRAROVEL_PvlAlign.Bottom:
                    ( oControl as System.Windows.Forms.Control )
                        .Dock = System.Windows.Forms.DockStyle.Bottom;
                    break;
                case DRAROVEL_PvlAlign.Left:
                    ( oControl as System.Windows.Forms.Control )
                        .Dock = System.Windows.Forms.DockStyle.Left;
                    break;
                case DRAROVEL_PvlAlign.Right:
                    ( oControl as System.Windows.Forms.Control )
                        .Dock = System.Windows.Forms.DockStyle.Right;
                    break;
                case DRAROVEL_PvlAlign.Client:
                    ( oControl as System.Windows.Forms.Control )
                        .Dock = System.Windows.Forms.DockStyle.Fill;
                    break;
            }
        }

        void IGIS_PvlControl.fset_Align (
                           DRAROVEL_PvlAlign _value
                   )
        {
            fset_Align( _value ) ;
        }


        /// <inheritdoc/>
        protected internal Boolean fget_Enabled (
                                          )
        {
            var result = ( oControl as System.Windows.Forms.Control ).Enabled;
            return result;
        }

        Boolean IGIS_PvlControl.fget_Enabled (
                                           )
        {
            return (Boolean)( fget_Enabled() );
        }

        /// <inheritdoc/>
        protected internal void fset_Enabled (
                                Boolean _value
                          )
        {
            ( oControl as System.Windows.Forms.Control ).Enabled = _value;
                ;
        }
        void IGIS_PvlControl.fset_Enabled (
                           Boolean _value
                   )
        {
            fset_Enabled( _value ) ;
        }

        /// <inheritdoc/>
        protected internal virtual Int32 fget_Width (
                                      )
        {
            // Converts native pixels back into PVL units by dividing by PPIFix and rounding. With
            // PPIFix 1.5, a width of 150 px reads as 100. The setter multiplies instead, so 100 is
            // stored as 150 px. A pixel size that is not an exact multiple comes back rounded, for
            // example 151 / 1.5 ≈ 100.67 reads as 101.
            var result = (int) LorlaRel.RTL.__Global.RoundS( ( (double)( oControl as System.Windows.Forms.Control ).Width ) /
                       (double)oContext.PPIFix );
            return result;
        }

        Int32 IGIS_PvlControl.fget_Width (
                                   )
        {
            return (Int32)( fget_Width() );
        }

        /// <inheritdoc/>
        protected internal virtual void fset_Width (
                                Int32 _value
                          )
        {
            ( oControl as System.Windows.Forms.Control ).Width =
                (int) LorlaRel.RTL.__Global.RoundS( ( _value * oContext.PPIFix ) ) ;
        }

        /// <summary>
        /// Height, Left and Top below use the same divide-on-get and multiply-on-set scaling by
        /// PPIFix as Width.
        /// </summary>
        void IGIS_PvlControl.fset_Width (
                           Int32 _value
                   )
        {
            fset_Width( _value ) ;
        }

        /// <inheritdoc/>
        protected internal virtual Int32 fget_Height (
                                       )
        {
            var result = (int) LorlaRel.RTL.__Global.RoundS( ( (double)( oControl as System.Windows.Forms.Control ).Height )
                            / (double)oContext.PPIFix );
            return result;
        }

        Int32 IGIS_PvlControl.fget_Height (
                                    )
        {
            return (Int32)( fget_Height() );
        }

        /// <inheritdoc/>
        protected internal virtual void fset_Height (
                                 Int32 _value
                          )
        {
            ( oControl as System.Windows.Forms.Control ).Height =
                (int) LorlaRel.RTL.__Global.RoundS( ( _value * oContext.PPIFix ) ) ;
        }

        void IGIS_PvlControl.fset_Height (
                           Int32 _value
                   )
        {
            fset_Height( _value ) ;
        }

        /// <inheritdoc/>
        protected internal virtual Int32 fget_Left (
                                     )
        {
            var result = (int) LorlaRel.RTL.__Global.RoundS( ( (double)( oControl as System.Windows.Forms.Control ).Left ) /
                       (double)oContext.PPIFix );
            return result;
        }

        Int32 IGIS_PvlControl.fget_Left (
                                  )
        {
            return (Int32)( fget_Left() );
        }

        /// <inheritdoc/>
        protected internal virtual void fset_Left (
                             Int32 _value
                       )
        {
            ( oControl as System.Windows.Forms.Control ).Left =
                (int) LorlaRel.RTL.__Global.RoundS( ( _value * oContext.PPIFix ) ) ;
        }

        void IGIS_PvlControl.fset_Left (
                           Int32 _value
                   )
        {
            fset_Left( _value ) ;
        }

        /// <inheritdoc/>
        protected internal virtual Int32 fget_Top (
                                    )
        {
            var result = (int) LorlaRel.RTL.__Global.RoundS( ( (double)( oControl as System.Windows.Forms.Control ).Top ) /
                       (double)oContext.PPIFix );
            return result;
        }

        Int32 IGIS_PvlControl.fget_Top (
                                 )
        {
            return (Int32)( fget_Top() );
        }

        /// <inheritdoc/>
        protected internal virtual void fset_Top (
                             Int32 _value
                       )
        {
            ( oControl as System.Windows.Forms.Control ).Top =
                (int) LorlaRel.RTL.__Global.RoundS( ( _value * oContext.PPIFix ) ) ;
        }

        void IGIS_PvlControl.fset_Top (
                           Int32 _value
                   )
        {
            fset_Top( _value ) ;
        }

        /// <inheritdoc/>
        protected internal Int32 fget_TabOrder (
                                         )
        {
            // The getter reports 0, whatever the native TabIndex is.
            var result = 0;
            return result;
        }

        Int32 IGIS_PvlControl.fget_TabOrder (
                                      )
        {
            return (Int32)( fget_TabOrder() );
        }

        /// <inheritdoc/>
        protected internal void fset_TabOrder (
                               Int32 _value
                         )
        {
            // The value is discarded, so fget_TabOrder keeps returning 0.
            ;
        }

        void IGIS_PvlControl.fset_TabOrder (
                           Int32 _value
                   )
        {
            fset_TabOrder( _value ) ;
        }

        /// <inheritdoc/>
        protected internal Boolean fget_Visible (
                                          )
        {
            var result = (oControl as System.Windows.Forms.Control ).Visible;
            return result;
        }

        Boolean IGIS_PvlControl.fget_Visible (
                                           )
        {
            return (Boolean)( fget_Visible() );
        }



        /// <inheritdoc/>
        protected internal virtual void fset_Visible (
                                Boolean _value
                          )
        {
            (oControl as System.Windows.Forms.Control ).Visible = _value;
                ;
        }
        void IGIS_PvlControl.fset_Visible (
                           Boolean _value
                   )
        {
            fset_Visible( _value ) ;
        }

        /// <inheritdoc/>
        protected internal String fget_Hint (
                                      )
        {
            // A missing tooltip comes back as an empty string instead of null.
            var result = LTPd.GetToolTip( oControl as System.Windows.Forms.Control );
            if ( result == null )
                    result = "";
            return result;
        }

        String IGIS_PvlControl.fget_Hint (
                                   )
        {
            return (String)( fget_Hint() );
        }

        /// <inheritdoc/>
        protected internal void fset_Hint (
                              String _value
                        )
        {
            // An empty hint, as IsStringEmpty judges it, clears the control's tooltip entry by
            // setting it to null.
            if ( !LorlaRel.RTL.__Global.IsStringEmpty( _value ) )
                    LTPd.SetToolTip(oControl as System.Windows.Forms.Control, _value);
            else
                LTPd.SetToolTip(oControl as System.Windows.Forms.Control, null);
        }

        void IGIS_PvlControl.fset_Hint (
                           String _value
                   )
        {
            fset_Hint( _value ) ;
        }


        /// <inheritdoc/>
        public virtual void SetFocus (
                             )
        {
            // The default does nothing. Subclasses that can take focus override this.
            ;
        }
            /// <inheritdoc/>
        public override DRAROVEL_PvlBase.MetaClass
            GetMetaClass ( ) {
            return MetaClass.Instance;
        }

        #region nested

        /// <summary>
        /// MetaClass Class.
        /// </summary>
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        public new class MetaClass : DRAROVEL_PvlBaseWinForms.MetaClass
        {
            /// <summary>
            /// Instance.
            /// </summary>
            public static readonly MetaClass Instance;
            /// <summary>
            /// The static constructor creates the single Instance, which GetMetaClass returns and
            /// which is the form registered with the platform.
            /// </summary>
            static MetaClass( ) {
                avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
                cc6.VTki(); Instance = new MetaClass( );
            }

            /// <summary>
            /// MetaClass constructor .
            /// </summary>
            protected internal MetaClass( ) {
                avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
                cc6.VTki();}

            /// <inheritdoc/>
            public override System.Type ActualType(
                                    )
                {
                    // Reports the abstract control type itself. Subclasses each declare their own
                    // MetaClass for their concrete type.
                    var result = typeof(DRAROVEL_PvlControlWinForms);
                    return result;
                }

            /// <inheritdoc/>
            public override Object @new (
                       DRAROVEL_PvlContext _context ,
                       IGIS_PvlBase _parent
                      )
                      {
                // The class is abstract and cannot be created. Only the MetaClass of a concrete
                // subclass can produce an instance through @new.
                throw new System.Exception( "abstract method" ) ;
            }

        }
        #endregion
    }
}
