/*
 * Lets the user pick one strategy from a first list and any number of comparable strategies from a
 * second list. LoadControl fills the first panel with one FirstCompareStrategiesControl per
 * eligible strategy and wires their expand, collapse, select and deselect events to handlers here.
 * Selecting an item deselects the others, fetches and caches its comparable strategies, and
 * rebuilds the primary display and the second list before raising HasSelection. Deselecting clears
 * the second list and, outside a selection in progress, raises SelectionCleared. The search box
 * hides non-matching first-list items, and GetResults returns the chosen strategy followed by the
 * ticked comparables.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Road.OM.Strategy;
using VELVATEC.Roadsoft.Road.Properties;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Road.Forms
{
    public partial class CompareStrategySelectionControl : UserControl
    {
        // Backing fields
        private StrategyDataManager _StrategyDataManager;
        /// <summary>
        /// Set only while Control_ButtonSelected runs, so deselection handling triggered during it
        /// skips clearing the primary display and raising SelectionCleared.
        /// </summary>
        private bool _EventLock; // Controls toggling of some event handlers from within other event handlers
        /// <summary>
        /// Read and then reset by NarrowList, so it applies to at most one search run.
        /// </summary>
        private bool _ExactMatch; // Makes the next search of the first list require an exact match
        /// <summary>
        /// All four images are built once in the constructor and handed to every item control, so
        /// items never rescale them themselves.
        /// </summary>
        private Image _CollapseImage;
        private Image _ExpandImage;
        private Image _AcceptImage;
        private Image _CancelImage;

        /// <summary>
        /// These strings are both the combo box entries and the keys NarrowList compares against,
        /// so a change must keep the two matching.
        /// </summary>
        private const string SEARCH_COMBO_STRATEGYNAME = "Strategy Name";
        private const string SEARCH_COMBO_BASEYEAR = "Base Year";
        private const string SEARCH_COMBO_FILTERNAME = "Filter Name";
        private const string SEARCH_COMBO_DATERUN = "Date Run";

        // ----- Constructor -----
        public CompareStrategySelectionControl()
        {
            InitializeComponent();

            _SearchCombo.Items.Add(SEARCH_COMBO_STRATEGYNAME);
            _SearchCombo.Items.Add(SEARCH_COMBO_BASEYEAR);
            _SearchCombo.Items.Add(SEARCH_COMBO_FILTERNAME);
            _SearchCombo.Items.Add(SEARCH_COMBO_DATERUN);
            // Selecting the first entry means _SearchCombo.SelectedItem is never null when a
            // search runs.
            _SearchCombo.SelectedIndex = 0;

            // DPI Requirements
            _CollapseImage = Utilities.RescaleImageForHighDPI(SharedUtils.ResizeImage(Resources.CollapseArrow, 17, 17), this);
            _ExpandImage = Utilities.RescaleImageForHighDPI(SharedUtils.ResizeImage(Resources.ExpandArrow, 17, 17), this);
            _AcceptImage = Utilities.RescaleImageForHighDPI(Resources.checkmark_16.ToBitmap(), this);
            _CancelImage = Utilities.RescaleImageForHighDPI(Resources.x_mark_16.ToBitmap(), this);
        }

        #region Events

        // HasSelection fires when a comparison has been selected (ok button becomes live)
        public event EventHandler HasSelection;
        // SelectionCleared fires when the selected Strategy of the first list is deselected (OK button becomes inactive)
        public event EventHandler SelectionCleared;

        #endregion

        // Loads data and fills the first selection list
        public void LoadControl(StrategyDataManager sdm)
        {
            // Kept for Control_ButtonSelected's comparable-strategy lookups, so LoadControl must
            // run before any item can be selected.
            _StrategyDataManager = sdm;

            // Add selectable strategies to control
            foreach (Road.OM.Strategy.Strategy s in sdm.StrategyList)
            {
                // Lists only strategies with a FilterID other than -1 that have at least one
                // subtype whose Use flag is true.
                if (s.FilterID != -1 && s.GetSubtypeIDsAndUseValues().FirstOrDefault(subtype => subtype.Use) != null)
                {
                    FirstCompareStrategiesControl item = new FirstCompareStrategiesControl(s, _ExpandImage, _CollapseImage);
                    item.ButtonExpanded += new EventHandler(Control_ButtonExpanded);
                    item.ButtonCollapsed += new EventHandler(Control_ButtonCollapsed);
                    item.ButtonDeselected += new EventHandler(Control_ButtonDeselected);
                    item.ButtonSelected += new EventHandler(Control_ButtonSelected);
                    _FirstSelectionFlowLayoutPanel.Controls.Add(item);
                    // The item is added to the panel before its button image is set up, the same
                    // add-then-initialise order used for the second-list controls.
                    item.InitializeExpandCollapseButtonImage();
                }
            }

            // Add events
            _FirstSelectionFlowLayoutPanel.Paint += new PaintEventHandler(FlowLayoutPanel_Paint);
            _AdditionalSelectionsFlowLayoutPanel.Paint += new PaintEventHandler(FlowLayoutPanel_Paint);
        }


        /// <summary>
        /// Panel widths alternate between 321 and 338 times the DPI factor, 17 pixels apart,
        /// widening while the vertical scrollbar is shown and narrowing when it goes. DeviceDpi /
        /// 96 is integer division, so at 120 or 144 DPI the factor is 1 and at 192 it is 2.
        /// </summary>
        private void FlowLayoutPanel_Paint(object sender, PaintEventArgs e)
        {
            FlowLayoutPanel fp = sender as FlowLayoutPanel;

            if (fp.VerticalScroll.Visible)
            {
                // Only the two known widths are switched, so a panel set to any other width is
                // left alone.
                if (fp.Width == this.DeviceDpi / 96 * 321)
                {
                    fp.Width = this.DeviceDpi / 96 * 338;
                }
            }
            else
            {
                if (fp.Width == this.DeviceDpi / 96 * 338)
                {
                    fp.Width = this.DeviceDpi / 96 * 321;
                }
            }
        }

        /// <summary>
        /// Treats each item as 40 pixels high; with 10 items at factor 1 the rows need 400, so a
        /// 661-pixel panel is narrowed back to 321.
        /// </summary>
        private void Control_ButtonCollapsed(object sender, EventArgs e)
        {
            if (_FirstSelectionFlowLayoutPanel.Height > this.DeviceDpi / 96 * 40 * _FirstSelectionFlowLayoutPanel.Controls.Count)
            {
                _FirstSelectionFlowLayoutPanel.Width = this.DeviceDpi / 96 * 321;
            }
        }

        private void Control_ButtonExpanded(object sender, EventArgs e)
        {
            FirstCompareStrategiesControl expanded = sender as FirstCompareStrategiesControl;

            _FirstSelectionFlowLayoutPanel.SuspendLayout();
            // Adds the expanded item's extra height to the 40-per-item estimate and widens the
            // panel when the content will outgrow it.
            if (_FirstSelectionFlowLayoutPanel.Height < this.DeviceDpi / 96 * 40 * _FirstSelectionFlowLayoutPanel.Controls.Count + expanded.ExpandedHeight)
            {
                _FirstSelectionFlowLayoutPanel.Width = this.DeviceDpi / 96 * 338;
            }

            // Collapses every other item, so at most one first-list item stays expanded.
            foreach (FirstCompareStrategiesControl item in _FirstSelectionFlowLayoutPanel.Controls)
            {
                if (item.Strategy.StrategyID != expanded.Strategy.StrategyID)
                {
                    item.Collapse(false);
                }
            }
            _FirstSelectionFlowLayoutPanel.ResumeLayout();
        }

        #region Control Events

        private void Control_ButtonSelected(object sender, EventArgs e)
        {
            // OnDeselect on the other items may raise ButtonDeselected. The lock keeps
            // Control_ButtonDeselected from removing the primary display or signalling a cleared
            // selection mid-switch.
            _EventLock = true;

            FirstCompareStrategiesControl selection = sender as FirstCompareStrategiesControl;
            SecondCompareStrategiesControl primary_display_control;

            // If any other collection is selected, deselect it
            foreach (FirstCompareStrategiesControl item in _FirstSelectionFlowLayoutPanel.Controls)
            {
                if (item.Strategy.StrategyID != selection.Strategy.StrategyID)
                {
                    item.OnDeselect();
                }
            }

            // Get selection's list of comparable selections
            if (selection.ComparableStrategies == null)
            {
                // Fetched once per item and cached on it, so reselecting the same strategy reuses
                // the earlier list.
                selection.ComparableStrategies = _StrategyDataManager.ComparableStrategiesList(selection.Strategy);
            }

            // Suspend layout of AdditionalSelectionFlowLayoutPanel
            _AdditionalSelectionsFlowLayoutPanel.SuspendLayout();

            // Uses the same 40-pixel row estimate, picking the wider width when the comparable
            // rows would exceed the panel height.
            _AdditionalSelectionsFlowLayoutPanel.Width = selection.ComparableStrategies.Count * (this.DeviceDpi / 96) * 40 > _AdditionalSelectionsFlowLayoutPanel.Height ? this.DeviceDpi / 96 * 338 : this.DeviceDpi / 96 * 321;

            // Clear existing controls from AdditionalSelectionFlowLayoutPanel
            _AdditionalSelectionsFlowLayoutPanel.Controls.Clear();

            // Remove any pre-existing primary display control and add updated one
            _PrimaryDisplayFlowLayoutPanel.Controls.Clear();
            // The chosen strategy is shown as a selected, locked entry above the comparable list.
            primary_display_control = new SecondCompareStrategiesControl(selection.Strategy, _AcceptImage, _CancelImage);
            _PrimaryDisplayFlowLayoutPanel.Controls.Add(primary_display_control);
            primary_display_control.Initialize();
            primary_display_control.Select();
            primary_display_control.Disabled = true; // Locks toggling of 'select' property

            // Add new controls to AdditionalSelectionFlowLayoutPanel
            foreach (Road.OM.Strategy.Strategy item in selection.ComparableStrategies)
            {
                SecondCompareStrategiesControl comparable_item = new SecondCompareStrategiesControl(item, _AcceptImage, _CancelImage);
                _AdditionalSelectionsFlowLayoutPanel.Controls.Add(comparable_item);
                comparable_item.Initialize();
            }
            _AdditionalSelectionsFlowLayoutPanel.ResumeLayout();

            _EventLock = false;

            // Raised after the lock is released and both panels are rebuilt.
            OnHasSelection();
        }

        /// <summary>
        /// Runs for both user deselection and deselection forced by another item's selection, so
        /// the second list is cleared in both cases.
        /// </summary>
        private void Control_ButtonDeselected(object sender, EventArgs e)
        {
            // Remove additional selection controls as collection is now altered
            _AdditionalSelectionsFlowLayoutPanel.Controls.Clear();
            _AdditionalSelectionsFlowLayoutPanel.Width = this.DeviceDpi / 96 * 321;

            // Can't use disabled property, because it needs to be set back to false after first selection is deselected, otherwise further clicks to first selection control will have no effect
            if (!_EventLock)
            {
                _PrimaryDisplayFlowLayoutPanel.Controls.Clear();
                OnSelectionCleared();
            }
        }

        /// <summary>
        /// Both context menu actions act only on the comparable list, never on the primary display
        /// entry.
        /// </summary>
        private void _Select_ContextButton_Click(object sender, EventArgs e)
        {
            foreach (SecondCompareStrategiesControl item in _AdditionalSelectionsFlowLayoutPanel.Controls)
            {
                item.Select();
            }
        }

        private void _Deselect_ContextButton_Click(object sender, EventArgs e)
        {
            foreach (SecondCompareStrategiesControl item in _AdditionalSelectionsFlowLayoutPanel.Controls)
            {
                item.Unselect();
            }
        }
        #endregion

        #region Search Box Events

        private void _FirstSelectionSearchTextBox_Search(object sender, EventArgs e)
        {
            try
            {
                // Any exception from the narrowing is shown to the user over the parent form
                // instead of propagating out of the event.
                NarrowList(_FirstSelectionSearchTextBox.Text, _SearchCombo.SelectedItem.ToString());
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, ParentForm);
            }
        }
        #endregion

        /// <summary>
        /// Copies the parent's font onto every child control whenever the parent's font changes.
        /// </summary>
        protected override void OnParentFontChanged(EventArgs e)
        {
            base.OnParentFontChanged(e);
            Utilities.SetFontForAllControls(this, Parent.Font);
        }

        /// <summary>
        /// Name and filter are lower-cased, so matching them ignores case. Date run and base year
        /// use plain ToString against the lower-cased input. An empty search string matches every
        /// item in contains mode.
        /// </summary>
        private void NarrowList(string compareString, string compareMethod)
        {
            _FirstSelectionFlowLayoutPanel.SuspendLayout();
            foreach (FirstCompareStrategiesControl item in _FirstSelectionFlowLayoutPanel.Controls)
            {
                // Using sql LIKE wildcards '%' and '_' has no effect in the .contains() method.  If using wildcards becomes a requirement, a regular expression filter needs to be written.  
                string comparisonString = "";
                // Determine how to compare the input
                if (compareMethod.Equals(SEARCH_COMBO_STRATEGYNAME))
                    comparisonString = item.Strategy.StrategyName.ToLower();
                else if (compareMethod.Equals(SEARCH_COMBO_FILTERNAME))
                    comparisonString = item.Strategy.FilterName.ToLower();
                else if (compareMethod.Equals(SEARCH_COMBO_DATERUN))
                    comparisonString = item.Strategy.DateRun.ToString();
                else if (compareMethod.Equals(SEARCH_COMBO_BASEYEAR))
                    comparisonString = item.Strategy.BaseYear.ToString();

                // Compare
                if (!_ExactMatch && comparisonString.Contains(compareString.ToLower()))
                {
                    item.Visible = true;
                }
                else if (_ExactMatch && comparisonString.Equals(compareString.ToLower()))
                {
                    item.Visible = true;
                }
                else
                {
                    // A hidden item is also collapsed and deselected, so the selection can never
                    // rest on an item the user cannot see.
                    item.Visible = false;
                    if (item.Expanded) item.Collapse(true);
                    if (item.Selected) item.OnDeselect();
                }
            }
            _FirstSelectionFlowLayoutPanel.ResumeLayout();
            
            // Set back to false
            _ExactMatch = false;
        }

        /// <summary>
        /// Puts the name into the search box and arms exact matching for the next NarrowList run.
        /// </summary>
        private void LimitList(string limitTo)
        {
            _FirstSelectionSearchTextBox.Text = limitTo;
            _ExactMatch = true;
        }

        /// <summary>
        /// Selects and expands the first-list item with the same StrategyID. Exact matching is by
        /// lower-cased name, so other strategies whose names differ only in case would stay
        /// visible. If no item has that ID, nothing changes.
        /// </summary>
        public void LimitListExclusivelyTo(Road.OM.Strategy.Strategy strat)
        {
            foreach (FirstCompareStrategiesControl control in _FirstSelectionFlowLayoutPanel.Controls)
            {
                if (control.Strategy.StrategyID == strat.StrategyID)
                {
                    LimitList(strat.StrategyName);

                    control.OnSelect();                 
                    control.Expand(true);
                }
            }
        }

        /// <summary>
        /// strats[0] becomes the primary selection and the rest tick matching comparables; an empty
        /// list throws from the indexer.
        /// </summary>
        public void LimitListExclusivelyTo(List<Road.OM.Strategy.Strategy> strats)
        {
            // Select the 'primary display' strategy (all other selections return object's 'Selected' property to false)
            // Also expands control
            LimitListExclusivelyTo(strats[0]);
            // Get list of controls in _AdditionalSelectionFLowLayoutPanel control that match passed strategies and select them
            foreach (SecondCompareStrategiesControl control in (from SecondCompareStrategiesControl control in _AdditionalSelectionsFlowLayoutPanel.Controls
                                                                join Road.OM.Strategy.Strategy strat in strats on control.Strategy.StrategyID equals strat.StrategyID
                                                                select control)) // LINQ statement
            {
                control.Select();
            }
        }

        #region Events

        private void OnHasSelection()
        {
            // Copying the delegate first means a handler removed after the null check cannot cause
            // a null call.
            EventHandler handler = HasSelection;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void OnSelectionCleared()
        {
            EventHandler handler = SelectionCleared;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        #endregion

        /// <summary>
        /// The returned list holds the chosen first-list strategy, if any, followed by the selected
        /// comparables in panel order.
        /// </summary>
        internal List<Road.OM.Strategy.Strategy> GetResults()
        {
            List<Road.OM.Strategy.Strategy> results = new List<Road.OM.Strategy.Strategy>();
            foreach (FirstCompareStrategiesControl control in _FirstSelectionFlowLayoutPanel.Controls)
            {
                if (control.Selected) results.Add(control.Strategy);
            }

            // Throws if more than one first-list item reports Selected, before any comparables are
            // added.
            if (results.Count > 1)
            {
                throw new System.ArgumentOutOfRangeException("More than one selected Strategy from first list.");
            }
            else
            {
                foreach (SecondCompareStrategiesControl control in _AdditionalSelectionsFlowLayoutPanel.Controls)
                {
                    if (control.Selected) results.Add(control.Strategy);
                }
            }

            return results;
        }
    }
}
