/*
 * Data access for framework segments: retrieve one by id, or reset one by id.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public interface IFrameworkSegmentSharedDAL : IDAL
    {
        FrameworkSegmentData Retrive(int id);
        
        void ResetSegment(int id);
    }
}
