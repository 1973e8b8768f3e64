using System;
using System.Data;
using DALRINOR.Common.Extensions.PCL;

namespace VELVATEC.Roadsoft.PointPMark.OM
{
    /// <summary>
    /// One point pavement marking (PMARK_Point) with the route location its map feature has.
    /// </summary>
    public class PointMark : PointMarkLocation
    {
        /// <summary>
        /// Units, side, lane direction and condition are short codes kept as read, with no lookup.
        /// </summary>
        private decimal _AreaOfMaterial;
        private bool _BlackContrast;
        private short _Condition;
        private DateTime _DateApplied;
        private string _Description;
        private DateTime _InspectionDate;
        private short _LaneDirection;
        private decimal _LateralOffset;
        private decimal _Length;
        private short _LengthUnit;
        private decimal _MaterialThickness;
        private string _Memo;
        private short _OffsetSide;
        private short _OffsetUnit;
        private int _ProjectID;
        private bool _Recessed;
        private short _ScheduledReplacementYear;
        private decimal _UserReferenceDistance;
        private short _UserReferenceUnit;
        private decimal _Width;
        private short _WidthUnit;
        private ColorLookupValue _Color;
        private MarkTypeLookupValue _MarkType;
        private MaterialLookupValue _Material;

        /// <summary>
        /// The empty constructor reads nothing. The ID and location stay unset until filled.
        /// </summary>
        public PointMark()
        {
        }

        /// <summary>Reads the marking (PMARK_Point) and its location (route and map feature) by ID.</summary>
        public PointMark(int id)
        {
            // Reads the row at once, so the constructor throws when the ID does not match exactly
            // one row.
            Load(id);
        }

        private void Load(int id)
        {
            // _ID is the base's field. It is set first so that LoadLocation and ID refer to the
            // same marking.
            _ID = id;
            // The table is disposed when the block ends, after every field has been copied out.
            using (DataTable dt = DAL.OMDAL.PointMark.GetPointMark(id))
            {
                // Zero rows or several rows both throw. The message gives the count, e.g. "0 rows
                // returned for point marking 42 when 1 was expected."
                if (dt.Rows.Count != 1)
                {
                    throw new PointMarkOMException(dt.Rows.Count + " rows returned for point marking " + id + " when 1 was expected.");
                }
                DataRow row = dt.Rows[0];
            // Several column names differ from the property names: Applied, Offset,
            // ScheduledReplaceYear, UserReference and UserRefUnit.
            _AreaOfMaterial = row["AreaOfMaterial"].ToValueOrDefault<decimal>();
            _BlackContrast = row["BlackContrast"].ToValueOrDefault<bool>();
            _Condition = row["Condition"].ToValueOrDefault<short>();
            _DateApplied = row["Applied"].ToValueOrDefault<DateTime>();
            _Description = row["Description"].ToValueOrDefault<string>();
            _InspectionDate = row["InspectionDate"].ToValueOrDefault<DateTime>();
            _LaneDirection = row["LaneDirection"].ToValueOrDefault<short>();
            _LateralOffset = row["Offset"].ToValueOrDefault<decimal>();
            _Length = row["Length"].ToValueOrDefault<decimal>();
            _LengthUnit = row["LengthUnit"].ToValueOrDefault<short>();
            _MaterialThickness = row["MaterialThickness"].ToValueOrDefault<decimal>();
            _Memo = row["Memo"].ToValueOrDefault<string>();
            _OffsetSide = row["OffsetSide"].ToValueOrDefault<short>();
            _OffsetUnit = row["OffsetUnit"].ToValueOrDefault<short>();
            _ProjectID = row["ProjectID"].ToValueOrDefault<int>();
            _Recessed = row["Recessed"].ToValueOrDefault<bool>();
            _ScheduledReplacementYear = row["ScheduledReplaceYear"].ToValueOrDefault<short>();
            _UserReferenceDistance = row["UserReference"].ToValueOrDefault<decimal>();
            _UserReferenceUnit = row["UserRefUnit"].ToValueOrDefault<short>();
            _Width = row["Width"].ToValueOrDefault<decimal>();
            _WidthUnit = row["WidthUnit"].ToValueOrDefault<short>();
                // Colour and material get the code with an empty description. Only the mark type
                // is resolved through its lookup, which reads zlkPMARK_PointType on first use.
                _Color = new ColorLookupValue(row["ColorID"].ToValueOrDefault<int>(), string.Empty);
                _MarkType = Lookups.MarkTypeLookup.GetByID(row["MarkType"].ToValueOrDefault<int>());
                _Material = new MaterialLookupValue(row["Material"].ToValueOrDefault<int>(), string.Empty);
            }
            // The location is read after the table is disposed, and only when exactly one row was
            // found.
            LoadLocation(id);
        }

        /// <summary>Stores the marking through the point marking data access layer.</summary>
        public void Save()
        {
            DAL.OMDAL.PointMark.Save(this);
        }

        private PointMarkCustomFieldsAddOn _CustomFields;
        private bool _IsDirty;

        /// <summary>The custom field values of the marking, read on first access.</summary>
        public PointMarkCustomFieldsAddOn CustomFields
        {
            // Read on the first get and then kept. Setting null makes the next get read again.
            get { return _CustomFields ?? (_CustomFields = PointMarkCustomFieldsApp.DBContext.PointMarkCustomFields.Retrieve(ID)); }
            set { _CustomFields = value; }
        }

        /// <summary>Whether the marking has changes not yet saved (the custom fields form sets it).</summary>
        public bool IsDirty { get { return _IsDirty; } set { SetField(ref _IsDirty, value, nameof(IsDirty)); } }

        /// <summary>Removes the point marking and its custom field values.</summary>
        public void Delete()
        {
            // Passes only the ID to the location layer. The object's values stay as they are.
            DAL.OMDAL.PointMarkLocation.Delete(_ID);
        }

        public decimal AreaOfMaterial { get { return _AreaOfMaterial; } set { SetField(ref _AreaOfMaterial, value, nameof(AreaOfMaterial)); } }
        public bool BlackContrast { get { return _BlackContrast; } set { SetField(ref _BlackContrast, value, nameof(BlackContrast)); } }
        public short Condition { get { return _Condition; } set { SetField(ref _Condition, value, nameof(Condition)); } }
        public DateTime DateApplied { get { return _DateApplied; } set { SetField(ref _DateApplied, value, nameof(DateApplied)); } }
        public string Description { get { return _Description; } set { SetField(ref _Description, value, nameof(Description)); } }
        public DateTime InspectionDate { get { return _InspectionDate; } set { SetField(ref _InspectionDate, value, nameof(InspectionDate)); } }
        public short LaneDirection { get { return _LaneDirection; } set { SetField(ref _LaneDirection, value, nameof(LaneDirection)); } }
        /// <summary>
        /// LateralOffsetString writes through this setter, so text input raises the same change
        /// notification. Its parsing and ToString both use the current culture.
        /// </summary>
        public decimal LateralOffset { get { return _LateralOffset; } set { SetField(ref _LateralOffset, value, nameof(LateralOffset)); } }
        public decimal Length { get { return _Length; } set { SetField(ref _Length, value, nameof(Length)); } }
        public short LengthUnit { get { return _LengthUnit; } set { SetField(ref _LengthUnit, value, nameof(LengthUnit)); } }
        public decimal MaterialThickness { get { return _MaterialThickness; } set { SetField(ref _MaterialThickness, value, nameof(MaterialThickness)); } }
        public string Memo { get { return _Memo; } set { SetField(ref _Memo, value, nameof(Memo)); } }
        public short OffsetSide { get { return _OffsetSide; } set { SetField(ref _OffsetSide, value, nameof(OffsetSide)); } }
        public short OffsetUnit { get { return _OffsetUnit; } set { SetField(ref _OffsetUnit, value, nameof(OffsetUnit)); } }
        public int ProjectID { get { return _ProjectID; } set { SetField(ref _ProjectID, value, nameof(ProjectID)); } }
        public bool Recessed { get { return _Recessed; } set { SetField(ref _Recessed, value, nameof(Recessed)); } }
        public short ScheduledReplacementYear { get { return _ScheduledReplacementYear; } set { SetField(ref _ScheduledReplacementYear, value, nameof(ScheduledReplacementYear)); } }
        public decimal UserReferenceDistance { get { return _UserReferenceDistance; } set { SetField(ref _UserReferenceDistance, value, nameof(UserReferenceDistance)); } }
        public short UserReferenceUnit { get { return _UserReferenceUnit; } set { SetField(ref _UserReferenceUnit, value, nameof(UserReferenceUnit)); } }
        public decimal Width { get { return _Width; } set { SetField(ref _Width, value, nameof(Width)); } }
        public short WidthUnit { get { return _WidthUnit; } set { SetField(ref _WidthUnit, value, nameof(WidthUnit)); } }
        public ColorLookupValue Color { get { return _Color; } set { SetField(ref _Color, value, nameof(Color)); } }
        public MarkTypeLookupValue MarkType { get { return _MarkType; } set { SetField(ref _MarkType, value, nameof(MarkType)); } }
        public MaterialLookupValue Material { get { return _Material; } set { SetField(ref _Material, value, nameof(Material)); } }

        /// <summary>The lateral offset as text; text that is no number leaves the offset unchanged.</summary>
        public string LateralOffsetString { get { return LateralOffset.ToString(); } set { decimal temp; if (decimal.TryParse(value, out temp)) LateralOffset = temp; } }

        /// <summary>The material thickness as text; text that is no number leaves the thickness unchanged.</summary>
        public string MaterialThicknessString { get { return MaterialThickness.ToString(); } set { decimal temp; if (decimal.TryParse(value, out temp)) MaterialThickness = temp; } }

        /// <summary>The length as text; text that is no number leaves the length unchanged.</summary>
        public string LengthString { get { return Length.ToString(); } set { decimal temp; if (decimal.TryParse(value, out temp)) Length = temp; } }

        /// <summary>The width as text; text that is no number leaves the width unchanged.</summary>
        public string WidthString { get { return Width.ToString(); } set { decimal temp; if (decimal.TryParse(value, out temp)) Width = temp; } }
    }
}
