/*
 * Reads one Layer element of the capabilities Contents: its text fields, two bounding boxes,
 * styles, dimensions, formats, tile matrix set links and resource URL templates. Read checks each
 * child against a chain of names. Single-value fields keep the last value seen, and list fields
 * grow in document order. Nested parts are read by their own reader classes. GetInfo turns the
 * main fields into a multi-line summary string.
 */
using System;

using LorlaRel.XML;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// WMTS Layer reader.
    /// </summary>
    internal class TWMTS_Layer : TWMTS_MetadataReader
    {
        internal String FIdentifier;
        internal String FTitle;
        internal String FAbstract;
        /// <summary>
        /// Starts as the GisNoWorld value and changes only where a corner string splits into
        /// exactly two parts.
        /// </summary>
        internal DRAROVEL_Extent FWGS84BoundingBox;
        internal DRAROVEL_Extent FBoundingBox;
        internal TStringList FFormats;
        internal TStringList FInfoFormats;
        /// <summary>
        /// Each entry is "format|template", built from one ResourceURL element's attributes.
        /// </summary>
        internal TStringList  FResourceURL;
        internal TList<TWMTS_Style> FStyle;
        internal TList<TWMTS_TileMatrixSetLink> FTileMatrixSetLink;
        internal TList<TWMTS_Dimension> FDimensions;

        /// <summary>
        /// Create an instance.
        /// </summary>
        public TWMTS_Layer()
        {
            FFormats = new TStringList();
            FInfoFormats = new TStringList();
            FResourceURL = new TStringList();
            FTileMatrixSetLink = new TList<TWMTS_TileMatrixSetLink>();
            FStyle = new TList<TWMTS_Style>();
            FDimensions = new TList<TWMTS_Dimension>();
            // Both boxes start from GisNoWorld, so a layer with no bounding box elements reads
            // back as whatever GisNoWorld returns.
            FWGS84BoundingBox = __Global.GisNoWorld();
            FBoundingBox = __Global.GisNoWorld();
        }

        /// <summary>
        /// Read XML node tree.
        /// </summary>
        /// <param name="_node">
        /// Xml sub-tree
        /// </param>
        public void Read( IXMLNode _node )
        {
            // A null node leaves every field as the constructor set it.
            if ( _node == null ) return;

            foreach( IXMLNode node in _node.ChildNodes )
            {
                if ( node.NodeName == "ows:Identifier" )
                {
                    // Identifier, Title and Abstract keep the last occurrence if the element
                    // repeats.
                    FIdentifier = node.Text;
                }
                else if ( node.NodeName == "ows:Title" )
                {
                    FTitle = node.Text;
                }
                else if ( node.NodeName == "ows:Abstract" )
                {
                    FAbstract = node.Text;
                }
                else if ( node.NodeName == "ows:WGS84BoundingBox" )
                {
                    DRAROVEL_Tokenizer tt = new DRAROVEL_Tokenizer();
                    try
                    {
                        // Corners are split on spaces, so "-180 -85.05" sets XMin to -180 and YMin
                        // to -85.05. A corner with one or three parts is ignored, and that side
                        // keeps its earlier value.
                        tt.Execute( getVal( node, "ows:LowerCorner" ) , new char[] { ' ' } );
                        if ( tt.Result.Count == 2 )
                        {
                            FWGS84BoundingBox.XMin = LorlaRel.RTL.__Global.DotStrToFloat( tt.Result[0] );
                            FWGS84BoundingBox.YMin = LorlaRel.RTL.__Global.DotStrToFloat( tt.Result[1] );
                        }

                        // UpperCorner is handled the same way and sets XMax and YMax.
                        tt.Execute( getVal( node, "ows:UpperCorner" ) , new char[] { ' ' } );
                        if ( tt.Result.Count == 2 )
                        {
                            FWGS84BoundingBox.XMax = LorlaRel.RTL.__Global.DotStrToFloat( tt.Result[0] );
                            FWGS84BoundingBox.YMax = LorlaRel.RTL.__Global.DotStrToFloat( tt.Result[1] );
                        }
                    }
                    finally
                    {
                        // Disposed even when a float conversion throws. That exception leaves
                        // Read, and TWMTS_Contents then drops the whole layer.
                        tt.Dispose();
                    }
                }
                else if ( node.NodeName == "ows:BoundingBox" )
                {
                    DRAROVEL_Tokenizer tt = new DRAROVEL_Tokenizer();
                    try
                    {
                        // Same handling as the WGS84 box, but the values go into FBoundingBox.
                        tt.Execute( getVal( node, "ows:LowerCorner" ) , new char[] { ' ' } );
                        if ( tt.Result.Count == 2 )
                        {
                            FBoundingBox.XMin = LorlaRel.RTL.__Global.DotStrToFloat( tt.Result[0] );
                            FBoundingBox.YMin = LorlaRel.RTL.__Global.DotStrToFloat( tt.Result[1] );
                        }

                        tt.Execute( getVal( node, "ows:UpperCorner" ) , new char[] { ' ' } );
                        if ( tt.Result.Count == 2 )
                        {
                            FBoundingBox.XMax = LorlaRel.RTL.__Global.DotStrToFloat( tt.Result[0] );
                            FBoundingBox.YMax = LorlaRel.RTL.__Global.DotStrToFloat( tt.Result[1] );
                        }
                    }
                    finally
                    {
                        tt.Dispose();
                    }
                }
                else if ( node.NodeName == "Style" )
                {
                    // Each Style child adds one entry to FStyle, in document order.
                    TWMTS_Style s = new TWMTS_Style();
                    try
                    {
                        s.Read( node );
                    }
                    catch( Exception )
                    {
                        s.Dispose();
                    }
                    FStyle.Add( s );
                }
                else if ( node.NodeName == "Dimension" )
                {
                    // Each Dimension child adds one entry to FDimensions, in document order.
                    TWMTS_Dimension d = new TWMTS_Dimension();
                    try
                    {
                        d.Read( node );
                    }
                    catch( Exception )
                    {
                        d.Dispose();
                    }
                    FDimensions.Add( d );
                }
                else if ( node.NodeName == "Format" )
                {
                   // Formats are kept as raw text, in order and with duplicates.
                   FFormats.Add( node.Text );
                }
                else if ( node.NodeName == "InfoFormat" )
                {
                    FInfoFormats.Add( node.Text );
                }
                else if ( node.NodeName == "TileMatrixSetLink" )
                {
                    // Each TileMatrixSetLink child adds one entry, in document order.
                    TWMTS_TileMatrixSetLink tsl = new TWMTS_TileMatrixSetLink();
                    try
                    {
                        tsl.Read( node );
                    }
                    catch( Exception )
                    {
                        tsl.Dispose();
                    }
                    FTileMatrixSetLink.Add( tsl ); 
                }
                else if ( node.NodeName == "ResourceURL" )
                {
                    // Both attributes pass through VarToString and are joined with a bar. Format
                    // "image/png" with template "{TileMatrix}/{TileRow}/{TileCol}.png" gives
                    // "image/png|{TileMatrix}/{TileRow}/{TileCol}.png", so callers must split on
                    // the bar to get the two values back.
                    FResourceURL.Add( LorlaRel.RTL.__Global.VarToString( getAttr( node, "format" ) ) + "|" + LorlaRel.RTL.__Global.VarToString( getAttr( node, "template" ) ) );
                }
            }
        }       
        /// <summary>
        /// Builds a text summary with CRLF line breaks. Each format and each linked matrix set name
        /// is followed by one space, so formats image/png and image/jpeg give the line "Formats :
        /// image/png image/jpeg " with a trailing space.
        /// </summary>
        public String GetInfo()
        {
            String str;
            int i;

            str = "Id : " + Identifier + "\r\nTitle : " + Title + "\r\nAbstract : " + Abstract + "\r\nFormats : ";
            for ( i = 0; i <= Formats.Count - 1; i++ )
            {
                str += Formats[i] + " ";
            }

            str += "\r\nTileMatrixSet : ";
            // Lists the TileMatrixSet name of each link in the order the links were read.
            if ( TileMatrixSetLink != null )
                foreach( TWMTS_TileMatrixSetLink item in TileMatrixSetLink )
                    str += item.TileMatrixSet + " ";
 
            return str;
        }
        /// <summary>
        /// WMTS identifier.
        /// </summary>
        public String Identifier
        {
            get
            {
                return FIdentifier;
            }
        }
        /// <summary>
        /// Layer Title.
        /// </summary>
        public String Title
        {
            get
            {
                return FTitle;
            }
        }
        /// <summary>
        /// Abstract.
        /// </summary>
        public String Abstract
        {
            get
            {
                return FAbstract;
            }
        }
        /// <summary>
        /// Extent in WGS84.
        /// </summary>
        public DRAROVEL_Extent WGS84BoundingBox
        {
            get
            {
                return FWGS84BoundingBox;
            }
        }
        /// <summary>
        /// Extents.
        /// </summary>
        public DRAROVEL_Extent BoundingBox
        {
            get
            {
                return FBoundingBox;
            }
        }
        /// <summary>
        /// Formats.
        /// </summary>
        public TStringList Formats
        {
            get
            {
                return FFormats;
            }
        }
        /// <summary>
        /// InfoFormats.
        /// </summary>
        public TStringList InfoFormats
        {
            get
            {
                return FInfoFormats;
            }
        }
        /// <summary>
        /// ResourceURL definition.
        /// </summary>
        public TStringList ResourceURL
        {
            get
            {
                return  FResourceURL;
            }
        }
        /// <summary>
        ///  Styles.
        /// </summary>
        public TList<TWMTS_Style> Style
        {
            get
            {
                return FStyle;
            }
        }
        /// <summary>
        /// TileMatrixSetLink.
        /// </summary>
        public TList<TWMTS_TileMatrixSetLink> TileMatrixSetLink
        {
            get
            {
                return FTileMatrixSetLink;
            }
        }
        /// <summary>
        /// Dimensions.
        /// </summary>
        public TList<TWMTS_Dimension> Dimensions
        {
            get
            {
                return FDimensions;
            }
        }
    }
}
