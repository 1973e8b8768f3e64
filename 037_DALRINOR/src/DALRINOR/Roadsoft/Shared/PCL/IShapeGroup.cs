/*
 * A group of shapes with a display number and name, an id, and a Default group.
 */
using DALRINOR.Common.DB.PCL;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public interface IShapeGroup
    {
        int DisplayNumber { get; }
        string DisplayName { get; }
        int ID { get; }
        IShapeGroup Default { get;}
    }
}
