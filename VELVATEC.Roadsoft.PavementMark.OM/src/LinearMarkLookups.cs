using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;

namespace VELVATEC.Roadsoft.PavementMark.OM.Linear
{
    /// <summary>
    /// A linear marking code table of named values, sorted by name (columns chosen: ID and Name as
    /// LMARK_zlk_ProjectNumber's, with Abbreviation, Description and UserDefined as LMARK_LinearPartial
    /// and LMARK_LinearDefaults hold them). The values a user adds, changes and removes are stored in the table.
    /// </summary>
    public class LinearMarkLookup<T> : EnhancedLookup<T> where T : EnhancedLookupValue, new()
    {
        private readonly string _Table;

        public LinearMarkLookup(string table, IDBConnectionProvider connectionProvider)
            : base("SELECT ID, Name, Abbreviation, Description, UserDefined FROM " + table, "ORDER BY Name", connectionProvider)
        {
            _Table = table;
        }

        public override string Table { get { return _Table; } }

        /// <summary>Stores the value, gives it the new row's ID and adds it to the list.</summary>
        public override T Create(ref T val)
        {
            val.ID = Convert.ToInt32(Inline.GetScalar(ConnectionProvider, "INSERT INTO " + _Table + " (Name, Abbreviation, Description, UserDefined) "
                + "VALUES(@Name, @Abbreviation, @Description, @UserDefined); SELECT SCOPE_IDENTITY() AS [ID]",
                "@Name", val.Name ?? "", "@Abbreviation", val.Abbreviation ?? "", "@Description", val.Description ?? "", "@UserDefined", val.UserDefined));
            Add(val);
            return val;
        }

        public override void Update(T val)
        {
            Inline.ExecuteNonQuery(ConnectionProvider, "UPDATE " + _Table + " SET Name=@Name, Abbreviation=@Abbreviation, Description=@Description WHERE ID=@ID",
                "@ID", val.ID, "@Name", val.Name ?? "", "@Abbreviation", val.Abbreviation ?? "", "@Description", val.Description ?? "");
        }

        public override void Delete(T val)
        {
            Inline.ExecuteNonQuery(ConnectionProvider, "DELETE FROM " + _Table + " WHERE ID=@ID", "@ID", val.ID);
            Remove(val);
        }
    }

    /// <summary>
    /// The partials of LMARK_LinearPartial, each with its colour and line style taken from their
    /// lookups.
    /// </summary>
    public class LinearMarkTypePartialLookup : Lookup<LinearMarkTypePartial>
    {
        public LinearMarkTypePartialLookup(IDBConnectionProvider connectionProvider)
            : base("SELECT ID, Description, Name, Abbreviation, UserDefined, LineStyle, Color, UseShapeA FROM LMARK_LinearPartial ORDER BY ID", connectionProvider)
        {
        }

        public override string Table { get { return "LMARK_LinearPartial"; } }

        protected override IEnumerable<LinearMarkTypePartial> Load()
        {
            using (DataTable table = Inline.GetDataTable(ConnectionProvider, SelectSql))
            {
                return table.Rows.Cast<DataRow>().Select(row => new LinearMarkTypePartial(Convert.ToInt32(row["ID"]), row["Name"] as string ?? "",
                    row["Description"] as string ?? "", row["Abbreviation"] as string ?? "", Convert.ToBoolean(row["UserDefined"]),
                    Lookups.ColorLookup.GetByID(Convert.ToInt32(row["Color"])), Lookups.LineStyleLookup.GetByID(Convert.ToInt32(row["LineStyle"])),
                    Convert.ToBoolean(row["UseShapeA"]))).ToList();
            }
        }
    }

    /// <summary>The mark types of LMARK_LinearType, read through the mark type DAL.</summary>
    public class LinearMarkTypeLookup : Lookup<LinearMarkType>
    {
        public LinearMarkTypeLookup(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }

        public override string Table { get { return "LMARK_LinearType"; } }

        protected override IEnumerable<LinearMarkType> Load()
        {
            return DAL.OMDAL.LinearMarkType.Retrieve().ToList();
        }
    }

    /// <summary>
    /// The default templates of LMARK_LinearDefaults, with their mark type, material and offset
    /// side taken from their lookups; added, changed and removed through the defaults DAL.
    /// </summary>
    public class LinearDefaultLookup : EnhancedLookup<LinearMarkDefaultLookupValue>
    {
        public LinearDefaultLookup(IDBConnectionProvider connectionProvider)
            : base("SELECT ID, Name, Abbreviation, Description, UserDefined, MarkType, Material, Width, WidthUnit, Offset, OffsetUnit, OffsetSide, Recessed FROM LMARK_LinearDefaults",
                "ORDER BY Name", connectionProvider)
        {
        }

        public override string Table { get { return "LMARK_LinearDefaults"; } }

        protected override IEnumerable<LinearMarkDefaultLookupValue> Load()
        {
            using (DataTable table = Inline.GetDataTable(ConnectionProvider, SelectSql))
            {
                return table.Rows.Cast<DataRow>().Select(row => new LinearMarkDefaultLookupValue(Convert.ToInt32(row["ID"]), row["Name"] as string ?? "",
                    row["Abbreviation"] as string ?? "", row["Description"] as string ?? "", Convert.ToBoolean(row["UserDefined"]),
                    Lookups.LinearMarkTypeLookup.GetByID(Convert.ToInt32(row["MarkType"])), Lookups.MaterialLookup.GetByID(Convert.ToInt32(row["Material"])),
                    Convert.ToInt32(row["Width"]), (WidthUnit)Convert.ToByte(row["WidthUnit"]), Convert.ToInt32(row["Offset"]), (OffsetUnit)Convert.ToByte(row["OffsetUnit"]),
                    Lookups.OffsetSideLookup.GetByID(Convert.ToInt32(row["OffsetSide"])), Convert.ToBoolean(row["Recessed"]))).ToList();
            }
        }

        /// <summary>
        /// Stores a new template; one made without a mark type (the lookup editor's new value) starts
        /// from the default linear marking's type, material, units and side.
        /// </summary>
        public override LinearMarkDefaultLookupValue Create(ref LinearMarkDefaultLookupValue val)
        {
            if (val.MarkType == null)
            {
                LinearMark mark = DAL.OMDAL.LinearMark.Default();
                val.MarkType = mark.MarkType;
                val.Material = mark.Material;
                val.WidthUnit = mark.WidthUnit;
                val.OffsetUnit = mark.OffsetUnit;
                val.OffsetSide = mark.OffsetSide;
            }
            val = DAL.OMDAL.LinearDefault.Create(val.Name, val.Abbreviation, val.Description, val.UserDefined, val.MarkType, val.Material, val.Width, val.WidthUnit,
                val.Offset, val.OffsetUnit, val.OffsetSide, val.Recessed);
            Add(val);
            return val;
        }

        public override void Update(LinearMarkDefaultLookupValue val)
        {
            DAL.OMDAL.LinearDefault.Update(val);
        }

        public override void Delete(LinearMarkDefaultLookupValue val)
        {
            DAL.OMDAL.LinearDefault.Delete(val);
            Remove(val);
        }
    }
}
