/*
 * Reads the GeoTIFF georeferencing tags and key entries of a TIFF layer to choose its coordinate
 * system, and reads single rows of pixel data from stripped, tiled, codec-decoded or
 * band-separated files. readGeoTiffCS fills a Y2E record with tag arrays and parsed key values. It
 * then builds angular and linear units, ellipsoid, prime meridian, datum, geographic and projected
 * systems in that order, each step feeding the next, and assigns CS only while CS has EPSG 0.
 * getLine either hands off to getLineBasic or unpacks ARGB pixels. getLineBits and getLineBits2
 * locate the strip or tile bytes of a row and read them from fileStream or through eVFa, while
 * convertBitsStringToBytes and convertLineToLE reshape buffers already read.
 */
using System; 
using LorlaRel.RTL;
namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   TIFF layer. Optimized class for handling TIFF layers.
	/// </summary>
	public partial class DRAROVEL_LayerTIFF : DRAROVEL_LayerPixel
	{
#region protected
		/// <summary>
		///   Read file with GeoTIFF specific parameters about the projection.
		/// </summary>
		protected internal void readGeoTiffCS(
		)
		{
			Y2E      geo       ;
			double[] ttArray   ,
			  mtArray   ,
			  psArray   ;
			int      tagidx   ;
			int      cnt      ;
			int      modeltype ;
			int      rastertype;
			string   gtcitation;
			int      geogtype  ;
			string   geogcitation;
			int      geogdatum ;
			int      geogprimemer;
			double   geogprimemerlong;
			int      geogunit  ;
			double   geogunits ;
			int      geogangular;
			double   geogangunits;
			int      geoggeoid ;
			double   majoraxis ;
			double   minoraxis ;
			double   geogflattening;
			int      geogangazi ;
			int      prcstype  ;
			int      prjunits  ;
			double   prjunitsize;
			short    vertcstype;
			string   veritcitation;
			short    verticaldatum;
			short    verticalunits;
			uint     code      ;
			bool     pass      ;
			DRAROVEL_CSGeographicCoordinateSystem gcs            ;
			DRAROVEL_CSProjectedCoordinateSystem pcs;
			DRAROVEL_CSDatum      datum;
			DRAROVEL_CSPrimeMeridian prime;
			DRAROVEL_CSEllipsoid   elipsoid;
			double flattening;
			// geo starts from its default value and holds this layer. The key and info helpers all
			// take geo by reference, so they share one record with the tag arrays, the current
			// entry index geo.k and the parsed projection values.
			geo = default(Y2E);
			geo.oc = this;
			ttArray = null    ;
			mtArray = null    ;
			psArray = null    ;
			// This tag's data is read as 2-byte words into geo.geokeys, which the key loop below
			// walks. If the tag is absent, geokeys stays null and the method later returns at the
			// length check without touching CS.
			tagidx = findTag(34735);
			if(tagidx != (-1)) {
				// Starts the GeoTIFF section of the layer's info text; the addInfo calls below
				// record each value read under a label.
				FFileInfoGeoTIFF = ("\r\n\r\nGEOTIFF:");
				fileStream.Position = tags[tagidx].Value;
				// Seek to the tag's data, then cap the word count by the bytes left in the file,
				// so a count that is too large cannot make the loop read past the end.
				cnt = boundedTagCount(tagidx, 2);
				Array.Resize(ref geo.geokeys, cnt);
				for (geo.k=0; geo.k<=(geo.geokeys.Length-1); ++geo.k) {
					geo.geokeys[geo.k] = readGeoWord(ref geo);
				}
			}
			// This tag and the next two are read the same way, as 8-byte doubles at the tag's
			// offset, with the count capped by the remaining file length, and are recorded in the
			// info text under the labels shown.
			tagidx = findTag(33922);
			if(tagidx != (-1)) {
				fileStream.Position = tags[tagidx].Value;
				cnt = boundedTagCount(tagidx, 8);
				Array.Resize(ref ttArray, cnt);
				if(ttArray != null) {
					for(geo.k = 0; geo.k < ttArray.Length; ++geo.k) {
						ttArray[geo.k] = readGeoDouble(ref geo);
					}
				}
				addInfoArray(ref geo, "ModelTiePointTag", ttArray);
			}
			tagidx = findTag(34264);
			if(tagidx != (-1)) {
				fileStream.Position = tags[tagidx].Value;
				cnt = boundedTagCount(tagidx, 8);
				Array.Resize(ref mtArray, cnt);
				if(mtArray != null) {
					for(geo.k = 0; geo.k < mtArray.Length; ++geo.k) {
						mtArray[geo.k] = readGeoDouble(ref geo);
					}
				}
				addInfoArray(ref geo, "ModelTransformationTag", mtArray);
			}
			tagidx = findTag(33550);
			if(tagidx != (-1)) {
				fileStream.Position = tags[tagidx].Value;
				cnt = boundedTagCount(tagidx, 8);
				Array.Resize(ref psArray, cnt);
				if(psArray != null) {
					for(geo.k = 0; geo.k < psArray.Length; ++geo.k) {
						psArray[geo.k] = readGeoDouble(ref geo);
					}
				}
				addInfoArray(ref geo, "ModelPixelScaleTag", psArray);
			}
			tagidx = findTag(34737);
			if(tagidx != (-1)) {
				// Read through tVFn from the tag index alone, with no seek first, and kept in
				// geo.txt.
				geo.txt = tVFn(tagidx);
			}
			tagidx = findTag(34736);
			if(tagidx != (-1)) {
				// The doubles of this tag are kept in geo.doubleparams, on the shared record, so
				// the key readers called below receive them through geo.
				fileStream.Position = tags[tagidx].Value;
				cnt = boundedTagCount(tagidx, 8);
				Array.Resize(ref geo.doubleparams, cnt);
			for(geo.k = 0; geo.k <= (geo.doubleparams.Length - 1); ++geo.k) {
					geo.doubleparams[geo.k] = readGeoDouble(ref geo);
				}
			}
			// A null geokeys counts as length 0. Fewer than five words leaves nothing after the
			// first four words, which the loop skips, so the method stops here and CS keeps its
			// value.
			if ((geo.geokeys != null ? geo.geokeys.Length : 0) - 1 < 4) return;
			// Defaults before parsing. -1 marks a code that was not given and NaN a number that
			// was not given. The prime meridian, linear unit and angular unit codes start at fixed
			// values instead, and these are used when the file has no such key.
			modeltype      = -1; rastertype      = -1; gtcitation     = "";
			geogtype       = -1; geogcitation    = ""; geogdatum      = -1;
			geogprimemer   = 8901; geogprimemerlong = double.NaN; geogunit = 9001;
			geogunits      = double.NaN; geogangular    = 9102;
			geogangunits   = double.NaN; geoggeoid      = -1;
			majoraxis      = double.NaN; minoraxis      = double.NaN;
			geogflattening = double.NaN; geogangazi      = -1;
			prcstype       = -1; geo.keyPCSCitation = "";
			geo.keyProjected = -1; geo.keyProjCoordTrans = -1; prjunits = 9001;
			prjunitsize    = double.NaN; geo.keyProjStdParallel1 = double.NaN;
			geo.keyProjStdParallel2 = double.NaN; geo.keyProjNatOriginLong = double.NaN;
			geo.keyProjNatOriginLat = double.NaN; geo.keyProjFalseEasting = double.NaN;
			geo.keyProjFalseNorthing = double.NaN; geo.keyProjFalseOriginLong = double.NaN;
			geo.keyProjFalseOriginLat = double.NaN; geo.keyProjFalseOriginEasting = double.NaN;
			geo.keyProjFalseOriginNorthing = double.NaN; geo.keyProjCenterLong = double.NaN;
			geo.keyProjCenterLat = double.NaN; geo.keyProjCenterEasting = double.NaN;
			geo.keyProjCenterNorthing = double.NaN; geo.keyProjScaleAtNatOrigin = double.NaN;
			geo.keyProjScaleAtCenter = double.NaN; geo.keyProjAzimuthAngle = double.NaN;
			geo.keyProjStraightVertPoleLong = double.NaN; vertcstype = -1;
			veritcitation  = ""; verticaldatum  = -1; verticalunits  = -1;
			// Entries are 4 words long and start at word 4. The condition admits an entry only if
			// all four of its words exist: with 11 words, k=4 is read (4+3 <= 10) and k=8 is not
			// (11 > 10).
			geo.k = 4;
			while (geo.k + 3 <= (geo.geokeys != null ? geo.geokeys.Length : 0) - 1) {
				// The first word of an entry is its key code. Each case reads the value through
				// geoKeyInt, geoKeyAscii or geoKeyDouble with the same geo, so the reader sees
				// geo.k, and passes it with a label to the matching addInfo helper.
				code = geo.geokeys[geo.k];
				switch (code) {
				case  1024:
					modeltype = geoKeyInt(ref geo);
					addInfoInt(ref geo, "GTModelTypeGeoKey", modeltype);
					break;
				case  1025:
					rastertype = geoKeyInt(ref geo);
					addInfoInt(ref geo, "GTRasterTypeGeoKey", rastertype);
					break;
				case  1026:
					gtcitation = geoKeyAscii(ref geo);
					addInfoString(ref geo, "GTCitationGeoKey", gtcitation);
					break;
				case  2048:
					geogtype = geoKeyInt(ref geo);
					addInfoInt(ref geo, "GeographicTypeGeoKey", geogtype);
					break;
				case  2049:
					geogcitation = geoKeyAscii(ref geo);
					addInfoString(ref geo, "GeogCitationGeoKey", geogcitation);
					break;
				case  2050:
					geogdatum = geoKeyInt(ref geo);
					addInfoInt(ref geo, "GeogGeodeticDatumGeoKey", geogdatum);
					break;
				case  2051:
					geogprimemer = geoKeyInt(ref geo);
					addInfoInt(ref geo, "GeogPrimeMeridianKey", geogprimemer);
					break;
				case  2061:
					geogprimemerlong = geoKeyDouble(ref geo);
					addInfoDouble(ref geo, "GeogPrimeMeridianLongGeoKey", geogprimemerlong);
					break;
				case  2052:
					geogunit = geoKeyInt(ref geo);
					addInfoInt(ref geo, "GeogLinearUnitsGeoKey", geogunit);
					break;
				case  2053:
					geogunits = geoKeyDouble(ref geo);
					addInfoDouble(ref geo, "GeogLinearUnitSizeGeoKey", geogunits);
					break;
				case  2054:
					geogangular = geoKeyInt(ref geo);
					addInfoInt(ref geo, "GeogAngularUnitsGeoKey", geogangular);
					break;
				case  2055:
					geogangunits = geoKeyDouble(ref geo);
					addInfoDouble(ref geo, "GeogAngularUnitSizeKey", geogangunits);
					break;
				case  2056:
					geoggeoid = geoKeyInt(ref geo);/*Ellipsoid*/
					addInfoInt(ref geo, "GeogEllipsoidGeoKey", geoggeoid);
					break;
				case  2057:
					majoraxis = geoKeyDouble(ref geo);
					addInfoDouble(ref geo, "GeogSemiMajorAxisGeoKey", majoraxis);
					break;
				case  2058:
					minoraxis = geoKeyDouble(ref geo);
					addInfoDouble(ref geo, "GeogSemiMinorAxisGeoKey", minoraxis);
					break;
				case  2059:
					geogflattening = geoKeyDouble(ref geo);
					addInfoDouble(ref geo, "GeogInvFlatteringGeoKey", geogflattening);
					break;
				case  2060:
					geogangazi = geoKeyInt(ref geo);
					addInfoInt(ref geo, "GeogAzimuthGeoKey", geogangazi);
					break;
				case  3072:
					prcstype = geoKeyInt(ref geo);
					addInfoInt(ref geo, "ProjectedCSTypeGeoKey", prcstype);
					break;
				case  3073:
					geo.keyPCSCitation = geoKeyAscii(ref geo);
					addInfoString(ref geo, "PCSCitationGeoKey", geo.keyPCSCitation);
					break;
				case  3074:
					geo.keyProjected = geoKeyInt(ref geo);
					addInfoInt(ref geo, "ProjectedGeoKey", geo.keyProjected);
					break;
				case  3075:
					geo.keyProjCoordTrans = geoKeyInt(ref geo);
					addInfoInt(ref geo, "ProjCoordTransGeoKey", geo.keyProjCoordTrans);
					// A value of 32767 ends the method at once. Later entries are not read, no
					// units, datum or systems are built, and CS is left as it was.
					if (geo.keyProjCoordTrans == 32767) return;
					break;
				case  3076:
					prjunits = geoKeyInt(ref geo);
					addInfoInt(ref geo, "ProjLinearUnitsGeoKey", prjunits);
					break;
				case  3077:
					prjunitsize = geoKeyDouble(ref geo);
					addInfoDouble(ref geo, "ProjLinearUnitSizeGeoKey", prjunitsize);
					break;
				case  3078:
					geo.keyProjStdParallel1 = geoKeyDouble(ref geo);
					addInfoDouble(ref geo, "ProjStdParallel1GeoKey", geo.keyProjStdParallel1);
					break;
				case  3079:
					geo.keyProjStdParallel2 = geoKeyDouble(ref geo);
					addInfoDouble(ref geo, "ProjStdParallel2GeoKey", geo.keyProjStdParallel2);
					break;
				case  3080:
					geo.keyProjNatOriginLong = geoKeyDouble(ref geo);
					addInfoDouble(ref geo, "ProjNatOriginLongGeoKey", geo.keyProjNatOriginLong);
					break;
				case  3081:
					geo.keyProjNatOriginLat = geoKeyDouble(ref geo);
					addInfoDouble(ref geo, "ProjNatOriginLatGeoKey", geo.keyProjNatOriginLat);
					break;
				case  3082:
					geo.keyProjFalseEasting = geoKeyDouble(ref geo);
					addInfoDouble(ref geo, "ProjFalseEastingGeoKey", geo.keyProjFalseEasting);
					break;
				case  3083:
					geo.keyProjFalseNorthing = geoKeyDouble(ref geo);
					addInfoDouble(ref geo, "ProjFalseNorthingGeoKey", geo.keyProjFalseNorthing);
					break;
				case  3084:
					geo.keyProjFalseOriginLong = geoKeyDouble(ref geo);
					addInfoDouble(ref geo, "ProjFalseOriginLongGeoKey", geo.keyProjFalseOriginLong);
					break;
				case  3085:
					geo.keyProjFalseOriginLat = geoKeyDouble(ref geo);
					addInfoDouble(ref geo, "GeogProjFalseOriginLat", geo.keyProjFalseOriginLat);
					break;
				case  3086:
					geo.keyProjFalseOriginEasting = geoKeyDouble(ref geo);
					addInfoDouble(ref geo, "ProjFalseOriginEastingGeoKey", geo.keyProjFalseOriginEasting);
					break;
				case  3087:
					geo.keyProjFalseOriginNorthing = geoKeyDouble(ref geo);
					addInfoDouble(ref geo, "ProjFalseOriginNorthingGeoKey", geo.keyProjFalseOriginNorthing);
					break;
				case  3088:
					geo.keyProjCenterLong = geoKeyDouble(ref geo);
					addInfoDouble(ref geo, "ProjCenterLongGeoKey", geo.keyProjCenterLong);
					break;
				case  3089:
					geo.keyProjCenterLat = geoKeyDouble(ref geo);
					addInfoDouble(ref geo, "ProjCenterLatGeoKey", geo.keyProjCenterLat);
					break;
				case  3090:
					geo.keyProjCenterEasting = geoKeyDouble(ref geo);
					addInfoDouble(ref geo, "ProjCenterEastingGeoKey", geo.keyProjCenterEasting);
					break;
				case  3091:
					geo.keyProjCenterNorthing = geoKeyDouble(ref geo);
					addInfoDouble(ref geo, "ProjProjCenterNorthingGeoKey", geo.keyProjCenterNorthing);
					break;
				case  3092:
					geo.keyProjScaleAtNatOrigin = geoKeyDouble(ref geo);
					addInfoDouble(ref geo, "ProjScaleAtNatOriginGeoKey", geo.keyProjScaleAtNatOrigin);
					break;
				case  3093:
					geo.keyProjScaleAtCenter = geoKeyDouble(ref geo);
					addInfoDouble(ref geo, "ProjScaleAtCenterGeoKey", geo.keyProjScaleAtCenter);
					break;
				case  3094:
					geo.keyProjAzimuthAngle = geoKeyDouble(ref geo);
					addInfoDouble(ref geo, "ProjAzimuthAngleGeoKey", geo.keyProjAzimuthAngle);
					break;
				case  3095:
					geo.keyProjStraightVertPoleLong = geoKeyDouble(ref geo);
					addInfoDouble(ref geo, "ProjStraightVertPoleLongGeoKey", geo.keyProjStraightVertPoleLong);
					break;
				case  4096:
					// The cast to short keeps only the low 16 bits of the value returned; the same
					// holds for the vertical datum and units.
					vertcstype = (short)geoKeyInt(ref geo);
					addInfoInt(ref geo, "VerticalCSTypeGeoKey", vertcstype);
					break;
				case  4097:
					veritcitation = geoKeyAscii(ref geo);
					addInfoString(ref geo, "VerticalCitationGeoKey", veritcitation);
					break;
				case  4098:
					verticaldatum = (short)geoKeyInt(ref geo);
					addInfoInt(ref geo, "VerticalDatumGeoKey", verticaldatum);
					break;
				case  4099:
					verticalunits = (short)geoKeyInt(ref geo);
					addInfoInt(ref geo, "GeogVerticalUnits", verticalunits);
					break;
				// Entries with code 0 are skipped silently. Any other unlisted code is recorded in
				// the info text with its number under the label Unknown.
				case     0: break;
				default:
					addInfoInt(ref geo, "Unknown", (int)code);
					break;
				}
				// Moves to the next 4-word entry whatever the case did; the value readers do not
				// change geo.k here.
				geo.k += 4;
			}
			// Each component below is looked up by code when its code lies strictly between 0 and
			// 32767. Otherwise it is built as a custom entry from numeric values, or left null.
			// The flags pass, LUnitEPSG, primeEPSG, datumEPSG and geoEPSG record which components
			// came from a code. Only those components can force a mismatching looked-up system to
			// be replaced.
			pass = false;
			geo.aun = null;
			// geogangular starts at a value inside the range. So the custom angular unit is built
			// only when the file sets the code outside the range, for example to 32767, and also
			// gives a unit size. Otherwise geo.aun stays null.
			if ((geogangular > 0) && (geogangular < 32767)) {
				geo.aun = __Global.CSUnitsList().ByEPSG(geogangular);
				pass = true;
			} else if (!LorlaRel.RTL.__Global.IsNan(geogangunits))
				geo.aun = __Global.CSUnitsList().Prepare(-1, "Custom_Angular", "",
				  DRAROVEL_CSUnitsType.Angular, geogangunits);
			var LUnitEPSG = false ;
			geo.lun = null;
			// Same scheme for the linear unit kept in geo.lun. Its code also starts inside the
			// range, so a custom unit needs both an out-of-range code and a unit size.
			if ((prjunits > 0) && (prjunits < 32767)) {
				geo.lun = __Global.CSUnitsList().ByEPSG(prjunits);
				LUnitEPSG = true;
			} else if (!LorlaRel.RTL.__Global.IsNan(prjunitsize))
				geo.lun = __Global.CSUnitsList().Prepare(-1, "Custom_Linear", "",
				  DRAROVEL_CSUnitsType.Linear, prjunitsize);
			// Without an ellipsoid code, a semi-major axis gives a custom ellipsoid. Its
			// flattening value is a/(a-b) when the minor axis is smaller. For example, a=6378137
			// and b=6356752.314 give 6378137/21384.686 ≈ 298.26. Otherwise the given inverse
			// flattening is used, or 0 if neither is present. With no code and no axis the
			// ellipsoid is null.
			if ((geoggeoid > 0) && (geoggeoid < 32767)) {
				elipsoid = __Global.CSEllipsoidList().ByEPSG(geoggeoid);
			} else if (!LorlaRel.RTL.__Global.IsNan(majoraxis)) {
				flattening = 0;
				// The a-b > 0 test keeps a zero or negative divisor out of the division. A minor
				// axis equal to or larger than the major axis falls through to the inverse
				// flattening key.
				if ((!LorlaRel.RTL.__Global.IsNan(minoraxis)) && (majoraxis - minoraxis > 0)) {
					flattening = majoraxis / (majoraxis - minoraxis);
				} else if (!LorlaRel.RTL.__Global.IsNan(geogflattening))
					flattening = geogflattening;
				elipsoid = __Global.CSEllipsoidList().Prepare(-1, "Custom_Ellipsoid",
				  majoraxis, flattening);
			} else elipsoid = null;
			var primeEPSG = false   ;
			// The custom prime meridian takes its longitude key in degrees and converts it to
			// radians.
			if ((geogprimemer > 0) && (geogprimemer < 32767)) {
				prime = __Global.CSPrimeMeridianList().ByEPSG(geogprimemer);
				primeEPSG = true;
			} else if (!LorlaRel.RTL.__Global.IsNan(geogprimemerlong))
				prime = __Global.CSPrimeMeridianList().Prepare(-1, "Custom_Primem",
				  LorlaRel.RTL.__Global.DegToRad(geogprimemerlong));
			else prime = null;
			var datumEPSG = false   ;
			// Without a datum code, a datum is built from the ellipsoid, named after its WKT and
			// given the ellipsoid's EPSG and 0. With neither, the datum is null, and that also
			// blocks the custom geographic system below.
			if ((geogdatum > 0) && (geogdatum < 32767)) {
				datum = __Global.CSDatumList().ByEPSG(geogdatum);
				datumEPSG = true;
			} else if (elipsoid != null)
				datum = __Global.CSDatumList().Prepare(-1, "Based_on_" + elipsoid.WKT,
				  elipsoid.EPSG, 0);
			else datum = null;
			var geoEPSG = false     ;
			// The geographic system comes only from a code; there is no custom branch here.
			if ((geogtype > 0) && (geogtype < 32767)) {
				gcs = __Global.CSGeographicCoordinateSystemList().ByEPSG(geogtype);
				geoEPSG = true;
			} else gcs = null;
			// Only when datum, prime meridian and angular unit all exist is the looked-up system
			// checked. It is dropped when its datum, meridian or unit differs from one that came
			// from a code. A custom system is then built from the three EPSG values. If any of the
			// three is null, gcs stays as looked up, possibly null.
			if ((datum != null) && (prime != null) && (geo.aun != null)) {
				if ((gcs != null) && (((gcs.Datum.EPSG != datum.EPSG) && datumEPSG) ||
					  ((gcs.PrimeMeridian.EPSG != prime.EPSG) && primeEPSG) ||
					  ((gcs.Units.EPSG != geo.aun.EPSG) && pass))) {
				  gcs = null;
				}
				if (gcs == null) {
					gcs = __Global.CSGeographicCoordinateSystemList().Prepare(-1, "Custom_GCS_" + datum.WKT,
					  datum.EPSG, prime.EPSG, geo.aun.EPSG);
				}
			}
			if ((prcstype > 0) && (prcstype < 32767))
				pcs = __Global.CSProjectedCoordinateSystemList().ByEPSG(prcstype);
			else pcs = null;
			if ((pcs != null) && (gcs != null)) {
				// When the geographic code was given and the projected system's own geographic
				// system differs, a custom projected system is built on gcs. It keeps the original
				// units, projection and parameters.
				if ((pcs.Geocs.EPSG != gcs.EPSG) && geoEPSG) {
					pcs = __Global.CSProjectedCoordinateSystemList().Prepare(-1, "Custom_PCS_" + pcs.WKT, gcs.EPSG,
					  pcs.Units.EPSG, pcs.Projection.EPSG, pcs.Projection.Parameters);
				}
			}
			// The same replacement happens when the linear unit came from a code and differs from
			// the system's units. It keeps the possibly already replaced geographic system.
			if ((pcs != null) && (geo.lun != null)) {
				if ((pcs.Units.EPSG != geo.lun.EPSG) && LUnitEPSG)
					pcs = __Global.CSProjectedCoordinateSystemList().Prepare(-1, "Custom_PCS_" + pcs.WKT, pcs.Geocs.EPSG,
					  geo.lun.EPSG, pcs.Projection.EPSG, pcs.Projection.Parameters);
			}
			// With no projected system, a geographic system plus a linear unit is handed to UVvc
			// to build one.
			if (pcs == null) {
				if ((gcs != null) && (geo.lun != null)) {
					pcs = UVvc(ref geo, gcs, geo.lun);
				}
			}
			// Only after that, a projected code of 32767 makes the system come from the WKT text
			// in the projected citation key.
			if ((pcs == null) && (prcstype == 32767)) {
				pcs = projectedCsFromWkt(ref geo, geo.keyPCSCitation);
			}
			// The model type chooses which system becomes CS: pcs for 1, gcs for 2, pcs then gcs
			// for 32767, and the unknown system for anything else, including -1 when the key is
			// missing. Each branch assigns only while CS.EPSG is 0, so a system set earlier is
			// never overwritten.
			switch (modeltype) {
				case 1:
					if (CS.EPSG == 0) {
					  if (pcs != null) CS = pcs;
					  else CS = __Global.CSUnknownCoordinateSystem();
					}
					break;
				case 2:
					if (CS.EPSG == 0) {
					  if (gcs != null) CS = gcs;
					  else CS = __Global.CSUnknownCoordinateSystem();
					}
					break;
				case 32767:
					if (CS.EPSG == 0) {
					  if (pcs != null) CS = pcs;
					  else if (gcs != null) CS = gcs;
					  else CS = __Global.CSUnknownCoordinateSystem();
					}
					break;
				default:
					if (CS.EPSG == 0) CS = __Global.CSUnknownCoordinateSystem();
					break;
			}
		}

		/// <summary>
		///   Number of items of a tag that can be read from the current
		///   stream position till the end of the file.
		/// </summary>
		private int boundedTagCount(
			int _tagidx ,
			int _itemSize
		)
		{
			// Clamps the tag count to the whole items left after the current position. For
			// example, a count of 10 with 50 bytes left and 8-byte items gives avail 6 and returns
			// 6; a negative count gives 0. The caller must set fileStream.Position before calling.
			long count = (long)tags[_tagidx].Count;
			long avail = Math.Max(0L, (fileStream.Length - fileStream.Position) / _itemSize);
			if (count < 0) count = 0;
			if (count > avail) count = avail;
			return (int)count;
		}

		/// <summary>
		///   Swap bytes in a _buffer that is little endian, making them big endian.
		/// </summary>
		/// <param name="_buffer">
		///   little endian _buffer
		/// </param>
		/// <param name="_varsize">
		///   number of words in a line
		/// </param>
		protected internal void convertLineToLE(
			byte[]  _buffer
			,
			ushort  _varsize
		)
		{
			// Reverses the byte order inside each word of _varsize bytes. For 4-byte words,
			// halfvarsize is 1, so bytes 0 and 3, then 1 and 2, are swapped. For 2-byte words only
			// 0 and 1 are swapped. Trailing bytes that do not fill a whole word are left
			// untouched.
			int numcells = (_buffer != null ? _buffer.Length: 0)/_varsize      ;
			byte val      ;
			int l        ,
			  loc1     ,
			  loc2     ;
			int halfvarsize = _varsize/2 - 1;
			int num = numcells - 1;
			for (l=0; l<=num; ++l) {
				int num2 = halfvarsize;
				for (int k=0; k<=num2; ++k) {
					loc1 = l*_varsize + k;
					loc2 = (l + 1)*_varsize - k - 1;
					val = _buffer[loc1];
					_buffer[loc1] = _buffer[loc2];
					_buffer[loc2] = val;
				}
			} /* for */
		}
		/// <summary>
		///   Retrieve one single row of pixel data.
		/// </summary>
		/// <param name="_buffer">
		///   buffer to hold row data
		/// </param>
		/// <param name="_offset">
		///   offset in buffer
		/// </param>
		/// <param name="_linenr">
		///   number of row to get
		/// </param>
		/// <param name="_start">
		///   pixel offset
		/// </param>
		/// <param name="_bytes">
		///   number of bytes to read
		/// </param>
		/// <returns>
		///   number of bytes read
		/// </returns>
		/// <remarks>
		///   Take the row in the active window at the specified offset and "bytes"
		///   number of bytes long, compress it and return it with the pixels
		///   aligned left in their respective bands
		/// </remarks>
		protected internal override int getLine(
			byte[] _buffer ,
			    int _offset ,
			    int _linenr ,
			    int _start  ,
			    int _bytes
		)
		{
			int  R__result ;
			var  colors = null  as int[];
			int bytesmod, cols, offs;
			bool alpha          ;
			// Files that are not planar configuration 1 are read by getLineBasic. Four bands of 16
			// bits first set is48BitsPerPixel, which getLineBits2 uses to read 2 bytes per sample.
			if(!isPlanar1) {
				if ((bandsNo == 4) && (bitsPerBand[0] == 16)) {
					is48BitsPerPixel = true;
				}
				R__result = getLineBasic(_buffer, _offset, _linenr, _start, _bytes);
				return R__result;
			}
			// The byte range is turned into pixels at 3 bytes each. For example, _start 9 and
			// _bytes 30 ask for 10 pixels from pixel 3, and the result is the pixel count returned
			// times 3.
			cols = _bytes / 3;
			bytesmod = _start / 3;
			Array.Resize(ref colors, cols);
			// The alpha buffer is sized to the layer width only on first use; its alpha values are
			// stored from index 0, not from _offset.
			if (lineAlphaBuffer == null) Array.Resize(ref lineAlphaBuffer, FBitWidth);
			alpha = isPartialTransparent;
			// Partial transparency is forced on for the getLinePixels call and restored
			// afterwards, so the flag is unchanged for other readers. An exception from
			// getLinePixels skips the restore.
			isPartialTransparent = true;
			R__result = getLinePixels(colors, 0, _linenr, bytesmod, cols) * 3;
			offs = _offset;
			int lines = 0;
			// Each ARGB value is split: the top byte goes to the alpha buffer, and red, green and
			// blue go to _buffer in that order.
			for(int i = 0; i <= cols - 1; ++i) {
				lineAlphaBuffer[lines] = (byte)((colors[i] & unchecked((int)0xFF000000)) >> 24);
				++lines;
				_buffer[offs] = (byte)((colors[i] & unchecked((int)0x00FF0000)) >> 16);
				++offs;
				_buffer[offs] = (byte)((colors[i] & unchecked((int)0x0000FF00)) >> 8);
				++offs;
				_buffer[offs] = (byte)(colors[i] & unchecked((int)0x000000FF));
				++offs;
			}
			isPartialTransparent = alpha;
			return R__result;
		}
		/// <summary>
		///   Extract specified number of bits from buffer for a line.
		/// </summary>
		/// <param name="_buffer">
		///   empty buffer for new data
		/// </param>
		/// <param name="_offset">
		///   offset for buffer
		/// </param>
		/// <param name="_linenr">
		///   line number
		/// </param>
		/// <param name="_pixStart">
		///   pixel offset
		/// </param>
		/// <param name="_pixCount">
		///   bytes required
		/// </param>
		/// <returns>
		///   number of bytes read
		/// </returns>
		protected internal override int getLineBits(
			byte[] _buffer,
			    int _offset, int _linenr,
			    int _pixStart, int _pixCount
		)
		{
			long fileoffset;
			int st, file_x1, l;
			DRAROVEL_FileTIFF_StripInfo64 strip;
			int i, offs;
			byte[] buffer ;
			// The requested line is scaled by AVvz and clamped to the last base cell row. Later it
			// is clamped again to the image length.
			int lineNnOfs = _linenr * AVvz; if (lineNnOfs >= baseCellHeight) lineNnOfs = baseCellHeight - 1;
			int dofs,rest,cntr,result;
			byte[] _buffer2;
			int _offset2,lbytes;
			// Byte span of the pixels from their bit positions. For example, 4 bits per pixel with
			// _pixStart 3 and _pixCount 4 give first byte 12/8=1, last byte 24/8=3, and span
			// 3-1+1=3.
			int _rest_bytes = _pixStart * bitsPerPixel / 8;
			int _last_bytes = (_pixStart + _pixCount - 1) * bitsPerPixel / 8;
			int _buffer_bytes = _last_bytes - _rest_bytes + (bitsPerPixel + 7) / 8;
			_buffer2 = _buffer;
			_offset2 = _offset;
			// Codec-decoded stripped files are read entirely through eVFa with -1 for the strip.
			// This path returns before the try, so its errors are not turned into EGIS_Exception.
			// For 12-bit bands the span is counted as 6 or 3 bytes per pixel, depending on
			// NativeRequired, while the request fits the layer width, and as raw units otherwise.
			if (useCodecData && !isTiled) {
				if (bitsPerBand[0] == 12) {
					if (_pixCount <= FBitWidth) {
						if (decoderStates[0].NativeRequired) {
							_rest_bytes = _pixStart * 6;
							_buffer_bytes = _pixCount * 6;
						}
						else {
							_rest_bytes = _pixStart * 3;
							_buffer_bytes = _pixCount * 3;
						}
					}
					else {
						_rest_bytes = _pixStart;
						_buffer_bytes = _pixCount;
					}
				}
				_buffer_bytes = eVFa(
					_buffer2, _offset2, lineNnOfs, _rest_bytes, _buffer_bytes, -1
				);
				result = _buffer_bytes;
				return result;
			}
			try {
				if (lineNnOfs >= imageLength) lineNnOfs = imageLength - 1;
				file_x1 = 0;
				l = 0;
				buffer = _buffer;
				dofs = _offset;
				int file_y = lineNnOfs;
				int fromStrip = lineNnOfs;
				// For tiled files, rest is the byte length of one tile row. file_x1 is the tile
				// column holding the first byte and lbytes the column holding the last one, so i
				// is the number of tiles crossed. file_y is the row inside the tile and cntr the
				// byte offset inside the first tile.
				if (isTiled) {
					int image_width_raw = tileWidth / AVvz;
					if (bitsPerBand[0] == 12) {
						if (_pixCount <= FBitWidth) {
							if (decoderStates[0].NativeRequired) {
								_rest_bytes = _pixStart * 6;
								_buffer_bytes = _pixCount * 6;
								rest = image_width_raw * 6;
							}
							else {
								_rest_bytes = _pixStart * 3;
								_buffer_bytes = _pixCount * 3;
								rest = image_width_raw * 3;
							}
						}
						else {
							_rest_bytes = _pixStart;
							_buffer_bytes = _pixCount;
							rest = image_width_raw;
						}
					}
					else rest = (image_width_raw * bitsPerPixel + 7) / 8;
					lbytes = (_rest_bytes + _buffer_bytes - 1) / rest;
					file_x1 = _rest_bytes / rest;
					i = lbytes - file_x1 + 1;
					file_y = lineNnOfs % tileHeight;
					cntr = _rest_bytes % rest;
					if (CVst == 4) {
						fromStrip = (FBitHeight + tileHeight - 1) / tileHeight - lineNnOfs / tileHeight - 1;
					} else {
						fromStrip = lineNnOfs / tileHeight;
					}
					fromStrip = fromStrip * SVvm;
				}
				else {
					// A stripped file needs a single read per line, and rest is the byte length of
					// one image row at the current bits per pixel.
					i = 1;
					int image_width_raw = imageWidth / AVvz;
					rest = (image_width_raw * bitsPerPixel + 7) / 8;
					cntr = _rest_bytes % rest;
				}
				offs = 0;
				// Each pass reads one tile, or the one strip, and appends it at dofs+offs. offs
				// sums the bytes actually returned and becomes the method's result.
				for(st = 0; st <= i - 1; ++st) {
					if (isTiled) {
						l = fromStrip + file_x1 + st;
						// The tile index is clamped to the last tile, so a request past the right
						// or bottom edge reads the last tile again rather than indexing outside
						// stripInfo.
						if (l >= numberOfStrips) l = numberOfStrips - 1;
						strip = stripInfo[l];
						fileoffset = strip.StripOffsets + (long)rest * file_y + cntr;
						_buffer2 = buffer;
						_offset2 = dofs + offs;
						// The last tile reads what is still missing of the full span. The first
						// tile reads from cntr to the end of its row, and middle tiles read whole
						// rows.
						if (st == (i - 1)) {
							_buffer_bytes = bitsPerPixel < 8 ? _last_bytes - _rest_bytes + 1 : _pixCount * ((bitsPerPixel + 7) / 8);
							lbytes = _buffer_bytes - offs;
						}
						else {
							if (st == 0) {
								lbytes = rest - cntr;
							} else {
								lbytes = rest;
							}
						}
					}
					else {
						// In a stripped file the strip comes from rowsPerStrip, and the row inside
						// it is further divided by AVvz. The read starts at the first requested
						// byte of that row.
						l = lineNnOfs / rowsPerStrip;
						file_y = lineNnOfs % rowsPerStrip / AVvz;
						_offset2 = dofs;
						strip = stripInfo[l];
						fileoffset = strip.StripOffsets + (long)rest * (long)file_y + _rest_bytes;
						lbytes = _buffer_bytes;
					}
					if (useCodecData) {
						result = eVFa(_buffer2,_offset2,file_y,cntr,lbytes,l);
					}
					else {
						fileStream.Position = fileoffset;
						// A strip with a byte count of 0 is not read; the requested bytes are
						// zero-filled and counted as read.
						if (strip.StripByteCounts != 0) {
							result = fileStream.Read(buffer, _offset2, lbytes);
						}
						else {
							for(int k = 0; k <= (lbytes - 1); ++k) {
								_buffer[_offset2 + k] = 0;
							}
							result = lbytes;
						}
					}
					// Only the first tile starts mid-row, so the offset is cleared after the first
					// pass.
					cntr = 0;
					offs += result;
				}
			}
			catch (System.Exception) {
				throw new LorlaRel.RENNORIX.EGIS_Exception(((string)__Global._rsrc(__Global.GIS_RS_ERR_FILEREAD)),
				  this.Path, 0);
			}
			return offs;
		}
		/// <summary>
		///   Extract specified number of bits from buffer for a line.
		/// </summary>
		/// <param name="_buffer">
		///   empty buffer for new data
		/// </param>
		/// <param name="_offset">
		///   offset for buffer
		/// </param>
		/// <param name="_linenr">
		///   line number
		/// </param>
		/// <param name="_pixStart">
		///   pixel offset
		/// </param>
		/// <param name="_pixCount">
		///   bytes required
		/// </param>
		/// <returns>
		///   number of bytes read
		/// </returns>
		protected internal int getLineBits2(byte[] _buffer,
			    int _offset, int _linenr,
			    int _pixStart, int _pixCount
		)
		{
			int  R__result ;
			byte[][] bits_buf = null;
			int  pos = _pixCount, lx0 = _pixStart;
			int i, j, jbuf, k, strip;
			DRAROVEL_FileTIFF_StripInfo64 striprec;
			long fileoffset;
			int file_x1, file_x2, file_nums, file_strip, file_x, file_y, image_width_raw, image_width_file;
			int ofs, strip_result, result;
			int buf, size, width_raw;
			int _rsize, _rest_bytes, _buffer_bytes;
			// With 48 bits per pixel each band sample is 2 bytes, so the start and length in bytes
			// double.
			if (is48BitsPerPixel) {
				_rsize = 2;
				_rest_bytes = 2 * lx0;
				_buffer_bytes = 2 * pos;
			}
			else {
				_rsize = 1;
				_rest_bytes = lx0;
				_buffer_bytes = pos;
			}
			i = 0;
			int Oldsize = 0;
			int R__size ;
				if (bits_buf != null) {
					Oldsize = bits_buf.Length;
				}
				if (Oldsize > 0) {
				  if (bits_buf[0].Length != _buffer_bytes) Oldsize = 0;
				}
				// One buffer per band, each holding this line's samples of that band.
				Array.Resize(ref bits_buf, bandsNo);
				for(i = Oldsize; i <= (bandsNo - 1); ++i) {
					Array.Resize(ref bits_buf[i], _buffer_bytes);
				}
			// Codec-decoded stripped files store the bands one after another. Each band is read at
			// the same row shifted by the strip-rounded image length: 100 rows in strips of 16
			// give 7 strips, so 112 rows per band.
			if (useCodecData && !isTiled) {
				file_strip = _linenr * AVvz;
				width_raw = (imageLength + rowsPerStrip - 1) / rowsPerStrip * rowsPerStrip;
				for(j = 0; j <= (bandsNo - 1); ++j) {
					eVFa(bits_buf[j],0,file_strip,_pixStart,_pixCount,-1);
					file_strip += width_raw;
				}
			}
			else {
				file_strip = _linenr * AVvz;
				image_width_raw = imageWidth;
				if (is48BitsPerPixel) {
					width_raw = 2 * image_width_raw;
				}
				else width_raw = image_width_raw;
				image_width_file = SVvm * nVv8;
				// For tiles, file_x1 to file_x2 are the tile columns the pixels cross, file_y the
				// row inside the tile, and ofs the first pixel's column inside the first tile. A
				// stripped file is read with one read per band.
				if (isTiled) {
					file_x1 = _pixStart / tileWidth;
					file_x2 = (_pixStart + _pixCount - 1) / tileWidth;
					file_nums = file_x2 - file_x1 + 1;
					file_y = file_strip % tileHeight;
					ofs = _pixStart % tileWidth;
					strip = file_strip / tileHeight;
					strip = strip * SVvm;
				}
				else {
					strip = 0;
					file_y = 0;
					ofs = 0;
					file_x1 = 0;
					file_nums = 1;
				}
				for(j = 0; j <= (bandsNo - 1); ++j) {
					buf = ofs * _rsize;
					strip_result = 0;
					size = file_nums;
					for(k = 0; k <= (size - (1)); ++k) {
						if (isTiled) {
							// Tiles of band j follow those of earlier bands, with SVvm times nVv8
							// tiles per band. The read starts at row file_y of the tile plus buf,
							// which is nonzero only for the first tile.
							result = strip + file_x1 + k + j * image_width_file;
							striprec = stripInfo[result];
							file_x = file_y;
							fileoffset = striprec.StripOffsets + (long)(tileWidth * file_x) * (long)_rsize + buf;
							// The last tile reads the bytes still missing for _pixCount pixels.
							// The first reads from buf to the tile's end, and middle tiles read a
							// whole tile row.
							if (k == file_nums - 1) {
								R__size = _pixCount * _rsize;
								R__size -= strip_result;
							}
							else {
								if (k == 0) {
									R__size = tileWidth * _rsize;
									R__size -= buf;
								} else
									R__size = tileWidth * _rsize;
							}
						}
						else {
							// In a stripped file band j starts after j times the strips per band,
							// and the strip and row come from the line's position within
							// rowsPerStrip.
							result = j * ((imageLength + rowsPerStrip - 1) / rowsPerStrip) + file_strip / rowsPerStrip;
							file_x = file_strip % rowsPerStrip;
							striprec = stripInfo[result];
							fileoffset = striprec.StripOffsets + (long)width_raw * file_x + _rest_bytes;
							R__size = _buffer_bytes;
						}
						if (useCodecData) {
							strip_result += eVFa(
							bits_buf[j], strip_result, file_x, buf, R__size, result);
						}
						else {
							fileStream.Position = fileoffset;
							strip_result += fileStream.Read(bits_buf[j],strip_result,R__size);
						}
						buf = 0;
					} /* for */
				} /* for */
			}
			// Interleaves the band buffers pixel by pixel. With 3 bands of 8 bits and 2 pixels the
			// output is R0 G0 B0 R1 G1 B1 and the result is 6. The result counts the requested
			// bytes, not the bytes actually read.
			i = _offset;
			jbuf = 0;
			for(j = 0; j <= (_pixCount - 1); ++j) {
				for(k = 0; k <= (bandsNo - 1); ++k) {
					_buffer[i] = bits_buf[k][jbuf];
					i = i + 1;
					if (is48BitsPerPixel) {
						_buffer[i] = bits_buf[k][jbuf + 1];
						i = i + 1;
					}
				} /* for */
				jbuf += _rsize;
			} /* for */
			R__result = bandsNo * _buffer_bytes;
			return R__result;
		}
		/// <summary>
		///   Actually read part of one line.
		/// </summary>
		/// <param name="_buffSrc">
		///   source buffer
		/// </param>
		/// <param name="_srcOffset">
		///   source offset
		/// </param>
		/// <param name="_buffDst">
		///   destination buffer
		/// </param>
		/// <param name="_dstOffset">
		///   destination offset
		/// </param>
		/// <param name="_pixStart">
		///   pixel offset
		/// </param>
		/// <param name="_pixCount">
		///   number of bytes to read
		/// </param>
		/// <returns>
		///   number of bytes read
		/// </returns>
		protected internal int convertBitsStringToBytes(
			byte[] _buffSrc ,
			    int _srcOffset ,
			byte[] _buffDst ,
			    int _dstOffset ,
			    int _pixStart  ,
			    int _pixCount
		)
		{
			int  R__result ;
			int[] offset_table  = new int[20];
			byte[] mask_table    = new byte[20];
			int  i, k,m         ,
			  srcOffset, dstOffset;
			int offset;
			int t,count,pos,bits_rest,cur_pos;
			byte b,byte_r,mask;
			// With fewer than three bands, entries 1 and 2 of the shared bandsMap are pointed at
			// band 0; this change stays after the call.
			if (bandsNo < 3) {
				bandsMap[1] = bandsMap[0];
				bandsMap[2] = bandsMap[0];
			}
			// offset_table holds the position in mask_table where each band's bytes begin, summing
			// bytesPerBand.
			int sum = 0;
			int num = bandsNo - 1;
			for (i=0; i<=num; ++i) {
				offset_table[i] = sum;
				sum = sum + (int)bytesPerBand[i];
			} /* for */
			srcOffset = _srcOffset;
			dstOffset = _dstOffset;
			// pos is the bit offset of the first pixel inside its first source byte, and bits_rest
			// is how many leading bits of the current byte are already used.
			pos = _pixStart * bitsPerPixel % 8;
			bits_rest = pos;
			cur_pos = 0;
			b = (byte)0;
			num = _pixCount - 1;
			// mask_table is refilled for each pixel from index 0, with one byte per 8 bits of each
			// band in band order.
			for (k=0; k<=num; ++k) {
				sum = 0;
				int num2 = bandsNo - 1;
				for (i=0; i<=num2; ++i) {
					count = (int)bitsPerBand[i];
					offset = count % 8;
					if (offset == 0) offset = 8;
					// mask keeps only the unused low bits of the current byte. cur_pos counts the
					// unread bits left in it, and 0 means the next source byte must be loaded.
					if (bits_rest == 0)
						mask = (byte)0xFF;
					else
						mask = (byte)(0xFF >> bits_rest);
					byte_r = (byte)0;
					// For one band of 4 bits starting at pixel 1, pos is 4 and mask is 0x0F. The
					// first byte is loaded with cur_pos 4, and since offset equals cur_pos the low
					// nibble is taken. The next pixel loads a new byte, shifts the high nibble
					// down by 4 and sets mask 0x0F for the pixel after it.
					do {
						if (cur_pos == 0) {
							cur_pos = 8 - pos;
							b = _buffSrc[srcOffset];
							++srcOffset;
							pos = 0;
							if (offset == 8) mask = (byte)0xFF;
						}
						t = (int)b & mask;
						// The chunk fits in the bits left, so it is shifted down to the low bits
						// and combined with any high part carried in byte_r.
						if (offset <= cur_pos) {
							if (offset < cur_pos) {
								cur_pos = cur_pos - offset;
								t = t >> cur_pos;
								mask = (byte)(mask >> offset);
								bits_rest = bits_rest + offset;
								count = count - offset;
							}
							else {
								count = count - cur_pos;
								cur_pos = 0;
								bits_rest = 0;
							}
							mask_table[sum] = (byte)(t | byte_r);
							++sum;
							offset = 8;
						}
						else {
							byte_r = (byte)(t << 8 - cur_pos);
							count = count - cur_pos;
							offset = count % 8;
							mask = (byte)0xFF;
							cur_pos = 0;
							bits_rest = 0;
						}
					} while (count > 0);
				} /* for */
				// Bytes are written in bandsMap order. Bands wider than 8 bits give two bytes,
				// swapped when isBitsString is set.
				num2 = bandsNo - 1;
				for (i=0; i<=num2; ++i) {
					m = offset_table[bandsMap[i]];
					if ((int)bitsPerBand[bandsMap[i]] > 8) {
						if (isBitsString) {
							_buffDst[dstOffset] = mask_table[m+1];
							++dstOffset;
							_buffDst[dstOffset] = mask_table[m];
							++dstOffset;
						}
						else {
							_buffDst[dstOffset] = mask_table[m];
							++dstOffset;
							_buffDst[dstOffset] = mask_table[m+1];
							++dstOffset;
						}
					}
					else {
						_buffDst[dstOffset] = mask_table[m];
						++dstOffset;
					}
				} /* for */
			} /* for */
			// The result is the pixel count, not the number of bytes written.
			R__result = _pixCount;
			return R__result;
		}
#endregion
	}
} // LorlaRel.RENNORIX{}
