using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Road.OM
{
    /// <summary>
    /// An unsurfaced road condition index (URCI) sample: the inspected stretch of a PR and its results.
    /// Stored through <see cref="DAL.OMDAL"/>; each setter notifies a change.
    /// </summary>
    public class URCISample : INotifyPropertyChanged
    {
        private int _ID;
        private PR _PR;
        private decimal _BMP;
        private decimal _EMP;
        private double _BegLatitude;
        private double _BegLongitude;
        private double _EndLatitude;
        private double _EndLongitude;
        private double _Length;
        private double _Width;
        private double _Area;
        private DateTime _InspectionDate;
        private string _Inspector;
        private string _Remarks;
        private short _TotalDeductValue;
        private short _qValue;
        private short _URCI;
        private string _RatingDescription;
        private bool _Selected;

        public URCISample()
        {
        }

        /// <summary>A sample known by its ID only; <see cref="Load"/> reads the rest.</summary>
        public URCISample(int id)
        {
            _ID = id;
        }

        /// <summary>A sample as the list of the session's samples shows it (not loaded in full).</summary>
        public URCISample(int id, int prNo, decimal bmp, decimal emp, DateTime inspectionDate, string prName, int uid,
            short totalDeductValue, short qValue, short urci, string ratingDescription, bool selected)
        {
            _ID = id;
            // The PR is built from its number and name only.
            _PR = new PR(prNo, prName);
            _BMP = bmp;
            _EMP = emp;
            _InspectionDate = inspectionDate;
            // UID has no Set call, so assigning it never raises PropertyChanged.
            UID = uid;
            _TotalDeductValue = totalDeductValue;
            _qValue = qValue;
            _URCI = urci;
            _RatingDescription = ratingDescription;
            _Selected = selected;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public int ID { get { return _ID; } set { Set(ref _ID, value, nameof(ID)); } }
        /// <summary>The map shape ID of the sample.</summary>
        public int UID { get; private set; }
        public PR PR { get { return _PR; } set { Set(ref _PR, value, nameof(PR)); } }
        public decimal BMP { get { return _BMP; } set { Set(ref _BMP, value, nameof(BMP)); } }
        public decimal EMP { get { return _EMP; } set { Set(ref _EMP, value, nameof(EMP)); } }
        public double BegLatitude { get { return _BegLatitude; } set { Set(ref _BegLatitude, value, nameof(BegLatitude)); } }
        public double BegLongitude { get { return _BegLongitude; } set { Set(ref _BegLongitude, value, nameof(BegLongitude)); } }
        public double EndLatitude { get { return _EndLatitude; } set { Set(ref _EndLatitude, value, nameof(EndLatitude)); } }
        public double EndLongitude { get { return _EndLongitude; } set { Set(ref _EndLongitude, value, nameof(EndLongitude)); } }
        public double Length { get { return _Length; } set { Set(ref _Length, value, nameof(Length)); } }
        public double Width { get { return _Width; } set { Set(ref _Width, value, nameof(Width)); } }
        public double Area { get { return _Area; } set { Set(ref _Area, value, nameof(Area)); } }
        public DateTime InspectionDate { get { return _InspectionDate; } set { Set(ref _InspectionDate, value, nameof(InspectionDate)); } }
        public string Inspector { get { return _Inspector; } set { Set(ref _Inspector, value, nameof(Inspector)); } }
        public string Remarks { get { return _Remarks; } set { Set(ref _Remarks, value, nameof(Remarks)); } }
        public short TotalDeductValue { get { return _TotalDeductValue; } set { Set(ref _TotalDeductValue, value, nameof(TotalDeductValue)); } }
        public short qValue { get { return _qValue; } set { Set(ref _qValue, value, nameof(qValue)); } }
        public short URCI { get { return _URCI; } set { Set(ref _URCI, value, nameof(URCI)); } }
        public string RatingDescription { get { return _RatingDescription; } set { Set(ref _RatingDescription, value, nameof(RatingDescription)); } }
        /// <summary>Whether the sample is among the selected ones (the grid's check box).</summary>
        public bool Selected { get { return _Selected; } set { Set(ref _Selected, value, nameof(Selected)); } }

        /// <summary>Whether <see cref="Load"/> has read the whole sample.</summary>
        public bool DataLoaded { get; private set; }

        /// <summary>
        /// Reads the sample (URCI_GetSample). The columns are taken by the names of the sample list's
        /// columns and of the save procedure's parameters; a column the result lacks leaves its value.
        /// </summary>
        public void Load()
        {
            // Load writes the fields directly, not through the setters, so it raises no
            // PropertyChanged and bound views are not told of the new values.
            using (DataTable table = DAL.OMDAL.URCISample.GetURCISample(ID))
            {
                // With no row, every field keeps its value.
                if (table.Rows.Count > 0)
                {
                    DataRow row = table.Rows[0];
                    // A missing or null PRName gives the PR an empty name.
                    if (Has(row, "PRNo"))
                        _PR = new PR(System.Convert.ToInt32(row["PRNo"]), Has(row, "PRName") ? row["PRName"].ToString() : string.Empty);
                    if (Has(row, "UID")) UID = System.Convert.ToInt32(row["UID"]);
                    if (Has(row, "Bmp")) _BMP = System.Convert.ToDecimal(row["Bmp"]);
                    if (Has(row, "Emp")) _EMP = System.Convert.ToDecimal(row["Emp"]);
                    if (Has(row, "BegLatitude")) _BegLatitude = System.Convert.ToDouble(row["BegLatitude"]);
                    if (Has(row, "BegLongitude")) _BegLongitude = System.Convert.ToDouble(row["BegLongitude"]);
                    if (Has(row, "EndLatitude")) _EndLatitude = System.Convert.ToDouble(row["EndLatitude"]);
                    if (Has(row, "EndLongitude")) _EndLongitude = System.Convert.ToDouble(row["EndLongitude"]);
                    if (Has(row, "Length")) _Length = System.Convert.ToDouble(row["Length"]);
                    if (Has(row, "Width")) _Width = System.Convert.ToDouble(row["Width"]);
                    if (Has(row, "Area")) _Area = System.Convert.ToDouble(row["Area"]);
                    if (Has(row, "InspectionDate")) _InspectionDate = System.Convert.ToDateTime(row["InspectionDate"]);
                    if (Has(row, "Inspector")) _Inspector = row["Inspector"].ToString();
                    if (Has(row, "Remarks")) _Remarks = row["Remarks"].ToString();
                    // Convert.ToInt16 throws an OverflowException for a value outside
                    // -32768..32767, and so do the next two lines.
                    if (Has(row, "TotalDeductValue")) _TotalDeductValue = System.Convert.ToInt16(row["TotalDeductValue"]);
                    if (Has(row, "qValue")) _qValue = System.Convert.ToInt16(row["qValue"]);
                    if (Has(row, "URCI")) _URCI = System.Convert.ToInt16(row["URCI"]);
                    // The result's Rating column fills RatingDescription.
                    if (Has(row, "Rating")) _RatingDescription = row["Rating"].ToString();
                }
            }
            // This is set even when no row came back, so DataLoaded does not mean the sample
            // exists.
            DataLoaded = true;
        }

        public void Save()
        {
            DAL.OMDAL.URCISample.Save(this);
        }

        /// <summary>The q value from the sample's stored distress data.</summary>
        public short GetqValue()
        {
            // Reads the stored value; the qValue property is not updated.
            return DAL.OMDAL.URCISample.GetqValue(ID);
        }

        /// <summary>The total deduct value from the sample's stored distress data.</summary>
        public short GetTotalDeductValue()
        {
            // Reads the stored value; the TotalDeductValue property is not updated.
            return DAL.OMDAL.URCISample.GetTotalDeductValue(ID);
        }

        /// <summary>The road segments (ID, UID) that the sample applies to.</summary>
        public DataTable GetSegments()
        {
            return DAL.OMDAL.URCISample.GetSegments(ID);
        }

        public void DeleteAllFWSegsFromAppliesTo()
        {
            DAL.OMDAL.URCISample.DeleteAllSegmentsFromAppliesTo(ID);
        }

        public void InsertSegmentToAppliesTo(int segmentID)
        {
            // The segment ID goes first and the sample ID second.
            DAL.OMDAL.URCISample.InsertSegmentToAppliesTo(segmentID, ID);
        }

        private static bool Has(DataRow row, string column)
        {
            // A DBNull value counts as absent, so a null column keeps the old value instead of
            // failing in Convert.
            return row.Table.Columns.Contains(column) && row[column] != DBNull.Value;
        }

        private void Set<T>(ref T field, T value, string propertyName)
        {
            // An equal value is neither stored nor announced. Setting Selected to true twice
            // raises one event. A BMP of 1.00m does not replace 1.0m, because decimal equality
            // ignores scale.
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;
            field = value;
            // The null-conditional reads the event once, so a handler removed just before this
            // line is not a null call.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
