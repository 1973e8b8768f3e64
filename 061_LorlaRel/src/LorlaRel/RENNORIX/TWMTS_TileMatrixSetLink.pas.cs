/*
 * Reads one TileMatrixSetLink of a layer: the name of the tile matrix set it uses and any
 * per-level limits. Read takes the TileMatrixSet text. It then goes one level down into each
 * TileMatrixSetLimits block and reads every TileMatrixLimits child with its own reader. A reader
 * that throws is disposed and skipped. TWMTS_Layer.GetInfo prints the TileMatrixSet name.
 */
using System;
using LorlaRel.XML;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{

    /// <summary>
    /// TileMatrixSetLink
    /// </summary>
    internal class TWMTS_TileMatrixSetLink :  TWMTS_MetadataReader
    {
        /// <summary>
        /// Raw element text; it stays null when the element is missing.
        /// </summary>
        internal String FTileMatrixSet;
        /// <summary>
        /// Collected across all TileMatrixSetLimits blocks, in document order.
        /// </summary>
        internal TList<TWMTS_TileMatrixLimits>  FLimits;

        /// <summary>
        /// Create an instance.
        /// </summary>
        public TWMTS_TileMatrixSetLink( )
        {
            FLimits = new TList<TWMTS_TileMatrixLimits>();
        }

        /// <summary>
        /// Read XML node tree.
        /// </summary>
        /// <param name="_node">
        /// Xml sub-tree
        /// </param>
        public void Read( IXMLNode _node )
        {
            // A null node leaves the name null and the limits list empty.
            if ( _node == null ) return;

            foreach( IXMLNode node in _node.ChildNodes )
            {
                if ( node.NodeName == "TileMatrixSet" )
                {
                    FTileMatrixSet = node.Text;
                }
                else if ( node.NodeName == "TileMatrixSetLimits" )
                {
                    // Only TileMatrixLimits children are read; other children of the limits block
                    // are ignored.
                    foreach( IXMLNode node2 in node.ChildNodes )
                    {
                        if ( node2.NodeName == "TileMatrixLimits" )
                        {
                            TWMTS_TileMatrixLimits tml = new TWMTS_TileMatrixLimits();
                            try
                            {
                                tml.Read( node2 );
                                // Added only after Read returns without an exception.
                                FLimits.Add( tml );
                            }
                            catch( Exception )
                            {
                                tml.Dispose();
                            }
                        }
                    }
                }
            }
        }
         /// <summary>
        /// TileMatrixSet.
        /// </summary>
        public String TileMatrixSet
        {
            get
            {
                return FTileMatrixSet;
            }
        }
        /// <summary>
        /// TileMatrixLimits.
        /// </summary>
        public TList<TWMTS_TileMatrixLimits> Limits
        {
            get
            {
                return FLimits;
            }
        }
    }
}
