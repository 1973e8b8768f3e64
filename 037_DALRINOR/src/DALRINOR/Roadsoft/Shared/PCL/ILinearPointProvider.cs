/*
 * A shape provider that also returns linear points, one by id or all of those on a PR as a list.
 */
using System.Collections.Generic;
namespace DALRINOR.Roadsoft.Shared.PCL
{
    public interface ILinearPointProvider : IShapeProvider
    {
        ILinearPoint GetLinearPoint(int id);
        List<ILinearPoint> GetLinearPoints(PR pr);
    }
}
