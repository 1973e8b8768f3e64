using System;
using System.Linq;
using System.Text;
namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Base class for coordinate system classes.
    /// </summary>
    /// <remarks>
    ///   Base class intended only for internal use and should not
    ///   be directly instanced.
    /// </remarks>
    public class DRAROVEL_CSCoordinateSystem : DRAROVEL_CSAbstract
    {
        /// <summary>
        /// Placeholder returned by fget_FullWKT when a subclass does not override it, so FullWKT
        /// and PrettyWKT never yield null.
        /// </summary>
        internal const string UNKNOWN = "UNKNOWN";

        /// <summary>
        /// Last error code. ExtentFromCS, ExtentToCS and DistanceFromCS reset it to 0 on entry;
        /// point conversions only overwrite it on failure.
        /// </summary>
        protected internal int FError;
        protected internal bool FReversedCoordinates;
        protected internal int FAreaEPSG;
        protected internal bool FIgnoreVertCS;

        /// <summary>
        ///     Full coordinate system definition in standard Well-Known Text (WKT) format including user defined
        ///     parameters.
        /// </summary>
        /// <remarks>
        ///     If full definition is not found, simple definition with EPSG code will be used.
        /// </remarks>
        public string FullWKT
        {
            get { return fget_FullWKT(); }
        }

        virtual protected internal string fget_FullWKT()
        {
            return UNKNOWN;
        }

        /// <summary>
        ///     Pretty print of the <see cref="LorlaRel.RENNORIX.DRAROVEL_CSCoordinateSystem.FullWKT" /> string.
        /// </summary>
        /// <remarks>
        ///     Suitable for later saving to the WKT file.
        /// </remarks>
        public string PrettyWKT
        {
            get
            {
                return fget_PrettyWKT();
            }
        }

        /// <summary>
        /// Re-indents the flat WKT one character at a time. Every '[' and ',' ends a line and every
        /// ']' starts one. Commas inside quoted names are split too, because quotes are not
        /// tracked.
        /// </summary>
        protected internal string fget_PrettyWKT()
        {
            IndentParams s;
            string s_full;
            int i;
            char ch;

            s = default(IndentParams);
            var result = "";
            s_full = fget_FullWKT();
            // Base depth is 0, but getIndentStr emits indent + 1 pairs of spaces, so the first
            // nested line gets four spaces.
            s.indent = 0;

            for (i = 0; i <= LorlaRel.RTL.__Global.StringLast(s_full); i++)
            {
                ch = s_full[i];
                switch (ch)
                {
                    case '[':
                    {
                        // Raise the depth before the indent is built, so the line after '[' sits
                        // one level deeper than the bracket.
                        s.indent++;
                        result += new string(ch, 1) + "\r\n" + getIndentStr(ref s);
                        break;
                    }
                    case ',':
                    {
                        result += new string(ch, 1) + "\r\n" + getIndentStr(ref s);
                        break;
                    }
                    case ']':
                    {
                        // Lower the depth first, so ']' lines up with the element that opened it.
                        // For "A[B]" this gives "A[", "    B", "  ]".
                        s.indent--;
                        result += "\r\n" + getIndentStr(ref s) + new string(ch, 1);
                        break;
                    }

                    default:
                    {
                        result += new string(ch, 1);
                        break;
                    }
                }
            }
            return result;
        }
        #region internals

        internal struct IndentParams
        {
            public int indent;
        }

        internal struct BoundingParams
        {
            public DRAROVEL_Shape bnd_common;
            public DRAROVEL_CSCoordinateSystem gn;
        }

        /// <summary>
        /// Returns (indent + 1) copies of two spaces. For example, indent 2 gives six spaces, and
        /// indent -1 (unbalanced ']') gives an empty string.
        /// </summary>
        internal static string getIndentStr(ref IndentParams _params)
        {
            int i;
            var result = "";
            for (i = 0; i <= _params.indent; i++)
                result += "  ";
            return result;
        }

        /// <summary>
        /// Copies the shared WGS boundary into this system part by part, point by point, through
        /// FromWGS. The caller owns the new polygon, and bnd_common is left untouched.
        /// </summary>
        internal static DRAROVEL_ShapePolygon poly_poly(ref BoundingParams _params)
        {
            int i, j;
            DRAROVEL_Point r;
            var result = new DRAROVEL_ShapePolygon();

            for (i = 0; i <= _params.bnd_common.GetNumParts() - 1; i++)
            {
                result.AddPart();
                for (j = 0; j <= _params.bnd_common.GetPartSize(i) - 1; j++)
                {
                    r = _params.bnd_common.GetPoint(i, j);
                    result.AddPoint(_params.gn.FromWGS(r));
                }
            }
            return result;
        }

        /// <summary>
        ///   For internal use only.
        /// </summary>
        virtual protected internal DRAROVEL_Extent fget_ValidityExtentWGS()
        {
            // The default validity is the whole world in radians: longitude ±π, latitude ±π/2.
            return __Global.GisExtent(-Math.PI, -Math.PI / 2, Math.PI, Math.PI / 2);
        }

        virtual protected internal DRAROVEL_Extent fget_ValidityExtent()
        {
            // The validity extent in native units is derived from the WGS extent, so subclasses
            // only need to override fget_ValidityExtentWGS.
            return ExtentFromWGS(ValidityExtentWGS);
        }

        /// <summary>
        /// Returns null unless overridden. BoundingPolygon treats null as having no known boundary.
        /// </summary>
        virtual protected internal object getBoundings(bool _wgs)
        {
            return null;
        }

        #endregion internals

        #region internals

        /// <summary>
        ///   For internal use only.
        /// </summary>
        public override void Assign(object _source)
        {
            base.Assign(_source);
            // The cast result is used without a check, so _source must be a
            // DRAROVEL_CSCoordinateSystem or a NullReferenceException follows.
            FReversedCoordinates = (_source as DRAROVEL_CSCoordinateSystem).FReversedCoordinates;
        }

        /// <summary>
        ///   For internal use only.
        /// </summary>
        virtual public DRAROVEL_Point ToGeocs(DRAROVEL_Point _coords)
        {
            var result = _coords;
            return result;
        }

        /// <summary>
        ///   For internal use only.
        /// </summary>
        virtual public DRAROVEL_Point3D ToGeocs3D(DRAROVEL_Point3D _coords)
        {
            var result = _coords;
            return result;
        }

        /// <summary>
        ///   For internal use only.
        /// </summary>
        virtual public DRAROVEL_Point FromGeocs(DRAROVEL_Point _coords)
        {
            var result = _coords;
            return result;
        }

        /// <summary>
        ///   For internal use only.
        /// </summary>
        virtual public DRAROVEL_Point3D FromGeocs3D(DRAROVEL_Point3D _coords)
        {
            var result = _coords;
            return result;
        }

        /// <summary>
        ///   For internal use only.
        /// </summary>
        virtual public void ToWGS3D_Ref(ref DRAROVEL_Point3D _coords)
        {
        }

        /// <summary>
        ///   For internal use only.
        /// </summary>
        virtual public void FromWGS3D_Ref(ref DRAROVEL_Point3D _coords)
        {
        }

        /// <summary>
        ///   For internal use only.
        /// </summary>
        virtual public DRAROVEL_Extent ExtentFromWGS(DRAROVEL_Extent _extent)
        {
            return new DRAROVEL_Extent();
        }

        /// <summary>
        ///   For internal use only.
        /// </summary>
        virtual public DRAROVEL_Extent ExtentToWGS(DRAROVEL_Extent _extent)
        {
            return new DRAROVEL_Extent();
        }

        /// <summary>
        ///   For internal use only.
        /// </summary>
        virtual public object BoundingPolygon(DRAROVEL_CSCoordinateSystem _cs)
        {
            // Intersects both systems' WGS boundaries and returns the overlap expressed in this
            // system. Returns null if either boundary or their intersection is missing.
            object result = null;
            var bnd_cs = null as DRAROVEL_ShapePolygon;
            var bnd_current = null as DRAROVEL_ShapePolygon;
            BoundingParams s = default(BoundingParams);
            s.gn = this;
            s.bnd_common = null;

            try
            {
                bnd_cs = _cs.getBoundings(true) as DRAROVEL_ShapePolygon;
                if (bnd_cs == null)
                    return result;

                bnd_current = getBoundings(true) as DRAROVEL_ShapePolygon;
                if (bnd_current == null)
                    return result;

                s.bnd_common = bnd_cs.Intersection(bnd_current, true);
                if (s.bnd_common == null)
                    return result;

                // Projection happens before the finally block frees bnd_common, because poly_poly
                // reads it.
                result = poly_poly(ref s);
            }
            finally
            {
                // All three intermediate shapes are freed on every path, including early returns.
                // Only the projected copy survives.
                object obj = bnd_cs;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                obj = bnd_current;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                obj = s.bnd_common;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                s.bnd_common = null;
            }
            return result;
        }

        #endregion internals

        /// <summary>
        ///   Checks if coordinate systems are equal.
        /// </summary>
        /// <param name="_cs">
        ///   coordinate system to be compared
        /// </param>
        /// <returns>
        ///   true if equal
        /// </returns>
        /// <remarks>
        ///   If EPSG is set for both instances, then mere compare of
        ///   EPSG codes is made.
        /// </remarks>
        public bool IsSame(DRAROVEL_CSCoordinateSystem _cs)
        {
            // Equality rests on EPSG alone, so two systems with EPSG 0 count as the same.
            var result = (_cs != null) && (EPSG == _cs.EPSG);
            return result;
        }

        /// <summary>
        ///   Checks if coordinate systems can be converted.
        /// </summary>
        /// <param name="_cs">
        ///   coordinate system to be converted
        /// </param>
        /// <returns>
        ///   true if can be converted
        /// </returns>
        /// <remarks>
        ///   For internal use only.
        /// </remarks>
        public bool CanConvert(DRAROVEL_CSCoordinateSystem _cs)
        {
            // A conversion needs two distinct, non-zero EPSG codes. For equal codes it returns
            // false, while CanConvertEx still accepts them.
            var result = (_cs != null) && (EPSG != 0) && (_cs.EPSG != 0) && (EPSG != _cs.EPSG);
            return result;
        }

        /// <summary>
        ///   Checks if coordinate systems can be converted without any extra parameters.
        /// </summary>
        /// <param name="_cs">
        ///   coordinate system to be converted
        /// </param>
        /// <returns>
        ///   true if can be converted
        /// </returns>
        public bool CanConvertEx(DRAROVEL_CSCoordinateSystem _cs)
        {
            var result = this.IsSame(_cs) ? true : this.CanConvert(_cs);
            return result;
        }

        /// <summary>
        ///   Convert X, Y point from this system to current
        ///   coordinate system.
        /// </summary>
        /// <param name="_cs">
        ///   coordinate system to be converted from
        /// </param>
        /// <param name="_coords">
        ///   coordinates in X, Y axis
        /// </param>
        /// <returns>
        ///   converted coordinates
        /// </returns>
        /// <remarks>
        ///   For internal use only.
        /// </remarks>
        public DRAROVEL_Point FromCS(DRAROVEL_CSCoordinateSystem _cs,
                                        DRAROVEL_Point _coords)
        {
            DRAROVEL_Point result;
            // An unknown (0) EPSG on either side, or the same EPSG, passes coordinates through
            // unchanged. No error is set in that case.
            if ((_cs.EPSG == 0) || (EPSG == 0) || (_cs.EPSG == EPSG))
                return _coords;

            result = _cs.ToWGS(_coords);

            // An X beyond float range (3.4E38) is the failure marker from ToWGS. It is returned as
            // is, and the source system's error is copied.
            if (result.X > 3.4E38)
            {
                FError = _cs.FError;
                return result;
            }

            result = FromWGS(result);
            return result;
        }

        /// <summary>
        ///   Convert X, Y, Z point from this system to current
        ///   coordinate system.
        /// </summary>
        /// <param name="_cs">
        ///   coordinate system to be converted from
        /// </param>
        /// <param name="_coords">
        ///   coordinates in X, Y axis
        /// </param>
        /// <returns>
        ///   converted coordinates
        /// </returns>
        /// <remarks>
        ///   For internal use only.
        /// </remarks>
        public DRAROVEL_Point3D FromCS3D(DRAROVEL_CSCoordinateSystem _cs,
                                            DRAROVEL_Point3D _coords)
        {
            DRAROVEL_Point3D result;
            if ((_cs.EPSG == 0) || (EPSG == 0) || (_cs.EPSG == EPSG))
                return _coords;

            result = _cs.ToWGS3D(_coords);

            if (result.X > 3.4E38)
            {
                FError = _cs.FError;
                return result;
            }

            result = FromWGS3D(result);
            return result;
        }

        /// <summary>
        ///   Convert X, Y point from current system to another
        ///   coordinate system.
        /// </summary>
        /// <param name="_cs">
        ///   coordinate system to be converted to
        /// </param>
        /// <param name="_coords">
        ///   coordinates in X, Y axis
        /// </param>
        /// <returns>
        ///   converted coordinates
        /// </returns>
        /// <remarks>
        ///   For internal use only.
        /// </remarks>
        public DRAROVEL_Point ToCS(DRAROVEL_CSCoordinateSystem _cs,
                                      DRAROVEL_Point _coords)
        {
            DRAROVEL_Point result;
            if ((_cs.EPSG == 0) || (EPSG == 0) || (_cs.EPSG == EPSG))
                return _coords;

            // Every conversion pivots through WGS 84: source to WGS first, then WGS to target.
            result = ToWGS(_coords);

            if (result.X > 3.4E38)
            {
                FError = _cs.FError;
                return result;
            }

            result = _cs.FromWGS(result);
            return result;
        }

        /// <summary>
        ///   Convert X, Y, Z point from current system to another
        ///   coordinate system.
        /// </summary>
        /// <param name="_cs">
        ///   coordinate system to be converted to
        /// </param>
        /// <param name="_coords">
        ///   coordinates in X, Y axis
        /// </param>
        /// <returns>
        ///   converted coordinates
        /// </returns>
        /// <remarks>
        ///   For internal use only.
        /// </remarks>
        public DRAROVEL_Point3D ToCS3D(DRAROVEL_CSCoordinateSystem _cs,
                                          DRAROVEL_Point3D _coords)
        {
            DRAROVEL_Point3D result;
            if ((_cs.EPSG == 0) || (EPSG == 0) || (_cs.EPSG == EPSG))
                return _coords;

            result = ToWGS3D(_coords);

            if (result.X > 3.4E38)
            {
                FError = _cs.FError;
                return result;
            }

            result = _cs.FromWGS3D(result);
            return result;
        }

        /// <summary>
        ///   Convert X, Y point from current system to WGS 84
        ///   coordinate system.
        /// </summary>
        /// <param name="_coords">
        ///   coordinates in X, Y axis
        /// </param>
        /// <returns>
        ///   converted coordinates
        /// </returns>
        /// <remarks>
        ///   For internal use only.
        /// </remarks>
        public DRAROVEL_Point ToWGS(DRAROVEL_Point _coords)
        {
            var tmp = new DRAROVEL_Point3D();
            tmp.X = _coords.X;
            tmp.Y = _coords.Y;
            tmp.Z = 0;
            tmp.M = 0;
            // Z and M are zeroed, so a 2D conversion never carries stale height into a datum
            // shift. Only X and Y are read back.
            ToWGS3D_Ref(ref tmp);
            var result = new DRAROVEL_Point();
            result.X = tmp.X;
            result.Y = tmp.Y;
            return result;
        }

        /// <summary>
        ///   Convert X, Y, Z point from current system to WGS 84
        ///   coordinate system.
        /// </summary>
        /// <param name="_coords">
        ///   coordinates in X, Y axis
        /// </param>
        /// <returns>
        ///   converted coordinates
        /// </returns>
        /// <remarks>
        ///   For internal use only.
        /// </remarks>
        public DRAROVEL_Point3D ToWGS3D(DRAROVEL_Point3D _coords)
        {
            DRAROVEL_Point3D tmp;
            tmp.X = _coords.X;
            tmp.Y = _coords.Y;
            tmp.Z = _coords.Z;
            tmp.M = _coords.M;
            ToWGS3D_Ref(ref tmp);
            return tmp;
        }

        /// <summary>
        ///   Convert X, Y point from WGS 84 to current
        ///   coordinate system.
        /// </summary>
        /// <param name="_coords">
        ///   coordinates in X, Y axis
        /// </param>
        /// <returns>
        ///   converted coordinates
        /// </returns>
        /// <remarks>
        ///   For internal use only.
        /// </remarks>
        public DRAROVEL_Point FromWGS(DRAROVEL_Point _coords)
        {
            var tmp = new DRAROVEL_Point3D();
            tmp.X = _coords.X;
            tmp.Y = _coords.Y;
            tmp.Z = 0;
            tmp.M = 0;
            FromWGS3D_Ref(ref tmp);
            var result = new DRAROVEL_Point();
            result.X = tmp.X;
            result.Y = tmp.Y;
            return result;
        }

        /// <summary>
        ///   Convert X, Y, point from WGS 84 to current
        ///   coordinate system.
        /// </summary>
        /// <param name="_coords">
        ///   coordinates in X, Y axis
        /// </param>
        /// <returns>
        ///   converted coordinates
        /// </returns>
        /// <remarks>
        ///   For internal use only.
        /// </remarks>
        public DRAROVEL_Point3D FromWGS3D(DRAROVEL_Point3D _coords)
        {
            DRAROVEL_Point3D tmp;
            tmp.X = _coords.X;
            tmp.Y = _coords.Y;
            tmp.Z = _coords.Z;
            tmp.M = _coords.M;
            FromWGS3D_Ref(ref tmp);
            return tmp;
        }

        /// <summary>
        ///   Convert X, Y extent from this system to current
        ///   coordinate system.
        /// </summary>
        /// <param name="_cs">
        ///   coordinate system to be converted from
        /// </param>
        /// <param name="_extent">
        ///   extent to be converted
        /// </param>
        /// <returns>
        ///   converted extent
        /// </returns>
        /// <remarks>
        ///   For internal use only.
        /// </remarks>
        public DRAROVEL_Extent ExtentFromCS(DRAROVEL_CSCoordinateSystem _cs,
                                              DRAROVEL_Extent _extent)
        {
            FError = 0;
            DRAROVEL_Extent result;
            DRAROVEL_Extent new_extent;
            if ((_cs.EPSG == 0) || (EPSG == 0) || (_cs.EPSG == EPSG))
                return _extent;

            // A whole-world extent is not sent through ToWGS. The full WGS range in radians is
            // mapped directly into the target instead.
            if (__Global.GisIsWholeWorld(_extent))
            {
                new_extent = __Global.GisExtent(-Math.PI, -Math.PI / 2, Math.PI, Math.PI / 2);
                return ExtentFromWGS(new_extent);
            }

            new_extent = _cs.ExtentToWGS(_extent);

            // The failure marker on either X bound returns the largest possible extent (±1.7E308)
            // instead of a half-converted one.
            if ((new_extent.XMin > 3.4E38) || (new_extent.XMax > 3.4E38))
            {
                FError = _cs.FError;
                return __Global.GisExtent(-1.7E308, -1.7E308, 1.7E308, 1.7E308);
            }

            // The WGS extent is clipped to ±π by ±π/2 before mapping back, so out-of-range
            // longitudes and latitudes never reach ExtentFromWGS.
            new_extent = __Global.GisCommonExtent(__Global.GisExtent(-Math.PI, -Math.PI / 2, Math.PI, Math.PI / 2), new_extent);
            result = ExtentFromWGS(new_extent);
            return result;
        }

        /// <summary>
        ///   Convert X, Y point from current system to another coordinate system.
        /// </summary>
        /// <param name="_cs">
        ///   coordinate system to be converted to
        /// </param>
        /// <param name="_extent">
        ///   extent to be converted
        /// </param>
        /// <returns>
        ///   converted extent
        /// </returns>
        /// <remarks>
        ///   For internal use only.
        /// </remarks>
        public DRAROVEL_Extent ExtentToCS(DRAROVEL_CSCoordinateSystem _cs,
                                            DRAROVEL_Extent _extent)
        {
            FError = 0;
            DRAROVEL_Extent result;
            DRAROVEL_Extent new_extent;
            if ((_cs.EPSG == 0) || (EPSG == 0) || (_cs.EPSG == EPSG))
                return _extent;

            if (__Global.GisIsWholeWorld(_extent))
            {
                new_extent = __Global.GisExtent(-Math.PI, -Math.PI / 2, Math.PI, Math.PI / 2);
                return _cs.ExtentFromWGS(new_extent);
            }

            new_extent = ExtentToWGS(_extent);

            if ((new_extent.XMin > 3.4E38) || (new_extent.XMax > 3.4E38))
            {
                FError = _cs.FError;
                result = __Global.GisExtent(-1.7E308, -1.7E308, 1.7E308, 1.7E308);
                return result;
            }

            new_extent = __Global.GisCommonExtent(__Global.GisExtent(-Math.PI, -Math.PI / 2, Math.PI, Math.PI / 2), new_extent);
            result = _cs.ExtentFromWGS(new_extent);
            // Unlike ExtentFromCS, the final error is taken from the target system after its
            // ExtentFromWGS.
            FError = _cs.Error;
            return result;
        }
        #region public

        /// <summary>
        ///   Calculates distance in meters.
        /// </summary>
        /// <param name="_from">
        ///   left top corner coordinates
        /// </param>
        /// <param name="_to">
        ///   right bottom corner coordinates
        /// </param>
        /// <returns>
        ///   distance calculated for this ellipsoid
        /// </returns>
        public double Distance(DRAROVEL_Point _from, DRAROVEL_Point _to)
        {
            // Both points are in this system. The result is -1 when EPSG is 0, and 1.7E308 when a
            // conversion fails.
            return DistanceFromCS(this, _from, this, _to);
        }

        /// <summary>
        ///   Calculates distance in meters.
        /// </summary>
        /// <param name="_from_cs">
        ///   left top corner coordinates definition
        /// </param>
        /// <param name="_from">
        ///   left top corner coordinates
        /// </param>
        /// <param name="_to_cs">
        ///   right bottom corner coordinates definition
        /// </param>
        /// <param name="_to">
        ///   right bottom corner coordinates
        /// </param>
        /// <returns>
        ///   distance calculated for this ellipsoid
        /// </returns>
        public double DistanceFromCS(DRAROVEL_CSCoordinateSystem _from_cs,
                                            DRAROVEL_Point _from,
                                            DRAROVEL_CSCoordinateSystem _to_cs,
                                            DRAROVEL_Point _to)
        {
            FError = 0;
            var gcs = null as DRAROVEL_CSGeographicCoordinateSystem;
            DRAROVEL_Point p_from, p_to;
            // -1 signals missing systems or unknown EPSG codes, and 1.7E308 signals a conversion
            // failure, so callers must check both before using the distance.
            var result = -1.0;
            if ((_from_cs == null) || (_to_cs == null) || (EPSG == 0) || (_from_cs.EPSG == 0) || (_to_cs.EPSG == 0))
                return result;

            // The ellipsoid comes from this system's geographic base. If the system is neither
            // geographic nor projected, gcs stays null and the next call throws.
            if (this is DRAROVEL_CSGeographicCoordinateSystem)
                gcs = this as DRAROVEL_CSGeographicCoordinateSystem;
            else if (this is DRAROVEL_CSProjectedCoordinateSystem)
                gcs = (this as DRAROVEL_CSProjectedCoordinateSystem).Geocs;

            result = 1.7E308;
            p_from = gcs.FromCS(_from_cs, _from);
            if (p_from.X > 3.4E38)
            {
                FError = gcs.FError;
                return result;
            }

            p_to = gcs.FromCS(_to_cs, _to);
            if (p_to.X > 3.4E38)
            {
                FError = gcs.FError;
                return result;
            }

            // Native angular units are converted to the base unit before the ellipsoid distance is
            // computed.
            p_from.X = gcs.Units.ToBase(p_from.X);
            p_from.Y = gcs.Units.ToBase(p_from.Y);
            p_to.X = gcs.Units.ToBase(p_to.X);
            p_to.Y = gcs.Units.ToBase(p_to.Y);
            result = gcs.Datum.Ellipsoid.Distance(p_from, p_to);
            return result;
        }

        /// <summary>
        ///   Full coordinate system definition in standard Well-Known
        ///   Text (WKT) format including user defined parameters.
        /// </summary>
        /// <param name="_path">
        ///   name and path for WKT file to be created
        /// </param>
        /// <remarks>
        ///   If full definition is not found, simple definition with
        ///   EPSG code will be used.
        /// </remarks>
        public void SaveAsWKTFile(string _path)
        {
            var wkt_text = new LorlaRel.RTL.TStringList();

            try
            {
                wkt_text.Text = FullWKT;
                // The plain WKT is written as ASCII. The pretty variant below uses the string
                // list's default encoding.
                wkt_text.SaveToFile(_path, System.Text.Encoding.ASCII);
            }
            finally
            {
                object obj = wkt_text;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
        }

        /// <summary>
        ///   Full coordinate system definition in pretty print Well-Known
        ///   Text (WKT) format including user defined parameters.
        /// </summary>
        /// <param name="_path">
        ///   name and path for WKT file to be created
        /// </param>
        /// <remarks>
        ///   If full definition is not found, simple definition with
        ///   EPSG code will be used.
        /// </remarks>
        public void SaveAsPrettyWKTFile(string _path)
        {
            var wkt_text = new LorlaRel.RTL.TStringList();

            try
            {
                wkt_text.Text = PrettyWKT;
                wkt_text.SaveToFile(_path);
            }
            finally
            {
                object obj = wkt_text;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
        }

        /// <summary>
        ///   Last internal error.
        /// </summary>
        /// <value>
        ///   internal use only
        /// </value>
        public int Error
        {
            get
            {
                return FError;
            }
        }

        /// <summary>
        ///   Specifies the order of values for this coordinate system.
        /// </summary>
        /// <value>
        ///   <c>false</c> X, Y <br />
        ///   <c>true</c> Y, X (default for CS without valid EPSG)
        /// </value>
        /// <remarks>
        ///   <see cref="LorlaRel.RENNORIX.DRAROVEL_Utils.GisCoordinateSystemList">
        ///       GisCoordinateSystemList </see>
        /// </remarks>
        public bool ReversedCoordinates
        {
            get
            {
                return FReversedCoordinates;
            }
            set
            {
                FReversedCoordinates = value;
            }
        }

        /// <summary>
        ///   Validity extent for projected coordinate system in WGS 84.
        /// </summary>
        /// <value>
        ///   extent for WGS 84 mapping coordinate system as a whole
        /// </value>
        public DRAROVEL_Extent ValidityExtentWGS
        {
            get
            {
                return fget_ValidityExtentWGS();
            }
        }

        /// <summary>
        ///   Validity extent for projected coordinate system in target mapping system
        /// </summary>
        /// <value>
        ///   extent for mapping coordinate system as a whole
        /// </value>
        public DRAROVEL_Extent ValidityExtent
        {
            get
            {
                return fget_ValidityExtent();
            }
        }

        /// <summary>
        ///   EPSG code of Area of Use.
        /// </summary>
        /// <value>
        ///   EPSG code of an area. 0 if invalid
        /// </value>
        /// <remarks>
        ///   <see cref="LorlaRel.RENNORIX.DRAROVEL_Utils.GisCoordinateSystemList">
        ///       GisCoordinateSystemList </see>
        /// </remarks>
        public int AreaEPSG
        {
            get
            {
                return FAreaEPSG;
            }
        }

        /// <summary>
        ///   Determines if we want to ignore vertical CS.
        /// </summary>
        /// <value>
        ///   <c>true</c> if Vertical CS is to be ignored <br />
        ///   <c>false</c> if Vertical CS not ignored
        /// </value>
        /// <remarks>
        ///   <c>false</c> by default<br />
        ///   To prevent mistakes in EPSG codes
        /// </remarks>
        public bool IgnoreVertCS
        {
            get
            {
                return FIgnoreVertCS;
            }
            set
            {
                FIgnoreVertCS = value;
            }
        }

        #endregion
        #region protected

        /// <summary>
        ///   Create instance of class.
        /// </summary>
        public DRAROVEL_CSCoordinateSystem():base()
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
        public DRAROVEL_CSCoordinateSystem(int _epsg,
                string _wkt
            ):base(_epsg, _wkt)
        {
        }

        #endregion
    }
}
