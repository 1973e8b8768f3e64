/*
 * Holds up to 512 float values in a fixed array, with fCount marking the top; Push, Peek and Pop
 * work at index fCount - 1.
 */
using kdl = System.Single;
using System;
using LorlaRel.RENNORIX;

namespace Internal
{
internal class ExpressionStack
{
  private kdl[] fItems;
  private int fCount;

  public ExpressionStack()
  {
    mbd.rbKt();
    const int stackSize = 512;
    System.Array.Resize<kdl>(ref fItems, stackSize);
    Clear();
  }

  public void Clear()
  {
    fCount = 0;
  }

  public bool IsEmpty()
  {
    return fCount <= 0;
  }

  public void Push(kdl item)
  {
    ++fCount;
    if(fCount > 512)
    {
      fCount = 512;
      LorlaRel.RTL.__Global.Abort();
    }
    fItems[( fCount - 1 )] = item;
  }

  public kdl Peek()
  {
    return fItems[( fCount - 1 )];
  }

  public kdl Pop()
  {
    --fCount;
    // On an empty stack, Pop returns 0 but still decrements fCount, which stays negative until
    // Clear.
    return ( fCount >= 0 ) ? fItems[fCount] : default(kdl);
  }

  public int Count
  {
    get {return fCount;}
  }

}
}
