/*
 * Reads GML into the vector layer's shapes and fields, and writes the layer back out as GML
 * together with a matching XSD schema. On open, setUp reads metadata and config switches and
 * parses the layer name into optional feature-type and shape-type filters. It then loads an XSD
 * into field definitions and passes the file or stream to a GmlSaxReader. The start* methods,
 * addPoints, addArc, addCircle, addAttributeEx and endFeature share the in* flags, currentShape,
 * currentShapes, coordPoints and attributeValues: geometry elements open shapes or parts,
 * coordinate text fills them, and endFeature keeps or reverts the shapes and attaches pending
 * attributes. Saving goes through ImportLayerEx, which streams featureMember/PROPERTIES elements
 * to a temporary file with saxWriter, writes the schema, then swaps both files into place through
 * backup names. GetAvailableLayers reuses the reading path with collectLayersOnly set, so shape
 * types are tallied per feature type instead of shapes being created.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LorlaRel.RTL;
using LorlaRel.XML;
using LorlaRel.Internal;
using rtl = LorlaRel.RTL;
using ttk = LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Implementation of a GML layer.
    /// </summary>
    public partial class DRAROVEL_LayerGML : DRAROVEL_LayerVector
    {
        /// <summary>
        /// Stored in FFileInfo at the end of a successful setUp, after the data has been read.
        /// </summary>
        private const String GML_FILE_DESCRIPTION = "Geographic Markup Language (GML)";

        /// <summary>
        /// When true (the constructor default), each part's vertices are written as one text
        /// element, either gml:coordinates or gml:posList. When false, each vertex becomes a
        /// gml:coord element with separate gml:X and gml:Y children, in both writePartCoordinates
        /// and writeBoundedBy.
        /// </summary>
        internal bool FUseLongCoord;
        /// <summary>
        /// Consulted only when FUseLongCoord is true. True writes gml:coordinates and false writes
        /// gml:posList. The text inside is the same comma-and-space tuple format from
        /// writeCoordinates in both cases.
        /// </summary>
        internal bool FUseOldStyleCoord;
        /// <summary>
        /// Controls whether writeShape emits a g:&lt;field&gt; element per field before the
        /// geometry, and whether writeSchema declares those fields in the XSD sequence. The two
        /// checks use the same flag, so the data file and the schema stay consistent.
        /// </summary>
        internal bool FSaveFields;
        /// <summary>
        /// When true, addPoints swaps X and Y of every parsed vertex. setUp recomputes it on each
        /// open from the AxisOrder, AxisOrderReversed metadata and config keys. InverseXY and
        /// AxisOrderReversed both read and write this one field.
        /// </summary>
        internal bool FAxisOrderReversed;
        /// <summary>
        /// When true, addAttributeEx builds field names by joining ancestor element names with '_',
        /// and setShapeField creates any unknown field on the fly. parseSchema also skips
        /// pre-declaring schema fields while this is true.
        /// </summary>
        internal bool FFlattenXML;
        /// <summary>
        /// Holds a TList&lt;T_gmlFieldDef&gt; typed as object and is cast at each use. While it is
        /// non-empty, setShapeField refuses to create fields that the schema did not declare,
        /// except gml:id and gml:name, unless flattening is on.
        /// </summary>
        internal object schemaFields;
        /// <summary>
        /// Feature element names collected from the XSD by parseFeatureTypes. isFeatureMember
        /// treats an element, or its parent, found in this list as a feature.
        /// </summary>
        internal LorlaRel.RTL.TStrings featureTypes;
        internal DRAROVEL_AfterAddingMemberEvent FAfterAddingMemberEvent;
        internal LorlaRel.RTL.TStrings FAfterAddingMemberFilter;
        /// <summary>
        /// Defaults to true and can be overridden by the DetectFieldTypesFromValues metadata. When
        /// set, setShapeField re-types a field from each value it receives.
        /// </summary>
        internal bool detectFieldTypes;
        /// <summary>
        /// These geometry-nesting flags are set by startGeometry. endFeature clears most of them
        /// unless a nested feature is open. They decide whether a geometry element starts a new
        /// shape, adds a part to the current shape, or only changes how later coordinates are
        /// handled.
        /// </summary>
        internal bool inGeometry;
        internal bool inNestedFeature;
        internal bool inBoundary;
        internal bool inPolygon;
        internal bool polygonCurve;
        internal bool inSurface;
        internal bool inSolid;
        internal bool inMultiSurface;
        internal bool inMultiCurve;
        internal bool inCompositeCurve;
        internal bool inLinearRing;
        internal bool inMultiPolygon;
        internal bool inLineString;
        internal bool inArc;
        internal bool inCircle;
        internal bool inMultiLineString;
        /// <summary>
        /// Set by startGeometry when a coordinate element appears inside any recognised geometry
        /// context.
        /// </summary>
        internal bool hasCoordinates;
        internal bool inPoint;
        internal bool inMultiPoint;
        internal bool inTriangulatedSurface;
        /// <summary>
        /// True while the current coordinate element is gml:coord. endFeature then copies the
        /// points gathered in coordPoints into currentShape and clears this flag.
        /// </summary>
        internal bool isCoordElement;
        /// <summary>
        /// True for gml:pos. addPoints then samples the whole buffer, not only the text before the
        /// first space, when it guesses the coordinate dimension.
        /// </summary>
        internal bool isPosElement;
        internal bool headerRead;
        internal String currentValue;
        internal String currentText;
        internal object parserContext;
        internal uint elementCounter;
        /// <summary>
        /// Number of ordinates per vertex that addPoints expects. The constructor starts it at 2.
        /// addPoints may raise it to 3 or more, drop it back to 2, or set it to
        /// forcedCoordDimension.
        /// </summary>
        internal int coordDimension;
        /// <summary>
        /// A positive value overrides dimension detection in addPoints. The constructor and setUp
        /// use -1, which means no forcing; setUp reads the value from ForceCoordinateDimension
        /// metadata.
        /// </summary>
        internal int forcedCoordDimension;
        /// <summary>
        /// While true, addPoints leaves coordDimension untouched. endFeature resets it to false, so
        /// each feature starts unfixed.
        /// </summary>
        internal bool dimensionFixed;
        internal String srsName;
        internal bool srsRead;
        internal bool gmlNamespaceKnown;
        internal bool gmlPrefixed;
        internal String schemaLocation;
        internal bool hasSchemaLocation;
        /// <summary>
        /// readSchemaFile increments this counter and does nothing past its second call. setUp
        /// resets it to 0 on every open.
        /// </summary>
        internal int schemaLoadCount;
        /// <summary>
        /// Exists only while ImportLayerEx runs. All write* helpers emit through it, and the
        /// finally block of ImportLayerEx frees it.
        /// </summary>
        internal LorlaRel.XML.DRAROVEL_SAXWriter saxWriter;
        /// <summary>
        /// Stack of open element names. topElement returns the innermost one. addAttributeEx joins
        /// entries from featureLevel upward to form flattened field names.
        /// </summary>
        internal LorlaRel.RTL.TStringList elementStack;
        /// <summary>
        /// Sorted list of the distinct flattened names seen for the current feature. endFeature
        /// clears it once the outer feature ends.
        /// </summary>
        internal LorlaRel.RTL.TStringList flatFieldNames;
        internal int currentLevel;
        internal int memberLevel;
        internal int featureLevel;
        internal int geometryLevel;
        /// <summary>
        /// Pending name/value pairs for the current feature, with the name in EVx2 and the value in
        /// xVxF. endFeature applies them to every kept shape and clears them when no nested feature
        /// is open.
        /// </summary>
        internal LorlaRel.RTL.TList<Internal.GmlAttributeValue> attributeValues;
        internal bool isCityGML;
        internal String cityGMLVersion;
        /// <summary>
        /// From CityGMLSplitFeatures metadata. When true, each CityGML geometry stays a separate
        /// shape that carries its own CITYGML_LOD and CITYGML_TYPE fields. When false, endFeature
        /// merges the extra geometries into the first shape.
        /// </summary>
        internal bool splitCityGMLFeatures;
        internal String cityGMLId;
        internal String cityGMLType;
        internal int cityGMLLevel;
        internal String cityGMLName;
        internal String currentFeatureType;
        /// <summary>
        /// Set by setUp when the layer name has a second ';'-separated token. endFeature then
        /// reverts all shapes of features whose type differs from requestedFeatureType.
        /// </summary>
        internal bool filterFeatureType;
        internal String requestedFeatureType;
        /// <summary>
        /// Shape-type filter taken from an optional third name token. Unknown disables the filter;
        /// otherwise endFeature reverts shapes of any other type.
        /// </summary>
        internal DRAROVEL_ShapeType requestedShapeType;
        /// <summary>
        /// True only inside GetAvailableLayers. The start* methods then record shape types in
        /// collectedShapeTypes instead of creating shapes, and endFeature moves them into
        /// layerCollector keyed by feature type.
        /// </summary>
        internal bool collectLayersOnly;
        internal object layerCollector;
        internal LorlaRel.RTL.TList<DRAROVEL_ShapeType> collectedShapeTypes;
        /// <summary>
        /// Item count captured by setUp before reading. AddFromStream subtracts it from the final
        /// count to report how many shapes the last read added.
        /// </summary>
        internal int initialItemsCount;
        internal int addedCount;
        /// <summary>
        /// Joins repeated values of one field on a shape. The constructor sets "|" and metadata can
        /// replace it. For example, values "a" then "b" end up as "a|b".
        /// </summary>
        internal String fieldValuesSeparator;
        internal DRAROVEL_Shape currentShape;
        internal LorlaRel.RTL.TList<DRAROVEL_Shape> currentShapes;
        internal DRAROVEL_Point3D lastPoint;
        /// <summary>
        /// Vertices gathered for gml:coord elements. endFeature appends them to currentShape once
        /// the feature ends.
        /// </summary>
        internal DRAROVEL_Point3DList coordPoints;

        internal void pushElement( String _element ) { elementStack.Add( _element ); }

        /// <summary>
        /// Popping an empty stack does nothing, so an unbalanced end element cannot throw here.
        /// </summary>
        internal void popElement()
        {
            if( elementStack.Count > 0 )
                elementStack.Delete( elementStack.Count - 1 );
        }

        /// <summary>
        /// Returns the innermost open element, or "" when the stack is empty. This lets callers run
        /// suffix comparisons without a null check.
        /// </summary>
        internal String topElement()
        {
            String result;
            if( elementStack.Count > 0 )
                result = elementStack[elementStack.Count - 1] ;
            else
                result =  "" ;

            return result;
        }

        /// <summary>
        /// Returns 1 when the context looks like a container of features, and -1 otherwise. Four
        /// tests use the innermost open element: a name ending in "member", "members" or "_layer",
        /// or equal to "dane". Two tests use the new element: a name ending in "_feature" or
        /// "object". For example, an open element "wfs:members" has "members" as its last seven
        /// characters, so the result is 1.
        /// </summary>
        internal Int32 isFeatureContainer(String _element)
        {
            Int32 res = 1;
            String el = this.topElement();
            // Copy with start Length-6 and count 6 takes the last six characters; the other tests
            // take 7 or 8 characters the same way. CompareText returns 0 on a match.
            if((LorlaRel.RTL.__Global.CompareText(LorlaRel.RTL.__Global.Copy(el, (el!=null?el.Length:0) - 6, 6), "member") == 0) ||
               (LorlaRel.RTL.__Global.CompareText(LorlaRel.RTL.__Global.Copy(el, (el!=null?el.Length:0) - 7, 7), "members") == 0) ||
               (LorlaRel.RTL.__Global.CompareText(el, "dane") == 0) ||
               (LorlaRel.RTL.__Global.CompareText(LorlaRel.RTL.__Global.Copy(el, (el!=null?el.Length:0) - 6, 6), "_layer") == 0) ||
               (LorlaRel.RTL.__Global.CompareText(LorlaRel.RTL.__Global.Copy(_element, (_element!=null?_element.Length:0) - 8, 8), "_feature") == 0) ||
               (LorlaRel.RTL.__Global.CompareText(LorlaRel.RTL.__Global.Copy(_element, (_element!=null?_element.Length:0) - 6, 6), "object") == 0))
                return  res ;
            else
            {
                res = -1;
                return  res ;
            }
        }

        /// <summary>
        /// Begins a multipoint geometry. In collect mode only the type is recorded. Otherwise a
        /// MultiPoint shape is created, with Z only when coordDimension is already above 2, and
        /// registered in currentShapes so that endFeature later decides whether to keep it.
        /// </summary>
        internal void startMultiPoint()
        {

            if ( collectLayersOnly )
                collectedShapeTypes.Add( DRAROVEL_ShapeType.MultiPoint );
            else
            {
                if( coordDimension > 2 )
                    currentShape = CreateShape( DRAROVEL_ShapeType.MultiPoint, DRAROVEL_DimensionType.XYZ );
                else
                    currentShape = CreateShape( DRAROVEL_ShapeType.MultiPoint );

                // The shape stays locked for projection while it is built. endFeature unlocks only
                // the shapes it keeps.
                currentShape.Lock(DRAROVEL_Lock.Projection);
                currentShape.Reset();
                // The first part is opened here. The first nested gml:Point then calls startPart,
                // which sees that this last part is still empty and does not add another, so no
                // empty part is left behind.
                currentShape.AddPart();
                currentShapes.Add( currentShape );
            }
        }

        /// <summary>
        /// A single point is always created as XYZ, whatever dimension has been detected. addPoints
        /// drops Z through GisPoint2DFrom3D when coordDimension is 2.
        /// </summary>
        internal void startPoint()
        {
            if ( collectLayersOnly )
                collectedShapeTypes.Add( DRAROVEL_ShapeType.Point );
            else
            {
                currentShape = CreateShape( DRAROVEL_ShapeType.Point, DRAROVEL_DimensionType.XYZ );
                currentShape.Lock(DRAROVEL_Lock.Projection);
                currentShape.Reset();
                currentShapes.Add( currentShape );
            }
        }

        /// <summary>
        /// lod receives the code from isCityGMLFeature. The shape stores that code minus one.
        /// </summary>
        internal void startArc()
        {
            int lod = 0;

            if ( collectLayersOnly )
                collectedShapeTypes.Add( DRAROVEL_ShapeType.Arc );
            else
            {
                // Line geometries are always created as XYZ Arc shapes. Multi-line containers also
                // come here and receive their members as parts through startPart.
                currentShape = CreateShape( DRAROVEL_ShapeType.Arc, DRAROVEL_DimensionType.XYZ );
                currentShape.Lock(DRAROVEL_Lock.Projection);
                currentShape.Reset();
                currentShapes.Add( currentShape );

                // In split CityGML mode each geometry is its own shape, so it gets the CityGML
                // type, the level and the identity fields as soon as it is created. The type must
                // be non-empty and known to isCityGMLFeature.
                if (  isCityGML && splitCityGMLFeatures )
                {
                    if (!(rtl.__Global.IsStringEmpty(cityGMLType) == true) && this.isCityGMLFeature(cityGMLType, ref lod))
                    {
                      // isCityGMLFeature returns 1 to 6, so the stored level runs from 0 to 5. For
                      // example, "Building" yields 3 and is stored as 2.
                      currentShape.SetField("CITYGML_LOD", lod- 1);
                      currentShape.SetField("CITYGML_TYPE", cityGMLType);
                      setShapeField(currentShape, "gml:id", cityGMLId);
                      setShapeField(currentShape, "gml:name", cityGMLName);
                    }
                }
            }
        }

        /// <summary>
        /// Opens a new part in currentShape unless doing so would leave an empty part. An untouched
        /// shape gets its first part. If the last part has no points yet it is reused. Otherwise a
        /// new part is appended. Nothing happens without a current shape or in collect mode.
        /// </summary>
        internal void startPart()
        {
            if ( ( currentShape != null ) && !collectLayersOnly )
                if ((currentShape.IsEmpty) && (currentShape.GetNumParts() == 0 ) && (currentShape.GetNumPoints() ==  0 ) )
                    currentShape.AddPart();
                else
                {
                    if( currentShape.GetNumParts() > 0 && currentShape.GetPartSize( currentShape.GetNumParts() - 1 ) == 0 )
                        return;
                    else
                        currentShape.AddPart();
                }
        }

        // Starts reading an element for a new Polygon feature.
        internal void startPolygon()
        {
            // Receives the level code from isCityGMLFeature. The value stored is this code minus
            // one, as in startArc.
            int lod = 0;

            if ( collectLayersOnly )
                collectedShapeTypes.Add( DRAROVEL_ShapeType.Polygon );
            else
            {
                // CityGML data and triangulated surfaces become XYZ MultiPatch shapes, and every
                // other polygon becomes an XYZ Polygon. startGeometry sets inTriangulatedSurface
                // before calling this, which is why a TIN takes the MultiPatch branch.
                if ( isCityGML || inTriangulatedSurface )
                    currentShape = CreateShape( DRAROVEL_ShapeType.MultiPatch, DRAROVEL_DimensionType.XYZ );
                else
                    currentShape = CreateShape( DRAROVEL_ShapeType.Polygon, DRAROVEL_DimensionType.XYZ );

                currentShape.Lock(DRAROVEL_Lock.Projection);
                currentShape.Reset();
                currentShapes.Add( currentShape );

                // Same CityGML tagging as in startArc. gml:id and gml:name go through
                // setShapeField, so those two fields are created even when a schema restricts the
                // others.
                if (  isCityGML && splitCityGMLFeatures)
                {
                    if (!(rtl.__Global.IsStringEmpty(cityGMLType) == true) && this.isCityGMLFeature(cityGMLType, ref lod))
                    {
                      currentShape.SetField("CITYGML_LOD", lod - 1);
                      currentShape.SetField( "CITYGML_TYPE", cityGMLType);
                      setShapeField(currentShape, "gml:id", cityGMLId);
                      setShapeField(currentShape, "gml:name", cityGMLName);
                    }
                }
            }
        }

        //'''<summary>
        //'''Appends points to the currently read shape.
        //'''</summary>
        //'''<param name="abuf">Buffer containing part of the text read from the file, containing several points. Points should be separated with commas or spaces. Abscissa should be separated from ordinate with a space.</param >
        internal void addPoints( String abuf )
        {
            int i, k;
            DRAROVEL_Tokenizer toknz;
            DRAROVEL_Point3D pt;
            String s;
            double d;
            DRAROVEL_Point3DList pnts = null;

            // Coordinates that arrive with no open shape are ignored.
            if ( currentShape == null )
                return;

            // A shape with no points yet gets an explicit part, so AddPoint always has a part to
            // append to.
            if ( currentShape.IsEmpty )
            {
                currentShape.AddPart();
            }

            toknz = new DRAROVEL_Tokenizer();

            try
            {
                // The dimension is set once per call before tokenising. A positive forced value
                // wins over detection unless dimensionFixed is set.
                if( forcedCoordDimension > 0 )
                {
                    if( !dimensionFixed )
                        coordDimension = forcedCoordDimension;
                }
                else
                {
                    if( dimensionFixed == false )
                    {
                        // For gml:coordinates, only the first tuple (the text before the first
                        // space) is sampled; for gml:pos the whole text is sampled. Example:
                        // "1,2,3 4,5,6" samples "1,2,3", which gives 3 tokens, so the dimension
                        // becomes 3.
                        if( isPosElement == true )
                            s = abuf;
                        else
                        {
                            k = rtl.__Global.Pos(new String(' ', 1), abuf);
                            if( k > 0 )
                                s = rtl.__Global.Copy(abuf, 0, k);
                            else
                                s = abuf; //'spacja nie wystapila w abuf
                        }

                        toknz.Execute(s, new char[] { ' ', ',' });
                        // With more tokens than the current dimension, the count is used, with a
                        // floor of 3. An equal count keeps the dimension. Fewer tokens reset it to
                        // 2. The decision is re-made on every call, so one buffer can change the
                        // dimension used for the next.
                        if( toknz.Result.Count > coordDimension )
                            coordDimension = rtl.__Global.Max( toknz.Result.Count, 3 );
                        else if( toknz.Result.Count == coordDimension )
                        {
                        }
                        else
                            coordDimension = 2;
                    }
                }

                // The whole buffer is split on spaces and commas, so the tuple separators no
                // longer matter: "1,2 3,4" and "1 2 3 4" both yield four numbers.
                toknz.Execute(abuf, new char[] { ' ', ',' });
                i = 0;
                // Arcs need three points at a time, and CityGML points are collected before being
                // added, so both cases use a temporary list that is freed at the end.
                if( inArc ||  (isCityGML==true)  )
                    pnts = new DRAROVEL_Point3DList();

                // Each pass reads X and Y, plus Z when the dimension is above 2 and a token
                // remains. The loop needs at least two unread tokens. Example: "1 2 3 4 5 6" with
                // dimension 3 gives the points (1,2,3) and (4,5,6).
                while( i < ( toknz.Result.Count - 1 ) )
                {
                    pt.X = rtl.__Global.DotStrToFloat(toknz.Result[i]);
                    i = i + 1;
                    pt.Y = rtl.__Global.DotStrToFloat(toknz.Result[i]);
                    i = i + 1;
                    if( ( coordDimension > 2 ) && ( i < toknz.Result.Count ) )
                    {
                        pt.Z = rtl.__Global.DotStrToFloat(toknz.Result[i]);
                        i = i + 1;
                    }
                    else
                        pt.Z = 0.0;
                    pt.M = 0.0;

                    // Swapping happens after parsing, so it applies to every coordinate source:
                    // pos, posList and coordinates text.
                    if( AxisOrderReversed == true )
                    {
                        d = pt.X;
                        pt.X = pt.Y;
                        pt.Y = d;
                    }

                    // Inside gml:Arc, every third point closes a group. That group is stroked into
                    // intermediate vertices by addArc, and the list is cleared for the next group.
                    // inArc is tested first, so in CityGML data it takes priority over plain
                    // buffering.
                    if (inArc)
                    {
                        pnts.Add(pt);
                        if( pnts.Count == 3 )
                        {
                            this.addArc(pnts);
                            pnts.Clear();
                        }
                    }
                    else if (  isCityGML  == true )
                    {
                        pnts.Add(pt);
                    }
                    else
                    {
                        // A 2D dimension adds XY points, and a higher one keeps Z. The choice
                        // follows the coordDimension value decided above for this buffer.
                        if (coordDimension > 2)
                            currentShape.AddPoint3D(pt);
                        else
                            currentShape.AddPoint(LorlaRel.RENNORIX.__Global.GisPoint2DFrom3D(pt));
                    }
                }

                // CityGML points are buffered during parsing and appended to currentShape here in
                // the same order, using the same 2D or 3D choice.
                if (  (isCityGML  == true) && ( pnts.Count > 0 )  )
                {
                    k = pnts.Count - 1;
                    for ( i = 0; i <= k; i++ )
                    {
                        if( coordDimension > 2 )
                            currentShape.AddPoint3D(pnts[i]);
                        else
                            currentShape.AddPoint(LorlaRel.RENNORIX.__Global.GisPoint2DFrom3D(pnts[i]));
                    }
                }

                if ( inArc || isCityGML )
                {
                    object tempVar_pnts_ = pnts;
                    LorlaRel.RTL.__Global.FreeObject(ref tempVar_pnts_);
                    pnts = (( tempVar_pnts_ as DRAROVEL_Point3DList ));
                }
            }
            finally {
                object tempVar_toknz_ = toknz;
                LorlaRel.RTL.__Global.FreeObject(ref tempVar_toknz_);
                toknz = (( tempVar_toknz_ as DRAROVEL_Tokenizer ));
            } //end of finally
        }

        /// <summary>
        /// Writes one named value into a shape and creates or re-types the field when allowed.
        /// Unknown names are added as String fields only when no schema fields exist, when
        /// flattening is on, or for gml:id and gml:name; otherwise the value is dropped. Repeated
        /// values on one shape are joined with fieldValuesSeparator. gml:id is the exception and
        /// keeps its first value.
        /// </summary>
        internal void setShapeField(DRAROVEL_Shape _shp, String _name, String _value)
        {
            if (_shp == null)
                return;

            int idx;
            String v;
            String n;
            bool newField;

            n = _name;
            v = _value;
            newField = false;

            idx = this.FindField(n);

            // When FindField returns a negative index, the field does not exist yet; otherwise
            // newField is set so the existing field is written.
            if (idx < 0)
            {
                if ( (schemaFields as LorlaRel.RTL.TList<T_gmlFieldDef>).Count  == 0 || this.FlattenXML ||((n == "gml:id") || (n == "gml:name")))
                {
                    newField = true;
                    // New fields start as String with width 1. Type detection below may widen them
                    // or change their type.
                    this.AddFieldInternal(n, DRAROVEL_FieldType.String, 1, 0);
                    idx = this.Fields.Count - 1;
                }
            }
            else
                newField = true;

            // In CityGML mode the first value written to a field on a shape wins, and later values
            // for that field are skipped.
            if ( (isCityGML == true) && _shp.IsFieldModifiedEx(idx))
                newField = false;

            if ((newField == true) &&
                !(rtl.__Global.IsStringEmpty(v) == true))
            {
                 // When the shape already has a value, a second gml:id is discarded. Other fields
                 // are joined as old + separator + new.
                 if (_shp.IsFieldModifiedEx(idx))
                     if (n == "gml:id")
                        v = LorlaRel.RTL.__Global.VarToString(_shp.GetFieldEx(n));
                     else
                        v = LorlaRel.RTL.__Global.VarToString(_shp.GetFieldEx(n)) +  fieldValuesSeparator  + v;


                DRAROVEL_FieldInfo info = this.FieldInfo(idx);
                // Re-types the field from the detected type of each value. A String field with
                // Binary 0 takes any non-string type. Number becomes Float or Boolean. A string
                // value on a non-string field turns it back to String. Binary = 1 records that a
                // string value was seen, so later numeric values no longer change the field.
                // Example: values detected as Number, then Float, then String move the field
                // String → Number → Float → String; after that it stays String. setUp resets
                // Binary to 0 once reading ends.
                if (  detectFieldTypes )
                {
                    DRAROVEL_FieldType t = LorlaRel.RENNORIX.__Global.DetectValueType(v);
                    if ((info.FieldType == DRAROVEL_FieldType.String) &&
                        !(t == DRAROVEL_FieldType.String) && ( info.Binary == 0))
                    {
                        info.FieldType = t;
                        switch (t)
                        {
                            case DRAROVEL_FieldType.Number:
                                // Number fields get width 10 with no decimals; Float fields get
                                // width 10 with 7 decimals, matching the widths parseSchema uses
                                // for schema fields.
                                info.Width = 10;
                                info.NewWidth = 10;
                                break;
                            case DRAROVEL_FieldType.Float:
                                info.Width = 10;
                                info.NewWidth = 10;
                                info.Decimal = 7;
                                info.NewDecimal = 7;
                                break;
                        }
                    }
                    else if ((info.FieldType == DRAROVEL_FieldType.Number) &&
                         (t == DRAROVEL_FieldType.Float))
                    {
                        info.FieldType = DRAROVEL_FieldType.Float;
                        info.Width = 10;
                        info.NewWidth = 10;
                        info.Decimal = 7;
                        info.NewDecimal = 7;
                    }
                    else if ((info.FieldType == DRAROVEL_FieldType.Number)
                        && (t == DRAROVEL_FieldType.Boolean))
                    {
                        info.FieldType = DRAROVEL_FieldType.Boolean;
                    }
                    else if ((info.FieldType == DRAROVEL_FieldType.String) &&
                         (t == DRAROVEL_FieldType.String))
                    {
                        info.Binary = 1;
                    }
                    else if ((info.FieldType != DRAROVEL_FieldType.String) &&
                             (t == DRAROVEL_FieldType.String))
                    {
                        info.FieldType = t;
                        info.Binary = 1;
                    }
                }

                // Date fields receive a DateTime parsed from the XML text, and every other field
                // receives the string itself.
                if (info.FieldType == DRAROVEL_FieldType.Date)
                    _shp.SetField(n, LorlaRel.RENNORIX.__Global.XMLStringToDateTime(v));
                else
                    _shp.SetField(n, v);
            }
        }

        internal void addAttribute( String _tag, String _val ) { this.addAttributeEx( _tag, _val, false ); }

        /// <summary>
        /// Queues one attribute for the current feature. The value must be non-empty unless _force
        /// is set, and an empty tag is always ignored. Values are not applied here; endFeature
        /// passes each queued pair to setShapeField for every kept shape.
        /// </summary>
        internal void addAttributeEx( String _tag, String _val, bool _force )
        {
            Internal.GmlAttributeValue newval;
            int i;
            String s;

            if( !( rtl.__Global.IsStringEmpty( _val ) == true ) || ( _force ) )
            {
                if( !( rtl.__Global.IsStringEmpty( _tag ) == true ) )
                {
                    s = _tag;
                    // Flattening prefixes the tag with every open element from just below the top
                    // of the stack down to featureLevel. Example: stack [gml:featureMember, Lake,
                    // nameList, Name] with featureLevel 1 and tag "Name" becomes
                    // "Lake_nameList_Name".
                    if( FFlattenXML )
                    {
                        if( currentLevel > featureLevel )
                        {
                            for( i = elementStack.Count - 2; i >= featureLevel; i-- )
                                s = elementStack[i] + "_" + s;
                        }

                        // Only distinct flattened names are kept; flatFieldNames is sorted, so
                        // IndexOf searches that sorted list.
                        if( flatFieldNames.IndexOf( s ) == -1 )
                            flatFieldNames.Add( s );
                    }

                    // Duplicates are not merged here. Repeated pairs reach setShapeField in order,
                    // and it joins them with the separator.
                    newval.EVx2 = s;
                    newval.xVxF = _val;
                    attributeValues.Add( newval );
                }
            }
        }

        internal String pointToString( DRAROVEL_Point _pt )
        {
            // Writes "x,y" with a dot as the decimal separator whatever the locale, for example
            // "12.5,3".
            String res = LorlaRel.RTL.__Global.DotFloatToStr(_pt.X) + "," + LorlaRel.RTL.__Global.DotFloatToStr(_pt.Y);
            return res;
        }

        internal String point3DToString( DRAROVEL_Point3D _pt )
        {
            // Same as pointToString with Z appended as a third comma-separated ordinate.
            String res = LorlaRel.RTL.__Global.DotFloatToStr(_pt.X) + "," + LorlaRel.RTL.__Global.DotFloatToStr(_pt.Y) + "," + LorlaRel.RTL.__Global.DotFloatToStr(_pt.Z);
            return res;
        }

        /// <summary>
        /// Returns only X when _abscissa is true, or only Y otherwise. It is used for the separate
        /// gml:X and gml:Y elements.
        /// </summary>
        internal String coordToString( DRAROVEL_Point _pt, bool _abscissa )
        {
            String result;
            if( _abscissa )
                result = LorlaRel.RTL.__Global.DotFloatToStr(_pt.X);
            else
                result = LorlaRel.RTL.__Global.DotFloatToStr(_pt.Y);

            return result;
        }

        /// <summary>
        /// Writes one shape as a featureMember containing PROPERTIES. Inside PROPERTIES come the
        /// field elements, when FSaveFields is set, and then the GEOMETRY element, the order in
        /// which writeSchema declares them. Shapes with no parts write nothing. Shape types outside
        /// the handled ones write only the empty wrappers.
        /// </summary>
        internal void writeShape(DRAROVEL_Shape _shp)
        {
            DRAROVEL_LayerGML me = this;


            IMXAttributes attrs = new CoSAXAttributes();

            try
            {
                  int n = _shp.GetNumParts();
                  if ( n  <= 0 )
                    return;

                  attrs.Clear();
                  String tag;
                  String s = "gml:featureMember";
                  tag = s;
                  me.writeStartElement(" ", " ", tag, attrs);

                  // The fid attribute is built into the qualified name string itself as
                  // UID.<GIS_UID>, rather than passed through attrs. The same literal text goes to
                  // writeEndElement later.
                  s = "g:PROPERTIES fid=\"UID." + LorlaRel.RTL.__Global.IntToStr(LorlaRel.RTL.__Global.VarToInt32((_shp.GetField("GIS_UID")))) + "\"";
                  me.writeStartElement(" ", " ", s, attrs);
                  tag = "g:GEOMETRY";

                if  ((_shp as  ttk.DRAROVEL_ShapePoint ) != null ) // for single part single point
                  {
                    if( this.FSaveFields )
                        this.writeFields(_shp);

                    me.writeStartElement(" ", " ", tag, attrs);
                    me.writePoint(_shp);
                    me.writeEndElement(" ", " ", tag);
                }
                  else if ((_shp as  ttk.DRAROVEL_ShapeMultiPoint ) != null ) // for multi point
                  {
                    if( this.FSaveFields )
                        this.writeFields(_shp);

                    me.writeStartElement(" ", " ", tag, attrs);
                    me.writeMultiPoint(_shp);
                    me.writeEndElement(" ", " ", tag);
                }
                  else if ((_shp as  ttk.DRAROVEL_ShapeArc ) != null )
                  {
                    // A single-part line becomes a gml:LineString, and several parts become a
                    // gml:MultiLineString with one lineStringMember per part.
                    if( n == 1 ) // check if these shapes have only one part
                    {
                        if( this.FSaveFields )
                            this.writeFields(_shp);

                        me.writeStartElement(" ", " ", tag, attrs);
                        me.writeLineString(_shp);
                        me.writeEndElement(" ", " ", tag);
                    }
                    else
                    {
                        if( this.FSaveFields )
                            this.writeFields(_shp);

                        me.writeStartElement(" ", " ", tag, attrs);
                        me.writeMultiLineString(_shp);
                        me.writeEndElement(" ", " ", tag);
                    }
                }
                  else if ( ((_shp as  ttk.DRAROVEL_ShapePolygon ) != null) || ((_shp as  ttk.DRAROVEL_ShapeMultiPatch ) != null ) )
                  {
                    if( this.FSaveFields )
                        this.writeFields(_shp);

                    me.writeStartElement(" ", " ", tag, attrs);
                    // A single ring is written as one gml:Polygon. With several rings,
                    // writeMultiPolygon groups them into polygons by containment and may still
                    // fall back to a single polygon.
                    if( _shp.GetNumParts() == 1 )
                        me.writePolygon( _shp );
                    else
                        me.writeMultiPolygon( _shp );

                      me.writeEndElement(" ", " ", tag);
                  }

                tag = "g:PROPERTIES";
                me.writeEndElement(" ", " ", tag);
                tag = "gml:featureMember";
                me.writeEndElement(" ", " ", tag);
            }
            finally {
                object tempVar_attrs_ = attrs;
                LorlaRel.RTL.__Global.FreeObject(ref tempVar_attrs_);
                attrs = (( tempVar_attrs_ as IMXAttributes ));
            } //end of finally
        }

        /// <summary>
        /// Writes each live field of the shape as a g:&lt;name&gt; element. Deleted and temporary
        /// fields are skipped, the element name is the canonical SQL form of ExportName, and the
        /// value is read by NewName. The canonical name matches the one writeSchema declares, so
        /// the file validates against the generated XSD.
        /// </summary>
        internal void writeFields(DRAROVEL_Shape _shp)
        {
            DRAROVEL_LayerGML me = this;


            IMXAttributes attrs;
            String tag;
            String uri = null;
            String lName = null;
            attrs = new CoSAXAttributes();

            try
            {
                  String value;
                  String v;
                  int posList;
                  long lv;
                  int i;
                  posList = me.Fields.Count-1;
                  for (i = 0; i <= posList; i++)
                  {
                    if (this.FieldInfo(i).Deleted)
                      continue;

                    if (this.FieldInfo(i).Temporary)
                      continue;

                    v =  LorlaRel.RENNORIX.__Global.GisCanonicalSQLName(this.FieldInfo(i).ExportName);
                    tag = "g:" + v;

                    this.saxWriter.StartElement( uri, lName, tag, attrs);
                    {
                    object fieldValue = _shp.GetFieldEx(this.FieldInfo(i).NewName);
                    // Null and empty variants produce an empty element, so every field element is
                    // always present, matching minOccurs 1 in the schema.
                    if( LorlaRel.RTL.__Global.VarIsNull(fieldValue)  || LorlaRel.RTL.__Global.VarIsEmpty(fieldValue)  )
                        value = "";
                    else
                        switch( this.FieldInfo(i).FieldType )
                        {
                            case DRAROVEL_FieldType.Date:
                                // A date exactly equal to 1899-12-31 00:00 is written as an empty
                                // value. Other dates use DateTimeToXMLString.
                                if( object.Equals(fieldValue, LorlaRel.RTL.__Global.EncodeDateTime(1899, 12, 31, 0, 0, 0, 0)) )
                                    value = "";
                                else
                                    value = LorlaRel.RENNORIX.__Global.DateTimeToXMLString(LorlaRel.RTL.__Global.VarToDateTime(fieldValue), 2, true) ;
                                break;
                            case DRAROVEL_FieldType.Float:
                                    value = LorlaRel.RTL.__Global.DotFloatToStr(LorlaRel.RTL.__Global.VarToDouble(fieldValue)) ;
                                break;
                            case DRAROVEL_FieldType.Number:
                            {
                                int varType = LorlaRel.RTL.__Global.VarType(fieldValue);
                                // For integer variant types the value is converted with the
                                // matching width: 5 as byte, 6 as UInt16, 7 as UInt32, 9 as SByte,
                                // 10 as Int16, 11 as Int32, 12 as Int64. Type 0 gives an empty
                                // value. Any other type is formatted as a float using the field's
                                // Decimal count. Example: Decimal 2 and 3.14159 give "3.14".
                                if( ( varType == 5 ) || ( varType == 6 ) || ( varType == 7 ) || ( varType == 9 ) || ( varType == 10 ) || ( varType == 11 ) || ( varType == 12 ) || ( varType == 0 ) )
                                {
                                    if( varType == 5 )
                                        value = LorlaRel.RTL.__Global.IntToStr((int)LorlaRel.RTL.__Global.VarToByte(fieldValue));
                                    else if( varType == 6 )
                                        value = LorlaRel.RTL.__Global.IntToStr((int)LorlaRel.RTL.__Global.VarToUInt16(fieldValue));
                                    else if( varType == 7 )
                                        value = LorlaRel.RTL.__Global.IntToStr((long)LorlaRel.RTL.__Global.VarToUInt32(fieldValue));
                                    else if( varType == 9 )
                                        value = LorlaRel.RTL.__Global.IntToStr((int)LorlaRel.RTL.__Global.VarToSByte(fieldValue));
                                    else if( varType == 10 )
                                        value = LorlaRel.RTL.__Global.IntToStr((int)LorlaRel.RTL.__Global.VarToInt16(fieldValue));
                                    else if( varType == 11 )
                                        value = LorlaRel.RTL.__Global.IntToStr(LorlaRel.RTL.__Global.VarToInt32(fieldValue));
                                    else if( varType == 12 )
                                    {
                                        lv = LorlaRel.RTL.__Global.VarToInt64(fieldValue);
                                        value = LorlaRel.RTL.__Global.IntToStr(lv);
                                    }
                                    else
                                        value = "";
                                }
                                else // float
                                    value = LorlaRel.RTL.__Global.Format("%.*f", new object[] { FieldInfo(i).Decimal, LorlaRel.RTL.__Global.VarToDouble(fieldValue) });

                                break;
                            }
                            case DRAROVEL_FieldType.Boolean:
                                // BoolToStr with true emits the textual form rather than a numeric
                                // one.
                                value = LorlaRel.RTL.__Global.BoolToStr(LorlaRel.RTL.__Global.VarToBoolean(fieldValue), true);
                                break;
                            default:
                                value = LorlaRel.RTL.__Global.VarToString(fieldValue);
                                break;
                        }
                    }

                    this.saxWriter.Characters( value );
                    tag = "g:" + v;
                    this.saxWriter.EndElement( uri, lName, tag );
                }
            }
            finally {
                object tempVar_attrs_ = attrs;
                LorlaRel.RTL.__Global.FreeObject(ref tempVar_attrs_);
                attrs = (( tempVar_attrs_ as IMXAttributes ));
            } //end of finally
        }

        /// <summary>
        /// Emits the first _size vertices of one part as "x,y" or "x,y,z" tuples joined by single
        /// spaces. The Z form is used only for XYZ and XYZM shapes, and M is never written.
        /// Example: two 2D vertices emit "1,2 " and then "3,4", giving "1,2 3,4" with no trailing
        /// space.
        /// </summary>
        internal void writeCoordinates(DRAROVEL_Shape _shp, int _part, int _size )
        {
            DRAROVEL_LayerGML me = this;


            int i;
            String data;

            bool gmlMode3D = false;

            switch (_shp.Dimension)
            {
                case DRAROVEL_DimensionType.XYZ :
                case DRAROVEL_DimensionType.XYZM :
                    gmlMode3D = true;
                    break;
            }

            for( i = 0; i <= _size - 1; i++ )
            {
                if( gmlMode3D )
                    data = me.point3DToString( _shp.GetPoint3D( _part, i ) );
                else
                    data = me.pointToString( _shp.GetPoint( _part, i ) );

                if( i < ( _size - 1 ) )
                    data = data + " ";

              saxWriter.Characters( data );
            }
        }

        /// <summary>
        /// Writes a gml:Polygon in outerBoundaryIs/innerBoundaryIs form. Part 0 is the outer ring
        /// and every later part is written as an inner ring, with no containment test.
        /// </summary>
        internal void writePolygon(DRAROVEL_Shape _shp)
        {
            DRAROVEL_LayerGML me = this;

            String tag = null;
            String uri = null;
            String lName = null;


            IMXAttributes attrs = new CoSAXAttributes();

            try
            {
                // setElementNames puts the element name into the third variable. Here that
                // variable is passed as the third argument of StartElement and EndElement, the
                // same slot writeStartElement uses for the qualified name.
                me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:Polygon");
                saxWriter.StartElement( uri, tag, lName, attrs );
                attrs.Clear();
                int n = _shp.GetNumParts();
                int i;
                for( i = 0; i <= n - 1; i++ )
                {
                    if( i == 0 )
                        me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:outerBoundaryIs");
                    else
                        me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:innerBoundaryIs");

                    saxWriter.StartElement( uri, tag, lName, attrs );
                    me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:LinearRing");
                    saxWriter.StartElement( uri, tag, lName, attrs );
                    me.writePartCoordinates( _shp, i );
                    me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:LinearRing");
                    saxWriter.EndElement( uri, tag, lName );
                    if( i == 0 )
                        me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:outerBoundaryIs");
                    else
                        me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:innerBoundaryIs");

                    saxWriter.EndElement( uri, tag, lName );
                }

                me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:Polygon");
                saxWriter.EndElement( uri, tag, lName );
            }
            finally {
                object tempVar_attrs_ = attrs;
                LorlaRel.RTL.__Global.FreeObject(ref tempVar_attrs_);
                attrs = (( tempVar_attrs_ as IMXAttributes ));
            } //end of finally
        }

        /// <summary>
        /// Writes several rings as a gml:MultiPolygon. countPolygons splits the ring sequence into
        /// polygons, each an outer ring followed by the rings inside it. If that yields a single
        /// polygon, writePolygon writes it instead. Parts must already be ordered outer-then-holes,
        /// because grouping only looks forward from each outer ring.
        /// </summary>
        internal void writeMultiPolygon(DRAROVEL_Shape _shp)
        {
            DRAROVEL_LayerGML me = this;

            TMultiPolygon poly;
            uint wnd, n, j, jj, test;
            String tag;
            String uri;
            String lName;
            IMXAttributes attrs;

            poly = default(TMultiPolygon);
            poly._shp = _shp;
            wnd = 0;
            jj = 0;
            tag = null;
            uri = null;
            lName = null;
            poly.rings = (uint)poly._shp.GetNumParts();
            // Example: rings [A, a1, B], where a1 lies inside A and B does not. The count is 2: A
            // with hole a1, then B alone.
            countPolygons(ref poly, ref  wnd);
            if( wnd == 1 )
            {
                me.writePolygon( poly._shp );
                return;
            }

            attrs = new CoSAXAttributes();

            try
            {
                me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:MultiPolygon");
                saxWriter.StartElement( uri, tag, lName, attrs );
                attrs.Clear();

                j = 0;

                for( n = 1; n <= wnd; n++ )
                {
                    // jj receives the number of consecutive rings after ring j that lie inside it.
                    // Example: with [A, a1, B] and j = 0 the result is 1.
                    countInnerRings(ref poly, j, ref  jj);
                    if( jj > 0 )
                    {
                        me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:polygonMember");
                        saxWriter.StartElement( uri, tag, lName, attrs );
                        me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:Polygon");
                        saxWriter.StartElement( uri, tag, lName, attrs );
                        attrs.Clear();
                        for( test = j; test <= j + jj; test++ )
                        {
                            if( test == j )
                            {
                                me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:outerBoundaryIs");
                                saxWriter.StartElement( uri, tag, lName, attrs );
                                me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:LinearRing");
                                saxWriter.StartElement( uri, tag, lName, attrs );
                                me.writePartCoordinates( poly._shp, (int)test );
                                me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:LinearRing");
                                saxWriter.EndElement( uri, tag, lName );
                                me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:outerBoundaryIs");
                                saxWriter.EndElement( uri, tag, lName );
                            }
                            else if( isRingInside( ref poly, (int)j, (int)test) )
                            {
                                me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:innerBoundaryIs");
                                saxWriter.StartElement( uri, tag, lName, attrs );
                                me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:LinearRing");
                                saxWriter.StartElement( uri, tag, lName, attrs );
                                me.writePartCoordinates( poly._shp, (int)test );
                                me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:LinearRing");
                                saxWriter.EndElement( uri, tag, lName );
                                me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:innerBoundaryIs");
                                saxWriter.EndElement( uri, tag, lName );
                            }
                        }

                        me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:Polygon");
                        saxWriter.EndElement( uri, tag, lName );
                        me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:polygonMember");
                        saxWriter.EndElement( uri, tag, lName );
                    }
                    else
                    {
                        me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:polygonMember");
                        saxWriter.StartElement( uri, tag, lName, attrs );
                        me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:Polygon");
                        saxWriter.StartElement( uri, tag, lName, attrs );
                        attrs.Clear();
                        me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:outerBoundaryIs");
                        saxWriter.StartElement( uri, tag, lName, attrs );
                        me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:LinearRing");
                        saxWriter.StartElement( uri, tag, lName, attrs );
                        me.writePartCoordinates( poly._shp, (int)j );
                        me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:LinearRing");
                        saxWriter.EndElement( uri, tag, lName );
                        me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:outerBoundaryIs");
                        saxWriter.EndElement( uri, tag, lName );
                        me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:Polygon");
                        saxWriter.EndElement( uri, tag, lName );
                        me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:polygonMember");
                        saxWriter.EndElement( uri, tag, lName );
                    }

                    // Jumps past the outer ring and its holes to the next polygon's outer ring. In
                    // the [A, a1, B] example j goes from 0 to 2, and B is then written with no
                    // holes.
                    j = ( j + jj ) + 1;
                }

                me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:MultiPolygon");
                saxWriter.EndElement( uri, tag, lName );
            }
            finally {
                object tempVar_attrs_ = attrs;
                LorlaRel.RTL.__Global.FreeObject(ref tempVar_attrs_);
                attrs = (( tempVar_attrs_ as IMXAttributes ));
            } //end of finally
        }

        internal void writePoint(DRAROVEL_Shape _shp)
        {
            DRAROVEL_LayerGML me = this;

            // Only part 0 is written, so a point shape is expected to hold exactly one part.
            me.writePointPart( _shp, 0 );
        }

        internal void writePointPart(DRAROVEL_Shape _shp, int _part)
        {
            DRAROVEL_LayerGML me = this;


            IMXAttributes attrs = new CoSAXAttributes();

            try
            {
                me.writeStartElement(" ", " ", "gml:Point", attrs);
                me.writePartCoordinates(  _shp, _part);
                me.writeEndElement(" ", " ", "gml:Point");
            }
            finally {
                object tempVar_attrs_ = attrs;
                LorlaRel.RTL.__Global.FreeObject(ref tempVar_attrs_);
                attrs = (( tempVar_attrs_ as IMXAttributes ));
            } //end of finally
        }

        /// <summary>
        /// Writes one pointMember per part. startMultiPoint and startPart build multipoints read
        /// from GML with one point per part, matching this layout.
        /// </summary>
        internal void writeMultiPoint(DRAROVEL_Shape _shp)
        {
            DRAROVEL_LayerGML me = this;


            IMXAttributes attrs = new CoSAXAttributes();

            try
            {
                me.writeStartElement(" ", " ", "gml:MultiPoint", attrs);
                int n = _shp.GetNumParts();
                int i;
                for( i = 0; i <= n - 1; i++ )
                {
                    // This member element has no gml: prefix, and null is passed as its
                    // attributes.
                    me.writeStartElement(" ", " ", "pointMember", null);
                    me.writePointPart( _shp, i);
                    me.writeEndElement(" ", " ", "pointMember");
                }

                me.writeEndElement(" ", " ", "gml:MultiPoint");
            }
            finally {
                object tempVar_attrs_ = attrs;
                LorlaRel.RTL.__Global.FreeObject(ref tempVar_attrs_);
                attrs = (( tempVar_attrs_ as IMXAttributes ));
            } //end of finally
        }

        internal void writeLineString(DRAROVEL_Shape _shp)
        {
            DRAROVEL_LayerGML me = this;

            // Only part 0 is written; writeShape calls this only for single-part lines.
            me.writeLineStringPart( _shp, 0 );
        }

        /// <summary>
        /// Writes a gml:LineString wrapping the coordinates of one part. uri, tag and lName are not
        /// changed between start and end, so the closing tag matches the opening one.
        /// </summary>
        internal void writeLineStringPart(DRAROVEL_Shape _shp, int _part)
        {
            DRAROVEL_LayerGML me = this;


            String tag = null;
            String uri = null;
            String lName = null;


            IMXAttributes attrs = new CoSAXAttributes();

            try
            {
                me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:LineString");
                saxWriter.StartElement( uri, tag, lName, attrs );
                me.writePartCoordinates( _shp, _part);
                saxWriter.EndElement( uri, tag, lName );
            }
            finally {
                object tempVar_attrs_ = attrs;
                LorlaRel.RTL.__Global.FreeObject(ref tempVar_attrs_);
                attrs = (( tempVar_attrs_ as IMXAttributes ));
            } //end of finally
        }

        /// <summary>
        /// Writes each part as a lineStringMember holding its own gml:LineString. The part order of
        /// the shape is preserved.
        /// </summary>
        internal void writeMultiLineString(DRAROVEL_Shape _shp)
        {
            DRAROVEL_LayerGML me = this;

            String tag = null;
            String uri = null;
            String lName = null;


            IMXAttributes attrs = new CoSAXAttributes();

            try
            {
                me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:MultiLineString");
                saxWriter.StartElement( uri, tag, lName, attrs );
                int n = _shp.GetNumParts();
                int i;
                for( i = 0; i <= n - 1; i++ )
                {
                    me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:lineStringMember");
                    attrs.Clear();
                    saxWriter.StartElement( uri, tag, lName, attrs );
                    me.writeLineStringPart( _shp, i );
                    saxWriter.EndElement( uri, tag, lName );
                }

                me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:MultiLineString");
                saxWriter.EndElement( uri, tag, lName );
            }
            finally {
                object tempVar_attrs_ = attrs;
                LorlaRel.RTL.__Global.FreeObject(ref tempVar_attrs_);
                attrs = (( tempVar_attrs_ as IMXAttributes ));
            } //end of finally
        }

        /// <summary>
        /// Writes the layer extent as gml:boundedBy/gml:Box, using the same long or short
        /// coordinate form as the geometry. srsName is added only when the coordinate system has an
        /// EPSG code above 0. Example: extent (0,0)-(10,5) in long form becomes "0,0 10,5".
        /// </summary>
        internal void writeBoundedBy(DRAROVEL_Extent _extent)
        {
            DRAROVEL_LayerGML me = this;


            String tag = null;
            String uri = null;
            String value;
            String lName = null;


            IMXAttributes attrs = new CoSAXAttributes();

            try
            {
                me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:boundedBy");
                saxWriter.StartElement( uri, tag, lName, attrs );
                me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:Box");
                attrs.Clear();
                if( me.CS.EPSG > 0 )
                    attrs.AddAttribute(uri, "srsName", "srsName", "CDATA", LorlaRel.RTL.__Global.Format("EPSG:%d", new object[] { me.CS.EPSG }));

                saxWriter.StartElement( uri, tag, lName, attrs );
                // The srsName attribute belongs only to gml:Box, so attrs is cleared before the
                // inner elements are written.
                attrs.Clear();
                if( FUseLongCoord )
                {
                    if( FUseOldStyleCoord )
                        me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:coordinates");
                    else
                        me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:posList");

                    saxWriter.StartElement( uri, tag, lName, attrs );
                    value = me.pointToString(LorlaRel.RENNORIX.__Global.GisPoint(_extent.XMin, _extent.YMin)) + " " + me.pointToString(LorlaRel.RENNORIX.__Global.GisPoint(_extent.XMax, _extent.YMax));
                    saxWriter.Characters( value );
                    saxWriter.EndElement( uri, tag, lName );
                }
                else
                {
                    me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:coord");
                    saxWriter.StartElement( uri, tag, lName, attrs );
                    me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:X");
                    saxWriter.StartElement( uri, tag, lName, attrs );
                    value = me.coordToString(LorlaRel.RENNORIX.__Global.GisPoint(_extent.XMin, _extent.YMin), true);
                    saxWriter.Characters( value );
                    saxWriter.EndElement( uri, tag, lName );
                    me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:Y");
                    saxWriter.StartElement( uri, tag, lName, attrs );
                    value = me.coordToString(LorlaRel.RENNORIX.__Global.GisPoint(_extent.XMin, _extent.YMin), false);
                    saxWriter.Characters( value );
                    saxWriter.EndElement( uri, tag, lName );
                    me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:coord");
                    saxWriter.EndElement( uri, tag, lName );
                    me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:coord");
                    saxWriter.StartElement( uri, tag, lName, attrs );
                    me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:X");
                    saxWriter.StartElement( uri, tag, lName, attrs );
                    value = me.coordToString(LorlaRel.RENNORIX.__Global.GisPoint(_extent.XMax, _extent.YMax), true);
                    saxWriter.Characters( value );
                    saxWriter.EndElement( uri, tag, lName );
                    me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:Y");
                    saxWriter.StartElement( uri, tag, lName, attrs );
                    value = me.coordToString(LorlaRel.RENNORIX.__Global.GisPoint(_extent.XMax, _extent.YMax), false);
                    saxWriter.Characters( value );
                    saxWriter.EndElement( uri, tag, lName );
                    me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:coord");
                    saxWriter.EndElement( uri, tag, lName );
                }

                me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:Box");
                saxWriter.EndElement( uri, tag, lName );
                me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:boundedBy");
                saxWriter.EndElement( uri, tag, lName );
            }
            finally {
                object tempVar_attrs_ = attrs;
                LorlaRel.RTL.__Global.FreeObject(ref tempVar_attrs_);
                attrs = (( tempVar_attrs_ as IMXAttributes ));
            } //end of finally
        }

        /// <summary>
        /// Writes one part's vertices in the configured form. The long form uses one coordinates or
        /// posList element filled by writeCoordinates. The short form uses a gml:coord element per
        /// vertex, with only X and Y, so Z is dropped in that form.
        /// </summary>
        internal void writePartCoordinates(DRAROVEL_Shape _shp, int _part)
        {
            DRAROVEL_LayerGML me = this;

            String tag = null;
            String uri = null;
            String lName = null;
            String value;


            IMXAttributes attrs = new CoSAXAttributes();

            try
            {
                int n;
                if( FUseLongCoord )
                {
                    if( FUseOldStyleCoord )
                        me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:coordinates");
                    else
                        me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:posList");

                    saxWriter.StartElement( uri, tag, lName, attrs );
                    n = _shp.GetPartSize(_part);
                    me.writeCoordinates(_shp, _part, n);
                    saxWriter.EndElement( uri, tag, lName );
                }
                else
                {
                    n = _shp.GetPartSize( _part );
                    int i;
                    for( i = 0; i <= n - 1; i++ )
                    {
                        me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:coord");
                        saxWriter.StartElement( uri, tag, lName, attrs );
                        me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:X");
                        saxWriter.StartElement( uri, tag, lName, attrs );
                        value = me.coordToString(_shp.GetPoint(  _part, i), true);
                        saxWriter.Characters( value );
                        saxWriter.EndElement( uri, tag, lName );
                        me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:Y");
                        saxWriter.StartElement( uri, tag, lName, attrs );
                        value = me.coordToString(_shp.GetPoint( _part, i), false);
                        saxWriter.Characters( value );
                        saxWriter.EndElement( uri,  tag, lName );
                        me.setElementNames(ref  uri, ref  tag, ref  lName, "gml:coord");
                        saxWriter.EndElement( uri, tag, lName );
                    }
                }
            }
            finally {
                object tempVar_attrs_ = attrs;
                LorlaRel.RTL.__Global.FreeObject(ref tempVar_attrs_);
                attrs = (( tempVar_attrs_ as IMXAttributes ));
            } //end of finally
        }

        /// <summary>
        /// Sets the URI and tag variables to a single space and puts the element name in
        /// _localName. Callers pass that variable as the third SAX argument, which
        /// writeStartElement also uses for the qualified name.
        /// </summary>
        internal void setElementNames(ref String _uri, ref String _tag, ref String _localName, String _element)
        {
            _uri = " ";
            _tag = " ";
            _localName = _element;
        }

        /// <summary>
        /// Passes the names straight to saxWriter, with _qName in the third argument position.
        /// </summary>
        internal void writeStartElement(String _uri, String _localName, String _qName, IMXAttributes _attrs)
        {
            String str;
            String lName = _localName;
            String uri = _uri;

            str = _qName;
            saxWriter.StartElement( uri, lName, str, _attrs);
        }

        internal void writeEndElement(String _uri, String _localName, String _qName)
        {
            String str;
            String uri = _uri;
            String lName = _localName;

            str = _qName;
            saxWriter.EndElement( uri, lName, str);
        }

        /// <summary>
        /// Replaces the extension of the data path with .xsd; for example "roads.gml" becomes
        /// "roads.xsd". Both reading and writing use this to locate the companion schema.
        /// </summary>
        internal String getSchemaPath(String _path)
        {
            String sName = LorlaRel.RENNORIX.__Global.GetPathNoExt(_path) + ".xsd";
            return sName;
        }

        /// <summary>
        /// Writes the companion XSD. It declares a feature collection element, a feature element
        /// PROPERTIES, and one nillable element per saved field followed by GEOMETRY. The field
        /// loop applies the same deleted, temporary and canonical-name rules as writeFields, so the
        /// schema describes exactly what writeShape emits.
        /// </summary>
        internal void writeSchema(String _path)
        {
            DRAROVEL_LayerGML me = this;

            System.IO.Stream s;
            System.IO.StreamWriter writer;

            String schemaContent;
            String value,
                   fname;

            value = "";
            try
            {
                // Create mode truncates any existing file at the path. If the file cannot be
                // opened, the error becomes an EGIS_Exception carrying the path and the last OS
                // error.
                s = new System.IO.FileStream(_path, System.IO.FileMode.Create, System.IO.FileAccess.Write);
            }
            catch (System.Exception)
            {
                throw new ttk.EGIS_Exception(ttk.__Global._rsrc(ttk.__Global.GIS_RS_ERR_FILEWRITE), _path, LorlaRel.RTL.__Global.GetLastError());
            }
            writer = new System.IO.StreamWriter(s, System.Text.Encoding.UTF8);

            try
            {
                if( this.FSaveFields )
                {
                    int i;
                    int posList = me.Fields.Count-1;
                    for (i = 0; i <= posList; i++)
                    {
                        if (this.FieldInfo(i).Deleted)
                          continue;

                        if (this.FieldInfo(i).Temporary)
                          continue;

                        fname =  ttk.__Global.GisCanonicalSQLName(this.FieldInfo(i).ExportName);
                        // Each field becomes one xsd:element whose type comes from xsdTypeName.
                        // The concatenated text fills the %s slot of the sequence, just before
                        // GEOMETRY.
                        value = value + LorlaRel.RTL.__Global.Format("<xsd:element name=\"%s\" type=\"xsd:%s\" nillable=\"true\" minOccurs=\"1\" maxOccurs=\"1\"/>", new object[] { fname, xsdTypeName(this.FieldInfo(i).FieldType) });
                    }
                }

                schemaContent = LorlaRel.RTL.__Global.Format("<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
                                                            "<xsd:schema targetNamespace=\"http://www.lorlarel.com/GML\" xmlns:g=\"http://www.lorlarel.com/GML\" xmlns:gml=\"http://www.opengis.net/gml\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" elementFormDefault=\"qualified\" version=\"1.0\">" +
                                                            "<xsd:import namespace=\"http://www.opengis.net/gml\" schemaLocation=\"feature.xsd\"/>" +
                                                            "<xsd:element name=\"LORLAREL\" type=\"g:LORLARELType\" substitutionGroup=\"gml:_FeatureCollection\"/>" +
                                                            "<xsd:element name=\"PROPERTIES\" type=\"g:PROPERTIESType\" substitutionGroup=\"gml:_Feature\"/>" +
                                                            "<xsd:complexType name=\"LORLARELType\">" +
                                                            "<xsd:complexContent>" +
                                                            "<xsd:extension base=\"gml:AbstractFeatureCollectionType\"/>" +
                                                            "</xsd:complexContent>" +
                                                            "</xsd:complexType>" +
                                                            "<xsd:complexType name=\"PROPERTIESType\">" +
                                                            "<xsd:complexContent>" +
                                                            "<xsd:extension base=\"gml:AbstractFeatureType\">" +
                                                            "<xsd:sequence>%s" +
                                                            "<xsd:element name=\"GEOMETRY\" type=\"gml:GeometryPropertyType\" nillable=\"true\" minOccurs=\"1\" maxOccurs=\"1\" />" +
                                                            "</xsd:sequence>" +
                                                            "</xsd:extension>" +
                                                            "</xsd:complexContent>" +
                                                            "</xsd:complexType>" +
                                                            "</xsd:schema>", new object[] { value });
                writer.Write(schemaContent);
            }
            finally {
                object tempVar_writer_ = writer;
                LorlaRel.RTL.__Global.FreeObject(ref tempVar_writer_);
                writer = (( tempVar_writer_ as System.IO.StreamWriter ));
                tempVar_writer_ = s;
                LorlaRel.RTL.__Global.FreeObject(ref tempVar_writer_);
                s = (( tempVar_writer_ as System.IO.Stream ));
            } //end of finally
        }

        /// <summary>
        /// Loads field and feature-type definitions from an XSD, if one can be found. Only the
        /// first two calls after each setUp do anything. The default schema is the .xsd beside the
        /// data file. Every failure is swallowed, so a missing or broken schema just leaves the
        /// layer without schema fields.
        /// </summary>
        internal void readSchemaFile( String _path )
        {
            DRAROVEL_LayerGML me = this;

            ++schemaLoadCount;

            if ( schemaLoadCount   > 2 )
                return;

            try
            {
                LorlaRel.XML.DRAROVEL_XMLDocument schemaDoc;
                String xsdPath = me.getSchemaPath(_path);
                // When a schemaLocation value is known, its space-separated tokens are resolved
                // relative to the data file's folder. Of the tokens naming an existing .xsd file,
                // the last one becomes the schema path. setUp resets hasSchemaLocation just before
                // its own call, so that first call uses only the sibling .xsd.
                if( hasSchemaLocation == true )
                {
                    String tpath;
                    DRAROVEL_Tokenizer toknz = new DRAROVEL_Tokenizer();
                    try
                    {
                        toknz.Execute(schemaLocation, new char[] { ' ' });
                        for( int i = 0; i < toknz.Result.Count; i++ )
                        {
                            tpath = ttk.__Global.GetPathAbsolute(LorlaRel.RTL.__Global.ExtractFileDir( me.Path), toknz.Result[i]);
                            if( LorlaRel.RENNORIX.__Global.GetFileExt(tpath) == ".xsd" && LorlaRel.RENNORIX.__Global.SafeFileExists(tpath) )
                                xsdPath = tpath;
                        }
                    }
                    finally {
                        object tempVar_toknz_ = toknz;
                        LorlaRel.RTL.__Global.FreeObject(ref tempVar_toknz_);
                        toknz = (( tempVar_toknz_ as DRAROVEL_Tokenizer ));
                    } //end of finally
                }

                if( LorlaRel.RENNORIX.__Global.SafeFileExists(xsdPath) == false )
                    return;

                schemaDoc = new LorlaRel.XML.DRAROVEL_XMLDocument();
                
                try
                {
                    schemaDoc.LoadFromFile(xsdPath);
                    LorlaRel.XML.IXMLNode xsdRoot = schemaDoc.DocumentElement;
                    if( xsdRoot == null )
                        return;

                    // Accepts a document whose root is the schema itself, or one that wraps an
                    // xsd:schema child.
                    if (xsdRoot.LocalName != "schema")
                        xsdRoot = xsdRoot.ChildNodes.FindNode("xsd:schema");

                    if( xsdRoot == null )
                        return;

                    me.parseSchema(xsdRoot);
                }
                finally {
                    object tempVar_schemaDoc_ = schemaDoc;
                    LorlaRel.RTL.__Global.FreeObject(ref tempVar_schemaDoc_);
                    schemaDoc = (( tempVar_schemaDoc_ as LorlaRel.XML.DRAROVEL_XMLDocument ));
                } //end of finally
            }
            catch(System.Exception )
            {
            }
        }

        /// <summary>
        /// Fills featureTypes and schemaFields from the schema root. Unless flattening is on, it
        /// then declares each schema field that the layer lacks. Widths match those that
        /// setShapeField assigns when it re-types a field. Because schemaFields is then non-empty,
        /// setShapeField will not create fields the schema did not list.
        /// </summary>
        internal void parseSchema(LorlaRel.XML.IXMLNode _schemadef)
        {
            DRAROVEL_LayerGML me = this;

            TSchemaContext context;
            int i;
            String name;

            context = default(TSchemaContext);
            context._schemadef = _schemadef;
            context.layer = this;
            // Feature types are parsed before complex types so isFeatureMember can recognise
            // feature elements during reading. Both functions share the context, which carries
            // this layer.
            parseFeatureTypes(ref context);
            parseComplexTypes(ref context);
            if( !FlattenXML )
            {
                for( i = 0; i <= (schemaFields as LorlaRel.RTL.TList<T_gmlFieldDef>).Count - 1; i++ )
                {
                    name = (schemaFields as LorlaRel.RTL.TList<T_gmlFieldDef>)[i]._name;
                    // Fields that already exist, for example after a second schema load, are left
                    // unchanged.
                    if( this.FindField(name) > -1 )
                        continue;

                    switch( (schemaFields as LorlaRel.RTL.TList<T_gmlFieldDef>)[i]._type )
                    {
                        case DRAROVEL_FieldType.String:
                            this.AddFieldInternal(name, DRAROVEL_FieldType.String, 1, 0);
                            break;
                        case DRAROVEL_FieldType.Number:
                            this.AddFieldInternal(name, DRAROVEL_FieldType.Number, 10, 0);
                            break;
                        case DRAROVEL_FieldType.Float:
                            this.AddFieldInternal(name, DRAROVEL_FieldType.Float, 10, 7);
                            break;
                        case DRAROVEL_FieldType.Boolean:
                            this.AddFieldInternal(name, DRAROVEL_FieldType.Boolean, 1, 0);
                            break;
                        case DRAROVEL_FieldType.Date:
                            this.AddFieldInternal(name, DRAROVEL_FieldType.Date, 8, 0);
                            break;
                        default:
                            this.AddFieldInternal(name, DRAROVEL_FieldType.String, 1, 0);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Replaces a three-point gml:Arc with a polyline. GisArcFrom3Points3D finds the centre and
        /// radius; if it fails, nothing is added. The start, middle and end angles give the signed
        /// sweep len. Intermediate points are spaced π/64 apart, 32 per quarter turn, all at the Z
        /// of the first point. The exact first and third points are added at the ends.
        /// </summary>
        internal void addArc(DRAROVEL_Point3DList _pnts)
        {
            double a1, a2, a3, len, alpha, step;
            int i, steps;
            double radius = 0.0;
            double startAngle = 0.0;
            double stopAngle = 0.0;
            DRAROVEL_Point3D pc, pt1, pt2, pt3;
            double st, ct;
            pc = new DRAROVEL_Point3D();
            ct = 0.0;
            st = 0.0;
            pt1 = _pnts[0];
            pt2 = _pnts[1];
            pt3 = _pnts[2];
            if( DRAROVEL_GeometryFactory.GisArcFrom3Points3D(pt1, pt2, pt3, ref pc, ref radius, ref startAngle, ref stopAngle) )
            {
                a1 = LorlaRel.RTL.__Global.ArcTan2(pt1.Y - pc.Y, pt1.X - pc.X);
                a2 = LorlaRel.RTL.__Global.ArcTan2(pt2.Y - pc.Y, pt2.X - pc.X);
                a3 = LorlaRel.RTL.__Global.ArcTan2(pt3.Y - pc.Y, pt3.X - pc.X);
                // Start and end points within 1e-8 of each other mean a full circle, so the sweep
                // is 2π.
                if((LorlaRel.RTL.__Global.Abs(pt1.X - pt3.X)<0.00000001) && (LorlaRel.RTL.__Global.Abs(pt1.Y - pt3.Y)<0.00000001))
                    len = 2 * Math.PI;
                else if((a1 > a2) && (a2> a3))
                    len = a3 - a1;
                else if((a1 < a2) && (a2 < a3))
                    len = a3 - a1;
                else if((a1 < a2 && a1 > a3) || (a2 < a3 && a1 > a3))
                    len = a3 - a1 + 2 * Math.PI;
                else if((a1 > a2 && a1 < a3) || (a2 > a3 && a1 < a3))
                    len = a3 - a1 - 2 * Math.PI;
                else
                    len = 0.0;

                // The count of intermediate vertices excludes the exact end point. Example: a
                // sweep of π gives floor(π·32/(π/2)) − 1 = 63 points between the endpoints, 65
                // vertices in all.
                steps = (int)LorlaRel.RTL.__Global.FloorS( LorlaRel.RTL.__Global.Abs(len * 32/(Math.PI/2) ))- 1 ;

                // Max(4, 32) is 32, so each step is (π/2)/32 = π/64. The sign follows the sweep
                // direction.
                step = (Math.PI/2)/ LorlaRel.RTL.__Global.Max( 4, 32 );
                if( len < 0 )
                    step = step*-1;

                alpha = a1;
                currentShape.AddPoint3D(pt1);
                for( i = 0; i <= steps - 1; i++ )
                {
                    alpha = alpha + step;
                    // Keeps alpha inside the −π..π range used by ArcTan2 while stepping forward.
                    // This affects only the bookkeeping, not the computed sine and cosine.
                    if(  (step > 0.0 ) && (alpha > Math.PI) )
                        alpha = alpha - 2 * Math.PI;

                    if(  (step < 0.0 ) && (alpha < -Math.PI) )
                        alpha = alpha - 2 * Math.PI;

                    LorlaRel.RTL.__Global.SinCos(alpha, ref st, ref ct);
                    currentShape.AddPoint3D(LorlaRel.RENNORIX.__Global.GisPoint3D(pc.X + radius * ct, pc.Y + radius * st, pt1.Z));
                }

                currentShape.AddPoint3D(pt3);
            }
        }

        /// <summary>
        /// Turns a CircleByCenterPoint into a closed ring. The centre is the first vertex already
        /// read into currentShape, and the radius is parsed from _data. The shape is reset and
        /// stroked as a full 0 to 2π arc with equal radii. A radius that is not positive leaves the
        /// shape as it was.
        /// </summary>
        internal void addCircle( String _data )
        {
            if( currentShape != null )
            {
                double r = LorlaRel.RTL.__Global.DotStrToFloat(_data);
                DRAROVEL_Point3D pc = currentShape.GetPoint3D(0, 0);
                if( r > 0 )
                {
                    currentShape.Reset();
                    currentShape.AddPart();
                    currentShape.StrokeArc(pc, r, r, 0, 2 * Math.PI, 0, 40);
                }
            }
        }

        /// <summary>
        /// Decides whether _element starts a feature, testing in order and stopping at the first
        /// hit. A parent gml:featureMember counts, as does an element or parent named in
        /// featureTypes. So does an element ending in "Member" that is not a geometry or appearance
        /// member and not inside a multi-line string, or one ending in "feature". The innermost
        /// open element ending in "Members" or equal to "Dataset" also counts, and finally the
        /// element "Dane".
        /// </summary>
        internal bool isFeatureMember(string _element, String _parent)
        {
            DRAROVEL_LayerGML me = this;
            string p;
            bool result = default;
            result = _parent == "gml:featureMember";
            if (result == false)
            {
                result = featureTypes.IndexOf(_element) < 0 ? featureTypes.IndexOf(_parent) >= 0: true;
                if (result == false)
                {
                    p = LorlaRel.RTL.__Global.Copy(_element, (_element!=null?_element.Length:0) - 6, 6);
                    // Example: "cityObjectMember" ends in "Member" and is not excluded, so it is a
                    // feature. "surfaceMember" is excluded and falls through to the later tests.
                    result = LorlaRel.RTL.__Global.CompareText(p, "Member") == 0 &&
                                _element != "geometryMember" &&
                                _element != "polygonMember" &&
                                _element != "gml:lineStringMember" &&
                                !inMultiLineString &&
                                _element != "curveMember" &&
                                _element != "surfaceMember" &&
                                _element != "pointMember" &&
                                 _element != "appearanceMember"  &&
                                _element != "surfaceDataMember";

                    if( result == false )
                    {
                        result = LorlaRel.RTL.__Global.CompareText(LorlaRel.RTL.__Global.Copy(_element, (_element!=null?_element.Length:0) - 7, 7), "feature") == 0;
                    }

                    if (result == false)
                    {
                        p = me.topElement();
                        // Here the innermost open element is tested rather than the parent
                        // argument. Its last seven characters are compared with "Members".
                        result = LorlaRel.RTL.__Global.CompareText(LorlaRel.RTL.__Global.Copy(p, (p!=null?p.Length:0) - 7, 7), "Members") == 0;
                        if (result == false)
                            result = p == "Dataset";
                    }

                    if (result == false)
                        result = _element == "Dane";
                }
            }

            return result;
        }

        /// <summary>
        /// Recognises the GML geometry elements that can hold a whole geometry. The answer is false
        /// until the GML namespace is known. Unprefixed names get "gml:" added before the
        /// comparison, so "Polygon" in a default-namespace document matches like "gml:Polygon".
        /// gml:Arc, gml:Solid and gml:TriangulatedSurface are not in this list.
        /// </summary>
        internal bool isGeometryElement( String v )
        {
            String uriv;

            bool result;
            if( gmlNamespaceKnown )
            {
                if( gmlPrefixed )
                    uriv = v;
                else
                    uriv = "gml:" + v;

                result = uriv == "gml:Point" || uriv == "gml:MultiPoint" || uriv == "gml:LineString" || uriv == "gml:MultiLineString" || uriv == "gml:Polygon" || uriv == "gml:MultiPolygon" ||
                            uriv == "gml:MultiCurve" || uriv == "gml:Curve" || uriv == "gml:MultiSurface" || uriv == "gml:Surface" || uriv == "gml:CompositeSurface" || uriv == "gml:CompositeCurve" ||
                            uriv == "gml:LinearRing";
            }
            else
                result = false;

            return result;
        }

        /// <summary>
        /// Recognises gml:MultiGeometry with the same prefix handling as isGeometryElement, and
        /// returns false while the namespace is unknown.
        /// </summary>
        internal bool isMultiGeometry( String v )
        {
            bool result;
            if( gmlNamespaceKnown )
            {
                if( gmlPrefixed )
                    result = v == "gml:MultiGeometry";
                else
                    result = "gml:" + v == "gml:MultiGeometry";
            }
            else
                result = false;

            return result;
        }

        /// <summary>
        /// Moves the geometry state forward for one opening element. Container elements (Multi*,
        /// standalone Polygon, Surface, Curve, LineString, LinearRing) create a shape through a
        /// start* method, and members nested in them call startPart. Arc and circle elements only
        /// set flags that change how addPoints and addCircle treat later text. Example: for
        /// MultiPolygon &gt; Polygon &gt; outerBoundaryIs, one shape is created, the Polygon opens
        /// part 0, and the boundary reuses that empty part.
        /// </summary>
        internal void startGeometry( String _localname )
        {
            DRAROVEL_LayerGML me = this;

            if( _localname == "gml:MultiPoint" )
            {
                inMultiPoint = true;
                me.startMultiPoint();
            }
            else if( _localname == "gml:Point" )
            {
                // A point nested in a MultiPoint becomes a new part of the existing multipoint
                // shape rather than a separate shape.
                if( !inMultiPoint )
                {
                    inPoint = true;
                    me.startPoint();
                }
                else
                    me.startPart();
            }
            else if( _localname == "gml:MultiLineString" )
            {
                inMultiLineString = true;
                me.startArc();
            }
            else if( _localname == "gml:LineString" )
            {
                // A LineString becomes its own shape only outside every multi, composite and
                // surface container. Inside MultiLineString or MultiCurve it adds a part. Inside a
                // CompositeCurve or surface it adds nothing, so its vertices continue the current
                // part.
                if( !inMultiLineString && (inMultiCurve == false) && (inCompositeCurve == false) && (inSurface == false) && (inMultiSurface == false) )
                {
                    inLineString = true;
                    me.startArc();
                }
                else if( !inCompositeCurve && !inSurface && !inMultiSurface )
                    me.startPart();
            }
            else if( _localname == "gml:Arc" )
            {
                // inArc and inCircle only change how later coordinates are handled: addPoints
                // strokes every three points through addArc, and addCircle uses the first point as
                // the circle centre.
                inArc = true;
            }
            else if( _localname == "gml:CircleByCenterPoint" )
            {
                inCircle = true;
            }
            else if( _localname == "gml:MultiSurface" )
            {
                inMultiSurface = true;
                me.startPolygon();
            }
            else if( _localname == "gml:Surface" )
            {
                if( !inMultiSurface )
                {
                    inSurface = true;
                    me.startPolygon();
                }
                else
                    me.startPart();
            }
            else if( _localname == "gml:Solid" )
            {
                inSolid = true;
            }
            else if( ( _localname == "gml:TriangulatedSurface" ) && inSolid )
            {
                // The flag is set before startPolygon so that the triangulated surface is created
                // as a MultiPatch. Each gml:Triangle inside then becomes one part.
                inTriangulatedSurface = true;
                me.startPolygon();
            }
            else if( _localname == "gml:TriangulatedSurface" )
            {
                inTriangulatedSurface = true;
                me.startPolygon();
            }
            else if( ( _localname == "gml:CompositeSurface" ) && !inMultiSurface )
            {
                inSurface = true;
                me.startPolygon();
            }
            else if( _localname == "gml:Curve" )
            {
                // A Curve stands alone outside surfaces, multi-curves and composite curves, and
                // inside a polygon only when polygonCurve is set. It then creates an arc shape and
                // opens its first part. Elsewhere it only adds a part, except inside a surface or
                // composite curve.
                if( !( inSurface ) && !( inMultiSurface ) && ( !( inPolygon ) || ( polygonCurve ) ) && !( inMultiCurve ) && ( inCompositeCurve == false ) )
                {
                    inLineString = true;
                    me.startArc();
                    me.startPart();
                }
                else if( !( inSurface ) && !( inCompositeCurve ) )
                    me.startPart();
            }
            else if( _localname == "gml:MultiPolygon" )
            {
                inMultiPolygon = true;
                me.startPolygon();
            }
            else if( _localname == "gml:MultiCurve" )
            {
                inMultiCurve = true;
                me.startArc();
            }
            else if( _localname == "gml:CompositeCurve" )
            {
                // A CompositeCurve outside any polygon or surface creates one arc shape, and its
                // member segments then share the current part. Inside a polygon or surface it only
                // sets the flag, so the ring being read continues.
                if( !( inPolygon ) && !( inMultiPolygon ) && !( inSurface ) && ( inMultiSurface == false ) )
                {
                    inCompositeCurve = true;
                    me.startArc();
                }
                else
                    inCompositeCurve = true;
            }
            else if( _localname == "gml:Polygon" )
            {
                // Inside MultiPolygon, MultiSurface or Surface, each Polygon becomes another part
                // of the shape that the container created.
                if( !( inMultiPolygon ) && !( inMultiSurface ) && ( inSurface == false ) )
                {
                    inPolygon = true;
                    me.startPolygon();
                }
                else
                    me.startPart();
            }
            else if( _localname == "gml:Triangle" )
            {
                if( inTriangulatedSurface )
                    me.startPart();
            }
            else if( _localname == "gml:LinearRing" && !( inPolygon ) && !( inMultiPolygon ) && !( inSurface ) && !( inMultiSurface ) && ( inTriangulatedSurface == false ) )
            {
                inLinearRing = true;
                me.startPolygon();
            }
            else if( _localname == "gml:innerBoundaryIs" || _localname == "gml:interior" || _localname == "gml:outerBoundaryIs" || _localname == "gml:exterior" && !( inSurface || inMultiSurface || inSolid || inMultiPolygon ) )
            {
                me.startPart();
            }
            else if( _localname == "gml:coordinates" || _localname == "gml:pos" || _localname == "gml:posList" || _localname == "gml:coord" )
            {
                // hasCoordinates is set only when some geometry context is open. Coordinates
                // outside any geometry do not mark the feature as having geometry.
                if( inPolygon || inLineString || inPoint || inMultiPoint || inMultiLineString || inArc || inCircle || inLinearRing ||
                    inMultiPolygon || inSurface || inMultiSurface || inMultiCurve || inCompositeCurve || inTriangulatedSurface )
                    hasCoordinates = true;

                isCoordElement = _localname == "gml:coord";
                isPosElement = _localname == "gml:pos";
            }
        }

        // Executed after all geometry has been read.
        internal void endFeature()
        {
            // Commits the finished feature. The feature-type filter decides whether its shapes are
            // kept at all. Next, gml:coord points are flushed and the shape-type filter is
            // applied. Kept shapes are unlocked and receive every queued attribute, while rejected
            // ones are reverted. In collect mode the gathered shape types are recorded instead.
            // Per-feature state is then reset; the geometry flags and queued attributes are
            // cleared only when no nested feature is open.
            DRAROVEL_LayerGML me = this;

            // A nested feature ends inside its parent, so the geometry flags are kept until the
            // outer feature ends.
            if (inNestedFeature==false)
            {
                inGeometry = false;
                inLineString = false;
                inArc = false;
                inCircle = false;
                inMultiLineString = false;
                inPolygon = false;
                polygonCurve = false;
                inLinearRing = false;
                inMultiPolygon = false;
                inPoint = false;
                inMultiPoint = false;
                inBoundary = false;
                inMultiSurface = false;
                inMultiCurve = false;
                inCompositeCurve = false;
                inSurface = false;
                inTriangulatedSurface = false;
            }

            int i, j;
            bool err = false;
            // Example: a layer named "data.gml;Building" has requestedFeatureType "Building", so
            // features of any other type are reverted as a whole.
            if( filterFeatureType == true )
                err = currentFeatureType != requestedFeatureType;

            DRAROVEL_Shape s;
            int posList;
            int iCnt;

            if( !(err) && !collectLayersOnly )
            {
                // adding is in place here instead of in EndLine
                // because sometimes line isn't complete then
                if( currentShape != null && isCoordElement )
                {
                    // gml:coord vertices are added here, at the end of the feature, because the
                    // element that would otherwise complete the line may not have finished it.
                    if( currentShape.IsEmpty && currentShape.GetNumParts() == 0 && currentShape.GetNumPoints() == 0 )
                        currentShape.AddPart();
                    iCnt = coordPoints.Count - 1;
                    for( i = 0; i <= iCnt; i++ )
                        currentShape.AddPoint3D(coordPoints[i]);
                    isCoordElement = false;
                    coordPoints.Clear();
                }

                int iCnt1;
                if( isCityGML )
                {
                    // In CityGML the first shape represents the feature. It alone is checked
                    // against the shape-type filter, and the other geometries are handled by the
                    // split setting.
                    if( currentShapes.Count >= 1 )
                    {
                        currentShape = currentShapes[0];
                        err = false;
                        if( requestedShapeType != DRAROVEL_ShapeType.Unknown )
                            err = requestedShapeType != currentShape.ShapeType;

                        if( !( err ) )
                        {
                            currentShape.Unlock();
                            // The first shape added to an empty layer sets the layer extent
                            // directly.
                            if( me.Items.Count == 1 )
                                me.Extent = currentShape.Extent;

                            if( currentShape.IsEmpty)
                                currentShape.Reset();

                            iCnt = attributeValues.Count - 1;
                            for( i = 0; i <= iCnt; i++ )
                            {
                                this.setShapeField(currentShape, attributeValues[i].EVx2,attributeValues[i].xVxF); 
                            }
                        }
                        else
                            Revert(currentShape.Uid);

                        iCnt = currentShapes.Count - 1;
                        for( j = 1; j <= iCnt; j++ )
                        {
                            s = currentShapes[j];
                            // In split mode each extra geometry stays as its own item, unlocked
                            // and given the same attributes. Otherwise its geometry is appended to
                            // the first shape and the separate item is reverted.
                            if( splitCityGMLFeatures )
                            {
                                s.Unlock();

                                iCnt1 = attributeValues.Count - 1;
                                for( i = 0; i <= iCnt1; i++ )
                                { 
                                    this.setShapeField(s, attributeValues[i].EVx2,attributeValues[i].xVxF);
                                }
                            }
                            else
                            {
                                currentShape.AppendGeometry(s);
                                Revert(s.Uid);
                            }
                        }
                    }
                }
                else
                {
                    // For ordinary GML each shape created for the feature is filtered, unlocked
                    // and attributed on its own, so a feature with several geometries yields
                    // several items carrying the same attributes.
                    iCnt = currentShapes.Count - 1;
                    for( j = 0; j <= iCnt; j++ )
                    {
                        currentShape = currentShapes[j];
                        err = false;
                        if( requestedShapeType != DRAROVEL_ShapeType.Unknown )
                            err = requestedShapeType != currentShape.ShapeType;

                        if( !( err ) )
                        {
                            currentShape.Unlock();
                            if( me.Items.Count == 1 )
                                me.Extent = currentShape.Extent;

                            iCnt1 = attributeValues.Count - 1;
                            for( i = 0; i <= iCnt1; i++ ) {
                              this.setShapeField(currentShape, attributeValues[i].EVx2,attributeValues[i].xVxF);
                              }
                        }
                        else
                            Revert(currentShape.Uid);
                    }
                }
            }
            else if( !collectLayersOnly )
            {
                // A feature rejected by the type filter reverts every shape it created, leaving
                // the layer as it was before the feature began.
                int iCnt2 = currentShapes.Count - 1;
                for( j = 0; j <= iCnt2; j++ )
                {
                    currentShape = currentShapes[j];
                    Revert(currentShape.Uid);
                }
            }
            else
            {
                // Collect mode records one entry per geometry under the feature type.
                // GetAvailableLayers turns these entries into layer descriptions.
                posList = collectedShapeTypes.Count - 1;
                for( j = 0; j <= posList; j++ )
                    (layerCollector as T_MultiValueDictionary).Add( currentFeatureType, collectedShapeTypes[j] );
            }

            if( inNestedFeature == false )
            {
                attributeValues.Clear();
                flatFieldNames.Clear();
            }

            // The shape list, feature type and dimension lock are reset even for nested features,
            // so the next feature builds its shapes from scratch.
            currentShapes.Clear();
            currentShape = null;
            currentFeatureType = "";
            collectedShapeTypes.Clear();
            dimensionFixed = false;
        }

        // Check if element is of simple features type?
        internal bool isSimpleAttribute( String _val )
        {
            // True only for the four generic attribute element names given here.
            bool result = _val == "stringAttribute" || _val == "intAttribute" || _val == "doubleAttribute" || _val == "measureAttribute";

            return result;
        }

        //check if feature type is CityGML demand
        internal bool isCityGMLFeature(String _val, ref int _lod)
        {
            // Maps a CityGML object or geometry-property name to a level code from 1 to 6, and
            // returns false with -1 for unknown names. The codes group names as follows:
            // footprints and general objects give 1, LOD1 solids and terrain intersections 2,
            // buildings and their main surfaces 3, openings and city objects 4, interior and
            // closure surfaces 5, interior furniture and installations 6. Callers store the code
            // minus one.
            bool result;
            if (_val== "lod0FootPrint" || _val == "lod0RoofEdge" ||
                _val == "GenericCityObject" || _val == "WaterBody" ||
                _val == "ReliefFeature" || _val == "Address" ||
                _val == "BreaklineRelief" || _val == "Road" )
            {
                result = true;
                _lod = 1;
            }
            else if (_val == "lod1Solid" || _val == "lod1TerrainIntersection" ||
                     _val == "lod2TerrainIntersection")
            {
                result = true;
                _lod = 2;
            }
            else if (_val == "RoofSurface" || _val == "WallSurface" ||
                     _val == "GroundSurface" || _val == "FloorSurface" ||
                     _val == "BuildingInstallation" || _val == "Building")
            {
                result = true;
                _lod = 3;
            }
            else if (_val == "Window" || _val == "Door")
            {
                result = true;
                _lod = 4;
            }
            else if (_val == "CityFurniture" || _val == "Railway" ||
                    _val == "Bridge" || _val == "Tunnel" || _val == "LandUse" ||
                    _val == "SolitaryVegetationObject")
            {
                result = true;
                _lod = 4;
            }
            else if (_val == "InteriorWallSurface" || _val == "CeilingSurface" ||
                    _val == "ClosureSurface" || _val == "OuterCeilingSurface" ||
                    _val == "OuterFloorSurface")
            {
                result = true;
                _lod = 5;
            }
            else if (_val == "BuildingFurniture" || _val == "IntBuildingInstallation")
            {
                result = true;
                _lod = 6;
            }
            else
            {
                result = false;
                _lod = -1;
            }

            return result;
        }

        /// <summary>
        /// Opens the layer by reading all of its data. It resets the parse state, applies
        /// configuration, and derives the type filters from the layer name. It then loads the
        /// schema and the data file, a server path or a stream, under Lock. Afterwards it clears
        /// each field's Binary flag, records the file age and description, and marks the layer
        /// unmodified.
        /// </summary>
        protected internal override void setUp()
        {
            DRAROVEL_LayerGML me = this;

            base.setUp();

            // initializing variables
            inPolygon = false;
            polygonCurve = false;
            inMultiPolygon = false;
            hasCoordinates = false;
            inPoint = false;
            inMultiPoint = false;
            inGeometry = false;
            inLineString = false;
            inArc = false;
            inMultiSurface = false;
            inMultiCurve = false;
            inCompositeCurve = false;
            isCoordElement = false;
            inBoundary = false;
            inLinearRing = false;
            currentValue = "";
            headerRead = false;
            hasSchemaLocation = false;
            srsRead = false;
            schemaLoadCount = 0;
            addedCount = 0;
            // Captured before reading so AddFromStream can report how many items this read added.
            initialItemsCount = me.Items.Count;
            LorlaRel.XML.DRAROVEL_SAXContentHandler reader;
            String str;

            // The AxisOrder setting comes from metadata or, when that is empty, from the config;
            // only "NE" reverses. The AxisOrderReversed metadata and then the config key are
            // applied next, each taking the earlier result as its default.
            str = ttk.__Global.GisMetadataAsString("DRAROVEL_LayerGML.AxisOrder", "");
            if ( rtl.__Global.IsStringEmpty(str))
                str = ReadConfigParam("AxisOrder");

            if ( !rtl.__Global.IsStringEmpty(str))
                FAxisOrderReversed = str == "NE";

            FAxisOrderReversed = ttk.__Global.GisMetadataAsBoolean("DRAROVEL_LayerGML.AxisOrderReversed", FAxisOrderReversed);
            FAxisOrderReversed = ttk.__Global.StrToBoolean(ReadConfigParam("AxisOrderReversed"), FAxisOrderReversed);

            detectFieldTypes = ttk.__Global.GisMetadataAsBoolean("DRAROVEL_LayerGML.DetectFieldTypesFromValues", detectFieldTypes);

            // FlattenXML follows the same order: metadata first, config second. It changes only
            // when one of them gives a non-empty value, so a value set through the property
            // survives otherwise.
            str = ttk.__Global.GisMetadataAsString("DRAROVEL_LayerGML.FlattenXML", "");
            if ( rtl.__Global.IsStringEmpty(str))
                str = ReadConfigParam("FlattenXML");

            if ( !rtl.__Global.IsStringEmpty(str))
                FFlattenXML = ttk.__Global.StrToBoolean( str , false );

            forcedCoordDimension = ttk.__Global.GisMetadataAsInteger("DRAROVEL_LayerGML.ForceCoordinateDimension", -1);
            fieldValuesSeparator = ttk.__Global.GisMetadataAsString("DRAROVEL_LayerGML.FieldValuesSeparator", fieldValuesSeparator);
            splitCityGMLFeatures = ttk.__Global.GisMetadataAsBoolean("DRAROVEL_LayerGML.CityGMLSplitFeatures", splitCityGMLFeatures);

            // New shapes default to XYZ, matching the XYZ shapes created by the start* methods.
            me.DefaultDimension = DRAROVEL_DimensionType.XYZ;

            String sd;
            DRAROVEL_Tokenizer tk = new DRAROVEL_Tokenizer();
            try
            {
              // The layer name may carry filters after ';'. The second token names the feature
              // type to keep, and an optional third token names a geometry kind. Example:
              // "city.gml;Building;POLYGON" keeps Building features and only their Polygon shapes.
              tk.ExecuteEx(me.Name, ';');
              if (tk.Result.Count <= 1)
              {
                filterFeatureType = false;
                requestedFeatureType = "";
                requestedShapeType = DRAROVEL_ShapeType.Unknown;
              }
              else
              {
                filterFeatureType = true;
                requestedFeatureType = tk.Result[1];
                if (tk.Result.Count > 2)
                {
                  // Geometry keywords are mapped to the layer's shape types. Line and curve
                  // keywords map to Arc, polygon and surface keywords to Polygon, and
                  // GEOMETRYCOLLECTION to Complex. GEOMETRY and unrecognised words give Unknown,
                  // which disables shape filtering. With only two tokens, requestedShapeType is
                  // not reassigned here.
                  sd = rtl.__Global.UpperCase(tk.Result[2]);
                  if (sd == "POINT")
                      requestedShapeType = DRAROVEL_ShapeType.Point;
                  else if (sd == "MULTIPOINT")
                      requestedShapeType = DRAROVEL_ShapeType.MultiPoint;
                  else if (sd == "LINESTRING")
                      requestedShapeType = DRAROVEL_ShapeType.Arc;
                  else if (sd == "MULTILINESTRING")
                      requestedShapeType = DRAROVEL_ShapeType.Arc;
                  else if (sd ==  "POLYGON")
                      requestedShapeType = DRAROVEL_ShapeType.Polygon;
                  else if (sd == "MULTIPOLYGON")
                      requestedShapeType = DRAROVEL_ShapeType.Polygon;
                  else if (sd == "GEOMETRYCOLLECTION")
                      requestedShapeType = DRAROVEL_ShapeType.Complex;
                  else if (sd == "GEOMETRY")
                      requestedShapeType = DRAROVEL_ShapeType.Unknown;
                  else if (sd == "CIRCULARSTRING")
                      requestedShapeType = DRAROVEL_ShapeType.Arc;
                  else if (sd == "COMPOUNDCURVE")
                      requestedShapeType = DRAROVEL_ShapeType.Arc;
                  else if (sd == "MULTICURVE")
                      requestedShapeType = DRAROVEL_ShapeType.Arc;
                  else if (sd == "CURVEPOLYGON")
                      requestedShapeType = DRAROVEL_ShapeType.Polygon;
                  else if (sd == "MULTISURFACE")
                      requestedShapeType = DRAROVEL_ShapeType.Polygon;
                  else
                      this.requestedShapeType = DRAROVEL_ShapeType.Unknown;
                }
              }

            } finally {
              object tempVar_tk_ = tk;
              rtl.__Global.FreeObject(ref tempVar_tk_);
              tk = (( tempVar_tk_ as DRAROVEL_Tokenizer ));
            } //end of finally

            me.RaiseBusyPrepare(this, rtl.__Global.Format(ttk.__Global._rsrc(ttk.__Global.GIS_RS_BUSY_READ), new object[] { me.Name }));
            // The layer stays locked while the reader adds shapes. The finally block unlocks it
            // even when reading fails.
            Lock();
            reader = new LorlaRel.RENNORIX.Internal.GmlSaxReader( this );

            try
            {
                try
                {
                    if( !rtl.__Global.IsStringEmpty(me.Path) )
                    {
                        // The schema is read only for a local file. A server path is loaded
                        // without a schema, unless ParseSchemaStream has already supplied one.
                        if ( ttk.__Global.SafeFileExists(me.Path) )
                        {
                            me.readSchemaFile(me.Path);
                            reader.LoadFromFile(me.Path);
                        }
                        else if ( ttk.__Global.IsServerPath(me.Path) )
                                reader.LoadFromFile(me.Path);
                    }
                    else if( me.Stream != null )
                        reader.LoadFromStream(me.Stream);
                }
                catch( ttk.EGIS_Exception  )
                {
                    // Errors already in layer form pass through unchanged; any other exception is
                    // wrapped as a bad-format error that keeps its message and the path.
                    throw;
                }
                catch( System.Exception e )
                {
                    throw new ttk.EGIS_Exception(ttk.__Global._rsrc(ttk.__Global.GIS_RS_ERR_FILEBADFORMAT) + "; " + e.Message, me.Path, 0);
                }
                
                if( me.Items.Count > 0 )
                    me.DefaultShapeType = me.Items[0].ShapeType;

                int i;
                int posList = me.Fields.Count-1;
                // setShapeField used Binary as a "string value seen" marker during reading.
                // Resetting it keeps that marker from carrying over into later use of the fields.
                for (i = 0; i <= posList; i++)
                    this.FieldInfo(i).Binary = 0;

                if( ttk.__Global.SafeFileExists(me.Path) )
                    FAge = ttk.__Global.GisFileAge(me.Path);

                FFileInfo = GML_FILE_DESCRIPTION;
            }
            finally {
                Unlock();
                object tempVar_reader_ = reader;
                rtl.__Global.FreeObject(ref tempVar_reader_);
                reader = (( tempVar_reader_ as LorlaRel.XML.DRAROVEL_SAXContentHandler ));
                me.RaiseBusyRelease(this);
                // Loading is not an edit, so the modified flag is cleared. Queued attributes are
                // dropped even when reading failed partway.
                FIsModified = false;
                attributeValues.Clear();
            }
        }

        /// <inheritdoc/>
        protected internal override void doDestroy()
        {
            Object tmp;
            tmp = currentShapes;
            LorlaRel.RTL.__Global.FreeObject(ref tmp);
            currentShapes = (( tmp as LorlaRel.RTL.TList<DRAROVEL_Shape> ));
            tmp = attributeValues;
            LorlaRel.RTL.__Global.FreeObject(ref tmp);
            attributeValues = (( tmp as LorlaRel.RTL.TList<LorlaRel.RENNORIX.Internal.GmlAttributeValue> ));
            tmp = coordPoints;
            LorlaRel.RTL.__Global.FreeObject(ref tmp);
            coordPoints = (( tmp as DRAROVEL_Point3DList ));
            tmp = schemaFields;
            LorlaRel.RTL.__Global.FreeObject(ref tmp);
            schemaFields = ( tmp ) ;
            tmp = featureTypes;
            LorlaRel.RTL.__Global.FreeObject(ref tmp);
            featureTypes = (( tmp as LorlaRel.RTL.TStrings ));
            tmp = flatFieldNames;
            LorlaRel.RTL.__Global.FreeObject(ref tmp);
            flatFieldNames = (( tmp as LorlaRel.RTL.TStringList ));
            tmp = elementStack;
            LorlaRel.RTL.__Global.FreeObject(ref tmp);
            elementStack = (( tmp as LorlaRel.RTL.TStringList ));
            tmp = collectedShapeTypes;
            LorlaRel.RTL.__Global.FreeObject(ref tmp);
            collectedShapeTypes = (( tmp as LorlaRel.RTL.TList<DRAROVEL_ShapeType> ));
            base.doDestroy();
        }

        /// <summary>
        /// Creates an instance of GML layer.
        /// </summary>
        public DRAROVEL_LayerGML() : base()
        {
            // Adds these subtype bits to whatever the base constructor set.
            FSubType |= 1 | 2 | 4;

            currentShape = null;
            attributeValues = new LorlaRel.RTL.TList<LorlaRel.RENNORIX.Internal.GmlAttributeValue>();
            // Writing defaults to long-form gml:coordinates with fields saved. Reading defaults to
            // no axis swap and to type detection from values.
            FUseLongCoord = true;
            FUseOldStyleCoord = true;
            FSaveFields = true;
            FAxisOrderReversed = false;
            detectFieldTypes = true;

            elementCounter = 0;
            // Reading starts by assuming 2D coordinates, with no forced dimension.
            coordDimension = 2;
            forcedCoordDimension = -1;
            dimensionFixed = false;
            currentShapes = new LorlaRel.RTL.TList<DRAROVEL_Shape>();
            currentLevel = 0;
            featureLevel = 0;
            geometryLevel = 0;
            memberLevel = 0;
            isCityGML = false;
            cityGMLVersion = "";
            splitCityGMLFeatures = false;
            filterFeatureType = false;
            requestedFeatureType = "";
            cityGMLLevel = 0;
            requestedShapeType = DRAROVEL_ShapeType.Unknown;
            collectLayersOnly = false;
            collectedShapeTypes = new LorlaRel.RTL.TList<DRAROVEL_ShapeType>();
            schemaFields = (	object ) new LorlaRel.RTL.TList<T_gmlFieldDef>();
            elementStack = new LorlaRel.RTL.TStringList();
            flatFieldNames = new LorlaRel.RTL.TStringList();
            // Keeping the list sorted makes IndexOf in addAttributeEx a search over a sorted list.
            flatFieldNames.Sorted = true;
            coordPoints = new DRAROVEL_Point3DList();
            featureTypes = new LorlaRel.RTL.TStringList();
            fieldValuesSeparator = new String('|',1);
        }

        /// <inheritdoc/>
        public override void Build(string _path, DRAROVEL_Extent _extent, DRAROVEL_ShapeType _type, DRAROVEL_DimensionType _dim) 
        {
            DRAROVEL_LayerGML me = this;


            base.Build(_path, _extent, _type, _dim);
            if (LorlaRel.RENNORIX.__Global.SafeFileExists(_path) )
                throw new ttk.EGIS_Exception(ttk.__Global._rsrc(ttk.__Global.GIS_RS_ERR_FILEEXIST), _path, 0);

            me.ImportLayer( this, LorlaRel.RENNORIX.__Global.GisWholeWorld(), DRAROVEL_ShapeType.Unknown, "", false );
        }

        /// <inheritdoc/>
        public override void ImportLayerEx(DRAROVEL_LayerVector _layer, DRAROVEL_Extent _extent, DRAROVEL_ShapeType _type, string _scope, DRAROVEL_Shape _shape, string _de9im, bool _truncated) 
        {
            DRAROVEL_LayerGML me = this;

            DRAROVEL_Shape updated;
            bool sameFile;
            DRAROVEL_Extent pe;
            int i1 = 0;
            Int64 l1;
            bool v1 = false;
            bool completed = false;
            String oldScope = default;
            DRAROVEL_FileStream s;
            IMXAttributes attrs;
            String tag;
            String p;

            if( _layer == null )
                return;

            // Write access to the target is checked before any work, so an unwritable target fails
            // without creating files.
            if( !LorlaRel.RENNORIX.__Global.CheckFileWriteAccessEx(me.Path, true, true, true) )
                throw new LorlaRel.RENNORIX.EGIS_Exception(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_LAYERSAVERROR), me.Path, 0);

            // The last uid is the upper bound reported with each progress callback.
            l1 = _layer.GetLastUid();
            p = me.getSchemaPath(me.Path);

            me.RaiseBusyPrepare(_layer, rtl.__Global.Format(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_SAVE), new object[] { me.Name }));

            try
            {
                ImportStructure(_layer);
                // Field structure is copied from the source and export names are prepared, so
                // writeFields and writeSchema both use the same final names.
                PrepareExportFieldNames(32);
                ExportStructureToFLD();

                // When source and target are the same file, the source scope is cleared for the
                // loop, so every shape is written, and restored in the finally block.
                sameFile = rtl.__Global.CompareText(LorlaRel.RENNORIX.__Global.GetPathAbsolute("", me.Path), LorlaRel.RENNORIX.__Global.GetPathAbsolute("", _layer.Path)) == 0;

                try
                {
                    s = new DRAROVEL_FileStream(LorlaRel.RENNORIX.__Global.GetTemporaryName(me.Path), 65280u);

                } catch (System.Exception )
                {
                    throw new ttk.EGIS_Exception(ttk.__Global._rsrc(ttk.__Global.GIS_RS_ERR_FILEWRITE), LorlaRel.RENNORIX.__Global.GetTemporaryName(me.Path), LorlaRel.RTL.__Global.GetLastError());
                }
                saxWriter = new LorlaRel.XML.DRAROVEL_SAXWriter( s );
                saxWriter.SaveCompact = true;
                saxWriter.StartDocument();
                saxWriter._XMLDecl( "1.0", "UTF-8", "");

                attrs = new CoSAXAttributes();

                try
                {
                    attrs.AddAttribute(" ", " ", "xmlns:gml", " ", "http://www.opengis.net/gml");
                    attrs.AddAttribute(" ", " ", "xmlns:g", " ", "http://www.lorlarel.com/GML");
                    attrs.AddAttribute(" ", " ", "xmlns:xsi", " ", "http://www.w3.org/2001/XMLSchema-instance");
                    // schemaLocation points the gml namespace at feature.xsd and this layer's
                    // namespace at the companion .xsd. The companion is referenced by file name
                    // only, so the two files must stay in the same folder.
                    attrs.AddAttribute(" ", " ", "xsi:schemaLocation", " ", "http://www.opengis.net/gml feature.xsd http://www.lorlarel.com/GML " + LorlaRel.RENNORIX.__Global.GetFileName(me.getSchemaPath(me.Path)));
                    me.writeStartElement(" ", " ", "g:LORLAREL", attrs);
                    // Only the first attribute is removed before attrs is freed in the finally
                    // block.
                    attrs.RemoveAttribute(0);
                } finally {
                    object tempVar_attrs_ = attrs;
                    LorlaRel.RTL.__Global.FreeObject(ref tempVar_attrs_);
                    attrs = (( tempVar_attrs_ as IMXAttributes ));
                } //end of finally

                tag ="" ;
                attrs = new CoSAXAttributes();

                try
                {
                   attrs.Clear();
                   me.writeStartElement(" ", " ", "gml:description", attrs);
                   tag = _layer.FileInfo;
                   if( !LorlaRel.RTL.__Global.IsStringEmpty(tag) )
                       saxWriter.Characters( tag );
                   me.writeEndElement(" ", " ", "gml:description");
                   me.writeStartElement(" ", " ", "gml:name", attrs);
                   tag = _layer.Name;
                   saxWriter.Characters( tag );
                   me.writeEndElement(" ", " ", "gml:name");
                } finally {
                    object tempVar_attrs_ = attrs;
                    LorlaRel.RTL.__Global.FreeObject(ref tempVar_attrs_);
                    attrs = (( tempVar_attrs_ as IMXAttributes ));
                } //end of finally

                // The boundedBy box is the common part of the source extent and the requested
                // extent. The same box limits the shape loop.
                pe = LorlaRel.RENNORIX.__Global.GisCommonExtent(_layer.Extent, _extent);

                me.writeBoundedBy( pe );

                try
                {
                    oldScope = _layer.Scope;

                    if( sameFile )
                        _layer.Scope = "";

                    var ev = _layer.Loop( pe, _scope, _shape, _de9im );
                    if (ev != null) 
                    {
                        var enm = ev.GetEnumerator();
                        if (enm!= null)
                        {
                            try {
                               while (enm.MoveNext())
                               {
                                   DRAROVEL_Shape shp = (DRAROVEL_Shape)enm.Current;
                                   // PrepareExportShape may return the same object or a new one.
                                   // Only a new object is freed in the finally block, so source
                                   // shapes are never freed here.
                                   updated = shp.PrepareExportShape( me.CS, _extent, _truncated, true );

                                   try
                                   {
                                     // Shapes are skipped when deleted, or when they do not match
                                     // the requested type; Unknown accepts every type.
                                     if(( updated != null ) && !( updated.IsDeleted ) && ( ( _type == updated.ShapeType ) || ( _type == DRAROVEL_ShapeType.Unknown )  ))
                                     {
                                         updated.Lock(DRAROVEL_Lock.Projection);
                                         me.writeShape( updated );
                                         updated.Unlock();
                                     }
                                   }
                                   finally {
                                       if ((object)shp != (object)updated)
                                       {
                                           object tempVar_updated_ = updated;
                                           LorlaRel.RTL.__Global.FreeObject(ref tempVar_updated_);
                                           updated = (( tempVar_updated_ as DRAROVEL_Shape ));
                                       }
                                   } //end of finally

                                   // Progress is reported on the 2nd, 102nd, 202nd and later
                                   // shapes, every hundredth one from the second. A true result
                                   // from RaiseBusyShake means cancel: the loop stops and v1 makes
                                   // the finally block discard the output.
                                   if( i1 % 100 == 1 )
                                   {
                                       v1 = me.RaiseBusyShake(_layer, shp.Uid, l1);
                                       if (v1)
                                           break;
                                    }
                                  i1++;
                               }

                            } finally {
                                enm.Dispose();
                            }
                        }
                    }

                    // The schema is written to its own temporary name. completed is set only after
                    // it is written, so any exception before this point leaves completed false.
                    me.writeSchema(LorlaRel.RENNORIX.__Global.GetTemporaryName(p));
                    completed = true;
                } finally {
                    _layer.Scope = oldScope;
                    // The root element and the document are closed, and the writer and stream
                    // freed, before any rename, so the temporary file is complete and closed when
                    // it is moved.
                    me.writeEndElement(" ", " ", "g:LORLAREL");
                    saxWriter.EndDocument();
                    object tempVar_s_ = saxWriter;
                    LorlaRel.RTL.__Global.FreeObject(ref tempVar_s_);
                    saxWriter = (( tempVar_s_ as LorlaRel.XML.DRAROVEL_SAXWriter ));
                    tempVar_s_ = s;
                    LorlaRel.RTL.__Global.FreeObject(ref tempVar_s_);
                    s = (( tempVar_s_ as DRAROVEL_FileStream ));

                    if( v1 || !completed )
                    {
                        LorlaRel.RTL.__Global.DeleteFile(LorlaRel.RENNORIX.__Global.GetTemporaryName(me.Path));
                        LorlaRel.RTL.__Global.DeleteFile(LorlaRel.RENNORIX.__Global.GetTemporaryName(p));
                    }
                    else
                    {
                        // Any old backup is deleted and the current file becomes the backup. If
                        // the temporary file cannot take the real name, the backup is renamed back
                        // and the error rethrown, leaving the original file in place.
                        LorlaRel.RTL.__Global.DeleteFile(LorlaRel.RENNORIX.__Global.GetBackupName(me.Path));
                        LorlaRel.RTL.__Global.RenameFile(me.Path, LorlaRel.RENNORIX.__Global.GetBackupName(me.Path));

                        try
                        {
                            if (!LorlaRel.RTL.__Global.RenameFile(LorlaRel.RENNORIX.__Global.GetTemporaryName(me.Path), me.Path))
                                throw new LorlaRel.RENNORIX.EGIS_Exception(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_FILEWRITE), me.Path, LorlaRel.RTL.__Global.GetLastError());
                        } catch (System.Exception )
                        {
                            LorlaRel.RTL.__Global.RenameFile(LorlaRel.RENNORIX.__Global.GetBackupName(me.Path), me.Path);
                            throw;
                        }

                        // The schema is swapped the same way as the data file, with its own backup
                        // and the same restore on failure.
                        LorlaRel.RTL.__Global.DeleteFile(LorlaRel.RENNORIX.__Global.GetBackupName(p));
                        LorlaRel.RTL.__Global.RenameFile(p, LorlaRel.RENNORIX.__Global.GetBackupName(p));

                        try 
                        {
                            if (!LorlaRel.RTL.__Global.RenameFile(LorlaRel.RENNORIX.__Global.GetTemporaryName(p), p))
                                throw new LorlaRel.RENNORIX.EGIS_Exception( LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_FILEWRITE), me.Path, LorlaRel.RTL.__Global.GetLastError());
                        } catch (System.Exception )
                        {
                            LorlaRel.RTL.__Global.RenameFile(LorlaRel.RENNORIX.__Global.GetBackupName(p), p);
                            throw;
                        }
                    }

                    // reopen back
                    if (!me.IsOpened)
                    {
                        me.Items.Clear();
                        me.Fields.Clear();
                        (schemaFields as LorlaRel.RTL.TList<T_gmlFieldDef>).Clear();
                        Open();
                    }
                }

            } finally {
                me.RaiseBusyRelease(_layer);
            }
        }

        /// <inheritdoc/>
        public override void SaveData() 
        {
            DRAROVEL_LayerGML me = this;


            SaveFieldRules();

            if( MustSave() )
                me.ImportLayer( this, LorlaRel.RENNORIX.__Global.GisWholeWorld(), DRAROVEL_ShapeType.Unknown, "", false );

            base.SaveData();
        }

        /// <inheritdoc/>
        public override bool PreRecognize(string _path, ref string _new_path) 
        {
            DRAROVEL_BufferedFileStream fs;
            byte[] buf = null;
            int i;
            bool result;

            if( LorlaRel.RENNORIX.__Global.SafeFileExists(_path) )
            {
                result = false;
                fs = new DRAROVEL_BufferedFileStream(_path, DRAROVEL_StreamMode.Read);
                try
                {
                    Int32 tempLength_ = 2048;
                    System.Array.Resize<byte>(ref buf, tempLength_);
                    fs.Read(buf, 2048);
                    for( i = 0; i < 2044; i++ )
                    {
                        if( ( ( ( buf[i] == 'g' && buf[i + 1] == 'm' && buf[i + 2] == 'l' && buf[i + 3] == ':' ) || ( buf[i] == ':' && buf[i + 1] == 'g' && buf[i + 2] == 'm' && buf[i + 3] == 'l' ) ) || ( ( buf[i] == 'g' && buf[i + 2] == 'm' && buf[i + 4] == 'l' ) && buf[i + 6] == ':' ) ) )
                        {
                            result = true;
                            break;
                        }
                    }
                } finally {
                    object tempVar_fs_ = fs;
                    LorlaRel.RTL.__Global.FreeObject(ref tempVar_fs_);
                    fs = (( tempVar_fs_ as DRAROVEL_BufferedFileStream ));
                } //end of finally
            }
            else
                result = true;

            result = ( base.PreRecognize(_path, ref _new_path) ) ? result : false;
            return result;
        }

        /// <inheritdoc/>
        public override LorlaRel.RTL.TList<DRAROVEL_LayerInfo> GetAvailableLayers() 
        {
            LorlaRel.RTL.TList<DRAROVEL_LayerInfo> lst= new LorlaRel.RTL.TList<DRAROVEL_LayerInfo>();
            try
            {
              collectLayersOnly = true;
              layerCollector = new T_MultiValueDictionary();
              {
                try
                {
                    Open();
                    string[] keys;
                    string item;
                    int i = 0;
                    keys = (layerCollector as T_MultiValueDictionary).GetKeys();
                    if (keys != null)
                    {
                        for (; i < keys.Length; i++)
                        {
                            item = keys[i];
                            var ev = (layerCollector as T_MultiValueDictionary).GetValues(item);
                            if (ev != null)
                            {
                                var enm = ev.GetEnumerator();
                                try
                                {
                                    while (enm.MoveNext())
                                    {
                                        T_FeatureType l = enm.Current;
                                        lst.Add(new DRAROVEL_LayerInfo(item,
                                                DRAROVEL_RegisteredLayerType.Vector,
                                                l.SType,
                                                l.Count));
                                    }
                                }
                                finally
                                {
                                    enm.Dispose();
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // Collect mode is switched off and the collector freed even when Open throws,
                    // so a later normal open creates shapes again.
                    collectLayersOnly = false;
                    object tempVar_collector = layerCollector;
                    LorlaRel.RTL.__Global.FreeObject(ref tempVar_collector);
                    layerCollector = (( tempVar_collector ) );
                }
            }
            }
            catch (EGIS_Exception ee)
            {
                DRAROVEL_Logger.AsError(ttk.__Global.GetClassName(this),ee.Message);
            }
            return lst;
        }

         /// <summary>
        /// Continue reading GML stream (like HTTP stream) since
        /// current position to the end of stream.
        /// </summary>
        /// <returns>
        /// Number of new shapes read.
        /// </returns>
        public int AddFromStream()
        {
            DRAROVEL_LayerGML me = this;
            setUp();
            int result = LorlaRel.RTL.__Global.Max(addedCount, me.Items.Count - initialItemsCount);
            return result;
        }

        /// <summary>
        /// Parses xml schema definition based on provided stream.
        /// </summary>
        /// <param name="_stream">
        /// Stream with the xml schema<br />
        /// </param>
        public void ParseSchemaStream(System.IO.Stream _stream)
        {
            DRAROVEL_LayerGML me = this;
            if (_stream == null)
                return;
            
            try 
            {
                LorlaRel.XML.DRAROVEL_XMLDocument schemaDoc = new LorlaRel.XML.DRAROVEL_XMLDocument();
                try
                {
                    schemaDoc.LoadFromStream(_stream, LorlaRel.XML.TXMLEncodingType.xetUnknown);
                    LorlaRel.XML.IXMLNode xsdRoot = schemaDoc.DocumentElement;
                    if( xsdRoot == null )
                        return;

                    if (xsdRoot.LocalName != "schema")
                        xsdRoot = xsdRoot.ChildNodes.FindNode("xsd:schema");

                    if( xsdRoot == null )
                        return;

                    me.parseSchema(xsdRoot);
                }
                finally
                {
                    object tempVar_schemaDoc_ = schemaDoc;
                    LorlaRel.RTL.__Global.FreeObject(ref tempVar_schemaDoc_);
                    schemaDoc = (tempVar_schemaDoc_ as LorlaRel.XML.DRAROVEL_XMLDocument );
                } //end of finally
            }
            catch(System.Exception )
            {
            }

        }

        /// <summary>
        /// <para>True if GML is based on long format for coordinates.</para>
        /// <para>Value cannot be changed once file has been open.</para>
        /// </summary>
        public bool UseLongCoord
        {
            get
            {
                // Affects only writing: writePartCoordinates and writeBoundedBy check it.
                return FUseLongCoord;
            }
            set
            {
                FUseLongCoord = value;
            }
        }

        /// <summary>
        /// <para>True if GML is based on old format for coordinates.</para>
        /// <para>Value cannot be changed once file has been open.</para>
        /// </summary>
        public bool UseOldStyleCoord
        {
            get
            {
                return FUseOldStyleCoord;
            }
            set
            {
                FUseOldStyleCoord = value;
            }
        }

        /// <summary>
        /// <para>True if values of fields should be saved as a tags.</para>
        /// <para>Value cannot be changed once file has been open.</para>
        /// </summary>
        public bool SaveFields
        {
            get
            {
                return FSaveFields;
            }
            set
            {
                FSaveFields = value;
            }
        }

        /// <summary>
        /// <para>List of filter to export only some featuretypes.</para>
        /// <para>
        /// If the list is empty all feature onfo will be read.
        /// Otherwise only elements ontained on the second list and their children will be loaded.
        /// For example
        /// WoodLake
        ///  Lake
        ///   nameList
        ///    Name
        /// For only WoodLake Filter shuld be end with only root Element WoodLake.
        /// If user wants to read Name from the file then Filter should contain all elements.
        /// which could be opend WoodLake,Lake,nameList and Name in the example above.
        /// </para>
        ///  
        /// <para>Value cannot be changed once file has been open.</para>
        /// </summary>
        public LorlaRel.RTL.TStrings AfterAddingMemberFilter
        {
            get
            {
                return FAfterAddingMemberFilter;
            }
            set
            {
                FAfterAddingMemberFilter = value;
            }
        }

        /// <summary>
        /// <para>True if storing coordinates in inversed XY order is forced.</para>
        /// <para>Value cannot be changed once file has been open.</para>
        /// <para>Moved to a AxisOrderReversed property.</para>
        /// </summary>
        public bool InverseXY
        {
            // Reads and writes the same field as AxisOrderReversed, so the two properties always
            // agree. setUp recomputes that field from configuration on every open.
            get
            {
                return FAxisOrderReversed;
            }
            set
            {
                FAxisOrderReversed = value;
            }
        }

        /// <summary>
        /// <para>True if storing coordinates in reversed axis order is forced.</para>
        /// <para>Used for reading when false read only X Y for projected coordinate system and Lat Long for geographic crs.
        /// Profile 2 of gml requires reading always Lat longs</para>
        /// <para>Value cannot be changed once file has been open.</para>
        /// </summary>
        public bool AxisOrderReversed
        {
            get
            {
                return FAxisOrderReversed;
            }
            set
            {
                // Used by addPoints while reading. A value set here can be replaced by the
                // metadata and config settings that setUp applies.
                FAxisOrderReversed = value;
            }
        }

        /// <summary>
        /// <para>True if nested xml fields (values and attributes) should be modeled as DBF fields.</para>
        /// <para>This option reduces number of data fields in the vector layer.</para>
        /// <para>Value cannot be changed once file has been open.</para>
        /// </summary>
        public bool FlattenXML
        {
            get
            {
                return FFlattenXML;
            }
            set
            {
                FFlattenXML = value;
            }
        }

        /// <summary>
        /// <para>Function to be called when after adding each member of GML</para>
        ///  
        /// <para>Value cannot be changed once file has been open.</para>
        /// </summary>
        public DRAROVEL_AfterAddingMemberEvent AfterAddingMemberEvent
        {
            get
            {
                return FAfterAddingMemberEvent;
            }
            set
            {
                FAfterAddingMemberEvent = value;
            }
        }

        /// <inheritdoc/>
        public override DRAROVEL_Layer.MetaClass GetMetaClass()
        {
            return DRAROVEL_LayerGML.MetaClass.Instance;
        }

        // Checks whether every vertex of part _test lies inside part _outer.
        internal static bool isRingInside(ref TMultiPolygon _poly, int _outer, int _test)
        {
            // Uses even-odd ray casting: an edge counts when it straddles the vertex's Y and
            // crosses the horizontal line to the right of the vertex. The first vertex found
            // outside returns false, and a _test part with no vertices also gives false. Example:
            // the square (0,0),(10,0),(10,10),(0,10) and the point (5,5) give one crossing, on the
            // edge at x = 10, so the point is inside.
            int i, k, prev, crossings, cnt;
            DRAROVEL_Point p1, p2, pt;
            bool result = false;

            for( k = 0; k <= _poly._shp.GetPartSize(_test) - 1; k++ )
            {
                pt = _poly._shp.GetPoint(_test, k);
                DRAROVEL_Extent ext = _poly._shp.Extent;
                // When the whole shape's extent is a single point, a vertex at that point counts
                // as inside without ray casting.
                if( ( ext.XMax == ext.XMin ) && ( ext.YMax == ext.YMin ) && ( pt.X == ext.XMin ) && ( pt.Y == ext.YMin ) )
                {
                    result = true;
                    return result;
                }

                cnt = _poly._shp.GetPartSize(_outer);
                prev = cnt - 1;
                crossings = 0;
                for( i = 0; i <= cnt - 1; i++ )
                {
                    p1 = _poly._shp.GetPoint(_outer, i);
                    p2 = _poly._shp.GetPoint(_outer, prev);
                    prev = i;
                    try
                    {
                        // The half-open test on Y skips horizontal edges before the division, so
                        // p2.Y − p1.Y is never zero when it is evaluated.
                        if( ( ( ( p1.Y <= pt.Y ) && ( pt.Y < p2.Y ) ) || ( ( p2.Y <= pt.Y ) && ( pt.Y < p1.Y ) ) ) &&
                            ( pt.X < ( p2.X - p1.X ) * ( pt.Y - p1.Y ) / ( p2.Y - p1.Y ) + p1.X ) )
                            crossings++;
                    }
                    catch( System.Exception )
                    {
                    }
                }

                if( crossings % 2 == 1 )
                    result = true;
                else
                    result = false;

                if( !result )
                    break;
            }

            return result;
        }

        // Counts the rings following _start which lie inside it.
        internal static void countInnerRings(ref TMultiPolygon _poly, uint _start, ref uint _count)
        {
            uint i;

            // Counts only the unbroken run of rings right after _start that lie inside it,
            // stopping at the first ring outside. Example: rings [A, a1, a2, B, b1] from 0 give 2.
            // A _start past the last ring returns at once and leaves _count unchanged.
            if( _start > _poly.rings - 1 )
                return;

            _count = 0;
            for( i = _start; i <= _poly.rings - 1; i++ )
            {
                if( i == _start )
                    continue;

                if( isRingInside(ref _poly, (int)_start, (int)i) )
                    _count = _count + 1;
                else
                    break;
            }
        }

        // Counts the separate polygons built of outer rings and their holes.
        internal static void countPolygons(ref TMultiPolygon _poly, ref uint _count)
        {
            // Walks the rings in order and starts a new polygon whenever the next ring is not
            // inside the current outer ring. Example: [A, a1, B], with a1 inside A, gives 2. rings
            // is unsigned, so rings − 1 assumes at least one ring; writeShape never passes a shape
            // without parts.
            uint i;
            uint outer = 0;
            bool newPolygon = true;

            _count = 0;
            for( i = 0; i <= _poly.rings - 1; i++ )
            {
                if( newPolygon )
                {
                    outer = i;
                    _count = _count + 1;
                    newPolygon = false;
                }

                if( i < _poly.rings - 1 )
                    newPolygon = !isRingInside(ref _poly, (int)outer, (int)( i + 1 ));
            }
        }

        /// <summary>
        /// Maps field types to XSD type names for writeSchema. Types not listed here leave the
        /// result null.
        /// </summary>
        internal static String xsdTypeName(DRAROVEL_FieldType _type)
        {
            String result = default;
            switch( _type )
            {
                case DRAROVEL_FieldType.String:
                    result = "string";
                    break;
                case DRAROVEL_FieldType.Number:
                    result = "decimal";
                    break;
                case DRAROVEL_FieldType.Float:
                    result = "float";
                    break;
                case DRAROVEL_FieldType.Boolean:
                    result = "boolean";
                    break;
                case DRAROVEL_FieldType.Date:
                    result = "date";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Collects feature element names from the schema's top-level elements. The first pass
        /// takes those whose substitutionGroup is gml:_Feature or gml:AbstractFeature. The second
        /// takes elements whose substitutionGroup text contains a first-pass name, as Pos reports
        /// it; for example, a group "app:Building" for the feature "Building". Both lists are
        /// appended to layer.featureTypes, which is not cleared first.
        /// </summary>
        internal static void parseFeatureTypes(ref TSchemaContext _context)
        {
            LorlaRel.RTL.TStringList features = new LorlaRel.RTL.TStringList();
            LorlaRel.RTL.TStringList derived = new LorlaRel.RTL.TStringList();
            try
            {
                String group;
                LorlaRel.XML.IXMLNode node;
                int i, k;

                for( i = 0; i <= _context._schemadef.ChildNodes.Count - 1; i++ )
                {
                    node = _context._schemadef.ChildNodes[i];
                    if( node.LocalName != "element" )
                        continue;

                    if( node.HasAttribute("substitutionGroup") )
                    {
                        group = LorlaRel.RTL.__Global.VarToString(node["substitutionGroup"]);
                        if( ( group == "gml:_Feature" ) || ( group == "gml:AbstractFeature" ) )
                            features.Add(LorlaRel.RTL.__Global.VarToString(node["name"]));
                    }
                }

                for( i = 0; i <= _context._schemadef.ChildNodes.Count - 1; i++ )
                {
                    node = _context._schemadef.ChildNodes[i];
                    if( node.LocalName != "element" )
                        continue;

                    if( node.HasAttribute("substitutionGroup") )
                    {
                        group = LorlaRel.RTL.__Global.VarToString(node["substitutionGroup"]);
                        for( k = 0; k <= features.Count - 1; k++ )
                        {
                            if( LorlaRel.RTL.__Global.Pos(features[k], group) > 0 )
                                derived.Add(LorlaRel.RTL.__Global.VarToString(node["name"]));
                        }
                    }
                }

                _context.layer.featureTypes.AddStrings(features);
                _context.layer.featureTypes.AddStrings(derived);
            }
            finally {
                object tempVar_list_ = features;
                LorlaRel.RTL.__Global.FreeObject(ref tempVar_list_);
                features = (( tempVar_list_ as LorlaRel.RTL.TStringList ));
                tempVar_list_ = derived;
                LorlaRel.RTL.__Global.FreeObject(ref tempVar_list_);
                derived = (( tempVar_list_ as LorlaRel.RTL.TStringList ));
            } //end of finally
        }

        /// <summary>
        /// Reports whether Pos finds _sub inside _text. The context argument is not read here.
        /// </summary>
        internal static bool containsText(ref TSchemaContext _context, String _text, String _sub)
        {
            bool result = LorlaRel.RTL.__Global.Pos(_sub, _text) >= 0;
            return result;
        }

        /// <summary>
        /// Turns one xsd:element into a schema field definition. The type comes from the type
        /// attribute or, when that is empty, from the base of a simpleType restriction. Keywords
        /// are tried in order: string, integer/decimal/long, boolean, float/double, date, and the
        /// first one found decides. Elements that match none of them, such as geometry properties,
        /// are not recorded as fields.
        /// </summary>
        internal static bool parseSchemaElement(ref TSchemaContext _context, LorlaRel.XML.IXMLNode _node)
        {
            T_gmlFieldDef field = new T_gmlFieldDef();
            String typeName;
            bool unknown;
            bool result = false;

            if( _node == null )
                return result;

            if( _node.LocalName != "element" )
                return result;

            field._name = LorlaRel.RTL.__Global.VarToString(_node["name"]);
            field._type = DRAROVEL_FieldType.String;
            typeName = LorlaRel.RTL.__Global.VarToString(_node["type"]);
            if( LorlaRel.RTL.__Global.IsStringEmpty(typeName) )
                typeName = LorlaRel.RTL.__Global.VarToString(_node.ChildNodes["simpleType"].ChildNodes["restriction"]["base"]);

            unknown = false;
            if( containsText(ref _context, typeName, "string") )
                field._type = DRAROVEL_FieldType.String;
            else if( containsText(ref _context, typeName, "integer") || containsText(ref _context, typeName, "decimal") || containsText(ref _context, typeName, "long") )
                field._type = DRAROVEL_FieldType.Number;
            else if( containsText(ref _context, typeName, "boolean") )
                field._type = DRAROVEL_FieldType.Boolean;
            else if( containsText(ref _context, typeName, "float") || containsText(ref _context, typeName, "double") )
                field._type = DRAROVEL_FieldType.Float;
            else if( containsText(ref _context, typeName, "date") )
                field._type = DRAROVEL_FieldType.Date;
            else
                unknown = true;

            if( !unknown )
                (_context.layer.schemaFields as LorlaRel.RTL.TList<T_gmlFieldDef>).Add(field);

            return result;
        }

        /// <summary>
        /// Scans top-level complexTypes for complexContent/extension/sequence and parses every
        /// element of that sequence as a field. Types with no such sequence are skipped, and fields
        /// from all complex types end up in one schemaFields list.
        /// </summary>
        internal static bool parseComplexTypes(ref TSchemaContext _context)
        {
            LorlaRel.XML.IXMLNode node, child, sequence;
            int i, k;

            for( i = 0; i <= _context._schemadef.ChildNodes.Count - 1; i++ )
            {
                node = _context._schemadef.ChildNodes[i];
                if( node.LocalName != "complexType" )
                    continue;

                sequence = node.ChildNodes["complexContent"].ChildNodes["extension"].ChildNodes["sequence"];
                if( sequence == null )
                    continue;

                for( k = 0; k <= sequence.ChildNodes.Count - 1; k++ )
                {
                    child = sequence.ChildNodes[k];
                    parseSchemaElement(ref _context, child);
                }
            }

            bool result = true;
            return result;
        }

        #region MetaClass
        /// <summary>
        /// Metadata for the inheritance.
        /// </summary>
        new public class MetaClass : DRAROVEL_LayerVector.MetaClass
        {
            /// <summary>
            /// Instance of MetaClass.
            /// </summary>
            public static readonly new DRAROVEL_LayerGML.MetaClass Instance;

            protected internal MetaClass() {}

		    /// <summary>
		    /// The layer registry builds GML layers through @new without knowing the type.
		    /// </summary>
		    static MetaClass()
		    {
			    // Initializes the metaclass members.
			    Instance = new DRAROVEL_LayerGML.MetaClass();
		    }

            /// <inheritdoc/>
            public override Type ActualType()
            {
                return typeof(DRAROVEL_LayerGML);
            }

		    /// <inheritdoc/>
            public override Object @new()
            {
                return new DRAROVEL_LayerGML();
            }
        }
        #endregion

        /// <summary>
        /// Carries the schema root and the layer being filled, so the static parsing helpers can
        /// write into featureTypes and schemaFields.
        /// </summary>
        internal struct TSchemaContext
        {
            public LorlaRel.XML.IXMLNode _schemadef;
            public DRAROVEL_LayerGML layer;
        }

        /// <summary>
        /// Pairs the shape being written with its part count. The count is unsigned and is used as
        /// the ring limit by countPolygons and countInnerRings.
        /// </summary>
        internal struct TMultiPolygon
        {
            public DRAROVEL_Shape _shp;
            public uint rings;
        }
    }
}
