namespace LorlaRel.RENNORIX {

  /// <summary>
  /// GIS +3D Viewer interface.
  /// </summary>
  public interface IGIS_Viewer3D {
    #region Accessors

    /// <summary>
    /// Each fget_/fset_ pair below backs one property in the Properties regions. Several accessor
    /// names differ from their property names, for example Wireframe and ShowWireframe, or
    /// ZoomFactor and Zoom, so search by both names when renaming.
    /// </summary>
    DRAROVEL_Viewer3DMode fget_Mode();
    void fset_Mode(DRAROVEL_Viewer3DMode _value);
    /// <summary>
    /// This pair backs ScaleZ. ScaleM, the next pair, is a separate vector-height factor and is not
    /// derived from ScaleZ.
    /// </summary>
    double fget_ScaleZ();
    void fset_ScaleZ(double _value);
    double fget_ScaleM();
    void fset_ScaleM(double _value);
    /// <summary>
    /// This pair backs Scale, whose documented range runs from 1:751 upward. ScaleAsText is a
    /// second view of the same value, so setting either one changes what the other reports.
    /// </summary>
    double fget_Scale();
    void fset_Scale(double _value);
    /// <summary>
    /// This pair backs ScaleAsText. The documented setter accepts the forms "1:100", "100" and
    /// "1/100" for the same scale.
    /// </summary>
    string fget_ScaleAsText();
    void fset_ScaleAsText(string _value);
    /// <summary>
    /// This pair backs ShowWireframe. The accessor name drops the "Show" prefix.
    /// </summary>
    bool fget_Wireframe();
    void fset_Wireframe(bool _value);
    /// <summary>
    /// This pair backs ShowLights.
    /// </summary>
    bool fget_Lights();
    void fset_Lights(bool _value);
    /// <summary>
    /// This pair backs ShowLabels. HideLabels, the next pair, backs HideLabelsUponNavigation, which
    /// is a separate switch used only during navigation.
    /// </summary>
    bool fget_Labels();
    void fset_Labels(bool _value);
    bool fget_HideLabels();
    void fset_HideLabels(bool _value);
    /// <summary>
    /// This pair backs ShowVectorEdges. EdgesColor is the colour used for those edges.
    /// </summary>
    bool fget_VectorEdges();
    void fset_VectorEdges(bool _value);
    DRAROVEL_Color fget_EdgesColor();
    void fset_EdgesColor(DRAROVEL_Color _value);
    /// <summary>
    /// This pair backs ShowReferencePoint, which only controls visibility. ReferencePoint, the next
    /// pair, holds the position around which navigation moves.
    /// </summary>
    bool fget_ReferencePointer();
    void fset_ReferencePointer(bool _value);
    DRAROVEL_Point3D fget_ReferencePoint();
    void fset_ReferencePoint(DRAROVEL_Point3D _value);
    DRAROVEL_Viewer3DReferenceMode fget_ReferencePointMode();
    void fset_ReferencePointMode(DRAROVEL_Viewer3DReferenceMode _value);
    /// <summary>
    /// This pair backs ReferencePointOffsetZ, an extra Z offset added on top of ReferencePoint.
    /// </summary>
    double fget_ReferencePointOffset();
    void fset_ReferencePointOffset(double _value);
    /// <summary>
    /// This pair backs CameraPosition. CameraPositionEx, the next pair, is the same camera position
    /// but ignores ellipsoid height, so the two can differ in Z for the same view.
    /// </summary>
    DRAROVEL_Point3D fget_CameraPosition();
    void fset_CameraPosition(DRAROVEL_Point3D _value);
    DRAROVEL_Point3D fget_CameraPositionEx();
    void fset_CameraPositionEx(DRAROVEL_Point3D _value);
    /// <summary>
    /// This pair backs CameraRotation. When KeepSunCamera is true, changing SunPosition also
    /// updates this rotation.
    /// </summary>
    DRAROVEL_Point3D fget_CameraRotation();
    void fset_CameraRotation(DRAROVEL_Point3D _value);
    /// <summary>
    /// SunPosition is a 2D DRAROVEL_Point, unlike the camera values, which are DRAROVEL_Point3D.
    /// </summary>
    DRAROVEL_Point fget_SunPosition();
    void fset_SunPosition(DRAROVEL_Point _value);
    /// <summary>
    /// This pair backs ShadowsLevel, which is stored as an integer level.
    /// </summary>
    int fget_ShadowsLevel();
    void fset_ShadowsLevel(int _value);
    bool fget_FastMode();
    void fset_FastMode(bool _value);
    bool fget_LightVector();
    void fset_LightVector(bool _value);
    /// <summary>
    /// This pair backs DemWalls. WallsColor is set separately, through fset_SolidWallColor.
    /// </summary>
    DRAROVEL_Viewer3DDemWall fget_DemWalls();
    void fset_DemWalls(DRAROVEL_Viewer3DDemWall _value);
    DRAROVEL_Color fget_UniverseColor();
    void fset_UniverseColor(DRAROVEL_Color _value);
    bool fget_TextureMode();
    void fset_TextureMode(bool _value);
    /// <summary>
    /// This pair backs DemIsolineGap. IsolineColor, the next pair, backs DemIsolineColor.
    /// </summary>
    double fget_IsolineGap();
    void fset_IsolineGap(double _value);
    DRAROVEL_Color fget_IsolineColor();
    void fset_IsolineColor(DRAROVEL_Color _value);
    /// <summary>
    /// This is a setter only, which matches the write-only WallsColor property. No getter exists,
    /// so the current wall colour cannot be read back through this interface.
    /// </summary>
    void fset_SolidWallColor(DRAROVEL_Color _value);
    DRAROVEL_Viewer3DFlood fget_Flood();
    void fset_Flood(DRAROVEL_Viewer3DFlood _value);
    DRAROVEL_Viewer3DBasePlane fget_BasePlane();
    void fset_BasePlane(DRAROVEL_Viewer3DBasePlane _value);
    /// <summary>
    /// These getters are read-only: VisibleExtent3D is a first approximation. The 2D VisibleExtent,
    /// by contrast, has a setter in the next pair.
    /// </summary>
    DRAROVEL_Extent3D fget_VisibleExtent3D();
    DRAROVEL_Extent fget_VisibleExtent();
    void fset_VisibleExtent(DRAROVEL_Extent _value);
    /// <summary>
    /// This getter backs the read-only Zoom property. Zoom is descriptive only; per its remarks it
    /// plays no part in setting the view position.
    /// </summary>
    double fget_ZoomFactor();
    /// <summary>
    /// This pair backs ViewRestriction.
    /// </summary>
    DRAROVEL_Viewer3DViewRestriction fget_Restriction();
    void fset_Restriction(DRAROVEL_Viewer3DViewRestriction _value);
    /// <summary>
    /// This pair backs AllowDemTransparency.
    /// </summary>
    bool fget_DemTransparency();
    void fset_DemTransparency(bool _value);
    DRAROVEL_Viewer3DTransparencyPriority fget_TransparencyPriority();
    void fset_TransparencyPriority(DRAROVEL_Viewer3DTransparencyPriority _value);
    /// <summary>
    /// This getter backs the read-only ErrorMessage property.
    /// </summary>
    string fget_ErrorMsg();
    /// <summary>
    /// This getter backs the read-only PixelSize property, an approximation given as a 2D point.
    /// </summary>
    DRAROVEL_Point fget_PixelSize();
    /// <summary>
    /// The two DEM extent factors and VectorExtentFactor are independent settings.
    /// </summary>
    double fget_DemDetailExtentFactor();
    void fset_DemDetailExtentFactor(double _value);
    double fget_DemDraftExtentFactor();
    void fset_DemDraftExtentFactor(double _value);
    double fget_VectorExtentFactor();
    void fset_VectorExtentFactor(double _value);
    bool fget_VectorSimplification();
    void fset_VectorSimplification(bool _value);
    /// <summary>
    /// This pair backs VectorSmartSize, the minimum shape dimension kept when VectorSimplification
    /// is on.
    /// </summary>
    int fget_VectorSmartSize();
    void fset_VectorSmartSize(int _value);
    /// <summary>
    /// DemGridSize has only a getter, so it cannot be set through this interface.
    /// </summary>
    int fget_DemGridSize();
    /// <summary>
    /// This pair backs DemCachedSize. The accessor name is "Cached", and the property name is the
    /// same.
    /// </summary>
    DRAROVEL_Viewer3DDemCacheSize fget_DemCachedSize();
    void fset_DemCachedSize(DRAROVEL_Viewer3DDemCacheSize _value);
    /// <summary>
    /// IgnoreAbove and IgnoreBelow are thresholds that drop DEM heights. CutAbove and CutBelow, by
    /// contrast, bound the visible heights. These are four separate settings.
    /// </summary>
    double fget_IgnoreAbove();
    void fset_IgnoreAbove(double _value);
    double fget_IgnoreBelow();
    void fset_IgnoreBelow(double _value);
    double fget_CutAbove();
    void fset_CutAbove(double _value);
    double fget_CutBelow();
    void fset_CutBelow(double _value);
    /// <summary>
    /// Per its remarks, a geoid separation of -37 shifts the DEM surface down by 37.
    /// </summary>
    bool fget_IgnoreEllipsoidHeight();
    void fset_IgnoreEllipsoidHeight(bool _value);
    /// <summary>
    /// AdvNavigation requires the host to supply its own MouseWheel handling.
    /// </summary>
    bool fget_AdvNavigation();
    void fset_AdvNavigation(bool _value);
    bool fget_OrthoView();
    void fset_OrthoView(bool _value);
    /// <summary>
    /// IsBusy has only a getter. It reports that a redraw is in progress.
    /// </summary>
    bool fget_IsBusy();
    /// <summary>
    /// This pair backs KeepSunCamera, which links SunPosition changes to CameraRotation.
    /// </summary>
    bool fget_KeepSunCamera();
    void fset_KeepSunCamera(bool _value);
    #endregion //Accessors

    #region Properties

    /// <summary>
    /// Type of viewer operations.
    /// <para>
    /// Viewer operations control behavior of moving, rotating and zooming operations.
    /// </para>
    /// </summary>
    DRAROVEL_Viewer3DMode Mode { get; set; }

    /// <summary>
    /// Horizontal exaggeration.
    /// </summary>
    double ScaleZ { get; set; }

    /// <summary>
    /// Vector layers height index value.
    /// </summary>
    double ScaleM { get; set; }
    #endregion //Properties

    #region Properties - scale


    /// <summary>
    /// Indicates scale of the screen as a given center point.
    /// <para>
    /// Ranges from 1:751 to 1:1.499.999.999,999.
    /// </para>
    /// </summary>
    double Scale { get; set; }

    /// <summary>
    /// String representation of Scale.
    /// <para>
    /// You can set new scale e.g: 1:100, 100, 1/100.
    /// </para>
    /// </summary>
    string ScaleAsText { get; set; }

    #endregion //Properties - scale

    #region Properties - Colors

    /// <summary>
    /// Indicates if you want to display wireframe instead of a solid texture.
    /// </summary>
    bool ShowWireframe { get; set; }

    /// <summary>
    /// Indicates if you want to display lights in the ortographic view on the screen.
    /// </summary>
    bool ShowLights { get; set; }

    /// <summary>
    /// Indicates if you want to display shape labels.
    /// </summary>
    bool ShowLabels { get; set; }

    /// <summary>
    /// Indicates if shape labels should be hidden during viewer navigation
    /// (align on the shape disappears, they will be restored (realigned) after the end of navigation).
    /// </summary>
    bool HideLabelsUponNavigation { get; set; }

    /// <summary>
    /// If True then edges of vector shapes will be drawn.
    /// </summary>
    bool ShowVectorEdges { get; set; }

    /// <summary>
    /// Color of edges of vector shapes.
    /// </summary>
    DRAROVEL_Color EdgesColor { get; set; }

    /// <summary>
    /// Indicates if you want to display reference pointer on the screen.
    /// </summary>
    bool ShowReferencePoint { get; set; }

    /// <summary>
    /// Reference pointer position.
    /// <para>
    /// Changing this property determines location of the point around which all navigation
    /// moves (whether the mouse or a program) occur.
    /// </para>
    /// </summary>
    DRAROVEL_Point3D ReferencePoint { get; set; }

    /// <summary>
    /// Behavior of the ReferencePoint.
    /// </summary>
    DRAROVEL_Viewer3DReferenceMode ReferencePointMode { get; set; }

    /// <summary>
    /// Additional Z-offset of ReferencePoint.
    /// </summary>
    double ReferencePointOffsetZ { get; set; }

    /// <summary>
    /// Position of the camera over terrain.
    /// </summary>
    DRAROVEL_Point3D CameraPosition { get; set; }

    /// <summary>
    /// Position of the camera over terrain ignoring ellipsoid height.
    /// </summary>
    DRAROVEL_Point3D CameraPositionEx { get; set; }

    /// <summary>
    /// 3D camera rotation.
    /// </summary>
    DRAROVEL_Point3D CameraRotation { get; set; }

    /// <summary>
    /// Position of the sun.
    /// </summary>
    DRAROVEL_Point SunPosition { get; set; }

    /// <summary>
    /// If true then camera Rotation will be updated in case of SunPosition change.
    /// </summary>
    bool KeepSunCamera { get; set; }

    /// <summary>
    /// Level of shadowing.
    /// </summary>
    int ShadowsLevel { get; set; }

    /// <summary>
    /// Visibility of the walls.
    /// </summary>
    DRAROVEL_Viewer3DDemWall DemWalls { get; set; }

    /// <summary>
    /// Background color of the viewer.
    /// </summary>
    DRAROVEL_Color UniverseColor { get; set; }


    /// <summary>
    /// If True, textured DEM will be drawn, otherwise not.
    /// </summary>
    /// <remarks>
    /// Read Debug for RENNORIX Developers before using from RENNORIX!
    /// </remarks>
    bool ShowDemTexture { get; set; }

    /// <summary>
    /// Control visibility of DEM isolines.
    /// </summary>
    /// <remarks>
    /// Read Debug for RENNORIX Developers before using from RENNORIX!
    /// </remarks>
    double DemIsolineGap { get; set; }

    /// <summary>
    /// Control color of DEM isolines.
    /// </summary>
    /// <remarks>
    /// Read Debug for RENNORIX Developers before using from RENNORIX!
    /// </remarks>
    DRAROVEL_Color DemIsolineColor { get; set; }

    /// <summary>
    /// Color of the solid walls.
    /// </summary>
    DRAROVEL_Color WallsColor { set; }

    /// <summary>
    /// Flooding options.
    /// </summary>
    /// <remarks>
    /// Read Debug for RENNORIX Developers before using from RENNORIX!
    /// </remarks>
    DRAROVEL_Viewer3DFlood Flood { get; set; }

    /// <summary>
    /// Base plane options.
    /// </summary>
    /// <remarks>
    /// Read Debug for RENNORIX Developers before using from RENNORIX!
    /// </remarks>
    DRAROVEL_Viewer3DBasePlane BasePlane { get; set; }

    /// <summary>
    /// First approximation of visible extent3D.
    /// </summary>
    DRAROVEL_Extent3D VisibleExtent3D { get; }

    /// <summary>
    /// Visible extent(all visible layers from all project).</summary>
    /// <remarks>
    /// If extent is limited and restrict map grows the 3D camera filed should be
    /// limited as well to avoid situation that entire extent does not fit into the
    /// area available for 3D drawing.
    /// </remarks>
    DRAROVEL_Extent VisibleExtent { get; set; }

    /// <summary>
    /// Current draw zoom scale factor.
    /// </summary>
    /// <remarks>
    /// Zoom=1 means that entire VisibleExtent is visible assuming that control is
    /// perfect square, otherwise it means thar minimal visible extent will be drawn.
    /// Zoom is only description does not take part of setting view position.
    /// </remarks>
    double Zoom { get; }

    /// <summary>
    /// Indicates if DEM transparency should be set for selected layers and markers in edit mode.
    /// </summary>
    /// <remarks>
    /// Read Debug for RENNORIX Developers before using from RENNORIX!
    /// </remarks>
    bool AllowDemTransparency { get; set; }

    /// <summary>
    /// Picking operations priority.
    /// </summary>
    DRAROVEL_Viewer3DTransparencyPriority TransparencyPriority { get; set; }

    /// <summary>
    /// Restriction for view settings.
    /// </summary>
    DRAROVEL_Viewer3DViewRestriction ViewRestriction { get; set; }

    /// <summary>
    /// Error message if any occurred,
    /// </summary>
    /// <remarks>
    ///   Read Debug for RENNORIX Developers before using from RENNORIX!
    /// </remarks>
    string ErrorMessage { get; }

    /// <summary>
    /// Approximation of the Map pixel size.
    /// </summary>
    DRAROVEL_Point PixelSize { get; }

    /// <summary>
    /// DEM DetailExtentFactor.
    /// </summary>
    double DemDetailExtentFactor { get; set; }

    /// <summary>
    /// DEM DraftExtentFactor.
    /// </summary>
    double DemDraftExtentFactor { get; set; }

    /// <summary>
    /// Vector layers background extent compensation factor.
    /// </summary>
    /// <remarks>
    /// If Extent=Visible, then drawing a vector requires computing
    /// CameraPosition and RotationMatrix, then adding some extra margin
    /// VectorExtentFactor for safe transitions.
    /// </remarks>
    double VectorExtentFactor { get; set; }

    /// <summary>
    /// If True then simplification of drawing is allowed.
    /// </summary>
    /// <remarks>
    /// ARead Debug for RENNORIX Developers before using from RENNORIX!
    /// </remarks>
    bool VectorSimplification { get; set; }

    /// <summary>
    /// Set minimum dimension of shape visible in Vector Simplification mode.
    /// </summary>
    /// <remarks>
    /// ARead Debug for RENNORIX Developers before using from RENNORIX!
    /// </remarks>
    int VectorSmartSize { get; set; }

    /// <summary>
    /// DEM grid size.
    /// </summary>
    int DemGridSize { get; }

    /// <summary>
    /// It indicates the amount of memory used to store DEM "company" for Textures.
    /// </summary>
    /// <remarks>
    /// Read Debug for RENNORIX Developers before using from RENNORIX!
    /// </remarks>
    DRAROVEL_Viewer3DDemCacheSize DemCachedSize { get; set; }

    /// <summary>
    /// Threshold value checks DEM image and ignoring heights above it.
    /// </summary>
    double IgnoreAbove { get; set; }

    /// <summary>
    /// Threshold value checks DEM image and ignoring values below it.
    /// </summary>
    double IgnoreBelow { get; set; }

    /// <summary>
    /// Max visible heights in DEM.
    /// </summary>
    double CutAbove { get; set; }

    /// <summary>
    /// Min visible heights in DEM.
    /// </summary>
    double CutBelow { get; set; }

    /// <summary>
    /// Immediate drawing - without using thread.
    /// </summary>
    /// <remarks>
    /// The default is that all modifications will be drawn in a separate thread.
    /// However, to achieve the same result in a 20-30% shorter time,
    /// it is worth drawing them consecutively.
    /// </remarks>
    bool FastMode { get; set; }

    /// <summary>
    /// Shows light directions in shaded view.
    /// </summary>
    bool LightVector { get; set; }

    /// <summary>
    /// Indicates if DEM heights should be adjusted using geoid separation height.
    /// </summary>
    /// <remarks>
    /// Geoid separation value of -37 will translate the DEM Surface downwards 37.
    /// </remarks>
    bool IgnoreEllipsoidHeight { get; set; }

    /// <summary>
    /// Advance navigation mode for extreme zooming.
    /// </summary>
    /// <remarks>
    /// Own MouseWheel must be set.
    /// </remarks>
    bool AdvNavigation { get; set; }

    /// <summary>
    /// Orthographic view.
    /// </summary>
    bool OrthoView { get; set; }
    #endregion

    #region Properties internal

    /// <summary>
    /// If True the viewer is busy (currently redrawing view).
    /// </summary>
    bool IsBusy { get; }
    #endregion

    #region Methods

    /// <summary>
    /// Initiate redraw action.
    /// <para>
    /// Redraw is internally delayed, so that not more then 1000/30 redraws per second are
    /// effectively performed.
    /// </para>
    /// </summary>
    void Draw(
    );

    /// <summary>
    /// Disable drawings.
    /// <para>
    /// Useful only when viewer must be hidden until previously defined state changes will be completed.
    /// </para>
    /// </summary>
    void LockUpdates(
    );

    /// <summary>
    /// Enable drawings.
    /// </summary>
    void UnlockUpdates(
    );

    /// <summary>
    /// Deprecated. Use lockUpdates instead.
    /// </summary>
    void Lock(
    );

    /// <summary>
    /// Deprecated. Use unlockUpdates instead.
    /// </summary>
    void Unlock(
    );

    #endregion

    #region Methods - coordinates conversion

    /// <summary>
    /// Convert window (screen) coordinates to map coordinates (without height).
    /// </summary>
    /// <param name="_pt">Screen position in pixels.</param>
    /// <returns>
    /// Result map coordinates (zero coordinates if outside a screen).
    /// </returns>
    DRAROVEL_Point ScreenToMap(
       System.Drawing.Point _pt
    );

    /// <summary>
    /// Convert window (screen) coordinates to map coordinates.
    /// </summary>
    /// <param name="_pt">Screen position in pixels.</param>
    /// <returns>
    /// Result map coordinates (zero coordinates if outside a screen).
    /// </returns>
    DRAROVEL_Point3D ScreenToMap3D(
       System.Drawing.Point _pt
    );

    /// <summary>
    /// Calculates the intersection of a Ray and a texture DEM layer.
    /// </summary>
    /// <remarks>
    /// Read Debug for RENNORIX Developers before using from RENNORIX!
    /// </remarks>
    /// <param name="_orig">Origin</param>
    /// <param name="_dir">Direction</param>
    /// <param name="_ptg">Optional result</param>
    /// <returns>Returns True if a point exists</returns>
    bool RayIntersectDem(
        DRAROVEL_Point3D _orig,
        DRAROVEL_Point3D _dir,
        out DRAROVEL_Point3D _ptg
    );

    #endregion

    #region Printing

    /// <summary>
    /// Print the given area on bitmap.
    /// </summary>
    /// <param name="_rect">bitmap area to be printed</param>
    /// <param name="_bmp">bitmap object</param>
    void PrintBmp(
        System.Drawing.Rectangle _rect,
        DRAROVEL_Bitmap _bmp
    );

    /// <summary>
    /// Prepare to print using tiles - to be called at the beginning.
    /// </summary>
    /// <param name="_width">print expected width</param>
    /// <param name="_height">print expected height</param>
    /// <returns>
    ///  tile size
    /// </returns>
    /// <remarks>
    ///   MAC&reg; is a trademark of Apple Inc,. registered in the
    ///   U.S. and other countries.
    ///   iPad&reg; is a trademark of Apple Inc., registered in the U.S. and other
    ///   countries.
    ///   iPhone&reg; is a trademark of Apple Inc., registered in the U.S. and other
    ///   countries.
    ///   Android is a trademark of Google LLC.
    /// </remarks>
    System.Drawing.Point PrintBegin(
       int _width ,
       int _height
    );

    /// <summary>
    /// Print one tile - to be called for each tile.
    /// </summary>
    /// <param name="_bmp">tile bitmap</param>
    /// <param name="_offsetx">tile horizontal offset</param>
    /// <param name="_offsety">tile vertical offset</param>
    /// <remarks>
    ///   MAC&reg; is a trademark of Apple Inc,. registered in the
    ///   U.S. and other countries.
    ///   iPad&reg; is a trademark of Apple Inc., registered in the U.S. and other
    ///   countries.
    ///   iPhone&reg; is a trademark of Apple Inc., registered in the U.S. and other
    ///   countries.
    ///   Android is a trademark of Google LLC.
    /// </remarks>
    void PrintTile(
       DRAROVEL_Bitmap _bmp  ,
       int         _offsetx ,
       int         _offsety
    );

    /// <summary>
    /// End of printing using tiles - to be called at the end.
    /// </summary>
    /// <remarks>
    ///   MAC&reg; is a trademark of Apple Inc,. registered in the
    ///   U.S. and other countries.
    ///   iPad&reg; is a trademark of Apple Inc., registered in the U.S. and other
    ///   countries.
    ///   iPhone&reg; is a trademark of Apple Inc., registered in the U.S. and other
    ///   countries.
    ///   Android is a trademark of Google LLC.
    /// </remarks>
    void PrintEnd(
    );

    #endregion

    #region 3D moving
    /// <summary>
    /// Rotation.
    /// </summary>
    /// <param name="_delta">value</param>
    /// <remarks>
    /// Read Debug for RENNORIX Developers before using from RENNORIX!
    /// </remarks>
    void Rotate(
        DRAROVEL_Point3D _delta
    );

    /// <summary>
    /// Moving.
    /// </summary>
    /// <param name="_delta">value</param>
    /// <remarks>
    /// Read Debug for RENNORIX Developers before using from RENNORIX!
    /// </remarks>
    void Move(
        DRAROVEL_Point3D _delta
    );

    /// <summary>
    /// Drag.
    /// </summary>
    /// <param name="_delta">value</param>
    /// <remarks>
    /// Read Debug for RENNORIX Developers before using from RENNORIX!
    /// </remarks>
    void Drag(
        DRAROVEL_Point3D _delta
    );

    /// <summary>
    /// Drag Extended.
    /// </summary>
    /// <param name="_delta">value</param>
    /// <remarks>
    /// Read Debug for RENNORIX Developers before using from RENNORIX!
    /// </remarks>
    void DragEx(
        DRAROVEL_Point3D _delta
    );

    /// <summary>
    /// Zooming.
    /// </summary>
    /// <param name="_value">value</param>
    /// <param name="_x">screen position</param>
    /// <param name="_y">screen position</param>
    void ZoomBy(
        double _value,
        int _x,
        int _y
    );

    /// <summary>
    /// Start Mouse navigation event.
    /// </summary>
    /// <param name="_xpos">screen position</param>
    /// <param name="_ypos">screen position</param>
    /// <remarks>
    /// Read Debug for RENNORIX Developers before using from RENNORIX!
    /// </remarks>
    void DoMouseDown(
        System.Int16 _xpos,
        System.Int16 _ypos
    );

    /// <summary>
    /// End Mouse navigation event.
    /// </summary>
    void DoMouseUp(
    );

    /// <summary>
    /// Move of mouse wheel event.
    /// </summary>
    /// <param name="_xpos">screen position</param>
    /// <param name="_ypos">screen position</param>
    /// <remarks>
    /// Read Debug for RENNORIX Developers before using from RENNORIX!
    /// </remarks>
    void DoMouseMove(
        System.Int16 _xpos,
        System.Int16 _ypos
    );

    /// <summary>
    /// Gesture start - internal usage.
    /// </summary>
    void GestureBegin(
    );

    /// <summary>
    /// Make gesture transformation.
    /// </summary>
    /// <param name="_dragdx">screen position</param>
    /// <param name="_dragdy">screen position</param>
    /// <param name="_zoomxpos">screen position</param>
    /// <param name="_zoomypos">screen position</param>
    /// <param name="_zoomdistance">screen position</param>
    /// <param name="_camerapositiondx">camera position in pixels</param>
    /// <param name="_camerapositiondy">camera position in pixels</param>
    /// <param name="_paramex">external parameter</param>
    void DoGesture(
        System.Int16 _dragdx,
        System.Int16 _dragdy,
        System.Int16 _zoomxpos,
        System.Int16 _zoomypos,
        double _zoomdistance,
        System.Int16 _camerapositiondx,
        System.Int16 _camerapositiondy,
        double _paramex
    );

    /// <summary>
    /// Gesture end - internal usage.
    /// </summary>
    void GestureEnd(
    );

    #endregion

    #region other methods

    /// <summary>
    /// Resets View to show as much as layers will fit
    /// with natural slope, without rotation.
    /// </summary>
    /// <remarks>
    /// Use ResetView from a backgroundThread will not work but will not throw an exception.
    /// Use ResetView in that case in ControlProcessMessages. It is not applicable to RENNORIX.
    /// </remarks>
    void ResetView(
    );

    /// <summary>
    /// Sets view to show full extent.
    /// </summary>
    void FullExtent(
    );

    /// <summary>
    /// Returns DEM value at the ReferencePoitner.
    /// </summary>
    /// <returns>
    /// Returns DEM value.
    /// </returns>
    double GetDemLevelAtReferencePointer(
    );

    /// <summary>
    /// Returns Fps.
    /// </summary>
    /// <returns>
    /// Returns Fps.
    /// </returns>
    /// <remarks>
    /// Internall function only. Subject to change without notice.
    /// </remarks>
    int GetFps(
    );

    /// <summary>
    /// Store mouse position.
    /// </summary>
    /// <param name="_value">value</param>
    void StoreMousePos(
        System.Drawing.Point _value
    );

    /// <summary>
    /// Return a shape and part from a Viewer's point.
    /// </summary>
    /// <param name="_pt">screen point</param>
    /// <param name="_prec">precision in screen dots</param>
    /// <returns>
    /// Returns a shape or nil if not found.
    /// </returns>
    DRAROVEL_ShapeAbstract Locate(
        System.Drawing.Point _pt,
        int _prec
    );

    /// <summary>
    /// Return a layer, point, shape and part from a Viewer's point.
    /// </summary>
    /// <param name="_pt">screen point</param>
    /// <param name="_prec">precision in screen dots</param>
    /// <param name="_layer">output layer</param>
    /// <param name="_ptg">output point</param>
    /// <param name="_shp">output shape</param>
    /// <param name="_part">output part</param>
    /// <returns>
    /// Returns true if any shape was found.
    /// </returns>
    bool Locate3D(
        System.Drawing.Point _pt,
        int _prec,
        ref DRAROVEL_LayerAbstract _layer,
        ref DRAROVEL_Point3D _ptg,
        ref DRAROVEL_ShapeAbstract _shp,
        ref int _part
    );

    /// <summary>
    /// Mark shape(s) as selected (like selection).
    /// </summary>
    /// <param name="_layer">layer to be marked; if null then all layers</param>
    /// <param name="_shpid">shape id; if DRAROVEL_Consts.UNKNOWN means each shape in a layer</param>
    /// <param name="_part">shape's part; if DRAROVEL_Consts.UNKNOWN means all possible parts</param>
    /// <param name="_color">color of the mark</param>
    /// <param name="_update">True if shape need to be update -- set to false for mass multiple
    /// selection of shapes (e.g. when spatial marking occurs and large number od shapes need to be marked,
    /// then for seconds update should be set to True)
    /// </param>
    void MarkShape(
        DRAROVEL_LayerAbstract _layer,
        int _shpid,
        int _part,
        DRAROVEL_Color _color,
        bool _update
    );

    /// <summary>
    /// Unmark (deselect) shape(s).
    /// <para>
    /// This function should be called when user makes a mouse click on the
    /// 3D view over empty space.
    /// </para>
    /// </summary>
    /// <param name="_layer">
    /// layer to be unmarked; if null then all layers
    /// </param>
    /// <param name="_shpid">
    /// shape id; if DRAROVEL_Consts.UNKNOWN means each shape in a layer
    /// </param>
    /// <param name="_update">
    /// True if shape need to be update -- set to false for mass multiple
    /// selection of shapes (e.g. when spatial marking occurs and large number od shapes need to be marked,
    /// then for seconds update should be set to True)
    /// </param>
    void UnMarkShape(
        DRAROVEL_LayerAbstract _layer,
        int _shpid,
        bool _update
    );

    /// <summary>
    /// Redraw selected layers.
    /// </summary>
    void UpdateAllSelectedObjects(
    );

    /// <summary>
    /// Requests to redraw entire map.
    /// </summary>
    /// <remarks>
    /// If a new Extent Bounds Requested is more than 30% different from current view,
    /// then a UpdateWholeMap flag is set, then viewer redraw will be skipped,
    /// a ON_EXTENT event will be raised and Viewer3D redraw will apply a new Extent.
    /// </remarks>
    /// <param name="_extent">viewport extent</param>
    /// <param name="_initdraw">If True then forced draw despite of same extent.</param>
    /// <returns>
    /// True, if update initiated.
    /// </returns>
    bool InitialRedraw(
        DRAROVEL_Extent _extent,
        bool _initdraw
    );

    /// <summary>
    /// Sets UpdateWholeMap flag.
    /// </summary>
    /// <remarks>
    ///  Call if full redraw is required. Flag will be cleared by programa or
    ///  after the ReDraw. Viewer redraw will be skipped.
    /// </remarks>
    void UpdateWholeMap(
    );

    /// <summary>
    /// Sets UpdateTopmost flag.
    /// </summary>
    /// <remarks>
    ///  Call if redraw of topmost layers (nonOpaque/label) is required.
    /// </remarks>
    void UpdateTopmost(
    );

    /// <summary>
    /// Requests to redraw the Viewer3D control.
    /// </summary>
    void ControlRepaint(
    );

    #endregion
  }
}
