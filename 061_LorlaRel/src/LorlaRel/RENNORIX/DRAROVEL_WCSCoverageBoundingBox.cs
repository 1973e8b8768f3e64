/*
 * Pairs one bounding extent with the name of the CRS it is expressed in.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	 public class DRAROVEL_WCSCoverageBoundingBox
   {
	  public DRAROVEL_Extent BoundingBox ;
	  public string CRS ;
	}
}
