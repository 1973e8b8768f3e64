// Stand-in: the 3D DirectX viewer of the window based map control (a Direct3D device drawing to the
// window handle) is not available in this build. Creating it raises EGIS_Exception, as a failed
// first 3D draw does, so DRAROVEL_ViewerWnd stays in its 2D view (View3D reads false).
using System;

namespace LorlaRel.RENNORIX.WinForms
{
    /// <summary>
    /// Base of the 3D viewers; the map control asks it whether a 3D operation is running.
    /// </summary>
    public abstract class DRAROVEL_Viewer3DBase
    {
        /// <summary>
        /// True while the 3D view is drawing; no 3D view is ever open here.
        /// </summary>
        public bool IsBusy
        {
            get { return false; }
        }
    }

    /// <summary>
    /// The DirectX 3D viewer; not available here.
    /// </summary>
    public class DRAROVEL_Viewer3DDirectX : DRAROVEL_Viewer3DBase
    {
        /// <summary>
        /// Raises EGIS_Exception: no Direct3D device can be had.
        /// </summary>
        public DRAROVEL_Viewer3DDirectX( IntPtr _handle, DRAROVEL_ViewerWnd _viewer, DRAROVEL_Extent _extent, bool _editable )
        {
            throw new EGIS_Exception( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ERR_3D_FAIL ),
                                      "InitD3D", 1 );
        }
    }
}
