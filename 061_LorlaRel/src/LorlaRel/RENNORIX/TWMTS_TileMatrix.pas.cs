/*
 * Reads one TileMatrix element: an identifier, a scale denominator, a top-left corner, a tile size
 * and a matrix size. Read tests every child against each name in turn, so a repeated element
 * overwrites the earlier value. Number conversions are not caught here. An exception from any of
 * them makes TWMTS_TileMatrixSet.Read dispose this object and leave it out of its list.
 */
using System;

using LorlaRel.XML;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// TileMatrix reader.
    /// </summary>
    internal class TWMTS_TileMatrix : TWMTS_MetadataReader
    {
        internal String FIdentifier;
        internal String FTitle;
        internal String FAbstract;
        /// <summary>
        /// The numeric fields have no constructor; any with no matching element keep their default
        /// of zero, and the strings above stay null.
        /// </summary>
        internal double FScaleDenominator;
        internal DRAROVEL_Point FTopLeftCorner;
        internal int FTileWidth;
        internal int FTileHeight;
        internal uint FMatrixWidth;
        internal uint FMatrixHeight;

        /// <summary>
        /// Read XML node tree.
        /// </summary>
        /// <param name="_node">
        /// Xml sub-tree
        /// </param>
        public void Read( IXMLNode _node )
        {
            if ( _node == null ) return;

            foreach ( IXMLNode node in _node.ChildNodes )
            {
                if ( node.NodeName == "ows:Identifier" )
                    FIdentifier = node.Text;

                if ( node.NodeName == "ows:Title" )
                    FTitle = node.Text;

                if ( node.NodeName == "ows:Abstract" )
                    FAbstract = node.Text;

                // The element text is passed as it is to DotStrToFloat.
                if ( node.NodeName == "ScaleDenominator" )
                    FScaleDenominator = LorlaRel.RTL.__Global.DotStrToFloat(node.Text);

                if ( node.NodeName == "TopLeftCorner" )
                {
                    DRAROVEL_Tokenizer tt = new DRAROVEL_Tokenizer();
                    try
                    {
                        // Text is split on spaces, so "-20037508.34 20037508.34" gives X
                        // -20037508.34 and Y 20037508.34, in the order the document lists them.
                        // Anything other than two parts leaves the corner unchanged.
                        tt.Execute( node.Text , new char[] { ' ' } );
                        if ( tt.Result.Count == 2 )
                        {
                            FTopLeftCorner.X = LorlaRel.RTL.__Global.DotStrToFloat( tt.Result[ 0 ] );
                            FTopLeftCorner.Y = LorlaRel.RTL.__Global.DotStrToFloat( tt.Result[ 1 ] );
                        }
                    }
                    finally
                    {
                        tt.Dispose();
                    }
                }

                // Tile sizes come straight from StrToInt, so "256" gives 256.
                if ( node.NodeName == "TileWidth" )
                    FTileWidth = LorlaRel.RTL.__Global.StrToInt( node.Text );

                if ( node.NodeName == "TileHeight" )
                    FTileHeight = LorlaRel.RTL.__Global.StrToInt( node.Text );

                // Parsed as a 64-bit value and then cast. In the default unchecked context the
                // cast keeps only the low 32 bits, so "-1" reads back as 4294967295.
                if ( node.NodeName == "MatrixWidth" )
                    FMatrixWidth = (uint) LorlaRel.RTL.__Global.StrToInt64(node.Text);

                // Same conversion as MatrixWidth, with the same wrap for values outside the uint
                // range.
                if ( node.NodeName == "MatrixHeight" )
                    FMatrixHeight = (uint) LorlaRel.RTL.__Global.StrToInt64(node.Text);

            }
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
        /// ScaleDenominator.
        /// </summary>
        public double ScaleDenominator
        {
            get
            {
                return FScaleDenominator;
            }
        }
        /// <summary>
        /// TopLeftCorner.
        /// </summary>
        public DRAROVEL_Point TopLeftCorner
        {
            get
            {
                return FTopLeftCorner;
            }
        }
        /// <summary>
        /// TileWidth.
        /// </summary>
        public int TileWidth
        {
            get
            {
                return FTileWidth;
            }
        }
        /// <summary>
        /// TileHeight.
        /// </summary>
        public int TileHeight
        {
            get
            {
                return FTileHeight;
            }
        }
        /// <summary>
        /// MatrixWidth.
        /// </summary>
        public uint MatrixWidth
        {
            get
            {
                return FMatrixWidth;
            }
        }
        /// <summary>
        /// MatrixHeight.
        /// </summary>
        public uint MatrixHeight
        {
            get
            {
                return FMatrixHeight;
            }
        }
    }
}
