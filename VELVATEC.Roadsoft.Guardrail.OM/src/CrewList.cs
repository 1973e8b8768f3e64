using System.Collections.Generic;
using System.Data;

namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// The crew names offered in the inspection and maintenance grids, read from the latest crews
    /// (first column of the crew procedures' rows).
    /// </summary>
    public class CrewList
    {
        public List<string> InspectionCrew
        {
            get { return Names(DAL.OMDAL.CrewList.GetInspectionCrewByMaxDate()); }
        }

        public List<string> MaintenanceCrew
        {
            get { return Names(DAL.OMDAL.CrewList.GetMaintenanceCrewByMaxDate()); }
        }

        private static List<string> Names(DataTable table)
        {
            List<string> names = new List<string>();
            using (table)
            {
                foreach (DataRow row in table.Rows)
                {
                    string name = row[0].ToString();
                    if (name.Length > 0 && !names.Contains(name))
                    {
                        names.Add(name);
                    }
                }
            }

            return names;
        }
    }
}
