/*
 * Table data access for SidewalkModel, adding retrieval of one record by integer id.
 */
namespace DALRINOR.Roadsoft.Sidewalk.OM.PCL
{
    using DALRINOR.Common.DB.PCL;

    public interface ISidewalkDAL : ITableDAL<SidewalkModel>
    {
        SidewalkModel Retrieve(int id);
    }
}
