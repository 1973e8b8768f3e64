/*
 * Data-access contract exposing a shape set of SidewalkModel records and the sidewalk list-item
 * data access.
 */
namespace DALRINOR.Roadsoft.Sidewalk.OM.PCL
{
    using DALRINOR.Common.DB.PCL;
    using DALRINOR.Common.DB.PCL.DAL;
    using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

    public interface ISidewalkAppDAL : IDAL
    {
        RoadsoftShapeDBSet<SidewalkModel> Sidewalk { get; }

        ISidewalkListItemDAL ListItem { get; }
    }
}
