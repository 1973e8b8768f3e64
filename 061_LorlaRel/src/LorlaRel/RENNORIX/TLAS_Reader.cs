/*
 * Reads LAS point-cloud files directly from a buffered file stream, and reads LAZ files through
 * the LASzip library, which is loaded at run time. It exposes the header, the variable length
 * records, the points and a coordinate system. The constructor picks the path from the file
 * extension, and Open must run next to load the header and records and to fix FMaxPOffset, the
 * byte limit for point reads. Callers take a numbered cursor with CursorOpen, position it with
 * MoveFirst or LocatePoint, advance it with MoveNext, and query the current point through the
 * GetPoint accessors. GetCS prefers an OGC WKT record and otherwise assembles a system from
 * GeoTIFF keys through prepareCS and the cp helpers.
 */
using System;
using System.Text;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Class which provides basic methods for LAS Reading operations.
    /// </summary>
    internal class TLAS_Reader : DRAROVEL_ObjectDisposable
    {
        /// <summary>
        /// Reading state for one cursor. The cursor number is the index into cursorState, and the
        /// entries are value types, so the code always updates them in place through the array
        /// element.
        /// </summary>
        public struct T_cursorStateLAS
        {
            /// <summary>
            /// Set by CursorOpen and cleared by CursorClose. CursorClose removes trailing entries
            /// whose flag is false, so the array length tracks the highest cursor still in use.
            /// </summary>
            public bool curInUse;
            /// <summary>
            /// Used only on the LAS path, where it holds the byte offset of the next record. Each
            /// MoveNext seeks here before reading, so cursors can share FStream without disturbing
            /// each other.
            /// </summary>
            public long curPosition; // current reading position
            /// <summary>
            /// Set to 0 by MoveFirst on the LAS path and to the 1-based number of the last record
            /// read after that. On the LAZ path it takes whatever index the library reports.
            /// </summary>
            public long curPointIndex; // point index number
            /// <summary>
            /// Created on demand by preparePoint and reused for every read on this cursor.
            /// CursorClose frees it once the entry is trimmed from the array.
            /// </summary>
            public TLAS_PointDataRecordFormat curPoint; // point entry under the cursor
        }
        /// <summary>
        /// Filled by Open. Its record length and point-data offset drive LAS positioning, and its
        /// scale factors and offsets are handed to every GetPoint call.
        /// </summary>
        internal TLAS_PublicHeaderBlock FHeader;
        /// <summary>
        /// Holds TLAS_VariableLengthRecord items in file order, followed by the extended records.
        /// GetCS scans every item, and for each kind of value the last item that carries it wins.
        /// </summary>
        internal LorlaRel.RTL.TObjectList<object> FVLR; // of TLAS_VariableLengthRecord
        /// <summary>
        /// Null for LAZ files, because the library reads those itself. For LAS files the
        /// constructor opens it, and Open reads the header and records from it.
        /// </summary>
        internal DRAROVEL_BufferedStream FStream;
        /// <summary>
        /// Null until the first CursorOpen. It grows to the highest cursor number plus one and
        /// shrinks again in CursorClose.
        /// </summary>
        internal T_cursorStateLAS[] cursorState;
        /// <summary>
        /// End offset for point data. GetEof on the LAS path reports the end as soon as a full
        /// record would pass this offset.
        /// </summary>
        internal Int64 FMaxPOffset;
        /// <summary>
        /// Set only on the LAZ path of Open. It takes the legacy point count, or the extended count
        /// when the legacy count is zero.
        /// </summary>
        internal Int64 FMaxPoints;
        internal bool FIsLaz; // is .laz file ?
        /// <summary>
        /// Also decides whether doDestroy decrements the shared library instance count, so only
        /// readers that loaded the library release it.
        /// </summary>
        internal bool FIsLazInit; // is LASzip.dll initialized ?
        /// <summary>
        /// Used by the library to open LAZ files and included in every error raised by check.
        /// </summary>
        internal String FPath;

        /// <summary>
        /// Bridges the object-typed global FreeObject to a typed field. It passes a local by
        /// reference and then writes back whatever the call left in that local, so the caller's
        /// field reflects the result.
        /// </summary>
        private static void FreeObject<T>( ref T _obj ) where T : class
        {
            object obj = _obj;
            LorlaRel.RTL.__Global.FreeObject( ref obj );
            _obj = (T)obj;
        }

        ///<summary>
        ///  Last received error code.
        ///</summary>
        ///<param name="_status">
        ///  LASzip return code
        ///</param>
        internal void check( int _status )
        {
            String s;
            if ( _status == 0 ) return;
            s = T_LASZipLib.check( _status );
            throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEREAD ) + "\r\n"
                       + LorlaRel.RTL.__Global.Format( "%s", s ), FPath, 0 );
        }

        /// <summary>
        /// Shared by-ref state for the cp helpers. key and the two parameter arrays let cpn resolve
        /// a key's value, and the projection fields, which start as NaN meaning absent, carry the
        /// collected parameters into cpv and cpu.
        /// </summary>
        internal struct rs
        {
            public TLAS_VLRKeyEntry key;
            public double[] _doubleparams;
            public string _asciiparams;
            public int keyProjCoordTrans;
            public double keyProjNatOriginLong;
            public double keyProjNatOriginLat;
            public double keyProjScaleAtNatOrigin;
            public double keyProjFalseEasting;
            public double keyProjFalseNorthing;
            public double keyProjCenterLong;
            public double keyProjCenterLat;
            public double keyProjAzimuthAngle;
            public double keyProjScaleAtCenter;
            public double keyProjStdParallel1;
            public double keyProjCenterEasting;
            public double keyProjCenterNorthing;
            public double keyProjFalseOriginLong;
            public double keyProjFalseOriginLat;
            public double keyProjStdParallel2;
            public double keyProjStraightVertPoleLong;
            public string keyPCSCitation;
        }

        /// <summary>
        /// Builds a coordinate system from GeoTIFF keys in two phases. First it loops over the keys
        /// and stores each value in a local or in rs1. It then resolves units, ellipsoid, prime
        /// meridian, datum, geographic system and projected system, each from an EPSG code when the
        /// code lies in 1 to 32766, or from explicit values otherwise. GTModelType finally picks
        /// the projected result (1) or the geographic result (2), and anything else gives the
        /// unknown system.
        /// </summary>
        internal DRAROVEL_CSCoordinateSystem prepareCS (
            TLAS_VLRGeoKeys _vlr,
            string _asciiparams,
            double[] _doubleparams
          )
        {
            rs rs1 = new rs();
            rs1._doubleparams = _doubleparams;
            rs1._asciiparams = _asciiparams;

            // Starting from the unknown system lets the early returns below (null keys,
            // user-defined transform) yield a usable value.
            DRAROVEL_CSCoordinateSystem res = __Global.CSUnknownCoordinateSystem();
            if(_vlr == null) return res;

            // Prime meridian, geographic linear units, angular units and projected linear units
            // start at fixed codes, not -1, so they resolve through the EPSG lists even when the
            // file lacks those keys. Other integer keys start at -1 and doubles at NaN, which
            // means absent.
            int keyGTModelType = -1;
            int keyGTRasterType = -1;
            string keyGTCitation = "";
            int keyGeographicType = -1;
            string keyGeogCitation = "";
            int keyGeogGeodeticDatum = -1;
            int keyGeogPrimeMeridian = 8901;
            double keyGeogPrimeMeridianLong = double.NaN;
            int keyGeogLinearUnits = 9001;
            double keyGeogLinearUnitSize = double.NaN;
            int keyGeogAngularUnits = 9102;
            double keyGeogAngularUnitSize = double.NaN;
            int keyGeogEllipsoid = -1;
            double keyGeogSemiMajorAxis = double.NaN;
            double keyGeogSemiMinorAxis = double.NaN;
            double keyGeogInvFlattening = double.NaN;
            int keyGeogAzimuthUnits = -1;
            double keyGeogPrimeMeridianOffset = double.NaN;
            int keyProjectedCSType = -1;
            rs1.keyPCSCitation = "";
            int keyProjection = -1;
            rs1.keyProjCoordTrans = -1;
            int keyProjLinearUnits = 9001;
            double keyProjLinearUnitSize = double.NaN;
            rs1.keyProjStdParallel1 = double.NaN;
            rs1.keyProjStdParallel2 = double.NaN;
            rs1.keyProjNatOriginLong = double.NaN;
            rs1.keyProjNatOriginLat = double.NaN;
            rs1.keyProjFalseEasting = double.NaN;
            rs1.keyProjFalseNorthing = double.NaN;
            rs1.keyProjFalseOriginLong = double.NaN;
            rs1.keyProjFalseOriginLat = double.NaN;
            double keyProjFalseOriginEasting = double.NaN;
            double keyProjFalseOriginNorthing = double.NaN;
            rs1.keyProjCenterLong = double.NaN;
            rs1.keyProjCenterLat = double.NaN;
            rs1.keyProjCenterEasting = double.NaN;
            rs1.keyProjCenterNorthing = double.NaN;
            rs1.keyProjScaleAtNatOrigin = double.NaN;
            rs1.keyProjScaleAtCenter = double.NaN;
            rs1.keyProjAzimuthAngle = double.NaN;
            rs1.keyProjStraightVertPoleLong = double.NaN;
            short keyVerticalType = -1;
            string keyVerticalCitation = "";
            short keyVerticalDatum = -1;
            short keyVerticalUnits = -1;

            // Keys are read in order, so a repeated KeyID overwrites the earlier value. Integer
            // keys go through cpq, doubles through cpp, text through cpo, and unlisted IDs are
            // ignored.
            for (int idx = 0; idx < (_vlr.NumberOfKeys); idx++)
            {
                rs1.key = _vlr.FKeys[idx];
                switch ( rs1.key.KeyID )
                {
                    case GeoKeys.GTModelTypeGeoKey:
                        keyGTModelType = cpq( ref rs1 );
                        break;
                    case GeoKeys.GTRasterTypeGeoKey:
                        keyGTRasterType = cpq( ref rs1 );
                        break;
                    case GeoKeys.GTCitationGeoKey:
                        keyGTCitation = cpo( ref rs1 );
                        break;
                    case GeoKeys.GeographicTypeGeoKey:
                        keyGeographicType = cpq( ref rs1 );
                        break;
                    case GeoKeys.GeogCitationGeoKey:
                        keyGeogCitation = cpo( ref rs1 );
                        break;
                    case GeoKeys.GeogGeodeticDatumGeoKey:
                        keyGeogGeodeticDatum = cpq( ref rs1 );
                        break;
                    case GeoKeys.GeogPrimeMeridianGeoKey:
                        keyGeogPrimeMeridian = cpq( ref rs1 );
                        break;
                    case GeoKeys.GeogPrimeMeridianLongGeoKey:
                        keyGeogPrimeMeridianLong = cpp( ref rs1 );
                        break;
                    case GeoKeys.GeogLinearUnitsGeoKey:
                        keyGeogLinearUnits = cpq( ref rs1 );
                        break;
                    case GeoKeys.GeogLinearUnitSizeGeoKey:
                        keyGeogLinearUnitSize = cpp( ref rs1 );
                        break;
                    case GeoKeys.GeogAngularUnitsGeoKey:
                        keyGeogAngularUnits = cpq( ref rs1 );
                        break;
                    case GeoKeys.GeogAngularUnitSizeGeoKey:
                        keyGeogAngularUnitSize = cpp( ref rs1 );
                        break;
                    case GeoKeys.GeogEllipsoidGeoKey:
                        keyGeogEllipsoid = cpq( ref rs1 );
                        break;
                    case GeoKeys.GeogSemiMajorAxisGeoKey:
                        keyGeogSemiMajorAxis = cpp( ref rs1 );
                        break;
                    case GeoKeys.GeogSemiMinorAxisGeoKey:
                        keyGeogSemiMinorAxis = cpp( ref rs1 );
                        break;
                    case GeoKeys.GeogInvFlatteningGeoKey:
                        keyGeogInvFlattening = cpp( ref rs1 );
                        break;
                    case GeoKeys.GeogAzimuthUnitsGeoKey:
                        keyGeogAzimuthUnits = cpq( ref rs1 );
                        break;
                    case 2062:
                        keyGeogPrimeMeridianOffset = cpp( ref rs1 );
                        break;
                    case GeoKeys.ProjectedCSTypeGeoKey:
                        keyProjectedCSType = cpq( ref rs1 );
                        break;
                    case GeoKeys.PCSCitationGeoKey:
                        rs1.keyPCSCitation = cpo( ref rs1 );
                        break;
                    case GeoKeys.ProjectionGeoKey:
                        keyProjection = cpq( ref rs1 );
                        break;
                    case GeoKeys.ProjCoordTransGeoKey:
                        rs1.keyProjCoordTrans = cpq( ref rs1 );
                        // A user-defined transform (32767, per the comment in cpv) stops the scan
                        // and returns the unknown system at once. The keys that follow, including
                        // any EPSG projected type, are never examined.
                        if (rs1.keyProjCoordTrans == 32767) return res;
                        break;
                    case GeoKeys.ProjLinearUnitsGeoKey:
                        keyProjLinearUnits = cpq( ref rs1 );
                        break;
                    case GeoKeys.ProjLinearUnitSizeGeoKey:
                        keyProjLinearUnitSize = cpp( ref rs1 );
                        break;
                    case GeoKeys.ProjStdParallel1GeoKey:
                        rs1.keyProjStdParallel1 = cpp( ref rs1 );
                        break;
                    case GeoKeys.ProjStdParallel2GeoKey:
                        rs1.keyProjStdParallel2 = cpp( ref rs1 );
                        break;
                    case GeoKeys.ProjNatOriginLongGeoKey:
                        rs1.keyProjNatOriginLong = cpp( ref rs1 );
                        break;
                    case GeoKeys.ProjNatOriginLatGeoKey:
                        rs1.keyProjNatOriginLat = cpp( ref rs1 );
                        break;
                    case GeoKeys.ProjFalseEastingGeoKey:
                        rs1.keyProjFalseEasting = cpp( ref rs1 );
                        break;
                    case GeoKeys.ProjFalseNorthingGeoKey:
                        rs1.keyProjFalseNorthing = cpp( ref rs1 );
                        break;
                    case GeoKeys.ProjFalseOriginLongGeoKey:
                        rs1.keyProjFalseOriginLong = cpp( ref rs1 );
                        break;
                    case GeoKeys.ProjFalseOriginLatGeoKey:
                        rs1.keyProjFalseOriginLat = cpp( ref rs1 );
                        break;
                    case GeoKeys.ProjFalseOriginEastingGeoKey:
                        keyProjFalseOriginEasting = cpp( ref rs1 );
                        break;
                    case GeoKeys.ProjFalseOriginNorthingGeoKey:
                        keyProjFalseOriginNorthing = cpp( ref rs1 );
                        break;
                    case GeoKeys.ProjCenterLongGeoKey:
                        rs1.keyProjCenterLong = cpp( ref rs1 );
                        break;
                    case GeoKeys.ProjCenterLatGeoKey:
                        rs1.keyProjCenterLat = cpp( ref rs1 );
                        break;
                    case GeoKeys.ProjCenterEastingGeoKey:
                        rs1.keyProjCenterEasting = cpp( ref rs1 );
                        break;
                    case GeoKeys.ProjCenterNorthingGeoKey:
                        rs1.keyProjCenterNorthing = cpp( ref rs1 );
                        break;
                    case GeoKeys.ProjScaleAtNatOriginGeoKey:
                        rs1.keyProjScaleAtNatOrigin = cpp( ref rs1 );
                        break;
                    case GeoKeys.ProjScaleAtCenterGeoKey:
                        rs1.keyProjScaleAtCenter = cpp( ref rs1 );
                        break;
                    case GeoKeys.ProjAzimuthAngleGeoKey:
                        rs1.keyProjAzimuthAngle = cpp( ref rs1 );
                        break;
                    case GeoKeys.ProjStraightVertPoleLongGeoKey:
                        rs1.keyProjStraightVertPoleLong = cpp( ref rs1 );
                        break;
                    case GeoKeys.VerticalTypeGeoKey:
                        // cpq returns ushort, so the vertical keys are narrowed into short locals.
                        keyVerticalType = (short)cpq( ref rs1 );
                        break;
                    case GeoKeys.VerticalCitationGeoKey:
                        keyVerticalCitation = cpo( ref rs1 );
                        break;
                    case GeoKeys.VerticalDatumGeoKey:
                        keyVerticalDatum = (short)cpq( ref rs1 );
                        break;
                    case GeoKeys.VerticalUnitsGeoKey:
                        keyVerticalUnits = (short)cpq( ref rs1 );
                        break;
                    default:
                        break;
                }
            }

            // These flags record which components came from the EPSG branch. For prime meridian
            // and units this includes their default codes. Later steps use the flags to decide
            // whether a difference from an EPSG system's own components forces a custom rebuild.
            bool isunt = false;
            bool isuntl = false;
            bool ispm = false;
            bool isdt = false;
            bool isgcs = false;

            DRAROVEL_CSUnits u, ul;
            u = null;
            // Codes 1 to 32766 count as EPSG. 0, -1 and 32767 fall to the explicit-size branch.
            // Since the default is in range, that branch runs only when the key is present with an
            // out-of-range code.
            if ((keyGeogAngularUnits > 0) && (keyGeogAngularUnits < 32767))
            {
                u = __Global.CSUnitsList().ByEPSG(keyGeogAngularUnits);
                isunt = true;
            }
            else if(!LorlaRel.RTL.__Global.IsNan(keyGeogAngularUnitSize))
            {
                u = __Global.CSUnitsList().Prepare(
                   -1, "Custom_Angular", String.Empty,
                   DRAROVEL_CSUnitsType.Angular, keyGeogAngularUnitSize
               );
            }

            ul = null;
            // Linear units for the projected system come from ProjLinearUnits or
            // ProjLinearUnitSize. They are built in the same two ways as the angular units.
            if ((keyProjLinearUnits > 0) && (keyProjLinearUnits < 32767))
            {
                ul = __Global.CSUnitsList().ByEPSG(keyProjLinearUnits);
                isuntl = true;
            }
            else if(!LorlaRel.RTL.__Global.IsNan(keyProjLinearUnitSize))
            {
                ul = __Global.CSUnitsList().Prepare(
                   -1, "Custom_Linear", String.Empty,
                   DRAROVEL_CSUnitsType.Linear, keyProjLinearUnitSize
               );
            }

            DRAROVEL_CSEllipsoid e;
            e = null;
            if ((keyGeogEllipsoid > 0) && (keyGeogEllipsoid < 32767))
            {
                e = __Global.CSEllipsoidList().ByEPSG(keyGeogEllipsoid);
            }
            else if(!LorlaRel.RTL.__Global.IsNan(keyGeogSemiMajorAxis))
            {
                // Inverse flattening is derived from the axes when they differ. For example, a =
                // 6378137 and b = 6356752.314 give 6378137 / 21384.686 ≈ 298.257. If b is missing
                // or equal to a, the InvFlattening key is used, and if that is missing too, the
                // value stays 0.
                double ifl = 0;
                if(!LorlaRel.RTL.__Global.IsNan(keyGeogSemiMinorAxis) &&
                   !LorlaRel.RTL.__Global.SameValue(keyGeogSemiMajorAxis,keyGeogSemiMinorAxis))
                {
                    ifl = keyGeogSemiMajorAxis/(keyGeogSemiMajorAxis - keyGeogSemiMinorAxis);
                }
                else if(!LorlaRel.RTL.__Global.IsNan(keyGeogInvFlattening))
                {
                    ifl = keyGeogInvFlattening;
                }
                e = __Global.CSEllipsoidList().Prepare(
                  -1, "Custom_Ellipsoid",
                  keyGeogSemiMajorAxis, ifl);
            }

            DRAROVEL_CSPrimeMeridian g;
            g = null;
            if ((keyGeogPrimeMeridian > 0) && (keyGeogPrimeMeridian < 32767))
            {
                g = __Global.CSPrimeMeridianList().ByEPSG(keyGeogPrimeMeridian);
                ispm = true;
            }
            else if(!LorlaRel.RTL.__Global.IsNan(keyGeogPrimeMeridianLong))
            {
                // The prime meridian longitude is given in degrees, and Prepare receives it
                // converted to radians.
                g = __Global.CSPrimeMeridianList().Prepare(
                   -1, "Custom_Primem",
                   LorlaRel.RTL.__Global.DegToRad(keyGeogPrimeMeridianLong));
            }

            DRAROVEL_CSDatum d;
            d = null;
            if ((keyGeogGeodeticDatum > 0) && (keyGeogGeodeticDatum < 32767))
            {
                d = __Global.CSDatumList().ByEPSG(keyGeogGeodeticDatum);
                isdt = true;
            }
            else if(e != null)
            {
                // With no EPSG datum, any resolved ellipsoid yields a custom datum named after the
                // ellipsoid's WKT and carrying its EPSG code. Without an ellipsoid, d stays null.
                d = __Global.CSDatumList().Prepare(
                   -1, "Based_on_" + e.WKT,
                   e.EPSG, 0);
            }

            DRAROVEL_CSGeographicCoordinateSystem gcs;
            gcs = null;
            if(keyGeographicType > 0 && keyGeographicType < 32767)
            {
                gcs = __Global.CSGeographicCoordinateSystemList().ByEPSG( keyGeographicType );
                isgcs = true;
            }
            // Validation and custom building happen only when datum, prime meridian and units are
            // all resolved. Otherwise any EPSG geographic system found above is kept unchecked.
            if(d != null && g != null && u != null)
            {
                if(gcs != null)
                {
                    // An EPSG system is dropped only when a component differs and that component
                    // came from an EPSG code. For example, GeographicType with datum X plus a
                    // GeogGeodeticDatum key naming datum Y leads to a custom system on Y.
                    if(((gcs.Datum.EPSG != d.EPSG) && isdt) ||
                       ((gcs.PrimeMeridian.EPSG != g.EPSG) && ispm) ||
                       ((gcs.Units.EPSG != u.EPSG) && isunt)
                    )
                    {
                        gcs = null;
                    }
                }
                if(gcs == null)
                {
                    // Replaces a missing or dropped geographic system with one built from the
                    // datum, prime meridian and unit codes, named after the datum's WKT.
                    gcs = (DRAROVEL_CSGeographicCoordinateSystem)
                        __Global.CSGeographicCoordinateSystemList().Prepare(
                        -1, "Custom_GCS_" + d.WKT,
                        d.EPSG, g.EPSG, u.EPSG);
                }
            }

            DRAROVEL_CSProjectedCoordinateSystem pcs;
            pcs = null;
            if(keyProjectedCSType > 0 && keyProjectedCSType < 32767)
            {
                pcs = __Global.CSProjectedCoordinateSystemList().ByEPSG( keyProjectedCSType );
            }
            if (pcs != null && gcs != null)
            {
                // When the geographic system was set explicitly and differs from the one the EPSG
                // projected system is based on, the projected system is rebuilt on the resolved
                // system. Its units, projection and parameters are kept.
                if((pcs.Geocs.EPSG != gcs.EPSG) && isgcs )
                {
                    pcs = (DRAROVEL_CSProjectedCoordinateSystem)
                        __Global.CSProjectedCoordinateSystemList().Prepare(
                        -1, "Custom_PCS_" + pcs.WKT,
                        gcs.EPSG, pcs.Units.EPSG, pcs.Projection.EPSG,
                        pcs.Projection.Parameters);
                }
            }
            if (pcs != null && ul != null)
            {
                // isuntl is also true when the file has no ProjLinearUnits key, because of the
                // default code. In that case the projected system is rebuilt on the default unit
                // whenever its own units differ.
                if((pcs.Units.EPSG != ul.EPSG) && isuntl)
                {
                    pcs = (DRAROVEL_CSProjectedCoordinateSystem)
                        __Global.CSProjectedCoordinateSystemList().Prepare(
                        -1, "Custom_PCS_" + pcs.WKT,
                        pcs.Geocs.EPSG, ul.EPSG, pcs.Projection.EPSG,
                        pcs.Projection.Parameters);
                }
            }
            // With no EPSG projected system, cpv builds one from ProjCoordTrans and the collected
            // parameters, but only when a geographic system and linear units are both available.
            if (pcs == null)
            {
                if(gcs != null && ul != null)
                {
                    pcs = cpv( ref rs1, gcs, ul );
                }
            }
            // As a last resort for a user-defined projected type, cpu tries to read the PCS
            // citation as WKT.
            if (pcs == null && keyProjectedCSType == 32767)
            {
                pcs = cpu( ref rs1, rs1.keyPCSCitation );
            }

            // Only model types 1 and 2 return a built system. A missing key (-1) gives the unknown
            // system even when a projected or geographic system was resolved.
            switch (keyGTModelType)
            {
                case 1:
                    if (pcs != null)
                    {
                        res = pcs;
                    }
                    else{
                        res = __Global.CSUnknownCoordinateSystem();
                    }
                    break;
                case 2:
                    if (gcs != null)
                    {
                        res = gcs;
                    }
                    else{
                        res = __Global.CSUnknownCoordinateSystem();
                    }
                    break;
                default:
                    res = __Global.CSUnknownCoordinateSystem();
                    break;
            }
            return res;
        }

        /// <summary>
        /// Creates the cursor's point record once and keeps it for later reads. LAZ files wrap the
        /// library's current point pointer. LAS files pick the record class from PointDataFormatID
        /// 0 to 10, and any other ID leaves curPoint null.
        /// </summary>
        internal void preparePoint (
            int _cursor
          )
        {
            if (cursorState[_cursor].curPoint == null)
            {

                if (FIsLazInit)
                {
                     // InitPointPtr has to succeed before GetPointPtr is asked for the pointer
                     // that the record wraps.
                     check( T_LASZipLib.InitPointPtr() );
                     cursorState[_cursor].curPoint = new TLAS_PointDataRecordFormatLaz( T_LASZipLib.GetPointPtr() );

                }
                else
                {
                    switch (FHeader.PointDataFormatID)
                    {
                        case 0:
                            cursorState[_cursor].curPoint = new TLAS_PointDataRecordFormat0();
                            break;
                        case 1:
                            cursorState[_cursor].curPoint = new TLAS_PointDataRecordFormat1();
                            break;
                        case 2:
                            cursorState[_cursor].curPoint = new TLAS_PointDataRecordFormat2();
                            break;
                        case 3:
                            cursorState[_cursor].curPoint = new TLAS_PointDataRecordFormat3();
                            break;
                        case 4:
                            cursorState[_cursor].curPoint = new TLAS_PointDataRecordFormat4();
                            break;
                        case 5:
                            cursorState[_cursor].curPoint = new TLAS_PointDataRecordFormat5();
                            break;
                        case 6:
                            cursorState[_cursor].curPoint = new TLAS_PointDataRecordFormat6();
                            break;
                        case 7:
                            cursorState[_cursor].curPoint = new TLAS_PointDataRecordFormat7();
                            break;
                        case 8:
                            cursorState[_cursor].curPoint = new TLAS_PointDataRecordFormat8();
                            break;
                        case 9:
                            cursorState[_cursor].curPoint = new TLAS_PointDataRecordFormat9();
                            break;
                        case 10:
                            cursorState[_cursor].curPoint = new TLAS_PointDataRecordFormat10();
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Frees the header, stream and record list first, then releases the shared library count,
        /// and last closes every cursor so their point records are freed.
        /// </summary>
        protected internal override void doDestroy()
        {
            int idx;
            FreeObject( ref FHeader );
            FreeObject( ref FStream );
            FreeObject( ref FVLR );

            // The LASzip library is shared by all readers. It is unloaded once the shared count
            // drops to zero or below; a reader that never loaded it leaves the count alone.
            if (FIsLazInit)
            {
                __Global.FLASInstanceCount--;
                if (__Global.FLASInstanceCount <= 0)
                {
                    T_LASZipLib.UnLoadDLL();
                }
            }

            // The bound is re-read on each pass while CursorClose shrinks the array. With three
            // cursors open, closing 0 and 1 trims nothing. Closing 2 then trims entries 2, 1 and
            // 0, the length becomes 0 and the loop ends.
            for (idx = 0; idx < (cursorState == null ? 0 : cursorState.Length); idx++)
            {
                CursorClose( idx );
            }
            base.doDestroy();
        }
        /// <summary>
        /// The license check runs before any allocation. The header and the record list are always
        /// created, whether or not the library loads.
        /// </summary>
        public TLAS_Reader(
            String _path
          ) : base()
        {

            LorlaRel.RENNORIX.__Global.VerifyLicense( (Object)null );

            FHeader = new TLAS_PublicHeaderBlock();
            FVLR = new LorlaRel.RTL.TObjectList<object>(true);
            FPath = _path;
            // The file type comes only from the extension; the file's contents are not examined.
            FIsLaz = LorlaRel.RTL.__Global.CompareText(__Global.GetFileExt(_path), ".laz") == 0;
            FIsLazInit = false;

            if(FIsLaz)
            {
             FStream = null;
             string lazdll;
              lazdll= "LASzip.dll";
             // If loading fails, FIsLazInit stays false and the count is not incremented. Open
             // then returns false, and the cursor methods return early.
             FIsLazInit = T_LASZipLib.LoadDLL(lazdll);
             if( FIsLazInit ) {
              __Global.FLASInstanceCount++;
             }
            }
            else
            {
             // LAS files open their stream here, so a missing file fails in the constructor rather
             // than in Open.
             FStream = new DRAROVEL_BufferedFileStream(_path, DRAROVEL_StreamMode.Read);
            }
        }
        /// <summary>
        /// Grows the array when needed. Array.Resize creates it when it is null, and new entries
        /// are zeroed, so curPoint starts null. An existing entry keeps its position, index and
        /// point.
        /// </summary>
        public void CursorOpen( int _cursor )
        {
            if(_cursor >= (cursorState == null ? 0 : cursorState.Length) )
            {
              Array.Resize<TLAS_Reader.T_cursorStateLAS>(ref cursorState, _cursor+1);
            }
            cursorState[_cursor].curInUse = true;
        }
        /// <summary>
        /// Marks the cursor free, then walks back from the end, freeing and removing each free
        /// entry until it meets one in use. With cursors 0, 1 and 2 open, closing 1 trims nothing;
        /// closing 2 afterwards removes entries 2 and 1.
        /// </summary>
        public void CursorClose( int _cursor )
        {
           cursorState[_cursor].curInUse = false;
           for(int i = cursorState.Length - 1; i >= 0; i--)
           {
             if(! cursorState[i].curInUse) {
               FreeObject( ref cursorState[i].curPoint);
               Array.Resize<TLAS_Reader.T_cursorStateLAS>(ref cursorState, i);
             }
             else
               break;
           }
        }
        /// <summary>
        /// Loads the header and variable length records and sets FMaxPOffset. It returns false when
        /// the library is not loaded or the header fails Check, and any failing library call throws
        /// through check.
        /// </summary>
        public bool Open(
        )
        {
            bool res = false;
            int idx;
            TLAS_VariableLengthRecord vlr;
            Int64 maxcnt;
            byte ver1 = 0;
            byte ver2 = 0;
            UInt16 ver3 = 0;
            UInt32 ver4 = 0;

            if(FIsLaz)
            {
              if(! FIsLazInit)
                return res;
              // The library steps run in a fixed order: version query, create reader, enable
              // spatial index, open the file, then read the header and records into FHeader and
              // FVLR.
              check( T_LASZipLib.laszip_get_version(ref ver1, ref ver2, ref ver3, ref ver4) );
              check( T_LASZipLib.CreateReader() );
              check( T_LASZipLib.EnableSpatialIndex() );
              check( T_LASZipLib.OpenReader(FPath) );
              check( T_LASZipLib.ReadHeader(FHeader, FVLR) );
              if(! FHeader.Check() )
                 return res;

              // The point data is taken to end at the waveform data when present, else at the
              // first extended record, else after count × record length past the data offset.
              if ((FHeader.StartofWaveformDataPacketRecord > 0))
              {
                  FMaxPOffset = (long)FHeader.StartofWaveformDataPacketRecord;
              }
              else if ((FHeader.StartoffirstExtendedVariableLengthRecord > 0))
              {
                  FMaxPOffset = (long)FHeader.StartoffirstExtendedVariableLengthRecord;
              }
              else
              {
                // The product is computed in ulong before the cast. For example, 1000 points of 28
                // bytes at offset 375 end at 28375.
                maxcnt = (long)((ulong)FHeader.Numberofpointrecords * FHeader.PointDataRecordLength + FHeader.OffsetToPointData);
                FMaxPOffset = maxcnt;
              }
              // A zero legacy count falls back to the extended 64-bit count.
              if( FHeader.Numberofpointrecords > 0 )
                FMaxPoints = FHeader.Numberofpointrecords;
              else
                FMaxPoints = (long)FHeader.ExNumberofpointrecords;
            }
            else
            {
              FHeader.Clean();
              // Clean resets the header before Read fills it. The loop below reads records from
              // wherever Read leaves the stream, so it relies on that position being the first
              // record.
              FHeader.Read(FStream);
              if(! FHeader.Check() )
                 return res;

              if ((FHeader.StartofWaveformDataPacketRecord > 0))
              {
                  FMaxPOffset = (long)FHeader.StartofWaveformDataPacketRecord;
              }
              else if ((FHeader.StartoffirstExtendedVariableLengthRecord > 0))
              {
                  FMaxPOffset = (long)FHeader.StartoffirstExtendedVariableLengthRecord;
              }
              else
              {
                maxcnt = (long)((ulong)FHeader.Numberofpointrecords * FHeader.PointDataRecordLength + FHeader.OffsetToPointData);
                // On the LAS path the computed end is clamped to the stream size, so a header that
                // claims more points than the file holds cannot push reads past the end of the
                // file.
                if (maxcnt < FStream.Size)
                {
                    FMaxPOffset = maxcnt;
                }
                else
                {
                    FMaxPOffset = FStream.Size;
                }
              }

              if(FHeader.NumberofVariableLengthRecords > 0)
              {
                for(idx = 0; idx <= FHeader.NumberofVariableLengthRecords - 1; idx++)
                {
                  vlr = new TLAS_VariableLengthRecord();
                  // A record that fails to read or parse is freed and skipped. The next one is
                  // read from wherever the stream stopped, and the exception is not passed on.
                  try
                  {
                    vlr.Read(FStream, false);
                    vlr.ParseGeoKeys();
                    FVLR.Add(vlr);
                  }
                  catch (Exception)
                  {
                    FreeObject(ref vlr);
                  }
                }
              }

              if(FHeader.NumberofExtendedVariableLengthRecords > 0)
              {
                // Extended records are read from their own offset, which is often after the point
                // data, so the stream seeks there first and reads each record with the extended
                // flag set.
                FStream.Position=(long)FHeader.StartoffirstExtendedVariableLengthRecord;
                for(idx = 0; idx <= FHeader.NumberofExtendedVariableLengthRecords - 1; idx++)
                {
                  vlr = new TLAS_VariableLengthRecord();
                  try
                  {
                      vlr.Read(FStream, true);
                      vlr.ParseGeoKeys();
                      FVLR.Add(vlr);
                  }
                  catch (Exception)
                  {
                      FreeObject(ref vlr);
                  }
                }
              }
            }
            res = true;
            return res;
        }
        /// <summary>
        /// Prepares a cursor for MoveNext and creates its point record. On the LAZ path it rewinds
        /// to point 0 and sets the library's rectangle filter to _extent. On the LAS path _extent
        /// is ignored, and the cursor points at the first record with index 0 before any read.
        /// </summary>
        public void MoveFirst(
           int _cursor,
           DRAROVEL_Extent _extent
        )
        {
            if(FIsLaz)
            {
              if(!FIsLazInit)
                return;
              check(T_LASZipLib.SeekPoint(0));
              check(T_LASZipLib.SetRectangle(_extent));
              cursorState[_cursor].curPointIndex = T_LASZipLib.GetPointIndex();
            }
            else
            {
              FStream.Position=FHeader.OffsetToPointData;
              cursorState[_cursor].curPosition = FStream.Position;
              cursorState[_cursor].curPointIndex = 0;
            }
            preparePoint(_cursor);
        }
        /// <summary>
        /// The local _eof actually means "not at end". The method reads the next record and returns
        /// true when one was read.
        /// </summary>
        public bool MoveNext( int _cursor )
        {
            bool _eof = !GetEof(_cursor);
            if(FIsLaz && _eof)
            {
              if(!FIsLazInit)
                return _eof;
              // ReadPointInside reads the next point inside the rectangle set by MoveFirst. The
              // index comes from the library because the filter may skip points.
              check(T_LASZipLib.ReadPointInside());
              cursorState[_cursor].curPoint.Read(FStream);
              cursorState[_cursor].curPointIndex = T_LASZipLib.GetPointIndex();
            }
            else if (_eof)
            {
              // The seek to the cursor's own position comes first because other cursors may have
              // moved the shared stream. For example, with offset 375 and a 28-byte record, the
              // first read starts at 375 and leaves curPosition 403 and index 1.
              FStream.Position = cursorState[_cursor].curPosition;
              cursorState[_cursor].curPoint.Read(FStream);
              cursorState[_cursor].curPosition = FStream.Position;
              cursorState[_cursor].curPointIndex += 1;
            }
            return _eof;
        }
        /// <summary>
        /// Passes the header's scale factors and offsets to the record, which produces the point.
        /// It needs a cursor whose record was created and read.
        /// </summary>
        public DRAROVEL_Point3D GetPoint( int _cursor )
        {
            DRAROVEL_Point3D res = cursorState[_cursor].curPoint.GetPoint(
                FHeader.Xscalefactor, FHeader.Yscalefactor, FHeader.Zscalefactor,
                FHeader.Xoffset, FHeader.Yoffset, FHeader.Zoffset
                );
            return res;
        }
        /// <summary>
        /// Reads point _uid directly. The uid is 1-based and is checked against the legacy header
        /// count on both paths, and an out-of-range uid returns false without touching the cursor.
        /// </summary>
        public bool LocatePoint (
            int _cursor,
            Int64 _uid
            )
        {
            bool res = false;
            Int64 uid = _uid;
            if (uid > 0 && uid <= FHeader.Numberofpointrecords)
            {
                // Creating the record here lets LocatePoint work on a cursor that never ran
                // MoveFirst.
                preparePoint(_cursor);
                if(FIsLaz)
                {
                  if(!FIsLazInit)
                    return res;
                  // The library seek is 0-based, hence uid - 1. ReadPoint reads unconditionally,
                  // so any rectangle from MoveFirst does not apply.
                  check(T_LASZipLib.SeekPoint((int)(_uid-1)));
                  check(T_LASZipLib.ReadPoint());
                  cursorState[_cursor].curPoint.Read(FStream);
                  cursorState[_cursor].curPointIndex = _uid;
                }
                else
                {
                  // The uid is 1-based. For example, uid 3 with offset 375 and record length 28
                  // reads at 375 + 2 × 28 = 431. curPosition follows, so a later MoveNext
                  // resumes after the located point.
                  FStream.Position = FHeader.OffsetToPointData +
                      ((uid-1) * FHeader.PointDataRecordLength);
                  cursorState[_cursor].curPoint.Read(FStream);
                  cursorState[_cursor].curPosition = FStream.Position;
                  cursorState[_cursor].curPointIndex = uid;
                }
                res = true;
            }
            else
                res = false;
            return res;
        }
        public DRAROVEL_Extent3D GetExtent()
        {
            // The extent comes from the header's minimum and maximum values, not from scanning
            // points.
            DRAROVEL_Extent3D res = __Global.GisExtent3D(FHeader.MinX, FHeader.MinY, FHeader.MinZ, FHeader.MaxX, FHeader.MaxY, FHeader.MaxZ);
            return res;
        }
        /// <summary>
        /// Collects the geo keys, double parameters, ASCII parameters and OGC WKT from all records,
        /// keeping the last of each. A non-empty WKT that the factory accepts is returned;
        /// otherwise prepareCS builds a system from the keys, and with no keys it gives the unknown
        /// system.
        /// </summary>
        public DRAROVEL_CSCoordinateSystem GetCS()
        {
            DRAROVEL_CSCoordinateSystem result;
            int i, k, cnt, off;
            TLAS_VLRGeoKeys geokeys;
            string geoasciiparams;
            double[] geodoubleparams;
            String ogcwkt = null;
            result = null;
            geokeys = null;
            geoasciiparams = "";
            geodoubleparams = null;

            for (i = 0; i < FVLR.Count; i++)
            {
                if ((FVLR[i] as TLAS_VariableLengthRecord).GeoKeys != null)
                    geokeys = (FVLR[i] as TLAS_VariableLengthRecord).GeoKeys;

                if ((FVLR[i] as TLAS_VariableLengthRecord).GeoDoubleParams != null)
                {
                    // Each double takes 8 bytes, and BitConverter reads them in machine byte
                    // order. For example, 24 bytes give 3 doubles, and a remainder under 8 bytes
                    // is ignored.
                    cnt = (FVLR[i] as TLAS_VariableLengthRecord).GeoDoubleParams.Length / 8;
                    Array.Resize<double>(ref geodoubleparams, cnt);
                    k = 0;
                    off = 0;
                    for (k = 0; k < cnt; k++)
                    {
                        geodoubleparams[k] = BitConverter.ToDouble(
                            (FVLR[i] as TLAS_VariableLengthRecord).GeoDoubleParams, off
                            );
                        off += 8;
                    }
                }
                if ((FVLR[i] as TLAS_VariableLengthRecord).GeoAsciiParams != null)
                    geoasciiparams = LorlaRel.RTL.__Global.ConvertAnsiString(
                        (FVLR[i] as TLAS_VariableLengthRecord).GeoAsciiParams
                        );

                if ((FVLR[i] as TLAS_VariableLengthRecord).OGSCSWKT != null)
                    ogcwkt = __Global.decodeString(
                        (FVLR[i] as TLAS_VariableLengthRecord).OGSCSWKT
                        );
            }

            if (!LorlaRel.RTL.__Global.IsStringEmpty(ogcwkt))
            {
                result = DRAROVEL_CSFactory.ByWKT(ogcwkt);
            }
            // prepareCS runs both when there is no WKT and when the factory returns null for it.
            if (result == null)
            {
                result = prepareCS(geokeys, geoasciiparams, geodoubleparams);
            }
            return result;
        }

        /// <summary>
        /// On the LAZ path it uses the library's end flag, and an unloaded library counts as the
        /// end. On the LAS path the end comes when another full record would pass FMaxPOffset. With
        /// a limit of 28375 and 28-byte records, position 28347 is not the end, and 28375 is.
        /// </summary>
        public bool GetEof( int _cursor )
        {
            bool result;
            if(FIsLaz)
            {
                result = true;
                if(!FIsLazInit)
                return result;
                result = T_LASZipLib.ReadEof();
            }
            else
            {
                result =
                    cursorState[_cursor].curPosition + FHeader.PointDataRecordLength >  FMaxPOffset;
            }
            return result;
        }

        public String GetInfo()
        {
            int idx;
            // The header text comes first, followed by a blank line, then one block per record.
            // The records heading is added only when at least one record exists.
            String res =
                FHeader.GetInfo() + "\r\n" + "\r\n";

            if (FVLR.Count > 0)
                res = res + "Variable Length Records :" + "\r\n";
            for (idx = 0; idx <= FVLR.Count - 1; idx++)
            {
                res = res + (((TLAS_VariableLengthRecord)FVLR[idx])).GetInfo();
            }
            return res;
        }

        public String GetPointInfo(int _cursor)
        {
            String res = cursorState[_cursor].curPoint.GetInfo();
            return res;
        }

        public Int32 GetPointsCount()
        {
            // Reports the legacy header count cast to Int32. It does not use the extended count
            // that Open falls back to on the LAZ path.
            Int32 res = (Int32)(FHeader.Numberofpointrecords);
            return res;
        }

        public Int64 GetPointIndex (int _cursor)
        {
            // 0 right after MoveFirst on a LAS file, otherwise the number of the last record read.
            Int64 res = cursorState[_cursor].curPointIndex;

            return res;
        }

        public UInt32 GetPointColor(int _cursor)
        {
            // Like the other point accessors, this reads from the cursor's current record, so
            // MoveFirst or LocatePoint must have created it and a read must have filled it.
            UInt32 res = cursorState[_cursor].curPoint.GetColor();
            return res;
        }

        public bool HasPointColor()
        {
            bool res;
            // These are the formats that carry RGB in the LAS specification. The answer depends
            // only on the header, not on any cursor.
            res = FHeader.PointDataFormatID == 2 ||
                  FHeader.PointDataFormatID == 3 ||
                  FHeader.PointDataFormatID == 5 ||
                  FHeader.PointDataFormatID == 7 ||
                  FHeader.PointDataFormatID == 8 ||
                  FHeader.PointDataFormatID == 10 ;

            return res;
        }

        public UInt32 GetPointClassification(int _cursor)
        {
            // Returns the classification of the current record; a call before any read gets
            // whatever the new record holds.
            UInt32 res = cursorState[_cursor].curPoint.GetClassification();
            return res;
        }

        public UInt16 GetPointIntensity(int _cursor)
        {
            UInt16 res = cursorState[_cursor].curPoint.GetIntensity();
            return res;
        }

        public byte GetPointReturnNumber(int _cursor)
        {
            byte res = cursorState[_cursor].curPoint.GetReturnNumber();
            return res;
        }

        public byte GetPointNumberOfReturns(int _cursor)
        {
            byte res = cursorState[_cursor].curPoint.GetNumberOfReturns();
            return res;
        }

        public byte GetPointScanDirectionFlag(int _cursor)
        {
            byte res = cursorState[_cursor].curPoint.GetScanDirectionFlag();
            return res;
        }

        public byte GetPointEdgeOfFlightLine(int _cursor)
        {
            byte res = cursorState[_cursor].curPoint.GetEdgeOfFlightLine();
            return res;
        }

        public Int16 GetPointScanAngleRank(int _cursor)
        {
            Int16 res = cursorState[_cursor].curPoint.GetScanAngleRank();
            return res;
        }

        public double GetPointGPSTime(int _cursor)
        {
            double res = cursorState[_cursor].curPoint.GetGPSTime();
            return res;
        }

        public byte GetPointClassificationFlag(int _cursor)
        {
            byte res = cursorState[_cursor].curPoint.GetClassificationFlag();
            return res;
        }

        public byte GetPointScannerChannel(int _cursor)
        {
            byte res = cursorState[_cursor].curPoint.GetScannerChannel();
            return res;
        }

        /// <summary>
        /// Resolves the current key's value by TIFFTagLocation. Location 0 means the value sits in
        /// ValueOffset itself. The double-parameter location indexes the double array, and an
        /// out-of-range index or a missing array gives null. The ASCII location copies Count - 1
        /// characters starting at ValueOffset. Any other location gives null.
        /// </summary>
        public static Object cpn( ref rs a )
        {
            Object result = default(Object);
            switch( a.key.TIFFTagLocation )
            {
                case 0:
                    result = a.key.ValueOffset;
                    break;
                case GeoKeys.TIFFTag_GeoDoubleParamsTag:
                    {
                        int dblidx = (int)(a.key.ValueOffset);
                        if (a._doubleparams != null &&
                            dblidx >= 0 &&
                            dblidx < a._doubleparams.Length)
                        {
                            result = a._doubleparams[dblidx];
                        }
                    }
                    break;
                case GeoKeys.TIFFTag_GeoAsciiParamsTag:
                    // GeoTIFF ASCII values end with a terminator, and Count - 1 drops it. For
                    // example, Count 6 gives 5 characters.
                    result = LorlaRel.RTL.__Global.Copy(
                          a._asciiparams
                        , a.key.ValueOffset + 0
                            , a.key.Count - 1);
                    break;
                default:
                    break;
            }
            return result;
        }

        public static string cpo( ref rs a )
        {
            string result = LorlaRel.RTL.__Global.VarToString(cpn( ref a ));
            return result;
        }

        public static double cpp( ref rs a )
        {
            double result = LorlaRel.RTL.__Global.VarToDouble(cpn( ref a ));
            return result;
        }

        public static ushort cpq( ref rs a )
        {
            // The result is narrowed to ushort, so every integer key handled by prepareCS is
            // unsigned 16-bit.
            ushort result = LorlaRel.RTL.__Global.VarToUInt16(cpn( ref a ));
            return result;
        }

        /// <summary>
        /// Returns the first of _value1, _value2 and _value3 that is not NaN, else _default. For
        /// example, (1, NaN) gives 1, and (0, NaN, 500000) gives 500000. This is how cpv applies
        /// fallback keys and defaults.
        /// </summary>
        public static double cpr(
             ref rs a
           , double _default
           , double _value1
           , double _value2 = double.NaN
           , double _value3 = double.NaN
        )
        {
            double result;
            if(LorlaRel.RTL.__Global.IsNan(_value1))
            {
                if(LorlaRel.RTL.__Global.IsNan(_value2))
                {
                  if(LorlaRel.RTL.__Global.IsNan(_value3))
                  {
                    result = _default;
                  }
                  else
                    result = _value3;
                }
                else
                    result = _value2;
            }
            else
                result = _value1;
            return result;
        }

        public static double cps(
             ref rs a
           , double _default
           , double _value1
           , double _value2 = double.NaN
           , double _value3 = double.NaN
        )
        {
            // Applies the cpr choice and then converts degrees to radians, defaults included. For
            // example, a default of 29.5 becomes about 0.5149, and 45 becomes about 0.7854.
            double result = LorlaRel.RTL.__Global.DegToRad(
                    cpr(ref a, _default, _value1, _value2, _value3));
            return result;
        }

        /// <summary>
        /// Splits _txt at the first '=' and returns the right part only when the left part,
        /// trimmed, equals "ESRI PE String". A second '=' clears the right part and stops the scan,
        /// and no match gives an empty string. For example, "ESRI PE String = PROJCS[...]" gives "
        /// PROJCS[...]" with its leading space.
        /// </summary>
        public static string cpt(
           ref rs a
         , string _txt
         )
        {
            int i;
            bool found;
            System.Text.StringBuilder sb;
            System.Text.StringBuilder sbs;
            string result = "";
            sb = new System.Text.StringBuilder();
            sbs = new System.Text.StringBuilder();
            try
            {
                found = false;
                for (i = 0; i <= LorlaRel.RTL.__Global.StringLast(_txt); i++)
                {
                    if(_txt[i] == '=')
                    {
                        if(! found)
                        {
                            found = true;
                            continue;
                        }
                        else
                        {
                            sbs.Clear();
                            break;
                        }
                    }
                    if(! found)
                    {
                        sb.Append(_txt[i]);
                    }
                    else
                    {
                        sbs.Append(_txt[i]);
                    }
                }
                if(LorlaRel.RTL.__Global.Trim(sb.ToString()) == "ESRI PE String")
                {
                    result = sbs.ToString();
                }
            }
            finally {
              FreeObject(ref sb );
              FreeObject(ref sbs );
            }
            return result;
        }
        public static DRAROVEL_CSProjectedCoordinateSystem cpu(
           ref rs a,
           string _txt
         )
        {
            string s;
            DRAROVEL_CSCoordinateSystem myCS;
            DRAROVEL_CSProjectedCoordinateSystem result = null;

            // First the whole citation is tried as WKT. Only a projected system is accepted; any
            // other kind of system falls through to the ESRI PE extraction.
            myCS = DRAROVEL_CSFactory.ByWKT(_txt);
            if(myCS is DRAROVEL_CSProjectedCoordinateSystem)
            {
              result = (DRAROVEL_CSProjectedCoordinateSystem)myCS;
              return result;
            }

            s = cpt(ref a, _txt);

            myCS = DRAROVEL_CSFactory.ByWKT(s);
            if(myCS is DRAROVEL_CSProjectedCoordinateSystem)
            {
              result = (DRAROVEL_CSProjectedCoordinateSystem)myCS;
              return result;
            }

            return result;
        }


        /// <summary>
        /// Builds a projected system from ProjCoordTrans. Defaults for the method come from
        /// DefaultParams(id), then each parameter is overwritten: angles in radians through cps,
        /// scale and false offsets through cpr, with fallback keys and defaults. Methods with id -1
        /// and unknown or user-defined transforms return null.
        /// </summary>
        public static DRAROVEL_CSProjectedCoordinateSystem cpv(
            ref rs a,
            DRAROVEL_CSGeographicCoordinateSystem _gcs,
            DRAROVEL_CSUnits _unt
          )
        {
            DRAROVEL_CSProjParameters v;
            int id;
            string nam;
            DRAROVEL_CSProjParameters prj_params_at = default(DRAROVEL_CSProjParameters);
            v = prj_params_at;
            nam = null;
            DRAROVEL_CSProjectedCoordinateSystem result = null;

            switch( a.keyProjCoordTrans )
            {
                case GeoKeysCoordTrans.CT_TransverseMercator:
                    id = 9807;
                    nam = "CT_Transverse_Mercator";
                    v = __Global.CSProjectedCoordinateSystemList().DefaultParams(id);
                    v.CentralMeridian =
                    cps( ref a, 0, a.keyProjNatOriginLong );
                    v.LatitudeOfOrigin =
                    cps( ref a, 0, a.keyProjNatOriginLat );
                    v.ScaleFactor =
                    cpr( ref a, 1, a.keyProjScaleAtNatOrigin );
                    v.FalseEasting =
                    cpr( ref a, 0, a.keyProjFalseEasting );
                    v.FalseNorthing =
                    cpr( ref a, 0, a.keyProjFalseNorthing );
                    break;
                case GeoKeysCoordTrans.CT_TransvMercator_Modified_Alaska:
                    // id is -1 here, so the parameters are filled but the id check after the
                    // switch returns null.
                    id = -1;
                    nam = "CT_TransvMercator_Modified_Alaska";
                    v = __Global.CSProjectedCoordinateSystemList().DefaultParams(id);
                    v.CentralMeridian =
                    cpr( ref a, 0, a.keyProjNatOriginLong );
                    v.LatitudeOfOrigin =
                    cpr( ref a, 0, a.keyProjNatOriginLat );
                    v.ScaleFactor =
                    cpr( ref a, 1, a.keyProjScaleAtNatOrigin );
                    v.FalseEasting =
                    cpr( ref a, 0, a.keyProjFalseEasting );
                    v.FalseNorthing =
                    cpr( ref a, 0, a.keyProjFalseNorthing );
                    break;
                case GeoKeysCoordTrans.CT_ObliqueMercator:
                    id = -1;
                    nam = "CT_ObliqueMercator";
                    v = __Global.CSProjectedCoordinateSystemList().DefaultParams(id);
                    v.CentralMeridian =
                    cps( ref a, 0, a.keyProjCenterLong );
                    v.LatitudeOfOrigin =
                    cps( ref a, 0, a.keyProjCenterLat );
                    v.Azimuth =
                    cps( ref a, 0, a.keyProjAzimuthAngle );
                    v.ScaleFactor =
                    cpr( ref a, 1, a.keyProjScaleAtCenter );
                    v.FalseEasting =
                    cpr( ref a, 0, a.keyProjFalseEasting);
                    v.FalseNorthing =
                    cpr( ref a, 0, a.keyProjFalseNorthing );
                    break;
                case GeoKeysCoordTrans.CT_ObliqueMercator_Laborde:
                    id = -1;
                    nam = "CT_ObliqueMercator_Laborde";
                    v = __Global.CSProjectedCoordinateSystemList().DefaultParams(id);
                    v.CentralMeridian =
                    cps( ref a, 0, a.keyProjCenterLong );
                    v.LatitudeOfOrigin =
                    cps( ref a, 0, a.keyProjCenterLat );
                    v.Azimuth =
                    cps( ref a, 0, a.keyProjAzimuthAngle );
                    v.ScaleFactor =
                    cpr( ref a, 1, a.keyProjScaleAtCenter );
                    v.FalseEasting =
                    cpr( ref a, 0, a.keyProjFalseEasting );
                    v.FalseNorthing =
                    cpr( ref a, 0, a.keyProjFalseNorthing );
                    break;
                case GeoKeysCoordTrans.CT_ObliqueMercator_Rosenmund:
                    // These cases leave id at -1 and fill nothing, so the method returns null.
                    id = -1;
                    nam = "CT_ObliqueMercator_Rosenmund";
                    break;
                case 6:
                    id = -1;
                    break;
                case GeoKeysCoordTrans.CT_Mercator:
                    // The one-parallel code is used only when none of CenterLat, NatOriginLat or
                    // StdParallel1 is given. Otherwise the two-parallel code is used, and
                    // StandardParallel_1 takes the first of those three that is present.
                    if (LorlaRel.RTL.__Global.IsNan(a.keyProjCenterLat) &&
                        LorlaRel.RTL.__Global.IsNan(a.keyProjNatOriginLat) &&
                        LorlaRel.RTL.__Global.IsNan(a.keyProjStdParallel1)
                        )
                    {
                        id = 9804;
                        nam = "CT_Mercator";
                    }
                    else
                    {
                        id = 810033;
                        nam = "CT_Mercator_SP2";
                    }
                    v = __Global.CSProjectedCoordinateSystemList().DefaultParams(id);
                    v.CentralMeridian =
                    cps( ref a, 0, a.keyProjCenterLong, a.keyProjNatOriginLong );
                    v.StandardParallel_1 =
                    cps(
                         ref a
                       , 0
                       , a.keyProjCenterLat
                       , a.keyProjNatOriginLat
                       , a.keyProjStdParallel1);
                    v.ScaleFactor =
                    cpr( ref a, 1, a.keyProjScaleAtNatOrigin );
                    v.FalseEasting =
                    cpr( ref a, 0, a.keyProjCenterEasting, a.keyProjFalseEasting );
                    v.FalseNorthing =
                    cpr( ref a, 0, a.keyProjCenterNorthing, a.keyProjFalseNorthing );
                    break;
                case GeoKeysCoordTrans.CT_LambertConfConic_2SP:
                    id = 9802 ;
                    nam = "CT_LambertConfConic_2SP";
                    v = __Global.CSProjectedCoordinateSystemList().DefaultParams(id);
                    v.CentralMeridian =
                    cps( ref a, 0, a.keyProjFalseOriginLong, a.keyProjNatOriginLong );
                    v.LatitudeOfOrigin =
                    cps( ref a, 0, a.keyProjFalseOriginLat, a.keyProjNatOriginLat );
                    v.StandardParallel_1 =
                    cps( ref a, 0, a.keyProjStdParallel1 );
                    v.StandardParallel_2 =
                    cps( ref a, 0, a.keyProjStdParallel2 );
                    v.FalseEasting =
                    cpr( ref a, 0, a.keyProjFalseEasting );
                    v.FalseNorthing =
                    cpr( ref a, 0, a.keyProjFalseNorthing );
                    break;
                case GeoKeysCoordTrans.CT_LambertConfConic_1SP:
                    id = 9801 ;
                    nam = "CT_LambertConfConic_1SP";
                    v = __Global.CSProjectedCoordinateSystemList().DefaultParams(id);
                    v.CentralMeridian =
                    cps( ref a, 0, a.keyProjNatOriginLong );
                    v.LatitudeOfOrigin =
                    cps( ref a, 0, a.keyProjNatOriginLat );
                    v.ScaleFactor =
                    cpr( ref a, 1, a.keyProjScaleAtNatOrigin );
                    v.FalseEasting =
                    cpr( ref a, 0, a.keyProjFalseEasting );
                    v.FalseNorthing =
                    cpr( ref a, 0, a.keyProjFalseNorthing );
                    break;
                case GeoKeysCoordTrans.CT_LambertAzimEqualArea:
                    id = 9820 ;
                    nam = "CT_LambertAzimEqualArea";
                    v = __Global.CSProjectedCoordinateSystemList().DefaultParams(id);
                    v.CentralMeridian =
                    cps( ref a, 0, a.keyProjCenterLong, a.keyProjNatOriginLong );
                    v.LatitudeOfOrigin =
                    cps( ref a, 0, a.keyProjCenterLat, a.keyProjNatOriginLat );
                    v.FalseEasting =
                    cpr( ref a, 0, a.keyProjFalseEasting );
                    v.FalseNorthing =
                    cpr( ref a, 0, a.keyProjFalseNorthing );
                    break;
                case GeoKeysCoordTrans.CT_AlbersEqualArea:
                    id = 9822 ;
                    nam = "CT_AlbersEqualArea";
                    v = __Global.CSProjectedCoordinateSystemList().DefaultParams(id);
                    v.CentralMeridian =
                    cps( ref a, 0, a.keyProjNatOriginLong );
                    v.LatitudeOfOrigin =
                    cps( ref a, 0, a.keyProjNatOriginLat );
                    // Missing standard parallels default to 29.5 and 45.4 degrees before
                    // conversion to radians.
                    v.StandardParallel_1 =
                    cps( ref a, 29.5, a.keyProjStdParallel1 );
                    v.StandardParallel_2 =
                    cps( ref a, 45.4, a.keyProjStdParallel2 );
                    v.FalseEasting =
                    cpr( ref a, 0, a.keyProjFalseEasting );
                    v.FalseNorthing =
                    cpr( ref a, 0, a.keyProjFalseNorthing );
                    break;
                case GeoKeysCoordTrans.CT_AzimuthalEquidistant:
                    id = 810003 ;
                    nam = "CT_AzimuthalEquidistant";
                    v = __Global.CSProjectedCoordinateSystemList().DefaultParams(id);
                    v.LongitudeOfCenter =
                    cps( ref a, 0, a.keyProjCenterLong );
                    v.LatitudeOfCenter =
                    cps( ref a, 0, a.keyProjCenterLat );
                    v.FalseEasting =
                    cpr( ref a, 0, a.keyProjFalseEasting );
                    v.FalseNorthing =
                    cpr( ref a, 0, a.keyProjFalseNorthing );
                    break;
                case GeoKeysCoordTrans.CT_EquidistantConic:
                    id = 810024 ;
                    nam = "CT_EquidistantConic";
                    v = __Global.CSProjectedCoordinateSystemList().DefaultParams(id);
                    // Missing standard parallels default to 20 and 60 degrees.
                    v.StandardParallel_1 =
                    cps( ref a, 20, a.keyProjStdParallel1 );
                    v.StandardParallel_2 =
                    cps( ref a, 60, a.keyProjStdParallel2 );
                    v.LongitudeOfCenter =
                    cps( ref a, 0, a.keyProjCenterLong );
                    v.LatitudeOfCenter =
                    cps( ref a, 0, a.keyProjCenterLat );
                    v.FalseEasting =
                    cpr( ref a, 0, a.keyProjFalseEasting );
                    v.FalseNorthing =
                    cpr( ref a, 0, a.keyProjFalseNorthing );
                    break;
                case GeoKeysCoordTrans.CT_Stereographic :
                    id = 810057 ;
                    nam = "CT_Stereographic";
                    v = __Global.CSProjectedCoordinateSystemList().DefaultParams(id);

                    v.CentralMeridian =
                    cps( ref a, 0, a.keyProjCenterLong, a.keyProjNatOriginLong );
                    v.LatitudeOfOrigin =
                    cps( ref a, 0, a.keyProjCenterLat, a.keyProjNatOriginLat );
                    v.ScaleFactor =
                    cpr( ref a, 1, a.keyProjScaleAtNatOrigin );
                    v.FalseEasting =
                    cpr( ref a, 0, a.keyProjFalseEasting );
                    v.FalseNorthing =
                    cpr( ref a, 0, a.keyProjFalseNorthing );
                    break;
                case GeoKeysCoordTrans.CT_PolarStereographic:
                    id = 9810 ;
                    nam = "CT_PolarStereographic";
                    v = __Global.CSProjectedCoordinateSystemList().DefaultParams(id);

                    // The central meridian prefers the straight vertical pole longitude and falls
                    // back to the natural origin longitude.
                    v.CentralMeridian =
                    cps( ref a, 0, a.keyProjStraightVertPoleLong, a.keyProjNatOriginLong );
                    v.LatitudeOfOrigin =
                    cps( ref a, 0, a.keyProjNatOriginLat );
                    v.StandardParallel_1 =
                    cps( ref a, 0, a.keyProjCenterLat, a.keyProjNatOriginLat );
                    v.StandardParallel_1 =
                    cpr( ref a, 0, v.StandardParallel_1);
                    v.ScaleFactor =
                    cpr( ref a, 1, a.keyProjScaleAtNatOrigin );
                    v.FalseEasting =
                    cpr( ref a, 0, a.keyProjFalseEasting );
                    v.FalseNorthing =
                    cpr( ref a, 0, a.keyProjFalseNorthing );
                    break;
                case GeoKeysCoordTrans.CT_ObliqueStereographic:
                    id = 9809 ;
                    nam = "CT_ObliqueStereographic";
                    v = __Global.CSProjectedCoordinateSystemList().DefaultParams(id);
                    v.CentralMeridian =
                    cps( ref a, 0, a.keyProjNatOriginLong );
                    v.LatitudeOfOrigin =
                    cps( ref a, 0, a.keyProjNatOriginLat );
                    v.ScaleFactor =
                    cpr( ref a, 1, a.keyProjScaleAtNatOrigin );
                    v.FalseEasting =
                    cpr( ref a, 0, a.keyProjFalseEasting );
                    v.FalseNorthing =
                    cpr( ref a, 0, a.keyProjFalseNorthing );
                    break;
                case GeoKeysCoordTrans.CT_Equirectangular:
                    id = 9823 ;
                    nam = "CT_Equirectangular";
                    v = __Global.CSProjectedCoordinateSystemList().DefaultParams(id);
                    v.CentralMeridian =
                    cps( ref a, 0, a.keyProjCenterLong );
                    v.LatitudeOfOrigin =
                    cps( ref a, 0, a.keyProjCenterLat );
                    v.FalseEasting =
                    cpr( ref a, 0, a.keyProjFalseEasting );
                    v.FalseNorthing =
                    cpr( ref a, 0, a.keyProjFalseNorthing );
                    v.StandardParallel_1 =
                    cps( ref a, 0, a.keyProjStdParallel1 );
                    break;
                case GeoKeysCoordTrans.CT_CassiniSoldner:
                    id = 9806 ;
                    nam = "CT_CassiniSoldner";
                    v = __Global.CSProjectedCoordinateSystemList().DefaultParams(id);
                    v.CentralMeridian =
                    cps( ref a, 0, a.keyProjNatOriginLong );
                    v.LatitudeOfOrigin =
                    cps( ref a, 0, a.keyProjNatOriginLat );
                    v.ScaleFactor =
                    cpr( ref a, 1, a.keyProjScaleAtNatOrigin );
                    v.FalseEasting =
                    cpr( ref a, 0, a.keyProjFalseEasting );
                    v.FalseNorthing =
                    cpr( ref a, 0, a.keyProjFalseNorthing );
                    break;
                case GeoKeysCoordTrans.CT_Gnomic:
                    id = 810028 ;
                    nam = "CT_Gnomic";
                    v = __Global.CSProjectedCoordinateSystemList().DefaultParams(id);
                    v.CentralMeridian =
                    cps( ref a, 0, a.keyProjCenterLong );
                    v.LatitudeOfOrigin =
                    cps( ref a, 0, a.keyProjCenterLat );
                    v.FalseEasting =
                    cpr( ref a, 0, a.keyProjFalseEasting );
                    v.FalseNorthing =
                    cpr( ref a, 0, a.keyProjFalseNorthing );
                    break;
                case GeoKeysCoordTrans.CT_MillerCylindrical:
                    id = 810034 ;
                    nam = "CT_MillerCylindrical";
                    v = __Global.CSProjectedCoordinateSystemList().DefaultParams(id);
                    v.CentralMeridian =
                    cps( ref a, 0, a.keyProjCenterLong, a.keyProjNatOriginLong );
                    v.LatitudeOfOrigin =
                    cps( ref a, 0, a.keyProjCenterLat, a.keyProjNatOriginLat );
                    v.ScaleFactor =
                    cpr( ref a, 1, a.keyProjScaleAtNatOrigin );
                    v.FalseEasting =
                    cpr( ref a, 0, a.keyProjFalseEasting );
                    v.FalseNorthing =
                    cpr( ref a, 0, a.keyProjFalseNorthing );
                    break;
                case GeoKeysCoordTrans.CT_Orthographic:
                    id = 810058;
                    nam = "CT_Orthographic";
                    v = __Global.CSProjectedCoordinateSystemList().DefaultParams(id);
                    v.CentralMeridian =
                    cps( ref a, 0, a.keyProjCenterLong );
                    v.LatitudeOfOrigin =
                    cps( ref a, 0, a.keyProjCenterLat );
                    v.FalseEasting =
                    cpr( ref a, 0, a.keyProjFalseEasting );
                    v.FalseNorthing =
                    cpr( ref a, 0, a.keyProjFalseNorthing );
                    break;
                case GeoKeysCoordTrans.CT_Polyconic:
                    id = 9818 ;
                    nam = "CT_Polyconic";
                    v = __Global.CSProjectedCoordinateSystemList().DefaultParams(id);
                    v.CentralMeridian =
                    cps( ref a, 0, a.keyProjNatOriginLong );
                    v.LatitudeOfOrigin =
                    cps( ref a, 0, a.keyProjNatOriginLat );
                    v.ScaleFactor =
                    cpr( ref a, 1, a.keyProjScaleAtNatOrigin );
                    v.FalseEasting =
                    cpr( ref a, 0, a.keyProjFalseEasting );
                    v.FalseNorthing =
                    cpr( ref a, 0, a.keyProjFalseNorthing );
                    break;
                case GeoKeysCoordTrans.CT_Robinson:
                    id = 810060;
                    nam = "CT_Robinson";
                    v = __Global.CSProjectedCoordinateSystemList().DefaultParams(id);
                    v.CentralMeridian =
                    cps( ref a, 0, a.keyProjCenterLong, a.keyProjNatOriginLong );
                    v.FalseEasting =
                    cpr( ref a, 0, a.keyProjFalseEasting );
                    v.FalseNorthing =
                    cpr( ref a, 0, a.keyProjFalseNorthing );
                    break;
                case GeoKeysCoordTrans.CT_Sinusoidal :
                    id = 810025 ;
                    nam = "CT_Sinusoidal";
                    v = __Global.CSProjectedCoordinateSystemList().DefaultParams(id);
                    v.CentralMeridian =
                    cps( ref a, 0, a.keyProjCenterLong, a.keyProjNatOriginLong );
                    v.FalseEasting =
                    cpr( ref a, 0, a.keyProjFalseEasting );
                    v.FalseNorthing =
                    cpr( ref a, 0, a.keyProjFalseNorthing );
                    break;
                case GeoKeysCoordTrans.CT_VanDerGrinten :
                    id = 810065;
                    nam = "CT_VanDerGrinten";
                    v = __Global.CSProjectedCoordinateSystemList().DefaultParams(id);
                    v.CentralMeridian =
                    cps( ref a, 0, a.keyProjCenterLong, a.keyProjNatOriginLong );
                    v.CentralMeridian =
                    cpr( ref a, 0, v.CentralMeridian);
                    v.FalseEasting =
                    cpr( ref a, 0, a.keyProjFalseEasting );
                    v.FalseNorthing =
                    cpr( ref a, 0, a.keyProjFalseNorthing );
                    break;
                case GeoKeysCoordTrans.CT_NewZealandMapGrid :
                    id = 9811;
                    nam = "CT_NewZealandMapGrid";
                    v = __Global.CSProjectedCoordinateSystemList().DefaultParams(id);
                    // Each parameter has its own default: 173 and -41 degrees for the origin, and
                    // 2510000 and 6023150 for the false easting and northing.
                    v.CentralMeridian =
                    cps( ref a, 173, a.keyProjNatOriginLong );
                    v.LatitudeOfOrigin =
                    cps( ref a, -41, a.keyProjNatOriginLat );
                    v.FalseEasting =
                    cpr( ref a, 2510000, a.keyProjFalseEasting );
                    v.FalseNorthing =
                    cpr( ref a, 6023150, a.keyProjFalseNorthing );
                    break;
                case GeoKeysCoordTrans.CT_TransvMercator_SouthOrientated :
                    id = 9808  ;
                    nam = "CT_TransvMercator_SouthOrientated";
                    v = __Global.CSProjectedCoordinateSystemList().DefaultParams(id);
                    v.CentralMeridian =
                    cps( ref a, 0, a.keyProjNatOriginLong  );
                    v.LatitudeOfOrigin =
                    cps( ref a, 0, a.keyProjNatOriginLat  );
                    v.LatitudeOfOrigin =
                    cps( ref a, 0, a.keyProjNatOriginLat  );
                    v.ScaleFactor =
                    cpr( ref a, 1, a.keyProjScaleAtNatOrigin  );
                    v.FalseEasting =
                    cpr( ref a, 0, a.keyProjFalseEasting  );
                    v.FalseNorthing =
                    cpr( ref a, 0, a.keyProjFalseNorthing  );
                    break;
                case GeoKeysCoordTrans.CT_CylindricalEqualArea :
                    id = 810012 ;
                    nam = "CT_CylindricalEqualArea";
                    v = __Global.CSProjectedCoordinateSystemList().DefaultParams(id);
                    v.CentralMeridian =
                    cps( ref a, 0, a.keyProjNatOriginLong );
                    v.StandardParallel_1 =
                    cps( ref a, 0, a.keyProjStdParallel1 );
                    v.FalseEasting =
                    cpr( ref a, 0, a.keyProjFalseEasting );
                    v.FalseNorthing =
                    cpr( ref a, 0, a.keyProjFalseNorthing );
                    break;
                case GeoKeysCoordTrans.CT_Unknown:
                    return result;
                case 32767 : // user-defined (GeoTIFF KvUserDefined)
                    return result;
                default:
                    return result;
            }
            // This check after the switch catches the cases that set id to -1 but did not return
            // early.
            if(id < 0) return result;
            // A citation of 6 to 99 characters becomes the name after the StringReplace calls turn
            // carriage returns into spaces and drop line feeds. Otherwise the method name gets "_"
            // and the geographic system's WKT appended.
            if(a.keyPCSCitation != null && a.keyPCSCitation.Length > 5 && a.keyPCSCitation.Length < 100)
            {
              nam = LorlaRel.RTL.__Global.StringReplace(a.keyPCSCitation,"\r"," ",1);
              nam = LorlaRel.RTL.__Global.StringReplace(nam,"\n","",1);
            }
            else
              nam += "_" + _gcs.WKT;
            // The system is prepared with EPSG -1, using the geographic system's code, the unit
            // code, the projection id and the filled parameter set.
            result = (DRAROVEL_CSProjectedCoordinateSystem)
                __Global.CSProjectedCoordinateSystemList().Prepare(
                -1, nam,
                _gcs.EPSG, _unt.EPSG, id,
                v);
            return result;
        }
    }
}
