/*
 * Merges contiguous segments of the same project and computes each remaining segment's length.
 * Aggregation extends a row's end over matching rows that start where it ends and marks them
 * Deleted; AddDistancesToTable then skips those rows, so it belongs after aggregation. Both change
 * the passed table in place.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace VELVATEC.Roadsoft.TalvaDor
{
    public static class RALLANEXProjectDataAggregator
    {
        /// <summary>
        /// Aggregates adjacent segments with the same PR number, project date, subtype, activity, NFC, city twp and internal ID.
        /// </summary>
        /// <param name="TreatmentData">A data table filled with all of the data for the treatments in the ExportingProjects tables.</param>
        internal static DataTable AggregateSequentialSegmentsOnPRNo(DataTable TreatmentData)
        {
            var rowsToDelete = new List<DataRow>();
            foreach (var aggregatingRow in TreatmentData.Rows.Cast<DataRow>()) //for each row in the input road table
            {
                var aggregatingPRNo = (int)aggregatingRow["PRNo"];
                var aggregatingBmp = (decimal)aggregatingRow["Bmp"];
                var aggregatingEmp = (decimal)aggregatingRow["Emp"];
                
                // Rows already absorbed into an earlier segment are not used as a starting point.
                if (!rowsToDelete.Contains(aggregatingRow))
                {
                    // The query is lazy, so each pass below re-reads the table.
                    var tempRowQu = TreatmentData.Rows.Cast<DataRow>()
                        .Where(row => (int)row["PRNo"] == (int)aggregatingRow["PRNo"] && row["ProjDate"].ToString() == aggregatingRow["ProjDate"].ToString()
                        && (Int16)row["SubTypeID"] == (Int16)aggregatingRow["SubTypeID"] && (Int16)row["ActivityID"] == (Int16)aggregatingRow["ActivityID"] &&
                        (string)row["NFC"] == (string)aggregatingRow["NFC"] && (int)row["CityTwp"] == (int)aggregatingRow["CityTwp"] && (int)row["RSInternalID"] == (int)aggregatingRow["RSInternalID"]);

                    List<Tuple<int, decimal, decimal>> tempRoadList = new List<Tuple<int, decimal, decimal>>();

                    bool merged;
                    // Passes repeat until one attaches nothing. Example: segments 0–1, 1–2.5,
                    // 2.5–3 in that order merge in one pass to end at 3; if 2.5–3 comes first, the
                    // second pass catches it.
                    do
                    {
                        merged = false;
                        foreach (var row in tempRowQu)
                        {
                            tempRoadList.Add(new Tuple<int, decimal, decimal>((int)row["PRNo"], (decimal)row["Bmp"], (decimal)row["Emp"]));

                            // The absolute-difference test passes only on exact equality, so any
                            // gap or overlap keeps segments apart.
                            if (row != aggregatingRow && !rowsToDelete.Contains(row) && Math.Abs((decimal)row["Bmp"] - (decimal)aggregatingRow["Emp"]) <= 0)
                            {
                                aggregatingRow["Emp"] = row["Emp"];
                                aggregatingRow["ToDesc"] = row["ToDesc"];
                                rowsToDelete.Add(row);
                                merged = true;
                            }
                        }
                    } while (merged);
                }
            }

            // Deletion waits until enumeration of Rows has finished.
            foreach (var row in rowsToDelete)
            {
                row.Delete();
            }

            return TreatmentData;
        }

        /// <summary>
        /// Calculates and adds the distance column to the input table
        /// </summary>
        public static DataTable AddDistancesToTable(DataTable TreatmentData)
        {
            TreatmentData.Columns["Distance"].ReadOnly = false;
            foreach (var row in TreatmentData.Rows.Cast<DataRow>())
            {
                // Reading a Deleted row throws; e.g. Bmp 1.2 and Emp 3.5 give Distance 2.3.
                if (row.RowState != DataRowState.Deleted)
                    row["Distance"] = (decimal)row["Emp"] - (decimal)row["Bmp"];
            }
            return TreatmentData;
        }

    }
}
