using System;
using System.Collections.Generic;
using System.Data;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Road.OM
{
    /// <summary>
    /// A surface subtype of ROAD_zlk_SurfaceSubType: its surface type, rating type, default widths and
    /// deterioration curve. Loaded and stored through <see cref="DAL.OMDAL"/>.
    /// </summary>
    public partial class SurfaceSubtype : EnhancedLookupValue
    {
        /// <summary>
        /// How a subtype is rated (the byte column RatingType). No file shows the codes: the values are
        /// chosen.
        /// </summary>
        public enum RatingType : byte
        {
            Pavement = 1,
            NonPavement = 2,
            DRAIN = 3,
            NonPaser = 4,
            PavementCondition = 5,
        }

        /// <summary>The subtype of code 0, which stands for "no subtype" (its code is chosen).</summary>
        public static readonly SurfaceSubtype UndefinedValue = new SurfaceSubtype { ID = 0, Description = "Undefined", Abbreviation = "Undefined" };

        public SurfaceSubtype()
        {
        }

        public SurfaceSubtype(int id, string description, string abbreviation, short surfTypeID, string surfaceType, byte ratingType,
            decimal defaultRoadWidth, decimal defaultLeftShoulderWidth, decimal defaultRightShoulderWidth,
            short curveID, string curve, bool archive, byte mireSurfaceType)
        {
            ID = id;
            Description = description;
            Abbreviation = abbreviation;
            SurfTypeID = surfTypeID;
            SurfaceType = surfaceType;
            RatingTypeValue = (RatingType)ratingType;
            DefaultRoadWidth = defaultRoadWidth;
            DefaultLeftShoulderWidth = defaultLeftShoulderWidth;
            DefaultRightShoulderWidth = defaultRightShoulderWidth;
            CurveID = curveID;
            Curve = curve;
            Archive = archive;
            MireSurfaceType = (MIRESurfaceType)mireSurfaceType;
        }

        /// <summary>The code of the subtype's surface type.</summary>
        public short SurfTypeID { get; set; }
        /// <summary>The description of the subtype's surface type.</summary>
        public string SurfaceType { get; set; }
        public RatingType RatingTypeValue { get; set; }
        public decimal DefaultRoadWidth { get; set; }
        public decimal DefaultLeftShoulderWidth { get; set; }
        public decimal DefaultRightShoulderWidth { get; set; }
        public int CurveID { get; set; }
        /// <summary>The name of the subtype's deterioration curve.</summary>
        public string Curve { get; set; }
        public bool Archive { get; set; }
        /// <summary>The code of the subtype's Model Inventory of Roadway Elements (MIRE) surface type.</summary>
        public MIRESurfaceType MireSurfaceType { get; set; }

        /// <summary>The subtype with the given ID, or null when there is none.</summary>
        public static SurfaceSubtype LoadFromID(int subtypeID)
        {
            return DAL.OMDAL.SurfaceSubtype.LoadFromID(subtypeID);
        }

        /// <summary>Inserts a new subtype (ID 0) or updates a stored one.</summary>
        public void Save()
        {
            if (ID == 0)
                DAL.OMDAL.SurfaceSubtype.Insert(this);
            else
                DAL.OMDAL.SurfaceSubtype.Update(this);
        }

        public void Delete()
        {
            DAL.OMDAL.SurfaceSubtype.Delete(this);
        }

        public override string ToString()
        {
            return Description;
        }
    }

    /// <summary>
    /// The surface subtypes of ROAD_zlk_SurfaceSubType. The columns are read where the result has them,
    /// by the names that the subtype procedures use.
    /// </summary>
    public class SurfaceSubTypeLookup : Lookup<SurfaceSubtype>
    {
        public SurfaceSubTypeLookup()
            : base("SELECT * FROM [dbo].[ROAD_zlk_SurfaceSubType]", DALRINOR.Roadsoft.Shared.PCL.SharedDAL.OM.ConnectionProvider)
        {
        }

        protected override IEnumerable<SurfaceSubtype> Load()
        {
            if (ConnectionProvider == null)
                return new List<SurfaceSubtype>(this);

            var values = new List<SurfaceSubtype>();
            using (DataTable table = DALUtils.Inline.GetDataTable(ConnectionProvider, SelectSql))
            {
                DataColumnCollection columns = table.Columns;
                foreach (DataRow row in table.Rows)
                {
                    var value = new SurfaceSubtype();
                    value.ID = System.Convert.ToInt32(row[columns.Contains("Code") ? "Code" : "ID"]);
                    value.Description = Has(row, "Description") ? row["Description"].ToString() : "";
                    value.Abbreviation = Has(row, "Abbreviation") ? row["Abbreviation"].ToString() : "";
                    if (Has(row, "SurfTypeID")) value.SurfTypeID = System.Convert.ToInt16(row["SurfTypeID"]);
                    if (Has(row, "RatingType")) value.RatingTypeValue = (SurfaceSubtype.RatingType)System.Convert.ToByte(row["RatingType"]);
                    if (Has(row, "DefRoadWidth")) value.DefaultRoadWidth = System.Convert.ToDecimal(row["DefRoadWidth"]);
                    if (Has(row, "DefLSWidth")) value.DefaultLeftShoulderWidth = System.Convert.ToDecimal(row["DefLSWidth"]);
                    if (Has(row, "DefRSWidth")) value.DefaultRightShoulderWidth = System.Convert.ToDecimal(row["DefRSWidth"]);
                    if (Has(row, "CurveID")) value.CurveID = System.Convert.ToInt16(row["CurveID"]);
                    if (Has(row, "Archive")) value.Archive = System.Convert.ToBoolean(row["Archive"]);
                    if (Has(row, "MIRESurfaceType")) value.MireSurfaceType = (MIRESurfaceType)System.Convert.ToByte(row["MIRESurfaceType"]);
                    values.Add(value);
                }
            }
            return values;
        }

        private static bool Has(DataRow row, string column)
        {
            return row.Table.Columns.Contains(column) && row[column] != DBNull.Value;
        }
    }

    /// <summary>
    /// A Model Inventory of Roadway Elements (MIRE) surface type (the codes of zlkROAD_MIRESurfaceType).
    /// No file names the codes, so the type holds none by name; a value is the stored code.
    /// </summary>
    public enum MIRESurfaceType : byte
    {
    }

    /// <summary>A surface type of zlkROAD_SurfaceType.</summary>
    public class SurfaceTypeLookupValue : EnhancedLookupValue
    {
        /// <summary>The surface type of code 0, which stands for "no surface type" (its code is chosen).</summary>
        public static readonly SurfaceTypeLookupValue UndefinedValue = new SurfaceTypeLookupValue { ID = 0, Description = "Undefined", Abbreviation = "Undefined" };

        public override string ToString()
        {
            return Description;
        }
    }

    /// <summary>The surface types of zlkROAD_SurfaceType.</summary>
    public class SurfaceTypeLookup : Lookup<SurfaceTypeLookupValue>
    {
        public SurfaceTypeLookup()
            : base("SELECT * FROM [dbo].[zlkROAD_SurfaceType]", DALRINOR.Roadsoft.Shared.PCL.SharedDAL.OM.ConnectionProvider)
        {
        }

        /// <summary>The subtypes of the given surface type that are not archived.</summary>
        public List<SurfaceSubtype> GetFilteredListExcludeArchived(int surfaceTypeID)
        {
            var list = new List<SurfaceSubtype>();
            foreach (SurfaceSubtype subtype in Lookups.SurfaceSubTypeLookup)
            {
                if (subtype.SurfTypeID == surfaceTypeID && !subtype.Archive)
                    list.Add(subtype);
            }
            return list;
        }
    }

    public interface ISurfaceSubtypeDAL
    {
        SurfaceSubtype Insert(SurfaceSubtype surfaceSubtype);
        SurfaceSubtype LoadFromID(int subtypeID);
        void Update(SurfaceSubtype surfaceSubtype);
        void Delete(SurfaceSubtype surfaceSubtype);
    }

    public partial interface IRoadOMDataAccessLayer
    {
        ISurfaceSubtypeDAL SurfaceSubtype { get; }
    }
}
