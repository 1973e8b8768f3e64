using System.Collections.Generic;
using System.Data;

namespace VELVATEC.Roadsoft.Road.OM
{
    /// <summary>
    /// One distress recorded in a URCI sample.
    /// </summary>
    public class URCISampleData
    {
        public int ID { get; set; }
        public int SampleID { get; set; }
        public int DistressType { get; set; }
        public string Severity { get; set; }
        public double Quantity { get; set; }
        public double Density { get; set; }
        public double DeductValue { get; set; }

        /// <summary>Loads the data row with the given ID of the given sample, or null when there is none.</summary>
        public static URCISampleData GetSampleData(int sampleDataID, int sampleID)
        {
            using (DataTable table = DAL.OMDAL.URCISampleData.GetURCISampleData(sampleDataID, sampleID))
                return table.Rows.Count > 0 ? FromRow(table.Rows[0]) : null;
        }

        /// <summary>Loads every data row of the given sample.</summary>
        public static List<URCISampleData> GetSampleDataList(int sampleID)
        {
            List<URCISampleData> list = new List<URCISampleData>();
            using (DataTable table = DAL.OMDAL.URCISampleData.GetURCISampleDataList(sampleID))
                foreach (DataRow row in table.Rows)
                    list.Add(FromRow(row));
            return list;
        }

        private static URCISampleData FromRow(DataRow row)
        {
            return new URCISampleData
            {
                ID = System.Convert.ToInt32(row["ID"]),
                SampleID = System.Convert.ToInt32(row["SampleID"]),
                DistressType = System.Convert.ToInt32(row["DistressType"]),
                Severity = row["Severity"].ToString(),
                Quantity = System.Convert.ToDouble(row["Quantity"]),
                Density = System.Convert.ToDouble(row["Density"]),
                DeductValue = System.Convert.ToDouble(row["DeductValue"]),
            };
        }
    }
}
