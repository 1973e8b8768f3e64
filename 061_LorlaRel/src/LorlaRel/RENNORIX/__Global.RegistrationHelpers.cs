using System;

namespace LorlaRel.RENNORIX
{
    public static partial class __Global
    {




    /// <summary>
    /// Convert a fractional part of kilometers to meters.
    /// </summary>
    /// <param name="_self">__Global data</param>
    /// <param name="value">digits after the decimal point of kilometers</param>
    /// <returns>
    ///   meters
    /// </returns>
    internal static UInt16 cSb(
      ref __Global.Mp _self ,
      string value
    )
    {
      // The digits are treated as the fraction of a kilometre. For example "25" becomes 0.25 km,
      // which is 250 m, and "0005" gives 0.5 m, which is floored to 0.
      string sval = "0." + value ;
      UInt16 res ;
      try
      {
        // The result is always below 1000, so it fits in UInt16.
        res = (UInt16)LorlaRel.RTL.__Global.FloorS(
                        LorlaRel.RTL.__Global.DotStrToFloat( sval ) * KM_TO_M
                      ) ;
      }
      catch( Exception )
      {
        // Unparsable digits give 0 meters instead of an exception.
        res = 0 ;
      }
      return res ;
    }

    /// <summary>
    /// Compares two strings for equality.
    /// </summary>
    /// <param name="_self">__Global data</param>
    /// <param name="s1">first string</param>
    /// <returns>
    ///   True if string match
    /// </returns>
    internal static bool tS5(
      ref __Global.Dd _self ,
      string s1
    )
    {
      return LorlaRel.RTL.__Global.CompareText( s1 , _self._value ) == 0 ;
    }


    /// <summary>
    /// Check if value looks like a date.
    /// </summary>
    /// <param name="_self">__Global data</param>
    /// <returns>
    ///    True if value matches a date pattern
    /// </returns>
    internal static bool ySp(
      ref __Global.DetectValueTypeState _self
    )
    {
      // The pattern accepts year-first (yyyy-mm-dd) or year-last (dd-mm-yyyy) forms, with '-', '/'
      // or '.' as the separator.
      System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(
        "^[0-9]{4}[-/.][0-9]{2}[-/.][0-9]{2}|[0-9]{2}[-/.][0-9]{2}[-/.][0-9]{4}$") ;

      return reg.IsMatch( _self._value ) ;
    }


    /// <summary>
    /// Convert from text to color.
    /// </summary>
    /// <param name="_self">__Global data</param>
    /// <param name="value">text value</param>
    /// <param name="def">default color</param>
    /// <returns>
    ///   color object instance
    /// </returns>
    internal static DRAROVEL_Color zSV(
      ref __Global.Rl _self ,
      string value,
      DRAROVEL_Color def
    )   
    {
      UInt32 ip ;
      DRAROVEL_Tokenizer tkn ;
      DRAROVEL_Color res ;
      if( LorlaRel.RTL.__Global.Pos( ":" , value ) < 0 )
      {
        try
        {
          ip = (UInt32)LorlaRel.RTL.__Global.StrToInt( LorlaRel.RTL.__Global.Trim( value ) ) ;
          res = DRAROVEL_Color.FromABGR( ip ) ;

          // if no alpha specified assume 255
          if( ( res.ARGB & 0xFF000000 ) == 0 )
          {
            // A zero colour stays fully transparent only when the text does not start with '$' and
            // is not exactly 7 characters long. For example "0" stays 0, but "$000000" becomes
            // opaque black 0xFF000000.
            if( ( res.ARGB == 0 ) &&
                ( LorlaRel.RTL.__Global.Pos( "$" , value ) == 0 ) &&
                ( ( LorlaRel.RTL.__Global.Length( value ) > 7 ) ||
                  ( LorlaRel.RTL.__Global.Length( value ) < 7 ) )
              )
            {
            // to prevent override of true black
            }
            else
            {
              res.ARGB = res.ARGB | 0xFF000000 ;
            }
          }
        }
        catch( Exception )
        {
          // Any text that cannot be parsed as an integer yields the caller's default rather than
          // raising.
          res = def ;
        }
      }
      else
      {
        // Channels left unspecified keep these values, so "255:0" gives opaque red and a fourth
        // token overrides the alpha.
        _self.red   = 0 ;
        _self.green = 0 ;
        _self.blue  = 0 ;
        _self.alpha = 255 ;

        tkn = new DRAROVEL_Tokenizer() ;
        try
        {
          tkn.Execute( value, new char[]{':'} ) ;
          try
          {
            if( tkn.Result.Count > 0 )
              _self.red   = (byte)LorlaRel.RTL.__Global.StrToInt( tkn.Result[ 0 ] ) ;
            if( tkn.Result.Count > 1 )
              _self.green = (byte)LorlaRel.RTL.__Global.StrToInt( tkn.Result[ 1 ] ) ;
            if( tkn.Result.Count > 2 )
              _self.blue  = (byte)LorlaRel.RTL.__Global.StrToInt( tkn.Result[ 2 ] ) ;
            if( tkn.Result.Count > 3 )
              _self.alpha = (byte)LorlaRel.RTL.__Global.StrToInt( tkn.Result[ 3 ] ) ;

            res = DRAROVEL_Color.FromARGB(
                      (byte)_self.alpha ,
                      (byte)_self.red   ,
                      (byte)_self.green ,
                      (byte)_self.blue
                    ) ;
          }
          catch( Exception )
          {
            // A non-numeric token anywhere in the list discards all parsed channels and returns
            // the default.
            res = def ;
          }
        }
        finally
        {
          object __t0_di = tkn ;
          LorlaRel.RTL.__Global.FreeObject(ref __t0_di) ;
          tkn = (DRAROVEL_Tokenizer)__t0_di ;
        }
      }
      return res ;
    }

    /// <summary>
    ///   Append value to the result, separated by ':'.
    /// </summary>
    /// <param name="_self">__Global data</param>
    /// <param name="s">string</param>
    internal static void mSq(
      ref __Global.LabelPositionParamText _self ,
      string s
    )
    {
      if( !LorlaRel.RTL.__Global.IsStringEmpty( _self.res ) )
        _self.res = _self.res + ":" ;

      _self.res = _self.res + s ;
    }
    /// <summary>
    ///   Append text to the result, separated by ':'.
    /// </summary>
    /// <param name="_self">__Global data</param>
    /// <param name="text">text</param>
    internal static void fSN(
      ref __Global.FontStyleParamText _self ,
      string text
    )
    {
      if( !LorlaRel.RTL.__Global.IsStringEmpty( _self.res ) )
        _self.res = _self.res + ":" ;

      _self.res = _self.res + text ;
    }

    /// <summary>
    /// Check if filename has specific extension.
    /// </summary>
    /// <param name="_self">__Global data</param>
    /// <param name="ext">extension to test</param>
    /// <returns>
    ///   True if matches
    /// </returns>
    internal static bool CST(
      ref __Global.CreateLayerState _self ,
      string ext
    )
    {
      return LorlaRel.RTL.__Global.CompareText( _self.ext , ext ) == 0 ;
    }

    /// <summary>
    /// Check if path starts with http:// or https://.
    /// </summary>
    /// <param name="_self">__Global data</param>
    /// <param name="path">path to test</param>
    /// <returns>
    ///   True if path is a web address
    /// </returns>
    internal static bool xSc(
      ref __Global.CreateLayerState _self ,
      string path
    )
    {
      return ( LorlaRel.RTL.__Global.Pos( "http://", LorlaRel.RTL.__Global.LowerCase( path ) )
                == 0
             ) ||
             ( LorlaRel.RTL.__Global.Pos( "https://", LorlaRel.RTL.__Global.LowerCase( path ) )
               == 0
             );
    }

    /// <summary>
    /// Check if filename has a provided extension.
    /// </summary>
    /// <param name="_self">__Global data</param>
    /// <param name="extensions">
    ///   extension to test (one o more separated by ';')
    /// </param>
    /// <returns>
    ///   True if matches
    /// </returns>
    internal static bool XS1(
      ref __Global.CreateLayerState _self ,
      string extensions
    )
    {
      DRAROVEL_Tokenizer tkn ;
      bool res = false ;
      tkn = new DRAROVEL_Tokenizer() ;
      try
      {
        tkn.ExecuteEx( extensions, ';' ) ;
        {
          int _W_expr_W_idx ;
          int _W_expr_W_last ;
          _W_expr_W_last = tkn.Result.Count - 1 ;
          _W_expr_W_idx = 0 ;
          if (_W_expr_W_idx <= _W_expr_W_last)
          {
            _W_expr_W_last++ ;
            do
            {
// A token can match the extension or the whole file name, and ".*" matches any file. The loop
// stops at the first hit, and an empty list returns false.
res = ( LorlaRel.RTL.__Global.CompareText( _self.ext , tkn.Result[ _W_expr_W_idx ] ) == 0 ) ||
      ( LorlaRel.RTL.__Global.CompareText( _self.fname , tkn.Result[ _W_expr_W_idx ] ) == 0 ) ||
      ( LorlaRel.RTL.__Global.CompareText( ".*", tkn.Result[ _W_expr_W_idx ] ) == 0 );
              if( res ) break;
              _W_expr_W_idx++;
            }
            while (_W_expr_W_idx != _W_expr_W_last);
          }
        }
      }
      finally
      {
        object __t0_di = tkn ;
        LorlaRel.RTL.__Global.FreeObject(ref __t0_di) ;
        tkn = (DRAROVEL_Tokenizer)__t0_di ;
      }
      return res ;
    }


    /// <summary>
    /// Open a TAB file listing tables as a project of layers.
    /// </summary>
    /// <param name="_self">__Global data</param>
    /// <param name="path">path to a file</param>
    /// <returns>
    ///   project layer holding the listed layers
    /// </returns>
    internal static DRAROVEL_Layer SSS(
      ref __Global.CreateLayerState _self ,
      string path
    )
    {
      DRAROVEL_LayerTAB lTAB ;
      DRAROVEL_LayerProject prj = new DRAROVEL_LayerProject() ;
      prj.Path = path ;
      DRAROVEL_Layer res = prj ;
      DRAROVEL_Layer lyr ;
      LorlaRel.RTL.TStringList tables ;
      string latest_fname_ ;
      string p ;
      // Each table name read from the TAB file is resolved against this directory.
      latest_fname_ = GetFilePath(path);
      lTAB = new DRAROVEL_LayerTAB() ;
      {
        DRAROVEL_LayerVectorEnumeratorFactory _W_expr_W_enumeratorFactory;
        DRAROVEL_LayerVectorEnumerator _W_expr_W_enumerator;
        try
        {
          lTAB.Path = path;
          lTAB.Open();
          {
            // A TAB file without a "Table" field yields an empty project, not an error.
            if( lTAB.FindField("Table") == -1 ) return res;
            tables = new LorlaRel.RTL.TStringList() ;
            try
            {
              _W_expr_W_enumeratorFactory = lTAB.Loop();
              if( _W_expr_W_enumeratorFactory != null ) {
                _W_expr_W_enumerator = _W_expr_W_enumeratorFactory.GetEnumerator();
                if( _W_expr_W_enumerator != null ) {
                  try
                  {
                    while( _W_expr_W_enumerator.MoveNext() )
                    {
                      object __t1_ctx = _W_expr_W_enumerator.Current;
                      tables.Add( latest_fname_ + LorlaRel.RTL.__Global.Trim( LorlaRel.RTL.__Global.VarToString( ( __t1_ctx as DRAROVEL_Shape ).GetField("Table") ) ) );
 }
                  } finally { _W_expr_W_enumerator.Dispose();
}
                }
              }
              {
                int _W_expr_W_idx ;
                int _W_expr_W_last ;
                _W_expr_W_last = tables.Count - 1 ;
                _W_expr_W_idx = 0 ;
                if (_W_expr_W_idx <= _W_expr_W_last)
                {
                  _W_expr_W_last++ ;
                  do
                  {
                    latest_fname_ = tables[ _W_expr_W_idx ];
                    // Listed tables whose files do not exist are skipped silently.
                    if( SafeFileExists( latest_fname_ ) )
                    {
                      p = latest_fname_;
                      lyr = GisCreateLayer(p, p);
                      if (lyr != null) {
                        try
                        {
                          prj.Add(lyr);
                          // Only the table at index 0 supplies the project's coordinate system. If
                          // that file is missing or fails to load, the CS is not set from any
                          // other table.
                          if( _W_expr_W_idx == 0 )
                            prj.CS = lyr.CS ;
                        }
                        catch( Exception )
                        {
                          // A layer that the project refuses is freed here so it does not leak.
                          // Loading then continues with the next table.
                          object __t2_di = lyr;
                          LorlaRel.RTL.__Global.FreeObject(ref __t2_di);
                          lyr = (DRAROVEL_Layer)__t2_di;
                        }
                      }
                    }
                    _W_expr_W_idx++;
                  }
                  while (_W_expr_W_idx != _W_expr_W_last);
                }
              }
              // The extent is recalculated once, after all layers are added.
              prj.RecalcProjectedExtent() ;
            }
            finally
            {
              object __t0_di = tables ;
              LorlaRel.RTL.__Global.FreeObject(ref __t0_di) ;
              tables = (LorlaRel.RTL.TStringList)__t0_di ;
            }
          }
        }
        finally
        {
          // The TAB reader is only used to read the list, so it is freed even when the project is
          // returned.
          object __t3_di = lTAB ;
          LorlaRel.RTL.__Global.FreeObject(ref __t3_di) ;
          lTAB = (DRAROVEL_LayerTAB)__t3_di ;
        }
      }
      return res ;
    }

    /// <summary>
    /// Separate a name appended after '?' from provided path.
    /// </summary>
    /// <param name="_self">__Global data</param>
    /// <param name="path">path</param>
    /// <param name="lastName">name found after '?'</param>
    /// <returns>
    ///   path without the appended name
    /// </returns>
    internal static string MSO(
      ref __Global.CreateLayerState _self ,
      string path ,
      ref string lastName
    )
    {
      // Only the first '?' splits the path. Everything after it, up to 32767 characters, becomes
      // lastName.
      int p = LorlaRel.RTL.__Global.Pos( new String( '?' , 1 ), path ) ;
      string res;
      if( p < 0 )
      {
        res = path ;
        // With no '?' the path is returned unchanged and lastName is cleared.
        lastName = "" ;
      }
      else
      {
        res = LorlaRel.RTL.__Global.Copy( path, 0, p - 0 ) ;
        lastName = LorlaRel.RTL.__Global.Copy( path, p + 1, 32767 ) ;
      }

      return res ;
    }


    /// <summary>
    /// Extracts extensions for one driver.
    /// </summary>
    /// <param name="_self">__Global data</param>
    /// <param name="ftype">file type</param>
    /// <param name="name">layer name</param>
    /// <param name="Extensions">layer extensions</param>
    /// <param name="def_ext">default extensions</param>
    internal static void DSX(
      ref __Global.SupportedFilesState _self ,
      DRAROVEL_FileType ftype,
      string name,
      string Extensions,
      string def_ext
    )
    {
      _self.lst_files.Add(
        LorlaRel.RTL.__Global.Format(_self.stmplt_lng, new object[]{ name, Extensions, Extensions })
      );

      DRAROVEL_Tokenizer tkn = new DRAROVEL_Tokenizer() ;
      try
      {
        tkn.Execute(Extensions, new char[]{';'});
        {
          int _W_expr_W_idx ;
          int _W_expr_W_last ;
          _W_expr_W_last = tkn.Result.Count - 1 ;
          _W_expr_W_idx = 0 ;
          if (_W_expr_W_idx <= _W_expr_W_last)
          {
            _W_expr_W_last++ ;
            do
            {
              // Copy from index 1 drops the leading character of the pattern, so "*.shp" maps
              // ".shp" to the driver name.
              _self.lst_names.Add(LorlaRel.RTL.__Global.Format("%s=%s", new object[]{
               LorlaRel.RTL.__Global.Copy(
                 tkn.Result[_W_expr_W_idx],
                 1,
                 255
               ) , name }
              ));

              switch (ftype)
              {
                case DRAROVEL_FileType.Project:
                  __Global.pSR(ref _self, _self.lst_project, tkn.Result[_W_expr_W_idx]);
                break;
                case DRAROVEL_FileType.Vector:
                  __Global.pSR(ref _self, _self.lst_vector, tkn.Result[_W_expr_W_idx]);
                break;
                case DRAROVEL_FileType.Vector3D:
                  __Global.pSR(ref _self, _self.lst_vector3D, tkn.Result[_W_expr_W_idx]);
                break;
                case DRAROVEL_FileType.Pixel:
                  __Global.pSR(ref _self, _self.lst_pixel, tkn.Result[_W_expr_W_idx]);
                break;
                case DRAROVEL_FileType.Grid:
                  __Global.pSR(ref _self, _self.lst_grid, tkn.Result[_W_expr_W_idx]);
                break;
                default:
                  // nothing
                break;
              }
              _W_expr_W_idx++;
            }
            while (_W_expr_W_idx != _W_expr_W_last);
          }
        }
        // The whole extension string goes into the all-files list as one entry, alongside the
        // per-type lists.
        __Global.pSR(ref _self, _self.lst_all, Extensions);
      }
      finally
      {
        object __t0_di = tkn ;
        LorlaRel.RTL.__Global.FreeObject(ref __t0_di) ;
        tkn = (DRAROVEL_Tokenizer)__t0_di ;
      }

      tkn = new DRAROVEL_Tokenizer() ;
      try
      {
        tkn.Execute(def_ext, new char[]{';'});
        {
          int _W_expr_W_idx ;
          int _W_expr_W_last ;
          _W_expr_W_last = tkn.Result.Count - 1 ;
          _W_expr_W_idx = 0 ;
          if (_W_expr_W_idx <= _W_expr_W_last)
          {
            _W_expr_W_last++ ;
            do
            {
              // Any default extension starting with "*.ttk" is collapsed into the single wildcard
              // "*.ttk*".
              if( LorlaRel.RTL.__Global.Pos( "*.ttk", tkn.Result[_W_expr_W_idx] ) == 0  )
              {
                __Global.pSR(ref _self, _self.lst_common, "*.ttk*");
              } else {
                __Global.pSR(ref _self, _self.lst_common, tkn.Result[_W_expr_W_idx]);
              }

              _W_expr_W_idx++;
            }
            while (_W_expr_W_idx != _W_expr_W_last);
          }
        }
      }
      finally
      {
        object __t0_di = tkn ;
        LorlaRel.RTL.__Global.FreeObject(ref __t0_di) ;
        tkn = (DRAROVEL_Tokenizer)__t0_di ;
      }
    }

    /// <summary>
    /// Add an extension to the list if not yet present.
    /// </summary>
    /// <param name="_self">__Global data</param>
    /// <param name="list">string list for extensions</param>
    /// <param name="str">extension to add</param>
    internal static void pSR(
      ref __Global.SupportedFilesState _self ,
      RTL.TStringList list ,
      string str
    )
    {
      Int32 index = 0;
      switch (str)
      {
        // "*.*" is never stored, so it does not appear in any filter list.
        case "*.*":
          break;
        default:
          // This keeps each list free of duplicates.
          if (!list.Find(str, ref index))
          {
            list.Add(str);
          }
          break;
      }
    }

    /// <summary>
    /// Extracts extensions for one driver.
    /// </summary>
    /// <param name="_self">__Global data</param>
    /// <param name="str">string separated by ';'</param>
    /// <param name="_default">
    ///   if false, an empty string is returned; otherwise all extensions
    ///   starting with '.' will be prefixed by '*'
    /// </param>
    internal static string xSP(
      ref __Global.SupportedFilesState _self ,
      string str ,
      bool _default
    )
    {
      DRAROVEL_Tokenizer tkn ;
      string res = "" ;
      // Passing false returns an empty string, so drivers that are not common add nothing to the
      // common list.
      if( !_default )
        return res ;

      tkn = new DRAROVEL_Tokenizer() ;
      try
      {
        tkn.ExecuteEx( str, ';' ) ;
        {
          int _W_expr_W_idx ;
          int _W_expr_W_last ;
          _W_expr_W_last = tkn.Result.Count - 1 ;
          _W_expr_W_idx = 0 ;
          if( _W_expr_W_idx <= _W_expr_W_last )
          {
            _W_expr_W_last++ ;
            do
            {
              // Empty tokens, such as those from ";;", are skipped.
              if( LorlaRel.RTL.__Global.IsStringEmpty( tkn.Result[ _W_expr_W_idx ] ) )
              {
                _W_expr_W_idx++;
                continue;
              }

              // An entry like ".shp" becomes "*.shp"; entries already in wildcard form are copied
              // as they are.
              if( tkn.Result[ _W_expr_W_idx ][ 0 ] == '.' )
              {
                res = res + "*" + tkn.Result[ _W_expr_W_idx ] ;
              }
              else
              {
                res += tkn.Result[ _W_expr_W_idx ] ;
              }
              if( _W_expr_W_idx < tkn.Result.Count - 1  )
              {
                res += ";" ;
              }

              _W_expr_W_idx++;
            }
            while (_W_expr_W_idx != _W_expr_W_last);
          }
        }
      }
      finally
      {
        object __t0_di = tkn ;
        LorlaRel.RTL.__Global.FreeObject(ref __t0_di) ;
        tkn = (DRAROVEL_Tokenizer)__t0_di ;
      }
      return res ;
    }

    /// <summary>
    /// Create a list of registred extensions.
    /// </summary>
    /// <param name="_self">__Global data</param>
    /// <param name="_type">layer type</param>
    /// <param name="Ops">what operations</param>
    /// <param name="ftype">file type list to fill</param>
    internal static void sSt(
      ref __Global.SupportedFilesState _self ,
      DRAROVEL_RegisteredLayerType _type ,
      DRAROVEL_RegisteredOperationType Ops,
      DRAROVEL_FileType ftype
    )
    {
      // The uniqueness list is reset on each call, so a driver is deduplicated only within one
      // filter build.
      _self.lst_unique.Clear();
      { 
        int _W_expr_W_idx ;
        int _W_expr_W_last ;
        _W_expr_W_last = lstRegisteredLayers.Count - 1 ;
        _W_expr_W_idx = 0 ;
        if (_W_expr_W_idx <= _W_expr_W_last)
        {
          _W_expr_W_last++ ;
          do
          {
            _self.rl = lstRegisteredLayers[ _W_expr_W_idx ] ;
            var typeCond = (_type == _self.rl.LayerType );
            // Operations is a bit field indexed by the enum value. For example Ops = 2 tests bit
            // 0x4.
            var opsMatch = 0 != ( ( 1 << (int)Ops ) & _self.rl.Operations ) ;
            if( typeCond && opsMatch )
            {
              // A driver registered more than once contributes its extensions only once.
              if( _self.lst_unique.IndexOf( _self.rl.DriverName ) < 0 )
              {
                // The second list is the driver's extensions when the driver is marked Common, and
                // empty otherwise.
                __Global.DSX(
                  ref _self,
                  ftype,
                  _self.rl.DriverInfo,
                  __Global.xSP(
                    ref _self,
                    _self.rl.Extensions,
                    true
                  ),
                  __Global.xSP(
                    ref _self,
                    _self.rl.Extensions,
                    _self.rl.Common
                  )
                );
                _self.lst_unique.Add( _self.rl.DriverName );
              }
             }
             _W_expr_W_idx++;
          }
          while (_W_expr_W_idx != _W_expr_W_last);
        }
      }
    }

    /// <summary>
    /// Convert an operation set into an integer bit mask.
    /// </summary>
    /// <param name="_self">__Global data</param>
    /// <returns>
    ///   bit mask of operations; 0 if the set is not valid
    /// </returns>
    internal static int qSo(
      ref __Global.TV _self
    )
{
    int res = default ;
    // The mask is valid only in the range 1..15. Zero, or anything above 15, returns 0.
    int ops = (int)_self._operations ;

    // only combinations of the four operation flags are valid
    if( ( ops >= 1 ) && ( ops <= 15 ) )
      res = ops ;

    return res;
}
    }
}
