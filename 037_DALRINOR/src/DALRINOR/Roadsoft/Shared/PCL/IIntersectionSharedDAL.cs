/*
 * Retrieves an intersection by a string id.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public interface IIntersectionSharedDAL : IDAL
    {
        Intersection Retrieve(string id);
    }
}
