using System;
using System.Linq;
namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Class for geographic coordinate system for Latitude/Longitude
    ///   coordinates. This system is described in cylindri­cal coordinates:
    ///   latitude, longitude, and height. Computation from lat/long
    ///   to X/Y is relatively simple, and hence there are no cylindrical
    ///   coordinate systems based on a map projection.
    /// </summary>
    public class DRAROVEL_CSGeographicCoordinateSystem : DRAROVEL_CSCoordinateSystem
    {
        /// <summary>
        /// MetaClass of the DRAROVEL_CSGeographicCoordinateSystem
        /// </summary>
        public class MetaClass
        {
            public virtual System.Type ActualType()
            {
                return typeof(DRAROVEL_CSGeographicCoordinateSystem);
            }
            public static readonly MetaClass Instance;
            protected internal MetaClass(){}

            static MetaClass()
            {
                Instance = new MetaClass();
            }

            public static implicit operator System.Type(MetaClass aInst)
            {
                return aInst.ActualType();
            }

            public virtual object @new(int _epsg,string _wkt,int _datum,int _prime_meridian,int _units)
            {
                return new DRAROVEL_CSGeographicCoordinateSystem(_epsg,_wkt,_datum,_prime_meridian,_units);

            }
            public virtual object @new(int _epsg,string _wkt,int _datum,int _prime_meridian,int _units,
                bool _reversed,int _area)
            {
                return new DRAROVEL_CSGeographicCoordinateSystem(_epsg,_wkt,_datum,_prime_meridian,_units,
                    _reversed,_area);

            }
        }

        /// <summary>
        /// Returns the MetaClass of the DRAROVEL_CSGeographicCoordinateSystem.
        /// </summary>
        public virtual MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        #region internals

        internal static string getCodeString(DRAROVEL_CSAbstract _cs)
        {
            string result;
            // Codes of 10000 and above get no AUTHORITY clause, so only codes below that are
            // written as EPSG in the WKT.
            if (_cs.EPSG < 10000)
            {
                result = LorlaRel.RTL.__Global.Format(",AUTHORITY[\"EPSG\",\"%d\"]", _cs.EPSG);
            }
            else
                result = "";
            return result;
        }

        internal static string getTransformString(DRAROVEL_CSTransformAbstract _tr)
        {
            string result;
            if (_tr != null)
            {
                // Rotations are stored in radians and written in arc-seconds; scale is written in
                // parts per million. For example, a rotation of π/648000 rad gives 1 arc-second,
                // and a G of 1E-6 gives 1. Method 9607 writes the rotations with their signs
                // negated.
                switch (_tr.Method)
                {
                    case 9603: result = LorlaRel.RTL.__Global.Format(",TOWGS84[%s,%s,%s,%s,%s,%s,%s]", LorlaRel.RTL.__Global.DotFloatToStr(_tr.A), LorlaRel.RTL.__Global.DotFloatToStr(_tr.B), LorlaRel.RTL.__Global.DotFloatToStr(_tr.C), LorlaRel.RTL.__Global.DotFloatToStr(0), LorlaRel.RTL.__Global.DotFloatToStr(0), LorlaRel.RTL.__Global.DotFloatToStr(0), LorlaRel.RTL.__Global.DotFloatToStr(0)); break;
                    case 9606: result = LorlaRel.RTL.__Global.Format(",TOWGS84[%s,%s,%s,%s,%s,%s,%s]", LorlaRel.RTL.__Global.DotFloatToStr(_tr.A), LorlaRel.RTL.__Global.DotFloatToStr(_tr.B), LorlaRel.RTL.__Global.DotFloatToStr(_tr.C), LorlaRel.RTL.__Global.DotFloatToStr(LorlaRel.RTL.__Global.RadToDeg(_tr.D) * 3600), LorlaRel.RTL.__Global.DotFloatToStr(LorlaRel.RTL.__Global.RadToDeg(_tr.E) * 3600), LorlaRel.RTL.__Global.DotFloatToStr(LorlaRel.RTL.__Global.RadToDeg(_tr.F) * 3600), LorlaRel.RTL.__Global.DotFloatToStr(_tr.G * 1E6)); break;
                    case 9607: result = LorlaRel.RTL.__Global.Format(",TOWGS84[%s,%s,%s,%s,%s,%s,%s]", LorlaRel.RTL.__Global.DotFloatToStr(_tr.A), LorlaRel.RTL.__Global.DotFloatToStr(_tr.B), LorlaRel.RTL.__Global.DotFloatToStr(_tr.C), LorlaRel.RTL.__Global.DotFloatToStr(LorlaRel.RTL.__Global.RadToDeg(-_tr.D) * 3600), LorlaRel.RTL.__Global.DotFloatToStr(LorlaRel.RTL.__Global.RadToDeg(-_tr.E) * 3600), LorlaRel.RTL.__Global.DotFloatToStr(LorlaRel.RTL.__Global.RadToDeg(-_tr.F) * 3600), LorlaRel.RTL.__Global.DotFloatToStr(_tr.G * 1E6)); break;
                    // Other transformation methods produce no TOWGS84 clause, while a null
                    // transform produces an all-zero one.
                    default: result = ""; break;
                }
            }
            else
                result = LorlaRel.RTL.__Global.Format(",TOWGS84[%s,%s,%s,%s,%s,%s,%s]", LorlaRel.RTL.__Global.DotFloatToStr(0), LorlaRel.RTL.__Global.DotFloatToStr(0), LorlaRel.RTL.__Global.DotFloatToStr(0), LorlaRel.RTL.__Global.DotFloatToStr(0), LorlaRel.RTL.__Global.DotFloatToStr(0), LorlaRel.RTL.__Global.DotFloatToStr(0), LorlaRel.RTL.__Global.DotFloatToStr(0), LorlaRel.RTL.__Global.DotFloatToStr(0));
            return result;
        }

        #endregion internals

        #region protected

        /// <summary>
        ///   Create instance of class.
        /// </summary>
        /// <param name="_epsg">
        ///   object EPSG code
        /// </param>
        /// <param name="_wkt">
        ///   object WKT definition
        /// </param>
        /// <param name="_datum">
        ///   EPSG code of the datum
        /// </param>
        /// <param name="_prime_meridian">
        ///   EPSG code of the prime meridian
        /// </param>
        /// <param name="_units">
        ///   EPSG code of the units
        /// </param>
        /// <remarks>
        ///   Internal use only.
        /// </remarks>
        public DRAROVEL_CSGeographicCoordinateSystem(int _epsg,
                string _wkt,
                int _datum,
                int _prime_meridian,
                int _units):this(_epsg,_wkt,_datum,_prime_meridian,_units,true,0)
        {
        }

        /// <summary>
        ///   Create instance of class.
        /// </summary>
        /// <param name="_epsg">
        ///   object EPSG code
        /// </param>
        /// <param name="_wkt">
        ///   object WKT definition
        /// </param>
        /// <param name="_datum">
        ///   EPSG code of the datum
        /// </param>
        /// <param name="_prime_meridian">
        ///   EPSG code of the prime meridian
        /// </param>
        /// <param name="_units">
        ///   EPSG code of the units
        /// </param>
        /// <param name="_reversed">
        ///   true if coordinates are in Y, X order
        /// </param>
        /// <param name="_area">
        ///   EPSG code of coordinate system area
        /// </param>
        /// <remarks>
        ///   Internal use only.
        /// </remarks>
        public DRAROVEL_CSGeographicCoordinateSystem(int _epsg,
                string _wkt,
                int _datum,
                int _prime_meridian,
                int _units,
                bool _reversed,
                int _area
            ):base(_epsg,_wkt)
        {
            // FIgnoreVertCS is initialised from a global default, not from a constructor
            // parameter.
            FReversedCoordinates = _reversed;
            FAreaEPSG = _area;
            FIgnoreVertCS = __Global.IGNORE_VERTCS;

            // The datum, prime meridian and units are resolved by EPSG code. Any unknown code
            // throws, so a constructed instance always holds all three.
            FDatum = __Global.CSDatumList().ByEPSG(_datum);
            if (FDatum == null)
                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_PRJ_DATUM_NOEXIST),"",_datum);

            FPrimeMeridian = __Global.CSPrimeMeridianList().ByEPSG(_prime_meridian);
            if (FPrimeMeridian == null)
                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_PRJ_PRIMEMERIDIAN_NOEXIST),"",_prime_meridian);

            FUnits = __Global.CSUnitsList().ByEPSG(_units);
            if (FUnits == null)
                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_PRJ_UNITS_NOEXIST),"",_units);
        }

        #endregion
        #region private

        internal DRAROVEL_CSDatum FDatum;
        internal DRAROVEL_CSPrimeMeridian FPrimeMeridian;
        internal DRAROVEL_CSUnits FUnits;

        /// <summary>
        ///   For internal use only.
        /// </summary>
        public override void Assign(object _source)
        {
            base.Assign(_source);
            // Datum, prime meridian and units are shared by reference with the source, not copied.
            FDatum = (_source as DRAROVEL_CSGeographicCoordinateSystem).FDatum;
            FPrimeMeridian = (_source as DRAROVEL_CSGeographicCoordinateSystem).FPrimeMeridian;
            FUnits = (_source as DRAROVEL_CSGeographicCoordinateSystem).FUnits;
        }

        protected internal override string fget_FullWKT()
        {
            DRAROVEL_CSAbstract o;
            string cs_name;
            string datum_name;
            double factor;

            // The system name falls back to the datum's WKT name when no geographic name is
            // registered for this EPSG.
            o = __Global.CSGeographicNameList().ByEPSG(EPSG);
            if (o != null)
                cs_name = o.WKT;
            else
                cs_name = Datum.WKT;
            o = __Global.CSDatumNameList().ByEPSG(Datum.EPSG);
            if (o != null)
                datum_name = o.WKT;
            else
                datum_name = Datum.WKT;

            // The units factor is written as is into UNIT. The prime meridian is converted from
            // radians to degrees.
            factor = Units.Factor;

            return LorlaRel.RTL.__Global.Format("GEOGCS[\"%s\",DATUM[\"%s\",SPHEROID[\"%s\",%s,%s%s]%s%s],PRIMEM[\"%s\",%s%s],UNIT[\"%s\",%s%s]%s]", cs_name, datum_name, Datum.Ellipsoid.WKT, LorlaRel.RTL.__Global.DotFloatToStr(Datum.Ellipsoid.SemiMajor), LorlaRel.RTL.__Global.DotFloatToStr(Datum.Ellipsoid.InverseFlattering), getCodeString(Datum.Ellipsoid), getTransformString(Datum.Transform), getCodeString(Datum), PrimeMeridian.WKT, LorlaRel.RTL.__Global.DotFloatToStr(LorlaRel.RTL.__Global.RadToDeg(PrimeMeridian.Longitude)), getCodeString(PrimeMeridian), Units.WKT, LorlaRel.RTL.__Global.DotFloatToStr(factor), getCodeString(Units), getCodeString(this));
        }

        /// <summary>
        ///   For internal use only.
        /// </summary>
        protected override internal DRAROVEL_Extent fget_ValidityExtentWGS()
        {
            return __Global.GisExtent(-Math.PI, -Math.PI / 2, Math.PI, Math.PI / 2);
        }

        /// <summary>
        ///   For internal use only.
        /// </summary>
        protected internal override object getBoundings(bool _wgs)
        {
            // The boundary is the whole world as a closed five-point ring; _wgs is ignored.
            var r = __Global.GisExtent(-Math.PI, -Math.PI / 2, Math.PI, Math.PI / 2);
            var result = new DRAROVEL_ShapePolygon();
            result.AddPart();
            result.AddPoint(__Global.GisPoint(r.XMin, r.YMin));
            result.AddPoint(__Global.GisPoint(r.XMin, r.YMax));
            result.AddPoint(__Global.GisPoint(r.XMax, r.YMax));
            result.AddPoint(__Global.GisPoint(r.XMax, r.YMin));
            result.AddPoint(__Global.GisPoint(r.XMin, r.YMin));
            return result;
        }

        /// <summary>
        ///   For internal use only.
        /// </summary>
        override public DRAROVEL_Point ToGeocs(DRAROVEL_Point _coords)
        {
            var result = _coords;
            return result;
        }

        /// <summary>
        ///   For internal use only.
        /// </summary>
        override public DRAROVEL_Point3D ToGeocs3D(DRAROVEL_Point3D _coords)
        {
            var result = _coords;
            return result;
        }

        /// <summary>
        ///   For internal use only.
        /// </summary>
        override public DRAROVEL_Point FromGeocs(DRAROVEL_Point _coords)
        {
            var result = _coords;
            return result;
        }

        /// <summary>
        ///   For internal use only.
        /// </summary>
        override public DRAROVEL_Point3D FromGeocs3D(DRAROVEL_Point3D _coords)
        {
            var result = _coords;
            return result;
        }

        /// <summary>
        ///   For internal use only.
        /// </summary>
        public override void ToWGS3D_Ref(ref DRAROVEL_Point3D _coords)
        {
            // When the vertical system is ignored, the input Z is saved and restored, so any
            // height change from the datum shift is discarded.
            double z;
            z = 0;
            if (FIgnoreVertCS)
                z = _coords.Z;

            // step 0 - pre-adjusting factor
            _coords.X = _coords.X * FUnits.Factor;
            _coords.Y = _coords.Y * FUnits.Factor;

            // step 1 - longitude
            _coords.X = _coords.X + PrimeMeridian.Longitude;

            // step 2 - transformation
            Datum.ToWGS3D_Ref(ref _coords);

            if (FIgnoreVertCS)
                _coords.Z = z;
        }

        /// <summary>
        ///   For internal use only.
        /// </summary>
        public override void FromWGS3D_Ref(ref DRAROVEL_Point3D _coords)
        {
            double z;
            z = 0;
            if (FIgnoreVertCS)
                z = _coords.Z;

            // step 1 - transformation
            Datum.FromWGS3D_Ref(ref _coords);

            // step 2 - longitude
            _coords.X = _coords.X - PrimeMeridian.Longitude;

            // step 3 - post-adjusting factor
            _coords.X = _coords.X / FUnits.Factor;
            _coords.Y = _coords.Y / FUnits.Factor;

            if (FIgnoreVertCS)
                _coords.Z = z;
        }

        /// <summary>
        ///   For internal use only.
        /// </summary>
        override public DRAROVEL_Extent ExtentFromWGS(DRAROVEL_Extent _extent)
        {
            var min = __Global.GisPoint3D(_extent.XMin, _extent.YMin, 0);
            var max = __Global.GisPoint3D(_extent.XMax, _extent.YMax, 0);

            // Extent corners are shifted by the datum and the prime meridian offset, as in
            // the point conversion.
            Datum.FromWGS3D_Ref(ref min);
            Datum.FromWGS3D_Ref(ref max);
            min.X = min.X - PrimeMeridian.Longitude;
            max.X = max.X - PrimeMeridian.Longitude;
            DRAROVEL_Extent result;

            // Each corner is converted on its own, so a datum shift cannot reorder min and max.
            result.XMin = min.X / FUnits.Factor;
            result.YMin = min.Y / FUnits.Factor;
            result.XMax = max.X / FUnits.Factor;
            result.YMax = max.Y / FUnits.Factor;
            return result;
        }

        /// <summary>
        ///   For internal use only.
        /// </summary>
        override public DRAROVEL_Extent ExtentToWGS(DRAROVEL_Extent _extent)
        {
            var min = __Global.GisPoint3D(_extent.XMin * FUnits.Factor, _extent.YMin * FUnits.Factor, 0);
            var max = __Global.GisPoint3D(_extent.XMax * FUnits.Factor, _extent.YMax * FUnits.Factor, 0);

            min.X = min.X + PrimeMeridian.Longitude;
            max.X = max.X + PrimeMeridian.Longitude;
            Datum.ToWGS3D_Ref(ref min);
            Datum.ToWGS3D_Ref(ref max);
            DRAROVEL_Extent result;

            result.XMin = min.X;
            result.YMin = min.Y;
            result.XMax = max.X;
            result.YMax = max.Y;
            return result;
        }

        #endregion
        #region public

        /// <summary>
        ///   Datum for geographic coordinate system.
        /// </summary>
        /// <value>
        ///   datum for geographic coordinate system
        /// </value>
        public DRAROVEL_CSDatum Datum
        {
            get
            {
                return FDatum;
            }
        }

        /// <summary>
        ///   Prime meridian for geographic coordinate system.
        /// </summary>
        /// <value>
        ///   prime meridian for geographic coordinate system
        /// </value>
        public DRAROVEL_CSPrimeMeridian PrimeMeridian
        {
            get
            {
                return FPrimeMeridian;
            }
        }

        /// <summary>
        ///   Units for geographic coordinate system.
        /// </summary>
        /// <value>
        ///   units for geographic coordinate system
        /// </value>
        public DRAROVEL_CSUnits Units
        {
            get
            {
                return FUnits;
            }
        }

        #endregion
    }
}
