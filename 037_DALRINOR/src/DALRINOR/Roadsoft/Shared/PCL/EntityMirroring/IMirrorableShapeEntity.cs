/*
 * A mirrorable entity that is also a map shape carrying instance data and a linear reference.
 */
using DALRINOR.Common.DB.PCL;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public interface IMirrorableShapeEntity : IMirrorableEntity, IShape, IInstanceDataEntity
    {
        LinearReference LinearReference { get; }
    }
}
