/*
 * Lets a user edit one part of a vector shape on a viewer, by mouse or through API calls. The
 * vertices of the chosen part are copied into a working buffer (edPointState). Every change to
 * that buffer goes through edModification, which records undo data, and then RefreshShape writes
 * the buffer back into the shape and reads it again. Snapping turns a raw position into a vertex,
 * edge, midpoint, intersection, perpendicular, grid or handler-supplied position, using the layers
 * in the snap list. A session starts with EditShape or CreateShape and ends with EndEdit, and
 * mouse input must arrive as MouseBegin, MouseMove, MouseEnd: MouseBegin picks the action and
 * MouseEnd applies it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Editor. Its all in all.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class DRAROVEL_Editor : DRAROVEL_UncountedInterfacedObject
                             , IGIS_Editor
    {


        #region Internal

        /// <summary>
        /// The shape being edited, as returned by MakeEditable. Null means no session is open, and
        /// InEdit, Layer and Uid are all derived from it. The code casts it to DRAROVEL_Shape at
        /// every use.
        /// </summary>
        internal DRAROVEL_ShapeAbstract
                       edShp
                       ;
        /// <summary>
        /// Set to true by EditShape and by every RefreshShape, and set to false by EndEdit. It is
        /// exposed as MustRedraw so the drawing side can test it and reset it.
        /// </summary>
        internal bool
                      edMustRedraw
                      ;
        /// <summary>
        /// The viewer given to the constructor, stored as object. It is cast to DRAROVEL_Viewer
        /// wherever the code needs screen conversion, zoom, busy state, invalidation or the parent
        /// control.
        /// </summary>
        internal object
                      edViewer
                      ;
        /// <summary>
        /// Index of the shape part whose vertices are in the working buffer. RefreshShape sets it
        /// to 0 after a part deletion and to the index of the new part after a part creation.
        /// </summary>
        internal int
                      edEditPart
                      ;
        /// <summary>
        /// Chooses which selection tolerance MouseBegin uses: Pen and Touch each have their own
        /// field, and every other mode uses edSelectTolerance.
        /// </summary>
        internal DRAROVEL_PointerMode
                      edPointerMode
                      ;
        /// <summary>
        /// Hit tolerance in twips. MouseBegin converts it to pixels, never uses less than 5 pixels,
        /// and divides by the viewer zoom to get map units. The default is 75.
        /// </summary>
        internal int
                      edSelectTolerance
                      ;
        /// <summary>
        /// Pen variant of the hit tolerance in twips, default 120, used only when PointerMode is
        /// Pen.
        /// </summary>
        internal int
                      edSelectTolerancePen
                      ;
        /// <summary>
        /// Touch variant of the hit tolerance in twips, default 285, used only when PointerMode is
        /// Touch.
        /// </summary>
        internal int
                      edSelectToleranceTouch
                      ;
        /// <summary>
        /// Snap search radius in twips. It becomes the map-unit tolerance in edGetSnapPointInternal
        /// and, when the edited layer is the first snap layer, the vertex snap radius in
        /// MouseBegin.
        /// </summary>
        internal int
                      edSnapMargin
                      ;
        /// <summary>
        /// Ordered, non-owning list of snap layers. Entry 0 is what SnapLayer returns, and
        /// EditShape inserts the edited layer at index 0 when the list does not already contain it.
        /// </summary>
        internal LorlaRel.RTL.TObjectList<DRAROVEL_LayerAbstract>
                      edSnaplayer
                      ;
        /// <summary>
        /// Tracks whether edSnaplayer has entries. edGetSnapPointInternal tests this flag rather
        /// than the count, so every change to the list has to keep the flag in step.
        /// </summary>
        internal bool
                      edSnaplayerPresent
                      ;
        /// <summary>
        /// When true, layer-based snapping returns the raw point. Grid snapping is handled before
        /// this test and is not affected by it.
        /// </summary>
        internal bool
                      edBlockSnapping
                      ;
        /// <summary>
        /// Minimum drag length in twips. MouseEnd drops a Move whose pixel distance from MouseStart
        /// is below the converted value.
        /// </summary>
        internal int
                      edMinMove
                      ;
        /// <summary>
        /// The only Show flag read in this class: edRefreshShowTracking uses it to decide whether a
        /// full redraw is requested. The other Show flags are only stored and exposed.
        /// </summary>
        internal bool
                      edShowTracking
                      ;
        internal bool
                      edShowDraggingTrack
                      ;
        internal bool
                      edShowPointsNumbers
                      ;
        internal bool
                      edShowEdgesLengths
                      ;
        internal bool
                      edShowPoints3D
                      ;
        /// <summary>
        /// Selects the snapping branch. GridPoint is resolved before any layer is consulted, Custom
        /// hands the point to SnapPointEvent handlers, and the other kinds run the edOp helpers on
        /// the located shape.
        /// </summary>
        internal DRAROVEL_EditorSnapType
                      edSnapType
                      ;
        /// <summary>
        /// When true, Point and PointOverLine snapping (and Perpendicular snapping with an empty
        /// buffer) also try crossings with other shapes, but only if no vertex was within
        /// tolerance.
        /// </summary>
        internal bool
                      edSnapToIntersection
                      ;
        /// <summary>
        /// Grid step for GridPoint snapping, default 1. A value of zero or less makes GridPoint
        /// return the point unchanged and report it as not snapped.
        /// </summary>
        internal double
                      edSnapGridSpacing
                      ;
        /// <summary>
        /// Decides how MouseBegin treats its _nearest argument. AfterActivePoint also moves the
        /// active point to the last vertex when a session starts.
        /// </summary>
        internal DRAROVEL_EditorMode
                      edMode
                      ;
        internal DRAROVEL_EditorStyle
                      edGeneralStyle
                      ;
        internal DRAROVEL_EditorEditingPointsStyle
                      edPointsStyle
                      ;
        internal DRAROVEL_EditorEdgeLengthsStyle
                      edEdgeLengthsStyle
                      ;
        /// <summary>
        /// Only stored and returned through ViewerEnabled; nothing in this class reads it.
        /// </summary>
        internal bool
                      ededViewerEnabled
                      ;
        /// <summary>
        /// Handler chains for the three public events. Each is invoked only when it is non-null.
        /// </summary>
        internal DRAROVEL_EditorSnapPointEvent
                      edOnSnapPoint
                      ;
        internal DRAROVEL_EditorPointChangeEvent
                      edOnPointChange
                      ;
        internal DRAROVEL_EditorPointMoveEvent
                      edOnPointMove
                      ;
        /// <summary>
        /// Pending part operations: MustCreate with PointToAdd, or MustDelete. RefreshShape carries
        /// them out and resets the flags.
        /// </summary>
        internal DRAROVEL_EditorPartState
                     edPartState
                      ;
        /// <summary>
        /// Working copy of the edited part. Buf holds the vertices and can be longer than Count,
        /// Pos is the active index (-1 means before the first vertex), and Action, Point,
        /// MouseStart and the two flags carry one mouse gesture.
        /// </summary>
        internal DRAROVEL_EditorPointState
                     edPointState
                     ;
        /// <summary>
        /// Undo history of DRAROVEL_UndoRecord objects, newest last. Group records separate user
        /// steps. The list does not own its items, so edUndoClear frees them explicitly.
        /// </summary>
        internal LorlaRel.RTL.TObjectList<System.Object>
                     edUndoRecord
                     ;
        /// <summary>
        /// Redo history, newest last. Undo fills it, and any new record added through edAddUndo
        /// empties it.
        /// </summary>
        internal LorlaRel.RTL.TObjectList<System.Object>
                     edRedoRecord
                     ;
        /// <summary>
        /// Unsnapped map position of the previous applied MouseEnd, used for auto-centering.
        /// EditShape sets X to NaN, which means there is no previous position yet.
        /// </summary>
        internal DRAROVEL_Point3D
                     edLastPoint
                     ;
        /// <summary>
        /// Any value other than Normal makes MouseEnd store the snapped point in edPointState.Point
        /// and then stop, without calling edModification or auto-centering.
        /// </summary>
        internal DRAROVEL_EditorModeEx
                     edEditorMode
                     ;

        /// <summary>
        /// EditShape sets this from the edited layer's IsTopmost. When it is true,
        /// edRefreshShowTracking asks for a full redraw only if some snap layer is not topmost.
        /// </summary>
        internal bool
                     edHasTransientLayer
                     ;
        /// <summary>
        /// The edited layer if EditShape had to insert it into the snap list, otherwise null.
        /// EndEdit removes it from the list again.
        /// </summary>
        internal DRAROVEL_LayerAbstract
                    edTransientLayer
                    ;
        /// <summary>
        /// Set by a MouseBegin that hits a vertex and cleared by MouseEnd. While it is set,
        /// Perpendicular snapping takes its base from the vertex before the active one instead of
        /// the last vertex.
        /// </summary>
        internal bool
                    edContinuousEditing
                    ;

        /// <summary>
        /// Resets the point state to an empty buffer with the Add action and Normal mode, then
        /// discards both histories. Buf keeps its current length. The constructor and EndEdit both
        /// rely on this.
        /// </summary>
        internal void edClearState()
        {
            DRAROVEL_Editor wasEditor = this;
            edPointState.Count = 0;
            edPointState.Pos = 0;
            edPointState.MustDeleteOrMove = false;
            edPointState.WasMouseBegin = false;

            edPointState.Action = DRAROVEL_EditorAction.Add;
            edEditorMode = DRAROVEL_EditorModeEx.Normal;

            wasEditor.edUndoClear();
            wasEditor.edRedoClear();
        }

        /// <summary>
        /// Frees the records from last to first and then empties the list. The list is non-owning,
        /// so the records would not be released otherwise.
        /// </summary>
        internal void edUndoClear()
        {
            for ( int i = edUndoRecord.Count - 1 ; i >= 0 ; i-- )
                LorlaRel.RTL.__Global.FreeObjectNotNil( edUndoRecord[ i ] ) ;
            edUndoRecord.Clear();
        }

        /// <summary>
        /// Same as edUndoClear for the redo history. Every place that clears the undo history also
        /// clears this one, so the two stay consistent.
        /// </summary>
        internal void edRedoClear()
        {
            for ( int i = edRedoRecord.Count - 1 ; i >= 0 ; i-- )
                LorlaRel.RTL.__Global.FreeObjectNotNil( edRedoRecord[ i ] ) ;
            edRedoRecord.Clear();
        }

        /// <summary>
        /// The usual entry point: each modification opens its own undo group.
        /// </summary>
        internal void edModification()
        {
            DRAROVEL_Editor wasEditor = this;
            wasEditor.edModification(true);
        }

        /// <summary>
        /// Applies edPointState.Action at edPointState.Pos using edPointState.Point, records undo
        /// data, lets PointChangeEvent adjust the stored value, and finally calls RefreshShape to
        /// write the buffer into the shape. With _addGroup false no group marker is pushed, so the
        /// records join the previous group and are undone together with it.
        /// </summary>
        internal void edModification( bool _addGroup )
        {
            DRAROVEL_Editor wasEditor = this;

            int i, j;
            switch ( edPointState.Action )
            {
                // A part never loses its last vertex here: when Count is 1 nothing is removed, but
                // RefreshShape still runs afterwards.
                case DRAROVEL_EditorAction.Delete :
                    if ( edPointState.Count > 1 )
                    {
                        // The record keeps the removed vertex itself, so replaying it as an Add
                        // puts the same point back at the same index.
                        wasEditor.edAddUndo( edPointState.Action, edPointState.Pos, edPointState.Buf[edPointState.Pos] );

                        if (_addGroup)
                            wasEditor.edAddUndoGroup();

                        // The handler receives edPointState.Point with the Delete operation, not
                        // the vertex being removed, and its return value is ignored.
                        wasEditor.edOnPointChangeInternal( edPointState.Point, DRAROVEL_EditorOperation.Delete );

                        // Shifts the tail left over the removed slot. For example, with Count 3,
                        // Buf [A,B,C] and Pos 1, Count becomes 2, Buf[1] takes C to give [A,C],
                        // and Pos moves to 0, the vertex before the deleted one.
                        --edPointState.Count;
                        for ( i = edPointState.Pos, j = edPointState.Count - 1 ; i <= j ; i++ )
                        {
                            edPointState.Buf[i] = edPointState.Buf[i + 1];
                        }

                        // Deleting index 0 would leave Pos at -1, so it is raised back to 0; the
                        // upper clamp keeps Pos inside the shorter buffer.
                        --edPointState.Pos;
                        if ( ( edPointState.Pos < 0 ) && ( edPointState.Count > 0 ) )
                            edPointState.Pos = 0;
                        if ( edPointState.Pos > ( edPointState.Count - 1 ) )
                            edPointState.Pos = (int)( edPointState.Count - 1 );
                    }
                    break ;
                case DRAROVEL_EditorAction.Move :
                    {
                        // When Pos is -1 (before the first vertex) there is no vertex to move, so
                        // nothing is recorded or changed.
                        if ( edPointState.Pos >= 0 )
                        {
                            if (_addGroup)
                                wasEditor.edAddUndoGroup();
                            // The record stores a delta between the current vertex and the new
                            // position rather than an absolute point; edUndo applies it back with
                            // GisMovePoint3D.
                            wasEditor.edAddUndo( edPointState.Action, edPointState.Pos, __Global.GisPointsDelta3D( edPointState.Buf[edPointState.Pos], edPointState.Point ) );
                            // The vertex receives whatever the PointChangeEvent handlers return,
                            // which is the new point itself when no handler is attached.
                            edPointState.Buf[edPointState.Pos] = wasEditor.edOnPointChangeInternal( edPointState.Point, DRAROVEL_EditorOperation.Move );
                        }
                    }
                    break ;
                case DRAROVEL_EditorAction.Add :
                    {

                        // Array.Resize keeps the existing elements and adds one empty slot at the
                        // end.
                        ++edPointState.Count;
                        Array.Resize<DRAROVEL_Point3D>( ref edPointState.Buf, edPointState.Count ) ;


                        // With at most one vertex before the add, the new point always goes to
                        // index 1, whatever Pos is. For example, [A] becomes [A,P] with Pos 1.
                        if ( edPointState.Count <= 2 )
                        {
                            for ( i = edPointState.Count - 1, j = 1 ; i >= j ; i-- )
                            {
                                edPointState.Buf[i] = edPointState.Buf[i - 1];
                            }
                            edPointState.Buf[1] = wasEditor.edOnPointChangeInternal( edPointState.Point, DRAROVEL_EditorOperation.Add );
                            edPointState.Pos = 1;
                        }
                        else if ( edPointState.Pos == -1 )
                        {
                            // Pos -1 means prepend. For example, [A,B,C] becomes [P,A,B,C] with
                            // Pos 0.
                            for ( i = edPointState.Count - 1, j = 1 ; i >= j ; i-- )
                            {
                                edPointState.Buf[i] = edPointState.Buf[i - 1];
                            }
                            edPointState.Buf[0] = wasEditor.edOnPointChangeInternal( edPointState.Point, DRAROVEL_EditorOperation.Add );
                            edPointState.Pos = 0;
                        }
                        else
                        {
                            // Inserts right after the active vertex. For example, with [A,B,C] and
                            // Pos 1, C moves to slot 3 and B to slot 2, then P goes into slot 2,
                            // giving [A,B,P,C] with Pos 2.
                            for ( i = edPointState.Count - 1, j = edPointState.Pos + 1 ; i >= j ; i-- )
                            {
                                edPointState.Buf[i] = edPointState.Buf[i - 1];
                            }
                            edPointState.Buf[edPointState.Pos + 1] = wasEditor.edOnPointChangeInternal( edPointState.Point, DRAROVEL_EditorOperation.Add );
                            edPointState.Pos = edPointState.Pos + 1 ;
                        }


                        if (_addGroup)
                            wasEditor.edAddUndoGroup();
                        // Records the final Pos and the unadjusted Point, so that undoing this
                        // step deletes the vertex at that index.
                        wasEditor.edAddUndo(edPointState.Action, edPointState.Pos, edPointState.Point);
                    }
                    break ;
                case DRAROVEL_EditorAction.Locate :
                    // Locate changes no vertex. Only the handler sees the point, its return value
                    // is ignored, and RefreshShape runs as for the other actions.
                    wasEditor.edOnPointChangeInternal( edPointState.Point, DRAROVEL_EditorOperation.Locate );
                    break;
            }

            // Writes the buffer back into the shape and reads it again, which also removes
            // consecutive duplicate vertices created by the change.
            wasEditor.RefreshShape();
        }

        /// <summary>
        /// Replays one record against the buffer. A record still marked Forward (taken from the
        /// undo history) is inverted: Add removes the vertex, Delete puts it back, and Move applies
        /// the stored delta as it is. A record coming back from redo (Forward false) repeats the
        /// original action, and for Move the X and Y of the delta are negated while Z and M are
        /// not. Group records are filtered out by the callers.
        /// </summary>
        internal void edUndo( System.Object _obj )
        {
            int i, j, pos ;

            DRAROVEL_EditorAction action = (_obj as DRAROVEL_UndoRecord).Action ;
            pos = (_obj as DRAROVEL_UndoRecord).Pos ;
            DRAROVEL_Point3D pt = (_obj as DRAROVEL_UndoRecord).ProjDelta ;

            if ((_obj as DRAROVEL_UndoRecord).Forward)
            {
                switch (action)
                {
                    case DRAROVEL_EditorAction.Delete:
                        action = DRAROVEL_EditorAction.Add;
                        break;
                    case DRAROVEL_EditorAction.Move:
                        action = DRAROVEL_EditorAction.Move;
                        break;
                    case DRAROVEL_EditorAction.Add:
                        action = DRAROVEL_EditorAction.Delete;
                        break;
                }
            }
            else
            {
                switch (action)
                {
                    case DRAROVEL_EditorAction.Delete:
                        action = DRAROVEL_EditorAction.Delete;
                        break;

                    case DRAROVEL_EditorAction.Move:
                        action = DRAROVEL_EditorAction.Move;
                        pt.X = -pt.X;
                        pt.Y = -pt.Y;
                        break;

                    case DRAROVEL_EditorAction.Add:
                        action = DRAROVEL_EditorAction.Add;
                        break;

                }
            }


            switch ( action )
            {
                case DRAROVEL_EditorAction.Delete :
                    // Removes the vertex at pos by shifting the tail left. Only Count shrinks; Buf
                    // keeps its length.
                    --edPointState.Count;
                    for ( i = pos, j = edPointState.Count - 1 ; i <= j ; i++ )
                    {
                        edPointState.Buf[i] = edPointState.Buf[i + 1];
                    }
                    break ;
                case DRAROVEL_EditorAction.Move :
                    if ( pos >= 0 )
                    {
                        // GisMovePoint3D shifts the stored vertex by the delta; a negative pos
                        // skips the move, matching edModification.
                        edPointState.Buf[pos] = __Global.GisMovePoint3D( edPointState.Buf[pos], pt );
                    }
                    break ;
                case DRAROVEL_EditorAction.Add :
                    // Mirrors the Add in edModification but writes the point at pos itself. For
                    // example, undoing the deletion of B at index 1 from [A,C] gives [A,B,C].
                    ++edPointState.Count;
                    Array.Resize<DRAROVEL_Point3D>( ref edPointState.Buf, edPointState.Count ) ;
                    for ( i = edPointState.Count - 1, j = pos + 1 ; i >= j ; i-- )
                    {
                        edPointState.Buf[i] = edPointState.Buf[i - 1];
                    }
                    edPointState.Buf[pos] = pt;
                    break ;
            }
            // The active point follows the replayed index and is clamped into 0..Count-1. With an
            // empty buffer the first clamp gives -1 and the second raises it to 0.
            edPointState.Pos = pos;
            if ( edPointState.Pos > ( edPointState.Count - 1 ) )
                edPointState.Pos = (int)( edPointState.Count - 1 );
            if ( edPointState.Pos < 0 )
                edPointState.Pos = 0;
        }

        /// <summary>
        /// Any new edit makes the redo history unusable, so it is freed first. Forward true marks
        /// records produced by editing, which edUndo then inverts.
        /// </summary>
        internal void edAddUndo( DRAROVEL_EditorAction _action, int _pos, DRAROVEL_Point3D _pt )
        {
            DRAROVEL_Editor wasEditor = this;
            wasEditor.edRedoClear();
            DRAROVEL_UndoRecord obj = new DRAROVEL_UndoRecord();
            obj.Forward = true;
            obj.Action = _action;
            obj.Pos = _pos;
            obj.ProjDelta = _pt;
            edUndoRecord.Add(obj);
        }

        /// <summary>
        /// A group marker carries no data. Its position and point are never read, because edUndo
        /// and edRedo skip Group records.
        /// </summary>
        internal void edAddUndoGroup()
        {
            DRAROVEL_Editor wasEditor = this;
            wasEditor.edAddUndo( DRAROVEL_EditorAction.Group, 0, __Global.GisPoint3D(0, 0, 0) );
        }

        /// <summary>
        /// Loads part edEditPart of the edited shape into Buf. Buf is sized to the raw part size,
        /// but points equal to the previous kept point are skipped, so Count can be smaller. lastPt
        /// starts at 1.7e308 so that the first point is compared against a value far from real
        /// data.
        /// </summary>
        internal void edReadPoints()
        {
            int j;
            DRAROVEL_Point3D pt, lastPt = new DRAROVEL_Point3D();
            lastPt.X = 1.7e+308;
            lastPt.Y = 1.7e+308;
            edPointState.Count = 0;
            (edShp as DRAROVEL_Shape).Lock(DRAROVEL_Lock.Projection);
            // The projection lock is held only while points are read; the finally block releases
            // it even if reading throws.
            try
            {
                int sz = (edShp as DRAROVEL_Shape).GetPartSize( edEditPart );
                Array.Resize<DRAROVEL_Point3D>( ref edPointState.Buf, sz ) ;
                // The part size is read a second time as the inclusive loop bound, so j runs from
                // 0 to size minus 1.
                for ( j = 0, sz = ( edShp as DRAROVEL_Shape ).GetPartSize( edEditPart ) - 1 ; j <= sz ; j++ )
                {
                    pt = ( edShp as DRAROVEL_Shape ).GetPoint3D( edEditPart, j );
                    if ( __Global.GisIsSamePoint3D(lastPt, pt ) ) // eliminate duplicates
                        continue ;

                    edPointState.Buf[edPointState.Count] = pt;
                    lastPt = pt;
                    ++edPointState.Count;
                }

                // For polygons with more than two kept points, the last kept point is dropped from
                // Count but stays in Buf. For example, A,A,B,C,A is read as A,B,C,A (Count 4) and
                // then cut to A,B,C (Count 3).
                if ( ( (edShp as DRAROVEL_Shape) is DRAROVEL_ShapePolygon ) && ( edPointState.Count > 2 ) )
                    edPointState.Count -- ;
                // Keeps the active index inside the possibly shorter part. An empty part leaves
                // Pos at -1.
                if ( edPointState.Pos > ( edPointState.Count - 1 ) )
                    edPointState.Pos = (int)( edPointState.Count - 1 );

            }
            finally
            {
                (edShp as DRAROVEL_Shape).Unlock();
            }
        }

        /// <summary>
        /// Snaps a map point and discards whether snapping happened and which kind of target was
        /// hit; used by the mouse and part-creation paths.
        /// </summary>
        internal DRAROVEL_Point3D edGetSnapPoint( DRAROVEL_Point3D _ptg )
        {
            DRAROVEL_Editor wasEditor = this;
            bool dummyForSnap = false;
            DRAROVEL_EditorSnapResultType dummyForSnapType;
            dummyForSnapType = default(DRAROVEL_EditorSnapResultType);
            DRAROVEL_EditorSnapResultType whereWasSnapped = dummyForSnapType;
            DRAROVEL_Point3D result = wasEditor.edGetSnapPointInternal( _ptg, ref dummyForSnap, ref whereWasSnapped );
            return result;
        }

        /// <summary>
        /// Returns _ptg unchanged unless a branch snaps it. _snapped reports success, and _snapType
        /// takes the kind stored in the context by the last helper that found a target. The type
        /// value passed in is the starting kind.
        /// </summary>
        internal DRAROVEL_Point3D edGetSnapPointInternal(DRAROVEL_Point3D _ptg, ref bool _snapped, ref DRAROVEL_EditorSnapResultType _snapType)
        {
            T_SnapContext ctx = new T_SnapContext();
            ctx.Editor = this;
            ctx.SnapType = _snapType;

            DRAROVEL_Point3D result = _ptg;

            try
            {
                DRAROVEL_Point closest = new DRAROVEL_Point();
                int part = 0;
                DRAROVEL_Point3D res = new DRAROVEL_Point3D();

                DRAROVEL_Viewer viewer = edViewer as DRAROVEL_Viewer;

                DRAROVEL_LayerVector lv = ( this.Layer as DRAROVEL_LayerVector ) ;
                // Converts the twips margin to map units. For example, if TwipsToPixels gives 15
                // for 225 twips and Zoom is 3, the tolerance is 5 map units.
                double tol = ( viewer.TwipsToPixels( edSnapMargin ) / viewer.Zoom );

                ctx.Shape = null;
                double bestDepth = 1.7E+308;
                double depth = 1.7E+308;
                bool snapped = false;
                _snapped = false;

                // The grid branch runs before the layer checks, so it ignores BlockSnapping and
                // works with an empty snap list.
                if ( edSnapType == DRAROVEL_EditorSnapType.GridPoint )
                {
                    if ( edSnapGridSpacing > 0 )
                        result = edOpGridSnapping( ref ctx, _ptg, tol, ref depth, ref snapped );
                    else
                        result = _ptg;
                    _snapped = snapped;
                    return result;
                }

                // Layer snapping needs at least one snap layer and no active block; otherwise the
                // raw point is returned and _snapped stays false.
                if ((!edSnaplayerPresent) || (edBlockSnapping ))
                    return result;

                // iterate over layers
                for ( int i = 0, n = edSnaplayer.Count - 1 ; i <= n; ++i )
                {
                    // Layers that are not vector layers are skipped. For each vector layer,
                    // LocateEx finds one shape near the point within tol, and the helpers below
                    // snap only against that shape (the intersection helper also loops over
                    // neighbouring shapes).
                    DRAROVEL_LayerVector l = edSnaplayer[i] as DRAROVEL_LayerVector;
                    if ( l == null )
                        continue ;

                    // Both calls do the same work; the edited layer is reached through lv, which
                    // is the same object as l here.
                    if ( l == this.Layer )
                        ctx.Shape = lv.LocateEx( __Global.GisPoint2DFrom3D( _ptg ), tol, -1, ref depth, ref part, ref closest );
                    else
                        ctx.Shape = l.LocateEx( __Global.GisPoint2DFrom3D( _ptg ), tol, -1, ref depth, ref part, ref closest );

                    // A layer with nothing within tol does not touch result or depth.
                    if ( ctx.Shape == null ) // nothing found
                        continue;

                    // actual snapping code
                    switch ( edSnapType )
                    {
                        // Vertices come first; crossings are tried only when no vertex was within
                        // tolerance and SnapToIntersection is on.
                        case DRAROVEL_EditorSnapType.Point:
                            res = edOpSnapToPoint( ref ctx, _ptg, tol, ref depth, ref snapped );
                            if ( edSnapToIntersection && !snapped )
                                res = edOpSnapToIntersection( ref ctx, _ptg, tol, ref depth, ref snapped );
                            break;

                        case DRAROVEL_EditorSnapType.Line:
                            res = edOpSnapToLine( ref ctx, _ptg, tol, ref depth, ref snapped );
                            break;

                        // Each handler receives the raw point, the tolerance, the current result
                        // and the depth from LocateEx, and its Proj replaces result. This repeats
                        // for every layer with a located shape, so the last such layer decides,
                        // and the depth comparison below is skipped.
                        case DRAROVEL_EditorSnapType.Custom:
                            if ( edOnSnapPoint != null )
                            {
                                DRAROVEL_EditorSnapPointEventArgs args = new
                                    DRAROVEL_EditorSnapPointEventArgs(_ptg, tol, result, depth);
                                edOnSnapPoint( this, args );
                                result = args.Proj;
                            }
                            else
                            {
                                result = _ptg;
                            }
                            break ;

                        // Tries vertex, then optionally intersection, then nearest point on an
                        // edge; each later step runs only while nothing has snapped yet.
                        case DRAROVEL_EditorSnapType.PointOverLine:
                            res = edOpSnapToPoint( ref ctx, _ptg, tol, ref depth, ref snapped );
                            if ( edSnapToIntersection && !snapped )
                                res = edOpSnapToIntersection( ref ctx, _ptg, tol, ref depth, ref snapped );
                            if ( !snapped )
                                res = edOpSnapToLine( ref ctx, _ptg, tol, ref depth, ref snapped );
                            break;

                        case DRAROVEL_EditorSnapType.EndPoint:
                            res = edOpSnapToLineEnds( ref ctx, _ptg, tol, ref depth, ref snapped );
                            break;

                        case DRAROVEL_EditorSnapType.Midpoint:
                            res = edOpSnapToLineMidpoint( ref ctx, _ptg, tol, ref depth, ref snapped );
                            break;

                        case DRAROVEL_EditorSnapType.Perpendicular:
                            // With buffered vertices the perpendicular base is either the vertex
                            // before the active one (Pos 0 or -1 both give index 0) during
                            // continuous editing, or else the last vertex. With an empty buffer
                            // the mode behaves like PointOverLine.
                            if ( edPointState.Count > 0 )
                            {
                                if ( edContinuousEditing )
                                    res = edOpSnapToPerpendicular( ref ctx, _ptg,
                                            edPointState.Buf[ Math.Max( 0, edPointState.Pos - 1 ) ],
                                            tol, ref depth, ref snapped );
                                else
                                    res = edOpSnapToPerpendicular( ref ctx, _ptg,
                                            edPointState.Buf[ edPointState.Count - 1 ],
                                            tol, ref depth, ref snapped );
                            }
                            else
                            {
                                res = edOpSnapToPoint( ref ctx, _ptg, tol, ref depth, ref snapped );
                                if ( edSnapToIntersection && !snapped )
                                    res = edOpSnapToIntersection( ref ctx, _ptg, tol, ref depth, ref snapped );
                                if ( !snapped )
                                    res = edOpSnapToLine( ref ctx, _ptg, tol, ref depth, ref snapped );
                            }
                            break;
                    }

                    // Keeps the candidate with the smallest depth across layers. A helper that
                    // found nothing still reports a depth (abs(tol) for the vertex helpers, the
                    // nearest segment distance for the edge helpers), so an unchanged point
                    // competes like any other.
                    if ( ( edSnapType != DRAROVEL_EditorSnapType.Custom ) && ( depth < bestDepth ) )
                    {
                        bestDepth = depth ;
                        result = res ;
                        _snapped = snapped ;
                    }
                }
            }
            finally
            {
                // Writes the context's kind back to the caller even when an exception leaves the
                // try block.
                _snapType = ctx.SnapType;
            }

            return result;
        }

        /// <summary>
        /// Lets PointChangeEvent handlers replace a point for the given operation. With no handler
        /// the input comes back unchanged; with several, the args object is shared and its final
        /// Proj is used.
        /// </summary>
        internal DRAROVEL_Point3D edOnPointChangeInternal( DRAROVEL_Point3D _ptg, DRAROVEL_EditorOperation _operation )
        {
            DRAROVEL_Point3D result = _ptg;
            if ( edOnPointChange != null )
            {
                DRAROVEL_EditorPointChangeEventArgs args = new
                    DRAROVEL_EditorPointChangeEventArgs(_ptg, _operation, result);
                edOnPointChange( this, args );
                result = args.Proj;
            }
            return result;
        }

        /// <summary>
        /// Reports a pointer move with the stored map point and the screen point; nothing is
        /// returned to the editor.
        /// </summary>
        internal void edOnPointMoveInternal( DRAROVEL_Point3D _ptg, System.Drawing.Point _pt )
        {
            if ( edOnPointMove != null )
            {
                DRAROVEL_EditorPointMoveEventArgs args = new
                    DRAROVEL_EditorPointMoveEventArgs(_ptg, _pt);
                edOnPointMove( this, args );
            }
        }


        /// <summary>
        /// Asks the viewer to invalidate the editor, requesting a full redraw unless the edited
        /// layer is topmost. In that case a full redraw is still requested when tracking is shown
        /// and some snap layer is not topmost.
        /// </summary>
        internal void edRefreshShowTracking()
        {
            bool bRedraw ;
            DRAROVEL_Viewer viewer = edViewer as DRAROVEL_Viewer ;

            bRedraw = true ;
            // The loop casts each snap layer to DRAROVEL_Layer to read IsTopmost.
            if ( edHasTransientLayer )
            {
                bRedraw = false ;
                if ( edShowTracking && ( edSnaplayer != null ) )
                {
                    foreach ( DRAROVEL_LayerAbstract l in edSnaplayer)
                    {
                        if ( ! ( l as DRAROVEL_Layer ).IsTopmost )
                        {
                            bRedraw = true ;
                            break;
                        }
                    }
                }
            }

            viewer.InvalidateEditor(bRedraw);
        }


        /// <summary>
        /// Opens an edit session on one part of _shp. It closes the previous session, makes the
        /// edited layer snappable, takes an editable instance, loads its points and notifies the
        /// parent control. Null shapes and layers that do not support editing return before
        /// anything changes.
        /// </summary>
        internal void edEditShapeInternal( System.Object _shp, int _part )
        {
            DRAROVEL_Editor wasEditor = this;
            DRAROVEL_Viewer viewer = edViewer as DRAROVEL_Viewer ;

            #region warnings

            // shp is not a valid DRAROVEL_Shape (must be an instance of DRAROVEL_Shape)
            if ( _shp == null )
                return;

            // shp is DRAROVEL_Shape but it's layer is not supported
            if ( ( _shp as DRAROVEL_Shape ).Layer != null && !(_shp as DRAROVEL_Shape ).Layer.IsSupported( DRAROVEL_OperationType.Edit ) )
                return;
            #endregion

            //finish possible previous edit session
            wasEditor.edUndoClear();
            wasEditor.edRedoClear();
            // EndEdit has to run before the new transient layer is chosen, because it removes the
            // previous session's transient layer from the snap list and clears the point state.
            wasEditor.EndEdit();

            //we allow to snapping to currently edited shape
            if (edSnaplayer.IndexOf((_shp as DRAROVEL_Shape).Layer as DRAROVEL_LayerAbstract) == -1 )
            {
                // The layer of the new shape is put first in the snap list so snapping can reach
                // the edited shape; EndEdit removes it again because it is remembered here.
                edTransientLayer = (_shp as DRAROVEL_Shape).Layer as DRAROVEL_LayerAbstract;
                // add layer of edited shape
                edSnaplayer.Insert(0, (_shp as DRAROVEL_Shape).Layer as DRAROVEL_LayerAbstract);
                // update flag
                edSnaplayerPresent = true;
            }
            else
            {
                // The layer was already in the snap list, so EndEdit must leave it there.
                edTransientLayer = null;
            }


            // Set from the layer's IsTopmost, not from whether the layer was inserted above.
            edHasTransientLayer = (_shp as DRAROVEL_Shape).Layer.IsTopmost ;

            edEditPart = _part;
            // From here on the editor works on the instance returned by MakeEditable, not on _shp.
            edShp = (_shp as DRAROVEL_Shape).MakeEditable() as DRAROVEL_ShapeAbstract;
            edReadPoints();
            edMustRedraw = true;
            viewer.InvalidateEditor(false);
            // NaN means there is no previous mouse position, so the first MouseEnd of the session
            // does not auto-center the viewport.
            edLastPoint.X = double.NaN ;

            // The parent control raises its editor change event at the start of a session, after
            // EndEdit has raised one for the previous session.
            viewer.Parent.ControlRaiseEditorChangeEvent(this);

            // In AfterActivePoint mode the session starts with the last vertex active, so clicks
            // append after it. An empty part gives -1.
            if (edMode == DRAROVEL_EditorMode.AfterActivePoint )
                edPointState.Pos = (int) edPointState.Count - 1 ;
        }

        /// <summary>
        /// Creates a new shape with one snapped vertex in a vector layer and opens a session on its
        /// first part. Null layers, non-vector layers and a null result from CreateShape leave the
        /// editor unchanged.
        /// </summary>
        internal void edCreateShapeInternal( DRAROVEL_LayerAbstract _layer, DRAROVEL_Point3D _ptg, DRAROVEL_ShapeType _shpType, DRAROVEL_DimensionType _shpDim )
        {
            DRAROVEL_Editor wasEditor = this;

            if (_layer == null)
                return;

            // Only vector layers can create shapes; any other layer returns without effect.
            if (!((_layer as DRAROVEL_LayerAbstract) is DRAROVEL_LayerVector))
                return;

            DRAROVEL_Shape shp = (_layer as DRAROVEL_LayerVector).CreateShape( _shpType , _shpDim ) as DRAROVEL_Shape;

            if (shp == null)
                return;

            // The first vertex is snapped in map coordinates before the shape exists, using the
            // current snap settings.
            DRAROVEL_Point3D ptg = wasEditor.edGetSnapPoint( _ptg ); // just in case we need to addjust this
            
            // The extent lock covers adding the first part and point, and is released before
            // EditShape reads the shape.
            shp.Lock( DRAROVEL_Lock.Extent) ;
            shp.AddPart();
            shp.AddPoint3D(ptg);
            shp.Unlock();
            // EditShape closes any open session, so the editor switches to part 0 of the new
            // shape.
            wasEditor.EditShape(shp, 0);
            // Replaces the active buffer vertex with the handler-adjusted point, unprojected into
            // layer coordinates. RefreshShape then writes it into the shape in place of the raw
            // point added above.
            edPointState.Buf[edPointState.Pos] = (edShp as DRAROVEL_Shape).Layer.Unproject3D(wasEditor.edOnPointChangeInternal(
                ptg, DRAROVEL_EditorOperation.Add));
            wasEditor.RefreshShape();
        }

        /// <summary>
        /// Closes the session: takes the transient layer out of the snap list, runs a topology fix
        /// on XY polygons, drops the shape and all point and history state, refreshes the display
        /// and notifies the parent control.
        /// </summary>
        internal void edEndEditInternal()
        {
            DRAROVEL_Editor wasEditor = this;

            DRAROVEL_Topology topo;

            bool resDummy = false;

            // Passing a null transient layer is harmless here, because RemoveSnapLayer returns
            // when FindSnapLayer does not find it.
            wasEditor.RemoveSnapLayer(edTransientLayer as DRAROVEL_LayerAbstract);
            // Only XY polygons go through FixShapeEx. The two flags passed and the result flag are
            // not inspected here.
            if ((edShp != null) && ((edShp as DRAROVEL_Shape).ShapeType == DRAROVEL_ShapeType.Polygon) && ((edShp as DRAROVEL_Shape).Dimension == DRAROVEL_DimensionType.XY))
            {
                topo = new DRAROVEL_Topology();
                try
                {
                    topo.FixShapeEx(edShp as DRAROVEL_Shape, false, true, ref resDummy);
                }
                finally
                {
                    // FreeObject takes an object by reference, so the typed local is passed
                    // through obj and assigned back.
                    object obj = topo;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    topo = (DRAROVEL_Topology)obj;
                }
            }
        

            DRAROVEL_Viewer viewer = edViewer as DRAROVEL_Viewer ;
            // edShp is cleared first, so InEdit is already false while edClearState frees the
            // histories.
            edShp = null;
            wasEditor.edClearState();
            wasEditor.edMustRedraw = false;
            // With the session closed, the tracking refresh decides between a full and a partial
            // redraw based on the flags from the ended session.
            wasEditor.edRefreshShowTracking();

            // The parent control raises its editor change event so listeners see that editing has
            // ended.
            viewer.Parent.ControlRaiseEditorChangeEvent(this);

        }

        /// <summary>
        /// Marks the edited shape as deleted and then closes the session through EndEdit; without a
        /// session it does nothing.
        /// </summary>
        internal void edDeleteShape()
        {
            if (!InEdit)
                return;
            //mark as deleted
            (edShp as DRAROVEL_Shape).Delete();
            // EndEdit runs after Delete, so the polygon fix and state reset still happen for the
            // deleted shape.
            EndEdit();
        }

        /// <summary>
        /// Drops every edit of the session by ending it, reverting the shape in its layer, and
        /// reopening the same shape and part.
        /// </summary>
        internal void edRevertShape()
        {
            if (!InEdit)
                return;
             // Uid, Part and Layer all read edShp, which EndEdit clears, so they are captured
             // before the session ends.
             long uid = Uid;
            int parts = Part;
             DRAROVEL_LayerVector l = ( this.Layer as DRAROVEL_LayerVector ) ;
            EndEdit();
            // Revert restores the shape with this uid in the layer, and GetShape then fetches a
            // fresh instance to edit.
            l.Revert(uid);
             DRAROVEL_Shape shp = ( l.GetShape(uid) as DRAROVEL_Shape ) ;
            if (shp == null)
                return;

            // The part index is limited to the last part of the reverted shape. For example, part
            // 3 of a shape that now has 2 parts becomes Min(3, 1) = 1.
            parts = LorlaRel.RTL.__Global.Min( parts, ( shp.GetNumParts() - 1 ));
            EditShape(shp, parts);

        }

        /// <summary>
        /// Undoes one step: records are popped from the end, each non-group record is replayed in
        /// reverse through edUndo, and every popped record moves to the redo history. The loop
        /// stops after moving a Group record. For example, an undo history ending in [Group, Add]
        /// replays Add as a deletion and leaves redo as [Add, Group].
        /// </summary>
        internal void edUndo()
        {
            DRAROVEL_Editor wasEditor = this;

            if (!wasEditor.InEdit)
                return;

            if (!wasEditor.CanUndo)
                return;

            DRAROVEL_UndoRecord ur;
            DRAROVEL_EditorAction action = DRAROVEL_EditorAction.Add;

            do
            {
                if (edUndoRecord.Count == 0)
                    break;

                // Last returns the newest record and Delete removes it by index; the list does not
                // own records, so the record survives the removal.
                ur = edUndoRecord.Last() as DRAROVEL_UndoRecord;
                edUndoRecord.Delete( edUndoRecord.Count - 1 );
                action = ur.Action;

                // Group markers only end the loop; they change no vertex.
                if (action != DRAROVEL_EditorAction.Group)
                    wasEditor.edUndo(ur);

                // Forward false tells edUndo to repeat the action instead of inverting it when the
                // record is later redone.
                ur.Forward = false;
                edRedoRecord.Add(ur);
            } while (action != DRAROVEL_EditorAction.Group);

            wasEditor.RefreshShape();
        }

        /// <summary>
        /// Redoes one step: records are taken from the end of the redo history and replayed as they
        /// were, and each moves back to the undo history. The loop stops before a second Group
        /// record. For example, redo [Add, Group] first moves Group, then replays Add, giving the
        /// undo history [Group, Add] again.
        /// </summary>
        internal void edRedo()
        {
            DRAROVEL_Editor wasEditor = this;

            if (!wasEditor.InEdit)
                return;

            if (!wasEditor.CanRedo)
                return;
            DRAROVEL_UndoRecord ur;
            DRAROVEL_EditorAction action;
            int grpCnt = 0;

            while (true)
            {
                if (edRedoRecord.Count == 0)
                    break;

                ur = edRedoRecord.Last() as DRAROVEL_UndoRecord;

                // The first record taken is normally a Group marker, since undo pushes the marker
                // last; grpCnt then makes the next marker stop the loop.
                if ((ur.Action == DRAROVEL_EditorAction.Group) && (grpCnt > 0))
                    break;

                edRedoRecord.Delete(edRedoRecord.Count - 1);
                action = ur.Action;
                if (action != DRAROVEL_EditorAction.Group)
                    wasEditor.edUndo(ur);

                // Forward true makes the record invertible again by a later undo.
                ur.Forward = true;
                edUndoRecord.Add(ur);
                ++grpCnt;
            }

            wasEditor.RefreshShape();
        }

        /// <summary>
        /// Reverses the vertex order of the edited part. The first RefreshShape writes pending
        /// buffer changes and reads the part again, and the second writes the reversed order. No
        /// undo records are created, and the histories are left untouched.
        /// </summary>
        internal void edChangeWinding()
        {
            if (!InEdit)
                return;
            RefreshShape();
            int i, j;
            DRAROVEL_Point3D pt;
            // Swaps pairs from both ends toward the middle. For example, Count 4 swaps 0 and 3,
            // then 1 and 2; Count 5 also visits index 2 and swaps it with itself.
            for ( i = 0, j = edPointState.Count - 1 ; i <= ( edPointState.Count - 1 ) / 2 ; i++, j-- )
            {
                pt = edPointState.Buf[i];
                edPointState.Buf[i] = edPointState.Buf[j];
                edPointState.Buf[j] = pt;
            }
            RefreshShape();
        }

        /// <summary>
        /// Starts a new part in the edited shape with one snapped vertex and makes that part the
        /// edited one. The histories are cleared because their indices refer to the previous part's
        /// buffer.
        /// </summary>
        internal void edCreatePart( DRAROVEL_Point3D _ptg )
        {
            DRAROVEL_Editor wasEditor = this;
            if (!wasEditor.InEdit)
                return;

            // Writes the current part into the shape before the part flags are set, so the rebuild
            // below starts from up-to-date data.
            wasEditor.RefreshShape();
            edPartState.MustCreate = true;
            // The snapped map point is unprojected into layer coordinates and stored for
            // RefreshShape, which appends the new part with it.
            edPartState.PointToAdd = (edShp as DRAROVEL_Shape).Layer.Unproject3D(wasEditor.edGetSnapPoint(_ptg));
            wasEditor.RefreshShape();
            // The new part holds one vertex, so the active index is reset to that vertex.
            edPointState.Pos = 0;
            wasEditor.edUndoClear();
            wasEditor.edRedoClear();
        }

        /// <summary>
        /// Removes the edited part from the shape. RefreshShape skips the part while rebuilding and
        /// makes part 0 the edited part; the histories are cleared for the same index reason as in
        /// edCreatePart.
        /// </summary>
        internal void edDeletePart()
        {
            DRAROVEL_Editor wasEditor = this;

            if (!wasEditor.InEdit)
                return;
            // The flag is consumed by the RefreshShape call that follows.
            edPartState.MustDelete = true;
            wasEditor.RefreshShape();
            wasEditor.edUndoClear();
            wasEditor.edRedoClear();
        }

        /// <summary>
        /// Starts a mouse gesture: picks the action that MouseEnd will apply and may move the
        /// active index. A hit on a vertex arms Delete or Locate, a vertex within the snap radius
        /// arms Locate, and anything else arms Add at a position chosen by the mode and the
        /// distances to segments and endpoints.
        /// </summary>
        internal void edMouseBegin( System.Drawing.Point _pt, bool _nearest )
        {
            if ( !InEdit )
                return ;

            int i, n;
            bool near;
            DRAROVEL_Viewer viewer = edViewer as DRAROVEL_Viewer ;
            DRAROVEL_Layer l;
            DRAROVEL_Shape shp = edShp as DRAROVEL_Shape ;
            l = shp.Layer;
            // Complex shapes return before any state is set, so WasMouseBegin is not set and the
            // following MouseMove and MouseEnd return early.
            if ( shp is DRAROVEL_ShapeComplex )
                return ;

            // Default keeps _nearest, Reversed inverts it, AfterActivePoint always tests segments,
            // and NearestPoint never does. Unknown values behave like Default.
            switch ( edMode )
            {
                case DRAROVEL_EditorMode.Default :
                    near = _nearest;
                    break;
                case DRAROVEL_EditorMode.Reversed :
                    near = !_nearest;
                    break;
                case DRAROVEL_EditorMode.AfterActivePoint :
                    near = true;
                    break;
                case DRAROVEL_EditorMode.NearestPoint :
                    near = false;
                    break;
                default :
                    near = _nearest;
                    break;
            }

            // MouseStart lets MouseMove detect the first real move and lets MouseEnd measure the
            // drag length.
            edPointState.MouseStart = _pt;
            edPointState.WasMouseBegin = true;

            // The screen point is converted to map coordinates and then unprojected into the
            // layer's coordinates, the space the buffer uses.
            DRAROVEL_Point3D cr = viewer.ScreenToMap3D( _pt );
            if ( l != null )
            {
                cr = l.Unproject3D( cr );
            }

            int tol;
            // The tolerance kind follows PointerMode; only Pen and Touch have dedicated values.
            switch ( PointerMode )
            {
                case DRAROVEL_PointerMode.Pen:
                    tol = SelectTolerancePen;
                    break;
                case DRAROVEL_PointerMode.Touch:
                    tol = SelectToleranceTouch;
                    break;
                default:
                    tol = SelectTolerance;
                    break;
            }

            // The hit radius is at least 5 pixels, converted to map units by the zoom. For
            // example, if 75 twips converts to 5 pixels and Zoom is 2, the radius is 2.5 map
            // units.
            double hitPointTol = Math.Max( 5, viewer.TwipsToPixels( tol ) ) / viewer.Zoom ;
            double snapPointTol;
            // A vertex snap radius exists only when the first snap layer is the edited layer, and
            // it is never smaller than the hit radius; otherwise it is 0, which disables the
            // nearest search.
            if ( ( SnapLayer != null ) && ( SnapLayer == l ) )
                snapPointTol = Math.Max( hitPointTol , viewer.TwipsToPixels( edSnapMargin ) / viewer.Zoom ) ;
            else
                snapPointTol = 0;

            int belongsToEdited = - 1;
            int nearest = -1;
            double dist;
            // Both radii shrink to the best distance found so far, so after the loop each index
            // refers to the closest vertex within its radius.
            for ( i = 0, n = edPointState.Count - 1 ; i <= n ; ++i )
            {
                if ( l == null)
                {
                    dist = __Global.GisPoint2Point( __Global.GisPoint2DFrom3D( cr ), __Global.GisPoint2DFrom3D( edPointState.Buf[i] ) );
                } else
                {
                    // With a layer, both points are converted from the layer's coordinate system
                    // into the viewer's before measuring, so the tolerances are compared in viewer
                    // units.
                    dist = __Global.GisPoint2Point(viewer.CS.FromCS(l.CS, __Global.GisPoint2DFrom3D( cr ) ),
                            viewer.CS.FromCS(l.CS, __Global.GisPoint2DFrom3D( edPointState.Buf[i] ) ));
                }
                if ( dist < hitPointTol )
                {
                    hitPointTol = dist ;
                    belongsToEdited = i;
                }

                if( dist < snapPointTol )
                {
                    snapPointTol = dist;
                    nearest = i;
                }
            }

            // Continuous editing holds only for gestures that start on a vertex.
            edContinuousEditing = false;
            if ( belongsToEdited >= 0 )
            {
                edContinuousEditing = true;
                edPointState.MustDeleteOrMove = true;
                // Pressing the active vertex again arms Delete, and pressing another vertex only
                // makes it active. In both cases MustDeleteOrMove lets MouseMove turn the gesture
                // into a drag.
                if (edPointState.Pos == belongsToEdited)
                    edPointState.Action = DRAROVEL_EditorAction.Delete;
                else
                {
                    edPointState.Action = DRAROVEL_EditorAction.Locate;
                    edPointState.Pos = belongsToEdited;
                }
                return;
            }

            // A vertex within the snap radius but outside the hit radius arms Locate without
            // moving Pos, and MustDeleteOrMove keeps its previous value.
            if ( nearest >= 0 )
            {
                edPointState.Action = DRAROVEL_EditorAction.Locate;
            }
            else
            {
                edPointState.MustDeleteOrMove = false;
                edPointState.Action = DRAROVEL_EditorAction.Add;
                // Without segment testing the point is added after the current Pos. On a
                // non-polygon with Pos 0, Pos becomes -1, so the new point is placed before the
                // first vertex.
                if ( !near )
                {
                    if (
                                (edPointState.Pos == 0) &&
                                (!(edShp as DRAROVEL_Shape is DRAROVEL_ShapePolygon ) )
                            )
                        edPointState.Pos = -1;
                    return ;
                }

                // test for a point insertion

                double d;
                 double dm = 1.7e+305 ;
                // dm starts far above any real distance, so the first segment always becomes the
                // first candidate and Pos ends on some segment start.
                edPointState.Pos = 0 ;
                // Pos becomes the start index of the nearest segment, so the Add inserts the point
                // between vertices i and i+1.
                for ( i = 0, n = edPointState.Count - 2 ; i <= n ; ++i )
                {
                    d = __Global.GisLine2PointFuzzy( __Global.GisPoint2DFrom3D( edPointState.Buf[i] ), __Global.GisPoint2DFrom3D( edPointState.Buf[i + 1] ), __Global.GisPoint2DFrom3D( cr ) );
                    if ( d < dm )
                    {
                        dm = d ;
                        edPointState.Pos = i ;
                    }
                }


                // For polygons the closing edge from the last vertex to the first also competes;
                // winning it sets Pos to Count-1, so the point is appended after the last vertex.
                if ( edShp as DRAROVEL_Shape is DRAROVEL_ShapePolygon )
                {
                    d = __Global.GisLine2PointFuzzy( __Global.GisPoint2DFrom3D( edPointState.Buf[(int) edPointState.Count - 1] ) , __Global.GisPoint2DFrom3D( edPointState.Buf[0] ) , __Global.GisPoint2DFrom3D( cr ) ) ;
                    if( d < dm )
                        edPointState.Pos = edPointState.Count - 1 ;
                } else
                {
                    // For open shapes the two endpoints compete with the segments using <=, so
                    // ties favour the endpoints. The first endpoint is checked last and wins a tie
                    // with the last one: with a single vertex both distances are equal and Pos
                    // ends at -1.
                    d = __Global.GisPoint2Point( __Global.GisPoint2DFrom3D( edPointState.Buf[(int) edPointState.Count - 1] ) , __Global.GisPoint2DFrom3D( cr ) );
                    if( d <= dm )
                    {
                        dm = d ;
                        edPointState.Pos = edPointState.Count - 1 ;
                    }

                    d = __Global.GisPoint2Point( __Global.GisPoint2DFrom3D( edPointState.Buf[0] ) , __Global.GisPoint2DFrom3D( cr ) );
                    if( d <= dm )
                        edPointState.Pos = -1 ;
                }

            }

        }

        /// <summary>
        /// Marks an armed vertex gesture as a drag once the pointer leaves its start pixel, and
        /// reports the move to PointEditingEvent handlers.
        /// </summary>
        internal void edMouseMove( System.Drawing.Point _pt )
        {
            DRAROVEL_Editor obj = this;
            if ( !obj.InEdit )
                return;

            if ( !edPointState.WasMouseBegin )
                return;

            // Only the exact start pixel counts as no movement; moving back to it later does not
            // undo an earlier switch to Move.
            if ( ( edPointState.MouseStart.X == _pt.X ) && ( edPointState.MouseStart.Y == _pt.Y ) )
                return ;

            // Handlers receive edPointState.Point, the position stored by the last MouseEnd or API
            // call, together with the current screen point.
            obj.edOnPointMoveInternal( edPointState.Point , _pt );
            // Only gestures that began on a vertex become a Move; Add gestures stay Add.
            if ( edPointState.MustDeleteOrMove  )
                edPointState.Action = DRAROVEL_EditorAction.Move ;
        }

        /// <summary>
        /// Ends a mouse gesture: snaps the release position, keeps Z and M of the reference vertex,
        /// applies the armed action through edModification (unless EditorMode blocks it), and pans
        /// the viewport by the pointer's shift since the last applied MouseEnd.
        /// </summary>
        internal void edMouseEnd( System.Drawing.Point _pt )
        {

            DRAROVEL_Editor wasEditor = this;

            if ( !InEdit )
                return;

            if ( !edPointState.WasMouseBegin )
                return;
            // Cleared before any early return, so each MouseBegin is consumed by at most one
            // MouseEnd.
            edPointState.WasMouseBegin = false;

            // A Move shorter than MinMove is ignored. For example, a drag of 3 by 4 pixels
            // measures 5 pixels and is dropped if MinMove converts to more than 5 pixels.
            DRAROVEL_Viewer viewer = edViewer as DRAROVEL_Viewer ;

            // if move is less the MinMove, then do nothing
            if ( ( edPointState.Action == DRAROVEL_EditorAction.Move ) &&
                   ( Math.Sqrt( LorlaRel.RTL.__Global.Sqr( (double) ( edPointState.MouseStart.X - _pt.X ) ) + LorlaRel.RTL.__Global.Sqr( (double) ( edPointState.MouseStart.Y - _pt.Y ) ) ) < viewer.TwipsToPixels( edMinMove ) ) )
                return ;

            // Point shapes never get an extra vertex from a click; Move and Delete still apply to
            // them.
            if ( (edShp as DRAROVEL_Shape).ShapeType == DRAROVEL_ShapeType.Point && edPointState.Action == DRAROVEL_EditorAction.Add )
                return;

            // Snapping works in map coordinates on the raw conversion of the release point.
            DRAROVEL_Point3D c = wasEditor.edGetSnapPoint( viewer.ScreenToMap3D( _pt ) );
            edContinuousEditing = false;

            DRAROVEL_Point3D prev;
            // The reference vertex is the active one when Pos is inside the buffer; for Pos -1 or
            // an empty buffer the snapped point itself is used.
            if ( edPointState.Pos < 0 || edPointState.Pos >= edPointState.Count )
                prev = c;
            else
                prev = edPointState.Buf[edPointState.Pos];

            // Z and M come from the reference vertex, so a move or insert keeps that vertex's
            // height and measure instead of the snapped values.
            double z = prev.Z ;
            double m = prev.M ;
            // The snapped point is unprojected into layer coordinates when the shape has a layer;
            // otherwise it is stored as it is.
            if ( (edShp as DRAROVEL_Shape).Layer != null )
                edPointState.Point = (edShp as DRAROVEL_Shape).Layer.Unproject3D(c);
            else
                edPointState.Point = c ;
            edPointState.Point.Z = z ;
            edPointState.Point.M = m ;

            // Outside Normal mode the gesture only stores the point; the buffer, history and
            // viewport stay as they are.
            if ( edEditorMode != DRAROVEL_EditorModeEx.Normal )
                return ;

            // Applies the action armed by MouseBegin and MouseMove, with its own undo group.
            wasEditor.edModification();

            // Auto-centering uses the unsnapped map position, so snapping does not change how far
            // the view pans.
            DRAROVEL_Point3D cr = viewer.ScreenToMap3D( _pt );
            if ( ! double.IsNaN( edLastPoint.X ) )
            {
                // The signs differ between the axes. For example, with a previous position (10,20)
                // and a current one (12,17), the shifts are X 2 and Y 3.
                double autoCenterShiftX = - ( edLastPoint.X - cr.X ) ;
                double autoCenterShiftY = edLastPoint.Y - cr.Y ;


                // The parent control receives the shift; nothing here bounds its size.
                viewer.Parent.ControlAutoCenterViewport( autoCenterShiftX ,  autoCenterShiftY );

            }
            // Stored after the first release of a session as well, so the next release can compute
            // a shift.
            edLastPoint = cr ;
        }

        /// <summary>
        /// Appends a point after the last vertex through edModification. _respectOtherLayers is
        /// passed through as the group flag, so false makes the record join the previous undo
        /// group.
        /// </summary>
        internal void edAddPoint( DRAROVEL_Point3D _ptg, bool _respectOtherLayers )
        {
            DRAROVEL_Editor wasEditor = this;

            if ( !InEdit )
                return;

            edPointState.Action = DRAROVEL_EditorAction.Add;
            // Pos set to the last vertex makes Add insert after it. For example, with [A,B,C], Pos
            // 2 places P at index 3.
            edPointState.Pos = (int) edPointState.Count - 1 ;
            edPointState.Point = (edShp as DRAROVEL_Shape).Layer.Unproject3D(_ptg);
            // The point is unprojected into layer coordinates first, so callers pass map
            // coordinates.
            wasEditor.edModification(_respectOtherLayers);
        }

        /// <summary>
        /// Inserts a point so that it ends up at index _pos. The group flag comes from
        /// _respectOtherLayers, as in edAddPoint.
        /// </summary>
        internal void edInsertPoint( int _pos, DRAROVEL_Point3D _ptg, bool _respectOtherLayers )
        {
            DRAROVEL_Editor wasEditor = this;

            if ( !InEdit )
                return;

            // Valid positions are 0 through Count; Count itself means append. Anything else is
            // ignored without error.
            if ((_pos < 0) || (_pos > edPointState.Count))
                return;

            edPointState.Action = DRAROVEL_EditorAction.Add;
            // Add inserts after Pos, so Pos is set one lower. For example, with [A,B,C], _pos 2
            // gives Pos 1 and [A,B,P,C], and _pos 0 gives Pos -1 and a prepend. With at most one
            // vertex the point still goes to index 1.
            edPointState.Pos = _pos - 1;
            edPointState.Point = (edShp as DRAROVEL_Shape).Layer.Unproject3D(_ptg);
            wasEditor.edModification(_respectOtherLayers);
        }

        /// <summary>
        /// Deletes the vertex at a zero-based index. Out-of-range indexes are ignored, and
        /// edModification keeps a part's last vertex.
        /// </summary>
        internal void edDeletePoint( int _pos)
        {
            DRAROVEL_Editor wasEditor = this;

            if (!InEdit)
                return;

            // Valid indexes are 0 through Count-1.
            if ((_pos < 0) || (_pos >= edPointState.Count))
                return;

            // Pos is set to the target, so after the deletion the vertex before it becomes active.
            edPointState.Action = DRAROVEL_EditorAction.Delete;
            edPointState.Pos = _pos;
            wasEditor.edModification();
        }

        /// <summary>
        /// Moves the vertex at a zero-based index to a map point. The handler-adjusted, unprojected
        /// value is stored, and a delta is recorded for undo.
        /// </summary>
        internal void edMovePoint( int _pos, DRAROVEL_Point3D _ptg )
        {
            DRAROVEL_Editor wasEditor = this;

            if (!InEdit)
                return;

            if ((_pos < 0) || (_pos >= edPointState.Count))
                return;

            edPointState.Action = DRAROVEL_EditorAction.Move;
            edPointState.Pos = _pos;
            // The point is unprojected into layer coordinates so it matches the buffer's
            // coordinate space.
            edPointState.Point = (edShp as DRAROVEL_Shape).Layer.Unproject3D(_ptg);
            wasEditor.edModification();
        }

        protected internal bool fget_BlockSnapping(  )
        {
            bool result = edBlockSnapping;
            return result;
        }

        /// <summary>
        /// Each explicit IGIS_Editor member below only forwards to the matching protected internal
        /// accessor, so interface callers and the class share one body.
        /// </summary>
        bool IGIS_Editor.fget_BlockSnapping()
        {
            return fget_BlockSnapping(  ) ;
        }

        /// <summary>
        /// Takes effect at the next snap request; nothing is recomputed here.
        /// </summary>
        protected internal void fset_BlockSnapping( bool _value )
        {
            edBlockSnapping = _value;
        }

        void IGIS_Editor.fset_BlockSnapping(bool _value )
        {
            fset_BlockSnapping( _value ) ;
        }


        /// <summary>
        /// Returns the editable instance, which can differ from the shape passed to EditShape; null
        /// outside a session.
        /// </summary>
        protected internal DRAROVEL_ShapeAbstract fget_CurrentShape(  )
        {
            DRAROVEL_ShapeAbstract result = edShp;
            return result;
        }

        DRAROVEL_ShapeAbstract IGIS_Editor.fget_CurrentShape()
        {
            return fget_CurrentShape(  ) ;
        }



        protected internal DRAROVEL_EditorStyle fget_EditingLinesStyle(  )
        {
            DRAROVEL_EditorStyle result = edGeneralStyle;
            return result;
        }

        DRAROVEL_EditorStyle IGIS_Editor.fget_EditingLinesStyle()
        {
            return fget_EditingLinesStyle(  ) ;
        }

        /// <summary>
        /// The style object is stored as given; the constructor's defaults are replaced, not
        /// merged.
        /// </summary>
        protected internal void fset_EditingLinesStyle( DRAROVEL_EditorStyle _value )
        {
            edGeneralStyle = _value;
        }

        void IGIS_Editor.fset_EditingLinesStyle(DRAROVEL_EditorStyle _value )
        {
            fset_EditingLinesStyle( _value ) ;
        }


        protected internal DRAROVEL_EditorEditingPointsStyle fget_EditingPointsStyle(  )
        {
            DRAROVEL_EditorEditingPointsStyle result = edPointsStyle;
            return result;
        }

        DRAROVEL_EditorEditingPointsStyle IGIS_Editor.fget_EditingPointsStyle()
        {
            return fget_EditingPointsStyle(  ) ;
        }

        protected internal void fset_EditingPointsStyle( DRAROVEL_EditorEditingPointsStyle _value )
        {
            edPointsStyle = _value;
        }

        void IGIS_Editor.fset_EditingPointsStyle(DRAROVEL_EditorEditingPointsStyle _value )
        {
            fset_EditingPointsStyle( _value ) ;
        }


        protected internal DRAROVEL_EditorEdgeLengthsStyle fget_EdgeLengthsStyle(  )
        {
            DRAROVEL_EditorEdgeLengthsStyle result = edEdgeLengthsStyle;
            return result;
        }

        DRAROVEL_EditorEdgeLengthsStyle IGIS_Editor.fget_EdgeLengthsStyle()
        {
            return fget_EdgeLengthsStyle(  ) ;
        }

        protected internal void fset_EdgeLengthsStyle( DRAROVEL_EditorEdgeLengthsStyle _value )
        {
            edEdgeLengthsStyle = _value;
        }

        void IGIS_Editor.fset_EdgeLengthsStyle(DRAROVEL_EditorEdgeLengthsStyle _value )
        {
            fset_EdgeLengthsStyle( _value ) ;
        }


        protected internal DRAROVEL_EditorModeEx fget_EditorMode(  )
        {
            DRAROVEL_EditorModeEx result = edEditorMode;
            return result;
        }

        DRAROVEL_EditorModeEx IGIS_Editor.fget_EditorMode()
        {
            return fget_EditorMode(  ) ;
        }

        /// <summary>
        /// Changing the mode affects only later MouseEnd calls; a gesture already armed is applied
        /// or skipped at its release.
        /// </summary>
        protected internal void fset_EditorMode( DRAROVEL_EditorModeEx _value )
        {
            edEditorMode = _value;
        }

        void IGIS_Editor.fset_EditorMode(DRAROVEL_EditorModeEx _value )
        {
            fset_EditorMode( _value ) ;
        }
        protected internal bool fget_MustRedraw(  )
        {
            bool result = edMustRedraw;
            return result;
        }

        bool IGIS_Editor.fget_MustRedraw()
        {
            return fget_MustRedraw(  ) ;
        }

        /// <summary>
        /// Lets the drawing side reset the flag after painting; RefreshShape and EditShape set it
        /// again.
        /// </summary>
        protected internal void fset_MustRedraw( bool _value )
        {
            edMustRedraw = _value;
        }

        void IGIS_Editor.fset_MustRedraw(bool _value )
        {
            fset_MustRedraw( _value ) ;
        }
        /// <summary>
        /// A session exists exactly while edShp is set, so EndEdit ending the session and InEdit
        /// turning false happen together.
        /// </summary>
        protected internal bool fget_InEdit(  )
        {
            bool result = edShp != null;
            return result;
        }

        bool IGIS_Editor.fget_InEdit()
        {
            return fget_InEdit(  ) ;
        }

        /// <summary>
        /// Derived from the edited shape, so it is null outside a session; edRevertShape reads it
        /// before EndEdit for this reason.
        /// </summary>
        protected internal virtual DRAROVEL_LayerAbstract fget_Layer(  )
        {
            DRAROVEL_LayerAbstract result;
            if ( InEdit )
            {
                result = ( edShp as DRAROVEL_Shape ).Layer;
            }
            else
            {
                result = null;
            }
            return result;
        }

        DRAROVEL_LayerAbstract IGIS_Editor.fget_Layer()
        {
            return fget_Layer(  ) ;
        }
        protected internal int fget_MinMove(  )
        {
            int result = edMinMove;
            return result;
        }

        int IGIS_Editor.fget_MinMove()
        {
            return fget_MinMove(  ) ;
        }

        /// <summary>
        /// Stored in twips; MouseEnd converts it to pixels on each use.
        /// </summary>
        protected internal void fset_MinMove( int _value )
        {
            edMinMove = _value;
        }

        void IGIS_Editor.fset_MinMove(int _value )
        {
            fset_MinMove( _value ) ;
        }


        protected internal DRAROVEL_EditorMode fget_Mode(  )
        {
            DRAROVEL_EditorMode result = edMode;
            return result;
        }

        DRAROVEL_EditorMode IGIS_Editor.fget_Mode()
        {
            return fget_Mode(  ) ;
        }

        /// <summary>
        /// Affects the next MouseBegin; only EditShape reads AfterActivePoint to place the active
        /// index.
        /// </summary>
        protected internal void fset_Mode( DRAROVEL_EditorMode _value )
        {
            edMode = _value;
        }

        void IGIS_Editor.fset_Mode(DRAROVEL_EditorMode _value )
        {
            fset_Mode( _value ) ;



        }
        /// <summary>
        /// Index into the shape's parts, changed by EditShape, DeletePart and CreatePart.
        /// </summary>
        protected internal int fget_Part(  )
        {
            int result = edEditPart;
            return result;
        }

        int IGIS_Editor.fget_Part()
        {
            return fget_Part(  ) ;
        }
        /// <summary>
        /// A negative index returns the first vertex; other indexes are not checked against Count.
        /// </summary>
        protected internal DRAROVEL_Point3D fget_Point( int _pos )
        {
            DRAROVEL_Point3D result;
            if ( _pos < 0 )
            {
                result = edPointState.Buf[0];
            }
            else
            {
                result = edPointState.Buf[_pos];
            }
            return result;
        }

        DRAROVEL_Point3D IGIS_Editor.fget_Point(int _pos )
        {
            return fget_Point( _pos ) ;
        }

        /// <summary>
        /// Writes straight into the buffer without an undo record or PointChangeEvent; the shape
        /// sees the value only at the next RefreshShape.
        /// </summary>
        protected internal void fset_Point( int _pos, DRAROVEL_Point3D _value )
        {
            edPointState.Buf[_pos] = _value;
        }

        void IGIS_Editor.fset_Point(int _pos, DRAROVEL_Point3D _value )
        {
            fset_Point( _pos, _value ) ;
        }
        /// <summary>
        /// Counts buffered vertices after duplicate removal and the polygon cut, so it can be
        /// smaller than the shape's part size.
        /// </summary>
        protected internal int fget_PointCount(  )
        {
            int result = edPointState.Count;
            return result;
        }

        int IGIS_Editor.fget_PointCount()
        {
            return fget_PointCount(  ) ;
        }
        protected internal int fget_PointPos(  )
        {
            int result = edPointState.Pos;
            return result;
        }

        int IGIS_Editor.fget_PointPos()
        {
            return fget_PointPos(  ) ;
        }

        /// <summary>
        /// Not validated; the next Add inserts after this index, and -1 means prepend.
        /// </summary>
        protected internal void fset_PointPos( int _value )
        {
            edPointState.Pos = _value;
        }

        void IGIS_Editor.fset_PointPos(int _value )
        {
            fset_PointPos( _value ) ;
        }


        protected internal DRAROVEL_PointerMode fget_PointerMode(  )
        {
            DRAROVEL_PointerMode result = edPointerMode;
            return result;
        }

        DRAROVEL_PointerMode IGIS_Editor.fget_PointerMode()
        {
            return fget_PointerMode(  ) ;
        }

        protected internal void fset_PointerMode( DRAROVEL_PointerMode _value )
        {
            edPointerMode = _value;
        }

        void IGIS_Editor.fset_PointerMode(DRAROVEL_PointerMode _value )
        {
            fset_PointerMode( _value ) ;
        }
        /// <summary>
        /// True while any redo record exists; used by edRedo as its CanRedo gate.
        /// </summary>
        protected internal bool fget_RedoState(  )
        {
            bool result = ( edRedoRecord.Count > 0 );
            return result;
        }

        bool IGIS_Editor.fget_RedoState()
        {
            return fget_RedoState(  ) ;
        }
        protected internal int fget_SelectTolerance(  )
        {
            int result = edSelectTolerance;
            return result;
        }

        int IGIS_Editor.fget_SelectTolerance()
        {
            return fget_SelectTolerance(  ) ;
        }

        /// <summary>
        /// Stored in twips and converted in MouseBegin, which applies a 5-pixel floor to whichever
        /// tolerance is chosen.
        /// </summary>
        protected internal void fset_SelectTolerance( int _value )
        {
            edSelectTolerance = _value;
        }

        void IGIS_Editor.fset_SelectTolerance(int _value )
        {
            fset_SelectTolerance( _value ) ;
        }


        protected internal int fget_SelectTolerancePen(  )
        {
            int result = edSelectTolerancePen;
            return result;
        }

        int IGIS_Editor.fget_SelectTolerancePen()
        {
            return fget_SelectTolerancePen(  ) ;
        }

        protected internal void fset_SelectTolerancePen( int _value )
        {
            edSelectTolerancePen = _value;
        }

        void IGIS_Editor.fset_SelectTolerancePen(int _value )
        {
            fset_SelectTolerancePen( _value ) ;
        }


        protected internal int fget_SelectToleranceTouch(  )
        {
            int result = edSelectToleranceTouch;
            return result;
        }

        int IGIS_Editor.fget_SelectToleranceTouch()
        {
            return fget_SelectToleranceTouch(  ) ;
        }

        protected internal void fset_SelectToleranceTouch( int _value )
        {
            edSelectToleranceTouch = _value;
        }

        void IGIS_Editor.fset_SelectToleranceTouch(int _value )
        {
            fset_SelectToleranceTouch( _value ) ;
        }


        protected internal bool fget_ShowDraggingTrack(  )
        {
            bool result = edShowDraggingTrack;
            return result;
        }

        bool IGIS_Editor.fget_ShowDraggingTrack()
        {
            return fget_ShowDraggingTrack(  ) ;
        }

        protected internal void fset_ShowDraggingTrack( bool _value )
        {
            edShowDraggingTrack = _value;
        }

        void IGIS_Editor.fset_ShowDraggingTrack(bool _value )
        {
            fset_ShowDraggingTrack( _value ) ;
        }


        protected internal bool fget_ShowPoints3D(  )
        {
            bool result = edShowPoints3D;
            return result;
        }

        bool IGIS_Editor.fget_ShowPoints3D()
        {
            return fget_ShowPoints3D(  ) ;
        }

        protected internal void fset_ShowPoints3D( bool _value )
        {
            edShowPoints3D = _value;
        }

        void IGIS_Editor.fset_ShowPoints3D(bool _value )
        {
            fset_ShowPoints3D( _value ) ;
        }


        protected internal bool fget_ShowPointsNumbers(  )
        {
            bool result = edShowPointsNumbers;
            return result;
        }

        bool IGIS_Editor.fget_ShowPointsNumbers()
        {
            return fget_ShowPointsNumbers(  ) ;
        }

        protected internal void fset_ShowPointsNumbers( bool _value )
        {
            edShowPointsNumbers = _value;
        }

        void IGIS_Editor.fset_ShowPointsNumbers(bool _value )
        {
            fset_ShowPointsNumbers( _value ) ;
        }


        protected internal bool fget_ShowEdgesLengths(  )
        {
            bool result = edShowEdgesLengths;
            return result;
        }

        bool IGIS_Editor.fget_ShowEdgesLengths()
        {
            return fget_ShowEdgesLengths(  ) ;
        }

        protected internal void fset_ShowEdgesLengths( bool _value )
        {
            edShowEdgesLengths = _value;
        }

        void IGIS_Editor.fset_ShowEdgesLengths(bool _value )
        {
            fset_ShowEdgesLengths( _value ) ;
        }


        protected internal bool fget_ShowTracking(  )
        {
            bool result = edShowTracking;
            return result;
        }

        bool IGIS_Editor.fget_ShowTracking()
        {
            return fget_ShowTracking(  ) ;
        }

        protected internal void fset_ShowTracking( bool _value )
        {
            edShowTracking = _value;
        }

        void IGIS_Editor.fset_ShowTracking(bool _value )
        {
            fset_ShowTracking( _value ) ;
        }


        /// <summary>
        /// Returns only the first snap layer, the one EditShape may have inserted at the front, or
        /// null when the list is empty.
        /// </summary>
        protected internal DRAROVEL_LayerAbstract fget_SnapLayer(  )
        {
            DRAROVEL_LayerAbstract result;
            if ( edSnaplayerPresent && edSnaplayer.Count > 0 )
            {
                result = edSnaplayer[0];
            }
            else
            {
                result = null;
            }
            return result;
        }

        DRAROVEL_LayerAbstract IGIS_Editor.fget_SnapLayer()
        {
            return fget_SnapLayer(  ) ;
        }

        /// <summary>
        /// Replaces the whole list, dropping every other snap layer including a transient one; null
        /// leaves the list empty and switches layer snapping off.
        /// </summary>
        protected internal void fset_SnapLayer( DRAROVEL_LayerAbstract _value )
        {
            edSnaplayer.Clear();
            if ( _value != null )
            {
                edSnaplayerPresent = true;
                edSnaplayer.Add( _value ) ;
            }
            else
            {
                edSnaplayerPresent = false;
            }
        }

        void IGIS_Editor.fset_SnapLayer(DRAROVEL_LayerAbstract _value )
        {
            fset_SnapLayer( _value ) ;
        }


        protected internal int fget_SnapMargin(  )
        {
            int result = edSnapMargin;
            return result;
        }

        int IGIS_Editor.fget_SnapMargin()
        {
            return fget_SnapMargin(  ) ;
        }

        /// <summary>
        /// Stored in twips; snap requests and MouseBegin convert it on each use, so zoom changes
        /// are picked up automatically.
        /// </summary>
        protected internal void fset_SnapMargin( int _value )
        {
            edSnapMargin = _value;
        }

        void IGIS_Editor.fset_SnapMargin(int _value )
        {
            fset_SnapMargin( _value ) ;
        }


        protected internal DRAROVEL_EditorSnapType fget_SnapType(  )
        {
            DRAROVEL_EditorSnapType result = edSnapType;
            return result;
        }

        DRAROVEL_EditorSnapType IGIS_Editor.fget_SnapType()
        {
            return fget_SnapType(  ) ;
        }

        protected internal void fset_SnapType( DRAROVEL_EditorSnapType _value )
        {
            edSnapType = _value;
        }

        void IGIS_Editor.fset_SnapType(DRAROVEL_EditorSnapType _value )
        {
            fset_SnapType( _value ) ;
        }


        protected internal bool fget_SnapToIntersection(  )
        {
            bool result = edSnapToIntersection;
            return result;
        }

        bool IGIS_Editor.fget_SnapToIntersection()
        {
            return fget_SnapToIntersection(  ) ;
        }

        protected internal void fset_SnapToIntersection( bool _value )
        {
            edSnapToIntersection = _value;
        }

        void IGIS_Editor.fset_SnapToIntersection(bool _value )
        {
            fset_SnapToIntersection( _value ) ;
        }


        protected internal double fget_SnapGridSpacing(  )
        {
            double result = edSnapGridSpacing;
            return result;
        }

        double IGIS_Editor.fget_SnapGridSpacing()
        {
            return fget_SnapGridSpacing(  ) ;
        }

        /// <summary>
        /// Zero or negative values turn GridPoint snapping into a pass-through.
        /// </summary>
        protected internal void fset_SnapGridSpacing( double _value )
        {
            edSnapGridSpacing = _value;
        }

        void IGIS_Editor.fset_SnapGridSpacing(double _value )
        {
            fset_SnapGridSpacing( _value ) ;
        }

        /// <summary>
        /// -1 stands for no session; otherwise the uid of the edited shape, which edRevertShape
        /// uses to fetch the shape again.
        /// </summary>
        protected internal virtual long fget_Uid(  )
        {
            long result;
            if ( InEdit )
            {
                result = ( edShp as DRAROVEL_Shape ).Uid;
            }
            else
            {
                result = -1L;
            }
            return result;
        }

        long IGIS_Editor.fget_Uid()
        {
            return fget_Uid(  ) ;
        }
        /// <summary>
        /// True while any undo record exists, group markers included; edUndo uses it as its CanUndo
        /// gate.
        /// </summary>
        protected internal bool fget_UndoState(  )
        {
            bool result = ( edUndoRecord.Count > 0 );
            return result;
        }

        bool IGIS_Editor.fget_UndoState()
        {
            return fget_UndoState(  ) ;
        }
        /// <summary>
        /// Returns the viewer as stored, without a cast.
        /// </summary>
        protected internal object fget_Viewer(  )
        {
            object result = edViewer;
            return result;
        }

        object IGIS_Editor.fget_Viewer()
        {
            return fget_Viewer(  ) ;
        }


        protected internal bool fget_ViewerEnabled(  )
        {
            bool result = ededViewerEnabled;
            return result;
        }

        bool IGIS_Editor.fget_ViewerEnabled()
        {
            return fget_ViewerEnabled(  ) ;
        }

        protected internal void fset_ViewerEnabled( bool _value )
        {
            ededViewerEnabled = _value;
        }

        void IGIS_Editor.fset_ViewerEnabled(bool _value )
        {
            fset_ViewerEnabled( _value ) ;
        }

        #endregion //Internal



        #region Public
#region DRAROVEL_Editor

        /// <summary>
        ///   Create a new intance of a DRAROVEL_Editor.
        /// </summary>
        /// <param name="_viewer">
        ///   Viewer to which this DRAROVEL_Editor should be related.
        /// </param>
        public DRAROVEL_Editor   ( object _viewer )
        {
                                                 // The viewer is stored first; the busy and
                                                 // invalidate calls of every public method depend on
                                                 // it.
                                                 edViewer = _viewer;
                                                 // Both histories are non-owning lists; edUndoClear
                                                 // and edRedoClear free their records.
                                                 edUndoRecord = new LorlaRel.RTL.TObjectList<System.Object>( false);
                                                 edRedoRecord = new LorlaRel.RTL.TObjectList<System.Object>( false);
  edPointerMode = DRAROVEL_PointerMode.Mouse ;
// Tolerances, margin and MinMove are in twips and match the DefaultValue attributes of the public
// properties.
edSelectTolerance = 75 ;
edSelectTolerancePen = 120 ;
edSelectToleranceTouch = 285 ;
    edSnapMargin = 225 ;
    edMinMove    = 75 ;
    edShowTracking = true ;
    edShowDraggingTrack = true ;
    edShowPointsNumbers = true ;
    edShowEdgesLengths = false ;
    edShowPoints3D = false ;
    edSnapType = DRAROVEL_EditorSnapType.Point ;
    edMode = DRAROVEL_EditorMode.Default ;
    edSnapToIntersection = false ;
    // Grid spacing defaults to 1 map unit, so switching SnapType to GridPoint works without
    // setting a spacing.
    edSnapGridSpacing = 1 ;

    // Default line style for the edited outline; the public setter replaces the whole object.
    edGeneralStyle = new DRAROVEL_EditorStyle() ;
    edGeneralStyle.BrushStyle = DRAROVEL_BrushStyle.Solid ;
    edGeneralStyle.BrushColor = DRAROVEL_Color.Yellow ;
    edGeneralStyle.PenStyle = DRAROVEL_PenStyle.Dot ;
    edGeneralStyle.PenColor = DRAROVEL_Color.Black ;
    edGeneralStyle.PenWidth = 1 ;
    // Default style for vertex markers and their number labels, with separate styles for active,
    // inactive, selected, 3D and snapping points.
    edPointsStyle = new DRAROVEL_EditorEditingPointsStyle() ;
    edPointsStyle.PointsFont.Name = "Arial" ;
    edPointsStyle.PointsFont.Size = 7 ;
    edPointsStyle.PointsFont.Color = DRAROVEL_Color.Green ;
    var c1 = default( DRAROVEL_FontStyle ) ;
    edPointsStyle.PointsFont.Style = c1 ;
    edPointsStyle.PointsBackground = DRAROVEL_Color.Green ;
    edPointsStyle.ActivePoints.BrushStyle = DRAROVEL_BrushStyle.Solid ;
    edPointsStyle.ActivePoints.BrushColor = DRAROVEL_Color.Green ;
    edPointsStyle.ActivePoints.PenStyle = DRAROVEL_PenStyle.Solid ;
    edPointsStyle.ActivePoints.PenColor = DRAROVEL_Color.Black ;
    edPointsStyle.ActivePoints.PenWidth = 0 ;
    edPointsStyle.InactivePoints.BrushStyle = DRAROVEL_BrushStyle.Solid ;
    edPointsStyle.InactivePoints.BrushColor = DRAROVEL_Color.Blue ;
    edPointsStyle.InactivePoints.PenStyle = DRAROVEL_PenStyle.Solid ;
    edPointsStyle.InactivePoints.PenColor = DRAROVEL_Color.Black ;
    edPointsStyle.InactivePoints.PenWidth = 0 ;
    edPointsStyle.SelectedPoints.BrushStyle = DRAROVEL_BrushStyle.Solid ;
    edPointsStyle.SelectedPoints.BrushColor = DRAROVEL_Color.Red ;
    edPointsStyle.SelectedPoints.PenStyle = DRAROVEL_PenStyle.Solid ;
    edPointsStyle.SelectedPoints.PenColor = DRAROVEL_Color.Black ;
    edPointsStyle.SelectedPoints.PenWidth = 0 ;
    edPointsStyle.Points3D.BrushStyle = DRAROVEL_BrushStyle.Solid ;
    edPointsStyle.Points3D.BrushColor = DRAROVEL_Color.Red ;
    edPointsStyle.Points3D.PenStyle = DRAROVEL_PenStyle.Solid ;
    edPointsStyle.Points3D.PenColor = DRAROVEL_Color.Olive ;
    edPointsStyle.Points3D.PenWidth = 0 ;
    edPointsStyle.SnappingPoints.BrushStyle = DRAROVEL_BrushStyle.Solid ;
    edPointsStyle.SnappingPoints.BrushColor = DRAROVEL_Color.Yellow ;
    edPointsStyle.SnappingPoints.PenStyle = DRAROVEL_PenStyle.Solid ;
    edPointsStyle.SnappingPoints.PenColor = DRAROVEL_Color.Black ;
    edPointsStyle.SnappingPoints.PenWidth = 0 ;
    // Default style for edge-length labels, which are shown only when ShowEdgesLengths is on.
    edEdgeLengthsStyle = new DRAROVEL_EditorEdgeLengthsStyle() ;
    edEdgeLengthsStyle.Font.Name = "Arial" ;
    edEdgeLengthsStyle.Font.Size = 6 ;
    edEdgeLengthsStyle.Font.Color = DRAROVEL_Color.Black ;
    var c2 = default( DRAROVEL_FontStyle ) ;
    edEdgeLengthsStyle.Font.Style = c2 ;
    edEdgeLengthsStyle.Background.BrushStyle = DRAROVEL_BrushStyle.Clear ;
    edEdgeLengthsStyle.Background.BrushColor = DRAROVEL_Color.Black ;
    edEdgeLengthsStyle.Background.PenStyle = DRAROVEL_PenStyle.Solid ;
    edEdgeLengthsStyle.Background.PenColor = DRAROVEL_Color.Black ;
    edEdgeLengthsStyle.Background.PenWidth = 0 ;
    // The snap list starts empty, with layer snapping off until a layer is added.
    edSnaplayer = new LorlaRel.RTL.TObjectList<DRAROVEL_LayerAbstract>(false);
    edSnaplayerPresent = false ;
    edBlockSnapping = false ;
     edHasTransientLayer = false;
    edTransientLayer = null ;
    ededViewerEnabled = false ;
    edContinuousEditing = false;
    // Called last because edClearState clears both histories, which must already exist.
    edClearState();
    
    }
    
        /// <summary>
        ///   Add a new point to the edited shape. Available only if the editor
        ///   is in edit the mode (InEdit = True).
        /// </summary>
        /// <param name="_ptg">
        ///   new point coordinates (in 2D - Z and M are ignored)
        /// </param>
        public void AddPoint ( DRAROVEL_Point3D _ptg )
        {
            // Public entry points below follow one pattern: the viewer's busy state is taken and
            // then released in a finally block, so an exception inside still releases it.
            DRAROVEL_Editor wasEditor = this;
            DRAROVEL_Viewer viewer = edViewer as DRAROVEL_Viewer ;
            // The string argument is passed to the viewer as it is.
            viewer.BusyPrepare(this, "$NOHOURGLASS" );
            try
            {
                // false means no group marker is pushed, so undoing also reverts the records back
                // to the previous marker.
                wasEditor.edAddPoint( _ptg, false ) ;
            }
            finally
            {
                viewer.BusyRelease(this);
            }
        }

        /// <summary>
        ///   Add a new point to the edited shape. Available only if the editor
        ///   is in edit the mode (InEdit = True).
        /// </summary>
        /// <param name="_ptg">
        ///   new point coordinates (in 2D - Z and M are ignored)
        /// </param>
        public void AddPointEx( DRAROVEL_Point3D _ptg )
        {
            DRAROVEL_Editor wasEditor = this;
            DRAROVEL_Viewer viewer = edViewer as DRAROVEL_Viewer ;
            viewer.BusyPrepare(this, "$NOHOURGLASS" );
            try
            {
                // true gives the added point its own undo group.
                wasEditor.edAddPoint( _ptg, true ) ;
            }
            finally
            {
                viewer.BusyRelease(this);
            }
        }

        /// <summary>
        ///   Change a duplicated shape part from clockwise to anti-clockwise
        ///   orientation and vica-a-versa. Available only if the editor is in
        ///   edit the mode (InEdit = True).
        /// </summary>
        public void ChangeWinding      (  )
        {
            DRAROVEL_Editor wasEditor = this;
            DRAROVEL_Viewer viewer = edViewer as DRAROVEL_Viewer ;
            viewer.BusyPrepare(this, "$NOHOURGLASS" );
            try
            {
                // The reversal leaves the undo history unchanged.
                wasEditor.edChangeWinding(  );
            }
            finally
            {
                viewer.BusyRelease(this);
            }
        }

        /// <summary>
        ///   Add a new shape part. Available only if the editor is in edit
        ///   mode (InEdit=True) and the edited shape is a complex shapefile
        ///   shape (GisLayerVectors ShapeType=Polygon or
        ///   ShapeType=Arc)
        /// </summary>
        /// <param name="_ptg">
        ///   the first point with which the shape part begins (2D only Z and M
        ///   are ignored)
        /// </param>
        public void CreatePart         ( DRAROVEL_Point3D _ptg )
        {
            DRAROVEL_Editor wasEditor = this;
            DRAROVEL_Viewer viewer = edViewer as DRAROVEL_Viewer ;
            viewer.BusyPrepare(this, "$NOHOURGLASS" );
            try
            {
                // The point is snapped and unprojected inside edCreatePart, so callers pass a map
                // point.
                wasEditor.edCreatePart( _ptg ) ;
            }
            finally
            {
                viewer.BusyRelease(this);
            }
        }

        /// <summary>
        ///   Create a new DRAROVEL_Shape with a single point. Available only if
        ///   <see cref="LorlaRel.RENNORIX.DRAROVEL_Editor.InEdit">InEdit</see>
        ///   = False.
        ///   <br/><br/><u>WARNING:</u> This function is
        ///   deprecated and will not work correctly for the layer with 
        ///   <see cref="DRAROVEL_CSProjectedCoordinateSystem"/> coordinate system set.
        ///   <br/><br/>Instead of it use <see cref="DRAROVEL_Editor.CreateShape( DRAROVEL_LayerAbstract , DRAROVEL_Point , DRAROVEL_ShapeType )">CreateShape(layer, point, shape type)</see>.
        ///   Of you can use instance of the <see cref="DRAROVEL_Layer.CreateShape"/> 
        ///   method and then after projecting point's coordinates using function 
        ///   <see cref="DRAROVEL_Layer.Project3D"/>, <see cref="DRAROVEL_Layer.Project"/>, 
        ///   or <see cref="DRAROVEL_Layer.Project2D"/> call 
        ///   <see cref="DRAROVEL_LayerVector.AddShape(DRAROVEL_Shape)"/>. To edit shape call
        ///   <see cref="DRAROVEL_Editor.EditShape"/> and then modify bounds of the shape.
        /// </summary>
        /// <param name="_layer">
        ///   layer in which new shape should be created. If this parameters is
        ///   equal to nil shape will not be inserted into the layer and nil
        ///   will be returned
        /// </param>
        /// <param name="_ptg">
        ///   the first point of a newly created shape (2D only Z and M are
        ///   ignored)
        /// </param>
        /// <param name="_type">
        ///   the type of a shape (Unknown, Point, MultiPoint, Arc or Polygone)
        /// </param>
        public void CreateShape        ( DRAROVEL_LayerAbstract _layer, DRAROVEL_Point _ptg, DRAROVEL_ShapeType _type )
        {
            DRAROVEL_Editor wasEditor = this;
            DRAROVEL_Viewer viewer = edViewer as DRAROVEL_Viewer ;
            viewer.BusyPrepare(this, "$NOHOURGLASS" );
            try
            {
                // The 2D point is widened with GisPoint3DFrom2D, and the dimension is left to the
                // layer as Unknown.
                wasEditor.edCreateShapeInternal( _layer, __Global.GisPoint3DFrom2D( _ptg ), _type, DRAROVEL_DimensionType.Unknown ) ;
            }
            finally
            {
                viewer.BusyRelease(this);
            }
        }
        /// <summary>
        ///   Create a new DRAROVEL_Shape with a single point. Available only if
        ///   <see cref="LorlaRel.RENNORIX.DRAROVEL_Editor.InEdit">InEdit</see>
        ///   = False.
        ///   <br/><br/><u>WARNING:</u> This function is
        ///   deprecated and will not work correctly for the layer with 
        ///   <see cref="DRAROVEL_CSProjectedCoordinateSystem"/> coordinate system set.
        ///   <br/><br/>Instead of it use <see cref="DRAROVEL_Editor.CreateShape(DRAROVEL_LayerAbstract, DRAROVEL_Point, DRAROVEL_ShapeType)">CreateShape(layer, point, shape type)</see>.
        ///   Of you can use instance of the <see cref="DRAROVEL_Layer.CreateShape"/> 
        ///   method and then after projecting point's coordinates using function 
        ///   <see cref="DRAROVEL_Layer.Project3D"/>, <see cref="DRAROVEL_Layer.Project"/>, 
        ///   or <see cref="DRAROVEL_Layer.Project2D"/> call 
        ///   <see cref="DRAROVEL_LayerVector.AddShape(DRAROVEL_Shape)"/>. To edit shape call
        ///   <see cref="DRAROVEL_Editor.EditShape"/> and then modify bounds of the shape.
        /// </summary>
        /// <param name="_layer">
        ///   layer in which new shape should be created. If this parameters is
        ///   equal to nil shape will not be inserted into the layer and nil
        ///   will be returned
        /// </param>
        /// <param name="_ptg">
        ///   the first point of a newly created shape (2D only Z and M are
        ///   ignored)
        /// </param>
        /// <param name="_type">
        ///   the type of a shape (Unknown, Point, MultiPoint, Arc or Polygone)
        /// </param>
        public void CreateShape        ( DRAROVEL_LayerAbstract _layer, DRAROVEL_Point3D _ptg, DRAROVEL_ShapeType _type )
        {
            DRAROVEL_Editor wasEditor = this;
            DRAROVEL_Viewer viewer = edViewer as DRAROVEL_Viewer ;
            viewer.BusyPrepare(this, "$NOHOURGLASS" );
            try
            {
                // Same as the 2D overload except that the point is passed through without
                // conversion.
                wasEditor.edCreateShapeInternal( _layer, _ptg, _type, DRAROVEL_DimensionType.Unknown ) ;
            }
            finally
            {
                viewer.BusyRelease(this);
            }
        }
        /// <summary>
        ///   Create a new DRAROVEL_Shape with a single point. Available only if
        ///   <see cref="LorlaRel.RENNORIX.DRAROVEL_Editor.InEdit">InEdit</see>
        ///   = False.
        ///   <br/><br/><u>WARNING:</u> This function is
        ///   deprecated and will not work correctly for the layer with 
        ///   <see cref="DRAROVEL_CSProjectedCoordinateSystem"/> coordinate system set.
        ///   <br/><br/>Instead of it use <see cref="DRAROVEL_Editor.CreateShape(DRAROVEL_LayerAbstract, DRAROVEL_Point, DRAROVEL_ShapeType)">CreateShape(layer, point, shape type)</see>.
        ///   Of you can use instance of the <see cref="DRAROVEL_Layer.CreateShape"/> 
        ///   method and then after projecting point's coordinates using function 
        ///   <see cref="DRAROVEL_Layer.Project3D"/>, <see cref="DRAROVEL_Layer.Project"/>, 
        ///   or <see cref="DRAROVEL_Layer.Project2D"/> call 
        ///   <see cref="DRAROVEL_LayerVector.AddShape(DRAROVEL_Shape)"/>. To edit shape call
        ///   <see cref="DRAROVEL_Editor.EditShape"/> and then modify bounds of the shape.
        /// </summary>
        /// <param name="_layer">
        ///   layer in which new shape should be created. If this parameters is
        ///   equal to nil shape will not be inserted into the layer and nil
        ///   will be returned
        /// </param>
        /// <param name="_ptg">
        ///   the first point of a newly created shape (2D only Z and M are
        ///   ignored)
        /// </param>
        /// <param name="_type">
        ///   the type of a shape (Unknown, Point, MultiPoint, Arc or Polygone)
        /// </param>
        /// <param name="_dim">
        ///   dimension type of the new shape
        /// </param>
        public void CreateShape        ( DRAROVEL_LayerAbstract _layer, DRAROVEL_Point3D _ptg, DRAROVEL_ShapeType _type, DRAROVEL_DimensionType _dim )
        {
            DRAROVEL_Editor wasEditor = this;
            DRAROVEL_Viewer viewer = edViewer as DRAROVEL_Viewer ;
            viewer.BusyPrepare(this, "$NOHOURGLASS" );
            try
            {
                // The requested dimension goes to the layer's CreateShape unchanged.
                wasEditor.edCreateShapeInternal( _layer, _ptg, _type, _dim ) ;
            }
            finally
            {
                viewer.BusyRelease(this);
            }
        }

        /// <summary>
        ///   Delete the edited part of the editor shape. Available only if the
        ///   editor is in edit the mode (InEdit = True) and multi-part shape
        ///   is edited.
        /// </summary>
        public void DeletePart         (  )
        {
            DRAROVEL_Editor wasEditor = this;
            DRAROVEL_Viewer viewer = edViewer as DRAROVEL_Viewer ;
            viewer.BusyPrepare(this, "$NOHOURGLASS" );
            try
            {
                // The part is removed at the next RefreshShape, which edDeletePart triggers
                // itself.
                wasEditor.edDeletePart(  );
            }
            finally
            {
                viewer.BusyRelease(this);
            }
        }

        /// <summary>
        ///   Delete the point in the edited shape. A part of index _pos is
        ///   removed and the remaining parts are moved over. Available only if
        ///   the editor is in edit the mode (InEdit = True).
        /// </summary>
        /// <param name="_pos">
        ///   edited point's position
        /// </param>
        [Obsolete()]
        public void DeletePoint        ( int _pos )
        {
            DRAROVEL_Editor wasEditor = this;
            DRAROVEL_Viewer viewer = edViewer as DRAROVEL_Viewer ;
            viewer.BusyPrepare(this, "$NOHOURGLASS" );
            try
            {
                // The index is one-based here: 1 deletes the first vertex.
                wasEditor.edDeletePoint( _pos - 1 ) ;
            }
            finally
            {
                viewer.BusyRelease(this);
            }
        }

        /// <summary>
        ///   Delete the point in the edited shape. A part of index _pos is
        ///   removed and the remaining parts are moved over. Available only if
        ///   the editor is in edit the mode (InEdit = True).
        /// </summary>
        /// <param name="_pos">
        ///   edited point's position
        /// </param>
        public void DeletePointEx      ( int _pos )
        {
            DRAROVEL_Editor wasEditor = this;
            DRAROVEL_Viewer viewer = edViewer as DRAROVEL_Viewer ;
            viewer.BusyPrepare(this, "$NOHOURGLASS" );
            try
            {
                // The index is zero-based here: 0 deletes the first vertex.
                wasEditor.edDeletePoint( _pos ) ;
            }
            finally
            {
                viewer.BusyRelease(this);
            }
        }

        /// <summary>
        ///   Delete the edited shape (mark as deleted and switch to not edited
        ///   mode). Available only if the editor is in edit the mode (InEdit =
        ///   True). WARNING: underlying shape will be deleted from the layer.
        /// </summary>
        public void DeleteShape        (  )
        {
            DRAROVEL_Editor wasEditor = this;
            DRAROVEL_Viewer viewer = edViewer as DRAROVEL_Viewer ;
            viewer.BusyPrepare(this, "$NOHOURGLASS" );
            try
            {
                // The shape is marked deleted and the session ends.
                wasEditor.edDeleteShape(  );
            }
            finally
            {
                viewer.BusyRelease(this);
            }
        }

        /// <summary>
        ///   Begin the shape's editing. Shape is activated in the editor but
        ///   not returned. To access it use CurrentShape property. If
        ///   previously opened shape should be finished by EndEdit function,
        ///   calling EditShape finishes automatically the previous edit
        ///   session.
        /// </summary>
        /// <param name="_shp">
        ///   shape to edit
        /// </param>
        /// <param name="_part">
        ///   only part of _shp should be edited
        /// </param>
        public void EditShape          ( DRAROVEL_ShapeAbstract _shp , int _part )
        {
            DRAROVEL_Editor wasEditor = this;
            DRAROVEL_Viewer viewer = edViewer as DRAROVEL_Viewer ;
            viewer.BusyPrepare(this, "$NOHOURGLASS" );
            try
            {
                // The previous session is closed inside edEditShapeInternal, so callers do not
                // need EndEdit first.
                wasEditor.edEditShapeInternal( _shp, _part ) ;
            }
            finally
            {
                viewer.BusyRelease(this);
            }
        }
        /// <summary>
        ///   End the edited shape editing. Available only if the editor is in
        ///   edit the mode (InEdit = True).
        /// </summary>
        public void EndEdit            (  )
        {
            DRAROVEL_Editor wasEditor = this;
            // Without a session it returns before touching the viewer's busy state.
            if ( !wasEditor.InEdit )
                return;
            DRAROVEL_Viewer viewer = edViewer as DRAROVEL_Viewer ;
            viewer.BusyPrepare(this, "$NOHOURGLASS" );
            try
            {
                // Ends the session after the polygon topology fix.
                wasEditor.edEndEditInternal(  );
            }
            finally
            {
                viewer.BusyRelease(this);
            }
        }

        /// <summary>
        ///   Insert a point before the _pos position of the edited shape.
        ///   Available only if the editor is in edit the mode (InEdit = True).
        /// </summary>
        /// <param name="_pos">
        ///   position
        /// </param>
        /// <param name="_ptg">
        ///   new point coordinates (in 2D - Z and M are ignored)
        /// </param>
        public void InsertPoint        ( int _pos, DRAROVEL_Point3D _ptg )
        {
            DRAROVEL_Editor wasEditor = this;
            DRAROVEL_Viewer viewer = edViewer as DRAROVEL_Viewer ;
            viewer.BusyPrepare(this, "$NOHOURGLASS" );
            try
            {
                // No group marker is pushed for this insert.
                wasEditor.edInsertPoint( _pos, _ptg, false ) ;
            }
            finally
            {
                viewer.BusyRelease(this);
            }
        }

        /// <summary>
        ///   Insert a point before the _pos position of the edited shape.
        ///   Available only if the editor is in edit the mode (InEdit = True).
        /// </summary>
        /// <param name="_pos">
        ///   position
        /// </param>
        /// <param name="_ptg">
        ///   new point coordinates (in 2D - Z and M are ignored)
        /// </param>
        public void InsertPointEx( int _pos, DRAROVEL_Point3D _ptg )
        {
            DRAROVEL_Editor wasEditor = this;
            DRAROVEL_Viewer viewer = edViewer as DRAROVEL_Viewer ;
            viewer.BusyPrepare(this, "$NOHOURGLASS" );
            try
            {
                // The insert gets its own undo group.
                wasEditor.edInsertPoint( _pos, _ptg, true ) ;
            }
            finally
            {
                viewer.BusyRelease(this);
            }
        }

        /// <summary>
        ///   Start moving the edited vertex. Available only if the editor is
        ///   in edit the mode (InEdit = True).
        /// </summary>
        public void MouseBegin         ( System.Drawing.Point _pt, bool _nearest )
        {
            DRAROVEL_Editor wasEditor = this;
            DRAROVEL_Viewer viewer = edViewer as DRAROVEL_Viewer ;
            viewer.BusyPrepare(this, "$NOHOURGLASS" );
            try
            {
                // Decides the action of the gesture; MouseEnd applies it.
                wasEditor.edMouseBegin( _pt, _nearest ) ;
            }
            finally
            {
                viewer.BusyRelease(this);
            }
        }

        /// <summary>
        ///   Move the edited vertex. Available only if the editor is in edit
        ///   the mode (InEdit = True).
        /// </summary>
        /// <param name="_pt">
        ///   screen point
        /// </param>
        public void MouseMove          ( System.Drawing.Point _pt )
        {
            DRAROVEL_Editor wasEditor = this;
            // Runs without the busy wrapper because it is called on each pointer move.
            wasEditor.edMouseMove( _pt );
        }

        /// <summary>
        ///   End moving the edited vertex. Available only if the editor is in
        ///   edit the mode (InEdit = True).
        /// </summary>
        /// <param name="_pt">
        ///   new point coordinates (in 2D - Z and M are ignored)
        /// </param>
        public void MouseEnd           ( System.Drawing.Point _pt )
        {
            DRAROVEL_Editor wasEditor = this;
            DRAROVEL_Viewer viewer = edViewer as DRAROVEL_Viewer ;
            viewer.BusyPrepare(this, "$NOHOURGLASS" );
            try
            {
                // Applies the gesture armed by MouseBegin, at most once per MouseBegin.
                wasEditor.edMouseEnd( _pt ) ;
            }
            finally
            {
                viewer.BusyRelease(this);
            }
        }

        /// <summary>
        ///   Move a point _pos in the edited shape. Available only if the
        ///   editor is in edit the mode (InEdit = True).
        /// </summary>
        /// <param name="_pos">
        ///   edited point's position
        /// </param>
        /// <param name="_ptg">
        ///   point to move (in 2D - Z and M are ignored)
        /// </param>
        [Obsolete()]
        public void MovePoint          ( int _pos, DRAROVEL_Point3D _ptg )
        {
            DRAROVEL_Editor wasEditor = this;
            DRAROVEL_Viewer viewer = edViewer as DRAROVEL_Viewer ;
            viewer.BusyPrepare(this, "$NOHOURGLASS" );
            try
            {
                // One-based index, converted to zero-based before the move.
                wasEditor.edMovePoint( _pos - 1, _ptg ) ;
            }
            finally
            {
                viewer.BusyRelease(this);
            }
        }

        /// <summary>
        ///   Move a point _pos in the edited shape. Available only if the
        ///   editor is in edit the mode (InEdit = True).
        /// </summary>
        /// <param name="_pos">
        ///   edited point's position
        /// </param>
        /// <param name="_ptg">
        ///   point to move (in 2D - Z and M are ignored)
        /// </param>
        public void MovePointEx        ( int _pos, DRAROVEL_Point3D _ptg )
        {
            DRAROVEL_Editor wasEditor = this;
            DRAROVEL_Viewer viewer = edViewer as DRAROVEL_Viewer ;
            viewer.BusyPrepare(this, "$NOHOURGLASS" );
            try
            {
                // Zero-based index.
                wasEditor.edMovePoint( _pos, _ptg ) ;
            }
            finally
            {
                viewer.BusyRelease(this);
            }
        }

        /// <summary>
        ///   Redo last undone editing operation. Available only if the editor
        ///   is in edit the mode (InEdit = True ) and CanRedo property
        ///   is True.
        /// </summary>
        public void Redo               (  )
        {
            DRAROVEL_Editor wasEditor = this;
            DRAROVEL_Viewer viewer = edViewer as DRAROVEL_Viewer ;
            viewer.BusyPrepare(this, "$NOHOURGLASS" );
            try
            {
                // Replays one step from the redo history.
                wasEditor.edRedo(  );
            }
            finally
            {
                viewer.BusyRelease(this);
            }
        }

        /// <summary>
        ///   Refresh the current view after edited shape has been changed.
        ///   Available only if the editor is in edit the mode (InEdit = True).
        /// </summary>
        public void RefreshShape       (  )
        {
            // Rebuilds the edited shape from a copy: every part is copied back except the edited
            // one, which is taken from the buffer or dropped when a deletion is pending. A pending
            // new part is appended, then the buffer is read again from the rebuilt shape, a redraw
            // is requested and the parent control is notified.
            DRAROVEL_Editor wasEditor = this;

            // Does nothing outside a session, so callers can call it unconditionally.
            if ( edShp == null )
                return ;

            int i, j,c ;
            DRAROVEL_Shape shp ;
            DRAROVEL_Viewer viewer = edViewer as DRAROVEL_Viewer ;

            // The copy keeps the current parts while edShp is emptied and refilled below.
            shp = ( edShp as DRAROVEL_Shape ).CreateCopy();
            shp.Lock ( DRAROVEL_Lock.Projection ) ;
            ( edShp as DRAROVEL_Shape ).Lock( DRAROVEL_Lock.Projection );

            (edShp as DRAROVEL_Shape).Reset();

            // Counts the parts written back so a newly created part gets the next free index.
            int resCntPart = 0;
            for ( i = 0, j = shp.GetNumParts() - 1 ; i <= j ; i++ )
            {
                // Part reads edEditPart, so after a deletion resets it to 0 the later parts no
                // longer match and are copied unchanged.
                if ( i == wasEditor.Part )
                {
                    // The pending deletion is consumed here: the part is not written, and part 0
                    // becomes the edited part.
                    if ( edPartState.MustDelete)
                    {
                        edPartState.MustDelete = false;
                        edEditPart = 0;
                    }
                    else
                    {
                        (edShp as DRAROVEL_Shape).AddPart();
                        resCntPart ++ ;
                        // The edited part comes from the buffer, first Count entries only, with
                        // full 3D points.
                        for ( int k = 0, m = edPointState.Count - 1 ; k <= m ; k++ )
                        {
                            (edShp as DRAROVEL_Shape).AddPoint3D(edPointState.Buf[k]);
                        }
                    }
                }
                else
                {
                    (edShp as DRAROVEL_Shape).AddPart();
                    resCntPart ++ ;
                    // The other parts are copied point by point with GetPoint and AddPoint, the
                    // non-3D accessors.
                    c = shp.GetPartSize(i);
                    for ( int k = 0, m = c - 1 ; k <= m ; k++ )
                    {
                        (edShp as DRAROVEL_Shape).AddPoint(shp.GetPoint(i, k));
                    }
                }

            }
            // The copy is unlocked and freed through the object round trip FreeObject needs.
            shp.Unlock();
            object obj = shp;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            shp = (DRAROVEL_Shape)obj;
            // A pending part is appended after all copied parts. For example, with three parts
            // kept, resCntPart is 3 and the new part becomes part 3.
            if ( edPartState.MustCreate )
            {
                (edShp as DRAROVEL_Shape).AddPart();
                (edShp as DRAROVEL_Shape).AddPoint3D(edPartState.PointToAdd);
                // The new part becomes the edited one, so edReadPoints below loads its single
                // vertex.
                edEditPart = resCntPart ;
                edPartState.MustCreate = false;
            }

            ( edShp as DRAROVEL_Shape ).Unlock();
            // Reads the edited part back, applying duplicate removal and the polygon cut to what
            // was just written.
            wasEditor.edReadPoints(  );
            wasEditor.edMustRedraw = true;
            // Invalidates without requesting a full redraw.
            viewer.InvalidateEditor(false);

            // Every rebuild raises the editor change event on the parent control.
            viewer.Parent.ControlRaiseEditorChangeEvent(this);
        }

        /// <summary>
        ///   Revert the edited shape. Restore the state of the edited shape as
        ///   it had been defined in the edited <see cref="DRAROVEL_LayerVector">DRAROVEL_LayerVector</see>.
        ///   Available only if the editor is in edit the mode (InEdit = True).
        ///   Any editing done to the shape will be lost and cancelled.
        /// </summary>
        public void RevertShape        (  )
        {
            DRAROVEL_Editor wasEditor = this;
            DRAROVEL_Viewer viewer = edViewer as DRAROVEL_Viewer ;
            viewer.BusyPrepare(this, "$NOHOURGLASS" );
            try
            {
                // Discards all changes since the shape was last stored in its layer.
                wasEditor.edRevertShape(  );
            }
            finally
            {
                viewer.BusyRelease(this);
            }
        }

        /// <summary>
        ///   Undo last editing operation. Available only if the editor is in
        ///   edit the mode (InEdit = True ) and the CanUndo property is
        ///   True.
        /// </summary>
        public void Undo               (  )
        {
            DRAROVEL_Editor wasEditor = this;
            DRAROVEL_Viewer viewer = edViewer as DRAROVEL_Viewer ;
            viewer.BusyPrepare(this, "$NOHOURGLASS" );
            try
            {
                // Replays one step of undo records.
                wasEditor.edUndo(  );
            }
            finally
            {
                viewer.BusyRelease(this);
            }
        }

        /// <summary>
        ///   Clear snapping layers from the internal list. All visible layers
        ///   returned by LegendEvent function will be displayed on screen.
        /// </summary>
        public void ClearSnapLayers    (  )
        {
            // Also removes the edited layer inserted by EditShape, so the later EndEdit finds
            // nothing to remove.
            edSnaplayer.Clear() ;
            edSnaplayerPresent = false;
        }

        /// <summary>
        ///   Add a snapping layer to internal layers list. The layer will be
        ///   inserted at the top of the list (if it has been already inserted
        ///   at any other position in the list it will be moved only).
        /// </summary>
        /// <param name="_layer">
        ///   _layer to insert
        /// </param>
        /// <returns>
        ///   Position of the new item in the list.
        /// </returns>
        public int  AddSnapLayer       ( DRAROVEL_LayerAbstract _layer )
        {
            // Appends at the end, after any existing entries; an entry already present is added
            // again.
            edSnaplayer.Add( _layer ) ;
            edSnaplayerPresent = true;
            // Returns the index of the first occurrence of the layer.
            int result = edSnaplayer.IndexOf( _layer ) ;
            return result;
        }

        /// <summary>
        ///   Delete the snapping layer from internal layer list. If there is
        ///   an edited layer it is not removed from a snapping list.
        /// </summary>
        /// <param name="_layer">
        ///   layer to remove
        /// </param>
        public void RemoveSnapLayer    ( DRAROVEL_LayerAbstract _layer )
        {
            // Unknown layers and null are ignored.
            if ( ! FindSnapLayer( _layer ) )
                return;

            // Remove takes out one occurrence; layer snapping is switched off only when the list
            // becomes empty.
            edSnaplayer.Remove( _layer ) ;
            if ( edSnaplayer.Count == 0 )
                edSnaplayerPresent = false;
        }

        /// <summary>
        ///   Tests whether layer is on the snapping layers list.
        /// </summary>
        /// <param name="_layer">
        ///   layer to search
        /// </param>
        /// <returns>
        ///   True if exists.
        /// </returns>
        public bool FindSnapLayer      ( DRAROVEL_LayerAbstract _layer )
        {
            // Reference lookup in the snap list.
            bool result = edSnaplayer.IndexOf( _layer ) >= 0;
            return result;
        }

        /// <summary>
        ///   Find the nearest snap point for the given location.
        /// </summary>
        /// <param name="_pt">
        ///   point on the screen
        /// </param>
        /// <param name="_ptg">
        ///   nearest point
        /// </param>
        /// <param name="_snapType">
        ///   type of found point
        /// </param>
        /// <returns>
        ///   True if any point was snapped
        /// </returns>
        public bool FindSnapPoint      ( System.Drawing.Point _pt,
                                         ref DRAROVEL_Point       _ptg,
                                         ref DRAROVEL_EditorSnapResultType _snapType )
        {
            DRAROVEL_Editor wasEditor = this;

            // Converted to map coordinates without unprojecting into a layer; the editor does not
            // need a session.
            DRAROVEL_Point3D snapPt = (edViewer as DRAROVEL_Viewer).ScreenToMap3D(_pt);

            bool result = default ;
            // Runs the full snapping path, fills the caller's type variable, and keeps only X and
            // Y of the result.
            _ptg = __Global.GisPoint2DFrom3D(wasEditor.edGetSnapPointInternal(snapPt, ref result, ref _snapType));
            return result;
        }

        /// <summary>
        ///   If <c>True</c> snapping (by exampe vertex or edge snapping) is blocked.
        /// </summary>
        [Browsable(false)]
        public bool BlockSnapping
        {
            // Takes effect at the next snap request.
            get { return fget_BlockSnapping(); }
            set { fset_BlockSnapping(value); }
        }

        /// <summary>
        ///   Test if there is anything on the redo record.
        /// </summary>
        [Browsable(false)]
        public bool CanRedo
        {
            // True while the redo history is not empty.
            get { return fget_RedoState(); }
        }

        /// <summary>
        ///   Test if there is anything on the undo record.
        /// </summary>
        [Browsable(false)]
        public bool CanUndo
        {
            // True while the undo history is not empty.
            get { return fget_UndoState(); }
        }

        /// <summary>
        ///   The shape currently edited.
        /// </summary>
        [Browsable(false)]
        public DRAROVEL_ShapeAbstract CurrentShape
        {
            get { return fget_CurrentShape(); }
        }

        /// <summary>
        ///   If <c>True</c> editor should be refreshed.
        /// </summary>
        [Browsable(false)]
        public bool MustRedraw
        {
            get { return fget_MustRedraw(); }
            set { fset_MustRedraw(value); }
        }

        /// <summary>
        ///   If <c>True</c> editor is in edition mode.
        /// </summary>
        [Browsable(false)]
        public bool InEdit
        {
            // True exactly while an edited shape is set.
            get { return fget_InEdit(); }
        }

        /// <summary>
        ///   If not nil, editable shape's layer.
        /// </summary>
        [Browsable(false)]
        public DRAROVEL_LayerAbstract Layer
        {
            get { return fget_Layer(); }
        }

        /// <summary>
        ///   Editor's mode for adding a new vertex.
        /// </summary>
        [Browsable(false)]
        public DRAROVEL_EditorMode Mode
        {
            get { return fget_Mode(); }
            set { fset_Mode(value); }
        }

        /// <summary>
        ///   Edited part. Readonly property.
        /// </summary>
        [Browsable(false)]
        public int Part
        {
            get { return fget_Part(); }
        }

        /// <summary>
        ///   Point of index '_pos'.
        /// </summary>
        /// <param name="_pos">
        ///   index
        /// </param>
        /// <returns>
        ///   Point of index '_pos'.
        /// </returns>
        [System.Runtime.CompilerServices.IndexerName("Point")]
        [Browsable(false)]
        public DRAROVEL_Point3D this[int _pos]
        {
            // Reads and writes the buffer directly; see fget_Point and fset_Point for index
            // handling and the missing undo record.
            get { return fget_Point(_pos); }
            set { fset_Point(_pos, value); }
        }

        /// <summary>
        ///   Number of points in the current part.
        /// </summary>
        [Browsable(false)]
        public int PointCount
        {
            get { return fget_PointCount(); }
        }

        /// <summary>
        ///   Position of the current point.
        /// </summary>
        [Browsable(false)]
        public int PointPos
        {
            get { return fget_PointPos(); }
            // Changing the active index steers where the next Add, Move or Delete applies.
            set { fset_PointPos(value); }
        }

        /// <summary>
        ///   The mouse pointer mode.
        /// </summary>
        [Browsable(false)]
        public DRAROVEL_PointerMode PointerMode
        {
            get { return fget_PointerMode(); }
            set { fset_PointerMode(value); }
        }

        /// <summary>
        ///   If not nil, snap (default) layer.
        /// </summary>
        [Browsable(false)]
        public DRAROVEL_LayerAbstract SnapLayer
        {
            get { return fget_SnapLayer(); }
            // Setting replaces the whole snap list with this one layer, or empties it for null.
            set { fset_SnapLayer(value); }
        }

        /// <summary>
        ///   UID of the current shape.
        /// </summary>
        [Browsable(false)]
        public long Uid
        {
            get { return fget_Uid(); }
        }

        /// <summary>
        ///   Instance of a DRAROVEL_Viewer.
        /// </summary>
        [Browsable(false)]
        public object Viewer
        {
            get { return fget_Viewer(); }
        }

        /// <summary>
        ///   If not nil, set style for a newly added shape or editing of a
        ///   shape currently edited.
        /// </summary>
        public DRAROVEL_EditorStyle EditingLinesStyle
        {
            get { return fget_EditingLinesStyle(); }
            set { fset_EditingLinesStyle(value); }
        }

        /// <summary>
        ///   If not nil, will be set points style for a newly added shape or
        ///   editing of a shape currently edited.
        /// </summary>
        public DRAROVEL_EditorEditingPointsStyle EditingPointsStyle
        {
            get { return fget_EditingPointsStyle(); }
            set { fset_EditingPointsStyle(value); }
        }

        /// <summary>
        ///   If not nil, will set edge length style for a shape currently
        ///   edited.
        /// </summary>
        public DRAROVEL_EditorEdgeLengthsStyle EditingEdgeLengthsStyle
        {
            get { return fget_EdgeLengthsStyle(); }
            set { fset_EdgeLengthsStyle(value); }
        }

        /// <summary>
        ///   Operational mode of Editor and its way od handling user's mouse
        ///   clicks.
        ///   <remarks>If you use Delphi Component you have to refresh the editor
        ///   (GisViewer.Invalidate) to change the style.</remarks>
        /// </summary>
        [DefaultValue(0)]
        public DRAROVEL_EditorModeEx EditorMode
        {
            get { return fget_EditorMode(); }
            set { fset_EditorMode(value); }
        }

        /// <summary>
        ///   Minimal acceptable move of the point. If a point is moved less
        ///   than the value the move is ignored. Value in twips.
        /// </summary>
        [DefaultValue(75)]
        public int MinMove
        {
            get { return fget_MinMove(); }
            set { fset_MinMove(value); }
        }


        /// <summary>
        ///   The tolerance in twips used to find an editable vertex.
        /// </summary>
        [DefaultValue(75)]
        public int SelectTolerance
        {
            get { return fget_SelectTolerance(); }
            set { fset_SelectTolerance(value); }
        }

        /// <summary>
        ///   The tolerance in twips used to find an editable vertex if pointer
        ///   is PointerMode.Pen.
        /// </summary>
        [DefaultValue(120)]
        public int SelectTolerancePen
        {
            get { return fget_SelectTolerancePen(); }
            set { fset_SelectTolerancePen(value); }
        }

        /// <summary>
        ///   The tolerance in twips used to find an editable vertex if pointer
        ///   is PointerMode.Touch.
        /// </summary>
        [DefaultValue(285)]
        public int SelectToleranceTouch
        {
            get { return fget_SelectToleranceTouch(); }
            set { fset_SelectToleranceTouch(value); }
        }

        /// <summary>
        ///   If <c>True</c> the current point position is shown while editing point.
        /// </summary>
        [DefaultValue(true)]
        public bool ShowDraggingTrack
        {
            get { return fget_ShowDraggingTrack(); }
            set { fset_ShowDraggingTrack(value); }
        }

        /// <summary>
        ///   If <c>True</c> points which have an Z coordinate other than zero are
        ///   shown with another circle.
        /// </summary>
        [DefaultValue(true)]
        public bool ShowPoints3D
        {
            get { return fget_ShowPoints3D(); }
            set { fset_ShowPoints3D(value); }
        }

        /// <summary>
        ///   If <c>True</c>, quick points numbering menu is visible. Has no effect if
        ///   <see cref="DRAROVEL_Editor.ShowTracking">DRAROVEL_Editor.ShowTracking</see> = false.
        /// </summary>
        [DefaultValue(true)]
        public bool ShowPointsNumbers
        {
            get { return fget_ShowPointsNumbers(); }
            set { fset_ShowPointsNumbers(value); }
        }

        /// <summary>
        ///   If <c>True</c>, distance between points is displayed.
        /// </summary>
        [DefaultValue(true)]
        public bool ShowEdgesLengths
        {
            get { return fget_ShowEdgesLengths(); }
            set { fset_ShowEdgesLengths(value); }
        }

        /// <summary>
        ///   If <c>True</c>, visual aid to indicate the positions of all editable
        ///   vertexes is enabled.
        /// </summary>
        [DefaultValue(true)]
        public bool ShowTracking
        {
            get { return fget_ShowTracking(); }
            set { fset_ShowTracking(value); }
        }

        /// <summary>
        ///   The tolerance in twips used to snap to editable vertex.
        /// </summary>
        [DefaultValue(225)]
        public int SnapMargin
        {
            get { return fget_SnapMargin(); }
            set { fset_SnapMargin(value); }
        }

        /// <summary>
        ///   Way of snapping performed.
        ///   <b>Note:</b> <see cref="DRAROVEL_EditorSnapType.Point">Point</see> and 
        ///   <see cref="DRAROVEL_EditorSnapType.Perpendicular">Perpendicular</see> support
        ///   <b>Snap To Intersection</b> functionality.
        /// </summary>
        [DefaultValue(0)]
        public DRAROVEL_EditorSnapType SnapType
        {
            get { return fget_SnapType(); }
            set { fset_SnapType(value); }
        }

        /// <summary>
        ///   If <c>True</c> editor will consider not only snap points vertexes, but also the shape intersection.
        /// </summary>
        [DefaultValue(false)]
        public bool SnapToIntersection
        {
            get { return fget_SnapToIntersection(); }
            set { fset_SnapToIntersection(value); }
        }

        /// <summary>
        ///   Grid spacing in meters when <see cref="DRAROVEL_Editor.SnapType">DRAROVEL_Editor.SnapType</see> = DRAROVEL_SnapType.GridPoint.
        /// </summary>
        public double SnapGridSpacing
        {
            get { return fget_SnapGridSpacing(); }
            set { fset_SnapGridSpacing(value); }
        }

        /// <summary>
        ///   If <c>True</c> viewer will be invalidated when editor editing
        ///   vertex.
        /// </summary>
        public bool ViewerEnabled
        {
            get { return fget_ViewerEnabled(); }
            set { fset_ViewerEnabled(value); }
        }

        /// <summary>
        ///   Added when SnapPoint=SnapType.Custom.
        /// </summary>
        public event DRAROVEL_EditorSnapPointEvent SnapPointEvent
        {
            // Handlers are combined into one chain; edGetSnapPointInternal calls the chain only in
            // Custom mode.
            add { edOnSnapPoint = (DRAROVEL_EditorSnapPointEvent) Delegate.Combine(edOnSnapPoint, value); }
            remove { edOnSnapPoint = (DRAROVEL_EditorSnapPointEvent) Delegate.Remove(edOnSnapPoint, value); }
        }


        /// <summary>
        ///   Called when a new point is added to the shape or moved. Allow
        ///   editing of the cell's Z and M coordinates.
        /// </summary>
        public event DRAROVEL_EditorPointChangeEvent PointChangeEvent
        {
            // Handlers may replace the point in the args; the final Proj is stored for Add and
            // Move.
            add { edOnPointChange = (DRAROVEL_EditorPointChangeEvent) Delegate.Combine(edOnPointChange, value); }
            remove { edOnPointChange = (DRAROVEL_EditorPointChangeEvent) Delegate.Remove(edOnPointChange, value); }
        }

        /// <summary>
        ///   Called when a current editing point is moved.
        /// </summary>
        public event DRAROVEL_EditorPointMoveEvent PointEditingEvent
        {
            // Fired by MouseMove on every move away from the start pixel while a gesture is
            // active.
            add { edOnPointMove = (DRAROVEL_EditorPointMoveEvent) Delegate.Combine(edOnPointMove, value); }
            remove { edOnPointMove = (DRAROVEL_EditorPointMoveEvent) Delegate.Remove(edOnPointMove, value); }
        }

        #endregion DRAROVEL_Editor

        #endregion Public

        #region PrivateImplementations

        /// <summary>
        /// Snaps to the crossing of the located shape with another shape that is nearest to the
        /// point and within abs(_tol), searching every vector snap layer. Crossings are looked for
        /// only among shapes returned by the layer's Loop over the located shape's extent.
        /// </summary>
        internal static DRAROVEL_Point3D edOpSnapToIntersection( ref T_SnapContext _ctx, DRAROVEL_Point3D _ptg, double _tol, ref double _depth, ref bool _snapped )
        {
            DRAROVEL_Point3D result = _ptg;
            // abs(_tol) also serves as the starting best distance, so only crossings strictly
            // inside the tolerance count.
            double mindist = Math.Abs( _tol );
            _depth = 1.7e+308;
            _snapped = false;

            // The search covers every vector snap layer, not only the one whose LocateEx found the
            // shape.
            for ( int k = 0, n = _ctx.Editor.edSnaplayer.Count - 1 ; k <= n ; k++ )
            {
                DRAROVEL_LayerVector lv = _ctx.Editor.edSnaplayer[k] as DRAROVEL_LayerVector;
                if ( lv == null )
                    continue;

                // The string arguments to Loop are passed as they are.
                DRAROVEL_LayerVectorEnumeratorFactory factory = lv.Loop( _ctx.Shape.Extent, "", _ctx.Shape, "T", true );
                if ( factory != null )
                {
                    DRAROVEL_LayerVectorEnumerator en = factory.GetEnumerator();
                    if ( en != null )
                    {
                        try
                        {
                            while ( en.MoveNext() )
                            {
                                // In the edited layer, the located shape itself is skipped so it
                                // is not crossed with itself.
                                DRAROVEL_Shape shp = en.Current as DRAROVEL_Shape;

                                // ignore the located shape itself
                                if ( ( lv == _ctx.Editor.Layer ) && ( shp.Uid == _ctx.Shape.Uid ) )
                                    continue;

                                // Every crossing list is freed in the finally block, even when
                                // measuring throws.
                                DRAROVEL_PointList crossings = _ctx.Shape.GetCrossings( shp );
                                try
                                {
                                    if ( crossings != null )
                                    {
                                        for ( int g = 0, m = crossings.Count - 1 ; g <= m ; g++ )
                                        {
                                            // Each crossing is measured in 2D; the snapped point
                                            // gets its Z and M from GisPoint3DFrom2D.
                                            double dist = __Global.GisPoint2Point( __Global.GisPoint2DFrom3D( _ptg ), crossings[g] );
                                            if ( dist < mindist )
                                            {
                                                mindist = dist;
                                                result = __Global.GisPoint3DFrom2D( crossings[g] );
                                                _snapped = true;
                                                _ctx.SnapType = DRAROVEL_EditorSnapResultType.Intersection;
                                            }
                                        }
                                    }
                                }
                                finally
                                {
                                    // FreeObject takes an object by reference, so the typed list
                                    // is passed through obj.
                                    object obj = crossings;
                                    LorlaRel.RTL.__Global.FreeObject( ref obj );
                                    crossings = (DRAROVEL_PointList)obj;
                                }
                            }
                        }
                        finally
                        {
                            en.Dispose();
                        }
                    }
                }
                // Depth is written after each layer, so it ends as the best crossing distance, or
                // abs(_tol) when none was found.
                _depth = mindist;
            }
            return result;
        }

        /// <summary>
        /// Snaps to the nearest vertex of any part of the located shape within abs(_tol). For
        /// example, with tol 2 and vertices at distances 3, 1.5 and 0.7, the vertex at 0.7 wins and
        /// the depth is 0.7.
        /// </summary>
        internal static DRAROVEL_Point3D edOpSnapToPoint( ref T_SnapContext _ctx, DRAROVEL_Point3D _ptg, double _tol, ref double _depth, ref bool _snapped )
        {
            DRAROVEL_Point3D result = _ptg;
            // Only vertices strictly closer than the tolerance can win.
            double mindist = Math.Abs( _tol );
            _depth = 1.7e+308;
            _snapped = false;

            for ( int i = 0, n = _ctx.Shape.GetNumParts() - 1 ; i <= n ; i++ )
            {
                for ( int j = 0, m = _ctx.Shape.GetPartSize( i ) - 1 ; j <= m ; j++ )
                {
                    // Distances are 2D, but the result is the full 3D vertex.
                    double dist = __Global.GisPoint2Point( __Global.GisPoint2DFrom3D( _ptg ), _ctx.Shape.GetPoint( i, j ) );
                    if ( dist < mindist )
                    {
                        mindist = dist;
                        result = _ctx.Shape.GetPoint3D( i, j );
                        _snapped = true;
                        _ctx.SnapType = DRAROVEL_EditorSnapResultType.Vertex;
                    }
                }
            }
            // Without a hit the depth is abs(_tol), which still competes in the layer comparison.
            _depth = mindist;
            return result;
        }

        /// <summary>
        /// Moves the point to the nearest grid node, where the number of steps per axis is FloorS
        /// of coordinate divided by spacing plus 0.5, multiplied by the spacing. For example, X 23
        /// with spacing 10 passes FloorS the value 2.8.
        /// </summary>
        internal static DRAROVEL_Point3D edOpGridSnapping( ref T_SnapContext _ctx, DRAROVEL_Point3D _ptg, double _tol, ref double _depth, ref bool _snapped )
        {
            DRAROVEL_Point3D result = _ptg;
            // Grid snapping always reports success and Vertex kind, whatever the distance.
            _snapped = true;
            _ctx.SnapType = DRAROVEL_EditorSnapResultType.Vertex;
            // Spacing must be positive; the caller checks this before calling.
            result.X = LorlaRel.RTL.__Global.FloorS( _ptg.X / _ctx.Editor.edSnapGridSpacing + 0.5 ) * _ctx.Editor.edSnapGridSpacing;
            result.Y = LorlaRel.RTL.__Global.FloorS( _ptg.Y / _ctx.Editor.edSnapGridSpacing + 0.5 ) * _ctx.Editor.edSnapGridSpacing;
            result.Z = _ptg.Z;
            result.M = _ptg.M;
            // Depth is the 2D distance the point moved.
            _depth = __Global.GisPoint2Point( __Global.GisPoint2DFrom3D( _ptg ), __Global.GisPoint2DFrom3D( result ) );
            return result;
        }

        /// <summary>
        /// Like edOpSnapToPoint, but only the first and last vertex of each part are candidates.
        /// </summary>
        internal static DRAROVEL_Point3D edOpSnapToLineEnds( ref T_SnapContext _ctx, DRAROVEL_Point3D _ptg, double _tol, ref double _depth, ref bool _snapped )
        {
            DRAROVEL_Point3D result = _ptg;
            double mindist = Math.Abs( _tol );
            _depth = 1.7e+308;
            _snapped = false;

            for ( int i = 0, n = _ctx.Shape.GetNumParts() - 1 ; i <= n ; i++ )
            {
                // For a part with one vertex, index 0 is both first and last, so that vertex is
                // still a candidate.
                int last = _ctx.Shape.GetPartSize( i ) - 1;
                for ( int j = 0 ; j <= last ; j++ )
                {
                    // only first and last point of each part
                    if ( ( j != 0 ) && ( j != last ) )
                        continue;

                    // Distances are 2D, and only values strictly below abs(_tol) count.
                    double dist = __Global.GisPoint2Point( __Global.GisPoint2DFrom3D( _ptg ), _ctx.Shape.GetPoint( i, j ) );
                    if ( dist < mindist )
                    {
                        mindist = dist;
                        result = _ctx.Shape.GetPoint3D( i, j );
                        _snapped = true;
                        _ctx.SnapType = DRAROVEL_EditorSnapResultType.Vertex;
                    }
                }
            }
            _depth = mindist;
            return result;
        }

        /// <summary>
        /// Snaps to the nearest point on any segment of the located shape. Point and multipoint
        /// shapes fall back to vertex snapping. Depth becomes the nearest segment distance even
        /// when it lies outside the tolerance.
        /// </summary>
        internal static DRAROVEL_Point3D edOpSnapToLine( ref T_SnapContext _ctx, DRAROVEL_Point3D _ptg, double _tol, ref double _depth, ref bool _snapped )
        {
            DRAROVEL_Point3D result = _ptg;
            _depth = 1.7e+308;
            _snapped = false;

            // Shapes without segments are handled by vertex snapping.
            if ( _ctx.Shape is DRAROVEL_ShapePoint )
                result = edOpSnapToPoint( ref _ctx, _ptg, _tol, ref _depth, ref _snapped );
            else if ( _ctx.Shape is DRAROVEL_ShapeMultiPoint )
                result = edOpSnapToPoint( ref _ctx, _ptg, _tol, ref _depth, ref _snapped );
            else
            {
                // Each part's consecutive vertex pairs form its segments; a part with fewer than
                // two vertices contributes none.
                double mindist = 1.7e+308;
                for ( int i = 0, n = _ctx.Shape.GetNumParts() - 1 ; i <= n ; i++ )
                {
                    for ( int j = 0, m = _ctx.Shape.GetPartSize( i ) - 2 ; j <= m ; j++ )
                    {
                        // GisPointOnLine3D gives the point on the segment nearest to _ptg.
                        DRAROVEL_Point3D pt = __Global.GisPointOnLine3D( _ctx.Shape.GetPoint3D( i, j ), _ctx.Shape.GetPoint3D( i, j + 1 ), _ptg );
                        double dist = __Global.GisPoint2Point( __Global.GisPoint2DFrom3D( _ptg ), __Global.GisPoint2DFrom3D( pt ) );
                        if ( dist < mindist )
                        {
                            mindist = dist;
                            // Depth follows the nearest segment even when no snap happens.
                            _depth = dist;
                            // The result changes only for a new minimum inside the tolerance;
                            // because the minimum only shrinks, the final snap is the nearest
                            // segment point overall.
                            if ( dist < _tol )
                            {
                                result = pt;
                                _snapped = true;
                                _ctx.SnapType = DRAROVEL_EditorSnapResultType.Edge;
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Snaps to the nearest segment midpoint within _tol. Points and multipoints fall back to
        /// vertex snapping, and depth records the nearest midpoint distance even outside the
        /// tolerance.
        /// </summary>
        internal static DRAROVEL_Point3D edOpSnapToLineMidpoint( ref T_SnapContext _ctx, DRAROVEL_Point3D _ptg, double _tol, ref double _depth, ref bool _snapped )
        {
            DRAROVEL_Point3D result = _ptg;
            _depth = 1.7e+308;
            _snapped = false;

            if ( _ctx.Shape is DRAROVEL_ShapePoint )
                result = edOpSnapToPoint( ref _ctx, _ptg, _tol, ref _depth, ref _snapped );
            else if ( _ctx.Shape is DRAROVEL_ShapeMultiPoint )
                result = edOpSnapToPoint( ref _ctx, _ptg, _tol, ref _depth, ref _snapped );
            else
            {
                double mindist = 1.7e+308;
                for ( int i = 0, n = _ctx.Shape.GetNumParts() - 1 ; i <= n ; i++ )
                {
                    for ( int j = 0, m = _ctx.Shape.GetPartSize( i ) - 2 ; j <= m ; j++ )
                    {
                        DRAROVEL_Point3D p1 = _ctx.Shape.GetPoint3D( i, j );
                        DRAROVEL_Point3D p2 = _ctx.Shape.GetPoint3D( i, j + 1 );
                        // The midpoint averages X and Y and takes Z and M from the segment's first
                        // vertex. For example, (0,0) to (4,2) gives (2,1).
                        DRAROVEL_Point3D pt = __Global.GisPoint3D( ( p1.X + p2.X ) / 2, ( p1.Y + p2.Y ) / 2, p1.Z, p1.M );
                        double dist = __Global.GisPoint2Point( __Global.GisPoint2DFrom3D( _ptg ), __Global.GisPoint2DFrom3D( pt ) );
                        if ( dist < mindist )
                        {
                            mindist = dist;
                            _depth = dist;
                            // As with edges, only a new minimum inside the tolerance changes the
                            // result.
                            if ( dist < _tol )
                            {
                                result = pt;
                                _snapped = true;
                                _ctx.SnapType = DRAROVEL_EditorSnapResultType.Midpoint;
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Projects _ptg onto the infinite line through _p1 and _p2, keeping _ptg's Z and M.
        /// </summary>
        internal static DRAROVEL_Point3D edOpProjectOnLine( ref T_SnapContext _ctx, DRAROVEL_Point3D _p1, DRAROVEL_Point3D _p2, DRAROVEL_Point3D _ptg )
        {
            double dx = _p2.X - _p1.X;
            double dy = _p2.Y - _p1.Y;
            // len is the squared length, so t is the projection parameter: 0 at _p1 and 1 at _p2.
            double len = dx * dx + dy * dy;
            double t;
            // A zero-length segment gives t 0, so the projection is _p1.
            if ( len != 0 )
                t = ( ( _ptg.X - _p1.X ) * dx + ( _ptg.Y - _p1.Y ) * dy ) / len;
            else
                t = 0;

            // For example, from (0,0) to (4,0) with _ptg (1,3), t is 4/16 = 0.25 and the result is
            // (1,0).
            DRAROVEL_Point3D result = __Global.GisPoint3D( _p1.X + t * dx, _p1.Y + t * dy, _ptg.Z, _ptg.M );
            return result;
        }

        /// <summary>
        /// Snaps to the foot of the perpendicular dropped from _base onto a segment of the located
        /// shape, choosing the foot nearest the cursor. There is no tolerance check, so any segment
        /// whose foot lies within it snaps.
        /// </summary>
        internal static DRAROVEL_Point3D edOpSnapToPerpendicular( ref T_SnapContext _ctx, DRAROVEL_Point3D _ptg, DRAROVEL_Point3D _base, double _tol, ref double _depth, ref bool _snapped )
        {
            DRAROVEL_Point3D result = _ptg;
            _depth = 1.7e+308;
            _snapped = false;

            // Point and multipoint shapes fall back to vertex snapping.
            if ( _ctx.Shape is DRAROVEL_ShapePoint )
                result = edOpSnapToPoint( ref _ctx, _ptg, _tol, ref _depth, ref _snapped );
            else if ( _ctx.Shape is DRAROVEL_ShapeMultiPoint )
                result = edOpSnapToPoint( ref _ctx, _ptg, _tol, ref _depth, ref _snapped );
            else
            {
                double mindist = 1.7e+308;
                for ( int i = 0, n = _ctx.Shape.GetNumParts() - 1 ; i <= n ; i++ )
                {
                    for ( int j = 0, m = _ctx.Shape.GetPartSize( i ) - 2 ; j <= m ; j++ )
                    {
                        DRAROVEL_Point3D p1 = _ctx.Shape.GetPoint3D( i, j );
                        DRAROVEL_Point3D p2 = _ctx.Shape.GetPoint3D( i, j + 1 );
                        // _base is projected, so the foot carries the base vertex's Z and M.
                        DRAROVEL_Point3D pt = edOpProjectOnLine( ref _ctx, p1, p2, _base );

                        // foot of the perpendicular must lie on the segment
                        if ( ( pt.X < Math.Min( p1.X, p2.X ) ) || ( pt.X > Math.Max( p1.X, p2.X ) ) )
                            continue;
                        // The foot must lie inside the segment's bounding box on both axes; feet
                        // on the line's extension are skipped.
                        if ( ( pt.Y < Math.Min( p1.Y, p2.Y ) ) || ( pt.Y > Math.Max( p1.Y, p2.Y ) ) )
                            continue;

                        // Among valid feet, the one nearest the cursor in 2D wins, and depth is
                        // that distance.
                        double dist = __Global.GisPoint2Point( __Global.GisPoint2DFrom3D( _ptg ), __Global.GisPoint2DFrom3D( pt ) );
                        if ( dist < mindist )
                        {
                            mindist = dist;
                            _depth = dist;
                            result = pt;
                            _snapped = true;
                            // The result kind reported for a perpendicular snap is Intersection.
                            _ctx.SnapType = DRAROVEL_EditorSnapResultType.Intersection;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Per-request snapping state passed by reference: the editor whose settings are read, the
        /// shape LocateEx found, and the result kind, which helpers overwrite on success and
        /// edGetSnapPointInternal copies back to its caller.
        /// </summary>
        internal struct T_SnapContext
        {
            public DRAROVEL_Editor Editor;
            public DRAROVEL_Shape Shape;
            public DRAROVEL_EditorSnapResultType SnapType;
        }

        #endregion privateImplementations
    }
}
