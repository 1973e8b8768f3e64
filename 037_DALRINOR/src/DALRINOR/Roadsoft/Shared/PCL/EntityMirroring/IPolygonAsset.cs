/*
 * An asset placed by a polygon reference, which can be read and replaced.
 */
namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public interface IPolygonAsset 
    {
        PolygonReference PolygonReference { get; set; }
    }
}
