using System;
using System.Collections.Generic;
using System.Data;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Core {
    public partial class RSUserInfo {
        /// <summary>
        /// The saved views the user may open (dbo.VIEW_ListViewInfos, by user, as the export of custom layers reads
        /// them), in the order listed.
        /// </summary>
        public IList<ViewInfo> GetViewsList() {
            var views = new List<ViewInfo>();
            using (DataTable table = DALUtils.Procs.GetDataTable(ConnectionInfo, "VIEW_ListViewInfos", "@UserID", ID)) {
                foreach (DataRow row in table.Rows) {
                    views.Add(new ViewInfo {
                        ID = Convert.ToInt32(row["ID"]),
                        Name = table.Columns.Contains("Name") ? row["Name"] as string : null,
                        Description = table.Columns.Contains("Description") ? row["Description"] as string : null
                    });
                }
            }

            return views;
        }
    }
}
