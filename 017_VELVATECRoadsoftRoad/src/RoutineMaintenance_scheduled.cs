/*
 * Defines the schema of the scheduled routine maintenance table. Table returns a new, empty
 * DataTable with twelve columns, and each Column_ property builds its DataColumn fresh on every
 * read, so no column is ever shared between two tables.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace VELVATEC.Roadsoft.Road
{
    public static class RoutineMaintenance_scheduled
    {

        public static DataColumn Column_ID { get { return new DataColumn("ID", typeof(int)); } }
        /// <summary>
        /// The property is named Kind, but its column is called Activity, so lookups by column name
        /// must use "Activity".
        /// </summary>
        public static DataColumn Column_Kind { get { return new DataColumn("Activity", typeof(int)); } }
        public static DataColumn Column_TimeCreated { get { return new DataColumn("TimeCreated", typeof(DateTime)); } }
        public static DataColumn Column_Location { get { return new DataColumn("Location", typeof(string)); } }
        public static DataColumn Column_Description { get { return new DataColumn("Description", typeof(string)); } }
        public static DataColumn Column_StartDate { get { return new DataColumn("StartDate", typeof(DateTime)); } }
        public static DataColumn Column_FinishDate { get { return new DataColumn("FinishDate", typeof(DateTime)); } }
        public static DataColumn Column_SourceFund { get { return new DataColumn("SourceFund", typeof(string)); } }
        /// <summary>
        /// Status is typed short, and the two cost columns below are typed long, not decimal.
        /// </summary>
        public static DataColumn Column_Status { get { return new DataColumn("Status", typeof(short)); } }
        public static DataColumn Column_EstimatedCosts { get { return new DataColumn("EstimatedCosts", typeof(long)); } }
        public static DataColumn Column_TotalCosts { get { return new DataColumn("TotalCosts", typeof(long)); } }
        public static DataColumn Column_Memo { get { return new DataColumn("Memo", typeof(string)); } }

        /// <summary>
        /// Column order here becomes the order of the resulting table, with ID first and Memo last.
        /// </summary>
        public static DataTable Table
        {
            get
            {
                DataTable table = new DataTable("RoutineMaintenance_scheduled");
                table.Columns.AddRange(new DataColumn[]{
                    Column_ID,
                    Column_Kind,
                    Column_TimeCreated,
                    Column_Location,
                    Column_Description,
                    Column_StartDate,
                    Column_FinishDate,
                    Column_SourceFund,
                    Column_Status,
                    Column_EstimatedCosts,
                    Column_TotalCosts,
                    Column_Memo
                    });
                return table;
            }
        }
    }
}
