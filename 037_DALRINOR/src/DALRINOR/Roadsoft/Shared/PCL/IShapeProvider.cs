/*
 * Returns one shape by id, or a list of the shapes on a PR.
 */
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using System.Collections.Generic;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public interface IShapeProvider
    {
        EntityMirroring.IShape GetShape(int id);
        List<EntityMirroring.IShape> GetShapes(PR pr);
    }
}
