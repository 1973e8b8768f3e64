/*
 * Builds and guards a list of coordinate-system areas, each holding a numeric code, a name that is
 * also stored as its description, and a bounding extent. Init clears the list and refills it.
 * Load_1 first hands the list to a chain of static table loaders through an AreaListTarget struct,
 * and each loader calls the six-argument Add, which turns degree bounds into radians. Load_2 then
 * adds resource-named areas through the two-argument Add, which gives them a fixed default extent.
 * Lookups by code or WKT, and Fix, defer to the base list and cast the result back to
 * DRAROVEL_CSArea. Every public method brackets its work with LockThread and UnlockThread, so Add
 * takes the lock again on the same thread while Init holds it.
 */
namespace LorlaRel.RENNORIX
{
    using System ;


    using LorlaRel.RTL  ;

    /// <summary>
    ///   Class storing list of coordinate systems. 
    /// </summary>
    public partial class DRAROVEL_CSAreaList : DRAROVEL_CSAbstractList
    {
        /// <summary>
        /// Adds no teardown of its own, so all cleanup is left to the base list.
        /// </summary>
        protected internal override void doDestroy(
        )
        {
            base.doDestroy();
        }
		
		/// <see cref="LorlaRel.RENNORIX.DRAROVEL_CSAreaList.Add"/>
        public virtual DRAROVEL_CSArea Add(
            int _epsg,
            String _name
        )
        {
            // The lock is released in finally, so a failure while building or inserting the area
            // does not leave the list locked for other callers.
            LockThread();
            try
            {
                var aArea = new DRAROVEL_CSArea( _epsg, _name ) ;
                // No bounds are supplied to this overload, so the area gets a fixed default
                // extent, and these values go in as written, without the degree-to-radian step
                // that the six-argument overload applies.
                aArea.FBounds = __Global.GisExtent( -180, -90, 190, 90 ) ;
                aArea.FDescription = _name ;
                // The new area is returned after insertion so callers can keep working on it, as
                // the tables below do when they chain MarkDeprecated onto the result.
                base.Add( aArea );
                return aArea ;
            }
            finally
            {
                UnlockThread();
            }
        }

		
		/// <see cref="LorlaRel.RENNORIX.DRAROVEL_CSAreaList.Add"/>
        public virtual DRAROVEL_CSArea Add(
            int _epsg,
            String _name,
            double _xmin,
            double _ymin,
            double _xmax,
            double _ymax
        )
        {
            // Bounds arrive in degrees in the order west, south, east, north, which is how every
            // row of the tables below passes them.
            LockThread();
            try
            {
                var aArea = new DRAROVEL_CSArea( _epsg, _name ) ;
                // Each bound is converted from degrees to radians before the extent is built; for
                // Afghanistan (60.5, 29.4, 74.92, 38.48) this gives about 1.0559, 0.5131, 1.3076
                // and 0.6716.
                aArea.FBounds = __Global.GisExtent( _xmin * Math.PI / 180,
                                                   _ymin * Math.PI / 180,
                                                   _xmax * Math.PI / 180,
                                                   _ymax * Math.PI / 180
                                                  ) ;
                aArea.FDescription = _name ;
                // Insertion itself is done by the base list; this overload only prepares the area
                // before handing it on.
                base.Add( aArea );
                return aArea ;
            }
            finally
            {
                UnlockThread();
            }
        }

		
		/// <see cref="LorlaRel.RENNORIX.DRAROVEL_CSAreaList.Fix"/>
        public virtual DRAROVEL_CSArea Fix(
            int _epsg,
            String _name
        )
        {
            // The lock spans the whole base.Fix call as well as building the probe area.
            LockThread();
            try
            {
                // The probe area lives only inside this block. What callers keep is whatever
                // base.Fix returns, cast to DRAROVEL_CSArea, which is null when that result is not
                // an area.
                {
                    // The probe carries the code and takes _name as its description rather than as
                    // its name.
                    var aArea = new DRAROVEL_CSArea( _epsg, "" ) ;
                    aArea.FDescription = _name ;
                    return base.Fix( aArea ) as DRAROVEL_CSArea ;
                }
            }
            finally
            {
                UnlockThread();
            }
        }
		
		/// <see cref="LorlaRel.RENNORIX.DRAROVEL_CSAreaList.ByEPSG"/>
        public virtual DRAROVEL_CSArea ByEPSG( int _epsg )
        {
            // Only the lock and the cast are added here; the search by code is carried out by the
            // base list.
            LockThread();
            try
            {
                // When no area has this code, or the match is not a DRAROVEL_CSArea, the cast gives
                // null.
                return base.ByEPSG( _epsg ) as DRAROVEL_CSArea ;
            }
            finally
            {
                UnlockThread();
            }
        }
		
		/// <see cref="LorlaRel.RENNORIX.DRAROVEL_CSAreaList.ByWKT"/>
        public virtual DRAROVEL_CSArea ByWKT( String _wkt )
        {
            LockThread();
            try
            {
                // Matching by well-known text is done by the base list. This method only adds
                // locking and the cast to DRAROVEL_CSArea, and it returns null when the result is not
                // an area.
                return base.ByWKT( _wkt ) as DRAROVEL_CSArea ;
            }
            finally
            {
                UnlockThread();
            }
        }

        /// <inheritdoc/>
        public override void Init(
        )
        {
            LockThread();
            try
            {
                // Clearing first makes a second Init rebuild the list instead of appending the
                // table entries on top of those already there.
                Clear();
                // Bounded table areas go in first and the resource-named areas of Load_2 after
                // them, which fixes their relative order in the list.
                this.Load_1( this );
                Load_2( this );
            }
            finally
            {
                // Released in finally, so a loader that throws still unlocks the list, though the
                // list is then left only partly filled.
                UnlockThread();
            }
        }

        #region RC_A

        /// <summary>
        /// Fills the list passed in as _cs rather than this instance; Init passes the list itself.
        /// </summary>
        internal void Load_1(
            DRAROVEL_CSAreaList _cs
        )
        {
              // One struct carries the target list to every loader, and it is passed by ref, so
              // each loader works on this same struct and not on a copy.
              DRAROVEL_CSAreaList.AreaListTarget a = new DRAROVEL_CSAreaList.AreaListTarget() ;
              a._cs = _cs ;
              // The loaders run strictly in this sequence, by the names of their first areas (the
              // short last one at the end). Splitting the tables into many small methods keeps each
              // method body a manageable size, and the sequence fixes the insertion order of the
              // entries. Two of the table's chunks (200 areas) are in no file.
              DRAROVEL_CSAreaList.Load_1_1(ref a);
              DRAROVEL_CSAreaList.P51i(ref a);
              DRAROVEL_CSAreaList.b51d(ref a);
              DRAROVEL_CSAreaList.F51y(ref a);
              DRAROVEL_CSAreaList.f51G(ref a);
              DRAROVEL_CSAreaList.F51W(ref a);
              DRAROVEL_CSAreaList.u51E(ref a);
              DRAROVEL_CSAreaList.P51Y(ref a);
              DRAROVEL_CSAreaList.AddAreasColombiaToEgypt(ref a);
              DRAROVEL_CSAreaList.AddAreasCubaToEthiopia(ref a);
              DRAROVEL_CSAreaList.AddAreasEuropeFrance(ref a);
              DRAROVEL_CSAreaList.AddAreasFinlandGermany(ref a);
              DRAROVEL_CSAreaList.s51l(ref a);
              DRAROVEL_CSAreaList.V51k(ref a);
              DRAROVEL_CSAreaList.AddShortList211(ref a);
              DRAROVEL_CSAreaList.AddShortList212(ref a);
              DRAROVEL_CSAreaList.l51w(ref a);
              DRAROVEL_CSAreaList.G514(ref a);
              DRAROVEL_CSAreaList.T51n(ref a);
              DRAROVEL_CSAreaList.N519(ref a);
              DRAROVEL_CSAreaList.AddAreasNewZealandToNorway(ref a);
              DRAROVEL_CSAreaList.AddAreasNewZealandToQatar(ref a);
              DRAROVEL_CSAreaList.AddAreasPolandToSpain(ref a);
              DRAROVEL_CSAreaList.F51D(ref a);
              DRAROVEL_CSAreaList.V512(ref a);
              DRAROVEL_CSAreaList.AddAreasSwedenToSlovenia(ref a);
              DRAROVEL_CSAreaList.AddUsaAreasColoradoToIowa(ref a);
              DRAROVEL_CSAreaList.AddUsaAreasIowaToNewMexico(ref a);
              DRAROVEL_CSAreaList.AddAreasUsaNewMexicoToWisconsin(ref a);
              DRAROVEL_CSAreaList.AddAreasUsaWashingtonToWorld(ref a);
              DRAROVEL_CSAreaList.AddAreasVietnamWorldNorth(ref a);
              DRAROVEL_CSAreaList.AddAreasWorldHemispheres(ref a);
              DRAROVEL_CSAreaList.d51B(ref a);
              DRAROVEL_CSAreaList.B518(ref a);
              DRAROVEL_CSAreaList.f51e(ref a);
        }

        #endregion RC_A

        /// <summary>
        /// Adds the areas known by code and resource name only (Load_2_1), after the areas of
        /// Load_1.
        /// </summary>
        internal static void Load_2(
            DRAROVEL_CSAreaList _cs
        )
        {
              // Load_2 uses its own carrier struct, MLD, which holds the target list in the same
              // _cs field.
              DRAROVEL_CSAreaList.MLD a = new DRAROVEL_CSAreaList.MLD() ;
              a._cs = _cs ;
              // Load_2_1 is the only loader called here, so the resource-named areas are added in
              // the order it lists them.
              DRAROVEL_CSAreaList.Load_2_1(ref a);
        }


        #region RC_A8E

        /// <summary>
        /// Every entry in this loader has a name that begins with A, and the codes rise through the
        /// block from 1024 to 4581. Each call uses the six-argument Add, so its bounds are given in
        /// degrees as west, south, east and north.
        /// </summary>
        internal static void Load_1_1(
              ref DRAROVEL_CSAreaList.AreaListTarget _struct
        )
        {
              // Rows follow code order rather than name order, so the country entries 1024 to 1031
              // come first and the regional and sub-area entries follow them.
              _struct._cs.Add(1024, "Afghanistan", 60.5, 29.4, 74.92, 38.48);
              _struct._cs.Add(1025, "Albania", 18.46, 39.63, 21.06, 42.67);
              _struct._cs.Add(1026, "Algeria", -8.67, 18.97, 11.99, 38.8);
              _struct._cs.Add(1027, "American Samoa", -173.75, -17.56, -165.2, -10.02);
              _struct._cs.Add(1028, "Andorra", 1.42, 42.43, 1.79, 42.66);
              _struct._cs.Add(1029, "Angola", 8.2, -18.02, 24.09, -4.38);
              _struct._cs.Add(1030, "Anguilla", -63.9, 17.94, -60.68, 21.93);
              // Antarctica spans the full longitude range from -180 to 180, and latitudes from the
              // pole up to 60°S.
              _struct._cs.Add(1031, "Antarctica", -180, -90, 180, -60);
              _struct._cs.Add(1271, "Africa - Eritrea, Ethiopia, South Sudan and Sudan", 21.82, 3.4, 47.99, 22.24);
              _struct._cs.Add(1276, "Africa - Botswana, Malawi, Zambia, Zimbabwe", 19.99, -26.88, 35.93, -8.19);
              _struct._cs.Add(1277, "Africa - Burundi, Kenya, Rwanda, Tanzania and Uganda", 28.85, -11.75, 41.91, 4.63);
              _struct._cs.Add(1288, "Angola - Angola proper", 8.2, -18.02, 24.09, -5.82);
              _struct._cs.Add(1290, "Africa - Botswana, Eswatini, Lesotho and South Africa", 16.45, -34.88, 32.95, -17.78);
              _struct._cs.Add(1317, "Angola - Cabinda offshore", 10.53, -6.04, 12.18, -5.05);
              _struct._cs.Add(1318, "Angola - Cabinda", 10.53, -6.04, 13.1, -4.38);
              _struct._cs.Add(1365, "Algeria - north of 32°N", -2.95, 31.99, 9.09, 37.14);
              // MarkDeprecated is called on the area that Add returns, so the entry stays in the
              // list but is flagged. It is the only flagged entry in this loader.
              _struct._cs.Add(1366, "Africa - Algeria, Morocco and Tunisia", -13.17, 18.98, 11.99, 37.34).MarkDeprecated(true);
              _struct._cs.Add(1552, "Africa - Eritrea, Ethiopia and Sudan - 36°E to 42°E", 36, 3.4, 42, 22.01);
              _struct._cs.Add(1575, "Africa - Botswana and Zambia - west of 24°E", 19.99, -26.88, 24, -10.86);
              _struct._cs.Add(1576, "Africa - Botswana, Zambia and Zimbabwe - 24°E to 30°E", 24, -25.84, 30, -8.31);
              _struct._cs.Add(1577, "Africa - Malawi, Zambia and Zimbabwe - east of 30°E", 30, -22.42, 35.93, -8.19);
              _struct._cs.Add(1579, "Africa - Tanzania and Uganda - south of equator and west of 30°E", 29.34, -6.81, 30, 0);
              _struct._cs.Add(1580, "Africa - Kenya and Uganda - north of equator and 30°E to 36°E", 29.99, 0, 36, 4.63);
              _struct._cs.Add(1581, "Africa - Kenya, Tanzania and Uganda - south of equator and 30°E to 36°E", 29.99, -11.61, 36, 0.01);
              _struct._cs.Add(1583, "Africa - Kenya and Tanzania - south of equator and east of 36°E", 36, -11.75, 41.6, 0);
              _struct._cs.Add(1604, "Angola - Angola proper - offshore", 8.2, -17.26, 13.86, -6.01);
              _struct._cs.Add(1605, "Angola - offshore block 15", 10.83, -6.59, 11.67, -6.03);
              _struct._cs.Add(1606, "Angola - Angola proper - offshore - west of 12°E", 8.2, -17.26, 12, -6.03);
              _struct._cs.Add(1607, "Angola - Angola proper - 12°E to 18°E", 12, -17.44, 18, -5.82);
              _struct._cs.Add(1728, "Algeria - north of 34°39'N", -2.22, 34.64, 8.64, 37.14);
              _struct._cs.Add(1729, "Algeria - 31°30'N to 34°39'N", -3.85, 31.49, 9.22, 34.66);
              _struct._cs.Add(1735, "Algeria - west of 6°W", -8.67, 25.73, -6, 29.85);
              _struct._cs.Add(1736, "Algeria - 6°W to 0°W onshore", -6, 21.82, 0, 35.96);
              _struct._cs.Add(1737, "Algeria - 0°E to 6°E onshore", 0, 18.97, 6.01, 36.97);
              _struct._cs.Add(1738, "Algeria - east of 6°E onshore", 6, 19.6, 11.99, 37.14);
              _struct._cs.Add(2288, "American Samoa - Tutuila island", -170.88, -14.43, -170.51, -14.2);
              _struct._cs.Add(2289, "American Samoa - Ofu, Olesega and Ta'u islands", -169.73, -14.31, -169.38, -14.11);
              _struct._cs.Add(2311, "Africa - Kenya and Tanzania", 29.34, -11.75, 41.91, 4.63);
              _struct._cs.Add(2312, "Africa - Botswana, Eswatini, Lesotho, Malawi, Zambia, Zimbabwe", 19.99, -30.66, 35.93, -8.19);
              _struct._cs.Add(2316, "Angola - offshore block 5", 12.58, -8.59, 13.4, -7.75);
              _struct._cs.Add(2317, "Angola - offshore block 2", 12.08, -7.01, 12.84, -6.01);
              _struct._cs.Add(2318, "Angola - offshore block 3", 11.74, -7.34, 12.5, -6.66);
              _struct._cs.Add(2319, "Angola - offshore block 7", 12.66, -10.09, 13.39, -9.41);
              _struct._cs.Add(2320, "Angola - offshore blocks 7 8 24 + WGC spec", 8.2, -17.26, 13.86, -6.01);
              _struct._cs.Add(2321, "Angola - offshore blocks 1 and 16", 11.08, -7.26, 12.09, -6.03);
              _struct._cs.Add(2322, "Angola - offshore blocks 3 7 15 and 17", 10.83, -10.09, 13.39, -6.03);
              _struct._cs.Add(2323, "Angola - offshore blocks 1 16 and 18", 11.08, -8.34, 12.75, -6.03);
              _struct._cs.Add(2324, "Angola - offshore blocks 2 3 17-18 and 31-33", 10.41, -8.59, 12.84, -6.01);
              _struct._cs.Add(2347, "Algeria - north of 31.5°N", -3.85, 31.5, 9.22, 37.14);
              _struct._cs.Add(2393, "Algeria - Hassi Messaoud", 5.59, 31.48, 6.5, 32.09);
              _struct._cs.Add(2548, "Africa - AOF west of 10°W", -17.59, 8.29, -10, 26.01);
              _struct._cs.Add(2549, "Africa - AOF 10°W to 3.5°W", -10, 4.29, -3.49, 27.3);
              _struct._cs.Add(2550, "Africa - AOF 3.5°W to 4°E", -3.5, 5.03, 4, 24.18);
              _struct._cs.Add(2551, "Africa - AOF 4°E to 9°E", 4, 12.82, 9, 21.79);
              _struct._cs.Add(2552, "Africa - AEF 9°E to 14°E", 8.45, -5.06, 14, 23.53);
              _struct._cs.Add(2553, "Africa - AEF 14°E to 21°E", 14, -4.91, 21, 23.46);
              _struct._cs.Add(2554, "Africa - AEF east of 21°E", 21, 4.12, 27.46, 21.06);
              _struct._cs.Add(2598, "Algeria - District 3", 1, 25, 3.3, 32);
              _struct._cs.Add(2599, "Algeria - In Amenas", 8.83, 27.5, 9.92, 28.3);
              _struct._cs.Add(2600, "Algeria - Hassi Bir Reikaz", 7.16, 31.75, 8, 32.42);
              _struct._cs.Add(2790, "Africa - 12th parallel N", -17.19, 10.26, 30.42, 15.7);
              _struct._cs.Add(2791, "Africa - Burkina Faso and SW Niger", -4.64, 11.83, 4, 14.23);
              _struct._cs.Add(2825, "Africa - Ethiopia and Sudan - 30°E to 36°E", 29.99, 3.49, 36, 22.24);
              _struct._cs.Add(2826, "Africa - South Sudan and Sudan - west of 24°E", 21.82, 8.7, 24.01, 15.76);
              _struct._cs.Add(2827, "Africa - South Sudan and Sudan - 24°E to 30°E", 23.99, 4.21, 30.01, 22.01);
              // Each Antarctic sheet area is 12° of longitude by 4° of latitude, for example -72
              // to -60 by -64 to -60 here and -180 to -168 by -68 to -64 for SQ01-02.
              _struct._cs.Add(2991, "Antarctica - 60°S to 64°S, 72°W to 60°W (SP19-20)", -72, -64, -60, -60);
              _struct._cs.Add(2992, "Antarctica - 60°S to 64°S, 60°W to 48°W (SP21-22)", -60, -64, -48, -60);
              _struct._cs.Add(2993, "Antarctica - 60°S to 64°S, 48°W to 36°W (SP23-24)", -48, -64, -36, -60);
              _struct._cs.Add(2994, "Antarctica - 64°S to 68°S, 180°W to 168°W (SQ01-02)", -180, -68, -168, -64);
              _struct._cs.Add(2997, "Antarctica - 64°S to 68°S, 36°E to 48°E (SQ37-38)", 36, -68, 48, -64);
              _struct._cs.Add(2998, "Antarctica - 64°S to 68°S, 48°E to 60°E (SQ39-40)", 48, -68, 60, -64);
              _struct._cs.Add(3003, "Antarctica - 64°S to 68°S, 108°E to 120°E (SQ49-50)", 108, -68, 120, -64);
              _struct._cs.Add(3004, "Antarctica - 64°S to 68°S, 120°E to 132°E (SQ51-52)", 120, -68, 132, -64);
              _struct._cs.Add(3005, "Antarctica - 64°S to 68°S, 132°E to 144°E (SQ53-54)", 132, -68, 144, -64);
              _struct._cs.Add(3006, "Antarctica - 64°S to 68°S, 144°E to 156°E (SQ55-56)", 144, -68, 156, -64);
              _struct._cs.Add(3007, "Antarctica - 64°S to 68°S, 156°E to 168°E (SQ57-58)", 156, -68, 168, -64);
              _struct._cs.Add(3109, "American Samoa - 2 main island groups", -170.88, -14.43, -169.38, -14.11);
              _struct._cs.Add(3110, "American Samoa - 2 main island groups and Rose Island", -170.88, -14.59, -168.09, -14.11);
              _struct._cs.Add(3179, "Africa - Angola (Cabinda) and DR Congo (Zaire) - coastal", 10.53, -6.04, 13.1, -4.38);
              _struct._cs.Add(3180, "Africa - Angola (Cabinda) and DR Congo (Zaire) - offshore", 10.53, -6.04, 12.37, -5.05);
              _struct._cs.Add(3211, "Aaland Islands", 19.24, 59.84, 21.19, 60.48);
              _struct._cs.Add(3212, "Albania - onshore", 19.22, 39.64, 21.06, 42.67);
              _struct._cs.Add(3213, "Algeria - onshore", -8.67, 18.97, 11.99, 37.14);
              _struct._cs.Add(3214, "Anguilla - onshore", -63.22, 18.11, -62.92, 18.33);
              _struct._cs.Add(3311, "Africa - South Sudan and Sudan onshore", 21.82, 3.49, 38.66, 22.24);
              _struct._cs.Add(3402, "Algeria - Hassi Mouina licence area", 0, 29.25, 1.25, 31);
              _struct._cs.Add(3917, "Algeria - Ahnet licence area", 1.26, 26.06, 2.92, 27.51);
              _struct._cs.Add(3952, "Algeria - 6°W to 0°W", -6, 21.82, 0, 37.01);
              _struct._cs.Add(3953, "Algeria - 0°E to 6°E", 0, 18.97, 6.01, 38.77);
              _struct._cs.Add(3954, "Algeria - east of 6°E", 6, 19.6, 11.99, 38.8);
              _struct._cs.Add(4025, "Angola - offshore north of 8°S", 10.41, -8.01, 12.84, -5.05);
              _struct._cs.Add(4382, "Algeria - Ain Tsila", 7.66, 27.4, 8.27, 28.1);
              _struct._cs.Add(4446, "Albania - north of 41°18'N and east of 19°09'E", 19.14, 41.3, 20.63, 42.67);
              _struct._cs.Add(4469, "Angola - onshore", 11.67, -18.02, 24.09, -4.38);
              _struct._cs.Add(4519, "Algeria - 32°N to 34°39'N", -2.95, 31.99, 9.09, 34.66);
              _struct._cs.Add(4539, "Angola - east of 18°E", 17.99, -18.02, 24.09, -6.91);
              // This box reaches down to 50.32°S, much farther south than the other African
              // entries in the block.
              _struct._cs.Add(4540, "Africa - South Africa, Lesotho and Eswatini.", 13.33, -50.32, 42.85, -22.13);
              _struct._cs.Add(4551, "Angola - west of 12°E", 8.2, -17.28, 12.01, -5.03);
              _struct._cs.Add(4555, "Angola - 12°E to 18°E", 12, -17.44, 18, -4.38);
              _struct._cs.Add(4581, "Africa - Morocco and Western Sahara - onshore", -17.16, 20.71, -1.01, 35.97);
        }

        #endregion RC_A8E


        #region RC_BH

        /// <summary>
        /// These entries have no bounds, so they go through the two-argument Add and take its fixed
        /// default extent. Each name is fetched by _rsrc from the matching resource constant when
        /// Init runs.
        /// </summary>
        internal static void Load_2_1(
              ref DRAROVEL_CSAreaList.MLD _struct
        )
        {
              _struct._cs.Add(907024, __Global._rsrc(__Global.GIS_RS_EPSG_907024));
              _struct._cs.Add(907025, __Global._rsrc(__Global.GIS_RS_EPSG_907025));
              _struct._cs.Add(907026, __Global._rsrc(__Global.GIS_RS_EPSG_907026));
              _struct._cs.Add(907027, __Global._rsrc(__Global.GIS_RS_EPSG_907027));
              _struct._cs.Add(907028, __Global._rsrc(__Global.GIS_RS_EPSG_907028));
              _struct._cs.Add(907029, __Global._rsrc(__Global.GIS_RS_EPSG_907029));
              _struct._cs.Add(907030, __Global._rsrc(__Global.GIS_RS_EPSG_907030));
              _struct._cs.Add(907031, __Global._rsrc(__Global.GIS_RS_EPSG_907031));
              _struct._cs.Add(907032, __Global._rsrc(__Global.GIS_RS_EPSG_907032));
              _struct._cs.Add(907033, __Global._rsrc(__Global.GIS_RS_EPSG_907033));
              _struct._cs.Add(907034, __Global._rsrc(__Global.GIS_RS_EPSG_907034));
              _struct._cs.Add(907035, __Global._rsrc(__Global.GIS_RS_EPSG_907035));
              _struct._cs.Add(907036, __Global._rsrc(__Global.GIS_RS_EPSG_907036));
              _struct._cs.Add(907037, __Global._rsrc(__Global.GIS_RS_EPSG_907037));
              _struct._cs.Add(907038, __Global._rsrc(__Global.GIS_RS_EPSG_907038));
              _struct._cs.Add(907039, __Global._rsrc(__Global.GIS_RS_EPSG_907039));
              _struct._cs.Add(907040, __Global._rsrc(__Global.GIS_RS_EPSG_907040));
              _struct._cs.Add(907041, __Global._rsrc(__Global.GIS_RS_EPSG_907041));
              _struct._cs.Add(907042, __Global._rsrc(__Global.GIS_RS_EPSG_907042));
              _struct._cs.Add(907043, __Global._rsrc(__Global.GIS_RS_EPSG_907043));
              _struct._cs.Add(901044, __Global._rsrc(__Global.GIS_RS_EPSG_901044));
              _struct._cs.Add(907045, __Global._rsrc(__Global.GIS_RS_EPSG_907045));
              _struct._cs.Add(907046, __Global._rsrc(__Global.GIS_RS_EPSG_907046));
              _struct._cs.Add(907047, __Global._rsrc(__Global.GIS_RS_EPSG_907047));
              _struct._cs.Add(907048, __Global._rsrc(__Global.GIS_RS_EPSG_907048));
        }

        #endregion RC_BH

    } // DRAROVEL_CSAreaList
} // namespace

//==================================== END =====================================
