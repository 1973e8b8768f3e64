/*
 * A static holder for framework version info, jurisdiction settings read from the database and the
 * shared utilities object, plus a cost calculation. The two Initialize overloads are independent,
 * and each fills only its own members.
 */
#region Using Directives

using System;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using JetBrains.Annotations;
using DALRINOR.Common.DB.PCL.DALUtils;

#endregion

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public static class SharedRoadsoftUtils
    {
        public static void Initialize(IFWVersionInfo fwVersionInfo)
        {
            FWVersionInfo = fwVersionInfo;
        }
        
        public static void Initialize(IDBConnectionProvider connectionInfo)
        {
            LoadInfoFromDatabase(connectionInfo);
        }

        public static IFWVersionInfo FWVersionInfo { get; private set; }

        public static bool IsRenteno { get; private set; }
        public static int JurisdictionCode { get; private set; }

        /// <summary>
        /// Must be set before LoadedPluginsInfoList is queried by layer, because that query calls
        /// it to find the module.
        /// </summary>
        public static ISharedUtils SharedUtils { get; set; }

        public static double GetCostPerLaneMile(double RoadWidth, double SurfaceSqYd, double DefLSWidth, double DefRSWidth, double ShoulderSqYd)
        {
            // Example: RoadWidth 2, SurfaceSqYd 3, both shoulder widths 1 and ShoulderSqYd 0.5
            // give (2*3 + 2*0.5) * 5280 / 18 = 2053.33. Math.Round rounds to two decimals using
            // banker's rounding.
            return Math.Round((RoadWidth * SurfaceSqYd + (DefLSWidth + DefRSWidth) * ShoulderSqYd) * 5280 / 18, 2);
        }
        
        private static void LoadInfoFromDatabase(IDBConnectionProvider connectionProvider)
        {
            // Any other implementation leaves IsRenteno false and JurisdictionCode 0.
            if (connectionProvider.Implementation != SqlImplementation.SqlServer) return;

            const string sql = @"SELECT StateCode, JurisdictionCode FROM FW_VersionInfo";
            using (var tblVersionInfo = Inline.GetDataTable(connectionProvider, sql))
            {
                // An empty table is treated as an error rather than leaving the defaults in place.
                if (tblVersionInfo.Rows.Count <= 0)
                    throw new Exception("FW_VersionInfo table is empty.");

                // Only the first row is read. A value that isn't numeric makes int.Parse throw,
                // and only StateCode 26 sets IsRenteno.
                var row = tblVersionInfo.Rows[0];
                IsRenteno = int.Parse(row["StateCode"].ToString()) == 26;
                JurisdictionCode = int.Parse(row["JurisdictionCode"].ToString());
            }
        }

    }
}
