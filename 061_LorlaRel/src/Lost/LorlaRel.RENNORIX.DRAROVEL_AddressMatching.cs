using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Written from its caller (DRAROVEL_Geocoding): the address matcher, which holds the address
  /// formulas of the formula file and splits an address into its parts (house number, street
  /// name, street type, ...) by them. The formula engine itself is lost: Match raises.
  /// </summary>
  internal class DRAROVEL_AddressMatching : DRAROVEL_Object
  {
    /// <summary>Text of the address formulas, as loaded from the formula file.</summary>
    public string FormulasString { get; set; }

    /// <summary>
    /// Matches _addr against the formulas and fills _resolvedAddresses with the resolved
    /// addresses; returns their number. The formula engine is lost, so it raises.
    /// </summary>
    public int Match( string _addr, ref TObjectList<object> _resolvedAddresses )
    {
      throw new EGIS_Exception( "DRAROVEL_AddressMatching.Match: the address formula engine is not available", "", 0 ) ;
    }
  }
}
