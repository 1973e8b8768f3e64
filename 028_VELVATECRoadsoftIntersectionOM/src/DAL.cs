using System.Collections.Generic;
using System.Diagnostics;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Intersection.OM
{
    /// <summary>
    /// The data access of the intersection object model. The module assigns OMDAL when it starts
    /// (its SQL Server layer).
    /// </summary>
    public static class DAL
    {
        private static IIntersectionOMDataAccessLayer _OMDAL;

        public static IIntersectionOMDataAccessLayer OMDAL { [DebuggerStepThrough] get { return _OMDAL; } [DebuggerStepThrough] set { _OMDAL = value; } }
    }

    /// <summary>The intersection module's data access.</summary>
    public interface IIntersectionOMDataAccessLayer : IDAL
    {
        IIntersectionDAL Intersection { get; }
    }

    /// <summary>Reads and writes intersections and their legs.</summary>
    public interface IIntersectionDAL
    {
        Intersection Load(int ID);

        void Save(Intersection intersection);

        List<IntersectionLeg> LoadLegs(int pointID);

        /// <summary>Works out the compass direction of each leg of the point and stores it.</summary>
        void GetIntLegDirectionsForPoint(string pointID, List<IntersectionLeg> legs);
    }
}
