/*
 * Hosts the project planner window: a plan-order form docked at the top and, below it, a segment
 * grid and a map. The lower layout comes from a saved dock layout or a default one, and all forms
 * share the PlannerDataManager and ViewManager passed to the constructor. The Shown handler builds
 * the layout and fills in the title, the subtype list and the year totals. After that, the subtype
 * list, the settings dialog and the data manager's events decide which plan is current and whether
 * the group is marked modified. Every save of the planner group first checks that the strategy's
 * filter is shared, and closing offers to save and then stores the dock layout as XML in user
 * settings. The public methods render project and condition map images into timestamped temp
 * folders while a progress dialog runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Reflection;

using WeifenLuo.WinFormsUI.Docking;

using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Extensions;
using DALRINOR.DockPanelSuite;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Entity.Storage.TSQL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.Shared;

using VELVATEC.Roadsoft.Road.OM.Strategy;
using VELVATEC.Roadsoft.Road.Controls;
using VELVATEC.Roadsoft.Road.Properties;

namespace VELVATEC.Roadsoft.Road {
    /// <summary>
    /// Docking host for the planner. The three child forms live in nullable fields that the
    /// properties below fill on first read, so setting a property to null and reading it again
    /// yields a fresh form.
    /// </summary>
    public class PlannerDesignDockParent : RSLDCBaseForm {
        /// <summary>
        /// Shared with every child form. Its Planner, CurrentPlan and UserSettings are the state
        /// that all handlers in this form read and change.
        /// </summary>
        PlannerDataManager _PlannerDataManager;
        /// <summary>
        /// Only passed on to the map form and used to find the road map layer for the settings
        /// dialog.
        /// </summary>
        ViewManager _ViewManager;

        PlannerSegmentGridForm _SegmentForm;
        PlannerMapForm _MapForm;
        PlannerPlanOrderForm _PlanOrderForm;

        /// <summary>
        /// Title prefix. PopulateFormData appends the plan name and a strategy or filter suffix.
        /// </summary>
        private const string PROJECT_PLANNER = "Project Planner:  ";
        /// <summary>
        /// Button captions. The button shows BUDGET while PlannerDisplayBudget is true and
        /// LANEMILES otherwise.
        /// </summary>
        private const string BUDGET = "Budget ($)";
        private const string LANEMILES = "Lane Miles";
        private const string AREAMILES = "Area Miles";

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStrip _ToolStrip;
        private System.Windows.Forms.ToolStripButton _SaveButton;
        private System.Windows.Forms.ToolStripButton _EditButton;
        private System.Windows.Forms.ToolStripSeparator _ToolStripSeparator1;
        private System.Windows.Forms.ToolStripButton _ReportButton;
        private WeifenLuo.WinFormsUI.Docking.DockPanel _DockPanel;
        private System.Windows.Forms.ContextMenuStrip _EditContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem _EditSettingsToolStripMenuItem;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private WeifenLuo.WinFormsUI.Docking.DockPanel _PlanDockPanel;
        private System.Windows.Forms.ComboBox _SubtypeComboBox;
        private System.Windows.Forms.Label _PavementLabel;
        private System.Windows.Forms.ToolStripMenuItem _EditPlanNameMemoToolStripMenuItem;
        private System.Windows.Forms.Button _LaneMilesBudgetButton;
        private System.Windows.Forms.ToolTip _ToolTip;
        private System.Windows.Forms.ToolStripMenuItem _SaveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.Label _YearTotalLabel;
        private System.Windows.Forms.Label _YearTypeTotalLabel;

        /// <summary>
        /// The data manager is read at once for its StrategyID and events. Child forms are not
        /// built here; that waits for the Shown handler.
        /// </summary>
        public PlannerDesignDockParent(ViewManager viewManager, PlannerDataManager dataManager) {
            InitializeComponent();
            ThemeUtils.SetDockPanelGlobalTheme(this);

            this._LaneMilesBudgetButton.Image = Resources.cog;

            this._SaveButton.Image = Shared.Properties.Resources.disk;
            this._EditButton.Image = Resources.Application_edit;
            this._ReportButton.Image = Shared.Properties.Resources.report;

            // When the form is taller than the working area of its screen, it shrinks to 95% of
            // that area. For example, a form 1000 high on a 900-high working area becomes 855.
            int screenHeight = Screen.GetWorkingArea(this).Height;
            if (this.Height > screenHeight) {
                this.Height = Convert.ToInt32(screenHeight * 0.95);
            }

            // The same rule applies to width, checked on its own, so only the dimension that
            // overflows changes.
            int screenWidth = Screen.GetWorkingArea(this).Width;
            if (this.Width > screenWidth) {
                this.Width = Convert.ToInt32(screenWidth * 0.95);
            }

            // Any failure in the theme or event setup is shown to the user, and construction
            // continues.
            try {
                //set up the new dockpanel theme/floatwindow factory
                this._DockPanel.Theme.Extender.FloatWindowFactory = new CustomFloatWindowFactory();

                //in passed data set reference
                this._PlannerDataManager = dataManager;

                //in the viewManager
                this._ViewManager = viewManager;

                //change edit settings button to view settings if this is strategy read only
                if (_PlannerDataManager.Planner.StrategyID > 0) {
                    // A strategy ID above zero opens EditSettings read-only, so the menu item is
                    // relabelled for viewing.
                    this._EditSettingsToolStripMenuItem.Text = "View Settings";
                    this._EditSettingsToolStripMenuItem.ToolTipText = "View settings for the strategy planner";
                }

                // SaveNeeded marks the group modified, SaveCalled runs the normal save path, and
                // CurrentPlanChanged refreshes the year totals.
                _PlannerDataManager.SaveNeeded += _PlannerDataManager_SaveNeeded;
                _PlannerDataManager.SaveCalled += _PlannerDataManager_SaveCalled;
                _PlannerDataManager.CurrentPlanChanged += _PlannerDataManager_CurrentPlanChanged;
            } catch (Exception exception) {
                CommonUtils.DisplayException(exception, this);
            }
        }

        /// <summary>
        /// Reading creates the map form on first use with both managers. The setter only swaps the
        /// reference and never disposes the old form, so callers dispose first, as
        /// ApplyDefaultDockPanelState and Dispose do.
        /// </summary>
        public PlannerMapForm MapForm {
            get {
                if (this._MapForm == null) {
                    this._MapForm = new PlannerMapForm(this._ViewManager, this._PlannerDataManager);
                }

                return this._MapForm;
            }
            set {
                if (this._MapForm != value) {
                    this._MapForm = value;
                }
            }
        }

        /// <summary>
        /// Same lazy pattern for the plan-order form, which needs only the data manager. The Shown
        /// handler disposes and nulls it to get a fresh one.
        /// </summary>
        private PlannerPlanOrderForm PlanOrderForm {
            get {
                if (this._PlanOrderForm == null) {
                    this._PlanOrderForm = new PlannerPlanOrderForm(this._PlannerDataManager);
                }

                return this._PlanOrderForm;
            }
            set {
                if (this._PlanOrderForm != value) {
                    this._PlanOrderForm = value;
                }
            }
        }

        /// <summary>
        /// Same lazy pattern for the segment grid. The dock-layout callback returns this property,
        /// so a restored layout gets a live form.
        /// </summary>
        private PlannerSegmentGridForm SegmentForm {
            get {
                if (this._SegmentForm == null) {
                    this._SegmentForm = new PlannerSegmentGridForm(this._PlannerDataManager);
                }

                return this._SegmentForm;
            }
            set {
                if (this._SegmentForm != value) {
                    this._SegmentForm = value;
                }
            }
        }

        /// <summary>
        /// Opens the edit menu (settings, name/memo, save as) at the pointer's screen position
        /// rather than under the button.
        /// </summary>
        private void _EditButton_Click(object sender, EventArgs e) {
            _EditContextMenuStrip.Show(Cursor.Position);
        }

        /// <summary>
        /// Passing true lets the save dialog change the group's name and memo. Save As and Save
        /// pass false.
        /// </summary>
        private void _EditPlanNameMemoToolStripMenuItem_Click(object sender, EventArgs e) {
            SaveAs(true);
        }

        private void _EditSettingsToolStripMenuItem_Click(object sender, EventArgs e) {
            this.EditSettings();
        }

        /// <summary>
        /// Flips the display mode and the caption together, then saves user settings at once. The
        /// choice therefore persists even if the planner is closed without saving.
        /// </summary>
        private void _LaneMilesBudgetButton_Click(object sender, EventArgs e) {
            if (this._PlannerDataManager.UserSettings.PlannerDisplayBudget) {
                this._LaneMilesBudgetButton.Text = LANEMILES;
                this._PlannerDataManager.UserSettings.PlannerDisplayBudget = false;
            } else {
                this._LaneMilesBudgetButton.Text = BUDGET;
                this._PlannerDataManager.UserSettings.PlannerDisplayBudget = true;
            }

            this._PlannerDataManager.UserSettings.Save();
        }

        private void _ReportButton_Click(object sender, EventArgs e) {
            try {
                // The report dialog gets the same data manager, so it works from the planner as it
                // is held in memory.
                using (StrategyDesignReportForm strategyDesignReportForm = new StrategyDesignReportForm(_PlannerDataManager)) {
                    strategyDesignReportForm.ShowDialog(this);
                }
            } catch (Exception exception) {
                CommonUtils.DisplayException(exception, this);
            }
        }

        /// <summary>
        /// Keeps the year totals in step with whichever plan the data manager makes current.
        /// </summary>
        private void _PlannerDataManager_CurrentPlanChanged(object sender, EventArgs e) {
            UpdateLabels();
        }

        /// <summary>
        /// Lets anything raising SaveCalled on the data manager run the same save path as the
        /// toolbar button.
        /// </summary>
        private void _PlannerDataManager_SaveCalled(object sender, EventArgs e) {
            this.Save();
        }

        /// <summary>
        /// The Modified flag set here drives the bold red save button and the prompt shown on
        /// closing.
        /// </summary>
        private void _PlannerDataManager_SaveNeeded(object sender, EventArgs e) {
            _PlannerDataManager.Planner.Modified = true;
            ToggleUnsavedChangesIndication();
            UpdateLabels();
        }

        private void _SaveButton_Click(object sender, EventArgs e) {
            this.Save();
        }

        private void PlannerDesignDockParent_Load(object sender, EventArgs e) {

        }

        /// <summary>
        /// Runs once the window is on screen. The plan-order form is rebuilt first, then the stored
        /// size and position are applied, then the dock layout, and last the form data, which reads
        /// CurrentPlan.
        /// </summary>
        private void PlannerDesignDockParent_Shown(object sender, EventArgs e) {
            try {
                // set cursor to wait cursor
                Cursor.Current = Cursors.WaitCursor;

                // Disposing before nulling matters because the setter only drops the reference;
                // without this, the previous plan-order form would stay alive.
                if (this._PlanOrderForm != null) {
                    this._PlanOrderForm.Dispose();
                }

                this.PlanOrderForm = null; // Force recreation of the form

                // The plan-order form goes into the upper dock panel as a document. That panel
                // does not allow end-user docking, and only the lower panel's layout is saved on
                // closing.
                this.PlanOrderForm.Show(this._PlanDockPanel, DockState.Document);

                //creates listener that triggers when user changes form state, ie size, position, etc
                if (_PlannerDataManager.UserSettings.PlannerFormState == null) {
                    // On first run no state is stored, so a new FormState for this form is kept in
                    // settings. Later runs bind the stored state to this form and apply it before
                    // the dock layout loads.
                    _PlannerDataManager.UserSettings.PlannerFormState = new FormState(this);
                } else {
                    _PlannerDataManager.UserSettings.PlannerFormState.BindTo(this);
                    _PlannerDataManager.UserSettings.PlannerFormState.Apply(null);
                }

                this.ApplySavedDockPanelState();
                this.PopulateFormData();

                //FreezeDebug
                CheckSystemEventsHandlersForFreeze();


            } catch (Exception exception) {
                // Any failure, including an exception thrown by the handler check, is shown to the
                // user; the finally block still resets the cursor.
                CommonUtils.DisplayException(exception, this);

            } finally {
                //set cursor back to default
                Cursor.Current = Cursors.Default;

            }
        }

        /// <summary>
        /// Walks the private handler table of Microsoft.Win32.SystemEvents by reflection. It lists
        /// every handler whose Windows Forms synchronization context points at a live thread with a
        /// managed ID other than 1, and shows them in one warning box. It relies on the private
        /// fields _handlers, _syncContext, destinationThreadRef and _delegate. If one is missing,
        /// GetField returns null, the next call throws, and the Shown handler catches and displays
        /// the exception.
        /// </summary>
        private void CheckSystemEventsHandlersForFreeze() {
            // Access the private field directly
            Type systemEventsType = typeof(Microsoft.Win32.SystemEvents);
            FieldInfo handlersField = systemEventsType.GetField("_handlers", BindingFlags.Static | BindingFlags.NonPublic);

            //The _handlers are a dictionary so we need to look for the values within the dictionary property

            object getDictionaryField = handlersField.GetValue(null);
            // The table is a dictionary keyed by event. Only its Values are needed, each a list of
            // handler entries.
            var _handlersValues = getDictionaryField.GetType().GetProperty("Values").GetValue(getDictionaryField);

            StringBuilder sb = new StringBuilder();
            // ToArray snapshots each collection before it is iterated, so the loops run over fixed
            // copies.
            foreach (IEnumerable list in (_handlersValues as IEnumerable).OfType<IEnumerable>().ToArray()) {

                foreach (object obj in list.OfType<object>().ToArray()) {

                    //Retrieve the syncContext field from the containter target
                    var syncContext = obj.GetType().GetField("_syncContext", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obj);

                    if (syncContext == null) {
                        // An entry with no synchronization context stops the whole check with this
                        // exception.
                        throw new Exception("syncContext missing");
                    }

                    // Handlers with any other context type, or whose destination thread has been
                    // collected, are not reported.
                    if (syncContext is WindowsFormsSynchronizationContext) {
                        //Retrieve the destinationThreadRef field from the syncContext object
                        var destinationThreadRef = (WeakReference)syncContext.GetType().GetField("destinationThreadRef", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(syncContext);

                        if (destinationThreadRef.IsAlive) {
                            var thread = (Thread)destinationThreadRef.Target;

                            //If the thread is not the main thread
                            if (thread.ManagedThreadId != 1) {
                                // Each report line names the handler's declaring type and method,
                                // then the thread's ID, thread-pool flag, alive flag and name,
                                // separated by commas.
                                var _delegate = (Delegate)obj.GetType().GetField("_delegate", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obj);

                                sb.AppendLine($"SystemEvents handler '{_delegate.Method.DeclaringType}.{_delegate.Method.Name}' could freeze app due to wrong thread: " +
                                              $"{thread.ManagedThreadId},{thread.IsThreadPoolThread},{thread.IsAlive},{thread.Name}");
                            }
                        }
                    }
                }
            }

            // When nothing is found, no box is shown, so the check is silent in the usual case.
            if (sb.Length > 0)
                MessageBox.Show(this, sb.ToString(), "Caption", MessageBoxButtons.OK, MessageBoxIcon.Warning);

        }
        /// <summary>
        /// Offers to save when the group is modified, then clears Planner and stores the lower dock
        /// panel's layout. The closing is never cancelled, so answering No, or declining to share
        /// the filter, leaves the changes unsaved.
        /// </summary>
        private void PlannerDesignDockParent_FormClosing(object sender, FormClosingEventArgs e) {
            try {
                //check for unsaved changes
                if (_PlannerDataManager.Planner.Modified) {
                    //ask user if they want to save changes
                    if (MessageBox.Show("Unsaved changes for the project plan group exist.\r\n\r\nWould you like to save changes?",
                            "Save Changes?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) {
                        //call save routine
                        _PlannerDataManager.Planner.LastModified = new DateTime(DateTime.Now.Year, DateTime.Now.Month,
                            DateTime.Now.Day);
                        // The date is stamped first, but the planner is written only when its
                        // filter is, or becomes, shared.
                        if (ShareFilter()) {
                            _PlannerDataManager.Planner.Save();
                        }
                    }
                }

                //nullify the planner manager
                _PlannerDataManager.Planner = null;

                // The dock panel writes its layout to a file, so a unique name under the local app
                // data path is used and the file is read back as text. Only the file-name part of
                // a new temp file is reused.
                string tempFilePath =
                    CoreUtils.LocalAppDataPath + Path.GetFileName(Path.GetTempFileName());
                try {
                    //save dock panel state
                    _DockPanel.SaveAsXml(tempFilePath);
                    // The whole XML is kept as one string in user settings, and
                    // ApplySavedDockPanelState reads it back on the next open.
                    string xml = File.ReadAllText(tempFilePath);
                    _PlannerDataManager.UserSettings.DockPanelStateXMLPlanner = xml;
                    _PlannerDataManager.UserSettings.Save();
                } finally {
                    try {
                        // Deletion runs whether or not saving the layout worked, and a failed
                        // delete is only traced.
                        File.Delete(tempFilePath);
                    } catch (Exception xc) {
                        System.Diagnostics.Trace.WriteLine(
                            "Swallowed exception (" + xc.GetType().Name + ") trying to delete temp dockpanel state persistance file: " +
                            tempFilePath + " : " + xc.ToHumanReadableString(), typeof(StrategyDesignDockParent).Name);
                    }
                }
            } catch (Exception exception) {
                CommonUtils.DisplayException(exception, this);
            }
        }

        private void _SaveAsToolStripMenuItem_Click(object sender, EventArgs e) {
            SaveAs(false);
        }

        private void _SubtypeComboBox_SelectedIndexChanged(object sender, EventArgs e) {
            // Ignored while PopulateFormData rebinds the list under a HushHelper, so rebuilding
            // the list does not change the current plan.
            if (this.IsKeyHushed()) {
                return;
            }
            try {
                Cursor.Current = Cursors.WaitCursor;

                // Items hold SurfaceSubtype objects from GetInUseSubtypes, and the selected
                // subtype's ID picks the plans.
                int newID = ((Road.OM.Strategy.SurfaceSubtype)this._SubtypeComboBox.Items[_SubtypeComboBox.SelectedIndex]).ID;

                // Picks the earliest plan for that subtype, with ties broken by the treatment's
                // lower and then upper trigger. For example, two Year 1 plans with MinTrig 5 and 3
                // give the MinTrig 3 plan. A subtype with no plans yields null as the current
                // plan.
                Plan newPlan = (this._PlannerDataManager.Planner.Strategy.Plans.Where(x => x.Subtype.ID == newID)).OrderBy(x => x.Year).ThenBy(x => x.Treatment.MinTrig).ThenBy(x => x.Treatment.MaxTrig).FirstOrDefault();
                this._PlannerDataManager.CurrentPlan = newPlan;
            } catch (Exception exception) {
                CommonUtils.DisplayException(exception, this);

            } finally {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Discards both lower child forms and rebuilds the layout from scratch: the segment grid
        /// as a document, with the map docked on its left taking half of that pane.
        /// </summary>
        private void ApplyDefaultDockPanelState() {
            System.Diagnostics.Trace.WriteLine("Applying default Dock Panel state", typeof(PlannerDesignDockParent).Name);

            if (_SegmentForm != null) {
                this._SegmentForm.Dispose();
            }

            this.SegmentForm = null;

            if (this._MapForm != null) {
                this._MapForm.Dispose();
            }

            this.MapForm = null;

            //new forms

            SegmentForm = new PlannerSegmentGridForm(_PlannerDataManager);
            MapForm = new PlannerMapForm(this._ViewManager, this._PlannerDataManager);

            //show the forms
            SegmentForm.Show(this._DockPanel, DockState.Document);
            MapForm.Show(this.SegmentForm.Pane, DockAlignment.Left, 0.5);
            MapForm.Show();
        }

        /// <summary>
        /// Rebuilds the segment grid and map layout from the XML saved on closing. An empty
        /// setting, a layout missing either form, or any load error all fall back to the default
        /// layout.
        /// </summary>
        private void ApplySavedDockPanelState() {
            string xmlDockState = _PlannerDataManager.UserSettings.DockPanelStateXMLPlanner;
            if (string.IsNullOrEmpty(xmlDockState)) {
                ApplyDefaultDockPanelState();
                return;
            }

            // Records which form types the XML actually produced, so a partial layout can be
            // detected after loading.
            List<Type> loadedFormTypes = new List<Type>();

            // Maps each persisted content string (the form's full type name) to the matching
            // lazily created form, and returns null for any other string.
            DeserializeDockContent deserializeDockContent = new DeserializeDockContent(persistString => {
                if (persistString == typeof(PlannerSegmentGridForm).ToString()) {
                    loadedFormTypes.Add(typeof(PlannerSegmentGridForm));
                    return SegmentForm;
                } else if (persistString == typeof(PlannerMapForm).ToString()) {
                    loadedFormTypes.Add(typeof(PlannerMapForm));
                    return MapForm;
                }

                return null;
            });

            try {
                System.Diagnostics.Trace.WriteLine("Applying saved dock panel state", typeof(PlannerDesignDockParent).Name);

                using (MemoryStream stream = new MemoryStream()) {
                    // Writes the string as UTF-16 with its byte-order mark and rewinds, so
                    // LoadFromXml reads it from the start in the encoding it was written in.
                    using (StreamWriter writer = new StreamWriter(stream, Encoding.Unicode)) {
                        writer.Write(xmlDockState);
                        writer.Flush();
                        stream.Seek(0, SeekOrigin.Begin);

                        //push xml down the stream
                        _DockPanel.LoadFromXml(stream, deserializeDockContent);
                    }
                }

                //If we didn't restore all the expected forms then revert to default layout
                foreach (Type formType in new[]{typeof(PlannerSegmentGridForm),
                                                typeof(PlannerMapForm)}) {
                    // Reverting rebuilds both forms even if one was restored, so the layout ends
                    // up either fully saved or fully default.
                    if (!loadedFormTypes.Contains(formType)) {
                        System.Diagnostics.Trace.WriteLine("Reverting DockPanelState to default", typeof(PlannerDesignDockParent).Name);
                        ApplyDefaultDockPanelState();
                        break;
                    }
                }
            } catch (Exception exception) {
                // Errors while loading are traced, not shown to the user, and the default layout
                // is used instead.
                System.Diagnostics.Trace.WriteLine("Swallowed exception (" + exception.GetType().Name + ") Loading Saved DockPanelState: " + exception.ToHumanReadableString(), typeof(PlannerDesignDockParent).Name);
                ApplyDefaultDockPanelState();
            }
        }

        /// <summary>
        /// Opens the strategy settings dialog over the planner's live Strategy. On cancel it undoes
        /// the dialog's changes; otherwise it works out which changes need the plans rebuilt and
        /// rebuilds them. The values read first are snapshots for comparison, since the new values
        /// are read back from the same Strategy afterwards.
        /// </summary>
        private void EditSettings() {
            try {
                // Kept so the rebuilt plan list can reselect the plan with the same year, subtype
                // and treatment.
                Plan currentPlan = _PlannerDataManager.CurrentPlan;

                int currentBaseYear = _PlannerDataManager.Planner.Strategy.BaseYear;
                int years = _PlannerDataManager.Planner.Strategy.Years;
                // newDiscountRate holds the inflation rate read before the dialog; oldDiscountRate
                // below holds the rate read after it.
                double newDiscountRate = _PlannerDataManager.Planner.Strategy.Inflation;
                short oldFilterID = _PlannerDataManager.Planner.Strategy.FilterID;
                string oldFilterName = _PlannerDataManager.Planner.Strategy.FilterName;

                //make a list of all inUse subtypes
                List<int> oldInUseSubtypes = new List<int>();
                // Only the IDs of subtypes flagged Use are kept, so a cancel can restore exactly
                // that set after PreLoad.
                foreach (SurfaceSubtype subType in _PlannerDataManager.Planner.Strategy.SubTypes) {
                    if (subType.Use) {
                        oldInUseSubtypes.Add(subType.ID);
                    }
                }

                //get a list of the hidden treatments
                List<int> oldHidden = new List<int>();
                // Copied into a new list, so the snapshot holds even if the settings' own list is
                // later changed.
                foreach (int hiddenID in _PlannerDataManager.UserSettings.HiddenTreatments) {
                    oldHidden.Add(hiddenID);
                }

                // Only a StrategyID of -1 allows editing. Any other value, 0 included, opens the
                // dialog for viewing and returns right after it.
                bool isReadOnly = true;
                if (_PlannerDataManager.Planner.StrategyID == -1) {
                    isReadOnly = false;
                }

                //if read only the create form will just be for viewing
                var strategyDataManager = new StrategyDataManager(_PlannerDataManager.Planner.Strategy, _PlannerDataManager.UserSettings);
                // The dialog gets the current view's road map layer and a StrategyDataManager
                // wrapping the same Strategy and user settings.
                StrategyCreateData formData = StrategyCreateForm.EditSettings(_ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Road], strategyDataManager, isReadOnly, true);

                //if this is a read only strategy then return at this point, no changes can be made
                if (isReadOnly) { return; }

                // Null means the dialog was cancelled. Years, inflation and filter are restored,
                // and PreLoad reloads the strategy data before the in-use flags are put back; a
                // filter pick reloads the subtypes even when the same filter ends up chosen, so
                // changed in-use flags also lead here. Hidden treatments are always restored and saved.
                if (formData == null) {
                    //restore the original values if any of them were changed
                    if (years != _PlannerDataManager.Planner.Strategy.Years || newDiscountRate != _PlannerDataManager.Planner.Strategy.Inflation || oldFilterID != _PlannerDataManager.Planner.Strategy.FilterID
                        || _PlannerDataManager.Planner.Strategy.SubTypes.Any(subType => subType.Use != oldInUseSubtypes.Contains(subType.ID))) {
                        //rebuild the plans
                        _PlannerDataManager.Planner.Strategy.FilterID = oldFilterID;
                        _PlannerDataManager.Planner.Strategy.FilterName = oldFilterName;
                        _PlannerDataManager.Planner.Strategy.Years = years;
                        _PlannerDataManager.Planner.Strategy.Inflation = newDiscountRate;
                        _PlannerDataManager.Planner.Strategy.PreLoad();
                        // Every subtype's Use flag is set from the snapshot, so any subtype that
                        // was not in use before ends up unused after the reload.
                        foreach (SurfaceSubtype subType in _PlannerDataManager.Planner.Strategy.SubTypes) {
                            if (oldInUseSubtypes.Contains(subType.ID)) {
                                subType.Use = true;
                            } else {
                                subType.Use = false;
                            }
                        }
                    }
                    _PlannerDataManager.UserSettings.HiddenTreatments = oldHidden;
                    _PlannerDataManager.UserSettings.Save();
                } else {
                    // Values read after the dialog. Each check below can set rebuildPlans and none
                    // returns early, so several changes are handled by one rebuild.
                    int newYears = _PlannerDataManager.Planner.Strategy.Years;
                    double oldDiscountRate = _PlannerDataManager.Planner.Strategy.Inflation;
                    short newFilterID = _PlannerDataManager.Planner.Strategy.FilterID;

                    List<int> newInUseSubtypes = new List<int>();
                    foreach (SurfaceSubtype subType in _PlannerDataManager.Planner.Strategy.SubTypes) {
                        if (subType.Use) {
                            newInUseSubtypes.Add(subType.ID);
                        }
                    }

                    List<int> newHidden = new List<int>();
                    foreach (int hiddenID in _PlannerDataManager.UserSettings.HiddenTreatments) {
                        newHidden.Add(hiddenID);
                    }

                    bool rebuildPlans = false;

                    // Shrinking the horizon drops projects past the new last year from the
                    // current-project list, the database and the planner's list. For example, with
                    // 3 new years, projects at offsets 0 to 2 from the base year stay, and offsets
                    // 3 and up go, since they exceed 3 - 1.
                    if (newYears < years) {
                        foreach (var project in _PlannerDataManager.Planner.Projects.Where(pl => (pl.Year - currentBaseYear) > (newYears - 1)).ToList()) {
                            // Delete projects in this year from our intermediate list if they exist.
                            _PlannerDataManager.CurrentProjects.Remove(project);
                            // Delete from the database.
                            Planner.Delete_PlannerProject(project);
                        }
                        //remove projects that are no longer within the years
                        _PlannerDataManager.Planner.Projects.RemoveAll(pl => (pl.Year - currentBaseYear) > (newYears - 1));
                        rebuildPlans = true;
                    }

                    if (newYears > years) {
                        rebuildPlans = true;
                    }

                    // A changed rate rebuilds the per-year inflation table first, then the plan
                    // costs computed from it.
                    if (newDiscountRate != oldDiscountRate) {
                        _PlannerDataManager.Planner.Strategy.YearlyInflation_Build();
                        _PlannerDataManager.Planner.Strategy.UpdatePlanCosts();
                        rebuildPlans = true;
                    }

                    // These lists only detect a change in the in-use set; the loop below removes
                    // the projects of subtypes taken out of use.
                    List<int> added = (newInUseSubtypes.Except(oldInUseSubtypes)).ToList();
                    List<int> removed = (oldInUseSubtypes.Except(newInUseSubtypes)).ToList();
                    if (added.Any() || removed.Any()) { rebuildPlans = true; }

                    foreach (int item in oldInUseSubtypes) {
                        if (!newInUseSubtypes.Contains(item)) {
                            // Projects of each subtype taken out of use are dropped from the
                            // planner's project list.
                            _PlannerDataManager.Planner.Projects.RemoveAll(pl => pl.SubTypeID == item);
                            rebuildPlans = true;
                        }
                    }

                    var addedHidden = (newHidden.Except(oldHidden)).ToList();
                    var removedHidden = (oldHidden.Except(newHidden)).ToList();
                    // A change in either direction in the hidden treatments also triggers a
                    // rebuild.
                    if (addedHidden.Any() || removedHidden.Any()) { rebuildPlans = true; }

                    if (oldFilterID != newFilterID) {
                        rebuildPlans = true;

                        _PlannerDataManager.Planner.Strategy.NewAndUnsaved = true;
                    }

                    // Plans are cleared and rebuilt from the strategy, a current plan is chosen
                    // from the new list, and only then are the project plans rebuilt.
                    // PopulateFormData reads CurrentPlan, so it comes last.
                    if (rebuildPlans) {
                        //set the new year count
                        _PlannerDataManager.Planner.Years = newYears;

                        //stragegy has changes
                        _PlannerDataManager.Planner.Modified = true;
                        _PlannerDataManager.Planner.Strategy.Modified = true;

                        //building new plan data, so clear the plans
                        _PlannerDataManager.Planner.Strategy.Plans.Clear();

                        _PlannerDataManager.BuildProxyPlans(_PlannerDataManager.Planner.Strategy, true);

                        //Set newly reset current plan
                        Plan nextPlan = _PlannerDataManager.Planner.Strategy.Plans.FirstOrDefault(plan => (plan.Year == currentPlan.Year) && (plan.SubTypeID == currentPlan.SubTypeID) && (plan.Treatment.TreatmentID == currentPlan.TreatmentID));

                        // If the old year, subtype and treatment no longer exist, for example
                        // after the year count shrank, the first plan by subtype description,
                        // year, and lower then upper trigger becomes current. An empty plan list
                        // leaves the current plan null.
                        if (nextPlan != null) {
                            _PlannerDataManager.CurrentPlan = nextPlan;
                        } else {
                            Plan asd = (_PlannerDataManager.Planner.Strategy.Plans.OrderBy(x => x.Subtype.RoadOM.Description)
                                .ThenBy(x => x.Year).ThenBy(x => x.Treatment.MinTrig).ThenBy(x => x.Treatment.MaxTrig)).FirstOrDefault();
                            _PlannerDataManager.CurrentPlan = asd;
                        }

                        //rebuild the project plans
                        _PlannerDataManager.RebuildPlans();

                        this.PopulateFormData();
                        // Modified is set again after the rebuild and repopulation, and the save
                        // button is then restyled from it.
                        _PlannerDataManager.Planner.Modified = true;
                        ToggleUnsavedChangesIndication();
                    }
                }
            } catch (Exception exception) {
                CommonUtils.DisplayException(exception, this);
            }
        }

        /// <summary>
        /// Fills the title, the subtype list and the display-mode caption from the data manager,
        /// then recomputes the year totals. It needs a non-null Planner, Strategy and CurrentPlan.
        /// </summary>
        private void PopulateFormData() {
            // The HushHelper stops the combo box's SelectedIndexChanged handler from switching
            // plans while the data source and selection are reset.
            using (new HushHelper(this)) {
                string filterOrStrategy = string.Empty;

                // Strategy-based planners show the strategy name in the title; others show the
                // filter name, for example "Project Planner:  Main (Filter: Paved)".
                if (_PlannerDataManager.Planner.StrategyID > 0) {
                    filterOrStrategy = " (Strategy: " + _PlannerDataManager.Planner.Strategy.StrategyName + ")";
                } else {
                    filterOrStrategy = " (Filter: " + _PlannerDataManager.Planner.Strategy.FilterName + ")";
                }
                this.Text = PROJECT_PLANNER + _PlannerDataManager.Planner.PlanName + filterOrStrategy;

                this._SubtypeComboBox.DataSource = this._PlannerDataManager.GetInUseSubtypes();
                this._SubtypeComboBox.DisplayMember = "Subtype";
                this._SubtypeComboBox.ValueMember = "ID";

                // Selects by ID through ValueMember, so the list shows the subtype of the plan
                // that is already current.
                this._SubtypeComboBox.SelectedValue = this._PlannerDataManager.CurrentPlan.Subtype.ID;
            }

            if (this._PlannerDataManager.UserSettings.PlannerDisplayBudget) {
                this._LaneMilesBudgetButton.Text = BUDGET;
            } else {
                this._LaneMilesBudgetButton.Text = LANEMILES;
            }

            this.UpdateLabels();
        }

        /// <summary>
        /// Every save first requires a shared filter. A planner never saved before goes through the
        /// Save As dialog; an existing one is stamped with today's date, time part zero, and
        /// written directly.
        /// </summary>
        private void Save() {
            try {
                if (!ShareFilter()) { return; }
                if (_PlannerDataManager.Planner.NewAndUnsaved) {
                    this.SaveAs(false);
                } else {
                    _PlannerDataManager.Planner.LastModified = new DateTime(DateTime.Now.Year, DateTime.Now.Month,
                        DateTime.Now.Day);
                    _PlannerDataManager.Planner.Save();
                    // Restyles the save button from Planner.Modified as it stands after
                    // Planner.Save.
                    ToggleUnsavedChangesIndication();
                }
            } catch (Exception exception) {
                CommonUtils.DisplayException(exception, this);
            }
        }

        /// <summary>
        /// Shows the save dialog over the live planner and repopulates afterwards whatever the
        /// dialog returns, so a changed name appears in the title.
        /// </summary>
        private void SaveAs(bool updateName) {
            try {
                if (!ShareFilter()) { return; }

                using (PlannerSaveForm saveForm = new PlannerSaveForm(_PlannerDataManager.Planner, updateName)) {
                    saveForm.ShowDialog(this);
                    this.PopulateFormData();
                }

                ToggleUnsavedChangesIndication();
            } catch (Exception exception) {
                CommonUtils.DisplayException(exception, this);
            }
        }

        /// <summary>
        /// Loads the strategy's filter by ID and, if it is not shared, asks to share it. Yes saves
        /// it as shared with its name, description, ID and group unchanged; No shows a warning. The
        /// result is the builder's Shared flag after the prompt, and callers skip saving when it is
        /// false.
        /// </summary>
        private bool ShareFilter() {
            using (RoadFilterBuilder filterBuilder = new RoadFilterBuilder()) {
                filterBuilder.Load(_PlannerDataManager.Planner.Strategy.FilterID);
                if (!filterBuilder.Shared) {
                    DialogResult dlgRslt = MessageBox.Show(this, "Share this filter?", "A Filter used in the Project Planner must be shared.", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dlgRslt == DialogResult.Yes) {
                        filterBuilder.Save(filterBuilder.Name, filterBuilder.Description, true, (int) filterBuilder.ID, filterBuilder.Group);
                    } else {
                        MessageBox.Show(this, "Planner Group not saved.", "Filter is not shared.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }

                return filterBuilder.Shared;
            }
        }

        /// <summary>
        /// Bold red text on the save button means Planner.Modified is true; regular text in the
        /// system colour means it is false.
        /// </summary>
        private void ToggleUnsavedChangesIndication() {
            //show that there are/are not changes from the DB.
            this._SaveButton.Font = new Font(this._SaveButton.Font, this._PlannerDataManager.Planner.Modified ? FontStyle.Bold : FontStyle.Regular);
            this._SaveButton.ForeColor = this._PlannerDataManager.Planner.Modified ? Color.Red : SystemColors.ControlText;
        }

        /// <summary>
        /// Renders one project map image per plan into temp folders for reports. Each plan is made
        /// current in turn while the child forms are hushed and their layout suspended, and the
        /// plan current at the start is restored at the end. All the work runs on the UI thread
        /// behind a progress dialog.
        /// </summary>
        public void Make_ProjectImages() {
            try {
                //Stupid hack to get the current plan twerked at this point, the CurrentPlan setter twerks other properties and does important stuff.
                Plan savePlan = _PlannerDataManager.CurrentPlan;
                // saveButton is a PlanYearSubtypeTreatment set to the plan to restore. It is
                // hushed with the forms when that plan is set back at the end.
                PlanYearSubtypeTreatment saveButton = new PlanYearSubtypeTreatment();
                saveButton.DataManager = _PlannerDataManager;
                saveButton.Plan = savePlan;
                //list is used for report images.
                _PlannerDataManager.ProjectMaps.Clear();

                using (LongProcessRunnerForm longProcessRunnerForm = new LongProcessRunnerForm(() => {
                    // Posted to the UI thread because the work touches the forms and the map
                    // viewer directly.
                    this.DoOnUIThread(() => { 
                    this.SuspendLayout();

                    // The map viewer stays locked and each affected layout stays suspended while
                    // plans are switched. They are unlocked and resumed at the end.
                    this.MapForm.Viewer.Lock();

                    this.MapForm.SuspendLayout();
                    this.MapForm.LegendTableLayoutPanel.SuspendLayout();
                    this.SegmentForm.SuspendLayout();
                    this.PlanOrderForm.SuspendLayout();
                    this.PlanOrderForm.PlanLayoutPanel.SuspendLayout();
                    this.PlanOrderForm.ProjectLayoutPanel.SuspendLayout();

                    //initialize the report options stuff
                    MapForm.CreateReportDataTableAndOptions(false);

                    // Images are made only when at least one project has segments. Otherwise the
                    // plan loop is skipped and the original plan is just restored.
                    bool validToMake = false;
                    foreach (Planner.Project project in _PlannerDataManager.Planner.Projects) {
                        if (project.Segments.Count > 0) {
                            validToMake = true;
                            break;
                        }
                    }
                    if (validToMake) {
                        foreach (Road.OM.Strategy.Plan plan in _PlannerDataManager.Planner.Strategy.Plans) {
                            // A fresh PlanYearSubtypeTreatment is built for each plan and hushed
                            // along with the forms while that plan becomes current.
                            PlanYearSubtypeTreatment sillyButton = new PlanYearSubtypeTreatment();
                            sillyButton.DataManager = _PlannerDataManager;
                            sillyButton.Plan = plan;
                            // The nested usings dispose in reverse order, so all six objects stay
                            // hushed for the whole CurrentPlan change.
                            using (new HushHelper(this.SegmentForm)) {
                                using (new HushHelper(this.MapForm)) {
                                    using (new HushHelper(this.PlanOrderForm)) {
                                        using (new HushHelper(this.PlanOrderForm.ProjectLayoutPanel)) {
                                            using (new HushHelper(this.PlanOrderForm.PlanLayoutPanel)) {
                                                using (new HushHelper(sillyButton)) {
                                                    _PlannerDataManager.CurrentPlan = plan;
                                                }

                                            }
                                        }
                                    }

                                }
                            }

                            //only make an image if it has projects loaded
                            if (!_PlannerDataManager.CurrentCandidates.IsEmpty()
                                && _PlannerDataManager.CurrentProjects.Sum(x => x.Segments.Sum(l => l.LaneMiles)) > 0.0M) {
                                // Each image folder is named from the current time to the second
                                // with two-digit parts, such as Project_YYYY_03_07_09_05_02, under
                                // Roadsoft\Planner in the user's temp folder.
                                string createDate = string.Format("Project_{0}_{1}_{2}_{3}_{4}_{5}",
                                    DateTime.Now.Year.ToString(), DateTime.Now.Month.ToString("0#"),
                                    DateTime.Now.Day.ToString("0#"), DateTime.Now.Hour.ToString("0#"),
                                    DateTime.Now.Minute.ToString("0#"), DateTime.Now.Second.ToString("0#"));
                                string imagePath = Path.Combine(Path.GetTempPath(),
                                    @"Roadsoft\Planner\" + createDate);
                                if (!Directory.Exists(imagePath)) {
                                    Directory.CreateDirectory(imagePath);
                                }
                                // Uses the field directly, since reading the MapForm property
                                // earlier has already created the form.
                                this._MapForm.Make_ProjectImage(imagePath, false, true);
                            }
                        }
                    }


                    // Restores the plan that was current before the loop, under the same hushes
                    // but with saveButton.
                    using (new HushHelper(this.SegmentForm)) {
                        using (new HushHelper(this.MapForm)) {
                            using (new HushHelper(this.PlanOrderForm)) {
                                using (new HushHelper(this.PlanOrderForm.ProjectLayoutPanel)) {
                                    using (new HushHelper(this.PlanOrderForm.PlanLayoutPanel)) {
                                        using (new HushHelper(saveButton)) {
                                            _PlannerDataManager.CurrentPlan = savePlan;
                                        }

                                    }
                                }

                            }
                        }
                    }

                    this.MapForm.Viewer.Unlock();

                    this.MapForm.LegendTableLayoutPanel.ResumeLayout();
                    this.MapForm.ResumeLayout();

                    this.PlanOrderForm.PlanLayoutPanel.ResumeLayout();
                    this.PlanOrderForm.ProjectLayoutPanel.ResumeLayout();
                    this.PlanOrderForm.ResumeLayout();

                    this.SegmentForm.ResumeLayout();

                    this.ResumeLayout();

                    this.Refresh();
                }, true);
                }, "Creating Project Plan maps...")) {
                    longProcessRunnerForm.ShowDialog(this);
                }
            } catch (Exception exception) {
                CommonUtils.DisplayException(exception, this);
            }
        }

        /// <summary>
        /// Renders one condition map per planner year into a single timestamped temp folder, after
        /// setting the report options for conditions. isLaneMiles is passed through to each map.
        /// </summary>
        public void Make_ConditionImages(bool isLaneMiles) {
            try {
                //initialize the report options stuff
                MapForm.CreateReportDataTableAndOptions(true);

                string createDate = string.Format("Condition_{0}_{1}_{2}_{3}_{4}_{5}",
                                                  DateTime.Now.Year.ToString(), DateTime.Now.Month.ToString("0#"),
                                                  DateTime.Now.Day.ToString("0#"), DateTime.Now.Hour.ToString("0#"),
                                                  DateTime.Now.Minute.ToString("0#"), DateTime.Now.Second.ToString("0#"));
                string imagePath = Path.Combine(Path.GetTempPath(), @"Roadsoft\Planner\" + createDate);
                if (!Directory.Exists(imagePath)) {
                    Directory.CreateDirectory(imagePath);
                }



                _PlannerDataManager.RatingMaps.Clear();

                using (LongProcessRunnerForm longProcessRunnerForm = new LongProcessRunnerForm(() => {
                    this.DoOnUIThread(() => {
                        // Years run from BaseYear to BaseYear + Years - 1 inclusive. For example,
                        // base year B with 5 years gives B through B + 4, five images.
                        int startYear = _PlannerDataManager.Planner.BaseYear;
                        int maxYear = startYear + _PlannerDataManager.Planner.Years - 1;
                        for (int i = startYear; i <= maxYear; i++) {
                            MapForm.Make_ConditionImages(imagePath, i, isLaneMiles);
                        }
                    }, true);
                }, "Creating Condition maps...")) {
                    longProcessRunnerForm.ShowDialog(this);
                }
            } catch (Exception exception) {
                CommonUtils.DisplayException(exception, this);
            }
        }

        /// <summary>
        /// Recomputes the two total labels for the current plan's year: one for all projects of
        /// that year, one for those of the current plan's subtype. Plan years are offsets starting
        /// at 1, so the label year is BaseYear + Year - 1.
        /// </summary>
        private void UpdateLabels() {
            int year;

            // Any exception during the calculation is swallowed and leaves both labels as they
            // were.
            try {
                // For example, base year B and plan Year 3 give year B + 2, and the plan lookup
                // below turns that back into 3.
                year = this._PlannerDataManager.CurrentPlan.Strategy.BaseYear + this._PlannerDataManager.CurrentPlan.Year - 1;

                decimal combinedCosts = 0;
                decimal combinedCostsPerLaneMile = 0;
                decimal currentCostPerLaneMile = 0;

                foreach (Planner.Project project in _PlannerDataManager.Planner.Projects.Where(x => x.Year == year).ToList()) {
                    // Projects with no segments add nothing and are skipped.
                    if (project == null || project.Segments == null || project.Segments.Count <= 0) {
                        continue;
                    }

                    // The cost per lane mile comes from the plan with the same year offset,
                    // subtype and treatment. With no such plan the cost is zero, so the project
                    // adds nothing to either total.
                    Plan plan = _PlannerDataManager.Planner.Strategy.Plans.FirstOrDefault(p => (p.Year == (year - _PlannerDataManager.CurrentPlan.Strategy.BaseYear + 1)) && (p.SubTypeID ==
                        project.SubTypeID) && (p.Treatment.TreatmentID == project.TreatmentID));
                    decimal costPerLaneMile = default(decimal);
                    if (plan != null) {
                        costPerLaneMile = (decimal) plan.CostPerLaneMile;
                    }

                    decimal lmPerProject = project.Segments.Sum(x => x.LaneMiles);

                    combinedCosts += lmPerProject;

                    // Each project adds its cost per lane mile times its lane miles; for example,
                    // 2.5 lane miles at 40,000 adds 100,000.
                    combinedCostsPerLaneMile += (costPerLaneMile * lmPerProject);

                    // Only projects of the current plan's subtype count toward the subtype label.
                    if (project.SubTypeID == this._PlannerDataManager.CurrentPlan.SubTypeID) {
                        currentCostPerLaneMile += (costPerLaneMile * lmPerProject);
                    }
                }

                // {0:C0} formats as currency with no decimal places in the current culture.
                this._YearTotalLabel.Text = "Year " + year + ": " + string.Format("{0:C0}", combinedCostsPerLaneMile) +
                    " (total)";

                this._YearTypeTotalLabel.Text = "Year " + year + ": " + string.Format("{0:C0}", currentCostPerLaneMile) + " (" + this._PlannerDataManager.CurrentPlan.Subtype.Subtype + ")";
            } catch (Exception) {

            }
        }

        /// <summary>
        /// Disposes the designer components, then each child form in its own try block, so one
        /// failing Dispose is traced without stopping the others. The fields are cleared through
        /// the setters, so a later read of a property would create a fresh form.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null)
                    components.Dispose();
                try {
                    if (this._MapForm != null)
                        this._MapForm.Dispose();
                    this.MapForm = null;
                } catch (Exception xc) {
                    System.Diagnostics.Trace.WriteLine("Swallowed exception (" + xc.GetType().Name + ") Disposing of MapForm: " + xc.ToString(), typeof(PlannerDesignDockParent).Name);
                }

                try {
                    if (this._PlanOrderForm != null)
                        this._PlanOrderForm.Dispose();

                    this.PlanOrderForm = null;
                } catch (Exception xc) {
                    System.Diagnostics.Trace.WriteLine("Swallowed exception (" + xc.GetType().Name + ") Disposing of PlanOrderForm: " + xc.ToString(), typeof(PlannerDesignDockParent).Name);
                }

                try {
                    if (this._SegmentForm != null)
                        this._SegmentForm.Dispose();

                    this.SegmentForm = null;
                } catch (Exception xc) {
                    System.Diagnostics.Trace.WriteLine("Swallowed exception (" + xc.GetType().Name + ") Disposing of SegmentForm: " + xc.ToString(), typeof(PlannerDesignDockParent).Name);
                }
            }

            base.Dispose(disposing);
        }

#region Windows Form Designer generated code
        /// <summary>
        /// Designer layout: a five-column, six-row table. The toolbar is row 0; row 1 holds the
        /// subtype label, combo box, year total and mode button; row 2 is the subtype total; the
        /// plan-order dock panel is row 4; and the main dock panel fills the last row. Control
        /// events are wired here.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlannerDesignDockParent));
            this._ToolStrip = new System.Windows.Forms.ToolStrip();
            this._SaveButton = new System.Windows.Forms.ToolStripButton();
            this._EditButton = new System.Windows.Forms.ToolStripButton();
            this._ToolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._ReportButton = new System.Windows.Forms.ToolStripButton();
            this._DockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this._EditContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._EditSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._EditPlanNameMemoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._SaveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._LaneMilesBudgetButton = new System.Windows.Forms.Button();
            this._YearTotalLabel = new System.Windows.Forms.Label();
            this._YearTypeTotalLabel = new System.Windows.Forms.Label();
            this._PlanDockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this._PavementLabel = new System.Windows.Forms.Label();
            this._SubtypeComboBox = new System.Windows.Forms.ComboBox();
            this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this._ToolStrip.SuspendLayout();
            this._EditContextMenuStrip.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _ToolStrip
            // 
            this.tableLayoutPanel1.SetColumnSpan(this._ToolStrip, 5);
            this._ToolStrip.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._ToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._SaveButton,
            this._EditButton,
            this._ToolStripSeparator1,
            this._ReportButton});
            this._ToolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this._ToolStrip.Location = new System.Drawing.Point(0, 0);
            this._ToolStrip.Name = "_ToolStrip";
            this._ToolStrip.Size = new System.Drawing.Size(1176, 25);
            this._ToolStrip.TabIndex = 4;
            // 
            // _SaveButton
            // 
            this._SaveButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._SaveButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._SaveButton.Name = "_SaveButton";
            this._SaveButton.Size = new System.Drawing.Size(35, 22);
            this._SaveButton.Text = "Save";
            this._SaveButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._SaveButton.ToolTipText = "Save project plan group changes to the database";
            this._SaveButton.Click += new System.EventHandler(this._SaveButton_Click);
            // 
            // _EditButton
            // 
            this._EditButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._EditButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._EditButton.Name = "_EditButton";
            this._EditButton.Size = new System.Drawing.Size(31, 22);
            this._EditButton.Text = "Edit";
            this._EditButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._EditButton.ToolTipText = "Edit settings";
            this._EditButton.Click += new System.EventHandler(this._EditButton_Click);
            // 
            // _ToolStripSeparator1
            // 
            this._ToolStripSeparator1.Name = "_ToolStripSeparator1";
            this._ToolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // _ReportButton
            // 
            this._ReportButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._ReportButton.Name = "_ReportButton";
            this._ReportButton.Size = new System.Drawing.Size(51, 22);
            this._ReportButton.Text = "Reports";
            this._ReportButton.ToolTipText = "View reports for planner";
            this._ReportButton.Click += new System.EventHandler(this._ReportButton_Click);
            // 
            // _DockPanel
            // 
            this.tableLayoutPanel1.SetColumnSpan(this._DockPanel, 5);
            this._DockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DockPanel.DockBackColor = System.Drawing.SystemColors.Control;
            this._DockPanel.Location = new System.Drawing.Point(3, 414);
            this._DockPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._DockPanel.Name = "_DockPanel";
            this._DockPanel.ShowDocumentIcon = true;
            this._DockPanel.Size = new System.Drawing.Size(1170, 537);
            this._DockPanel.TabIndex = 5;
            // 
            // _EditContextMenuStrip
            // 
            this._EditContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._EditSettingsToolStripMenuItem,
            this._EditPlanNameMemoToolStripMenuItem,
            this.toolStripSeparator1,
            this._SaveAsToolStripMenuItem});
            this._EditContextMenuStrip.Name = "_CheckContextMenuStrip";
            this._EditContextMenuStrip.Size = new System.Drawing.Size(272, 76);
            // 
            // _EditSettingsToolStripMenuItem
            // 
            this._EditSettingsToolStripMenuItem.Name = "_EditSettingsToolStripMenuItem";
            this._EditSettingsToolStripMenuItem.Size = new System.Drawing.Size(271, 22);
            this._EditSettingsToolStripMenuItem.Text = "Edit Settings";
            this._EditSettingsToolStripMenuItem.ToolTipText = "Edit settings for the planner";
            this._EditSettingsToolStripMenuItem.Click += new System.EventHandler(this._EditSettingsToolStripMenuItem_Click);
            // 
            // _EditPlanNameMemoToolStripMenuItem
            // 
            this._EditPlanNameMemoToolStripMenuItem.Name = "_EditPlanNameMemoToolStripMenuItem";
            this._EditPlanNameMemoToolStripMenuItem.Size = new System.Drawing.Size(271, 22);
            this._EditPlanNameMemoToolStripMenuItem.Text = "Edit Project Plan Group Name/Memo";
            this._EditPlanNameMemoToolStripMenuItem.ToolTipText = "Modify the project plan group name and memo";
            this._EditPlanNameMemoToolStripMenuItem.Click += new System.EventHandler(this._EditPlanNameMemoToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(268, 6);
            // 
            // _SaveAsToolStripMenuItem
            // 
            this._SaveAsToolStripMenuItem.Name = "_SaveAsToolStripMenuItem";
            this._SaveAsToolStripMenuItem.Size = new System.Drawing.Size(271, 22);
            this._SaveAsToolStripMenuItem.Text = "Save as New Project Plan Group";
            this._SaveAsToolStripMenuItem.ToolTipText = "Create a new project plan group from current";
            this._SaveAsToolStripMenuItem.Click += new System.EventHandler(this._SaveAsToolStripMenuItem_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this._ToolStrip, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._LaneMilesBudgetButton, 4, 1);
            this.tableLayoutPanel1.Controls.Add(this._YearTotalLabel, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this._YearTypeTotalLabel, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this._PlanDockPanel, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this._DockPanel, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this._PavementLabel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._SubtypeComboBox, 1, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1176, 955);
            this.tableLayoutPanel1.TabIndex = 6;
            // 
            // _LaneMilesBudgetButton
            // 
            this._LaneMilesBudgetButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._LaneMilesBudgetButton.AutoSize = true;
            this._LaneMilesBudgetButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._LaneMilesBudgetButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._LaneMilesBudgetButton.FlatAppearance.BorderSize = 0;
            this._LaneMilesBudgetButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this._LaneMilesBudgetButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this._LaneMilesBudgetButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._LaneMilesBudgetButton.Location = new System.Drawing.Point(1090, 29);
            this._LaneMilesBudgetButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._LaneMilesBudgetButton.Name = "_LaneMilesBudgetButton";
            this._LaneMilesBudgetButton.Size = new System.Drawing.Size(83, 29);
            this._LaneMilesBudgetButton.TabIndex = 9;
            this._LaneMilesBudgetButton.Text = "Budget ($)";
            this._LaneMilesBudgetButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._LaneMilesBudgetButton.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this._ToolTip.SetToolTip(this._LaneMilesBudgetButton, "Toggle display of Lane Miles or Budget ($)");
            this._LaneMilesBudgetButton.UseVisualStyleBackColor = true;
            this._LaneMilesBudgetButton.Click += new System.EventHandler(this._LaneMilesBudgetButton_Click);
            // 
            // _YearTotalLabel
            // 
            this._YearTotalLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._YearTotalLabel.AutoSize = true;
            this._YearTotalLabel.Location = new System.Drawing.Point(896, 34);
            this._YearTotalLabel.Name = "_YearTotalLabel";
            this._YearTotalLabel.Size = new System.Drawing.Size(188, 19);
            this._YearTotalLabel.TabIndex = 10;
            this._YearTotalLabel.Text = "Year 2020: $9,999,999 (total)";
            // 
            // _YearTypeTotalLabel
            // 
            this._YearTypeTotalLabel.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this._YearTypeTotalLabel, 2);
            this._YearTypeTotalLabel.Location = new System.Drawing.Point(3, 62);
            this._YearTypeTotalLabel.Name = "_YearTypeTotalLabel";
            this._YearTypeTotalLabel.Padding = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this._YearTypeTotalLabel.Size = new System.Drawing.Size(267, 29);
            this._YearTypeTotalLabel.TabIndex = 11;
            this._YearTypeTotalLabel.Text = "Year 2020: $9,999,999 (Asphalt-Standard)";
            // 
            // _PlanDockPanel
            // 
            this._PlanDockPanel.AllowEndUserDocking = false;
            this._PlanDockPanel.AllowEndUserNestedDocking = false;
            this._PlanDockPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.SetColumnSpan(this._PlanDockPanel, 5);
            this._PlanDockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._PlanDockPanel.DockBackColor = System.Drawing.SystemColors.Control;
            this._PlanDockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
            this._PlanDockPanel.Location = new System.Drawing.Point(3, 95);
            this._PlanDockPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._PlanDockPanel.Name = "_PlanDockPanel";
            this._PlanDockPanel.ShowDocumentIcon = true;
            this._PlanDockPanel.Size = new System.Drawing.Size(1170, 311);
            this._PlanDockPanel.TabIndex = 6;
            // 
            // _PavementLabel
            // 
            this._PavementLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._PavementLabel.AutoSize = true;
            this._PavementLabel.Location = new System.Drawing.Point(3, 34);
            this._PavementLabel.Name = "_PavementLabel";
            this._PavementLabel.Size = new System.Drawing.Size(102, 19);
            this._PavementLabel.TabIndex = 8;
            this._PavementLabel.Text = "Pavement Type";
            // 
            // _SubtypeComboBox
            // 
            this._SubtypeComboBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._SubtypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._SubtypeComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SubtypeComboBox.FormattingEnabled = true;
            this._SubtypeComboBox.Location = new System.Drawing.Point(111, 31);
            this._SubtypeComboBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._SubtypeComboBox.Name = "_SubtypeComboBox";
            this._SubtypeComboBox.Size = new System.Drawing.Size(271, 24);
            this._SubtypeComboBox.TabIndex = 7;
            this._ToolTip.SetToolTip(this._SubtypeComboBox, "Choose a subtype to create or edit projects.");
            this._SubtypeComboBox.SelectedIndexChanged += new System.EventHandler(this._SubtypeComboBox_SelectedIndexChanged);
            // 
            // PlannerDesignDockParent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(1176, 955);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MinimizeBox = false;
            this.Name = "PlannerDesignDockParent";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Project Planner";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PlannerDesignDockParent_FormClosing);
            this.Load += new System.EventHandler(this.PlannerDesignDockParent_Load);
            this.Shown += new System.EventHandler(this.PlannerDesignDockParent_Shown);
            this._ToolStrip.ResumeLayout(false);
            this._ToolStrip.PerformLayout();
            this._EditContextMenuStrip.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
#endregion
    }
}
