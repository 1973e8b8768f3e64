/*
 * Fills the area list with a fixed table of named geographic areas, each given as a numeric code,
 * a description and a bounding box in degrees. The two static methods, F51D and V512, each take
 * the list target by reference and call _this._cs.Add once per area, with no branching and no
 * reads, so their behaviour lies entirely in the data and in Add. The four numbers run west
 * longitude, south latitude, east longitude, north latitude. Entries such as "Saudi Arabia - 36°E
 * to 42°E" (36.0, 16.29, 42.0, 32.16) show this order. Some calls chain MarkDeprecated(true) onto
 * the value Add returns to flag that entry.
 */
namespace LorlaRel.RENNORIX
{
    public partial class DRAROVEL_CSAreaList : DRAROVEL_CSAbstractList
    {
        /// <summary>
        /// Adds area definitions (Serbia to Slovenia, South America).
        /// </summary>
        /// <param name="_this"> "this" reference </param>
        internal static void F51D(
           ref DRAROVEL_CSAreaList.AreaListTarget  _this
        )
        {
            {
                // DRAROVEL_CSAreaList
                _this._cs.Add( 3534, "Serbia and Kosovo", 18.81, 41.85, 23.01, 46.19 ) ;
                // Regional Slovenian boxes overlap and nest rather than tile the country. This
                // Dolenjska-central box (14.97 to 15.43 east, 45.81 to 46.01 north) lies wholly
                // inside the Dolenjska box 3568 (14.47 to 15.73, 45.7 to 46.12) added three lines
                // below.
                _this._cs.Add( 3560, "Slovenia - Dolenjska - central", 14.97, 45.81, 15.43, 46.01 ) ;
                _this._cs.Add( 3565, "Slovenia - NE", 14.54, 46.14, 16.61, 46.88 ) ;
                _this._cs.Add( 3566, "Slovenia - SE", 14.55, 45.42, 15.73, 46.22 ) ;
                _this._cs.Add( 3568, "Slovenia - Dolenjska", 14.47, 45.7, 15.73, 46.12 ) ;
                _this._cs.Add( 3570, "Slovenia - Pomurje", 15.96, 46.47, 16.61, 46.88 ) ;
                _this._cs.Add( 3571, "Slovenia - Gorenjska and N Primorsko", 13.38, 46.05, 14.82, 46.53 ) ;
                _this._cs.Add( 3572, "Slovenia - Primorska and Notranjska onshore", 13.47, 45.44, 14.58, 46.08 ) ;
                _this._cs.Add( 3573, "Slovenia - central", 14.21, 45.91, 15.28, 46.31 ) ;
                // Latitudes are signed, with south negative, so this box runs from 0.04°S to
                // 0.46°N and straddles the equator.
                _this._cs.Add( 3645, "Sao Tome and Principe - onshore - Sao Tome", 6.41, -0.04, 6.82, 0.46 ) ;
                _this._cs.Add( 3646, "Sao Tome and Principe - onshore - Principe", 7.27, 1.48, 7.52, 1.76 ) ;
                _this._cs.Add( 3968, "Saudi Arabia - onshore Gulf coast", 47.95, 24.63, 50.81, 28.57 ) ;
                _this._cs.Add( 4183, "Seychelles - Seychelles Bank", 55.15, -4.86, 56.01, -3.66 ) ;
                // This box ends at 36.01 while the next strip starts at 36.0, so a point on 36°E
                // falls inside both boxes. Neighbouring strips here overlap by a hundredth of a
                // degree rather than meeting exactly.
                _this._cs.Add( 4524, "Saudi Arabia - west of 36°E", 34.44, 24.92, 36.01, 29.38 ) ;
                _this._cs.Add( 4526, "Saudi Arabia - 36°E to 42°E", 36.0, 16.29, 42.0, 32.16 ) ;
                _this._cs.Add( 4527, "Saudi Arabia - 42°E to 48°E", 41.99, 16.35, 48.0, 31.15 ) ;
                _this._cs.Add( 4528, "Saudi Arabia - 48°E to 54°E", 47.99, 17.94, 54.01, 28.94 ) ;
                // Shares every bound with 3534 except the south one: 42.23 here against 41.85
                // there. The code, not the name alone, tells the two extents apart.
                _this._cs.Add( 4543, "Serbia", 18.81, 42.23, 23.01, 46.19 ) ;
                // Codes drop from 4543 to 1213 at this point, so call order follows no numeric
                // sequence, and each entry is known by its first argument.
                _this._cs.Add( 1213, "Solomon Islands - onshore main islands", 155.62, -10.9, 162.44, -6.55 ) ;
                _this._cs.Add( 1214, "Somalia", 40.98, -3.61, 54.43, 13.5 ) ;
                // This box is the union of its two parts added later in V512. Mainland 4567 covers
                // 13.33, -38.17, 36.54, -22.13 and Prince Edward 4568 covers 32.71, -50.32, 42.85,
                // -43.26. Taking the minimum west and south and the maximum east and north gives
                // exactly 13.33, -50.32, 42.85, -22.13.
                _this._cs.Add( 1215, "South Africa", 13.33, -50.32, 42.85, -22.13 ) ;
                // Western-hemisphere longitudes are negative, so west is the more negative value:
                // -48.06 here lies west of -19.84.
                _this._cs.Add( 1216, "South Georgia and the South Sandwich Islands", -48.06, -62.79, -19.84, -50.15 ) ;
                // The west bound of -21.93 matches the west bound of the Canary Islands box 3629,
                // which is what stretches Spain's box far into the Atlantic.
                _this._cs.Add( 1217, "Spain", -21.93, 24.6, 6.3, 46.26 ) ;
                _this._cs.Add( 1303, "South America - Tierra del Fuego", -74.83, -55.96, -63.73, -51.65 ) ;
                // The value returned by Add is used directly to set the deprecated flag on the
                // entry just added.
                _this._cs.Add( 1341, "South America by country", -82.0, -56.15, -34.0, 13.0 ).MarkDeprecated(true) ;
                _this._cs.Add( 1348, "South America - PSAD56 by country", -81.41, -43.5, -47.99, 12.68 ) ;
                _this._cs.Add( 1358, "South America - SAD69 by country", -91.72, -55.96, -25.28, 12.52 ) ;
                _this._cs.Add( 1455, "South Africa - west of 18°E", 16.45, -33.1, 18.0, -28.03 ) ;
                // Each two-degree strip starts a hundredth below the nominal meridian, for example
                // 17.99 here. The previous strip, 1455, ends at 18.0, so a point at 17.995°E lies
                // in both.
                _this._cs.Add( 1456, "South Africa - 18°E to 20°E", 17.99, -34.88, 20.0, -28.38 ) ;
                _this._cs.Add( 1457, "South Africa - 20°E to 22°E", 19.99, -34.88, 22.01, -24.76 ) ;
                _this._cs.Add( 1458, "South Africa - 22°E to 24°E", 22.0, -34.26, 24.01, -25.26 ) ;
                _this._cs.Add( 1459, "South Africa - 24°E to 26°E", 24.0, -34.26, 26.01, -24.71 ) ;
                _this._cs.Add( 1460, "South Africa - 26°E to 28°E", 26.0, -33.83, 28.0, -22.92 ) ;
                _this._cs.Add( 1461, "South Africa - 28°E to 30°E", 27.99, -33.03, 30.0, -22.13 ) ;
                _this._cs.Add( 1462, "South Africa - 30°E to 32°E", 29.99, -31.38, 32.02, -22.22 ) ;
                // This last strip starts at 31.95, not 32.0, so it overlaps 1462, which ends at
                // 32.02.
                _this._cs.Add( 1463, "South Africa - east of 32°E", 31.95, -28.94, 32.95, -26.8 ) ;
                // A south bound of exactly 0.0 marks the equator as the lower edge of a
                // northern-hemisphere area.
                _this._cs.Add( 1554, "Somalia - 42°E to 48°E, N hemisphere onshore", 42.0, 0.0, 48.0, 11.52 ) ;
                _this._cs.Add( 1555, "Somalia - onshore east of 48°E", 48.0, 4.44, 51.47, 12.03 ) ;
                // Southern-hemisphere zones use 0.0 as their north bound, so a point on the
                // equator at 80°W lies in this box and in the matching northern box.
                _this._cs.Add( 1755, "South America - 84°W to 78°W, S hemisphere and PSAD56 by country", -81.41, -10.53, -78.0, 0.0 ) ;
                _this._cs.Add( 1756, "South America - 78°W to 72°W, N hemisphere and PSAD56 by country", -78.0, 0.0, -71.99, 11.62 ) ;
                _this._cs.Add( 1757, "South America - 78°W to 72°W, S hemisphere and PSAD56 by country", -78.0, -43.5, -71.99, 0.0 ) ;
                _this._cs.Add( 1758, "South America - 72°W to 66°W, N hemisphere and PSAD56 by country", -72.0, 0.73, -66.0, 12.68 ) ;
                _this._cs.Add( 1759, "South America - 72°W to 66°W, S hemisphere and PSAD56 by country", -72.0, -43.5, -66.0, -2.14 ) ;
                _this._cs.Add( 1760, "South America - 66°W to 60°W, N hemisphere and PSAD56 by country", -66.0, 0.64, -59.99, 11.23 ) ;
                _this._cs.Add( 1762, "South America - 60°W to 54°W, N hemisphere and PSAD56 by country", -60.0, 1.18, -56.47, 8.58 ) ;
                // This and the next seven UTM-zone entries carry 0.0 for all four bounds and are
                // each flagged deprecated.
                _this._cs.Add( 1806, "South America - UTM 17S and SAD69 by country", 0.0, 0.0, 0.0, 0.0 ).MarkDeprecated(true) ;
                _this._cs.Add( 1807, "South America - UTM 18N and SAD69 by country", 0.0, 0.0, 0.0, 0.0 ).MarkDeprecated(true) ;
                _this._cs.Add( 1808, "South America - UTM 18S and SAD69 by country", 0.0, 0.0, 0.0, 0.0 ).MarkDeprecated(true) ;
                _this._cs.Add( 1809, "South America - UTM 19N and SAD69 by country", 0.0, 0.0, 0.0, 0.0 ).MarkDeprecated(true) ;
                _this._cs.Add( 1810, "South America - UTM 19S and SAD69 by country", 0.0, 0.0, 0.0, 0.0 ).MarkDeprecated(true) ;
                _this._cs.Add( 1811, "South America - UTM 20N and SAD69 by country", 0.0, 0.0, 0.0, 0.0 ).MarkDeprecated(true) ;
                _this._cs.Add( 1812, "South America - UTM 20S and SAD69 by country", 0.0, 0.0, 0.0, 0.0 ).MarkDeprecated(true) ;
                _this._cs.Add( 1813, "South America - UTM 21N and SAD69", 0.0, 0.0, 0.0, 0.0 ).MarkDeprecated(true) ;
                _this._cs.Add( 1814, "South America - 60°W to 54°W, S hemisphere and SAD69 by country", -60.0, -38.91, -53.99, 4.51 ) ;
                _this._cs.Add( 1815, "South America - 54°W to 48°W, N hemisphere and SAD69 by country", -54.0, 1.68, -46.65, 5.81 ) ;
                _this._cs.Add( 1816, "South America - 54°W to 48°W, S hemisphere and SAD69 by country", -54.0, -35.71, -47.99, 7.04 ) ;
                // SIRGAS zone boxes are six degrees of longitude wide, from -84.0 to -78.0 here,
                // matching the 84°W to 78°W in the name.
                _this._cs.Add( 1823, "South America - 84°W to 78°W, N hemisphere and SIRGAS95 by country", -84.0, 0.9, -78.0, 15.51 ) ;
                _this._cs.Add( 1824, "South America - 84°W to 78°W, S hemisphere", -84.0, -56.45, -78.0, 0.0 ) ;
                _this._cs.Add( 1825, "South America - 78°W to 72°W, N hemisphere", -78.0, 0.0, -72.0, 15.04 ) ;
                _this._cs.Add( 1826, "South America - 78°W to 72°W, S hemisphere and SIRGAS 1995 by country", -78.0, -59.36, -71.99, 0.0 ) ;
                _this._cs.Add( 1827, "South America - 72°W to 66°W, N hemisphere", -72.0, 0.0, -66.0, 15.64 ) ;
                _this._cs.Add( 1828, "South America - 72°W to 66°W, S hemisphere", -72.0, -59.87, -66.0, 0.0 ) ;
                _this._cs.Add( 1829, "South America - 66°W to 60°W, N hemisphere", -66.0, 0.0, -60.0, 16.75 ) ;
                _this._cs.Add( 1830, "South America - 66°W to 60°W, S hemisphere", -66.0, -58.39, -60.0, 0.0 ) ;
                _this._cs.Add( 1831, "South America - 60°W to 54°W, N hemisphere", -60.0, 0.0, -54.0, 10.7 ) ;
                _this._cs.Add( 1832, "South America - 60°W to 54°W, S hemisphere", -60.0, -44.82, -54.0, 0.0 ) ;
                _this._cs.Add( 1833, "South America - 54°W to 48°W, N hemisphere", -54.0, 0.0, -48.0, 9.24 ) ;
                _this._cs.Add( 1834, "South America - 54°W to 48°W, S hemisphere", -54.0, -39.95, -48.0, 0.0 ) ;
                // These three zones have no hemisphere in their names but stop at 0.0 north, so
                // they cover only south of the equator.
                _this._cs.Add( 1835, "South America - 48°W to 42°W", -48.0, -33.5, -42.0, 0.0 ) ;
                _this._cs.Add( 1836, "South America - 42°W to 36°W", -42.0, -26.35, -36.0, 0.0 ) ;
                _this._cs.Add( 1837, "South America - 36°W to 30°W", -36.0, -20.11, -30.0, 0.0 ) ;
                _this._cs.Add( 2335, "Spain - Balearic Islands", 1.12, 38.59, 4.39, 40.15 ) ;
                // The semicolons belong to the single description string and are not separators
                // between arguments.
                _this._cs.Add( 2399, "South America - Bolivia; Chile; Ecuador; Guyana; Peru; Venezuela", -81.41, -43.5, -56.47, 12.25 ) ;
                _this._cs.Add( 2578, "Slovenia - upper Soca Valley", 13.38, 46.16, 13.87, 46.49 ) ;
                _this._cs.Add( 2580, "Slovenia - upper Savinja", 14.55, 46.21, 15.0, 46.56 ) ;
                _this._cs.Add( 2581, "Slovenia - Suha Krajina", 14.57, 45.66, 15.08, 45.89 ) ;
                _this._cs.Add( 2878, "Slovenia - Slovenske Gorice", 15.9, 46.29, 16.3, 46.76 ) ;
                _this._cs.Add( 3112, "South America - 84°W to 78°W, N hemisphere and PSAD56 by country", -80.18, 0.0, -78.0, 1.45 ) ;
                _this._cs.Add( 3187, "South Georgia and the South Sandwich Islands - onshore", -42.14, -59.53, -26.19, -53.49 ) ;
                _this._cs.Add( 3197, "Solomon Islands - Guadalcanal Island", 159.55, -9.98, 160.88, -9.2 ) ;
                _this._cs.Add( 3198, "Solomon Islands - New Georgia - Ghizo (Gizo)", 156.44, -8.86, 158.2, -7.52 ) ;
                _this._cs.Add( 3308, "Somalia - onshore", 40.99, -1.71, 51.47, 12.03 ) ;
                _this._cs.Add( 3309, "South Africa - onshore", 16.45, -34.88, 32.95, -22.13 ) ;
                _this._cs.Add( 3353, "Slovenia - Velenje", 14.9, 46.28, 15.26, 46.51 ) ;
                _this._cs.Add( 3354, "Slovenia - Zasavje", 14.84, 46.0, 15.35, 46.32 ) ;
                // The "+" is literal text inside the description.
                _this._cs.Add( 3356, "South America - Brazil - south of 18°S and west of 54°W + DF; N Paraguay", -62.57, -31.91, -47.1, -15.37 ) ;
                _this._cs.Add( 3436, "South America - 72°W to 66°W, N hemisphere and SIRGAS 2000 by country", -72.0, 0.0, -66.0, 15.64 ) ;
                _this._cs.Add( 3437, "South America - 66°W to 60°W, N hemisphere and SIRGAS 2000 by country", -66.0, 0.64, -59.99, 16.75 ) ;
                _this._cs.Add( 3438, "South America - 60°W to 54°W, N hemisphere and SIRGAS 2000 by country", -60.0, 1.18, -54.0, 12.19 ) ;
                _this._cs.Add( 3439, "South America - 54°W to 48°W, N hemisphere and SIRGAS 2000 by country", -54.0, 0.0, -47.99, 9.24 ) ;
                _this._cs.Add( 3440, "South America - 78°W to 72°W, S hemisphere and SIRGAS 2000 by country", -78.0, -59.36, -71.99, 0.0 ) ;
                _this._cs.Add( 3441, "South America - 72°W to 66°W, S hemisphere and SIRGAS 2000 by country", -72.0, -59.87, -66.0, 2.15 ) ;
                _this._cs.Add( 3442, "South America - 66°W to 60°W, S hemisphere and SIRGAS 2000 by country", -66.0, -58.39, -60.0, 5.28 ) ;
                _this._cs.Add( 3443, "South America - 60°W to 54°W, S hemisphere and SIRGAS 2000 by country", -60.0, -44.82, -54.0, 4.51 ) ;
                _this._cs.Add( 3444, "South America - 54°W to 48°W, S hemisphere and SIRGAS 2000 by country", -54.0, -54.18, -47.99, 7.04 ) ;
                // This by-country box, from -113.21 to -26.0 in longitude, is wider than the union
                // of the six-degree zone boxes listed above.
                _this._cs.Add( 3448, "South America - SIRGAS 1995 by country", -113.21, -59.87, -26.0, 16.75 ) ;
                _this._cs.Add( 3529, "South Georgia - onshore", -38.08, -54.95, -35.74, -53.93 ) ;
                // 14°30'E is 14.5 degrees, but the east bound is 14.58. The box edge does not
                // follow the meridian named in the description.
                _this._cs.Add( 3564, "Slovenia - west of 14°30'E onshore", 13.38, 45.44, 14.58, 46.53 ) ;
                _this._cs.Add( 3567, "Slovenia - southeastern", 14.53, 45.42, 15.36, 45.77 ) ;
                _this._cs.Add( 3569, "Slovenia - Stajerska", 14.74, 46.1, 16.27, 46.76 ) ;
            } // Add
        } // F51D

        /// <summary>
        /// Adds area definitions (South America to UK).
        /// </summary>
        /// <param name="_this"> "this" reference </param>
        internal static void V512(
           ref DRAROVEL_CSAreaList.AreaListTarget  _this
        )
        {
            {
                // DRAROVEL_CSAreaList
                _this._cs.Add( 3638, "South America - 84°W to 78°W, S hemisphere and SIRGAS95 by country", -84.0, -56.45, -75.21, 1.45 ) ;
                // V512 follows the same pattern as F51D, one Add call per area on the same target
                // list.
                _this._cs.Add( 3830, "South America - 84°W to 78°W, N hemisphere and SAD69 by country", -80.18, 0.0, -78.0, 2.7 ) ;
                _this._cs.Add( 3831, "South America - 84°W to 78°W, S hemisphere and SAD69 by country", -81.41, -10.53, -78.0, 0.0 ) ;
                _this._cs.Add( 3832, "South America - 78°W to 72°W, N hemisphere and SAD69 by country", -78.0, 0.0, -72.0, 12.31 ) ;
                _this._cs.Add( 3833, "South America - 78°W to 72°W, S hemisphere and SAD69 by country", -78.0, -45.0, -71.99, 0.0 ) ;
                _this._cs.Add( 3834, "South America - 72°W to 66°W, N hemisphere onshore", -72.0, 0.0, -66.0, 12.52 ) ;
                _this._cs.Add( 3835, "South America - 72°W to 66°W, S hemisphere onshore", -72.0, -45.0, -65.99, 2.15 ) ;
                _this._cs.Add( 3839, "South America - 66°W to 60°W, N hemisphere and SAD69 by country", -66.0, 0.64, -59.99, 11.23 ) ;
                _this._cs.Add( 3840, "South America - 66°W to 60°W, S hemisphere and SAD69 by country", -66.0, -45.0, -59.99, 5.28 ) ;
                _this._cs.Add( 3841, "South America - 60°W to 54°W, N hemisphere and SAD69 by country", -60.0, 1.18, -54.0, 8.6 ) ;
                _this._cs.Add( 3942, "South Sudan", 24.14, 3.49, 35.94, 12.22 ) ;
                // This whole-country box (154.58 to 173.58, -16.13 to -4.14) contains the onshore
                // main-islands box 1213 (155.62 to 162.44, -10.9 to -6.55) from F51D.
                _this._cs.Add( 4010, "Solomon Islands", 154.58, -16.13, 173.58, -4.14 ) ;
                _this._cs.Add( 4016, "South America - onshore north of 45°S", -81.41, -45.0, -34.74, 12.52 ) ;
                _this._cs.Add( 4567, "South Africa - mainland - onshore and offshore", 13.33, -38.17, 36.54, -22.13 ) ;
                _this._cs.Add( 4568, "South Africa - Prince Edward islands - onshore and offshore", 32.71, -50.32, 42.85, -43.26 ) ;
                _this._cs.Add( 4602, "Spain - Balearic Islands - Mallorca", 2.23, 39.07, 3.55, 40.02 ) ;
                _this._cs.Add( 4603, "Spain - Balearic Islands - Menorca", 3.73, 39.75, 4.39, 40.15 ) ;
                _this._cs.Add( 4604, "Spain - Balearic Islands - Ibiza and Formentera", 1.12, 38.59, 1.68, 39.17 ) ;
                // Codes restart at 1200 after 4604, another place where call order and code order
                // differ.
                _this._cs.Add( 1200, "St Kitts and Nevis", -63.63, 16.34, -62.2, 17.67 ) ;
                _this._cs.Add( 1201, "St Lucia", -62.5, 13.23, -59.99, 14.28 ) ;
                _this._cs.Add( 1202, "St Vincent and the Grenadines", -63.38, 12.03, -60.28, 14.09 ) ;
                _this._cs.Add( 1218, "Sri Lanka", 77.02, 2.58, 85.24, 11.45 ) ;
                _this._cs.Add( 1219, "St Helena, Ascension and Tristan da Cunha", -17.79, -43.71, -2.16, -4.55 ) ;
                _this._cs.Add( 1220, "St Pierre and Miquelon", -57.1, 43.41, -55.9, 47.37 ) ;
                _this._cs.Add( 1221, "Sudan", 21.82, 8.64, 39.76, 22.24 ) ;
                _this._cs.Add( 1222, "Suriname", -58.08, 1.83, -52.66, 9.35 ) ;
                // Unlike the all-zero deprecated entries, this deprecated entry still carries a
                // full bounding box.
                _this._cs.Add( 1223, "Svalbard and Jan Mayen", -16.22, 66.24, 35.02, 85.05 ).MarkDeprecated(true) ;
                _this._cs.Add( 1225, "Sweden", 10.03, 54.96, 24.17, 69.07 ) ;
                _this._cs.Add( 1226, "Switzerland", 5.96, 45.82, 10.49, 47.81 ) ;
                _this._cs.Add( 1227, "Syria", 34.96, 32.31, 42.38, 37.3 ) ;
                _this._cs.Add( 3319, "Togo - onshore", -0.15, 6.05, 1.8, 11.14 ) ;
                _this._cs.Add( 3320, "Tokelau - onshore", -171.92, -9.27, -171.79, -9.12 ) ;
                _this._cs.Add( 3408, "Sweden - Stockholm", 17.75, 59.22, 18.2, 59.43 ) ;
                _this._cs.Add( 3429, "Spain - mainland and Balearic Islands onshore", -9.37, 35.26, 4.39, 43.82 ) ;
                _this._cs.Add( 3562, "Taiwan - 120°E to 122°E", 119.99, 20.41, 122.06, 26.72 ) ;
                _this._cs.Add( 3563, "Taiwan - 118°E to 120°E", 118.0, 18.63, 120.0, 24.65 ) ;
                _this._cs.Add( 3591, "Taiwan - onshore - Penghu", 119.25, 23.12, 119.78, 23.82 ) ;
                _this._cs.Add( 3608, "Sweden - Stockholm county", 17.25, 58.69, 19.61, 60.27 ) ;
                _this._cs.Add( 3629, "Spain - Canary Islands - west of 18°W", -21.93, 24.6, -18.0, 31.19 ) ;
                _this._cs.Add( 3630, "Spain - Canary Islands - east of 18°W", -18.0, 25.25, -11.75, 32.76 ) ;
                _this._cs.Add( 3732, "Spain - Catalonia onshore", 0.16, 40.49, 3.39, 42.86 ) ;
                _this._cs.Add( 3735, "Thailand - onshore east of 102°E", 102.0, 6.02, 105.64, 18.44 ) ;
                _this._cs.Add( 3741, "Thailand - onshore and Gulf of Thailand", 97.34, 5.63, 105.64, 20.46 ) ;
                _this._cs.Add( 3809, "St Maarten", -63.3, 17.81, -62.92, 18.07 ) ;
                _this._cs.Add( 3873, "Spain - Canary Islands onshore", -18.22, 27.58, -13.37, 29.47 ) ;
                _this._cs.Add( 3928, "Sudan - onshore", 21.82, 8.64, 38.66, 22.24 ) ;
                _this._cs.Add( 3982, "Taiwan - onshore - mainland", 119.99, 21.87, 122.06, 25.34 ) ;
                _this._cs.Add( 4188, "Spain and Gibraltar - onshore", -9.37, 35.95, 3.39, 43.82 ) ;
                // This entry spans the full longitude and latitude range, -180 to 180 and -90 to
                // 90, so every coordinate falls inside it.
                _this._cs.Add( 4393, "To be specified", -180.0, -90.0, 180.0, 90.0 ) ;
                _this._cs.Add( 4590, "Spain - Ceuta", -5.4, 35.82, -5.24, 35.97 ) ;
                _this._cs.Add( 4591, "Spain - Canary Islands - Lanzarote", -13.95, 28.78, -13.37, 29.47 ) ;
                _this._cs.Add( 4592, "Spain - Canary Islands - Fuerteventura", -14.58, 27.99, -13.75, 28.81 ) ;
                _this._cs.Add( 4593, "Spain - Canary Islands - Gran Canaria", -15.88, 27.68, -15.31, 28.23 ) ;
                _this._cs.Add( 4594, "Spain - Canary Islands - Tenerife", -16.96, 27.93, -16.08, 28.63 ) ;
                _this._cs.Add( 4595, "Spain - Canary Islands - La Gomera", -17.39, 27.95, -17.03, 28.26 ) ;
                _this._cs.Add( 4596, "Spain - Canary Islands - La Palma", -18.06, 28.4, -17.66, 28.9 ) ;
                _this._cs.Add( 4597, "Spain - Canary Islands - El Hierro", -18.22, 27.58, -17.83, 27.9 ) ;
                _this._cs.Add( 4598, "Spain - Canary Islands western", -18.22, 27.58, -16.08, 28.9 ) ;
                // The east bound of -18.0 cuts El Hierro at the meridian. Together with 4597
                // (-18.22 to -17.83), the part east of 18°W is left to other entries.
                _this._cs.Add( 4599, "Spain - Canary Islands - El Hierro west of 18°W", -18.22, 27.59, -18.0, 27.88 ) ;
                _this._cs.Add( 4600, "Spain - Canary Islands onshore east of 18°W", -18.06, 27.58, -13.37, 29.47 ) ;
                _this._cs.Add( 4601, "Spain - Canary Islands western east of 18°W", -18.06, 27.58, -16.08, 28.9 ) ;
                _this._cs.Add( 4605, "Spain - mainland onshore and Ceuta", -9.37, 35.82, 3.39, 43.82 ) ;
                _this._cs.Add( 4657, "St Martin", -63.66, 17.87, -62.73, 18.19 ) ;
                _this._cs.Add( 4658, "St Barthelemy", -63.1, 17.64, -62.21, 18.31 ) ;
                // Tonga's box stays west of the 180° meridian, with -179.08 below -171.28, so west
                // is still smaller than east.
                _this._cs.Add( 1234, "Tonga", -179.08, -25.68, -171.28, -14.14 ) ;
                _this._cs.Add( 1235, "Trinidad and Tobago", -62.09, 9.83, -57.28, 12.34 ) ;
                _this._cs.Add( 1236, "Tunisia", 7.49, 30.23, 13.67, 38.41 ) ;
                _this._cs.Add( 1237, "Turkey", 25.62, 34.42, 44.83, 43.45 ) ;
                _this._cs.Add( 1238, "Turkmenistan", 51.3, 35.14, 66.68, 42.8 ) ;
                _this._cs.Add( 1239, "Turks and Caicos Islands", -72.82, 20.54, -67.66, 25.07 ) ;
                // Here the east value, -176.71, is smaller than the west value, 172.73. A box
                // crossing the 180° meridian produces this: it runs from 172.73°E eastward past
                // 180 to 176.71°W, about 10.56 degrees wide.
                _this._cs.Add( 1240, "Tuvalu", 172.73, -13.24, -176.71, -4.0 ) ;
                _this._cs.Add( 1241, "Uganda", 29.57, -1.48, 35.01, 4.23 ) ;
                _this._cs.Add( 1242, "Ukraine", 22.15, 43.18, 40.18, 52.38 ) ;
                _this._cs.Add( 1243, "UAE", 51.5, 22.63, 57.13, 26.27 ) ;
                _this._cs.Add( 1244, "UK", -14.89, 47.42, 3.4, 63.89 ) ;
                _this._cs.Add( 1264, "UK - Great Britain onshore and nearshore; Isle of Man", -8.82, 49.8, 1.92, 60.94 ) ;
                _this._cs.Add( 1322, "Trinidad and Tobago - Tobago - onshore", -60.9, 11.08, -60.44, 11.41 ) ;
                _this._cs.Add( 1339, "Trinidad and Tobago - Trinidad", -62.09, 9.83, -60.0, 11.51 ) ;
                _this._cs.Add( 1363, "UAE - Abu Dhabi and Dubai - onshore", 51.56, 22.63, 56.03, 25.34 ) ;
                _this._cs.Add( 1489, "Tunisia - offshore", 7.81, 33.22, 13.67, 38.41 ) ;
                _this._cs.Add( 1524, "Turkey - west of 28.5°E onshore", 25.62, 36.5, 28.5, 42.11 ) ;
                _this._cs.Add( 1525, "Turkey - 28.5°E to 31.5°E onshore", 28.5, 36.06, 31.5, 41.46 ) ;
                _this._cs.Add( 1526, "Turkey - 31.5°E to 34.5°E onshore", 31.5, 35.97, 34.5, 42.07 ) ;
                _this._cs.Add( 1527, "Turkey - 34.5°E to 37.5°E onshore", 34.5, 35.81, 37.5, 42.15 ) ;
                _this._cs.Add( 1528, "Turkey - 37.5°E to 40.5°E onshore", 37.5, 36.66, 40.5, 41.19 ) ;
                _this._cs.Add( 1529, "Turkey - 40.5°E to 43.5°E onshore", 40.5, 37.02, 43.5, 41.6 ) ;
                _this._cs.Add( 1530, "Turkey - east of 43.5°E", 43.5, 36.97, 44.83, 41.02 ) ;
                _this._cs.Add( 1578, "Uganda - north of equator and west of 30°E", 29.71, 0.0, 30.0, 0.86 ) ;
                _this._cs.Add( 1618, "Tunisia - onshore", 7.49, 30.23, 11.59, 37.4 ) ;
                // 34°39'N is 34 + 39/60 = 34.65, which is the south bound given here.
                _this._cs.Add( 1619, "Tunisia - north of 34°39'N", 8.18, 34.65, 11.37, 37.4 ) ;
                // The north bound of 34.66 overlaps 1619's south bound of 34.65 by a hundredth of
                // a degree, the same overlap seen between the longitude strips.
                _this._cs.Add( 1620, "Tunisia - south of 34°39'N", 7.49, 30.23, 11.59, 34.66 ) ;
                _this._cs.Add( 1629, "UK - offshore - North Sea", -5.05, 51.03, 3.4, 62.03 ) ;
                _this._cs.Add( 1750, "UAE - east of 54°E", 54.0, 22.63, 57.13, 26.27 ) ;
                _this._cs.Add( 1850, "UAE - Abu Dhabi - onshore west of 54°E", 51.56, 22.76, 54.01, 24.32 ) ;
                _this._cs.Add( 2392, "UAE - Abu al Bu Khoosh", 53.03, 25.33, 53.4, 25.54 ) ;
                // Flagged deprecated through the value returned by Add.
                _this._cs.Add( 2394, "UK - Great Britain and UKCS", -6.0, 49.15, 3.4, 63.83 ).MarkDeprecated(true) ;
                _this._cs.Add( 2395, "UK - England", -6.5, 49.81, 1.84, 55.85 ) ;
                // Its bounds equal those of 2395 above exactly. Only the code and description
                // separate the two entries.
                _this._cs.Add( 2396, "UK - England and Wales, Isle of Man", -6.5, 49.81, 1.84, 55.85 ) ;
                _this._cs.Add( 2397, "UK - Scotland", -8.74, 54.57, -0.65, 60.9 ) ;
                // This is the last entry added by V512.
                _this._cs.Add( 2398, "UK - Wales", -5.34, 51.28, -2.65, 53.48 ) ;
            } // Add
        } // V512

    } // end class DRAROVEL_CSAreaList
}
