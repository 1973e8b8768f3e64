using System;
using System.ComponentModel;
using System.Data;

namespace VELVATEC.Roadsoft.Sign.PCL.OM
{
    /// <summary>
    /// Maintenance done on a support or one of its signs (SIGN_Maint); a SignID of 0 is the support.
    /// </summary>
    public class Maintenance : IEditableObject
    {
        private Maintenance _Stored;

        public int ID { get; set; }
        public int SignID { get; set; }
        public string MUTCD { get; set; } = "";
        public DateTime Date { get; set; }
        public WorkTypeLookupValue Type { get; set; }
        public WorkReasonLookupValue Reason { get; set; }
        public string Authorization { get; set; } = "";
        public string Crew { get; set; } = "";
        public string Memo { get; set; } = "";

        /// <summary>The maintenance item with this ID (each column of its row to the value of the same name).</summary>
        public static Maintenance GetMaintenance(int maintenanceID)
        {
            var maintenance = new Maintenance { ID = maintenanceID };
            using (DataTable table = DAL.OMDAL.Maintenance.GetMaintenanceItemDT(maintenanceID))
            {
                if (table.Rows.Count > 0)
                    DetailsState.Fill(maintenance, table.Rows[0]);
            }
            return maintenance;
        }

        /// <summary>Keeps the current values, so that CancelEdit can restore them.</summary>
        public void BeginEdit()
        {
            if (_Stored == null)
                _Stored = (Maintenance)MemberwiseClone();
        }

        /// <summary>Puts back the values kept by BeginEdit.</summary>
        public void CancelEdit()
        {
            if (_Stored == null) return;
            DetailsState.Copy(_Stored, this);
            _Stored = null;
        }

        /// <summary>Saves the maintenance item.</summary>
        public void EndEdit()
        {
            DAL.OMDAL.Maintenance.Save(this);
            _Stored = null;
        }
    }

    /// <summary>
    /// The names offered for the crews of maintenance and inspections and for the work
    /// authorizations (the first column of each list, latest first).
    /// </summary>
    public class CrewList
    {
        private static System.Collections.Generic.List<string> Names(DataTable table)
        {
            var names = new System.Collections.Generic.List<string>();
            using (table)
            {
                foreach (DataRow row in table.Rows)
                {
                    if (!row.IsNull(0))
                        names.Add(row[0].ToString());
                }
            }
            return names;
        }

        public System.Collections.Generic.List<string> MaintenanceCrewList => Names(DAL.OMDAL.CrewList.GetMaintenanceCrewByMaxDate());

        public System.Collections.Generic.List<string> InspectionCrewList => Names(DAL.OMDAL.CrewList.GetInspectionCrewByMaxDate());

        public System.Collections.Generic.List<string> WorkAuthorizationList => Names(DAL.OMDAL.CrewList.GetWorkAuthorizationListByMaxDate());
    }
}
