/*
 * These accessor methods belong to a WinForms panel that hosts the map viewer. Most getter and
 * setter pairs read or write the same property on the inner view object fGIS_IView, and the event
 * add and remove methods attach handlers to that object, so the state and the subscribers live
 * there rather than on the panel. Each explicit IGIS_Viewer or IGIS_ViewerWnd member calls the
 * internal method of the same name, so both routes behave the same. A few setters do more work:
 * the mode setter resets mouse and editor state, the renderer setter picks a paint path and
 * rebuilds the paint buffers, the tiled-paint setter creates or frees a tiler, the zoom setters go
 * through the window helper, and the 3D setter builds or tears down a DirectX 3D viewer. The
 * keyboard overrides let the user's handlers run first and stop the base handling.
 */
namespace LorlaRel.RENNORIX.WinForms
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Security.AccessControl;
	using System.ComponentModel.Design;


	public partial class DRAROVEL_ViewerWnd : System.Windows.Forms.Panel, IGIS_Viewer, IGIS_ViewerParent, IGIS_ViewerWnd
	{
		#region internal

			internal int fget_MinZoomSize(
				)
			{
				// The minimum zoom size is kept in a field on the panel itself, not on the inner
				// view like most values in this file.
				return FMinZoomSize;
			}

			internal void fset_MinZoomSize(
					int _value
				)
			{
				// The value is stored as given, with no range check and no repaint, so any int is
				// accepted here.
				FMinZoomSize = _value;
			}

			internal DRAROVEL_ViewerMode fget_Mode(
					)
			{
				// This returns the mode stored on the panel. No view state is consulted.
				return fMode;
			}

			internal void fset_Mode(
					 DRAROVEL_ViewerMode _value
				)
			{
				// The check for whether the old mode was Edit must happen before fMode is
				// overwritten. The redraw decision at the end of the method needs the previous
				// mode.
				var changed = ( fMode == DRAROVEL_ViewerMode.Edit );
				fMode = _value;
				// Mode-specific state and the press, drag and zoom flags are reset, so a mouse
				// gesture started under the old mode is not carried into the new one.
				this.ClearModeState();
				FMouseDown = false;
				FMouseDragging = false;
				FMouseZooming = false;
				// The cursor is updated only after the mode and the mouse flags are set, so it
				// reflects the new state.
				this.CheckCursor();
				// The editor is enabled only while the mode is Edit, and it is disabled in every
				// other mode.
				Editor.ViewerEnabled = ( fMode == DRAROVEL_ViewerMode.Edit );
				// Mode-change listeners run before the redraw decision below, and they already see
				// the new mode.
				if ( FOnModeChange != null )
					FOnModeChange( this, new System.EventArgs() );

				// The editor is redrawn in two cases: when leaving Edit with no edit in progress,
				// or when entering Edit with tracking shown and a snap layer set. For example,
				// going from Edit to another mode while Editor.InEdit is false gives true, so the
				// editor overlay is invalidated. Going from a non-Edit mode to a non-Edit mode
				// gives false.
				changed = !Editor.InEdit && changed ||
						  ( fMode == DRAROVEL_ViewerMode.Edit ) && Editor.ShowTracking && Editor.SnapLayer != null;
				if ( changed )
					InvalidateEditor( true );
			}

			internal void fset_View3DMode(
					 DRAROVEL_Viewer3DMode _value
				)
			{
				// The mode is stored first, because Apply3DMode and then Update3DView read it to
				// reconfigure and refresh the 3D view.
				FViewer3DMode = _value;
				Apply3DMode();
				Update3DView();
			}

			internal MouseButtons fget_ModeMouseButton(
				)
			{
				// This returns the mouse button stored in the field `button`.
				return button;
			}

			internal void fset_ModeMouseButton(
					MouseButtons _value
				)
			{
				// The setter only stores the button. Nothing is refreshed.
				button = _value;
			}

			internal DRAROVEL_RendererAbstract fget_Renderer(
				)
			{
				// This returns the current renderer. The viewer owns it, and the setter below
				// frees it when it is replaced.
				return fRenderer;
			}

			internal void fset_Renderer(
					DRAROVEL_RendererAbstract _renderer
				)
			{
				// A null renderer is ignored, and the current renderer and all paint buffers stay
				// as they are.
				if ( _renderer is null ) return ;

				// The old renderer is freed before the new one is stored. A caller that still
				// holds the previous renderer must not use it after this call.
				LorlaRel.RTL.__Global.FreeObjectNotNil( fRenderer );
				fRenderer = _renderer ;

				// Exactly one of three paint paths is chosen. A SharpDX renderer with hardware
				// paint enabled paints directly. Any renderer whose OnPaintIsActive returns true
				// paints through its own paint handler. Otherwise WinForms double buffering is
				// switched on. Both flags and DoubleBuffered are set in every branch, so no
				// setting is left over from the previous renderer.
				if ( ( fRenderer is LorlaRel.RENNORIX.SharpDX.DRAROVEL_RendererSharpDX ) && FHardwarePaint )
				{
					FDirectPaint = true;
					FRendererPaint = false ;
					this.DoubleBuffered = false ;
				}
				else
				if ( fRenderer.OnPaintIsActive() )
				{
					FDirectPaint = false ;
					FRendererPaint = true;
					this.DoubleBuffered = false ;
				}
				else
				{
					FDirectPaint = false ;
					FRendererPaint = false;
					this.DoubleBuffered = true ;
				}

				// The render context is cleared and then dropped, and the cached bitmaps, target
				// and identifier are released, so nothing built for the old renderer is reused.
				FRenderContext.Clear();

				// The back bitmap and the overlay bitmap are freed and nulled, so they are rebuilt
				// for the new renderer.
				LorlaRel.RTL.__Global.FreeObjectNotNil( FBackBitmap );
				FBackBitmap = null;

				LorlaRel.RTL.__Global.FreeObjectNotNil( FOverlayBitmap );
				FOverlayBitmap = null;
				FRenderContext = null ;
				FRendererTarget = null;
				FRendererGuid = Guid.Empty;
				// The order of steps matters. The buffers are reset, then PrepareRenderer sets up
				// the new renderer, and only then is the whole map updated with it.
				ResetPaintBuffers( false );
				PrepareRenderer();
				ControlUpdateWholeMap();
			}

			internal Color fget_SelectionColor()
			{
				// The view stores the selection color as an unsigned ARGB value, and it is cast to
				// int for Color.FromArgb. The 32 bits stay the same, so opaque red 0xFFFF0000
				// becomes -65536 and converts back to the same color.
				return System.Drawing.Color.FromArgb( (int)fGIS_IView.SelectionGisColor.ARGB );
			}

			internal void fset_SelectionColor( Color _value )
			{
				// ToArgb gives a signed int, which is cast back to uint so the view receives the
				// same ARGB bits.
				fGIS_IView.SelectionGisColor = DRAROVEL_Color.FromARGB( (uint)_value.ToArgb() );
			}

			internal Color fget_ColorWnd()
			{
				// The color shown by the window comes from the inner view's color through the
				// WinFormsColor conversion, not from BackColor.
				return LorlaRel.RTL.__Global.WinFormsColor( fGIS_IView.Color );
			}

			internal void fset_ColorWnd( Color _value )
			{
				// Both the panel background and the view color are set, so the WinForms background
				// and the map color stay in step.
				base.BackColor = _value;
				fGIS_IView.Color = LorlaRel.RTL.__Global.GISColor( _value );
				// The synchronous Update runs only when the color differs from the last one
				// applied. Setting the same color again skips the forced repaint.
				if ( _value != FLastBackColor )
				{
					FLastBackColor = _value;
					Update();
				}
			}

			internal void fadd_BusyEvent( DRAROVEL_BusyEvent _value )
			{
				// Busy handlers are attached to the inner view, which raises the event. Removing a
				// handler goes through the matching remove method.
				fGIS_IView.BusyEvent += _value;
			}

			internal void fremove_BusyEvent( DRAROVEL_BusyEvent _value )
			{
				fGIS_IView.BusyEvent -= _value;
			}

			internal void fadd_HelpEvent( DRAROVEL_HelpEvent _value )
			{
				// Help handlers are subscribed on the inner view, so the panel itself keeps no
				// handler list.
				fGIS_IView.HelpEvent += _value;
			}

			internal void fremove_HelpEvent( DRAROVEL_HelpEvent _value )
			{
				fGIS_IView.HelpEvent -= _value;
			}

			internal void fadd_EditorSnapPointEvent( DRAROVEL_EditorSnapPointEvent _value )
			{
				// Editor snap-point subscriptions are forwarded to the inner view, which owns the
				// editor.
				fGIS_IView.EditorSnapPointEvent += _value;
			}

			internal void fremove_EditorSnapPointEvent( DRAROVEL_EditorSnapPointEvent _value )
			{
				fGIS_IView.EditorSnapPointEvent -= _value;
			}

			internal void fadd_EditorPointChangeEvent( DRAROVEL_EditorPointChangeEvent _value )
			{
				// Editor point-change handlers are attached to the inner view's event.
				fGIS_IView.EditorPointChangeEvent += _value;
			}

			internal void fremove_EditorPointChangeEvent( DRAROVEL_EditorPointChangeEvent _value )
			{
				fGIS_IView.EditorPointChangeEvent -= _value;
			}

			internal void fadd_EditorPointMoveEvent( DRAROVEL_EditorPointMoveEvent _value )
			{
				// Editor point-move handlers are attached to the inner view's event.
				fGIS_IView.EditorPointMoveEvent += _value;
			}

			internal void fremove_EditorPointMoveEvent( DRAROVEL_EditorPointMoveEvent _value )
			{
				fGIS_IView.EditorPointMoveEvent -= _value;
			}

			internal void fadd_ExtentChangeEvent( System.EventHandler _value )
			{
				// Extent-change handlers go to the inner view, the same object whose Extent the
				// getter below returns.
				fGIS_IView.ExtentChangeEvent += _value;
			}

			internal void fremove_ExtentChangeEvent( System.EventHandler _value )
			{
				fGIS_IView.ExtentChangeEvent -= _value;
			}

			internal void fadd_LayerAddEvent( DRAROVEL_LayerEvent _value )
			{
				// Layer-add handlers are attached to the inner view, which holds the layer list
				// returned by fget_Items.
				fGIS_IView.LayerAddEvent += _value;
			}

			internal void fremove_LayerAddEvent( DRAROVEL_LayerEvent _value )
			{
				fGIS_IView.LayerAddEvent -= _value;
			}

			internal void fadd_LayerDeleteEvent( DRAROVEL_LayerEvent _value )
			{
				// Layer-delete handlers are attached to the inner view's event.
				fGIS_IView.LayerDeleteEvent += _value;
			}

			internal void fremove_LayerDeleteEvent( DRAROVEL_LayerEvent _value )
			{
				fGIS_IView.LayerDeleteEvent -= _value;
			}

			internal void fadd_PaintExceptionEvent( DRAROVEL_PaintExceptionEvent _value )
			{
				// Paint-exception handlers are attached to the inner view's event.
				fGIS_IView.PaintExceptionEvent += _value;
			}

			internal void fremove_PaintExceptionEvent( DRAROVEL_PaintExceptionEvent _value )
			{
				fGIS_IView.PaintExceptionEvent -= _value;
			}

			internal void fadd_PasswordEvent( DRAROVEL_TemplateProducerEvent _value )
			{
				// This event uses the DRAROVEL_TemplateProducerEvent delegate type, and the
				// handler is attached to the inner view.
				fGIS_IView.PasswordEvent += _value;
			}

			internal void fremove_PasswordEvent( DRAROVEL_TemplateProducerEvent _value )
			{
				fGIS_IView.PasswordEvent -= _value;
			}

			internal void fadd_ProjectCloseEvent( System.EventHandler _value )
			{
				// Project-close handlers go to the inner view, which holds the ProjectFile and
				// ProjectName read below.
				fGIS_IView.ProjectCloseEvent += _value;
			}

			internal void fremove_ProjectCloseEvent( System.EventHandler _value )
			{
				fGIS_IView.ProjectCloseEvent -= _value;
			}

			internal void fadd_ProjectOpenEvent( System.EventHandler _value )
			{
				// Project-open handlers are attached to the inner view's event.
				fGIS_IView.ProjectOpenEvent += _value;
			}

			internal void fremove_ProjectOpenEvent( System.EventHandler _value )
			{
				fGIS_IView.ProjectOpenEvent -= _value;
			}

			internal void fadd_VisibleExtentChangeEvent( System.EventHandler _value )
			{
				// Visible-extent handlers are attached to the inner view, whose VisibleExtent is
				// also what fset_View3D writes back when leaving 3D.
				fGIS_IView.VisibleExtentChangeEvent += _value;
			}

			internal void fremove_VisibleExtentChangeEvent( System.EventHandler _value )
			{
				fGIS_IView.VisibleExtentChangeEvent -= _value;
			}

			internal void fadd_ZoomChangeEvent( System.EventHandler _value )
			{
				// Zoom-change handlers are attached to the inner view, whose Zoom value the zoom
				// setters below update.
				fGIS_IView.ZoomChangeEvent += _value;
			}

			internal void fremove_ZoomChangeEvent( System.EventHandler _value )
			{
				fGIS_IView.ZoomChangeEvent -= _value;
			}
		#endregion //internal

		#region public
		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.Color"/>
		internal DRAROVEL_Color fget_Color()
		{
			// The map color read here is the same value that fget_ColorWnd converts for WinForms.
			return fGIS_IView.Color;
		}

		/// <summary>
		/// Each explicit interface member in this region only calls the internal method of the same
		/// name, so any logic or override in the internal method applies to interface callers too.
		/// </summary>
		DRAROVEL_Color
			IGIS_Viewer.fget_Color()
		{
			return this.fget_Color() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.Color"/>
		internal void fset_Color( DRAROVEL_Color value )
		{
			// Unlike fset_ColorWnd, this setter changes only the view's color. It does not touch
			// BackColor or force an Update.
			fGIS_IView.Color = value;
		}

		void
			IGIS_Viewer.fset_Color( DRAROVEL_Color value )
		{
			this.fset_Color( value ) ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.Copyright"/>
		internal string fget_Copyright()
		{
			return fGIS_IView.Copyright;
		}

		string
			IGIS_Viewer.fget_Copyright()
		{
			return this.fget_Copyright() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.CS"/>
		internal LorlaRel.RENNORIX.DRAROVEL_CSCoordinateSystem fget_CS()
		{
			return fGIS_IView.CS;
		}

		LorlaRel.RENNORIX.DRAROVEL_CSCoordinateSystem
			IGIS_Viewer.fget_CS()
		{
			return this.fget_CS() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.CS"/>
		internal void fset_CS( LorlaRel.RENNORIX.DRAROVEL_CSCoordinateSystem value )
		{
			// The coordinate system is passed straight to the inner view. Any reprojection or
			// repaint is left to the inner view.
			fGIS_IView.CS = value;
		}

		void
			IGIS_Viewer.fset_CS( LorlaRel.RENNORIX.DRAROVEL_CSCoordinateSystem value )
		{
			this.fset_CS( value ) ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.CustomData"/>
		internal LorlaRel.RTL.TStringList fget_CustomData()
		{
			return fGIS_IView.CustomData;
		}

		LorlaRel.RTL.TStringList
			IGIS_Viewer.fget_CustomData()
		{
			return this.fget_CustomData() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.CustomPPI"/>
		internal int fget_CustomPPI()
		{
			return fGIS_IView.CustomPPI;
		}

		int
			IGIS_Viewer.fget_CustomPPI()
		{
			return this.fget_CustomPPI() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.CustomPPI"/>
		internal void fset_CustomPPI( int value )
		{
			// The custom PPI is handed to the inner view unchanged. The read-only PPI and
			// SystemPPI values below come from the same view.
			fGIS_IView.CustomPPI = value;
		}

		void
			IGIS_Viewer.fset_CustomPPI( int value )
		{
			this.fset_CustomPPI( value ) ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.Editor"/>
		internal LorlaRel.RENNORIX.IGIS_Editor fget_Editor()
		{
			return fGIS_IView.Editor;
		}

		LorlaRel.RENNORIX.IGIS_Editor
			IGIS_Viewer.fget_Editor()
		{
			return this.fget_Editor() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.Editor"/>
		internal void fset_Editor( LorlaRel.RENNORIX.IGIS_Editor value )
		{
			// Only DRAROVEL_Editor instances are accepted. Any other IGIS_Editor, or null, is ignored,
			// and the current editor is kept.
			if ( value is DRAROVEL_Editor )
				fGIS_IView.Editor = ( value as DRAROVEL_Editor ) as IGIS_Editor;
		}

		void
			IGIS_Viewer.fset_Editor( LorlaRel.RENNORIX.IGIS_Editor value )
		{
			this.fset_Editor( value ) ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.Extent"/>
		internal LorlaRel.RENNORIX.DRAROVEL_Extent fget_Extent()
		{
			// The full extent has no setter here, so it can only be read through this viewer.
			return fGIS_IView.Extent;
		}

		LorlaRel.RENNORIX.DRAROVEL_Extent
			IGIS_Viewer.fget_Extent()
		{
			return this.fget_Extent() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.FileCopyrights"/>
		internal string fget_FileCopyrights()
		{
			return fGIS_IView.FileCopyrights;
		}

		string
			IGIS_Viewer.fget_FileCopyrights()
		{
			return this.fget_FileCopyrights() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.FontScale"/>
		internal int fget_FontScale()
		{
			return fGIS_IView.FontScale;
		}

		int
			IGIS_Viewer.fget_FontScale()
		{
			return this.fget_FontScale() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.FontScale"/>
		internal void fset_FontScale( int value )
		{
			// The font scale is stored on the inner view as given, with no check on its range.
			fGIS_IView.FontScale = value;
		}

		void
			IGIS_Viewer.fset_FontScale( int value )
		{
			this.fset_FontScale( value ) ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.FullDrawExtent"/>
		internal LorlaRel.RENNORIX.DRAROVEL_Extent fget_FullDrawExtent()
		{
			return fGIS_IView.FullDrawExtent;
		}

		LorlaRel.RENNORIX.DRAROVEL_Extent
			IGIS_Viewer.fget_FullDrawExtent()
		{
			return this.fget_FullDrawExtent() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.Hierarchy"/>
		internal LorlaRel.RENNORIX.IGIS_HierarchyManager fget_Hierarchy()
		{
			return fGIS_IView.Hierarchy;
		}

		LorlaRel.RENNORIX.IGIS_HierarchyManager
			IGIS_Viewer.fget_Hierarchy()
		{
			return this.fget_Hierarchy() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.IncrementalPaint"/>
		internal bool fget_IncrementalPaint()
		{
			return fGIS_IView.IncrementalPaint;
		}

		bool
			IGIS_Viewer.fget_IncrementalPaint()
		{
			return this.fget_IncrementalPaint() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.IncrementalPaint"/>
		internal void fset_IncrementalPaint( bool value )
		{
			// The incremental-paint flag is stored on the inner view only. Unlike the tiled-paint
			// setter, it builds no helper objects.
			fGIS_IView.IncrementalPaint = value;
		}

		void
			IGIS_Viewer.fset_IncrementalPaint( bool value )
		{
			this.fset_IncrementalPaint( value ) ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.TiledPaint"/>
		internal bool fget_TiledPaint()
		{
			return fGIS_IView.TiledPaint;
		}

		bool
			IGIS_Viewer.fget_TiledPaint()
		{
			return this.fget_TiledPaint() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.TiledPaint"/>
		internal virtual void fset_TiledPaint( bool value )
		{
			// Setting the current value again returns at once, so an existing tiler is not freed
			// and rebuilt, and the map is not invalidated.
			if ( value == fGIS_IView.TiledPaint ) return;
			if ( value )
			{
				// The context object is only needed while the tiler helper is being constructed.
				// It is always released afterwards.
				var context = new global::Internal.FQ1();
				try
				{
					// The tiler is built with 4 threads over a factory of WinForms bitmap viewers. The
					// factory is released in the finally block whether or not construction succeeds.
					fTilerHelper = new DRAROVEL_TilerHelper( this as IGIS_Viewer, context, 4 );
					// A new tiler starts with a reset extent and the Repaint state, so its first
					// use redraws the tiles instead of reusing anything.
					FTilerExtent = LorlaRel.RENNORIX.__Global.GisNoWorld();
					FTilerState = DRAROVEL_TilerState.Repaint;
				}
				finally
				{
					LorlaRel.RTL.__Global.FreeObjectNotNil( context );
					context = null;
				}
			}
			else
			{
				// Switching tiling off frees the helper and clears the field, so a later true
				// value builds a fresh one.
				LorlaRel.RTL.__Global.FreeObjectNotNil( fTilerHelper );
				fTilerHelper = null ;
			}
			// The view flag changes only after the helper has been created or freed. If helper
			// construction throws, the flag keeps its old value.
			fGIS_IView.TiledPaint = value;
			// The whole map is invalidated so the next paint uses the new paint mode.
			InvalidateWholeMap();
		}

		void
			IGIS_Viewer.fset_TiledPaint( bool value )
		{
			// fset_TiledPaint is virtual, so this forwarder calls the most derived override.
			this.fset_TiledPaint( value ) ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.InPaint"/>
		internal bool fget_InPaint()
		{
			// This reports whether the inner view is painting now. The zoom and 3D setters instead
			// wait through SynchronizePaint before changing the view.
			return fGIS_IView.InPaint;
		}

		bool
			IGIS_Viewer.fget_InPaint()
		{
			return this.fget_InPaint() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.IsBusy"/>
		internal bool fget_IsBusy()
		{
			return fGIS_IView.IsBusy;
		}

		bool
			IGIS_Viewer.fget_IsBusy()
		{
			return this.fget_IsBusy() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.IsEmpty"/>
		internal bool fget_IsEmpty()
		{
			return fGIS_IView.IsEmpty;
		}

		bool
			IGIS_Viewer.fget_IsEmpty()
		{
			return this.fget_IsEmpty() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.IsLocked"/>
		internal bool fget_IsLocked()
		{
			return fGIS_IView.IsLocked;
		}

		bool
			IGIS_Viewer.fget_IsLocked()
		{
			return this.fget_IsLocked() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.IsTopmost"/>
		internal bool fget_IsTopmost()
		{
			return fGIS_IView.IsTopmost;
		}

		bool
			IGIS_Viewer.fget_IsTopmost()
		{
			return this.fget_IsTopmost() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.Items"/>
		internal LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_LayerAbstract> fget_Items()
		{
			return fGIS_IView.Items;
		}

		LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_LayerAbstract>
			IGIS_Viewer.fget_Items()
		{
			return this.fget_Items() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.LabelsReg"/>
		internal LorlaRel.RENNORIX.DRAROVEL_LabelsAreaAbstract fget_LabelsReg()
		{
			return fGIS_IView.LabelsReg;
		}

		LorlaRel.RENNORIX.DRAROVEL_LabelsAreaAbstract
			IGIS_Viewer.fget_LabelsReg()
		{
			return this.fget_LabelsReg() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.Level"/>
		internal double fget_Level()
		{
			return fGIS_IView.Level;
		}

		double
			IGIS_Viewer.fget_Level()
		{
			return this.fget_Level() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.Level"/>
		internal void fset_Level( double value )
		{
			// The level is written to the inner view directly. Unlike Zoom, it does not go through
			// the window helper's zoom step.
			fGIS_IView.Level = value;
		}

		void
			IGIS_Viewer.fset_Level( double value )
		{
			this.fset_Level( value ) ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.MultiUserMode"/>
		internal LorlaRel.RENNORIX.DRAROVEL_MultiUser fget_MultiUserMode()
		{
			return fGIS_IView.MultiUserMode;
		}

		LorlaRel.RENNORIX.DRAROVEL_MultiUser
			IGIS_Viewer.fget_MultiUserMode()
		{
			return this.fget_MultiUserMode() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.MultiUserMode"/>
		internal void fset_MultiUserMode( LorlaRel.RENNORIX.DRAROVEL_MultiUser value )
		{
			fGIS_IView.MultiUserMode = value;
		}

		void
			IGIS_Viewer.fset_MultiUserMode( LorlaRel.RENNORIX.DRAROVEL_MultiUser value )
		{
			this.fset_MultiUserMode( value ) ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.OverlappedExtentMargin"/>
		internal int fget_OverlappedExtentMargin()
		{
			return fGIS_IView.OverlappedExtentMargin;
		}

		int
			IGIS_Viewer.fget_OverlappedExtentMargin()
		{
			return this.fget_OverlappedExtentMargin() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.OverlappedExtentMargin"/>
		internal void fset_OverlappedExtentMargin( int value )
		{
			fGIS_IView.OverlappedExtentMargin = value;
		}

		void
			IGIS_Viewer.fset_OverlappedExtentMargin( int value )
		{
			this.fset_OverlappedExtentMargin( value ) ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.PPI"/>
		internal int fget_PPI()
		{
			return fGIS_IView.PPI;
		}

		int
			IGIS_Viewer.fget_PPI()
		{
			return this.fget_PPI() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.DelayedUpdate"/>
		internal int fget_DelayedUpdate()
		{
			return fGIS_IView.DelayedUpdate;
		}

		int
			IGIS_Viewer.fget_DelayedUpdate()
		{
			return this.fget_DelayedUpdate() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.DelayedUpdate"/>
		internal void fset_DelayedUpdate( int value )
		{
			fGIS_IView.DelayedUpdate = value;
			// The value is read back from the view after it is stored, so the window helper's
			// timer gets whatever the view kept, cast to uint.
			fWndHelper.DelayedTime = (uint)fGIS_IView.DelayedUpdate;
		}

		void
			IGIS_Viewer.fset_DelayedUpdate( int value )
		{
			this.fset_DelayedUpdate( value ) ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.ProgressiveUpdate"/>
		internal int fget_ProgressiveUpdate()
		{
			return fGIS_IView.ProgressiveUpdate;
		}

		int
			IGIS_Viewer.fget_ProgressiveUpdate()
		{
			return this.fget_ProgressiveUpdate() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.ProgressiveUpdate"/>
		internal void fset_ProgressiveUpdate( int value )
		{
			// The progressive-update value goes only to the inner view. The window helper is not
			// updated here, unlike in fset_DelayedUpdate.
			fGIS_IView.ProgressiveUpdate = value;
		}

		void
			IGIS_Viewer.fset_ProgressiveUpdate( int value )
		{
			this.fset_ProgressiveUpdate( value ) ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.ProjectFile"/>
		internal LorlaRel.RENNORIX.DRAROVEL_ConfigAbstract fget_ProjectFile()
		{
			return fGIS_IView.ProjectFile;
		}

		LorlaRel.RENNORIX.DRAROVEL_ConfigAbstract
			IGIS_Viewer.fget_ProjectFile()
		{
			return this.fget_ProjectFile() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.ProjectFile"/>
		internal void fset_ProjectFile( LorlaRel.RENNORIX.DRAROVEL_ConfigAbstract value )
		{
			fGIS_IView.ProjectFile = value;
		}

		void
			IGIS_Viewer.fset_ProjectFile( LorlaRel.RENNORIX.DRAROVEL_ConfigAbstract value )
		{
			this.fset_ProjectFile( value ) ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.ProjectName"/>
		internal string fget_ProjectName()
		{
			return fGIS_IView.ProjectName;
		}

		string
			IGIS_Viewer.fget_ProjectName()
		{
			return this.fget_ProjectName() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.RestrictedDrag"/>
		internal bool fget_RestrictedDrag()
		{
			return fGIS_IView.RestrictedDrag;
		}

		bool
			IGIS_Viewer.fget_RestrictedDrag()
		{
			return this.fget_RestrictedDrag() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.RestrictedDrag"/>
		internal void fset_RestrictedDrag( bool value )
		{
			fGIS_IView.RestrictedDrag = value;
		}

		void
			IGIS_Viewer.fset_RestrictedDrag( bool value )
		{
			this.fset_RestrictedDrag( value ) ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.RestrictedExtent"/>
		internal LorlaRel.RENNORIX.DRAROVEL_Extent fget_RestrictedExtent()
		{
			return fGIS_IView.RestrictedExtent;
		}

		LorlaRel.RENNORIX.DRAROVEL_Extent
			IGIS_Viewer.fget_RestrictedExtent()
		{
			return this.fget_RestrictedExtent() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.RestrictedExtent"/>
		internal void fset_RestrictedExtent( LorlaRel.RENNORIX.DRAROVEL_Extent value )
		{
			// The restricted extent is stored on the inner view, which also holds the
			// RestrictedDrag flag set above.
			fGIS_IView.RestrictedExtent = value;
		}

		void
			IGIS_Viewer.fset_RestrictedExtent( LorlaRel.RENNORIX.DRAROVEL_Extent value )
		{
			this.fset_RestrictedExtent( value ) ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.RotationAngle"/>
		internal double fget_RotationAngle()
		{
			return fGIS_IView.RotationAngle;
		}

		double
			IGIS_Viewer.fget_RotationAngle()
		{
			return this.fget_RotationAngle() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.RotationAngle"/>
		internal void fset_RotationAngle( double value )
		{
			fGIS_IView.RotationAngle = value;
		}

		void
			IGIS_Viewer.fset_RotationAngle( double value )
		{
			this.fset_RotationAngle( value ) ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.RotationPoint"/>
		internal LorlaRel.RENNORIX.DRAROVEL_Point fget_RotationPoint()
		{
			return fGIS_IView.RotationPoint;
		}

		LorlaRel.RENNORIX.DRAROVEL_Point
			IGIS_Viewer.fget_RotationPoint()
		{
			return this.fget_RotationPoint() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.RotationPoint"/>
		internal void fset_RotationPoint( LorlaRel.RENNORIX.DRAROVEL_Point value )
		{
			fGIS_IView.RotationPoint = value;
		}

		void
			IGIS_Viewer.fset_RotationPoint( LorlaRel.RENNORIX.DRAROVEL_Point value )
		{
			this.fset_RotationPoint( value ) ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.ScaleAsFloat"/>
		internal double fget_ScaleAsFloat()
		{
			return fGIS_IView.ScaleAsFloat;
		}

		double
			IGIS_Viewer.fget_ScaleAsFloat()
		{
			return this.fget_ScaleAsFloat() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.ScaleAsFloat"/>
		internal void fset_ScaleAsFloat( double value )
		{
			fGIS_IView.ScaleAsFloat = value;
		}

		void
			IGIS_Viewer.fset_ScaleAsFloat( double value )
		{
			this.fset_ScaleAsFloat( value ) ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.ScaleAsText"/>
		internal string fget_ScaleAsText()
		{
			return fGIS_IView.ScaleAsText;
		}

		string
			IGIS_Viewer.fget_ScaleAsText()
		{
			return this.fget_ScaleAsText() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.ScaleAsText"/>
		internal void fset_ScaleAsText( string value )
		{
			fGIS_IView.ScaleAsText = value;
		}

		void
			IGIS_Viewer.fset_ScaleAsText( string value )
		{
			this.fset_ScaleAsText( value ) ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.SelectionGisColor"/>
		internal LorlaRel.RENNORIX.DRAROVEL_Color fget_SelectionGisColor()
		{
			return fGIS_IView.SelectionGisColor;
		}

		LorlaRel.RENNORIX.DRAROVEL_Color
			IGIS_Viewer.fget_SelectionGisColor()
		{
			return this.fget_SelectionGisColor() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.SelectionGisColor"/>
		internal void fset_SelectionGisColor( LorlaRel.RENNORIX.DRAROVEL_Color value )
		{
			fGIS_IView.SelectionGisColor = value;
		}

		void
			IGIS_Viewer.fset_SelectionGisColor( LorlaRel.RENNORIX.DRAROVEL_Color value )
		{
			this.fset_SelectionGisColor( value ) ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.SelectionOutlineOnly"/>
		internal bool fget_SelectionOutlineOnly()
		{
			return fGIS_IView.SelectionOutlineOnly;
		}

		bool
			IGIS_Viewer.fget_SelectionOutlineOnly()
		{
			return this.fget_SelectionOutlineOnly() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.SelectionOutlineOnly"/>
		internal void fset_SelectionOutlineOnly( bool value )
		{
			fGIS_IView.SelectionOutlineOnly = value;
		}

		void
			IGIS_Viewer.fset_SelectionOutlineOnly( bool value )
		{
			this.fset_SelectionOutlineOnly( value ) ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.SelectionTransparency"/>
		internal int fget_SelectionTransparency()
		{
			return fGIS_IView.SelectionTransparency;
		}

		int
			IGIS_Viewer.fget_SelectionTransparency()
		{
			return this.fget_SelectionTransparency() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.SelectionTransparency"/>
		internal void fset_SelectionTransparency( int value )
		{
			fGIS_IView.SelectionTransparency = value;
		}

		void
			IGIS_Viewer.fset_SelectionTransparency( int value )
		{
			this.fset_SelectionTransparency( value ) ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.SelectionWidth"/>
		internal int fget_SelectionWidth()
		{
			return fGIS_IView.SelectionWidth;
		}

		int
			IGIS_Viewer.fget_SelectionWidth()
		{
			return this.fget_SelectionWidth() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.SelectionWidth"/>
		internal void fset_SelectionWidth( int value )
		{
			fGIS_IView.SelectionWidth = value;
		}

		void
			IGIS_Viewer.fset_SelectionWidth( int value )
		{
			this.fset_SelectionWidth( value ) ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.SystemPPI"/>
		internal int fget_SystemPPI()
		{
			return fGIS_IView.SystemPPI;
		}

		int
			IGIS_Viewer.fget_SystemPPI()
		{
			return this.fget_SystemPPI() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.TemporaryScaleInternal"/>
		internal double fget_TemporaryScaleInternal()
		{
			return fGIS_IView.TemporaryScaleInternal;
		}

		double
			IGIS_Viewer.fget_TemporaryScaleInternal()
		{
			return this.fget_TemporaryScaleInternal() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.TemporaryScaleInternal"/>
		internal void fset_TemporaryScaleInternal( double value )
		{
			// The temporary scale is written to the inner view as given. No repaint or
			// synchronization happens here.
			fGIS_IView.TemporaryScaleInternal = value;
		}

		void
			IGIS_Viewer.fset_TemporaryScaleInternal( double value )
		{
			this.fset_TemporaryScaleInternal( value ) ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.TemporaryVisibleExtent"/>
		internal LorlaRel.RENNORIX.DRAROVEL_Extent fget_TemporaryVisibleExtent()
		{
			return fGIS_IView.TemporaryVisibleExtent;
		}

		LorlaRel.RENNORIX.DRAROVEL_Extent
			IGIS_Viewer.fget_TemporaryVisibleExtent()
		{
			return this.fget_TemporaryVisibleExtent() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.TemporaryVisibleExtent"/>
		internal void fset_TemporaryVisibleExtent( LorlaRel.RENNORIX.DRAROVEL_Extent value )
		{
			fGIS_IView.TemporaryVisibleExtent = value;
		}

		void
			IGIS_Viewer.fset_TemporaryVisibleExtent( LorlaRel.RENNORIX.DRAROVEL_Extent value )
		{
			this.fset_TemporaryVisibleExtent( value ) ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.ViewerParent"/>
		internal LorlaRel.RENNORIX.IGIS_ViewerParent fget_ViewerParent()
		{
			return fGIS_IView.ViewerParent;
		}

		LorlaRel.RENNORIX.IGIS_ViewerParent
			IGIS_Viewer.fget_ViewerParent()
		{
			return this.fget_ViewerParent() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.ViewerParentRoot"/>
		internal LorlaRel.RENNORIX.IGIS_ViewerParent fget_ViewerParentRoot()
		{
			return fGIS_IView.ViewerParentRoot;
		}

		LorlaRel.RENNORIX.IGIS_ViewerParent
			IGIS_Viewer.fget_ViewerParentRoot()
		{
			return this.fget_ViewerParentRoot() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.Viewport"/>
		internal LorlaRel.RENNORIX.DRAROVEL_Point fget_Viewport()
		{
			return fGIS_IView.Viewport;
		}

		LorlaRel.RENNORIX.DRAROVEL_Point
			IGIS_Viewer.fget_Viewport()
		{
			return this.fget_Viewport() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.Viewport"/>
		internal void fset_Viewport( LorlaRel.RENNORIX.DRAROVEL_Point value )
		{
			// The viewport point is stored on the inner view as given.
			fGIS_IView.Viewport = value;
		}

		void
			IGIS_Viewer.fset_Viewport( LorlaRel.RENNORIX.DRAROVEL_Point value )
		{
			this.fset_Viewport( value ) ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.VisibleExtent"/>
		internal LorlaRel.RENNORIX.DRAROVEL_Extent fget_VisibleExtent()
		{
			return fGIS_IView.VisibleExtent;
		}

		LorlaRel.RENNORIX.DRAROVEL_Extent
			IGIS_Viewer.fget_VisibleExtent()
		{
			return this.fget_VisibleExtent() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.VisibleExtent"/>
		internal void fset_VisibleExtent( LorlaRel.RENNORIX.DRAROVEL_Extent value )
		{
			// Setting the visible extent goes straight to the inner view. fset_View3D uses this
			// route when it returns from 3D.
			fGIS_IView.VisibleExtent = value;
		}

		void
			IGIS_Viewer.fset_VisibleExtent( LorlaRel.RENNORIX.DRAROVEL_Extent value )
		{
			this.fset_VisibleExtent( value ) ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.UponDestroy"/>
		internal bool fget_UponDestroy()
		{
			return fGIS_IView.UponDestroy;
		}

		bool
			IGIS_Viewer.fget_UponDestroy()
		{
			return this.fget_UponDestroy() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.UseAnimations"/>
		internal bool fget_UseAnimations()
		{
			return fGIS_IView.UseAnimations;
		}

		bool
			IGIS_Viewer.fget_UseAnimations()
		{
			return this.fget_UseAnimations() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.UseAnimations"/>
		internal void fset_UseAnimations( bool value )
		{
			fGIS_IView.UseAnimations = value;
		}

		void
			IGIS_Viewer.fset_UseAnimations( bool value )
		{
			this.fset_UseAnimations( value ) ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.UseRTree"/>
		internal bool fget_UseRTree()
		{
			return fGIS_IView.UseRTree;
		}

		bool
			IGIS_Viewer.fget_UseRTree()
		{
			return this.fget_UseRTree() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.UseRTree"/>
		internal void fset_UseRTree( bool value )
		{
			fGIS_IView.UseRTree = value;
		}

		void
			IGIS_Viewer.fset_UseRTree( bool value )
		{
			this.fset_UseRTree( value ) ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.Zoom"/>
		internal double fget_Zoom()
		{
			return fGIS_IView.Zoom;
		}

		double
			IGIS_Viewer.fget_Zoom()
		{
			return this.fget_Zoom() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.Zoom"/>
		internal virtual void fset_Zoom( double value )
		{
			// On an empty viewer the zoom request is dropped without error, and the stored zoom
			// does not change.
			if ( IsEmpty )
				return ;
			// When SynchronizePaint(true) returns false, the request is dropped and the zoom keeps
			// its current value.
			if ( !SynchronizePaint( true ) )
				return ;

			// The current zoom must be read before the new value is stored, because the helper
			// needs the ratio between the two values.
			var zoom = fGIS_IView.Zoom ;
			var pt   = MapToScreen( CenterPtg );

			// The window helper zooms around the screen position of the map centre by the factor
			// new/current. For example, going from zoom 2 to zoom 5 passes 2.5, and going from 4
			// to 2 passes 0.5.
			fWndHelper.DoZoom(pt.X,pt.Y,value/zoom,true,false);
			// The view's zoom is set to the requested value after the helper's zoom step has run.
			fGIS_IView.Zoom = value;
		}

		void
			IGIS_Viewer.fset_Zoom( double value )
		{
			this.fset_Zoom( value ) ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.ZoomEx"/>
		internal double fget_ZoomEx()
		{
			return fGIS_IView.ZoomEx;
		}

		double
			IGIS_Viewer.fget_ZoomEx()
		{
			return this.fget_ZoomEx() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.ZoomEx"/>
		internal virtual void fset_ZoomEx( double value )
		{
			// ZoomEx follows the same path as fset_Zoom. An empty viewer or a failed paint
			// synchronization drops the request.
			if ( IsEmpty )
				return ;

			if ( !SynchronizePaint( true ) )
				return ;

			var zoom = fGIS_IView.ZoomEx ;
			var pt   = MapToScreen( CenterPtg );

			// The zoom factor here is the ratio of the new value to the current ZoomEx, applied
			// around the screen centre just as in fset_Zoom.
			fWndHelper.DoZoom(pt.X,pt.Y,value/zoom,true,false);
			fGIS_IView.ZoomEx = value;
		}

		void
			IGIS_Viewer.fset_ZoomEx( double value )
		{
			this.fset_ZoomEx( value ) ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.MasterViewer"/>
		internal IGIS_Viewer fget_MasterViewer()
		{
			return fGIS_IView.MasterViewer;
		}

		IGIS_Viewer
			IGIS_Viewer.fget_MasterViewer()
		{
			return this.fget_MasterViewer() ;
		}

		/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_Viewer.MasterViewer"/>
		internal void fset_MasterViewer( IGIS_Viewer value )
		{
			// The master viewer reference is stored on the inner view. This setter does not check
			// for linked or circular masters.
			fGIS_IView.MasterViewer = value;
		}

		void
			IGIS_Viewer.fset_MasterViewer( IGIS_Viewer value )
		{
			this.fset_MasterViewer( value ) ;
		}

		#region IGIS_ViewerWnd
			/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_ViewerWnd.View3D"/>
			internal bool fget_View3D()
			{
				// 3D mode has no separate flag. It is on exactly when a 3D viewer object exists,
				// so fset_Viewer3D also changes what this returns.
				return ( FViewer3D != null ) ;
			}

			bool
				IGIS_ViewerWnd.fget_View3D()
			{
				return this.fget_View3D() ;
			}

			/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_ViewerWnd.View3D"/>
			internal void fset_View3D( bool value )
			{
				// Asking for the state that is already active does nothing. Neither the 3D viewer
				// nor the 2D buffers are rebuilt.
				if ( value && ( FViewer3D != null ) )
					return ;
				if ( !value && !( FViewer3D != null ) )
					return ;
				// An empty viewer cannot enter or leave 3D, and the request is silently ignored.
				if ( IsEmpty )
					return ;

				if ( value )
				{
					// When paint synchronization fails, the 3D viewer is not created and the mode
					// is not saved.
					if ( !SynchronizePaint( false ) ) return ;

					// The current mode is saved before 3D starts, so leaving 3D can restore it.
					FModeBefore3D = Mode ;
					// The 3D viewer is created on the panel's window handle and covers the common
					// part of the visible extent and the full extent. Its last flag is true only
					// when the viewer is not locked.
					FViewer3D = new DRAROVEL_Viewer3DDirectX( Handle, this, LorlaRel.RENNORIX.__Global.GisCommonExtent( VisibleExtent, Extent ),
													 !IsLocked ) as IGIS_Viewer3D ;
					// WinForms double buffering is switched off while the 3D viewer is active on
					// the window.
					DoubleBuffered = false ;
					Update3DView();
					HourglassPrepare();
					// If the first 3D redraw fails, the hourglass is released and the 3D viewer is
					// freed and nulled, so View3D reads false again. An EGIS_Exception is then
					// thrown to the caller.
					if ( !FViewer3D.InitialRedraw( LorlaRel.RENNORIX.__Global.GisCommonExtent( VisibleExtent, Extent ), !IsLocked ) )
					{
						HourglassRelease();
						LorlaRel.RTL.__Global.FreeObjectNotNil( FViewer3D ) ;
						FViewer3D = null;
						throw new EGIS_Exception( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ERR_3D_FAIL ),
												  "InitD3D", 1 );
					}

					HourglassRelease();

					// Subscribers are notified with code 5 only after the 3D viewer is running.
					NotifySubscribers( 5, null );
				}
				else
				{
					// While the 3D viewer is busy, the request to leave 3D is ignored and 3D stays
					// on.
					if ( ( FViewer3D as DRAROVEL_Viewer3DBase ).IsBusy )
						return ;

					// Only the X and Y bounds of the 3D visible extent are copied into a 2D
					// extent, before the 3D viewer is freed.
					var ext = LorlaRel.RENNORIX.__Global.GisExtent( FViewer3D.VisibleExtent3D.XMin, FViewer3D.VisibleExtent3D.YMin,
												  FViewer3D.VisibleExtent3D.XMax, FViewer3D.VisibleExtent3D.YMax );
					LorlaRel.RTL.__Global.FreeObjectNotNil( FViewer3D );
					FViewer3D = null;

					// Double buffering comes back only when neither direct paint nor renderer
					// paint is active, the same rule fset_Renderer uses to choose a path.
					if ( !FDirectPaint && !FRendererPaint )
						DoubleBuffered = true ;
					// The extent change and the invalidation happen inside a Lock/Unlock pair. The
					// finally block makes sure Unlock runs even if setting the extent throws.
					Lock();
					try
					{
						VisibleExtent = ext;
						InvalidateWholeMap();
					}
					finally
					{
						Unlock();
					}

					// Subscribers are notified with code 1, and only after that is the mode saved
					// on entering 3D restored.
					NotifySubscribers( 1, null );
					Mode = FModeBefore3D;
				}
			}

			void
				IGIS_ViewerWnd.fset_View3D( bool value )
			{
				this.fset_View3D( value ) ;
			}

			/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_ViewerWnd.Viewer3D"/>
			internal LorlaRel.RENNORIX.IGIS_Viewer3D fget_Viewer3D()
			{
				// This returns the 3D viewer if one exists, or null in 2D mode.
				return FViewer3D;
			}

			LorlaRel.RENNORIX.IGIS_Viewer3D
				IGIS_ViewerWnd.fget_Viewer3D()
			{
				return this.fget_Viewer3D() ;
			}

			/// <inheritdoc cref="LorlaRel.RENNORIX.IGIS_ViewerWnd.Viewer3D"/>
			internal void fset_Viewer3D( LorlaRel.RENNORIX.IGIS_Viewer3D value )
			{
				// The reference is stored with no setup or freeing. It replaces any existing 3D
				// viewer without calling InitialRedraw, without changing DoubleBuffered and
				// without notifying subscribers.
				FViewer3D = value;
			}

			void
				IGIS_ViewerWnd.fset_Viewer3D( LorlaRel.RENNORIX.IGIS_Viewer3D value )
			{
				this.fset_Viewer3D( value ) ;
			}
		#endregion IGIS_ViewerWnd

		#region DRAROVEL_ViewerWnd
		#region OnClick
		/// <summary>
		/// Handles a Control.DoubleClicked event.
		/// </summary>
		/// <param name="_event">Event parameters.</param>
		protected override void OnDoubleClick( EventArgs _event )
		{
			// The override adds nothing and passes the event to the base handler.
			base.OnDoubleClick( _event ) ;
		}
		#endregion OnClick

		#region OnKeyDown
		/// <summary>
		/// Handles a Control.KeyDown event.
		/// </summary>
		/// <param name="_event">Event parameters.</param>
		protected override void OnKeyDown( KeyEventArgs _event ) {
			// The user's key-down handler runs first. If it sets Handled, the base handler is
			// skipped, so the standard KeyDown event is not raised for that key.
			if ( FOnKeyDown != null )
			{
			 	FOnKeyDown( this, _event );
			 	if ( _event.Handled ) return ;
			}
			base.OnKeyDown( _event );
		}
		#endregion OnKeyDown

		#region OnKeyPress
		/// <summary>
		/// Handles a Control.KeyPress event.
		/// </summary>
		/// <param name="_event">Event parameters.</param>
		protected override void OnKeyPress( KeyPressEventArgs _event ) {
			// The user's key-press handler runs first. If it marks the event handled, the base
			// KeyPress handling and its subscribers are skipped.
			if ( FOnKeyPress != null )
			{
			 	FOnKeyPress( this, _event );
			 	if ( _event.Handled ) return ;
			}
			base.OnKeyPress( _event );
		}
		#endregion OnKeyPress
		#endregion DRAROVEL_ViewerWnd
		#endregion public
	}
}
