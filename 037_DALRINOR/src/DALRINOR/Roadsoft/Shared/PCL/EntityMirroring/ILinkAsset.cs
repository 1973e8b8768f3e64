/*
 * A segment asset that also holds its calculated length, that length's unit and its single-link
 * line reference.
 */
namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public interface ILinkAsset : ISegment
    {
        double CalculatedLength { get; set; }
        LengthUnitLookupValue CalculatedLengthUnit { get; set; }
        LineSingleLinkReference LineReference { get; set; }
    }
}
