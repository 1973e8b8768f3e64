/*
 * Keeps one crash weighting scheme as a flat set of Int16 weights grouped by category. It loads
 * the scheme from a DataTable returned by DAL.OMDAL.Weight.GetWeight and writes it back through
 * DAL.OMDAL.Weight.Save. The ID, Name, Shared, Owner, UserID and LastUsed columns are read from
 * the first row only. Every row is then routed by its GroupName column to a per-group loader,
 * which picks one struct field by the row's GroupItem text. All values sit in one private
 * WeightData struct that the public properties read and write, and every change that takes effect
 * raises PropertyChanged and sets the DataChanged flag. BeginEdit copies that struct as an undo
 * snapshot, CancelEdit copies it back, and EndEdit saves and then drops the snapshot.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Diagnostics;

using DALRINOR.Common.Extensions;


namespace VELVATEC.Roadsoft.Crash.OM
{
    /// <summary>
    /// Implements INotifyPropertyChanged so bound views hear of every setter change. The same
    /// notification method is what marks the object dirty, so a value written straight into
    /// _WeightData instead of through a property setter is not reflected in DataChanged.
    /// </summary>
    public class Weight : INotifyPropertyChanged
    {
        

        /// <summary>
        /// Because this is a struct, assigning it to another variable copies every field in one
        /// statement; BeginEdit and CancelEdit rely on that to snapshot and restore the whole
        /// scheme. A field that neither a loader nor LoadDefault assigns keeps the struct default:
        /// 0 for numbers, false for bools and null for strings.
        /// </summary>
        internal struct WeightData
        {
            /// <summary>
            /// Read from the ID column of the first row. Save overwrites it with the value returned
            /// by the data layer, and LoadDefault sets it to 0.
            /// </summary>
            internal int WtID;
            /// <summary>
            /// Read from the Name column; a DBNull value becomes an empty string because
            /// DBNull.ToString() returns one. LoadDefault also sets an empty string.
            /// </summary>
            internal string WtName;
            /// <summary>
            /// Read from the Shared column; DBNull becomes false, the same value LoadDefault uses.
            /// </summary>
            internal bool Shared;
            /// <summary>
            /// Read from the Owner column, with DBNull giving 0. LoadDefault does not assign it, so
            /// a defaulted object keeps whatever it already held, which is 0 on a fresh instance.
            /// </summary>
            internal int Owner;
            /// <summary>
            /// Read from the UserID column; DBNull and LoadDefault both give 0.
            /// </summary>
            internal int UserID;
            /// <summary>
            /// Read from the LastUsed column, with DBNull giving false. LoadDefault sets true, so a
            /// brand-new scheme and a loaded scheme whose column is null end up with opposite
            /// values here.
            /// </summary>
            internal bool LastUsed;
            /// <summary>
            /// Taken from the GroupName column of the "Each Fatality" row, or FATALITY when
            /// LoadDefault runs. It is exposed read-only.
            /// </summary>
            internal string K_GroupName;
            /// <summary>
            /// Weight column of the "Each Fatality" row; DBNull gives 0.
            /// </summary>
            internal Int16 K_EaWt;
            /// <summary>
            /// Count column of the "At Least x Fatalities" row. A DBNull count becomes 1, which is
            /// also the LoadDefault value, but a stored scheme with no such row leaves the struct
            /// default of 0.
            /// </summary>
            internal Int16 K_AtLeastCount;
            /// <summary>
            /// Weight column of the "At Least x Fatalities" row; DBNull gives 0.
            /// </summary>
            internal Int16 K_AtLeastWt;
            /// <summary>
            /// Taken from the GroupName column of the "Each A Injury" row, or INJURY by default.
            /// The B and C fields below have no group name field of their own.
            /// </summary>
            internal string A_GroupName;
            /// <summary>
            /// Weight column of the "Each A Injury" row; DBNull gives 0.
            /// </summary>
            internal Int16 A_EaWt;
            /// <summary>
            /// Count column of the "At Least x A Injuries" row, with 1 when the column is DBNull.
            /// </summary>
            internal Int16 A_AtLeastCount;
            /// <summary>
            /// Weight column of the "At Least x A Injuries" row; DBNull gives 0.
            /// </summary>
            internal Int16 A_AtLeastWt;
            /// <summary>
            /// Weight column of the "Each B Injury" row; DBNull gives 0.
            /// </summary>
            internal Int16 B_EaWt;
            /// <summary>
            /// Count column of the "At Least x B Injuries" row, with 1 when the column is DBNull.
            /// </summary>
            internal Int16 B_AtLeastCount;
            /// <summary>
            /// Weight column of the "At Least x B Injuries" row; DBNull gives 0.
            /// </summary>
            internal Int16 B_AtLeastWt;
            /// <summary>
            /// Weight column of the "Each C Injury" row; DBNull gives 0.
            /// </summary>
            internal Int16 C_EaWt;
            /// <summary>
            /// Count column of the "At Least x C Injuries" row, with 1 when the column is DBNull.
            /// </summary>
            internal Int16 C_AtLeastCount;
            /// <summary>
            /// Weight column of the "At Least x C Injuries" row; DBNull gives 0.
            /// </summary>
            internal Int16 C_AtLeastWt;
            /// <summary>
            /// Taken from the GroupName column of the "Each Vehicle" row, or NUMBEROFVEHICLES by
            /// default.
            /// </summary>
            internal string NoVeh_GroupName;
            /// <summary>
            /// Weight column of the "Each Vehicle" row; DBNull gives 0.
            /// </summary>
            internal Int16 NoVeh_EaWt;
            /// <summary>
            /// Count column of the "At Least x Vehicles" row, with 1 when the column is DBNull.
            /// </summary>
            internal Int16 NoVeh_AtLeastCount;
            /// <summary>
            /// Weight column of the "At Least x Vehicles" row; DBNull gives 0.
            /// </summary>
            internal Int16 NoVeh_AtLeastWt;
            /// <summary>
            /// Reassigned after every Lighting row, whatever its GroupItem, so the last Lighting
            /// row processed decides the value. LoadDefault sets LIGHTING.
            /// </summary>
            internal string Lt_GroupName;
            /// <summary>
            /// Each Lt_ field holds the Weight column of one Lighting GroupItem. For example,
            /// Lt_Day comes from "Daylight", Lt_DarkLt from "Dark, Lighted", Lt_DarkNotLt from
            /// "Dark, Unlighted" and Lt_Uncoded from "Uncoded &amp; Errors".
            /// </summary>
            internal Int16 Lt_Day;
            internal Int16 Lt_Dawn;
            internal Int16 Lt_Dusk;
            internal Int16 Lt_DarkLt;
            internal Int16 Lt_DarkNotLt;
            internal Int16 Lt_Other;
            internal Int16 Lt_Unknown;
            internal Int16 Lt_Uncoded;
            /// <summary>
            /// Reassigned after every Weather row, so the last such row wins. LoadDefault sets
            /// WEATHER.
            /// </summary>
            internal string Wthr_GroupName;
            /// <summary>
            /// Each Wthr_ field holds the Weight of one Weather GroupItem, and several item texts
            /// differ from the field names: Wthr_Cloud comes from "Cloudy", Wthr_Wind from "Severe
            /// Crosswind", Wthr_Hail from "Sleet or Hail", Wthr_BlwSnow from "Blowing Snow" and
            /// Wthr_Dirt from "Blowing Sand, Soil, Dirt".
            /// </summary>
            internal Int16 Wthr_Clear;
            internal Int16 Wthr_Cloud;
            internal Int16 Wthr_Fog;
            internal Int16 Wthr_Rain;
            internal Int16 Wthr_Snow;
            internal Int16 Wthr_Wind;
            internal Int16 Wthr_Hail;
            internal Int16 Wthr_BlwSnow;
            internal Int16 Wthr_Dirt;
            internal Int16 Wthr_Smoke;
            internal Int16 Wthr_Unknown;
            internal Int16 Wthr_Uncoded;
            /// <summary>
            /// Reassigned after every Surface Condition row, so the last such row wins. LoadDefault
            /// sets SURFACECONDITION.
            /// </summary>
            internal string Srf_GroupName;
            /// <summary>
            /// Each Srf_ field holds the Weight of one Surface Condition GroupItem. Srf_Snow comes
            /// from "Snowy", not "Snow", which is the Weather item; Srf_Oil comes from "Oily" and
            /// Srf_Mud from "Mud, Dirt, Gravel".
            /// </summary>
            internal Int16 Srf_Dry;
            internal Int16 Srf_Wet;
            internal Int16 Srf_Icy;
            internal Int16 Srf_Snow;
            internal Int16 Srf_Mud;
            internal Int16 Srf_Slush;
            internal Int16 Srf_Debris;
            internal Int16 Srf_Water;
            internal Int16 Srf_Sand;
            internal Int16 Srf_Oil;
            internal Int16 Srf_Other;
            internal Int16 Srf_Unknown;
            internal Int16 Srf_Uncoded;
            /// <summary>
            /// Reassigned after every Traffic Control row, so the last such row wins. LoadDefault
            /// sets TRAFFICCONTROL.
            /// </summary>
            internal string Trf_GroupName;
            /// <summary>
            /// Each Trf_ field holds the Weight of one Traffic Control GroupItem. Trf_Stop comes
            /// from "Stop Sign", Trf_Beacon from "Stop Sign with Flashing Beacon" and Trf_Yield
            /// from "Yield Sign".
            /// </summary>
            internal Int16 Trf_Signal;
            internal Int16 Trf_Stop;
            internal Int16 Trf_Beacon;
            internal Int16 Trf_Yield;
            internal Int16 Trf_None;
            internal Int16 Trf_Uncoded;
            /// <summary>
            /// Taken from the GroupName column of the "No Contributing Circumstances" row, or
            /// CONTRIBUTINGCIRCUMSTANCE by default.
            /// </summary>
            internal string CC_GroupName;
            /// <summary>
            /// The only weight in this group, read from the Weight column of the "No Contributing
            /// Circumstances" row; DBNull gives 0.
            /// </summary>
            internal Int16 NoContribCir;
        }
        /// <summary>
        /// The single live copy of the scheme. Every property reads and writes it, and the loaders
        /// fill it directly without raising notifications.
        /// </summary>
        private WeightData _WeightData;
        /// <summary>
        /// Set by OnPropertyChanged and cleared only by Save. Load, LoadDefault and CancelEdit all
        /// leave it unchanged.
        /// </summary>
        private bool _DataChanged;
        /// <summary>
        /// Stops a second BeginEdit from overwriting the snapshot. CancelEdit and EndEdit do
        /// nothing unless it is set.
        /// </summary>
        private bool _inedit = false;
        /// <summary>
        /// Snapshot taken by BeginEdit and restored by CancelEdit. EndEdit resets it to a default
        /// struct.
        /// </summary>
        private WeightData _UndoData;

        
        // Item Names
        internal const string NUMBEROFVEHICLES = "Number of Vehicles";
      
        /// <summary>
        /// These names are compared with the GroupName column in LoadByGroup's switch, which uses
        /// exact, case-sensitive string equality. LoadDefault also uses them as the default group
        /// names.
        /// </summary>
        internal const string FATALITY = "Fatality";
        /// <summary>
        /// The A, B and C injury rows all reach Load_Others, where they are told apart by their
        /// GroupItem text rather than by this group name.
        /// </summary>
        internal const string INJURY = "Injury";
        
        /// <summary>
        /// Lighting, Weather, Surface Condition and Traffic Control each route to a loader of their
        /// own, which also copies the group name after every row.
        /// </summary>
        internal const string LIGHTING = "Lighting";
        internal const string WEATHER = "Weather";
        internal const string SURFACECONDITION = "Surface Condition";
        internal const string TRAFFICCONTROL = "Traffic Control";

        /// <summary>
        /// Routed to Load_Others along with Fatality, Injury and Number of Vehicles.
        /// </summary>
        internal const string CONTRIBUTINGCIRCUMSTANCE = "Contributing Circumstance";

        #region Default property values

        #endregion

        #region Constructors
        /// <summary>
        /// Class Weight Object constructor
        /// </summary>
        public Weight()
        {
            // Starts from defaults, with every weight 0 and every "at least" count 1, without
            // touching the database. DataChanged stays false because LoadDefault writes the struct
            // directly.
            LoadDefault();
        }

        /// <summary>
        ///  Class Weight Object constructor
        /// </summary>
        public Weight(int weightID)
        {
            // Any failure during the read is wrapped in a CrashOMException. If the query returns
            // no rows, the object falls back to the same defaults as the parameterless
            // constructor.
            Load(weightID);
        }
        #endregion

        #region Properties
        /// <summary>
        /// The setter raises PropertyChanged like the others. Save assigns the returned ID through
        /// this property, which is why Save clears DataChanged afterwards.
        /// </summary>
        public int WtID
        {
            // DebuggerStepThrough makes the debugger step over the getter; setters carry no such
            // attribute, so they can still be stepped into.
            [DebuggerStepThrough]
            get
            {
                return _WeightData.WtID;
            }
            set
            {
                // Equality guard: assigning the value already held raises no event and leaves
                // DataChanged as it was.
                if (_WeightData.WtID != value)
                {
                    _WeightData.WtID = value;
                    OnPropertyChanged("WtID");
                }
            }
        }
        /// <summary>
        /// String comparison with != compares contents, so assigning an equal string held in a
        /// different instance does not count as a change.
        /// </summary>
        public string WtName
        {
            [DebuggerStepThrough]
            get
            {
                return _WeightData.WtName;
            }
            set
            {
                if (_WeightData.WtName != value)
                {
                    _WeightData.WtName = value;
                    OnPropertyChanged("WtName");
                }
            }
        }
        /// <summary>
        /// Plain notifying property over the Shared field; setting it to a different value marks
        /// the object dirty.
        /// </summary>
        public bool Shared
        {
            [DebuggerStepThrough]
            get
            {
                return _WeightData.Shared;
            }
            set
            {
                if (_WeightData.Shared != value)
                {
                    _WeightData.Shared = value;
                    OnPropertyChanged("Shared");
                }
            }
        }
        /// <summary>
        /// Notifying property over the Owner field; LoadDefault never writes this field, so only
        /// Load or this setter change it.
        /// </summary>
        public int Owner
        {
            [DebuggerStepThrough]
            get
            {
                return _WeightData.Owner;
            }
            set
            {
                if (_WeightData.Owner != value)
                {
                    _WeightData.Owner = value;
                    OnPropertyChanged("Owner");
                }
            }
        }
        /// <summary>
        /// Notifying property over the UserID field.
        /// </summary>
        public int UserID
        {
            [DebuggerStepThrough]
            get
            {
                return _WeightData.UserID;
            }
            set
            {
                if (_WeightData.UserID != value)
                {
                    _WeightData.UserID = value;
                    OnPropertyChanged("UserID");
                }
            }
        }

        /// <summary>
        /// Notifying property over the LastUsed field; a new object starts with true via
        /// LoadDefault.
        /// </summary>
        public bool LastUsed
        {
            [DebuggerStepThrough]
            get
            {
                return _WeightData.LastUsed;
            }
            set
            {
                if (_WeightData.LastUsed != value)
                {
                    _WeightData.LastUsed = value;
                    OnPropertyChanged("LastUsed");
                }
            }
        }

        /// <summary>
        /// Read-only, so a group name changes only through Load or LoadDefault, never through
        /// binding.
        /// </summary>
        public string K_GroupName
        {
            [DebuggerStepThrough] get { return _WeightData.K_GroupName;}
            
        }
        public Int16 K_EaWt
        {
            [DebuggerStepThrough] get { return _WeightData.K_EaWt; }
            // Same guard-assign-notify pattern on one line. For example, changing K_EaWt from 0 to
            // 5 raises PropertyChanged("K_EaWt") and sets DataChanged, while setting 5 a second
            // time does nothing.
            set { if (_WeightData.K_EaWt != value) { _WeightData.K_EaWt = value; OnPropertyChanged("K_EaWt"); } }
        }
        public Int16 K_AtLeastCount
        {
            [DebuggerStepThrough] get { return _WeightData.K_AtLeastCount; }
            // Setting a count of 0 is accepted here, although the loaders and LoadDefault supply 1
            // when no count is stored.
            set { if (_WeightData.K_AtLeastCount != value) { _WeightData.K_AtLeastCount = value; OnPropertyChanged("K_AtLeastCount"); } }
        }
        public Int16 K_AtLeastWt
        {
            [DebuggerStepThrough] get { return _WeightData.K_AtLeastWt; }
            set { if (_WeightData.K_AtLeastWt != value) { _WeightData.K_AtLeastWt = value; OnPropertyChanged("K_AtLeastWt"); } }
        }

        /// <summary>
        /// Read-only group name for the A fields, filled from the "Each A Injury" row.
        /// </summary>
        public string A_GroupName
        {
            [DebuggerStepThrough] get { return _WeightData.A_GroupName; }
        }
        public Int16 A_EaWt
        {
            [DebuggerStepThrough] get { return _WeightData.A_EaWt; }
            set { if (_WeightData.A_EaWt != value) { _WeightData.A_EaWt = value; OnPropertyChanged("A_EaWt"); } }
        }
        public Int16 A_AtLeastCount
        {
            [DebuggerStepThrough] get { return _WeightData.A_AtLeastCount; }
            set { if (_WeightData.A_AtLeastCount != value) { _WeightData.A_AtLeastCount = value; OnPropertyChanged("A_AtLeastCount"); } }
        }
        public Int16 A_AtLeastWt
        {
            [DebuggerStepThrough] get { return _WeightData.A_AtLeastWt; }
            set { if (_WeightData.A_AtLeastWt != value) { _WeightData.A_AtLeastWt = value; OnPropertyChanged("A_AtLeastWt"); } }
        }

        /// <summary>
        /// No group-name property comes before the B and C weights; their rows are recognized only
        /// by GroupItem text in Load_Others.
        /// </summary>
        public Int16 B_EaWt
        {
            [DebuggerStepThrough] get { return _WeightData.B_EaWt; }
            set { if (_WeightData.B_EaWt != value) { _WeightData.B_EaWt = value; OnPropertyChanged("B_EaWt"); } }
        }
        public Int16 B_AtLeastCount
        {
            [DebuggerStepThrough] get { return _WeightData.B_AtLeastCount; }
            set { if (_WeightData.B_AtLeastCount != value) { _WeightData.B_AtLeastCount = value; OnPropertyChanged("B_AtLeastCount"); } }
        }
        public Int16 B_AtLeastWt
        {
            [DebuggerStepThrough] get { return _WeightData.B_AtLeastWt; }
            set { if (_WeightData.B_AtLeastWt != value) { _WeightData.B_AtLeastWt = value; OnPropertyChanged("B_AtLeastWt"); } }
        }

        public Int16 C_EaWt
        {
            [DebuggerStepThrough] get { return _WeightData.C_EaWt; }
            set { if (_WeightData.C_EaWt != value) { _WeightData.C_EaWt = value; OnPropertyChanged("C_EaWt"); } }
        }
        public Int16 C_AtLeastCount
        {
            [DebuggerStepThrough] get { return _WeightData.C_AtLeastCount; }
            set { if (_WeightData.C_AtLeastCount != value) { _WeightData.C_AtLeastCount = value; OnPropertyChanged("C_AtLeastCount"); } }
        }
        public Int16 C_AtLeastWt
        {
            [DebuggerStepThrough] get { return _WeightData.C_AtLeastWt; }
            set { if (_WeightData.C_AtLeastWt != value) { _WeightData.C_AtLeastWt = value; OnPropertyChanged("C_AtLeastWt"); } }
        }

        /// <summary>
        /// Read-only group name for the NoVeh_ fields, filled from the "Each Vehicle" row.
        /// </summary>
        public string NoVeh_GroupName
        {
            [DebuggerStepThrough] get { return _WeightData.NoVeh_GroupName; }
        }
        public Int16 NoVeh_EaWt
        {
            [DebuggerStepThrough] get { return _WeightData.NoVeh_EaWt; }
            set { if (_WeightData.NoVeh_EaWt != value) { _WeightData.NoVeh_EaWt = value; OnPropertyChanged("NoVeh_EaWt"); } }
        }
        public Int16 NoVeh_AtLeastCount
        {
            [DebuggerStepThrough] get { return _WeightData.NoVeh_AtLeastCount; }
            set { if (_WeightData.NoVeh_AtLeastCount != value) { _WeightData.NoVeh_AtLeastCount = value; OnPropertyChanged("NoVeh_AtLeastCount"); } }
        }
        public Int16 NoVeh_AtLeastWt
        {
            [DebuggerStepThrough] get { return _WeightData.NoVeh_AtLeastWt; }
            set { if (_WeightData.NoVeh_AtLeastWt != value) { _WeightData.NoVeh_AtLeastWt = value; OnPropertyChanged("NoVeh_AtLeastWt"); } }
        }

        /// <summary>
        /// Read-only; holds the GroupName of the last Lighting row loaded, or LIGHTING.
        /// </summary>
        public string Lt_GroupName
        {
            [DebuggerStepThrough] get { return _WeightData.Lt_GroupName; }
        }
        public Int16 Lt_Day
        {
            [DebuggerStepThrough] get { return _WeightData.Lt_Day; }
            set { if (_WeightData.Lt_Day != value) { _WeightData.Lt_Day = value; OnPropertyChanged("Lt_Day"); } }
        }
        public Int16 Lt_Dawn
        {
            [DebuggerStepThrough] get { return _WeightData.Lt_Dawn; }
            set { if (_WeightData.Lt_Dawn != value) { _WeightData.Lt_Dawn = value; OnPropertyChanged("Lt_Dawn"); } }
        }
        public Int16 Lt_Dusk
        {
            [DebuggerStepThrough] get { return _WeightData.Lt_Dusk; }
            set { if (_WeightData.Lt_Dusk != value) { _WeightData.Lt_Dusk = value; OnPropertyChanged("Lt_Dusk"); } }
        }
        public Int16 Lt_DarkLt
        {
            [DebuggerStepThrough] get { return _WeightData.Lt_DarkLt; }
            set { if (_WeightData.Lt_DarkLt != value) { _WeightData.Lt_DarkLt = value; OnPropertyChanged("Lt_DarkLt"); } }
        }
        public Int16 Lt_DarkNotLt
        {
            [DebuggerStepThrough] get { return _WeightData.Lt_DarkNotLt; }
            set { if (_WeightData.Lt_DarkNotLt != value) { _WeightData.Lt_DarkNotLt = value; OnPropertyChanged("Lt_DarkNotLt"); } }
        }
        public Int16 Lt_Other
        {
            [DebuggerStepThrough] get { return _WeightData.Lt_Other; }
            set { if (_WeightData.Lt_Other != value) { _WeightData.Lt_Other = value; OnPropertyChanged("Lt_Other"); } }
        }
        public Int16 Lt_Unknown
        {
            [DebuggerStepThrough] get { return _WeightData.Lt_Unknown; }
            set { if (_WeightData.Lt_Unknown != value) { _WeightData.Lt_Unknown = value; OnPropertyChanged("Lt_Unknown"); } }
        }
        public Int16 Lt_Uncoded
        {
            [DebuggerStepThrough] get { return _WeightData.Lt_Uncoded; }
            set { if (_WeightData.Lt_Uncoded != value) { _WeightData.Lt_Uncoded = value; OnPropertyChanged("Lt_Uncoded"); } }
        }

        /// <summary>
        /// Read-only; holds the GroupName of the last Weather row loaded, or WEATHER.
        /// </summary>
        public string Wthr_GroupName
        {
            [DebuggerStepThrough] get { return _WeightData.Wthr_GroupName; }
        }
        public Int16 Wthr_Clear
        {
            [DebuggerStepThrough] get { return _WeightData.Wthr_Clear; }
            set { if (_WeightData.Wthr_Clear != value) { _WeightData.Wthr_Clear = value; OnPropertyChanged("Wthr_Clear"); } }
        }
        public Int16 Wthr_Cloud
        {
            [DebuggerStepThrough] get { return _WeightData.Wthr_Cloud; }
            set { if (_WeightData.Wthr_Cloud != value) { _WeightData.Wthr_Cloud = value; OnPropertyChanged("Wthr_Cloud"); } }
        }
        public Int16 Wthr_Fog
        {
            [DebuggerStepThrough] get { return _WeightData.Wthr_Fog; }
            set { if (_WeightData.Wthr_Fog != value) { _WeightData.Wthr_Fog = value; OnPropertyChanged("Wthr_Fog"); } }
        }
        public Int16 Wthr_Rain
        {
            [DebuggerStepThrough] get { return _WeightData.Wthr_Rain; }
            set { if (_WeightData.Wthr_Rain != value) { _WeightData.Wthr_Rain = value; OnPropertyChanged("Wthr_Rain"); } }
        }
        public Int16 Wthr_Snow
        {
            [DebuggerStepThrough] get { return _WeightData.Wthr_Snow; }
            set { if (_WeightData.Wthr_Snow != value) { _WeightData.Wthr_Snow = value; OnPropertyChanged("Wthr_Snow"); } }
        }
        public Int16 Wthr_Wind
        {
            [DebuggerStepThrough] get { return _WeightData.Wthr_Wind; }
            set { if (_WeightData.Wthr_Wind != value) { _WeightData.Wthr_Wind = value; OnPropertyChanged("Wthr_Wind"); } }
        }
        public Int16 Wthr_Hail
        {
            [DebuggerStepThrough] get { return _WeightData.Wthr_Hail; }
            set { if (_WeightData.Wthr_Hail != value) { _WeightData.Wthr_Hail = value; OnPropertyChanged("Wthr_Hail"); } }
        }
        public Int16 Wthr_BlwSnow
        {
            [DebuggerStepThrough] get { return _WeightData.Wthr_BlwSnow; }
            set { if (_WeightData.Wthr_BlwSnow != value) { _WeightData.Wthr_BlwSnow = value; OnPropertyChanged("Wthr_BlwSnow"); } }
        }
        public Int16 Wthr_Dirt
        {
            [DebuggerStepThrough] get { return _WeightData.Wthr_Dirt; }
            set { if (_WeightData.Wthr_Dirt != value) { _WeightData.Wthr_Dirt = value; OnPropertyChanged("Wthr_Dirt"); } }
        }
        public Int16 Wthr_Smoke
        {
            [DebuggerStepThrough] get { return _WeightData.Wthr_Smoke; }
            set { if (_WeightData.Wthr_Smoke != value) { _WeightData.Wthr_Smoke = value; OnPropertyChanged("Wthr_Smoke"); } }
        }
        public Int16 Wthr_Unknown
        {
            [DebuggerStepThrough] get { return _WeightData.Wthr_Unknown; }
            set { if (_WeightData.Wthr_Unknown != value) { _WeightData.Wthr_Unknown = value; OnPropertyChanged("Wthr_Unknown"); } }
        }
        public Int16 Wthr_Uncoded
        {
            [DebuggerStepThrough] get { return _WeightData.Wthr_Uncoded; }
            set { if (_WeightData.Wthr_Uncoded != value) { _WeightData.Wthr_Uncoded = value; OnPropertyChanged("Wthr_Uncoded"); } }
        }

        /// <summary>
        /// Read-only; holds the GroupName of the last Surface Condition row loaded, or
        /// SURFACECONDITION.
        /// </summary>
        public string Srf_GroupName
        {
            [DebuggerStepThrough] get { return _WeightData.Srf_GroupName; }
        }
        public Int16 Srf_Dry
        {
            [DebuggerStepThrough] get { return _WeightData.Srf_Dry; }
            set { if (_WeightData.Srf_Dry != value) { _WeightData.Srf_Dry = value; OnPropertyChanged("Srf_Dry"); } }
        }
        public Int16 Srf_Wet
        {
            [DebuggerStepThrough] get { return _WeightData.Srf_Wet; }
            set { if (_WeightData.Srf_Wet != value) { _WeightData.Srf_Wet = value; OnPropertyChanged("Srf_Wet"); } }
        }
        public Int16 Srf_Icy
        {
            [DebuggerStepThrough] get { return _WeightData.Srf_Icy; }
            set { if (_WeightData.Srf_Icy != value) { _WeightData.Srf_Icy = value; OnPropertyChanged("Srf_Icy"); } }
        }
        public Int16 Srf_Snow
        {
            [DebuggerStepThrough] get { return _WeightData.Srf_Snow; }
            set { if (_WeightData.Srf_Snow != value) { _WeightData.Srf_Snow = value; OnPropertyChanged("Srf_Snow"); } }
        }
        public Int16 Srf_Mud
        {
            [DebuggerStepThrough] get { return _WeightData.Srf_Mud; }
            set { if (_WeightData.Srf_Mud != value) { _WeightData.Srf_Mud = value; OnPropertyChanged("Srf_Mud"); } }
        }
        public Int16 Srf_Slush
        {
            [DebuggerStepThrough] get { return _WeightData.Srf_Slush; }
            set { if (_WeightData.Srf_Slush != value) { _WeightData.Srf_Slush = value; OnPropertyChanged("Srf_Slush"); } }
        }
        public Int16 Srf_Debris
        {
            [DebuggerStepThrough] get { return _WeightData.Srf_Debris; }
            set { if (_WeightData.Srf_Debris != value) { _WeightData.Srf_Debris = value; OnPropertyChanged("Srf_Debris"); } }
        }
        public Int16 Srf_Water
        {
            [DebuggerStepThrough] get { return _WeightData.Srf_Water; }
            set { if (_WeightData.Srf_Water != value) { _WeightData.Srf_Water = value; OnPropertyChanged("Srf_Water"); } }
        }
        public Int16 Srf_Sand
        {
            [DebuggerStepThrough] get { return _WeightData.Srf_Sand; }
            set { if (_WeightData.Srf_Sand != value) { _WeightData.Srf_Sand = value; OnPropertyChanged("Srf_Sand"); } }
        }
        public Int16 Srf_Oil
        {
            [DebuggerStepThrough] get { return _WeightData.Srf_Oil; }
            set { if (_WeightData.Srf_Oil != value) { _WeightData.Srf_Oil = value; OnPropertyChanged("Srf_Oil"); } }
        }
        public Int16 Srf_Other
        {
            [DebuggerStepThrough] get { return _WeightData.Srf_Other; }
            set { if (_WeightData.Srf_Other != value) { _WeightData.Srf_Other = value; OnPropertyChanged("Srf_Other"); } }
        }
        public Int16 Srf_Unknown
        {
            [DebuggerStepThrough] get { return _WeightData.Srf_Unknown; }
            set { if (_WeightData.Srf_Unknown != value) { _WeightData.Srf_Unknown = value; OnPropertyChanged("Srf_Unknown"); } }
        }
        public Int16 Srf_Uncoded
        {
            [DebuggerStepThrough] get { return _WeightData.Srf_Uncoded; }
            set { if (_WeightData.Srf_Uncoded != value) { _WeightData.Srf_Uncoded = value; OnPropertyChanged("Srf_Uncoded"); } }
        }

        /// <summary>
        /// Read-only; holds the GroupName of the last Traffic Control row loaded, or
        /// TRAFFICCONTROL.
        /// </summary>
        public string Trf_GroupName
        {
            [DebuggerStepThrough] get { return _WeightData.Trf_GroupName; }
        }
        public Int16 Trf_Signal
        {
            [DebuggerStepThrough] get { return _WeightData.Trf_Signal; }
            set { if (_WeightData.Trf_Signal != value) { _WeightData.Trf_Signal = value; OnPropertyChanged("Trf_Signal"); } }
        }
        public Int16 Trf_Stop
        {
            [DebuggerStepThrough] get { return _WeightData.Trf_Stop; }
            set { if (_WeightData.Trf_Stop != value) { _WeightData.Trf_Stop = value; OnPropertyChanged("Trf_Stop"); } }
        }
        public Int16 Trf_Beacon
        {
            [DebuggerStepThrough] get { return _WeightData.Trf_Beacon; }
            set { if (_WeightData.Trf_Beacon != value) { _WeightData.Trf_Beacon = value; OnPropertyChanged("Trf_Beacon"); } }
        }
        public Int16 Trf_Yield
        {
            [DebuggerStepThrough] get { return _WeightData.Trf_Yield; }
            set { if (_WeightData.Trf_Yield != value) { _WeightData.Trf_Yield = value; OnPropertyChanged("Trf_Yield"); } }
        }
        public Int16 Trf_None
        {
            [DebuggerStepThrough] get { return _WeightData.Trf_None; }
            set { if (_WeightData.Trf_None != value) { _WeightData.Trf_None = value; OnPropertyChanged("Trf_None"); } }
        }
        public Int16 Trf_Uncoded
        {
            [DebuggerStepThrough] get { return _WeightData.Trf_Uncoded; }
            set { if (_WeightData.Trf_Uncoded != value) { _WeightData.Trf_Uncoded = value; OnPropertyChanged("Trf_Uncoded"); } }
        }

        /// <summary>
        /// Read-only group name filled from the "No Contributing Circumstances" row.
        /// </summary>
        public string CC_GroupName
        {
            [DebuggerStepThrough] get { return _WeightData.CC_GroupName; }
        }
        public Int16 NoContribCir
        {
            [DebuggerStepThrough] get { return _WeightData.NoContribCir; }
            set { if (_WeightData.NoContribCir != value) { _WeightData.NoContribCir = value; OnPropertyChanged("NoContribCir"); } }
        }
        /// <summary>
        /// True after any effective property change since the last Save. Because CancelEdit does
        /// not clear the flag, a change that was later cancelled still reports true.
        /// </summary>
        public bool DataChanged
        {
            get { return _DataChanged; }
        }
        #endregion
        #region Reporting Methods

        #endregion

        #region Private Utility Methods

        /// <summary>
        /// Fills _WeightData from the rows returned for weightID: the header fields come from the
        /// first row, and then every row updates the one weight field its GroupName and GroupItem
        /// select. Values not present in any row keep the struct defaults rather than the
        /// LoadDefault values.
        /// </summary>
        private void Load(int weightID)
        {
            try
            {
                // The using block disposes the table once all values have been copied into the
                // struct.
                using (DataTable table = DAL.OMDAL.Weight.GetWeight(weightID))
                {
                    // An empty result is not an error; it falls through to LoadDefault.
                    if (table.Rows.Count > 0)
                    {
                        // DBNull.ToString() returns an empty string, so this test turns a database
                        // null into 0. The same pattern guards every nullable column below.
                        if (string.IsNullOrEmpty(table.Rows[0]["ID"].ToString()))
                        {
                            _WeightData.WtID = 0;
                        }
                        else
                        {
                            // Unboxing requires the boxed value to be exactly Int16, so the ID
                            // column must arrive as a 16-bit integer; any other boxed type throws
                            // InvalidCastException, which the catch below wraps. The result is
                            // then widened into the int field.
                            _WeightData.WtID = (Int16)table.Rows[0]["ID"];
                        }

                        _WeightData.WtName = table.Rows[0]["Name"].ToString();

                        if (string.IsNullOrEmpty(table.Rows[0]["Shared"].ToString()))
                        {
                            _WeightData.Shared = false;
                        }
                        else
                        {
                            // Unboxed as bool, so the column must hold a boolean value.
                            _WeightData.Shared = (bool)table.Rows[0]["Shared"];
                        }

                        if (string.IsNullOrEmpty(table.Rows[0]["Owner"].ToString()))
                        {
                            _WeightData.Owner = 0;
                        }
                        else
                        {
                            // Unlike ID, Owner is unboxed as int, so this column must arrive as a
                            // 32-bit integer.
                            _WeightData.Owner = (int)table.Rows[0]["Owner"];
                        }

                        if (string.IsNullOrEmpty(table.Rows[0]["UserID"].ToString()))
                        {
                            _WeightData.UserID = 0;
                        }
                        else
                        {
                            // Also unboxed as int.
                            _WeightData.UserID = (int)table.Rows[0]["UserID"];
                        }

                        if (string.IsNullOrEmpty(table.Rows[0]["LastUsed"].ToString()))
                        {
                            _WeightData.LastUsed = false;
                        }
                        else
                        {
                            // Unboxed as bool; DBNull was handled above and gives false.
                            _WeightData.LastUsed = (bool)table.Rows[0]["LastUsed"];
                        }

                        // Every row, including the first, passes through LoadByGroup. Header
                        // columns on the other rows are never read.
                        foreach (DataRow row in table.Rows)
                        {
                            LoadByGroup(row);
                        }

                    }
                    else
                    {
                        // Same defaults as a new object, apart from Owner, which LoadDefault
                        // leaves as it was.
                        LoadDefault();
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception, including an unboxing failure, is rethrown as CrashOMException
                // with the original as inner exception. The message uses WtName as it stood when
                // the failure happened, which is null if the Name column had not yet been read.
                throw new CrashOMException("Exception getting weight info for Weight Named:  " + _WeightData.WtName, ex);
            }
        }

        /// <summary>
        /// Sends one row to the loader for its category by exact match on the GroupName column.
        /// </summary>
        private void LoadByGroup(DataRow row)
        {
            // The switch has no default case, so a row whose GroupName matches none of the
            // constants changes nothing.
            switch (row["GroupName"].ToString())
            {

                case LIGHTING:
                    Load_Lighting(row);
                    break;
                case WEATHER:
                    Load_Weather(row);
                    break;
                case SURFACECONDITION:
                    Load_SurfaceCondition(row);
                    break;
                case TRAFFICCONTROL:
                    Load_TrafficControl(row);
                    break;
                // These four groups share one loader because their GroupItem texts differ from
                // each other; "Each Fatality" and "Each Vehicle", for instance, cannot collide.
                case FATALITY:
                case INJURY:
                case NUMBEROFVEHICLES:
                case CONTRIBUTINGCIRCUMSTANCE:
                    Load_Others(row);
                    break;
            }
        }

        /// <summary>
        /// Maps each GroupItem text to its fields. "Each" rows set a group name and a per-item
        /// weight, and "At Least x" rows set a count and a weight. For example, a row with
        /// GroupItem "At Least x Vehicles", Count 3 and Weight 10 gives NoVeh_AtLeastCount 3 and
        /// NoVeh_AtLeastWt 10. Unmatched GroupItem text is ignored.
        /// </summary>
        private void Load_Others(DataRow row)
        {
            switch (row["GroupItem"].ToString())
            {
                // Only the "Each" rows carry a group name into the struct, so if a stored scheme
                // has no "Each Fatality" row, K_GroupName stays null after Load.
                case "Each Fatality":
                    _WeightData.K_GroupName = row["GroupName"].ToString();
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.K_EaWt = 0;
                    }
                    else
                    {
                        // Unboxed as Int16, like every Weight and Count column in the loaders, so
                        // those columns must be 16-bit integers.
                        _WeightData.K_EaWt = (Int16)row["Weight"];
                    }
                    break;
                case "At Least x Fatalities":
                    // A DBNull count becomes 1, the same value LoadDefault uses. A DBNull weight
                    // just below becomes 0.
                    if (string.IsNullOrEmpty(row["Count"].ToString()))
                    {
                        _WeightData.K_AtLeastCount = 1;
                    }
                    else
                    { 
                        _WeightData.K_AtLeastCount = (Int16)row["Count"];
                    }
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.K_AtLeastWt = 0;
                    }
                    else
                    {
                        _WeightData.K_AtLeastWt = (Int16)row["Weight"];
                    }
                    break;

                // Sets A_GroupName from this row.
                case "Each A Injury":
                    _WeightData.A_GroupName = row["GroupName"].ToString();
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.A_EaWt = 0;
                    }
                    else
                    {
                        _WeightData.A_EaWt = (Int16)row["Weight"];
                    }
                    break;
                case "At Least x A Injuries":
                    if (string.IsNullOrEmpty(row["Count"].ToString()))
                    {
                        _WeightData.A_AtLeastCount = 1;
                    }
                    else
                    {
                        _WeightData.A_AtLeastCount = (Int16)row["Count"];
                    }
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.A_AtLeastWt = 0;
                    }
                    else
                    {
                        _WeightData.A_AtLeastWt = (Int16)row["Weight"];
                    }
                    break;

                // The B and C rows set only numbers; no group name is copied for them.
                case "Each B Injury":
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.B_EaWt = 0;
                    }
                    else
                    {
                        _WeightData.B_EaWt = (Int16)row["Weight"];
                    }
                    break;
                case "At Least x B Injuries":
                    if (string.IsNullOrEmpty(row["Count"].ToString()))
                    {
                        _WeightData.B_AtLeastCount = 1;
                    }
                    else
                    {
                        _WeightData.B_AtLeastCount = (Int16)row["Count"];
                    }
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.B_AtLeastWt = 0;
                    }
                    else
                    {
                        _WeightData.B_AtLeastWt = (Int16)row["Weight"];
                    }
                    break;

                case "Each C Injury":
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.C_EaWt = 0;
                    }
                    else
                    {
                        _WeightData.C_EaWt = (Int16)row["Weight"];
                    }
                    break;
                case "At Least x C Injuries":
                    if (string.IsNullOrEmpty(row["Count"].ToString()))
                    {
                        _WeightData.C_AtLeastCount = 1;
                    }
                    else
                    {
                        _WeightData.C_AtLeastCount = (Int16)row["Count"];
                    }
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.C_AtLeastWt = 0;
                    }
                    else
                    {
                        _WeightData.C_AtLeastWt = (Int16)row["Weight"];
                    }
                    break;

                // Sets NoVeh_GroupName from this row.
                case "Each Vehicle":
                    _WeightData.NoVeh_GroupName = row["GroupName"].ToString();
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.NoVeh_EaWt = 0;
                    }
                    else
                    {
                        _WeightData.NoVeh_EaWt = (Int16)row["Weight"];
                    }
                    break;
                case "At Least x Vehicles":
                    if (string.IsNullOrEmpty(row["Count"].ToString()))
                    {
                        _WeightData.NoVeh_AtLeastCount = 1;
                    }
                    else
                    {
                        _WeightData.NoVeh_AtLeastCount = (Int16)row["Count"];
                    }
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.NoVeh_AtLeastWt = 0;
                    }
                    else
                    {
                        _WeightData.NoVeh_AtLeastWt = (Int16)row["Weight"];
                    }
                    break;

                // The only item in the Contributing Circumstance group; it sets both CC_GroupName
                // and NoContribCir.
                case "No Contributing Circumstances":
                    _WeightData.CC_GroupName = row["GroupName"].ToString();
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.NoContribCir = 0;
                    }
                    else
                    {
                        _WeightData.NoContribCir = (Int16)row["Weight"];
                    }
                    break;
            }
        }

        /// <summary>
        /// Copies the Weight of one Lighting row into the field its GroupItem selects, with DBNull
        /// giving 0. An unrecognized GroupItem changes no weight but still updates the group name
        /// after the switch.
        /// </summary>
        private void Load_Lighting(DataRow row)
        {
            switch (row["GroupItem"].ToString())
            {
                case "Dark, Lighted":
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.Lt_DarkLt = 0;
                    }
                    else
                    {
                        _WeightData.Lt_DarkLt = (Int16)row["Weight"];
                    }
                    break;
                case "Dark, Unlighted":
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.Lt_DarkNotLt = 0;
                    }
                    else
                    {
                        _WeightData.Lt_DarkNotLt = (Int16)row["Weight"];
                    }
                    break;
                case "Dawn":
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.Lt_Dawn = 0;
                    }
                    else
                    {
                        _WeightData.Lt_Dawn = (Int16)row["Weight"];
                    }
                    break;
                case "Daylight":
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.Lt_Day = 0;
                    }
                    else
                    {
                        _WeightData.Lt_Day = (Int16)row["Weight"];
                    }
                    break;
                case "Dusk":
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.Lt_Dusk = 0;
                    }
                    else
                    {
                        _WeightData.Lt_Dusk = (Int16)row["Weight"];
                    }
                    break;
                case "Other":
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.Lt_Other = 0;
                    }
                    else
                    {
                        _WeightData.Lt_Other = (Int16)row["Weight"];
                    }
                    break;
                case "Uncoded & Errors":
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.Lt_Uncoded = 0;
                    }
                    else
                    {
                        _WeightData.Lt_Uncoded = (Int16)row["Weight"];
                    }
                    break;
                case "Unknown":
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.Lt_Unknown = 0;
                    }
                    else
                    {
                        _WeightData.Lt_Unknown = (Int16)row["Weight"];
                    }
                    break;

            }
            // Runs for every Lighting row whatever its GroupItem, so with several rows the last
            // one read sets the name.
            _WeightData.Lt_GroupName = row["GroupName"].ToString();
        }

        /// <summary>
        /// Same scheme for Weather: the GroupItem text picks one Wthr_ field, DBNull gives 0, and
        /// unknown items are skipped.
        /// </summary>
        private void Load_Weather(DataRow row)
        {
            switch (row["GroupItem"].ToString())
            {
                case "Blowing Sand, Soil, Dirt":
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.Wthr_Dirt = 0;
                    }
                    else
                    {
                        _WeightData.Wthr_Dirt = (Int16)row["Weight"];
                    }
                    break;
                case "Blowing Snow":
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.Wthr_BlwSnow = 0;
                    }
                    else
                    {
                        _WeightData.Wthr_BlwSnow = (Int16)row["Weight"];
                    }
                    break;
                case "Clear":
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.Wthr_Clear = 0;
                    }
                    else
                    {
                        _WeightData.Wthr_Clear = (Int16)row["Weight"];
                    }
                    break;
                case "Cloudy":
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.Wthr_Cloud = 0;
                    }
                    else
                    {
                        _WeightData.Wthr_Cloud = (Int16)row["Weight"];
                    }
                    break;
                case "Fog":
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.Wthr_Fog = 0;
                    }
                    else
                    {
                        _WeightData.Wthr_Fog = (Int16)row["Weight"];
                    }
                    break;
                case "Rain":
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.Wthr_Rain = 0;
                    }
                    else
                    {
                        _WeightData.Wthr_Rain = (Int16)row["Weight"];
                    }
                    break;
                case "Severe Crosswind":
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.Wthr_Wind = 0;
                    }
                    else
                    {
                        _WeightData.Wthr_Wind = (Int16)row["Weight"];
                    }
                    break;
                case "Sleet or Hail":
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.Wthr_Hail = 0;
                    }
                    else
                    {
                        _WeightData.Wthr_Hail = (Int16)row["Weight"];
                    }
                    break;
                case "Smoke":
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.Wthr_Smoke = 0;
                    }
                    else
                    {
                        _WeightData.Wthr_Smoke = (Int16)row["Weight"];
                    }
                    break;
                // "Snow" here feeds Wthr_Snow; the Surface Condition loader uses "Snowy" for its
                // own snow field.
                case "Snow":
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.Wthr_Snow = 0;
                    }
                    else
                    {
                        _WeightData.Wthr_Snow = (Int16)row["Weight"];
                    }
                    break;
                case "Uncoded & Errors":
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.Wthr_Uncoded = 0;
                    }
                    else
                    {
                        _WeightData.Wthr_Uncoded = (Int16)row["Weight"];
                    }
                    break;
                case "Unknown":
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.Wthr_Unknown = 0;
                    }
                    else
                    {
                        _WeightData.Wthr_Unknown = (Int16)row["Weight"];
                    }
                    break;

            }
            // Runs after every Weather row, so the last one read sets the name.
            _WeightData.Wthr_GroupName = row["GroupName"].ToString();
        }

        /// <summary>
        /// Same scheme for Surface Condition, selecting one Srf_ field per GroupItem.
        /// </summary>
        private void Load_SurfaceCondition(DataRow row)
        {
            switch (row["GroupItem"].ToString())
            {
                case "Debris":
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.Srf_Debris = 0;
                    }
                    else
                    {
                        _WeightData.Srf_Debris = (Int16)row["Weight"];
                    }
                    break;
                case "Dry":
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.Srf_Dry = 0;
                    }
                    else
                    {
                        _WeightData.Srf_Dry = (Int16)row["Weight"];
                    }
                    break;
                case "Icy":
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.Srf_Icy = 0;
                    }
                    else
                    {
                        _WeightData.Srf_Icy = (Int16)row["Weight"];
                    }
                    break;
                case "Mud, Dirt, Gravel":
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.Srf_Mud = 0;
                    }
                    else
                    {
                        _WeightData.Srf_Mud = (Int16)row["Weight"];
                    }
                    break;
                case "Oily":
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.Srf_Oil = 0;
                    }
                    else
                    {
                        _WeightData.Srf_Oil = (Int16)row["Weight"];
                    }
                    break;
                case "Other":
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.Srf_Other = 0;
                    }
                    else
                    {
                        _WeightData.Srf_Other = (Int16)row["Weight"];
                    }
                    break;
                case "Sand":
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.Srf_Sand = 0;
                    }
                    else
                    {
                        _WeightData.Srf_Sand = (Int16)row["Weight"];
                    }
                    break;
                case "Slush":
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.Srf_Slush = 0;
                    }
                    else
                    {
                        _WeightData.Srf_Slush = (Int16)row["Weight"];
                    }
                    break;
                case "Snowy":
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.Srf_Snow = 0;
                    }
                    else
                    {
                        _WeightData.Srf_Snow = (Int16)row["Weight"];
                    }
                    break;
                case "Uncoded & Errors":
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.Srf_Uncoded = 0;
                    }
                    else
                    {
                        _WeightData.Srf_Uncoded = (Int16)row["Weight"];
                    }
                    break;
                case "Unknown":
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.Srf_Unknown = 0;
                    }
                    else
                    {
                        _WeightData.Srf_Unknown = (Int16)row["Weight"];
                    }
                    break;
                case "Water":
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.Srf_Water = 0;
                    }
                    else
                    {
                        _WeightData.Srf_Water = (Int16)row["Weight"];
                    }
                    break;
                case "Wet":
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.Srf_Wet = 0;
                    }
                    else
                    {
                        _WeightData.Srf_Wet = (Int16)row["Weight"];
                    }
                    break;

            }
            // Runs after every Surface Condition row, so the last one read sets the name.
            _WeightData.Srf_GroupName = row["GroupName"].ToString();
        }

        /// <summary>
        /// Same scheme for Traffic Control, selecting one Trf_ field per GroupItem.
        /// </summary>
        private void Load_TrafficControl(DataRow row)
        {
            switch (row["GroupItem"].ToString())
            {
                case "None":
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.Trf_None = 0;
                    }
                    else
                    {
                        _WeightData.Trf_None = (Int16)row["Weight"];
                    }
                    break;
                case "Signal":
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.Trf_Signal = 0;
                    }
                    else
                    {
                        _WeightData.Trf_Signal = (Int16)row["Weight"];
                    }
                    break;
                case "Stop Sign":
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.Trf_Stop = 0;
                    }
                    else
                    {
                        _WeightData.Trf_Stop = (Int16)row["Weight"];
                    }
                    break;
                case "Stop Sign with Flashing Beacon":
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.Trf_Beacon = 0;
                    }
                    else
                    {
                        _WeightData.Trf_Beacon = (Int16)row["Weight"];
                    }
                    break;
                case "Uncoded & Errors":
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.Trf_Uncoded = 0;
                    }
                    else
                    {
                        _WeightData.Trf_Uncoded = (Int16)row["Weight"];
                    }
                    break;
                case "Yield Sign":
                    if (string.IsNullOrEmpty(row["Weight"].ToString()))
                    {
                        _WeightData.Trf_Yield = 0;
                    }
                    else
                    {
                        _WeightData.Trf_Yield = (Int16)row["Weight"];
                    }
                    break;
            }
            // Runs after every Traffic Control row, so the last one read sets the name.
            _WeightData.Trf_GroupName = row["GroupName"].ToString();
        }
        /// <summary>
        /// Resets the scheme to defaults by writing the struct directly, so no PropertyChanged
        /// events fire and DataChanged is untouched. Every weight becomes 0, every "at least" count
        /// 1, and each group name its constant.
        /// </summary>
        private void LoadDefault()
        {
            // Owner is not assigned anywhere in this method.
            _WeightData.WtID = 0;
            _WeightData.WtName = "";
            _WeightData.Shared = false;
            _WeightData.UserID = 0;
            // True here, whereas a loaded row with a null LastUsed gives false.
            _WeightData.LastUsed = true;

            _WeightData.K_GroupName = FATALITY;
            _WeightData.K_EaWt = 0;
            // Counts default to 1, matching what the loaders substitute for a DBNull count.
            _WeightData.K_AtLeastCount = 1;
            _WeightData.K_AtLeastWt = 0;

            _WeightData.A_GroupName = INJURY;
            _WeightData.A_EaWt = 0;
            _WeightData.A_AtLeastCount = 1;
            _WeightData.A_AtLeastWt = 0;

            _WeightData.B_EaWt = 0;
            _WeightData.B_AtLeastCount = 1;
            _WeightData.B_AtLeastWt = 0;

            _WeightData.C_EaWt = 0;
            _WeightData.C_AtLeastCount = 1;
            _WeightData.C_AtLeastWt = 0;

            _WeightData.NoVeh_GroupName = NUMBEROFVEHICLES;
            _WeightData.NoVeh_EaWt = 0;
            _WeightData.NoVeh_AtLeastCount = 1;
            _WeightData.NoVeh_AtLeastWt = 0;

            _WeightData.Lt_GroupName = LIGHTING;
            _WeightData.Lt_Day = 0;
            _WeightData.Lt_Dawn = 0;
            _WeightData.Lt_Dusk = 0;
            _WeightData.Lt_DarkLt = 0;
            _WeightData.Lt_DarkNotLt = 0;
            _WeightData.Lt_Other = 0;
            _WeightData.Lt_Unknown = 0;
            _WeightData.Lt_Uncoded = 0;

            _WeightData.Wthr_GroupName = WEATHER;
            _WeightData.Wthr_Clear = 0;
            _WeightData.Wthr_Cloud = 0;
            _WeightData.Wthr_Fog = 0;
            _WeightData.Wthr_Rain = 0;
            _WeightData.Wthr_Snow = 0;
            _WeightData.Wthr_Wind = 0;
            _WeightData.Wthr_Hail = 0;
            _WeightData.Wthr_BlwSnow = 0;
            _WeightData.Wthr_Dirt = 0;
            _WeightData.Wthr_Smoke = 0;
            _WeightData.Wthr_Unknown = 0;
            _WeightData.Wthr_Uncoded = 0;


            _WeightData.Srf_GroupName = SURFACECONDITION;
            _WeightData.Srf_Dry = 0;
            _WeightData.Srf_Wet = 0;
            _WeightData.Srf_Icy = 0;
            _WeightData.Srf_Snow = 0;
            _WeightData.Srf_Mud = 0;
            _WeightData.Srf_Slush = 0;
            _WeightData.Srf_Debris = 0;
            _WeightData.Srf_Water = 0;
            _WeightData.Srf_Sand = 0;
            _WeightData.Srf_Oil = 0;
            _WeightData.Srf_Other = 0;
            _WeightData.Srf_Unknown = 0;
            _WeightData.Srf_Uncoded = 0;


            _WeightData.Trf_GroupName = TRAFFICCONTROL;
            _WeightData.Trf_Signal = 0;
            _WeightData.Trf_Stop = 0;
            _WeightData.Trf_Beacon = 0;
            _WeightData.Trf_Yield = 0;
            _WeightData.Trf_None = 0;
            _WeightData.Trf_Uncoded = 0;

            _WeightData.CC_GroupName = CONTRIBUTINGCIRCUMSTANCE;
            _WeightData.NoContribCir = 0;



        }

        /// <summary>
        /// Persists the whole object through the data layer and stores the ID it returns. Within
        /// this class, EndEdit is its only caller.
        /// </summary>
        private void Save()
        {
            // Assigning through the property raises PropertyChanged("WtID") when the ID differs,
            // which also sets DataChanged. That is why the flag is cleared on the following line;
            // swapping the two lines would leave the object marked dirty right after saving.
            WtID = DAL.OMDAL.Weight.Save(this);
            _DataChanged = false;
        }

        #endregion


        #region INotifyPropertyChanged Members

        /// <summary>
        /// The field: target puts NonSerialized on the event's backing delegate field, so
        /// subscribers are not serialized along with the object.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Single place where notifications and dirty tracking meet. An override that does not call
        /// this base version would stop DataChanged from ever being set by the setters.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local means a subscriber removed on another thread between
            // the null check and the call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
            // Set whether or not anyone is subscribed, so dirty tracking works without any bound
            // view.
            _DataChanged = true;
        }

        #endregion


        #region INotifyPropertyChanged Members

        /// <summary>
        /// Explicit interface implementation that forwards to the public event, so handlers added
        /// through INotifyPropertyChanged land in the same delegate list as direct subscribers.
        /// </summary>
        event PropertyChangedEventHandler System.ComponentModel.INotifyPropertyChanged.PropertyChanged
        {
            add { PropertyChanged += value; }

            remove { PropertyChanged -= value; }
        }

        #endregion
          
        #region Begin - End - Cancel Edit Methods

        /// <summary>
        /// Takes a full copy of the struct as the undo point. A second call before CancelEdit or
        /// EndEdit is ignored, so the snapshot keeps the state from the first BeginEdit.
        /// </summary>
        public void BeginEdit()
        {
            if (!_inedit)
            {
                _UndoData = _WeightData;
                _inedit = true;
            }
        }

        /// <summary>
        /// Restores the snapshot as one struct copy. No PropertyChanged events are raised, so bound
        /// views do not refresh by themselves, and DataChanged keeps its current value.
        /// </summary>
        public void CancelEdit()
        {
            if (_inedit)
            {
                // Strings in the struct are copied as references, but since strings cannot be
                // changed in place, the restored values match the snapshot exactly.
                _WeightData = _UndoData;
                _inedit = false;
            }
        }

        /// <summary>
        /// Saves and leaves edit mode. If BeginEdit was never called, nothing is saved. If Save
        /// throws, the lines after it do not run, so the object stays in edit mode with its
        /// snapshot and CancelEdit can still roll back.
        /// </summary>
        public void EndEdit()
        {
            if (_inedit)
            {
                Save();
                // Replaces the snapshot with a default struct, with null strings and zero numbers;
                // it is not read again until the next BeginEdit overwrites it.
                _UndoData = new WeightData();
                _inedit = false;
            }
        }

        #endregion
    }
}
