namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  ///   Rule of a reclassification (DRAROVEL_Reclassification): the new value and the legend colour
  ///   (DRAROVEL_Color.None for no legend zone).
  /// </summary>
  internal abstract class DRAROVEL_ReclassificationItem
  {
    internal float newValue ;

    /// <summary>Legend colour of the rule.</summary>
    internal DRAROVEL_Color Color ;

    protected DRAROVEL_ReclassificationItem( float _newValue, DRAROVEL_Color _color )
    {
      newValue = _newValue ;
      Color    = _color ;
    }

    /// <summary>Value that the rule gives.</summary>
    internal float NewValue()
    {
      return newValue ;
    }

    /// <summary>Value by which the rules are sorted for the bisection search.</summary>
    internal abstract float SortKey() ;
  }

  /// <summary>
  ///   Rule that reclassifies the values from Min (inclusive) to Max (exclusive).
  /// </summary>
  internal class DRAROVEL_ReclassificationRange : DRAROVEL_ReclassificationItem
  {
    internal float minValue ;
    internal float maxValue ;

    internal DRAROVEL_ReclassificationRange( float _startValue, float _endValue, float _newValue,
                                              DRAROVEL_Color _color )
      : base( _newValue, _color )
    {
      minValue = _startValue ;
      maxValue = _endValue ;
    }

    /// <summary>Start of the range (inclusive).</summary>
    internal float Min()
    {
      return minValue ;
    }

    /// <summary>End of the range (exclusive).</summary>
    internal float Max()
    {
      return maxValue ;
    }

    internal override float SortKey()
    {
      return minValue ;
    }
  }

  /// <summary>
  ///   Rule that reclassifies one value.
  /// </summary>
  internal class DRAROVEL_ReclassificationValue : DRAROVEL_ReclassificationItem
  {
    internal float oldValue ;

    internal DRAROVEL_ReclassificationValue( float _oldValue, float _newValue, DRAROVEL_Color _color )
      : base( _newValue, _color )
    {
      oldValue = _oldValue ;
    }

    /// <summary>Value that the rule replaces.</summary>
    internal float OldValue()
    {
      return oldValue ;
    }

    internal override float SortKey()
    {
      return oldValue ;
    }
  }
}

namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>
    ///   Orders reclassification rules ascending by their start value (ranges) or old value
    ///   (values), as the bisection search of DRAROVEL_Reclassification needs.
    /// </summary>
    internal static int CompareReclassificationItems( object _item1, object _item2 )
    {
      float v1 = ( _item1 as Internal.DRAROVEL_ReclassificationItem ).SortKey() ;
      float v2 = ( _item2 as Internal.DRAROVEL_ReclassificationItem ).SortKey() ;
      return v1.CompareTo( v2 ) ;
    }
  }
}
