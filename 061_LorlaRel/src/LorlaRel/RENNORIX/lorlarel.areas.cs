/*
 * Fills an area list with named rectangular regions, each registered through list._cs.Add with an
 * integer code, a descriptive name and four bounds. Going by the values, the first and third
 * bounds are longitudes and the second and fourth are latitudes, ordered west, south, east, north.
 * For example, Gabon 3249 spans 8.65 to 14.52 in longitude and -3.98 to 2.32 in latitude. The two
 * static loaders s51l and V51k each append a fixed batch, and the only state they touch is the
 * target they are handed. Some entries are flagged by calling MarkDeprecated(true) on the value
 * Add returns.
 */
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Areas list.
    /// </summary>
    public partial class DRAROVEL_CSAreaList : DRAROVEL_CSAbstractList
    {
        /// <summary>
        /// Appends one fixed batch of areas in the order written. Nothing here sorts by code, so
        /// Ghana 1104 is added after Saarland 4584. The target is taken by ref, so the call acts on
        /// the caller's own variable rather than on a copy of it.
        /// </summary>
        internal static void s51l( ref DRAROVEL_CSAreaList.AreaListTarget list )
        {
            list._cs.Add( 3131, "French Polynesia - Marquesas Islands - Hiva Oa", -139.23, -9.89, -138.75, -9.64 );
            list._cs.Add( 3132, "French Polynesia - Marquesas Islands - Tahuata", -139.19, -10.08, -138.98, -9.86 );
            list._cs.Add( 3133, "French Polynesia - Marquesas Islands - Fatu Hiva", -138.75, -10.6, -138.54, -10.36 );
            // The main-islands box, -152.39 to -149.09 by -17.93 to -16.17, encloses the Huahine,
            // Raiatea, Bora Bora and Tahaa boxes that follow, so one point can fall inside several
            // entries.
            list._cs.Add( 3134, "French Polynesia - Society Islands - main islands", -152.39, -17.93, -149.09, -16.17 );
            list._cs.Add( 3135, "French Polynesia - Society Islands - Huahine", -151.11, -16.87, -150.89, -16.63 );
            list._cs.Add( 3136, "French Polynesia - Society Islands - Raiatea", -151.55, -16.96, -151.3, -16.68 );
            list._cs.Add( 3137, "French Polynesia - Society Islands - Bora Bora", -151.86, -16.62, -151.61, -16.39 );
            list._cs.Add( 3138, "French Polynesia - Society Islands - Tahaa", -151.63, -16.72, -151.36, -16.5 );
            // The east bound is exactly -54, the meridian given in the name.
            list._cs.Add( 3145, "French Guiana - west of 54°W", -54.61, 2.11, -54, 5.69 );
            list._cs.Add( 3249, "Gabon - onshore", 8.65, -3.98, 14.52, 2.32 );
            list._cs.Add( 3250, "Gambia - onshore", -16.88, 13.05, -13.79, 13.83 );
            list._cs.Add( 3251, "Georgia - onshore", 39.99, 41.04, 46.72, 43.59 );
            list._cs.Add( 3339, "Germany - onshore", 5.86, 47.27, 15.04, 55.09 );
            // Thuringen is cut at 10.5: this box ends at 10.5 and 3393 begins there, so the two
            // boxes share that meridian as an edge.
            list._cs.Add( 3392, "Germany - Thuringen - west of 10.5°E", 9.92, 50.35, 10.5, 51.56 );
            list._cs.Add( 3393, "Germany - Thuringen - east of 10.5°E", 10.5, 50.2, 12.56, 51.64 );
            // The Saxony halves overlap slightly. This one starts at 13.5, while the western half
            // 3395 ends at 13.51, so the strip 13.5 to 13.51 lies in both.
            list._cs.Add( 3394, "Germany - Saxony - east of 13.5°E", 13.5, 50.62, 15.04, 51.58 );
            list._cs.Add( 3395, "Germany - Saxony - west of 13.5°E", 11.89, 50.2, 13.51, 51.66 );
            // Deprecation is chained onto the value Add returns. The entry still keeps real
            // bounds, unlike the all-zero deprecated entries 1628 and 1661.
            list._cs.Add( 3396, "Germany - Mecklenburg-Vorpommern and Sachsen-Anhalt", 10.54, 50.94, 14.43, 53.05 ).MarkDeprecated( true );
            list._cs.Add( 3575, "Germany - East Germany - west of 12°E", 9.92, 50.2, 12, 54.23 );
            // This deprecated box is followed by its two halves, which overlap at the cut: 3644
            // starts at 10.49 and 3659 ends at 10.5.
            list._cs.Add( 3643, "Germany - Schleswig-Holstein", 7.8, 53.35, 11.35, 55.06 ).MarkDeprecated( true );
            list._cs.Add( 3644, "Germany - Schleswig-Holstein - east of 10.5°E", 10.49, 53.36, 11.4, 54.59 );
            list._cs.Add( 3659, "Germany - Schleswig-Holstein - west of 10.5°E", 7.8, 53.37, 10.5, 55.09 );
            // Lower Saxony is given in three longitude slices: up to 7.5, 7.5 to 10.51, and from
            // 10.5. The middle slice overlaps the eastern one by 0.01.
            list._cs.Add( 3703, "Germany - Lower Saxony west of 7.5°E", 6.58, 52.23, 7.5, 53.81 );
            list._cs.Add( 3705, "Germany - Lower Saxony east of 10.5°E", 10.5, 51.55, 11.59, 53.38 );
            list._cs.Add( 3707, "Germany - Lower Saxony 7.5°E to 10.5°E", 7.5, 51.28, 10.51, 53.95 );
            list._cs.Add( 3731, "Georgia - offshore", 38.97, 41.54, 41.71, 43.33 );
            list._cs.Add( 3879, "Germany - onshore east of 12°E", 12, 47.46, 15.04, 54.74 );
            // The offshore box lies entirely north of 55.24, and its west bound of 3.34 and north
            // bound of 55.92 reappear in 2860, added in V51k.
            list._cs.Add( 3892, "Germany - offshore North Sea west of 4.5°E", 3.34, 55.24, 4.5, 55.92 );
            // This box ends at 6 and 3904 starts at 6, so the two onshore slices meet on one
            // meridian without overlap.
            list._cs.Add( 3901, "Germany - onshore west of 6°E", 5.87, 50.97, 6, 51.83 );
            list._cs.Add( 3904, "Germany - onshore between 6°E and 12°E", 6, 47.27, 12, 55.09 );
            // The French Southern Territories come as pairs of a wide box and a small onshore box
            // inside it. Crozet 3919, for instance, spans 45.37 to 57.16, and Crozet onshore 3920
            // spans 50.09 to 52.36 within it.
            list._cs.Add( 3916, "French Southern Territories - Amsterdam onshore", 77.45, -37.93, 77.67, -37.74 );
            list._cs.Add( 3918, "French Southern Territories - Kerguelen", 62.96, -53.24, 75.66, -45.11 );
            list._cs.Add( 3919, "French Southern Territories - Crozet", 45.37, -49.82, 57.16, -42.61 );
            list._cs.Add( 3920, "French Southern Territories - Crozet onshore", 50.09, -46.53, 52.36, -45.87 );
            list._cs.Add( 3921, "French Southern Territories - Amsterdam & St Paul", 73.24, -42.08, 81.83, -34.47 );
            list._cs.Add( 3922, "French Southern Territories - St Paul onshore", 77.44, -38.79, 77.63, -38.63 );
            list._cs.Add( 3923, "French Southern Territories - Tromelin", 52.45, -18.69, 57.18, -12.59 );
            list._cs.Add( 3924, "French Southern Territories - Tromelin onshore", 54.46, -15.96, 54.6, -15.82 );
            list._cs.Add( 3925, "French Southern Territories - Glorieuses", 45.76, -12.8, 48.49, -10.65 );
            list._cs.Add( 3926, "French Southern Territories - Glorieuses onshore", 47.22, -11.63, 47.36, -11.5 );
            list._cs.Add( 3927, "French Southern Territories - Juan de Nova", 40.94, -19.21, 43.46, -15.35 );
            list._cs.Add( 3930, "French Southern Territories - Juan de Nova onshore", 42.67, -17.13, 42.82, -17 );
            list._cs.Add( 3932, "French Southern Territories - Bassas da India", 37.55, -23.21, 41.59, -19.07 );
            list._cs.Add( 3933, "French Southern Territories - Bassas da India onshore", 39.57, -21.58, 39.82, -21.37 );
            list._cs.Add( 3934, "French Southern Territories - Europa", 37.98, -25.7, 41.82, -20.91 );
            list._cs.Add( 3936, "French Southern Territories - Europa onshore", 40.26, -22.46, 40.46, -22.27 );
            // These bounds are identical to those of 1625, added further down, so the bounds alone
            // do not tell entries apart; the code does.
            list._cs.Add( 3993, "Germany - onshore 7.5°E to 10.5°E", 7.5, 47.27, 10.51, 55.09 );
            list._cs.Add( 3996, "Germany - onshore 10.5°E to 13.5°E", 10.5, 47.39, 13.51, 54.74 );
            list._cs.Add( 3997, "Germany - East Germany - 10.5°E to 13.5°E onshore", 10.5, 50.2, 13.51, 54.74 );
            list._cs.Add( 3998, "Germany - onshore east of 13.5°E", 13.5, 48.51, 15.04, 54.72 );
            list._cs.Add( 4000, "Germany - onshore 10.5°E to 12°E", 10.5, 47.39, 12, 54.59 );
            list._cs.Add( 4001, "Germany - onshore 12°E to 13.5°E", 12, 47.46, 13.51, 54.74 );
            list._cs.Add( 4003, "Germany - East Germany - east of 13.5°E onshore", 13.5, 50.62, 15.04, 54.72 );
            // The three Crozet slices cut at 48 and 54. Their outer edges, 45.37 and 57.16, match
            // the wide Crozet box 3919. The western and middle slices end at 48.01 and 54.01, so
            // each overlaps the next slice by 0.01.
            list._cs.Add( 4245, "French Southern Territories - Crozet west of 48°E", 45.37, -49.38, 48.01, -43.12 );
            // This box reaches south to -67.13 and east to 142, far beyond every other French
            // Southern box in this batch.
            list._cs.Add( 4246, "French Southern and Antarctic Territories", 37.98, -67.13, 142, -20.91 );
            list._cs.Add( 4247, "French Southern Territories - Crozet 48°E to 54°E", 48, -49.82, 54.01, -42.61 );
            list._cs.Add( 4248, "French Southern Territories - Crozet east of 54°E", 54, -49.61, 57.16, -43.3 );
            // The box starts at 62.96, the same west edge as Kerguelen 3918, and ends at 66, where
            // 4250 begins.
            list._cs.Add( 4249, "French Southern Territories - 60°E to 66°E", 62.96, -53.03, 66, -45.73 );
            list._cs.Add( 4250, "French Southern Territories - 66°E to 72°E", 66, -53.24, 72.01, -45.11 );
            list._cs.Add( 4251, "French Southern Territories - 72°E to 78°E", 72, -51.19, 78.01, -34.47 );
            list._cs.Add( 4252, "French Southern Territories - east of 78°E", 78, -42.04, 81.83, -34.5 );
            list._cs.Add( 4490, "Germany - Hamburg", 8.33, 53.36, 10.41, 53.99 );
            list._cs.Add( 4580, "Germany - Baden-Wurttemberg", 7.51, 47.54, 10.5, 49.8 );
            list._cs.Add( 4584, "Germany - Saarland", 6.35, 49.11, 7.41, 49.64 );
            // The codes drop back into the low thousands here. The country-level entries from
            // Ghana to Iceland follow, mixed with their subdivisions.
            list._cs.Add( 1104, "Ghana", -3.79, 1.4, 2.1, 11.16 );
            list._cs.Add( 1105, "Gibraltar", -5.42, 36, -4.89, 36.16 );
            list._cs.Add( 1106, "Greece", 18.26, 33.26, 30.23, 41.75 );
            // The longitude span runs from -75 to 7.99, so this one box crosses the prime
            // meridian.
            list._cs.Add( 1107, "Greenland", -75, 56.38, 7.99, 87.02 );
            list._cs.Add( 1108, "Grenada", -63.28, 11.36, -60.82, 13.4 );
            list._cs.Add( 1109, "Guadeloupe", -62.81, 15.06, -57.54, 18.53 );
            list._cs.Add( 1110, "Guam", 141.19, 10.95, 148.18, 15.91 );
            list._cs.Add( 1111, "Guatemala", -94.57, 10.6, -88.16, 17.83 );
            list._cs.Add( 1112, "Guinea", -18.26, 7.19, -7.65, 12.68 );
            list._cs.Add( 1113, "Guinea-Bissau", -19.8, 8.64, -13.64, 12.69 );
            list._cs.Add( 1114, "Guyana", -61.39, 1.18, -55.77, 10.7 );
            list._cs.Add( 1115, "Haiti", -75.73, 14.73, -71.62, 20.72 );
            list._cs.Add( 1116, "Heard Island and McDonald Islands", 62.92, -59.02, 83.57, -49.5 );
            list._cs.Add( 1117, "Honduras", -89.36, 12.98, -79.87, 19.59 );
            list._cs.Add( 1119, "Hungary", 16.11, 45.74, 22.9, 48.58 );
            list._cs.Add( 1120, "Iceland", -30.87, 59.96, -5.55, 69.59 );
            list._cs.Add( 1250, "Holy See (Vatican City State)", 12.44, 41.9, 12.46, 41.91 );
            list._cs.Add( 1468, "Guinea - west of 12°W", -15.13, 9.01, -12, 12.68 );
            list._cs.Add( 1469, "Guinea - east of 12°W", -12, 7.19, -7.65, 12.51 );
            list._cs.Add( 1505, "Ghana - offshore", -3.79, 1.4, 2.1, 6.06 );
            list._cs.Add( 1551, "Grenada and southern Grenadines - onshore", -61.84, 11.94, -61.35, 12.57 );
            list._cs.Add( 1625, "Germany - West-Germany - 7.5°E to 10.5°E", 7.5, 47.27, 10.51, 55.09 );
            // This entry is added with all four bounds zero and is marked deprecated, like 1661 in
            // V51k.
            list._cs.Add( 1628, "Germany - west of 4.5°E", 0, 0, 0, 0 ).MarkDeprecated( true );
            // The named parallel 15°51'30"N works out as 15 + 51/60 + 30/3600 ≈ 15.858. This box
            // starts at 15.85 and 2121 ends at 15.86, so both contain that parallel.
            list._cs.Add( 2120, "Guatemala - north of 15°51'30\"N", -91.86, 15.85, -88.34, 17.83 );
            list._cs.Add( 2121, "Guatemala - south of 15°51'30\"N", -92.29, 13.69, -88.19, 15.86 );
            list._cs.Add( 2386, "Greenland - Hayes Peninsula", -73.29, 75.86, -60.98, 79.2 );
            // This one is deprecated yet still keeps real bounds, -55 to -40 by 59.75 to 72.
            list._cs.Add( 2407, "Greenland - south of 72°N", -55, 59.75, -40, 72 ).MarkDeprecated( true );
            // The three West Germany bands overlap at their seams. N starts at 52.33 where C ends
            // at 52.34, and C starts at 50.33 where S ends at 50.34.
            list._cs.Add( 2541, "Germany - West Germany N", 6.58, 52.33, 11.59, 55.09 );
            list._cs.Add( 2542, "Germany - West Germany C", 5.86, 50.33, 12.03, 52.34 );
            list._cs.Add( 2543, "Germany - West Germany S", 6.11, 47.27, 13.84, 50.34 );
            // The Greenland east bands from here on step through 3° of latitude, and each meets
            // the next on a whole degree such as 78 or 75.
            list._cs.Add( 2556, "Greenland - north of 81°N", -65.06, 81, -11.81, 83.67 );
            list._cs.Add( 2557, "Greenland - east - 78°N to 81°N", -44, 78, -14.33, 81 );
            list._cs.Add( 2558, "Greenland - east - 75°N to 78°N", -44, 75, -17.12, 78 );
            list._cs.Add( 2559, "Greenland - east - 72°N to 75°N", -38, 72, -17.21, 75 );
            list._cs.Add( 2560, "Greenland - east - 69°N to 72°N", -38, 69, -21.32, 72 );
            list._cs.Add( 3118, "Grenada - main island - onshore", -61.84, 11.94, -61.54, 12.29 );
        } // s51l

        /// <summary>
        /// Appends the second batch in the same form and order-of-writing as s51l. It also takes
        /// the target by ref. Areas of one country are split across both methods: Greenland and
        /// Germany entries appear in each.
        /// </summary>
        internal static void V51k( ref DRAROVEL_CSAreaList.AreaListTarget list )
        {
            // The north bound of 83.67 matches 2556, the band north of 81°N, added in s51l.
            list._cs.Add( 3119, "Greenland - onshore", -73.29, 59.74, -11.81, 83.67 );
            list._cs.Add( 3252, "Ghana - onshore", -3.25, 4.67, 1.23, 11.16 );
            list._cs.Add( 3253, "Gibraltar - onshore", -5.42, 36.07, -5.27, 36.16 );
            list._cs.Add( 3254, "Greece - onshore", 19.57, 34.88, 28.3, 41.75 );
            list._cs.Add( 3255, "Guam - onshore", 144.58, 13.18, 145.01, 13.7 );
            list._cs.Add( 3256, "Guatemala - onshore", -92.29, 13.69, -88.19, 17.83 );
            list._cs.Add( 3257, "Guinea - onshore", -15.13, 7.19, -7.65, 12.68 );
            list._cs.Add( 3258, "Guinea-Bissau - onshore", -16.77, 10.87, -13.64, 12.69 );
            list._cs.Add( 3259, "Guyana - onshore", -61.39, 1.18, -56.47, 8.58 );
            list._cs.Add( 3260, "Haiti - onshore", -74.52, 17.97, -71.62, 20.15 );
            list._cs.Add( 3261, "Honduras - onshore", -89.36, 12.98, -83.08, 16.49 );
            // The west coast box 3362 spans 59.74 to 79 in latitude. It is followed by 3°
            // sub-bands from 63 to 78 and a final 1° band from 78 to 79.
            list._cs.Add( 3362, "Greenland - west coast", -73.29, 59.74, -42.52, 79 );
            list._cs.Add( 3363, "Greenland - west coast - 63°N to 66°N", -53.7, 63, -49.17, 66 );
            list._cs.Add( 3364, "Greenland - west coast - 66°N to 69°N", -54.09, 66, -49.4, 69 );
            list._cs.Add( 3365, "Greenland - west coast - 69°N to 72°N", -56.06, 69, -49.11, 72 );
            list._cs.Add( 3366, "Greenland - west coast - 72°N to 75°N", -58.21, 72, -52.02, 75 );
            list._cs.Add( 3367, "Greenland - west coast - 75°N to 78°N", -72.79, 75, -56.31, 78 );
            list._cs.Add( 3368, "Greenland - west coast - 78°N to 79°N", -73.29, 78, -65.24, 79 );
            list._cs.Add( 3369, "Greenland - east coast - 68°N to 69°N", -26.99, 68.66, -25.14, 69 );
            list._cs.Add( 3370, "Greenland - east coast - 69°N to 72°N", -29.69, 69, -21.32, 72 );
            list._cs.Add( 3371, "Greenland - east coast - 72°N to 75°N", -29.15, 72, -19.89, 74.58 );
            // The longitude strips run in 6° steps from -72 to -6, but this first strip is only 3°
            // wide, from -75 to -72. From 3452 onward, each strip reaches 84 in latitude.
            list._cs.Add( 3449, "Greenland - west of 72°W", -75, 74.52, -72, 79.04 );
            list._cs.Add( 3450, "Greenland - 72°W to 66°W", -72, 73.24, -66, 80.9 );
            list._cs.Add( 3451, "Greenland - 66°W to 60°W", -66, 68.92, -60, 82.22 );
            list._cs.Add( 3452, "Greenland - 60°W to 54°W", -60, 58.91, -54, 84 );
            list._cs.Add( 3453, "Greenland - 54°W to 48°W", -54, 56.9, -48, 84 );
            list._cs.Add( 3454, "Greenland - 48°W to 42°W", -48, 56.38, -42, 84 );
            list._cs.Add( 3455, "Greenland - 42°W to 36°W", -42, 56.56, -36, 84 );
            list._cs.Add( 3456, "Greenland - 36°W to 30°W", -36, 60.16, -30, 84 );
            list._cs.Add( 3457, "Greenland - 30°W to 24°W", -30, 64.96, -24, 84 );
            list._cs.Add( 3458, "Greenland - 24°W to 18°W", -24, 67.7, -18, 84 );
            list._cs.Add( 3459, "Greenland - 18°W to 12°W", -18, 68.67, -12, 84 );
            list._cs.Add( 3460, "Greenland - 12°W to 6°W", -12, 72.43, -6, 84 );
            list._cs.Add( 3846, "Greenland - southwest coast south of 63°N", -50.72, 59.74, -42.52, 63 );
            // The named parallel 14°38'30"N is 14 + 38/60 + 30/3600 ≈ 14.642. This north box
            // starts at 14.64 and 3850 ends at 14.65, so the halves overlap across it.
            list._cs.Add( 3848, "Honduras - onshore north of 14°38'30\"N", -89.23, 14.64, -83.08, 16.49 );
            list._cs.Add( 3850, "Honduras - onshore south of 14°38'30\"N", -89.36, 12.98, -84.4, 14.65 );
            // The Heard Island slices cut at 66, 72 and 78. The 66°E to 72°E and 72°E to 78°E
            // slices end at 72.01 and 78.01, each running 0.01 past the start of the next slice.
            list._cs.Add( 4173, "Heard Island and McDonald Islands - west of 66°E", 62.92, -57.5, 66, -53.43 );
            list._cs.Add( 4181, "Heard Island and McDonald Islands - 66°E to 72°E", 66, -58.96, 72.01, -51.18 );
            list._cs.Add( 4184, "Heard Island and McDonald Islands - 72°E to 78°E", 72, -59.02, 78.01, -49.5 );
            list._cs.Add( 4185, "Heard Island and McDonald Islands - east of 78°E", 78, -58.47, 83.57, -50.65 );
            // The bounds 58.0 and 59.0 are written with decimal points but hold the same double
            // values as 58 and 59.
            list._cs.Add( 4454, "Greenland - 58°N to 85°N", -75, 58.0, -6.99, 85.01 );
            list._cs.Add( 4461, "Greenland - 59°N to 84°N", -75, 59.0, -10.0, 84.01 );
            list._cs.Add( 1121, "India", 65.6, 3.87, 97.42, 35.51 );
            list._cs.Add( 1122, "Indonesia", 92.01, -13.95, 141.46, 7.79 );
            list._cs.Add( 1285, "Indonesia - Bali, Java and western Sumatra onshore", 95.16, -8.91, 115.77, 5.97 );
            list._cs.Add( 1287, "Indonesia - Banga & Belitung Islands", 105.07, -3.3, 108.35, -1.44 );
            list._cs.Add( 1584, "Indonesia - Java and Java Sea - west of 108°E", 105.06, -7.79, 108, -4.07 );
            list._cs.Add( 1585, "Indonesia - Java and Java Sea - east of 114°E", 114, -8.91, 117.01, -5.33 );
            list._cs.Add( 1586, "Indonesia - Java and Java Sea - 108°E to 114°E", 108, -8.67, 114, -4.27 );
            // The Indonesia pairs split each 6° slice at the equator: the northern box starts at
            // latitude 0 and the southern box ends at 0. The one exception is 1658, which reaches
            // 0.01.
            list._cs.Add( 1649, "Indonesia - 96°E to 102°E, N hemisphere", 96, 0, 102, 7.49 );
            list._cs.Add( 1650, "Indonesia - 96°E to 102°E, S hemisphere", 96, -8.86, 102, 0 );
            list._cs.Add( 1651, "Indonesia - 102°E to 108°E, N hemisphere", 102, 0, 108, 6.94 );
            list._cs.Add( 1652, "Indonesia - 102°E to 108°E, S hemisphere", 102, -10.73, 108.01, 0 );
            list._cs.Add( 1653, "Indonesia - 108°E to 114°E, N hemisphere", 108, 0, 114, 7.37 );
            list._cs.Add( 1654, "Indonesia - 108°E to 114°E, S hemisphere", 108, -12.07, 114, 0 );
            list._cs.Add( 1655, "Indonesia - 114°E to 120°E, N hemisphere", 114, 0, 120, 4.37 );
            list._cs.Add( 1656, "Indonesia - 114°E to 120°E, S hemisphere", 114, -13.06, 120.01, 0 );
            list._cs.Add( 1657, "Indonesia - 120°E to 126°E, N hemisphere", 120, 0, 126, 5.48 );
            list._cs.Add( 1658, "Indonesia - 120°E to 126°E, S hemisphere", 120, -13.95, 126.01, 0.01 );
            list._cs.Add( 1659, "Indonesia - 126°E to 132°E, N hemisphere", 126, 0, 132, 6.68 );
            list._cs.Add( 1660, "Indonesia - 126°E to 132°E, S hemisphere", 126, -9.45, 132, 0 );
            // This northern 132°E to 138°E box has all-zero bounds and is deprecated, so only its
            // southern partner 1662 carries real bounds.
            list._cs.Add( 1661, "Indonesia - 132°E to 138°E, N hemisphere", 0, 0, 0, 0 ).MarkDeprecated( true );
            list._cs.Add( 1662, "Indonesia - 132°E to 138°E, S hemisphere", 132, -10.06, 138.01, 0 );
            list._cs.Add( 1663, "Indonesia - east of 138°E, S hemisphere", 138, -10.84, 141.46, 0 );
            // The India bands mix latitude cuts at 15, 21 and 28 with longitude cuts every 6° from
            // 72. A point can therefore fall in one latitude band and one longitude band at the
            // same time.
            list._cs.Add( 1672, "India - onshore 15°N to 21°N", 70.14, 15, 87.15, 21.01 );
            list._cs.Add( 1673, "India - mainland south of 15°N", 73.94, 8.02, 80.4, 15.01 );
            list._cs.Add( 1676, "India - north of 28°N", 70.35, 28, 81.64, 35.51 );
            list._cs.Add( 1677, "India - onshore 21°N to 28°N and west of 82°E", 68.13, 21, 82.01, 28.01 );
            list._cs.Add( 1678, "India - onshore north of 21°N and east of 82°E", 82, 21, 97.42, 29.47 );
            list._cs.Add( 1679, "India - onshore west of 72°E", 68.13, 20.64, 72.01, 28.22 );
            list._cs.Add( 1680, "India - mainland 72°E to 78°E", 72, 8.02, 78.01, 35.51 );
            list._cs.Add( 1681, "India - onshore 78°E to 84°E", 78, 8.29, 84.01, 35.5 );
            list._cs.Add( 1682, "India - onshore 84°E to 90°E", 84, 18.18, 90.01, 28.14 );
            list._cs.Add( 1683, "India - mainland 90°E to 96°E", 90, 21.94, 96.01, 29.42 );
            list._cs.Add( 1684, "India - east of 96°E", 96, 27.1, 97.42, 29.47 );
            list._cs.Add( 2577, "Indonesia - Java Sea - offshore northwest Java", 105.77, -6.89, 110.01, -4.07 );
            list._cs.Add( 2588, "Indonesia - Bali Sea west", 112.8, -8.46, 117.01, -6.8 );
            // Iceland onshore is cut at -24 and -18. Neighbouring slices share those meridians
            // exactly, with no 0.01 overlap.
            list._cs.Add( 2851, "Iceland - onshore west of 24°W", -24.66, 64.71, -24, 65.86 );
            list._cs.Add( 2852, "Iceland - onshore 24°W to 18°W", -24, 63.34, -18, 66.52 );
            list._cs.Add( 2853, "Iceland - onshore east of 18°W", -18, 63.45, -13.38, 66.59 );
            // These Greenland east and west bands continue the 3° series from 2556 to 2560 in
            // s51l, starting at 2561.
            list._cs.Add( 2561, "Greenland - east - 66°N to 69°N", -42, 66, -25.14, 69 );
            list._cs.Add( 2562, "Greenland - east - 63°N to 66°N", -46, 63, -36, 66 );
            list._cs.Add( 2563, "Greenland - west - 78°N to 81°N", -73.29, 78, -44, 81 );
            list._cs.Add( 2564, "Greenland - west - 75°N to 78°N", -72.79, 75, -44, 78 );
            list._cs.Add( 2565, "Greenland - west - 72°N to 75°N", -58.21, 72, -38, 75 );
            list._cs.Add( 2566, "Greenland - west - 69°N to 72°N", -56.06, 69, -38, 72 );
            list._cs.Add( 2567, "Greenland - west - 66°N to 69°N", -54.09, 66, -42, 69 );
            list._cs.Add( 2568, "Greenland - west - 63°N to 66°N", -53.7, 63, -46, 66 );
            list._cs.Add( 2569, "Greenland - south of 63°N", -50.72, 59.74, -41.33, 63 );
            list._cs.Add( 2570, "Greenland - Scoresbysund area", -29.69, 68.66, -19.89, 74.58 );
            list._cs.Add( 2571, "Greenland - Ammassalik area", -38.86, 65.52, -36.81, 65.91 );
            list._cs.Add( 2572, "Greenland - southwest coast east of 48°W", -48, 59.74, -42.52, 62.05 );
            list._cs.Add( 2573, "Greenland - southwest coast 54°W to 48°W", -54, 60.63, -48, 73.05 );
            // This box contains both St Martin 2890 and St Barthelemy 2891, added below: its edges
            // -63.21 and -62.73 and its latitudes 17.82 to 18.17 enclose them.
            list._cs.Add( 2828, "Guadeloupe - St Martin and St Barthelemy - onshore", -63.21, 17.82, -62.73, 18.17 );
            list._cs.Add( 2829, "Guadeloupe - Grande-Terre and surrounding islands - onshore", -61.85, 15.8, -60.97, 16.55 );
            // The west bound 3.34 and north bound 55.92 are the same as the offshore North Sea box
            // 3892, so that box lies inside this one.
            list._cs.Add( 2860, "Germany - west of 6°E", 3.34, 50.97, 6, 55.92 );
            list._cs.Add( 2890, "Guadeloupe - St Martin - onshore", -63.21, 18.01, -62.96, 18.17 );
            list._cs.Add( 2891, "Guadeloupe - St Barthelemy - onshore", -62.92, 17.82, -62.73, 17.98 );
            // This box lies inside 2829, whose bounds -61.85 to -60.97 by 15.8 to 16.55 also
            // enclose La Desirade 2893.
            list._cs.Add( 2892, "Guadeloupe - Grande-Terre and Basse-Terre - onshore", -61.85, 15.88, -61.15, 16.55 );
            list._cs.Add( 2893, "Guadeloupe - La Desirade - onshore", -61.13, 16.26, -60.97, 16.38 );
        } // V51k
    } // End of DRAROVEL_CSAreaList
} // namespace LorlaRel.RENNORIX
