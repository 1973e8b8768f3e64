using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    /// <summary>
    /// Data access for the zlk_Modules rows, reached through ISharedDAL.RoadsoftModule.
    /// </summary>
    public interface IRoadsoftModuleDAL : IDAL
    {
    }
}
