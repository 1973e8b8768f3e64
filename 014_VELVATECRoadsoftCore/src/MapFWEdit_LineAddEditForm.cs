/*
 * Holds the data behind the line add/edit form. LineAddEditData pairs a single-link linear
 * reference with a drawn shape. LineReferenceData keeps a segment's fixed bottom and top mileposts
 * beside the current bottom and top mileposts being edited. Setters for the current mileposts,
 * point ID, dragging flag and units raise PropertyChanged so a bound view refreshes. Every
 * distance and length is computed on read as a milepost difference and shown either in feet
 * through the shared Miles-to-feet conversion or as the raw value with three decimals.
 */
using DALRINOR.Common.Utils;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Core
{
    // data container
    public class LineAddEditData
    {
        /// <summary>
        /// Both values are stored exactly as passed, with no null check.
        /// </summary>
        public LineAddEditData(LineSingleLinkReference linearReference, LorlaRel.RENNORIX.DRAROVEL_Shape shape)
        {
            LinearReference = linearReference;
            Shape = shape;
        }

        /// <summary>
        /// The LorlaRel shape drawn for the line, passed through as given.
        /// </summary>
        public LineSingleLinkReference LinearReference { get; }
        public LorlaRel.RENNORIX.DRAROVEL_Shape Shape { get; }
    }

    // primary data for the form
    public class LineReferenceData : INotifyPropertyChanged
    {
        private string _PointID;
        private double _CurrentTopMP;
        private double _CurrentBottomMP;
        private double _SegmentTopMP;
        private double _SegmentBottomMP;
        /// <summary>
        /// Backs DraggingLine.
        /// </summary>
        private bool _LengthLocked;
        private LineAddEditForm.Units _Units;
        private double _LockedLength;

        public int PRNo { get; }
        public int FWSegID { get; }
        public string BegPointID { get; set; }
        public string EndPointID { get; set; }
        public string CurrentPointID { get { return _PointID; } set { _PointID = value; OnPropertyChanged("CurrentPointID"); } }
        public double MaxLength { get; }

        /// <summary>
        /// The segment bounds raise no change notification, so a bound view will not refresh when
        /// only these change, though every distance property reads them fresh.
        /// </summary>
        public double SegmentTopMP { get { return _SegmentTopMP; } set { _SegmentTopMP = value; } }
        public double SegmentBottomMP { get { return _SegmentBottomMP; } set { _SegmentBottomMP = value; } }
        /// <summary>
        /// Either current milepost also notifies CurrentLength because that value is derived from
        /// both.
        /// </summary>
        public double CurrentTopMP { get { return _CurrentTopMP; } set { _CurrentTopMP = value; OnPropertyChanged("CurrentTopMP"); OnPropertyChanged("CurrentLength"); } }
        public double CurrentBottomMP { get { return _CurrentBottomMP; } set { _CurrentBottomMP = value; OnPropertyChanged("CurrentBottomMP"); OnPropertyChanged("CurrentLength"); } }
        /// <summary>
        /// For example top 2.5 and bottom 1.2 give 1.3; the result goes negative if bottom passes
        /// top.
        /// </summary>
        public double CurrentLength { get { return CurrentTopMP - CurrentBottomMP; } }
        /// <summary>
        /// Setting the flag to true or to false snapshots CurrentLength into LockedLength, whose
        /// notification fires before DraggingLine's.
        /// </summary>
        public bool DraggingLine { get { return _LengthLocked; } set { _LengthLocked = value; LockedLength = CurrentLength; OnPropertyChanged("DraggingLine"); } }
        public double LockedLength { get { return _LockedLength; } set { _LockedLength = value; OnPropertyChanged("LockedLength"); } }

        public LineAddEditForm.Units Units { get { return _Units; } set { _Units = value; OnPropertyChanged("Units"); } }

        // Determines if it's using the CurrentBottomMP or the CurrentTopMP
        public double ReferenceDistance
        {
            get
            {
                // At the begin point this is the signed offset of the current bottom from the
                // segment bottom. At the end point it is the unsigned gap between the tops. With
                // segment 0.0–3.0 and current 0.4–2.2 these give 0.4 and 0.8. If BegPointID equals
                // EndPointID the begin branch wins, and an ID matching neither throws.
                if (CurrentPointID == BegPointID)
                    return CurrentBottomMP - SegmentBottomMP;
                if (CurrentPointID == EndPointID)
                    return Math.Abs(CurrentTopMP - SegmentTopMP);
                throw new NotImplementedException();
            }
        }
        /// <summary>
        /// The miles branch pads to three decimals, so 0.8 becomes "0.800". The feet branch goes
        /// through decimal and prints the conversion result with default formatting. This string
        /// throws wherever ReferenceDistance throws.
        /// </summary>
        public string ReferenceDistanceString { get { return (Units == LineAddEditForm.Units.Feet ? VELVATEC.Roadsoft.Shared.Length.SharedUtilsPCL.Convert.Miles.ToFeet((decimal)ReferenceDistance).ToString() : ReferenceDistance.ToString("0.000")); } }
        public string CurrentLengthString { get { return (Units == LineAddEditForm.Units.Feet ? VELVATEC.Roadsoft.Shared.Length.SharedUtilsPCL.Convert.Miles.ToFeet((decimal)CurrentLength).ToString() : CurrentLength.ToString("0.000")); } }

        /// <summary>
        /// These strings read the _Units field directly, which holds the same value the Units
        /// getter returns.
        /// </summary>
        public string SegBotToCurBottomDistanceString { get { return (_Units == LineAddEditForm.Units.Feet ? VELVATEC.Roadsoft.Shared.Length.SharedUtilsPCL.Convert.Miles.ToFeet((decimal)SegBotToCurBotDistance).ToString() : SegBotToCurBotDistance.ToString("0.000")); } }
        public double SegBotToCurBotDistance { get { return CurrentBottomMP - SegmentBottomMP; } }

        /// <summary>
        /// Positive while the current bottom lies below the segment top, e.g. segment top 3.0 and
        /// current bottom 0.4 give 2.6.
        /// </summary>
        public double SegTopToCurBotDistance { get { return SegmentTopMP - CurrentBottomMP; } }
        public string SegTopToCurBotDistanceString { get { return (_Units == LineAddEditForm.Units.Feet ? VELVATEC.Roadsoft.Shared.Length.SharedUtilsPCL.Convert.Miles.ToFeet((decimal)SegTopToCurBotDistance).ToString() : SegTopToCurBotDistance.ToString("0.000")); } }
 
        public double SegBotToCurTopDistance { get { return CurrentTopMP - SegmentBottomMP; } }
        public string SegBotToCurTopDistanceString { get { return (_Units == LineAddEditForm.Units.Feet ? VELVATEC.Roadsoft.Shared.Length.SharedUtilsPCL.Convert.Miles.ToFeet((decimal)SegBotToCurTopDistance).ToString() : SegBotToCurTopDistance.ToString("0.000")); } }

        public double SegTopToCurTopDistance { get { return SegmentTopMP - CurrentTopMP; } }
        public string SegTopToCurTopDistanceString { get { return (_Units == LineAddEditForm.Units.Feet ? VELVATEC.Roadsoft.Shared.Length.SharedUtilsPCL.Convert.Miles.ToFeet((decimal)SegTopToCurTopDistance).ToString() : SegTopToCurTopDistance.ToString("0.000")); } }

        /// <summary>
        /// Point IDs, mileposts and Units keep their default values until the caller sets them.
        /// </summary>
        public LineReferenceData(int prno, int fwSegID, double maxLength)
        {
            PRNo = prno;
            FWSegID = fwSegID;
            MaxLength = maxLength;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName would supply the name, but every call in this class passes it
        /// explicitly.
        /// </summary>
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }
}
