/*
 * Holds two VPFColumn references as public fields, assigned exactly as the constructor receives
 * them.
 */
using System;

namespace LorlaRel.RENNORIX 
{
  /*
  * Column pair for Join Index.
  */
  internal class ColumnPair
  {
    public VPFColumn column1;
    public VPFColumn column2;

    public ColumnPair(VPFColumn _c1, VPFColumn _c2)
    {
      column1 = _c1;
      column2 = _c2;
    }
  }
}
