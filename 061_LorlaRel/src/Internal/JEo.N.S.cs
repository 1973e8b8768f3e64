/*
 * Builds two lookup tables of S-57 object and attribute codes when a JEo is constructed, and frees
 * them when it is destroyed. The constructor creates both dictionaries and then calls EWsh. EWsh
 * fills nWsR with HEW records made by LWsG, each holding a code, acronym, description and two
 * small integers. It fills wWsn with UEG records made by nWso, each holding a code, acronym and
 * one-character kind. Both tables are keyed by integer; the key usually equals the stored code,
 * but not always. JEo owns every record: doDestroy frees each value, then each dictionary, then
 * hands over to the base class.
 */
namespace Internal {
    using System.Collections.Generic;
    using LorlaRel.RENNORIX;
    using LorlaRel.RTL;

    /// <summary>
    /// Holds the two code tables for as long as the object lives. Callers read the internal fields
    /// directly, so every key added in EWsh is part of what they can look up. The records stay
    /// alive only until doDestroy frees them.
    /// </summary>
    internal class JEo : DRAROVEL_Object {

        /// <summary>
        /// Maps an integer key to an HEW record. For keys 17000 to 17034 the key differs from the
        /// record's own code, so read fWsx for the code rather than the key. Every value was made
        /// by LWsG and is freed by doDestroy.
        /// </summary>
        internal TDictionary<int, HEW> nWsR;
        /// <summary>
        /// Maps an integer key to a UEG record. In this table every key equals the record's YWsE
        /// code. Every value was made by nWso and is freed by doDestroy.
        /// </summary>
        internal TDictionary<int, UEG> wWsn;

        /// <summary>
        /// Fills both tables with fixed entries in one pass: all nWsR entries first, then all wWsn
        /// entries. It assumes both dictionaries already exist and are empty, which the constructor
        /// ensures. Within each table every key is distinct, so no Add call repeats a key during a
        /// single run. Calling EWsh a second time would add the same keys again, and what Add does
        /// with an existing key is up to TDictionary. Across the whole HEW table the primitive
        /// argument stays within 0 to 3 and the priority within 0 to 8.
        /// </summary>
        internal void EWsh() {
            // S57
            nWsR.Add(1, LWsG(1, "ADMARE", "Administration area (Named)", 3, 2));
            nWsR.Add(2, LWsG(2, "AIRARE", "Airport / airfield", 3, 2));
            nWsR.Add(3, LWsG(3, "ACHBRT", "Anchor berth", 3, 5));
            nWsR.Add(4, LWsG(4, "ACHARE", "Anchorage area", 3, 3));
            nWsR.Add(5, LWsG(5, "BCNCAR", "Beacon, cardinal", 1, 8));
            nWsR.Add(6, LWsG(6, "BCNISD", "Beacon, isolated danger", 1, 8));
            nWsR.Add(7, LWsG(7, "BCNLAT", "Beacon, lateral", 1, 8));
            nWsR.Add(8, LWsG(8, "BCNSAW", "Beacon, safe water", 1, 8));
            nWsR.Add(9, LWsG(9, "BCNSPP", "Beacon, special purpose/general", 1, 8));
            nWsR.Add(10, LWsG(10, "BERTHS", "Berth", 3, 3));
            nWsR.Add(11, LWsG(11, "BRIDGE", "Bridge", 3, 8));
            nWsR.Add(12, LWsG(12, "BUISGL", "Building, single", 3, 4));
            nWsR.Add(13, LWsG(13, "BUAARE", "Built-up area", 3, 3));
            nWsR.Add(14, LWsG(14, "BOYCAR", "Buoy, cardinal", 1, 8));
            nWsR.Add(15, LWsG(15, "BOYINB", "Buoy, installation", 1, 8));
            nWsR.Add(16, LWsG(16, "BOYISD", "Buoy, isolated danger", 1, 8));
            nWsR.Add(17, LWsG(17, "BOYLAT", "Buoy, lateral", 1, 8));
            nWsR.Add(18, LWsG(18, "BOYSAW", "Buoy, safe water", 1, 8));
            nWsR.Add(19, LWsG(19, "BOYSPP", "Buoy, special purpose/general", 1, 8));
            nWsR.Add(20, LWsG(20, "CBLARE", "Cable area", 3, 3));
            nWsR.Add(21, LWsG(21, "CBLOHD", "Cable, overhead", 2, 8));
            nWsR.Add(22, LWsG(22, "CBLSUB", "Cable, submarine", 2, 6));
            nWsR.Add(23, LWsG(23, "CANALS", "Canal", 3, 2));
            nWsR.Add(24, LWsG(24, "CANBNK", "Canal bank", 2, 0));
            nWsR.Add(25, LWsG(25, "CTSARE", "Cargo transshipment area", 3, 3));
            nWsR.Add(26, LWsG(26, "CAUSWY", "Causeway", 3, 5));
            nWsR.Add(27, LWsG(27, "CTNARE", "Caution area", 3, 3));
            nWsR.Add(28, LWsG(28, "CHKPNT", "Checkpoint", 3, 4));
            nWsR.Add(29, LWsG(29, "CGUSTA", "Coastguard station", 1, 7));
            nWsR.Add(30, LWsG(30, "COALNE", "Coastline", 2, 7));
            nWsR.Add(31, LWsG(31, "CONZNE", "Contiguous zone", 3, 2));
            nWsR.Add(32, LWsG(32, "COSARE", "Continental shelf area", 3, 2));
            nWsR.Add(33, LWsG(33, "CTRPNT", "Control point", 1, 4));
            nWsR.Add(34, LWsG(34, "CONVYR", "Conveyor", 3, 8));
            nWsR.Add(35, LWsG(35, "CRANES", "Crane", 3, 4));
            nWsR.Add(36, LWsG(36, "CURENT", "Current - non - gravitational", 1, 5));
            nWsR.Add(37, LWsG(37, "CUSZNE", "Custom zone", 3, 2));
            nWsR.Add(38, LWsG(38, "DAMCON", "Dam", 3, 6));
            nWsR.Add(39, LWsG(39, "DAYMAR", "Daymark", 1, 7));
            nWsR.Add(40, LWsG(40, "DWRTCL", "Deep water route centerline", 2, 6));
            nWsR.Add(41, LWsG(41, "DWRTPT", "Deep water route part", 3, 4));
            nWsR.Add(42, LWsG(42, "DEPARE", "Depth area", 3, 1));
            nWsR.Add(43, LWsG(43, "DEPCNT", "Depth contour", 2, 5));
            nWsR.Add(44, LWsG(44, "DISMAR", "Distance mark", 1, 7));
            nWsR.Add(45, LWsG(45, "DOCARE", "Dock area", 3, 2));
            nWsR.Add(46, LWsG(46, "DRGARE", "Dredged area", 3, 1));
            nWsR.Add(47, LWsG(47, "DRYDOC", "Dry dock", 3, 4));
            nWsR.Add(48, LWsG(48, "DMPGRD", "Dumping ground", 3, 3));
            nWsR.Add(49, LWsG(49, "DYKCON", "Dyke", 3, 3));
            nWsR.Add(50, LWsG(50, "EXEZNE", "Exclusive Economic Zone", 3, 2));
            nWsR.Add(51, LWsG(51, "FAIRWY", "Fairway", 3, 4));
            nWsR.Add(52, LWsG(52, "FNCLNE", "Fence/wall", 2, 3));
            nWsR.Add(53, LWsG(53, "FERYRT", "Ferry route", 3, 3));
            nWsR.Add(54, LWsG(54, "FSHZNE", "Fishery zone", 3, 2));
            nWsR.Add(55, LWsG(55, "FSHFAC", "Fishing facility", 3, 4));
            nWsR.Add(56, LWsG(56, "FSHGRD", "Fishing ground", 3, 3));
            nWsR.Add(57, LWsG(57, "FLODOC", "Floating dock", 3, 5));
            nWsR.Add(58, LWsG(58, "FOGSIG", "Fog signal", 1, 6));
            nWsR.Add(59, LWsG(59, "FORSTC", "Fortified structure", 3, 4));
            nWsR.Add(60, LWsG(60, "FRPARE", "Free port area", 3, 2));
            nWsR.Add(61, LWsG(61, "GATCON", "Gate", 3, 8));
            nWsR.Add(62, LWsG(62, "GRIDRN", "Gridiron", 3, 5));
            nWsR.Add(63, LWsG(63, "HRBARE", "Harbour area (administrative)", 3, 2));
            nWsR.Add(64, LWsG(64, "HRBFAC", "Harbour facility", 3, 4));
            nWsR.Add(65, LWsG(65, "HULKES", "Hulk", 3, 5));
            nWsR.Add(66, LWsG(66, "ICEARE", "Ice area", 3, 3));
            nWsR.Add(67, LWsG(67, "ICNARE", "Incineration area", 3, 3));
            nWsR.Add(68, LWsG(68, "ISTZNE", "Inshore traffic zone", 3, 5));
            nWsR.Add(69, LWsG(69, "LAKARE", "Lake", 3, 2));
            nWsR.Add(70, LWsG(70, "LAKSHR", "Lake shore", 2, 5));
            nWsR.Add(71, LWsG(71, "LNDARE", "Land area", 3, 1));
            nWsR.Add(72, LWsG(72, "LNDELV", "Land elevation", 2, 4));
            nWsR.Add(73, LWsG(73, "LNDRGN", "Land region", 3, 3));
            nWsR.Add(74, LWsG(74, "LNDMRK", "Landmark", 3, 4));
            nWsR.Add(75, LWsG(75, "LIGHTS", "Light", 1, 8));
            nWsR.Add(76, LWsG(76, "LITFLT", "Light float", 1, 8));
            nWsR.Add(77, LWsG(77, "LITVES", "Light vessel", 1, 8));
            nWsR.Add(78, LWsG(78, "LOCMAG", "Local magnetic anomaly", 3, 4));
            nWsR.Add(79, LWsG(79, "LOKBSN", "Lock basin", 3, 2));
            nWsR.Add(80, LWsG(80, "LOGPON", "Log pond", 3, 5));
            nWsR.Add(81, LWsG(81, "MAGVAR", "Magnetic variation", 3, 4));
            nWsR.Add(82, LWsG(82, "MARCUL", "Marine farm/culture", 3, 3));
            nWsR.Add(83, LWsG(83, "MIPARE", "Military practice area", 3, 4));
            nWsR.Add(84, LWsG(84, "MORFAC", "Mooring/warping facility", 3, 6));
            nWsR.Add(85, LWsG(85, "NAVLNE", "Navigation line", 2, 4));
            nWsR.Add(86, LWsG(86, "OBSTRN", "Obstruction", 3, 4));
            nWsR.Add(87, LWsG(87, "OFSPLF", "Offshore platform", 3, 5));
            nWsR.Add(88, LWsG(88, "OSPARE", "Offshore production area", 3, 4));
            nWsR.Add(89, LWsG(89, "OILBAR", "Oil barrier", 2, 4));
            nWsR.Add(90, LWsG(90, "PILPNT", "Pile", 1, 5));
            nWsR.Add(91, LWsG(91, "PILBOP", "Pilot boarding place", 3, 4));
            nWsR.Add(92, LWsG(92, "PIPARE", "Pipeline area", 3, 3));
            nWsR.Add(93, LWsG(93, "PIPOHD", "Pipeline, overhead", 2, 8));
            nWsR.Add(94, LWsG(94, "PIPSOL", "Pipeline, submarine/on land", 2, 6));
            nWsR.Add(95, LWsG(95, "PONTON", "Pontoon", 3, 5));
            nWsR.Add(96, LWsG(96, "PRCARE", "Precautionary area", 3, 4));
            nWsR.Add(97, LWsG(97, "PRDARE", "Production / storage area", 3, 4));
            nWsR.Add(98, LWsG(98, "PYLONS", "Pylon/bridge support", 3, 8));
            nWsR.Add(99, LWsG(99, "RADLNE", "Radar line", 2, 6));
            nWsR.Add(100, LWsG(100, "RADRNG", "Radar range", 3, 3));
            nWsR.Add(101, LWsG(101, "RADRFL", "Radar reflector", 1, 6));
            nWsR.Add(102, LWsG(102, "RADSTA", "Radar station", 1, 5));
            nWsR.Add(103, LWsG(103, "RTPBCN", "Radar transponder beacon", 1, 6));
            nWsR.Add(104, LWsG(104, "RDOCAL", "Radio calling-in point", 2, 6));
            nWsR.Add(105, LWsG(105, "RDOSTA", "Radio station", 1, 4));
            nWsR.Add(106, LWsG(106, "RAILWY", "Railway", 2, 4));
            nWsR.Add(107, LWsG(107, "RAPIDS", "Rapids", 3, 3));
            nWsR.Add(108, LWsG(108, "RCRTCL", "Recommended route centerline", 2, 6));
            nWsR.Add(109, LWsG(109, "RECTRC", "Recommended track", 3, 6));
            nWsR.Add(110, LWsG(110, "RCTLPT", "Recommended Traffic Lane Part", 3, 4));
            nWsR.Add(111, LWsG(111, "RSCSTA", "Rescue station", 1, 7));
            nWsR.Add(112, LWsG(112, "RESARE", "Restricted area", 3, 5));
            nWsR.Add(113, LWsG(113, "RETRFL", "Retro-reflector", 1, 6));
            nWsR.Add(114, LWsG(114, "RIVERS", "River", 3, 2));
            nWsR.Add(115, LWsG(115, "RIVBNK", "River bank", 2, 0));
            nWsR.Add(116, LWsG(116, "ROADWY", "Road", 3, 4));
            nWsR.Add(117, LWsG(117, "RUNWAY", "Runway", 3, 5));
            // This is one of several entries created with 0 for both integers. Code that reads
            // TWsq or BWsw must therefore handle zero, and not only the 1 to 8 values most entries
            // carry.
            nWsR.Add(118, LWsG(118, "SNDWAV", "Sand waves", 3, 4));
            nWsR.Add(119, LWsG(119, "SEAARE", "Sea area / named water area", 3, 0));
            nWsR.Add(120, LWsG(120, "SPLARE", "Sea-plane landing area", 3, 4));
            nWsR.Add(121, LWsG(121, "SBDARE", "Seabed area", 3, 3));
            nWsR.Add(122, LWsG(122, "SLCONS", "Shoreline Construction", 3, 7));
            nWsR.Add(123, LWsG(123, "SISTAT", "Signal station, traffic", 1, 7));
            nWsR.Add(124, LWsG(124, "SISTAW", "Signal station, warning", 1, 7));
            nWsR.Add(125, LWsG(125, "SILTNK", "Silo / tank", 3, 4));
            nWsR.Add(126, LWsG(126, "SLOTOP", "Slope topline", 2, 4));
            nWsR.Add(127, LWsG(127, "SLOGRD", "Sloping ground", 3, 3));
            nWsR.Add(128, LWsG(128, "SMCFAC", "Small craft facility", 3, 4));
            nWsR.Add(129, LWsG(129, "SOUNDG", "Sounding", 1, 6));
            nWsR.Add(130, LWsG(130, "SPRING", "Spring", 1, 4));
            nWsR.Add(131, LWsG(131, "SQUARE", "Square", 0, 0));
            nWsR.Add(132, LWsG(132, "STSLNE", "Straight territorial sea baseline", 2, 3));
            nWsR.Add(133, LWsG(133, "SUBTLN", "Submarine transit lane", 3, 4));
            nWsR.Add(134, LWsG(134, "SWPARE", "Swept Area", 3, 4));
            nWsR.Add(135, LWsG(135, "TESARE", "Territorial sea area", 3, 2));
            nWsR.Add(136, LWsG(136, "TS_PRH", "Tidal stream - harmonic prediction", 3, 2));
            nWsR.Add(137, LWsG(137, "TS_PNH", "Tidal stream - non-harmonic prediction", 3, 2));
            nWsR.Add(138, LWsG(138, "TS_PAD", "Tidal stream panel data", 3, 2));
            nWsR.Add(139, LWsG(139, "TS_TIS", "Tidal stream - time series", 3, 2));
            nWsR.Add(140, LWsG(140, "T_HMON", "Tide - harmonic prediction", 3, 2));
            nWsR.Add(141, LWsG(141, "T_NHMN", "Tide - non-harmonic prediction", 3, 2));
            nWsR.Add(142, LWsG(142, "T_TIMS", "Tidal stream - time series", 3, 2));
            nWsR.Add(143, LWsG(143, "TIDEWY", "Tideway", 3, 7));
            nWsR.Add(144, LWsG(144, "TOPMAR", "Top mark", 1, 4));
            nWsR.Add(145, LWsG(145, "TSELNE", "Traffic Separation Line", 2, 8));
            nWsR.Add(146, LWsG(146, "TSSBND", "Traffic Separation Scheme  Boundary", 2, 7));
            nWsR.Add(147, LWsG(147, "TSSCRS", "Traffic Separation Scheme Crossing", 3, 6));
            nWsR.Add(148, LWsG(148, "TSSLPT", "Traffic Separation Scheme  Lane part", 3, 6));
            nWsR.Add(149, LWsG(149, "TSSRON", "Traffic Separation Scheme  Roundabout", 3, 6));
            nWsR.Add(150, LWsG(150, "TSEZNE", "Traffic Separation Zone", 3, 4));
            nWsR.Add(151, LWsG(151, "TUNNEL", "Tunnel", 3, 4));
            nWsR.Add(152, LWsG(152, "TWRTPT", "Two-way route  part", 3, 4));
            nWsR.Add(153, LWsG(153, "UWTROC", "Underwater rock / awash rock", 1, 4));
            nWsR.Add(154, LWsG(154, "UNSARE", "Unsurveyed area", 3, 0));
            nWsR.Add(155, LWsG(155, "VEGATN", "Vegetation", 3, 3));
            nWsR.Add(156, LWsG(156, "WATTUR", "Water turbulence", 3, 4));
            nWsR.Add(157, LWsG(157, "WATFAL", "Waterfall", 2, 3));
            nWsR.Add(158, LWsG(158, "WEDKLP", "Weed/Kelp", 3, 3));
            nWsR.Add(159, LWsG(159, "WRECKS", "Wreck", 3, 4));
            nWsR.Add(160, LWsG(160, "TS_FEB", "Tidal stream - flood/ebb", 3, 4));
            // A separate block of keys from 300 to 312, again with each key equal to its code.
            // Many entries here pass 0 as the last argument, and two pass 0 for both integers.
            nWsR.Add(300, LWsG(300, "M_ACCY", "Accuracy of data", 3, 0));
            nWsR.Add(301, LWsG(301, "M_CSCL", "Compilation scale of data", 3, 1));
            nWsR.Add(302, LWsG(302, "M_COVR", "Coverage", 3, 1));
            nWsR.Add(303, LWsG(303, "M_HDAT", "Horizontal datum of data", 0, 0));
            nWsR.Add(304, LWsG(304, "M_HOPA", "Horizontal datum shift parameters", 3, 0));
            nWsR.Add(305, LWsG(305, "M_NPUB", "Nautical publication information", 3, 0));
            nWsR.Add(306, LWsG(306, "M_NSYS", "Navigational system of marks", 3, 4));
            nWsR.Add(307, LWsG(307, "M_PROD", "Production information", 3, 0));
            nWsR.Add(308, LWsG(308, "M_QUAL", "Quality of data", 3, 4));
            nWsR.Add(309, LWsG(309, "M_SDAT", "Sounding datum", 3, 0));
            nWsR.Add(310, LWsG(310, "M_SREL", "Survey reliability", 3, 0));
            nWsR.Add(311, LWsG(311, "M_UNIT", "Units of measurement of data", 0, 0));
            nWsR.Add(312, LWsG(312, "M_VDAT", "Vertical datum of data", 3, 0));
            // Keys 400 to 402 all use 0 for both integers, like several others in the table.
            nWsR.Add(400, LWsG(400, "C_AGGR", "Aggregation", 0, 0));
            nWsR.Add(401, LWsG(401, "C_ASSO", "Association", 0, 0));
            nWsR.Add(402, LWsG(402, "C_STAC", "Stacked on/stacked under", 0, 0));
            // Keys 500 to 504. The acronyms here begin with a dollar sign, which is stored in zWsk
            // unchanged.
            nWsR.Add(500, LWsG(500, "$AREAS", "Cartographic area", 3, 2));
            nWsR.Add(501, LWsG(501, "$LINES", "Cartographic line", 2, 6));
            nWsR.Add(502, LWsG(502, "$CSYMB", "Cartographic symbol", 1, 5));
            nWsR.Add(503, LWsG(503, "$COMPS", "Compass", 0, 0));
            nWsR.Add(504, LWsG(504, "$TEXTS", "Text", 3, 7));
            // Each key in this group equals 1000 plus a code already used in the 1 to 160 block.
            // For example, 1003 is 1000 plus 3. Unlike the 17000 block below, the code stored here
            // is the key itself, so record 1003 has fWsx 1003, not 3.
            nWsR.Add(1003, LWsG(1003, "ACHPNT", "Anchor", 1, 8));
            nWsR.Add(1012, LWsG(1012, "BUIREL", "Building, religous", 1, 6));
            nWsR.Add(1027, LWsG(1027, "CHNWIR", "Chain/Wire", 2, 5));
            // The acronym is lowercase and begins with an underscore. Lookups that compare
            // acronyms must match exact case to find this entry.
            nWsR.Add(1075, LWsG(1075, "_extgn", "Light, extinguished", 1, 8));
            nWsR.Add(1083, LWsG(1083, "MONUMT", "Monument", 1, 6));
            nWsR.Add(1144, LWsG(1144, "TOWERS", "Tower", 1, 6));
            nWsR.Add(1159, LWsG(1159, "ZEMCNT", "Zero meter contour", 2, 5));

            // In keys 17000 to 17034 the stored code is an existing code, not the key. Key 17000
            // returns a record with fWsx 3 and acronym ACHBRT, the same values as key 3. Each call
            // to LWsG makes a new HEW, so key 3 and key 17000 hold two separate objects. Because
            // of that, doDestroy frees each one once without touching the same object twice.
            nWsR.Add(17000, LWsG(3, "ACHBRT", "Anchor berth", 3, 5));
            nWsR.Add(17001, LWsG(4, "ACHARE", "Anchorage area", 3, 3));
            nWsR.Add(17002, LWsG(24, "CANBNK", "Canal bank", 2, 0));
            nWsR.Add(17003, LWsG(42, "DEPARE", "Depth area", 3, 1));
            nWsR.Add(17004, LWsG(44, "DISMAR", "Distance mark", 1, 7));
            nWsR.Add(17005, LWsG(112, "RESARE", "Restricted area", 3, 5));
            nWsR.Add(17006, LWsG(115, "RIVBNK", "River bank", 2, 0));
            nWsR.Add(17007, LWsG(123, "SISTAT", "Signal station, traffic", 1, 7));
            nWsR.Add(17008, LWsG(124, "SISTAW", "Signal station, warning", 1, 7));
            nWsR.Add(17009, LWsG(144, "TOPMAR", "Top mark", 1, 4));
            nWsR.Add(17010, LWsG(10, "BERTHS", "Berth", 3, 3));
            nWsR.Add(17011, LWsG(11, "BRIDGE", "Bridge", 3, 8));
            nWsR.Add(17012, LWsG(21, "CBLOHD", "Cable, overhead", 2, 8));
            nWsR.Add(17013, LWsG(53, "FERYRT", "Ferry route", 3, 3));
            nWsR.Add(17014, LWsG(63, "HRBARE", "Harbour area (administrative)", 3, 2));
            nWsR.Add(17015, LWsG(64, "HRBFAC", "Harbour facility", 3, 4));
            nWsR.Add(17016, LWsG(79, "LOKBSN", "Lock basin", 3, 2));
            nWsR.Add(17017, LWsG(104, "RDOCAL", "Radio calling-in point", 2, 6));
            // The code passed here is 306, which comes from the 300 block rather than the 1 to 160
            // range. The key-to-code mapping in this group can point into any earlier block.
            nWsR.Add(17018, LWsG(306, "M_NSYS", "Navigational system of marks", 3, 4));
            nWsR.Add(17019, LWsG(36, "CURENT", "Current - non - gravitational", 1, 5));
            nWsR.Add(17020, LWsG(65, "HULKES", "Hulk", 3, 5));
            nWsR.Add(17021, LWsG(95, "PONTON", "Pontoon", 3, 5));
            nWsR.Add(17022, LWsG(309, "M_SDAT", "Sounding datum", 3, 0));
            nWsR.Add(17023, LWsG(312, "M_VDAT", "Vertical datum of data", 3, 0));
            nWsR.Add(17024, LWsG(93, "PIPOHD", "Pipeline, overhead", 2, 8));
            nWsR.Add(17025, LWsG(57, "FLODOC", "Floating dock", 3, 5));
            // Key 17026 is not added, so a lookup for it finds nothing even though its neighbours
            // exist.
            nWsR.Add(17027, LWsG(28, "CHKPNT", "Checkpoint", 3, 4));
            nWsR.Add(17028, LWsG(7, "BCNLAT", "Beacon, lateral", 1, 8));
            nWsR.Add(17029, LWsG(17, "BOYLAT", "Buoy, lateral", 1, 8));
            nWsR.Add(17030, LWsG(35, "CRANES", "Crane", 3, 4));
            nWsR.Add(17031, LWsG(61, "GATCON", "Gate", 3, 8));
            nWsR.Add(17032, LWsG(122, "SLCONS", "Shoreline Construction", 3, 7));
            nWsR.Add(17033, LWsG(153, "UWTROC", "Underwater rock / awash rock", 1, 4));
            nWsR.Add(17034, LWsG(34, "CONVYR", "Conveyor", 3, 8));
            // From 17050 to 17070 the key equals the code again, and the acronyms are lowercase.
            // The extra spaces inside these calls do not change the arguments.
            nWsR.Add(17050, LWsG(17050, "notmrk", "Notice mark", 1, 8     ));
            nWsR.Add(17051, LWsG(17051, "wtwaxs", "waterway axis", 2, 3     ));
            nWsR.Add(17052, LWsG(17052, "wtwprf", "waterway profile", 2, 3     ));
            // Like several entries in this block, this one passes 0 for both integers.
            nWsR.Add(17053, LWsG(17053, "brgare", "Bridge area", 0, 0     ));
            nWsR.Add(17054, LWsG(17054, "bunsta", "Bunker station", 3, 6     ));
            nWsR.Add(17055, LWsG(17055, "comare", "Communication area", 0, 0     ));
            nWsR.Add(17056, LWsG(17056, "hrbbsn", "Harbour basin", 3, 2     ));
            nWsR.Add(17057, LWsG(17057, "lokare", "Lock area", 0, 0     ));
            nWsR.Add(17058, LWsG(17058, "lkbspt", "Lock basin part", 3, 2     ));
            nWsR.Add(17059, LWsG(17059, "prtare", "port area", 0, 0     ));
            nWsR.Add(17060, LWsG(17060, "bcnwtw", "Beacon water-way", 1, 0     ));
            nWsR.Add(17061, LWsG(17061, "boywtw", "Buoy water-way", 1, 0     ));
            nWsR.Add(17062, LWsG(17062, "refdmp", "refuse dump", 1, 7     ));
            nWsR.Add(17063, LWsG(17063, "rtplpt", "Route planning point", 0, 0     ));
            nWsR.Add(17064, LWsG(17064, "termnl", "terminal", 3, 0     ));
            nWsR.Add(17065, LWsG(17065, "trnbsn", "turning basin", 3, 3     ));
            nWsR.Add(17066, LWsG(17066, "wtware", "Waterway area", 0, 0     ));
            nWsR.Add(17067, LWsG(17067, "wtwgag", "Waterway gauge", 1, 7     ));
            nWsR.Add(17068, LWsG(17068, "tisdge", "Time Schedule - in general", 0, 0     ));
            nWsR.Add(17069, LWsG(17069, "vehtrf", "Vehicle transfer", 3, 6     ));
            nWsR.Add(17070, LWsG(17070, "excnst", "Exceptional navigation strcuture", 3, 6     ));

            // These last two HEW entries also use 0 for both integers. Their acronyms start with a
            // lowercase prefix and an underscore.
            nWsR.Add(18001, LWsG(18001, "lg_sdm", "Maximum permitted ship dimensions", 0, 0));
            nWsR.Add(18002, LWsG(18002, "lg_vsp", "Maximum permitted vessel speed", 0, 0));

            // The attribute table starts here. Keys 1 to 189 run without gaps and each key equals
            // the code given to nWso. Most entries in this range use kind 'F'.
            wWsn.Add(1, nWso(1, "AGENCY", 'F'));
            wWsn.Add(2, nWso(2, "BCNSHP", 'F'));
            wWsn.Add(3, nWso(3, "BUISHP", 'F'));
            wWsn.Add(4, nWso(4, "BOYSHP", 'F'));
            wWsn.Add(5, nWso(5, "BURDEP", 'F'));
            wWsn.Add(6, nWso(6, "CALSGN", 'F'));
            wWsn.Add(7, nWso(7, "CATAIR", 'F'));
            wWsn.Add(8, nWso(8, "CATACH", 'F'));
            wWsn.Add(9, nWso(9, "CATBRG", 'F'));
            wWsn.Add(10, nWso(10, "CATBUA", 'F'));
            wWsn.Add(11, nWso(11, "CATCBL", 'F'));
            wWsn.Add(12, nWso(12, "CATCAN", 'F'));
            wWsn.Add(13, nWso(13, "CATCAM", 'F'));
            wWsn.Add(14, nWso(14, "CATCHP", 'F'));
            wWsn.Add(15, nWso(15, "CATCOA", 'F'));
            wWsn.Add(16, nWso(16, "CATCTR", 'F'));
            wWsn.Add(17, nWso(17, "CATCON", 'F'));
            wWsn.Add(18, nWso(18, "CATCOV", 'F'));
            wWsn.Add(19, nWso(19, "CATCRN", 'F'));
            wWsn.Add(20, nWso(20, "CATDAM", 'F'));
            wWsn.Add(21, nWso(21, "CATDIS", 'F'));
            wWsn.Add(22, nWso(22, "CATDOC", 'F'));
            wWsn.Add(23, nWso(23, "CATDPG", 'F'));
            wWsn.Add(24, nWso(24, "CATFNC", 'F'));
            wWsn.Add(25, nWso(25, "CATFRY", 'F'));
            wWsn.Add(26, nWso(26, "CATFIF", 'F'));
            wWsn.Add(27, nWso(27, "CATFOG", 'F'));
            wWsn.Add(28, nWso(28, "CATFOR", 'F'));
            wWsn.Add(29, nWso(29, "CATGAT", 'F'));
            wWsn.Add(30, nWso(30, "CATHAF", 'F'));
            wWsn.Add(31, nWso(31, "CATHLK", 'F'));
            wWsn.Add(32, nWso(32, "CATICE", 'F'));
            wWsn.Add(33, nWso(33, "CATINB", 'F'));
            wWsn.Add(34, nWso(34, "CATLND", 'F'));
            wWsn.Add(35, nWso(35, "CATLMK", 'F'));
            wWsn.Add(36, nWso(36, "CATLAM", 'F'));
            wWsn.Add(37, nWso(37, "CATLIT", 'F'));
            wWsn.Add(38, nWso(38, "CATMFA", 'F'));
            wWsn.Add(39, nWso(39, "CATMPA", 'F'));
            wWsn.Add(40, nWso(40, "CATMOR", 'F'));
            wWsn.Add(41, nWso(41, "CATNAV", 'F'));
            wWsn.Add(42, nWso(42, "CATOBS", 'F'));
            wWsn.Add(43, nWso(43, "CATOFP", 'F'));
            wWsn.Add(44, nWso(44, "CATOLB", 'F'));
            wWsn.Add(45, nWso(45, "CATPLE", 'F'));
            wWsn.Add(46, nWso(46, "CATPIL", 'F'));
            wWsn.Add(47, nWso(47, "CATPIP", 'F'));
            wWsn.Add(48, nWso(48, "CATPRA", 'F'));
            wWsn.Add(49, nWso(49, "CATPYL", 'F'));
            wWsn.Add(50, nWso(50, "CATQUA", 'F'));
            wWsn.Add(51, nWso(51, "CATRAS", 'F'));
            wWsn.Add(52, nWso(52, "CATRTB", 'F'));
            wWsn.Add(53, nWso(53, "CATROS", 'F'));
            wWsn.Add(54, nWso(54, "CATTRK", 'F'));
            wWsn.Add(55, nWso(55, "CATRSC", 'F'));
            wWsn.Add(56, nWso(56, "CATREA", 'F'));
            wWsn.Add(57, nWso(57, "CATROD", 'F'));
            wWsn.Add(58, nWso(58, "CATRUN", 'F'));
            wWsn.Add(59, nWso(59, "CATSEA", 'F'));
            wWsn.Add(60, nWso(60, "CATSLC", 'F'));
            wWsn.Add(61, nWso(61, "CATSIT", 'F'));
            wWsn.Add(62, nWso(62, "CATSIW", 'F'));
            wWsn.Add(63, nWso(63, "CATSIL", 'F'));
            wWsn.Add(64, nWso(64, "CATSLO", 'F'));
            wWsn.Add(65, nWso(65, "CATSCF", 'F'));
            wWsn.Add(66, nWso(66, "CATSPM", 'F'));
            wWsn.Add(67, nWso(67, "CATTSS", 'F'));
            wWsn.Add(68, nWso(68, "CATVEG", 'F'));
            wWsn.Add(69, nWso(69, "CATWAT", 'F'));
            wWsn.Add(70, nWso(70, "CATWED", 'F'));
            wWsn.Add(71, nWso(71, "CATWRK", 'F'));
            wWsn.Add(72, nWso(72, "CATZOC", 'F'));
            // In the 1 to 189 range, kind '$' is used only where the acronym starts with '$'. For
            // example, 73 has "$SPACE" and 74 has "$CHARS".
            wWsn.Add(73, nWso(73, "$SPACE", '$'));
            wWsn.Add(74, nWso(74, "$CHARS", '$'));
            wWsn.Add(75, nWso(75, "COLOUR", 'F'));
            wWsn.Add(76, nWso(76, "COLPAT", 'F'));
            wWsn.Add(77, nWso(77, "COMCHA", 'F'));
            wWsn.Add(78, nWso(78, "$CSIZE", '$'));
            wWsn.Add(79, nWso(79, "CPDATE", 'F'));
            wWsn.Add(80, nWso(80, "CSCALE", 'F'));
            wWsn.Add(81, nWso(81, "CONDTN", 'F'));
            wWsn.Add(82, nWso(82, "CONRAD", 'F'));
            wWsn.Add(83, nWso(83, "CONVIS", 'F'));
            wWsn.Add(84, nWso(84, "CURVEL", 'F'));
            wWsn.Add(85, nWso(85, "DATEND", 'F'));
            wWsn.Add(86, nWso(86, "DATSTA", 'F'));
            wWsn.Add(87, nWso(87, "DRVAL1", 'F'));
            wWsn.Add(88, nWso(88, "DRVAL2", 'F'));
            wWsn.Add(89, nWso(89, "DUNITS", 'F'));
            wWsn.Add(90, nWso(90, "ELEVAT", 'F'));
            wWsn.Add(91, nWso(91, "ESTRNG", 'F'));
            wWsn.Add(92, nWso(92, "EXCLIT", 'F'));
            wWsn.Add(93, nWso(93, "EXPSOU", 'F'));
            wWsn.Add(94, nWso(94, "FUNCTN", 'F'));
            wWsn.Add(95, nWso(95, "HEIGHT", 'F'));
            wWsn.Add(96, nWso(96, "HUNITS", 'F'));
            wWsn.Add(97, nWso(97, "HORACC", 'F'));
            wWsn.Add(98, nWso(98, "HORCLR", 'F'));
            wWsn.Add(99, nWso(99, "HORLEN", 'F'));
            wWsn.Add(100, nWso(100, "HORWID", 'F'));
            wWsn.Add(101, nWso(101, "ICEFAC", 'F'));
            wWsn.Add(102, nWso(102, "INFORM", 'F'));
            wWsn.Add(103, nWso(103, "JRSDTN", 'F'));
            wWsn.Add(104, nWso(104, "$JUSTH", '$'));
            wWsn.Add(105, nWso(105, "$JUSTV", '$'));
            wWsn.Add(106, nWso(106, "LIFCAP", 'F'));
            wWsn.Add(107, nWso(107, "LITCHR", 'F'));
            wWsn.Add(108, nWso(108, "LITVIS", 'F'));
            wWsn.Add(109, nWso(109, "MARSYS", 'F'));
            wWsn.Add(110, nWso(110, "MLTYLT", 'F'));
            wWsn.Add(111, nWso(111, "NATION", 'F'));
            wWsn.Add(112, nWso(112, "NATCON", 'F'));
            wWsn.Add(113, nWso(113, "NATSUR", 'F'));
            wWsn.Add(114, nWso(114, "NATQUA", 'F'));
            wWsn.Add(115, nWso(115, "NMDATE", 'F'));
            wWsn.Add(116, nWso(116, "OBJNAM", 'F'));
            wWsn.Add(117, nWso(117, "ORIENT", 'F'));
            wWsn.Add(118, nWso(118, "PEREND", 'F'));
            wWsn.Add(119, nWso(119, "PERSTA", 'F'));
            wWsn.Add(120, nWso(120, "PICREP", 'F'));
            wWsn.Add(121, nWso(121, "PILDST", 'F'));
            wWsn.Add(122, nWso(122, "PRCTRY", 'F'));
            wWsn.Add(123, nWso(123, "PRODCT", 'F'));
            wWsn.Add(124, nWso(124, "PUBREF", 'F'));
            wWsn.Add(125, nWso(125, "QUASOU", 'F'));
            wWsn.Add(126, nWso(126, "RADWAL", 'F'));
            wWsn.Add(127, nWso(127, "RADIUS", 'F'));
            wWsn.Add(128, nWso(128, "RECDAT", 'F'));
            wWsn.Add(129, nWso(129, "RECIND", 'F'));
            wWsn.Add(130, nWso(130, "RYRMGV", 'F'));
            wWsn.Add(131, nWso(131, "RESTRN", 'F'));
            wWsn.Add(132, nWso(132, "SCAMAX", 'F'));
            wWsn.Add(133, nWso(133, "SCAMIN", 'F'));
            wWsn.Add(134, nWso(134, "SCVAL1", 'F'));
            wWsn.Add(135, nWso(135, "SCVAL2", 'F'));
            wWsn.Add(136, nWso(136, "SECTR1", 'F'));
            wWsn.Add(137, nWso(137, "SECTR2", 'F'));
            wWsn.Add(138, nWso(138, "SHIPAM", 'F'));
            wWsn.Add(139, nWso(139, "SIGFRQ", 'F'));
            wWsn.Add(140, nWso(140, "SIGGEN", 'F'));
            wWsn.Add(141, nWso(141, "SIGGRP", 'F'));
            wWsn.Add(142, nWso(142, "SIGPER", 'F'));
            wWsn.Add(143, nWso(143, "SIGSEQ", 'F'));
            wWsn.Add(144, nWso(144, "SOUACC", 'F'));
            wWsn.Add(145, nWso(145, "SDISMX", 'F'));
            wWsn.Add(146, nWso(146, "SDISMN", 'F'));
            wWsn.Add(147, nWso(147, "SORDAT", 'F'));
            wWsn.Add(148, nWso(148, "SORIND", 'F'));
            wWsn.Add(149, nWso(149, "STATUS", 'F'));
            wWsn.Add(150, nWso(150, "SURATH", 'F'));
            wWsn.Add(151, nWso(151, "SUREND", 'F'));
            wWsn.Add(152, nWso(152, "SURSTA", 'F'));
            wWsn.Add(153, nWso(153, "SURTYP", 'F'));
            wWsn.Add(154, nWso(154, "$SCALE", '$'));
            wWsn.Add(155, nWso(155, "$SCODE", '$'));
            wWsn.Add(156, nWso(156, "TECSOU", 'F'));
            wWsn.Add(157, nWso(157, "$TXSTR", '$'));
            wWsn.Add(158, nWso(158, "TXTDSC", 'F'));
            wWsn.Add(159, nWso(159, "TS_TSP", 'F'));
            wWsn.Add(160, nWso(160, "TS_TSV", 'F'));
            wWsn.Add(161, nWso(161, "T_ACWL", 'F'));
            wWsn.Add(162, nWso(162, "T_HWLW", 'F'));
            wWsn.Add(163, nWso(163, "T_MTOD", 'F'));
            wWsn.Add(164, nWso(164, "T_THDF", 'F'));
            wWsn.Add(165, nWso(165, "T_TINT", 'F'));
            wWsn.Add(166, nWso(166, "T_TSVL", 'F'));
            wWsn.Add(167, nWso(167, "T_VAHC", 'F'));
            wWsn.Add(168, nWso(168, "TIMEND", 'F'));
            wWsn.Add(169, nWso(169, "TIMSTA", 'F'));
            wWsn.Add(170, nWso(170, "$TINTS", '$'));
            wWsn.Add(171, nWso(171, "TOPSHP", 'F'));
            wWsn.Add(172, nWso(172, "TRAFIC", 'F'));
            wWsn.Add(173, nWso(173, "VALACM", 'F'));
            wWsn.Add(174, nWso(174, "VALDCO", 'F'));
            wWsn.Add(175, nWso(175, "VALLMA", 'F'));
            wWsn.Add(176, nWso(176, "VALMAG", 'F'));
            wWsn.Add(177, nWso(177, "VALMXR", 'F'));
            wWsn.Add(178, nWso(178, "VALNMR", 'F'));
            wWsn.Add(179, nWso(179, "VALSOU", 'F'));
            wWsn.Add(180, nWso(180, "VERACC", 'F'));
            wWsn.Add(181, nWso(181, "VERCLR", 'F'));
            wWsn.Add(182, nWso(182, "VERCCL", 'F'));
            wWsn.Add(183, nWso(183, "VERCOP", 'F'));
            wWsn.Add(184, nWso(184, "VERCSA", 'F'));
            wWsn.Add(185, nWso(185, "VERDAT", 'F'));
            wWsn.Add(186, nWso(186, "VERLEN", 'F'));
            wWsn.Add(187, nWso(187, "WATLEV", 'F'));
            wWsn.Add(188, nWso(188, "CAT_TS", 'F'));
            wWsn.Add(189, nWso(189, "PUNITS", 'F'));
            // Keys 300 to 304 use kind 'N'. Entry 303 has acronym "$NTXST" but kind 'N', not '$'.
            // The kind is passed on its own for each entry and does not follow from the acronym's
            // first character.
            wWsn.Add(300, nWso(300, "NINFOM", 'N'));
            wWsn.Add(301, nWso(301, "NOBJNM", 'N'));
            wWsn.Add(302, nWso(302, "NPLDST", 'N'));
            wWsn.Add(303, nWso(303, "$NTXST", 'N'));
            wWsn.Add(304, nWso(304, "NTXTDS", 'N'));
            // Keys 400 to 402 are the only entries with kind 'S'. The whole table uses exactly
            // four kinds: 'F', '$', 'N' and 'S'.
            wWsn.Add(400, nWso(400, "HORDAT", 'S'));
            wWsn.Add(401, nWso(401, "POSACC", 'S'));
            wWsn.Add(402, nWso(402, "QUAPOS", 'S'));

            // These keys also appear in nWsR, but the two dictionaries are separate, so there is
            // no clash. Key 17000 here gives the attribute "catach", while in nWsR it gives the
            // ACHBRT object record. The lowercase acronyms here are different strings from the
            // uppercase ones in the 1 to 189 range. For example, key 8 holds "CATACH" and key
            // 17000 holds "catach", so any acronym search that is case-sensitive sees them as two
            // entries.
            wWsn.Add(17000, nWso(17000, "catach", 'F'));
            wWsn.Add(17001, nWso(17001, "catdis", 'F'));
            wWsn.Add(17002, nWso(17002, "catsit", 'F'));
            wWsn.Add(17003, nWso(17003, "catsiw", 'F'));
            wWsn.Add(17004, nWso(17004, "restrn", 'F'));
            wWsn.Add(17005, nWso(17005, "verdat", 'F'));
            wWsn.Add(17006, nWso(17006, "catbrg", 'F'));
            wWsn.Add(17007, nWso(17007, "catfry", 'F'));
            wWsn.Add(17008, nWso(17008, "cathaf", 'F'));
            wWsn.Add(17009, nWso(17009, "marsys", 'F'));
            wWsn.Add(17010, nWso(17010, "catchp", 'F'));
            wWsn.Add(17011, nWso(17011, "catlam", 'F'));
            wWsn.Add(17012, nWso(17012, "catslc", 'F'));
            // Keys 17053, 17054 and 17079 are not added, so lookups for them fail. The run picks
            // up again at 17055 and at 17080.
            wWsn.Add(17050, nWso(17050, "addmrk", 'F'));
            wWsn.Add(17051, nWso(17051, "catbnk", 'F'));
            wWsn.Add(17052, nWso(17052, "catnmk", 'F'));
            wWsn.Add(17055, nWso(17055, "clsdng", 'F'));
            wWsn.Add(17056, nWso(17056, "dirimp", 'F'));
            wWsn.Add(17057, nWso(17057, "disbk1", 'F'));
            wWsn.Add(17058, nWso(17058, "disbk2", 'F'));
            wWsn.Add(17059, nWso(17059, "disipu", 'F'));
            wWsn.Add(17060, nWso(17060, "disipd", 'F'));
            wWsn.Add(17061, nWso(17061, "eleva1", 'F'));
            wWsn.Add(17062, nWso(17062, "eleva2", 'F'));
            wWsn.Add(17063, nWso(17063, "fnctnm", 'F'));
            wWsn.Add(17064, nWso(17064, "wtwdis", 'F'));
            wWsn.Add(17065, nWso(17065, "bunves", 'F'));
            wWsn.Add(17066, nWso(17066, "catbrt", 'F'));
            wWsn.Add(17067, nWso(17067, "catbun", 'F'));
            wWsn.Add(17068, nWso(17068, "catccl", 'F'));
            wWsn.Add(17069, nWso(17069, "catcom", 'F'));
            wWsn.Add(17070, nWso(17070, "cathbr", 'F'));
            wWsn.Add(17071, nWso(17071, "catrfd", 'F'));
            wWsn.Add(17072, nWso(17072, "cattml", 'F'));
            wWsn.Add(17073, nWso(17073, "comctn", 'F'));
            wWsn.Add(17074, nWso(17074, "horcll", 'F'));
            wWsn.Add(17075, nWso(17075, "horclw", 'F'));
            wWsn.Add(17076, nWso(17076, "trshgd", 'F'));
            wWsn.Add(17077, nWso(17077, "unlocd", 'F'));
            wWsn.Add(17078, nWso(17078, "catgag", 'F'));
            wWsn.Add(17080, nWso(17080, "higwat", 'F'));
            wWsn.Add(17081, nWso(17081, "hignam", 'F'));
            wWsn.Add(17082, nWso(17082, "lowwat", 'F'));
            wWsn.Add(17083, nWso(17083, "lownam", 'F'));
            wWsn.Add(17084, nWso(17084, "meawat", 'F'));
            wWsn.Add(17085, nWso(17085, "meanam", 'F'));
            wWsn.Add(17086, nWso(17086, "othwat", 'F'));
            wWsn.Add(17087, nWso(17087, "othnam", 'F'));
            wWsn.Add(17088, nWso(17088, "reflev", 'F'));
            wWsn.Add(17089, nWso(17089, "sdrlev", 'F'));
            wWsn.Add(17090, nWso(17090, "vcrlev", 'F'));
            wWsn.Add(17091, nWso(17091, "catvtr", 'F'));
            wWsn.Add(17092, nWso(17092, "cattab", 'F'));
            wWsn.Add(17093, nWso(17093, "schref", 'F'));
            wWsn.Add(17094, nWso(17094, "useshp", 'F'));
            wWsn.Add(17095, nWso(17095, "curvhw", 'F'));
            wWsn.Add(17096, nWso(17096, "curvlw", 'F'));
            wWsn.Add(17097, nWso(17097, "curvmw", 'F'));
            wWsn.Add(17098, nWso(17098, "curvow", 'F'));
            wWsn.Add(17099, nWso(17099, "aptref", 'F'));
            wWsn.Add(17100, nWso(17100, "catexs", 'F'));
            wWsn.Add(17101, nWso(17101, "catcbl", 'F'));
            wWsn.Add(17102, nWso(17102, "cathlk", 'F'));
            wWsn.Add(17103, nWso(17103, "hunits", 'F'));
            wWsn.Add(17104, nWso(17104, "watlev", 'F'));
            // Key 17112 stands alone after 17104. Keys 17105 to 17111 have no entries.
            wWsn.Add(17112, nWso(17112, "catwwm", 'F'));
            // Keys 18001 to 18027 are contiguous, and each key equals its code.
            wWsn.Add(18001, nWso(18001, "lg_spd", 'F'));
            wWsn.Add(18002, nWso(18002, "lg_spr", 'F'));
            wWsn.Add(18003, nWso(18003, "lg_bme", 'F'));
            wWsn.Add(18004, nWso(18004, "lg_lgs", 'F'));
            wWsn.Add(18005, nWso(18005, "lg_drt", 'F'));
            wWsn.Add(18006, nWso(18006, "lg_wdp", 'F'));
            wWsn.Add(18007, nWso(18007, "lg_wdu", 'F'));
            wWsn.Add(18008, nWso(18008, "lg_rel", 'F'));
            wWsn.Add(18009, nWso(18009, "lg_fnc", 'F'));
            wWsn.Add(18010, nWso(18010, "lg_des", 'F'));
            wWsn.Add(18011, nWso(18011, "lg_pbr", 'F'));
            wWsn.Add(18012, nWso(18012, "lc_csi", 'F'));
            wWsn.Add(18013, nWso(18013, "lc_cse", 'F'));
            wWsn.Add(18014, nWso(18014, "lc_asi", 'F'));
            wWsn.Add(18015, nWso(18015, "lc_ase", 'F'));
            wWsn.Add(18016, nWso(18016, "lc_cci", 'F'));
            wWsn.Add(18017, nWso(18017, "lc_cce", 'F'));
            wWsn.Add(18018, nWso(18018, "lc_bm1", 'F'));
            wWsn.Add(18019, nWso(18019, "lc_bm2", 'F'));
            wWsn.Add(18020, nWso(18020, "lc_lg1", 'F'));
            wWsn.Add(18021, nWso(18021, "lc_lg2", 'F'));
            wWsn.Add(18022, nWso(18022, "lc_dr1", 'F'));
            wWsn.Add(18023, nWso(18023, "lc_dr2", 'F'));
            wWsn.Add(18024, nWso(18024, "lc_sp1", 'F'));
            wWsn.Add(18025, nWso(18025, "lc_sp2", 'F'));
            wWsn.Add(18026, nWso(18026, "lc_wd1", 'F'));
            wWsn.Add(18027, nWso(18027, "lc_wd2", 'F'));

            // This single entry and the one after it are the only keys above 18027 in either
            // table.
            wWsn.Add(33066, nWso(33066, "shptyp", 'F'));

            wWsn.Add(40000, nWso(40000, "updmsg", 'F'));
        }

        /// <summary>
        /// Frees everything the object owns, in a fixed order. For each table it frees every value
        /// first, then clears the dictionary, then frees the dictionary itself. Freeing the values
        /// must come before freeing the dictionary, because after that the records can no longer be
        /// reached and would be left alive. base.doDestroy runs last, after both tables are gone.
        /// </summary>
        protected internal override void doDestroy() {
            // The loop over values runs only when the field is not null. Each value gets its own
            // call to FreeObjectNotNil; since every value is a separate object, as noted in EWsh,
            // none is freed twice.
            if (nWsR != null) {
                foreach (KeyValuePair<int, HEW> kvp in nWsR) {
                    LorlaRel.RTL.__Global.FreeObjectNotNil(kvp.Value);
                }
            }
            // Clearing after the loop drops the entries whose values have just been freed. After
            // this the dictionary holds only empty state when it is itself freed.
            nWsR.Clear();
            // FreeObject takes its argument by reference as an object, so the typed field is first
            // copied into an object variable. The cast back afterwards writes into nWsR whatever
            // FreeObject left in that variable.
            object tmp_nWsR = (TDictionary<int, HEW>)nWsR;
            __Global.FreeObject(ref tmp_nWsR);
            nWsR = (TDictionary<int, HEW>)tmp_nWsR;

            // Same steps for the attribute table: free each UEG, clear the dictionary, then free
            // the dictionary through an object temporary.
            if (wWsn != null) {
                foreach (KeyValuePair<int, UEG> kvp in wWsn) {
                    LorlaRel.RTL.__Global.FreeObjectNotNil(kvp.Value);
                }
            }
            wWsn.Clear();
            object tmp_wWsn = (TDictionary<int, UEG>)wWsn;
            __Global.FreeObject(ref tmp_wWsn);
            wWsn = (TDictionary<int, UEG>)tmp_wWsn;

            // The base class is torn down only after both tables and all their records are freed.
            base.doDestroy();

        }

        /// <summary>
        /// Constructing a JEo fills both tables right away. Readers can use nWsR and wWsn as soon
        /// as the constructor returns, with no separate initialise call.
        /// </summary>
        public JEo() {
            // These two calls run before either dictionary exists, so nothing they do can read or
            // change the tables.
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
            mbd.rbKt();
            // Both dictionaries must exist before EWsh runs, because EWsh calls Add on each of
            // them directly. If this order were swapped, the Add calls would have no dictionary to
            // add to.
            nWsR = new TDictionary<int, HEW>();
            wWsn = new TDictionary<int, UEG>();
            // Filling the tables last means that once construction finishes, every fixed entry is
            // present.
            EWsh();
        }

        /// <summary>
        /// Makes a new HEW and copies the five arguments into it unchanged, with no range checks or
        /// trimming. Each call returns a different object, even when the arguments are identical,
        /// which is what lets the same code appear under two keys. The code argument is stored
        /// separately from any dictionary key the caller later uses.
        /// </summary>
        internal static HEW LWsG(int code, string acronym, string description, int primitive, int priority) {
            HEW hew = new HEW();
            // fWsx holds the code passed in. It can differ from the key under which the record is
            // stored; for example, key 17000 holds fWsx 3.
            hew.fWsx = code;
            hew.zWsk = acronym;
            hew.VWsy = description;
            // TWsq and BWsw keep the two integer arguments. In EWsh the first ranges from 0 to 3
            // and the second from 0 to 8, but nothing here enforces those ranges.
            hew.TWsq = primitive;
            hew.BWsw = priority;

            return hew;
        }

        /// <summary>
        /// Makes a new UEG and copies the code, acronym and kind into it without checks. Like LWsG,
        /// it returns a separate object on each call, and the caller takes ownership until
        /// doDestroy frees it.
        /// </summary>
        internal static UEG nWso(int code, string acronym, char kind) {
            UEG ueg = new UEG();
            // YWsE holds the code. In EWsh it always equals the key the record is stored under.
            ueg.YWsE = code;
            ueg.zWsu = acronym;
            // VWsC stores the kind character exactly as given. It is not derived from the acronym,
            // as entry 303 shows.
            ueg.VWsC = kind;

            return ueg;
        }
    }
}
