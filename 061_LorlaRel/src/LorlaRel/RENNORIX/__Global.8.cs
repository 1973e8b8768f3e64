/*
 * A guard routine and a handful of small helpers share this part of the static class. aVL runs a
 * loop that hops between numbered states. It either takes a fast exit when the Woz field already
 * marks a pass, or decodes a stored string into named entries, checks them, measures elapsed ticks
 * and inspects an attached debugger. Failed checks call Bp3 with text built from KVP results. The
 * Woz, Gos and Rr5 fields carry state from one call to the next. The other methods blend two
 * colours in AHSL or ARGB space, split a "type:params" string, map a boolean to a stream mode, and
 * adjust an integer.
 */
namespace LorlaRel.RENNORIX
{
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

  public static partial class __Global
  {
    /// <summary>
    /// Soft validation proc
    /// </summary>
    /// <param name="term">term to validate</param>
    internal static void aVL( Object term )
    {
        // The cUKey constants act as state labels for the loop below. j holds the current state,
        // each case assigns the next one, and reaching cUKey22 ends the loop; a label matters only
        // as a distinct case value.
        const int cUKey1 = 52552670;
        const int cUKey2 = 966246460;
        const int cUKey3 = 1186383548;
        const int cUKey4 = 1471066071;
        const int cUKey5 = 250229398;
        const int cUKey6 = 1370408579;
        const int cUKey7 = 308136641;
        const int cUKey8 = 1106745267;
        const int cUKey9 = 1060055237;
        const int cUKey10 = 493182708;
        const int cUKey11 = 2006527688;
        const int cUKey12 = 510721482;
        const int cUKey13 = 1959317423;
        const int cUKey14 = 1723244094;
        const int cUKey15 = 1402576212;
        const int cUKey16 = 1534969104;
        const int cUKey17 = 1842096299;
        const int cUKey18 = 522918606;
        const int cUKey19 = 1623314348;
        const int cUKey20 = 2050490657;
        const int cUKey21 = 944128609;
        const int cUKey22 = 471608664;
        const int cUKey23 = 1807186311;
        const int cUKey24 = 975522446;
        const int cUKey25 = 1166262698;
        const int cUKey26 = 1755046837;
        const int cUKey27 = 1499519218;
        const uint cUKey28 = 3932226693;
        const int cUKey29 = 167232039;
        const int cUKey30 = 1339565169;
        const int cUKey31 = 421909821;
        const int cUKey32 = 606224907;
        const int cUKey33 = 1904692716;

        string t2;
        ushort year, month, day;
        TStringList sl = null;
        string st = null;
        // cpusec and tick start equal, so the elapsed-time test in state cUKey27 sees a difference
        // of 0 on any path that never reads the clock, such as the fast pass through cUKey5.
        long cpusec = 2968875023;
        long tick = 2968875023;
        int j = cUKey1;
        // f accumulates values along the path taken, and the finally block checks it. The fast
        // pass leaves f at exactly 1.3863597171678124. The full path leaves it at Sin of the tick
        // angle plus small positive increments.
        double f = 0;
        try
        {
            while ( j != cUKey22 )
            {
              switch( j )
              {
                case cUKey30:
                  {
                    f = 2.3452331594550387E-09;
                    j = cUKey2;
                  }
                  break;
                case cUKey1:
                  {
                    // j equals cUKey1 here, so the difference is zero and control always moves to
                    // cUKey3; the same holds for the test in cUKey3.
                    if( j - cUKey1 > 0 )
                      j = cUKey29;
                    else
                      j = cUKey3;
                  }
                  break;
                case cUKey2:
                  {
                    f = 3.251336779634663E-09;
                    j = cUKey4;
                  }
                  break;
                case cUKey3:
                  {
                    if( j - cUKey3 > 0 )
                      j = cUKey8;
                    else
                    {
                      // When Woz already equals cUKey28, the call jumps to cUKey5 and ends without
                      // reading the clock or the stored string.
                      if( Woz != cUKey28 )
                        j = cUKey6;
                      else
                        j = cUKey5;
                    }
                  }
                  break;
                case cUKey4:
                  {
                    f = 2.135589091150885E-09;
                    j = cUKey29;
                  }
                  break;
                case cUKey5:
                  {
                    f = 1.3863597171678124;
                    j = cUKey27;
                  }
                  break;
                case cUKey29:
                  {
                    f = 1.878582999032735E-08;
                    j = cUKey7;
                  }
                  break;
                case cUKey6:
                  {
                    f += 2.2924496400060797E-09;
                    // The pass is cached without further checks only when term is non-null and one
                    // of three conditions holds: the code runs in designer mode, le9SqrAZvawtICLF
                    // is set, or the process name matches a KVP-decoded name. A null term always
                    // takes the full path.
                    if( ( term != null ) && ( ( LicenseManager.UsageMode == LicenseUsageMode.Designtime ) || le9SqrAZvawtICLF || ( Process.GetCurrentProcess().ProcessName == KVP( "MgAbPcNRbMn4OnMdcNqD0NYOPvCwVCTr7ZQtPziK+95vB39fFHW+3w==" ) ) ) )
                    {
                        Woz = cUKey28;
                        j = cUKey5;
                    }
                    else
                      j = cUKey8;
                  }
                  break;
                case cUKey7:
                  {
                    f = 1.0195453041203863E-08;
                    j = cUKey9;
                  }
                  break;
                case cUKey8:
                  {
                    // tick is taken here, and cUKey18 later stores a second reading in cpusec. If
                    // more than about 2127 ticks separate the two readings, cUKey27 routes to
                    // cUKey24, which calls Bp3.
                    tick = LorlaRel.RTL.__Global.GetTickCount();
                    f = LorlaRel.RTL.__Global.Sin( ( tick % 360 ) * Math.PI / 180 );
                    st = "";
                    // With a debugger attached the source string comes from tVH. Otherwise, or
                    // when tVH returns an empty string, cUKey10 takes it from the cached Gos
                    // field.
                    if( Debugger.IsAttached )
                      st = tVH();
                    if( st != "" )
                      j = cUKey12;
                    else
                      j = cUKey10;
                  }
                  break;
                case cUKey9:
                  {
                    f = 2.9636122193788976E-09;
                    j = cUKey11;
                  }
                  break;
                case cUKey10:
                  {
                    f += 9.173100259705666E-09;
                    st = Gos;
                    j = cUKey12;
                  }
                  break;
                case cUKey11:
                  {
                    f = 1.5656861713785597E-09;
                    j = cUKey13;
                  }
                  break;
                case cUKey12:
                  {
                    f += 2.215294482740054E-09;
                    // DVR receives st together with the current f. At this point f equals Sin of
                    // the tick angle plus the increments added in cUKey10, when that state ran,
                    // and in this state.
                    t2 = DVR( st, f );
                    if( sl != null )
                      sl = null;
                    sl = new TStringList();
                  sl.Delimiter = ';';
                  sl.StrictDelimiter = true;
                  // Replacing every ';' with a carriage return puts each entry on its own line, so
                  // get_Values can find it by name; for example, "a=1;b=2" becomes the lines "a=1"
                  // and "b=2".
                  sl.Text = t2.Replace( ";", "\r" );
                  j = cUKey14;
                }
                break;
              case cUKey13:
                {
                  f = 1.6034117885705104E-09;
                  j = cUKey31;
                }
                break;
              case cUKey14:
                {
                  f += 7.306191624407069E-09;
                  // A non-empty entry caches the pass in Woz, and an empty one calls Bp3. Either
                  // way, control continues to cUKey16.
                  if( sl.get_Values( KVP( "r4qEMKXDCJy3B+yzvKi1+dYBbTtA2uwVr22LRZ/X9c9zr88a+BJthU6rLYLZaRfQ" ) ) != "" )
                      Woz = cUKey28;
                  else
                      { Bp3( string.Concat( KVP( BRKSkXLjTYn7Vi5ovZcWfsnB6c ), KVP( RMoUW8aJHwMj34eVTFPQzOmnOI ), KVP( MFWGsr608iRQq99KjGp5xBnpp5I ) ), 0 ); }
                  j = cUKey16;
                }
                break;
              case cUKey15:
                {
                  f = 2.2398730469769247E-09;
                  j = cUKey17;
                }
                break;
              case cUKey16:
                {
                  f += 1.221172359921801E-08;
                  // The current date becomes a yyyymmdd string. Month and day are padded by
                  // prefixing "0" and keeping the last two characters, so month 3 gives "03" and
                  // month 11 gives "011", then "11". Equal-length digit strings compare ordinally
                  // in date order, and an empty entry skips the check.
                  LorlaRel.RTL.__Global.DecodeDate( LorlaRel.RTL.__Global.Now(), out year, out month, out day );
                  string s1 = LorlaRel.RTL.__Global.IntToStr( year );
                  string s2 = "0" + LorlaRel.RTL.__Global.IntToStr( month );
                  string s3 = "0" + LorlaRel.RTL.__Global.IntToStr( month );
                  string p2 = LorlaRel.RTL.__Global.Copy( s2, s3.Length - 2, 2 );
                  string s4 = "0" + LorlaRel.RTL.__Global.IntToStr( day );
                  string s5 = "0" + LorlaRel.RTL.__Global.IntToStr( day );
                  string p3 = LorlaRel.RTL.__Global.Copy( s4, s5.Length - 2, 2 );
                  if( ( string.CompareOrdinal( s1 + p2 + p3, sl.get_Values( KVP( "1/PEtCS8xPuVB+HxZnEHbirFdo0d6OouuGtTy1HN0xXnlBXNq8287Hc4tOfNCC2w" ) ) ) > 0 ) && ( sl.get_Values( KVP( "1/PEtCS8xPuVB+HxZnEHbirFdo0d6OouuGtTy1HN0xXnlBXNq8287Hc4tOfNCC2w" ) ) != "" ) )
                      { Bp3( string.Concat( KVP( R8MsdWPGtGByuEeKKTmH2VOv8o ), KVP( XK3hqxThRU71GquoMXTLwADXQ1Y ) ), 0 ); }
                  j = cUKey18;
                }
                break;
              case cUKey17:
                {
                  f = 1.7054443110793053E-09;
                  j = cUKey32;
                }
                break;
              case cUKey18:
                {
                  f += 2.4939572290287032E-09;
                  // A KVP-decoded constant is compared with another entry in the same way. cpusec
                  // is read only when this check passes, so the timing test measures the span from
                  // cUKey8 to here.
                  if( ( string.CompareOrdinal( KVP( Uecp2CJNH3v5NTOdEFA0t3eP4 ), sl.get_Values( KVP( "+GGfm8KaougtNqRqVRqQDqlRpx1k3yreVUy+X1780RfaH8BNqSSjeg==" ) ) ) > 0 ) && ( sl.get_Values( KVP( "+GGfm8KaougtNqRqVRqQDqlRpx1k3yreVUy+X1780RfaH8BNqSSjeg==" ) ) != "" ) )
                      { Bp3( string.Concat( new string[] { KVP( BRKSkXLjTYn7Vi5ovZcWfsnB6c ), KVP( eRz1IEVOlN8K9WiQrT9YwzVkzTo ), KVP( RMoUW8aJHwMj34eVTFPQzOmnOI ), KVP( MFWGsr608iRQq99KjGp5xBnpp5I ) } ), 0 ); }
                  else
                    cpusec = LorlaRel.RTL.__Global.GetTickCount();
                  j = cUKey20;
                }
                break;
              case cUKey19:
                {
                  f = 1.9352953156980247E-09;
                  j = cUKey21;
                }
                break;
              case cUKey20:
                {
                  f += 1.6333084176045892E-09;
                  if( Debugger.IsAttached )
                  {
                    // Under a debugger, the entry checked against LVo() is filled from the first
                    // entry when that one is non-empty, and from a third entry otherwise.
                    if( sl.get_Values( KVP( "37c1TgUb7ubm+7iKIgBIhUuvJpVRZGRK75QRj5Ba46riexpG+PQnYg==" ) ) != "" )
                      sl.set_Values( KVP( "Z0toampVXbivK6wYwOgaFhAMQAfKpgeLJ10a++IGCJ8umHmmkSGBft3lU+623+Rn" ), sl.get_Values( KVP( "37c1TgUb7ubm+7iKIgBIhUuvJpVRZGRK75QRj5Ba46riexpG+PQnYg==" ) ) );
                    else
                      sl.set_Values( KVP( "Z0toampVXbivK6wYwOgaFhAMQAfKpgeLJ10a++IGCJ8umHmmkSGBft3lU+623+Rn" ), sl.get_Values( KVP( "uQLsiSc3tCX3ydmvAVHim1thqnWGLxGILZ0qjbAPa0ZKQIoJPD+8Ow==" ) ) );

                    if( ( sl.get_Values( KVP( "Z0toampVXbivK6wYwOgaFhAMQAfKpgeLJ10a++IGCJ8umHmmkSGBft3lU+623+Rn" ) ) != "" ) && ( LVo() != sl.get_Values( KVP( "Z0toampVXbivK6wYwOgaFhAMQAfKpgeLJ10a++IGCJ8umHmmkSGBft3lU+623+Rn" ) ) ) )
                    {
                      if( sl.get_Values( KVP( "37c1TgUb7ubm+7iKIgBIhUuvJpVRZGRK75QRj5Ba46riexpG+PQnYg==" ) ) == "" )
                      {
                        sl.set_Values( KVP( "37c1TgUb7ubm+7iKIgBIhUuvJpVRZGRK75QRj5Ba46riexpG+PQnYg==" ), vVA( sl.get_Values( KVP( "uQLsiSc3tCX3ydmvAVHim1thqnWGLxGILZ0qjbAPa0ZKQIoJPD+8Ow==" ) ) ) );
                        if( sl.get_Values( KVP( "37c1TgUb7ubm+7iKIgBIhUuvJpVRZGRK75QRj5Ba46riexpG+PQnYg==" ) ) != "" )
                          continue;
                      }
                      // When this metadata flag is false, the mismatch goes straight to Bp3. When
                      // it is true, the outcome depends on the calling assembly's
                      // DebuggableAttribute.
                      if( GisMetadataAsBoolean( "3ea2af48-2a32-46ac-876f-1e3cb35038c", false ) )
                      {
                        int i;
                        System.Diagnostics.StackTrace sf = new System.Diagnostics.StackTrace();
                        if( Rr5 == null )
                          Rr5 = System.Reflection.Assembly.GetExecutingAssembly();
                        Assembly ga = null;
                        // The walk starts at frame 1, skipping this method, and stops at the first
                        // frame whose method lives outside the executing assembly cached in Rr5.
                        // If every frame belongs to Rr5, ga ends as the last frame's assembly.
                        int last = sf.FrameCount - 1;
                        for( i = 1; i <= last; i++ )
                        {
                        ga = sf.GetFrame( i ).GetMethod().Module.Assembly;
                        if( ga != Rr5 )
                          break;
                        }
                        // If JIT tracking is enabled on the caller's DebuggableAttribute, Bp3 is
                        // called. In the other two cases Woz is cleared, so the next call takes
                        // the full path again from cUKey6.
                        var dbg = ga.GetCustomAttributes( typeof( DebuggableAttribute ), true );
                        if( ( dbg == null ) || ( dbg.Length == 0 ) )
                          Woz = 0;
                        else if( ( dbg[0] as DebuggableAttribute ).IsJITTrackingEnabled )
                          { Bp3( string.Concat( KVP( hf9ZiLn4oqYGTpjaHRrywtheddw ), KVP( ITBcaSGbKS4GT7Yn6piDon6w ) ), 0 ); }
                        else
                          Woz = 0;
                      }
                      else
                        { Bp3( string.Concat( KVP( hf9ZiLn4oqYGTpjaHRrywtheddw ), KVP( ITBcaSGbKS4GT7Yn6piDon6w ) ), 0 ); }
                    }
                    else
                      j = cUKey23;
                  }
                  // st is kept in Gos so that later calls reuse it in cUKey10; this runs whether
                  // or not a debugger is attached.
                  Gos = st;
                  j = cUKey23;
                }
                break;
              case cUKey21:
                {
                  f = 3.327504985700304E-09;
                  j = cUKey25;
                }
                break;
              case cUKey23:
                {
                  f += 3.838958474920412E-09;
                  j = cUKey27;
                }
                break;
              case cUKey25:
                {
                  f = 2.6937264297119732E-09;
                  j = cUKey26;
                }
                break;
              case cUKey24:
                {
                  f += 4.976872339031726E-09;
                  Bp3( string.Concat( KVP( BRKSkXLjTYn7Vi5ovZcWfsnB6c ), KVP( RMoUW8aJHwMj34eVTFPQzOmnOI ), KVP( MFWGsr608iRQq99KjGp5xBnpp5I ) ), 0 );
                  j = cUKey27;
                }
                break;
              case cUKey26:
                {
                  f = 1.7900335121311597E-09;
                  j = cUKey33;
                }
                break;
              case cUKey27:
                {
                  // Reached from the fast pass (difference 0) and from the full path. A gap larger
                  // than about 2127 between the two tick readings goes through cUKey24 to Bp3
                  // before the loop ends.
                  if( LorlaRel.RTL.__Global.Abs( cpusec - tick ) > 2126.85822648029 )
                    j = cUKey24;
                  else
                    j = cUKey22;
                }
                break;
              default:
                {
                  f += 4.976872339031726E-09;
                  j = cUKey24;
                }
                break;
            }
          }
      }
      finally
      {
        // This runs even when an exception escapes the loop. If that happens before cUKey8, tick
        // still holds its initial value: tick % 360 is 23, so the bound is Sin of 23 degrees,
        // about 0.39, and the tiny f falls below it, triggering Bp3. A normal run leaves f within
        // EPS7 of 1.386 or at or above the sine bound.
        if( ( LorlaRel.RTL.__Global.Abs( f - 1.3863597171678124 ) > LorlaRel.RTL.__Global.EPS7 ) && ( f < LorlaRel.RTL.__Global.Sin( ( tick % 360 ) * Math.PI / 180 ) ) )
          Bp3( string.Concat( KVP( BRKSkXLjTYn7Vi5ovZcWfsnB6c ), KVP( RMoUW8aJHwMj34eVTFPQzOmnOI ), KVP( MFWGsr608iRQq99KjGp5xBnpp5I ) ), 0 );
        else
        {
          if( sl != null )
          { sl = null; }
        }
      }
    }

    /// <summary>
    /// Version decode
    /// </summary>
    /// <returns>dsk</returns>
    internal static string xVu()
    {
      // Returns the same tVH string that aVL uses as its source when a debugger is attached.
      string st = ""; st = tVH(); return st;
    }

    /// <summary>
    /// Returns DRAROVEL_StreamMode depending on boolean.
    /// </summary>
    /// <param name="value">If true then return DRAROVEL_StreamMode.Create, else return
    /// DRAROVEL_StreamMode.Read.</param>
    /// <returns>DRAROVEL_StreamMode.Create or DRAROVEL_StreamMode.Read.</returns>
    internal static DRAROVEL_StreamMode bVG( bool value )
    {
      DRAROVEL_StreamMode result;
      if ( value ) result = DRAROVEL_StreamMode.Create; else result = DRAROVEL_StreamMode.Read;
      return result;
    }

    /// <summary>
    ///   Interpolate color.
    /// </summary>
    /// <param name="C1">
    ///   color ones
    /// </param>
    /// <param name="C2">
    ///   color two
    /// </param>
    /// <param name="VLow">
    ///   first value
    /// </param>
    /// <param name="VHigh">
    ///   second value
    /// </param>
    /// <param name="Value">
    ///   value to be interpolated
    /// </param>
    /// <param name="Factor">
    ///   steppness of interpolation
    /// </param>
    /// <param name="HSL">
    ///   HSL color model
    /// </param>
    /// <returns>
    ///   interpolated color
    /// </returns>
    internal static DRAROVEL_Color VVY(
      DRAROVEL_Color C1,
      DRAROVEL_Color C2,
      double VLow,
      double VHigh,
      double Value,
      double Factor  = 1,
      bool HSL  = false
      )
    {
      double hue;
      double lumin;
      double sat;
      double result;
      double diff = 0;
      double fact = 0;
      double fIntf;
      double sat1 = 0;
      double sat2 = 0;
      double lum1 = 0;
      double lum2 = 0;
      double a1 = 0;
      double a2 = 0;
      double inte1;
      double hue1 = 0;
      double hue2 = 0;
      double p = 0;
      double aExp = 0;
      double aExp2 = 0;

      // fIntf maps Value onto the span from VLow to VHigh. Equal bounds give 0, which reproduces
      // C1. Value is not clamped, so points outside the span extrapolate past either colour.
      diff = ( VHigh - VLow ) ;
      if ( GisIsSameValue( diff, 0 ) )
        fIntf = 0;
      else
      {
        fact = ( Value - VLow ) / diff ;

        if ( GisIsSameValue( Factor, 1 ) )
          fIntf = fact;
        else
        {
          // With Factor 2 and fact 0.5, p is about 1.414, so fIntf is (1.414 - 1) / (2 - 1), about
          // 0.414, bending the blend toward C1. fact 0 and fact 1 still map to 0 and 1.
          p = LorlaRel.RTL.__Global.Power( Factor, fact );
          aExp = 1;
          aExp2 = Factor;
          fIntf = ( p - aExp ) / ( aExp2 - aExp ) ;
        }
      }

      // ToAHSL fills alpha, hue, luminance and saturation through the ref parameters; the zero
      // initialisers are overwritten.
      C1.ToAHSL( ref a1, ref hue1, ref lum1, ref sat1 );
      C2.ToAHSL( ref a2, ref hue2, ref lum2, ref sat2 );


      // In HSL mode, when the hues are more than half a turn apart, 1 is added to the smaller hue,
      // so the blend runs the short way through the wrap point. For hue1 0.9 and hue2 0.1, hue2 becomes 1.1, the midpoint is
      // 1.0, and line 555 takes the fraction, which is 0.0.
      if ( !GisIsSameValue( hue1, hue2 )) {
        if ( HSL && ( Math.Abs( hue2 - hue1 ) > 0.5 ) )
        {
          if ( hue1 < hue2 )
            hue1 = hue1 + 1;
          else if ( hue1 > hue2 )
            hue2 = hue2 + 1;
        }
      }

      result = hue1 + ( fIntf * ( hue2 - hue1 ) );
      hue = result;

      // TruncS removes the whole-number part, so a hue pushed past 1 by the wrap adjustment
      // returns to the 0 to 1 range. Without HSL, hue is a plain linear blend.
      if ( HSL )
      hue = hue - LorlaRel.RTL.__Global.TruncS( hue );

      // Alpha, luminance and saturation are blended linearly with the same fIntf and no wrap
      // handling.
      result = a1 + ( fIntf * ( a2 - a1 ) );
      inte1 = result;

      result = lum1 + ( fIntf * ( lum2 - lum1 ) );
      lumin = result;

      result = sat1 + ( fIntf * ( sat2 - sat1 ) );
      sat = result;

      DRAROVEL_Color result1 = DRAROVEL_Color.FromAHSL(
                             ( float )inte1, ( float )hue, ( float )lumin, ( float )sat
                             );
      return result1;
    }

    /// <summary>
    ///   Interpolate color.
    /// </summary>
    /// <param name="C1">
    ///   color ones
    /// </param>
    /// <param name="C2">
    ///   color two
    /// </param>
    /// <param name="VLow">
    ///   first value
    /// </param>
    /// <param name="VHigh">
    ///   second value
    /// </param>
    /// <param name="Value">
    ///   value to be interpolated
    /// </param>
    /// <param name="Factor">
    ///   steppness of interpolation
    /// </param>
    /// <returns>
    ///   interpolated color
    /// </returns>
    internal static DRAROVEL_Color DVI(
      DRAROVEL_Color C1,
      DRAROVEL_Color C2,
      double VLow,
      double VHigh,
      double Value,
      double Factor  = 1
      )
    {
      double ifac, idiff;
      byte a, r, g, b;
      double R7 = 0;
      double R8 = 0;
      double R9 = 0;
      double R10 = 0;

      double Ra = 0;

        // The blend fraction ifac is computed exactly as fIntf is in VVY, including the Factor
        // curve and the zero-span case.
        idiff = VHigh - VLow ;

        if ( GisIsSameValue( idiff, 0 ) )
          ifac = 0;
        else
        {
          R7 = ( Value - VLow ) / idiff;
          if ( GisIsSameValue( Factor, 1 ) )
            ifac = R7;
          else
          {
            R8 = LorlaRel.RTL.__Global.Power( Factor, R7 );
            R9 = 1;
            R10 = Factor;
            ifac = ( R8 - R9 ) / ( R10 - R9 ) ;
          }
        }

      // Each channel is blended on its own, reusing idiff, Ra and R8 as scratch variables. For
      // example, C1.R 100, C2.R 200 and ifac 0.25 give 100 + 0.25 * 100 = 125.
      Ra = (byte)C1.A ;
      idiff = (byte)C2.A ;
      R8 = Ra + ifac * ( idiff - Ra ) ;
      a = ( byte )LorlaRel.RTL.__Global.RoundS( R8 );
      Ra = (byte)C1.R ;
      idiff = (byte)C2.R ;
      R8 = Ra + ifac * ( idiff - Ra ) ;
      r = ( byte )LorlaRel.RTL.__Global.RoundS( R8 );
      Ra = (byte)C1.G ;
      idiff = (byte)C2.G ;
      R8 = Ra + ifac * ( idiff - Ra ) ;
      g = ( byte )LorlaRel.RTL.__Global.RoundS( R8 );
      Ra = (byte)C1.B ;
      idiff = (byte)C2.B ;
      R8 = Ra + ifac * ( idiff - Ra ) ;
      b = ( byte )LorlaRel.RTL.__Global.RoundS( R8 );
      DRAROVEL_Color Ru = DRAROVEL_Color.FromARGB( a, r, g, b );

      return Ru;
    }

    /// <summary>
    /// Always returns true.
    /// </summary>
    /// <param name="cfg">configuration handle</param>
    /// <returns>Always true.</returns>
    internal static bool nVk( DRAROVEL_ConfigAbstract cfg )
    {
      bool result;
      result = true;
      return result;
    }

    /// <summary>
    /// Fix if input number is without decimal places.
    /// </summary>
    /// <param name="int1">source number</param>
    /// <returns>new number including padded decimal places part</returns>
    internal static int TVZ(int int1)
    {
      int result;
      // Only values whose magnitude exceeds GIS_AUTOSIZE_SIZE_MU are changed. The sign is dropped,
      // the remainder modulo that constant is multiplied by 10 and then by MM_TO_TWIPS, and
      // 1000000000 is added. Smaller values pass through unchanged.
      if ( LorlaRel.RTL.__Global.Abs( int1 ) > GIS_AUTOSIZE_SIZE_MU )
        result =
          ( int )
            LorlaRel.RTL.__Global.RoundS(
              LorlaRel.RTL.__Global.Abs( int1 ) % GIS_AUTOSIZE_SIZE_MU * 10 *
                MM_TO_TWIPS + 1000000000
            );
      else
        result = int1;
      return result;
    }

    /// <summary>
    /// Split string into type:params.
    /// </summary>
    /// <param name="src">source</param>
    /// <param name="result_type">type</param>
    /// <param name="result_params">params</param>
    internal static void UVh( string src, ref string result_type, ref string result_params )
    {
      const string cUKey27 = ":";

      int cust;

      result_type = "";
      result_params = "";
      // Without a ':' (Pos below 0), the whole source becomes the type, not upper-cased, and
      // params stay empty.
      cust = LorlaRel.RTL.__Global.Pos( cUKey27, src );
      if ( cust < 0 )
      {
        result_type = src;
        return;
      }
      // Copy takes 0-based start positions here. For "abc:x=1", the type is "ABC" and the params
      // are "x=1", limited to 4096 characters.
      result_type = LorlaRel.RTL.__Global.UpperCase( LorlaRel.RTL.__Global.Copy( src, 0, cust - 0 ) );
      result_params = LorlaRel.RTL.__Global.Copy( src, cust + 1, 4096 );
    }
  }
}
