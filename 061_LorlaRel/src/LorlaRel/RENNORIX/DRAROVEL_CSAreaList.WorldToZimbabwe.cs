/*
 * Fills an area list with fixed geographic entries, each a numeric code, a display name and four
 * bounds in degrees. Each row is one call to list._cs.Add; the row's own numbers are the only
 * input. In every row, reading the name against its numbers gives the order west longitude, south
 * latitude, east longitude, north latitude. B518 and d51B are independent: neither reads what the
 * other adds, and neither reads anything back from the list. Rows marked deprecated call
 * MarkDeprecated(true) on the value Add returns, so the flag is set as soon as the entry exists.
 */
namespace LorlaRel.RENNORIX
{
    public partial class DRAROVEL_CSAreaList : DRAROVEL_CSAbstractList
    {

    /// <summary>
    /// Adds the northern 3-degree zones from CM 069°E around to 168°W, the north-of-latitude caps,
    /// the plain southern 6-degree bands and the northern "by country" bands. Each call only
    /// reaches list._cs and never assigns to list itself. Rows are added in the order written, and
    /// nothing here sorts or checks them.
    /// </summary>
    internal static void B518( ref DRAROVEL_CSAreaList.AreaListTarget list) {
// Each 3-degree row spans its central meridian ±1.5°: CM 069°E gives 69 − 1.5 = 67.5 to 69 + 1.5 =
// 70.5. All of these rows run from the equator (0) to 84°N.
list._cs.Add(2611, "World - N hemisphere - 3-degree CM 069°E", 67.5, 0, 70.5, 84);
list._cs.Add(2612, "World - N hemisphere - 3-degree CM 072°E", 70.5, 0, 73.5, 84);
list._cs.Add(2613, "World - N hemisphere - 3-degree CM 075°E", 73.5, 0, 76.5, 84);
list._cs.Add(2614, "World - N hemisphere - 3-degree CM 078°E", 76.5, 0, 79.5, 84);
list._cs.Add(2615, "World - N hemisphere - 3-degree CM 081°E", 79.5, 0, 82.5, 84);
list._cs.Add(2616, "World - N hemisphere - 3-degree CM 084°E", 82.5, 0, 85.5, 84);
list._cs.Add(2617, "World - N hemisphere - 3-degree CM 087°E", 85.5, 0, 88.5, 84);
list._cs.Add(2618, "World - N hemisphere - 3-degree CM 090°E", 88.5, 0, 91.5, 84);
list._cs.Add(2619, "World - N hemisphere - 3-degree CM 093°E", 91.5, 0, 94.5, 84);
list._cs.Add(2620, "World - N hemisphere - 3-degree CM 096°E", 94.5, 0, 97.5, 84);
list._cs.Add(2621, "World - N hemisphere - 3-degree CM 099°E", 97.5, 0, 100.5, 84);
list._cs.Add(2622, "World - N hemisphere - 3-degree CM 102°E", 100.5, 0, 103.5, 84);
list._cs.Add(2623, "World - N hemisphere - 3-degree CM 105°E", 103.5, 0, 106.5, 84);
list._cs.Add(2624, "World - N hemisphere - 3-degree CM 108°E", 106.5, 0, 109.5, 84);
list._cs.Add(2625, "World - N hemisphere - 3-degree CM 111°E", 109.5, 0, 112.5, 84);
list._cs.Add(2626, "World - N hemisphere - 3-degree CM 114°E", 112.5, 0, 115.5, 84);
list._cs.Add(2627, "World - N hemisphere - 3-degree CM 117°E", 115.5, 0, 118.5, 84);
list._cs.Add(2628, "World - N hemisphere - 3-degree CM 120°E", 118.5, 0, 121.5, 84);
list._cs.Add(2629, "World - N hemisphere - 3-degree CM 123°E", 121.5, 0, 124.5, 84);
list._cs.Add(2630, "World - N hemisphere - 3-degree CM 126°E", 124.5, 0, 127.5, 84);
list._cs.Add(2631, "World - N hemisphere - 3-degree CM 129°E", 127.5, 0, 130.5, 84);
list._cs.Add(2632, "World - N hemisphere - 3-degree CM 132°E", 130.5, 0, 133.5, 84);
list._cs.Add(2633, "World - N hemisphere - 3-degree CM 135°E", 133.5, 0, 136.5, 84);
list._cs.Add(2634, "World - N hemisphere - 3-degree CM 138°E", 136.5, 0, 139.5, 84);
list._cs.Add(2635, "World - N hemisphere - 3-degree CM 141°E", 139.5, 0, 142.5, 84);
list._cs.Add(2636, "World - N hemisphere - 3-degree CM 144°E", 142.5, 0, 145.5, 84);
list._cs.Add(2637, "World - N hemisphere - 3-degree CM 147°E", 145.5, 0, 148.5, 84);
list._cs.Add(2638, "World - N hemisphere - 3-degree CM 150°E", 148.5, 0, 151.5, 84);
list._cs.Add(2639, "World - N hemisphere - 3-degree CM 153°E", 151.5, 0, 154.5, 84);
list._cs.Add(2640, "World - N hemisphere - 3-degree CM 156°E", 154.5, 0, 157.5, 84);
list._cs.Add(2641, "World - N hemisphere - 3-degree CM 159°E", 157.5, 0, 160.5, 84);
list._cs.Add(2642, "World - N hemisphere - 3-degree CM 162°E", 160.5, 0, 163.5, 84);
list._cs.Add(2643, "World - N hemisphere - 3-degree CM 165°E", 163.5, 0, 166.5, 84);
list._cs.Add(2644, "World - N hemisphere - 3-degree CM 168°E", 166.5, 0, 169.5, 84);
list._cs.Add(2645, "World - N hemisphere - 3-degree CM 171°E", 169.5, 0, 172.5, 84);
list._cs.Add(2646, "World - N hemisphere - 3-degree CM 174°E", 172.5, 0, 175.5, 84);
list._cs.Add(2647, "World - N hemisphere - 3-degree CM 177°E", 175.5, 0, 178.5, 84);
// The 180° zone has west 178.5 greater than east −178.5. It makes sense only when read eastward
// across the antimeridian: 180 − 178.5 = 1.5, plus 1.5 past it, gives the same 3° width as its
// neighbours.
list._cs.Add(2648, "World - N hemisphere - 3-degree CM 180°E", 178.5, 0, -178.5, 84);
// West of 180° the longitudes are negative, so CM 177°W gives −177 ± 1.5 = −178.5 to −175.5.
list._cs.Add(2649, "World - N hemisphere - 3-degree CM 177°W", -178.5, 0, -175.5, 84);
list._cs.Add(2650, "World - N hemisphere - 3-degree CM 174°W", -175.5, 0, -172.5, 84);
list._cs.Add(2651, "World - N hemisphere - 3-degree CM 171°W", -172.5, 0, -169.5, 84);
list._cs.Add(2652, "World - N hemisphere - 3-degree CM 168°W", -169.5, 0, -166.5, 84);
// These caps cover all longitudes (−180 to 180) and run up to 90. Only the south bound changes: 0,
// 30 or 45.
list._cs.Add(3475, "World - north of 0°N", -180, 0, 180, 90);
// MarkDeprecated(true) is called on the object Add returns. The row is still added with its
// bounds; it just carries the deprecated mark.
list._cs.Add(3476, "World - north of 30°N", -180, 30, 180, 90).MarkDeprecated(true);
list._cs.Add(3480, "World - north of 45°N", -180, 45, 180, 90);
// The plain southern bands are 6° wide and run from −80 to the equator (0). For 180°W to 174°W,
// west is −180 and east is −174.
list._cs.Add(1874, "World - S hemisphere - 180°W to 174°W", -180, -80, -174, 0);
list._cs.Add(1876, "World - S hemisphere - 174°W to 168°W", -174, -80, -168, 0);
list._cs.Add(1878, "World - S hemisphere - 168°W to 162°W", -168, -80, -162, 0);
list._cs.Add(1880, "World - S hemisphere - 162°W to 156°W", -162, -80, -156, 0);
list._cs.Add(1882, "World - S hemisphere - 156°W to 150°W", -156, -80, -150, 0);
list._cs.Add(1884, "World - S hemisphere - 150°W to 144°W", -150, -80, -144, 0);
list._cs.Add(1886, "World - S hemisphere - 144°W to 138°W", -144, -80, -138, 0);
list._cs.Add(1888, "World - S hemisphere - 138°W to 132°W", -138, -80, -132, 0);
list._cs.Add(1890, "World - S hemisphere - 132°W to 126°W", -132, -80, -126, 0);
list._cs.Add(1892, "World - S hemisphere - 126°W to 120°W", -126, -80, -120, 0);
list._cs.Add(1894, "World - S hemisphere - 120°W to 114°W", -120, -80, -114, 0);
list._cs.Add(1896, "World - S hemisphere - 114°W to 108°W", -114, -80, -108, 0);
list._cs.Add(1898, "World - S hemisphere - 108°W to 102°W", -108, -80, -102, 0);
list._cs.Add(1910, "World - S hemisphere - 72°W to 66°W", -72, -80, -66, 0);
list._cs.Add(1912, "World - S hemisphere - 66°W to 60°W", -66, -80, -60, 0);
list._cs.Add(1914, "World - S hemisphere - 60°W to 54°W", -60, -80, -54, 0);
list._cs.Add(1916, "World - S hemisphere - 54°W to 48°W", -54, -80, -48, 0);
list._cs.Add(1918, "World - S hemisphere - 48°W to 42°W", -48, -80, -42, 0);
list._cs.Add(1920, "World - S hemisphere - 42°W to 36°W", -42, -80, -36, 0);
list._cs.Add(1922, "World - S hemisphere - 36°W to 30°W", -36, -80, -30, 0);
list._cs.Add(1924, "World - S hemisphere - 30°W to 24°W", -30, -80, -24, 0);
list._cs.Add(1926, "World - S hemisphere - 24°W to 18°W", -24, -80, -18, 0);
list._cs.Add(1928, "World - S hemisphere - 18°W to 12°W", -18, -80, -12, 0);
list._cs.Add(1930, "World - S hemisphere - 12°W to 6°W", -12, -80, -6, 0);
// The band ending at 0°W uses 0 as its east bound, so it meets the eastern bands at the prime
// meridian.
list._cs.Add(1932, "World - S hemisphere - 6°W to 0°W", -6, -80, 0, 0);
// Eastern bands use positive longitudes: 6°E to 12°E is simply 6 to 12.
list._cs.Add(1936, "World - S hemisphere - 6°E to 12°E", 6, -80, 12, 0);
list._cs.Add(1938, "World - S hemisphere - 12°E to 18°E", 12, -80, 18, 0);
list._cs.Add(1940, "World - S hemisphere - 18°E to 24°E", 18, -80, 24, 0);
list._cs.Add(1942, "World - S hemisphere - 24°E to 30°E", 24, -80, 30, 0);
list._cs.Add(1944, "World - S hemisphere - 30°E to 36°E", 30, -80, 36, 0);
list._cs.Add(1946, "World - S hemisphere - 36°E to 42°E", 36, -80, 42, 0);
list._cs.Add(1948, "World - S hemisphere - 42°E to 48°E", 42, -80, 48, 0);
list._cs.Add(1950, "World - S hemisphere - 48°E to 54°E", 48, -80, 54, 0);
list._cs.Add(1952, "World - S hemisphere - 54°E to 60°E", 54, -80, 60, 0);
list._cs.Add(1954, "World - S hemisphere - 60°E to 66°E", 60, -80, 66, 0);
list._cs.Add(1956, "World - S hemisphere - 66°E to 72°E", 66, -80, 72, 0);
list._cs.Add(1958, "World - S hemisphere - 72°E to 78°E", 72, -80, 78, 0);
list._cs.Add(1960, "World - S hemisphere - 78°E to 84°E", 78, -80, 84, 0);
list._cs.Add(1970, "World - S hemisphere - 108°E to 114°E", 108, -80, 114, 0);
// The northern "by country" bands use the same 6° widths as the southern bands, but run from 0 to
// 84. The words "by country" change only the name, not the box.
list._cs.Add(2068, "World - N hemisphere - 24°E to 30°E - by country", 24, 0, 30, 84);
list._cs.Add(2070, "World - N hemisphere - 30°E to 36°E - by country", 30, 0, 36, 84);
list._cs.Add(2072, "World - N hemisphere - 36°E to 42°E - by country", 36, 0, 42, 84);
list._cs.Add(2094, "World - N hemisphere - 102°E to 108°E - by country", 102, 0, 108, 84);
list._cs.Add(2096, "World - N hemisphere - 108°E to 114°E - by country", 108, 0, 114, 84);
list._cs.Add(2098, "World - N hemisphere - 114°E to 120°E - by country", 114, 0, 120, 84);
list._cs.Add(2100, "World - N hemisphere - 120°E to 126°E - by country", 120, 0, 126, 84);
list._cs.Add(2102, "World - N hemisphere - 126°E to 132°E - by country", 126, 0, 132, 84);
list._cs.Add(2104, "World - N hemisphere - 132°E to 138°E - by country", 132, 0, 138, 84);
list._cs.Add(2106, "World - N hemisphere - 138°E to 144°E - by country", 138, 0, 144, 84);
list._cs.Add(2108, "World - N hemisphere - 144°E to 150°E - by country", 144, 0, 150, 84);
list._cs.Add(2110, "World - N hemisphere - 150°E to 156°E - by country", 150, 0, 156, 84);
list._cs.Add(2112, "World - N hemisphere - 156°E to 162°E - by country", 156, 0, 162, 84);
list._cs.Add(2114, "World - N hemisphere - 162°E to 168°E - by country", 162, 0, 168, 84);
list._cs.Add(2116, "World - N hemisphere - 168°E to 174°E - by country", 168, 0, 174, 84);
// The last northern band stops at 180 exactly, with no wrap to negative longitudes.
list._cs.Add(2118, "World - N hemisphere - 174°E to 180°E - by country", 174, 0, 180, 84);
}

    /// <summary>
    /// Adds the 3-degree zones near the prime meridian, the remaining southern bands (plain and "by
    /// country"), country rows for Yemen, Zambia and Zimbabwe, whole-world and polar boxes, and one
    /// Antarctic sheet. Like B518, it only calls list._cs.Add and sometimes MarkDeprecated on the
    /// returned entry.
    /// </summary>
    internal static void d51B( ref DRAROVEL_CSAreaList.AreaListTarget list) {
// Same ±1.5° rule as the other 3-degree rows: CM 003°E gives 3 − 1.5 = 1.5 to 3 + 1.5 = 4.5, from
// 0 to 84.
list._cs.Add(2299, "World - N hemisphere - 3-degree CM 003°E", 1.5, 0, 4.5, 84);
list._cs.Add(2300, "World - N hemisphere - 3-degree CM 006°E", 4.5, 0, 7.5, 84);
list._cs.Add(2301, "World - N hemisphere - 3-degree CM 009°E", 7.5, 0, 10.5, 84);
// These continue the plain southern 6° bands east of 114°E, each from −80 to 0.
list._cs.Add(1972, "World - S hemisphere - 114°E to 120°E", 114, -80, 120, 0);
list._cs.Add(1974, "World - S hemisphere - 120°E to 126°E", 120, -80, 126, 0);
list._cs.Add(1976, "World - S hemisphere - 126°E to 132°E", 126, -80, 132, 0);
list._cs.Add(1978, "World - S hemisphere - 132°E to 138°E", 132, -80, 138, 0);
list._cs.Add(1980, "World - S hemisphere - 138°E to 144°E", 138, -80, 144, 0);
list._cs.Add(1982, "World - S hemisphere - 144°E to 150°E", 144, -80, 150, 0);
list._cs.Add(1984, "World - S hemisphere - 150°E to 156°E", 150, -80, 156, 0);
list._cs.Add(1986, "World - S hemisphere - 156°E to 162°E", 156, -80, 162, 0);
list._cs.Add(1988, "World - S hemisphere - 162°E to 168°E", 162, -80, 168, 0);
list._cs.Add(1990, "World - S hemisphere - 168°E to 174°E", 168, -80, 174, 0);
// Stops at 180 exactly, like the northern band ending at 180.
list._cs.Add(1992, "World - S hemisphere - 174°E to 180°E", 174, -80, 180, 0);
// This box, 108 to 114 from −80 to 0, is the same as the plain band 1970 and the "by country" band
// 2097. Identical bounds occur under different codes, so the code, not the box, tells entries
// apart.
list._cs.Add(1995, "World - S hemisphere - 108°E to 114°E - by country and WGS 72BE", 108, -80, 114, 0);
// The southern "by country" bands repeat the plain bands' boxes exactly. For example, 2001 and
// 1874 are both −180 to −174 from −80 to 0.
list._cs.Add(2001, "World - S hemisphere - 180°W to 174°W - by country", -180, -80, -174, 0);
list._cs.Add(2003, "World - S hemisphere - 174°W to 168°W - by country", -174, -80, -168, 0);
list._cs.Add(2005, "World - S hemisphere - 168°W to 162°W - by country", -168, -80, -162, 0);
list._cs.Add(2007, "World - S hemisphere - 162°W to 156°W - by country", -162, -80, -156, 0);
list._cs.Add(2009, "World - S hemisphere - 156°W to 150°W - by country", -156, -80, -150, 0);
list._cs.Add(2011, "World - S hemisphere - 150°W to 144°W - by country", -150, -80, -144, 0);
list._cs.Add(2013, "World - S hemisphere - 144°W to 138°W - by country", -144, -80, -138, 0);
list._cs.Add(2015, "World - S hemisphere - 138°W to 132°W - by country", -138, -80, -132, 0);
list._cs.Add(2017, "World - S hemisphere - 132°W to 126°W - by country", -132, -80, -126, 0);
list._cs.Add(2019, "World - S hemisphere - 126°W to 120°W - by country", -126, -80, -120, 0);
list._cs.Add(2021, "World - S hemisphere - 120°W to 114°W - by country", -120, -80, -114, 0);
list._cs.Add(2023, "World - S hemisphere - 114°W to 108°W - by country", -114, -80, -108, 0);
list._cs.Add(2025, "World - S hemisphere - 108°W to 102°W - by country", -108, -80, -102, 0);
list._cs.Add(2037, "World - S hemisphere - 72°W to 66°W - by country", -72, -80, -66, 0);
list._cs.Add(2039, "World - S hemisphere - 66°W to 60°W - by country", -66, -80, -60, 0);
list._cs.Add(2041, "World - S hemisphere - 60°W to 54°W - by country", -60, -80, -54, 0);
list._cs.Add(2043, "World - S hemisphere - 54°W to 48°W - by country", -54, -80, -48, 0);
list._cs.Add(2045, "World - S hemisphere - 48°W to 42°W - by country", -48, -80, -42, 0);
list._cs.Add(2047, "World - S hemisphere - 42°W to 36°W - by country", -42, -80, -36, 0);
list._cs.Add(2049, "World - S hemisphere - 36°W to 30°W - by country", -36, -80, -30, 0);
list._cs.Add(2051, "World - S hemisphere - 30°W to 24°W - by country", -30, -80, -24, 0);
list._cs.Add(2053, "World - S hemisphere - 24°W to 18°W - by country", -24, -80, -18, 0);
list._cs.Add(2055, "World - S hemisphere - 18°W to 12°W - by country", -18, -80, -12, 0);
list._cs.Add(2057, "World - S hemisphere - 12°W to 6°W - by country", -12, -80, -6, 0);
list._cs.Add(2059, "World - S hemisphere - 6°W to 0°W - by country", -6, -80, 0, 0);
list._cs.Add(2063, "World - S hemisphere - 6°E to 12°E - by country", 6, -80, 12, 0);
list._cs.Add(2113, "World - S hemisphere - 156°E to 162°E - by country", 156, -80, 162, 0);
list._cs.Add(2115, "World - S hemisphere - 162°E to 168°E - by country", 162, -80, 168, 0);
list._cs.Add(2117, "World - S hemisphere - 168°E to 174°E - by country", 168, -80, 174, 0);
list._cs.Add(2119, "World - S hemisphere - 174°E to 180°E - by country", 174, -80, 180, 0);
// Country boxes use two-decimal bounds. Yemen's box, 41.08 to 57.96 and 8.95 to 19, contains the
// box of every other Yemen row in this method.
list._cs.Add(1257, "Yemen", 41.08, 8.95, 57.96, 19);
// Added with its bounds and then marked deprecated through the returned entry.
list._cs.Add(1258, "Yugoslavia - Serbia and Montenegro", 18.44, 41.82, 23.05, 46.23).MarkDeprecated(true);
list._cs.Add(1260, "Zambia", 21.99, -18.08, 33.71, -8.19);
list._cs.Add(1261, "Zimbabwe", 25.23, -22.42, 33.08, -15.61);
list._cs.Add(1340, "Yemen - South Yemen - mainland", 43.37, 12.54, 53.14, 19);
// Its east bound 48.01 passes the 48 where row 1491 starts. The two boxes therefore share a 0.01°
// strip along 48°E.
list._cs.Add(1490, "Yemen - 42°E to 48°E", 42, 11.57, 48.01, 17.95);
list._cs.Add(1491, "Yemen - 48°E to 54°E", 48, 9.45, 54.01, 19);
// Row 1492 shares its west, south and north bounds with 1340 and ends at 48.01, the same east
// bound as 1490.
list._cs.Add(1492, "Yemen - South Yemen - mainland west of 48°E", 43.37, 12.54, 48.01, 17.95);
list._cs.Add(1493, "Yemen - South Yemen - mainland east of 48°E", 48, 13.94, 53.14, 19);
list._cs.Add(1902, "World - S hemisphere - 96°W to 90°W", -96, -80, -90, 0);
list._cs.Add(1904, "World - S hemisphere - 90°W to 84°W", -90, -80, -84, 0);
list._cs.Add(1906, "World - S hemisphere - 84°W to 78°W", -84, -80, -78, 0);
list._cs.Add(1908, "World - S hemisphere - 78°W to 72°W", -78, -80, -72, 0);
list._cs.Add(1962, "World - S hemisphere - 84°E to 90°E", 84, -80, 90, 0);
list._cs.Add(1964, "World - S hemisphere - 90°E to 96°E", 90, -80, 96, 0);
list._cs.Add(1966, "World - S hemisphere - 96°E to 102°E", 96, -80, 102, 0);
// This box covers all longitudes from −90 to −60. It goes further south than the bands, whose
// floor is −80.
list._cs.Add(1997, "World - S hemisphere - south of 60°S", -180, -90, 180, -60);
list._cs.Add(2029, "World - S hemisphere - 96°W to 90°W - by country", -96, -80, -90, 0);
list._cs.Add(2031, "World - S hemisphere - 90°W to 84°W - by country", -90, -80, -84, 0);
list._cs.Add(2033, "World - S hemisphere - 84°W to 78°W - by country", -84, -80, -78, 0);
list._cs.Add(2035, "World - S hemisphere - 78°W to 72°W - by country", -78, -80, -72, 0);
list._cs.Add(2087, "World - S hemisphere - 78°E to 84°E - by country", 78, -80, 84, 0);
list._cs.Add(2089, "World - S hemisphere - 84°E to 90°E - by country", 84, -80, 90, 0);
list._cs.Add(2091, "World - S hemisphere - 90°E to 96°E - by country", 90, -80, 96, 0);
list._cs.Add(2093, "World - S hemisphere - 96°E to 102°E - by country", 96, -80, 102, 0);
// Spans the full range −180 to 180 and −90 to 90. Row 2830 has the same box under a different code
// and name.
list._cs.Add(2346, "World - WGS72 BE to WGS 84 - by country", -180, -90, 180, 90);
list._cs.Add(2830, "World (by country)", -180, -90, 180, 90);
list._cs.Add(3332, "Yemen - onshore", 41.8, 12.09, 54.53, 19);
// The 40°S cap is marked deprecated, while the 0° and 50°S caps in this method are not.
list._cs.Add(3473, "World - south of 40°S", -180, -90, 180, -40).MarkDeprecated(true);
// Uses the whole southern half, −90 to 0, across all longitudes.
list._cs.Add(3474, "World - south of 0°N", -180, -90, 180, 0);
list._cs.Add(4002, "Yemen - east of 54°E", 54, 8.95, 57.96, 14.95);
list._cs.Add(4006, "Yemen - west of 42°E", 41.08, 14.73, 42, 16.36);
// West 90.01 is greater than east 89.99, so this box only makes sense read eastward with a wrap.
// It spans 360 − 0.02 = 359.98°, and its middle is 90.01 + 179.99 = 270, which is −90, matching
// the name.
list._cs.Add(4520, "World centred on 90°W", 90.01, -90, 89.99, 90);
// Same wrap as the row above. From −29.99 eastward 179.99° gives 150, matching the name, and the
// gap left out is only the 0.02° from −30.01 to −29.99.
list._cs.Add(4523, "World centred on 150°E", -29.99, -90, -30.01, 90);
// A full-longitude polar cap from −90 to −50, sitting between the 60°S cap and the deprecated 40°S
// cap.
list._cs.Add(4586, "World - south of 50°S", -180, -90, 180, -50);
// The remaining eastern southern "by country" bands, each 6° wide from −80 to 0, matching the
// plain bands' boxes.
list._cs.Add(2065, "World - S hemisphere - 12°E to 18°E - by country", 12, -80, 18, 0);
list._cs.Add(2067, "World - S hemisphere - 18°E to 24°E - by country", 18, -80, 24, 0);
list._cs.Add(2069, "World - S hemisphere - 24°E to 30°E - by country", 24, -80, 30, 0);
list._cs.Add(2071, "World - S hemisphere - 30°E to 36°E - by country", 30, -80, 36, 0);
list._cs.Add(2073, "World - S hemisphere - 36°E to 42°E - by country", 36, -80, 42, 0);
list._cs.Add(2075, "World - S hemisphere - 42°E to 48°E - by country", 42, -80, 48, 0);
list._cs.Add(2077, "World - S hemisphere - 48°E to 54°E - by country", 48, -80, 54, 0);
list._cs.Add(2079, "World - S hemisphere - 54°E to 60°E - by country", 54, -80, 60, 0);
list._cs.Add(2081, "World - S hemisphere - 60°E to 66°E - by country", 60, -80, 66, 0);
list._cs.Add(2083, "World - S hemisphere - 66°E to 72°E - by country", 66, -80, 72, 0);
list._cs.Add(2085, "World - S hemisphere - 72°E to 78°E - by country", 72, -80, 78, 0);
list._cs.Add(2097, "World - S hemisphere - 108°E to 114°E - by country", 108, -80, 114, 0);
list._cs.Add(2099, "World - S hemisphere - 114°E to 120°E - by country", 114, -80, 120, 0);
list._cs.Add(2101, "World - S hemisphere - 120°E to 126°E - by country", 120, -80, 126, 0);
list._cs.Add(2103, "World - S hemisphere - 126°E to 132°E - by country", 126, -80, 132, 0);
list._cs.Add(2105, "World - S hemisphere - 132°E to 138°E - by country", 132, -80, 138, 0);
list._cs.Add(2107, "World - S hemisphere - 138°E to 144°E - by country", 138, -80, 144, 0);
list._cs.Add(2109, "World - S hemisphere - 144°E to 150°E - by country", 144, -80, 150, 0);
list._cs.Add(2111, "World - S hemisphere - 150°E to 156°E - by country", 150, -80, 156, 0);
// An 18° by 4° sheet: west −90, east −72, south −76, north −72, which matches the name's 72°S to
// 76°S and 90°W to 72°W.
list._cs.Add(3033, "Antarctica - 72°S to 76°S, 90°W to 72°W (SS16-18)", -90, -76, -72, -72);
}
}
}
