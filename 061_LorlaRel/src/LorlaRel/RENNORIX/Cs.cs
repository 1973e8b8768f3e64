/*
 * Declares two record structs nested in the transform list and an enumerator that walks a
 * DRAROVEL_CSAbstractList by index. The enumerator starts before the first item at -1. MoveNext
 * advances the index and reports whether it is still below the list's Count. Current and
 * GetCurrent both read the item at that index, so MoveNext must return true before either is read.
 */
namespace LorlaRel.RENNORIX
{
 using LorlaRel.RTL;
 /// <summary>
 ///   Representing projection transformations between datums.
 /// </summary>
 public partial class DRAROVEL_CSTransformList : DRAROVEL_CSAbstractList
 {
   /// <summary>
   /// Value record of ten doubles, four integers, a list reference and a WKT string; as a struct it
   /// is copied on assignment.
   /// </summary>
   internal struct TransformDefinition
   {
     public double _a ;
     public double _b ;
     public double _c ;
     public double _d ;
     public double _e ;
     public double _f ;
     public double _g ;
     public double _h ;
     public double _i ;
     public double _j ;
     public int _method ;
     public int _ellipsoid ;
     public int _area ;
     public DRAROVEL_CSTransformList _list ;
     public string wkt ;
     public int _number ;
   }

   internal struct TransformHolder
   {
     public DRAROVEL_CSTransformList _cs;
   }
 }
} // end of namespace

namespace LorlaRel.RENNORIX
{
 using System ;
 using LorlaRel.RTL ;
 /// <summary>
 ///   IEnumerator compatible abstract class.
 /// </summary>
 public class DRAROVEL_CSAbstractListEnumerator : System.Collections.Generic.IEnumerator<object>
 {
   internal DRAROVEL_CSAbstractList currentList;
   internal int currentIndex;
   internal object getCurrentObject()
   {
     object result;
     result = currentList[currentIndex];return result;
   }

  /// <summary>
  ///   Constructor.
  /// </summary>
  /// <param name="_list">
  ///   list
  /// </param>
  public DRAROVEL_CSAbstractListEnumerator(
    DRAROVEL_CSAbstractList _list
  )
  {
    currentList = _list ;
    // -1 places the enumerator before the first item, so the first MoveNext lands on index 0.
    currentIndex = -1 ;
  }

   /// <inheritdoc/>
   public void Dispose(
   )
   {
   }

   /// <inheritdoc/>
   public void Reset(
     )
   {
     currentIndex = -1 ;
   }

   /// <inheritdoc/>
   public bool MoveNext(
     )
   {
     currentIndex++ ;

     // Count is read on every call, so the bound follows the list's current size.
     bool retMove = currentIndex < currentList.Count() ;

     return retMove ;
   }

  /// <summary>
  ///   Get current item.
  /// </summary>
  /// <returns>
  ///   current item
  /// </returns>
  public DRAROVEL_CSAbstract GetCurrent()
  {
    // Typed counterpart of Current that reads the same index.
    DRAROVEL_CSAbstract result = currentList[ currentIndex ];
    return result;
  }
  /// <inheritdoc/>
  public object Current
  {
    get
    {
      return getCurrentObject();
    }
  }
 }
}
