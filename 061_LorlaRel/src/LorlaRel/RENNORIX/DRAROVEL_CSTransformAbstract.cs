using System;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Datum transformation to WGS84 given by parameters (EPSG methods 9603, 9606, 9607, 9618,
    ///   9619, 9636). Translations are in metres, rotations in radians, scale as a plain ratio
    ///   (see DRAROVEL_CSGeographicCoordinateSystem.getTransformString). Coordinates are geodetic:
    ///   X longitude and Y latitude in radians, Z height.
    /// </summary>
    public abstract class DRAROVEL_CSTransformAbstract : DRAROVEL_CSAbstract
    {
        internal int    FMethod;
        internal int    FEllipsoid;
        internal int    FNumber;
        internal int    FArea;
        internal double FA, FB, FC, FD, FE, FF, FG, FH, FI, FJ;

        /// <summary>
        ///   Create a transformation.
        /// </summary>
        /// <param name="_epsg">EPSG code</param>
        /// <param name="_wkt">name</param>
        /// <param name="_method">EPSG code of the method</param>
        /// <param name="_ellipsoid">EPSG code of the source ellipsoid</param>
        /// <param name="_number">variant number</param>
        /// <param name="_area">EPSG code of the area of use</param>
        /// <param name="_a">first parameter; the others follow in order</param>
        protected DRAROVEL_CSTransformAbstract( int _epsg, string _wkt, int _method, int _ellipsoid,
                                            int _number, int _area,
                                            double _a, double _b, double _c, double _d, double _e,
                                            double _f, double _g, double _h, double _i, double _j )
            : base( _epsg, _wkt )
        {
            FMethod    = _method;
            FEllipsoid = _ellipsoid;
            FNumber    = _number;
            FArea      = _area;
            FA = _a; FB = _b; FC = _c; FD = _d; FE = _e;
            FF = _f; FG = _g; FH = _h; FI = _i; FJ = _j;
        }

        public override void Assign( object _source )
        {
            base.Assign( _source );

            DRAROVEL_CSTransformAbstract src = _source as DRAROVEL_CSTransformAbstract;
            FMethod    = src.FMethod;
            FEllipsoid = src.FEllipsoid;
            FNumber    = src.FNumber;
            FArea      = src.FArea;
            FA = src.FA; FB = src.FB; FC = src.FC; FD = src.FD; FE = src.FE;
            FF = src.FF; FG = src.FG; FH = src.FH; FI = src.FI; FJ = src.FJ;
        }

        /// <summary>
        ///   Source ellipsoid; WGS84 when the code is unknown.
        /// </summary>
        internal DRAROVEL_CSEllipsoid sourceEllipsoid()
        {
            DRAROVEL_CSEllipsoid e = __Global.CSEllipsoidList().ByEPSG( FEllipsoid );
            if ( e == null )
                e = __Global.CSEllipsoidList().ByEPSG( 7030 );
            return e;
        }

        internal static DRAROVEL_CSEllipsoid wgsEllipsoid()
        {
            return __Global.CSEllipsoidList().ByEPSG( 7030 );
        }

        /// <summary>
        ///   Geocentric transformation from the source frame to WGS84.
        /// </summary>
        protected internal virtual void forwardXYZ( ref DRAROVEL_Point3D _xyz )
        {
        }

        /// <summary>
        ///   Geocentric transformation from WGS84 to the source frame.
        /// </summary>
        protected internal virtual void inverseXYZ( ref DRAROVEL_Point3D _xyz )
        {
        }

        /// <summary>
        ///   Convert geodetic coordinates on the source ellipsoid to WGS84.
        /// </summary>
        public virtual void ToWGS3D_Ref( ref DRAROVEL_Point3D _coords )
        {
            double m = _coords.M;
            sourceEllipsoid().ToGeocentric_Ref( ref _coords );
            forwardXYZ( ref _coords );
            wgsEllipsoid().ToGeodetic_Ref( ref _coords );
            _coords.M = m;
        }

        /// <summary>
        ///   Convert geodetic WGS84 coordinates to the source ellipsoid.
        /// </summary>
        public virtual void FromWGS3D_Ref( ref DRAROVEL_Point3D _coords )
        {
            double m = _coords.M;
            wgsEllipsoid().ToGeocentric_Ref( ref _coords );
            inverseXYZ( ref _coords );
            sourceEllipsoid().ToGeodetic_Ref( ref _coords );
            _coords.M = m;
        }

        /// <summary>
        ///   Seven-parameter (Helmert) transformation in the position vector convention;
        ///   _sign -1 gives the coordinate frame convention. _px, _py, _pz is the pivot point
        ///   (0 for plain Helmert).
        /// </summary>
        internal void helmert( ref DRAROVEL_Point3D _xyz, double _sign, bool _inverse,
                               double _px, double _py, double _pz )
        {
            double rx = _sign * FD;
            double ry = _sign * FE;
            double rz = _sign * FF;
            double s  = 1.0 + FG;
            double x, y, z;

            if ( !_inverse )
            {
                x = _xyz.X - _px;
                y = _xyz.Y - _py;
                z = _xyz.Z - _pz;
                _xyz.X = FA + _px + s * (       x - rz * y + ry * z );
                _xyz.Y = FB + _py + s * (  rz * x +      y - rx * z );
                _xyz.Z = FC + _pz + s * ( -ry * x + rx * y +      z );
            }
            else
            {
                // The rotation matrix is orthogonal to first order: its transpose undoes it.
                x = ( _xyz.X - FA - _px ) / s;
                y = ( _xyz.Y - FB - _py ) / s;
                z = ( _xyz.Z - FC - _pz ) / s;
                _xyz.X = _px +       x + rz * y - ry * z;
                _xyz.Y = _py - rz * x +      y + rx * z;
                _xyz.Z = _pz + ry * x - rx * y +      z;
            }
        }

        /// <summary>EPSG code of the method.</summary>
        public int Method { get { return FMethod; } }
        /// <summary>EPSG code of the source ellipsoid.</summary>
        public int Ellipsoid { get { return FEllipsoid; } }
        /// <summary>Variant number.</summary>
        public int Number { get { return FNumber; } }
        /// <summary>EPSG code of the area of use.</summary>
        public int Area { get { return FArea; } }

        /// <summary>Translation along X (metres).</summary>
        public double deltaX { get { return FA; } }
        /// <summary>Translation along Y (metres).</summary>
        public double deltaY { get { return FB; } }
        /// <summary>Translation along Z (metres).</summary>
        public double deltaZ { get { return FC; } }
        /// <summary>Rotation about X (radians).</summary>
        public double rotX { get { return FD; } }
        /// <summary>Rotation about Y (radians).</summary>
        public double rotY { get { return FE; } }
        /// <summary>Rotation about Z (radians).</summary>
        public double rotZ { get { return FF; } }
        /// <summary>Scale difference (ratio).</summary>
        public double dS { get { return FG; } }
        /// <summary>Pivot point X (Molodensky-Badekas).</summary>
        public double dx { get { return FH; } }
        /// <summary>Pivot point Y (Molodensky-Badekas).</summary>
        public double dy { get { return FI; } }
        /// <summary>Pivot point Z (Molodensky-Badekas).</summary>
        public double dz { get { return FJ; } }

        /// <summary>Parameters by position.</summary>
        public double A { get { return FA; } }
        public double B { get { return FB; } }
        public double C { get { return FC; } }
        public double D { get { return FD; } }
        public double E { get { return FE; } }
        public double F { get { return FF; } }
        public double G { get { return FG; } }

        // The same values under the names that the datum list reads.
        internal int    h5TM { get { return FMethod; } }
        internal int    a5Ta { get { return FEllipsoid; } }
        internal double q5T2 { get { return FA; } }
        internal double K5TF { get { return FB; } }
        internal double K5Tv { get { return FC; } }
        internal double t5Ts { get { return FD; } }
        internal double L5Tg { get { return FE; } }
        internal double f5TU { get { return FF; } }
        internal double K5T0 { get { return FG; } }
        internal double D5T3 { get { return FH; } }
        internal double G5Tm { get { return FI; } }
        internal double b5T8 { get { return FJ; } }
    }

    /// <summary>
    ///   Geocentric translations (EPSG method 9603).
    /// </summary>
    public class DRAROVEL_CSTransformGeocentricTranslations : DRAROVEL_CSTransformAbstract
    {
        public DRAROVEL_CSTransformGeocentricTranslations( int _epsg, string _wkt, int _ellipsoid, int _number, int _area,
                                                       double _a, double _b, double _c, double _d, double _e,
                                                       double _f, double _g, double _h, double _i, double _j )
            : base( _epsg, _wkt, 9603, _ellipsoid, _number, _area, _a, _b, _c, _d, _e, _f, _g, _h, _i, _j )
        {
        }

        protected internal override void forwardXYZ( ref DRAROVEL_Point3D _xyz )
        {
            _xyz.X += FA;
            _xyz.Y += FB;
            _xyz.Z += FC;
        }

        protected internal override void inverseXYZ( ref DRAROVEL_Point3D _xyz )
        {
            _xyz.X -= FA;
            _xyz.Y -= FB;
            _xyz.Z -= FC;
        }
    }

    /// <summary>
    ///   Position vector seven-parameter transformation (EPSG method 9606).
    /// </summary>
    public class DRAROVEL_CSTransformPositionVector7Params : DRAROVEL_CSTransformAbstract
    {
        public DRAROVEL_CSTransformPositionVector7Params( int _epsg, string _wkt, int _ellipsoid, int _number, int _area,
                                                      double _a, double _b, double _c, double _d, double _e,
                                                      double _f, double _g, double _h, double _i, double _j )
            : base( _epsg, _wkt, 9606, _ellipsoid, _number, _area, _a, _b, _c, _d, _e, _f, _g, _h, _i, _j )
        {
        }

        protected internal override void forwardXYZ( ref DRAROVEL_Point3D _xyz )
        {
            helmert( ref _xyz, 1.0, false, 0, 0, 0 );
        }

        protected internal override void inverseXYZ( ref DRAROVEL_Point3D _xyz )
        {
            helmert( ref _xyz, 1.0, true, 0, 0, 0 );
        }
    }

    /// <summary>
    ///   Coordinate frame rotation (EPSG method 9607): the position vector transformation with
    ///   the rotations of opposite sign.
    /// </summary>
    public class DRAROVEL_CSTransformCoordinateFrameRotation : DRAROVEL_CSTransformAbstract
    {
        public DRAROVEL_CSTransformCoordinateFrameRotation( int _epsg, string _wkt, int _ellipsoid, int _number, int _area,
                                                        double _a, double _b, double _c, double _d, double _e,
                                                        double _f, double _g, double _h, double _i, double _j )
            : base( _epsg, _wkt, 9607, _ellipsoid, _number, _area, _a, _b, _c, _d, _e, _f, _g, _h, _i, _j )
        {
        }

        protected internal override void forwardXYZ( ref DRAROVEL_Point3D _xyz )
        {
            helmert( ref _xyz, -1.0, false, 0, 0, 0 );
        }

        protected internal override void inverseXYZ( ref DRAROVEL_Point3D _xyz )
        {
            helmert( ref _xyz, -1.0, true, 0, 0, 0 );
        }
    }

    /// <summary>
    ///   Molodensky-Badekas (EPSG method 9636): coordinate frame rotation about the pivot point
    ///   given by the parameters h, i, j.
    /// </summary>
    public class DRAROVEL_CSTransformMolodenskiBadekas : DRAROVEL_CSTransformAbstract
    {
        public DRAROVEL_CSTransformMolodenskiBadekas( int _epsg, string _wkt, int _ellipsoid, int _number, int _area,
                                                  double _a, double _b, double _c, double _d, double _e,
                                                  double _f, double _g, double _h, double _i, double _j )
            : base( _epsg, _wkt, 9636, _ellipsoid, _number, _area, _a, _b, _c, _d, _e, _f, _g, _h, _i, _j )
        {
        }

        protected internal override void forwardXYZ( ref DRAROVEL_Point3D _xyz )
        {
            helmert( ref _xyz, -1.0, false, FH, FI, FJ );
        }

        protected internal override void inverseXYZ( ref DRAROVEL_Point3D _xyz )
        {
            helmert( ref _xyz, -1.0, true, FH, FI, FJ );
        }
    }

    /// <summary>
    ///   Geographic offsets (EPSG method 9619): latitude offset a and longitude offset b, in
    ///   radians, added on the source ellipsoid.
    /// </summary>
    public class DRAROVEL_CSTransformGeographicalOffsets : DRAROVEL_CSTransformAbstract
    {
        public DRAROVEL_CSTransformGeographicalOffsets( int _epsg, string _wkt, int _ellipsoid, int _number, int _area,
                                                    double _a, double _b, double _c, double _d, double _e,
                                                    double _f, double _g, double _h, double _i, double _j )
            : base( _epsg, _wkt, 9619, _ellipsoid, _number, _area, _a, _b, _c, _d, _e, _f, _g, _h, _i, _j )
        {
        }

        protected DRAROVEL_CSTransformGeographicalOffsets( int _epsg, string _wkt, int _method, int _ellipsoid, int _number, int _area,
                                                       double _a, double _b, double _c, double _d, double _e,
                                                       double _f, double _g, double _h, double _i, double _j )
            : base( _epsg, _wkt, _method, _ellipsoid, _number, _area, _a, _b, _c, _d, _e, _f, _g, _h, _i, _j )
        {
        }

        /// <summary>Height offset; none for this method.</summary>
        protected internal virtual double heightOffset()
        {
            return 0;
        }

        public override void ToWGS3D_Ref( ref DRAROVEL_Point3D _coords )
        {
            _coords.Y += FA;
            _coords.X += FB;
            _coords.Z += heightOffset();
        }

        public override void FromWGS3D_Ref( ref DRAROVEL_Point3D _coords )
        {
            _coords.Y -= FA;
            _coords.X -= FB;
            _coords.Z -= heightOffset();
        }
    }

    /// <summary>
    ///   Geographic and height offsets (EPSG method 9618): as 9619 with the height offset c.
    /// </summary>
    public class DRAROVEL_CSTransformGeographicalAndHighOffsets : DRAROVEL_CSTransformGeographicalOffsets
    {
        public DRAROVEL_CSTransformGeographicalAndHighOffsets( int _epsg, string _wkt, int _ellipsoid, int _number, int _area,
                                                           double _a, double _b, double _c, double _d, double _e,
                                                           double _f, double _g, double _h, double _i, double _j )
            : base( _epsg, _wkt, 9618, _ellipsoid, _number, _area, _a, _b, _c, _d, _e, _f, _g, _h, _i, _j )
        {
        }

        protected internal override double heightOffset()
        {
            return FC;
        }
    }
}
