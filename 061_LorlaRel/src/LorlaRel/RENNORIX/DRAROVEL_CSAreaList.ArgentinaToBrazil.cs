/*
 * Fills an area list with named rectangular extents, one Add call per area. Each call passes an
 * integer code, a description and four numbers. Going by values such as 4577's -70.5 and -67.49
 * for "70.5°W to 67.5°W", the four numbers read as west longitude, south latitude, east longitude
 * and north latitude in decimal degrees, with west and south negative. f51G and F51W each take the
 * caller's AreaListTarget by reference and only append to its _cs collection, so they share that
 * collection and no other state. Six entries are flagged through MarkDeprecated(true), which is
 * chained onto the value Add returns.
 */
namespace LorlaRel.RENNORIX
{
    /// <summary> 
    /// Area details subclass used in CS.
    /// </summary>
    public partial class DRAROVEL_CSAreaList : DRAROVEL_CSAbstractList
    {
        /// <summary>
        /// Appends the Argentine areas and most of the Australian ones to list._cs, one Add at a
        /// time, with no branching or lookups. Because the parameter is ref, every Add works on the
        /// caller's own variable. Entries go in by country rather than by code: Argentina's
        /// 4573–4614 come before Australia's 1036. Anything that relies on positions in _cs sees
        /// that order. The Western Australia town boxes begin at 4437 here and continue in F51W, so
        /// that set is split across both methods.
        /// </summary>
        internal static void f51G( ref AreaListTarget list )
        {
            // The Argentine onshore box is 19.94 degrees wide (-73.59 to -53.65) and 33.33 degrees
            // tall (-55.11 to -21.78). It contains the three smaller Argentine boxes that follow.
            list._cs.Add(
                4573,
               "Argentina - onshore",
               -73.59,
               -55.11,
               -53.65,
               -21.78
            );
            // The name gives 67.5°W as the east limit, but the box ends at -67.49, 0.01 degrees
            // further east. A point at exactly -67.5 therefore falls inside this box.
            list._cs.Add(
                4577,
               "Argentina - 70.5°W to 67.5°W mainland onshore",
               -70.5,
               -52.43,
               -67.49,
               -24.08
            );
            // The Buenos Aires city box is small: -58.29 minus -58.54 gives 0.25 degrees of
            // longitude, and -34.5 minus -34.71 gives 0.21 degrees of latitude.
            list._cs.Add(
                4610,
               "Argentina - Buenos Aires city",
               -58.54,
               -34.71,
               -58.29,
               -34.5
            );
            // The east edge sits exactly at -67.5, while 4577 runs to -67.49. A longitude between
            // those two values, latitude permitting, matches both entries, so the codes and not
            // the boxes set the two apart.
            list._cs.Add(
                4614,
               "Argentina - Comodoro Rivadavia - west of 67.5°W",
               -69.5,
               -46.7,
               -67.5,
               -45.19
            );
            // This box is identical in all four numbers to 3559 "Australia - offshore" further
            // down. A search by extent alone cannot tell the two apart, so only the code
            // identifies each one.
            list._cs.Add(
                1036,
               "Australia - onshore and EEZ",
               109.23,
               -47.2,
               163.2,
               -8.88
            );
            // The west, south and east edges match 1036. The north edge is -1.3 instead of -8.88,
            // so the box reaches 7.58 degrees further north.
            list._cs.Add(
                1279,
               "Australasia - Australia and PNG - AGD66",
               109.23,
               -47.2,
               163.2,
               -1.3
            );
            // Western Australia uses the same four numbers as 4014 "Western Australia mainland",
            // which F51W adds among the Brazil entries.
            list._cs.Add(
                1280,
               "Australia - Western Australia",
               112.85,
               -35.19,
               129.01,
               -13.67
            );
            // The mainland south edge of -39.2 is shared by 2285, 2286, 2287 and 2945, so those
            // boxes end at the same latitude.
            list._cs.Add(
                1281,
               "Australia - mainland",
               112.85,
               -39.2,
               153.69,
               -10.65
            );
            // 2947 "Tasmania mainland onshore" lies wholly inside this box. Its west edge 144.55
            // is at or above 143.77, its east edge 148.44 at or below 148.55, and its north edge
            // -40.24 at or below -39.52, and both boxes share the south edge -43.7.
            list._cs.Add(
                1282,
               "Australia - Tasmania",
               143.77,
               -43.7,
               148.55,
               -39.52
            );
            // Add returns an object on which MarkDeprecated(true) is called, so this entry stays
            // in the list with the flag set. Its 102–108 band lies west of 109.23, the westernmost
            // edge of the non-deprecated 6-degree bands below.
            list._cs.Add(
                1556,
               "Australia - 102°E to 108°E",
               102.0,
               -56.0,
               108.0,
               -10.0
            ).MarkDeprecated(true);
            // The name gives 108°E as the west limit, but the box starts at 109.23, the same west
            // edge as 1036. This band is therefore 4.77 degrees wide rather than 6.
            list._cs.Add(
                1557,
               "Australia - 108°E to 114°E (EEZ)",
               109.23,
               -37.84,
               114.0,
               -17.19
            );
            // 4178 covers nearly the same band. It runs 114.0 to 120.01 and north to -12.06,
            // against this entry's 120.0 and -12.61.
            list._cs.Add(
                1558,
               "Australia - 114°E to 120°E (EEZ)",
               114.0,
               -38.53,
               120.0,
               -12.61
            );
            // This band ends at 126.01 and 1560 begins at 125.99, so the two overlap by 0.02
            // degrees. Longitude 126.0 falls in both.
            list._cs.Add(
                1559,
               "Australia - 120°E to 126°E",
               120.0,
               -38.07,
               126.01,
               -10.46
            );
            list._cs.Add(
                1560,
               "Australia - 126°E to 132°E",
               125.99,
               -37.38,
               132.0,
               -9.1
            );
            // As with 1559, 1562 and 1563, the east edge sits 0.01 past the named boundary. Each
            // of these bands therefore shares a thin strip with the next one.
            list._cs.Add(
                1561,
               "Australia - 132°E to 138°E",
               132.0,
               -40.71,
               138.01,
               -8.88
            );
            list._cs.Add(
                1562,
               "Australia - 138°E to 144°E",
               138.0,
               -48.19,
               144.01,
               -9.08
            );
            list._cs.Add(
                1563,
               "Australia - 144°E to 150°E",
               144.0,
               -50.89,
               150.01,
               -9.23
            );
            // The south edge of -58.96 gives this band a height of 45.09 degrees (-58.96 to
            // -13.87), the tallest of the 6-degree Australian bands in this method.
            list._cs.Add(
                1564,
               "Australia - 150°E to 156°E",
               150.0,
               -58.96,
               156.0,
               -13.87
            );
            list._cs.Add(
                1565,
               "Australia - 156°E to 162°E",
               156.0,
               -35.13,
               162.01,
               -14.08
            );
            // The band runs only from 162.0 to 163.2, which is also the east edge of 1036 and
            // 3559.
            list._cs.Add(
                1566,
               "Australia - EEZ east of 162°E",
               162.0,
               -34.22,
               163.2,
               -27.25
            );
            // The Australian Capital Territory box is 0.64 degrees wide and 0.81 tall, and lies
            // inside the 2286 New South Wales and Victoria box.
            list._cs.Add(
                2283,
               "Australia - Australian Capital Territory",
               148.76,
               -35.93,
               149.4,
               -35.12
            );
            // 4004 "Northern Territory mainland" differs from this entry only in its north edge:
            // -10.92 against -10.86, a 0.06-degree gap.
            list._cs.Add(
                2284,
               "Australia - Northern Territory",
               128.99,
               -26.01,
               138.0,
               -10.86
            );
            list._cs.Add(
                2285,
               "Australia - Victoria",
               140.96,
               -39.2,
               150.04,
               -33.98
            );
            // 2286 and 2287 carry identical boxes (140.96, -39.2, 153.69, -28.15) under different
            // codes and names.
            list._cs.Add(
                2286,
               "Australia - New South Wales and Victoria",
               140.96,
               -39.2,
               153.69,
               -28.15
            );
            list._cs.Add(
                2287,
               "Australia - SE Australia (ACT NSW Vic)",
               140.96,
               -39.2,
               153.69,
               -28.15
            );
            // This entry has the same longitudes as 1564 but a different latitude range. It runs
            // from -46.44 up to -2.32, against 1564's -58.96 to -13.87.
            list._cs.Add(
                2291,
               "Australasia - Australia and PNG - 150°E to 156°E",
               150.0,
               -46.44,
               156.0,
               -2.32
            );
            // The onshore box spans 153.69 - 112.85 = 40.84 degrees of longitude and 33.84 degrees
            // of latitude.
            list._cs.Add(
                2575,
               "Australia - onshore",
               112.85,
               -43.7,
               153.69,
               -9.86
            );
            list._cs.Add(
                2576,
               "Australia - AGD84",
               109.23,
               -38.53,
               153.61,
               -9.37
            );
            // Tile entries from here to 2946 pair a 6-by-4-degree cell named in the text with a
            // box trimmed in places. Here the name says 126°E to 132°E, but the box starts at
            // 131.02, leaving a width of 0.98 degrees.
            list._cs.Add(
                2899,
               "Australia - 126°E to 132°E, 8°S to 12°S (SC52) onshore",
               131.02,
               -12.0,
               132.0,
               -11.07
            );
            list._cs.Add(
                2900,
               "Australia - 132°E to 138°E, 8°S to 12°S (SC53) onshore",
               132.0,
               -12.0,
               136.83,
               -10.92
            );
            // The box is clipped on both sides, to 141.77–143.31 against the named 138–144, giving
            // 1.54 degrees of the cell's 6.
            list._cs.Add(
                2901,
               "Australia - 138°E to 144°E, 8°S to 12°S (SC54) onshore",
               141.77,
               -12.0,
               143.31,
               -10.65
            );
            list._cs.Add(
                2902,
               "Australia - 120°E to 126°E, 12°S to 16°S (SD51) onshore",
               124.17,
               -16.0,
               126.0,
               -13.87
            );
            list._cs.Add(
                2903,
               "Australia - 126°E to 132°E, 12°S to 16°S (SD52) onshore",
               126.0,
               -16.0,
               132.0,
               -12.0
            );
            list._cs.Add(
                2904,
               "Australia - 132°E to 138°E, 12°S to 16°S (SD53) onshore",
               132.0,
               -16.0,
               137.28,
               -12.0
            );
            list._cs.Add(
                2905,
               "Australia - 138°E to 144°E, 12°S to 16°S (SD54) onshore",
               141.34,
               -16.0,
               144.01,
               -12.0
            );
            list._cs.Add(
                2906,
               "Australia - 144°E to 150°E, 12°S to 16°S (SD55) onshore",
               144.0,
               -16.0,
               145.49,
               -14.01
            );
            // The box is trimmed to a strip only 0.12 degrees tall, from -20.0 to -19.88, although
            // the named cell spans 4 degrees of latitude.
            list._cs.Add(
                2907,
               "Australia - 114°E to 120°E, 16°S to 20°S (SE50) onshore",
               118.94,
               -20.0,
               120.0,
               -19.88
            );
            list._cs.Add(
                2908,
               "Australia - 120°E to 126°E, 16°S to 20°S (SE51) onshore",
               120.0,
               -20.0,
               126.0,
               -16.0
            );
            // This cell, like 2915–2918 and 2923–2927, fills the whole named 6-by-4-degree
            // rectangle with whole-degree edges.
            list._cs.Add(
                2909,
               "Australia - 126°E to 132°E, 16°S to 20°S (SE52)",
               126.0,
               -20.0,
               132.0,
               -16.0
            );
            list._cs.Add(
                2910,
               "Australia - 132°E to 138°E, 16°S to 20°S (SE53) onshore",
               132.0,
               -20.0,
               138.0,
               -16.0
            );
            list._cs.Add(
                2911,
               "Australia - 138°E to 144°E, 16°S to 20°S (SE54) onshore",
               138.0,
               -20.0,
               144.0,
               -16.0
            );
            list._cs.Add(
                2912,
               "Australia - 144°E to 150°E, 16°S to 20°S (SE55) onshore",
               144.0,
               -20.0,
               148.97,
               -16.0
            );
            // The box starts at 113.39 and ends at -21.8 instead of the cell's 108 and -20, giving
            // 0.61 by 2.2 degrees.
            list._cs.Add(
                2913,
               "Australia - 108°E to 114°E, 20°S to 24°S (SF49) onshore",
               113.39,
               -24.0,
               114.0,
               -21.8
            );
            list._cs.Add(
                2914,
               "Australia - 114°E to 120°E, 20°S to 24°S (SF50) onshore",
               114.0,
               -24.0,
               120.0,
               -20.0
            );
            list._cs.Add(
                2915,
               "Australia - 120°E to 126°E, 20°S to 24°S (SF51)",
               120.0,
               -24.0,
               126.0,
               -20.0
            );
            list._cs.Add(
                2916,
               "Australia - 126°E to 132°E, 20°S to 24°S (SF52)",
               126.0,
               -24.0,
               132.0,
               -20.0
            );
            list._cs.Add(
                2917,
               "Australia - 132°E to 138°E, 20°S to 24°S (SF53)",
               132.0,
               -24.0,
               138.0,
               -20.0
            );
            list._cs.Add(
                2918,
               "Australia - 138°E to 144°E, 20°S to 24°S (SF54)",
               138.0,
               -24.0,
               144.0,
               -20.0
            );
            list._cs.Add(
                2919,
               "Australia - 144°E to 150°E, 20°S to 24°S (SF55) onshore",
               144.0,
               -24.0,
               150.0,
               -20.0
            );
            list._cs.Add(
                2920,
               "Australia - 150°E to 156°E, 20°S to 24°S (SF56) onshore",
               150.0,
               -24.0,
               151.82,
               -22.0
            );
            list._cs.Add(
                2921,
               "Australia - 108°E to 114°E, 24°S to 28°S (SG49) onshore",
               112.85,
               -27.44,
               114.0,
               -24.0
            );
            list._cs.Add(
                2922,
               "Australia - 114°E to 120°E, 24°S to 28°S (SG50) onshore",
               114.0,
               -28.0,
               120.0,
               -24.0
            );
            list._cs.Add(
                2923,
               "Australia - 120°E to 126°E, 24°S to 28°S (SG51)",
               120.0,
               -28.0,
               126.0,
               -24.0
            );
            list._cs.Add(
                2924,
               "Australia - 126°E to 132°E, 24°S to 28°S (SG52)",
               126.0,
               -28.0,
               132.0,
               -24.0
            );
            list._cs.Add(
                2925,
               "Australia - 132°E to 138°E, 24°S to 28°S (SG53)",
               132.0,
               -28.0,
               138.0,
               -24.0
            );
            list._cs.Add(
                2926,
               "Australia - 138°E to 144°E, 24°S to 28°S (SG54)",
               138.0,
               -28.0,
               144.0,
               -24.0
            );
            list._cs.Add(
                2927,
               "Australia - 144°E to 150°E, 24°S to 28°S (SG55)",
               144.0,
               -28.0,
               150.0,
               -24.0
            );
            list._cs.Add(
                2928,
               "Australia - 150°E to 156°E, 24°S to 28°S (SG56) onshore",
               150.0,
               -28.0,
               153.6,
               -24.0
            );
            // This deprecated tile fills its full named cell, 108–114 by 32°S–28°S. Its neighbour
            // 2930 starts at 114.07, so the two do not meet.
            list._cs.Add(
                2929,
               "Australia - 108°E to 114°E, 28°S to 32°S (SH49)",
               108.0,
               -32.0,
               114.0,
               -28.0
            ).MarkDeprecated(true);
            list._cs.Add(
                2930,
               "Australia - 114°E to 120°E, 28°S to 32°S (SH50) onshore",
               114.07,
               -32.0,
               120.0,
               -28.0
            );
            list._cs.Add(
                2931,
               "Australia - 120°E to 126°E, 28°S to 32°S (SH51)",
               120.0,
               -32.0,
               126.0,
               -28.0
            );
            // The south edge of -32.37 runs 0.37 degrees past the 32°S line that bounds the other
            // SH tiles, which matches the "south of 28°S" wording.
            list._cs.Add(
                2932,
               "Australia - 126°E to 132°E, south of 28°S (SH52) onshore",
               126.0,
               -32.37,
               132.0,
               -28.0
            );
            list._cs.Add(
                2933,
               "Australia - 132°E to 138°E, 28°S to 32°S (SH53) onshore",
               132.0,
               -32.0,
               138.0,
               -28.0
            );
            list._cs.Add(
                2934,
               "Australia - 138°E to 144°E, 28°S to 32°S (SH54)",
               138.0,
               -32.0,
               144.0,
               -28.0
            );
            list._cs.Add(
                2935,
               "Australia - 144°E to 150°E, 28°S to 32°S (SH55)",
               144.0,
               -32.0,
               150.0,
               -28.0
            );
            list._cs.Add(
                2936,
               "Australia - 150°E to 156°E, 28°S to 32°S (SH56) onshore",
               150.0,
               -32.0,
               153.69,
               -28.0
            );
            list._cs.Add(
                2937,
               "Australia - 114°E to 120°E, 32°S to 36°S (SI50) onshore",
               114.89,
               -35.19,
               120.0,
               -32.0
            );
            list._cs.Add(
                2938,
               "Australia - 120°E to 126°E, 32°S to 36°S (SI51) onshore",
               120.0,
               -34.16,
               126.0,
               -32.0
            );
            list._cs.Add(
                2939,
               "Australia - 132°E to 138°E, 32°S to 36°S (SI53) onshore",
               132.08,
               -36.0,
               138.0,
               -32.0
            );
            list._cs.Add(
                2940,
               "Australia - 138°E to 144°E, 32°S to 36°S (SI54) onshore",
               138.0,
               -36.0,
               144.0,
               -32.0
            );
            list._cs.Add(
                2941,
               "Australia - 144°E to 150°E, 32°S to 36°S (SI55)",
               144.0,
               -36.0,
               150.0,
               -32.0
            );
            list._cs.Add(
                2942,
               "Australia - 150°E to 156°E, 32°S to 36°S (SI56) onshore",
               150.0,
               -36.0,
               152.66,
               -32.0
            );
            // The box covers 1.11 degrees of longitude (136.57 to 137.68) and only 0.14 degrees of
            // latitude (-36.14 to -36.0).
            list._cs.Add(
                2943,
               "Australia - 132°E to 138°E, 36°S to 40°S (SJ53) onshore",
               136.57,
               -36.14,
               137.68,
               -36.0
            );
            list._cs.Add(
                2944,
               "Australia - 138°E to 144°E, 36°S to 40°S (SJ54) onshore",
               139.38,
               -38.91,
               144.0,
               -36.0
            );
            list._cs.Add(
                2945,
               "Australia - 144°E to 150°E, 36°S to 40°S (SJ55) onshore",
               144.0,
               -39.2,
               150.0,
               -36.0
            );
            // At 150.0 to 150.22, this box is just 0.22 degrees wide, much narrower than the
            // 6-degree cell it is named after.
            list._cs.Add(
                2946,
               "Australia - 150°E to 156°E, 36°S to 40°S (SJ56) onshore",
               150.0,
               -37.57,
               150.22,
               -36.0
            );
            list._cs.Add(
                2947,
               "Australia - Tasmania mainland onshore",
               144.55,
               -43.7,
               148.44,
               -40.24
            );
            // The SA box's west edge of 128.99 matches 2284 and 4004, and its north edge of -25.99
            // sits 0.02 degrees from their -26.01 south edge.
            list._cs.Add(
                2986,
               "Australia - SA",
               128.99,
               -38.13,
               141.01,
               -25.99
            );
            list._cs.Add(
                2990,
               "Australia - Brisbane",
               151.19,
               -29.88,
               153.69,
               -24.64
            );
            // New South Wales and 4017 "SE Australia (ACT NSW)" have identical boxes (140.99,
            // -37.53, 153.69, -28.15).
            list._cs.Add(
                3139,
               "Australia - New South Wales",
               140.99,
               -37.53,
               153.69,
               -28.15
            );
            // This is the same box as 1036, so the names and codes differ while the extents
            // coincide.
            list._cs.Add(
                3559,
               "Australia - offshore",
               109.23,
               -47.2,
               163.2,
               -8.88
            );
            // Both edges reach 0.01 past the named 126°E–132°E span, on each side (125.99 and
            // 132.01).
            list._cs.Add(
                3687,
               "Australia - SA and WA 126°E to 132°E",
               125.99,
               -37.05,
               132.01,
               -9.37
            );
            list._cs.Add(
                3688,
               "Australia - SA 132°E to 138°E",
               132.0,
               -36.14,
               138.0,
               -25.99
            );
            list._cs.Add(
                3689,
               "Australia - SA and Qld 138°E to 144°E",
               138.0,
               -38.13,
               144.01,
               -9.86
            );
            list._cs.Add(
                3690,
               "Australia - Qld 144°E to 150°E",
               144.0,
               -29.01,
               150.0,
               -14.01
            );
            list._cs.Add(
                3691,
               "Australia - Qld east of 150°E",
               150.0,
               -29.19,
               153.61,
               -22.0
            );
            list._cs.Add(
                4004,
               "Australia - Northern Territory mainland",
               128.99,
               -26.01,
               138.0,
               -10.92
            );
            list._cs.Add(
                4017,
               "Australia - SE Australia (ACT NSW)",
               140.99,
               -37.53,
               153.69,
               -28.15
            );
            list._cs.Add(
                4021,
               "Australia - Queensland mainland",
               137.99,
               -29.19,
               153.61,
               -10.65
            );
            // The south edge of -60.55 is shared with 4177 and 4196, the lowest latitude in this
            // method.
            list._cs.Add(
                4174,
               "Australia",
               105.8,
               -60.55,
               164.69,
               -8.88
            );
            // This is the widest box in either method: 173.34 - 93.41 = 79.93 degrees of
            // longitude.
            list._cs.Add(
                4177,
               "Australia - GDA",
               93.41,
               -60.55,
               173.34,
               -8.47
            );
            list._cs.Add(
                4178,
               "Australia - 114°E to 120°E",
               114.0,
               -38.53,
               120.01,
               -12.06
            );
            // The box has the same longitudes as 1565 and 1565's north edge of -14.08. The south
            // edge drops to -60.55 instead of -35.13, adding 25.42 degrees southward.
            list._cs.Add(
                4196,
               "Australia - 156°E to 162°E including Macquarie",
               156.0,
               -60.55,
               162.0,
               -14.08
            );
            // The Western Australia town boxes that start here are small. Busselton is 0.69
            // degrees wide (115.18 to 115.87) and 0.35 tall (-33.75 to -33.4).
            list._cs.Add(
                4437,
               "Australia - Western Australia - Busselton",
               115.18,
               -33.75,
               115.87,
               -33.4
            );
            list._cs.Add(
                4438,
               "Australia - Western Australia - Barrow",
               114.9,
               -22.2,
               115.59,
               -20.21
            );
            list._cs.Add(
                4439,
               "Australia - Western Australia - Albany",
               117.55,
               -35.21,
               118.22,
               -34.75
            );
            list._cs.Add(
                4440,
               "Australia - Western Australia - Jurien Bay",
               114.83,
               -30.74,
               115.34,
               -29.08
            );
            list._cs.Add(
                4441,
               "Australia - Western Australia - Broome",
               122.08,
               -18.09,
               122.62,
               -16.75
            );
            // Carnarvon's east edge of 114.0 coincides with the boundary between the 108–114 and
            // 114–120 bands.
            list._cs.Add(
                4442,
               "Australia - Western Australia - Carnarvon",
               113.33,
               -25.5,
               114.0,
               -23.0
            );
            // This is the last entry this method adds. The Western Australia town set continues
            // with 4445 at the start of F51W.
            list._cs.Add(
                4443,
               "Australia - Western Australia - Collie",
               115.73,
               -34.67,
               116.4,
               -33.25
            );
        }
        /// <summary>
        /// Appends the rest of the Western Australia towns, one Queensland town and then Austria
        /// through Brazil to list._cs. It works like f51G: a straight run of Add calls on the
        /// caller's list passed by ref, with MarkDeprecated(true) chained onto four of them.
        /// Country-wide boxes (1037–1053) are added first, and the subdivisions of those countries
        /// follow in code order. 4014 and the towns from 4436 onward appear after the Brazil
        /// entries, so position in _cs does not follow country here either.
        /// </summary>
        internal static void F51W( ref AreaListTarget list )
        {
            list._cs.Add(
                4445,
               "Australia - Western Australia - Esperance",
               121.56,
               -34.5,
               122.2,
               -33.33
            );
            list._cs.Add(
                4448,
               "Australia - Western Australia - Exmouth",
               113.75,
               -22.42,
               114.25,
               -21.75
            );
            list._cs.Add(
                4449,
               "Australia - Western Australia - Geraldton",
               114.51,
               -29.1,
               115.0,
               -28.48
            );
            // Weipa is a Queensland entry placed between the Western Australia towns and the
            // country list. Its box is 1.01 by 2.01 degrees.
            list._cs.Add(
                4491,
               "Australia - Queensland - Weipa",
               141.5,
               -13.5,
               142.51,
               -11.49
            );
            // The Austrian subdivisions 1706, 1707 and 1708 added further down all fall inside
            // this box. They overlap one another by 0.01 degrees at 11.83/11.84 and 14.83/14.84.
            list._cs.Add(
                1037,
               "Austria",
               9.53,
               46.4,
               17.17,
               49.02
            );
            list._cs.Add(
                1038,
               "Azerbaijan",
               44.77,
               37.89,
               51.73,
               42.59
            );
            list._cs.Add(
                1039,
               "Bahamas",
               -81.22,
               20.36,
               -70.63,
               30.36
            );
            list._cs.Add(
                1040,
               "Bahrain",
               50.26,
               25.53,
               51.13,
               27.17
            );
            list._cs.Add(
                1041,
               "Bangladesh",
               88.01,
               18.56,
               92.67,
               26.64
            );
            list._cs.Add(
                1042,
               "Barbados",
               -60.39,
               10.68,
               -55.99,
               16.0
            );
            list._cs.Add(
                1043,
               "Belarus",
               23.16,
               51.25,
               32.75,
               56.17
            );
            list._cs.Add(
                1044,
               "Belgium",
               2.23,
               49.5,
               6.4,
               51.88
            );
            list._cs.Add(
                1045,
               "Belize",
               -89.22,
               15.88,
               -86.11,
               18.49
            );
            list._cs.Add(
                1046,
               "Benin",
               0.77,
               2.99,
               3.86,
               12.4
            );
            // The Bermuda box is far larger than the 3221 onshore box added later: 8.13 by 6.82
            // degrees against 0.28 by 0.22.
            list._cs.Add(
                1047,
               "Bermuda",
               -68.83,
               28.91,
               -60.7,
               35.73
            );
            list._cs.Add(
                1048,
               "Bhutan",
               88.74,
               26.7,
               92.13,
               28.33
            );
            list._cs.Add(
                1049,
               "Bolivia",
               -69.66,
               -22.91,
               -57.52,
               -9.67
            );
            list._cs.Add(
                1050,
               "Bosnia and Herzegovina",
               15.74,
               42.56,
               19.62,
               45.27
            );
            list._cs.Add(
                1051,
               "Botswana",
               19.99,
               -26.88,
               29.38,
               -17.78
            );
            // This box crosses the zero meridian, running from -2.38 west to 9.21 east, a width of
            // 11.59 degrees. The 3222 onshore box (3.29 to 3.54) lies inside it.
            list._cs.Add(
                1052,
               "Bouvet Island",
               -2.38,
               -57.8,
               9.21,
               -51.06
            );
            // The Brazil box spans the equator, from -35.71 to 7.04. Its width is -25.28 -
            // (-74.01) = 48.73 degrees.
            list._cs.Add(
                1053,
               "Brazil",
               -74.01,
               -35.71,
               -25.28,
               7.04
            );
            list._cs.Add(
                1347,
               "Belgium - onshore",
               2.5,
               49.5,
               6.4,
               51.51
            );
            list._cs.Add(
                1543,
               "Austria - Styria",
               13.58,
               46.64,
               16.17,
               47.84
            );
            // The name says 54°W to 48°W, but the west edge is -53.38. The south edge of -35.71
            // matches 1053's.
            list._cs.Add(
                1572,
               "Brazil - 54°W to 48°W and Aratu",
               -53.38,
               -35.71,
               -47.99,
               -25.01
            );
            // The north edge is exactly 0.0, and 4129 "north of 0°N" starts at 0.0. The two meet
            // on the equator without overlapping.
            list._cs.Add(
                1573,
               "Brazil - 48°W to 42°W and Aratu",
               -48.01,
               -33.5,
               -41.99,
               0.0
            );
            // Unlike 1573, the north edge here is 0.01, so the box reaches just north of the
            // equator.
            list._cs.Add(
                1574,
               "Brazil - 42°W to 36°W and Aratu",
               -42.01,
               -26.35,
               -36.0,
               0.01
            );
            // The east edge of 24.0 equals the west edge of 1617, so the two Botswana halves meet
            // on that meridian.
            list._cs.Add(
                1615,
               "Botswana - west of 24°E",
               19.99,
               -26.88,
               24.0,
               -17.99
            );
            // This deprecated 21°E–27°E box straddles the 24.0 split and overlaps both halves.
            list._cs.Add(
                1616,
               "Botswana - 21°E to 27°E",
               21.0,
               -26.88,
               27.0,
               -17.78
            ).MarkDeprecated(true);
            list._cs.Add(
                1617,
               "Botswana - east of 24°E",
               24.0,
               -25.84,
               29.38,
               -17.78
            );
            // 1674 and 1675 split at 90.0. The 3217 onshore box is their union: west 88.01 and
            // north 26.64 from this entry, south 20.52 and east 92.67 from 1675.
            list._cs.Add(
                1674,
               "Bangladesh - onshore west of 90°E",
               88.01,
               21.59,
               90.0,
               26.64
            );
            list._cs.Add(
                1675,
               "Bangladesh - onshore east of 90°E",
               90.0,
               20.52,
               92.67,
               25.29
            );
            list._cs.Add(
                1706,
               "Austria - west of 11°50'E",
               9.53,
               46.77,
               11.84,
               47.61
            );
            list._cs.Add(
                1707,
               "Austria - 11°50'E to 14°50'E",
               11.83,
               46.4,
               14.84,
               48.79
            );
            list._cs.Add(
                1708,
               "Austria - east of 14°50'E",
               14.83,
               46.56,
               17.17,
               49.02
            );
            // This box straddles the equator, from -1.05 to 5.6, over 3.64 degrees of longitude.
            list._cs.Add(
                1754,
               "Brazil - Amazon cone shelf",
               -51.64,
               -1.05,
               -48.0,
               5.6
            );
            list._cs.Add(
                1761,
               "Bolivia - 66°W to 60°W",
               -66.0,
               -22.87,
               -60.0,
               -9.67
            );
            // This deprecated "48°W to 42°W" shares its name with 3445, which is not deprecated.
            // The two boxes differ in latitude: -26.3 to 0.0 here against -33.5 to 5.13.
            list._cs.Add(
                1817,
               "Brazil - 48°W to 42°W",
               -48.0,
               -26.3,
               -42.0,
               0.0
            ).MarkDeprecated(true);
            list._cs.Add(
                1818,
               "Brazil - 42°W to 36°W onshore",
               -42.0,
               -22.96,
               -36.0,
               -2.68
            );
            // 3447 later carries the same name without the flag and covers -23.8 to 4.19 instead
            // of -10.05 to -5.15.
            list._cs.Add(
                1819,
               "Brazil - 36°W to 30°W",
               -36.0,
               -10.05,
               -30.0,
               -5.15
            ).MarkDeprecated(true);
            list._cs.Add(
                2400,
               "Bolivia - Madidi",
               -68.96,
               -14.43,
               -67.79,
               -13.56
            );
            list._cs.Add(
                2401,
               "Bolivia - Block 20",
               -63.44,
               -21.71,
               -62.95,
               -21.09
            );
            list._cs.Add(
                2413,
               "Bahamas - main islands onshore",
               -79.04,
               20.86,
               -72.68,
               27.29
            );
            // The San Salvador box lies within 2413: -74.6 to -74.37 is inside -79.04 to -72.68,
            // and 23.9 to 24.19 is inside 20.86 to 27.29.
            list._cs.Add(
                2414,
               "Bahamas (San Salvador Island) - onshore",
               -74.6,
               23.9,
               -74.37,
               24.19
            );
            // The south, east and north edges match 1038. Only the west edge moves, from 44.77 to
            // 48.66.
            list._cs.Add(
                2592,
               "Azerbaijan - offshore and Sangachal",
               48.66,
               37.89,
               51.73,
               42.59
            );
            list._cs.Add(
                2594,
               "Azerbaijan - coastal area Baku to Astara",
               48.93,
               38.31,
               50.4,
               40.33
            );
            // The south-of-15°S entries use -15.0 as their north edge, so latitudes above that
            // value fall outside them.
            list._cs.Add(
                3176,
               "Brazil - 54°W to 48°W and south of 15°S",
               -54.0,
               -33.78,
               -48.0,
               -15.0
            );
            list._cs.Add(
                3177,
               "Brazil - 48°W to 42°W and south of 15°S",
               -48.0,
               -25.29,
               -42.0,
               -15.0
            );
            list._cs.Add(
                3217,
               "Bangladesh - onshore",
               88.01,
               20.52,
               92.67,
               26.64
            );
            // The onshore box starts at latitude 13.0, while 1042 reaches down to 10.68. The
            // onshore box is 0.34 by 0.39 degrees.
            list._cs.Add(
                3218,
               "Barbados - onshore",
               -59.71,
               13.0,
               -59.37,
               13.39
            );
            list._cs.Add(
                3219,
               "Belize - onshore",
               -89.22,
               15.88,
               -87.72,
               18.49
            );
            list._cs.Add(
                3220,
               "Benin - onshore",
               0.77,
               6.17,
               3.86,
               12.4
            );
            list._cs.Add(
                3221,
               "Bermuda - onshore",
               -64.89,
               32.21,
               -64.61,
               32.43
            );
            list._cs.Add(
                3222,
               "Bouvet Island - onshore",
               3.29,
               -54.52,
               3.54,
               -54.33
            );
            // This entry reaches north to 5.13, which is also the north edge of 4129, and south to
            // -33.5, matching 1573.
            list._cs.Add(
                3445,
               "Brazil - 48°W to 42°W",
               -48.0,
               -33.5,
               -42.0,
               5.13
            );
            list._cs.Add(
                3446,
               "Brazil - 42°W to 36°W",
               -42.0,
               -26.35,
               -36.0,
               0.74
            );
            list._cs.Add(
                3447,
               "Brazil - 36°W to 30°W",
               -36.0,
               -23.8,
               -29.99,
               4.19
            );
            list._cs.Add(
                3733,
               "Bolivia - east of 60°W",
               -60.0,
               -20.17,
               -57.52,
               -16.27
            );
            // The Bhutan district boxes from here to 3761 each lie inside 1048. Samtse meets its
            // west edge of 88.74, Dagana its south edge of 26.7, Gasa its north edge of 28.33, and
            // Trashigang and Samdrup Jongkhar its east edge of 92.13.
            list._cs.Add(
                3734,
               "Bhutan - Bumthang district",
               90.46,
               27.33,
               91.02,
               28.09
            );
            list._cs.Add(
                3737,
               "Bhutan - Chhukha district",
               89.26,
               26.71,
               89.83,
               27.32
            );
            list._cs.Add(
                3738,
               "Bhutan - Dagana district",
               89.63,
               26.7,
               90.08,
               27.29
            );
            // Gasa's north edge of 28.33 equals the country box's north edge, the highest latitude
            // among the districts.
            list._cs.Add(
                3740,
               "Bhutan - Gasa district",
               89.44,
               27.72,
               90.47,
               28.33
            );
            list._cs.Add(
                3742,
               "Bhutan - Ha district",
               88.9,
               27.02,
               89.39,
               27.62
            );
            list._cs.Add(
                3743,
               "Bhutan - Lhuentse district",
               90.77,
               27.39,
               91.49,
               28.09
            );
            list._cs.Add(
                3745,
               "Bhutan - Mongar district",
               90.95,
               26.93,
               91.5,
               27.61
            );
            list._cs.Add(
                3746,
               "Bhutan - Paro district",
               89.12,
               27.18,
               89.56,
               27.79
            );
            list._cs.Add(
                3747,
               "Bhutan - Pemagatshel district",
               91.0,
               26.78,
               91.56,
               27.18
            );
            list._cs.Add(
                3749,
               "Bhutan - Punakha district",
               89.63,
               27.46,
               90.08,
               27.87
            );
            list._cs.Add(
                3750,
               "Bhutan - Samdrup Jongkhar district",
               91.39,
               26.79,
               92.13,
               27.25
            );
            list._cs.Add(
                3751,
               "Bhutan - Samtse district",
               88.74,
               26.8,
               89.38,
               27.28
            );
            list._cs.Add(
                3752,
               "Bhutan - Sarpang district",
               90.01,
               26.73,
               90.78,
               27.23
            );
            list._cs.Add(
                3753,
               "Bhutan - Thimphu district",
               89.22,
               27.14,
               89.77,
               28.01
            );
            list._cs.Add(
                3754,
               "Bhutan - Trashigang district",
               91.37,
               27.01,
               92.13,
               27.49
            );
            list._cs.Add(
                3755,
               "Bhutan - Trongsa district",
               90.26,
               27.13,
               90.76,
               27.79
            );
            // Tsirang's west edge is exactly 90.0, and Sarpang's east edge is 90.78, so those two
            // boxes overlap in longitude.
            list._cs.Add(
                3757,
               "Bhutan - Tsirang district",
               90.0,
               26.81,
               90.35,
               27.2
            );
            list._cs.Add(
                3758,
               "Bhutan - Wangdue Phodrang district",
               89.71,
               27.11,
               90.54,
               28.08
            );
            list._cs.Add(
                3760,
               "Bhutan - Yangtse district",
               91.34,
               27.37,
               91.77,
               28.0
            );
            list._cs.Add(
                3761,
               "Bhutan - Zhemgang district",
               90.53,
               26.77,
               91.19,
               27.39
            );
            // This box is the union of 3820 and 3821: west -69.09 and south 11.66 come from 3821,
            // east -62.76 and north 17.96 from 3820.
            list._cs.Add(
                3805,
               "Bonaire, St Eustatius and Saba",
               -69.09,
               11.66,
               -62.76,
               17.96
            );
            list._cs.Add(
                3808,
               "Brazil - 36°W to 30°W offshore",
               -36.0,
               -20.11,
               -30.0,
               0.0
            );
            list._cs.Add(
                3820,
               "Bonaire - St Eustatius and Saba",
               -64.02,
               16.68,
               -62.76,
               17.96
            );
            list._cs.Add(
                3821,
               "Bonaire",
               -69.09,
               11.66,
               -67.98,
               15.3
            );
            // The Bonaire onshore box (-68.47 to -68.14, 11.97 to 12.36) sits inside 3821's box.
            list._cs.Add(
                3822,
               "Bonaire - onshore",
               -68.47,
               11.97,
               -68.14,
               12.36
            );
            // Bolivia splits at -66.0: this west part ends there, and 1761 "66°W to 60°W" begins
            // there.
            list._cs.Add(
                3827,
               "Bolivia - west of 66°W",
               -69.66,
               -22.91,
               -66.0,
               -9.77
            );
            // This deprecated box nearly matches 3808. It differs by 0.01 in the south edge (-20.1
            // against -20.11) and stops at -0.49 instead of 0.0.
            list._cs.Add(
                3851,
               "Brazil - 36°W to 30°W SAD69",
               -36.0,
               -20.1,
               -30.0,
               -0.49
            ).MarkDeprecated(true);
            list._cs.Add(
                3877,
               "Brazil - 42°W to 36°W and south of 15°S onshore",
               -42.0,
               -22.96,
               -38.82,
               -14.99
            );
            // The south and north edges (-35.71 and 7.04) equal those of 1053. The box is narrowed
            // to 6.02 degrees of longitude.
            list._cs.Add(
                3878,
               "Brazil - 54°W to 48°W and SAD69",
               -54.01,
               -35.71,
               -47.99,
               7.04
            );
            list._cs.Add(
                3881,
               "Brazil - 60°W to 54°W",
               -60.0,
               -31.91,
               -53.99,
               4.51
            );
            list._cs.Add(
                3943,
               "Bahrain - onshore",
               50.39,
               25.53,
               50.85,
               26.34
            );
            // This entry has the same four numbers as 1280 "Western Australia" from f51G.
            list._cs.Add(
                4014,
               "Australia - Western Australia mainland",
               112.85,
               -35.19,
               129.01,
               -13.67
            );
            list._cs.Add(
                4024,
               "Brazil - 72°W to 66°W",
               -72.0,
               -11.14,
               -65.99,
               2.15
            );
            list._cs.Add(
                4026,
               "Brazil - 66°W to 60°W",
               -66.0,
               -16.28,
               -59.99,
               5.28
            );
            // The south edge of 0.0 matches 1573's north edge, so these two share the equator as a
            // common side.
            list._cs.Add(
                4129,
               "Brazil - 48°W to 42°W and north of 0°N",
               -48.0,
               0.0,
               -41.99,
               5.13
            );
            // The box is 3.78 by 0.74 degrees, with the equator as its south edge.
            list._cs.Add(
                4133,
               "Brazil - 42°W to 36°W and north of 0°N",
               -42.0,
               0.0,
               -38.22,
               0.74
            );
            // The Western Australia town entries resume here, after the Brazil entries, and run to
            // the end of the method.
            list._cs.Add(
                4436,
               "Australia - Western Australia - Kalgoorlie",
               121.0,
               -32.25,
               121.84,
               -28.75
            );
            list._cs.Add(
                4444,
               "Australia - Western Australia - Kalbarri",
               113.9,
               -28.5,
               114.75,
               -27.16
            );
            list._cs.Add(
                4451,
               "Australia - Western Australia - Karratha",
               116.58,
               -20.92,
               117.25,
               -20.25
            );
            list._cs.Add(
                4452,
               "Australia - Western Australia - Kununurra",
               128.5,
               -16.75,
               129.0,
               -14.75
            );
            list._cs.Add(
                4453,
               "Australia - Western Australia - Lancelin",
               115.15,
               -31.49,
               115.62,
               -30.71
            );
            list._cs.Add(
                4457,
               "Australia - Western Australia - Margaret River",
               114.96,
               -34.42,
               115.24,
               -33.51
            );
            // Perth is the last entry added. Its box covers 0.65 degrees of longitude and 2.09 of
            // latitude.
            list._cs.Add(
                4462,
               "Australia - Western Australia - Perth",
               115.44,
               -33.42,
               116.09,
               -31.33
            );
        }
    }
}
