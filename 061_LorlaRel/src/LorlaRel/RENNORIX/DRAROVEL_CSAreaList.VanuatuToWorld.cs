/*
 * Fills a shared area collection, reached through list._cs, with a fixed table of named geographic
 * rectangles spread across two internal static methods. Each Add call passes an integer code, a
 * display name and four degree values. Going by the names, those values are west longitude, south
 * latitude, east longitude and north latitude. The methods keep no state of their own and touch
 * nothing but the collection the caller passes in. Codes come in short runs, not in ascending
 * order, and several codes share the same rectangle, so only the code tells such entries apart.
 */
namespace LorlaRel.RENNORIX
{
    public partial class DRAROVEL_CSAreaList : DRAROVEL_CSAbstractList
    {
        /// <summary>
        /// Adds Vietnam, Venezuela, Western Sahara, Wallis, Wake, the Virgin Islands and some
        /// Wisconsin and Wyoming entries, plus world-wide rectangles. It then adds six-degree
        /// northern-hemisphere bands from 180°W to 174°E, leaving gaps that the other method fills.
        /// It only reads list._cs and calls Add on it; list itself is never reassigned.
        /// </summary>
        internal static void AddAreasVietnamWorldNorth( ref AreaListTarget list )
        {
            // Worked check of the argument order: the name says 14°N to 18°N, and the second and
            // fourth numbers are 14.00 and 18.01. The first and third numbers, 105.61 and 109.36,
            // are therefore the west and east longitudes.
            list._cs.Add( 2359, "Vietnam - 14°N to 18°N onshore", 105.61, 14.00, 109.36, 18.01 ) ;
            list._cs.Add( 2360, "Vietnam - Con Son Island", 106.48, 8.57, 106.80, 8.83 ) ;
            // Longitudes west of Greenwich are negative, so -67.49 to -59.80 means 67.49°W to
            // 59.80°W, and west stays smaller than east.
            list._cs.Add( 2363, "Venezuela - east", -67.49, 3.56, -59.80, 10.80 ) ;
            // Each six-degree band spans three degrees either side of its named central meridian.
            // For CM 081°W, -81 - 3 = -84 and -81 + 3 = -78. Every such band in this method runs
            // from -80 to 84 in latitude.
            list._cs.Add( 2732, "World - 6-degree CM 081°W", -84.0, -80.0, -78.0, 84.0 ) ;
            list._cs.Add( 2733, "World - 6-degree CM 075°W", -78.0, -80.0, -72.0, 84.0 ) ;
            list._cs.Add( 2734, "World - 6-degree CM 069°W", -72.0, -80.0, -66.0, 84.0 ) ;
            list._cs.Add( 2735, "World - 6-degree CM 063°W", -66.0, -80.0, -60.0, 84.0 ) ;
            list._cs.Add( 2736, "World - 6-degree CM 057°W", -60.0, -80.0, -54.0, 84.0 ) ;
            list._cs.Add( 2737, "World - 6-degree CM 051°W", -54.0, -80.0, -48.0, 84.0 ) ;
            list._cs.Add( 2738, "World - 6-degree CM 045°W", -48.0, -80.0, -42.0, 84.0 ) ;
            list._cs.Add( 2739, "World - 6-degree CM 039°W", -42.0, -80.0, -36.0, 84.0 ) ;
            list._cs.Add( 2740, "World - 6-degree CM 033°W", -36.0, -80.0, -30.0, 84.0 ) ;
            // The bands jump from 033°W straight to 009°E. Bands east of Greenwich use positive
            // longitudes, so CM 009°E gives 9 - 3 = 6.0 and 9 + 3 = 12.0.
            list._cs.Add( 2741, "World - 6-degree CM 009°E", 6.0, -80.0, 12.0, 84.0 ) ;
            list._cs.Add( 2742, "World - 6-degree CM 015°E", 12.0, -80.0, 18.0, 84.0 ) ;
            list._cs.Add( 2743, "World - 6-degree CM 021°E", 18.0, -80.0, 24.0, 84.0 ) ;
            list._cs.Add( 2744, "World - 6-degree CM 027°E", 24.0, -80.0, 30.0, 84.0 ) ;
            list._cs.Add( 2745, "World - 6-degree CM 033°E", 30.0, -80.0, 36.0, 84.0 ) ;
            list._cs.Add( 2746, "World - 6-degree CM 039°E", 36.0, -80.0, 42.0, 84.0 ) ;
            // The two Western Sahara parts split near 24.3°N but do not meet exactly. The northern
            // part starts at 24.29 and the southern part ends at 24.31, so a 0.02-degree strip
            // lies inside both rectangles.
            list._cs.Add( 2788, "Western Sahara - north of 24.3°N", -15.42, 24.29, -8.66, 27.67 ) ;
            list._cs.Add( 2789, "Western Sahara - south of 24.3°N", -17.16, 20.71, -12.00, 24.31 ) ;
            // Wallis sits near the antimeridian but is written with negative longitudes, -176.25
            // to -176.07, so its west edge is still below its east edge. In every entry of this
            // file west is smaller than east, so no rectangle wraps across 180°.
            list._cs.Add( 2815, "Wallis and Futuna - Wallis", -176.25, -13.41, -176.07, -13.16 ) ;
            list._cs.Add( 3190, "Wake - onshore", 166.55, 19.22, 166.72, 19.38 ) ;
            list._cs.Add( 3193, "Vanuatu - southern islands", 168.09, -20.31, 169.95, -17.37 ) ;
            list._cs.Add( 3194, "Vanuatu - northern islands", 166.47, -17.32, 168.71, -14.57 ) ;
            // The onshore Venezuela box, -73.38 to -59.80, shares its east edge with the eastern
            // part added under 2363 but reaches further west and north.
            list._cs.Add( 3327, "Venezuela - onshore", -73.38, 0.64, -59.80, 12.25 ) ;
            list._cs.Add( 3328, "Vietnam - onshore", 102.14, 8.33, 109.53, 23.40 ) ;
            list._cs.Add( 3329, "Virgin Islands, British - onshore", -64.88, 18.28, -64.25, 18.78 ) ;
            list._cs.Add( 3330, "Virgin Islands, US - onshore", -65.09, 17.62, -64.51, 18.44 ) ;
            // This rectangle is exactly the union of the two parts above. West -17.16 and south
            // 20.71 come from the southern part, and east -8.66 and north 27.67 come from the
            // northern part.
            list._cs.Add( 3331, "Western Sahara - onshore", -17.16, 20.71, -8.66, 27.67 ) ;
            // The three world-wide entries all span -180 to 180 and differ only in latitude caps.
            // The values are taken as written even where the name rounds them, as with 85.06
            // against "85°".
            list._cs.Add( 3391, "World - between 80°S and 84°N", -180.0, -80.0, 180.0, 84.0 ) ;
            list._cs.Add( 3463, "World - 86°S to 86°N", -180.0, -86.0, 180.0, 86.0 ) ;
            list._cs.Add( 3544, "World - 85°S to 85°N", -180.0, -85.06, 180.0, 85.06 ) ;
            // This rectangle lies inside the onshore Vietnam box 3328, since 104.24 ≥ 102.14, 9.35
            // ≥ 8.33, 107.11 ≤ 109.53 and 11.04 ≤ 23.40.
            list._cs.Add( 3770, "Vietnam - DBSCL 02 and 03", 104.24, 9.35, 107.11, 11.04 ) ;
            // The two Venezuela longitude parts meet at exactly -66.0, which each has as an edge.
            // Their north edges, 16.75 and 15.64, reach beyond the 12.25 of the onshore box 3327.
            list._cs.Add( 3858, "Venezuela - east of 66°W", -66.0, 0.64, -58.95, 16.75 ) ;
            list._cs.Add( 3859, "Venezuela - 72°W and 66°W", -72.0, 0.73, -66.0, 15.64 ) ;
            // Same rectangle as 3328, so a lookup by bounds alone cannot tell these two codes
            // apart.
            list._cs.Add( 4015, "Vietnam - mainland", 102.14, 8.33, 109.53, 23.40 ) ;
            // The three Vietnam longitude zones split at 103.5 and 106.5. The west zone ends at
            // 103.51 while the middle zone starts at 103.5, and the middle zone ends at 106.51
            // while the east zone starts at 106.5. Each split meridian therefore falls inside two
            // rectangles, with a 0.01-degree overlap.
            list._cs.Add( 4193, "Vietnam - west of 103°30'E onshore", 102.14, 9.20, 103.51, 22.82 ) ;
            list._cs.Add( 4215, "Vietnam - 103.5°E to 106.5°E onshore", 103.5, 8.33, 106.51, 23.40 ) ;
            list._cs.Add( 4217, "Vietnam - east of 106.5°E onshore", 106.5, 8.57, 109.53, 22.95 ) ;
            // One rectangle stands for all the listed provinces together, so it also takes in the
            // ground between them, from 8.57 to 21.67 in latitude.
            list._cs.Add( 4218, "Vietnam - Quang Ninh; Da Nang, Quang Nam; Ba Ria-Vung Tau, Dong Nai, Lam Dong", 106.43, 8.57, 108.76, 21.67 ) ;
            // Entries named under USA sit in this group even though their names sort elsewhere;
            // this table does not group by name. Bounds here use one or two decimals, such as
            // -109.5 and -88.6.
            list._cs.Add( 4319, "USA - Wyoming - Wind River reservation", -109.5, 42.69, -107.94, 43.86 ) ;
            list._cs.Add( 4335, "USA - Wisconsin - Washburn", -92.06, 45.63, -91.54, 46.16 ) ;
            list._cs.Add( 4358, "USA - Wisconsin - Waupaca", -89.23, 44.24, -88.6, 44.69 ) ;
            list._cs.Add( 4359, "USA - Wisconsin - Wood", -90.32, 44.24, -89.72, 44.69 ) ;
            list._cs.Add( 4378, "USA - Wisconsin - Walworth", -88.78, 42.49, -88.3, 42.85 ) ;
            list._cs.Add( 4379, "USA - Wisconsin - Washington", -88.42, 43.19, -88.03, 43.55 ) ;
            list._cs.Add( 4380, "USA - Wisconsin - Waukesha", -88.55, 42.84, -88.06, 43.2 ) ;
            list._cs.Add( 4381, "USA - Wisconsin - Waushara", -89.6, 43.98, -88.88, 44.25 ) ;
            // The province rectangles overlap the zone rectangles above. For example, Son La runs
            // from 103.21 to 105.03, which crosses the 103.5 split between the west and middle
            // zones.
            list._cs.Add( 4538, "Vietnam - Son La", 103.21, 20.57, 105.03, 22.04 ) ;
            list._cs.Add( 4541, "Vietnam - Dien Bien and Lai Chau", 102.14, 20.89, 103.99, 22.82 ) ;
            list._cs.Add( 4545, "Vietnam - Ca Mau and Kien Giang", 103.4, 8.33, 105.54, 10.55 ) ;
            list._cs.Add( 4546, "Vietnam - An Giang, Lao Cai, Nghe An, Phu Tho, Yen Bai", 103.53, 10.18, 105.86, 22.85 ) ;
            list._cs.Add( 4547, "Vietnam - 104°20'E to 106°10'E by province - Hanoi", 104.37, 8.97, 106.19, 21.58 ) ;
            list._cs.Add( 4548, "Vietnam - 104°20'E to 106°40'E by province", 104.33, 9.19, 106.69, 23.4 ) ;
            list._cs.Add( 4549, "Vietnam - 105°15'E to 107°50'E by province - HCMC", 105.26, 9.75, 107.8, 23.12 ) ;
            list._cs.Add( 4550, "Vietnam - Hoa Binh, Quang Binh and Tuyen Quang", 104.83, 16.92, 107.03, 22.7 ) ;
            list._cs.Add( 4552, "Vietnam - Binh Phuoc and Quang Tri", 106.41, 11.3, 107.43, 17.22 ) ;
            list._cs.Add( 4553, "Vietnam - Bac Kan and Thai Nguyen", 105.43, 21.32, 106.25, 22.75 ) ;
            list._cs.Add( 4554, "Vietnam - Bac Giang and Thua Thien-Hue", 105.88, 15.99, 108.24, 21.63 ) ;
            list._cs.Add( 4556, "Vietnam - Lang Son", 106.09, 21.32, 107.37, 22.47 ) ;
            list._cs.Add( 4557, "Vietnam - Kon Tum", 107.33, 13.92, 108.55, 15.42 ) ;
            list._cs.Add( 4558, "Vietnam - Quang Ngai", 108.23, 14.53, 109.2, 15.49 ) ;
            list._cs.Add( 4559, "Vietnam - Binh Dinh, Khanh Hoa, Ninh Thuan", 108.55, 11.25, 109.53, 14.71 ) ;
            list._cs.Add( 4560, "Vietnam - Binh Thuan, Dak Lak, Dak Nong, Gia Lai, Phu Yen", 107.2, 10.43, 109.52, 14.61 ) ;

            // Northern six-degree bands run from the equator, 0.0, to 84.0, and their edges are
            // read straight from the name: 180°W to 174°W gives -180.0 to -174.0. Codes in this
            // run step by two.
            list._cs.Add( 1873, "World - N hemisphere - 180°W to 174°W", -180.0, 0.0, -174.0, 84.0 ) ;
            list._cs.Add( 1875, "World - N hemisphere - 174°W to 168°W", -174.0, 0.0, -168.0, 84.0 ) ;
            list._cs.Add( 1877, "World - N hemisphere - 168°W to 162°W", -168.0, 0.0, -162.0, 84.0 ) ;
            list._cs.Add( 1879, "World - N hemisphere - 162°W to 156°W", -162.0, 0.0, -156.0, 84.0 ) ;
            list._cs.Add( 1881, "World - N hemisphere - 156°W to 150°W", -156.0, 0.0, -150.0, 84.0 ) ;
            list._cs.Add( 1883, "World - N hemisphere - 150°W to 144°W", -150.0, 0.0, -144.0, 84.0 ) ;
            list._cs.Add( 1885, "World - N hemisphere - 144°W to 138°W", -144.0, 0.0, -138.0, 84.0 ) ;
            list._cs.Add( 1887, "World - N hemisphere - 138°W to 132°W", -138.0, 0.0, -132.0, 84.0 ) ;
            list._cs.Add( 1889, "World - N hemisphere - 132°W to 126°W", -132.0, 0.0, -126.0, 84.0 ) ;
            list._cs.Add( 1891, "World - N hemisphere - 126°W to 120°W", -126.0, 0.0, -120.0, 84.0 ) ;
            list._cs.Add( 1893, "World - N hemisphere - 120°W to 114°W", -120.0, 0.0, -114.0, 84.0 ) ;
            list._cs.Add( 1895, "World - N hemisphere - 114°W to 108°W", -114.0, 0.0, -108.0, 84.0 ) ;
            list._cs.Add( 1897, "World - N hemisphere - 108°W to 102°W", -108.0, 0.0, -102.0, 84.0 ) ;
            list._cs.Add( 1899, "World - N hemisphere - 102°W to 96°W", -102.0, 0.0, -96.0, 84.0 ) ;
            // The run jumps from the 102°W–96°W band to 36°W. The bands between 96°W and 36°W are
            // added in AddAreasWorldHemispheres.
            list._cs.Add( 1921, "World - N hemisphere - 36°W to 30°W", -36.0, 0.0, -30.0, 84.0 ) ;
            list._cs.Add( 1923, "World - N hemisphere - 30°W to 24°W", -30.0, 0.0, -24.0, 84.0 ) ;
            list._cs.Add( 1925, "World - N hemisphere - 24°W to 18°W", -24.0, 0.0, -18.0, 84.0 ) ;
            list._cs.Add( 1927, "World - N hemisphere - 18°W to 12°W", -18.0, 0.0, -12.0, 84.0 ) ;
            list._cs.Add( 1929, "World - N hemisphere - 12°W to 6°W", -12.0, 0.0, -6.0, 84.0 ) ;
            // The run jumps from 6°W to 12°E. The -6..0 and 6..12 northern bands are added in
            // AddAreasWorldHemispheres.
            list._cs.Add( 1937, "World - N hemisphere - 12°E to 18°E", 12.0, 0.0, 18.0, 84.0 ) ;
            list._cs.Add( 1939, "World - N hemisphere - 18°E to 24°E", 18.0, 0.0, 24.0, 84.0 ) ;
            list._cs.Add( 1941, "World - N hemisphere - 24°E to 30°E", 24.0, 0.0, 30.0, 84.0 ) ;
            list._cs.Add( 1943, "World - N hemisphere - 30°E to 36°E", 30.0, 0.0, 36.0, 84.0 ) ;
            list._cs.Add( 1945, "World - N hemisphere - 36°E to 42°E", 36.0, 0.0, 42.0, 84.0 ) ;
            // The southern band with the same longitudes, 102°E to 108°E, uses the next code,
            // 1968, and is added in the other method.
            list._cs.Add( 1967, "World - N hemisphere - 102°E to 108°E", 102.0, 0.0, 108.0, 84.0 ) ;
            list._cs.Add( 1969, "World - N hemisphere - 108°E to 114°E", 108.0, 0.0, 114.0, 84.0 ) ;
            list._cs.Add( 1971, "World - N hemisphere - 114°E to 120°E", 114.0, 0.0, 120.0, 84.0 ) ;
            list._cs.Add( 1973, "World - N hemisphere - 120°E to 126°E", 120.0, 0.0, 126.0, 84.0 ) ;
            list._cs.Add( 1975, "World - N hemisphere - 126°E to 132°E", 126.0, 0.0, 132.0, 84.0 ) ;
            list._cs.Add( 1977, "World - N hemisphere - 132°E to 138°E", 132.0, 0.0, 138.0, 84.0 ) ;
            list._cs.Add( 1979, "World - N hemisphere - 138°E to 144°E", 138.0, 0.0, 144.0, 84.0 ) ;
            list._cs.Add( 1981, "World - N hemisphere - 144°E to 150°E", 144.0, 0.0, 150.0, 84.0 ) ;
            list._cs.Add( 1983, "World - N hemisphere - 150°E to 156°E", 150.0, 0.0, 156.0, 84.0 ) ;
            list._cs.Add( 1985, "World - N hemisphere - 156°E to 162°E", 156.0, 0.0, 162.0, 84.0 ) ;
            list._cs.Add( 1987, "World - N hemisphere - 162°E to 168°E", 162.0, 0.0, 168.0, 84.0 ) ;
            // This run stops at 174°E; the 174°E to 180°E band opens AddAreasWorldHemispheres.
            list._cs.Add( 1989, "World - N hemisphere - 168°E to 174°E", 168.0, 0.0, 174.0, 84.0 ) ;
        }

        /// <summary>
        /// Adds the last northern six-degree band, plus "by country" and "by country and WGS 72BE"
        /// entries that reuse band rectangles under new codes. It also adds three-degree northern
        /// bands, the remaining northern six-degree bands, a few southern bands and
        /// whole-hemisphere rectangles. Like the first method, it only calls Add on list._cs.
        /// </summary>
        internal static void AddAreasWorldHemispheres( ref AreaListTarget list )
        {
            // The east edge is exactly 180.0, so this band closes the run without wrapping.
            list._cs.Add( 1991, "World - N hemisphere - 174°E to 180°E", 174.0, 0.0, 180.0, 84.0 ) ;
            // Same bounds as 1967, 102°E to 108°E; only the code and name differ.
            list._cs.Add( 1993, "World - N hemisphere - 102°E to 108°E - by country and WGS 72BE", 102.0, 0.0, 108.0, 84.0 ) ;
            list._cs.Add( 1994, "World - N hemisphere - 108°E to 114°E - by country and WGS 72BE", 108.0, 0.0, 114.0, 84.0 ) ;
            // Spans every longitude from the equator to 84°N. The north-of-60°N entry 1996 further
            // down is the only rectangle in this file whose north edge is 90.
            list._cs.Add( 1998, "World - N hemisphere - 0°N to 84°N", -180.0, 0.0, 180.0, 84.0 ) ;
            // For each pair present in this file, a "by country" code is its plain band's code
            // plus 127, with identical bounds. For example, 1873 + 127 = 2000, both -180 to -174,
            // and 1899 + 127 = 2026.
            list._cs.Add( 2000, "World - N hemisphere - 180°W to 174°W - by country", -180.0, 0.0, -174.0, 84.0 ) ;
            list._cs.Add( 2002, "World - N hemisphere - 174°W to 168°W - by country", -174.0, 0.0, -168.0, 84.0 ) ;
            list._cs.Add( 2004, "World - N hemisphere - 168°W to 162°W - by country", -168.0, 0.0, -162.0, 84.0 ) ;
            list._cs.Add( 2006, "World - N hemisphere - 162°W to 156°W - by country", -162.0, 0.0, -156.0, 84.0 ) ;
            list._cs.Add( 2008, "World - N hemisphere - 156°W to 150°W - by country", -156.0, 0.0, -150.0, 84.0 ) ;
            list._cs.Add( 2010, "World - N hemisphere - 150°W to 144°W - by country", -150.0, 0.0, -144.0, 84.0 ) ;
            list._cs.Add( 2012, "World - N hemisphere - 144°W to 138°W - by country", -144.0, 0.0, -138.0, 84.0 ) ;
            list._cs.Add( 2014, "World - N hemisphere - 138°W to 132°W - by country", -138.0, 0.0, -132.0, 84.0 ) ;
            list._cs.Add( 2016, "World - N hemisphere - 132°W to 126°W - by country", -132.0, 0.0, -126.0, 84.0 ) ;
            list._cs.Add( 2018, "World - N hemisphere - 126°W to 120°W - by country", -126.0, 0.0, -120.0, 84.0 ) ;
            list._cs.Add( 2020, "World - N hemisphere - 120°W to 114°W - by country", -120.0, 0.0, -114.0, 84.0 ) ;
            list._cs.Add( 2022, "World - N hemisphere - 114°W to 108°W - by country", -114.0, 0.0, -108.0, 84.0 ) ;
            list._cs.Add( 2024, "World - N hemisphere - 108°W to 102°W - by country", -108.0, 0.0, -102.0, 84.0 ) ;
            list._cs.Add( 2026, "World - N hemisphere - 102°W to 96°W - by country", -102.0, 0.0, -96.0, 84.0 ) ;
            list._cs.Add( 2048, "World - N hemisphere - 36°W to 30°W - by country", -36.0, 0.0, -30.0, 84.0 ) ;
            list._cs.Add( 2050, "World - N hemisphere - 30°W to 24°W - by country", -30.0, 0.0, -24.0, 84.0 ) ;
            list._cs.Add( 2052, "World - N hemisphere - 24°W to 18°W - by country", -24.0, 0.0, -18.0, 84.0 ) ;
            list._cs.Add( 2054, "World - N hemisphere - 18°W to 12°W - by country", -18.0, 0.0, -12.0, 84.0 ) ;
            list._cs.Add( 2056, "World - N hemisphere - 12°W to 6°W - by country", -12.0, 0.0, -6.0, 84.0 ) ;
            // West edge 0.0 is the Greenwich meridian; this band runs from 0.0 to 6.0.
            list._cs.Add( 2060, "World - N hemisphere - 0°E to 6°E - by country", 0.0, 0.0, 6.0, 84.0 ) ;
            list._cs.Add( 2064, "World - N hemisphere - 12°E to 18°E - by country", 12.0, 0.0, 18.0, 84.0 ) ;
            list._cs.Add( 2066, "World - N hemisphere - 18°E to 24°E - by country", 18.0, 0.0, 24.0, 84.0 ) ;
            // Three-degree bands span 1.5 degrees either side of the central meridian: CM 012°E
            // gives 10.5 to 13.5. Neighbours share edges exactly, as 13.5 ends one band and starts
            // the next, so these do not overlap.
            list._cs.Add( 2302, "World - N hemisphere - 3-degree CM 012°E", 10.5, 0.0, 13.5, 84.0 ) ;
            list._cs.Add( 2303, "World - N hemisphere - 3-degree CM 015°E", 13.5, 0.0, 16.5, 84.0 ) ;
            list._cs.Add( 2304, "World - N hemisphere - 3-degree CM 018°E", 16.5, 0.0, 19.5, 84.0 ) ;
            list._cs.Add( 2305, "World - N hemisphere - 3-degree CM 021°E", 19.5, 0.0, 22.5, 84.0 ) ;
            list._cs.Add( 2306, "World - N hemisphere - 3-degree CM 024°E", 22.5, 0.0, 25.5, 84.0 ) ;
            // Codes jump from 2306 to 2534 while the central meridian keeps stepping by three,
            // from 024°E to 027°E, so a code cannot be worked out from its meridian.
            list._cs.Add( 2534, "World - N hemisphere - 3-degree CM 027°E", 25.5, 0.0, 28.5, 84.0 ) ;
            list._cs.Add( 2535, "World - N hemisphere - 3-degree CM 030°E", 28.5, 0.0, 31.5, 84.0 ) ;
            list._cs.Add( 2536, "World - N hemisphere - 3-degree CM 033°E", 31.5, 0.0, 34.5, 84.0 ) ;
            list._cs.Add( 2537, "World - N hemisphere - 3-degree CM 036°E", 34.5, 0.0, 37.5, 84.0 ) ;
            list._cs.Add( 2538, "World - N hemisphere - 3-degree CM 039°E", 37.5, 0.0, 40.5, 84.0 ) ;
            list._cs.Add( 2539, "World - N hemisphere - 3-degree CM 042°E", 40.5, 0.0, 43.5, 84.0 ) ;
            list._cs.Add( 2540, "World - N hemisphere - 3-degree CM 045°E", 43.5, 0.0, 46.5, 84.0 ) ;
            list._cs.Add( 2604, "World - N hemisphere - 3-degree CM 048°E", 46.5, 0.0, 49.5, 84.0 ) ;
            list._cs.Add( 2605, "World - N hemisphere - 3-degree CM 051°E", 49.5, 0.0, 52.5, 84.0 ) ;
            list._cs.Add( 2606, "World - N hemisphere - 3-degree CM 054°E", 52.5, 0.0, 55.5, 84.0 ) ;
            list._cs.Add( 2607, "World - N hemisphere - 3-degree CM 057°E", 55.5, 0.0, 58.5, 84.0 ) ;
            // Three codes now carry the 12°E to 18°E northern rectangle: 1937, 2064 and 3464.
            list._cs.Add( 3464, "World - N hemisphere - 12°E to 18°E - by country and WGS 72BE", 12.0, 0.0, 18.0, 84.0 ) ;
            list._cs.Add( 3465, "World - N hemisphere - 18°E to 24°E - by country and WGS 72BE", 18.0, 0.0, 24.0, 84.0 ) ;
            list._cs.Add( 3914, "World - N hemisphere - 3°E to 9°E - by country", 2.66, 1.92, 10.38, 43.74 ) ;

            // Southern bands run from -80.0 up to 0.0, while northern ones run from 0.0 up to
            // 84.0, so a northern band and its southern partner are not mirror images.
            list._cs.Add( 1900, "World - S hemisphere - 102°W to 96°W", -102.0, -80.0, -96.0, 0.0 ) ;
            list._cs.Add( 1901, "World - N hemisphere - 96°W to 90°W", -96.0, 0.0, -90.0, 84.0 ) ;
            list._cs.Add( 1903, "World - N hemisphere - 90°W to 84°W", -90.0, 0.0, -84.0, 84.0 ) ;
            list._cs.Add( 1905, "World - N hemisphere - 84°W to 78°W", -84.0, 0.0, -78.0, 84.0 ) ;
            list._cs.Add( 1907, "World - N hemisphere - 78°W to 72°W", -78.0, 0.0, -72.0, 84.0 ) ;
            list._cs.Add( 1909, "World - N hemisphere - 72°W to 66°W", -72.0, 0.0, -66.0, 84.0 ) ;
            list._cs.Add( 1911, "World - N hemisphere - 66°W to 60°W", -66.0, 0.0, -60.0, 84.0 ) ;
            list._cs.Add( 1913, "World - N hemisphere - 60°W to 54°W", -60.0, 0.0, -54.0, 84.0 ) ;
            list._cs.Add( 1915, "World - N hemisphere - 54°W to 48°W", -54.0, 0.0, -48.0, 84.0 ) ;
            list._cs.Add( 1917, "World - N hemisphere - 48°W to 42°W", -48.0, 0.0, -42.0, 84.0 ) ;
            list._cs.Add( 1919, "World - N hemisphere - 42°W to 36°W", -42.0, 0.0, -36.0, 84.0 ) ;
            // East edge 0.0 meets the 0°E to 6°E southern band below, and the next northern band
            // starts at 6.0.
            list._cs.Add( 1931, "World - N hemisphere - 6°W to 0°W", -6.0, 0.0, 0.0, 84.0 ) ;
            list._cs.Add( 1934, "World - S hemisphere - 0°E to 6°E", 0.0, -80.0, 6.0, 0.0 ) ;
            list._cs.Add( 1935, "World - N hemisphere - 6°E to 12°E", 6.0, 0.0, 12.0, 84.0 ) ;
            list._cs.Add( 1947, "World - N hemisphere - 42°E to 48°E", 42.0, 0.0, 48.0, 84.0 ) ;
            list._cs.Add( 1949, "World - N hemisphere - 48°E to 54°E", 48.0, 0.0, 54.0, 84.0 ) ;
            list._cs.Add( 1951, "World - N hemisphere - 54°E to 60°E", 54.0, 0.0, 60.0, 84.0 ) ;
            list._cs.Add( 1953, "World - N hemisphere - 60°E to 66°E", 60.0, 0.0, 66.0, 84.0 ) ;
            list._cs.Add( 1955, "World - N hemisphere - 66°E to 72°E", 66.0, 0.0, 72.0, 84.0 ) ;
            list._cs.Add( 1957, "World - N hemisphere - 72°E to 78°E", 72.0, 0.0, 78.0, 84.0 ) ;
            list._cs.Add( 1959, "World - N hemisphere - 78°E to 84°E", 78.0, 0.0, 84.0, 84.0 ) ;
            list._cs.Add( 1961, "World - N hemisphere - 84°E to 90°E", 84.0, 0.0, 90.0, 84.0 ) ;
            list._cs.Add( 1963, "World - N hemisphere - 90°E to 96°E", 90.0, 0.0, 96.0, 84.0 ) ;
            list._cs.Add( 1965, "World - N hemisphere - 96°E to 102°E", 96.0, 0.0, 102.0, 84.0 ) ;
            // Southern partner of 1967, with the same longitudes and the code one higher.
            list._cs.Add( 1968, "World - S hemisphere - 102°E to 108°E", 102.0, -80.0, 108.0, 0.0 ) ;
            // North edge 90.0 reaches past the 84.0 cap used by every band here.
            list._cs.Add( 1996, "World - N hemisphere - north of 60°N", -180.0, 60.0, 180.0, 90.0 ) ;
            // Together with 1998, which runs from 0 to 84, this -80 to 0 rectangle makes up
            // exactly the -180..180, -80..84 box of 3391.
            list._cs.Add( 1999, "World - S hemisphere - 0°N to 80°S", -180.0, -80.0, 180.0, 0.0 ) ;
            // The +127 rule holds for southern pairs too: 1900 + 127 = 2027, and 1968 + 127 = 2095
            // further down.
            list._cs.Add( 2027, "World - S hemisphere - 102°W to 96°W - by country", -102.0, -80.0, -96.0, 0.0 ) ;
            list._cs.Add( 2028, "World - N hemisphere - 96°W to 90°W - by country", -96.0, 0.0, -90.0, 84.0 ) ;
            list._cs.Add( 2030, "World - N hemisphere - 90°W to 84°W - by country", -90.0, 0.0, -84.0, 84.0 ) ;
            list._cs.Add( 2032, "World - N hemisphere - 84°W to 78°W - by country", -84.0, 0.0, -78.0, 84.0 ) ;
            list._cs.Add( 2034, "World - N hemisphere - 78°W to 72°W - by country", -78.0, 0.0, -72.0, 84.0 ) ;
            list._cs.Add( 2036, "World - N hemisphere - 72°W to 66°W - by country", -72.0, 0.0, -66.0, 84.0 ) ;
            list._cs.Add( 2038, "World - N hemisphere - 66°W to 60°W - by country", -66.0, 0.0, -60.0, 84.0 ) ;
            list._cs.Add( 2040, "World - N hemisphere - 60°W to 54°W - by country", -60.0, 0.0, -54.0, 84.0 ) ;
            list._cs.Add( 2042, "World - N hemisphere - 54°W to 48°W - by country", -54.0, 0.0, -48.0, 84.0 ) ;
            list._cs.Add( 2044, "World - N hemisphere - 48°W to 42°W - by country", -48.0, 0.0, -42.0, 84.0 ) ;
            list._cs.Add( 2046, "World - N hemisphere - 42°W to 36°W - by country", -42.0, 0.0, -36.0, 84.0 ) ;
            list._cs.Add( 2058, "World - N hemisphere - 6°W to 0°W - by country", -6.0, 0.0, 0.0, 84.0 ) ;
            // 1934 + 127 = 2061; both are the 0°E to 6°E southern band.
            list._cs.Add( 2061, "World - S hemisphere - 0°E to 6°E - by country", 0.0, -80.0, 6.0, 0.0 ) ;
            list._cs.Add( 2062, "World - N hemisphere - 6°E to 12°E - by country", 6.0, 0.0, 12.0, 84.0 ) ;
            list._cs.Add( 2074, "World - N hemisphere - 42°E to 48°E - by country", 42.0, 0.0, 48.0, 84.0 ) ;
            list._cs.Add( 2076, "World - N hemisphere - 48°E to 54°E - by country", 48.0, 0.0, 54.0, 84.0 ) ;
            list._cs.Add( 2078, "World - N hemisphere - 54°E to 60°E - by country", 54.0, 0.0, 60.0, 84.0 ) ;
            list._cs.Add( 2080, "World - N hemisphere - 60°E to 66°E - by country", 60.0, 0.0, 66.0, 84.0 ) ;
            list._cs.Add( 2082, "World - N hemisphere - 66°E to 72°E - by country", 66.0, 0.0, 72.0, 84.0 ) ;
            list._cs.Add( 2084, "World - N hemisphere - 72°E to 78°E - by country", 72.0, 0.0, 78.0, 84.0 ) ;
            list._cs.Add( 2086, "World - N hemisphere - 78°E to 84°E - by country", 78.0, 0.0, 84.0, 84.0 ) ;
            list._cs.Add( 2088, "World - N hemisphere - 84°E to 90°E - by country", 84.0, 0.0, 90.0, 84.0 ) ;
            list._cs.Add( 2090, "World - N hemisphere - 90°E to 96°E - by country", 90.0, 0.0, 96.0, 84.0 ) ;
            list._cs.Add( 2092, "World - N hemisphere - 96°E to 102°E - by country", 96.0, 0.0, 102.0, 84.0 ) ;
            list._cs.Add( 2095, "World - S hemisphere - 102°E to 108°E - by country", 102.0, -80.0, 108.0, 0.0 ) ;

            // The three-degree run resumes here, starting at 58.5, which is the east edge of 2607
            // above, so the chain of shared edges is unbroken.
            list._cs.Add( 2608, "World - N hemisphere - 3-degree CM 060°E", 58.5, 0.0, 61.5, 84.0 ) ;
            list._cs.Add( 2609, "World - N hemisphere - 3-degree CM 063°E", 61.5, 0.0, 64.5, 84.0 ) ;
            // The last three-degree band ends at 67.5, the east edge of CM 066°E, and the method
            // returns after adding it.
            list._cs.Add( 2610, "World - N hemisphere - 3-degree CM 066°E", 64.5, 0.0, 67.5, 84.0 ) ;
        }
    }
}
