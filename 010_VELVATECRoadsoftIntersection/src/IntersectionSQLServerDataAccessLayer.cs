/*
 * Provides intersection data access over the global user connection info, creating a single
 * IntersectionDAL the first time Intersection is read.
 */
using System.Data.SqlClient;
using DALRINOR.Common.DB.PCL;

using VELVATEC.Roadsoft.Intersection.OM;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;

using VELVATEC.Roadsoft.Configuration;
using DALRINOR.Roadsoft.Shared.PCL;
using LorlaRel.RENNORIX;
using DALRINOR.Common.Extensions.PCL;



namespace VELVATEC.Roadsoft.Intersection
{
    class IntersectionSQLServerDataAccessLayer : DALBase, IIntersectionOMDataAccessLayer
    {
        public IntersectionSQLServerDataAccessLayer()
            : base(CoreUtils.GlobalUserInfo.ConnectionInfo)
        {
        }

        IIntersectionDAL _Intersection;
        public IIntersectionDAL Intersection
        {
            // Later reads return the same instance, which shares this object's ConnectionProvider.
            get { return _Intersection ?? (_Intersection = new IntersectionDAL(ConnectionProvider)); }
        }

    }
}
