/*
 * Mutable holder for a rectangle's four bounds, either copied one by one from a DRAROVEL_Extent or
 * set directly, as PipelineOperationCreateExtent does.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
  internal class PipelineExtent
  {
    public double XMin ;
    public double YMin ;
    public double XMax ;
    public double YMax ;

    public PipelineExtent( LorlaRel.RENNORIX.DRAROVEL_Extent extent )
    {
      XMin = extent.XMin ;
      YMin = extent.YMin ;
      XMax = extent.XMax ;
      YMax = extent.YMax ;
    }

    public PipelineExtent( double xmin, double ymin, double xmax, double ymax )
    {
      XMin = xmin ;
      YMin = ymin ;
      XMax = xmax ;
      YMax = ymax ;
    }

  }
}
