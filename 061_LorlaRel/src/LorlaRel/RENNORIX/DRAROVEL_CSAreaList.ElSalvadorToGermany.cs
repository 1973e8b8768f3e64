/*
 * Loads a fixed set of area records into the `_cs` collection of a caller-supplied AreaListTarget.
 * Each Add call registers one entry with an integer code, a display name and four numbers bounding
 * the area by longitude and latitude. The two internal static methods are straight runs of Add
 * calls: they have no branching, and they touch no state beyond the target they are handed.
 * Entries chained with MarkDeprecated(true) are still added, and the flag is set on the value that
 * Add returns for that entry. Codes are not sorted: each method walks several ascending runs and
 * drops back to a lower code when a new group of names starts.
 */
using System.Xml.Serialization;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// <para>
	/// Enhanced features to EPSG array list.
	/// </para>
	/// </summary>
	public partial class DRAROVEL_CSAreaList: DRAROVEL_CSAbstractList
	{
/// <summary>
/// Adds the Europe band and region entries, then entries for countries from El Salvador to French
/// Guiana, into areas._cs. The target is taken by ref, so every Add works on the caller's own
/// variable. The method does nothing else, so calling it only fills the list and its effect depends
/// wholly on how `_cs.Add` treats each code.
/// </summary>
internal static void AddAreasEuropeFrance( ref AreaListTarget areas )
{
// The four numbers read west, south, east, north: for 1632 "12°W to 6°W" on the next line they are
// -12, 36.13, -6, 62.41. Band edges are often pushed a little past the nominal meridian, as with
// 0.01 or 6.01. Callers matching a longitude against these boxes should not assume the bands are
// disjoint.
areas._cs.Add( 1631, "Europe - 18°W to 12°W and ED50 by country", -16.1, 48.43, -12, 56.57 ) ;
areas._cs.Add( 1632, "Europe - 12°W to 6°W and ED50 by country", -12, 36.13, -6, 62.41 ) ;
// This box is identical to the ETRS89 band 2124 further down, -6, 35.26, 0.01, 80.49. The ED50 and
// ETRS89 versions of a band are still separate entries under separate codes, and in other bands
// their boxes differ.
areas._cs.Add( 1633, "Europe - 6°W to 0°W and ED50 by country", -6, 35.26, 0.01, 80.49 ) ;
areas._cs.Add( 1634, "Europe - 0°E to 6°E and ED50 by country", 0, 38.56, 6.01, 82.45 ) ;
areas._cs.Add( 1635, "Europe - 6°E to 12°E and ED50 by country", 5.99, 36.53, 12, 84.33 ) ;
areas._cs.Add( 1636, "Europe - 12°E to 18°E and ED50 by country", 12, 34.49, 18, 84.42 ) ;
areas._cs.Add( 1637, "Europe - 18°E to 24°E and ED50 by country", 18, 33.59, 24.01, 84.54 ) ;
areas._cs.Add( 1638, "Europe - 24°E to 30°E and ED50 by country", 24, 25.71, 30.01, 84.73 ) ;
areas._cs.Add( 1639, "Europe - 30°E to 36°E and ED50 by country", 30, 29.19, 36, 84.7 ) ;
areas._cs.Add( 1640, "Europe - 36°E to 42°E and ED50 by country", 36, 29.18, 42, 79.07 ) ;
areas._cs.Add( 1641, "Europe - 42°E to 48°E and ED50 by country", 42, 36.97, 44.83, 41.6 ) ;
areas._cs.Add( 1646, "Europe - Estonia; Latvia; Lithuania", 19.02, 53.89, 28.24, 60 ) ;
areas._cs.Add( 1709, "Europe - former Yugoslavia onshore west of 16.5°E", 13.38, 42.95, 16.5, 46.88 ) ;
areas._cs.Add( 1710, "Europe - former Yugoslavia onshore 16.5°E to 19.5°E", 16.5, 41.79, 19.51, 46.55 ) ;
areas._cs.Add( 1711, "Europe - former Yugoslavia onshore 19.5°E to 22.5°E", 19.5, 40.85, 22.51, 46.19 ) ;
areas._cs.Add( 1712, "Europe - former Yugoslavia onshore east of 22.5°E", 22.5, 41.11, 23.04, 44.7 ) ;
areas._cs.Add( 1792, "Europe - 12°E to 18°E onshore and S-42(58) by country", 12, 45.78, 18, 54.89 ) ;
// MarkDeprecated is chained on the value Add returns, so the entry is registered first and then
// flagged. Removing the call would leave 1805 as an ordinary active entry.
areas._cs.Add( 1805, "Europe - 6°E to 12°E and Pulkovo by country", 9.93, 50.21, 12, 54.18 ).MarkDeprecated( true ) ;
areas._cs.Add( 2122, "Europe - 18°W to 12°W and ETRS89 by country", -16.1, 34.93, -11.99, 72.44 ) ;
areas._cs.Add( 2123, "Europe - 12°W to 6°W and ETRS89 by country", -12, 34.91, -6, 74.13 ) ;
areas._cs.Add( 2124, "Europe - 6°W to 0°W and ETRS89 by country", -6, 35.26, 0.01, 80.49 ) ;
areas._cs.Add( 2125, "Europe - 0°E to 6°E and ETRS89 by country", 0, 37, 6.01, 82.45 ) ;
areas._cs.Add( 2126, "Europe - 6°E to 12°E and ETRS89 by country", 6, 38.76, 12, 84.33 ) ;
areas._cs.Add( 2127, "Europe - 12°E to 18°E and ETRS89 by country", 12, 46.4, 18, 84.42 ) ;
areas._cs.Add( 2128, "Europe - 18°E to 24°E and ETRS89 by country", 18, 58.84, 24.01, 84.54 ) ;
areas._cs.Add( 2129, "Europe - 24°E to 30°E and ETRS89 by country", 24, 59.64, 30.01, 84.73 ) ;
areas._cs.Add( 2130, "Europe - 30°E to 36°E and ETRS89 by country", 30, 61.73, 36, 84.7 ) ;
areas._cs.Add( 2131, "Europe - 36°E to 42°E and ETRS89 by country", 36, 72.99, 38, 79.07 ) ;
areas._cs.Add( 2132, "Europe - 42°E to 48°E and ETRS89 by country", 42, 37, 48, 41.65 ).MarkDeprecated( true ) ;
areas._cs.Add( 2342, "Europe - common offshore", -16.1, 47.42, 10.86, 63.89 ) ;
areas._cs.Add( 2343, "Europe - British Isles and Channel Islands onshore", -10.56, 49.11, 1.84, 60.9 ) ;
areas._cs.Add( 2344, "Europe - Finland and Norway - onshore", 4.68, 57.93, 31.59, 71.21 ) ;
// This box is the union of the four strips 1709 to 1712 above. West 13.38 comes from 1709, south
// 40.85 from 1711, east 23.04 from 1712 and north 46.88 from 1709.
areas._cs.Add( 2370, "Europe - former Yugoslavia onshore", 13.38, 40.85, 23.04, 46.88 ) ;
areas._cs.Add( 2653, "Europe - FSU - 19.5°E to 22.5°E onshore", 19.57, 48.24, 22.5, 59.1 ) ;
areas._cs.Add( 2654, "Europe - FSU - 22.5°E to 25.5°E onshore", 22.5, 47.71, 25.5, 59.75 ) ;
areas._cs.Add( 2655, "Europe - FSU - 25.5°E to 28.5°E onshore", 25.49, 45.26, 28.51, 68.93 ) ;
areas._cs.Add( 2656, "Europe - FSU - 28.5°E to 31.5°E onshore", 28.5, 45.18, 31.5, 69.85 ) ;
areas._cs.Add( 2657, "Europe - FSU - 31.5°E to 34.5°E onshore", 31.5, 44.32, 34.5, 70.02 ) ;
areas._cs.Add( 2658, "Europe - FSU - 34.5°E to 37.5°E onshore", 34.5, 44.61, 37.5, 69.39 ) ;
areas._cs.Add( 2659, "Europe - FSU - 37.5°E to 40.5°E onshore", 37.5, 43.07, 40.5, 68.8 ) ;
areas._cs.Add( 2660, "Europe - FSU - 40.5°E to 43.5°E onshore", 40.5, 41.01, 43.51, 68.74 ) ;
areas._cs.Add( 2661, "Europe - FSU - 43.5°E to 46.5°E onshore", 43.5, 38.84, 46.5, 80.8 ) ;
areas._cs.Add( 2662, "Europe - FSU - 46.5°E to 49.5°E onshore", 46.5, 38.31, 49.5, 80.91 ) ;
areas._cs.Add( 2804, "Europe - Austria and FR Yugoslavia", 9.53, 40.86, 23.03, 51.05 ).MarkDeprecated( true ) ;
// Every entry in this run of plain 6° bands, 2854 to 2868, is added with the deprecated flag. None
// of the ED50 or ETRS89 "by country" bands above carry that flag, apart from 1805 and 2132.
areas._cs.Add( 2854, "Europe - 36°W to 30°W", -36, 39.3, -30, 39.85 ).MarkDeprecated( true ) ;
areas._cs.Add( 2855, "Europe - 30°W to 24°W", -30, 25.1, -24, 65.8 ).MarkDeprecated( true ) ;
areas._cs.Add( 2856, "Europe - 24°W to 18°W", -24, 27.6, -18, 66.5 ).MarkDeprecated( true ) ;
areas._cs.Add( 2857, "Europe - 18°W to 12°W", -18, 27.6, -12, 66.55 ).MarkDeprecated( true ) ;
areas._cs.Add( 2858, "Europe - 12°W to 6°W", -12, 36, -6, 62.33 ).MarkDeprecated( true ) ;
areas._cs.Add( 2859, "Europe - 6°W to 0°W", -6, 34.75, 0, 62.33 ).MarkDeprecated( true ) ;
areas._cs.Add( 2863, "Europe - 18°E to 24°E", 18, 34.8, 24, 75 ).MarkDeprecated( true ) ;
areas._cs.Add( 2864, "Europe - 24°E to 30°E", 24, 34.8, 30, 75 ).MarkDeprecated( true ) ;
areas._cs.Add( 2865, "Europe - 30°E to 36°E", 30, 34.5, 36, 75 ).MarkDeprecated( true ) ;
areas._cs.Add( 2866, "Europe - 36°E to 42°E", 36, 35.75, 42, 75 ).MarkDeprecated( true ) ;
areas._cs.Add( 2867, "Europe - 42°E to 48°E", 42, 36.95, 48, 75 ).MarkDeprecated( true ) ;
areas._cs.Add( 2868, "Europe - 48°E to 54°E", 48, 36, 54, 75 ).MarkDeprecated( true ) ;
areas._cs.Add( 3111, "Europe - ED79 tfm", -8.95, 36, 31.6, 71.05 ).MarkDeprecated( true ) ;
areas._cs.Add( 3173, "Europe - FSU - CS63 zone C0", 19.57, 54.17, 23.45, 59.27 ) ;
areas._cs.Add( 3174, "Europe - FSU - CS63 zone C1", 23.45, 53.89, 26.45, 59.72 ) ;
// From here on the names are single countries rather than Europe regions. After 4609 the codes
// restart at 1092, so a lower code below does not mean an earlier entry.
areas._cs.Add( 3243, "El Salvador - onshore", -90.11, 13.1, -87.69, 14.44 ) ;
areas._cs.Add( 3244, "Equatorial Guinea - onshore", 8.37, 0.93, 11.36, 3.82 ) ;
areas._cs.Add( 3245, "Eritrea - onshore", 36.44, 12.36, 43.18, 18.01 ) ;
areas._cs.Add( 4608, "Europe - EVRF2019", -9.56, 35.95, 69.15, 77.07 ) ;
areas._cs.Add( 4609, "Europe - ETRF EVRF2019", -9.56, 35.95, 31.59, 71.21 ) ;
areas._cs.Add( 1092, "Falkland Islands", -65.01, -56.25, -52.31, -47.68 ) ;
areas._cs.Add( 1093, "Faroe Islands", -13.91, 59.94, -0.48, 65.7 ) ;
// Fiji's west bound 176.81 is larger than its east bound -178.15, so this box spans the 180°
// meridian. Any code reading these entries must handle west > east rather than treat it as an
// empty or inverted box.
areas._cs.Add( 1094, "Fiji - onshore", 176.81, -20.81, -178.15, -12.42 ) ;
areas._cs.Add( 1095, "Finland", 19.08, 58.84, 31.59, 70.09 ) ;
areas._cs.Add( 1096, "France", -9.86, 41.15, 10.38, 51.56 ) ;
areas._cs.Add( 1097, "French Guiana", -54.61, 2.11, -49.45, 8.88 ) ;
// This entry also crosses 180°, running east from 12.09 to -169.57, and the same holds for 2423
// further down.
areas._cs.Add( 1284, "Europe - FSU, Czechoslovakia - onshore", 12.09, 35.14, -169.57, 77.79 ) ;
areas._cs.Add( 1286, "Europe - Liechtenstein and Switzerland", 5.96, 45.82, 10.49, 47.81 ) ;
areas._cs.Add( 1297, "Europe - west", -10.56, 34.88, 38, 84.73 ) ;
areas._cs.Add( 1305, "Europe - Ireland (Republic and Ulster) - onshore", -10.56, 51.39, -5.34, 55.43 ) ;
// Mainland 1326 and Corsica 1327 are kept as separate boxes. Their combined extent appears again
// as 3694 in AddAreasFinlandGermany.
areas._cs.Add( 1326, "France - mainland onshore", -4.87, 42.33, 8.23, 51.14 ) ;
areas._cs.Add( 1327, "France - Corsica onshore", 8.5, 41.31, 9.63, 43.07 ) ;
areas._cs.Add( 1353, "France - onshore", 0, 0, 0, 0 ).MarkDeprecated( true ) ;
areas._cs.Add( 1369, "France - Alsace", 6.84, 47.42, 8.23, 49.07 ) ;
areas._cs.Add( 1536, "Finland - 19.5°E to 22.5°E onshore", 19.5, 59.76, 22.5, 69.33 ) ;
areas._cs.Add( 1537, "Finland - 22.5°E to 25.5°E onshore", 22.5, 59.75, 25.5, 68.9 ) ;
areas._cs.Add( 1538, "Finland - 25.5°E to 28.5°E onshore", 25.5, 59.75, 28.5, 70.09 ) ;
areas._cs.Add( 1539, "Finland - 28.5°E to 31.5°E", 28.5, 60.94, 31.5, 69.81 ) ;
// The three mainland latitude bands 1731 to 1733 overlap at their seams. For example, 1731 starts
// at 48.14 while 1732 ends at 48.15, so a point at 48.145°N lies in both.
areas._cs.Add( 1731, "France - mainland north of 48.15°N", -4.87, 48.14, 8.23, 51.14 ) ;
areas._cs.Add( 1732, "France - mainland 45.45°N to 48.15°N", -4.8, 45.44, 7.63, 48.15 ) ;
areas._cs.Add( 1733, "France - mainland south of 45.45°N", -1.79, 42.33, 7.71, 45.46 ) ;
// This box is the union of 1731 to 1733: west -4.87, south 42.33, east 8.23, north 51.14. It is
// the same box as 1326 "France - mainland onshore".
areas._cs.Add( 1734, "France - mainland 45.45°N to 48.15°N. Also all mainland.", -4.87, 42.33, 8.23, 51.14 ) ;
areas._cs.Add( 1793, "Europe - FSU onshore 18°E to 24°E and S-42 by country", 19.57, 47.95, 24, 59.44 ) ;
areas._cs.Add( 1794, "Europe - FSU onshore 24°E to 30°E and S-42 by country", 24, 45.18, 30.01, 69.47 ) ;
areas._cs.Add( 1795, "Europe - FSU onshore 30°E to 36°E", 30, 44.32, 36, 70.02 ) ;
areas._cs.Add( 1796, "Europe - FSU onshore 36°E to 42°E", 36, 41.43, 42, 69.23 ) ;
areas._cs.Add( 1797, "Europe - FSU onshore 42°E to 48°E", 42, 38.84, 48.01, 80.91 ) ;
areas._cs.Add( 1820, "Falkland Islands - onshore west of 60°W", -61.55, -52.33, -59.99, -50.96 ) ;
areas._cs.Add( 1821, "Falkland Islands - onshore east of 60°W", -60, -52.51, -57.6, -51.13 ) ;
areas._cs.Add( 2330, "Europe - North Sea", -5.05, 51.03, 11.14, 62.01 ) ;
areas._cs.Add( 2338, "Europe - Portugal and Spain", -9.56, 35.26, 3.39, 43.82 ) ;
areas._cs.Add( 2355, "Falkland Islands - East Falkland Island", -59.98, -52.51, -57.61, -51.16 ) ;
areas._cs.Add( 2420, "Europe - west (DMA ED50 mean)", -9.56, 34.88, 31.59, 71.21 ) ;
areas._cs.Add( 2421, "Europe - west central (by country)", -4.87, 42.33, 17.17, 57.8 ) ;
areas._cs.Add( 2423, "Europe - FSU onshore", 19.57, 35.14, -168.97, 81.91 ) ;
areas._cs.Add( 2881, "Europe - LCC & LAEA", -35.58, 24.6, 44.83, 84.73 ) ;
}
/// <summary>
/// Adds the finer Finland, French Guiana, Fiji, Falkland, Faroe and France entries, then the French
/// Polynesia to Germany group, into the same areas._cs collection. The target is taken by ref like
/// its companion, and like it the method only appends entries. No code added here repeats one added
/// by AddAreasEuropeFrance, so the order in which the two are called does not decide which entry a
/// code refers to.
/// </summary>
internal static void AddAreasFinlandGermany( ref AreaListTarget areas )
{
// These one-degree strips, 3092 to 3104, are repeated below as the "nominal" entries 3595 to 3607
// with the same boxes. For example, 3093 and 3596 are both 19.5, 59.92, 20.5, 60.48, so only code
// and name tell the two sets apart.
areas._cs.Add( 3092, "Finland - west of 19.5°E onshore", 19.24, 60.08, 19.5, 60.34 ) ;
areas._cs.Add( 3093, "Finland - 19.5°E to 20.5°E onshore", 19.5, 59.92, 20.5, 60.48 ) ;
areas._cs.Add( 3094, "Finland - 20.5°E to 21.5°E onshore", 20.5, 59.84, 21.5, 69.33 ) ;
areas._cs.Add( 3095, "Finland - 21.5°E to 22.5°E onshore", 21.5, 59.76, 22.5, 69.31 ) ;
areas._cs.Add( 3096, "Finland - 22.5°E to 23.5°E onshore", 22.5, 59.75, 23.5, 68.74 ) ;
areas._cs.Add( 3097, "Finland - 23.5°E to 24.5°E onshore", 23.5, 59.86, 24.5, 68.84 ) ;
areas._cs.Add( 3098, "Finland - 24.5°E to 25.5°E onshore", 24.5, 59.94, 25.5, 68.9 ) ;
areas._cs.Add( 3099, "Finland - 25.5°E to 26.5°E onshore", 25.5, 60.18, 26.5, 69.94 ) ;
areas._cs.Add( 3100, "Finland - 26.5°E to 27.5°E onshore", 26.5, 60.36, 27.5, 70.05 ) ;
areas._cs.Add( 3101, "Finland - 27.5°E to 28.5°E onshore", 27.5, 60.42, 28.5, 70.09 ) ;
areas._cs.Add( 3102, "Finland - 28.5°E to 29.5°E", 28.5, 60.94, 29.5, 69.81 ) ;
areas._cs.Add( 3103, "Finland - 29.5°E to 30.5°E", 29.5, 61.43, 30.5, 67.98 ) ;
areas._cs.Add( 3104, "Finland - east of 30.5°E", 30.5, 62.08, 31.59, 64.27 ) ;
areas._cs.Add( 3105, "French Guiana - coastal area", -54.45, 3.43, -51.61, 5.81 ) ;
areas._cs.Add( 3144, "French Guiana - east of 54°W", -54, 2.17, -49.45, 8.88 ) ;
areas._cs.Add( 3146, "French Guiana - onshore", -54.61, 2.11, -51.61, 5.81 ) ;
areas._cs.Add( 3175, "Europe - FSU - CS63 zone C2", 26.45, 55.15, 28.24, 59.61 ) ;
areas._cs.Add( 3195, "Fiji - Viti Levu", 177.19, -18.32, 178.75, -17.25 ) ;
// This box is the union of the two onshore halves 1820 and 1821. West -61.55 and north -50.96 come
// from 1820, while south -52.51 and east -57.6 come from 1821.
areas._cs.Add( 3247, "Falkland Islands - onshore", -61.55, -52.51, -57.6, -50.96 ) ;
areas._cs.Add( 3248, "Faroe Islands - onshore", -7.49, 61.33, -6.33, 62.41 ) ;
areas._cs.Add( 3333, "Finland - onshore", 19.24, 59.75, 31.59, 70.09 ) ;
areas._cs.Add( 3385, "Finland - east of 31.5°E", 31.5, 62.83, 31.59, 63 ) ;
// The main-islands box 3398 crosses 180°, running from 176.81 to -179.77. Entries 3399 and 3400
// split it at the meridian into 176.81 to 180 and -180 to -179.77, so each half has west < east.
areas._cs.Add( 3398, "Fiji - main islands", 176.81, -19.22, -179.77, -16.1 ) ;
areas._cs.Add( 3399, "Fiji - main islands - west of 180°", 176.81, -19.22, 180, -16.1 ) ;
areas._cs.Add( 3400, "Fiji - main islands - east of 180°", -180, -17.04, -179.77, -16.1 ) ;
areas._cs.Add( 3401, "Fiji - Vanua Levu and Taveuni", 178.42, -17.07, -179.77, -16.1 ) ;
// The 2° France bands from 3547 to 3552 step by 1°, so every interior latitude falls in two of
// them. For example, 44.5°N lies in both 3547 (42.92 to 45) and 3548 (44 to 46).
areas._cs.Add( 3545, "France - mainland south of 43°N and Corsica", -1.06, 41.31, 9.63, 43.07 ) ;
areas._cs.Add( 3546, "France - mainland south of 44°N", -1.79, 42.33, 7.65, 44.01 ) ;
areas._cs.Add( 3547, "France - mainland - 43°N to 45°N", -1.79, 42.92, 7.71, 45 ) ;
areas._cs.Add( 3548, "France - mainland - 44°N to 46°N", -1.46, 44, 7.71, 46 ) ;
areas._cs.Add( 3549, "France - mainland - 45°N to 47°N", -2.21, 45, 7.16, 47 ) ;
areas._cs.Add( 3550, "France - mainland - 46°N to 48°N", -4.77, 46, 7.63, 48 ) ;
areas._cs.Add( 3551, "France - mainland - 47°N to 49°N", -4.87, 47, 8.23, 49 ) ;
areas._cs.Add( 3552, "France - mainland - 48°N to 50°N", -4.87, 48, 8.23, 50 ) ;
areas._cs.Add( 3553, "France - mainland north of 49°N", -2.03, 49, 8.08, 51.14 ) ;
areas._cs.Add( 3574, "Europe - onshore - eastern - S-42(58)", 9.92, 39.63, 31.41, 54.89 ) ;
areas._cs.Add( 3595, "Finland - west of 19.5°E onshore nominal", 19.24, 60.08, 19.5, 60.34 ) ;
areas._cs.Add( 3596, "Finland - 19.5°E to 20.5°E onshore nominal", 19.5, 59.92, 20.5, 60.48 ) ;
areas._cs.Add( 3597, "Finland - 20.5°E to 21.5°E onshore nominal", 20.5, 59.84, 21.5, 69.33 ) ;
areas._cs.Add( 3598, "Finland - 21.5°E to 22.5°E onshore nominal", 21.5, 59.76, 22.5, 69.31 ) ;
areas._cs.Add( 3599, "Finland - 22.5°E to 23.5°E onshore nominal", 22.5, 59.75, 23.5, 68.74 ) ;
areas._cs.Add( 3600, "Finland - 23.5°E to 24.5°E onshore nominal", 23.5, 59.86, 24.5, 68.84 ) ;
areas._cs.Add( 3601, "Finland - 24.5°E to 25.5°E onshore nominal", 24.5, 59.94, 25.5, 68.9 ) ;
areas._cs.Add( 3602, "Finland - 25.5°E to 26.5°E onshore nominal", 25.5, 60.18, 26.5, 69.94 ) ;
areas._cs.Add( 3603, "Finland - 26.5°E to 27.5°E onshore nominal", 26.5, 60.36, 27.5, 70.05 ) ;
areas._cs.Add( 3604, "Finland - 27.5°E to 28.5°E onshore nominal", 27.5, 60.42, 28.5, 70.09 ) ;
areas._cs.Add( 3605, "Finland - 28.5°E to 29.5°E nominal", 28.5, 60.94, 29.5, 69.81 ) ;
areas._cs.Add( 3606, "Finland - 29.5°E to 30.5°E nominal", 29.5, 61.43, 30.5, 67.98 ) ;
areas._cs.Add( 3607, "Finland - east of 30.5°E nominal", 30.5, 62.08, 31.59, 64.27 ) ;
// This box is the union of 1326 and 1327. West -4.87 and north 51.14 come from the mainland box,
// while south 41.31 and east 9.63 come from Corsica.
areas._cs.Add( 3694, "France - onshore - mainland and Corsica", -4.87, 41.31, 9.63, 51.14 ) ;
areas._cs.Add( 3744, "Europe - Ireland (Republic and Ulster) - on- and offshore", -10.6, 51.33, -5.33, 55.4 ).MarkDeprecated( true );
areas._cs.Add( 3765, "French Guiana - coastal area west of 54°W", -54.45, 4.84, -54, 5.69 ) ;
areas._cs.Add( 3766, "French Guiana - coastal area east of 54°W", -54, 3.43, -51.61, 5.81 ) ;
// This deprecated entry's box, 19.3, 60, 19.5, 60.42, is close to but not equal to 3092's 19.24,
// 60.08, 19.5, 60.34.
areas._cs.Add( 3886, "Finland - onshore west of 19.5°E", 19.3, 60, 19.5, 60.42 ).MarkDeprecated( true ) ;
areas._cs.Add( 3897, "France - offshore Mediterranean", 3.04, 41.15, 10.38, 43.74 ) ;
areas._cs.Add( 3899, "Europe - South Permian basin", -1.67, 50.5, 22, 56 ) ;
areas._cs.Add( 3900, "Europe - onshore - eastern - S-42(83)", 9.92, 41.24, 28.68, 54.74 ) ;
// Fiji's full box also crosses 180°, from 172.76 east to -176.27.
areas._cs.Add( 3999, "Fiji", 172.76, -25.09, -176.27, -9.78 ) ;
areas._cs.Add( 4172, "Falkland Islands - offshore 63°W to 57°W", -63.01, -56.25, -56.99, -47.68 ) ;
areas._cs.Add( 4455, "Europe - Upper Austria, Salzburg and Bohemia", 12.07, 46.93, 16.83, 51.06 ) ;
areas._cs.Add( 4456, "Europe - Lower Austria and Moravia", 14.41, 47.42, 18.86, 50.45 ) ;
areas._cs.Add( 4522, "Finland - mainland south of 66°N", 20.95, 59.75, 31.59, 66.73 ) ;
areas._cs.Add( 4566, "Europe - offshore North Sea - Germany and Netherlands east of 5°E", 3.34, 53.49, 8.88, 55.92 ) ;
areas._cs.Add( 4613, "Europe - Lyon-Turin", 4.65, 44.87, 7.88, 45.89 ) ;
// The codes drop back to 1098 here as the French Polynesia to Germany group starts.
areas._cs.Add( 1098, "French Polynesia", -158.13, -31.24, -131.97, -4.52 ) ;
areas._cs.Add( 1099, "French Southern Territories", 37.55, -53.24, 81.83, -10.65 ) ;
areas._cs.Add( 1100, "Gabon", 7.03, -6.37, 14.52, 2.32 ) ;
areas._cs.Add( 1101, "Gambia", -20.19, 13.05, -13.79, 13.83 ) ;
areas._cs.Add( 1102, "Georgia", 38.97, 41.04, 46.72, 43.59 ) ;
// Germany's whole-country box reaches west to 3.34 and north to 55.92, the same bounds as the
// offshore North Sea entry 2879. Its south 47.27 and east 15.04 match the West and East Germany
// boxes 2326 and 1343.
areas._cs.Add( 1103, "Germany", 3.34, 47.27, 15.04, 55.92 ) ;
areas._cs.Add( 1295, "Germany - DHDN", 5.87, 47.27, 15.03, 55.06 ).MarkDeprecated( true ) ;
areas._cs.Add( 1343, "Germany - East Germany all states", 9.92, 50.2, 15.04, 54.74 ) ;
areas._cs.Add( 1512, "Germany - East Germany - west of 10.5°E", 9.92, 50.35, 10.5, 51.56 ) ;
areas._cs.Add( 1624, "Germany - West Germany - west of 7.5°E", 5.86, 49.11, 7.5, 53.81 ) ;
areas._cs.Add( 1626, "Germany - West Germany - 10.5°E to 13.5°E", 10.5, 47.39, 13.51, 54.59 ) ;
areas._cs.Add( 1627, "Germany - West Germany - east of 13.5°E", 13.5, 48.51, 13.84, 48.98 ) ;
areas._cs.Add( 1696, "Gabon - north of equator and west of 12°E onshore", 9.25, 0, 12, 2.32 ) ;
areas._cs.Add( 1697, "Gabon - west of 12°E", 7.03, -6.37, 12.01, 2.32 ) ;
areas._cs.Add( 2326, "Germany - West Germany all states", 5.87, 47.27, 13.84, 55.09 ) ;
areas._cs.Add( 2544, "Germany - Thuringen", 9.92, 50.2, 12.56, 51.64 ) ;
areas._cs.Add( 2545, "Germany - Saxony", 11.89, 50.2, 15.04, 51.66 ) ;
areas._cs.Add( 2810, "French Polynesia - Marquesas Islands - Nuku Hiva", -140.31, -9.01, -139.96, -8.72 ) ;
areas._cs.Add( 2811, "French Polynesia - Society Islands - Moorea and Tahiti", -150, -17.93, -149.11, -17.41 ) ;
areas._cs.Add( 2812, "French Polynesia - Society Islands - Bora Bora, Huahine, Raiatea, Tahaa", -151.91, -16.96, -150.89, -16.17 ) ;
areas._cs.Add( 2816, "French Southern Territories - Kerguelen onshore", 68.69, -49.78, 70.62, -48.6 ) ;
areas._cs.Add( 2861, "Germany - 6°E to 12°E", 6, 47.27, 12, 55.47 ) ;
areas._cs.Add( 2862, "Germany - east of 12°E", 11.57, 47.46, 15.04, 55.03 ) ;
areas._cs.Add( 2879, "Germany - offshore North Sea", 3.34, 53.6, 8.88, 55.92 ) ;
areas._cs.Add( 2898, "Germany - Berlin", 13.09, 52.33, 13.76, 52.65 ) ;
// The four 6° strips 3120 to 3123 share their edges at 150°W, 144°W and 138°W. Their union is
// 1098's box: west -158.13, south -31.24, east -131.97, north -4.52.
areas._cs.Add( 3120, "French Polynesia - west of 150°W", -158.13, -26.7, -150, -12.5 ) ;
areas._cs.Add( 3121, "French Polynesia - 150°W to 144°W", -150, -31.2, -144, -7.29 ) ;
areas._cs.Add( 3122, "French Polynesia - 144°W to 138°W", -144, -31.24, -138, -4.52 ) ;
areas._cs.Add( 3123, "French Polynesia - east of 138°W", -138, -26.58, -131.97, -5.52 ) ;
areas._cs.Add( 3124, "French Polynesia - Society Islands - Tahiti", -149.7, -17.93, -149.09, -17.44 ) ;
areas._cs.Add( 3125, "French Polynesia - Society Islands - Moorea", -150, -17.63, -149.73, -17.41 ) ;
areas._cs.Add( 3126, "French Polynesia - Society Islands - Maupiti", -152.39, -16.57, -152.14, -16.34 ) ;
areas._cs.Add( 3127, "French Polynesia - Marquesas Islands - Ua Huka", -139.66, -9, -139.44, -8.81 ) ;
areas._cs.Add( 3128, "French Polynesia - Marquesas Islands - Ua Pou", -140.21, -9.57, -139.95, -9.27 ) ;
// This box is the union of Nuku Hiva 2810, Ua Huka 3127 and Ua Pou 3128. West -140.31 and north
// -8.72 come from 2810, south -9.57 from 3128 and east -139.44 from 3127.
areas._cs.Add( 3129, "French Polynesia - Marquesas Islands - Nuku Hiva, Ua Huka and Ua Pou", -140.31, -9.57, -139.44, -8.72 ) ;
areas._cs.Add( 3130, "French Polynesia - Marquesas Islands - Hiva Oa and Tahuata", -139.23, -10.08, -138.75, -9.64 ) ;
}
	}
}
