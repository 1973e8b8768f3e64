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
        public URCI_DistressType DistressType { get; set; }
        /// <summary>The severity; stored as its name (URCI_SampleData.Severity).</summary>
        public URCI_Severity Severity { get; set; }
        public decimal Quantity { get; set; }
        public decimal Density { get; set; }
        public double DeductValue { get; set; }

        public void Save()
        {
            DAL.OMDAL.URCISampleData.Save(this);
        }

        public void Delete()
        {
            DAL.OMDAL.URCISampleData.Delete(this);
        }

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

        /// <summary>
        /// The severity of its stored code (URCI_SampleData.Severity is a varchar(1): the procedures keep the first
        /// letter of the name they are sent), read as the URCI import reads it.
        /// </summary>
        private static URCI_Severity ReadSeverity(string name)
        {
            return URCIUtils.GetSeverityFromDB(name);
        }

        private static URCISampleData FromRow(DataRow row)
        {
            return new URCISampleData
            {
                ID = System.Convert.ToInt32(row["ID"]),
                SampleID = System.Convert.ToInt32(row["SampleID"]),
                DistressType = (URCI_DistressType)System.Convert.ToInt16(row["DistressType"]),
                Severity = ReadSeverity(row["Severity"].ToString()),
                Quantity = System.Convert.ToDecimal(row["Quantity"]),
                Density = System.Convert.ToDecimal(row["Density"]),
                DeductValue = System.Convert.ToDouble(row["DeductValue"]),
            };
        }
    }
}
