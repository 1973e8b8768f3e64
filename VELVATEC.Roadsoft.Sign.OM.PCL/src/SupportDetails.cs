using System;
using System.Data;
using System.Linq;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Sign.PCL.OM
{
    /// <summary>
    /// The record of a support, as SIGN_UpdateSupport writes it.
    /// </summary>
    public class SupportDetails
    {
        public SupportDetails() { }

        /// <summary>
        /// The support with this ID as SIGN_GetSupportDetails returns it: each column of its row
        /// goes to the writable property of the same name.
        /// </summary>
        public SupportDetails(int supportID)
        {
            ID = supportID;
            using (DataTable table = DAL.OMDAL.SupportDetails.GetSupportDetails(supportID))
            {
                if (table.Rows.Count == 0)
                    return;
                DataRow row = table.Rows[0];
                foreach (DataColumn column in table.Columns)
                {
                    if (row.IsNull(column))
                        continue;
                    var property = typeof(SupportDetails).GetProperties().FirstOrDefault(p => p.Name == column.ColumnName);
                    if (property == null || !property.CanWrite)
                        continue;
                    if (property.PropertyType.IsAssignableFrom(column.DataType))
                        property.SetValue(this, row[column]);
                    else if (typeof(IConvertible).IsAssignableFrom(property.PropertyType) && !property.PropertyType.IsEnum)
                        property.SetValue(this, Convert.ChangeType(row[column], property.PropertyType, System.Globalization.CultureInfo.InvariantCulture));
                }
            }
        }

        public int ID { get; set; }
        public string Description { get; set; } = "";
        public double LatOffset { get; set; }
        public LookupValue LocaleType { get; set; }
        public byte SideOfStreet { get; set; }
        public LookupValue Type { get; set; }
        public LookupValue Material { get; set; }
        public LookupValue BaseType { get; set; }
        public short NumberOfLegs { get; set; }
        public double Length { get; set; }
        public byte LengthUnit { get; set; }
        public string Size { get; set; } = "";
        public string Memo { get; set; } = "";
        public short PayCode { get; set; }
        public byte Status { get; set; }
        public string LogJobNumber { get; set; } = "";
    }

    /// <summary>
    /// The default values given to new supports, as SIGN_UpdateSupportDefaults writes them.
    /// </summary>
    public class SupportDefault
    {
        public string Description { get; set; } = "";
        public double LatOffset { get; set; }
        public LookupValue LocaleType { get; set; }
        public byte SideOfStreet { get; set; }
        public LookupValue Type { get; set; }
        public LookupValue Material { get; set; }
        public LookupValue BaseType { get; set; }
        public short NumberOfLegs { get; set; }
        public double Length { get; set; }
        public byte LengthUnit { get; set; }
        public string Size { get; set; } = "";
        public string Memo { get; set; } = "";
        public bool UseDefaults { get; set; }
        public short PayCode { get; set; }
        public byte Status { get; set; }
        public string LogJobNumber { get; set; } = "";
    }
}
