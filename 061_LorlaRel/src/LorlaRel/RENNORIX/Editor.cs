namespace LorlaRel.RENNORIX {
	using System;
	using System.Windows.Forms;
	using System.Drawing;

	using System.IO;

	using LorlaRel.RTL;

	/// <summary> Interface for geometric editing.</summary>
	/// <remarks> Used in DRAROVEL_Viewer.Editor.</remarks>
	public interface IGIS_Editor {
		/// <summary> Getter for property BlockSnapping.</summary>
		bool fget_BlockSnapping();
		/// <summary> Setter for property BlockSnapping.</summary>
		void fset_BlockSnapping(
				bool _value
		);
		
		/// <summary> Getter for property CurrentShape.</summary>
		DRAROVEL_ShapeAbstract fget_CurrentShape();

		/// <summary> Getter for property EditingLinesStyle.</summary>
		DRAROVEL_EditorStyle fget_EditingLinesStyle();

		/// <summary> Setter for property EditingLinesStyle.</summary>
		void fset_EditingLinesStyle(
				DRAROVEL_EditorStyle _value
		);

		/// <summary> Getter for property EditingPointsStyle.</summary>
		DRAROVEL_EditorEditingPointsStyle fget_EditingPointsStyle();

		/// <summary> Setter for property EditingPointsStyle.</summary>
		void fset_EditingPointsStyle(
				DRAROVEL_EditorEditingPointsStyle _value
		);
		
		/// <summary> Getter for property EdgeLengthsStyle.</summary>
		DRAROVEL_EditorEdgeLengthsStyle fget_EdgeLengthsStyle();

		/// <summary> Setter for property EdgeLengthsStyle.</summary>
		void fset_EdgeLengthsStyle(
				DRAROVEL_EditorEdgeLengthsStyle _value
		);

		/// <summary> Getter for property EditorMode.</summary>
		DRAROVEL_EditorModeEx fget_EditorMode();

		/// <summary> Setter for property EditorMode.</summary>
		void fset_EditorMode(
				DRAROVEL_EditorModeEx _value
		);

		/// <summary> Getter for property MustRedraw.</summary>
		bool fget_MustRedraw();
		/// <summary> Setter for property MustRedraw.</summary>
		void fset_MustRedraw(
				bool _value
		);

		/// <summary> Getter for property InEdit.</summary>
		bool fget_InEdit();

		/// <summary> Getter for property Layer.</summary>
		DRAROVEL_LayerAbstract fget_Layer();

		/// <summary> Getter for property MinMove.</summary>
		int fget_MinMove();

		/// <summary> Setter for property MinMove.</summary>
		void fset_MinMove(
				int _value
		);

		/// <summary> Getter for property Mode.</summary>
		DRAROVEL_EditorMode fget_Mode();

		/// <summary> Setter for property Mode.</summary>
		void fset_Mode(
				DRAROVEL_EditorMode _value
		);

		/// <summary> Getter for property Part.</summary>
		int fget_Part();

		/// <summary> Getter for property Point.</summary>
		DRAROVEL_Point3D fget_Point(
				int _pos
		);

		/// <summary> Setter for property Point.</summary>
		void fset_Point(
				int _pos,
				DRAROVEL_Point3D _value
		);

		/// <summary> Getter for property PointCount.</summary>
		int fget_PointCount();
	
		/// <summary> Getter for property PointPos.</summary>
		int fget_PointPos();

		/// <summary> Setter for property PointPos.</summary>
		void fset_PointPos(
				int _value
		) ;

		/// <summary> Getter for property PointerMode.</summary>
		DRAROVEL_PointerMode fget_PointerMode();

		/// <summary> Setter for property PointerMode.</summary>
		void fset_PointerMode(
				DRAROVEL_PointerMode _value
		);

		/// <summary> Getter for property RedoState.</summary>
		bool fget_RedoState();

		/// <summary> Getter for property SelectTolerance.</summary>
		int fget_SelectTolerance();

		/// <summary> Setter for property SelectTolerance.</summary>
		void fset_SelectTolerance(
				int _value
		);

		/// <summary> Getter for property SelectTolerancePen.</summary>
		int fget_SelectTolerancePen();

		/// <summary> Setter for property SelectTolerancePen.</summary>
		void fset_SelectTolerancePen(
				int _value
		);

		/// <summary> Getter for property SelectToleranceTouch.</summary>
		int fget_SelectToleranceTouch();

		/// <summary> Setter for property SelectToleranceTouch.</summary>
		void fset_SelectToleranceTouch(
				int _value
		);

		/// <summary> Getter for property ShowDraggingTrack.</summary>
		bool fget_ShowDraggingTrack();

		/// <summary> Setter for property ShowDraggingTrack.</summary>
		void fset_ShowDraggingTrack(
				bool _value
		);

		/// <summary> Getter for property ShowPoints3D.</summary>
		bool fget_ShowPoints3D();

		/// <summary> Setter for property ShowPoints3D.</summary>
		void fset_ShowPoints3D(
				bool _value
		);

		/// <summary> Getter for property ShowPointsNumbers.</summary>
		bool fget_ShowPointsNumbers();

		/// <summary> Setter for property ShowPointsNumbers.</summary>
		void fset_ShowPointsNumbers(
				bool _value
		);


		/// <summary> Getter for property ShowTracking.</summary>
		bool fget_ShowTracking();

		/// <summary> Setter for property ShowTracking.</summary>
		void fset_ShowTracking(
				bool _value
		);

		/// <summary> Getter for property ShowEdgesLengths.</summary>
		bool fget_ShowEdgesLengths();

		/// <summary> Setter for property ShowEdgesLengths.</summary>
		void fset_ShowEdgesLengths(
				bool _value
		);

		/// <summary> Getter for property SnapLayer.</summary>
		DRAROVEL_LayerAbstract fget_SnapLayer();

		/// <summary> Setter for property SnapLayer.</summary>
		void fset_SnapLayer(
				DRAROVEL_LayerAbstract _value
		);

		/// <summary> Getter for property SnapMargin.</summary>
		int fget_SnapMargin();

		/// <summary> Setter for property SnapMargin.</summary>
		void fset_SnapMargin(
				int _value
		);

		/// <summary> Getter for property SnapType.</summary>
		DRAROVEL_EditorSnapType fget_SnapType();

		/// <summary> Setter for property SnapType.</summary>
		void fset_SnapType(
				DRAROVEL_EditorSnapType _value
		);

		/// <summary> Getter for property SnapToIntersection.</summary>
		bool fget_SnapToIntersection();

		/// <summary> Setter for property SnapToIntersection.</summary>
		void fset_SnapToIntersection(
				bool _value
		);

		/// <summary> Getter for property SnapGridSpacing.</summary>
		double fget_SnapGridSpacing();

		/// <summary> Setter for property SnapGridSpacing.</summary>
		void fset_SnapGridSpacing(
				double _value
		);

		/// <summary> Getter for property Uid.</summary>
		Int64 fget_Uid();

		/// <summary>
		///   Getter for property UndoState.
		/// </summary>
		bool fget_UndoState();

		/// <summary> Getter for property Viewer.</summary>
		Object fget_Viewer();

		/// <summary> Getter for property ViewerEnabled.</summary>
		bool fget_ViewerEnabled();

		/// <summary> Setter for property ViewerEnabled.</summary>
		void fset_ViewerEnabled(
				bool _value
		);
		
		/// <summary> Add a point to the currently manipulated object.
		///   Currently editing operation must be Mode.Edit
		///   or Mode.Digitize.</summary>
		/// <param name="_ptg">5th dimension can be NaN to disable it.</param>
		void AddPoint(
				DRAROVEL_Point3D _ptg
		);

		/// <summary> Add a point to the currently manipulated object and keep 3D.
		///   Currently editing operation must be Mode.Edit
		///   or Mode.Digitize. Proper coordinate
		///   system must be assigned earlier.</summary>
		/// <param name="_ptg">
		///   point to add
		/// </param>
		/// <remarks>
		///   5th dimension can be NaN to disable it.
		/// </remarks>
		void AddPointEx(
			DRAROVEL_Point3D _ptg
		);

		/// <summary> Change the winding of a current working part
		///   (digitize/edit).
		///   Currently editing operation must be Mode.Edit
		///   or Mode.Digitize.</summary>
		void ChangeWinding( ) ;

		/// <summary> Create a new part of a current working shape
		///   (digitize/edit).
		///   Working shape has to be line, polygon, multipatch;
		///   currently editing operation must be Mode.Edit
		///   or Mode.Digitize.</summary>
		/// <param name="_ptg">5th dimension can be NaN to disable it.</param>
		void CreatePart(
				DRAROVEL_Point3D _ptg
		);

		/// <summary> Separately edit shape using clone or shptr cache.</summary>
		/// <param name="_layer">Layer.</param>
		/// <param name="_ptg">Starting point.</param>
		/// <param name="_type">Shape type.</param>
		void CreateShape(
				DRAROVEL_LayerAbstract _layer,
				DRAROVEL_Point _ptg,
				DRAROVEL_ShapeType _type
		);

		/// <summary> Separately edit shape using clone or shptr cache.</summary>
		/// <param name="_layer">Layer.</param>
		/// <param name="_ptg">Starting point.</param>
		/// <param name="_type">Shape type.</param>
		void CreateShape(
				DRAROVEL_LayerAbstract _layer,
				DRAROVEL_Point3D _ptg,
				DRAROVEL_ShapeType _type
		);


		/// <summary> Separately edit shape using clone or shptr cache.</summary>
		/// <param name="_layer">Layer.</param>
		/// <param name="_ptg">Starting point.</param>
		/// <param name="_type">Shape type.</param>
		/// <param name="_dim">Shape dimension type.</param>
		void CreateShape(
				DRAROVEL_LayerAbstract _layer,
				DRAROVEL_Point3D _ptg,
				DRAROVEL_ShapeType _type,
				DRAROVEL_DimensionType _dim
		);

		/// <summary> Delete a current working part (digitize/edit). Nothing is
		///   deleted if current mode is
		///   digitizing. Working shape has to be line
		///   or polygon; current mode must be Mode.Edit.</summary>
		void DeletePart( ) ;


		/// <summary> Delete a point.
		///   Currently editing operation must be Mode.Edit
		///   or Mode.Digitize.</summary>
		/// <param name="_pos">Position of a new point.</param>
		[Obsolete]
		void DeletePoint(
				int _pos
		);

		/// <summary> Delete a point.
		///   Currently editing operation must be Mode.Edit
		///   or Mode.Digitize.</summary>
		/// <param name="_pos">Position of a new point.</param>
		void DeletePointEx(
				int _pos
		);


		/// <summary> Delete a current shape (digitize/edit). Current mode
		///   must be Mode.Edit and the shape has to be part
		///   of a disk based layer and must be
		///   of a matching type:
		///   Point/MultiPoint may be inserted only to Point/MultiPoint
		///   layer;
		///   Arc may be inserted only to Arc layer;
		///   Area may be inserted only to Area layer;</summary>
		void DeleteShape( ) ;


		/// <summary> Edit shape using editor.</summary>
		/// <param name="_shp">Shape to edit.</param>
		/// <param name="_part">Shape starting part (ignored for MultiPatch).</param>
		void EditShape(
				DRAROVEL_ShapeAbstract _shp,
				int _part
		);


		/// <summary> Finish an editing operation. No subsequent call is needed.
		///   Must be called before changing the mode, to update
		///   the modifications and commit.</summary>
		/// <remarks>
		///   EndEdit() must be called before changing the mode,
		///   to update the modifications and commit.
		/// </remarks>
		void EndEdit( ) ;


		/// <summary> Insert a new point into the currently manipulated object.
		///   Currently editing operation must be Mode.Edit
		///   or Mode.Digitize.</summary>
		/// <param name="_pos">Position of a new point.</param>
		/// <param name="_ptg">The new point. 5th dimension can be NaN to disable it.</param>
		void InsertPoint(
				int _pos,
				DRAROVEL_Point3D _ptg
		);

		/// <summary>
		///   Insert a new point into the currently manipulated object and keep 3D.
		///   Currently editing operation must be Mode.Edit
		///   or Mode.Digitize. Proper coordinate system must be assigned earlier.
		/// </summary>
		/// <param name="_pos">
		///   Position of a new point.
		/// </param>
		/// <param name="_ptg">
		///   The new point. 5th dimension can be NaN to disable it.
		/// </param>
		void InsertPointEx(
			int _pos,
			DRAROVEL_Point3D _ptg
		);

		/// <summary>
		///   Used for 'one-click' building process.
		/// </summary>
		/// <param name="_pt">
		///   cursor position
		/// </param>
		/// <param name="_nearest">
		///   set to closest element
		/// </param>
		void MouseBegin(
			Point   _pt,
			bool    _nearest
		);

		/// <summary>
		///   Called in 'one-click' building process.
		/// </summary>
		/// <param name="_pt">
		///   cursor position
		/// </param>
		void MouseMove(
			Point   _pt
		);
		/// <summary>
		/// Ends the one-click building sequence: MouseBegin starts it, MouseMove follows the cursor
		/// and MouseEnd closes it. All three take System.Drawing.Point cursor positions rather than
		/// map coordinates.
		/// </summary>
		void MouseEnd(
			Point   _pt
		);


		/// <summary> Move a point of a manipulated shape.
		///   Currently editing operation must be Mode.Edit
		///   or Mode.Digitize.</summary>
		/// <param name="_pos">Position of a point to move.</param>
		/// <param name="_ptg">New point coordinates. 5th dimension can be NaN to disable it.</param>
		[Obsolete]
		void MovePoint(
				int _pos,
				DRAROVEL_Point3D _ptg
		);

		/// <summary> Move a point of a manipulated shape.
		///   Currently editing operation must be Mode.Edit
		///   or Mode.Digitize.</summary>
		/// <param name="_pos">Position of a point to move.</param>
		/// <param name="_ptg">New point coordinates. 5th dimension can be NaN to disable it.</param>
		void MovePointEx(
				int _pos,
				DRAROVEL_Point3D _ptg
		);

		/// <summary> Redo a previously undone operation.</summary>
		void Redo( ) ;

		/// <summary> Update shape after changes like new parts, new points.</summary>
		void RefreshShape( ) ;

		/// <summary> Revert shape to be unaffected by any changes.</summary>
		void RevertShape( ) ;

		/// <summary> Undo an editing operation.</summary>
		void Undo( ) ;

		/// <summary> Clear snap layers list.</summary>
		void ClearSnapLayers( );

		/// <summary> Add a layer to the snap layers list.
		///   Do nothing if the layer is already defined as a snap layer.</summary>
		/// <param name="_layer">Layer to be added.</param>
		/// <returns>
		///  New count of snap layers.
		/// </returns>
		int AddSnapLayer(
				DRAROVEL_LayerAbstract _layer
		);

		/// <summary> Remove a layer from the snap layers list. Do nothing if the layer is not defined as a snap layer.</summary>
		/// <param name="_layer">Layer to be removed.</param>
		void RemoveSnapLayer(
				DRAROVEL_LayerAbstract _layer
		);

		/// <summary> Find a layer from the snap layers list.</summary>
		/// <param name="_layer">Layer to be found.</param>
		bool FindSnapLayer(
				DRAROVEL_LayerAbstract _layer
		);

		/// <summary>
		///   Find a nearest snap point on all snaplayers from the snap
		///   layers list.
		/// </summary>
		/// <param name="_pt">
		///   where to search; point is container coordinate system
		/// </param>
		/// <param name="_ptg">
		///   point in map coordinate system if found
		/// </param>
		/// <param name="_snapType">
		///   snap type
		/// </param>
		/// <returns>
		///   True if found.
		/// </returns>
		bool FindSnapPoint(
			Point                    _pt,
			ref DRAROVEL_Point           _ptg,
			ref DRAROVEL_EditorSnapResultType _snapType
		);

		/// <summary> Is redo operation possible? It is updated each time 
		///   when any editing fragment becomes is closed.</summary>
		/// <remarks>
		///   CanRedo returns true if the redo operation is available, during
		///   editing session executed as result of EndEdit() call.
		///   This checks does not take into account that undo buffer might
		///   be full (undo operations moved to the disk due to the buffering).
		/// </remarks>
		bool CanRedo {
			// fget_RedoState is a separate member of this interface, so an implementation must
			// keep the two in agreement. The value is refreshed only when an editing fragment
			// closes, so read it after EndEdit. It does not account for undo data that buffering
			// has moved to disk.
			get;
		}

		/// <summary> Is undo operation possible? It is updated each time 
		///   when any editing fragment becomes is closed.</summary>
		/// <remarks>
		///   CanUndo returns true if the undo operation is available, during
		///   editing session executed as result of EndEdit() call.
		///   This checks does not take into account that undo buffer might
		///   be full (undo operations moved to the disk due to the buffering).
		/// </remarks>
		bool CanUndo {
			// Same rules as CanRedo, with fget_UndoState as the matching method.
			get;
		}

		/// <summary>
		///   Current editing shape.
		/// </summary>
		DRAROVEL_ShapeAbstract CurrentShape {
			// Read-only in this interface. EditShape and CreateShape are the members here that
			// take a shape or start a new one.
			get;
		}
		/// <summary>
		///    Getter/setter for property MustRedraw.
		/// </summary>
		bool MustRedraw {
			// The property and fget_MustRedraw/fset_MustRedraw are distinct interface members. An
			// implementation routes all of them to one flag, or callers using different forms see
			// different values.
			get ;
			set ;
		}

		/// <summary>
		///   Is editing in progress.
		/// </summary>
		bool InEdit {
			// Read-only. EndEdit finishes an editing operation and must precede any change of
			// Mode.
			get;
		}

		/// <summary>
		///   Current editing layer.
		/// </summary>
		DRAROVEL_LayerAbstract Layer {
			get;
		}

		/// <summary>
		///   Getter/setter for property Mode.
		/// </summary>
		DRAROVEL_EditorMode Mode {
			// Call EndEdit before assigning a new Mode so that pending modifications are
			// committed. AddPoint, InsertPoint, MovePointEx, DeletePointEx, CreatePart and
			// ChangeWinding require Mode.Edit or Mode.Digitize; DeletePart and DeleteShape require
			// Mode.Edit.
			get ;
			set ;
		}

		/// <summary>
		///   Getter for property Part.
		/// </summary>
		int Part {
			// Read-only. The starting part is chosen through the _part argument of EditShape,
			// which is ignored for MultiPatch shapes.
			get;
		}

		/// <summary> Points of the current shape.</summary>
		[System.Runtime.CompilerServices.IndexerName("Point")]
		DRAROVEL_Point3D this[
				int _pos
		] {
			// IndexerName("Point") publishes this indexer under the name Point instead of Item. It
			// takes the same position as fget_Point and fset_Point, and its values are 3D points
			// whose 5th dimension may be NaN to disable it.
			get;
			set;
		}

		/// <summary>
		///   Count of points.
		/// </summary>
		int PointCount {
			get;
		}

		/// <summary> Current point position.</summary>
		int PointPos {
			// Settable position. DeletePoint and MovePoint carry [Obsolete], so new code uses
			// DeletePointEx and MovePointEx, which take an explicit position.
			get ;
			set ;
		}

		/// <summary> Mouse mode for editing.</summary>
		DRAROVEL_PointerMode PointerMode {
			get ;
			set ;
		}

		/// <summary>
		///   Current editing snap layer.
		/// </summary>
		DRAROVEL_LayerAbstract SnapLayer {
			// A single layer held by this property, beside the list managed by AddSnapLayer,
			// RemoveSnapLayer and ClearSnapLayers; FindSnapPoint searches that list. AddSnapLayer
			// ignores a layer already in the list and returns the new count, so adding the same
			// layer twice leaves the count unchanged.
			get ;
			set ;
		}

		/// <summary>
		///   Uid of the current shape.
		/// </summary>
		Int64 Uid {
			get;
		}

		/// <summary>
		///   Viewer object. If there is no viewer return null.
		/// </summary>
		Object Viewer {
			// Typed as Object and null when there is no viewer, so callers cast it and check for
			// null before use.
			get;
		}

		/// <summary>
		///   Prevent editor to use any snapping side effects.
		///   Used internally to properly handle SHX and PINT layer using snap
		///   to the appropriate line layer.
		/// </summary>
		bool BlockSnapping {
			// While set, the editor uses no snapping side effects, even with SnapMargin, SnapType
			// or snap layers configured.
			get ;
			set ;
		}

		/// <summary> Setting for editing lines style.</summary>
		DRAROVEL_EditorStyle EditingLinesStyle {
			get ;
			set ;
		}

		/// <summary> Setting for editing points style.</summary>
		DRAROVEL_EditorEditingPointsStyle EditingPointsStyle {
			get ;
			set ;
		}

		/// <summary> Setting for edge lengths style.</summary>
		DRAROVEL_EditorEdgeLengthsStyle EditingEdgeLengthsStyle {
			get ;
			set ;
		}

		/// <summary> Enhanced editing mode.</summary>
		DRAROVEL_EditorModeEx EditorMode {
			get ;
			set ;
		}

		/// <summary> Minimum distance in pixels to track the cursor movement.</summary>
		int MinMove {
			// Measured in pixels; cursor movement shorter than this distance is not tracked.
			get ;
			set ;
		}
		
		/// <summary> Distance in pixels to select an element (point, line or snap point).
		///   When value is 0 than default value is used.</summary>
		int SelectTolerance {
			// 0 selects the built-in default. Separate tolerances exist for mouse, pen and touch
			// input, and each follows the same 0 rule.
			get ;
			set ;
		}

		/// <summary> Distance in pixels to select an element (point, line or snap point)
		///   measured with pen. When value is 0 than default value is used.</summary>
		int SelectTolerancePen {
			get ;
			set ;
		}

		/// <summary> Distance in pixels to select an element (point, line or snap point)
		///   measured with finger on touch panels. When value is 0 than
		///   default value is used.</summary>
		int SelectToleranceTouch {
			get ;
			set ;
		}

		/// <summary> Editor will show working shape outline dragging.
		///   May be used to disable dragging for rendering performance purposes.</summary>
		/// <remarks> The default is true.</remarks>
		bool ShowDraggingTrack {
			// Defaults to true; turning it off stops drawing the working shape outline while
			// dragging.
			get ;
			set ;
		}

		/// <summary>
		///   Get/set if 3D points should be visible.
		/// </summary>
		/// <remarks>
		///   Should be enabled to show 3D points.
		/// </remarks>
		bool ShowPoints3D {
			get ;
			set ;
		}

		/// <summary> Editor will show the point numbers.
		///   By default enabled.</summary>
		/// <remarks>
		///   May be used to disable it for rendering performance purposes.
		/// </remarks>
		bool ShowPointsNumbers {
			get ;
			set ;
		}

		/// <summary> Editor will show a cursor tracking while editing.</summary>
		/// <remarks>
		///   Performance reason; to disabling it may help with working with
		///   large elements; the default is true.
		/// </remarks>
		bool ShowTracking {
			// Defaults to true; turning it off can help when editing large elements.
			get ;
			set ;
		}

		/// <summary> Show live length of the edge at each editing point.
		///   By default enabled.</summary>
		bool ShowEdgesLengths {
			get ;
			set ;
		}

		/// <summary> Enable snapping.</summary>
		/// <remarks>
		///   Must begin with some non zero number to enable snapping.
		///   Value 0 disable snapping.
		/// </remarks>
		int SnapMargin {
			// 0 disables snapping and any non-zero value enables it. With SnapToIntersection set,
			// intersections of snap layer objects are snapped without regard to this margin.
			get ;
			set ;
		}

		/// <summary>
		///   Snapping type.
		/// </summary>
		DRAROVEL_EditorSnapType SnapType {
			get ;
			set ;
		}

		/// <summary>
		///   When set to True intersection of the snap layer objects will
		///   ignore SnapMargin.
		/// </summary>
		bool SnapToIntersection {
			get ;
			set ;
		}

		/// <summary>
		///   Distance between snap grid points.
		///   If value is 0.0 than there is no snap grid.
		/// </summary>
		double SnapGridSpacing {
			// Exactly 0.0 means no snap grid, so disable the grid by assigning 0.0 rather than a
			// near-zero computed value.
			get ;
			set ;
		}

		/// <summary>
		///   Getter/setter for property ViewerEnabled.
		/// </summary>
		bool ViewerEnabled {
			get ;
			set ;
		}
	}

	/// <summary>
	///   Interface to handle external controls in Viewer's legend.
	/// </summary>
	public interface IGIS_LegendParent {
		/// <summary>
		///   Getter for parent width.
		/// </summary>
		/// <returns>
		///   control width
		/// </returns>
		int ControlWidth();

		/// <summary>
		///   Getter for parent height.
		/// </summary>
		/// <returns>
		///   control height
		/// </returns>
		int ControlHeight();

		/// <summary>
		///   Getter for parent client space width.
		/// </summary>
		/// <returns>
		///   client space width
		/// </returns>
		int ControlClientWidth();

		/// <summary>
		///   Getter for parent client space height.
		/// </summary>
		/// <returns>
		///   client space height
		/// </returns>
		int ControlClientHeight();

		/// <summary>
		///   Return vertical scroll bar position.
		/// </summary>
		/// <returns>
		///   position; zero if scrolling is not supported
		/// </returns>
		int ControlGetVScrollPosition();

		/// <summary>
		///   Set position of vertical scroll bar.
		/// </summary>
		/// <param name="_position">
		///   value
		/// </param>
		void ControlSetVScrollPosition(
			int _position
		);

		/// <summary>
		///   Return horizontal scroll bar position.
		/// </summary>
		/// <returns>
		///   position; zero if scrolling is not supported
		/// </returns>
		int ControlGetHScrollPosition();

		/// <summary>
		///   Set position of horizontal scroll bar.
		/// </summary>
		/// <param name="_position">
		///   value
		/// </param>
		void ControlSetHScrollPosition(
			int _position
		);

		/// <summary>
		///   Set range and position of the vertical scroller.
		/// </summary>
		/// <param name="_minPosition">
		///   minimum scroller position
		/// </param>
		/// <param name="_maxPosition">
		///   maximum scroller position
		/// </param>
		/// <param name="_position">
		///   actual position
		/// </param>
		void ControlSetVScroll(
			int _minPosition,
			int _maxPosition,
			int _position
		);

		/// <summary>
		///   Set range and position of the horizontal scroller.
		/// </summary>
		/// <param name="_minPosition">
		///   minimum scroller position
		/// </param>
		/// <param name="_maxPosition">
		///   maximum scroller position
		/// </param>
		/// <param name="_position">
		///   actual position
		/// </param>
		void ControlSetHScroll(
			int _minPosition,
			int _maxPosition,
			int _position
		);

		/// <summary>
		///   Ensure that parent will be properly repainted.
		/// </summary>
		void ControlRepaint();

		/// <summary>
		///   Check if parent is in design mode.
		/// </summary>
		/// <returns>
		///   True if control is in design mode
		/// </returns>
		bool ControlIsDesignMode();

		/// <summary>
		///   Check if parent using right to left layout.
		/// </summary>
		/// <returns>
		///   True if control is using right to left layout
		/// </returns>
		bool ControlRightToLeft();

		/// <summary>
		///   Plan delayed update control by DRAROVEL_ViewerWnd
		///   that is Legend parent.
		/// </summary>
		void ControlSubscribedUpdate();

		/// <summary>
		///   Synchronized update control by DRAROVEL_ViewerWnd
		///   that is Legend parent.
		/// </summary>
		void ControlUpdate();

		/// <summary>
		///   Synchronized update control by DRAROVEL_ViewerWnd
		///   that is Legend parent.
		/// </summary>
		/// <param name="_updvwr">
		///   true if update viewer as well
		/// </param>
		void ControlFullUpdate(
			bool _updvwr
		);

		/// <summary>
		///   Forced node draw. Called from parent in the event of WM_PAINT.
		/// </summary>
		/// <param name="_node">
		///   node to be drawn (TODoublyLinkedListObject)
		/// </param>
		void ControlDrawNode(
			Object _node
		);

		/// <summary>
		///   Draw a drag bar in a control.
		/// </summary>
		/// <param name="_node">
		///   current drag item
		/// </param>
		/// <param name="_top">
		///   mouse position
		/// </param>
		void ControlDragDrawBar(
				Object _node,
				int _top
		);

		/// <summary>
		///   When dragging is active, called by control to allow it to prepare
		///   a drag item to be drawn. Called when dragging starts.
		///   Control should draw his item into special context.
		/// </summary>
		/// <param name="_node">
		///   current drag item
		/// </param>
		void ControlDragPrepareNode(
				Object _node
		);

		/// <summary>
		///   When dragging is active, called by control to allow it to draw
		///   a drag item. Control should draw his item in the previously
		///   prepared context.
		/// </summary>
		/// <param name="_left">
		///   mouse x position
		/// </param>
		/// <param name="_top">
		///   mouse y position
		/// </param>
		/// <param name="_transparency">
		///   ignored for WinForm
		/// </param>
		void ControlDragDrawNode(
				int _left,
				int _top,
				float _transparency
		);

		/// <summary>
		///   When dragging is after starts, called by control to allow it to
		///   free a drag item.
		/// </summary>
		void ControlDragFreeNode();

		/// <summary>
		///   Let the control to create preserve context.
		/// </summary>
		void ControlDragCreateTemporaryContext();

		/// <summary>
		///   Let the control to paint the preserve context.
		/// </summary>
		void ControlDragRenderTemporaryContext();

		/// <summary>
		///   Copy image from in-memory cache. Used while draging TOC.
		/// </summary>
		void ControlDrawFromCache();

		/// <summary>
		///   Get  control-dependent renderer instance (for WinForm only GIS_Renderer).
		/// </summary>
		/// <returns>
		///   control-dependent renderer instance
		/// </returns>
		Object ControlRenderer();

		/// <summary>
		///   Getter for current background color.
		/// </summary>
		/// <returns>
		///   color
		/// </returns>
		DRAROVEL_Color ControlStyleGetColor();

		/// <summary>
		///   Setter for current background color.
		/// </summary>
		/// <param name="_selected">
		///   True to set to hot color
		/// </param>
		void ControlStyleSetColor(
			 bool _selected
		);

		/// <summary>
		///   Draw a rectange according to the actual control settings.
		/// </summary>
		/// <param name="_rect">
		///   bounding rectangle
		/// </param>
		void ControlStyleDrawRectangle(
				Rectangle _rect
		);

		/// <summary>
		///   Draw a rectange according to the actual control settings.
		/// </summary>
		/// <param name="_left">
		///  left top corner
		/// </param>
		/// <param name="_top">
		///  left top corner
		/// </param>
		/// <param name="_width">
		///  width of rectangle
		/// </param>
		/// <param name="_height">
		///  height of rectangle
		/// </param>
		/// <param name="_brush">
		///  brush color
		/// </param>
		/// <param name="_pen">
		///  pen color
		/// </param>
		void ControlStyleDrawRectangle(
				int _left,
				int _top,
				int _width,
				int _height,
				DRAROVEL_Color _brush,
				DRAROVEL_Color _pen
		);

		/// <summary>
		///   Draw a checkbox according to the actual control settings.
		/// </summary>
		/// <param name="_checked">
		///   state
		/// </param>
		/// <param name="_rect">
		///   bounding rectangle
		/// </param>
		void ControlStyleDrawCheckBox(
				bool _checked,
				Rectangle _rect
		);

		/// <summary>
		///   Draw the expand/collapse marker.
		/// </summary>
		/// <param name="_expanded">
		///   Node state.
		/// </param>
		/// <param name="_rect">
		///   Bounding rectangle.
		/// </param>
		void ControlStyleDrawExpandCollapseMarker(
				bool _expanded,
				Rectangle _rect
		);

		/// <summary>
		///   Get text extent according to the actual control settings (font,
		///   size, ...). Do not wrap lines.
		/// </summary>
		/// <param name="_selected">
		///   state
		/// </param>
		/// <param name="_text">
		///   text
		/// </param>
		/// <returns>
		///   bounding rectangle
		/// </returns>
		Point ControlStyleGetTextExtent(
				bool _selected,
				String _text
		);

		/// <summary>
		///   Draw a text according to the actual control settings on image.
		///   Do not wrap lines.
		/// </summary>
		/// <param name="_selected">
		///   state
		/// </param>
		/// <param name="_text">
		///   text
		/// </param>
		/// <param name="_rect">
		///   bounding rectangle
		/// </param>
		void ControlStyleDrawText(
				bool _selected,
				String _text,
				Rectangle _rect
		);

		/// <summary>
		///   Create a temporary drawing context.
		/// </summary>
		/// <param name="_width">
		///   width of context to create
		/// </param>
		/// <param name="_height">
		///   height of context to create
		/// </param>
		void ControlStyleCreateTemporaryContext(
				int _width,
				int _height
		);

		/// <summary>
		///   Copy on-screen all temporary drawing context.
		/// </summary>
		/// <param name="_left">
		///   left top corner to paint
		/// </param>
		/// <param name="_top">
		///   left top corner to paint
		/// </param>
		void ControlStyleRenderTemporaryContext(
				int _left,
				int _top
		);

		/// <summary>
		///   Paint image on current context.
		/// </summary>
		/// <param name="_bitmap">
		///   image
		/// </param>
		/// <param name="_left">
		///   left top corner to paint
		/// </param>
		/// <param name="_top">
		///   left top corner to paint
		/// </param>
		/// <param name="_transparent">
		///   if true than transparent color defined in image is suppored,
		/// </param>
		void ControlStyleDrawImage(
			DRAROVEL_Bitmap _bitmap,
			int _left,
			int _top,
			Boolean _transparent
		);
	}

	/// <summary>
	///   Interface representing widget for manipulating with a viewer object.
	/// </summary>
	public interface IGIS_PrintableControl {
		/// <summary>
		///   Easy access to internal control name.
		/// </summary>
		String InternalName {
			// The property and fget_InternalName/fset_InternalName are separate members, so an
			// implementation must back them with the same value.
			get;
			set;
		}

		/// <summary>
		///   Getter for property InternalName.
		/// </summary>
		String fget_InternalName();

		/// <summary>
		///   Setter for property InternalName.
		/// </summary>
		void fset_InternalName(
			String _value
		);

		/// <summary>
		///   Print bitmap on current context.
		/// </summary>
		/// <param name="_bitmap">
		///   bitmap to print
		/// </param>
		void PrintBmp(
			DRAROVEL_Bitmap _bitmap
		);

		/// <summary>
		///   Prepare copy of myself. It is possible to call DRAROVEL_PrintableControl.Create(self),
		///   but there is a trick to deal with DRAROVEL_ViewerWnd as a control within control.
		///   For Win FMX/WPF there is no any problem to just call inherited. So just inherit:
		///   <para>
		///     result := inherited;
		///   </para>
		///   <para>
		///     ...do additional configuration not belonging to DRAROVEL_Viewer...
		///   </para>
		/// </summary>
		/// <returns>
		///   Cloned control with some values copied from originating control.
		/// </returns>
		IGIS_PrintableControl CreateCopy(
			);

		/// <summary>
		///   Free all resources owned buy temporary cloned control.
		/// </summary>
		/// <param name="_control">
		///   cloned control to be released
		/// </param>
		void FreeCopy(
			IGIS_PrintableControl _control
		);
	}

	/// <summary>
	///   Interface to handle external controls interacting with the viewer.
	/// </summary>
	public interface IGIS_Subscribe {
		/// <summary>
		///   Called if any event is raised.
		/// </summary>
		/// <param name="_sender">
		///   object from which event had been raised
		/// </param>
		/// <param name="_event">
		///   event id
		/// </param>
		/// <param name="_context">
		///   context information; the value depends on the raised event:
		///   EVENT                     CONTEXT
		///   GIS_FACEST_REFRESH
		///   GIS_FACEST_CHANGE       GIS_LayerAbstract or nil
		///   GIS_FACEST_BUSYPREPARE  stringr
		///   GIS_FACEST_BUSYRELEASE
		///   GIS_FACEST_BUSYSHAKE    [&lt;Position&gt;-&lt;End Position&gt;]
		///   GIS_FACEST_EDITOR_CLOSE
		///   GIS_FACEST_LAYER_MODIFIED  GIS_LayerAbstract
		///   GIS_FACEST_LAYER_REMOVED  unique UID (thread safe)
		///   GIS_FACEST_CS_MODIFIED
		///   GIS_FACEST_PAINTBEGIN
		///   GIS_FACEST_PAINTEND
		/// </param>
		void SubscribedEvent(
			Object _sender,
			int    _event,
			Object _context
		);
	}
}
