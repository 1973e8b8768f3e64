using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

namespace VELVATEC.Roadsoft.Sign.PCL.OM
{
    /// <summary>A blanket replacement group of signs (SIGN_RetroBlanketGroup).</summary>
    public class RetroBlanketGroup : IEditableObject
    {
        /// <summary>
        /// Holds a shallow MemberwiseClone made by BeginEdit; null means no edit is pending.
        /// </summary>
        private RetroBlanketGroup _Snapshot;
        public RetroBlanketGroup() { }

        public RetroBlanketGroup(int id, string description, short replacementYear, string memo)
        {
            ID = id;
            Description = description;
            ReplacementYear = replacementYear;
            Memo = memo;
        }

        public int ID { get; set; }
        /// <summary>
        /// Text properties start as "", so a new group never carries null text. The loader maps
        /// DBNull to "" the same way.
        /// </summary>
        public string Description { get; set; } = "";
        public short ReplacementYear { get; set; }
        public string Memo { get; set; } = "";

        /// <summary>All blanket groups, ordered by description.</summary>
        public static List<RetroBlanketGroup> GetRetroBlanketGroups()
        {
            var groups = new List<RetroBlanketGroup>();
            foreach (DataRow row in DAL.OMDAL.RetroBlanketGroup.GetRetroBlanketGroups().Rows)
            {
                // Convert.ToInt32 and Convert.ToInt16 throw on DBNull, so ID and ReplacementYear
                // must not be null in the rows. A year outside the short range throws
                // OverflowException.
                groups.Add(new RetroBlanketGroup(Convert.ToInt32(row["ID"]), row["Description"] as string ?? "",
                    Convert.ToInt16(row["ReplacementYear"]), row["Memo"] as string ?? ""));
            }
            return groups;
        }

        /// <summary>Whether any sign is assigned to this group.</summary>
        public bool IsGroupUsed()
        {
            int? assigned = DAL.OMDAL.RetroBlanketGroup.SignsAssigned(ID);
            // A null count and a count of 0 both mean unused.
            return assigned.HasValue && assigned.Value >= 1;
        }

        /// <summary>Deletes the group; true once it is deleted.</summary>
        public bool Delete()
        {
            // Whether to check IsGroupUsed first is left to the caller. The result is true
            // whenever the DAL call returns without throwing.
            DAL.OMDAL.RetroBlanketGroup.Delete(ID);
            return true;
        }

        /// <summary>Keeps the current values, so that CancelEdit can restore them.</summary>
        public void BeginEdit()
        {
            // A second BeginEdit before EndEdit or CancelEdit keeps the first snapshot, so a
            // cancel returns to the values from the first call.
            if (_Snapshot == null)
                _Snapshot = (RetroBlanketGroup)MemberwiseClone();
        }

        /// <summary>Puts back the values kept by BeginEdit.</summary>
        public void CancelEdit()
        {
            if (_Snapshot == null) return;
            // ID is not restored; only Description, ReplacementYear and Memo are.
            Description = _Snapshot.Description;
            ReplacementYear = _Snapshot.ReplacementYear;
            Memo = _Snapshot.Memo;
            _Snapshot = null;
        }

        /// <summary>Saves the edited group.</summary>
        public void EndEdit()
        {
            // This saves even when BeginEdit was never called. The snapshot is cleared only after
            // Save returns, so if Save throws, CancelEdit can still restore.
            DAL.OMDAL.RetroBlanketGroup.Save(this);
            _Snapshot = null;
        }

        /// <summary>Groups are the same row when their IDs match.</summary>
        public override bool Equals(object obj) => obj is RetroBlanketGroup other && other.ID == ID;

        /// <summary>
        /// The hash matches Equals by ID. Two unsaved groups with the default ID 0 count as equal.
        /// Changing ID while the object sits in a hash set makes it unfindable there.
        /// </summary>
        public override int GetHashCode() => ID;
    }

    /// <summary>A control group of signs (SIGN_RetroControlGroup).</summary>
    public class RetroControlGroup : IEditableObject
    {
        private RetroControlGroup _Snapshot;
        public RetroControlGroup() { }

        public RetroControlGroup(int id, string description, RetroCondition condition, string memo)
        {
            ID = id;
            Description = description;
            Condition = condition;
            Memo = memo;
        }

        public int ID { get; set; }
        public string Description { get; set; } = "";
        public RetroCondition Condition { get; set; }
        public string Memo { get; set; } = "";

        /// <summary>All control groups, ordered by description.</summary>
        public static List<RetroControlGroup> GetRetroControlGroups()
        {
            var groups = new List<RetroControlGroup>();
            foreach (DataRow row in DAL.OMDAL.RetroControlGroup.GetRetroControlGroups().Rows)
            {
                // Condition goes through Convert.ToByte and a plain cast, so any byte becomes a
                // RetroCondition, named or not. A null column or a value above 255 throws.
                groups.Add(new RetroControlGroup(Convert.ToInt32(row["ID"]), row["Description"] as string ?? "",
                    (RetroCondition)Convert.ToByte(row["Condition"]), row["Memo"] as string ?? ""));
            }
            return groups;
        }

        /// <summary>Whether any sign is assigned to this group.</summary>
        public bool IsGroupUsed()
        {
            int? assigned = DAL.OMDAL.RetroControlGroup.SignsAssigned(ID);
            return assigned.HasValue && assigned.Value >= 1;
        }

        /// <summary>Deletes the group; true once it is deleted.</summary>
        public bool Delete()
        {
            DAL.OMDAL.RetroControlGroup.Delete(ID);
            return true;
        }

        /// <summary>Keeps the current values, so that CancelEdit can restore them.</summary>
        public void BeginEdit()
        {
            if (_Snapshot == null)
                _Snapshot = (RetroControlGroup)MemberwiseClone();
        }

        /// <summary>Puts back the values kept by BeginEdit.</summary>
        public void CancelEdit()
        {
            if (_Snapshot == null) return;
            Description = _Snapshot.Description;
            // As with blanket groups, ID is not restored.
            Condition = _Snapshot.Condition;
            Memo = _Snapshot.Memo;
            _Snapshot = null;
        }

        /// <summary>Saves the edited group.</summary>
        public void EndEdit()
        {
            DAL.OMDAL.RetroControlGroup.Save(this);
            _Snapshot = null;
        }

        /// <summary>Groups are the same row when their IDs match.</summary>
        public override bool Equals(object obj) => obj is RetroControlGroup other && other.ID == ID;

        public override int GetHashCode() => ID;
    }

    /// <summary>A measured retroreflectivity reading of a sign (SIGN_RetroMeasurement).</summary>
    public class RetroMeasurement
    {
        /// <summary>
        /// This follows the same snapshot rule as the group classes. The class does not implement
        /// IEditableObject, so binding code does not call these methods by itself.
        /// </summary>
        private RetroMeasurement _Stored;
        /// <summary>
        /// There is no Equals override, so two objects for the same row compare unequal, unlike the
        /// group and product classes.
        /// </summary>
        public RetroMeasurement() { }

        /// <summary>The readings of a sign's retro record (SIGN_GetRetroMeasurement, each column to the value of the same name).</summary>
        public static List<RetroMeasurement> GetRetroMeasurements(int retroID)
        {
            var measurements = new List<RetroMeasurement>();
            foreach (DataRow row in DAL.OMDAL.RetroMeasurement.GetRetroMeasurement(retroID).Rows)
            {
                var measurement = new RetroMeasurement();
                DetailsState.Fill(measurement, row);
                measurements.Add(measurement);
            }
            return measurements;
        }

        /// <summary>Keeps the current values, so that CancelEdit can restore them.</summary>
        public void BeginEdit()
        {
            if (_Stored == null)
                _Stored = (RetroMeasurement)MemberwiseClone();
        }

        /// <summary>Puts back the values kept by BeginEdit.</summary>
        public void CancelEdit()
        {
            if (_Stored == null) return;
            // Restores through DetailsState.Copy from the snapshot instead of field by field.
            DetailsState.Copy(_Stored, this);
            _Stored = null;
        }

        /// <summary>Saves the reading.</summary>
        public void EndEdit()
        {
            DAL.OMDAL.RetroMeasurement.Save(this);
            _Stored = null;
        }

        public RetroMeasurement(int id, int retroID, DateTime date, short backgroundReading, short legendReading,
            short aux1Reading, short aux2Reading, BackgroundColor backgroundColor, LegendColor legendColor,
            LegendColor auxColor1, LegendColor auxColor2, string instrument, bool isFailed, string memo)
        {
            ID = id;
            RetroID = retroID;
            Date = date;
            BackgroundReading = backgroundReading;
            LegendReading = legendReading;
            Aux1Reading = aux1Reading;
            Aux2Reading = aux2Reading;
            BackgroundColor = backgroundColor;
            LegendColor = legendColor;
            AuxColor1 = auxColor1;
            AuxColor2 = auxColor2;
            Instrument = instrument;
            IsFailed = isFailed;
            Memo = memo;
        }

        public int ID { get; set; }
        public int RetroID { get; set; }
        public DateTime Date { get; set; }
        public short BackgroundReading { get; set; }
        public short LegendReading { get; set; }
        public short Aux1Reading { get; set; }
        public short Aux2Reading { get; set; }
        public string Instrument { get; set; } = "";
        public string Memo { get; set; } = "";
        public BackgroundColor BackgroundColor { get; set; }
        public LegendColor LegendColor { get; set; }
        public LegendColor AuxColor1 { get; set; }
        public LegendColor AuxColor2 { get; set; }
        public bool IsFailed { get; set; }
    }

    /// <summary>A visual retroreflectivity assessment of a sign (SIGN_RetroVisual).</summary>
    public class RetroVisual
    {
        /// <summary>
        /// This follows the RetroMeasurement pattern: restore through DetailsState.Copy, no
        /// IEditableObject, and reference equality.
        /// </summary>
        private RetroVisual _Stored;
        public RetroVisual() { }

        /// <summary>Keeps the current values, so that CancelEdit can restore them.</summary>
        public void BeginEdit()
        {
            if (_Stored == null)
                _Stored = (RetroVisual)MemberwiseClone();
        }

        /// <summary>Puts back the values kept by BeginEdit.</summary>
        public void CancelEdit()
        {
            if (_Stored == null) return;
            DetailsState.Copy(_Stored, this);
            _Stored = null;
        }

        /// <summary>Saves the assessment.</summary>
        public void EndEdit()
        {
            DAL.OMDAL.RetroVisual.Save(this);
            _Stored = null;
        }

        public RetroVisual(int id, int retroID, RetroVisualProcedureType procedureType, DateTime date, RetroCondition condition,
            string inspectors, bool sixtyYearsPlus, string vehicle, bool headlightsChecked, string memo)
        {
            ID = id;
            RetroID = retroID;
            ProcedureType = procedureType;
            Date = date;
            Condition = condition;
            Inspectors = inspectors;
            SixtyYearsPlus = sixtyYearsPlus;
            Vehicle = vehicle;
            HeadlightsChecked = headlightsChecked;
            Memo = memo;
        }

        public int ID { get; set; }
        public int RetroID { get; set; }
        public DateTime Date { get; set; }
        public RetroVisualProcedureType ProcedureType { get; set; }
        public RetroCondition Condition { get; set; }
        public string Inspectors { get; set; } = "";
        public string Vehicle { get; set; } = "";
        public bool SixtyYearsPlus { get; set; }
        public bool HeadlightsChecked { get; set; }
        public string Memo { get; set; } = "";
    }

    /// <summary>A sheeting product (SIGN_RetroProduct).</summary>
    public class RetroProduct : IEditableObject
    {
        private RetroProduct _Snapshot;
        public RetroProduct() { }

        public RetroProduct(short id, RetroTypeLookupValue retroType, string manufacturer, string brandName, string seriesNumber,
            short warranty, string currentLotNumber, string memo)
        {
            ID = id;
            RetroType = retroType;
            Manufacturer = manufacturer;
            BrandName = brandName;
            SeriesNumber = seriesNumber;
            Warranty = warranty;
            CurrentLotNumber = currentLotNumber;
            Memo = memo;
        }

        /// <summary>All products, ordered by manufacturer, brand and series.</summary>
        public static List<RetroProduct> GetRetroProducts()
        {
            var products = new List<RetroProduct>();
            foreach (DataRow row in DAL.OMDAL.RetroProduct.GetRetroProducts().Rows)
            {
                int retroType = Convert.ToInt32(row["RetroType"]);
                // A RetroType id missing from the lookup gets a new RetroTypeLookupValue with that
                // id and an empty name, so RetroType is never null after loading. Only Warranty
                // tolerates DBNull, becoming 0; ID and RetroType throw on it.
                products.Add(new RetroProduct(Convert.ToInt16(row["ID"]),
                    Lookups.RetroTypeLookup.GetByID(retroType) ?? new RetroTypeLookupValue(retroType, ""),
                    row["Manufacturer"] as string ?? "", row["BrandName"] as string ?? "", row["SeriesNumber"] as string ?? "",
                    row["Warranty"] == DBNull.Value ? (short)0 : Convert.ToInt16(row["Warranty"]),
                    row["CurrentLotNumber"] as string ?? "", row["Memo"] as string ?? ""));
            }
            return products;
        }

        /// <summary>Keeps the current values, so that CancelEdit can restore them.</summary>
        public void BeginEdit()
        {
            // The clone shares the same RetroType instance, and CancelEdit puts that instance
            // back.
            if (_Snapshot == null)
                _Snapshot = (RetroProduct)MemberwiseClone();
        }

        /// <summary>Puts back the values kept by BeginEdit.</summary>
        public void CancelEdit()
        {
            if (_Snapshot == null) return;
            // ID is not restored; every other property is.
            RetroType = _Snapshot.RetroType;
            Manufacturer = _Snapshot.Manufacturer;
            BrandName = _Snapshot.BrandName;
            SeriesNumber = _Snapshot.SeriesNumber;
            Warranty = _Snapshot.Warranty;
            CurrentLotNumber = _Snapshot.CurrentLotNumber;
            Memo = _Snapshot.Memo;
            _Snapshot = null;
        }

        /// <summary>Saves the edited product.</summary>
        public void EndEdit()
        {
            DAL.OMDAL.RetroProduct.Save(this);
            _Snapshot = null;
        }

        /// <summary>Products are the same row when their IDs match.</summary>
        public override bool Equals(object obj) => obj is RetroProduct other && other.ID == ID;

        /// <summary>
        /// ID is a short widened to int, so equal ids always give equal hashes.
        /// </summary>
        public override int GetHashCode() => ID;

        public short ID { get; set; }
        public RetroTypeLookupValue RetroType { get; set; }
        public string Manufacturer { get; set; } = "";
        public string BrandName { get; set; } = "";
        public string SeriesNumber { get; set; } = "";
        public short Warranty { get; set; }
        public string CurrentLotNumber { get; set; } = "";
        public string Memo { get; set; } = "";
    }
}
