using System;
using System.Data;

namespace VELVATEC.Roadsoft.TrafficSignal.OM
{
    /// <summary>
    /// A traffic signal (SIGNAL); the values of its location (SIGNAL_Location) are saved with it.
    /// </summary>
    public class Signal : SignalLocation
    {
        /// <summary>
        /// An empty signal: strings are "" and Manufacturer and SideOfStreet are null.
        /// </summary>
        public Signal()
        {
        }

        /// <summary>
        /// The signal with the given ID at the given location, read through SIGNAL_GetTrafficSignal (the
        /// columns that SIGNAL_UpdateInv saves).
        /// </summary>
        public Signal(int signalID, int locationID)
        {
            // LocationID is set before the read. If no row is found, Load sets only ID and leaves
            // this value in place.
            LocationID = locationID;
            Load(signalID);
        }

        /// <summary>Reads the signal with the given ID and its location again from the database.</summary>
        public void Load(int signalID)
        {
            using (DataTable dt = DAL.OMDAL.Signal.GetTrafficSignal(signalID))
            {
                // With no row, every field keeps its earlier value. Undo therefore does not clear
                // unsaved edits on a signal the database lacks.
                if (dt.Rows.Count > 0)
                {
                    DataRow row = dt.Rows[0];
                    ReadLocation(row);
                    DeviceID = Column<short>(row, "DeviceID");
                    DeviceDescr = Column<string>(row, "DeviceDescr") ?? "";
                    CategoryDescr = Column<string>(row, "CategoryDescr") ?? "";
                    DateIntoOpr = Column<DateTime>(row, "DateIntoOpr");
                    // Unlike Inspection.TestType, there is no fallback here, so whatever GetByID
                    // returns is kept as is. The same holds for SideOfStreet.
                    Manufacturer = Lookups.ManufacturerLookup.GetByID(Column<int>(row, "Manufacturer"));
                    ModelNo = Column<string>(row, "ModelNo") ?? "";
                    SideOfStreet = Lookups.DirFacesLookup.GetByID(Column<int>(row, "SideOfStreet"));
                    Hierarchy = Column<byte>(row, "Hierarchy");
                    Pole1 = Column<byte>(row, "Pole1");
                    Pole2 = Column<byte>(row, "Pole2");
                    SignalMeterNo = Column<string>(row, "SignalMeterNo") ?? "";
                    TrafCtlOrderNo = Column<string>(row, "TrafCtlOrderNo") ?? "";
                    // The column is "Memo", not "SignalMemo".
                    SignalMemo = Column<string>(row, "Memo") ?? "";
                    ArchiveDate = Column<DateTime>(row, "ArchiveDate");
                    ArchiveInd = Column<bool>(row, "ArchiveInd");
                }
            }
            // This runs whether or not a row was found.
            ID = signalID;
            // Cleared after all the assignments above, so the signal reads as unchanged straight
            // after a load.
            DataChanged = false;
        }

        /// <summary>Writes the signal and its location (SIGNAL_UpdateInv).</summary>
        public void Save()
        {
            DAL.OMDAL.Signal.Save(this);
            // Cleared only once Save returns. If Save throws, the signal stays marked as changed.
            DataChanged = false;
        }

        /// <summary>Drops the unsaved changes: the signal is read again.</summary>
        public void Undo()
        {
            Load(ID);
        }

        /// <summary>
        /// Counts for the signal passed in, not for this signal's ID.
        /// </summary>
        public int GetSignalCountOnPole(int signalID)
        {
            return DAL.OMDAL.Signal.GetSignalCountOnPole(signalID);
        }

        public int GetSignalCountOnSpan(int signalID)
        {
            return DAL.OMDAL.Signal.GetSignalCountOnSpan(signalID);
        }

        /// <summary>Deletes the signal (its faces too, and its location once no signal is left there); returns the signals left at the location.</summary>
        public int DeleteSignal()
        {
            return DAL.OMDAL.Signal.DeleteSignal(ID);
        }

        /// <summary>Deletes the signal's location, when no signal is left there.</summary>
        public void DeleteLocation()
        {
            DAL.OMDAL.Signal.DeleteLocation(LocationID);
        }

        private int _ID;
        public int ID { get { return _ID; } set { Set(ref _ID, value, nameof(ID)); } }
        private Int16 _DeviceID;
        public Int16 DeviceID { get { return _DeviceID; } set { Set(ref _DeviceID, value, nameof(DeviceID)); } }
        private string _DeviceDescr = "";
        public string DeviceDescr { get { return _DeviceDescr; } set { Set(ref _DeviceDescr, value, nameof(DeviceDescr)); } }
        private string _CategoryDescr = "";
        public string CategoryDescr { get { return _CategoryDescr; } set { Set(ref _CategoryDescr, value, nameof(CategoryDescr)); } }
        private DateTime _DateIntoOpr;
        public DateTime DateIntoOpr { get { return _DateIntoOpr; } set { Set(ref _DateIntoOpr, value, nameof(DateIntoOpr)); } }
        private ManufacturerLookupValue _Manufacturer;
        public ManufacturerLookupValue Manufacturer { get { return _Manufacturer; } set { Set(ref _Manufacturer, value, nameof(Manufacturer)); } }
        private string _ModelNo = "";
        public string ModelNo { get { return _ModelNo; } set { Set(ref _ModelNo, value, nameof(ModelNo)); } }
        private DirFacesLookupValue _SideOfStreet;
        public DirFacesLookupValue SideOfStreet { get { return _SideOfStreet; } set { Set(ref _SideOfStreet, value, nameof(SideOfStreet)); } }
        private byte _Hierarchy;
        public byte Hierarchy { get { return _Hierarchy; } set { Set(ref _Hierarchy, value, nameof(Hierarchy)); } }
        private byte _Pole1;
        public byte Pole1 { get { return _Pole1; } set { Set(ref _Pole1, value, nameof(Pole1)); } }
        private byte _Pole2;
        public byte Pole2 { get { return _Pole2; } set { Set(ref _Pole2, value, nameof(Pole2)); } }
        private string _SignalMeterNo = "";
        public string SignalMeterNo { get { return _SignalMeterNo; } set { Set(ref _SignalMeterNo, value, nameof(SignalMeterNo)); } }
        private string _TrafCtlOrderNo = "";
        public string TrafCtlOrderNo { get { return _TrafCtlOrderNo; } set { Set(ref _TrafCtlOrderNo, value, nameof(TrafCtlOrderNo)); } }
        private string _SignalMemo = "";
        public string SignalMemo { get { return _SignalMemo; } set { Set(ref _SignalMemo, value, nameof(SignalMemo)); } }
        private DateTime _ArchiveDate;
        public DateTime ArchiveDate { get { return _ArchiveDate; } set { Set(ref _ArchiveDate, value, nameof(ArchiveDate)); } }
        private bool _ArchiveInd;
        public bool ArchiveInd { get { return _ArchiveInd; } set { Set(ref _ArchiveInd, value, nameof(ArchiveInd)); } }
    }
}
