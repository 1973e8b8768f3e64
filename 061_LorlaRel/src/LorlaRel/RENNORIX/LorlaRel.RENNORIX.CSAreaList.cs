/*
 * Fills an area list with fixed rows. Each row pairs an integer code and a descriptive name with a
 * four-number bounding box in decimal degrees. Two static methods do the work, and both receive
 * the same kind of AreaListTarget by reference and call Add on its _cs member once per row. T51n
 * resumes at code 3383, right after l51w stops at 3382, and no code appears in both methods.
 * Neither method branches or reads other input, so the collection behind list._cs is the only
 * state they touch. A few rows chain MarkDeprecated(true) onto whatever Add returns, which flags
 * that entry as it is inserted.
 */
namespace LorlaRel.RENNORIX {
    public partial class DRAROVEL_CSAreaList : DRAROVEL_CSAbstractList {
        /// <summary>
        /// Adds the Japanese grid cells, Jordan through Libya, Morocco, Mozambique, Mayotte, a
        /// Mexican offshore area and most West Malaysian states. The rows show the argument order:
        /// code, name, west longitude, south latitude, east longitude, north latitude. South and
        /// west are negative, as in Lesotho's latitudes of -30.66 and -28.57. The list parameter is
        /// only used to reach _cs and is never reassigned.
        /// </summary>
        internal static void l51w(ref DRAROVEL_CSAreaList.AreaListTarget list) {
            // Minute bounds in the names become two-decimal degrees rounded outward. 38°40'N is
            // 38.6667, stored as the north bound 38.67, and the 38°N south edge is stored as 37.99
            // rather than 38. A cell can also be narrowed from its nominal degree, as with the
            // 139.11 west edge here instead of 139.
            list._cs.Add(2462, "Japan - 38°N to 38°40\'N; 139°E to 140°E", 139.11, 37.99, 140d, 38.67);
            list._cs.Add(2463, "Japan - 38°N to 38°40\'N; 140°E to 141°E", 140d, 37.99, 141d, 38.67);
            list._cs.Add(2464, "Japan - 38°N to 38°40\'N; 141°E to 142°E", 141d, 38.08, 141.62, 38.67);
            list._cs.Add(2465, "Japan - 37°20\'N to 38°N; 136°E to 137°E", 136.67, 37.33, 137d, 37.47);
            list._cs.Add(2466, "Japan - 37°20\'N to 38°N; 137°E to 138°E", 137d, 37.33, 137.43, 37.58);
            list._cs.Add(2467, "Japan - 37°20\'N to 38°N; 138°E to 139°E", 138.39, 37.33, 139d, 37.97);
            list._cs.Add(2468, "Japan - 37°20\'N to 38°N; 139°E to 140°E", 139d, 37.33, 140d, 38d);
            list._cs.Add(2469, "Japan - 37°20\'N to 38°N; 140°E to 141°E", 140d, 37.33, 141d, 38d);
            list._cs.Add(2470, "Japan - 37°20\'N to 38°N; 141°E to 142°E", 141d, 37.33, 141.11, 37.87);
            // Codes are not added in ascending order: 2515 comes before 2516-2523, and 2471-2514
            // are added later in this method. Nothing in these methods sorts them.
            list._cs.Add(2515, "Japan - 33°20\'N to 34°N; 136°E to 137°E", 136d, 33.54, 136.34, 34d);
            list._cs.Add(2516, "Japan - 32°40\'N to 33°20\'N; 129°E to 130°E", 129.3, 32.51, 130d, 33.34);
            list._cs.Add(2517, "Japan - 32°40\'N to 33°20\'N; 130°E to 131°E", 130d, 32.66, 131d, 33.34);
            list._cs.Add(2518, "Japan - 32°40\'N to 33°20\'N; 131°E to 132°E", 131d, 32.66, 132d, 33.34);
            list._cs.Add(2519, "Japan - 32°40\'N to 33°20\'N; 132°E to 133°E", 132d, 32.69, 133d, 33.34);
            list._cs.Add(2520, "Japan - 32°40\'N to 33°20\'N; 133°E to 134°E", 133d, 32.7, 134d, 33.34);
            // A cell can be far smaller than its name suggests. 2521 spans only 134 to 134.27 east
            // and 33.19 to 33.34 north.
            list._cs.Add(2521, "Japan - 32°40\'N to 33°20\'N; 134°E to 135°E", 134d, 33.19, 134.27, 33.34);
            list._cs.Add(2522, "Japan - 32°N to 32°40\'N; 129°54\'E to 131°E", 129.89, 31.99, 131d, 32.67);
            list._cs.Add(2523, "Japan - 32°N to 32°40\'N; 131°E to 132°E", 131d, 31.99, 131.91, 32.67);
            list._cs.Add(3200, "Japan - Iwo Jima", 141.2, 24.67, 141.42, 24.89);
            // Add's return value must expose MarkDeprecated(bool) for this chain to compile. The
            // row is still added to _cs before the flag is set on it.
            list._cs.Add(3203, "Japan - Minamitori-shima (Marcus Island)", 153.95, 24.26, 154.01, 24.32).MarkDeprecated(true);
            list._cs.Add(1130, "Jordan", 34.88, 29.18, 39.31, 33.38);
            list._cs.Add(1131, "Kazakhstan", 46.49, 40.59, 87.35, 55.45);
            list._cs.Add(1132, "Kenya", 33.9, -4.9, 44.28, 4.63);
            // Kiribati crosses the 180° meridian, so its west bound of 167.81 is larger than its
            // east bound of -146.82. Read eastward across 180°, the box is (180 - 167.81) + (180 -
            // 146.82) = 45.37° wide, and any code that assumes west <= east would misread this
            // row.
            list._cs.Add(1133, "Kiribati", 167.81, -13.84, -146.82, 7.92);
            list._cs.Add(1134, "Korea, Democratic People\'s Republic of (North Korea)", 123.54, 37.1, 132.82, 43.01);
            list._cs.Add(1135, "Korea, Republic of (South Korea)", 122.71, 28.6, 134.28, 40.27);
            list._cs.Add(1136, "Kuwait", 46.54, 28.53, 49.53, 30.09);
            list._cs.Add(1137, "Kyrgyzstan", 69.24, 39.19, 80.29, 43.22);
            list._cs.Add(1138, "Laos", 100.09, 13.92, 107.64, 22.5);
            list._cs.Add(1139, "Latvia", 19.06, 55.67, 28.24, 58.09);
            list._cs.Add(1140, "Lebanon", 33.75, 33.06, 36.63, 34.84);
            list._cs.Add(1141, "Lesotho", 27.01, -30.66, 29.46, -28.57);
            list._cs.Add(1142, "Liberia", -13.59, 1.02, -7.36, 8.52);
            list._cs.Add(1143, "Libya", 9.31, 19.5, 26.21, 35.23);
            // Boxes can nest. Kuwait City (47.78-48.16 E, 29.17-29.45 N) lies wholly inside the
            // Kuwait box 1136 (46.54-49.53 E, 28.53-30.09 N), so one point can fall within several
            // codes.
            list._cs.Add(1310, "Kuwait - Kuwait City", 47.78, 29.17, 48.16, 29.45);
            // The onshore Libya strips are 2° wide and share edges at even degrees; for example,
            // 12d ends 1471 and starts 1472. 1474's east edge of 18.01 runs 0.01° past 1475's west
            // edge of 18d.
            list._cs.Add(1471, "Libya - 10°E to 12°E onshore", 10d, 23.51, 12d, 33.23);
            list._cs.Add(1472, "Libya - 12°E to 14°E onshore", 12d, 22.8, 14d, 33.06);
            list._cs.Add(1473, "Libya - 14°E to 16°E onshore", 14d, 22.61, 16d, 32.79);
            list._cs.Add(1474, "Libya - 16°E to 18°E onshore", 16d, 22.51, 18.01, 31.34);
            list._cs.Add(1475, "Libya - 18°E to 20°E onshore", 18d, 21.54, 20d, 32.17);
            list._cs.Add(1476, "Libya - 20°E to 22°E onshore", 20d, 20.54, 22d, 33d);
            list._cs.Add(1477, "Libya - 22°E to 24°E onshore", 22d, 19.5, 24d, 32.97);
            list._cs.Add(1478, "Libya - east of 24°E onshore", 24d, 19.99, 25.21, 32.15);
            // 1480 is the union of strips 1472-1474. Its west 12d and north 33.06 come from 1472,
            // and its south 22.51 and east 18.01 come from 1474. 1481 starts at 17.99, so it
            // overlaps 1480 by 0.02° of longitude.
            list._cs.Add(1480, "Libya - 12°E to 18°E onshore", 12d, 22.51, 18.01, 33.06);
            list._cs.Add(1481, "Libya - 18°E to 24°E onshore", 17.99, 19.5, 24d, 33d);
            // The Japan grid resumes after the Libya rows. Each full cell is 1° wide and 20' tall,
            // for example 36.66 to 37.34, which is 36.6667 and 37.3333 each pushed out by about
            // 0.01.
            list._cs.Add(2471, "Japan - 36°40\'N to 37°20\'N; 136°E to 137°E", 136.58, 36.66, 137d, 37.34);
            list._cs.Add(2472, "Japan - 36°40\'N to 37°20\'N; 137°E to 138°E", 137d, 36.66, 138d, 37.34);
            list._cs.Add(2473, "Japan - 36°40\'N to 37°20\'N; 138°E to 139°E", 138d, 36.66, 139d, 37.34);
            list._cs.Add(2474, "Japan - 36°40\'N to 37°20\'N; 139°E to 140°E", 139d, 36.66, 140d, 37.34);
            list._cs.Add(2475, "Japan - 36°40\'N to 37°20\'N; east of 140°E", 140d, 36.66, 141.1, 37.34);
            list._cs.Add(2476, "Japan - 36°N to 36°40\'N; west of137°E", 135.9, 35.99, 137d, 36.67);
            list._cs.Add(2477, "Japan - 36°N to 36°40\'N; 137°E to 138°E", 137d, 35.99, 138d, 36.67);
            list._cs.Add(2478, "Japan - 36°N to 36°40\'N; 138°E to 139°E", 138d, 35.99, 139d, 36.67);
            list._cs.Add(2479, "Japan - 36°N to 36°40\'N; 139°E to 140°E", 139d, 35.99, 140d, 36.67);
            list._cs.Add(2480, "Japan - 36°N to 36°40\'N; 140°E to 141°E", 140d, 35.99, 140.77, 36.67);
            list._cs.Add(2481, "Japan - 35°20\'N to 36°N; 132°E to 133°E", 132.56, 35.33, 133d, 35.58);
            list._cs.Add(2482, "Japan - 35°20\'N to 36°N; 133°E to 134°E", 133d, 35.33, 134d, 35.64);
            list._cs.Add(2483, "Japan - 35°20\'N to 36°N; 134°E to 135°E", 134d, 35.33, 135d, 35.73);
            list._cs.Add(2484, "Japan - 35°20\'N to 36°N; 135°E to 136°E", 135d, 35.33, 136d, 36d);
            list._cs.Add(2485, "Japan - 35°20\'N to 36°N; 136°E to 137°E", 136d, 35.33, 137d, 36d);
            list._cs.Add(2486, "Japan - 35°20\'N to 36°N; 137°E to 138°E", 137d, 35.33, 138d, 36d);
            list._cs.Add(2487, "Japan - 35°20\'N to 36°N; 138°E to 139°E", 138d, 35.33, 139d, 36d);
            list._cs.Add(2488, "Japan - 35°20\'N to 36°N; 139°E to 140°E", 139d, 35.33, 140d, 36d);
            list._cs.Add(2489, "Japan - 35°20\'N to 36°N; 140°E to 141°E", 140d, 35.33, 140.9, 36d);
            list._cs.Add(2490, "Japan - 34°40\'N to 35°20\'N; 132°E to 133°E", 132d, 34.66, 133d, 35.34);
            list._cs.Add(2491, "Japan - 34°40\'N to 35°20\'N; 133°E to 134°E", 133d, 34.66, 134d, 35.34);
            list._cs.Add(2492, "Japan - 34°40\'N to 35°20\'N; 134°E to 135°E", 134d, 34.66, 135d, 35.34);
            list._cs.Add(2493, "Japan - 34°40N\' to 35°20\'N; 135°E to 136°E", 135d, 34.66, 136d, 35.34);
            list._cs.Add(2494, "Japan - 34°40\'N to 35°20\'N; 136°E to 137°E", 136d, 34.66, 137d, 35.34);
            list._cs.Add(2495, "Japan - 34°40\'N to 35°20\'N; 137°E to 138°E", 137d, 34.66, 138d, 35.34);
            list._cs.Add(2496, "Japan - 34°40\'N to 35°20\'N; 138°E to 139°E", 138d, 34.66, 139d, 35.34);
            list._cs.Add(2497, "Japan - 34°40\'N to 35°20\'N; 139°E to 140°E", 139d, 34.66, 140d, 35.34);
            list._cs.Add(2498, "Japan - 34°40\'N to 35°20\'N; 140°E to 141°E", 140d, 34.87, 140.48, 35.34);
            list._cs.Add(2499, "Japan - 34°N to 34°40\'N; 130°E to 131°E", 130.81, 33.99, 131d, 34.48);
            list._cs.Add(2500, "Japan - north of 34°N; 131°E to 132°E", 131d, 33.99, 132d, 34.9);
            list._cs.Add(2501, "Japan - 34°N to 34°40\'N; 132°E to 133°E", 132d, 33.99, 133d, 34.67);
            list._cs.Add(2502, "Japan - 34°N to 34°40\'N; 133°E to 134°E", 133d, 33.99, 134d, 34.67);
            list._cs.Add(2503, "Japan - 34°N to 34°40\'N; 134°E to 135°E", 134d, 33.99, 135d, 34.67);
            list._cs.Add(2504, "Japan - 34°N to 34°40\'N; 135°E to 136°E", 135d, 33.99, 136d, 34.67);
            list._cs.Add(2505, "Japan - 34°N to 34°40\'N; 136°E to 137°E", 136d, 33.99, 137d, 34.67);
            list._cs.Add(2506, "Japan - 34°N to 34°40\'N; 137°E to 138°E", 137d, 34.51, 138d, 34.67);
            list._cs.Add(2507, "Japan - 34°N to 34°40\'N; 138°E to 139°E", 138d, 34.54, 139d, 34.67);
            list._cs.Add(2508, "Japan - 33°20\'N to 34°N; 129°E to 130°E", 129.38, 33.33, 130d, 33.59);
            list._cs.Add(2509, "Japan - 33°20\'N to 34°N; 130°E to 131°E", 130d, 33.33, 131d, 34d);
            list._cs.Add(2510, "Japan - 33°20\'N to 34°N; 131°E to 132°E", 131d, 33.33, 132d, 34d);
            list._cs.Add(2511, "Japan - 33°20\'N to 34°N; 132°E to 133°E", 132d, 33.33, 133d, 34d);
            list._cs.Add(2512, "Japan - 33°20\'N to 34°N; 133°E to 134°E", 133d, 33.33, 134d, 34d);
            list._cs.Add(2513, "Japan - 33°20\'N to 34°N; 134°E to 135°E", 134d, 33.33, 134.81, 34d);
            list._cs.Add(2514, "Japan - 33°20\'N to 34°N; 135°E to 136°E", 135d, 33.4, 136d, 34d);
            // From here the rows switch to codes in the 3000s for M countries. The Malaysian state
            // rows continue at the start of T51n.
            list._cs.Add(3280, "Morocco - onshore", -13.24, 27.66, -1.01, 35.97);
            list._cs.Add(3281, "Mozambique - onshore", 30.21, -26.87, 40.9, -10.42);
            list._cs.Add(3340, "Mayotte - onshore", 44.98, -13.05, 45.35, -12.61);
            // This Mexican offshore box sits in the western hemisphere, so both longitudes are
            // negative and the west value of -98.1 is the smaller one.
            list._cs.Add(3361, "Mexico - offshore GoM - Tampico area", -98.1, 21.51, -96.89, 22.75);
            list._cs.Add(3376, "Malaysia - West Malaysia - Johor", 102.44, 1.21, 104.6, 2.95);
            list._cs.Add(3377, "Malaysia - West Malaysia - Sembilan and Melaka", 101.7, 2.03, 102.71, 3.28);
            list._cs.Add(3378, "Malaysia - West Malaysia - Pahang", 101.33, 2.45, 103.67, 4.78);
            list._cs.Add(3379, "Malaysia - West Malaysia - Selangor", 100.76, 2.54, 101.97, 3.87);
            list._cs.Add(3380, "Malaysia - West Malaysia - Terengganu", 102.38, 3.89, 103.72, 5.9);
            list._cs.Add(3381, "Malaysia - West Malaysia - Pulau Pinang", 100.12, 5.12, 100.56, 5.59);
            list._cs.Add(3382, "Malaysia - West Malaysia - Kedah and Perlis", 99.59, 5.08, 101.12, 6.72);
        }
        /// <summary>
        /// Continues the same list with the rest of Malaysia and Mexico, then Moldova through
        /// Russia, and ends with South Korean, Kenyan, Kuwaiti and Japanese zone rows. It uses the
        /// same argument order and the same MarkDeprecated chaining as l51w.
        /// </summary>
        internal static void T51n(ref DRAROVEL_CSAreaList.AreaListTarget list) {
            list._cs.Add(3383, "Malaysia - West Malaysia - Perak", 100.07, 3.66, 102d, 5.92);
            list._cs.Add(3384, "Malaysia - West Malaysia - Kelantan", 101.33, 4.54, 102.67, 6.29);
            // The Mexico bands step by 6° of longitude: -122.19 (the country's west edge) to -114,
            // then -114 to -108, -108 to -102 and -102 to -96. 3633 and 3635 continue the sequence
            // from -96 further down.
            list._cs.Add(3423, "Mexico - west of 114°W", -122.19, 15.01, -114d, 32.72);
            list._cs.Add(3424, "Mexico - 114°W to 108°W", -114d, 15.09, -108d, 32.27);
            list._cs.Add(3425, "Mexico - 108°W to 102°W", -108d, 14.05, -102d, 31.79);
            list._cs.Add(3426, "Mexico - 102°W to 96°W", -102d, 12.3, -96d, 29.81);
            list._cs.Add(3461, "Mexico - offshore GoM - Campeche area N", -94.33, 20.87, -88.67, 23.01);
            list._cs.Add(3462, "Mexico - offshore GoM - Campeche area S", -94.79, 17.85, -89.75, 20.89);
            list._cs.Add(3535, "Montenegro", 18.02, 41.27, 20.38, 43.56);
            list._cs.Add(3536, "Montenegro - onshore", 18.45, 41.79, 20.38, 43.56);
            list._cs.Add(3615, "Moldova - west of 30°E", 26.63, 45.44, 30d, 48.47);
            // A sliver: 3616 covers only 30 to 30.13 E and 46.37 to 46.47 N, which is 0.13° by
            // 0.10°.
            list._cs.Add(3616, "Moldova - east of 30°E", 30d, 46.37, 30.13, 46.47);
            list._cs.Add(3633, "Mexico - 96°W to 90°W", -96d, 12.1, -90d, 26d);
            list._cs.Add(3635, "Mexico - east of 90°W", -90d, 17.81, -84.64, 25.77);
            list._cs.Add(3931, "Mozambique - 36°E to 42°E", 36d, -27.71, 42d, -10.09);
            list._cs.Add(3935, "Mozambique - east of 42°E", 42d, -15.83, 43.03, -10.09);
            list._cs.Add(3938, "Mauritania - 18°W to 12°W", -18d, 14.72, -12d, 23.46);
            // Both of these Mauritania bands are flagged deprecated as they are added. 3940's east
            // bound is exactly 0d, the prime meridian.
            list._cs.Add(3939, "Mauritania - 12°W to 6°W", -12d, 14.73, -6d, 27.31).MarkDeprecated(true);
            list._cs.Add(3940, "Mauritania - east of 6°W", -6d, 14.73, 0d, 27.31).MarkDeprecated(true);
            list._cs.Add(3949, "Libya - west of 12°E", 9.31, 23.51, 12d, 33.92);
            list._cs.Add(3955, "Malaysia - West Malaysia", 98.02, 1.13, 105.82, 7.81);
            list._cs.Add(3977, "Malaysia - East Malaysia", 109.31, 0.85, 119.61, 7.67);
            list._cs.Add(3994, "Madagascar", 40.31, -28.92, 53.39, -10.28);
            list._cs.Add(4611, "Malaysia - East Malaysia - Sarawak onshore", 109.54, 0.85, 115.69, 5.03);
            list._cs.Add(1168, "Myanmar (Burma)", 89.61, 9.48, 101.17, 28.55);
            list._cs.Add(1169, "Namibia", 8.24, -30.64, 25.27, -16.95);
            list._cs.Add(1170, "Nauru", 163.58, -3.91, 168.6, 2.69);
            list._cs.Add(1171, "Nepal", 80.06, 26.34, 88.21, 30.43);
            list._cs.Add(1172, "Netherlands", 2.53, 50.75, 7.22, 55.77);
            list._cs.Add(1173, "Netherlands Antilles", -69.59, 11.67, -62.82, 18.07).MarkDeprecated(true);
            list._cs.Add(3674, "Norway - onshore - 29°E to 30°E", 29d, 69.02, 30d, 70.93);
            // For an area "north of 22°S" the south bound is -22d, because southern latitudes are
            // negative. The box covers values from -22 up to -19.29.
            list._cs.Add(3675, "Paraguay - north of 22°S", -62.57, -22d, -57.81, -19.29);
            list._cs.Add(3676, "Norway - onshore - east of 30°E", 30d, 69.46, 31.22, 70.77);
            list._cs.Add(3836, "Peru - east of 72°W", -72d, -20.44, -68.67, -2.14);
            list._cs.Add(3837, "Peru - 84°W to 78°W", -84d, -17.33, -78d, -3.11);
            list._cs.Add(3838, "Peru - 78°W to 72°W", -78d, -21.05, -72d, -0.03);
            list._cs.Add(3882, "Papua New Guinea - west of 144°E", 139.2, -11.15, 144d, 2.31);
            list._cs.Add(3885, "Papua New Guinea - 144°E to 150°E", 144d, -13.88, 150.01, 2.58);
            list._cs.Add(3888, "Papua New Guinea - 150°E to 156°E", 150d, -14.75, 156d, 1.98);
            list._cs.Add(3958, "Philippines - zone I onshore", 116.89, 7.75, 118d, 9.32);
            list._cs.Add(3964, "Philippines - zone II onshore", 118d, 8.82, 120.07, 11.58);
            list._cs.Add(3965, "Philippines - zone III onshore", 119.7, 4.99, 122.21, 19.45);
            list._cs.Add(3966, "Philippines - zone IV onshore", 121.74, 6.35, 124.29, 18.58);
            list._cs.Add(3967, "Philippines - zone V onshore", 123.73, 5.5, 126.65, 14.15);
            // 3969 is the union of the five zone rows above it. Its west 116.89 comes from zone I,
            // its south 4.99 and north 19.45 from zone III, and its east 126.65 from zone V.
            list._cs.Add(3969, "Philippines - onshore", 116.89, 4.99, 126.65, 19.45);
            list._cs.Add(4008, "Oman - mainland east of 54°E", 54d, 16.89, 59.91, 26.42);
            list._cs.Add(4009, "Oman - mainland", 51.99, 16.59, 59.91, 26.42);
            list._cs.Add(4013, "Papua New Guinea - PFTB", 142.24, -8.28, 144.75, -5.59);
            list._cs.Add(4066, "Norway - onshore - 6°E to 12°E", 6d, 57.93, 12d, 65.76);
            // Like Kiribati, this Pacific-plate box crosses 180°, with west 157.47 greater than
            // east -151.27. Its width is 22.53 + 28.73 = 51.26°.
            list._cs.Add(4162, "Pacific - US interests Pacific plate", 157.47, -17.56, -151.27, 31.8);
            list._cs.Add(4167, "Pacific - US interests Mariana plate", 129.48, 1.64, 149.55, 23.9);
            list._cs.Add(4214, "Papua New Guinea - mainland onshore", 140.85, -10.76, 150.96, -2.53);
            list._cs.Add(4216, "Papua New Guinea - North Fly", 140.89, -6.6, 141.54, -5.05);
            list._cs.Add(4322, "Oman - west of 54°E", 51.99, 14.94, 54.01, 19.67);
            list._cs.Add(4323, "Oman - 54°E to 60°E", 54d, 14.33, 60.01, 26.74);
            list._cs.Add(4324, "Oman - east of 60°E", 60d, 16.37, 63.38, 24.09);
            list._cs.Add(4383, "Papua New Guinea - onshore south of 5°S and west of 144°E", 140.85, -9.35, 144.01, -5d);
            // This band's edges are widened by 0.01 only on the north (0.01) and east (158.01)
            // sides. Its south and west bounds stay at -12d and 140d.
            list._cs.Add(4384, "Papua New Guinea - 0°N to 12°S and 140°E to 158°E", 140d, -12d, 158.01, 0.01);
            list._cs.Add(4425, "Papua New Guinea - onshore - Central province and Gulf province east of 144°E", 144.4, -10.42, 149.67, -6.67);
            list._cs.Add(4514, "Pacific - Guam and NMI west of 144°E", 141.19, 10.95, 144.01, 23.9);
            list._cs.Add(4518, "Pacific - Guam and NMI east of 144°E", 144d, 11.05, 149.55, 23.9);
            list._cs.Add(4525, "Pacific - Guam and NMI - onshore", 144.58, 13.18, 146.12, 20.61);
            // This box starts west of Greenwich at -13.63 and runs east to 38d. West stays below
            // east, so it does not cross 180°.
            list._cs.Add(4615, "Norway, Svalbard and Jan Mayen - offshore", -13.63, 56.08, 38d, 84.73);
            list._cs.Add(4653, "Papua New Guinea - 156°E to 162°E", 156d, -14.26, 162d, -1.11);
            list._cs.Add(4654, "Papua New Guinea - east of 162°E", 162d, -4.35, 162.8, -2.34);
            list._cs.Add(1193, "Portugal", -35.58, 29.24, -6.19, 43.07);
            list._cs.Add(1194, "Puerto Rico", -68.49, 14.92, -65.04, 21.86);
            list._cs.Add(1195, "Qatar", 50.55, 24.55, 53.04, 27.05);
            list._cs.Add(1196, "Reunion", 37.58, -25.92, 58.27, -10.6).MarkDeprecated(true);
            // In the 6° Russian onshore strips, each east bound equals the next row's west bound
            // (132d, 138d, and so on). Past 180° the sequence continues in 1790 as -180 to -174.
            // That strip is stored as an ordinary west < east box rather than one that wraps.
            list._cs.Add(1781, "Russia - 126°E to 132°E onshore", 126d, 42.25, 132d, 73.61);
            list._cs.Add(1782, "Russia - 132°E to 138°E onshore", 132d, 42.63, 138d, 76.15);
            list._cs.Add(1783, "Russia - 138°E to 144°E onshore", 138d, 45.84, 144d, 76.27);
            list._cs.Add(1784, "Russia - 144°E to 150°E onshore", 144d, 43.6, 150d, 76.82);
            list._cs.Add(1785, "Russia - 150°E to 156°E onshore", 150d, 45.77, 156d, 76.26);
            list._cs.Add(1786, "Russia - 156°E to 162°E onshore", 156d, 50.27, 162d, 77.2);
            list._cs.Add(1787, "Russia - 162°E to 168°E onshore", 162d, 54.47, 168d, 70.03);
            list._cs.Add(1788, "Russia - 168°E to 174°E onshore", 168d, 54.45, 174d, 70.19);
            list._cs.Add(1789, "Russia - 174°E to 180°E onshore", 174d, 61.65, 180d, 71.59);
            list._cs.Add(1790, "Russia - 180° to 174°W onshore", -180d, 64.35, -174d, 71.65);
            list._cs.Add(2406, "Qatar - offshore", 50.55, 24.64, 53.04, 27.05);
            list._cs.Add(2546, "Romania - offshore", 28.64, 43.44, 31.41, 45.2);
            // These 3° strips start on half degrees: 100.5 to 103.5, 103.5 to 106.5, and so on.
            // They overlap the 6° strips; for example, 2689's 127.5-130.5 lies inside 1781's
            // 126-132 range of longitude.
            list._cs.Add(2680, "Russia - 100.5°E to 103.5°E onshore", 100.5, 50.17, 103.5, 79.71);
            list._cs.Add(2681, "Russia - 103.5°E to 106.5°E onshore", 103.5, 50.13, 106.5, 79.21);
            list._cs.Add(2682, "Russia - 106.5°E to 109.5°E onshore", 106.5, 49.25, 109.5, 78.4);
            list._cs.Add(2683, "Russia - 109.5°E to 112.5°E onshore", 109.5, 49.14, 112.5, 76.81);
            list._cs.Add(2684, "Russia - 112.5°E to 115.5°E onshore", 112.5, 49.49, 115.5, 76.7);
            list._cs.Add(2685, "Russia - 115.5°E to 118.5°E onshore", 115.5, 49.51, 118.5, 74.43);
            list._cs.Add(2686, "Russia - 118.5°E to 121.5°E onshore", 118.5, 49.87, 121.5, 73.63);
            list._cs.Add(2687, "Russia - 121.5°E to 124.5°E onshore", 121.5, 53.18, 124.5, 74d);
            list._cs.Add(2688, "Russia - 124.5°E to 127.5°E onshore", 124.5, 49.88, 127.5, 74d);
            list._cs.Add(2689, "Russia - 127.5°E to 130.5°E onshore", 127.5, 42.67, 130.5, 73.59);
            // The South Korean onshore bands split at 126°E and 128°E. 1498 uses 124.53 as its
            // west bound instead of 124.
            list._cs.Add(1496, "Korea, Republic of (South Korea) - east of 128°E onshore", 128d, 34.49, 129.65, 38.64);
            list._cs.Add(1497, "Korea, Republic of (South Korea) - 126°E to 128°E onshore", 126d, 33.14, 128d, 38.33);
            list._cs.Add(1498, "Korea, Republic of (South Korea) - 124°E to 126°E onshore", 124.53, 33.99, 126d, 38.04);
            // The south bound of 0d is the equator, matching "north of equator" in the name. The
            // west bound of 36d matches "east of 36°E".
            list._cs.Add(1582, "Kenya - north of equator and east of 36°E", 36d, 0d, 41.91, 4.49);
            // Kuwait is split at 48°E. 1739 keeps the west, south and north edges of 1136 (46.54,
            // 28.53, 30.09) and ends at 48d, where 1740 begins.
            list._cs.Add(1739, "Kuwait - west of 48°E onshore", 46.54, 28.53, 48d, 30.09);
            list._cs.Add(1740, "Kuwait - east of 48°E onshore", 48d, 28.54, 48.48, 30.04);
            list._cs.Add(1854, "Japan - zone I", 128.17, 26.96, 130.46, 34.74);
            list._cs.Add(1855, "Japan - zone II", 129.76, 30.18, 132.05, 33.99);
            list._cs.Add(1856, "Japan - zone III", 130.81, 33.72, 133.49, 36.38);
        }
    }
}
