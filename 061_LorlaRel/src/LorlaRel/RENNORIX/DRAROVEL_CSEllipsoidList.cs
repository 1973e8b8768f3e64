//=============================================================================
//
// Ellipsoid database
//
//=============================================================================

namespace LorlaRel.RENNORIX
{
    //##############################################################################
    //                       class DRAROVEL_CSEllipsoidList
    //##############################################################################

  public class DRAROVEL_CSEllipsoidList : DRAROVEL_CSAbstractList
  {
    #region local types

    /// <summary>
    /// Carries Prepare's requested values (semi-major axis, inverse flattening, canonical WKT and
    /// the list itself) into the static helpers LCheckEllipsoid, LGetEL and CreateEL. They receive
    /// it by ref, so when CreateEL substitutes a default name, Prepare's copy sees the change.
    /// </summary>
    internal struct localTypePrepare
    {
      /// <summary>
      /// A requested value of exactly 1.0 is treated by LCheckEllipsoid as matching a stored
      /// inverse flattening of 0.0, the value the sphere entries are given in LAheadDefinition0.
      /// </summary>
      public double _inv_flattering;
      public double _semi_major ;
      /// <summary>
      /// The list that LGetEL reads by index and that CreateEL appends a new ellipsoid to.
      /// </summary>
      public DRAROVEL_CSEllipsoidList lSelf;
      /// <summary>
      /// Holds the CanonicalWKT form of the requested name. CreateEL replaces an empty value with
      /// "Custom_Spheroid".
      /// </summary>
      public string wkt            ;
    }

    /// <summary>
    /// Wraps the list so the static LAheadDefinition1 and LAheadDefinition3 can call Add, AddAlias
    /// and Alias on it.
    /// </summary>
    internal struct localTypeD
    {
      public DRAROVEL_CSEllipsoidList _cs;
    }

    /// <summary>
    /// Wraps the list for the static LAheadDefinition0.
    /// </summary>
    internal struct localTypeA
    {
      public DRAROVEL_CSEllipsoidList _cs;
    }

    #endregion //--local types

        /// <summary>
        /// Reads the base entry under the lock and casts it with "as", so an entry of another type
        /// comes back as null rather than throwing.
        /// </summary>
        protected internal DRAROVEL_CSEllipsoid fget_Ellipsoid( int _idx )
        {
			LockThread() ;
			try
			{
			  return base[_idx] as DRAROVEL_CSEllipsoid;
			}
			finally
			{
			  UnlockThread() ;
			}
		}

    /// <summary>
    /// Passes the name through uniqueWkt together with the code, appends the new ellipsoid and
    /// returns it, so callers can chain MarkDeprecated as LAheadDefinition0 does.
    /// </summary>
    public virtual DRAROVEL_CSEllipsoid Add( int _epsg,
                                         string _wkt,
                                         double _semi_major,
                                         double _inv_flattering
                                       )
    {
		  LockThread() ;
		  try
      {
        var result = new DRAROVEL_CSEllipsoid( _epsg,
                                           uniqueWkt( _epsg, _wkt ),
                                           _semi_major,
                                           _inv_flattering
                                         );
        base.Add( result );
        return result;
      }
      finally
      {
        UnlockThread() ;
      }
    }

    /// <summary>
    /// Builds a temporary candidate and hands it to base.Fix, returning whatever base.Fix gives
    /// back. The candidate is released in the inner finally whether base.Fix returns or throws.
    /// </summary>
    public virtual DRAROVEL_CSEllipsoid Fix( int _epsg,
                                         string _wkt,
                                         double _semi_major,
                                         double _inv_flattering
                                       )
    {
		  LockThread() ;
		  try
      {
        DRAROVEL_CSEllipsoid ellipsoid = new DRAROVEL_CSEllipsoid( _epsg,
                                                           uniqueWkt( _epsg, _wkt ),
                                                           _semi_major,
                                                           _inv_flattering
                                                         ) ;
        try
        {
          return base.Fix( ellipsoid ) as DRAROVEL_CSEllipsoid;
        }
        finally
        {
          object obj = ellipsoid ;
          LorlaRel.RTL.__Global.FreeObject( ref obj );
        }
      }
      finally
      {
        UnlockThread() ;
      }
    }
    /// <summary>
    /// Found an existing Ellipsoid that matches the specified parameters.
    /// If nothing found then a new Ellipsoid is defined.
    /// If property EPSG currently exist it will be returned regardless of other
    /// params.
    /// </summary>
    /// <param name="_epsg">EPSG code</param>
    /// <param name="_wkt">WKT definition</param>
    /// <param name="_semi_major">radius of the major axis</param>
    /// <param name="_inv_flattering">inverse of flattering</param>
    /// <returns>if exists or new ellipsoid</returns>
    public virtual DRAROVEL_CSEllipsoid Prepare( int _epsg,
                                             string _wkt,
                                             double _semi_major,
                                             double _inv_flattering
                                           )
    {
		  // Looks up a candidate by EPSG code and then by canonical WKT, and keeps it if its
		  // parameters match. Otherwise it scans for any entry with matching parameters, then
		  // falls back to the code, and finally creates a new entry. For example, Prepare(0, "",
		  // 6378137.0, 298.257223563) skips both lookups. In the scan, GRS_1980 differs in inverse
		  // flattening by about 1.5e-6, which exceeds the 1e-6 tolerance, so WGS_84 (7030) is the
		  // first match.
		  LockThread() ;
		  try
      {
        bool el_found ;
        DRAROVEL_CSEllipsoid el  ;

        localTypePrepare _el =
          new localTypePrepare
          {
            _semi_major     = _semi_major    ,
            _inv_flattering = _inv_flattering,
            lSelf           = this           ,
          } ;

        // The canonical form is used for the WKT lookup and as the name of a created ellipsoid.
        // The emptiness test below checks the raw argument instead.
        _el.wkt = __Global.CanonicalWKT( _wkt ) ;

        el_found = true ;
        el       = null ;

        // Codes of zero or below, such as the -1 used for custom entries, skip the code lookup.
        if ( _epsg > 0 )
          el = ByEPSG( _epsg ) ;

        if ( !LorlaRel.RTL.__Global.IsStringEmpty( _wkt )
           && ( el == null )
           )
          el = ByWKT( _el.wkt ) ;

        // el_found ends up true when no candidate was found or its parameters differ, which
        // triggers the scan. It is false only when a looked-up candidate already matches, in which
        // case the candidate is returned as is.
        if ( el != null )
        {
          if ( !LCheckEllipsoid( ref _el, el ) )
            el_found = true ;
          else
            el_found = false ;
        }

        if ( el_found )
        {
          // The scan starts at index 1, so the first entry (CGCS2000 after Init) is never matched
          // by its parameters.
          for ( int i = 1 ; i < Count() ; i++ )
          {
            // LGetEL returns null for entries whose MasterEPSG is above zero, so only primary
            // definitions can match.
            el = LGetEL( ref _el, i ) ;
            if ( el == null )
              continue ;

            if ( LCheckEllipsoid( ref _el, el ) )
              break ;
            el = null ;
          }

          if ( el == null )
          {
            // If the code lookup found an entry whose parameters differ and the scan found
            // nothing, this returns that same entry, so a known code wins over mismatched
            // parameters. A new ellipsoid is created only when the code is also unknown.
            el = ByEPSG( _epsg ) ;
            if ( el == null )
              el = CreateEL( ref _el );
          }
        }

        // An entry pointing to a master is replaced by the master itself, so callers get the
        // primary definition. Note the test here is non-zero, while LGetEL tests for values above
        // zero.
        if ( ( el != null ) && ( el.MasterEPSG != 0 ) )
          el = ByEPSG( el.MasterEPSG ) ;

        return el ;
      }
      finally
      {
        UnlockThread() ;
      }
    }

    /// <summary>
    /// Locked wrapper over the base lookup. The "as" cast yields null for entries of another type.
    /// </summary>
    public virtual DRAROVEL_CSEllipsoid ByEPSG( int _epsg )
    {
		  LockThread() ;
		  try
      {
        return base.ByEPSG( _epsg ) as DRAROVEL_CSEllipsoid;
      }
      finally
      {
        UnlockThread() ;
      }
    }

    /// <summary>
    /// Expects the name in the form already passed through CanonicalWKT, as Prepare supplies it.
    /// </summary>
    public virtual DRAROVEL_CSEllipsoid ByWKT( string _wkt )
    {
		  LockThread() ;
		  try
      {
        return base.ByWKT( _wkt ) as DRAROVEL_CSEllipsoid;
      }
      finally
      {
        UnlockThread() ;
      }
    }

    /// <summary>
    /// Clears the list and rebuilds it. Init_List0 must run before Init_List1, because
    /// LAheadDefinition3 creates aliases for codes 7003, 7019, 7030, 7031 and 7050, which are added
    /// in LAheadDefinition0.
    /// </summary>
    public override void Init()
    {
		  LockThread() ;
		  try
      {
        Clear() ;

        this.Init_List0( this ) ;
        this.Init_List1( this ) ;
      }
      finally
      {
        UnlockThread() ;
      }
    }

    /// <summary>
    /// IndexerName exposes the indexer as "Ellipsoid" to languages that see indexers as named
    /// properties. Reads go through the locked fget_Ellipsoid.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName( "Ellipsoid" )]
    public DRAROVEL_CSEllipsoid this[int _idx]
    {
      get
      {
        return fget_Ellipsoid( _idx ) ;
      }
    }

  #region local functions

    /// <summary>
    /// Matches within 0.001 on the semi-major axis and 1e-6 on the inverse flattening. For example,
    /// a requested 6371000.0 with inverse flattening 1.0 compares against 0.0 and so matches the
    /// Sphere entry (7035). A requested 0.0 also matches spheres, through the else branch.
    /// </summary>
    internal static bool LCheckEllipsoid( ref localTypePrepare _el,
                                          DRAROVEL_CSEllipsoid _e
                                        )
    {
      if ( _el._inv_flattering == 1.0 )
      {
        return ( ( LorlaRel.RTL.__Global.Abs( _e.SemiMajor         - _el._semi_major     ) <= 0.001 ) &&
                 ( LorlaRel.RTL.__Global.Abs( _e.InverseFlattering - 0.0                 ) <= 0.000001 )
               ) ;
      }
      else
      {
        return ( ( LorlaRel.RTL.__Global.Abs( _e.SemiMajor         - _el._semi_major     ) <= 0.001 ) &&
                 ( LorlaRel.RTL.__Global.Abs( _e.InverseFlattering - _el._inv_flattering ) <= 0.000001 )
               ) ;
      }
    }

    /// <summary>
    /// Reads through the base-type indexer rather than this class's "Ellipsoid" indexer. Returns
    /// null for entries with MasterEPSG above zero so the scan in Prepare skips them.
    /// </summary>
    internal static DRAROVEL_CSEllipsoid LGetEL( ref localTypePrepare _el,
                                             int i
                                           )
    {
      if ( ( (DRAROVEL_CSAbstractList)_el.lSelf )[i].MasterEPSG > 0 )
        return null ;
      else
        return ( (DRAROVEL_CSAbstractList)_el.lSelf )[i] as DRAROVEL_CSEllipsoid;
    }

    /// <summary>
    /// Adds the requested parameters as a new ellipsoid with code -1, which makes it reachable only
    /// by name or parameters. An empty name becomes "Custom_Spheroid" before Add applies uniqueWkt.
    /// </summary>
    internal static DRAROVEL_CSEllipsoid CreateEL( ref localTypePrepare _el )
    {
      if ( LorlaRel.RTL.__Global.IsStringEmpty( _el.wkt ) )
        _el.wkt = "Custom_Spheroid";

      var result = _el.lSelf.Add( -1,
                                  _el.wkt,
                                  _el._semi_major,
                                  _el._inv_flattering
                                 ) ;

      return result ;
    }

      /// <summary>
      /// Wraps the given list in localTypeA for the static definition helper.
      /// </summary>
      internal void Init_List0( DRAROVEL_CSEllipsoidList _Self )
      {
        localTypeA _el = new localTypeA() ;
        _el._cs = _Self ;

        LAheadDefinition0( ref _el ) ;
      }

      /// <summary>
      /// The order matters: LAheadDefinition1 adds the extra entries first, and LAheadDefinition3
      /// then links codes that must already exist.
      /// </summary>
      internal void Init_List1( DRAROVEL_CSEllipsoidList _Self )
      {
        localTypeD _el1 = new localTypeD() ;
        _el1._cs = _Self ;

        LAheadDefinition1( ref _el1 );
        LAheadDefinition3( ref _el1 );
      }

        /// <summary>
        /// Each Add gives a code, a name, the semi-major axis and the inverse flattening. Spheres
        /// use an inverse flattening of 0.0. Each AddAlias with -1 registers an extra name for the
        /// code added just before it, so it must follow that Add.
        /// </summary>
        internal static void LAheadDefinition0( ref localTypeA _el )
        {
          _el._cs.Add( 1024, "CGCS2000", 6378137.0, 298.257222101 );
          _el._cs.Add( 1025, "GSK_2011", 6378136.5, 298.2564151 );
          _el._cs.Add( 1026, "Zach_1812", 6376045.0, 310.0           );
          _el._cs.Add( 7001, "Airy_1830", 6377563.39600, 299.3249646 );
          _el._cs.Add( 7002, "Airy_Modified_1849", 6377340.189, 299.3249646 );
          _el._cs.Add( 7003, "Australian_National_Spheroid", 6378160.0, 298.25 );
          _el._cs.AddAlias( -1, "ANS", 7003 );
          _el._cs.Add( 7004, "Bessel_1841", 6377397.155, 299.1528128 );
          _el._cs.Add( 7005, "Bessel_Modified", 6377492.018, 299.1528128 );
          _el._cs.Add( 7006, "Bessel_Namibia", 6377483.865, 299.1528128 ).MarkDeprecated( true );
          _el._cs.Add( 7007, "Clarke_1858", 6378293.64520876, 294.260676369261 );
          _el._cs.Add( 7008, "Clarke_1866", 6378206.4, 294.978698213898 );
          _el._cs.Add( 7009, "Clarke_1866_Renteno", 6378450.04754889, 294.978697164674 ).MarkDeprecated( true );
          _el._cs.Add( 7010, "Clarke_1880_Benoit", 6378300.789, 293.466315538981 );
          _el._cs.Add( 7011, "Clarke_1880_IGN", 6378249.2, 293.466021293627 );
          _el._cs.Add( 7012, "Clarke_1880_RGS", 6378249.145, 293.465 );
          _el._cs.AddAlias( -1, "Clarke_Modified_1880", 7012 );
          _el._cs.Add( 7013, "Clarke_1880_Arc", 6378249.145, 293.4663077 );
          _el._cs.AddAlias( -1, "Clarke_1880_Cape", 7013 ); // special EPSG case ;
          _el._cs.AddAlias( -1, "Modified_Clarke_1880_South_Africa", 7013 );
          _el._cs.Add( 7014, "Clarke_1880_SGA_1922", 6378249.2, 293.46598 );
          _el._cs.Add( 7015, "Everest_1830_1937_Adjustment", 6377276.345, 300.8017 );
          _el._cs.Add( 7016, "Everest_1830_1967_Definition", 6377298.556, 300.8017 );
          _el._cs.Add( 7018, "Everest_1830_Modified", 6377304.063, 300.8017 );
          _el._cs.Add( 7019, "GRS_1980", 6378137.0, 298.257222101 );
          _el._cs.AddAlias( -1, "International_1979", 7019 );
          _el._cs.Add( 7020, "Helmert_1906", 6378200.0, 298.3 );
          _el._cs.Add( 7021, "Indonesian_National_Spheroid", 6378160.0, 298.247 );
          _el._cs.Add( 7022, "International_1924", 6378388.0, 297.0 );
          _el._cs.AddAlias( -1, "Hayford_1909", 7022 );
          _el._cs.Add( 7024, "Krassowsky_1940", 6378245.0, 298.3 );
          _el._cs.Add( 7025, "NWL_9D", 6378145.0, 298.25 );
          _el._cs.AddAlias( -1, "WGS_66", 7025 );
          _el._cs.Add( 7027, "Plessis_1817", 6376523.0, 308.64 );
          _el._cs.Add( 7028, "Struve_1860", 6378298.3, 294.73 );
          _el._cs.Add( 7029, "War_Office", 6378300.0, 296.0 );
          _el._cs.AddAlias( -1, "McCaw_1924", 7029 );
          _el._cs.Add( 7030, "WGS_84", 6378137.0, 298.257223563 );
          _el._cs.AddAlias( -1, "WGS84", 7030 );
          _el._cs.Add( 7031, "GEM_10C", 6378137.0, 298.257223563 );
          _el._cs.Add( 7032, "OSU86F", 6378136.2, 298.257223563 );
          _el._cs.Add( 7033, "OSU91A", 6378136.3, 298.257223563 );
          _el._cs.Add( 7034, "Clarke_1880", 6378249.14480801, 293.46630765563 );
          // The inverse flattening of 0.0 marks a sphere. Such entries match a request of 0.0 or
          // of 1.0 in LCheckEllipsoid.
          _el._cs.Add( 7035, "Sphere", 6371000.0, 0.0 ).MarkDeprecated( true );
          _el._cs.Add( 7036, "GRS_1967", 6378160.0, 298.247167427 );
          _el._cs.AddAlias( -1, "International_1967", 7036 );
          _el._cs.Add( 7041, "Average_Terrestrial_System_1977", 6378135.0, 298.257 );
          _el._cs.Add( 7042, "Everest_1830_Definition", 6377299.36559538, 300.801725543362 );
          _el._cs.Add( 7043, "WGS_72", 6378135.0, 298.26 );
          _el._cs.AddAlias( -1, "NWL_10D", 7043 );
          _el._cs.Add( 7044, "Everest_1830_1962_Definition", 6377301.243, 300.8017255 );
          _el._cs.Add( 7045, "Everest_1830_1975_Definition", 6377299.151, 300.8017255 );
          _el._cs.Add( 7046, "Bessel_Namibia_GLM", 6377483.86528042, 299.1528128 );
          _el._cs.Add( 7047, "GRS_1980_Authalic_Sphere", 6370997.0, 0.0 ).MarkDeprecated( true );
          _el._cs.Add( 7048, "GRS_1980_Authalic_Sphere_A", 6371007.0, 0.0 );
          _el._cs.Add( 7049, "IAG_1975", 6378140.0, 298.257 );
          _el._cs.AddAlias( -1, "Xian_1980", 7049 );
          _el._cs.Add( 7050, "GRS_1967_Modified", 6378160.0, 298.25 );
          _el._cs.AddAlias( -1, "GRS_1967_A", 7050  );
          _el._cs.Add( 7051, "Danish_1876", 6377019.27, 300.0 );
          _el._cs.Add( 7052, "Clarke_1866_Authalic_Sphere", 6370997.0, 0.0 );
          _el._cs.Add( 7053, "Hough_1960", 6378270.0, 297.0 );
          _el._cs.Add( 7054, "PZ_90", 6378136.0, 298.257839303 );
          _el._cs.Add( 7055, "Clarke_1880_international_foot", 6378306.3696, 293.46630765563 );
          _el._cs.Add( 7056, "Everest_1830_RSO_1969", 6377295.664, 300.8017 );
          _el._cs.Add( 7057, "International_1924_Authalic_Sphere", 6371228.0, 0.0 );
          _el._cs.Add( 7058, "Hughes_1980", 6378273.0, 298.279411123064 );
          _el._cs.Add( 7059, "Popular_Visualisation_Sphere", 6378137.0, 0.0 ).MarkDeprecated( true );
        }

        /// <summary>
        /// Adds four further definitions outside the 1024 and 7000-range codes used in
        /// LAheadDefinition0.
        /// </summary>
        internal static void LAheadDefinition1( ref localTypeD _el )
        {
          _el._cs.Add( 905002, "Fischer_1960", 6378166.0, 298.3 );
          _el._cs.Add( 905003, "Fischer_1968", 6378150.0, 298.3 );
          _el._cs.Add( 905004, "Fischer_Modified", 6378155.0, 298.3 );
          _el._cs.Add( 905005, "Walbeck", 6376896.0, 302.78 );
        }

        /// <summary>
        /// Runs last, so every code named here already exists when it is linked.
        /// </summary>
        internal static void LAheadDefinition3( ref localTypeD _el )
        {
          // A second name for 7030, alongside the "WGS84" alias added in LAheadDefinition0.
          _el._cs.AddAlias( -1, "WGS_1984", 7030 );

          // Alias links two existing codes, unlike AddAlias, which introduces a new name. CGCS2000
          // and GRS_1980 carry the same values, 6378137.0 and 298.257222101.
          _el._cs.Alias( 1024, 7019 );

          // GEM_10C and WGS_84 share 6378137.0 and 298.257223563.
          _el._cs.Alias( 7031, 7030 );
          //to overwite second definition
          _el._cs.Alias( 7003, 7050 );
        }

    #endregion // local functions
  }
}
