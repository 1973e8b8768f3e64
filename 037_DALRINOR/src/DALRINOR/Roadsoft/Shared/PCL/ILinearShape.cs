/*
 * A shape that also stores a DrawnShapeOffset as a short.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public interface ILinearShape : IShape
    {
        short DrawnShapeOffset { get; set; }
    }
}
