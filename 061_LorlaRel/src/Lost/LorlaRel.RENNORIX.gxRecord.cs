namespace LorlaRel.RENNORIX
{
    using System;
    using System.Collections.Generic;

    using LorlaRel.RTL;

    /// <summary>
    ///   Entity of a DWG model as the DWG layer imports it (the DWG reader engine that fills it is lost).
    /// </summary>
    internal class gxRecord
    {
        public long Handle;
        public gxRecordType RecordType;
        public gxStyle Style;
        public gxLayer Layer;
        public gxModelBlock Block;
        public TStringList ExtendedData;
        public DRAROVEL_Point3D Extrusion;

        public gxDrawStyle GetDrawStyle( gxModel _model )
        {
            throw new EGIS_Exception( "gxRecord.GetDrawStyle is lost", "", 0 );
        }
    }
}
