/*
 * Keeps an ordered list of uMe entries, each built from a KMD and a string key, and finds entries
 * by comparing each entry's cj4() with a key. Add, find, remove and clear all work on the one
 * items list, which doDestroy frees.
 */
using LorlaRel.RTL ;

namespace Internal
{
  internal class ExtensionInfoList : LorlaRel.RTL.DRAROVEL_ObjectDisposable
  {
    private LorlaRel.RTL.TList< uMe> items ;

    /// <summary>
    /// Linear scan from index 0 that stops at the first match, so with duplicate keys (AddExtension
    /// does not check) Find and Remove act on the earliest one. It returns -1 when nothing matches;
    /// on an empty list last is -1 and the loop is skipped.
    /// </summary>
    internal int indexOf( string key )
    {
      int i;
      int found = -1 ;
      int last = items.Count - 1 ;
      i = 0 ;
      if( i <= last )
      {
        ++last ;
        do
        {
          if( items[i].cj4() == key )
          {
            found = i ;
            break ;
          }

          ++i ;
        } while (i != last);
      }

      return found ;
    }

    public ExtensionInfoList()
    {
      items = new LorlaRel.RTL.TList< uMe>() ;
    }

    /// <summary>
    /// The list is released through a ref object and the result cast back, because FreeObject takes
    /// its target by ref as object.
    /// </summary>
    protected internal override void doDestroy()
    {
      object obj;
      obj = items ;
      LorlaRel.RTL.__Global.FreeObject (ref obj);
      items = (LorlaRel.RTL.TList< uMe>)obj ;
      base.doDestroy();
    }

    public uMe FindExtension( string key )
    {
      int index;
      uMe result = null ;
      index = indexOf( key ) ;
      if( index >= 0 )
      {
        result = items[index] ;
      }

      return result ;
    }

    /// <summary>
    /// Appends without looking for an existing entry, so adding a key twice keeps both entries.
    /// </summary>
    public void AddExtension( KMD extension, string key )
    {
      uMe item = new uMe( extension, key ) ;
      items.Add( item ) ;
    }

    public void RemoveExtension( string key )
    {
      int index = indexOf( key ) ;
      if( index >= 0 )
      {
        items.RemoveAt( index ) ;
      }

    }

    public void ClearExtensions()
    {
      items.Clear() ;
    }

  }
}
