namespace LorlaRel.RENNORIX
{
  using System;

  public static partial class __Global
  {
    /// <summary>
    /// Functions known to the raster formula parser; filled on the first call of raFunctions.
    /// </summary>
    internal static T_raFunctions oraFunctions ;

    /// <summary>
    /// The raster formula functions, each under its own symbol; the list is built on first use
    /// from every function class of the parser.
    /// </summary>
    /// <returns>list of the functions</returns>
    internal static T_raFunctions raFunctions()
    {
      if ( oraFunctions == null )
      {
        oraFunctions = new T_raFunctions() ;
        oraFunctions.Add( new T_raFunctionAHSL() ) ;
        oraFunctions.Add( new T_raFunctionAHSV() ) ;
        oraFunctions.Add( new T_raFunctionARGB() ) ;
        oraFunctions.Add( new T_raFunctionAbs() ) ;
        oraFunctions.Add( new T_raFunctionArcCos() ) ;
        oraFunctions.Add( new T_raFunctionArcCosh() ) ;
        oraFunctions.Add( new T_raFunctionArcCot() ) ;
        oraFunctions.Add( new T_raFunctionArcCoth() ) ;
        oraFunctions.Add( new T_raFunctionArcCsc() ) ;
        oraFunctions.Add( new T_raFunctionArcCsch() ) ;
        oraFunctions.Add( new T_raFunctionArcSec() ) ;
        oraFunctions.Add( new T_raFunctionArcSech() ) ;
        oraFunctions.Add( new T_raFunctionArcSin() ) ;
        oraFunctions.Add( new T_raFunctionArcSinh() ) ;
        oraFunctions.Add( new T_raFunctionArcTan() ) ;
        oraFunctions.Add( new T_raFunctionArcTan2() ) ;
        oraFunctions.Add( new T_raFunctionArcTanh() ) ;
        oraFunctions.Add( new T_raFunctionCeil() ) ;
        oraFunctions.Add( new T_raFunctionCos() ) ;
        oraFunctions.Add( new T_raFunctionCosh() ) ;
        oraFunctions.Add( new T_raFunctionCot() ) ;
        oraFunctions.Add( new T_raFunctionCoth() ) ;
        oraFunctions.Add( new T_raFunctionCsc() ) ;
        oraFunctions.Add( new T_raFunctionCsch() ) ;
        oraFunctions.Add( new T_raFunctionDeg2Rad() ) ;
        oraFunctions.Add( new T_raFunctionExp() ) ;
        oraFunctions.Add( new T_raFunctionFloor() ) ;
        oraFunctions.Add( new T_raFunctionHSL() ) ;
        oraFunctions.Add( new T_raFunctionHSV() ) ;
        oraFunctions.Add( new T_raFunctionIf() ) ;
        oraFunctions.Add( new T_raFunctionLn() ) ;
        oraFunctions.Add( new T_raFunctionLog() ) ;
        oraFunctions.Add( new T_raFunctionLog10() ) ;
        oraFunctions.Add( new T_raFunctionLog2() ) ;
        oraFunctions.Add( new T_raFunctionMax() ) ;
        oraFunctions.Add( new T_raFunctionMin() ) ;
        oraFunctions.Add( new T_raFunctionNoData() ) ;
        oraFunctions.Add( new T_raFunctionPower() ) ;
        oraFunctions.Add( new T_raFunctionRGB() ) ;
        oraFunctions.Add( new T_raFunctionRad2Deg() ) ;
        oraFunctions.Add( new T_raFunctionRoot() ) ;
        oraFunctions.Add( new T_raFunctionRound() ) ;
        oraFunctions.Add( new T_raFunctionSec() ) ;
        oraFunctions.Add( new T_raFunctionSech() ) ;
        oraFunctions.Add( new T_raFunctionSin() ) ;
        oraFunctions.Add( new T_raFunctionSinh() ) ;
        oraFunctions.Add( new T_raFunctionSqr() ) ;
        oraFunctions.Add( new T_raFunctionSqrt() ) ;
        oraFunctions.Add( new T_raFunctionTan() ) ;
        oraFunctions.Add( new T_raFunctionTanh() ) ;
      }
      return oraFunctions ;
    }

    /// <summary>
    /// Orders two topology nodes (Internal.TopologyNode) by the angle of their edge, smallest first.
    /// </summary>
    /// <param name="_a">first node</param>
    /// <param name="_b">second node</param>
    /// <returns>-1, 0 or 1</returns>
    internal static int Iu( object _a, object _b )
    {
      double a = ( _a as global::Internal.TopologyNode ).angle ;
      double b = ( _b as global::Internal.TopologyNode ).angle ;
      if ( a < b ) return -1 ;
      if ( a > b ) return 1 ;
      return 0 ;
    }
  }
}
