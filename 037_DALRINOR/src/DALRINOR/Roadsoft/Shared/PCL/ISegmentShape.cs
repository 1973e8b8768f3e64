/*
 * A shape with read-only decimal BMP and EMP.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public interface ISegmentShape:IShape
    {
        decimal BMP { get; }
        decimal EMP { get; }
    }
}
