using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>
    ///   True while the WPF controls are hosted by a designer; they set it in their
    ///   constructors and then skip their run-time content.
    /// </summary>
    public static bool DesignMode ;

    /// <summary>
    ///   Orders the lines of the hierarchy section ("Index&lt;n&gt;=path=layers") by their
    ///   index number, so Index10 follows Index9; lines without a number keep the text order.
    /// </summary>
    internal static int sortCompare( object _item1, object _item2 )
    {
      string s1 = ( (T_stringsItem)_item1 ).FString ?? "" ;
      string s2 = ( (T_stringsItem)_item2 ).FString ?? "" ;
      int n1, n2 ;
      if ( hierarchyIndex( s1, out n1 ) && hierarchyIndex( s2, out n2 ) )
        return n1.CompareTo( n2 ) ;
      return string.Compare( s1, s2, System.StringComparison.OrdinalIgnoreCase ) ;
    }

    private static bool hierarchyIndex( string _line, out int _index )
    {
      _index = 0 ;
      int p = _line.IndexOf( '=' ) ;
      string name = p >= 0 ? _line.Substring( 0, p ) : _line ;
      if ( !name.StartsWith( "Index", System.StringComparison.OrdinalIgnoreCase ) )
        return false ;
      return int.TryParse( name.Substring( 5 ).Trim(), out _index ) ;
    }
  }
}
