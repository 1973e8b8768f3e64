/*
 * Holds the crash selected in the crash module and tells listeners when it changes. Assigning a
 * different crash to CurrentCrashData raises CurrentFeatureIDChanged, then CrashSelectionChanged,
 * then PropertyChanged. Assigning the crash already held raises none of them. CurrentFeatureID
 * reads the held crash's ID, so it throws when nothing is selected, and callers test HasSelection
 * first. FeaturesIDfromUIDs turns map UIDs into crash IDs with one parameterized query.
 */
using System;
using System.ComponentModel;

using DALRINOR.Roadsoft.Shared.PCL;

using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Crash.OM;

namespace VELVATEC.Roadsoft.Crash
{
    public partial class CrashDataManager : IModuleDataManager, INotifyPropertyChanged
    {
        public static readonly string UNCODED = "Uncoded";
        public static readonly string UNCODEDANDERR = "Uncoded & Errors";

        internal const string NO_CRASH_SELECTED = "No Crash Selected";

        /// <summary>
        /// A null crash starts with no selection. A non-null one goes through the setter, but no
        /// handler can be subscribed yet.
        /// </summary>
        public CrashDataManager(Crash.OM.Crash crash)
        {
            CurrentCrashData = crash;
        }

        public bool AllowManySelections {
            get { return true; }
        }

        private Crash.OM.Crash _CurrentCrashData = null;
        public Crash.OM.Crash CurrentCrashData {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _CurrentCrashData; }
            set
            {
                if (_CurrentCrashData != value) {
                    _CurrentCrashData = value;
                    OnCrashSelectionChanged();
                    OnPropertyChanged("CurrentCrashData");
                }
            }
        }

        #region IModuleDataManager Members

        public event EventHandler CrashSelectionChanged;
        public event EventHandler CurrentFeatureIDChanged;
        /// <summary>
        /// Feature-ID listeners run before selection listeners. Each delegate is copied to a local
        /// so that an unsubscribe between the null check and the call cannot leave it null.
        /// </summary>
        private void OnCrashSelectionChanged()
        {
            EventHandler eventHandler = CurrentFeatureIDChanged;
            if (eventHandler != null)
                eventHandler(this, EventArgs.Empty);
            eventHandler = CrashSelectionChanged;
            if (eventHandler != null)
                eventHandler(this, EventArgs.Empty);
        }

        public RoadsoftModuleType ModuleType {
            get { return RoadsoftModuleType.Crash; }
        }

        /// <summary>
        /// The ID of the selected crash; check HasSelection first.
        /// </summary>
        public int CurrentFeatureID {
            get { return CurrentCrashData.ID; }
        }

        public bool HasSelection() {
            return _CurrentCrashData != null;
        }

        /// <summary>
        /// The crash IDs of the crash layer's map UIDs, in the column ID.
        /// </summary>
        public System.Data.DataTable FeaturesIDfromUIDs(System.Collections.Generic.IEnumerable<int> UIDs) {
            // args holds a name and then a value for each UID, matching the @uidN placeholders.
            // For example, UIDs {7, 9} give IN (@uid0,@uid1) with args @uid0, 7, @uid1, 9.
            var args = new System.Collections.Generic.List<object>();
            var names = new System.Collections.Generic.List<string>();
            foreach (int uid in UIDs) {
                names.Add("@uid" + names.Count);
                args.Add(names[names.Count - 1]);
                args.Add(uid);
            }
            string sql = "SELECT fea.ID AS 'ID' FROM RSUser.TTK_Crash_FEA fea WHERE fea.UID IN (" +
                (names.Count == 0 ? "NULL" : string.Join(",", names)) + ")";
            return DALRINOR.Common.DB.PCL.DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, args.ToArray());
        }

        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Applies to the event's backing field, so subscribers are left out if the object is
        /// serialized.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
