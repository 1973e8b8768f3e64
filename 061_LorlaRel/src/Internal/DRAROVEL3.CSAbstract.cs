/*
 * Builds and serves a lock-guarded list of datum entries. Init clears the list and refills it
 * through fillDatums, which hands a DatumContext naming the target list first to addDatumsFirst
 * and then to addDatumsSecond. Each of those calls Add once per entry. Add and ByWKT wrap the base
 * list's insert and lookup in LockThread/UnlockThread pairs, and the Add calls made during Init
 * run while Init still holds its own lock. Entries with code -1 carry their own ellipsoid name and
 * two numeric values, while every other entry passes an empty name and two zeros.
 */
namespace Internal
{
    internal class WPF : LorlaRel.RENNORIX.DRAROVEL_CSAbstractList
    {
        public WPF()
            : base(null, false, false)
        {
        }

        /// <summary>
        /// Builds the LegacyDatum from the value uniqueWkt returns for the code and id rather than
        /// from _wktid directly, appends it to the base list, and returns that same instance to the
        /// caller.
        /// </summary>
        public virtual LegacyDatum Add(int _EPSG, string _wktid, string _wktname,
                        double _WGS84_a, double _WGS84_e)
        {
            // Taken before uniqueWkt runs, so the identifier is computed and the entry appended
            // within one locked section.
            LockThread();
            try
            {
                LegacyDatum res;
                res = new LegacyDatum(_EPSG, uniqueWkt(_EPSG, _wktid),
                                     _wktname, _WGS84_a, _WGS84_e);
                base.Add(res);
                return res;
            }
            finally
            {
                // Runs even when the LegacyDatum constructor or base.Add throws, so the lock is
                // released on every path.
                UnlockThread();
            }
        }

        /// <summary>
        /// Rebuilds the list from the built-in table, and calling it again does not duplicate
        /// entries because Clear runs first.
        /// </summary>
        public override void Init()
        {
            LockThread();
            try
            {
                // Without this step, a second Init would append every built-in entry a second
                // time.
                Clear();
                // Passes this list as the target, so each Add inside the fill takes the lock again
                // while Init's lock is still held.
                fillDatums(this);
            }
            finally
            {
                UnlockThread();
            }
        }

        /// <summary>
        /// Returns null when the match found is not an LegacyDatum, because of the as cast.
        /// </summary>
        public virtual LegacyDatum ByWKT(string _wktid)
        {
            LockThread();
            try
            {
                // Uses the same lock pair as Add and Init, so a lookup through this class does not
                // overlap their locked sections.
                return base.ByWKT(_wktid) as LegacyDatum;
            }
            finally
            {
                UnlockThread();
            }
        }

        /// <summary>
        /// Carries the list to fill into the static add methods, and it is passed by ref so the
        /// same struct value reaches both batches.
        /// </summary>
        internal struct DatumContext
        {
            public WPF _cs;
        }
        /// <summary>
        /// Fills _Obj, which need not be this. The first batch is always added before the second.
        /// </summary>
        internal void fillDatums(WPF _Obj)
        {
            DatumContext ctx = new DatumContext();

            ctx._cs = _Obj;
            addDatumsFirst(ref ctx);
            addDatumsSecond(ref ctx);
        }

        /// <summary>
        /// EPSG codes are not unique keys here. For example, 4022 is used for ED50EGYT, ED50SVAL,
        /// EDMCE75 and LISBOA, and 4202 for AGD66 and AGD66NTV, so only the WKT id tells these
        /// entries apart.
        /// </summary>
        static internal void addDatumsFirst(ref DatumContext _ctx)
        {
            _ctx._cs.Add(4168, "ACCRA", "", 0, 0);
            _ctx._cs.Add(4201, "ADINDAN", "", 0, 0);
            _ctx._cs.Add(4202, "AGD66", "", 0, 0);
            _ctx._cs.Add(4202, "AGD66NTV", "", 0, 0);

            _ctx._cs.Add(4203, "AGD84", "", 0, 0);
            _ctx._cs.Add(4204, "AINABD70", "", 0, 0);
            _ctx._cs.Add(4208, "ARATU", "", 0, 0);
            _ctx._cs.Add(4209, "ARC1950", "", 0, 0);
            _ctx._cs.Add(4210, "ARC1960", "", 0, 0);
            // Reuses code 4204 from AINABD70 under a different id.
            _ctx._cs.Add(4204, "BAHRAIN", "", 0, 0);
            _ctx._cs.Add(4211, "BATAVIA", "", 0, 0);
            _ctx._cs.Add(4213, "BEDUARAM", "", 0, 0);
            _ctx._cs.Add(4214, "BEIJING", "", 0, 0);
            _ctx._cs.Add(4215, "BELG50", "", 0, 0);
            _ctx._cs.Add(4801, "BERNNEW", "", 0, 0);
            _ctx._cs.Add(4218, "BOGOTA", "", 0, 0);
            _ctx._cs.Add(4220, "CAMACUPA", "", 0, 0);
            _ctx._cs.Add(4222, "CAPE", "", 0, 0);
            _ctx._cs.Add(4223, "CARTHAGE", "", 0, 0);
            _ctx._cs.Add(4224, "CHUA", "", 0, 0);
            _ctx._cs.Add(4008, "CLRK1866", "", 0, 0);

            _ctx._cs.Add(4221, "CMPOINCH", "", 0, 0);
            _ctx._cs.Add(4225, "CORRALEG", "", 0, 0);
            _ctx._cs.Add(4227, "DEIR", "", 0, 0);
            _ctx._cs.Add(4230, "ED50", "", 0, 0);
            _ctx._cs.Add(4022, "ED50EGYT", "", 0, 0);
            _ctx._cs.Add(4022, "ED50SVAL", "", 0, 0);
            _ctx._cs.Add(4022, "EDMCE75", "", 0, 0);
            _ctx._cs.Add(4121, "EGSA87", "", 0, 0);
            _ctx._cs.Add(4229, "EGYPT07", "", 0, 0);
            _ctx._cs.Add(4199, "EGYPT24", "", 0, 0);
            _ctx._cs.Add(4015, "EVVIETNM", "", 0, 0);
            _ctx._cs.Add(4232, "FAHUD", "", 0, 0);
            _ctx._cs.Add(4123, "FINKKJ", "", 0, 0);

            _ctx._cs.Add(4283, "GDA94", "", 0, 0);
            _ctx._cs.Add(4121, "HGRS87", "", 0, 0);
            _ctx._cs.Add(4611, "HK80", "", 0, 0);
            _ctx._cs.Add(4238, "IND74", "", 0, 0);
            _ctx._cs.Add(4239, "INDIAN54", "", 0, 0);
            _ctx._cs.Add(4131, "INDIAN60", "", 0, 0);
            _ctx._cs.Add(4240, "INDIAN75", "", 0, 0);
            _ctx._cs.Add(4281, "ISRLURIM", "", 0, 0);
            _ctx._cs.Add(4241, "JA1875", "", 0, 0);
            _ctx._cs.Add(4242, "JAD69", "", 0, 0);
            _ctx._cs.Add(4123, "KKJ", "", 0, 0);
            _ctx._cs.Add(4146, "KALIANPR", "", 0, 0);
            _ctx._cs.Add(4743, "KARBALA", "", 0, 0);
            _ctx._cs.Add(4245, "KERTAU", "", 0, 0);
            _ctx._cs.Add(4246, "KOC", "", 0, 0);
            _ctx._cs.Add(4166, "KOREA", "", 0, 0);
            _ctx._cs.Add(4247, "LACANOA", "", 0, 0);
            _ctx._cs.Add(4250, "LEIGON", "", 0, 0);
            _ctx._cs.Add(4022, "LISBOA", "", 0, 0);
            _ctx._cs.Add(4207, "LISBON", "", 0, 0);
            // The only code in the table that is not four digits and not -1.
            _ctx._cs.Add(104105, "LISBONBESSEL", "", 0, 0);

            _ctx._cs.Add(4253, "LUZON11", "", 0, 0);
            _ctx._cs.Add(4256, "MAHE71", "", 0, 0);
            _ctx._cs.Add(4257, "MAKASSAR", "", 0, 0);
            _ctx._cs.Add(4704, "MALONG79", "", 0, 0);
            _ctx._cs.Add(4259, "MALONG90", "", 0, 0);
            _ctx._cs.Add(4260, "MANOKA", "", 0, 0);
            _ctx._cs.Add(4274, "MELRICA", "", 0, 0);
            _ctx._cs.Add(4312, "MGIBESS", "", 0, 0);
            _ctx._cs.Add(4263, "MINAA", "", 0, 0);
            _ctx._cs.Add(4265, "MONTEMAR", "", 0, 0);
            _ctx._cs.Add(4806, "MONTROME", "", 0, 0);
            _ctx._cs.Add(4266, "MPORO", "", 0, 0);
            // Code -1 marks an entry defined by its own values: the name Clarke_1866 and the two
            // numbers go to LegacyDatum in place of the empty name and zeros used elsewhere.
            _ctx._cs.Add(-1, "NAD27", "Clarke_1866", 6378206.4, 294.978698213898);

            _ctx._cs.Add(4008, "NAD27A74", "", 0, 0);
            _ctx._cs.Add(4608, "NAD27A76", "", 0, 0);
            _ctx._cs.Add(4267, "NAD27AFT", "", 0, 0);
            _ctx._cs.Add(4268, "NAD27MOD", "", 0, 0);
            _ctx._cs.Add(4267, "NAD27MTR", "", 0, 0);
            _ctx._cs.Add(4269, "NAD83", "", 0, 0);
            _ctx._cs.Add(4270, "NAHRWAN", "", 0, 0);
            _ctx._cs.Add(4006, "NAMIBIA", "", 0, 0);
            _ctx._cs.Add(4275, "NTF", "", 0, 0);
            _ctx._cs.Add(4807, "NTFPARG", "", 0, 0);
            _ctx._cs.Add(4807, "NTFPARIS", "", 0, 0);
            _ctx._cs.Add(4025, "NWL9D", "", 0, 0);
            _ctx._cs.Add(4272, "NZGD49", "", 0, 0);
            _ctx._cs.Add(4167, "NZGD2000", "", 0, 0);
            _ctx._cs.Add(4277, "OSGB36", "", 0, 0);
            _ctx._cs.Add(4278, "OSGB70", "", 0, 0);
            _ctx._cs.Add(4279, "OSSN80", "", 0, 0);
            _ctx._cs.Add(4280, "PADANG", "", 0, 0);
            _ctx._cs.Add(4281, "PALEST23", "", 0, 0);

            _ctx._cs.Add(4027, "PLESSIS", "", 0, 0);
            _ctx._cs.Add(4746, "POTSDAM", "", 0, 0);
            _ctx._cs.Add(4683, "PRS92", "", 0, 0);
            _ctx._cs.Add(4248, "PSAD56", "", 0, 0);
            _ctx._cs.Add(4282, "PTNOIRE", "", 0, 0);
            _ctx._cs.Add(4284, "PULKOVO", "", 0, 0);
            _ctx._cs.Add(4285, "QATAR", "", 0, 0);
            _ctx._cs.Add(4286, "QATAR51", "", 0, 0);
            _ctx._cs.Add(4287, "QORNOQ", "", 0, 0);
            _ctx._cs.Add(4289, "RD", "", 0, 0);
            _ctx._cs.Add(4171, "RGF93", "", 0, 0);
            _ctx._cs.Add(4291, "SAD69", "", 0, 0);
            // Same name and values as USINT67 in the second batch, under a different id.
            _ctx._cs.Add(-1, "SECLV", "GRS_1967_Modified", 6378160.0, 298.25);

        }

        /// <summary>
        /// Continues the table after addDatumsFirst through the same context. Each entry is either
        /// a code with an empty name and zeros, or -1 with explicit values.
        /// </summary>
        static internal void addDatumsSecond(ref DatumContext _ctx)
        {
            _ctx._cs.Add(4765, "SLOVENIA", "", 0, 0);
            _ctx._cs.Add(4035, "SPHERE", "", 0, 0);
            // An explicit entry whose second value is 0, like VENUS at the end of this batch.
            _ctx._cs.Add(-1, "SPHERE2", "GRS_1980_Authalic_Sphere", 6370997.0, 0);

            _ctx._cs.Add(4296, "SUDAN", "", 0, 0);
            _ctx._cs.Add(4297, "TANANAR", "", 0, 0);
            _ctx._cs.Add(4810, "TANANPAR", "", 0, 0);
            _ctx._cs.Add(4298, "TIMBALAI", "", 0, 0);
            // Shares code 4298 with TIMBALAI, so only the id separates the two.
            _ctx._cs.Add(4298, "TIMBALFT", "", 0, 0);
            _ctx._cs.Add(4299, "TM65", "", 0, 0);
            _ctx._cs.Add(4300, "TM75", "", 0, 0);
            _ctx._cs.Add(4301, "TOKYO", "", 0, 0);
            _ctx._cs.Add(4303, "TRUCIAL", "", 0, 0);
            _ctx._cs.Add(4002, "USAIRMOD", "", 0, 0);
            _ctx._cs.Add(4001, "USAIRY", "", 0, 0);
            _ctx._cs.Add(4003, "USANS", "", 0, 0);
            _ctx._cs.Add(4005, "USBESMOD", "", 0, 0);
            _ctx._cs.Add(4004, "USBESS", "", 0, 0);
            _ctx._cs.Add(4007, "USC58MTR", "", 0, 0);
            _ctx._cs.Add(4008, "USC66AFT", "", 0, 0);
            _ctx._cs.Add(4008, "USC66MTR", "", 0, 0);
            _ctx._cs.Add(4011, "USC80IGN", "", 0, 0);
            _ctx._cs.Add(4012, "USC80MOD", "", 0, 0);
            _ctx._cs.Add(4013, "USC80RSA", "", 0, 0);
            _ctx._cs.Add(4015, "USEV37AD", "", 0, 0);
            _ctx._cs.Add(4016, "USEV67", "", 0, 0);
            _ctx._cs.Add(4036, "USGRS67", "", 0, 0);
            _ctx._cs.Add(4019, "USGRS80", "", 0, 0);
            // Explicit entry whose ellipsoid name HAYF1910 differs from its id.
            _ctx._cs.Add(-1, "USHAYF10", "HAYF1910", 6378388.0, 296.9592625);

            _ctx._cs.Add(4020, "USHELM", "", 0, 0);
            _ctx._cs.Add(4022, "USINT24", "", 0, 0);
            // Repeats the explicit values given for SECLV in the first batch.
            _ctx._cs.Add(-1, "USINT67", "GRS_1967_Modified", 6378160.0, 298.25);

            _ctx._cs.Add(4024, "USKRAS40", "", 0, 0);
            _ctx._cs.Add(4043, "USNWL10D", "", 0, 0);
            _ctx._cs.Add(4025, "USNWL9D", "", 0, 0);
            _ctx._cs.Add(4035, "USSPHERE", "", 0, 0);
            _ctx._cs.Add(4324, "WGS72BE", "", 0, 0);
            _ctx._cs.Add(4043, "WGS72DOD", "", 0, 0);
            _ctx._cs.Add(4326, "WGS84", "", 0, 0);
            _ctx._cs.Add(4610, "XIAN80", "", 0, 0);
            _ctx._cs.Add(4022, "YEMHSL", "", 0, 0);
            _ctx._cs.Add(4310, "YOFF2000", "", 0, 0);
            // Last entry added by Init, and again an explicit -1 entry with 0 as its second value.
            _ctx._cs.Add(-1, "VENUS", "VENUS", 6051920.0, 0);

        }


    }

}
