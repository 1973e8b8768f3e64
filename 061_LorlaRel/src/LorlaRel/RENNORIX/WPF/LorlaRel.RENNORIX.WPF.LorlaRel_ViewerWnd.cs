/*
 * Partial WPF Panel for a map viewer that keeps its view settings in the VTWi object and drives
 * input and redraw through ATWK. Each property is exposed as an internal fget/fset pair, and an
 * explicit IGIS_Viewer or IGIS_ViewerWnd implementation forwards to that pair, so internal and
 * interface callers share one code path. The zoom setters, the mode setter, the renderer setter
 * and the 3D switch do extra work beyond storing the value. Mouse, touch and manipulation handlers
 * first report raw input to ATWK's gesture methods. They then apply guards and dispatch to a
 * per-mode handler, chosen by UTEy, with a context struct passed by ref.
 */
#pragma warning disable 1591

using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System.ComponentModel;

using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WPF;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.WPF {
	/// <summary>
	/// Viewer class.
	/// </summary>
	public partial class DRAROVEL_ViewerWnd : Panel , IGIS_Viewer , IGIS_ViewerParent , IGIS_ViewerWnd
	{
		#region property mirrors

			#region internal property mirrors

		/// <summary>
		/// Pattern used by every mirror below: the internal accessor reads or writes the matching
		/// VTWi member, and the explicit interface member that follows only forwards to it, so
		/// changing behaviour means editing the internal method.
		/// </summary>
		internal double fget_Level()
		{
			return VTWi.Level ;
		}
		double IGIS_Viewer.fget_Level()
		   {
			   return fget_Level();
		   }
		   internal void fset_Level( double _value )
		   {
			   VTWi.Level= _value ;
		   }
		void IGIS_Viewer.fset_Level( double _value )
		   {
			   fset_Level( _value );
		   }
		internal DRAROVEL_MultiUser fget_MultiUserMode()
		{
			return VTWi.MultiUserMode ;
		}
		DRAROVEL_MultiUser IGIS_Viewer.fget_MultiUserMode()
		   {
			   return fget_MultiUserMode();
		   }
		   internal void fset_MultiUserMode( DRAROVEL_MultiUser _value )
		   {
			   VTWi.MultiUserMode= _value ;
		   }
		void IGIS_Viewer.fset_MultiUserMode( DRAROVEL_MultiUser _value )
		   {
			   fset_MultiUserMode( _value );
		   }
		internal int fget_OverlappedExtentMargin()
		{
			return VTWi.OverlappedExtentMargin ;
		}
		int IGIS_Viewer.fget_OverlappedExtentMargin()
		   {
			   return fget_OverlappedExtentMargin();
		   }
		   internal void fset_OverlappedExtentMargin( int _value )
		   {
			   VTWi.OverlappedExtentMargin= _value ;
		   }
		void IGIS_Viewer.fset_OverlappedExtentMargin( int _value )
		   {
			   fset_OverlappedExtentMargin( _value );
		   }
		/// <summary>
		/// PPI has only a getter here, so neither this class nor the interface mirror can change
		/// it.
		/// </summary>
		internal int fget_PPI()
		{
			return VTWi.PPI ;
		}
		int IGIS_Viewer.fget_PPI()
		   {
			   return fget_PPI();
		   }
		internal int fget_DelayedUpdate()
		{
			return VTWi.DelayedUpdate ;
		}
		int IGIS_Viewer.fget_DelayedUpdate()
		   {
			   return fget_DelayedUpdate();
		   }
		   /// <summary>
		   /// Besides storing the value in VTWi, this setter pushes it to ATWK as its delay time.
		   /// </summary>
		   internal void fset_DelayedUpdate( int _value )
		   {
			   VTWi.DelayedUpdate= _value ;
			// The value is read back from VTWi rather than taken from _value, so ATWK gets
			// whatever VTWi holds after the assignment.
			ATWK.DelayedTime = (uint)VTWi.DelayedUpdate ;

		   }
		void IGIS_Viewer.fset_DelayedUpdate( int _value )
		   {
			   fset_DelayedUpdate( _value );
		   }
		internal int fget_ProgressiveUpdate()
		{
			return VTWi.ProgressiveUpdate ;
		}
		int IGIS_Viewer.fget_ProgressiveUpdate()
		   {
			   return fget_ProgressiveUpdate();
		   }
		   internal void fset_ProgressiveUpdate( int _value )
		   {
			   VTWi.ProgressiveUpdate= _value ;
		   }
		void IGIS_Viewer.fset_ProgressiveUpdate( int _value )
		   {
			   fset_ProgressiveUpdate( _value );
		   }
		internal DRAROVEL_ConfigAbstract fget_ProjectFile()
		{
			return VTWi.ProjectFile ;
		}
		DRAROVEL_ConfigAbstract IGIS_Viewer.fget_ProjectFile()
		   {
			   return fget_ProjectFile();
		   }
		   internal void fset_ProjectFile( DRAROVEL_ConfigAbstract _value )
		   {
			   VTWi.ProjectFile= _value ;
		   }
		void IGIS_Viewer.fset_ProjectFile( DRAROVEL_ConfigAbstract _value )
		   {
			   fset_ProjectFile( _value );
		   }
		/// <summary>
		/// ProjectName is read-only through this class.
		/// </summary>
		internal string fget_ProjectName()
		{
			return VTWi.ProjectName ;
		}
		string IGIS_Viewer.fget_ProjectName()
		   {
			   return fget_ProjectName();
		   }
		internal bool fget_RestrictedDrag()
		{
			return VTWi.RestrictedDrag ;
		}
		bool IGIS_Viewer.fget_RestrictedDrag()
		   {
			   return fget_RestrictedDrag();
		   }
		   internal void fset_RestrictedDrag( bool _value )
		   {
			   VTWi.RestrictedDrag= _value ;
		   }
		void IGIS_Viewer.fset_RestrictedDrag( bool _value )
		   {
			   fset_RestrictedDrag( _value );
		   }
		internal DRAROVEL_Extent fget_RestrictedExtent()
		{
			return VTWi.RestrictedExtent ;
		}
		DRAROVEL_Extent IGIS_Viewer.fget_RestrictedExtent()
		   {
			   return fget_RestrictedExtent();
		   }
		   internal void fset_RestrictedExtent( DRAROVEL_Extent _value )
		   {
			   VTWi.RestrictedExtent= _value ;
		   }
		void IGIS_Viewer.fset_RestrictedExtent( DRAROVEL_Extent _value )
		   {
			   fset_RestrictedExtent( _value );
		   }
		internal double fget_RotationAngle()
		{
			return VTWi.RotationAngle ;
		}
		double IGIS_Viewer.fget_RotationAngle()
		   {
			   return fget_RotationAngle();
		   }
		   internal void fset_RotationAngle( double _value )
		   {
			   VTWi.RotationAngle= _value ;
		   }
		void IGIS_Viewer.fset_RotationAngle( double _value )
		   {
			   fset_RotationAngle( _value );
		   }
		internal DRAROVEL_Point fget_RotationPoint()
		{
			return VTWi.RotationPoint ;
		}
		DRAROVEL_Point IGIS_Viewer.fget_RotationPoint()
		   {
			   return fget_RotationPoint();
		   }
		   internal void fset_RotationPoint( DRAROVEL_Point _value )
		   {
			   VTWi.RotationPoint= _value ;
		   }
		void IGIS_Viewer.fset_RotationPoint( DRAROVEL_Point _value )
		   {
			   fset_RotationPoint( _value );
		   }
		internal double fget_ScaleAsFloat()
		{
			return VTWi.ScaleAsFloat ;
		}
		double IGIS_Viewer.fget_ScaleAsFloat()
		   {
			   return fget_ScaleAsFloat();
		   }
		   internal void fset_ScaleAsFloat( double _value )
		   {
			   VTWi.ScaleAsFloat= _value ;
		   }
		void IGIS_Viewer.fset_ScaleAsFloat( double _value )
		   {
			   fset_ScaleAsFloat( _value );
		   }
		internal string fget_ScaleAsText()
		{
			return VTWi.ScaleAsText ;
		}
		string IGIS_Viewer.fget_ScaleAsText()
		   {
			   return fget_ScaleAsText();
		   }
		   internal void fset_ScaleAsText( string _value )
		   {
			   VTWi.ScaleAsText= _value ;
		   }
		void IGIS_Viewer.fset_ScaleAsText( string _value )
		   {
			   fset_ScaleAsText( _value );
		   }
		internal DRAROVEL_Color fget_SelectionGisColor()
		{
			return VTWi.SelectionGisColor ;
		}
		DRAROVEL_Color IGIS_Viewer.fget_SelectionGisColor()
		   {
			   return fget_SelectionGisColor();
		   }
		   internal void fset_SelectionGisColor( DRAROVEL_Color _value )
		   {
			   VTWi.SelectionGisColor= _value ;
		   }
		void IGIS_Viewer.fset_SelectionGisColor( DRAROVEL_Color _value )
		   {
			   fset_SelectionGisColor( _value );
		   }
		internal bool fget_SelectionOutlineOnly()
		{
			return VTWi.SelectionOutlineOnly ;
		}
		bool IGIS_Viewer.fget_SelectionOutlineOnly()
		   {
			   return fget_SelectionOutlineOnly();
		   }
		   internal void fset_SelectionOutlineOnly( bool _value )
		   {
			   VTWi.SelectionOutlineOnly= _value ;
		   }
		void IGIS_Viewer.fset_SelectionOutlineOnly( bool _value )
		   {
			   fset_SelectionOutlineOnly( _value );
		   }
		internal int fget_SelectionTransparency()
		{
			return VTWi.SelectionTransparency ;
		}
		int IGIS_Viewer.fget_SelectionTransparency()
		   {
			   return fget_SelectionTransparency();
		   }
		   internal void fset_SelectionTransparency( int _value )
		   {
			   VTWi.SelectionTransparency= _value ;
		   }
		void IGIS_Viewer.fset_SelectionTransparency( int _value )
		   {
			   fset_SelectionTransparency( _value );
		   }
		internal int fget_SelectionWidth()
		{
			return VTWi.SelectionWidth ;
		}
		int IGIS_Viewer.fget_SelectionWidth()
		   {
			   return fget_SelectionWidth();
		   }
		   internal void fset_SelectionWidth( int _value )
		   {
			   VTWi.SelectionWidth= _value ;
		   }
		void IGIS_Viewer.fset_SelectionWidth( int _value )
		   {
			   fset_SelectionWidth( _value );
		   }
		/// <summary>
		/// SystemPPI is read-only through this class, like PPI.
		/// </summary>
		internal int fget_SystemPPI()
		{
			return VTWi.SystemPPI ;
		}
		int IGIS_Viewer.fget_SystemPPI()
		   {
			   return fget_SystemPPI();
		   }
		internal double fget_TemporaryScaleInternal()
		{
			return VTWi.TemporaryScaleInternal ;
		}
		double IGIS_Viewer.fget_TemporaryScaleInternal()
		   {
			   return fget_TemporaryScaleInternal();
		   }
		   internal void fset_TemporaryScaleInternal( double _value )
		   {
			   VTWi.TemporaryScaleInternal= _value ;
		   }
		void IGIS_Viewer.fset_TemporaryScaleInternal( double _value )
		   {
			   fset_TemporaryScaleInternal( _value );
		   }
		internal DRAROVEL_Extent fget_TemporaryVisibleExtent()
		{
			return VTWi.TemporaryVisibleExtent ;
		}
		DRAROVEL_Extent IGIS_Viewer.fget_TemporaryVisibleExtent()
		   {
			   return fget_TemporaryVisibleExtent();
		   }
		   internal void fset_TemporaryVisibleExtent( DRAROVEL_Extent _value )
		   {
			   VTWi.TemporaryVisibleExtent= _value ;
		   }
		void IGIS_Viewer.fset_TemporaryVisibleExtent( DRAROVEL_Extent _value )
		   {
			   fset_TemporaryVisibleExtent( _value );
		   }
		internal IGIS_ViewerParent fget_ViewerParent()
		{
			return VTWi.ViewerParent ;
		}
		IGIS_ViewerParent IGIS_Viewer.fget_ViewerParent()
		   {
			   return fget_ViewerParent();
		   }
		internal IGIS_ViewerParent fget_ViewerParentRoot()
		{
			return VTWi.ViewerParentRoot ;
		}
		IGIS_ViewerParent IGIS_Viewer.fget_ViewerParentRoot()
		   {
			   return fget_ViewerParentRoot();
		   }
		internal DRAROVEL_Point fget_Viewport()
		{
			return VTWi.Viewport ;
		}
		DRAROVEL_Point IGIS_Viewer.fget_Viewport()
		   {
			   return fget_Viewport();
		   }
		   internal void fset_Viewport( DRAROVEL_Point _value )
		   {
			   VTWi.Viewport= _value ;
		   }
		void IGIS_Viewer.fset_Viewport( DRAROVEL_Point _value )
		   {
			   fset_Viewport( _value );
		   }
		internal DRAROVEL_Extent fget_VisibleExtent()
		{
			return VTWi.VisibleExtent ;
		}
		DRAROVEL_Extent IGIS_Viewer.fget_VisibleExtent()
		   {
			   return fget_VisibleExtent();
		   }
		   internal void fset_VisibleExtent( DRAROVEL_Extent _value )
		   {
			   VTWi.VisibleExtent= _value ;
		   }
		void IGIS_Viewer.fset_VisibleExtent( DRAROVEL_Extent _value )
		   {
			   fset_VisibleExtent( _value );
		   }
		internal bool fget_UponDestroy()
		{
			return VTWi.UponDestroy ;
		}
		bool IGIS_Viewer.fget_UponDestroy()
		   {
			   return fget_UponDestroy();
		   }
		internal bool fget_UseAnimations()
		{
			return VTWi.UseAnimations ;
		}
		bool IGIS_Viewer.fget_UseAnimations()
		   {
			   return fget_UseAnimations();
		   }
		   internal void fset_UseAnimations( bool _value )
		   {
			   VTWi.UseAnimations= _value ;
		   }
		void IGIS_Viewer.fset_UseAnimations( bool _value )
		   {
			   fset_UseAnimations( _value );
		   }
		internal bool fget_UseRTree()
		{
			return VTWi.UseRTree ;
		}
		bool IGIS_Viewer.fget_UseRTree()
		   {
			   return fget_UseRTree();
		   }
		   internal void fset_UseRTree( bool _value )
		   {
			   VTWi.UseRTree= _value ;
		   }
		void IGIS_Viewer.fset_UseRTree( bool _value )
		   {
			   fset_UseRTree( _value );
		   }
		internal double fget_Zoom()
		{
			return VTWi.Zoom ;
		}
		double IGIS_Viewer.fget_Zoom()
		   {
			   return fget_Zoom();
		   }
		/// <summary>
		/// Zooms relative to the current value: the factor passed to DoZoom is new over old, e.g.
		/// current 2 and requested 4 give a factor of 2. Returns without change when the viewer is
		/// empty or SynchronizePaint(true) fails.
		/// </summary>
		internal virtual void fset_Zoom( double _value )
		{
				if( IsEmpty ) return;

				if( !SynchronizePaint( true ) )
					return;

			double saveZoom = VTWi.Zoom ;

			// The zoom is anchored at the screen position of CenterPtg, so the centre of the view
			// stays where it is.
			System.Drawing.Point p = MapToScreen( CenterPtg ) ;
			ATWK.DoZoom( p.X, p.Y, _value / saveZoom, true, false ) ;
			
			 // Stored only after DoZoom, because the ratio above must be computed from the old
			 // value.
			 VTWi.Zoom= _value ;
		}
		void IGIS_Viewer.fset_Zoom( double _value )
		   {
			   fset_Zoom( _value );
		   }
		internal double fget_ZoomEx()
		{
			return VTWi.ZoomEx ;
		}
		double IGIS_Viewer.fget_ZoomEx()
		   {
			   return fget_ZoomEx();
		   }
		/// <summary>
		/// Same steps as fset_Zoom, but the ratio and the stored value use ZoomEx.
		/// </summary>
		internal virtual void fset_ZoomEx( double _value )
		{
				if( IsEmpty ) return;

				if( !SynchronizePaint( true ) )
					return;

			double saveZoom = VTWi.ZoomEx ;

			System.Drawing.Point p = MapToScreen( CenterPtg ) ;
			ATWK.DoZoom( p.X, p.Y, _value / saveZoom, true, false ) ;
			
			 VTWi.ZoomEx= _value ;
		}
		void IGIS_Viewer.fset_ZoomEx( double _value )
		   {
			   fset_ZoomEx( _value );
		   }
		internal IGIS_Viewer fget_MasterViewer()
		{
			return VTWi.MasterViewer ;
		}
		IGIS_Viewer IGIS_Viewer.fget_MasterViewer()
		   {
			   return fget_MasterViewer();
		   }
		   internal void fset_MasterViewer( IGIS_Viewer _value )
		   {
			   VTWi.MasterViewer= _value ;
		   }
		void IGIS_Viewer.fset_MasterViewer( IGIS_Viewer _value )
		   {
			   fset_MasterViewer( _value );
		   }

			#endregion // internal property mirrors

		#endregion // property mirrors
		#region properties

			#region internal properties

		/// <summary>
		/// Plain accessor pairs over backing fields; only the setters noted below have side
		/// effects.
		/// </summary>
		internal bool uTyv()
		{
			return ATEu;
			}
		internal void rTys(bool _value)
		{
			ATEu = _value;
			}
		internal int DTyg()
		{
			return BTEJ;
			}
		internal void bTyU(int _value)
		{
			BTEJ = _value;
			}
		internal DRAROVEL_ViewerMode kTy0()
		{
			return UTEy;
			}
		/// <summary>
		/// Mode setter: the cursor, manipulation support and the editor's enabled state all follow
		/// the new mode, and the editor is enabled only in Edit mode.
		/// </summary>
		internal void CTy3(DRAROVEL_ViewerMode _value)
		{
			DRAROVEL_ViewerWnd self = this;
	// Captured before UTEy is overwritten, because the repaint decision at the end needs the
	// previous mode.
	bool wasEdit = UTEy == DRAROVEL_ViewerMode.Edit;
	UTEy = _value;
	self.assignCursor();
	// Clears the three flags tested by the mouse-move and manipulation handlers, so nothing
	// carries over from the previous mode.
	LTEW = false;
	zTEE = false;
	STEY = false;
	self.enableManipulation();
	self.Editor.ViewerEnabled = UTEy == DRAROVEL_ViewerMode.Edit;

	// The routed event gTY3 is raised only when aTIq is set.
	if( aTIq != null )
		self.RaiseEvent( new System.Windows.RoutedEventArgs( gTY3 ) ) ;

	// The editor layer is invalidated when leaving Edit mode while the editor is no longer in
	// edit, or when entering Edit mode with tracking shown and a snap layer assigned.
	if( (!self.Editor.InEdit && wasEdit) || ((UTEy == DRAROVEL_ViewerMode.Edit) && self.Editor.ShowTracking && (self.Editor.SnapLayer != null)) )
		self.InvalidateEditor( true );
			}
		/// <summary>
		/// Stores the 3D mode, calls NTyL, then refreshes the 3D cursor, in that order.
		/// </summary>
		internal void lTym(DRAROVEL_Viewer3DMode _value)
		{
			DRAROVEL_ViewerWnd self = this;
	FTEG = _value;
	self.NTyL();
	self.assignCursor3D();
			}
		internal System.Windows.Input.MouseButton rTy8()
		{
			return YTEM;
			}
		internal void aTyB(System.Windows.Input.MouseButton _value)
		{
			YTEM = _value;
			}
		internal DRAROVEL_RendererAbstract TTyi()
		{
			return xTWe;
			}
		/// <summary>
		/// A null renderer is ignored, so this setter cannot clear the current renderer.
		/// </summary>
		internal void CTye(DRAROVEL_RendererAbstract _value)
		{
			if (_value == null)
		return;

	// The field is copied into an object local because FreeObject takes an object by ref; the
	// freed result is written back before the new renderer is assigned.
	object tmp_ = xTWe;
	LorlaRel.RTL.__Global.FreeObject( ref tmp_ );
	xTWe = (DRAROVEL_RendererAbstract)tmp_;
	xTWe = _value;
			}
		/// <summary>
		/// Builds a new WPF Color from the four channels of VTWi.SelectionGisColor on each call;
		/// bTyK does the reverse conversion.
		/// </summary>
		internal System.Windows.Media.Color hTyQ()
		{
			return System.Windows.Media.Color.FromArgb(
		VTWi.SelectionGisColor.A,
		VTWi.SelectionGisColor.R,
		VTWi.SelectionGisColor.G,
		VTWi.SelectionGisColor.B
	) ;
			}
		internal void bTyK(System.Windows.Media.Color _value)
		{
			VTWi.SelectionGisColor = DRAROVEL_Color.FromARGB(
		_value.A, _value.R, _value.G, _value.B
	) ;
			}

		#endregion // internal properties

		#region LorlaRel.RENNORIX.IGIS_ViewerWnd

		/// <summary>
		/// Reports 3D only when the 3D window exists and its API says 3D is on, so it is false
		/// before the first switch to 3D.
		/// </summary>
		internal bool fget_View3D()
		{
			return ( ITWB != null ) && ( ITWB.API.View3D ) ;
		}
		bool IGIS_ViewerWnd.fget_View3D()
		   {
			   return fget_View3D();
		   }
		   /// <summary>
		   /// Switches between this 2D panel and a sibling 3D window by swapping visibility and
		   /// copying layout between them.
		   /// </summary>
		   internal void fset_View3D( bool _value )
		   {
			   var self = this as DRAROVEL_ViewerWnd ;
	
	// Early exits: enabling when already in 3D, enabling on an empty viewer, or when the global
	// flag is set.
	if( _value && self.View3D ) return ;
	if( _value && self.IsEmpty ) return ;
	// True when disabling while not in 3D, so there is nothing to turn off.
	if( !(_value || self.View3D ) ) return ;
	if( LorlaRel.RENNORIX.__Global.le9SqrAZvawtICLF ) return ;

	if( _value ) {
		// The 3D window is created only once and reused on later switches; its background comes
		// from VTWi.Color.
		if (ITWB == null) {
			self.HourglassPrepare();
			ITWB = new DRAROVEL_ViewerWnd3D();
			ITWB.Background = new SolidColorBrush( System.Windows.Media.Color.FromArgb( VTWi.Color.A, VTWi.Color.R, VTWi.Color.G, VTWi.Color.B ) ) ;
			self.HourglassRelease();

			// When the parent is a Grid, the 3D window is inserted right after this panel in the
			// child order, or appended if this panel is last; with any other parent this code does
			// not add it anywhere.
			if ( self.Parent is System.Windows.Controls.Grid ) {
				System.Windows.Controls.Grid grid = ( self.Parent as System.Windows.Controls.Grid ) ;
				int found = grid.Children.IndexOf( this as System.Windows.UIElement ) ;
				if ( found < grid.Children.Count - 1 )
				     grid.Children.Insert( found + 1, ITWB as System.Windows.UIElement );
				else grid.Children.Add( ITWB as System.Windows.UIElement );
			}

			// Kept hidden until the swap further down.
			ITWB.Visibility = System.Windows.Visibility.Hidden ;
		}

		// WTEA holds what SetViewer returns; the disable branch hands it back to the 3D window.
		WTEA = ITWB.API.SetViewer( self.GetViewer() ) as DRAROVEL_Viewer ;

		// Layout is copied so the 3D window covers the same area as this panel.
		ITWB.Width                 = self.Width                 ; 
		ITWB.Height                = self.Height                ; 
		ITWB.Margin                = self.Margin                ; 
		ITWB.HorizontalAlignment   = self.HorizontalAlignment   ; 
		ITWB.VerticalAlignment     = self.VerticalAlignment     ; 

		ITWB.UpdateLayout() ;

		ITWB.API.View3D = true ;
		// Only one of the two views is visible at a time.
		self.Visibility = System.Windows.Visibility.Hidden ;
		ITWB.Visibility = System.Windows.Visibility.Visible ;

		self.assignCursor3D();
	}
	else {
		// Layout is copied back, so size or margin changes made while in 3D carry over to the 2D
		// panel.
		self.Width                = ITWB.Width                ; 
		self.Height               = ITWB.Height               ; 
		self.Margin               = ITWB.Margin               ; 
		self.HorizontalAlignment  = ITWB.HorizontalAlignment  ; 
		self.VerticalAlignment    = ITWB.VerticalAlignment    ; 

		self.UpdateLayout() ;

		ITWB.API.View3D = false ;
		ITWB.API.SetViewer( WTEA ) ;
		self.SetViewer( self.GetViewer() ) ;
		ITWB.Visibility = System.Windows.Visibility.Hidden ;
		self.Visibility = System.Windows.Visibility.Visible ;

		// The whole map is invalidated under Lock; the finally block makes sure Unlock runs even
		// if invalidation throws.
		self.Lock();
		try {
			self.InvalidateWholeMap() ;
		}
		finally {
			self.Unlock();
		}
		self.enableManipulation();
	}
		   }
		void IGIS_ViewerWnd.fset_View3D( bool _value )
		   {
			   fset_View3D( _value );
		   }
		/// <summary>
		/// While in 3D, returns the 3D window's own viewer; otherwise returns whatever was last set
		/// through fset_Viewer3D.
		/// </summary>
		internal virtual IGIS_Viewer3D fget_Viewer3D()
		{
			IGIS_Viewer3D result ;
	
	if( View3D )
		result = ITWB.API.Viewer3D ;
	else
		result = aTEa ;
	
	return result ;
		}
		IGIS_Viewer3D IGIS_ViewerWnd.fget_Viewer3D()
		   {
			   return fget_Viewer3D();
		   }
		/// <summary>
		/// Only stores aTEa, which fget_Viewer3D returns only while not in 3D.
		/// </summary>
		internal void fset_Viewer3D( IGIS_Viewer3D _viewer )
		{
			 aTEa = _viewer ;
		}
		void IGIS_ViewerWnd.fset_Viewer3D( IGIS_Viewer3D _viewer )
		   {
			   fset_Viewer3D( _viewer );
		   }

		#endregion // LorlaRel.RENNORIX.IGIS_ViewerWnd
		internal System.Windows.Media.Color dTyz()
		{
			return System.Windows.Media.Color.FromArgb(
	VTWi.Color.A,
	VTWi.Color.R,
	VTWi.Color.G,
	VTWi.Color.B
) ;
			}
		/// <summary>
		/// The change test compares with cTEd, the last colour passed to this method, not with
		/// VTWi.Color. VTWi.Color is always overwritten, but a repaint is requested only when the
		/// colour differs.
		/// </summary>
		internal void jTGb(System.Windows.Media.Color _value)
		{
			DRAROVEL_ViewerWnd self = this;
	bool changed = _value != cTEd;
	cTEd = _value;
	VTWi.Color = DRAROVEL_Color.FromARGB(
		_value.A, _value.R, _value.G, _value.B
	) ;

	if (changed)
		self.InvalidateVisual();
			}
		/// <summary>
		/// Size-change handler. When XTEm is set it hands off to VTGX and does nothing else.
		/// Otherwise it passes KeepScale to ATWK, cancels the pending update, repaints, and
		/// schedules a delayed update if the viewer has content.
		/// </summary>
		internal void NTG5(object _sender, System.Windows.SizeChangedEventArgs _e)
		{
			DRAROVEL_ViewerWnd self = this;
	if (XTEm) {
		self.VTGX();
		return ;
	}

	ATWK.KeepScale = self.KeepScale ;
	ATWK.UpdateCancel();
	self.InvalidateVisual();
	if (!self.IsEmpty) ATWK.UpdateDelayed();
			}
		/// <summary>
		/// Mouse-down handler. While painting, it only cancels an optional update. Otherwise it
		/// reports the press to ATWK and runs the guards below, then dispatches to the handler for
		/// the current mode.
		/// </summary>
		internal void OTGp(object _sender, System.Windows.Input.MouseButtonEventArgs _e)
		{
			DRAROVEL_ViewerWnd self = this;
	MouseDownContext ctx = default( MouseDownContext ) ;
	ctx.vi = this ;
	ctx._e = _e;

	if (self.InPaint) {
	    ATWK.UpdateCancelOptional();
	    return ;
	}

	ctx.pt = ctx._e.MouseDevice.GetPosition( this as System.Windows.IInputElement );
	ctx.pointer = self.getPointerMode();

	// WTY5 is set by the touch-down handler after it has already sent GestureMouseDown, so the
	// mouse-down that follows from the same touch does not report it a second time.
	if ( !WTY5 )
		ATWK.GestureMouseDown(
			(Keyboard.Modifiers & System.Windows.Input.ModifierKeys.Shift) == System.Windows.Input.ModifierKeys.Shift,
			(Keyboard.Modifiers & System.Windows.Input.ModifierKeys.Alt) == System.Windows.Input.ModifierKeys.Alt,
			(Keyboard.Modifiers & System.Windows.Input.ModifierKeys.Control) == System.Windows.Input.ModifierKeys.Control,
			ctx._e.LeftButton == MouseButtonState.Pressed,
			ctx._e.RightButton == MouseButtonState.Pressed,
			ctx._e.MiddleButton == MouseButtonState.Pressed,
			ctx.pointer == DRAROVEL_PointerMode.Touch,
			ctx.pointer == DRAROVEL_PointerMode.Pen,
			ctx.pt.X, ctx.pt.Y
		);

    // InPaint is checked again after the gesture call; painting blocks the click here unless
    // TiledPaint is on.
    if (((self.TiledPaint == false) && self.InPaint))
		return;

	// Only the button stored in YTEM gets through. For example, with YTEM set to Left a right
	// click returns here, while buttons not listed (the X buttons) pass on.
	switch( (int ) ctx._e.ChangedButton ) {
		case ( int ) MouseButton.Left   : if( YTEM != MouseButton.Left   ) return ; break ;
		case ( int ) MouseButton.Middle : if( YTEM != MouseButton.Middle ) return ; break ;
		case ( int ) MouseButton.Right  : if( YTEM != MouseButton.Right  ) return ; break ;
	}

	if( VTWi.IsEmpty ) return ;
	if( ATWK.GestureActive() ) return ;

	self.assignCursor();

	// A true result from UpdateCancelOptional means the click was used to cancel an update, so it
	// is not dispatched.
	if (ATWK.UpdateCancelOptional()) return;
	if (self.IsBusy) return;
	switch (UTEy) {
		case DRAROVEL_ViewerMode.Drag:
			tTWO( ref ctx);
			break;
		case DRAROVEL_ViewerMode.Zoom:
			fTWX( ref ctx);
			break;
		case DRAROVEL_ViewerMode.ZoomEx:
			nTWR( ref ctx);
			break;
		case DRAROVEL_ViewerMode.Select:
			GTWP( ref ctx);
			break;
		case DRAROVEL_ViewerMode.Edit:
			UTWt( ref ctx);
			break;
		case DRAROVEL_ViewerMode.UserDefined:
			FTWo( ref ctx);
			break;
	}
			}
		/// <summary>
		/// Mouse-move handler. Unlike mouse-down, every move on a non-empty viewer is reported to
		/// ATWK before any other check.
		/// </summary>
		internal void aTGV(object _sender, System.Windows.Input.MouseEventArgs _e)
		{
			DRAROVEL_ViewerWnd self = this;
	MouseMoveContext ctx = default( MouseMoveContext );
	ctx.vj = this ;

	if ( VTWi.IsEmpty ) return ;

	self.assignCursor();
	ctx.pt = _e.MouseDevice.GetPosition( this as System.Windows.IInputElement ) ;

	DRAROVEL_PointerMode pointer = self.getPointerMode();

	ATWK.GestureMouseMove(
		(Keyboard.Modifiers & System.Windows.Input.ModifierKeys.Shift) == System.Windows.Input.ModifierKeys.Shift,
		(Keyboard.Modifiers & System.Windows.Input.ModifierKeys.Alt) == System.Windows.Input.ModifierKeys.Alt,
		(Keyboard.Modifiers & System.Windows.Input.ModifierKeys.Control) == System.Windows.Input.ModifierKeys.Control,
		_e.LeftButton == MouseButtonState.Pressed,
		_e.RightButton == MouseButtonState.Pressed,
		_e.MiddleButton == MouseButtonState.Pressed,
		pointer == DRAROVEL_PointerMode.Touch,
		pointer == DRAROVEL_PointerMode.Pen,
		ctx.pt.X, ctx.pt.Y
	);

	// With no modifier and no button down, the move is dropped while zTEE or LTEW is set. Those
	// flags stay set in that case, because the clearing below is never reached.
	if( !( ((Keyboard.Modifiers & System.Windows.Input.ModifierKeys.Control) == System.Windows.Input.ModifierKeys.Control) ||
	    ((Keyboard.Modifiers & System.Windows.Input.ModifierKeys.Alt) == System.Windows.Input.ModifierKeys.Alt) ||
	    ((Keyboard.Modifiers & System.Windows.Input.ModifierKeys.Shift) == System.Windows.Input.ModifierKeys.Shift) ||
	    ( _e.LeftButton      == MouseButtonState.Pressed ) ||
	    ( _e.RightButton     == MouseButtonState.Pressed ) ||
	    ( _e.MiddleButton    == MouseButtonState.Pressed ) ) ) {
	    if( zTEE || LTEW ) return ;
	}

	// With no button down but a modifier held, or with both flags already clear, the three flags
	// are reset before dispatch. For example, hovering with Shift held clears LTEW.
	if( !( ( _e.LeftButton == MouseButtonState.Pressed ) ||
	    ( _e.RightButton == MouseButtonState.Pressed ) ||
	    ( _e.MiddleButton == MouseButtonState.Pressed ) ) ) {
	    LTEW = false ;
        zTEE = false ;
        STEY = false ;
	}

	switch (UTEy) {
		case DRAROVEL_ViewerMode.Drag:
			PTWr( ref ctx);
			break;
		case DRAROVEL_ViewerMode.Zoom:
			TTWH( ref ctx);
			break;
		case DRAROVEL_ViewerMode.ZoomEx:
			rTWA( ref ctx);
			break;
		case DRAROVEL_ViewerMode.Select:
			WTWL( ref ctx);
			break;
		case DRAROVEL_ViewerMode.Edit:
			YTW6( ref ctx);
			break;
		case DRAROVEL_ViewerMode.UserDefined:
			gTWu( ref ctx);
			break;
	}
			}
		/// <summary>
		/// Mouse-up handler. It dispatches to the mode handler first and only then sends
		/// GestureMouseUp and GestureEnd(true). Returning early for an empty viewer, a button other
		/// than YTEM, or a busy viewer skips both gesture calls.
		/// </summary>
		internal void BTGq(object _sender, System.Windows.Input.MouseButtonEventArgs _e)
		{
			DRAROVEL_ViewerWnd self = this;
	HQT ctx = default( HQT ) ;
	ctx.vk = this ;

	if( VTWi.IsEmpty ) return ;

	ctx.pt = _e.MouseDevice.GetPosition( this as System.Windows.IInputElement ) ;
	DRAROVEL_PointerMode pointer = self.getPointerMode();

	switch( (int ) _e.ChangedButton ) {
		case ( int ) MouseButton.Left   : if( YTEM != MouseButton.Left   ) return ; break ;
		case ( int ) MouseButton.Middle : if( YTEM != MouseButton.Middle ) return ; break ;
		case ( int ) MouseButton.Right  : if( YTEM != MouseButton.Right  ) return ; break ;
	}
	if( self.IsBusy ) return;

	self.assignCursor();

	switch (UTEy) {
		case DRAROVEL_ViewerMode.Drag:
			JTWJ( ref ctx);
			break;
		case DRAROVEL_ViewerMode.Zoom:
			KTWd( ref ctx);
			break;
		case DRAROVEL_ViewerMode.ZoomEx:
			VTWy( ref ctx);
			break;
		case DRAROVEL_ViewerMode.Select:
			cTWG( ref ctx);
			break;
		case DRAROVEL_ViewerMode.Edit:
			HTWW( ref ctx);
			break;
		case DRAROVEL_ViewerMode.UserDefined:
			eTWE( ref ctx);
			break;
	}

	ATWK.GestureMouseUp(
		(Keyboard.Modifiers & System.Windows.Input.ModifierKeys.Shift) == System.Windows.Input.ModifierKeys.Shift,
		(Keyboard.Modifiers & System.Windows.Input.ModifierKeys.Alt) == System.Windows.Input.ModifierKeys.Alt,
		(Keyboard.Modifiers & System.Windows.Input.ModifierKeys.Control) == System.Windows.Input.ModifierKeys.Control,
		_e.LeftButton == MouseButtonState.Pressed,
		_e.RightButton == MouseButtonState.Pressed,
		_e.MiddleButton == MouseButtonState.Pressed,
		pointer == DRAROVEL_PointerMode.Touch,
		pointer == DRAROVEL_PointerMode.Pen,
		ctx.pt.X, ctx.pt.Y
	);

	ATWK.GestureEnd(true);
			}
		/// <summary>
		/// Touch-down handler. WTY5 is reset on every touch. Only when manipulation is disabled is
		/// the touch reported to ATWK as a left-button press, and WTY5 is then set so the
		/// mouse-down handler does not report it again.
		/// </summary>
		internal void rTGN(object _sender, System.Windows.Input.TouchEventArgs _e)
		{
			DRAROVEL_ViewerWnd self = this;
	WTY5 = false;
    if ( !self.IsManipulationEnabled ) {
		WTY5 = true;
		System.Windows.Point p = _e.GetTouchPoint( this as System.Windows.IInputElement ).Position ;
	    DRAROVEL_PointerMode pointer = self.getPointerMode();
		ATWK.GestureMouseDown(
			(Keyboard.Modifiers & System.Windows.Input.ModifierKeys.Shift) == System.Windows.Input.ModifierKeys.Shift,
			(Keyboard.Modifiers & System.Windows.Input.ModifierKeys.Alt) == System.Windows.Input.ModifierKeys.Alt,
			(Keyboard.Modifiers & System.Windows.Input.ModifierKeys.Control) == System.Windows.Input.ModifierKeys.Control,
			true,
			false,
			false,
	    	pointer == DRAROVEL_PointerMode.Touch,
	    	pointer == DRAROVEL_PointerMode.Pen,
			p.X, p.Y
		);
		ATWK.UpdateCancel();
	}
			}
		/// <summary>
		/// Touch-up clears the flag so later real mouse presses are reported again.
		/// </summary>
		internal void DTGT(object _sender, System.Windows.Input.TouchEventArgs _e)
		{
			WTY5 = false;
			}
		/// <summary>
		/// Manipulation coordinates are made relative to this panel, and the event is left
		/// unhandled so other handlers still see it.
		/// </summary>
		internal void BTGc(object _sender, System.Windows.Input.ManipulationStartingEventArgs _e)
		{
			_e.ManipulationContainer = this as System.Windows.IInputElement ;
	_e.Handled = false;
			}
		/// <summary>
		/// Manipulation start: after the guards, reports a left-button press at the manipulation
		/// origin and cancels any pending update. It sets cTEL so the first delta runs the start
		/// logic, and records the manipulator count in vTE6.
		/// </summary>
		internal void MTG1(object _sender, System.Windows.Input.ManipulationStartedEventArgs _e)
		{
			DRAROVEL_ViewerWnd self = this;
    if ( self.InPaint ) return ;
    if ( VTWi.IsEmpty ) return ;
    if ( self.View3D ) return ;
	if( !self.isManipulationAllowed() )
		return ;

    System.Windows.Point p = _e.ManipulationOrigin;

	DRAROVEL_PointerMode pointer = self.getPointerMode();

	ATWK.GestureMouseDown(
		(Keyboard.Modifiers & System.Windows.Input.ModifierKeys.Shift) == System.Windows.Input.ModifierKeys.Shift,
		(Keyboard.Modifiers & System.Windows.Input.ModifierKeys.Alt) == System.Windows.Input.ModifierKeys.Alt,
		(Keyboard.Modifiers & System.Windows.Input.ModifierKeys.Control) == System.Windows.Input.ModifierKeys.Control,
		true,
		false,
		false,
	    pointer == DRAROVEL_PointerMode.Touch,
	    pointer == DRAROVEL_PointerMode.Pen,
		p.X, p.Y
	);
	ATWK.UpdateCancel();
	cTEL = true;
	vTE6 = self.countManipulators( _e.Manipulators ) ;
	_e.Handled = false;
			}
		/// <summary>
		/// Manipulation delta. In Edit mode, the first delta after a start goes to RTWf for a
		/// single manipulator or to fTWY for more. After that, STEY decides whether lTWC (one
		/// manipulator only) or MTWI runs. In other modes, fTWY runs on the first delta and MTWI
		/// runs on every delta.
		/// </summary>
		internal void TTGS(object _sender, System.Windows.Input.ManipulationDeltaEventArgs _e)
		{
			DRAROVEL_ViewerWnd self = this;
	ManipulationDeltaContext ctx = default( ManipulationDeltaContext ) ;
	ctx.vm = this ;
	ctx._e = _e ;

    if ( self.InPaint ) return ;
    if ( VTWi.IsEmpty ) return ;
    if ( self.View3D ) return ;

    ctx.pt = ctx._e.ManipulationOrigin ;
	ctx.pointer = self.getPointerMode();

	// When isManipulationAllowed fails in the middle of a manipulation, any active gesture is ended so it does not
	// stay open.
	if( !self.isManipulationAllowed() ) {
		if( ATWK.GestureActive() ) ATWK.GestureEnd( true );
		return ;
	}

	if( self.Mode == DRAROVEL_ViewerMode.Edit ) {
		int touchDevices ;
		if( cTEL ) {
			touchDevices =  self.countManipulators(ctx._e.Manipulators) ;
			if( touchDevices == 1 ) RTWf( ref ctx );
			else fTWY( ref ctx );
			cTEL = false ;
		}
		// The else below pairs with this if, so MTWI runs whenever STEY is false, including on the
		// first delta.
		if( STEY )
		{
			touchDevices =  self.countManipulators(ctx._e.Manipulators) ;
			if( touchDevices == 1 ) lTWC( ref ctx );
		}
		else
			MTWI( ref ctx );
	}
	else {
		// Outside Edit mode the manipulator count is not checked; fTWY runs once per manipulation.
		if ( cTEL ) {
			fTWY( ref ctx );
			cTEL = false ;
		}
		MTWI( ref ctx ) ;
	}
    // Left unhandled so the delta still routes to other listeners.
    ctx._e.Handled = false ;
			}
		#endregion // properties
		}
	}
