using System;
using System.Drawing;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Class that manage editing layers's geometries.
    /// </summary>
    public class DRAROVEL_EditorHelper
    {
        internal DRAROVEL_RendererAbstract FRenderer;     // rendering canvas
        internal IGIS_Viewer FViewer;                 // current viewer
        internal IGIS_Editor FEditor;                 // current editor
        internal DRAROVEL_Layer FLayer;                   // current layer
        internal DRAROVEL_EditorToolAbstract FDrawingTool; // currently selected drawing tool
        internal bool FSnapTracing;

        internal DRAROVEL_EditorSnapResultType FSnapType;
        internal DRAROVEL_Point FSnapPoint;
        internal DRAROVEL_Point FTracePoint;
        internal DRAROVEL_Point FPolarPoint;
        internal bool FDrawVertex;
        internal bool FDrawTraceEdge;
        internal bool FDrawPolarEdge;
        internal bool FHasSnapPoint;
        internal bool FPolarSnapTracing;
        internal double FPolarAngle;
        internal bool FCtrlPressed;
        internal bool FShiftPressed;
        internal bool FUpdatingEditor;

        internal DRAROVEL_EditorSnapPointEvent FOnSnapPoint; // snap point event

        internal TNotifyEvent FNotifyChanges;  // change notify event
        internal TGetStrProc FNotifyAction;    // action notify event

        /// <summary>
        /// Draws nothing unless snap tracing is on and the editor accepts viewer drawing. The
        /// vertex box, then the trace edge, then the polar edge are drawn in that order; a NaN X on
        /// any of them ends the whole pass, so the helpers after it are skipped too.
        /// </summary>
        internal void drawSnapHelpers()
        { // Draw snaping helper features
            if ( !FSnapTracing )
                return;

            if ( !FEditor.ViewerEnabled )
                return;

            DRAROVEL_RendererAbstract canvas = FRenderer;

            // Draw helper vertex
            if ( FDrawVertex )
            {
                if ( LorlaRel.RTL.__Global.IsNan( FSnapPoint.X ) )
                    return;

                // The snap marker is a hollow square, 2 px green outline, centred on the snap
                // point; FViewer.TwipsToPixels(60) gives its half-size, so it keeps a fixed screen
                // size at any zoom.
                canvas.CanvasPen.Width = 2;
                canvas.CanvasPen.Color = DRAROVEL_Color.Green;
                canvas.CanvasPen.Style = DRAROVEL_PenStyle.Solid;

                canvas.CanvasBrush.Style = DRAROVEL_BrushStyle.Clear;

                Point pt = FViewer.MapToScreen( FSnapPoint );

                int height = FViewer.TwipsToPixels( 60 );

                canvas.CanvasDrawRectangle( LorlaRel.RTL.__Global.Rect(
                                           pt.X - height,
                                           pt.Y - height,
                                           pt.X + height,
                                           pt.Y + height
                                        )
                                      );
            }

            // Draw helper tracing edge
            if ( FDrawTraceEdge )
            {
                if ( LorlaRel.RTL.__Global.IsNan( FTracePoint.X ) )
                    return;

                // The trace edge runs from the trace point to the last vertex of the edited shape,
                // so this needs PointCount > 0; DoMouseMove only sets FDrawTraceEdge in that case.
                drawHelperEdge( FTracePoint,  __Global.GisPoint2DFrom3D( FEditor[ FEditor.PointCount - 1 ] ), DRAROVEL_Color.Blue );
            }

            // Draw helper polar edge
            if ( FDrawPolarEdge )
            {
                if ( LorlaRel.RTL.__Global.IsNan( FPolarPoint.X ) )
                    return;

                drawHelperEdge( FPolarPoint, FSnapPoint, DRAROVEL_Color.Green );
            }
        }

        /// <summary>
        /// Walks directions around _p1 at the distance MfY gives for _p1 and _p2, starting at 2*PI
        /// and stepping down by FPolarAngle while the angle stays above zero. The first candidate
        /// closer to _p2 than the tolerance is written to _p and true is returned; otherwise _p is
        /// left untouched.
        /// </summary>
        internal bool findPolarSnap( DRAROVEL_Point _p1, DRAROVEL_Point _p2, ref DRAROVEL_Point _p )
        { // Get snap point for polar/ortho tracing in visible areana
            DRAROVEL_Point tmp_pt;
            double d, dst;
            double pixel_el;
            bool _result = false;

            // The tolerance is 300 twips (a fifth of an inch) turned into pixels and divided by
            // Zoom, giving a map distance that is the same on screen at every zoom.
            pixel_el = FViewer.TwipsToPixels( 300 ) / FViewer.Zoom;
            d = global::Internal.EditorGeometry.Distance( _p1, _p2 );
            double i;
            // With the default PolarAngle of PI/2 the candidates are 2*PI, 3*PI/2, PI and PI/2,
            // four directions 90 degrees apart. 2*PI stands in for angle 0, which the loop never
            // reaches.
            i = 2 * Math.PI;
            while ( i > 0 )
            {
                tmp_pt = global::Internal.EditorGeometry.PointAtAngle( _p1, i, d );

                dst = global::Internal.EditorGeometry.Distance( tmp_pt, _p2 );

                if ( dst < pixel_el )
                {
                    _p = tmp_pt; //  snapped point
                    _result = true;
                    break;
                }
                // PolarAngle must be positive for this loop to end.
                i -= FPolarAngle;
            }

            return _result;
        }

        /// <summary>
        /// Draws a 2 px square at _p1 in _color. The dashed line from _p2 through _p1 is added only
        /// when the last snap result was an edge.
        /// </summary>
        internal void drawHelperEdge( DRAROVEL_Point _p1, DRAROVEL_Point _p2, DRAROVEL_Color _color )
        {
            DRAROVEL_RendererAbstract canvas = FRenderer;

            canvas.CanvasPen.Width = 2;
            canvas.CanvasPen.Color = _color;
            canvas.CanvasPen.Style = DRAROVEL_PenStyle.Solid;

            canvas.CanvasBrush.Style = DRAROVEL_BrushStyle.Clear;

            if ( LorlaRel.RTL.__Global.IsNan( FPolarPoint.X ) )
                return;

            int height;

            height = FViewer.TwipsToPixels( 60 );
            Point pt = FViewer.MapToScreen( _p1 );
            canvas.CanvasDrawRectangle( LorlaRel.RTL.__Global.Rect(
                                        pt.X - height,
                                        pt.Y - height,
                                        pt.X + height,
                                        pt.Y + height
                                    )
                               );

            if ( FSnapType == DRAROVEL_EditorSnapResultType.Edge )
            {
                double d;
                canvas.CanvasPen.Width = 1;
                canvas.CanvasPen.Style = DRAROVEL_PenStyle.Dash;
                // The dashed line's length is the visible extent's width, or its height for a
                // vertical edge, so it reaches past the visible area from _p2.
                if ( _p2.X != _p1.X )
                    d = FViewer.VisibleExtent.XMax - FViewer.VisibleExtent.XMin;
                else
                    d = FViewer.VisibleExtent.YMax - FViewer.VisibleExtent.YMin;

                double ang = global::Internal.EditorGeometry.Angle( _p2, _p1, true );
                DRAROVEL_Point edge = global::Internal.EditorGeometry.PointAtAngle( _p2, ang, d );

                Point pte = FViewer.MapToScreen( edge );
                pt = FViewer.MapToScreen( _p2 );

                canvas.CanvasDrawLine( pt.X, pt.Y, pte.X, pte.Y );
            }
        }
        /// <summary>
        /// Gives subscribers of SnapPointEvent a chance to replace a point about to be placed. The
        /// search size is 225 twips converted to map units at the current zoom. With no subscriber
        /// the point comes back unchanged.
        /// </summary>
        internal DRAROVEL_Point3D snapPoint( DRAROVEL_Point3D _p )
        { // Snap newly added point
            double size = FViewer.TwipsToPixels( 225 ) / FViewer.Zoom;
            DRAROVEL_Point3D result = _p;
            double dist = 1.7e+308;
            if ( FOnSnapPoint != null )
            {
                DRAROVEL_EditorSnapPointEventArgs evt = new DRAROVEL_EditorSnapPointEventArgs( _p, size, result, dist );
                FOnSnapPoint( this, evt );
                result = evt.Proj;
            }
            else
            {
                result = _p;
            }
            return result;

        }

        /// <summary>
        /// Returns true only when a SnapPointEvent subscriber exists, and then _p holds the
        /// subscriber's Proj. With no subscriber _p is unchanged and false is returned.
        /// </summary>
        internal bool snapMouse(ref DRAROVEL_Point3D _p)
		{ // Snap newly mouse down
            double size = FViewer.TwipsToPixels( 225 ) / FViewer.Zoom;
            bool _result = false;
            double dist = 1.7e+308;
            if ( FOnSnapPoint != null )
            {
                DRAROVEL_EditorSnapPointEventArgs evt = new DRAROVEL_EditorSnapPointEventArgs( _p, size, _p, dist );
                FOnSnapPoint( this, evt );
                _p = evt.Proj;
                _result = true;
            }
            return _result;
        }
        //#endregion RENDER

        //#region CONTROL

        /// <summary>
        /// Sets the drawing tool and restores its last point.
        /// </summary>
        /// <param name="_tool">
        /// new drawing tool
        /// </param>
        protected internal void fset_DrawingTool( DRAROVEL_EditorToolAbstract _tool )
        {
            DRAROVEL_Point pt;
            bool restore;

            pt = new DRAROVEL_Point();
            // Assigning the current tool again is a no-op, so the tool is not freed and
            // re-initialised.
            if ( FDrawingTool == _tool )
                return;

            restore = false;
            if ( FDrawingTool != null )
            {
                pt = FDrawingTool.LastPoint;
                // 1.7e+308 in either coordinate of LastPoint marks it as unset, and then nothing
                // is restored from the old tool.
                if ( !__Global.GisIsSameValue( pt.X, 1.7e+308 ) &&
                     !__Global.GisIsSameValue( pt.Y, 1.7e+308 ) )
                    restore = true;
            }

            // With no usable last point from the old tool, the new tool continues from the
            // editor's current vertex. It is projected through the layer when one is set.
            if ( !restore && ( FEditor.PointCount > 0 ) )
            {
                if ( FLayer != null )
                    pt = __Global.GisPoint2DFrom3D( FLayer.Project3D( FEditor[ FEditor.PointPos ] ) );
                else
                    pt = __Global.GisPoint2DFrom3D( FEditor[ FEditor.PointPos ] );
                restore = true;
            }

            object old_tool = FDrawingTool;
            // The old tool is freed before the new one is stored, so no other code should keep a
            // reference to a replaced tool.
            LorlaRel.RTL.__Global.FreeObject( ref old_tool );
            FDrawingTool = _tool;

            if ( FDrawingTool != null )
            {
                FDrawingTool.Renderer = FRenderer;
                FDrawingTool.Parent = this;
                FDrawingTool.Editor = FEditor;
                FDrawingTool.Layer = FLayer;
                FDrawingTool.init();
                // Feeding the restored point as a mouse down makes the new tool start from that
                // point, as if the user had just placed it.
                if ( restore )
                    FDrawingTool.DoMouseDown( FViewer.MapToScreen( pt ) );
            }
        }

        /// <summary>
        /// Sets the renderer for the helper and its drawing tool.
        /// </summary>
        /// <param name="_renderer">
        /// new renderer
        /// </param>
        protected internal void fset_Renderer( DRAROVEL_RendererAbstract _renderer )
        {
            FRenderer = _renderer;
            if ( FDrawingTool != null )
                FDrawingTool.Renderer = FRenderer;
        }

        /// <summary>
        /// Sets the edited layer for the helper and its drawing tool.
        /// </summary>
        /// <param name="_layer">
        /// new layer
        /// </param>
        protected internal void fset_Layer( DRAROVEL_Layer _layer )
        {
            FLayer = _layer;
            if ( FDrawingTool != null )
                FDrawingTool.Layer = FLayer;
        }

        /// <summary>
        /// Currently selected drawing tool.
        /// </summary>
        public DRAROVEL_EditorToolAbstract DrawingTool
        {
            get
            {
                return FDrawingTool;
            }
            set
            {
                   fset_DrawingTool( value);
            }
        }

        /// <summary>
        /// Reference to a renderer used by editor. By default it is a
        /// renderer on current Viewer.
        /// </summary>
        public DRAROVEL_RendererAbstract Renderer
        {
            get
            {
                return FRenderer;
            }
            set
            {
                 fset_Renderer( value);
            }
        }

        /// <summary>
        /// Reference to a currently edited Layer.
        /// </summary>
        public DRAROVEL_Layer Layer
        {
            get
            {
                return FLayer;
            }
            set
            {
                 fset_Layer( value);
            }
        }

        // Reference to an assigned viewer control.
        /// <summary>
        ///   Get viewer control reference.
        /// </summary>
        public IGIS_Viewer Viewer
        {
            get
            {
                return FViewer;
            }
        }
        //#endregion CONTROL

        // Create an instance of an EditorHelper.

        // <param name="_viewer">
        // viewer for which helper is to be created
        // </param>
        public DRAROVEL_EditorHelper(IGIS_Viewer _viewer) {
            // The renderer and the editor are both taken from the viewer, so the viewer must
            // already have a parent control and an editor when this runs.
            FViewer = _viewer;
            FRenderer = (DRAROVEL_RendererAbstract)FViewer.ViewerParent.ControlRenderer();
            FEditor = FViewer.Editor;
            FDrawingTool = null;
            FSnapTracing = false;
            FDrawVertex = false;
            FDrawTraceEdge = false;
            FDrawPolarEdge = false;
            FSnapType = DRAROVEL_EditorSnapResultType.Vertex;
            FPolarSnapTracing = false;
            // The default polar step is 90 degrees, which gives orthogonal tracing.
            FPolarAngle = (Math.PI / 2);
            FCtrlPressed = false;
            FShiftPressed = false;
            FUpdatingEditor = false;
        }

        /// <summary>
        /// Called on mouse down over bitmap image.
        /// </summary>
        /// <param name="_pt">
        /// mouse point cursor position.
        /// </param>
        public void DoMouseDown( Point             _pt )
        {
            if ( FDrawingTool != null )
            {
                FDrawingTool.DoMouseDown(  _pt );
            }
        }

        /// <summary>
        ///   Called on mouse move over bitmap image.
        /// </summary>
        /// <param name="_pt">
        ///    mouse point cursor position.
        /// </param>
        public void DoMouseMove( Point             _pt )
        {
            DRAROVEL_Point lp;
            DRAROVEL_Point3D lp3d;
            DRAROVEL_Point p, ptr, res_p; // temp point

            lp=new DRAROVEL_Point();
            lp3d = FViewer.ScreenToMap3D( _pt );
            res_p=new DRAROVEL_Point();

            // The drawing tool sees the raw cursor position; snapping below only changes the
            // helper state that DoMouseUp and painting use afterwards.
            if ( FDrawingTool != null )
            {
                FDrawingTool.DoMouseMove(  _pt );
            }

            // <snaptracing>

            if ( FSnapTracing )
            {
                    // Snap sources are tried in priority order: the SnapPointEvent subscriber,
                    // then the editor's own snap search, then polar and trace guides. Only the
                    // last branch can set the edge flags.
                    if( snapMouse( ref lp3d ) )// Snap helper
                    {
                        FSnapType = DRAROVEL_EditorSnapResultType.Vertex;
                        FSnapPoint = __Global.GisPoint2DFrom3D( lp3d );
                        FDrawVertex = true;
                        FHasSnapPoint = true;
                    }

                    else if ( FEditor.FindSnapPoint( _pt, ref lp, ref FSnapType ) ) // Snap helper
                    {
                        // The result is treated as a vertex snap whatever kind the editor returned
                        // in FSnapType.
                        FSnapType = DRAROVEL_EditorSnapResultType.Vertex;
                        FSnapPoint = lp;
                        FDrawVertex = true;
                        FHasSnapPoint = true;
                    }
                    else    // Draw helper vertex
                    {
                        FDrawVertex = false;

                        p = FViewer.ScreenToMap(_pt  );
                        if ( ( FEditor.PointCount > 0 ) && ( FPolarSnapTracing ) )
                            ptr = __Global.GisPoint2DFrom3D( FEditor[ FEditor.PointCount - 1 ] );
                        else
                            ptr = new DRAROVEL_Point();

                        // Draw helper tracing edge
                        if ( ( FEditor.PointCount > 0 ) && FPolarSnapTracing && findPolarSnap( ptr, p, ref FTracePoint ) )
                        {
                            FDrawTraceEdge = true;
                            FSnapType = DRAROVEL_EditorSnapResultType.Edge;
                        }
                        else
                            FDrawTraceEdge = false;

                        // Draw helper polar edge
                        if ( FHasSnapPoint )
                        {
                            if ( FPolarSnapTracing && findPolarSnap( FSnapPoint, p, ref FPolarPoint ) )
                            {
                                FDrawPolarEdge = true;
                                FSnapType = DRAROVEL_EditorSnapResultType.Edge;
                            }
                            else
                                FDrawPolarEdge = false;
                        }

                        // Intersaction of polar and tracing line
                        if (    FDrawTraceEdge
                             && FDrawPolarEdge
                             && global::Internal.EditorGeometry.LineIntersection( FSnapPoint, FPolarPoint, __Global.GisPoint2DFrom3D( FEditor[ FEditor.PointCount - 1 ] ), FTracePoint, ref res_p )
                           )
                        {
                            FDrawTraceEdge = false;
                            FPolarPoint = res_p;
                        }
                    }
            }

            // </snaptracing>
        }

        /// <summary>
        /// Called on mouse up over bitmap image.
        /// </summary>
        /// <param name="_pt">
        /// mouse point cursor position.
        /// </param>
        public void DoMouseUp( Point _pt )
        {
            // <snaptracing>
            Point pt;
            if ( FSnapTracing )
            {
                // The release point is chosen as vertex snap first, then trace point, then polar
                // point, then the raw cursor. The result then also passes through snapPoint.
                if ( FDrawVertex ) // Draw helper vertex
                    pt = FViewer.MapToScreen( FSnapPoint );
                else if ( FDrawTraceEdge ) // Draw helper edge
                    pt = FViewer.MapToScreen( FTracePoint );
                else if ( FDrawPolarEdge )
                    pt = FViewer.MapToScreen( FPolarPoint );
                else
                    pt = _pt;
            }
            else
                pt = _pt;

            // </snaptracing>

            pt = FViewer.MapToScreen3D( snapPoint( FViewer.ScreenToMap3D( pt ) ) );

            if ( FDrawingTool != null )
            {
                FDrawingTool.DoMouseUp( pt );
            }
            // The helpers are cleared after every release, so each placement has to be snapped
            // again by fresh mouse moves.
            FDrawVertex = false;
            FDrawTraceEdge = false;
            FDrawPolarEdge = false;
            FHasSnapPoint = false;
        }


        /// <summary>
        /// Called on canvas paint over bitmap image.
        /// </summary>
        public void DoCanvasPaint()
        {
            if ( FDrawingTool != null )
            {
                FDrawingTool.DoCanvasPaint();
            }
            // <snaptracing>
            drawSnapHelpers();
        }

        /// <summary>
        /// Called on initializing editing per layer.
        /// </summary>
        public void DoStartEdit()
        {
            // Restarts the tool empty. When the shape already has vertices, the last one is
            // replayed as a mouse down so drawing continues from it.
            if ( FDrawingTool != null )
            {
                FDrawingTool.init();
                FDrawingTool.restoreState( new DRAROVEL_Point[ 0 ] );
                if ( FEditor.PointCount > 0 )
                {
                    DRAROVEL_Point pt;
                    if ( FLayer != null )
                        pt = __Global.GisPoint2DFrom3D( FLayer.Project3D( FEditor[ FEditor.PointCount - 1 ] ) );
                    else
                        pt = __Global.GisPoint2DFrom3D( FEditor[ FEditor.PointCount - 1 ] );
                    FDrawingTool.DoMouseDown( FViewer.MapToScreen( pt ) );
                }
            }
        }

        /// <summary>
        /// Called on edit ending per layer.
        /// </summary>
        public void DoEndEdit()
        {
            FDrawVertex = false;
            FDrawTraceEdge = false;
            FDrawPolarEdge = false;
            FHasSnapPoint = false;
            if ( FDrawingTool != null )
            {
                FDrawingTool.init();
            }
        }

        /// <summary>
        /// Called on undo action.
        /// </summary>
        public void DoUndo()
        {
            if ( FDrawingTool != null )
            {
                // After undo the tool's own state may no longer match the editor, so it is reset
                // and re-anchored on the last remaining vertex. Redo does the same.
                FDrawingTool.init();
                if ( FEditor.PointCount > 0 )
                {
                    FDrawingTool.DoMouseDown( FViewer.MapToScreen( __Global.GisPoint2DFrom3D( FEditor[ FEditor.PointCount - 1 ] ) ) );
                }
            }
        }


        /// <summary>
        /// Called on redo action.
        /// </summary>
        public void DoRedo()
        {
            if ( FDrawingTool != null )
            {
                FDrawingTool.init();
                if ( FEditor.PointCount > 0 )
                {
                    FDrawingTool.DoMouseDown( FViewer.MapToScreen( __Global.GisPoint2DFrom3D( FEditor[ FEditor.PointCount - 1 ] ) ) );
                }
            }
        }



        // <snaptracing>

        /// <summary>
        /// If true snap tracing will be on. Defaults to false.
        /// </summary>
        public bool SnapTracing
        {
            get
            {
                return FSnapTracing;
            }
            set
            {
                FSnapTracing = value;
            }
        }

        /// <summary>
        /// If true polar snap tracing will be on.
        /// </summary>
        public bool PolarSnapTracing
        {
            get
            {
                return FPolarSnapTracing;
            }
            set
            {
                FPolarSnapTracing = value;
            }
        }

        /// <summary>
        /// Step angle in radians for polar tracing. Default is PI/2.
        /// </summary>
        public double PolarAngle
        {
            get
            {
                return FPolarAngle;
            }
            set
            {
                FPolarAngle = value;
            }
        }

        /// <summary>
        /// Indicates if the CTRL key is pressed by user.
        /// </summary>
        public bool CtrlPressed
        {
            get
            {
                return FCtrlPressed;
            }
            set
            {
                FCtrlPressed = value;
            }
        }

        /// <summary>
        /// Indicates if the SHIFT key is pressed by user.
        /// </summary>
        public bool ShiftPressed
        {
            get
            {
                return FShiftPressed;
            }
            set
            {
                FShiftPressed = value;
            }
        }
        // </snaptracing>

        /// <summary>
        /// Indicates that the editor is in updating state.
        /// </summary>
        public bool UpdatingEditor
        {
            get
            {
                return FUpdatingEditor;
            }
            set
            {
                FUpdatingEditor = value;
            }
        }

        /// <summary>
        /// Event called when change notification is pending.
        /// </summary>
        public TNotifyEvent NotifyChanges
        {
            get
            {
                return FNotifyChanges;
            }
            set
            {
                FNotifyChanges = value;
            }
        }

        /// <summary>
        /// Event called when action from drawing tools have to be notified.
        /// </summary>
        public TGetStrProc NotifyAction
        {
            get
            {
                return FNotifyAction;
            }
            set
            {
                FNotifyAction = value;
            }
        }

        /// <summary>
        /// Overwriting current V=>Map conversion is possible by attaching an event
        /// for this method.
        /// </summary>
        public event DRAROVEL_EditorSnapPointEvent SnapPointEvent
        {
            add
            {
                FOnSnapPoint = Delegate.Combine( FOnSnapPoint, value ) as DRAROVEL_EditorSnapPointEvent;
            }
            remove
            {
                FOnSnapPoint = Delegate.Remove( FOnSnapPoint, value ) as DRAROVEL_EditorSnapPointEvent;
            }
        }
    }
}
//==================================== END OF FILE ====================================
