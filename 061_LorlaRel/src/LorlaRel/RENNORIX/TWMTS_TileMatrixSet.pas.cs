/*
 * Reads one TileMatrixSet element: its identifier, title, abstract, supported CRS and its list of
 * TileMatrix entries. Read sends each child through an else-if chain by name, and the text fields
 * keep the last value seen. Each TileMatrix child gets its own reader. An entry whose Read throws
 * is disposed and dropped and the loop continues, so the list holds only entries read without an
 * exception, in document order.
 */
using System;
using LorlaRel.XML;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{

    /// <summary>
    /// TileMatrixSet
    /// </summary>
    internal class TWMTS_TileMatrixSet :  TWMTS_MetadataReader
    {
        internal String FIdentifier;
        internal String FTitle;
        internal String FAbstract;
        /// <summary>
        /// Raw text of ows:SupportedCRS; it is not parsed here.
        /// </summary>
        internal String FSupportedCRS;

        /// <summary>
        /// Filled only by Read, with one entry for each TileMatrix child that was read without an
        /// exception.
        /// </summary>
        internal TList<TWMTS_TileMatrix> FTileMatrixs;
       
        /// <summary>
        /// Create an instance.
        /// </summary>
        public TWMTS_TileMatrixSet( )
        {
            FTileMatrixs = new TList<TWMTS_TileMatrix>();
        }

        /// <summary>
        /// Read XML node tree.
        /// </summary>
        /// <param name="_node">
        /// Xml sub-tree
        /// </param>
        public void Read( IXMLNode _node )
        {
            // A null node leaves the list empty and the strings null.
            if ( _node == null ) return;

            foreach( IXMLNode node in _node.ChildNodes )
            {
                if ( node.NodeName == "ows:Identifier" )
                {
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
                else if ( node.NodeName == "ows:SupportedCRS" )
                {
                    FSupportedCRS = node.Text;
                }
                else if ( node.NodeName == "TileMatrix" )
                {
                    TWMTS_TileMatrix tm = new TWMTS_TileMatrix();
                    try
                    {
                        tm.Read( node );
                        // Added only after Read returns, so a failing entry never appears in
                        // TileMatrixs.
                        FTileMatrixs.Add( tm );
                    }
                    catch( Exception)
                    {
                        tm.Dispose();
                    }
                }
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
        /// Title.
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
        /// SupportedCRS.
        /// </summary>
        public String SupportedCRS
        {
            get
            {
                return FSupportedCRS;
            }
        }
        /// <summary>
        /// TileMatrix.
        /// </summary>
        public TList<TWMTS_TileMatrix> TileMatrixs
        {
            get
            {
                return FTileMatrixs;
            }
        }
    }
}
