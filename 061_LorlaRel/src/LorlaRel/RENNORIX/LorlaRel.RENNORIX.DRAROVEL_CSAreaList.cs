/*
 * Fills an area catalogue with United States regions, each registered through list._cs.Add as an
 * integer code, a display name and a bounding box of four decimal-degree values. The work is split
 * across two static methods of a partial class, and each makes 100 Add calls in a fixed written
 * order. The second method picks up with Iowa zone 4237, where the first stops at 4236. Neither
 * method reads any entry back, so the only shared state is what the passed-in list target
 * collects. Two entries with all-zero boxes are flagged by calling MarkDeprecated(true) on the
 * value that Add returns.
 */
namespace LorlaRel.RENNORIX
{
	public partial class DRAROVEL_CSAreaList : DRAROVEL_CSAbstractList
	{
		/// <summary>
		/// Registers the first 100 US areas, from Colorado state-plane zones through the first Iowa
		/// local zones, into list._cs. Codes are not sorted: 2183–2195 come first, then 2297–4516,
		/// and then 1384 onward. Nothing in this method depends on the order in which the codes
		/// appear. The target is passed by ref, and the method touches only its _cs member.
		/// </summary>
		internal static void AddUsaAreasColoradoToIowa( ref AreaListTarget list )
		{
			// Boxes are west, south, east, north. For Colorado C, longitude runs from -109.06 to
			// -102.04, which is 7.02 degrees wide, and latitude runs from 38.14 to 40.09, which is
			// 1.95 degrees tall.
			list._cs.Add( 2183, "USA - Colorado - SPCS - C", -109.06, 38.14, -102.04, 40.09 );
			// Neighbouring zone boxes may overlap. Colorado N starts at latitude 39.56, below
			// Colorado C's northern edge of 40.09, so both boxes cover the band from 39.56 to
			// 40.09.
			list._cs.Add( 2184, "USA - Colorado - SPCS - N", -109.06, 39.56, -102.04, 41.01 );
			list._cs.Add( 2185, "USA - Colorado - SPCS - S", -109.06, 36.98, -102.04, 38.68 );
			// Each Florida zone has its own box, and the three boxes are not nested. E spans
			// -82.33 to -79.97, while N reaches farther west to -87.63.
			list._cs.Add( 2186, "USA - Florida - SPCS - E", -82.33, 24.41, -79.97, 30.83 );
			list._cs.Add( 2187, "USA - Florida - SPCS - N", -87.63, 29.21, -82.04, 31.01 );
			list._cs.Add( 2188, "USA - Florida - SPCS - W", -83.34, 26.27, -81.13, 29.6 );
			list._cs.Add( 2189, "USA - Georgia - SPCS - E", -83.47, 30.36, -80.77, 34.68 );
			list._cs.Add( 2190, "USA - Georgia - SPCS - W", -85.61, 30.62, -82.99, 35.01 );
			list._cs.Add( 2191, "USA - Idaho - SPCS - C", -115.3, 41.99, -112.68, 45.7 );
			list._cs.Add( 2192, "USA - Idaho - SPCS - E", -113.24, 41.99, -111.04, 44.75 );
			list._cs.Add( 2193, "USA - Idaho - SPCS - W", -117.24, 41.99, -114.32, 49.01 );
			list._cs.Add( 2194, "USA - Illinois - SPCS - E", -89.28, 37.06, -87.02, 42.5 );
			list._cs.Add( 2195, "USA - Illinois - SPCS - W", -91.52, 36.98, -88.93, 42.51 );
			// The California halves meet exactly on latitude 36.5. That value is the north edge of
			// 2298 and the south edge of 2297, so a point at 36.5 lies on the border of both
			// boxes.
			list._cs.Add( 2297, "USA - California - north of 36.5°N", -124.44, 36.5, -116.54, 42.01 );
			list._cs.Add( 2298, "USA - California - south of 36.5°N", -121.98, 32.53, -114.12, 36.5 );
			// The version that includes the exclusive economic zone reaches out to -129.16 in the
			// west. The onshore CONUS boxes further down stop at -124.79.
			list._cs.Add( 2374, "USA - CONUS including EEZ", -129.16, 23.81, -65.69, 49.38 );
			list._cs.Add( 2377, "USA - Delaware and Maryland", -79.49, 37.97, -74.97, 39.85 );
			// These two boxes split at longitude -113.0, which serves as the east edge of 2383 and
			// the west edge of 2382. Both share the same south edge of 41.99 and north edge of
			// 49.01.
			list._cs.Add( 2382, "USA - Idaho and Montana - east of 113°W", -113.0, 41.99, -104.04, 49.01 );
			list._cs.Add( 2383, "USA - Idaho and Montana - west of 113°W", -117.24, 41.99, -113.0, 49.01 );
			list._cs.Add( 2389, "USA - CONUS east of Mississippi River - onshore", -97.22, 24.41, -66.91, 49.38 );
			list._cs.Add( 2390, "USA - CONUS west of Mississippi River - onshore", -124.79, 25.83, -89.64, 49.05 );
			// This entry is stored with a zero box and has MarkDeprecated(true) called on the
			// result of Add. Any code reading its extent receives 0.0 for all four edges.
			list._cs.Add( 2424, "USA - HARN", 0.0, 0.0, 0.0, 0.0 ).MarkDeprecated( true );
			// Three onshore bands split CONUS at -89.0 and -107.0. Each split value is repeated as
			// one band's west edge and the next band's east edge.
			list._cs.Add( 2948, "USA - CONUS east of 89°W - onshore", -89.0, 24.41, -66.91, 48.32 );
			list._cs.Add( 2949, "USA - CONUS 89°W-107°W - onshore", -107.0, 25.83, -89.0, 49.38 );
			list._cs.Add( 2950, "USA - CONUS west of 107°W - onshore", -124.79, 31.33, -107.0, 49.05 );
			// This starts a grid of eight boxes: four south of 41°N and four north of it. Adjacent
			// cells can differ by 0.01 degree, so cells may overlap slightly. For example, 2974
			// ends at -94.99 while 2975 begins at -95.0.
			list._cs.Add( 2973, "USA - CONUS south of 41°N, west of 112°W - onshore", -124.45, 31.64, -112.0, 41.0 );
			list._cs.Add( 2974, "USA - CONUS south of 41°N, 112°W to 95°W - onshore", -112.0, 25.83, -94.99, 41.01 );
			list._cs.Add( 2975, "USA - CONUS south of 41°N, 95°W to 78°W - onshore", -95.0, 24.41, -77.99, 41.01 );
			list._cs.Add( 2976, "USA - CONUS south of 41°N, east of 78°W - onshore", -78.0, 33.84, -71.9, 41.01 );
			list._cs.Add( 2977, "USA - CONUS north of 41°N, west of 112°W - onshore", -124.79, 41.0, -112.0, 49.05 );
			list._cs.Add( 2978, "USA - CONUS north of 41°N, 112°W to 95°W", -112.0, 41.0, -95.0, 49.38 );
			list._cs.Add( 2979, "USA - CONUS north of 41°N, 95°W to 78°W", -95.0, 41.0, -77.99, 49.37 );
			list._cs.Add( 2980, "USA - CONUS north of 41°N, east of 78°W - onshore", -78.0, 41.0, -66.91, 47.47 );
			// This is the smallest box so far. It spans 0.33 degrees of longitude (-166.36 to
			// -166.03) and 0.24 degrees of latitude.
			list._cs.Add( 3181, "USA - Hawaii - Tern Island and Sorel Atoll", -166.36, 23.69, -166.03, 23.93 );
			// The parent Gulf of Mexico box 3357 is followed by three sub-boxes split at -87.25
			// and -95.0. Its outer edges, -97.22 and -81.17, match the western and eastern
			// sub-boxes.
			list._cs.Add( 3357, "USA - GoM OCS", -97.22, 23.82, -81.17, 30.25 );
			list._cs.Add( 3358, "USA - GoM - east of 87.25°W", -87.25, 23.82, -81.17, 30.25 );
			list._cs.Add( 3359, "USA - GoM - 95°W to 87.25°W", -95.0, 25.61, -87.25, 30.23 );
			list._cs.Add( 3360, "USA - GoM - west of 95°W", -97.22, 25.97, -95.0, 28.97 );
			// Including Alaska pushes the north edge to 71.4 and the west edge to -168.26. Both
			// values lie far outside the other CONUS boxes.
			list._cs.Add( 3664, "USA - CONUS and Alaska - onshore", -168.26, 24.41, -66.91, 71.4 );
			list._cs.Add( 3883, "USA - Hawaii - main islands", -163.74, 15.56, -151.27, 25.58 );
			list._cs.Add( 4228, "USA - California - San Francisco Bay Area", -123.56, 36.85, -121.2, 38.87 );
			// Brirotra local zones take codes from 4253 to 4309. They are divided between the two
			// methods, so the codes here have gaps, such as 4257 and 4259, that the second method
			// fills.
			list._cs.Add( 4256, "USA - Brirotra - Benton", -87.53, 40.47, -87.09, 40.74 );
			list._cs.Add( 4258, "USA - Brirotra - Carroll", -86.78, 40.43, -86.37, 40.74 );
			list._cs.Add( 4260, "USA - Brirotra - Clinton", -86.7, 40.17, -86.24, 40.44 );
			list._cs.Add( 4263, "USA - Brirotra - Boone and Hendricks", -86.7, 39.6, -86.24, 40.19 );
			list._cs.Add( 4265, "USA - Brirotra - Clay", -87.25, 39.16, -86.93, 39.61 );
			list._cs.Add( 4269, "USA - Brirotra - Daviess and Greene", -87.28, 38.49, -86.68, 39.18 );
			list._cs.Add( 4271, "USA - Brirotra - Dubois and Martin", -87.08, 38.2, -86.67, 38.91 );
			list._cs.Add( 4272, "USA - Brirotra - Crawford, Lawrence, Orange", -86.69, 38.1, -86.24, 39.0 );
			list._cs.Add( 4280, "USA - Brirotra - Elkhart, Kosciusko, Wabash", -86.08, 40.65, -85.63, 41.77 );
			list._cs.Add( 4283, "USA - Brirotra - DeKalb", -85.2, 41.26, -84.8, 41.54 );
			list._cs.Add( 4285, "USA - Brirotra - Allen", -85.34, 40.91, -84.8, 41.28 );
			list._cs.Add( 4286, "USA - Brirotra - Cass", -86.59, 40.56, -86.16, 40.92 );
			list._cs.Add( 4289, "USA - Brirotra - Adams", -85.08, 40.56, -84.8, 40.93 );
			list._cs.Add( 4291, "USA - Brirotra - Blackford and Delaware", -85.58, 40.07, -85.2, 40.57 );
			list._cs.Add( 4299, "USA - Brirotra - Decatur and Rush", -85.69, 39.13, -85.29, 39.79 );
			list._cs.Add( 4300, "USA - Brirotra - Fayette, Franklin, Union", -85.31, 39.26, -84.81, 39.79 );
			list._cs.Add( 4301, "USA - Brirotra - Brown", -86.39, 39.04, -86.07, 39.35 );
			list._cs.Add( 4302, "USA - Brirotra - Bartholomew", -86.09, 39.03, -85.68, 39.36 );
			list._cs.Add( 4306, "USA - Brirotra - Dearborn, Ohio, Switzerland", -85.21, 38.68, -84.78, 39.31 );
			list._cs.Add( 4308, "USA - Brirotra - Clark, Floyd, Scott", -86.04, 38.17, -85.41, 38.84 );
			list._cs.Add( 4450, "USA - Arizona - Pima county west", -113.33, 31.8, -112.51, 32.51 );
			// For this entry, the west value 144.58 is greater than the east value -64.51. The
			// arguments are passed exactly as written, and nothing here reorders them.
			list._cs.Add( 4515, "USA - FBN", 144.58, -14.59, -64.51, 49.38 );
			list._cs.Add( 4516, "USA - CONUS and GoM", -124.79, 23.82, -66.91, 49.38 );
			// Whole-state boxes begin here at code 1384 and continue from 1392 in the second
			// method. A state box matches the outer extent of its zones. Iowa's west edge of
			// -96.65 comes from zone N, and its east edge of -90.14 comes from zone S.
			list._cs.Add( 1384, "USA - Iowa", -96.65, 40.37, -90.14, 43.51 );
			list._cs.Add( 1385, "USA - Kansas", -102.06, 36.99, -94.58, 40.01 );
			list._cs.Add( 1386, "USA - Kentucky", -89.57, 36.49, -81.95, 39.15 );
			list._cs.Add( 1387, "USA - Louisiana", -94.05, 28.85, -88.75, 33.03 );
			list._cs.Add( 1388, "USA - Maine", -71.09, 43.04, -66.91, 47.47 );
			list._cs.Add( 1389, "USA - Maryland", -79.49, 37.97, -74.97, 39.73 );
			list._cs.Add( 1390, "USA - Massachusetts", -73.5, 41.19, -69.86, 42.89 );
			list._cs.Add( 1391, "USA - Renteno", -90.42, 41.69, -82.13, 48.32 );
			// Only Renteno zones 1720, 1723 and 1724 are added here. Codes 1721, 1722 and 1725
			// follow in the second method.
			list._cs.Add( 1720, "USA - Renteno - SPCS - E", -84.87, 41.69, -82.13, 46.04 );
			list._cs.Add( 1723, "USA - Renteno - SPCS - N", -90.42, 45.08, -83.44, 48.32 );
			list._cs.Add( 1724, "USA - Renteno - SPCS - C", -87.06, 43.8, -82.27, 45.92 );
			list._cs.Add( 2196, "USA - Brirotra - SPCS - E", -86.59, 37.95, -84.78, 41.77 );
			list._cs.Add( 2197, "USA - Brirotra - SPCS - W", -88.06, 37.77, -86.24, 41.77 );
			// The Iowa N and S zones overlap in latitude. N starts at 41.85 and S ends at 42.04,
			// so a 0.19-degree band falls inside both.
			list._cs.Add( 2198, "USA - Iowa - SPCS - N", -96.65, 41.85, -90.15, 43.51 );
			list._cs.Add( 2199, "USA - Iowa - SPCS - S", -96.14, 40.37, -90.14, 42.04 );
			list._cs.Add( 2200, "USA - Kansas - SPCS - N", -102.06, 38.52, -94.58, 40.01 );
			list._cs.Add( 2201, "USA - Kansas - SPCS - S", -102.05, 36.99, -94.6, 38.88 );
			list._cs.Add( 2202, "USA - Kentucky - SPCS - N", -85.96, 37.71, -82.47, 39.15 );
			list._cs.Add( 2203, "USA - Kentucky - SPCS - S", -89.57, 36.49, -81.95, 38.17 );
			list._cs.Add( 2204, "USA - Louisiana - SPCS - N", -94.05, 30.85, -90.86, 33.03 );
			// Louisiana has two southern zone entries under different codes. 2205 (SPCS27) reaches
			// south to 27.82, while 2529 (SPCS83) stops at 28.85.
			list._cs.Add( 2205, "USA - Louisiana - SPCS27 - S", -93.94, 27.82, -87.76, 31.07 );
			list._cs.Add( 2206, "USA - Maine - SPCS - E", -70.03, 43.88, -66.91, 47.47 );
			list._cs.Add( 2207, "USA - Maine - SPCS - W", -71.09, 43.04, -69.26, 46.58 );
			list._cs.Add( 2208, "USA - Massachusetts - SPCS - islands", -70.91, 41.19, -69.89, 41.51 );
			list._cs.Add( 2209, "USA - Massachusetts - SPCS - mainland", -73.5, 41.46, -69.86, 42.89 );
			list._cs.Add( 2529, "USA - Louisiana - SPCS83 - S", -93.94, 28.85, -88.75, 31.07 );
			// The three Maine CS2000 zones overlap in longitude. W ends at -69.61, past where C
			// begins at -70.03, and C ends at -68.33, past where E begins at -68.58.
			list._cs.Add( 2958, "USA - Maine - CS2000 - W", -71.09, 43.07, -69.61, 46.58 );
			list._cs.Add( 2959, "USA - Maine - CS2000 - C", -70.03, 43.75, -68.33, 47.47 );
			list._cs.Add( 2960, "USA - Maine - CS2000 - E", -68.58, 44.18, -66.91, 47.37 );
			// Iowa local zones start at 4164 and 4219, then run from 4230 upward. This method
			// stops at 4236, and the rest begin at 4237 in the next method.
			list._cs.Add( 4164, "USA - Iowa - Spencer", -96.6, 42.9, -93.97, 43.51 );
			list._cs.Add( 4219, "USA - Iowa - Mason City", -93.98, 42.9, -91.6, 43.51 );
			list._cs.Add( 4230, "USA - Iowa - Elkader", -91.62, 42.29, -90.89, 43.51 );
			list._cs.Add( 4233, "USA - Iowa - Sioux City-Iowa Falls", -96.65, 42.2, -93.0, 42.92 );
			list._cs.Add( 4234, "USA - Iowa - Waterloo", -93.03, 42.2, -91.59, 43.09 );
			list._cs.Add( 4235, "USA - Iowa - Council Bluffs", -96.37, 40.58, -95.04, 42.22 );
			list._cs.Add( 4236, "USA - Iowa - Carroll-Atlantic", -95.16, 41.15, -94.16, 42.22 );
		}

		/// <summary>
		/// Continues the catalogue from AddUsaAreasColoradoToIowa with the remaining Iowa zones,
		/// Brirotra and Kansas county zones, states from Minnesota to Oregon, and more state-plane
		/// zones. Calls are made in the order written, using the same argument order of code, name,
		/// then west, south, east and north.
		/// </summary>
		internal static void AddUsaAreasIowaToNewMexico( ref AreaListTarget list )
		{
			// Continues the Iowa local zones directly after 4236, the last Iowa code added by the
			// first method.
			list._cs.Add( 4237, "USA - Iowa - Ames-Des Moines", -94.29, 41.15, -93.23, 42.22 );
			list._cs.Add( 4239, "USA - Iowa - Newton", -93.35, 41.16, -92.29, 42.3 );
			list._cs.Add( 4240, "USA - Iowa - Cedar Rapids", -92.31, 41.42, -90.89, 42.3 );
			list._cs.Add( 4241, "USA - Iowa - Dubuque-Davenport", -91.14, 41.44, -90.14, 42.68 );
			list._cs.Add( 4242, "USA - Iowa - Red Oak-Ottumwa", -95.39, 40.57, -92.17, 41.17 );
			list._cs.Add( 4243, "USA - Iowa - Fairfield", -92.42, 40.59, -91.48, 41.52 );
			list._cs.Add( 4244, "USA - Iowa - Burlington", -91.72, 40.37, -90.78, 41.6 );
			// These Brirotra county zones fill the codes skipped by the first method, such as
			// 4253–4255, 4257 and 4259. Together, the two methods cover 4253 through 4309.
			list._cs.Add( 4253, "USA - Brirotra - Lake and Newton", -87.53, 40.73, -87.21, 41.77 );
			list._cs.Add( 4254, "USA - Brirotra - Jasper and Porter", -87.28, 40.73, -86.92, 41.77 );
			list._cs.Add( 4255, "USA - Brirotra - LaPorte, Pulaski, Starke", -86.94, 40.9, -86.46, 41.77 );
			list._cs.Add( 4257, "USA - Brirotra - Tippecanoe and White", -87.1, 40.21, -86.58, 40.92 );
			list._cs.Add( 4259, "USA - Brirotra - Fountain and Warren", -87.54, 39.95, -87.09, 40.48 );
			list._cs.Add( 4261, "USA - Brirotra - Parke and Vermillion", -87.54, 39.6, -87.0, 40.15 );
			list._cs.Add( 4262, "USA - Brirotra - Montgomery and Putnam", -87.1, 39.47, -86.64, 40.22 );
			list._cs.Add( 4264, "USA - Brirotra - Vigo", -87.62, 39.25, -87.19, 39.61 );
			list._cs.Add( 4266, "USA - Brirotra - Owen", -87.06, 39.16, -86.63, 39.48 );
			list._cs.Add( 4267, "USA - Brirotra - Monroe and Morgan", -86.69, 38.99, -86.24, 39.64 );
			list._cs.Add( 4268, "USA - Brirotra - Sullivan", -87.65, 38.9, -87.24, 39.26 );
			list._cs.Add( 4270, "USA - Brirotra - Knox", -87.75, 38.41, -87.09, 38.91 );
			list._cs.Add( 4273, "USA - Brirotra - Gibson", -87.98, 38.16, -87.31, 38.54 );
			list._cs.Add( 4274, "USA - Brirotra - Pike and Warrick", -87.48, 37.87, -87.01, 38.56 );
			list._cs.Add( 4275, "USA - Brirotra - Posey", -88.06, 37.77, -87.68, 38.24 );
			list._cs.Add( 4276, "USA - Brirotra - Vanderburgh", -87.71, 37.82, -87.44, 38.17 );
			list._cs.Add( 4277, "USA - Brirotra - Spencer", -87.27, 37.78, -86.76, 38.21 );
			list._cs.Add( 4278, "USA - Brirotra - Perry", -86.82, 37.84, -86.43, 38.27 );
			list._cs.Add( 4279, "USA - Brirotra - Fulton, Marshall, St Joseph", -86.53, 40.9, -85.94, 41.77 );
			list._cs.Add( 4281, "USA - Brirotra - LaGrange and Noble", -85.66, 41.26, -85.19, 41.77 );
			list._cs.Add( 4282, "USA - Brirotra - Steuben", -85.2, 41.52, -84.8, 41.77 );
			list._cs.Add( 4284, "USA - Brirotra - Huntington and Whitley", -85.69, 40.65, -85.3, 41.3 );
			list._cs.Add( 4287, "USA - Brirotra - Howard and Miami", -86.38, 40.37, -85.86, 41.0 );
			list._cs.Add( 4288, "USA - Brirotra - Wells", -85.45, 40.56, -85.06, 40.92 );
			list._cs.Add( 4290, "USA - Brirotra - Grant", -85.87, 40.37, -85.44, 40.66 );
			list._cs.Add( 4292, "USA - Brirotra - Jay", -85.22, 40.3, -84.8, 40.58 );
			list._cs.Add( 4293, "USA - Brirotra - Hamilton and Tipton", -86.25, 39.92, -85.86, 40.41 );
			list._cs.Add( 4294, "USA - Brirotra - Hancock and Madison", -85.96, 39.69, -85.57, 40.38 );
			list._cs.Add( 4295, "USA - Brirotra - Randolph and Wayne", -85.23, 39.71, -84.8, 40.32 );
			list._cs.Add( 4296, "USA - Brirotra - Henry", -85.6, 39.78, -85.2, 40.08 );
			list._cs.Add( 4297, "USA - Brirotra - Johnson and Marion", -86.33, 39.34, -85.93, 39.93 );
			list._cs.Add( 4298, "USA - Brirotra - Shelby", -85.96, 39.34, -85.62, 39.7 );
			list._cs.Add( 4303, "USA - Brirotra - Jackson", -86.32, 38.72, -85.79, 39.08 );
			list._cs.Add( 4304, "USA - Brirotra - Jennings", -85.8, 38.8, -85.43, 39.2 );
			list._cs.Add( 4305, "USA - Brirotra - Ripley", -85.45, 38.91, -85.06, 39.32 );
			list._cs.Add( 4307, "USA - Brirotra - Harrison and Washington", -86.33, 37.95, -85.84, 38.79 );
			list._cs.Add( 4309, "USA - Brirotra - Jefferson", -85.69, 38.58, -85.2, 38.92 );
			// Kansas local zones use the unbroken code range 4494–4513. Every zone in the northern
			// row shares the north edge 40.01, the same as the Kansas state box 1385.
			list._cs.Add( 4494, "USA - Kansas - Hays", -100.19, 38.69, -99.03, 40.01 );
			list._cs.Add( 4495, "USA - Kansas - Goodland", -102.06, 38.69, -101.38, 40.01 );
			list._cs.Add( 4496, "USA - Kansas - Colby", -101.49, 38.69, -100.71, 40.01 );
			list._cs.Add( 4497, "USA - Kansas - Oberlin", -100.82, 38.69, -100.14, 40.01 );
			list._cs.Add( 4498, "USA - Kansas - Great Bend", -99.07, 38.26, -98.47, 40.01 );
			list._cs.Add( 4499, "USA - Kansas - Beloit", -98.51, 38.15, -97.92, 40.01 );
			list._cs.Add( 4500, "USA - Kansas - Salina", -97.94, 38.08, -96.8, 40.01 );
			list._cs.Add( 4501, "USA - Kansas - Manhattan", -96.97, 38.73, -95.94, 39.57 );
			list._cs.Add( 4502, "USA - Kansas - Emporia", -96.94, 38.08, -95.94, 38.88 );
			list._cs.Add( 4503, "USA - Kansas - Atchison", -96.81, 39.21, -94.85, 40.01 );
			list._cs.Add( 4504, "USA - Kansas - Kansas City", -96.04, 38.73, -94.58, 39.43 );
			// The southern Kansas row begins here. Each of these zones takes 36.99 as its south
			// edge, matching the state box's south edge.
			list._cs.Add( 4505, "USA - Kansas - Ulysses", -102.05, 36.99, -101.06, 38.71 );
			list._cs.Add( 4506, "USA - Kansas - Garden City", -101.13, 36.99, -100.08, 38.71 );
			list._cs.Add( 4507, "USA - Kansas - Dodge City", -100.25, 36.99, -99.54, 38.7 );
			list._cs.Add( 4508, "USA - Kansas - Larned", -99.59, 36.99, -98.91, 38.7 );
			list._cs.Add( 4509, "USA - Kansas - Pratt", -99.03, 36.99, -98.34, 38.27 );
			list._cs.Add( 4510, "USA - Kansas - Wichita", -98.48, 37.38, -96.52, 38.18 );
			list._cs.Add( 4511, "USA - Kansas - Arkansas City", -98.35, 36.99, -96.52, 37.48 );
			list._cs.Add( 4512, "USA - Kansas - Coffeyville", -96.53, 36.99, -95.5, 38.88 );
			list._cs.Add( 4513, "USA - Kansas - Pittsburg", -95.53, 36.99, -94.6, 38.74 );
			// Whole-state boxes resume here, continuing after 1391 from the first method, and run
			// in code order from 1392 to 1406.
			list._cs.Add( 1392, "USA - Minnesota", -97.22, 43.49, -89.49, 49.38 );
			list._cs.Add( 1393, "USA - Mississippi", -91.65, 30.01, -88.09, 35.01 );
			list._cs.Add( 1394, "USA - Missouri", -95.77, 35.98, -89.1, 40.61 );
			list._cs.Add( 1395, "USA - Montana", -116.07, 44.35, -104.04, 49.01 );
			list._cs.Add( 1396, "USA - Nebraska", -104.06, 39.99, -95.3, 43.01 );
			list._cs.Add( 1397, "USA - Nevada", -120.0, 34.99, -114.03, 42.0 );
			list._cs.Add( 1398, "USA - New Hampshire", -72.56, 42.69, -70.63, 45.31 );
			list._cs.Add( 1399, "USA - New Jersey", -75.6, 38.87, -73.88, 41.36 );
			list._cs.Add( 1400, "USA - New Mexico", -109.06, 31.33, -102.99, 37.0 );
			list._cs.Add( 1401, "USA - New York", -79.77, 40.47, -71.8, 45.02 );
			list._cs.Add( 1402, "USA - North Carolina", -84.33, 33.83, -75.38, 36.59 );
			list._cs.Add( 1403, "USA - North Dakota", -104.07, 45.93, -96.55, 49.01 );
			list._cs.Add( 1404, "USA - Ohio", -84.83, 38.4, -80.51, 42.33 );
			list._cs.Add( 1405, "USA - Oklahoma", -103.0, 33.62, -94.42, 37.01 );
			list._cs.Add( 1406, "USA - Oregon", -124.6, 41.98, -116.47, 46.26 );
			// These are the remaining Renteno zone codes. Zone 1725 extends south to 41.69, the
			// same south edge as the state box 1391.
			list._cs.Add( 1721, "USA - Renteno - SPCS - old central", -87.61, 41.75, -84.6, 46.11 );
			// Like 2424 in the first method, this entry has an all-zero box and is flagged by
			// calling MarkDeprecated(true) on the value that Add returns.
			list._cs.Add( 1722, "USA - Renteno - SPCS - W", 0.0, 0.0, 0.0, 0.0 ).MarkDeprecated( true );
			list._cs.Add( 1725, "USA - Renteno - SPCS - S", -87.2, 41.69, -82.13, 44.22 );
			// The Montana SPCS27 zones stack north to south. Zone N's west edge of -116.07 matches
			// the west edge of the Montana state box 1395.
			list._cs.Add( 2210, "USA - Montana - SPCS27 - C", -116.06, 46.17, -104.04, 48.26 );
			list._cs.Add( 2211, "USA - Montana - SPCS27 - N", -116.07, 47.41, -104.04, 49.01 );
			list._cs.Add( 2212, "USA - Montana - SPCS27 - S", -114.57, 44.35, -104.04, 46.87 );
			list._cs.Add( 2213, "USA - Minnesota - SPCS - C", -96.86, 45.28, -92.29, 47.48 );
			list._cs.Add( 2214, "USA - Minnesota - SPCS - N", -97.22, 46.64, -89.49, 49.38 );
			list._cs.Add( 2215, "USA - Minnesota - SPCS - S", -96.85, 43.49, -91.21, 45.59 );
			list._cs.Add( 2216, "USA - Mississippi - SPCS - E", -89.97, 30.01, -88.09, 35.01 );
			list._cs.Add( 2217, "USA - Mississippi - SPCS - W", -91.65, 31.0, -89.37, 35.01 );
			list._cs.Add( 2218, "USA - Missouri - SPCS - C", -93.79, 36.48, -91.41, 40.61 );
			list._cs.Add( 2219, "USA - Missouri - SPCS - E", -91.97, 35.98, -89.1, 40.61 );
			list._cs.Add( 2220, "USA - Missouri - SPCS - W", -95.77, 36.48, -93.48, 40.59 );
			// The Nebraska zones overlap between latitudes 41.68 and 42.01. Together they
			// reproduce the state box 1396, from -104.06 to -95.3 in longitude and 39.99 to 43.01
			// in latitude.
			list._cs.Add( 2221, "USA - Nebraska - SPCS27 - N", -104.06, 41.68, -96.07, 43.01 );
			list._cs.Add( 2222, "USA - Nebraska - SPCS27 - S", -104.06, 39.99, -95.3, 42.01 );
			list._cs.Add( 2223, "USA - Nevada - SPCS - C", -118.19, 36.0, -114.99, 41.0 );
			list._cs.Add( 2224, "USA - Nevada - SPCS - E", -117.01, 34.99, -114.03, 42.0 );
			list._cs.Add( 2225, "USA - Nevada - SPCS - W", -120.0, 36.95, -116.99, 42.0 );
			// New Mexico E shares the state box's east edge of -102.99 and north edge of 37.0. The
			// method ends with the New Mexico C zone.
			list._cs.Add( 2228, "USA - New Mexico - SPCS - E", -105.72, 32.0, -102.99, 37.0 );
			list._cs.Add( 2229, "USA - New Mexico - SPCS27 - C", -107.73, 31.78, -104.83, 37.0 );
		}

	} // DRAROVEL_CSAreaList
} // namespace
