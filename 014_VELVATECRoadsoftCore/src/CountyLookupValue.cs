/*
 * Loads the counties that appear in at least one jurisdiction row as lookup values, each pairing
 * the numeric county code with the county name.
 */
using DALRINOR.Common.DB.PCL;
using System;
using System.Collections.Generic;
using System.Data;
using VELVATEC.Common.DB;

namespace VELVATEC.Roadsoft.Core {
    public class CountyLookupValue : LookupValue {
        public static List<CountyLookupValue> GetCounties() {
            List<CountyLookupValue> counties = new List<CountyLookupValue>();
            // DISTINCT with the inner join gives one row per joined county code and name, sorted
            // by name.
            using (var table = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, true, "SELECT DISTINCT zlk_FIPSMDOT.County as 'name', zlk_FIPSMDOT.FIPSCO as 'fipsco' FROM zlk_FIPSMDOT " +
                " INNER JOIN JURISDICTION ON zlk_FIPSMDOT.FIPSCO=JURISDICTION.FIPSCO " +
                " ORDER BY zlk_FIPSMDOT.County")) {
                foreach (DataRow row in table.Rows) {
                    int fipsco;
                    // A code that doesn't parse leaves fipsco at 0, so that county is still added
                    // with id 0.
                    Int32.TryParse(row["fipsco"].ToString(), out fipsco);
                    string name = row["name"].ToString();
                    counties.Add(new CountyLookupValue(fipsco, name));
                }
            }
            return counties;
        }
        public CountyLookupValue() { }
        public CountyLookupValue(int id, string desc) : base(id, desc) { }
    }
}
