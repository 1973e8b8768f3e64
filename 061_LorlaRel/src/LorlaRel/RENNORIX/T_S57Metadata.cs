/*
 * Builds two in-memory lookup tables and fills them with fixed data: one maps an integer
 * object-class code to a record with a code, a six-character acronym, a description and two small
 * integers, and the other maps an integer attribute code to a record with a code, an acronym and a
 * one-character kind. The instance constructor runs the bootstrap step, creates both dictionaries
 * and only then calls initS57Metadata, because every entry is written with Add on those fields.
 * Each entry is a new record made by cqa or cqb. doDestroy frees every record before it clears and
 * frees its dictionary. The static constructor runs a token digest check before the type can be
 * used.
 */
using System;
using System.Collections.Generic;
using System.Runtime;
using LorlaRel.RTL;
using static LorlaRel.RTL.__Global;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Container for embedded S57 codelists and metadata.
	/// </summary>
	internal class T_S57Metadata : DRAROVEL_Object
	{

		/// <summary>
		/// Object-class table keyed by integer code. For most entries the key equals the record's
		/// ic, but keys 17000 to 17034 hold copies whose ic is a smaller code; key 17000, for
		/// example, holds ic 3, ACHBRT. So code lookups and the ic field must not be assumed to
		/// agree.
		/// </summary>
		internal TDictionary<Int32, T_S57ObjectClass> lstOC ;
		/// <summary>
		/// Attribute table keyed by integer code. In every entry added by initS57Metadata the key
		/// equals the record's ai. The codes are not contiguous: 190 to 299 and 17013 to 17049 are
		/// among the gaps, and looking up such a code finds nothing.
		/// </summary>
		internal TDictionary<Int32, T_S57Attr> lstAT ;


		/// <summary>
		/// Fills both tables from literal data. It expects lstOC and lstAT to be already created,
		/// which the constructor does just before calling it. It checks nothing for repeated keys,
		/// so what a second Add with an existing key does is up to TDictionary. Object classes are
		/// added in the order their keys would sort as text (1, 10, 100, 1003, 101, ...), and
		/// attributes are added in numeric order. This order only matters for code that depends on
		/// insertion order.
		/// </summary>
		internal void initS57Metadata() {
				// Arguments to cqa, in order: the code stored as ic, the acronym, the description,
				// then the two integers stored as gt and dp. Here key 1 is given code 1, ADMARE,
				// gt 3 and dp 2. Across the whole list gt lies in 0 to 3 and dp in 0 to 8.
				lstOC.Add(1,  cqa(1, "ADMARE", "Administration area (Named)", 3, 2) ) ;
				lstOC.Add(10, cqa(10, "BERTHS", "Berth", 3, 3) ) ;
				lstOC.Add(100, cqa(100, "RADRNG", "Radar range", 3, 3) ) ;
				lstOC.Add(1003, cqa(1003, "ACHPNT", "Anchor", 1, 8) ) ;
				lstOC.Add(101, cqa(101, "RADRFL", "Radar reflector", 1, 6) ) ;
				lstOC.Add(1012, cqa(1012, "BUIREL", "Building, religous", 1, 6) ) ;
				lstOC.Add(102, cqa(102, "RADSTA", "Radar station", 1, 5) ) ;
				lstOC.Add(1027, cqa(1027, "CHNWIR", "Chain/Wire", 2, 5) ) ;
				lstOC.Add(103, cqa(103, "RTPBCN", "Radar transponder beacon", 1, 6) ) ;
				lstOC.Add(104, cqa(104, "RDOCAL", "Radio calling-in point", 2, 6) ) ;
				lstOC.Add(105, cqa(105, "RDOSTA", "Radio station", 1, 4) ) ;
				lstOC.Add(106, cqa(106, "RAILWY", "Railway", 2, 4) ) ;
				lstOC.Add(107, cqa(107, "RAPIDS", "Rapids", 3, 3) ) ;
				// The acronym is kept exactly as written, including its leading underscore and
				// lower case, so any lookup by acronym has to match that spelling.
				lstOC.Add(1075, cqa(1075, "_extgn", "Light, extinguished", 1, 8) ) ;
				lstOC.Add(108, cqa(108, "RCRTCL", "Recommended route centerline", 2, 6) ) ;
				lstOC.Add(1083, cqa(1083, "MONUMT", "Monument", 1, 6) ) ;
				lstOC.Add(109, cqa(109, "RECTRC", "Recommended track", 3, 6) ) ;
				lstOC.Add(11, cqa(11, "BRIDGE", "Bridge", 3, 8) ) ;
				lstOC.Add(110, cqa(110, "RCTLPT", "Recommended Traffic Lane Part", 3, 4) ) ;
				lstOC.Add(111, cqa(111, "RSCSTA", "Rescue station", 1, 7) ) ;
				lstOC.Add(112, cqa(112, "RESARE", "Restricted area", 3, 5) ) ;
				lstOC.Add(113, cqa(113, "RETRFL", "Retro-reflector", 1, 6) ) ;
				lstOC.Add(114, cqa(114, "RIVERS", "River", 3, 2) ) ;
				lstOC.Add(1144, cqa(1144, "TOWERS", "Tower", 1, 6) ) ;
				lstOC.Add(115, cqa(115, "RIVBNK", "River bank", 2, 0) ) ;
				lstOC.Add(1159, cqa(1159, "ZEMCNT", "Zero meter contour", 2, 5) ) ;
				lstOC.Add(116, cqa(116, "ROADWY", "Road", 3, 4) ) ;
				lstOC.Add(117, cqa(117, "RUNWAY", "Runway", 3, 5) ) ;
				lstOC.Add(118, cqa(118, "SNDWAV", "Sand waves", 3, 4) ) ;
				lstOC.Add(119, cqa(119, "SEAARE", "Sea area / named water area", 3, 0) ) ;
				lstOC.Add(12, cqa(12, "BUISGL", "Building, single", 3, 4) ) ;
				lstOC.Add(120, cqa(120, "SPLARE", "Sea-plane landing area", 3, 4) ) ;
				lstOC.Add(121, cqa(121, "SBDARE", "Seabed area", 3, 3) ) ;
				lstOC.Add(122, cqa(122, "SLCONS", "Shoreline Construction", 3, 7) ) ;
				lstOC.Add(123, cqa(123, "SISTAT", "Signal station, traffic", 1, 7) ) ;
				lstOC.Add(124, cqa(124, "SISTAW", "Signal station, warning", 1, 7) ) ;
				lstOC.Add(125, cqa(125, "SILTNK", "Silo / tank", 3, 4) ) ;
				lstOC.Add(126, cqa(126, "SLOTOP", "Slope topline", 2, 4) ) ;
				lstOC.Add(127, cqa(127, "SLOGRD", "Sloping ground", 3, 3) ) ;
				lstOC.Add(128, cqa(128, "SMCFAC", "Small craft facility", 3, 4) ) ;
				lstOC.Add(129, cqa(129, "SOUNDG", "Sounding", 1, 6) ) ;
				lstOC.Add(13, cqa(13, "BUAARE", "Built-up area", 3, 3) ) ;
				lstOC.Add(130, cqa(130, "SPRING", "Spring", 1, 4) ) ;
				// Some entries have gt 0 and dp 0, such as this one, the 400 to 402 group and
				// several 17050+ entries. In the data shown, every entry with gt 0 also has dp 0.
				lstOC.Add(131, cqa(131, "SQUARE", "Square", 0, 0) ) ;
				lstOC.Add(132, cqa(132, "STSLNE", "Straight territorial sea baseline", 2, 3) ) ;
				lstOC.Add(133, cqa(133, "SUBTLN", "Submarine transit lane", 3, 4) ) ;
				lstOC.Add(134, cqa(134, "SWPARE", "Swept Area", 3, 4) ) ;
				lstOC.Add(135, cqa(135, "TESARE", "Territorial sea area", 3, 2) ) ;
				lstOC.Add(136, cqa(136, "TS_PRH", "Tidal stream - harmonic prediction", 3, 2) ) ;
				lstOC.Add(137, cqa(137, "TS_PNH", "Tidal stream - non-harmonic prediction", 3, 2) ) ;
				lstOC.Add(138, cqa(138, "TS_PAD", "Tidal stream panel data", 3, 2) ) ;
				lstOC.Add(139, cqa(139, "TS_TIS", "Tidal stream - time series", 3, 2) ) ;
				lstOC.Add(14, cqa(14, "BOYCAR", "Buoy, cardinal", 1, 8) ) ;
				lstOC.Add(140, cqa(140, "T_HMON", "Tide - harmonic prediction", 3, 2) ) ;
				lstOC.Add(141, cqa(141, "T_NHMN", "Tide - non-harmonic prediction", 3, 2) ) ;
				lstOC.Add(142, cqa(142, "T_TIMS", "Tidal stream - time series", 3, 2) ) ;
				lstOC.Add(143, cqa(143, "TIDEWY", "Tideway", 3, 7) ) ;
				lstOC.Add(144, cqa(144, "TOPMAR", "Top mark", 1, 4) ) ;
				lstOC.Add(145, cqa(145, "TSELNE", "Traffic Separation Line", 2, 8) ) ;
				lstOC.Add(146, cqa(146, "TSSBND", "Traffic Separation Scheme  Boundary", 2, 7) ) ;
				lstOC.Add(147, cqa(147, "TSSCRS", "Traffic Separation Scheme Crossing", 3, 6) ) ;
				lstOC.Add(148, cqa(148, "TSSLPT", "Traffic Separation Scheme  Lane part", 3, 6) ) ;
				lstOC.Add(149, cqa(149, "TSSRON", "Traffic Separation Scheme  Roundabout", 3, 6) ) ;
				lstOC.Add(15, cqa(15, "BOYINB", "Buoy, installation", 1, 8) ) ;
				lstOC.Add(150, cqa(150, "TSEZNE", "Traffic Separation Zone", 3, 4) ) ;
				lstOC.Add(151, cqa(151, "TUNNEL", "Tunnel", 3, 4) ) ;
				lstOC.Add(152, cqa(152, "TWRTPT", "Two-way route  part", 3, 4) ) ;
				lstOC.Add(153, cqa(153, "UWTROC", "Underwater rock / awash rock", 1, 4) ) ;
				lstOC.Add(154, cqa(154, "UNSARE", "Unsurveyed area", 3, 0) ) ;
				lstOC.Add(155, cqa(155, "VEGATN", "Vegetation", 3, 3) ) ;
				lstOC.Add(156, cqa(156, "WATTUR", "Water turbulence", 3, 4) ) ;
				lstOC.Add(157, cqa(157, "WATFAL", "Waterfall", 2, 3) ) ;
				lstOC.Add(158, cqa(158, "WEDKLP", "Weed/Kelp", 3, 3) ) ;
				lstOC.Add(159, cqa(159, "WRECKS", "Wreck", 3, 4) ) ;
				lstOC.Add(16, cqa(16, "BOYISD", "Buoy, isolated danger", 1, 8) ) ;
				lstOC.Add(160, cqa(160, "TS_FEB", "Tidal stream - flood/ebb", 3, 4) ) ;
				lstOC.Add(17, cqa(17, "BOYLAT", "Buoy, lateral", 1, 8) ) ;
				// Keys 17000 to 17034 hold records that repeat earlier entries under a second key.
				// Key 17000 holds ic 3 and the same fields as key 3, and key 17001 mirrors key 4.
				// Because each call to cqa makes a new record, these are separate objects from the
				// originals, not shared references.
				lstOC.Add(17000, cqa(3, "ACHBRT", "Anchor berth", 3, 5) ) ;
				lstOC.Add(17001, cqa(4, "ACHARE", "Anchorage area", 3, 3) ) ;
				lstOC.Add(17002, cqa(24, "CANBNK", "Canal bank", 2, 0) ) ;
				lstOC.Add(17003, cqa(42, "DEPARE", "Depth area", 3, 1) ) ;
				lstOC.Add(17004, cqa(44, "DISMAR", "Distance mark", 1, 7) ) ;
				// The mirroring is not one-to-one with the low codes. Key 17005 repeats code 112
				// and key 17018 repeats code 306, so the offset from the base code differs for
				// each entry and cannot be computed from the key.
				lstOC.Add(17005, cqa(112, "RESARE", "Restricted area", 3, 5) ) ;
				lstOC.Add(17006, cqa(115, "RIVBNK", "River bank", 2, 0) ) ;
				lstOC.Add(17007, cqa(123, "SISTAT", "Signal station, traffic", 1, 7) ) ;
				lstOC.Add(17008, cqa(124, "SISTAW", "Signal station, warning", 1, 7) ) ;
				lstOC.Add(17009, cqa(144, "TOPMAR", "Top mark", 1, 4) ) ;
				lstOC.Add(17010, cqa(10, "BERTHS", "Berth", 3, 3) ) ;
				lstOC.Add(17011, cqa(11, "BRIDGE", "Bridge", 3, 8) ) ;
				lstOC.Add(17012, cqa(21, "CBLOHD", "Cable, overhead", 2, 8) ) ;
				lstOC.Add(17013, cqa(53, "FERYRT", "Ferry route", 3, 3) ) ;
				lstOC.Add(17014, cqa(63, "HRBARE", "Harbour area (administrative)", 3, 2) ) ;
				lstOC.Add(17015, cqa(64, "HRBFAC", "Harbour facility", 3, 4) ) ;
				lstOC.Add(17016, cqa(79, "LOKBSN", "Lock basin", 3, 2) ) ;
				lstOC.Add(17017, cqa(104, "RDOCAL", "Radio calling-in point", 2, 6) ) ;
				lstOC.Add(17018, cqa(306, "M_NSYS", "Navigational system of marks", 3, 4) ) ;
				lstOC.Add(17019, cqa(36, "CURENT", "Current - non - gravitational", 1, 5) ) ;
				lstOC.Add(17020, cqa(65, "HULKES", "Hulk", 3, 5) ) ;
				lstOC.Add(17021, cqa(95, "PONTON", "Pontoon", 3, 5) ) ;
				lstOC.Add(17022, cqa(309, "M_SDAT", "Sounding datum", 3, 0) ) ;
				lstOC.Add(17023, cqa(312, "M_VDAT", "Vertical datum of data", 3, 0) ) ;
				lstOC.Add(17024, cqa(93, "PIPOHD", "Pipeline, overhead", 2, 8) ) ;
				lstOC.Add(17025, cqa(57, "FLODOC", "Floating dock", 3, 5) ) ;
				// Key 17026 is skipped in this range, so a lookup for 17026 finds no object class.
				lstOC.Add(17027, cqa(28, "CHKPNT", "Checkpoint", 3, 4) ) ;
				lstOC.Add(17028, cqa(7, "BCNLAT", "Beacon, lateral", 1, 8) ) ;
				lstOC.Add(17029, cqa(17, "BOYLAT", "Buoy, lateral", 1, 8) ) ;
				lstOC.Add(17030, cqa(35, "CRANES", "Crane", 3, 4) ) ;
				lstOC.Add(17031, cqa(61, "GATCON", "Gate", 3, 8) ) ;
				lstOC.Add(17032, cqa(122, "SLCONS", "Shoreline Construction", 3, 7) ) ;
				lstOC.Add(17033, cqa(153, "UWTROC", "Underwater rock / awash rock", 1, 4) ) ;
				lstOC.Add(17034, cqa(34, "CONVYR", "Conveyor", 3, 8) ) ;
				// From 17050 onward each key equals its own ic and the acronyms are lower case.
				// They are separate codes, not copies of lower entries.
				lstOC.Add(17050, cqa(17050, "notmrk", "Notice mark", 1, 8) ) ;
				lstOC.Add(17051, cqa(17051, "wtwaxs", "waterway axis", 2, 3) ) ;
				lstOC.Add(17052, cqa(17052, "wtwprf", "waterway profile", 2, 3) ) ;
				lstOC.Add(17053, cqa(17053, "brgare", "Bridge area", 0, 0) ) ;
				lstOC.Add(17054, cqa(17054, "bunsta", "Bunker station", 3, 6) ) ;
				lstOC.Add(17055, cqa(17055, "comare", "Communication area", 0, 0) ) ;
				lstOC.Add(17056, cqa(17056, "hrbbsn", "Harbour basin", 3, 2) ) ;
				lstOC.Add(17057, cqa(17057, "lokare", "Lock area", 0, 0) ) ;
				lstOC.Add(17058, cqa(17058, "lkbspt", "Lock basin part", 3, 2) ) ;
				lstOC.Add(17059, cqa(17059, "prtare", "port area", 0, 0) ) ;
				lstOC.Add(17060, cqa(17060, "bcnwtw", "Beacon water-way", 1, 0) ) ;
				lstOC.Add(17061, cqa(17061, "boywtw", "Buoy water-way", 1, 0) ) ;
				lstOC.Add(17062, cqa(17062, "refdmp", "refuse dump", 1, 7) ) ;
				lstOC.Add(17063, cqa(17063, "rtplpt", "Route planning point", 0, 0) ) ;
				lstOC.Add(17064, cqa(17064, "termnl", "terminal", 3, 0) ) ;
				lstOC.Add(17065, cqa(17065, "trnbsn", "turning basin", 3, 3) ) ;
				lstOC.Add(17066, cqa(17066, "wtware", "Waterway area", 0, 0) ) ;
				lstOC.Add(17067, cqa(17067, "wtwgag", "Waterway gauge", 1, 7) ) ;
				lstOC.Add(17068, cqa(17068, "tisdge", "Time Schedule - in general", 0, 0) ) ;
				lstOC.Add(17069, cqa(17069, "vehtrf", "Vehicle transfer", 3, 6) ) ;
				lstOC.Add(17070, cqa(17070, "excnst", "Exceptional navigation strcuture", 3, 6) ) ;
				lstOC.Add(18, cqa(18, "BOYSAW", "Buoy, safe water", 1, 8) ) ;
				// Keys 18001 and 18002 are object classes with gt 0 and dp 0. The attribute table
				// also has keys 18001 and 18002, but the two dictionaries are independent, so the
				// same number can name different things in each.
				lstOC.Add(18001, cqa(18001, "lg_sdm", "Maximum permitted ship dimensions", 0, 0) ) ;
				lstOC.Add(18002, cqa(18002, "lg_vsp", "Maximum permitted vessel speed", 0, 0) ) ;
				lstOC.Add(19, cqa(19, "BOYSPP", "Buoy, special purpose/general", 1, 8) ) ;
				lstOC.Add(2, cqa(2, "AIRARE", "Airport / airfield", 3, 2) ) ;
				lstOC.Add(20, cqa(20, "CBLARE", "Cable area", 3, 3) ) ;
				lstOC.Add(21, cqa(21, "CBLOHD", "Cable, overhead", 2, 8) ) ;
				lstOC.Add(22, cqa(22, "CBLSUB", "Cable, submarine", 2, 6) ) ;
				lstOC.Add(23, cqa(23, "CANALS", "Canal", 3, 2) ) ;
				lstOC.Add(24, cqa(24, "CANBNK", "Canal bank", 2, 0) ) ;
				lstOC.Add(25, cqa(25, "CTSARE", "Cargo transshipment area", 3, 3) ) ;
				lstOC.Add(26, cqa(26, "CAUSWY", "Causeway", 3, 5) ) ;
				lstOC.Add(27, cqa(27, "CTNARE", "Caution area", 3, 3) ) ;
				lstOC.Add(28, cqa(28, "CHKPNT", "Checkpoint", 3, 4) ) ;
				lstOC.Add(29, cqa(29, "CGUSTA", "Coastguard station", 1, 7) ) ;
				lstOC.Add(3, cqa(3, "ACHBRT", "Anchor berth", 3, 5) ) ;
				lstOC.Add(30, cqa(30, "COALNE", "Coastline", 2, 7) ) ;
				// Codes 300 to 312 form a group with M_ acronyms. Several of them, such as key
				// 309, are also mirrored under the 17000+ keys.
				lstOC.Add(300, cqa(300, "M_ACCY", "Accuracy of data", 3, 0) ) ;
				lstOC.Add(301, cqa(301, "M_CSCL", "Compilation scale of data", 3, 1) ) ;
				lstOC.Add(302, cqa(302, "M_COVR", "Coverage", 3, 1) ) ;
				lstOC.Add(303, cqa(303, "M_HDAT", "Horizontal datum of data", 0, 0) ) ;
				lstOC.Add(304, cqa(304, "M_HOPA", "Horizontal datum shift parameters", 3, 0) ) ;
				lstOC.Add(305, cqa(305, "M_NPUB", "Nautical publication information", 3, 0) ) ;
				lstOC.Add(306, cqa(306, "M_NSYS", "Navigational system of marks", 3, 4) ) ;
				lstOC.Add(307, cqa(307, "M_PROD", "Production information", 3, 0) ) ;
				lstOC.Add(308, cqa(308, "M_QUAL", "Quality of data", 3, 4) ) ;
				lstOC.Add(309, cqa(309, "M_SDAT", "Sounding datum", 3, 0) ) ;
				lstOC.Add(31, cqa(31, "CONZNE", "Contiguous zone", 3, 2) ) ;
				lstOC.Add(310, cqa(310, "M_SREL", "Survey reliability", 3, 0) ) ;
				lstOC.Add(311, cqa(311, "M_UNIT", "Units of measurement of data", 0, 0) ) ;
				lstOC.Add(312, cqa(312, "M_VDAT", "Vertical datum of data", 3, 0) ) ;
				lstOC.Add(32, cqa(32, "COSARE", "Continental shelf area", 3, 2) ) ;
				lstOC.Add(33, cqa(33, "CTRPNT", "Control point", 1, 4) ) ;
				lstOC.Add(34, cqa(34, "CONVYR", "Conveyor", 3, 8) ) ;
				lstOC.Add(35, cqa(35, "CRANES", "Crane", 3, 4) ) ;
				lstOC.Add(36, cqa(36, "CURENT", "Current - non - gravitational", 1, 5) ) ;
				lstOC.Add(37, cqa(37, "CUSZNE", "Custom zone", 3, 2) ) ;
				lstOC.Add(38, cqa(38, "DAMCON", "Dam", 3, 6) ) ;
				lstOC.Add(39, cqa(39, "DAYMAR", "Daymark", 1, 7) ) ;
				lstOC.Add(4, cqa(4, "ACHARE", "Anchorage area", 3, 3) ) ;
				lstOC.Add(40, cqa(40, "DWRTCL", "Deep water route centerline", 2, 6) ) ;
				// Codes 400 to 402 have gt 0 and dp 0.
				lstOC.Add(400, cqa(400, "C_AGGR", "Aggregation", 0, 0) ) ;
				lstOC.Add(401, cqa(401, "C_ASSO", "Association", 0, 0) ) ;
				lstOC.Add(402, cqa(402, "C_STAC", "Stacked on/stacked under", 0, 0) ) ;
				lstOC.Add(41, cqa(41, "DWRTPT", "Deep water route part", 3, 4) ) ;
				lstOC.Add(42, cqa(42, "DEPARE", "Depth area", 3, 1) ) ;
				lstOC.Add(43, cqa(43, "DEPCNT", "Depth contour", 2, 5) ) ;
				lstOC.Add(44, cqa(44, "DISMAR", "Distance mark", 1, 7) ) ;
				lstOC.Add(45, cqa(45, "DOCARE", "Dock area", 3, 2) ) ;
				lstOC.Add(46, cqa(46, "DRGARE", "Dredged area", 3, 1) ) ;
				lstOC.Add(47, cqa(47, "DRYDOC", "Dry dock", 3, 4) ) ;
				lstOC.Add(48, cqa(48, "DMPGRD", "Dumping ground", 3, 3) ) ;
				lstOC.Add(49, cqa(49, "DYKCON", "Dyke", 3, 3) ) ;
				lstOC.Add(5, cqa(5, "BCNCAR", "Beacon, cardinal", 1, 8) ) ;
				lstOC.Add(50, cqa(50, "EXEZNE", "Exclusive Economic Zone", 3, 2) ) ;
				// The acronyms for codes 500 to 504 begin with '$'.
				lstOC.Add(500, cqa(500, "$AREAS", "Cartographic area", 3, 2) ) ;
				lstOC.Add(501, cqa(501, "$LINES", "Cartographic line", 2, 6) ) ;
				lstOC.Add(502, cqa(502, "$CSYMB", "Cartographic symbol", 1, 5) ) ;
				lstOC.Add(503, cqa(503, "$COMPS", "Compass", 0, 0) ) ;
				lstOC.Add(504, cqa(504, "$TEXTS", "Text", 3, 7) ) ;
				lstOC.Add(51, cqa(51, "FAIRWY", "Fairway", 3, 4) ) ;
				lstOC.Add(52, cqa(52, "FNCLNE", "Fence/wall", 2, 3) ) ;
				lstOC.Add(53, cqa(53, "FERYRT", "Ferry route", 3, 3) ) ;
				lstOC.Add(54, cqa(54, "FSHZNE", "Fishery zone", 3, 2) ) ;
				lstOC.Add(55, cqa(55, "FSHFAC", "Fishing facility", 3, 4) ) ;
				lstOC.Add(56, cqa(56, "FSHGRD", "Fishing ground", 3, 3) ) ;
				lstOC.Add(57, cqa(57, "FLODOC", "Floating dock", 3, 5) ) ;
				lstOC.Add(58, cqa(58, "FOGSIG", "Fog signal", 1, 6) ) ;
				lstOC.Add(59, cqa(59, "FORSTC", "Fortified structure", 3, 4) ) ;
				lstOC.Add(6, cqa(6, "BCNISD", "Beacon, isolated danger", 1, 8) ) ;
				lstOC.Add(60, cqa(60, "FRPARE", "Free port area", 3, 2) ) ;
				lstOC.Add(61, cqa(61, "GATCON", "Gate", 3, 8) ) ;
				lstOC.Add(62, cqa(62, "GRIDRN", "Gridiron", 3, 5) ) ;
				lstOC.Add(63, cqa(63, "HRBARE", "Harbour area (administrative)", 3, 2) ) ;
				lstOC.Add(64, cqa(64, "HRBFAC", "Harbour facility", 3, 4) ) ;
				lstOC.Add(65, cqa(65, "HULKES", "Hulk", 3, 5) ) ;
				lstOC.Add(66, cqa(66, "ICEARE", "Ice area", 3, 3) ) ;
				lstOC.Add(67, cqa(67, "ICNARE", "Incineration area", 3, 3) ) ;
				lstOC.Add(68, cqa(68, "ISTZNE", "Inshore traffic zone", 3, 5) ) ;
				lstOC.Add(69, cqa(69, "LAKARE", "Lake", 3, 2) ) ;
				lstOC.Add(7, cqa(7, "BCNLAT", "Beacon, lateral", 1, 8) ) ;
				lstOC.Add(70, cqa(70, "LAKSHR", "Lake shore", 2, 5) ) ;
				lstOC.Add(71, cqa(71, "LNDARE", "Land area", 3, 1) ) ;
				lstOC.Add(72, cqa(72, "LNDELV", "Land elevation", 2, 4) ) ;
				lstOC.Add(73, cqa(73, "LNDRGN", "Land region", 3, 3) ) ;
				lstOC.Add(74, cqa(74, "LNDMRK", "Landmark", 3, 4) ) ;
				lstOC.Add(75, cqa(75, "LIGHTS", "Light", 1, 8) ) ;
				lstOC.Add(76, cqa(76, "LITFLT", "Light float", 1, 8) ) ;
				lstOC.Add(77, cqa(77, "LITVES", "Light vessel", 1, 8) ) ;
				lstOC.Add(78, cqa(78, "LOCMAG", "Local magnetic anomaly", 3, 4) ) ;
				lstOC.Add(79, cqa(79, "LOKBSN", "Lock basin", 3, 2) ) ;
				lstOC.Add(8, cqa(8, "BCNSAW", "Beacon, safe water", 1, 8) ) ;
				lstOC.Add(80, cqa(80, "LOGPON", "Log pond", 3, 5) ) ;
				lstOC.Add(81, cqa(81, "MAGVAR", "Magnetic variation", 3, 4) ) ;
				lstOC.Add(82, cqa(82, "MARCUL", "Marine farm/culture", 3, 3) ) ;
				lstOC.Add(83, cqa(83, "MIPARE", "Military practice area", 3, 4) ) ;
				lstOC.Add(84, cqa(84, "MORFAC", "Mooring/warping facility", 3, 6) ) ;
				lstOC.Add(85, cqa(85, "NAVLNE", "Navigation line", 2, 4) ) ;
				lstOC.Add(86, cqa(86, "OBSTRN", "Obstruction", 3, 4) ) ;
				lstOC.Add(87, cqa(87, "OFSPLF", "Offshore platform", 3, 5) ) ;
				lstOC.Add(88, cqa(88, "OSPARE", "Offshore production area", 3, 4) ) ;
				lstOC.Add(89, cqa(89, "OILBAR", "Oil barrier", 2, 4) ) ;
				lstOC.Add(9, cqa(9, "BCNSPP", "Beacon, special purpose/general", 1, 8) ) ;
				lstOC.Add(90, cqa(90, "PILPNT", "Pile", 1, 5) ) ;
				lstOC.Add(91, cqa(91, "PILBOP", "Pilot boarding place", 3, 4) ) ;
				lstOC.Add(92, cqa(92, "PIPARE", "Pipeline area", 3, 3) ) ;
				lstOC.Add(93, cqa(93, "PIPOHD", "Pipeline, overhead", 2, 8) ) ;
				lstOC.Add(94, cqa(94, "PIPSOL", "Pipeline, submarine/on land", 2, 6) ) ;
				lstOC.Add(95, cqa(95, "PONTON", "Pontoon", 3, 5) ) ;
				lstOC.Add(96, cqa(96, "PRCARE", "Precautionary area", 3, 4) ) ;
				lstOC.Add(97, cqa(97, "PRDARE", "Production / storage area", 3, 4) ) ;
				lstOC.Add(98, cqa(98, "PYLONS", "Pylon/bridge support", 3, 8) ) ;
				lstOC.Add(99, cqa(99, "RADLNE", "Radar line", 2, 6) ) ;
				// Attribute entries use cqb with the code, the acronym and a kind character. Only
				// 'F', '$', 'N' and 'S' occur. Most entries use 'F'.
				lstAT.Add(1, cqb(1, "AGENCY", 'F')) ;
				lstAT.Add(2, cqb(2, "BCNSHP", 'F')) ;
				lstAT.Add(3, cqb(3, "BUISHP", 'F')) ;
				lstAT.Add(4, cqb(4, "BOYSHP", 'F')) ;
				lstAT.Add(5, cqb(5, "BURDEP", 'F')) ;
				lstAT.Add(6, cqb(6, "CALSGN", 'F')) ;
				lstAT.Add(7, cqb(7, "CATAIR", 'F')) ;
				lstAT.Add(8, cqb(8, "CATACH", 'F')) ;
				lstAT.Add(9, cqb(9, "CATBRG", 'F')) ;
				lstAT.Add(10, cqb(10, "CATBUA", 'F')) ;
				lstAT.Add(11, cqb(11, "CATCBL", 'F')) ;
				lstAT.Add(12, cqb(12, "CATCAN", 'F')) ;
				lstAT.Add(13, cqb(13, "CATCAM", 'F')) ;
				lstAT.Add(14, cqb(14, "CATCHP", 'F')) ;
				lstAT.Add(15, cqb(15, "CATCOA", 'F')) ;
				lstAT.Add(16, cqb(16, "CATCTR", 'F')) ;
				lstAT.Add(17, cqb(17, "CATCON", 'F')) ;
				lstAT.Add(18, cqb(18, "CATCOV", 'F')) ;
				lstAT.Add(19, cqb(19, "CATCRN", 'F')) ;
				lstAT.Add(20, cqb(20, "CATDAM", 'F')) ;
				lstAT.Add(21, cqb(21, "CATDIS", 'F')) ;
				lstAT.Add(22, cqb(22, "CATDOC", 'F')) ;
				lstAT.Add(23, cqb(23, "CATDPG", 'F')) ;
				lstAT.Add(24, cqb(24, "CATFNC", 'F')) ;
				lstAT.Add(25, cqb(25, "CATFRY", 'F')) ;
				lstAT.Add(26, cqb(26, "CATFIF", 'F')) ;
				lstAT.Add(27, cqb(27, "CATFOG", 'F')) ;
				lstAT.Add(28, cqb(28, "CATFOR", 'F')) ;
				lstAT.Add(29, cqb(29, "CATGAT", 'F')) ;
				lstAT.Add(30, cqb(30, "CATHAF", 'F')) ;
				lstAT.Add(31, cqb(31, "CATHLK", 'F')) ;
				lstAT.Add(32, cqb(32, "CATICE", 'F')) ;
				lstAT.Add(33, cqb(33, "CATINB", 'F')) ;
				lstAT.Add(34, cqb(34, "CATLND", 'F')) ;
				lstAT.Add(35, cqb(35, "CATLMK", 'F')) ;
				lstAT.Add(36, cqb(36, "CATLAM", 'F')) ;
				lstAT.Add(37, cqb(37, "CATLIT", 'F')) ;
				lstAT.Add(38, cqb(38, "CATMFA", 'F')) ;
				lstAT.Add(39, cqb(39, "CATMPA", 'F')) ;
				lstAT.Add(40, cqb(40, "CATMOR", 'F')) ;
				lstAT.Add(41, cqb(41, "CATNAV", 'F')) ;
				lstAT.Add(42, cqb(42, "CATOBS", 'F')) ;
				lstAT.Add(43, cqb(43, "CATOFP", 'F')) ;
				lstAT.Add(44, cqb(44, "CATOLB", 'F')) ;
				lstAT.Add(45, cqb(45, "CATPLE", 'F')) ;
				lstAT.Add(46, cqb(46, "CATPIL", 'F')) ;
				lstAT.Add(47, cqb(47, "CATPIP", 'F')) ;
				lstAT.Add(48, cqb(48, "CATPRA", 'F')) ;
				lstAT.Add(49, cqb(49, "CATPYL", 'F')) ;
				lstAT.Add(50, cqb(50, "CATQUA", 'F')) ;
				lstAT.Add(51, cqb(51, "CATRAS", 'F')) ;
				lstAT.Add(52, cqb(52, "CATRTB", 'F')) ;
				lstAT.Add(53, cqb(53, "CATROS", 'F')) ;
				lstAT.Add(54, cqb(54, "CATTRK", 'F')) ;
				lstAT.Add(55, cqb(55, "CATRSC", 'F')) ;
				lstAT.Add(56, cqb(56, "CATREA", 'F')) ;
				lstAT.Add(57, cqb(57, "CATROD", 'F')) ;
				lstAT.Add(58, cqb(58, "CATRUN", 'F')) ;
				lstAT.Add(59, cqb(59, "CATSEA", 'F')) ;
				lstAT.Add(60, cqb(60, "CATSLC", 'F')) ;
				lstAT.Add(61, cqb(61, "CATSIT", 'F')) ;
				lstAT.Add(62, cqb(62, "CATSIW", 'F')) ;
				lstAT.Add(63, cqb(63, "CATSIL", 'F')) ;
				lstAT.Add(64, cqb(64, "CATSLO", 'F')) ;
				lstAT.Add(65, cqb(65, "CATSCF", 'F')) ;
				lstAT.Add(66, cqb(66, "CATSPM", 'F')) ;
				lstAT.Add(67, cqb(67, "CATTSS", 'F')) ;
				lstAT.Add(68, cqb(68, "CATVEG", 'F')) ;
				lstAT.Add(69, cqb(69, "CATWAT", 'F')) ;
				lstAT.Add(70, cqb(70, "CATWED", 'F')) ;
				lstAT.Add(71, cqb(71, "CATWRK", 'F')) ;
				lstAT.Add(72, cqb(72, "CATZOC", 'F')) ;
				// Entries whose acronym starts with '$' mostly get kind '$', but the kind is
				// stored separately and is not worked out from the name. Key 303, $NTXST, gets
				// 'N'.
				lstAT.Add(73, cqb(73, "$SPACE", '$')) ;
				lstAT.Add(74, cqb(74, "$CHARS", '$')) ;
				lstAT.Add(75, cqb(75, "COLOUR", 'F')) ;
				lstAT.Add(76, cqb(76, "COLPAT", 'F')) ;
				lstAT.Add(77, cqb(77, "COMCHA", 'F')) ;
				lstAT.Add(78, cqb(78, "$CSIZE", '$')) ;
				lstAT.Add(79, cqb(79, "CPDATE", 'F')) ;
				lstAT.Add(80, cqb(80, "CSCALE", 'F')) ;
				lstAT.Add(81, cqb(81, "CONDTN", 'F')) ;
				lstAT.Add(82, cqb(82, "CONRAD", 'F')) ;
				lstAT.Add(83, cqb(83, "CONVIS", 'F')) ;
				lstAT.Add(84, cqb(84, "CURVEL", 'F')) ;
				lstAT.Add(85, cqb(85, "DATEND", 'F')) ;
				lstAT.Add(86, cqb(86, "DATSTA", 'F')) ;
				lstAT.Add(87, cqb(87, "DRVAL1", 'F')) ;
				lstAT.Add(88, cqb(88, "DRVAL2", 'F')) ;
				lstAT.Add(89, cqb(89, "DUNITS", 'F')) ;
				lstAT.Add(90, cqb(90, "ELEVAT", 'F')) ;
				lstAT.Add(91, cqb(91, "ESTRNG", 'F')) ;
				lstAT.Add(92, cqb(92, "EXCLIT", 'F')) ;
				lstAT.Add(93, cqb(93, "EXPSOU", 'F')) ;
				lstAT.Add(94, cqb(94, "FUNCTN", 'F')) ;
				lstAT.Add(95, cqb(95, "HEIGHT", 'F')) ;
				lstAT.Add(96, cqb(96, "HUNITS", 'F')) ;
				lstAT.Add(97, cqb(97, "HORACC", 'F')) ;
				lstAT.Add(98, cqb(98, "HORCLR", 'F')) ;
				lstAT.Add(99, cqb(99, "HORLEN", 'F')) ;
				lstAT.Add(100, cqb(100, "HORWID", 'F')) ;
				lstAT.Add(101, cqb(101, "ICEFAC", 'F')) ;
				lstAT.Add(102, cqb(102, "INFORM", 'F')) ;
				lstAT.Add(103, cqb(103, "JRSDTN", 'F')) ;
				lstAT.Add(104, cqb(104, "$JUSTH", '$')) ;
				lstAT.Add(105, cqb(105, "$JUSTV", '$')) ;
				lstAT.Add(106, cqb(106, "LIFCAP", 'F')) ;
				lstAT.Add(107, cqb(107, "LITCHR", 'F')) ;
				lstAT.Add(108, cqb(108, "LITVIS", 'F')) ;
				lstAT.Add(109, cqb(109, "MARSYS", 'F')) ;
				lstAT.Add(110, cqb(110, "MLTYLT", 'F')) ;
				lstAT.Add(111, cqb(111, "NATION", 'F')) ;
				lstAT.Add(112, cqb(112, "NATCON", 'F')) ;
				lstAT.Add(113, cqb(113, "NATSUR", 'F')) ;
				lstAT.Add(114, cqb(114, "NATQUA", 'F')) ;
				lstAT.Add(115, cqb(115, "NMDATE", 'F')) ;
				lstAT.Add(116, cqb(116, "OBJNAM", 'F')) ;
				lstAT.Add(117, cqb(117, "ORIENT", 'F')) ;
				lstAT.Add(118, cqb(118, "PEREND", 'F')) ;
				lstAT.Add(119, cqb(119, "PERSTA", 'F')) ;
				lstAT.Add(120, cqb(120, "PICREP", 'F')) ;
				lstAT.Add(121, cqb(121, "PILDST", 'F')) ;
				lstAT.Add(122, cqb(122, "PRCTRY", 'F')) ;
				lstAT.Add(123, cqb(123, "PRODCT", 'F')) ;
				lstAT.Add(124, cqb(124, "PUBREF", 'F')) ;
				lstAT.Add(125, cqb(125, "QUASOU", 'F')) ;
				lstAT.Add(126, cqb(126, "RADWAL", 'F')) ;
				lstAT.Add(127, cqb(127, "RADIUS", 'F')) ;
				lstAT.Add(128, cqb(128, "RECDAT", 'F')) ;
				lstAT.Add(129, cqb(129, "RECIND", 'F')) ;
				lstAT.Add(130, cqb(130, "RYRMGV", 'F')) ;
				lstAT.Add(131, cqb(131, "RESTRN", 'F')) ;
				lstAT.Add(132, cqb(132, "SCAMAX", 'F')) ;
				lstAT.Add(133, cqb(133, "SCAMIN", 'F')) ;
				lstAT.Add(134, cqb(134, "SCVAL1", 'F')) ;
				lstAT.Add(135, cqb(135, "SCVAL2", 'F')) ;
				lstAT.Add(136, cqb(136, "SECTR1", 'F')) ;
				lstAT.Add(137, cqb(137, "SECTR2", 'F')) ;
				lstAT.Add(138, cqb(138, "SHIPAM", 'F')) ;
				lstAT.Add(139, cqb(139, "SIGFRQ", 'F')) ;
				lstAT.Add(140, cqb(140, "SIGGEN", 'F')) ;
				lstAT.Add(141, cqb(141, "SIGGRP", 'F')) ;
				lstAT.Add(142, cqb(142, "SIGPER", 'F')) ;
				lstAT.Add(143, cqb(143, "SIGSEQ", 'F')) ;
				lstAT.Add(144, cqb(144, "SOUACC", 'F')) ;
				lstAT.Add(145, cqb(145, "SDISMX", 'F')) ;
				lstAT.Add(146, cqb(146, "SDISMN", 'F')) ;
				lstAT.Add(147, cqb(147, "SORDAT", 'F')) ;
				lstAT.Add(148, cqb(148, "SORIND", 'F')) ;
				lstAT.Add(149, cqb(149, "STATUS", 'F')) ;
				lstAT.Add(150, cqb(150, "SURATH", 'F')) ;
				lstAT.Add(151, cqb(151, "SUREND", 'F')) ;
				lstAT.Add(152, cqb(152, "SURSTA", 'F')) ;
				lstAT.Add(153, cqb(153, "SURTYP", 'F')) ;
				lstAT.Add(154, cqb(154, "$SCALE", '$')) ;
				lstAT.Add(155, cqb(155, "$SCODE", '$')) ;
				lstAT.Add(156, cqb(156, "TECSOU", 'F')) ;
				lstAT.Add(157, cqb(157, "$TXSTR", '$')) ;
				lstAT.Add(158, cqb(158, "TXTDSC", 'F')) ;
				lstAT.Add(159, cqb(159, "TS_TSP", 'F')) ;
				lstAT.Add(160, cqb(160, "TS_TSV", 'F')) ;
				lstAT.Add(161, cqb(161, "T_ACWL", 'F')) ;
				lstAT.Add(162, cqb(162, "T_HWLW", 'F')) ;
				lstAT.Add(163, cqb(163, "T_MTOD", 'F')) ;
				lstAT.Add(164, cqb(164, "T_THDF", 'F')) ;
				lstAT.Add(165, cqb(165, "T_TINT", 'F')) ;
				lstAT.Add(166, cqb(166, "T_TSVL", 'F')) ;
				lstAT.Add(167, cqb(167, "T_VAHC", 'F')) ;
				lstAT.Add(168, cqb(168, "TIMEND", 'F')) ;
				lstAT.Add(169, cqb(169, "TIMSTA", 'F')) ;
				lstAT.Add(170, cqb(170, "$TINTS", '$')) ;
				lstAT.Add(171, cqb(171, "TOPSHP", 'F')) ;
				lstAT.Add(172, cqb(172, "TRAFIC", 'F')) ;
				lstAT.Add(173, cqb(173, "VALACM", 'F')) ;
				lstAT.Add(174, cqb(174, "VALDCO", 'F')) ;
				lstAT.Add(175, cqb(175, "VALLMA", 'F')) ;
				lstAT.Add(176, cqb(176, "VALMAG", 'F')) ;
				lstAT.Add(177, cqb(177, "VALMXR", 'F')) ;
				lstAT.Add(178, cqb(178, "VALNMR", 'F')) ;
				lstAT.Add(179, cqb(179, "VALSOU", 'F')) ;
				lstAT.Add(180, cqb(180, "VERACC", 'F')) ;
				lstAT.Add(181, cqb(181, "VERCLR", 'F')) ;
				lstAT.Add(182, cqb(182, "VERCCL", 'F')) ;
				lstAT.Add(183, cqb(183, "VERCOP", 'F')) ;
				lstAT.Add(184, cqb(184, "VERCSA", 'F')) ;
				lstAT.Add(185, cqb(185, "VERDAT", 'F')) ;
				lstAT.Add(186, cqb(186, "VERLEN", 'F')) ;
				lstAT.Add(187, cqb(187, "WATLEV", 'F')) ;
				lstAT.Add(188, cqb(188, "CAT_TS", 'F')) ;
				lstAT.Add(189, cqb(189, "PUNITS", 'F')) ;
				// Codes 300 to 304 are the only entries with kind 'N'.
				lstAT.Add(300, cqb(300, "NINFOM", 'N')) ;
				lstAT.Add(301, cqb(301, "NOBJNM", 'N')) ;
				lstAT.Add(302, cqb(302, "NPLDST", 'N')) ;
				lstAT.Add(303, cqb(303, "$NTXST", 'N')) ;
				lstAT.Add(304, cqb(304, "NTXTDS", 'N')) ;
				// Codes 400 to 402 are the only entries with kind 'S'.
				lstAT.Add(400, cqb(400, "HORDAT", 'S')) ;
				lstAT.Add(401, cqb(401, "POSACC", 'S')) ;
				lstAT.Add(402, cqb(402, "QUAPOS", 'S')) ;
				// From 17000 onward the acronyms are lower case. Several match earlier upper-case
				// acronyms, such as catach for CATACH at 8, but they are separate codes with their
				// own records. A lookup by acronym has to decide whether case matters.
				lstAT.Add(17000, cqb(17000, "catach", 'F')) ;
				lstAT.Add(17001, cqb(17001, "catdis", 'F')) ;
				lstAT.Add(17002, cqb(17002, "catsit", 'F')) ;
				lstAT.Add(17003, cqb(17003, "catsiw", 'F')) ;
				lstAT.Add(17004, cqb(17004, "restrn", 'F')) ;
				lstAT.Add(17005, cqb(17005, "verdat", 'F')) ;
				lstAT.Add(17006, cqb(17006, "catbrg", 'F')) ;
				lstAT.Add(17007, cqb(17007, "catfry", 'F')) ;
				lstAT.Add(17008, cqb(17008, "cathaf", 'F')) ;
				lstAT.Add(17009, cqb(17009, "marsys", 'F')) ;
				lstAT.Add(17010, cqb(17010, "catchp", 'F')) ;
				lstAT.Add(17011, cqb(17011, "catlam", 'F')) ;
				lstAT.Add(17012, cqb(17012, "catslc", 'F')) ;
				// Codes 17053, 17054 and 17079 are not added in this range, and neither are 17105
				// to 17111.
				lstAT.Add(17050, cqb(17050, "addmrk", 'F')) ;
				lstAT.Add(17051, cqb(17051, "catbnk", 'F')) ;
				lstAT.Add(17052, cqb(17052, "catnmk", 'F')) ;
				lstAT.Add(17055, cqb(17055, "clsdng", 'F')) ;
				lstAT.Add(17056, cqb(17056, "dirimp", 'F')) ;
				lstAT.Add(17057, cqb(17057, "disbk1", 'F')) ;
				lstAT.Add(17058, cqb(17058, "disbk2", 'F')) ;
				lstAT.Add(17059, cqb(17059, "disipu", 'F')) ;
				lstAT.Add(17060, cqb(17060, "disipd", 'F')) ;
				lstAT.Add(17061, cqb(17061, "eleva1", 'F')) ;
				lstAT.Add(17062, cqb(17062, "eleva2", 'F')) ;
				lstAT.Add(17063, cqb(17063, "fnctnm", 'F')) ;
				lstAT.Add(17064, cqb(17064, "wtwdis", 'F')) ;
				lstAT.Add(17065, cqb(17065, "bunves", 'F')) ;
				lstAT.Add(17066, cqb(17066, "catbrt", 'F')) ;
				lstAT.Add(17067, cqb(17067, "catbun", 'F')) ;
				lstAT.Add(17068, cqb(17068, "catccl", 'F')) ;
				lstAT.Add(17069, cqb(17069, "catcom", 'F')) ;
				lstAT.Add(17070, cqb(17070, "cathbr", 'F')) ;
				lstAT.Add(17071, cqb(17071, "catrfd", 'F')) ;
				lstAT.Add(17072, cqb(17072, "cattml", 'F')) ;
				lstAT.Add(17073, cqb(17073, "comctn", 'F')) ;
				lstAT.Add(17074, cqb(17074, "horcll", 'F')) ;
				lstAT.Add(17075, cqb(17075, "horclw", 'F')) ;
				lstAT.Add(17076, cqb(17076, "trshgd", 'F')) ;
				lstAT.Add(17077, cqb(17077, "unlocd", 'F')) ;
				lstAT.Add(17078, cqb(17078, "catgag", 'F')) ;
				lstAT.Add(17080, cqb(17080, "higwat", 'F')) ;
				lstAT.Add(17081, cqb(17081, "hignam", 'F')) ;
				lstAT.Add(17082, cqb(17082, "lowwat", 'F')) ;
				lstAT.Add(17083, cqb(17083, "lownam", 'F')) ;
				lstAT.Add(17084, cqb(17084, "meawat", 'F')) ;
				lstAT.Add(17085, cqb(17085, "meanam", 'F')) ;
				lstAT.Add(17086, cqb(17086, "othwat", 'F')) ;
				lstAT.Add(17087, cqb(17087, "othnam", 'F')) ;
				lstAT.Add(17088, cqb(17088, "reflev", 'F')) ;
				lstAT.Add(17089, cqb(17089, "sdrlev", 'F')) ;
				lstAT.Add(17090, cqb(17090, "vcrlev", 'F')) ;
				lstAT.Add(17091, cqb(17091, "catvtr", 'F')) ;
				lstAT.Add(17092, cqb(17092, "cattab", 'F')) ;
				lstAT.Add(17093, cqb(17093, "schref", 'F')) ;
				lstAT.Add(17094, cqb(17094, "useshp", 'F')) ;
				lstAT.Add(17095, cqb(17095, "curvhw", 'F')) ;
				lstAT.Add(17096, cqb(17096, "curvlw", 'F')) ;
				lstAT.Add(17097, cqb(17097, "curvmw", 'F')) ;
				lstAT.Add(17098, cqb(17098, "curvow", 'F')) ;
				lstAT.Add(17099, cqb(17099, "aptref", 'F')) ;
				lstAT.Add(17100, cqb(17100, "catexs", 'F')) ;
				lstAT.Add(17101, cqb(17101, "catcbl", 'F')) ;
				lstAT.Add(17102, cqb(17102, "cathlk", 'F')) ;
				lstAT.Add(17103, cqb(17103, "hunits", 'F')) ;
				lstAT.Add(17104, cqb(17104, "watlev", 'F')) ;
				lstAT.Add(17112, cqb(17112, "catwwm", 'F')) ;
				// Codes 18001 to 18027 are the attribute entries with the lg_ and lc_ prefixes.
				lstAT.Add(18001, cqb(18001, "lg_spd", 'F')) ;
				lstAT.Add(18002, cqb(18002, "lg_spr", 'F')) ;
				lstAT.Add(18003, cqb(18003, "lg_bme", 'F')) ;
				lstAT.Add(18004, cqb(18004, "lg_lgs", 'F')) ;
				lstAT.Add(18005, cqb(18005, "lg_drt", 'F')) ;
				lstAT.Add(18006, cqb(18006, "lg_wdp", 'F')) ;
				lstAT.Add(18007, cqb(18007, "lg_wdu", 'F')) ;
				lstAT.Add(18008, cqb(18008, "lg_rel", 'F')) ;
				lstAT.Add(18009, cqb(18009, "lg_fnc", 'F')) ;
				lstAT.Add(18010, cqb(18010, "lg_des", 'F')) ;
				lstAT.Add(18011, cqb(18011, "lg_pbr", 'F')) ;
				lstAT.Add(18012, cqb(18012, "lc_csi", 'F')) ;
				lstAT.Add(18013, cqb(18013, "lc_cse", 'F')) ;
				lstAT.Add(18014, cqb(18014, "lc_asi", 'F')) ;
				lstAT.Add(18015, cqb(18015, "lc_ase", 'F')) ;
				lstAT.Add(18016, cqb(18016, "lc_cci", 'F')) ;
				lstAT.Add(18017, cqb(18017, "lc_cce", 'F')) ;
				lstAT.Add(18018, cqb(18018, "lc_bm1", 'F')) ;
				lstAT.Add(18019, cqb(18019, "lc_bm2", 'F')) ;
				lstAT.Add(18020, cqb(18020, "lc_lg1", 'F')) ;
				lstAT.Add(18021, cqb(18021, "lc_lg2", 'F')) ;
				lstAT.Add(18022, cqb(18022, "lc_dr1", 'F')) ;
				lstAT.Add(18023, cqb(18023, "lc_dr2", 'F')) ;
				lstAT.Add(18024, cqb(18024, "lc_sp1", 'F')) ;
				lstAT.Add(18025, cqb(18025, "lc_sp2", 'F')) ;
				lstAT.Add(18026, cqb(18026, "lc_wd1", 'F')) ;
				lstAT.Add(18027, cqb(18027, "lc_wd2", 'F')) ;
				// Codes 33066 and 40000 stand alone, far above the other attribute codes.
				lstAT.Add(33066, cqb(33066, "shptyp", 'F')) ;
				lstAT.Add(40000, cqb(40000, "updmsg", 'F')) ;
		}


		/// <summary>
		/// <see cref="DRAROVEL_ObjectDisposable.Dispose"/>
		/// </summary>
		protected internal override void doDestroy()
		{
			// doDestroy releases the tables. FreeObject takes its argument by ref as Object, and
			// C# requires a ref argument to be a variable of exactly that type. So each dictionary
			// is passed through this local, and the result is cast back into its field afterwards.
			Object obj ;
			// Every record is its own object, including the 17000+ copies, so freeing each value
			// once while enumerating does not reach the same record twice. The loop runs before
			// Clear, because after Clear there are no values left to reach.
			if ( lstOC != null ) {
				foreach( KeyValuePair<Int32, T_S57ObjectClass> s in lstOC )
					FreeObjectNotNil( s.Value ) ;
			}
			// Clear runs after every value has been freed, so the dictionary then holds no
			// references to freed records.
			lstOC.Clear() ;
			obj = lstOC ;
			// The dictionary itself is freed through the Object local.
			FreeObject( ref obj ) ;
			// The field gets back whatever FreeObject left in obj. The cast on an Object succeeds
			// if obj is null or is still this dictionary.
			lstOC = (TDictionary<Int32, T_S57ObjectClass>) obj ;
			// The attribute table is released in the same order: free each value, clear the table,
			// free it through the local, then write the result back.
			if ( lstAT != null ) {
				foreach( KeyValuePair<Int32, T_S57Attr> s in lstAT )
					FreeObjectNotNil( s.Value ) ;
			}
			lstAT.Clear() ;
			obj = lstAT ;
			FreeObject( ref obj ) ;
			lstAT = (TDictionary<Int32, T_S57Attr>) obj ;
			// Base cleanup runs last, after both tables owned by this class have been released.
			base.doDestroy() ;
		}

		/// <summary>
		/// Creates codelists and fills dictionaries with data.
		/// </summary>
		public T_S57Metadata()
		{
			// The bootstrap step runs before the dictionaries are created or filled.
			ModuleRuntime.Bootstrap.Initialize();
			// Both dictionaries must exist before initS57Metadata runs, because it calls Add on
			// them.
			lstOC = new TDictionary<Int32, T_S57ObjectClass>();
			lstAT = new TDictionary<Int32, T_S57Attr>();
			// When the constructor returns, both tables hold every entry listed in
			// initS57Metadata.
			initS57Metadata();
		}
		/// <summary>
		/// Factory for one object-class record. It creates the record and copies the five arguments
		/// into ic, ac, oc, gt and dp unchanged, with no range or null checks. For example, cqa(3,
		/// "ACHBRT", "Anchor berth", 3, 5) gives a record with ic 3, gt 3 and dp 5. Every call
		/// returns a new instance, which is why doDestroy can free each dictionary value on its
		/// own.
		/// </summary>
		internal static T_S57ObjectClass cqa(Int32 _ic, String _ac, String _oc, Int32 _gt, Int32 _dp)
		{
			T_S57ObjectClass res = new T_S57ObjectClass();
			res.ic = _ic;
			res.ac = _ac;
			res.oc = _oc;
			res.gt = _gt;
			res.dp = _dp;
			// The caller owns the returned record. Here the owner is the dictionary entry, and
			// doDestroy frees it.
			return res;
		}
		/// <summary>
		/// Factory for one attribute record. It creates the record and copies the code, acronym and
		/// kind character into ai, an and at as given. Nothing checks the kind, so any char the
		/// caller passes is stored.
		/// </summary>
		internal static T_S57Attr cqb(Int32 _ai, String _an, char _at)
		{
			T_S57Attr res = new T_S57Attr();
			res.ai = _ai;
			res.an = _an;
			res.at = _at;
			// The new instance is handed over to the caller. In initS57Metadata it goes straight
			// into lstAT.
			return res;
		}
		/// <summary>
		/// The type initializer runs once, before the first instance is created or any static
		/// member is used. If its check fails, construction never gets past this point while Halt
		/// keeps returning.
		/// </summary>
		static T_S57Metadata() {
			// Base64-encodes the public key token of the assembly that contains this type. This is
			// the input to the digest comparison below.
			String token = Convert.ToBase64String(typeof(T_S57Metadata).Assembly.GetName().GetPublicKeyToken()) ;
			// The digest of the token and a fixed second argument is compared by ordinal string
			// equality with a fixed expected value. Any difference, including a different or
			// missing signing key, takes the branch.
			if (ModuleIntegrity.TokenCheck.Digest(token, "Eib") != "74GUQdehgWxtkUUuFR1IRwWH3HSMk5lwNORmjfwVx8A=") {
				// This loop has no exit condition, so once entered it calls Halt over and over.
				// The type initializer does not finish unless Halt itself leaves this frame.
				while (true) {
					ModuleIntegrity.TokenCheck.Halt() ;
				}
			}
		}
	}

} //.end unit
