/*
 * Supplies the three-column schema (ID, Name, Description) for the activity-type table as a new
 * empty DataTable.
 */
using System.Collections.Generic;
using System.Data;

namespace VELVATEC.Roadsoft.Road
{
    public static class RoutineMaintenance_kind
    {

        /// <summary>
        /// Each read returns a fresh DataColumn, so Table can add it without it already belonging
        /// to another table.
        /// </summary>
        public static DataColumn Column_ID { get { return new DataColumn("ID", typeof(int)); } }
        public static DataColumn Column_Name { get { return new DataColumn("Name", typeof(string)); } }
        public static DataColumn Column_Description { get { return new DataColumn("Description", typeof(string)); } }

        public static DataTable Table
        {
            get
            {
                DataTable table = new DataTable("RoutineMaintenance_kind");
                table.Columns.AddRange(new DataColumn[]{
                    Column_ID,
                    Column_Name,
                    Column_Description
                    });
                return table;
            }
        }
    }
}
