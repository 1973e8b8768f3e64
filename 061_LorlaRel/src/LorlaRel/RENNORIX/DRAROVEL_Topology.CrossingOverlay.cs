/*
 * Relation and splitting helpers of DRAROVEL_Topology work on two vertex graphs, FGraphA and
 * FGraphB, built as TopologyShape objects from the shapes held in a state struct passed by ref.
 * The Execute methods build or reuse these graphs, with one graph kept between calls in
 * FCachedGraph for FCachedShape. When a graph comes out empty they clear a de9im row or column and
 * rebuild it from a degenerate shape, then run IntersectGraphs and a counting helper. The counting
 * helpers read isShared flags and nextShared rings on part ends and compare end distances with
 * FSnapDistance. Other helpers test a point against part ends, pick a snap point, rebuild arcs
 * from point lists, cut a shape at crossings, trim part ends and link crossing vertices into
 * rings.
 */
using System;

using LorlaRel.RTL ;

namespace LorlaRel.RENNORIX
{
    public partial class DRAROVEL_Topology : DRAROVEL_ObjectDisposable
    {
        /// <summary>
        /// Reads part index of FGraphA, so index must lie in 0..GetPartCount()-1 and the part must
        /// hold at least one vertex. A one-vertex part compares its vertex with itself, giving
        /// distance 0, so it counts as closed.
        /// </summary>
        internal static bool Get_Lookup_Table1_Value( /* arguments include in closure */ ref  DRAROVEL_Topology.ArcPolygonRelationState closure    ,  int index
        )
        {


            global::Internal.TopologyPart part = ( closure.topology.FGraphA as global::Internal.TopologyShape).partList[index] ;
            global::Internal.TopologyVertex vl  = part.vertices[0]                         ;
            global::Internal.TopologyVertex vl2 = part.vertices[part.vertices.Count-1]   ;

            // A part counts as closed when its ends are within the FSnapDistance tolerance of each other.
            bool res;if( __Global.GisPoint2Point(vl.position, vl2.position) <= closure.topology.FSnapDistance )
            res= true;else
            res= false;
            return res;
        }

        /// <summary>
        /// Counts into bcrossingsNo the parts of FGraphA that have exactly one shared end. finded
        /// is per-part scratch and is false again at the end of every iteration. Trace for four
        /// parts whose (first, last) shared flags are (yes, yes), (yes, no), (no, yes) and (no,
        /// no): the first adds 0 because the last-end branch clears finded, the second adds 1 in
        /// the finded block, the third adds 1 in the else branch and the fourth adds 0, for a total
        /// of 2.
        /// </summary>
        internal static void calculate_startY_and_crossingsNo( /* arguments include in closure */ ref DRAROVEL_Topology.ArcPolygonRelationState closure
        )
        {
       
            closure.bcrossingsNo = 0 ;
            closure.finded = false;
            int i;
            global::Internal.TopologyVertex v;
            global::Internal.TopologyPart vl;
            int last = (closure.topology.FGraphA as global::Internal.TopologyShape).GetPartCount()-1 ;
            // This guarded do-while runs i from 0 to GetPartCount()-1. last is raised by one so
            // the loop stops after the final part, and nothing runs when there are no parts. The
            // same form appears in several methods below.
            i = 0; if (i<=last)
            {
                last++;
                do
                {   
                    vl = (closure.topology.FGraphA as global::Internal.TopologyShape).partList[i] ;
                    v = vl.vertices[0] ;
                    // A shared first end is remembered so the last-end test can tell a part shared
                    // at both ends from one shared at a single end.
                    if ( v.isShared )
                        closure.finded = true ;

                    v = vl.vertices[vl.vertices.Count-1] ;
                    if ( v.isShared )
                    {
                        // Both ends shared: the flag is cleared and nothing is counted for this
                        // part.
                        if ( closure.finded )
                        closure.finded = false ;
                        else
                        closure.bcrossingsNo = closure.bcrossingsNo+1 ;
                    }

                    // Only the first end shared: it is counted here, and the flag is cleared
                    // before the next part.
                    if ( closure.finded )
                    {
                        closure.bcrossingsNo = closure.bcrossingsNo+1 ;
                        closure.finded = false ;
                    }
                    i++;
                }while(i!=last);
            }
        }

        /// <summary>
        /// Prepares FGraphA from _shpA as an arc graph and FGraphB from _shpB as a polygon graph,
        /// intersects them, classifies A's segments against B and counts with
        /// calculate_startY_and_crossingsNo. Returns false when ClearFirstRow or ClearFirstColumn
        /// returns false for an empty graph, or when an exception is caught. Otherwise it returns
        /// true and leaves both graphs in place.
        /// </summary>
        internal static  bool CATGIS_RENNORIX11_CrossingOverlay_2_Execute( /* arguments include in closure */ ref DRAROVEL_Topology.ArcPolygonRelationState closure
        )
        {
            bool result = true ;
            object ol ;
            try
            {
                // If shape A is the cached shape FCachedShape and its vertex lists FCachedGraph are still held,
                // they are reused after reset rather than rebuilt; an empty cache aborts.
                if ( ( closure._shpA == closure.topology.FCachedShape ) && ( closure.topology.FCachedGraph != null ) )
                {
                    ( closure.topology.FCachedGraph as global::Internal.TopologyShape).ClearProcessingData() ;
                    // The reused graph was marked with SetCached(true) when it was stored, so the
                    // catch block below does not free it.
                    closure.topology.FGraphA = closure.topology.FCachedGraph ;

                    // Abort is called inside the try block, so anything it raises reaches the
                    // catch below, which frees only uncached graphs and returns false.
                    if ( ( closure.topology.FCachedGraph as global::Internal.TopologyShape).Count == 0 )
                        LorlaRel.RTL.__Global.Abort();
                }
                else
                {
                    // FreeGraphs is skipped exactly when _shpB is the cached shape and
                    // FCachedGraph is held, which is the case where the B block below takes
                    // FCachedGraph.
                    if ( ( closure._shpB != closure.topology.FCachedShape )
                        || ( closure.topology.FCachedGraph == null ) )
                        closure.topology.FreeGraphs() ;

                    // In this branch, _shpA being the cached shape implies FCachedGraph is null,
                    // so the new graph is marked and stored as the cache.
                    if ( closure._shpA == closure.topology.FCachedShape )
                    {
                        closure.topology.FGraphA = new global::Internal.TopologyShape( true, (DRAROVEL_Shape)closure._shpA, closure.topology, false ) ;
                        ( closure.topology.FGraphA as global::Internal.TopologyShape).SetCached( true ) ;
                        closure.topology.FCachedGraph = closure.topology.FGraphA ;
                    } else {
                        closure.topology.FGraphA = new global::Internal.TopologyShape( true, (DRAROVEL_Shape)closure._shpA, closure.topology, false ) ;
                    }
                    // No vertices were found, so the shape is degenerate: the lists are freed,
                    // ClearFirstRow decides the relation from de9im, and the shape is rebuilt from the
                    // degenerate arc MakeDegenerateArc.
                    if ( ( closure.topology.FGraphA as global::Internal.TopologyShape).Count == 0 )
                    {
                        // persistent records whether the empty graph was the cached one, so the
                        // cache fields can be dropped or refilled after it is freed.
                        closure.persistent = ( closure.topology.FGraphA as global::Internal.TopologyShape).IsCached();
                        ol = closure.topology.FGraphA ;
                        // FreeObject takes an object variable by ref, so the field is copied into
                        // ol and whatever value is left in ol is written back to FGraphA.
                        LorlaRel.RTL.__Global.FreeObject( ref ol) ;
                        closure.topology.FGraphA = (object)ol ;
                        // The ClearFirstRow result decides whether work goes on. A false result is
                        // returned at once without building any graph for A.
                        result = closure.topology.ClearFirstRow( ref closure.de9im );
                        if ( !result )
                        {
                            if (closure.persistent == true)
                            {
                                // The freed graph was the cache, so both cache fields are reset
                                // and no longer refer to it.
                                closure.topology.FCachedShape = null;
                                closure.topology.FCachedGraph = null;
                            }

                            return result;
                        }
                        // The degenerate arc only serves as a source for the new graph and is
                        // freed right after the graph is built from it.
                        closure.deg_arc = closure.topology.MakeDegenerateArc(closure._shpA) ;

                        closure.topology.FGraphA = new global::Internal.TopologyShape( true, (DRAROVEL_Shape)closure.deg_arc, closure.topology, false );
                        ol = closure.deg_arc ;
                        LorlaRel.RTL.__Global.FreeObject( ref ol) ;
                        closure.deg_arc = ( DRAROVEL_ShapeArc)ol ;

                        // When the freed graph was the cache, its replacement takes its place in
                        // FCachedGraph and is marked cached, while FCachedShape still refers to
                        // _shpA.
                        if ( closure.persistent == true )
                        {
                            closure.topology.FCachedGraph = closure.topology.FGraphA ;
                            (closure.topology.FGraphA as global::Internal.TopologyShape).SetCached( closure.persistent ) ;
                        }
                    }
                }
                // B goes through the same sequence, but with ClearFirstColumn and a polygon graph.
                // If A and B are both the cached shape, FGraphA and FGraphB end up as the same
                // FCachedGraph object.
                if ( ( closure._shpB == closure.topology.FCachedShape )
                    && ( closure.topology.FCachedGraph != null ) )
                {
                    ( closure.topology.FCachedGraph as global::Internal.TopologyShape).ClearProcessingData() ;
                    closure.topology.FGraphB = closure.topology.FCachedGraph ;

                    if ( ( closure.topology.FCachedGraph as global::Internal.TopologyShape).Count == 0 )
                        LorlaRel.RTL.__Global.Abort() ;
                } else {
                    if ( closure._shpB == closure.topology.FCachedShape )
                    {
                        // The false first argument builds B as a polygon, so the degenerate path
                        // takes the MakeDegeneratePolygon polygon.
                        closure.topology.FGraphB = new global::Internal.TopologyShape( false, (DRAROVEL_Shape)closure._shpB, closure.topology, false ) ;
                        ( closure.topology.FGraphB as global::Internal.TopologyShape).SetCached( true ) ;
                        closure.topology.FCachedGraph = closure.topology.FGraphB ;
                    }
                    else
                    {
                        closure.topology.FGraphB = new global::Internal.TopologyShape( false, (DRAROVEL_Shape)closure._shpB, closure.topology, false ) ;
                    }
                    if ( ( closure.topology.FGraphB as global::Internal.TopologyShape).Count == 0 )
                    {
                        // Same bookkeeping as for A: persistent keeps the cache state of the empty
                        // B graph across the free.
                        closure.persistent = ( closure.topology.FGraphB as global::Internal.TopologyShape).IsCached();
                        ol = closure.topology.FGraphB ;
                        LorlaRel.RTL.__Global.FreeObject( ref ol ) ;
                        closure.topology.FGraphB = (object)ol ;
                        // ClearFirstColumn plays for B the role that ClearFirstRow plays for A,
                        // and a false result returns at once.
                        result = closure.topology.ClearFirstColumn( ref closure.de9im );
                        if ( !result )
                        {
                            if (closure.persistent == true)
                            {
                                closure.topology.FCachedShape = null;
                                closure.topology.FCachedGraph = null;
                            }

                            return result;
                        }
                        // MakeDegeneratePolygon yields a temporary polygon that serves only as the
                        // source of the new B graph and is freed after the graph is built.
                        closure.deg_pol = closure.topology.MakeDegeneratePolygon(closure._shpB) ;

                        closure.topology.FGraphB = new global::Internal.TopologyShape( false, (DRAROVEL_Shape)closure.deg_pol, closure.topology, false );
                        ol = closure.deg_pol ;
                        LorlaRel.RTL.__Global.FreeObject( ref ol) ;
                        closure.deg_pol = ( DRAROVEL_ShapePolygon)ol ;
                        if ( closure.persistent == true)
                        {
                            closure.topology.FCachedGraph = closure.topology.FGraphA ;
                            (closure.topology.FGraphB as global::Internal.TopologyShape).SetCached( closure.persistent ) ;
                        }
                    }
                }
                // Both graphs must exist before this point. calculate_startY_and_crossingsNo reads
                // isShared on the part ends, so it runs after IntersectGraphs and
                // ClassifySegments.
                closure.topology.IntersectGraphs() ;

                (closure.topology.FGraphA as global::Internal.TopologyShape).ClassifySegments( closure.topology.FGraphB ) ;
                // Only A's segments are classified, with B passed as the polygon, so the count
                // covers A's parts alone.
                calculate_startY_and_crossingsNo( /* arguments include in closure */ ref closure
                                               );
            }
            catch (System.Exception e)
            {
                // On failure the lists are freed unless IsCached reports them as kept in the cache,
                // and false is returned.
                if (( closure.topology.FGraphA != null ) && !(closure.topology.FGraphA as global::Internal.TopologyShape).IsCached())
                {
                    // A graph can still be null here if the exception came before it was built,
                    // which the null test covers.
                    ol = closure.topology.FGraphA ;
                    LorlaRel.RTL.__Global.FreeObject( ref ol) ;
                    closure.topology.FGraphA = (object)ol ;
                }
                if ( ( closure.topology.FGraphB != null )  && !(closure.topology.FGraphB as global::Internal.TopologyShape).IsCached() )
                {
                    ol = closure.topology.FGraphB ;
                    LorlaRel.RTL.__Global.FreeObject( ref ol) ;
                    closure.topology.FGraphB = (object)ol ;
                }
                result = false ;
            }
            return result ;
        }

        /// <summary>
        /// Example: a chain from (0,0) to (5,0) with FSnapDistance 0.1 gives true at either end,
        /// because 5 &gt; 0.1. A chain whose head and tail both lie at (0,0) gives false, and a
        /// vertex inside a chain always gives false.
        /// </summary>
        internal static bool IsOpenEnd( /* arguments include in closure */ ref DRAROVEL_Topology.ArcArcRelationState closure    , global::Internal.TopologyVertex vertex
        )
        {
            global::Internal.TopologyVertex ul ;
            bool res ;
            // A vertex that is its own predecessor starts a chain; it is an open end only if the
            // far end of the chain lies farther away than the FSnapDistance tolerance, so closed rings do
            // not count.
            if ( vertex.prevVertex == vertex )
            {
                ul = vertex.nextVertex ;
                // Walks nextVertex until it reaches a vertex that links to itself, which is the
                // chain tail.
                for ( ; ul != ul.nextVertex ; ul = ul.nextVertex )
                {
                }
                if ( __Global.GisPoint2Point(vertex.position, ul.position) <= closure.topology.FSnapDistance )
                    res = false ;
                else
                    res = true ;
            }
            else if ( vertex.nextVertex == vertex )
            {
                // Mirror case: the vertex is the chain tail, so the walk follows prevVertex back
                // to the head.
                ul = vertex.prevVertex ;
                for ( ; ul != ul.prevVertex ; ul = ul.prevVertex )
                {
                }
                if ( __Global.GisPoint2Point(vertex.position, ul.position) <= closure.topology.FSnapDistance )
                    res = false ;
                else
                    res = true ;
            }
            else
                res = false ;
            return res ;
        }

        /// <summary>
        /// Returns true as soon as a shared vertex of FGraphA that is not an open end has a
        /// nextShared partner that is not an open end either. The pair found is left in closure.v1
        /// and closure.v2. Returns false when no such pair exists or FGraphA has no parts. Every
        /// vertex of every part is visited, so the cost grows with the vertex count.
        /// </summary>
        internal static bool HasInnerCrossing( /* arguments include in closure */ ref DRAROVEL_Topology.ArcArcRelationState closure
        )
        {
            int i ;
            int j ;
            int steps ;
            bool result = false ;
            int last = (closure.topology.FGraphA as global::Internal.TopologyShape).GetPartCount()-1 ;
            i = 0; if (i<=last)
            {
                last++;
                do
                {
                    closure.vlist1 = (closure.topology.FGraphA as global::Internal.TopologyShape).partList[i] ;

                    // The inner loop runs j over all vertices of the part, using the same guarded
                    // do-while form as the outer loop.
                    int jLast = closure.vlist1.vertices.Count - 1 ;
                    j = 0; if (j<=jLast)
                    {
                        jLast++;
                        do
                        {
                            closure.v1 = closure.vlist1.vertices[j] ;
                            if ( closure.v1.isShared )
                                if ( !IsOpenEnd( /* arguments include in closure */ ref closure, closure.v1
                                                     ) )
                                {
                                    // Steps to the partner on the other shape; partners from the
                                    // same owner are skipped, at most three steps, so a ring
                                    // made only of one shape's vertices cannot loop forever.
                                    closure.v2 = closure.v1.nextShared;
                                    steps=0;
                                    while((object)closure.v2.owner==(object)closure.v1.owner)
                                    {
                                        closure.v2=closure.v2.nextShared;
                                        steps++;
                                        if(steps>2)break;
                                    }

                                    if (!IsOpenEnd( /* arguments include in closure */ ref closure, closure.v2
                                                     ))
                                    {
                                        // The first qualifying pair ends the whole scan, and later
                                        // parts are not examined.
                                        result = true ;
                                        return result ;
                                    }
                                }
                            j++;
                        }while(j!=jLast) ;
                    }
                    i++;
                }while(i!=last);
            }
            return result ;
        }

        /// <summary>
        /// Scans the part ends of the graph passed as vertices rather than FGraphA. Returns true
        /// when a shared end has a nextShared partner that is not an open end. A shared first end
        /// counts only if it is an open end itself. When it is shared but not open, continue skips
        /// the rest of the part, so its last end is not examined.
        /// </summary>
        internal static bool HasOpenEndCrossing( ref DRAROVEL_Topology.ArcArcRelationState closure, object vertices,
            object otherVertices
        )
        {
            int i;
            int steps;

            bool result = false ;

            // An empty shape leaves the loop body unrun, and the method returns false.
            int last = (vertices as global::Internal.TopologyShape).GetPartCount()-1 ;
            for ( i = 0 ; i <= last ; i++ )
            {
                closure.vlist1 = (vertices as global::Internal.TopologyShape).partList[i] ;

                closure.v1 = closure.vlist1.vertices[0] ;
                if ( closure.v1.isShared )
                {
                    if ( !IsOpenEnd( /* arguments include in closure */ ref closure
                                         , closure.v1 ) )
                        continue ;
                    closure.v2 = closure.v1.nextShared;
                    steps=0;
                    while((object)closure.v2.owner==(object)closure.v1.owner)
                    {
                        closure.v2=closure.v2.nextShared;
                        steps++;
                        if(steps>2)break;
                    }

                    if (!IsOpenEnd( /* arguments include in closure */ ref closure, closure.v2
                                         ))
                    {
                        result = true ;
                        return result ;
                    }
                }

                // Last end of the part: a shared vertex goes through the same partner walk, and
                // the partner is tested with IsOpenEnd.
                closure.v1 = closure.vlist1.vertices[closure.vlist1.vertices.Count-1] ;
                if ( closure.v1.isShared )
                {
                    closure.v2 = closure.v1.nextShared;
                    steps=0;
                    while((object)closure.v2.owner==(object)closure.v1.owner)
                    {
                        closure.v2=closure.v2.nextShared;
                        steps++;
                        if(steps>2)break;
                    }

                    if (!IsOpenEnd( /* arguments include in closure */ ref closure, closure.v2
                                         ))
                    {
                        result = true ;
                        return result ;
                    }
                }
            }
            
            return result ;
        }

        /// <summary>
        /// Works like HasOpenEndCrossing over FGraphA but reverses the partner test. It returns
        /// true when a shared open end of A has a partner that is also an open end, such as two
        /// arcs meeting end to end. A shared end that is not open makes continue skip the rest of
        /// its part, at either end.
        /// </summary>
        internal static bool HasOpenEndToOpenEndCrossing( /* arguments include in closure */ ref  DRAROVEL_Topology.ArcArcRelationState closure
        )
        {
            int i;
            int steps;
            bool result =false ;
            int last = (closure.topology.FGraphA as global::Internal.TopologyShape).GetPartCount()-1 ;
            for ( i = 0 ; i <= last ; i++ )
            {
                closure.vlist1 = (closure.topology.FGraphA as global::Internal.TopologyShape).partList[i] ;

                closure.v1 = closure.vlist1.vertices[0] ;
                if ( closure.v1.isShared )
                {
                    if (!IsOpenEnd( ref closure, closure.v1) )
                        continue ;
                    closure.v2 = closure.v1.nextShared;
                    steps=0;
                    while((object)closure.v2.owner==(object)closure.v1.owner)
                    {
                        closure.v2=closure.v2.nextShared;
                        steps++;
                        if(steps>2)break;
                    }

                    if (IsOpenEnd(
                                         ref closure,closure.v2))
                    {
                        result = true ;
                        return result ;
                    }
                }

                closure.v1 = closure.vlist1.vertices[closure.vlist1.vertices.Count-1] ;
                if ( closure.v1.isShared )
                {
                    // At the last end, continue only moves on to the next part, because nothing
                    // follows in the loop body.
                    if ( !IsOpenEnd( ref closure , closure.v1)  )
                        continue ;
                    closure.v2 = closure.v1.nextShared;
                    steps=0;
                    while((object)closure.v2.owner==(object)closure.v1.owner)
                    {
                        closure.v2=closure.v2.nextShared;
                        steps++;
                        if(steps>2)break;
                    }

                    if (IsOpenEnd(
                                        ref closure, closure.v2))
                    {
                        result = true ;
                        return result ;
                    }
                }
            }
            
            return result ;
        }

        /// <summary>
        /// Counts per graph the ends of open parts that touch nothing: b1NoCrossings for FGraphA
        /// and b2NoCrossings for FGraphB. A part is skipped whole when IsOpenEnd reports its first
        /// vertex as not open, so closed rings add nothing. Example: A has two open parts, one with
        /// no shared end and one with only its last end shared; b1NoCrossings becomes 2 + 1 = 3.
        /// </summary>
        internal static void CountFreeEnds( /* arguments include in closure */ ref DRAROVEL_Topology.ArcArcRelationState closure   )
        {
            closure.b1NoCrossings =  0 ;
            int i ;
            global::Internal.TopologyVertex v ;
            global::Internal.TopologyPart vl ;
            int last= (closure.topology.FGraphA as global::Internal.TopologyShape).GetPartCount()-1 ;
            for ( i = 0 ; i <= last ; i++ )
            {

                vl = (closure.topology.FGraphA as global::Internal.TopologyShape).partList[i] ;
                v = vl.vertices[0] ;
                if ( !IsOpenEnd( /* arguments include in closure */ ref closure,
                                     v ) )
                    continue ;

                if ( !v.isShared )
                    closure.b1NoCrossings =  closure.b1NoCrossings+1 ;

                // The last end has no IsOpenEnd call of its own; the first-end test decides for
                // the whole part.
                v = vl.vertices[vl.vertices.Count-1] ;
                if ( !v.isShared )
                    closure.b1NoCrossings =  closure.b1NoCrossings+1 ;
            }
            

            // The B count is reset before counting, so a second run on the same state does not add
            // to the earlier total.
            closure.b2NoCrossings = 0 ;
            last= (closure.topology.FGraphB as global::Internal.TopologyShape).GetPartCount()-1 ;
            for ( i = 0 ; i <= last ; i++ )
            {

                vl = (closure.topology.FGraphB as global::Internal.TopologyShape).partList[i] ;
                v = vl.vertices[0] ;
                if ( !IsOpenEnd( /* arguments include in closure */ ref closure,
                                     v))
                    continue ;

                if ( !v.isShared )
                    closure.b2NoCrossings =  closure.b2NoCrossings+1 ;

                v = vl.vertices[vl.vertices.Count-1] ;
                if ( !v.isShared )
                    closure.b2NoCrossings =  closure.b2NoCrossings+1 ;
            }
        }

        /// <summary>
        /// Arc-against-arc counterpart of CrossingOverlay_2_Execute. Both graphs are built with
        /// true as first argument, and an empty B is replaced from MakeDegenerateArc(_shpB) after
        /// ClearFirstColumn. After IntersectGraphs, each graph is classified with a null partner
        /// before CountFreeEnds runs. Returns false on a false ClearFirstRow or ClearFirstColumn
        /// result or on any caught exception, and true otherwise.
        /// </summary>
        internal static  bool CATGIS_RENNORIX11_CrossingOverlay_1_Execute( /* arguments include in closure */ ref DRAROVEL_Topology.ArcArcRelationState closure
        )
        {
            bool result = true ;
            object ol ;
            try
            {                
                // Cache reuse works as in the arc-polygon version: the cached graph is cleared of
                // processing data and reused as A.
                if ( ( closure._shpA == closure.topology.FCachedShape )
                        && ( closure.topology.FCachedGraph != null )
                    )
                {
                    ( closure.topology.FCachedGraph as global::Internal.TopologyShape).ClearProcessingData() ;
                    closure.topology.FGraphA = closure.topology.FCachedGraph ;

                    if ( ( closure.topology.FCachedGraph as global::Internal.TopologyShape).Count == 0 )
                        LorlaRel.RTL.__Global.Abort() ;
                }
                else
                {
                    // FreeGraphs is skipped only when B will take FCachedGraph in the block
                    // further down.
                    if ( ( closure._shpB != closure.topology.FCachedShape ) || ( closure.topology.FCachedGraph == null ) )
                        closure.topology.FreeGraphs() ;

                    if ( closure._shpA == closure.topology.FCachedShape )
                    {
                        closure.topology.FGraphA = new global::Internal.TopologyShape( true, (DRAROVEL_Shape)closure._shpA, closure.topology, false ) ;
                        ( closure.topology.FGraphA as global::Internal.TopologyShape).SetCached( true ) ;
                        closure.topology.FCachedGraph= closure.topology.FGraphA ;
                    } else {
                        closure.topology.FGraphA = new global::Internal.TopologyShape( true, (DRAROVEL_Shape)closure._shpA, closure.topology, false ) ;
                    }
                    // An empty A graph goes through the same sequence as in
                    // CrossingOverlay_2_Execute: free, ClearFirstRow, rebuild from a degenerate
                    // arc, and restore the cache mark.
                    if ( ( closure.topology.FGraphA as global::Internal.TopologyShape).Count == 0 )
                    {
                        closure.persistent = ( closure.topology.FGraphA as global::Internal.TopologyShape).IsCached();
                        ol = closure.topology.FGraphA ;
                        LorlaRel.RTL.__Global.FreeObject( ref ol) ;
                        closure.topology.FGraphA = (object)ol ;
                        result = closure.topology.ClearFirstRow( ref closure.de9im );
                        if ( !result )
                        {
                            if (closure.persistent == true)
                            {
                                closure.topology.FCachedShape = null;
                                closure.topology.FCachedGraph = null;
                            }
                            
                            return result ;
                        }
                        closure.deg_arc = closure.topology.MakeDegenerateArc( closure._shpA ) ;

                        closure.topology.FGraphA = new global::Internal.TopologyShape( true, (DRAROVEL_Shape)closure.deg_arc, closure.topology, false );
                        ol = closure.deg_arc ;
                        LorlaRel.RTL.__Global.FreeObject( ref ol) ;
                        closure.deg_arc = ( DRAROVEL_ShapeArc)ol ;

                        if ( closure.persistent == true)
                        {
                            closure.topology.FCachedGraph = closure.topology.FGraphA ;
                            (closure.topology.FGraphA as global::Internal.TopologyShape).SetCached( closure.persistent ) ;
                        }
                    }
                }
                if ( ( closure._shpB == closure.topology.FCachedShape )
                    && ( closure.topology.FCachedGraph != null ) )
                {
                    ( closure.topology.FCachedGraph as global::Internal.TopologyShape).ClearProcessingData() ;
                    closure.topology.FGraphB = closure.topology.FCachedGraph ;

                    if ( ( closure.topology.FCachedGraph as global::Internal.TopologyShape).Count == 0 )
                        LorlaRel.RTL.__Global.Abort() ;
                } else {
                    // Unlike the arc-polygon case, B is built with true, the same first argument
                    // as A.
                    if ( closure._shpB == closure.topology.FCachedShape )
                    {
                        closure.topology.FGraphB = new global::Internal.TopologyShape( true, (DRAROVEL_Shape)closure._shpB, closure.topology, false ) ;
                        ( closure.topology.FGraphB as global::Internal.TopologyShape).SetCached( true ) ;
                        closure.topology.FCachedGraph = closure.topology.FGraphB ;
                    } else {
                        closure.topology.FGraphB = new global::Internal.TopologyShape( true, (DRAROVEL_Shape)closure._shpB, closure.topology, false ) ;
                    }
                    if ( ( closure.topology.FGraphB as global::Internal.TopologyShape).Count == 0 )
                    {
                        closure.persistent = ( closure.topology.FGraphB as global::Internal.TopologyShape).IsCached();
                        ol = closure.topology.FGraphB ;
                        LorlaRel.RTL.__Global.FreeObject( ref ol) ;
                        closure.topology.FGraphB = (object)ol ;
                        // ClearFirstColumn handles an empty B, and a false result returns before
                        // any replacement graph is built.
                        result = closure.topology.ClearFirstColumn( ref closure.de9im );
                        if ( !result )
                        {
                            if (closure.persistent == true)
                            {
                                closure.topology.FCachedShape = null;
                                closure.topology.FCachedGraph = null;
                            }
                            
                            return result ;
                        }
                        // Both empty-graph paths use MakeDegenerateArc here, because both shapes
                        // are handled as arcs.
                        closure.deg_arc = closure.topology.MakeDegenerateArc( closure._shpB ) ;

                        closure.topology.FGraphB = new global::Internal.TopologyShape( true, (DRAROVEL_Shape)closure.deg_arc, closure.topology, false );
                        ol = closure.deg_arc ;
                        LorlaRel.RTL.__Global.FreeObject( ref ol) ;
                        closure.deg_arc = ( DRAROVEL_ShapeArc)ol ;
                        if ( closure.persistent == true)
                        {
                            closure.topology.FCachedGraph = closure.topology.FGraphA ;
                            (closure.topology.FGraphB as global::Internal.TopologyShape).SetCached( closure.persistent ) ;
                        }
                    }
                }
                // ClassifySegments gets null here rather than the other graph. CountFreeEnds then
                // reads isShared on the part ends of both graphs.
                closure.topology.IntersectGraphs() ;

                (closure.topology.FGraphA as global::Internal.TopologyShape).ClassifySegments( null ) ;
                (closure.topology.FGraphB as global::Internal.TopologyShape).ClassifySegments( null ) ;
                CountFreeEnds( /* arguments include in closure */ ref closure
                                          ) ;
            }
            catch (System.Exception e)
            {
                // As in the arc-polygon version, only graphs not marked cached are freed, and a
                // graph that is still null is passed over.
                if ( ( closure.topology.FGraphA != null ) && !(closure.topology.FGraphA as global::Internal.TopologyShape).IsCached() )
                {
                    ol = closure.topology.FGraphA ;
                    LorlaRel.RTL.__Global.FreeObject( ref ol) ;
                    closure.topology.FGraphA = (object)ol ;
                }
                if ( ( closure.topology.FGraphB != null ) && !(closure.topology.FGraphB as global::Internal.TopologyShape).IsCached() )
                {
                    ol = closure.topology.FGraphB ;
                    LorlaRel.RTL.__Global.FreeObject( ref ol) ;
                    closure.topology.FGraphB = (object)ol ;
                }
                result = false ;
            }
            return result ;
        }

        /// <summary>
        /// Sets boundary_checked before counting. bNumber starts at 0, so a graph with no parts, or
        /// with only closed parts, gives 0.
        /// </summary>
        internal static  void CountBoundaryPoints( /* arguments include in closure */ ref DRAROVEL_Topology.ShapeArcRelationState closure   )
        {
            closure.bNumber = 0 ;
            closure.boundary_checked = true ;
            int i;

            global::Internal.TopologyVertex v1, v2 ;
            int last = (closure.topology.FGraphA as global::Internal.TopologyShape).GetPartCount()-1 ;
            i = 0; if(i<=last)
            {
                last++;
                do
                {
                    closure.vlist = (closure.topology.FGraphA as global::Internal.TopologyShape).partList[i] ;
                    v1 = closure.vlist.vertices[0] ;
                    v2 = closure.vlist.vertices[closure.vlist.vertices.Count-1] ;

                    // Each part whose ends are farther apart than FSnapDistance is open and adds two
                    // boundary points, e.g. three open parts give 6.
                    if ( __Global.GisPoint2Point(v1.position, v2.position) > closure.topology.FSnapDistance )
                        closure.bNumber =  closure.bNumber+2 ;
                    i++;
                }while(i!=last);
            }
        }

        /// <summary>
        /// Returns true at the first part of FGraphA where closure.point lies within FSnapDistance
        /// of exactly one end. A part with both ends within reach resets result, and the scan goes
        /// on. If no part qualifies, it returns false. Example with FSnapDistance 0.01: a part from
        /// (0,0) to (10,0) and point (0,0) gives true, while a ring starting and ending at (0,0)
        /// does not count for that part.
        /// </summary>
        internal static  bool IsPointOnBoundary( /* arguments include in closure */ ref DRAROVEL_Topology.ShapeArcRelationState closure
        )
        {
            bool result = false ;
            int i;

            int last = (closure.topology.FGraphA as global::Internal.TopologyShape).GetPartCount()-1 ;
            i = 0; if(i<=last)
            {
                last++;
                do
                {

                    closure.vlist = (closure.topology.FGraphA as global::Internal.TopologyShape).partList[i] ;
                    closure.v = closure.vlist.vertices[0] ;
                    // result carries the first-end match into the last-end test of the same part.
                    // Every path that does not return leaves it false before the next part.
                    if ( __Global.GisPoint2Point(closure.point, closure.v.position) <= closure.topology.FSnapDistance )
                        result = true ;

                    closure.v = closure.vlist.vertices[closure.vlist.vertices.Count-1] ;
                    if ( __Global.GisPoint2Point(closure.point, closure.v.position) <= closure.topology.FSnapDistance )
                    {
                        if ( result )
                            result = false ;
                        else
                            return true ;
                    } else if ( result )
                        return true ;
                    i++;
                }while(i!=last);
            }
            
            return false ;
        }

        /// <summary>
        /// Example with FSnapDistance 0.01: two parts that both start and end at (0,0) give true
        /// for point (0,0), but if one part ends at (1,0) the result is false.
        /// </summary>
        internal static  bool IsPointAtAllEnds( /* arguments include in closure */ ref DRAROVEL_Topology.ShapeArcRelationState closure
        )
        {
            int i;

            int last = (closure.topology.FGraphA as global::Internal.TopologyShape).GetPartCount()-1 ;
            i=0; if(i<=last)
            {
                last++;
                do
                {

                    closure.vlist = (closure.topology.FGraphA as global::Internal.TopologyShape).partList[i] ;
                    closure.v = closure.vlist.vertices[0] ;
                    // True only when the point lies within FSnapDistance of every end of every part; with
                    // no parts it is true.
                    if ( __Global.GisPoint2Point(closure.point, closure.v.position) > closure.topology.FSnapDistance )
                        return false ;

                    closure.v = closure.vlist.vertices[closure.vlist.vertices.Count-1] ;
                    if ( __Global.GisPoint2Point(closure.point, closure.v.position) > closure.topology.FSnapDistance )
                        return false ;
                    i++;
                }while(i!=last);
            }
            
            return true ;
        }
        /// <summary>
        /// Returns false, with nothing changed, when no entry has exactly the X and Y of point,
        /// which includes an empty list. Example: entries at (1,2) and (3,4) with point (3,4) give
        /// true at the second entry, where the scan stops.
        /// </summary>
        internal static bool FindAndCountPoint( LorlaRel.RTL.TList<global::Internal.TopologySnapPoint> list, DRAROVEL_Point point )
        {
            int i ;
            bool result = false ;
            global::Internal.TopologySnapPoint podany_punkt;
            int last = list.Count - 1 ;
            i = 0 ; if ( i<=last )
            {
                last++ ;
                do
                {
                    podany_punkt = list[i] ;
                    // Exact coordinate equality, with no tolerance; only the first match has its
                    // count increased.
                    if ( ( podany_punkt.point.X == point.X )
                        && ( podany_punkt.point.Y == point.Y )
                    )
                    {
                        podany_punkt.count = podany_punkt.count+1 ;
                        result = true ;
                        break ;
                    }
                    i++ ;
                } while ( i != last ) ;
            }
            return result ;
        }

        /// <summary>
        /// Picks an index into list by count and distance, or returns -1 when the list is empty. An
        /// entry counted more than once with distance zero ends the scan.
        /// </summary>
        internal static int FindBestPointIndex( LorlaRel.RTL.TList<global::Internal.TopologySnapPoint> list )
        {
            int i ;
            global::Internal.TopologySnapPoint podany_punkt;
            double temp ;
            int noX, maxim ;
            int result = -1 ;
            // Starts near the largest double so any real distance is smaller.
            temp = 1.7e308;
            // With maxim at 0, the first entry with a count of 1 or more takes the lead. Entries
            // with count 0 can still be chosen through the tie branch: counts 0 and 0 with
            // distances 7 and 3 give index 1.
            maxim = 0 ;
            int last = list.Count - 1 ;
            i = 0 ; if ( i<=last )
            {
                last++ ;
                do
                {
                    podany_punkt = list[i] ;
                    noX = podany_punkt.count ;
                    // A point hit more than once with distance exactly zero wins at once; otherwise
                    // the highest count is chosen, ties going to the smaller distance. Returns -1 for
                    // an empty list or when every count is zero.
                    if ( noX > 1 && podany_punkt.distance == 0d )
                    {
                        result = i ;
                        break ;
                    }
                    // Example: counts 2, 3, 3 with distances 5, 4, 1 give index 2. Entry 0 sets
                    // maxim to 2, entry 1 raises it to 3 at distance 4, and entry 2 ties at 3 with
                    // the smaller distance 1.
                    if ( noX > maxim )
                    {
                        result = i ;
                        maxim = noX ;
                        temp = podany_punkt.distance ;
                    } else if ( ( noX == maxim ) && ( podany_punkt.distance < temp ) )
                    {
                        result = i ;
                        maxim = noX ;
                        temp = podany_punkt.distance ;
                    }
                    i++ ;
                } while ( i != last ) ;
            }
            return result ;
        }
        /// <summary>
        /// Builds a new arc from closure.ptlist, using a copy of closure._shp emptied by Reset as
        /// the container. The first and last entries are always added as points, and entries
        /// between them can start new parts through their IprE and bprW flags.
        /// </summary>
        internal static DRAROVEL_ShapeArc BuildArcFromPoints( /* arguments include in closure */ ref DRAROVEL_Topology.ArcSplitState closure
        )
        {

            var int_list= (closure._shp.CreateCopy() as DRAROVEL_ShapeArc);
            int_list.Reset() ;
            int_list.AddPart() ;
            int_list.AddPoint(closure.ptlist[0].dprG);
            int i;

            // Interior entries are 1..Count-2. ptlist[0] is read unconditionally, so the list must
            // not be empty; with one entry the loop does not run and ptlist[0] is added twice, as
            // both first and last point.
            int last = closure.ptlist.Count - 2 ;
            i = 1; if(i<=last)
            {
                last++;
                do
                {
                    // IprE opens a part before the point, so the point starts a new part that
                    // shares nothing with the previous one. Example: P0..P3 with IprE on P2 gives
                    // parts P0,P1 and P2,P3.
                    if ( closure.ptlist[i].IprE )
                        int_list.AddPart() ;

                    int_list.AddPoint(closure.ptlist[i].dprG);

                    // bprW adds the point, then opens a part starting with the same point, so both
                    // parts share it. Example: P0..P3 with bprW on P1 gives parts P0,P1 and
                    // P1,P2,P3.
                    if ( closure.ptlist[i].bprW )
                         {
                            int_list.AddPart() ;
                            int_list.AddPoint(closure.ptlist[i].dprG) ;
                        }
                    i++;
                }while(i!=last) ;
            }
            int_list.AddPoint(closure.ptlist[closure.ptlist.Count - 1].dprG);
            return int_list ;
        }

        internal static void SplitShapeAtCrossings( /* arguments include in closure */ ref DRAROVEL_Topology.SplitByArcState closure )
        {
            // Unlike the Execute methods, this method builds both graphs itself with no cache and
            // frees both before returning.
            closure.topology.FGraphA = new global::Internal.TopologyShape( true, closure._shape, closure.topology );
            DRAROVEL_ShapeArc v ;
            int int_num, h, i;
            global::Internal.TopologyVertex vp ;
            int partIdx ;
            object ol ;

            if ( (closure.topology.FGraphA as global::Internal.TopologyShape).Count <= 1 )
            {
                ol = closure.topology.FGraphA ;
                LorlaRel.RTL.__Global.FreeObject( ref ol) ;
                closure.topology.FGraphA = (object)ol ;
                return ;
            }

            // Reached only when A has at least two vertices. A B graph with one vertex or fewer
            // frees both graphs and returns without creating resultList.
            closure.topology.FGraphB = new global::Internal.TopologyShape( true, (DRAROVEL_Shape)closure._arc, closure.topology );

            if ( (closure.topology.FGraphB as global::Internal.TopologyShape).Count <= 1 )
            {
                ol = closure.topology.FGraphB ;
                LorlaRel.RTL.__Global.FreeObject( ref ol) ;
                closure.topology.FGraphB = (object)ol ;

                ol = closure.topology.FGraphA ;
                LorlaRel.RTL.__Global.FreeObject( ref ol) ;
                closure.topology.FGraphA = (object)ol ;
    
                return ;
            }
            // resultList is created only once both graphs have at least two vertices, before the
            // cut loop appends pieces to it.
            closure.resultList = new LorlaRel.RTL.TObjectList<object>(true);

            closure.topology.IntersectGraphs() ;

            // i counts the points held by the current piece v.
            i = 0 ;

            // The first piece is a copy of _shape emptied by Reset, with one empty part ready for
            // points.
            v = (closure._shape.CreateCopy() as DRAROVEL_ShapeArc);
            v.Reset();
            v.AddPart();

            int partLast = (closure.topology.FGraphA as global::Internal.TopologyShape).GetPartCount()-1 ;
            partIdx = 0 ; if(partIdx<=partLast)
            {
                partLast++;
                do
                {
                    (closure.topology.FGraphA as global::Internal.TopologyShape).SetActivePart( partIdx ) ;

                    // The walk starts at the part's first vertex and follows nextVertex for as
                    // many steps as the part has vertices.
                    vp = (closure.topology.FGraphA as global::Internal.TopologyShape).GetActivePart().vertices[0] ;
                    h = (closure.topology.FGraphA as global::Internal.TopologyShape).GetActivePart().vertices.Count - 1;

                    int vertexLast = h;
                    int_num = 0 ; if(int_num<=vertexLast)
                    {
                        vertexLast++;
                        do
                        {
                            if ( int_num > 0 )
                            {
                                vp = vp.nextVertex ;
                            }
                            v.AddPoint3D( vp.sourcePoint3D) ;
                            i++ ;
                            // A shared vertex ends the piece only when the piece already has
                            // another point, so a piece never splits at its own first point. The
                            // shared point also starts the next piece. Example: vertices a, b, c,
                            // d, e with b and d shared give pieces a-b, b-c-d and d-e.
                            if ( vp.isShared && ( i > 1 ) )
                            {
                                closure.resultList.Add( v ) ;

                                v = (closure._shape.CreateCopy() as DRAROVEL_ShapeArc);
                                v.Reset();
                                v.AddPart();
                                v.AddPoint3D( vp.sourcePoint3D ) ;
                                i = 1 ;
                            }
                            int_num++;
                        }while(int_num!=vertexLast)  ;
                    }
                    // At the end of a part, a piece of two or more points is stored and a fresh
                    // one is begun with i reset to 0.
                    if (i > 1)
                    {
                        closure.resultList.Add( v ) ;

                        v = (closure._shape.CreateCopy() as DRAROVEL_ShapeArc );
                        v.Reset();
                        v.AddPart();
                        i = 0 ;
                    }
                    partIdx++;
                }while(partIdx!=partLast);
            }

            ol = closure.topology.FGraphB ;
            LorlaRel.RTL.__Global.FreeObject( ref ol) ;
            closure.topology.FGraphB = (object)ol ;

            ol = closure.topology.FGraphA ;
            LorlaRel.RTL.__Global.FreeObject( ref ol) ;
            closure.topology.FGraphA = (object)ol ;

            // v here is the piece begun after the last store and is never added to resultList, so
            // it is freed.
            ol = v ;
            LorlaRel.RTL.__Global.FreeObject( ref ol) ;
            v = ( DRAROVEL_ShapeArc)ol ;

            // A list that received no pieces is freed, and resultList takes the value FreeObject
            // leaves in ol.
            if ( closure.resultList.Count == 0 )
            {
                ol = closure.resultList ;
                LorlaRel.RTL.__Global.FreeObject( ref ol) ;
                closure.resultList= (LorlaRel.RTL.TObjectList<object>)ol ;
            }
        }

        /// <summary>
        /// Trims FGraphB part by part, first from the head and then from the tail, until each end
        /// reaches a shared vertex that fails the removal test. Removed vertices and their edges
        /// are freed, and the edges are taken out of FNewEdges. Parts cut down to one vertex are
        /// flagged in sprawdz and dropped from partList afterwards. Returns false when the last
        /// part shrinks to one vertex while break_flag is still false, or when a drop would remove
        /// the only part left; otherwise returns true.
        /// </summary>
        internal static  bool CATGIS_RENNORIX11_CrossingOverlay_Execute( /* arguments include in closure */ ref DRAROVEL_Topology.SplitByArcState closure
        )
        {
            global::Internal.TopologyVertex vp ;
            global::Internal.TopologyPart Vpr ;
            int int_num, l, t, tail ;
            bool[] sprawdz = null ;
            bool b, break_flag = false ;
            object ol ;
            // clean poly with one point
            b = false ;
            t = (closure.topology.FGraphB as global::Internal.TopologyShape).GetPartCount() ;
            // Array.Resize on a null array creates one of t elements, and every entry is then set
            // true, marking the part as kept. With t equal to 0 both loops are empty and true is
            // returned.
            System.Array.Resize<bool>( ref sprawdz, t ) ;

            int last = t - 1;
            int_num = 0 ; if(int_num<=last)
            {
                last++;
                do
                {
                    sprawdz[int_num] = true ;
                    int_num++;
                }while(int_num!=last);
            }

            for ( int_num = 0 ; int_num <= t - 1 ; int_num++ )
            {
                (closure.topology.FGraphB as global::Internal.TopologyShape).SetActivePart( int_num ) ;

                Vpr = (closure.topology.FGraphB as global::Internal.TopologyShape).partList[int_num] ;
                while ( true )
                {
                    // A part down to one vertex can hold no segment, so its last vertex is freed
                    // and the part is flagged for dropping.
                    if ( Vpr.vertices.Count <= 1 )
                    {
                        // On the last part with break_flag still false, no part has reached the
                        // tail stage, so false is returned before this part's vertex is freed.
                        if ( !break_flag && ( int_num == t-1 ) )
                        {
                            sprawdz = null ;
                            return break_flag ;
                        }

                        LorlaRel.RTL.__Global.FreeObjectNotNil( Vpr.vertices[0] ) ;
                        Vpr.vertices.RemoveAt( 0 ) ;

                        sprawdz[int_num] = false ;
                        b = true ;
                        break ;
                    }
                    vp = Vpr.vertices[0] ;
                    // Each head candidate is made a chain head by pointing prevVertex at itself,
                    // so whichever vertex stops the trimming starts the remaining chain.
                    vp.prevVertex = vp ;

                    if ( vp.isShared )
                    {
                        // A shared head stops the trimming when its next segment is not classed
                        // sNode or when its nextShared link is not a two-vertex ring. Otherwise
                        // the partner is unmarked and unlinked, so it no longer refers to a vertex
                        // about to be freed.
                        if ( ( vp.nextSegmentClass != global::Internal.TopologySegmentClass.sNode ) || ( (object)vp.nextShared.nextShared != (object)vp ) )
                            break ;
                        vp.nextShared.isShared = false ;
                        vp.nextShared.nextShared = null ;
                    }

                    // The vertex's edge record is also in FNewEdges and must leave that list before it
                    // is freed.
                    l = closure.topology.FNewEdges.IndexOf( vp.nextEdge) ;
                    // The head vertex holds the segment to its successor in nextEdge. Both are
                    // freed, and the vertex is removed from index 0 so the next vertex becomes the
                    // head.
                    ol = vp.nextEdge ;
                    LorlaRel.RTL.__Global.FreeObject( ref ol) ;
                    vp.nextEdge = (global::Internal.TopologyEdge)ol;

                    closure.topology.FNewEdges.RemoveAt( l ) ;
                    ol = vp ;
                    LorlaRel.RTL.__Global.FreeObject( ref ol) ;
                    vp = ( global::Internal.TopologyVertex)ol ;
                    Vpr.vertices.RemoveAt(  0  ) ;
                }
                // A part emptied by the head loop has already been flagged, so the tail loop is
                // skipped for it.
                if ( Vpr.vertices.Count == 0 )
                    continue ;

                while ( true )
                {
                    if ( Vpr.vertices.Count <= 1 )
                    {
                        if ( !break_flag && ( int_num == t-1 ) )
                        {
                            sprawdz = null ;
                            return break_flag ;
                        }

                        LorlaRel.RTL.__Global.FreeObjectNotNil( Vpr.vertices[0] ) ;
                        Vpr.vertices.RemoveAt( 0 ) ;

                        sprawdz[int_num] = false ;
                        b = true ;
                        break ;
                    }
                    // Reaching this line means the part still has at least two vertices in the
                    // tail stage; break_flag records this for the early-return test.
                    break_flag = true ;
                    tail = Vpr.vertices.Count - 1 ;

                    vp = Vpr.vertices[tail] ;
                    // The tail candidate becomes the chain tail by pointing nextVertex at itself.
                    vp.nextVertex = vp ;

                    if ( vp.isShared )
                    {
                        // Mirror of the head test, using the previous segment's class and fNode.
                        if ( ( vp.prevSegmentClass != global::Internal.TopologySegmentClass.fNode ) || ( (object)vp.nextShared.nextShared != (object)vp ) )
                            break ;
                        vp.nextShared.isShared = false ;
                        vp.nextShared.nextShared = null ;
                    }

                    // The segment into the tail vertex, held in prevEdge, is freed together with
                    // the vertex and taken out of FNewEdges.
                    l = closure.topology.FNewEdges.IndexOf( vp.prevEdge ) ;
                    ol = vp.prevEdge ;
                    LorlaRel.RTL.__Global.FreeObject( ref ol) ;
                    vp.prevEdge = ( global::Internal.TopologyEdge)ol;

                    closure.topology.FNewEdges.RemoveAt( l ) ;
                    ol = vp ;
                    LorlaRel.RTL.__Global.FreeObject( ref ol) ;
                    vp = ( global::Internal.TopologyVertex)ol ;
                    Vpr.vertices.RemoveAt( tail ) ;
                }
            }

            if ( b )
            {
                int_num = 0 ;
                // Flagged parts are removed from the highest index down, so each RemoveAt leaves
                // the indexes still to be visited unchanged.
                for ( l = t-1 ; l >= int_num ; l-- )
                {
                    if ( !sprawdz[l] )
                    {
                        // The shape is never left without parts: meeting a flagged part while
                        // numParts is 1 returns false instead of removing it.
                        if ( (closure.topology.FGraphB as global::Internal.TopologyShape).numParts == 1 )
                        {
                            break_flag =  false ;
                            return break_flag ;
                        }
                        (closure.topology.FGraphB as global::Internal.TopologyShape).partList.RemoveAt( l ) ;

                        (closure.topology.FGraphB as global::Internal.TopologyShape).numParts -- ;
                    }
                }
            }
            sprawdz = null ;
            break_flag = true ;
            return break_flag ;
        }

        /// <summary>
        /// True when vertex2 can be reached from vertex1 through nextShared, meaning both are in
        /// one ring. Example: ring a→b→c→a gives true for (a, c), while a vertex from another ring
        /// gives false once the walk returns to a.
        /// </summary>
        internal static bool IsAlreadyLinked( /* arguments include in closure */ ref DRAROVEL_Topology.SplitByArcState closure   ,  global::Internal.TopologyVertex vertex1,
            global::Internal.TopologyVertex vertex2
        )
        {
            global::Internal.TopologyVertex v ;
            bool result = false;
            // A vertex without a nextShared link belongs to no ring, so it cannot be linked to anything.
            if ( ( vertex1.nextShared == null ) || ( vertex2.nextShared == null ) )
                return result ;

            v = vertex1.nextShared;
            // Follows the nextShared ring from vertex1 and stops either at vertex2 or after coming back
            // to vertex1, so a closed ring always ends the loop.
            for (;; )
            {
                if ( (object)v == (object)vertex2 )
                {
                    result = true ;
                    break ;
                }
                if ( (object)v == (object)vertex1 )
                    break ;
                v = v.nextShared;
            }
            return result ;
        }

        /// <summary>
        /// Joins two crossing vertices into one nextShared ring, and does nothing when vertex1
        /// already points straight at vertex2. When only one vertex is unlinked, it is inserted
        /// just before the other, and the ring member that pointed at the other is redirected to
        /// it. When both are linked in separate rings, the rings are merged; vertices already in
        /// one ring are left as they are.
        /// </summary>
        internal static void LinkCrossing( /* arguments include in closure */ ref DRAROVEL_Topology.SplitByArcState closure   ,  global::Internal.TopologyVertex vertex1,
            global::Internal.TopologyVertex vertex2
        )
        {
            // Two fresh vertices form a two-element ring and count as one new crossing in FNewRingCount;
            // joining existing rings does not change that count.
            if ( ( vertex1.nextShared == null ) && ( vertex2.nextShared == null ) )
            {
                vertex1.isShared = true ;
                vertex1.nextShared = vertex2 ;
                vertex2.isShared = true ;
                vertex2.nextShared = vertex1 ;
                closure.topology.FNewRingCount = closure.topology.FNewRingCount+1 ;
            } else if ( ( vertex1.nextShared != null ) && ( (object)vertex1.nextShared == (object)vertex2 )
                    )
            {
                return ;
            }
            else
            {
                global::Internal.TopologyVertex vsi_head;

                global::Internal.TopologyVertex v1;
                global::Internal.TopologyVertex v2;
                if ( vertex1.nextShared == null )
                {
                    // Example: ring a→b→a, with c as an unlinked vertex1 and a as vertex2. c
                    // points at a, the walk from a stops at b because b's nextShared is a, and b
                    // is redirected to c, giving a→b→c→a.
                    vsi_head = vertex1;
                    vsi_head.isShared = true ;
                    vertex1.nextShared = vertex2;
                    v1 = vertex2;
                    v2 = vertex2;
                } else if (vertex2.nextShared == null )
                {
                    // Mirror case: vertex2 is the unlinked one and is inserted just before vertex1
                    // in vertex1's ring.
                    vsi_head = vertex2;
                    vsi_head.isShared = true ;
                    vertex2.nextShared = vertex1;
                    v1 = vertex1;
                    v2 = vertex1;
                } else {
                    // Both vertices are linked. If they already share a ring nothing is done,
                    // which also covers vertex2 pointing straight at vertex1.
                    if ( IsAlreadyLinked( /* arguments include in closure */ ref closure
                                   ,  vertex1, vertex2
                                   ) )
                        return ;

                    // Merge example: rings a→b→a and c→d→c, with a as vertex1 and c as vertex2.
                    // vsi_head is b and a points at c; the walk from c stops at d, and d is
                    // redirected to b, giving a→c→d→b→a.
                    vsi_head = vertex1.nextShared;
                    vertex1.nextShared = vertex2;
                    v1 = vertex2;
                    v2 = vertex2;
                }

                global::Internal.TopologyVertex v_temp = v1;
                // The walk looks for the vertex whose nextShared is v2, which is the predecessor
                // of v2 in its ring. The v_temp check stops the walk if it comes back to where it
                // started.
                while ( (object)v1.nextShared != (object)v2 )
                {
                    v1 = v1.nextShared;
                    if ( (object)v_temp == (object)v1 )
                        break ;
                }
                // Closing the ring here keeps every crossing vertex reachable from its partners
                // through nextShared; skipping it would leave a dangling chain.
                v1.nextShared = vsi_head;
            }
        }

    }
}
