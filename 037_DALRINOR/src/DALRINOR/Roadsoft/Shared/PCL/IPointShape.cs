/*
 * A shape at a single decimal Milepoint.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public interface IPointShape : IShape
    {
        decimal Milepoint { get; }
    }
}
