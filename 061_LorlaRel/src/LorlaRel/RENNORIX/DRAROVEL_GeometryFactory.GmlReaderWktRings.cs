/*
 * Turns GML XML elements into shapes and writes polygon shapes out as WKT text, with the geometry
 * helpers both sides need. ParseGmlGeometry recurses down the XML tree and picks a branch by each
 * element's local name. Each branch collects coordinates into a temporary XYZM shape, which is
 * then copied into a shape whose dimension follows the coordinates actually read. A
 * DimensionReaderState passed by ref carries the source, layer and dimension counters through
 * every level of that recursion. The Bezier, factorial and arc-stroking helpers work on points and
 * shapes through a ShapeTypeInfo context. On the writing side, the ring tests, ring counters, tag
 * formatter and point writer all read the shape and string builder held in a text-builder state,
 * which WritePolygonWkt drives to produce the POLYGON text.
 */
using System;
using System.Linq;

using LorlaRel.RTL;
using LorlaRel.XML;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   <para>
	///     Geometry Factory class.
	///   </para>
	///   <para>
	///      {$IFDEF OXYGENE}
	///        This class is declared as partial to be extended with external Wkb/Wkt/Gml reader/writer
	///      {$ENDIF}
	///      {$IFDEF JAVA}
	///        In Java Wkt/Wkb is build-in, no extenral units are required to support it.
	///      {$ENDIF}
	///      {$IFDEF CS}
	///        This class is declared as partial to be extended with external Wkb/Wkt/Gml reader/writer
	///      {$ENDIF}
	///   </para>
	/// </summary>
	/// <example>
	/// <code>
	///     <b>VB.NET Syntax:</b>              
	///       Imports LorlaRel.RENNORIX<br />
	///       Imports System.Text<br />
	///       Public Class ShowWkt<br />
	///          Public Sub TestFunctionWkt_Exp()<br />
	///              Dim wkt As String<br />
	///              Dim shp As DRAROVEL_Shape<br />
	///              ' shape can be created in a number of ways<br />
	///              shp = DRAROVEL_Utils.GisCreateShape(DRAROVEL_ShapeType.Polygon, 2)<br />
	///              shp.AddPart()<br />
	///              shp.AddPoint( DRAROVEL_Utils.GisPoint( 10.0, 0.0))<br />
	///              shp.AddPoint( DRAROVEL_Utils.GisPoint( 0.0, 10.0))<br />
	///              shp.AddPoint( DRAROVEL_Utils.GisPoint( -10.0, 0.0))<br />
	///              shp.AddPoint( DRAROVEL_Utils.GisPoint( 0.0, -10.0))<br />
	///              shp.AddPoint( DRAROVEL_Utils.GisPoint( 10.0, 0.0))<br />
	///              shp.AddPart()<br />
	///              shp.AddPoint( DRAROVEL_Utils.GisPoint( 20.0, 10.0))<br />
	///              shp.AddPoint( DRAROVEL_Utils.GisPoint( 10.0, 10.0))<br />
	///              shp.AddPoint( DRAROVEL_Utils.GisPoint( 10.0, 20.0))<br />
	///              shp.AddPoint( DRAROVEL_Utils.GisPoint( 20.0, 20.0))<br />
	///              shp.AddPoint( DRAROVEL_Utils.GisPoint( 20.0, 10.0))<br />
	///              ' export ...<br />
	///              wkt = DRAROVEL_GeometryFactory.GisExportToWkt(shp)<br />
	///          End Sub<br />
	///       End Class<br />
	/// <br />
	///     <b>C# Syntax:</b>              
	///       using LorlaRel.RENNORIX;<br />
	///       using System.Text;<br />
	///       public class ShowWkt { <br />
	///          public void TestFunctionWkt_Exp()<br />
	///          {<br />
	///              string wkt;<br />
	///              DRAROVEL_Shape shp;<br />
	///              // shape can be created in a number of ways<br />
	///              shp = DRAROVEL_Utils.GisCreateShape(DRAROVEL_ShapeType.Polygon, 2);<br />
	///              shp.AddPart();<br />
	///              shp.AddPoint( DRAROVEL_Utils.GisPoint( 10.0, 0.0));<br />
	///              shp.AddPoint( DRAROVEL_Utils.GisPoint( 0.0, 10.0));<br />
	///              shp.AddPoint( DRAROVEL_Utils.GisPoint( -10.0, 0.0));<br />
	///              shp.AddPoint( DRAROVEL_Utils.GisPoint( 0.0, -10.0));<br />
	///              shp.AddPoint( DRAROVEL_Utils.GisPoint( 10.0, 0.0));<br />
	///              shp.AddPart();<br />
	///              shp.AddPoint( DRAROVEL_Utils.GisPoint( 20.0, 10.0));<br />
	///              shp.AddPoint( DRAROVEL_Utils.GisPoint( 10.0, 10.0));<br />
	///              shp.AddPoint( DRAROVEL_Utils.GisPoint( 10.0, 20.0));<br />
	///              shp.AddPoint( DRAROVEL_Utils.GisPoint( 20.0, 20.0));<br />
	///              shp.AddPoint( DRAROVEL_Utils.GisPoint( 20.0, 10.0));<br />
	///              // export ...<br />
	///              wkt = DRAROVEL_GeometryFactory.GisExportToWkt(shp);<br />
	///          }<br />
	///     }<br />
	/// </code>
	/// </example>
	public partial class DRAROVEL_GeometryFactory
	{
      /// <summary>
      /// Returns null for a null node or for any local name that no branch below recognises. The
      /// branch names are all distinct, so at most one branch runs per call. Each branch builds
      /// currshape as XYZM so it can hold X, Y, Z and M whatever the element carries. The finally
      /// block then copies it into a new shape of the same type, with the dimension
      /// DimensionFromCount derives from state.ldim, the count left by the last ReadXmlCoordinates
      /// call. Because state is passed by ref, changes nested calls make to gdim and ldim stay
      /// visible to the caller.
      /// </summary>
      internal static DRAROVEL_Shape ParseGmlGeometry( ref DimensionReaderState state, IXMLNode node ) {
         int i;
         string name ;
         IXMLNode child ;
         IXMLNode subchild ;
         IXMLNode fnchild ;
         IXMLNodeList children ;
         DRAROVEL_Shape shape ;
         DRAROVEL_Shape currshape ;
         DRAROVEL_Shape result = null;
         
         if ( node == null ) return result;
         currshape = null ;
         name = node.LocalName ;

         // The srsDimension value replaces state.gdim. Because state is shared by ref, the new
         // value also holds for every element parsed after this one, not only for this element's
         // children.
         if ( node.HasAttribute( "srsDimension" ) ) // dimenion in element overwrites what we see in file: test27.xml
            state.gdim = RTL.__Global.VarToInt32( node["srsDimension"] ) ;

         try {
            // Polygon-like elements fill part 0 from the outerBoundaryIs or exterior boundary.
            // Each innerBoundaryIs or interior boundary then opens one more part, so the exterior
            // ring always comes first and the holes follow in document order.
            if ( name == "Polygon" || name == "PolygonPatch" || name == "Triangle" || name == "Rectangle" ) {

               currshape = new DRAROVEL_ShapePolygon( state._source, state._ptr, state._mapped, state._uid, state._layer,DRAROVEL_DimensionType.XYZM ) ;
               // Every branch brackets its edits with Lock and Unlock and calls Unlock after its
               // last edit to currshape.
               currshape.Lock( DRAROVEL_Lock.Internal ) ;

               // The exterior's part is opened before its ring is read, just as each interior
               // boundary below opens its own part before its read.
               currshape.AddPart() ; // part single closed
               child = node.ChildNodes.FindNode( "outerBoundaryIs" ) ;
               if ( child == null )
                  child = node.ChildNodes.FindNode( "exterior" ) ;
               fnchild = child.ChildNodes.FindNode( "LinearRing" ) ;
               // A LinearRing child is read directly. Any other first child, such as a Ring built
               // from curve members, is parsed recursively and its geometry is appended to the
               // open part.
               if ( fnchild != null )
                  state.ldim = ReadXmlCoordinates( ref state, fnchild, currshape ) ;
               else {
                  shape = ParseGmlGeometry( ref state, child.ChildNodes.First() ) ;
                  if ( shape != null ) {
                     currshape.AppendGeometry( shape ) ;
                     object v = shape ;
                     // FreeObject takes its argument as a ref object, so the shape goes through an
                     // object local and is cast back afterwards. The child is released right after
                     // its geometry has been appended.
                     RTL.__Global.FreeObject( ref v);
                     shape = (DRAROVEL_Shape)v;
                     
                  }

               }

               // This pass scans all children again, but only innerBoundaryIs and interior
               // elements act. The exterior found above is not touched a second time.
               for ( i = 0; i <= node.ChildNodes.Count - 1; i++ ) {
                  child = node.ChildNodes[i];
                  if ( child.LocalName == "innerBoundaryIs" || child.LocalName == "interior" ) {
                     currshape.AddPart() ;// next part
                     fnchild = child.ChildNodes.FindNode( "LinearRing" ) ;
                     if ( fnchild != null )
                        state.ldim = ReadXmlCoordinates( ref state, fnchild, currshape ) ;
                     else {
                        shape = ParseGmlGeometry( ref state, child.ChildNodes.First() ) ;
                        if ( shape != null ) {
                           currshape.AppendGeometry( shape ) ;
                           object v = shape ;
                           RTL.__Global.FreeObject( ref v);
                           shape = (DRAROVEL_Shape)v;
                     
                        }
                     }

               
                  }

               }

               

               currshape.Unlock();
            }

            // LineString and LineStringSegment are both read into a single part of an arc shape,
            // keeping the vertices in file order.
            if ( name == "LineString" || name == "LineStringSegment" ) {
               currshape = new DRAROVEL_ShapeArc(state._source, state._ptr, state._mapped, state._uid, state._layer, DRAROVEL_DimensionType.XYZM);
               currshape.Lock( DRAROVEL_Lock.Internal ) ;

               currshape.AddPart();
               state.ldim = ReadXmlCoordinates( ref state, node, currshape ) ;

               currshape.Unlock();
            }

            // StrokeArcFrom3Points works on the vertices just read into the part, so the read has
            // to come before it.
            if ( name == "Arc" || name == "Circle" ) {
               currshape = new DRAROVEL_ShapeArc(state._source, state._ptr, state._mapped, state._uid, state._layer, DRAROVEL_DimensionType.XYZM);
               currshape.Lock( DRAROVEL_Lock.Internal ) ;

               currshape.AddPart();
               state.ldim = ReadXmlCoordinates( ref state, node, currshape ) ;
                  
               StrokeArcFrom3Points( ref state, currshape ) ;

               currshape.Unlock();
            }

            // The three point spellings all give a single-part point shape read straight from the
            // element.
            if ( name == "PointType" || name == "Point" || name == "ConnectionPoint" ) {
               currshape = new DRAROVEL_ShapePoint(state._source, state._ptr, state._mapped, state._uid, state._layer, DRAROVEL_DimensionType.XYZM);
               currshape.Lock( DRAROVEL_Lock.Internal ) ;

               currshape.AddPart();
               state.ldim = ReadXmlCoordinates( ref state, node, currshape ) ;

               currshape.Unlock();
            }

            // EnvelopeToPolygon reworks the part that was just read, so the coordinate read must
            // run first.
            if ( name == "BoxType" || name == "Box" ) {
               currshape = new DRAROVEL_ShapePolygon(state._source, state._ptr, state._mapped, state._uid, state._layer, DRAROVEL_DimensionType.XYZM);
               currshape.Lock( DRAROVEL_Lock.Internal ) ;

               currshape.AddPart();
               state.ldim = ReadXmlCoordinates( ref state, node, currshape ) ;
               
               EnvelopeToPolygon( ref state, currshape ) ;

               currshape.Unlock();
            }


            // MultiPolygon, MultiSurface and CompositeSurface append all their members' geometry
            // into one polygon shape instead of keeping them as separate shapes.
            if ( name == "MultiPolygon" || name == "MultiSurface" || name == "CompositeSurface" ) {
               currshape = new DRAROVEL_ShapePolygon(state._source, state._ptr, state._mapped, state._uid, state._layer,DRAROVEL_DimensionType.XYZM ) ;
               currshape.Lock( DRAROVEL_Lock.Internal ) ;

               for ( i = 0; i <= node.ChildNodes.Count - 1; i++ ) {
                  child = node.ChildNodes[i] ;
                  if ( child.LocalName == "polygonMember" || child.LocalName == "surfaceMember" || child.LocalName == "surfaceMembers" ) {
					  int cnt = 0;
					  children = child.ChildNodes;
					  
					  // A child that parses to a shape is appended, and the loop moves on. A child
					  // that yields null is treated as a wrapper: the loop switches to that
					  // child's own children, restarts at index 0, and drops any siblings after
					  // it. Example: surfaceMember > Wrapper > Polygon gives null for Wrapper, and
					  // the Polygon inside it is then parsed. A wrapper with no children ends the
					  // walk, because 0 < 0 fails.
					  while (children != null && cnt < children.Count) {
						  subchild = children[cnt];
                           
                           
						 shape = ParseGmlGeometry( ref state, subchild ) ;
						 if ( shape != null ) {
							 currshape.AppendGeometry( shape );
							 object v = shape ;
							 RTL.__Global.FreeObject( ref v);
							 shape = (DRAROVEL_Shape)v;
		  
							 cnt++;
						 } else {
                           if ( subchild != null )
							   children = subchild.ChildNodes;
                           else
                              children = null;
                           cnt = 0;
						 }
                     }
                  }
               }

               currshape.Unlock();
            }


            
            // Each pointMember opens a part and reads its Point child. Under pointMembers, a part
            // is opened for every child before the child's name is checked, and only children
            // named Point have coordinates read.
            if ( name == "MultiPoint" ) {
               currshape = new DRAROVEL_ShapeMultiPoint(state._source, state._ptr, state._mapped, state._uid, state._layer, DRAROVEL_DimensionType.XYZM);
               currshape.Lock( DRAROVEL_Lock.Internal ) ;

               for (i = 0; i <= node.ChildNodes.Count - 1; i++)
               { 
                  child = node.ChildNodes[i];
                  if ( child.LocalName == "pointMember" ) {
                     currshape.AddPart();
                     fnchild = child.ChildNodes.FindNode( "Point" ) ;
                     state.ldim = ReadXmlCoordinates( ref state, fnchild, currshape ) ;
                  }
                  else if ( child.LocalName == "pointMembers" ) {
                     for ( int co_i = 0; co_i < child.ChildNodes.Count; co_i++ ) { IXMLNode co = child.ChildNodes[ co_i ];
                        currshape.AddPart();
                        if ( co.LocalName == "Point" )
                           state.ldim = ReadXmlCoordinates( ref state, co, currshape ) ;
                     }
                  }
               }

               currshape.Unlock();
            }


            // Each child of a lineStringMember opens its own part, so every LineString becomes a
            // separate part of the one arc shape.
            if ( name == "MultiLineString" ) {
               currshape = new DRAROVEL_ShapeArc(state._source, state._ptr, state._mapped, state._uid, state._layer, DRAROVEL_DimensionType.XYZM);
               currshape.Lock( DRAROVEL_Lock.Internal ) ;

               for (i = 0; i <= node.ChildNodes.Count - 1; i++)
               { 
                  child = node.ChildNodes[i];
                  if ( child.LocalName == "lineStringMember" ) {
                     for ( int co_i = 0; co_i < child.ChildNodes.Count; co_i++ ) { IXMLNode co = child.ChildNodes[ co_i ];
                        currshape.AddPart();
                        if ( co.LocalName == "LineString" )
                           state.ldim = ReadXmlCoordinates( ref state, co, currshape ) ;
                     }
                  }
               }

               currshape.Unlock();
            }


            // All curve members are appended into one arc shape that starts with a single open
            // part. How their parts are joined is left to AppendGeometry.
            if ( name == "MultiCurve" ) {
               currshape = new DRAROVEL_ShapeArc(state._source, state._ptr, state._mapped, state._uid, state._layer, DRAROVEL_DimensionType.XYZM);
               currshape.Lock( DRAROVEL_Lock.Internal ) ;
               currshape.AddPart() ;
               
               for (i = 0; i <= node.ChildNodes.Count - 1; i++)
               { 
                  child = node.ChildNodes[i];
                  if ( child.LocalName == "curveMember" || child.LocalName == "curveMembers" ) {
                     for ( int co_i = 0; co_i < child.ChildNodes.Count; co_i++ ) { IXMLNode co = child.ChildNodes[ co_i ];
                        shape = ParseGmlGeometry( ref state, co );
                        if ( shape != null ) {
                           currshape.AppendGeometry( shape );
                           object v = shape ;
                           RTL.__Global.FreeObject( ref v);
                           shape = (DRAROVEL_Shape)v;
                     
                        }
                     }
                  }
               }

               currshape.Unlock();
            }


            if ( name == "Curve" ) {
               currshape = new DRAROVEL_ShapeArc(state._source, state._ptr, state._mapped, state._uid, state._layer, DRAROVEL_DimensionType.XYZM);
               currshape.Lock( DRAROVEL_Lock.Internal ) ;

               currshape.AddPart();
               
               // Only children of segments named LineStringSegment, Arc or Circle are used. Each
               // of them goes back through its own branch above before being joined.
               child = node.ChildNodes.FindNode( "segments" ) ;
               if ( child != null )
                  for ( i = 0; i <= child.ChildNodes.Count - 1; i++) {
                     subchild = child.ChildNodes[ i ] ;
                     if ( subchild.LocalName == "LineStringSegment" || subchild.LocalName == "Arc" || subchild.LocalName == "Circle" ) {
                        shape = ParseGmlGeometry( ref state, subchild ) ;
                        if ( shape != null ) {
                           // Curve segments are combined with AppendShapeParts instead of AppendGeometry, in
                           // the order they appear under segments.
                           AppendShapeParts( ref state, currshape, shape ) ;
                           object v = shape ;
                           RTL.__Global.FreeObject( ref v);
                           shape = (DRAROVEL_Shape)v;
                     
                        }
                     }

                  }

               currshape.Unlock();
            }


            // Unlike the other collection branches, member shapes here are handed to AddShape and
            // not freed afterwards, so the complex shape keeps them. Members that parse to null
            // are skipped.
            if ( name == "MultiGeometry" || name == "GeometryCollection" ) {
               currshape = new DRAROVEL_ShapeComplex(state._source, state._ptr, state._mapped, state._uid, state._layer, DRAROVEL_DimensionType.XYZM);
               currshape.Lock( DRAROVEL_Lock.Internal ) ;

               for (i = 0; i <= node.ChildNodes.Count - 1; i++)
               { 
                  child = node.ChildNodes[i];
                  if ( child.LocalName == "geometryMember" ) {
                     for ( int co_i = 0; co_i < child.ChildNodes.Count; co_i++ ) { IXMLNode co = child.ChildNodes[ co_i ];
                        shape = ParseGmlGeometry( ref state, co ) ;
                        if ( shape != null ) 
                           (currshape as DRAROVEL_ShapeComplex).AddShape( shape );
                        
                     }
                  }
               }

               currshape.Unlock();
            }
      

            // Ring parses every child of each curveMember and joins the results into one arc shape
            // with AppendShapeParts, in document order. The Polygon branch reaches this when a
            // boundary holds something other than a LinearRing.
            if ( name == "Ring" ) {
               currshape = new DRAROVEL_ShapeArc(state._source, state._ptr, state._mapped, state._uid, state._layer, DRAROVEL_DimensionType.XYZM);
               currshape.Lock( DRAROVEL_Lock.Internal ) ;

               currshape.AddPart();

               for (i = 0; i <= node.ChildNodes.Count - 1; i++)
               { 
                  child = node.ChildNodes[i];
                  if ( child != null && child.LocalName == "curveMember" ) {
                     for ( int co_i = 0; co_i < child.ChildNodes.Count; co_i++ ) { IXMLNode co = child.ChildNodes[ co_i ];
                        shape = ParseGmlGeometry( ref state, co );
                        if ( shape != null ) {
                           AppendShapeParts( ref state, currshape , shape );
                           object v = shape ;
                           RTL.__Global.FreeObject( ref v);
                           shape = (DRAROVEL_Shape)v;
                     
                        }
                     }
                  }
               }

               currshape.Unlock();
            }

            if ( name == "directedEdge" ) {
               currshape = new DRAROVEL_ShapeArc(state._source, state._ptr, state._mapped, state._uid, state._layer, DRAROVEL_DimensionType.XYZM);
               currshape.Lock( DRAROVEL_Lock.Internal ) ;

               currshape.AddPart();

               // Follows Edge > curveProperty > LineString, falling back to Curve when there is no
               // LineString. A missing Edge or curveProperty leaves the single part empty. A
               // missing geometry element makes the recursive call return null, so nothing is
               // appended.
               child = node.ChildNodes.FindNode( "Edge" ) ;
               if ( child != null ) {
                  subchild = child.ChildNodes.FindNode( "curveProperty" ) ;
                  if ( subchild != null ) {
                     fnchild = subchild.ChildNodes.FindNode( "LineString" ) ;
                     if ( fnchild == null )
                        fnchild = subchild.ChildNodes.FindNode( "Curve" ) ;
                     shape = ParseGmlGeometry( ref state, fnchild ) ;
                     if ( shape != null ) {
                        currshape.AppendGeometry( shape ) ;
                        object v = shape ;
                        RTL.__Global.FreeObject( ref v);
                        shape = (DRAROVEL_Shape)v;
                     
                     }
                  }
               }
               
               currshape.Unlock();
            }
         // TopoCurve opens no part of its own. Each directedEdge child goes through the branch
         // above, and its result is appended.
         if ( name == "TopoCurve" ) {
               currshape = new DRAROVEL_ShapeArc(state._source, state._ptr, state._mapped, state._uid, state._layer, DRAROVEL_DimensionType.XYZM);
               currshape.Lock( DRAROVEL_Lock.Internal ) ;

               for (i = 0; i <= node.ChildNodes.Count - 1; i++)
               { 
                  subchild = node.ChildNodes[i];
                  if ( subchild.LocalName == "directedEdge" ) {
                     shape = ParseGmlGeometry( ref state, subchild ) ;
                     if ( shape != null ) {
                        currshape.AppendGeometry( shape ) ;
                        object v = shape ;
                        RTL.__Global.FreeObject( ref v);
                        shape = (DRAROVEL_Shape)v;
                     
                     }
                  }
               
               }

               currshape.Unlock();
            }

            if ( name == "Surface"
               ) {
               currshape = new DRAROVEL_ShapePolygon(state._source, state._ptr, state._mapped, state._uid, state._layer, DRAROVEL_DimensionType.XYZM);
               currshape.Lock( DRAROVEL_Lock.Internal ) ;

               // The patch container is taken from patches, then polygonPatches, then
               // trianglePatches, whichever is found first. Only PolygonPatch, Triangle and
               // Rectangle children are parsed, each through the Polygon branch.
               child = node.ChildNodes.FindNode( "patches" ) ;
               if ( child == null )
                  child = node.ChildNodes.FindNode( "polygonPatches" ) ;
               if ( child == null )
                  child = node.ChildNodes.FindNode( "trianglePatches" ) ;

               if ( child != null)
                  for ( i = 0; i <= child.ChildNodes.Count - 1; i++ ) {
                     subchild = child.ChildNodes[i] ;
                     if ( subchild.LocalName == "PolygonPatch" || subchild.LocalName == "Triangle" || subchild.LocalName == "Rectangle" ) {
                        shape = ParseGmlGeometry( ref state, subchild ) ;
                        if ( shape != null ) {
                           currshape.AppendGeometry( shape ) ;
                           object v = shape ;
                           RTL.__Global.FreeObject( ref v);
                           shape = (DRAROVEL_Shape)v;
                     
                        }
                     }
                  }

               currshape.Unlock();
            }


            if ( name == "TriangulatedSurface" || name == "Tin" ) {
               currshape = new DRAROVEL_ShapePolygon(state._source, state._ptr, state._mapped, state._uid, state._layer, DRAROVEL_DimensionType.XYZM);
               currshape.Lock( DRAROVEL_Lock.Internal ) ;

               // The same search as Surface, but trianglePatches is tried before patches and only
               // Triangle children are used.
               child = node.ChildNodes.FindNode( "trianglePatches" ) ;
               if ( child == null )
                  child = node.ChildNodes.FindNode( "patches" ) ;

               if ( child != null)
                  for ( i = 0; i <= child.ChildNodes.Count - 1; i++ ) {
                     subchild = child.ChildNodes[i] ;
                     if ( subchild.LocalName == "Triangle" ) {
                        shape = ParseGmlGeometry( ref state, subchild ) ;
                        if ( shape != null ) {
                           currshape.AppendGeometry( shape ) ;
                           object v = shape ;
                           RTL.__Global.FreeObject( ref v);
                           shape = (DRAROVEL_Shape)v;
                     
                        }
                     }
                  }
                  
               currshape.Unlock();
            }


            if ( name == "Solid" ) {
               currshape = new DRAROVEL_ShapePolygon(state._source, state._ptr, state._mapped, state._uid, state._layer, DRAROVEL_DimensionType.XYZM);
               currshape.Lock( DRAROVEL_Lock.Internal ) ;

               // Every child of exterior is parsed whatever its name. Children that no branch
               // knows return null and are skipped.
               child = node.ChildNodes.FindNode( "exterior" ) ;
               if ( child != null )
                  for ( i = 0; i <= child.ChildNodes.Count - 1; i++) {
                     subchild = child.ChildNodes[ i ] ;
                     shape = ParseGmlGeometry( ref state, subchild ) ;
                     if ( shape != null ) {
                        currshape.AppendGeometry( shape ) ;
                        object v = shape ;
                        RTL.__Global.FreeObject( ref v);
                        shape = (DRAROVEL_Shape)v;
                     
                     }
                  }

               currshape.Unlock();
            }

            if ( name == "OrientableSurface" ) {
               currshape = new DRAROVEL_ShapePolygon(state._source, state._ptr, state._mapped, state._uid, state._layer, DRAROVEL_DimensionType.XYZM);
               currshape.Lock( DRAROVEL_Lock.Internal ) ;

               // As with Solid, every child of baseSurface is tried, and only those that parse to
               // a shape are appended.
               child = node.ChildNodes.FindNode( "baseSurface" ) ;
               if ( child != null )
                  for ( i = 0; i <= child.ChildNodes.Count - 1; i++) {
                     subchild = child.ChildNodes[ i ] ;
                     shape = ParseGmlGeometry( ref state, subchild ) ;
                     if ( shape != null ) {
                        currshape.AppendGeometry( shape ) ;
                        object v = shape ;
                        RTL.__Global.FreeObject( ref v);
                        shape = (DRAROVEL_Shape)v;
                     
                     }
                  }

               currshape.Unlock();
            }

        // These simple forms hold their vertices directly in the element, so a single part is read
        // with no boundary wrappers.
        if ( name == "SimplePolygon" || name == "SimpleRectangle" || name == "SimpleTriangle" ) {
         currshape = new DRAROVEL_ShapePolygon(state._source, state._ptr, state._mapped, state._uid, state._layer, DRAROVEL_DimensionType.XYZM);
         currshape.Lock( DRAROVEL_Lock.Internal ) ;

         currshape.AddPart();
         state.ldim = ReadXmlCoordinates( ref state, node, currshape ) ;

         currshape.Unlock() ;
            }


            // SimpleMultiPoint reads all its points into a single part of a multipoint shape.
            if ( name == "SimpleMultiPoint" ) {
         currshape = new DRAROVEL_ShapeMultiPoint(state._source, state._ptr, state._mapped, state._uid, state._layer, DRAROVEL_DimensionType.XYZM);
         currshape.Lock( DRAROVEL_Lock.Internal ) ;

         currshape.AddPart();
         state.ldim = ReadXmlCoordinates( ref state, node, currshape ) ;

         currshape.Unlock() ;
            }
         } finally {
            // The finally block also runs when a branch throws. In that case the temporary shape
            // is still copied and released before the exception leaves the method.
            if ( currshape != null ) {
               // The result keeps currshape's shape type but takes its dimension from
               // DimensionFromCount applied to state.ldim.
               switch ( currshape.ShapeType ) {
                  case DRAROVEL_ShapeType.Point      :
                     result = new DRAROVEL_ShapePoint(state._source, state._ptr, state._mapped, state._uid, state._layer, DimensionFromCount( ref state, state.ldim) ); break;

                  case DRAROVEL_ShapeType.MultiPoint :
                     result = new DRAROVEL_ShapeMultiPoint(state._source, state._ptr, state._mapped, state._uid, state._layer, DimensionFromCount( ref state, state.ldim) ); break;

                  case DRAROVEL_ShapeType.Arc        :
                     result = new DRAROVEL_ShapeArc(state._source, state._ptr, state._mapped, state._uid, state._layer, DimensionFromCount( ref state, state.ldim) ); break;

                  case DRAROVEL_ShapeType.Polygon    :
                     result = new DRAROVEL_ShapePolygon(state._source, state._ptr, state._mapped, state._uid, state._layer, DimensionFromCount( ref state, state.ldim) ); break;

                  case DRAROVEL_ShapeType.Complex    :
                     result = new DRAROVEL_ShapeComplex(state._source, state._ptr, state._mapped, state._uid, state._layer, DimensionFromCount( ref state, state.ldim) ); break;

                  case DRAROVEL_ShapeType.MultiPatch :
                     result = new DRAROVEL_ShapeMultiPatch(state._source, state._ptr, state._mapped, state._uid, state._layer, DimensionFromCount( ref state, state.ldim) ); break;
               }
                  
               // The geometry is taken from currshape before currshape is freed. Swapping these
               // two steps would free the source before it is read.
               result.CopyGeometry( currshape ) ;
               object v = currshape ;
                     RTL.__Global.FreeObject( ref v);
                     currshape = (DRAROVEL_Shape)v;
            

            }
         }
         return result;

      }

      /// <summary>
      /// Returns true only when every bit of flag is set in shapetype. Example: shapetype 6 (binary
      /// 110) with flag 2 gives true, but with flag 3 it gives false because bit 0 is missing. A
      /// flag of 0 always gives true.
      /// </summary>
      internal static bool HasShapeTypeFlag(  ref ShapeTypeInfo ctx , uint  flag ) {
         bool result;
         result = ( ctx.shapetype & flag ) == flag ;
         return result;
      }

      /// <summary>
      /// Maps the hasZ and hasM pair straight to a dimension type: neither flag gives XY, both give
      /// XYZM, only M gives XYM, and only Z gives XYZ.
      /// </summary>
      internal static DRAROVEL_DimensionType GetDimensionType(  ref ShapeTypeInfo ctx  ) {
         DRAROVEL_DimensionType result;
         
         if ( !ctx.hasZ && !ctx.hasM )
            result = DRAROVEL_DimensionType.XY;
         else if ( ctx.hasZ && ctx.hasM ) 
            result = DRAROVEL_DimensionType.XYZM;
         else if ( !ctx.hasZ && ctx.hasM)
            result = DRAROVEL_DimensionType.XYM;
         else if ( ctx.hasZ && !ctx.hasM)
            result = DRAROVEL_DimensionType.XYZ;
         else 
            result = DRAROVEL_DimensionType.XY;

         return result;
      }

      /// <summary>
      /// Computes value! as a running product in double. Example: 4 gives 4*3*2*1 = 24, and 0 gives
      /// 1. A negative value skips the loop and comes back unchanged, so -1 gives -1. The ctx
      /// parameter is not read.
      /// </summary>
      internal static double Factorial( ref ShapeTypeInfo ctx, int  value ) {
         int i ;
         double result ;

         if ( value == 0 ) {
            result = 1;
            return result ;
         }
         result = value ;
         for ( i = value - 1; i > 0; i-- ) {
            result *= i ;
         }
         return result;

      }

      /// <summary>
      /// Evaluates a Bezier curve at parameter m in Bernstein form. Control i gets the weight
      /// n!/(i!(n-i)!) * (1-m)^(n-i) * m^i, where n is the number of controls minus one. Example:
      /// three controls at m = 0.5 get weights 0.25, 0.5 and 0.25. Only X and Y are used. A null
      /// array makes n = -1, the loop runs zero times, and (0, 0) is returned.
      /// </summary>
      internal static DRAROVEL_Point BezierPoint( ref ShapeTypeInfo ctx, double  m, DRAROVEL_Point[] controls ) {
         double x ;
         double y ;
         double poly ;
         double tmpy ;
         double tmpx ;
         int i ;
         int n ;
         DRAROVEL_Point result;

         x = 0.0;
         y = 0.0;

         n = ( controls != null ) ?
               controls.Length - 1 : -1 ;

         // poly holds n! once, so each term only has to divide by i! and (n-i)!.
         poly = Factorial( ref ctx, n ) ;
         for ( i = 0; i <= n; i++ ) {
            tmpy = poly / ( Factorial( ref ctx, i ) * Factorial( ref ctx, n - i ) ) ;
            tmpx = RTL.__Global.Power( 1 - m, n - i ) * RTL.__Global.Power( m, i ) ;
            x = x + tmpy * tmpx * controls[i].X;
            y = y + tmpy * tmpx * controls[i].Y;
         }

         result = __Global.GisPoint( x, y ) ;
         return result ;
      }

      /// <summary>
      /// Turns both end points into negated atan2 angles around the centre p0 and strokes the arc
      /// with the same radius on both axes. Clockwise mode moves the start angle into [0, 2π).
      /// Counter-clockwise mode instead lifts a negative end angle by 2π. When both angles are
      /// exactly zero, the end becomes 2π so a full circle is stroked. Example with p0 (0,0), p1
      /// (1,0), p2 (0,1): start is 0 and end is -π/2. Clockwise passes them unchanged, while
      /// counter-clockwise turns the end into 3π/2.
      /// </summary>
      internal static void StrokeArcSegment( ref ShapeTypeInfo ctx, DRAROVEL_Shape  shp, DRAROVEL_Point  p1, DRAROVEL_Point  p2, DRAROVEL_Point  p0, bool  clockwise, double  radius ) {
         double frst;
         double scnd;

         if ( clockwise ) {
            frst = Convert.ToDouble( -1 * Math.Atan2( ( p1.Y - p0.Y ), ( p1.X - p0.X ) ) );
            scnd = Convert.ToDouble( -1 * Math.Atan2( ( p2.Y - p0.Y ), ( p2.X - p0.X ) ) );
            if ( frst < 0.0 )
               frst += 2 * Math.PI;
            if ( frst == 0 && scnd == 0 )
               scnd += 2 * Math.PI;

            shp.StrokeArc( __Global.GisPoint3DFrom2D( p0 ),
                           radius, radius,
                           frst, scnd, 0
                         );
         } else {
            frst = Convert.ToDouble( -1 * Math.Atan2( ( p1.Y - p0.Y ), ( p1.X - p0.X ) ) );
            scnd = Convert.ToDouble( -1 * Math.Atan2( ( p2.Y - p0.Y ), ( p2.X - p0.X ) ) );
            if ( scnd < 0 || ( frst == 0 && scnd == 0 ) )
                scnd += 2 * Math.PI;
                           
            shp.StrokeArc( __Global.GisPoint3DFrom2D( p0 ),
                           radius, radius,
                           frst, scnd, 0
                         );
         }
      }

      /// <summary>
      /// Ring j counts as inside ring i only when every vertex of j passes a crossing-number test
      /// against i. The loop returns false at the first vertex found outside. An empty ring j never
      /// enters the loop and also gives false.
      /// </summary>
      internal static bool IsRingInside( ref VersionedTextBuilderState ctx, int i, int j ) {
         int k;
         int l;
         int m;
         int n;
         int cn;
         int crossings;    // crossing number counter
         bool inside;
         DRAROVEL_Point vt;
         DRAROVEL_Point v1;
         DRAROVEL_Point v2;

         inside = false;

         n = ctx._shp.GetPartSize( j ) - 1;
         for ( cn = 0; cn <= n; cn++ ) {
            vt = ctx._shp.GetPoint( j, cn ) ;

            if ( ctx._shp.Extent.XMax == ctx._shp.Extent.XMin &&
                  ctx._shp.Extent.YMax == ctx._shp.Extent.YMin &&
                  vt.X == ctx._shp.Extent.XMin &&
                  vt.X == ctx._shp.Extent.YMin ) {
               inside = true;
               return inside;
            }


            l = ctx._shp.GetPartSize( i ) ;
            m = l - 1;
            crossings = 0;
            // m trails k by one and starts at the last index, so the first edge tested is the
            // closing edge from the last vertex back to the first.
            for ( k = 0; k <= l - 1; k++) {
               v1 = ctx._shp.GetPoint( i, k );
               v2 = ctx._shp.GetPoint( i, m );
               m = k;

               // check if point in polygon
               try {
                  // The half-open y test counts a vertex shared by two edges only once and skips
                  // horizontal edges, so the division never runs with v1.Y equal to v2.Y. Example:
                  // for the square (0,0), (10,0), (10,10), (0,10) and the point (5,5), only the
                  // edge at x = 10 lies to the right. That is one crossing, which is odd, so the
                  // point is inside. An exception drops only that edge's crossing.
                  if ( ( ( ( v1.Y <= vt.Y ) && ( vt.Y < v2.Y ) )
                     || ( ( v2.Y <= vt.Y ) && ( vt.Y < v1.Y ) )
                        ) &&
                     ( vt.X < ( v2.X - v1.X ) * ( vt.Y - v1.Y ) / ( v2.Y - v1.Y ) + v1.X )
                      ) {
                     ++crossings;
                  }

               } catch(System.Exception) {
                  // ignore any errors
               }
            }
            if ( ( crossings % 2 ) == 1 ) {
               inside = true;
            } else {
               inside = false;
            }

            if ( !inside ) break;
         }

         return inside;
      }

      /// <summary>
      /// Counts how many rings directly after ring i lie inside it, stopping at the first one that
      /// does not, so only a consecutive run is counted. Example: if ring 1 is inside ring 0 and
      /// ring 2 is not, i = 0 gives contain = 1 even when ring 3 is inside 0. An out-of-range i
      /// returns before contain is reset, leaving the caller's value unchanged.
      /// </summary>
      internal static void CountContainedRings( ref VersionedTextBuilderState ctx, uint i, ref uint contain ) {
         uint j;

         if ( i > ctx.rings - 1 )
            return;


         contain = 0;
         for ( j = i; j <= ctx.rings - 1; j++ ) {
            if ( j == i )
               continue;

            if ( IsRingInside( ref ctx, (int)i, (int)j ) )
               contain += 1;
            else
               break;
         }
      }

      /// <summary>
      /// Walks the rings in order and treats each ring that is not inside the current exterior as
      /// the start of a new exterior. Example: ring 0 is outer, ring 1 lies inside 0, and ring 2
      /// lies outside 0. At i = 0, e becomes 0 and ext becomes 1. The test of ring 1 keeps setFirst
      /// false, the test of ring 2 sets it true, and at i = 2 ring 2 becomes the new exterior with
      /// ext = 2. Each ring is tested only against the latest exterior.
      /// </summary>
      internal static void CountExteriorRings( ref VersionedTextBuilderState ctx, ref uint ext ) {
         uint i;
         uint e;
         bool setFirst;

         ext = 0;
         e = 0;
         setFirst = true;
         for ( i = 0; i <= ctx.rings - 1; i++ ) {
            if ( setFirst ) {
               e = i;
               ext += 1;
               setFirst = false;
            }

            if ( i < ctx.rings - 1 )
               setFirst = !IsRingInside( ref ctx, (int)e, (int)( i + 1 ) );

         }
      }

      /// <summary>
      /// Fills the two %s slots of str with a separator and the dimension tag. Version 0 uses no
      /// separator, and any other version uses one space. Example: "POLYGON%s%s" on an XYZ shape
      /// gives "POLYGON Z", or "POLYGONZ" at version 0. XY shapes get neither a tag nor a space at
      /// any version. The chosen separator is also left in ctx.space.
      /// </summary>
      internal static string FormatWktTag( ref VersionedTextBuilderState ctx, string str ) {
         string result;

         if ( ctx._ver == 0 )
            ctx.space = "" ;
         else
            ctx.space = new string( ' ', 1 ) ;

         switch ( ctx._shp.Dimension ) {
            case DRAROVEL_DimensionType.XY  :
               result = RTL.__Global.Format( str, "","");
            break;
            case DRAROVEL_DimensionType.XYZ :
               result = RTL.__Global.Format( str, ctx.space, 'Z');
            break;
            case DRAROVEL_DimensionType.XYM  :
               result = RTL.__Global.Format( str, ctx.space, 'M');
            break;
            case DRAROVEL_DimensionType.XYZM  :
               result = RTL.__Global.Format( str, ctx.space, "ZM" );
            break;
            default :
               result = RTL.__Global.Format( str, "","");
            break;
         }
         return result ;
      }

      /// <summary>
      /// Writes one vertex as space-separated numbers, in the order X Y, then Z, then M, as the
      /// shape's dimension requires. d is the precision handed to doubleToString.
      /// </summary>
      internal static void AppendWktPoint( ref VersionedTextBuilderState ctx, int  i, int  j ) {
         DRAROVEL_Point pt;
         DRAROVEL_Point3D pt3;
         int d ;
         d = getDoubleToStringPrecision();
         // Any dimension not listed falls back to the same X Y output as the XY case.
         switch ( ctx._shp.Dimension ) {
            case DRAROVEL_DimensionType.XY :
               pt = ctx._shp.GetPoint( i, j );
               ctx.sb.Append( RTL.__Global.Format( "%s %s",doubleToString( pt.X, d ), doubleToString( pt.Y, d ) ) );
               break;
            case DRAROVEL_DimensionType.XYZ :
               pt3 = ctx._shp.GetPoint3D( i, j );
               ctx.sb.Append( RTL.__Global.Format( "%s %s %s", doubleToString( pt3.X, d ), doubleToString( pt3.Y, d ), doubleToString( pt3.Z, d ) ) );
            break;
            case DRAROVEL_DimensionType.XYM :
               pt3 = ctx._shp.GetPoint3D( i, j );
               ctx.sb.Append( RTL.__Global.Format( "%s %s %s", doubleToString( pt3.X, d ), doubleToString( pt3.Y, d ), doubleToString( pt3.M, d ) ) );
               break;
            case DRAROVEL_DimensionType.XYZM :
               pt3 = ctx._shp.GetPoint3D( i, j );
               ctx.sb.Append( RTL.__Global.Format( "%s %s %s %s", doubleToString( pt3.X, d ), doubleToString( pt3.Y, d ), doubleToString( pt3.Z, d ), doubleToString( pt3.M, d ) ) );
            break;
            default :
               pt = ctx._shp.GetPoint( i, j ) ;
               ctx.sb.Append( RTL.__Global.Format( "%s %s", doubleToString( pt.X, d ), doubleToString( pt.Y, d ) ) );
            break;
         }
      }

      /// <summary>
      /// Writes every part of the shape, in part order, as one ring of a single POLYGON. Commas go
      /// between vertices and between rings, but never after the last one. Example: two parts of
      /// five points each give POLYGON((x y,x y,x y,x y,x y),(x y,x y,x y,x y,x y)).
      /// </summary>
      internal static void WritePolygonWkt( ref VersionedTextBuilderState ctx ) { 
         int i;
         int j;
         int l;


         // With zero parts, l is -1, the loop never runs, and the output is just the tag followed
         // by "()".
         l = ctx._shp.GetNumParts() - 1;
         ctx.sb.Append( FormatWktTag( ref ctx, "POLYGON%s%s" ) ) ;
         ctx.sb.Append( '(' ) ;
         for ( i = 0; i <= l; i++ ) {
            ctx.sb.Append( '(' ) ;
            j = ctx._shp.GetPartSize( i ) - 1;
            for ( int k = 0; k <= j; k++ ) {
               AppendWktPoint( ref ctx, i, k );
               if ( k != j )
                  ctx.sb.Append( ',' );
            }
            ctx.sb.Append( ')' ) ;
            
            if ( i != l )
                  ctx.sb.Append( ',' );
         }
         ctx.sb.Append( ')' );

      }

      /// <summary>
      /// Same crossing-number ring test as the overload above, but taking a ShapeTextBuilderState context. Ring j is
      /// inside ring i only if every tested vertex of j is inside i.
      /// </summary>
      internal static bool IsRingInside( ref ShapeTextBuilderState ctx, int i, int j ) {
         int k;
         int l;
         int m;
         int n;
         int cn;
         int crossings;    // crossing number counter
         bool inside;
         DRAROVEL_Point vt;
         DRAROVEL_Point v1;
         DRAROVEL_Point v2;

         inside = false;

         // As in the other overload, an empty ring j never enters the loop and gives false. The
         // size of ring i is read again for each vertex of j.
         n = ctx._shp.GetPartSize( j ) - 1;
         for ( cn = 0; cn <= n; cn++ ) {
            vt = ctx._shp.GetPoint( j, cn ) ;

            if ( ctx._shp.Extent.XMax == ctx._shp.Extent.XMin &&
                  ctx._shp.Extent.YMax == ctx._shp.Extent.YMin &&
                  vt.X == ctx._shp.Extent.XMin &&
                  vt.X == ctx._shp.Extent.YMin ) {
               inside = true;
               return inside;
            }


            l = ctx._shp.GetPartSize( i ) ;
            m = l - 1;
            crossings = 0;
            // The wrap-around pairing matches the other overload: the first edge joins the last
            // vertex of ring i to its first, so the ring is treated as closed even when its last
            // vertex does not repeat the first.
            for ( k = 0; k <= l - 1; k++) {
               v1 = ctx._shp.GetPoint( i, k );
               v2 = ctx._shp.GetPoint( i, m );
               m = k;

               // check if point in polygon
               try {
                  // Horizontal edges fail the y test before the division is reached, and any
                  // exception only loses this edge's crossing.
                  if ( ( ( ( v1.Y <= vt.Y ) && ( vt.Y < v2.Y ) )
                     || ( ( v2.Y <= vt.Y ) && ( vt.Y < v1.Y ) )
                        ) &&
                     ( vt.X < ( v2.X - v1.X ) * ( vt.Y - v1.Y ) / ( v2.Y - v1.Y ) + v1.X )
                      ) {
                     ++crossings;
                  }

               } catch(System.Exception) {
                  // ignore any errors
               }
            }
            if ( ( crossings % 2 ) == 1 ) {
               inside = true;
            } else {
               inside = false;
            }

            if ( !inside ) break;
         }

         return inside;
      }

   }

}
