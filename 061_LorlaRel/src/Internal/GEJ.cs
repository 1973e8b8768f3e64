/*
 * Reads point clouds from a file, either directly through a buffered file stream or, when the path
 * ends in ".laz", through a native library whose status codes UWTQ turns into exceptions. The
 * constructor picks the mode. lWT0 reads the header and the variable-length records and works out
 * where point data ends. EWTs derives a coordinate system from those records, first from embedded
 * WKT and otherwise by decoding geo keys in DWTe. Reading goes through numbered cursors: aWT3
 * registers one, dWT6 or wWT9 positions it, HWTl advances it, and the per-field accessors read
 * from the cursor's point reader, which JWTX creates on demand.
 */
namespace Internal {

	/// <summary>
	/// dataEnd is set only by lWT0. The record offsets and the point format used by JWTX are read
	/// from the header that lWT0 fills, so cursor methods depend on lWT0 having run.
	/// </summary>
	internal class GEJ : LorlaRel.RTL.DRAROVEL_ObjectDisposable {

		/// <summary>
		/// Filled by lWT0, either by reading the stream or by the library call. JWTX takes the
		/// point format from NWKY, and NWTT and NWTM pass its values on.
		/// </summary>
		private  WEE header ;
		/// <summary>
		/// Holds the records read in lWT0, each one an AEA; EWTs and tWTp cast every entry back to
		/// AEA.
		/// </summary>
		private  LorlaRel.RTL.TObjectList<object> records ;
		/// <summary>
		/// Null in compressed mode, where the library reads the file itself. In uncompressed mode
		/// one stream serves every cursor, so each read first restores that cursor's own offset.
		/// </summary>
		private  LorlaRel.RENNORIX.DRAROVEL_BufferedStream stream ;
		/// <summary>
		/// Stream offset past which no full point record is read in uncompressed mode; vWTH
		/// compares against it.
		/// </summary>
		private  long dataEnd ;
		/// <summary>
		/// Set only in the compressed branch of lWT0, from KWKB or, when that is zero, from LW0N.
		/// </summary>
		private  long pointCount ;
		/// <summary>
		/// True when the path's extension compares equal to ".laz". It is fixed in the constructor
		/// and chooses the branch in every reading method.
		/// </summary>
		private  bool isCompressed ;
		/// <summary>
		/// True only after the library loaded. It decides both whether compressed reads go ahead
		/// and whether doDestroy lowers the shared NKd counter.
		/// </summary>
		private  bool lasZipLoaded ;
		/// <summary>
		/// Passed to the library to open the file, and included in every exception UWTQ throws.
		/// </summary>
		private  string fileName ;
		/// <summary>
		/// State of one cursor. HWTL marks it active for NWTK's trimming, jWT5 is the stream offset
		/// where its next uncompressed read starts, MWTv is its current point number, and iWTU is
		/// its point reader, created by JWTX.
		/// </summary>
		public  struct DEO {
			public  bool HWTL ;
			public  long jWT5 ;
			public  long MWTv ;
			public  iE8 iWTU ;
		}
	
		/// <summary>
		/// Indexed by cursor number. aWT3 grows it and NWTK shrinks it from the end, so an entry
		/// survives while it or any higher entry is active.
		/// </summary>
		private  DEO[] cursors ;

		/// <summary>
		/// Turns a library status into an exception. Zero passes; any other code becomes an
		/// EGIS_Exception carrying the file-read message, the text iE9.cWlB gives for that code,
		/// and fileName. Library calls that return a status are wrapped in it, so the first failing
		/// call stops the sequence it belongs to.
		/// </summary>
		internal void
		UWTQ(
			int   code
		) {
			
			if ( code == 0 ) return ;
			string message = iE9.cWlB( code ) ;
			throw new LorlaRel.RENNORIX.EGIS_Exception(
				LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ERR_FILEREAD ) + "\r\n" +
				LorlaRel.RTL.__Global.Format( "%s", new object[]{message})
				, fileName, 0 ) ;
		}

		/// <summary>
		/// Passed by ref through the key readers and WWTI. key is the geo key being decoded, and
		/// the two params fields hold the arrays a key can point into. The keyProj fields keep the
		/// projection values DWTe reads, so WWTI can build a projection from them.
		/// </summary>
		internal  struct EE6 {
			public  tEr key ;
			public  double[] _doubleparams ;
			public  string _asciiparams ;
			public  int keyProjCoordTrans ;
			public  double keyProjNatOriginLong ;
			public  double keyProjNatOriginLat ;
			public  double keyProjScaleAtNatOrigin ;
			public  double keyProjFalseEasting ;
			public  double keyProjFalseNorthing ;
			public  double keyProjCenterLong ;
			public  double keyProjCenterLat ;
			public  double keyProjAzimuthAngle ;
			public  double keyProjScaleAtCenter ;
			public  double keyProjStdParallel1 ;
			public  double keyProjCenterEasting ;
			public  double keyProjCenterNorthing ;
			public  double keyProjFalseOriginLong ;
			public  double keyProjFalseOriginLat ;
			public  double keyProjStdParallel2 ;
			public  double keyProjStraightVertPoleLong ;
			public  string keyPCSCitation ;
		}
	
		/// <summary>
		/// Builds a coordinate system from a geo-key directory and its double and ASCII parameter
		/// arrays. Every key is first read into a local that starts at NaN, -1 or a default code.
		/// The code then builds units, ellipsoid, prime meridian, datum, geographic and projected
		/// systems in that order, each from an EPSG code when one in 1..32766 is present and
		/// otherwise from explicit values. modelType finally picks the projected or geographic
		/// result; anything else, or a null geoKeys, yields the unknown system.
		/// </summary>
		internal LorlaRel.RENNORIX.DRAROVEL_CSCoordinateSystem
		DWTe(
			xEi geoKeys,
			string asciiParams,
			double[] doubleParams
		) {
			EE6 ctx = new EE6() ;
			LorlaRel.RENNORIX.DRAROVEL_CSUnits angularUnits ;
			LorlaRel.RENNORIX.DRAROVEL_CSUnits linearUnits ;
			double invFlat ;
			LorlaRel.RENNORIX.DRAROVEL_CSEllipsoid ellipsoid ;
			LorlaRel.RENNORIX.DRAROVEL_CSPrimeMeridian primeMeridian ;
			LorlaRel.RENNORIX.DRAROVEL_CSDatum datum ;
			LorlaRel.RENNORIX.DRAROVEL_CSGeographicCoordinateSystem gcs ;
			LorlaRel.RENNORIX.DRAROVEL_CSProjectedCoordinateSystem pcs ;
			int modelType, rasterType ;
			string citation ;
			int geographicType ;
			string geogCitation ;
			int geodeticDatum, primeMeridianCode ;
			double primeMeridianLong ;
			int geogLinearUnits ;
			double geogLinearUnitSize ;
			int geogAngularUnits ;
			double geogAngularUnitSize ;
			int ellipsoidCode ;
			double semiMajorAxis, semiMinorAxis, inverseFlattening ;
			int azimuthUnits ;
			double towgs84 ;
			int projectedCsType ;
			int projection ;
			int projLinearUnits ;
			double projLinearUnitSize, falseOriginEasting, falseOriginNorthing ;
			short verticalCsType ;
			string verticalCitation ;
			short verticalDatum, verticalUnits ;
			bool linearFromEpsg, angularFromEpsg, primeMeridianFromEpsg, datumFromEpsg, gcsFromEpsg ;
			ctx._doubleparams = doubleParams ;
			ctx._asciiparams = asciiParams ;

			// Kept as the result for the two early returns: a null key directory and a coordinate
			// transformation key of 32767.
			LorlaRel.RENNORIX.DRAROVEL_CSCoordinateSystem dc =
				LorlaRel.RENNORIX.__Global.CSUnknownCoordinateSystem() ;

			if ( geoKeys == null ) return dc ;

			// -1 and NaN mean "not given". Later steps test EPSG codes against the 1..32766 range
			// and explicit values with IsNan, so an absent key falls through to the next
			// alternative.
			modelType = -1 ;
			rasterType = -1 ;
			citation = "" ;
			geographicType = -1 ;
			geogCitation = "" ;
			geodeticDatum = -1 ;
			// primeMeridianCode and geogAngularUnits start at in-range codes, so their EPSG
			// lookups run and set the matching FromEpsg flags even when the file has no such key.
			primeMeridianCode = 8901 ;
			primeMeridianLong = double.NaN ;
			geogLinearUnits = 9001 ;
			geogLinearUnitSize = double.NaN ;
			geogAngularUnits = 9102 ;
			geogAngularUnitSize = double.NaN ;
			ellipsoidCode = -1 ;
			semiMajorAxis = double.NaN ;
			semiMinorAxis = double.NaN ;
			inverseFlattening = double.NaN ;
			azimuthUnits = -1 ;
			towgs84 = double.NaN ;
			projectedCsType = -1 ;
			ctx.keyPCSCitation = "" ;
			projection = -1 ;
			ctx.keyProjCoordTrans = -1 ;
			// projLinearUnits also starts in range, so linearFromEpsg is true by default, and the
			// unit comparison further down has a code to compare with even when no linear unit key
			// is present.
			projLinearUnits = 9001 ;

			projLinearUnitSize = double.NaN ;
			ctx.keyProjStdParallel1 = double.NaN ;
			ctx.keyProjStdParallel2 = double.NaN ;
			ctx.keyProjNatOriginLong = double.NaN ;
			ctx.keyProjNatOriginLat = double.NaN ;
			ctx.keyProjFalseEasting = double.NaN ;
			ctx.keyProjFalseNorthing = double.NaN ;
			ctx.keyProjFalseOriginLong = double.NaN ;
			ctx.keyProjFalseOriginLat = double.NaN ;

			falseOriginEasting = double.NaN ;
			falseOriginNorthing = double.NaN ;
			ctx.keyProjCenterLong = double.NaN ;
			ctx.keyProjCenterLat = double.NaN ;
			ctx.keyProjCenterEasting = double.NaN ;
			ctx.keyProjCenterNorthing = double.NaN ;
			ctx.keyProjScaleAtNatOrigin = double.NaN ;
			ctx.keyProjScaleAtCenter = double.NaN ;
			ctx.keyProjAzimuthAngle = double.NaN ;
			ctx.keyProjStraightVertPoleLong = double.NaN ;

			verticalCsType = (short)( -1 ) ;
			verticalCitation = "" ;
			verticalDatum = (short)( -1 ) ;
			verticalUnits = (short)( -1 ) ;

			// Each key's UW0b id picks the target. XWTr, NWTF and dWTD fetch the value through
			// jWTa as an integer, double or string. A repeated id overwrites the earlier value, so
			// the later key wins.
			for ( int count = geoKeys.WW0l, idx = 0 ; idx < count; ++idx ) {
				ctx.key = geoKeys.PW0T[ idx ] ;
				switch ( ctx.key.UW0b ) {
					case 1024 :
						modelType = XWTr(ref ctx);
						break ;
					case 1025 :
						rasterType = XWTr(ref ctx);
						break ;
					case 1026 :
						citation = dWTD(ref ctx);
						break ;
					case 2048 :
						geographicType = XWTr(ref ctx);
						break ;
					case 2049 :
						geogCitation = dWTD(ref ctx);
						break ;
					case 2050 :
						geodeticDatum = XWTr(ref ctx);
						break ;
					case 2051 :
						primeMeridianCode = XWTr(ref ctx);
						break ;
					case 2052 :
						geogLinearUnits = XWTr(ref ctx);
						break ;
					case 2053 :
						geogLinearUnitSize = NWTF(ref ctx);
						break ;
					case 2054 :
						geogAngularUnits = XWTr(ref ctx);
						break ;
					case 2055 :
						geogAngularUnitSize = NWTF(ref ctx);
						break ;
					case 2056 :
						ellipsoidCode = XWTr(ref ctx);
						break ;
					case 2057 :
						semiMajorAxis = NWTF(ref ctx);
						break ;
					case 2058 :
						semiMinorAxis = NWTF(ref ctx);
						break ;
					case 2059 :
						inverseFlattening = NWTF(ref ctx);
						break ;
					case 2060 :
						azimuthUnits = XWTr(ref ctx);
						break ;
					case 2061 :
						primeMeridianLong = NWTF(ref ctx);
						break ;
					case 2062 :
						towgs84 = NWTF(ref ctx);
						break ;
					case 3072 :
						projectedCsType = XWTr(ref ctx);
						break ;
					case 3073 :
						ctx.keyPCSCitation = dWTD(ref ctx);
						break ;
					case 3074 :
						projection = XWTr(ref ctx);
						break ;
					case 3075 :
						ctx.keyProjCoordTrans = XWTr(ref ctx);
						// A coordinate transformation of 32767 stops decoding at once and returns
						// the unknown system, skipping every later key and all of the building
						// below.
						if ( ctx.keyProjCoordTrans == 32767 )
							return dc ;
						break ;
					case 3076 :
						projLinearUnits = XWTr(ref ctx);
						break ;
					case 3077 :
						projLinearUnitSize = NWTF(ref ctx);
						break ;
					case 3078 :
						ctx.keyProjStdParallel1 = NWTF(ref ctx);
						break ;
					case 3079 :
						ctx.keyProjStdParallel2 = NWTF(ref ctx);
						break ;
					case 3080 :
						ctx.keyProjNatOriginLong = NWTF(ref ctx);
						break ;
					case 3081 :
						ctx.keyProjNatOriginLat = NWTF(ref ctx);
						break ;
					case 3082 :
						ctx.keyProjFalseEasting = NWTF(ref ctx);
						break ;
					case 3083 :
						ctx.keyProjFalseNorthing = NWTF(ref ctx);
						break ;
					case 3084 :
						ctx.keyProjFalseOriginLong = NWTF(ref ctx);
						break ;
					case 3085 :
						ctx.keyProjFalseOriginLat = NWTF(ref ctx);
						break ;

					case 3086 :
						falseOriginEasting = NWTF(ref ctx);
						break ;
					case 3087 :
						falseOriginNorthing = NWTF(ref ctx);
						break ;
					case 3088 :
						ctx.keyProjCenterLong = NWTF(ref ctx);
						break ;
					case 3089 :
						ctx.keyProjCenterLat = NWTF(ref ctx);
						break ;
					case 3090 :
						ctx.keyProjCenterEasting = NWTF(ref ctx);
						break ;
					case 3091 :
						ctx.keyProjCenterNorthing = NWTF(ref ctx);
						break ;
					case 3092 :
						ctx.keyProjScaleAtNatOrigin = NWTF(ref ctx);
						break ;
					case 3093 :
						ctx.keyProjScaleAtCenter = NWTF(ref ctx);
						break ;
					case 3094 :
						ctx.keyProjAzimuthAngle = NWTF(ref ctx);
						break ;
					case 3095 :
						ctx.keyProjStraightVertPoleLong = NWTF(ref ctx);
						break ;
					case 4096 :
						verticalCsType = (short)XWTr(ref ctx);
						break ;
					case 4097 :
						verticalCitation = dWTD(ref ctx);
						break ;
					case 4098 :
						verticalDatum = (short)XWTr(ref ctx);
						break ;
					case 4099 :
						verticalUnits = (short)XWTr(ref ctx);
						break ;
					default:
						// unknown tag
						break ;
				}
			}


			// The FromEpsg flags record which parts came from an EPSG code, so only those parts
			// can veto a mismatching EPSG-based geographic or projected system further down.
			angularFromEpsg = false ;
			linearFromEpsg = false ;
			primeMeridianFromEpsg = false ;
			datumFromEpsg = false ;
			gcsFromEpsg = false ;

			angularUnits = null ;
			// EPSG code first; otherwise a custom unit with the raw size from key 2055. With
			// neither, the units stay null, which later blocks the geographic system.
			if ( geogAngularUnits > 0 && geogAngularUnits < 32767 ) {
				angularUnits = LorlaRel.RENNORIX.__Global.CSUnitsList().ByEPSG( geogAngularUnits ) ;
				angularFromEpsg = true ;
			} else if ( !LorlaRel.RTL.__Global.IsNan( geogAngularUnitSize ) ) {
				angularUnits = LorlaRel.RENNORIX.__Global.CSUnitsList().Prepare(
					-1,
					"Custom_Angular",
					"",
					LorlaRel.RENNORIX.DRAROVEL_CSUnitsType.Angular,
					geogAngularUnitSize ) ;
			}

			linearUnits = null ;
			if ( projLinearUnits > 0 && projLinearUnits < 32767 ) {
				linearUnits = LorlaRel.RENNORIX.__Global.CSUnitsList().ByEPSG( projLinearUnits ) ;
				linearFromEpsg = true ;
			} else if ( !LorlaRel.RTL.__Global.IsNan( projLinearUnitSize ) ) {
				linearUnits = LorlaRel.RENNORIX.__Global.CSUnitsList().Prepare(
					-1,
					"Custom_Linear",
					"",
					LorlaRel.RENNORIX.DRAROVEL_CSUnitsType.Linear,
					projLinearUnitSize ) ;
			}

			ellipsoid = null ;
			if ( ellipsoidCode > 0 && ellipsoidCode < 32767 ) {
				ellipsoid = LorlaRel.RENNORIX.__Global.CSEllipsoidList().ByEPSG( ellipsoidCode ) ;
			} else if ( !LorlaRel.RTL.__Global.IsNan( semiMajorAxis ) ) {
				// Inverse flattening comes from both axes when they differ, else from key 2059,
				// else it stays 0. Example: a = 6378137 and b = 6356752.314 give 6378137 /
				// 21384.686, about 298.257.
				invFlat = 0 ;
				if ( !LorlaRel.RTL.__Global.IsNan( semiMinorAxis ) &&
					 !LorlaRel.RENNORIX.__Global.GisIsSameValue( semiMajorAxis, semiMinorAxis ) ) {
					invFlat = semiMajorAxis / ( semiMajorAxis - semiMinorAxis ) ;
				} else if ( !LorlaRel.RTL.__Global.IsNan( inverseFlattening ) ) {
					invFlat = inverseFlattening ;
				}

				ellipsoid = LorlaRel.RENNORIX.__Global.CSEllipsoidList().Prepare(
					-1,
					"Custom_Ellipsoid",
					semiMajorAxis,
					invFlat ) ;
			}

			primeMeridian = null ;
			if ( primeMeridianCode > 0 && primeMeridianCode < 32767 ) {
				primeMeridian = LorlaRel.RENNORIX.__Global.CSPrimeMeridianList().ByEPSG( primeMeridianCode ) ;
				primeMeridianFromEpsg = true ;
			} else if ( !LorlaRel.RTL.__Global.IsNan( primeMeridianLong ) ) {
				// The longitude key is taken in degrees and passed on in radians.
				primeMeridian = LorlaRel.RENNORIX.__Global.CSPrimeMeridianList().Prepare(
					-1,
					"Custom_Primem",
					LorlaRel.RTL.__Global.DegToRad( primeMeridianLong ) ) ;
			}

			datum = null ;
			if ( geodeticDatum > 0 && geodeticDatum < 32767 ) {
				datum = LorlaRel.RENNORIX.__Global.CSDatumList().ByEPSG( geodeticDatum ) ;
				datumFromEpsg = true ;
			} else if ( ellipsoid != null ) {
				// Without a datum code, a custom datum is derived from the ellipsoid, named after
				// its WKT and carrying its EPSG. A missing ellipsoid leaves the datum null.
				datum = LorlaRel.RENNORIX.__Global.CSDatumList().Prepare(
					-1,
					"Based_on_" + ellipsoid.WKT, ellipsoid.EPSG, 0 ) ;
			}

			gcs = null ;
			if ( geographicType > 0 && geographicType < 32767 ) {
				gcs = LorlaRel.RENNORIX.__Global.CSGeographicCoordinateSystemList().ByEPSG( geographicType );
				gcsFromEpsg = true ;
			}

			// A geographic system needs datum, prime meridian and angular units. If any of them is
			// null, gcs stays whatever the EPSG lookup returned, possibly null.
			if ( datum != null && primeMeridian != null && angularUnits != null ) {
				// The EPSG geographic system is dropped when a part that itself came from an EPSG
				// code differs from the part that system carries; a custom-built part never causes
				// the drop.
				if ( gcs != null && (
							( gcs.Datum.EPSG != datum.EPSG && datumFromEpsg ) ||
							( gcs.PrimeMeridian.EPSG != primeMeridian.EPSG && primeMeridianFromEpsg ) ||
							( gcs.Units.EPSG != angularUnits.EPSG && angularFromEpsg )
						   )
				) {
					gcs = null ;
				}

				// Built from the parts' EPSG codes when there was no geographic code or the
				// looked-up system was dropped above.
				if (  gcs == null ) {
					gcs = LorlaRel.RENNORIX.__Global.CSGeographicCoordinateSystemList().Prepare(
						-1,
						"Custom_GCS_" + datum.WKT,
						datum.EPSG, primeMeridian.EPSG, angularUnits.EPSG ) ;
				}
			}

			pcs = null ;
			if ( projectedCsType > 0 && projectedCsType < 32767 ) {
				pcs = LorlaRel.RENNORIX.__Global.CSProjectedCoordinateSystemList().ByEPSG( projectedCsType );
			}

			// A projected system from EPSG is rebuilt on the resolved geographic system only when
			// that system also came from an EPSG code; a custom gcs leaves it as found. The
			// rebuild keeps the projection and its parameters and prefixes the name with
			// Custom_PCS_.
			if ( pcs != null && gcs != null ) {
				if ( pcs.Geocs.EPSG != gcs.EPSG && gcsFromEpsg ) {
					pcs = LorlaRel.RENNORIX.__Global.CSProjectedCoordinateSystemList().Prepare(
						-1, "Custom_PCS_" + pcs.WKT,
						gcs.EPSG, pcs.Units.EPSG, pcs.Projection.EPSG, pcs.Projection.Parameters ) ;
				}
			}
			// The same rule applies to linear units. Because linearFromEpsg is true by default, a
			// projected system whose units differ from the default unit code is rebuilt with that
			// unit.
			if ( pcs != null && linearUnits != null ) {
				if ( pcs.Units.EPSG != linearUnits.EPSG && linearFromEpsg) {
					pcs = LorlaRel.RENNORIX.__Global.CSProjectedCoordinateSystemList().Prepare(
						-1, "Custom_PCS_" + pcs.WKT,
						pcs.Geocs.EPSG, linearUnits.EPSG, pcs.Projection.EPSG, pcs.Projection.Parameters ) ;
				}
			}

			// With no projected code, one is built from the projection keys, which needs both a
			// geographic system and linear units.
			if ( pcs == null ) {
				if ( gcs != null && linearUnits != null ) {
					pcs = WWTI( ref ctx, gcs, linearUnits ) ;
				}
			}

			// Last resort for a projected code of 32767: the PCS citation is parsed as WKT.
			if ( pcs == null && projectedCsType == 32767 ) {
				pcs = LWTc( ref ctx, ctx.keyPCSCitation ) ;
			}

			// Model type 1 returns the projected system and 2 the geographic one. A missing result
			// for the chosen type still yields the unknown system rather than null.
			switch ( modelType ) {
				case 1: {
						if ( pcs != null )
							dc = pcs ;
						else
							dc = LorlaRel.RENNORIX.__Global.CSUnknownCoordinateSystem() ;
					}
					break ;
				case 2: {
						if ( gcs != null )
							dc = gcs ;
						else
							dc = LorlaRel.RENNORIX.__Global.CSUnknownCoordinateSystem() ;
					}
					break ;
				default:
					// GENERIC or UserDefined
					dc = LorlaRel.RENNORIX.__Global.CSUnknownCoordinateSystem() ;
					break ;
			}

			return dc ;
		}

		/// <summary>
		/// Creates the cursor's point reader once; later calls return at once. In compressed mode
		/// the library step must report success, or UWTQ throws, before its reader is wrapped.
		/// Otherwise header.NWKY picks one of eleven reader types for formats 0 to 10, and any
		/// other format leaves iWTU null.
		/// </summary>
		internal void
		JWTX(
			int   cursor
		) {
			if ( cursors[cursor].iWTU != null )
				return ;

			if ( lasZipLoaded ) {
				UWTQ( iE9.oWl5() ) ;
				cursors[cursor].iWTU = new SEm( iE9.BWTd() ) ;
			} else {
				switch ( header.NWKY ) {
					case 0 :
						cursors[cursor].iWTU = new rEL() ;
						break ;
					case 1 :
						cursors[cursor].iWTU = new aEB() ;
						break ;
					case 2 :
						cursors[cursor].iWTU = new uEN() ;
						break ;
					case 3 :
						cursors[cursor].iWTU = new JEe() ;
						break ;
					case 4 :
						cursors[cursor].iWTU = new OED() ;
						break ;
					case 5 :
						cursors[cursor].iWTU = new sE5() ;
						break ;
					case 6 :
						cursors[cursor].iWTU = new jEx() ;
						break ;
					case 7 :
						cursors[cursor].iWTU = new pEk() ;
						break ;
					case 8 :
						cursors[cursor].iWTU = new iE2() ;
						break ;
					case 9 :
						cursors[cursor].iWTU = new sEK() ;
						break ;
					case 10 :
						cursors[cursor].iWTU = new EEH() ;
						break ;
				}
			}
		}

		/// <summary>
		/// Frees header, stream and records, releases the library share, then calls NWTK on each
		/// cursor. The loop re-reads cursors.Length on each pass because NWTK shrinks the array.
		/// Example: with two active cursors, NWTK(0) deactivates 0 but trims nothing because 1 is
		/// still active; NWTK(1) then frees both readers and empties the array.
		/// </summary>
		protected internal override void
		doDestroy(

		) {
			object obj ;

			obj = header ;
			LorlaRel.RTL.__Global.FreeObject( ref obj );
			header = (WEE)obj ;
			obj = stream ;
			LorlaRel.RTL.__Global.FreeObject( ref obj );
			stream = (LorlaRel.RENNORIX.DRAROVEL_BufferedStream)obj ;
			obj = records ;
			LorlaRel.RTL.__Global.FreeObject( ref obj );
			records = (LorlaRel.RTL.TObjectList<object>)obj ;
			// The shared NKd counter is raised in the constructor only when the library loaded.
			// The last instance to go down releases the library; an instance that never loaded it
			// leaves the counter alone.
			if ( lasZipLoaded ) {
				--LorlaRel.RENNORIX.__Global.NKd ;
				if ( LorlaRel.RENNORIX.__Global.NKd <= 0 ) {
					iE9.VWlm() ;
				}
			}
			for ( int idx = 0 ; idx < ( cursors == null ? 0 : cursors.Length ) ; ++idx ) {
				NWTK( idx ) ;
			}

			base.doDestroy();
		}
	
		/// <summary>
		/// Fetches the raw value of ctx.key according to its location zW0V. 0 means wW0e is itself
		/// the value, 34736 indexes the double array, and 34737 takes a substring of the ASCII
		/// string. An out-of-range index gives NaN or an empty string, and any other location
		/// returns null.
		/// </summary>
		internal static object
		jWTa(
			ref EE6 ctx
		) {
			object retValue = default( object ) ;
			switch ( ctx.key.zW0V ) {
				case 0 :
					retValue = ctx.key.wW0e ;
					break ;
				case 34736 :
					if ( ctx._doubleparams != null && ctx.key.wW0e < ctx._doubleparams.Length )
						retValue = ctx._doubleparams[ ctx.key.wW0e ] ;
					else
						retValue = double.NaN ;
					break ;
				case 34737 :
					// Copies at most MW0Q - 1 characters from offset wW0e, capped at what remains.
					// Example: string length 50, offset 40, count 20 gives min(19, 10) = 10
					// characters.
					if ( ctx._asciiparams != null && ctx.key.wW0e < ctx._asciiparams.Length )
						retValue = LorlaRel.RTL.__Global.Copy( ctx._asciiparams, ctx.key.wW0e + 0,
							System.Math.Min( ctx.key.MW0Q - 1, ctx._asciiparams.Length - ctx.key.wW0e ) ) ;
					else
						retValue = "" ;
					break ;
			}
			return retValue ;
		}
		
		/// <summary>
		/// dWTD, NWTF and XWTr are string, double and 16-bit unsigned views of the same jWTa value;
		/// DWTe picks one per key id.
		/// </summary>
		internal static string
		dWTD(
			ref EE6 ctx
		) {
			string retValue = LorlaRel.RTL.__Global.VarToString( jWTa( ref ctx ) );
			return retValue ;
		}
	
		internal static double
		NWTF(
			ref EE6 ctx
		) {
			double retValue = LorlaRel.RTL.__Global.VarToDouble( jWTa( ref ctx ) );
			return retValue ;
		}
	
		/// <summary>
		/// The result is ushort and is widened to int in DWTe, so a code read here is never
		/// negative, and the "&gt; 0" tests there reject only 0.
		/// </summary>
		internal static ushort
		XWTr(
			ref EE6 ctx
		) {
			ushort retValue = LorlaRel.RTL.__Global.VarToUInt16( jWTa( ref ctx ) );
			return retValue ;
		}
		
		/// <summary>
		/// Returns the first of primary, secondary and tertiary that is not NaN, else defaultValue.
		/// Example: default 0 with NaN, 12.5, 3 gives 12.5; all NaN gives 0.
		/// </summary>
		internal static double
		vWTS(
			ref EE6 ctx,
			double defaultValue,
			double primary,
			double secondary = double.NaN,
			double tertiary = double.NaN
		) {
			double retValue ;
			if (LorlaRel.RTL.__Global.IsNan(primary))
				if (LorlaRel.RTL.__Global.IsNan(secondary))
					if (LorlaRel.RTL.__Global.IsNan(tertiary))
						retValue = defaultValue;
					else
						retValue = tertiary;
				else
					retValue = secondary;
			else
				retValue = primary;
			return retValue ;
		}
		
		/// <summary>
		/// Makes the same choice, then converts from degrees to radians, default included: a
		/// default of 29.5 becomes about 0.5149.
		/// </summary>
		internal static double
		VWT4(
			ref EE6 ctx,
			double defaultValue,
			double primary,
			double secondary = double.NaN,
			double tertiary = double.NaN
		) {
			double retValue = LorlaRel.RTL.__Global.DegToRad(vWTS(ref ctx, defaultValue, primary, secondary, tertiary));
			return retValue ;
		}
		
		/// <summary>
		/// Pulls the value out of a "key = value" citation. Characters before the first '=' form
		/// the key and those after it the value; a second '=' empties the value and stops. The
		/// value is returned, untrimmed, only when the trimmed key equals the fixed label; anything
		/// else returns "". Example: the label followed by "= abc" returns " abc".
		/// </summary>
		internal static string
		fWTf(
			ref EE6 ctx,
			string text
		) {
			bool afterEquals ;
			System.Text.StringBuilder keyPart, valuePart ;
			string retValue = "";

			keyPart  = new System.Text.StringBuilder(  ) ;
			valuePart  = new System.Text.StringBuilder(  ) ;
			try {
				afterEquals = false ;

				for ( int idx = 0, last = LorlaRel.RTL.__Global.StringLast( text ) ; idx <= last ; ++idx ) {
					if ( text[ idx ] == '=' ) {
						if ( !afterEquals ) {
							afterEquals = true ;
						} else {
							valuePart.Clear(  ) ;
							break ;
						}
					} else {
						if ( !afterEquals ) {
							keyPart.Append( text[ idx ] ) ;
						} else {
							valuePart.Append( text[ idx ] ) ;
						}
					}
				}

				if ( LorlaRel.RTL.__Global.Trim( keyPart.ToString(  ) ) == "ESRI PE String" ) {
					retValue = valuePart.ToString(  ) ;
				}
			}
			finally {
				object obj ;
				obj = keyPart ;
				LorlaRel.RTL.__Global.FreeObject( ref obj );
				keyPart = (System.Text.StringBuilder)obj ;
				obj = valuePart ;
				LorlaRel.RTL.__Global.FreeObject( ref obj );
				valuePart = (System.Text.StringBuilder)obj ;
			}

			return retValue ;
		}
		
		/// <summary>
		/// Tries the citation as WKT directly, then the value extracted by fWTf. Only a projected
		/// system is accepted, so a geographic result or a failed parse yields null.
		/// </summary>
		internal static LorlaRel.RENNORIX.DRAROVEL_CSProjectedCoordinateSystem
		LWTc(
			ref EE6 ctx,
			string citation
		) {
			string esriWkt ;
			LorlaRel.RENNORIX.DRAROVEL_CSCoordinateSystem cs ;
			LorlaRel.RENNORIX.DRAROVEL_CSProjectedCoordinateSystem retValue = null ;

			cs = LorlaRel.RENNORIX.DRAROVEL_CSFactory.ByWKT( citation ) ;
			if ( cs is LorlaRel.RENNORIX.DRAROVEL_CSProjectedCoordinateSystem ) {
				retValue = cs as LorlaRel.RENNORIX.DRAROVEL_CSProjectedCoordinateSystem ;
				return retValue ;
			}

			esriWkt = fWTf( ref ctx, citation ) ;
			cs = LorlaRel.RENNORIX.DRAROVEL_CSFactory.ByWKT( esriWkt );
			if ( cs is LorlaRel.RENNORIX.DRAROVEL_CSProjectedCoordinateSystem ) {
				retValue = cs as LorlaRel.RENNORIX.DRAROVEL_CSProjectedCoordinateSystem ;
				return retValue ;
			}

			return retValue ;
		}
		
		/// <summary>
		/// Builds a projected system from the transformation code in keyProjCoordTrans. Each case
		/// fixes a method code and name, fetches that method's default parameters and overrides
		/// them from the projection keys, angles in radians and distances as given. Unknown codes
		/// return null before any parameters are touched.
		/// </summary>
		internal static LorlaRel.RENNORIX.DRAROVEL_CSProjectedCoordinateSystem
		WWTI(
			ref EE6 a,
			LorlaRel.RENNORIX.DRAROVEL_CSGeographicCoordinateSystem gcs,
			LorlaRel.RENNORIX.DRAROVEL_CSUnits units
		) {
			LorlaRel.RENNORIX.DRAROVEL_CSProjParameters d = new LorlaRel.RENNORIX.DRAROVEL_CSProjParameters() ;
			int method ;
			string name ;
			LorlaRel.RENNORIX.DRAROVEL_CSProjParameters empty ;
			empty = default( LorlaRel.RENNORIX.DRAROVEL_CSProjParameters );
			d = empty ;
			name = null ;

			LorlaRel.RENNORIX.DRAROVEL_CSProjectedCoordinateSystem retValue = null ;
			switch ( a.keyProjCoordTrans ) {
				case 1: {
						method = 9807 ;
						name = "CT_Transverse_Mercator" ;
						d = LorlaRel.RENNORIX.__Global.CSProjectedCoordinateSystemList().DefaultParams( method ) ;
						d.CentralMeridian = VWT4( ref a, 0, a.keyProjNatOriginLong ) ;
						d.LatitudeOfOrigin = VWT4( ref a, 0, a.keyProjNatOriginLat ) ;
						d.ScaleFactor = vWTS( ref a, 1, a.keyProjScaleAtNatOrigin ) ;
						d.FalseEasting = vWTS( ref a, 0, a.keyProjFalseEasting ) ;
						d.FalseNorthing = vWTS( ref a, 0, a.keyProjFalseNorthing ) ;
					}
					break ;
				case 2:
					method = -1 ;
					name = "CT_TransvMercator_Modified_Alaska" ;
					d = LorlaRel.RENNORIX.__Global.CSProjectedCoordinateSystemList().DefaultParams( method ) ;
					d.CentralMeridian = vWTS( ref a, 0, a.keyProjNatOriginLong ) ;
					d.LatitudeOfOrigin = vWTS( ref a, 0, a.keyProjNatOriginLat ) ;
					d.ScaleFactor = vWTS( ref a, 1, a.keyProjScaleAtNatOrigin ) ;
					d.FalseEasting = vWTS( ref a, 0, a.keyProjFalseEasting );
					d.FalseNorthing = vWTS( ref a, 0, a.keyProjFalseNorthing );
					break ;
				case 3:
					method = -1 ;
					name = "CT_ObliqueMercator" ;
					d = LorlaRel.RENNORIX.__Global.CSProjectedCoordinateSystemList().DefaultParams( method ) ;
					d.CentralMeridian = VWT4( ref a, 0, a.keyProjCenterLong ) ;
					d.LatitudeOfOrigin = VWT4( ref a, 0, a.keyProjCenterLat ) ;
					d.Azimuth = VWT4( ref a, 0, a.keyProjAzimuthAngle ) ;
					d.ScaleFactor = vWTS( ref a, 1, a.keyProjScaleAtCenter ) ;
					d.FalseEasting = vWTS( ref a, 0, a.keyProjFalseEasting ) ;
					d.FalseNorthing = vWTS( ref a, 0, a.keyProjFalseNorthing ) ;
					break ;
				case 4:
					method = -1 ;
					name = "CT_ObliqueMercator_Laborde" ;
					d = LorlaRel.RENNORIX.__Global.CSProjectedCoordinateSystemList().DefaultParams( method ) ;
					d.CentralMeridian = VWT4( ref a, 0, a.keyProjCenterLong ) ;
					d.LatitudeOfOrigin = VWT4( ref a, 0, a.keyProjCenterLat ) ;
					d.Azimuth = VWT4( ref a, 0, a.keyProjAzimuthAngle ) ;
					d.ScaleFactor = vWTS( ref a, 1, a.keyProjScaleAtCenter ) ;
					d.FalseEasting = vWTS( ref a, 0, a.keyProjFalseEasting ) ;
					d.FalseNorthing = vWTS( ref a, 0, a.keyProjFalseNorthing ) ;
					break ;
				case 5:
					method = -1 ;
					name = "CT_ObliqueMercator_Rosenmund" ;
					break ;
				case 6:
					method = -1 ;
					break ;
				// The Mercator variant depends on whether any latitude key exists. None gives the
				// one-parallel method; any of the three gives the two-parallel one, whose
				// StandardParallel_1 takes the first present of center, natural-origin and
				// standard-parallel latitude.
				case 7: {
						if ( LorlaRel.RTL.__Global.IsNan( a.keyProjCenterLat ) &&
							LorlaRel.RTL.__Global.IsNan( a.keyProjNatOriginLat ) &&
							LorlaRel.RTL.__Global.IsNan( a.keyProjStdParallel1 ) ) {
							method = 9804 ;
							name = "CT_Mercator" ;
						} else {
							method = 810033 ;
							name = "CT_Mercator_SP2" ;
						}
						d = LorlaRel.RENNORIX.__Global.CSProjectedCoordinateSystemList().DefaultParams( method );
						d.CentralMeridian = VWT4( ref a, 0, a.keyProjCenterLong, a.keyProjNatOriginLong ) ;
						d.StandardParallel_1 = VWT4( ref a, 0, a.keyProjCenterLat, a.keyProjNatOriginLat, a.keyProjStdParallel1 ) ;
						d.ScaleFactor = vWTS( ref a, 1, a.keyProjScaleAtNatOrigin ) ;
						d.FalseEasting = vWTS( ref a, 0, a.keyProjCenterEasting, a.keyProjFalseEasting ) ;
						d.FalseNorthing = vWTS( ref a, 0, a.keyProjCenterNorthing, a.keyProjFalseNorthing ) ;
					}
					break ;
				case 8: {
						method = 9802 ;
						name = "CT_LambertConfConic_2SP" ;
						d = LorlaRel.RENNORIX.__Global.CSProjectedCoordinateSystemList().DefaultParams( method ) ;
						// Central meridian and origin latitude prefer the false-origin keys and
						// fall back to the natural-origin ones.
						d.CentralMeridian = VWT4( ref a, 0, a.keyProjFalseOriginLong, a.keyProjNatOriginLong ) ;
						d.LatitudeOfOrigin = VWT4( ref a, 0, a.keyProjFalseOriginLat, a.keyProjNatOriginLat ) ;
						d.StandardParallel_1 = VWT4( ref a, 0, a.keyProjStdParallel1 ) ;
						d.StandardParallel_2 = VWT4( ref a, 0, a.keyProjStdParallel2 ) ;
						d.FalseEasting = vWTS( ref a, 0, a.keyProjFalseEasting ) ;
						d.FalseNorthing = vWTS( ref a, 0, a.keyProjFalseNorthing ) ;
					}
					break ;
				case 9: {
						method = 9801 ;
						name = "CT_LambertConfConic_1SP" ;
						d = LorlaRel.RENNORIX.__Global.CSProjectedCoordinateSystemList().DefaultParams( method ) ;
						d.CentralMeridian = VWT4( ref a, 0, a.keyProjNatOriginLong ) ;
						d.LatitudeOfOrigin = VWT4( ref a, 0, a.keyProjNatOriginLat ) ;
						d.ScaleFactor = vWTS( ref a, 1, a.keyProjScaleAtNatOrigin ) ;
						d.FalseEasting = vWTS( ref a, 0, a.keyProjFalseEasting ) ;
						d.FalseNorthing = vWTS( ref a, 0, a.keyProjFalseNorthing ) ;
					}
					break ;
				case 10: {
						method = 9820 ;
						name = "CT_LambertAzimEqualArea" ;
						d = LorlaRel.RENNORIX.__Global.CSProjectedCoordinateSystemList().DefaultParams( method ) ;
						d.CentralMeridian = VWT4( ref a, 0, a.keyProjCenterLong, a.keyProjNatOriginLong ) ;
						d.LatitudeOfOrigin = VWT4( ref a, 0, a.keyProjCenterLat, a.keyProjNatOriginLat ) ;
						d.FalseEasting = vWTS( ref a, 0, a.keyProjFalseEasting ) ;
						d.FalseNorthing = vWTS( ref a, 0, a.keyProjFalseNorthing ) ;
					}
					break ;
				case 11: {
						method = 9822 ;
						name = "CT_AlbersEqualArea" ;
						d = LorlaRel.RENNORIX.__Global.CSProjectedCoordinateSystemList().DefaultParams( method ) ;
						d.CentralMeridian = VWT4( ref a, 0, a.keyProjNatOriginLong );
						d.LatitudeOfOrigin = VWT4( ref a, 0, a.keyProjNatOriginLat ) ;
						// Missing standard parallels default to 29.5 and 45.4 degrees, converted
						// to radians like the key values.
						d.StandardParallel_1 = VWT4( ref a, 29.5, a.keyProjStdParallel1 ) ;
						d.StandardParallel_2 = VWT4( ref a, 45.4, a.keyProjStdParallel2 ) ;
						d.FalseEasting = vWTS( ref a, 0, a.keyProjFalseEasting ) ;
						d.FalseNorthing = vWTS( ref a, 0, a.keyProjFalseNorthing ) ;
					}
					break ;
				case 12: {
						method = 810003 ;
						name = "CT_AzimuthalEquidistant" ;
						d = LorlaRel.RENNORIX.__Global.CSProjectedCoordinateSystemList().DefaultParams( method ) ;
						d.LongitudeOfCenter = VWT4( ref a, 0, a.keyProjCenterLong ) ;
						d.LatitudeOfCenter = VWT4( ref a, 0, a.keyProjCenterLat ) ;
						d.FalseEasting = vWTS( ref a, 0, a.keyProjFalseEasting ) ;
						d.FalseNorthing = vWTS( ref a, 0, a.keyProjFalseNorthing ) ;
					}
					break ;
				case 13: {
						method = 810024 ;
						name = "CT_EquidistantConic" ;
						d = LorlaRel.RENNORIX.__Global.CSProjectedCoordinateSystemList().DefaultParams( method ) ;
						d.StandardParallel_1 = VWT4( ref a, 20, a.keyProjStdParallel1 ) ;
						d.StandardParallel_2 = VWT4( ref a, 60, a.keyProjStdParallel2 ) ;
						d.LongitudeOfCenter = VWT4( ref a, 0, a.keyProjCenterLong ) ;
						d.LatitudeOfCenter = VWT4( ref a, 0, a.keyProjCenterLat ) ;
						d.FalseEasting = vWTS( ref a, 0, a.keyProjFalseEasting ) ;
						d.FalseNorthing = vWTS( ref a, 0, a.keyProjFalseNorthing ) ;
					}
					break ;
				case 14: {
						method = 810057 ;
						name = "CT_Stereographic" ;
						d = LorlaRel.RENNORIX.__Global.CSProjectedCoordinateSystemList().DefaultParams( method ) ;
						d.CentralMeridian = VWT4( ref a, 0, a.keyProjCenterLong, a.keyProjNatOriginLong ) ;
						d.LatitudeOfOrigin = VWT4( ref a, 0, a.keyProjCenterLat, a.keyProjNatOriginLat ) ;
						d.ScaleFactor = vWTS( ref a, 1, a.keyProjScaleAtNatOrigin ) ;
						d.FalseEasting = vWTS( ref a, 0, a.keyProjFalseEasting ) ;
						d.FalseNorthing = vWTS( ref a, 0, a.keyProjFalseNorthing ) ;
					}
					break ;
				case 15: {
						method = 9810 ;
						name = "CT_PolarStereographic" ;
						d = LorlaRel.RENNORIX.__Global.CSProjectedCoordinateSystemList().DefaultParams( method ) ;
						d.CentralMeridian = VWT4( ref a, 0, a.keyProjStraightVertPoleLong, a.keyProjNatOriginLong ) ;
						d.LatitudeOfOrigin = VWT4( ref a, 0, a.keyProjNatOriginLat ) ;
						d.StandardParallel_1 = VWT4( ref a, 0, a.keyProjCenterLat, a.keyProjNatOriginLat ) ;
						d.StandardParallel_1 = vWTS( ref a, 0, d.StandardParallel_1 ) ;
						d.ScaleFactor = vWTS( ref a, 1, a.keyProjScaleAtNatOrigin ) ;
						d.FalseEasting = vWTS( ref a, 0, a.keyProjFalseEasting ) ;
						d.FalseNorthing = vWTS( ref a, 0, a.keyProjFalseNorthing ) ;
					}
					break ;
				case 16: {
						method = 9809 ;
						name = "CT_ObliqueStereographic" ;
						d = LorlaRel.RENNORIX.__Global.CSProjectedCoordinateSystemList().DefaultParams( method ) ;
						d.CentralMeridian = VWT4( ref a, 0, a.keyProjNatOriginLong ) ;
						d.LatitudeOfOrigin = VWT4( ref a, 0, a.keyProjNatOriginLat ) ;
						d.ScaleFactor = vWTS( ref a, 1, a.keyProjScaleAtNatOrigin ) ;
						d.FalseEasting = vWTS( ref a, 0, a.keyProjFalseEasting ) ;
						d.FalseNorthing = vWTS( ref a, 0, a.keyProjFalseNorthing ) ;
					}
					break ;
				case 17: {
						method = 9823 ;
						name = "CT_Equirectangular" ;
						d = LorlaRel.RENNORIX.__Global.CSProjectedCoordinateSystemList().DefaultParams( method ) ;
						d.CentralMeridian = VWT4( ref a, 0, a.keyProjCenterLong ) ;
						d.LatitudeOfOrigin = VWT4( ref a, 0, a.keyProjCenterLat ) ;
						d.FalseEasting = vWTS( ref a, 0, a.keyProjFalseEasting ) ;
						d.FalseNorthing = vWTS( ref a, 0, a.keyProjFalseNorthing ) ;
						d.StandardParallel_1 = VWT4( ref a, 0, a.keyProjStdParallel1 ) ;
					}
					break ;
				case 18: {
						method = 9806 ;
						name = "CT_CassiniSoldner" ;
						d = LorlaRel.RENNORIX.__Global.CSProjectedCoordinateSystemList().DefaultParams( method ) ;
						d.CentralMeridian = VWT4( ref a, 0, a.keyProjNatOriginLong ) ;
						d.LatitudeOfOrigin = VWT4( ref a, 0, a.keyProjNatOriginLat ) ;
						d.ScaleFactor = vWTS( ref a, 1, a.keyProjScaleAtNatOrigin ) ;
						d.FalseEasting = vWTS( ref a, 0, a.keyProjFalseEasting ) ;
						d.FalseNorthing = vWTS( ref a, 0, a.keyProjFalseNorthing ) ;
					}
					break ;
				case 19: {
						method = 810028 ;
						name = "CT_Gnomic" ;
						d = LorlaRel.RENNORIX.__Global.CSProjectedCoordinateSystemList().DefaultParams( method ) ;
						d.CentralMeridian = VWT4( ref a, 0, a.keyProjCenterLong ) ;
						d.LatitudeOfOrigin = VWT4( ref a, 0, a.keyProjCenterLat ) ;
						d.FalseEasting = vWTS( ref a, 0, a.keyProjFalseEasting ) ;
						d.FalseNorthing = vWTS( ref a, 0, a.keyProjFalseNorthing ) ;
					}
					break ;
				case 20: {
						method = 810034 ;
						name = "CT_MillerCylindrical" ;
						d = LorlaRel.RENNORIX.__Global.CSProjectedCoordinateSystemList().DefaultParams( method ) ;
						d.CentralMeridian = VWT4( ref a, 0, a.keyProjCenterLong, a.keyProjNatOriginLong ) ;
						d.LatitudeOfOrigin = VWT4( ref a, 0, a.keyProjCenterLat, a.keyProjNatOriginLat ) ;
						d.ScaleFactor = vWTS( ref a, 1, a.keyProjScaleAtNatOrigin ) ;
						d.FalseEasting = vWTS( ref a, 0, a.keyProjFalseEasting ) ;
						d.FalseNorthing = vWTS( ref a, 0, a.keyProjFalseNorthing ) ;
					}
					break ;
				case 21: {
						method = 810058 ;
						name = "CT_Orthographic" ;
						d = LorlaRel.RENNORIX.__Global.CSProjectedCoordinateSystemList().DefaultParams( method ) ;
						d.CentralMeridian = VWT4( ref a, 0, a.keyProjCenterLong ) ;
						d.LatitudeOfOrigin = VWT4( ref a, 0, a.keyProjCenterLat ) ;
						d.FalseEasting = vWTS( ref a, 0, a.keyProjFalseEasting ) ;
						d.FalseNorthing = vWTS( ref a, 0, a.keyProjFalseNorthing ) ;
					}
					break ;
				case 22: {
						method = 9818 ;
						name = "CT_Polyconic" ;
						d = LorlaRel.RENNORIX.__Global.CSProjectedCoordinateSystemList().DefaultParams( method ) ;
						d.CentralMeridian = VWT4( ref a, 0, a.keyProjNatOriginLong ) ;
						d.LatitudeOfOrigin = VWT4( ref a, 0, a.keyProjNatOriginLat ) ;
						d.ScaleFactor = vWTS( ref a, 1, a.keyProjScaleAtNatOrigin ) ;
						d.FalseEasting = vWTS( ref a, 0, a.keyProjFalseEasting ) ;
						d.FalseNorthing = vWTS( ref a, 0, a.keyProjFalseNorthing ) ;
					}
					break ;
				case 23: {
						method = 810060 ;
						name = "CT_Robinson" ;
						d = LorlaRel.RENNORIX.__Global.CSProjectedCoordinateSystemList().DefaultParams( method ) ;
						d.CentralMeridian = VWT4( ref a, 0, a.keyProjCenterLong, a.keyProjNatOriginLong ) ;
						d.FalseEasting = vWTS( ref a, 0, a.keyProjFalseEasting ) ;
						d.FalseNorthing = vWTS( ref a, 0, a.keyProjFalseNorthing ) ;
					}
					break ;
				case 24: {
						method = 810025 ;
						name = "CT_Sinusoidal" ;
						d = LorlaRel.RENNORIX.__Global.CSProjectedCoordinateSystemList().DefaultParams( method ) ;
						d.CentralMeridian = VWT4( ref a, 0, a.keyProjCenterLong, a.keyProjNatOriginLong ) ;
						d.FalseEasting = vWTS( ref a, 0, a.keyProjFalseEasting ) ;
						d.FalseNorthing = vWTS( ref a, 0, a.keyProjFalseNorthing ) ;
					}
					break ;
				case 25: {
						method = 810065 ;
						name = "CT_VanDerGrinten" ;
						d = LorlaRel.RENNORIX.__Global.CSProjectedCoordinateSystemList().DefaultParams( method ) ;
						d.CentralMeridian = VWT4( ref a, 0, a.keyProjCenterLong, a.keyProjNatOriginLong ) ;
						d.CentralMeridian = vWTS( ref a, 0, d.CentralMeridian ) ;
						d.FalseEasting = vWTS( ref a, 0, a.keyProjFalseEasting ) ;
						d.FalseNorthing = vWTS( ref a, 0, a.keyProjFalseNorthing ) ;
					}
					break ;
				case 26: {
						method = 9811 ;
						name = "CT_NewZealandMapGrid" ;
						d = LorlaRel.RENNORIX.__Global.CSProjectedCoordinateSystemList().DefaultParams( method ) ;
						// This method has fixed defaults: 173 and -41 degrees for the origin, and
						// 2510000 and 6023150 for false easting and northing, each used only when
						// its key is absent.
						d.CentralMeridian = VWT4( ref a, 173, a.keyProjNatOriginLong ) ;
						d.LatitudeOfOrigin = VWT4( ref a, -41, a.keyProjNatOriginLat ) ;
						d.FalseEasting = vWTS( ref a, 2510000, a.keyProjFalseEasting ) ;
						d.FalseNorthing = vWTS( ref a, 6023150, a.keyProjFalseNorthing ) ;
					}
					break ;
				case 27: {
						method = 9808 ;
						name = "CT_TransvMercator_SouthOrientated" ;
						d = LorlaRel.RENNORIX.__Global.CSProjectedCoordinateSystemList().DefaultParams( method ) ;
						d.CentralMeridian = VWT4( ref a, 0, a.keyProjNatOriginLong ) ;
						d.LatitudeOfOrigin = VWT4( ref a, 0, a.keyProjNatOriginLat ) ;
						d.LatitudeOfOrigin = VWT4( ref a, 0, a.keyProjNatOriginLat ) ;
						d.ScaleFactor = vWTS( ref a, 1, a.keyProjScaleAtNatOrigin ) ;
						d.FalseEasting = vWTS( ref a, 0, a.keyProjFalseEasting ) ;
						d.FalseNorthing = vWTS( ref a, 0, a.keyProjFalseNorthing ) ;
					}
					break ;
				case 28: {
						method = 810012 ;
						name = "CT_CylindricalEqualArea" ;
						d = LorlaRel.RENNORIX.__Global.CSProjectedCoordinateSystemList().DefaultParams( method ) ;
						d.CentralMeridian = VWT4( ref a, 0, a.keyProjNatOriginLong ) ;
						d.StandardParallel_1 = VWT4( ref a, 0, a.keyProjStdParallel1 ) ;
						d.FalseEasting = vWTS( ref a, 0, a.keyProjFalseEasting ) ;
						d.FalseNorthing = vWTS( ref a, 0, a.keyProjFalseNorthing ) ;
					}
					break ;
				default:
					return retValue ;
			}
			// Cases that leave method at -1 end here with null.
			if ( method < 0 )
				return retValue ;

			// A citation of 6 to 99 characters names the result, with CR replaced by a space and
			// LF removed. Otherwise the method name is joined to the geographic system's WKT with
			// "_".
			if ( !LorlaRel.RTL.__Global.IsStringEmpty(a.keyPCSCitation) &&
				a.keyPCSCitation.Length > 5 && a.keyPCSCitation.Length < 100 ) {
				name = LorlaRel.RTL.__Global.StringReplace( a.keyPCSCitation,
											new string('\r', 1 ), new string(' ', 1), 1 ) ;
				name = LorlaRel.RTL.__Global.StringReplace( name, new string('\n',1), "", 1 ) ;
			} else {
				name = name + "_" + gcs.WKT ;
			}
			retValue = LorlaRel.RENNORIX.__Global.CSProjectedCoordinateSystemList().Prepare(
						-1, name,
						gcs.EPSG, units.EPSG, method, d ) ;
			return retValue;
		}
		/// <summary>
		/// Only chooses the mode: a ".laz" path loads the library and leaves stream null, and any
		/// other path opens a buffered read stream at once. Nothing is read from the file until
		/// lWT0.
		/// </summary>
		public GEJ(
			string path
		) {
			mbd.rbKt();

			header = new WEE(  ) ;
			records = new LorlaRel.RTL.TObjectList<object>( true ) ;
			fileName = path ;
			isCompressed = LorlaRel.RTL.__Global.CompareText( LorlaRel.RENNORIX.__Global.GetFileExt( path ), ".laz" ) == 0 ;
			lasZipLoaded = false ;
			if ( isCompressed ) {
				stream = null ;
				string lib = "LASzip.dll";
				lasZipLoaded = iE9.XWlJ(lib);
				// Each instance that loaded the library raises the shared NKd counter, matched by
				// the decrement in doDestroy.
				if ( lasZipLoaded ) {
					++LorlaRel.RENNORIX.__Global.NKd ;
				}
			} else {
				stream = new LorlaRel.RENNORIX.DRAROVEL_BufferedFileStream(
								 path, LorlaRel.RENNORIX.DRAROVEL_StreamMode.Read
							 ) ;
			}
		}
	
		/// <summary>
		/// Registers a cursor number, growing the array to reach it. Example: with no cursors,
		/// aWT3(2) makes three entries, leaves 0 and 1 inactive with no reader, and marks 2 active.
		/// The reader is created later by JWTX.
		/// </summary>
		public void
		aWT3(
			int   cursor
		)
		{
			if (cursor >= (cursors==null?0:cursors.Length))
				System.Array.Resize( ref cursors, cursor + 1 ) ;
			cursors[cursor].HWTL = true ;
		}

		/// <summary>
		/// Deactivates a cursor, then walks back from the last entry, freeing and dropping every
		/// inactive one until an active entry is met. Example: with active flags T, F, T, NWTK(2)
		/// frees entries 2 and 1 and leaves one entry. An inactive entry below an active one keeps
		/// its reader.
		/// </summary>
		public void
		NWTK(
			int   cursor
		) {
			cursors[cursor].HWTL = false ;

			for ( int idx = cursors.Length - 1 ; idx >= 0 ; --idx )  {
				if ( !cursors[idx].HWTL ) {
					object obj = cursors[idx].iWTU;
					LorlaRel.RTL.__Global.FreeObject( ref obj );
					cursors[idx].iWTU = (iE8)obj;

					System.Array.Resize( ref cursors, idx ) ;
				} else {
					break ;
				}
			}
		}
	
		/// <summary>
		/// Reads the header and sets dataEnd. Returns false when the library is missing or the
		/// header check UWKE fails, and true otherwise. dataEnd comes from kW0i if positive, else
		/// lW0t, else KWKB × JWK1 + RWKc, capped at the file size in uncompressed mode. Example:
		/// 1000 × 20 + 375 = 20375, cut to 20000 for a 20000-byte file.
		/// </summary>
		public bool
		lWT0(

		) {
			AEA   record ;
			long  size ;
			byte  versionMajor = 0, versionMinor = 0 ;
			ushort versionRevision = 0 ;
			uint  versionBuild = 0 ;
			bool  retValue = false ;

			if ( isCompressed ) {
				// LASzip is a lossless LIDAR compression library
				// for C/C++. The DLL wraps the lib and offers
				// simple support for single threaded decodeing of
				// compressed points

				if ( !lasZipLoaded )
					return retValue ;

				// The library steps run in this order, each status checked by UWTQ, so a failing
				// step throws before the next one runs; IWlP fills header and records.
				UWTQ( iE9.QWlR( ref versionMajor, ref versionMinor, ref versionRevision, ref versionBuild ) ) ;
				UWTQ( iE9.mWlZ(  ) ) ;
				UWTQ( iE9.JWlj(  ) ) ;
				UWTQ( iE9.TWl2( fileName ) ) ;
				UWTQ( iE9.IWlP( header, records ) ) ;
				if ( !header.UWKE(  ) )
					return retValue ;
				if ( header.kW0i > 0 )
					dataEnd = (long)header.kW0i ;
				else if ( header.lW0t > 0 ) {
					dataEnd = (long)header.lW0t ;
				} else {
					// JWK1 is cast to long so the product is computed in 64 bits.
					size = header.KWKB * (long)header.JWK1 + header.RWKc ;
					dataEnd = size;
				}
				if ( header.KWKB > 0 )
					pointCount = header.KWKB ;
				else
					pointCount = (long)header.LW0N ;
			} else {
				header.dWKq(  ) ;
				header.sWKw( stream ) ;
				if ( !header.UWKE(  ) )
					return retValue ;
				if ( header.kW0i > 0 )
					dataEnd = (long)header.kW0i ;
				else if ( header.lW0t > 0 ) {
					dataEnd = (long)header.lW0t ;
				} else {
					size = header.KWKB * (long)header.JWK1 + header.RWKc ;
					if ( size < stream.Size )
						dataEnd = size ;
					else
						dataEnd = stream.Size ;
				}
				// jWKI records are read with flag false. A record that throws is freed and
				// skipped, and the loop goes on from wherever the stream stopped.
				if ( header.jWKI > 0 ) {
					int last = (int)( header.jWKI - 1 );

					for ( int idx = 0 ; idx <= last ; ++idx ) {
						record = new AEA(  ) ;
						try {
							record.NW0s( stream, false ) ;
							record.rW0p(  ) ;
							records.Add( record ) ;
						} catch ( System.Exception ) {
							object obj = record;
							LorlaRel.RTL.__Global.FreeObject( ref obj );
							record = (AEA)obj;
						}
					}
				}
				// mW0W more records are read with flag true after moving the stream to lW0t, the
				// same offset dataEnd may have used. Both sets end up in records in read order.
				if ( header.mW0W > 0 ) {
					stream.Position = (long)header.lW0t ;

					int last = (int)( header.mW0W - 1 );

					for ( int idx = 0 ; idx <= last ; ++idx ) {
						record = new AEA(  ) ;
						try {
							record.NW0s( stream, true ) ;
							record.rW0p(  ) ;
							records.Add( record ) ;
						} catch ( System.Exception ) {
							object obj = record;
							LorlaRel.RTL.__Global.FreeObject( ref obj );
							record = (AEA)obj;
						}
					}
				}
			}
			retValue = true ;
			return retValue ;
		}
	
		/// <summary>
		/// Starts a scan on a cursor. Compressed mode seeks the library to point 0, hands it the
		/// extent and takes its current index as MWTv. Uncompressed mode puts the cursor at the
		/// first point offset RWKc with MWTv 0 and does not use the extent. JWTX then makes sure
		/// the cursor has a reader.
		/// </summary>
		public void
		dWT6(
			int   cursor,
			LorlaRel.RENNORIX.DRAROVEL_Extent extent
		) {
			if ( isCompressed ) {
				// LASzip is a lossless LIDAR compression library
				// for C/C++. The DLL wraps the lib and offers
				// simple support for single threaded decodeing of
				// compressed points

				if ( !lasZipLoaded )
					return ;

				UWTQ( iE9.bWlL( 0 ) ) ;
				UWTQ( iE9.fWlz( extent ) );
				cursors[cursor].MWTv = iE9.CWTi(  ) ;
			} else {
				stream.Position = header.RWKc;
				cursors[cursor].jWT5 = stream.Position ;
				cursors[cursor].MWTv = 0 ;
			}

			JWTX( cursor ) ;
		}
	
		/// <summary>
		/// Reads the next point into the cursor's reader. Once vWTH reports the end, it returns
		/// false and reads nothing.
		/// </summary>
		public bool
		HWTl(
			int   cursor
		) {
			bool  retValue = !vWTH( cursor );
			if ( isCompressed && retValue ) {
				if ( !lasZipLoaded )
					return retValue ;
				// Library calls take no cursor, so in compressed mode the read position belongs to
				// the library, and MWTv is copied from its index rather than counted.
				UWTQ(iE9.LWlU());
				cursors[cursor].iWTU.Read( stream );
				cursors[cursor].MWTv = iE9.CWTi();
			} else {
				// The stream is shared, so the cursor's own offset is restored before the read and
				// saved after it. MWTv counts points read, so after the first read it is 1.
				if (retValue) {
					stream.Position = cursors[cursor].jWT5;
					cursors[cursor].iWTU.Read(stream);
					cursors[cursor].jWT5 = stream.Position;
					cursors[cursor].MWTv = cursors[cursor].MWTv + 1;
				}
			}
			return retValue ;
		}
	
		/// <summary>
		/// Converts the last point the cursor read, passing six header values to the reader's
		/// GetPoint. dWT6 or wWT9 must have created the reader first.
		/// </summary>
		public LorlaRel.RENNORIX.DRAROVEL_Point3D
		NWTT(
			int   cursor
		) {
			LorlaRel.RENNORIX.DRAROVEL_Point3D retValue = cursors[cursor].iWTU.GetPoint(
				header.QWKm,
				header.UWKZ,
				header.cWKj,
				header.mWK2,
				header.NWKP,
				header.YWKL ) ;
			return retValue ;
		}
	
		/// <summary>
		/// Reads point pointNo, counted from 1 and valid up to KWKB; other numbers return false
		/// with no read. The uncompressed offset is RWKc + (pointNo - 1) × JWK1, so point 3 with
		/// RWKc 375 and JWK1 20 starts at 415. The library is given pointNo - 1. JWTX is called
		/// here, so no dWT6 is needed first.
		/// </summary>
		public bool
		wWT9(
			int   cursor,
			long  pointNo
		) {
			long  number ;
			bool  retValue = false ;
			number = pointNo;
			if (number > 0 && number <= header.KWKB) {
				JWTX(cursor);
				if (isCompressed) {
					if (!lasZipLoaded)
						return retValue;
					UWTQ(iE9.bWlL((int)(pointNo - 1)));
					UWTQ(iE9.CWlv());
					cursors[cursor].iWTU.Read(stream);
					cursors[cursor].MWTv = pointNo;
				} else {
					stream.Position = header.RWKc + (pointNo - 1) * (long)header.JWK1;
					cursors[cursor].iWTU.Read(stream);
					cursors[cursor].jWT5 = stream.Position;
					cursors[cursor].MWTv = pointNo;
				}
				retValue = true;
			} else {
				retValue = false;
			}

			return retValue ;
		}
	
		/// <summary>
		/// Packs six header values into a 3D extent with GisExtent3D; no point data is read.
		/// </summary>
		public LorlaRel.RENNORIX.DRAROVEL_Extent3D
		NWTM(
		) {
			LorlaRel.RENNORIX.DRAROVEL_Extent3D retValue = LorlaRel.RENNORIX.__Global.GisExtent3D(
				header.bWKv,
				header.DWKO,
				header.sW0d,
				header.aWK5,
				header.hWKU,
				header.IWKz
			) ;
			return retValue ;
		}
	
		/// <summary>
		/// Scans every record, with the last record holding each field winning. Embedded WKT is
		/// preferred, and DWTe on the geo keys is the fallback when there is no WKT or it parses to
		/// null. GW0u bytes are read as doubles eight at a time in machine byte order: 20 bytes
		/// give two values and the last four are ignored.
		/// </summary>
		public LorlaRel.RENNORIX.DRAROVEL_CSCoordinateSystem
		EWTs(
		) {
			int   idx, k, count, offset ;
			xEi   geoKeys ;
			string asciiParams ;
			double[]   doubleParams ;
			string wkt = null ;
			LorlaRel.RENNORIX.DRAROVEL_CSCoordinateSystem cs = null ;

			idx = 0 ;
			geoKeys = null ;
			asciiParams = "";

			doubleParams = null ;
			for ( ; idx < records.Count; ++idx ) {
				if ( ( records[ idx ] as AEA ).mW0E != null )
					geoKeys = ( records[ idx ] as AEA ).mW0E ;
				if ( ( records[ idx ] as AEA ).GW0u != null ) {

					count = ( records[ idx ] as AEA ).GW0u.Length / 8 ;
					System.Array.Resize( ref doubleParams, count ) ;
					for ( k = 0, offset = 0 ; k < count ; ++k, offset += 8 )
						doubleParams[ k ] = System.BitConverter.ToDouble( ( records[ idx ] as AEA ).GW0u, offset );
				}
				if ( ( records[ idx ] as AEA ).fW0C != null )
					asciiParams = LorlaRel.RTL.__Global.ConvertAnsiString( ( records[ idx ] as AEA ).fW0C ) ;
				if ( ( records[ idx ] as AEA ).cW0h != null )
					wkt = LorlaRel.RENNORIX.__Global.ugL( ( records[ idx ] as AEA ).cW0h );
			}

			if ( !LorlaRel.RTL.__Global.IsStringEmpty(wkt) )
				cs = LorlaRel.RENNORIX.DRAROVEL_CSFactory.ByWKT( wkt ) ;

			if ( cs == null )
				cs = DWTe( geoKeys, asciiParams, doubleParams ) ;

			return cs ;
		}
	
		/// <summary>
		/// End test. Compressed mode asks the library and reports the end when the library isn't
		/// loaded. Uncompressed mode ends when a full record of JWK1 bytes no longer fits before
		/// dataEnd. Example: with dataEnd 20375 and JWK1 20, offset 20355 still reads and 20356
		/// ends.
		/// </summary>
		public bool
		vWTH(
			int   cursor
		) {
			bool retValue;
			if ( isCompressed ) {
				retValue = true;
				if ( !lasZipLoaded )
					return retValue ;

				retValue = iE9.CWlO(  );
			} else {
				retValue = cursors[cursor].jWT5 +
							(long)header.JWK1 > dataEnd ;
			}

			return retValue ;
		}
	
		/// <summary>
		/// Text report: the header's own text and a blank line, then each record's text, with the
		/// heading only when there are records.
		/// </summary>
		public string
		tWTp(
		) {
			int   idx ;
			string text = header.jWKu(  ) + "\r\n\r\n" ;
			if ( records.Count > 0 )
				text += "Variable Length Records :\r\n" ;
			for ( idx = 0 ; idx < records.Count; ++idx ) {
				text += ( records[ idx ] as AEA ).DW0H(  ) ;
			}

			return text ;
		}
	
		/// <summary>
		/// This accessor and those after it forward to the cursor's reader and report the point
		/// last read by HWTl or wWT9. Each needs the reader JWTX creates.
		/// </summary>
		public string
		lWT7(
			int   cursor
		) {
			string retValue = cursors[cursor].iWTU.KmsB( ) ;
			return retValue ;
		}

		/// <summary>
		/// Point count as KWKB narrowed to int.
		/// </summary>
		public int
		NWTx(
		) {
			int retValue = (int)header.KWKB ;
			return retValue ;
		}
	
		/// <summary>
		/// Current point number. Uncompressed mode counts from 0 after dWT6, compressed mode takes
		/// the library's index, and wWT9 sets it to the requested number.
		/// </summary>
		public long
		TWTy(
			int   cursor
		) {
			long retValue = cursors[cursor].MWTv ;
			return retValue ;
		}
	
		public uint
		FWTk(
			int   cursor
		) {
			uint retValue = cursors[cursor].iWTU.Nmsv( ) ;
			return retValue ;
		}
	
		/// <summary>
		/// True for header point formats 2, 3, 5, 7, 8 and 10, false for every other value; no
		/// cursor or reader is needed.
		/// </summary>
		public bool
		wWTq(
		) {
			bool retValue;
			byte format = header.NWKY;
			int  flag;

			switch (format)
			{
				case 2:
				case 3:
				case 5:
				case 7:
				case 8:
				case 10:
					flag = 1;
					break;
				default:
					flag = 0;
					break;
			}

			retValue = flag != 0;
			return retValue ;
		}

		/// <summary>
		/// Passes the reader's value through unchanged, like the byte and short accessors that
		/// follow.
		/// </summary>
		public uint
		rWTw(
			int   cursor
		) {
			uint retValue = cursors[cursor].iWTU.vmsi(  ) ;
			return retValue ;
		}
	
		public ushort
		CWTE(
			int   cursor
		) {
			ushort retValue = cursors[cursor].iWTU.nmsp( ) ;
			return retValue ;
		}

		public byte
		gWTu(
			int   cursor
		) {
			byte retValue = cursors[cursor].iWTU.DmsX( ) ;
			return retValue ;
		}
	
		public byte
		pWTC(
			int   cursor
		) {
			byte retValue = cursors[cursor].iWTU.gmsH( ) ;
			return retValue ;
		}
	
		public byte
		dWTh(
			int   cursor
		) {
			byte retValue = cursors[cursor].iWTU.Vmsl( ) ;
			return retValue ;
		}
	
		public byte
		rWTG(
			int   cursor
		) {
			byte retValue = cursors[cursor].iWTU.cmsF( ) ;
			return retValue ;
		}

		/// <summary>
		/// Returns the reader's signed value as it stands; nothing from the header is applied here.
		/// </summary>
		public short
		XWTo(
			int   cursor
		) {
			short retValue = cursors[cursor].iWTU.imsJ( ) ;
			return retValue ;
		}
	
		public double
		BWTR(
			int   cursor
		) {
			double retValue = cursors[cursor].iWTU.RmsG( ) ;
			return retValue ;
		}
	
		public byte
		NWTn(
			int   cursor
		) {
			byte retValue = cursors[cursor].iWTU.wmsE( ) ;
			return retValue ;
		}

		/// <summary>
		/// Like every accessor here, it reads iWTU directly, so it depends on the cursor entry
		/// existing and holding a reader.
		/// </summary>
		public byte
		gWT8(
			int   cursor
		) {
			byte retValue = cursors[cursor].iWTU.ImsP( ) ;
			return retValue ;
		}
	}
}
