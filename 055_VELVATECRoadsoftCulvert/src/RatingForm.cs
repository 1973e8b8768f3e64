/*
 * A dockable WinForms panel that lists the ratings stored for the currently selected culvert in a
 * SmartPropertyGrid, with an Add Rating button, a delete hyperlink for each rating and Edit
 * buttons on its fields. The CulvertDataManager supplies the current culvert and raises
 * selection-changed and rating-changed events. The form subscribes to both through the DataManager
 * setter, and PopulateData rebuilds the whole grid whenever either event fires or a dialog closes.
 * Adding and editing open an ActivityForm modally and then refresh the grid; adding and deleting
 * also tell the culvert map layer that the culvert object changed. Write access comes from the
 * user's Culvert module permission, and without it the add button, and at construction the whole
 * grid, are disabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Culvert.OM.PCL;
using System.Diagnostics;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Culvert
{
    /// <summary>
    /// Docked ratings panel for the culvert that the data manager reports as current.
    /// </summary>
    internal class RatingForm : RSLDCBaseDockableForm
    {
        #region Private Variables
        /// <summary>
        /// Backing field for DataManager; assign it through that property so the event
        /// subscriptions stay paired with the instance.
        /// </summary>
        private CulvertDataManager _CulvertDataManager;
        /// <summary>
        /// Culvert layer of the view that was current at construction; add and delete notify it
        /// with the culvert UID so the map refreshes that object.
        /// </summary>
        private readonly BuiltinMapLayer _CulvertLayer;
        private ViewManager _ViewManager;
        /// <summary>
        /// Ratings fetched by the last PopulateData call; the delete handler searches this list, so
        /// it must match the grid currently shown.
        /// </summary>
        private IEnumerable<Rating> _Ratings;
        #endregion Private Variables

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="RatingForm"/> class.
        /// </summary>
        /// <param name="culvertDataManager">The culvert data manager.</param>
        /// <param name="viewManager">The view manager.</param>
        /// <exception cref="System.ArgumentNullException">viewManager cannot be null</exception>
        public RatingForm(CulvertDataManager culvertDataManager, ViewManager viewManager)
        {
            // culvertDataManager is not checked here, although PopulateData below reads its
            // CurrentCulvertData during construction.
            if (viewManager == null) throw new ArgumentNullException("viewManager");

            // The controls must exist before the image, grid style and event hookups below touch
            // them.
            InitializeComponent();
            _AddRatingButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.add;

            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);

            // Assigning through the property also subscribes to the selection and rating change
            // events.
            DataManager = culvertDataManager;
            _ViewManager = viewManager;

            _SmartPropertyGrid.InPlaceCtrlVisible += new VisualHint.SmartPropertyGrid.PropertyGrid.InPlaceCtrlVisibleEventHandler(_SmartPropertyGrid_InPlaceCtrlVisible);
            _SmartPropertyGrid.PropertyButtonClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyButtonClickedEventHandler(_SmartPropertyGrid_PropertyButtonClicked);

            // The cast requires the view's Culvert layer entry to be a BuiltinMapLayer; any other
            // type throws InvalidCastException and construction fails.
            _CulvertLayer = (BuiltinMapLayer)viewManager.CurrentView.MapLayers[RoadsoftLayerType.Culvert];

            // Builds the initial grid and, in doing so, sets the add button's enabled state.
            PopulateData();
            _ViewManager = viewManager;

            // Read-only users get the whole grid disabled as well, so its Edit buttons and delete
            // links cannot be clicked.
            if (!GetWritePermissions(false))
            {
                _AddRatingButton.Enabled = false;
                _SmartPropertyGrid.Enabled = false;
            }
        }
        #endregion Constructor

        #region property Getter/Setters
        /// <summary>
        /// The setter unhooks both handlers from the old manager before hooking them to the new
        /// one. Assigning the same instance does nothing, so handlers are never attached twice.
        /// Assigning null, as Dispose does, only unhooks.
        /// </summary>
        private CulvertDataManager DataManager
        {
            get
            {
                return _CulvertDataManager;
            }
            set
            {
                if (_CulvertDataManager != value)
                {
                    if (_CulvertDataManager != null)
                    {
                        _CulvertDataManager.CulvertSelectionChanged -= _CulvertDataManager_CulvertSelectionChanged;
                        _CulvertDataManager.RatingChanged -= _CulvertDataManager_RatingChanged;
                    }

                    _CulvertDataManager = value;

                    if (_CulvertDataManager != null)
                    {
                        _CulvertDataManager.CulvertSelectionChanged += _CulvertDataManager_CulvertSelectionChanged;
                        _CulvertDataManager.RatingChanged += _CulvertDataManager_RatingChanged;
                    }
                }
            }
        }
        #endregion

        #region Event Handlers

        private void _AddRatingButton_Click(object sender, EventArgs e)
        {
            try
            {
                // With no culvert selected there is nothing to attach a rating to, so the click is
                // ignored.
                if (_CulvertDataManager.CurrentCulvertData == null)
                {
                    return;
                }

                // The dialog result is not checked, so the layer notification and the refresh
                // below run even if the user closes the dialog without adding.
                using (var form = new ActivityForm(ActivityFormLoad.RatingAdd, _CulvertDataManager.CurrentCulvertData))
                {
                    form.ShowDialog(this);
                }

                // The layer is keyed by the culvert's UID, while ratings are fetched by its
                // database ID.
                _CulvertLayer.DataUpdated(LayerDataUpdatedEventArgs.UpdateType.ObjectUpdated, _CulvertDataManager.CurrentCulvertData.UID);
                PopulateData();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Handles the Load event of the RatingForm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void RatingForm_Load(object sender, EventArgs e)
        {
            try
            {
                // PopulateData already enables the add button only with permission; the check
                // below repeats that decision.
                PopulateData();
                if (!GetWritePermissions(false))
                {
                    _AddRatingButton.Enabled = false;
                }

            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Handles the CulvertSelectionChanged event of the _CulvertDataManager control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void _CulvertDataManager_CulvertSelectionChanged(object sender, EventArgs e)
        {
            // Clearing first leaves the "No Ratings Found" placeholder when the selection is now
            // empty.
            ClearSmartPropertyGrid();
            // When a culvert is selected, PopulateData below decides the button state again from
            // permissions alone.
            if (_CulvertDataManager.CurrentCulvertData == null ||
                    !GetWritePermissions(false))
            {
                _AddRatingButton.Enabled = false;
            }

            if (_CulvertDataManager.CurrentCulvertData != null)
            {
                PopulateData();
            }
        }

        /// <summary>
        /// Handles the RatingChanged event of the _CulvertDataManager control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void _CulvertDataManager_RatingChanged(object sender, EventArgs e)
        {
            try
            {
                // Any rating change reported by the data manager rebuilds the grid from the
                // database.
                PopulateData();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Visual Hint Event: Handles the InPlaceCtrlVisible event of the _SmartPropertyGrid control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="VisualHint.SmartPropertyGrid.InPlaceCtrlVisibleEventArgs"/> instance containing the event data.</param>
        private void _SmartPropertyGrid_InPlaceCtrlVisible(object sender, VisualHint.SmartPropertyGrid.InPlaceCtrlVisibleEventArgs e)
        {
            try
            {
                // Every property in the grid uses the "button" feel set in PopulateData, so each
                // in-place button is relabelled "Edit".
                if (e.InPlaceCtrl is VisualHint.SmartPropertyGrid.PropInPlaceButton)
                {
                    (e.InPlaceCtrl as VisualHint.SmartPropertyGrid.PropInPlaceButton).ButtonText = "Edit";
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Visual Hint Event: Edits the Rating.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="VisualHint.SmartPropertyGrid.PropertyButtonClickedEventArgs"/> instance containing the event data.</param>
        private void _SmartPropertyGrid_PropertyButtonClicked(object sender, VisualHint.SmartPropertyGrid.PropertyButtonClickedEventArgs e)
        {
            try
            {
                // PopulateData gives every property of a rating that rating's ID, so Property.Id
                // here is the ID of the rating to edit.
                using (var form = new ActivityForm(ActivityFormLoad.RatingEdit, _CulvertDataManager.CurrentCulvertData, e.PropertyEnum.Property.Id))
                {
                    form.ShowDialog(this);
                }
                // Unlike add and delete, an edit refreshes the grid without notifying the map
                // layer.
                PopulateData();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        ///  Visual Hint Event: Deletes Rating
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="VisualHint.SmartPropertyGrid.PropertyHyperLinkClickedEventArgs"/> instance containing the event data.</param>
        private void _SmartPropertyGrid_HyperLinkPropertyClicked(object sender, VisualHint.SmartPropertyGrid.PropertyHyperLinkClickedEventArgs e)
        {
            try
            {
                // Anything other than Yes leaves the rating untouched.
                var ret = MessageBox.Show("Delete Rating?", "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (ret != DialogResult.Yes) return;
                // The hyperlink was created with the rating's ID as its property Id.
                int ratingID = e.PropertyEnum.Property.Id;
                // First throws InvalidOperationException if no cached rating has that ID; the
                // catch below shows it to the user.
                _Ratings.First(rate => rate.ID == ratingID).Delete();
                _CulvertLayer.DataUpdated(LayerDataUpdatedEventArgs.UpdateType.ObjectUpdated, _CulvertDataManager.CurrentCulvertData.UID);
                PopulateData();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Visual Hint Event: Makes sure GUI is able to keep label width to a small ratio.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void _SmartPropertyGrid_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                // Refits the label column each time the pointer enters the grid.
                _SmartPropertyGrid.AdjustLabelColumn();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        #endregion

        #region Methods
        #region General
        /// <summary>
        /// Only RW permission on the Culvert module counts as write access; any other value returns
        /// false. With showMessage true a warning box appears first, but every call in this form
        /// passes false.
        /// </summary>
        private bool GetWritePermissions(bool showMessage)
        {
            if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.Culvert] != ModulePermissions.RW)
            {
                if (showMessage)
                {
                    MessageBox.Show("You do not have write permissions for the Culvert Layer", "Permission Denied.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Populates the data.
        /// </summary>
        public void PopulateData()
        {
            // The button starts disabled and the grid empty; the button is enabled again only
            // after a culvert and write permission are confirmed.
            _AddRatingButton.Enabled = false;
            _SmartPropertyGrid.Clear();

            // With no culvert selected, the placeholder category uses Id 0 and the grid is never
            // filled.
            if (_CulvertDataManager.CurrentCulvertData == null)
            {   // no culvert selected
                _SmartPropertyGrid.AppendRootCategory(0, "No Culvert Selected");
                return;
            }
            if (GetWritePermissions(false))
            {
                _AddRatingButton.Enabled = true;
            }
            
            int culvertID = _CulvertDataManager.CurrentCulvertData.ID;
            // Ratings are fetched by the culvert's database ID on every call and cached in
            // _Ratings for the delete handler.
            _Ratings = Rating.GetRatings(culvertID);
            if (!_Ratings.Any())
            {
                _SmartPropertyGrid.AppendRootCategory(0, "No ratings entered");
                return;
            }

            // Each rating becomes a root category titled with its short date. Under it go a delete
            // link and five fields, all created with the rating's ID as property Id. For example,
            // a rating with ID 12 yields a category and six children all carrying Id 12, which is
            // how the click handlers find the rating.
            foreach (Rating rating in _Ratings)
            {
                VisualHint.SmartPropertyGrid.PropertyEnumerator root = _SmartPropertyGrid.AppendRootCategory(rating.ID, rating.Date.ToShortDateString());

                // add a hyperlink for deleting the rating
                _SmartPropertyGrid.AppendHyperLinkProperty(root, rating.ID, "Delete Rating...", "");

                {
                    // The three assessment fields use the CulvertChannelWaterwayRatings type. The
                    // "button" feel shows an Edit button that opens the ActivityForm editor
                    // through PropertyButtonClicked.
                    VisualHint.SmartPropertyGrid.PropertyEnumerator ret = _SmartPropertyGrid.AppendManagedProperty(root, rating.ID, "Culvert Rating",
                                                                                                                typeof(CulvertChannelWaterwayRatings), rating.CulvertRating,
                                                                                                                "Automatic selection based on lowest culvert element rating. Selection is editable.");
                    ret.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                }

                {
                    VisualHint.SmartPropertyGrid.PropertyEnumerator ret = _SmartPropertyGrid.AppendManagedProperty(root, rating.ID, "Channel Rating",
                                                                                                                typeof(CulvertChannelWaterwayRatings), rating.ChannelRating,
                                                                                                                "Assessment of the stream channel which might affect the hydraulic performance of this culvert");
                    ret.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                }

                {
                    VisualHint.SmartPropertyGrid.PropertyEnumerator ret = _SmartPropertyGrid.AppendManagedProperty(root, rating.ID, "Waterway Rating",
                                                                                                                    typeof(CulvertChannelWaterwayRatings), rating.WaterwayRating,
                                                                                                                    "Assessment of the culvert's ability to handle peak flows (high water marks, watershed changes, and stream channel changes).");
                    ret.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                }

                {
                    VisualHint.SmartPropertyGrid.PropertyEnumerator ret = _SmartPropertyGrid.AppendManagedProperty(root, rating.ID, "Inspector",
                                                                                                                    typeof(string), rating.Inspector,
                                                                                                                    "The name of the person who rated this culvert.");
                    ret.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                }

                {
                    VisualHint.SmartPropertyGrid.PropertyEnumerator ret = _SmartPropertyGrid.AppendManagedProperty(root, rating.ID, "Memo",
                                                                                                                typeof(string), rating.Memo,
                                                                                                                "Additional culvert rating information.");
                    // A non-blank memo gets a multiline look three rows tall; an empty or
                    // whitespace memo keeps a single row.
                    if (!string.IsNullOrWhiteSpace(rating.Memo))
                    {
                        ret.Property.Look = new VisualHint.SmartPropertyGrid.PropertyMultilineEditLook();
                        ret.Property.HeightMultiplier = 3;
                    }
                    ret.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                }
            }
            // After fitting, a label ratio above 0.5 is cut to 0.4, so 0.6 becomes 0.4 while 0.45
            // stays as fitted.
            _SmartPropertyGrid.AdjustLabelColumn();
            if (_SmartPropertyGrid.LabelColumnWidthRatio > .5)
            {
                _SmartPropertyGrid.LabelColumnWidthRatio = .4;
            }

        }

        /// <summary>
        /// Clears the smart property grid.
        /// </summary>
        private void ClearSmartPropertyGrid()
        {
            // Called on selection change; PopulateData replaces this placeholder whenever a
            // culvert is selected.
            _SmartPropertyGrid.Clear();
            _SmartPropertyGrid.AppendRootCategory(0, "No Ratings Found");
        }
        #endregion
        #region Form Code
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button _AddRatingButton;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;

        /// <summary>
        /// Components are disposed only when disposing is true, but unhooking from the data manager
        /// is tried in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            try
            {
                if (_CulvertDataManager != null)
                {
                    // Setting the property to null detaches both handlers, so the data manager's
                    // events no longer reference this form. Any exception is traced and swallowed
                    // so base.Dispose still runs.
                    DataManager = null;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Unhooking _CulvertDataManager events: " + ex.ToString(), this.GetType().Name);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// One-column table layout with the button in an auto-sized top row and the grid filling
        /// the remaining full-percentage row. The grid's HyperLinkPropertyClicked handler is wired
        /// here, while its button and in-place control events are wired in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._AddRatingButton = new System.Windows.Forms.Button();
            this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = false;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this._AddRatingButton, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._SmartPropertyGrid, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(234, 462);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // _AddRatingButton
            // 
            this._AddRatingButton.AutoSize = true;
            this._AddRatingButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._AddRatingButton.Location = new System.Drawing.Point(0, 0);
            this._AddRatingButton.Margin = new System.Windows.Forms.Padding(0);
            this._AddRatingButton.Name = "_AddRatingButton";
            this._AddRatingButton.Size = new System.Drawing.Size(86, 23);
            this._AddRatingButton.TabIndex = 0;
            this._AddRatingButton.Text = "Add Rating";
            this._AddRatingButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._AddRatingButton.UseVisualStyleBackColor = true;
            this._AddRatingButton.Click += new System.EventHandler(this._AddRatingButton_Click);
            // 
            // _SmartPropertyGrid
            // 
            this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._SmartPropertyGrid.CommentsHeight = 70;
            this._SmartPropertyGrid.CommentsVisibility = true;
            this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Location = new System.Drawing.Point(3, 26);
            this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
            this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._SmartPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Size = new System.Drawing.Size(228, 433);
            this._SmartPropertyGrid.TabIndex = 1;
            this._SmartPropertyGrid.Text = "propertyGrid1";
            this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.NoHints;
            this._SmartPropertyGrid.HyperLinkPropertyClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.HyperLinkPropertyClickedEventHandler(this._SmartPropertyGrid_HyperLinkPropertyClicked);
            // 
            // RatingForm
            // 
            this.AutoHidePortion = 0.999999999D;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(234, 462);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanel1);
            this.DoubleBuffered = true;
            this.Icon = global::VELVATEC.Roadsoft.Culvert.Properties.Resources.inspection_icon;
            this.Name = "RatingForm";
            this.TabText = "Ratings";
            this.Text = "Ratings";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion
    }
}
