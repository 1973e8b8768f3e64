using System;
using System.Data;
using DALRINOR.Common.DB.PCL;
using DALUtils = DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Shared.OM;

namespace DALRINOR.Roadsoft.Shared.TSQL.PCL
{
    /// <summary>
    /// The PR searches and the intersection list that the PR selection dialogs read.
    /// </summary>
    public partial class PRDAL : IRoadPathDAL
    {
        private const string GET_INTERSECTIONS =
            @"SELECT f.PRNo, f.PtID, f.MP, i.Name AS IntName
                FROM dbo.FW_Intersection f
                   INNER JOIN dbo.Intersection i ON i.ID=f.PtID
                WHERE f.PRNo=@PRNo AND f.ptType IN (1,9)
                ORDER BY f.MP";

        /// <summary>
        /// The intersections along the PR, in milepoint order.
        /// </summary>
        public DataTable GetIntersections(RoadPath path)
        {
            return DALUtils.Inline.GetDataTable(ConnectionProvider, GET_INTERSECTIONS, "@PRNo", ((PR)path).PRNo);
        }

        /// <summary>
        /// PRs whose road name holds the text (dashes and spaces already taken out), with the
        /// columns PRNo, Name, Jurisdiction and County. Where the PR's jurisdiction and county are
        /// read from is lost.
        /// </summary>
        public DataTable SearchByRoadName(string name)
        {
            throw new NotSupportedException("PRDAL.SearchByRoadName is lost: the source of its Jurisdiction and County columns is not known.");
        }

        /// <summary>
        /// The PR with the number, with the columns PRNo, Name, Jurisdiction and County. Where the
        /// PR's jurisdiction and county are read from is lost.
        /// </summary>
        public DataTable SearchByPRNo(int prNo)
        {
            throw new NotSupportedException("PRDAL.SearchByPRNo is lost: the source of its Jurisdiction and County columns is not known.");
        }
    }
}
