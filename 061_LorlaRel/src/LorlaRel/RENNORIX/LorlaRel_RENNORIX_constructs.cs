/*
 * Holds plain record containers for parsed data, small structs whose Read methods pull fixed
 * sequences of words and bytes from a DRAROVEL_BaseStream, a SAX content handler that drives a GML
 * layer, and a dictionary that counts shape types per key. The handler keeps no parsing state of
 * its own: StartElement, Characters and EndElement all read and write fields of one
 * DRAROVEL_LayerGML. StartElement opens feature or geometry contexts and names pending fields,
 * Characters feeds coordinates or field values, and EndElement commits fields and closes
 * geometries. Each StartElement raises the depth and pushes the path, and the matching EndElement
 * must lower and pop them again.
 */
using System;
using System.Collections.Generic;
using System.Data;

using LorlaRel.RTL;
using static LorlaRel.RTL.__Global;

using LorlaRel.XML;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// C# specific structures. 
    /// </summary>
    internal class T_ObjAttr
    {
        public string[] attrList;
    }
    /// <summary>
    /// C# specific structures.
    /// </summary>
    internal class T_RecDefobj
    {
        public int REC_TYPE;
        public int REC_STYPE;
        public String REC_NAME;
        public String[] AFlds;
    }
    /// <summary>
    /// C# specific structures.
    /// </summary>
    internal struct T_HeaderRec
    {

        public int REC_DESCR;
        public String SUP_NAME;
        public String STAN_NAME;
        public String VERSION;
        public String CREA_DATE;
        public String VOL_SIZE;
        public int ALBUM_ID;
        public int TOT_VOL;
        public int VOL_ID;
        public String CHAR_SET;

    }
    /// <summary>
    /// C# specific structures.
    /// </summary>
    internal struct T_FaceEdgeRec
    {
        public String EDGE_ID;
        public int ORIENT;
    }
    /// <summary>
    /// C# specific structures.
    /// </summary>
    internal class T_PointObj
    {
        public String POINT_ID;
        public int DESC_ID;
        public String FEAT_CODE;
        public Int32 NUM_KNOT;
        public String[] KNOT_TAB;
        public Int32 NUM_ATT;
        public String[] ATT_TAB;

    }
    /// <summary>
    /// C# specific structures.
    /// </summary>
    internal class T_LineObj
    {
        public String LIFE_ID;
        public Int32 DESC_ID;
        public String FEAT_CODE;
        public Int32 SPLIT_IND;
        public Int32 NUM_EDGE;
        public T_FaceEdgeRec[] EDGE_TAB;
        public Int32 NUM_ATT;
        public String[] ATTR_TAB;

    }
    /// <summary>
    /// C# specific structures.
    /// </summary>
    internal struct T_ComplexFeatRec
    {
        public int FEAT_CAT;
        public String FEAT_ID;
    }
    /// <summary>
    /// C# specific structures.
    /// </summary>
    internal class T_Complexobj
    {
        public UInt32 COMF_ID;
        public Int32 DESC_ID;
        public String FEAT_CODE;
        public Int32 SPLIT_IND;
        public Int32 NUM_PARTS;
        public T_ComplexFeatRec[] FeatTab;
        public Int32 NUM_ATT;
        public String[] ATT_TAB;

    }
    /// <summary>
    /// C# specific structures.
    /// </summary>
    internal struct T_AttrAtt
    {
        public string ATT_TYPE;
        public int DESC_ID;
        public string ATT_VAL;
    }
    /// <summary>
    /// C# specific structures.
    /// </summary>
    internal class T_Attrobj
    {
        public Int32 REC_DESCR;
        public UInt32 SATT_ID;
        public Int32 FROM_;
        public Int32 TO_;
        public String ABS_REL;
        public String ATT_DIR;
        public int NUM_ATT;
        public T_AttrAtt[] ATT_TAB;
    }
    /// <summary>
    /// C# specific structures.
    /// </summary>
    public struct T_DecodeState
    {
        public int dataLen;
        public int readPos;
        public int posY;
        public int bitsLeft;
        public int currByte;
        public int ilPass;
        public int step;
        public byte codeSize;
        public int currCodeSize;
        public int clearCode;
        public int endingCode;
        public ushort highCode;
    }
    /// <summary>
    /// C# specific structures.
    /// </summary>
    internal struct T_GIFHeader
    {
        public Byte[] signature;
        public Byte[] version;
    }
    /// <summary>
    /// C# specific structures.
    /// </summary>
    internal struct T_LogicalScreenDescriptor
    {

        public ushort width;
        public ushort height;
        public byte flags;
        public byte gbcolor;
        public byte asp_ratio;

        /// <summary>
        /// Read descriptor from a stream.
        /// </summary>
        /// <param name="_stream">stream</param>
        /// <returns>size</returns>
        public int Read( DRAROVEL_BaseStream _stream )
        {
            // The reads run in declaration order, so the order of these calls fixes the byte
            // layout taken from the stream: width, height, then three single bytes. The result is
            // the sum of what each read call returns.
            int iSize = _stream.ReadWord( ref width, 2 ) +
                        _stream.ReadWord( ref height, 2 ) +
                        _stream.ReadByte( ref flags, 1 ) +
                        _stream.ReadByte( ref gbcolor, 1 ) +
                        _stream.ReadByte( ref asp_ratio, 1 );

            return iSize;
        }

    }
    /// <summary>
    /// C# specific structures.
    /// </summary>
    internal struct T_ImageInfo
    {
        public ushort left;
        public ushort top;
        public ushort width;
        public ushort height;
        public byte flags;

        /// <summary>
        /// Read information from a stream.
        /// </summary>
        /// <param name="_stream">stream</param>
        /// <returns>size</returns>
        public int Read(DRAROVEL_BaseStream _stream)
        {
            // Four words followed by one flags byte, read in this exact sequence. The returned
            // size is the sum of the individual read results, so a short read lowers the total.
            int iSize = _stream.ReadWord(ref left, 2) +
                        _stream.ReadWord(ref top, 2) +
                        _stream.ReadWord(ref width, 2) +
                        _stream.ReadWord(ref height, 2) +
                        _stream.ReadByte(ref flags, 1);

            return iSize;
        }

    }
    /// <summary>
    /// C# specific structures.
    /// </summary>
    internal struct T_PictureModifier
    {
        public byte flags;
        public ushort pause;
        public byte transpIdx;
        public byte terminator;
        public int Read(DRAROVEL_BaseStream _stream)
        {
            // Layout read here is one byte, one word, then two bytes, in that order. The sum of
            // the read results is returned to the caller.
            int iSize = _stream.ReadByte(ref flags, 1) +
                        _stream.ReadWord(ref pause, 2) +
                        _stream.ReadByte(ref transpIdx, 1) +
                        _stream.ReadByte(ref terminator, 1);

            return iSize;
        }

    }
    /// <summary>
    /// C# specific structures.
    /// </summary>
    internal struct DRAROVEL_AttributeGML
    {
        public String Name; // Attribute Name
        public String Value; // Attribute Value
    }
    /// <summary>
    /// C# specific structures.
    /// </summary>
    internal struct T_gmlFieldDef
    {
        public string _name;
        public DRAROVEL_FieldType _type;
    }
    /// <summary>
    /// C# specific structures
    /// </summary>
    internal class T_saxHandlerGML : DRAROVEL_SAXContentHandler
    {
        /// <summary>
        /// Every piece of parsing state lives on this layer object, so the three SAX callbacks talk
        /// to each other only through its fields.
        /// </summary>
        internal DRAROVEL_LayerGML oGML;

        public T_saxHandlerGML( DRAROVEL_LayerGML _layer )
        {
            oGML = _layer;
        }

        /// <summary>
        /// The result is true when the qualified name contains "gml:", or failing that when an
        /// attribute named xmlns has a value that Pos finds at position zero. Only the first case
        /// sets _hasPrefix, so an element matched through its namespace gives true with _hasPrefix
        /// still false, and callers then prepend "gml:" themselves.
        /// </summary>
        internal bool isGMLPrefix( string _qname, IVBSAXAttributes _attribs, ref bool _hasPrefix )
        {
            _hasPrefix = false;
            int i;
            string lname;
            bool b = Pos( "gml:", _qname ) > -1;
            if ( b ) _hasPrefix = true;
            if ( !b && ( _attribs != null ) )
                for ( i = 0; i <= _attribs.Length - 1; ++i )
                {
                    lname = _attribs.GetLocalName( i );
                    if ( ( lname == "xmlns" ) && ( Pos( "http://www.opengis.net/gml", _attribs.GetValue( i ) ) == 0 ) )
                    {
                        b = true;
                        break;
                    }
                }

            return b;
        }

        public override void StartElement
                              (
                                string _uri,
                                string _lname,
                                string _qname,
                                IVBSAXAttributes _attribs
                              )
        {
            // The base call runs first, before any of the layer state below is changed.
            base.StartElement( _uri, _lname, _qname, _attribs );

            // Recomputed for every element and written straight into the layer, so hasGeomPrefix
            // and hasPrefix always describe the most recently started element.
            oGML.hasGeomPrefix = isGMLPrefix( _qname, _attribs, ref oGML.hasPrefix );

            // Only the first matching branch of this chain runs. Feature detection is skipped
            // while a member is already open, so a nested element that looks like a feature does
            // not clear attributes that are still being collected.
            if ( !oGML.addingMember && oGML.isFeature( _lname, _qname ) )
            {
                oGML.addingMember = true;
                oGML.lAttributes.Clear();
                // Depths are recorded before FDepth is raised at the end of this method. Example:
                // a feature opening at FDepth 3 stores FDepthFeature 3 and FDepthAttribute 4, and
                // its direct children start at depth 4.
                oGML.FDepthFeature = oGML.FDepth;
                oGML.FDepthAttribute = oGML.FDepth + 1;
            }
            else
                if ( !oGML.addingObject && oGML.isGeometry( _qname ) )
                {
                    oGML.addingObject = true;
                    // A geometry found outside any member is a standalone object, so attributes
                    // and fields are cleared and its own depth becomes the attribute depth.
                    if ( !oGML.addingMember )
                    {
                        oGML.lAttributes.Clear();
                        oGML.FXMLFields.Clear();
                        oGML.FDepthAttribute = oGML.FDepth;
                    }
                }
                else
                    if ( oGML.isMultiGeometry( _qname ) )
                    {
                        oGML.addingMultiGeo = true;
                    }
                    else
                        if ( ( _qname == "gml:Box" ) || ( _qname == "gml:Envelope" ) )
                        {
                            if ( _attribs.Length > 0 )
                            {
                                // If several srsName attributes appear, the last one read is kept.
                                for ( int i = 0 ; i <= _attribs.Length - 1 ; ++i )
                                    if ( _attribs.GetLocalName( i ) == "srsName" )
                                        oGML.srsName = _attribs.GetValue( i );
                            }

                            // The coordinate system is set at most once: only while the layer has
                            // no EPSG code and foundSRS is false. The substring tests run in order
                            // and the first match wins; any other name goes to SetCSByWKT.
                            // foundSRS is set afterwards in every case, so later envelopes cannot
                            // replace it.
                            if ( ( oGML.CS.EPSG == 0 ) && !oGML.foundSRS )
                            {
                                if ( Pos( "ETRS89_UTM32", oGML.srsName ) > -1 )
                                    oGML.SetCSByEPSG( 25832 );
                                else if ( Pos( "ETRS89_UTM33", oGML.srsName ) > -1 )
                                    oGML.SetCSByEPSG( 25833 );
                                else if ( Pos( "DE_DHDN_3GK3_", oGML.srsName ) > -1 )
                                    oGML.SetCSByEPSG( 31467 );
                                else if ( Pos( "DE_DHDN_3GK2_", oGML.srsName ) > -1 )
                                    oGML.SetCSByEPSG( 31466 );
                                else
                                    // we can try to parse the string
                                    oGML.SetCSByWKT( oGML.srsName );

                                oGML.foundSRS = true;
                            }
                        }
                        else
                            // check if CityGML file (they switch off the default namespace)
                            if ( _lname == "CityModel" )
                            {
                                // Coordinates are fixed at three dimensions for the rest of the
                                // parse.
                                oGML.isCityGML = true;
                                oGML.forceCoordDim = 3;
                                oGML.coordDim = 3;
                            }

            if ( oGML.addingMember || oGML.addingObject )
            {
                // Elements without a geometry prefix at or above the attribute depth are offered
                // to getFeatureLayer, and only a result of 1 makes the element's local name the
                // current feature layer.
                if ( !oGML.hasGeomPrefix && ( oGML.FDepth <= oGML.FDepthAttribute ) )
                {
                    int i = oGML.getFeatureLayer( _lname );
                    if ( i == 1 ) oGML.curFeatureLayer = _lname;
                }
                // In prescan mode, or when the element has no attributes, control goes to the else
                // branch, which names the field after the element itself.
                if ( ( _attribs.Length > 0 ) && !oGML.isPrescanMode )
                {
                    // process field attributes
                    for ( int i = 0 ; i <= _attribs.Length - 1 ; ++i )
                    {
                        String lname = _attribs.GetLocalName(i);
                        String qname = _attribs.GetQName(i);

                        // skip attributes for geometry elements (maybe CityGML)
                        if (_qname == "g:PROPERTIES")
                        { }

                        else if (lname == "srsDimension")
                        {
                            // found dimension explicitly
                            oGML.coordDim = StrToIntDef(_attribs.GetValue(i), 2);
                            // An explicit dimension overrides the default; text that StrToIntDef
                            // cannot convert yields 2.
                            oGML.bSrsDimUsed = true;
                        }

                        else if (!oGML.hasGeomPrefix)
                        {
                            if ((oGML.isCityGML) && oGML.isCityGmlAttribute(_lname))
                            {
                                // Attributes are matched by empty length in CityGML files
                                oGML.cityGMLField = _attribs.GetValue(i);
                                oGML.fieldName = "";
                            }
                            else
                            {
                                oGML.fieldName = _lname;
                                // These attributes turn field recording off, but a later attribute
                                // in the same loop can turn it back on, so attribute order decides
                                // the outcome.
                                if (  (qname == "xsi:nil") || 
                                      (qname == "nilReason") || 
                                      (qname=="xlink:type"))
                                {
                                    oGML.UseAttrName = false;
                                }
                                else
                                {
                                    if (!IsStringEmpty(lname))
                                    {
                                        // gml:id keeps its own key; any other attribute is keyed
                                        // by element and attribute name, for example element
                                        // "road" with attribute "width" gives "road_width".
                                        if (qname == "gml:id")
                                        {
                                            oGML.addAtrToArray("gml:id", _attribs.GetValue(i));
                                        }
                                        else
                                        {
                                            oGML.addAtrToArray(_lname + "_" + lname,
                                                                _attribs.GetValue(i));
                                        }
                                    }
                                    oGML.UseAttrName = true;
                                }
                            }
                        }
                        else
                            if (_qname == "gml:Property")
                            {
                                // collada use Property name and value.
                                // Attributes which is field name
                                oGML.fieldName = _attribs.GetValue(i);
                                oGML.UseAttrName = true;
                            }
                            else
                                if (_qname == "gml:identifier")
                                {
                                    // DIBAG uses attribute identifier
                                    oGML.fieldName = _lname;
                                    oGML.UseAttrName = true;
                                }


                    } // for each attribute
                }
                else
                    if (!oGML.hasGeomPrefix)
                    {
                        // A CityGML name stored earlier takes precedence over the element's own
                        // local name.
                        if (IsStringEmpty(oGML.cityGMLField))
                            oGML.fieldName = _lname;
                        else
                            oGML.fieldName = oGML.cityGMLField;
                        
                        oGML.UseAttrName = true;
                    }
                    else
                    {
                        // Geometry elements without attributes leave no pending field.
                        oGML.fieldName = "";
                    }


                // prepareGeometry always receives a name carrying "gml:", whether it came in the
                // qualified name or only through the namespace.
                if (oGML.hasGeomPrefix)
                {
                    if (oGML.hasPrefix)
                        oGML.prepareGeometry(_qname);
                    else
                        // added gml: for validating with Xerces
                        oGML.prepareGeometry("gml:" + _qname);
                }

            }
            // Once any element carries a schemaLocation attribute, this scan is skipped for every
            // later element.
            if (!oGML.foundSchema)
            { // metadata schema
                for (int i = 0 ; i <= _attribs.Length - 1 ; ++i)
                {
                    if (_attribs.GetLocalName(i) == "schemaLocation")
                    {
                        oGML.foundSchema = true;
                        break;
                    }
                }
            }

            // Characters uses this to decide where text goes, such as gml:X, gml:Y, gml:Z or
            // gml:radius.
            oGML.lastElement = _qname;
            // final bookkeeping
            oGML.pushPath( _lname );
            oGML.FDepth = oGML.FDepth + 1;

        }

        /// <inheritdoc/>
        public override void EndElement(string _uri, string _lname, string _qname)
        {
            base.EndElement(_uri, _lname, _qname);

            // Progress feedback fires on every 200th closing element, for example the 200th and
            // 400th, and only when a viewer is attached.
            oGML.elementNo = oGML.elementNo + 1;
            // updates once per 200 elements
            if ((oGML.elementNo % 200 == 0) && (oGML.Viewer != null))
                oGML.HourglassShake();

            // Decremented before any comparison, so FDepth here equals the value StartElement had
            // for this element before raising it; that is why the FDepthFeature test below matches
            // the feature's own closing tag.
            oGML.FDepth = oGML.FDepth - 1;

            String l;
            // Rebuilds the "gml:" name the same way StartElement did, using the prefix flags from
            // the most recent StartElement.
            if (oGML.hasGeomPrefix)
            {
                if (oGML.hasPrefix)
                    l=_qname;
                else
                    l=("gml:" + _qname);
            }
            else
                l=_qname;

            // A point assembled from gml:X, gml:Y and gml:Z text is committed here, with X and Y
            // swapped first when the axis order is reversed.
            if (oGML.hasGeomPrefix && (oGML.addingMember || oGML.addingObject) && (l == "gml:coord"))
            {	// swap x and y
                if (oGML.AxisOrderReversed)
                {
                    Double d = oGML.currPtg.X;
                    oGML.currPtg.X = oGML.currPtg.Y;
                    oGML.currPtg.Y = d;
                }
                oGML.ptgList.Add(oGML.currPtg);
                oGML.addingCoords = false;
            }

            // The pending field is stored only when it has a name, but the flag, value and CityGML
            // name are reset either way, so each field is committed at most once.
            if (oGML.UseAttrName)
            {
                if (!IsStringEmpty(oGML.fieldName))
                {
                    oGML.addAtrToArray(oGML.fieldName, 
                        VarToString(oGML.fieldValue), oGML.UseAttrName);
                }
                oGML.UseAttrName = false;
                oGML.fieldValue = Unassigned();
                oGML.cityGMLField = "";
            }

            if (l == "gml:Arc")
                oGML.addingArc = false;

            if (l == "gml:Polygon")
                oGML.finishedPolygon = true;

            // Only the first matching branch below runs for a given element.
            if (oGML.isMultiGeometry(_qname))
            {
                oGML.addingMultiGeo = false;
            }
            else
                if (oGML.hasGeomPrefix && ((l == "gml:coordinates") || (l == "gml:pos") ||
                    (l == "gml:posList")))
                {
                    oGML.addingCoords = false;
                }
                else
                    if (oGML.hasGeomPrefix && ((l == "gml:innerBoundaryIs") || (l == "gml:outerBoundaryIs")))
                    {
                        // Points collected through gml:coord are flushed into the current shape at
                        // the end of each boundary, and the list is emptied for the next ring.
                        if (oGML.usingCoord)
                            for (int i = 0 ; i <= oGML.ptgList.Count - 1 ; ++i )
                            {
                                oGML.currShp.AddPoint3D(oGML.ptgList[i]);
                            }

                        oGML.usingCoord = false;
                        oGML.ptgList.Clear();
                    }
                    else
                            if (
                                (oGML.isFeature(_lname, l) ||
                                (oGML.hasGeomPrefix && (
                                (l == "gml:MultiPoint") ||
                                ((l == "gml:Point") && !oGML.addingMPoint) ||
                                ((l == "gml:LineString") && !oGML.addingMLine) ||
                                (l == "gml:Polygon") ||
                                ((l == "gml:Surface") && !oGML.addingMSurface) ||
                                (l == "gml:MultiLineString") ||
                                (l == "gml:MultiPolygon") ||
                                (l == "gml:MultiCurve") ||
                                (l == "gml:MultiSurface") ||
                                ((l == "gml:LinearRing") && oGML.addingRing))
                                && ((!oGML.addingMember && !oGML.addingMPolygon) ||
                                    (!oGML.addingMember && !oGML.addingMSurface) ||
                                    oGML.addingMultiGeo)))
                                || (oGML.FDepth == oGML.FDepthFeature))
                            {
                                oGML.unprepareGeometry();
                            }
                            else
                                if (oGML.FAfterAddingMember != null && oGML.FAfterAddingMemberFilter != null)
                                {
                                    for (int i = 0 ; i <= oGML.FAfterAddingMemberFilter.Count - 1 ; ++i)
                                        if (_lname == oGML.FAfterAddingMemberFilter[i])
                                        {
                                            oGML.AfterAddingMemberEvent(this, _lname, oGML.lAttributes);
                                        }
                                }

            // Pops the entry pushed by the matching StartElement.
            oGML.popPath();
        }

        /// <inheritdoc/>
        public override void Characters(string _chars)
        {
            base.Characters(_chars);
            // Prescan mode ignores all element text.
            if (oGML.isPrescanMode)
                return;

            // s, the trimmed text, decides emptiness and is parsed as coordinates; sv, without the
            // trim, is what gets stored as a field value.
            string sv = RemoveWhitesFast(_chars);
            string s = Trim(sv);

            if (!IsStringEmpty(s))
            {
                if (oGML.usingCoord && (oGML.addingMember || oGML.addingObject))
                {
                    // These values wait in currPtg until the closing gml:coord adds the point to
                    // ptgList.
                    if (oGML.lastElement == "gml:X")
                        oGML.currPtg.X = DotStrToFloat(s);
                    else if (oGML.lastElement == "gml:Y")
                        oGML.currPtg.Y = DotStrToFloat(s);
                    else if (oGML.lastElement == "gml:Z")
                        oGML.currPtg.Z = DotStrToFloat(s);
                }

                // Text is routed by priority: coordinate lists first, then a circle radius, then a
                // member field value.
                if (oGML.addingCoords && !oGML.usingCoord)
                {
                    // Point and Line features
                    oGML.addPointsToShape(s);
                }
                else
                    // For Circles
                    if (oGML.addingCircle && (oGML.lastElement == "gml:radius"))
                    {
                        oGML.addCirclePointsToShape(s);
                    }
                    else
                        if (oGML.addingMember)
                        {
                            oGML.fieldValue = sv;
                        }

            }
            else //empty field
                if (oGML.UseAttrName && oGML.addingMember)
                {
                    oGML.fieldValue = sv;
                }
        }

        /// <inheritdoc/>
        public override void FatalError
                            (
                              ISAXLocator_ _locator,
                              string _message,
                              int _code
                            )
        {
            // An empty message returns without throwing; otherwise the exception carries the
            // handler's path and the locator's line number.
            if (!IsStringEmpty(_message))
                throw new EGIS_Exception
                          (
                            __Global._rsrc(__Global.GIS_RS_ERR_TXTFILESTRUCT) + "; " + _message,
                            this.sPath,
                            _locator.LineNumber
                          );
        }
    }
    /// <summary>
    /// C# specific structures.
    /// </summary>
    internal class T_FeatureType
    {
        public DRAROVEL_ShapeType SType;
        /// <summary>
        /// Number of times this shape type was added under one key.
        /// </summary>
        public long Count;
    }
    /// <summary>
    /// C# specific structures.
    /// </summary>
    internal class T_MultiValueDictionary
    {
        /// <summary>
        /// Each key maps to a list holding one counter per distinct shape type.
        /// </summary>
        internal TDictionary<String, TObjectList<T_FeatureType>> oDic;

        public T_MultiValueDictionary()
        {
            oDic = new TDictionary<String, TObjectList<T_FeatureType>>();
        }

        /// <summary>
        /// Example: Add("a", X) twice then Add("a", Y) leaves key "a" with two entries, X with
        /// Count 2 and Y with Count 1. An unknown key gets a new list with a single entry.
        /// </summary>
        public void Add(String _key, DRAROVEL_ShapeType _value)
        {
            TObjectList<T_FeatureType> o;
            T_FeatureType f;
            if (oDic.TryGetValue(_key, out o))
            {
                bool b = false;
                if (o != null)
                {
                    foreach (T_FeatureType ft in o)
                    {
                        // At most one entry per shape type exists, so the loop stops at the first
                        // match.
                        if (ft.SType == _value)
                        {
                            ft.Count++;
                            b = true;
                            break;
                        }
                    }
                }
                if (!b)
                {
                    f = new T_FeatureType();
                    f.SType = _value;
                    f.Count = 1;
                    o.Add(f);
                }
            }
            else
            {
                o = new TObjectList<T_FeatureType>(true);
                f = new T_FeatureType();
                f.SType = _value;
                f.Count = 1;
                o.Add(f);
                oDic.Add(_key, o);
            }
        }

        public String[] GetKeys()
        {
            int i = oDic.Keys.Count;
            String[] arr = null;
            // Resizing the null reference creates an array of exactly the key count, which is zero
            // when the dictionary is empty.
            Array.Resize(ref arr, i);
            oDic.Keys.CopyTo(arr, 0);
            return arr;
        }

        public TObjectList<T_FeatureType> GetValues(string _key)
        {
            TObjectList<T_FeatureType> v;
            // A missing key gives null rather than an empty list, so callers must test the result.
            if (oDic.TryGetValue(_key, out v))
                return v;
            else
                return null;

        }

    }

}
