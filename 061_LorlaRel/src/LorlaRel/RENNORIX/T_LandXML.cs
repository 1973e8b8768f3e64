/*
 * Reads LandXML documents into a vector layer and writes a layer's shapes back out as LandXML.
 * Loading runs LoadLandXMLFile, then prepareLayer, then loadHeader, then one loadAll* method per
 * section. Each section creates a styled sublayer and walks its matching elements; for each one it
 * creates a shape on oLayer, fills it through the shared oShp field with the geometry helpers, and
 * finally hands it to the sublayer held in an oSubLayer* field. Named CgPoints are kept in
 * cgPoints so that later sections can resolve pntRef references, which makes the section order
 * matter. Saving streams through saxWriter into a temporary file: SaveLandXMLFile writes the
 * header and calls writeFeatures per shape type, writeGeometry emits each shape, and the temporary
 * file replaces the target unless the export is aborted or fails.
 */
using System;

using System.Runtime.InteropServices ;
using LorlaRel.RTL;
using LorlaRel.XML;

namespace LorlaRel.RENNORIX
{
    internal partial class T_LandXML : DRAROVEL_Object
    {
        #region v.2.0 structure
        /// <summary>
        /// XML document created in the constructor, filled by LoadLandXMLFile and freed in
        /// doDestroy.
        /// </summary>
        internal LorlaRel.XML.IXMLDocument xDoc ;
        /// <summary>
        /// Shape currently being filled while loading. Every geometry helper (addPoints,
        /// loadLineNode, loadArcNode and so on) appends to whatever this holds, so callers must
        /// create the shape and call AddPart before using them.
        /// </summary>
        internal DRAROVEL_Shape     oShp ;
        /// <summary>
        /// Parent layer set by prepareLayer. All shapes are created on it, property fields are
        /// added to it, and the section sublayers are attached under it.
        /// </summary>
        internal DRAROVEL_LayerVector oLayer ;
        /// <summary>
        /// Reassigned by every loadAll* method, so while a section loads, the shapes it finishes
        /// are moved to the sublayer of that section.
        /// </summary>
        internal DRAROVEL_LayerVector oSubLayer ;
        /// <summary>
        /// Holds the Contours sublayer during surface loading and the Structures sublayer during
        /// pipe network loading.
        /// </summary>
        internal DRAROVEL_LayerVector oSubLayerEx ;
        /// <summary>
        /// Breaklines sublayer, set in loadAllSurfaces and used by loadBreakline.
        /// </summary>
        internal DRAROVEL_LayerVector oSubLayerFx ;
        /// <summary>
        /// Watersheds sublayer, set in loadAllSurfaces and used by loadWatershed.
        /// </summary>
        internal DRAROVEL_LayerVector oSubLayerWx ;


        /// <summary>
        /// Point name to point, filled by loadCgPointGroup and read by getPoint to resolve pntRef
        /// attributes. The entries are owned here and freed one by one in doDestroy.
        /// </summary>
        internal LorlaRel.RTL.TDictionary<String, T_CgPoint> cgPoints ;
        /// <summary>
        /// Running counter used as a fallback feature name and bumped per exported feature.
        /// SaveLandXMLFile resets it to 1 before each shape type, so numbering restarts for each
        /// type.
        /// </summary>
        internal int iPtn ;
        /// <summary>
        /// Set per save when the exported layer has a "name" field; nameValue then prefers that
        /// field.
        /// </summary>
        internal bool hasName ;
        /// <summary>
        /// Set per save when the exported layer has a LANDXML_NAME field; nameValue uses it when
        /// there is no "name" field.
        /// </summary>
        internal bool hasLandName ;
        /// <summary>
        /// Set by writeFeatures when any exportable user field exists. It switches point output to
        /// one CgPoints group per point and enables Feature/Property output.
        /// </summary>
        internal bool hasFields ;

        /// <summary>
        /// Export variant read by writeGeometry, startGroup and endGroup: "Contours",
        /// "PlanFeatures" and "Parcels" select special layouts, and any other value uses the
        /// default one.
        /// </summary>
        internal String FExportType ;
        /// <summary>
        /// Exists only while SaveLandXMLFile runs. All write helpers, including the static ones
        /// reached through the context owner, send their output here.
        /// </summary>
        internal DRAROVEL_SAXWriter saxWriter ;

        /// <summary>
        /// Parses one coordinate text, split on spaces and commas, as Y then X then an optional Z,
        /// and leaves M at zero. For example, "100.5,200.25 12" gives X=200.25, Y=100.5, Z=12. With
        /// only two tokens, Z keeps the zero of the fresh struct.
        /// </summary>
        internal DRAROVEL_Point3D parsePoint(
                                String _txt
                              )
        {
            DRAROVEL_Tokenizer stok ;
            DRAROVEL_Point3D   res  = new DRAROVEL_Point3D() ;

            stok = new DRAROVEL_Tokenizer() ;
            try {
                stok.Execute( _txt, new char[] { ' ', ',' } ) ;
                // The loop runs while at least two tokens remain. One triple is consumed in a
                // single pass, so "1 2 3" sets Y=1, X=2, Z=3 and leaves iI=3, which ends the loop.
                // When the text has more tokens, later values overwrite earlier ones.
                for( int iI = 0 ; (iI + 1 ) < stok.Result.Count ; ) {
                    res.Y= LorlaRel.RTL.__Global.DotStrToFloat(stok.Result[iI + 0]) ;
                    iI++;
                    res.X = LorlaRel.RTL.__Global.DotStrToFloat(stok.Result[iI + 0]) ;
                    iI++;
                    // Z is read whenever the whole text has more than two tokens, not per pass.
                    if ( stok.Result.Count>2) {
                        res.Z = LorlaRel.RTL.__Global.DotStrToFloat(stok.Result[iI + 0]) ;
                        iI++ ;
                    }
                    res.M = 0.0 ;
                }
            }
            finally {
                // The tokenizer is released even if a number fails to parse.
                freeObject( ref stok ) ;
            }
            return res;
        }

        /// <summary>
        /// Appends a whitespace-separated coordinate list to the current part of oShp, reading Y
        /// then X per point. With _dim above 2 each point also takes a third value as Z; otherwise
        /// Z is the given _elev. For example, "100 200 101 201" with _dim=2 and _elev=5 adds
        /// (X=200,Y=100,Z=5) and (X=201,Y=101,Z=5).
        /// </summary>
        internal void addPoints(
                            String _txt,
                            int    _dim,
                            double _elev
                            )
        {
            DRAROVEL_Tokenizer stok ;

            stok = new DRAROVEL_Tokenizer() ;
            try {
                stok.Execute( _txt, new char[]{ ' ' } ) ;
                // The loop needs at least two remaining tokens, so a trailing single token in a 2D
                // list is ignored.
                for( int iI = 0 ; (iI + 1 ) < stok.Result.Count ; ) {
                    DRAROVEL_Point3D intpt  ;

                    intpt.Y = LorlaRel.RTL.__Global.DotStrToFloat(stok.Result[iI + 0]) ;
                    iI++;
                    intpt.X = LorlaRel.RTL.__Global.DotStrToFloat(stok.Result[iI + 0]) ;
                    iI++;
                    // 2D lists (contours, watersheds, PntList2D) take their height from the
                    // caller: an elevation attribute, or zero.
                    if (_dim > 2 ) {
                        intpt.Z = LorlaRel.RTL.__Global.DotStrToFloat(stok.Result[iI + 0]) ;
                        iI++ ;
                    }
                    else
                        intpt.Z = _elev ;

                    intpt.M = 0.0 ;

                    // Points go into whatever part the caller last opened on oShp.
                    this.oShp.AddPoint3D( intpt ) ;
                }
             }
            finally {
                freeObject( ref stok ) ;
            }
        }

        /// <summary>
        /// Looks up a CgPoint by name in cgPoints. When the name is missing it returns false and
        /// leaves _ptg as the caller set it, which in the loaders is usually a zeroed point.
        /// </summary>
        internal bool getPoint(
                                 String _name,
                                 ref DRAROVEL_Point3D _ptg
                                 )
        {
            T_CgPoint cgPtr ;
            bool result ;

            result = cgPoints.TryGetValue(_name, out cgPtr);
            if (result)
                _ptg = cgPtr.ptg ;
            return result;
        }


        /// <summary>
        /// Reads the first three space-separated integers of a face element into the three vertex
        /// ids; any further tokens are ignored.
        /// </summary>
        internal void parseFace(
                                  String _txt,
                                  ref int _p1,
                                  ref int _p2,
                                  ref int _p3
                                  )
        {
            DRAROVEL_Tokenizer stok ;
            int iI ;

            stok = new DRAROVEL_Tokenizer() ;
            try {
                iI = 0;
                stok.Execute( _txt, new char[]{ ' ' } ) ;

                _p1 = LorlaRel.RTL.__Global.StrToInt(stok.Result[iI + 0]) ;
                iI++;
                _p2 = LorlaRel.RTL.__Global.StrToInt(stok.Result[iI + 0]) ;
                iI++;
                _p3 = LorlaRel.RTL.__Global.StrToInt(stok.Result[iI + 0]) ;

            }
            finally {
                freeObject( ref stok ) ;
            }
        }
        /// <summary>
        /// Walks the children of a CoordGeom in document order and appends each Curve, Spiral,
        /// Line, IrregularLine or Chain to the current part of oShp. Other element names are
        /// skipped. A null node adds nothing, which lets callers pass the result of FindNode
        /// unchecked.
        /// </summary>
        internal void loadCoordGeometry(
                                          LorlaRel.XML.IXMLNode _coordGeom
                                          )
        {   
            if ( _coordGeom == null ) return ;

            LorlaRel.XML.IXMLNodeList xlist ;
            LorlaRel.XML.IXMLNode     xalign ;
            String s ;
            int iCount ;

            xlist = _coordGeom.ChildNodes ;

            // Count-1 with an inclusive bound: an empty list gives -1 and no passes. The same
            // pattern is used by every loop in this class.
            iCount = xlist.Count-1;
            for( int iI = 0 ; iI <= iCount ; iI++ ) {
                xalign = xlist[iI] ;
                s= xalign.NodeName;

                // in case of any non-tangent arc
                if(s == "Curve")
                   // stroke the efective curve
                   this.loadArcNode(xalign );
                else if(s == "Spiral")
                   // stroke the efective spiral
                   this.loadSpiralNode(xalign);
                else if(s == "Line")
                   this.loadLineNode(xalign);
                else if (s == "IrregularLine" )
                   this.loadILineNode(xalign);
                else if( s == "Chain" )
                    this.loadChainNode (xalign);
            }
         }
        /// <summary>
        /// Copies each child of a Feature element into oShp as a string field, using its "label"
        /// attribute as the field name and its "value" attribute as the value. A missing field is
        /// first added to oLayer, so every label seen becomes a layer column even when its value is
        /// empty.
        /// </summary>
        internal void loadFeaProperties(
                                         LorlaRel.XML.IXMLNode _feature
                                         )
        {
            if ( _feature == null ) return ;

            LorlaRel.XML.IXMLNodeList xlist ;
            LorlaRel.XML.IXMLNode     xprop ;
            String s, v ;
            int iCount ;
            int idx ;

            xlist = _feature.ChildNodes ;

            iCount = xlist.Count-1;
            for( int iI = 0 ; iI <= iCount ; iI++ ) {
                xprop = xlist[iI] ;
                s = LorlaRel.RTL.__Global.VarToString( getAttributeValue( xprop, "label" ) ) ;
                v = LorlaRel.RTL.__Global.VarToString( getAttributeValue( xprop, "value" ) ) ;

                // FindField returns -1 when the field is missing.
                idx = oLayer.FindField(s);
                if (idx==-1)
                    oLayer.AddFieldInternal( s, DRAROVEL_FieldType.String, 1, 0 ) ;

                // Empty values are not written, so the field stays unset on this shape, and no
                // value is written when no shape is current.
                if ( (oShp != null) && ( !LorlaRel.RTL.__Global.IsStringEmpty( v ) ) )
                    oShp.SetField( s, v ) ;

            }
        }
        /// <summary>
        /// Passes the node's Feature child to loadFeaProperties, which returns at once when there
        /// is none. The properties go to whichever shape oShp holds at the time of the call.
        /// </summary>
        internal void loadFeature(
                                   LorlaRel.XML.IXMLNode _xmlNode
                                   )
        {
            LorlaRel.XML.IXMLNode  xfea ;

            xfea= _xmlNode.ChildNodes.FindNode("Feature");
            this.loadFeaProperties(xfea);
        }

        /// <summary>
        /// Appends a Line as two points. Each end comes either from a pntRef lookup in cgPoints or
        /// from the element's own coordinate text. Consecutive lines repeat their shared vertex,
        /// because both ends are always added.
        /// </summary>
        internal void loadLineNode(
                                    LorlaRel.XML.IXMLNode _geom
                                    )
        {
            LorlaRel.XML.IXMLNode  xptS, xptE, xszS, xszE;
            DRAROVEL_Point3D ptS, ptE ;
            ptS=new DRAROVEL_Point3D();
            ptE=new DRAROVEL_Point3D();

            xptS = _geom.ChildNodes.FindNode( "Start" );
            xptE = _geom.ChildNodes.FindNode( "End" );

            xszS = xptS.AttributeNodes.FindNode("pntRef");
            xszE = xptE.AttributeNodes.FindNode("pntRef");
            // A pntRef that is not found in cgPoints leaves ptS at the origin.
            if ( xszS != null)
                   this.getPoint(LorlaRel.RTL.__Global.VarToString(xszS.NodeValue), ref ptS);
            else
                   ptS = this.parsePoint(xptS.Text);

            if ( xszE != null)
                this.getPoint(LorlaRel.RTL.__Global.VarToString(xszE.NodeValue),ref ptE);
                else
                ptE = this.parsePoint(xptE.Text);

            oShp.AddPoint3D(ptS);
            oShp.AddPoint3D(ptE);
        }
        /// <summary>
        /// Appends an IrregularLine as its start point, then its point list, then its end point.
        /// PntList2D is tried first and PntList3D second, with iW set to the matching dimension for
        /// addPoints.
        /// </summary>
        internal void loadILineNode(
                                    LorlaRel.XML.IXMLNode _geom
                                    )
        {
            LorlaRel.XML.IXMLNode  xptS, xptE, xpts, xszS, xszE;
            DRAROVEL_Point3D ptS, ptE ;
            int iW;

            ptS= new DRAROVEL_Point3D();
            ptE= new DRAROVEL_Point3D();
            xptS = _geom.ChildNodes.FindNode( "Start" );
            xptE = _geom.ChildNodes.FindNode( "End" );
            xpts = _geom.ChildNodes.FindNode( "PntList2D" );
            iW = 2;
            // A missing PntList2D switches to 3D reading; if neither list is present, only the two
            // end points are added.
            if (xpts == null) {
                xpts = _geom.ChildNodes.FindNode( "PntList3D" );
                iW = 3;
            }

            xszS = xptS.AttributeNodes.FindNode("pntRef");
            xszE = xptE.AttributeNodes.FindNode("pntRef");
            if ( xszS != null)
                   this.getPoint(LorlaRel.RTL.__Global.VarToString(xszS.NodeValue), ref ptS);
            else
                   ptS = this.parsePoint(xptS.Text);

            if ( xszE != null)
                this.getPoint(LorlaRel.RTL.__Global.VarToString(xszE.NodeValue),ref ptE);
                else
                ptE = this.parsePoint(xptE.Text);

            this.oShp.AddPoint3D(ptS);

            // Points of a 2D list get Z=0, because the elevation passed is 0.0.
            if (xpts != null)
                this.addPoints(xpts.Text,iW , 0.0);

            this.oShp.AddPoint3D(ptE);
        }

        /// <summary>
        /// A Chain's text is a space-separated list of CgPoint names. Each name found in cgPoints
        /// is appended in order and names that are not found are skipped, so the Chain relies on
        /// the CgPoints section having loaded first.
        /// </summary>
        internal void loadChainNode(
                                  LorlaRel.XML.IXMLNode _geom
                                  )
        {
            DRAROVEL_Tokenizer stok ;
            int iI ;
            DRAROVEL_Point3D ptg;
            ptg = new DRAROVEL_Point3D();

            stok = new DRAROVEL_Tokenizer() ;
            try {
                stok.Execute( _geom.Text, new[]{ ' ' } ) ;
                for(iI = 0; iI <= (stok.Result.Count - 1); iI++) {
                    // The tokenizer result is converted with VarToString before the lookup.
                    if ( this.getPoint(LorlaRel.RTL.__Global.VarToString(stok.Result[iI]), ref ptg) )
                        // add point to multi-point segment
                        oShp.AddPoint3D(ptg);
                }
            }
            finally {
                freeObject( ref stok ) ;
            }
        }

        /// <summary>
        /// Appends a circular Curve: the start point, a stroked arc around Center, then the end
        /// point. The radius is the plan distance from Center to Start, and the "rot" attribute
        /// chooses between the two angle conventions passed to StrokeArc.
        /// </summary>
        internal void loadArcNode(
                                    LorlaRel.XML.IXMLNode _geom
                                    )
        {
            LorlaRel.XML.IXMLNode  xptS, xptM, xptE, xszS, xszM, xszE;
            object rot ;
            DRAROVEL_Point3D ptS, ptM, ptE ;
            ptS=new DRAROVEL_Point3D();
            ptM=new DRAROVEL_Point3D();
            ptE=new DRAROVEL_Point3D();

            bool cw ;
            double r ;
            double an,ae;

            xptS = _geom.ChildNodes.FindNode("Start");
            xptM = _geom.ChildNodes.FindNode("Center");
            xptE = _geom.ChildNodes.FindNode("End");

            xszS = xptS.AttributeNodes.FindNode("pntRef");
            xszM = xptM.AttributeNodes.FindNode("pntRef");
            xszE = xptE.AttributeNodes.FindNode("pntRef");
            if ( xszS != null)
                   this.getPoint(LorlaRel.RTL.__Global.VarToString(xszS.NodeValue), ref ptS);
            else
                   ptS = this.parsePoint(xptS.Text);

            if ( xszM != null)
                this.getPoint(LorlaRel.RTL.__Global.VarToString(xszM.NodeValue),ref ptM);
                else
                ptM = this.parsePoint(xptM.Text);

            if ( xszE != null)
                   this.getPoint(LorlaRel.RTL.__Global.VarToString(xszE.NodeValue), ref ptE);
                else
                   ptE = this.parsePoint(xptE.Text);

            // Reads the rotation attribute through the node indexer; a missing value converts to
            // an empty string and therefore counts as not "cw".
            rot = _geom[ "rot" ];

            // The comparison ignores case, so both "CW" and "cw" select the clockwise branch.
            cw = LorlaRel.RTL.__Global.LowerCase( LorlaRel.RTL.__Global.VarToString(rot) ) == "cw";
            // Radius in the XY plane only; Z is ignored. Center (0,0) with Start (3,4) gives r=5.
            // The start point is added before stroking so that the arc joins the previous element.
            r = LorlaRel.RTL.__Global.Sqrt(
                  ((ptM.X - ptS.X) * (ptM.X - ptS.X)) +
                  ((ptM.Y - ptS.Y) * (ptM.Y - ptS.Y))
                  );

            // add last stroked point of previos arc
            this.oShp.AddPoint3D(ptS);

            // stroke arc
            if (!cw) {
                // Angles are negated atan2 values in degrees. Center (0,0), Start (1,0) and End
                // (0,1) give an=0 and ae=-90. In this counter-clockwise branch only a negative
                // start angle is moved into 0..360, so the call receives 0 and -90 degrees,
                // converted to radians.
                an = -1 * LorlaRel.RTL.__Global.ArcTan2(ptS.Y - ptM.Y, ptS.X - ptM.X) * 180 / Math.PI ;
                ae = -1 * LorlaRel.RTL.__Global.ArcTan2(ptE.Y - ptM.Y, ptE.X - ptM.X) * 180 / Math.PI ;
                // Only the start angle is normalised here; ae may stay negative.
                if (an < 0) an += 360 ;
                oShp.StrokeArc(ptM
                              , r, r
                              , LorlaRel.RTL.__Global.DegToRad(an), LorlaRel.RTL.__Global.DegToRad(ae)
                              , 0.0
                              );
            }
            else {
                // Same angles as the other branch; for the example above, an=0 and ae=-90.
                an= -1 * LorlaRel.RTL.__Global.ArcTan2(ptS.Y - ptM.Y, ptS.X - ptM.X) * 180 / Math.PI ;
                ae= -1 * LorlaRel.RTL.__Global.ArcTan2(ptE.Y - ptM.Y, ptE.X - ptM.X) * 180 / Math.PI ;
                // In the clockwise branch the end angle is normalised instead, so the example
                // passes 0 and 270 degrees to StrokeArc.
                if ( ae < 0 ) ae += 360 ;
                oShp.StrokeArc(ptM
                              , r, r
                              , LorlaRel.RTL.__Global.DegToRad(an), LorlaRel.RTL.__Global.DegToRad(ae)
                              , 0.0
                              );
            }
            // add last point as m. point of this arc equals s/point of next arc
            this.oShp.AddPoint3D(ptE);
        }


        /// <summary>
        /// Approximates a Spiral as a quadratic Bezier curve with Start, PI and End as control
        /// points. It adds the start point and then samples t from 0.1 in steps of 0.1; each
        /// control point may be a pntRef or inline coordinates.
        /// </summary>
        internal void loadSpiralNode(
                                       LorlaRel.XML.IXMLNode _geom
                                       )
        {
            LorlaRel.XML.IXMLNode  xptS, xptP, xptE, xszS, xszP, xszE;
            DRAROVEL_Point3D ptS, ptP, ptE ;
            DRAROVEL_Point3D[] pts ;
            ptS=new DRAROVEL_Point3D();
            ptP=new DRAROVEL_Point3D();
            ptE=new DRAROVEL_Point3D();
            pts = default( DRAROVEL_Point3D[] ) ;

            double t ;

            xptS = _geom.ChildNodes.FindNode("Start");
            xptP = _geom.ChildNodes.FindNode("PI");
            xptE = _geom.ChildNodes.FindNode("End");

            xszS = xptS.AttributeNodes.FindNode("pntRef");
            xszP = xptP.AttributeNodes.FindNode("pntRef");
            xszE = xptE.AttributeNodes.FindNode("pntRef");
            if ( xszS != null)
                   this.getPoint(LorlaRel.RTL.__Global.VarToString(xszS.NodeValue), ref ptS);
            else
                   ptS = this.parsePoint(xptS.Text);

            if ( xszP != null)
                this.getPoint(LorlaRel.RTL.__Global.VarToString(xszP.NodeValue),ref ptP);
                else
                ptP = this.parsePoint(xptP.Text);

            if ( xszE != null)
                   this.getPoint(LorlaRel.RTL.__Global.VarToString(xszE.NodeValue), ref ptE);
                else
                   ptE = this.parsePoint(xptE.Text);


             // The three-point array makes bezierPoint a degree-2 curve with weights (1-t)^2,
             // 2t(1-t) and t^2.
             Array.Resize<DRAROVEL_Point3D>( ref pts, 3 );
             pts[ 0 ]= ptS;
             pts[ 1 ]= ptP;
             pts[ 2 ]= ptE;

             oShp.AddPoint3D(ptS);
             // Adding 0.1 ten times stays just under 1.0, so the loop runs ten times and the last
             // sample falls at End, which is then added once more explicitly.
             for( t=0.1; t<=1 ; t+=0.1)
                oShp.AddPoint3D( bezierPoint(t,pts) );
             oShp.AddPoint3D(ptE);

        }

        /// <summary>
        /// Stores the target layer in oLayer, adds the two string fields that every loaded shape
        /// gets (name and element type), and makes sure a sublayer list exists before any loadAll*
        /// method adds to it. It must run before loadHeader and the section loaders.
        /// </summary>
        internal void prepareLayer(
                              DRAROVEL_LayerVector _layer
                             )
        {
            oLayer = _layer;
            oLayer.AddFieldInternal( "LANDXML_NAME", DRAROVEL_FieldType.String, 1, 0 ) ;
            oLayer.AddFieldInternal( "LANDXML_TYPE", DRAROVEL_FieldType.String, 1, 0 ) ;
            if (oLayer.SubLayers == null)
                oLayer.SubLayers = new LorlaRel.RTL.TObjectList<DRAROVEL_LayerAbstract>(false);

        }

        /// <summary>
        /// Returns an attribute's text as a variant, or Unassigned when the node is null or has no
        /// such attribute. Callers convert the result with VarToString, which turns Unassigned into
        /// a string.
        /// </summary>
        internal object getAttributeValue(
                                    LorlaRel.XML.IXMLNode _node,
                                    String _key
                                    )
        {
            LorlaRel.XML.IXMLNode xattr ;
            object res ;

            res = LorlaRel.RTL.__Global.Unassigned() ;
            if ( _node == null ) return res ;

            xattr = _node.AttributeNodes.FindNode( _key ) ;
            if ( xattr != null )
                res = xattr.Text ;

            return res ;
        }

        /// <summary>
        /// Sets oLayer's coordinate system from the ogcWktCode attribute of the root's
        /// CoordinateSystem child. Nothing changes when that child is absent.
        /// </summary>
        protected internal void loadHeader(
                                    LorlaRel.XML.IXMLNode _xmlNode
                                    )
        {
            LorlaRel.XML.IXMLNode xcs ;

            xcs = _xmlNode.ChildNodes.FindNode( "CoordinateSystem" ) ;
            if ( xcs == null ) return ;

            oLayer.SetCSByWKT( LorlaRel.RTL.__Global.VarToString( xcs[ "ogcWktCode" ] ) ) ;
        }

        /// <summary>
        /// Adds four sublayers (Surfaces polygons, Contours and Breaklines lines, Watersheds
        /// polygons), each inheriting the parent's viewer and parameters, then loads every
        /// top-level Surfaces group. The sublayers are created even when the document has no
        /// surfaces.
        /// </summary>
        protected internal void loadAllSurfaces(
                                    LorlaRel.XML.IXMLNode _xele
                                    )
        {
            LorlaRel.XML.IXMLNodeList xlist ;
            LorlaRel.XML.IXMLNode     xgroup ;
            DRAROVEL_LayerVector          lv ;
            int iCount ;

            // Each sublayer copies oLayer's Params before its own styling, so parent settings
            // apply unless overridden below.
            lv = new DRAROVEL_LayerSublayerVector() ;
            lv.Name    = "Surfaces" ;
            lv.Caption = "Surfaces" ;
            lv.Viewer  = oLayer.Viewer ;
            lv.SupportedShapes     = DRAROVEL_ShapeType.Polygon ;
            lv.SupportedDimensions = DRAROVEL_DimensionType.XYZ ;
            lv.ParentLayer = oLayer ;
            lv.Params.Assign( oLayer.Params ) ;
            lv.IgnoreShapeParams = oLayer.IgnoreShapeParams ;
            // The sublayer is added before its fields are set; oSubLayer keeps the Surfaces
            // sublayer for loadSurface.
            oLayer.SubLayers.Add( lv ) ;
            oSubLayer = lv ;
            oSubLayer.Params.Area.Pattern      = DRAROVEL_BrushStyle.Clear ;
            oSubLayer.Params.Area.OutlineColor = DRAROVEL_Color.Green ;
            oSubLayer.Params.Labels.Field      = "LANDXML_NAME" ;

            lv = new DRAROVEL_LayerSublayerVector() ;
            lv.Name    = "Contours" ;
            lv.Caption = "Contours" ;
            lv.Viewer  = oLayer.Viewer ;
            lv.SupportedShapes     = DRAROVEL_ShapeType.Arc ;
            lv.SupportedDimensions = DRAROVEL_DimensionType.XYZ ;
            lv.ParentLayer = oLayer ;
            lv.Params.Assign( oLayer.Params ) ;
            lv.IgnoreShapeParams = oLayer.IgnoreShapeParams ;
            oLayer.SubLayers.Add( lv ) ;
            oSubLayerEx = lv ;
            oSubLayerEx.Params.Line.Color        = DRAROVEL_Color.FromBGR( 0x33405C ) ;
            oSubLayerEx.Params.Labels.Field      = "LANDXML_NAME" ;
            oSubLayerEx.Params.Labels.Alignment  = DRAROVEL_LabelAlignment.Follow ;
            oSubLayerEx.Params.Labels.Position   = DRAROVEL_LabelPosition.MiddleCenter ;

            lv = new DRAROVEL_LayerSublayerVector() ;
            lv.Name    = "Breaklines" ;
            lv.Caption = "Breaklines" ;
            lv.Viewer  = oLayer.Viewer ;
            lv.SupportedShapes     = DRAROVEL_ShapeType.Arc ;
            lv.SupportedDimensions = DRAROVEL_DimensionType.XYZ ;
            lv.ParentLayer = oLayer ;
            lv.Params.Assign( oLayer.Params ) ;
            lv.IgnoreShapeParams = oLayer.IgnoreShapeParams ;
            oLayer.SubLayers.Add( lv ) ;
            oSubLayerFx = lv ;
            oSubLayerFx.Params.Labels.Field = "LANDXML_NAME" ;

            lv = new DRAROVEL_LayerSublayerVector() ;
            lv.Name    = "Watersheds" ;
            lv.Caption = "Watersheds" ;
            lv.Viewer  = oLayer.Viewer ;
            lv.SupportedShapes     = DRAROVEL_ShapeType.Polygon ;
            lv.SupportedDimensions = DRAROVEL_DimensionType.XYZ ;
            lv.ParentLayer = oLayer ;
            lv.Params.Assign( oLayer.Params ) ;
            lv.IgnoreShapeParams = oLayer.IgnoreShapeParams ;
            oLayer.SubLayers.Add( lv ) ;
            oSubLayerWx = lv ;
            oSubLayerWx.Params.Labels.Field      = "LANDXML_NAME" ;
            oSubLayerWx.Params.Area.Pattern      = DRAROVEL_BrushStyle.Clear ;
            oSubLayerWx.Params.Area.OutlineColor = DRAROVEL_Color.Blue ;

            // Only direct children of the root named Surfaces are read; other sections are handled
            // by their own loaders.
            xlist = _xele.ChildNodes ;
            iCount = xlist.Count-1;
            for( int iI = 0 ; iI <= iCount ; iI++ ) {
                xgroup = xlist[iI] ;
                if ( xgroup.NodeName == "Surfaces" )
                    this.loadSurfaceGroup( xgroup ) ;
            }
        }

        /// <summary>
        /// Loads each Surface child of one Surfaces group; other children are ignored.
        /// </summary>
        protected internal void loadSurfaceGroup(
                                    LorlaRel.XML.IXMLNode _xmlGroup
                                    )
        {
            LorlaRel.XML.IXMLNodeList xlist ;
            LorlaRel.XML.IXMLNode     xnode ;
            int iCount ;

            xlist = _xmlGroup.ChildNodes ;
            iCount = xlist.Count-1;
            for( int iI = 0 ; iI <= iCount ; iI++ ) {
                xnode = xlist[iI] ;
                if ( xnode.NodeName == "Surface" )
                    this.loadSurface( xnode ) ;
            }
        }

        /// <summary>
        /// Builds up to three kinds of output from one Surface. A Definition becomes one MultiPatch
        /// shape with one triangle part per face. SourceData contours and breaklines each become
        /// line shapes. Watersheds become polygons. Each goes to its own sublayer.
        /// </summary>
        protected internal void loadSurface(
                                    LorlaRel.XML.IXMLNode _xmlNode
                                    )
        {
            LorlaRel.XML.IXMLNode xnode, xpnts, xdef, xgroup, xitem ;
            int iCount ;

            xdef = _xmlNode.ChildNodes.FindNode( "Definition" ) ;
            if ( xdef != null ) {
                // The TIN shape is created only when a Definition exists, and it becomes oShp for
                // loadSurfaceFaces and loadFeature.
                oShp = oLayer.CreateShape( DRAROVEL_ShapeType.MultiPatch, DRAROVEL_DimensionType.XYZ ) ;
                // Every shape here is filled between Lock and Unlock; the finally block makes sure
                // Unlock and the sublayer assignment happen even when parsing throws.
                oShp.Lock( DRAROVEL_Lock.Projection ) ;
                try {
                    // The Pnts node is found once and passed to every Faces child, so all face
                    // lists share one vertex table.
                    xpnts = xdef.ChildNodes.FindNode( "Pnts" ) ;
                    iCount = xdef.ChildNodes.Count-1;
                    for( int iI = 0 ; iI <= iCount ; iI++ ) {
                        xnode = xdef.ChildNodes[iI] ;
                        if ( xnode.NodeName == "Faces" )
                            this.loadSurfaceFaces( xnode, xpnts ) ;
                    }
                    // Surface Feature properties and the two name/type fields are set on the TIN
                    // shape before it is handed over.
                    this.loadFeature( _xmlNode ) ;
                    oShp.SetField( "LANDXML_NAME", getAttributeValue( _xmlNode, "name" ) ) ;
                    oShp.SetField( "LANDXML_TYPE", _xmlNode.NodeName ) ;
                }
                finally {
                    // Setting Layer moves the finished shape from oLayer into the Surfaces
                    // sublayer.
                    oShp.Layer = oSubLayer ;
                    oShp.Unlock() ;
                }
            }

            // SourceData is independent of Definition, so a Surface with only contours or
            // breaklines still loads them.
            xdef = _xmlNode.ChildNodes.FindNode( "SourceData" ) ;
            if ( xdef != null ) {
                xgroup = xdef.ChildNodes.FindNode( "Contours" ) ;
                if ( xgroup != null ) {
                    iCount = xgroup.ChildNodes.Count-1;
                    for( int iI = 0 ; iI <= iCount ; iI++ ) {
                        xitem = xgroup.ChildNodes[iI] ;
                        if ( xitem.NodeName == "Contour" )
                            this.loadContour( xitem ) ;
                    }
                }

                xgroup = xdef.ChildNodes.FindNode( "Breaklines" ) ;
                if ( xgroup != null ) {
                    iCount = xgroup.ChildNodes.Count-1;
                    for( int iI = 0 ; iI <= iCount ; iI++ ) {
                        xitem = xgroup.ChildNodes[iI] ;
                        if ( xitem.NodeName == "Breakline" )
                            this.loadBreakline( xitem ) ;
                    }
                }
            }

            // Watersheds are read directly under the Surface, not under SourceData.
            xgroup = _xmlNode.ChildNodes.FindNode( "Watersheds" ) ;
            if ( xgroup != null ) {
                iCount = xgroup.ChildNodes.Count-1;
                for( int iI = 0 ; iI <= iCount ; iI++ ) {
                    xitem = xgroup.ChildNodes[iI] ;
                    if ( xitem.NodeName == "Watershed" )
                        this.loadWatershed( xitem ) ;
                }
            }
        }

        /// <summary>
        /// Adds one triangle part to oShp for each F element. The vertex ids in the face text are
        /// matched against the "id" attribute of the Pnts children. A temporary id-to-point table
        /// is built first and freed at the end.
        /// </summary>
        protected internal void loadSurfaceFaces(
                                    LorlaRel.XML.IXMLNode _xmlNode,
                                    LorlaRel.XML.IXMLNode _xmlPnts
                                    )
        {
            LorlaRel.XML.IXMLNodeList xlist ;
            LorlaRel.XML.IXMLNode     xface ;
            LorlaRel.RTL.TDictionary<int, T_CgPoint> pnts ;
            T_CgPoint cgPtr ;
            int iCount ;
            int p1, p2, p3 ;

            p1 = 0 ;
            p2 = 0 ;
            p3 = 0 ;
            // A null Faces node returns before the table is built.
            if ( _xmlNode == null ) return ;

            xlist = _xmlNode.ChildNodes ;
            pnts = new LorlaRel.RTL.TDictionary<int, T_CgPoint>() ;
            try {
                iCount = _xmlPnts.ChildNodes.Count-1;
                for( int iI = 0 ; iI <= iCount ; iI++ ) {
                    cgPtr = new T_CgPoint() ;
                    cgPtr.ptg = this.parsePoint( _xmlPnts.ChildNodes[iI].Text ) ;
                    // The id key is read from each point's "id" attribute, not its position, so
                    // ids need not be consecutive.
                    pnts.Add( LorlaRel.RTL.__Global.VarToInt32( _xmlPnts.ChildNodes[iI][ "id" ] ), cgPtr ) ;
                }

                iCount = xlist.Count-1;
                for( int iI = 0 ; iI <= iCount ; iI++ ) {
                    xface = xlist[iI] ;
                    // Only F children count; other elements inside Faces are skipped.
                    if ( xface.NodeName == "F" ) {
                        // A new part is opened per face. Ids missing from the table are skipped,
                        // so such a part ends up with fewer than three points.
                        oShp.AddPart() ;
                        this.parseFace( xface.Text, ref p1, ref p2, ref p3 ) ;
                        if ( pnts.TryGetValue( p1, out cgPtr ) )
                            oShp.AddPoint3D( cgPtr.ptg ) ;
                        if ( pnts.TryGetValue( p2, out cgPtr ) )
                            oShp.AddPoint3D( cgPtr.ptg ) ;
                        if ( pnts.TryGetValue( p3, out cgPtr ) )
                            oShp.AddPoint3D( cgPtr.ptg ) ;
                    }
                }
            }
            finally {
                // The table owns its point objects, so each is freed before the table itself, on
                // both normal and exceptional exit.
                if ( pnts != null )
                    foreach ( var item in pnts )
                        LorlaRel.RTL.__Global.FreeObjectNotNil( item.Value ) ;

                pnts.Clear() ;
                freeObject( ref pnts ) ;
            }
        }

        /// <summary>
        /// Creates one line shape for a Contour. Its 2D points all get the contour's elev attribute
        /// as Z, and the shape is moved to the Contours sublayer.
        /// </summary>
        protected internal void loadContour(
                                    LorlaRel.XML.IXMLNode _xmlNode
                                    )
        {
            LorlaRel.XML.IXMLNode xpts ;
            double elev ;

            oShp = oLayer.CreateShape( DRAROVEL_ShapeType.Arc, DRAROVEL_DimensionType.XYZ ) ;
            oShp.Lock( DRAROVEL_Lock.Projection ) ;
            try {
                oShp.AddPart() ;
                xpts = _xmlNode.ChildNodes.FindNode( "PntList2D" ) ;
                // A missing elev attribute becomes an empty string before DotStrToFloat converts
                // it.
                elev = LorlaRel.RTL.__Global.DotStrToFloat(
                         LorlaRel.RTL.__Global.VarToString( getAttributeValue( _xmlNode, "elev" ) )
                       ) ;
                if ( xpts != null )
                    this.addPoints( xpts.Text, 2, elev ) ;

                this.loadFeature( _xmlNode ) ;
                // The name field holds the elevation value rather than a name attribute, so
                // contour labels show heights.
                oShp.SetField( "LANDXML_NAME", elev ) ;
                oShp.SetField( "LANDXML_TYPE", _xmlNode.NodeName ) ;
            }
            finally {
                oShp.Layer = oSubLayerEx ;
                oShp.Unlock() ;
            }
        }

        /// <summary>
        /// Creates one line shape from a Breakline's PntList3D, keeping each point's own Z, and
        /// moves it to the Breaklines sublayer.
        /// </summary>
        protected internal void loadBreakline(
                                    LorlaRel.XML.IXMLNode _xmlNode
                                    )
        {
            LorlaRel.XML.IXMLNode xpts ;

            oShp = oLayer.CreateShape( DRAROVEL_ShapeType.Arc, DRAROVEL_DimensionType.XYZ ) ;
            oShp.Lock( DRAROVEL_Lock.Projection ) ;
            try {
                oShp.AddPart() ;
                xpts = _xmlNode.ChildNodes.FindNode( "PntList3D" ) ;
                if ( xpts != null )
                    this.addPoints( xpts.Text, 3, 0.0 ) ;

                this.loadFeature( _xmlNode ) ;
                oShp.SetField( "LANDXML_NAME", getAttributeValue( _xmlNode, "name" ) ) ;
                oShp.SetField( "LANDXML_TYPE", _xmlNode.NodeName ) ;
            }
            finally {
                oShp.Layer = oSubLayerFx ;
                oShp.Unlock() ;
            }
        }

        /// <summary>
        /// Creates one polygon from a Watershed's PntList2D with Z=0 and moves it to the Watersheds
        /// sublayer.
        /// </summary>
        protected internal void loadWatershed(
                                    LorlaRel.XML.IXMLNode _xmlNode
                                    )
        {
            LorlaRel.XML.IXMLNode xpts ;

            oShp = oLayer.CreateShape( DRAROVEL_ShapeType.Polygon, DRAROVEL_DimensionType.XYZ ) ;
            oShp.Lock( DRAROVEL_Lock.Projection ) ;
            try {
                oShp.AddPart() ;
                xpts = _xmlNode.ChildNodes.FindNode( "PntList2D" ) ;
                if ( xpts != null )
                    this.addPoints( xpts.Text, 2, 0.0 ) ;

                this.loadFeature( _xmlNode ) ;
                oShp.SetField( "LANDXML_NAME", getAttributeValue( _xmlNode, "name" ) ) ;
                oShp.SetField( "LANDXML_TYPE", _xmlNode.NodeName ) ;
            }
            finally {
                oShp.Layer = oSubLayerWx ;
                oShp.Unlock() ;
            }
        }

        /// <summary>
        /// Adds the CgPoints point sublayer and loads every top-level CgPoints group into it. This
        /// section fills cgPoints, which the monument, parcel, alignment and plan feature sections
        /// read afterwards.
        /// </summary>
        protected internal void loadAllCgPoints(
                                    LorlaRel.XML.IXMLNode _xele
                                    )
        {
            LorlaRel.XML.IXMLNodeList xlist ;
            LorlaRel.XML.IXMLNode     xgroup ;
            DRAROVEL_LayerVector          lv ;
            int iCount ;

            lv = new DRAROVEL_LayerSublayerVector() ;
            lv.Name    = "CgPoints" ;
            lv.Caption = "CgPoints" ;
            lv.Viewer  = oLayer.Viewer ;
            lv.SupportedShapes     = DRAROVEL_ShapeType.Point ;
            lv.SupportedDimensions = DRAROVEL_DimensionType.XYZ ;
            lv.ParentLayer = oLayer ;
            lv.Params.Assign( oLayer.Params ) ;
            lv.IgnoreShapeParams = oLayer.IgnoreShapeParams ;
            // Marker size is set on the new sublayer's parameters after they are copied from the
            // parent.
            lv.Params.Marker.Size = 40 ;
            oLayer.SubLayers.Add( lv ) ;
            oSubLayer = lv ;
            oSubLayer.Params.Labels.Field = "LANDXML_NAME" ;

            xlist = _xele.ChildNodes ;
            iCount = xlist.Count-1;
            for( int iI = 0 ; iI <= iCount ; iI++ ) {
                xgroup = xlist[iI] ;
                if ( xgroup.NodeName == "CgPoints" )
                    this.loadCgPointGroup( xgroup ) ;
            }
        }

        /// <summary>
        /// Adds the Monuments point sublayer and loads each top-level Monuments group. Monuments
        /// take their positions from cgPoints, so this runs after loadAllCgPoints.
        /// </summary>
        protected internal void loadAllMonuments(
                                    LorlaRel.XML.IXMLNode _xele
                                    )
        {
            LorlaRel.XML.IXMLNodeList xlist ;
            LorlaRel.XML.IXMLNode     xgroup ;
            DRAROVEL_LayerVector          lv ;
            int iCount ;

            lv = new DRAROVEL_LayerSublayerVector() ;
            lv.Name    = "Monuments" ;
            lv.Caption = "Monuments" ;
            lv.Viewer  = oLayer.Viewer ;
            lv.SupportedShapes     = DRAROVEL_ShapeType.Point ;
            lv.SupportedDimensions = DRAROVEL_DimensionType.XYZ ;
            lv.ParentLayer = oLayer ;
            lv.Params.Assign( oLayer.Params ) ;
            lv.IgnoreShapeParams = oLayer.IgnoreShapeParams ;
            lv.Params.Marker.Size = 40 ;
            oLayer.SubLayers.Add( lv ) ;
            oSubLayer = lv ;
            oSubLayer.Params.Labels.Field = "LANDXML_NAME" ;

            xlist = _xele.ChildNodes ;
            iCount = xlist.Count-1;
            for( int iI = 0 ; iI <= iCount ; iI++ ) {
                xgroup = xlist[iI] ;
                if ( xgroup.NodeName == "Monuments" )
                    this.loadMonumentGroup( xgroup ) ;
            }
        }

        /// <summary>
        /// Creates one point shape for each CgPoint that has its own coordinates, recursing into
        /// nested CgPoints groups. Named points are recorded in cgPoints for later pntRef
        /// resolution.
        /// </summary>
        protected internal void loadCgPointGroup(
                                    LorlaRel.XML.IXMLNode _xmlGroup
                                    )
        {
            LorlaRel.XML.IXMLNodeList xlist ;
            LorlaRel.XML.IXMLNode     xpt ;
            DRAROVEL_Point3D ptg ;
            object       name ;
            String       s ;
            T_CgPoint    cgPtr ;
            int iCount ;

            xlist = _xmlGroup.ChildNodes ;
            iCount = xlist.Count-1;
            for( int iI = 0 ; iI <= iCount ; iI++ ) {
                xpt = xlist[iI] ;
                if ( xpt.NodeName == "CgPoint" ) {
                    // A CgPoint carrying pntRef refers to another point, so it creates no shape of
                    // its own and nothing is recorded for it.
                    if ( xpt.HasAttribute( "pntRef" ) ) continue ;

                    oShp = oLayer.CreateShape( DRAROVEL_ShapeType.Point, DRAROVEL_DimensionType.XYZ ) ;
                    oShp.Lock( DRAROVEL_Lock.Projection ) ;
                    try {
                        oShp.AddPart() ;
                        // loadCgPoint both parses the point and appends it to oShp, which was just
                        // created here.
                        ptg  = this.loadCgPoint( xpt ) ;
                        name = getAttributeValue( xpt, "name" ) ;
                        oShp.SetField( "LANDXML_NAME", name ) ;
                        oShp.SetField( "LANDXML_TYPE", xpt.NodeName ) ;
                    }
                    finally {
                        oShp.Layer = oSubLayer ;
                        oShp.Unlock() ;
                    }

                    // The point goes into a separate object because the shape does not hold one
                    // that cgPoints could own.
                    cgPtr = new T_CgPoint() ;
                    cgPtr.ptg = ptg ;
                    s = LorlaRel.RTL.__Global.VarToString( name ) ;
                    // Points with an empty name cannot be referenced, so their holder is freed at
                    // once instead of being stored.
                    if ( !LorlaRel.RTL.__Global.IsStringEmpty( s ) )
                        cgPoints.Add( s, cgPtr ) ;
                    else
                        freeObject( ref cgPtr ) ;
                }
                else if ( xpt.NodeName == "CgPoints" )
                    this.loadCgPointGroup( xpt ) ;
            }
            // The group's Feature properties are applied after the loop, to whichever shape oShp
            // holds then, which is the last point created if any.
            this.loadFeature( _xmlGroup ) ;
        }

        /// <summary>
        /// Creates one point shape for each Monument, positioned by looking up its pntRef in
        /// cgPoints.
        /// </summary>
        protected internal void loadMonumentGroup(
                                    LorlaRel.XML.IXMLNode _xmlGroup
                                    )
        {
            LorlaRel.XML.IXMLNodeList xlist ;
            LorlaRel.XML.IXMLNode     xmon, xref ;
            DRAROVEL_Point3D ptg ;
            int iCount ;

            // ptg is created once outside the loop. When a monument has no pntRef or the lookup
            // fails, it takes the value left by the previous monument, or the origin for the first
            // one.
            ptg = new DRAROVEL_Point3D() ;
            xlist = _xmlGroup.ChildNodes ;
            iCount = xlist.Count-1;
            for( int iI = 0 ; iI <= iCount ; iI++ ) {
                xmon = xlist[iI] ;
                if ( xmon.NodeName == "Monument" ) {
                    oShp = oLayer.CreateShape( DRAROVEL_ShapeType.Point, DRAROVEL_DimensionType.XYZ ) ;
                    oShp.Lock( DRAROVEL_Lock.Projection ) ;
                    try {
                        oShp.AddPart() ;
                        // pntRef is read as an attribute node and its NodeValue is the name looked
                        // up.
                        xref = xmon.AttributeNodes.FindNode( "pntRef" ) ;
                        if ( xref != null )
                            this.getPoint( LorlaRel.RTL.__Global.VarToString( xref.NodeValue ), ref ptg ) ;
                        oShp.AddPoint3D( ptg ) ;
                        oShp.SetField( "LANDXML_NAME",
                                       LorlaRel.RTL.__Global.VarToString( getAttributeValue( xmon, "name" ) )
                                     ) ;
                        oShp.SetField( "LANDXML_TYPE", xmon.NodeName ) ;
                    }
                    finally {
                        oShp.Layer = oSubLayer ;
                        oShp.Unlock() ;
                    }
                }
            }
        }

        /// <summary>
        /// Parses the node text as a coordinate and appends it to the current shape; the returned
        /// copy lets the caller store it in cgPoints.
        /// </summary>
        protected internal DRAROVEL_Point3D loadCgPoint(
                                    LorlaRel.XML.IXMLNode _xmlNode
                                    )
        {
            DRAROVEL_Point3D res ;

            res = this.parsePoint( _xmlNode.Text ) ;
            oShp.AddPoint3D( res ) ;

            return res ;
        }

        /// <summary>
        /// Adds the Parcels polygon sublayer (green outline, clear fill) and loads every top-level
        /// Parcels group into it.
        /// </summary>
        protected internal void loadAllParcels(
                                    LorlaRel.XML.IXMLNode _xele
                                    )
        {
            LorlaRel.XML.IXMLNodeList xlist ;
            LorlaRel.XML.IXMLNode     xgroup ;
            DRAROVEL_LayerVector          lv ;
            int iCount ;

            lv = new DRAROVEL_LayerSublayerVector() ;
            lv.Name    = "Parcels" ;
            lv.Caption = "Parcels" ;
            lv.Viewer  = oLayer.Viewer ;
            lv.SupportedShapes     = DRAROVEL_ShapeType.Polygon ;
            lv.SupportedDimensions = DRAROVEL_DimensionType.XYZ ;
            lv.ParentLayer = oLayer ;
            lv.Params.Assign( oLayer.Params ) ;
            lv.IgnoreShapeParams = oLayer.IgnoreShapeParams ;
            oLayer.SubLayers.Add( lv ) ;
            oSubLayer = lv ;
            oSubLayer.Params.Area.Pattern      = DRAROVEL_BrushStyle.Clear ;
            oSubLayer.Params.Area.OutlineColor = DRAROVEL_Color.Green ;
            oSubLayer.Params.Labels.Field      = "LANDXML_NAME" ;

            xlist = _xele.ChildNodes ;
            iCount = xlist.Count-1;
            for( int iI = 0 ; iI <= iCount ; iI++ ) {
                xgroup = xlist[iI] ;
                if ( xgroup.NodeName == "Parcels" )
                    this.loadParcelGroup( xgroup ) ;
            }
        }

        /// <summary>
        /// Creates one shape for each child of a Parcels group, whatever its element name, then
        /// fills it and sets its name and type fields.
        /// </summary>
        protected internal void loadParcelGroup(
                                    LorlaRel.XML.IXMLNode _xmlGroup
                                    )
        {
            LorlaRel.XML.IXMLNodeList xlist ;
            LorlaRel.XML.IXMLNode     xparcel ;
            String s ;
            int iCount ;

            xlist = _xmlGroup.ChildNodes ;
            iCount = xlist.Count-1;
            for( int iI = 0 ; iI <= iCount ; iI++ ) {
                xparcel = xlist[iI] ;
                s = LorlaRel.RTL.__Global.VarToString( getAttributeValue( xparcel, "parcelFormat" ) ) ;
                // The exact string "Volumertric" selects a MultiPatch; writeGeometry writes the
                // same value, so parcels exported as MultiPatch load back as MultiPatch. Any other
                // value gives a polygon.
                if ( s == "Volumertric" )
                    oShp = oLayer.CreateShape( DRAROVEL_ShapeType.MultiPatch, DRAROVEL_DimensionType.XYZ ) ;
                else
                    oShp = oLayer.CreateShape( DRAROVEL_ShapeType.Polygon, DRAROVEL_DimensionType.XYZ ) ;

                oShp.Lock( DRAROVEL_Lock.Projection ) ;
                try {
                    this.loadParcel( xparcel ) ;
                    oShp.SetField( "LANDXML_NAME", getAttributeValue( xparcel, "name" ) ) ;
                    oShp.SetField( "LANDXML_TYPE", xparcel.NodeName ) ;
                }
                finally {
                    oShp.Layer = oSubLayer ;
                    oShp.Unlock() ;
                }
            }
        }

        /// <summary>
        /// Fills oShp from one parcel. A direct CoordGeom becomes one part. Without one, each
        /// CoordGeom inside each VolumeGeom becomes its own part, which matches the VolumeGeom
        /// layout written by writeGeometry.
        /// </summary>
        protected internal void loadParcel(
                                    LorlaRel.XML.IXMLNode _xmlNode
                                    )
        {
            LorlaRel.XML.IXMLNode xgeom, xvol ;
            int iCount, jCount ;

            // The direct CoordGeom takes precedence; VolumeGeom children are read only when it is
            // absent.
            xgeom = _xmlNode.ChildNodes.FindNode( "CoordGeom" ) ;
            if ( xgeom != null ) {
                oShp.AddPart() ;
                this.loadCoordGeometry( xgeom ) ;
                this.loadFeature( _xmlNode ) ;
            }
            else {
                iCount = _xmlNode.ChildNodes.Count-1;
                for( int iI = 0 ; iI <= iCount ; iI++ ) {
                    xvol = _xmlNode.ChildNodes[iI] ;
                    if ( xvol.NodeName == "VolumeGeom" ) {
                        jCount = xvol.ChildNodes.Count-1;
                        for( int iJ = 0 ; iJ <= jCount ; iJ++ ) {
                            xgeom = xvol.ChildNodes[iJ] ;
                            if ( xgeom.NodeName == "CoordGeom" ) {
                                oShp.AddPart() ;
                                this.loadCoordGeometry( xgeom ) ;
                            }
                        }
                    }
                }
                this.loadFeature( _xmlNode ) ;
            }
        }

        /// <summary>
        /// Adds the Alignments line sublayer (red) and loads every top-level Alignments group.
        /// </summary>
        protected internal void loadAllAlignments(
                                    LorlaRel.XML.IXMLNode _xele
                                    )
        {
            LorlaRel.XML.IXMLNodeList xlist ;
            LorlaRel.XML.IXMLNode     xgroup ;
            DRAROVEL_LayerVector          lv ;
            int iCount ;

            lv = new DRAROVEL_LayerSublayerVector() ;
            lv.Name    = "Alignments" ;
            lv.Caption = "Alignments" ;
            lv.Viewer  = oLayer.Viewer ;
            lv.SupportedShapes     = DRAROVEL_ShapeType.Arc ;
            lv.SupportedDimensions = DRAROVEL_DimensionType.XYZ ;
            lv.ParentLayer = oLayer ;
            lv.Params.Assign( oLayer.Params ) ;
            lv.IgnoreShapeParams = oLayer.IgnoreShapeParams ;
            oLayer.SubLayers.Add( lv ) ;
            oSubLayer = lv ;
            oSubLayer.Params.Line.Color   = DRAROVEL_Color.Red ;
            oSubLayer.Params.Labels.Field = "LANDXML_NAME" ;

            xlist = _xele.ChildNodes ;
            iCount = xlist.Count-1;
            for( int iI = 0 ; iI <= iCount ; iI++ ) {
                xgroup = xlist[iI] ;
                if ( xgroup.NodeName == "Alignments" )
                    this.loadAlignmentGroup( xgroup ) ;
            }
        }

        /// <summary>
        /// Creates one line shape with a single part for each child of an Alignments group,
        /// whatever its element name.
        /// </summary>
        protected internal void loadAlignmentGroup(
                                    LorlaRel.XML.IXMLNode _xmlGroup
                                    )
        {
            LorlaRel.XML.IXMLNodeList xlist ;
            LorlaRel.XML.IXMLNode     xalign ;
            int iCount ;

            xlist = _xmlGroup.ChildNodes ;
            iCount = xlist.Count-1;
            for( int iI = 0 ; iI <= iCount ; iI++ ) {
                xalign = xlist[iI] ;
                oShp = oLayer.CreateShape( DRAROVEL_ShapeType.Arc, DRAROVEL_DimensionType.XYZ ) ;
                oShp.Lock( DRAROVEL_Lock.Projection ) ;
                try {
                    oShp.AddPart() ;
                    this.loadAlignment( xalign ) ;
                    oShp.SetField( "LANDXML_NAME", getAttributeValue( xalign, "name" ) ) ;
                    oShp.SetField( "LANDXML_TYPE", xalign.NodeName ) ;
                }
                finally {
                    oShp.Layer = oSubLayer ;
                    oShp.Unlock() ;
                }
            }
        }

        /// <summary>
        /// Appends the alignment's CoordGeom to the current part and applies its Feature
        /// properties; a missing CoordGeom adds no geometry.
        /// </summary>
        protected internal void loadAlignment(
                                    LorlaRel.XML.IXMLNode _xmlNode
                                    )
        {
            LorlaRel.XML.IXMLNode xgeom ;

            xgeom = _xmlNode.ChildNodes.FindNode( "CoordGeom" ) ;
            this.loadCoordGeometry( xgeom ) ;
            this.loadFeature( _xmlNode ) ;
        }

        /// <summary>
        /// Adds the PlanFeatures line sublayer (blue) and loads every top-level PlanFeatures group.
        /// </summary>
        protected internal void loadAllPlanFeatures(
                                    LorlaRel.XML.IXMLNode _xele
                                    )
        {
            LorlaRel.XML.IXMLNodeList xlist ;
            LorlaRel.XML.IXMLNode     xgroup ;
            DRAROVEL_LayerVector          lv ;
            int iCount ;

            lv = new DRAROVEL_LayerSublayerVector() ;
            lv.Name    = "PlanFeatures" ;
            lv.Caption = "PlanFeatures" ;
            lv.Viewer  = oLayer.Viewer ;
            lv.SupportedShapes     = DRAROVEL_ShapeType.Arc ;
            lv.SupportedDimensions = DRAROVEL_DimensionType.XYZ ;
            lv.ParentLayer = oLayer ;
            lv.Params.Assign( oLayer.Params ) ;
            lv.IgnoreShapeParams = oLayer.IgnoreShapeParams ;
            oLayer.SubLayers.Add( lv ) ;
            oSubLayer = lv ;
            oSubLayer.Params.Line.Color   = DRAROVEL_Color.Blue ;
            oSubLayer.Params.Labels.Field = "LANDXML_NAME" ;

            xlist = _xele.ChildNodes ;
            iCount = xlist.Count-1;
            for( int iI = 0 ; iI <= iCount ; iI++ ) {
                xgroup = xlist[iI] ;
                if ( xgroup.NodeName == "PlanFeatures" )
                    this.loadPlanFeatureGroup( xgroup ) ;
            }
        }

        /// <summary>
        /// Creates one single-part line shape for each child of a PlanFeatures group, whatever its
        /// element name.
        /// </summary>
        protected internal void loadPlanFeatureGroup(
                                    LorlaRel.XML.IXMLNode _xmlGroup
                                    )
        {
            LorlaRel.XML.IXMLNodeList xlist ;
            LorlaRel.XML.IXMLNode     xfea ;
            int iCount ;

            xlist = _xmlGroup.ChildNodes ;
            iCount = xlist.Count-1;
            for( int iI = 0 ; iI <= iCount ; iI++ ) {
                xfea = xlist[iI] ;
                oShp = oLayer.CreateShape( DRAROVEL_ShapeType.Arc, DRAROVEL_DimensionType.XYZ ) ;
                oShp.Lock( DRAROVEL_Lock.Projection ) ;
                try {
                    oShp.AddPart() ;
                    this.loadPlanFeature( xfea ) ;
                    oShp.SetField( "LANDXML_NAME", getAttributeValue( xfea, "name" ) ) ;
                    oShp.SetField( "LANDXML_TYPE", xfea.NodeName ) ;
                }
                finally {
                    oShp.Layer = oSubLayer ;
                    oShp.Unlock() ;
                }
            }
        }

        /// <summary>
        /// Same flow as loadAlignment: CoordGeom geometry first, then Feature properties.
        /// </summary>
        protected internal void loadPlanFeature(
                                    LorlaRel.XML.IXMLNode _xmlNode
                                    )
        {
            LorlaRel.XML.IXMLNode xgeom ;

            xgeom = _xmlNode.ChildNodes.FindNode( "CoordGeom" ) ;
            this.loadCoordGeometry( xgeom ) ;
            this.loadFeature( _xmlNode ) ;
        }

        /// <summary>
        /// Adds two sublayers, PipeNetworks lines in oSubLayer and Structures circle markers in
        /// oSubLayerEx, and loads every top-level PipeNetworks element.
        /// </summary>
        protected internal void loadAllPipeNetworks(
                                    LorlaRel.XML.IXMLNode _xele
                                    )
        {
            LorlaRel.XML.IXMLNodeList xlist ;
            LorlaRel.XML.IXMLNode     xgroup ;
            DRAROVEL_LayerVector          lv ;
            int iCount ;

            lv = new DRAROVEL_LayerSublayerVector() ;
            lv.Name    = "PipeNetworks" ;
            lv.Caption = "PipeNetworks" ;
            lv.Viewer  = oLayer.Viewer ;
            lv.SupportedShapes     = DRAROVEL_ShapeType.Arc ;
            lv.SupportedDimensions = DRAROVEL_DimensionType.XYZ ;
            lv.ParentLayer = oLayer ;
            lv.Params.Assign( oLayer.Params ) ;
            lv.IgnoreShapeParams = oLayer.IgnoreShapeParams ;
            oLayer.SubLayers.Add( lv ) ;
            oSubLayer = lv ;
            oSubLayer.Params.Line.Color   = DRAROVEL_Color.Blue ;
            oSubLayer.Params.Labels.Field = "LANDXML_NAME" ;

            lv = new DRAROVEL_LayerSublayerVector() ;
            lv.Name    = "Structures" ;
            lv.Caption = "Structures" ;
            lv.Viewer  = oLayer.Viewer ;
            lv.SupportedShapes     = DRAROVEL_ShapeType.Point ;
            lv.SupportedDimensions = DRAROVEL_DimensionType.XYZ ;
            lv.ParentLayer = oLayer ;
            lv.Params.Assign( oLayer.Params ) ;
            lv.IgnoreShapeParams = oLayer.IgnoreShapeParams ;
            lv.Params.Marker.Size  = 40 ;
            lv.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle ;
            oLayer.SubLayers.Add( lv ) ;
            oSubLayerEx = lv ;
            oSubLayerEx.Params.Labels.Field = "LANDXML_NAME" ;

            xlist = _xele.ChildNodes ;
            iCount = xlist.Count-1;
            for( int iI = 0 ; iI <= iCount ; iI++ ) {
                xgroup = xlist[iI] ;
                if ( xgroup.NodeName == "PipeNetworks" )
                    this.loadPipeNetwork( xgroup ) ;
            }
        }

        /// <summary>
        /// For each network, loads structures first as points at their Center with Z taken from
        /// elevRim, and records them by name in a table local to the network. It then loads pipes
        /// as two-point lines between the structures named by refStart and refEnd.
        /// </summary>
        protected internal void loadPipeNetwork(
                                    LorlaRel.XML.IXMLNode _xmlNode
                                    )
        {
            LorlaRel.XML.IXMLNodeList xlist ;
            LorlaRel.XML.IXMLNode     xnet, xstructs, xstruct, xcenter, xpipes, xpipe ;
            LorlaRel.RTL.TDictionary<String, T_CgPoint> structs ;
            T_CgPoint cgPtr ;
            double elev ;
            int iCount, jCount ;

            xlist = _xmlNode.ChildNodes ;
            iCount = xlist.Count-1;
            for( int iI = 0 ; iI <= iCount ; iI++ ) {
                xnet = xlist[iI] ;
                xstructs = xnet.ChildNodes.FindNode( "Structs" ) ;
                // A network without Structs is skipped entirely, including its pipes.
                if ( xstructs == null ) continue ;

                // The structure table is rebuilt per network, so pipes can reference only
                // structures of their own network.
                structs = new LorlaRel.RTL.TDictionary<String, T_CgPoint>() ;
                try {
                    jCount = xstructs.ChildNodes.Count-1;
                    for( int iJ = 0 ; iJ <= jCount ; iJ++ ) {
                        xstruct = xstructs.ChildNodes[iJ] ;
                        if ( xstruct.NodeName == "Struct" ) {
                            xcenter = xstruct.ChildNodes.FindNode( "Center" ) ;
                            elev = LorlaRel.RTL.__Global.DotStrToFloat(
                                     LorlaRel.RTL.__Global.VarToString( getAttributeValue( xstruct, "elevRim" ) )
                                   ) ;
                            cgPtr = new T_CgPoint() ;
                            cgPtr.ptg = this.parsePoint( xcenter.Text ) ;
                            // The Z from the Center text is replaced by the rim elevation; a
                            // missing elevRim becomes an empty string before conversion.
                            cgPtr.ptg.Z = elev ;
                            // The table key comes from the name attribute read through the node
                            // indexer.
                            structs.Add( LorlaRel.RTL.__Global.VarToString( xstruct[ "name" ] ), cgPtr ) ;

                            oShp = oLayer.CreateShape( DRAROVEL_ShapeType.Point, DRAROVEL_DimensionType.XYZ ) ;
                            oShp.Lock( DRAROVEL_Lock.Projection ) ;
                            try {
                                oShp.AddPart() ;
                                oShp.AddPoint3D( cgPtr.ptg ) ;
                                this.loadFeature( xstruct ) ;
                                oShp.SetField( "LANDXML_NAME", getAttributeValue( xstruct, "name" ) ) ;
                                oShp.SetField( "LANDXML_TYPE", xstruct.NodeName ) ;
                            }
                            finally {
                                oShp.Layer = oSubLayerEx ;
                                oShp.Unlock() ;
                            }
                        }
                    }

                    xpipes = xnet.ChildNodes.FindNode( "Pipes" ) ;
                    if ( xpipes != null ) {
                        jCount = xpipes.ChildNodes.Count-1;
                        for( int iJ = 0 ; iJ <= jCount ; iJ++ ) {
                            xpipe = xpipes.ChildNodes[iJ] ;
                            if ( xpipe.NodeName == "Pipe" ) {
                                oShp = oLayer.CreateShape( DRAROVEL_ShapeType.Arc, DRAROVEL_DimensionType.XYZ ) ;
                                oShp.Lock( DRAROVEL_Lock.Projection ) ;
                                try {
                                    oShp.AddPart() ;
                                    // A reference that does not resolve is skipped, so such a pipe
                                    // may end up with one point or none.
                                    if ( structs.TryGetValue(
                                           LorlaRel.RTL.__Global.VarToString( getAttributeValue( xpipe, "refStart" ) ),
                                           out cgPtr ) )
                                        oShp.AddPoint3D( cgPtr.ptg ) ;
                                    if ( structs.TryGetValue(
                                           LorlaRel.RTL.__Global.VarToString( getAttributeValue( xpipe, "refEnd" ) ),
                                           out cgPtr ) )
                                        oShp.AddPoint3D( cgPtr.ptg ) ;
                                    this.loadFeature( xpipe ) ;
                                    oShp.SetField( "LANDXML_NAME", getAttributeValue( xpipe, "name" ) ) ;
                                    oShp.SetField( "LANDXML_TYPE", xpipe.NodeName ) ;
                                }
                                finally {
                                    oShp.Layer = oSubLayer ;
                                    oShp.Unlock() ;
                                }
                            }
                        }
                    }
                }
                finally {
                    // The table owns its point objects; they are freed before the table on every
                    // exit from the network.
                    if ( structs != null )
                        foreach ( var item in structs )
                            LorlaRel.RTL.__Global.FreeObjectNotNil( item.Value ) ;

                    structs.Clear() ;
                    freeObject( ref structs ) ;
                }
            }
        }

        /// <summary>
        /// Opens an element by qualified name only, with empty namespace URI and local name. A null
        /// attribute list is passed through as is.
        /// </summary>
        internal void startTag(
                                String _qname,
                                LorlaRel.XML.IMXAttributes _attributes
                                )
        {
            this.saxWriter.StartElement("", "", _qname, _attributes );
        }
        /// <summary>
        /// Closes an element; callers must match every startTag with an endTag in reverse order.
        /// </summary>
        internal void endTag(
                            String _qname
                            )
        {
            this.saxWriter.EndElement("", "", _qname);
        }
        /// <summary>
        /// Appends an attribute with empty namespace fields. setAttribute later relies on the
        /// position at which it was added.
        /// </summary>
        internal void addAttribute(
                                     LorlaRel.XML.IMXAttributes _attributes,
                                     String _name,
                                     String _value
                                     )
        {
            _attributes.AddAttribute("", "", _name, "", _value);
        }
        /// <summary>
        /// Replaces the value of an existing attribute by its index. This is how one attribute list
        /// is reused for many elements without being rebuilt.
        /// </summary>
        internal void setAttribute(
                                     LorlaRel.XML.IMXAttributes _attributes,
                                     int _idx,
                                     String _value
                                     )
        {
            _attributes.SetValue(_idx, _value);
        }

        /// <summary>
        /// Writes one shape as LandXML elements chosen by its type and FExportType. Points become
        /// CgPoint, lines become Contour, PlanFeature or Alignment, polygons become Parcel, and
        /// multipatches become a volumetric Parcel or a TIN Surface. It writes only the per-shape
        /// elements; startGroup has already opened the enclosing collection.
        /// </summary>
        internal void writeGeometry(
                                     DRAROVEL_LayerVector _self,
                                     DRAROVEL_Shape _shp
                                     )
        {
            int partcount  ;
            int partsize ;
            int ii, r ;

            int i0, i1, i2 ;
            T_PointContext uvv ;
            uvv = new T_PointContext() ;
            // The point context tells the static writers whether to emit Z and gives them access
            // to saxWriter.
            uvv.owner = this ;

            LorlaRel.XML.IMXAttributes attr ;
            DRAROVEL_SingleVector  wv ;
            wv = new DRAROVEL_SingleVector() ;
            i0 = 0;
            i1 = 0;
            i2 = 0;

            // One attribute list is shared by the whole shape: it is cleared after use or its
            // slots are overwritten, and it is freed in the finally block.
            attr = new LorlaRel.XML.CoSAXAttributes();
            try {
                partcount = _shp.GetNumParts()  ;
                // A shape without parts writes nothing.
                if ( partcount <= 0 ) return ;

                // XYZ and XYZM shapes write three coordinates per point; others write two.
                if ( (_shp.Dimension == DRAROVEL_DimensionType.XYZ) || (_shp.Dimension == DRAROVEL_DimensionType.XYZM) )
                    uvv.is3D = true;
                else
                    uvv.is3D = false;

                switch (_shp.ShapeType)
                {
                    case DRAROVEL_ShapeType.Point:
                        addAttribute(attr, "name",nameValue(_shp)) ;
                        // The name is taken before the counter is bumped, so with no name fields
                        // the first point is named "1". With fields, each point gets its own
                        // CgPoints wrapper followed by its Feature.
                        iPtn +=1;

                        // write general definition
                        if (hasFields) startTag("CgPoints", null) ;
                        startTag("CgPoint", attr);
                        // Only part 0 is written; its points are written as one space-separated
                        // text.
                        writePoints(ref uvv,_shp,0, _shp.GetPartSize(0));
                        endTag("CgPoint");
                        if (hasFields) {
                            this.writeProperties(_self,_shp) ;
                            endTag("CgPoints");
                        }
                    break ;
                    case DRAROVEL_ShapeType.MultiPoint:
                        // The name attribute is added once and then overwritten per point with the
                        // counter, so multipoint members are named "5", "6", and so on, whatever
                        // nameValue returned.
                        addAttribute(attr, "name",nameValue(_shp)) ;
                        for ( ii = 0 ; ii <= ( partcount - 1 ) ; ii++ ) {
                            partsize = _shp.GetPartSize(ii);

                            for( r = 0 ; r <= ( partsize - 1 ) ; r++ ) {
                                setAttribute(attr, 0, LorlaRel.RTL.__Global.IntToStr(iPtn) );
                                iPtn +=1;

                                // write general definition
                                if (hasFields) startTag("CgPoints", null) ;
                                startTag("CgPoint", attr);
                                writePoint(ref uvv, _shp, ii, r);
                                endTag("CgPoint");
                                if (hasFields) {
                                    this.writeProperties(_self,_shp) ;
                                    endTag("CgPoints");
                                }
                            }
                        }
                    break ;
                    case DRAROVEL_ShapeType.Arc:
                        for ( ii = 0 ; ii <= (partcount - 1) ; ii++ ) {
                            // Contours: one Contour per part whose elev comes from the shape's
                            // first point, so every part carries the same elevation.
                            if ( FExportType == "Contours" ) {
                                 addAttribute(attr, "elev",LorlaRel.RTL.__Global.DotFloatToStr(
                                        _shp.GetFirstPoint3D().Z)) ;
                                 startTag("Contour", attr);
                                 attr.Clear();
                                 // Contour coordinates are written in 2D. The flag stays off for
                                 // any later parts of this shape, because uvv is local to the
                                 // call.
                                 uvv.is3D = false;
                                 startTag("PntList2D", null);
                                 partsize = _shp.GetPartSize(ii) ;
                                 writePoints(ref uvv, _shp, ii, partsize );
                                 endTag("PntList2D");
                                 endTag("Contour");
                            }
                            else if ( FExportType == "PlanFeatures" ) {
                                // PlanFeatures: each part becomes a CoordGeom of straight Line
                                // segments between consecutive points.
                                addAttribute(attr, "name", nameValue(_shp)) ;
                                iPtn +=1;
                                startTag("PlanFeature", attr);
                                attr.Clear() ;
                                startTag("CoordGeom", null);
                                partsize = _shp.GetPartSize(ii) ;
                                // partsize-2 as the inclusive bound gives one Line per pair: 4
                                // points give 3 lines, and a single point gives none.
                                for( r = 0 ; r <= ( partsize - 2 )  ; r++ ) {
                                    startTag("Line", null);
                                    startTag("Start", null);
                                    writePoint(ref uvv,_shp, ii, r+0);
                                    endTag("Start");
                                    startTag("End", null);
                                    writePoint(ref uvv,_shp,ii, r + 1);
                                    endTag("End");
                                    endTag("Line");
                                }
                                endTag("CoordGeom");
                                this.writeProperties(_self,_shp) ;
                                endTag("PlanFeature");

                            }
                            else {
                            // Default: each part becomes an Alignment holding one IrregularLine
                            // with explicit Start and End points plus the full point list. Its
                            // length is the part length and its start station is fixed at 0.
                            addAttribute(attr, "name",nameValue(_shp)) ;
                            addAttribute(attr, "length",
                                         LorlaRel.RTL.__Global.DotFloatToStr( _shp.PartLength(ii )  )) ;
                            addAttribute(attr,
                                         "staStart",
                                         LorlaRel.RTL.__Global.DotFloatToStr(0.0)) ;
                            iPtn +=1;

                            startTag("Alignment", attr);
                            attr.Clear() ;
                            startTag("CoordGeom", null);
                            startTag("IrregularLine", null);
                            startTag("Start", null);
                            writePoint(ref uvv,_shp,ii,0) ;
                            endTag("Start");
                            startTag("End", null);
                            writePoint(ref uvv, _shp,ii, _shp.GetPartSize(ii) - 1);
                            endTag("End");

                            if (uvv.is3D )
                                startTag("PntList3D", null);
                            else
                                startTag("PntList2D", null);

                            partsize = _shp.GetPartSize(ii) ;
                            writePoints(ref uvv, _shp, ii, partsize );
                            if (uvv.is3D )
                                endTag("PntList3D");
                            else
                                endTag("PntList2D");

                            endTag("IrregularLine");
                            endTag("CoordGeom");
                            this.writeProperties(_self,_shp) ;
                            endTag("Alignment") ;
                            }
                        }
                    break ;
                    case DRAROVEL_ShapeType.Polygon:
                        // Each polygon part becomes its own Parcel, named separately but carrying
                        // the area of the whole shape.
                        for ( ii = 0 ; ii <= ( partcount - 1 ) ; ii++ ) {
                            addAttribute(attr, "name", nameValue(_shp));
                            iPtn +=1;
                            addAttribute(attr,
                                         "area", LorlaRel.RTL.__Global.DotFloatToStr( _shp.Area())
                                         );
                            startTag("Parcel", attr) ;
                            attr.Clear() ;
                                startTag("CoordGeom", null) ;
                                startTag("IrregularLine", null);
                                startTag("Start", null);
                                writePoint(ref uvv, _shp, ii, 0);
                                endTag("Start");
                                startTag("End", null);
                                writePoint(ref uvv, _shp, ii, _shp.GetPartSize(ii) -1 );
                                endTag("End");

                                if (uvv.is3D)
                                    startTag("PntList3D", null);
                                else
                                    startTag("PntList2D", null) ;

                                partsize = _shp.GetPartSize(ii) ;
                                writePoints(ref uvv, _shp, ii, partsize );

                                if (uvv.is3D)
                                    endTag("PntList3D");
                                else
                                    endTag("PntList2D");
                                endTag("IrregularLine");
                                endTag("CoordGeom");
                            this.writeProperties(_self,_shp) ;
                            endTag("Parcel");
                        }
                    break ;
                    case DRAROVEL_ShapeType.MultiPatch:
                        // Parcels export: the whole multipatch becomes one Parcel with
                        // parcelFormat "Volumertric", and each part becomes a closed ring of Lines
                        // inside a VolumeGeom.
                        if ( FExportType == "Parcels" )
                        {
                            addAttribute(attr, "name",nameValue(_shp)) ;
                            iPtn +=1;
                            addAttribute(attr, "area", LorlaRel.RTL.__Global.DotFloatToStr(_shp.Area())) ;
                            addAttribute(attr, "parcelFormat", "Volumertric");
                            startTag("Parcel", attr) ;
                            attr.Clear() ;
                            // This "name" attribute becomes slot 0, which is then overwritten per
                            // part with "p0", "p1" and so on for each CoordGeom.
                            addAttribute(attr, "name", "3D");

                            startTag("VolumeGeom",attr);
                            for( ii = 0 ; ii <= ( partcount - 1 ) ; ii++ ) {

                                setAttribute(attr, 0, "p" + LorlaRel.RTL.__Global.IntToStr(ii));
                                startTag("CoordGeom",attr);
                                partsize = _shp.GetPartSize(ii) ;
                                for( r = 0 ; r <= (partsize - 2) ; r++ ) {
                                    startTag("Line", null);
                                    startTag("Start", null);
                                    writePoint(ref uvv,_shp, ii, (r + 0));
                                    endTag("Start");
                                    startTag("End", null);
                                    writePoint(ref uvv,_shp, ii, r + 1);
                                    endTag("End");
                                    endTag("Line");
                                }
                                // A closing Line from the last point back to the first. With 3
                                // points the lines are 0-1, 1-2 and 2-0; an empty part gets no
                                // closing line.
                                if (partsize > 0) {
                                    startTag("Line", null);
                                    startTag("Start", null);
                                    writePoint(ref uvv,_shp,ii, partsize - 1);
                                    endTag("Start");
                                    startTag("End", null);
                                    writePoint(ref uvv,_shp,ii, 0);
                                    endTag("End");
                                    endTag("Line");  // last line
                                }
                                endTag("CoordGeom");
                            }
                            endTag("VolumeGeom") ;

                            this.writeProperties(_self,_shp) ;
                            endTag("Parcel");
                        }
                        else // tin
                        {
                            // Otherwise the multipatch is written as a TIN Surface with a
                            // Definition holding shared vertices and triangle faces built by the
                            // mesh builder.
                            addAttribute(attr, "name", nameValue(_shp));
                            iPtn +=1;
                            startTag("Surface", attr);
                            attr.Clear() ;
                            addAttribute(attr, "surfType", "TIN");
                            startTag("Definition", attr);
                            attr.Clear() ;

                            DRAROVEL_MultiPatchBuilder mbld ;
                            mbld = new DRAROVEL_MultiPatchBuilder();
                            try {
                                // BuildMesh turns the shape into an indexed vertex list and face
                                // list; the builder is freed in the finally block even when
                                // writing fails.
                                mbld.BuildMesh( _shp ) ;
                                ii = 0;

                                // Save vertexes
                                startTag("Pnts", null);
                                attr.Clear() ;
                                // The id attribute starts as "0" but is overwritten per vertex
                                // with r+1, so vertex ids run from 1.
                                addAttribute(attr, "id", LorlaRel.RTL.__Global.IntToStr(ii));

                                for( r = 0 ; r <= ( mbld.VertexesCount - 1 )  ; r++ ) {
                                    mbld.GetVertex( r, ref wv ) ;
                                    setAttribute(attr, 0, LorlaRel.RTL.__Global.IntToStr(r+1));
                                    startTag("P", attr) ;
                                    writeVertex(ref uvv, wv );
                                    endTag("P");
                                }
                                endTag("Pnts") ;

                                // Save faces
                                startTag("Faces",null);
                                // Each face's three indices come from GetFace and are written
                                // unchanged as the F text.
                                for( r = 0 ; r <= ( mbld.FacesCount - 1 )  ; r++ ) {
                                    mbld.GetFace( r, ref  i0, ref  i1, ref  i2 ) ;
                                    startTag("F", null);
                                    writeFace(ref uvv, i0, i1, i2);
                                    endTag("F") ;
                                }
                                endTag("Faces");
                            }
                            finally {
                                freeObject( ref mbld ) ;
                            }
                            endTag("Definition");
                            writeProperties(_self, _shp);
                            endTag("Surface");
                        }
                    break ;
                }
            }
            finally {
                freeObject( ref attr ) ;
            }
        }

        /// <summary>
        /// Writes a Feature element with one Property per exportable field that has a value on this
        /// shape. It returns at once when the layer has no exportable fields.
        /// </summary>
        internal void writeProperties(
                                      DRAROVEL_LayerVector _self,
                                      DRAROVEL_Shape _shp
                                      )
        {
            String s ;
            DRAROVEL_FieldInfo fi ;

            if ( !hasFields ) return ;
            LorlaRel.XML.IMXAttributes attrx ;
            attrx = new LorlaRel.XML.CoSAXAttributes();

            try {
                startTag("Feature", null) ;
                // Two placeholder attributes are added once and then overwritten per property
                // through their indices 0 and 1.
                addAttribute(attrx,"label","");
                addAttribute(attrx,"value","");

                for( int iI = 0 ; iI <= ( _self.Fields.Count - 1 ) ; iI++ ) {
                    fi = _self.FieldInfo(iI);

                    // Deleted and temporary fields are not exported.
                    if ( fi.Deleted ) continue ;
                    if ( fi.Temporary ) continue ;
                    // Fields whose value is null are skipped, so a shape with no values still gets
                    // an empty Feature element.
                    if ( LorlaRel.RTL.__Global.VarIsNull(_shp.GetFieldEx(fi.NewName) ) ) continue;

                    // Dates are converted to XML date-time text; every other type goes through
                    // VarToString.
                    if ( fi.FieldType == DRAROVEL_FieldType.Date ) {
                       s = __Global.DateTimeToXMLString( LorlaRel.RTL.__Global.VarToDateTime(
                                                                   _shp.GetField(fi.NewName)
                                                                   ),
                                                          2, true
                                                         );
                    }
                    else
                       s = LorlaRel.RTL.__Global.VarToString(_shp.GetField(fi.NewName))  ;

                    // The exported field name (ExportName) is used as the label, not the internal
                    // name.
                    setAttribute(attrx, 0, fi.ExportName);
                    setAttribute(attrx, 1, s );
                    startTag("Property", attrx );
                    endTag("Property");
                }
                endTag("Feature");
            }
            finally {
                freeObject( ref attrx ) ;
            }
        }


        /// <summary>
        /// Opens the LandXML root element and writes Units, Project, Application and
        /// CoordinateSystem. The root stays open for the feature groups and is closed in
        /// SaveLandXMLFile's finally block.
        /// </summary>
        internal void writeHeader(
                                     DRAROVEL_LayerVector _self,
                                     DRAROVEL_LayerVector _layer
                                     )
        {
            int epsg;
            bool isMetric;
            bool isImperial;

            LorlaRel.XML.IMXAttributes attr = new LorlaRel.XML.CoSAXAttributes() ;
            try {
                this.addAttribute(attr,
                                  "xmlns","http://www.landxml.org/schema/LandXML-1.2");
                this.addAttribute(attr,
                                  "xmlns:xsi","http://www.w3.org/2001/XMLSchema-instance");
                this.addAttribute(attr,
                                  "xsi:schemaLocation",
                                  "http://www.landxml.org/schema/LandXML-1.2 http://www.landxml.org/schema/LandXML-1.2/LandXML-1.2.xsd");
                this.addAttribute(attr,
                                  "date", LorlaRel.RTL.__Global.FormatDateTime( "yyyy-mm-dd", LorlaRel.RTL.__Global.Now())
                                  );
                this.addAttribute(attr,
                                  "time", LorlaRel.RTL.__Global.FormatDateTime( "hh:nn:ss", LorlaRel.RTL.__Global.Now())
                                  );
                this.addAttribute(attr,
                                  "version", "1.2");
                // The root is opened here and closed only after all features are written.
                this.startTag("LandXML", attr);
            }
            finally {
                freeObject( ref attr ) ;
            }

            isMetric = false;
            isImperial = false;

            // Units are chosen from the unit code of a projected coordinate system; any other
            // system falls to the generic metric block.
            if (_self.CS is DRAROVEL_CSProjectedCoordinateSystem)
            {
                epsg = (_self.CS as DRAROVEL_CSProjectedCoordinateSystem).Units.EPSG ;

                // Codes in this first list select metric units, and those in the second select
                // imperial ones. Any other code keeps both flags false.
                if ( (epsg == 904001)          ||
                     (epsg == 904002)          ||
                     (epsg == 9001)            ||
                     (epsg == 1025)            ||
                     (epsg == 1033)            ||
                     (epsg == 904101)          ||
                     (epsg == 9036)
                   )
                    isMetric = true ;
                else if ( (epsg == 904003)          ||
                     (epsg == 9002)             ||
                     (epsg == 9003)             ||
                     (epsg == 9093)             ||
                     (epsg == 9096)             ||
                     (epsg == 904103)           ||
                     (epsg == 9035)
                   )
                    isImperial = true ;
            }
            else
            {
                isMetric = false;
                isImperial =false;
            }

            // Exactly one of Metric or Imperial is written inside Units, with the attribute set of
            // the branch taken.
            this.startTag("Units", null);
            attr = new LorlaRel.XML.CoSAXAttributes();
            try {
                if ((isMetric)) {
                    this.addAttribute(attr, "areaUnit","squareMeter");
                    this.addAttribute(attr,"linearUnit","meter");
                    this.addAttribute(attr,"elevationUnit","meter");
                    this.addAttribute(attr,"volumeUnit","cubicMeter");
                    this.addAttribute(attr,"temperatureUnit","celsius");
                    this.addAttribute(attr,"pressureUnit","HPA");
                    this.addAttribute(attr,"diameterUnit","meter");
                    this.addAttribute(attr,"heightUnit","meter");
                    this.addAttribute(attr,"angularUnit","radians");
                    this.addAttribute(attr,"directionUnit","radians");

                    this.startTag("Metric", attr);
                    this.endTag("Metric");
                }
                else if ((isImperial)) {
                    this.addAttribute(attr, "areaUnit","squareFoot");
                    this.addAttribute(attr,"linearUnit","foot");
                    this.addAttribute(attr,"elevationUnit","meter");
                    this.addAttribute(attr,"volumeUnit","cubicYard");
                    this.addAttribute(attr,"temperatureUnit","fahrenheit");
                    this.addAttribute(attr,"pressureUnit","inchHG");
                    this.addAttribute(attr,"diameterUnit","inch");
                    this.addAttribute(attr,"heightUnit","foot");
                    this.addAttribute(attr,"angularUnit","decimal degrees");
                    this.addAttribute(attr,"directionUnit","decimal degrees");

                    this.startTag("Imperial", attr);
                    this.endTag("Imperial");
                }
                else {
                    this.addAttribute(attr, "areaUnit","squareMeter");
                    this.addAttribute(attr,"linearUnit","meter");
                    this.addAttribute(attr,"elevationUnit","meter");
                    this.addAttribute(attr,"volumeUnit","cubicMeter");
                    this.addAttribute(attr,"temperatureUnit","celsius");
                    this.addAttribute(attr,"pressureUnit","milliBars");
                    this.addAttribute(attr,"diameterUnit","meter");
                    this.addAttribute(attr,"heightUnit","meter");
                    this.addAttribute(attr,"angularUnit","decimal degrees");
                    this.addAttribute(attr,"directionUnit","decimal degrees");

                    this.startTag("Metric", attr);
                    this.endTag("Metric");

                }
            }
            finally {
                freeObject( ref attr ) ;
            }
            this.endTag("Units") ;

            // The Project element takes the layer path as its name and the layer's file info as
            // its description.
            attr = new LorlaRel.XML.CoSAXAttributes();
            try {
                this.addAttribute(attr, "name", _layer.Path);
                this.addAttribute(attr, "desc", _layer.FileInfo);

                this.startTag("Project", attr);
                this.endTag("Project");
            }
            finally {
                freeObject( ref attr ) ;
            }


            attr = new LorlaRel.XML.CoSAXAttributes();
            try {
                this.addAttribute(attr, "name", "LorlaRel Developer Kernel");
                this.addAttribute(attr, "desc", "LandXML Export");
                this.addAttribute(attr, "manufacturer", "LorlaRel");
                this.addAttribute(attr, "version", "11");
                this.addAttribute(attr, "manufacturerURL", "www.lorlarel.com");

                this.startTag("Application", attr);
                this.endTag("Application");
            }
            finally {
                freeObject( ref attr ) ;
            }

            attr = new LorlaRel.XML.CoSAXAttributes();
            try {
                // The coordinate system's name is its WKT with underscores replaced by spaces; the
                // full WKT goes to ogcWktCode, which loadHeader reads back.
                this.addAttribute(attr, "name", LorlaRel.RTL.__Global.StringReplaceAll( _self.CS.WKT,"_"," "));
                this.addAttribute(attr, "epsgCode", LorlaRel.RTL.__Global.IntToStr( _self.CS.EPSG ));
                this.addAttribute(attr, "ogcWktCode", _self.CS.FullWKT);

                this.startTag("CoordinateSystem", attr);
                this.endTag("CoordinateSystem");
            }
            finally {
                freeObject( ref attr ) ;
            }
        }

/// <summary>
/// Writes every shape of _layer that matches _type (or every shape when _type is Unknown) inside
/// one group element. It returns true when the busy callback asks to abort.
/// </summary>
internal bool writeFeatures(
                                      DRAROVEL_LayerVector _self,
                                      DRAROVEL_LayerVector _layer,
                                      DRAROVEL_Extent _extent,
                                      DRAROVEL_ShapeType _type,
                                      String _scope,
                                      DRAROVEL_Shape _shape,
                                      String _de9im,
                                      bool _truncated

                                     )
{
    T_GroupContext uvv;
    uvv = new T_GroupContext();
    // The group context carries the type and owner that startGroup and endGroup need to pick
    // matching tags.
    uvv._type = _type;
    uvv.owner = this;
    uvv._self = _self;

    int i;
    long lastid;
    bool res;
    bool newSurface;
    int ii;
    DRAROVEL_Shape ss;

    i = 0 ;
    // The last uid is passed to the busy callback as the end of the progress range.
    lastid = _layer.GetLastUid() ;
    res = false;
    this.hasFields = false;
    // hasFields becomes true when at least one field has bit 1 set in its Flags and is neither of
    // the two fields added by the loader.
    for (ii = 0; ii <= uvv._self.Fields.Count - 1; ii++) {
        if ((1 & uvv._self.FieldInfo(ii).Flags) == 0)
            continue;
        if (uvv._self.FieldInfo(ii).ExportName == "LANDXML_NAME")
            continue;
        if (uvv._self.FieldInfo(ii).ExportName == "LANDXML_TYPE")
            continue;
        this.hasFields = true;
    }

    newSurface = false;
    try {
        // Shapes are read through the layer's loop, filtered by extent, scope, shape and relation.
        foreach (DRAROVEL_Shape _curr in _layer.Loop(_extent, _scope, _shape, _de9im)) {
            // PrepareExportShape may return the same object or a converted copy, for example
            // reprojected to the target coordinate system or truncated to the extent.
            ss = _curr.PrepareExportShape(uvv._self.CS, _extent, _truncated, true) ;
            try {
                if ((ss != null) && (!ss.IsDeleted) &&
                   (
                       (uvv._type == ss.ShapeType) ||
                       (uvv._type == DRAROVEL_ShapeType.Unknown)
                   ))
                   {
                       // The group is opened lazily on the first matching shape, so a type with no
                       // shapes writes no empty collection.
                       if ( !newSurface )
                            startGroup(ref uvv) ;

                       newSurface = true ;

                       // The shape is locked while it is written and unlocked afterwards.
                       ss.Lock( DRAROVEL_Lock.Projection );
                       writeGeometry(uvv._self, ss);
                       ss.Unlock();
                   }
             }
            finally {
                // Only a converted copy is freed; the original shape belongs to the layer.
                if (ReferenceEquals( _curr, ss )==false) freeObject( ref ss ) ;
            }

            // Progress is reported on shapes 1, 101, 201 and so on, counting every shape looped,
            // not only matches. A true result stops the loop and becomes the return value.
            if ((i % 100) == 1) {
                res = _layer.RaiseBusyShake(_layer, _curr.Uid, lastid);
                if (res)
                    break ;
            }
            i++;
        }
    }
    finally {
        // The group is closed even when writing throws, so the tags stay balanced.
        if (newSurface)
            endGroup(ref uvv);
    }

    return res ;

}



        /// <summary>
        /// Picks a feature name in order of preference: the "name" field, then LANDXML_NAME, then
        /// the current value of iPtn as text.
        /// </summary>
        internal String nameValue(
                                    DRAROVEL_Shape _shp
                                    )
        {
            String res ;

            if (hasName )
                res = LorlaRel.RTL.__Global.VarToString(_shp.GetField("name") ) ;
            else if (hasLandName )
                res = LorlaRel.RTL.__Global.VarToString(_shp.GetField("LANDXML_NAME") );
            else
                res = LorlaRel.RTL.__Global.IntToStr(iPtn);

            return res ;

        }

        #endregion


#region mirror methods
        /// <inheritdoc/>
        protected internal override void doDestroy()
        {
            // The dictionary owns its point objects, so each one is freed before the dictionary
            // and the XML document.
            if( cgPoints != null )
                foreach (var item in cgPoints)
                    LorlaRel.RTL.__Global.FreeObjectNotNil( item.Value ) ;

            cgPoints.Clear() ;

            freeObject( ref cgPoints ) ;
            freeObject( ref xDoc ) ;

            base.doDestroy();
        }
#endregion

#region Public functions


        /// <summary>
        /// Constructor
        /// </summary>
        public T_LandXML()
        {

            // The dictionary and XML document are created here and live until doDestroy.
            cgPoints = new LorlaRel.RTL.TDictionary<String, T_CgPoint>();
            xDoc = new LorlaRel.XML.DRAROVEL_XMLDocument();
            if (xDoc == null)
                throw new EGIS_Exception(
                                         __Global._rsrc(__Global.GIS_RS_ERR_FILEREAD),
                                         "MSXML parser",
                                         0
                                        );
            // The document is activated and given XML version 1.0 and UTF-8 encoding before any
            // load.
            xDoc.Active = true;
            xDoc.Version = "1.0";
            xDoc.Encoding = "utf-8";
            // An empty export type selects the default layouts: Alignments for lines and TIN
            // Surfaces for multipatches.
            FExportType =""; //no default
        }

          /// <summary>
          /// Loads a LandXML file into _layer. The order matters: prepareLayer sets oLayer before
          /// anything else, and CgPoints load before Monuments, Parcels, Alignments and
          /// PlanFeatures, which resolve pntRef names against them.
          /// </summary>
          public void LoadLandXMLFile(
                               String _path,
                               DRAROVEL_LayerVector _layer
                               )
        {
            bool res ;

            xDoc.LoadFromFile(_path);
            this.prepareLayer(_layer);
            this.loadHeader(xDoc.DocumentElement);

            // Progress is reported from 20 to 80 of 100 between sections. The returned flag is
            // stored in res but not otherwise used, and loading goes on to the next section.
            res = _layer.RaiseBusyShake( _layer, 20, 100 ) ;
            this.loadAllSurfaces( xDoc.DocumentElement ) ;

            res = _layer.RaiseBusyShake( _layer, 30, 100 ) ;
            this.loadAllCgPoints( xDoc.DocumentElement ) ;

            res = _layer.RaiseBusyShake( _layer, 40, 100 ) ;
            this.loadAllMonuments( xDoc.DocumentElement ) ;

            res = _layer.RaiseBusyShake( _layer, 50, 100 ) ;
            this.loadAllParcels( xDoc.DocumentElement ) ;

            res = _layer.RaiseBusyShake( _layer, 60, 100 ) ;
            this.loadAllAlignments( xDoc.DocumentElement ) ;

            res = _layer.RaiseBusyShake( _layer, 70, 100 ) ;
            this.loadAllPlanFeatures( xDoc.DocumentElement ) ;

            res = _layer.RaiseBusyShake( _layer, 80, 100 ) ;
            this.loadAllPipeNetworks( xDoc.DocumentElement ) ;

            // The extent is recalculated once, after all sublayers have been filled.
            oLayer.RecalcExtent();
        }

        /// <summary>
        /// Exports shapes from _layer into the file of _self. The field structure is copied first,
        /// then the XML is streamed to a temporary file. If the export succeeds, the temporary file
        /// replaces the target and the previous target is kept as a backup; if it is aborted or
        /// throws, the temporary file is deleted.
        /// </summary>
        public void SaveLandXMLFile(
                                      String _path,
                                      DRAROVEL_LayerVector _self,
                                      DRAROVEL_LayerVector _layer,
                                      DRAROVEL_Extent _extent,
                                      DRAROVEL_ShapeType _type,
                                      String _scope,
                                      DRAROVEL_Shape _shape,
                                      String _de9im,
                                      bool _truncated
                                  )
        {
            bool fileIsMoved;
            bool res = false;
            // Busy state starts here and is released in the outer finally block whatever happens.
            _layer.RaiseBusyPrepare(_layer,
                                    LorlaRel.RTL.__Global.Format(__Global._rsrc(__Global.GIS_RS_BUSY_SAVE), new object[] { _layer.Name }));

            String fscope = null;
            DRAROVEL_FileStream saxstream;

            try {
            // The target takes the source's field structure, with export names prepared and the
            // structure written out, before any feature refers to those names.
            _self.ImportStructure(_layer);
            _self.PrepareExportFieldNames(32);
            _self.ExportStructureToFLD();

            // True when CompareText finds the absolute paths of source and target equal; in that
            // case the source scope is cleared while writing.
            fileIsMoved = (LorlaRel.RTL.__Global.CompareText(__Global.GetPathAbsolute("", _self.Path),
                                                __Global.GetPathAbsolute("", _layer.Path)) == 0);

            try {
                 // Output goes to a temporary name so that the existing target stays intact until
                 // writing succeeds.
                 saxstream = new DRAROVEL_FileStream (
                                                          __Global.GetTemporaryName(_self.Path),
                                                          0xFF00u
                                                          );
            } catch (Exception) {
                throw new EGIS_Exception( __Global._rsrc(__Global.GIS_RS_ERR_FILEWRITE), __Global.GetTemporaryName(_self.Path), LorlaRel.RTL.__Global.GetLastError() )  ;
            }

            // The writer exists only for this call and is freed in the finally block below.
            saxWriter = new DRAROVEL_SAXWriter( saxstream );
            saxWriter.SaveCompact = false ;
            saxWriter.StartDocument();
            saxWriter._XMLDecl( "1.0", "UTF-8", "" ) ;

            // The header leaves the root element open; it is closed after all feature groups.
            this.writeHeader(_self,_layer);
            DRAROVEL_Extent extt;
            // The export is limited to the overlap of the layer extent and the requested extent.
            extt =  __Global.GisCommonExtent(_layer.Extent, _extent);
            try {
                    // The current scope is saved so it can be restored in the finally block.
                    fscope = _layer.Scope;
                    if (fileIsMoved)
                        _layer.Scope = "";

                    // The name-field flags are computed once per save from the target's fields.
                    hasName = ( _self.FindField("name") > -1 );
                    hasLandName = ( _self.FindField("LANDXML_NAME") > -1 );
                    iPtn=1;
                    // Unknown exports every type, one type after another, each in its own group,
                    // with the counter reset before each type. Because of the || operator, once
                    // one pass reports an abort the later types are skipped.
                    if (_type == DRAROVEL_ShapeType.Unknown)
                    {
                        res = writeFeatures(_self, _layer, extt, DRAROVEL_ShapeType.Point  , _scope, _shape, _de9im, _truncated);
                        iPtn=1;
                        res = res || writeFeatures(_self, _layer, extt, DRAROVEL_ShapeType.MultiPoint, _scope, _shape, _de9im, _truncated);
                        iPtn=1;
                        res = res || writeFeatures(_self, _layer, extt, DRAROVEL_ShapeType.Arc       , _scope, _shape, _de9im, _truncated);
                        iPtn=1;
                        res = res || writeFeatures(_self, _layer, extt, DRAROVEL_ShapeType.Polygon   , _scope, _shape, _de9im, _truncated);
                        iPtn=1;
                        res = res || writeFeatures(_self, _layer, extt, DRAROVEL_ShapeType.MultiPatch, _scope, _shape, _de9im, _truncated);
                    }
                    else
                        res = writeFeatures(_self, _layer, extt, _type, _scope, _shape, _de9im, _truncated);

                }
            catch (Exception) {
                // Any failure marks the result as aborted, so the temporary file is deleted, and
                // the exception is rethrown.
                res = true;
                throw;
            }
            finally {
                // The scope is restored and the document closed before the stream is freed, so the
                // temporary file is complete before any renaming.
                _layer.Scope = fscope;

                this.endTag("LandXML") ;
                saxWriter.EndDocument();

                freeObject( ref saxWriter );

                freeObject( ref saxstream );
                // Aborted or failed: only the temporary file is removed and the original target is
                // untouched.
                if ( res ) LorlaRel.RTL.__Global.DeleteFile(__Global.GetTemporaryName(_self.Path)) ;
                else
                {
                    // Success: the old backup is deleted, the current target becomes the backup,
                    // and then the temporary file is renamed to the target.
                    LorlaRel.RTL.__Global.DeleteFile(__Global.GetBackupName(_self.Path));
                    LorlaRel.RTL.__Global.RenameFile(_self.Path, __Global.GetBackupName(_self.Path));

                    try
                    {
                        // If the final rename fails, the backup is renamed back to the target and
                        // the error is rethrown.
                        if (!LorlaRel.RTL.__Global.RenameFile(__Global.GetTemporaryName(_self.Path), _self.Path))
                            throw new EGIS_Exception( __Global._rsrc(__Global.GIS_RS_ERR_FILEWRITE), _self.Path, LorlaRel.RTL.__Global.GetLastError() )  ;
                    }
                    catch( Exception )
                    {
                        LorlaRel.RTL.__Global.RenameFile(__Global.GetBackupName(_self.Path), _self.Path);
                        throw ;
                    }
                }
            }
            }
            finally {
                // Paired with RaiseBusyPrepare at the start of the method.
                _layer.RaiseBusyRelease( _layer );
            }
        }

        /// <summary>
        /// Selects the export layout read by writeGeometry, startGroup and endGroup.
        /// </summary>
        public String ExportType
        {
            get { return FExportType ; }
            set { FExportType = value ; }
        }
#endregion
    }
}
