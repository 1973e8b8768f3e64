/*
 * A named dictionary with a caption and two sorted lists that ignore duplicates. CreateLists must
 * be called before Names or Groups is used. Destruction runs FreeLists, which also frees any
 * TStringList held in an object slot of Groups before freeing Groups itself.
 */
namespace Internal
{
  using System.Xml.Serialization ;

  using LorlaRel.RTL;
  using LorlaRel.RENNORIX;

  internal class TNameDictionary : LorlaRel.RTL.DRAROVEL_ObjectDisposable
  {
    public string                                     Name ;
    public string                                     Caption ;
    public TStringList                                Names ;
    public TStringList                                Groups ;

    /// <summary>
    /// See proxied method.
    /// </summary>
    protected internal override void doDestroy()
    {
      // FreeLists skips null lists, so this also works when CreateLists was never called.
      FreeLists() ;
      base.doDestroy() ;
    }

    public void CreateLists()
    {
      Names = new TStringList();
      // With Sorted and dupIgnore, adding an existing string leaves the list unchanged: adding "A"
      // twice keeps one entry.
      Names.Sorted = true;
      Names.Duplicates = LorlaRel.RTL.TDuplicates.dupIgnore;

      Groups = new TStringList() ;
      Groups.Sorted = true ;
      Groups.Duplicates = LorlaRel.RTL.TDuplicates.dupIgnore ;
    }

    public void FreeLists()
    {
      int i;
      object obj;

      if ( Names != null )
      {
        // FreeObject takes an object by ref, so the field goes through a local and whatever
        // FreeObject leaves is written back.
        obj = Names ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        Names = ( TStringList )obj ;
      }

      if ( Groups != null )
      {
        // Groups entries own the nested string lists in their object slots, so these are freed
        // before the outer list.
        for ( i = 0 ; i < Groups.Count ; i++ )
          LorlaRel.RTL.__Global.FreeObjectNotNil( Groups.get_Objects( i ) as TStringList ) ;

        obj = Groups ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        Groups = ( TStringList )obj ;
      }
    }
  }
}
