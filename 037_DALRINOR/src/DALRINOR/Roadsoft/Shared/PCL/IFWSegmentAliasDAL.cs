/*
 * Data access that retrieves one FW segment alias by its int id.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public interface IFWSegmentAliasDAL : IDAL
    {
        FWSegmentAlias Retrive(int id);
    }
}
