/*
 * Stores an id and a bounding extent built from the min and max X/Y through GisExtent, and exposes
 * both through read-only properties over fields the constructor sets.
 */
using System;

namespace LorlaRel.RENNORIX 
{
  /*
  * MBR Index row
  */
  internal class MbrIndexRow
    : VPFRow
  {
    internal int Fid;

    internal DRAROVEL_Extent FExtent;

    public MbrIndexRow(int _id, double _xmin, double _ymin,
                           double _xmax, double _ymax)
    {
      Fid = _id;
      FExtent = __Global.GisExtent(_xmin, _ymin, _xmax, _ymax);
    }

    public int Id
    {
      get
      {
        return Fid;
      }
    }

    public DRAROVEL_Extent Extent
    {
      get
      {
        return FExtent;
      }
    }
  }
}
