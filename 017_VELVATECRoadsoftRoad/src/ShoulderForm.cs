/*
 * Shows and edits the left and right shoulders of the road data manager's current segment in a
 * dockable property grid. PopulateData clears and rebuilds the grid whenever the form is shown,
 * the current segment changes, segment changes are undone, or the parent form raises RefreshForms.
 * Each Type and WidthString row is bound to one of the segment's four shoulder objects (Left1,
 * Left2, Right1, Right2), so grid edits go straight to those objects. Hyperlink rows, told apart
 * by the negative ids in PropertyIDs, open the shoulder type lookup editor or copy one side's
 * values onto the other. Write permission is checked once, in the constructor; without ReadWrite
 * the whole grid is disabled.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.UI;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;
using VELVATEC.Roadsoft.Shared.Forms;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Road
{
    /// <summary>
    /// Holds no segment state of its own: every rebuild reads the current segment from the data
    /// manager again.
    /// </summary>
    public class ShoulderForm : RSLDCBaseDockableForm
    {
        #region Fields

        /// <summary>
        /// Supplies the current segment and raises the segment-changed and undo events that trigger
        /// a rebuild.
        /// </summary>
        private RoadDataManager _RoadDataManager;
        private ViewManager _ViewManager;
        /// <summary>
        /// Kept so Dispose can remove the RefreshForms handler that the constructor adds.
        /// </summary>
        private RoadModuleDockParentForm _Parent;
        private System.ComponentModel.IContainer components;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;

        #endregion

        #region Private Enumerators

        /// <summary>
        /// Hyperlink rows are appended with these ids, and the click handler switches on them.
        /// Ordinary rows use 0 or the segment ID instead. Both Type 1 rows share LookupEditType, so
        /// either edit link opens the same lookup.
        /// </summary>
        private enum PropertyIDs
        {
            LookupEditType = -5,
            LeftToRight = -6,
            RightToLeft = -7
        }


        #endregion

        #region Constructor

        /// <summary>
        /// Each event subscribed here is removed again in Dispose, which releases the form from the
        /// parent's and data manager's event lists.
        /// </summary>
        public ShoulderForm(RoadModuleDockParentForm parent, RoadDataManager roadDataManager, ViewManager viewManager)
        {
            InitializeComponent();
            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);
            _RoadDataManager = roadDataManager;
            _Parent = parent;
            _Parent.RefreshForms += _Parent_RefreshForms;

            _RoadDataManager.CurrentSegmentChanged += _RoadDataManager_SegmentSelectionChanged;
            _RoadDataManager.SegmentChangesUndone += _RoadDataManager_SegmentChangesUndone;

            _ViewManager = viewManager;
            // Passing false makes the check silent. A read-only user still sees the values, but
            // the disabled grid accepts no edits or link clicks.
            if (!GetWritePermissions(false))
                _SmartPropertyGrid.Enabled = false;
        }

        #endregion

        #region EventHandlers

        /// <summary>
        /// Populates the grid after the form is shown.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_Shown(object sender, EventArgs e)
        {
            // Exceptions from the first population are shown to the user instead of escaping the
            // Shown event.
            try
            {
                PopulateData();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Rebuilds so the grid shows the restored values. Unlike the Shown and segment-change
        /// handlers, there is no try/catch here, so an exception from PopulateData propagates to
        /// the code that raised the event.
        /// </summary>
        private void _RoadDataManager_SegmentChangesUndone(object sender, EventArgs e)
        {
            PopulateData();
        }

        /// <summary>
        /// Repopulates the grid when the current segment in RoadDataManager changes.
        /// </summary>
        /// <param name="previousSegment"></param>
        private void _RoadDataManager_SegmentSelectionChanged(Segment previousSegment)
        {
            try
            {
                PopulateData();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }


        /// <summary>
        /// Handles the 'link/button' type clicks from the property grid.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _SmartPropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
        {
            try
            {
                // The clicked row's id picks the action; a click on a row whose id is not listed
                // falls through the switch and does nothing.
                int id = e.PropertyEnum.Property.Id;
                // The user's Road module permission is passed to the lookup editor along with the
                // module type and the shoulder type lookup.
                var permission = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Road];
                switch (id)
                {
                    case (int)PropertyIDs.LookupEditType:
                        EnhancedLookupTableEditForm.EditLookup(Lookups.Instance.ModuleType, Lookups.ShoulderTypeLookup, permission);
                        // Sets the static ItemsUpdated flag on the list box editor once the lookup
                        // edit dialog returns.
                        EnhancedLookupListBoxEditor.ItemsUpdated = true;
                        break;
                    // Copies both shoulder levels, Left1 to Right1 and Left2 to Right2, passing
                    // the left object first as the message text implies. The grid is not rebuilt
                    // here.
                    case (int)PropertyIDs.LeftToRight:
                        if (MessageBox.Show("Copy Left Values to Right Shoulder?", "Copy Left Values", System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                        {
                            // Choosing No returns before any values are copied.
                            return;
                        }
                        DALRINOR.Roadsoft.Shared.PCL.IShoulder leftShoulder1 = _RoadDataManager.CurrentSegment.Shoulders.Left1;
                        DALRINOR.Roadsoft.Shared.PCL.IShoulder rightShoulder1 = _RoadDataManager.CurrentSegment.Shoulders.Right1;
                        Shoulder.CopyValues(leftShoulder1, rightShoulder1);

                        DALRINOR.Roadsoft.Shared.PCL.IShoulder leftShoulder2 = _RoadDataManager.CurrentSegment.Shoulders.Left2;
                        DALRINOR.Roadsoft.Shared.PCL.IShoulder rightShoulder2 = _RoadDataManager.CurrentSegment.Shoulders.Right2;
                        Shoulder.CopyValues(leftShoulder2, rightShoulder2);

                        break;
                    // Mirror of the left-to-right case: Right1 is passed first to copy onto Left1,
                    // then Right2 onto Left2.
                    case (int)PropertyIDs.RightToLeft:
                        if (MessageBox.Show("Copy Right Values to Left Shoulder?", "Copy Right Values", System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                        {
                            return;
                        }

                        DALRINOR.Roadsoft.Shared.PCL.IShoulder rightShoulderR1 = _RoadDataManager.CurrentSegment.Shoulders.Right1;
                        DALRINOR.Roadsoft.Shared.PCL.IShoulder leftShoulderR1 = _RoadDataManager.CurrentSegment.Shoulders.Left1;
                        Shoulder.CopyValues(rightShoulderR1, leftShoulderR1);

                        DALRINOR.Roadsoft.Shared.PCL.IShoulder rightShoulderR2 = _RoadDataManager.CurrentSegment.Shoulders.Right2;
                        DALRINOR.Roadsoft.Shared.PCL.IShoulder leftShoulderR2 = _RoadDataManager.CurrentSegment.Shoulders.Left2;
                        Shoulder.CopyValues(rightShoulderR2, leftShoulderR2);

                        break;
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Populates the data grid when the parent form signals for all child forms to update.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _Parent_RefreshForms(object sender, EventArgs e)
        {
            PopulateData();
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Used to populate the content of the form dynamically
        /// </summary>
        private void PopulateData()
        {
            // Clearing first lets each call rebuild the tree from scratch instead of appending
            // rows after the previous ones.
            _SmartPropertyGrid.Clear();
            // With no current segment the grid shows only a placeholder category, and every
            // shoulder access below is skipped.
            if (_RoadDataManager.CurrentSegment == null)
            {
                _SmartPropertyGrid.AppendRootCategory(0, "No Segment Selected");
                return;
            }

            int segmentID;
            // Used as the id for the Type 2 and Width 2 rows, while Type 1 and Width 1 rows use 0.
            segmentID = _RoadDataManager.CurrentSegment.ID;

            var segmentCategory = _SmartPropertyGrid.AppendRootCategory(0, "Left Shoulder");
            var left1Category = _SmartPropertyGrid.AppendProperty(segmentCategory, 0, "Type 1",
                _RoadDataManager.CurrentSegment.Shoulders.Left1, "Type",
                attributes: new Attribute[1] { new PropertyValueDisplayedAsAttribute(false, Lookups.ShoulderTypeLookup.ToArray()) });
            // The edit-lookup link sits under the Type 1 row and is collapsed right after it is
            // added.
            var left1EditLink = _SmartPropertyGrid.AppendHyperLinkProperty(left1Category, (int)PropertyIDs.LookupEditType, "Edit Lookup Values...");
            _SmartPropertyGrid.ExpandProperty(left1EditLink, false);

            // Width 1 also serves as the parent node of the Type 2 and Width 2 rows, so the second
            // shoulder appears only when this row is expanded.
            PropertyEnumerator lefType1WidthProp = _SmartPropertyGrid.AppendProperty(
                segmentCategory, 0, "Width 1",
                _RoadDataManager.CurrentSegment.Shoulders.Left1,
                "WidthString");
            // Limits the bound WidthString value to the range 0 through 999.99.
            lefType1WidthProp.Property.Value.Validator = new PropertyValidatorMinMaxEx(decimal.Zero, 999.99m);

            // Appended under Width 1 rather than the category, which nests the second shoulder
            // beneath the first.
            var left2Category = _SmartPropertyGrid.AppendProperty(
                lefType1WidthProp, segmentID, "Type 2",
                _RoadDataManager.CurrentSegment.Shoulders.Left2, "Type",
                attributes: new Attribute[1] { new PropertyValueDisplayedAsAttribute(false, Lookups.ShoulderTypeLookup.ToArray()) });

            _SmartPropertyGrid.AppendProperty(lefType1WidthProp, segmentID, "Width 2",
                _RoadDataManager.CurrentSegment.Shoulders.Left2, "WidthString").Property.Value.Validator = new PropertyValidatorMinMaxEx(decimal.Zero, 999.99m);

            // On the left side the copy link comes after the shoulder rows; on the right side it
            // is added first, so it appears at the top of that category.
            _SmartPropertyGrid.AppendHyperLinkProperty(segmentCategory, (int)PropertyIDs.LeftToRight, "Copy Left Values to Right...", "");
            // Width 1 is expanded only when Left1 has a real type: ID above 0 and a description
            // other than "None". For example, a type with ID 0, or one described as "None", leaves
            // Type 2 and Width 2 hidden.
            if (_RoadDataManager.CurrentSegment.Shoulders.Left1.Type.ID > 0 && _RoadDataManager.CurrentSegment.Shoulders.Left1.Type.Description != "None")
            {
                _SmartPropertyGrid.ExpandProperty(lefType1WidthProp, true);
            }

            // The variable is reused; from here on new rows go under the Right Shoulder category.
            segmentCategory = _SmartPropertyGrid.AppendRootCategory(0, "Right Shoulder");
            // Copy Right to Left link
            _SmartPropertyGrid.AppendHyperLinkProperty(segmentCategory, (int)PropertyIDs.RightToLeft, "Copy Right Values to Left...", "");
            var right1Category = _SmartPropertyGrid.AppendProperty(segmentCategory, 0, "Type 1",
                _RoadDataManager.CurrentSegment.Shoulders.Right1, "Type",
                attributes: new Attribute[1] { new PropertyValueDisplayedAsAttribute(false, Lookups.ShoulderTypeLookup.ToArray()) });
            var right1EditLink = _SmartPropertyGrid.AppendHyperLinkProperty(right1Category,
                (int)PropertyIDs.LookupEditType, "Edit Lookup Values...");
            _SmartPropertyGrid.ExpandProperty(right1EditLink, false);

            PropertyEnumerator rightWidth1 = _SmartPropertyGrid.AppendProperty(
                segmentCategory, 0, "Width 1",
                _RoadDataManager.CurrentSegment.Shoulders.Right1,
                "WidthString");
            rightWidth1.Property.Value.Validator = new PropertyValidatorMinMaxEx(decimal.Zero, 999.99m);

            var right2Category = _SmartPropertyGrid.AppendProperty(
                rightWidth1, segmentID, "Type 2",
                _RoadDataManager.CurrentSegment.Shoulders.Right2, "Type",
                attributes: new Attribute[1] { new PropertyValueDisplayedAsAttribute(false, Lookups.ShoulderTypeLookup.ToArray()) });

            _SmartPropertyGrid.AppendProperty(rightWidth1, segmentID, "Width 2",
                _RoadDataManager.CurrentSegment.Shoulders.Right2, "WidthString")
                    .Property.Value.Validator = new PropertyValidatorMinMaxEx(decimal.Zero, 999.99m);

            // Same expansion rule as the left side, applied to Right1.
            if (_RoadDataManager.CurrentSegment.Shoulders.Right1.Type.ID > 0 && _RoadDataManager.CurrentSegment.Shoulders.Right1.Type.Description != "None")
            {
                _SmartPropertyGrid.ExpandProperty(rightWidth1, true);
            }

            // Runs after every row exists, so the label column can be sized to the full set of
            // labels.
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        /// <summary>
        /// Any permission other than ReadWrite counts as no write access. showMessage chooses
        /// whether a warning box is shown before false is returned.
        /// </summary>
        private bool GetWritePermissions(bool showMessage)
        {
            var roadModule = DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType.Road;

            if (CoreUtils.GlobalUserInfo[roadModule] != ModulePermissions.ReadWrite)
            {
                if (showMessage)
                {
                    MessageBox.Show("You do not have write permissions for the Road Layer", "Permission Denied.",
                        System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                return false;
            }
            return true;
        }
        #endregion

        #region Component Designer Generated Code

        /// <summary>
        /// The RefreshForms handler is removed without a null check or try/catch. The two data
        /// manager handlers are each removed inside their own try, so a failure is written to the
        /// trace and the rest of disposal still runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Unsubscribe from events first, to avoid memory leaks.
            if (disposing)
            {
                _Parent.RefreshForms -= _Parent_RefreshForms;
                if (components != null)
                {
                    components.Dispose();
                }
                if (_RoadDataManager != null)
                {
                    try { _RoadDataManager.CurrentSegmentChanged -= _RoadDataManager_SegmentSelectionChanged; }
                    catch (Exception ex) { System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") unhooking _RoadDataManager.SelectionChanged: " + ex.ToString(), this.GetType().Name); }
                    try { _RoadDataManager.SegmentChangesUndone -= _RoadDataManager_SegmentChangesUndone; }
                    catch (Exception ex) { System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") unhooking _RoadDataManager.SegmentChangesUndone: " + ex.ToString(), this.GetType().Name); }
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides layout and colours, this wires the two entry points the form depends on:
        /// hyperlink clicks to the click handler and Shown to the first PopulateData. The close
        /// button is hidden as well.
        /// </summary>
        private void InitializeComponent()
        {
            _SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            ((System.ComponentModel.ISupportInitialize)(_SmartPropertyGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // _SmartPropertyGrid
            // 
            _SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            _SmartPropertyGrid.CommentsHeight = 70;
            _SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            _SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            _SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            _SmartPropertyGrid.Location = new System.Drawing.Point(0, 0);
            _SmartPropertyGrid.Name = "_SmartPropertyGrid";
            _SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.Tree;
            _SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            _SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            _SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            _SmartPropertyGrid.Size = new System.Drawing.Size(401, 466);
            _SmartPropertyGrid.TabIndex = 7;
            _SmartPropertyGrid.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.ForwardControls;
            _SmartPropertyGrid.Text = "propertyGrid1";
            _SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.PropertyToolTip;
            _SmartPropertyGrid.HyperLinkPropertyClicked += _SmartPropertyGrid_HyperLinkPropertyClicked;
            // 
            // ShoulderForm
            // 
            this.AutoHidePortion = 0.4;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(401, 466);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this._SmartPropertyGrid);
            this.Icon = VELVATEC.Roadsoft.Road.Properties.Resources.shoulder_icon;
            this.Name = "ShoulderForm";
            this.Text = "Shoulder";
            this.Shown += new System.EventHandler(this.Form_Shown);
            ((System.ComponentModel.ISupportInitialize)(_SmartPropertyGrid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
