/*
 * Two internal static methods fill the `_cs` collection of a caller-supplied AreaListTarget with
 * area records. Each record is a numeric code, a descriptive name and a bounding box whose values
 * read as west longitude, south latitude, east longitude and north latitude in degrees. Each
 * record is one Add call. Where Add's result is used, MarkDeprecated(true) is called on it, so the
 * record is still added but flagged. Neither method reads or keeps state of its own, and the shown
 * code gives the two methods disjoint sets of codes, so calling them in either order yields the
 * same records and changes only the insertion order. Records land in the order written, which is
 * neither by name nor by code.
 */
using System.Runtime.CompilerServices;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Area list.
    /// </summary>
    public partial class DRAROVEL_CSAreaList : DRAROVEL_CSAbstractList
    {
        /// <summary>
        /// Adds Poland zones, Russian longitude bands, Portugal's islands, several onshore country
        /// boxes, then a run from Taiwan to Suriname that includes Spain, Sweden and St Helena.
        /// Because list is passed by ref, every Add works on the caller's own AreaListTarget
        /// variable rather than on a copy. Calling the method twice on one target repeats every
        /// Add, and the result then depends on how Add treats a code it has already seen.
        /// </summary>
        internal static void AddAreasPolandToSpain( ref AreaListTarget list )
        {
            // The Poland zone boxes overlap: zone III spans 52.16–54.89°N and 14.14–20°E, while
            // zone IV spans 49.39–53.34°N and 14.14–19.09°E. A point at 53°N, 15°E therefore lies
            // inside both.
            list._cs.Add( 1517, "Poland - zone III", 14.14, 52.16, 20, 54.89);
            list._cs.Add( 1518, "Poland - zone IV", 14.14, 49.39, 19.09, 53.34);
            list._cs.Add( 1519, "Poland - zone V", 18.33, 49.39, 19.67, 51.34);
            list._cs.Add( 1520, "Poland - west of 16.5°E", 14.14, 50.26, 16.5, 55.35);
            // In these Russian bands the west and east edges sit on the meridians in the name,
            // while south and north follow the band's own extent. For example, 1765 runs between
            // exactly 30° and 36°E but only from 50.34° to 70.02°N.
            list._cs.Add( 1764, "Russia - 24°E to 30°E onshore", 26.61, 55.69, 30, 69.47);
            list._cs.Add( 1765, "Russia - 30°E to 36°E onshore", 30, 50.34, 36, 70.02);
            list._cs.Add( 1777, "Russia - 102°E to 108°E onshore", 102, 49.64, 108, 79.48);
            list._cs.Add( 1778, "Russia - 108°E to 114°E onshore", 108, 49.14, 114, 76.81);
            list._cs.Add( 1779, "Russia - 114°E to 120°E onshore", 114, 49.51, 120, 75.96);
            list._cs.Add( 1780, "Russia - 120°E to 126°E onshore", 120, 51.51, 126, 74);
            // In the three-degree bands from 2690 on, neighbours share a boundary meridian: 2690
            // ends at 133.5 where 2691 starts, so a point exactly on 133.5°E sits on the edge of
            // both boxes.
            list._cs.Add( 2690, "Russia - 130.5°E to 133.5°E onshore", 130.5, 42.25, 133.5, 71.99);
            list._cs.Add( 2691, "Russia - 133.5°E to 136.5°E onshore", 133.5, 42.74, 136.5, 75.9);
            list._cs.Add( 2692, "Russia - 136.5°E to 139.5°E onshore", 136.5, 44.76, 139.5, 76.27);
            list._cs.Add( 2693, "Russia - 139.5°E to 142.5°E onshore", 139.5, 45.84, 142.5, 76.23);
            list._cs.Add( 2694, "Russia - 142.5°E to 145.5°E onshore", 142.5, 43.61, 145.5, 75.98);
            list._cs.Add( 2695, "Russia - 145.5°E to 148.5°E onshore", 145.5, 43.6, 148.5, 76.76);
            list._cs.Add( 2696, "Russia - 148.5°E to 151.5°E onshore", 148.5, 45.21, 151.5, 76.82);
            list._cs.Add( 2697, "Russia - 151.5°E to 154.5°E onshore", 151.5, 46.72, 154.5, 76.26);
            list._cs.Add( 2698, "Russia - 154.5°E to 157.5°E onshore", 154.5, 49.02, 157.5, 77.2);
            list._cs.Add( 2699, "Russia - 157.5°E to 160.5°E onshore", 157.5, 51.36, 160.5, 71.12);
            list._cs.Add( 2700, "Russia - 160.5°E to 163.5°E onshore", 160.5, 54.34, 163.5, 70.98);
            list._cs.Add( 2701, "Russia - 163.5°E to 166.5°E onshore", 163.5, 54.69, 166.5, 69.82);
            list._cs.Add( 2702, "Russia - 166.5°E to 169.5°E onshore", 166.5, 54.45, 169.5, 70.07);
            list._cs.Add( 2703, "Russia - 169.5°E to 172.5°E onshore", 169.5, 59.86, 172.5, 70.19);
            list._cs.Add( 2704, "Russia - 172.5°E to 175.5°E onshore", 172.5, 60.99, 175.5, 70.02);
            list._cs.Add( 2705, "Russia - 175.5°E to 178.5°E onshore", 175.5, 62.09, 178.5, 71.1);
            // Here the west edge (178.5) is greater than the east edge (-178.5). The three-degree
            // band named in the text runs across the 180° meridian, so reading the two numbers as
            // a plain min/max would instead cover 357 degrees of longitude.
            list._cs.Add( 2706, "Russia - 178.5°E to 178.5°W onshore", 178.5, 62.24, -178.5, 71.65);
            list._cs.Add( 2707, "Russia - 178.5°W to 175.5°W onshore", -178.5, 64.74, -175.5, 71.61);
            list._cs.Add( 2708, "Russia - 175.5°W to 172.5°W onshore", -175.5, 64.2, -172.5, 67.78);
            list._cs.Add( 2709, "Russia - 172.5°W to 169.5°W onshore", -172.5, 64.35, -169.57, 67.06);
            list._cs.Add( 2747, "Russia - 19.5°E to 22.5°E onshore", 19.57, 54.32, 22.5, 55.32);
            // The box is narrower than the band in its name: it starts at 22.5 but ends at 22.87
            // rather than 25.5, covering 0.37 degrees of longitude. The next entry likewise starts
            // at 26.61 instead of 25.5.
            list._cs.Add( 2748, "Russia - 22.5°E to 25.5°E onshore", 22.5, 54.34, 22.87, 55.07);
            list._cs.Add( 2749, "Russia - 25.5°E to 28.5°E onshore", 26.61, 56.05, 28.51, 68.93);
            list._cs.Add( 2750, "Russia - 28.5°E to 31.5°E onshore", 28.5, 52.85, 31.5, 69.85);
            list._cs.Add( 2751, "Russia - 31.5°E to 34.5°E onshore", 31.5, 51.24, 34.5, 70.02);
            // The Portugal island records use small boxes around single islands or island groups,
            // so each spans well under a degree; Selvagens, for example, covers 0.32° of longitude
            // and 0.23° of latitude.
            list._cs.Add( 2779, "Portugal - Selvagens onshore", -16.11, 29.98, -15.79, 30.21);
            list._cs.Add( 2870, "Portugal - Madeira and Porto Santo islands onshore", -17.31, 32.58, -16.23, 33.15);
            list._cs.Add( 2871, "Portugal - Azores E - S Miguel onshore", -25.92, 37.65, -25.08, 37.96);
            list._cs.Add( 2872, "Portugal - Azores C - Terceira onshore", -27.44, 38.57, -26.97, 38.86);
            list._cs.Add( 2873, "Portugal - Azores C - Faial onshore", -28.9, 38.46, -28.54, 38.7);
            list._cs.Add( 2874, "Portugal - Azores C - Pico onshore", -28.61, 38.32, -27.98, 38.61);
            list._cs.Add( 2875, "Portugal - Azores C - S Jorge onshore", -28.37, 38.48, -27.71, 38.8);
            // Add's return value carries the flag: MarkDeprecated(true) is applied to the record
            // just created, so it still enters the list alongside the active Poland entries.
            list._cs.Add( 3168, "Poland - west of 18°E", 14.14, 49.98, 18, 54.85).MarkDeprecated(true);
            list._cs.Add( 3170, "Poland - east of 24°E", 24, 50.4, 24.16, 50.9).MarkDeprecated(true);
            // The Poland onshore box keeps the zones' west edge of 14.14, but its south edge of 49
            // lies below every Poland zone box in this method, the lowest of which is 49.39.
            list._cs.Add( 3293, "Poland - onshore", 14.14, 49, 24.15, 54.89);
            list._cs.Add( 3294, "Puerto Rico - onshore", -67.97, 17.87, -65.19, 18.57);
            list._cs.Add( 3295, "Romania - onshore", 20.26, 43.62, 29.74, 48.27);
            list._cs.Add( 3337, "Reunion - onshore", 55.16, -21.42, 55.91, -20.81);
            list._cs.Add( 3537, "Portugal - mainland - offshore", -13.87, 34.91, -7.24, 41.88);
            // This wide box, 29.24–43.07°N and -35.58 to -12.48, covers both archipelagos. Later
            // entries split it by meridian and reuse its outer edges: 3682 keeps the west edge
            // -35.58 and north edge 43.07, and 3678 keeps the south edge 29.24 and east edge
            // -12.48.
            list._cs.Add( 3670, "Portugal - Azores and Madeira", -35.58, 29.24, -12.48, 43.07);
            list._cs.Add( 3677, "Portugal - Azores 30°W to 24°W", -30, 33.52, -24, 42.96);
            // The whole-country boxes (codes 1228–1233) are wider than their onshore counterparts
            // elsewhere in the list. Taiwan 1228 spans 114.32–123.61°E, while the onshore
            // mainland-and-Penghu box 3315 spans only 119.25–122.06°E.
            list._cs.Add( 1228, "Taiwan", 114.32, 17.36, 123.61, 26.96);
            list._cs.Add( 1229, "Tajikistan", 67.36, 36.67, 75.19, 41.05);
            list._cs.Add( 1230, "Tanzania", 29.34, -11.75, 43.29, -0.99);
            list._cs.Add( 1231, "Thailand", 95.52, 5.63, 105.64, 20.46);
            list._cs.Add( 1232, "Togo", -0.15, 2.91, 2.42, 11.14);
            list._cs.Add( 1233, "Tokelau", -175.86, -11.04, -167.98, -6.46);
            // All four bounds are zero, so this box collapses to a single point at 0°, 0°. Among
            // the records shown, only deprecated entries carry such bounds, namely 1361, 1846 and
            // 1847.
            list._cs.Add( 1361, "Sudan - south", 0, 0, 0, 0).MarkDeprecated(true);
            list._cs.Add( 1666, "Thailand - east of 102°E", 102, 6.02, 105.64, 18.44);
            // This box ends at 102.01, while 1666 starts at 102, so the two Thailand boxes overlap
            // in a strip 0.01 degrees wide.
            list._cs.Add( 1667, "Thailand - onshore and GoT 96°E to102°E", 97.34, 5.63, 102.01, 20.46);
            list._cs.Add( 1727, "Suriname - offshore", -57.25, 5.34, -52.66, 9.35);
            list._cs.Add( 1846, "Sudan - south - west of 30°E", 0, 0, 0, 0).MarkDeprecated(true);
            list._cs.Add( 1847, "Sudan - south - east of 30°E", 0, 0, 0, 0).MarkDeprecated(true);
            list._cs.Add( 2327, "Syria - Al Whaleed area", 39.15, 35.33, 40.41, 35.9);
            list._cs.Add( 2328, "Syria - Shaddadeh area", 40.5, 35.79, 41.39, 36.5);
            list._cs.Add( 2329, "Syria - Deir area", 39.3, 34.49, 40.81, 35.9);
            // The two mainland Spain boxes overlap between longitudes -7.54 and -4.5 and latitudes
            // 41.5 and 43.56. A point there matches both boxes, so the box alone cannot pick one
            // of them.
            list._cs.Add( 2336, "Spain - mainland except northwest", -7.54, 35.26, 3.39, 43.56);
            list._cs.Add( 2337, "Spain - mainland northwest", -9.37, 41.5, -4.5, 43.82);
            list._cs.Add( 2358, "Thailand - Bongkot field", 102.16, 6.74, 103.05, 8.16);
            list._cs.Add( 2366, "Spain - mainland onshore", -9.37, 35.95, 3.39, 43.82);
            list._cs.Add( 2367, "Spain - mainland northeast", -9.37, 39.96, 3.39, 43.82);
            list._cs.Add( 2368, "Spain - mainland southwest", -7.54, 35.95, 0.28, 41.98);
            // The Sweden boxes that follow overlap their neighbours. For example, 2833 spans
            // 10.93–13.11°E and 2834 spans 12.12–14.79°E, so both cover 12.12–13.11°E.
            list._cs.Add( 2833, "Sweden - 12 00", 10.93, 56.74, 13.11, 60.13);
            list._cs.Add( 2834, "Sweden - 13 30", 12.12, 55.28, 14.79, 62.28);
            list._cs.Add( 2835, "Sweden - 15 00", 13.54, 55.95, 16.15, 61.62);
            list._cs.Add( 2836, "Sweden - 16 30", 15.41, 56.15, 17.63, 62.26);
            list._cs.Add( 2837, "Sweden - 18 00", 17.08, 58.66, 19.61, 60.7);
            list._cs.Add( 2838, "Sweden - 14 15", 11.93, 61.55, 15.55, 64.39);
            list._cs.Add( 2839, "Sweden - 15 45", 13.66, 60.44, 17.01, 65.13);
            list._cs.Add( 2840, "Sweden - 17 15", 14.31, 62.12, 19.04, 67.19);
            list._cs.Add( 2841, "Sweden - 18 45", 17.18, 56.86, 20.22, 66.17);
            list._cs.Add( 2842, "Sweden - 20 15", 16.08, 63.45, 23.28, 69.07);
            list._cs.Add( 2843, "Sweden - 21 45", 19.63, 65.01, 22.91, 66.43);
            list._cs.Add( 2844, "Sweden - 23 15", 21.85, 65.49, 24.17, 68.14);
            // The gon-named boxes cover the same country as the preceding group and overlap it;
            // 2845 shares the west edge 10.93 with 2833, and 2846 shares the south edge 55.28 with
            // 2834.
            list._cs.Add( 2845, "Sweden - 7.5 gon W", 10.93, 57.29, 12.91, 59.73);
            list._cs.Add( 2846, "Sweden - 5 gon W", 11.81, 55.28, 15.44, 64.39);
            list._cs.Add( 2847, "Sweden - 2.5 gon W", 13.66, 55.95, 17.73, 67.18);
            list._cs.Add( 2848, "Sweden - 0 gon", 16.08, 56.86, 20.22, 68.54);
            list._cs.Add( 2849, "Sweden - 2.5 gon E", 18.4, 63.37, 22.2, 69.07);
            list._cs.Add( 2850, "Sweden - 5 gon E", 21.34, 65.24, 24.17, 68.58);
            list._cs.Add( 3182, "St Helena - Ascension Island", -14.46, -8.03, -14.24, -7.83);
            list._cs.Add( 3183, "St Helena - St Helena Island", -5.85, -16.08, -5.58, -15.85);
            list._cs.Add( 3184, "St Helena - Tristan da Cunha", -12.76, -40.42, -9.8, -37);
            // The Canary Islands box spans about 10.2 degrees of longitude, from -21.93 to -11.75,
            // far wider than the single-island boxes nearby.
            list._cs.Add( 3199, "Spain - Canary Islands", -21.93, 24.6, -11.75, 32.76);
            list._cs.Add( 3297, "St Kitts and Nevis - onshore", -62.92, 17.06, -62.5, 17.46);
            list._cs.Add( 3298, "St Lucia - onshore", -61.13, 13.66, -60.82, 14.16);
            list._cs.Add( 3299, "St Pierre and Miquelon - onshore", -56.48, 46.69, -56.07, 47.19);
            list._cs.Add( 3300, "St Vincent and the Grenadines - onshore", -61.52, 12.54, -61.07, 13.44);
            list._cs.Add( 3310, "Sri Lanka - onshore", 79.64, 5.86, 81.95, 9.88);
            list._cs.Add( 3312, "Suriname - onshore", -58.08, 1.83, -53.95, 6.06);
        }

        /// <summary>
        /// Adds Sweden through Thailand onshore boxes, more Portugal islands and Reunion, then
        /// country boxes from Rwanda to Slovenia, Sierra Leone and Saudi Arabia sub-areas, the
        /// remaining Russian bands, Slovenia regions and deprecated Serbia and Montenegro records.
        /// Like the first method it only calls Add on list._cs through the ref parameter. None of
        /// its codes is among those added by the first method.
        /// </summary>
        internal static void AddAreasSwedenToSlovenia( ref AreaListTarget list )
        {
            // The Sweden onshore box is exactly the union of the Sweden band boxes above: lowest
            // west 10.93, lowest south 55.28, highest east 24.17 and highest north 69.07.
            list._cs.Add( 3313, "Sweden - onshore", 10.93, 55.28, 24.17, 69.07);
            list._cs.Add( 3314, "Syria - onshore", 35.61, 32.31, 42.38, 37.3);
            list._cs.Add( 3315, "Taiwan - onshore - mainland and Penghu", 119.25, 21.87, 122.06, 25.34);
            list._cs.Add( 3316, "Tanzania - onshore", 29.34, -11.75, 40.48, -0.99);
            list._cs.Add( 3317, "Thailand - onshore", 97.34, 5.63, 105.64, 20.46);
            list._cs.Add( 3678, "Portugal - Madeira and EEZ E of 18°W", -18, 29.24, -12.48, 36.46);
            list._cs.Add( 3679, "Portugal - Madeira island onshore", -17.31, 32.58, -16.66, 32.93);
            list._cs.Add( 3680, "Portugal - Porto Santo island onshore", -16.44, 32.96, -16.23, 33.15);
            list._cs.Add( 3681, "Portugal - Azores C - Graciosa onshore", -28.13, 38.97, -27.88, 39.14);
            list._cs.Add( 3682, "Portugal - Azores - west of 30°W", -35.58, 35.25, -30, 43.07);
            list._cs.Add( 3683, "Portugal - Azores E - Santa Maria onshore", -25.26, 36.87, -24.96, 37.08);
            list._cs.Add( 3684, "Portugal - Azores W - Flores onshore", -31.34, 39.3, -31.07, 39.58);
            list._cs.Add( 3685, "Portugal - Azores W - Corvo onshore", -31.18, 39.63, -31.02, 39.77);
            // The general Reunion box is split at 54°E: 3911 keeps its east, south and north
            // edges, and 3915 keeps its west edge. Both meet on 54, so together they span the same
            // longitudes, 51.83–58.24.
            list._cs.Add( 3902, "Reunion", 51.83, -24.72, 58.24, -18.28);
            list._cs.Add( 3911, "Reunion - east of 54°E", 54, -24.72, 58.24, -18.28);
            list._cs.Add( 3915, "Reunion - west of 54°E", 51.83, -24.37, 54, -18.52);
            list._cs.Add( 4125, "Portugal - Madeira and Desertas islands onshore", -17.31, 32.35, -16.4, 32.93);
            list._cs.Add( 4126, "Portugal - Azores E onshore - Santa Maria and Formigas", -25.26, 36.87, -24.72, 37.34);
            list._cs.Add( 1199, "Rwanda", 28.85, -2.83, 30.9, -1.05);
            list._cs.Add( 1203, "Samoa", -174.54, -15.84, -170.51, -10.94);
            list._cs.Add( 1204, "San Marino", 12.4, 43.89, 12.52, 43.99);
            list._cs.Add( 1205, "Sao Tome and Principe", 3.2, -1.49, 8.56, 2.72);
            list._cs.Add( 1206, "Saudi Arabia", 34.44, 16.29, 55.67, 32.16);
            list._cs.Add( 1207, "Senegal", -20.22, 10.64, -11.36, 16.7);
            list._cs.Add( 1208, "Seychelles", 43.19, -12.72, 59.66, -0.37);
            list._cs.Add( 1209, "Sierra Leone", -16.57, 4.22, -10.26, 10);
            list._cs.Add( 1210, "Singapore", 103.59, 1.13, 104.07, 1.47);
            list._cs.Add( 1211, "Slovakia", 16.84, 47.73, 22.56, 49.61);
            list._cs.Add( 1212, "Slovenia", 13.38, 45.42, 16.61, 46.88);
            list._cs.Add( 1342, "Sierra Leone - Freetown Peninsula", -13.34, 8.32, -13.13, 8.55);
            // The two Sierra Leone boxes meet on 12°W, and the onshore record 3306 is their union:
            // west -13.35 comes from this box, while south 6.88, east -10.26 and north 10 come
            // from 1510.
            list._cs.Add( 1509, "Sierra Leone - west of 12°W", -13.35, 7.15, -12, 9.94);
            list._cs.Add( 1510, "Sierra Leone - east of 12°W", -12, 6.88, -10.26, 10);
            list._cs.Add( 1569, "Saudi Arabia - onshore 36°E to 42°E", 36, 16.59, 42, 32.16);
            // This box ends at 22.87, the same east edge as 2748, while the deprecated 3403
            // further down covers 19.2–19.5 just west of its 19.57 start.
            list._cs.Add( 1763, "Russia - west of 24°E onshore", 19.57, 54.32, 22.87, 55.32);
            list._cs.Add( 1766, "Russia - 36°E to 42°E onshore", 36, 43.18, 42.01, 69.23);
            list._cs.Add( 1767, "Russia - 42°E to 48°E onshore", 42, 41.19, 48, 80.91);
            list._cs.Add( 1768, "Russia - 48°E to 54°E onshore", 48, 41.39, 54, 81.4);
            list._cs.Add( 1769, "Russia - 54°E to 60°E onshore", 54, 50.47, 60, 81.91);
            list._cs.Add( 1770, "Russia - 60°E to 66°E onshore", 60, 50.66, 66, 81.77);
            list._cs.Add( 1771, "Russia - 66°E to 72°E onshore", 66, 54.1, 72, 77.07);
            list._cs.Add( 1772, "Russia - 72°E to 78°E onshore", 72, 53.17, 78, 79.71);
            list._cs.Add( 1773, "Russia - 78°E to 84°E onshore", 78, 50.69, 84, 81.03);
            list._cs.Add( 1774, "Russia - 84°E to 90°E onshore", 84, 49.07, 90, 81.27);
            list._cs.Add( 1775, "Russia - 90°E to 96°E onshore", 90, 49.89, 96, 81.35);
            list._cs.Add( 1776, "Russia - 96°E to 102°E onshore", 96, 49.73, 102, 81.32);
            // This box runs from -174 to -168.97, the same eastern limit that the overall Russia
            // onshore box 3296 uses.
            list._cs.Add( 1791, "Russia - east of 174°W onshore", -174, 64.2, -168.97, 67.18);
            list._cs.Add( 2369, "Seychelles - Mahe Island", 55.3, -4.86, 55.59, -4.5);
            // Every Slovenia region box in this method lies inside the Slovenia onshore bounds of
            // 13.38–16.61°E and 45.42–46.88°N; for example, Prekmurje reaches the northeast corner
            // at 16.61 and 46.88.
            list._cs.Add( 2422, "Slovenia - Gorenjska - central", 14.01, 46.14, 14.61, 46.45);
            list._cs.Add( 2547, "Serbia and Montenegro - Montenegro", 18.44, 41.82, 20.37, 43.53).MarkDeprecated(true); // deprecated
            list._cs.Add( 2579, "Slovenia - Gorica", 13.47, 45.77, 14.11, 46.18);
            list._cs.Add( 2582, "Slovenia - Karst", 13.57, 45.64, 14.12, 45.9);
            list._cs.Add( 2583, "Slovenia - Littoral onshore", 13.5, 45.44, 14.24, 45.73);
            list._cs.Add( 2584, "Slovenia - Bela Krajina", 15.06, 45.42, 15.36, 45.74);
            list._cs.Add( 2585, "Slovenia - Pohorje", 15.15, 46.28, 15.54, 46.58);
            list._cs.Add( 2586, "Slovenia - lower Posavje", 15.2, 45.81, 15.73, 46.17);
            list._cs.Add( 2587, "Slovenia - Maribor and Ptuj", 15.44, 46.33, 16, 46.74);
            // These 1.5-offset three-degree bands overlap the six-degree bands: 2676, covering
            // 88.5–91.5°E, straddles the border between 1774 (84–90) and 1775 (90–96).
            list._cs.Add( 2676, "Russia - 88.5°E to 91.5°E onshore", 88.5, 49.44, 91.5, 81.28);
            list._cs.Add( 2677, "Russia - 91.5°E to 94.5°E onshore", 91.5, 50.16, 94.5, 81.26);
            list._cs.Add( 2678, "Russia - 94.5°E to 97.5°E onshore", 94.5, 49.73, 97.5, 81.35);
            list._cs.Add( 2679, "Russia - 97.5°E to 100.5°E onshore", 97.5, 49.79, 100.5, 80.9);
            // This box is only 0.25 degrees wide, from -169.22 to -168.97, and lies east of 2709,
            // which ends at -169.57.
            list._cs.Add( 2710, "Russia - east of 169.5°W onshore", -169.22, 65.7, -168.97, 65.86);
            list._cs.Add( 2752, "Russia - 34.5°E to 37.5°E onshore", 34.5, 44.61, 37.51, 69.39);
            list._cs.Add( 2753, "Russia - 37.5°E to 40.5°E onshore", 37.5, 43.33, 40.5, 68.8);
            list._cs.Add( 2754, "Russia - 40.5°E to 43.5°E onshore", 40.5, 42.87, 43.5, 68.74);
            list._cs.Add( 2755, "Russia - 43.5°E to 46.5°E onshore", 43.5, 41.89, 46.5, 80.8);
            list._cs.Add( 2756, "Russia - 46.5°E to 49.5°E onshore", 46.5, 41.19, 49.5, 80.91);
            list._cs.Add( 2757, "Russia - 49.5°E to 52.5°E onshore", 49.5, 42.36, 52.5, 81.22);
            list._cs.Add( 2758, "Russia - 52.5°E to 55.5°E onshore", 52.5, 50.52, 55.5, 81.41);
            list._cs.Add( 2759, "Russia - 55.5°E to 58.5°E onshore", 55.5, 50.53, 58.5, 81.89);
            list._cs.Add( 2760, "Russia - 58.5°E to 61.5°E onshore", 58.5, 50.47, 61.5, 81.91);
            list._cs.Add( 2761, "Russia - 61.5°E to 64.5°E onshore", 61.5, 51.03, 64.5, 81.77);
            list._cs.Add( 2762, "Russia - 64.5°E to 67.5°E onshore", 64.5, 54.31, 67.5, 81.25);
            list._cs.Add( 2763, "Russia - 67.5°E to 70.5°E onshore", 67.5, 54.85, 70.5, 77.07);
            list._cs.Add( 2764, "Russia - 70.5°E to 73.5°E onshore", 70.5, 53.43, 73.5, 73.57);
            list._cs.Add( 2765, "Russia - 73.5°E to 76.5°E onshore", 73.5, 53.47, 76.5, 79.71);
            list._cs.Add( 2766, "Russia - 76.5°E to 79.5°E onshore", 76.5, 51.49, 79.5, 81.03);
            list._cs.Add( 2767, "Russia - 79.5°E to 82.5°E onshore", 79.5, 50.7, 82.5, 81.03);
            list._cs.Add( 2768, "Russia - 82.5°E to 85.5°E onshore", 82.5, 49.58, 85.5, 77.56);
            list._cs.Add( 2769, "Russia - 85.5°E to 88.5°E onshore", 85.5, 49.07, 88.5, 77.16);
            list._cs.Add( 2877, "Slovenia - Slovenska Bistrica", 15.31, 46.14, 16, 46.46);
            list._cs.Add( 3106, "Saudi Arabia - east of 54°E", 54, 19.66, 55.67, 22.77);
            list._cs.Add( 3107, "Saudi Arabia - onshore west of 36°E", 34.51, 26.82, 36, 29.38);
            // 3210 and 3305 carry identical bounds and are both flagged deprecated, like 2547
            // above.
            list._cs.Add( 3210, "Serbia and Montenegro", 18.44, 41.82, 23.05, 46.23).MarkDeprecated(true); // deprecated
            // As with 2706, the west edge 19.58 exceeds the east edge -168.97 because the box
            // crosses 180°. Going east from 19.58 to 180 gives 160.42 degrees, and from -180 to
            // -168.97 adds 11.03, for 171.45 in all. Its south edge 41.19 and north edge 81.91
            // match the most extreme bands, 1767 and 1769.
            list._cs.Add( 3296, "Russia - onshore", 19.58, 41.19, -168.97, 81.91);
            list._cs.Add( 3301, "Samoa - onshore", -172.84, -14.11, -171.37, -13.41);
            list._cs.Add( 3302, "Sao Tome and Principe - onshore", 6.41, -0.04, 7.52, 1.76);
            list._cs.Add( 3303, "Saudi Arabia - onshore", 34.51, 16.37, 55.67, 32.16);
            list._cs.Add( 3304, "Senegal - onshore", -17.59, 12.29, -11.36, 16.7);
            list._cs.Add( 3305, "Serbia and Montenegro - onshore", 18.44, 41.82, 23.05, 46.23).MarkDeprecated(true); // deprecated
            list._cs.Add( 3306, "Sierra Leone - onshore", -13.35, 6.88, -10.26, 10);
            // The Slovenia onshore bounds are identical to the country box 1212 above.
            list._cs.Add( 3307, "Slovenia - onshore", 13.38, 45.42, 16.61, 46.88);
            list._cs.Add( 3345, "Slovenia - Ljubljana east", 14.45, 45.85, 15.01, 46.32);
            list._cs.Add( 3346, "Slovenia - Prekmurje", 15.98, 46.47, 16.61, 46.88);
            list._cs.Add( 3347, "Slovenia - Novo Mesto", 15.06, 45.66, 15.47, 45.87);
            list._cs.Add( 3348, "Slovenia - Gorenjska - upper", 13.7, 46.09, 14.18, 46.53);
            list._cs.Add( 3349, "Slovenia - Ljubliana west", 13.95, 45.86, 14.52, 46.21);
            list._cs.Add( 3350, "Slovenia - Notranjska", 14.08, 45.47, 14.59, 45.88);
            list._cs.Add( 3351, "Slovenia - Kocevje", 14.6, 45.46, 15.12, 45.76);
            list._cs.Add( 3352, "Slovenia - Koroska", 14.83, 46.46, 15.51, 46.66);
            // This deprecated box covers 19.2–19.5°E, just west of where the active band 1763
            // begins at 19.57.
            list._cs.Add( 3403, "Russia - west of 19.5°E", 19.2, 54.32, 19.5, 55.3).MarkDeprecated(true); // deprecated
        }
    }
}
