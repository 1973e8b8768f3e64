using System;
using System.IO;
using LorlaRel.RTL;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Drawing.Printing;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;

namespace LorlaRel.RENNORIX.WinForms
{
	/// <summary>
	/// Windows.Forms version of DRAROVEL_Viewer. See <see cref="LorlaRel.RENNORIX.DRAROVEL_Viewer"/> for more details.<br />
	/// Window based map control.
	/// </summary>
	public partial class DRAROVEL_ViewerWnd : global::System.Windows.Forms.Panel
	                                    , IGIS_Viewer
	                                    , IGIS_ViewerParent
	                                    , IGIS_ViewerWnd
	{
		// State this half uses and no other part declared (its obfuscated names are in the
		// history): the paint and flash re-entry guards, the canvas size a texture draw sets
		// (0 = the client size), the extent the previous tiles were drawn for, and the bitmaps
		// the window paint composes into and falls back to.
		internal bool paintInProgress;
		internal bool flashInProgress;
		internal int canvasWidthOverride;
		internal int canvasHeightOverride;
		internal DRAROVEL_Extent previousTiledExtent;
		internal bool redrawLayerBitmap;
		internal DRAROVEL_Bitmap lastDrawnBitmap;
		internal DRAROVEL_Bitmap windowBitmap;

		// The paint settings read from the metadata DRAROVEL_ViewerWnd.Paint.* (NavigateFeedback.
		// FullCache, Progressive.FullCache, Progressive.Transparency, LabelsOnTop,
		// Topmost.LabelsOnTop).
		internal bool navigateFeedbackFullCache;
		internal bool progressiveFullCache;
		internal int progressiveTransparency;
		internal bool labelsOnTop;
		internal bool topmostLabelsOnTop;

		// The private copy of the basemap helper's bitmap kept while the basemap cache is on,
		// and the basemap hash it was copied at (Guid.Empty forces a new copy).
		internal DRAROVEL_Bitmap basemapCopy;
		internal Guid basemapCopyHash;
		// Set while tiled drawing is off because a layer cannot paint in tiles.
		internal bool tiledPaintSuspended;
		// The renderer context of the tiler's current tile set (null without one), and the
		// renderer's temporary paint the window paint draws into before flushing it.
		internal DRAROVEL_RendererContext tiledContext;
		internal object temporaryPaint;
		// The flash draws the selection into its own context; the window paint blends that
		// context's base map at flashSelectionTransparency (the selection transparency while
		// the flash shows it, 0 while hidden).
		internal DRAROVEL_RendererContext flashContext;
		internal int flashSelectionTransparency;
		// Touch gestures: the last and the previous touch point (Int32.MinValue = none yet) and
		// the last gesture argument, which the next zoom step is measured against.
		internal System.Drawing.Point gestureLastPoint;
		internal System.Drawing.Point gesturePreviousPoint;
		internal int gestureLastArgument;
		// AutoCenter (default false): ControlAutoCenterViewport moves the viewport only while set.
		internal bool autoCenter;

		internal bool fget_AutoCenter()
		{
			return autoCenter;
		}

		internal void fset_AutoCenter(bool _value)
		{
			autoCenter = _value;
		}

		#region DRAROVEL_IViewerWnd

		/// <inheritdoc cref="DRAROVEL_Viewer.Delete"/>
		public void Delete( String _name )
		{
			fGIS_IView.Delete( _name ) ;
		}

		/// <summary>
		/// Rebuilds the layer hierarchy in the legend. The optional method — see
		/// <see cref="LorlaRel.RENNORIX.DRAROVEL_Viewer.AddHierarchy">DRAROVEL_Viewer.AddHierarchy</see>.
		/// </summary>
		public void AddHierarchy()
		{
			fGIS_IView.AddHierarchy() ;
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.Draw"/>
		public void Draw( Object _renderer , DRAROVEL_DrawMode _mode )
		{
			fGIS_IView.Draw( _renderer , _mode ) ;
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.GetGrid"/>
		public bool GetGrid( DRAROVEL_Extent    _extent ,
							 Single [][] _grid
						   )
		{
			return fGIS_IView.GetGrid( _extent, _grid ) ;
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.RevertAll"/>
		public void RevertAll()
		{
			fGIS_IView.RevertAll() ;
		}

		// SaveProject
		/// <overloads>
		/// <summary>Saves project as a *.ttkmapproj file.</summary>
		/// <summary lang="cs">Ukládá projekt.</summary>
		/// </overloads>
		/// <remarks>
		/// <note type="note">Returns (with no exception) if Path is empty.</note>
		/// <note type="warning">Does not save layers data! In order to save modified layers use a <see cref="SaveData">SaveData</see> method.</note>
		/// </remarks>
		/// <exception cref="DRAROVEL_IOGraphicException">
		/// if a system error occurred.</exception>
		public void SaveProject()
		{
			fGIS_IView.SaveProject() ;
		}

		/// <include file='LorlaRel.RENNORIX.CS.DRAROVEL_Viewer.xml' path='LorlaRel/Viewer/member[@name="SaveProjectTEB"]/*'/>
		public void SaveProject(bool _relativepath)
		{
			fGIS_IView.SaveProject(_relativepath );
		}

		// SaveProjectAs
		/// <overloads>
		/// <summary>Saves project as a *.ttkmapproj file.</summary>
		/// <summary lang="cs">Ukládá projekt.</summary>
		/// </overloads>
		/// <remarks>
		/// <para><include file='LorlaRel.RENNORIX.CS.DRAROVEL_Viewer.xml' path='LorlaRel/Viewer/member[@name="SaveProjectAsTEB"]/*'/></para>
		/// <note type="warning">Does not save layers data! In order to save modified layers use a <see cref="SaveData">SaveData</see> method.</note>
		/// </remarks>
		/// <exception cref="DRAROVEL_IOGraphicException">
		/// if a system error occurred.</exception>
		/// <param name="_path">project path</param>
		public void SaveProjectAs( System.String _path )
		{
			fGIS_IView.SaveProjectAs( _path ) ;
		}

		/// <include file='LorlaRel.RENNORIX.CS.DRAROVEL_Viewer.xml' path='LorlaRel/Viewer/member[@name="SaveProjectAsTEX"]/*'/>
		public void SaveProjectAs( System.String _path , bool _relativepath )
		{
			fGIS_IView.SaveProjectAs( _path , _relativepath );
		}

		/// <include file='LorlaRel.RENNORIX.CS.DRAROVEL_Viewer.xml' path='LorlaRel/Viewer/member[@name="SaveProjectAsExTE"]/*'/>
		public void SaveProjectAsEx( DRAROVEL_ConfigAbstract _configFile, System.String _path )
		{
			fGIS_IView.SaveProjectAsEx( _configFile, _path );
		}

		/// <include file='LorlaRel.RENNORIX.CS.DRAROVEL_Viewer.xml' path='LorlaRel/Viewer/member[@name="SaveProjectAsExEX"]/*'/>
		public void SaveProjectAsEx( DRAROVEL_ConfigAbstract _configFile, System.String _path, bool _relativepath )
		{
			fGIS_IView.SaveProjectAsEx( _configFile, _path , _relativepath );
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.SaveData"/>
		public void SaveData()
		{
			fGIS_IView.SaveData() ;
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.SaveAll"/>
		public void SaveAll()
		{
			fGIS_IView.SaveAll() ;
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.MustSave"/>
		public bool MustSave()
		{
			return fGIS_IView.MustSave() ;
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.MarkModified"/>
		public void MarkModified()
		{
			fGIS_IView.MarkModified();
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.RecalcExtent"/>
		public void RecalcExtent()
		{
			fGIS_IView.RecalcExtent() ;
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.Reposition"/>
		public void Reposition()
		{
			fGIS_IView.Reposition() ;
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.InvalidateExtent(DRAROVEL_Extent)"/>
		[global::System.Obsolete]
		public void InvalidateExtent( DRAROVEL_Extent _extent )
		{
			fGIS_IView.InvalidateExtent(_extent) ;
		}

		/// <summary>
		/// Invalidate only selected part of the bitmap. All filters state will remain the same
		/// and only viewport overlap will be performed (like a panorama
		/// without any effects). Method cancels any shapes reading and rendering.
		/// </summary>
		/// <note>
		/// If _deep is false and base map exist then only zoomed (blur) map is displayed.
		/// </note>
		/// <param name="_extent">
		/// extent to be invalidated</param>
		/// <param name="_deep">
		/// if true, then the viewer will be invalidated even if not visible
		/// </param>
		/// <undocumented/>
		[global::System.Obsolete]
		public void InvalidateExtent( DRAROVEL_Extent _extent ,
									  bool        _deep
									)
		{
			fGIS_IView.InvalidateExtent( _extent, _deep ) ;
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.InvalidateWholeMap"/>
		public void InvalidateWholeMap()
		{
			fGIS_IView.InvalidateWholeMap() ;
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.InvalidateTopmost"/>
		public void InvalidateTopmost()
		{
			fGIS_IView.InvalidateTopmost() ;
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.InvalidateBasemap"/>
		public void InvalidateBasemap()
		{
			fGIS_IView.InvalidateBasemap() ;
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.InvalidateSelection"/>
		public void InvalidateSelection()
		{
			fGIS_IView.InvalidateSelection() ;
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.InvalidateEditor"/>
		public void InvalidateEditor( bool _final )
		{
			fGIS_IView.InvalidateEditor( _final ) ;
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.FullExtentZoom"/>
		public double FullExtentZoom()
		{
			return fGIS_IView.FullExtentZoom() ;
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.FullExtent"/>
		public void FullExtent()
		{
			// Full extent is applied only when the paint can be synchronized. The animation state
			// is reset before the engine changes its extent.
			if (!SynchronizePaint(true)) return;
			fWndHelper.DoFullExtent() ;
			fGIS_IView.FullExtent() ;
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.Locate(DRAROVEL_Point, double)"/>
		public DRAROVEL_ShapeAbstract Locate ( DRAROVEL_Point _ptg ,
										   Double     _prec
										 )
		{
			return fGIS_IView.Locate( _ptg, _prec ) ;
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.Locate(DRAROVEL_Point, double, bool)"/>
		public DRAROVEL_ShapeAbstract Locate ( DRAROVEL_Point _ptg ,
										   Double     _prec ,
										   Boolean    _visible
										 )
		{
			return fGIS_IView.Locate( _ptg, _prec, _visible ) ;
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.Locate(System.Drawing.Point, int)"/>
		public DRAROVEL_ShapeAbstract Locate ( System.Drawing.Point _pt ,
										   Int32                _prec
										 )
		{
			if ( View3D )
			  return Viewer3D.Locate( _pt, _prec );
			else
			  return fGIS_IView.Locate( _pt, _prec ) ;
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.LocateEx"/>
		public TObjectList<DRAROVEL_ShapeAbstract> LocateEx( DRAROVEL_Point _ptg ,
										Double     _prec ,
										Boolean    _visible
									  )
		{
			return fGIS_IView.LocateEx( _ptg, _prec, _visible ) ;
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.MapToScreen(DRAROVEL_Point)"/>
		public System.Drawing.Point MapToScreen     ( DRAROVEL_Point _ptg )
		{
			// The animated viewport is used for coordinate conversion only when this control is
			// the engine's parent and the viewer is neither painting nor locked. Otherwise the
			// engine's own transform is used, so results stay consistent with the frame being
			// drawn.
			if ( LorlaRel.RENNORIX.__Global.IsSameType(this, fGIS_IView.Parent) && !(InPaint) && !(IsLocked) )
			 return fWndHelper.MapToScreen( _ptg ) ;
			else
			 return fGIS_IView.MapToScreen( _ptg ) ;
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.MapToScreen3D"/>
		public System.Drawing.Point MapToScreen3D   ( DRAROVEL_Point3D _ptg )
		{
			if ( LorlaRel.RENNORIX.__Global.IsSameType(this, fGIS_IView.Parent) && !(InPaint) && !(IsLocked) )
			 return fWndHelper.MapToScreen3D( _ptg ) ; 
			else
			 return fGIS_IView.MapToScreen3D( _ptg ) ;
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.ScreenToMap(System.Drawing.Point)"/>
		public DRAROVEL_Point        ScreenToMap    ( System.Drawing.Point _pt )
		{
			if ( LorlaRel.RENNORIX.__Global.IsSameType(this, fGIS_IView.Parent) && !(InPaint) && !(IsLocked) )
			 return fWndHelper.ScreenToMap( _pt ) ;
			else
			 return fGIS_IView.ScreenToMap( _pt ) ;
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.ScreenToMap3D"/>
		public DRAROVEL_Point3D      ScreenToMap3D  ( System.Drawing.Point _pt )
		{
			if ( LorlaRel.RENNORIX.__Global.IsSameType(this, fGIS_IView.Parent) && !(InPaint) && !(IsLocked) )
			 return fWndHelper.ScreenToMap3D( _pt ) ;
			else
			 return fGIS_IView.ScreenToMap3D( _pt );
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.MapToScreenEx"/>
		public DRAROVEL_Point MapToScreenEx( DRAROVEL_Point _pt )
		{
			if ( LorlaRel.RENNORIX.__Global.IsSameType(this, fGIS_IView.Parent) && !(InPaint) && !(IsLocked) )
			 return fWndHelper.MapToScreenEx( _pt ) ;
			else
			 return fGIS_IView.MapToScreenEx( _pt ) ;
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.ScreenToMapEx(DRAROVEL_Point)"/>
		public DRAROVEL_Point ScreenToMapEx ( DRAROVEL_Point _pt )
		{
			if ( LorlaRel.RENNORIX.__Global.IsSameType(this, fGIS_IView.Parent) && !(InPaint) && !(IsLocked) )
			 return fWndHelper.ScreenToMapEx( _pt ) ;
			else
			 return fGIS_IView.ScreenToMapEx( _pt ) ;
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.MapToScreenRect"/>
		public System.Drawing.Rectangle MapToScreenRect ( DRAROVEL_Extent _rct )
		{
			if ( LorlaRel.RENNORIX.__Global.IsSameType(this, fGIS_IView.Parent) && !(InPaint) && !(IsLocked) )
			 return fWndHelper.MapToScreenRect( _rct ) ;
			else
			 return fGIS_IView.MapToScreenRect( _rct ) ;
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.ScreenToMapRect"/>
		public DRAROVEL_Extent ScreenToMapRect ( System.Drawing.Rectangle _rct )
		{
			if ( LorlaRel.RENNORIX.__Global.IsSameType(this, fGIS_IView.Parent) && !(InPaint) && !(IsLocked) )
			 return fWndHelper.ScreenToMapRect( _rct ) ;
			else
			 return fGIS_IView.ScreenToMapRect( _rct ) ;
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.PixelsToTwips"/>
		public int PixelsToTwips ( int _size )
		{
			return  fGIS_IView.PixelsToTwips( _size ) ;
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.TwipsToPixels"/>
		public int TwipsToPixels ( int _size )
		{
			return  fGIS_IView.TwipsToPixels( _size );
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.TwipsToPoints"/>
		public int TwipsToPoints ( int _size )
		{
			return fGIS_IView.TwipsToPoints( _size );
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.MoveViewport(ref int, ref int)"/>
		public void MoveViewport ( ref int _dx, ref int _dy )
		{
           // In 2D the drag goes through the animated viewport: the screen is refitted and a
           // delayed update is scheduled, instead of moving the engine directly.
           if ( View3D )
              fGIS_IView.MoveViewport( ref _dx, ref _dy ) ;
           else {
		     fWndHelper.DoDrag ( _dx, _dy ) ;
		     fWndHelper.FitScreenAnimation() ;                // FP#141
		     fWndHelper.UpdateDelayed() ;
	       }
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.MoveViewportEx"/>
		public void MoveViewportEx ( ref Double _dx, ref Double _dy )
		{
           if ( View3D )
             fGIS_IView.MoveViewportEx( ref _dx, ref _dy ) ;
           else {
             // Map units are converted to pixels by multiplying by Zoom and truncating. For
             // example, dx 2.7 at Zoom 10 drags 27 px. Fractions below one pixel are lost.
             fWndHelper.DoDrag (LorlaRel.RTL.__Global.TruncS(_dx * Zoom),  LorlaRel.RTL.__Global.TruncS(_dy * Zoom)) ;
		     fWndHelper.FitScreenAnimation() ;                // FP#141
		     fWndHelper.UpdateDelayed() ;
           }
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.SetViewport"/>
		public void SetViewport ( ref Double _x, ref Double _y )
		{
			fGIS_IView.SetViewport( ref _x, ref _y );
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.CenterViewport"/>
		public void CenterViewport( DRAROVEL_Point _ptg )
		{
			fGIS_IView.CenterViewport( _ptg ) ;
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.SetCSByWKT"/>
		public void SetCSByWKT      ( string _wkt )
		{
			fGIS_IView.SetCSByWKT( _wkt ) ;
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.SetCSByEPSG"/>
		public void SetCSByEPSG     ( Int32  _epsg )
		{
			fGIS_IView.SetCSByEPSG( _epsg ) ;
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.SetCSByWKTFile"/>
		public void SetCSByWKTFile  ( string _path )
		{
			fGIS_IView.SetCSByWKTFile( _path ) ;
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.RotatedPoint"/>
		public DRAROVEL_Point RotatedPoint( DRAROVEL_Point _ptg )
		{
			return fGIS_IView.RotatedPoint( _ptg ) ;
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.UnrotatedPoint"/>
		public DRAROVEL_Point UnrotatedPoint( DRAROVEL_Point _ptg )
		{
			return fGIS_IView.UnrotatedPoint( _ptg ) ;
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.RotatedPoint3D(DRAROVEL_Point3D)"/>
		public DRAROVEL_Point3D RotatedPoint3D( DRAROVEL_Point3D _ptg )
		{
			return fGIS_IView.RotatedPoint3D( _ptg ) ;
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.RotatedPoint3D_ref"/>
		public void RotatedPoint3D_ref( ref DRAROVEL_Point3D _ptg )
		{
			fGIS_IView.RotatedPoint3D_ref( ref _ptg ) ;
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.UnrotatedPoint3D(DRAROVEL_Point3D)"/>
		public DRAROVEL_Point3D UnrotatedPoint3D( DRAROVEL_Point3D _ptg )
		{
			return fGIS_IView.UnrotatedPoint3D( _ptg ) ;
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.UnrotatedPoint3D_ref"/>
		public void UnrotatedPoint3D_ref( ref DRAROVEL_Point3D _ptg )
		{
			fGIS_IView.UnrotatedPoint3D_ref( ref _ptg ) ;
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.RotatedExtent(DRAROVEL_Extent)"/>
		public DRAROVEL_Extent RotatedExtent(DRAROVEL_Extent _extent)
		{
			return fGIS_IView.RotatedExtent( _extent );
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.UnrotatedExtent(DRAROVEL_Extent)"/>
		public DRAROVEL_Extent UnrotatedExtent(DRAROVEL_Extent _extent)
		{
			return fGIS_IView.UnrotatedExtent( _extent ) ;
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.GetRenderContext"/>
		public object GetRenderContext()
		{
			return fGIS_IView.GetRenderContext() ;
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.WaitForBackgroundProcesses"/>
		public void WaitForBackgroundProcesses()
		{
			fGIS_IView.WaitForBackgroundProcesses();

			// The background renderer is waited on only in non-tiled mode, because tiled painting
			// does not use FBasemaphelper.
			if (!TiledPaint)
			  FBasemaphelper.WaitFor();
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.WaitForNotBusy"/>
		public void WaitForNotBusy(object _sender, DRAROVEL_WaitForNotBusyProc _proc)
		{
			fGIS_IView.WaitForNotBusy(_sender, _proc);
		}

		#endregion // DRAROVEL_IViewerWnd

		#region IGIS_ViewerParent

		public void ControlAutoCenterViewport(double _dx, double _dy)
		{
            // Auto-centering happens only when autoCenter is set. Copies are used because MoveViewportEx
            // may change its ref arguments, and the caller's values must stay as passed.
            if (autoCenter)
            {
            	double dx = _dx;
            	double dy = _dy;
            	fGIS_IView.MoveViewportEx(ref dx,ref dy);
            	ControlUpdateWholeMap();
            }
        }

		public void ControlExtentChanged()
		{
			// previousTiledExtent is reset to no-world before fTilerHelper recalculates its extent. When that extent
			// changed, fTilerHelper's contents are cleared.
			if ( fTilerHelper != null ) {
				previousTiledExtent = LorlaRel.RENNORIX.__Global.GisNoWorld();
				if ( fTilerHelper.UpdateExtent() )
					fTilerHelper.ClearAll() ;
			}
		}

		public int ControlCanvasHeight()
		{
			return (canvasHeightOverride  != 0 ? canvasHeightOverride  : (int)LorlaRel.RTL.__Global.RoundS( ClientRectangle.Height ) ) ;
		}

		public Single ControlCanvasScale()
		{
			return 1 ;
		}

		public int ControlCanvasWidth()
		{
			return (canvasWidthOverride != 0 ? canvasWidthOverride : (int)LorlaRel.RTL.__Global.RoundS( ClientRectangle.Width ) ) ;
		}

		public void ControlClose()
		{
			lastDrawnBitmap = null ;
		}

		public void ControlDrawTexture(Object _bmp, DRAROVEL_Extent _extent, Int32 _ppi)
		{
			ControlDrawTexture(_bmp, null, _extent, _ppi);
		}

		/// <summary>
		/// Renders the map, or a single layer when _layer is given, into the bitmap wrapped by
		/// _bmp, sized to that bitmap and covering _extent at _ppi. The whole body runs under Lock,
		/// and Unlock(false) runs in the outer finally, so an exception inside still unlocks the
		/// viewer.
		/// </summary>
		public void ControlDrawTexture(Object _bmp, DRAROVEL_LayerAbstract _layer, DRAROVEL_Extent _extent, Int32 _ppi)
		{
			Lock() ;
			try {


				Graphics          graphics ;
				System.Drawing.Bitmap     res      ;
				DRAROVEL_RendererContext  context = default(DRAROVEL_RendererContext)  ;
				// VisibleExtent and RestrictedDrag are borrowed for this render. Both are saved
				// here and restored in the finally, so the caller's view is unchanged afterwards,
				// even when painting throws.
				DRAROVEL_Extent vise = VisibleExtent ;
				bool rd = RestrictedDrag ;
				try
				{
					res = ( _bmp as DRAROVEL_Bitmap ).NativeBitmap as System.Drawing.Bitmap ;
					// While canvasWidthOverride and canvasHeightOverride are nonzero, ControlCanvasWidth and ControlCanvasHeight
					// report the bitmap size instead of the client rectangle. With a 1024x768
					// texture, the canvas reads 1024x768 until the finally resets both fields to
					// 0.
					canvasWidthOverride = res.Width ;
					canvasHeightOverride  = res.Height ;
					// Restricted dragging is switched off before VisibleExtent is set, which lets
					// _extent be applied as given. Setting the extent first could let the
					// restriction alter it.
					RestrictedDrag   = false ;
					VisibleExtent = _extent ;
					graphics = Graphics.FromImage( res ) ;
					try
					{
						// Clearing to the map color happens even when no layers exist, so an empty
						// viewer still yields a uniformly filled texture rather than stale pixels.
						graphics.Clear(System.Drawing.Color.FromArgb((int)fGIS_IView.Color.ARGB)) ;
					}
					finally
					{
						graphics.Dispose() ;
					}

					if ( !IsEmpty ) {
					  context = new DRAROVEL_RendererContext() ;
					try
					{
						 // Only the base map is drawn straight into the target bitmap. Selection,
						 // charts and labels are passed as null, and any layers the renderer
						 // produces for them are composited onto the base map after drawing.
						 context.AssignBaseMap    (res,   false) ;
						 context.AssignSelection  (null , true );
						 context.AssignCharts     (null , true );
						 context.AssignLabels     (null , true );

						 // Any context left from an earlier render is dropped first, so the
						 // renderer targets this bitmap with its own size and PPI.
						 fRenderer.ReleaseContext();
						 fRenderer.CreateContext (
						   this as IGIS_ViewerParent, this.fGIS_IView as IGIS_Viewer,
						   context,
						   new System.Drawing.Point(0,0),
						   (int)LorlaRel.RTL.__Global.RoundS(res.Width), (int)LorlaRel.RTL.__Global.RoundS(res.Height) ,
						   _ppi, FontScale
						 );
						 try {
						   // The label registry is reset so labels placed in a previous render do
						   // not block label placement in this texture.
						   this.fGIS_IView.LabelsReg.Reset();

						   fRenderer.PrepareDraw();

						   fGIS_IView.BeginPaintInternal();
						   // For a single layer, the layer's transparency is locked on the
						   // renderer around its Paint, and UnlockTransparent always runs. A paint
						   // exception is rethrown only when NotifyPaintException returns false.
						   if ( _layer != null ) {
							DRAROVEL_Layer lv = _layer as DRAROVEL_Layer;
							fRenderer.LockTransparent(lv.Transparency);
							try {
						 	 	try {
									lv.Renderer = fRenderer;
									lv.Paint();
						 	 	}
						 	 	catch (Exception exc) {
									if (!NotifyPaintException(lv.Name, exc)) throw;
						 	 	}
						 	} finally {
						 	 	fRenderer.UnlockTransparent();
						 	}
						   } else fGIS_IView.Draw( fRenderer, DRAROVEL_DrawMode.AllExcept3D ) ;
						 }
						 finally
						 {
							 // EndPaintInternal and AfterDraw run even when drawing fails, pairing
							 // with BeginPaintInternal and PrepareDraw above.
							 fGIS_IView.EndPaintInternal();
							 fRenderer.AfterDraw() ;

							 // and back to 'cache'

							graphics = Graphics.FromImage( context.BaseMap as System.Drawing.Bitmap ) ;
							try
							{

							 if (context.Selection != null) {
							 	if (context.Selection is DRAROVEL_Bitmap) {
							 		LorlaRel.RTL.__Global.DrawRendererTransparentBitmap(graphics,
							 											   (context.Selection as DRAROVEL_Bitmap).NativeBitmap as System.Drawing.Bitmap, 
								   										   fGIS_IView.SelectionTransparency);
								}
								else {
							 		LorlaRel.RTL.__Global.DrawRendererTransparentBitmap(graphics, context.Selection as System.Drawing.Bitmap, fGIS_IView.SelectionTransparency);
								}
							 }

							 if   (context.Charts    != null) {
							 	if (context.Charts is DRAROVEL_Bitmap) {
							 		LorlaRel.RTL.__Global.DrawRendererTransparentBitmap(graphics,
							 											   (context.Charts as DRAROVEL_Bitmap).NativeBitmap as System.Drawing.Bitmap, 
									  									   100);								
							 	}
							 	else {
							 		LorlaRel.RTL.__Global.DrawRendererTransparentBitmap(graphics, context.Charts as System.Drawing.Bitmap, 100);								
							 	}
							 }
							 
							 if   (context.Labels    != null) {
								if (context.Labels is DRAROVEL_Bitmap) {
							 		LorlaRel.RTL.__Global.DrawRendererTransparentBitmap(graphics,
							 											   (context.Labels as DRAROVEL_Bitmap).NativeBitmap as System.Drawing.Bitmap, 
																		   100);
								}
								else {
							 		LorlaRel.RTL.__Global.DrawRendererTransparentBitmap(graphics, context.Labels as System.Drawing.Bitmap, 100);
								}
							 }

							}
							finally
							{
							 graphics.Dispose() ;
							}
						 }
						 }
						 finally
						 {
							// The context is released through FreeObject, and the renderer's
							// context is released after it, so the renderer keeps no reference to
							// the freed context.
							System.Object obj = context;
							LorlaRel.RTL.__Global.FreeObject( ref obj );
							context = (DRAROVEL_RendererContext)obj ;
							fRenderer.ReleaseContext();
						 }
					}
				}
				finally
				{
					canvasWidthOverride = 0 ;
					canvasHeightOverride  = 0 ;
					VisibleExtent = vise ;
					RestrictedDrag = rd ;
				}


			} finally {
				Unlock(false);
			}
		}

		/// <summary>
		/// Blinks the control _times times. Each cycle hides the cursor and repaints, then restores
		/// the cursor, repaints and sleeps _delay milliseconds, so the call blocks the UI thread
		/// for about _times*_delay ms. The original cursor is restored even on exceptions.
		/// </summary>
		public void ControlFlash(int _times, int _delay)
		{
			Invoke( (MethodInvoker)
				delegate {

					Cursor   cursor ;

					cursor = Cursor.Current ;
					try {
						for ( int k = 0 ; k<_times ; k++ ) {
							Cursor.Current = null ;
							Invalidate() ;
							Update() ;
							System.Threading.Thread.Sleep(0) ;

							Cursor.Current = cursor ;
							Invalidate() ;
							Update() ;
							System.Threading.Thread.Sleep(_delay) ;
						}
					}
					finally
					{
						Cursor.Current = cursor ;
					}
				}
			 ) ;
		}

		public void ControlHourglassHide()
		{
			// Hourglass and message-pump calls are silently ignored off the UI thread rather than
			// marshalled, because touching Cursor or DoEvents there would be invalid.
			if ( InvokeRequired ) return ;

			// Restores the cursor that ControlHourglassShow saved, so Show must be called before
			// Hide.
			this.Cursor = UTP1;
		}

		public bool ControlHourglassShake()
		{
			bool result = false ;
			if ( InvokeRequired ) return result ;

			// DoEvents lets the wait cursor appear during long work. It also processes pending
			// input, so reentrant calls are possible here. The method always returns false.
			this.Cursor = Cursors.WaitCursor ;
			global::System.Windows.Forms.Application.DoEvents();

			return result ;
		}

		public void ControlHourglassShow()
		{
			if ( InvokeRequired ) return ;

			UTP1 = this.Cursor ;
		}

		public void ControlProcessMessages()
		{
			if ( InvokeRequired ) return ;

			System.Windows.Forms.Application.DoEvents() ;	// FB#45
		}

		public void ControlRaiseEditorChangeEvent(object _sender)
		{
			if ( FOnEditorChange != null ) FOnEditorChange( _sender, new global::System.EventArgs() ) ;
		}

		public object ControlRenderer()
		{
			return fRenderer;
		}

		public void ControlRepaint()
		{
			// In 2D, Refresh is marshalled with Invoke, so the call blocks until the UI thread
			// repaints. Calling it from a background thread while the UI thread waits on that
			// thread would deadlock.
			if ( View3D )
			  Viewer3D.ControlRepaint() ;
			else
		    Invoke( (MethodInvoker)
					delegate {
                      this.Refresh() ;
					}
			) ;
		}

		public void ControlSet3DMode(DRAROVEL_Viewer3DMode _mode)
		{
			fset_View3DMode( _mode );
		}

		/// <summary>
		/// Returns the average of horizontal and vertical DPI, rounded. For example, DpiX 96 and
		/// DpiY 120 give 108.
		/// </summary>
		public int ControlSystemPPI()
		{
		   Graphics gr = this.CreateGraphics() ;
		   int ppi = (int)LorlaRel.RTL.__Global.RoundS((gr.DpiX + gr.DpiY)/2f);
		   gr.Dispose();
		   return ppi;
		}

		public int ControlPPI()
		{
			return PPI;
		}

		public void ControlUpdateEditor(bool _final)
		{
			if ( _final )
				ControlUpdateWholeMap() ;
			else
				ControlRepaint() ;
		}

		public void ControlUpdateProgressive()
		{
			if ( InvokeRequired ) return ;

			FRenderContextThread.DoProgressiveUpdate() ;
		}

		/// <summary>
		/// Redraws only the selection layer. It is skipped while any of the guard flags is set or a
		/// gesture is active. fTilerHelper is suspended for the duration and resumed in the outer finally,
		/// including on the early returns below.
		/// </summary>
		public void ControlUpdateSelection()
		{
			if ( zoomDragging || zoomWindowDragging ||    // FB#32
					FEditingDragging || fWndHelper.GestureActive()
										 ) return;

			if ( fTilerHelper != null )
			 fTilerHelper.Suspend( true );
			try
			{
			  if ( View3D ) {
			      Viewer3D.UpdateAllSelectedObjects();
			      return;
			  }

			  if ( FDoubleBuffered && ( windowRenderTarget is null ) )
				 return ;

			  // If the animated viewport no longer matches the visible extent, a delayed full
			  // update is scheduled instead, because the selection would be drawn for a stale
			  // extent.
			  if ( !LorlaRel.RENNORIX.__Global.GisIsSameExtent( fWndHelper.ActualExtent(), VisibleExtent ) )
			  {
				fWndHelper.UpdateDelayed() ;

				return ;
			  }

			  // paintInProgress guards against reentrancy. The same flag is used by PrintBmp, so a selection
			  // update and a bitmap print never run at once.
			  if ( paintInProgress ) return ;  // VT#38

				paintInProgress = true ;
				try {
					DRAROVEL_RendererContext context = default(DRAROVEL_RendererContext);
					// In tiled mode the selection can only be drawn when a tiled context exists.
					// Without one the update is skipped.
					if (TiledPaint)
					{
					if (tiledContext != null)
						{
					        context = tiledContext;
						}
					else
					        {
					         return;
					        }
					}
					else
					{
					       context = FRenderContextThread;
					}

					try {
					  if ( FDoubleBuffered )
						 context.AssignDrawContext( factoryWindows, null, windowRenderTarget);
					  else if ( isSrendering )
						 context.AssignDrawContext( null, null, glControl);

					  context.AssignSelection( null, true );

					  fRenderer.ReleaseContext();
					  fRenderer.CreateContext(
						 this as IGIS_ViewerParent, this.fGIS_IView as IGIS_Viewer,
						 context,
						 LorlaRel.RTL.__Global.Point( 0, 0 ),
						 Width, Height,
						 PPI, FontScale
					   );
					  try
					  {
						 fRenderer.PrepareDraw();

						 fGIS_IView.BeginPaintInternal();
						 Draw( fRenderer, DRAROVEL_DrawMode.OnlySelectedAllExceptTop );
					  }
					  finally
					  {
						 fGIS_IView.EndPaintInternal() ;
						 fRenderer.AfterDraw() ;
					  }
					} finally {
					}
					ControlRepaint();
				}
				finally
				{
					paintInProgress = false ;
				}
			}
			finally {
				if ( fTilerHelper != null )
		  			fTilerHelper.Continue();
			}
		}

		/// <summary>
		/// Returns true only when the viewer is neither painting nor busy. With _interrupt, a
		/// running paint is asked to stop first, but the result still reflects the state at the
		/// time of the check.
		/// </summary>
		public bool ControlUpdateSynchronize(bool _interrupt)
		{
			if ( InPaint && _interrupt ) Interrupt();

			return !InPaint && !IsBusy;
		}

		public void ControlUpdateTopmost()
		{
			if ( zoomDragging || zoomWindowDragging ||
					FEditingDragging || fWndHelper.GestureActive() )
		 		 return;

			if ( View3D )
				Viewer3D.UpdateTopmost() ;
			else
			{
				// A delayed update is scheduled only when both extents are non-empty, they differ,
				// and no update is already pending. Otherwise a plain repaint is enough.
				if ( !LorlaRel.RENNORIX.__Global.GisIsEmptyExtent( fWndHelper.ActualExtent() ) &&
					 !LorlaRel.RENNORIX.__Global.GisIsEmptyExtent( VisibleExtent ) &&
					 !LorlaRel.RENNORIX.__Global.GisIsSameExtent( fWndHelper.ActualExtent(), VisibleExtent) &&
					 !fWndHelper.UpdatePending()
				   )
				  fWndHelper.UpdateDelayed() ;
				else
				  ControlRepaint();
			}
		}

		public void ControlUpdateBasemap()
		{
			if ( zoomDragging || zoomWindowDragging ||
					FEditingDragging || fWndHelper.GestureActive()
				 ) return;

			if ( View3D ) {
			}
			else {
				if (TiledPaint)
		    	{
				}
				else
				{
		    		FBasemaphelper.Reset();
				}
			}
		}

		/// <summary>
		/// Reading Handle forces creation of the window handle before Invoke, because Invoke
		/// requires one.
		/// </summary>
		public void ControlUpdateWholeMap()
		{
			IntPtr hndl = Handle;

			this.Invoke( (MethodInvoker)
				delegate {
				  // Extents are compared after truncation to whole map units, so sub-unit
				  // differences count as equal and cause no update.
				  if ((LorlaRel.RTL.__Global.TruncS(fWndHelper.ActualExtent().XMin) == LorlaRel.RTL.__Global.TruncS( fGIS_IView.VisibleExtent.XMin)) &&
				  	  (LorlaRel.RTL.__Global.TruncS(fWndHelper.ActualExtent().YMax) == LorlaRel.RTL.__Global.TruncS( fGIS_IView.VisibleExtent.YMax)) &&
					  (LorlaRel.RTL.__Global.TruncS(fWndHelper.ActualExtent().XMax) == LorlaRel.RTL.__Global.TruncS( fGIS_IView.VisibleExtent.XMax)) &&
					  (LorlaRel.RTL.__Global.TruncS(fWndHelper.ActualExtent().YMin) == LorlaRel.RTL.__Global.TruncS( fGIS_IView.VisibleExtent.YMin))
				  	)
				  	return;
				// Resetting the helper's actual extent to the viewer's visible extent and cancelling
				// the animation makes the next paint use the committed extent.
				fWndHelper.Reset( fGIS_IView.VisibleExtent, fWndHelper.OriginalRect.Width, fWndHelper.OriginalRect.Height ) ;
				fWndHelper.UpdateCancel() ;
			}
			) ;

		}

		public System.Object GetViewer()
		{
			return fGIS_IView ;
		}

		/// <summary>
		/// Swaps in a new engine and returns the previous one. The new viewer is reparented to this
		/// control. A value that is not a DRAROVEL_Viewer leaves fGIS_IView null, and the ReParent call then
		/// throws.
		/// </summary>
		public System.Object SetViewer(System.Object _viewer)
		{
			Object res = fGIS_IView ;
			fGIS_IView = ( _viewer as DRAROVEL_Viewer ) ;
			fGIS_IView.ReParent( this as IGIS_ViewerParent ) ;
			return res ;
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.PrintBmp(ref DRAROVEL_Bitmap)"/>
		public void PrintBmp ( ref DRAROVEL_Bitmap _bmp )
		{
			PrintBmp(ref _bmp, false);
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.PrintBmp(ref DRAROVEL_Bitmap, bool)"/>
		public void PrintBmp ( ref DRAROVEL_Bitmap _bmp, bool _full )
		{
			// Returns without drawing when a selection update or another print is in progress. In
			// that case _bmp is left untouched and may still be null.
			if ( paintInProgress )
			  return ;

			paintInProgress = true ;
			try {
				DRAROVEL_Bitmap bitmap;
				if (_bmp != null)
				 bitmap = _bmp;
				else
				 bitmap = new DRAROVEL_Bitmap(Width, Height);

				double scale = 0.0 ;
				FullRepaint( bitmap.NativeBitmap as System.Drawing.Bitmap , VisibleExtent, ref scale, _full ) ;
				if (_bmp == null) _bmp = bitmap;
			} finally {
				paintInProgress = false ;
			}
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.PrintBmp(ref System.Drawing.Bitmap)"/>
		[global::System.Obsolete]
		public virtual void PrintBmp ( ref global::System.Drawing.Bitmap _bmp )
		{
			PrintBmp(ref _bmp, false);
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.PrintBmp(ref System.Drawing.Bitmap)"/>
		[global::System.Obsolete]
		public virtual void PrintBmp ( ref global::System.Drawing.Bitmap _bmp, bool _full )
		{
			System.Drawing.Bitmap bitmap;
			if (_bmp != null)
			 bitmap = _bmp;
			else
			 bitmap = new System.Drawing.Bitmap(Width, Height);

			double scale = 0.0 ;
			PrintBmp(ref bitmap, new System.Drawing.Rectangle(0,0,bitmap.Width,bitmap.Height), VisibleExtent, ref scale, _full ) ;
			if (_bmp == null) _bmp = bitmap;
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.PrintBmp(ref System.Drawing.Bitmap, System.Drawing.Rectangle, DRAROVEL_Extent, ref double)"/>
		[global::System.Obsolete]
		public virtual void PrintBmp ( ref global::System.Drawing.Bitmap _bmp, System.Drawing.Rectangle _rect,
									   DRAROVEL_Extent _extent, ref double _scale
									 )
		{
			PrintBmp(ref _bmp, _rect, _extent, ref _scale, false);
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.PrintBmp(ref System.Drawing.Bitmap, System.Drawing.Rectangle, DRAROVEL_Extent, ref double, bool)"/>
		[global::System.Obsolete]
		public virtual void PrintBmp ( ref global::System.Drawing.Bitmap _bmp, System.Drawing.Rectangle _rect,
									   DRAROVEL_Extent _extent, ref double _scale, bool _full
									 )
		{
			if ( paintInProgress )
			  return ;

			paintInProgress = true ;
			try {

				System.Drawing.Bitmap bitmap;
				if (_bmp != null)
				 bitmap = _bmp;
				else
				 bitmap = new System.Drawing.Bitmap(Width, Height);

				 FullRepaint( bitmap , _extent, ref _scale, _full ) ;
				 if (_bmp == null) _bmp = bitmap;
			} finally {
				paintInProgress = false ;
			}

		}

		/// <inheritdoc cref="DRAROVEL_Viewer.Print()"/>
		public void Print()
		{
			System.Drawing.Printing.PrintDocument printer;
			printer = new PrintDocument();
			try {
				Print( printer );
			} finally {
				Object obj = printer;
				LorlaRel.RTL.__Global.FreeObject( ref obj );
				printer = (System.Drawing.Printing.PrintDocument)obj ;
			}
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.Print(IGIS_Printer)"/>
		public void Print( IGIS_Printer _printer )
		{
			// Printing is skipped during a paint. A printer that is neither null nor a
			// DRAROVEL_Printer is ignored silently. A null printer is passed on to the print manager
			// as is.
			if ( InPaint ) return ;

			DRAROVEL_PrintManager  manager;
			DRAROVEL_Printer       prn;

			if ( _printer is null )
			 prn = null;
			else
			{
			 if ( !( _printer is DRAROVEL_Printer ) )
			   return;
			 else
			   prn = (DRAROVEL_Printer)_printer;
			}

			manager = new DRAROVEL_PrintManager();
			applyPrintSettings( manager );
			try {
				manager.Print(this.fGIS_IView as IGIS_Viewer, prn);
			} finally {
				Object obj = manager;
				LorlaRel.RTL.__Global.FreeObject( ref obj );
				manager = (DRAROVEL_PrintManager)obj ;
			}
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.Print(System.Drawing.Printing.PrintDocument)"/>
		public void Print(System.Drawing.Printing.PrintDocument _printer)
		{
			DRAROVEL_Printer prn = new DRAROVEL_Printer( _printer );
			try {
			   Print( prn as IGIS_Printer );
			} finally {
				Object obj = prn;
				LorlaRel.RTL.__Global.FreeObject( ref obj );
				prn = (DRAROVEL_Printer) obj;
			}
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.ZoomBy"/>
		public void ZoomBy( Double _zm, Int32 _x, Int32 _y )
		{
			if (View3D)
				Viewer3D.ZoomBy( _zm, _x, _y );
			else {
				// The pending animation is cancelled before zooming, so the zoom starts from the
				// current viewport rather than from an unfinished target.
				fWndHelper.UpdateCancel() ;
				fWndHelper.DoZoom( _x,  _y, _zm, true, true ) ;
				fWndHelper.UpdateDelayed() ;
			}
		}

		/// <inheritdoc cref="DRAROVEL_Viewer.GetCacheBitmap"/>
		public System.Drawing.Bitmap GetCacheBitmap()
		{
			System.Drawing.Bitmap res = null ;
			if ( lastDrawnBitmap != null )
			{
				// Returns a premultiplied 32-bit copy of the cache, composited over the map color,
				// or null when there is no cache. The caller owns the returned bitmap.
				res = new System.Drawing.Bitmap( lastDrawnBitmap.Width,
									   lastDrawnBitmap.Height ,
									   System.Drawing.Imaging.PixelFormat.Format32bppPArgb
									 ) ;
				Graphics canvas ;
				canvas = Graphics.FromImage( res ) ;
				try {
				  canvas.Clear(LorlaRel.RTL.__Global.WinFormsColor(fGIS_IView.Color)) ;

				  DRAROVEL_Bitmap tmp;
				  tmp = new DRAROVEL_Bitmap( lastDrawnBitmap ) ;
				  try
				  {
                     LorlaRel.RTL.__Global.DrawRendererTransparentBitmap(canvas, tmp.NativeBitmap as System.Drawing.Bitmap, 100);
				  } finally {
					Object obj = tmp;
					LorlaRel.RTL.__Global.FreeObject( ref obj );
					tmp = (DRAROVEL_Bitmap)obj ;
				  }

				} finally {
				  canvas.Dispose();
				}

			}

			return res ;
		}

	    /// <inheritdoc cref="DRAROVEL_Viewer.PrintClipboard"/>
        public void PrintClipboard()
        {
        	PrintClipboard(false) ;
        }

		/// <inheritdoc cref="DRAROVEL_Viewer.PrintClipboard(bool)"/>
         public void PrintClipboard( bool _full )
		 {
			DRAROVEL_Bitmap bmp = null ;
			try {
				// A null bmp makes PrintBmp allocate a control-sized bitmap. That bitmap is freed
				// after being copied to the clipboard. bmp stays null if PrintBmp was skipped
				// because of reentrancy.
				PrintBmp( ref bmp, _full ) ;
				if ( bmp != null )
				  System.Windows.Forms.Clipboard.SetImage( bmp.NativeBitmap as System.Drawing.Bitmap ) ;
			} finally {
				Object obj = bmp;
				LorlaRel.RTL.__Global.FreeObject( ref obj );
				bmp = (DRAROVEL_Bitmap)obj ;
			}
		 }

		#endregion // IGIS_ViewerParent
	}
}

namespace LorlaRel.RENNORIX.WinForms
{
	#pragma warning disable 1591
	public partial class DRAROVEL_ViewerWnd
	{
		#region Public methods

		/// <summary>
		/// Current coordinate system.
		/// </summary>

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public DRAROVEL_CSCoordinateSystem CS
		{
			get { return fget_CS() ; }
			set { fset_CS( value ) ; }
		}

		/// <summary>
		/// Object DRAROVEL_Extent — extent of all visible shapes in all layers.
		/// <para>If no layers present, then returned value will point at DRAROVEL_Utils.GisWholeWorld.</para>
		/// </summary>
		[Browsable( false )]
		public DRAROVEL_Extent Extent
		{
			get { return fget_Extent() ; }
		}

		/// <summary>
		/// Current the center of the windows .
		/// </summary>
		[Browsable( false )]
		public DRAROVEL_Point Center
		{
			get { return fget_Center() ; }
			set { fset_Center( value ) ; }
		}

		/// <summary>
		/// Extended extent if rotated.
		/// </summary>
		[Browsable( false )]
		public DRAROVEL_Extent BigExtent
		{
			get { return fget_BigExtent() ; }
		}

		/// <summary>
		/// Point in the center of map (readable and settable property).
		/// </summary>
		[Browsable( false )]
		public DRAROVEL_Point CenterPtg
		{
			get { return fget_CenterPtg() ; }
			set { fset_CenterPtg( value ) ; }
		}

		/// <summary>
		/// Copyright information with formatting chars.
		/// </summary>
		[Browsable( false )]
		public string Copyright
		{
			get { return fget_Copyright() ; }
			set { } // designers write back the text they read; the kernel's own text stands
		}

		/// <summary>
		/// File copyright information (without formatting chars).
		/// </summary>
		[Browsable( false )]
		public string FileCopyrights
		{
			get { return fget_FileCopyrights() ; }
		}

		/// <summary>
		/// How many layers are busy (locked).
		/// </summary>
		[Browsable( false )]
		public int BusyLevel
		{
			get { return fget_BusyLevel() ; }
		}

		/// <summary>
		/// Name of the first busy layer (read-only).
		/// </summary>
		[Browsable( false )]
		public string BusyText
		{
			get { return fget_BusyText() ; }
		}

		/// <summary>
		/// Current editor instance.
		/// </summary>
		[Browsable( false )]
		public IGIS_Editor Editor
		{
			get { return fget_Editor() ; }
			set { fset_Editor( value ) ; }
		}

		/// <summary>
		/// Internal use only.
		/// </summary>
		[Browsable( false )]
		public TStringList CustomData
		{
			get { return fget_CustomData() ; }
		}

		/// <summary>
		/// Control color.
		/// </summary>
		public DRAROVEL_Color Color
		{
			get { return fget_Color() ;  }
			set { fset_Color( value ) ;  }
		} // Color

		#endregion

	}
	#pragma warning restore 1591
}
