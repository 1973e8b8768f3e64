using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Core
{
    public interface IRoadPathUserAccessLayer
    {
        //name it something distinct so it doesn't conflict with
        //the class names of internal/inherited layers
        VELVATEC.Roadsoft.Shared.OM.RoadPath GetRoadPath();
        /// <summary>
        /// Name of the path type returned by GetRoadPath.
        /// </summary>
        string PathTypeName { get; }
    }
}
