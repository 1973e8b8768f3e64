using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;

namespace VELVATEC.Roadsoft.Road.OM
{
    public partial class Segment
    {
        private List<Alias> _AliasList;
        private Alias _DefaultAlias;
        private BindingList<URCISample> _URCISampleList;

        /// <summary>
        /// The street names of the segment (table "Aliases" of <see cref="RawData"/>; its columns named as the
        /// alias save procedure's parameters, or as the multi-edit alias list reads them).
        /// </summary>
        public List<Alias> AliasList
        {
            get
            {
                return _AliasList ?? (_AliasList = SegmentRows("Aliases").Select(row => new Alias(
                    Has(row, "ID") ? Convert.ToInt32(row["ID"]) : Alias.NEW_ID,
                    Text(row, "PrefixDir", "PDir"), Text(row, "SuffixDir", "SDir"), Text(row, "Name"), Text(row, "Type"), Text(row, "FullName"),
                    Has(row, "IsDefault") && Convert.ToBoolean(row["IsDefault"]),
                    Has(row, "UserDefined") && Convert.ToBoolean(row["UserDefined"]))).ToList());
            }
        }

        /// <summary>The segment's default street name: the alias flagged default, else the first, else an empty one.</summary>
        public Alias DefaultAlias
        {
            get { return _DefaultAlias ?? (_DefaultAlias = AliasList.FirstOrDefault(a => a.IsDefault) ?? AliasList.FirstOrDefault() ?? new Alias()); }
            set { _DefaultAlias = value; }
        }

        /// <summary>
        /// The URCI samples of the segment (table "URCI" of <see cref="RawData"/>; its columns named as the
        /// sample's own read takes them).
        /// </summary>
        public BindingList<URCISample> URCISampleList
        {
            get
            {
                return _URCISampleList ?? (_URCISampleList = new BindingList<URCISample>(SegmentRows("URCI").Select(row => new URCISample(
                    Convert.ToInt32(row["ID"]),
                    Has(row, "PRNo") ? Convert.ToInt32(row["PRNo"]) : 0,
                    Has(row, "Bmp") ? Convert.ToDecimal(row["Bmp"]) : 0m,
                    Has(row, "Emp") ? Convert.ToDecimal(row["Emp"]) : 0m,
                    Has(row, "InspectionDate") ? Convert.ToDateTime(row["InspectionDate"]) : DateTime.MinValue,
                    Text(row, "PRName"),
                    Has(row, "UID") ? Convert.ToInt32(row["UID"]) : 0,
                    Has(row, "TotalDeductValue") ? Convert.ToInt16(row["TotalDeductValue"]) : (short)0,
                    Has(row, "qValue") ? Convert.ToInt16(row["qValue"]) : (short)0,
                    Has(row, "URCI") ? Convert.ToInt16(row["URCI"]) : (short)0,
                    Text(row, "Rating"),
                    false)).ToList()));
            }
        }

        /// <summary>The rows of the named result set; those of this segment where the set names its segments.</summary>
        private DataRow[] SegmentRows(string tableName)
        {
            if (RawData == null || !RawData.Tables.Contains(tableName))
                return new DataRow[0];
            DataTable table = RawData.Tables[tableName];
            return table.Columns.Contains("SegmentID")
                ? table.AsEnumerable().Where(row => Convert.ToInt32(row["SegmentID"]) == ID).ToArray()
                : table.AsEnumerable().ToArray();
        }

        private static bool Has(DataRow row, string column)
        {
            return row.Table.Columns.Contains(column) && row[column] != DBNull.Value;
        }

        private static string Text(DataRow row, params string[] columns)
        {
            string column = columns.FirstOrDefault(c => Has(row, c));
            return column == null ? string.Empty : row[column].ToString();
        }
    }
}
