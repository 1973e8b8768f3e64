  using System;
  using LorlaRel.RTL;
using ADODB;
using ADOX;
using Oracle.ManagedDataAccess.Client;
using System.Linq;
using System.ComponentModel;
using System.Device.Location;
using System.Resources;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Reflection;

namespace LorlaRel.RENNORIX
{
    public static partial class __Global
    {

    /// <summary>
    /// Anah11
    /// </summary>
    /// <returns></returns>
    internal static Internal.G87 HVJ()
    {
      if ( rOb == null )
        rOb = new Internal.G87();
      Internal.G87 result = rOb;
      return result;
    }

    /// <summary>
    /// Returns a point structure.
    /// </summary>
    /// <param name="X">X coordinate.</param>
    /// <param name="Y">Y coordinate.</param>
    /// <param name="E">east coordinate.</param>
    /// <param name="N">north coordinate.</param>
    /// <returns>Internal.MapIntBox.</returns>
    internal static Internal.MapIntBox gVy( int X, int Y, int E, int N )
    {
      Internal.MapIntBox result;
      result.XMin = X;
      result.YMin = Y;
      result.XMax = E;
      result.YMax = N;
      return result;
    }

    /// <summary>
    /// Returns the area of an extent.
    /// </summary>
    /// <param name="extent">extent object </param>
    /// <returns>Double value.</returns>
    internal static double EVW( Internal.MapIntBox extent )
    {
      long p1 = extent.XMin;
      long p2 = extent.YMin;
      long p3 = extent.XMax;
      long p4 = extent.YMax;
      // The coordinates are widened to long before subtracting and multiplying. 2000000 by 2000000
      // is 4e12, which would overflow int. An extent with E < X or N < Y gives a negative or zero
      // area.
      double result = ( p3 - p1 ) * ( p4 - p2 );
      return result;
    }

    internal static DRAROVEL_ThreadClass yOY;

    /// <summary>
    ///   Get single instance of THREAD object for CPU time measurements.
    /// </summary>
    /// <returns>
    ///   DRAROVEL_ThreadClass
    /// </returns>
    internal static DRAROVEL_ThreadClass AVE()
    {
      if ( yOY == null )
        yOY = new DRAROVEL_ThreadClass();
      DRAROVEL_ThreadClass result = yOY;
      return result;
    }

    /// <summary>
    /// Read bitmap from configuration and pass it to the setter.
    /// </summary>
    /// <param name="cfg">configuration handle</param>
    /// <param name="setter">bitmap setter</param>
    /// <param name="name">parameter name</param>
    /// <param name="defaultBitmap">bitmap used if none was read</param>
    internal static void cVC( DRAROVEL_ConfigAbstract cfg, Internal.ConfigBitmapSetter setter, string name,
        DRAROVEL_Bitmap defaultBitmap )
    {
      // The cast means cfg must be a DRAROVEL_Config. ReadBitmap returns null when the entry is
      // absent, and the default is then used.
      DRAROVEL_Bitmap bmp = ( cfg as DRAROVEL_Config ).ReadBitmap( name, null );
      if ( bmp != null )
      {
        setter( bmp );
        { object para1 = bmp; LorlaRel.RTL.__Global.FreeObject( ref para1 ); bmp = (DRAROVEL_Bitmap)para1; };
      }
      else
        setter( defaultBitmap );
    }

    /// <summary>
    /// Chech if configuration version match.
    /// </summary>
    /// <param name="cfg">configuration handle</param>
    /// <param name="ver">expected version</param>
    /// <returns>True if match</returns>
    internal static bool bVf(DRAROVEL_Config cfg, int ver)
    {
      bool result;
      result = cfg.Version == ver;
      return result;
    }

    /// <summary>
    /// Encode symbol, stock or field line.
    /// </summary>
    /// <param name="symb">source symbol</param>
    /// <param name="src">source line</param>
    /// <param name="stock">source pen</param>
    /// <param name="field">source field</param>
    /// <returns>encoded line</returns>
    internal static string YV4( DRAROVEL_SymbolAbstract symb, string src, DRAROVEL_PenStyle stock,
        DRAROVEL_ParamsField field )
    {
      // An explicit non-empty source line always wins over symbol, field and stock.
      if ( !LorlaRel.RTL.__Global.IsStringEmpty( src ) )
        return src;
      else if ( symb != null )
      {
        // Line-ex symbols whose name starts with '&' are written as CODE, and YV9 turns them back
        // into '&' names.
        if ( ( symb is DRAROVEL_SymbolLineEx ) && ( symb.Name[0] == '&' ) )
          return "CODE:" + symb.Name;
        else
          return "SYMBOL:" + symb.Name;
      }
      else if ( ( field != null ) && ( !LorlaRel.RTL.__Global.IsStringEmpty( field.Field ) ) )
        return "FIELD:" + field.Field;
      else
        return "STOCK:" + ConstructParamPen( stock );
    }

    /// <summary>
    /// Decode symbol, stock or field line.
    /// </summary>
    /// <param name="cfg">configuration object</param>
    /// <param name="prms">parameters object</param>
    /// <param name="src">source line</param>
    /// <param name="symb">result symbol</param>
    /// <param name="stock">result stock</param>
    /// <param name="field">result field</param>
    /// <param name="withField">should parse FIELD type</param>
    internal static void YV9(
                           DRAROVEL_Config cfg,
                           DRAROVEL_ParamsAbstract prms,
                           string src,
                           ref DRAROVEL_SymbolAbstract symb,
                           ref DRAROVEL_PenStyle stock,
                           ref DRAROVEL_ParamsField field,
                           bool withField
                           )
    {
      __Global.PenDecodeState state;
      string tparams;

      // A GIS_PARAM_NIL line leaves every output unchanged.
      if ( src == GIS_PARAM_NIL )
        return;

      state = new __Global.PenDecodeState();
      tparams = null;
      UVh( src, ref state.stype, ref tparams );

      // SYMBOL and CODE are recognised only when withField is true. Otherwise such a line falls
      // through the other branches and ends in Abort.
      if ( withField && IsType( ref state, "SYMBOL" ) )
      {
        if ( cfg != null )
          symb = ParamSymbol( cfg.AbsolutePath( tparams ), null );
        else
          symb = ParamSymbol( tparams, null );

        { object para1 = field; LorlaRel.RTL.__Global.FreeObject( ref para1 ); field = (DRAROVEL_ParamsField)para1; };
      }
      else if ( withField && IsType( ref state, GIS_PARAMTXT_TYPE_CODE ) )
      {
        // '&' is added if missing, to match how YV4 writes CODE lines.
        if ( tparams[0] == '&' )
          symb = ParamSymbol( tparams, null );
        else
          symb = ParamSymbol( "&" + tparams, null );
        { object para1 = field; LorlaRel.RTL.__Global.FreeObject( ref para1 ); field = (DRAROVEL_ParamsField)para1; };
      }
      else if ( IsType( ref state, GIS_PARAMTXT_TYPE_STOCK ) )
      {
        symb = null;
        stock = ParamPen( tparams, DRAROVEL_PenStyle.Solid );
        { object para1 = field; LorlaRel.RTL.__Global.FreeObject( ref para1 ); field = (DRAROVEL_ParamsField)para1; };
      }
      else if ( IsType( ref state, GIS_PARAMTXT_TYPE_FIELD ) )
      {
        // An existing field object is reused, and only its name is replaced.
        if ( field == null )
          field = new DRAROVEL_ParamsField( prms );
        field.Field = tparams;
      }
      else
        LorlaRel.RTL.__Global.Abort();
    }

    /// <summary>
    /// Encode symbol, stock line.
    /// </summary>
    /// <param name="symb">source symbol</param>
    /// <param name="stock">source stock</param>
    /// <returns>encoded line</returns>
    internal static string qVj( DRAROVEL_SymbolAbstract symb, DRAROVEL_MarkerStyle stock )
    {
      if ( symb != null )
        return "SYMBOL:" + symb.Name;
      else
        return "STOCK:" + ConstructParamMarker( stock );
    }

    /// <summary>
    /// Decode symbol, stock line.
    /// </summary>
    /// <param name="cfg">configuration object</param>
    /// <param name="src">source line</param>
    /// <param name="symb">result symbol</param>
    /// <param name="stock">result stock</param>
    /// <param name="withField">should parse FIELD type</param>
    internal static void OVM( DRAROVEL_Config cfg, string src, ref DRAROVEL_SymbolAbstract symb,
                          ref DRAROVEL_MarkerStyle stock, bool
                            withField )
    {
      __Global.RY state;
      string tparams;


      // GIS_PARAM_NIL leaves symb and stock unchanged.
      if ( src == GIS_PARAM_NIL ) return;

      state = new __Global.RY();
      tparams = null;
      UVh( src, ref state.stype, ref tparams );

      // SYMBOL is accepted only when withField is true. Any type other than STOCK ends in Abort.
      if ( withField && IsType( ref state, "SYMBOL" ) )
      {
        if ( cfg != null )
          symb = ParamSymbol( cfg.AbsolutePath( tparams ), null );
        else
          symb = ParamSymbol( tparams, null );
      }
      else if ( IsType( ref state, GIS_PARAMTXT_TYPE_STOCK ) )
      {
        symb = null;
        stock = ParamMarker( tparams, DRAROVEL_MarkerStyle.Cross );
      }
      else
        LorlaRel.RTL.__Global.Abort();

    }

    /// <summary>
    /// Encode symbol, bitmap or stock line.
    /// </summary>
    /// <param name="symb">source symbol</param>
    /// <param name="bitmap">source bitmap</param>
    /// <param name="stock">source stock</param>
    /// <returns>encoded line</returns>
    internal static string aVa( DRAROVEL_SymbolAbstract symb, DRAROVEL_Bitmap bitmap, DRAROVEL_BrushStyle
                              stock )
    {
      if ( symb != null )
      {
        if ( symb is DRAROVEL_SymbolHatch )
          return "HATCH:" + symb.Name;
        else
          return "SYMBOL:" + symb.Name;
      }
      else if ( !DRAROVEL_Bitmap.IsNilOrEmpty( bitmap ) )
        return "TEXTURE:" + bitmap.Path;
      else
        return "STOCK:" + ConstructParamPattern( stock );
    }

    /// <summary>
    /// Decode symbol, bitmap or stock line.
    /// </summary>
    /// <param name="cfg">configuration object</param>
    /// <param name="src">source line</param>
    /// <param name="symb">result symbol</param>
    /// <param name="bitmap">result bitmap</param>
    /// <param name="stock">result stock</param>
    /// <param name="withField">should parse FIELD type</param>
    internal static void gV7(
                           DRAROVEL_Config cfg,
                           string src,
                           ref DRAROVEL_SymbolAbstract symb,
                           ref DRAROVEL_Bitmap bitmap,
                           ref DRAROVEL_BrushStyle stock,
                           bool withField
                           )
    {
      __Global.PatternDecodeState state;
      string tparams;

      // GIS_PARAM_NIL leaves symb, bitmap and stock unchanged.
      if ( src == GIS_PARAM_NIL ) return;

      state = new __Global.PatternDecodeState();
      tparams = null;
      UVh( src, ref state.stype, ref tparams );

      if ( withField && IsType( ref state, "SYMBOL" ) )
      {
        if ( cfg != null )
          symb = ParamSymbol( cfg.AbsolutePath( tparams ), null );
        else
          symb = ParamSymbol( tparams, null );
        bitmap = null;
      }
      else if ( withField && IsType( ref state, "HATCH" ) )
      {
        // HATCH passes the whole source line, type prefix included, to ParamSymbol, not just the
        // params.
        symb = ParamSymbol( src, null );
        bitmap = null;
      }
      else if ( IsType( ref state, GIS_PARAMTXT_TYPE_TEXTURE ) )
      {
        symb = null;
        // Texture paths are resolved against the configuration location when cfg is present.
        if ( cfg != null )
          bitmap = ParamBitmap( cfg.AbsolutePath( tparams ), null );
        else
          bitmap = ParamBitmap( tparams, null );
      }
      else if ( IsType( ref state, GIS_PARAMTXT_TYPE_STOCK ) )
      {
        symb = null;
        bitmap = null;
        // Each branch clears the outputs it does not set, so only one of symbol, bitmap and stock
        // remains.
        stock = ParamPattern( tparams, DRAROVEL_BrushStyle.Solid );
      }
      else
        LorlaRel.RTL.__Global.Abort();

    }

    /// <summary>
    /// Encode symbol.
    /// </summary>
    /// <param name="symb">source symbol</param>
    /// <returns>encoded line</returns>
    internal static string kVD( DRAROVEL_SymbolAbstract symb )
    {
      if ( symb != null )
        return "SYMBOL:" + symb.Name;
      else
        return GIS_PARAM_NIL;
    }

    /// <summary>
    /// Decode symbol.
    /// </summary>
    /// <param name="cfg">configuration object</param>
    /// <param name="src">source line</param>
    /// <param name="symb">result symbol</param>
    internal static void KV2( DRAROVEL_Config cfg, string src, ref DRAROVEL_SymbolAbstract symb )
    {
      __Global.Jm state;
      string tparams;


      if ( src == GIS_PARAM_NIL ) return;

      state = new __Global.Jm();
      tparams = null;
      UVh( src, ref state.stype, ref tparams );

      if ( IsType( ref state, "SYMBOL" ) )
      {
        if ( cfg != null )
          symb = ParamSymbol( cfg.AbsolutePath( tparams ), null );
        else
          symb = ParamSymbol( tparams, null );
      }
      else
        LorlaRel.RTL.__Global.Abort();

    }

    /// <summary>
    /// Encode color/field.
    /// </summary>
    /// <param name="color">source color</param>
    /// <param name="field">source field</param>
    /// <returns>encoded line</returns>
    internal static string fVF( DRAROVEL_Color color, DRAROVEL_ParamsField field )
    {
      if ( ( field != null ) && ( !LorlaRel.RTL.__Global.IsStringEmpty( field.Field ) ) )
      {
        // The unit is appended as a third token only when set. sVv reads it back through FVw.
        if ( field.sType == "" )
          return "FIELD:" + field.Field;
        else
          return "FIELD:" + field.Field + ':' + field.sType;
      }
      else if ( color.ARGB == DRAROVEL_Color.RenderColor.ARGB )
        return GIS_PARAMTXT_TYPE_RENDERER;
      else
        return "ARGB:" + LorlaRel.RTL.__Global.IntToHex( ( Int32 )color.ARGB, 8 );
    }

    /// <summary>
    /// Decode color/field.
    /// </summary>
    /// <param name="prms">parameters object</param>
    /// <param name="src">source line</param>
    /// <param name="color">result color</param>
    /// <param name="field">result field</param>
    internal static void sVv( DRAROVEL_ParamsAbstract prms, string src, ref DRAROVEL_Color color,
        ref DRAROVEL_ParamsField field )
    {
      __Global.ColorFieldDecodeState state;

      string svalue,funit;


      if ( src == GIS_PARAM_NIL ) return;

      state = new __Global.ColorFieldDecodeState();
      svalue = null;
      funit = null;
      // FVw is used instead of UVh so that a FIELD line keeps its unit as the third token.
      FVw( src, ref state.stype, ref svalue, ref funit );

      if ( IsType( ref state, GIS_PARAMTXT_TYPE_ARGB ) )
      {
        // The "$" prefix makes StrToInt read hex. More than 6 digits, such as "80FF0000", is read
        // as ARGB. Six or fewer, such as "FF0000", is read as RGB.
        if ( svalue.Length > 6 )
        color = DRAROVEL_Color.FromARGB( (UInt32)LorlaRel.RTL.__Global.StrToInt( "$" + svalue ) );
        else
          color =
              DRAROVEL_Color.FromRGB(
                           ( UInt32 ) LorlaRel.RTL.__Global.StrToInt( "$" + svalue )
                           );
        { object para1 = field; LorlaRel.RTL.__Global.FreeObject( ref para1 ); field = (DRAROVEL_ParamsField)para1; };
      }
      else if ( IsType( ref state, GIS_PARAMTXT_TYPE_RENDERER ) )
      {
        color = DRAROVEL_Color.RenderColor;
        { object para1 = field; LorlaRel.RTL.__Global.FreeObject( ref para1 ); field = (DRAROVEL_ParamsField)para1; };
      }
      else if ( IsType( ref state, GIS_PARAMTXT_TYPE_FIELD ) )
      {
        // An existing field object is reused, and both its name and its unit are replaced.
        if ( field == null )
          field = new DRAROVEL_ParamsField( prms );
        field.Field = svalue;
        field.sType = funit;
      }
      else
        LorlaRel.RTL.__Global.Abort();
    }

    /// <summary>
    /// Encode position/field.
    /// </summary>
    /// <param name="position">source position</param>
    /// <param name="field">source field</param>
    /// <returns>encoded line</returns>
    internal static string hVg( DRAROVEL_LabelPosition position, DRAROVEL_ParamsField field )
    {
      if ( ( field != null ) && ( !LorlaRel.RTL.__Global.IsStringEmpty( field.Field ) ) )
        return "FIELD:" + field.Field;
      else
        return "STOCK:" + ConstructParamPosition( position );
    }

    /// <summary>
    /// Decode position/field.
    /// </summary>
    /// <param name="prms">parameters object</param>
    /// <param name="src">source line</param>
    /// <param name="position">result position</param>
    /// <param name="field">result field</param>
    internal static void dVU( DRAROVEL_ParamsAbstract prms, string src, ref DRAROVEL_LabelPosition
                            position, ref DRAROVEL_ParamsField field )
    {
      __Global.PositionDecodeState state;
      string tparams;


      if ( src == GIS_PARAM_NIL ) return;

      state = new __Global.PositionDecodeState();
      tparams = null;
      UVh( src, ref state.stype, ref tparams );

      if ( IsType( ref state, GIS_PARAMTXT_TYPE_FIELD ) )
      {
        if ( field == null )
          field = new DRAROVEL_ParamsField( prms );
        field.Field = tparams;
      }
      else if ( IsType( ref state, GIS_PARAMTXT_TYPE_STOCK ) )
      {
        // The current position is passed as the fallback for ParamPosition.
        position = ParamPosition( tparams, position );
        { object para1 = field; LorlaRel.RTL.__Global.FreeObject( ref para1 ); field = (DRAROVEL_ParamsField)para1; };
      }
      else
        LorlaRel.RTL.__Global.Abort();

    }

    /// <summary>
    /// Converts the license.
    /// </summary>
    /// <param name="lic">The license saved in instance of DRAROVEL_Licensing.</param>
    /// <returns>License string.</returns>
    internal static string yV6( string lic )
    {
      string res = EpB( Rpe( lic ) );
      return res;
    }

    /// <summary>
    /// Automatically registers pipeline into TDK
    /// </summary>
    internal static void EnsurePipelineRegistered()
    {
      if ( isSelfPipelineRegistred ) return;
      isSelfPipelineRegistred = SelfInvokeClassMethod( "Unit_", "SelfRegisterPipeline" );
    }

    internal static bool isSelfPipelineRegistred;

    /// <summary>
    /// Checks if version is 10 or earlier. Works also for 11 editions.
    /// </summary>
    /// <param name="cfg">configuration handle</param>
    /// <returns>True if config for version 10 or earlier</returns>
    internal static bool kVx(DRAROVEL_ConfigAbstract cfg)
    {
      bool result;
      // Versions are stored times 1000: 10500 / 1000 = 10 passes, and 11000 / 1000 = 11 fails.
      result = ( cfg as DRAROVEL_Config ).Version / 1000 <= 10;
      return result;
    }

    /// <summary>
    /// Checks if version is 11.
    /// </summary>
    /// <param name="cfg">configuration handle</param>
    /// <returns>True if config for version 11</returns>
    internal static bool JVl(DRAROVEL_ConfigAbstract cfg)
    {
      bool result;
      // Integer division keeps only the major part, so every version from 11000 to 11999 matches.
      result = ( cfg as DRAROVEL_Config ).Version / 1000 == 11;
      return result;
    }

    /// <summary>
    /// Checks if version is one of the known ones (10 or earlier, or 11).
    /// </summary>
    /// <param name="cfg">configuration handle</param>
    /// <returns>True if kVx or JVl holds</returns>
    internal static bool isConfigAnyVersion(DRAROVEL_ConfigAbstract cfg)
    {
      return kVx( cfg ) || JVl( cfg );
    }

    /// <summary>
    /// Split string into type:params:params.
    /// </summary>
    /// <param name="src">source</param>
    /// <param name="result_type">type</param>
    /// <param name="result_param1">param 1</param>
    /// <param name="result_param2">param 2</param>
    internal static void FVw(
                           string src,
                           ref string result_type,
                           ref string result_param1,
                           ref string result_param2
                           )
    {
      DRAROVEL_Tokenizer tokens;

      result_type = "";
      result_param1 = "";
      result_param2 = "";

      tokens = new DRAROVEL_Tokenizer();
      try
      {
        // Unlike UVh, the type is not upper-cased here. "FIELD:pop:m" gives "FIELD", "pop" and
        // "m", and any tokens after the third are dropped.
        tokens.Execute( src, new char[] { ':' } );
        if ( tokens.Result.Count > 0 )
          result_type = tokens.Result[0];
        if ( tokens.Result.Count > 1 )
          result_param1 = tokens.Result[1];
        if ( tokens.Result.Count > 2 )
            result_param2 = tokens.Result[2];
      }
      finally
      {
        { object para1 = tokens;LorlaRel.RTL.__Global.FreeObject(ref para1);tokens = (DRAROVEL_Tokenizer)para1; };
      }
    }

    /// <summary>
    /// Split string into field:unit.
    /// </summary>
    /// <param name="param1">param1</param>
    /// <param name="src">source</param>
    internal static void jVn(ref string param1, string src)
    {
      DRAROVEL_Tokenizer tokens;

      tokens = new DRAROVEL_Tokenizer();
      try
      {
        // param1 is left unchanged when the tokenizer returns nothing.
        tokens.ExecuteEx(src, ':');
        if (tokens.Result.Count > 0)
          param1 = tokens.Result[0];
      }
      finally
      {
        { object para1 = tokens; LorlaRel.RTL.__Global.FreeObject(ref para1); tokens = (DRAROVEL_Tokenizer)para1; };
      }
    }

    /// <summary>
    /// Decode color.
    /// </summary>
    /// <param name="src">source line</param>
    /// <param name="color">result color</param>
    internal static void eVs( string src, ref DRAROVEL_Color color )
    {
      __Global.ColorDecodeState state;
      string svalue;

      if ( src == GIS_PARAM_NIL ) return;

      state = new __Global.ColorDecodeState();
      svalue = null;
      UVh( src, ref state.stype, ref svalue );

      if ( IsType( ref state, GIS_PARAMTXT_TYPE_ARGB ) )
      {
        // The hex digits follow the same length rule as sVv: more than 6 means ARGB, and 6 or
        // fewer means RGB.
        if ( svalue.Length > 6 )
        color = DRAROVEL_Color.FromARGB( (UInt32)LorlaRel.RTL.__Global.StrToInt( "$" + svalue ) );
        else
          color =
              DRAROVEL_Color.FromRGB(
                           ( UInt32 ) LorlaRel.RTL.__Global.StrToInt( "$" + svalue )
                           );
      }
      else if ( IsType( ref state, GIS_PARAMTXT_TYPE_RENDERER ) )
      {
        color = DRAROVEL_Color.RenderColor;
      }
      else
        LorlaRel.RTL.__Global.Abort();
    }
    }
}
