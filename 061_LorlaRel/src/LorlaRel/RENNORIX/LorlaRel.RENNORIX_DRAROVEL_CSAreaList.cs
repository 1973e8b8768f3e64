/*
 * Registers a fixed set of geographic areas into a target supplied by the caller, with one
 * a._cs.Add call per area. Each call passes an integer code, a text label and four degree bounds.
 * The first method covers USA areas from New Mexico onward, and the second finishes the USA rows
 * and then runs through the countries up to World. Both methods only add rows; they read nothing
 * back and share no state beyond the target they both write to. Nothing here fixes the order of
 * the two calls, and neither method checks whether a code is already present.
 */
namespace LorlaRel.RENNORIX
{
	public partial class DRAROVEL_CSAreaList : DRAROVEL_CSAbstractList
	{
		/// <summary>
		/// Adds USA rows from New Mexico through Wisconsin, plus Montana, Nevada and multi-state
		/// areas, and ends with code 2273, whose south-zone partner 2274 opens the next method.
		/// Because a is taken by ref, the caller's own target variable is the one used.
		/// </summary>
		internal static void AddAreasUsaNewMexicoToWisconsin( ref DRAROVEL_CSAreaList.AreaListTarget a)
		{
			// Arguments traced for this row: code 2230, the label, then west -109.06, south 31.33,
			// east -106.32 and north 37.
			a._cs.Add(2230, "USA - New Mexico - SPCS27 - W", -109.06, 31.33, -106.32, 37);
			a._cs.Add(2231, "USA - New Mexico - SPCS83 - C", -107.73, 31.78, -104.84, 37);
			// This row has the same box as code 2230 two rows up, so bounds alone don't tell rows
			// apart; only the code does.
			a._cs.Add(2232, "USA - New Mexico - SPCS83 - W", -109.06, 31.33, -106.32, 37);
			a._cs.Add(2233, "USA - New York - SPCS - C", -77.75, 41.99, -75.04, 44.41);
			a._cs.Add(2234, "USA - New York - SPCS - E", -75.87, 40.88, -73.23, 45.02);
			a._cs.Add(2235, "USA - New York - SPCS - Long Island", -74.26, 40.47, -71.8, 41.3);
			a._cs.Add(2236, "USA - New York - SPCS - W", -79.77, 41.99, -77.36, 43.64);
			a._cs.Add(2237, "USA - North Dakota - SPCS - N", -104.07, 47.15, -96.83, 49.01);
			a._cs.Add(2238, "USA - North Dakota - SPCS - S", -104.05, 45.93, -96.55, 47.83);
			a._cs.Add(2239, "USA - Ohio - SPCS - N", -84.81, 40.1, -80.51, 42.33);
			a._cs.Add(2240, "USA - Ohio - SPCS - S", -84.83, 38.4, -80.7, 40.36);
			a._cs.Add(2241, "USA - Oklahoma - SPCS - N", -103, 35.27, -94.42, 37.01);
			a._cs.Add(2242, "USA - Oklahoma - SPCS - S", -100, 33.62, -94.42, 35.57);
			a._cs.Add(2243, "USA - Oregon - SPCS - N", -124.17, 43.95, -116.47, 46.26);
			a._cs.Add(2244, "USA - Oregon - SPCS - S", -124.6, 41.98, -116.9, 44.56);
			// A single box covers five states, so it overlaps every state-level row for them, and
			// a point can fall inside many rows at once.
			a._cs.Add(2378, "USA - New England - south (CT, MA, NH, RI, VT)", -73.73, 40.98, -69.86, 45.31);
			a._cs.Add(3652, "USA - Renteno - SPCS - W", -90.42, 45.09, -83.44, 48.32);
			a._cs.Add(4180, "USA - Oregon - Baker City", -118.15, 44.6, -117.37, 45.19);
			a._cs.Add(4182, "USA - Oregon - Bend-Burns", -120.95, 43.34, -118.8, 44.28);
			a._cs.Add(4192, "USA - Oregon - Bend-Klamath Falls", -122.45, 41.88, -120.77, 43.89);
			a._cs.Add(4195, "USA - Oregon - Bend-Redmond-Prineville", -121.88, 43.76, -119.79, 44.98);
			a._cs.Add(4197, "USA - Oregon - Eugene", -123.8, 43.74, -122.18, 44.71);
			a._cs.Add(4198, "USA - Oregon - Grants Pass-Ashland", -123.95, 41.88, -122.37, 42.85);
			a._cs.Add(4199, "USA - Oregon - Canyonville-Grants Pass", -123.83, 42.49, -122.43, 43.24);
			a._cs.Add(4200, "USA - Oregon - Columbia River East", -122.05, 45.49, -118.89, 46.08);
			a._cs.Add(4201, "USA - Oregon - Gresham-Warm Springs", -122.43, 45.02, -121.68, 45.55);
			a._cs.Add(4202, "USA - Oregon - Columbia River West", -124.33, 45.17, -121.47, 46.56);
			a._cs.Add(4203, "USA - Oregon - Cottage Grove-Canyonville", -123.96, 42.82, -122.4, 43.88);
			a._cs.Add(4204, "USA - Oregon - Dufur-Madras", -121.95, 44.63, -120.46, 45.55);
			a._cs.Add(4206, "USA - Oregon - La Grande", -118.17, 45.13, -117.14, 45.8);
			a._cs.Add(4207, "USA - Oregon - Ontario", -117.9, 43.41, -116.7, 44.65);
			a._cs.Add(4208, "USA - Oregon - Oregon Coast", -124.84, 41.89, -123.35, 46.4);
			a._cs.Add(4209, "USA - Oregon - Pendleton", -119.36, 45.46, -118.17, 46.02);
			a._cs.Add(4210, "USA - Oregon - Pendleton-La Grande", -118.64, 45.13, -118.09, 45.64);
			a._cs.Add(4211, "USA - Oregon - Portland", -123.53, 45.23, -122.11, 46.01);
			a._cs.Add(4212, "USA - Oregon - Salem", -123.73, 44.32, -121.89, 45.3);
			a._cs.Add(4213, "USA - Oregon - Sweet Home-Sisters", -122.51, 44.1, -121.69, 44.66);
			a._cs.Add(4310, "USA - Montana - St Mary valley", -113.97, 48.55, -113, 49.01);
			a._cs.Add(4311, "USA - Montana - Blackfeet reservation", -113.84, 48, -112, 49.01);
			a._cs.Add(4312, "USA - Montana - Milk River", -112.5, 47.78, -108.74, 49.01);
			a._cs.Add(4313, "USA - Montana - Fort Belknap", -110.84, 47.78, -106.99, 49.01);
			a._cs.Add(4314, "USA - Montana - Fort Peck higher areas", -107.57, 48.01, -104.78, 48.88);
			a._cs.Add(4315, "USA - Montana - Fort Peck lower areas", -107.76, 47.75, -104.04, 49.01);
			a._cs.Add(4316, "USA - Montana - Crow reservation", -108.84, 44.99, -106.66, 46.09);
			a._cs.Add(4317, "USA - Montana - Three Forks", -112.34, 45.36, -110.75, 46.59);
			a._cs.Add(4318, "USA - Montana - Billings", -109.42, 44.99, -107.99, 47.41);
			a._cs.Add(4458, "USA - Oregon - Riley-Lakeview", -120.97, 41.88, -119.15, 43.45);
			a._cs.Add(4459, "USA - Oregon - Burns-Harper", -118.61, 43.49, -117.49, 44.19);
			a._cs.Add(4463, "USA - Oregon - Siskiyou Pass", -122.71,41.95, -121.96, 42.46);
			// One box encloses states far apart. Its west edge -124.6 matches Oregon's south zone
			// and its east edge -78.52 matches South Carolina, so it also takes in every state
			// between them.
			a._cs.Add(4464, "USA - onshore - AZ MI MT ND OR SC", -124.6, 31.33, -78.52, 49.01);
			a._cs.Add(4465, "USA - Oregon - Canyon City-Burns", -119.22, 43.52, -118.52, 44.36);
			a._cs.Add(4471, "USA - Oregon - Coast Range North", -123.81, 45.4, -123.01, 45.98);
			a._cs.Add(4474, "USA - Oregon - Dayville-Prairie City", -119.89, 44.24, -118.61, 44.94);
			a._cs.Add(4475, "USA - Oregon - Denio-Burns", -119.41, 41.88, -117.67, 43.54);
			a._cs.Add(4476, "USA - Oregon - Halfway", -117.61, 44.61, -116.63, 45.28);
			a._cs.Add(4477, "USA - Oregon - Medford-Diamond Lake", -122.73, 42.53, -121.71, 43.34);
			a._cs.Add(4478, "USA - Oregon - Mitchell", -120.56, 44.38, -119.82, 44.78);
			a._cs.Add(4479, "USA - Oregon - North Central", -121.79, 44.89, -119.03, 45.95);
			a._cs.Add(4481, "USA - Oregon - Ochoco Summit", -121.01, 44.21, -120.31, 44.61);
			a._cs.Add(4482, "USA - Oregon - Owyhee", -118.14, 41.88, -116.85, 43.54);
			a._cs.Add(4483, "USA - Oregon - Pilot Rock-Ukiah", -119.65, 44.99, -118.11, 46.04);
			a._cs.Add(4484, "USA - Oregon - Prairie City-Brogan", -118.77, 44.16, -117.48, 45.02);
			a._cs.Add(4485, "USA - Nevada - Las Vegas", -115.5, 35.88, -114.71, 36.43);
			// The bounds are identical to those of 4485 just above; only the code and label
			// separate the two rows.
			a._cs.Add(4487, "USA - Nevada - Las Vegas high elevation", -115.5, 35.88, -114.71, 36.43);
			// Codes drop here from 4487 to 1407, so the order of rows is not code order and can't
			// be treated as sorted.
			a._cs.Add(1407, "USA - Pennsylvania", -80.53, 39.71, -74.7, 42.53);
			a._cs.Add(1408, "USA - Rhode Island", -71.85, 41.13, -71.08, 42.02);
			a._cs.Add(1409, "USA - South Carolina", -83.36, 32.05, -78.52, 35.21);
			a._cs.Add(1410, "USA - South Dakota", -104.07, 42.48, -96.43, 45.95);
			a._cs.Add(1411, "USA - Tennessee", -90.31, 34.98, -81.65, 36.68);
			a._cs.Add(1412, "USA - Texas", -106.66, 25.83, -93.5, 36.5);
			a._cs.Add(1413, "USA - Utah", -114.05, 36.99, -109.04, 42.01);
			a._cs.Add(1414, "USA - Vermont", -73.44, 42.72, -71.5, 45.03);
			a._cs.Add(1415, "USA - Virginia", -83.68, 36.54, -75.31, 39.46);
			a._cs.Add(1416, "USA - Washington", -124.79, 45.54, -116.91, 49.05);
			a._cs.Add(1417, "USA - West Virginia", -82.65, 37.2, -77.72, 40.64);
			a._cs.Add(1418, "USA - Wisconsin", -92.89, 42.48, -86.25, 47.31);
			// The two Pennsylvania zones overlap between 40.6 and 41.18 north, which are this
			// zone's south edge and the next zone's north edge.
			a._cs.Add(2245, "USA - Pennsylvania - SPCS - N", -80.53, 40.6, -74.7, 42.53);
			a._cs.Add(2246, "USA - Pennsylvania - SPCS - S", -80.53, 39.71, -74.72, 41.18);
			a._cs.Add(2247, "USA - South Carolina - SPCS27 - N", -83.36, 33.46, -78.52, 35.21);
			a._cs.Add(2248, "USA - South Carolina - SPCS27 - S", -82.03, 32.05, -78.95, 33.95);
			a._cs.Add(2249, "USA - South Dakota - SPCS - N", -104.07, 44.14, -96.45, 45.95);
			a._cs.Add(2250, "USA - South Dakota - SPCS - S", -104.06, 42.48, -96.43, 44.79);
			// The central Texas zone spans the full state width: its west edge -106.66 and east
			// edge -93.5 equal those of code 1412.
			a._cs.Add(2252, "USA - Texas - SPCS - C", -106.66, 29.78, -93.5, 32.27);
			a._cs.Add(2253, "USA - Texas - SPCS - N", -103.03, 34.3, -99.99, 36.5);
			a._cs.Add(2254, "USA - Texas - SPCS - NC", -103.07, 31.72, -94, 34.58);
			a._cs.Add(2255, "USA - Texas - SPCS27 - S", -100.2, 25.83, -95.37, 28.21);
			a._cs.Add(2256, "USA - Texas - SPCS27 - SC", -105, 27.78, -93.41, 30.67);
			a._cs.Add(2257, "USA - Utah - SPCS - C", -114.05, 38.49, -109.04, 41.08);
			a._cs.Add(2258, "USA - Utah - SPCS - N", -114.04, 40.55, -109.04, 42.01);
			a._cs.Add(2259, "USA - Utah - SPCS - S", -114.05, 36.99, -109.04, 38.58);
			a._cs.Add(2260, "USA - Virginia - SPCS - N", -80.06, 37.77, -76.51, 39.46);
			a._cs.Add(2261, "USA - Virginia - SPCS - S", -83.68, 36.54, -75.31, 38.28);
			a._cs.Add(2262, "USA - Washington - SPCS27 - N", -124.79, 47.08, -117.02, 49.05);
			a._cs.Add(2263, "USA - Washington - SPCS27 - S", -124.4, 45.54, -116.91, 47.96);
			a._cs.Add(2264, "USA - West Virginia - SPCS - N", -81.76, 38.76, -77.72, 40.64);
			a._cs.Add(2265, "USA - West Virginia - SPCS - S", -82.65, 37.2, -79.05, 39.17);
			a._cs.Add(2266, "USA - Wisconsin - SPCS - C", -92.89, 43.98, -86.25, 45.8);
			a._cs.Add(2267, "USA - Wisconsin - SPCS - N", -92.89, 45.37, -88.05, 47.31);
			a._cs.Add(2268, "USA - Wisconsin - SPCS - S", -91.43, 42.48, -86.95, 44.33);
			// The bounds equal those of the SPCS27 north zone 2262, so this row differs from it
			// only by code and label.
			a._cs.Add(2273, "USA - Washington - SPCS83 - N", -124.79, 47.08, -117.02, 49.05);
		}

		/// <summary>
		/// Adds the rest of the USA rows (Washington, the Texas halves, far western Alaska,
		/// Wisconsin counties and more Oregon areas), then rows from Uzbekistan to World, including
		/// Venezuela, Vietnam and Wyoming. As in the first method, a is taken by ref, and the rows
		/// are in no code order.
		/// </summary>
		internal static void AddAreasUsaWashingtonToWorld( ref DRAROVEL_CSAreaList.AreaListTarget a)
		{
			// Unlike 2263, whose north edge is 47.96, this zone stops at 47.61, so the SPCS27 and
			// SPCS83 south zones can't be swapped for each other by bounds.
			a._cs.Add(2274, "USA - Washington - SPCS83 - S", -124.4, 45.54, -116.91, 47.61);
			// Texas is cut at 100°W: this row's west edge and the next row's east edge are both
			// -100, so the two boxes share that meridian as an edge.
			a._cs.Add(2379, "USA - Texas east of 100°W", -100, 25.83, -93.5, 34.58);
			a._cs.Add(2380, "USA - Texas west of 100°W", -106.66, 28.04, -100, 36.5);
			a._cs.Add(2381, "USA - Oregon and Washington", -124.79, 41.98, -116.47, 49.05);
			a._cs.Add(2527, "USA - Texas - SPCS83 - SC", -105, 27.78, -93.76, 30.67);
			a._cs.Add(2528, "USA - Texas - SPCS83 - S", -100.2, 25.83, -96.85, 28.21);
			// Both x bounds are positive (167.65 to 174.01), so this box lies in east longitudes
			// even though the label reads USA.
			a._cs.Add(3372, "USA - west of 174°E - AK, OCS", 167.65, 49.01, 174.01, 56.28);
			// Add returns the new entry, and MarkDeprecated(true) is then applied to it. Its
			// rounded bounds are close to those of 3372 but not equal to them.
			a._cs.Add(3482, "USA - west of 174°E - AK", 168, 49, 174, 56.3).MarkDeprecated(true);
			a._cs.Add(4320, "USA - Wisconsin - Ashland", -90.93, 45.98, -90.3, 47.09);
			a._cs.Add(4321, "USA - Wisconsin - Bayfield", -91.56, 46.15, -90.75, 47.01);
			a._cs.Add(4325, "USA - Wisconsin - Burnett", -92.89, 45.63, -92.03, 46.16);
			a._cs.Add(4326, "USA - Wisconsin - Douglas", -92.3, 46.15, -91.55, 46.76);
			a._cs.Add(4327, "USA - Wisconsin - Florence", -88.69, 45.71, -88.05, 46.03);
			a._cs.Add(4328, "USA - Wisconsin - Forest", -89.05, 45.37, -88.42, 46.08);
			a._cs.Add(4329, "USA - Wisconsin - Iron", -90.56, 45.98, -89.92, 46.6);
			a._cs.Add(4330, "USA - Wisconsin - Oneida", -90.05, 45.46, -89.04, 45.91);
			a._cs.Add(4331, "USA - Wisconsin - Barron", -92.16, 45.2, -91.53, 45.65);
			a._cs.Add(4332, "USA - Wisconsin - Price", -90.68, 45.37, -90.04, 45.99);
			a._cs.Add(4333, "USA - Wisconsin - Sawyer", -91.56, 45.63, -90.67, 46.16);
			a._cs.Add(4334, "USA - Wisconsin - Vilas", -90.05, 45.85, -88.93, 46.3);
			a._cs.Add(4336, "USA - Wisconsin - Brown", -88.26, 44.24, -87.76,44.68);
			a._cs.Add(4337, "USA - Wisconsin - Buffalo", -92.09, 44.02, -91.52, 44.6);
			a._cs.Add(4338, "USA - Wisconsin - Chippewa", -91.67, 44.85, -90.92, 45.3);
			a._cs.Add(4339, "USA - Wisconsin - Clark", -90.93, 44.42, -90.31, 45.04);
			a._cs.Add(4340, "USA - Wisconsin - Door", -87.74, 44.67, -86.8, 45.43);
			a._cs.Add(4341, "USA - Wisconsin - Dunn", -92.16, 44.68, -91.64, 45.21);
			a._cs.Add(4342, "USA - Wisconsin - Eau Claire", -91.66, 44.59, -90.92, 44.86);
			a._cs.Add(4343, "USA - Wisconsin - Jackson", -91.17, 44.07, -90.31, 44.6);
			a._cs.Add(4344, "USA - Wisconsin - Langlade", -89.43, 45.02, -88.63, 45.48);
			a._cs.Add(4345, "USA - Wisconsin - Lincoln", -90.05, 45.11, -89.42, 45.56);
			a._cs.Add(4346, "USA - Wisconsin - Marathon", -90.32, 44.68, -89.22, 45.13);
			a._cs.Add(4347, "USA - Wisconsin - Marinette", -88.43, 44.96, -87.48, 45.8);
			a._cs.Add(4348, "USA - Wisconsin - Menominee", -88.99, 44.85, -88.48, 45.12);
			a._cs.Add(4349, "USA - Wisconsin - Oconto", -88.69, 44.67, -87.76, 45.38);
			a._cs.Add(4350, "USA - Wisconsin - Pepin and Pierce", -92.81, 44.4, -91.65, 44.87);
			a._cs.Add(4351, "USA - Wisconsin - Polk", -92.89, 45.2, -92.15, 45.73);
			a._cs.Add(4352, "USA - Wisconsin - Portage", -89.85, 44.24, -89.22, 44.69);
			a._cs.Add(4353, "USA - Wisconsin - Rusk", -91.55, 45.29, -90.67, 45.64);
			a._cs.Add(4354, "USA - Wisconsin - Shawano", -89.23, 44.58, -88.24, 45.03);
			a._cs.Add(4355, "USA - Wisconsin - St. Croix", -92.81, 44.85, -92.13, 45.22);
			a._cs.Add(4356, "USA - Wisconsin - Taylor", -90.93, 45.03, -90.04, 45.39);
			a._cs.Add(4357, "USA - Wisconsin - Trempealeau", -91.62, 43.98, -91.15, 44.6);
			a._cs.Add(4360, "USA - Wisconsin - Adams and Juneau", -90.32, 43.64, -89.59, 44.25);
			a._cs.Add(4361, "USA - Wisconsin - Calumet, Fond du Lac, Outagamie and Winnebago", -88.89, 43.54, -88.04, 44.6);
			a._cs.Add(4362, "USA - Wisconsin - Columbia", -89.79, 43.28, -89, 43.65);
			a._cs.Add(4363, "USA - Wisconsin - Crawford", -91.22, 42.98, -90.66, 43.43);
			a._cs.Add(4364, "USA - Wisconsin - Dane", -89.84, 42.84, -89, 43.3);
			a._cs.Add(4365, "USA - Wisconsin - Dodge and Jefferson", -89.02, 42.84, -88.4, 43.64);
			a._cs.Add(4366, "USA - Wisconsin - Grant", -91.16, 42.5, -90.42, 43.22);
			a._cs.Add(4367, "USA - Wisconsin - Green and Lafayette", -90.43, 42.5, -89.36, 42.86);
			a._cs.Add(4368, "USA - Wisconsin - Green Lake and Marquette", -89.6, 43.63, -88.88, 43.99);
			a._cs.Add(4369, "USA - Wisconsin - Iowa", -90.43, 42.81, -89.83, 43.21);
			a._cs.Add(4370, "USA - Wisconsin - Kenosha, Milwaukee, Ozaukee and Racine", -88.31, 42.49, -87.75, 43.55);
			a._cs.Add(4371, "USA - Wisconsin - Kewaunee, Manitowoc and Sheboygan", -88.17, 43.54, -87.37, 44.68);
			a._cs.Add(4372, "USA - Wisconsin - La Crosse", -91.43, 43.72, -90.91, 44.1);
			a._cs.Add(4373, "USA - Wisconsin - Monroe", -90.98, 43.72, -90.31, 44.17);
			a._cs.Add(4374, "USA - Wisconsin - Richland", -90.68, 43.16, -90.19, 43.56);
			a._cs.Add(4375, "USA - Wisconsin - Rock", -89.37, 42.49, -88.77, 42.85);
			a._cs.Add(4376, "USA - Wisconsin - Sauk", -90.32, 43.14, -89.59, 43.65);
			a._cs.Add(4377, "USA - Wisconsin - Vernon", -91.28, 43.42, -90.31, 43.74);
			// Oregon rows resume after the Wisconsin counties, so Oregon codes are spread across
			// both methods.
			a._cs.Add(4470, "USA - Oregon - Ukiah-Fox", -119.35, 44.52, -118.64, 45.21);
			a._cs.Add(4480, "USA - Oregon - Wallowa", -118.16, 45.27, -116.42, 46.05);
			a._cs.Add(4486, "USA - Oregon - Warner Highway", -120.42, 41.95, -119.3, 42.43);
			a._cs.Add(4488, "USA - Oregon - Willamette Pass", -122.26, 42.99, -121.48, 44.18);
			// Country rows start here, in the same method as the last USA rows, so the split
			// between the methods follows label order, not region.
			a._cs.Add(1248, "Uzbekistan", 55.99, 37.18, 73.17, 45.58);
			a._cs.Add(1249, "Vanuatu", 163.16, -21.65, 173.59, -12.27);
			a._cs.Add(1251, "Venezuela", -73.38, 0.64, -58.95, 16.75);
			a._cs.Add(1252, "Vietnam", 102.14, 5.67, 112.55, 23.4);
			a._cs.Add(1253, "Virgin Islands, British", -65.85,17.96,  -63.29, 22.09);
			a._cs.Add(1254, "Virgin Islands, US", -66.05, 16.22, -63.88, 21.83);
			// The west value 179.49 is greater than the east value -174.27 because the box crosses
			// the 180° meridian. Code reading these rows can't assume the first x value is the
			// smaller one.
			a._cs.Add(1255, "Wallis and Futuna", 179.49,  -15.94,  -174.27, -9.84);
			a._cs.Add(1256, "Western Sahara", -20.68, 18.98, -8.66, 27.67);
			// The full range of -180 to 180 and -90 to 90 fixes the argument order as west, south,
			// east, north.
			a._cs.Add(1262, "World", -180, -90, 180, 90);
			a._cs.Add(1266, "Venezuela - Puerto La Cruz", -64.7, 10, -64.5, 10.31);
			a._cs.Add(1267, "Venezuela - Barinas", -71.49, 7.31, -67.58, 9.07);
			a._cs.Add(1268, "Venezuela - Falcon state", -71.3, 10.3, -68.19, 12.25);
			a._cs.Add(1269, "Venezuela - Pedregal area of Falcon state", -70.4, 10.8, -69.69, 11.26);
			a._cs.Add(1270, "Venezuela - Maracaibo south", -72.4, 8.72, -70.78, 10.01);
			a._cs.Add(1311, "Venezuela - Cabimas", -71.55, 10.14, -71.29, 10.61);
			a._cs.Add(1312, "Venezuela - Lake Maracaibo", -72.4, 8.72, -70.78, 11.04);
			// The label's 7°45'N becomes the south bound 7.75, since 7 + 45/60 = 7.75.
			a._cs.Add(1313, "Venezuela - north of 7°45'N", -73.38, 7.75, -59.8, 12.25);
			a._cs.Add(1319, "Venezuela - Maracaibo area", -72.25, 10, -71.5, 11);
			a._cs.Add(1320, "Venezuela - Maturin", -64.3, 9.1, -63, 10.13);
			// The whole-USA box also crosses the 180° meridian: it starts at 167.65 and ends at
			// -65.69, so its first x value is larger than its third.
			a._cs.Add(1324, "USA (all states)", 167.65, 15.56, -65.69, 74.71);
			a._cs.Add(1370, "Venezuela - Deltana", -62.8, 7.89, -59.8, 10.46);
			a._cs.Add(1371, "Venezuela - Guarico state", -68, 7.54, -64.76, 10.03);
			a._cs.Add(1419, "USA - Wyoming", -111.06, 40.99, -104.05, 45.01);
			// The two onshore Vietnam rows meet at 108, which is the east edge of this row and the
			// west edge of the next.
			a._cs.Add(1452, "Vietnam - west of 108°E onshore", 102.14, 8.33, 108, 23.4);
			a._cs.Add(1453, "Vietnam - east of 108°E onshore", 108, 10.43, 109.53, 21.56);
			a._cs.Add(1494, "Vietnam - onshore Vung Tau area", 105.49, 9.03, 107.58, 11.04);
			a._cs.Add(1495, "Vietnam - offshore Cuu Long basin", 106.54, 7.99, 110, 11.15);
			a._cs.Add(1499, "Venezuela - Maracaibo - blocks I II and III", -71.5, 10, -71.17, 10.51);
			a._cs.Add(1693, "Venezuela - west of 72°W", -73.38, 7.02, -71.99, 11.62);
			// This is the middle of a three-way split at 72°W and 66°W. Row 1693 stops at -71.99
			// while this row starts at -72, but row 1695 starts at -66 exactly where this row
			// ends, so only the 66°W edge is shared exactly.
			a._cs.Add(1694, "Venezuela - 72°W and 66°W onshore", -72, 0.73, -66, 12.25);
			a._cs.Add(1695, "Venezuela - east of 66°W onshore", -66, 0.64, -59.8, 11.23);
			// A south bound of 0 and a north bound of 84 keep this zone entirely north of the
			// equator, from 0° to 6° east.
			a._cs.Add(1933, "World - N hemisphere - 0°E to 6°E", 0, 0, 6, 84);
			a._cs.Add(2269, "USA - Wyoming - SPCS - E", -106.33, 40.99, -104.05, 45.01);
			a._cs.Add(2270, "USA - Wyoming - SPCS - EC", -108.63, 40.99, -106, 45.01);
			a._cs.Add(2271, "USA - Wyoming - SPCS - W", -111.06, 40.99, -109.04, 44.67);
			// The west-central zone reaches east to -107.5, past the east-central zone's west edge
			// of -108.63, so the two central Wyoming zones overlap by 1.13 degrees.
			a._cs.Add(2272, "USA - Wyoming - SPCS - WC", -111.06, 40.99,  -107.5, 45.01);
		}
	}
}
