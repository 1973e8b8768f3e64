/*
 * Fills an area list passed in by the caller with predefined entries. Each entry has an integer
 * code, a descriptive name and four numbers; going by their ranges, the numbers read as west
 * longitude, south latitude, east longitude and north latitude in decimal degrees. Two internal
 * static methods, G514 and N519, do the work. Each takes the same kind of AreaListTarget by
 * reference and only appends through its _cs field, without reading back or checking what is
 * already there. No integer code appears in both methods. Three entries are flagged by calling
 * MarkDeprecated(true) on the value Add returns.
 */
namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Coordinate System predefined list.
    /// </summary>
    public partial class DRAROVEL_CSAreaList : DRAROVEL_CSAbstractList
    {
        #region internal declarations

        /// <summary>
        /// Appends the first block of entries in source order: Japanese zones and related Japan,
        /// Kazakhstan, Korea, Kuwait, Libya and Latin America regions, then a
        /// Liechtenstein-to-Mozambique run, then further Libya, Mozambique, Malaysia and Morocco
        /// subsets. The ref parameter is never reassigned; only list._cs is used. Calls are not in
        /// code order (1857 is added before 1144), so any order the list ends up in follows these
        /// calls, not the codes.
        /// </summary>
        internal static void G514( ref AreaListTarget list)
        {
            // Boxes here overlap the wider Japan entries further down. A point at longitude 132,
            // latitude 33 lies inside this box (131.95 to 134.81, 32.69 to 34.45), inside 3263
            // (129.3 to 145.87, 30.94 to 45.54), and inside 3957 and several other Japan boxes. A
            // lookup by point alone can therefore match many codes.
            list._cs.Add( 1857, "Japan - zone IV", 131.95, 32.69, 134.81, 34.45 );
            list._cs.Add( 1858, "Japan - zone V", 133.13, 34.13, 135.47, 35.71 );
            list._cs.Add( 1859, "Japan - zone VI", 134.86, 33.4, 136.99, 36.33 );
            list._cs.Add( 1860, "Japan - zone VII", 136.22, 34.51, 137.84, 37.58 );
            list._cs.Add( 1861, "Japan - zone VIII", 137.32, 34.54, 139.91, 38.58 );
            list._cs.Add( 1862, "Japan - zone IX", 138.4, 29.31, 141.11, 37.98 );
            list._cs.Add( 1863, "Japan - zone X", 139.49, 37.73, 142.14, 41.58 );
            list._cs.Add( 1864, "Japan - zone XI", 139.34, 41.34, 141.46, 43.42 );
            list._cs.Add( 1865, "Japan - zone XII", 140.89, 42.15, 143.61, 45.54 );
            list._cs.Add( 1866, "Japan - zone XIII", 142.61, 41.87, 145.87, 44.4 );
            list._cs.Add( 1867, "Japan - zone XIV", 141.2, 24.67, 142.33, 27.8 );
            list._cs.Add( 1868, "Japan - zone XV", 126.63, 26.02, 128.4, 26.91 );
            list._cs.Add( 1869, "Japan - zone XVI", 122.83, 23.98, 125.51, 24.94 );
            list._cs.Add( 1870, "Japan - zone XVII", 131.12, 24.4, 131.38, 26.01 );
            list._cs.Add( 1871, "Japan - zone XVIII", 136.02, 20.37, 136.16, 20.48 );
            list._cs.Add( 2405, "Kazakhstan - Caspian Sea", 48.9, 41.15, 53.15, 46.97 );
            // This box is exactly the enclosing box of zones XV, XVI and XVII. West 122.83 and
            // south 23.98 come from XVI, east 131.38 from XVII, and north 26.91 from XV.
            list._cs.Add( 2408, "Japan - Okinawa", 122.83, 23.98, 131.38, 26.91 );
            // Degree-minute bounds in names are stored as decimals: 43°20' is 43 + 20/60 = 43.33,
            // the south bound here. The east and north bounds (145.87, 44.4) match zone XIII's.
            list._cs.Add( 2437, "Japan - north of 43°20'N; 145°E to 146°E", 145, 43.33, 145.87, 44.4 );
            // 42°40' becomes 42 + 40/60 ≈ 42.67, used as the north bound. The south bound 41.87
            // matches zone XIII's.
            list._cs.Add( 2448, "Japan - south of 42°40'N; 143°E to 144°E", 143, 41.87, 143.76, 42.67 );
            list._cs.Add( 2526, "Japan - onshore mainland south of 31°20'N", 130.14, 30.94, 131.19, 31.34 );
            list._cs.Add( 2786, "Libya - Mabruk", 17.13, 29.61, 17.51, 30.07 );
            list._cs.Add( 2956, "Kuwait - north of 29.25°N", 46.54, 29.1, 48.42, 30.09 );
            list._cs.Add( 2957, "Kuwait - south of 29.25°N", 46.54, 28.53, 48.48, 29.45 );
            list._cs.Add( 2987, "Libya - Amal", 20.8, 29.1, 21.4, 29.8 );
            // Western-hemisphere longitudes are negative. With -174.6 less than -170.66 the box
            // runs normally west to east over 3.94 degrees.
            list._cs.Add( 3196, "Kiribati - Phoenix Islands", -174.6, -4.76, -170.66, -2.68 );
            list._cs.Add( 3201, "Johnston Island", -169.59, 16.67, -169.47, 16.79 );
            list._cs.Add( 3263, "Japan - onshore mainland", 129.3, 30.94, 145.87, 45.54 );
            list._cs.Add( 3264, "Kenya - onshore", 33.9, -4.72, 41.91, 4.63 );
            list._cs.Add( 3265, "Korea, Democratic People's Republic of (North Korea) - onshore", 124.27, 37.62, 130.75, 43.01 );
            list._cs.Add( 3266, "Korea, Republic of (South Korea) - onshore", 124.53, 33.14, 131.01, 38.64 );
            list._cs.Add( 3267, "Kuwait - onshore", 46.54, 28.53, 48.48, 30.09 );
            list._cs.Add( 3268, "Latvia - onshore", 20.87, 55.67, 28.24, 58.09 );
            list._cs.Add( 3269, "Lebanon - onshore", 35.04, 33.06, 36.63, 34.65 );
            list._cs.Add( 3270, "Liberia - onshore", -11.52, 4.29, -7.36, 8.52 );
            list._cs.Add( 3418, "Latin America - SIRGAS 2000 by country", -122.19, -59.87, -25.28, 32.72 );
            // A south bound of 0 limits these strips to the northern hemisphere. The 6-degree
            // strips share edges, so -78 is both this strip's east bound and 3422's west bound.
            list._cs.Add( 3421, "Latin America - 84°W to 78°West; N hemisphere and SIRGAS by country", -84, 0, -78, 19.54 );
            list._cs.Add( 3422, "Latin America - 78°W to 72°West; N hemisphere and SIRGAS by country", -78, 0, -72, 15.04 );
            list._cs.Add( 3427, "Latin America - 96°W to 90°W; N hemisphere and SIRGAS 2000 by country", -96, 0, -90, 26 );
            // The east bound of -83.99 reaches 0.01 degree past 3421's west bound of -84. A point
            // at longitude -83.995 therefore falls in both strips.
            list._cs.Add( 3428, "Latin America - 90°W to 84°W; N hemisphere and SIRGAS 2000 by country", -90, 0, -83.99, 25.77 );
            list._cs.Add( 3477, "Libya - Cyrenaica", 22.49, 32, 23, 32.8 );
            list._cs.Add( 3720, "Korea, Republic of (South Korea) - 130°E to 132°E onshore", 130.71, 37.39, 131.01, 37.62 );
            list._cs.Add( 3721, "Korea, Republic of (South Korea) - 126°E to 128°E Jeju", 126.09, 33.14, 127.01, 33.61 );
            list._cs.Add( 3730, "Korea, Republic of (South Korea) - 126°E to 128°E mainland", 126, 33.96, 128, 38.33 );
            list._cs.Add( 3739, "Korea, Republic of (South Korea) - mainland", 125.75, 33.96, 129.65, 38.64 );
            list._cs.Add( 3748, "Latin America - 120°W to 114°W", -120, 15.01, -114, 32.72 );
            list._cs.Add( 3756, "Latin America - 114°W to 108°W", -114, 15.09, -108, 32.27 );
            list._cs.Add( 3759, "Latin America - 108°W to 102°W", -108, 14.05, -102, 31.79 );
            list._cs.Add( 3763, "Latin America - 102°W to 96°W", -102.01, 12.3, -96, 29.81 );
            list._cs.Add( 3941, "Libya - east of 24°E", 24, 19.99, 26.21, 33.6 );
            list._cs.Add( 3950, "Libya - 12°E to 18°E", 12, 22.51, 18, 35.23 );
            // This strip runs 17.99 to 24.01, overlapping 3950 (ending at 18) and 3941 (starting
            // at 24) by 0.01 degree on each side.
            list._cs.Add( 3951, "Libya - 18°E to 24°E", 17.99, 19.5, 24.01, 35.03 );
            list._cs.Add( 3957, "Japan - onshore", 122.83, 20.37, 154.05, 45.54 );
            list._cs.Add( 3995, "Japan - onshore mainland and adjacent islands", 128.31, 30.18, 145.87, 45.54 );
            list._cs.Add( 4163, "Japan excluding northern main province", 122.38, 17.09, 157.65, 46.05 );
            list._cs.Add( 4165, "Japan - onshore mainland excluding eastern main province", 129.3, 30.94, 145.87, 45.54 );
            list._cs.Add( 4166, "Japan - onshore - Honshu, Shikoku, Kyushu", 129.3, 30.94, 142.14, 41.58 );
            list._cs.Add( 4168, "Japan - onshore - Hokkaido", 139.7, 41.34, 145.87, 45.54 );
            list._cs.Add( 4170, "Japan - northern Honshu", 135.42, 34.84, 142.14, 41.58 );
            list._cs.Add( 4194, "Japan onshore excluding northern main province", 122.83, 20.37, 154.05, 45.54 );
            // 70°01'E is 70 + 1/60 ≈ 70.0167. It is rounded to 70.02 as this entry's east bound
            // and to 70.01 as 4386's west bound, so the neighbours overlap by 0.01. The same
            // pattern repeats at 73°01', 76°01' and 79°01'.
            list._cs.Add( 4385, "Kyrgyzstan - west of 70°01'E", 69.24, 39.51, 70.02, 40.22 );
            list._cs.Add( 4386, "Kyrgyzstan - 70°01'E to 73°01'E", 70.01, 39.19, 73.02, 42.83 );
            list._cs.Add( 4387, "Kyrgyzstan - 73°01'E to 76°01'E", 73.01, 39.35, 76.02, 43.22 );
            list._cs.Add( 4388, "Kyrgyzstan - 76°01'E to 79°01'E", 76.01, 40.35, 79.02, 43 );
            list._cs.Add( 4389, "Kyrgyzstan - east of 79°01'E", 79.01, 41.66, 80.29, 42.8 );
            // The numbers are identical to 3418's box under a different code and name, so a box
            // alone does not identify an entry.
            list._cs.Add( 4530, "Latin America - Central America and South America", -122.19, -59.87, -25.28, 32.72 );
            list._cs.Add( 4542, "Kosovo", 19.97, 41.85, 21.8, 43.25 );

            // Country-wide boxes such as these contain the subset entries added later. Lithuania's
            // 19.02 to 26.82 east-west range, for example, encloses 3272's 20.86 to 26.82.
            list._cs.Add( 1144, "Liechtenstein", 9.47, 47.05, 9.64, 47.28 );
            list._cs.Add( 1145, "Lithuania", 19.02, 53.89, 26.82, 56.45 );
            list._cs.Add( 1146, "Luxembourg", 5.73, 49.44, 6.53, 50.19 );

            list._cs.Add( 1149, "Madagascar - onshore and nearshore", 42.53, -26.59, 51.03, -11.69 );
            list._cs.Add( 1150, "Malawi", 32.68, -17.14, 35.93, -9.37 );
            list._cs.Add( 1151, "Malaysia", 98.02, 0.85, 119.61, 7.81 );
            list._cs.Add( 1152, "Maldives", 69.29, -3.47, 77.08, 8.1 );
            list._cs.Add( 1153, "Mali", -12.25, 10.14, 4.26, 25.01 );
            list._cs.Add( 1154, "Malta", 13.41, 34.49, 18.06, 36.56 );
            list._cs.Add( 1155, "Marshall Islands", 157.47, 1.77, 175.52, 17.88 );
            list._cs.Add( 1156, "Martinique", -62.82, 14.08, -57.52, 16.36 );
            list._cs.Add( 1157, "Mauritania", -20.04, 14.72, -4.8, 27.3 );
            list._cs.Add( 1158, "Mauritius", 53.8, -23.81, 67.05, -8.43 );
            list._cs.Add( 1159, "Mayotte", 43.68, -14.49, 46.7, -11.33 );
            list._cs.Add( 1160, "Mexico", -122.19, 12.1, -84.64, 32.72 );
            list._cs.Add( 1161, "Micronesia", 135.27, -1.19, 165.68, 13.43 );
            list._cs.Add( 1162, "Moldova", 26.63, 45.44, 30.13, 48.47 );
            list._cs.Add( 1163, "Monaco", 7.39, 42.94, 7.76, 43.77 );
            list._cs.Add( 1164, "Mongolia", 87.76, 41.58, 119.94, 52.15 );
            list._cs.Add( 1165, "Montserrat", -63.05, 15.84, -61.82, 17.04 );
            list._cs.Add( 1166, "Morocco", -13.86, 27.66, -1.01, 36.00 );
            list._cs.Add( 1167, "Mozambique", 30.21, -27.71, 43.03, -10.09 );
            list._cs.Add( 1329, "Mozambique - south", 31.29, -26.87, 35.65, -19.84 );

            list._cs.Add( 1470, "Libya - west of 10°E", 9.31, 25.37, 10.01, 30.49 );
            list._cs.Add( 1479, "Libya - west of 12°E onshore", 9.31, 23.51, 12, 33.23 );
            list._cs.Add( 1482, "Libya - west of 15°E onshore", 9.31, 22.61, 15, 33.23 );
            list._cs.Add( 1540, "Mozambique - onshore west of 36°E", 30.21, -26.87, 36, -11.41 );
            list._cs.Add( 1541, "Mozambique - onshore east of 36°E", 35.99, -18.98, 40.9, -10.42 );
            list._cs.Add( 1690, "Malaysia - West Malaysia - onshore", 99.59, 1.21, 104.6, 6.72 );
            list._cs.Add( 1691, "Malaysia - West Malaysia - onshore west of 102°E", 99.59, 2.29, 102.01, 6.72 );
            list._cs.Add( 1692, "Malaysia - West Malaysia - east of 102°E", 102, 1.21, 105.82, 7.81 );
            list._cs.Add( 1703, "Morocco - north of 31.5°N", -9.85, 31.49, -1.01, 35.97 );
            // MarkDeprecated(true) is applied to the value Add returns, so the entry is added
            // first and then flagged, and stays in the list. Both this entry and 1705 cover bands
            // that 2787, added in N519 without a flag, also spans (27.66 to 31.51).
            list._cs.Add( 1704, "Morocco - 27.9°N to 31.5°N", -13, 27.9, -3.5, 31.5 ).MarkDeprecated( true );
            list._cs.Add( 1705, "Morocco - south of 27.9°N", -17, 21.06, -8.67, 27.9 ).MarkDeprecated( true );
        }

        /// <summary>
        /// Appends the second block in source order: remaining Mozambique, Madagascar, Malaysia,
        /// Libya, Morocco, Mauritania, Micronesia and other M entries, then New Caledonia, New
        /// Zealand, Netherlands, Namibia and Myanmar. Like G514, it only calls Add on list._cs and
        /// never reassigns list. No code added here is also added by G514.
        /// </summary>
        internal static void N519(ref AreaListTarget list)
        {

            // South, east and north bounds (-27.71, 43.03, -10.09) are the same as 1167
            // Mozambique's. Only the west bound differs: 32.64 here against 30.21.
            list._cs.Add( 1726, "Mozambique - offshore", 32.64, -27.71, 43.03, -10.09 );
            list._cs.Add( 1848, "Madagascar - nearshore - west of 48°E", 42.53, -26.59, 48, -13 );
            list._cs.Add( 1849, "Madagascar - nearshore - east of 48°E", 48, -24.21, 51.03, -11.69 );
            list._cs.Add( 1851, "Malaysia - East Malaysia onshore", 109.54, 0.85, 119.33, 7.41 );
            // The lettered bands overlap in latitude. A ends north at -23.91 while B starts south
            // at -24.91, a one-degree overlap; B's north -19.74 and C's south -19.91 overlap by
            // 0.17.
            list._cs.Add( 2350, "Mozambique - A", 31.91, -26.87, 34.5, -23.91 );
            list._cs.Add( 2351, "Mozambique - B", 31.29, -24.91, 35.65, -19.74 );
            list._cs.Add( 2352, "Mozambique - C", 30.21, -19.91, 39.18, -14.01 );
            list._cs.Add( 2353, "Mozambique - D", 34.36, -16.94, 40.9, -10.42 );
            list._cs.Add( 2780, "Malaysia - East Malaysia - offshore SCS", 109.31, 1.56, 117.31, 7.67 );
            list._cs.Add( 2785, "Libya - Murzuq and En Naga", 18.37, 27.32, 18.72, 27.67 );
            list._cs.Add( 2787, "Morocco - south of 31.5°N", -13.24, 27.66, -3.59, 31.51 );
            list._cs.Add( 2967, "Mauritania - north coast", -17.08, 19.37, -15.88, 21.34 );
            list._cs.Add( 2968, "Mauritania - central coast", -16.57, 16.81, -15.59, 19.41 );
            list._cs.Add( 2969, "Mauritania - east of 6°W", -6, 15.49, -4.8, 25.74 );
            list._cs.Add( 2970, "Mauritania - 12°W to 6°W", -12, 14.75, -6, 27.3 );
            list._cs.Add( 2971, "Mauritania - west of 12°W onshore", -17.08, 14.72, -12, 23.46 );
            list._cs.Add( 2972, "Mauritania - Nouakchutt", -16.11, 17.89, -15.83, 18.25 );
            list._cs.Add( 3108, "Micronesia - Yap Islands", 137.99, 9.39, 138.27, 9.69 );
            list._cs.Add( 3142, "Libya - Sirte NC192", 21.25, 27.5, 21.59, 28.07 );
            list._cs.Add( 3192, "Micronesia - Kosrae (Kusaie)", 162.85, 5.21, 163.1, 5.43  );
            list._cs.Add( 3202, "Midway Islands - Sand and Eastern Islands", -177.45, 28.13, -177.31, 28.28 );
            list._cs.Add( 3209, "Mauritius - mainland", 57.25, -20.57, 57.85, -19.94 );
            list._cs.Add( 3271, "Libya - onshore", 9.31, 19.5, 25.21, 33.23 );
            list._cs.Add( 3272, "Lithuania - onshore", 20.86, 53.89, 26.82, 56.45 );
            list._cs.Add( 3273, "Madagascar - onshore", 43.18, -25.64, 50.56, -11.89 );
            list._cs.Add( 3274, "Maldives - onshore", 72.81, -0.69, 73.69, 7.08 );
            list._cs.Add( 3275, "Malta - onshore", 14.27, 35.74, 14.63, 36.05 );
            list._cs.Add( 3276, "Martinique - onshore", -61.29, 14.35, -60.76, 14.93 );
            list._cs.Add( 3277, "Mauritania - onshore", -17.08, 14.72, -4.8, 27.3 );
            list._cs.Add( 3278, "Mexico - onshore", -118.47, 14.51, -86.68, 32.72 );
            list._cs.Add( 3279, "Montserrat - onshore", -62.29, 16.62, -62.08, 16.87 );

            list._cs.Add( 1174, "New Caledonia", 156.25, -26.45, 174.28, -14.83 );
            // Here the first longitude (160.6) is greater than the third (-171.2). Read west to
            // east, the box crosses the 180° meridian: 180 - 160.6 = 19.4 degrees, plus 180 -
            // 171.2 = 8.8 degrees, a span of 28.2 degrees. Code that compares bounds as plain
            // minimum and maximum would read it as the 331.8-degree complement.
            list._cs.Add( 1175, "New Zealand", 160.6, -55.95, -171.2, -25.88 );
            list._cs.Add( 1275, "Netherlands - onshore", 3.2, 50.75, 7.22, 53.7 );
            list._cs.Add( 1315, "Mozambique - west - Tete province", 30.21, -17.76, 35.37, -14.01 );
            list._cs.Add( 1454, "Namibia - Walvis Bay", 14.35, -23.15, 14.6, -22.68 );
            list._cs.Add( 1500, "New Zealand - North Island", 171.99, -41.67, 178.63, -34.1 );
            list._cs.Add( 1501, "New Zealand - South Island", 166.37, -46.86, 174.46, -40.44 );
            list._cs.Add( 1502, "New Zealand - offshore 162°E to168°E", 162.00, -55.89, 168.00, -39.68 );
            list._cs.Add( 1503, "New Zealand - offshore 168°E to 174°E", 168.00, -55.95, 174, -30.78 );
            // 180 is the largest longitude in this method. Land east of it, such as 2889 and 3557,
            // is given with negative longitudes instead.
            list._cs.Add( 1504, "New Zealand - offshore 174°E to 180°E", 174, -54.32, 180, -26.42 );
            list._cs.Add( 1630, "Netherlands - offshore", 2.53, 51.45, 6.41, 55.77 );
            list._cs.Add( 1664, "Myanmar (Burma) - onshore west of 96°E", 92.2, 15.66, 96.01, 27.14 );
            list._cs.Add( 1822, "Namibia - offshore", 8.24, -30.64, 16.46, -17.24 );
            list._cs.Add( 1838, "Namibia - west of 12°E", 11.66, -18.53, 12, -17.15 );
            list._cs.Add( 1839, "Namibia - 12°E to 14°E", 12, -21.9, 14.01, -16.95 );
            list._cs.Add( 1840, "Namibia - 14°E to 16°E", 14, -28.3, 16, -17.38 );
            list._cs.Add( 1841, "Namibia - 16°E to 18°E", 15.99, -28.83, 18.01, -17.38 );
            list._cs.Add( 1842, "Namibia - 18°E to 20°E", 18, -28.97, 20, -17.38 );
            list._cs.Add( 1843, "Namibia - 20°E to 22°E", 19.99, -22.01, 22, -17.85 );
            list._cs.Add( 1844, "Namibia - 22°E to 24°E", 21.99, -18.49, 24, -17.52 );
            list._cs.Add( 1845, "Namibia - east of 24°E", 24, -18.18, 25.27, -17.47 );
            list._cs.Add( 2293, "Myanmar (Burma) - onshore south of 15°N", 97.74, 9.78, 99.66, 15 );
            list._cs.Add( 2361, "Myanmar (Burma) - Moattama area", 93.94, 9.48, 99.66, 17.87 );
            list._cs.Add( 2813, "New Caledonia - Ouvea", 166.44, -20.77, 166.71, -20.34 );
            list._cs.Add( 2814, "New Caledonia - Lifou", 166.98, -21.24, 167.52, -20.62 );
            list._cs.Add( 2819, "New Caledonia - Mare", 167.75, -21.71, 168.19, -21.32 );
            list._cs.Add( 2820, "New Caledonia - Ile des Pins", 167.36, -22.73, 167.61, -22.49 );
            list._cs.Add( 2821, "New Caledonia - Belep", 163.54, -19.85, 163.75, -19.5 );
            list._cs.Add( 2822, "New Caledonia - Grande Terre", 163.92, -22.45, 167.09, -20.03 );
            list._cs.Add( 2823, "New Caledonia - Grande Terre - Noumea", 166.35, -22.37, 166.54, -22.19 );
            // Both longitudes are negative and the first (-177.25) is smaller than the third
            // (-175.54), so this box does not wrap. It spans 1.71 degrees just east of 180°.
            list._cs.Add( 2889, "New Zealand - Chatham Islands group", -177.25, -44.64, -175.54, -43.3 );
            list._cs.Add( 3282, "Myanmar (Burma) - onshore", 92.2, 9.78, 101.17, 28.55 );
            list._cs.Add( 3283, "Namibia - onshore", 11.66, -28.97, 25.27, -16.95 );
            // The name repeats 1275's, but the box differs (3.33 to 7.3 against 3.2 to 7.22). Both
            // codes are added, and only this one is flagged deprecated.
            list._cs.Add( 3284, "Netherlands - onshore", 3.33, 50.78, 7.3, 53.6 ).MarkDeprecated( true );
            list._cs.Add( 3285, "New Zealand - onshore and nearshore", 165.87, -47.65, 179.27, -33.89 );
            list._cs.Add( 3344, "New Zealand - South and Stewart Islands", 166.37, -47.33, 174.46, -40.44 );
            list._cs.Add( 3430, "New Caledonia - Belep, Grande Terre, Ile des Pins, Loyalty Islands", 163.54, -22.73, 168.19, -19.5 );
            list._cs.Add( 3431, "New Caledonia - west of 162°E", 156.25, -26.03, 162.01, -15.34 );
            list._cs.Add( 3432, "New Caledonia - 162°E to 168°E", 162, -26.45, 168, -14.83 );
            list._cs.Add( 3433, "New Caledonia - east of 168°E", 168, -25.95, 174.28, -19.75 );
            list._cs.Add( 3434, "New Caledonia - Mare - west of 168°E", 167.75, -21.71, 168, -21.32 );
            list._cs.Add( 3435, "New Caledonia - Mare - east of 168°E", 168, -21.71, 168.19, -21.35 );
            // Another wrapping box. From 155 east through 180 to -170 covers 25 + 10 = 35 degrees
            // of longitude, and latitude runs -60 to -25.
            list._cs.Add( 3508, "New Zealand - offshore Pacific Ocean, Southern Ocean", 155.00, -60.00, -170.00, -25.00 );
            list._cs.Add( 3554, "New Zealand - Snares and Auckland Islands", 165.55, -51.13, 166.93, -47.8 );
            list._cs.Add( 3555, "New Zealand - Campbell Island", 168.65, -52.83, 169.6, -52.26 );
            list._cs.Add( 3556, "New Zealand - Antipodes and Bounty Islands", 178.4, -49.92, 179.37, -47.54 );
            list._cs.Add( 3557, "New Zealand - Raoul and Kermadec Islands", -179.07, -31.56, -177.62, -29.03 );
            // The box is identical to 1175 New Zealand's, including the wrap from 160.6 across
            // 180° to -171.2.
            list._cs.Add( 3593, "New Zealand - offshore", 160.6, -55.95, -171.2, -25.88 );
            // The entries from here on are nested inside 1500's North Island box. This one (172.61
            // to 174.83, -36.41 to -34.36) lies within 171.99 to 178.63, -41.67 to -34.1.
            list._cs.Add( 3762, "New Zealand - North Island - One Tree vcrs", 172.61, -36.41, 174.83, -34.36 );
            list._cs.Add( 3764, "New Zealand - North Island - Auckland vcrs", 174, -37.67, 176.17, -36.12 );
            list._cs.Add( 3768, "New Zealand - North Island - Moturiki vcrs", 174.57, -40.59, 177.26, -37.52 );
            list._cs.Add( 3769, "New Zealand - North Island - Taranaki vcrs", 173.68, -39.92, 174.95, -38.41 );
            list._cs.Add( 3771, "New Zealand - North Island - Gisborne vcrs", 176.41, -39.04, 178.63, -37.49 );
            list._cs.Add( 3772, "New Zealand - North Island - Hawkes Bay mc Napier vcrs", 175.8, -40.57, 178.07, -38.87 );
            list._cs.Add( 3773, "New Zealand - North Island - Wellington vcrs", 174.52, -41.67, 176.56, -40.12 );
            // This box sits inside 3773's: longitude 174.52 to 175.36 is within 174.52 to 176.56,
            // and latitude -41.5 to -40.91 is within -41.67 to -40.12.
            list._cs.Add( 3774, "New Zealand - North Island - Wellington mc", 174.52, -41.5, 175.36, -40.91 );
            list._cs.Add( 3775, "New Zealand - North Island - Wairarapa mc", 175.01, -41.67, 176.55, -40.29 );
            list._cs.Add( 3776, "New Zealand - North Island - Wanganui mc", 174.4, -40.97, 176.27, -39.46 );
            list._cs.Add( 3777, "New Zealand - North Island - Taranaki mc", 173.68, -39.78, 175.44, -38.4 );
            list._cs.Add( 3778, "New Zealand - North Island - Tuhirangi mc", 174.88, -39.55, 176.33, -38.87 );
            list._cs.Add( 3779, "New Zealand - North Island - Bay of Plenty mc", 175.75, -39.13, 177.23, -37.22 );
            list._cs.Add( 3780, "New Zealand - North Island - Poverty Bay mc", 176.73, -39.04, 178.63, -37.49 );
            list._cs.Add( 3781, "New Zealand - North Island - Mount Eden mc", 171.99, -39.01, 176.12, -34.1 );
            // South Island entries nest in 1501 in the same way. This box's north bound of -40.44
            // equals 1501's, and its west bound of 172.16 lies east of 1501's 166.37.
            list._cs.Add( 3782, "New Zealand - South Island - Collingwood mc", 172.16, -41.22, 173.13, -40.44 );
            list._cs.Add( 3783, "New Zealand - South Island - Karamea mc", 171.96, -41.49, 172.7, -40.75 );
            list._cs.Add( 3784, "New Zealand - South Island - Nelson mc", 172.4, -42.18, 174.08, -40.66 );
            list._cs.Add( 3785, "New Zealand - South Island - Marlborough mc", 172.95, -42.65, 174.46, -40.85 );
            list._cs.Add( 3786, "New Zealand - South Island - Buller mc", 171.27, -42.19, 172.41, -41.42 );
            // Last entry appended. Nothing is returned; the caller sees the additions only through
            // the list it passed in.
            list._cs.Add( 3787, "New Zealand - South Island - Grey mc", 171.15, -42.74, 172.75, -41.5 );
        }

        #endregion
    }//~class
} // END NAMESPACE
