namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>
    /// Font files of the private font collection (UsePrivateFontCollection), for renderers that
    /// load fonts themselves; null until set.
    /// </summary>
    public static string[] CustomFontList ;

    /// <summary>
    /// Ordinal of a SQL parser operator: the value an operator item of the compiled query holds.
    /// </summary>
    internal static int Ord_SqlOperator( T_SqlOperator _op )
    {
      return (int)_op ;
    }

    /// <summary>
    /// Writing direction group of a character, as HTML labels split their text runs by it:
    /// 2 for right-to-left scripts (Hebrew, Arabic, Syriac, Thaana, NKo and their presentation
    /// forms), 1 for any other character.
    /// </summary>
    /// <param name="_c">character</param>
    /// <returns>1 or 2</returns>
    public static int MNo( char _c )
    {
      if ( ( ( _c >= '\u0590' ) && ( _c <= '\u08FF' ) ) ||
           ( ( _c >= '\uFB1D' ) && ( _c <= '\uFDFF' ) ) ||
           ( ( _c >= '\uFE70' ) && ( _c <= '\uFEFF' ) ) )
        return 2 ;
      return 1 ;
    }
  }
}
