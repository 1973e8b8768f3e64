/*
 * Reads the top level of a WMTS capabilities document by passing each known section to its own
 * reader object. Read walks only the direct children of the root node it is given, which
 * TWMTS.parseCapabilities supplies. Names are matched exactly, including the "ows:" prefix on the
 * three service sections, while Contents is matched with no prefix. The four section readers are
 * built in the constructor, so the properties return an object even when the document lacks that
 * section.
 */
using LorlaRel.XML;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// WMTS Capabilities reader.
    /// </summary>
    internal class TWMTS_Capabilities : TWMTS_MetadataReader
    {
        /// <summary>
        /// Section readers, each filled in place by its own Read and never replaced after
        /// construction.
        /// </summary>
        internal TWMTS_ServiceIdentification FServiceIdentification;
        internal TWMTS_ServiceProvider FServiceProvider;
        internal TWMTS_OperationsMetadata FOperationsMetadata;
        internal TWMTS_Contents FContents;

        /// <summary>
        /// Create an instance.
        /// </summary>
        public TWMTS_Capabilities()
        {
            FServiceIdentification = new TWMTS_ServiceIdentification();
            FServiceProvider = new TWMTS_ServiceProvider();
            FOperationsMetadata = new TWMTS_OperationsMetadata();
            FContents = new TWMTS_Contents();
        }

        /// <summary>
        /// Read XML node tree.
        /// </summary>
        /// <param name="_node">
        /// Xml sub-tree
        /// </param>
        public void Read( IXMLNode _node )
        {
            // A null root leaves all four sections as they were constructed.
            if ( _node == null ) return;
 
            // Children with any other name are skipped. A section that appears more than once is
            // read again into the same object, in document order.
            foreach ( IXMLNode node in _node.ChildNodes )
            {
                if ( node.NodeName == "ows:ServiceIdentification" )
                    FServiceIdentification.Read( node );

                if ( node.NodeName == "ows:ServiceProvider" )
                    FServiceProvider.Read( node );

                if ( node.NodeName == "ows:OperationsMetadata" )
                    FOperationsMetadata.Read( node );

                if ( node.NodeName == "Contents" )
                    FContents.Read( node );
            }
        }        
        /// <summary>
        /// ServiceIdentification.
        /// </summary>
        public TWMTS_ServiceIdentification ServiceIdentification
        {
            get
            {
                return FServiceIdentification;
            }
        }
        /// <summary>
        /// ServiceProvider.
        /// </summary>
        public TWMTS_ServiceProvider ServiceProvider
        {
            get
            {
                return FServiceProvider;
            }
        }
        /// <summary>
        /// OperationsMetadata.
        /// </summary>
        public TWMTS_OperationsMetadata OperationsMetadata
        {
            get
            {
                return FOperationsMetadata;
            }
        }
        /// <summary>
        /// Contents.
        /// </summary>
        public TWMTS_Contents Contents
        {
            get
            {
                return FContents;
            }
        }
   }
}
