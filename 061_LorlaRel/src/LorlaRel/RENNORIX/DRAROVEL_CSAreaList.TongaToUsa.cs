/*
 * Registers a fixed catalogue of numbered geographic areas, each with a display name and a
 * bounding box, into the collection held by the list passed in. The four numbers after the name
 * are west longitude, south latitude, east longitude and north latitude, as the band entries show:
 * Ukraine 24°E to 30°E is stored as 24.0, 45.1, 30.0, 51.96. Both methods append their own batch
 * through list._cs.Add, and neither reads what the other added, so the full set needs both to run.
 * Some results of Add are chained into MarkDeprecated(true), which flags that entry. Areas overlap
 * freely: countries, offshore zones, corridors, bands and subdivisions all coexist.
 */
namespace LorlaRel.RENNORIX
{
    public partial class DRAROVEL_CSAreaList : DRAROVEL_CSAbstractList
    {
        /// <summary>
        /// Appends the first batch directly onto list._cs; list is passed by ref but never
        /// reassigned here. Codes are not in ascending order: the run climbs to 4655 and restarts
        /// at 1245, so the calls made here do not depend on sorted input.
        /// </summary>
        internal static void
          AddAreasSet14A(
            ref AreaListTarget list
           )
        {
            // Negative longitudes such as -8.18 to -5.34 just mean west of Greenwich; west is
            // still the smaller number, so this box does not wrap.
            list._cs.Add(2530, @"UK - Northern Ireland - onshore", -8.18, 53.96, -5.34, 55.36);
            list._cs.Add(2792, @"UK - Great Britain mainland onshore", -7.06, 49.93, 1.8, 58.71);
            list._cs.Add(2793, @"UK - Orkney Islands onshore", -3.48, 58.72, -2.34, 59.41);
            list._cs.Add(2794, @"UK - Fair Isle onshore", -1.76, 59.45, -1.5, 59.6);
            list._cs.Add(2795, @"UK - Shetland Islands onshore", -1.78, 59.83, -0.67, 60.87);
            list._cs.Add(2796, @"UK - Foula onshore", -2.21, 60.06, -1.95, 60.2);
            list._cs.Add(2797, @"UK - Sule Skerry onshore", -4.5, 59.05, -4.3, 59.13);
            list._cs.Add(2798, @"UK - North Rona onshore", -5.92, 59.07, -5.73, 59.19);
            list._cs.Add(2799, @"UK - Outer Hebrides onshore", -7.72, 56.76, -6.1, 58.54);
            list._cs.Add(2800, @"UK - St. Kilda onshore", -8.74, 57.74, -8.41, 57.93);
            list._cs.Add(2801, @"UK - Flannan Isles onshore", -7.75, 58.21, -7.46, 58.35);
            list._cs.Add(2802, @"UK - Scilly Isles onshore", -6.41, 49.86, -6.23, 49.99);
            list._cs.Add(3143, @"Trinidad and Tobago - Trinidad - onshore", -61.98, 9.99, -60.85, 10.9);
            list._cs.Add(3321, @"Tonga - onshore", -175.42, -21.32, -173.85, -18.51);
            list._cs.Add(3322, @"Turkey - onshore", 25.62, 35.81, 44.83, 42.15);
            list._cs.Add(3323, @"Turks and Caicos Islands - onshore", -72.09, 21.38, -71.07, 22.01);
            list._cs.Add(3325, @"UAE - onshore", 51.56, 22.63, 56.44, 26.1);
            list._cs.Add(3509, @"UAE - Abu Dhabi - offshore", 51.5, 24.0, 54.85, 25.64);
            list._cs.Add(3530, @"UAE - Dubai - offshore", 54.06, 24.94, 55.3, 25.8);
            list._cs.Add(3531, @"UAE - Dubai municipality", 54.84, 24.85, 55.55, 25.34);
            list._cs.Add(3893, @"UK - Wytch Farm", -2.2, 50.53, -1.68, 50.8);
            // Ukraine is covered by several independent band sets: 6° bands with edges at 24, 30
            // and 36°E here, 3° bands from 22.5°E starting at 3907, and 3° bands from 25°E at
            // 4429. A point therefore usually lies in one box of each set, and 3898 and 3903 share
            // the exact 30.0 edge.
            list._cs.Add(3898, @"Ukraine - 24°E to 30°E", 24.0, 45.1, 30.0, 51.96);
            list._cs.Add(3903, @"Ukraine - 30°E to 36°E", 30.0, 43.18, 36.0, 52.38);
            list._cs.Add(3905, @"Ukraine - east of 36°E", 36.0, 43.43, 40.18, 50.44);
            list._cs.Add(3907, @"Ukraine - 22.5°E to 25.5°E", 22.5, 47.71, 25.5, 51.96);
            list._cs.Add(3908, @"Ukraine - 25.5°E to 28.5°E", 25.5, 45.26, 28.5, 51.94);
            list._cs.Add(3909, @"Ukraine - 28.5°E to 31.5°E", 28.5, 43.42, 31.5, 52.12);
            list._cs.Add(3910, @"Ukraine - 31.5°E to 34.5°E", 31.5, 43.18, 34.5, 52.38);
            list._cs.Add(3912, @"Ukraine - 34.5°E to 37.5°E", 34.5, 43.24, 37.5, 51.25);
            list._cs.Add(3913, @"Ukraine - east of 37.5°E", 37.5, 46.77, 40.18, 50.39);
            list._cs.Add(4011, @"Tuvalu - onshore", 176.24, -8.62, 179.29, -6.03);
            list._cs.Add(4022, @"UAE - Abu Dhabi and Dubai - onshore east of 54°E", 53.99, 22.63, 56.03, 25.34);
            list._cs.Add(4225, @"UAE - Abu Dhabi - onshore", 51.56, 22.63, 56.03, 24.95);
            // Abu Dhabi as a whole is the union of onshore 4225 and offshore 3509: west 51.5 and
            // north 25.64 come from 3509, south 22.63 and east 56.03 from 4225.
            list._cs.Add(4226, @"UAE - Abu Dhabi", 51.5, 22.63, 56.03, 25.64);
            list._cs.Add(4227, @"UAE - Abu Dhabi - onshore east of 54°E", 53.99, 22.63, 56.03, 24.95);
            list._cs.Add(4229, @"UAE - Abu Dhabi island", 54.2, 24.24, 54.71, 24.64);
            // 4390 and 4391 carry identical bounds, so a bounding-box test cannot tell them apart;
            // only code and name differ. 49°45'N is stored as 49.75, while the 61°N and 2°E edges
            // are padded to 61.01 and 2.01.
            list._cs.Add(4390, @"UK - Britain and UKCS 49°45'N to 61°N, 9°W to 2°E", -9.0, 49.75, 2.01, 61.01);
            list._cs.Add(4391, @"UK - offshore 49°45'N to 61°N, 9°W to 2°E", -9.0, 49.75, 2.01, 61.01);
            // These 3° bands overlap their neighbours by 0.01°: 4429 ends at 28.01 and 4430 starts
            // at 28.0, so a point on 28.0°E lies inside both boxes.
            list._cs.Add(4429, @"Ukraine - 25°E to 28°E", 25.0, 47.72, 28.01, 51.96);
            list._cs.Add(4430, @"Ukraine - 28°E to 31°E onshore", 28.0, 45.18, 31.01, 52.09);
            list._cs.Add(4431, @"Ukraine - 31°E to 34°E onshore", 31.0, 44.32, 34.01, 52.38);
            list._cs.Add(4432, @"Ukraine - 34°E to 37°E onshore", 34.0, 44.33, 37.01, 52.25);
            list._cs.Add(4433, @"Ukraine - 37°E to 40°E onshore", 37.0, 46.8, 40.01, 50.44);
            list._cs.Add(4434, @"Ukraine - east of 40°E", 40.0, 48.8, 40.18, 49.62);
            // The same 0.01° overlap appears at 60°W: the west box ends at -59.99 and the east box
            // starts at -60.0.
            list._cs.Add(4467, @"Trinidad and Tobago - offshore west of 60°W", -62.09, 9.83, -59.99, 12.34);
            list._cs.Add(4468, @"Trinidad and Tobago - offshore east of 60°W", -60.0, 9.95, -57.28, 12.19);
            // Route corridors are plain rectangles around the named line, so they also enclose
            // land well away from it; the east edge 0.0 here is the Greenwich meridian, not an
            // unset value.
            list._cs.Add(4582, @"UK - London to Birmingham and Crewe", -2.75, 51.45, 0.0, 53.3);
            list._cs.Add(4583, @"UK - Liverpool to Leeds", -3.14, 53.32, -1.35, 53.9);
            list._cs.Add(4588, @"UK - London to Sheffield", -1.89, 51.46, 0.15, 53.41);
            list._cs.Add(4589, @"UK - Aberdeen to Inverness", -4.3, 57.1, -2.1, 57.7);
            list._cs.Add(4607, @"UK - Glasgow to Kilmarnock", -4.65, 55.55, -4.05, 55.95);
            list._cs.Add(4616, @"UK - Great Britain onshore; Isle of Man", -8.69, 49.81, 1.9, 60.93);
            list._cs.Add(4620, @"UK - Tweedmouth to Aberdeen", -3.55, 55.55, -1.95, 57.2);
            list._cs.Add(4621, @"UK - Newcastle to Ashington", -1.9, 54.85, -1.3, 55.3);
            list._cs.Add(4622, @"UK - Oxford to Bedford", -1.43, 51.7, -0.36, 52.24);
            // Oblast boxes are rectangles and overlap their neighbours. Cherkasy (29.6 to 32.89°E,
            // 48.45 to 50.23°N) and Kyiv oblast at 4633 (29.26 to 32.16°E, 49.17 to 51.55°N) share
            // 29.6 to 32.16°E, 49.17 to 50.23°N.
            list._cs.Add(4624, @"Ukraine - Cherkasy oblast", 29.6, 48.45, 32.89, 50.23);
            list._cs.Add(4625, @"Ukraine - Chernihiv oblast", 30.48, 50.34, 33.51, 52.38);
            list._cs.Add(4626, @"Ukraine - Chernivtsi oblast", 24.9, 47.72, 27.53, 48.68);
            list._cs.Add(4627, @"Ukraine - Dnipropetrovsk oblast", 32.95, 47.45, 36.94, 49.19);
            list._cs.Add(4628, @"Ukraine - Donetsk oblast", 36.54, 46.86, 39.09, 49.23);
            list._cs.Add(4629, @"Ukraine - Ivano-Frankivsk oblast", 23.53, 47.72, 25.65, 49.56);
            list._cs.Add(4648, @"Ukraine - Crimea", 32.47, 44.38, 36.65, 46.24);
            list._cs.Add(4652, @"UK - Cardiff to Lincoln", -3.27, 51.35, -0.36, 53.26);
            list._cs.Add(4655, @"UK - Manchester to Dore", -2.4, 53.25, -1.39, 53.55);
            // The west edge 167.65 is larger than the east edge -65.69 because the box runs
            // eastward from the western Aleutians across the 180° meridian. For such entries the
            // test west ≤ lon ≤ east would match no longitude at all.
            list._cs.Add(1245, @"USA", 167.65, 15.56, -65.69, 74.71);
            list._cs.Add(1246, @"United States Minor Outlying Islands", 163.07, -3.74, -157.41, 31.8);
            list._cs.Add(1247, @"Uruguay", -58.49, -37.77, -50.01, -30.09);
            list._cs.Add(1330, @"USA - Alaska", 172.42, 51.3, -129.99, 71.4);
            list._cs.Add(1331, @"USA - Alaska - St. George Island", -169.88, 56.49, -169.38, 56.67);
            list._cs.Add(1332, @"USA - Alaska - St. Lawrence Island", -171.97, 62.89, -168.59, 63.84);
            list._cs.Add(1333, @"USA - Alaska - St. Paul Island", -170.51, 57.06, -170.04, 57.28);
            list._cs.Add(1372, @"USA - Alabama", -88.48, 30.14, -84.89, 35.02);
            list._cs.Add(1373, @"USA - Arizona", -114.81, 31.33, -109.04, 37.01);
            // These OCS bands are 6° wide with the east edge padded by 0.01, for example -168.0 to
            // -161.99, so consecutive bands overlap by 0.01°.
            list._cs.Add(2133, @"USA - 168°W to 162°W - AK, OCS", -168.0, 49.52, -161.99, 74.29);
            list._cs.Add(2134, @"USA - 162°W to 156°W - AK, OCS", -162.0, 50.98, -155.99, 74.71);
            list._cs.Add(2135, @"USA - 156°W to 150°W - AK, OCS", -156.0, 52.15, -149.99, 74.71);
            list._cs.Add(2136, @"USA - 150°W to 144°W - AK, OCS", -150.0, 54.05, -143.99, 74.13);
            list._cs.Add(2154, @"USA - Alabama - SPCS - E", -86.79, 30.99, -84.89, 35.0);
            list._cs.Add(2155, @"USA - Alabama - SPCS - W", -88.48, 30.14, -86.3, 35.02);
            list._cs.Add(2156, @"USA - Alaska - Panhandle", -141.0, 54.61, -129.99, 60.35);
            // The Aleutian box is the union of 2388 (172.42 to 179.86) and 2387 (-178.3 to
            // -164.84) across the meridian: it takes latitude 51.3 from 2388 and 54.34 from 2387.
            list._cs.Add(2157, @"USA - Alaska - Aleutian Islands", 172.42, 51.3, -164.84, 54.34);
            list._cs.Add(2158, @"USA - Alaska - 144°W to 141°W", -144.01, 59.72, -140.98, 70.16);
            list._cs.Add(2159, @"USA - Alaska - 148°W to 144°W", -148.0, 59.72, -144.0, 70.38);
            list._cs.Add(2160, @"USA - Alaska - 152°W to 148°W", -152.01, 59.11, -147.99, 70.63);
            list._cs.Add(2161, @"USA - Alaska - 156°W to 152°W", -156.0, 55.72, -151.86, 71.28);
            list._cs.Add(2162, @"USA - Alaska - 160°W to 156°W", -160.0, 54.89, -155.99, 71.4);
            list._cs.Add(2163, @"USA - Alaska - 164°W to 160°W", -164.01, 54.32, -160.0, 70.74);
            list._cs.Add(2164, @"USA - Alaska - north of 54.5°N; 168°W to 164°W", -168.26, 54.34, -164.0, 69.05);
            list._cs.Add(2165, @"USA - Alaska - north of 54.5°N; west of 168°W", -173.16, 56.49, -168.0, 65.82);
            // This box also wraps, from 167.65 to -129.99; its south edge 47.88 reaches below
            // Alaska mainland's 54.34 at 2412.
            list._cs.Add(2373, @"USA - Alaska including EEZ", 167.65, 47.88, -129.99, 74.71);
            list._cs.Add(2387, @"USA - Alaska - Aleutian Islands east of 180°E", -178.3, 51.54, -164.84, 54.34);
            list._cs.Add(2388, @"USA - Alaska - Aleutian Islands west of 180°W", 172.42, 51.3, 179.86, 53.07);
            list._cs.Add(2412, @"USA - Alaska mainland", -168.26, 54.34, -129.99, 71.4);
            list._cs.Add(3324, @"Ukraine - onshore", 22.15, 44.32, 40.18, 52.38);
            list._cs.Add(3326, @"Uruguay - onshore", -58.49, -35.0, -53.09, -30.09);
            // 3373 stops at 180.0 and 3374 starts at -180.0, so these bands split at the meridian
            // instead of wrapping. Both values name the same longitude, and each box includes it
            // at its own edge.
            list._cs.Add(3373, @"USA - 174°E to 180°E - AK, OCS", 174.0, 47.92, 180.0, 56.67);
            list._cs.Add(3374, @"USA - 180°W to 174°W - AK, OCS", -180.0, 47.88, -173.99, 63.21);
            list._cs.Add(3375, @"USA - 174°W to 168°W - AK, OCS", -174.0, 48.66, -167.99, 73.05);
            // The following entries are flagged through the object Add returns. Their bounds are
            // rounded to one decimal, for example 48.0 to 59.8, while the AK, OCS bands for the
            // same longitudes at 3373 and 3374 carry two decimals.
            list._cs.Add(3483, @"USA - 174°E to 180°E - AK", 174.0, 48.0, 180.0, 59.8).MarkDeprecated(true);
            list._cs.Add(3484, @"USA - 180°W to 174°W - AK", -180.0, 48.0, -174.0, 63.3).MarkDeprecated(true);
        }

        /// <summary>
        /// Appends the second batch the same way as AddAreasSet14A. Its first entries continue the
        /// deprecated Alaska bands that the other method began, so both calls are needed for that
        /// series to be complete.
        /// </summary>
        internal static void
          AddAreasSet14B(
            ref AreaListTarget list
           )
        {
            list._cs.Add(3485, @"USA - 174°W to 168°W - AK", -174.0, 48.7, -168.0, 73.0).MarkDeprecated(true);
            list._cs.Add(3486, @"USA - 168°W to 162°W - AK", -168.0, 49.6, -162.0, 74.3).MarkDeprecated(true);
            list._cs.Add(3487, @"USA - 162°W to 156°W - AK", -162.0, 51.1, -156.0, 74.7).MarkDeprecated(true);
            list._cs.Add(3488, @"USA - 162°W to 156°W onshore - HI", -160.3, 19.51, -156.0, 22.29);
            // 3489 spans latitude 15.56 to 74.71 so that one 6° band takes in both Hawaii and
            // Alaska, and it also covers the open ocean between them; 3488 gives the Hawaii
            // onshore part alone.
            list._cs.Add(3489, @"USA - 162°W to 156°W - AK, HI", -162.0, 15.57, -155.99, 74.71);
            list._cs.Add(3490, @"USA - 156°W to 150°W - AK", -156.0, 52.1, -150.0, 74.7).MarkDeprecated(true);
            list._cs.Add(3491, @"USA - 156°W to 150°W onshore - HI", -156.0, 18.87, -154.74, 20.86);
            list._cs.Add(3492, @"USA - 156°W to 150°W - AK, HI", -156.0, 15.56, -149.99, 74.71);
            list._cs.Add(3493, @"USA - 150°W to 144°W - AK", -150.0, 54.0, -144.0, 74.2).MarkDeprecated(true);
            // From 144°W eastward the bands drop the state suffix. 3494 to 3506 step through
            // consecutive 6° bands up to -65.99.
            list._cs.Add(3494, @"USA - 144°W to 138°W", -144.0, 53.47, -137.99, 73.59);
            list._cs.Add(3495, @"USA - 138°W to 132°W", -138.0, 53.6, -131.99, 73.04);
            list._cs.Add(3496, @"USA - 132°W to 126°W", -132.0, 35.38, -126.0, 56.84);
            list._cs.Add(3497, @"USA - 126°W to 120°W", -126.0, 30.54, -119.99, 49.09);
            list._cs.Add(3498, @"USA - 120°W to 114°W", -120.0, 30.88, -114.0, 49.01);
            list._cs.Add(3499, @"USA - 114°W to 108°W", -114.0, 31.33, -108.0, 49.01);
            list._cs.Add(3500, @"USA - 108°W to 102°W", -108.0, 28.98, -102.0, 49.01);
            list._cs.Add(3501, @"USA - 102°W to 96°W", -102.0, 25.83, -96.0, 49.01);
            list._cs.Add(3502, @"USA - 96°W to 90°W", -96.01, 25.61, -90.0, 49.38);
            list._cs.Add(3503, @"USA - 90°W to 84°W", -90.0, 23.97, -84.0, 48.32);
            list._cs.Add(3504, @"USA - 84°W to 78°W", -84.0, 23.81, -78.0, 46.13);
            list._cs.Add(3505, @"USA - 78°W to 72°W", -78.0, 28.28, -72.0, 45.03);
            list._cs.Add(3506, @"USA - 72°W to 66°W", -72.0, 33.61, -65.99, 47.47);
            // GoM OCS variants keep the base band's west edge but push the east edge out. 3637
            // ends at -95.87 against -96.0 in 3501, matching the east edge of the Gulf block 2171.
            list._cs.Add(3637, @"USA - 102°W to 96°W and GoM OCS", -102.0, 25.83, -95.87, 49.01);
            list._cs.Add(3640, @"USA - 96°W to 90°W and GoM OCS", -96.01, 25.61, -89.86, 49.38);
            list._cs.Add(3641, @"USA - 90°W to 84°W and GoM OCS", -90.01, 23.95, -83.91, 48.32);
            list._cs.Add(3642, @"USA - 84°W to 78°W and GoM OCS", -84.09, 23.81, -77.99, 46.13);
            list._cs.Add(3826, @"Uruguay - west of 54°W", -58.49, -36.63, -54.0, -30.09);
            list._cs.Add(3828, @"Uruguay - east of 54°W", -54.0, -37.77, -50.01, -31.9);
            // Onshore variants trim the full band. 3852 keeps 120°W to 114°W but raises the south
            // edge from 30.88 in 3498 to 32.26.
            list._cs.Add(3852, @"USA - 120°W to 114°W onshore", -120.0, 32.26, -114.0, 49.01);
            list._cs.Add(3857, @"USA - 126°W to 120°W onshore", -124.79, 33.85, -119.99, 49.05);
            list._cs.Add(3860, @"USA - 102°W to 96°W onshore", -102.0, 25.83, -95.99, 49.01);
            list._cs.Add(3861, @"USA - 96°W to 90°W onshore", -96.0, 28.42, -89.99, 49.38);
            list._cs.Add(3862, @"USA - 90°W to 84°W onshore", -90.0, 28.85, -83.99, 48.32);
            list._cs.Add(3863, @"USA - 84°W to 78°W onshore", -84.01, 24.41, -78.0, 46.13);
            list._cs.Add(3868, @"USA - 78°W to 72°W onshore", -78.0, 33.84, -72.0, 45.03);
            list._cs.Add(3871, @"USA - 72°W to 66°W onshore", -72.0, 40.96, -66.91, 47.47);
            // 3906 is the sliver of Ukraine west of the 3907 band, 22.15 to 22.5°E. 4435 likewise
            // fills the area west of the 25°E bands, and 22.15 matches Ukraine's west edge in
            // 3324.
            list._cs.Add(3895, @"Ukraine - west of 24°E", 22.15, 47.95, 24.0, 51.66);
            list._cs.Add(3906, @"Ukraine - west of 22.5°E", 22.15, 48.24, 22.5, 48.98);
            list._cs.Add(4435, @"Ukraine - west of 25°E", 22.15, 47.71, 25.01, 51.92);
            // Pima county boxes nest: Mt. Lemmon at 4473, -110.87 to -110.61 and 32.33 to 32.49,
            // lies wholly inside the east box 4472.
            list._cs.Add(4460, @"USA - Arizona - Pima county central", -112.52, 31.5, -111.56, 32.51);
            list._cs.Add(4472, @"USA - Arizona - Pima county east", -111.57, 31.43, -110.44, 32.52);
            list._cs.Add(4473, @"USA - Arizona - Pima county Mt. Lemmon", -110.87, 32.33, -110.61, 32.49);
            list._cs.Add(4623, @"Ukraine - Kyiv city", 30.23, 50.21, 30.83, 50.59);
            list._cs.Add(4630, @"Ukraine - Kharkiv oblast", 34.84, 48.52, 38.1, 50.46);
            list._cs.Add(4631, @"Ukraine - Kherson oblast", 31.51, 45.75, 35.1, 47.6);
            list._cs.Add(4632, @"Ukraine - Khmelnytskyi oblast", 26.13, 48.45, 27.9, 50.59);
            list._cs.Add(4633, @"Ukraine - Kyiv oblast", 29.26, 49.17, 32.16, 51.55);
            list._cs.Add(4634, @"Ukraine - Kirovohrad oblast", 29.74, 47.74, 33.9, 49.25);
            list._cs.Add(4635, @"Ukraine - Luhansk oblast", 37.83, 47.82, 40.23, 50.09);
            list._cs.Add(4636, @"Ukraine - Lviv oblast", 22.64, 48.71, 25.42, 50.65);
            list._cs.Add(4637, @"Ukraine - Mykolaiv oblast", 30.2, 46.36, 33.18, 48.23);
            list._cs.Add(4638, @"Ukraine - Odessa oblast", 28.21, 45.2, 31.29, 48.23);
            list._cs.Add(4639, @"Ukraine - Poltava oblast", 32.08, 48.74, 35.48, 50.55);
            list._cs.Add(4640, @"Ukraine - Rivne oblast", 25.08, 50.0, 27.73, 51.95);
            list._cs.Add(4641, @"Ukraine - Sumy oblast", 32.93, 50.1, 35.67, 52.37);
            list._cs.Add(4642, @"Ukraine - Ternopil oblast", 24.71, 48.5, 26.44, 50.27);
            list._cs.Add(4643, @"Ukraine - Vinnytsia oblast", 27.37, 48.06, 30.02, 49.89);
            list._cs.Add(4644, @"Ukraine - Volyn oblast", 23.6, 50.28, 26.1, 51.97);
            list._cs.Add(4645, @"Ukraine - Zakarpattia oblast", 22.13, 47.89, 24.62, 49.1);
            list._cs.Add(4646, @"Ukraine - Zaporizhzhia oblast", 34.17, 46.07, 37.24, 48.14);
            list._cs.Add(4647, @"Ukraine - Zhytomyr oblast", 27.19, 49.58, 29.73, 51.68);
            list._cs.Add(4649, @"Ukraine - Sevastopol", 33.37, 44.38, 33.92, 44.84);
            // Kyiv city and oblast has exactly the bounds of Kyiv oblast 4633, because the city
            // box 4623, 30.23 to 30.83°E and 50.21 to 50.59°N, lies wholly inside it.
            list._cs.Add(4650, @"Ukraine - Kyiv city and oblast", 29.26, 49.17, 32.16, 51.55);
            // This is the union of Rivne 4640 and Khmelnytskyi 4632: west 25.08 and north 51.95
            // come from Rivne, south 48.45 and east 27.9 from Khmelnytskyi.
            list._cs.Add(4651, @"Ukraine - Rivne and Khmelnytskyi oblasts", 25.08, 48.45, 27.9, 51.95);
            // The CONUS onshore box is assembled from the onshore band edges: west -124.79 from
            // 3857, south 24.41 from 3863, east -66.91 from 3871 and north 49.38 from 3861.
            list._cs.Add(1323, @"USA - CONUS - onshore", -124.79, 24.41, -66.91, 49.38);
            list._cs.Add(1334, @"USA - Hawaii - onshore", -160.3, 18.87, -154.74, 22.29);
            // The HARN box wraps from 144.58 to -64.51 and reaches south of the equator to -14.59.
            // 1511 below wraps the same way from 167.65.
            list._cs.Add(1337, @"USA - HARN", 144.58, -14.59, -64.51, 71.4);
            list._cs.Add(1374, @"USA - Arkansas", -94.62, 33.01, -89.64, 36.5);
            list._cs.Add(1375, @"USA - California", -124.45, 32.53, -114.12, 42.01);
            list._cs.Add(1376, @"USA - Colorado", -109.06, 36.98, -102.04, 41.01);
            list._cs.Add(1377, @"USA - Connecticut", -73.73, 40.98, -71.78, 42.05);
            list._cs.Add(1378, @"USA - Delaware", -75.8, 38.44, -74.97, 39.85);
            list._cs.Add(1379, @"USA - Florida", -87.63, 24.41, -79.97, 31.01);
            list._cs.Add(1380, @"USA - Georgia", -85.61, 30.36, -80.77, 35.01);
            list._cs.Add(1381, @"USA - Idaho", -117.24, 41.99, -111.04, 49.01);
            list._cs.Add(1382, @"USA - Illinois", -91.52, 36.98, -87.02, 42.51);
            list._cs.Add(1383, @"USA - Brirotra", -88.06, 37.77, -84.78, 41.77);
            list._cs.Add(1511, @"USA - CONUS and Alaska; PRVI", 167.65, 14.92, -63.88, 74.71);
            list._cs.Add(1546, @"USA - Hawaii - island of Hawaii - onshore", -156.1, 18.87, -154.74, 20.33);
            list._cs.Add(1547, @"USA - Hawaii - Maui; Kahoolawe; Lanai; Molokai - onshore", -157.36, 20.45, -155.93, 21.26);
            list._cs.Add(1548, @"USA - Hawaii - Oahu - onshore", -158.33, 21.2, -157.61, 21.75);
            list._cs.Add(1549, @"USA - Hawaii - Kauai - onshore", -159.85, 21.81, -159.23, 22.29);
            list._cs.Add(1550, @"USA - Hawaii - Niihau - onshore", -160.3, 21.73, -159.99, 22.07);
            // Arizona's three zones overlap: C ends at -110.44 while E starts at -111.71.
            // Together, W's west edge -114.81 and E's east edge -109.04 reproduce the state box
            // 1373.
            list._cs.Add(2166, @"USA - Arizona - SPCS - C", -113.35, 31.33, -110.44, 37.01);
            list._cs.Add(2167, @"USA - Arizona - SPCS - E", -111.71, 31.33, -109.04, 37.01);
            list._cs.Add(2168, @"USA - Arizona - SPCS - W", -114.81, 32.05, -112.52, 37.0);
            list._cs.Add(2169, @"USA - Arkansas - SPCS - N", -94.62, 34.67, -89.64, 36.5);
            list._cs.Add(2170, @"USA - Arkansas - SPCS - S", -94.48, 33.01, -90.4, 35.1);
            // West of 96°W runs to -95.87, past the -96.0 start of 2172, so the two Gulf blocks
            // overlap by 0.13° of longitude.
            list._cs.Add(2171, @"USA - GoM OCS - west of 96°W", -97.22, 25.97, -95.87, 28.43);
            list._cs.Add(2172, @"USA - GoM OCS - 96°W to 90°W", -96.0, 25.61, -89.86, 29.73);
            list._cs.Add(2173, @"USA - GoM OCS - 90°W to 84°W", -90.01, 23.95, -83.91, 30.25);
            list._cs.Add(2174, @"USA - GoM OCS - east of 84°W", -84.09, 23.82, -81.17, 29.94);
            list._cs.Add(2175, @"USA - California - SPCS - 1", -124.45, 39.59, -119.99, 42.01);
            list._cs.Add(2176, @"USA - California - SPCS - 2", -124.06, 38.02, -119.54, 40.16);
            list._cs.Add(2177, @"USA - California - SPCS - 3", -123.02, 36.73, -117.83, 38.71);
            list._cs.Add(2178, @"USA - California - SPCS - 4", -122.01, 35.78, -115.62, 37.58);
            list._cs.Add(2179, @"USA - California - SPCS27 - 5", -121.43, 32.76, -114.12, 35.81);
            list._cs.Add(2180, @"USA - California - SPCS - 6", -118.15, 32.53, -114.42, 34.08);
            list._cs.Add(2181, @"USA - California - SPCS27 - 7", -118.96, 33.66, -117.63, 34.83);
            // Zone 5 appears twice: 2179 for SPCS27 and this entry for SPCS83. They differ only in
            // the west edge, -121.43 against -121.42, so they are separate codes with
            // near-identical boxes.
            list._cs.Add(2182, @"USA - California - SPCS83 - 5", -121.42, 32.76, -114.12, 35.81);
        }
    }
}
