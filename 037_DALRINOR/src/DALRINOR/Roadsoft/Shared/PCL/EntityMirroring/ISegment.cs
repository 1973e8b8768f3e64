/*
 * A segment that exposes its PR as PRNo, read-only.
 */
namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public interface ISegment
    {
        PR PRNo { get; }
    }
}
