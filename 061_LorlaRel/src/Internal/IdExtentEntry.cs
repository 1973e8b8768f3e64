/*
 * Index record pairing an integer id with an extent built from four min/max coordinates at
 * construction; both are read-only afterwards.
 */
using Microsoft.CSharp;
using LorlaRel.RENNORIX;

namespace Internal
{
	internal class IdExtentEntry:VpfIndexRecord
{
	  private int id;
	  private DRAROVEL_Extent extent;
	public IdExtentEntry(int _id, double _xmin, double _ymin, double _xmax, double _ymax)
	{
	  id=_id;
	  extent=__Global.GisExtent(_xmin,_ymin,_xmax,_ymax);
	}

	public int Id
{
get {return id;}
	  }

	public DRAROVEL_Extent Extent
{
get {return extent;}
	  }
	}
}
