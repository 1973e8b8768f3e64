using System;
using System.Linq;

namespace VELVATEC.Roadsoft.Core
{
    public static partial class CoreDBUtils
    {
        /// <summary>
        /// Mends the point records of a dbo table (PRNo, PtID, MP, RefMiles: SIGN_Support, Culvert, SIGNAL_Location)
        /// whose reference point is no intersection of their road in dbo.FW_Intersection (the check of the sign
        /// module's data validation): each is referenced again to the intersection point (ptType 1 or 9, as the
        /// framework migration picks it) of its road nearest to its milepoint, the milepoint kept and the
        /// reference miles measured from that point. Records of a road without such a point stay as they are.
        /// </summary>
        public static void FixBadPointToIntersectionReferences(string tableName)
        {
            if (string.IsNullOrEmpty(tableName) || !tableName.All(c => char.IsLetterOrDigit(c) || c == '_'))
                throw new ArgumentException("Not a table name: " + tableName, nameof(tableName));

            string sql =
                "UPDATE t SET t.PtID=n.PtID, t.RefMiles=t.MP-n.MP FROM dbo.[" + tableName + "] t " +
                "CROSS APPLY (SELECT TOP 1 i.PtID, i.MP FROM dbo.FW_Intersection i WHERE i.PRNo=t.PRNo AND i.ptType IN (1,9) ORDER BY ABS(t.MP-i.MP)) n " +
                "WHERE NOT EXISTS (SELECT 1 FROM dbo.FW_Intersection x WHERE x.PtID=t.PtID AND x.PRNo=t.PRNo)";
            DALRINOR.Common.DB.PCL.DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, 600, null);
        }
    }
}
