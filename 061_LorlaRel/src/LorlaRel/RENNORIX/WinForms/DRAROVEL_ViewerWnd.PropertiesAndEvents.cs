namespace LorlaRel.RENNORIX.WinForms {
    using System ;
    using System.Reflection ;
    using System.Windows.Forms ;

    using System.Drawing ;
    using LorlaRel.RTL ;
    using uOpenGL = LorlaRel.RENNORIX ;
    using Color = System.Drawing.Color ;
    using BitmapData = System.Drawing.Imaging.BitmapData ;
    
    using System.Drawing.Drawing2D ;
    using System.Drawing.Imaging ;
    using System.ComponentModel ;
    using System.IO;
    using Cursors = System.Windows.Forms.Cursors;

   /// <summary>
	/// Class holding a map content split into layers.<br/><br/>
    /// Delphi's equivalent: DRAROVEL_ViewerWnd.
	/// </summary>
    public partial class DRAROVEL_ViewerWnd : Panel,
                                  IGIS_Viewer, IGIS_ViewerParent, IGIS_ViewerWnd
    {

       #region Properties

        #region PropertiesHidden

        /// <summary>
		/// Get rectangle holding a drawing area (without Viewers extra elements).
        /// <br/><br/>
        /// Delphi's equivalent: FullDrawExtent.
		/// </summary>
        [Browsable( false )]
        public DRAROVEL_Extent FullDrawExtent {
            get {
                return fget_FullDrawExtent(  );
            }
        }

        /// <summary>
		/// Get HierarchyManager instance if current project is based on it.
        /// <br/><br/>
        /// Delphi's equivalent: Hierarchy.
		/// </summary>
        [Browsable( false )]
        public IGIS_HierarchyManager Hierarchy {
            get {
                return fget_Hierarchy(  );
            }
        }

        /// <summary>
        /// Checks if viewer is during painting.<br/><br/>
        /// Delphi's equivalent: InPaint.
        /// </summary>
        [Browsable( false )]
        public bool InPaint {
            get {
                return fget_InPaint(  );
            }
        }

        /// <summary>
		/// Check if viewer is during screen update.
        /// <br/><br/>
        /// Delphi's equivalent: IsBusy.
		/// </summary>
        [Browsable( false )]
        public bool IsBusy {
            get {
                return fget_IsBusy(  );
            }
        }

        /// <summary>
        /// Check if anything was opened in the viewer.<br/><br/>
        /// Delphi's equivalent: IsEmpty.
        /// </summary>
        [Browsable( false )]
        public bool IsEmpty {
            get {
                return fget_IsEmpty(  );
            }
        }

        /// <summary>
        /// Check if locked. If locked calling Lock() will return silently.<br/><br/>
        /// Delphi's equivalent: IsLocked.
        /// </summary>
        [Browsable( false )]
        public bool IsLocked {
            // When locked, a further call to Lock returns without effect, as the summary states.
            get {
                return fget_IsLocked(  );
            }
        }

        /// <summary>
        /// Check if topmost layer is on.<br/><br/>
        /// Delphi's equivalent: IsTopmost.
        /// </summary>
        [Browsable( false )]
        public bool IsTopmost {
            get {
                return fget_IsTopmost(  );
            }
        }

        /// <summary>
		/// List of maps/layers opened in the LorlaRel Map Viewer.<br/><br/>
        /// Delphi's equivalent: Items.
		/// </summary>
        [Browsable( false )]
        public TObjectList<DRAROVEL_LayerAbstract> Items {
            get {
                return fget_Items(  );
            }
        }

        /// <summary>
		/// Object which manages areas for labels placement.<br/><br/>
        /// Delphi's equivalent: LabelsReg.
		/// </summary>
        [Browsable( false )]
        public DRAROVEL_LabelsAreaAbstract LabelsReg {
            get {
                return fget_LabelsReg(  );
            }
        }

        /// <summary>
        /// Level of details.<br/><br/>
        /// Delphi's equivalent: Level.
        /// </summary>
        [Browsable( false )]
        [DefaultValue( 0d )]
        public double Level {
            get {
                return fget_Level(  );
            }
            set {
                fset_Level( value );
            }
        }

        /// <summary>
        /// Margin in pixels for an extent that is an overlap from surroundings Viewers. <br/><br/>
        /// Delphi's equivalent: OverlappedExtentMargin.
        /// </summary>
        [DefaultValue( 0 )]
        [Browsable( false )]
        public int OverlappedExtentMargin {
            get {
                return fget_OverlappedExtentMargin(  );
            }
            set {
                fset_OverlappedExtentMargin( value );
            }
        }

        /// <summary>
		/// Get number of pixels per inch available on screen.<br/><br/>
        /// Delphi's equivalent: PPI.
		/// </summary>
        [Browsable( false )]
        public int PPI {
            get {
                return fget_PPI(  );
            }
        }

        /// <summary>
        /// Project loaded to Viewer.<br/><br/>
        /// Delphi's equivalent: ProjectFile.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public DRAROVEL_ConfigAbstract ProjectFile {
            get {
                return fget_ProjectFile(  );
            }
            set {
                fset_ProjectFile( value );
            }
        }

        /// <summary>
		/// Get ProjectName.<br/><br/>
        /// Delphi's equivalent: ProjectName.
		/// </summary>
        [Browsable( false )]
        public string ProjectName {
            get {
                return fget_ProjectName(  );
            }
        }

        /// <summary>
        /// Restricted extent.<br/><br/>
        /// Delphi's equivalent: RestrictedExtent.
        /// </summary>
        [Browsable( false )]
        public DRAROVEL_Extent RestrictedExtent {
            get {
                return fget_RestrictedExtent(  );
            }
            set {
                fset_RestrictedExtent( value );
            }
        }

        /// <summary>
        /// Rotation angle.<br/><br/>
        /// Delphi's equivalent: RotationAngle.
        /// </summary>
        [Browsable( false )]
        [DefaultValue( 0d )]
        public double RotationAngle {
            get {
                return fget_RotationAngle(  );
            }
            set {
                fset_RotationAngle( value );
            }
        }

        /// <summary>
        /// Center of rotation in meters.<br/><br/>
        /// Delphi's equivalent: RotationPoint.
        /// </summary>
        [Browsable( false )]
        public DRAROVEL_Point RotationPoint {
            get {
                return fget_RotationPoint(  );
            }
            set {
                fset_RotationPoint( value );
            }
        }

        /// <summary>
        /// Map scale.<br/><br/>
        /// Delphi's equivalent: ScaleAsFloat.
        /// </summary>
        [DefaultValue( 1d )]
        [Browsable( false )]
        public double ScaleAsFloat {
            get {
                return fget_ScaleAsFloat(  );
            }
            set {
                fset_ScaleAsFloat( value );
            }
        }

        /// <summary>
        /// Map scale.<br/><br/>
        /// Delphi's equivalent: ScaleAsText.
        /// </summary>
        [DefaultValue( "1:1" )]
        [Browsable( false )]
        public string ScaleAsText {
            get {
                return fget_ScaleAsText(  );
            }
            set {
                fset_ScaleAsText( value );
            }
        }

        /// <summary>
        /// Selection color.<br/><br/>
        /// Delphi's equivalent: SelectionGisColor.
        /// </summary>
        [Browsable( false )]
        public DRAROVEL_Color SelectionGisColor {
            get {
                return fget_SelectionGisColor(  );
            }
            set {
                fset_SelectionGisColor( value );
            }
        }

        /// <summary>
		/// Get system number of ppi.
        /// <br/><br/>
        /// Delphi's equivalent: SystemPPI.
		/// </summary>
        [Browsable( false )]
        public int SystemPPI {
            get {
                return fget_SystemPPI(  );
            }
        }

        /// <summary>
		/// Get/set the temporary scale for sheets.
        /// <br/><br/>
        /// Delphi's equivalent: TemporaryScaleInternal.
		/// </summary>
        [Browsable( false )]
        [DefaultValue( 0d )]
        public double TemporaryScaleInternal {
            get {
                return fget_TemporaryScaleInternal(  );
            }
            set {
                fset_TemporaryScaleInternal( value );
            }
        }

        /// <summary>
		/// Get/set the temporary extent for sheets.
        /// <br/><br/>
        /// Delphi's equivalent: TemporaryVisibleExtent.
		/// </summary>
        [Browsable( false )]
        public DRAROVEL_Extent TemporaryVisibleExtent {
            get {
                return fget_TemporaryVisibleExtent(  );
            }
            set {
                fset_TemporaryVisibleExtent( value );
            }
        }

        /// <summary>
        /// IGIS_ViewerParent interface to Viewer's parent object.<br/><br/>
        /// Delphi's equivalent: ViewerParent.
        /// </summary>
        [Browsable( false )]
        public IGIS_ViewerParent ViewerParent {
            get {
                return fget_ViewerParent(  );
            }
        }

        /// <summary>
        /// IGIS_ViewerParent interface to Viewer's parent object.<br/><br/>
        /// Delphi's equivalent: ViewerParentRoot.
        /// </summary>
        [Browsable( false )]
        public IGIS_ViewerParent ViewerParentRoot {
            get {
                return fget_ViewerParentRoot(  );
            }
        }

        /// <summary>
		/// Get/set size (in pixels) of a viewport.
        /// <br/><br/>
        /// Delphi's equivalent: Viewport.
		/// </summary>
        [Browsable( false )]
        public DRAROVEL_Point Viewport {
            get {
                return fget_Viewport(  );
            }
            set {
                fset_Viewport( value );
            }
        }

        /// <summary>
        /// Visible extent.<br/><br/>
        /// Delphi's equivalent: VisibleExtent.
        /// </summary>
        [Browsable( false )]
        public DRAROVEL_Extent VisibleExtent {
            get {
                return fget_VisibleExtent(  );
            }
            set {
                fset_VisibleExtent( value );
            }
        }

        /// <summary>
        /// If set to true, prevents Delayed Update to run.<br/><br/>
        /// Delphi's equivalent: UponDestroy.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public bool UponDestroy {
            // While this is true, a delayed update is not run. It has no public setter.
            get {
                return fget_UponDestroy(  );
            }
        }

        /// <summary>
		/// Visible zoom as a ratio between visible extent width to whole extent width.<br/><br/>
        /// Delphi's equivalent: Zoom.
		/// </summary>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Browsable( false )]
        public double Zoom {
            get {
                return fget_Zoom(  );
            }
            set {
                fset_Zoom( value );
            }
        }

        /// <summary>
		/// Visible zoom as compromise between visible extent height and width.<br/><br/>
        /// Delphi's equivalent: ZoomEx.
		/// </summary>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Browsable( false )]
        public double ZoomEx {
            get {
                return fget_ZoomEx(  );
            }
            set {
                fset_ZoomEx( value );
            }
        }

        #endregion PropertiesHidden

        #region PropertiesProtected
     
        /// <summary>
        /// Get or sets master viewer.<br/><br/>
        /// Delphi's equivalent: MasterViewer.
        /// </summary>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Browsable( false )]
        public IGIS_Viewer MasterViewer {
            get {
                return fget_MasterViewer(  );
            }
            set {
                fset_MasterViewer( value );
            }
        }

        /// <summary>
        /// Renderer used to paint the viewer.<br/><br/>
        /// Delphi's equivalent: Renderer.
        /// </summary>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Browsable( false )]
        public DRAROVEL_RendererAbstract Renderer {
            get { return fget_Renderer  (); }
            set { fset_Renderer(value); }
        }

        /// <summary>
		/// 3D viewer component to be linked with.<br/><br/>
        /// Delphi's equivalent: Viewer3D.
		/// </summary>
        [DefaultValue( null )]
        [Browsable( false )]
        public IGIS_Viewer3D Viewer3D {
            get {
                return fget_Viewer3D(  );
            }
            set {
                fset_Viewer3D( value );
            }
        }

        /// <summary>
		/// Are we in 3D mode?<br/><br/>
        /// Delphi's equivalent: View3D.
		/// </summary>
        [DefaultValue( false )]
        [Browsable( false )]
        public bool View3D {
            get {
                return fget_View3D(  );
            }
            set {
                fset_View3D( value );
            }
        }

        #endregion PropertiesProtected

        #region PropertiesInternal

        /// <summary>
        /// Graticule.
        /// </summary>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Browsable( false )]
        public DRAROVEL_Graticule Graticule {
            // Returns the graticule object held in a field; this property has no setter.
            get {
                return fGraticule ;
            }
        }

        #endregion PropertiesInternal

        #region PropertiesPublic
     
        /// <summary>
        /// User defined drag cursor.<br/><br/>
        /// Delphi's equivalent: CursorForDrag.
        /// </summary>
        [DefaultValue( typeof( Cursor ), "Default" )]
        public Cursor CursorForDrag {
            // Before the cursors are loaded this returns whatever was assigned, possibly null;
            // loading replaces null or default with the built-in drag cursor.
            get { return dragCursor; }
            set { dragCursor = value; }
        }

        /// <summary>
        /// User defined Edit cursor.<br/><br/>
        /// Delphi's equivalent: CursorForEdit.
        /// </summary>
        [DefaultValue( typeof( Cursor ), "Default" )]
        public Cursor CursorForEdit {
            get { return editCursor; }
            set { editCursor = value; }
        }

        /// <summary>
        /// User defined Normal cursor.<br/><br/>
        /// Delphi's equivalent: CursorForSelect.
        /// </summary>
        [DefaultValue( typeof( Cursor ), "Default" )]
        public Cursor CursorForSelect {
            get { return selectcursor; }
            set { selectcursor = value; }
        }

        /// <summary>
        /// User defined cursor for the user defined mode.<br/><br/>
        /// Delphi's equivalent: CursorForUserDefined.
        /// </summary>
        [DefaultValue( typeof( Cursor ), "Default" )]
        public Cursor CursorForUserDefined {
            get { return userCursor; }
            set { userCursor = value; }
        }

        /// <summary>
        /// User defined zoom in cursor.<br/><br/>
        /// Delphi's equivalent: CursorForZoom.
        /// </summary>
        [DefaultValue( typeof( Cursor ), "Default" )]
        public Cursor CursorForZoom {
            get { return zoomCursor; }
            set { zoomCursor = value; }
        }

        /// <summary>
        /// User defined zoom in cursor (extent).<br/><br/>
        /// Delphi's equivalent: CursorForZoomEx.
        /// </summary>
        [DefaultValue( typeof( Cursor ), "Default" )]
        public Cursor CursorForZoomEx {
            get { return zoomExCursor; }
            set { zoomExCursor = value; }
        }

        /// <summary>
        /// User defined camera position cursor.<br/><br/>
        /// Delphi's equivalent: CursorForCameraPosition.
        /// </summary>
        [DefaultValue( typeof( Cursor ), "Default" )]
        public Cursor CursorForCameraPosition {
            get { return camerapostioncursor; }
            set { camerapostioncursor = value; }
        }

        /// <summary>
        /// User defined camera rotation cursor.<br/><br/>
        /// Delphi's equivalent: CursorForCameraRotation.
        /// </summary>
        [DefaultValue( typeof( Cursor ), "Default" )]
        public Cursor CursorForCameraRotation {
            get { return camerarotatecursor; }
            set { camerarotatecursor = value; }
        }

        /// <summary>
        /// User defined camera XYZ cursor.<br/><br/>
        /// Delphi's equivalent: CursorForCameraXYZ.
        /// </summary>
        [DefaultValue( typeof( Cursor ), "Default" )]
        public Cursor CursorForCameraXYZ {
            get { return cameraxyzcursor; }
            set { cameraxyzcursor = value; }
        }

        /// <summary>
        /// User defined camera XY cursor.<br/><br/>
        /// Delphi's equivalent: CursorForCameraXY.
        /// </summary>
        [DefaultValue( typeof( Cursor ), "Default" )]
        public Cursor CursorForCameraXY {
            get { return cameraxycursor; }
            set { cameraxycursor = value; }
        }

        /// <summary>
        /// User defined camera zoom cursor.<br/><br/>
        /// Delphi's equivalent: CursorForCameraZoom.
        /// </summary>
        [DefaultValue( typeof( Cursor ), "Default" )]
        public Cursor CursorForCameraZoom {
            get { return camerazoomcursor; }
            set { camerazoomcursor = value; }
        }

        /// <summary>
        /// User defined sun position cursor.<br/><br/>
        /// Delphi's equivalent: CursorForSunPosition.
        /// </summary>
        [DefaultValue( typeof( Cursor ), "Default" )]
        public Cursor CursorForSunPosition {
            get { return sunpositioncursor; }
            set { sunpositioncursor = value; }
        }

        /// <summary>
        /// User defined 3D select cursor.<br/><br/>
        /// Delphi's equivalent: CursorFor3DSelect.
        /// </summary>
        [DefaultValue( typeof( Cursor ), "Default" )]
        public Cursor CursorFor3DSelect {
            get { return select3dcursor; }
            set { select3dcursor = value; }
        }

        /// <summary>
        /// Auto-styling.<br/><br/>
        /// Delphi's equivalent: AutoStyle.
        /// </summary>
        public bool AutoStyle {
            get {
                return fget_AutoStyle(  );
            }
            set {
                fset_AutoStyle( value );
            }
        }

        /// <summary>
        /// Margin in pixels for an visible extent.<br/><br/>
        /// Delphi's equivalent: BigExtentMargin.
        /// </summary>
        [DefaultValue( -10 )]
        public int BigExtentMargin {
            // The default margin is negative, -10 pixels.
            get {
                return fget_BigExtentMargin(  );
            }
            set {
                fset_BigExtentMargin( value );
            }
        }

        /// <summary>
        /// If true, then Viewer will try to keep same scale (instead of the same extent) during resize.<br/><br/>
        /// Delphi's equivalent: KeepScale.
        /// </summary>
        [DefaultValue( false )]
        public bool KeepScale {
            get {
                return fget_KeepScale(  );
            }
            set {
                fset_KeepScale( value );
            }
        }

        /// <summary>
        /// If set to value greater then 0, then the value will be used instead of screen PPI.<br/><br/>
        /// Delphi's equivalent: CustomPPI.
        /// </summary>
        [DefaultValue( 0 )]
        public int CustomPPI {
            // Only values above 0 replace the screen PPI; 0, the default, keeps the screen value.
            get {
                return fget_CustomPPI(  );
            }
            set {
                fset_CustomPPI( value );
            }
        }

        /// <summary>
        /// Size of labels.<br/><br/>
        /// Delphi's equivalent: FontScale.
        /// </summary>
        [DefaultValue( 100 )]
        public int FontScale {
            get {
                return fget_FontScale(  );
            }
            set {
                fset_FontScale( value );
            }
        }

        /// <summary>
        /// If true, incremental paint would be run.<br/><br/>
        /// Delphi's equivalent: IncrementalPaint.
        /// </summary>
        [DefaultValue( true )]
        public bool IncrementalPaint {
            get {
                return fget_IncrementalPaint(  );
            }
            set {
                fset_IncrementalPaint( value );
            }
        }

        /// <summary>
        /// If true, tiled paint would be used for OpenGL rendering.<br/><br/>
        /// Delphi's equivalent: TiledPaint.
        /// </summary>
        public bool TiledPaint {
            get {
                return fget_TiledPaint(  );
            }
            set {
                fset_TiledPaint( value );
            }
        }

        /// <summary>
        /// Multi-user mode.<br/><br/>
        /// Delphi's equivalent: MultiUserMode.
        /// </summary>
        [DefaultValue( DRAROVEL_MultiUser.Default )]
        public DRAROVEL_MultiUser MultiUserMode {
            get {
                return fget_MultiUserMode(  );
            }
            set {
                fset_MultiUserMode( value );
            }
        }

        /// <summary>
        /// Control delay between delayed updates in milliseconds; if set to 0, mechanism is disabled.<br/><br/>
        /// Delphi's equivalent: DelayedUpdate.
        /// </summary>
        [DefaultValue( 700 )]
        public int DelayedUpdate {
            // A value of 0 turns delayed updates off; the default is 700 milliseconds between
            // updates.
            get {
                return fget_DelayedUpdate(  );
            }
            set {
                fset_DelayedUpdate( value );
            }
        }

        /// <summary>
        /// Control time for progressive update in milliseconds; if set to 0, mechanism is disabled.<br/><br/>
        /// Delphi's equivalent: ProgressiveUpdate.
        /// </summary>
        [DefaultValue( 2500 )]
        public int ProgressiveUpdate {
            // A value of 0 turns progressive update off; the default is 2500 milliseconds.
            get {
                return fget_ProgressiveUpdate(  );
            }
            set {
                fset_ProgressiveUpdate( value );
            }
        }

        /// <summary>
        /// If true, viewport will stay within restricted extent.<br/><br/>
        /// Delphi's equivalent: RestrictedDrag.
        /// </summary>
        [DefaultValue( true )]
        public bool RestrictedDrag {
            get {
                return fget_RestrictedDrag(  );
            }
            set {
                fset_RestrictedDrag( value );
            }
        }

        /// <summary>
        /// If true, selection would be made using a shapefile outlines only.<br/><br/>
        /// Delphi's equivalent: SelectionOutlineOnly.
        /// </summary>
        [DefaultValue( false )]
        public bool SelectionOutlineOnly {
            get {
                return fget_SelectionOutlineOnly(  );
            }
            set {
                fset_SelectionOutlineOnly( value );
            }
        }

        /// <summary>
        /// Selection transparency for shapefile filling.<br/><br/>
        /// Delphi's equivalent: SelectionTransparency.
        /// </summary>
        [DefaultValue( 60 )]
        public int SelectionTransparency {
            get {
                return fget_SelectionTransparency(  );
            }
            set {
                fset_SelectionTransparency( value );
            }
        }

        /// <summary>
        /// Width of selection rendering.<br/><br/>
        /// Delphi's equivalent: SelectionWidth.
        /// </summary>
        [DefaultValue( 100 )]
        public int SelectionWidth {
            get {
                return fget_SelectionWidth(  );
            }
            set {
                fset_SelectionWidth( value );
            }
        }

        /// <summary>
        /// Use of symbol animations.<br/><br/>
        /// Delphi's equivalent: UseAnimations.
        /// </summary>
        [DefaultValue( true )]
        public bool UseAnimations {
            get {
                return fget_UseAnimations(  );
            }
            set {
                fset_UseAnimations( value );
            }
        }

        /// <summary>
		/// If true, RTree index is used for a searching shape; otherwise GRID index is used.<br/><br/>
        /// Delphi's equivalent: UseRTree.
		/// </summary>
        [DefaultValue( true )]
        public bool UseRTree {
            get {
                return fget_UseRTree(  );
            }
            set {
                fset_UseRTree( value );
            }
        }

        #endregion PropertiesPublic

        #region PropertiesPublished

        #region AutoCenter property
 
        
        /// <summary>
        /// Whether map should be centered on map center, if there is a empty space at any side of the map if zoomed out. 
        /// Default: false<br/><br/>
        /// Delphi's equivalent: AutoCenter.
        /// </summary>
        [DefaultValue( false )]
        public bool AutoCenter {
            get {
                return fget_AutoCenter(  ) ;
            }
            set {
                fset_AutoCenter( value ) ;
            }
        }

        #endregion AutoCenter property
 
        #region MinZoomSize property
 
        
        /// <summary>
        /// Size of a control in pixels that can be zoomed, 0 disable control.
        /// Default: 75<br/><br/>
        /// Delphi's equivalent: MinZoomSize.
        /// </summary>
        [DefaultValue( 75 )]
        public int MinZoomSize {
            // 0 turns off the minimum zoom size check; the default is 75 pixels.
            get {
                return fget_MinZoomSize(  ) ;
            }
            set {
                fset_MinZoomSize( value ) ;
            }
        }

        #endregion MinZoomSize property
 
        #region Mode property
 
        /// <summary>
        /// Mode of mouse interaction (zoom in/zoom out, drag, edit, select).<br/><br/>
        /// Delphi's equivalent: Mode.
        /// </summary>
        [DefaultValue( DRAROVEL_ViewerMode.Select ) ]
        public DRAROVEL_ViewerMode Mode {
            get { return fget_Mode () ;}
            set { fset_Mode( value ) ; }
        }

        #endregion Mode property
 
        #region ModeMouseButton property
 
         
        /// <summary>
        /// Mouse button in Edit mode that pops-up editing context menu. Default = MouseButtons.Left<br/><br/>
        /// Delphi's equivalent: ModeMouseButton.
        /// </summary>
        [DefaultValue( MouseButtons.Left ) ]
        public MouseButtons ModeMouseButton {
            get { return fget_ModeMouseButton();}
            set { fset_ModeMouseButton( value ) ; }
        }

        #endregion ModeMouseButton property
 
        #region SelectionColor property
 
        
        /// <summary>
        /// Selection Color.<br/><br/>
        /// Delphi's equivalent: SelectionColor.
        /// </summary>
        [DefaultValue( typeof( Color ), "Color.Red" ) ]
        public Color SelectionColor {
            get { return fget_SelectionColor () ; }
            set { fset_SelectionColor( value ) ; }
        }

        #endregion SelectionColor property
 
        #region BackColor property
 
  
        /// <summary>
        /// Color used for background of the viewer.<br/><br/>
        /// Delphi's equivalent: BackColor.
        /// </summary>
        [DefaultValue( typeof( Color ), "Window" ) ]
        public Color BackColor {
            // This property hides the BackColor of the base Panel and routes it through the
            // accessor pair instead of the control's own storage.
            get { return fget_ColorWnd () ; }
            set { fset_ColorWnd( value ) ; }
        }
            
        /// <summary>
        /// Border style of the viewer.<br/><br/>
        /// Delphi's equivalent: BorderStyle.
        /// </summary>
        [DefaultValue( typeof( BorderStyle ), "Fixed3D" ) ]
        public BorderStyle BorderStyle {
            // Border style is stored in a plain field; nothing here applies it to the window when
            // it changes.
            get { return borderStyle ; }
            set { borderStyle = value ; }
        }

        #endregion BackColor property

        #endregion PropertiesPublished

        #endregion Properties

        #region Events
        
        /// <summary>
        /// Invoked at busy status change.<br/><br/>
        /// Delphi's equivalent: OnBusyEvent.
        /// </summary>
        public event DRAROVEL_BusyEvent BusyEvent {
            // Adding and removing these handlers is passed on to the accessor pair, so the storage
            // and the rules for duplicate handlers are set there.
            add    { fadd_BusyEvent   ( value ); }
            remove { fremove_BusyEvent( value ); }
        }

        /// <summary>
        /// Invoked when helper URL should be accessed.<br/><br/>
        /// Delphi's equivalent: OnHelpEvent.
        /// </summary>
        public event DRAROVEL_HelpEvent HelpEvent {
            add    { fadd_HelpEvent   ( value ); }
            remove { fremove_HelpEvent( value ); }
        }

        /// <summary>
        /// Invoked when editor draw a snap point.<br/><br/>
        /// Delphi's equivalent: OnEditorSnapPointEvent.
        /// </summary>
        public event DRAROVEL_EditorSnapPointEvent EditorSnapPointEvent {
            add    { fadd_EditorSnapPointEvent   ( value ); }
            remove { fremove_EditorSnapPointEvent( value ); }
        }

        /// <summary>
        /// Invoked when the point of any edited shape changes.<br/><br/>
        /// Delphi's equivalent: OnEditorPointChangeEvent.
        /// </summary>
        public event DRAROVEL_EditorPointChangeEvent EditorPointChangeEvent {
            add    { fadd_EditorPointChangeEvent   ( value ); }
            remove { fremove_EditorPointChangeEvent( value ); }
        }

        /// <summary>
        /// Invoked when the point of any edited shape is moved.<br/><br/>
        /// Delphi's equivalent: OnEditorPointMoveEvent.
        /// </summary>
        public event DRAROVEL_EditorPointMoveEvent EditorPointMoveEvent {
            add    { fadd_EditorPointMoveEvent   ( value ); }
            remove { fremove_EditorPointMoveEvent( value ); }
        }

        /// <summary>
        /// Invoked when extent changed. It is the same as ZoomChange but without size change.<br/><br/>
        /// Delphi's equivalent: OnExtentChangeEvent.
        /// </summary>
        public event EventHandler ExtentChangeEvent {
            add    { fadd_ExtentChangeEvent   ( value ); }
            remove { fremove_ExtentChangeEvent( value ); }
        }

        /// <summary>
        /// To implement IGIS_ViewerWnd.<br/><br/>
        /// Delphi's equivalent: OnLayerAddEvent.
        /// </summary>
        public event DRAROVEL_LayerEvent LayerAddEvent {
            add    { fadd_LayerAddEvent   ( value ); }
            remove { fremove_LayerAddEvent( value ); }
        }

        /// <summary>
        /// To implement IGIS_ViewerWnd.<br/><br/>
        /// Delphi's equivalent: OnLayerDeleteEvent.
        /// </summary>
        public event DRAROVEL_LayerEvent LayerDeleteEvent {
            add    { fadd_LayerDeleteEvent   ( value ); }
            remove { fremove_LayerDeleteEvent( value ); }
        }

        /// <summary>
		/// Invoked when exception occurs. By default exception is silent and painting is stopped.<br/><br/>
        /// Delphi's equivalent: OnPaintExceptionEvent.
		/// </summary>
        public event DRAROVEL_PaintExceptionEvent PaintExceptionEvent {
            add    { fadd_PaintExceptionEvent   ( value ); }
            remove { fremove_PaintExceptionEvent( value ); }
        }

        /// <summary>
        /// Request password to open secure data file.<br/><br/>
        /// Delphi's equivalent: OnPasswordEvent.
        /// </summary>
        public event DRAROVEL_TemplateProducerEvent PasswordEvent {
            add    { fadd_PasswordEvent   ( value ); }
            remove { fremove_PasswordEvent( value ); }
        }

        /// <summary>
        /// To implement IGIS_ViewerWnd.<br/><br/>
        /// Delphi's equivalent: OnProjectCloseEvent.
        /// </summary>
        public event EventHandler ProjectCloseEvent {
            add    { fadd_ProjectCloseEvent   ( value ); }
            remove { fremove_ProjectCloseEvent( value ); }
        }

        /// <summary>
        /// To implement IGIS_ViewerWnd.<br/><br/>
        /// Delphi's equivalent: OnProjectOpenEvent.
        /// </summary>
        public event EventHandler ProjectOpenEvent {
            add    { fadd_ProjectOpenEvent   ( value ); }
            remove { fremove_ProjectOpenEvent( value ); }
        }

        /// <summary>
        /// Invoked when visible extent changed.<br/><br/>
        /// Delphi's equivalent: OnVisibleExtentChangeEvent.
        /// </summary>
        public event EventHandler VisibleExtentChangeEvent {
            add    { fadd_VisibleExtentChangeEvent   ( value ); }
            remove { fremove_VisibleExtentChangeEvent( value ); }
        }

        /// <summary>
        /// Invoked when visible extent or scale changed.<br/><br/>
        /// Delphi's equivalent: OnZoomChangeEvent.
        /// </summary>
        public event EventHandler ZoomChangeEvent {
            add    { fadd_ZoomChangeEvent   ( value ); }
            remove { fremove_ZoomChangeEvent( value ); }
        }

        /// <summary>
        /// Invoked when mode or editor mode changed.<br/><br/>
        /// Delphi's equivalent: OnModeChange.
        /// </summary>
        public event EventHandler ModeChangeEvent {
            // Mode and editor changes keep handlers in fields of this control, while the events
            // above forward to accessor methods.
            add    { FOnModeChange += value; }
            remove { FOnModeChange -= value; }
        }

        /// <summary>
        /// Invoked when editor mode changed.<br/><br/>
        /// Delphi's equivalent: OnEditorChange.
        /// </summary>
        public event EventHandler EditorChangeEvent {
            add    { FOnEditorChange += value; }
            remove { FOnEditorChange -= value; }
        }

        /// <summary>
        /// Invoked before viewer is repainted.<br/><br/>
        /// Delphi's equivalent: OnBeforePaint.
        /// </summary>
        public event DRAROVEL_PaintEvent BeforePaintEvent {
            add    { FOnBeforePaint += value; }
            remove { FOnBeforePaint -= value; }
        }

        /// <summary>
        /// Invoked before viewer is repainted by a given renderer.<br/><br/>
        /// Delphi's equivalent: OnBeforePaintRenderer.
        /// </summary>
        public event DRAROVEL_RendererEvent BeforePaintRendererEvent {
            add    { FOnBeforePaintRenderer += value; }
            remove { FOnBeforePaintRenderer -= value; }
        }

        /// <summary>
        /// Invoked after viewer is repainted.<br/><br/>
        /// Delphi's equivalent: OnAfterPaint.
        /// </summary>
        public event DRAROVEL_PaintEvent AfterPaintEvent {
            add    { FOnAfterPaint += value; }
            remove { FOnAfterPaint -= value; }
        }

        /// <summary>
        /// Invoked after viewer is repainted by a given renderer.<br/><br/>
        /// Delphi's equivalent: OnAfterPaintRenderer.
        /// </summary>
        public event DRAROVEL_RendererEvent AfterPaintRendererEvent {
            add    { FOnAfterPaintRenderer += value; }
            remove { FOnAfterPaintRenderer -= value; }
        }

        /// <summary>
        /// Invoked after viewer is repainted.<br/><br/>
        /// Delphi's equivalent: OnPaintExtra.
        /// </summary>
        public event DRAROVEL_RendererEvent PaintExtraEvent {
            add    { FOnPaintExtra += value; }
            remove { FOnPaintExtra -= value; }
        }

        /// <summary>
        /// Invoked before viewer update.<br/><br/>
        /// Delphi's equivalent: OnBeforeUpdate.
        /// </summary>
        public event DRAROVEL_RendererEvent BeforeUpdateEvent {
            add    { FOnBeforeUpdate += value; }
            remove { FOnBeforeUpdate -= value; }
        }

        /// <summary>
        /// Invoked after viewer update.<br/><br/>
        /// Delphi's equivalent: OnUpdate.
        /// </summary>
        public event DRAROVEL_RendererEvent UpdateEvent {
            add    { FOnUpdate += value; }
            remove { FOnUpdate -= value; }
        }

        /// <summary>
        /// Invoked when viewer update is finished.<br/><br/>
        /// Delphi's equivalent: OnAfterUpdate.
        /// </summary>
        public event DRAROVEL_RendererEvent AfterUpdateEvent {
            add    { FOnAfterUpdate += value; }
            remove { FOnAfterUpdate -= value; }
        }

        /// <summary>
        /// Occurs when a key is pressed down while the control has focus
        /// </summary>
        public event KeyEventHandler KeyDownEvent
        {
          // These key and tap events keep their handlers in local delegate fields through Combine
          // and Remove. Removing a handler that was never added leaves the list unchanged, and
          // removing the last one leaves the field null, so callers must check for null before
          // invoking.
          add { FOnKeyDown = (KeyEventHandler)System.Delegate.Combine(FOnKeyDown,
                                                                      (System.Delegate)value); }
          remove { FOnKeyDown = (KeyEventHandler)System.Delegate.Remove(FOnKeyDown,
                                                                        (System.Delegate)value); }
        }
        /// <summary>
        /// Occurs when a key is pressed while the control has focus.
        /// </summary>
        public event KeyPressEventHandler KeyPressEvent
        {
          add { FOnKeyPress = (KeyPressEventHandler)System.Delegate.Combine(FOnKeyPress,
                                                                            (System.Delegate)value); }
          remove { FOnKeyPress = (KeyPressEventHandler)System.Delegate.Remove(FOnKeyPress,
                                                                              (System.Delegate)value); }
        }
        /// <summary>
        /// Occurs when a key is released while the control has focus
        /// </summary>
        public event KeyEventHandler KeyUpEvent
        {
          add { FOnKeyUp = (KeyEventHandler)System.Delegate.Combine(FOnKeyUp,
                                                                    (System.Delegate)value); }
          remove { FOnKeyUp = (KeyEventHandler)System.Delegate.Remove(FOnKeyUp,
                                                                      (System.Delegate)value); }
        }
        /// <summary>
        /// Invoked on tap simple.<br/><br/>
        /// Delphi's equivalent: OnTapSimpleEvent.
        /// </summary>
        public event DRAROVEL_TapEvent TapSimpleEvent {
          add { FOnTapSimple = (DRAROVEL_TapEvent)System.Delegate.Combine(FOnTapSimple,
                                                                      (System.Delegate)value); }
          remove { FOnTapSimple = (DRAROVEL_TapEvent)System.Delegate.Remove(FOnTapSimple,
                                                                        (System.Delegate)value); }
        }
        /// <summary>
        /// Invoked on tap long.<br/><br/>
        /// Delphi's equivalent: OnTapLong.
        /// </summary>
        public event DRAROVEL_TapEvent TapLongEvent {
          add { FOnTapLong = (DRAROVEL_TapEvent)System.Delegate.Combine(FOnTapLong,
                                                                    (System.Delegate)value); }
          remove { FOnTapLong = (DRAROVEL_TapEvent)System.Delegate.Remove(FOnTapLong,
                                                                      (System.Delegate)value); }
        }
        /// <summary>
        /// Invoked on tap double.<br/><br/>
        /// Delphi's equivalent: OnTapDoubleEvent.
        /// </summary>
        public event DRAROVEL_TapEvent TapDoubleEvent {
          add { FOnTapDouble = (DRAROVEL_TapEvent)System.Delegate.Combine(FOnTapDouble,
                                                                      (System.Delegate)value); }
          remove { FOnTapDouble = (DRAROVEL_TapEvent)System.Delegate.Remove(FOnTapDouble,
                                                                        (System.Delegate)value); }
        }
        #endregion Events

        /// <summary>
        /// A cursor counts as unset when it is null or is the standard default arrow. Both cases
        /// are then replaced by the built-in cursor for that mode, so a user can never keep
        /// Cursors.Default as an explicit choice.
        /// </summary>
        internal static bool isDefaultCursor( ref DRAROVEL_ViewerWnd.QYB _context, Cursor _cursor ) {
            return ( (object)_cursor == null ) || ( _cursor == Cursors.Default ) ;
        }

        /// <summary>
        /// Loads one cursor from the assembly's embedded resources by name, choosing a larger
        /// variant on large system cursors. The context must carry the viewer whose cursor size is
        /// tested.
        /// </summary>
        internal static Cursor loadCursor( ref DRAROVEL_ViewerWnd.QYB _context, string _name ) {
            string suffix ;

            // The resource manager is created once, on the first call, and kept in the context
            // passed by ref. Later calls in the same loading pass reuse it instead of building a
            // new one per cursor.
            if ( object.ReferenceEquals( _context.resource_man, null ) )
              _context.resource_man = new System.Resources.ResourceManager(
                                        "LorlaRel.RENNORIX.Properties.Resources",
                                        typeof( LorlaRel.RENNORIX.Properties.Resources ).Assembly
                                      ) ;

            // The size of the control's current cursor picks the resource variant. When it is
            // taller than 32 pixels, as on high-DPI screens, the "_2X" resource is loaded, so
            // "HANDGRAB" becomes "HANDGRAB_2X". At 32 or less the plain name is used.
            if ( _context.uj.Cursor.Size.Height > 32 )
              suffix = "_2X" ;
            else
              suffix = "" ;

            object data = _context.resource_man.GetObject( _name + suffix ) ;
            // The resource must be a byte array holding cursor file data; a missing name gives
            // null from GetObject and the cast then passes null to MemoryStream, which throws. The
            // stream is handed to the Cursor constructor and is not disposed here.
            return new Cursor( new MemoryStream( (byte[])data ) ) ;
        }

        /// <summary>
        /// Loads all built-in mode cursors, then gives each user-facing cursor property its
        /// built-in cursor unless the user already set a non-default one. The built-in set is
        /// loaded first because the fallbacks below copy from it.
        /// </summary>
        internal static void loadCursors( ref DRAROVEL_ViewerWnd.QYB _context ) {
            var viewer = _context.uj ;

            // "HANDZOOM" is loaded twice and "HANDPNT" three times, so each mode gets its own
            // Cursor instance even where the images match.
            viewer.defaultDragCursor = loadCursor( ref _context, "HANDGRAB" ) ;
            viewer.defaultSelectCursor = loadCursor( ref _context, "HANDPNT"  ) ;
            viewer.defaultZoomCursor = loadCursor( ref _context, "HANDZOOM" ) ;
            viewer.defaultZoomExCursor = loadCursor( ref _context, "HANDZOOM" ) ;
            viewer.defaultEditCursor = loadCursor( ref _context, "HANDEDIT" ) ;
            viewer.defaultUserCursor = loadCursor( ref _context, "HANDPNT"  ) ;
            viewer.defaultCameraPositionCursor = loadCursor( ref _context, "CAMPOS"   ) ;
            viewer.defaultCameraRotationCursor = loadCursor( ref _context, "CAMROT"   ) ;
            viewer.defaultCameraXYZCursor = loadCursor( ref _context, "CAMXYZ"   ) ;
            viewer.defaultCameraXYCursor = loadCursor( ref _context, "CAMXY"    ) ;
            viewer.defaultCameraZoomCursor = loadCursor( ref _context, "CAMZOOM"  ) ;
            viewer.defaultSunPositionCursor = loadCursor( ref _context, "SUNPOS"   ) ;
            viewer.default3DSelectCursor = loadCursor( ref _context, "HANDPNT"  ) ;

            // This check reads the CursorForDrag property while the others read fields directly;
            // the property getter returns the same field, so the result is the same.
            if ( isDefaultCursor( ref _context, viewer.CursorForDrag ) )
              viewer.dragCursor = viewer.defaultDragCursor ;
            // Only a null or default cursor is replaced, which keeps a cursor the user assigned
            // before loading. Each pair below follows this rule for one mode.
            if ( isDefaultCursor( ref _context, viewer.selectcursor ) )
              viewer.selectcursor = viewer.defaultSelectCursor ;
            if ( isDefaultCursor( ref _context, viewer.zoomCursor ) )
              viewer.zoomCursor = viewer.defaultZoomCursor ;
            if ( isDefaultCursor( ref _context, viewer.zoomExCursor ) )
              viewer.zoomExCursor = viewer.defaultZoomExCursor ;
            if ( isDefaultCursor( ref _context, viewer.editCursor ) )
              viewer.editCursor = viewer.defaultEditCursor ;
            if ( isDefaultCursor( ref _context, viewer.userCursor ) )
              viewer.userCursor = viewer.defaultUserCursor ;
            if ( isDefaultCursor( ref _context, viewer.camerapostioncursor ) )
              viewer.camerapostioncursor = viewer.defaultCameraPositionCursor ;
            if ( isDefaultCursor( ref _context, viewer.camerarotatecursor ) )
              viewer.camerarotatecursor = viewer.defaultCameraRotationCursor ;
            if ( isDefaultCursor( ref _context, viewer.cameraxyzcursor ) )
              viewer.cameraxyzcursor = viewer.defaultCameraXYZCursor ;
            if ( isDefaultCursor( ref _context, viewer.cameraxycursor ) )
              viewer.cameraxycursor = viewer.defaultCameraXYCursor ;
            if ( isDefaultCursor( ref _context, viewer.camerazoomcursor ) )
              viewer.camerazoomcursor = viewer.defaultCameraZoomCursor ;
            if ( isDefaultCursor( ref _context, viewer.sunpositioncursor ) )
              viewer.sunpositioncursor = viewer.defaultSunPositionCursor ;
            // The 3D select cursor falls back to the same "HANDPNT" image as the select and user
            // defined modes.
            if ( isDefaultCursor( ref _context, viewer.select3dcursor ) )
              viewer.select3dcursor = viewer.default3DSelectCursor ;
        }
    }
}
