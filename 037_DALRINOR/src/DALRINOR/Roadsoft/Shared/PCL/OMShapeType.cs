/*
 * Shape kinds: undefined, point or segment, numbered 0 to 2.
 */
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public enum OMShapeType
    {
        Undefined = 0,
        Point = 1,
        Segment = 2
    }
}
