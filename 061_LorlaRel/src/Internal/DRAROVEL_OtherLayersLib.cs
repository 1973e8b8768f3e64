/*
 * Parses KML through SAX callbacks and writes the result into a DRAROVEL_LayerKML. StartElement
 * sets flags on the layer by element name. Characters sends each text run to the layer according
 * to which flag is set, and EndElement clears the flags. When a Placemark or GroundOverlay closes,
 * EndElement finishes its shape: it merges MultiGeometry parts, resolves and applies a style,
 * attaches pending attributes, and for ground overlays loads an image as a sublayer georeferenced
 * by a polynomial transform. All parse state lives on the layer object, so each flag must be
 * raised in StartElement before the text that Characters reads for it.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using LorlaRel.RTL;
using LorlaRel.XML;
using LorlaRel.RENNORIX;

namespace Internal
{
    /// <summary>
    /// Keeps only the target layer reference; every flag, pending shape, style list and counter it
    /// touches belongs to that layer.
    /// </summary>
    internal class T_SAXHandlerKML : DRAROVEL_SAXContentHandler
    {
        /// <summary>
        /// Scratch values shared by ref between EndElement and the static helpers applyStyle and
        /// addImageLayer; um gives those static helpers access to the handler's layerKML.
        /// </summary>
        internal struct T_EndElementData
        {
            public T_KMLStyle style;
            public T_SAXHandlerKML um;
            public DRAROVEL_LayerPixel img;
            public DRAROVEL_TransformPolynomial trn;
            public DRAROVEL_Extent ext;
            public DRAROVEL_Point ptg;
            public DRAROVEL_Point cptg;
            public double rot_angle;
        }

        /// <summary>
        /// Set once by the constructor and used unchecked by every callback, so it must not be
        /// null.
        /// </summary>
        private LorlaRel.RENNORIX.DRAROVEL_LayerKML layerKML;

        /// <summary>
        /// Flags raised here are read by Characters and lowered in EndElement, so each one stays
        /// true only while its element is open.
        /// </summary>
        public override void StartElement( String _uri , String _localName , String _qname , IVBSAXAttributes _attribs )
        {
            int i ;
            string s = null ;
            base.StartElement (_uri, _localName, _qname, _attribs) ;

            // A new Placemark clears LNWe and VNWp, so pending entries and the VNWp colour from
            // the previous placemark do not carry over.
            if      ( _localName == "Placemark" )
            {
                layerKML.tNtJ = true ;
                layerKML.LNWe.Clear() ;
                layerKML.VNWp = false ;
            }
            else if ( _localName == "GroundOverlay" )
            {
                // jNWl is set only here; Characters needs it before it will store href text into
                // sNW6.
                layerKML.tNtJ = true ;
                layerKML.jNWl = true ;
                layerKML.LNWe.Clear() ;
                layerKML.VNWp = false ;
            }
            else if ( _localName == "Style" )
            {
                // Only attribute 0 is checked, so id must come first; otherwise s stays null and
                // the style gets a null Id. For example, <Style id="red"> yields the key "#red",
                // which matches a styleUrl of "#red".
                if ( _attribs.Length > 0 )
                    if ( _attribs.GetLocalName(0) == "id" )
                        s = "#" + _attribs.GetValue(0) ;

                // Each Style replaces YNWw. Fill is forced to 1 here although T_KMLStyle defaults
                // to 0, so parsed polygons are filled unless a fill value changes it. EndElement
                // registers the style in rNWk under its Id.
                layerKML.YNWw = new T_KMLStyle() ;
                ( layerKML.YNWw as T_KMLStyle ).Id = s ;
                ( layerKML.YNWw as T_KMLStyle ).Fill = 1 ;

                // For a style written inside a placemark, vNWx keeps its key so EndElement can
                // find it, apply it, and then delete it when the placemark closes.
                if ( layerKML.tNtJ )
                    layerKML.vNWx = LorlaRel.RTL.__Global.Trim( s ) ;
            }
            else if ( _localName == "StyleMap" )
            {
                // The StyleMap key goes into vNWx. rNWg marks that the styleUrl elements that
                // follow are map entries, which EndElement records as "key=url" pairs.
                if ( _attribs.Length > 0 )
                    if ( _attribs.GetLocalName(0) == "id" )
                        s = "#" + _attribs.GetValue(0) ;

                layerKML.vNWx = LorlaRel.RTL.__Global.Trim( s ) ;
                layerKML.rNWg = true ;
            }
            else if ( _localName == "LabelStyle" ) layerKML.hNWd = true ;
            else if ( _localName == "IconStyle"  ) layerKML.TNWi = true ;
            else if ( _localName == "LineStyle"  ) layerKML.KNWt = true ;
            else if ( _localName == "PolyStyle"  ) layerKML.NNWW = true ;
            else if ( _localName == "color"      ) layerKML.YNtL = true ;
            else if ( _localName == "width"      ) layerKML.yNt5 = true ;
            else if ( _localName == "fill"       ) layerKML.pNtv = true ;
            else if ( ( layerKML.rNWg == true ) && ( _localName == "styleUrl" ) ) layerKML.xNWN = true ;

            // Geometry and attribute handling happens only between the start and end of a
            // Placemark or GroundOverlay.
            if ( layerKML.tNtJ == true )
            {
                if ( _localName == "MultiGeometry" )
                {
                    // A fresh list collects each finished Point, LineString or Polygon part;
                    // EndElement merges the list when the placemark closes.
                    layerKML.sNtz = true ;
                    layerKML.tNWV = new TObjectList<Object>( true ) ;
                }
                if ( _localName == "Point"         ) layerKML.TNtH( ) ;
                if ( _localName == "LineString"    ) layerKML.UNtp( ) ;
                // oNt2 marks an open Polygon, so the LinearRings inside it do not call UNtp; a
                // LinearRing outside a polygon does.
                if ( _localName == "Polygon"       ) { layerKML.dNt7( ) ; layerKML.oNt2 = true ;}
                if ( _localName == "LatLonBox"     ) layerKML.WNWX = true ;
                // tNW3 makes Characters pass LatLonQuad text to mNtM, in the same way as
                // coordinates text.
                if ( _localName == "LatLonQuad"    ) { layerKML.tNW3 = true ; layerKML.dNt7( ) ; layerKML.wNtK( ) ; }
                if ( ( layerKML.oNt2 == false ) && ( _localName == "LinearRing" ) ) layerKML.UNtp( ) ;
                if ( ( _localName == "innerBoundaryIs" ) || ( _localName == "outerBoundaryIs" )) layerKML.wNtK( ) ;
                if ( _localName == "coordinates"   ) layerKML.SNtP = true ;
                if ( _localName == "description"   ) layerKML.ANtU = true ;
                if ( _localName == "LookAt"        ) layerKML.ENtO = true ;
                if ( _localName == "color"         ) layerKML.YNtL = true ;
                if ( _localName == "fill"          ) layerKML.pNtv = true ;
                if ( _localName == "styleUrl"      ) layerKML.xNWN = true ;
                if ( _localName == "ExtendedData"  ) layerKML.bNWA = true ;

                // Inside ExtendedData, XNtZ becomes the value of a name attribute (for example,
                // <Data name="pop"> gives "pop"), or the element name when there are no
                // attributes. It is the key for the text that follows. If there are attributes but
                // none is called name, XNtZ keeps its earlier value.
                if ( layerKML.bNWA == true )
                {
                    if ( _attribs.Length > 0 )
                    {
                        for ( i = 0 ; i <= _attribs.Length - 1; i ++ )
                            if ( _attribs.GetLocalName(i) == "name" )
                                layerKML.XNtZ = _attribs.GetValue(i);
                    }
                    else
                        layerKML.XNtZ = _localName ;
                }
                else
                {
                    // Outside ExtendedData, each attribute is stored through NNt6 under
                    // "element_attribute". For example, <Icon id="a"> stores "a" under "Icon_id".
                    // XNtZ changes only when the element has no attributes.
                    if ( _attribs.Length > 0 )
                    {
                        for ( i = 0 ; i <= _attribs.Length - 1; i ++ )
                            layerKML.NNt6( _localName + "_" + _attribs.GetLocalName(i), _attribs.GetValue(i) ) ;
                    }
                    else
                        layerKML.XNtZ = _localName ;
                }
            }
        }

        public override void EndElement( String _uri , String _localName , String _qname )
        {
            int i ;
            string s ;
            object p ;

            // z starts empty on every call; um is set so the static helpers can reach layerKML.
            T_EndElementData z = default(T_EndElementData) ;
            z.um      = this ;
            base.EndElement (_uri, _localName, _qname) ;

            // GNtj counts every closed element; at counts 200, 400, 600 and so on, HourglassShake
            // is called.
            layerKML.GNtj ++;
            if ( layerKML.GNtj % 200 == 0 )
                layerKML.HourglassShake( ) ;

            // A closed Style is registered in rNWk under its "#id" key. YNWw is not cleared, so it
            // stays the current style for later placemarks.
            if ( _localName == "Style" )
            {
                if ( layerKML.YNWw != null )
                    layerKML.rNWk.AddObject( ( layerKML.YNWw as T_KMLStyle ).Id, layerKML.YNWw );
            }
            if ( _localName == "StyleMap"   ) layerKML.rNWg = false;

            // Inside a StyleMap, each closed styleUrl adds a pair such as "#map=#normal", built
            // from vNWx and the nNW7 text that Characters stored.
            if ( (layerKML.rNWg == true) && ( _localName == "styleUrl" ) )
                layerKML.jNWq.Add( layerKML.vNWx + "=" + layerKML.nNW7 );

            if ( _localName == "IconStyle"  ) layerKML.TNWi = false ;
            if ( _localName == "LabelStyle" ) layerKML.hNWd = false ;
            if ( _localName == "LineStyle"  ) layerKML.KNWt = false ;
            if ( _localName == "PolyStyle"  ) layerKML.NNWW = false ;
            if ( _localName == "color"      ) layerKML.YNtL = false ;
            if ( _localName == "width"      ) layerKML.yNt5 = false ;
            if ( _localName == "fill"       ) layerKML.pNtv = false ;
            if ( _localName == "coordinates") layerKML.SNtP = false ;
            if ( _localName == "MultiGeometry"  ) layerKML.sNtz = false ;
            if ( _localName == "Polygon"        ) layerKML.oNt2 = false ;

            // Child ends for north, south, east, west and rotation have already filled SNWK and
            // eNW0. This step adds the four extent corners, each rotated about the centre, to fNWM
            // in the order (XMin,YMin), (XMax,YMin), (XMax,YMax), (XMin,YMax). addImageLayer later
            // reads points 0 to 3 in that same order.
            if ( _localName == "LatLonBox"      )
            {
                layerKML.WNWX = false ;
                layerKML.dNt7( ) ;
                layerKML.wNtK( ) ;
                z.ext = layerKML.SNWK;
                z.rot_angle = layerKML.eNW0;

                z.ptg = LorlaRel.RENNORIX.__Global.GisPoint( z.ext.XMin, z.ext.YMin ) ;
                z.cptg = LorlaRel.RENNORIX.__Global.GisCenterPoint( layerKML.SNWK ) ;
                layerKML.fNWM.AddPoint( LorlaRel.RENNORIX.__Global.GisRotatePoint ( z.cptg, z.ptg, z.rot_angle )) ;

                z.ptg = LorlaRel.RENNORIX.__Global.GisPoint( z.ext.XMax, z.ext.YMin ) ;
                layerKML.fNWM.AddPoint( LorlaRel.RENNORIX.__Global.GisRotatePoint ( z.cptg, z.ptg, z.rot_angle )) ;

                z.ptg = LorlaRel.RENNORIX.__Global.GisPoint( z.ext.XMax, z.ext.YMax ) ;
                layerKML.fNWM.AddPoint( LorlaRel.RENNORIX.__Global.GisRotatePoint ( z.cptg, z.ptg, z.rot_angle )) ;

                z.ptg = LorlaRel.RENNORIX.__Global.GisPoint( z.ext.XMin, z.ext.YMax ) ;
                layerKML.fNWM.AddPoint( LorlaRel.RENNORIX.__Global.GisRotatePoint ( z.cptg, z.ptg, z.rot_angle )) ;
            }
            if ( _localName == "LatLonQuad"      )  layerKML.tNW3 = false ;
            // Each child end copies the last number parsed by Characters (iNWy) into one side of
            // the box; rotation is turned into radians, so 90 becomes about 1.5708.
            if ( layerKML.WNWX )
            {
                if ( _localName == "north"     ) layerKML.SNWK.YMax = layerKML.iNWy ;
                else if ( _localName == "south"     ) layerKML.SNWK.YMin = layerKML.iNWy ;
                else if ( _localName == "east"      ) layerKML.SNWK.XMax = layerKML.iNWy ;
                else if ( _localName == "west"      ) layerKML.SNWK.XMin = layerKML.iNWy ;
                else if ( _localName == "rotation"  ) layerKML.eNW0 = LorlaRel.RTL.__Global.DegToRad( layerKML.iNWy );
            }
            if ( _localName == "styleUrl"      ) layerKML.xNWN = false;
            if ( _localName == "ExtendedData"  ) layerKML.bNWA = false;

            // Closing a Placemark or GroundOverlay finishes its feature: merge the parts, apply
            // the style, attach attributes and, for overlays, load the image.
            if ( ( _localName == "Placemark" ) || ( _localName == "GroundOverlay" ) )
            {
                layerKML.tNtJ = false ;
                layerKML.SNtP = false ;

                // One collected part is added as it is. Parts that all share a type are appended
                // into one new XYZ shape of that type. Mixed types become a Complex shape holding
                // copies. For example, two polygons give one two-part polygon, while a point and a
                // line give a complex shape.
                if ( ( layerKML.tNWV != null ) && ( layerKML.tNWV.Count > 0 ) )
                {
                    if ( layerKML.tNWV.Count == 1 )
                        layerKML.fNWM = layerKML.AddShape( layerKML.tNWV[0] as DRAROVEL_Shape ) ;
                    else
                    {
                        bool isSameType = true;
                        var shpt = (layerKML.tNWV[0] as DRAROVEL_Shape).ShapeType;
                        for (int j = 1; j <= layerKML.tNWV.Count-1; j++)
                            if (shpt != (layerKML.tNWV[j] as DRAROVEL_Shape).ShapeType)
                                isSameType = false;
                        if (isSameType)
                        {
                            layerKML.fNWM = layerKML.CreateShape(shpt,DRAROVEL_DimensionType.XYZ) ;
                            layerKML.fNWM.Reset() ;
                            layerKML.fNWM.Lock(DRAROVEL_Lock.Projection);
                            try
                            {
                            for ( i = 0 ; i <= layerKML.tNWV.Count - 1; i ++ )
                            {
                                layerKML.fNWM.AppendGeometry( layerKML.tNWV[i] as DRAROVEL_Shape ) ;
                            }
                            }
                            finally
                            {
                            layerKML.fNWM.Unlock();
                            }
                        }
                        else
                        {
                            layerKML.fNWM = layerKML.CreateShape( DRAROVEL_ShapeType.Complex ) ;

                            for ( i = 0 ; i <= layerKML.tNWV.Count - 1; i ++ )
                            {
                                (layerKML.fNWM as DRAROVEL_ShapeComplex).AddShape( (layerKML.tNWV[i] as DRAROVEL_Shape).CreateCopy() );
                            }
                        }
                    }

                    // The list is freed through an object variable, and whatever FreeObject leaves
                    // in that reference is written back to tNWV.
                    p = layerKML.tNWV ;
                    LorlaRel.RTL.__Global.FreeObject( ref p ) ;
                    layerKML.tNWV = ( TObjectList<Object> ) p ;
                }

                if ( layerKML.fNWM != null )
                {
                    // Without a styleUrl, the current YNWw is applied if there is one. Otherwise,
                    // when VNWp is set, the colour bNWH goes to the marker, line or area,
                    // depending on the shape type.
                    if ( LorlaRel.RTL.__Global.IsStringEmpty( layerKML.nNW7 ) == true )
                    {
                        if ( layerKML.YNWw != null )
                        {
                            z.style = layerKML.YNWw as T_KMLStyle;
                            applyStyle( ref z, layerKML.fNWM, z.style );
                        }
                        else if (layerKML.VNWp)
                        {
                          switch (layerKML.fNWM.ShapeType)
                          {
                            case DRAROVEL_ShapeType.Point:
                            layerKML.fNWM.Params.Marker.Color = layerKML.bNWH;
                            break;
                            case DRAROVEL_ShapeType.Arc:
                            layerKML.fNWM.Params.Line.Color = layerKML.bNWH;
                            break;
                            case DRAROVEL_ShapeType.Polygon:
                            layerKML.fNWM.Params.Area.Color = layerKML.bNWH;
                            break;
                          }
                        }
                    }
                    else
                    {
                        // With a styleUrl, a StyleMap pair for nNW7 is tried first; if one exists,
                        // its mapped url is looked up in rNWk instead. For example, styleUrl "#m"
                        // with the pair "#m=#s" looks up "#s". Otherwise nNW7 is looked up
                        // directly.
                        if ( layerKML.jNWq.Count > 0 )
                        {
                            s = layerKML.jNWq.get_Values( layerKML.nNW7 );
                            if ( false == LorlaRel.RTL.__Global.IsStringEmpty( s ) )
                                i = layerKML.rNWk.IndexOf( s );
                            else
                                i = layerKML.rNWk.IndexOf( layerKML.nNW7 );
                        }
                        else
                            i = layerKML.rNWk.IndexOf( layerKML.nNW7 );

                        if ( i > -1 )
                        {
                            z.style = layerKML.rNWk.get_Objects( i ) as T_KMLStyle ;
                            applyStyle( ref z, layerKML.fNWM, z.style );
                        }

                        // The inline style found through vNWx is applied after the referenced one,
                        // so its values win. It is then freed and removed from rNWk because it
                        // served only this placemark.
                        layerKML.nNW7 = "";

                        i = layerKML.rNWk.IndexOf( layerKML.vNWx );
                        if ( i > -1 )
                        {
                            z.style = layerKML.rNWk.get_Objects( i ) as T_KMLStyle;
                            applyStyle( ref z, layerKML.fNWM, z.style );

                            LorlaRel.RTL.__Global.FreeObjectNotNil( layerKML.rNWk.get_Objects( i ) );
                            layerKML.rNWk.Delete( i );
                        }

                        layerKML.vNWx = "";
                    }   // Locate Style

                    // Pending LNWe entries are passed with the finished shape to XNtx and then
                    // cleared for the next placemark.
                    for ( i = 0 ; i <= layerKML.LNWe.Count - 1; i ++ )
                        layerKML.XNtx( layerKML.LNWe[i].nNtX, layerKML.LNWe[i].YNt3, layerKML.fNWM ) ;

                    layerKML.LNWe.Clear() ;

                    // The shape is unlocked and labelled by its "name" field; while the layer
                    // holds exactly one item, the layer extent is taken from that shape.
                    layerKML.fNWM.Unlock();
                    layerKML.fNWM.Params.Labels.Field = "name" ;

                    if ( layerKML.Items.Count == 1 )
                        layerKML.Extent = layerKML.fNWM.Extent ;
                }   // layerKML.fNWM <> nil

                // An overlay's footprint shape gets no label field, and its href (sNW6) is used to
                // load the image.
                if  ( _localName == "GroundOverlay" )
                {
                    layerKML.jNWl = false ;

                    if ( layerKML.fNWM != null )
                        layerKML.fNWM.Params.Labels.Field = "";

                    if ( LorlaRel.RTL.__Global.IsStringEmpty(layerKML.sNW6) == false )
                    {
                        // A server href is fetched over HTTP. Only status 200 with GIF, JPG or PNG
                        // content creates a layer. The finally block frees the response stream
                        // after addImageLayer returns, whatever the outcome.
                        if ( LorlaRel.RENNORIX.__Global.IsServerPath( layerKML.sNW6 ) == true )
                        {
                        DRAROVEL_HttpResponse r = default(DRAROVEL_HttpResponse) ;
                        r.Stream = null ;
                        try
                        {
                            r = DRAROVEL_WebUtils.HttpFetch( layerKML.sNW6, null, null, true, 40000,
                                                         LorlaRel.RENNORIX.__Global.GetDefaultUserAgent( "ttkWP" ),
                                                         "", "", "", true, "" ) ;
                            if ( r.Status == 200 )
                            {
                                switch ( LorlaRel.RENNORIX.__Global.DecodeContentType( r.ContentType, true ) )
                                {
                                    case DRAROVEL_LayerImageFileType.GIF: z.img = new DRAROVEL_LayerGIF() as DRAROVEL_LayerPixel; break;
                                    case DRAROVEL_LayerImageFileType.JPG: z.img = new DRAROVEL_LayerJPG() as DRAROVEL_LayerPixel; break;
                                    case DRAROVEL_LayerImageFileType.PNG: z.img = new DRAROVEL_LayerPNG() as DRAROVEL_LayerPixel; break;
                                    default                         : z.img = null; break;
                                }

                                if ( z.img != null )
                                {
                                    z.img.Stream = r.Stream;
                                    addImageLayer( ref z, z.img );
                                }
                            }

                        }
                        finally
                        {
                            p = r.Stream ;
                            LorlaRel.RTL.__Global.FreeObject( ref p );
                        }
                        }
                        else
                        {
                            // A local href is resolved against the KML file's directory. If the
                            // file exists, GisCreateLayer chooses the layer type from that path.
                            s = LorlaRel.RENNORIX.__Global.GetPathAbsolute( LorlaRel.RENNORIX.__Global.GetFileDir( layerKML.Path ), layerKML.sNW6 );
                            if ( LorlaRel.RENNORIX.__Global.SafeFileExists( s ) == true )
                            {
                                z.img = LorlaRel.RENNORIX.__Global.GisCreateLayer( s, s ) as DRAROVEL_LayerPixel;
                                if ( z.img != null )
                                    addImageLayer( ref z, z.img );
                            }
                            else
                            {
                                // If the file is missing and aNWb is set, the href entry is read
                                // from the file at layerKML.Path as a zip entry. The layer type is
                                // still chosen from the path s, but its Path is cleared and the
                                // data comes from the stream.
                                if ( layerKML.aNWb )
                                {
                                    Stream stream = LorlaRel.RENNORIX.__Global.DecompressZipFile(layerKML.Path, layerKML.sNW6);
                                    if (stream != null)
                                    {
                                        try
                                        {
                                        // The stream is rewound so the image reader starts at its
                                        // first byte.
                                        stream.Position = 0 ;
                                        z.img = LorlaRel.RENNORIX.__Global.GisCreateLayer( s, s ) as DRAROVEL_LayerPixel;
                                        if ( z.img != null )
                                        {
                                            z.img.Path = "";
                                            z.img.Stream = stream;
                                            addImageLayer( ref z, z.img );
                                        }
                                        }
                                        finally
                                        {
                                        p = stream ;
                                        LorlaRel.RTL.__Global.FreeObject( ref p );
                                        }
                                    }
                                }
                            }
                        }
                    }   // IsStringEmpty
                }   // GroundOverlay
            }
            else if ( _localName == "description") layerKML.ANtU = false ;
            else if ( _localName == "LookAt"         ) layerKML.ENtO = false ;
            else if ( layerKML.sNtz )
            {
                // Within a MultiGeometry, each finished part is unlocked and collected; fNWM
                // points at the last part until the placemark end replaces it.
                if ( ( _localName == "Point" ) || ( _localName == "LineString" ) || ( _localName == "Polygon" ) )
                {
                    layerKML.fNWM.Unlock() ;
                    layerKML.tNWV.Add( layerKML.fNWM ) ;
                }
            }
        }

        /// <summary>
        /// Whitespace is removed from the text, which then goes to the first branch whose flag is
        /// set, in this order: coordinates or LatLonQuad, color, fill, width, styleUrl, LatLonBox
        /// number, overlay href, and finally a generic attribute value.
        /// </summary>
        public override void Characters( String _chars )
        {
            base.Characters (_chars) ;

            String s = RemoveWhitesFast( _chars ) ;
            if ( LorlaRel.RTL.__Global.IsStringEmpty( LorlaRel.RTL.__Global.Trim( s ) ) == false )
            {
                if ( ( layerKML.SNtP == true ) || layerKML.tNW3 )
                    layerKML.mNtM( LorlaRel.RTL.__Global.Trim( s ) );
                else if ( layerKML.YNtL )
                    layerKML.TNts( LorlaRel.RTL.__Global.Trim( s ) );
                else if ( layerKML.pNtv )
                    layerKML.TNts( LorlaRel.RTL.__Global.Trim( s ) );
                else if ( layerKML.yNt5 )
                    layerKML.TNts( LorlaRel.RTL.__Global.Trim( s ) );
                else if ( layerKML.xNWN )
                    layerKML.nNW7 = LorlaRel.RTL.__Global.Trim( s );
                else if ( layerKML.WNWX )
                    layerKML.iNWy = LorlaRel.RTL.__Global.DotStrToFloat( LorlaRel.RTL.__Global.Trim( s ) );
                else if ( ( layerKML.jNWl ) && ( layerKML.XNtZ == "href" ) )
                    layerKML.sNW6 = LorlaRel.RTL.__Global.Trim( s );
                else if ( layerKML.tNtJ )
                {
                    // Description text also goes to RNt8. The untrimmed text is stored under XNtZ
                    // unless VNta reports that key, and MNtm is reset.
                    if ( layerKML.ANtU == true  ) layerKML.RNt8( s );
                    if ( layerKML.VNta( layerKML.XNtZ ) == false )
                        layerKML.NNt6( layerKML.XNtZ, s ) ;
                    layerKML.MNtm = false ;
                }
            }
            else
            {
                // Whitespace-only text reaches ENtl only while MNtm is set, and only once, because
                // MNtm is cleared right after.
                if ( layerKML.MNtm == true )
                {
                    layerKML.ENtl( layerKML.XNtZ, s, layerKML.MNtm ) ;
                    layerKML.MNtm = false ;
                }
            }
        }

        /// <summary>
        /// An empty message is ignored here. Otherwise the resource text, the parser message, sPath
        /// and the locator's line number go into an EGIS_Exception.
        /// </summary>
        public override void FatalError( ISAXLocator_ _locator, String _message, int _code )
        {
            if ( !LorlaRel.RTL.__Global.IsStringEmpty( _message ) )
                throw new EGIS_Exception( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ERR_TXTFILESTRUCT ) + "; " + _message,
                                          sPath,
                                          _locator.LineNumber ) ;
        }

        /// <summary>
        /// Binds the handler to the layer that receives all parsed content.
        /// </summary>
        public T_SAXHandlerKML( LorlaRel.RENNORIX.DRAROVEL_LayerKML oLayer )
            : base()
        {
           layerKML = oLayer;
        }

        /// <summary>
        /// Sets colours by shape type and passes line and outline widths negated, so a LineWidth of
        /// 2 becomes -2. The polygon fill choice reads z.style.Fill, which is why callers set
        /// z.style to _style before calling. Complex shapes are styled part by part. Label colours
        /// are set on every shape, including the complex parent.
        /// </summary>
        internal static void applyStyle( ref T_SAXHandlerKML.T_EndElementData z, DRAROVEL_Shape _shp, T_KMLStyle _style )
        {
            if ( _shp == null )
                return ;

            switch ( _shp.ShapeType )
            {
                case DRAROVEL_ShapeType.Point :
                    _shp.Params.Marker.Color = _style.IconColor ;
                    break ;

                case DRAROVEL_ShapeType.Arc :
                    _shp.Params.Line.Color = _style.LineColor ;
                    _shp.Params.Line.Width = - _style.LineWidth ;
                    break ;

                case DRAROVEL_ShapeType.Polygon :
                    if ( z.style.Fill == 1 )
                    {
                        _shp.Params.Area.Color        = _style.PolyColor            ;
                        _shp.Params.Area.Pattern      = DRAROVEL_BrushStyle.Solid       ;
                        _shp.Params.Area.OutlineColor = _style.LineColor            ;
                        _shp.Params.Area.OutlineWidth = - _style.LineWidth          ;
                    }
                    else
                    {
                        _shp.Params.Area.OutlineColor = _style.LineColor;
                        _shp.Params.Area.Pattern      = DRAROVEL_BrushStyle.Clear;
                        _shp.Params.Area.OutlineWidth = - _style.LineWidth;
                    }
                    break ;

                case DRAROVEL_ShapeType.Complex :
                    for ( int i = 0 ; i <= ( _shp as DRAROVEL_ShapeComplex).ShapesCount - 1; i ++ )
                        applyStyle( ref z, ( _shp as DRAROVEL_ShapeComplex).GetShape( i ), _style ) ;
                    break ;
            }

            _shp.Params.Labels.Color = LorlaRel.RENNORIX.DRAROVEL_Color.Black;
            _shp.Params.Labels.FontColor = _style.LabelColor;
        }

        /// <summary>
        /// Opens the image layer, copies the KML layer's viewer and CS, builds a first-order
        /// transform from four control points, and adds the layer to SubLayers. Any exception frees
        /// the layer and is not rethrown. Callers always pass z.img as _layer, so Caption takes the
        /// layer's own name.
        /// </summary>
        internal static void addImageLayer( ref T_SAXHandlerKML.T_EndElementData z, LorlaRel.RENNORIX.DRAROVEL_LayerPixel _layer )
        {
            try
            {
                _layer.Open();
                _layer.Viewer = z.um.layerKML.Viewer;
                _layer.CS = z.um.layerKML.CS;
                _layer.Name = z.um.layerKML.sNW6;
                _layer.Caption = z.img.Name;
                z.trn = new LorlaRel.RENNORIX.DRAROVEL_TransformPolynomial();

                // With a footprint, the image extent corners map onto footprint points 0 to 3 in
                // the order LatLonBox added them. The footprint shape is then deleted, so only the
                // image remains.
                if ( z.um.layerKML.fNWM != null )
                {
                    z.ext = _layer.Extent;
                    z.ptg = LorlaRel.RENNORIX.__Global.GisPoint( z.ext.XMin, z.ext.YMin ) ;
                    z.trn.AddPoint( z.ptg, z.um.layerKML.fNWM.GetPoint(0, 0), 0, true ) ;

                    z.ptg = LorlaRel.RENNORIX.__Global.GisPoint( z.ext.XMax, z.ext.YMin ) ;
                    z.trn.AddPoint( z.ptg, z.um.layerKML.fNWM.GetPoint(0, 1), 1, true	) ;

                    z.ptg = LorlaRel.RENNORIX.__Global.GisPoint( z.ext.XMax, z.ext.YMax ) ;
                    z.trn.AddPoint( z.ptg, z.um.layerKML.fNWM.GetPoint(0, 2), 2, true	) ;

                    z.ptg = LorlaRel.RENNORIX.__Global.GisPoint( z.ext.XMin, z.ext.YMax ) ;
                    z.trn.AddPoint( z.ptg, z.um.layerKML.fNWM.GetPoint(0, 3), 3, true ) ;

                    z.um.layerKML.fNWM.Delete();
                }
                else
                {
                    _layer.Extent = z.um.layerKML.SNWK ;
                    z.cptg = LorlaRel.RENNORIX.__Global.GisCenterPoint( z.um.layerKML.SNWK ) ;
                    z.ext = z.um.layerKML.SNWK;
                    z.rot_angle = z.um.layerKML.eNW0;
                    z.ptg = LorlaRel.RENNORIX.__Global.GisPoint( 0, - _layer.BitHeight  ) ;
                    z.trn.AddPoint( z.ptg, LorlaRel.RENNORIX.__Global.GisRotatePoint ( z.cptg, z.ptg, z.rot_angle ), 0, true ) ;

                    z.ptg = LorlaRel.RENNORIX.__Global.GisPoint( 0, 0  ) ;
                    z.trn.AddPoint( z.ptg, LorlaRel.RENNORIX.__Global.GisRotatePoint ( z.cptg, z.ptg, z.rot_angle ), 1, true ) ;

                    z.ptg = LorlaRel.RENNORIX.__Global.GisPoint( _layer.BitWidth, 0  ) ;
                    z.trn.AddPoint( z.ptg, LorlaRel.RENNORIX.__Global.GisRotatePoint ( z.cptg, z.ptg, z.rot_angle ), 2, true ) ;

                    z.ptg = LorlaRel.RENNORIX.__Global.GisPoint( _layer.BitWidth, - _layer.BitHeight  ) ;
                    z.trn.AddPoint( z.ptg, LorlaRel.RENNORIX.__Global.GisRotatePoint ( z.cptg, z.ptg, z.rot_angle ), 3, true ) ;
                }
                // The four point pairs are fitted as a first-order polynomial, which is then set
                // as the layer's active transform before the projected extent is recalculated.
                z.trn.Prepare( DRAROVEL_PolynomialOrder.First ) ;

                _layer.Transform = z.trn;
                _layer.Transform.Active = true;
                _layer.RecalcProjectedExtent() ;

                // The sublayer list is created the first time an image is added.
                if ( z.um.layerKML.SubLayers == null )
                {
                    z.um.layerKML.SubLayers = new LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_LayerAbstract>(false);
                }

                z.um.layerKML.SubLayers.Add( _layer );
            }
            catch ( System.Exception )
            {
                LorlaRel.RTL.__Global.FreeObjectNotNil( _layer );
            }
        }

    }

    /// <summary>
    /// Defaults are black colours, width 0 and Fill 0; StartElement sets Fill to 1 for every parsed
    /// Style, and Id holds the "#id" key used in rNWk.
    /// </summary>
    internal class T_KMLStyle
    {
        public string Id = "";
        public LorlaRel.RENNORIX.DRAROVEL_Color IconColor = LorlaRel.RENNORIX.DRAROVEL_Color.Black;
        public LorlaRel.RENNORIX.DRAROVEL_Color LabelColor = LorlaRel.RENNORIX.DRAROVEL_Color.Black;
        public LorlaRel.RENNORIX.DRAROVEL_Color LineColor = LorlaRel.RENNORIX.DRAROVEL_Color.Black;
        public LorlaRel.RENNORIX.DRAROVEL_Color PolyColor = LorlaRel.RENNORIX.DRAROVEL_Color.Black;
        public int LineWidth = 0;
        public int Fill = 0;
    }

    /// <summary>
    /// Holds a single 3D point in Ptg.
    /// </summary>
    internal class T_KMLPoint
    {
        internal LorlaRel.RENNORIX.DRAROVEL_Point3D Ptg;
    }
}
