/*
 * Two static methods fill an area list's `_cs` collection with fixed records, one `Add` call per
 * area. Each call passes an integer code, a descriptive name and four numbers. Judged by the names
 * that state their own bounds, the numbers are the western longitude, southern latitude, eastern
 * longitude and northern latitude of a bounding box in decimal degrees. Both methods write into
 * the same target passed by reference. The Arctic run that ends in `b51d` at code 4081 resumes in
 * `F51y` at 4082, so a list filled by both holds the whole sequence. Nothing is computed here:
 * every value is a literal.
 */
namespace LorlaRel.RENNORIX
{
	public partial class DRAROVEL_CSAreaList : DRAROVEL_CSAbstractList
	{
		/// <summary>
		/// Appends Antigua, the Antarctic sectors and tiles, and the first half of the Arctic
		/// tiles, in the order written. The target is taken by `ref`, so if `AreaListTarget` is a
		/// value type the adds land on the caller's variable rather than on a copy.
		/// </summary>
		internal static void b51d( ref DRAROVEL_CSAreaList.AreaListTarget list )
		{
			// Argument order, checked against this entry: code 1032, name, then west -62.76, south
			// 16.61, east -58.37, north 20.88, so west is less than east and south is less than
			// north.
			list._cs.Add( 1032, "Antigua and Barbuda", -62.76, 16.61, -58.37, 20.88 );
			list._cs.Add( 1273, "Antigua - onshore", -61.95, 16.94, -61.61, 17.22 );
			// A sector can reach the pole itself: the south bound here is -90. Entry 2880 below
			// repeats the same longitudes but stops at -80.
			list._cs.Add( 1278, "Antarctica - Australian sector", 45, -90, 160, -60 );
			list._cs.Add( 2817, "Antarctica - Adelie Land - Petrels island", 139.44, -66.78, 141.5, -66.1 );
			list._cs.Add( 2818, "Antarctica - Adelie Land coastal area", 136, -67.13, 142, -65.61 );
			// Same longitudes as code 1278, with the southern edge moved from -90 up to -80 to
			// match "north of 80°S".
			list._cs.Add( 2880, "Antarctica - Australian sector north of 80°S", 45, -80, 160, -60 );
			// In the southern hemisphere the more southerly latitude is the more negative number.
			// "64°S to 68°S, 72°W to 60°W" therefore becomes west -72, south -68, east -60, north
			// -64.
			list._cs.Add( 2995, "Antarctica - 64°S to 68°S, 72°W to 60°W (SQ19-20)", -72, -68, -60, -64 );
			list._cs.Add( 2996, "Antarctica - 64°S to 68°S, 60°W to 48°W (SQ21-22)", -60, -68, -48, -64 );
			list._cs.Add( 2999, "Antarctica - 64°S to 68°S, 60°E to 72°E (SQ41-42)", 60, -68, 72, -64 );
			list._cs.Add( 3000, "Antarctica - 64°S to 68°S, 72°E to 84°E (SQ43-44)", 72, -68, 84, -64 );
			list._cs.Add( 3001, "Antarctica - 64°S to 68°S, 84°E to 96°E (SQ45-46)", 84, -68, 96, -64 );
			list._cs.Add( 3002, "Antarctica - 64°S to 68°S, 96°E to 108°E (SQ47-48)", 96, -68, 108, -64 );
			// Tiles in the 68°S to 72°S band are 12° wide. Each one's east edge equals the next
			// one's west edge, for example -96 closes 3008 and opens 3009.
			list._cs.Add( 3008, "Antarctica - 68°S to 72°S, 108°W to 96°W (SR13-14)", -108, -72, -96, -68 );
			list._cs.Add( 3009, "Antarctica - 68°S to 72°S, 96°W to 84°W (SR15-16)", -96, -72, -84, -68 );
			list._cs.Add( 3010, "Antarctica - 68°S to 72°S, 84°W to 72°W (SR17-18)", -84, -72, -72, -68 );
			list._cs.Add( 3011, "Antarctica - 68°S to 72°S, 72°W to 60°W (SR19-20)", -72, -72, -60, -68 );
			list._cs.Add( 3012, "Antarctica - 68°S to 72°S, 24°W to 12°W (SR27-28)", -24, -72, -12, -68 );
			// A boundary at 0° is written as plain 0, whether the name says 0°W or 0°E.
			list._cs.Add( 3013, "Antarctica - 68°S to 72°S, 12°W to 0°W (SR29-30)", -12, -72, 0, -68 );
			list._cs.Add( 3014, "Antarctica - 68°S to 72°S, 0°E to 12°E (SR31-32)", 0, -72, 12, -68 );
			list._cs.Add( 3015, "Antarctica - 68°S to 72°S, 12°E to 24°E (SR33-34)", 12, -72, 24, -68 );
			list._cs.Add( 3016, "Antarctica - 68°S to 72°S, 24°E to 36°E (SR35-36)", 24, -72, 36, -68 );
			list._cs.Add( 3017, "Antarctica - 68°S to 72°S, 36°E to 48°E (SR37-38)", 36, -72, 48, -68 );
			list._cs.Add( 3018, "Antarctica - 68°S to 72°S, 48°E to 60°E (SR39-40)", 48, -72, 60, -68 );
			list._cs.Add( 3019, "Antarctica - 68°S to 72°S, 60°E to 72°E (SR41-42)", 60, -72, 72, -68 );
			list._cs.Add( 3020, "Antarctica - 68°S to 72°S, 72°E to 84°E (SR43-44)", 72, -72, 84, -68 );
			list._cs.Add( 3021, "Antarctica - 68°S to 72°S, 84°E to 96°E (SR45-46)", 84, -72, 96, -68 );
			list._cs.Add( 3022, "Antarctica - 68°S to 72°S, 96°E to 108°E (SR47-48)", 96, -72, 108, -68 );
			list._cs.Add( 3023, "Antarctica - 68°S to 72°S, 108°E to 120°E (SR49-50)", 108, -72, 120, -68 );
			list._cs.Add( 3024, "Antarctica - 68°S to 72°S, 120°E to 132°E (SR51-52)", 120, -72, 132, -68 );
			list._cs.Add( 3025, "Antarctica - 68°S to 72°S, 132°E to 144°E (SR53-54)", 132, -72, 144, -68 );
			list._cs.Add( 3026, "Antarctica - 68°S to 72°S, 144°E to 156°E (SR55-56)", 144, -72, 156, -68 );
			list._cs.Add( 3027, "Antarctica - 68°S to 72°S, 156°E to 168°E (SR57-58)", 156, -72, 168, -68 );
			list._cs.Add( 3028, "Antarctica - 68°S to 72°S, 168°E to 180°E (SR59-60)", 168, -72, 180, -68 );
			// In the 72°S to 76°S band the tiles widen to 18°, for example -162 to -144.
			list._cs.Add( 3029, "Antarctica - 72°S to 76°S, 162°W to 144°W (SS04-06)", -162, -76, -144, -72 );
			list._cs.Add( 3030, "Antarctica - 72°S to 76°S, 144°W to 126°W (SS07-09)", -144, -76, -126, -72 );
			list._cs.Add( 3031, "Antarctica - 72°S to 76°S, 126°W to 108°W (SS10-12)", -126, -76, -108, -72 );
			list._cs.Add( 3032, "Antarctica - 72°S to 76°S, 108°W to 90°W (SS13-15)", -108, -76, -90, -72 );
			// In the 80°S to 84°S band the tiles are 30° wide.
			list._cs.Add( 3069, "Antarctica - 80°S to 84°S, 30°E to 60°E (SU36-40)", 30, -84, 60, -80 );
			list._cs.Add( 3070, "Antarctica - 80°S to 84°S, 60°E to 90°E (SU41-45)", 60, -84, 90, -80 );
			list._cs.Add( 3071, "Antarctica - 80°S to 84°S, 90°E to 120°E (SU46-50)", 90, -84, 120, -80 );
			list._cs.Add( 3072, "Antarctica - 80°S to 84°S, 120°E to 150°E (SU51-55)", 120, -84, 150, -80 );
			// 180 is used as an eastern edge, so a tile can end exactly on the antimeridian
			// without wrapping.
			list._cs.Add( 3073, "Antarctica - 80°S to 84°S, 150°E to 180° (SU56-60)", 150, -84, 180, -80 );
			// Tiles in the 84°S to 88°S band are 60° wide, and the first one starts at -180.
			list._cs.Add( 3074, "Antarctica - 84°S to 88°S, 180°W to 120°W (SV01-10)", -180, -88, -120, -84 );
			list._cs.Add( 3075, "Antarctica - 84°S to 88°S, 120°W to 60°W (SV11-20)", -120, -88, -60, -84 );
			list._cs.Add( 3076, "Antarctica - 84°S to 88°S, 60°W to 0°W (SV21-30)", -60, -88, 0, -84 );
			list._cs.Add( 3077, "Antarctica - 84°S to 88°S, 0°E to 60°E (SV31-40)", 0, -88, 60, -84 );
			list._cs.Add( 3078, "Antarctica - 84°S to 88°S, 60°E to 120°E (SV41-50)", 60, -88, 120, -84 );
			list._cs.Add( 3079, "Antarctica - 84°S to 88°S, 120°E to 180°E (SV51-60)", 120, -88, 180, -84 );
			// The polar cap spans the whole circle, -180 to 180, between -90 and -88.
			list._cs.Add( 3080, "Antarctica - 88°S to 90°S, 180°W to 180°E (SW01-60)", -180, -90, 180, -88 );
			// The named limit "north of 80°S" becomes the south bound -80. The other three bounds
			// are irregular decimals rather than round tile edges.
			list._cs.Add( 3081, "Antarctica - Transantarctic mountains north of 80°S", 149.83, -80, 174.01, -68.6 );
			list._cs.Add( 3204, "Antarctica - Deception Island", -60.89, -63.08, -60.35, -62.82 );
			list._cs.Add( 3205, "Antarctica - Camp McMurdo area", 165.73, -77.94, 167.43, -77.17 );
			// Here the west value 144.99 is greater than the east value -144.99. Read as a box
			// crossing the 180° meridian, it covers 35.01° on each side, 70.02° in all, and runs
			// from the pole at -90 up to -59.99.
			list._cs.Add( 3558, "Antarctica - Ross Sea Region", 144.99, -90, -144.99, -59.99 );
			list._cs.Add( 3592, "Antarctica - Darwin Glacier region", 145, -81, 169, -76 );
			list._cs.Add( 3853, "Antarctica - McMurdo Sound region", 153, -81, 173, -76 );
			list._cs.Add( 3854, "Antarctica - Borchgrevink Coast region", 157, -76, 173, -73 );
			// Most Arctic tiles add 0.01 to an east or north bound. "79°N" becomes 79.01 and "6°E"
			// becomes 6.01, so the stored box ends slightly beyond the named limit.
			list._cs.Add( 4033, "Arctic - 79°N to 67°N, 84°W to 6°E", -84, 67, 6.01, 79.01 );
			list._cs.Add( 4034, "Arctic - 79°N to 67°N, 12°W to 78°E", -12, 67, 78.01, 79.01 );
			// Minutes are converted to decimal degrees: 79°30' is 79.5. The upper edge, 84°30', is
			// stored as 84.51 rather than 84.5.
			list._cs.Add( 4036, "Arctic - 84°30'N to 79°30'N, 95°W to 55°W", -95, 79.5, -55, 84.51 );
			list._cs.Add( 4037, "Arctic - 79°N to 67°N, 60°E to 150°E", 60, 67, 150.01, 79.01 );
			// West 132 is greater than east -138, matching the name "132°E to 138°W". Read across
			// the antimeridian, the box is 48 + 42 = 90° wide.
			list._cs.Add( 4038, "Arctic - 79°N to 67°N, 132°E to 138°W", 132, 67, -138, 79.01 );
			list._cs.Add( 4039, "Arctic - 84°30'N to 79°30'N, 72°W to 32°W", -72, 79.5, -32, 84.51 );
			list._cs.Add( 4040, "Arctic - 71°N to 59°N, 156°W to 66°W", -156, 59, -66, 71 );
			list._cs.Add( 4041, "Arctic - 71°N to 59°N, 84°W to 6°E", -84, 59, 6, 71 );
			list._cs.Add( 4042, "Arctic - 71°N to 59°N, 12°W to 78°E", -12, 59, 78.01, 71 );
			list._cs.Add( 4043, "Arctic - 71°N to 59°N, 60°E to 150°E", 60, 59, 150.01, 71 );
			// 82°50' is 82.833…, stored as 82.83. 87°50' is 87.833…, stored as 87.84. The lower
			// edge is rounded down and the upper edge up.
			list._cs.Add( 4044, "Arctic - 87°50'N to 82°50'N, 180°W to 120°W", -180, 82.83, -120, 87.84 );
			list._cs.Add( 4045, "Arctic - 71°N to 59°N, 132°E to 138°W", 132, 59, -138, 71 );
			list._cs.Add( 4046, "Arctic - 84°30'N to 79°30'N, 32°W to 8°E", -32, 79.5, 8.01, 84.51 );
			list._cs.Add( 4047, "Arctic - 87°50'N to 82°50'N, 120°W to 60°W", -120, 82.83, -60, 87.84 );
			list._cs.Add( 4048, "Arctic - 87°50'N to 82°50'N, 60°W to 0°E", -60, 82.83, 0, 87.84 );
			list._cs.Add( 4049, "Arctic - 87°50'N to 82°50'N, 0°E to 60°E", 0, 82.83, 60.01, 87.84 );
			list._cs.Add( 4050, "Arctic - 87°50'N to 82°50'N, 60°E to 120°E", 60, 82.83, 120.01, 87.84 );
			// The north bound here is 87.83, not the 87.84 used by the other tiles in this band.
			list._cs.Add( 4051, "Arctic - 87°50'N to 82°50'N, 120°E to 180°E", 120, 82.83, 180, 87.83 );
			// The east bound -134.99 extends the named 135°W by 0.01 toward the west end of the
			// next tile.
			list._cs.Add( 4052, "Arctic - 84°30'N to 79°30'N, 174°W to 135°W", -174, 79.5, -134.99, 84.51 );
			list._cs.Add( 4053, "Arctic - 84°30'N to 79°30'N, 4°W to 36°E", -4, 79.5, 36.01, 84.51 );
			list._cs.Add( 4054, "Arctic - 84°30'N to 79°30'N, 33°E to 73°E", 33, 79.5, 73.01, 84.51 );
			list._cs.Add( 4055, "Arctic - 84°30'N to 79°30'N, 73°E to 113°E", 73, 79.5, 113.01, 84.51 );
			list._cs.Add( 4056, "Arctic - 84°30'N to 79°30'N, 113°E to 153°E", 113, 79.5, 153.01, 84.51 );
			// "146°E to 174°W" crosses the antimeridian: west 146 is greater than east -173.99.
			list._cs.Add( 4057, "Arctic - 84°30'N to 79°30'N, 146°E to 174°W", 146, 79.5, -173.99, 84.51 );
			// 76°10' is 76.166…, stored as 76.16, and 81°10' is stored as 81.17. This first tile's
			// west edge, -3.35, lies inside the named 4°W.
			list._cs.Add( 4058, "Arctic - 81°10'N to 76°10'N, 4°W to 38°E", -3.35, 76.16, 38, 81.17 );
			list._cs.Add( 4059, "Arctic - 81°10'N to 76°10'N, 35°E to 67°E", 34.99, 76.16, 67.01, 81.17 );
			list._cs.Add( 4060, "Arctic - 81°10'N to 76°10'N, 67°E to 98°E", 67, 76.16, 98.01, 81.17 );
			list._cs.Add( 4061, "Arctic - 81°10'N to 76°10'N, 98°E to 129°E", 98, 76.16, 129.01, 81.17 );
			list._cs.Add( 4062, "Arctic - 81°10'N to 76°10'N, 129°E to 160°E", 129, 76.16, 160.01, 81.17 );
			// Another wrap-around tile: 160 east to -168.99, 40.01° wide across 180°.
			list._cs.Add( 4063, "Arctic - 81°10'N to 76°10'N, 160°E to 169°W", 160, 76.16, -168.99, 81.17 );
			list._cs.Add( 4064, "Arctic - 81°10'N to 76°10'N, 169°W to 138°W", -169, 76.16, -138, 81.17 );
			list._cs.Add( 4065, "Arctic - 81°10'N to 76°10'N, 144°W to 114°W", -144, 76.16, -114, 81.17 );
			list._cs.Add( 4070, "Arctic - 81°10'N to 76°10'N, 114°W to 84°W", -114, 76.16, -84, 81.17 );
			list._cs.Add( 4071, "Arctic - 81°10'N to 76°10'N, 84°W to 54°W", -84, 76.16, -54, 81.17 );
			// The "Canada east of 84°W" tile shares the south, north and west bounds of code 4071.
			// Its east edge, -64.78, replaces the round -54.
			list._cs.Add( 4072, "Arctic - 81°10'N to 76°10'N, Canada east of 84°W", -84, 76.16, -64.78, 81.17 );
			// The "Greenland west of 54°W" tile keeps the east edge -54 of code 4071 but starts at
			// -75 instead of -84.
			list._cs.Add( 4073, "Arctic - 81°10'N to 76°10'N, Greenland west of 54°W", -75, 76.16, -54, 81.17 );
			list._cs.Add( 4074, "Arctic - 81°10'N to 76°10'N, 54°W to 24°W", -54, 76.16, -24, 81.17 );
			// The east bound is 1.89, not the 3 in the name.
			list._cs.Add( 4075, "Arctic - 81°10'N to 76°10'N, 24°W to 3°E", -24, 76.16, 1.89, 81.17 );
			// Latitudes for the 72°50'N to 77°50'N band are stored as 72.83 and 77.84, the same
			// outward rounding as the other minute-based bands.
			list._cs.Add( 4076, "Arctic - 77°50'N to 72°50'N, 169°W to 141°W", -169, 72.83, -141, 77.84 );
			list._cs.Add( 4077, "Arctic - 77°50'N to 72°50'N, 141°W to 116°W", -141, 72.83, -116, 77.84 );
			list._cs.Add( 4078, "Arctic - 77°50'N to 72°50'N, 116°W to 91°W", -116, 72.83, -91, 77.84 );
			list._cs.Add( 4079, "Arctic - 77°50'N to 72°50'N, 91°W to 67°W", -91, 72.83, -67, 77.84 );
			// The named "76°W to 51°W" overlaps the previous tile, which ends at -67. Entries are
			// not required to tile without overlap.
			list._cs.Add( 4080, "Arctic - 77°50'N to 72°50'N, 76°W to 51°W", -76, 72.83, -51, 77.84 );
			list._cs.Add( 4081, "Arctic - 77°50'N to 72°50'N, 51°W to 26°W", -51, 72.83, -26, 77.84 );
		}

		/// <summary>
		/// Continues the Arctic 72°50'N to 77°50'N band straight on from code 4081, then adds
		/// Argentina, Armenia, Aruba, Asia and Australasia entries. This run is not in code order:
		/// the 4500s come before 1034.
		/// </summary>
		internal static void F51y( ref DRAROVEL_CSAreaList.AreaListTarget list )
		{
			list._cs.Add( 4082, "Arctic - 77°50'N to 72°50'N, 26°W to 2°W", -26, 72.83, -2, 77.84 );
			list._cs.Add( 4083, "Arctic - 77°50'N to 72°50'N, 2°W to 22°E", -2, 72.83, 22.01, 77.84 );
			list._cs.Add( 4084, "Arctic - 77°50'N to 72°50'N, 22°E to 46°E", 22, 72.83, 46.01, 77.84 );
			list._cs.Add( 4085, "Arctic - 77°50'N to 72°50'N, 46°E to 70°E", 46, 72.83, 70.01, 77.84 );
			list._cs.Add( 4086, "Arctic - 77°50'N to 72°50'N, 70°E to 94°E", 70, 72.83, 94.01, 77.84 );
			list._cs.Add( 4087, "Arctic - 77°50'N to 72°50'N, 94°E to 118°E", 94, 72.83, 118.01, 77.84 );
			list._cs.Add( 4088, "Arctic - 77°50'N to 72°50'N, 118°E to 142°E", 118, 72.83, 142.01, 77.84 );
			list._cs.Add( 4089, "Arctic - 77°50'N to 72°50'N, 142°E to 166°E", 142, 72.83, 166.01, 77.84 );
			// The tile crosses 180°: west 166, east -168.99.
			list._cs.Add( 4090, "Arctic - 77°50'N to 72°50'N, 166°E to 169°W", 166, 72.83, -168.99, 77.84 );
			// In the 69°30'N to 74°30'N band the south bound is 69.5 exactly and the north bound
			// 74.51.
			list._cs.Add( 4091, "Arctic - 74°30'N to 69°30'N, 4°E to 24°E", 4, 69.5, 24.01, 74.51 );
			list._cs.Add( 4092, "Arctic - 74°30'N to 69°30'N, 24°E to 44°E", 24, 69.5, 44.01, 74.51 );
			list._cs.Add( 4093, "Arctic - 74°30'N to 69°30'N, 44°E to 64°E", 44, 69.5, 64.01, 74.51 );
			list._cs.Add( 4094, "Arctic - 74°30'N to 69°30'N, 64°E to 85°E", 64, 69.5, 85.01, 74.51 );
			list._cs.Add( 4095, "Arctic - 74°30'N to 69°30'N, 85°E to 106°E", 85, 69.5, 106.01, 74.51 );
			list._cs.Add( 4096, "Arctic - 74°30'N to 69°30'N, 106°E to 127°E", 106, 69.5, 127.01, 74.51 );
			// The east bound 148 has no extra 0.01, unlike its neighbours in this band.
			list._cs.Add( 4097, "Arctic - 74°30'N to 69°30'N, 127°E to 148°E", 127, 69.5, 148, 74.51 );
			list._cs.Add( 4098, "Arctic - 74°30'N to 69°30'N, 148°E to 169°E", 148, 69.5, 169.01, 74.51 );
			// "169°E to 169°W" is stored as 169 to -169, an 11° + 11° = 22° box across the
			// antimeridian.
			list._cs.Add( 4099, "Arctic - 74°30'N to 69°30'N, 169°E to 169°W", 169, 69.5, -169, 74.51 );
			// Western tiles in this band overlap by 4°: this one ends at -153 while the next
			// starts at -157.
			list._cs.Add( 4100, "Arctic - 74°30'N to 69°30'N, 173°W to 153°W", -173, 69.5, -153, 74.51 );
			list._cs.Add( 4101, "Arctic - 74°30'N to 69°30'N, 157°W to 137°W", -157, 69.5, -137, 74.51 );
			list._cs.Add( 4102, "Arctic - 74°30'N to 69°30'N, 141°W to 121°W", -141, 69.5, -121, 74.51 );
			list._cs.Add( 4103, "Arctic - 74°30'N to 69°30'N, 121°W to 101°W", -121, 69.5, -101, 74.51 );
			list._cs.Add( 4104, "Arctic - 74°30'N to 69°30'N, 101°W to 81°W", -101, 69.5, -81, 74.51 );
			list._cs.Add( 4105, "Arctic - 74°30'N to 69°30'N, 81°W to 61°W", -81, 69.5, -61, 74.51 );
			// Bounds -71.89 and 69.48 differ slightly from the round 72°W and 69°30'N in the name.
			list._cs.Add( 4106, "Arctic - 74°30'N to 69°30'N, 72°W to 52°W", -71.89, 69.48, -51.99, 74.51 );
			list._cs.Add( 4107, "Arctic - 74°30'N to 69°30'N, 52°W to 32°W", -52, 69.5, -32, 74.51 );
			list._cs.Add( 4108, "Arctic - 74°30'N to 69°30'N, 32°W to 12°W", -32, 69.5, -12, 74.51 );
			list._cs.Add( 4109, "Arctic - 74°30'N to 69°30'N, 15°W to 5°E", -15, 69.5, 5.01, 74.51 );
			// The 66°10'N to 71°10'N band uses 66.16 and 71.17, rounded outward as in the 76°10'N
			// band.
			list._cs.Add( 4110, "Arctic - 71°10'N to 66°10'N, 174°W to 156°W", -174, 66.16, -156, 71.17 );
			list._cs.Add( 4111, "Arctic - 71°10'N to 66°10'N, 156°W to 138°W", -156, 66.16, -138, 71.17 );
			list._cs.Add( 4112, "Arctic - 71°10'N to 66°10'N, 141°W to 122°W", -141, 66.16, -122, 71.17 );
			list._cs.Add( 4113, "Arctic - 71°10'N to 66°10'N, 122°W to 103°W", -122, 66.16, -103, 71.17 );
			list._cs.Add( 4114, "Arctic - 71°10'N to 66°10'N, 103°W to 84°W", -103, 66.16, -84, 71.17 );
			list._cs.Add( 4115, "Arctic - 71°10'N to 66°10'N, 84°W to 65°W", -84, 66.16, -65, 71.17 );
			list._cs.Add( 4116, "Arctic - 71°10'N to 66°10'N, 65°W to 47°W", -65, 66.16, -47, 71.17 );
			list._cs.Add( 4117, "Arctic - 71°10'N to 66°10'N, 47°W to 29°W", -47, 66.16, -29, 71.17 );
			list._cs.Add( 4118, "Arctic - 71°10'N to 66°10'N, 29°W to 11°W", -29, 66.16, -11, 71.17 );
			// Code 4563 is the parent box. Codes 4564 and 4565 below lie inside it, split at
			// 70.5°W and 67.5°W, with south and north bounds narrowed to the land actually
			// covered.
			list._cs.Add( 4563, "Argentina - 42.5°S to 50.3°S", -73.59, -50.34, -65.47, -42.49 );
			list._cs.Add( 4564, "Argentina - 42.5°S to 50.3°S and west of 70.5°W", -73.59, -50.34, -70.5, -44.94 );
			list._cs.Add( 4565, "Argentina - 42.5°S to 50.3°S and east of 67.5°W", -67.5, -49.05, -65.47, -43.58 );
			list._cs.Add( 4572, "Argentina - 44°S to 47.5°S", -72.36, -47.5, -63.24, -43.99 );
			// A narrow longitude strip, 3.01° wide (-67.5 to -64.49), still runs about 27°
			// north–south.
			list._cs.Add( 4578, "Argentina - 67.5°W to 64.5°W mainland onshore", -67.5, -49.05, -64.49, -21.78 );
			list._cs.Add( 4579, "Argentina - 64.5°W to 61.5°W mainland onshore", -64.5, -43.14, -61.49, -21.99 );

			list._cs.Add( 1034, "Armenia", 43.45, 38.84, 46.63, 41.3 );
			list._cs.Add( 1035, "Aruba", -70.42, 12.14, -69.31, 15.42 );
			list._cs.Add( 1265, "Argentina - Comodoro Rivadavia", -69.5, -46.7, -67.1, -45.19 );
			list._cs.Add( 1272, "Asia - Middle East - Bahrain, Kuwait and Saudi Arabia", 34.51, 16.37, 55.67, 32.16 );
			list._cs.Add( 1291, "Asia - FSU - Caspian Sea", 46.95, 37.35, 53.93, 46.97 );
			list._cs.Add( 1292, "Argentina - Neuquen province", -71.96, -41.1, -68.01, -36.14 );
			list._cs.Add( 1302, "Asia - Cambodia and Vietnam - mainland", 102.14, 8.33, 109.53, 23.4 );
			list._cs.Add( 1304, "Asia - Myanmar and Thailand onshore", 92.2, 5.63, 105.64, 28.55 );
			// Codes 1307 and 1308 carry the same name and identical bounds. Only the code tells
			// them apart.
			list._cs.Add( 1307, "Asia - Bangladesh; India; Myanmar; Pakistan - onshore", 60.86, 8.02, 101.17, 37.07 );
			list._cs.Add( 1308, "Asia - Bangladesh; India; Myanmar; Pakistan - onshore", 60.86, 8.02, 101.17, 37.07 );
			list._cs.Add( 1309, "Asia - Malaysia (west) and Singapore", 99.59, 1.13, 104.6, 6.72 );
			list._cs.Add( 1351, "Asia - Middle East - Qatar offshore and UAE", 50.55, 22.63, 57.13, 27.05 );
			list._cs.Add( 1356, "Asia - Middle East - Israel, Jordan and Palestine onshore", 34.17, 29.18, 39.31, 33.38 );
			list._cs.Add( 1362, "Asia - Brunei and East Malaysia", 109.31, 0.85, 119.61, 7.67 );
			// The FSU onshore strips are each exactly 3° wide and share their edges: 52.5 ends
			// 2663 and starts 2664. Their north bounds reach up to 81.91.
			list._cs.Add( 2663, "Asia - FSU - 49.5°E to 52.5°E onshore", 49.5, 37.66, 52.5, 81.22 );
			list._cs.Add( 2664, "Asia - FSU - 52.5°E to 55.5°E onshore", 52.5, 37.33, 55.5, 81.41 );
			list._cs.Add( 2665, "Asia - FSU - 55.5°E to 58.5°E onshore", 55.5, 37.64, 58.5, 81.89 );
			list._cs.Add( 2666, "Asia - FSU - 58.5°E to 61.5°E onshore", 58.5, 35.51, 61.5, 81.91 );
			list._cs.Add( 2667, "Asia - FSU - 61.5°E to 64.5°E onshore", 61.5, 35.14, 64.5, 81.77 );
			list._cs.Add( 2668, "Asia - FSU - 64.5°E to 67.5°E onshore", 64.5, 36.27, 67.5, 81.25 );
			list._cs.Add( 2669, "Asia - FSU - 67.5°E to 70.5°E onshore", 67.5, 36.93, 70.5, 77.07 );
			list._cs.Add( 2670, "Asia - FSU - 70.5°E to 73.5°E onshore", 70.5, 36.67, 73.5, 73.57 );
			list._cs.Add( 2671, "Asia - FSU - 73.5°E to 76.5°E onshore", 73.5, 37.22, 76.5, 79.71 );
			list._cs.Add( 2672, "Asia - FSU - 76.5°E to 79.5°E onshore", 76.5, 40.44, 79.5, 81.03 );
			list._cs.Add( 2673, "Asia - FSU - 79.5°E to 82.5°E onshore", 79.5, 41.82, 82.5, 81.03 );
			list._cs.Add( 2674, "Asia - FSU - 82.5°E to 85.5°E onshore", 82.5, 45.11, 85.5, 77.56 );
			list._cs.Add( 2675, "Asia - FSU - 85.5°E to 88.5°E onshore", 85.5, 47.05, 88.5, 77.16 );
			// The CS63 zone boxes overlap by 0.01°: A1 ends at 43.04 and A2 starts at 43.03.
			list._cs.Add( 2772, "Asia - FSU - CS63 zone A1", 39.99, 41.37, 43.04, 43.59 );
			list._cs.Add( 2773, "Asia - FSU - CS63 zone A2", 43.03, 38.87, 46.04, 43.05 );
			list._cs.Add( 2774, "Asia - FSU - CS63 zone A3", 46.03, 38.38, 49.04, 42.1 );
			list._cs.Add( 2775, "Asia - FSU - CS63 zone A4", 49.03, 37.89, 51.73, 42.59 );
			list._cs.Add( 2776, "Asia - FSU - CS63 zone K2", 49.26, 41.15, 52.27, 51.77 );
			list._cs.Add( 2777, "Asia - FSU - CS63 zone K3", 52.26, 41.46, 55.27, 51.79 );
			list._cs.Add( 2778, "Asia - FSU - CS63 zone K4", 55.26, 41.26, 58.27, 51.14 );
			list._cs.Add( 2876, "Asia - Middle East - Iraq-Kuwait boundary", 46.36, 29.06, 48.61, 30.32 );
			list._cs.Add( 2896, "Asia - Middle East - Israel, Palestine Territory, Turkey - offshore", 28.03, 31.35, 41.47, 43.45 );
			// `Add` returns the new entry, so `MarkDeprecated(true)` can be chained onto it. The
			// area is still added to the list, but flagged as deprecated.
			list._cs.Add( 2897, "Asia - Middle East - Israel and Palestine Territory offshore", 33.5, 31.33, 35.1, 33.1 ).MarkDeprecated( true );
			list._cs.Add( 3215, "Argentina - mainland onshore", -73.59, -52.43, -53.65, -21.78 );
			list._cs.Add( 3216, "Aruba - onshore", -70.11, 12.36, -69.82, 12.68 );
			// The second of two entries in this file flagged deprecated at load time. The others
			// are added without a flag.
			list._cs.Add( 3386, "Asia - Middle East - Iraq and Kuwait 42°E to 48°E", 42, 28.53, 48, 37.39 ).MarkDeprecated( true );
			list._cs.Add( 3390, "Asia - Middle East -SE Iraq and SW Iran", 44.3, 29.06, 51.06, 33.5 );
			list._cs.Add( 3713, "Asia - Korea N and S - west of 126°E", 124.27, 33.99, 126, 40.9 );
			list._cs.Add( 3716, "Asia - Korea N and S - 126°E to 128°E", 126, 33.14, 128, 41.8 );
			list._cs.Add( 3726, "Asia - Korea N and S - 128°E to 130°E", 128, 34.49, 130, 43.01 );
			list._cs.Add( 3727, "Asia - Korea N and S - east of 130°E", 130, 37.39, 131.01, 42.98 );
			// Same west, east and north as code 3215. The south bound moves from -52.43 to -54.93
			// to take in the offshore area named "TdF".
			list._cs.Add( 3843, "Argentina - mainland onshore and offshore TdF", -73.59, -54.93, -53.65, -21.78 );
			list._cs.Add( 4007, "Asia - Cambodia and Vietnam - onshore & Cuu Long basin", 102.14, 7.99, 110, 23.4 );
			// A 6° longitude strip that reaches down to -59.39, far south of its northern edge at
			// -25.94.
			list._cs.Add( 4175, "Australasia - Australia and Norfolk Island - 162°E to 168°E", 162, -59.39, 168, -25.94 );
			list._cs.Add( 4176, "Australasia - Australia and Christmas Island - 108°E to 114°E", 108, -37.84, 114.01, -10.72 );
			// West 102.14 and east 108.01: the box stops 0.01 past the 108°E edge where code 4176
			// begins.
			list._cs.Add( 4191, "Australasia - Australia and Christmas Island - west of 108°E", 102.14, -34.68, 108.01, -8.87 );
			list._cs.Add( 4223, "Asia - Malaysia (west including SCS) and Singapore", 99.59, 1.13, 105.82, 7.81 );
			list._cs.Add( 4238, "Asia - Middle East - Iraq and SW Iran", 38.79, 29.06, 51.06, 37.39 );
			list._cs.Add( 4561, "Argentina - Mendoza - Cuyo basin", -69.4, -36.37, -66.42, -31.96 );
			// Code 4562 encloses code 4561 above: -72.14 ≤ -69.4 and -65.86 ≥ -66.42 in longitude,
			// -43.41 ≤ -36.37 and -31.91 ≥ -31.96 in latitude.
			list._cs.Add( 4562, "Argentina - Mendoza and Neuquen", -72.14, -43.41, -65.86, -31.91 );
			// Codes 4570 and 4571 divide this box at -70.5. 4571 keeps the full south bound
			// -52.43, while 4570 stops at -52, so their union matches the parent's bounds.
			list._cs.Add( 4569, "Argentina - south Santa Cruz", -73.28, -52.43, -68.3, -50.33 );
			list._cs.Add( 4570, "Argentina - south Santa Cruz west of 70.5°W", -73.28, -52, -70.5, -50.33 );
			list._cs.Add( 4571, "Argentina - south Santa Cruz east of 70.5°W", -70.5, -52.43, -68.3, -50.33 );
		}
	}
}
