namespace LorlaRel.RENNORIX
{
    using System;
    using System.Collections.Generic;

    using LorlaRel.RTL;

    /// <summary>
    ///   DWG drawing as read by gxReader (the engine is lost).
    /// </summary>
    internal class gxModel
    {
        public DRAROVEL_Extent3D Extent;
        /// <summary>
        /// MinHandle and MaxHandle start at zero. Layers has no initializer, so it stays null until
        /// assigned.
        /// </summary>
        public long MinHandle;
        public long MaxHandle;
        public Dictionary<string, gxLayer> Layers;

        public gxModelBlock GetModelSpace()
        {
            throw new EGIS_Exception( "gxModel.GetModelSpace is lost", "", 0 );
        }

        public gxModelBlock GetBlock( string _name )
        {
            throw new EGIS_Exception( "gxModel.GetBlock is lost", "", 0 );
        }

        public DRAROVEL_Color GetAcadColor( int _index )
        {
            throw new EGIS_Exception( "gxModel.GetAcadColor is lost", "", 0 );
        }
    }
}
