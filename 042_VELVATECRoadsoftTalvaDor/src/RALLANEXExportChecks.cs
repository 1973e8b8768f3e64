/*
 * Checks a table of project rows before export, looking only at rows whose Include flag is true.
 * Each method first calls AcceptChanges on the passed table, which commits pending edits and
 * resets row states. The boolean checks return true when any included row holds an invalid value,
 * except CheckRecordsToExport, which returns true when any row is included; CheckProjectIDUnique
 * returns the offending IDs.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

using System.Windows.Forms;

namespace VELVATEC.Roadsoft.TalvaDor
{
    internal static class RALLANEXExportChecks
    {
        ///
        /// Check for invalid cost values
        ///
        public static bool CheckCost(DataTable RALLANEXData)
        {
            // AcceptChanges drops rows marked Deleted, so the casts below see only live rows; each
            // direct cast throws if its cell is DBNull.
            RALLANEXData.AcceptChanges();
            // True means at least one included row has a zero cost.
            return RALLANEXData.AsEnumerable().Where(row => (((bool) row["Include"]) && ((decimal) row["Cost"] == 0))).Select(row => ((decimal) row["Cost"])).Any(); 
        }


        ///
        /// Check for invalid lane values
        ///
        public static bool CheckLanes(DataTable RALLANEXData)
        {
            RALLANEXData.AcceptChanges();
            return RALLANEXData.AsEnumerable().Where(row => (((bool)row["Include"]) && ((byte)row["Lanes"] == 0))).Select(row => ((byte)row["Lanes"])).Any();
        }


        ///
        /// Checks for any blank project life expectancies
        ///
        public static bool CheckLifeExpectancy(DataTable RALLANEXData)
        {
            RALLANEXData.AcceptChanges();
            return RALLANEXData.AsEnumerable().Where(row => (((bool)row["Include"]) && ((byte)row["LifeExpectancy"] == 0))).Select(row => ((byte)row["LifeExpectancy"])).Any();
        }


        ///
        /// Check for any blank project IDs
        ///
        public static bool CheckProjectID(DataTable RALLANEXData)
        {
            RALLANEXData.AcceptChanges();
            // An ID counts as blank when it is empty or the literal "0"; a DBNull cell fails the
            // string cast instead of counting as blank.
            return RALLANEXData.AsEnumerable().Where(row => (((bool)row["Include"]) && ((string.IsNullOrEmpty((string)row["ProjectID"])) || ((string)row["ProjectID"] == "0")))).Select(row => ((string)row["ProjectID"])).Any();
        }


        ///
        /// Check for project IDs shared by projects with differing details
        ///
        public static List<string> CheckProjectIDUnique(DataTable RALLANEXData)
        {
            RALLANEXData.AcceptChanges();

            List<string> duplicateIDs = new List<string>();

            // Distinct compares the anonymous objects field by field, so repeats with identical
            // details collapse, and a group left with more than one entry means differing details
            // share that ID. Example: two "P7" rows differing only in Cost give a group count of
            // 2, so "P7" is reported.
            var query = RALLANEXData.AsEnumerable()
                .Where(row => (((bool)row["Include"]) && ((!(string.IsNullOrEmpty((string)row["ProjectID"]))))))
                .Select(row => new
                {
                    ProjectID = row["ProjectID"],
                    ProjDate = row["ProjDate"],
                    SubTypeID = row["SubTypeID"],
                    RSTreatment = row["RSTreatment"],
                    RALLANEXClass = row["RALLANEXClass"],
                    RALLANEXTreatment = row["RALLANEXTreatment"],
                    LifeExpectancy = row["LifeExpectancy"],
                    Cost = row["Cost"],
                    Reactionary = row["Reactionary"],
                    Warranty = row["Warranty"],
                }).Distinct()
                .GroupBy(row => row.ProjectID)
                .Where(row => row.Count() > 1)
                .ToList();
            if (query.Any())
            {
                foreach (var dupe in query)
                {
                    duplicateIDs.Add(dupe.Key.ToString());
                }
            }
            // Empty when no ID is shared by differing rows.
            return duplicateIDs;
        }

        ///
        /// Check for treatment types without RALLANEX equivalents
        ///
        public static bool CheckTreatmentTypes(DataTable RALLANEXData)
        {
            RALLANEXData.AcceptChanges();
            // Both "NS" and "Not Specified" mark a class with no RALLANEX equivalent.
            return RALLANEXData.AsEnumerable().Where(row => (((bool)row["Include"]) && (((string)row["RALLANEXClass"] == "NS") || ((string)row["RALLANEXClass"] == "Not Specified")))).Select(row => ((string)row["RALLANEXClass"])).Any();
        }

        ///
        /// General check for any projects to export
        ///
        public static bool CheckRecordsToExport(DataTable RALLANEXData)
        {
            RALLANEXData.AcceptChanges();
            // Unlike the other checks, true here means there is something to export.
            return RALLANEXData.AsEnumerable().Where(row => ((bool)row["Include"])).Select(row => ((bool)row["Include"])).Any();
        }
    }
}
