namespace LorlaRel.RENNORIX
{
    using System;
    using System.Collections.Generic;

    using LorlaRel.RTL;

    /// <summary>
    ///   DWG file reader engine; it is lost from the tree, so opening a DWG file raises.
    /// </summary>
    internal class gxReader
    {
        public bool Open( string _path )
        {
            throw new EGIS_Exception( "gxReader.Open is lost", "", 0 );
        }

        public gxModel GetModel()
        {
            throw new EGIS_Exception( "gxReader.GetModel is lost", "", 0 );
        }
    }
}
