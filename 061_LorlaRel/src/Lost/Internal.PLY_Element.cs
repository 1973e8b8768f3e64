namespace Internal
{
  /// <summary>
  /// Element of a PLY file (written from PLY_Internal): its name ("vertex", "face" ...), the
  /// number of records the header gives, its properties in header order, and after reading one
  /// row of values per record (list properties take as many values as their count).
  /// </summary>
  internal class PLY_Element : LorlaRel.RTL.DRAROVEL_ObjectDisposable
  {
    public string name ;
    public int count ;
    public LorlaRel.RTL.TList<PLY_Property> properties ;
    public double[][] data ;

    public PLY_Element( string _name, int _count )
    {
      name = _name ;
      count = _count ;
      properties = new LorlaRel.RTL.TList<PLY_Property>() ;
    }

    protected internal override void doDestroy()
    {
      if ( properties != null )
        foreach ( var p in properties )
          LorlaRel.RTL.__Global.FreeObjectNotNil( p ) ;
      properties = null ;
      data = null ;
      base.doDestroy() ;
    }

    /// <summary>Adds a property after the ones already read from the header.</summary>
    public void AddProperty( PLY_Property _property )
    {
      properties.Add( _property ) ;
    }
  }
}
