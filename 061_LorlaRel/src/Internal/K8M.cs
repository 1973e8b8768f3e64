/*
 * Reads a WMTS GetCapabilities XML document into a tree of objects, fetching it over HTTP when no
 * stream is supplied. WMTSService loads the XML, and ParseDocument hands the root element to
 * WMTSCapabilities. Each class's Parse walks only the direct children of its node and matches
 * element names exactly, prefixes such as "ows:" included. It stores text values and, for nested
 * elements, builds a child object and calls its Parse: capabilities, then contents, then layers
 * and tile matrix sets, then tile matrices. Elements with any other name are skipped. Lists are
 * created in constructors and only appended to, so parsing twice into one object accumulates
 * entries; WMTSService builds a fresh WMTSCapabilities for each document instead.
 */
using System ;
using System.Threading.Tasks ;

using LorlaRel.RTL ;
using LorlaRel.RENNORIX ;

namespace Internal {
    /// <summary>
    /// One Layer element of the Contents section, holding its text fields, extents, format lists
    /// and the nested style, dimension and tile-matrix-set-link objects.
    /// </summary>
    internal class WMTSLayer : T_WMTSItem      {
        private string FIdentifier;
        private string FTitle;
        private string FAbstract;
        /// <summary>
        /// Both extents start as the GisNoWorld value set in the constructor and keep it if the XML
        /// has no usable corners, so callers can test them with GisIsNoWorld.
        /// </summary>
        private DRAROVEL_Extent FWGS84BoundingBox;
        private DRAROVEL_Extent FBoundingBox;
        private LorlaRel.RTL.TStringList FFormats;
        private LorlaRel.RTL.TStringList FInfoFormats;
        /// <summary>
        /// Each entry has the form "format|template", built from the two attributes of one
        /// ResourceURL element, for example "image/png|{TileMatrix}/{TileRow}/{TileCol}.png".
        /// </summary>
        private LorlaRel.RTL.TStringList FResourceURL;
        private LorlaRel.RTL.TList<WmtsStyle> FStyle;
        /// <summary>
        /// One entry per TileMatrixSet child found inside TileMatrixSetLink elements, in document
        /// order.
        /// </summary>
        private LorlaRel.RTL.TList<WmtsTileMatrixSetLimits> FTileMatrixSetLink;
        private LorlaRel.RTL.TList<T_WMTSDimension> FDimensions;

        public WMTSLayer()   {
            FFormats = new LorlaRel.RTL.TStringList();
            FInfoFormats = new LorlaRel.RTL.TStringList();
            FResourceURL = new LorlaRel.RTL.TStringList();
            FTileMatrixSetLink = new LorlaRel.RTL.TList<WmtsTileMatrixSetLimits>();
            FStyle = new LorlaRel.RTL.TList<WmtsStyle>();
            FDimensions = new LorlaRel.RTL.TList<T_WMTSDimension>();

            FWGS84BoundingBox = LorlaRel.RENNORIX.__Global.GisNoWorld();
            FBoundingBox = LorlaRel.RENNORIX.__Global.GisNoWorld();
        }

        /// <summary>
        /// Fills the fields from the Layer element's children; a null node leaves the layer
        /// unchanged. Calling it again on the same object appends to the lists a second time.
        /// </summary>
        public void Parse( LorlaRel.XML.IXMLNode parent )  {
            if ( parent == null ) {
                return;
            }

            LorlaRel.XML.IXMLNode node;
            DRAROVEL_Tokenizer tokenizer;
            WmtsStyle style;
            T_WMTSDimension dimension;
            WmtsTileMatrixSetLimits link;
            object obj;

            // Children are visited in document order, so for single-value elements such as
            // ows:Title the last occurrence wins.
            for ( int i = 0; i <= parent.ChildNodes.Count - 1 ; i++ )  {
                node = parent.ChildNodes[ i ];

                if ( node.NodeName == "ows:Identifier" )  {
                    FIdentifier = node.Text;
                } else if ( node.NodeName == "ows:Title" )  {
                    FTitle = node.Text;
                } else if ( node.NodeName == "ows:Abstract" )  {
                    FAbstract = node.Text;
                } else if ( node.NodeName == "ows:WGS84BoundingBox" )  {
                    tokenizer = new DRAROVEL_Tokenizer(  );
                    try {
                        // A corner is a space-separated pair, e.g. "5.9 45.8" gives XMin 5.9 and
                        // YMin 45.8; a corner with any other token count leaves that half of the
                        // extent at its sentinel value.
                        tokenizer.Execute( GetNodeText( node, "ows:LowerCorner" ), new char[]{ ' ' } );
                        if ( tokenizer.Result.Count == 2 )   {
                            FWGS84BoundingBox.XMin = LorlaRel.RTL.__Global.DotStrToFloat( tokenizer.Result[0] ) ;
                            FWGS84BoundingBox.YMin = LorlaRel.RTL.__Global.DotStrToFloat( tokenizer.Result[1] ) ;
                        }

                        tokenizer.Execute( GetNodeText( node, "ows:UpperCorner" ), new char[]{ ' ' } );
                        if ( tokenizer.Result.Count == 2 )   {
                            FWGS84BoundingBox.XMax = LorlaRel.RTL.__Global.DotStrToFloat( tokenizer.Result[0] ) ;
                            FWGS84BoundingBox.YMax = LorlaRel.RTL.__Global.DotStrToFloat( tokenizer.Result[1] ) ;
                        }
                    } finally {
                        // FreeObject takes a ref object, so the tokenizer goes through obj and
                        // back, letting the typed variable get whatever FreeObject leaves in the
                        // reference.
                        obj = tokenizer;
                        LorlaRel.RTL.__Global.FreeObject( ref obj );
                        tokenizer = (DRAROVEL_Tokenizer)obj;
                    }
                } else if ( node.NodeName == "ows:BoundingBox" )  {
                    // Only fills the box while it still equals the sentinel, so once one
                    // BoundingBox element has changed it, later BoundingBox elements are ignored.
                    if ( LorlaRel.RENNORIX.__Global.GisIsNoWorld( FBoundingBox ) )   {
                        tokenizer = new DRAROVEL_Tokenizer(  );
                        try {
                            tokenizer.Execute( GetNodeText( node, "ows:LowerCorner" ), new char[]{ ' ' } );
                            if ( tokenizer.Result.Count == 2 )   {
                                FBoundingBox.XMin = LorlaRel.RTL.__Global.DotStrToFloat( tokenizer.Result[0] ) ;
                                FBoundingBox.YMin = LorlaRel.RTL.__Global.DotStrToFloat( tokenizer.Result[1] ) ;
                            }

                            tokenizer.Execute( GetNodeText( node, "ows:UpperCorner" ), new char[]{ ' ' } );
                            if ( tokenizer.Result.Count == 2 )   {
                                FBoundingBox.XMax = LorlaRel.RTL.__Global.DotStrToFloat( tokenizer.Result[0] ) ;
                                FBoundingBox.YMax = LorlaRel.RTL.__Global.DotStrToFloat( tokenizer.Result[1] ) ;
                            }
                        } finally {
                            obj = tokenizer;
                            LorlaRel.RTL.__Global.FreeObject( ref obj );
                            tokenizer = (DRAROVEL_Tokenizer)obj;
                        }
                    }
                } else if ( node.NodeName == "Style" )  {
                    // A failed style parse is caught here so one bad Style element does not stop
                    // the rest of the layer from parsing.
                    style = new WmtsStyle(  );
                    try {
                        style.Parse( node );
                    } catch (System.Exception) {
                        obj = style;
                        LorlaRel.RTL.__Global.FreeObject( ref obj );
                        style = (WmtsStyle)obj;
                    }

                    FStyle.Add( style );
                } else if ( node.NodeName == "Dimension" )  {
                    dimension = new T_WMTSDimension(  );
                    try {
                        dimension.Parse( node );
                    } catch (System.Exception) {
                        obj = dimension;
                        LorlaRel.RTL.__Global.FreeObject( ref obj );
                        dimension = (T_WMTSDimension)obj;
                    }

                    FDimensions.Add( dimension );
                } else if ( node.NodeName == "Format" )  {
                    FFormats.Add( node.Text );
                } else if ( node.NodeName == "InfoFormat" )  {
                    FInfoFormats.Add( node.Text );
                } else if ( node.NodeName == "TileMatrixSetLink" )  {
                    // Reset for each TileMatrixSetLink element so limits from one link element
                    // never attach to a set from a previous one.
                    link = null;
                    for ( int j = 0; j <= node.ChildNodes.Count - 1 ; j++ )  {
                        // Each TileMatrixSet child starts a new link object; a following
                        // TileMatrixSetLimits sibling is parsed into that same object.
                        if ( node.ChildNodes[ j ].NodeName == "TileMatrixSet" )  {
                            link = new WmtsTileMatrixSetLimits(  );
                            try {
                                link.Parse( node.ChildNodes[ j ] );
                            } catch (System.Exception) {
                                obj = link;
                                LorlaRel.RTL.__Global.FreeObject( ref obj );
                                link = (WmtsTileMatrixSetLimits)obj;
                            }

                            FTileMatrixSetLink.Add( link );
                        } else if ( node.ChildNodes[ j ].NodeName == "TileMatrixSetLimits" )  {
                            // TileMatrixSetLimits appearing before any TileMatrixSet in the same
                            // element has no link to attach to and is skipped.
                            if ( link != null )   {
                                link.Parse( node.ChildNodes[ j ] );
                            }
                        }
                    }
                } else if ( node.NodeName == "ResourceURL" )  {
                    // Both attributes are converted with VarToString and joined with a pipe, so
                    // the pair stays in one string list entry.
                    FResourceURL.Add( LorlaRel.RTL.__Global.VarToString( GetAttribute( node, "format" ) ) + "|" + LorlaRel.RTL.__Global.VarToString( GetAttribute( node, "template" ) ) );
                }
            }
        }

        /// <summary>
        /// Builds a multi-line summary with CRLF line breaks: identifier, title, abstract, the
        /// formats and the TileMatrixSet value of each link. Each format and set name is followed
        /// by one space, so "image/png image/jpeg " ends with a trailing space.
        /// </summary>
        public string Describe()  {
            string text;

            text = "Id : " + this.Identifier + "\r\n" + "Title : " + this.Title + "\r\n" + "Abstract : " + this.Abstract + "\r\n" + "Formats : " ;
            for ( int i = 0; i <= this.Formats.Count - 1 ; i++ )  {
                text = text + this.Formats[ i ] + " ";
            }

            text = text + "\r\n" + "TileMatrixSet : " ;
            // The list is created in the constructor, so the null check only matters if that field
            // is replaced elsewhere.
            var links = this.TileMatrixSetLink;
            if ( links != null )   {
                var enumerator = links.GetEnumerator();
                try {
                    while ( enumerator.MoveNext() ) {
                        var link = enumerator.Current;
                        text = text + link.TileMatrixSet + " ";
                    }
                } finally {
                    enumerator.Dispose();
                }
            }

            return text;
        }

        public string Identifier
        {
            get {return  FIdentifier ; }
        }

        public string Title
        {
            get {return  FTitle ; }
        }

        public string Abstract
        {
            get {return  FAbstract ; }
        }

        public DRAROVEL_Extent WGS84BoundingBox
        {
            get {return  FWGS84BoundingBox ; }
        }

        public DRAROVEL_Extent BoundingBox
        {
            get {return  FBoundingBox ; }
        }

        public LorlaRel.RTL.TStringList Formats
        {
            get {return  FFormats ; }
        }

        public LorlaRel.RTL.TStringList InfoFormats
        {
            get {return  FInfoFormats ; }
        }

        public LorlaRel.RTL.TStringList ResourceURL
        {
            get {return  FResourceURL ; }
        }

        public LorlaRel.RTL.TList<WmtsStyle> Style
        {
            get {return  FStyle ; }
        }

        public LorlaRel.RTL.TList<WmtsTileMatrixSetLimits> TileMatrixSetLink
        {
            get {return  FTileMatrixSetLink ; }
        }

        public LorlaRel.RTL.TList<T_WMTSDimension> Dimensions
        {
            get {return  FDimensions ; }
        }
    }

    /// <summary>
    /// One TileMatrix element of a tile matrix set: its scale, top-left corner, tile size in pixels
    /// and matrix size in tiles.
    /// </summary>
    internal class WMTSTileMatrix : T_WMTSItem      {
        private string FIdentifier;
        private string FTitle;
        private string FAbstract;
        private double FScaleDenominator;
        /// <summary>
        /// Left at its default value unless TopLeftCorner holds exactly two space-separated
        /// numbers.
        /// </summary>
        private LorlaRel.RENNORIX.DRAROVEL_Point FTopLeftCorner;
        private int FTileWidth;
        private int FTileHeight;
        /// <summary>
        /// The matrix sizes are read as 64-bit integers and then cast to uint.
        /// </summary>
        private uint FMatrixWidth;
        private uint FMatrixHeight;

        /// <summary>
        /// Reads scalar values from the TileMatrix element's children; elements that are absent
        /// leave their fields at the type defaults, zero for the numbers.
        /// </summary>
        public void Parse( LorlaRel.XML.IXMLNode parent )  {
            if ( parent == null ) {
                return;
            }

            LorlaRel.XML.IXMLNode node;
            DRAROVEL_Tokenizer tokenizer;

            for ( int i = 0; i <= parent.ChildNodes.Count - 1 ; i++ )  {
                node = parent.ChildNodes[ i ];

                if ( node.NodeName == "ows:Identifier" )  {
                    FIdentifier = node.Text;
                } else if ( node.NodeName == "ows:Title" )  {
                    FTitle = node.Text;
                } else if ( node.NodeName == "ows:Abstract" )  {
                    FAbstract = node.Text;
                } else if ( node.NodeName == "ScaleDenominator" )  {
                    // The scale denominator is read as a double with DotStrToFloat, the same call
                    // used for corner coordinates.
                    FScaleDenominator = LorlaRel.RTL.__Global.DotStrToFloat( node.Text );
                } else if ( node.NodeName == "TopLeftCorner" )  {
                    tokenizer = new DRAROVEL_Tokenizer(  );
                    try {
                        tokenizer.Execute( node.Text, new char[]{ ' ' } );
                        // A corner such as "-20037508.34 20037508.34" gives X and Y in that order;
                        // any other token count leaves the point untouched.
                        if ( tokenizer.Result.Count == 2 )   {
                            FTopLeftCorner.X = LorlaRel.RTL.__Global.DotStrToFloat( tokenizer.Result[0] ) ;
                            FTopLeftCorner.Y = LorlaRel.RTL.__Global.DotStrToFloat( tokenizer.Result[1] ) ;
                        }
                    } finally {
                        object obj = tokenizer;
                        LorlaRel.RTL.__Global.FreeObject( ref obj );
                        tokenizer = (DRAROVEL_Tokenizer)obj;
                    }
                } else if ( node.NodeName == "TileWidth" )  {
                    // Tile sizes use StrToInt, so they share the int range of the TileWidth and
                    // TileHeight properties.
                    FTileWidth = LorlaRel.RTL.__Global.StrToInt( node.Text );
                } else if ( node.NodeName == "TileHeight" )  {
                    FTileHeight = LorlaRel.RTL.__Global.StrToInt( node.Text );
                } else if ( node.NodeName == "MatrixWidth" )  {
                    FMatrixWidth = (uint)LorlaRel.RTL.__Global.StrToInt64( node.Text );
                } else if ( node.NodeName == "MatrixHeight" )  {
                    FMatrixHeight = (uint)LorlaRel.RTL.__Global.StrToInt64( node.Text );
                }
            }
        }

        public string Identifier
        {
            get {return  FIdentifier ; }
        }

        public string Title
        {
            get {return  FTitle ; }
        }

        public string Abstract
        {
            get {return  FAbstract ; }
        }

        public double ScaleDenominator
        {
            get {return  FScaleDenominator ; }
        }

        public DRAROVEL_Point TopLeftCorner
        {
            get {return  FTopLeftCorner ; }
        }

        public int TileWidth
        {
            get {return  FTileWidth ; }
        }

        public int TileHeight
        {
            get {return  FTileHeight ; }
        }

        public uint MatrixWidth
        {
            get {return  FMatrixWidth ; }
        }

        public uint MatrixHeight
        {
            get {return  FMatrixHeight ; }
        }
    }

    /// <summary>
    /// One TileMatrixSet definition: identifier, CRS text and its ordered list of tile matrices.
    /// </summary>
    internal class WMTSTileMatrixSet : T_WMTSItem      {
        private string FIdentifier;
        private string FTitle;
        private string FAbstract;
        private string FSupportedCRS;
        private LorlaRel.RTL.TList<WMTSTileMatrix> FTileMatrix;

        public WMTSTileMatrixSet()   {
            FTileMatrix = new LorlaRel.RTL.TList<WMTSTileMatrix>();
        }

        /// <summary>
        /// Reads the set's text fields and builds one WMTSTileMatrix per TileMatrix child, kept in
        /// document order.
        /// </summary>
        public void Parse( LorlaRel.XML.IXMLNode parent )  {
            if ( parent == null ) {
                return;
            }

            LorlaRel.XML.IXMLNode node;
            WMTSTileMatrix matrix;

            for ( int i = 0; i <= parent.ChildNodes.Count - 1 ; i++ )  {
                node = parent.ChildNodes[ i ];

                if ( node.NodeName == "ows:Identifier" )  {
                    FIdentifier = node.Text;
                } else if ( node.NodeName == "ows:Title" )  {
                    FTitle = node.Text;
                } else if ( node.NodeName == "ows:Abstract" )  {
                    FAbstract = node.Text;
                } else if ( node.NodeName == "ows:SupportedCRS" )  {
                    FSupportedCRS = node.Text;
                } else if ( node.NodeName == "TileMatrix" )  {
                    matrix = new WMTSTileMatrix(  );
                    try {
                        matrix.Parse( node );
                        // The matrix is added only after Parse returns, so a matrix whose parse
                        // throws is freed and left out of the list.
                        FTileMatrix.Add( matrix );
                    } catch (System.Exception) {
                        object obj = matrix;
                        LorlaRel.RTL.__Global.FreeObject( ref obj );
                        matrix = (WMTSTileMatrix)obj;
                    }
                }
            }
        }

        public string Identifier
        {
            get {return  FIdentifier ; }
        }

        public string Title
        {
            get {return  FTitle ; }
        }

        public string Abstract
        {
            get {return  FAbstract ; }
        }

        public string SupportedCRS
        {
            get {return  FSupportedCRS ; }
        }

        public LorlaRel.RTL.TList<WMTSTileMatrix> TileMatrix
        {
            get {return  FTileMatrix ; }
        }
    }

    /// <summary>
    /// The Contents section: all layers and all tile matrix set definitions.
    /// </summary>
    internal class WMTSContents : T_WMTSItem      {
        private LorlaRel.RTL.TList<WMTSLayer> FLayers;
        private LorlaRel.RTL.TList<WMTSTileMatrixSet> FTileMatrixSet;

        public WMTSContents()   {
            FLayers = new LorlaRel.RTL.TList<WMTSLayer>();
            FTileMatrixSet = new LorlaRel.RTL.TList<WMTSTileMatrixSet>();
        }

        /// <summary>
        /// Builds one object per Layer and per TileMatrixSet child; an element whose Parse throws
        /// is freed and not added, and parsing continues with the next child.
        /// </summary>
        public void Parse( LorlaRel.XML.IXMLNode parent )  {
            if ( parent == null ) {
                return;
            }

            LorlaRel.XML.IXMLNode node;
            WMTSLayer layer;
            WMTSTileMatrixSet matrixSet;
            object obj;

            for ( int i = 0; i <= parent.ChildNodes.Count - 1 ; i++ )  {
                node = parent.ChildNodes[ i ];

                if ( node.NodeName == "Layer" )  {
                    layer = new WMTSLayer(  );
                    try {
                        layer.Parse( node );
                        FLayers.Add( layer );
                    } catch (System.Exception) {
                        obj = layer;
                        LorlaRel.RTL.__Global.FreeObject( ref obj );
                        layer = (WMTSLayer)obj;
                    }
                } else if ( node.NodeName == "TileMatrixSet" )  {
                    matrixSet = new WMTSTileMatrixSet(  );
                    try {
                        matrixSet.Parse( node );
                        FTileMatrixSet.Add( matrixSet );
                    } catch (System.Exception) {
                        obj = matrixSet;
                        LorlaRel.RTL.__Global.FreeObject( ref obj );
                        matrixSet = (WMTSTileMatrixSet)obj;
                    }
                }
            }
        }

        public LorlaRel.RTL.TList<WMTSLayer> Layers
        {
            get {return  FLayers ; }
        }

        public LorlaRel.RTL.TList<WMTSTileMatrixSet> TileMatrixSet
        {
            get {return  FTileMatrixSet ; }
        }
    }

    /// <summary>
    /// Root of the parsed capabilities, with one object per section created up front.
    /// </summary>
    internal class WMTSCapabilities : T_WMTSItem      {
        private WmtsServiceIdentification FServiceIdentification;
        private WmtsServiceProvider FServiceProvider;
        private WmtsOperationsMetadata FOperationsMetadata;
        private WMTSContents FContents;

        public WMTSCapabilities()   {
            FServiceIdentification = new WmtsServiceIdentification();
            FServiceProvider = new WmtsServiceProvider();
            FOperationsMetadata = new WmtsOperationsMetadata();
            FContents = new WMTSContents();
        }

        /// <summary>
        /// Each section element is parsed into the object created in the constructor, so a repeated
        /// section parses into the same object again rather than replacing it.
        /// </summary>
        public void Parse( LorlaRel.XML.IXMLNode parent )  {
            if ( parent == null ) {
                return;
            }

            LorlaRel.XML.IXMLNode node;

            for ( int i = 0; i <= parent.ChildNodes.Count - 1 ; i++ )  {
                node = parent.ChildNodes[ i ];

                if ( node.NodeName == "ows:ServiceIdentification" )  {
                    FServiceIdentification.Parse( node );
                } else if ( node.NodeName == "ows:ServiceProvider" )  {
                    FServiceProvider.Parse( node );
                } else if ( node.NodeName == "ows:OperationsMetadata" )  {
                    FOperationsMetadata.Parse( node );
                } else if ( node.NodeName == "Contents" )  {
                    FContents.Parse( node );
                }
            }
        }

        public WmtsServiceIdentification ServiceIdentification
        {
            get {return  FServiceIdentification ; }
        }

        public WmtsServiceProvider ServiceProvider
        {
            get {return  FServiceProvider ; }
        }

        public WmtsOperationsMetadata OperationsMetadata
        {
            get {return  FOperationsMetadata ; }
        }

        public WMTSContents Contents
        {
            get {return  FContents ; }
        }
    }

    /// <summary>
    /// Loads a capabilities document from a URL or stream and exposes the parsed result, request
    /// settings, the last error and the layer and tile matrix set chosen by callers.
    /// </summary>
    internal class WMTSService     {
        /// <summary>
        /// Shared by Load and LoadAsync; each load replaces its content before ParseDocument reads
        /// it.
        /// </summary>
        private LorlaRel.XML.IXMLDocument FDocument;
        private WMTSCapabilities FCapabilities;
        private string FUserAgent;
        private string FReferer;
        private string FHeaders;
        private string FUserName;
        private string FUserPass;
        private string FProxyUrl;
        private int FTimeOut;
        /// <summary>
        /// Empty after a successful load; set to a server exception message or an HTTP status text
        /// otherwise.
        /// </summary>
        private string FError;
        /// <summary>
        /// Plain storage: neither Load nor ParseDocument sets these two properties.
        /// </summary>
        private WMTSLayer FActiveLayer;
        private WMTSTileMatrixSet FActiveTileMatrixSet;

        /// <summary>
        /// Dispatches on the root element name of the loaded document; a root with any other name,
        /// for example one carrying a namespace prefix, changes neither Capabilities nor Error.
        /// </summary>
        internal void ParseDocument()  {
            var root = this.FDocument.DocumentElement;
            if ( root == null )   {
                return;
            }

            if ( root.NodeName == "Capabilities" )  {
                object obj = FCapabilities;
                LorlaRel.RTL.__Global.FreeObject( ref obj );
                FCapabilities = (WMTSCapabilities)obj;
                // The previous capabilities are freed and replaced before parsing, so results from
                // an earlier load never mix with the new ones.
                FCapabilities = new WMTSCapabilities(  );
                FCapabilities.Parse( root );
            } else if ( root.NodeName == "ExceptionReport" || root.NodeName == "ServiceExceptionReport" )  {
                // Builds the error from a resource message and the text of the first
                // Exception/ExceptionText element; Capabilities keeps its previous value in this
                // case.
                FError = LorlaRel.RTL.__Global.Format( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ERR_SERVER_ERROR ), new object[]{ root.ChildNodes["Exception"].ChildNodes["ExceptionText"].Text } );
            }
        }

        /// <summary>
        /// Starts with an empty capabilities object, so Capabilities is usable before any load.
        /// </summary>
        public WMTSService()   {
            this.FDocument = new LorlaRel.XML.DRAROVEL_XMLDocument(  );
            this.FDocument.ParseOptions = 4;
            this.FCapabilities = new WMTSCapabilities(  );
            this.FTimeOut = 40000;
        }

        /// <summary>
        /// Uses the given stream when one is passed, otherwise fetches ProxyUrl followed by path.
        /// When ProxyUrl is unset the null prefix adds nothing, so the request goes to path alone.
        /// </summary>
        public void Load( string path, System.IO.Stream xml = null )  {
            var self = this;
            // Cleared first so a value left from an earlier call does not remain after this call
            // succeeds.
            this.FError = "";
            LorlaRel.RENNORIX.DRAROVEL_HttpResponse response = default( LorlaRel.RENNORIX.DRAROVEL_HttpResponse );

            if ( xml == null )   {
                response.Stream = null;
                try {
                    // The request waits for TimeOut, 40000 unless set.
                    response = LorlaRel.RENNORIX.DRAROVEL_WebUtils.HttpFetch(this.FProxyUrl + path, null, null, true, this.FTimeOut, this.FUserAgent, this.FReferer, this.FUserName, this.FUserPass, true, this.FHeaders);
                    // Only status 200 is loaded into the document; any other status records
                    // "headers (status)" in Error and returns before ParseDocument, so
                    // Capabilities keeps its previous value.
                    if ( response.Status == 200 )   {
                        this.FDocument.LoadFromStream( response.Stream, LorlaRel.XML.TXMLEncodingType.xetUnknown );
                    } else {
                        this.FError = LorlaRel.RTL.__Global.Format( "%s (%d)", new object[]{ response.Headers, response.Status } );
                        return ;
                    }
                } finally {
                    // Runs on both the success and the error return, releasing the fetched stream.
                    object obj = response.Stream;
                    LorlaRel.RTL.__Global.FreeObject( ref obj );
                    response.Stream = (System.IO.Stream)obj;
                }
            } else {
                // A caller-supplied stream is read but not freed here; the caller keeps ownership
                // of it.
                this.FDocument.LoadFromStream( xml, LorlaRel.XML.TXMLEncodingType.xetUnknown );
            }

            // Reached only after a document was loaded, either from the response or from the
            // caller's stream.
            self.ParseDocument();
        }

        /// <summary>
        /// Same steps as Load, run on the thread pool. Completion of the returned task is the
        /// signal that loading ended, and Error says whether it failed. Load and LoadAsync on one
        /// instance write the same document and capabilities fields.
        /// </summary>
        public Task<IGIS_AsyncResult> LoadAsync( string path, System.IO.Stream xml = null )  {
            var self = this;
            return Task.Run<IGIS_AsyncResult>( async() => {
                // This result object is returned as created; the code here sets nothing on it, on
                // either success or failure.
                IGIS_AsyncResult res = new DRAROVEL_AsyncResult(  );
                self.FError = "";

                if ( xml == null )   {
                    DRAROVEL_HttpResponseEx response = null;
                    try {
                        // Unlike Load, the Headers value is not sent; the last argument is null.
                        IGIS_AsyncResult fetched = await LorlaRel.RENNORIX.DRAROVEL_WebUtils.HttpFetchAsync(self.FProxyUrl + path, null, null, true, self.FTimeOut, self.FUserAgent, self.FReferer, self.FUserName, self.FUserPass, true, null);
                        response = fetched.Data.Obj as DRAROVEL_HttpResponseEx;
                        // If the fetch result is not a DRAROVEL_HttpResponseEx, response is null and
                        // this dereference throws inside the task.
                        if ( response.Status == 200 )   {
                            self.FDocument.LoadFromStream( response.Stream, LorlaRel.XML.TXMLEncodingType.xetUnknown );
                        } else {
                            self.FError = LorlaRel.RTL.__Global.Format( "%s (%d)", new object[]{ response.Headers, response.Status } );
                            return res;
                        }
                    } finally {
                        // Releases the fetched stream on both the success and the non-200 path,
                        // then clears the reference.
                        LorlaRel.RTL.__Global.FreeObjectNotNil( response.Stream );
                        response.Stream = null;
                    }
                } else {
                    self.FDocument.LoadFromStream( xml, LorlaRel.XML.TXMLEncodingType.xetUnknown );
                }

                // Replaces Capabilities on the task's thread, so callers should read Capabilities
                // only after the task completes.
                self.ParseDocument();

                return res;
            } );
        }

        public string UserAgent
        {
            get {return  FUserAgent ; }
            set {FUserAgent = value ; }
        }

        public string Referer
        {
            get {return  FReferer ; }
            set {FReferer = value ; }
        }

        public string Headers
        {
            get {return  FHeaders ; }
            set {FHeaders = value ; }
        }

        public string UserName
        {
            get {return  FUserName ; }
            set {FUserName = value ; }
        }

        public string UserPass
        {
            get {return  FUserPass ; }
            set {FUserPass = value ; }
        }

        /// <summary>
        /// Used as a plain string prefix: the request URL is ProxyUrl + path, with no separator or
        /// encoding added.
        /// </summary>
        public string ProxyUrl
        {
            get {return  FProxyUrl ; }
            set {FProxyUrl = value ; }
        }

        public int TimeOut
        {
            get {return  FTimeOut ; }
            set {FTimeOut = value ; }
        }

        /// <summary>
        /// Read-only; set only by Load, LoadAsync and ParseDocument.
        /// </summary>
        public string Error
        {
            get {return  FError ; }
        }

        public WMTSCapabilities Capabilities
        {
            get {return  FCapabilities ; }
        }

        /// <summary>
        /// Set by callers, for example to one entry of Capabilities.Contents.Layers.
        /// </summary>
        public WMTSLayer ActiveLayer
        {
            get {return  FActiveLayer ; }
            set {FActiveLayer = value ; }
        }

        public WMTSTileMatrixSet ActiveTileMatrixSet
        {
            get {return  FActiveTileMatrixSet ; }
            set {FActiveTileMatrixSet = value ; }
        }
    }

}
