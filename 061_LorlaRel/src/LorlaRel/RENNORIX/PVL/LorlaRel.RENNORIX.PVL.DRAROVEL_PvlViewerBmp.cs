/*
 * Wraps one object made by the platform and exposes it through the IGIS_PvlViewerBmp, IGIS_Viewer
 * and IGIS_ViewerBmp interfaces, passing nearly every member straight through to it. doCreate asks
 * the context's platform for a "ViewerBmp" object and stores it in oPlatform. Each later call
 * casts that same object to the interface it needs, through get_PlatformViewer, get_PlatformBmp or
 * get_PlatformPvl, and hands over arguments and results unchanged. Most values come in three
 * layers: an internal fget_/fset_ method does the forwarding, and both an explicit interface
 * member and a public property call that method, so all three routes reach the same platform
 * member. No value is cached here, so reads show the platform object's current state, and doCreate
 * must run before any other member is used. A nested MetaClass singleton reports the type and
 * builds new instances.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;
namespace  LorlaRel.RENNORIX.PVL
{
	public partial class DRAROVEL_PvlViewerBmp : DRAROVEL_PvlObject, IGIS_PvlViewerBmp, IGIS_Viewer, IGIS_ViewerBmp
	{
		/// <summary>
		/// Builds the single backing object that every other member forwards to. It passes this
		/// wrapper and the key "ViewerBmp" to the platform factory held by the context, then stores
		/// the result in oPlatform.
		/// </summary>
		protected internal override void  doCreate(DRAROVEL_PvlContext _context)
		{
			// Assigning oPlatform again later would redirect every member at once, because none of
			// the casted views below is stored. Each one is recomputed from this field on every
			// call.
			oPlatform = _context.Platform.CreateObject(this, "ViewerBmp");
		}
		/// <summary>
		/// Views oPlatform through the PVL-specific interface. The Renderer, DrawBasemapOnly,
		/// TilePicture and all event-handler members use this view. The explicit cast throws
		/// InvalidCastException if the object does not implement IGIS_PvlViewerBmp. A null
		/// oPlatform casts to null, and the caller's member access then throws
		/// NullReferenceException.
		/// </summary>
		internal  IGIS_PvlViewerBmp fget_PlatformPvl()
		{
			// The cast is repeated on every call rather than kept, so it always reflects whatever
			// oPlatform currently holds.
			IGIS_PvlViewerBmp lv_result = (IGIS_PvlViewerBmp)((IGIS_PvlViewerBmp)oPlatform);
			return lv_result;
		}
		/// <summary>
		/// Alias for fget_PlatformPvl used by the PVL-routed members. It adds no checks, so either
		/// name gives the same object.
		/// </summary>
		[SpecialName]
       internal IGIS_PvlViewerBmp get_PlatformPvl() 
		{
		    return this.fget_PlatformPvl();
		}
		/// <summary>
		/// Gives the same object as fget_PlatformPvl, seen as the general viewer interface. Most
		/// members route through this view, including the extent, scale, rotation, selection,
		/// project, busy, paint-state, coordinate-conversion and layer members.
		/// </summary>
		internal  IGIS_Viewer fget_PlatformViewer()
		{
			IGIS_Viewer lv_result = (IGIS_Viewer)((IGIS_Viewer)oPlatform);
			return lv_result;
		}
		/// <summary>
		/// Alias for fget_PlatformViewer. Nearly all IGIS_Viewer forwarding in the class goes
		/// through this name rather than the f-prefixed one.
		/// </summary>
		[SpecialName]
       internal IGIS_Viewer get_PlatformViewer() 
		{
		    return this.fget_PlatformViewer();
		}
		/// <summary>
		/// Bitmap-specific view of the same object. It serves Width, Height, Bitmap, GIS_Bitmap,
		/// TileRect, KeepContextInternal, ContextInternal, the parameterless Draw, ZoomIn/ZoomOut,
		/// Clear, the scroll steps and SetSize. The view a member uses decides which interface
		/// method on the platform object it reaches.
		/// </summary>
		internal  IGIS_ViewerBmp fget_PlatformBmp()
		{
			IGIS_ViewerBmp lv_result = (IGIS_ViewerBmp)((IGIS_ViewerBmp)oPlatform);
			return lv_result;
		}
		/// <summary>
		/// Alias for fget_PlatformBmp. Like the other two views, it fails with InvalidCastException
		/// when the platform object lacks the interface.
		/// </summary>
		[SpecialName]
       internal IGIS_ViewerBmp get_PlatformBmp() 
		{
		    return this.fget_PlatformBmp();
		}
		/// <summary>
		/// Pattern for the IGIS_Viewer values: this internal getter calls the platform viewer. The
		/// explicit interface member forwards to it, and so does the public AutoStyle property near
		/// the end. A caller holding this class, an IGIS_Viewer reference or the property therefore
		/// reaches the one platform member.
		/// </summary>
		internal  bool fget_AutoStyle()
		{
			bool lvResult = this.get_PlatformViewer().fget_AutoStyle();
			return lvResult;
		}
		/// <summary>
		/// Explicit implementation, reachable only through an IGIS_Viewer reference. That is why
		/// the public property is declared separately further down.
		/// </summary>
		bool IGIS_Viewer.fget_AutoStyle() { return fget_AutoStyle(); }
		/// <summary>
		/// Writes straight through to the platform. Nothing here validates the value or compares it
		/// with the current one, so any redraw or side effect is decided by the platform object.
		/// </summary>
		internal  void fset_AutoStyle(bool _value)
		{
			this.get_PlatformViewer().fset_AutoStyle(_value);
		}
		void IGIS_Viewer.fset_AutoStyle(bool _value) { fset_AutoStyle(_value); }
		/// <summary>
		/// Read-only in this wrapper. No fset_BigExtent is forwarded, so neither the interface nor
		/// the public property can assign it.
		/// </summary>
		internal  DRAROVEL_Extent fget_BigExtent()
		{
			DRAROVEL_Extent lvResult = this.get_PlatformViewer().fget_BigExtent();
			return lvResult;
		}
		DRAROVEL_Extent IGIS_Viewer.fget_BigExtent() { return fget_BigExtent(); }
		/// <summary>
		/// The integer is passed through as is. Any range limits on the margin are applied, if at
		/// all, by the platform object, not here.
		/// </summary>
		internal  int fget_BigExtentMargin()
		{
			int lvResult = this.get_PlatformViewer().fget_BigExtentMargin();
			return lvResult;
		}
		int IGIS_Viewer.fget_BigExtentMargin() { return fget_BigExtentMargin(); }
		internal  void fset_BigExtentMargin(int _value)
		{
			this.get_PlatformViewer().fset_BigExtentMargin(_value);
		}
		void IGIS_Viewer.fset_BigExtentMargin(int _value) { fset_BigExtentMargin(_value); }
		/// <summary>
		/// Boolean getter and setter pair, forwarded unchanged. The get_KeepScale/set_KeepScale
		/// aliases near the end of the class call these same two methods.
		/// </summary>
		internal  bool fget_KeepScale()
		{
			bool lvResult = this.get_PlatformViewer().fget_KeepScale();
			return lvResult;
		}
		bool IGIS_Viewer.fget_KeepScale() { return fget_KeepScale(); }
		internal  void fset_KeepScale(bool _value)
		{
			this.get_PlatformViewer().fset_KeepScale(_value);
		}
		void IGIS_Viewer.fset_KeepScale(bool _value) { fset_KeepScale(_value); }
		/// <summary>
		/// Read-only counter taken from the platform on each call. No setter exists; BusyPrepare
		/// and BusyRelease further down are the only busy-related calls exposed with side effects.
		/// </summary>
		internal  int fget_BusyLevel()
		{
			int lvResult = this.get_PlatformViewer().fget_BusyLevel();
			return lvResult;
		}
		int IGIS_Viewer.fget_BusyLevel() { return fget_BusyLevel(); }
		/// <summary>
		/// Read-only. The text returned is whatever the platform currently reports; this wrapper
		/// never stores the string passed to BusyPrepare.
		/// </summary>
		internal  string fget_BusyText()
		{
			string lvResult = this.get_PlatformViewer().fget_BusyText();
			return lvResult;
		}
		string IGIS_Viewer.fget_BusyText() { return fget_BusyText(); }
		/// <summary>
		/// Center and CenterPtg are separate platform members with their own getters and setters.
		/// This wrapper does not convert between them or keep them in step.
		/// </summary>
		internal  DRAROVEL_Point fget_Center()
		{
			DRAROVEL_Point lvResult = this.get_PlatformViewer().fget_Center();
			return lvResult;
		}
		DRAROVEL_Point IGIS_Viewer.fget_Center() { return fget_Center(); }
		internal  void fset_Center(DRAROVEL_Point _value)
		{
			this.get_PlatformViewer().fset_Center(_value);
		}
		void IGIS_Viewer.fset_Center(DRAROVEL_Point _value) { fset_Center(_value); }
		internal  DRAROVEL_Point fget_CenterPtg()
		{
			DRAROVEL_Point lvResult = this.get_PlatformViewer().fget_CenterPtg();
			return lvResult;
		}
		DRAROVEL_Point IGIS_Viewer.fget_CenterPtg() { return fget_CenterPtg(); }
		internal  void fset_CenterPtg(DRAROVEL_Point _value)
		{
			this.get_PlatformViewer().fset_CenterPtg(_value);
		}
		void IGIS_Viewer.fset_CenterPtg(DRAROVEL_Point _value) { fset_CenterPtg(_value); }
		/// <summary>
		/// Color is a DRAROVEL_Color value handed over unchanged in both directions.
		/// </summary>
		internal  DRAROVEL_Color fget_Color()
		{
			DRAROVEL_Color lvResult = this.get_PlatformViewer().fget_Color();
			return lvResult;
		}
		DRAROVEL_Color IGIS_Viewer.fget_Color() { return fget_Color(); }
		internal  void fset_Color(DRAROVEL_Color _value)
		{
			this.get_PlatformViewer().fset_Color(_value);
		}
		void IGIS_Viewer.fset_Color(DRAROVEL_Color _value) { fset_Color(_value); }
		internal  string fget_Copyright()
		{
			string lvResult = this.get_PlatformViewer().fget_Copyright();
			return lvResult;
		}
		string IGIS_Viewer.fget_Copyright() { return fget_Copyright(); }
		/// <summary>
		/// The coordinate system can be set directly through fset_CS, or built from WKT text, an
		/// EPSG code or a WKT file by the SetCS methods further down. All of these reach the
		/// platform viewer.
		/// </summary>
		internal  DRAROVEL_CSCoordinateSystem fget_CS()
		{
			DRAROVEL_CSCoordinateSystem lvResult = this.get_PlatformViewer().fget_CS();
			return lvResult;
		}
		DRAROVEL_CSCoordinateSystem IGIS_Viewer.fget_CS() { return fget_CS(); }
		internal  void fset_CS(DRAROVEL_CSCoordinateSystem _value)
		{
			this.get_PlatformViewer().fset_CS(_value);
		}
		void IGIS_Viewer.fset_CS(DRAROVEL_CSCoordinateSystem _value) { fset_CS(_value); }
		/// <summary>
		/// CustomPPI is settable, while PPI and SystemPPI further down are read-only. The wrapper
		/// forwards each to its own platform member and does not derive one from another.
		/// </summary>
		internal  int fget_CustomPPI()
		{
			int lvResult = this.get_PlatformViewer().fget_CustomPPI();
			return lvResult;
		}
		int IGIS_Viewer.fget_CustomPPI() { return fget_CustomPPI(); }
		internal  void fset_CustomPPI(int _value)
		{
			this.get_PlatformViewer().fset_CustomPPI(_value);
		}
		void IGIS_Viewer.fset_CustomPPI(int _value) { fset_CustomPPI(_value); }
		/// <summary>
		/// Getter and setter for the editor object, passed by reference in both directions without
		/// a null check.
		/// </summary>
		internal  IGIS_Editor fget_Editor()
		{
			IGIS_Editor lvResult = this.get_PlatformViewer().fget_Editor();
			return lvResult;
		}
		IGIS_Editor IGIS_Viewer.fget_Editor() { return fget_Editor(); }
		internal  void fset_Editor(IGIS_Editor _value)
		{
			this.get_PlatformViewer().fset_Editor(_value);
		}
		void IGIS_Viewer.fset_Editor(IGIS_Editor _value) { fset_Editor(_value); }
		/// <summary>
		/// Read-only. Unlike VisibleExtent, Extent has no forwarded setter, so the extent returned
		/// here can only change through platform-side actions such as RecalcExtent or adding
		/// layers.
		/// </summary>
		internal  DRAROVEL_Extent fget_Extent()
		{
			DRAROVEL_Extent lvResult = this.get_PlatformViewer().fget_Extent();
			return lvResult;
		}
		DRAROVEL_Extent IGIS_Viewer.fget_Extent() { return fget_Extent(); }
		internal  string fget_FileCopyrights()
		{
			string lvResult = this.get_PlatformViewer().fget_FileCopyrights();
			return lvResult;
		}
		string IGIS_Viewer.fget_FileCopyrights() { return fget_FileCopyrights(); }
		/// <summary>
		/// Integer scale for fonts, forwarded unchanged. No bounds are enforced in this wrapper.
		/// </summary>
		internal  int fget_FontScale()
		{
			int lvResult = this.get_PlatformViewer().fget_FontScale();
			return lvResult;
		}
		int IGIS_Viewer.fget_FontScale() { return fget_FontScale(); }
		internal  void fset_FontScale(int _value)
		{
			this.get_PlatformViewer().fset_FontScale(_value);
		}
		void IGIS_Viewer.fset_FontScale(int _value) { fset_FontScale(_value); }
		/// <summary>
		/// Read-only extent taken from the platform viewer on every call.
		/// </summary>
		internal  DRAROVEL_Extent fget_FullDrawExtent()
		{
			DRAROVEL_Extent lvResult = this.get_PlatformViewer().fget_FullDrawExtent();
			return lvResult;
		}
		DRAROVEL_Extent IGIS_Viewer.fget_FullDrawExtent() { return fget_FullDrawExtent(); }
		/// <summary>
		/// Read-only accessor for the hierarchy manager. AddHierarchy further down is a separate
		/// forwarded method.
		/// </summary>
		internal  IGIS_HierarchyManager fget_Hierarchy()
		{
			IGIS_HierarchyManager lvResult = this.get_PlatformViewer().fget_Hierarchy();
			return lvResult;
		}
		IGIS_HierarchyManager IGIS_Viewer.fget_Hierarchy() { return fget_Hierarchy(); }
		/// <summary>
		/// IncrementalPaint and TiledPaint are independent boolean switches, each with its own
		/// forwarded getter and setter.
		/// </summary>
		internal  bool fget_IncrementalPaint()
		{
			bool lvResult = this.get_PlatformViewer().fget_IncrementalPaint();
			return lvResult;
		}
		bool IGIS_Viewer.fget_IncrementalPaint() { return fget_IncrementalPaint(); }
		internal  void fset_IncrementalPaint(bool _value)
		{
			this.get_PlatformViewer().fset_IncrementalPaint(_value);
		}
		void IGIS_Viewer.fset_IncrementalPaint(bool _value) { fset_IncrementalPaint(_value); }
		internal  bool fget_TiledPaint()
		{
			bool lvResult = this.get_PlatformViewer().fget_TiledPaint();
			return lvResult;
		}
		bool IGIS_Viewer.fget_TiledPaint() { return fget_TiledPaint(); }
		internal  void fset_TiledPaint(bool _value)
		{
			this.get_PlatformViewer().fset_TiledPaint(_value);
		}
		void IGIS_Viewer.fset_TiledPaint(bool _value) { fset_TiledPaint(_value); }
		/// <summary>
		/// InPaint, IsBusy, IsEmpty, IsLocked and IsTopmost are read-only state queries. Each read
		/// asks the platform again, so two reads may differ if the platform's state changes between
		/// them.
		/// </summary>
		internal  bool fget_InPaint()
		{
			bool lvResult = this.get_PlatformViewer().fget_InPaint();
			return lvResult;
		}
		bool IGIS_Viewer.fget_InPaint() { return fget_InPaint(); }
		internal  bool fget_IsBusy()
		{
			bool lvResult = this.get_PlatformViewer().fget_IsBusy();
			return lvResult;
		}
		bool IGIS_Viewer.fget_IsBusy() { return fget_IsBusy(); }
		internal  bool fget_IsEmpty()
		{
			bool lvResult = this.get_PlatformViewer().fget_IsEmpty();
			return lvResult;
		}
		bool IGIS_Viewer.fget_IsEmpty() { return fget_IsEmpty(); }
		internal  bool fget_IsLocked()
		{
			bool lvResult = this.get_PlatformViewer().fget_IsLocked();
			return lvResult;
		}
		bool IGIS_Viewer.fget_IsLocked() { return fget_IsLocked(); }
		internal  bool fget_IsTopmost()
		{
			bool lvResult = this.get_PlatformViewer().fget_IsTopmost();
			return lvResult;
		}
		bool IGIS_Viewer.fget_IsTopmost() { return fget_IsTopmost(); }
		/// <summary>
		/// Returns the layer list the platform viewer reports. Add, AttachLayer, Get and Delete
		/// further down are the forwarded ways to work with layers by object or by name.
		/// </summary>
		internal  TObjectList<DRAROVEL_LayerAbstract> fget_Items()
		{
			TObjectList<DRAROVEL_LayerAbstract> lvResult = this.get_PlatformViewer().fget_Items();
			return lvResult;
		}
		TObjectList<DRAROVEL_LayerAbstract> IGIS_Viewer.fget_Items() { return fget_Items(); }
		internal  DRAROVEL_LabelsAreaAbstract fget_LabelsReg()
		{
			DRAROVEL_LabelsAreaAbstract lvResult = this.get_PlatformViewer().fget_LabelsReg();
			return lvResult;
		}
		DRAROVEL_LabelsAreaAbstract IGIS_Viewer.fget_LabelsReg() { return fget_LabelsReg(); }
		/// <summary>
		/// Double value forwarded both ways; no rounding or clamping happens in this wrapper.
		/// </summary>
		internal  double fget_Level()
		{
			double lvResult = this.get_PlatformViewer().fget_Level();
			return lvResult;
		}
		double IGIS_Viewer.fget_Level() { return fget_Level(); }
		internal  void fset_Level(double _value)
		{
			this.get_PlatformViewer().fset_Level(_value);
		}
		void IGIS_Viewer.fset_Level(double _value) { fset_Level(_value); }
		/// <summary>
		/// Multi-user mode is a DRAROVEL_MultiUser value forwarded unchanged.
		/// </summary>
		internal  DRAROVEL_MultiUser fget_MultiUserMode()
		{
			DRAROVEL_MultiUser lvResult = this.get_PlatformViewer().fget_MultiUserMode();
			return lvResult;
		}
		DRAROVEL_MultiUser IGIS_Viewer.fget_MultiUserMode() { return fget_MultiUserMode(); }
		internal  void fset_MultiUserMode(DRAROVEL_MultiUser _value)
		{
			this.get_PlatformViewer().fset_MultiUserMode(_value);
		}
		void IGIS_Viewer.fset_MultiUserMode(DRAROVEL_MultiUser _value) { fset_MultiUserMode(_value); }
		/// <summary>
		/// Read-only accessor; the wrapper exposes no setter for the string list.
		/// </summary>
		internal  TStringList fget_CustomData()
		{
			TStringList lvResult = this.get_PlatformViewer().fget_CustomData();
			return lvResult;
		}
		TStringList IGIS_Viewer.fget_CustomData() { return fget_CustomData(); }
		/// <summary>
		/// Settable integer margin, separate from BigExtentMargin. Both are forwarded to different
		/// platform members.
		/// </summary>
		internal  int fget_OverlappedExtentMargin()
		{
			int lvResult = this.get_PlatformViewer().fget_OverlappedExtentMargin();
			return lvResult;
		}
		int IGIS_Viewer.fget_OverlappedExtentMargin() { return fget_OverlappedExtentMargin(); }
		internal  void fset_OverlappedExtentMargin(int _value)
		{
			this.get_PlatformViewer().fset_OverlappedExtentMargin(_value);
		}
		void IGIS_Viewer.fset_OverlappedExtentMargin(int _value) { fset_OverlappedExtentMargin(_value); }
		/// <summary>
		/// Read-only. Compare CustomPPI, which is the settable one of the three PPI values.
		/// </summary>
		internal  int fget_PPI()
		{
			int lvResult = this.get_PlatformViewer().fget_PPI();
			return lvResult;
		}
		int IGIS_Viewer.fget_PPI() { return fget_PPI(); }
		/// <summary>
		/// Getter and setter for the project configuration object. The OpenEx and SaveProjectAsEx
		/// methods also take a DRAROVEL_ConfigAbstract.
		/// </summary>
		internal  DRAROVEL_ConfigAbstract fget_ProjectFile()
		{
			DRAROVEL_ConfigAbstract lvResult = this.get_PlatformViewer().fget_ProjectFile();
			return lvResult;
		}
		DRAROVEL_ConfigAbstract IGIS_Viewer.fget_ProjectFile() { return fget_ProjectFile(); }
		internal  void fset_ProjectFile(DRAROVEL_ConfigAbstract _value)
		{
			this.get_PlatformViewer().fset_ProjectFile(_value);
		}
		void IGIS_Viewer.fset_ProjectFile(DRAROVEL_ConfigAbstract _value) { fset_ProjectFile(_value); }
		/// <summary>
		/// Read-only project name, queried from the platform on each call.
		/// </summary>
		internal  string fget_ProjectName()
		{
			string lvResult = this.get_PlatformViewer().fget_ProjectName();
			return lvResult;
		}
		string IGIS_Viewer.fget_ProjectName() { return fget_ProjectName(); }
		/// <summary>
		/// DelayedUpdate and ProgressiveUpdate are integer settings. Besides their properties, each
		/// is also reachable through the get_/set_ aliases near the end of the class.
		/// </summary>
		internal  int fget_DelayedUpdate()
		{
			int lvResult = this.get_PlatformViewer().fget_DelayedUpdate();
			return lvResult;
		}
		int IGIS_Viewer.fget_DelayedUpdate() { return fget_DelayedUpdate(); }
		internal  void fset_DelayedUpdate(int _value)
		{
			this.get_PlatformViewer().fset_DelayedUpdate(_value);
		}
		void IGIS_Viewer.fset_DelayedUpdate(int _value) { fset_DelayedUpdate(_value); }
		internal  int fget_ProgressiveUpdate()
		{
			int lvResult = this.get_PlatformViewer().fget_ProgressiveUpdate();
			return lvResult;
		}
		int IGIS_Viewer.fget_ProgressiveUpdate() { return fget_ProgressiveUpdate(); }
		internal  void fset_ProgressiveUpdate(int _value)
		{
			this.get_PlatformViewer().fset_ProgressiveUpdate(_value);
		}
		void IGIS_Viewer.fset_ProgressiveUpdate(int _value) { fset_ProgressiveUpdate(_value); }
		/// <summary>
		/// RestrictedDrag and RestrictedExtent are separate platform members. Setting one here does
		/// not touch the other.
		/// </summary>
		internal  bool fget_RestrictedDrag()
		{
			bool lvResult = this.get_PlatformViewer().fget_RestrictedDrag();
			return lvResult;
		}
		bool IGIS_Viewer.fget_RestrictedDrag() { return fget_RestrictedDrag(); }
		internal  void fset_RestrictedDrag(bool _value)
		{
			this.get_PlatformViewer().fset_RestrictedDrag(_value);
		}
		void IGIS_Viewer.fset_RestrictedDrag(bool _value) { fset_RestrictedDrag(_value); }
		internal  DRAROVEL_Extent fget_RestrictedExtent()
		{
			DRAROVEL_Extent lvResult = this.get_PlatformViewer().fget_RestrictedExtent();
			return lvResult;
		}
		DRAROVEL_Extent IGIS_Viewer.fget_RestrictedExtent() { return fget_RestrictedExtent(); }
		internal  void fset_RestrictedExtent(DRAROVEL_Extent _value)
		{
			this.get_PlatformViewer().fset_RestrictedExtent(_value);
		}
		void IGIS_Viewer.fset_RestrictedExtent(DRAROVEL_Extent _value) { fset_RestrictedExtent(_value); }
		/// <summary>
		/// RotationAngle and RotationPoint are plain forwarded values. The
		/// RotatedPoint/UnrotatedPoint family further down reaches the platform's own conversions
		/// rather than computing anything here.
		/// </summary>
		internal  double fget_RotationAngle()
		{
			double lvResult = this.get_PlatformViewer().fget_RotationAngle();
			return lvResult;
		}
		double IGIS_Viewer.fget_RotationAngle() { return fget_RotationAngle(); }
		internal  void fset_RotationAngle(double _value)
		{
			this.get_PlatformViewer().fset_RotationAngle(_value);
		}
		void IGIS_Viewer.fset_RotationAngle(double _value) { fset_RotationAngle(_value); }
		internal  DRAROVEL_Point fget_RotationPoint()
		{
			DRAROVEL_Point lvResult = this.get_PlatformViewer().fget_RotationPoint();
			return lvResult;
		}
		DRAROVEL_Point IGIS_Viewer.fget_RotationPoint() { return fget_RotationPoint(); }
		internal  void fset_RotationPoint(DRAROVEL_Point _value)
		{
			this.get_PlatformViewer().fset_RotationPoint(_value);
		}
		void IGIS_Viewer.fset_RotationPoint(DRAROVEL_Point _value) { fset_RotationPoint(_value); }
		/// <summary>
		/// Backs both the Scale and the ScaleAsFloat public properties, so those two names always
		/// read and write the same platform value.
		/// </summary>
		internal  double fget_ScaleAsFloat()
		{
			double lvResult = this.get_PlatformViewer().fget_ScaleAsFloat();
			return lvResult;
		}
		double IGIS_Viewer.fget_ScaleAsFloat() { return fget_ScaleAsFloat(); }
		internal  void fset_ScaleAsFloat(double _value)
		{
			this.get_PlatformViewer().fset_ScaleAsFloat(_value);
		}
		void IGIS_Viewer.fset_ScaleAsFloat(double _value) { fset_ScaleAsFloat(_value); }
		/// <summary>
		/// Text form of the scale, forwarded as a separate platform member. This wrapper does no
		/// parsing or formatting between text and the float form.
		/// </summary>
		internal  string fget_ScaleAsText()
		{
			string lvResult = this.get_PlatformViewer().fget_ScaleAsText();
			return lvResult;
		}
		string IGIS_Viewer.fget_ScaleAsText() { return fget_ScaleAsText(); }
		internal  void fset_ScaleAsText(string _value)
		{
			this.get_PlatformViewer().fset_ScaleAsText(_value);
		}
		void IGIS_Viewer.fset_ScaleAsText(string _value) { fset_ScaleAsText(_value); }
		/// <summary>
		/// Selection colour, outline flag, transparency and width are four independent forwarded
		/// settings.
		/// </summary>
		internal  DRAROVEL_Color fget_SelectionGisColor()
		{
			DRAROVEL_Color lvResult = this.get_PlatformViewer().fget_SelectionGisColor();
			return lvResult;
		}
		DRAROVEL_Color IGIS_Viewer.fget_SelectionGisColor() { return fget_SelectionGisColor(); }
		internal  void fset_SelectionGisColor(DRAROVEL_Color _value)
		{
			this.get_PlatformViewer().fset_SelectionGisColor(_value);
		}
		void IGIS_Viewer.fset_SelectionGisColor(DRAROVEL_Color _value) { fset_SelectionGisColor(_value); }
		internal  bool fget_SelectionOutlineOnly()
		{
			bool lvResult = this.get_PlatformViewer().fget_SelectionOutlineOnly();
			return lvResult;
		}
		bool IGIS_Viewer.fget_SelectionOutlineOnly() { return fget_SelectionOutlineOnly(); }
		internal  void fset_SelectionOutlineOnly(bool _value)
		{
			this.get_PlatformViewer().fset_SelectionOutlineOnly(_value);
		}
		void IGIS_Viewer.fset_SelectionOutlineOnly(bool _value) { fset_SelectionOutlineOnly(_value); }
		internal  int fget_SelectionTransparency()
		{
			int lvResult = this.get_PlatformViewer().fget_SelectionTransparency();
			return lvResult;
		}
		int IGIS_Viewer.fget_SelectionTransparency() { return fget_SelectionTransparency(); }
		internal  void fset_SelectionTransparency(int _value)
		{
			this.get_PlatformViewer().fset_SelectionTransparency(_value);
		}
		void IGIS_Viewer.fset_SelectionTransparency(int _value) { fset_SelectionTransparency(_value); }
		internal  int fget_SelectionWidth()
		{
			int lvResult = this.get_PlatformViewer().fget_SelectionWidth();
			return lvResult;
		}
		int IGIS_Viewer.fget_SelectionWidth() { return fget_SelectionWidth(); }
		internal  void fset_SelectionWidth(int _value)
		{
			this.get_PlatformViewer().fset_SelectionWidth(_value);
		}
		void IGIS_Viewer.fset_SelectionWidth(int _value) { fset_SelectionWidth(_value); }
		/// <summary>
		/// Read-only system PPI, queried fresh on every call.
		/// </summary>
		internal  int fget_SystemPPI()
		{
			int lvResult = this.get_PlatformViewer().fget_SystemPPI();
			return lvResult;
		}
		int IGIS_Viewer.fget_SystemPPI() { return fget_SystemPPI(); }
		/// <summary>
		/// ViewerParent and ViewerParentRoot are both read-only here. ReParent further down is the
		/// forwarded way to change the parent.
		/// </summary>
		internal  IGIS_ViewerParent fget_ViewerParent()
		{
			IGIS_ViewerParent lvResult = this.get_PlatformViewer().fget_ViewerParent();
			return lvResult;
		}
		IGIS_ViewerParent IGIS_Viewer.fget_ViewerParent() { return fget_ViewerParent(); }
		internal  IGIS_ViewerParent fget_ViewerParentRoot()
		{
			IGIS_ViewerParent lvResult = this.get_PlatformViewer().fget_ViewerParentRoot();
			return lvResult;
		}
		IGIS_ViewerParent IGIS_Viewer.fget_ViewerParentRoot() { return fget_ViewerParentRoot(); }
		/// <summary>
		/// The viewport point can be set directly, shifted by MoveViewport, or centred by
		/// CenterViewport. Each of these goes to the platform viewer.
		/// </summary>
		internal  DRAROVEL_Point fget_Viewport()
		{
			DRAROVEL_Point lvResult = this.get_PlatformViewer().fget_Viewport();
			return lvResult;
		}
		DRAROVEL_Point IGIS_Viewer.fget_Viewport() { return fget_Viewport(); }
		internal  void fset_Viewport(DRAROVEL_Point _value)
		{
			this.get_PlatformViewer().fset_Viewport(_value);
		}
		void IGIS_Viewer.fset_Viewport(DRAROVEL_Point _value) { fset_Viewport(_value); }
		/// <summary>
		/// Settable, unlike Extent. The value goes to the platform viewer unchanged.
		/// </summary>
		internal  DRAROVEL_Extent fget_VisibleExtent()
		{
			DRAROVEL_Extent lvResult = this.get_PlatformViewer().fget_VisibleExtent();
			return lvResult;
		}
		DRAROVEL_Extent IGIS_Viewer.fget_VisibleExtent() { return fget_VisibleExtent(); }
		internal  void fset_VisibleExtent(DRAROVEL_Extent _value)
		{
			this.get_PlatformViewer().fset_VisibleExtent(_value);
		}
		void IGIS_Viewer.fset_VisibleExtent(DRAROVEL_Extent _value) { fset_VisibleExtent(_value); }
		/// <summary>
		/// Boolean setting that also has get_UseAnimations/set_UseAnimations aliases at the end of
		/// the class.
		/// </summary>
		internal  bool fget_UseAnimations()
		{
			bool lvResult = this.get_PlatformViewer().fget_UseAnimations();
			return lvResult;
		}
		bool IGIS_Viewer.fget_UseAnimations() { return fget_UseAnimations(); }
		internal  void fset_UseAnimations(bool _value)
		{
			this.get_PlatformViewer().fset_UseAnimations(_value);
		}
		void IGIS_Viewer.fset_UseAnimations(bool _value) { fset_UseAnimations(_value); }
		/// <summary>
		/// Boolean setting forwarded both ways with no check here.
		/// </summary>
		internal  bool fget_UseRTree()
		{
			bool lvResult = this.get_PlatformViewer().fget_UseRTree();
			return lvResult;
		}
		bool IGIS_Viewer.fget_UseRTree() { return fget_UseRTree(); }
		internal  void fset_UseRTree(bool _value)
		{
			this.get_PlatformViewer().fset_UseRTree(_value);
		}
		void IGIS_Viewer.fset_UseRTree(bool _value) { fset_UseRTree(_value); }
		/// <summary>
		/// Zoom and ZoomEx are separate platform members. Each has its own getter and setter, and
		/// the wrapper does not relate one to the other.
		/// </summary>
		internal  double fget_Zoom()
		{
			double lvResult = this.get_PlatformViewer().fget_Zoom();
			return lvResult;
		}
		double IGIS_Viewer.fget_Zoom() { return fget_Zoom(); }
		internal  void fset_Zoom(double _value)
		{
			this.get_PlatformViewer().fset_Zoom(_value);
		}
		void IGIS_Viewer.fset_Zoom(double _value) { fset_Zoom(_value); }
		internal  double fget_ZoomEx()
		{
			double lvResult = this.get_PlatformViewer().fget_ZoomEx();
			return lvResult;
		}
		double IGIS_Viewer.fget_ZoomEx() { return fget_ZoomEx(); }
		internal  void fset_ZoomEx(double _value)
		{
			this.get_PlatformViewer().fset_ZoomEx(_value);
		}
		void IGIS_Viewer.fset_ZoomEx(double _value) { fset_ZoomEx(_value); }
		/// <summary>
		/// The master viewer is any IGIS_Viewer reference and is passed through as is. Nothing here
		/// checks for null.
		/// </summary>
		internal  IGIS_Viewer fget_MasterViewer()
		{
			IGIS_Viewer lvResult = this.get_PlatformViewer().fget_MasterViewer();
			return lvResult;
		}
		IGIS_Viewer IGIS_Viewer.fget_MasterViewer() { return fget_MasterViewer(); }
		internal  void fset_MasterViewer(IGIS_Viewer _value)
		{
			this.get_PlatformViewer().fset_MasterViewer(_value);
		}
		void IGIS_Viewer.fset_MasterViewer(IGIS_Viewer _value) { fset_MasterViewer(_value); }
		/// <summary>
		/// Read-only flag taken from the platform viewer.
		/// </summary>
		internal  bool fget_UponDestroy()
		{
			bool lvResult = this.get_PlatformViewer().fget_UponDestroy();
			return lvResult;
		}
		bool IGIS_Viewer.fget_UponDestroy() { return fget_UponDestroy(); }
		/// <summary>
		/// TemporaryScaleInternal and TemporaryVisibleExtent are settable pairs forwarded like the
		/// rest. They are public through properties despite their internal-sounding names.
		/// </summary>
		internal  double fget_TemporaryScaleInternal()
		{
			double lvResult = this.get_PlatformViewer().fget_TemporaryScaleInternal();
			return lvResult;
		}
		double IGIS_Viewer.fget_TemporaryScaleInternal() { return fget_TemporaryScaleInternal(); }
		internal  void fset_TemporaryScaleInternal(double _value)
		{
			this.get_PlatformViewer().fset_TemporaryScaleInternal(_value);
		}
		void IGIS_Viewer.fset_TemporaryScaleInternal(double _value) { fset_TemporaryScaleInternal(_value); }
		internal  DRAROVEL_Extent fget_TemporaryVisibleExtent()
		{
			DRAROVEL_Extent lvResult = this.get_PlatformViewer().fget_TemporaryVisibleExtent();
			return lvResult;
		}
		DRAROVEL_Extent IGIS_Viewer.fget_TemporaryVisibleExtent() { return fget_TemporaryVisibleExtent(); }
		internal  void fset_TemporaryVisibleExtent(DRAROVEL_Extent _value)
		{
			this.get_PlatformViewer().fset_TemporaryVisibleExtent(_value);
		}
		void IGIS_Viewer.fset_TemporaryVisibleExtent(DRAROVEL_Extent _value) { fset_TemporaryVisibleExtent(_value); }
		/// <summary>
		/// From here the bitmap view is used instead of the viewer view. Width and Height have no
		/// setters; the size is changed through SetSize.
		/// </summary>
		internal  int fget_Width()
		{
			int lvResult = this.get_PlatformBmp().fget_Width();
			return lvResult;
		}
		int IGIS_ViewerBmp.fget_Width() { return fget_Width(); }
		internal  int fget_Height()
		{
			int lvResult = this.get_PlatformBmp().fget_Height();
			return lvResult;
		}
		int IGIS_ViewerBmp.fget_Height() { return fget_Height(); }
		/// <summary>
		/// Bitmap returns an untyped object, while GIS_Bitmap returns DRAROVEL_Bitmap. They are
		/// distinct platform members, so a caller wanting the typed form should use GIS_Bitmap
		/// rather than cast.
		/// </summary>
		internal  object fget_Bitmap()
		{
			object lvResult = this.get_PlatformBmp().fget_Bitmap();
			return lvResult;
		}
		object IGIS_ViewerBmp.fget_Bitmap() { return fget_Bitmap(); }
		internal  DRAROVEL_Bitmap fget_GIS_Bitmap()
		{
			DRAROVEL_Bitmap lvResult = this.get_PlatformBmp().fget_GIS_Bitmap();
			return lvResult;
		}
		DRAROVEL_Bitmap IGIS_ViewerBmp.fget_GIS_Bitmap() { return fget_GIS_Bitmap(); }
		/// <summary>
		/// Both IGIS_PvlViewerBmp and IGIS_ViewerBmp declare TileRect, so each gets its own
		/// explicit implementation, and both land on this one method. The platform is reached only
		/// through the bitmap view, even when the call arrives through the PVL interface.
		/// </summary>
		internal  Rectangle fget_TileRect()
		{
			Rectangle lvResult = this.get_PlatformBmp().fget_TileRect();
			return lvResult;
		}
		Rectangle IGIS_PvlViewerBmp.fget_TileRect() { return fget_TileRect(); }
		Rectangle IGIS_ViewerBmp.fget_TileRect() { return fget_TileRect(); }
		/// <summary>
		/// Rectangle is a struct, so the caller's value is copied into the argument. Changing it
		/// afterwards does not affect what the platform received.
		/// </summary>
		internal  void fset_TileRect(Rectangle _val)
		{
			this.get_PlatformBmp().fset_TileRect(_val);
		}
		void IGIS_PvlViewerBmp.fset_TileRect(Rectangle _val) { fset_TileRect(_val); }
		void IGIS_ViewerBmp.fset_TileRect(Rectangle _val) { fset_TileRect(_val); }
		/// <summary>
		/// Shares the dual explicit implementation pattern of TileRect. Both interfaces route to
		/// this method, which uses the bitmap view.
		/// </summary>
		internal  bool fget_KeepContextInternal()
		{
			bool lvResult = this.get_PlatformBmp().fget_KeepContextInternal();
			return lvResult;
		}
		bool IGIS_PvlViewerBmp.fget_KeepContextInternal() { return fget_KeepContextInternal(); }
		bool IGIS_ViewerBmp.fget_KeepContextInternal() { return fget_KeepContextInternal(); }
		internal  void fset_KeepContextInternal(bool _val)
		{
			this.get_PlatformBmp().fset_KeepContextInternal(_val);
		}
		void IGIS_PvlViewerBmp.fset_KeepContextInternal(bool _val) { fset_KeepContextInternal(_val); }
		void IGIS_ViewerBmp.fset_KeepContextInternal(bool _val) { fset_KeepContextInternal(_val); }
		/// <summary>
		/// Read-only and declared on both interfaces. Either path returns the same untyped context
		/// object from the bitmap view.
		/// </summary>
		internal  object fget_ContextInternal()
		{
			object lvResult = this.get_PlatformBmp().fget_ContextInternal();
			return lvResult;
		}
		object IGIS_PvlViewerBmp.fget_ContextInternal() { return fget_ContextInternal(); }
		object IGIS_ViewerBmp.fget_ContextInternal() { return fget_ContextInternal(); }
		/// <summary>
		/// The members from here on are declared only on IGIS_PvlViewerBmp and go through the PVL
		/// view. The setter for each comes before its getter.
		/// </summary>
		internal  void fset_Renderer(DRAROVEL_RendererAbstract _value)
		{
			this.get_PlatformPvl().fset_Renderer(_value);
		}
		void IGIS_PvlViewerBmp.fset_Renderer(DRAROVEL_RendererAbstract _value) { fset_Renderer(_value); }
		internal  DRAROVEL_RendererAbstract fget_Renderer()
		{
			DRAROVEL_RendererAbstract lvResult = this.get_PlatformPvl().fget_Renderer();
			return lvResult;
		}
		DRAROVEL_RendererAbstract IGIS_PvlViewerBmp.fget_Renderer() { return fget_Renderer(); }
		/// <summary>
		/// Boolean flag forwarded through the PVL view in both directions.
		/// </summary>
		internal  void fset_DrawBasemapOnly(bool _value)
		{
			this.get_PlatformPvl().fset_DrawBasemapOnly(_value);
		}
		void IGIS_PvlViewerBmp.fset_DrawBasemapOnly(bool _value) { fset_DrawBasemapOnly(_value); }
		internal  bool fget_DrawBasemapOnly()
		{
			bool lvResult = this.get_PlatformPvl().fget_DrawBasemapOnly();
			return lvResult;
		}
		bool IGIS_PvlViewerBmp.fget_DrawBasemapOnly() { return fget_DrawBasemapOnly(); }
		/// <summary>
		/// Tile picture bitmap forwarded through the PVL view. Nothing is copied or disposed here.
		/// </summary>
		internal  void fset_TilePicture(DRAROVEL_Bitmap _value)
		{
			this.get_PlatformPvl().fset_TilePicture(_value);
		}
		void IGIS_PvlViewerBmp.fset_TilePicture(DRAROVEL_Bitmap _value) { fset_TilePicture(_value); }
		internal  DRAROVEL_Bitmap fget_TilePicture()
		{
			DRAROVEL_Bitmap lvResult = this.get_PlatformPvl().fget_TilePicture();
			return lvResult;
		}
		DRAROVEL_Bitmap IGIS_PvlViewerBmp.fget_TilePicture() { return fget_TilePicture(); }
		/// <summary>
		/// Handler for the busy event, stored on the platform through the PVL view.
		/// AssignedBusyEvent further down is a separate method on the viewer view.
		/// </summary>
		internal  DRAROVEL_BusyEvent fget_BusyEvent()
		{
			DRAROVEL_BusyEvent lvResult = this.get_PlatformPvl().fget_BusyEvent();
			return lvResult;
		}
		DRAROVEL_BusyEvent IGIS_PvlViewerBmp.fget_BusyEvent() { return fget_BusyEvent(); }
		internal  void fset_BusyEvent(DRAROVEL_BusyEvent _value)
		{
			this.get_PlatformPvl().fset_BusyEvent(_value);
		}
		void IGIS_PvlViewerBmp.fset_BusyEvent(DRAROVEL_BusyEvent _value) { fset_BusyEvent(_value); }
		/// <summary>
		/// ExtentChangeEvent, VisibleExtentChangeEvent and ZoomChangeEvent hold DRAROVEL_PvlEvent
		/// handlers. Each setter replaces the handler on the platform object rather than adding to
		/// a list in this wrapper.
		/// </summary>
		internal  DRAROVEL_PvlEvent fget_ExtentChangeEvent()
		{
			DRAROVEL_PvlEvent lvResult = this.get_PlatformPvl().fget_ExtentChangeEvent();
			return lvResult;
		}
		DRAROVEL_PvlEvent IGIS_PvlViewerBmp.fget_ExtentChangeEvent() { return fget_ExtentChangeEvent(); }
		internal  void fset_ExtentChangeEvent(DRAROVEL_PvlEvent _value)
		{
			this.get_PlatformPvl().fset_ExtentChangeEvent(_value);
		}
		void IGIS_PvlViewerBmp.fset_ExtentChangeEvent(DRAROVEL_PvlEvent _value) { fset_ExtentChangeEvent(_value); }
		internal  DRAROVEL_PvlEvent fget_VisibleExtentChangeEvent()
		{
			DRAROVEL_PvlEvent lvResult = this.get_PlatformPvl().fget_VisibleExtentChangeEvent();
			return lvResult;
		}
		DRAROVEL_PvlEvent IGIS_PvlViewerBmp.fget_VisibleExtentChangeEvent() { return fget_VisibleExtentChangeEvent(); }
		internal  void fset_VisibleExtentChangeEvent(DRAROVEL_PvlEvent _value)
		{
			this.get_PlatformPvl().fset_VisibleExtentChangeEvent(_value);
		}
		void IGIS_PvlViewerBmp.fset_VisibleExtentChangeEvent(DRAROVEL_PvlEvent _value) { fset_VisibleExtentChangeEvent(_value); }
		internal  DRAROVEL_PvlEvent fget_ZoomChangeEvent()
		{
			DRAROVEL_PvlEvent lvResult = this.get_PlatformPvl().fget_ZoomChangeEvent();
			return lvResult;
		}
		DRAROVEL_PvlEvent IGIS_PvlViewerBmp.fget_ZoomChangeEvent() { return fget_ZoomChangeEvent(); }
		internal  void fset_ZoomChangeEvent(DRAROVEL_PvlEvent _value)
		{
			this.get_PlatformPvl().fset_ZoomChangeEvent(_value);
		}
		void IGIS_PvlViewerBmp.fset_ZoomChangeEvent(DRAROVEL_PvlEvent _value) { fset_ZoomChangeEvent(_value); }
		/// <summary>
		/// The before- and after-paint handlers are DRAROVEL_PaintEvent values. They are forwarded
		/// unchanged and kept only by the platform object.
		/// </summary>
		internal  DRAROVEL_PaintEvent fget_BeforePaintEvent()
		{
			DRAROVEL_PaintEvent lvResult = this.get_PlatformPvl().fget_BeforePaintEvent();
			return lvResult;
		}
		DRAROVEL_PaintEvent IGIS_PvlViewerBmp.fget_BeforePaintEvent() { return fget_BeforePaintEvent(); }
		internal  void fset_BeforePaintEvent(DRAROVEL_PaintEvent _value)
		{
			this.get_PlatformPvl().fset_BeforePaintEvent(_value);
		}
		void IGIS_PvlViewerBmp.fset_BeforePaintEvent(DRAROVEL_PaintEvent _value) { fset_BeforePaintEvent(_value); }
		internal  DRAROVEL_PaintEvent fget_AfterPaintEvent()
		{
			DRAROVEL_PaintEvent lvResult = this.get_PlatformPvl().fget_AfterPaintEvent();
			return lvResult;
		}
		DRAROVEL_PaintEvent IGIS_PvlViewerBmp.fget_AfterPaintEvent() { return fget_AfterPaintEvent(); }
		internal  void fset_AfterPaintEvent(DRAROVEL_PaintEvent _value)
		{
			this.get_PlatformPvl().fset_AfterPaintEvent(_value);
		}
		void IGIS_PvlViewerBmp.fset_AfterPaintEvent(DRAROVEL_PaintEvent _value) { fset_AfterPaintEvent(_value); }
		/// <summary>
		/// The renderer-stage handlers (before/after paint, paint extra, before/after update) all
		/// share the DRAROVEL_RendererEvent type and follow the same get/set forwarding.
		/// </summary>
		internal  DRAROVEL_RendererEvent fget_BeforePaintRendererEvent()
		{
			DRAROVEL_RendererEvent lvResult = this.get_PlatformPvl().fget_BeforePaintRendererEvent();
			return lvResult;
		}
		DRAROVEL_RendererEvent IGIS_PvlViewerBmp.fget_BeforePaintRendererEvent() { return fget_BeforePaintRendererEvent(); }
		internal  void fset_BeforePaintRendererEvent(DRAROVEL_RendererEvent _value)
		{
			this.get_PlatformPvl().fset_BeforePaintRendererEvent(_value);
		}
		void IGIS_PvlViewerBmp.fset_BeforePaintRendererEvent(DRAROVEL_RendererEvent _value) { fset_BeforePaintRendererEvent(_value); }
		internal  DRAROVEL_RendererEvent fget_AfterPaintRendererEvent()
		{
			DRAROVEL_RendererEvent lvResult = this.get_PlatformPvl().fget_AfterPaintRendererEvent();
			return lvResult;
		}
		DRAROVEL_RendererEvent IGIS_PvlViewerBmp.fget_AfterPaintRendererEvent() { return fget_AfterPaintRendererEvent(); }
		internal  void fset_AfterPaintRendererEvent(DRAROVEL_RendererEvent _value)
		{
			this.get_PlatformPvl().fset_AfterPaintRendererEvent(_value);
		}
		void IGIS_PvlViewerBmp.fset_AfterPaintRendererEvent(DRAROVEL_RendererEvent _value) { fset_AfterPaintRendererEvent(_value); }
		internal  DRAROVEL_RendererEvent fget_PaintExtraEvent()
		{
			DRAROVEL_RendererEvent lvResult = this.get_PlatformPvl().fget_PaintExtraEvent();
			return lvResult;
		}
		DRAROVEL_RendererEvent IGIS_PvlViewerBmp.fget_PaintExtraEvent() { return fget_PaintExtraEvent(); }
		internal  void fset_PaintExtraEvent(DRAROVEL_RendererEvent _value)
		{
			this.get_PlatformPvl().fset_PaintExtraEvent(_value);
		}
		void IGIS_PvlViewerBmp.fset_PaintExtraEvent(DRAROVEL_RendererEvent _value) { fset_PaintExtraEvent(_value); }
		internal  DRAROVEL_RendererEvent fget_BeforeUpdateEvent()
		{
			DRAROVEL_RendererEvent lvResult = this.get_PlatformPvl().fget_BeforeUpdateEvent();
			return lvResult;
		}
		DRAROVEL_RendererEvent IGIS_PvlViewerBmp.fget_BeforeUpdateEvent() { return fget_BeforeUpdateEvent(); }
		internal  void fset_BeforeUpdateEvent(DRAROVEL_RendererEvent _value)
		{
			this.get_PlatformPvl().fset_BeforeUpdateEvent(_value);
		}
		void IGIS_PvlViewerBmp.fset_BeforeUpdateEvent(DRAROVEL_RendererEvent _value) { fset_BeforeUpdateEvent(_value); }
		internal  DRAROVEL_RendererEvent fget_AfterUpdateEvent()
		{
			DRAROVEL_RendererEvent lvResult = this.get_PlatformPvl().fget_AfterUpdateEvent();
			return lvResult;
		}
		DRAROVEL_RendererEvent IGIS_PvlViewerBmp.fget_AfterUpdateEvent() { return fget_AfterUpdateEvent(); }
		internal  void fset_AfterUpdateEvent(DRAROVEL_RendererEvent _value)
		{
			this.get_PlatformPvl().fset_AfterUpdateEvent(_value);
		}
		void IGIS_PvlViewerBmp.fset_AfterUpdateEvent(DRAROVEL_RendererEvent _value) { fset_AfterUpdateEvent(_value); }
		/// <summary>
		/// The public methods from here on forward to the viewer view unless noted. ChangeHash
		/// returns the platform's long value untouched.
		/// </summary>
		public  long ChangeHash()
		{
			long lvResult = this.get_PlatformViewer().ChangeHash();
			return lvResult;
		}
		/// <summary>
		/// Subscribe and UnSubscribe pass the control reference straight through. Any duplicate or
		/// missing entries are handled by the platform's own list.
		/// </summary>
		public  void Subscribe(IGIS_Subscribe _control)
		{
			this.get_PlatformViewer().Subscribe(_control);
		}
		public  void UnSubscribe(IGIS_Subscribe _control)
		{
			this.get_PlatformViewer().UnSubscribe(_control);
		}
		/// <summary>
		/// The integer event code and context object are passed through without interpretation.
		/// </summary>
		public  void NotifySubscribers(int _event, object _context)
		{
			this.get_PlatformViewer().NotifySubscribers(_event, _context);
		}
		/// <summary>
		/// Returns the platform's boolean verdict for the message and exception unchanged.
		/// </summary>
		public  bool NotifyPaintException(string _message, Exception _exception)
		{
			bool lvResult = this.get_PlatformViewer().NotifyPaintException(_message, _exception);
			return lvResult;
		}
		/// <summary>
		/// Lock and both Unlock overloads forward directly. This code keeps no counter of its own,
		/// so any pairing between them is tracked by the platform object.
		/// </summary>
		public  void Lock()
		{
			this.get_PlatformViewer().Lock();
		}
		public  void Unlock()
		{
			this.get_PlatformViewer().Unlock();
		}
		public  void Unlock(bool _redraw)
		{
			this.get_PlatformViewer().Unlock(_redraw);
		}
		/// <summary>
		/// Interrupt requests a stop on the platform; Interrupted reads the platform's current
		/// answer.
		/// </summary>
		public  void Interrupt()
		{
			this.get_PlatformViewer().Interrupt();
		}
		public  bool Interrupted()
		{
			bool lvResult = this.get_PlatformViewer().Interrupted();
			return lvResult;
		}
		/// <summary>
		/// The hourglass members are plain forwards. Prepare, Shake, Restart and Release reach the
		/// matching platform methods one for one.
		/// </summary>
		public  bool HourglassActive()
		{
			bool lvResult = this.get_PlatformViewer().HourglassActive();
			return lvResult;
		}
		public  void HourglassPrepare()
		{
			this.get_PlatformViewer().HourglassPrepare();
		}
		public  void HourglassRelease()
		{
			this.get_PlatformViewer().HourglassRelease();
		}
		public  bool HourglassShake()
		{
			bool lvResult = this.get_PlatformViewer().HourglassShake();
			return lvResult;
		}
		public  void HourglassRestart()
		{
			this.get_PlatformViewer().HourglassRestart();
		}
		/// <summary>
		/// The sender and text go to the platform; this wrapper does not record which sender
		/// started a busy period.
		/// </summary>
		public  void BusyPrepare(object _sender, string _text)
		{
			this.get_PlatformViewer().BusyPrepare(_sender, _text);
		}
		public  void BusyRelease(object _sender)
		{
			this.get_PlatformViewer().BusyRelease(_sender);
		}
		/// <summary>
		/// Copies _abort into a local, lets the platform update it by reference, then writes it
		/// back. For example, if the caller passes false and the platform sets the local to true,
		/// the caller sees true. If the platform call throws, the write-back line is skipped and
		/// the caller keeps its original value.
		/// </summary>
		public  void BusyShake(object _sender, long _pos, long _end, ref bool _abort)
		{
			bool lvAbort = _abort;
			this.get_PlatformViewer().BusyShake(_sender, _pos, _end, ref lvAbort);
			_abort = lvAbort;
		}
		/// <summary>
		/// Raises the event on the platform viewer, passing sender and arguments unchanged.
		/// </summary>
		public  void RaiseBusyEvent(object _sender, DRAROVEL_BusyEventArgs _e)
		{
			this.get_PlatformViewer().RaiseBusyEvent(_sender, _e);
		}
		public  void RaiseHelpEvent(object _sender, DRAROVEL_HelpEventArgs _e)
		{
			this.get_PlatformViewer().RaiseHelpEvent(_sender, _e);
		}
		/// <summary>
		/// Asks the platform viewer for its currently assigned busy handler. This is a separate
		/// call from fget_BusyEvent on the PVL view.
		/// </summary>
		public  DRAROVEL_BusyEvent AssignedBusyEvent()
		{
			DRAROVEL_BusyEvent lvResult = this.get_PlatformViewer().AssignedBusyEvent();
			return lvResult;
		}
		public  DRAROVEL_HelpEvent AssignedHelpEvent()
		{
			DRAROVEL_HelpEvent lvResult = this.get_PlatformViewer().AssignedHelpEvent();
			return lvResult;
		}
		/// <summary>
		/// The saved state is an opaque object. Callers are expected to hand it back to
		/// RestorePaintState, which takes it by reference.
		/// </summary>
		public  object StorePaintState()
		{
			object lvResult = this.get_PlatformViewer().StorePaintState();
			return lvResult;
		}
		/// <summary>
		/// Copies _state into a local, passes it by reference, then copies it back. Whatever the
		/// platform leaves in the local replaces the caller's value, and a throw skips the
		/// copy-back.
		/// </summary>
		public  void RestorePaintState(ref object _state)
		{
			object lvState = _state;
			this.get_PlatformViewer().RestorePaintState(ref lvState);
			_state = lvState;
		}
		/// <summary>
		/// BeginPaintInternal and EndPaintInternal forward one for one. This wrapper does not
		/// enforce that they are called in pairs.
		/// </summary>
		public  void BeginPaintInternal()
		{
			this.get_PlatformViewer().BeginPaintInternal();
		}
		public  void EndPaintInternal()
		{
			this.get_PlatformViewer().EndPaintInternal();
		}
		/// <summary>
		/// The _interrupt flag and the boolean result pass through unchanged.
		/// </summary>
		public  bool SynchronizePaint(bool _interrupt)
		{
			bool lvResult = this.get_PlatformViewer().SynchronizePaint(_interrupt);
			return lvResult;
		}
		/// <summary>
		/// ReParentLock and ReParentUnlock are plain forwards, with no count kept in this class.
		/// </summary>
		public  void ReParentLock()
		{
			this.get_PlatformViewer().ReParentLock();
		}
		public  void ReParentUnlock()
		{
			this.get_PlatformViewer().ReParentUnlock();
		}
		/// <summary>
		/// Returns whatever parent value the platform gives back for the new parent.
		/// </summary>
		public  IGIS_ViewerParent ReParent(IGIS_ViewerParent _parent)
		{
			IGIS_ViewerParent lvResult = this.get_PlatformViewer().ReParent(_parent);
			return lvResult;
		}
		/// <summary>
		/// The layer goes to the platform, and its IGIS_Viewer result is returned as is.
		/// </summary>
		public  IGIS_Viewer AttachLayer(DRAROVEL_LayerAbstract _layer)
		{
			IGIS_Viewer lvResult = this.get_PlatformViewer().AttachLayer(_layer);
			return lvResult;
		}
		/// <summary>
		/// Each Open and OpenEx overload calls the matching platform overload. No default value for
		/// _strict is filled in here.
		/// </summary>
		public  void Open(string _path)
		{
			this.get_PlatformViewer().Open(_path);
		}
		public  void Open(string _path, bool _strict)
		{
			this.get_PlatformViewer().Open(_path, _strict);
		}
		public  void OpenEx(DRAROVEL_ConfigAbstract _configFile, string _path)
		{
			this.get_PlatformViewer().OpenEx(_configFile, _path);
		}
		public  void OpenEx(DRAROVEL_ConfigAbstract _configFile, string _path, bool _strict)
		{
			this.get_PlatformViewer().OpenEx(_configFile, _path, _strict);
		}
		/// <summary>
		/// Close forwards with no cleanup of its own; oPlatform stays set afterwards.
		/// </summary>
		public  void Close()
		{
			this.get_PlatformViewer().Close();
		}
		/// <summary>
		/// ReadConfig, RereadConfig and WriteConfig each forward directly with no arguments.
		/// </summary>
		public  void ReadConfig()
		{
			this.get_PlatformViewer().ReadConfig();
		}
		public  void RereadConfig()
		{
			this.get_PlatformViewer().RereadConfig();
		}
		public  void WriteConfig()
		{
			this.get_PlatformViewer().WriteConfig();
		}
		/// <summary>
		/// Add, Get and Delete forward the layer or name unchanged. A missing name or duplicate
		/// layer is handled by the platform.
		/// </summary>
		public  void Add(DRAROVEL_LayerAbstract _layer)
		{
			this.get_PlatformViewer().Add(_layer);
		}
		public  DRAROVEL_LayerAbstract Get(string _name)
		{
			DRAROVEL_LayerAbstract lvResult = this.get_PlatformViewer().Get(_name);
			return lvResult;
		}
		public  void Delete(string _name)
		{
			this.get_PlatformViewer().Delete(_name);
		}
		/// <summary>
		/// Forwards to the platform viewer's AddHierarchy with no arguments.
		/// </summary>
		public  void AddHierarchy()
		{
			this.get_PlatformViewer().AddHierarchy();
		}
		/// <summary>
		/// This overload goes through the viewer view, while the parameterless Draw below goes
		/// through the bitmap view. The two overloads reach different interface methods on the
		/// platform object.
		/// </summary>
		public  void Draw(object _renderer, DRAROVEL_DrawMode _mode)
		{
			this.get_PlatformViewer().Draw(_renderer, _mode);
		}
		/// <summary>
		/// The bitmap view's Draw takes no renderer or mode; those are left to the platform object.
		/// </summary>
		public  void Draw()
		{
			this.get_PlatformBmp().Draw();
		}
		/// <summary>
		/// The jagged float array is a reference, so any rows or elements the platform writes are
		/// visible to the caller afterwards. The boolean result passes through.
		/// </summary>
		public  bool GetGrid(DRAROVEL_Extent _extent, float[][] _grid)
		{
			bool lvResult = this.get_PlatformViewer().GetGrid(_extent, _grid);
			return lvResult;
		}
		/// <summary>
		/// Forwards directly to the platform viewer's RevertAll.
		/// </summary>
		public  void RevertAll()
		{
			this.get_PlatformViewer().RevertAll();
		}
		/// <summary>
		/// The SaveProject and SaveProjectAs overloads forward to the matching platform overloads.
		/// The _relativepath flag is passed only when the caller supplies it.
		/// </summary>
		public  void SaveProject()
		{
			this.get_PlatformViewer().SaveProject();
		}
		public  void SaveProject(bool _relativepath)
		{
			this.get_PlatformViewer().SaveProject(_relativepath);
		}
		public  void SaveProjectAs(string _path)
		{
			this.get_PlatformViewer().SaveProjectAs(_path);
		}
		public  void SaveProjectAs(string _path, bool _relativepath)
		{
			this.get_PlatformViewer().SaveProjectAs(_path, _relativepath);
		}
		/// <summary>
		/// Same overload pairing as SaveProjectAs, but with an explicit configuration object as the
		/// target.
		/// </summary>
		public  void SaveProjectAsEx(DRAROVEL_ConfigAbstract _configFile, string _path)
		{
			this.get_PlatformViewer().SaveProjectAsEx(_configFile, _path);
		}
		public  void SaveProjectAsEx(DRAROVEL_ConfigAbstract _configFile, string _path, bool _relativepath)
		{
			this.get_PlatformViewer().SaveProjectAsEx(_configFile, _path, _relativepath);
		}
		/// <summary>
		/// SaveData, SaveAll, MustSave and MarkModified are plain forwards. MustSave returns the
		/// platform's flag as is.
		/// </summary>
		public  void SaveData()
		{
			this.get_PlatformViewer().SaveData();
		}
		public  void SaveAll()
		{
			this.get_PlatformViewer().SaveAll();
		}
		public  bool MustSave()
		{
			bool lvResult = this.get_PlatformViewer().MustSave();
			return lvResult;
		}
		public  void MarkModified()
		{
			this.get_PlatformViewer().MarkModified();
		}
		/// <summary>
		/// RecalcExtent and Reposition are argument-free forwards to the platform viewer.
		/// </summary>
		public  void RecalcExtent()
		{
			this.get_PlatformViewer().RecalcExtent();
		}
		public  void Reposition()
		{
			this.get_PlatformViewer().Reposition();
		}
		/// <summary>
		/// Marked obsolete, so callers get a build warning. It still forwards to the platform's
		/// matching overload.
		/// </summary>
		[Obsolete]
		public  void InvalidateExtent(DRAROVEL_Extent _extent)
		{
			this.get_PlatformViewer().InvalidateExtent(_extent);
		}
		[Obsolete]
		public  void InvalidateExtent(DRAROVEL_Extent _extent, bool _deep)
		{
			this.get_PlatformViewer().InvalidateExtent(_extent, _deep);
		}
		/// <summary>
		/// Each invalidation method maps to exactly one platform method. InvalidateEditor also
		/// passes its _final flag.
		/// </summary>
		public  void InvalidateWholeMap()
		{
			this.get_PlatformViewer().InvalidateWholeMap();
		}
		public  void InvalidateTopmost()
		{
			this.get_PlatformViewer().InvalidateTopmost();
		}
		public  void InvalidateBasemap()
		{
			this.get_PlatformViewer().InvalidateBasemap();
		}
		public  void InvalidateSelection()
		{
			this.get_PlatformViewer().InvalidateSelection();
		}
		public  void InvalidateEditor(bool _final)
		{
			this.get_PlatformViewer().InvalidateEditor(_final);
		}
		/// <summary>
		/// FullExtentZoom only returns a double, while FullExtent performs the change. Both forward
		/// to the platform viewer.
		/// </summary>
		public  double FullExtentZoom()
		{
			double lvResult = this.get_PlatformViewer().FullExtentZoom();
			return lvResult;
		}
		public  void FullExtent()
		{
			this.get_PlatformViewer().FullExtent();
		}
		/// <summary>
		/// Locate has map-coordinate overloads with a double precision, plus a screen-pixel
		/// overload taking Point and an int precision. LocateEx returns a list rather than one
		/// shape. All four forward to their platform counterparts.
		/// </summary>
		public  DRAROVEL_ShapeAbstract Locate(DRAROVEL_Point _ptg, double _prec)
		{
			DRAROVEL_ShapeAbstract lvResult = this.get_PlatformViewer().Locate(_ptg, _prec);
			return lvResult;
		}
		public  DRAROVEL_ShapeAbstract Locate(DRAROVEL_Point _ptg, double _prec, bool _visible)
		{
			DRAROVEL_ShapeAbstract lvResult = this.get_PlatformViewer().Locate(_ptg, _prec, _visible);
			return lvResult;
		}
		public  DRAROVEL_ShapeAbstract Locate(Point _pt, int _prec)
		{
			DRAROVEL_ShapeAbstract lvResult = this.get_PlatformViewer().Locate(_pt, _prec);
			return lvResult;
		}
		public  TObjectList<DRAROVEL_ShapeAbstract> LocateEx(DRAROVEL_Point _ptg, double _prec, bool _visible)
		{
			TObjectList<DRAROVEL_ShapeAbstract> lvResult = this.get_PlatformViewer().LocateEx(_ptg, _prec, _visible);
			return lvResult;
		}
		/// <summary>
		/// The plain conversions work on System.Drawing.Point for the screen side, and the 3D
		/// variants work on DRAROVEL_Point3D.
		/// </summary>
		public  Point MapToScreen(DRAROVEL_Point _ptg)
		{
			Point lvResult = this.get_PlatformViewer().MapToScreen(_ptg);
			return lvResult;
		}
		public  Point MapToScreen3D(DRAROVEL_Point3D _ptg)
		{
			Point lvResult = this.get_PlatformViewer().MapToScreen3D(_ptg);
			return lvResult;
		}
		public  DRAROVEL_Point ScreenToMap(Point _pt)
		{
			DRAROVEL_Point lvResult = this.get_PlatformViewer().ScreenToMap(_pt);
			return lvResult;
		}
		public  DRAROVEL_Point3D ScreenToMap3D(Point _pt)
		{
			DRAROVEL_Point3D lvResult = this.get_PlatformViewer().ScreenToMap3D(_pt);
			return lvResult;
		}
		/// <summary>
		/// The Ex conversions use DRAROVEL_Point on both sides, so screen positions can keep
		/// fractional values, unlike the Point-based pair above.
		/// </summary>
		public  DRAROVEL_Point MapToScreenEx(DRAROVEL_Point _pt)
		{
			DRAROVEL_Point lvResult = this.get_PlatformViewer().MapToScreenEx(_pt);
			return lvResult;
		}
		public  DRAROVEL_Point ScreenToMapEx(DRAROVEL_Point _pt)
		{
			DRAROVEL_Point lvResult = this.get_PlatformViewer().ScreenToMapEx(_pt);
			return lvResult;
		}
		/// <summary>
		/// Rectangle-to-extent conversion in both directions, forwarded unchanged.
		/// </summary>
		public  Rectangle MapToScreenRect(DRAROVEL_Extent _rct)
		{
			Rectangle lvResult = this.get_PlatformViewer().MapToScreenRect(_rct);
			return lvResult;
		}
		public  DRAROVEL_Extent ScreenToMapRect(Rectangle _rct)
		{
			DRAROVEL_Extent lvResult = this.get_PlatformViewer().ScreenToMapRect(_rct);
			return lvResult;
		}
		/// <summary>
		/// PixelsToTwips, TwipsToPixels and TwipsToPoints return the platform's integer results
		/// with no rounding added here.
		/// </summary>
		public  int PixelsToTwips(int _size)
		{
			int lvResult = this.get_PlatformViewer().PixelsToTwips(_size);
			return lvResult;
		}
		public  int TwipsToPixels(int _size)
		{
			int lvResult = this.get_PlatformViewer().TwipsToPixels(_size);
			return lvResult;
		}
		public  int TwipsToPoints(int _size)
		{
			int lvResult = this.get_PlatformViewer().TwipsToPoints(_size);
			return lvResult;
		}
		/// <summary>
		/// Copies both offsets into locals, passes them by reference, and copies both back. For
		/// example, a call with 10 and -5 returns with whatever values the platform left in the two
		/// locals. A throw leaves the caller's variables unchanged.
		/// </summary>
		public  void MoveViewport(ref int _dx, ref int _dy)
		{
			int lvDx = _dx;
			int lvDy = _dy;
			this.get_PlatformViewer().MoveViewport(ref lvDx, ref lvDy);
			_dx = lvDx;
			_dy = lvDy;
		}
		public  void MoveViewportEx(ref double _dx, ref double _dy)
		{
		}
		public  void SetViewport(ref double _x, ref double _y)
		{
		}
		/// <summary>
		/// Forwards the map point to the platform viewer's CenterViewport unchanged.
		/// </summary>
		public  void CenterViewport(DRAROVEL_Point _ptg)
		{
			this.get_PlatformViewer().CenterViewport(_ptg);
		}
		/// <summary>
		/// SetCSByWKT, SetCSByEPSG and SetCSByWKTFile pass the text, code or path straight to the
		/// platform. Parsing and lookup happen there.
		/// </summary>
		public  void SetCSByWKT(string _wkt)
		{
			this.get_PlatformViewer().SetCSByWKT(_wkt);
		}
		public  void SetCSByEPSG(int _epsg)
		{
			this.get_PlatformViewer().SetCSByEPSG(_epsg);
		}
		public  void SetCSByWKTFile(string _path)
		{
			this.get_PlatformViewer().SetCSByWKTFile(_path);
		}
		/// <summary>
		/// The 2D rotation conversions return new values from the platform. The 3D _ref variants
		/// below update the caller's variable instead.
		/// </summary>
		public  DRAROVEL_Point RotatedPoint(DRAROVEL_Point _ptg)
		{
			DRAROVEL_Point lvResult = this.get_PlatformViewer().RotatedPoint(_ptg);
			return lvResult;
		}
		public  DRAROVEL_Point UnrotatedPoint(DRAROVEL_Point _ptg)
		{
			DRAROVEL_Point lvResult = this.get_PlatformViewer().UnrotatedPoint(_ptg);
			return lvResult;
		}
		public  DRAROVEL_Point3D RotatedPoint3D(DRAROVEL_Point3D _ptg)
		{
			DRAROVEL_Point3D lvResult = this.get_PlatformViewer().RotatedPoint3D(_ptg);
			return lvResult;
		}
		/// <summary>
		/// Copies the point into a local, passes it by reference, and writes the result back. The
		/// caller's variable therefore ends up with the rotated value, unless the platform call
		/// throws.
		/// </summary>
		public  void RotatedPoint3D_ref(ref DRAROVEL_Point3D _ptg)
		{
			DRAROVEL_Point3D lvPtg = _ptg;
			this.get_PlatformViewer().RotatedPoint3D_ref(ref lvPtg);
			_ptg = lvPtg;
		}
		public  DRAROVEL_Point3D UnrotatedPoint3D(DRAROVEL_Point3D _ptg)
		{
			DRAROVEL_Point3D lvResult = this.get_PlatformViewer().UnrotatedPoint3D(_ptg);
			return lvResult;
		}
		/// <summary>
		/// Inverse of RotatedPoint3D_ref, using the same copy, forward and copy-back steps.
		/// </summary>
		public  void UnrotatedPoint3D_ref(ref DRAROVEL_Point3D _ptg)
		{
			DRAROVEL_Point3D lvPtg = _ptg;
			this.get_PlatformViewer().UnrotatedPoint3D_ref(ref lvPtg);
			_ptg = lvPtg;
		}
		/// <summary>
		/// RotatedExtent and UnrotatedExtent forward the extent and return the platform's result.
		/// </summary>
		public  DRAROVEL_Extent RotatedExtent(DRAROVEL_Extent _extent)
		{
			DRAROVEL_Extent lvResult = this.get_PlatformViewer().RotatedExtent(_extent);
			return lvResult;
		}
		public  DRAROVEL_Extent UnrotatedExtent(DRAROVEL_Extent _extent)
		{
			DRAROVEL_Extent lvResult = this.get_PlatformViewer().UnrotatedExtent(_extent);
			return lvResult;
		}
		/// <summary>
		/// Returns the platform viewer's render context as an untyped object.
		/// </summary>
		public  object GetRenderContext()
		{
			object lvResult = this.get_PlatformViewer().GetRenderContext();
			return lvResult;
		}
		/// <summary>
		/// Both waiting methods forward directly. WaitForNotBusy passes the sender and callback
		/// unchanged.
		/// </summary>
		public  void WaitForBackgroundProcesses()
		{
			this.get_PlatformViewer().WaitForBackgroundProcesses();
		}
		public  void WaitForNotBusy(object _sender, DRAROVEL_WaitForNotBusyProc _proc)
		{
			this.get_PlatformViewer().WaitForNotBusy(_sender, _proc);
		}
		/// <summary>
		/// ZoomIn, ZoomOut, Clear and all scroll steps use the bitmap view. They reach
		/// IGIS_ViewerBmp methods, not IGIS_Viewer ones.
		/// </summary>
		public  void ZoomIn()
		{
			this.get_PlatformBmp().ZoomIn();
		}
		public  void ZoomOut()
		{
			this.get_PlatformBmp().ZoomOut();
		}
		public  void Clear()
		{
			this.get_PlatformBmp().Clear();
		}
		/// <summary>
		/// The eight scroll methods each map one for one to a bitmap-view method of the same name.
		/// </summary>
		public  void ScrollPgUp()
		{
			this.get_PlatformBmp().ScrollPgUp();
		}
		public  void ScrollPgDn()
		{
			this.get_PlatformBmp().ScrollPgDn();
		}
		public  void ScrollPgRight()
		{
			this.get_PlatformBmp().ScrollPgRight();
		}
		public  void ScrollPgLeft()
		{
			this.get_PlatformBmp().ScrollPgLeft();
		}
		public  void ScrollUp()
		{
			this.get_PlatformBmp().ScrollUp();
		}
		public  void ScrollDn()
		{
			this.get_PlatformBmp().ScrollDn();
		}
		public  void ScrollRight()
		{
			this.get_PlatformBmp().ScrollRight();
		}
		public  void ScrollLeft()
		{
			this.get_PlatformBmp().ScrollLeft();
		}
		/// <summary>
		/// The only forwarded way to change Width and Height, which are read-only elsewhere in this
		/// class.
		/// </summary>
		public  void SetSize(int _width, int _height)
		{
			this.get_PlatformBmp().SetSize(_width, _height);
		}
		/// <summary>
		/// Calls the two-argument overload with _full false. Because that overload is virtual, a
		/// subclass override of it also receives calls made through this one.
		/// </summary>
		public  virtual void PrintBmp(ref DRAROVEL_Bitmap _bmp)
		{
			this.PrintBmp(ref _bmp, false);
		}
		public  virtual void PrintBmp(ref DRAROVEL_Bitmap _bmp, bool _full)
		{
		}
		/// <summary>
		/// These SpecialName accessors are plain aliases of the fget_/fset_ methods for KeepScale,
		/// DelayedUpdate, ProgressiveUpdate and UseAnimations.
		/// </summary>
		[SpecialName]
		internal  bool get_KeepScale()
		{
			return fget_KeepScale();
		}
		[SpecialName]
		internal  void set_KeepScale(bool value)
		{
			fset_KeepScale(value);
		}
		[SpecialName]
		internal  int get_DelayedUpdate()
		{
			return fget_DelayedUpdate();
		}
		[SpecialName]
		internal  void set_DelayedUpdate(int value)
		{
			fset_DelayedUpdate(value);
		}
		[SpecialName]
		internal  int get_ProgressiveUpdate()
		{
			return fget_ProgressiveUpdate();
		}
		[SpecialName]
		internal  void set_ProgressiveUpdate(int value)
		{
			fset_ProgressiveUpdate(value);
		}
		[SpecialName]
		internal  bool get_UseAnimations()
		{
			return fget_UseAnimations();
		}
		[SpecialName]
		internal  void set_UseAnimations(bool value)
		{
			fset_UseAnimations(value);
		}
		/// <summary>
		/// The public properties from here on each call the matching internal fget_/fset_ method.
		/// Properties without a set block are read-only for callers.
		/// </summary>
		public string Copyright
		{
			get
			{
				return fget_Copyright();
			}
		}
		public TStringList CustomData
		{
			get
			{
				return fget_CustomData();
			}
		}
		/// <summary>
		/// Read-write public form of AutoStyle, usable without casting to IGIS_Viewer.
		/// </summary>
		public bool AutoStyle
		{
			get
			{
				return fget_AutoStyle();
			}
			set
			{
				fset_AutoStyle(value);
			}
		}
		public DRAROVEL_Extent BigExtent
		{
			get
			{
				return fget_BigExtent();
			}
		}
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
		public int BusyLevel
		{
			get
			{
				return fget_BusyLevel();
			}
		}
		public string BusyText
		{
			get
			{
				return fget_BusyText();
			}
		}
		/// <summary>
		/// Center and CenterPtg are exposed as two separate properties, matching their separate
		/// platform members.
		/// </summary>
		public DRAROVEL_Point Center
		{
			get
			{
				return fget_Center();
			}
			set
			{
				fset_Center(value);
			}
		}
		public DRAROVEL_Point CenterPtg
		{
			get
			{
				return fget_CenterPtg();
			}
			set
			{
				fset_CenterPtg(value);
			}
		}
		public DRAROVEL_Color Color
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
		public DRAROVEL_CSCoordinateSystem CS
		{
			get
			{
				return fget_CS();
			}
			set
			{
				fset_CS(value);
			}
		}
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
		public IGIS_Editor Editor
		{
			get
			{
				return fget_Editor();
			}
			set
			{
				fset_Editor(value);
			}
		}
		public DRAROVEL_Extent Extent
		{
			get
			{
				return fget_Extent();
			}
		}
		public string FileCopyrights
		{
			get
			{
				return fget_FileCopyrights();
			}
		}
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
		public DRAROVEL_Extent FullDrawExtent
		{
			get
			{
				return fget_FullDrawExtent();
			}
		}
		public IGIS_HierarchyManager Hierarchy
		{
			get
			{
				return fget_Hierarchy();
			}
		}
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
		/// Each read of these state properties queries the platform again through the viewer view.
		/// </summary>
		public bool InPaint
		{
			get
			{
				return fget_InPaint();
			}
		}
		public bool IsBusy
		{
			get
			{
				return fget_IsBusy();
			}
		}
		public bool IsEmpty
		{
			get
			{
				return fget_IsEmpty();
			}
		}
		public bool IsLocked
		{
			get
			{
				return fget_IsLocked();
			}
		}
		public bool IsTopmost
		{
			get
			{
				return fget_IsTopmost();
			}
		}
		/// <summary>
		/// Get-only property; it returns the same value as fget_Items.
		/// </summary>
		public TObjectList<DRAROVEL_LayerAbstract> Items
		{
			get
			{
				return fget_Items();
			}
		}
		public DRAROVEL_LabelsAreaAbstract LabelsReg
		{
			get
			{
				return fget_LabelsReg();
			}
		}
		public double Level
		{
			get
			{
				return fget_Level();
			}
			set
			{
				fset_Level(value);
			}
		}
		public DRAROVEL_MultiUser MultiUserMode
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
		public int OverlappedExtentMargin
		{
			get
			{
				return fget_OverlappedExtentMargin();
			}
			set
			{
				fset_OverlappedExtentMargin(value);
			}
		}
		public int PPI
		{
			get
			{
				return fget_PPI();
			}
		}
		public DRAROVEL_ConfigAbstract ProjectFile
		{
			get
			{
				return fget_ProjectFile();
			}
			set
			{
				fset_ProjectFile(value);
			}
		}
		public string ProjectName
		{
			get
			{
				return fget_ProjectName();
			}
		}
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
		public DRAROVEL_Extent RestrictedExtent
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
		public double RotationAngle
		{
			get
			{
				return fget_RotationAngle();
			}
			set
			{
				fset_RotationAngle(value);
			}
		}
		public DRAROVEL_Point RotationPoint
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
		/// Scale is a second name for ScaleAsFloat. Both properties read and write through
		/// fget_ScaleAsFloat and fset_ScaleAsFloat.
		/// </summary>
		public double Scale
		{
			get
			{
				return fget_ScaleAsFloat();
			}
			set
			{
				fset_ScaleAsFloat(value);
			}
		}
		public double ScaleAsFloat
		{
			get
			{
				return fget_ScaleAsFloat();
			}
			set
			{
				fset_ScaleAsFloat(value);
			}
		}
		public string ScaleAsText
		{
			get
			{
				return fget_ScaleAsText();
			}
			set
			{
				fset_ScaleAsText(value);
			}
		}
		public DRAROVEL_Color SelectionGisColor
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
		public int SystemPPI
		{
			get
			{
				return fget_SystemPPI();
			}
		}
		public IGIS_ViewerParent ViewerParent
		{
			get
			{
				return fget_ViewerParent();
			}
		}
		public IGIS_ViewerParent ViewerParentRoot
		{
			get
			{
				return fget_ViewerParentRoot();
			}
		}
		public DRAROVEL_Point Viewport
		{
			get
			{
				return fget_Viewport();
			}
			set
			{
				fset_Viewport(value);
			}
		}
		public DRAROVEL_Extent VisibleExtent
		{
			get
			{
				return fget_VisibleExtent();
			}
			set
			{
				fset_VisibleExtent(value);
			}
		}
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
		public double Zoom
		{
			get
			{
				return fget_Zoom();
			}
			set
			{
				fset_Zoom(value);
			}
		}
		public double ZoomEx
		{
			get
			{
				return fget_ZoomEx();
			}
			set
			{
				fset_ZoomEx(value);
			}
		}
		public IGIS_Viewer MasterViewer
		{
			get
			{
				return fget_MasterViewer();
			}
			set
			{
				fset_MasterViewer(value);
			}
		}
		public bool UponDestroy
		{
			get
			{
				return fget_UponDestroy();
			}
		}
		public double TemporaryScaleInternal
		{
			get
			{
				return fget_TemporaryScaleInternal();
			}
			set
			{
				fset_TemporaryScaleInternal(value);
			}
		}
		public DRAROVEL_Extent TemporaryVisibleExtent
		{
			get
			{
				return fget_TemporaryVisibleExtent();
			}
			set
			{
				fset_TemporaryVisibleExtent(value);
			}
		}
		/// <summary>
		/// Height and Width are get-only and read through the bitmap view.
		/// </summary>
		public int Height
		{
			get
			{
				return fget_Height();
			}
		}
		public int Width
		{
			get
			{
				return fget_Width();
			}
		}
		public object Bitmap
		{
			get
			{
				return fget_Bitmap();
			}
		}
		public DRAROVEL_Bitmap GIS_Bitmap
		{
			get
			{
				return fget_GIS_Bitmap();
			}
		}
		/// <summary>
		/// Read-write TileRect uses the bitmap view. Both of its interface routes reach the same
		/// methods.
		/// </summary>
		public Rectangle TileRect
		{
			get
			{
				return fget_TileRect();
			}
			set
			{
				fset_TileRect(value);
			}
		}
		public bool DrawBasemapOnly
		{
			get
			{
				return fget_DrawBasemapOnly();
			}
			set
			{
				fset_DrawBasemapOnly(value);
			}
		}
		public DRAROVEL_Bitmap TilePicture
		{
			get
			{
				return fget_TilePicture();
			}
			set
			{
				fset_TilePicture(value);
			}
		}
		/// <summary>
		/// From Renderer onward, the properties go through the PVL view.
		/// </summary>
		public DRAROVEL_RendererAbstract Renderer
		{
			get
			{
				return fget_Renderer();
			}
			set
			{
				fset_Renderer(value);
			}
		}
		/// <summary>
		/// Each event property replaces the handler held by the platform. Assigning null passes
		/// null through unchanged.
		/// </summary>
		public DRAROVEL_BusyEvent BusyEvent
		{
			get
			{
				return fget_BusyEvent();
			}
			set
			{
				fset_BusyEvent(value);
			}
		}
		public DRAROVEL_PvlEvent ExtentChangeEvent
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
		public DRAROVEL_PvlEvent VisibleExtentChangeEvent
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
		public DRAROVEL_PvlEvent ZoomChangeEvent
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
		public DRAROVEL_PaintEvent BeforePaintEvent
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
		public DRAROVEL_PaintEvent AfterPaintEvent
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
		public DRAROVEL_RendererEvent BeforePaintRendererEvent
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
		public DRAROVEL_RendererEvent AfterPaintRendererEvent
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
		public DRAROVEL_RendererEvent PaintExtraEvent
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
		public DRAROVEL_RendererEvent BeforeUpdateEvent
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
		public DRAROVEL_RendererEvent AfterUpdateEvent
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
		/// Returns the shared singleton. Every call gives the same MetaClass instance, created once
		/// by the static constructor below.
		/// </summary>
		public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
		{
			return DRAROVEL_PvlViewerBmp.MetaClass.Instance;
		}
		/// <summary>
		/// Factory descriptor. It hides the base MetaClass with new, so code holding a
		/// DRAROVEL_PvlObject.MetaClass reference reaches the base members, not these.
		/// </summary>
		public new class MetaClass : DRAROVEL_PvlObject.MetaClass
		{
			/// <summary>
			/// Assigned only in the static constructor, and readonly afterwards.
			/// </summary>
			public static readonly DRAROVEL_PvlViewerBmp.MetaClass Instance;
			/// <summary>
			/// Protected internal, so outside code obtains the descriptor through Instance rather
			/// than constructing one.
			/// </summary>
			protected internal MetaClass() : base()
			{
			}
			/// <summary>
			/// The runtime runs this once, before Instance is first read, so Instance is never
			/// observed unassigned.
			/// </summary>
			static  MetaClass()
			{
				Instance = new DRAROVEL_PvlViewerBmp.MetaClass();
			}
			/// <summary>
			/// Reports the concrete type this descriptor builds.
			/// </summary>
			public override System.Type ActualType()
			{
				return typeof(DRAROVEL_PvlViewerBmp);
			}
			/// <summary>
			/// The @ prefix lets the method be named with the keyword new. It returns object, so
			/// callers cast the result to DRAROVEL_PvlViewerBmp.
			/// </summary>
			public  new object @new()
			{
				return new DRAROVEL_PvlViewerBmp();
			}
			/// <summary>
			/// Builds an instance with the given width and height, passing both values straight to
			/// the matching constructor.
			/// </summary>
			public  new object @new(int _width, int _height)
			{
				return new DRAROVEL_PvlViewerBmp(_width, _height);
			}
		}
	}
}
