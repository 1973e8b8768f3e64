using System;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Geodetic datum: an ellipsoid and the transformation that carries coordinates from it to
    ///   WGS84. Coordinates are geodetic: X longitude and Y latitude in radians, Z height.
    /// </summary>
    public class DRAROVEL_CSDatum : DRAROVEL_CSAbstract
    {
        internal DRAROVEL_CSEllipsoid FEllipsoid;
        internal DRAROVEL_CSTransformAbstract FTransform;
        internal int FTransformEPSG;
        internal int FFallback;

        /// <summary>
        ///   Create a datum.
        /// </summary>
        /// <param name="_epsg">EPSG code of the datum</param>
        /// <param name="_wkt">name of the datum</param>
        /// <param name="_ellipsoid">EPSG code of the ellipsoid</param>
        /// <param name="_transform">EPSG code of the transformation to WGS84; 0 for none</param>
        public DRAROVEL_CSDatum( int _epsg, string _wkt, int _ellipsoid, int _transform )
            : this( _epsg, _wkt, _ellipsoid, _transform, 0 )
        {
        }

        /// <summary>
        ///   Create a datum.
        /// </summary>
        /// <param name="_epsg">EPSG code of the datum</param>
        /// <param name="_wkt">name of the datum</param>
        /// <param name="_ellipsoid">EPSG code of the ellipsoid</param>
        /// <param name="_transform">EPSG code of the transformation to WGS84; 0 for none</param>
        /// <param name="_fallback">EPSG code of the transformation used when the first one is
        ///   not available; 0 for none</param>
        public DRAROVEL_CSDatum( int _epsg, string _wkt, int _ellipsoid, int _transform, int _fallback )
            : base( _epsg, _wkt )
        {
            FEllipsoid      = __Global.CSEllipsoidList().ByEPSG( _ellipsoid );
            FTransformEPSG  = _transform;
            FFallback       = _fallback;
            if ( _transform > 0 )
                FTransform  = __Global.CSTransformList().ByEPSG( _transform );
            else
                FTransform  = null;
        }

        public override void Assign( object _source )
        {
            base.Assign( _source );

            FEllipsoid     = ( _source as DRAROVEL_CSDatum ).FEllipsoid;
            FTransform     = ( _source as DRAROVEL_CSDatum ).FTransform;
            FTransformEPSG = ( _source as DRAROVEL_CSDatum ).FTransformEPSG;
            FFallback      = ( _source as DRAROVEL_CSDatum ).FFallback;
        }

        /// <summary>
        ///   Transformation in use: the datum's own or, where that is not available, the fallback.
        /// </summary>
        internal DRAROVEL_CSTransformAbstract activeTransform()
        {
            if ( FTransform != null )
                return FTransform;
            if ( FFallback > 0 )
                return __Global.CSTransformList().ByEPSG( FFallback );
            return null;
        }

        /// <summary>
        ///   Convert geodetic coordinates on this datum to WGS84. A datum with no transformation
        ///   is taken as WGS84 itself.
        /// </summary>
        public void ToWGS3D_Ref( ref DRAROVEL_Point3D _coords )
        {
            DRAROVEL_CSTransformAbstract tr = activeTransform();
            if ( tr != null )
                tr.ToWGS3D_Ref( ref _coords );
        }

        /// <summary>
        ///   Convert geodetic WGS84 coordinates to this datum.
        /// </summary>
        public void FromWGS3D_Ref( ref DRAROVEL_Point3D _coords )
        {
            DRAROVEL_CSTransformAbstract tr = activeTransform();
            if ( tr != null )
                tr.FromWGS3D_Ref( ref _coords );
        }

        /// <summary>
        ///   Ellipsoid of the datum.
        /// </summary>
        public DRAROVEL_CSEllipsoid Ellipsoid
        {
            get { return FEllipsoid; }
        }

        /// <summary>
        ///   Transformation to WGS84; null if none.
        /// </summary>
        public DRAROVEL_CSTransformAbstract Transform
        {
            get { return FTransform; }
        }

        /// <summary>
        ///   EPSG code of the fallback transformation; 0 if none.
        /// </summary>
        public int Fallback
        {
            get { return FFallback; }
        }

        /// <summary>
        ///   Transform, under the name that the datum list reads.
        /// </summary>
        internal DRAROVEL_CSTransformAbstract N5T4
        {
            get { return FTransform; }
        }

        /// <summary>
        ///   Fallback, under the name that the datum list reads.
        /// </summary>
        internal int p5T9
        {
            get { return FFallback; }
        }
    }
}
