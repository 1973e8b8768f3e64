using System.Data;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Shared.OM;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Data access for control sections as paths a user picks a location on, read from the framework
    /// segments (FW_FWSegMst) that carry the control section.
    /// </summary>
    public class ControlSectionDAL : IRoadPathDAL
    {
        private const string GET_PR =
            @"SELECT TOP 1 PRNo FROM dbo.FW_FWSegMst WHERE ControlSection=@CS ORDER BY CSBmp";

        private const string GET_INTERSECTIONS =
            @"SELECT f.PRNo, f.PtID, f.MP, i.Name AS IntName
                FROM dbo.FW_Intersection f
                   INNER JOIN dbo.Intersection i ON i.ID=f.PtID
                   INNER JOIN dbo.FW_FWSegMst s ON s.PRNo=f.PRNo AND f.MP BETWEEN s.BMP AND s.EMP
                WHERE s.ControlSection=@CS AND f.ptType IN (1,9)
                GROUP BY f.PRNo, f.PtID, f.MP, i.Name
                ORDER BY MIN(s.CSBmp), f.MP";

        private readonly IDBConnectionProvider _ConnectionProvider;

        public ControlSectionDAL(IDBConnectionProvider connectionProvider)
        {
            _ConnectionProvider = connectionProvider;
        }

        /// <summary>
        /// The control section with the number, or null for none (0 or below: the user picked none).
        /// </summary>
        public ControlSection GetControlSection(int controlSection)
        {
            if (controlSection <= 0)
                return null;

            object prNo = DALUtils.Inline.GetScalar(_ConnectionProvider, GET_PR, "@CS", controlSection);
            return new ControlSection(controlSection, prNo == null || prNo == System.DBNull.Value ? 0 : System.Convert.ToInt32(prNo));
        }

        /// <summary>
        /// The intersections along the control section, in control section order, with their PR milepoints.
        /// </summary>
        public DataTable GetIntersections(RoadPath path)
        {
            return DALUtils.Inline.GetDataTable(_ConnectionProvider, GET_INTERSECTIONS, "@CS", path.Number);
        }
    }
}
