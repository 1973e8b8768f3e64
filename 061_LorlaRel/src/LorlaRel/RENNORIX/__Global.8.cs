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
        long cpusec = 2968875023;
        long tick = 2968875023;
        int j = cUKey1;
        double f = 0;
        try
        {
            // The loop is a state machine: each case sets j to the next state, and the loop ends
            // only when j reaches cUKey22.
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
                      // Woz equal to cUKey28 marks the check as already passed for this process.
                      // It jumps straight to cUKey5, which sets the accepted f value.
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
                    // A null term never takes the shortcut. Design time, le9SqrAZvawtICLF or a
                    // matching process name set Woz so later calls skip the full check.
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
                    tick = LorlaRel.RTL.__Global.GetTickCount();
                    // f is reset here to a sine in the range -1..1, so the f values set by the
                    // earlier cases do not carry into this path.
                    f = LorlaRel.RTL.__Global.Sin( ( tick % 360 ) * Math.PI / 180 );
                    st = "";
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
                    // st holds either the debugger-time value from tVH or the cached Gos. DVR
                    // turns it into ';'-separated name=value pairs, and the ';' are changed to
                    // line breaks so each pair becomes one list entry.
                    t2 = DVR( st, f );
                    if( sl != null )
                      sl = null;
                    sl = new TStringList();
                  sl.Delimiter = ';';
                  sl.StrictDelimiter = true;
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
                  // The date is built as year + two-digit month + two-digit day by prefixing "0"
                  // and keeping the last two characters. Month 3 gives "03", month 12 gives "012"
                  // and then "12". This keeps the ordinal string comparison in date order.
                  LorlaRel.RTL.__Global.DecodeDate( LorlaRel.RTL.__Global.Now(), out year, out month, out day );
                  string s1 = LorlaRel.RTL.__Global.IntToStr( year );
                  string s2 = "0" + LorlaRel.RTL.__Global.IntToStr( month );
                  string s3 = "0" + LorlaRel.RTL.__Global.IntToStr( month );
                  string p2 = LorlaRel.RTL.__Global.Copy( s2, s3.Length - 2, 2 );
                  string s4 = "0" + LorlaRel.RTL.__Global.IntToStr( day );
                  string s5 = "0" + LorlaRel.RTL.__Global.IntToStr( day );
                  string p3 = LorlaRel.RTL.__Global.Copy( s4, s5.Length - 2, 2 );
                  // The expiry test runs only when the entry is present. An empty value never
                  // fails the check.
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
                    if( sl.get_Values( KVP( "37c1TgUb7ubm+7iKIgBIhUuvJpVRZGRK75QRj5Ba46riexpG+PQnYg==" ) ) != "" )
                      sl.set_Values( KVP( "Z0toampVXbivK6wYwOgaFhAMQAfKpgeLJ10a++IGCJ8umHmmkSGBft3lU+623+Rn" ), sl.get_Values( KVP( "37c1TgUb7ubm+7iKIgBIhUuvJpVRZGRK75QRj5Ba46riexpG+PQnYg==" ) ) );
                    else
                      sl.set_Values( KVP( "Z0toampVXbivK6wYwOgaFhAMQAfKpgeLJ10a++IGCJ8umHmmkSGBft3lU+623+Rn" ), sl.get_Values( KVP( "uQLsiSc3tCX3ydmvAVHim1thqnWGLxGILZ0qjbAPa0ZKQIoJPD+8Ow==" ) ) );

                    if( ( sl.get_Values( KVP( "Z0toampVXbivK6wYwOgaFhAMQAfKpgeLJ10a++IGCJ8umHmmkSGBft3lU+623+Rn" ) ) != "" ) && ( LVo() != sl.get_Values( KVP( "Z0toampVXbivK6wYwOgaFhAMQAfKpgeLJ10a++IGCJ8umHmmkSGBft3lU+623+Rn" ) ) ) )
                    {
                      if( sl.get_Values( KVP( "37c1TgUb7ubm+7iKIgBIhUuvJpVRZGRK75QRj5Ba46riexpG+PQnYg==" ) ) == "" )
                      {
                        // After vVA fills the entry, continue re-runs state cUKey20 with the new
                        // value instead of falling through.
                        sl.set_Values( KVP( "37c1TgUb7ubm+7iKIgBIhUuvJpVRZGRK75QRj5Ba46riexpG+PQnYg==" ), vVA( sl.get_Values( KVP( "uQLsiSc3tCX3ydmvAVHim1thqnWGLxGILZ0qjbAPa0ZKQIoJPD+8Ow==" ) ) ) );
                        if( sl.get_Values( KVP( "37c1TgUb7ubm+7iKIgBIhUuvJpVRZGRK75QRj5Ba46riexpG+PQnYg==" ) ) != "" )
                          continue;
                      }
                      if( GisMetadataAsBoolean( "3ea2af48-2a32-46ac-876f-1e3cb35038c", false ) )
                      {
                        int i;
                        System.Diagnostics.StackTrace sf = new System.Diagnostics.StackTrace();
                        if( Rr5 == null )
                          Rr5 = System.Reflection.Assembly.GetExecutingAssembly();
                        Assembly ga = null;
                        int last = sf.FrameCount - 1;
                        // Frame 0 is this method. The walk stops at the first frame whose assembly
                        // is not this one, so ga is the calling assembly.
                        for( i = 1; i <= last; i++ )
                        {
                        ga = sf.GetFrame( i ).GetMethod().Module.Assembly;
                        if( ga != Rr5 )
                          break;
                        }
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
                  // The list text source is cached in Gos so the next call reads it in state
                  // cUKey10 without calling tVH again.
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
                  // The check is rejected when the tick difference is above 2126.858. On paths
                  // where cpusec was never set, both start at the same value, so the difference is
                  // 0.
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
        // f must end equal to 1.3863597171678124 within EPS7, which is the value set in state
        // cUKey5. Otherwise, when f is also below the sine of the tick, Bp3 is called.
        if( ( LorlaRel.RTL.__Global.Abs( f - 1.3863597171678124 ) > EPS7 ) && ( f < LorlaRel.RTL.__Global.Sin( ( tick % 360 ) * Math.PI / 180 ) ) )
          Bp3( string.Concat( KVP( BRKSkXLjTYn7Vi5ovZcWfsnB6c ), KVP( RMoUW8aJHwMj34eVTFPQzOmnOI ), KVP( MFWGsr608iRQq99KjGp5xBnpp5I ) ), 0 );
        else
        {
          if( sl != null )
          { sl = null; }
        }
      }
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
    /// Version decode
    /// </summary>
    /// <returns>dsk</returns>
    internal static string xVu()
    {
      string st = ""; st = tVH(); return st;
    }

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
    /// Automatically registers pipeline into TDK
    /// </summary>
    internal static void vVd()
    {
      if ( tSz ) return;
      tSz = SelfInvokeClassMethod( "Unit_", "SelfRegisterPipeline" );
    }

    /// <summary>
    /// Returns a point structure.
    /// </summary>
    /// <param name="X">X coordinate.</param>
    /// <param name="Y">Y coordinate.</param>
    /// <param name="E">east coordinate.</param>
    /// <param name="N">north coordinate.</param>
    /// <returns>Internal.obG.</returns>
    internal static Internal.obG gVy( int X, int Y, int E, int N )
    {
      Internal.obG result;
      result.SVqv = X;
      result.tVqs = Y;
      result.eVqg = E;
      result.OVqU = N;
      return result;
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
    /// Returns the area of an extent.
    /// </summary>
    /// <param name="extent">extent object </param>
    /// <returns>Double value.</returns>
    internal static double EVW( Internal.obG extent )
    {
      long p1 = extent.SVqv;
      long p2 = extent.tVqs;
      long p3 = extent.eVqg;
      long p4 = extent.OVqU;
      // The coordinates are widened to long before subtracting and multiplying. 2000000 by 2000000
      // is 4e12, which would overflow int. An extent with E < X or N < Y gives a negative or zero
      // area.
      double result = ( p3 - p1 ) * ( p4 - p2 );
      return result;
    }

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

      diff = ( VHigh - VLow ) ;
      if ( GisIsSameValue( diff, 0 ) )
        fIntf = 0;
      else
      {
        // fact is the position of Value between VLow and VHigh. It is 0 at VLow and 1 at VHigh,
        // and it goes outside 0..1 when Value lies outside that range. Equal bounds force 0, which
        // returns C1 and avoids dividing by zero.
        fact = ( Value - VLow ) / diff ;

        if ( GisIsSameValue( Factor, 1 ) )
          fIntf = fact;
        else
        {
          p = LorlaRel.RTL.__Global.Power( Factor, fact );
          aExp = 1;
          aExp2 = Factor;
          // Exponential easing: (Factor^fact - 1) / (Factor - 1) still maps 0 to 0 and 1 to 1. For
          // Factor 2 and fact 0.5, it gives (1.414 - 1) / 1 = 0.414. Factor 1 is handled apart
          // because this formula would divide by zero.
          fIntf = ( p - aExp ) / ( aExp2 - aExp ) ;
        }
      }

      C1.ToAHSL( ref a1, ref hue1, ref lum1, ref sat1 );
      C2.ToAHSL( ref a2, ref hue2, ref lum2, ref sat2 );


      // In HSL mode, 1 is added to the smaller hue, so the blend always runs towards the larger
      // one through the wrap point. For hue1 0.9 and hue2 0.1, hue2 becomes 1.1, the midpoint is
      // 1.0, and line 555 takes the fraction, which is 0.0.
      if ( !GisIsSameValue( hue1, hue2 )) {
        if ( HSL )
        {
          if ( hue1 < hue2 )
            hue1 = hue1 + 1;
          else if ( hue1 > hue2 )
            hue2 = hue2 + 1;
        }
      }

      result = hue1 + ( fIntf * ( hue2 - hue1 ) );
      hue = result;

      if ( HSL )
      hue = hue - LorlaRel.RTL.__Global.TruncS( hue );

      // Alpha, luminance and saturation are blended straight, with no wrap.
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

        idiff = VHigh - VLow ;

        if ( GisIsSameValue( idiff, 0 ) )
          ifac = 0;
        else
        {
          // This uses the same mapping and easing as VVY, but blends the ARGB channels directly
          // instead of HSL.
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

      Ra = (byte)C1.A ;
      idiff = (byte)C2.A ;
      // Each channel is blended and then rounded. For R 0 to 255 at ifac 0.5, this gives 127.5,
      // which RoundS rounds to a whole value.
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
    /// Read bitmap from configuration and pass it to the setter.
    /// </summary>
    /// <param name="cfg">configuration handle</param>
    /// <param name="setter">bitmap setter</param>
    /// <param name="name">parameter name</param>
    /// <param name="defaultBitmap">bitmap used if none was read</param>
    internal static void cVC( DRAROVEL_ConfigAbstract cfg, Internal.VAd setter, string name,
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
      // Values with a magnitude above GIS_AUTOSIZE_SIZE_MU are re-encoded: the remainder is scaled
      // by 10 * MM_TO_TWIPS and offset by 1000000000. The sign of the input is lost through Abs.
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
      // Pos is 0-based and returns a negative value when there is no ':'. In that case the whole
      // source is returned as the type, unchanged in case, and the params are empty.
      cust = LorlaRel.RTL.__Global.Pos( cUKey27, src );
      if ( cust < 0 )
      {
        result_type = src;
        return;
      }
      // The type is upper-cased only when a ':' is present. "stock:Solid" gives "STOCK" and
      // "Solid". The params keep their case, and only their first 4096 characters are kept.
      result_type = LorlaRel.RTL.__Global.UpperCase( LorlaRel.RTL.__Global.Copy( src, 0, cust - 0 ) );
      result_params = LorlaRel.RTL.__Global.Copy( src, cust + 1, 4096 );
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
      __Global.v7 state;
      string tparams;

      // A GIS_PARAM_NIL line leaves every output unchanged.
      if ( src == GIS_PARAM_NIL )
        return;

      state = new __Global.v7();
      tparams = null;
      UVh( src, ref state.stype, ref tparams );

      // SYMBOL and CODE are recognised only when withField is true. Otherwise such a line falls
      // through the other branches and ends in Abort.
      if ( withField && ASG( ref state, "SYMBOL" ) )
      {
        if ( cfg != null )
          symb = ParamSymbol( cfg.AbsolutePath( tparams ), null );
        else
          symb = ParamSymbol( tparams, null );

        { object para1 = field; LorlaRel.RTL.__Global.FreeObject( ref para1 ); field = (DRAROVEL_ParamsField)para1; };
      }
      else if ( withField && ASG( ref state, GIS_PARAMTXT_TYPE_CODE ) )
      {
        // '&' is added if missing, to match how YV4 writes CODE lines.
        if ( tparams[0] == '&' )
          symb = ParamSymbol( tparams, null );
        else
          symb = ParamSymbol( "&" + tparams, null );
        { object para1 = field; LorlaRel.RTL.__Global.FreeObject( ref para1 ); field = (DRAROVEL_ParamsField)para1; };
      }
      else if ( ASG( ref state, GIS_PARAMTXT_TYPE_STOCK ) )
      {
        symb = null;
        stock = ParamPen( tparams, DRAROVEL_PenStyle.Solid );
        { object para1 = field; LorlaRel.RTL.__Global.FreeObject( ref para1 ); field = (DRAROVEL_ParamsField)para1; };
      }
      else if ( ASG( ref state, GIS_PARAMTXT_TYPE_FIELD ) )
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
      if ( withField && XSW( ref state, "SYMBOL" ) )
      {
        if ( cfg != null )
          symb = ParamSymbol( cfg.AbsolutePath( tparams ), null );
        else
          symb = ParamSymbol( tparams, null );
      }
      else if ( XSW( ref state, GIS_PARAMTXT_TYPE_STOCK ) )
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
      __Global.iQ state;
      string tparams;

      // GIS_PARAM_NIL leaves symb, bitmap and stock unchanged.
      if ( src == GIS_PARAM_NIL ) return;

      state = new __Global.iQ();
      tparams = null;
      UVh( src, ref state.stype, ref tparams );

      if ( withField && hSE( ref state, "SYMBOL" ) )
      {
        if ( cfg != null )
          symb = ParamSymbol( cfg.AbsolutePath( tparams ), null );
        else
          symb = ParamSymbol( tparams, null );
        bitmap = null;
      }
      else if ( withField && hSE( ref state, "HATCH" ) )
      {
        // HATCH passes the whole source line, type prefix included, to ParamSymbol, not just the
        // params.
        symb = ParamSymbol( src, null );
        bitmap = null;
      }
      else if ( hSE( ref state, GIS_PARAMTXT_TYPE_TEXTURE ) )
      {
        symb = null;
        // Texture paths are resolved against the configuration location when cfg is present.
        if ( cfg != null )
          bitmap = ParamBitmap( cfg.AbsolutePath( tparams ), null );
        else
          bitmap = ParamBitmap( tparams, null );
      }
      else if ( hSE( ref state, GIS_PARAMTXT_TYPE_STOCK ) )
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

      if ( oSY( ref state, "SYMBOL" ) )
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
        if ( field.j57a == "" )
          return "FIELD:" + field.Field;
        else
          return "FIELD:" + field.Field + ':' + field.j57a;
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
      __Global.eF state;

      string svalue,funit;


      if ( src == GIS_PARAM_NIL ) return;

      state = new __Global.eF();
      svalue = null;
      funit = null;
      // FVw is used instead of UVh so that a FIELD line keeps its unit as the third token.
      FVw( src, ref state.stype, ref svalue, ref funit );

      if ( lSI( ref state, GIS_PARAMTXT_TYPE_ARGB ) )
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
      else if ( lSI( ref state, GIS_PARAMTXT_TYPE_RENDERER ) )
      {
        color = DRAROVEL_Color.RenderColor;
        { object para1 = field; LorlaRel.RTL.__Global.FreeObject( ref para1 ); field = (DRAROVEL_ParamsField)para1; };
      }
      else if ( lSI( ref state, GIS_PARAMTXT_TYPE_FIELD ) )
      {
        // An existing field object is reused, and both its name and its unit are replaced.
        if ( field == null )
          field = new DRAROVEL_ParamsField( prms );
        field.Field = svalue;
        field.j57a = funit;
      }
      else
        LorlaRel.RTL.__Global.Abort();
    }

    /// <summary>
    /// Decode color.
    /// </summary>
    /// <param name="src">source line</param>
    /// <param name="color">result color</param>
    internal static void eVs( string src, ref DRAROVEL_Color color )
    {
      __Global.gO state;
      string svalue;

      if ( src == GIS_PARAM_NIL ) return;

      state = new __Global.gO();
      svalue = null;
      UVh( src, ref state.stype, ref svalue );

      if ( KSC( ref state, GIS_PARAMTXT_TYPE_ARGB ) )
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
      else if ( KSC( ref state, GIS_PARAMTXT_TYPE_RENDERER ) )
      {
        color = DRAROVEL_Color.RenderColor;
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
      __Global.ks state;
      string tparams;


      if ( src == GIS_PARAM_NIL ) return;

      state = new __Global.ks();
      tparams = null;
      UVh( src, ref state.stype, ref tparams );

      if ( QSf( ref state, GIS_PARAMTXT_TYPE_FIELD ) )
      {
        if ( field == null )
          field = new DRAROVEL_ParamsField( prms );
        field.Field = tparams;
      }
      else if ( QSf( ref state, GIS_PARAMTXT_TYPE_STOCK ) )
      {
        // The current position is passed as the fallback for ParamPosition.
        position = ParamPosition( tparams, position );
        { object para1 = field; LorlaRel.RTL.__Global.FreeObject( ref para1 ); field = (DRAROVEL_ParamsField)para1; };
      }
      else
        LorlaRel.RTL.__Global.Abort();

    }
  }
}
