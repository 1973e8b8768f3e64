/*
 * Hosts a budget pane and a treatment-use pane in a dock panel, restores their layout from an XML
 * string kept in the user settings, and reruns the strategy optimizer when either pane reports a
 * change. Both panes are created lazily through properties whose setters move this form's
 * DataChanged subscription onto the new instance. When the user settings ask for manual apply,
 * pane changes are only passed on through DataChanged and take effect later in
 * ManuallyApplyChanges; otherwise they go straight to Optimize_Refresh. Optimize runs AltOptimizer
 * inside a delegate handed to a modal status form, and after a successful run it raises
 * data-changed on the StrategyDataManager and on this form through the UI thread.
 * UpdateDockPanelStateXML writes the current layout back to the settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Linq;
using WeifenLuo.WinFormsUI.Docking;
using System.Diagnostics;
using DALRINOR.Common.Extensions.PCL;
using System.IO;

using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.OM.Strategy;
using VELVATEC.Roadsoft.Road;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Common.Extensions;

namespace VELVATEC.Roadsoft.Road
{
    /// <summary>
    /// Dockable container that coordinates the two optimize panes with the shared
    /// StrategyDataManager.
    /// </summary>
    public class OptimizeDesignForm : VELVATEC.Roadsoft.Shared.RSLDCBaseDockableForm
    {
        /// <summary>
        /// Shared data manager that supplies the user settings and strategy, and is passed to both
        /// child panes when they are created.
        /// </summary>
        private StrategyDataManager _SDM;

        private OptimizeBudgetForm _OptimizeBudgetForm;
        private OptimizeTreatmentUseForm _OptimizeTreatmentUseForm;
        /// <summary>
        /// Replaced with a new optimizer on every Optimize call, so its event subscriptions last
        /// only for one run.
        /// </summary>
        private AltOptimizer _Optimizer;
        /// <summary>
        /// Holds the success flag from the optimizer's Finished event and is read in Optimize's
        /// finally block to decide whether to publish the new results.
        /// </summary>
        private bool done;
        /// <summary>
        /// Set when a treatment-use change arrives in manual-apply mode, so ManuallyApplyChanges
        /// knows it must rebuild the design data before refreshing.
        /// </summary>
        private bool _TreatmentUseFormChanged;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel _StrategyTableLayoutPanel;
        private WeifenLuo.WinFormsUI.Docking.DockPanel _DockPanel;

        public OptimizeDesignForm(StrategyDataManager sdm)
        {
            this.InitializeComponent();
            DALRINOR.DockPanelSuite.ThemeUtils.SetDockPanelGlobalTheme(this);
            this._SDM = sdm;
        }

        #region Properties
        /// <summary>
        /// Creates the budget pane on first use, so callers never see null from this property.
        /// </summary>
        private OptimizeBudgetForm OptimizeBudgetForm
        {
            get
            {
                if (this._OptimizeBudgetForm == null)
                {
                    // Goes through the setter rather than the field so the DataChanged handler
                    // gets attached to the new pane.
                    this.OptimizeBudgetForm = new OptimizeBudgetForm(this._SDM);
                }
                return _OptimizeBudgetForm;
            }
            set
            {
                // Assigning the same instance does nothing, which keeps the handler from being
                // attached twice.
                if (this._OptimizeBudgetForm != value)
                {
                    if (this._OptimizeBudgetForm != null)
                    {
                        // remove event handler
                        this._OptimizeBudgetForm.DataChanged -= new EventHandler(this._OptimizeBudgetForm_DataChanged);
                    }
                    this._OptimizeBudgetForm = value;
                    if (this._OptimizeBudgetForm != null)
                    {
                        // add event handler
                        this._OptimizeBudgetForm.DataChanged += new EventHandler(this._OptimizeBudgetForm_DataChanged);
                    }

                }
            }
        }
        /// <summary>
        /// Lazy treatment-use pane; it follows the same create-on-get and move-handler-on-set rules
        /// as the budget pane.
        /// </summary>
        private OptimizeTreatmentUseForm OptimizeTreatmentUseForm
        {
            get
            {
                if (this._OptimizeTreatmentUseForm == null)
                {
                    this.OptimizeTreatmentUseForm = new OptimizeTreatmentUseForm(this._SDM);
                }
                return _OptimizeTreatmentUseForm;
            }
            set
            {
                if (this._OptimizeTreatmentUseForm != value)
                {
                    if (this._OptimizeTreatmentUseForm != null)
                    {
                        // remove event handler
                        this._OptimizeTreatmentUseForm.DataChanged -= new EventHandler(this._OptimizeTreatmentSelectionForm_DataChanged);
                    }
                    this._OptimizeTreatmentUseForm = value;
                    if (this._OptimizeTreatmentUseForm != null)
                    {
                        // add event handler
                        this._OptimizeTreatmentUseForm.DataChanged += new EventHandler(this._OptimizeTreatmentSelectionForm_DataChanged);
                    }

                }
            }
        }
        #endregion

        #region Events

        public event EventHandler DataChanged;
        /// <summary>
        /// Copies the delegate to a local first, so a subscriber removed between the null check and
        /// the call cannot cause a null call.
        /// </summary>
        private void OnDataChanged()
        {
            EventHandler handler = DataChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        #endregion

        /// <summary>
        /// Layout is restored on Shown rather than in the constructor; any failure is shown
        /// relative to the parent form.
        /// </summary>
        private void Form_Shown(object sender, EventArgs e)
        {
            try
            {
                this.ApplySavedDockPanelState();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this.ParentForm);
            }

        }

        /// <summary>
        /// In manual mode a budget edit is only announced; otherwise the optimizer reruns at once.
        /// </summary>
        private void _OptimizeBudgetForm_DataChanged(object sender, EventArgs e)
        {
            if (this._SDM.UserSettings.ManuallyApplyChanges)
            {
                this.OnDataChanged();
            }
            else
            {
                this.Optimize_Refresh();
            }
        }

        /// <summary>
        /// Treatment-use edits can change which items are included, so applying them needs the
        /// design data rebuilt, not just a rerun.
        /// </summary>
        private void _OptimizeTreatmentSelectionForm_DataChanged(object sender, EventArgs e)
        {
            if (this._SDM.UserSettings.ManuallyApplyChanges)
            {
                this._TreatmentUseFormChanged = true;
                this.OnDataChanged();
            }
            else
            {
                // The change is applied right away in this branch, so no manual apply is left
                // pending.
                this._TreatmentUseFormChanged = false;

                // Have to rebuild to redo included selection
                this._SDM.BuildInitialOptimizeDesignData();
                this._OptimizeBudgetForm.RebuildGrid();
                this.Optimize_Refresh();
            }
        }

        /// <summary>
        /// Picks one of three cases: if the strategy has any optimizer constraints, rerun without
        /// reset; if there are none and no treatment is selected, rerun with reset; otherwise skip
        /// the optimizer and only raise DataChanged. Reading OptimizeTreatmentUseForm here creates
        /// that pane if it does not exist yet.
        /// </summary>
        private void Optimize_Refresh()
        {
            if (this._SDM.Strategy.ConstraintsOptimizer.Count > 0)
            {
                this.Optimize(false);
            }
            else if (this.OptimizeTreatmentUseForm.NoneSelected)
            {
                this.Optimize(true);
            }
            else
            {
                this.OnDataChanged();    
            }
        }

        #region Dock Panel Config File
        /// <summary>
        /// Throws away any existing panes and docks fresh ones as documents.
        /// </summary>
        private void ApplyDefaultDockPanelState()
        {
            Trace.WriteLine("Applying default Dock Panel state", typeof(OptimizeDesignForm).Name);

            if (this._OptimizeBudgetForm != null)
            {
                this._OptimizeBudgetForm.Dispose();
            }
            // Setting null through the property detaches the handler, so the getter below builds
            // and hooks a new instance.
            this.OptimizeBudgetForm = null;

            if (this._OptimizeTreatmentUseForm != null)
            {
                this._OptimizeTreatmentUseForm.Dispose();
            }
            this.OptimizeTreatmentUseForm = null;


            this.OptimizeTreatmentUseForm.Show(this._DockPanel, DockState.Document);
            this.OptimizeBudgetForm.Show(this._DockPanel, DockState.Document);

            // Shown again after the budget pane is docked, so the treatment-use pane ends up in
            // front.
            this.OptimizeTreatmentUseForm.Show();
        }

        /// <summary>
        /// An empty or missing saved layout goes straight to the default layout.
        /// </summary>
        private void ApplySavedDockPanelState()
        {
            // Loads dock panel settings from a persisted dockpanel config file
            string persist = this._SDM.UserSettings.DockPanelStateXMLOptimize;
            if (string.IsNullOrEmpty(persist))
            {
                ApplyDefaultDockPanelState();
            }
            else
            {
                List<Type> loadedFormTypes = new List<Type>();
                // Maps each persisted content string (a pane's type name) to the matching lazily
                // created pane and records which types were found; any other string returns null.
                DeserializeDockContent dockContentResolver = (persistString) =>
                {
                    if (persistString == typeof(OptimizeBudgetForm).ToString())
                    {
                        loadedFormTypes.Add(typeof(OptimizeBudgetForm));
                        return this.OptimizeBudgetForm;
                    }
                    else if (persistString == typeof(OptimizeTreatmentUseForm).ToString())
                    {
                        loadedFormTypes.Add(typeof(OptimizeTreatmentUseForm));
                        return this.OptimizeTreatmentUseForm;
                    }
                    return null;
                };
                try
                {
                    Trace.WriteLine("Applying saved dock panel state", typeof(OptimizeDesignForm).Name);

                    // LoadFromXml reads a stream, so the saved string is written into memory as
                    // UTF-16 and rewound to the start before loading.
                    using (MemoryStream stream = new MemoryStream())
                    {
                        using (StreamWriter writer = new StreamWriter(stream, System.Text.Encoding.Unicode))
                        {
                            writer.Write(persist);
                            writer.Flush();
                            stream.Seek(0, SeekOrigin.Begin);
                            this._DockPanel.LoadFromXml(stream, dockContentResolver);
                        }
                    }
                    // Now check that the necessary forms were loaded in the applied config
                    foreach (Type type in new Type[] { typeof(OptimizeBudgetForm), typeof(OptimizeTreatmentUseForm) })
                    {
                        if (!loadedFormTypes.Contains(type))
                        {
                            Trace.WriteLine("Reverting DockPanelState to default", typeof(OptimizeDesignForm).Name);
                            ApplyDefaultDockPanelState();
                            break;
                        }
                    }
                }
                catch (Exception saveConEx)
                {
                    // A bad saved layout is only traced and never reaches the user; the default
                    // layout replaces it.
                    Trace.WriteLine("Swallowed exception (" + saveConEx.GetType().Name + ") Loading Saved DockPanelState: " + saveConEx.ToHumanReadableString(), typeof(OptimizeDesignForm).Name);
                    ApplyDefaultDockPanelState();
                }
            }
        }
        #endregion

        #region Optimization
        /// <summary>
        /// Passes reset through to AltOptimizer.Run; Optimize_Refresh uses true only when there are
        /// no constraints and no treatment is selected.
        /// </summary>
        private void Optimize(bool reset = false)
        {
            // Because the optimization code can be long running,
            // we run it on a background thread

            EventHandler<bool> _Finished = null;
            EventHandler<int> _Optimized = null;
            EventHandler<int> _Processed = null;

            // Assigned just before the dialog is shown; the delegate only reads it once the status
            // form runs the task.
            LongProcessStatusForm statusForm = null;

            ThreadStart executorTask = delegate()
            {
                try
                {
                    statusForm.SetSubStatus("Gathering needed data....");
                    this._Optimizer = new AltOptimizer(this._SDM.Strategy);

                    _Finished += (sender, success) => {
                        if (success)
                        {
                            statusForm.SetSubStatus("Optimization Completed....");
                        }
                        else
                        {
                            statusForm.SetSubStatus("Optimization Failed....");
                        }
                        // A failed Finished event sets this to false, so the finally block
                        // publishes nothing.
                        done = success;

                        // Unregister optimizer events
                        this._Optimizer.Finished -= _Finished;
                        this._Optimizer.Optimized -= _Optimized;
                        this._Optimizer.Processed -= _Processed;
                    };
                    this._Optimizer.Finished += _Finished;

                    _Optimized = (sender, year) =>
                    {
                        statusForm.SetSubStatus("Completed Optimization for year: " + year);
                    };
                    this._Optimizer.Optimized += _Optimized;

                    // Using += on a null delegate is the same as assigning it.
                    _Processed += (sender, year) =>
                    {
                        statusForm.SetSubStatus("Completed Process for year: " + year);
                    };
                    this._Optimizer.Processed += _Processed;

                    try
                    {
                        this._Optimizer.Run(reset);
                    }
                    catch (Exception opEx)
                    {
                        // The exception will happen on another thread,
                        // So we pick it up and remove the exception object
                        // so that the stack trace doesn't get displayed.
                        // We still want to display the exception message though,
                        // so let's take it and show it in a dialog.
                        this.DoOnUIThread(() =>
                        {
                            MessageBox.Show(this, opEx.Message, "Optimizer", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }, false);
                    }

                    // Returning here still runs the finally block, which is where results are
                    // published.
                    return;
                }
                catch (Exception e)
                {
                    // Catches failures outside Run itself, such as building the optimizer or
                    // wiring its events.
                    CommonUtils.DisplayException(e, Form.ActiveForm);
                }
                finally
                {
                    // Unregister optimizer events
                    this._Optimizer.Finished -= _Finished;
                    this._Optimizer.Optimized -= _Optimized;
                    this._Optimizer.Processed -= _Processed;

                    // Results are published on the UI thread, first on the data manager and then
                    // through this form's own DataChanged.
                    if (this.done)
                    {
                        this.DoOnUIThread((MethodInvoker)delegate
                        {
                            this._SDM.OnDataChanged();
                            this.OnDataChanged();
                        }, false);
                    }
                }
            };

            // The status form gets the task and is shown modally over this form.
            statusForm = new LongProcessStatusForm(executorTask, "Beginning Optimizer");
            statusForm.ShowDialog(this);
        }
        #endregion

#region Form Logic
        /// <summary>
        /// Rebuilds both grids before optimizing so the optimizer's output lands in current grids,
        /// then repaints both panes.
        /// </summary>
        public void RebuildForms()
        {
            try
            {
                this.OptimizeTreatmentUseForm.RebuildGrid();
                this.OptimizeBudgetForm.RebuildGrid();

                this.Optimize_Refresh();

                this.OptimizeTreatmentUseForm.Refresh();
                this.OptimizeBudgetForm.Refresh();
            }
            catch (Exception e)
            {
                CommonUtils.DisplayException(e, this);
            }
        }

        /// <summary>
        /// Applies whatever was left pending in manual mode, doing the same work the automatic
        /// handlers would have done.
        /// </summary>
        public void ManuallyApplyChanges()
        {
            try
            {
                // Rebuilds the design data only if a treatment-use change was deferred, then
                // rebuilds the budget grid to match it.
                if (this._TreatmentUseFormChanged)
                {
                    // Have to rebuild to redo included selection
                    this._SDM.BuildInitialOptimizeDesignData();
                    this.OptimizeBudgetForm.RebuildGrid();
                }
                this._TreatmentUseFormChanged = false;

                this.Optimize_Refresh();

                this.OptimizeTreatmentUseForm.Refresh();
                this.OptimizeBudgetForm.Refresh();
            }
            catch (Exception e)
            {
                CommonUtils.DisplayException(e, this);
            }
        }
        #endregion

        /// <summary>
        /// SaveAsXml writes to a file, so the layout goes through a uniquely named file under
        /// LocalAppDataPath, is read back as a string and stored in the user settings.
        /// </summary>
        public void UpdateDockPanelStateXML()
        {
            try
            {
                string path = CoreUtils.LocalAppDataPath + System.IO.Path.GetFileName(System.IO.Path.GetTempFileName());
                try
                {
                    this._DockPanel.SaveAsXml(path);
                    string xmlstring = File.ReadAllText(path);
                    this._SDM.UserSettings.DockPanelStateXMLOptimize = xmlstring;
                    this._SDM.UserSettings.Save();
                }
                finally
                {
                    // A failed delete is only traced, so it cannot hide the result or error of the
                    // save above.
                    try
                    {
                        File.Delete(path);
                    }
                    catch (Exception delEx)
                    {
                        Trace.WriteLine("Swallowed exception (" + delEx.GetType().Name + ") trying to delete temp dockpanel state persistance file: " + path + " : " + delEx.ToHumanReadableString(), typeof(StrategyDesignDockParent).Name);
                    }
                }
            }
            catch (Exception e)
            {
                CommonUtils.DisplayException(e, this);
            }
        }

        #region Overrides
        /// <summary>
        /// Each pane is disposed in its own try block, so a failure with one does not stop the
        /// other; setting each to null through its property also detaches this form's handler.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                try
                {
                    if (this._OptimizeBudgetForm != null)
                    {
                        this._OptimizeBudgetForm.Dispose();
                    }
                    this.OptimizeBudgetForm = null;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Disposing of OptimizeBudgetForm: " + ex.ToString(), typeof(OptimizeDesignForm).Name);
                }

                try
                {
                    if (this._OptimizeTreatmentUseForm != null)
                    {
                        this._OptimizeTreatmentUseForm.Dispose();
                    }
                    this.OptimizeTreatmentUseForm = null;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Disposing of OptimizeTreatmentUseForm: " + ex.ToString(), typeof(OptimizeDesignForm).Name);
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Lays out the form: a one-cell table panel fills the form and holds the dock panel, and
        /// Shown is wired to Form_Shown, which restores the layout.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptimizeDesignForm));
            this._StrategyTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._DockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this._StrategyTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _StrategyTableLayoutPanel
            // 
            this._StrategyTableLayoutPanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.InsetDouble;
            this._StrategyTableLayoutPanel.ColumnCount = 1;
            this._StrategyTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._StrategyTableLayoutPanel.Controls.Add(this._DockPanel, 0, 0);
            this._StrategyTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._StrategyTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._StrategyTableLayoutPanel.Name = "_StrategyTableLayoutPanel";
            this._StrategyTableLayoutPanel.RowCount = 1;
            this._StrategyTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._StrategyTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._StrategyTableLayoutPanel.Size = new System.Drawing.Size(320, 482);
            this._StrategyTableLayoutPanel.TabIndex = 11;
            // 
            // _DockPanel
            // 
            this._DockPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._DockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DockPanel.DockBackColor = System.Drawing.SystemColors.Control;
            this._DockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingWindow;
            this._DockPanel.Location = new System.Drawing.Point(6, 6);
            this._DockPanel.Name = "_DockPanel";
            this._DockPanel.Size = new System.Drawing.Size(308, 470);
            this._DockPanel.TabIndex = 3;
            // 
            // OptimizeDesignForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(320, 482);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.ControlBox = false;
            this.Controls.Add(this._StrategyTableLayoutPanel);
            this.HideOnClose = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptimizeDesignForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.TabText = "Optimize Design";
            this.Text = "Optimize Design";
            this.Shown += new System.EventHandler(this.Form_Shown);
            this._StrategyTableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
