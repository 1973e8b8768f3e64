//=============================================================================
//
// PrimeMeridian database
//
//=============================================================================

namespace LorlaRel.RENNORIX
{
    //##############################################################################
    //                       class DRAROVEL_CSPrimeMeridianList
    //##############################################################################

  public class DRAROVEL_CSPrimeMeridianList : DRAROVEL_CSAbstractList
  {
    #region local types

    /// <summary>
    /// Carries Prepare's requested longitude, the list and the canonical name into the static
    /// helpers by ref, so a default name set by CreatePM stays visible to Prepare.
    /// </summary>
    internal struct localTypePrepare
    {
      /// <summary>
      /// Compared directly with each entry's Longitude. The built-in entries are supplied in
      /// radians through DegToRad.
      /// </summary>
      public double _longitude    ;
      public DRAROVEL_CSPrimeMeridianList lSelf;
      public string wkt            ;
    }

    /// <summary>
    /// Wraps the list so the static LAheadDefinition0 can add entries to it.
    /// </summary>
    internal struct localTypeInit
    {
      public DRAROVEL_CSPrimeMeridianList _cs;
    }

    #endregion //--local types

        /// <summary>
        /// Reads under the lock and casts with "as", giving null for an entry of another type.
        /// </summary>
        protected internal DRAROVEL_CSPrimeMeridian fget_PrimeMeridian( int _idx )
        {
			LockThread() ;
			try
      {
			  return base[_idx] as DRAROVEL_CSPrimeMeridian;
			}
			finally
			{
			  UnlockThread() ;
			}
		}

    /// <summary>
    /// The name goes through uniqueWkt with the code before the new meridian is appended and
    /// returned.
    /// </summary>
    public virtual DRAROVEL_CSPrimeMeridian Add( int _epsg, string _wkt, double _longitude )
    {
		  LockThread() ;
		  try
      {
        var result = new DRAROVEL_CSPrimeMeridian( _epsg,
                                               uniqueWkt( _epsg, _wkt ),
                                               _longitude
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
    /// The temporary candidate passed to base.Fix is released in the inner finally whether base.Fix
    /// returns or throws. Only its return value is handed back.
    /// </summary>
    public virtual DRAROVEL_CSPrimeMeridian Fix( int _epsg, string _wkt, double _longitude )
    {
		  LockThread() ;
		  try
      {
        DRAROVEL_CSPrimeMeridian meridian = new DRAROVEL_CSPrimeMeridian( _epsg,
                                                                  uniqueWkt( _epsg, _wkt ),
                                                                  _longitude
                                                                ) ;
        try
        {
          return base.Fix( meridian ) as DRAROVEL_CSPrimeMeridian;
        }
        finally
        {
          object obj = meridian ;
          LorlaRel.RTL.__Global.FreeObject( ref obj );
        }
      }
      finally
      {
        UnlockThread() ;
      }
    }

    /// <summary>
    /// Follows the same steps as the ellipsoid Prepare: lookup by code, then by name, then a scan
    /// by longitude, then the code again, then creation. For example, Prepare(0, "", 0.0) skips
    /// both lookups and matches Greenwich at index 0 in the scan.
    /// </summary>
    public virtual DRAROVEL_CSPrimeMeridian Prepare( int _epsg, string _wkt, double _longitude )
    {
		  LockThread() ;
		  try
      {
        bool pm_found ;
        DRAROVEL_CSPrimeMeridian pm      ;

        localTypePrepare _pms =
          new localTypePrepare
          {
            _longitude   = _longitude  ,
            lSelf        = this        ,
          } ;

        // Canonical name used for the lookup and for a created meridian. The emptiness test below
        // checks the raw argument.
        _pms.wkt = __Global.CanonicalWKT( _wkt ) ;

        pm_found = true ;
        pm       = null ;

        // Codes of zero or below skip the code lookup.
        if ( _epsg > 0 )
          pm = ByEPSG( _epsg ) ;

        if ( !LorlaRel.RTL.__Global.IsStringEmpty( _wkt )
           && ( pm == null )
           )
          pm = ByWKT( _pms.wkt ) ;

        // pm_found is true when nothing was found or the found meridian's longitude differs, which
        // sends Prepare into the scan. A matching candidate is kept without scanning.
        if ( pm != null )
        {
          if ( !LCheckPM( ref _pms, pm ) )
            pm_found = true ;
          else
            pm_found = false ;
        }

        if ( pm_found )
        {
          // The scan starts at index 0, so the first entry, Greenwich after Init, is matched by
          // longitude too.
          for ( int i = 0 ; i < Count() ; i++ )
          {
            pm = LGetPM( ref _pms, i ) ;
            if ( pm == null )
              continue ;

            if ( LCheckPM( ref _pms, pm ) )
              break ;
            pm = null ;
          }

          // A code that was found but whose longitude differs is returned here, so the code wins
          // over the longitude. A meridian is created only when the code lookup also fails.
          if ( pm == null )
          {
            pm = ByEPSG( _epsg ) ;
            if ( pm == null )
              pm = CreatePM( ref _pms );
          }
        }

        // An entry with a non-zero MasterEPSG is replaced by its master.
        if ( ( pm != null ) && ( pm.MasterEPSG != 0 ) )
          pm = ByEPSG( pm.MasterEPSG ) ;

        return pm ;
      }
      finally
      {
        UnlockThread() ;
      }
    }

    public virtual DRAROVEL_CSPrimeMeridian ByEPSG( int _epsg )
    {
		  LockThread() ;
		  try
      {
        return base.ByEPSG( _epsg ) as DRAROVEL_CSPrimeMeridian;
      }
      finally
      {
        UnlockThread() ;
      }
    }

    public virtual DRAROVEL_CSPrimeMeridian ByWKT( string _wkt )
    {
		  LockThread() ;
		  try
      {
        return base.ByWKT( _wkt ) as DRAROVEL_CSPrimeMeridian;
      }
      finally
      {
        UnlockThread() ;
      }
    }

    /// <summary>
    /// Clears and reloads the built-in meridians, so Greenwich, added first, sits at index 0.
    /// </summary>
    public override void Init()
    {
		  LockThread() ;
		  try
      {
        Clear() ;

        Init_List0( this );
      }
      finally
      {
        UnlockThread() ;
      }
    }

    /// <summary>
    /// Exposed to other languages under the property name "PrimeMeridian". Reads go through the
    /// locked fget_PrimeMeridian.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName( "PrimeMeridian" )]
    public DRAROVEL_CSPrimeMeridian this[int _idx]
    {
      get
      {
        return fget_PrimeMeridian( _idx ) ;
      }
    }

    #region local functions

    /// <summary>
    /// Compares longitude alone, within 1e-10, and ignores the name.
    /// </summary>
    internal static bool LCheckPM( ref localTypePrepare _pms, DRAROVEL_CSPrimeMeridian _pm )
    {
      return ( LorlaRel.RTL.__Global.Abs( _pm.Longitude - _pms._longitude ) <= ( 1e-10 ) ) ;
    }

    /// <summary>
    /// Returns null for entries whose MasterEPSG is above zero, so the scan in Prepare passes over
    /// them.
    /// </summary>
    internal static DRAROVEL_CSPrimeMeridian LGetPM( ref localTypePrepare _pms,
                                                 int              i
                                               )
    {
      if ( ( (DRAROVEL_CSAbstractList)_pms.lSelf )[i].MasterEPSG > 0 )
        return null ;
      else
        return ( (DRAROVEL_CSAbstractList)_pms.lSelf )[i] as DRAROVEL_CSPrimeMeridian;
    }

    /// <summary>
    /// An empty canonical name becomes "Custom_Meridian". The new meridian gets code -1, so it is
    /// found later only by name or longitude.
    /// </summary>
    internal static DRAROVEL_CSPrimeMeridian CreatePM( ref localTypePrepare _pms )
    {
      if ( LorlaRel.RTL.__Global.IsStringEmpty( _pms.wkt ) )
        _pms.wkt = "Custom_Meridian";

      var result = _pms.lSelf.Add( -1, _pms.wkt, _pms._longitude ) ;

      return result ;
    }

      internal void Init_List0( DRAROVEL_CSPrimeMeridianList _Self )
      {
        localTypeInit _pm = new localTypeInit() ;
        _pm._cs = _Self ;

        LAheadDefinition0( ref _pm ) ;
      }

        /// <summary>
        /// Each longitude is converted from degrees with DegToRad, so the stored values are in
        /// radians.
        /// </summary>
        internal static void LAheadDefinition0( ref localTypeInit _pm )
        {
          _pm._cs.Add( /*Greenwich*/
                       8901,
                       "Greenwich",
                       LorlaRel.RTL.__Global.DegToRad( 0.0000000000000 )
                     );
          _pm._cs.Add( /*Lisbon*/
                       8902,
                       "Lisbon",
                       LorlaRel.RTL.__Global.DegToRad( -9.1319061111111 )
                     );
          _pm._cs.Add( /*Paris*/
                       8903,
                       "Paris",
                       LorlaRel.RTL.__Global.DegToRad( 2.33722917 )
                     );
          _pm._cs.Add( /*Bogota*/
                       8904,
                       "Bogota",
                       LorlaRel.RTL.__Global.DegToRad( -74.0809166666667 )
                     );
          _pm._cs.Add( /*Madrid*/
                       8905,
                       "Madrid",
                       LorlaRel.RTL.__Global.DegToRad( -3.6879388888888 )
                     );
          _pm._cs.Add( /*Rome*/
                       8906,
                       "Rome",
                       LorlaRel.RTL.__Global.DegToRad( 12.4523333333333 )
                     );
          _pm._cs.Add( /*Bern*/
                       8907,
                       "Bern",
                       LorlaRel.RTL.__Global.DegToRad( 7.4395833333333 )
                     );
          _pm._cs.Add( /*Jakarta*/
                       8908,
                       "Jakarta",
                       LorlaRel.RTL.__Global.DegToRad( 106.8077194444444 )
                     );
          _pm._cs.Add( /*Ferro*/
                       8909,
                       "Ferro",
                       LorlaRel.RTL.__Global.DegToRad( -17.6666666666666 )
                     );
          _pm._cs.Add( /*Brussels*/
                       8910,
                       "Brussels",
                       LorlaRel.RTL.__Global.DegToRad( 4.3679750000000 )
                     );
          _pm._cs.Add( /*Stockholm*/
                       8911,
                       "Stockholm",
                       LorlaRel.RTL.__Global.DegToRad( 18.058277777777 )
                     );
          _pm._cs.Add( /*Athens*/
                       8912,
                       "Athens",
                       LorlaRel.RTL.__Global.DegToRad( 23.7163375000000 )
                     );
          _pm._cs.Add( /*Oslo*/
                       8913,
                       "Oslo",
                       LorlaRel.RTL.__Global.DegToRad( 10.7229166666660 )
                     );

          // Unlike the ellipsoid aliases, which use -1, this alias carries its own code, 8914,
          // pointing to Paris (8903). It must follow the Add for 8903.
          _pm._cs.AddAlias( 8914,
                            "Paris_RGS",
                            8903
                          );
        }
    #endregion // local functions
  }
}
