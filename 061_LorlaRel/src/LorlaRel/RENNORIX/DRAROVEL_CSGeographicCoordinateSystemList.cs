/*
 * Keeps the catalogue of geographic coordinate systems and resolves requests against it. Init
 * clears the list and fills it from nine EPSG tables, then a table of name aliases, then a table
 * of Esri codes. Each row becomes an entry through the seven-argument Add, which can chain
 * MarkDeprecated on the result. Prepare and Fix both run under the list's thread lock. Prepare
 * normalises the datum, prime meridian and units codes through the global lists, then tries the
 * code, the name and a GCS_ variant of the name. Failing those, it scans for an entry with
 * matching components and, as a last resort, appends a custom entry. Fix hands a temporary
 * instance to the base Fix.
 */
namespace LorlaRel.RENNORIX
{
    using System ;
    using LorlaRel.RTL ;

    /// <summary>
    ///   Implements a Geographic Coordinate Systems list.
    /// </summary>
    public class DRAROVEL_CSGeographicCoordinateSystemList : DRAROVEL_CSAbstractList
    {
        /// <summary>
        /// Short form used by the Esri table for its full entries. It forwards to the
        /// seven-argument Add with reversed set to true and area set to 0, so every entry created
        /// this way carries those two values. The new entry is appended to the list and returned,
        /// exactly as with the longer form.
        /// </summary>
        public virtual DRAROVEL_CSGeographicCoordinateSystem Add(int _epsg, string _wkt, int _datum, int _prime_meridian, int _units)
        {
              // The defaults are fixed only in this forwarding call, so changing them here changes
              // every full entry that addEsri creates.
              DRAROVEL_CSGeographicCoordinateSystem result = Add(
                _epsg, _wkt, _datum, _prime_meridian, _units, true, 0 ) ;
              return result ;
       }
        /// <summary>
        /// Builds a new geographic system from the raw codes and name and appends it through the
        /// base list's Add. No search is made first, so this method does nothing to stop a second
        /// entry with the same code or name; Prepare is the method that searches before adding. The
        /// entry is returned so table rows can chain MarkDeprecated onto the object they just
        /// created.
        /// </summary>
        public virtual DRAROVEL_CSGeographicCoordinateSystem Add(int _epsg, string _wkt, int _datum, int _prime_meridian, int _units, bool _reversed, int _area)
        {
              // The constructor receives the codes exactly as given. Turning them into Datum,
              // PrimeMeridian and Units objects is left to that type, and isMatching later reads
              // those objects back through their EPSG values.
              DRAROVEL_CSGeographicCoordinateSystem result = new DRAROVEL_CSGeographicCoordinateSystem(
                      _epsg, _wkt, _datum, _prime_meridian, _units, _reversed, _area
                    ) ;
              // Appending goes straight to base.Add without taking LockThread. When addCustom
              // calls this from inside Prepare, Prepare's lock is already held around the whole
              // search and append.
              base.Add( result) ;
              // The created object is returned directly rather than looked up again, so
              // MarkDeprecated in the tables always lands on the entry that row made, even when
              // another entry shares its code or name.
              return result ;
       }
        /// <summary>
        /// Overload of Prepare that passes reversed as true and area as 0. Those two values only
        /// matter when no existing entry is found and a custom one must be created, because the
        /// matching never compares them.
        /// </summary>
        public virtual DRAROVEL_CSGeographicCoordinateSystem Prepare(int _epsg, string _wkt, int _datum, int _prime_meridian, int _units)
        {
              // Pure forwarding; the lock and all lookups happen in the seven-argument form.
              DRAROVEL_CSGeographicCoordinateSystem result = Prepare(
                _epsg, _wkt, _datum, _prime_meridian, _units, true, 0 ) ;
              return result ;
       }
        /// <summary>
        /// Finds or creates the geographic system that fits the request. It first tries the entry
        /// with the given code, then the entry with the canonical name, then the entry with a GCS_
        /// variant of that name. The first of these lookups that returns something is kept, and
        /// only that entry is tested with isMatching. Failing that, it takes the first non-alias
        /// entry in index order whose datum, prime meridian and units match. After that comes the
        /// entry for the code even if its components differ, and last a new custom entry.
        /// </summary>
        public virtual DRAROVEL_CSGeographicCoordinateSystem Prepare(int _epsg, string _wkt, int _datum, int _prime_meridian, int _units, bool _reversed, int _area)
        {
              // Holds the answer across the try block; it is returned only after the lock has been
              // released in finally.
              DRAROVEL_CSGeographicCoordinateSystem l_result = default(DRAROVEL_CSGeographicCoordinateSystem);
              // l_gt is the same list as f.gt; it is used only to read Count when the scan bounds
              // are set.
              var l_gt = this ;
              // All working values live in one TPrepareContext struct. It is passed by ref to
              // isMatching, candidateAt and addCustom, so those static helpers see the normalised
              // codes, the canonical name and the current scan index without extra parameters.
              // Being a local struct, it is a fresh value for each call, so two concurrent calls
              // never share it.
              var f = default(TPrepareContext) ;
              f.gt = this ;
              // The reversed flag and the area are stored only so that addCustom can hand them to
              // a new entry; no step of the search reads them.
              f._reversed = _reversed ;
              f._area = _area ;
              // The lock is taken before the first lookup and released in finally. For threads
              // that use the same lock, the search, the index scan and a possible append therefore
              // happen as one step, and an exception from any lookup still unlocks.
              this.LockThread( );
              try {
                // Normalises the datum code. The global datum list is asked for the code and, if
                // it returns an entry, that entry's own EPSG replaces the caller's value. If the
                // lookup returns an entry whose EPSG differs from the number asked for, the
                // entry's number is what the scan later compares. An unknown code is kept as
                // given, so only candidates whose datum reports that same number can match.
                f.datum = _datum ;
                DRAROVEL_CSAbstract l_ = __Global.CSDatumList() . ByEPSG( f.datum ) ;
                if ( l_ != null
                   )
                 {
                   f.datum = l_.EPSG ;
                 }
                // Same normalisation for the prime meridian, through the global prime meridian
                // list; the variable l_ is reused for each of the three lookups.
                f.prime_meridian = _prime_meridian ;
                l_ = __Global.CSPrimeMeridianList() . ByEPSG( f.prime_meridian ) ;
                if ( l_ != null
                   )
                 {
                   f.prime_meridian = l_.EPSG ;
                 }
                // Same normalisation for units, through the global units list. After these three
                // steps the context holds exactly the codes that isMatching compares against each
                // candidate's Datum, PrimeMeridian and Units.
                f.units = _units ;
                l_ = __Global.CSUnitsList() . ByEPSG( f.units ) ;
                if ( l_ != null
                   )
                 {
                   f.units = l_.EPSG ;
                 }
                // Becomes false only when one of the direct lookups returns an entry whose
                // components match; in every other case the scan below runs.
                var not_found = (bool)true ;
                // The canonical form is used for both name lookups and as the name of a custom
                // entry. The emptiness test further down still looks at the caller's original
                // text.
                f.wkt = __Global.CanonicalWKT( _wkt ) ;
                // Explicit reset before the lookups, so each later null test starts from a known
                // state.
                l_result = null ;
                // Codes of zero or below skip this lookup. -1 is the code that addCustom gives new
                // entries and that addAliases passes for its aliases, so neither is requested by
                // code at this step.
                if (_epsg > 0 )
                 {
                                    l_result = ByEPSG( _epsg ) ;
                 }
                // Name lookups run only when the caller supplied non-empty text, and each runs
                // only while nothing has been found yet. A hit by code therefore takes precedence
                // over a hit by name, even if the name would have led to a different entry.
                if (!RTL.__Global.IsStringEmpty( _wkt ) )
                 {
                   if (l_result == null   )
                    {
                                         // The first name attempt uses the canonical text as it
                                         // stands, through the typed ByWKT. That lookup gives null
                                         // both for an unknown name and for an entry that is not a
                                         // geographic system.
                                         l_result = ByWKT( f.wkt ) ;
                    }
                   if (l_result == null   )
                    {
                      // The second name attempt tries one variant that differs by a GCS_ prefix.
                      // The Pos test runs on the uppercased text, so the prefix is recognised in
                      // any letter case. Depending on the Pos result, either the text from index 4
                      // onward is looked up, or GCS_ is put in front. Only one of the two variants
                      // is tried per call.
                      if (RTL.__Global.Pos( "GCS_" , RTL.__Global.UpperCase( f.wkt ) ) == 0   )
                       {
                                           // Shortened variant: Copy starts at index 4 and is
                                           // given a count of 8192.
                                           l_result = ByWKT( RTL.__Global.Copy( f.wkt , 4 , 8192 ) ) ;
                       } 
                      else
                       {
                                           // Prefixed variant: the literal GCS_ followed by the
                                           // canonical text.
                                           l_result = ByWKT( "GCS_" + f.wkt ) ;
                       }
                    }
                 }
                // Only the single entry produced by the lookups is checked here; if it fails, no
                // other candidate from the code or name lookups is tried before the scan.
                if (l_result != null   )
                 {
                   // The found entry must agree with the normalised datum, prime meridian and
                   // units. The reversed flag and area are not compared, so the entry returned may
                   // carry values different from those the caller passed.
                   if (DRAROVEL_CSGeographicCoordinateSystemList.isMatching( ref f , l_result ) )
                    {
                                         not_found = false ;
                    } 
                 }
                // Reached when nothing was found, or when the found entry's components differ. The
                // result is cleared so the scan starts clean and the later null test is
                // meaningful.
                if (not_found )
                 {
                   l_result = null ;
                   // The loop bounds use a count-then-do-while pattern. With Count 3, stop is 2
                   // and the guard 0 <= 2 passes. Stop then becomes 3 and the body runs for i
                   // equal to 0, 1 and 2, ending when i reaches 3. With Count 0, stop is -1, the
                   // guard fails and the scan is skipped, leaving the result null for the
                   // fallback.
                   var stop = l_gt.Count() - 1 ;
                   // The index lives in the context because candidateAt reads f.i itself when it
                   // fetches the element.
                   f.i = 0 ;
                   // This guard is what keeps the do-while from running once at index 0 on an
                   // empty list, which would index past the end.
                   if (f.i <= stop )
                    {
                     // Turns the last valid index into Count, the value the while condition waits
                     // for.
                     stop += 1 ;
                      do {
                        // Aliases, meaning entries with MasterEPSG above zero, come back as null
                        // and are skipped. Deprecated entries are not filtered here, so a
                        // deprecated system is chosen if it is the first in index order to match.
                        l_result = DRAROVEL_CSGeographicCoordinateSystemList.candidateAt( ref f , f.i ) ;
                          if ( l_result != null
                             )
                           {
                             // The first match in index order ends the search. Later entries with
                             // identical components, such as a _lon_lat twin or a _deg row on the
                             // same datum, are never considered.
                             if (DRAROVEL_CSGeographicCoordinateSystemList.isMatching( ref f , l_result ) )
                              {
                                                     // Breaking here leaves the matched entry in l_result
                                                     // and its position in f.i.
                                                     break;
                              } 
                           }
                        // Clearing on every non-matching step guarantees that l_result is null
                        // when the loop ends without a break, which the next test relies on.
                        l_result = null ;
                        f.i = f.i + 1 ;
                      }
                      while (!( f.i == stop )) ;
                    }
                   // Nothing in the list matched the components. The entry for the requested code
                   // is fetched again, so when the code names an entry it is returned even though
                   // its datum, prime meridian or units differ from the request. For example, code
                   // 4326 with a datum that no entry uses ends here and yields WGS_84 rather than
                   // a custom entry.
                   if (l_result == null   )
                    {
                      l_result = ByEPSG( _epsg ) ;
                      if (l_result == null   )
                       {
                         // A new entry is appended only when neither the scan nor the code
                         // produced one. It carries code -1, the canonical name or Custom_GCS, the
                         // normalised codes, and the caller's reversed flag and area. It is
                         // returned and stays in the list for later calls.
                         l_result = DRAROVEL_CSGeographicCoordinateSystemList.addCustom( ref f ) ;
                       } 
                    }
                 }
              }
              finally {
                // Released on every exit path, including exceptions thrown by the global lists,
                // the lookups or Add.
                this.UnlockThread( );
              }

              // Never null on a normal return, because the last branch always creates an entry
              // when every lookup fails.
              return l_result ;
       }
        /// <summary>
        /// Builds a temporary geographic system from the arguments, with its name passed through
        /// uniqueWkt together with the code. It hands that instance to the base list's Fix and
        /// returns what Fix yields, narrowed to a geographic system. Unlike Prepare there is no
        /// short overload, so callers always supply reversed and area.
        /// </summary>
        public virtual DRAROVEL_CSGeographicCoordinateSystem Fix(int _epsg, string _wkt, int _datum, int _prime_meridian, int _units, bool _reversed, int _area)
        {
             var l_this = this ;
             // The outer lock covers both the uniqueWkt call and the base Fix call, so both run
             // against the same list contents as far as other lock users are concerned.
             l_this.LockThread( );
             try {
               // The temporary object exists only for the duration of this call. It is not added
               // here, and it is released in the inner finally.
               var l_gcs = new DRAROVEL_CSGeographicCoordinateSystem(
                               _epsg, l_this.uniqueWkt( _epsg , _wkt ) , _datum , _prime_meridian , _units , _reversed , _area
                             ) ;
               try {
                 // The as cast turns a base result of any other type into null, so this method can
                 // return null even though it never returns the temporary itself by name.
                 var result = base.Fix( l_gcs) as DRAROVEL_CSGeographicCoordinateSystem ;
                  return result ;
               }
               finally {
                 // FreeObject takes its argument by ref as an object. The instance is therefore
                 // copied into an object variable, released, and the variable read back into
                 // l_gcs. This runs whether base.Fix returns or throws, and before the outer lock
                 // is released.
                 object __o = l_gcs ;
                 RTL.__Global.FreeObject( ref __o ) ;
                 l_gcs = ( DRAROVEL_CSGeographicCoordinateSystem )__o ;
               }
             }
             finally {
               // The outer finally runs after the temporary has been freed, so unlocking is the
               // last step on every path.
               l_this.UnlockThread( );
             }
       }
        /// <summary>
        /// Typed wrapper over the base lookup by code. The base result is cast with as, so an
        /// unknown code and an entry of another type both give null. Prepare relies on that null to
        /// decide whether to move on to the next lookup.
        /// </summary>
        public virtual DRAROVEL_CSGeographicCoordinateSystem ByEPSG(int _epsg)
        {
              var result = base.ByEPSG( _epsg) as DRAROVEL_CSGeographicCoordinateSystem ;
              return result ;
       }
        /// <summary>
        /// Typed wrapper over the base lookup by name, with the same as cast. Prepare passes it the
        /// canonical name and its GCS_ variant; this wrapper hands the text to the base unchanged.
        /// </summary>
        public virtual DRAROVEL_CSGeographicCoordinateSystem ByWKT(string _wkt)
        {
              var result = base.ByWKT( _wkt) as DRAROVEL_CSGeographicCoordinateSystem ;
              return result ;
       }
        /// <summary>
        /// Rebuilds the list. The vertical-CS flag is refreshed from metadata, the list is cleared,
        /// and the three tables are loaded. Clear runs before any table, so a repeated Init starts
        /// from an emptied list instead of adding the built-in rows a second time. It also drops
        /// any custom entries Prepare appended since the last load.
        /// </summary>
        public override void Init()
        {
       var l_cs = this ;
     // Reads the metadata setting DRAROVEL_CSCoordinateSystem.IgnoreVertCS into the global
     // IGNORE_VERTCS, passing the flag's current value along with the key.
     __Global.IGNORE_VERTCS = __Global.GisMetadataAsBoolean("DRAROVEL_CSCoordinateSystem.IgnoreVertCS", __Global.IGNORE_VERTCS);
              l_cs.Clear() ;
              // Order matters for the alias tables. Every alias target in addAliases and addEsri
              // is a code that the EPSG tables add, so loading those tables first puts each target
              // in the list before any alias refers to it.
              initEpsg( this ) ;
              // Name aliases come second, before the Esri table, which mixes further aliases with
              // full entries of its own.
              initAliases( this ) ;
              initEsri( this ) ;
       }
        /// <summary>
        /// True only when the entry has non-null Datum, PrimeMeridian and Units and their EPSG
        /// codes equal the normalised codes in the context. With context codes 6120, 8901 and 9122,
        /// an entry whose components report those three codes matches, while one reporting 6121 for
        /// the datum does not. The entry's name, code, reversed flag and area are ignored. The null
        /// checks come first, so a missing component fails the test instead of throwing.
        /// </summary>
        internal static bool isMatching( ref  TPrepareContext _ctx , DRAROVEL_CSGeographicCoordinateSystem _gcs )
        {
             var result = _gcs.Datum != null &&
                            _gcs.PrimeMeridian != null &&
                            _gcs.Units != null &&
                            _gcs.Datum.EPSG == _ctx.datum &&
                            _gcs.PrimeMeridian.EPSG == _ctx.prime_meridian &&
                            _gcs.Units.EPSG == _ctx.units ;
             return result ;
       }
        /// <summary>
        /// Returns the element at the scan position as a geographic system, or null when it is an
        /// alias, meaning its MasterEPSG is above zero. The alias test reads the element at _index,
        /// while the returned element is read at _ctx.i. The only caller passes f.i as _index, so
        /// both reads hit the same element.
        /// </summary>
        internal static DRAROVEL_CSGeographicCoordinateSystem candidateAt( ref  TPrepareContext _ctx , int _index )
        {
             var result = default(DRAROVEL_CSGeographicCoordinateSystem);
             if (_ctx.gt [ _index ] .MasterEPSG > 0 
                )
              {
                                result = null ;
              } 
             else
              {
                                // The as cast also yields null for an element that is not a
                                // geographic system; the scan treats that like an alias and moves
                                // on.
                                result = _ctx.gt [ _ctx.i ] as DRAROVEL_CSGeographicCoordinateSystem ;
              }
             return result ;
       }
        /// <summary>
        /// Appends an entry built only from the context. It gets code -1, the canonical name, the
        /// normalised datum, prime meridian and units codes, and the caller's reversed flag and
        /// area. It is created through the list's own Add, so it is stored in this list and can be
        /// found by later lookups and scans.
        /// </summary>
        internal static DRAROVEL_CSGeographicCoordinateSystem addCustom( ref  TPrepareContext _ctx )
        {
          // Empty canonical text gets the fixed name Custom_GCS, so every custom entry created
          // without a name shares that one name.
          if ( RTL.__Global.IsStringEmpty(_ctx.wkt ) 
             )
           {
             _ctx.wkt = "Custom_GCS" ;
           }
             // The call goes through the virtual seven-argument Add on the list in the context, so
             // a subclass override of Add also applies to custom entries. The change to _ctx.wkt
             // above reaches Prepare's copy because the context is passed by ref.
             var result = _ctx.gt .Add(
              -1 , _ctx.wkt , _ctx.datum , _ctx.prime_meridian , _ctx.units , _ctx._reversed , _ctx._area
            ) ;
             return result ;
       }
        /// <summary>
        /// Loads the EPSG rows by running the nine table methods in sequence with one shared
        /// context. The order of these calls fixes the order in which rows are appended.
        /// </summary>
        internal void initEpsg(DRAROVEL_CSGeographicCoordinateSystemList _list)
        {
              // A struct context that carries only the target list; passing it by ref gives every
              // table the same list without a parameter per table.
              var l_g = default(TEpsgContext) ;
              l_g._cs = _list ;
              DRAROVEL_CSGeographicCoordinateSystemList.addEpsg1( ref  l_g ) ;
              DRAROVEL_CSGeographicCoordinateSystemList.addEpsg2( ref  l_g ) ;
              DRAROVEL_CSGeographicCoordinateSystemList.addEpsg3( ref  l_g ) ;
              DRAROVEL_CSGeographicCoordinateSystemList.addEpsg4( ref  l_g ) ;
              DRAROVEL_CSGeographicCoordinateSystemList.addEpsg5( ref  l_g ) ;
              DRAROVEL_CSGeographicCoordinateSystemList.addEpsg6( ref  l_g ) ;
              DRAROVEL_CSGeographicCoordinateSystemList.addEpsg7( ref  l_g ) ;
              DRAROVEL_CSGeographicCoordinateSystemList.addEpsg8( ref  l_g ) ;
              DRAROVEL_CSGeographicCoordinateSystemList.addEpsg9( ref  l_g ) ;
       }
        /// <summary>
        /// First EPSG table. Each row calls the seven-argument Add with a code, name, datum code,
        /// prime meridian code, units code, reversed flag and area code. Every row here passes
        /// 8901, 9122 and true. Rows ending in MarkDeprecated(true) still go into the list, and
        /// Prepare's scan does not test that mark.
        /// </summary>
        internal static void addEpsg1( ref  TEpsgContext _ctx  )
        {
                    // The first rows use datum codes from 1024 to 1031 rather than the 6000 range.
                    // Add passes the datum code through as given; it is not checked against the
                    // datum list here.
                    _ctx._cs .Add( 3819 , "HD1909" , 1024 , 8901 , 9122 , true , 1119 ) ;
                    _ctx._cs .Add( 3821 , "TWD67" , 1025 , 8901 , 9122 , true , 3315 ) ;
                    _ctx._cs .Add( 3824 , "TWD97" , 1026 , 8901 , 9122 , true , 1228 ) ;
                    _ctx._cs .Add( 3889 , "IGRS" , 1029 , 8901 , 9122 , true , 1124 ) ;
                    _ctx._cs .Add( 3906 , "MGI_1901" , 1031 , 8901 , 9122 , true , 2370 ) ;
                    // Run of Unknown_datum_based_upon rows, each marked deprecated through the
                    // object Add returns. Each row pairs its code with a datum code made of 6
                    // followed by the code's last three digits, for example 4001 with 6001.
                    _ctx._cs .Add( 4001 , "Unknown_datum_based_upon_the_Airy_1830_ellipsoid" , 6001 , 8901 , 9122 , true , 1263 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4002 , "Unknown_datum_based_upon_the_Airy_Modified_1849_ellipsoid" , 6002 , 8901 , 9122 , true , 1263 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4003 , "Unknown_datum_based_upon_the_Australian_National_Spheroid" , 6003 , 8901 , 9122 , true , 1263 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4004 , "Unknown_datum_based_upon_the_Bessel_1841_ellipsoid" , 6004 , 8901 , 9122 , true , 1263 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4005 , "Unknown_datum_based_upon_the_Bessel_Modified_ellipsoid" , 6005 , 8901 , 9122 , true , 1263 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4006 , "Unknown_datum_based_upon_the_Bessel_Namibia_ellipsoid" , 6006 , 8901 , 9122 , true , 1263 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4007 , "Unknown_datum_based_upon_the_Clarke_1858_ellipsoid" , 6007 , 8901 , 9122 , true , 1263 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4008 , "Unknown_datum_based_upon_the_Clarke_1866_ellipsoid" , 6008 , 8901 , 9122 , true , 1263 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4009 , "Unknown_datum_based_upon_the_Clarke_1866_Renteno_ellipsoid" , 6009 , 8901 , 9122 , true , 1263 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4010 , "Unknown_datum_based_upon_the_Clarke_1880_Benoit_ellipsoid" , 6010 , 8901 , 9122 , true , 1263 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4011 , "Unknown_datum_based_upon_the_Clarke_1880_IGN_ellipsoid" , 6011 , 8901 , 9122 , true , 1263 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4012 , "Unknown_datum_based_upon_the_Clarke_1880_RGS_ellipsoid" , 6012 , 8901 , 9122 , true , 1263 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4013 , "Unknown_datum_based_upon_the_Clarke_1880_Arc_ellipsoid" , 6013 , 8901 , 9122 , true , 1263 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4014 , "Unknown_datum_based_upon_the_Clarke_1880_SGA_1922_ellipsoid" , 6014 , 8901 , 9122 , true , 1263 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4015 , "Unknown_datum_based_upon_the_Everest_1830_1937_Adjustment_ellipsoid" , 6015 , 8901 , 9122 , true , 1263 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4016 , "Unknown_datum_based_upon_the_Everest_1830_1967_Definition_ellipsoid" , 6016 , 8901 , 9122 , true , 1263 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4018 , "Unknown_datum_based_upon_the_Everest_1830_Modified_ellipsoid" , 6018 , 8901 , 9122 , true , 1263 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4019 , "Unknown_datum_based_upon_the_GRS_1980_ellipsoid" , 6019 , 8901 , 9122 , true , 1263 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4020 , "Unknown_datum_based_upon_the_Helmert_1906_ellipsoid" , 6020 , 8901 , 9122 , true , 1263 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4021 , "Unknown_datum_based_upon_the_Indonesian_National_Spheroid" , 6021 , 8901 , 9122 , true , 1263 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4022 , "Unknown_datum_based_upon_the_International_1924_ellipsoid" , 6022 , 8901 , 9122 , true , 1263 ) .MarkDeprecated( true ) ;
                    // MOLDREF99 sits inside the deprecated run but is not marked, and it uses
                    // datum 1032 instead of its neighbours' pattern.
                    _ctx._cs .Add( 4023 , "MOLDREF99" , 1032 , 8901 , 9122 , true , 1162 ) ;
                    _ctx._cs .Add( 4024 , "Unknown_datum_based_upon_the_Krassowsky_1940_ellipsoid" , 6024 , 8901 , 9122 , true , 1263 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4025 , "Unknown_datum_based_upon_the_NWL_9D_ellipsoid" , 6025 , 8901 , 9122 , true , 1263 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4027 , "Unknown_datum_based_upon_the_Plessis_1817_ellipsoid" , 6027 , 8901 , 9122 , true , 1263 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4028 , "Unknown_datum_based_upon_the_Struve_1860_ellipsoid" , 6028 , 8901 , 9122 , true , 1263 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4029 , "Unknown_datum_based_upon_the_War_Office_ellipsoid" , 6029 , 8901 , 9122 , true , 1263 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4030 , "Unknown_datum_based_upon_the_WGS_84_ellipsoid" , 6030 , 8901 , 9122 , true , 1263 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4031 , "Unknown_datum_based_upon_the_GEM_10C_ellipsoid" , 6031 , 8901 , 9122 , true , 1263 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4032 , "Unknown_datum_based_upon_the_OSU86F_ellipsoid" , 6032 , 8901 , 9122 , true , 1263 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4033 , "Unknown_datum_based_upon_the_OSU91A_ellipsoid" , 6033 , 8901 , 9122 , true , 1263 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4034 , "Unknown_datum_based_upon_the_Clarke_1880_ellipsoid" , 6034 , 8901 , 9122 , true , 1263 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4035 , "Unknown_datum_based_upon_the_Authalic_Sphere" , 6035 , 8901 , 9122 , true , 1263 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4036 , "Unknown_datum_based_upon_the_GRS_1967_ellipsoid" , 6036 , 8901 , 9122 , true , 1263 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4041 , "Unknown_datum_based_upon_the_Average_Terrestrial_System_1977_ellipsoid" , 6041 , 8901 , 9122 , true , 1263 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4042 , "Unknown_datum_based_upon_the_Everest_1830_Definition_ellipsoid" , 6042 , 8901 , 9122 , true , 1263 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4043 , "Unknown_datum_based_upon_the_WGS_72_ellipsoid" , 6043 , 8901 , 9122 , true , 1263 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4044 , "Unknown_datum_based_upon_the_Everest_1830_1962_Definition_ellipsoid" , 6044 , 8901 , 9122 , true , 1263 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4045 , "Unknown_datum_based_upon_the_Everest_1830_1975_Definition_ellipsoid" , 6045 , 8901 , 9122 , true , 1263 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4046 , "RGRDC_2005" , 1033 , 8901 , 9122 , true , 3613 ) ;
                    _ctx._cs .Add( 4047 , "Unspecified_datum_based_upon_the_GRS_1980_Authalic_Sphere" , 6047 , 8901 , 9122 , true , 1263 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4052 , "Unspecified_datum_based_upon_the_Clarke_1866_Authalic_Sphere" , 6052 , 8901 , 9122 , true , 1263 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4053 , "Unspecified_datum_based_upon_the_International_1924_Authalic_Sphere" , 6053 , 8901 , 9122 , true , 1263 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4054 , "Unspecified_datum_based_upon_the_Hughes_1980_ellipsoid" , 6054 , 8901 , 9122 , true , 1263 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4055 , "Popular_Visualisation_CRS" , 6055 , 8901 , 9122 , true , 1262 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4075 , "SREF98" , 1034 , 8901 , 9122 , true , 4543 ) ;
                    _ctx._cs .Add( 4081 , "REGCAN95" , 1035 , 8901 , 9122 , true , 3199 ) ;
                    _ctx._cs .Add( 4120 , "Greek" , 6120 , 8901 , 9122 , true , 3254 ) ;
                    _ctx._cs .Add( 4121 , "GGRS87" , 6121 , 8901 , 9122 , true , 3254 ) ;
                    _ctx._cs .Add( 4122 , "ATS77" , 6122 , 8901 , 9122 , true , 1283 ) ;
                    _ctx._cs .Add( 4123 , "KKJ" , 6123 , 8901 , 9122 , true , 3333 ) ;
                    _ctx._cs .Add( 4124 , "RT90" , 6124 , 8901 , 9122 , true , 1225 ) ;
                    _ctx._cs .Add( 4125 , "Samboja" , 6125 , 8901 , 9122 , true , 1328 ) .MarkDeprecated( true ) ;
                    // Datum 6126 is also used by LKS94 (4669) and by LKS94_ETRS89_deg. With equal
                    // prime meridian and units, isMatching cannot tell these rows apart; index
                    // order alone decides which one a component search returns.
                    _ctx._cs .Add( 4126 , "LKS94_ETRS89" , 6126 , 8901 , 9122 , true , 1145 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4127 , "Tete" , 6127 , 8901 , 9122 , true , 3281 ) ;
                    _ctx._cs .Add( 4128 , "Madzansua" , 6128 , 8901 , 9122 , true , 1315 ) ;
                    _ctx._cs .Add( 4129 , "Observatario" , 6129 , 8901 , 9122 , true , 1329 ) ;
                    _ctx._cs .Add( 4130 , "Moznet" , 6130 , 8901 , 9122 , true , 1167 ) ;
                    _ctx._cs .Add( 4131 , "Indian_1960" , 6131 , 8901 , 9122 , true , 4007 ) ;
                    _ctx._cs .Add( 4132 , "FD58" , 6132 , 8901 , 9122 , true , 1300 ) ;
                    _ctx._cs .Add( 4133 , "EST92" , 6133 , 8901 , 9122 , true , 3246 ) ;
                    _ctx._cs .Add( 4134 , "PSD93" , 6134 , 8901 , 9122 , true , 3288 ) ;
                    _ctx._cs .Add( 4135 , "Old_Hawaiian" , 6135 , 8901 , 9122 , true , 1334 ) ;
                    _ctx._cs .Add( 4136 , "St_Lawrence_Island" , 6136 , 8901 , 9122 , true , 1332 ) ;
                    _ctx._cs .Add( 4137 , "St_Paul_Island" , 6137 , 8901 , 9122 , true , 1333 ) ;
                    _ctx._cs .Add( 4138 , "St_George_Island" , 6138 , 8901 , 9122 , true , 1331 ) ;
                    _ctx._cs .Add( 4139 , "Puerto_Rico" , 6139 , 8901 , 9122 , true , 1335 ) ;
                    // Datum 6140 is shared with NAD83_CSRS (4617) and NAD83_CSRS_deg. This
                    // deprecated row can therefore answer a component-only Prepare request if it
                    // comes first in index order.
                    _ctx._cs .Add( 4140 , "NAD83_CSRS98" , 6140 , 8901 , 9122 , true , 1336 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4141 , "Israel_1993" , 6141 , 8901 , 9122 , true , 2603 ) ;
                    _ctx._cs .Add( 4142 , "Locodjo_1965" , 6142 , 8901 , 9122 , true , 1075 ) ;
                    _ctx._cs .Add( 4143 , "Abidjan_1987" , 6143 , 8901 , 9122 , true , 1075 ) ;
                    _ctx._cs .Add( 4144 , "Kalianpur_1937" , 6144 , 8901 , 9122 , true , 1308 ) ;
                    _ctx._cs .Add( 4145 , "Kalianpur_1962" , 6145 , 8901 , 9122 , true , 1184 ) ;
                    _ctx._cs .Add( 4146 , "Kalianpur_1975" , 6146 , 8901 , 9122 , true , 3341 ) ;
                    _ctx._cs .Add( 4147 , "Hanoi_1972" , 6147 , 8901 , 9122 , true , 3328 ) ;
                    _ctx._cs .Add( 4148 , "Hartebeesthoek94" , 6148 , 8901 , 9122 , true , 4540 ) ;
                    _ctx._cs .Add( 4149 , "CH1903" , 6149 , 8901 , 9122 , true , 1286 ) ;
                    _ctx._cs .Add( 4150 , "CH1903+" , 6150 , 8901 , 9122 , true , 1286 ) ;
                    _ctx._cs .Add( 4151 , "CHTRS95" , 6151 , 8901 , 9122 , true , 1286 ) ;
                    // NAD83_HARN (4152) is the target of the alias North_American_1983_HARN. Its
                    // datum 6152 is reused by the deprecated NAD83_FBN (8449) and by
                    // NAD83_HARN_deg.
                    _ctx._cs .Add( 4152 , "NAD83_HARN" , 6152 , 8901 , 9122 , true , 1337 ) ;
                    _ctx._cs .Add( 4153 , "Rassadiran" , 6153 , 8901 , 9122 , true , 1338 ) ;
                    _ctx._cs .Add( 4154 , "ED50_ED77" , 6154 , 8901 , 9122 , true , 1123 ) ;
                    _ctx._cs .Add( 4155 , "Dabola_1981" , 6155 , 8901 , 9122 , true , 3257 ) ;
                    _ctx._cs .Add( 4156 , "S_JTSK" , 6156 , 8901 , 9122 , true , 1306 ) ;
                    _ctx._cs .Add( 4157 , "Mount_Dillon" , 6157 , 8901 , 9122 , true , 1322 ) ;
                    _ctx._cs .Add( 4158 , "Naparima_1955" , 6158 , 8901 , 9122 , true , 3143 ) ;
                    _ctx._cs .Add( 4159 , "ELD79" , 6159 , 8901 , 9122 , true , 1143 ) ;
                    _ctx._cs .Add( 4160 , "Chos_Malal_1914" , 6160 , 8901 , 9122 , true , 4562 ) ;
                    _ctx._cs .Add( 4161 , "Pampa_del_Castillo" , 6161 , 8901 , 9122 , true , 4563 ) ;
                    _ctx._cs .Add( 4162 , "Korean_1985" , 6162 , 8901 , 9122 , true , 3266 ) ;
                    _ctx._cs .Add( 4163 , "Yemen_NGN96" , 6163 , 8901 , 9122 , true , 1257 ) ;
                    _ctx._cs .Add( 4164 , "South_Yemen" , 6164 , 8901 , 9122 , true , 1340 ) ;
                    _ctx._cs .Add( 4165 , "Bissau" , 6165 , 8901 , 9122 , true , 3258 ) ;
                    _ctx._cs .Add( 4166 , "Korean_1995" , 6166 , 8901 , 9122 , true , 3266 ) ;
                    // NZGD2000 (4167) is also the target of the Esri alias NZGD_2000 with code
                    // 104108.
                    _ctx._cs .Add( 4167 , "NZGD2000" , 6167 , 8901 , 9122 , true , 1175 ) ;
        }
        /// <summary>
        /// Esri table, loaded last by Init. It has two kinds of rows. AddAlias rows take an Esri
        /// code, a name and an EPSG code that the EPSG tables add. Add rows use the five-argument
        /// form, which creates a full entry with reversed true and area 0. Every full entry here
        /// uses a datum code in the 906000 range, prime meridian 8901 and units 9122.
        /// </summary>
        internal static void addEsri( ref  TEsriContext _ctx  )
        {
                 // Alias rows here carry their own code (37001 in this row) as well as the target
                 // 4760; addAliases passes -1 in that position instead.
                 _ctx._cs .AddAlias( 37001 , "WGS_1966" , 4760 ) ;
                 // Full entries created here have area 0 and reversed true, because the
                 // five-argument Add supplies both. Their datum code is 906 followed by the last
                 // three digits of the entry's code.
                 _ctx._cs .Add( 37002 , "Fischer_1960" , 906002 , 8901 , 9122 ) ;
                 _ctx._cs .Add( 37003 , "Fischer_1968" , 906003 , 8901 , 9122 ) ;
                 _ctx._cs .Add( 37004 , "Fischer_Modified" , 906004 , 8901 , 9122 ) ;
                 _ctx._cs .Add( 37005 , "Hough_1960" , 906005 , 8901 , 9122 ) ;
                 _ctx._cs .Add( 37006 , "Everest_Modified_1969" , 906006 , 8901 , 9122 ) ;
                 _ctx._cs .Add( 37007 , "Walbeck" , 906007 , 8901 , 9122 ) ;
                 _ctx._cs .AddAlias( 37201 , "European_1979" , 4668 ) ;
                 _ctx._cs .Add( 37202 , "Everest_Bangladesh" , 906202 , 8901 , 9122 ) ;
                 _ctx._cs .Add( 37203 , "Everest_India_Nepal" , 906203 , 8901 , 9122 ) ;
                 _ctx._cs .AddAlias( 37204 , "Hjorsey_1955" , 4658 ) ;
                 _ctx._cs .AddAlias( 37205 , "Hong_Kong_1963" , 4739 ) ;
                 _ctx._cs .Add( 37206 , "Oman" , 906206 , 8901 , 9122 ) ;
                 _ctx._cs .Add( 37207 , "South_Asia_Singapore" , 906207 , 8901 , 9122 ) ;
                 _ctx._cs .AddAlias( 37208 , "Ayabelle" , 4713 ) ;
                 _ctx._cs .AddAlias( 37211 , "Point_58" , 4620 ) ;
                 _ctx._cs .Add( 37212 , "Beacon_E_1945" , 906212 , 8901 , 9122 ) ;
                 _ctx._cs .AddAlias( 37213 , "Tern_Island_1961" , 4707 ) ;
                 _ctx._cs .Add( 37214 , "Astro_1952" , 906214 , 8901 , 9122 ) ;
                 _ctx._cs .AddAlias( 37215 , "Bellevue_IGN" , 4714 ) ;
                 _ctx._cs .Add( 37216 , "Canton_1966" , 906216 , 8901 , 9122 ) ;
                 _ctx._cs .AddAlias( 37217 , "Chatham_Island_1971" , 4672 ) ;
                 _ctx._cs .Add( 37218 , "DOS_1968" , 906218 , 8901 , 9122 ) ;
                 _ctx._cs .AddAlias( 37219 , "Easter_Island_1967" , 4719 ) ;
                 _ctx._cs .AddAlias( 37220 , "Guam_1963" , 4675 ) ;
                 _ctx._cs .Add( 37221 , "GUX_1" , 906221 , 8901 , 9122 ) ;
                 _ctx._cs .AddAlias( 37222 , "Johnston_Island_1961" , 4725 ) ;
                 _ctx._cs .AddAlias( 37223 , "Carthage_Degree" , 4223 ) ;
                 _ctx._cs .AddAlias( 37224 , "Midway_1961" , 4727 ) ;
                 _ctx._cs .AddAlias( 37226 , "Pitcairn_1967" , 4729 ) ;
                 _ctx._cs .AddAlias( 37227 , "Santo_DOS_1965" , 4730 ) ;
                 _ctx._cs .AddAlias( 37228 , "Viti_Levu_1916" , 4731 ) ;
                 _ctx._cs .Add( 37229 , "Wake_Eniwetok_1960" , 906229 , 8901 , 9122 ) ;
                 _ctx._cs .AddAlias( 37230 , "Wake_Island_1952" , 4733 ) ;
                 _ctx._cs .Add( 37231 , "Anna_1_1965" , 906231 , 8901 , 9122 ) ;
                 _ctx._cs .AddAlias( 37232 , "Gan_1970" , 4684 ) ;
                 _ctx._cs .Add( 37233 , "ISTS_073_1969" , 906233 , 8901 , 9122 ) ;
                 _ctx._cs .Add( 37234 , "Kerguelen_Island_1949" , 906234 , 8901 , 9122 ) ;
                 _ctx._cs .Add( 37235 , "Reunion" , 906235 , 8901 , 9122 ) ;
                 _ctx._cs .AddAlias( 37237 , "Ascension_Island_1958" , 4712 ) ;
                 _ctx._cs .Add( 37238 , "DOS_71_4" , 906238 , 8901 , 9122 ) ;
                 _ctx._cs .AddAlias( 37239 , "Cape_Canaveral" , 4717 ) ;
                 _ctx._cs .Add( 37240 , "Fort_Thomas_1955" , 906240 , 8901 , 9122 ) ;
                 _ctx._cs .Add( 37241 , "Graciosa_Base_SW_1948" , 906241 , 8901 , 9122 ) ;
                 _ctx._cs .Add( 37242 , "ISTS_061_1968" , 906242 , 8901 , 9122 ) ;
                 _ctx._cs .Add( 37243 , "LC5_1961" , 906243 , 8901 , 9122 ) ;
                 _ctx._cs .Add( 37245 , "Observ_Meteorologico_1939" , 906245 , 8901 , 9122 ) ;
                 // This alias targets 4022, a row that addEpsg1 adds and marks deprecated.
                 _ctx._cs .AddAlias( 37246 , "Pico_de_Las_Nieves" , 4022 ) ;
                 _ctx._cs .AddAlias( 37247 , "Porto_Santo_1936" , 4615 ) ;
                 _ctx._cs .Add( 37249 , "Sao_Braz" , 906249 , 8901 , 9122 ) ;
                 _ctx._cs .AddAlias( 37250 , "Selvagem_Grande_1938" , 4616 ) ;
                 _ctx._cs .AddAlias( 37251 , "Tristan_1968" , 4734 ) ;
                 _ctx._cs .AddAlias( 37252 , "Samoa_1962" , 4169 ) ;
                 _ctx._cs .AddAlias( 37253 , "Camp_Area" , 4715 ) ;
                 _ctx._cs .AddAlias( 37254 , "Deception_Island" , 4736 ) ;
                 _ctx._cs .AddAlias( 37255 , "Gunung_Segara" , 4613 ) ;
                 _ctx._cs .Add( 37257 , "S42_Hungary" , 906257 , 8901 , 9122 ) ;
                 _ctx._cs .AddAlias( 37259 , "Kusaie_1951" , 4735 ) ;
                 _ctx._cs .Add( 37260 , "Alaskan_Islands" , 906260 , 8901 , 9122 ) ;
                 // Codes from 104000 on follow the same two patterns as the 37000 range: aliases
                 // onto EPSG codes, and full entries with 906000-range datums.
                 _ctx._cs .AddAlias( 104000 , "Assumed_Geographic_1" , 4267 ) ;
                 _ctx._cs .Add( 104101 , "Estonia_1937" , 906101 , 8901 , 9122 ) ;
                 _ctx._cs .Add( 104102 , "Hermannskogel" , 906102 , 8901 , 9122 ) ;
                 _ctx._cs .Add( 104103 , "Sierra_Leone_1960" , 906103 , 8901 , 9122 ) ;
                 _ctx._cs .AddAlias( 104104 , "Hong_Kong_1980" , 4611 ) ;
                 // The two Datum_Lisboa rows use datum codes 906261 and 906263. Unlike the other
                 // full entries in this table, these codes do not repeat the last three digits of
                 // the entry's own code.
                 _ctx._cs .Add( 104105 , "Datum_Lisboa_Bessel" , 906261 , 8901 , 9122 ) ;
                 _ctx._cs .Add( 104106 , "Datum_Lisboa_Hayford" , 906263 , 8901 , 9122 ) ;
                 _ctx._cs .AddAlias( 104107 , "RGF_1993" , 4171 ) ;
                 _ctx._cs .AddAlias( 104108 , "NZGD_2000" , 4167 ) ;
                 _ctx._cs .AddAlias( 104261 , "Merchich_Degree" , 4261 ) ;
                 _ctx._cs .AddAlias( 104304 , "Voirol_1875_Degree" , 4304 ) ;
                 _ctx._cs .AddAlias( 104305 , "Voirol_Unifie_1960_Degree" , 4307 ) ;
        }
        /// <summary>
        /// Second EPSG table, same row shape as addEpsg1, covering codes 4168 to 4271; every row
        /// passes 8901, 9122 and true.
        /// </summary>
        internal static void addEpsg2( ref  TEpsgContext _ctx  )
        {
                    _ctx._cs .Add( 4168 , "Accra" , 6168 , 8901 , 9122 , true , 1104 ) ;
                    _ctx._cs .Add( 4169 , "American_Samoa_1962" , 6169 , 8901 , 9122 , true , 3109 ) ;
                    _ctx._cs .Add( 4170 , "SIRGAS_1995" , 6170 , 8901 , 9122 , true , 3448 ) ;
                    // RGF93_v1 (4171) is the target of the Esri alias RGF_1993. Its datum 6171 is
                    // shared with RGF93_v1_lon_lat and RGF93_deg.
                    _ctx._cs .Add( 4171 , "RGF93_v1" , 6171 , 8901 , 9122 , true , 1096 ) ;
                    _ctx._cs .Add( 4172 , "POSGAR" , 6172 , 8901 , 9122 , true , 1033 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4173 , "IRENET95" , 6173 , 8901 , 9122 , true , 1305 ) ;
                    _ctx._cs .Add( 4174 , "Sierra_Leone_1924" , 6174 , 8901 , 9122 , true , 1342 ) ;
                    _ctx._cs .Add( 4175 , "Sierra_Leone_1968" , 6175 , 8901 , 9122 , true , 3306 ) ;
                    _ctx._cs .Add( 4176 , "Australian_Antarctic" , 6176 , 8901 , 9122 , true , 1278 ) ;
                    _ctx._cs .Add( 4178 , "Pulkovo_1942_83" , 6178 , 8901 , 9122 , true , 3900 ) ;
                    _ctx._cs .Add( 4179 , "Pulkovo_1942_58" , 6179 , 8901 , 9122 , true , 3574 ) ;
                    _ctx._cs .Add( 4180 , "EST97" , 6180 , 8901 , 9122 , true , 1090 ) ;
                    _ctx._cs .Add( 4181 , "LUREF" , 6181 , 8901 , 9122 , true , 1146 ) ;
                    _ctx._cs .Add( 4182 , "Azores_Occidental_1939" , 6182 , 8901 , 9122 , true , 1344 ) ;
                    _ctx._cs .Add( 4183 , "Azores_Central_1948" , 6183 , 8901 , 9122 , true , 1301 ) ;
                    _ctx._cs .Add( 4184 , "Azores_Oriental_1940" , 6184 , 8901 , 9122 , true , 1345 ) ;
                    _ctx._cs .Add( 4185 , "Madeira_1936" , 6185 , 8901 , 9122 , true , 1314 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4188 , "OSNI_1952" , 6188 , 8901 , 9122 , true , 2530 ) ;
                    _ctx._cs .Add( 4189 , "REGVEN" , 6189 , 8901 , 9122 , true , 1251 ) ;
                    _ctx._cs .Add( 4190 , "POSGAR_98" , 6190 , 8901 , 9122 , true , 1033 ) ;
                    _ctx._cs .Add( 4191 , "Albanian_1987" , 6191 , 8901 , 9122 , true , 3212 ) ;
                    _ctx._cs .Add( 4192 , "Douala_1948" , 6192 , 8901 , 9122 , true , 2555 ) ;
                    _ctx._cs .Add( 4193 , "Manoca_1962" , 6193 , 8901 , 9122 , true , 2555 ) ;
                    _ctx._cs .Add( 4194 , "Qornoq_1927" , 6194 , 8901 , 9122 , true , 3362 ) ;
                    _ctx._cs .Add( 4195 , "Scoresbysund_1952" , 6195 , 8901 , 9122 , true , 2570 ) ;
                    _ctx._cs .Add( 4196 , "Ammassalik_1958" , 6196 , 8901 , 9122 , true , 2571 ) ;
                    _ctx._cs .Add( 4197 , "Garoua" , 6197 , 8901 , 9122 , true , 2590 ) ;
                    _ctx._cs .Add( 4198 , "Kousseri" , 6198 , 8901 , 9122 , true , 2591 ) ;
                    _ctx._cs .Add( 4199 , "Egypt_1930" , 6199 , 8901 , 9122 , true , 3242 ) ;
                    _ctx._cs .Add( 4200 , "Pulkovo_1995" , 6200 , 8901 , 9122 , true , 1198 ) ;
                    _ctx._cs .Add( 4201 , "Adindan" , 6201 , 8901 , 9122 , true , 1271 ) ;
                    _ctx._cs .Add( 4202 , "AGD66" , 6202 , 8901 , 9122 , true , 1279 ) ;
                    _ctx._cs .Add( 4203 , "AGD84" , 6203 , 8901 , 9122 , true , 2576 ) ;
                    _ctx._cs .Add( 4204 , "Ain_el_Abd" , 6204 , 8901 , 9122 , true , 1272 ) ;
                    _ctx._cs .Add( 4205 , "Afgooye" , 6205 , 8901 , 9122 , true , 3308 ) ;
                    _ctx._cs .Add( 4206 , "Agadez" , 6206 , 8901 , 9122 , true , 1177 ) ;
                    _ctx._cs .Add( 4207 , "Lisbon" , 6207 , 8901 , 9122 , true , 1294 ) ;
                    _ctx._cs .Add( 4208 , "Aratu" , 6208 , 8901 , 9122 , true , 1274 ) ;
                    _ctx._cs .Add( 4209 , "Arc_1950" , 6209 , 8901 , 9122 , true , 1276 ) ;
                    _ctx._cs .Add( 4210 , "Arc_1960" , 6210 , 8901 , 9122 , true , 1277 ) ;
                    _ctx._cs .Add( 4211 , "Batavia" , 6211 , 8901 , 9122 , true , 3666 ) ;
                    _ctx._cs .Add( 4212 , "Barbados_1938" , 6212 , 8901 , 9122 , true , 3218 ) ;
                    _ctx._cs .Add( 4213 , "Beduaram" , 6213 , 8901 , 9122 , true , 2771 ) ;
                    _ctx._cs .Add( 4214 , "Beijing_1954" , 6214 , 8901 , 9122 , true , 1067 ) ;
                    _ctx._cs .Add( 4215 , "BD50" , 6215 , 8901 , 9122 , true , 1347 ) ;
                    _ctx._cs .Add( 4216 , "Bermuda_1957" , 6216 , 8901 , 9122 , true , 3221 ) ;
                    _ctx._cs .Add( 4218 , "Bogota_1975" , 6218 , 8901 , 9122 , true , 3686 ) ;
                    _ctx._cs .Add( 4219 , "Bukit_Rimpah" , 6219 , 8901 , 9122 , true , 1287 ) ;
                    _ctx._cs .Add( 4220 , "Camacupa_1948" , 6220 , 8901 , 9122 , true , 1288 ) ;
                    _ctx._cs .Add( 4221 , "Campo_Inchauspe" , 6221 , 8901 , 9122 , true , 3843 ) ;
                    _ctx._cs .Add( 4222 , "Cape" , 6222 , 8901 , 9122 , true , 1290 ) ;
                    _ctx._cs .Add( 4223 , "Carthage" , 6223 , 8901 , 9122 , true , 1236 ) ;
                    _ctx._cs .Add( 4224 , "Chua" , 6224 , 8901 , 9122 , true , 3356 ) ;
                    _ctx._cs .Add( 4225 , "Corrego_Alegre_1970_72" , 6225 , 8901 , 9122 , true , 1293 ) ;
                    _ctx._cs .Add( 4226 , "Cote_d_Ivoire" , 6226 , 8901 , 9122 , true , 1075 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4227 , "Deir_ez_Zor" , 6227 , 8901 , 9122 , true , 1623 ) ;
                    _ctx._cs .Add( 4228 , "Douala" , 6228 , 8901 , 9122 , true , 1060 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4229 , "Egypt_1907" , 6229 , 8901 , 9122 , true , 1086 ) ;
                    _ctx._cs .Add( 4230 , "ED50" , 6230 , 8901 , 9122 , true , 1296 ) ;
                    _ctx._cs .Add( 4231 , "ED87" , 6231 , 8901 , 9122 , true , 1297 ) ;
                    _ctx._cs .Add( 4232 , "Fahud" , 6232 , 8901 , 9122 , true , 4009 ) ;
                    _ctx._cs .Add( 4233 , "Gandajika_1970" , 6233 , 8901 , 9122 , true , 1152 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4234 , "Garoua_A" , 6234 , 8901 , 9122 , true , 1060 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4235 , "Guyane_Francaise" , 6235 , 8901 , 9122 , true , 1097 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4236 , "Hu_Tzu_Shan_1950" , 6236 , 8901 , 9122 , true , 3315 ) ;
                    _ctx._cs .Add( 4237 , "HD72" , 6237 , 8901 , 9122 , true , 1119 ) ;
                    _ctx._cs .Add( 4238 , "ID74" , 6238 , 8901 , 9122 , true , 4020 ) ;
                    _ctx._cs .Add( 4239 , "Indian_1954" , 6239 , 8901 , 9122 , true , 1304 ) ;
                    _ctx._cs .Add( 4240 , "Indian_1975" , 6240 , 8901 , 9122 , true , 3741 ) ;
                    _ctx._cs .Add( 4241 , "Jamaica_1875" , 6241 , 8901 , 9122 , true , 3342 ) ;
                    _ctx._cs .Add( 4242 , "JAD69" , 6242 , 8901 , 9122 , true , 3342 ) ;
                    _ctx._cs .Add( 4243 , "Kalianpur_1880" , 6243 , 8901 , 9122 , true , 1307 ) ;
                    _ctx._cs .Add( 4244 , "Kandawala" , 6244 , 8901 , 9122 , true , 3310 ) ;
                    _ctx._cs .Add( 4245 , "Kertau_1968" , 6245 , 8901 , 9122 , true , 4223 ) ;
                    _ctx._cs .Add( 4246 , "KOC" , 6246 , 8901 , 9122 , true , 3267 ) ;
                    _ctx._cs .Add( 4247 , "La_Canoa" , 6247 , 8901 , 9122 , true , 3327 ) ;
                    _ctx._cs .Add( 4248 , "PSAD56" , 6248 , 8901 , 9122 , true , 1348 ) ;
                    _ctx._cs .Add( 4249 , "Lake" , 6249 , 8901 , 9122 , true , 1312 ) ;
                    _ctx._cs .Add( 4250 , "Leigon" , 6250 , 8901 , 9122 , true , 1104 ) ;
                    _ctx._cs .Add( 4251 , "Liberia_1964" , 6251 , 8901 , 9122 , true , 3270 ) ;
                    _ctx._cs .Add( 4252 , "Lome" , 6252 , 8901 , 9122 , true , 1232 ) ;
                    _ctx._cs .Add( 4253 , "Luzon_1911" , 6253 , 8901 , 9122 , true , 3969 ) ;
                    _ctx._cs .Add( 4254 , "Hito_XVIII_1963" , 6254 , 8901 , 9122 , true , 1303 ) ;
                    _ctx._cs .Add( 4255 , "Herat_North" , 6255 , 8901 , 9122 , true , 1024 ) ;
                    _ctx._cs .Add( 4256 , "Mahe_1971" , 6256 , 8901 , 9122 , true , 2369 ) ;
                    _ctx._cs .Add( 4257 , "Makassar" , 6257 , 8901 , 9122 , true , 1316 ) ;
                    _ctx._cs .Add( 4258 , "ETRS89" , 6258 , 8901 , 9122 , true , 1298 ) ;
                    _ctx._cs .Add( 4259 , "Malongo_1987" , 6259 , 8901 , 9122 , true , 3180 ) ;
                    _ctx._cs .Add( 4260 , "Manoca" , 6260 , 8901 , 9122 , true , 1060 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4261 , "Merchich" , 6261 , 8901 , 9122 , true , 4581 ) ;
                    _ctx._cs .Add( 4262 , "Massawa" , 6262 , 8901 , 9122 , true , 1089 ) ;
                    _ctx._cs .Add( 4263 , "Minna" , 6263 , 8901 , 9122 , true , 1178 ) ;
                    _ctx._cs .Add( 4264 , "Mhast" , 6264 , 8901 , 9122 , true , 1318 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4265 , "Monte_Mario" , 6265 , 8901 , 9122 , true , 3343 ) ;
                    _ctx._cs .Add( 4266 , "M_poraloko" , 6266 , 8901 , 9122 , true , 1100 ) ;
                    // NAD27 (4267) is the target of three aliases: CRS27 and North_American_1927
                    // in addAliases, and Assumed_Geographic_1 in addEsri.
                    _ctx._cs .Add( 4267 , "NAD27" , 6267 , 8901 , 9122 , true , 1349 ) ;
                    _ctx._cs .Add( 4268 , "NAD27_Renteno" , 6268 , 8901 , 9122 , true , 1391 ) .MarkDeprecated( true ) ;
                    // NAD83 (4269) is reached by the aliases CRS83 and North_American_1983.
                    _ctx._cs .Add( 4269 , "NAD83" , 6269 , 8901 , 9122 , true , 1350 ) ;
                    _ctx._cs .Add( 4270 , "Nahrwan_1967" , 6270 , 8901 , 9122 , true , 1351 ) ;
                    _ctx._cs .Add( 4271 , "Naparima_1972" , 6271 , 8901 , 9122 , true , 1322 ) ;
        }
        /// <summary>
        /// Third EPSG table, covering codes 4272 to 4643 including the 4600 range; every row again
        /// passes 8901, 9122 and true.
        /// </summary>
        internal static void addEpsg3( ref  TEpsgContext _ctx  )
        {
                    _ctx._cs .Add( 4272 , "NZGD49" , 6272 , 8901 , 9122 , true , 3285 ) ;
                    _ctx._cs .Add( 4273 , "NGO_1948" , 6273 , 8901 , 9122 , true , 1352 ) ;
                    _ctx._cs .Add( 4274 , "Datum_73" , 6274 , 8901 , 9122 , true , 1294 ) ;
                    _ctx._cs .Add( 4275 , "NTF" , 6275 , 8901 , 9122 , true , 3694 ) ;
                    _ctx._cs .Add( 4276 , "NSWC_9Z_2" , 6276 , 8901 , 9122 , true , 1262 ) ;
                    _ctx._cs .Add( 4277 , "OSGB36" , 6277 , 8901 , 9122 , true , 4390 ) ;
                    _ctx._cs .Add( 4278 , "OSGB70" , 6278 , 8901 , 9122 , true , 1264 ) ;
                    _ctx._cs .Add( 4279 , "OS_SN_80" , 6279 , 8901 , 9122 , true , 1354 ) ;
                    _ctx._cs .Add( 4280 , "Padang" , 6280 , 8901 , 9122 , true , 1355 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4281 , "Palestine_1923" , 6281 , 8901 , 9122 , true , 1356 ) ;
                    _ctx._cs .Add( 4282 , "Pointe_Noire" , 6282 , 8901 , 9122 , true , 1072 ) ;
                    _ctx._cs .Add( 4283 , "GDA94" , 6283 , 8901 , 9122 , true , 4177 ) ;
                    _ctx._cs .Add( 4284 , "Pulkovo_1942" , 6284 , 8901 , 9122 , true , 2423 ) ;
                    _ctx._cs .Add( 4285 , "Qatar_1974" , 6285 , 8901 , 9122 , true , 1195 ) ;
                    _ctx._cs .Add( 4286 , "Qatar_1948" , 6286 , 8901 , 9122 , true , 1346 ) ;
                    _ctx._cs .Add( 4287 , "Qornoq" , 6287 , 8901 , 9122 , true , 1107 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4288 , "Loma_Quintana" , 6288 , 8901 , 9122 , true , 1313 ) ;
                    _ctx._cs .Add( 4289 , "Amersfoort" , 6289 , 8901 , 9122 , true , 1275 ) ;
                    // SAD69 (4291) is marked deprecated yet remains the target of the alias
                    // South_American_1969. South_American_Datum_1969 points to SAD69_A (4618)
                    // instead.
                    _ctx._cs .Add( 4291 , "SAD69" , 6291 , 8901 , 9122 , true , 1358 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4292 , "Sapper_Hill_1943" , 6292 , 8901 , 9122 , true , 3247 ) ;
                    _ctx._cs .Add( 4293 , "Schwarzeck" , 6293 , 8901 , 9122 , true , 1169 ) ;
                    _ctx._cs .Add( 4294 , "Segora" , 6294 , 8901 , 9122 , true , 1359 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4295 , "Serindung" , 6295 , 8901 , 9122 , true , 4005 ) ;
                    _ctx._cs .Add( 4296 , "Sudan" , 6296 , 8901 , 9122 , true , 1361 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4297 , "Tananarive" , 6297 , 8901 , 9122 , true , 1149 ) ;
                    _ctx._cs .Add( 4298 , "Timbalai_1948" , 6298 , 8901 , 9122 , true , 1362 ) ;
                    _ctx._cs .Add( 4299 , "TM65" , 6299 , 8901 , 9122 , true , 1305 ) ;
                    _ctx._cs .Add( 4300 , "TM75" , 6300 , 8901 , 9122 , true , 1305 ) ;
                    _ctx._cs .Add( 4301 , "Tokyo" , 6301 , 8901 , 9122 , true , 1364 ) ;
                    _ctx._cs .Add( 4302 , "Trinidad_1903" , 6302 , 8901 , 9122 , true , 1339 ) ;
                    _ctx._cs .Add( 4303 , "TC_1948" , 6303 , 8901 , 9122 , true , 1363 ) ;
                    _ctx._cs .Add( 4304 , "Voirol_1875" , 6304 , 8901 , 9122 , true , 1365 ) ;
                    _ctx._cs .Add( 4306 , "Bern_1938" , 6306 , 8901 , 9122 , true , 1286 ) ;
                    _ctx._cs .Add( 4307 , "Nord_Sahara_1959" , 6307 , 8901 , 9122 , true , 1026 ) ;
                    _ctx._cs .Add( 4308 , "RT38" , 6308 , 8901 , 9122 , true , 3313 ) ;
                    _ctx._cs .Add( 4309 , "Yacare" , 6309 , 8901 , 9122 , true , 3326 ) ;
                    _ctx._cs .Add( 4310 , "Yoff" , 6310 , 8901 , 9122 , true , 1207 ) ;
                    _ctx._cs .Add( 4311 , "Zanderij" , 6311 , 8901 , 9122 , true , 1222 ) ;
                    _ctx._cs .Add( 4312 , "MGI" , 6312 , 8901 , 9122 , true , 1037 ) ;
                    _ctx._cs .Add( 4313 , "BD72" , 6313 , 8901 , 9122 , true , 1347 ) ;
                    _ctx._cs .Add( 4314 , "DHDN" , 6314 , 8901 , 9122 , true , 2326 ) ;
                    _ctx._cs .Add( 4315 , "Conakry_1905" , 6315 , 8901 , 9122 , true , 3257 ) ;
                    _ctx._cs .Add( 4316 , "Dealul_Piscului_1930" , 6316 , 8901 , 9122 , true , 3295 ) ;
                    _ctx._cs .Add( 4317 , "Dealul_Piscului_1970" , 6317 , 8901 , 9122 , true , 1197 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4318 , "NGN" , 6318 , 8901 , 9122 , true , 3267 ) ;
                    _ctx._cs .Add( 4319 , "KUDAMS" , 6319 , 8901 , 9122 , true , 1310 ) ;
                    // WGS_72 (4322) is the target of both WGS72 and WGS_1972 in addAliases.
                    _ctx._cs .Add( 4322 , "WGS_72" , 6322 , 8901 , 9122 , true , 1262 ) ;
                    _ctx._cs .Add( 4324 , "WGS_72BE" , 6324 , 8901 , 9122 , true , 1262 ) ;
                    // WGS_84 (4326) is the target of the aliases WGS_1984, WGS84 and CRS84. Its
                    // datum 6326 is shared with WGS_84_deg, so a component-only Prepare request
                    // returns whichever of the two comes first in index order.
                    _ctx._cs .Add( 4326 , "WGS_84" , 6326 , 8901 , 9122 , true , 1262 ) ;
                    // RGSPM06 shares datum 1038 and its area with RGSPM06_lon_lat (7035), which
                    // differs only in passing false for reversed.
                    _ctx._cs .Add( 4463 , "RGSPM06" , 1038 , 8901 , 9122 , true , 1220 ) ;
                    _ctx._cs .Add( 4470 , "RGM04" , 1036 , 8901 , 9122 , true , 1159 ) ;
                    _ctx._cs .Add( 4475 , "Cadastre_1997" , 1037 , 8901 , 9122 , true , 3340 ) ;
                    _ctx._cs .Add( 4483 , "Mexico_ITRF92" , 1042 , 8901 , 9122 , true , 1160 ) ;
                    _ctx._cs .Add( 4490 , "China_Geodetic_Coordinate_System_2000" , 1043 , 8901 , 9122 , true , 1067 ) ;
                    _ctx._cs .Add( 4555 , "New_Beijing" , 1045 , 8901 , 9122 , true , 3228 ) ;
                    _ctx._cs .Add( 4558 , "RRAF_1991" , 1047 , 8901 , 9122 , true , 2824 ) ;
                    _ctx._cs .Add( 4600 , "Anguilla_1957" , 6600 , 8901 , 9122 , true , 3214 ) ;
                    _ctx._cs .Add( 4601 , "Antigua_1943" , 6601 , 8901 , 9122 , true , 1273 ) ;
                    _ctx._cs .Add( 4602 , "Dominica_1945" , 6602 , 8901 , 9122 , true , 3239 ) ;
                    _ctx._cs .Add( 4603 , "Grenada_1953" , 6603 , 8901 , 9122 , true , 1551 ) ;
                    _ctx._cs .Add( 4604 , "Montserrat_1958" , 6604 , 8901 , 9122 , true , 3279 ) ;
                    _ctx._cs .Add( 4605 , "St_Kitts_1955" , 6605 , 8901 , 9122 , true , 3297 ) ;
                    _ctx._cs .Add( 4606 , "St_Lucia_1955" , 6606 , 8901 , 9122 , true , 3298 ) ;
                    _ctx._cs .Add( 4607 , "St_Vincent_1945" , 6607 , 8901 , 9122 , true , 3300 ) ;
                    _ctx._cs .Add( 4608 , "NAD27_76" , 6608 , 8901 , 9122 , true , 1367 ) ;
                    _ctx._cs .Add( 4609 , "NAD27_CGQ77" , 6609 , 8901 , 9122 , true , 1368 ) ;
                    _ctx._cs .Add( 4610 , "Xian_1980" , 6610 , 8901 , 9122 , true , 3228 ) ;
                    _ctx._cs .Add( 4611 , "Hong_Kong_1980" , 6611 , 8901 , 9122 , true , 1118 ) ;
                    _ctx._cs .Add( 4612 , "JGD2000" , 6612 , 8901 , 9122 , true , 1129 ) ;
                    _ctx._cs .Add( 4613 , "Segara" , 6613 , 8901 , 9122 , true , 1360 ) ;
                    _ctx._cs .Add( 4614 , "QND95" , 6614 , 8901 , 9122 , true , 1346 ) ;
                    _ctx._cs .Add( 4615 , "Porto_Santo" , 6615 , 8901 , 9122 , true , 1314 ) ;
                    _ctx._cs .Add( 4616 , "Selvagem_Grande" , 6616 , 8901 , 9122 , true , 2779 ) ;
                    // NAD83_CSRS reuses datum 6140, the same code as the deprecated NAD83_CSRS98
                    // (4140) in addEpsg1.
                    _ctx._cs .Add( 4617 , "NAD83_CSRS" , 6140 , 8901 , 9122 , true , 1061 ) ;
                    _ctx._cs .Add( 4618 , "SAD69_A" , 6618 , 8901 , 9122 , true , 1358 ) ;
                    _ctx._cs .Add( 4619 , "SWEREF99" , 6619 , 8901 , 9122 , true , 1225 ) ;
                    _ctx._cs .Add( 4620 , "Point_58" , 6620 , 8901 , 9122 , true , 2790 ) ;
                    _ctx._cs .Add( 4621 , "Fort_Marigot" , 6621 , 8901 , 9122 , true , 2828 ) ;
                    _ctx._cs .Add( 4622 , "Guadeloupe_1948" , 6622 , 8901 , 9122 , true , 2829 ) ;
                    _ctx._cs .Add( 4623 , "CSG67" , 6623 , 8901 , 9122 , true , 3105 ) ;
                    _ctx._cs .Add( 4624 , "RGFG95" , 6624 , 8901 , 9122 , true , 1097 ) ;
                    _ctx._cs .Add( 4625 , "Martinique_1938" , 6625 , 8901 , 9122 , true , 3276 ) ;
                    _ctx._cs .Add( 4626 , "Reunion_1947" , 6626 , 8901 , 9122 , true , 3337 ) ;
                    _ctx._cs .Add( 4627 , "RGR92" , 6627 , 8901 , 9122 , true , 3902 ) ;
                    _ctx._cs .Add( 4628 , "Tahiti_52" , 6628 , 8901 , 9122 , true , 2811 ) ;
                    _ctx._cs .Add( 4629 , "Tahaa_54" , 6629 , 8901 , 9122 , true , 2812 ) ;
                    _ctx._cs .Add( 4630 , "IGN72_Nuku_Hiva" , 6630 , 8901 , 9122 , true , 3129 ) ;
                    _ctx._cs .Add( 4631 , "K0_1949" , 6631 , 8901 , 9122 , true , 2816 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4632 , "Combani_1950" , 6632 , 8901 , 9122 , true , 3340 ) ;
                    _ctx._cs .Add( 4633 , "IGN56_Lifou" , 6633 , 8901 , 9122 , true , 2814 ) ;
                    _ctx._cs .Add( 4634 , "IGN72_Grand_Terre" , 6634 , 8901 , 9122 , true , 2822 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4635 , "ST87_Ouvea" , 6635 , 8901 , 9122 , true , 2813 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4636 , "Petrels_1972" , 6636 , 8901 , 9122 , true , 2817 ) ;
                    _ctx._cs .Add( 4637 , "Perroud_1950" , 6637 , 8901 , 9122 , true , 2818 ) ;
                    _ctx._cs .Add( 4638 , "Saint_Pierre_et_Miquelon_1950" , 6638 , 8901 , 9122 , true , 3299 ) ;
                    _ctx._cs .Add( 4639 , "MOP78" , 6639 , 8901 , 9122 , true , 2815 ) ;
                    _ctx._cs .Add( 4640 , "RRAF_1991_A" , 6640 , 8901 , 9122 , true , 2824 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4641 , "IGN53_Mare" , 6641 , 8901 , 9122 , true , 2819 ) ;
                    _ctx._cs .Add( 4642 , "ST84_Ile_des_Pins" , 6642 , 8901 , 9122 , true , 2820 ) ;
                    _ctx._cs .Add( 4643 , "ST71_Belep" , 6643 , 8901 , 9122 , true , 2821 ) ;
        }
        /// <summary>
        /// Fourth EPSG table, covering codes 4644 to 4753; every row passes 8901, 9122 and true.
        /// </summary>
        internal static void addEpsg4( ref  TEpsgContext _ctx  )
        {
                    _ctx._cs .Add( 4644 , "NEA74_Noumea" , 6644 , 8901 , 9122 , true , 2823 ) ;
                    _ctx._cs .Add( 4645 , "RGNC_1991" , 6645 , 8901 , 9122 , true , 1174 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4646 , "Grand_Comoros" , 6646 , 8901 , 9122 , true , 2807 ) ;
                    _ctx._cs .Add( 4657 , "Reykjavik_1900" , 6657 , 8901 , 9122 , true , 3262 ) ;
                    _ctx._cs .Add( 4658 , "Hjorsey_1955" , 6658 , 8901 , 9122 , true , 3262 ) ;
                    _ctx._cs .Add( 4659 , "ISN93" , 6659 , 8901 , 9122 , true , 1120 ) ;
                    _ctx._cs .Add( 4660 , "Helle_1954" , 6660 , 8901 , 9122 , true , 2869 ) ;
                    _ctx._cs .Add( 4661 , "LKS92" , 6661 , 8901 , 9122 , true , 1139 ) ;
                    // IGN72_Grande_Terre uses datum 6634, the same as the deprecated
                    // IGN72_Grand_Terre (4634) and IGN72_Grande_Terre_deg.
                    _ctx._cs .Add( 4662 , "IGN72_Grande_Terre" , 6634 , 8901 , 9122 , true , 2822 ) ;
                    _ctx._cs .Add( 4663 , "Porto_Santo_1995" , 6663 , 8901 , 9122 , true , 1314 ) ;
                    _ctx._cs .Add( 4664 , "Azores_Oriental_1995" , 6664 , 8901 , 9122 , true , 1345 ) ;
                    _ctx._cs .Add( 4665 , "Azores_Central_1995" , 6665 , 8901 , 9122 , true , 1301 ) ;
                    _ctx._cs .Add( 4666 , "Lisbon_1890" , 6666 , 8901 , 9122 , true , 1294 ) ;
                    _ctx._cs .Add( 4667 , "IKBD_92" , 6667 , 8901 , 9122 , true , 2876 ) ;
                    _ctx._cs .Add( 4668 , "ED79" , 6668 , 8901 , 9122 , true , 1297 ) ;
                    // LKS94 reuses datum 6126 from the deprecated LKS94_ETRS89 (4126) and is the
                    // target of the alias LKS_1994.
                    _ctx._cs .Add( 4669 , "LKS94" , 6126 , 8901 , 9122 , true , 1145 ) ;
                    _ctx._cs .Add( 4670 , "IGM95" , 6670 , 8901 , 9122 , true , 3343 ) ;
                    _ctx._cs .Add( 4671 , "Voirol_1879" , 6671 , 8901 , 9122 , true , 1365 ) ;
                    _ctx._cs .Add( 4672 , "Chatham_Islands_1971" , 6672 , 8901 , 9122 , true , 2889 ) ;
                    _ctx._cs .Add( 4673 , "Chatham_Islands_1979" , 6673 , 8901 , 9122 , true , 2889 ) ;
                    _ctx._cs .Add( 4674 , "SIRGAS_2000" , 6674 , 8901 , 9122 , true , 3418 ) ;
                    _ctx._cs .Add( 4675 , "Guam_1963" , 6675 , 8901 , 9122 , true , 4525 ) ;
                    _ctx._cs .Add( 4676 , "Vientiane_1982" , 6676 , 8901 , 9122 , true , 1138 ) ;
                    _ctx._cs .Add( 4677 , "Lao_1993" , 6677 , 8901 , 9122 , true , 1138 ) ;
                    _ctx._cs .Add( 4678 , "Lao_1997" , 6678 , 8901 , 9122 , true , 1138 ) ;
                    _ctx._cs .Add( 4679 , "Jouik_1961" , 6679 , 8901 , 9122 , true , 2967 ) ;
                    _ctx._cs .Add( 4680 , "Nouakchott_1965" , 6680 , 8901 , 9122 , true , 2968 ) ;
                    _ctx._cs .Add( 4681 , "Mauritania_1999" , 6681 , 8901 , 9122 , true , 1157 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4682 , "Gulshan_303" , 6682 , 8901 , 9122 , true , 1041 ) ;
                    _ctx._cs .Add( 4683 , "PRS92" , 6683 , 8901 , 9122 , true , 1190 ) ;
                    _ctx._cs .Add( 4684 , "Gan_1970" , 6684 , 8901 , 9122 , true , 3274 ) ;
                    _ctx._cs .Add( 4685 , "Gandajika" , 6685 , 8901 , 9122 , true , 1259 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4686 , "MAGNA_SIRGAS" , 6686 , 8901 , 9122 , true , 1070 ) ;
                    _ctx._cs .Add( 4687 , "RGPF" , 6687 , 8901 , 9122 , true , 1098 ) ;
                    _ctx._cs .Add( 4688 , "Fatu_Iva_72" , 6688 , 8901 , 9122 , true , 3133 ) ;
                    _ctx._cs .Add( 4689 , "IGN63_Hiva_Oa" , 6689 , 8901 , 9122 , true , 3130 ) ;
                    _ctx._cs .Add( 4690 , "Tahiti_79" , 6690 , 8901 , 9122 , true , 3124 ) ;
                    _ctx._cs .Add( 4691 , "Moorea_87" , 6691 , 8901 , 9122 , true , 3125 ) ;
                    _ctx._cs .Add( 4692 , "Maupiti_83" , 6692 , 8901 , 9122 , true , 3126 ) ;
                    _ctx._cs .Add( 4693 , "Nakhl_e_Ghanem" , 6693 , 8901 , 9122 , true , 2362 ) ;
                    _ctx._cs .Add( 4694 , "POSGAR_94" , 6694 , 8901 , 9122 , true , 1033 ) ;
                    _ctx._cs .Add( 4695 , "Katanga_1955" , 6695 , 8901 , 9122 , true , 3147 ) ;
                    _ctx._cs .Add( 4696 , "Kasai_1953" , 6696 , 8901 , 9122 , true , 3148 ) ;
                    _ctx._cs .Add( 4697 , "IGC_1962_6th_Parallel_South" , 6697 , 8901 , 9122 , true , 3149 ) ;
                    _ctx._cs .Add( 4698 , "IGN_1962_Kerguelen" , 6698 , 8901 , 9122 , true , 2816 ) ;
                    _ctx._cs .Add( 4699 , "Le_Pouce_1934" , 6699 , 8901 , 9122 , true , 3209 ) ;
                    _ctx._cs .Add( 4700 , "IGN_Astro_1960" , 6700 , 8901 , 9122 , true , 3277 ) ;
                    _ctx._cs .Add( 4701 , "IGCB_1955" , 6701 , 8901 , 9122 , true , 3171 ) ;
                    _ctx._cs .Add( 4702 , "Mauritania_1999_A" , 6702 , 8901 , 9122 , true , 1157 ) ;
                    _ctx._cs .Add( 4703 , "Mhast_1951" , 6703 , 8901 , 9122 , true , 1318 ) ;
                    _ctx._cs .Add( 4704 , "Mhast_onshore" , 6704 , 8901 , 9122 , true , 3179 ) ;
                    _ctx._cs .Add( 4705 , "Mhast_offshore" , 6705 , 8901 , 9122 , true , 3180 ) ;
                    _ctx._cs .Add( 4706 , "Egypt_Gulf_of_Suez_S_650_TL" , 6706 , 8901 , 9122 , true , 2341 ) ;
                    _ctx._cs .Add( 4707 , "Tern_Island_1961" , 6707 , 8901 , 9122 , true , 3181 ) ;
                    _ctx._cs .Add( 4708 , "Cocos_Islands_1965" , 6708 , 8901 , 9122 , true , 1069 ) ;
                    _ctx._cs .Add( 4709 , "Iwo_Jima_1945" , 6709 , 8901 , 9122 , true , 3200 ) ;
                    _ctx._cs .Add( 4710 , "Astro_DOS_71" , 6710 , 8901 , 9122 , true , 3183 ) ;
                    _ctx._cs .Add( 4711 , "Marcus_Island_1952" , 6711 , 8901 , 9122 , true , 1872 ) ;
                    _ctx._cs .Add( 4712 , "Ascension_Island_1958" , 6712 , 8901 , 9122 , true , 3182 ) ;
                    _ctx._cs .Add( 4713 , "Ayabelle_Lighthouse" , 6713 , 8901 , 9122 , true , 1081 ) ;
                    _ctx._cs .Add( 4714 , "Bellevue" , 6714 , 8901 , 9122 , true , 3193 ) ;
                    _ctx._cs .Add( 4715 , "Camp_Area_Astro" , 6715 , 8901 , 9122 , true , 3205 ) ;
                    _ctx._cs .Add( 4716 , "Phoenix_Islands_1966" , 6716 , 8901 , 9122 , true , 3196 ) ;
                    _ctx._cs .Add( 4717 , "Cape_Canaveral" , 6717 , 8901 , 9122 , true , 3206 ) ;
                    _ctx._cs .Add( 4718 , "Solomon_1968" , 6718 , 8901 , 9122 , true , 1213 ) ;
                    _ctx._cs .Add( 4719 , "Easter_Island_1967" , 6719 , 8901 , 9122 , true , 3188 ) ;
                    _ctx._cs .Add( 4720 , "Fiji_1986" , 6720 , 8901 , 9122 , true , 1094 ) ;
                    _ctx._cs .Add( 4721 , "Fiji_1956" , 6721 , 8901 , 9122 , true , 3398 ) ;
                    _ctx._cs .Add( 4722 , "South_Georgia_1968" , 6722 , 8901 , 9122 , true , 3529 ) ;
                    _ctx._cs .Add( 4723 , "GCGD59" , 6723 , 8901 , 9122 , true , 3185 ) ;
                    _ctx._cs .Add( 4724 , "Diego_Garcia_1969" , 6724 , 8901 , 9122 , true , 3189 ) ;
                    _ctx._cs .Add( 4725 , "Johnston_Island_1961" , 6725 , 8901 , 9122 , true , 3201 ) ;
                    _ctx._cs .Add( 4726 , "SIGD61" , 6726 , 8901 , 9122 , true , 3186 ) ;
                    _ctx._cs .Add( 4727 , "Midway_1961" , 6727 , 8901 , 9122 , true , 3202 ) ;
                    _ctx._cs .Add( 4728 , "PN84" , 6728 , 8901 , 9122 , true , 4598 ) ;
                    _ctx._cs .Add( 4729 , "Pitcairn_1967" , 6729 , 8901 , 9122 , true , 3208 ) ;
                    _ctx._cs .Add( 4730 , "Santo_1965" , 6730 , 8901 , 9122 , true , 3194 ) ;
                    _ctx._cs .Add( 4731 , "Viti_Levu_1916" , 6731 , 8901 , 9122 , true , 3195 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4732 , "Marshall_Islands_1960" , 6732 , 8901 , 9122 , true , 3191 ) ;
                    _ctx._cs .Add( 4733 , "Wake_Island_1952" , 6733 , 8901 , 9122 , true , 3190 ) ;
                    _ctx._cs .Add( 4734 , "Tristan_1968" , 6734 , 8901 , 9122 , true , 3184 ) ;
                    _ctx._cs .Add( 4735 , "Kusaie_1951" , 6735 , 8901 , 9122 , true , 3192 ) ;
                    _ctx._cs .Add( 4736 , "Deception_Island" , 6736 , 8901 , 9122 , true , 3204 ) ;
                    _ctx._cs .Add( 4737 , "Korea_2000" , 6737 , 8901 , 9122 , true , 1135 ) ;
                    _ctx._cs .Add( 4738 , "Hong_Kong_1963" , 6738 , 8901 , 9122 , true , 1118 ) ;
                    _ctx._cs .Add( 4739 , "Hong_Kong_1963_67" , 6739 , 8901 , 9122 , true , 1118 ) ;
                    _ctx._cs .Add( 4740 , "PZ_90" , 6740 , 8901 , 9122 , true , 1262 ) ;
                    _ctx._cs .Add( 4741 , "FD54" , 6741 , 8901 , 9122 , true , 3248 ) ;
                    _ctx._cs .Add( 4742 , "GDM2000" , 6742 , 8901 , 9122 , true , 1151 ) ;
                    _ctx._cs .Add( 4743 , "Karbala_1979" , 6743 , 8901 , 9122 , true , 3625 ) ;
                    _ctx._cs .Add( 4744 , "Nahrwan_1934" , 6744 , 8901 , 9122 , true , 4238 ) ;
                    _ctx._cs .Add( 4745 , "RD_83" , 6745 , 8901 , 9122 , true , 2545 ) ;
                    _ctx._cs .Add( 4746 , "PD_83" , 6746 , 8901 , 9122 , true , 2544 ) ;
                    _ctx._cs .Add( 4747 , "GR96" , 6747 , 8901 , 9122 , true , 1107 ) ;
                    _ctx._cs .Add( 4748 , "Vanua_Levu_1915" , 6748 , 8901 , 9122 , true , 3401 ) ;
                    _ctx._cs .Add( 4749 , "RGNC91_93" , 6749 , 8901 , 9122 , true , 1174 ) ;
                    _ctx._cs .Add( 4750 , "ST87_Ouvea_A" , 6750 , 8901 , 9122 , true , 2813 ) ;
                    _ctx._cs .Add( 4751 , "Kertau_RSO" , 6751 , 8901 , 9122 , true , 1309 ) ;
                    _ctx._cs .Add( 4752 , "Viti_Levu_1912" , 6752 , 8901 , 9122 , true , 3195 ) ;
                    _ctx._cs .Add( 4753 , "fk89" , 6753 , 8901 , 9122 , true , 3248 ) ;
        }
        /// <summary>
        /// Fifth EPSG table. Unlike the earlier ones it has rows with prime meridians other than
        /// 8901, rows passing units 9105, and rows passing false for reversed. Each of these values
        /// is stored on the entry as given, and the first two also feed isMatching.
        /// </summary>
        internal static void addEpsg5( ref  TEpsgContext _ctx  )
        {
                    _ctx._cs .Add( 4754 , "LGD2006" , 6754 , 8901 , 9122 , true , 1143 ) ;
                    _ctx._cs .Add( 4755 , "DGN95" , 6755 , 8901 , 9122 , true , 1122 ) ;
                    _ctx._cs .Add( 4756 , "VN_2000" , 6756 , 8901 , 9122 , true , 3328 ) ;
                    _ctx._cs .Add( 4757 , "SVY21" , 6757 , 8901 , 9122 , true , 1210 ) ;
                    _ctx._cs .Add( 4758 , "JAD2001" , 6758 , 8901 , 9122 , true , 1128 ) ;
                    _ctx._cs .Add( 4759 , "NAD83_NSRS2007" , 6759 , 8901 , 9122 , true , 1511 ) ;
                    _ctx._cs .Add( 4760 , "WGS_66" , 6760 , 8901 , 9122 , true , 1262 ) ;
                    _ctx._cs .Add( 4761 , "HTRS96" , 6761 , 8901 , 9122 , true , 1076 ) ;
                    _ctx._cs .Add( 4762 , "BDA2000" , 6762 , 8901 , 9122 , true , 1047 ) ;
                    _ctx._cs .Add( 4763 , "Pitcairn_2006" , 6763 , 8901 , 9122 , true , 3208 ) ;
                    _ctx._cs .Add( 4764 , "RSRGD2000" , 6764 , 8901 , 9122 , true , 3558 ) ;
                    _ctx._cs .Add( 4765 , "Slovenia_1996" , 6765 , 8901 , 9122 , true , 1212 ) ;
                    // Rows such as this pair a datum with a prime meridian other than 8901.
                    // Because isMatching compares the normalised prime meridian, a component-only
                    // request must name that same prime meridian code to reach them.
                    _ctx._cs .Add( 4801 , "Bern_1898_Bern" , 6801 , 8907 , 9122 , true , 1286 ) ;
                    _ctx._cs .Add( 4802 , "Bogota_1975_Bogota" , 6802 , 8904 , 9122 , true , 3229 ) ;
                    _ctx._cs .Add( 4803 , "Lisbon_Lisbon" , 6803 , 8902 , 9122 , true , 1294 ) ;
                    _ctx._cs .Add( 4804 , "Makassar_Jakarta" , 6804 , 8908 , 9122 , true , 1316 ) ;
                    _ctx._cs .Add( 4805 , "MGI_Ferro" , 6805 , 8909 , 9122 , true , 1321 ) ;
                    _ctx._cs .Add( 4806 , "Monte_Mario_Rome" , 6806 , 8906 , 9122 , true , 3343 ) ;
                    // In this table the rows with prime meridian 8903 are exactly the ones passing
                    // units 9105 instead of 9122, so a request must give both codes to match them.
                    _ctx._cs .Add( 4807 , "NTF_Paris" , 6807 , 8903 , 9105 , true , 3694 ) ;
                    _ctx._cs .Add( 4808 , "Padang_Jakarta" , 6808 , 8908 , 9122 , true , 1355 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4809 , "BD50_Brussels" , 6809 , 8910 , 9122 , true , 1347 ) ;
                    _ctx._cs .Add( 4810 , "Tananarive_Paris" , 6810 , 8903 , 9105 , true , 3273 ) ;
                    _ctx._cs .Add( 4811 , "Voirol_1875_Paris" , 6811 , 8903 , 9105 , true , 1365 ) ;
                    _ctx._cs .Add( 4813 , "Batavia_Jakarta" , 6813 , 8908 , 9122 , true , 1285 ) ;
                    _ctx._cs .Add( 4814 , "RT38_Stockholm" , 6814 , 8911 , 9122 , true , 3313 ) ;
                    _ctx._cs .Add( 4815 , "Greek_Athens" , 6815 , 8912 , 9122 , true , 3254 ) ;
                    _ctx._cs .Add( 4816 , "Carthage_Paris" , 6816 , 8903 , 9105 , true , 1618 ) ;
                    _ctx._cs .Add( 4817 , "NGO_1948_Oslo" , 6817 , 8913 , 9122 , true , 1352 ) ;
                    _ctx._cs .Add( 4818 , "S_JTSK_Ferro" , 6818 , 8909 , 9122 , true , 1306 ) ;
                    _ctx._cs .Add( 4819 , "Nord_Sahara_1959_Paris" , 6819 , 8903 , 9105 , true , 1366 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4820 , "Segara_Jakarta" , 6820 , 8908 , 9122 , true , 1360 ) ;
                    _ctx._cs .Add( 4821 , "Voirol_1879_Paris" , 6821 , 8903 , 9105 , true , 1365 ) ;
                    // Sao_Tome and Principe, placed among the prime-meridian rows, use 8901 and
                    // 9122 again.
                    _ctx._cs .Add( 4823 , "Sao_Tome" , 1044 , 8901 , 9122 , true , 3645 ) ;
                    _ctx._cs .Add( 4824 , "Principe" , 1046 , 8901 , 9122 , true , 3646 ) ;
                    _ctx._cs .Add( 4901 , "ATF_Paris" , 6901 , 8903 , 9105 , true , 1326 ) ;
                    _ctx._cs .Add( 4902 , "NDG_Paris" , 6902 , 8903 , 9105 , true , 1369 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 4903 , "Madrid_1870_Madrid" , 6903 , 8905 , 9122 , true , 2366 ) ;
                    _ctx._cs .Add( 4904 , "Lisbon_1890_Lisbon" , 6904 , 8902 , 9122 , true , 1294 ) ;
                    _ctx._cs .Add( 5013 , "PTRA08" , 1041 , 8901 , 9122 , true , 3670 ) ;
                    _ctx._cs .Add( 5132 , "Tokyo_1892" , 1048 , 8901 , 9122 , true , 1364 ) ;
                    _ctx._cs .Add( 5228 , "S_JTSK_05" , 1052 , 8901 , 9122 , true , 1079 ) ;
                    _ctx._cs .Add( 5229 , "S_JTSK_05_Ferro" , 1055 , 8909 , 9122 , true , 1079 ) ;
                    _ctx._cs .Add( 5233 , "SLD99" , 1053 , 8901 , 9122 , true , 3310 ) ;
                    _ctx._cs .Add( 5246 , "GDBD2009" , 1056 , 8901 , 9122 , true , 1055 ) ;
                    _ctx._cs .Add( 5252 , "TUREF" , 1057 , 8901 , 9122 , true , 1237 ) ;
                    _ctx._cs .Add( 5264 , "DRUKREF_03" , 1058 , 8901 , 9122 , true , 1048 ) ;
                    _ctx._cs .Add( 5324 , "ISN2004" , 1060 , 8901 , 9122 , true , 1120 ) ;
                    _ctx._cs .Add( 5340 , "POSGAR_2007" , 1062 , 8901 , 9122 , true , 1033 ) ;
                    _ctx._cs .Add( 5354 , "MARGEN" , 1063 , 8901 , 9122 , true , 1049 ) ;
                    _ctx._cs .Add( 5360 , "SIRGAS_Chile_2002" , 1064 , 8901 , 9122 , true , 1066 ) ;
                    _ctx._cs .Add( 5365 , "CR05" , 1065 , 8901 , 9122 , true , 1074 ) ;
                    _ctx._cs .Add( 5371 , "MACARIO_SOLIS" , 1066 , 8901 , 9122 , true , 1186 ) ;
                    _ctx._cs .Add( 5373 , "Peru96" , 1067 , 8901 , 9122 , true , 1189 ) ;
                    _ctx._cs .Add( 5381 , "SIRGAS_ROU98" , 1068 , 8901 , 9122 , true , 1247 ) ;
                    _ctx._cs .Add( 5393 , "SIRGAS_ES2007_8" , 1069 , 8901 , 9122 , true , 1087 ) ;
                    _ctx._cs .Add( 5451 , "Ocotepeque_1935" , 1070 , 8901 , 9122 , true , 3876 ) ;
                    _ctx._cs .Add( 5464 , "Sibun_Gorge_1922" , 1071 , 8901 , 9122 , true , 3219 ) ;
                    _ctx._cs .Add( 5467 , "Panama_Colon_1911" , 1072 , 8901 , 9122 , true , 3290 ) ;
                    _ctx._cs .Add( 5489 , "RGAF09" , 1073 , 8901 , 9122 , true , 2824 ) ;
                    _ctx._cs .Add( 5524 , "Corrego_Alegre_1961" , 1074 , 8901 , 9122 , true , 3874 ) ;
                    _ctx._cs .Add( 5527 , "SAD69_96" , 1075 , 8901 , 9122 , true , 1053 ) ;
                    _ctx._cs .Add( 5546 , "PNG94" , 1076 , 8901 , 9122 , true , 1187 ) ;
                    _ctx._cs .Add( 5561 , "UCS_2000" , 1077 , 8901 , 9122 , true , 1242 ) ;
                    _ctx._cs .Add( 5593 , "FEH2010" , 1078 , 8901 , 9122 , true , 3889 ) ;
                    _ctx._cs .Add( 5681 , "DB_REF" , 1081 , 8901 , 9122 , true , 3339 ) ;
                    _ctx._cs .Add( 5886 , "TGD2005" , 1095 , 8901 , 9122 , true , 1234 ) ;
                    _ctx._cs .Add( 6135 , "CIGD11" , 1100 , 8901 , 9122 , true , 1063 ) ;
                    _ctx._cs .Add( 6207 , "Nepal_1981" , 1111 , 8901 , 9122 , true , 1171 ) ;
                    _ctx._cs .Add( 6311 , "CGRS93" , 1112 , 8901 , 9122 , true , 3236 ) ;
                    _ctx._cs .Add( 6318 , "NAD83_2011" , 1116 , 8901 , 9122 , true , 1511 ) ;
                    _ctx._cs .Add( 6322 , "NAD83_PA11" , 1117 , 8901 , 9122 , true , 4162 ) ;
                    _ctx._cs .Add( 6325 , "NAD83_MA11" , 1118 , 8901 , 9122 , true , 4167 ) ;
                    _ctx._cs .Add( 6365 , "Mexico_ITRF2008" , 1120 , 8901 , 9122 , true , 1160 ) ;
                    _ctx._cs .Add( 6668 , "JGD2011" , 1128 , 8901 , 9122 , true , 1129 ) ;
                    _ctx._cs .Add( 6706 , "RDN2008" , 1132 , 8901 , 9122 , true , 3343 ) ;
                    _ctx._cs .Add( 6783 , "NAD83_CORS96" , 1133 , 8901 , 9122 , true , 1511 ) ;
                    _ctx._cs .Add( 6881 , "Aden_1925" , 1135 , 8901 , 9122 , true , 1340 ) ;
                    _ctx._cs .Add( 6882 , "Bekaa_Valley_1920" , 1137 , 8901 , 9122 , true , 3269 ) ;
                    _ctx._cs .Add( 6883 , "Bioko" , 1136 , 8901 , 9122 , true , 4220 ) ;
                    _ctx._cs .Add( 6892 , "South_East_Island_1943" , 1138 , 8901 , 9122 , true , 4183 ) ;
                    _ctx._cs .Add( 6894 , "Gambia" , 1139 , 8901 , 9122 , true , 3250 ) ;
                    _ctx._cs .Add( 6980 , "IGD05" , 1143 , 8901 , 9122 , true , 1126 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 6983 , "IG05_Intermediate_CRS" , 1142 , 8901 , 9122 , true , 2603 ) ;
                    _ctx._cs .Add( 6987 , "IGD05_12" , 1145 , 8901 , 9122 , true , 1126 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 6990 , "IG05_12_Intermediate_CRS" , 1144 , 8901 , 9122 , true , 2603 ) ;
                    // The rows in this table that pass false for reversed are the _lon_lat ones.
                    // Each reuses the datum and area of a row that passes true, here RGSPM06.
                    // isMatching ignores the flag, so a component-only Prepare request returns
                    // whichever of the pair comes first in index order.
                    _ctx._cs .Add( 7035 , "RGSPM06_lon_lat" , 1038 , 8901 , 9122 , false , 1220 ) ;
                    _ctx._cs .Add( 7037 , "RGR92_lon_lat" , 6627 , 8901 , 9122 , false , 3902 ) ;
                    _ctx._cs .Add( 7039 , "RGM04_lon_lat" , 1036 , 8901 , 9122 , false , 1159 ) ;
                    _ctx._cs .Add( 7041 , "RGFG95_lon_lat" , 6624 , 8901 , 9122 , false , 1097 ) ;
                    _ctx._cs .Add( 7073 , "RGTAAF07" , 1113 , 8901 , 9122 , true , 4246 ) ;
                    _ctx._cs .Add( 7084 , "RGF93_v1_lon_lat" , 6171 , 8901 , 9122 , false , 1096 ) ;
                    _ctx._cs .Add( 7086 , "RGAF09_lon_lat" , 1073 , 8901 , 9122 , false , 2824 ) ;
                    // RGTAAF07_lon_lat is marked deprecated, while RGTAAF07_lon_lat_A on the next
                    // line has the same datum, area and flags without the mark. Both stay in the
                    // list.
                    _ctx._cs .Add( 7088 , "RGTAAF07_lon_lat" , 1113 , 8901 , 9122 , false , 4246 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 7133 , "RGTAAF07_lon_lat_A" , 1113 , 8901 , 9122 , false , 4246 ) ;
                    _ctx._cs .Add( 7136 , "IGD05_A" , 1114 , 8901 , 9122 , true , 1126 ) ;
                    _ctx._cs .Add( 7139 , "IGD05_12_A" , 1115 , 8901 , 9122 , true , 1126 ) ;
                    _ctx._cs .Add( 7373 , "ONGD14" , 1147 , 8901 , 9122 , true , 1183 ) ;
                    _ctx._cs .Add( 7683 , "GSK_2011" , 1159 , 8901 , 9122 , true , 1198 ) ;
                    _ctx._cs .Add( 7686 , "Kyrg_06" , 1160 , 8901 , 9122 , true , 1137 ) ;
                    _ctx._cs .Add( 7798 , "BGS2005" , 1167 , 8901 , 9122 , true , 1056 ) ;
        }
        /// <summary>
        /// Sixth EPSG table, covering codes 7844 to 9453. Rows use 8901, 9122 and true, apart from
        /// the two Ferro rows, which pass 8909, and RGWF96_lon_lat, which passes false.
        /// </summary>
        internal static void addEpsg6( ref  TEpsgContext _ctx  )
        {
                    _ctx._cs .Add( 7844 , "GDA2020" , 1168 , 8901 , 9122 , true , 4177 ) ;
                    _ctx._cs .Add( 7881 , "St_Helena_Tritan" , 1173 , 8901 , 9122 , true , 3183 ) ;
                    _ctx._cs .Add( 7886 , "SHGD2015" , 1174 , 8901 , 9122 , true , 3183 ) ;
                    _ctx._cs .Add( 8042 , "Gusterberg_Ferro" , 1188 , 8909 , 9122 , true , 4455 ) ;
                    _ctx._cs .Add( 8043 , "St_Stephen_Ferro" , 1189 , 8909 , 9122 , true , 4456 ) ;
                    _ctx._cs .Add( 8086 , "ISN2016" , 1187 , 8901 , 9122 , true , 1120 ) ;
                    // The NAD83_CSRS realisations from CSRS96 to v7 each have their own datum
                    // code, 1192 to 1198, so isMatching can tell them apart.
                    _ctx._cs .Add( 8232 , "NAD83_CSRS96" , 1192 , 8901 , 9122 , true , 1061 ) ;
                    _ctx._cs .Add( 8237 , "NAD83_CSRS_v2" , 1193 , 8901 , 9122 , true , 1061 ) ;
                    _ctx._cs .Add( 8240 , "NAD83_CSRS_v3" , 1194 , 8901 , 9122 , true , 1061 ) ;
                    _ctx._cs .Add( 8246 , "NAD83_CSRS_v4" , 1195 , 8901 , 9122 , true , 1061 ) ;
                    _ctx._cs .Add( 8249 , "NAD83_CSRS_v5" , 1196 , 8901 , 9122 , true , 1061 ) ;
                    _ctx._cs .Add( 8252 , "NAD83_CSRS_v6" , 1197 , 8901 , 9122 , true , 1061 ) ;
                    _ctx._cs .Add( 8255 , "NAD83_CSRS_v7" , 1198 , 8901 , 9122 , true , 1061 ) ;
                    _ctx._cs .Add( 8351 , "S_JTSK_JTSK03" , 1201 , 8901 , 9122 , true , 1211 ) ;
                    _ctx._cs .Add( 8427 , "Hong_Kong_Geodetic_CS" , 1209 , 8901 , 9122 , true , 1118 ) ;
                    _ctx._cs .Add( 8428 , "Macao_1920" , 1207 , 8901 , 9122 , true , 1147 ) ;
                    _ctx._cs .Add( 8431 , "Macao_2008" , 1208 , 8901 , 9122 , true , 1147 ) ;
                    // NAD83_FBN is deprecated and reuses datum 6152 from NAD83_HARN (4152);
                    // NAD83_FBN_A further down has its own datum 1211.
                    _ctx._cs .Add( 8449 , "NAD83_FBN" , 6152 , 8901 , 9122 , true , 4515 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 8545 , "NAD83_HARN_Corrected" , 1212 , 8901 , 9122 , true , 3634 ) ;
                    _ctx._cs .Add( 8685 , "SRB_ETRS89" , 1214 , 8901 , 9122 , true , 4543 ) ;
                    _ctx._cs .Add( 8694 , "Camacupa_2015" , 1217 , 8901 , 9122 , true , 1029 ) ;
                    _ctx._cs .Add( 8699 , "RSAO13" , 1220 , 8901 , 9122 , true , 1029 ) ;
                    _ctx._cs .Add( 8818 , "MTRF_2000" , 1218 , 8901 , 9122 , true , 1206 ) ;
                    _ctx._cs .Add( 8860 , "NAD83_FBN_A" , 1211 , 8901 , 9122 , true , 4515 ) ;
                    _ctx._cs .Add( 8888 , "WGS_84_Transit" , 1166 , 8901 , 9122 , true , 1262 ) ;
                    _ctx._cs .Add( 8900 , "RGWF96" , 1223 , 8901 , 9122 , true , 1255 ) ;
                    _ctx._cs .Add( 8902 , "RGWF96_lon_lat" , 1223 , 8901 , 9122 , false , 1255 ) ;
                    _ctx._cs .Add( 8907 , "CR_SIRGAS" , 1225 , 8901 , 9122 , true , 1074 ) ;
                    _ctx._cs .Add( 8949 , "SIRGAS_Chile_2010" , 1243 , 8901 , 9122 , true , 1066 ) ;
                    _ctx._cs .Add( 8972 , "SIRGAS_CON_DGF00P01" , 1227 , 8901 , 9122 , true , 4530 ) ;
                    _ctx._cs .Add( 8973 , "SIRGAS_CON_DGF01P01" , 1228 , 8901 , 9122 , true , 4530 ) ;
                    _ctx._cs .Add( 8974 , "SIRGAS_CON_DGF01P02" , 1229 , 8901 , 9122 , true , 4530 ) ;
                    _ctx._cs .Add( 8975 , "SIRGAS_CON_DGF02P01" , 1230 , 8901 , 9122 , true , 4530 ) ;
                    _ctx._cs .Add( 8976 , "SIRGAS_CON_DGF04P01" , 1231 , 8901 , 9122 , true , 4530 ) ;
                    _ctx._cs .Add( 8977 , "SIRGAS_CON_DGF05P01" , 1232 , 8901 , 9122 , true , 4530 ) ;
                    _ctx._cs .Add( 8978 , "SIRGAS_CON_DGF06P01" , 1233 , 8901 , 9122 , true , 4530 ) ;
                    _ctx._cs .Add( 8979 , "SIRGAS_CON_DGF07P01" , 1234 , 8901 , 9122 , true , 4530 ) ;
                    _ctx._cs .Add( 8980 , "SIRGAS_CON_DGF08P01" , 1235 , 8901 , 9122 , true , 4530 ) ;
                    _ctx._cs .Add( 8981 , "SIRGAS_CON_SIR09P01" , 1236 , 8901 , 9122 , true , 4530 ) ;
                    _ctx._cs .Add( 8982 , "SIRGAS_CON_SIR10P01" , 1237 , 8901 , 9122 , true , 4530 ) ;
                    _ctx._cs .Add( 8983 , "SIRGAS_CON_SIR11P01" , 1238 , 8901 , 9122 , true , 4530 ) ;
                    _ctx._cs .Add( 8984 , "SIRGAS_CON_SIR13P01" , 1239 , 8901 , 9122 , true , 4530 ) ;
                    _ctx._cs .Add( 8985 , "SIRGAS_CON_SIR14P01" , 1240 , 8901 , 9122 , true , 4530 ) ;
                    _ctx._cs .Add( 8986 , "SIRGAS_CON_SIR15P01" , 1241 , 8901 , 9122 , true , 4530 ) ;
                    _ctx._cs .Add( 8987 , "SIRGAS_CON_SIR17P01" , 1242 , 8901 , 9122 , true , 4530 ) ;
                    // The ITRF and IGS rows all share area 1262 but each has a distinct datum
                    // code. Among them, a component request is therefore decided by the datum
                    // alone.
                    _ctx._cs .Add( 8988 , "ITRF88" , 6647 , 8901 , 9122 , true , 1262 ) ;
                    _ctx._cs .Add( 8989 , "ITRF89" , 6648 , 8901 , 9122 , true , 1262 ) ;
                    _ctx._cs .Add( 8990 , "ITRF90" , 6649 , 8901 , 9122 , true , 1262 ) ;
                    _ctx._cs .Add( 8991 , "ITRF91" , 6650 , 8901 , 9122 , true , 1262 ) ;
                    _ctx._cs .Add( 8992 , "ITRF92" , 6651 , 8901 , 9122 , true , 1262 ) ;
                    _ctx._cs .Add( 8993 , "ITRF93" , 6652 , 8901 , 9122 , true , 1262 ) ;
                    _ctx._cs .Add( 8994 , "ITRF94" , 6653 , 8901 , 9122 , true , 1262 ) ;
                    _ctx._cs .Add( 8995 , "ITRF96" , 6654 , 8901 , 9122 , true , 1262 ) ;
                    _ctx._cs .Add( 8996 , "ITRF97" , 6655 , 8901 , 9122 , true , 1262 ) ;
                    _ctx._cs .Add( 8997 , "ITRF2000" , 6656 , 8901 , 9122 , true , 1262 ) ;
                    _ctx._cs .Add( 8998 , "ITRF2005" , 6896 , 8901 , 9122 , true , 1262 ) ;
                    // ITRF2008 and ITRF2014 use datum codes from the 1000 range. Matching compares
                    // only the numbers, so the range makes no difference to the search.
                    _ctx._cs .Add( 8999 , "ITRF2008" , 1061 , 8901 , 9122 , true , 1262 ) ;
                    _ctx._cs .Add( 9000 , "ITRF2014" , 1165 , 8901 , 9122 , true , 1262 ) ;
                    _ctx._cs .Add( 9003 , "IGS97" , 1244 , 8901 , 9122 , true , 1262 ) ;
                    _ctx._cs .Add( 9006 , "IGS00" , 1245 , 8901 , 9122 , true , 1262 ) ;
                    _ctx._cs .Add( 9009 , "IGb00" , 1246 , 8901 , 9122 , true , 1262 ) ;
                    _ctx._cs .Add( 9012 , "IGS05" , 1247 , 8901 , 9122 , true , 1262 ) ;
                    _ctx._cs .Add( 9014 , "IGS08" , 1141 , 8901 , 9122 , true , 1262 ) ;
                    _ctx._cs .Add( 9017 , "IGb08" , 1248 , 8901 , 9122 , true , 1262 ) ;
                    _ctx._cs .Add( 9019 , "IGS14" , 1191 , 8901 , 9122 , true , 1262 ) ;
                    _ctx._cs .Add( 9053 , "WGS_84_G730" , 1152 , 8901 , 9122 , true , 1262 ) ;
                    _ctx._cs .Add( 9054 , "WGS_84_G873" , 1153 , 8901 , 9122 , true , 1262 ) ;
                    _ctx._cs .Add( 9055 , "WGS_84_G1150" , 1154 , 8901 , 9122 , true , 1262 ) ;
                    _ctx._cs .Add( 9056 , "WGS_84_G1674" , 1155 , 8901 , 9122 , true , 1262 ) ;
                    _ctx._cs .Add( 9057 , "WGS_84_G1762" , 1156 , 8901 , 9122 , true , 1262 ) ;
                    _ctx._cs .Add( 9059 , "ETRF89" , 1178 , 8901 , 9122 , true , 1298 ) ;
                    _ctx._cs .Add( 9060 , "ETRF90" , 1179 , 8901 , 9122 , true , 1298 ) ;
                    _ctx._cs .Add( 9061 , "ETRF91" , 1180 , 8901 , 9122 , true , 1298 ) ;
                    _ctx._cs .Add( 9062 , "ETRF92" , 1181 , 8901 , 9122 , true , 1298 ) ;
                    _ctx._cs .Add( 9063 , "ETRF93" , 1182 , 8901 , 9122 , true , 1298 ) ;
                    _ctx._cs .Add( 9064 , "ETRF94" , 1183 , 8901 , 9122 , true , 1298 ) ;
                    _ctx._cs .Add( 9065 , "ETRF96" , 1184 , 8901 , 9122 , true , 1298 ) ;
                    _ctx._cs .Add( 9066 , "ETRF97" , 1185 , 8901 , 9122 , true , 1298 ) ;
                    _ctx._cs .Add( 9067 , "ETRF2000" , 1186 , 8901 , 9122 , true , 1298 ) ;
                    _ctx._cs .Add( 9068 , "ETRF2005" , 1204 , 8901 , 9122 , true , 1298 ) ;
                    _ctx._cs .Add( 9069 , "ETRF2014" , 1206 , 8901 , 9122 , true , 1298 ) ;
                    _ctx._cs .Add( 9072 , "NAD83_MARP00" , 1221 , 8901 , 9122 , true , 4167 ) ;
                    _ctx._cs .Add( 9075 , "NAD83_PACP00" , 1249 , 8901 , 9122 , true , 4162 ) ;
                    _ctx._cs .Add( 9140 , "KOSOVAREF01" , 1251 , 8901 , 9122 , true , 4542 ) ;
                    _ctx._cs .Add( 9148 , "SIRGAS_Chile_2013" , 1252 , 8901 , 9122 , true , 1066 ) ;
                    _ctx._cs .Add( 9153 , "SIRGAS_Chile_2016" , 1253 , 8901 , 9122 , true , 1066 ) ;
                    _ctx._cs .Add( 9184 , "SIRGAS_Chile" , 1254 , 8901 , 9122 , true , 1066 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 9248 , "Tapi_Aike" , 1257 , 8901 , 9122 , true , 4569 ) ;
                    _ctx._cs .Add( 9251 , "MMN" , 1258 , 8901 , 9122 , true , 2357 ) ;
                    _ctx._cs .Add( 9253 , "MMS" , 1259 , 8901 , 9122 , true , 2357 ) ;
                    _ctx._cs .Add( 9294 , "ONGD17" , 1263 , 8901 , 9122 , true , 1183 ) ;
                    _ctx._cs .Add( 9299 , "HS2_IRF" , 1264 , 8901 , 9122 , true , 4582 ) ;
                    _ctx._cs .Add( 9309 , "ATRF2014" , 1291 , 8901 , 9122 , true , 4177 ) ;
                    _ctx._cs .Add( 9333 , "KSA_GRF17" , 1268 , 8901 , 9122 , true , 1206 ) ;
                    _ctx._cs .Add( 9364 , "TPEN11_IRF" , 1266 , 8901 , 9122 , true , 4583 ) ;
                    _ctx._cs .Add( 9372 , "MML07_IRF" , 1271 , 8901 , 9122 , true , 4588 ) ;
                    _ctx._cs .Add( 9380 , "IGb14" , 1272 , 8901 , 9122 , true , 1262 ) ;
                    _ctx._cs .Add( 9384 , "AbInvA96_2020_IRF" , 1273 , 8901 , 9122 , true , 4589 ) ;
                    _ctx._cs .Add( 9403 , "PN68" , 1286 , 8901 , 9122 , true , 3873 ) ;
                    _ctx._cs .Add( 9453 , "GBK19_IRF" , 1289 , 8901 , 9122 , true , 4607 ) ;
        }
        /// <summary>
        /// Seventh EPSG table: the last ordinary rows, followed by the first of the _deg rows,
        /// whose codes are eight digits long.
        /// </summary>
        internal static void addEpsg7( ref  TEpsgContext _ctx  )
        {
                    _ctx._cs .Add( 9470 , "SRGI2013" , 1293 , 8901 , 9122 , true , 1122 ) ;
                    _ctx._cs .Add( 9474 , "PZ_90_02" , 1157 , 8901 , 9122 , true , 1262 ) ;
                    _ctx._cs .Add( 9475 , "PZ_90_11" , 1158 , 8901 , 9122 , true , 1262 ) ;
                    _ctx._cs .Add( 9547 , "LTF2004_G" , 1295 , 8901 , 9122 , true , 4613 ) ;
                    _ctx._cs .Add( 9696 , "REDGEOMIN" , 1304 , 8901 , 9122 , true , 1066 ) ;
                    _ctx._cs .Add( 9702 , "ETRF2000_PL" , 1305 , 8901 , 9122 , true , 1192 ) ;
                    _ctx._cs .Add( 9739 , "EOS21_IRF" , 1308 , 8901 , 9122 , true , 4620 ) ;
                    _ctx._cs .Add( 9755 , "WGS_84_G2139" , 1309 , 8901 , 9122 , true , 1262 ) ;
                    _ctx._cs .Add( 9758 , "ECML14_NB_IRF" , 1310 , 8901 , 9122 , true , 4621 ) ;
                    _ctx._cs .Add( 9763 , "EWR2_IRF" , 1311 , 8901 , 9122 , true , 4622 ) ;
                    // RGF93_v2 and RGF93_v2b each have a _lon_lat twin on the following line with
                    // the same datum and area and reversed set to false.
                    _ctx._cs .Add( 9777 , "RGF93_v2" , 1312 , 8901 , 9122 , true , 1096 ) ;
                    _ctx._cs .Add( 9779 , "RGF93_v2_lon_lat" , 1312 , 8901 , 9122 , false , 1096 ) ;
                    _ctx._cs .Add( 9782 , "RGF93_v2b" , 1313 , 8901 , 9122 , true , 1096 ) ;
                    _ctx._cs .Add( 9784 , "RGF93_v2b_lon_lat" , 1313 , 8901 , 9122 , false , 1096 ) ;
                    _ctx._cs .Add( 9866 , "MRH21_IRF" , 1314 , 8901 , 9122 , true , 4652 ) ;
                    _ctx._cs .Add( 9871 , "MOLDOR11_IRF" , 1315 , 8901 , 9122 , true , 4655 ) ;
                    // Each _deg row is marked deprecated and reuses a datum code that a four-digit
                    // row also uses. Its code reads as that datum code followed by the digits
                    // 6405, so datum 6120 gives 61206405. Prepare's scan skips only aliases, so a
                    // _deg row competes with its four-digit counterpart whenever the two also
                    // agree on prime meridian and units.
                    _ctx._cs .Add( 61206405 , "Greek_deg" , 6120 , 8901 , 9122 , true , 1106 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61216405 , "GGRS87_deg" , 6121 , 8901 , 9122 , true , 1106 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61226405 , "ATS77_deg" , 6122 , 8901 , 9122 , true , 1283 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61236405 , "KKJ_deg" , 6123 , 8901 , 9122 , true , 1095 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61246405 , "RT90_deg" , 6124 , 8901 , 9122 , true , 1225 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61266405 , "LKS94_ETRS89_deg" , 6126 , 8901 , 9122 , true , 1145 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61276405 , "Tete_deg" , 6127 , 8901 , 9122 , true , 1167 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61286405 , "Madzansua_deg" , 6128 , 8901 , 9122 , true , 1315 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61296405 , "Observatario_deg" , 6129 , 8901 , 9122 , true , 1329 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61306405 , "Moznet_deg" , 6130 , 8901 , 9122 , true , 1167 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61316405 , "Indian_1960_deg" , 6131 , 8901 , 9122 , true , 1302 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61326405 , "FD58_deg" , 6132 , 8901 , 9122 , true , 1300 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61336405 , "EST92_deg" , 6133 , 8901 , 9122 , true , 1090 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61346405 , "PDO_Survey_Datum_1993_deg" , 6134 , 8901 , 9122 , true , 1183 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61356405 , "Old_Hawaiian_deg" , 6135 , 8901 , 9122 , true , 1334 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61366405 , "St_Lawrence_Island_deg" , 6136 , 8901 , 9122 , true , 1332 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61376405 , "St_Paul_Island_deg" , 6137 , 8901 , 9122 , true , 1333 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61386405 , "St_George_Island_deg" , 6138 , 8901 , 9122 , true , 1331 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61396405 , "Puerto_Rico_deg" , 6139 , 8901 , 9122 , true , 1335 ) .MarkDeprecated( true ) ;
                    // NAD83_CSRS_deg is a third row on datum 6140, alongside 4140 and 4617.
                    _ctx._cs .Add( 61406405 , "NAD83_CSRS_deg" , 6140 , 8901 , 9122 , true , 2784 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61416405 , "Israel_deg" , 6141 , 8901 , 9122 , true , 2603 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61426405 , "Locodjo_1965_deg" , 6142 , 8901 , 9122 , true , 1075 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61436405 , "Abidjan_1987_deg" , 6143 , 8901 , 9122 , true , 1075 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61446405 , "Kalianpur_1937_deg" , 6144 , 8901 , 9122 , true , 1308 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61456405 , "Kalianpur_1962_deg" , 6145 , 8901 , 9122 , true , 1184 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61466405 , "Kalianpur_1975_deg" , 6146 , 8901 , 9122 , true , 1121 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61476405 , "Hanoi_1972_deg" , 6147 , 8901 , 9122 , true , 1252 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61486405 , "Hartebeesthoek94_deg" , 6148 , 8901 , 9122 , true , 1215 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61496405 , "CH1903_deg" , 6149 , 8901 , 9122 , true , 1286 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61506405 , "CH1903+_deg" , 6150 , 8901 , 9122 , true , 1286 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61516405 , "CHTRF95_deg" , 6151 , 8901 , 9122 , true , 1286 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61526405 , "NAD83_HARN_deg" , 6152 , 8901 , 9122 , true , 1337 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61536405 , "Rassadiran_deg" , 6153 , 8901 , 9122 , true , 1338 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61546405 , "ED50_ED77_deg" , 6154 , 8901 , 9122 , true , 1123 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61556405 , "Dabola_1981_deg" , 6155 , 8901 , 9122 , true , 1112 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61566405 , "S_JTSK_deg" , 6156 , 8901 , 9122 , true , 1306 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61576405 , "Mount_Dillon_deg" , 6157 , 8901 , 9122 , true , 1322 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61586405 , "Naparima_1955_deg" , 6158 , 8901 , 9122 , true , 1339 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61596405 , "ELD79_deg" , 6159 , 8901 , 9122 , true , 1143 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61606405 , "Chos_Malal_1914_deg" , 6160 , 8901 , 9122 , true , 1292 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61616405 , "Pampa_del_Castillo_deg" , 6161 , 8901 , 9122 , true , 1265 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61626405 , "Korean_1985_deg" , 6162 , 8901 , 9122 , true , 1135 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61636405 , "Yemen_NGN96_deg" , 6163 , 8901 , 9122 , true , 1257 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61646405 , "South_Yemen_deg" , 6164 , 8901 , 9122 , true , 1340 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61656405 , "Bissau_deg" , 6165 , 8901 , 9122 , true , 1113 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61666405 , "Korean_1995_deg" , 6166 , 8901 , 9122 , true , 1135 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61676405 , "NZGD2000_deg" , 6167 , 8901 , 9122 , true , 1175 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61686405 , "Accra_deg" , 6168 , 8901 , 9122 , true , 1104 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61696405 , "American_Samoa_1962_deg" , 6169 , 8901 , 9122 , true , 1027 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61706405 , "SIRGAS_deg" , 6170 , 8901 , 9122 , true , 1341 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61716405 , "RGF93_deg" , 6171 , 8901 , 9122 , true , 1096 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61736405 , "IRENET95_deg" , 6173 , 8901 , 9122 , true , 1305 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61746405 , "Sierra_Leone_1924_deg" , 6174 , 8901 , 9122 , true , 1342 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61756405 , "Sierra_Leone_1968_deg" , 6175 , 8901 , 9122 , true , 1209 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61766405 , "Australian_Antarctic_deg" , 6176 , 8901 , 9122 , true , 1278 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61786405 , "Pulkovo_1942_83_deg" , 6178 , 8901 , 9122 , true , 1343 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61796405 , "Pulkovo_1942_58_deg" , 6179 , 8901 , 9122 , true , 1192 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61806405 , "EST97_deg" , 6180 , 8901 , 9122 , true , 1090 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61816405 , "Luxembourg_1930_deg" , 6181 , 8901 , 9122 , true , 1146 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61826405 , "Azores_Occidental_1939_deg" , 6182 , 8901 , 9122 , true , 1344 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61836405 , "Azores_Central_1948_deg" , 6183 , 8901 , 9122 , true , 1301 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61846405 , "Azores_Oriental_1940_deg" , 6184 , 8901 , 9122 , true , 1345 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61886405 , "OSNI_1952_deg" , 6188 , 8901 , 9122 , true , 2530 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61896405 , "REGVEN_deg" , 6189 , 8901 , 9122 , true , 1251 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61906405 , "POSGAR_98_deg" , 6190 , 8901 , 9122 , true , 1033 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61916405 , "Albanian_1987_deg" , 6191 , 8901 , 9122 , true , 1025 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61926405 , "Douala_1948_deg" , 6192 , 8901 , 9122 , true , 1060 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61936405 , "Manoca_1962_deg" , 6193 , 8901 , 9122 , true , 1060 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61946405 , "Qornoq_1927_deg" , 6194 , 8901 , 9122 , true , 1107 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61956405 , "Scoresbysund_1952_deg" , 6195 , 8901 , 9122 , true , 2570 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61966405 , "Ammassalik_1958_deg" , 6196 , 8901 , 9122 , true , 2571 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61976405 , "Garoua_deg" , 6197 , 8901 , 9122 , true , 2590 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61986405 , "Kousseri_deg" , 6198 , 8901 , 9122 , true , 2591 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 61996405 , "Egypt_1930_deg" , 6199 , 8901 , 9122 , true , 1086 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62006405 , "Pulkovo_1995_deg" , 6200 , 8901 , 9122 , true , 1198 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62016405 , "Adindan_deg" , 6201 , 8901 , 9122 , true , 1271 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62026405 , "AGD66_deg" , 6202 , 8901 , 9122 , true , 1279 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62036405 , "AGD84_deg" , 6203 , 8901 , 9122 , true , 2576 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62046405 , "Ain_el_Abd_deg" , 6204 , 8901 , 9122 , true , 1272 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62056405 , "Afgooye_deg" , 6205 , 8901 , 9122 , true , 1214 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62066405 , "Agadez_deg" , 6206 , 8901 , 9122 , true , 1177 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62076405 , "Lisbon_deg" , 6207 , 8901 , 9122 , true , 1294 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62086405 , "Aratu_deg" , 6208 , 8901 , 9122 , true , 1274 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62096405 , "Arc_1950_deg" , 6209 , 8901 , 9122 , true , 1276 ) .MarkDeprecated( true ) ;
        }
        /// <summary>
        /// Eighth EPSG table, continuing the deprecated _deg rows from Arc_1960_deg to
        /// WGS_72BE_deg; every row passes 8901, 9122 and true.
        /// </summary>
        internal static void addEpsg8( ref  TEpsgContext _ctx  )
        {
                    _ctx._cs .Add( 62106405 , "Arc_1960_deg" , 6210 , 8901 , 9122 , true , 1277 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62116405 , "Batavia_deg" , 6211 , 8901 , 9122 , true , 1285 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62126405 , "Barbados_1938_deg" , 6212 , 8901 , 9122 , true , 1042 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62136405 , "Beduaram_deg" , 6213 , 8901 , 9122 , true , 2771 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62146405 , "Beijing_1954_deg" , 6214 , 8901 , 9122 , true , 1067 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62156405 , "Belge_1950_deg" , 6215 , 8901 , 9122 , true , 1347 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62166405 , "Bermuda_1957_deg" , 6216 , 8901 , 9122 , true , 1047 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62186405 , "Bogota_1975_deg" , 6218 , 8901 , 9122 , true , 1070 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62196405 , "Bukit_Rimpah_deg" , 6219 , 8901 , 9122 , true , 1287 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62206405 , "Camacupa_deg" , 6220 , 8901 , 9122 , true , 1288 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62216405 , "Campo_Inchauspe_deg" , 6221 , 8901 , 9122 , true , 1033 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62226405 , "Cape_deg" , 6222 , 8901 , 9122 , true , 1290 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62236405 , "Carthage_deg" , 6223 , 8901 , 9122 , true , 1236 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62246405 , "Chua_deg" , 6224 , 8901 , 9122 , true , 1053 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62256405 , "Corrego_Alegre_deg" , 6225 , 8901 , 9122 , true , 1293 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62276405 , "Deir_ez_Zor_deg" , 6227 , 8901 , 9122 , true , 1623 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62296405 , "Egypt_1907_deg" , 6229 , 8901 , 9122 , true , 1086 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62306405 , "ED50_deg" , 6230 , 8901 , 9122 , true , 1296 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62316405 , "ED87_deg" , 6231 , 8901 , 9122 , true , 1297 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62326405 , "Fahud_deg" , 6232 , 8901 , 9122 , true , 1183 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62336405 , "Gandajika_1970_deg" , 6233 , 8901 , 9122 , true , 1152 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62366405 , "Hu_Tzu_Shan_deg" , 6236 , 8901 , 9122 , true , 1228 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62376405 , "HD72_deg" , 6237 , 8901 , 9122 , true , 1119 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62386405 , "ID74_deg" , 6238 , 8901 , 9122 , true , 1122 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62396405 , "Indian_1954_deg" , 6239 , 8901 , 9122 , true , 1304 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62406405 , "Indian_1975_deg" , 6240 , 8901 , 9122 , true , 1231 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62416405 , "Jamaica_1875_deg" , 6241 , 8901 , 9122 , true , 1128 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62426405 , "JAD69_deg" , 6242 , 8901 , 9122 , true , 1128 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62436405 , "Kalianpur_1880_deg" , 6243 , 8901 , 9122 , true , 1307 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62446405 , "Kandawala_deg" , 6244 , 8901 , 9122 , true , 1218 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62456405 , "Kertau_deg" , 6245 , 8901 , 9122 , true , 1309 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62466405 , "KOC_deg" , 6246 , 8901 , 9122 , true , 1136 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62476405 , "La_Canoa_deg" , 6247 , 8901 , 9122 , true , 1251 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62486405 , "PSAD56_deg" , 6248 , 8901 , 9122 , true , 1348 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62496405 , "Lake_deg" , 6249 , 8901 , 9122 , true , 1312 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62506405 , "Leigon_deg" , 6250 , 8901 , 9122 , true , 1104 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62516405 , "Liberia_1964_deg" , 6251 , 8901 , 9122 , true , 1142 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62526405 , "Lome_deg" , 6252 , 8901 , 9122 , true , 1232 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62536405 , "Luzon_1911_deg" , 6253 , 8901 , 9122 , true , 1190 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62546405 , "Hito_XVIII_1963_deg" , 6254 , 8901 , 9122 , true , 1303 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62556405 , "Herat_North_deg" , 6255 , 8901 , 9122 , true , 1024 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62566405 , "Mahe_1971_deg" , 6256 , 8901 , 9122 , true , 1208 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62576405 , "Makassar_deg" , 6257 , 8901 , 9122 , true , 1316 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62586405 , "ETRS89_deg" , 6258 , 8901 , 9122 , true , 1298 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62596405 , "Malongo_1987_deg" , 6259 , 8901 , 9122 , true , 1317 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62616405 , "Merchich_deg" , 6261 , 8901 , 9122 , true , 1166 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62626405 , "Massawa_deg" , 6262 , 8901 , 9122 , true , 1089 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62636405 , "Minna_deg" , 6263 , 8901 , 9122 , true , 1178 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62646405 , "Mhast_deg" , 6264 , 8901 , 9122 , true , 1318 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62656405 , "Monte_Mario_deg" , 6265 , 8901 , 9122 , true , 1127 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62666405 , "M_poraloko_deg" , 6266 , 8901 , 9122 , true , 1100 ) .MarkDeprecated( true ) ;
                    // NAD27_deg shares datum 6267, area and flags with NAD27 (4267), so only the
                    // code and the name tell them apart.
                    _ctx._cs .Add( 62676405 , "NAD27_deg" , 6267 , 8901 , 9122 , true , 1349 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62686405 , "NAD27_Renteno_deg" , 6268 , 8901 , 9122 , true , 1391 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62696405 , "NAD83_deg" , 6269 , 8901 , 9122 , true , 1350 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62706405 , "Nahrwan_1967_deg" , 6270 , 8901 , 9122 , true , 1351 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62716405 , "Naparima_1972_deg" , 6271 , 8901 , 9122 , true , 1322 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62726405 , "NZGD49_deg" , 6272 , 8901 , 9122 , true , 1175 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62736405 , "NGO_1948_deg" , 6273 , 8901 , 9122 , true , 1352 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62746405 , "Datum_73_deg" , 6274 , 8901 , 9122 , true , 1294 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62756405 , "NTF_deg" , 6275 , 8901 , 9122 , true , 1353 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62766405 , "NSWC_9Z_2_deg" , 6276 , 8901 , 9122 , true , 1262 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62776405 , "OSGB_1936_deg" , 6277 , 8901 , 9122 , true , 1264 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62786405 , "OSGB70_deg" , 6278 , 8901 , 9122 , true , 1264 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62796405 , "OS_SN_80_deg" , 6279 , 8901 , 9122 , true , 1354 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62806405 , "Padang_deg" , 6280 , 8901 , 9122 , true , 1355 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62816405 , "Palestine_1923_deg" , 6281 , 8901 , 9122 , true , 1356 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62826405 , "Pointe_Noire_deg" , 6282 , 8901 , 9122 , true , 1072 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62836405 , "GDA94_deg" , 6283 , 8901 , 9122 , true , 1036 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62846405 , "Pulkovo_1942_deg" , 6284 , 8901 , 9122 , true , 1357 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62856405 , "Qatar_1974_deg" , 6285 , 8901 , 9122 , true , 1346 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62866405 , "Qatar_1948_deg" , 6286 , 8901 , 9122 , true , 1346 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62886405 , "Loma_Quintana_deg" , 6288 , 8901 , 9122 , true , 1313 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62896405 , "Amersfoort_deg" , 6289 , 8901 , 9122 , true , 1275 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62926405 , "Sapper_Hill_1943_deg" , 6292 , 8901 , 9122 , true , 1092 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62936405 , "Schwarzeck_deg" , 6293 , 8901 , 9122 , true , 1169 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62956405 , "Serindung_deg" , 6295 , 8901 , 9122 , true , 1360 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62976405 , "Tananarive_deg" , 6297 , 8901 , 9122 , true , 1149 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62986405 , "Timbalai_1948_deg" , 6298 , 8901 , 9122 , true , 1362 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 62996405 , "TM65_deg" , 6299 , 8901 , 9122 , true , 1125 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 63006405 , "TM75_deg" , 6300 , 8901 , 9122 , true , 1305 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 63016405 , "Tokyo_deg" , 6301 , 8901 , 9122 , true , 1364 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 63026405 , "Trinidad_1903_deg" , 6302 , 8901 , 9122 , true , 1322 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 63036405 , "TC_1948_deg" , 6303 , 8901 , 9122 , true , 1363 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 63046405 , "Voirol_1875_deg" , 6304 , 8901 , 9122 , true , 1365 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 63066405 , "Bern_1938_deg" , 6306 , 8901 , 9122 , true , 1286 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 63076405 , "Nord_Sahara_1959_deg" , 6307 , 8901 , 9122 , true , 1366 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 63086405 , "RT38_deg" , 6308 , 8901 , 9122 , true , 1225 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 63096405 , "Yacare_deg" , 6309 , 8901 , 9122 , true , 1247 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 63106405 , "Yoff_deg" , 6310 , 8901 , 9122 , true , 1207 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 63116405 , "Zanderij_deg" , 6311 , 8901 , 9122 , true , 1222 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 63126405 , "MGI_deg" , 6312 , 8901 , 9122 , true , 1321 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 63136405 , "Belge_1972_deg" , 6313 , 8901 , 9122 , true , 1347 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 63146405 , "DHDN_deg" , 6314 , 8901 , 9122 , true , 1295 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 63156405 , "Conakry_1905_deg" , 6315 , 8901 , 9122 , true , 1112 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 63166405 , "Dealul_Piscului_1933_deg" , 6316 , 8901 , 9122 , true , 1197 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 63176405 , "Dealul_Piscului_1970_deg" , 6317 , 8901 , 9122 , true , 1197 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 63186405 , "NGN_deg" , 6318 , 8901 , 9122 , true , 1136 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 63196405 , "KUDAMS_deg" , 6319 , 8901 , 9122 , true , 1310 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 63226405 , "WGS_72_deg" , 6322 , 8901 , 9122 , true , 1262 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 63246405 , "WGS_72BE_deg" , 6324 , 8901 , 9122 , true , 1262 ) .MarkDeprecated( true ) ;
        }
        /// <summary>
        /// Ninth and last EPSG table, finishing the _deg rows. Its final rows carry the non-8901
        /// prime meridians of their four-digit counterparts.
        /// </summary>
        internal static void addEpsg9( ref  TEpsgContext _ctx  )
        {
                    // WGS_84_deg has the same datum 6326, prime meridian, units, flag and area as
                    // WGS_84 (4326).
                    _ctx._cs .Add( 63266405 , "WGS_84_deg" , 6326 , 8901 , 9122 , true , 1262 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66006405 , "Anguilla_1957_deg" , 6600 , 8901 , 9122 , true , 1030 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66016405 , "Antigua_1943_deg" , 6601 , 8901 , 9122 , true , 1273 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66026405 , "Dominica_1945_deg" , 6602 , 8901 , 9122 , true , 1082 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66036405 , "Grenada_1953_deg" , 6603 , 8901 , 9122 , true , 1551 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66046405 , "Montserrat_1958_deg" , 6604 , 8901 , 9122 , true , 1165 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66056405 , "St_Kitts_1955_deg" , 6605 , 8901 , 9122 , true , 1200 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66066405 , "St_Lucia_1955_deg" , 6606 , 8901 , 9122 , true , 1201 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66076405 , "St_Vincent_1945_deg" , 6607 , 8901 , 9122 , true , 1202 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66086405 , "NAD27_76_deg" , 6608 , 8901 , 9122 , true , 1367 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66096405 , "NAD27_CGQ77_deg" , 6609 , 8901 , 9122 , true , 1368 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66106405 , "Xian_1980_deg" , 6610 , 8901 , 9122 , true , 1067 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66116405 , "Hong_Kong_1980_deg" , 6611 , 8901 , 9122 , true , 1118 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66126405 , "JGD2000_deg" , 6612 , 8901 , 9122 , true , 1129 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66136405 , "Segara_deg" , 6613 , 8901 , 9122 , true , 1360 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66146405 , "QND95_deg" , 6614 , 8901 , 9122 , true , 1346 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66156405 , "Porto_Santo_deg" , 6615 , 8901 , 9122 , true , 1314 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66166405 , "Selvagem_Grande_deg" , 6616 , 8901 , 9122 , true , 2779 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66186405 , "SAD69_deg" , 6618 , 8901 , 9122 , true , 1358 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66196405 , "SWEREF99_deg" , 6619 , 8901 , 9122 , true , 1225 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66206405 , "Point_58_deg" , 6620 , 8901 , 9122 , true , 2790 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66216405 , "Fort_Marigot_deg" , 6621 , 8901 , 9122 , true , 2828 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66226405 , "Sainte_Anne_deg" , 6622 , 8901 , 9122 , true , 2829 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66236405 , "CSG67_deg" , 6623 , 8901 , 9122 , true , 1097 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66246405 , "RGFG95_deg" , 6624 , 8901 , 9122 , true , 1097 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66256405 , "Fort_Desaix_deg" , 6625 , 8901 , 9122 , true , 1156 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66266405 , "Piton_des_Neiges_deg" , 6626 , 8901 , 9122 , true , 1196 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66276405 , "RGR92_deg" , 6627 , 8901 , 9122 , true , 1196 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66286405 , "Tahiti_deg" , 6628 , 8901 , 9122 , true , 2811 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66296405 , "Tahaa_deg" , 6629 , 8901 , 9122 , true , 2812 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66306405 , "IGN72_Nuku_Hiva_deg" , 6630 , 8901 , 9122 , true , 2810 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66316405 , "K0_1949_deg" , 6631 , 8901 , 9122 , true , 2816 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66326405 , "Combani_1950_deg" , 6632 , 8901 , 9122 , true , 1159 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66336405 , "IGN56_Lifou_deg" , 6633 , 8901 , 9122 , true , 2814 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66346405 , "IGN72_Grande_Terre_deg" , 6634 , 8901 , 9122 , true , 2822 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66356405 , "ST87_Ouvea_deg" , 6635 , 8901 , 9122 , true , 2813 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66366405 , "Petrels_1972_deg" , 6636 , 8901 , 9122 , true , 2817 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66376405 , "Perroud_1950_deg" , 6637 , 8901 , 9122 , true , 2818 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66386405 , "Saint_Pierre_et_Miquelon_1950_deg" , 6638 , 8901 , 9122 , true , 1220 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66396405 , "MOP78_deg" , 6639 , 8901 , 9122 , true , 2815 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66406405 , "RRAF_1991_deg" , 6640 , 8901 , 9122 , true , 2824 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66416405 , "IGN53_Mare_deg" , 6641 , 8901 , 9122 , true , 2819 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66426405 , "ST84_Ile_des_Pins_deg" , 6642 , 8901 , 9122 , true , 2820 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66436405 , "ST71_Belep_deg" , 6643 , 8901 , 9122 , true , 2821 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66446405 , "NEA74_Noumea_deg" , 6644 , 8901 , 9122 , true , 2823 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66456405 , "RGNC_1991_deg" , 6645 , 8901 , 9122 , true , 1174 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66466405 , "Grand_Comoros_deg" , 6646 , 8901 , 9122 , true , 1071 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66576405 , "Reykjavik_1900_deg" , 6657 , 8901 , 9122 , true , 1120 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66586405 , "Hjorsey_1955_deg" , 6658 , 8901 , 9122 , true , 1120 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66596405 , "ISN93_deg" , 6659 , 8901 , 9122 , true , 1120 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66606405 , "Helle_1954_deg" , 6660 , 8901 , 9122 , true , 2869 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66616405 , "LKS92_deg" , 6661 , 8901 , 9122 , true , 1139 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66636405 , "Porto_Santo_1995_deg" , 6663 , 8901 , 9122 , true , 1314 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66646405 , "Azores_Oriental_1995_deg" , 6664 , 8901 , 9122 , true , 1345 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66656405 , "Azores_Central_1995_deg" , 6665 , 8901 , 9122 , true , 1301 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66666405 , "Lisbon_1890_deg" , 6666 , 8901 , 9122 , true , 1294 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 66676405 , "IKBD_92_deg" , 6667 , 8901 , 9122 , true , 2876 ) .MarkDeprecated( true ) ;
                    // These _deg rows keep the prime meridian code of the matching four-digit row;
                    // Bern_1898_Bern uses 8907 in both. They therefore still compete with that row
                    // in a component-only search.
                    _ctx._cs .Add( 68016405 , "Bern_1898_Bern_deg" , 6801 , 8907 , 9122 , true , 1286 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 68026405 , "Bogota_1975_Bogota_deg" , 6802 , 8904 , 9122 , true , 1070 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 68036405 , "Lisbon_Lisbon_deg" , 6803 , 8902 , 9122 , true , 1294 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 68046405 , "Makassar_Jakarta_deg" , 6804 , 8908 , 9122 , true , 1316 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 68056405 , "MGI_Ferro_deg" , 6805 , 8909 , 9122 , true , 1321 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 68066405 , "Monte_Mario_Rome_deg" , 6806 , 8906 , 9122 , true , 1127 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 68086405 , "Padang_Jakarta_deg" , 6808 , 8908 , 9122 , true , 1355 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 68096405 , "Belge_1950_Brussels_deg" , 6809 , 8910 , 9122 , true , 1347 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 68136405 , "Batavia_Jakarta_deg" , 6813 , 8908 , 9122 , true , 1285 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 68146405 , "RT38_Stockholm_deg" , 6814 , 8911 , 9122 , true , 1225 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 68156405 , "Greek_Athens_deg" , 6815 , 8912 , 9122 , true , 1106 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 68186405 , "S_JTSK_Ferro_deg" , 6818 , 8909 , 9122 , true , 1306 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 68206405 , "Segara_Jakarta_deg" , 6820 , 8908 , 9122 , true , 1285 ) .MarkDeprecated( true ) ;
                    _ctx._cs .Add( 69036405 , "Madrid_1870_Madrid_deg" , 6903 , 8905 , 9122 , true , 1217 ) .MarkDeprecated( true ) ;
        }
        /// <summary>
        /// Runs the Esri table with its own context struct. Init calls it after initEpsg and
        /// initAliases, so every alias target it names is already loaded.
        /// </summary>
        internal void initEsri( DRAROVEL_CSGeographicCoordinateSystemList _list )
        {
              var l_g = default(TEsriContext) ;
              l_g._cs = _list ;
              DRAROVEL_CSGeographicCoordinateSystemList.addEsri( ref  l_g ) ;
       }
        /// <summary>
        /// Runs the name-alias table with its own context struct; Init calls it between the EPSG
        /// tables and the Esri table.
        /// </summary>
        internal void initAliases(DRAROVEL_CSGeographicCoordinateSystemList _list)
        {
              var l_g = default(TAliasContext) ;
              l_g._cs = _list ;
              DRAROVEL_CSGeographicCoordinateSystemList.addAliases( ref  l_g ) ;
       }
        /// <summary>
        /// Registers extra names for codes the EPSG tables add. Every call passes -1 as its own
        /// code, then a name and a target code. Each target here is a code that addEpsg1 to
        /// addEpsg5 creates, so it is already in the list when initAliases runs.
        /// </summary>
        internal static void addAliases( ref  TAliasContext _ctx  )
        {
               // Three names point to 4326 and two to 4322; one target can carry several names.
               _ctx._cs .AddAlias( -1 , "WGS_1984" , 4326 ) ;
               _ctx._cs .AddAlias( -1 , "WGS84" , 4326 ) ;
               _ctx._cs .AddAlias( -1 , "CRS84" , 4326 ) ;
               _ctx._cs .AddAlias( -1 , "WGS72" , 4322 ) ;
               _ctx._cs .AddAlias( -1 , "CRS27" , 4267 ) ;
               _ctx._cs .AddAlias( -1 , "CRS83" , 4269 ) ;
               _ctx._cs .AddAlias( -1 , "South_American_Datum_1969" , 4618 ) ;
               _ctx._cs .AddAlias( -1 , "GGRS_1987" , 4121 ) ;
               _ctx._cs .AddAlias( -1 , "North_American_1983_HARN" , 4152 ) ;
               _ctx._cs .AddAlias( -1 , "European_1950_ED77" , 4154 ) ;
               _ctx._cs .AddAlias( -1 , "European_Libyan_Datum_1979" , 4159 ) ;
               _ctx._cs .AddAlias( -1 , "New_Zealand_1949" , 4272 ) ;
               _ctx._cs .AddAlias( -1 , "Australian_1966" , 4202 ) ;
               _ctx._cs .AddAlias( -1 , "Australian_1984" , 4203 ) ;
               _ctx._cs .AddAlias( -1 , "Ain_el_Abd_1970" , 4204 ) ;
               _ctx._cs .AddAlias( -1 , "Bogota" , 4218 ) ;
               _ctx._cs .AddAlias( -1 , "European_1950" , 4230 ) ;
               _ctx._cs .AddAlias( -1 , "Kertau" , 4245 ) ;
               _ctx._cs .AddAlias( -1 , "Provisional_S_American_1956" , 4248 ) ;
               _ctx._cs .AddAlias( -1 , "ETRS_1989" , 4258 ) ;
               _ctx._cs .AddAlias( -1 , "Mporaloko" , 4266 ) ;
               _ctx._cs .AddAlias( -1 , "North_American_1927" , 4267 ) ;
               _ctx._cs .AddAlias( -1 , "North_American_1983" , 4269 ) ;
               _ctx._cs .AddAlias( -1 , "New_Zealand_1949" , 4272 ) ;
               _ctx._cs .AddAlias( -1 , "GDA_1994" , 4283 ) ;
               _ctx._cs .AddAlias( -1 , "South_American_1969" , 4291 ) ;
               _ctx._cs .AddAlias( -1 , "Tananarive_1925" , 4297 ) ;
               _ctx._cs .AddAlias( -1 , "Deutsches_Hauptdreiecksnetz" , 4314 ) ;
               _ctx._cs .AddAlias( -1 , "WGS_1972" , 4322 ) ;
               _ctx._cs .AddAlias( -1 , "WGS_1972_BE" , 4324 ) ;
               _ctx._cs .AddAlias( -1 , "NAD_1927_Definition_1976" , 4608 ) ;
               _ctx._cs .AddAlias( -1 , "NAD_1927_CGQ77" , 4609 ) ;
               _ctx._cs .AddAlias( -1 , "JGD_2000" , 4612 ) ;
               _ctx._cs .AddAlias( -1 , "ISN_1993" , 4659 ) ;
               _ctx._cs .AddAlias( -1 , "LKS_1992" , 4661 ) ;
               _ctx._cs .AddAlias( -1 , "LKS_1994" , 4669 ) ;
               _ctx._cs .AddAlias( -1 , "PRS_1992" , 4683 ) ;
               _ctx._cs .AddAlias( -1 , "FD_1954" , 4741 ) ;
               // The slash spellings RD/83 and PD/83 are registered here, while the table rows
               // themselves are named RD_83 and PD_83.
               _ctx._cs .AddAlias( -1 , "RD/83" , 4745 ) ;
               _ctx._cs .AddAlias( -1 , "PD/83" , 4746 ) ;
               _ctx._cs .AddAlias( -1 , "RGNC_1991_93" , 4749 ) ;
               _ctx._cs .AddAlias( -1 , "DGN_1995" , 4755 ) ;
               _ctx._cs .AddAlias( -1 , "JAD_2001" , 4758 ) ;
               // The hyphenated RGNC_1991-93 and the underscored RGNC_1991_93 both target 4749,
               // whose own row is named RGNC91_93.
               _ctx._cs .AddAlias( -1 , "RGNC_1991-93" , 4749 ) ;
        }
        /// <summary>
        /// Context for addAliases, holding only the list the aliases are registered on.
        /// </summary>
        internal struct TAliasContext
        {
              /// <summary>
              /// The list that receives every AddAlias call in addAliases.
              /// </summary>
              public DRAROVEL_CSGeographicCoordinateSystemList _cs ;
        }
        /// <summary>
        /// Context for the nine addEpsg tables, holding only the target list.
        /// </summary>
        internal struct TEpsgContext
        {
              /// <summary>
              /// The list that receives every Add call in the EPSG tables.
              /// </summary>
              public DRAROVEL_CSGeographicCoordinateSystemList _cs ;
        }
        /// <summary>
        /// Working state of one Prepare call. It is created as a local struct value and passed by
        /// ref to the helpers, so their changes, such as the replacement name in addCustom, reach
        /// the caller's copy.
        /// </summary>
        internal struct TPrepareContext
        {
              /// <summary>
              /// Datum code after normalisation through the global datum list; compared with each
              /// candidate's Datum.EPSG.
              /// </summary>
              public int datum ;
              /// <summary>
              /// Prime meridian code after normalisation; compared with each candidate's
              /// PrimeMeridian.EPSG.
              /// </summary>
              public int prime_meridian ;
              /// <summary>
              /// Units code after normalisation; compared with each candidate's Units.EPSG.
              /// </summary>
              public int units ;
              /// <summary>
              /// The list being searched; candidateAt indexes it and addCustom appends to it.
              /// </summary>
              public DRAROVEL_CSGeographicCoordinateSystemList gt ;
              /// <summary>
              /// Current scan position, from 0 to Count - 1; candidateAt reads the element at this
              /// index.
              /// </summary>
              public int i ;
              /// <summary>
              /// Canonical name from CanonicalWKT, used for the name lookups and replaced by
              /// Custom_GCS in addCustom when empty.
              /// </summary>
              public string wkt ;
              /// <summary>
              /// Caller's reversed flag, used only when addCustom creates an entry.
              /// </summary>
              public bool _reversed ;
              /// <summary>
              /// Caller's area code, likewise used only when addCustom creates an entry.
              /// </summary>
              public int _area ;
        }
        /// <summary>
        /// Context for addEsri, holding only the target list.
        /// </summary>
        internal struct TEsriContext
        {
              /// <summary>
              /// The list that receives both the Add and the AddAlias calls in addEsri.
              /// </summary>
              public DRAROVEL_CSGeographicCoordinateSystemList _cs ;
        }
    }
}
