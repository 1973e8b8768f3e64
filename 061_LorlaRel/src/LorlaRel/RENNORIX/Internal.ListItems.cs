namespace LorlaRel.RENNORIX
{
  namespace Internal
  {
    /// <summary>
    /// One entry of DRAROVEL_PointList: the point it holds.
    /// </summary>
    internal class CLJ
    {
      /// <summary>Point.</summary>
      public DRAROVEL_Point i5Nu;

      public CLJ( DRAROVEL_Point _val )
      {
        i5Nu = _val;
      }
    }

    /// <summary>
    /// One entry of DRAROVEL_Point3DList: the 3D point it holds.
    /// </summary>
    internal class Point3DListItem
    {
      /// <summary>Point.</summary>
      public DRAROVEL_Point3D o5NJ;

      public Point3DListItem( DRAROVEL_Point3D _val )
      {
        o5NJ = _val;
      }
    }

    /// <summary>
    /// One entry of DRAROVEL_VariantList: the value it holds (sorted by __Global.CompareByValue).
    /// </summary>
    internal class VariantListItem
    {
      /// <summary>Value.</summary>
      public object g5Nd;

      public VariantListItem( object _val )
      {
        g5Nd = _val;
      }
    }

    /// <summary>
    /// One entry of DRAROVEL_FieldList: a field identifier and its value, kept in field order.
    /// </summary>
    internal class FieldListItem
    {
      /// <summary>Field identifier.</summary>
      public int c5Ny;
      /// <summary>Value.</summary>
      public object M5NG;

      public FieldListItem( int _field, object _val )
      {
        c5Ny = _field;
        M5NG = _val;
      }
    }
  }
}
