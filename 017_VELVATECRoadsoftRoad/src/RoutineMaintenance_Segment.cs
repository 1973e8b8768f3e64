/*
 * Describes the column layout of the segment link table as an ADO.NET schema. Each Column_
 * property builds a new DataColumn on every read, and Table builds a fresh empty table from them,
 * because a DataColumn can belong to only one DataTable. Reusing an instance would make AddRange
 * throw.
 */
using System.Collections.Generic;
using System.Data;

namespace VELVATEC.Roadsoft.Road
{
    // This table stores all routine maintenances that are associated with a segment
    public static class RoutineMaintenance_Segment
    {
        public static DataColumn Column_RMaintID { get { return new DataColumn("RMaintID", typeof(int)); } }
        public static DataColumn Column_PRNo { get { return new DataColumn("PRNO", typeof(int)); } }
        public static DataColumn Column_BMP { get { return new DataColumn("BMP", typeof(decimal)); } }
        public static DataColumn Column_EMP { get { return new DataColumn("EMP", typeof(decimal)); } }
        public static DataColumn Column_UID { get { return new DataColumn("UID", typeof(int)); } }
        public static DataColumn Column_FromDesc { get { return new DataColumn("FromDesc", typeof(string)); } }
        public static DataColumn Column_ToDesc { get { return new DataColumn("ToDesc", typeof(string)); } }
        public static DataColumn Column_Lanes { get { return new DataColumn("Lanes", typeof(int)); } }
        public static DataColumn Column_Width { get { return new DataColumn("Width", typeof(decimal)); } }

        /// <summary>
        /// Each read returns a new table named RoutineMaintenance_Segment with nine columns in the
        /// listed order and no rows or keys; BMP, EMP and Width are decimals.
        /// </summary>
        public static DataTable Table
        {
            get
            {
                DataTable table = new DataTable("RoutineMaintenance_Segment");
                table.Columns.AddRange(new DataColumn[]{
                    Column_RMaintID,
                    Column_PRNo,
                    Column_BMP,
                    Column_EMP,
                    Column_UID,
                    Column_FromDesc,
                    Column_ToDesc,
                    Column_Lanes,
                    Column_Width
                    });
                return table;
            }
        }
    }
}
