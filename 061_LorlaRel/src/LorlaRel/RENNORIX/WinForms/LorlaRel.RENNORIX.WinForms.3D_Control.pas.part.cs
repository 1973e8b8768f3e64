/*
 * A side panel of WinForms controls that drives the 3D view of an attached viewer window. Pressing
 * and holding an arrow or zoom button starts a timer that moves the camera or the sun, with steps
 * that grow the longer the button is held. Text boxes, spinners, check boxes and combo boxes write
 * lighting, base plane, scaling, flood and wall settings straight to the viewer's 3D interface.
 * When the viewer reports a change, SubscribedEvent calls updateControls, which refills every
 * control while FRestoreModeCounter is raised so the change handlers do not write those values
 * back. doResize stacks the visible sections from top to bottom, and the Mode setter decides how
 * the three coordinate boxes are read and shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.WinForms
{
    #region DRAROVEL_Control3D
    /// <summary>
    /// 3D view controller.
    /// </summary>
   [ToolboxBitmap(typeof(DRAROVEL_Control3D))]
   [System.ComponentModel.Description("3D view controller.")]
   [System.ComponentModel.ToolboxItem(true)]
   public class DRAROVEL_Control3D : System.Windows.Forms.Panel, IGIS_Subscribe {

      // viewer notification: viewer is being destroyed
      private const int EVENT_VIEWER_DESTROY = 0 ;
      // viewer notification: 3D view has changed
      private const int EVENT_VIEWER_CHANGE3D = 5 ;

      /// <summary>
      /// Direction of a navigation button move.
      /// </summary>
      internal enum TMoveDirection {
         /// <summary>
         /// Left, Right, Up and Down move along axes chosen by the current mode in the move
         /// methods; ZoomIn and ZoomOut only change camera distance in doZoom.
         /// </summary>
         Left,
         Right,
         Up,
         Down,
         ZoomIn,
         ZoomOut
      }

      /// <summary>
      /// The small strip supplies the arrow and zoom icons at indices 0 to 5, and the big strip
      /// supplies the four mode icons of btnNavigate at indices 0 to 3.
      /// </summary>
      internal System.Windows.Forms.ImageList ImagesSmall ;
      internal System.Windows.Forms.ImageList ImagesBig ;
      internal System.Windows.Forms.Button btnUp ;
      internal System.Windows.Forms.Button btnLeft ;
      internal System.Windows.Forms.Button btnNavigate ;
      internal System.Windows.Forms.ToolTip tipHint ;
      internal System.Windows.Forms.Button btnRight ;
      internal System.Windows.Forms.Button btnDown ;
      internal System.Windows.Forms.Button btnZoomIn ;
      internal System.Windows.Forms.Button btnZoomOut ;
      /// <summary>
      /// Each bevel is a thin top line above a section; placeBevel shows it only when another
      /// section has already been placed above it.
      /// </summary>
      internal DRAROVEL_Bevel bvlTopCoordinates ;
      internal System.Windows.Forms.Label lblX ;
      internal System.Windows.Forms.TextBox txtX ;
      internal System.Windows.Forms.Label lblY ;
      internal System.Windows.Forms.TextBox txtY ;
      internal System.Windows.Forms.Label lblZ ;
      internal System.Windows.Forms.TextBox txtZ ;
      internal DRAROVEL_Bevel bvlReference ;
      internal System.Windows.Forms.Label lblReference ;
      internal System.Windows.Forms.ComboBox cmbReference ;
      internal DRAROVEL_SpinEdit spReferenceOffset ;
      internal DRAROVEL_Bevel bvlTopLights ;
      internal System.Windows.Forms.CheckBox chkLights ;
      internal System.Windows.Forms.Label lblShadowIntensity ;
      internal DRAROVEL_SpinEdit spShadowLevel ;
      internal DRAROVEL_Bevel bvlTopSurfaces ;
      internal System.Windows.Forms.CheckBox chkBasePlane ;
      internal DRAROVEL_SpinEdit spBaseLevel ;
      internal DRAROVEL_Bevel bvlTopFrameMode ;
      internal System.Windows.Forms.CheckBox chkWireframe ;
      internal System.Windows.Forms.CheckBox chkEdges ;
      internal DRAROVEL_Bevel bvlTopScalings ;
      internal System.Windows.Forms.Label lblScaleZ ;
      internal DRAROVEL_SpinEdit spScaleZ ;
      internal System.Windows.Forms.Label lblScaleM ;
      internal DRAROVEL_SpinEdit spScaleM ;
      internal DRAROVEL_Bevel bvlTopFlood ;
      internal System.Windows.Forms.CheckBox chkFlood ;
      internal DRAROVEL_SpinEdit spFloodLevel ;
      internal DRAROVEL_Bevel bvlTopWalls ;
      internal System.Windows.Forms.Label lblWall ;
      internal System.Windows.Forms.ComboBox cmbWalls ;
      /// <summary>
      /// Drives doRepeatTimer while a navigation button is held; it is enabled in startRepeat and
      /// disabled in stopRepeat.
      /// </summary>
      internal System.Windows.Forms.Timer tmrRepeat ;

      /// <summary>
      /// Set by each MouseDown handler before startRepeat, and read by the move and zoom methods on
      /// every step.
      /// </summary>
      internal TMoveDirection FDirection ;
      /// <summary>
      /// Tick count at the moment of the press. It is used to tell a click of under 500 ms from a
      /// hold, and to size each step while the button is held.
      /// </summary>
      internal uint FStartTick ;
      /// <summary>
      /// Stays true while a button is held, so doRepeatTimer knows whether to re-enable the timer
      /// after each step.
      /// </summary>
      internal bool FButtonPressed ;
      /// <summary>
      /// Above zero while updateControls fills the controls from the viewer; the change handlers
      /// that check it then return without writing back.
      /// </summary>
      internal int FRestoreModeCounter ;
      /// <summary>
      /// Set through GIS_Viewer so that the subscription follows it; cleared directly when the
      /// viewer reports that it is being destroyed.
      /// </summary>
      internal IGIS_Viewer FGIS_Viewer ;
      internal bool FAutoSize ;
      internal DRAROVEL_Viewer3DMode FMode ;
      internal DRAROVEL_Control3DOption fOptions ;
      internal bool FRightToLeftFromTranslation ;
      /// <summary>
      /// Lets Dispose run the viewer unsubscription at most once.
      /// </summary>
      internal bool FIsDestroyed ;

      /// <summary>
      /// Constructor.
      /// </summary>
      public DRAROVEL_Control3D()
         : base() {
         LorlaRel.RENNORIX.__Global.EnsureLibraryTyped();

         FRestoreModeCounter = 0;

         // On by default, so doResize sets RightToLeft from the current translation.
         RightToLeftFromTranslation = true;

         {
            // AddStrip splits the loaded bitmap into 16x16 images, and the colour of its top-left
            // pixel is treated as transparent.
            var _ImagesSmall = new Bitmap(
                Properties.Resources.
                            DRAROVEL_CONTROL3D_IMAGES_16x16);

            ImagesSmall = new ImageList();
            ImagesSmall.ImageSize = new Size(16, 16);
            ImagesSmall.ColorDepth = ColorDepth.Depth24Bit;
            ImagesSmall.TransparentColor = _ImagesSmall.GetPixel(0, 0);
            
            ImagesSmall.Images.AddStrip(_ImagesSmall);
         }

         {
            // Same handling for the 32-pixel strip used by btnNavigate.
            var _ImagesBig = new Bitmap(
                Properties.Resources.
                            DRAROVEL_CONTROL3D_IMAGES_32x32);

            ImagesBig = new ImageList();
            ImagesBig.ImageSize = new Size(32, 32);
            ImagesBig.ColorDepth = ColorDepth.Depth24Bit;
            ImagesBig.TransparentColor = _ImagesBig.GetPixel(0, 0);
            ImagesBig.Images.AddStrip(_ImagesBig);
         }

         // Each arrow and zoom button starts repeating on MouseDown and stops on MouseUp; the
         // image index picks its icon from the small strip.
         btnUp = new Button();
         btnUp.Parent = this;
         btnUp.FlatStyle = FlatStyle.Flat;
         btnUp.FlatAppearance.BorderSize = 0;
         btnUp.MouseDown += new MouseEventHandler( btnUpMouseDown ) ;
         btnUp.MouseUp += new MouseEventHandler(btnUpMouseUp);
         btnUp.Image = ImagesSmall.Images[4];

         btnLeft = new Button();
         btnLeft.Parent = this;
         btnLeft.FlatStyle = FlatStyle.Flat;
         btnLeft.FlatAppearance.BorderSize = 0;
         btnLeft.MouseDown += new MouseEventHandler( btnLeftMouseDown ) ;
         btnLeft.MouseUp += new MouseEventHandler(btnLeftMouseUp);
         btnLeft.Image = ImagesSmall.Images[2];

         // btnNavigate has only a MouseDown handler, because a press cycles the mode instead of
         // moving. Its image and tooltip are set in fset_Mode.
         btnNavigate = new Button();
         btnNavigate.Parent = this;
         btnNavigate.FlatStyle = FlatStyle.Flat;
         btnNavigate.FlatAppearance.BorderSize = 0;
         btnNavigate.MouseDown += new MouseEventHandler( btnNavigateMouseDown ) ;

         // Holds the btnNavigate tooltip, which is replaced on every accepted mode change.
         tipHint = new ToolTip();

         btnRight = new Button();
         btnRight.Parent = this;
         btnRight.FlatStyle = FlatStyle.Flat;
         btnRight.FlatAppearance.BorderSize = 0;
         btnRight.MouseDown += new MouseEventHandler( btnRightMouseDown ) ;
         btnRight.MouseUp += new MouseEventHandler(btnRightMouseUp);
         btnRight.Image = ImagesSmall.Images[3];

         btnDown = new Button();
         btnDown.Parent = this;
         btnDown.FlatStyle = FlatStyle.Flat;
         btnDown.FlatAppearance.BorderSize = 0;
         btnDown.MouseDown += new MouseEventHandler( btnDownMouseDown ) ;
         btnDown.MouseUp += new MouseEventHandler(btnDownMouseUp);
         btnDown.Image = ImagesSmall.Images[5];

         btnZoomIn = new Button();
         btnZoomIn.Parent = this;
         btnZoomIn.FlatStyle = FlatStyle.Flat;
         btnZoomIn.FlatAppearance.BorderSize = 0;
         btnZoomIn.MouseDown += new MouseEventHandler( btnZoomInMouseDown ) ;
         btnZoomIn.MouseUp += new MouseEventHandler(btnZoomInMouseUp);
         btnZoomIn.Image = ImagesSmall.Images[0];

         btnZoomOut = new Button();
         btnZoomOut.Parent = this;
         btnZoomOut.FlatStyle = FlatStyle.Flat;
         btnZoomOut.FlatAppearance.BorderSize = 0;
         btnZoomOut.MouseDown += new MouseEventHandler( btnZoomOutMouseDown ) ;
         btnZoomOut.MouseUp += new MouseEventHandler(btnZoomOutMouseUp);
         btnZoomOut.Image = ImagesSmall.Images[1];

         bvlTopCoordinates = new DRAROVEL_Bevel( this );
         bvlTopCoordinates.Parent = this;
         bvlTopCoordinates.Height = 5;
         bvlTopCoordinates.Shape = TBevelShape.TopLine;

         // These label texts are placeholders; fset_Mode and doLocalize replace them with
         // translated text.
         lblX = new Label();
         lblX.Parent = this;
         lblX.Text = "lblX" ;
         lblX.Size = lblX.PreferredSize;

         txtX = new TextBox();
         txtX.Parent = this;
         // All three coordinate boxes share one handler, which applies all of them together when
         // Enter is pressed.
         txtX.KeyDown += new KeyEventHandler( txtCoordinateKeyDown ) ;

         lblY = new Label();
         lblY.Parent = this;
         lblY.Text = "lblY" ;
         lblY.Size = lblY.PreferredSize;

         txtY = new TextBox();
         txtY.Parent = this;
         txtY.KeyDown += new KeyEventHandler( txtCoordinateKeyDown ) ;

         lblZ = new Label();
         lblZ.Parent = this;
         lblZ.Text = "lblZ" ;
         lblZ.Size = lblZ.PreferredSize;

         txtZ = new TextBox();
         txtZ.Parent = this;
         txtZ.KeyDown += new KeyEventHandler( txtCoordinateKeyDown ) ;

         bvlReference = new DRAROVEL_Bevel( this );
         bvlReference.Parent = this;
         bvlReference.Height = 5;
         bvlReference.Shape = TBevelShape.TopLine;

         lblReference = new Label();
         lblReference.Parent = this;
         lblReference.Text = "lblReference" ;
         lblReference.Size = lblReference.PreferredSize;

         // DropDownList limits the choice to the six items added by doLocalize, whose order
         // matches the index mapping in cmbReferenceChange.
         cmbReference = new ComboBox();
         cmbReference.Parent = this;
         cmbReference.SelectedIndexChanged += new System.EventHandler(cmbReferenceChange);
         cmbReference.DropDownStyle = ComboBoxStyle.DropDownList;

         // The offset allows plus or minus 9999999 with two decimals and starts at 0; text changes
         // are sent to ReferencePointOffsetZ.
         spReferenceOffset = new DRAROVEL_SpinEdit();
         spReferenceOffset.Parent = this;
         spReferenceOffset.Increment = 1 ;
         spReferenceOffset.TextChanged += new System.EventHandler(spReferenceOffsetChange);
         spReferenceOffset.MinVal = -9999999 ;
         spReferenceOffset.MaxVal = 9999999 ;
         spReferenceOffset.Precision = 2 ;
         spReferenceOffset.Value = 0 ;

         bvlTopLights = new DRAROVEL_Bevel( this );
         bvlTopLights.Parent = this;
         bvlTopLights.Height = 5;
         bvlTopLights.Shape = TBevelShape.TopLine;

         chkLights = new CheckBox();
         chkLights.Parent = this;
         chkLights.Click += new System.EventHandler(chkLightsClick);
         chkLights.Text = "chkLights" ;

         lblShadowIntensity = new Label();
         lblShadowIntensity.Parent = this;
         lblShadowIntensity.Text = "lblShadowIntensity" ;
         lblShadowIntensity.Size = lblShadowIntensity.PreferredSize;

         // Shadow intensity is a percentage from 0 to 100 in steps of 5, starting at 60;
         // spShadowLevelChange inverts it before passing it to the viewer.
         spShadowLevel = new DRAROVEL_SpinEdit();
         spShadowLevel.Parent = this;
         spShadowLevel.Increment = 5 ;
         spShadowLevel.TextChanged += new System.EventHandler(spShadowLevelChange);
         spShadowLevel.MinVal = 0 ;
         spShadowLevel.MaxVal = 100 ;
         spShadowLevel.Value = 60 ;

         bvlTopSurfaces = new DRAROVEL_Bevel( this );
         bvlTopSurfaces.Parent = this;
         bvlTopSurfaces.Height = 5;
         bvlTopSurfaces.Shape = TBevelShape.TopLine;

         chkBasePlane = new CheckBox();
         chkBasePlane.Parent = this;
         chkBasePlane.Click += new System.EventHandler(chkBasePlaneClick);
         chkBasePlane.Text = "chkBasePlane" ;
         chkBasePlane.Size = chkBasePlane.PreferredSize;

         // Base plane level, changed in steps of 0.10 with two decimals.
         spBaseLevel = new DRAROVEL_SpinEdit();
         spBaseLevel.Parent = this;
         spBaseLevel.Increment = 0.10 ;
         spBaseLevel.TextChanged += new System.EventHandler(spBaseLevelChange);
         spBaseLevel.MinVal = -9999999 ;
         spBaseLevel.MaxVal = 9999999 ;
         spBaseLevel.Precision = 2 ;
         spBaseLevel.Value = 0 ;

         bvlTopFrameMode = new DRAROVEL_Bevel();
         bvlTopFrameMode.Parent = this;
         bvlTopFrameMode.Height = 5;
         bvlTopFrameMode.Shape = TBevelShape.TopLine;

         chkWireframe = new CheckBox();
         chkWireframe.Parent = this;
         chkWireframe.Click += new System.EventHandler(chkWireframeClick);
         chkWireframe.Text = "chkWireframe" ;
         chkWireframe.Size = chkWireframe.PreferredSize;

         chkEdges = new CheckBox();
         chkEdges.Parent = this;
         chkEdges.Click += new System.EventHandler(chkEdgesClick);
         chkEdges.Text = "chkEdges" ;
         chkEdges.Size = chkEdges.PreferredSize;

         bvlTopScalings = new DRAROVEL_Bevel( this );
         bvlTopScalings.Parent = this;
         bvlTopScalings.Height = 5;
         bvlTopScalings.Shape = TBevelShape.TopLine;

         lblScaleZ = new Label();
         lblScaleZ.Parent = this;
         lblScaleZ.Text = "lblScaleZ" ;
         lblScaleZ.Size = lblScaleZ.PreferredSize;

         // Z scale is a percentage from -999 to 999, starting at 100, which means a factor of 1.0;
         // spScaleZChange divides it by 100.
         spScaleZ = new DRAROVEL_SpinEdit();
         spScaleZ.Parent = this;
         spScaleZ.Increment = 10 ;
         spScaleZ.TextChanged += new System.EventHandler(spScaleZChange);
         spScaleZ.MinVal = -999 ;
         spScaleZ.MaxVal = 999 ;
         spScaleZ.Value = 100 ;

         lblScaleM = new Label();
         lblScaleM.Parent = this;
         lblScaleM.Text = "lblScaleM" ;
         lblScaleM.Size = lblScaleM.PreferredSize;

         // Same percentage scheme for the M scale.
         spScaleM = new DRAROVEL_SpinEdit();
         spScaleM.Parent = this;
         spScaleM.Increment = 10 ;
         spScaleM.TextChanged += new System.EventHandler(spScaleMChange);
         spScaleM.MinVal = -999 ;
         spScaleM.MaxVal = 999 ;
         spScaleM.Value = 100 ;

         bvlTopFlood = new DRAROVEL_Bevel( this );
         bvlTopFlood.Parent = this;
         bvlTopFlood.Height = 5;
         bvlTopFlood.Shape = TBevelShape.TopLine;

         // The check box and the spinner both call doFloodChange, which always writes the active
         // flag and the level together.
         chkFlood = new CheckBox();
         chkFlood.Parent = this;
         chkFlood.Click += new System.EventHandler(doFloodChange);
         chkFlood.Text = "chkFlood" ;

         spFloodLevel = new DRAROVEL_SpinEdit();
         spFloodLevel.Parent = this;
         spFloodLevel.Increment = 0.10 ;
         spFloodLevel.TextChanged += new System.EventHandler(doFloodChange);
         spFloodLevel.MinVal = -9999999 ;
         spFloodLevel.MaxVal = 9999999 ;
         spFloodLevel.Precision = 2 ;
         spFloodLevel.Value = 0 ;

         bvlTopWalls = new DRAROVEL_Bevel( this );
         bvlTopWalls.Parent = this;
         bvlTopWalls.Height = 5;
         bvlTopWalls.Shape = TBevelShape.TopLine;

         lblWall = new Label();
         lblWall.Parent = this;
         lblWall.Text = "lblWall" ;
         lblWall.Size = lblWall.PreferredSize;

         // Three items, filled by doLocalize, which cmbWallsChange maps to Invisible, Solid and
         // Texture.
         cmbWalls = new ComboBox();
         cmbWalls.Parent = this;
         cmbWalls.SelectedIndexChanged += new System.EventHandler(cmbWallsChange);
         cmbWalls.DropDownStyle = ComboBoxStyle.DropDownList;

         // With a 1 ms interval the timer ticks as often as the message loop allows; the size of
         // each step comes from elapsed time, not from the number of ticks.
         tmrRepeat = new System.Windows.Forms.Timer();
         tmrRepeat.Interval = 1;
         tmrRepeat.Tick += new System.EventHandler(doRepeatTimer);
         tmrRepeat.Enabled = false;

         // Options must be set before Mode, because fset_Mode reads the ShowCoordinates flag to
         // decide which coordinate boxes are visible.
         fOptions = DRAROVEL_Control3DOption.ShowNavigation |
                      DRAROVEL_Control3DOption.ShowCoordinates |
                      DRAROVEL_Control3DOption.ShowReferencePoint |
                      DRAROVEL_Control3DOption.ShowLights |
                      DRAROVEL_Control3DOption.ShowFrameModes |
                      DRAROVEL_Control3DOption.ShowScalings |
                      DRAROVEL_Control3DOption.ShowFloods |
                      DRAROVEL_Control3DOption.ShowWalls;

         // Setting Mode here assigns btnNavigate's image and tooltip and the coordinate labels;
         // updateControls returns early because no viewer is attached yet.
         Mode = DRAROVEL_Viewer3DMode.CameraPosition;
         // The handler is attached before the size is set, so the size assignments below can raise
         // Resize and lay out the controls.
         Resize += doResize;

         Width = 100;
         Height = 400;
         FIsDestroyed = false;

         // doLocalize runs again whenever the translation changes, refreshing the texts and the
         // combo items.
         LorlaRel.RENNORIX.__Global.LocalizedNotification.Subscribe(doLocalize);   // localized translation
      }

      /// <inheritdoc/>
      protected override void Dispose(bool _disposing)
      {
         // Dispose can be called more than once. The flag limits the viewer unsubscription to the
         // first call, while base disposal runs every time.
         if (!FIsDestroyed)
         {
            FIsDestroyed = true;
            if (FGIS_Viewer != null)
             FGIS_Viewer.UnSubscribe(this as IGIS_Subscribe);

         }

         base.Dispose(_disposing);
      }

      #region property access

      /// <summary>
      /// Assigning the current viewer again changes nothing. Otherwise the control unsubscribes
      /// from the old viewer before subscribing to the new one, so it hears from at most one
      /// viewer; null simply detaches it.
      /// </summary>
      private void fset_GIS_Viewer( IGIS_Viewer _value ) {
         if ( FGIS_Viewer == _value )
            return ;

         if ( FGIS_Viewer != null )
            FGIS_Viewer.UnSubscribe( this as IGIS_Subscribe ) ;

         FGIS_Viewer = _value ;

         if ( FGIS_Viewer != null )
            FGIS_Viewer.Subscribe( this as IGIS_Subscribe ) ;
      }

      /// <summary>
      /// Stores the flag and calls Update. The height follows the content only when doResize next
      /// runs and sets Height to the bottom of the last section.
      /// </summary>
      private void fset_AutoSize( bool _value ) {
         FAutoSize = _value ;
         Update() ;
      }

      /// <summary>
      /// Only the four navigation modes are accepted; any other value returns at once, leaving the
      /// mode, icon and labels unchanged. For an accepted mode the method sets the navigation icon
      /// and tooltip, relabels the coordinate boxes, shows or hides them, and then refills the
      /// values from the viewer.
      /// </summary>
      private void fset_Mode( DRAROVEL_Viewer3DMode _value ) {
         switch ( _value ) {
            case DRAROVEL_Viewer3DMode.CameraPosition :
            case DRAROVEL_Viewer3DMode.CameraXYZ      :
            case DRAROVEL_Viewer3DMode.CameraRotation :
            case DRAROVEL_Viewer3DMode.SunPosition    :
               FMode = _value ;
               break ;
            default :
               return ;
         }

         switch ( FMode ) {
            case DRAROVEL_Viewer3DMode.CameraXYZ :
               btnNavigate.Image = ImagesBig.Images[2] ;
               tipHint.SetToolTip( btnNavigate,
                  LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_3D_XYZ_POSITION )
               ) ;
               break ;
            case DRAROVEL_Viewer3DMode.CameraRotation :
               btnNavigate.Image = ImagesBig.Images[3] ;
               tipHint.SetToolTip( btnNavigate,
                  LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_3D_CAMERA_ANGLE )
               ) ;
               break ;
            case DRAROVEL_Viewer3DMode.SunPosition :
               btnNavigate.Image = ImagesBig.Images[0] ;
               tipHint.SetToolTip( btnNavigate,
                  LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_3D_SUN_POSITION )
               ) ;
               break ;
            case DRAROVEL_Viewer3DMode.CameraPosition :
            default :
               btnNavigate.Image = ImagesBig.Images[1] ;
               tipHint.SetToolTip( btnNavigate,
                  LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_3D_ROTATION )
               ) ;
               break ;
         }

         // The coordinate boxes appear only when the ShowCoordinates option is set, whatever the
         // mode.
         bool show_coords = ( Options & DRAROVEL_Control3DOption.ShowCoordinates ) != 0 ;

         // Each label names what its box holds in that mode. In CameraPosition and CameraRotation
         // the boxes are angles shown in degrees; in CameraXYZ they are plain coordinates.
         switch ( FMode ) {
            case DRAROVEL_Viewer3DMode.CameraPosition :
               lblX.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_3D_COORDINATE_VERTICAL   ) ;
               lblY.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_3D_COORDINATE_HORIZONTAL ) ;
               lblZ.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_3D_COORDINATE_DISTANCE   ) ;
               setCoordinatesVisible( show_coords, show_coords ) ;
               break ;
            case DRAROVEL_Viewer3DMode.CameraXYZ :
               lblX.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_3D_COORDINATE_X ) ;
               lblY.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_3D_COORDINATE_Y ) ;
               lblZ.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_3D_COORDINATE_Z ) ;
               setCoordinatesVisible( show_coords, show_coords ) ;
               break ;
            case DRAROVEL_Viewer3DMode.CameraRotation :
               lblX.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_3D_COORDINATE_VERTICAL   ) ;
               lblY.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_3D_COORDINATE_TILT       ) ;
               lblZ.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_3D_COORDINATE_HORIZONTAL ) ;
               setCoordinatesVisible( show_coords, show_coords ) ;
               break ;
            // The sun position has only two components, so the Z pair stays hidden in this mode
            // even when coordinates are shown, and lblZ keeps its previous text.
            case DRAROVEL_Viewer3DMode.SunPosition :
               lblX.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_3D_COORDINATE_VERTICAL   ) ;
               lblY.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_3D_COORDINATE_HORIZONTAL ) ;
               setCoordinatesVisible( show_coords, false ) ;
               break ;
         }

         // Refills the boxes for the new mode; it does nothing until a viewer with a 3D interface
         // is attached.
         updateControls( this, EventArgs.Empty ) ;
      }

      /// <summary>
      /// The first flag controls the X and Y label and box pairs; the second controls the Z pair.
      /// </summary>
      private void setCoordinatesVisible( bool _xy, bool _z ) {
         lblX.Visible = _xy ;
         txtX.Visible = _xy ;
         lblY.Visible = _xy ;
         txtY.Visible = _xy ;
         lblZ.Visible = _z ;
         txtZ.Visible = _z ;
      }

      /// <summary>
      /// Stores the flags and calls Update; sections are placed or hidden the next time doResize
      /// runs.
      /// </summary>
      private void fset_Options( DRAROVEL_Control3DOption _value ) {
         fOptions = _value ;
         Update() ;
      }

      private void fset_RightToLeftFromTranslation( bool _value ) {
         if ( _value != FRightToLeftFromTranslation )
            FRightToLeftFromTranslation = _value ;
      }

      #endregion

      #region private methods

      /// <summary>
      /// Sets translated text for the captions that do not depend on the mode; the coordinate
      /// labels are handled in fset_Mode.
      /// </summary>
      private void doLocalize() {
         lblReference.Text       = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_3D_REFERENCE_POINT  ) ;
         chkLights.Text          = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_3D_LIGHTS           ) ;
         lblShadowIntensity.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_3D_SHADOW_INTESITY  ) ;
         chkBasePlane.Text       = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_3D_BASEPLANE        ) ;
         chkWireframe.Text       = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_3D_WIREFRAME        ) ;
         chkEdges.Text           = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_3D_EDGES            ) ;
         lblScaleZ.Text          = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_3D_SCALE_Z          ) ;
         lblScaleM.Text          = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_3D_SCALE_M          ) ;
         chkFlood.Text           = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_3D_FLOOD            ) ;
         lblWall.Text            = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_3D_WALL             ) ;

         // The first call fills the combo with blank items. Later calls only replace item texts in
         // place, so the item count and the selected index survive a change of language. The item
         // order must match cmbReferenceChange and updateControls.
         if ( cmbReference.Items.Count <= 0 ) {
            for ( int i = 0 ; i < 6 ; i++ )
               cmbReference.Items.Add( "" ) ;
         }
         cmbReference.Items[0] = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_3D_REFERENCE_BASE       ) ;
         cmbReference.Items[1] = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_3D_REFERENCE_ZERO       ) ;
         cmbReference.Items[2] = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_3D_REFERENCE_LOWEST     ) ;
         cmbReference.Items[3] = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_3D_REFERENCE_HIGHEST    ) ;
         cmbReference.Items[4] = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_3D_REFERENCE_ON_DEM     ) ;
         cmbReference.Items[5] = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_3D_REFERENCE_FLY_ON_DEM ) ;

         // Same one-time fill for the three wall items, whose order must match cmbWallsChange and
         // updateControls.
         if ( cmbWalls.Items.Count <= 0 ) {
            for ( int i = 0 ; i < 3 ; i++ )
               cmbWalls.Items.Add( "" ) ;
         }
         cmbWalls.Items[0] = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_3D_WALLS_OFF     ) ;
         cmbWalls.Items[1] = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_3D_WALLS_COLOR   ) ;
         cmbWalls.Items[2] = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_3D_WALLS_TEXTURE ) ;
      }

      /// <summary>
      /// The 3D interface is reached only through the WinForms or WPF viewer window; any other
      /// viewer, or none, gives null. Every handler checks for null before using the result.
      /// </summary>
      private IGIS_Viewer3D getViewer3D() {
         if ( FGIS_Viewer is DRAROVEL_ViewerWnd )
            return ( FGIS_Viewer as DRAROVEL_ViewerWnd ).Viewer3D ;
         else if ( FGIS_Viewer is LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd )
            return ( FGIS_Viewer as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd ).Viewer3D ;
         else
            return null ;
      }

      /// <summary>
      /// The WPF window's ActualWidth is a double and is rounded here. Any other viewer gives 0,
      /// which makes the CameraXYZ step zero.
      /// </summary>
      private int getViewerWidth() {
         if ( FGIS_Viewer is DRAROVEL_ViewerWnd )
            return ( FGIS_Viewer as DRAROVEL_ViewerWnd ).Width ;
         else if ( FGIS_Viewer is LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd )
            return (int)LorlaRel.RTL.__Global.RoundS(
                     ( FGIS_Viewer as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd ).ActualWidth
                   ) ;
         else
            return 0 ;
      }

      /// <summary>
      /// Converts a size given for 96 dpi to the current dpi, for example 50 at 144 ppi gives 75.
      /// </summary>
      private static int scaleByPpi( int _value, int _ppi ) {
         return (int)LorlaRel.RTL.__Global.RoundS( _value * _ppi / 96d ) ;
      }

      /// <summary>
      /// Besides being hidden, the control is moved far to the left, out of the visible area.
      /// </summary>
      private void hideControl( Control _ctrl ) {
         _ctrl.Visible = false ;
         _ctrl.Left = -100000 ;
      }

      private void hideBevel( DRAROVEL_Bevel _bvl ) {
         _bvl.Visible = false ;
         _bvl.Left = -100000 ;
      }

      private void placeButton( Button _btn, int _left, int _top, int _size ) {
         _btn.Visible = true ;
         _btn.Width = _size ;
         _btn.Height = _size ;
         _btn.Top = _top ;
         _btn.Left = _left ;
      }

      /// <summary>
      /// The bevel spans the client width. It is visible, and moves _top down by its height, only
      /// when _sections is above zero; for example, with navigation off, the coordinates bevel
      /// stays hidden and takes no space.
      /// </summary>
      private void placeBevel( DRAROVEL_Bevel _bvl, ref int _top, int _sections ) {
         _bvl.Visible = _sections > 0 ;
         _bvl.Width = ClientSize.Width ;
         _bvl.Height = 5 ;
         _bvl.Top = _top ;
         if ( _bvl.Visible )
            _bvl.Left = ClientRectangle.Left ;
         else
            _bvl.Left = -100000 ;
         if ( _sections > 0 )
            _top += _bvl.Height ;
      }

      /// <summary>
      /// Sets the position and width, then moves _top down by the control's own height, so
      /// consecutive calls stack with no gap.
      /// </summary>
      private void placeControl( Control _ctrl, ref int _top, int _left, int _width ) {
         _ctrl.Visible = true ;
         _ctrl.Width = _width ;
         _ctrl.Top = _top ;
         _ctrl.Left = _left ;
         _top += _ctrl.Height ;
      }

      /// <summary>
      /// The spin edit is 50 pixels wide at 96 dpi, scaled by _ppi, and is placed through
      /// __Global.PlaceControl using its own RightToLeft setting. _top then moves down by the spin
      /// edit's height plus a 5-pixel gap.
      /// </summary>
      private void placeSpin( DRAROVEL_SpinEdit _spin, ref int _top, int _left, int _ppi ) {
         _spin.Visible = true ;
         _spin.Top = _top ;
         __Global.PlaceControl( _spin.RightToLeft, null, _spin, _left, scaleByPpi( 50, _ppi ) ) ;
         _top = _top + _spin.Height + 5 ;
      }

      /// <summary>
      /// Lays out the sections in a fixed order from top to bottom, placing each section whose flag
      /// is in Options and hiding the controls of the rest.
      /// </summary>
      private void doResize( object _sender, EventArgs _e ) {
         Graphics gr ;
         int ppi ;
         int center ;
         int top ;
         int left ;
         int label_left ;
         int width ;
         int sections ;

         // The dpi is read from a temporary Graphics object and is used only to size the spin
         // edits.
         gr = CreateGraphics() ;
         ppi = (int)LorlaRel.RTL.__Global.RoundS( gr.DpiX ) ;
         gr.Dispose() ;

         // When enabled, the layout direction is taken from _rsbidi of the current translation on
         // every resize.
         if ( FRightToLeftFromTranslation ) {
            if ( LorlaRel.RENNORIX.__Global._rsbidi() )
               this.RightToLeft = System.Windows.Forms.RightToLeft.Yes ;
            else
               this.RightToLeft = System.Windows.Forms.RightToLeft.No ;
         }

         // Texts are refreshed before the layout so the controls have their translated captions
         // when placed.
         doLocalize() ;

         // sections counts the sections already placed, so bevels appear only between sections and
         // never above the first one.
         sections = 0 ;
         center = ClientSize.Width / 2 ;
         top = 10 ;
         left = center - 10 ;

         // The navigation cluster is centred on the client width. With a width of 100 the centre
         // is 50: Up at (40,10), Left at (10,40), the 40-pixel Navigate button at (30,30), Right
         // at (70,40), Down at (40,70), ZoomIn at (40,95) and ZoomOut at (40,115), leaving top at
         // 140.
         if ( ( Options & DRAROVEL_Control3DOption.ShowNavigation ) != 0 ) {
            placeButton( btnUp, left, top, 20 ) ;
            top = top + 20 ;
            left = center - 20 - 20 ;
            placeButton( btnLeft, left, top + 10, 20 ) ;
            left = left + 20 ;
            placeButton( btnNavigate, left, top, 40 ) ;
            left = left + 40 ;
            placeButton( btnRight, left, top + 10, 20 ) ;
            top = top + 40 ;
            left = center - 10 ;
            placeButton( btnDown, left, top, 20 ) ;
            top = top + 20 + 5 ;
            placeButton( btnZoomIn, left, top, 20 ) ;
            top = top + 20 ;
            placeButton( btnZoomOut, left, top, 20 ) ;
            top = top + 20 + 5 ;
            sections++ ;
         }
         else {
            hideControl( btnUp       ) ;
            hideControl( btnLeft     ) ;
            hideControl( btnNavigate ) ;
            hideControl( btnRight    ) ;
            hideControl( btnDown     ) ;
            hideControl( btnZoomIn   ) ;
            hideControl( btnZoomOut  ) ;
         }

         // Below the navigation cluster, inputs start 5 pixels from the left and labels 2 pixels,
         // and both keep a 5-pixel right margin.
         left = 5 ;
         label_left = 2 ;
         width = ClientSize.Width - 5 - 5 ;

         if ( ( Options & DRAROVEL_Control3DOption.ShowCoordinates ) != 0 ) {
            placeBevel( bvlTopCoordinates, ref top, sections ) ;
            placeControl( lblX, ref top, label_left, width ) ;
            placeControl( txtX, ref top, left, width ) ;
            placeControl( lblY, ref top, label_left, width ) ;
            placeControl( txtY, ref top, left, width ) ;
            placeControl( lblZ, ref top, label_left, width ) ;
            placeControl( txtZ, ref top, left, width ) ;
            top = top + 5 ;
            sections++ ;
         }
         else {
            hideBevel( bvlTopCoordinates ) ;
            hideControl( lblX ) ;
            hideControl( txtX ) ;
            hideControl( lblY ) ;
            hideControl( txtY ) ;
            hideControl( lblZ ) ;
            hideControl( txtZ ) ;
         }

         if ( ( Options & DRAROVEL_Control3DOption.ShowReferencePoint ) != 0 ) {
            placeBevel( bvlReference, ref top, sections ) ;
            placeControl( lblReference, ref top, label_left, width ) ;
            placeControl( cmbReference, ref top, left, width ) ;
            placeControl( spReferenceOffset, ref top, left, width ) ;
            top = top + 5 ;
            sections++ ;
         }
         else {
            hideBevel( bvlReference ) ;
            hideControl( lblReference ) ;
            hideControl( cmbReference ) ;
            hideControl( spReferenceOffset ) ;
         }

         if ( ( Options & DRAROVEL_Control3DOption.ShowLights ) != 0 ) {
            placeBevel( bvlTopLights, ref top, sections ) ;
            placeControl( chkLights, ref top, left, width ) ;
            placeControl( lblShadowIntensity, ref top, label_left, width ) ;
            placeSpin( spShadowLevel, ref top, left, ppi ) ;
            sections++ ;
         }
         else {
            hideBevel( bvlTopLights ) ;
            hideControl( chkLights ) ;
            hideControl( lblShadowIntensity ) ;
            hideControl( spShadowLevel ) ;
         }

         // This section has two bevels that read the same sections count, so neither is shown when
         // it is the first visible section.
         if ( ( Options & DRAROVEL_Control3DOption.ShowFrameModes ) != 0 ) {
            placeBevel( bvlTopSurfaces, ref top, sections ) ;
            placeControl( chkBasePlane, ref top, left, width ) ;
            placeControl( spBaseLevel, ref top, left, width ) ;
            top = top + 5 ;
            placeBevel( bvlTopFrameMode, ref top, sections ) ;
            placeControl( chkWireframe, ref top, left, width ) ;
            placeControl( chkEdges, ref top, left, width ) ;
            top = top + 5 ;
            sections++ ;
         }
         else {
            hideBevel( bvlTopSurfaces ) ;
            hideControl( chkBasePlane ) ;
            hideControl( spBaseLevel ) ;
            hideBevel( bvlTopFrameMode ) ;
            hideControl( chkWireframe ) ;
            hideControl( chkEdges ) ;
         }

         if ( ( Options & DRAROVEL_Control3DOption.ShowScalings ) != 0 ) {
            placeBevel( bvlTopScalings, ref top, sections ) ;
            placeControl( lblScaleZ, ref top, label_left, width ) ;
            placeSpin( spScaleZ, ref top, left, ppi ) ;
            placeControl( lblScaleM, ref top, label_left, width ) ;
            placeSpin( spScaleM, ref top, left, ppi ) ;
            sections++ ;
         }
         else {
            hideBevel( bvlTopScalings ) ;
            hideControl( lblScaleZ ) ;
            hideControl( spScaleZ ) ;
            hideControl( lblScaleM ) ;
            hideControl( spScaleM ) ;
         }

         if ( ( Options & DRAROVEL_Control3DOption.ShowFloods ) != 0 ) {
            placeBevel( bvlTopFlood, ref top, sections ) ;
            placeControl( chkFlood, ref top, left, width ) ;
            placeControl( spFloodLevel, ref top, left, width ) ;
            top = top + 5 ;
            sections++ ;
         }
         else {
            hideBevel( bvlTopFlood ) ;
            hideControl( chkFlood ) ;
            hideControl( spFloodLevel ) ;
         }

         // Walls is the last section, so sections is not incremented after it.
         if ( ( Options & DRAROVEL_Control3DOption.ShowWalls ) != 0 ) {
            placeBevel( bvlTopWalls, ref top, sections ) ;
            placeControl( lblWall, ref top, label_left, width ) ;
            placeControl( cmbWalls, ref top, left, width ) ;
            top = top + 5 ;
         }
         else {
            hideBevel( bvlTopWalls ) ;
            hideControl( lblWall ) ;
            hideControl( cmbWalls ) ;
         }

         // With AutoSize on, the panel ends just below the last placed control.
         if ( AutoSize )
            Height = top ;
      }

      /// <summary>
      /// Does nothing without a 3D interface. Otherwise it records the press time, marks the button
      /// as held, locks viewer updates and starts the timer; stopRepeat undoes each of these.
      /// </summary>
      private void startRepeat() {
         if ( GIS_Viewer == null || getViewer3D() == null )
            return ;

         FStartTick = LorlaRel.RTL.__Global.GetTickCount() ;
         FButtonPressed = true ;
         getViewer3D().LockUpdates() ;
         tmrRepeat.Enabled = true ;
      }

      /// <summary>
      /// The timer is stopped and the held flag cleared before any final move, so a pending tick
      /// cannot restart the timer. A release within 500 ms calls doMove(8000), which is one full
      /// step, for example 15 degrees of rotation, and then the update lock is released.
      /// </summary>
      private void stopRepeat() {
         if ( GIS_Viewer == null || getViewer3D() == null )
            return ;

         tmrRepeat.Enabled = false ;
         FButtonPressed = false ;

         // a short click performs a single full step
         if ( (int)( LorlaRel.RTL.__Global.GetTickCount() - FStartTick ) < 500 )
            doMove( 8000 ) ;

         getViewer3D().UnlockUpdates() ;
      }

      /// <summary>
      /// The step factor is the elapsed milliseconds divided by 8000, capped at 1: 2000 ms gives
      /// 0.25, and 8000 ms or more gives 1. The mode chooses which viewer value moves; doZoom runs
      /// afterwards but acts only for the two zoom directions, which the mode moves ignore.
      /// </summary>
      private void doMove( uint _elapsed ) {
         double factor = LorlaRel.RTL.__Global.Min( 8000L, (long)_elapsed ) / 8000d ;

         switch ( FMode ) {
            case DRAROVEL_Viewer3DMode.CameraPosition :
               moveCameraPosition( factor ) ;
               break ;
            case DRAROVEL_Viewer3DMode.CameraXYZ :
               moveCameraXYZ( factor ) ;
               break ;
            case DRAROVEL_Viewer3DMode.CameraRotation :
               moveCameraRotation( factor ) ;
               break ;
            case DRAROVEL_Viewer3DMode.SunPosition :
               moveSunPosition( factor ) ;
               break ;
         }

         doZoom( factor ) ;
      }

      /// <summary>
      /// A full step is 15 degrees in radians. Left and Right change Y, and Up and Down change X,
      /// of CameraPosition, whose Z is the distance that doZoom scales. For example, a factor of
      /// 0.5 moves 7.5 degrees.
      /// </summary>
      private void moveCameraPosition( double _factor ) {
         double delta = _factor * LorlaRel.RTL.__Global.DegToRad( 15d ) ;
         DRAROVEL_Point3D ptg = getViewer3D().CameraPosition ;

         switch ( FDirection ) {
            case TMoveDirection.Left  : ptg.Y = ptg.Y - delta ; break ;
            case TMoveDirection.Right : ptg.Y = ptg.Y + delta ; break ;
            case TMoveDirection.Up    : ptg.X = ptg.X + delta ; break ;
            case TMoveDirection.Down  : ptg.X = ptg.X - delta ; break ;
         }

         getViewer3D().CameraPosition = ptg ;
      }

      /// <summary>
      /// A full step is one tenth of the viewer's width in map units: with a pixel size of 2 and a
      /// width of 800 pixels, a factor of 1 moves 160 along X for Left and Right, or along Y for Up
      /// and Down.
      /// </summary>
      private void moveCameraXYZ( double _factor ) {
         double delta = _factor * getViewer3D().PixelSize.X * getViewerWidth() / 10d ;
         DRAROVEL_Point3D ptg = getViewer3D().CameraPositionEx ;

         switch ( FDirection ) {
            case TMoveDirection.Left  : ptg.X = ptg.X - delta ; break ;
            case TMoveDirection.Right : ptg.X = ptg.X + delta ; break ;
            case TMoveDirection.Up    : ptg.Y = ptg.Y + delta ; break ;
            case TMoveDirection.Down  : ptg.Y = ptg.Y - delta ; break ;
         }

         getViewer3D().CameraPositionEx = ptg ;
      }

      /// <summary>
      /// Left and Right turn around Z, and Up and Down turn around X; the Y component is changed
      /// only by typing into its box.
      /// </summary>
      private void moveCameraRotation( double _factor ) {
         double delta = _factor * LorlaRel.RTL.__Global.DegToRad( 15d ) ;
         DRAROVEL_Point3D ptg = getViewer3D().CameraRotation ;

         switch ( FDirection ) {
            case TMoveDirection.Left  : ptg.Z = ptg.Z - delta ; break ;
            case TMoveDirection.Right : ptg.Z = ptg.Z + delta ; break ;
            case TMoveDirection.Up    : ptg.X = ptg.X + delta ; break ;
            case TMoveDirection.Down  : ptg.X = ptg.X - delta ; break ;
         }

         getViewer3D().CameraRotation = ptg ;
      }

      /// <summary>
      /// Applies the same 15-degree full step to the two components of the sun position.
      /// </summary>
      private void moveSunPosition( double _factor ) {
         double delta = _factor * LorlaRel.RTL.__Global.DegToRad( 15d ) ;
         DRAROVEL_Point ptg = getViewer3D().SunPosition ;

         switch ( FDirection ) {
            case TMoveDirection.Left  : ptg.Y = ptg.Y - delta ; break ;
            case TMoveDirection.Right : ptg.Y = ptg.Y + delta ; break ;
            case TMoveDirection.Up    : ptg.X = ptg.X + delta ; break ;
            case TMoveDirection.Down  : ptg.X = ptg.X - delta ; break ;
         }

         getViewer3D().SunPosition = ptg ;
      }

      /// <summary>
      /// ZoomIn divides the distance by 1 plus half the factor, and ZoomOut multiplies by the same
      /// amount, so a full step turns 300 into 200 or 450. Other directions leave the camera
      /// unchanged.
      /// </summary>
      private void doZoom( double _factor ) {
         double delta = _factor * 1d / 2d ;
         DRAROVEL_Point3D ptg = getViewer3D().CameraPosition ;
         bool changed = false ;

         switch ( FDirection ) {
            case TMoveDirection.ZoomIn :
               ptg.Z = ptg.Z / ( 1d + delta ) ;
               changed = true ;
               break ;
            case TMoveDirection.ZoomOut :
               ptg.Z = ptg.Z * ( 1d + delta ) ;
               changed = true ;
               break ;
         }

         if ( changed )
            getViewer3D().CameraPosition = ptg ;
      }

      /// <summary>
      /// Ticks during the first 500 ms do nothing, leaving a short press to stopRepeat. Later ticks
      /// move by the time held beyond 500 ms: a 2500 ms hold gives 2000, a factor of 0.25. The
      /// timer is off during the move and is switched back on in finally only while the button is
      /// still held, so ticks cannot pile up.
      /// </summary>
      private void doRepeatTimer( object _sender, EventArgs _e ) {
         if ( GIS_Viewer == null )
            return ;
         if ( getViewer3D() == null )
            return ;
         // The unsigned subtraction, cast to int, gives the right difference even when the tick
         // counter wraps.
         if ( (int)( LorlaRel.RTL.__Global.GetTickCount() - FStartTick ) < 500 )
            return ;

         tmrRepeat.Enabled = false ;
         try {
            doMove( LorlaRel.RTL.__Global.GetTickCount() - FStartTick - 500u ) ;
         }
         finally {
            if ( FButtonPressed )
               tmrRepeat.Enabled = true ;
         }
      }

      /// <summary>
      /// Each press cycles CameraPosition, CameraXYZ, CameraRotation, SunPosition and back to
      /// CameraPosition; any unlisted mode resets to CameraPosition. Zoom is passed back to the
      /// Mode setter, which accepts only the four navigation modes.
      /// </summary>
      private void btnNavigateMouseDown( object _sender, MouseEventArgs _e ) {
         switch ( FMode ) {
            case DRAROVEL_Viewer3DMode.CameraPosition :
               Mode = DRAROVEL_Viewer3DMode.CameraXYZ ;
               break ;
            case DRAROVEL_Viewer3DMode.CameraXYZ :
               Mode = DRAROVEL_Viewer3DMode.CameraRotation ;
               break ;
            case DRAROVEL_Viewer3DMode.CameraRotation :
               Mode = DRAROVEL_Viewer3DMode.SunPosition ;
               break ;
            case DRAROVEL_Viewer3DMode.SunPosition :
               Mode = DRAROVEL_Viewer3DMode.CameraPosition ;
               break ;
            case DRAROVEL_Viewer3DMode.Zoom :
               Mode = DRAROVEL_Viewer3DMode.Zoom ;
               break ;
            default :
               Mode = DRAROVEL_Viewer3DMode.CameraPosition ;
               break ;
         }
      }

      /// <summary>
      /// The direction is set before startRepeat, because both the repeated steps and the single
      /// short-click step read FDirection.
      /// </summary>
      private void btnUpMouseDown( object _sender, MouseEventArgs _e ) {
         FDirection = TMoveDirection.Up ;
         startRepeat() ;
      }

      /// <summary>
      /// Ends the repeat; a release within 500 ms of the press makes stopRepeat perform one full
      /// step.
      /// </summary>
      private void btnUpMouseUp( object _sender, MouseEventArgs _e ) {
         stopRepeat() ;
      }

      private void btnLeftMouseDown( object _sender, MouseEventArgs _e ) {
         FDirection = TMoveDirection.Left ;
         startRepeat() ;
      }

      private void btnLeftMouseUp( object _sender, MouseEventArgs _e ) {
         stopRepeat() ;
      }

      private void btnRightMouseDown( object _sender, MouseEventArgs _e ) {
         FDirection = TMoveDirection.Right ;
         startRepeat() ;
      }

      private void btnRightMouseUp( object _sender, MouseEventArgs _e ) {
         stopRepeat() ;
      }

      private void btnDownMouseDown( object _sender, MouseEventArgs _e ) {
         FDirection = TMoveDirection.Down ;
         startRepeat() ;
      }

      private void btnDownMouseUp( object _sender, MouseEventArgs _e ) {
         stopRepeat() ;
      }

      private void btnZoomInMouseDown( object _sender, MouseEventArgs _e ) {
         FDirection = TMoveDirection.ZoomIn ;
         startRepeat() ;
      }

      private void btnZoomInMouseUp( object _sender, MouseEventArgs _e ) {
         stopRepeat() ;
      }

      private void btnZoomOutMouseDown( object _sender, MouseEventArgs _e ) {
         FDirection = TMoveDirection.ZoomOut ;
         startRepeat() ;
      }

      private void btnZoomOutMouseUp( object _sender, MouseEventArgs _e ) {
         stopRepeat() ;
      }

      /// <summary>
      /// The index order matches the items added by doLocalize. The handler returns while
      /// updateControls is setting the selection, so restoring the selection is not written back to
      /// the viewer.
      /// </summary>
      private void cmbReferenceChange( object _sender, EventArgs _e ) {
         if ( GIS_Viewer == null )
            return ;
         if ( getViewer3D() == null )
            return ;
         if ( FRestoreModeCounter > 0 )
            return ;

         switch ( cmbReference.SelectedIndex ) {
            case 0 :
               getViewer3D().ReferencePointMode = DRAROVEL_Viewer3DReferenceMode.Base ;
               break ;
            case 1 :
               getViewer3D().ReferencePointMode = DRAROVEL_Viewer3DReferenceMode.Zero ;
               break ;
            case 2 :
               getViewer3D().ReferencePointMode = DRAROVEL_Viewer3DReferenceMode.Lowest ;
               break ;
            case 3 :
               getViewer3D().ReferencePointMode = DRAROVEL_Viewer3DReferenceMode.Highest ;
               break ;
            case 4 :
               getViewer3D().ReferencePointMode = DRAROVEL_Viewer3DReferenceMode.OnDem ;
               break ;
            case 5 :
               getViewer3D().ReferencePointMode = DRAROVEL_Viewer3DReferenceMode.FlyOnDem ;
               break ;
         }
      }

      /// <summary>
      /// Text that the spinner does not report as Valid is ignored, leaving the viewer's offset
      /// unchanged.
      /// </summary>
      private void spReferenceOffsetChange( object _sender, EventArgs _e ) {
         if ( GIS_Viewer == null )
            return ;
         if ( getViewer3D() == null )
            return ;
         if ( FRestoreModeCounter > 0 )
            return ;
         if ( !spReferenceOffset.Valid() )
            return ;

         getViewer3D().ReferencePointOffsetZ = spReferenceOffset.Value ;
      }

      /// <summary>
      /// Sends the check state straight to the viewer.
      /// </summary>
      private void chkLightsClick( object _sender, EventArgs _e ) {
         if ( GIS_Viewer == null )
            return ;
         if ( getViewer3D() == null )
            return ;

         getViewer3D().ShowLights = chkLights.Checked ;
      }

      /// <summary>
      /// The spinner shows intensity, while the viewer takes ShadowsLevel as 100 minus that value:
      /// 60 gives 40, and 100 gives 0.
      /// </summary>
      private void spShadowLevelChange( object _sender, EventArgs _e ) {
         if ( GIS_Viewer == null )
            return ;
         if ( getViewer3D() == null )
            return ;
         if ( FRestoreModeCounter > 0 )
            return ;
         if ( !spShadowLevel.Valid() )
            return ;

         getViewer3D().ShadowsLevel = (int)LorlaRel.RTL.__Global.RoundS( 100d - spShadowLevel.Value ) ;
      }

      /// <summary>
      /// Reads the whole BasePlane value, changes only Active and assigns it back, so the level is
      /// kept.
      /// </summary>
      private void chkBasePlaneClick( object _sender, EventArgs _e ) {
         if ( GIS_Viewer == null )
            return ;
         if ( getViewer3D() == null )
            return ;

         DRAROVEL_Viewer3DBasePlane base_plane = getViewer3D().BasePlane ;
         base_plane.Active = chkBasePlane.Checked ;
         getViewer3D().BasePlane = base_plane ;
      }

      /// <summary>
      /// Same read, change and assign as chkBasePlaneClick, changing only Level.
      /// </summary>
      private void spBaseLevelChange( object _sender, EventArgs _e ) {
         if ( GIS_Viewer == null )
            return ;
         if ( getViewer3D() == null )
            return ;
         if ( FRestoreModeCounter > 0 )
            return ;
         if ( !spBaseLevel.Valid() )
            return ;

         DRAROVEL_Viewer3DBasePlane base_plane = getViewer3D().BasePlane ;
         base_plane.Level = spBaseLevel.Value ;
         getViewer3D().BasePlane = base_plane ;
      }

      private void chkWireframeClick( object _sender, EventArgs _e ) {
         if ( GIS_Viewer == null )
            return ;
         if ( getViewer3D() == null )
            return ;

         getViewer3D().ShowWireframe = chkWireframe.Checked ;
      }

      private void chkEdgesClick( object _sender, EventArgs _e ) {
         if ( GIS_Viewer == null )
            return ;
         if ( getViewer3D() == null )
            return ;

         getViewer3D().ShowVectorEdges = chkEdges.Checked ;
      }

      /// <summary>
      /// Converts percent to a factor: 150 gives 1.5, and -50 gives -0.5.
      /// </summary>
      private void spScaleZChange( object _sender, EventArgs _e ) {
         if ( GIS_Viewer == null )
            return ;
         if ( getViewer3D() == null )
            return ;
         if ( FRestoreModeCounter > 0 )
            return ;
         if ( !spScaleZ.Valid() )
            return ;

         getViewer3D().ScaleZ = spScaleZ.Value / 100d ;
      }

      /// <summary>
      /// Same percent-to-factor conversion for the M scale.
      /// </summary>
      private void spScaleMChange( object _sender, EventArgs _e ) {
         if ( GIS_Viewer == null )
            return ;
         if ( getViewer3D() == null )
            return ;
         if ( FRestoreModeCounter > 0 )
            return ;
         if ( !spScaleM.Valid() )
            return ;

         getViewer3D().ScaleM = spScaleM.Value / 100d ;
      }

      /// <summary>
      /// Called by both the check box click and the spinner text change. If the level text is not
      /// valid, a click on the check box does not reach the viewer either.
      /// </summary>
      private void doFloodChange( object _sender, EventArgs _e ) {
         if ( GIS_Viewer == null )
            return ;
         if ( getViewer3D() == null )
            return ;
         if ( FRestoreModeCounter > 0 )
            return ;
         if ( !spFloodLevel.Valid() )
            return ;

         DRAROVEL_Viewer3DFlood flood = getViewer3D().Flood ;
         flood.Active = chkFlood.Checked ;
         flood.Level = spFloodLevel.Value ;
         getViewer3D().Flood = flood ;
      }

      /// <summary>
      /// The index order matches the items added by doLocalize.
      /// </summary>
      private void cmbWallsChange( object _sender, EventArgs _e ) {
         if ( GIS_Viewer == null )
            return ;
         if ( getViewer3D() == null )
            return ;
         if ( FRestoreModeCounter > 0 )
            return ;

         switch ( cmbWalls.SelectedIndex ) {
            case 0 :
               getViewer3D().DemWalls = DRAROVEL_Viewer3DDemWall.Invisible ;
               break ;
            case 1 :
               getViewer3D().DemWalls = DRAROVEL_Viewer3DDemWall.Solid ;
               break ;
            case 2 :
               getViewer3D().DemWalls = DRAROVEL_Viewer3DDemWall.Texture ;
               break ;
         }
      }

      /// <summary>
      /// If StrToFloat throws, the box turns red and the method returns false with 0; on success
      /// the box turns black. Angles are typed in degrees and converted to radians, so 90 becomes
      /// about 1.5708.
      /// </summary>
      private bool readCoordinate( TextBox _txt, bool _angle, out double _value ) {
         try {
            _value = LorlaRel.RTL.__Global.StrToFloat( _txt.Text ) ;
            if ( _angle )
               _value = LorlaRel.RTL.__Global.DegToRad( _value ) ;
            _txt.ForeColor = Color.Black ;
            return true ;
         }
         catch ( Exception ) {
            _txt.ForeColor = Color.Red ;
            _value = 0 ;
            return false ;
         }
      }

      /// <summary>
      /// Only Enter applies the boxes. The current viewer value is read first, and then the fields
      /// are read in X, Y, Z order; the first invalid field abandons the update, leaving the viewer
      /// unchanged.
      /// </summary>
      private void txtCoordinateKeyDown( object _sender, KeyEventArgs _e ) {
         DRAROVEL_Point3D ptg ;
         double val ;

         if ( _e.KeyCode != Keys.Enter )
            return ;
         if ( getViewer3D() == null )
            return ;

         switch ( FMode ) {
            // X and Y are angles typed in degrees, and Z is the distance, taken as a plain number.
            case DRAROVEL_Viewer3DMode.CameraPosition :
               ptg = getViewer3D().CameraPosition ;
               if ( !readCoordinate( txtX, true, out val ) )
                  return ;
               ptg.X = val ;
               if ( !readCoordinate( txtY, true, out val ) )
                  return ;
               ptg.Y = val ;
               if ( !readCoordinate( txtZ, false, out val ) )
                  return ;
               ptg.Z = val ;
               getViewer3D().CameraPosition = ptg ;
               break ;
            // All three are plain coordinates with no degree conversion.
            case DRAROVEL_Viewer3DMode.CameraXYZ :
               ptg = getViewer3D().CameraPositionEx ;
               if ( !readCoordinate( txtX, false, out val ) )
                  return ;
               ptg.X = val ;
               if ( !readCoordinate( txtY, false, out val ) )
                  return ;
               ptg.Y = val ;
               if ( !readCoordinate( txtZ, false, out val ) )
                  return ;
               ptg.Z = val ;
               getViewer3D().CameraPositionEx = ptg ;
               break ;
            // All three rotation components are typed in degrees.
            case DRAROVEL_Viewer3DMode.CameraRotation :
               ptg = getViewer3D().CameraRotation ;
               if ( !readCoordinate( txtX, true, out val ) )
                  return ;
               ptg.X = val ;
               if ( !readCoordinate( txtY, true, out val ) )
                  return ;
               ptg.Y = val ;
               if ( !readCoordinate( txtZ, true, out val ) )
                  return ;
               ptg.Z = val ;
               getViewer3D().CameraRotation = ptg ;
               break ;
            // The 2D sun position is widened to 3D so the same fields can be used, only X and Y
            // are read, and the result is narrowed back to 2D; the Z box is not read.
            case DRAROVEL_Viewer3DMode.SunPosition :
               ptg = LorlaRel.RENNORIX.__Global.GisPoint3DFrom2D( getViewer3D().SunPosition ) ;
               if ( !readCoordinate( txtX, true, out val ) )
                  return ;
               ptg.X = val ;
               if ( !readCoordinate( txtY, true, out val ) )
                  return ;
               ptg.Y = val ;
               getViewer3D().SunPosition = LorlaRel.RENNORIX.__Global.GisPoint2DFrom3D( ptg ) ;
               break ;
         }
      }

      /// <summary>
      /// Copies every viewer setting into the controls and enables the panel. The counter is raised
      /// before the copying and lowered in finally, so the change handlers become active again even
      /// if an exception occurs.
      /// </summary>
      private void updateControls( object _sender, EventArgs _e ) {
         DRAROVEL_Point3D ptg ;

         if ( GIS_Viewer == null )
            return ;
         if ( getViewer3D() == null )
            return ;

         Enabled = true ;

         FRestoreModeCounter++ ;
         try {
            switch ( FMode ) {
               case DRAROVEL_Viewer3DMode.CameraPosition :
                  ptg = getViewer3D().CameraPosition ;
                  // Angles are shown in whole degrees, for example 0.5236 radians shows as 30, and
                  // the distance is shown with two decimals.
                  txtX.Text = LorlaRel.RTL.__Global.Format( "%.0f", new object[] { LorlaRel.RTL.__Global.RadToDeg( ptg.X ) } ) ;
                  txtY.Text = LorlaRel.RTL.__Global.Format( "%.0f", new object[] { LorlaRel.RTL.__Global.RadToDeg( ptg.Y ) } ) ;
                  txtZ.Text = LorlaRel.RTL.__Global.Format( "%.2f", new object[] { ptg.Z } ) ;
                  break ;
               case DRAROVEL_Viewer3DMode.CameraXYZ :
                  ptg = getViewer3D().CameraPositionEx ;
                  txtX.Text = LorlaRel.RTL.__Global.Format( "%.0f", new object[] { ptg.X } ) ;
                  txtY.Text = LorlaRel.RTL.__Global.Format( "%.0f", new object[] { ptg.Y } ) ;
                  txtZ.Text = LorlaRel.RTL.__Global.Format( "%.2f", new object[] { ptg.Z } ) ;
                  break ;
               case DRAROVEL_Viewer3DMode.CameraRotation :
                  ptg = getViewer3D().CameraRotation ;
                  txtX.Text = LorlaRel.RTL.__Global.Format( "%.0f", new object[] { LorlaRel.RTL.__Global.RadToDeg( ptg.X ) } ) ;
                  txtY.Text = LorlaRel.RTL.__Global.Format( "%.0f", new object[] { LorlaRel.RTL.__Global.RadToDeg( ptg.Y ) } ) ;
                  txtZ.Text = LorlaRel.RTL.__Global.Format( "%.0f", new object[] { LorlaRel.RTL.__Global.RadToDeg( ptg.Z ) } ) ;
                  break ;
               case DRAROVEL_Viewer3DMode.SunPosition :
                  ptg = LorlaRel.RENNORIX.__Global.GisPoint3DFrom2D( getViewer3D().SunPosition ) ;
                  txtX.Text = LorlaRel.RTL.__Global.Format( "%.0f", new object[] { LorlaRel.RTL.__Global.RadToDeg( ptg.X ) } ) ;
                  txtY.Text = LorlaRel.RTL.__Global.Format( "%.0f", new object[] { LorlaRel.RTL.__Global.RadToDeg( ptg.Y ) } ) ;
                  break ;
            }

            // The inverse of the mapping in cmbReferenceChange.
            switch ( getViewer3D().ReferencePointMode ) {
               case DRAROVEL_Viewer3DReferenceMode.Base :
                  cmbReference.SelectedIndex = 0 ;
                  break ;
               case DRAROVEL_Viewer3DReferenceMode.Zero :
                  cmbReference.SelectedIndex = 1 ;
                  break ;
               case DRAROVEL_Viewer3DReferenceMode.Lowest :
                  cmbReference.SelectedIndex = 2 ;
                  break ;
               case DRAROVEL_Viewer3DReferenceMode.Highest :
                  cmbReference.SelectedIndex = 3 ;
                  break ;
               case DRAROVEL_Viewer3DReferenceMode.OnDem :
                  cmbReference.SelectedIndex = 4 ;
                  break ;
               case DRAROVEL_Viewer3DReferenceMode.FlyOnDem :
                  cmbReference.SelectedIndex = 5 ;
                  break ;
            }

            spReferenceOffset.Value = getViewer3D().ReferencePointOffsetZ ;
            chkLights.Checked = getViewer3D().ShowLights ;
            chkBasePlane.Checked = getViewer3D().BasePlane.Active ;
            // The base level is assigned only when it differs from the viewer's value.
            if ( spBaseLevel.Value != getViewer3D().BasePlane.Level )
               spBaseLevel.Value = getViewer3D().BasePlane.Level ;
            chkWireframe.Checked = getViewer3D().ShowWireframe ;
            chkEdges.Checked = getViewer3D().ShowVectorEdges ;
            // Converts a factor back to percent: 1.5 shows as 150.
            spScaleZ.Value = LorlaRel.RTL.__Global.RoundS( getViewer3D().ScaleZ * 100d ) ;
            spScaleM.Value = LorlaRel.RTL.__Global.RoundS( getViewer3D().ScaleM * 100d ) ;

            // The boxes now hold viewer values, so any red mark left by an earlier invalid entry
            // is cleared.
            txtX.ForeColor = Color.Black ;
            txtY.ForeColor = Color.Black ;
            txtZ.ForeColor = Color.Black ;

            // The flood level is likewise assigned only when it differs.
            chkFlood.Checked = getViewer3D().Flood.Active ;
            if ( spFloodLevel.Value != getViewer3D().Flood.Level )
               spFloodLevel.Value = getViewer3D().Flood.Level ;

            // The inverse of cmbWallsChange; the cases are listed in a different order, but the
            // indexes are the same.
            switch ( getViewer3D().DemWalls ) {
               case DRAROVEL_Viewer3DDemWall.Texture :
                  cmbWalls.SelectedIndex = 2 ;
                  break ;
               case DRAROVEL_Viewer3DDemWall.Invisible :
                  cmbWalls.SelectedIndex = 0 ;
                  break ;
               case DRAROVEL_Viewer3DDemWall.Solid :
                  cmbWalls.SelectedIndex = 1 ;
                  break ;
            }
         }
         finally {
            FRestoreModeCounter-- ;
         }
      }

      #endregion

      #region IGIS_Subscribe

      /// <inheritdoc/>
      public void SubscribedEvent(object _sender, int _event, object _context)
      {

         // Code 0 drops the viewer reference without unsubscribing. Code 5 runs updateControls
         // through Invoke, on the thread that owns this control's handle, and waits for it to
         // finish. All other codes are ignored.
         switch (_event)
         {
            case EVENT_VIEWER_DESTROY:
               FGIS_Viewer = null;
               break;
            case EVENT_VIEWER_CHANGE3D:
               Invoke(new EventHandler(updateControls), _sender, EventArgs.Empty);
               break;
            default:
               break;
         }
      }
      #endregion

      #region public properties

      /// <summary>
      /// If true, the control height follows its content.
      /// </summary>
      public new bool AutoSize {
         // Hides the panel's own AutoSize with a separate flag that doResize reads.
         get {
            return FAutoSize ;
         }
         set {
            fset_AutoSize( value ) ;
         }
      }

      /// <summary>
      /// Current navigation mode.
      /// </summary>
      public DRAROVEL_Viewer3DMode Mode {
         get {
            return FMode ;
         }
         // fset_Mode rejects any value other than the four navigation modes.
         set {
            fset_Mode( value ) ;
         }
      }

      /// <summary>
      /// Sections shown on the control.
      /// </summary>
      public DRAROVEL_Control3DOption Options {
         get {
            return fOptions ;
         }
         // Sections are shown or hidden according to these flags the next time doResize runs.
         set {
            fset_Options( value ) ;
         }
      }

      /// <summary>
      /// Attached viewer.
      /// </summary>
      public IGIS_Viewer GIS_Viewer {
         get {
            return FGIS_Viewer ;
         }
         // Moves the viewer subscription from the old viewer to the new one.
         set {
            fset_GIS_Viewer( value ) ;
         }
      }

      /// <summary>
      /// If true, right-to-left layout follows the current translation.
      /// </summary>
      [System.ComponentModel.DefaultValue(typeof(bool), "True")]
      public bool RightToLeftFromTranslation {
         get {
            return FRightToLeftFromTranslation ;
         }
         // When true, every resize sets RightToLeft from the translation.
         set {
            fset_RightToLeftFromTranslation( value ) ;
         }
      }

      #endregion
   }
   #endregion
}
