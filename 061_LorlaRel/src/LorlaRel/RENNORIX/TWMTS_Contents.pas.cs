/*
 * Collects the Layer and TileMatrixSet entries of the Contents section into two lists, in document
 * order. Each entry gets a fresh reader. If that reader's Read throws, the reader is disposed and
 * left out, and the loop goes on with the next child, so one bad entry does not lose the rest. The
 * lists are only appended to, never cleared.
 */
using System;

using LorlaRel.XML;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// WMTS Contents reader.
    /// </summary>
    internal class TWMTS_Contents : TWMTS_MetadataReader
    {
        /// <summary>
        /// Filled only by Read; the list objects themselves stay the same for the life of this
        /// reader.
        /// </summary>
        internal TList<TWMTS_Layer> FLayers;
        internal TList<TWMTS_TileMatrixSet> FTileMatrixSet;

        /// <summary>
        /// Create an instance.
        /// </summary>
        public TWMTS_Contents()
        {
            FLayers = new TList<TWMTS_Layer>();
            FTileMatrixSet = new TList<TWMTS_TileMatrixSet>();
        }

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
                if ( node.NodeName == "Layer" )
                {
                   TWMTS_Layer l = new TWMTS_Layer();
                   try
                   {
                       l.Read( node );
                       // Added only after Read returns, so a layer that fails part way is never
                       // listed.
                       FLayers.Add( l );
                   }
                   catch( Exception )
                   {
                       l.Dispose();
                   }
                }

                if ( node.NodeName == "TileMatrixSet" )
                {
                   TWMTS_TileMatrixSet tms = new TWMTS_TileMatrixSet();
                   try
                   {
                       tms.Read( node );
                       // Same rule as for layers: a matrix set whose Read throws is disposed and
                       // skipped.
                       FTileMatrixSet.Add( tms );       
                   }
                   catch( Exception )
                   {
                       tms.Dispose();
                   }
                }
            }
        }
        /// <summary>
        /// Layers.
        /// </summary>
        public TList<TWMTS_Layer> Layers
        {
            get
            {
                return FLayers;
            }
        }
        /// <summary>
        /// TileMatrixSet.
        /// </summary>
        public TList<TWMTS_TileMatrixSet> TileMatrixSet
        {
            get
            {
                return FTileMatrixSet;
            }
        }
   }
}
