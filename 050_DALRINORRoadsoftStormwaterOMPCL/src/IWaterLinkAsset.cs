/*
 * Adds to the link and segment contracts a measured length with its unit and a read-only cost per
 * lineal foot.
 */
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace DALRINOR.Roadsoft.Stormwater.OM.PCL
{
    public interface IWaterLinkAsset : ILinkAsset, ISegment
    {
        decimal CostPerLinealFoot { get; }
        double MeasuredLength { get; set; }
        LengthUnitLookupValue MeasuredLengthUnit { get; set; }
    }
}
