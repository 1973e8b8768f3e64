/*
 * Holds seven lookup tables of feature attribute codes. Each table is an array of DlgAttributeCode
 * entries that pair a numeric Major and Minor code with a Description text. The static constructor
 * fills all seven tables once, before any field is first read, by allocating each array and then
 * calling the matching Init method, which assigns its field a new array built from a literal list.
 * ParameterCodes keys its entries by Major alone and sets Minor to -1. Each of the other six
 * tables uses one Major for every entry (50, 90, 170, 180, 190 or 300) and tells entries apart by
 * Minor. The Init methods share no state with one another.
 */
namespace Internal {
using System ;
using System.Windows.Forms ;
using System.IO ;

using LorlaRel.RENNORIX ;

    /// <summary>
    /// The class has no instance members, so all access goes through the static fields. Reading any
    /// field first triggers the static constructor, so a reader gets the filled table rather than
    /// null, unless some caller has since assigned the field itself.
    /// </summary>
    internal static class DlgAttributeCodes
    {
        /// <summary>
        /// Holds 29 entries keyed by Major alone. Every entry has Minor -1, so a pair whose Minor
        /// is 0 or more never matches one of them. Majors rise from 20 to 308 with no repeats, yet
        /// Majors 93 and 94 carry the same Description, so the text alone does not identify a code.
        /// The field is public, static and writable, so code that replaces the array or an element
        /// changes what every later reader sees.
        /// </summary>
        public static DlgAttributeCode [] ParameterCodes ;
        /// <summary>
        /// Holds 107 entries, all with Major 50. Their Minor values rise from 1 to 639 without
        /// repeats but with gaps, so an entry's array index is not its Minor: index 0 holds Minor
        /// 1, and the last index, 106, holds Minor 639.
        /// </summary>
        public static DlgAttributeCode [] HydrographyCodes ;
        /// <summary>
        /// Holds 31 entries, all with Major 90, with Minor rising from 0 to 301. Minor 0 is a real
        /// entry here, so 0 cannot serve as a "no Minor" marker for this table.
        /// </summary>
        public static DlgAttributeCode [] BoundaryCodes ;
        /// <summary>
        /// Holds 75 entries, all with Major 170, with Minor rising from 0 to 659. Several Minors
        /// share one Description; for example, 201 to 204 all read "Primary Route; Class 1", so
        /// turning a Description back into a code can yield more than one Minor.
        /// </summary>
        public static DlgAttributeCode [] RoadCodes ;
        /// <summary>
        /// Holds 25 entries, all with Major 180, with Minor rising from 0 to 613. Some of its
        /// Minors are also used in RoadCodes but with a different meaning, so a Minor must be read
        /// together with its Major.
        /// </summary>
        public static DlgAttributeCode [] RailroadCodes ;
        /// <summary>
        /// Holds 23 entries, all with Major 190, with Minor rising from 0 to 607. Entries are
        /// grouped by that Major, not by the field name: besides Pipeline, the table lists power
        /// and telephone lines, a monorail, a ski lift, landing strips and a helipad.
        /// </summary>
        public static DlgAttributeCode [] PipelineCodes ;
        /// <summary>
        /// Holds 40 entries, all with Major 300, with Minor rising from 1 to 625. Unlike the
        /// boundary, road, railroad and pipeline tables, it has no Minor 0 entry.
        /// </summary>
        public static DlgAttributeCode [] SurveyCodes ;

        /// <summary>
        /// Runs once per application domain, at the first access to any static member. The runtime
        /// blocks other threads until it finishes, so they never see a half-filled table. Each
        /// field is first given an array of exactly the length its Init method produces, and then
        /// the seven Init calls assign the final arrays. If constructing any entry throws, the
        /// runtime reports a TypeInitializationException, and every later use of the class throws
        /// that exception again.
        /// </summary>
        static DlgAttributeCodes()
        {
            // Allocates 29 slots, equal to the number of entries InitParameterCodes lists. The
            // elements hold their default value until that call assigns the field a new, filled
            // array.
            ParameterCodes = new DlgAttributeCode [ 29 ] ;
            // Allocates 107 slots, equal to the number of entries InitHydrographyCodes lists. The
            // length is the entry count, not the largest Minor: Minor 639 needs no index 639
            // because entries are stored one after another with no holes.
            HydrographyCodes = new DlgAttributeCode [ 107 ] ;
            // Allocates 31 slots, matching the entries of InitBoundaryCodes, which run from Minor
            // 0 through 301.
            BoundaryCodes = new DlgAttributeCode [ 31 ] ;
            // Allocates 75 slots, matching InitRoadCodes; this is the largest table after
            // hydrography. Nineteen of its entries sit in the 601 to 624 qualifier band and ten
            // more in the 650 to 659 width band.
            RoadCodes = new DlgAttributeCode [ 75 ] ;
            // Allocates 25 slots, matching the entries of InitRailroadCodes; only the pipeline
            // table, at 23, is smaller.
            RailroadCodes = new DlgAttributeCode [ 25 ] ;
            // Allocates 23 slots, matching the entries of InitPipelineCodes; this is the smallest
            // of the seven tables.
            PipelineCodes = new DlgAttributeCode [ 23 ] ;
            // Allocates 40 slots, matching InitSurveyCodes. Across all seven tables the counts add
            // up to 330 entries: 29 + 107 + 31 + 75 + 25 + 23 + 40.
            SurveyCodes = new DlgAttributeCode [ 40 ] ;
            // Each Init call writes only its own field and reads none of the others, so the seven
            // calls would give the same result in any order. This one fills ParameterCodes.
            InitParameterCodes() ;
            // Gives HydrographyCodes the filled 107-entry array in place of the default-filled one
            // made above. No outside reader can hold the earlier array, since this constructor
            // finishes before any outside code reads the field.
            InitHydrographyCodes() ;
            // The Init methods are internal, not private, so other code in the assembly can call
            // one again. Doing so builds fresh entries and restores that table's listed contents,
            // leaving behind any edits made to the earlier array through the public field.
            InitBoundaryCodes() ;
            // Fills RoadCodes. After this call returns, RoadCodes.Length is 75 and index 0 holds
            // Major 170, Minor 0.
            InitRoadCodes() ;
            // Fills RailroadCodes. That table shares several Minor numbers and texts with
            // RoadCodes (0, 1, 2, 7, 100, 299, 601 and 602), but not all of its Minors, as
            // InitRailroadCodes shows.
            InitRailroadCodes() ;
            // Fills PipelineCodes. Like RoadCodes and RailroadCodes, it starts at Minor 0,
            // Photorevised Feature, and has 100 Void Area and 299 Processing Line.
            InitPipelineCodes() ;
            // This is the last of the seven calls. Once it returns, the constructor ends, every
            // field holds its final array, and the access that triggered the constructor proceeds.
            InitSurveyCodes() ;
        }

        /// <summary>
        /// Builds the ParameterCodes table, where the Major number alone names the kind of value
        /// and Minor is always -1, a value no entry in the six Major-and-Minor tables uses. Several
        /// Majors split one kind of value by unit or range: 51 is water surface elevation in whole
        /// feet up to 9999, 54 the same above 9999, 52 the same in whole meters, and 56 and 57
        /// below datum in feet and meters. Likewise, 302 and 303 are township numbers north and
        /// south of the baseline, and 304 and 305 are range numbers east and west of the principal
        /// meridian.
        /// </summary>
        internal static void InitParameterCodes()
        {
            // Assigns a new array built from the literal, in which each entry is preceded by a
            // comment in "@=Major;Description" form. Where comment and Description differ, the
            // array holds the Description string. For 179, the comment has "Road or Street; Class
            // 3" but the stored text is "Road or Street, Class 3". For 20, the comment carries no
            // text but the stored Description is "Contour". Some Descriptions, such as 51's,
            // contain semicolons, so splitting one on ';' breaks a single label into pieces. The
            // text of 181 ends with a space, so an exact match against "Number of Tracks" without
            // the space fails.
            ParameterCodes = new DlgAttributeCode [] { 
                // @=20;
                new DlgAttributeCode { Major = 20, Minor = -1,
                    Description = "Contour"
                },
                // @=51;Water Surface Elev.;Whole Feet; 9999 or Less
                new DlgAttributeCode { Major = 51, Minor = -1,
                    Description = "Water Surface Elev.;Whole Feet; 9999 or Less"
                },
                // @=52;Water Surface Elev.;Whole Meters
                new DlgAttributeCode { Major = 52, Minor = -1,
                    Description = "Water Surface Elev.;Whole Meters"
                },
                // @=54;Water Surface Elev.;Whole Feet Greater Than 9999
                new DlgAttributeCode { Major = 54, Minor = -1,
                    Description = "Water Surface Elev.;Whole Feet Greater Than 9999"
                },
                // @=55;River Mile Mark
                new DlgAttributeCode { Major = 55, Minor = -1,
                    Description = "River Mile Mark"
                },
                // @=56;Water Surface Elev.; Whole Feet Below Datum
                new DlgAttributeCode { Major = 56, Minor = -1,
                    Description = "Water Surface Elev.; Whole Feet Below Datum"
                },
                // @=57;Water Surface Elev.; Whole Meters Below Datum
                new DlgAttributeCode { Major = 57, Minor = -1,
                    Description = "Water Surface Elev.; Whole Meters Below Datum"
                },
                // @=91;State or State Equivalent FIPS Code
                new DlgAttributeCode { Major = 91, Minor = -1,
                    Description = "State or State Equivalent FIPS Code"
                },
                // @=92;County or County Equivalent FIPS Code
                new DlgAttributeCode { Major = 92, Minor = -1,
                    Description = "County or County Equivalent FIPS Code"
                },
                // @=93;Civil Township or Civil Township Equivalent
                new DlgAttributeCode { Major = 93, Minor = -1,
                    Description = "Civil Township or Civil Township Equivalent"
                },
                // @=94;Civil Township or Civil Township Equivalent
                new DlgAttributeCode { Major = 94, Minor = -1,
                    Description = "Civil Township or Civil Township Equivalent"
                },
                // @=95;Monument Number
                new DlgAttributeCode { Major = 95, Minor = -1,
                    Description = "Monument Number"
                },
                // @=96;Alphabetic Portion of Any Monument Number
                new DlgAttributeCode { Major = 96, Minor = -1,
                    Description = "Alphabetic Portion of Any Monument Number"
                },
                // @=172;Interstate Route Number
                new DlgAttributeCode { Major = 172, Minor = -1,
                    Description = "Interstate Route Number"
                },
                // @=173;U.S. Route Number
                new DlgAttributeCode { Major = 173, Minor = -1,
                    Description = "U.S. Route Number"
                },
                // @=174;State Route Number
                new DlgAttributeCode { Major = 174, Minor = -1,
                    Description = "State Route Number"
                },
                // @=175;Reservation; Park; or Military Route Number
                new DlgAttributeCode { Major = 175, Minor = -1,
                    Description = "Reservation; Park; or Military Route Number"
                },
                // @=176;County Route Number
                new DlgAttributeCode { Major = 176, Minor = -1,
                    Description = "County Route Number"
                },
                // @=177;Alphabetic Portion of Any Route Number
                new DlgAttributeCode { Major = 177, Minor = -1,
                    Description = "Alphabetic Portion of Any Route Number"
                },
                // @=179;Road or Street; Class 3
                new DlgAttributeCode { Major = 179, Minor = -1,
                    Description = "Road or Street, Class 3"
                },
                // @=181;Number of Tracks 
                new DlgAttributeCode { Major = 181, Minor = -1,
                    Description = "Number of Tracks "
                },
                // @=301;Section Number
                new DlgAttributeCode { Major = 301, Minor = -1,
                    Description = "Section Number"
                },
                // @=302;Township Number North of the Baseline
                new DlgAttributeCode { Major = 302, Minor = -1,
                    Description = "Township Number North of the Baseline"
                },
                // @=303;Township Number South of the Baseline
                new DlgAttributeCode { Major = 303, Minor = -1,
                    Description = "Township Number South of the Baseline"
                },
                // @=304;Range Number East of Principal Meridian
                new DlgAttributeCode { Major = 304, Minor = -1,
                    Description = "Range Number East of Principal Meridian"
                },
                // @=305;Range Number West of Principal Meridian
                new DlgAttributeCode { Major = 305, Minor = -1,
                    Description = "Range Number West of Principal Meridian"
                },
                // @=306;Origin of Survey
                new DlgAttributeCode { Major = 306, Minor = -1,
                    Description = "Origin of Survey"
                },
                // @=307;Identifier; Nonsection
                new DlgAttributeCode { Major = 307, Minor = -1,
                    Description = "Identifier; Nonsection"
                },
                // @=308;Land Grant; Location or Mineral Monument Number
                new DlgAttributeCode { Major = 308, Minor = -1,
                    Description = "Land Grant; Location or Mineral Monument Number"
                }
            } ;
        }

        /// <summary>
        /// Builds HydrographyCodes, with Major 50 on every entry. Going by their Descriptions, the
        /// Minor numbers fall into bands. 1 to 5 run from Upper Origin to Exiting Water Body. 100
        /// to 126 name water bodies and ground such as Reservoir, Marsh or Shoal. 200 to 210 name
        /// shore and limit lines such as Shoreline or Closure Line, and 299 is a processing line.
        /// 300 to 305 name springs and wells, and 400 to 426 name features such as Falls, Dam or
        /// Weir and Stream. From 601 upward come qualifiers such as Underground, Intermittent or
        /// Dry, including bottom materials from 630 to 636.
        /// </summary>
        internal static void InitHydrographyCodes()
        {
            // Minors 620 to 629 each carry one decimal digit: the Minor is 620 plus the tenths
            // digit, so a fraction of 0.7 maps to 627, and 629 maps back to 0.9. All their
            // Descriptions say "Feet or Meters", so the code fixes the digit but not the unit.
            // Minors are not contiguous: 113, 204, 402, 611, 613, 616, 618, 619 and 638 have no
            // entry, so searching this array for them finds nothing. Some Descriptions use commas
            // where the comment above uses semicolons, as for 111 and 116.
            HydrographyCodes = new DlgAttributeCode [] {
                // @=50;1;Upper Origin
                new DlgAttributeCode { Major = 50, Minor = 1,
                    Description = "Upper Origin"
                },
                // @=50;2;Upper Origin at Water Body
                new DlgAttributeCode { Major = 50, Minor = 2,
                    Description = "Upper Origin at Water Body"
                },
                // @=50;3;Sink
                new DlgAttributeCode { Major = 50, Minor = 3,
                    Description = "Sink"
                },
                // @=50;4;Entering Water Body
                new DlgAttributeCode { Major = 50, Minor = 4,
                    Description = "Entering Water Body"
                },
                // @=50;5;Exiting Water Body
                new DlgAttributeCode { Major = 50, Minor = 5,
                    Description = "Exiting Water Body"
                },
                // @=50;100;Alkali Flat
                new DlgAttributeCode { Major = 50, Minor = 100,
                    Description = "Alkali Flat"
                },
                // @=50;101;Reservoir
                new DlgAttributeCode { Major = 50, Minor = 101,
                    Description = "Reservoir"
                },
                // @=50;102;Covered Reservoir
                new DlgAttributeCode { Major = 50, Minor = 102,
                    Description = "Covered Reservoir"
                },
                // @=50;103;Glacier or Permanent Snow Field
                new DlgAttributeCode { Major = 50, Minor = 103,
                    Description = "Glacier or Permanent Snow Field"
                },
                // @=50;104;Salt Evaporator
                new DlgAttributeCode { Major = 50, Minor = 104,
                    Description = "Salt Evaporator"
                },
                // @=50;105;Inundation Area
                new DlgAttributeCode { Major = 50, Minor = 105,
                    Description = "Inundation Area"
                },
                // @=50;106;Aquaculture Pond
                new DlgAttributeCode { Major = 50, Minor = 106,
                    Description = "Aquaculture Pond"
                },
                // @=50;107;Industrial Water Impoundment
                new DlgAttributeCode { Major = 50, Minor = 107,
                    Description = "Industrial Water Impoundment"
                },
                // @=50;108;Area to be Submerged
                new DlgAttributeCode { Major = 50, Minor = 108,
                    Description = "Area to be Submerged"
                },
                // @=50;109;Sewage Disposal Pond
                new DlgAttributeCode { Major = 50, Minor = 109,
                    Description = "Sewage Disposal Pond"
                },
                // @=50;110;Tailings Pond
                new DlgAttributeCode { Major = 50, Minor = 110,
                    Description = "Tailings Pond"
                },
                // @=50;111;Marsh; Wetland; Swamp or Bog
                new DlgAttributeCode { Major = 50, Minor = 111,
                    Description = "Marsh, Wetland, Swamp or Bog"
                },
                // @=50;112;Mangrove Area
                new DlgAttributeCode { Major = 50, Minor = 112,
                    Description = "Mangrove Area"
                },
                // @=50;114;Cranberry Bog
                new DlgAttributeCode { Major = 50, Minor = 114,
                    Description = "Cranberry Bog"
                },
                // @=50;115;Flat (Tidal; Sand; Gravel; Mud; Etcetera)
                new DlgAttributeCode { Major = 50, Minor = 115,
                    Description = "Flat (Tidal, Sand, Gravel, Mud, etcetera)"
                },
                // @=50;116;Bay; Estuary; Gulf; Ocean; or Sea
                new DlgAttributeCode { Major = 50, Minor = 116,
                    Description = "Bay, Estuary, Gulf, Ocean, or Sea"
                },
                // @=50;117;Shoal
                new DlgAttributeCode { Major = 50, Minor = 117,
                    Description = "Shoal"
                },
                // @=50;118;Soda Evaporator
                new DlgAttributeCode { Major = 50, Minor = 118,
                    Description = "Soda Evaporator"
                },
                // @=50;119;Duck Pond
                new DlgAttributeCode { Major = 50, Minor = 119,
                    Description = "Duck Pond"
                },
                // @=50;120;Void Area
                new DlgAttributeCode { Major = 50, Minor = 120,
                    Description = "Void Area"
                },
                // @=50;121;Obstruction Area in Water Area
                new DlgAttributeCode { Major = 50, Minor = 121,
                    Description = "Obstruction Area in Water Area"
                },
                // @=50;122;Gut
                new DlgAttributeCode { Major = 50, Minor = 122,
                    Description = "Gut"
                },
                // @=50;123;Drydock Chamber
                new DlgAttributeCode { Major = 50, Minor = 123,
                    Description = "Drydock Chamber"
                },
                // @=50;124;Filtration Pond
                new DlgAttributeCode { Major = 50, Minor = 124,
                    Description = "Filtration Pond"
                },
                // @=50;125;Foul Ground
                new DlgAttributeCode { Major = 50, Minor = 125,
                    Description = "Foul Ground"
                },
                // @=50;126;Mine Danger Area
                new DlgAttributeCode { Major = 50, Minor = 126,
                    Description = "Mine Danger Area"
                },
                // @=50;200;Shoreline
                new DlgAttributeCode { Major = 50, Minor = 200,
                    Description = "Shoreline"
                },
                // @=50;201;Manmade Shoreline
                new DlgAttributeCode { Major = 50, Minor = 201,
                    Description = "Manmade Shoreline"
                },
                // @=50;202;Closure Line
                new DlgAttributeCode { Major = 50, Minor = 202,
                    Description = "Closure Line"
                },
                // @=50;203;Indefinite Shoreline
                new DlgAttributeCode { Major = 50, Minor = 203,
                    Description = "Indefinite Shoreline"
                },
                // @=50;205;Outline of a Carolina Bay
                new DlgAttributeCode { Major = 50, Minor = 205,
                    Description = "Outline of a Carolina Bay"
                },
                // @=50;206;Limiting Danger Line
                new DlgAttributeCode { Major = 50, Minor = 206,
                    Description = "Limiting Danger Line"
                },
                // @=50;207;Apparent Shoreline
                new DlgAttributeCode { Major = 50, Minor = 207,
                    Description = "Apparent Shoreline"
                },
                // @=50;208;Sounding Datum
                new DlgAttributeCode { Major = 50, Minor = 208,
                    Description = "Sounding Datum"
                },
                // @=50;209;Low-Water Line
                new DlgAttributeCode { Major = 50, Minor = 209,
                    Description = "Low-Water Line"
                },
                // @=50;210;Airboat Trail
                new DlgAttributeCode { Major = 50, Minor = 210,
                    Description = "Airboat Trail"
                },
                // @=50;299;Processing Line
                new DlgAttributeCode { Major = 50, Minor = 299,
                    Description = "Processing Line"
                },
                // @=50;300;Spring
                new DlgAttributeCode { Major = 50, Minor = 300,
                    Description = "Spring"
                },
                // @=50;301;Nonflowing Well
                new DlgAttributeCode { Major = 50, Minor = 301,
                    Description = "Nonflowing Well"
                },
                // @=50;302;Flowing Well
                new DlgAttributeCode { Major = 50, Minor = 302,
                    Description = "Flowing Well"
                },
                // @=50;303;Riser
                new DlgAttributeCode { Major = 50, Minor = 303,
                    Description = "Riser"
                },
                // @=50;304;Geyser
                new DlgAttributeCode { Major = 50, Minor = 304,
                    Description = "Geyser"
                },
                // @=50;305;Windmill
                new DlgAttributeCode { Major = 50, Minor = 305,
                    Description = "Windmill"
                },
                // @=50;400;Rapids
                new DlgAttributeCode { Major = 50, Minor = 400,
                    Description = "Rapids"
                },
                // @=50;401;Falls
                new DlgAttributeCode { Major = 50, Minor = 401,
                    Description = "Falls"
                },
                // @=50;403;Gaging Station
                new DlgAttributeCode { Major = 50, Minor = 403,
                    Description = "Gaging Station"
                },
                // @=50;404;Pumping Station
                new DlgAttributeCode { Major = 50, Minor = 404,
                    Description = "Pumping Station"
                },
                // @=50;405;Water Intake
                new DlgAttributeCode { Major = 50, Minor = 405,
                    Description = "Water Intake"
                },
                // @=50;406;Dam or Weir
                new DlgAttributeCode { Major = 50, Minor = 406,
                    Description = "Dam or Weir"
                },
                // @=50;407;Lock Chamber
                new DlgAttributeCode { Major = 50, Minor = 407,
                    Description = "Lock Chamber"
                },
                // @=50;408;Spillway
                new DlgAttributeCode { Major = 50, Minor = 408,
                    Description = "Spillway"
                },
                // @=50;409;Gate
                new DlgAttributeCode { Major = 50, Minor = 409,
                    Description = "Gate"
                },
                // @=50;410;Rock
                new DlgAttributeCode { Major = 50, Minor = 410,
                    Description = "Rock"
                },
                // @=50;411;Crevasse
                new DlgAttributeCode { Major = 50, Minor = 411,
                    Description = "Crevasse"
                },
                // @=50;412;Stream
                new DlgAttributeCode { Major = 50, Minor = 412,
                    Description = "Stream"
                },
                // @=50;413;Braided Stream
                new DlgAttributeCode { Major = 50, Minor = 413,
                    Description = "Braided Stream"
                },
                // @=50;414;Ditch or Canal
                new DlgAttributeCode { Major = 50, Minor = 414,
                    Description = "Ditch or Canal"
                },
                // @=50;415;Aqueduct or Pipeline
                new DlgAttributeCode { Major = 50, Minor = 415,
                    Description = "Aqueduct or Pipeline"
                },
                // @=50;416;Flume
                new DlgAttributeCode { Major = 50, Minor = 416,
                    Description = "Flume"
                },
                // @=50;417;Penstock
                new DlgAttributeCode { Major = 50, Minor = 417,
                    Description = "Penstock"
                },
                // @=50;418;Siphon
                new DlgAttributeCode { Major = 50, Minor = 418,
                    Description = "Siphon"
                },
                // @=50;419;Channel
                new DlgAttributeCode { Major = 50, Minor = 419,
                    Description = "Channel"
                },
                // @=50;420;Wash
                new DlgAttributeCode { Major = 50, Minor = 420,
                    Description = "Wash"
                },
                // @=50;421;Lake or Pond
                new DlgAttributeCode { Major = 50, Minor = 421,
                    Description = "Lake or Pond"
                },
                // @=50;422;Reef
                new DlgAttributeCode { Major = 50, Minor = 422,
                    Description = "Reef"
                },
                // @=50;423;Sand in Open Water
                new DlgAttributeCode { Major = 50, Minor = 423,
                    Description = "Sand in Open Water"
                },
                // @=50;424;Spoil Area; Dredged Area; or Dump Area
                new DlgAttributeCode { Major = 50, Minor = 424,
                    Description = "Spoil Area; Dredged Area; or Dump Area"
                },
                // @=50;425;Fish Ladders
                new DlgAttributeCode { Major = 50, Minor = 425,
                    Description = "Fish Ladders"
                },
                // @=50;426;Holiday Area
                new DlgAttributeCode { Major = 50, Minor = 426,
                    Description = "Holiday Area"
                },
                // @=50;601;Underground
                new DlgAttributeCode { Major = 50, Minor = 601,
                    Description = "Underground"
                },
                // @=50;602;Overpassing
                new DlgAttributeCode { Major = 50, Minor = 602,
                    Description = "Overpassing"
                },
                // @=50;603;Elevated
                new DlgAttributeCode { Major = 50, Minor = 603,
                    Description = "Elevated"
                },
                // @=50;604;Tunnel
                new DlgAttributeCode { Major = 50, Minor = 604,
                    Description = "Tunnel"
                },
                // @=50;605;Right Bank
                new DlgAttributeCode { Major = 50, Minor = 605,
                    Description = "Right Bank"
                },
                // @=50;606;Left Bank
                new DlgAttributeCode { Major = 50, Minor = 606,
                    Description = "Left Bank"
                },
                // @=50;607;Under Construction
                new DlgAttributeCode { Major = 50, Minor = 607,
                    Description = "Under Construction"
                },
                // @=50;608;Salt
                new DlgAttributeCode { Major = 50, Minor = 608,
                    Description = "Salt"
                },
                // @=50;609;Unsurveyed
                new DlgAttributeCode { Major = 50, Minor = 609,
                    Description = "Unsurveyed"
                },
                // @=50;610;Intermittent
                new DlgAttributeCode { Major = 50, Minor = 610,
                    Description = "Intermittent"
                },
                // @=50;612;Submerged or Sunken
                new DlgAttributeCode { Major = 50, Minor = 612,
                    Description = "Submerged or Sunken"
                },
                // @=50;614;Dry
                new DlgAttributeCode { Major = 50, Minor = 614,
                    Description = "Dry"
                },
                // @=50;615;Mineral or Hot
                new DlgAttributeCode { Major = 50, Minor = 615,
                    Description = "Mineral or Hot"
                },
                // @=50;617;Underpassing
                new DlgAttributeCode { Major = 50, Minor = 617,
                    Description = "Underpassing"
                },
                // @=50;620;Decimal Fractions of 0.0 Feet or Meters
                new DlgAttributeCode { Major = 50, Minor = 620,
                    Description = "Decimal Fractions of 0.0 Feet or Meters"
                },
                // @=50;621;Decimal Fractions of 0.1 Feet or Meters
                new DlgAttributeCode { Major = 50, Minor = 621,
                    Description = "Decimal Fractions of 0.1 Feet or Meters"
                },
                // @=50;622;Decimal Fractions of 0.2 Feet or Meters
                new DlgAttributeCode { Major = 50, Minor = 622,
                    Description = "Decimal Fractions of 0.2 Feet or Meters"
                },
                // @=50;623;Decimal Fractions of 0.3 Feet or Meters
                new DlgAttributeCode { Major = 50, Minor = 623,
                    Description = "Decimal Fractions of 0.3 Feet or Meters"
                },
                // @=50;624;Decimal Fractions of 0.4 Feet or Meters
                new DlgAttributeCode { Major = 50, Minor = 624,
                    Description = "Decimal Fractions of 0.4 Feet or Meters"
                },
                // @=50;625;Decimal Fractions of 0.5 Feet or Meters
                new DlgAttributeCode { Major = 50, Minor = 625,
                    Description = "Decimal Fractions of 0.5 Feet or Meters"
                },
                // @=50;626;Decimal Fractions of 0.6 Feet or Meters
                new DlgAttributeCode { Major = 50, Minor = 626,
                    Description = "Decimal Fractions of 0.6 Feet or Meters"
                },
                // @=50;627;Decimal Fractions of 0.7 Feet or Meters
                new DlgAttributeCode { Major = 50, Minor = 627,
                    Description = "Decimal Fractions of 0.7 Feet or Meters"
                },
                // @=50;628;Decimal Fractions of 0.8 Feet or Meters
                new DlgAttributeCode { Major = 50, Minor = 628,
                    Description = "Decimal Fractions of 0.8 Feet or Meters"
                },
                // @=50;629;Decimal Fractions of 0.9 Feet or Meters
                new DlgAttributeCode { Major = 50, Minor = 629,
                    Description = "Decimal Fractions of 0.9 Feet or Meters"
                },
                // @=50;630;Boulders
                new DlgAttributeCode { Major = 50, Minor = 630,
                    Description = "Boulders"
                },
                // @=50;631;Sand
                new DlgAttributeCode { Major = 50, Minor = 631,
                    Description = "Sand"
                },
                // @=50;632;Gravel
                new DlgAttributeCode { Major = 50, Minor = 632,
                    Description = "Gravel"
                },
                // @=50;633;Rock (Flat or Reef)
                new DlgAttributeCode { Major = 50, Minor = 633,
                    Description = "Rock (Flat or Reef)"
                },
                // @=50;634;Mud
                new DlgAttributeCode { Major = 50, Minor = 634,
                    Description = "Mud"
                },
                // @=50;635;Shell
                new DlgAttributeCode { Major = 50, Minor = 635,
                    Description = "Shell"
                },
                // @=50;636;Coral
                new DlgAttributeCode { Major = 50, Minor = 636,
                    Description = "Coral"
                },
                // @=50;637;Tide
                new DlgAttributeCode { Major = 50, Minor = 637,
                    Description = "Tide"
                },
                // @=50;639;Undredged
                new DlgAttributeCode { Major = 50, Minor = 639,
                    Description = "Undredged"
                }
            } ;
        }

        /// <summary>
        /// Builds BoundaryCodes with Major 90. Minor 0 (Photorevised Feature) and 1 (Boundary
        /// Monument) come first. 100 to 151 name bounded areas, from civil townships and
        /// incorporated places through federal, state and county reservations, Hawaiian divisions
        /// and parks. 197 to 199 name Canada, Mexico and Open Water. 201 to 204 describe the
        /// boundary line itself as indefinite, disputed, historical or a closure line. 299 is a
        /// processing line, and 301 is a reference monument.
        /// </summary>
        internal static void InitBoundaryCodes()
        {
            // In this table, comments and Descriptions match exactly. Several Descriptions hold
            // semicolon-separated names as one label; for example, 101 lists five kinds of
            // incorporated place without spaces. The text is one value, not a list to split.
            BoundaryCodes = new DlgAttributeCode [] {
                // @=90;0;Photorevised Feature
                new DlgAttributeCode { Major = 90, Minor = 0,
                    Description = "Photorevised Feature"
                },
                // @=90;1;Boundary Monument
                new DlgAttributeCode { Major = 90, Minor = 1,
                    Description = "Boundary Monument"
                },
                // @=90;100;Civil Township; District; Precinct; or Barrio
                new DlgAttributeCode { Major = 90, Minor = 100,
                    Description = "Civil Township; District; Precinct; or Barrio"
                },
                // @=90;101;Incorporated City;Village;Town;Borough;Hamlet
                new DlgAttributeCode { Major = 90, Minor = 101,
                    Description = "Incorporated City;Village;Town;Borough;Hamlet"
                },
                // @=90;103;National Park
                new DlgAttributeCode { Major = 90, Minor = 103,
                    Description = "National Park"
                },
                // @=90;104;National Forest
                new DlgAttributeCode { Major = 90, Minor = 104,
                    Description = "National Forest"
                },
                // @=90;105;National Wildlife Area
                new DlgAttributeCode { Major = 90, Minor = 105,
                    Description = "National Wildlife Area"
                },
                // @=90;106;National Wilderness Area
                new DlgAttributeCode { Major = 90, Minor = 106,
                    Description = "National Wilderness Area"
                },
                // @=90;107;Indian Reservation
                new DlgAttributeCode { Major = 90, Minor = 107,
                    Description = "Indian Reservation"
                },
                // @=90;108;Military Reservation
                new DlgAttributeCode { Major = 90, Minor = 108,
                    Description = "Military Reservation"
                },
                // @=90;110;Federal Prison
                new DlgAttributeCode { Major = 90, Minor = 110,
                    Description = "Federal Prison"
                },
                // @=90;111;Miscellaneous Federal Reservation
                new DlgAttributeCode { Major = 90, Minor = 111,
                    Description = "Miscellaneous Federal Reservation"
                },
                // @=90;129;Miscellaneous State Reservation
                new DlgAttributeCode { Major = 90, Minor = 129,
                    Description = "Miscellaneous State Reservation"
                },
                // @=90;130;State Park
                new DlgAttributeCode { Major = 90, Minor = 130,
                    Description = "State Park"
                },
                // @=90;131;State Wildlife Area
                new DlgAttributeCode { Major = 90, Minor = 131,
                    Description = "State Wildlife Area"
                },
                // @=90;132;State Forest
                new DlgAttributeCode { Major = 90, Minor = 132,
                    Description = "State Forest"
                },
                // @=90;133;State Prison
                new DlgAttributeCode { Major = 90, Minor = 133,
                    Description = "State Prison"
                },
                // @=90;134;Miscellaneous County Reservation
                new DlgAttributeCode { Major = 90, Minor = 134,
                    Description = "Miscellaneous County Reservation"
                },
                // @=90;135;Ahupuaa (Hawaii)
                new DlgAttributeCode { Major = 90, Minor = 135,
                    Description = "Ahupuaa (Hawaii)"
                },
                // @=90;136;Hawaiian Homestead
                new DlgAttributeCode { Major = 90, Minor = 136,
                    Description = "Hawaiian Homestead"
                },
                // @=90;150;Large Park
                new DlgAttributeCode { Major = 90, Minor = 150,
                    Description = "Large Park"
                },
                // @=90;151;Small Park (City; County; or Private)
                new DlgAttributeCode { Major = 90, Minor = 151,
                    Description = "Small Park (City; County; or Private)"
                },
                // @=90;197;Canada
                new DlgAttributeCode { Major = 90, Minor = 197,
                    Description = "Canada"
                },
                // @=90;198;Mexico
                new DlgAttributeCode { Major = 90, Minor = 198,
                    Description = "Mexico"
                },
                // @=90;199;Open Water
                new DlgAttributeCode { Major = 90, Minor = 199,
                    Description = "Open Water"
                },
                // @=90;201;Indefinite or Approximate Boundary
                new DlgAttributeCode { Major = 90, Minor = 201,
                    Description = "Indefinite or Approximate Boundary"
                },
                // @=90;202;Disputed Boundary
                new DlgAttributeCode { Major = 90, Minor = 202,
                    Description = "Disputed Boundary"
                },
                // @=90;203;Historical Line
                new DlgAttributeCode { Major = 90, Minor = 203,
                    Description = "Historical Line"
                },
                // @=90;204;Boundary Closure Line
                new DlgAttributeCode { Major = 90, Minor = 204,
                    Description = "Boundary Closure Line"
                },
                // @=90;299;Processing Line
                new DlgAttributeCode { Major = 90, Minor = 299,
                    Description = "Processing Line"
                },
                // @=90;301;Reference Monument for Boundary Point
                new DlgAttributeCode { Major = 90, Minor = 301,
                    Description = "Reference Monument for Boundary Point"
                }
            } ;
        }

        /// <summary>
        /// Builds RoadCodes with Major 170. Minors 650 to 659 encode a drawn road width that rises
        /// by 0.005 inch per step from 0.025 inch: width = 0.025 + 0.005 × (Minor − 650), so 655
        /// gives 0.050 inch and 659 gives 0.070 inch. Minors 630 to 642 sort roads into rural and
        /// urban classes such as Rural Minor Arterial or Urban Interstate, with 633 absent. Minors
        /// 601 to 624 are qualifiers such as In Tunnel, Toll or Covered Bridge, and 0 to 7 name
        /// structures such as Bridge Abutment, Gate or Drawbridge.
        /// </summary>
        internal static void InitRoadCodes()
        {
            // Descriptions repeat across Minors: 201 to 204 are all "Primary Route; Class 1", 205
            // to 208 are all "Secondary Route; Class 2", and 209 and 218 are both "Road; Class 3",
            // so only the Minor separates them. The Description for 605 contains escaped quotation
            // marks, so the stored text is Labeled "Old Railroad Grade" with the quotes included.
            // Minor 200, "Collect as Road.", is the only Description in this table ending with a
            // period, which an exact comparison must include.
            RoadCodes = new DlgAttributeCode [] {
                // @=170;0;Photorevised Feature
                new DlgAttributeCode { Major = 170, Minor = 0,
                    Description = "Photorevised Feature"
                },
                // @=170;1;Bridge Abutment
                new DlgAttributeCode { Major = 170, Minor = 1,
                    Description = "Bridge Abutment"
                },
                // @=170;2;Tunnel Portal
                new DlgAttributeCode { Major = 170, Minor = 2,
                    Description = "Tunnel Portal"
                },
                // @=170;4;Gate
                new DlgAttributeCode { Major = 170, Minor = 4,
                    Description = "Gate"
                },
                // @=170;5;Cul-De-Sac
                new DlgAttributeCode { Major = 170, Minor = 5,
                    Description = "Cul-De-Sac"
                },
                // @=170;7;Drawbridge
                new DlgAttributeCode { Major = 170, Minor = 7,
                    Description = "Drawbridge"
                },
                // @=170;100;Void Area
                new DlgAttributeCode { Major = 170, Minor = 100,
                    Description = "Void Area"
                },
                // @=170;200;Collect as Road.
                new DlgAttributeCode { Major = 170, Minor = 200,
                    Description = "Collect as Road."
                },
                // @=170;201;Primary Route; Class 1
                new DlgAttributeCode { Major = 170, Minor = 201,
                    Description = "Primary Route; Class 1"
                },
                // @=170;202;Primary Route; Class 1
                new DlgAttributeCode { Major = 170, Minor = 202,
                    Description = "Primary Route; Class 1"
                },
                // @=170;203;Primary Route; Class 1
                new DlgAttributeCode { Major = 170, Minor = 203,
                    Description = "Primary Route; Class 1"
                },
                // @=170;204;Primary Route; Class 1
                new DlgAttributeCode { Major = 170, Minor = 204,
                    Description = "Primary Route; Class 1"
                },
                // @=170;205;Secondary Route; Class 2
                new DlgAttributeCode { Major = 170, Minor = 205,
                    Description = "Secondary Route; Class 2"
                },
                // @=170;206;Secondary Route; Class 2
                new DlgAttributeCode { Major = 170, Minor = 206,
                    Description = "Secondary Route; Class 2"
                },
                // @=170;207;Secondary Route; Class 2
                new DlgAttributeCode { Major = 170, Minor = 207,
                    Description = "Secondary Route; Class 2"
                },
                // @=170;208;Secondary Route; Class 2
                new DlgAttributeCode { Major = 170, Minor = 208,
                    Description = "Secondary Route; Class 2"
                },
                // @=170;209;Road; Class 3
                new DlgAttributeCode { Major = 170, Minor = 209,
                    Description = "Road; Class 3"
                },
                // @=170;210;Road; Class 4
                new DlgAttributeCode { Major = 170, Minor = 210,
                    Description = "Road; Class 4"
                },
                // @=170;211;Trail
                new DlgAttributeCode { Major = 170, Minor = 211,
                    Description = "Trail"
                },
                // @=170;212;Road; Class 5; Four-Wheel-Drive Vehicle
                new DlgAttributeCode { Major = 170, Minor = 212,
                    Description = "Road; Class 5; Four-Wheel-Drive Vehicle"
                },
                // @=170;213;Footbridge
                new DlgAttributeCode { Major = 170, Minor = 213,
                    Description = "Footbridge"
                },
                // @=170;214;Road Ferry Crossing
                new DlgAttributeCode { Major = 170, Minor = 214,
                    Description = "Road Ferry Crossing"
                },
                // @=170;217;Road or Street; Class 3
                new DlgAttributeCode { Major = 170, Minor = 217,
                    Description = "Road or Street; Class 3"
                },
                // @=170;218;Road; Class 3
                new DlgAttributeCode { Major = 170, Minor = 218,
                    Description = "Road; Class 3"
                },
                // @=170;219;Road; Class 4; One Way
                new DlgAttributeCode { Major = 170, Minor = 219,
                    Description = "Road; Class 4; One Way"
                },
                // @=170;221;Road; Class 3; One Way
                new DlgAttributeCode { Major = 170, Minor = 221,
                    Description = "Road; Class 3; One Way"
                },
                // @=170;222;Road in Transition
                new DlgAttributeCode { Major = 170, Minor = 222,
                    Description = "Road in Transition"
                },
                // @=170;223;Road in Service Facility; Rest Area; Viewpoint
                new DlgAttributeCode { Major = 170, Minor = 223,
                    Description = "Road in Service Facility; Rest Area; Viewpoint"
                },
                // @=170;299;Processing Line
                new DlgAttributeCode { Major = 170, Minor = 299,
                    Description = "Processing Line"
                },
                // @=170;401;Traffic Circle
                new DlgAttributeCode { Major = 170, Minor = 401,
                    Description = "Traffic Circle"
                },
                // @=170;402;Ramp in Interchange
                new DlgAttributeCode { Major = 170, Minor = 402,
                    Description = "Ramp in Interchange"
                },
                // @=170;403;Tollgate
                new DlgAttributeCode { Major = 170, Minor = 403,
                    Description = "Tollgate"
                },
                // @=170;404;Weigh Station
                new DlgAttributeCode { Major = 170, Minor = 404,
                    Description = "Weigh Station"
                },
                // @=170;405;Nonstandard Section of Road
                new DlgAttributeCode { Major = 170, Minor = 405,
                    Description = "Nonstandard Section of Road"
                },
                // @=170;601;In Tunnel
                new DlgAttributeCode { Major = 170, Minor = 601,
                    Description = "In Tunnel"
                },
                // @=170;602;Overpassing; On Bridge
                new DlgAttributeCode { Major = 170, Minor = 602,
                    Description = "Overpassing; On Bridge"
                },
                // @=170;603;Under Construction
                new DlgAttributeCode { Major = 170, Minor = 603,
                    Description = "Under Construction"
                },
                // @=170;605;Labeled "Old Railroad Grade"
                new DlgAttributeCode { Major = 170, Minor = 605,
                    Description = "Labeled \"Old Railroad Grade\""
                },
                // @=170;606;Submerged or in Ford
                new DlgAttributeCode { Major = 170, Minor = 606,
                    Description = "Submerged or in Ford"
                },
                // @=170;607;Underpassing
                new DlgAttributeCode { Major = 170, Minor = 607,
                    Description = "Underpassing"
                },
                // @=170;609;Toll
                new DlgAttributeCode { Major = 170, Minor = 609,
                    Description = "Toll"
                },
                // @=170;610;Privately Operated or Restricted Use
                new DlgAttributeCode { Major = 170, Minor = 610,
                    Description = "Privately Operated or Restricted Use"
                },
                // @=170;612;Double-Decked
                new DlgAttributeCode { Major = 170, Minor = 612,
                    Description = "Double-Decked"
                },
                // @=170;614;Elevated
                new DlgAttributeCode { Major = 170, Minor = 614,
                    Description = "Elevated"
                },
                // @=170;615;Bypass
                new DlgAttributeCode { Major = 170, Minor = 615,
                    Description = "Bypass"
                },
                // @=170;616;Alternate
                new DlgAttributeCode { Major = 170, Minor = 616,
                    Description = "Alternate"
                },
                // @=170;617;Business
                new DlgAttributeCode { Major = 170, Minor = 617,
                    Description = "Business"
                },
                // @=170;618;On Drawbridge
                new DlgAttributeCode { Major = 170, Minor = 618,
                    Description = "On Drawbridge"
                },
                // @=170;619;Spur
                new DlgAttributeCode { Major = 170, Minor = 619,
                    Description = "Spur"
                },
                // @=170;620;Loop
                new DlgAttributeCode { Major = 170, Minor = 620,
                    Description = "Loop"
                },
                // @=170;621;Connector
                new DlgAttributeCode { Major = 170, Minor = 621,
                    Description = "Connector"
                },
                // @=170;622;Truck Route
                new DlgAttributeCode { Major = 170, Minor = 622,
                    Description = "Truck Route"
                },
                // @=170;624;Covered Bridge
                new DlgAttributeCode { Major = 170, Minor = 624,
                    Description = "Covered Bridge"
                },
                // @=170;630;Rural
                new DlgAttributeCode { Major = 170, Minor = 630,
                    Description = "Rural"
                },
                // @=170;631;Rural Principal Arterial
                new DlgAttributeCode { Major = 170, Minor = 631,
                    Description = "Rural Principal Arterial"
                },
                // @=170;632;Rural Minor Arterial
                new DlgAttributeCode { Major = 170, Minor = 632,
                    Description = "Rural Minor Arterial"
                },
                // @=170;634;Rural Minor Collector
                new DlgAttributeCode { Major = 170, Minor = 634,
                    Description = "Rural Minor Collector"
                },
                // @=170;635;Rural Local
                new DlgAttributeCode { Major = 170, Minor = 635,
                    Description = "Rural Local"
                },
                // @=170;636;Urban Interstate
                new DlgAttributeCode { Major = 170, Minor = 636,
                    Description = "Urban Interstate"
                },
                // @=170;637;Urban Freeway or Expressway
                new DlgAttributeCode { Major = 170, Minor = 637,
                    Description = "Urban Freeway or Expressway"
                },
                // @=170;638;Urban Principal Arterial
                new DlgAttributeCode { Major = 170, Minor = 638,
                    Description = "Urban Principal Arterial"
                },
                // @=170;639;Urban Minor Arterial
                new DlgAttributeCode { Major = 170, Minor = 639,
                    Description = "Urban Minor Arterial"
                },
                // @=170;640;Urban Collector
                new DlgAttributeCode { Major = 170, Minor = 640,
                    Description = "Urban Collector"
                },
                // @=170;641;Urban Local
                new DlgAttributeCode { Major = 170, Minor = 641,
                    Description = "Urban Local"
                },
                // @=170;642;Not Classified
                new DlgAttributeCode { Major = 170, Minor = 642,
                    Description = "Not Classified"
                },
                // @=170;650;Road Width 0.025 Inch
                new DlgAttributeCode { Major = 170, Minor = 650,
                    Description = "Road Width 0.025 Inch"
                },
                // @=170;651;Road Width 0.030 Inch
                new DlgAttributeCode { Major = 170, Minor = 651,
                    Description = "Road Width 0.030 Inch"
                },
                // @=170;652;Road Width 0.035 Inch
                new DlgAttributeCode { Major = 170, Minor = 652,
                    Description = "Road Width 0.035 Inch"
                },
                // @=170;653;Road Width 0.040 Inch
                new DlgAttributeCode { Major = 170, Minor = 653,
                    Description = "Road Width 0.040 Inch"
                },
                // @=170;654;Road Width 0.045 Inch
                new DlgAttributeCode { Major = 170, Minor = 654,
                    Description = "Road Width 0.045 Inch"
                },
                // @=170;655;Road Width 0.050 Inch
                new DlgAttributeCode { Major = 170, Minor = 655,
                    Description = "Road Width 0.050 Inch"
                },
                // @=170;656;Road Width 0.055 Inch
                new DlgAttributeCode { Major = 170, Minor = 656,
                    Description = "Road Width 0.055 Inch"
                },
                // @=170;657;Road Width 0.060 Inch
                new DlgAttributeCode { Major = 170, Minor = 657,
                    Description = "Road Width 0.060 Inch"
                },
                // @=170;658;Road Width 0.065 Inch
                new DlgAttributeCode { Major = 170, Minor = 658,
                    Description = "Road Width 0.065 Inch"
                },
                // @=170;659;Road Width 0.070 Inch
                new DlgAttributeCode { Major = 170, Minor = 659,
                    Description = "Road Width 0.070 Inch"
                }
            } ;
        }

        /// <summary>
        /// Builds RailroadCodes with Major 180. Many Minors match RoadCodes in number and text (0,
        /// 1, 2, 7, 100, 299, 601 and 602), but the qualifiers then drift apart. Underpassing is
        /// 605 here and 607 in RoadCodes, Elevated is 609 here and 614 there, and On Drawbridge is
        /// 611 here and 618 there. Meanwhile, road Minor 605 means Labeled "Old Railroad Grade". A
        /// Minor must therefore be read in the table its Major selects; taking a road meaning for a
        /// railroad Minor gives the wrong text.
        /// </summary>
        internal static void InitRailroadCodes()
        {
            // Minors 201 to 209 name track kinds from Railroad through Railroad Yard, with 203 and
            // 206 absent. 400 to 402 name station facilities: Railroad Station, Turntable and
            // Roundhouse. 601 to 613 are qualifiers of position, gauge, use and ownership, such as
            // In Tunnel, Narrow Gauge, Rapid Transit, Private and U.S. Government.
            RailroadCodes = new DlgAttributeCode [] {
                // @=180;0;Photorevised Feature
                new DlgAttributeCode { Major = 180, Minor = 0,
                    Description = "Photorevised Feature"
                },
                // @=180;1;Bridge Abutment
                new DlgAttributeCode { Major = 180, Minor = 1,
                    Description = "Bridge Abutment"
                },
                // @=180;2;Tunnel Portal
                new DlgAttributeCode { Major = 180, Minor = 2,
                    Description = "Tunnel Portal"
                },
                // @=180;7;Drawbridge
                new DlgAttributeCode { Major = 180, Minor = 7,
                    Description = "Drawbridge"
                },
                // @=180;100;Void Area
                new DlgAttributeCode { Major = 180, Minor = 100,
                    Description = "Void Area"
                },
                // @=180;201;Railroad
                new DlgAttributeCode { Major = 180, Minor = 201,
                    Description = "Railroad"
                },
                // @=180;202;Railroad in Road
                new DlgAttributeCode { Major = 180, Minor = 202,
                    Description = "Railroad in Road"
                },
                // @=180;204;Carline
                new DlgAttributeCode { Major = 180, Minor = 204,
                    Description = "Carline"
                },
                // @=180;205;Cog Railroad; Incline Railway; or Logging Tram
                new DlgAttributeCode { Major = 180, Minor = 205,
                    Description = "Cog Railroad; Incline Railway; or Logging Tram"
                },
                // @=180;207;Railroad Ferry Crossing
                new DlgAttributeCode { Major = 180, Minor = 207,
                    Description = "Railroad Ferry Crossing"
                },
                // @=180;208;Railroad Siding
                new DlgAttributeCode { Major = 180, Minor = 208,
                    Description = "Railroad Siding"
                },
                // @=180;209;Railroad Yard
                new DlgAttributeCode { Major = 180, Minor = 209,
                    Description = "Railroad Yard"
                },
                // @=180;299;Processing Line
                new DlgAttributeCode { Major = 180, Minor = 299,
                    Description = "Processing Line"
                },
                // @=180;400;Railroad Station
                new DlgAttributeCode { Major = 180, Minor = 400,
                    Description = "Railroad Station"
                },
                // @=180;401;Turntable
                new DlgAttributeCode { Major = 180, Minor = 401,
                    Description = "Turntable"
                },
                // @=180;402;Roundhouse
                new DlgAttributeCode { Major = 180, Minor = 402,
                    Description = "Roundhouse"
                },
                // @=180;601;In Tunnel
                new DlgAttributeCode { Major = 180, Minor = 601,
                    Description = "In Tunnel"
                },
                // @=180;602;Overpassing; On Bridge
                new DlgAttributeCode { Major = 180, Minor = 602,
                    Description = "Overpassing; On Bridge"
                },
                // @=180;605;Underpassing
                new DlgAttributeCode { Major = 180, Minor = 605,
                    Description = "Underpassing"
                },
                // @=180;606;Narrow Gauge
                new DlgAttributeCode { Major = 180, Minor = 606,
                    Description = "Narrow Gauge"
                },
                // @=180;609;Elevated
                new DlgAttributeCode { Major = 180, Minor = 609,
                    Description = "Elevated"
                },
                // @=180;610;Rapid Transit
                new DlgAttributeCode { Major = 180, Minor = 610,
                    Description = "Rapid Transit"
                },
                // @=180;611;On Drawbridge
                new DlgAttributeCode { Major = 180, Minor = 611,
                    Description = "On Drawbridge"
                },
                // @=180;612;Private
                new DlgAttributeCode { Major = 180, Minor = 612,
                    Description = "Private"
                },
                // @=180;613;U.S. Government
                new DlgAttributeCode { Major = 180, Minor = 613,
                    Description = "U.S. Government"
                }
            } ;
        }

        /// <summary>
        /// Builds PipelineCodes with Major 190. The table covers more than pipelines: 202 and 203
        /// are power and telephone lines, 208 and 209 are a monorail and a ski lift, and 400 to 410
        /// are facilities such as power plants, landing strips, helipads and seaplane areas. Its
        /// qualifiers differ again from the road and railroad tables. 602 is Abandoned here but
        /// Overpassing; On Bridge under Majors 170 and 180, and 601 is Under Construction here but
        /// In Tunnel there.
        /// </summary>
        internal static void InitPipelineCodes()
        {
            // The Description for 607 ends with a trailing space ("Nuclear "), so an exact string
            // comparison with "Nuclear" fails, while a trimmed comparison matches. Minors 404 to
            // 410 skip 407 and 408, so those two have no entry.
            PipelineCodes = new DlgAttributeCode [] {
                // @=190;0;Photorevised Feature
                new DlgAttributeCode { Major = 190, Minor = 0,
                    Description = "Photorevised Feature"
                },
                // @=190;100;Void Area
                new DlgAttributeCode { Major = 190, Minor = 100,
                    Description = "Void Area"
                },
                // @=190;201;Pipeline
                new DlgAttributeCode { Major = 190, Minor = 201,
                    Description = "Pipeline"
                },
                // @=190;202;Power Transmission Line
                new DlgAttributeCode { Major = 190, Minor = 202,
                    Description = "Power Transmission Line"
                },
                // @=190;203;Telephone Line
                new DlgAttributeCode { Major = 190, Minor = 203,
                    Description = "Telephone Line"
                },
                // @=190;208;Monorail
                new DlgAttributeCode { Major = 190, Minor = 208,
                    Description = "Monorail"
                },
                // @=190;209;Ski Lift
                new DlgAttributeCode { Major = 190, Minor = 209,
                    Description = "Ski Lift"
                },
                // @=190;299;Processing Line
                new DlgAttributeCode { Major = 190, Minor = 299,
                    Description = "Processing Line"
                },
                // @=190;400;Power Station or Power Plant
                new DlgAttributeCode { Major = 190, Minor = 400,
                    Description = "Power Station or Power Plant"
                },
                // @=190;401;Substation
                new DlgAttributeCode { Major = 190, Minor = 401,
                    Description = "Substation"
                },
                // @=190;402;Hydroelectric Plant
                new DlgAttributeCode { Major = 190, Minor = 402,
                    Description = "Hydroelectric Plant"
                },
                // @=190;403;Landing Strip; Runway; Apron,Taxiway
                new DlgAttributeCode { Major = 190, Minor = 403,
                    Description = "Landing Strip; Runway; Apron,Taxiway"
                },
                // @=190;404;Helipad
                new DlgAttributeCode { Major = 190, Minor = 404,
                    Description = "Helipad"
                },
                // @=190;405;Launch Complex
                new DlgAttributeCode { Major = 190, Minor = 405,
                    Description = "Launch Complex"
                },
                // @=190;406;Pumping Station or Compressor Station
                new DlgAttributeCode { Major = 190, Minor = 406,
                    Description = "Pumping Station or Compressor Station"
                },
                // @=190;409;Seaplane Ramp
                new DlgAttributeCode { Major = 190, Minor = 409,
                    Description = "Seaplane Ramp"
                },
                // @=190;410;Seaplane Landing Area
                new DlgAttributeCode { Major = 190, Minor = 410,
                    Description = "Seaplane Landing Area"
                },
                // @=190;601;Under Construction
                new DlgAttributeCode { Major = 190, Minor = 601,
                    Description = "Under Construction"
                },
                // @=190;602;Abandoned
                new DlgAttributeCode { Major = 190, Minor = 602,
                    Description = "Abandoned"
                },
                // @=190;603;Aboveground
                new DlgAttributeCode { Major = 190, Minor = 603,
                    Description = "Aboveground"
                },
                // @=190;605;Unpaved
                new DlgAttributeCode { Major = 190, Minor = 605,
                    Description = "Unpaved"
                },
                // @=190;606;Submerged
                new DlgAttributeCode { Major = 190, Minor = 606,
                    Description = "Submerged"
                },
                // @=190;607;Nuclear 
                new DlgAttributeCode { Major = 190, Minor = 607,
                    Description = "Nuclear "
                }
            } ;
        }

        /// <summary>
        /// Builds SurveyCodes with Major 300. Minors 1 to 14 name corners and points such as Found
        /// PLSS Section Corner or Witness Point, and 101 to 114 name kinds of surveyed area such as
        /// Land Grant or Tract. 198 is Water, and 201 to 203 are position and line qualities:
        /// approximate, protracted and closure. 299 is a processing line, 300 and 301 are a
        /// monument and an isolated corner, and 600 to 612 are named land divisions such as
        /// Virginia Military District or Symmes Purchase.
        /// </summary>
        internal static void InitSurveyCodes()
        {
            // Closure Line is 203 here but 202 in HydrographyCodes, while Processing Line is 299
            // in all six Major-and-Minor tables, so matching a Description across tables can land
            // on the same Minor or on different ones. ParameterCodes Majors 301 to 308, such as
            // section, township and range numbers, are separate entries in that table; this table
            // holds only Major 300. Minor 625 stands alone after the named divisions, with no
            // entries between 612 and 625.
            SurveyCodes = new DlgAttributeCode [] {
                // @=300;1;Found PLSS Section Corner
                new DlgAttributeCode { Major = 300, Minor = 1,
                    Description = "Found PLSS Section Corner"
                },
                // @=300;4;Meander Corner
                new DlgAttributeCode { Major = 300, Minor = 4,
                    Description = "Meander Corner"
                },
                // @=300;7;Witness Corner
                new DlgAttributeCode { Major = 300, Minor = 7,
                    Description = "Witness Corner"
                },
                // @=300;8;Witness Point
                new DlgAttributeCode { Major = 300, Minor = 8,
                    Description = "Witness Point"
                },
                // @=300;9;Angle Point
                new DlgAttributeCode { Major = 300, Minor = 9,
                    Description = "Angle Point"
                },
                // @=300;10;Amended Monument
                new DlgAttributeCode { Major = 300, Minor = 10,
                    Description = "Amended Monument"
                },
                // @=300;12;Found Quarter-Section Corner
                new DlgAttributeCode { Major = 300, Minor = 12,
                    Description = "Found Quarter-Section Corner"
                },
                // @=300;14;Land Grant or Other Special Survey Corner
                new DlgAttributeCode { Major = 300, Minor = 14,
                    Description = "Land Grant or Other Special Survey Corner"
                },
                // @=300;101;Homestead Entry Survey
                new DlgAttributeCode { Major = 300, Minor = 101,
                    Description = "Homestead Entry Survey"
                },
                // @=300;102;Donation Land Claims
                new DlgAttributeCode { Major = 300, Minor = 102,
                    Description = "Donation Land Claims"
                },
                // @=300;103;Land Grant
                new DlgAttributeCode { Major = 300, Minor = 103,
                    Description = "Land Grant"
                },
                // @=300;104;Private Extension of Public Land Survey
                new DlgAttributeCode { Major = 300, Minor = 104,
                    Description = "Private Extension of Public Land Survey"
                },
                // @=300;105;Area of Public and Private Survey Overlap
                new DlgAttributeCode { Major = 300, Minor = 105,
                    Description = "Area of Public and Private Survey Overlap"
                },
                // @=300;106;Overlapping Land Grants
                new DlgAttributeCode { Major = 300, Minor = 106,
                    Description = "Overlapping Land Grants"
                },
                // @=300;108;Private Survey in Ohio
                new DlgAttributeCode { Major = 300, Minor = 108,
                    Description = "Private Survey in Ohio"
                },
                // @=300;110;PLSS Area
                new DlgAttributeCode { Major = 300, Minor = 110,
                    Description = "PLSS Area"
                },
                // @=300;111;Tract
                new DlgAttributeCode { Major = 300, Minor = 111,
                    Description = "Tract"
                },
                // @=300;112;U.S. Survey
                new DlgAttributeCode { Major = 300, Minor = 112,
                    Description = "U.S. Survey"
                },
                // @=300;113;Indian Allotment
                new DlgAttributeCode { Major = 300, Minor = 113,
                    Description = "Indian Allotment"
                },
                // @=300;114;Area Outside of the Public Domain
                new DlgAttributeCode { Major = 300, Minor = 114,
                    Description = "Area Outside of the Public Domain"
                },
                // @=300;198;Water
                new DlgAttributeCode { Major = 300, Minor = 198,
                    Description = "Water"
                },
                // @=300;201;Approximate Position
                new DlgAttributeCode { Major = 300, Minor = 201,
                    Description = "Approximate Position"
                },
                // @=300;202;Protracted Position
                new DlgAttributeCode { Major = 300, Minor = 202,
                    Description = "Protracted Position"
                },
                // @=300;203;Closure Line
                new DlgAttributeCode { Major = 300, Minor = 203,
                    Description = "Closure Line"
                },
                // @=300;299;Processing Line
                new DlgAttributeCode { Major = 300, Minor = 299,
                    Description = "Processing Line"
                },
                // @=300;300;Location or Mineral Monument
                new DlgAttributeCode { Major = 300, Minor = 300,
                    Description = "Location or Mineral Monument"
                },
                // @=300;301;Isolated Found Section Corner
                new DlgAttributeCode { Major = 300, Minor = 301,
                    Description = "Isolated Found Section Corner"
                },
                // @=300;600;Connecticut Western Reserve
                new DlgAttributeCode { Major = 300, Minor = 600,
                    Description = "Connecticut Western Reserve"
                },
                // @=300;601;Virginia Military District
                new DlgAttributeCode { Major = 300, Minor = 601,
                    Description = "Virginia Military District"
                },
                // @=300;602;Ohio Company Purchase
                new DlgAttributeCode { Major = 300, Minor = 602,
                    Description = "Ohio Company Purchase"
                },
                // @=300;603;Symmes Purchase
                new DlgAttributeCode { Major = 300, Minor = 603,
                    Description = "Symmes Purchase"
                },
                // @=300;604;French Grants
                new DlgAttributeCode { Major = 300, Minor = 604,
                    Description = "French Grants"
                },
                // @=300;605;Donation Tract
                new DlgAttributeCode { Major = 300, Minor = 605,
                    Description = "Donation Tract"
                },
                // @=300;606;Old Seven Ranges
                new DlgAttributeCode { Major = 300, Minor = 606,
                    Description = "Old Seven Ranges"
                },
                // @=300;607;Congress Lands North of Old Seven Ranges
                new DlgAttributeCode { Major = 300, Minor = 607,
                    Description = "Congress Lands North of Old Seven Ranges"
                },
                // @=300;608;Congress Lands East of Scioto River
                new DlgAttributeCode { Major = 300, Minor = 608,
                    Description = "Congress Lands East of Scioto River"
                },
                // @=300;609;Between the Miamis; North of Symmes Purchase
                new DlgAttributeCode { Major = 300, Minor = 609,
                    Description = "Between the Miamis; North of Symmes Purchase"
                },
                // @=300;610;West of the Great Miami
                new DlgAttributeCode { Major = 300, Minor = 610,
                    Description = "West of the Great Miami"
                },
                // @=300;612;Refugee Lands
                new DlgAttributeCode { Major = 300, Minor = 612,
                    Description = "Refugee Lands"
                },
                // @=300;625;Fraction One-Half for Land Grant Corner
                new DlgAttributeCode { Major = 300, Minor = 625,
                    Description = "Fraction One-Half for Land Grant Corner"
                }
            } ;
        }
    }
}
