/*
 * Fills an area list with numbered geographic regions, each given as an integer code, a
 * descriptive name and a rectangular bounding box in decimal degrees. The work is split over two
 * internal static methods, u51E and P51Y, which keep no state of their own. Both only call Add on
 * the _cs member of the AreaListTarget passed to them, once per region. Some calls chain
 * MarkDeprecated(true) onto the value Add returns, which flags that region while still adding it.
 * Codes are not in numeric order, and whole-country boxes sit beside smaller boxes inside them, so
 * one point can lie in several entries.
 */
using LorlaRel.RENNORIX ;

namespace LorlaRel.RENNORIX
{
	public partial class DRAROVEL_CSAreaList : DRAROVEL_CSAbstractList
	{
	   /// <summary>
	   /// Adds the first batch of regions, named from Australia through Canada, plus Brazil. The
	   /// ref parameter is never reassigned here; every change goes through o_obj._cs.
	   /// </summary>
	   internal static void u51E( ref DRAROVEL_CSAreaList.AreaListTarget o_obj )
	   {
			// After the name come the western longitude, southern latitude, eastern longitude and
			// northern latitude, as the named degree ranges confirm; west and south are negative.
			// Port Hedland spans 118.25 to 118.97 east and 20.79 to 20.1 south, so the second
			// value is the smaller latitude.
			o_obj._cs.Add( 4466, "Australia - Western Australia - Port Hedland", 118.25, -20.79, 118.97, -20.1 );
			// This box runs from 96.76°E to 153.69°E, about 57 degrees of longitude. A single
			// rectangle has to enclose every part of the named area, even parts that lie far
			// apart.
			o_obj._cs.Add( 4493, "Australia Christmas and Cocos - onshore", 96.76, -43.7, 153.69, -9.86 );
			// Minutes in a name become decimal degrees: 27°30'S is -27.5, and 15°S appears as
			// -14.99. The eastern bound -47.99 sits 0.01 past the named 48°W, so the box is 6.01
			// degrees wide.
			o_obj._cs.Add( 4576, "Brazil - 54°W to 48°W and 15°S to 27°30'S", -54.0, -27.5, -47.99, -14.99 );
			o_obj._cs.Add( 4585, "Austria - Vienna", 16.18, 48.12, 16.59, 48.34 );
			o_obj._cs.Add( 1054, "British Indian Ocean Territory", 67.88, -10.8, 75.86, -2.28 );
			o_obj._cs.Add( 1055, "Brunei", 112.37, 4.01, 115.37, 6.31 );
			o_obj._cs.Add( 1056, "Bulgaria", 22.36, 41.24, 31.35, 44.23 );
			o_obj._cs.Add( 1057, "Burkina Faso", -5.53, 9.39, 2.4, 15.09 );
			o_obj._cs.Add( 1058, "Burundi", 28.98, -4.45, 30.86, -2.3 );
			o_obj._cs.Add( 1059, "Cambodia", 101.33, 8.78, 107.64, 14.73 );
			o_obj._cs.Add( 1060, "Cameroon", 8.32, 1.65, 16.21, 13.09 );
			// Whole-country boxes like this one enclose many later Canada entries, so the list
			// holds overlapping regions at several levels of detail.
			o_obj._cs.Add( 1061, "Canada", -141.01, 38.21, -40.73, 86.46 );
			o_obj._cs.Add( 1274, "Brazil - Aratu", -53.38, -35.71, -26.0, 4.26 );
			o_obj._cs.Add( 1283, "Canada - Maritime Provinces", -69.05, 43.41, -59.73, 48.07 );
			o_obj._cs.Add( 1289, "Canada - CGVD28", -141.01, 41.67, -59.73, 69.8 );
			o_obj._cs.Add( 1293, "Brazil - Corrego Alegre 1970-1972", -58.16, -33.78, -34.74, -2.68 );
			// MarkDeprecated(true) acts on the value Add returns, so a deprecated region is still
			// added with its code and box and is only flagged. Each such call is followed by a
			// blank line.
			o_obj._cs.Add( 1336, "Canada - CSRS98", -120.0, 44.61, -57.1, 62.56 ).MarkDeprecated(true) ;

			o_obj._cs.Add( 1447, "Canada - New Brunswick", -69.05, 44.56, -63.7, 48.07 );
			// This deprecated strip overlaps the active entry 3524 further down. That entry has
			// the same 72°W to 66°W longitudes but reaches north to 84.0 instead of 61.5.
			o_obj._cs.Add( 1448, "Canada - 72°W to 66°W, south of 62°N", -72.0, 44.6, -66.0, 61.5 ).MarkDeprecated(true) ;

			o_obj._cs.Add( 1449, "Canada - 66°W to 60°W, south of 60°N", -66.0, 43.2, -60.0, 60.0 ).MarkDeprecated(true) ;

			o_obj._cs.Add( 1506, "Canada - 108°W to 102°W, south of 60°N", -108.0, 49.0, -102.0, 60.0 ).MarkDeprecated(true) ;

			o_obj._cs.Add( 1507, "Canada - 114°W to 108°W, south of 60°N", -114.0, 49.0, -108.0, 60.0 ).MarkDeprecated(true) ;

			o_obj._cs.Add( 1508, "Canada - 120°W to 114°W, south of 60°N", -120.0, 49.0, -114.0, 60.0 ).MarkDeprecated(true) ;

			o_obj._cs.Add( 1531, "Canada - Maritime Provinces - west of 66°W", -69.0, 43.64, -66.0, 48.07 );
			o_obj._cs.Add( 1532, "Canada - Maritime Provinces - east of 66°W", -66.0, 43.41, -59.73, 47.98 );
			o_obj._cs.Add( 1621, "Brazil - Corrego Alegre - west of 42°W", -45.0, -3.9, -42.0, -1.5 ).MarkDeprecated(true) ;

			o_obj._cs.Add( 1622, "Brazil - Corrego Alegre - east of 42°W", -42.0, -4.0, -40.0, -2.7 ).MarkDeprecated(true) ;

			// Adjacent six-degree strips share edges: this one ends at -54.0 where entry 2152
			// begins, so a point exactly on -54.0 lies in both boxes.
			o_obj._cs.Add( 2151, "Canada - 60°W to 54°W", -60.0, 38.56, -54.0, 84.0 );
			o_obj._cs.Add( 2152, "Canada - 54°W to 48°W", -54.0, 39.5, -48.0, 57.65 );
			o_obj._cs.Add( 2153, "Canada - 48°W to 42°W", -48.0, 39.85, -42.0, 54.47 );
			o_obj._cs.Add( 2307, "Brazil - Campos; Espirito Santo and Santos basins", -48.8, -28.41, -35.18, -17.59 );
			o_obj._cs.Add( 2308, "Brazil - Tucano basin north", -39.04, -9.8, -37.09, -8.39 );
			o_obj._cs.Add( 2309, "Brazil - Tucano basin central", -39.14, -10.61, -37.99, -9.79 );
			o_obj._cs.Add( 2310, "Brazil - Tucano basin south", -39.07, -12.27, -37.98, -10.6 );
			// Offshore and onshore parts of one country appear under separate codes. The
			// deprecated offshore box and the active onshore box below overlap between 114.09°E
			// and 115.24°E, and between 4.58°N and 5.11°N.
			o_obj._cs.Add( 2348, "Brunei - offshore", 112.5, 4.58, 115.24, 6.37 ).MarkDeprecated(true) ;

			o_obj._cs.Add( 2349, "Brunei - onshore", 114.09, 4.01, 115.37, 5.11 );
			o_obj._cs.Add( 2376, "Canada - Alberta", -120.0, 48.99, -109.98, 60.0 );
			o_obj._cs.Add( 2384, "Canada - Alberta and British Columbia", -139.04, 48.25, -109.98, 60.01 );
			o_obj._cs.Add( 2415, "Canada - Manitoba and Ontario", -102.0, 41.67, -74.35, 60.01 );
			o_obj._cs.Add( 2416, "Canada - eastern provinces", -79.85, 43.41, -52.54, 62.62 );
			o_obj._cs.Add( 2555, "Cameroon - coastal area", 8.45, 2.16, 10.4, 4.99 );
			o_obj._cs.Add( 2590, "Cameroon - Garoua area", 12.9, 8.92, 14.19, 9.87 );
			o_obj._cs.Add( 2591, "Cameroon - N'Djamena area", 14.17, 11.7, 15.09, 12.77 );
			o_obj._cs.Add( 2831, "Canada - Atlantic offshore", -67.75, 40.0, -44.0, 64.21 );
			o_obj._cs.Add( 2832, "Canada - British Columbia", -139.04, 48.25, -114.08, 60.01 );
			o_obj._cs.Add( 2962, "Brazil - Santos", -48.8, -28.41, -40.2, -22.66 );
			o_obj._cs.Add( 2963, "Brazil - Campos", -42.04, -25.91, -37.11, -20.45 );
			o_obj._cs.Add( 2964, "Brazil - Espirito Santo and Mucuri", -40.37, -22.04, -35.18, -17.59 );
			o_obj._cs.Add( 2965, "Brazil - Pelotas", -53.38, -35.71, -44.71, -28.11 );
			o_obj._cs.Add( 2966, "Brazil - offshore 18°S to 34°S", -53.38, -34.0, -35.19, -18.0 );
			o_obj._cs.Add( 3178, "Brazil - east of 36°W onshore", -36.0, -10.1, -34.74, -4.99 );
			o_obj._cs.Add( 3189, "British Indian Ocean Territory - Diego Garcia", 72.3, -7.49, 72.55, -7.18 );
			o_obj._cs.Add( 3223, "Brazil - onshore", -74.01, -33.78, -34.74, 5.28 );
			o_obj._cs.Add( 3224, "Bulgaria - onshore", 22.36, 41.24, 28.68, 44.23 );
			o_obj._cs.Add( 3225, "Cambodia - onshore", 102.34, 10.39, 107.64, 14.73 );
			o_obj._cs.Add( 3226, "Cameroon - onshore", 8.45, 1.65, 16.21, 13.09 );
			o_obj._cs.Add( 3355, "Brazil - west of 54°W and south of 18°S", -58.16, -31.91, -54.0, -17.99 );
			// The named strip starts at 144°W, but the western bound is -141.01, the same as in
			// the whole-country entry 1061. A box can therefore be narrower than the range in its
			// name.
			o_obj._cs.Add( 3409, "Canada - 144°W to 138°W", -141.01, 52.05, -138.0, 72.53 );
			o_obj._cs.Add( 3410, "Canada - 138°W to 132°W", -138.0, 48.06, -132.0, 79.42 );
			o_obj._cs.Add( 3411, "Canada - 132°W to 126°W", -132.0, 46.52, -126.0, 80.93 );
			o_obj._cs.Add( 3412, "Canada - 126°W to 120°W", -126.0, 48.13, -120.0, 81.8 );
			// Most strips in this run have 84.0 as their northern bound, but their southern bounds
			// differ per strip: 48.99 here and 41.67 for 84°W to 78°W.
			o_obj._cs.Add( 3413, "Canada - 102°W to 96°W", -102.0, 48.99, -96.0, 84.0 );
			o_obj._cs.Add( 3414, "Canada - 96°W to 90°W", -96.0, 48.03, -90.0, 84.0 );
			o_obj._cs.Add( 3415, "Canada - 90°W to 84°W", -90.0, 46.11, -84.0, 84.0 );
			o_obj._cs.Add( 3416, "Canada - 84°W to 78°W", -84.0, 41.67, -78.0, 84.0 );
			o_obj._cs.Add( 3417, "Canada - 78°W to 72°W", -78.0, 43.63, -72.0, 84.0 );
			o_obj._cs.Add( 3524, "Canada - 72°W to 66°W", -72.0, 40.8, -66.0, 84.0 );
			o_obj._cs.Add( 3525, "Canada - 66°W to 60°W", -66.0, 40.04, -60.0, 84.0 );
			o_obj._cs.Add( 3526, "Canada - 108°W to 102°W", -108.0, 48.99, -102.0, 84.0 );
			o_obj._cs.Add( 3527, "Canada - 114°W to 108°W", -114.0, 48.99, -108.0, 84.0 );
			o_obj._cs.Add( 3528, "Canada - 120°W to 114°W", -120.0, 48.99, -114.0, 83.5 );
			// The Alberta entries 3540 to 3543 split the longitudes between -120.0 and -109.98 at
			// -118.5, -115.5 and -112.5. Their widths are therefore 1.5, 3, 3 and 2.52 degrees.
			o_obj._cs.Add( 3540, "Canada - Alberta - west of 118.5°W", -120.0, 52.88, -118.5, 60.0 );
			o_obj._cs.Add( 3541, "Canada - Alberta - 118.5°W to 115.5°W", -118.5, 50.77, -115.5, 60.0 );
			o_obj._cs.Add( 3542, "Canada - Alberta - 115.5°W to 112.5°W", -115.5, 48.99, -112.5, 60.0 );
			o_obj._cs.Add( 3543, "Canada - Alberta - east of 112.5°W", -112.5, 48.99, -109.98, 60.0 );
			o_obj._cs.Add( 3619, "Brazil - Distrito Federal", -48.1, -15.94, -47.1, -15.37 );
			o_obj._cs.Add( 3692, "Brazil - Reconcavo and Jacuipe", -39.09, -13.57, -35.31, -11.18 );
			o_obj._cs.Add( 3693, "Brazil - Tucano and Jatoba", -39.14, -12.27, -37.09, -8.39 );
			o_obj._cs.Add( 3696, "Brazil - Sergipe and Alagoas", -37.34, -13.58, -32.01, -8.73 );
			o_obj._cs.Add( 3697, "Brazil - Paraiba-Pernambuco", -35.1, -10.17, -29.13, -4.6 );
			o_obj._cs.Add( 3698, "Brazil - Potiguar, Ceara and Barreirinhas", -44.79, -6.5, -26.0, 4.26 );
			o_obj._cs.Add( 3699, "Brazil - Cumuruxatiba, Jequitinhonha and Camamu-Almada", -39.22, -17.7, -34.6, -13.01 );
			o_obj._cs.Add( 3700, "Brazil - Santos and Pelotas", -53.38, -35.71, -40.2, -22.66 );
			// For "east of 30°W" the western bound is exactly -30.0, and the eastern bound -25.28
			// is the only longitude the name leaves open.
			o_obj._cs.Add( 3842, "Brazil - east of 30°W", -30.0, -23.86, -25.28, 4.26 );
			o_obj._cs.Add( 3845, "Brazil - SAD69", -60.57, -35.71, -29.03, 7.04 ).MarkDeprecated(true) ;

			o_obj._cs.Add( 3865, "Canada - Labrador - 66°W to 63°W", -66.0, 51.58, -63.0, 60.52 );
			o_obj._cs.Add( 3874, "Brazil - Corrego Alegre 1961", -58.16, -27.5, -38.82, -14.99 );
			o_obj._cs.Add( 3875, "Canada - Labrador - 63°W to 60°W", -63.0, 52.0, -60.0, 58.92 );
			o_obj._cs.Add( 3880, "Canada - Labrador - west of 66°W", -67.81, 52.05, -66.0, 55.34 );
			o_obj._cs.Add( 3884, "Brazil - SAD69 onshore south of 4°30'S", -60.57, -33.78, -34.74, -4.5 ).MarkDeprecated(true) ;

			o_obj._cs.Add( 3887, "Brazil - onshore south of 14°S and east of 53°W", -60.58, -33.78, -34.74, 4.43 );
			o_obj._cs.Add( 3891, "Canada - 60°W to 54°W and NAD27", -60.0, 40.57, -54.0, 68.93 );
			o_obj._cs.Add( 3896, "Brazil - equatorial margin", -51.64, -5.74, -32.43, 7.04 );
			o_obj._cs.Add( 4023, "Brazil - west of 72°W", -74.01, -10.01, -71.99, -4.59 );
			// The three Bulgaria entries 4426 to 4428 meet at 24.0 and 30.0. Entry 4427 ends at
			// 30.01, so it overlaps 4426 by 0.01 degrees of longitude.
			o_obj._cs.Add( 4426, "Bulgaria - east of 30°E", 30.0, 42.56, 31.35, 43.67 );
			o_obj._cs.Add( 4427, "Bulgaria - 24°E to 30°E", 24.0, 41.24, 30.01, 44.15 );
			o_obj._cs.Add( 4428, "Bulgaria - west of 24°E", 22.36, 41.32, 24.0, 44.23 );
			o_obj._cs.Add( 4517, "Canada - NAD27", -141.01, 40.0, -44.0, 83.17 );
			o_obj._cs.Add( 4533, "Canada - British Columbia - CRD", -124.52, 48.25, -123.0, 49.06 );
			o_obj._cs.Add( 4534, "Canada - British Columbia - north Vancouver Is", -128.5, 48.48, -123.49, 50.93 );
	   }
	   /// <summary>
	   /// Adds the second batch, starting with British Columbia and going on to regions named from
	   /// Cape Verde through Congo. Like u51E, it only calls Add on o_obj._cs.
	   /// </summary>
	   internal static void P51Y( ref DRAROVEL_CSAreaList.AreaListTarget o_obj )
	   {
			o_obj._cs.Add( 4535, "Canada - British Columbia - mainland", -139.04, 48.99, -114.08, 60.01 );
			o_obj._cs.Add( 4574, "Brazil - west of 54°W and between 18°S and 27°30'S", -58.16, -27.5, -54.0, -17.99 );
			o_obj._cs.Add( 4617, "Canada - east of 42°W", -42.0, 45.53, -40.73, 49.53 );
			// Here the name gives the latitudes outright, so the box runs from 41.0 to 85.0 north.
			// Its eastern bound of -50.0 matches "west of 50°W" exactly.
			o_obj._cs.Add( 4618, "Canada - 41°N to 85°N, west of 50°W", -141.01, 41.0, -50.0, 85.0 );
			o_obj._cs.Add( 1062, "Cape Verde", -28.85, 11.47, -19.53, 20.54 );
			o_obj._cs.Add( 1063, "Cayman Islands", -83.6, 17.58, -78.72, 20.68 );
			o_obj._cs.Add( 1064, "Central African Republic", 14.41, 2.22, 27.46, 11.01 );
			o_obj._cs.Add( 1065, "Chad", 13.46, 7.45, 24.01, 23.46 );
			o_obj._cs.Add( 1066, "Chile", -113.21, -59.87, -65.72, -17.5 );
			// The whole-country China box spans 73.62 to 134.77. These are the outer limits of the
			// west-of-78°E strip 1587 and the east-of-132°E strip 1597 further down.
			o_obj._cs.Add( 1067, "China", 73.62, 16.7, 134.77, 53.56 );
			o_obj._cs.Add( 1335, "Caribbean - Puerto Rico and Virgin Islands - onshore", -67.97, 17.62, -64.25, 18.78 );
			o_obj._cs.Add( 1367, "Canada - Ontario", -95.16, 41.67, -74.35, 56.9 );
			o_obj._cs.Add( 1368, "Canada - Quebec", -79.85, 44.99, -57.1, 62.62 );
			// Two deprecated Quebec entries, 1420 and 1421, sit beside the active three-degree
			// strips 1422 to 1428. Those strips step west in 3-degree steps from -60.0 to -78.0,
			// and the last one ends at -79.85.
			o_obj._cs.Add( 1420, "Canada - Quebec - east of 57°W", -57.0, 46.6, -54.0, 53.76 ).MarkDeprecated(true) ;

			o_obj._cs.Add( 1421, "Canada - Quebec - 60°W to 57°W", -60.0, 50.1, -57.1, 52.0 ).MarkDeprecated(true) ;

			o_obj._cs.Add( 1422, "Canada - Quebec - 63°W to 60°W", -63.0, 47.16, -60.0, 52.01 );
			o_obj._cs.Add( 1423, "Canada - Quebec - 66°W to 63°W", -66.0, 47.95, -63.0, 60.42 );
			o_obj._cs.Add( 1424, "Canada - Quebec - 69°W to 66°W", -69.0, 47.31, -66.0, 59.0 );
			o_obj._cs.Add( 1425, "Canada - Quebec - 72°W to 69°W", -72.0, 45.01, -69.0, 61.8 );
			o_obj._cs.Add( 1426, "Canada - Quebec - 75°W to 72°W", -75.0, 44.99, -72.0, 62.53 );
			o_obj._cs.Add( 1427, "Canada - Quebec - 78°W to 75°W", -78.0, 45.37, -75.0, 62.62 );
			o_obj._cs.Add( 1428, "Canada - Quebec - west of 78°W", -79.85, 46.23, -78.0, 62.45 );
			o_obj._cs.Add( 1429, "Canada - Ontario - east of 75°W", -75.0, 44.98, -74.35, 45.65 );
			o_obj._cs.Add( 1430, "Canada - Ontario - 78°W to 75°W", -78.0, 43.63, -75.0, 46.25 );
			// Zone 10 runs from -81.0 to -77.99, and zone 11 ends at -81.0. Zone 11 stops at 46.0
			// north, where zones 12 and 13 begin, so those boxes are separated by latitude rather
			// than by longitude.
			o_obj._cs.Add( 1431, "Canada - Ontario - MTM zone 10", -81.0, 42.26, -77.99, 47.33 );
			o_obj._cs.Add( 1432, "Canada - Ontario - MTM zone 11", -83.6, 41.67, -81.0, 46.0 );
			o_obj._cs.Add( 1433, "Canada - Ontario - MTM zone 12", -82.5, 46.0, -79.5, 55.21 );
			o_obj._cs.Add( 1434, "Canada - Ontario - MTM zone 13", -85.5, 46.0, -82.5, 55.59 );
			o_obj._cs.Add( 1435, "Canada - Ontario - 88.5°W to 85.5°W", -88.5, 47.17, -85.5, 56.7 );
			o_obj._cs.Add( 1436, "Canada - Ontario - 91.5°W to 88.5°W", -91.5, 47.97, -88.5, 56.9 );
			o_obj._cs.Add( 1437, "Canada - Ontario - 94.5°W to 91.5°W", -94.5, 48.06, -91.5, 55.2 );
			o_obj._cs.Add( 1438, "Canada - Ontario - west of 94.5°W", -95.16, 48.69, -94.5, 53.24 );
			o_obj._cs.Add( 1439, "Canada - Ontario - west of 90°W", -95.16, 48.03, -90.0, 56.2 );
			o_obj._cs.Add( 1440, "Canada - Ontario - 90°W to 84°W", -90.0, 46.11, -84.0, 56.9 );
			o_obj._cs.Add( 1441, "Canada - Ontario - 84°W to 78°W", -84.0, 41.67, -78.0, 55.37 );
			o_obj._cs.Add( 1442, "Canada - Ontario - east of 78°W", -78.0, 43.63, -74.35, 46.25 );
			o_obj._cs.Add( 1443, "Canada - Quebec - 78°W to 72°W", -78.0, 44.99, -72.0, 62.62 );
			o_obj._cs.Add( 1444, "Canada - Quebec - 72°W to 66°W", -72.0, 45.01, -66.0, 61.8 );
			o_obj._cs.Add( 1445, "Canada - Quebec - 66°W to 60°W", -66.0, 47.16, -60.0, 60.42 );
			o_obj._cs.Add( 1446, "Canada - Quebec - east of 60°W", -60.0, 50.2, -57.1, 52.01 );
			o_obj._cs.Add( 1533, "Canada - Prince Edward Island", -64.49, 45.9, -61.9, 47.09 );
			o_obj._cs.Add( 1534, "Canada - Nova Scotia - east of 63°W", -63.0, 44.64, -59.73, 47.08 );
			o_obj._cs.Add( 1535, "Canada - Nova Scotia - west of 63°W", -66.28, 43.41, -63.0, 46.02 );
			// China strips 1592 to 1594 are six degrees wide. The three-degree strips 2720 to 2726
			// further down cover the same range in finer steps, so a point there can fall in one
			// box from each set.
			o_obj._cs.Add( 1592, "China - 102°E to 108°E onshore", 102.0, 21.53, 108.0, 42.47 );
			o_obj._cs.Add( 1593, "China - 108°E to 114°E onshore", 108.0, 18.11, 114.0, 45.11 );
			o_obj._cs.Add( 1594, "China - 114°E to 120°E onshore", 114.0, 22.14, 120.0, 51.52 );
			o_obj._cs.Add( 2226, "Canada - Newfoundland - east of 54.5°W", -54.5, 46.56, -52.54, 49.89 );
			o_obj._cs.Add( 2227, "Canada - Newfoundland and Labrador - 57.5°W to 54.5°W", -57.5, 46.81, -54.5, 54.71 );
			o_obj._cs.Add( 2251, "Caribbean - Puerto Rico and US Virgin Islands", -68.49, 14.92, -63.88, 21.86 );
			o_obj._cs.Add( 2275, "Canada - Newfoundland and Labrador - 60°W to 57.5°W", -59.48, 47.5, -57.5, 50.54 );
			o_obj._cs.Add( 2276, "Canada - Quebec and Labrador - 63°W to 60°W", -63.0, 47.16, -60.0, 58.92 );
			o_obj._cs.Add( 2277, "Canada - Quebec and Labrador - 66°W to 63°W", -66.0, 47.95, -63.0, 60.52 );
			o_obj._cs.Add( 2278, "Canada - Quebec and Labrador - 69°W to 66°W", -69.0, 47.31, -66.0, 59.0 );
			o_obj._cs.Add( 2279, "Canada - Quebec and Ontario - 75°W to 72°W", -75.0, 44.98, -72.0, 62.53 );
			o_obj._cs.Add( 2280, "Canada - Quebec and Ontario - 78°W to 75°W", -78.0, 43.63, -75.0, 62.65 );
			o_obj._cs.Add( 2281, "Canada - Quebec and Ontario - MTM zone 10", -81.0, 42.26, -78.0, 62.45 );
			o_obj._cs.Add( 2290, "Canada - Quebec, Newfoundland and Labrador - MTM zone 3", -60.0, 47.5, -57.1, 55.38 );
			o_obj._cs.Add( 2295, "Caribbean - Windward and Leeward Islands", -63.22, 11.94, -59.37, 18.33 );
			o_obj._cs.Add( 2313, "Canada - Nova Scotia", -66.28, 43.41, -59.73, 47.08 );
			o_obj._cs.Add( 2375, "Canada - Saskatchewan", -110.0, 49.0, -101.34, 60.01 );
			o_obj._cs.Add( 2402, "Chile - onshore north of 21°30'S", -70.49, -21.51, -68.18, -17.5 );
			o_obj._cs.Add( 2403, "Chile - onshore 39°S to 43°30'S", -74.48, -43.5, -71.38, -38.99 );
			// Several territories share this one code, so a single box from -136.46 to -60.72 and
			// 49.0 to 83.17 encloses them all.
			o_obj._cs.Add( 2410, "Canada - NWT; Nunavut; Saskatchewan", -136.46, 49.0, -60.72, 83.17 );
			o_obj._cs.Add( 2417, "Canada - Yukon", -141.01, 59.99, -123.91, 69.7 );
			o_obj._cs.Add( 2418, "Caribbean - central (DMA tfm)", -85.01, 13.0, -59.37, 23.25 );
			o_obj._cs.Add( 2419, "Central America - Belize to Costa Rica", -92.29, 7.98, -82.53, 18.49 );
			o_obj._cs.Add( 2720, "China - 100.5°E to 103.5°E", 100.5, 21.13, 103.5, 42.69 );
			o_obj._cs.Add( 2721, "China - 103.5°E to 106.5°E", 103.5, 22.5, 106.51, 42.21 );
			o_obj._cs.Add( 2722, "China - 106.5°E to 109.5°E onshore", 106.5, 18.19, 109.51, 42.47 );
			o_obj._cs.Add( 2723, "China - 109.5°E to 112.5°E onshore", 109.5, 18.11, 112.5, 45.11 );
			o_obj._cs.Add( 2724, "China - 112.5°E to 115.5°E onshore", 112.5, 21.52, 115.5, 45.45 );
			o_obj._cs.Add( 2725, "China - 115.5°E to 118.5°E onshore", 115.5, 22.6, 118.5, 49.88 );
			o_obj._cs.Add( 2726, "China - 118.5°E to 121.5°E onshore", 118.5, 24.43, 121.5, 53.33 );
			// This deprecated entry keeps its full box, ending at 60.0 north. It overlaps active
			// entries such as 2375 for Saskatchewan.
			o_obj._cs.Add( 2784, "Canada - south of 60°N", -139.05, 41.68, -52.62, 60.0 ).MarkDeprecated(true) ;

			o_obj._cs.Add( 2805, "Chile - Tierra del Fuego", -74.83, -55.96, -66.33, -51.99 );
			o_obj._cs.Add( 2824, "Caribbean - French Antilles", -63.66, 14.08, -57.52, 18.53 );
			o_obj._cs.Add( 2988, "Channel Islands - Jersey, Les Ecrehos and Les Minquiers", -2.72, 48.77, -1.81, 49.44 );
			o_obj._cs.Add( 2989, "Channel Islands - Guernsey, Alderney, Sark", -3.73, 49.11, -2.02, 50.16 );
			o_obj._cs.Add( 3185, "Cayman Islands - Grand Cayman", -81.46, 19.21, -81.04, 19.41 );
			o_obj._cs.Add( 3186, "Cayman Islands - Little Cayman and Cayman Brac", -80.14, 19.63, -79.69, 19.78 );
			// Island boxes can be a fraction of a degree: this one spans 0.35 degrees of
			// longitude, from -109.51 to -109.16, and 0.24 degrees of latitude.
			o_obj._cs.Add( 3188, "Chile - Easter Island onshore", -109.51, -27.25, -109.16, -27.01 );
			// This box, -79.92 to -79.69 and 19.66 to 19.78, lies entirely inside that of 3186,
			// which also covers Little Cayman.
			o_obj._cs.Add( 3207, "Cayman Islands - Cayman Brac", -79.92, 19.66, -79.69, 19.78 );
			o_obj._cs.Add( 3227, "Chile - onshore north of 45°S", -75.22, -45.0, -67.0, -17.5 );
			o_obj._cs.Add( 3481, "Canada - NWT", -136.46, 59.98, -102.0, 78.81 );
			o_obj._cs.Add( 3532, "Channel Islands - Jersey", -2.3, 48.93, -1.98, 49.34 ).MarkDeprecated(true) ;

			o_obj._cs.Add( 1069, "Cocos (Keeling) Islands - onshore", 96.76, -12.27, 96.99, -11.76 );
			o_obj._cs.Add( 1070, "Colombia", -84.77, -4.23, -66.87, 15.51 );
			o_obj._cs.Add( 1071, "Comoros", 41.93, -14.43, 45.79, -8.01 );
			o_obj._cs.Add( 1072, "Congo", 8.84, -6.91, 18.65, 3.72 );
			o_obj._cs.Add( 1118, "China - Hong Kong", 113.76, 22.13, 114.51, 22.58 );
			o_obj._cs.Add( 1147, "China - Macao", 113.52, 22.06, 113.68, 22.23 );
			// The call order is not numeric: 1259 comes after 1147 and before 1587, and earlier
			// 1062 follows 4618.
			o_obj._cs.Add( 1259, "Congo DR (Zaire)", 11.79, -13.46, 31.31, 5.39 );
			o_obj._cs.Add( 1587, "China - west of 78°E", 73.62, 35.42, 78.01, 41.07 );
			o_obj._cs.Add( 1588, "China - 78°E to 84°E", 77.98, 29.16, 84.0, 47.23 );
			o_obj._cs.Add( 1589, "China - 84°E to 90°E", 84.0, 27.32, 90.0, 49.18 );
			o_obj._cs.Add( 1590, "China - 90°E to 96°E", 90.0, 27.71, 96.01, 47.9 );
			o_obj._cs.Add( 1591, "China - 96°E to 102°E", 96.0, 21.13, 102.01, 43.18 );
			o_obj._cs.Add( 1595, "China - 120°E to 126°E onshore", 120.0, 26.34, 126.0, 53.56 );
			o_obj._cs.Add( 1596, "China - 126°E to 132°E onshore", 126.0, 40.89, 132.0, 52.79 );
			// The final entry runs from 132.0, where strip 1596 ends, to 134.77, the same eastern
			// bound as the whole-country entry 1067.
			o_obj._cs.Add( 1597, "China - east of 132°E", 132.0, 45.02, 134.77, 48.4 );
	   }
	}
}
