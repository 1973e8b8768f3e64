/*
 * A shape provider that also returns one linear segment by id.
 */
namespace DALRINOR.Roadsoft.Shared.PCL
{
    public interface ILinearSegmentProvider : IShapeProvider
    {
        ILinearSegment GetLinearSegment(int id);
    }
}
