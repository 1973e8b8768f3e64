using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace VELVATEC.Roadsoft.Sign.PCL.OM
{
    /// <summary>
    /// A sign on a support: its library entry (code, description, type, colours, image) with the
    /// support it is on and whether it is archived.
    /// </summary>
    public class Sign : SignLibraryItem
    {
        protected Sign() { }

        public Sign(int supportID, int id, string mutcdCode, string description, byte[] image, SignType type,
            FunctionalClass functionalCategory, BackgroundColor backgroundColor, LegendColor legendColor, LegendColor auxColor1,
            LegendColor auxColor2, bool boldSymbol, SheetShape sheetShape, bool archiveInd, DateTime? archiveDate)
            : base(image, mutcdCode, description, type, functionalCategory, backgroundColor, legendColor, auxColor1, auxColor2,
                boldSymbol, sheetShape)
        {
            SupportID = supportID;
            ID = id;
            ArchiveInd = archiveInd;
            ArchiveDate = archiveDate;
        }

        public int ID { get; set; }
        public int SupportID { get; set; }
        public bool ArchiveInd { get; set; }
        public DateTime? ArchiveDate { get; set; }

        /// <summary>The place of the sign among the signs of its support.</summary>
        public int Ordering { get; set; }

        /// <summary>Moves the sign to place ordering among the signs of its support.</summary>
        public void Reorder(int ordering)
        {
            DAL.OMDAL.Sign.Reorder(SupportID, ordering, ID);
        }

        /// <summary>The sign with this ID on this support (SIGN_GetSign), or null when there is none.</summary>
        public static Sign GetSign(int id, int supportID)
        {
            using (DataTable table = DAL.OMDAL.Sign.GetSign(id, supportID))
            {
                return table.Rows.Count == 0 ? null : FromRow(table.Rows[0], supportID);
            }
        }

        /// <summary>The signs of a support (SIGN_ListSigns).</summary>
        public static List<Sign> GetSigns(int supportID)
        {
            using (DataTable table = DAL.OMDAL.Sign.GetSigns(supportID))
            {
                return table.Rows.Cast<DataRow>().Select(row => FromRow(row, supportID)).ToList();
            }
        }

        /// <summary>
        /// A sign from a row: the columns of its library entry under the names the library lists
        /// (Code, Description, SignImage, SignType, FuncCat, the colours, BoldSymbol, SheetShape),
        /// with ID, ArchiveInd, ArchiveDate and Ordering; a column the row lacks leaves its default.
        /// </summary>
        private static Sign FromRow(DataRow row, int supportID)
        {
            T Get<T>(string column, T fallback)
            {
                if (!row.Table.Columns.Contains(column) || row.IsNull(column))
                    return fallback;
                Type target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
                if (target.IsEnum)
                    return (T)Enum.ToObject(target, Convert.ToInt64(row[column]));
                if (target == typeof(byte[]))
                    return (T)row[column];
                return (T)Convert.ChangeType(row[column], target, System.Globalization.CultureInfo.InvariantCulture);
            }

            byte[] image = Get<byte[]>("SignImage", null);
            var sign = new Sign(Get("SupportID", supportID), Get("ID", 0), Get("Code", ""), Get("Description", ""),
                image != null && image.Length == 0 ? null : image, Get("SignType", SignType.Undefined),
                Get("FuncCat", FunctionalClass.Unknown), Get("BackgroundColor", BackgroundColor.Undefined),
                Get("LegendColor", LegendColor.Undefined), Get("AuxColor1", LegendColor.Undefined), Get("AuxColor2", LegendColor.Undefined),
                Get("BoldSymbol", false), Get("SheetShape", SheetShape.Undefined), Get("ArchiveInd", false), Get<DateTime?>("ArchiveDate", null));
            sign.Ordering = Get("Ordering", 0);
            return sign;
        }
    }
}
