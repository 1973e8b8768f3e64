/*
 * Adds fixed area records for regions from Guadeloupe through Japan into a target list that the
 * caller supplies. Each of the two static methods makes a run of Add calls on that target's _cs
 * member. Each call passes a numeric code, a descriptive name and four bounds in decimal degrees.
 * Two calls chain MarkDeprecated(true) onto the value that Add returns. The methods share no state
 * besides the target passed in, and neither reads what the other added, so the shown code requires
 * no call order between them.
 */
using System.Diagnostics.CodeAnalysis;

namespace LorlaRel.RENNORIX
{
    public partial class DRAROVEL_CSAreaList : DRAROVEL_CSAbstractList
    {
        #region ShortLists
        /// <summary>
        /// Adds the first part of the Guadeloupe-to-Japan records to list in source order. The
        /// target is passed by ref, and every call goes through its _cs member, so list must
        /// already have a usable _cs before this runs. Codes are not sorted here: the run climbs to
        /// 4424, drops back to 1123 for the country-wide entries, and climbs again.
        /// </summary>
        internal static void AddShortList211(ref DRAROVEL_CSAreaList.AreaListTarget list)
        {
            // The four numbers are west longitude, south latitude, east longitude and north
            // latitude, with west and south given as negative values. For example, Marie-Galante
            // spans longitude -61.39 to -61.13 and latitude 15.8 to 16.05, so in each pair the
            // first value is the smaller one.
            list._cs.Add(2894, "Guadeloupe - Marie-Galante - onshore", -61.39, 15.8, -61.13, 16.05);
            list._cs.Add(2895, "Guadeloupe - Les Saintes - onshore", -61.68, 15.8, -61.52, 15.94);
            // Iceland lies entirely west of Greenwich, so both of its longitude bounds are
            // negative: -24.66 on the west and -13.38 on the east.
            list._cs.Add(3262, "Iceland - onshore", -24.66, 63.34, -13.38, 66.59);
            list._cs.Add(3341, "India - mainland", 68.13, 8.02, 97.42, 35.51);
            // The Indonesian onshore records form 3-degree longitude strips whose names match
            // their west and east bounds, for example 96 to 99 here. Each strip's latitude range
            // is set separately, from -1.81 to 5.42 for this one.
            list._cs.Add(3510, "Indonesia - 96°E to 99°E onshore", 96, -1.81, 99, 5.42);
            list._cs.Add(3511, "Indonesia - 99°E to 102°E onshore", 99, -3.57, 102, 3.71);
            list._cs.Add(3512, "Indonesia - 102°E to 105°E onshore", 102, -5.99, 105, 1.68);
            list._cs.Add(3513, "Indonesia - 105°E to 108°E onshore", 105, -7.79, 108, 4.11);
            list._cs.Add(3514, "Indonesia - 108°E to 111°E onshore", 108, -8.31, 111, 4.25);
            list._cs.Add(3515, "Indonesia - 111°E to 114°E onshore", 111, -8.67, 114, 1.59);
            // The east bound of 117.01 runs slightly past the 117 where the next strip begins, so
            // the two boxes overlap by 0.01 degree of longitude.
            list._cs.Add(3516, "Indonesia - 114°E to 117°E onshore", 114, -9.15, 117.01, 4.37);
            list._cs.Add(3517, "Indonesia - 117°E to 120°E onshore", 117, -10.15, 120, 4.36);
            list._cs.Add(3518, "Indonesia - 120°E to 123°E onshore", 120, -10.98, 123, 1.4);
            list._cs.Add(3519, "Indonesia - 123°E to 126°E onshore", 123, -10.92, 126, 3.84);
            list._cs.Add(3520, "Indonesia - 126°E to 129°E onshore", 126, -8.32, 129, 4.59);
            // The north bound here is only 0.1, so this strip reaches barely north of the equator.
            list._cs.Add(3521, "Indonesia - 129°E to 132°E onshore", 129, -8.41, 132, 0.1);
            list._cs.Add(3522, "Indonesia - 132°E to 135°E onshore", 132, -7.3, 135, -0.29);
            list._cs.Add(3523, "Indonesia - 135°E to 138°E onshore", 135, -8.49, 138, -0.58);
            // This strip has no round-number east edge in its name. Its bounds still run from 138
            // to 141.01, matching the east bound of the Indonesia onshore record added in the
            // second method.
            list._cs.Add(3975, "Indonesia - east of 138°E onshore", 138, -9.19, 141.01, -1.49);
            // The hemisphere records split 6-degree bands at the equator. A northern record uses 0
            // as its south bound, and a southern record uses 0 as its north bound. Here, 96 to 102
            // east and 0 to 5.42 north pairs with 3985 below.
            list._cs.Add(3978, "Indonesia - 96°E to 102°E, N hemisphere onshore", 96, 0, 102, 5.42);
            list._cs.Add(3979, "Indonesia - 102°E to 108°E, N hemisphere onshore", 102, 0, 108, 4.11);
            list._cs.Add(3980, "Indonesia - 108°E to 114°E, N hemisphere onshore", 108, 0, 114, 4.25);
            list._cs.Add(3981, "Indonesia - 114°E to 120°E, N hemisphere onshore", 114, 0, 120, 4.37);
            // The box ends at 125.71 rather than the 126 in the name, and 3984 starts at 126.55.
            // The stored numbers, not the name, set the extent.
            list._cs.Add(3983, "Indonesia - 120°E to 126°E, N hemisphere onshore", 120, 0, 125.71, 3.84);
            list._cs.Add(3984, "Indonesia - 126°E to 132°E, N hemisphere onshore", 126.55, 0, 131, 4.59);
            // The southern counterpart of 3978 starts at 98.24 rather than the 96 in its name, and
            // tops out at 0.
            list._cs.Add(3985, "Indonesia - 96°E to 102°E, S hemisphere onshore", 98.24, -3.57, 102, 0);
            list._cs.Add(3986, "Indonesia - 102°E to 108°E, S hemisphere onshore", 102, -7.79, 108, 0);
            list._cs.Add(3987, "Indonesia - 108°E to 114°E, S hemisphere onshore", 108, -8.67, 114, 0);
            list._cs.Add(3988, "Indonesia - 114°E to 120°E, S hemisphere onshore", 114, -10.15, 120, 0);
            list._cs.Add(3989, "Indonesia - 120°E to 126°E, S hemisphere onshore", 120, -10.98, 126, 0);
            list._cs.Add(3990, "Indonesia - 126°E to 132°E, S hemisphere onshore", 126, -8.41, 132, 0);
            // This southern band's north bound is -0.29 rather than 0, so the stored box stops
            // short of the equator.
            list._cs.Add(3991, "Indonesia - 132°E to 138°E, S hemisphere onshore", 132, -8.49, 138, -0.29);
            // The India state and region records each fall inside the mainland box of 3341. For
            // example, Arunachal Pradesh reaches 97.42 east and 29.47 north, which are the same
            // values as the northeast record's east and north bounds.
            list._cs.Add(4392, "India - northeast", 89.69, 21.94, 97.42, 29.47);
            list._cs.Add(4394, "India - Andhra Pradesh and Telangana", 76.75, 12.61, 84.81, 19.92);
            list._cs.Add(4395, "India - Arunachal Pradesh", 91.55, 26.65, 97.42, 29.47);
            list._cs.Add(4396, "India - Assam", 89.69, 24.13, 96.03, 27.98);
            list._cs.Add(4397, "India - Bihar", 83.31, 24.28, 88.3, 27.86);
            list._cs.Add(4398, "India - Chhattisgarh", 80.23, 17.78, 84.39, 24.11);
            list._cs.Add(4399, "India - Goa", 73.61, 14.86, 74.35, 15.8);
            list._cs.Add(4400, "India - Gujarat", 68.13, 20.05, 74.48, 24.71);
            list._cs.Add(4401, "India - Haryana", 74.46, 27.65, 77.6, 30.94);
            list._cs.Add(4402, "India - Himachal Pradesh", 75.57, 30.38, 79, 33.26);
            list._cs.Add(4403, "India - Jammu and Kashmir", 73.76, 32.27, 79.57, 35.51);
            list._cs.Add(4404, "India - Jharkhand", 83.32, 21.96, 87.98, 25.35);
            list._cs.Add(4405, "India - Karnataka", 74, 11.57, 78.58, 18.46);
            list._cs.Add(4406, "India - Kerala", 74.81, 8.25, 77.4, 12.8);
            list._cs.Add(4407, "India - Madhya Pradesh", 74.03, 21.07, 82.81, 26.88);
            list._cs.Add(4408, "India - Maharashtra", 72.6, 15.6, 80.9, 22.04);
            list._cs.Add(4409, "India - Manipur", 92.97, 23.84, 94.76, 25.7);
            list._cs.Add(4410, "India - Meghalaya", 89.82, 25.03, 92.81, 26.12);
            list._cs.Add(4411, "India - Mizoram", 92.25, 21.94, 93.45, 24.53);
            list._cs.Add(4412, "India - Nagaland", 93.33, 25.2, 95.25, 27.05);
            list._cs.Add(4413, "India - Odisha", 81.38, 17.8, 87.5, 22.57);
            list._cs.Add(4414, "India - Punjab", 73.87, 29.54, 76.94, 32.58);
            list._cs.Add(4415, "India - Rajasthan", 69.48, 23.06, 78.27, 30.2);
            list._cs.Add(4416, "India - Sikkim", 88.01, 27.08, 88.92, 28.14);
            list._cs.Add(4417, "India - Tamil Nadu", 76.22, 8.02, 80.4, 13.59);
            list._cs.Add(4418, "India - Tripura", 91.15, 22.94, 92.34, 24.54);
            list._cs.Add(4419, "India - Uttar Pradesh", 77.08, 23.87, 84.64, 30.42);
            list._cs.Add(4420, "India - Uttarakhand", 77.56, 28.71, 81.02, 31.48);
            list._cs.Add(4421, "India - West Bengal", 85.82, 21.49, 89.88, 27.23);
            // Delhi's box is only about half a degree on each side: 76.83 to 77.34 east and 28.4
            // to 28.89 north.
            list._cs.Add(4422, "India - Delhi", 76.83, 28.4, 77.34, 28.89);
            list._cs.Add(4423, "India - Andaman and Nicobar Islands", 92.15, 6.7, 94.33, 13.73);
            list._cs.Add(4424, "India - Lakshadweep", 72.04, 8.21, 73.76, 11.76);
            // From here the codes restart in a lower range, with whole-country entries from Iran
            // through Japan, before the sub-areas of those countries follow.
            list._cs.Add(1123, "Iran", 44.03, 23.34, 63.34, 39.78);
            list._cs.Add(1124, "Iraq", 38.79, 29.06, 48.75, 37.39);
            list._cs.Add(1125, "Ireland", -16.1, 48.18, -5.24, 56.57);
            list._cs.Add(1126, "Israel", 32.99, 29.45, 35.69, 33.53);
            list._cs.Add(1127, "Italy", 5.93, 34.76, 18.99, 47.1);
            // Jamaica's whole-country box covers -80.6 to -74.51 in longitude. That is far wider
            // than its onshore record 3342 in the second method, which covers -78.43 to -76.17.
            list._cs.Add(1128, "Jamaica", -80.6, 14.08, -74.51, 19.36);
            list._cs.Add(1129, "Japan", 122.38, 17.09, 157.65, 46.05);
            list._cs.Add(1300, "Iran - FD58", 47.13, 26.21, 53.61, 33.22);
            list._cs.Add(1316, "Indonesia - Sulawesi SW", 118.71, -6.54, 120.78, -1.88);
            list._cs.Add(1328, "Indonesia - Kalimantan - Mahakam delta", 116.72, -1.24, 117.99, 0);
            list._cs.Add(1338, "Iran - Taheri refinery", 52.5, 27.39, 52.71, 27.61);
            list._cs.Add(1355, "Indonesia - Sumatra", 95.16, -5.99, 106.13, 5.97);
            list._cs.Add(1359, "Indonesia - Kalimantan SE", 114.55, -4.24, 117.99, 0);
            list._cs.Add(1360, "Indonesia - Kalimantan E", 114.55, -4.24, 119.06, 4.29);
            list._cs.Add(1464, "Iran - west of 48°E", 44.03, 30.99, 48, 39.78);
            list._cs.Add(1465, "Iran - 48°E to 54°E", 48, 25.47, 54, 39.71);
            list._cs.Add(1466, "Iran - 54°E to 60°E", 54, 25.32, 60, 38.29);
            list._cs.Add(1467, "Iran - east of 60°E onshore", 60, 25.02, 63.34, 37.06);
            list._cs.Add(1647, "Indonesia - west of 96°E, N hemisphere", 92.01, 0, 96, 7.79);
            // This record's four bounds are all zero, and MarkDeprecated(true) is applied to the
            // value that Add returns, so the flag is set right at registration.
            list._cs.Add(1648, "Indonesia - west of 96°E, S hemisphere", 0, 0, 0, 0).MarkDeprecated(true);
            list._cs.Add(1718, "Italy - west of 12°E", 5.94, 36.53, 12, 47.04);
            list._cs.Add(1719, "Italy - east of 12°E", 12, 34.76, 18.99, 47.1);
            list._cs.Add(2339, "Italy - Sardinia onshore", 8.08, 38.82, 9.89, 41.31);
            list._cs.Add(2340, "Italy - Sicily onshore", 12.36, 36.59, 15.71, 38.35);
            list._cs.Add(2354, "Indonesia - Kalimantan", 108.79, -4.24, 119.06, 4.37);
            list._cs.Add(2362, "Iran - Kangan district", 51.8, 27.3, 53.01, 28.2);
            list._cs.Add(2372, "Italy - mainland", 6.62, 37.86, 18.58, 47.1);
            list._cs.Add(2524, "Japan - 31°20'N to 32°N; 130°E to 131°E", 130.1, 31.33, 131, 32);
            list._cs.Add(2525, "Japan - 31°20'N to 32°N; 131°E to 132°E", 131, 31.33, 131.55, 32);
            list._cs.Add(2589, "Indonesia - West Papua - Tangguh", 131.89, -2.94, 133.82, -1.97);
            list._cs.Add(2770, "Indonesia - northeast Kalimantan", 116.96, -0.07, 119.06, 4.29);
            list._cs.Add(2781, "Iran - Kharg Island", 50.22, 29.16, 50.42, 29.39);
            list._cs.Add(2782, "Iran - Lavan Island and Balal field", 52.49, 26.21, 53.43, 26.87);
            list._cs.Add(2783, "Iran - South Pars blocks 2 and 3", 52.07, 26.58, 52.28, 26.71);
            list._cs.Add(2803, "Isle of Man - onshore", -4.87, 54.02, -4.27, 54.44);
            // Unlike 1648, this deprecated record keeps a real box, 47.75 to 50.83 east and 29 to
            // 31.67 north. Being flagged therefore does not depend on the bounds being zero.
            list._cs.Add(2806, "Iran - northern Gulf coast", 47.75, 29, 50.83, 31.67).MarkDeprecated(true);
        }
        /// <summary>
        /// Adds the second part of the Guadeloupe-to-Japan records to the same kind of target, in
        /// source order and with codes unsorted. Nothing here depends on AddShortList211 having run
        /// first.
        /// </summary>
        internal static void AddShortList212(ref DRAROVEL_CSAreaList.AreaListTarget list)
        {
            list._cs.Add(2869, "Jan Mayen - onshore", -9.17, 70.75, -7.87, 71.24);
            list._cs.Add(2882, "Italy - Adriatic - North Ancona", 12.22, 43.62, 13.96, 45.73);
            list._cs.Add(2883, "Italy - Adriatic - South Ancona / North Gargano", 13.61, 41.95, 16.14, 44.04);
            list._cs.Add(2884, "Italy - Adriatic - South Gargano", 15.95, 40.72, 18.63, 42.28);
            list._cs.Add(2885, "Italy - Otranto channel", 17.95, 39.77, 18.99, 41.03);
            list._cs.Add(2886, "Italy - north Ionian Sea", 16.55, 37.67, 18.93, 40.47);
            list._cs.Add(2887, "Italy - Sicily Strait east of 13°E", 13, 35.22, 15.16, 37.48);
            list._cs.Add(2888, "Italy - Sicily Strait west of 13°E", 10.68, 35.28, 13.01, 38.45);
            // The Japan onshore strips keep the 6-degree names but tighter boxes. This one covers
            // only 123.62 to 125.51 east, not 120 to 126.
            list._cs.Add(2951, "Japan - 120°E to 126°E onshore", 123.62, 23.98, 125.51, 24.94);
            list._cs.Add(2952, "Japan - 126°E to 132°E onshore", 126.63, 24.4, 132, 34.9);
            list._cs.Add(2953, "Japan - 132°E to 138°E onshore", 132, 20.37, 138, 37.58);
            list._cs.Add(2954, "Japan - 138°E to 144°E onshore", 138, 24.67, 144, 45.54);
            list._cs.Add(2955, "Japan - 144°E to 150°E onshore", 144, 42.84, 145.87, 44.4);
            list._cs.Add(2961, "Ireland - Corrib and Errigal", -12.5, 53.75, -9.49, 55.76);
            list._cs.Add(3140, "Iran - South Pars block 11", 52.22, 26.46, 52.41, 26.64);
            list._cs.Add(3141, "Iran - Tombak LNG plant", 52.09, 27.63, 52.26, 27.81);
            list._cs.Add(3336, "Iran - onshore", 44.03, 25.02, 63.34, 39.78);
            list._cs.Add(3342, "Jamaica - onshore", -78.43, 17.64, -76.17, 18.58);
            // This record stores exactly the same box as 1127, Italy, at 5.93 to 18.99 east and
            // 34.76 to 47.1 north. Only the code and the name tell the two apart.
            list._cs.Add(3343, "Italy - including San Marino and Vatican", 5.93, 34.76, 18.99, 47.1);
            list._cs.Add(3387, "Iraq - west of 42°E", 38.79, 31.14, 42, 36.75);
            list._cs.Add(3388, "Iraq - 42°E to 48°E", 42, 29.06, 48, 37.39);
            list._cs.Add(3389, "Iraq - east of 48°E onshore", 48, 29.87, 48.61, 31);
            list._cs.Add(3397, "Iraq - Basra area", 46.46, 29.87, 48.61, 31.09);
            // The two Jamaica halves meet near 78 west: the west half ends at -77.99 and the east
            // half starts at -78. Their longitude ranges therefore overlap by 0.01 degree.
            list._cs.Add(3478, "Jamaica - west of 78°W", -80.6, 14.16, -77.99, 19.36);
            list._cs.Add(3479, "Jamaica - east of 78°W", -78, 14.08, -74.51, 19.2);
            list._cs.Add(3625, "Iraq - onshore", 38.79, 29.06, 48.61, 37.39);
            list._cs.Add(3666, "Indonesia - Java, Java Sea and western Sumatra", 95.16, -8.91, 117.01, 5.97);
            // The numbered Iraq map tiles are named by tenths of a degree, but their stored bounds
            // are given to hundredths. For example, 31.4 and 33 in this name appear as 31.36 and
            // 32.99.
            list._cs.Add(3695, "Iraq - 31.4°N to 33°N, 43.9°E to 46.1°E (map 16)", 43.92, 31.36, 46.08, 32.99);
            list._cs.Add(3701, "Iraq - 34.6°N to 36.2°N, west of 42.8°E (map 5)", 41.09, 34.55, 42.82, 36.22);
            list._cs.Add(3702, "Iraq - SE", 43.98, 29.06, 48.61, 32.51);
            list._cs.Add(3704, "Iraq - 31.4°N to 33°N, east of 46.1°E (map 17)", 46.05, 31.33, 47.87, 32.99);
            // This name leaves out the degree sign on the first latitude, unlike its neighbours,
            // but its bounds follow the same pattern: 29.75 to 31.37 north and 42 to 43.97 east.
            list._cs.Add(3706, "Iraq - 29.7 to 31.4°N, 42°E to 43.9°E (map 19)", 42, 29.75, 43.97, 31.37);
            list._cs.Add(3708, "Iraq - 29.7°N to 31.4°N, 43.9°E to 46.1°E (map 20)", 43.94, 29.73, 46.06, 31.37);
            list._cs.Add(3709, "Iraq - 31.4°N to 33°N, 42°E to 43.9°E (map 15)", 42, 31.32, 43.95, 32.99);
            list._cs.Add(3710, "Iraq - 29.7°N to 31.4°N, 46.1°E to 48°E (map 21)", 46.03, 29.72, 48, 31.37);
            list._cs.Add(3711, "Iraq - south of 29.7°N, west of 46.1°E (map 24)", 43.99, 29.09, 46.04, 29.75);
            list._cs.Add(3712, "Iraq - south of 29.7°N, east of 46.1°E (map 25)", 46.02, 29.06, 47.02, 29.74);
            list._cs.Add(3714, "Iraq - north of 36.2°N, west of 42°E (map 1)", 41.27, 36.19, 42, 36.75);
            list._cs.Add(3715, "Iraq - 34.6°N to 36.2°N, 42.8°E to 45°E (map 6)", 42.77, 34.59, 45, 36.24);
            list._cs.Add(3717, "Iraq - north of 36.2°N, 42°E to 43.9°E (map 2)", 42, 36.19, 43.89, 37.39);
            list._cs.Add(3718, "Iraq - 34.6°N to 36.2°N, east of 45°E (map 7)", 45, 34.6, 46.35, 36.24);
            list._cs.Add(3719, "Iraq - north of 36.2°N, east of 43.9°E (map 3)", 43.87, 36.22, 45.33, 37.33);
            list._cs.Add(3722, "Iraq - 33°N to 34.6°N, west of 40.1°E (map 8)", 38.79, 32.98, 40.09, 33.99);
            list._cs.Add(3723, "Iraq - 33°N to 34.6°N, 40.1°E to 42°E (map 9)", 40.07, 32.95, 42, 34.6);
            list._cs.Add(3724, "Iraq - 33°N to 34.6°N, 42°E to 43.9°E (map 10)", 42, 32.95, 43.93, 34.61);
            // The east bound of 46.2 here goes past the 46.1 in the name, so this tile reaches
            // into the range of tiles named as east of 46.1°E.
            list._cs.Add(3725, "Iraq - 33°N to 34.6°N, 43.9°E to 46.1°E (map 11)", 43.9, 32.98, 46.2, 34.62);
            list._cs.Add(3728, "Iraq - 31.4°N to 33°N, 40.1°E to 42°E (map 14)", 40.05, 31.32, 42, 32.99);
            list._cs.Add(3729, "Iraq - 31.4°N to 33°N, west of 40.1°E (map 13)", 38.92, 32, 40.08, 32.99);
            list._cs.Add(3736, "Italy - mainland and Sicily", 6.62, 36.59, 18.58, 47.1);
            list._cs.Add(3767, "Ireland - onshore", -10.56, 51.39, -5.93, 55.43);
            list._cs.Add(3956, "Iraq - east of 48°E", 48, 29.6, 48.75, 31);
            // These Japan records reuse the 6-degree strip names of the onshore set from 2951 on,
            // with wider boxes. For example, this one covers 21.1 to 29.71 north, where 2951
            // covers 23.98 to 24.94.
            list._cs.Add(3959, "Japan - 120°E to 126°E", 122.38, 21.1, 126, 29.71);
            list._cs.Add(3960, "Japan - 126°E to 132°E", 126, 21.12, 132, 38.63);
            list._cs.Add(3961, "Japan - 132°E to 138°E", 132, 17.09, 138, 43.55);
            list._cs.Add(3962, "Japan - 138°E to 144°E", 138, 17.63, 144, 46.05);
            list._cs.Add(3963, "Japan - 144°E to 150°E", 144, 23.03, 147.86, 45.65);
            list._cs.Add(3976, "Indonesia - west of 96°E onshore", 95.16, 2.55, 96, 5.97);
            list._cs.Add(4005, "Indonesia - Kalimantan W - coastal", 108.79, 0.06, 109.78, 2.13);
            // The Indonesia onshore box covers 95.16 to 141.01 east and -10.98 to 5.97 north. The
            // west bound of 95.16 is the same value that the west-of-96°E onshore record 3976
            // uses.
            list._cs.Add(4020, "Indonesia - onshore", 95.16, -10.98, 141.01, 5.97);
            list._cs.Add(4035, "Italy - Emilia-Romagna", 9.19, 43.73, 12.76, 45.14);
            list._cs.Add(4186, "Italy - 12°E to 18°E", 12, 34.79, 18, 47.1);
            list._cs.Add(4187, "Italy - east of 18°E", 17.99, 34.76, 18.99, 41.64);
            list._cs.Add(4619, "Italy - 6°22'E to 18°40'E and north of 35°16'N; San Marino, Vatican City State", 6.36, 35.26, 18.67, 47.1);
            list._cs.Add(4659, "Italy - mainland west of 16°E", 6.62, 39.65, 16.52, 47.09);
            // This is a very small box of about 0.14 by 0.13 degrees around a single island, far
            // east of the main Japan grid at 153.91 to 154.05.
            list._cs.Add(1872, "Japan - Minamitori-shima (Marcus Island) - onshore", 153.91, 24.22, 154.05, 24.35);
            // The grid names use degrees and minutes, and the bounds store decimal degrees.
            // 45°20'N is 45 plus 20/60, which gives 45.33, the south bound here.
            list._cs.Add(2425, "Japan - 45°20'N to 46°N; 141°E to 142°E", 141.56, 45.33, 142, 45.54);
            list._cs.Add(2426, "Japan - 45°20'N to 46°N; 142°E to 143°E", 142, 45.33, 142.27, 45.54);
            list._cs.Add(2427, "Japan - 44°40'N to 45°20'N; 141°E to 142°E", 141.5, 44.66, 142, 45.34);
            list._cs.Add(2428, "Japan - 44°40'N to 45°20'N; 142°E to 143°E", 142, 44.66, 142.97, 45.34);
            list._cs.Add(2429, "Japan - 44°N to 44°40'N; 141°E to 142°E", 141.58, 43.99, 142, 44.67);
            list._cs.Add(2430, "Japan - 44°N to 44°40'N; 142°E to 143°E", 142, 43.99, 143, 44.67);
            list._cs.Add(2431, "Japan - 44°N to 44°40'N; 143°E to 144°E", 143, 43.99, 144, 44.65);
            list._cs.Add(2432, "Japan - 44°N to 44°40'N; 144°E to 145°E", 144, 43.99, 145, 44.19);
            list._cs.Add(2433, "Japan - 43°20'N to 44°N; 141°E to 142°E", 141.26, 43.33, 142, 44);
            list._cs.Add(2434, "Japan - 43°20'N to 44°N; 142°E to 143°E", 142, 43.33, 143, 44);
            list._cs.Add(2435, "Japan - 43°20'N to 44°N; 143°E to 144°E", 143, 43.33, 144, 44);
            list._cs.Add(2436, "Japan - 43°20'N to 44°N; 144°E to 145°E", 144, 43.33, 145, 44);
            // This cell's name says 43°25'N, not 43°20'N like its neighbours. 25/60 is about
            // 0.417, which is why the north bound reads 43.42 where cells like 2439 use 43.34.
            list._cs.Add(2438, "Japan - 42°40'N to 43°25'N; 140°E to 141°E", 140, 42.66, 141, 43.42);
            list._cs.Add(2439, "Japan - 42°40'N to 43°20'N; 141°E to 142°E", 141, 42.66, 142, 43.34);
            list._cs.Add(2440, "Japan - 42°40'N to 43°20'N; 142°E to 143°E", 142, 42.66, 143, 43.34);
            list._cs.Add(2441, "Japan - 42°40'N to 43°20'N; 143°E to 144°E", 143, 42.66, 144, 43.34);
            list._cs.Add(2442, "Japan - 42°40'N to 43°20'N; 144°E to 145°E", 144, 42.84, 145, 43.34);
            list._cs.Add(2443, "Japan - 42°40'N to 43°20'N; 145°E to 146°E", 145, 42.93, 145.87, 43.34);
            // This cell sits west of 140 east, with 139.7 to 140, and is stored separately from
            // the 140-to-141 cell 2445 that starts at its east edge.
            list._cs.Add(2444, "Japan - north of 42°N; west of 140°E", 139.7, 42.05, 140, 42.73);
            list._cs.Add(2445, "Japan - 42°N to 42°40'N; 140°E to 141°E", 140, 41.99, 141, 42.67);
            list._cs.Add(2446, "Japan - 42°N to 42°40'N; 141°E to 142°E", 141, 42.24, 142, 42.67);
            list._cs.Add(2447, "Japan - 42°N to 42°40'N; 142°E to 143°E", 142, 42.02, 143, 42.67);
            list._cs.Add(2449, "Japan - 41°20'N to 42°N; west of 141°E", 139.91, 41.33, 141, 42);
            list._cs.Add(2450, "Japan - 41°20'N to 42°N; 141°E to 142°E", 141, 41.33, 141.53, 41.96);
            list._cs.Add(2451, "Japan - 40°40'N to 41°20'N; 140°E to 141°E", 140, 40.66, 141, 41.34);
            list._cs.Add(2452, "Japan - 40°40'N to 41°20'N; 141°E to 142°E", 141, 40.66, 141.53, 41.34);
            // The name gives 40°48'N as the top, so the north bound is 40 plus 48/60, which gives
            // 40.8, rather than the 40.67 of the neighbouring 40°40' cells.
            list._cs.Add(2453, "Japan - 40°N to 40°48'N; 139°E to 140°E", 139.63, 39.99, 140, 40.8);
            list._cs.Add(2454, "Japan - 40°N to 40°40'N; 140°E to 141°E", 140, 39.99, 141, 40.67);
            list._cs.Add(2455, "Japan - 40°N to 40°40'N; 141°E to 142°E", 141, 39.99, 142, 40.67);
            list._cs.Add(2456, "Japan - 39°20'N to 40°N; 139°E to 140°E", 139.63, 39.33, 140, 40);
            list._cs.Add(2457, "Japan - 39°20'N to 40°N; 140°E to 141°E", 140, 39.33, 141, 40);
            list._cs.Add(2458, "Japan - 39°20'N to 40°N; east of 141°E", 141, 39.33, 142.14, 40);
            list._cs.Add(2459, "Japan - 38°40'N to 39°20'N; 139°E to 140°E", 139.55, 38.66, 140, 39.34);
            list._cs.Add(2460, "Japan - 38°40'N to 39°20'N; 140°E to 141°E", 140, 38.66, 141, 39.34);
            // This is the last record in this method. Its east bound of 141.99 stops just short of
            // the 142 in its name.
            list._cs.Add(2461, "Japan - 38°40'N to 39°20'N; 141°E to 142°E", 141, 38.66, 141.99, 39.34);
        }
        #endregion
    }
}
