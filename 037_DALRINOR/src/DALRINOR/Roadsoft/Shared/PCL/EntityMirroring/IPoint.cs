/*
 * An asset placed by a point reference, which can be read and replaced.
 */
namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public interface IPoint
    {
        PointReference PointReference { get; set; }
    }
}
