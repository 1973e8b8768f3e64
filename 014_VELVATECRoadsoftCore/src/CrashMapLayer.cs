using System;
using System.Diagnostics;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using LorlaRel.RENNORIX;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Crash layer that hides crashes with Animal=1 unless the saved user preference shows them.
    /// The animal rule is combined with any active filter.
    /// </summary>
    public class CrashMapLayer : BuiltinMapLayer
    {
        private bool _AnimalCrashesVisible;
        private UserSettings _CoreUserSettings;

        public event EventHandler SMSInterfaceRequested;
        private void OnSMSInterfaceRequested()
        {
            var handler = SMSInterfaceRequested;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The setting for if crashes with Animal=1 are visible (true) or hidden (false) by default. This will always override any other filters. 
        /// Resetting this updates the viewer.
        /// </summary>
        public bool AnimalCrashesVisible
        {
            [DebuggerStepThrough]
            get { return _AnimalCrashesVisible; }
            set
            {
                // Same-value sets are ignored, so the settings file is only saved on a real
                // change.
                if (_AnimalCrashesVisible != value)
                {
                    _AnimalCrashesVisible = value;
                    OnPropertyChanged("AnimalCrashesVisible");
                    // Refiltering happens before the save, so a failing save still leaves the map
                    // showing the new state.
                    ApplyFilter();
                    if (_CoreUserSettings != null)
                    {
                        _CoreUserSettings.AnimalCrashesVisible = _AnimalCrashesVisible;
                        _CoreUserSettings.Save();
                    }
                }
            }
        }

        protected override string CopyUserFeaturesMergeSQL
        {
            get
            {
                // A NULL Animal or CrashType on either side counts as a mismatch. The GretInjSev
                // ISNULL defaults differ on each side, so a NULL on both sides still counts as
                // a mismatch and the row is rewritten. For example, ISNULL(Target.GretInjSev,99)=99
                // against ISNULL(Source.GretInjSev,0)=0. Rows are only inserted or updated, never
                // deleted.
                return @"MERGE {0} AS Target USING {1} AS Source ON Target.UID=Source.UID
WHEN MATCHED AND (Target.ID<>Source.ID OR Target.Animal IS NULL OR Source.Animal IS NULL OR Target.Animal<>Source.Animal
                  OR Target.CrashType IS NULL OR Source.CrashType IS NULL OR Target.CrashType<>Source.CrashType OR ISNULL(Target.GretInjSev,99)<>ISNULL(Source.GretInjSev,0))
   THEN UPDATE SET Target.ID=Source.ID, Target.Label=Source.Label, Target.Animal=Source.Animal, Target.CrashType=Source.CrashType, Target.GretInjSev=Source.GretInjSev
WHEN NOT MATCHED BY TARGET
   THEN INSERT (UID, ID, Label, Animal, CrashType, GretInjSev) VALUES (Source.UID, Source.ID, Source.Label, Source.Animal, Source.CrashType, Source.GretInjSev);";


            }
        }

        public override string CustomSelectionInfoMenuItemText
        {
            get
            {
                return "View UD-10 for Highlighted Crash";
            }
        }

        public CrashMapLayer(string ttkLayerName, int viewLayerID)
            : base(RoadsoftLayerType.Crash, ttkLayerName, viewLayerID)
        {
            try
            {
                // If loading throws, _CoreUserSettings stays null. Animal crashes then stay hidden
                // (the bool default), and later toggles are not saved.
                _CoreUserSettings = UserSettings.Load();  // caching the setting isolates RS.VW hits by not having to load the settings at every update/filter-apply
                _AnimalCrashesVisible = _CoreUserSettings.AnimalCrashesVisible;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Loading Core User Settings;: " + ex.ToHumanReadableString(), typeof(CrashMapLayer).Name);
            }
        }
        public override void ApplyFilter(bool skipUpdateViewer)
        {
            // With animals visible, the normal filter logic applies unchanged.
            if (_AnimalCrashesVisible)
            {
                base.ApplyFilter(skipUpdateViewer);
                return;
            }

            // A FilterBuilder ID of 0 means no active filter, so only the animal exclusion
            // applies. Otherwise rows must also be Filtered=1. NULL Animal counts as not an animal
            // crash.
            if (FilterBuilder == null || FilterBuilder.ID == 0)
            {
                ScopeFilter = "(Animal<>1 OR Animal IS NULL)";
            }
            else
            {
                ScopeFilter = "Filtered=1 AND (Animal<>1 OR Animal IS NULL)";
                FilterID = FilterBuilder.ID;
            }
            if (!skipUpdateViewer && IsOpen && GetShallowDRAROVELLayer() != null) Update();
        }

        //A filter was removed, and this doesn't work with the animals
        public override void ClearFilter(bool skipUpdateViewer)
        {
            // The base clear runs hushed and without a viewer update. The filter change is then
            // raised once, and the animal exclusion is put back before redrawing.
            using (new HushHelper(FilterIDHushSync))
            {
                base.ClearFilter(true);
            }
            OnFilterChanged();
            ApplyFilter(skipUpdateViewer);
            // This runs even when skipUpdateViewer is true.
            Update();
        }



        public override void CreateUserFeatureTable(int userID)
        {
            string tableName = UserFeatureTableNameForUserID(userID);
            // The Animal, CrashType and GretInjSev columns must match the ones the MERGE statement
            // copies.
            string sql = "CREATE TABLE " + tableName +
                " (UID int NOT NULL PRIMARY KEY, ID int NOT NULL, Label varchar(254), UserLabel varchar(254), Filtered bit NOT NULL DEFAULT 0, CondVis int, LegendValue decimal(8,3), Selected bit, " +
                "Animal bit, CrashType int, GretInjSev int)";
            // The "RSUser." schema prefix is stripped so the index name is a plain identifier.
            string idxSql = "CREATE INDEX ix_" + tableName.Replace("RSUser.", string.Empty) + "_ID ON " + tableName + " (ID ASC);";
            DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, sql + Environment.NewLine + idxSql);
        }

        public override void OpenLayer()
        {
            base.OpenLayer();
            // The base open does not know the animal rule, so the exclusion is applied here
            // without a redraw.
            if(!_AnimalCrashesVisible)
                ApplyFilter(true);
        }

        public void ShowSMSInterface()
        {
            OnSMSInterfaceRequested();
        }
    }
}
