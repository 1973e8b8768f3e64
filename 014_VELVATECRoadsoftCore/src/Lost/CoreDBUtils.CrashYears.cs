using System.Collections.Generic;
using System.Data;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Core
{
    public static partial class CoreDBUtils
    {
        /// <summary>
        /// The crash years that dbo.CRASH holds, in order.
        /// </summary>
        public static List<int> GetCrashYearsLoaded()
        {
            var years = new List<int>();
            using (DataTable table = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
                "SELECT DISTINCT CrashYear FROM dbo.CRASH ORDER BY CrashYear"))
            {
                foreach (DataRow row in table.Rows)
                {
                    // Convert.ToInt32 accepts any numeric type the column holds. A NULL CrashYear
                    // arrives as DBNull, and converting that throws.
                    years.Add(System.Convert.ToInt32(row["CrashYear"]));
                }
            }

            return years;
        }
    }
}
