namespace Internal
{
  /// <summary>
  /// Property of a PLY element (written from PLY_Internal): its name, value type (cType) and, for
  /// a list, the type of the item count (lType; ctype_unsupported for a single value). While a
  /// record is read, offset and length give where its values start in the record's row and how
  /// many there are.
  /// </summary>
  internal class PLY_Property : LorlaRel.RTL.DRAROVEL_ObjectDisposable
  {
    public string name ;
    public PLY_Type cType ;
    public PLY_Type lType ;
    public int offset ;
    public long length ;

    public PLY_Property( string _name, PLY_Type _type )
      : this( _name, _type, PLY_Type.ctype_unsupported )
    {
    }

    public PLY_Property( string _name, PLY_Type _type, PLY_Type _lType )
    {
      name = _name ;
      cType = _type ;
      lType = _lType ;
    }
  }
}
