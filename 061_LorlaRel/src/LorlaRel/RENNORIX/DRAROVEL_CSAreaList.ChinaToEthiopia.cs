/*
 * Registers fixed area records in the list's _cs collection. Each Add call supplies a numeric
 * code, a descriptive name and four bounds in degrees, and two of the calls chain
 * MarkDeprecated(true) on what Add returns. The two static methods share no state beyond the
 * AreaListTarget they receive by reference and run nothing but these calls, so the order of
 * entries in a method only sets the order of insertion. The bounds line up with the names as west
 * longitude, south latitude, east longitude, north latitude: for instance "west of 75°35'W" has
 * -75.58 as its third value, and each code appears once across both methods.
 */
using System.Runtime.CompilerServices;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
	public partial class DRAROVEL_CSAreaList : DRAROVEL_CSAbstractList
	{
		/// <summary>
		/// Adds the records for Colombia, Congo, China, Comoros, Cocos (Keeling) Islands and
		/// Christmas Island, the whole-country boxes from Cook Islands to Egypt, and two Côte
		/// d'Ivoire halves; insertion order does not follow code order (4190 comes before 1073).
		/// </summary>
		internal static void AddAreasColombiaToEgypt(ref DRAROVEL_CSAreaList.AreaListTarget list)
		{
			// Strip edges appear in degrees and minutes in the names and as decimals in the
			// bounds: 75°35' is 75 + 35/60 = 75.583, written as -75.58 for this strip's east edge
			// and -75.59 for the next strip's west edge, so neighbouring strips overlap by 0.01°
			// instead of leaving a gap.
			list._cs.Add(1598, "Colombia - west of 75°35'W", -79.1, 0.03, -75.58, 10.21);
			list._cs.Add(1599, "Colombia - 75°35'W to 72°35'W", -75.59, -2.51, -72.58, 11.82);
			list._cs.Add(1600, "Colombia - 72°35'W to 69°35'W", -72.59, -4.23, -69.58, 12.52);
			list._cs.Add(1601, "Colombia - east of 69°35'W", -69.59, -2.25, -66.87, 6.31);
			// This entry is added with all four bounds zero and then flagged through
			// MarkDeprecated(true) on the value Add returns, so the code is still added but
			// carries no extent.
			list._cs.Add(1602, "Colombia - offshore west of 78°W", 0d, 0d, 0d, 0d).MarkDeprecated(true);
			list._cs.Add(1603, "Colombia - offshore Caribbean west of 72°W", -77.37, 7.9, -72d, 13.68);
			list._cs.Add(2315, "Colombia - Cusiana", -73d, 4.75, -72.25, 5.68);
			list._cs.Add(2574, "Congo - coastal area and offshore", 8.84, -6.91, 12.34, -3.55);
			// The China strips follow 3° longitude bands such as 73.62–76.5 and 76.5–79.5; some
			// edges are pushed out by 0.01, e.g. 2716 runs 88.49 to 91.51 and so overlaps both
			// neighbours.
			list._cs.Add(2711, "China - west of 76.5°E", 73.62, 35.81, 76.5, 40.65);
			list._cs.Add(2712, "China - 76.5°E to 79.5°E", 76.5, 31.03, 79.5, 41.83);
			list._cs.Add(2713, "China - 79.5°E to 82.5°E", 79.5, 29.95, 82.51, 45.88);
			list._cs.Add(2714, "China - 82.5°E to 85.5°E", 82.5, 28.26, 85.5, 47.23);
			list._cs.Add(2715, "China - 85.5°E to 88.5°E", 85.5, 27.8, 88.5, 49.18);
			list._cs.Add(2716, "China - 88.5°E to 91.5°E", 88.49, 27.32, 91.51, 48.42);
			list._cs.Add(2717, "China - 91.5°E to 94.5°E", 91.5, 27.71, 94.5, 45.13);
			list._cs.Add(2718, "China - 94.5°E to 97.5°E", 94.5, 28.23, 97.51, 44.5);
			list._cs.Add(2719, "China - 97.5°E to 100.5°E", 97.5, 21.43, 100.5, 42.76);
			list._cs.Add(2727, "China - 121.5°E to 124.5°E onshore", 121.5, 28.22, 124.5, 53.56);
			list._cs.Add(2728, "China - 124.5°E to 127.5°E onshore", 124.5, 40.19, 127.5, 53.2);
			list._cs.Add(2729, "China - 127.5°E to 130.5°E", 127.5, 41.37, 130.5, 50.25);
			list._cs.Add(2730, "China - 130.5°E to 133.5°E", 130.5, 42.42, 133.5, 48.88);
			list._cs.Add(2731, "China - east of 133.5°E", 133.5, 45.85, 134.77, 48.4);
			// The Comoros islands get boxes under half a degree on a side, e.g. Nzwani spans 44.16
			// to 44.59 by -12.43 to -12.02.
			list._cs.Add(2807, "Comoros - Njazidja (Grande Comore)", 43.16, -11.99, 43.55, -11.31);
			list._cs.Add(2808, "Comoros - Nzwani", 44.16, -12.43, 44.59, -12.02);
			list._cs.Add(2809, "Comoros - Mwali", 43.57, -12.44, 43.92, -12.19);
			// The numbered Colombia regions share edges: region 1 starts at -73 where region 2
			// ends, and regions 3, 5 and 6 end at -74.39 while regions 4 and 8 start at -74.4,
			// giving a 0.01° overlap.
			list._cs.Add(3082, "Colombia region 1", -73d, 9.8, -71.06, 12.52);
			list._cs.Add(3083, "Colombia region 2", -76.08, 9.39, -73d, 11.59);
			list._cs.Add(3084, "Colombia region 3", -77.48, 8d, -74.39, 9.4);
			list._cs.Add(3085, "Colombia region 4", -74.4, 5d, -71.99, 9.4);
			list._cs.Add(3086, "Colombia region 5", -77.92, 5d, -74.39, 8.01);
			list._cs.Add(3087, "Colombia region 6", -77.68, 3d, -74.39, 5.01);
			list._cs.Add(3088, "Colombia region 7", -79.1, -1.13, -74d, 3.01);
			list._cs.Add(3089, "Colombia region 8", -74.4, -4.23, -66.87, 7.1);
			// 3090 keeps the south, east and north bounds of 1598 but starts at -78.59, and 3091
			// takes the band west of -78.58, again overlapping by 0.01°.
			list._cs.Add(3090, "Colombia - 78°35'W to 75°35'W", -78.59, 0.03, -75.58, 10.21);
			list._cs.Add(3091, "Colombia - west of 78°35'W", -79.1, 1.23, -78.58, 2.48);
			// China onshore is one box from 73.62, the west edge of strip 2711, to 134.77, the
			// east edge of strip 2731.
			list._cs.Add(3228, "China - onshore", 73.62, 18.11, 134.77, 53.56);
			// The mainland box is exactly the envelope of the four zones 1598–1601: west -79.1
			// from 1598, south -4.23 and north 12.52 from 1600, east -66.87 from 1601; 3686 below
			// raises only the north bound, to 13.68, the top of offshore Caribbean 1603.
			list._cs.Add(3229, "Colombia - mainland", -79.1, -4.23, -66.87, 12.52);
			list._cs.Add(3230, "Congo - onshore", 11.11, -5.06, 18.65, 3.72);
			list._cs.Add(3334, "China - Hong Kong - onshore", 113.82, 22.19, 114.39, 22.56);
			list._cs.Add(3335, "China - Hong Kong - offshore", 113.76, 22.13, 114.51, 22.58);
			list._cs.Add(3466, "China - Ordos basin", 107d, 35d, 110.01, 39d);
			list._cs.Add(3469, "China - offshore - Yellow Sea", 119.23, 31.23, 125.06, 37.4);
			list._cs.Add(3470, "China - offshore - Pearl River basin", 110.13, 18.31, 116.76, 22.89);
			// The Tarim box uses 77.45 and 41.99 rather than the 77.5°E and 42°N given in its
			// name.
			list._cs.Add(3507, "China - Tarim - 77.5°E to 88°E and 37°N to 42°N", 77.45, 37d, 88d, 41.99);
			list._cs.Add(3561, "China - offshore - Bei Bu", 107.15, 17.81, 110.17, 21.69);
			list._cs.Add(3686, "Colombia - mainland and offshore Caribbean", -79.1, -4.23, -66.87, 13.68);
			list._cs.Add(3947, "China - 120°E to 126°E", 120d, 24.64, 126d, 53.56);
			list._cs.Add(3948, "China - 126°E to 132°E", 126d, 29.7, 132d, 52.79);
			// This box is the envelope of the two halves added as 4189 and 4190 further down: west
			// 93.41 from 4189, and east 100.34, south -15.56 and north -8.47 from 4190; the halves
			// meet at 96.01 and 96.
			list._cs.Add(3974, "Cocos (Keeling) Islands", 93.41, -15.56, 100.34, -8.47);
			// City boxes are a few tenths of a degree or less on a side; Bogota, one of the
			// larger, spans -74.27 to -73.98 (0.29°) by 4.45 to 4.85 (0.40°).
			list._cs.Add(4122, "Colombia - Arauca city", -70.78, 7.05, -70.71, 7.1);
			list._cs.Add(4128, "Colombia - Santa Marta city", -74.24, 11.16, -74.13, 11.3);
			list._cs.Add(4130, "Colombia - Sucre city", -74.74, 8.79, -74.69, 8.83);
			list._cs.Add(4131, "Colombia - Tunja city", -73.39, 5.5, -73.3, 5.61);
			list._cs.Add(4132, "Colombia - Armenia city", -75.73, 4.5, -75.65, 4.55);
			list._cs.Add(4134, "Colombia - Barranquilla city", -74.87, 10.85, -74.75, 11.06);
			list._cs.Add(4135, "Colombia - Bogota city", -74.27, 4.45, -73.98, 4.85);
			list._cs.Add(4136, "Colombia - Bucaramanga city", -73.19, 7.03, -73.06, 7.17);
			list._cs.Add(4137, "Colombia - Cali city", -76.61, 3.32, -76.42, 3.56);
			list._cs.Add(4138, "Colombia - Cartagena city", -75.57, 10.27, -75.42, 10.47);
			list._cs.Add(4139, "Colombia - Cucuta city", -72.56, 7.81, -72.46, 7.97);
			list._cs.Add(4140, "Colombia - Florencia city", -75.63, 1.57, -75.59, 1.65);
			list._cs.Add(4141, "Colombia - Ibague city", -75.27, 4.39, -75.11, 4.47);
			list._cs.Add(4142, "Colombia - Inirida city", -67.94, 3.8, -67.88, 3.9);
			list._cs.Add(4143, "Colombia - Leticia city", -69.98, -4.23, -69.92, -4.17);
			list._cs.Add(4144, "Colombia - Manizales city", -75.54, 5.02, -75.44, 5.11);
			list._cs.Add(4145, "Colombia - Medellin city", -75.66, 6.12, -75.5, 6.37);
			list._cs.Add(4146, "Colombia - Mitu city", -70.25, 1.23, -70.21, 1.29);
			list._cs.Add(4147, "Colombia - Mocoa city", -76.66, 1.12, -76.63, 1.18);
			list._cs.Add(4148, "Colombia - Monteria city", -75.94, 8.7, -75.82, 8.81);
			list._cs.Add(4149, "Colombia - Neiva city", -75.32, 2.87, -75.23, 2.99);
			list._cs.Add(4150, "Colombia - Pasto city", -77.32, 1.16, -77.23, 1.26);
			list._cs.Add(4151, "Colombia - Pereira city", -75.77, 4.78, -75.64, 4.87);
			list._cs.Add(4152, "Colombia - Popayan city", -76.65, 2.41, -76.55, 2.49);
			list._cs.Add(4153, "Colombia - Puerto Carreno city", -67.7, 5.98, -67.41, 6.3);
			list._cs.Add(4154, "Colombia - Quibdo city", -76.67, 5.66, -76.63, 5.72);
			list._cs.Add(4155, "Colombia - Riohacha city", -72.96, 11.42, -72.84, 11.58);
			list._cs.Add(4156, "Colombia - San Andres city", -81.82, 12.43, -81.6, 12.65);
			list._cs.Add(4157, "Colombia - San Jose del Guaviare city", -72.66, 2.54, -72.6, 2.61);
			list._cs.Add(4158, "Colombia - Valledupar city", -73.3, 10.39, -73.19, 10.51);
			list._cs.Add(4159, "Colombia - Villavicencio city", -73.69, 4.07, -73.56, 4.21);
			list._cs.Add(4160, "Colombia - Yopal city", -72.43, 5.3, -72.35, 5.37);
			list._cs.Add(4169, "Christmas Island - onshore", 105.48, -10.63, 105.77, -10.36);
			list._cs.Add(4189, "Cocos (Keeling) Islands - west of 96°E", 93.41, -15.46, 96.01, -8.57);
			list._cs.Add(4190, "Cocos (Keeling) Islands - east of 96°E", 96d, -15.56, 100.34, -8.47);
			// From here the method adds whole-country boxes with codes 1073 to 1086, several of
			// which take in offshore waters; Costa Rica reaches -90.45, while its onshore box 3232
			// in the next method stops at -85.97.
			list._cs.Add(1073, "Cook Islands", -168.53, -25.28, -154.8, -5.85);
			list._cs.Add(1074, "Costa Rica", -90.45, 2.15, -81.43, 11.77);
			list._cs.Add(1075, "Cote d'Ivoire (Ivory Coast)", -8.61, 1.02, -2.48, 10.74);
			list._cs.Add(1076, "Croatia", 13d, 41.62, 19.43, 46.54);
			list._cs.Add(1077, "Cuba", -87.01, 18.83, -73.57, 25.51);
			list._cs.Add(1078, "Cyprus", 29.95, 32.88, 35.2, 36.21);
			list._cs.Add(1079, "Czechia", 12.09, 48.58, 18.86, 51.06);
			list._cs.Add(1080, "Denmark", 3.24, 54.36, 16.51, 58.27);
			list._cs.Add(1081, "Djibouti", 41.75, 10.94, 44.15, 12.72);
			list._cs.Add(1082, "Dominica", -62.82, 14.48, -57.52, 16.62);
			list._cs.Add(1083, "Dominican Republic", -73.46, 14.96, -66.82, 22.42);
			list._cs.Add(1084, "East Timor", 123.92, -10.47, 127.97, -7.97);
			list._cs.Add(1085, "Ecuador", -95.35, -5.01, -75.21, 5d);
			list._cs.Add(1086, "Egypt", 24.7, 21.89, 37.91, 33.82);
			// The two halves split at exactly -6: the east half starts at -6d and the west half
			// ends at -6d, so a point on 6°W falls in both.
			list._cs.Add(1450, "Cote d'Ivoire (Ivory Coast) - east of 6°W", -6d, 4.92, -2.48, 10.46);
			list._cs.Add(1451, "Cote d'Ivoire (Ivory Coast) - west of 6°W", -8.61, 4.29, -6d, 10.74);
		}
		/// <summary>
		/// Adds subdivisions of Cuba, Egypt, Côte d'Ivoire, Ecuador, Denmark, Congo DR, Costa Rica,
		/// Croatia and Curacao, more onshore boxes, country boxes from El Salvador to Eswatini, and
		/// several Europe-wide areas; as in the other method, codes are grouped loosely and not
		/// sorted.
		/// </summary>
		internal static void AddAreasCubaToEthiopia(ref DRAROVEL_CSAreaList.AreaListTarget list)
		{
			list._cs.Add(1487, "Cuba - onshore north of 21°30'N", -85.01, 21.38, -76.91, 23.25);
			list._cs.Add(1488, "Cuba - onshore south of 21°30'N", -78.69, 19.77, -74.07, 21.5);
			list._cs.Add(1642, "Egypt - east of 33°E onshore", 33d, 21.97, 36.95, 31.36);
			list._cs.Add(1643, "Egypt - 29°E to 33°E", 29d, 21.99, 34.27, 33.82);
			// The split at 28°11'N (28 + 11/60 = 28.183) appears as 28.18 for the south edge of
			// 1644 and 28.19 for the north edge of 1645, so the two boxes overlap by 0.01°.
			list._cs.Add(1644, "Egypt - west of 29°E; north of 28°11'N", 24.7, 28.18, 29d, 31.68);
			list._cs.Add(1645, "Egypt - west of 29°E; south of 28°11'N", 24.99, 21.99, 29.01, 28.19);
			list._cs.Add(2282, "Cote d'Ivoire (Ivory Coast) - Abidjan area", -4.22, 5.15, -3.85, 5.54);
			list._cs.Add(2296, "Cote d'Ivoire (Ivory Coast) - offshore", -7.55, 1.02, -3.11, 5.19);
			list._cs.Add(2341, "Egypt - Gulf of Suez", 32.34, 27.19, 34.27, 30.01);
			list._cs.Add(2356, "Ecuador - Galapagos onshore", -91.72, -1.41, -89.19, 0.18);
			list._cs.Add(2531, "Denmark - onshore Jutland and Funen", 8d, 54.67, 11.29, 57.8);
			list._cs.Add(2532, "Denmark - onshore Zealand and Lolland", 10.79, 54.51, 12.69, 56.79);
			list._cs.Add(2533, "Denmark - onshore Bornholm", 14.59, 54.94, 15.25, 55.38);
			list._cs.Add(2595, "Egypt - Western Desert", 24.7, 25.71, 30d, 31.68);
			// Congo DR is cut several ways at once: 2° longitude strips (3150–3159), strips
			// limited to the 6th parallel south (3160–3167, 4587), "south" strips including 6°
			// ones (3617–3628, 4018) and Katanga sub-boxes; within a family, edges such as 15.01
			// and 14.99 overlap by about 0.02°.
			list._cs.Add(3147, "Congo DR (Zaire) - Katanga", 21.74, -13.46, 30.78, -4.99);
			list._cs.Add(3148, "Congo DR (Zaire) - Kasai - SE", 21.5, -7.31, 26.26, -5.01);
			list._cs.Add(3149, "Congo DR (Zaire) - 6th parallel south", 12.17, -7.36, 29.64, -3.29);
			list._cs.Add(3150, "Congo DR (Zaire) - 11°E to 13°E onshore", 12.17, -6.04, 13.01, -4.67);
			list._cs.Add(3151, "Congo DR (Zaire) - 13°E to 15°E", 13d, -5.91, 15.01, -4.28);
			list._cs.Add(3152, "Congo DR (Zaire) - 15°E to 17°E", 14.99, -7.31, 17.01, -1.13);
			list._cs.Add(3153, "Congo DR (Zaire) - 17°E to 19°E", 17d, -8.11, 19.01, 4.77);
			list._cs.Add(3154, "Congo DR (Zaire) - 19°E to 21°E", 18.99, -8d, 21.01, 5.16);
			list._cs.Add(3155, "Congo DR (Zaire) - 21°E to 23°E", 20.99, -11.24, 23.01, 4.84);
			list._cs.Add(3156, "Congo DR (Zaire) - 23°E to 25°E", 22.99, -11.47, 25.01, 5.12);
			list._cs.Add(3157, "Congo DR (Zaire) - 25°E to 27°E", 24.99, -11.99, 27d, 5.39);
			list._cs.Add(3158, "Congo DR (Zaire) - 27°E to 29°E", 26.99, -13.39, 29.01, 5.21);
			list._cs.Add(3159, "Congo DR (Zaire) - east of 29°E", 29d, -13.46, 31.31, 4.69);
			list._cs.Add(3160, "Congo DR (Zaire) - 6th parallel south 15°E to 17°E", 15d, -5.87, 17d, -3.29);
			list._cs.Add(3161, "Congo DR (Zaire) - 6th parallel south 17°E to 19°E", 17d, -5.38, 19d, -3.4);
			list._cs.Add(3162, "Congo DR (Zaire) - 6th parallel south 19°E to 21°E", 19d, -7.29, 21d, -4.01);
			list._cs.Add(3163, "Congo DR (Zaire) - 6th parallel south 21°E to 23°E", 21d, -7.31, 23d, -5.31);
			list._cs.Add(3164, "Congo DR (Zaire) - 6th parallel south 23°E to 25°E", 23d, -6.99, 25d, -5.01);
			list._cs.Add(3165, "Congo DR (Zaire) - 6th parallel south 25°E to 27°E", 25d, -7.26, 27d, -4.23);
			list._cs.Add(3166, "Congo DR (Zaire) - 6th parallel south 27°E to 29°E", 27d, -7.36, 29d, -4.24);
			list._cs.Add(3167, "Congo DR (Zaire) - 6th parallel south 29°E to 31°E", 29d, -6.04, 29.64, -4.34);
			list._cs.Add(3171, "Congo DR (Zaire) - Bas Congo", 12.17, -6.04, 16.28, -4.28);
			// Congo DR onshore is the envelope of the 2° strips: west 12.17 from 3150, south
			// -13.46 and east 31.31 from 3159, north 5.39 from 3157.
			list._cs.Add(3231, "Congo DR (Zaire) - onshore", 12.17, -13.46, 31.31, 5.39);
			list._cs.Add(3232, "Costa Rica - onshore", -85.97, 7.98, -82.53, 11.22);
			list._cs.Add(3233, "Cote d'Ivoire (Ivory Coast) - onshore", -8.61, 4.29, -2.48, 10.74);
			list._cs.Add(3234, "Croatia - onshore", 13.43, 42.34, 19.43, 46.54);
			list._cs.Add(3235, "Cuba - onshore", -85.01, 19.77, -74.07, 23.25);
			list._cs.Add(3236, "Cyprus - onshore", 32.2, 34.59, 34.65, 35.74);
			list._cs.Add(3237, "Denmark - onshore", 8d, 54.51, 15.24, 57.8);
			list._cs.Add(3238, "Djibouti - onshore", 41.75, 10.94, 43.48, 12.72);
			list._cs.Add(3239, "Dominica - onshore", -61.55, 15.14, -61.2, 15.69);
			list._cs.Add(3240, "Dominican Republic - onshore", -72.01, 17.55, -68.27, 19.99);
			list._cs.Add(3241, "Ecuador - mainland onshore", -81.03, -5.01, -75.21, 1.45);
			list._cs.Add(3242, "Egypt - onshore", 24.7, 21.97, 36.95, 31.68);
			list._cs.Add(3318, "East Timor - onshore", 124.03, -9.5, 127.36, -8.08);
			// 3471 and 3472 split onshore Denmark at exactly 12d with no overlap, while 4575
			// further down covers Jutland, Funen, Zealand and Lolland from 8 to 12.69, the east
			// edge of the Zealand box 2532.
			list._cs.Add(3471, "Denmark - onshore west of 12°E", 8d, 54.51, 12d, 57.8);
			list._cs.Add(3472, "Denmark - onshore east of 12°E", 12d, 54.51, 15.25, 56.18);
			list._cs.Add(3538, "Croatia - east of 18°E", 18d, 41.62, 19.43, 45.92);
			list._cs.Add(3539, "Croatia - west of 18°E", 13d, 41.63, 18d, 46.54);
			list._cs.Add(3609, "Congo DR (Zaire) - Katanga west of 25.5°E", 21.74, -11.72, 25.51, -6.32);
			list._cs.Add(3610, "Congo DR (Zaire) - Katanga 24.5°E to 27.5°E", 24.5, -12.08, 27.5, -4.99);
			list._cs.Add(3611, "Congo DR (Zaire) - Katanga 26.5°E to 29.5°E", 26.5, -13.44, 29.5, -4.99);
			list._cs.Add(3612, "Congo DR (Zaire) - Katanga east of 28.5°E", 28.5, -13.46, 30.78, -4.99);
			list._cs.Add(3613, "Congo DR (Zaire) - south", 11.79, -13.46, 29.81, -3.41);
			list._cs.Add(3614, "Congo DR (Zaire) - Katanga - Lubumbashi area", 26.38, -12.01, 27.75, -11.13);
			list._cs.Add(3617, "Congo DR (Zaire) - south and 15°E to 17°E", 15d, -7.31, 17d, -3.41);
			list._cs.Add(3618, "Congo DR (Zaire) - south and 17°E and 19°E", 17d, -8.11, 19d, -3.43);
			list._cs.Add(3620, "Congo DR (Zaire) - south and 19°E to 21°E", 19d, -8d, 21d, -3.77);
			list._cs.Add(3621, "Congo DR (Zaire) - south and 21°E to 23°E", 21d, -11.24, 23.01, -4.18);
			list._cs.Add(3622, "Congo DR (Zaire) - south and 23°E to 25°E", 23d, -11.47, 25d, -4.58);
			list._cs.Add(3623, "Congo DR (Zaire) - south and 25°E to 27°E", 25d, -11.99, 27d, -4.99);
			list._cs.Add(3624, "Congo DR (Zaire) - south and 27°E to 29°E", 27d, -13.39, 29d, -6.43);
			list._cs.Add(3626, "Congo DR (Zaire) - south and 12°E to 18°E", 12d, -8.11, 18.01, -3.41);
			list._cs.Add(3627, "Congo DR (Zaire) - south and 18°E to 24°E", 18d, -11.24, 24d, -3.57);
			list._cs.Add(3628, "Congo DR (Zaire) - south and 24°E to 30°E", 24d, -13.46, 29.81, -4.79);
			// 3631 (west of 10°E) and 3632 (east of 9°E) overlap by a full degree, from 9 to 10,
			// as their names state.
			list._cs.Add(3631, "Denmark - onshore Jutland west of 10°E", 8d, 54.8, 10d, 57.64);
			list._cs.Add(3632, "Denmark - onshore Jutland east of 9°E and Funen", 9d, 54.67, 11.29, 57.8);
			list._cs.Add(3807, "Curacao", -69.55, 11.66, -68.54, 15.35);
			list._cs.Add(3823, "Curacao - onshore", -69.22, 11.99, -68.69, 12.44);
			list._cs.Add(3849, "Costa Rica - onshore and offshore east of 86°30'W", -86.5, 2.21, -81.43, 11.77);
			// North of 9°32'N starts at 9.53 while south of 9°56'N ends at 9.94, so the two
			// onshore boxes share the band 9.53 to 9.94.
			list._cs.Add(3869, "Costa Rica - onshore north of 9°32'N", -85.97, 9.53, -82.53, 11.22);
			list._cs.Add(3870, "Costa Rica - onshore south of 9°56'N", -85.74, 7.98, -82.53, 9.94);
			list._cs.Add(3937, "Congo DR (Zaire) - 11°E to 13°E", 11.79, -6.04, 13d, -4.67);
			list._cs.Add(4012, "Congo DR (Zaire) - Bas Congo east of 15°E", 14.99, -5.87, 16.28, -4.42);
			list._cs.Add(4018, "Congo DR (Zaire) - south and 29°E to 31°E", 29d, -13.46, 29.81, -12.15);
			list._cs.Add(4447, "DR Congo (Zaire) - offshore", 11.79, -6.04, 12.37, -5.79);
			// The offshore Caribbean box reaches east to -81.43 and the Pacific box west to
			// -90.45, the same east and west limits as country box 1074.
			list._cs.Add(4531, "Costa Rica - offshore Caribbean", -83.6, 9.6, -81.43, 11.77);
			list._cs.Add(4532, "Costa Rica - offshore Pacific", -90.45, 2.15, -82.92, 11.11);
			list._cs.Add(4575, "Denmark - onshore Jutland, Funen, Zealand and Lolland", 8d, 54.51, 12.69, 57.8);
			list._cs.Add(4587, "Congo DR (Zaire) - 6th parallel south 21.5°E to 23°E", 21.5, -7.31, 23.01, -5.31);
			// Country boxes resume here with codes 1087 to 1091 and 1224; they are coarse extents
			// that include sea, e.g. El Salvador reaches south to 9.97.
			list._cs.Add(1087, "El Salvador", -91.43, 9.97, -87.65, 14.44);
			list._cs.Add(1088, "Equatorial Guinea", 2.26, -4.8, 11.36, 4.13);
			list._cs.Add(1089, "Eritrea", 36.44, 12.36, 43.31, 18.1);
			list._cs.Add(1090, "Estonia", 20.37, 57.52, 28.2, 60d);
			list._cs.Add(1091, "Ethiopia", 32.99, 3.4, 47.99, 14.89);
			list._cs.Add(1224, "Eswatini", 30.79, -27.32, 32.14, -25.72);
			// The Europe entries each span many countries; 1296 and 1298 share the west bound
			// -16.1 and the north bound 84.73.
			list._cs.Add(1296, "Europe - ED50 by country", -16.1, 25.71, 48.61, 84.73);
			list._cs.Add(1298, "Europe - ETRF by country", -16.1, 32.88, 40.18, 84.73);
			list._cs.Add(1299, "Europe - EVRF2000", -9.56, 35.95, 31.59, 71.21);
			list._cs.Add(1306, "Europe - Czechoslovakia", 12.09, 47.73, 22.56, 51.06);
			list._cs.Add(1321, "Europe - Austria and former Yugoslavia onshore", 9.53, 40.85, 23.04, 49.02);
			list._cs.Add(1354, "Europe - British Isles - UK and Ireland onshore", -10.56, 49.81, 1.84, 60.9);
			// Here the third value, -169.73, is smaller than the first, 9.87, so read west to east
			// the box runs from 9.87 across the 180° meridian to 169.73°W; it is added and then
			// flagged with MarkDeprecated(true).
			list._cs.Add(1357, "Europe - eastern and FSU", 9.87, 35.1, -169.73, 78d).MarkDeprecated(true);
			// The onshore strips 1513 and 1514 meet at exactly 13.5 and are each 3° wide.
			list._cs.Add(1513, "Europe - 10.5°E to 13.5°E onshore by country", 10.5, 48.97, 13.5, 54.74);
			list._cs.Add(1514, "Europe - 13.5°E to 16.5°E onshore and S-42(83) by country", 13.5, 46.54, 16.5, 54.72);
			// Ethiopia east of 42°E starts at 42d and lies wholly inside country box 1091 (32.99
			// to 47.99, 3.4 to 14.89).
			list._cs.Add(1553, "Ethiopia - east of 42°E", 42d, 4.11, 47.99, 12.85);
		}
	}
}
