/*
 * Builds lookup tables that pair string keys with integer coordinate system codes for projections,
 * datums, units and ellipsoids. Each class derives from DRAROVEL_CSAbstractList and fills itself
 * in Init through Add(code, key). Some entries are resolved while the table is being filled,
 * through the global lists reached via __Global. For those entries, the stored code is whatever
 * those lists report rather than the literal written here. The projection and datum tables resolve
 * codes through their own _EPSG helpers. The ellipsoid table passes named ellipsoids that have no
 * fixed code here to _EllipsoidAdd.
 */
namespace LorlaRel.RENNORIX
{
    using LorlaRel.RTL;

    /// <summary>
    /// Maps numeric string keys to projection codes that are resolved through the global projection
    /// list.
    /// </summary>
    public class DRAROVEL_CSMapinfoProjectionsMap : DRAROVEL_CSAbstractList
    {
        // Several keys share one code, so codes are not unique here; keys are.
        public DRAROVEL_CSMapinfoProjectionsMap() : base(null, false, true)
        {
        }

        /// <summary>
        /// Keys run from "2" to "34", with no "1". Every code passes through _EPSG, so the stored
        /// value is what the projection list returns for it. Code 9807 is stored under six keys:
        /// "8", "21" to "24" and "34". Codes 810003 and 9820 are each stored under two keys.
        /// </summary>
        public override void Init()
        {

            Add(_EPSG(810012), "2");
            Add(_EPSG(9802), "3");
            Add(_EPSG(9820), "4");
            Add(_EPSG(810003), "5");
            Add(_EPSG(810024), "6");
            Add(_EPSG(810044), "7");
            Add(_EPSG(9807), "8");
            Add(_EPSG(9822), "9");
            Add(_EPSG(9804), "10");
            Add(_EPSG(810034), "11");
            Add(_EPSG(810060), "12");
            Add(_EPSG(810040), "13");
            Add(_EPSG(810021), "14");
            Add(_EPSG(810026), "15");
            Add(_EPSG(810025), "16");
            Add(_EPSG(810088), "17");
            Add(_EPSG(9811), "18");
            Add(_EPSG(9803), "19");
            Add(_EPSG(810054), "20");
            Add(_EPSG(9807), "21");
            Add(_EPSG(9807), "22");
            Add(_EPSG(9807), "23");
            Add(_EPSG(9807), "24");
            Add(_EPSG(9814), "25");
            Add(_EPSG(810033), "26");
            Add(_EPSG(9818), "27");
            Add(_EPSG(810003), "28");
            Add(_EPSG(9820), "29");
            Add(_EPSG(9806), "30");
            Add(_EPSG(810057), "31");
            Add(_EPSG(9819), "32");
            Add(_EPSG(1028), "33");
            Add(_EPSG(9807), "34");
        }

        /// <summary>
        /// Looks up the projection by code in the global projection list and returns that entry's
        /// own EPSG. For example, _EPSG(9802) yields the EPSG carried by the entry the list finds
        /// for 9802, and that value is what key "3" holds.
        /// </summary>
        internal static int _EPSG(int epsg)
        {
            var crs = __Global.CSProjList().ByEPSG(epsg);
            var result = crs.EPSG;

            return result;
        }
    }

    /// <summary>
    /// Maps numeric string keys to geographic coordinate system codes, some of which are derived
    /// from datum codes while the table is filled.
    /// </summary>
    public class DRAROVEL_CSMapinfoDatumsMap : DRAROVEL_CSAbstractList
    {
        // Several keys share one code, so codes are not unique here; keys are.
        public DRAROVEL_CSMapinfoDatumsMap() : base(null, false, true)
        {
        }

        /// <summary>
        /// Plain literals are stored as they are. Codes wrapped in _EPSG are datum codes that get
        /// turned into geographic system codes. Some key numbers are skipped, such as "9", "101",
        /// "111" and "119", so those keys are not in this table. Code 4608 alone covers keys "63"
        /// to "73".
        /// </summary>
        public override void Init()
        {
            Add(4201, "1");
            Add(4205, "2");
            Add(4204, "3");
            Add(_EPSG(906231), "4");
            Add(4209, "5");
            Add(4210, "6");
            Add(4712, "7");
            Add(_EPSG(906212), "8");
            Add(_EPSG(906238), "10");
            Add(_EPSG(906214), "11");
            Add(4202, "12");
            Add(4203, "13");
            Add(4714, "14");
            Add(4216, "15");
            Add(4218, "16");
            Add(4221, "17");
            Add(_EPSG(906216), "18");
            Add(4222, "19");
            Add(4717, "20");
            Add(4223, "21");
            Add(4672, "22");
            Add(4224, "23");
            Add(4225, "24");
            Add(4211, "25");
            Add(_EPSG(906218), "26");
            Add(4719, "27");
            Add(4230, "28");
            Add(4668, "29");
            Add(4233, "30");
            Add(4272, "31");
            Add(4036, "32");
            Add(4019, "33");
            Add(4675, "34");
            Add(_EPSG(906221), "35");
            Add(4254, "36");
            Add(4658, "37");
            Add(4738, "38");
            Add(4236, "39");
            Add(4240, "40");
            Add(4240, "41");
            Add(4299, "42");
            Add(_EPSG(906233), "43");
            Add(4725, "44");
            Add(4244, "45");
            Add(4698, "46");
            Add(4245, "47");
            Add(_EPSG(906243), "48");
            Add(4251, "49");
            Add(4253, "50");
            Add(4253, "51");
            Add(4256, "52");
            Add(_EPSG(6616), "53");
            Add(4262, "54");
            Add(4261, "55");
            Add(4727, "56");
            Add(4263, "57");
            Add(4270, "58");
            Add(4270, "59");
            Add(4270, "60");
            Add(4271, "61");
            Add(4609, "62");
            Add(4608, "63");
            Add(4608, "64");
            Add(4608, "65");
            Add(4608, "66");
            Add(4608, "67");
            Add(4608, "68");
            Add(4608, "69");
            Add(4608, "70");
            Add(4608, "71");
            Add(4608, "72");
            Add(4608, "73");
            Add(4269, "74");
            Add(4129, "75");
            Add(4229, "76");
            Add(4135, "77");
            Add(_EPSG(906206), "78");
            Add(4277, "79");
            Add(4728, "80");
            Add(4729, "81");
            Add(4248, "82");
            Add(4139, "83");
            Add(4285, "84");
            Add(4194, "85");
            Add(4626, "86");
            Add(4265, "87");
            Add(4730, "88");
            Add(_EPSG(906249), "89");
            Add(4292, "90");
            Add(4293, "91");
            Add(4618, "92");
            Add(_EPSG(906207), "93");
            Add(_EPSG(6615), "94");
            Add(_EPSG(6183), "95");
            Add(4298, "96");
            Add(4301, "97");
            Add(4734, "98");
            Add(4731, "99");
            Add(_EPSG(906229), "100");
            Add(4760, "102");
            Add(4322, "103");
            Add(4326, "104");
            Add(4309, "105");
            Add(4311, "106");
            Add(4275, "107");
            Add(4231, "108");
            Add(4289, "109");
            Add(4313, "110");
            Add(4124, "112");
            Add(_EPSG(906262), "113");
            Add(4274, "114");
            Add(4258, "115");
            Add(4283, "116");
            Add(4167, "117");
            Add(4169, "118");
            Add(4713, "120");
            Add(4219, "121");
            Add(_EPSG(906101), "122");
            Add(4155, "123");
            Add(4736, "124");
            Add(_EPSG(906240), "125");
            Add(_EPSG(906241), "126");
            Add(4255, "127");
            Add(_EPSG(906102), "128");
            Add(4239, "130");
            Add(4131, "131");
            Add(4240, "132");
            Add(4238, "133");
            Add(_EPSG(906242), "134");
            Add(4735, "135");
            Add(4250, "136");
            Add(4604, "137");
            Add(4266, "138");
            Add(4307, "139");
            Add(4129, "140");
            Add(4620, "141");
            Add(4282, "142");
            Add(4615, "143");
            Add(4616, "144");
            Add(4175, "145");
            Add(4818, "146");
            Add(4297, "147");
            Add(4304, "148");
            Add(_EPSG(6811), "149");
            Add(4148, "150");
            Add(4041, "151");
            Add(4612, "152");
            Add(4314, "1000");
            Add(4178, "1001");
            Add(4807, "1002");
            Add(4149, "1003");
            Add(4237, "1004");
            Add(4222, "1005");
            Add(4203, "1006");
            Add(4202, "1007");
            Add(4202, "1008");
            Add(4202, "1009");
            Add(4272, "1010");
            Add(_EPSG(6124), "1011");
            Add(4301, "1015");
            Add(4123, "1016");
            Add(4610, "1017");
            Add(4284, "1018");
            Add(4313, "1019");
            Add(4156, "1020");
            Add(3906, "1021");
            Add(4307, "1022");
            Add(4237, "1023");
            Add(4156, "1024");
            Add(8351, "1025");
            Add(7844, "1028");
        }

        /// <summary>
        /// Turns a datum code into the code of a geographic coordinate system built on that datum.
        /// The datum is looked up in the global datum list. When it is found, the geographic list's
        /// Prepare is called with -1, a name of "GCS_" plus the datum's WKT, the datum's EPSG, 8901
        /// and 9122. The returned system's EPSG is used.
        /// </summary>
        internal static int _EPSG(int epsg)
        {
            var datum = __Global.CSDatumList().ByEPSG(epsg);
            // Fallback value, returned when the datum is not in the list or Prepare returns null.
            // So key "4" would hold 4326 if 906231 were not found.
            int result = 4326;

            if(datum != null)
            {
                var gcs = __Global.CSGeographicCoordinateSystemList().Prepare(-1, "GCS_" + datum.WKT, datum.EPSG, 8901, 9122);

                if(gcs != null)
                    result = gcs.EPSG;
            }

            return result;
        }
    }

    public class DRAROVEL_CSMapinfoUnitsMap : DRAROVEL_CSAbstractList
    {
        // Several keys share one code, so codes are not unique here; keys are.
        public DRAROVEL_CSMapinfoUnitsMap() : base(null, false, true)
        {
        }

        public override void Init()
        {
            // Keys are unit abbreviations, and both "survey foot" and "survey ft" map to 9003, so
            // either spelling gives the same unit code. Every code here is a literal, with no
            // lookup in the global lists.
            Add(9036, "km");
            Add(904003, "in");
            Add(9002, "ft");
            Add(9037, "yd");
            Add(1025, "mm");
            Add(1033, "cm");
            Add(9001, "m");
            Add(9003, "survey foot");
            Add(9003, "survey ft");
            Add(9030, "nmi");
            Add(9039, "li");
            Add(9038, "ch");
            Add(9093, "mi");
        }
    }

    public class DRAROVEL_CSMapinfoUnits2Map : DRAROVEL_CSAbstractList
    {
        // Several keys share one code, so codes are not unique here; keys are.
        public DRAROVEL_CSMapinfoUnits2Map() : base(null, false, true)
        {
        }

        public override void Init()
        {
            // Keys are numeric strings, with mostly the same unit codes as the abbreviation table.
            // Add order is not key order: "13" and "0" come last, and "10" to "12" and "14" to
            // "29" are absent. Codes 904001, 904002 and 9102 appear here but not in the
            // abbreviation table, which instead has 1025 and 1033.
            Add( 9036,"1" );
            Add( 904003,"2" );
            Add( 9002, "3" );
            Add( 9037,"4" );
            Add( 904001,"5" );
            Add( 904002,"6" );
            Add( 9001,"7" );
            Add( 9003,"8" );
            Add( 9030,"9" );
            Add( 9039,"30" );
            Add( 9038,"31" );
            Add( 9102,"13" );
            Add( 9093,"0" );
        }
    }

    /// <summary>
    /// Maps numeric string keys to ellipsoid codes, some of which come from registering a named
    /// ellipsoid while the table is filled.
    /// </summary>
    public class DRAROVEL_CSMapinfoEllipsoidMap : DRAROVEL_CSAbstractList
    {
        // Several keys share one code, so codes are not unique here; keys are.
        public DRAROVEL_CSMapinfoEllipsoidMap() : base(null, false, true)
        {
        }

        public override void Init()
        {
            // Most keys take literal ellipsoid codes. Five ellipsoids are instead passed to
            // _EllipsoidAdd, so Init calls into the global ellipsoid list while filling. Key "49"
            // is absent. Codes such as 7030 (keys "28", "29" and "54"), 7003 and 7022 repeat under
            // several keys.
            Add(7019, "0");
            Add(7043, "1");
            Add(7003, "2");
            Add(7024, "3");
            Add(7022, "4");
            Add(7022, "5");
            Add(7012, "6");
            Add(7008, "7");
            Add(7009, "8");
            Add(7001, "9");
            Add(7004, "10");
            Add(7015, "11");
            Add(7052, "12");
            Add(7002, "13");
            Add(7046, "14");
            Add(7013, "15");
            Add(7014, "16");
            Add(7018, "17");
            Add(905002, "18");
            Add(905004, "19");
            Add(905003, "20");
            Add(7036, "21");
            Add(7020, "22");
            Add(7053, "23");
            Add(7003, "24");
            Add(7029, "25");
            Add(_EllipsoidAdd("WGS 60", 6378165.0, 298.3), "26");
            Add(7025, "27");
            Add(7030, "28");
            Add(7030, "29");
            Add(7011, "30");
            Add(7049, "31");
            Add(_EllipsoidAdd("MERIT 83", 6378137.0, 298.257), "32");
            Add(_EllipsoidAdd("New International 1967", 6378157.5, 298.25), "33");
            Add(905005, "34");
            Add(7005, "35");
            Add(7007, "36");
            Add(_EllipsoidAdd("Clarke 1880 (modified for Jamaica)", 6378249.136, 293.46631), "37");
            Add(7010, "38");
            Add(7016, "39");
            Add(7044, "40");
            Add(7021, "41");
            Add(7025, "42");
            Add(7043, "43");
            Add(7032, "44");
            Add(7033, "45");
            Add(7027, "46");
            Add(7028, "47");
            Add(7018, "48");
            Add(_EllipsoidAdd("Everest (Pakistan)", 6377309.613, 300.8017), "50");
            Add(7041, "51");
            Add(7054, "52");
            Add(7049, "53");
            Add(7030, "54");
            Add(7059, "55");
            Add(1025, "56");
            Add(7054, "57");
        }

        /// <summary>
        /// Passes the name, the number a and the second number b to the ellipsoid list's Prepare,
        /// with -1 as the first argument and b used as the inverse flattening. It returns the EPSG
        /// of the ellipsoid that Prepare gives back. For "WGS 60" the call is Prepare(-1, "WGS 60",
        /// 6378165.0, 298.3), and the resulting EPSG is stored under key "26".
        /// </summary>
        internal static int _EllipsoidAdd(string name, double a, double b)
        {
            DRAROVEL_CSEllipsoid ellips;
            double invFlr = b;

            ellips = __Global.CSEllipsoidList().Prepare(-1, name, a, invFlr);

            var result = ellips.EPSG;

            return result;
        }
    }

}
