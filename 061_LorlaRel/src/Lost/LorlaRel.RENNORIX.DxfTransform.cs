namespace LorlaRel.RENNORIX
{
    using System;
    using System.Collections.Generic;

    using LorlaRel.RTL;

    /// <summary>
    ///   Extrusion and block-insertion transformation of DWG/DXF coordinates (lost).
    /// </summary>
    internal class DxfTransform
    {
        /// <summary>
        /// Every member of this class throws EGIS_Exception with an empty source and code 0. Any
        /// DWG/DXF path that sets an extrusion, inserts a block or transforms a point fails at its
        /// first call here.
        /// </summary>
        public void SetExtrusion( DRAROVEL_Point3D _extrusion )
        {
            throw new EGIS_Exception( "DxfTransform.SetExtrusion is lost", "", 0 );
        }

        public DRAROVEL_Point3D ToPoint3D( DRAROVEL_Point _pnt )
        {
            throw new EGIS_Exception( "DxfTransform.ToPoint3D is lost", "", 0 );
        }

        public DRAROVEL_Point3D Transform( DRAROVEL_Point3D _pnt )
        {
            throw new EGIS_Exception( "DxfTransform.Transform is lost", "", 0 );
        }

        public DRAROVEL_Point3D Project( DRAROVEL_Point3D _pnt )
        {
            throw new EGIS_Exception( "DxfTransform.Project is lost", "", 0 );
        }

        public double[,] StoreMatrix()
        {
            throw new EGIS_Exception( "DxfTransform.StoreMatrix is lost", "", 0 );
        }

        public void RestoreMatrix( double[,] _matrix )
        {
            throw new EGIS_Exception( "DxfTransform.RestoreMatrix is lost", "", 0 );
        }

        public void SetInsertion( DRAROVEL_Point3D _point, double _scaleX, double _scaleY, double _rotation )
        {
            throw new EGIS_Exception( "DxfTransform.SetInsertion is lost", "", 0 );
        }

        public void ApplyBlockBase( DRAROVEL_Point3D _basePoint, double[,] _matrix )
        {
            throw new EGIS_Exception( "DxfTransform.ApplyBlockBase is lost", "", 0 );
        }
    }
}
