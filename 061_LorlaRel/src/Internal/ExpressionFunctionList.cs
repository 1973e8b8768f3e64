/*
 * Maps built-in function names to static evaluators and keeps a list of bdp items, each prepared
 * with a name and the matching CdI delegate. The constructor fills a case-insensitive name table.
 * AddFunction looks a name up in that table, falls back to FuncUnknown when the name is absent,
 * appends the prepared item and returns its index. Each evaluator takes an argument array and a
 * count and reads the arguments from the highest index down, so args[0] holds the last argument
 * passed. Each evaluator except PI returns Unassigned() when too few arguments are given.
 */
using CdI = LorlaRel.RENNORIX.T_FunctionDelegate;
using bdp = LorlaRel.RENNORIX.T_FunctionParser;
using System;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace Internal
{
internal class ExpressionFunctionList : LorlaRel.RTL.TObjectList<object>
{
  /// <summary>
  /// Return the object by index.
  /// </summary>
  /// <param name="index">object index</param>
  /// <returns>
  /// object
  /// </returns>
  [System.Runtime.CompilerServices.IndexerName( "Items" )]
  public new bdp this[ int index ]
  {
    get
    {
      // Hides the base indexer with a typed one. Through GetFunction, a stored object that is not
      // a bdp comes back as null instead of throwing.
      return GetFunction( index ) ;
    }
  }

  /// <summary>
  /// Name-to-delegate table, filled once in the constructor and read by AddFunction and IsFunction.
  /// It is separate from the item list itself.
  /// </summary>
  private LorlaRel.RTL.TDictionary<string, CdI> fFunctions;

  internal bdp GetFunction( 
    int index
   )
  {
    // The as cast yields null for a stored object of another type; an out-of-range index is left
    // to the base indexer.
    bdp item = base[index] as bdp;
    return item;
  }

  public ExpressionFunctionList()
    : base()
  {
    mbd.rbKt() ;
    // The list is marked as owning its items, which AddFunction creates and hands over through
    // Add.
    OwnsObjects = true;
    // OrdinalIgnoreCase makes lookups case-insensitive, so "abs" and "ABS" find the same entry. To
    // register another function, add a name and delegate pair below, keeping the name unique
    // regardless of case.
    fFunctions = new LorlaRel.RTL.TDictionary<string, CdI>( System.StringComparer.OrdinalIgnoreCase );
    CdI f = new CdI( FuncAbs );
    fFunctions.Add( "ABS", f );
    f = new CdI( FuncAsin );
    fFunctions.Add( "ASIN", f );
    f = new CdI( FuncAcos );
    fFunctions.Add( "ACOS", f );
    f = new CdI( FuncAtan );
    fFunctions.Add( "ATAN", f );
    f = new CdI( FuncCeil );
    fFunctions.Add( "CEIL", f );
    f = new CdI( FuncCos );
    fFunctions.Add( "COS", f );
    f = new CdI( FuncDegrees );
    fFunctions.Add( "DEGREES", f );
    f = new CdI( FuncExp );
    fFunctions.Add( "EXP", f );
    f = new CdI( FuncFloor );
    fFunctions.Add( "FLOOR", f );
    f = new CdI( FuncLn );
    fFunctions.Add( "LN", f );
    f = new CdI( FuncLog );
    fFunctions.Add( "LOG", f );
    f = new CdI( FuncLog10 );
    fFunctions.Add( "LOG10", f );
    f = new CdI( FuncPi );
    fFunctions.Add( "PI", f );
    f = new CdI( FuncPower );
    fFunctions.Add( "POWER", f );
    f = new CdI( FuncRadians );
    fFunctions.Add( "RADIANS", f );
    f = new CdI( FuncRound );
    fFunctions.Add( "ROUND", f );
    f = new CdI( FuncSin );
    fFunctions.Add( "SIN", f );
    f = new CdI( FuncSqrt );
    fFunctions.Add( "SQRT", f );
    f = new CdI( FuncTan );
    fFunctions.Add( "TAN", f );
    f = new CdI( FuncTrunc );
    fFunctions.Add( "TRUNC", f );
    f = new CdI( FuncLength );
    fFunctions.Add( "LENGTH", f );
    f = new CdI( FuncUpper );
    fFunctions.Add( "UPPER", f );
    f = new CdI( FuncLower );
    fFunctions.Add( "LOWER", f );
    f = new CdI( FuncStrPos );
    fFunctions.Add( "STRPOS", f );
    f = new CdI( FuncSubstr );
    fFunctions.Add( "SUBSTR", f );
    f = new CdI( FuncLeft );
    fFunctions.Add( "LEFT", f );
    f = new CdI( FuncRight );
    fFunctions.Add( "RIGHT", f );
    f = new CdI( FuncTrim );
    fFunctions.Add( "TRIM", f );
    f = new CdI( FuncConcat );
    fFunctions.Add( "CONCAT", f );
    f = new CdI( FuncReplace );
    fFunctions.Add( "REPLACE", f );
    f = new CdI( FuncCoalesce );
    fFunctions.Add( "COALESCE", f );
    f = new CdI( FuncIf );
    fFunctions.Add( "IF", f );
  }

  public int AddFunction(
     string name
   )
  {
    bdp item = new bdp();
    CdI func ;
    // A known name binds its evaluator. Any other name still yields an item, bound to FuncUnknown,
    // so an unknown function is not rejected here and only evaluates to Unassigned().
    if ( fFunctions.TryGetValue( name, out func ) )
      item.Prepare( name, func ) ;
    else
    {
      func = new CdI( FuncUnknown );
      item.Prepare( name, func ) ;
    }
    // Returns the index that Add reports for the new item, which the indexer and GetFunction
    // accept.
    int result = this.Add( item ) ;

    return result ;
  }

  public bool IsFunction(
     string name
   )
  {
    // Checks only the built-in table, not the items already added, so the answer is the same
    // before and after AddFunction. Case is ignored, so "Sqrt" gives true.
    bool result = fFunctions.ContainsKey( name ) ;
    return result ;
  }

  internal static object FuncAbs(
    object[] args,
    int count
   )
  {
    object result ;
    // count > 0 guards the read of args[0]. With more than one argument, args[0] is the last one
    // passed and the earlier ones are ignored. The other one-argument functions below use the same
    // guard.
    if ( count > 0 )
      result = LorlaRel.RTL.__Global.Abs( LorlaRel.RTL.__Global.VarToDouble( args[0] ) ) ;
    else
      result = LorlaRel.RTL.__Global.Unassigned() ;
    return result ;
  }

  internal static object FuncAsin(
    object[] args,
    int count
   )
  {
    object result ;
    if ( count > 0 )
      result = LorlaRel.RTL.__Global.ArcSin( LorlaRel.RTL.__Global.VarToDouble( args[0] ) ) ;
    else
      result = LorlaRel.RTL.__Global.Unassigned() ;
    return result ;
  }

  internal static object FuncAcos(
    object[] args,
    int count
   )
  {
    object result ;
    if ( count > 0 )
      result = LorlaRel.RTL.__Global.ArcCos( LorlaRel.RTL.__Global.VarToDouble( args[0] ) ) ;
    else
      result = LorlaRel.RTL.__Global.Unassigned() ;
    return result ;
  }

  internal static object FuncAtan(
    object[] args,
    int count
   )
  {
    object result ;
    if ( count > 0 )
      result = LorlaRel.RTL.__Global.ArcTan( LorlaRel.RTL.__Global.VarToDouble( args[0] ) ) ;
    else
      result = LorlaRel.RTL.__Global.Unassigned() ;
    return result ;
  }

  internal static object FuncCeil(
    object[] args,
    int count
   )
  {
    object result ;
    if ( count > 0 )
      result = LorlaRel.RTL.__Global.CeilS( LorlaRel.RTL.__Global.VarToDouble( args[0] ) ) ;
    else
      result = LorlaRel.RTL.__Global.Unassigned() ;
    return result ;
  }

  internal static object FuncCos(
    object[] args,
    int count
   )
  {
    object result ;
    if ( count > 0 )
      result = LorlaRel.RTL.__Global.Cos( LorlaRel.RTL.__Global.VarToDouble( args[0] ) ) ;
    else
      result = LorlaRel.RTL.__Global.Unassigned() ;
    return result ;
  }

  internal static object FuncDegrees(
    object[] args,
    int count
   )
  {
    object result ;
    if ( count > 0 )
      result = LorlaRel.RTL.__Global.RadToDeg( LorlaRel.RTL.__Global.VarToDouble( args[0] ) ) ;
    else
      result = LorlaRel.RTL.__Global.Unassigned() ;
    return result ;
  }

  internal static object FuncExp(
    object[] args,
    int count
   )
  {
    object result ;
    if ( count > 0 )
      result = LorlaRel.RTL.__Global.Exp( LorlaRel.RTL.__Global.VarToDouble( args[0] ) ) ;
    else
      result = LorlaRel.RTL.__Global.Unassigned() ;
    return result ;
  }

  internal static object FuncFloor(
    object[] args,
    int count
   )
  {
    object result ;
    if ( count > 0 )
      result = LorlaRel.RTL.__Global.FloorS( LorlaRel.RTL.__Global.VarToDouble( args[0] ) ) ;
    else
      result = LorlaRel.RTL.__Global.Unassigned() ;
    return result ;
  }

  internal static object FuncLn(
    object[] args,
    int count
   )
  {
    object result ;
    if ( count > 0 )
      result = LorlaRel.RTL.__Global.Ln( LorlaRel.RTL.__Global.VarToDouble( args[0] ) ) ;
    else
      result = LorlaRel.RTL.__Global.Unassigned() ;
    return result ;
  }

  internal static object FuncLog(
    object[] args,
    int count
   )
  {
    object result ;
    // Needs two arguments. args[1], the earlier argument, goes to LogN first and args[0] second;
    // with three arguments the first is ignored.
    if ( count > 1 )
      result = LorlaRel.RTL.__Global.LogN( LorlaRel.RTL.__Global.VarToDouble( args[1] ), LorlaRel.RTL.__Global.VarToDouble( args[0] ) ) ;
    else
      result = LorlaRel.RTL.__Global.Unassigned() ;
    return result ;
  }

  internal static object FuncLog10(
    object[] args,
    int count
   )
  {
    object result ;
    if ( count > 0 )
      result = LorlaRel.RTL.__Global.Log10( LorlaRel.RTL.__Global.VarToDouble( args[0] ) ) ;
    else
      result = LorlaRel.RTL.__Global.Unassigned() ;
    return result ;
  }

  internal static object FuncPi(
    object[] args,
    int count
   )
  {
    // Ignores args and count, so PI works with any number of arguments.
    object result = Math.PI ;
    return result ;
  }

  internal static object FuncPower(
    object[] args,
    int count
   )
  {
    object result ;
    // args[1], the earlier argument, is passed first and args[0] second, so POWER(2, 3) calls
    // Power(2, 3).
    if ( count > 1 )
      result = LorlaRel.RTL.__Global.Power( LorlaRel.RTL.__Global.VarToDouble( args[1] ), LorlaRel.RTL.__Global.VarToDouble( args[0] ) ) ;
    else
      result = LorlaRel.RTL.__Global.Unassigned() ;
    return result ;
  }

  internal static object FuncRadians(
    object[] args,
    int count
   )
  {
    object result ;
    if ( count > 0 )
      result = LorlaRel.RTL.__Global.DegToRad( LorlaRel.RTL.__Global.VarToDouble( args[0] ) ) ;
    else
      result = LorlaRel.RTL.__Global.Unassigned() ;
    return result ;
  }

  internal static object FuncRound(
    object[] args,
    int count
   )
  {
    object result ;
    // One argument rounds with RoundS. Two or more pass the earlier argument as the value and the
    // negated last one as the digit, so ROUND(x, 2) calls RoundTo(x, -2).
    if ( count == 1 )
      result = LorlaRel.RTL.__Global.RoundS( LorlaRel.RTL.__Global.VarToDouble( args[0] ) ) ;
    else if ( count > 1 )
      result = LorlaRel.RTL.__Global.RoundTo( LorlaRel.RTL.__Global.VarToDouble( args[1] ), -LorlaRel.RTL.__Global.VarToInt32( args[0] ) ) ;
    else
      result = LorlaRel.RTL.__Global.Unassigned() ;
    return result ;
  }

  internal static object FuncSin(
    object[] args,
    int count
   )
  {
    object result ;
    if ( count > 0 )
      result = LorlaRel.RTL.__Global.Sin( LorlaRel.RTL.__Global.VarToDouble( args[0] ) ) ;
    else
      result = LorlaRel.RTL.__Global.Unassigned() ;
    return result ;
  }

  internal static object FuncSqrt(
    object[] args,
    int count
   )
  {
    object result ;
    if ( count > 0 )
      result = LorlaRel.RTL.__Global.Sqrt( LorlaRel.RTL.__Global.VarToDouble( args[0] ) ) ;
    else
      result = LorlaRel.RTL.__Global.Unassigned() ;
    return result ;
  }

  internal static object FuncTan(
    object[] args,
    int count
   )
  {
    object result ;
    if ( count > 0 )
      result = LorlaRel.RTL.__Global.Tan( LorlaRel.RTL.__Global.VarToDouble( args[0] ) ) ;
    else
      result = LorlaRel.RTL.__Global.Unassigned() ;
    return result ;
  }

  internal static object FuncTrunc(
    object[] args,
    int count
   )
  {
    object result ;
    if ( count > 0 )
      result = LorlaRel.RTL.__Global.TruncS( LorlaRel.RTL.__Global.VarToDouble( args[0] ) ) ;
    else
      result = LorlaRel.RTL.__Global.Unassigned() ;
    return result ;
  }

  internal static object FuncLength(
    object[] args,
    int count
   )
  {
    object result ;
    if ( count > 0 )
    {
      string text = LorlaRel.RTL.__Global.VarToString( args[0] ) ;
      // A null string from VarToString counts as length 0.
      result = ( text != null ) ? text.Length : 0 ;
    }
    else
      result = LorlaRel.RTL.__Global.Unassigned() ;
    return result ;
  }

  internal static object FuncUpper(
    object[] args,
    int count
   )
  {
    object result ;
    if ( count > 0 )
      result = LorlaRel.RTL.__Global.UpperCase( LorlaRel.RTL.__Global.VarToString( args[0] ) ) ;
    else
      result = LorlaRel.RTL.__Global.Unassigned() ;
    return result ;
  }

  internal static object FuncLower(
    object[] args,
    int count
   )
  {
    object result ;
    if ( count > 0 )
      result = LorlaRel.RTL.__Global.LowerCase( LorlaRel.RTL.__Global.VarToString( args[0] ) ) ;
    else
      result = LorlaRel.RTL.__Global.Unassigned() ;
    return result ;
  }

  internal static object FuncStrPos(
    object[] args,
    int count
   )
  {
    object result ;
    // With two arguments, Pos receives the last argument first and the earlier one second, so
    // STRPOS(a, b) calls Pos(b, a).
    if ( count > 1 )
      result = LorlaRel.RTL.__Global.Pos( LorlaRel.RTL.__Global.VarToString( args[0] ), LorlaRel.RTL.__Global.VarToString( args[1] ) ) ;
    else
      result = LorlaRel.RTL.__Global.Unassigned() ;
    return result ;
  }

  internal static object FuncSubstr(
    object[] args,
    int count
   )
  {
    object result ;
    // args[2] is the string, args[1] the start and args[0] the length, so SUBSTR(s, start, len)
    // keeps the written order. The start goes to Copy unchanged.
    if ( count > 2 )
      result = LorlaRel.RTL.__Global.Copy(
           LorlaRel.RTL.__Global.VarToString( args[2] ) ,
           LorlaRel.RTL.__Global.VarToInt32( args[1] ) ,
           LorlaRel.RTL.__Global.VarToInt32( args[0] )
          ) ;
    else
      result = LorlaRel.RTL.__Global.Unassigned() ;
    return result ;
  }

  internal static object FuncLeft(
    object[] args,
    int count
   )
  {
    object result ;
    // The start is fixed at 0, so LEFT(s, n) calls Copy(s, 0, n).
    if ( count > 1 )
      result = LorlaRel.RTL.__Global.Copy(
           LorlaRel.RTL.__Global.VarToString( args[1] ) ,
           0 ,
           LorlaRel.RTL.__Global.VarToInt32( args[0] )
          ) ;
    else
      result = LorlaRel.RTL.__Global.Unassigned() ;
    return result ;
  }

  internal static object FuncRight(
    object[] args,
    int count
   )
  {
    object result ;
    if ( count > 1 )
    {
      string text = LorlaRel.RTL.__Global.VarToString( args[1] ) ;
      // With "hello" and n = 2, length is 5 and the start is 5 - 2 = 3, and 2 characters are taken
      // from there. A null string counts as length 0.
      int length = ( text != null ) ? text.Length : 0 ;
      result = LorlaRel.RTL.__Global.Copy(
           text ,
           length - LorlaRel.RTL.__Global.VarToInt32( args[0] ) + 0 ,
           LorlaRel.RTL.__Global.VarToInt32( args[0] )
          ) ;
    }
    else
      result = LorlaRel.RTL.__Global.Unassigned() ;
    return result ;
  }

  internal static object FuncTrim(
    object[] args,
    int count
   )
  {
    object result ;
    if ( count > 0 )
      result = LorlaRel.RTL.__Global.Trim( LorlaRel.RTL.__Global.VarToString( args[0] ) ) ;
    else
      result = LorlaRel.RTL.__Global.Unassigned() ;
    return result ;
  }

  internal static object FuncConcat(
    object[] args,
    int count
   )
  {
    object result = "" ;
    if ( count > 0 )
    {
      int i = 0 ;
      // Appends from args[count - 1] down to args[0], restoring the written order. result starts
      // as "", so + concatenates strings. With no arguments the result is Unassigned() rather than
      // an empty string.
      for ( int j = count - 1 ; j >= i ; j-- )
        result = result + LorlaRel.RTL.__Global.VarToString( args[j] ) ;
    }
    else
      result = LorlaRel.RTL.__Global.Unassigned() ;
    return result ;
  }

  internal static object FuncReplace(
    object[] args,
    int count
   )
  {
    object result ;
    // args[2] is the text, args[1] the search string and args[0] its replacement. string.Replace
    // throws when the search string is empty.
    if ( count > 2 )
      result = LorlaRel.RTL.__Global.VarToString( args[2] ).Replace(
           LorlaRel.RTL.__Global.VarToString( args[1] ) ,
           LorlaRel.RTL.__Global.VarToString( args[0] )
          ) ;
    else
      result = LorlaRel.RTL.__Global.Unassigned() ;
    return result ;
  }

  internal static object FuncCoalesce(
    object[] args,
    int count
   )
  {
    object result = "" ;
    if ( count > 0 )
    {
      int i = 0 ;
      // Scans from args[count - 1], the first written argument, and returns the first one that is
      // not null, unconverted. If every argument is null, the result stays "".
      for ( int j = count - 1 ; j >= i ; j-- )
      {
        if ( !LorlaRel.RTL.__Global.VarIsNull( args[j] ) )
        {
          result = args[j];
          break;
        }
      }
    }
    else
      result = LorlaRel.RTL.__Global.Unassigned() ;
    return result ;
  }

  internal static object FuncIf(
    object[] args,
    int count
   )
  {
    object result = "" ;
    if ( count > 2 )
    {
      // args[2] is the condition, args[1] the value when it is true and args[0] the value when it
      // is false. The chosen argument is returned unconverted.
      if ( LorlaRel.RTL.__Global.VarToBoolean( args[2] ) )
        result = args[1];
      else
        result = args[0];
    }
    else
      result = LorlaRel.RTL.__Global.Unassigned() ;
    return result ;
  }

  internal static object FuncUnknown(
    object[] args,
    int count
   )
  {
    // AddFunction binds this to any name missing from the table. It ignores its arguments.
    return LorlaRel.RTL.__Global.Unassigned() ;
  }
}
}
