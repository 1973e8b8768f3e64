/*
 * Renderer entry types: a shape-type entry pairs a name with a TNameDictionary, and a class-break
 * entry owns a list of shape-type entries that its constructor creates.
 */
namespace Internal
{
  using System.Collections.Generic;
  using System.Xml.Serialization ;

  using LorlaRel.RTL ;
  using LorlaRel.RENNORIX ;

  internal class TShapeTypeEntry : LorlaRel.RTL.DRAROVEL_Object
  {
    /// <summary>
    /// This only references the dictionary; this class's doDestroy does not free it.
    /// </summary>
    public TNameDictionary                            Dictionary;
    public string                                     Name;

    /// <summary>
    /// See proxied method.
    /// </summary>
    protected internal override void doDestroy()      { base.doDestroy() ;}
  }

  internal class TClassBreakEntry : LorlaRel.RTL.DRAROVEL_ObjectDisposable
  {
    public string                                     Name;
    public TList<TShapeTypeEntry>                     Items;
    public string                                     Caption;

    public TClassBreakEntry()
    {
      Items = new TList<TShapeTypeEntry>() ;
    }

    /// <summary>
    /// See proxied method.
    /// </summary>
    protected internal override void doDestroy()
    {
      if( Items != null ) {
        // The class-break entry owns its items, so each one is freed before the list that holds
        // them.
        for ( int i = 0; i < Items.Count; i++ )
          LorlaRel.RTL.__Global.FreeObjectNotNil( Items[i] );

        object obj = Items ;
        LorlaRel.RTL.__Global.FreeObject( ref obj );
        Items = ( TList<TShapeTypeEntry> )obj ;
      }

      base.doDestroy();
    }
  }
}
