/*
 * Hosts a legend model (DRAROVEL_Legend) in a Windows Forms panel and acts as the parent that the
 * model calls back into. The constructor builds the model and wires its events to this control's
 * dispatchers, then creates the renderer, the gesture helper and the update timer. Public methods
 * such as Expand, Collapse and GetNodeAt forward straight to the model, while DrawBmp, PrintBmp
 * and PrintClipboard render through a DRAROVEL_PrintLegend onto a temporary or given bitmap. Each
 * IGIS_LegendParent member is an explicit interface method that forwards to a protected internal
 * one, so the model reaches the control size, the Win32 scroll bars, repainting and renderer
 * drawing through them. The drag members keep a temporary off-screen canvas that drawing calls use
 * until it is copied to the screen.
 */
using System;

namespace LorlaRel.RENNORIX.WinForms {

	public partial class DRAROVEL_ControlLegend
	{

		#region constructor

			/// <summary>
			///   Create an instance.
			/// </summary>
			public DRAROVEL_ControlLegend()
			{
				// Cleared here before initializeComponent assigns the container that Dispose later
				// releases when disposing.
				components = null ;
				LorlaRel.RENNORIX.__Global.VerifyLicense( this ) ;
				inPaintLoop = 0 ;
				initializeComponent() ;

				BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle ;
				// The panel's own double buffering is off; OnPaint composes each frame in the
				// bitmap field and draws it with a single call.
				this.DoubleBuffered = false ;
				this.Name = LorlaRel.RENNORIX.__Global.GetClassName( this ) ;

				// The viewer factory is global: the first legend created installs the Windows
				// Forms factory, and later instances keep whichever factory is already set.
				if ( LorlaRel.RENNORIX.__Global.LegendViewerFactory == null )
					LorlaRel.RENNORIX.__Global.LegendViewerFactory = new DRAROVEL_LegendViewerFactoryWinForms() ;

				// The model must exist before the Options assignment and every later step that
				// reads legend. It is given this control as its IGIS_LegendParent, so its layout
				// and drawing come back through the interface members further down.
				legend = new DRAROVEL_Legend( this as IGIS_LegendParent ) ;
				// Base sizes for the expand marker, the check box and the indent added per tree
				// level.
				legend.ExpandRectSize   = 9 ;
				legend.CheckBoxRectSize = 12 ;
				legend.LevelIndent      = 12 ;
				// Model events go to the doXxx dispatchers, which offer each event to a hosting
				// WPF legend first and then to this control's own subscribers.
				legend.LayerParamsChangeEvent += new DRAROVEL_LayerEvent( doLayerParamsChange ) ;
				legend.LayerActiveChangeEvent += new DRAROVEL_LayerEvent( doLayerActiveChange ) ;
				legend.LayerSelectEvent       += new DRAROVEL_LayerEvent( doLayerSelect ) ;
				legend.GroupActiveChangeEvent += new DRAROVEL_HierarchyGroupEvent( doGroupActiveChange ) ;
				legend.GroupSelectEvent       += new DRAROVEL_HierarchyGroupEvent( doGroupSelect ) ;
				legend.OrderChangeEvent       += new System.EventHandler( doOrderChange ) ;
				legend.InternalName = this.Name ;

				// Assigning through the Options property runs fset_Options, so the opt* flag
				// fields start in step with the model's defaults; showLayerDialog reads
				// optExtendedVisibility.
				Options = legend.Options ;

				// Must be created before adjustPPI below, which returns at once while renderer is
				// null.
				renderer = new DRAROVEL_LegendRendererWinForms( this ) ;

				// The backing field starts false, so this assignment passes the setter's change
				// check and sets RightToLeft from the current translation; lastRightToLeft then
				// records the result.
				RightToLeftFromTranslation = true ;
				lastRightToLeft = RightToLeft ;
				prevMaxHScroll = 0 ;
				updating = false ;

				// Default size is 120 by 100 pixels; adjustPPI then reads the device resolution
				// through a Graphics created from the control.
				this.Size = new System.Drawing.Size( 120, 100 ) ;
				adjustPPI() ;

				layerParamsChangeEvent = null ;
				layerActiveChangeEvent = null ;
				layerSelectEvent       = null ;
				groupActiveChangeEvent = null ;
				groupSelectEvent       = null ;
				orderChangeEvent       = null ;
				openDialogEvent        = null ;
				tapSimpleEvent         = null ;
				tapDoubleEvent         = null ;
				tapLongEvent           = null ;
				hostedBy               = null ;
				bitmap                 = null ;

				// Mouse and touch input are fed to this helper, which calls doGestureTap when it
				// recognizes a tap; doGestureTap turns that into OnTapSingle, OnTapDouble or
				// OnTapLong.
				gestureHelper = new DRAROVEL_GestureHelper( this, new DRAROVEL_GestureHelperSimpleEvent( doGestureTap ) ) ;

				// One-second debounce for viewer refreshes: ControlFullUpdate(true) restarts the
				// timer, and doUpdateTick invalidates the whole map once and stops it. Three
				// changes 300 ms apart therefore give one map refresh about a second after the
				// last one.
				updateTimer = new System.Windows.Forms.Timer() ;
				updateTimer.Interval = 1000 ;
				updateTimer.Tick += new System.EventHandler( doUpdateTick ) ;
				updateTimer.Enabled = false ;

				// Called directly because reading Handle inside doHandleCreated creates the handle
				// if it does not exist yet, so the window is registered for touch now; the
				// subscriptions below cover later re-creation and destruction of the handle.
				doHandleCreated( this, new System.EventArgs() ) ;
				this.HandleCreated   += new System.EventHandler( doHandleCreated ) ;
				this.HandleDestroyed += new System.EventHandler( doHandleDestroyed ) ;

				disposed = false ;
			}

			/// <summary>
			/// Only creates the component container that Dispose releases.
			/// </summary>
			internal void initializeComponent()
			{
				components = new System.ComponentModel.Container() ;
			}

		#endregion constructor

		#region public methods

			/// <summary>
			///   Repaint the control.
			/// </summary>
			public void Repaint()
			{
				// Re-reads the device PPI and brings the model's renderer in line with the
				// viewer's before Refresh, which invalidates and paints synchronously through
				// OnPaint.
				adjustPPI() ;
				prepareRenderer() ;
				this.Refresh() ;
			}

			/// <summary>
			///   Check if a layer node is expanded.
			/// </summary>
			public bool IsExpanded( DRAROVEL_Layer _layer )
			{
				bool result = legend.IsExpanded( _layer ) ;
				return result ;
			}

			/// <summary>
			///   Check if a group node is expanded.
			/// </summary>
			public bool IsExpanded( IGIS_HierarchyGroup _group )
			{
				bool result = legend.IsExpanded( _group ) ;
				return result ;
			}

			/// <summary>
			///   Expand a layer node.
			/// </summary>
			public void Expand( DRAROVEL_Layer _layer )
			{
				legend.Expand( _layer ) ;
			}

			/// <summary>
			///   Expand a group node.
			/// </summary>
			public void Expand( IGIS_HierarchyGroup _group )
			{
				legend.Expand( _group ) ;
			}

			/// <summary>
			///   Expand a group node, optionally deep and with layers.
			/// </summary>
			public void Expand( IGIS_HierarchyGroup _group, bool _deep, bool _layers )
			{
				legend.Expand( _group, _deep, _layers ) ;
			}

			/// <summary>
			///   Collapse a layer node.
			/// </summary>
			public void Collapse( DRAROVEL_Layer _layer )
			{
				legend.Collapse( _layer ) ;
			}

			/// <summary>
			///   Collapse a group node.
			/// </summary>
			public void Collapse( IGIS_HierarchyGroup _group )
			{
				legend.Collapse( _group ) ;
			}

			/// <summary>
			///   Collapse a group node, optionally deep and with layers.
			/// </summary>
			public void Collapse( IGIS_HierarchyGroup _group, bool _deep, bool _layers )
			{
				legend.Collapse( _group, _deep, _layers ) ;
			}

			/// <summary>
			///   Get the node at a given position.
			/// </summary>
			public DRAROVEL_TreeNode GetNodeAt( int _x, int _y )
			{
				DRAROVEL_TreeNode result = legend.GetNodeAt( _x, _y ) ;
				return result ;
			}

			/// <summary>
			///   Invalidate legend items.
			/// </summary>
			public void InvalidateItems()
			{
				legend.InvalidateItems() ;
			}

			/// <summary>
			///   Draw the legend onto a bitmap.
			/// </summary>
			public System.Drawing.Bitmap DrawBmp( System.Drawing.Bitmap _bitmap, double _scale, int _ppi )
			{
				System.Drawing.Rectangle rct ;
				DRAROVEL_Bitmap bmp ;
				DRAROVEL_PrintLegend prn ;
				System.Drawing.Graphics cnv ;
				System.Drawing.Bitmap result = _bitmap ;
				object obj ;

				// The output size comes from the caller's bitmap when one is given and from the
				// client area otherwise; for a 300 by 200 target, the temporary bitmap is also 300
				// by 200.
				if ( result != null )
					rct = LorlaRel.RTL.__Global.Rect( 0, 0, result.Width, result.Height ) ;
				else
					rct = LorlaRel.RTL.__Global.Rect( 0, 0, ClientRectangle.Width, ClientRectangle.Height ) ;

				bmp = new DRAROVEL_Bitmap( rct.Width, rct.Height, true ) ;
				try
				{
					// The print helper is freed in its own finally, so it is released even if Draw
					// throws, and before the image is copied out.
					prn = new DRAROVEL_PrintLegend( this, bmp ) ;
					try
					{
						prn.Draw( _scale, _ppi ) ;
					}
					finally
					{
						obj = prn ;
						LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
					}

					// With no target, a new System.Drawing.Bitmap is built from the native image,
					// so the caller gets a bitmap that outlives the temporary one freed below;
					// with a target, the image is drawn into it over the full rectangle.
					if ( result == null )
						result = new System.Drawing.Bitmap( bmp.NativeBitmap as System.Drawing.Bitmap ) ;
					else
					{
						cnv = System.Drawing.Graphics.FromImage( result ) ;
						try
						{
							cnv.DrawImage( bmp.NativeBitmap as System.Drawing.Bitmap, rct ) ;
						}
						finally
						{
							cnv.Dispose() ;
						}
					}
				}
				finally
				{
					// The temporary bitmap is always freed, so the caller owns only the returned
					// bitmap, which is its own when one was passed in.
					obj = bmp ;
					LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				}

				return result ;
			}

			/// <summary>
			///   Print the legend onto a bitmap.
			/// </summary>
			public void PrintBmp( DRAROVEL_Bitmap _bitmap )
			{
				// Draws onto the caller's bitmap with Draw's default scale and resolution; the
				// caller keeps ownership of the bitmap.
				DRAROVEL_PrintLegend prn = new DRAROVEL_PrintLegend( this, _bitmap ) ;
				try
				{
					prn.Draw() ;
				}
				finally
				{
					object obj = prn ;
					LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				}
			}

			/// <summary>
			///   Create a hidden copy of the control.
			/// </summary>
			public IGIS_PrintableControl CreateCopy()
			{
				// The copy is added to the parent's controls, so Parent must be set. It stays
				// hidden and takes this control's viewer, layout settings and renderer colors.
				DRAROVEL_ControlLegend copy = new DRAROVEL_ControlLegend() ;
				IGIS_PrintableControl result = copy ;

				Parent.Controls.Add( copy ) ;
				copy.InternalName  = Name ;
				copy.Visible       = false ;
				copy.GIS_Viewer    = GIS_Viewer ;
				copy.CompactView   = CompactView ;
				copy.DrawIconStyle = DrawIconStyle ;
				copy.ReverseOrder  = ReverseOrder ;
				// A separate Font instance is built from the renderer's font, so the copy does not
				// share this control's Font object.
				copy.Font          = new System.Drawing.Font( renderer.GetFont(), renderer.GetFont().Style ) ;
				copy.ForeColor     = renderer.GetForeColor() ;

				return result ;
			}

			/// <summary>
			///   Free a copy created by CreateCopy.
			/// </summary>
			public void FreeCopy( IGIS_PrintableControl _control )
			{
				// Anything that is not a DRAROVEL_ControlLegend becomes null here, so FreeObject is
				// handed null.
				object obj = _control as DRAROVEL_ControlLegend ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			}

			/// <summary>
			///   Print the legend onto a PDF canvas within the given rectangle.
			///   The PDF renderer is lost from this build: the call raises.
			/// </summary>
			public void PrintPdf( object _pdf, System.Drawing.Rectangle _rect )
			{
				throw new EGIS_Exception( "lost routine DRAROVEL_ControlLegend.PrintPdf (the PDF renderer is lost)", "", 0 ) ;
			}

			/// <summary>
			///   Hierarchy groups shown by the legend. Nothing in this build holds them (the legend
			///   keeps one group, GIS_Group): the property is lost and raises.
			/// </summary>
			public LorlaRel.RTL.TList<IGIS_HierarchyGroup> GIS_Groups
			{
				get { throw new EGIS_Exception( "lost property DRAROVEL_ControlLegend.GIS_Groups", "", 0 ) ; }
				set { throw new EGIS_Exception( "lost property DRAROVEL_ControlLegend.GIS_Groups", "", 0 ) ; }
			}

			/// <summary>
			///   Print the legend to the clipboard.
			/// </summary>
			public void PrintClipboard()
			{
				// The bitmap uses the control's outer Width and Height, not the client area that
				// DrawBmp uses; both the print helper and the bitmap are freed after the clipboard
				// call.
				DRAROVEL_Bitmap bmp = new DRAROVEL_Bitmap( Width, Height ) ;
				DRAROVEL_PrintLegend prn = new DRAROVEL_PrintLegend( this, bmp ) ;
				try
				{
					prn.Draw() ;
					System.Windows.Forms.Clipboard.SetImage( bmp.NativeBitmap as System.Drawing.Bitmap ) ;
				}
				finally
				{
					object obj = prn ;
					LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
					obj = bmp ;
					LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				}
			}

		#endregion public methods

		#region IGIS_LegendParent

			/// <summary>
			/// ControlWidth and ControlHeight report the outer size including the border, while the
			/// client variants below report only the inner client area.
			/// </summary>
			protected internal int ControlWidth()
			{
				int result = Width ;
				return result ;
			}
			int IGIS_LegendParent.ControlWidth()
			{
				return ControlWidth() ;
			}

			protected internal int ControlHeight()
			{
				int result = Height ;
				return result ;
			}
			int IGIS_LegendParent.ControlHeight()
			{
				return ControlHeight() ;
			}

			protected internal int ControlClientWidth()
			{
				int result = ClientRectangle.Width ;
				return result ;
			}
			int IGIS_LegendParent.ControlClientWidth()
			{
				return ControlClientWidth() ;
			}

			protected internal int ControlClientHeight()
			{
				int result = ClientRectangle.Height ;
				return result ;
			}
			int IGIS_LegendParent.ControlClientHeight()
			{
				return ControlClientHeight() ;
			}

			/// <summary>
			/// Virtual, so a subclass can replace how the model's scroll-position requests reach
			/// the window.
			/// </summary>
			protected internal virtual int ControlGetVScrollPosition()
			{
				// SB_VERT
				int result = LorlaRel.RTL.__Global.GetScrollPos( this.Handle, 1 ) ;
				return result ;
			}
			int IGIS_LegendParent.ControlGetVScrollPosition()
			{
				return ControlGetVScrollPosition() ;
			}

			protected internal virtual void ControlSetVScrollPosition( int _position )
			{
				// SB_VERT
				LorlaRel.RTL.__Global.SetScrollPos( this.Handle, 1, _position, true ) ;
			}
			void IGIS_LegendParent.ControlSetVScrollPosition( int _position )
			{
				ControlSetVScrollPosition( _position ) ;
			}

			protected internal virtual int ControlGetHScrollPosition()
			{
				// SB_HORZ
				int result = LorlaRel.RTL.__Global.GetScrollPos( this.Handle, 0 ) ;
				return result ;
			}
			int IGIS_LegendParent.ControlGetHScrollPosition()
			{
				return ControlGetHScrollPosition() ;
			}

			protected internal virtual void ControlSetHScrollPosition( int _position )
			{
				// SB_HORZ
				LorlaRel.RTL.__Global.SetScrollPos( this.Handle, 0, _position, true ) ;
			}
			void IGIS_LegendParent.ControlSetHScrollPosition( int _position )
			{
				ControlSetHScrollPosition( _position ) ;
			}

			/// <summary>
			/// With a positive maximum, the range is set without a redraw and the position call
			/// then redraws, giving one repaint of the bar. With a maximum of 0 or less only the
			/// range is set, and Win32 hides a scroll bar whose minimum equals its maximum, as with
			/// 0 and 0.
			/// </summary>
			protected internal virtual void ControlSetVScroll( int _minPosition, int _maxPosition, int _position )
			{
				// SB_VERT
				if ( _maxPosition > 0 )
				{
					LorlaRel.RTL.__Global.SetScrollRange( this.Handle, 1, _minPosition, _maxPosition, false ) ;
					LorlaRel.RTL.__Global.SetScrollPos( this.Handle, 1, _position, true ) ;
				}
				else
					LorlaRel.RTL.__Global.SetScrollRange( this.Handle, 1, _minPosition, _maxPosition, true ) ;
			}
			void IGIS_LegendParent.ControlSetVScroll( int _minPosition, int _maxPosition, int _position )
			{
				ControlSetVScroll( _minPosition, _maxPosition, _position ) ;
			}

			/// <summary>
			/// Follows the same rule as the vertical bar, applied to the horizontal one.
			/// </summary>
			protected internal virtual void ControlSetHScroll( int _minPosition, int _maxPosition, int _position )
			{
				// SB_HORZ
				if ( _maxPosition > 0 )
				{
					LorlaRel.RTL.__Global.SetScrollRange( this.Handle, 0, _minPosition, _maxPosition, false ) ;
					LorlaRel.RTL.__Global.SetScrollPos( this.Handle, 0, _position, true ) ;
				}
				else
					LorlaRel.RTL.__Global.SetScrollRange( this.Handle, 0, _minPosition, _maxPosition, true ) ;
			}
			void IGIS_LegendParent.ControlSetHScroll( int _minPosition, int _maxPosition, int _position )
			{
				ControlSetHScroll( _minPosition, _maxPosition, _position ) ;
			}

			/// <summary>
			/// While repainting is true, OnPaint is inside legend.DrawNodes, and a synchronous
			/// Repaint would re-enter painting on the bitmap being drawn; Invalidate only queues a
			/// later paint.
			/// </summary>
			protected internal void ControlRepaint()
			{
				if ( repainting )
					Invalidate() ;
				else
					Repaint() ;
			}
			void IGIS_LegendParent.ControlRepaint()
			{
				ControlRepaint() ;
			}

			protected internal bool ControlIsDesignMode()
			{
				bool result = DesignMode ;
				return result ;
			}
			bool IGIS_LegendParent.ControlIsDesignMode()
			{
				return ControlIsDesignMode() ;
			}

			protected internal bool ControlRightToLeft()
			{
				// Reads the redeclared RightToLeft property; only an explicit Yes counts, so
				// Inherit gives false.
				bool result = RightToLeft == System.Windows.Forms.RightToLeft.Yes ;
				return result ;
			}
			bool IGIS_LegendParent.ControlRightToLeft()
			{
				return ControlRightToLeft() ;
			}

			protected internal void ControlSubscribedUpdate()
			{
				// Invoke runs doUpdate on the UI thread and waits for it to finish; Invoke needs a
				// window handle, so without one the update is dropped.
				if ( IsHandleCreated )
					Invoke( new System.Windows.Forms.MethodInvoker( doUpdate ) ) ;
			}
			void IGIS_LegendParent.ControlSubscribedUpdate()
			{
				ControlSubscribedUpdate() ;
			}

			protected internal void ControlUpdate()
			{
				doUpdate() ;
			}
			void IGIS_LegendParent.ControlUpdate()
			{
				ControlUpdate() ;
			}

			protected internal void ControlFullUpdate( bool _updvwr )
			{
				// Paints immediately through a Graphics from CreateGraphics instead of waiting for
				// WM_PAINT, after the model fixes its data.
				legend.FixDataConsistency() ;
				using ( System.Drawing.Graphics cnv = CreateGraphics() )
					OnPaint( new System.Windows.Forms.PaintEventArgs( cnv, ClientRectangle ) ) ;

				if ( !_updvwr )
					return ;

				// Turning the timer off and on restarts its interval, so each call pushes the map
				// refresh back by another full second.
				updateTimer.Enabled = false ;
				updateTimer.Enabled = true ;
			}
			void IGIS_LegendParent.ControlFullUpdate( bool _updvwr )
			{
				ControlFullUpdate( _updvwr ) ;
			}

			protected internal void ControlDrawNode( object _node )
			{
				// With no bitmap passed, drawNode draws into the cached frame with opaque icons.
				drawNode( _node as DRAROVEL_TreeNode, null ) ;
			}
			void IGIS_LegendParent.ControlDrawNode( object _node )
			{
				ControlDrawNode( _node ) ;
			}

			protected internal void ControlDragDrawBar( object _node, int _top )
			{
				// Draws a thin red line just above _top, across the width of the drop rectangle.
				// While a temporary drag canvas exists, it draws there and leaves the canvas open;
				// otherwise it uses a screen Graphics and disposes it.
				System.Drawing.Rectangle rct = legend.GetDragBarRect( _node as DRAROVEL_TreeNode, _top ) ;
				System.Drawing.Graphics cnv ;

				if ( dragCnv != null )
					cnv = dragCnv ;
				else
					cnv = CreateGraphics() ;

				try
				{
					cnv.DrawRectangle( new System.Drawing.Pen( System.Drawing.Color.Red, 1f ), rct.Left, rct.Top - 1, rct.Width, 1 ) ;
				}
				finally
				{
					if ( dragCnv == null )
						cnv.Dispose() ;
				}
			}
			void IGIS_LegendParent.ControlDragDrawBar( object _node, int _top )
			{
				ControlDragDrawBar( _node, _top ) ;
			}

			protected internal void ControlDragPrepareNode( object _node )
			{
				DRAROVEL_TreeNode node = _node as DRAROVEL_TreeNode ;
				System.Drawing.Rectangle rct = legend.GetNodeRect( node, true ) ;

				// The node image is clipped to the control height; for a 40-pixel node in a
				// 30-pixel control, the bitmap is 30 high.
				if ( rct.Height > Height )
					rct.Height = Height ;

				dragNodeBitmap = new System.Drawing.Bitmap( rct.Width, rct.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb ) ;
				// The resolution is forced only when the model runs at 96 PPI and the new bitmap
				// reports a different value; the node is then drawn with transparent icons.
				if ( ( legend.PPI == 96 )
				&& ( ( dragNodeBitmap.HorizontalResolution != legend.PPI )
				  || ( dragNodeBitmap.VerticalResolution != legend.PPI )
				   )
				)
					dragNodeBitmap.SetResolution( legend.PPI, legend.PPI ) ;

				drawNode( node, dragNodeBitmap ) ;
			}
			void IGIS_LegendParent.ControlDragPrepareNode( object _node )
			{
				ControlDragPrepareNode( _node ) ;
			}

			protected internal void ControlDragDrawNode( int _left, int _top, float _transparency )
			{
				// Blends the image made by ControlDragPrepareNode, so that method must run first;
				// _transparency scales the alpha.
				DragDrawContext ctx = new DragDrawContext() ;
				ctx._transparency = _transparency ;

				if ( dragCnv != null )
					ctx.cnv = dragCnv ;
				else
					ctx.cnv = CreateGraphics() ;

				try
				{
					drawTransparentBitmap( ref ctx, dragNodeBitmap, _left, _top ) ;
				}
				finally
				{
					if ( dragCnv == null )
						ctx.cnv.Dispose() ;
				}
			}
			void IGIS_LegendParent.ControlDragDrawNode( int _left, int _top, float _transparency )
			{
				ControlDragDrawNode( _left, _top, _transparency ) ;
			}

			protected internal void ControlDragFreeNode()
			{
				// FreeObject takes the reference by ref, and the field is written back with
				// whatever it leaves there; the same pattern is used wherever a field is freed.
				object obj = dragNodeBitmap ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				dragNodeBitmap = (System.Drawing.Bitmap)obj ;
			}
			void IGIS_LegendParent.ControlDragFreeNode()
			{
				ControlDragFreeNode() ;
			}

			protected internal void ControlDragCreateTemporaryContext()
			{
				// Starts a drag frame: until ControlDragRenderTemporaryContext runs, the drag bar,
				// the drag node and cache drawing all go into this control-sized bitmap instead of
				// the screen.
				dragTempBitmap = new System.Drawing.Bitmap( Width, Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb ) ;
				dragCnv = System.Drawing.Graphics.FromImage( dragTempBitmap ) ;
			}
			void IGIS_LegendParent.ControlDragCreateTemporaryContext()
			{
				ControlDragCreateTemporaryContext() ;
			}

			protected internal void ControlDragRenderTemporaryContext()
			{
				System.Drawing.Graphics cnv ;

				// The canvas is released before its bitmap is copied to the screen at 1:1 and then
				// freed.
				object obj = dragCnv ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				dragCnv = (System.Drawing.Graphics)obj ;

				cnv = CreateGraphics() ;
				try
				{
					cnv.DrawImage( dragTempBitmap,
					               new System.Drawing.Rectangle( 0, 0, Width, Height ),
					               0, 0, Width, Height,
					               System.Drawing.GraphicsUnit.Pixel
					             ) ;
				}
				finally
				{
					cnv.Dispose() ;
				}

				obj = dragTempBitmap ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				dragTempBitmap = (System.Drawing.Bitmap)obj ;
			}
			void IGIS_LegendParent.ControlDragRenderTemporaryContext()
			{
				ControlDragRenderTemporaryContext() ;
			}

			protected internal void ControlDrawFromCache()
			{
				System.Drawing.Graphics cnv ;

				if ( dragCnv != null )
					cnv = dragCnv ;
				else
					cnv = CreateGraphics() ;

				try
				{
					// Copies the last frame painted by OnPaint, at the control's outer size, onto
					// the drag canvas or the screen.
					cnv.DrawImage( bitmap,
					               new System.Drawing.Rectangle( 0, 0, Width, Height ),
					               0, 0, Width, Height,
					               System.Drawing.GraphicsUnit.Pixel
					             ) ;
				}
				finally
				{
					if ( dragCnv == null )
						cnv.Dispose() ;
				}
			}
			void IGIS_LegendParent.ControlDrawFromCache()
			{
				ControlDrawFromCache() ;
			}

			protected internal object ControlRenderer()
			{
				object result = renderer ;
				return result ;
			}
			object IGIS_LegendParent.ControlRenderer()
			{
				return ControlRenderer() ;
			}

			protected internal DRAROVEL_Color ControlStyleGetColor()
			{
				DRAROVEL_Color result = renderer.GetBrushColor() ;
				return result ;
			}
			DRAROVEL_Color IGIS_LegendParent.ControlStyleGetColor()
			{
				return ControlStyleGetColor() ;
			}

			protected internal void ControlStyleSetColor( bool _selected )
			{
				renderer.SetBrushColor( _selected ) ;
			}
			void IGIS_LegendParent.ControlStyleSetColor( bool _selected )
			{
				ControlStyleSetColor( _selected ) ;
			}

			protected internal void ControlStyleDrawRectangle( System.Drawing.Rectangle _rect )
			{
				renderer.DrawRectangle( _rect ) ;
			}
			void IGIS_LegendParent.ControlStyleDrawRectangle( System.Drawing.Rectangle _rect )
			{
				ControlStyleDrawRectangle( _rect ) ;
			}

			protected internal void ControlStyleDrawRectangle( int _left, int _top, int _width, int _height, DRAROVEL_Color _brush, DRAROVEL_Color _pen )
			{
				renderer.DrawRectangle( _left, _top, _width, _height, _brush, _pen ) ;
			}
			void IGIS_LegendParent.ControlStyleDrawRectangle( int _left, int _top, int _width, int _height, DRAROVEL_Color _brush, DRAROVEL_Color _pen )
			{
				ControlStyleDrawRectangle( _left, _top, _width, _height, _brush, _pen ) ;
			}

			protected internal void ControlStyleDrawCheckBox( bool _checked, System.Drawing.Rectangle _rect )
			{
				renderer.DrawCheckBox( _checked, _rect ) ;
			}
			void IGIS_LegendParent.ControlStyleDrawCheckBox( bool _checked, System.Drawing.Rectangle _rect )
			{
				ControlStyleDrawCheckBox( _checked, _rect ) ;
			}

			protected internal void ControlStyleDrawExpandCollapseMarker( bool _expanded, System.Drawing.Rectangle _rect )
			{
				renderer.DrawExpandCollapseMarker( _expanded, _rect ) ;
			}
			void IGIS_LegendParent.ControlStyleDrawExpandCollapseMarker( bool _expanded, System.Drawing.Rectangle _rect )
			{
				ControlStyleDrawExpandCollapseMarker( _expanded, _rect ) ;
			}

			protected internal System.Drawing.Point ControlStyleGetTextExtent( bool _selected, string _text )
			{
				System.Drawing.Point result = renderer.GetTextExtent( _selected, _text ) ;
				return result ;
			}
			System.Drawing.Point IGIS_LegendParent.ControlStyleGetTextExtent( bool _selected, string _text )
			{
				return ControlStyleGetTextExtent( _selected, _text ) ;
			}

			protected internal void ControlStyleDrawText( bool _selected, string _text, System.Drawing.Rectangle _rect )
			{
				renderer.DrawText( _selected, _text, _rect ) ;
			}
			void IGIS_LegendParent.ControlStyleDrawText( bool _selected, string _text, System.Drawing.Rectangle _rect )
			{
				ControlStyleDrawText( _selected, _text, _rect ) ;
			}

			protected internal void ControlStyleDrawImage( DRAROVEL_Bitmap _bitmap, int _left, int _top, bool _transparent )
			{
				renderer.DrawImage( _bitmap, _left, _top, _transparent ) ;
			}
			void IGIS_LegendParent.ControlStyleDrawImage( DRAROVEL_Bitmap _bitmap, int _left, int _top, bool _transparent )
			{
				ControlStyleDrawImage( _bitmap, _left, _top, _transparent ) ;
			}

			protected internal void ControlStyleCreateTemporaryContext( int _width, int _height )
			{
				// The temporary context is created at the model's current PPI.
				renderer.CreateTemporaryContext( _width, _height, legend.PPI ) ;
			}
			void IGIS_LegendParent.ControlStyleCreateTemporaryContext( int _width, int _height )
			{
				ControlStyleCreateTemporaryContext( _width, _height ) ;
			}

			protected internal void ControlStyleRenderTemporaryContext( int _left, int _top )
			{
				renderer.RenderTemporaryContext( _left, _top ) ;
			}
			void IGIS_LegendParent.ControlStyleRenderTemporaryContext( int _left, int _top )
			{
				ControlStyleRenderTemporaryContext( _left, _top ) ;
			}

		#endregion IGIS_LegendParent

		#region drag helpers

			/// <summary>
			/// Passed by ref to drawTransparentBitmap and carries the target Graphics and the alpha
			/// factor.
			/// </summary>
			internal struct DragDrawContext
			{
				public float _transparency ;
				public System.Drawing.Graphics cnv ;
			}

			internal static void drawTransparentBitmap(
				ref DRAROVEL_ControlLegend.DragDrawContext _ctx,
				System.Drawing.Bitmap _bmp,
				Int32 _left,
				Int32 _top
			)
			{
				// Builds an identity color matrix except for the alpha factor. With _transparency
				// 0.5, each pixel's alpha (255 for this 24-bit source) becomes about 128, so the
				// node shows at half strength over the background.
				float[][] matrix = new float[5][] ;
				for ( int i = 0 ; i < 5 ; i++ )
					matrix[i] = new float[5] ;

				matrix[0][0] = 1 ;
				matrix[1][1] = 1 ;
				matrix[2][2] = 1 ;
				matrix[3][3] = _ctx._transparency ;
				matrix[4][4] = 1 ;

				System.Drawing.Imaging.ColorMatrix cm = new System.Drawing.Imaging.ColorMatrix( matrix ) ;
				System.Drawing.Imaging.ImageAttributes attr = new System.Drawing.Imaging.ImageAttributes() ;
				try
				{
					attr.SetColorMatrix( cm ) ;
					_ctx.cnv.DrawImage( _bmp,
					                    new System.Drawing.Rectangle( _left, _top, _bmp.Width, _bmp.Height ),
					                    0, 0, _bmp.Width, _bmp.Height,
					                    System.Drawing.GraphicsUnit.Pixel,
					                    attr
					                  ) ;
				}
				finally
				{
					// The ImageAttributes object is freed even when DrawImage throws.
					object obj = attr ;
					LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				}
			}

		#endregion drag helpers

	}
}
