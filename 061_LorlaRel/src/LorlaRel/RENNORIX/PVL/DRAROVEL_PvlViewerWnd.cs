/*
 * Exposes a viewer window control whose state and behaviour all live in a backing platform object
 * that this class creates but never inspects. doCreate builds that object once and stores it in
 * the inherited oPlatform field. Three accessor pairs then cast it to the Pvl viewer-window,
 * viewer-window and viewer interfaces on every use. Each feature follows the same three-step
 * route: a public property or method calls an internal or protected-internal fget_/fset_ method,
 * and that method forwards to the cast platform object. Explicit interface implementations route
 * back to the same internal methods, so a value looks the same through every interface. No member
 * here caches, validates or transforms data, so ranges, null handling and side effects all come
 * from the platform object.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using LorlaRel.RENNORIX.PVL;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.PVL
{
  public partial class DRAROVEL_PvlViewerWnd : DRAROVEL_PvlControl, IGIS_PvlViewerWnd, IGIS_Viewer, IGIS_ViewerWnd
  {

    /// <inheritdoc/>
    protected internal override void doCreate(DRAROVEL_PvlContext _context) {
      // The platform factory receives this control and the name "ViewerWnd", and the object it
      // returns becomes the single backing instance behind every forwarding member below. If
      // CreateObject returns null, later accessor casts also yield null, and the first forwarded
      // call then throws NullReferenceException. If the returned object lacks one of the three
      // interfaces, only the members that cast to that interface fail, each with
      // InvalidCastException.
      oPlatform = _context.Platform.CreateObject(this, "ViewerWnd");
    }

    /// <inheritdoc/>
    protected internal override void initControl() {
      // Adds no setup of its own. The override exists only to keep the base initialisation
      // sequence, and any extra initialisation for this control would belong after this call.
      base.initControl();
    }

    


  #region Virtual implementation

    #region IGIS_PvlViewerWnd

    /// <summary>
    /// Casts on every call instead of caching. This means a replaced oPlatform is picked up at
    /// once, but a type mismatch surfaces only when a member is used, not at creation.
    /// </summary>
    internal global::LorlaRel.RENNORIX.PVL.IGIS_PvlViewerWnd getPlatformPvlViewerWnd() {
      return (IGIS_PvlViewerWnd)oPlatform;
    }

    /// <summary>
    /// Convenience wrapper used by the 3D, mode, event and tap members. Every read re-runs the cast
    /// in getPlatformPvlViewerWnd.
    /// </summary>
    internal global::LorlaRel.RENNORIX.PVL.IGIS_PvlViewerWnd PlatformPvlViewerWnd {
      get {
        return getPlatformPvlViewerWnd();
      }
    }

    #endregion

    #region IGIS_ViewerWnd

    /// <summary>
    /// Same object as the other two accessors, seen through IGIS_ViewerWnd. Only the print and
    /// ZoomBy members use this view.
    /// </summary>
    internal global::LorlaRel.RENNORIX.IGIS_ViewerWnd getPlatformViewerWnd() {
      return (IGIS_ViewerWnd)oPlatform;
    }

    /// <summary>
    /// Used only by PrintBmp, Print and ZoomBy further down. All other window features go through
    /// the Pvl or viewer views.
    /// </summary>
    internal global::LorlaRel.RENNORIX.IGIS_ViewerWnd PlatformViewerWnd {
      get {
        return getPlatformViewerWnd();
      }
    }

    #endregion

    #region IGIS_Viewer

    /// <summary>
    /// Most of the class reaches the platform through this cast. That includes nearly all map
    /// state, project I/O, coordinate conversion and invalidation.
    /// </summary>
    internal global::LorlaRel.RENNORIX.IGIS_Viewer getPlatformViewer() {
      return (IGIS_Viewer)oPlatform;
    }

    /// <summary>
    /// Nearly all map state goes through this property. Because it recasts oPlatform on every read,
    /// a tight loop of property reads pays for one cast per access.
    /// </summary>
    internal global::LorlaRel.RENNORIX.IGIS_Viewer PlatformViewer {
      get {
        return getPlatformViewer();
      }
    }

    #endregion

    #region A_3DMode
    /// <summary>
    /// Write-only here: no matching getter exists in this class. The public entry to it is
    /// ControlSet3DMode.
    /// </summary>
    internal void fset_3DMode(
      DRAROVEL_Viewer3DMode _value
    ) {
      PlatformPvlViewerWnd.fset_3DMode(_value);
    }
    /// <summary>
    /// Explicit interface implementation. Callers holding only an IGIS_PvlViewerWnd reference reach
    /// the same internal setter.
    /// </summary>
    void IGIS_PvlViewerWnd.fset_3DMode(
      DRAROVEL_Viewer3DMode _value
    ) => fset_3DMode(
      _value
    );
    #endregion

    #region ViewerWnd
    /// <summary>
    /// The local variable adds nothing beyond readability. The value comes straight from the Pvl
    /// window view of the platform object.
    /// </summary>
    internal bool fget_View3D(
    ) {
      bool retValue;

      retValue = PlatformPvlViewerWnd.fget_View3D(
      );

      return retValue;
    }
    /// <summary>
    /// Two interfaces declare fget_View3D, and both explicit implementations funnel into this one
    /// method, so the two views cannot drift apart.
    /// </summary>
    bool IGIS_PvlViewerWnd.fget_View3D(
    ) => fget_View3D(
    );

    /// <summary>
    /// This IGIS_ViewerWnd implementation still reads through the Pvl window view, not through
    /// PlatformViewerWnd.
    /// </summary>
    bool IGIS_ViewerWnd.fget_View3D(
    ) => fget_View3D(
    );

    /// <summary>
    /// Whether enabling 3D succeeds when no Viewer3D is attached is decided by the platform object.
    /// This method forwards the flag unchanged.
    /// </summary>
    internal void fset_View3D(
      bool _value
    ) {
      PlatformPvlViewerWnd.fset_View3D(_value);
    }
    /// <summary>
    /// Explicit implementation for the Pvl window interface, sharing fset_View3D with the
    /// IGIS_ViewerWnd one below.
    /// </summary>
    void IGIS_PvlViewerWnd.fset_View3D(
      bool _value
    ) => fset_View3D(
      _value
    );
    /// <summary>
    /// Routed through the same internal setter, so a write through either interface has the same
    /// effect.
    /// </summary>
    void IGIS_ViewerWnd.fset_View3D(
      bool _value
    ) => fset_View3D(
      _value
    );
    /// <summary>
    /// Returns whatever 3D viewer the platform currently holds, which may be one set earlier
    /// through fset_Viewer3D.
    /// </summary>
    internal global::LorlaRel.RENNORIX.IGIS_Viewer3D fget_Viewer3D(
    ) {
      LorlaRel.RENNORIX.IGIS_Viewer3D retValue;

      retValue = PlatformPvlViewerWnd.fget_Viewer3D(
      );

      return retValue;
    }
    /// <summary>
    /// Both interface views of Viewer3D resolve to this internal getter.
    /// </summary>
    global::LorlaRel.RENNORIX.IGIS_Viewer3D IGIS_PvlViewerWnd.fget_Viewer3D(
    ) => fget_Viewer3D(
    );

    global::LorlaRel.RENNORIX.IGIS_Viewer3D IGIS_ViewerWnd.fget_Viewer3D(
    ) => fget_Viewer3D(
    );

    /// <summary>
    /// Stores the 3D viewer on the platform object. No reference is kept on this class, so disposal
    /// and lifetime of _viewer are not managed here.
    /// </summary>
    internal void fset_Viewer3D(
      global::LorlaRel.RENNORIX.IGIS_Viewer3D _viewer
    ) {
      PlatformPvlViewerWnd.fset_Viewer3D(_viewer);
    }
    void IGIS_PvlViewerWnd.fset_Viewer3D(
      global::LorlaRel.RENNORIX.IGIS_Viewer3D _viewer
    ) => fset_Viewer3D(
      _viewer
    );
    void IGIS_ViewerWnd.fset_Viewer3D(
      global::LorlaRel.RENNORIX.IGIS_Viewer3D _viewer
    ) => fset_Viewer3D(
      _viewer
    );
    #endregion

    #region Viewer
    /// <summary>
    /// From here on, members are protected internal, not internal, so subclasses in other
    /// assemblies can call the forwarding methods directly.
    /// </summary>
    protected internal bool fget_AutoStyle(
    ) {
      bool retValue;

      retValue = PlatformViewer.fget_AutoStyle(
      );

      return retValue;
    }
    /// <summary>
    /// Explicit IGIS_Viewer implementation; it adds no logic and only redirects to the
    /// protected-internal method.
    /// </summary>
    bool global::LorlaRel.RENNORIX.IGIS_Viewer.fget_AutoStyle(
    ) => fget_AutoStyle(
    );

    /// <summary>
    /// Forwards the flag as is. Any recalculation of coordinate system or extent that the flag
    /// triggers happens inside the platform object.
    /// </summary>
    protected internal void fset_AutoStyle(
      bool _value
    ) {
      PlatformViewer.fset_AutoStyle(_value);
    }
    void global::LorlaRel.RENNORIX.IGIS_Viewer.fset_AutoStyle(
      bool _value
    ) => fset_AutoStyle(
      _value
    );
    /// <summary>
    /// Read-only here. BigExtent changes only indirectly, through BigExtentMargin or the map extent
    /// on the platform.
    /// </summary>
    protected internal global::LorlaRel.RENNORIX.DRAROVEL_Extent fget_BigExtent(
    ) {
      LorlaRel.RENNORIX.DRAROVEL_Extent retValue;

      retValue = PlatformViewer.fget_BigExtent(
      );

      return retValue;
    }
    global::LorlaRel.RENNORIX.DRAROVEL_Extent global::LorlaRel.RENNORIX.IGIS_Viewer.fget_BigExtent(
    ) => fget_BigExtent(
    );

    /// <summary>
    /// The margin is an integer handed to and from the platform without range checks. Negative or
    /// very large values are whatever the platform accepts.
    /// </summary>
    protected internal int fget_BigExtentMargin(
    ) {
      int retValue;

      retValue = PlatformViewer.fget_BigExtentMargin(
      );

      return retValue;
    }
    int global::LorlaRel.RENNORIX.IGIS_Viewer.fget_BigExtentMargin(
    ) => fget_BigExtentMargin(
    );

    /// <summary>
    /// No clamping occurs in this wrapper. For example, a value of 250 reaches the platform exactly
    /// as 250.
    /// </summary>
    protected internal void fset_BigExtentMargin(
      int _value
    ) {
      PlatformViewer.fset_BigExtentMargin(_value);
    }
    void global::LorlaRel.RENNORIX.IGIS_Viewer.fset_BigExtentMargin(
      int _value
    ) => fset_BigExtentMargin(
      _value
    );
    /// <summary>
    /// KeepScale has no public property in this class. Callers reach it through get_KeepScale and
    /// set_KeepScale or through the IGIS_Viewer interface.
    /// </summary>
    protected internal bool fget_KeepScale(
    ) {
      bool retValue;

      retValue = PlatformViewer.fget_KeepScale(
      );

      return retValue;
    }
    bool global::LorlaRel.RENNORIX.IGIS_Viewer.fget_KeepScale(
    ) => fget_KeepScale(
    );

    /// <summary>
    /// Forwards the flag; no public property wraps this setter.
    /// </summary>
    protected internal void fset_KeepScale(
      bool _value
    ) {
      PlatformViewer.fset_KeepScale(_value);
    }
    void global::LorlaRel.RENNORIX.IGIS_Viewer.fset_KeepScale(
      bool _value
    ) => fset_KeepScale(
      _value
    );
    /// <summary>
    /// Read-only count owned by the platform. This class never increments or decrements it;
    /// BusyPrepare and BusyRelease forward to the platform, where the count is kept.
    /// </summary>
    protected internal int fget_BusyLevel(
    ) {
      int retValue;

      retValue = PlatformViewer.fget_BusyLevel(
      );

      return retValue;
    }
    int global::LorlaRel.RENNORIX.IGIS_Viewer.fget_BusyLevel(
    ) => fget_BusyLevel(
    );

    /// <summary>
    /// Returns the platform's current text, which may be null or empty when no busy operation is
    /// running.
    /// </summary>
    protected internal string fget_BusyText(
    ) {
      string retValue;

      retValue = PlatformViewer.fget_BusyText(
      );

      return retValue;
    }
    string global::LorlaRel.RENNORIX.IGIS_Viewer.fget_BusyText(
    ) => fget_BusyText(
    );

    /// <summary>
    /// Center and CenterPtg are separate platform values. Setting one is not converted here into
    /// the other; any coupling is done by the platform.
    /// </summary>
    protected internal global::LorlaRel.RENNORIX.DRAROVEL_Point fget_Center(
    ) {
      LorlaRel.RENNORIX.DRAROVEL_Point retValue;

      retValue = PlatformViewer.fget_Center(
      );

      return retValue;
    }
    global::LorlaRel.RENNORIX.DRAROVEL_Point global::LorlaRel.RENNORIX.IGIS_Viewer.fget_Center(
    ) => fget_Center(
    );

    /// <summary>
    /// Hands the point to the platform unchanged. Any repositioning of the viewport follows from
    /// there.
    /// </summary>
    protected internal void fset_Center(
      global::LorlaRel.RENNORIX.DRAROVEL_Point _value
    ) {
      PlatformViewer.fset_Center(_value);
    }
    void global::LorlaRel.RENNORIX.IGIS_Viewer.fset_Center(
      global::LorlaRel.RENNORIX.DRAROVEL_Point _value
    ) => fset_Center(
      _value
    );
    /// <summary>
    /// Same pattern as fget_Center, but reads the second center value that the platform keeps.
    /// </summary>
    protected internal global::LorlaRel.RENNORIX.DRAROVEL_Point fget_CenterPtg(
    ) {
      LorlaRel.RENNORIX.DRAROVEL_Point retValue;

      retValue = PlatformViewer.fget_CenterPtg(
      );

      return retValue;
    }
    global::LorlaRel.RENNORIX.DRAROVEL_Point global::LorlaRel.RENNORIX.IGIS_Viewer.fget_CenterPtg(
    ) => fget_CenterPtg(
    );

    /// <summary>
    /// Passes the point through without converting it between coordinate systems.
    /// </summary>
    protected internal void fset_CenterPtg(
      global::LorlaRel.RENNORIX.DRAROVEL_Point _value
    ) {
      PlatformViewer.fset_CenterPtg(_value);
    }
    void global::LorlaRel.RENNORIX.IGIS_Viewer.fset_CenterPtg(
      global::LorlaRel.RENNORIX.DRAROVEL_Point _value
    ) => fset_CenterPtg(
      _value
    );
    /// <summary>
    /// Background color is stored on the platform object, not on this control.
    /// </summary>
    protected internal global::LorlaRel.RENNORIX.DRAROVEL_Color fget_Color(
    ) {
      LorlaRel.RENNORIX.DRAROVEL_Color retValue;

      retValue = PlatformViewer.fget_Color(
      );

      return retValue;
    }
    global::LorlaRel.RENNORIX.DRAROVEL_Color global::LorlaRel.RENNORIX.IGIS_Viewer.fget_Color(
    ) => fget_Color(
    );

    protected internal void fset_Color(
      global::LorlaRel.RENNORIX.DRAROVEL_Color _value
    ) {
      PlatformViewer.fset_Color(_value);
    }
    void global::LorlaRel.RENNORIX.IGIS_Viewer.fset_Color(
      global::LorlaRel.RENNORIX.DRAROVEL_Color _value
    ) => fset_Color(
      _value
    );
    /// <summary>
    /// Read-only aggregate text from the platform. No setter exists in this class.
    /// </summary>
    protected internal string fget_Copyright(
    ) {
      string retValue;

      retValue = PlatformViewer.fget_Copyright(
      );

      return retValue;
    }
    string global::LorlaRel.RENNORIX.IGIS_Viewer.fget_Copyright(
    ) => fget_Copyright(
    );

    /// <summary>
    /// The coordinate system object is returned as the platform holds it, so changes made to the
    /// returned object are not routed back through this wrapper.
    /// </summary>
    protected internal global::LorlaRel.RENNORIX.DRAROVEL_CSCoordinateSystem fget_CS(
    ) {
      LorlaRel.RENNORIX.DRAROVEL_CSCoordinateSystem retValue;

      retValue = PlatformViewer.fget_CS(
      );

      return retValue;
    }
    global::LorlaRel.RENNORIX.DRAROVEL_CSCoordinateSystem global::LorlaRel.RENNORIX.IGIS_Viewer.fget_CS(
    ) => fget_CS(
    );

    /// <summary>
    /// One of four ways to change the coordinate system here. The others, SetCSByWKT, SetCSByEPSG
    /// and SetCSByWKTFile, also go straight to the platform.
    /// </summary>
    protected internal void fset_CS(
      global::LorlaRel.RENNORIX.DRAROVEL_CSCoordinateSystem _value
    ) {
      PlatformViewer.fset_CS(_value);
    }
    void global::LorlaRel.RENNORIX.IGIS_Viewer.fset_CS(
      global::LorlaRel.RENNORIX.DRAROVEL_CSCoordinateSystem _value
    ) => fset_CS(
      _value
    );
    /// <summary>
    /// CustomPPI is writable, while PPI and SystemPPI are read-only. How the three relate is
    /// decided by the platform.
    /// </summary>
    protected internal int fget_CustomPPI(
    ) {
      int retValue;

      retValue = PlatformViewer.fget_CustomPPI(
      );

      return retValue;
    }
    int global::LorlaRel.RENNORIX.IGIS_Viewer.fget_CustomPPI(
    ) => fget_CustomPPI(
    );

    protected internal void fset_CustomPPI(
      int _value
    ) {
      PlatformViewer.fset_CustomPPI(_value);
    }
    void global::LorlaRel.RENNORIX.IGIS_Viewer.fset_CustomPPI(
      int _value
    ) => fset_CustomPPI(
      _value
    );
    /// <summary>
    /// DelayedUpdate is exposed only through the internal get_/set_ pair and the interface, with no
    /// public property.
    /// </summary>
    protected internal int fget_DelayedUpdate(
    ) {
      int retValue;

      retValue = PlatformViewer.fget_DelayedUpdate(
      );

      return retValue;
    }
    int global::LorlaRel.RENNORIX.IGIS_Viewer.fget_DelayedUpdate(
    ) => fget_DelayedUpdate(
    );

    /// <summary>
    /// The integer goes to the platform without validation. Zero and negative values keep whatever
    /// meaning the platform gives them.
    /// </summary>
    protected internal void fset_DelayedUpdate(
      int _value
    ) {
      PlatformViewer.fset_DelayedUpdate(_value);
    }
    void global::LorlaRel.RENNORIX.IGIS_Viewer.fset_DelayedUpdate(
      int _value
    ) => fset_DelayedUpdate(
      _value
    );
    /// <summary>
    /// May return null. The public Editor property documents that null is returned when no editor
    /// is present.
    /// </summary>
    protected internal global::LorlaRel.RENNORIX.IGIS_Editor fget_Editor(
    ) {
      LorlaRel.RENNORIX.IGIS_Editor retValue;

      retValue = PlatformViewer.fget_Editor(
      );

      return retValue;
    }
    global::LorlaRel.RENNORIX.IGIS_Editor global::LorlaRel.RENNORIX.IGIS_Viewer.fget_Editor(
    ) => fget_Editor(
    );

    /// <summary>
    /// Forwards the editor. Whether EditorChangeEvent fires as a result is up to the platform
    /// object.
    /// </summary>
    protected internal void fset_Editor(
      global::LorlaRel.RENNORIX.IGIS_Editor _value
    ) {
      PlatformViewer.fset_Editor(_value);
    }
    void global::LorlaRel.RENNORIX.IGIS_Viewer.fset_Editor(
      global::LorlaRel.RENNORIX.IGIS_Editor _value
    ) => fset_Editor(
      _value
    );
    /// <summary>
    /// Read-only. The value is recomputed on the platform side, for example after RecalcExtent.
    /// </summary>
    protected internal global::LorlaRel.RENNORIX.DRAROVEL_Extent fget_Extent(
    ) {
      LorlaRel.RENNORIX.DRAROVEL_Extent retValue;

      retValue = PlatformViewer.fget_Extent(
      );

      return retValue;
    }
    global::LorlaRel.RENNORIX.DRAROVEL_Extent global::LorlaRel.RENNORIX.IGIS_Viewer.fget_Extent(
    ) => fget_Extent(
    );

    protected internal string fget_FileCopyrights(
    ) {
      string retValue;

      retValue = PlatformViewer.fget_FileCopyrights(
      );

      return retValue;
    }
    string global::LorlaRel.RENNORIX.IGIS_Viewer.fget_FileCopyrights(
    ) => fget_FileCopyrights(
    );

    /// <summary>
    /// Integer scaling value forwarded in both directions without range checks.
    /// </summary>
    protected internal int fget_FontScale(
    ) {
      int retValue;

      retValue = PlatformViewer.fget_FontScale(
      );

      return retValue;
    }
    int global::LorlaRel.RENNORIX.IGIS_Viewer.fget_FontScale(
    ) => fget_FontScale(
    );

    protected internal void fset_FontScale(
      int _value
    ) {
      PlatformViewer.fset_FontScale(_value);
    }
    void global::LorlaRel.RENNORIX.IGIS_Viewer.fset_FontScale(
      int _value
    ) => fset_FontScale(
      _value
    );
    /// <summary>
    /// Read-only extent from the platform, separate from Extent and BigExtent.
    /// </summary>
    protected internal global::LorlaRel.RENNORIX.DRAROVEL_Extent fget_FullDrawExtent(
    ) {
      LorlaRel.RENNORIX.DRAROVEL_Extent retValue;

      retValue = PlatformViewer.fget_FullDrawExtent(
      );

      return retValue;
    }
    global::LorlaRel.RENNORIX.DRAROVEL_Extent global::LorlaRel.RENNORIX.IGIS_Viewer.fget_FullDrawExtent(
    ) => fget_FullDrawExtent(
    );

    /// <summary>
    /// Gives direct access to the platform's hierarchy manager. Changes made through it bypass this
    /// wrapper.
    /// </summary>
    protected internal global::LorlaRel.RENNORIX.IGIS_HierarchyManager fget_Hierarchy(
    ) {
      LorlaRel.RENNORIX.IGIS_HierarchyManager retValue;

      retValue = PlatformViewer.fget_Hierarchy(
      );

      return retValue;
    }
    global::LorlaRel.RENNORIX.IGIS_HierarchyManager global::LorlaRel.RENNORIX.IGIS_Viewer.fget_Hierarchy(
    ) => fget_Hierarchy(
    );

    /// <summary>
    /// IncrementalPaint and TiledPaint are two independent flags. Neither setter touches the other.
    /// </summary>
    protected internal bool fget_IncrementalPaint(
    ) {
      bool retValue;

      retValue = PlatformViewer.fget_IncrementalPaint(
      );

      return retValue;
    }
    bool global::LorlaRel.RENNORIX.IGIS_Viewer.fget_IncrementalPaint(
    ) => fget_IncrementalPaint(
    );

    protected internal void fset_IncrementalPaint(
      bool _value
    ) {
      PlatformViewer.fset_IncrementalPaint(_value);
    }
    void global::LorlaRel.RENNORIX.IGIS_Viewer.fset_IncrementalPaint(
      bool _value
    ) => fset_IncrementalPaint(
      _value
    );
    /// <summary>
    /// Same forwarding shape as IncrementalPaint, using its own platform value.
    /// </summary>
    protected internal bool fget_TiledPaint(
    ) {
      bool retValue;

      retValue = PlatformViewer.fget_TiledPaint(
      );

      return retValue;
    }
    bool global::LorlaRel.RENNORIX.IGIS_Viewer.fget_TiledPaint(
    ) => fget_TiledPaint(
    );

    protected internal void fset_TiledPaint(
      bool _value
    ) {
      PlatformViewer.fset_TiledPaint(_value);
    }
    void global::LorlaRel.RENNORIX.IGIS_Viewer.fset_TiledPaint(
      bool _value
    ) => fset_TiledPaint(
      _value
    );
    /// <summary>
    /// Read-only state. It can be used to avoid re-entrant painting calls, but this class itself
    /// never checks it.
    /// </summary>
    protected internal bool fget_InPaint(
    ) {
      bool retValue;

      retValue = PlatformViewer.fget_InPaint(
      );

      return retValue;
    }
    bool global::LorlaRel.RENNORIX.IGIS_Viewer.fget_InPaint(
    ) => fget_InPaint(
    );

    /// <summary>
    /// Read-only. This wrapper does not derive it from BusyLevel; the platform computes it.
    /// </summary>
    protected internal bool fget_IsBusy(
    ) {
      bool retValue;

      retValue = PlatformViewer.fget_IsBusy(
      );

      return retValue;
    }
    bool global::LorlaRel.RENNORIX.IGIS_Viewer.fget_IsBusy(
    ) => fget_IsBusy(
    );

    /// <summary>
    /// Read-only flag computed by the platform. This class never compares extents itself.
    /// </summary>
    protected internal bool fget_IsEmpty(
    ) {
      bool retValue;

      retValue = PlatformViewer.fget_IsEmpty(
      );

      return retValue;
    }
    bool global::LorlaRel.RENNORIX.IGIS_Viewer.fget_IsEmpty(
    ) => fget_IsEmpty(
    );

    /// <summary>
    /// Reflects the platform's lock state after Lock and Unlock calls made through this class or
    /// directly on the platform.
    /// </summary>
    protected internal bool fget_IsLocked(
    ) {
      bool retValue;

      retValue = PlatformViewer.fget_IsLocked(
      );

      return retValue;
    }
    bool global::LorlaRel.RENNORIX.IGIS_Viewer.fget_IsLocked(
    ) => fget_IsLocked(
    );

    /// <summary>
    /// Read-only flag from the platform.
    /// </summary>
    protected internal bool fget_IsTopmost(
    ) {
      bool retValue;

      retValue = PlatformViewer.fget_IsTopmost(
      );

      return retValue;
    }
    bool global::LorlaRel.RENNORIX.IGIS_Viewer.fget_IsTopmost(
    ) => fget_IsTopmost(
    );

    /// <summary>
    /// Returns the platform's own list object. Adding to or removing from it directly skips Add and
    /// Delete below.
    /// </summary>
    protected internal LorlaRel.RTL.TObjectList<global::LorlaRel.RENNORIX.DRAROVEL_LayerAbstract> fget_Items(
    ) {
      LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_LayerAbstract> retValue;

      retValue = PlatformViewer.fget_Items(
      );

      return retValue;
    }
    LorlaRel.RTL.TObjectList<global::LorlaRel.RENNORIX.DRAROVEL_LayerAbstract> global::LorlaRel.RENNORIX.IGIS_Viewer.fget_Items(
    ) => fget_Items(
    );

    /// <summary>
    /// Read-only reference to the labels registry held by the platform.
    /// </summary>
    protected internal LorlaRel.RENNORIX.DRAROVEL_LabelsAreaAbstract fget_LabelsReg(
    ) {
      LorlaRel.RENNORIX.DRAROVEL_LabelsAreaAbstract retValue;

      retValue = PlatformViewer.fget_LabelsReg(
      );

      return retValue;
    }
    LorlaRel.RENNORIX.DRAROVEL_LabelsAreaAbstract global::LorlaRel.RENNORIX.IGIS_Viewer.fget_LabelsReg(
    ) => fget_LabelsReg(
    );

    /// <summary>
    /// Level is a double ratio distinct from ScaleAsFloat. Each has its own platform accessor.
    /// </summary>
    protected internal double fget_Level(
    ) {
      double retValue;

      retValue = PlatformViewer.fget_Level(
      );

      return retValue;
    }
    double global::LorlaRel.RENNORIX.IGIS_Viewer.fget_Level(
    ) => fget_Level(
    );

    protected internal void fset_Level(
      double _value
    ) {
      PlatformViewer.fset_Level(_value);
    }
    void global::LorlaRel.RENNORIX.IGIS_Viewer.fset_Level(
      double _value
    ) => fset_Level(
      _value
    );
    /// <summary>
    /// Unlike its neighbours in this region, Mode reads through the Pvl window view, and its
    /// explicit implementation belongs to IGIS_PvlViewerWnd rather than IGIS_Viewer.
    /// </summary>
    protected internal global::LorlaRel.RENNORIX.DRAROVEL_ViewerMode fget_Mode(
    ) {
      LorlaRel.RENNORIX.DRAROVEL_ViewerMode retValue;

      retValue = PlatformPvlViewerWnd.fget_Mode(
      );

      return retValue;
    }
    /// <summary>
    /// Explicit implementation on the Pvl window interface; IGIS_Viewer has no Mode entry in this
    /// class.
    /// </summary>
    global::LorlaRel.RENNORIX.DRAROVEL_ViewerMode global::LorlaRel.RENNORIX.PVL.IGIS_PvlViewerWnd.fget_Mode(
    ) => fget_Mode(
    );

    /// <summary>
    /// Writes through the Pvl window view, the same view that holds ModeChangeEvent.
    /// </summary>
    protected internal void fset_Mode(
      global::LorlaRel.RENNORIX.DRAROVEL_ViewerMode _value
    ) {
      PlatformPvlViewerWnd.fset_Mode(_value);
    }
    void global::LorlaRel.RENNORIX.PVL.IGIS_PvlViewerWnd.fset_Mode(
      global::LorlaRel.RENNORIX.DRAROVEL_ViewerMode _value
    ) => fset_Mode(
      _value
    );
    /// <summary>
    /// The multi-user mode value passes through in both directions unchanged.
    /// </summary>
    protected internal global::LorlaRel.RENNORIX.DRAROVEL_MultiUser fget_MultiUserMode(
    ) {
      LorlaRel.RENNORIX.DRAROVEL_MultiUser retValue;

      retValue = PlatformViewer.fget_MultiUserMode(
      );

      return retValue;
    }
    global::LorlaRel.RENNORIX.DRAROVEL_MultiUser global::LorlaRel.RENNORIX.IGIS_Viewer.fget_MultiUserMode(
    ) => fget_MultiUserMode(
    );

    protected internal void fset_MultiUserMode(
      global::LorlaRel.RENNORIX.DRAROVEL_MultiUser _value
    ) {
      PlatformViewer.fset_MultiUserMode(_value);
    }
    void global::LorlaRel.RENNORIX.IGIS_Viewer.fset_MultiUserMode(
      global::LorlaRel.RENNORIX.DRAROVEL_MultiUser _value
    ) => fset_MultiUserMode(
      _value
    );
    /// <summary>
    /// Read-only reference to a string list the platform owns. Entries changed through it go
    /// directly into platform state.
    /// </summary>
    protected internal LorlaRel.RTL.TStringList fget_CustomData(
    ) {
      LorlaRel.RTL.TStringList retValue;

      retValue = PlatformViewer.fget_CustomData(
      );

      return retValue;
    }
    LorlaRel.RTL.TStringList global::LorlaRel.RENNORIX.IGIS_Viewer.fget_CustomData(
    ) => fget_CustomData(
    );

    /// <summary>
    /// The documented range 0 to 50 is not enforced in this wrapper. A value such as 80 reaches the
    /// platform as given.
    /// </summary>
    protected internal int fget_OverlappedExtentMargin(
    ) {
      int retValue;

      retValue = PlatformViewer.fget_OverlappedExtentMargin(
      );

      return retValue;
    }
    int global::LorlaRel.RENNORIX.IGIS_Viewer.fget_OverlappedExtentMargin(
    ) => fget_OverlappedExtentMargin(
    );

    protected internal void fset_OverlappedExtentMargin(
      int _value
    ) {
      PlatformViewer.fset_OverlappedExtentMargin(_value);
    }
    void global::LorlaRel.RENNORIX.IGIS_Viewer.fset_OverlappedExtentMargin(
      int _value
    ) => fset_OverlappedExtentMargin(
      _value
    );
    /// <summary>
    /// Read-only. To change the effective resolution, use CustomPPI.
    /// </summary>
    protected internal int fget_PPI(
    ) {
      int retValue;

      retValue = PlatformViewer.fget_PPI(
      );

      return retValue;
    }
    int global::LorlaRel.RENNORIX.IGIS_Viewer.fget_PPI(
    ) => fget_PPI(
    );

    /// <summary>
    /// Exposed only through get_/set_ProgressiveUpdate and the interface, with no public property.
    /// </summary>
    protected internal int fget_ProgressiveUpdate(
    ) {
      int retValue;

      retValue = PlatformViewer.fget_ProgressiveUpdate(
      );

      return retValue;
    }
    int global::LorlaRel.RENNORIX.IGIS_Viewer.fget_ProgressiveUpdate(
    ) => fget_ProgressiveUpdate(
    );

    protected internal void fset_ProgressiveUpdate(
      int _value
    ) {
      PlatformViewer.fset_ProgressiveUpdate(_value);
    }
    void global::LorlaRel.RENNORIX.IGIS_Viewer.fset_ProgressiveUpdate(
      int _value
    ) => fset_ProgressiveUpdate(
      _value
    );
    /// <summary>
    /// Returns the config object the platform holds. The public ProjectFile property notes that it
    /// should be set before Open.
    /// </summary>
    protected internal global::LorlaRel.RENNORIX.DRAROVEL_ConfigAbstract fget_ProjectFile(
    ) {
      LorlaRel.RENNORIX.DRAROVEL_ConfigAbstract retValue;

      retValue = PlatformViewer.fget_ProjectFile(
      );

      return retValue;
    }
    global::LorlaRel.RENNORIX.DRAROVEL_ConfigAbstract global::LorlaRel.RENNORIX.IGIS_Viewer.fget_ProjectFile(
    ) => fget_ProjectFile(
    );

    /// <summary>
    /// Stores the config object on the platform. Open, SaveProject and related calls then act on
    /// platform state, not on anything held here.
    /// </summary>
    protected internal void fset_ProjectFile(
      global::LorlaRel.RENNORIX.DRAROVEL_ConfigAbstract _value
    ) {
      PlatformViewer.fset_ProjectFile(_value);
    }
    void global::LorlaRel.RENNORIX.IGIS_Viewer.fset_ProjectFile(
      global::LorlaRel.RENNORIX.DRAROVEL_ConfigAbstract _value
    ) => fset_ProjectFile(
      _value
    );
    /// <summary>
    /// Read-only name supplied by the platform.
    /// </summary>
    protected internal string fget_ProjectName(
    ) {
      string retValue;

      retValue = PlatformViewer.fget_ProjectName(
      );

      return retValue;
    }
    string global::LorlaRel.RENNORIX.IGIS_Viewer.fget_ProjectName(
    ) => fget_ProjectName(
    );

    /// <summary>
    /// Flag forwarded unchanged. It works together with RestrictedExtent on the platform side.
    /// </summary>
    protected internal bool fget_RestrictedDrag(
    ) {
      bool retValue;

      retValue = PlatformViewer.fget_RestrictedDrag(
      );

      return retValue;
    }
    bool global::LorlaRel.RENNORIX.IGIS_Viewer.fget_RestrictedDrag(
    ) => fget_RestrictedDrag(
    );

    protected internal void fset_RestrictedDrag(
      bool _value
    ) {
      PlatformViewer.fset_RestrictedDrag(_value);
    }
    void global::LorlaRel.RENNORIX.IGIS_Viewer.fset_RestrictedDrag(
      bool _value
    ) => fset_RestrictedDrag(
      _value
    );
    /// <summary>
    /// The extent used together with RestrictedDrag. Both values live on the platform.
    /// </summary>
    protected internal global::LorlaRel.RENNORIX.DRAROVEL_Extent fget_RestrictedExtent(
    ) {
      LorlaRel.RENNORIX.DRAROVEL_Extent retValue;

      retValue = PlatformViewer.fget_RestrictedExtent(
      );

      return retValue;
    }
    global::LorlaRel.RENNORIX.DRAROVEL_Extent global::LorlaRel.RENNORIX.IGIS_Viewer.fget_RestrictedExtent(
    ) => fget_RestrictedExtent(
    );

    protected internal void fset_RestrictedExtent(
      global::LorlaRel.RENNORIX.DRAROVEL_Extent _value
    ) {
      PlatformViewer.fset_RestrictedExtent(_value);
    }
    void global::LorlaRel.RENNORIX.IGIS_Viewer.fset_RestrictedExtent(
      global::LorlaRel.RENNORIX.DRAROVEL_Extent _value
    ) => fset_RestrictedExtent(
      _value
    );
    /// <summary>
    /// A double in degrees per the property docs. Values are not normalised here, so 370 reaches
    /// the platform as 370.
    /// </summary>
    protected internal double fget_RotationAngle(
    ) {
      double retValue;

      retValue = PlatformViewer.fget_RotationAngle(
      );

      return retValue;
    }
    double global::LorlaRel.RENNORIX.IGIS_Viewer.fget_RotationAngle(
    ) => fget_RotationAngle(
    );

    protected internal void fset_RotationAngle(
      double _value
    ) {
      PlatformViewer.fset_RotationAngle(_value);
    }
    void global::LorlaRel.RENNORIX.IGIS_Viewer.fset_RotationAngle(
      double _value
    ) => fset_RotationAngle(
      _value
    );
    /// <summary>
    /// The rotation center is stored separately from Center, and this wrapper never links the two.
    /// </summary>
    protected internal global::LorlaRel.RENNORIX.DRAROVEL_Point fget_RotationPoint(
    ) {
      LorlaRel.RENNORIX.DRAROVEL_Point retValue;

      retValue = PlatformViewer.fget_RotationPoint(
      );

      return retValue;
    }
    global::LorlaRel.RENNORIX.DRAROVEL_Point global::LorlaRel.RENNORIX.IGIS_Viewer.fget_RotationPoint(
    ) => fget_RotationPoint(
    );

    protected internal void fset_RotationPoint(
      global::LorlaRel.RENNORIX.DRAROVEL_Point _value
    ) {
      PlatformViewer.fset_RotationPoint(_value);
    }
    void global::LorlaRel.RENNORIX.IGIS_Viewer.fset_RotationPoint(
      global::LorlaRel.RENNORIX.DRAROVEL_Point _value
    ) => fset_RotationPoint(
      _value
    );
    /// <summary>
    /// Backs both the Scale and ScaleAsFloat public properties, so the two always read the same
    /// value.
    /// </summary>
    protected internal double fget_ScaleAsFloat(
    ) {
      double retValue;

      retValue = PlatformViewer.fget_ScaleAsFloat(
      );

      return retValue;
    }
    double global::LorlaRel.RENNORIX.IGIS_Viewer.fget_ScaleAsFloat(
    ) => fget_ScaleAsFloat(
    );

    protected internal void fset_ScaleAsFloat(
      double _value
    ) {
      PlatformViewer.fset_ScaleAsFloat(_value);
    }
    void global::LorlaRel.RENNORIX.IGIS_Viewer.fset_ScaleAsFloat(
      double _value
    ) => fset_ScaleAsFloat(
      _value
    );
    /// <summary>
    /// The text form is parsed or formatted by the platform. This wrapper passes strings, including
    /// null or malformed ones, unchanged.
    /// </summary>
    protected internal string fget_ScaleAsText(
    ) {
      string retValue;

      retValue = PlatformViewer.fget_ScaleAsText(
      );

      return retValue;
    }
    string global::LorlaRel.RENNORIX.IGIS_Viewer.fget_ScaleAsText(
    ) => fget_ScaleAsText(
    );

    protected internal void fset_ScaleAsText(
      string _value
    ) {
      PlatformViewer.fset_ScaleAsText(_value);
    }
    void global::LorlaRel.RENNORIX.IGIS_Viewer.fset_ScaleAsText(
      string _value
    ) => fset_ScaleAsText(
      _value
    );
    /// <summary>
    /// Selection styling members are kept for persistence. Each forwards a single value with no
    /// interplay here.
    /// </summary>
    protected internal global::LorlaRel.RENNORIX.DRAROVEL_Color fget_SelectionGisColor(
    ) {
      LorlaRel.RENNORIX.DRAROVEL_Color retValue;

      retValue = PlatformViewer.fget_SelectionGisColor(
      );

      return retValue;
    }
    global::LorlaRel.RENNORIX.DRAROVEL_Color global::LorlaRel.RENNORIX.IGIS_Viewer.fget_SelectionGisColor(
    ) => fget_SelectionGisColor(
    );

    protected internal void fset_SelectionGisColor(
      global::LorlaRel.RENNORIX.DRAROVEL_Color _value
    ) {
      PlatformViewer.fset_SelectionGisColor(_value);
    }
    void global::LorlaRel.RENNORIX.IGIS_Viewer.fset_SelectionGisColor(
      global::LorlaRel.RENNORIX.DRAROVEL_Color _value
    ) => fset_SelectionGisColor(
      _value
    );
    /// <summary>
    /// Boolean forwarded as is.
    /// </summary>
    protected internal bool fget_SelectionOutlineOnly(
    ) {
      bool retValue;

      retValue = PlatformViewer.fget_SelectionOutlineOnly(
      );

      return retValue;
    }
    bool global::LorlaRel.RENNORIX.IGIS_Viewer.fget_SelectionOutlineOnly(
    ) => fget_SelectionOutlineOnly(
    );

    protected internal void fset_SelectionOutlineOnly(
      bool _value
    ) {
      PlatformViewer.fset_SelectionOutlineOnly(_value);
    }
    void global::LorlaRel.RENNORIX.IGIS_Viewer.fset_SelectionOutlineOnly(
      bool _value
    ) => fset_SelectionOutlineOnly(
      _value
    );
    /// <summary>
    /// Integer forwarded without clamping to any transparency range.
    /// </summary>
    protected internal int fget_SelectionTransparency(
    ) {
      int retValue;

      retValue = PlatformViewer.fget_SelectionTransparency(
      );

      return retValue;
    }
    int global::LorlaRel.RENNORIX.IGIS_Viewer.fget_SelectionTransparency(
    ) => fget_SelectionTransparency(
    );

    protected internal void fset_SelectionTransparency(
      int _value
    ) {
      PlatformViewer.fset_SelectionTransparency(_value);
    }
    void global::LorlaRel.RENNORIX.IGIS_Viewer.fset_SelectionTransparency(
      int _value
    ) => fset_SelectionTransparency(
      _value
    );
    /// <summary>
    /// Width is forwarded unchanged, so zero or negative values are left to the platform.
    /// </summary>
    protected internal int fget_SelectionWidth(
    ) {
      int retValue;

      retValue = PlatformViewer.fget_SelectionWidth(
      );

      return retValue;
    }
    int global::LorlaRel.RENNORIX.IGIS_Viewer.fget_SelectionWidth(
    ) => fget_SelectionWidth(
    );

    protected internal void fset_SelectionWidth(
      int _value
    ) {
      PlatformViewer.fset_SelectionWidth(_value);
    }
    void global::LorlaRel.RENNORIX.IGIS_Viewer.fset_SelectionWidth(
      int _value
    ) => fset_SelectionWidth(
      _value
    );
    /// <summary>
    /// Read-only system value, paired with the writable CustomPPI.
    /// </summary>
    protected internal int fget_SystemPPI(
    ) {
      int retValue;

      retValue = PlatformViewer.fget_SystemPPI(
      );

      return retValue;
    }
    int global::LorlaRel.RENNORIX.IGIS_Viewer.fget_SystemPPI(
    ) => fget_SystemPPI(
    );

    /// <summary>
    /// Read-only. It lets callers skip work while the platform object is shutting down.
    /// </summary>
    protected internal bool fget_UponDestroy(
    ) {
      bool retValue;

      retValue = PlatformViewer.fget_UponDestroy(
      );

      return retValue;
    }
    bool global::LorlaRel.RENNORIX.IGIS_Viewer.fget_UponDestroy(
    ) => fget_UponDestroy(
    );

    /// <summary>
    /// Exposed only through get_/set_UseAnimations and the interface.
    /// </summary>
    protected internal bool fget_UseAnimations(
    ) {
      bool retValue;

      retValue = PlatformViewer.fget_UseAnimations(
      );

      return retValue;
    }
    bool global::LorlaRel.RENNORIX.IGIS_Viewer.fget_UseAnimations(
    ) => fget_UseAnimations(
    );

    protected internal void fset_UseAnimations(
      bool _value
    ) {
      PlatformViewer.fset_UseAnimations(_value);
    }
    void global::LorlaRel.RENNORIX.IGIS_Viewer.fset_UseAnimations(
      bool _value
    ) => fset_UseAnimations(
      _value
    );
    /// <summary>
    /// Forwarded flag. Any index building that results happens inside the platform.
    /// </summary>
    protected internal bool fget_UseRTree(
    ) {
      bool retValue;

      retValue = PlatformViewer.fget_UseRTree(
      );

      return retValue;
    }
    bool global::LorlaRel.RENNORIX.IGIS_Viewer.fget_UseRTree(
    ) => fget_UseRTree(
    );

    protected internal void fset_UseRTree(
      bool _value
    ) {
      PlatformViewer.fset_UseRTree(_value);
    }
    void global::LorlaRel.RENNORIX.IGIS_Viewer.fset_UseRTree(
      bool _value
    ) => fset_UseRTree(
      _value
    );
    /// <summary>
    /// Read-only. ReParent further down is the way to change it.
    /// </summary>
    protected internal global::LorlaRel.RENNORIX.IGIS_ViewerParent fget_ViewerParent(
    ) {
      LorlaRel.RENNORIX.IGIS_ViewerParent retValue;

      retValue = PlatformViewer.fget_ViewerParent(
      );

      return retValue;
    }
    global::LorlaRel.RENNORIX.IGIS_ViewerParent global::LorlaRel.RENNORIX.IGIS_Viewer.fget_ViewerParent(
    ) => fget_ViewerParent(
    );

    /// <summary>
    /// Read-only root container, distinct from the immediate ViewerParent.
    /// </summary>
    protected internal global::LorlaRel.RENNORIX.IGIS_ViewerParent fget_ViewerParentRoot(
    ) {
      LorlaRel.RENNORIX.IGIS_ViewerParent retValue;

      retValue = PlatformViewer.fget_ViewerParentRoot(
      );

      return retValue;
    }
    global::LorlaRel.RENNORIX.IGIS_ViewerParent global::LorlaRel.RENNORIX.IGIS_Viewer.fget_ViewerParentRoot(
    ) => fget_ViewerParentRoot(
    );

    /// <summary>
    /// Viewport can also be changed by MoveViewport, MoveViewportEx, SetViewport and
    /// CenterViewport, all of which go to the same platform object.
    /// </summary>
    protected internal global::LorlaRel.RENNORIX.DRAROVEL_Point fget_Viewport(
    ) {
      LorlaRel.RENNORIX.DRAROVEL_Point retValue;

      retValue = PlatformViewer.fget_Viewport(
      );

      return retValue;
    }
    global::LorlaRel.RENNORIX.DRAROVEL_Point global::LorlaRel.RENNORIX.IGIS_Viewer.fget_Viewport(
    ) => fget_Viewport(
    );

    protected internal void fset_Viewport(
      global::LorlaRel.RENNORIX.DRAROVEL_Point _value
    ) {
      PlatformViewer.fset_Viewport(_value);
    }
    void global::LorlaRel.RENNORIX.IGIS_Viewer.fset_Viewport(
      global::LorlaRel.RENNORIX.DRAROVEL_Point _value
    ) => fset_Viewport(
      _value
    );
    /// <summary>
    /// Setting VisibleExtent goes directly to the platform, which decides the resulting scale and
    /// center.
    /// </summary>
    protected internal global::LorlaRel.RENNORIX.DRAROVEL_Extent fget_VisibleExtent(
    ) {
      LorlaRel.RENNORIX.DRAROVEL_Extent retValue;

      retValue = PlatformViewer.fget_VisibleExtent(
      );

      return retValue;
    }
    global::LorlaRel.RENNORIX.DRAROVEL_Extent global::LorlaRel.RENNORIX.IGIS_Viewer.fget_VisibleExtent(
    ) => fget_VisibleExtent(
    );

    protected internal void fset_VisibleExtent(
      global::LorlaRel.RENNORIX.DRAROVEL_Extent _value
    ) {
      PlatformViewer.fset_VisibleExtent(_value);
    }
    void global::LorlaRel.RENNORIX.IGIS_Viewer.fset_VisibleExtent(
      global::LorlaRel.RENNORIX.DRAROVEL_Extent _value
    ) => fset_VisibleExtent(
      _value
    );
    /// <summary>
    /// Zoom and ZoomEx are two separate platform values, each with its own accessor pair.
    /// </summary>
    protected internal double fget_Zoom(
    ) {
      double retValue;

      retValue = PlatformViewer.fget_Zoom(
      );

      return retValue;
    }
    double global::LorlaRel.RENNORIX.IGIS_Viewer.fget_Zoom(
    ) => fget_Zoom(
    );

    protected internal void fset_Zoom(
      double _value
    ) {
      PlatformViewer.fset_Zoom(_value);
    }
    void global::LorlaRel.RENNORIX.IGIS_Viewer.fset_Zoom(
      double _value
    ) => fset_Zoom(
      _value
    );
    /// <summary>
    /// Forwarded unchanged; no conversion between Zoom and ZoomEx takes place here.
    /// </summary>
    protected internal double fget_ZoomEx(
    ) {
      double retValue;

      retValue = PlatformViewer.fget_ZoomEx(
      );

      return retValue;
    }
    double global::LorlaRel.RENNORIX.IGIS_Viewer.fget_ZoomEx(
    ) => fget_ZoomEx(
    );

    protected internal void fset_ZoomEx(
      double _value
    ) {
      PlatformViewer.fset_ZoomEx(_value);
    }
    void global::LorlaRel.RENNORIX.IGIS_Viewer.fset_ZoomEx(
      double _value
    ) => fset_ZoomEx(
      _value
    );
    /// <summary>
    /// Returns null when the platform has no master viewer set.
    /// </summary>
    protected internal global::LorlaRel.RENNORIX.IGIS_Viewer fget_MasterViewer(
    ) {
      LorlaRel.RENNORIX.IGIS_Viewer retValue;

      retValue = PlatformViewer.fget_MasterViewer(
      );

      return retValue;
    }
    global::LorlaRel.RENNORIX.IGIS_Viewer global::LorlaRel.RENNORIX.IGIS_Viewer.fget_MasterViewer(
    ) => fget_MasterViewer(
    );

    /// <summary>
    /// Accepts any IGIS_Viewer, including null, and passes it to the platform.
    /// </summary>
    protected internal void fset_MasterViewer(
      global::LorlaRel.RENNORIX.IGIS_Viewer _value
    ) {
      PlatformViewer.fset_MasterViewer(_value);
    }
    void global::LorlaRel.RENNORIX.IGIS_Viewer.fset_MasterViewer(
      global::LorlaRel.RENNORIX.IGIS_Viewer _value
    ) => fset_MasterViewer(
      _value
    );
    /// <summary>
    /// Temporary values stand next to ScaleAsFloat without replacing it. Each has its own platform
    /// accessor.
    /// </summary>
    protected internal double fget_TemporaryScaleInternal(
    ) {
      double retValue;

      retValue = PlatformViewer.fget_TemporaryScaleInternal(
      );

      return retValue;
    }
    double global::LorlaRel.RENNORIX.IGIS_Viewer.fget_TemporaryScaleInternal(
    ) => fget_TemporaryScaleInternal(
    );

    protected internal void fset_TemporaryScaleInternal(
      double _value
    ) {
      PlatformViewer.fset_TemporaryScaleInternal(_value);
    }
    void global::LorlaRel.RENNORIX.IGIS_Viewer.fset_TemporaryScaleInternal(
      double _value
    ) => fset_TemporaryScaleInternal(
      _value
    );
    /// <summary>
    /// Same shape as the temporary scale, holding an extent instead.
    /// </summary>
    protected internal global::LorlaRel.RENNORIX.DRAROVEL_Extent fget_TemporaryVisibleExtent(
    ) {
      LorlaRel.RENNORIX.DRAROVEL_Extent retValue;

      retValue = PlatformViewer.fget_TemporaryVisibleExtent(
      );

      return retValue;
    }
    global::LorlaRel.RENNORIX.DRAROVEL_Extent global::LorlaRel.RENNORIX.IGIS_Viewer.fget_TemporaryVisibleExtent(
    ) => fget_TemporaryVisibleExtent(
    );

    protected internal void fset_TemporaryVisibleExtent(
      global::LorlaRel.RENNORIX.DRAROVEL_Extent _value
    ) {
      PlatformViewer.fset_TemporaryVisibleExtent(_value);
    }
    void global::LorlaRel.RENNORIX.IGIS_Viewer.fset_TemporaryVisibleExtent(
      global::LorlaRel.RENNORIX.DRAROVEL_Extent _value
    ) => fset_TemporaryVisibleExtent(
      _value
    );
    #endregion

    #region A_BusyEvent
    /// <summary>
    /// Event members in these A_ regions are internal and use the Pvl window view. Handler values
    /// are kept only on the platform object.
    /// </summary>
    internal global::LorlaRel.RENNORIX.DRAROVEL_BusyEvent fget_BusyEvent(
    ) {
      LorlaRel.RENNORIX.DRAROVEL_BusyEvent retValue;

      retValue = PlatformPvlViewerWnd.fget_BusyEvent(
      );

      return retValue;
    }
    global::LorlaRel.RENNORIX.DRAROVEL_BusyEvent global::LorlaRel.RENNORIX.PVL.IGIS_PvlViewerWnd.fget_BusyEvent(
    ) => fget_BusyEvent(
    );

    /// <summary>
    /// Assigning replaces whatever handler value the platform held. No combining with an earlier
    /// handler happens in this wrapper.
    /// </summary>
    internal void fset_BusyEvent(
      global::LorlaRel.RENNORIX.DRAROVEL_BusyEvent _value
    ) {
      PlatformPvlViewerWnd.fset_BusyEvent(_value);
    }
    void global::LorlaRel.RENNORIX.PVL.IGIS_PvlViewerWnd.fset_BusyEvent(
      global::LorlaRel.RENNORIX.DRAROVEL_BusyEvent _value
    ) => fset_BusyEvent(
      _value
    );
    #endregion

    #region A_ExtentChangeEvent
    /// <summary>
    /// Extent, visible-extent, zoom, mode and editor change events all share the DRAROVEL_PvlEvent
    /// type.
    /// </summary>
    internal global::LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent fget_ExtentChangeEvent(
    ) {
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent retValue;

      retValue = PlatformPvlViewerWnd.fget_ExtentChangeEvent(
      );

      return retValue;
    }
    global::LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent global::LorlaRel.RENNORIX.PVL.IGIS_PvlViewerWnd.fget_ExtentChangeEvent(
    ) => fget_ExtentChangeEvent(
    );

    /// <summary>
    /// The platform stores the value, and raising it is up to the platform.
    /// </summary>
    internal void fset_ExtentChangeEvent(
      global::LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent _value
    ) {
      PlatformPvlViewerWnd.fset_ExtentChangeEvent(_value);
    }
    void global::LorlaRel.RENNORIX.PVL.IGIS_PvlViewerWnd.fset_ExtentChangeEvent(
      global::LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent _value
    ) => fset_ExtentChangeEvent(
      _value
    );
    #endregion

    #region A_VisibleExtentChangeEvent
    /// <summary>
    /// Separate from ExtentChangeEvent. Each has its own platform slot.
    /// </summary>
    internal global::LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent fget_VisibleExtentChangeEvent(
    ) {
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent retValue;

      retValue = PlatformPvlViewerWnd.fget_VisibleExtentChangeEvent(
      );

      return retValue;
    }
    global::LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent global::LorlaRel.RENNORIX.PVL.IGIS_PvlViewerWnd.fget_VisibleExtentChangeEvent(
    ) => fget_VisibleExtentChangeEvent(
    );

    /// <summary>
    /// Replaces the stored handler value on the platform.
    /// </summary>
    internal void fset_VisibleExtentChangeEvent(
      global::LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent _value
    ) {
      PlatformPvlViewerWnd.fset_VisibleExtentChangeEvent(_value);
    }
    void global::LorlaRel.RENNORIX.PVL.IGIS_PvlViewerWnd.fset_VisibleExtentChangeEvent(
      global::LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent _value
    ) => fset_VisibleExtentChangeEvent(
      _value
    );
    #endregion

    #region A_ZoomChangeEvent
    /// <summary>
    /// Read back from the platform.
    /// </summary>
    internal global::LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent fget_ZoomChangeEvent(
    ) {
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent retValue;

      retValue = PlatformPvlViewerWnd.fget_ZoomChangeEvent(
      );

      return retValue;
    }
    global::LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent global::LorlaRel.RENNORIX.PVL.IGIS_PvlViewerWnd.fget_ZoomChangeEvent(
    ) => fget_ZoomChangeEvent(
    );

    /// <summary>
    /// Stored on the platform; this wrapper keeps no copy.
    /// </summary>
    internal void fset_ZoomChangeEvent(
      global::LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent _value
    ) {
      PlatformPvlViewerWnd.fset_ZoomChangeEvent(_value);
    }
    void global::LorlaRel.RENNORIX.PVL.IGIS_PvlViewerWnd.fset_ZoomChangeEvent(
      global::LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent _value
    ) => fset_ZoomChangeEvent(
      _value
    );
    #endregion

    #region A_BeforePaintEvent
    /// <summary>
    /// Before and after paint events share DRAROVEL_PaintEvent, while the renderer-based ones use
    /// DRAROVEL_RendererEvent.
    /// </summary>
    internal global::LorlaRel.RENNORIX.DRAROVEL_PaintEvent fget_BeforePaintEvent(
    ) {
      LorlaRel.RENNORIX.DRAROVEL_PaintEvent retValue;

      retValue = PlatformPvlViewerWnd.fget_BeforePaintEvent(
      );

      return retValue;
    }
    global::LorlaRel.RENNORIX.DRAROVEL_PaintEvent global::LorlaRel.RENNORIX.PVL.IGIS_PvlViewerWnd.fget_BeforePaintEvent(
    ) => fget_BeforePaintEvent(
    );

    /// <summary>
    /// Forwarded to the platform unchanged.
    /// </summary>
    internal void fset_BeforePaintEvent(
      global::LorlaRel.RENNORIX.DRAROVEL_PaintEvent _value
    ) {
      PlatformPvlViewerWnd.fset_BeforePaintEvent(_value);
    }
    void global::LorlaRel.RENNORIX.PVL.IGIS_PvlViewerWnd.fset_BeforePaintEvent(
      global::LorlaRel.RENNORIX.DRAROVEL_PaintEvent _value
    ) => fset_BeforePaintEvent(
      _value
    );
    #endregion

    #region A_AfterPaintEvent
    /// <summary>
    /// Read from the platform's after-paint slot.
    /// </summary>
    internal global::LorlaRel.RENNORIX.DRAROVEL_PaintEvent fget_AfterPaintEvent(
    ) {
      LorlaRel.RENNORIX.DRAROVEL_PaintEvent retValue;

      retValue = PlatformPvlViewerWnd.fget_AfterPaintEvent(
      );

      return retValue;
    }
    global::LorlaRel.RENNORIX.DRAROVEL_PaintEvent global::LorlaRel.RENNORIX.PVL.IGIS_PvlViewerWnd.fget_AfterPaintEvent(
    ) => fget_AfterPaintEvent(
    );

    /// <summary>
    /// Replaces the handler value held by the platform.
    /// </summary>
    internal void fset_AfterPaintEvent(
      global::LorlaRel.RENNORIX.DRAROVEL_PaintEvent _value
    ) {
      PlatformPvlViewerWnd.fset_AfterPaintEvent(_value);
    }
    void global::LorlaRel.RENNORIX.PVL.IGIS_PvlViewerWnd.fset_AfterPaintEvent(
      global::LorlaRel.RENNORIX.DRAROVEL_PaintEvent _value
    ) => fset_AfterPaintEvent(
      _value
    );
    #endregion

    #region A_BeforePaintRendererEvent
    /// <summary>
    /// Renderer-typed event slot, distinct from BeforePaintEvent.
    /// </summary>
    internal global::LorlaRel.RENNORIX.DRAROVEL_RendererEvent fget_BeforePaintRendererEvent(
    ) {
      LorlaRel.RENNORIX.DRAROVEL_RendererEvent retValue;

      retValue = PlatformPvlViewerWnd.fget_BeforePaintRendererEvent(
      );

      return retValue;
    }
    global::LorlaRel.RENNORIX.DRAROVEL_RendererEvent global::LorlaRel.RENNORIX.PVL.IGIS_PvlViewerWnd.fget_BeforePaintRendererEvent(
    ) => fget_BeforePaintRendererEvent(
    );

    /// <summary>
    /// Forwarded to the platform as given.
    /// </summary>
    internal void fset_BeforePaintRendererEvent(
      global::LorlaRel.RENNORIX.DRAROVEL_RendererEvent _value
    ) {
      PlatformPvlViewerWnd.fset_BeforePaintRendererEvent(_value);
    }
    void global::LorlaRel.RENNORIX.PVL.IGIS_PvlViewerWnd.fset_BeforePaintRendererEvent(
      global::LorlaRel.RENNORIX.DRAROVEL_RendererEvent _value
    ) => fset_BeforePaintRendererEvent(
      _value
    );
    #endregion

    #region A_AfterPaintRendererEvent
    /// <summary>
    /// Counterpart slot to BeforePaintRendererEvent.
    /// </summary>
    internal global::LorlaRel.RENNORIX.DRAROVEL_RendererEvent fget_AfterPaintRendererEvent(
    ) {
      LorlaRel.RENNORIX.DRAROVEL_RendererEvent retValue;

      retValue = PlatformPvlViewerWnd.fget_AfterPaintRendererEvent(
      );

      return retValue;
    }
    global::LorlaRel.RENNORIX.DRAROVEL_RendererEvent global::LorlaRel.RENNORIX.PVL.IGIS_PvlViewerWnd.fget_AfterPaintRendererEvent(
    ) => fget_AfterPaintRendererEvent(
    );

    internal void fset_AfterPaintRendererEvent(
      global::LorlaRel.RENNORIX.DRAROVEL_RendererEvent _value
    ) {
      PlatformPvlViewerWnd.fset_AfterPaintRendererEvent(_value);
    }
    void global::LorlaRel.RENNORIX.PVL.IGIS_PvlViewerWnd.fset_AfterPaintRendererEvent(
      global::LorlaRel.RENNORIX.DRAROVEL_RendererEvent _value
    ) => fset_AfterPaintRendererEvent(
      _value
    );
    #endregion

    #region A_PaintExtraEvent
    /// <summary>
    /// PaintExtraEvent, BeforeUpdateEvent and AfterUpdateEvent reuse the renderer event type.
    /// </summary>
    internal global::LorlaRel.RENNORIX.DRAROVEL_RendererEvent fget_PaintExtraEvent(
    ) {
      LorlaRel.RENNORIX.DRAROVEL_RendererEvent retValue;

      retValue = PlatformPvlViewerWnd.fget_PaintExtraEvent(
      );

      return retValue;
    }
    global::LorlaRel.RENNORIX.DRAROVEL_RendererEvent global::LorlaRel.RENNORIX.PVL.IGIS_PvlViewerWnd.fget_PaintExtraEvent(
    ) => fget_PaintExtraEvent(
    );

    internal void fset_PaintExtraEvent(
      global::LorlaRel.RENNORIX.DRAROVEL_RendererEvent _value
    ) {
      PlatformPvlViewerWnd.fset_PaintExtraEvent(_value);
    }
    void global::LorlaRel.RENNORIX.PVL.IGIS_PvlViewerWnd.fset_PaintExtraEvent(
      global::LorlaRel.RENNORIX.DRAROVEL_RendererEvent _value
    ) => fset_PaintExtraEvent(
      _value
    );
    #endregion

    #region A_BeforeUpdateEvent
    /// <summary>
    /// Read from the platform.
    /// </summary>
    internal global::LorlaRel.RENNORIX.DRAROVEL_RendererEvent fget_BeforeUpdateEvent(
    ) {
      LorlaRel.RENNORIX.DRAROVEL_RendererEvent retValue;

      retValue = PlatformPvlViewerWnd.fget_BeforeUpdateEvent(
      );

      return retValue;
    }
    global::LorlaRel.RENNORIX.DRAROVEL_RendererEvent global::LorlaRel.RENNORIX.PVL.IGIS_PvlViewerWnd.fget_BeforeUpdateEvent(
    ) => fget_BeforeUpdateEvent(
    );

    internal void fset_BeforeUpdateEvent(
      global::LorlaRel.RENNORIX.DRAROVEL_RendererEvent _value
    ) {
      PlatformPvlViewerWnd.fset_BeforeUpdateEvent(_value);
    }
    void global::LorlaRel.RENNORIX.PVL.IGIS_PvlViewerWnd.fset_BeforeUpdateEvent(
      global::LorlaRel.RENNORIX.DRAROVEL_RendererEvent _value
    ) => fset_BeforeUpdateEvent(
      _value
    );
    #endregion

    #region A_AfterUpdateEvent
    /// <summary>
    /// Read from the platform.
    /// </summary>
    internal global::LorlaRel.RENNORIX.DRAROVEL_RendererEvent fget_AfterUpdateEvent(
    ) {
      LorlaRel.RENNORIX.DRAROVEL_RendererEvent retValue;

      retValue = PlatformPvlViewerWnd.fget_AfterUpdateEvent(
      );

      return retValue;
    }
    global::LorlaRel.RENNORIX.DRAROVEL_RendererEvent global::LorlaRel.RENNORIX.PVL.IGIS_PvlViewerWnd.fget_AfterUpdateEvent(
    ) => fget_AfterUpdateEvent(
    );

    internal void fset_AfterUpdateEvent(
      global::LorlaRel.RENNORIX.DRAROVEL_RendererEvent _value
    ) {
      PlatformPvlViewerWnd.fset_AfterUpdateEvent(_value);
    }
    void global::LorlaRel.RENNORIX.PVL.IGIS_PvlViewerWnd.fset_AfterUpdateEvent(
      global::LorlaRel.RENNORIX.DRAROVEL_RendererEvent _value
    ) => fset_AfterUpdateEvent(
      _value
    );
    #endregion

    #region A_ModeChangeEvent
    /// <summary>
    /// Mode changes made through fset_Mode happen on the same Pvl window view that holds this
    /// handler.
    /// </summary>
    internal global::LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent fget_ModeChangeEvent(
    ) {
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent retValue;

      retValue = PlatformPvlViewerWnd.fget_ModeChangeEvent(
      );

      return retValue;
    }
    global::LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent global::LorlaRel.RENNORIX.PVL.IGIS_PvlViewerWnd.fget_ModeChangeEvent(
    ) => fget_ModeChangeEvent(
    );

    internal void fset_ModeChangeEvent(
      global::LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent _value
    ) {
      PlatformPvlViewerWnd.fset_ModeChangeEvent(_value);
    }
    void global::LorlaRel.RENNORIX.PVL.IGIS_PvlViewerWnd.fset_ModeChangeEvent(
      global::LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent _value
    ) => fset_ModeChangeEvent(
      _value
    );
    #endregion

    #region A_EditorChangeEvent
    /// <summary>
    /// Paired in naming with fset_Editor, which also forwards to the platform.
    /// </summary>
    internal global::LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent fget_EditorChangeEvent(
    ) {
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent retValue;

      retValue = PlatformPvlViewerWnd.fget_EditorChangeEvent(
      );

      return retValue;
    }
    global::LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent global::LorlaRel.RENNORIX.PVL.IGIS_PvlViewerWnd.fget_EditorChangeEvent(
    ) => fget_EditorChangeEvent(
    );

    internal void fset_EditorChangeEvent(
      global::LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent _value
    ) {
      PlatformPvlViewerWnd.fset_EditorChangeEvent(_value);
    }
    void global::LorlaRel.RENNORIX.PVL.IGIS_PvlViewerWnd.fset_EditorChangeEvent(
      global::LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent _value
    ) => fset_EditorChangeEvent(
      _value
    );
    #endregion

    #region A_TapSimpleEvent
    /// <summary>
    /// The three tap events use DRAROVEL_PvlMouseEvent, and each has its own platform slot.
    /// </summary>
    internal global::LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMouseEvent fget_TapSimpleEvent(
    ) {
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMouseEvent retValue;

      retValue = PlatformPvlViewerWnd.fget_TapSimpleEvent(
      );

      return retValue;
    }
    global::LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMouseEvent global::LorlaRel.RENNORIX.PVL.IGIS_PvlViewerWnd.fget_TapSimpleEvent(
    ) => fget_TapSimpleEvent(
    );

    internal void fset_TapSimpleEvent(
      global::LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMouseEvent _value
    ) {
      PlatformPvlViewerWnd.fset_TapSimpleEvent(_value);
    }
    void global::LorlaRel.RENNORIX.PVL.IGIS_PvlViewerWnd.fset_TapSimpleEvent(
      global::LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMouseEvent _value
    ) => fset_TapSimpleEvent(
      _value
    );
    #endregion

    #region A_TapLongEvent
    /// <summary>
    /// Separate slot from simple and double taps.
    /// </summary>
    internal global::LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMouseEvent fget_TapLongEvent(
    ) {
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMouseEvent retValue;

      retValue = PlatformPvlViewerWnd.fget_TapLongEvent(
      );

      return retValue;
    }
    global::LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMouseEvent global::LorlaRel.RENNORIX.PVL.IGIS_PvlViewerWnd.fget_TapLongEvent(
    ) => fget_TapLongEvent(
    );

    internal void fset_TapLongEvent(
      global::LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMouseEvent _value
    ) {
      PlatformPvlViewerWnd.fset_TapLongEvent(_value);
    }
    void global::LorlaRel.RENNORIX.PVL.IGIS_PvlViewerWnd.fset_TapLongEvent(
      global::LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMouseEvent _value
    ) => fset_TapLongEvent(
      _value
    );
    #endregion

    #region A_TapDoubleEvent
    /// <summary>
    /// Separate slot from simple and long taps.
    /// </summary>
    internal global::LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMouseEvent fget_TapDoubleEvent(
    ) {
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMouseEvent retValue;

      retValue = PlatformPvlViewerWnd.fget_TapDoubleEvent(
      );

      return retValue;
    }
    global::LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMouseEvent global::LorlaRel.RENNORIX.PVL.IGIS_PvlViewerWnd.fget_TapDoubleEvent(
    ) => fget_TapDoubleEvent(
    );

    internal void fset_TapDoubleEvent(
      global::LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMouseEvent _value
    ) {
      PlatformPvlViewerWnd.fset_TapDoubleEvent(_value);
    }
    void global::LorlaRel.RENNORIX.PVL.IGIS_PvlViewerWnd.fset_TapDoubleEvent(
      global::LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMouseEvent _value
    ) => fset_TapDoubleEvent(
      _value
    );
    #endregion

    #region Viewer
    /// <inheritdoc/>
    public long ChangeHash(
    ) {
      long retValue;

      // Public IGIS_Viewer members from here on are implicit implementations. Each forwards to
      // PlatformViewer with the same arguments.
      retValue = PlatformViewer.ChangeHash(
      );

      return retValue;
    }

    /// <inheritdoc/>
    public void Subscribe(
      global::LorlaRel.RENNORIX.IGIS_Subscribe _control
    ) {
      // Subscriptions are stored on the platform. Subscribing the same control twice has whatever
      // effect the platform gives duplicates.
      PlatformViewer.Subscribe(_control);
    }

    /// <inheritdoc/>
    public void UnSubscribe(
      global::LorlaRel.RENNORIX.IGIS_Subscribe _control
    ) {
      // Removes through the platform. This class keeps no subscriber list of its own.
      PlatformViewer.UnSubscribe(_control);
    }

    /// <inheritdoc/>
    public void NotifySubscribers(
      int _event,
      object _context
    ) {
      // The event code and context are handed on unchanged, so their meaning is defined by the
      // subscribers and the platform.
      PlatformViewer.NotifySubscribers(_event,_context);
    }

    /// <inheritdoc/>
    public bool NotifyPaintException(
      string _message,
      System.Exception _exception
    ) {
      bool retValue;

      // The boolean result comes entirely from the platform.
      retValue = PlatformViewer.NotifyPaintException(_message,_exception);

      return retValue;
    }

    /// <inheritdoc/>
    public void Lock(
    ) {
      // No lock counter exists in this class. Balancing Lock and Unlock is tracked, if at all, by
      // the platform.
      PlatformViewer.Lock(
      );
    }

    /// <inheritdoc/>
    public void Unlock(
    ) {
      // Parameterless overload. Any default redraw choice belongs to the platform's matching
      // overload.
      PlatformViewer.Unlock(
      );
    }

    /// <inheritdoc/>
    public void Unlock(
      bool _redraw
    ) {
      // Passes the caller's redraw choice explicitly.
      PlatformViewer.Unlock(_redraw);
    }

    /// <inheritdoc/>
    public void Interrupt(
    ) {
      // Sets the interrupt state on the platform. Interrupted below reads it back.
      PlatformViewer.Interrupt(
      );
    }

    /// <inheritdoc/>
    public bool Interrupted(
    ) {
      bool retValue;

      // Reflects state set by Interrupt, held on the platform.
      retValue = PlatformViewer.Interrupted(
      );

      return retValue;
    }

    /// <inheritdoc/>
    public bool HourglassActive(
    ) {
      bool retValue;

      // The hourglass members form a group that forwards one to one. Prepare and Release are not
      // paired or counted here.
      retValue = PlatformViewer.HourglassActive(
      );

      return retValue;
    }

    /// <inheritdoc/>
    public void HourglassPrepare(
    ) {
      // Forwarded with no bookkeeping in this class.
      PlatformViewer.HourglassPrepare(
      );
    }

    /// <inheritdoc/>
    public void HourglassRelease(
    ) {
      // Forwarded with no bookkeeping in this class.
      PlatformViewer.HourglassRelease(
      );
    }

    /// <inheritdoc/>
    public bool HourglassShake(
    ) {
      bool retValue;

      // The boolean result comes from the platform.
      retValue = PlatformViewer.HourglassShake(
      );

      return retValue;
    }

    /// <inheritdoc/>
    public void HourglassRestart(
    ) {
      // Forwarded unchanged.
      PlatformViewer.HourglassRestart(
      );
    }

    /// <inheritdoc/>
    public void BusyPrepare(
      object _sender,
      string _text
    ) {
      // The sender and text go to the platform, which is where BusyLevel and BusyText are kept.
      PlatformViewer.BusyPrepare(_sender,_text);
    }

    /// <inheritdoc/>
    public void BusyRelease(
      object _sender
    ) {
      // Passes only the sender. Matching it to an earlier BusyPrepare is the platform's job.
      PlatformViewer.BusyRelease(_sender);
    }

    /// <inheritdoc/>
    public void BusyShake(
      object _sender,
      long _pos,
      long _end,
      ref bool _abort
    ) {
      // Because _abort is passed by ref, a value the platform writes to it lands in the caller's
      // variable. That is how a busy handler's abort request reaches the long-running loop.
      PlatformViewer.BusyShake(_sender,_pos,_end,ref _abort);
    }

    /// <inheritdoc/>
    public void RaiseBusyEvent(
      object _sender,
      global::LorlaRel.RENNORIX.DRAROVEL_BusyEventArgs _e
    ) {
      // Raises through the platform, so handlers set with fset_BusyEvent are the ones reached
      // there.
      PlatformViewer.RaiseBusyEvent(_sender,_e);
    }

    /// <inheritdoc/>
    public void RaiseHelpEvent(
      object _sender,
      global::LorlaRel.RENNORIX.DRAROVEL_HelpEventArgs _e
    ) {
      // Forwarded unchanged to the platform.
      PlatformViewer.RaiseHelpEvent(_sender,_e);
    }

    /// <inheritdoc/>
    public global::LorlaRel.RENNORIX.DRAROVEL_BusyEvent AssignedBusyEvent(
    ) {
      LorlaRel.RENNORIX.DRAROVEL_BusyEvent retValue;

      retValue = null;

      return retValue;
    }

    /// <inheritdoc/>
    public global::LorlaRel.RENNORIX.DRAROVEL_HelpEvent AssignedHelpEvent(
    ) {
      LorlaRel.RENNORIX.DRAROVEL_HelpEvent retValue;

      retValue = null;

      return retValue;
    }

    /// <inheritdoc/>
    public object StorePaintState(
    ) {
      object retValue;

      // The returned object is opaque here. The caller holds it and later hands it to
      // RestorePaintState.
      retValue = PlatformViewer.StorePaintState(
      );

      return retValue;
    }

    /// <inheritdoc/>
    public void RestorePaintState(
      ref object _state
    ) {
      // The state is passed by ref, so whatever the platform writes back replaces the caller's
      // reference.
      PlatformViewer.RestorePaintState(ref _state);
    }

    /// <inheritdoc/>
    public void BeginPaintInternal(
    ) {
      // Begin and End paint calls are forwarded without nesting checks. Matching them is left to
      // the caller and the platform.
      PlatformViewer.BeginPaintInternal(
      );
    }

    /// <inheritdoc/>
    public void EndPaintInternal(
    ) {
      // Forwarded with no state kept here.
      PlatformViewer.EndPaintInternal(
      );
    }

    /// <inheritdoc/>
    public bool SynchronizePaint(
      bool _interrupt
    ) {
      bool retValue;

      // The interrupt flag and result pass straight through.
      retValue = PlatformViewer.SynchronizePaint(_interrupt);

      return retValue;
    }

    /// <inheritdoc/>
    public void ReParentLock(
    ) {
      // Forwarded lock for reparenting, with no counting here.
      PlatformViewer.ReParentLock(
      );
    }

    /// <inheritdoc/>
    public void ReParentUnlock(
    ) {
      // Counterpart forward of ReParentLock.
      PlatformViewer.ReParentUnlock(
      );
    }

    /// <inheritdoc/>
    public global::LorlaRel.RENNORIX.IGIS_ViewerParent ReParent(
      global::LorlaRel.RENNORIX.IGIS_ViewerParent _parent
    ) {
      LorlaRel.RENNORIX.IGIS_ViewerParent retValue;

      // Returns the value the platform gives back for the new parent.
      retValue = PlatformViewer.ReParent(_parent);

      return retValue;
    }

    /// <inheritdoc/>
    public global::LorlaRel.RENNORIX.IGIS_Viewer AttachLayer(
      global::LorlaRel.RENNORIX.DRAROVEL_LayerAbstract _layer
    ) {
      LorlaRel.RENNORIX.IGIS_Viewer retValue;

      // The layer is attached through the platform.
      PlatformViewer.AttachLayer(_layer);
      retValue = null;

      return retValue;
    }

    /// <inheritdoc/>
    public void Open(
      string _path
    ) {
      // Single-argument overload. Any default strictness is the platform's.
      PlatformViewer.Open(_path);
    }

    /// <inheritdoc/>
    public void Open(
      string _path,
      bool _strict
    ) {
      // Passes the strict flag explicitly.
      PlatformViewer.Open(_path,_strict);
    }

    /// <inheritdoc/>
    public void OpenEx(
      global::LorlaRel.RENNORIX.DRAROVEL_ConfigAbstract _configFile,
      string _path
    ) {
      // Uses the given config object instead of ProjectFile.
      PlatformViewer.OpenEx(_configFile,_path);
    }

    /// <inheritdoc/>
    public void OpenEx(
      global::LorlaRel.RENNORIX.DRAROVEL_ConfigAbstract _configFile,
      string _path,
      bool _strict
    ) {
      // Three-argument form of OpenEx with explicit strictness.
      PlatformViewer.OpenEx(_configFile,_path,_strict);
    }

    /// <inheritdoc/>
    public void Close(
    ) {
      // Forwarded with no cleanup performed in this class.
      PlatformViewer.Close(
      );
    }

    /// <inheritdoc/>
    public void ReadConfig(
    ) {
      // ReadConfig, RereadConfig and WriteConfig all act on the platform's configuration state.
      PlatformViewer.ReadConfig(
      );
    }

    /// <inheritdoc/>
    public void RereadConfig(
    ) {
      // Forwarded unchanged.
      PlatformViewer.RereadConfig(
      );
    }

    /// <inheritdoc/>
    public void WriteConfig(
    ) {
      // Forwarded unchanged.
      PlatformViewer.WriteConfig(
      );
    }

    /// <inheritdoc/>
    public void Add(
      global::LorlaRel.RENNORIX.DRAROVEL_LayerAbstract _layer
    ) {
      // Adds through the platform, which owns the layer list returned by Items.
      PlatformViewer.Add(_layer);
    }

    /// <inheritdoc/>
    public global::LorlaRel.RENNORIX.DRAROVEL_LayerAbstract Get(
      string _name
    ) {
      LorlaRel.RENNORIX.DRAROVEL_LayerAbstract retValue;

      // Name lookup is done by the platform, including what is returned when no layer matches.
      retValue = PlatformViewer.Get(_name);

      return retValue;
    }

    /// <inheritdoc/>
    public void Delete(
      string _name
    ) {
      // Removal by name is handled entirely by the platform.
      PlatformViewer.Delete(_name);
    }

    /// <inheritdoc/>
    public void AddHierarchy(
    ) {
      // Forwarded unchanged.
      PlatformViewer.AddHierarchy(
      );
    }

    /// <inheritdoc/>
    public void Draw(
      object _renderer,
      global::LorlaRel.RENNORIX.DRAROVEL_DrawMode _mode
    ) {
      // The renderer is typed as object, so any type checking happens in the platform.
      PlatformViewer.Draw(_renderer,_mode);
    }

    /// <inheritdoc/>
    public bool GetGrid(
      global::LorlaRel.RENNORIX.DRAROVEL_Extent _extent,
      float[][] _grid
    ) {
      bool retValue;

      // Arrays are references, so values the platform writes into _grid's rows are visible to the
      // caller after return.
      retValue = PlatformViewer.GetGrid(_extent,_grid);

      return retValue;
    }

    /// <inheritdoc/>
    public void RevertAll(
    ) {
      // Forwarded unchanged.
      PlatformViewer.RevertAll(
      );
    }

    /// <inheritdoc/>
    public void SaveProject(
    ) {
      // Parameterless overload; the path mode is the platform's default.
      PlatformViewer.SaveProject(
      );
    }

    /// <inheritdoc/>
    public void SaveProject(
      bool _relativepath
    ) {
      // Passes the relative-path choice explicitly.
      PlatformViewer.SaveProject(_relativepath);
    }

    /// <inheritdoc/>
    public void SaveProjectAs(
      string _path
    ) {
      // SaveProjectAs overloads mirror SaveProject, adding a target path.
      PlatformViewer.SaveProjectAs(_path);
    }

    /// <inheritdoc/>
    public void SaveProjectAs(
      string _path,
      bool _relativepath
    ) {
      PlatformViewer.SaveProjectAs(_path,_relativepath);
    }

    /// <inheritdoc/>
    public void SaveProjectAsEx(
      global::LorlaRel.RENNORIX.DRAROVEL_ConfigAbstract _configFile,
      string _path
    ) {
      // Like SaveProjectAs, but with an explicit config object instead of the stored ProjectFile.
      PlatformViewer.SaveProjectAsEx(_configFile,_path);
    }

    /// <inheritdoc/>
    public void SaveProjectAsEx(
      global::LorlaRel.RENNORIX.DRAROVEL_ConfigAbstract _configFile,
      string _path,
      bool _relativepath
    ) {
      PlatformViewer.SaveProjectAsEx(_configFile,_path,_relativepath);
    }

    /// <inheritdoc/>
    public void SaveData(
    ) {
      // SaveData, SaveAll and MustSave all forward to the platform's modification state.
      PlatformViewer.SaveData(
      );
    }

    /// <inheritdoc/>
    public void SaveAll(
    ) {
      // Forwarded unchanged.
      PlatformViewer.SaveAll(
      );
    }

    /// <inheritdoc/>
    public bool MustSave(
    ) {
      bool retValue;

      // Reports the platform's flag, which MarkModified below also affects.
      retValue = PlatformViewer.MustSave(
      );

      return retValue;
    }

    /// <inheritdoc/>
    public void MarkModified(
    ) {
      // Sets the flag that MustSave reads.
      PlatformViewer.MarkModified(
      );
    }

    /// <inheritdoc/>
    public void RecalcExtent(
    ) {
      // The extent recalculation runs on the platform. Extent and related getters then return the
      // new values.
      PlatformViewer.RecalcExtent(
      );
    }

    /// <inheritdoc/>
    public void Reposition(
    ) {
      // Forwarded unchanged.
      PlatformViewer.Reposition(
      );
    }

    /// <inheritdoc/>
    [System.Obsolete]
    public void InvalidateExtent(
      global::LorlaRel.RENNORIX.DRAROVEL_Extent _extent
    ) {
      // Marked obsolete, so callers get a compiler warning, yet the call still reaches the
      // platform.
      PlatformViewer.InvalidateExtent(_extent);
    }

    /// <inheritdoc/>
    [System.Obsolete]
    public void InvalidateExtent(
      global::LorlaRel.RENNORIX.DRAROVEL_Extent _extent,
      bool _deep
    ) {
      // The obsolete two-argument form adds the deep flag and forwards it unchanged.
      PlatformViewer.InvalidateExtent(_extent,_deep);
    }

    /// <inheritdoc/>
    public void InvalidateWholeMap(
    ) {
      // The invalidation members each forward to a platform method of the same name. No region
      // logic runs here.
      PlatformViewer.InvalidateWholeMap(
      );
    }

    /// <inheritdoc/>
    public void InvalidateTopmost(
    ) {
      // Forwarded unchanged.
      PlatformViewer.InvalidateTopmost(
      );
    }

    /// <inheritdoc/>
    public void InvalidateBasemap(
    ) {
      // Forwarded unchanged.
      PlatformViewer.InvalidateBasemap(
      );
    }

    /// <inheritdoc/>
    public void InvalidateSelection(
    ) {
      // Forwarded unchanged.
      PlatformViewer.InvalidateSelection(
      );
    }

    /// <inheritdoc/>
    public void InvalidateEditor(
      bool _final
    ) {
      // The final flag is passed straight through to the platform.
      PlatformViewer.InvalidateEditor(_final);
    }

    /// <inheritdoc/>
    public double FullExtentZoom(
    ) {
      double retValue;

      // Returns the platform's computed value and changes nothing here.
      retValue = PlatformViewer.FullExtentZoom(
      );

      return retValue;
    }

    /// <inheritdoc/>
    public void FullExtent(
    ) {
      // Forwarded unchanged.
      PlatformViewer.FullExtent(
      );
    }

    /// <inheritdoc/>
    public global::LorlaRel.RENNORIX.DRAROVEL_ShapeAbstract Locate(
      global::LorlaRel.RENNORIX.DRAROVEL_Point _ptg,
      double _prec
    ) {
      LorlaRel.RENNORIX.DRAROVEL_ShapeAbstract retValue;

      // Map-point overload with precision as a double.
      retValue = PlatformViewer.Locate(_ptg,_prec);

      return retValue;
    }

    /// <inheritdoc/>
    public global::LorlaRel.RENNORIX.DRAROVEL_ShapeAbstract Locate(
      global::LorlaRel.RENNORIX.DRAROVEL_Point _ptg,
      double _prec,
      bool _visible
    ) {
      LorlaRel.RENNORIX.DRAROVEL_ShapeAbstract retValue;

      // Adds the visibility flag, otherwise identical to the overload above.
      retValue = PlatformViewer.Locate(_ptg,_prec,_visible);

      return retValue;
    }

    /// <inheritdoc/>
    public global::LorlaRel.RENNORIX.DRAROVEL_ShapeAbstract Locate(
      System.Drawing.Point _pt,
      int _prec
    ) {
      LorlaRel.RENNORIX.DRAROVEL_ShapeAbstract retValue;

      // Screen-point overload with integer precision, using System.Drawing.Point.
      retValue = PlatformViewer.Locate(_pt,_prec);

      return retValue;
    }

    /// <inheritdoc/>
    public LorlaRel.RTL.TObjectList<global::LorlaRel.RENNORIX.DRAROVEL_ShapeAbstract> LocateEx(
      global::LorlaRel.RENNORIX.DRAROVEL_Point _ptg,
      double _prec,
      bool _visible
    ) {
      LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_ShapeAbstract> retValue;

      // Returns a list from the platform instead of a single shape.
      retValue = PlatformViewer.LocateEx(_ptg,_prec,_visible);

      return retValue;
    }

    /// <inheritdoc/>
    public System.Drawing.Point MapToScreen(
      global::LorlaRel.RENNORIX.DRAROVEL_Point _ptg
    ) {
      System.Drawing.Point retValue;

      // The coordinate conversion is performed by the platform object.
      retValue = PlatformViewer.MapToScreen(_ptg);

      return retValue;
    }

    /// <inheritdoc/>
    public System.Drawing.Point MapToScreen3D(
      global::LorlaRel.RENNORIX.DRAROVEL_Point3D _ptg
    ) {
      System.Drawing.Point retValue;

      // 3D variant, returning a screen point.
      retValue = PlatformViewer.MapToScreen3D(_ptg);

      return retValue;
    }

    /// <inheritdoc/>
    public global::LorlaRel.RENNORIX.DRAROVEL_Point ScreenToMap(
      System.Drawing.Point _pt
    ) {
      LorlaRel.RENNORIX.DRAROVEL_Point retValue;

      // Inverse direction of MapToScreen, also computed by the platform.
      retValue = PlatformViewer.ScreenToMap(_pt);

      return retValue;
    }

    /// <inheritdoc/>
    public global::LorlaRel.RENNORIX.DRAROVEL_Point3D ScreenToMap3D(
      System.Drawing.Point _pt
    ) {
      LorlaRel.RENNORIX.DRAROVEL_Point3D retValue;

      // 3D inverse conversion, done on the platform.
      retValue = PlatformViewer.ScreenToMap3D(_pt);

      return retValue;
    }

    /// <inheritdoc/>
    public global::LorlaRel.RENNORIX.DRAROVEL_Point MapToScreenEx(
      global::LorlaRel.RENNORIX.DRAROVEL_Point _pt
    ) {
      LorlaRel.RENNORIX.DRAROVEL_Point retValue;

      // Keeps fractional screen coordinates by returning DRAROVEL_Point instead of
      // System.Drawing.Point.
      retValue = PlatformViewer.MapToScreenEx(_pt);

      return retValue;
    }

    /// <inheritdoc/>
    public global::LorlaRel.RENNORIX.DRAROVEL_Point ScreenToMapEx(
      global::LorlaRel.RENNORIX.DRAROVEL_Point _pt
    ) {
      LorlaRel.RENNORIX.DRAROVEL_Point retValue;

      // Fractional inverse counterpart of MapToScreenEx.
      retValue = PlatformViewer.ScreenToMapEx(_pt);

      return retValue;
    }

    /// <inheritdoc/>
    public System.Drawing.Rectangle MapToScreenRect(
      global::LorlaRel.RENNORIX.DRAROVEL_Extent _rct
    ) {
      System.Drawing.Rectangle retValue;

      // Rectangle conversion, computed on the platform.
      retValue = PlatformViewer.MapToScreenRect(_rct);

      return retValue;
    }

    /// <inheritdoc/>
    public global::LorlaRel.RENNORIX.DRAROVEL_Extent ScreenToMapRect(
      System.Drawing.Rectangle _rct
    ) {
      LorlaRel.RENNORIX.DRAROVEL_Extent retValue;

      // Inverse rectangle conversion.
      retValue = PlatformViewer.ScreenToMapRect(_rct);

      return retValue;
    }

    /// <inheritdoc/>
    public int PixelsToTwips(
      int _size
    ) {
      int retValue;

      // The unit conversion uses the platform's resolution state.
      retValue = PlatformViewer.PixelsToTwips(_size);

      return retValue;
    }

    /// <inheritdoc/>
    public int TwipsToPixels(
      int _size
    ) {
      int retValue;

      // Forwarded unchanged.
      retValue = PlatformViewer.TwipsToPixels(_size);

      return retValue;
    }

    /// <inheritdoc/>
    public int TwipsToPoints(
      int _size
    ) {
      int retValue;

      // Forwarded unchanged.
      retValue = PlatformViewer.TwipsToPoints(_size);

      return retValue;
    }

    /// <inheritdoc/>
    public void MoveViewport(
      ref int _dx,
      ref int _dy
    ) {
      // Both deltas are passed by ref, so any adjustment the platform writes back, for example
      // when panning is restricted, reaches the caller's variables.
      PlatformViewer.MoveViewport(ref _dx,ref _dy);
    }

    /// <inheritdoc/>
    public void MoveViewportEx(
      ref double _dx,
      ref double _dy
    ) {
      // Double-precision variant with the same ref write-back behaviour.
      PlatformViewer.MoveViewportEx(ref _dx,ref _dy);
    }

    /// <inheritdoc/>
    public void SetViewport(
      ref double _x,
      ref double _y
    ) {
      // Coordinates are ref parameters, so values the platform writes back replace the caller's.
      PlatformViewer.SetViewport(ref _x,ref _y);
    }

    /// <inheritdoc/>
    public void CenterViewport(
      global::LorlaRel.RENNORIX.DRAROVEL_Point _ptg
    ) {
      // Forwarded unchanged.
      PlatformViewer.CenterViewport(_ptg);
    }

    /// <inheritdoc/>
    public void SetCSByWKT(
      string _wkt
    ) {
      // The WKT text is parsed by the platform. Invalid text raises whatever the platform raises.
      PlatformViewer.SetCSByWKT(_wkt);
    }

    /// <inheritdoc/>
    public void SetCSByEPSG(
      int _epsg
    ) {
      // The code number is forwarded unchanged.
      PlatformViewer.SetCSByEPSG(_epsg);
    }

    /// <inheritdoc/>
    public void SetCSByWKTFile(
      string _path
    ) {
      // The file path is forwarded; reading and parsing happen on the platform.
      PlatformViewer.SetCSByWKTFile(_path);
    }

    /// <inheritdoc/>
    public global::LorlaRel.RENNORIX.DRAROVEL_Point RotatedPoint(
      global::LorlaRel.RENNORIX.DRAROVEL_Point _ptg
    ) {
      LorlaRel.RENNORIX.DRAROVEL_Point retValue;

      // Rotation helpers forward to the platform, which holds RotationAngle and RotationPoint.
      retValue = PlatformViewer.RotatedPoint(_ptg);

      return retValue;
    }

    /// <inheritdoc/>
    public global::LorlaRel.RENNORIX.DRAROVEL_Point UnrotatedPoint(
      global::LorlaRel.RENNORIX.DRAROVEL_Point _ptg
    ) {
      LorlaRel.RENNORIX.DRAROVEL_Point retValue;

      // Inverse of RotatedPoint, done by the platform.
      retValue = PlatformViewer.UnrotatedPoint(_ptg);

      return retValue;
    }

    /// <inheritdoc/>
    public global::LorlaRel.RENNORIX.DRAROVEL_Point3D RotatedPoint3D(
      global::LorlaRel.RENNORIX.DRAROVEL_Point3D _ptg
    ) {
      LorlaRel.RENNORIX.DRAROVEL_Point3D retValue;

      // 3D variant that returns the transformed point.
      retValue = PlatformViewer.RotatedPoint3D(_ptg);

      return retValue;
    }

    /// <inheritdoc/>
    public void RotatedPoint3D_ref(
      ref global::LorlaRel.RENNORIX.DRAROVEL_Point3D _ptg
    ) {
      // In-place 3D variant: the point is passed by ref and updated through it.
      PlatformViewer.RotatedPoint3D_ref(ref _ptg);
    }

    /// <inheritdoc/>
    public global::LorlaRel.RENNORIX.DRAROVEL_Point3D UnrotatedPoint3D(
      global::LorlaRel.RENNORIX.DRAROVEL_Point3D _ptg
    ) {
      LorlaRel.RENNORIX.DRAROVEL_Point3D retValue;

      // Returns the inverse-rotated 3D point.
      retValue = PlatformViewer.UnrotatedPoint3D(_ptg);

      return retValue;
    }

    /// <inheritdoc/>
    public void UnrotatedPoint3D_ref(
      ref global::LorlaRel.RENNORIX.DRAROVEL_Point3D _ptg
    ) {
      // In-place inverse 3D variant through ref.
      PlatformViewer.UnrotatedPoint3D_ref(ref _ptg);
    }

    /// <inheritdoc/>
    public global::LorlaRel.RENNORIX.DRAROVEL_Extent RotatedExtent(
      global::LorlaRel.RENNORIX.DRAROVEL_Extent _extent
    ) {
      LorlaRel.RENNORIX.DRAROVEL_Extent retValue;

      // Extent rotation, computed by the platform.
      retValue = PlatformViewer.RotatedExtent(_extent);

      return retValue;
    }

    /// <inheritdoc/>
    public global::LorlaRel.RENNORIX.DRAROVEL_Extent UnrotatedExtent(
      global::LorlaRel.RENNORIX.DRAROVEL_Extent _extent
    ) {
      LorlaRel.RENNORIX.DRAROVEL_Extent retValue;

      // Forwarded unchanged.
      retValue = PlatformViewer.UnrotatedExtent(_extent);

      return retValue;
    }

    /// <inheritdoc/>
    public object GetRenderContext(
    ) {
      object retValue;

      // Returns an opaque object from the platform.
      retValue = PlatformViewer.GetRenderContext(
      );

      return retValue;
    }

    /// <inheritdoc/>
    public void WaitForBackgroundProcesses(
    ) {
      // Blocks or returns as the platform decides, with no extra waiting logic here.
      PlatformViewer.WaitForBackgroundProcesses(
      );
    }

    /// <inheritdoc/>
    public void WaitForNotBusy(
      object _sender,
      global::LorlaRel.RENNORIX.DRAROVEL_WaitForNotBusyProc _proc
    ) {
      // The sender and the callback are passed to the platform unchanged.
      PlatformViewer.WaitForNotBusy(_sender,_proc);
    }

    #endregion

    #region Property

    /// <summary>
    ///   Set preferred 3D viewer mode.
    /// </summary>
    public void ControlSet3DMode(global::LorlaRel.RENNORIX.DRAROVEL_Viewer3DMode _mode) {
      // This is the only public way in this class to set 3D mode, and no public getter exists for
      // it.
      fset_3DMode(_mode);
    }

    /// <inheritdoc/>
    public void PrintBmp(
      ref DRAROVEL_Bitmap _bmp
    ) {
      // Uses the viewer-window view. The bitmap is passed by ref, so the platform may replace the
      // caller's reference.
      PlatformViewerWnd.PrintBmp(ref _bmp);
    }

    /// <inheritdoc/>
    public void PrintBmp(
      ref DRAROVEL_Bitmap _bmp,
      bool _full
    ) {
      // Adds the full flag, with the same ref behaviour.
      PlatformViewerWnd.PrintBmp(ref _bmp,_full);
    }

    /// <inheritdoc/>
    public void Print(
    ) {
      // Parameterless overload; the printer choice is left to the platform.
      PlatformViewerWnd.Print(
      );
    }

    /// <inheritdoc/>
    public void Print(
      IGIS_Printer _printer
    ) {
      // Prints to the given printer through the platform.
      PlatformViewerWnd.Print(_printer);
    }

    /// <inheritdoc/>
    public void ZoomBy(
      double _zm,
      int _x,
      int _y
    ) {
      // Zoom factor and screen position go to the platform unchanged.
      PlatformViewerWnd.ZoomBy(_zm,_x,_y);
    }

    /// <summary>
    ///   Intermediate viewer for 3D display.
    /// </summary>
    /// <remarks>
    ///   Viewer3D needs to be set prior and independently to setting 
    ///   <see cref="fget_View3D"/> to True.
    /// </remarks>
    public global::LorlaRel.RENNORIX.IGIS_Viewer3D Viewer3D {
      get {
        // Public view over fget_Viewer3D.
        return fget_Viewer3D();
      }
      set {
        // Public view over fset_Viewer3D.
        fset_Viewer3D(value);
      }
    }

    /// <summary>
    ///   <see cref="ControlSet3DMode" />. View3D property makes use of
    ///   DRAROVEL_ViewerWnd.Viewer3D property, which must be initialized first.
    ///   If not, or if Viewer3D disposed will be, View3D will automatically
    ///   switch back to False.
    /// </summary>
    public bool View3D
    {
      get
      {
        // Reads through fget_View3D. Both interface routes use the same method.
        return fget_View3D();
      }
      set
      {
        // Writes through fset_View3D.
        fset_View3D(value);
      }
    }

    /// <summary>
    ///   Layer copyright(s).
    /// </summary>
    public string Copyright
    {
      get
      {
        // Read-only public view over fget_Copyright.
        return fget_Copyright();
      }
    }

    /// <summary>
    ///   User defined properties.
    /// </summary>
    public LorlaRel.RTL.TStringList CustomData
    {
      get
      {
        return fget_CustomData();
      }
    }

    /// <summary>
    ///   Use automatic project coordinate system and extent setting.
    /// </summary>
    public bool AutoStyle
    {
      get
      {
        // Public property over the protected-internal accessor pair.
        return fget_AutoStyle();
      }
      set
      {
        fset_AutoStyle(value);
      }
    }

    /// <summary>
    ///   Extent used e.g. for panning operations.
    ///   For ZoomFactor=1.0 equal to Extent.
    ///   For ZoomFactor>1.0 equal to Extent extended by a ZoomFactor*100%.
    /// </summary>
    public global::LorlaRel.RENNORIX.DRAROVEL_Extent BigExtent
    {
      get
      {
        // Read-only, because no setter exists in the forwarding layer.
        return fget_BigExtent();
      }
    }

    /// <summary>
    ///   If greater than 0, this specifies an integer percentage by which the
    ///   visible map extent is grown to compute the BigExtent. If set to 0
    ///   BigExtent will be equal to Extent.
    /// </summary>
    public int BigExtentMargin
    {
      get
      {
        return fget_BigExtentMargin();
      }
      set
      {
        fset_BigExtentMargin(value);
      }
    }

    /// <summary>
    ///   Current busy events counts.
    /// </summary>
    public int BusyLevel
    {
      get
      {
        // Read-only busy count from the platform.
        return fget_BusyLevel();
      }
    }

    /// <summary>
    ///   Current text shown on every DRAROVEL_BusyEvent event.
    /// </summary>
    public string BusyText
    {
      get
      {
        return fget_BusyText();
      }
    }

    /// <summary>
    ///   Map center in CS coordinates.
    /// </summary>
    public global::LorlaRel.RENNORIX.DRAROVEL_Point Center
    {
      get
      {
        // Reads the value the platform holds.
        return fget_Center();
      }
      set
      {
        fset_Center(value);
      }
    }

    /// <summary>
    ///   Map center in WGS84 Web Mercator coordinates.
    /// </summary>
    public global::LorlaRel.RENNORIX.DRAROVEL_Point CenterPtg
    {
      get
      {
        // Reads the platform's second center value.
        return fget_CenterPtg();
      }
      set
      {
        fset_CenterPtg(value);
      }
    }

    /// <summary>
    ///   Background color of the viewer.
    /// </summary>
    public global::LorlaRel.RENNORIX.DRAROVEL_Color Color
    {
      get
      {
        return fget_Color();
      }
      set
      {
        fset_Color(value);
      }
    }

    /// <summary>
    ///   Project coordinate system object.
    /// </summary>
    public global::LorlaRel.RENNORIX.DRAROVEL_CSCoordinateSystem CS
    {
      get
      {
        // Returns the platform's coordinate system object.
        return fget_CS();
      }
      set
      {
        fset_CS(value);
      }
    }

    /// <summary>
    ///   Set project specific PPI.
    /// </summary>
    public int CustomPPI
    {
      get
      {
        return fget_CustomPPI();
      }
      set
      {
        fset_CustomPPI(value);
      }
    }

    /// <summary>
    ///   Current editor if any instance of DRAROVEL_Editor is available. If none
    ///   NULL will be returned
    /// </summary>
    public global::LorlaRel.RENNORIX.IGIS_Editor Editor
    {
      get
      {
        // May return null, as the property summary states.
        return fget_Editor();
      }
      set
      {
        fset_Editor(value);
      }
    }

    /// <summary>
    ///   Extent resulting from addition of all layers in viewer.
    /// </summary>
    public global::LorlaRel.RENNORIX.DRAROVEL_Extent Extent
    {
      get
      {
        // Read-only.
        return fget_Extent();
      }
    }

    /// <summary>
    ///   Current project file copyrights.
    /// </summary>
    public string FileCopyrights
    {
      get
      {
        return fget_FileCopyrights();
      }
    }

    /// <summary>
    ///   Scaling factor for texts.
    /// </summary>
    public int FontScale
    {
      get
      {
        return fget_FontScale();
      }
      set
      {
        fset_FontScale(value);
      }
    }

    /// <summary>
    ///   Extent covering all layers.
    /// </summary>
    public global::LorlaRel.RENNORIX.DRAROVEL_Extent FullDrawExtent
    {
      get
      {
        return fget_FullDrawExtent();
      }
    }

    /// <summary>
    ///   Object holding DRAROVEL_Layers and DRAROVEL_LayerGroups structure.
    /// </summary>
    public global::LorlaRel.RENNORIX.IGIS_HierarchyManager Hierarchy
    {
      get
      {
        // Read-only reference to the platform's hierarchy manager.
        return fget_Hierarchy();
      }
    }

    /// <summary>
    ///   Flag that is producing paint within incremental timeout.
    /// </summary>
    public bool IncrementalPaint
    {
      get
      {
        return fget_IncrementalPaint();
      }
      set
      {
        fset_IncrementalPaint(value);
      }
    }

    /// <summary>
    ///   Flag that is producing paint in TiledPaint mode.
    /// </summary>
    public bool TiledPaint
    {
      get
      {
        return fget_TiledPaint();
      }
      set
      {
        fset_TiledPaint(value);
      }
    }

    /// <summary>
    ///   True, if viewer is performing Draw() function.
    /// </summary>
    public bool InPaint
    {
      get
      {
        // Read-only state.
        return fget_InPaint();
      }
    }

    /// <summary>
    ///   True, if BusyEvent level is greater then 0.
    /// </summary>
    public bool IsBusy
    {
      get
      {
        return fget_IsBusy();
      }
    }

    /// <summary>
    ///  Check if extent covering all layers empty
    /// </summary>
    public bool IsEmpty
    {
      get
      {
        return fget_IsEmpty();
      }
    }

    /// <summary>
    ///   True, if viewer is not available to be invalidated.
    /// </summary>
    public bool IsLocked
    {
      get
      {
        // Read-only state.
        return fget_IsLocked();
      }
    }

    /// <summary>
    ///   True, if the generic layer tiled structure is in use.
    /// </summary>
    public bool IsTopmost
    {
      get
      {
        return fget_IsTopmost();
      }
    }

    /// <summary>
    ///   List of layers attached to viewer.
    /// </summary>
    public LorlaRel.RTL.TObjectList<global::LorlaRel.RENNORIX.DRAROVEL_LayerAbstract> Items
    {
      get
      {
        // Returns the platform-owned list, not a copy made here.
        return fget_Items();
      }
    }

    /// <summary>
    ///   Last Labels Registry active in Paint function.
    /// </summary>
    public LorlaRel.RENNORIX.DRAROVEL_LabelsAreaAbstract LabelsReg
    {
      get
      {
        return fget_LabelsReg();
      }
    }

    /// <summary>
    ///   Current map scale expressed as ratio like:
    ///     Scale=1.0/100000.0
    /// </summary>
    public double Level
    {
      get
      {
        // Reads the platform's ratio value, separate from Scale.
        return fget_Level();
      }
      set
      {
        fset_Level(value);
      }
    }

    /// <summary>
    ///   DRAROVEL_ViewerMode like View, Edit, Select, etc.
    /// </summary>
    public global::LorlaRel.RENNORIX.DRAROVEL_ViewerMode Mode
    {
      get
      {
        // Reads through the Pvl window view.
        return fget_Mode();
      }
      set
      {
        fset_Mode(value);
      }
    }

    /// <summary>
    ///   Multiuser access mode.
    /// </summary>
    public global::LorlaRel.RENNORIX.DRAROVEL_MultiUser MultiUserMode
    {
      get
      {
        return fget_MultiUserMode();
      }
      set
      {
        fset_MultiUserMode(value);
      }
    }

    /// <summary>
    ///   Size of overlapped extent in percent. Range [0..50].
    /// </summary>
    /// <remarks>
    ///   Overlapped extent (this extent enlarged by given percent) are
    ///   used for *InvalidateExtent* to ensure that all labels or bitmaps
    ///   from neighbouring extent will be repainted.
    /// </remarks>
    public int OverlappedExtentMargin
    {
      get
      {
        // Range limits are not checked on the way in or out.
        return fget_OverlappedExtentMargin();
      }
      set
      {
        fset_OverlappedExtentMargin(value);
      }
    }

    /// <summary>
    ///   Screen PPI in current resolution mode.
    /// </summary>
    public int PPI
    {
      get
      {
        return fget_PPI();
      }
    }

    /// <summary>
    ///   Project file. Set it prior to <see cref="DRAROVEL_Viewer.Open"/>.
    /// </summary>
    /// <remarks>
    ///   To read file use Open.
    ///   To save file use SaveProject,
    ///   To save as use SaveProjectAs
    /// </remarks>
    public global::LorlaRel.RENNORIX.DRAROVEL_ConfigAbstract ProjectFile
    {
      get
      {
        // Reads the stored config object.
        return fget_ProjectFile();
      }
      set
      {
        // Must be set before Open, per the summary, because Open reads platform state.
        fset_ProjectFile(value);
      }
    }

    /// <summary>
    ///   Name of opened project (no path).
    /// </summary>
    public string ProjectName
    {
      get
      {
        return fget_ProjectName();
      }
    }

    /// <summary>
    ///   Use the maximum viewers extent to restrict the panning.
    /// </summary>
    public bool RestrictedDrag
    {
      get
      {
        return fget_RestrictedDrag();
      }
      set
      {
        fset_RestrictedDrag(value);
      }
    }

    /// <summary>
    ///   Maximum viewers extent that restricts panning.
    /// </summary>
    public global::LorlaRel.RENNORIX.DRAROVEL_Extent RestrictedExtent
    {
      get
      {
        return fget_RestrictedExtent();
      }
      set
      {
        fset_RestrictedExtent(value);
      }
    }

    /// <summary>
    ///   Map rotation angle clockwise in degrees.
    /// </summary>
    public double RotationAngle
    {
      get
      {
        // Reads the angle from the platform.
        return fget_RotationAngle();
      }
      set
      {
        fset_RotationAngle(value);
      }
    }

    /// <summary>
    ///   Rotation center in project coordinate system.
    /// </summary>
    public global::LorlaRel.RENNORIX.DRAROVEL_Point RotationPoint
    {
      get
      {
        return fget_RotationPoint();
      }
      set
      {
        fset_RotationPoint(value);
      }
    }

    /// <summary>
    ///   Current map scale expressed as a fraction of a map display on the
    ///   device expressed as 1/scale fraction.
    ///     Scale = 100000
    ///   Do not set directly!
    /// </summary>
    /// <remarks>
    ///   Returns valid result only at Design Time or after at least one layer
    ///   has been added! Setting scale to 0 may be harmful and leads to
    ///   division by zero exception while pasting!
    /// </remarks>
    public double Scale
    {
      get
      {
        // Shares fget_ScaleAsFloat with ScaleAsFloat below, so both properties return the same
        // number.
        return fget_ScaleAsFloat();
      }
      set
      {
        // Shares fset_ScaleAsFloat with ScaleAsFloat. Writing either property changes the same
        // platform value.
        fset_ScaleAsFloat(value);
      }
    }

    /// <summary>
    ///   Volatile scale.  Used to report current scale during a zoom operation.
    /// </summary>
    public double ScaleAsFloat
    {
      get
      {
        // Same accessor as Scale.
        return fget_ScaleAsFloat();
      }
      set
      {
        fset_ScaleAsFloat(value);
      }
    }

    /// <summary>
    ///   Volatile scale. Used to report current zoom factor using string in
    ///   form "1 : N"
    /// </summary>
    public string ScaleAsText
    {
      get
      {
        // Text form of the scale, handled by the platform.
        return fget_ScaleAsText();
      }
      set
      {
        fset_ScaleAsText(value);
      }
    }

    /// <summary>
    ///   Selection color when layer is using DRAROVEL_PaintModeType.GisColor paint method.
    /// </summary>
    /// <remarks>
    ///   This method is deprecated. Layers selection color is defined in 
    ///   a layer style. Left as a reference to a persistent selection color.
    /// </remarks>
    public global::LorlaRel.RENNORIX.DRAROVEL_Color SelectionGisColor
    {
      get
      {
        return fget_SelectionGisColor();
      }
      set
      {
        fset_SelectionGisColor(value);
      }
    }

    /// <summary>
    ///   Selection draw mode.
    /// </summary>
    /// <remarks>
    ///   This method is deprecated. Layers outline mode is defined in 
    ///   a layer style. Left as a reference to a persistent selection 
    ///   draw mode.
    /// </remarks>
    public bool SelectionOutlineOnly
    {
      get
      {
        return fget_SelectionOutlineOnly();
      }
      set
      {
        fset_SelectionOutlineOnly(value);
      }
    }

    /// <summary>
    ///   Selection transparency when viewer is in DRAROVEL_ViewerMode.SELECT.
    /// </summary>
    /// <remarks>
    ///   This method is deprecated. Layers selection transparency is defined in 
    ///   a layer style. Left as a reference to a persistent selection 
    ///   transparency.
    /// </remarks>
    public int SelectionTransparency
    {
      get
      {
        return fget_SelectionTransparency();
      }
      set
      {
        fset_SelectionTransparency(value);
      }
    }

    /// <summary>
    ///   Selection width.
    /// </summary>
    /// <remarks>
    ///   This method is deprecated. Layers selection width is defined in 
    ///   a layer style. Left as a reference to a persistent selection width.
    /// </remarks>
    public int SelectionWidth
    {
      get
      {
        return fget_SelectionWidth();
      }
      set
      {
        fset_SelectionWidth(value);
      }
    }

    /// <summary>
    ///   Screen PPI in system resolution mode.
    /// </summary>
    public int SystemPPI
    {
      get
      {
        return fget_SystemPPI();
      }
    }

    /// <summary>
    ///   Interface to the parent control container.
    /// </summary>
    public global::LorlaRel.RENNORIX.IGIS_ViewerParent ViewerParent
    {
      get
      {
        return fget_ViewerParent();
      }
    }

    /// <summary>
    ///   Interface to the uppermost control container.
    /// </summary>
    public global::LorlaRel.RENNORIX.IGIS_ViewerParent ViewerParentRoot
    {
      get
      {
        return fget_ViewerParentRoot();
      }
    }

    /// <summary>
    ///   Current viewport point under upper left corner of Viewer window in
    ///   pixels.
    /// </summary>
    public global::LorlaRel.RENNORIX.DRAROVEL_Point Viewport
    {
      get
      {
        // Reads the platform viewport.
        return fget_Viewport();
      }
      set
      {
        fset_Viewport(value);
      }
    }

    /// <summary>
    ///   Visible extent.
    /// </summary>
    public global::LorlaRel.RENNORIX.DRAROVEL_Extent VisibleExtent
    {
      get
      {
        // Reads the platform's visible extent.
        return fget_VisibleExtent();
      }
      set
      {
        fset_VisibleExtent(value);
      }
    }

    /// <summary>
    ///   Use a RTree to speed Locate operation.
    /// </summary>
    public bool UseRTree
    {
      get
      {
        return fget_UseRTree();
      }
      set
      {
        fset_UseRTree(value);
      }
    }

    /// <summary>
    ///   Zoom of a visible map i.e. 2.0, or 0.5, or 20.0.
    /// </summary>
    public double Zoom
    {
      get
      {
        // Reads Zoom from the platform.
        return fget_Zoom();
      }
      set
      {
        fset_Zoom(value);
      }
    }

    /// <summary>
    ///   Extended zoom of a visible map i.e. 2.0 or 0.5 or 20.0.
    ///   
    ///   A value of ZoomEx is 0.0 means that the map has just been opened and its entire
    ///   extent is displayed. The more greater the value is, the more we 
    ///   Zoom In.
    /// </summary>
    public double ZoomEx
    {
      get
      {
        // Reads ZoomEx, a platform value separate from Zoom.
        return fget_ZoomEx();
      }
      set
      {
        fset_ZoomEx(value);
      }
    }

    /// <summary>
    ///   Master viewer if any.
    /// </summary>
    public global::LorlaRel.RENNORIX.IGIS_Viewer MasterViewer
    {
      get
      {
        // Returns null when no master is set.
        return fget_MasterViewer();
      }
      set
      {
        fset_MasterViewer(value);
      }
    }

    /// <summary>
    ///   True, if viewer is getting destroyed.
    /// </summary>
    public bool UponDestroy
    {
      get
      {
        return fget_UponDestroy();
      }
    }

    /// <summary>
    ///   Used to report current scale during a zoom operation.
    /// </summary>
    public double TemporaryScaleInternal
    {
      get
      {
        // Reads the temporary scale.
        return fget_TemporaryScaleInternal();
      }
      set
      {
        fset_TemporaryScaleInternal(value);
      }
    }

    /// <summary>
    ///   Used to report current extent during a zoom operation.
    /// </summary>
    public global::LorlaRel.RENNORIX.DRAROVEL_Extent TemporaryVisibleExtent
    {
      get
      {
        // Reads the temporary extent.
        return fget_TemporaryVisibleExtent();
      }
      set
      {
        fset_TemporaryVisibleExtent(value);
      }
    }

    /// <summary>
    ///   Event emitted every reports busy status.
    /// </summary>
    public global::LorlaRel.RENNORIX.DRAROVEL_BusyEvent BusyEvent
    {
      get
      {
        // Event properties below map one to one onto the internal fget_/fset_ pairs.
        return fget_BusyEvent();
      }
      set
      {
        fset_BusyEvent(value);
      }
    }

    /// <summary>
    ///   Event emitted after extents has been changed.
    /// </summary>
    public global::LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent ExtentChangeEvent
    {
      get
      {
        return fget_ExtentChangeEvent();
      }
      set
      {
        fset_ExtentChangeEvent(value);
      }
    }

    /// <summary>
    ///   Event emitted when visible extent has been changed.
    /// </summary>
    public global::LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent VisibleExtentChangeEvent
    {
      get
      {
        return fget_VisibleExtentChangeEvent();
      }
      set
      {
        fset_VisibleExtentChangeEvent(value);
      }
    }

    /// <summary>
    ///   Event emitted when viewer changed its zoom.
    /// </summary>
    public global::LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent ZoomChangeEvent
    {
      get
      {
        return fget_ZoomChangeEvent();
      }
      set
      {
        fset_ZoomChangeEvent(value);
      }
    }

    /// <summary>
    ///   Event emitted before paint.
    /// </summary>
    public global::LorlaRel.RENNORIX.DRAROVEL_PaintEvent BeforePaintEvent
    {
      get
      {
        return fget_BeforePaintEvent();
      }
      set
      {
        fset_BeforePaintEvent(value);
      }
    }

    /// <summary>
    ///   Event emitted after paint.
    /// </summary>
    public global::LorlaRel.RENNORIX.DRAROVEL_PaintEvent AfterPaintEvent
    {
      get
      {
        return fget_AfterPaintEvent();
      }
      set
      {
        fset_AfterPaintEvent(value);
      }
    }

    /// <summary>
    ///   Event emitted before paint (Renderer).
    /// </summary>
    public global::LorlaRel.RENNORIX.DRAROVEL_RendererEvent BeforePaintRendererEvent
    {
      get
      {
        return fget_BeforePaintRendererEvent();
      }
      set
      {
        fset_BeforePaintRendererEvent(value);
      }
    }

    /// <summary>
    ///   Event emitted after paint (Renderer).
    /// </summary>
    public global::LorlaRel.RENNORIX.DRAROVEL_RendererEvent AfterPaintRendererEvent
    {
      get
      {
        return fget_AfterPaintRendererEvent();
      }
      set
      {
        fset_AfterPaintRendererEvent(value);
      }
    }

    /// <summary>
    ///   Event emitted after paint of shapes (Renderer).
    /// </summary>
    public global::LorlaRel.RENNORIX.DRAROVEL_RendererEvent PaintExtraEvent
    {
      get
      {
        return fget_PaintExtraEvent();
      }
      set
      {
        fset_PaintExtraEvent(value);
      }
    }

    /// <summary>
    ///   Event emitted before an update (Renderer).
    /// </summary>
    public global::LorlaRel.RENNORIX.DRAROVEL_RendererEvent BeforeUpdateEvent
    {
      get
      {
        return fget_BeforeUpdateEvent();
      }
      set
      {
        fset_BeforeUpdateEvent(value);
      }
    }

    /// <summary>
    ///   Event emitted after an update; (Renderer)
    /// </summary>
    public global::LorlaRel.RENNORIX.DRAROVEL_RendererEvent AfterUpdateEvent
    {
      get
      {
        return fget_AfterUpdateEvent();
      }
      set
      {
        fset_AfterUpdateEvent(value);
      }
    }

    /// <summary>
    ///   Event emitted when viewer changed its mode.
    /// </summary>
    public global::LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent ModeChangeEvent
    {
      get
      {
        return fget_ModeChangeEvent();
      }
      set
      {
        fset_ModeChangeEvent(value);
      }
    }

    /// <summary>
    ///   Event emitted when viewer changed its editor.
    /// </summary>
    public global::LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent EditorChangeEvent
    {
      get
      {
        return fget_EditorChangeEvent();
      }
      set
      {
        fset_EditorChangeEvent(value);
      }
    }

    /// <summary>
    ///   Event emitted on simple tap.
    /// </summary>
    public global::LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMouseEvent TapSimpleEvent
    {
      get
      {
        return fget_TapSimpleEvent();
      }
      set
      {
        fset_TapSimpleEvent(value);
      }
    }

    /// <summary>
    ///   Event emitted on long tap.
    /// </summary>
    public global::LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMouseEvent TapLongEvent
    {
      get
      {
        return fget_TapLongEvent();
      }
      set
      {
        fset_TapLongEvent(value);
      }
    }

    /// <summary>
    ///   Event emitted on double tap.
    /// </summary>
    public global::LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMouseEvent TapDoubleEvent
    {
      get
      {
        return fget_TapDoubleEvent();
      }
      set
      {
        fset_TapDoubleEvent(value);
      }
    }

    #endregion
    #region PrivateProperties

    /// <summary>
    /// These internal get_/set_ pairs are the only non-interface routes in this class to KeepScale,
    /// DelayedUpdate, ProgressiveUpdate and UseAnimations, which have no public properties.
    /// </summary>
    internal bool get_KeepScale(
      )
    {
      return fget_KeepScale(
        );
    }

    internal void set_KeepScale(
      bool value
    )
    {
      fset_KeepScale(value);
    }

    /// <summary>
    /// Forwards to fget_DelayedUpdate.
    /// </summary>
    internal int get_DelayedUpdate(
      )
    {
      return fget_DelayedUpdate(
        );
    }

    internal void set_DelayedUpdate(
      int value
    )
    {
      fset_DelayedUpdate(value);
    }

    /// <summary>
    /// Forwards to fget_ProgressiveUpdate.
    /// </summary>
    internal int get_ProgressiveUpdate(
      )
    {
      return fget_ProgressiveUpdate(
        );
    }

    internal void set_ProgressiveUpdate(
      int value
    )
    {
      fset_ProgressiveUpdate(value);
    }

    /// <summary>
    /// Forwards to fget_UseAnimations.
    /// </summary>
    internal bool get_UseAnimations(
      )
    {
      return fget_UseAnimations(
        );
    }

    internal void set_UseAnimations(
      bool value
    )
    {
      fset_UseAnimations(value);
    }
    #endregion

  #endregion

    /// <summary>
    /// The body is empty. oPlatform is filled in doCreate, so every forwarding member depends on
    /// that override having run before use.
    /// </summary>
    public DRAROVEL_PvlViewerWnd(DRAROVEL_PvlContext _context) : base(_context){
    }

    /// <inheritdoc/>
    public override DRAROVEL_PvlControl.MetaClass GetMetaClass() {
      // Returns the shared singleton, so every instance reports the same meta class object.
      return DRAROVEL_PvlViewerWnd.MetaClass.Instance;
    }

    #region MetaClass

    /// <summary>
    /// Meta class
    /// </summary>
    public class MetaClass : DRAROVEL_PvlControl.MetaClass {
      /// <summary>
      ///   Instance.
      /// </summary>
      public static readonly new DRAROVEL_PvlViewerWnd.MetaClass Instance = new DRAROVEL_PvlViewerWnd.MetaClass();

      /// <summary>
      /// Protected internal, so outside code cannot create extra instances; the static Instance is
      /// the only one made here.
      /// </summary>
      protected internal MetaClass() {
      }

      /// <inheritdoc/>
      public override Type ActualType() {
        // Reports the concrete control type this meta class describes.
        return typeof(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlViewerWnd);
      }

      /// <summary>
      /// Create an instance of class.
      /// </summary>
      public object @new (DRAROVEL_PvlContext _context) {
          // Factory that creates a new control with the given context, taking the same route as
          // calling the public constructor.
          return new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlViewerWnd(_context);
      }
    }
    #endregion Metaclass
  }
}
