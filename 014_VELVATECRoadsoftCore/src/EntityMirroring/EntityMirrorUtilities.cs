/*
 * Provides helpers for the entity-mirroring module: a map from linear reference kinds to shape
 * type codes, string cleanup for building short export column names, an editor that connects
 * dock-parent form events to the module manager, and a report manager that builds the report
 * engine and shows the print-screen report. GetAbbreviatedName runs the StringExtensions cleanup
 * on a field's group and description, then assembles an abbreviation and records it in a list the
 * caller passes back in on later calls. ModuleEntityEditor subscribes to eight form events in its
 * constructor and detaches them only in Dispose. ModuleReportManager rebuilds the report engine
 * each time the print-screen report is requested.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.View.Core;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using VELVATEC.Roadsoft.Core.Reports;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Forms;
using VELVATEC.Roadsoft.Shared.Forms.EntityMirroring;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    public static class LinearReferenceTypeExtensions
    {
        /// <summary>
        /// Point references map to 2, full, partial and sub segments all map to 4, and areas map to
        /// 5; any other enum value throws ArgumentOutOfRangeException naming refType.
        /// </summary>
        public static int TatukShapeType(this LinearReferenceType refType)
        {
            switch (refType)
            {
                case LinearReferenceType.PointReference: return 2;
                case LinearReferenceType.FullSegment: case LinearReferenceType.PartialSegment: case LinearReferenceType.SubSegment: return 4;
                case LinearReferenceType.Area: return 5;
                default: throw new ArgumentOutOfRangeException("refType", refType, null);
            }
        }
    }

    public static class StringExtensions
    {

        /// <summary>
        /// Plain case-sensitive substring replacement, not whole-word matching, so a match can also
        /// fall at the end of a longer word, e.g. "Data Size" becomes "DatSize"; only all-lowercase
        /// and capitalized forms are removed, and "and " is replaced before "an " runs.
        /// </summary>
        public static string RemoveArticles(this string str)
        {
            str = str.Replace("a ", "");
            str = str.Replace("A ", "");
            str = str.Replace("the ", "");
            str = str.Replace("The ", "");
            str = str.Replace("and ", "");
            str = str.Replace("And ", "");
            str = str.Replace("an ", "");
            str = str.Replace("An ", "");
            str = str.Replace("of ", "");
            str = str.Replace("Of ", "");
            return str;
        }

        /// <summary>
        /// Keeps only ASCII digits and letters, '.', '_' and space, dropping every other character
        /// including accented letters; an empty string gives an empty result.
        /// </summary>
        public static string RemoveSpecialCharacters(this string str)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in str)
            {
                if (c >= '0' && c <= '9' || c >= 'A' && c <= 'Z' || c >= 'a' && c <= 'z' || c == '.' || c == '_' || c == ' ')
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// GetAbbreviatedName runs this before RemoveArticles, so "Pipe Diameter" becomes "Pipe
        /// dia" and "Sign Size" becomes "Sign Sz".
        /// </summary>
        public static string ReplaceKnownAbbreviations(this string str)
        {
            str = str.Replace("Diameter", "dia");
            str = str.Replace("diameter", "dia");
            str = str.Replace("Size", "Sz");
            str = str.Replace("size", "Sz");
            return str;
        }
    }

    public static class ModifyFields
    {
        /// <summary>
        /// Builds a column abbreviation: group-word initials, an underscore, then characters from
        /// the description words, using abbreviatedNames to keep results distinct and appending
        /// each new result to it, so the same list must be shared across all columns of one export.
        /// </summary>
        public static string GetAbbreviatedName(FilterField field, List<string> abbreviatedNames)
        {
            const int maxLength = 10;
            string myStr = field.DisplayGroup.RemoveSpecialCharacters().ReplaceKnownAbbreviations().RemoveArticles();
            string myStr2 = field.Description.RemoveSpecialCharacters()
                .ReplaceKnownAbbreviations()
                .RemoveArticles();
            var myStr_Arr = myStr.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            var myStr2_Arr = myStr2.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // The word count chooses the branch: with at most 9 words the description is spelled
            // out in part, otherwise only initials are used.
            int total = myStr_Arr.Length + myStr2_Arr.Length;
            List<string> name = new List<string>();
            string abbr = "";
            if (total <= (maxLength - 1))
            {
                foreach (var str in myStr_Arr)
                {
                    // Empty words from leading, trailing or doubled spaces left after the cleanup
                    // steps are dropped by Split, so str[0] always exists.
                    abbr += str[0];
                }
                // Group initials and underscore take one character per group word plus one, and
                // since total is at most 9 here this prefix is at most 10 long, so extraChars is
                // never negative.
                abbr += "_";
                int extraChars = maxLength - abbr.Length;
                int index = 0;
                // When the description letters fit in the remaining room they are all kept whole;
                // an empty description always lands here.
                if (extraChars >= string.Join("", myStr2_Arr).Length)
                {
                    foreach (var str in myStr2_Arr)
                    {
                        name.Add(str);
                    }
                }
                else
                {

                    // Takes letters round-robin, one per word per pass, until the room runs out.
                    // Example: prefix "CP_" leaves 7, description "Material Type" gives M,T then
                    // a,y then t,p then e, ending at "CP_MateTyp".
                    while (extraChars != 0)
                    {
                        for (int i = 0; i < myStr2_Arr.Length; i++)
                        {
                            var str = myStr2_Arr[i];
                            if (extraChars == 0) break;
                            if (name.Count <= i)
                                name.Add("");
                            // Words shorter than the current pass index are skipped, and they cost
                            // no room.
                            if (str.Length > index)
                            {
                                name[i] += str[index];
                                // Duplicate checking happens only when the last available
                                // character is placed, since only then is the full candidate
                                // known.
                                if (extraChars == 1)
                                {
                                    var tempAbbr = abbr + string.Join("", name);
                                    if (abbreviatedNames.Contains(tempAbbr))
                                    {
                                        int number = 1;
                                        while (abbreviatedNames.Contains(tempAbbr))
                                        {
                                            if (number > 9)
                                                throw new Exception("Failed to create unique abbreviations for export columns.");
                                            // Remove(index) drops the letter just added, so the
                                            // digit takes its place and the length stays the same:
                                            // a clash on "CP_MateTyp" tries "CP_Mat1Typ", then
                                            // "CP_Mat2Typ", up to 9 before throwing.
                                            name[i] = name[i].Remove(index);
                                            name[i] = name[i] + number;
                                            tempAbbr = abbr + string.Join("", name);
                                            number++;
                                        }
                                    }

                                }
                                extraChars -= 1;
                            }

                        }
                        index++;
                    }
                }
            }
            else
            {
                // Branch for more than 9 words: initials only, with no duplicate check.
                foreach (var str in myStr_Arr)
                {
                    abbr += str[0];
                }
                abbr += "_";
                foreach (var str in myStr2_Arr)
                {
                    abbr += str[0];
                    // The length is checked only after each description initial, so the loop stops
                    // once the abbreviation is exactly 10 long.
                    if (abbr.Length == maxLength)
                        break;

                }

            }
            // name is still empty in the initials-only branch, so this adds nothing there.
            abbr += string.Join("", name);
            abbreviatedNames.Add(abbr);
            return abbr;
        }
    }

    /// <summary>
    /// Connects the dock parent's edit, delete, save, lookup, multi-edit and reminder requests to
    /// the module and data managers; each handler except the two lookup editors catches exceptions
    /// and shows them to the user.
    /// </summary>
    public class ModuleEntityEditor<T> : IDisposable where T : MirrorableShapeBaseModel<T>, new()
    {
        private readonly EntityMirrorModuleDockParentForm _DockParent;
        private readonly EntityMirrorRoadsoftModuleManager<T> _Manager;
        private readonly EntityMirrorRoadsoftDataManager<T> _DataManager;

        public ModuleEntityEditor(EntityMirrorModuleDockParentForm dockParent, EntityMirrorRoadsoftModuleManager<T> manager, EntityMirrorRoadsoftDataManager<T> dataManager)
        {
            _DockParent = dockParent;
            _Manager = manager;
            _DataManager = dataManager;

            dockParent.EditLocationRequested += AssetContent_EditLocationRequested;
            dockParent.DeleteLocationRequested += AssetContent_DeleteLocationRequested;
            dockParent.AssetSaved += ModuleDockParent_AssetSaved;
            dockParent.CustomEditorTypeRequested += _ModuleDockParent_CustomEditorTypeRequested;
            dockParent.LookupEditRequested += Module_LookupEditRequested;
            dockParent.CustomFieldLookupEditRequested += Content_CustomFieldLookupEditRequested;
            dockParent.MultiEditRequested += AssetContent_MultiEditRequested;
            dockParent.AddReminderRequested += AssetContent_AddReminderRequested;
        }

        /// <summary>
        /// Detaches exactly the eight handlers attached in the constructor, so the form no longer
        /// keeps this editor alive.
        /// </summary>
        public void Dispose()
        {
            _DockParent.EditLocationRequested -= AssetContent_EditLocationRequested;
            _DockParent.DeleteLocationRequested -= AssetContent_DeleteLocationRequested;
            _DockParent.AssetSaved -= ModuleDockParent_AssetSaved;
            _DockParent.CustomEditorTypeRequested -= _ModuleDockParent_CustomEditorTypeRequested;
            _DockParent.LookupEditRequested -= Module_LookupEditRequested;
            _DockParent.CustomFieldLookupEditRequested -= Content_CustomFieldLookupEditRequested;
            _DockParent.MultiEditRequested -= AssetContent_MultiEditRequested;
            _DockParent.AddReminderRequested -= AssetContent_AddReminderRequested;
        }

        /// <summary>
        /// Opens the multi-edit form on a collection built from the shape set and the session ID;
        /// only when the form returns true are the edits copied onto the map selection, and then
        /// the current selection is passed to Revert, saved, and the map layer is refreshed, in
        /// that order.
        /// </summary>
        private void AssetContent_MultiEditRequested(object sender, EventArgs e)
        {
            try
            {
                MultiEditableShapeCollection<T> collection = new MultiEditableShapeCollection<T>(_Manager.ShapeDBSet,
                    CoreUtils.GlobalUserInfo.SessionID);
                if (MultiEditForm<T>.Edit(collection, _Manager.ModuleSettings, Module_LookupEditRequested,
                    Content_CustomFieldLookupEditRequested))
                {
                    if (_Manager.ModuleSelectionManager.Selection.MapSelection != null)
                    {
                        foreach (var comb in _Manager.ModuleSelectionManager.Selection.MapSelection)
                        {
                            foreach (var selectionShape in comb.Value)
                            {
                                // Matches by ID, so selected map shapes with no counterpart in the
                                // edited collection stay unchanged.
                                var potentialMatches = collection.Selections.FirstOrDefault(arg => arg.ID == ((T)selectionShape).ID);
                                if (potentialMatches != null)
                                {
                                    _Manager.ShapeDBSet.CopyTo(potentialMatches, (T)selectionShape);
                                }
                            }
                        }
                    }
                    _Manager.ShapeDBSet.Revert(_Manager.CurrentModuleSelection);
                    _Manager.CurrentModuleSelection.Save();
                    _Manager.CurrentMapLayer.DataUpdated();
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

        private void AssetContent_AddReminderRequested(object sender, EventArgs e)
        {
            try
            {
                // A null or empty map selection means there is nothing to attach a reminder to;
                // otherwise the ID of the first selected key is used.
                var comb = _Manager.ModuleSelectionManager.Selection.MapSelection;
                if (comb == null || comb.Count == 0) return;
                var key = comb.FirstOrDefault().Key.ID;
                using (ReminderAddForm rsriDlg = new ReminderAddForm(_Manager.RSLayerType, key))
                {
                    rsriDlg.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

        private void Content_CustomFieldLookupEditRequested(object sender, CustomFieldForeignEntityEditEventArgs e)
        {
            var lookup = (IEnhancedLookup<EnhancedLookupValue>)e.Lookup;
            // The lookup list is refreshed before the editor opens, so it works with current
            // values.
            _Manager.DBSet.LookupManager.RefreshLookupList();
            EnhancedLookupTableEditForm.EditLookup(_Manager.ModuleType, lookup, CoreUtils.GlobalUserInfo[_Manager.ModuleType], _DockParent.GetCurrentValuesForLookup(lookup));
        }

        private void Module_LookupEditRequested(object sender, LookupEditEventArgs e)
        {
            try
            {
                // The lookup comes from the property's own value when it is an
                // EnhancedLookupValue, otherwise from the sibling property named by the
                // attribute's ValuesPropertyName; any other case throws NotImplementedException,
                // which the catch below displays.
                var val = e.PropertyInfo.GetValue(e.TargetInstance);
                var attr = e.PropertyInfo.GetCustomAttribute<LookupPropertyAttribute>();
                IEnhancedLookup<EnhancedLookupValue> lookup;
                var checkEditLookup = val as EnhancedLookupValue;
                if (checkEditLookup != null)
                    lookup = checkEditLookup.Values;
                else if (!attr.ValuesPropertyName.IsNullOrEmpty())
                {
                    var foreignVal = e.TargetInstance.GetType().GetRuntimeProperty(attr.ValuesPropertyName).GetValue(e.TargetInstance);
                    if (foreignVal is IEnhancedLookup)
                        lookup = (IEnhancedLookup<EnhancedLookupValue>)foreignVal;
                    else throw new NotImplementedException();

                }
                else throw new NotImplementedException();

                EnhancedLookupTableEditForm.EditLookup(_Manager.Lookups.ModuleType, lookup, CoreUtils.GlobalUserInfo[_Manager.ModuleType], _DockParent.GetCurrentValuesForLookup(lookup));
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

        private void EditEntity(Type foreignType, ModelEditorAttribute editor, CustomEditorEventArgs args)
        {
            // Default means no custom editor and does nothing; only the
            // multiple-map-associated-assets editor is handled, and other values throw.
            switch (editor.Editor)
            {
                case ModelEditorAttribute.EditorType.Default:
                    break;
                case ModelEditorAttribute.EditorType.MultipleMapAssociatedAssets:
                    ShowMapAssociationEditor(foreignType, args.EditEntity, args.Action, editor.CorrespondingProperty);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void ShowMapAssociationEditor(Type foreignType, IDatabaseEntity editEntity, CustomEditorEventArgs.EditAction action, string editorCorrespondingProperty)
        {
            _Manager.DBSet.EntityInitializer.RelationshipResolvers.First(rel => rel.ForeignInitializer.Type == foreignType);
            var foreignProperty = foreignType.GetRuntimeProperty(editorCorrespondingProperty);
            var foreignEntityBaseObjectType = RelationshipResolver.GetForeignType(foreignType, foreignProperty);

            // Reflection picks the three-parameter generic overload and closes it over the foreign
            // entity type, because TAssociation is known only at runtime; Invoke returns once the
            // async method reaches its first await.
            GetType().GetRuntimeMethods().First(me => me.Name == "ShowMapAssociationEditor" && me.GetParameters().Length == 3)
                .MakeGenericMethod(foreignEntityBaseObjectType).Invoke(this, new object[] { editEntity, foreignProperty, action });
        }

        private async void ShowMapAssociationEditor<TAssociation>(IDatabaseEntity editEntity, PropertyInfo junctionPropertyInfo, CustomEditorEventArgs.EditAction action) where TAssociation : AssociatedAsset, new()
        {
            ObservableCollection<TAssociation> junction = (ObservableCollection<TAssociation>)junctionPropertyInfo.GetValue(editEntity);


            // For Add, the active module asset is linked first, unless a junction entry with its
            // AssetID already exists, so the editor opens with it already related.
            if (action == CustomEditorEventArgs.EditAction.Add)
            {
                if (_Manager.CurrentModuleSelection != null && !junction.Any(a => a.AssetID == _Manager.CurrentModuleSelection.ID)) // If there is an active asset & that asset is not already related
                {
                    var ids = new[] { _Manager.CurrentModuleSelection.ID };
                    _Manager.AddAssetAssociations(junction, editEntity, ids);
                }
            }
            var viewModel = new EntityMirrorMultipleMapAssociationViewModel<TAssociation>(editEntity, junction, _Manager.RSLayerType,
                Module_LookupEditRequested, _Manager.DBSet, Content_CustomFieldLookupEditRequested);
            await RoadsoftUIHelper.Helper.EditRelateableAssets(viewModel, _Manager.RSLayerType);
        }

        /// <summary>
        /// Forwards the foreign type, editor attribute and edit arguments unchanged to EditEntity.
        /// </summary>
        private void _ModuleDockParent_CustomEditorTypeRequested(object sender, CustomEditorTypeEventArgs e)
        {
            EditEntity(e.ForeignType, e.Editor, e.CustomEditorArgs);
        }

        /// <summary>
        /// Redraws the map layer after a save so the stored change shows on the map.
        /// </summary>
        private void ModuleDockParent_AssetSaved(object sender, EventArgs e)
        {
            _Manager.CurrentMapLayer.DataUpdated();
        }

        /// <summary>
        /// Deletion itself is done by the module manager, which receives the form and data manager.
        /// </summary>
        private void AssetContent_DeleteLocationRequested(object sender, EventArgs e)
        {
            try
            {
                _Manager.DeleteCurrentSelection(_DockParent, _DataManager);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

        /// <summary>
        /// The module manager does the location add or edit for the current selection; failures are
        /// only displayed.
        /// </summary>
        private void AssetContent_EditLocationRequested(object sender, EventArgs e)
        {
            try
            {
                _Manager.AddEditCurrentSelectionLocation();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }
    }

    /// <summary>
    /// Builds the report engine for one layer type from the module settings and shape set, and
    /// drives the print-screen report for the data manager's current feature.
    /// </summary>
    public class ModuleReportManager<T> where T : BaseModel<T>, IMirrorableShapeEntity, new()
    {
        private readonly EntityMirrorModuleSettings _Settings;
        private readonly RoadsoftShapeDBSet<T> _DBSet;
        private readonly RoadsoftLayerType _RSLayerType;
        private readonly EntityMirrorRoadsoftDataManager<T> _DataManager;

        public ModuleReportManager(RoadsoftLayerType layerType, EntityMirrorModuleSettings settings, RoadsoftShapeDBSet<T> dbSet, EntityMirrorRoadsoftDataManager<T> dataManager)
        {
            _RSLayerType = layerType;
            _DBSet = dbSet;
            _Settings = settings;
            _DataManager = dataManager;
        }

        internal EntityMirrorReportEngine<T> ReportEngine { get; private set; }

        public void InitializeReportEngine()
        {
#pragma warning disable 612
            EntityMirrorReportFormSettings reportSettings = (EntityMirrorReportFormSettings)_Settings.ReportFormSettings;
#pragma warning restore 612

            // The same subReports list goes to both AssembleReports and the print-screen report,
            // and the print-screen report is added to the assembled reports dictionary under its
            // own ReportInfo.
            var subReports = new List<ISubEntityReport>();
            var reports = Core.EntityMirroring.EntityMirrorRoadsoftShapeReportDesignExtensions.AssembleReports(_DBSet, _Settings, subReports);
            var printScreenReport = new PrintScreenReport<T>(_DBSet, _Settings, subReports);
            reports.Add(printScreenReport.ReportInfo, printScreenReport);

            // The engine's list is the user's saved reports for this layer type followed by every
            // assembled report whose ShowInReportEngine is true.
            var userReports = new List<ReportInfo>(Core.Reports.UserReportInfo.GetUserReportList(CoreUtils.GlobalUserInfo.ConnectionInfo, _RSLayerType, reports));
            userReports.AddRange(reports.Where(kvp => kvp.Value.ShowInReportEngine).Select(kv => kv.Key));

            ReportEngine = new EntityMirrorReportEngine<T>(_DBSet, _RSLayerType, reportSettings, reports, userReports, printScreenReport);
            // Any settings change in the engine is saved to the module settings immediately.
            ReportEngine.SettingsChanged += (sender, args) => { _Settings.Save(); };
        }

        public void ShowAssetPrintScreenReport(EntityMirrorModuleDockParentForm moduleDockParent)
        {
            // Rebuilds the engine on every call, so this method does not need an earlier
            // InitializeReportEngine call.
            InitializeReportEngine();
            bool hasData = false;
            using (LongProcessRunnerForm runner = new LongProcessRunnerForm(() =>
            {
                try
                {
                    // Runs inside the progress dialog; an exception is shown on the UI thread and
                    // leaves hasData false, so the "No data" message follows the error.
                    hasData = ReportEngine.GeneratePrintScreenReportData(_DataManager.CurrentFeatureID);
                }
                catch (Exception ex)
                {
                    moduleDockParent.DoOnUIThread(() => CommonUtils.DisplayException(ex, moduleDockParent), false);
                }
            }, "Generating report data..."))
            {
                // The wait cursor covers only the progress dialog, and it is reset again after the
                // viewer closes.
                moduleDockParent.Cursor = Cursors.WaitCursor;
                runner.ShowDialog(moduleDockParent);
                moduleDockParent.Cursor = Cursors.Default;
            }
            if (!hasData)
            {
                MessageBox.Show(moduleDockParent, "No data available for printscreen.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            var info = ReportEngine.PrintScreenReport.ReportInfo;

            // Targets the print-screen report by its ID, title and override ID before the viewer
            // opens.
            var options = new ReportEngineOptions(info.ID, info.Title, false, info.OverrideID, true, true);
            ReportEngine.Options = options;

            using (ReportEngineReportViewerForm form = new ReportEngineReportViewerForm(ReportEngine))
            {
                form.ShowDialog(moduleDockParent);
            }
            moduleDockParent.Cursor = Cursors.Default;
        }
    }
}
