/*
 * Three types live here: MapPointEditData carries an edited map point, SavedStrategyForm is a
 * dialog for picking a saved strategy, and ArchivableMapLayer is a map layer that keeps a
 * per-shape Archived flag in step with dbo.SIGN_Support.ArchiveInd. The dialog's Load handler
 * starts a background fetch of strategy names and IDs into _StrategyList. A completion callback
 * then fills the list box or combo box on the UI thread. The OK handler reads that dictionary to
 * set StrategyID and StrategyName, which the caller reads once the dialog closes with
 * DialogResult.OK. The layer hides archived rows through its scope filter and refreshes the flag
 * on open, on data updates and on selection.
 */
using System;
using System.Collections.Generic;
using LorlaRel.RENNORIX;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Data;
using System.Windows.Forms;

using DALRINOR.Common.Utils;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;

using VELVATEC.Roadsoft.Globals;

using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.OM;
using VELVATEC.Common.DB.DALUtils;

namespace VELVATEC.Roadsoft.Core 
{
    /// <summary>
    /// Holds one edited map point: GPS coordinates with a flag saying whether they apply, a linear
    /// reference and the new shape; private setters mean the values are fixed once the constructor
    /// runs.
    /// </summary>
    public class MapPointEditData
    {
        /// <summary>
        /// Gets the gps latitude.
        /// </summary>
        public double GPSLatitude { get; private set; }
        /// <summary>
        /// Gets the gps longitude.
        /// </summary>
        public double GPSLongitude { get; private set; }
        /// <summary>
        /// Gets a value indicating whether this instance is gps located.
        /// </summary>
        public bool IsGPSLocated { get; private set; }
        /// <summary>
        /// Gets the linear reference data.
        /// </summary>
        public ReferencedPoint LinearReferenceData { get; private set; }
        /// <summary>
        /// Gets the new shape.
        /// </summary>
        public DRAROVEL_Shape NewShape { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MapPointEditData"/> class.
        /// </summary>
        /// <param name="gpsLat">The GPS lat.</param>
        /// <param name="gpsLon">The GPS lon.</param>
        /// <param name="isGPS">if set to <c>true</c> [is GPS].</param>
        /// <param name="refPt">The reference PT.</param>
        /// <param name="shape">The shape.</param>
        public MapPointEditData(double gpsLat, double gpsLon, bool isGPS, ReferencedPoint refPt, DRAROVEL_Shape shape)
        {
            // Arguments are stored exactly as passed, with no range check on the coordinates and
            // no null check on refPt or shape.
            GPSLatitude = gpsLat;
            GPSLongitude = gpsLon;
            IsGPSLocated = isGPS;
            LinearReferenceData = refPt;
            NewShape = shape;
        }
    }

}
namespace VELVATEC.Roadsoft.Core 
{
    partial class SavedStrategyForm : VELVATEC.Roadsoft.Shared.RSLDCBaseForm
    {
        /// <summary>
        /// Load and Delete show the read-only list box, while Save shows the editable combo box;
        /// the mode also picks the OK button text and which confirmation prompt the OK handler
        /// shows.
        /// </summary>
        public enum SavedStrategyFormMode
        {
            Load = 0,
            Save = 1,
            Delete = 2,
        }


        #region Fields

        #region Settings

        /// <summary>
        /// Set by the full constructor or by the OK handler; in Save mode it ends up as
        /// Strategy.DEFAULT_STRATEGY_ID when the typed name is not already in the list.
        /// </summary>
        private int _StrategyID;
        private string _StrategyName; 
        private int _NetworkID;
        private int _StratYear;

        #endregion

        /// <summary>
        /// Maps strategy name to ID and is filled on a worker thread; it is null until the fetch
        /// ends, stays null if GetStrategyList throws, and holds the rows read so far if a later
        /// row fails.
        /// </summary>
        private Dictionary<string, int> _StrategyList;

        /// <summary>
        /// Kept in a field so the completion callback can call EndInvoke on the same delegate
        /// instance that started the call; the callback clears it afterwards.
        /// </summary>
        private MethodInvoker _LoadSavedStrategiesDelegate;

        private SavedStrategyFormMode _Mode;

        #endregion

        #region Properties

        /// <summary>
        /// Valid for the caller only after the dialog returns DialogResult.OK; before that they
        /// hold whatever the constructor set.
        /// </summary>
        public int StrategyID { [DebuggerStepThrough] get { return _StrategyID;} }
         public string StrategyName { [DebuggerStepThrough] get { return _StrategyName;} }
         /// <summary>
         /// Stored for the caller; the change check in the setter leads to nothing beyond the
         /// assignment.
         /// </summary>
         public int StratYear
         {
             [DebuggerStepThrough]
             get
             {
                 return _StratYear;

             }
             set
             {
                 if (_StratYear != value)
                 {
                     _StratYear = value;
                 }
             }
         }

         public int NetworkID
         {
             [DebuggerStepThrough]
             get
             {
                 return _NetworkID;
             }
             set
             {
                 if (_NetworkID != value)
                 {
                     _NetworkID = value;
                 }
             }
 
         }
        

        #endregion

        #region Constructor

        /// <summary>
        /// Shared by both public constructors through this(); InitializeComponent must run first
        /// because it creates the buttons that receive their images here.
        /// </summary>
        private SavedStrategyForm()
        {
            InitializeComponent();

            _OKButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;
            _CancelButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;

        }

        /// <summary>
        /// ID, name, network and year keep their defaults of 0 or null until OK sets ID and name.
        /// </summary>
        public SavedStrategyForm(SavedStrategyFormMode mode) : this()
        {
            _Mode = mode;

        }

        public SavedStrategyForm(SavedStrategyFormMode mode, int strategyID, string strategyName, int networkID,
            int stratyear)
            : this()
        {
            _Mode = mode;
            _StrategyID = strategyID;
            _StrategyName = strategyName;
            _NetworkID = networkID;
            _StratYear = stratyear;

        }

        #endregion
        #region Events

        /// <summary>
        /// Buttons the click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void _CancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Handles the Load event of the SaveStrategyForm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void SaveStrategyForm_Load(object sender, EventArgs e)
        {
            try
            {
                // The wait cursor covers only the synchronous setup; the finally block resets it
                // while the background fetch may still be running.
                Cursor.Current = Cursors.WaitCursor;

                if ((_Mode == SavedStrategyFormMode.Load) || (_Mode == SavedStrategyFormMode.Delete))
                {
                    this.Text = "Save Strategy:";
                    if (_Mode == SavedStrategyFormMode.Load)
                    {
                        _OKButton.Text = "&Load";
                        this.Text = "Load Strategy:";
                    }
                    else if (_Mode == SavedStrategyFormMode.Delete)
                    {
                        _OKButton.Text = "&Delete";
                        this.Text = "Delete Saved Strategy:";

                    }
                    // A list box allows only existing names to be chosen, which suits Load and
                    // Delete, where an ID must already exist.
                    _StrategyNameComboBox.Visible = false;
                    _StrategyNameListBox.Visible = true;
                    _ToolTips.SetToolTip(_StrategyNameListBox, "Choose a previously-saved Strategy from the list.");
                }
                else
                {
                    this.Text = "Save Strategy:";
                    _OKButton.Text = "&Save";
                    _ToolTips.SetToolTip(_StrategyNameComboBox, "Enter a name for this Strategy, or choose a previously saved Strategy to overwrite.");

                    // DropDown style lets the user type a new name as well as pick an existing one
                    // to overwrite.
                    _StrategyNameComboBox.DropDownStyle = ComboBoxStyle.DropDown;
                    _StrategyNameComboBox.Visible = true;
                    _StrategyNameListBox.Visible = false;
                }

                // Start async loading
                _LoadSavedStrategiesDelegate = LoadSavedStrategies;
                // BeginInvoke runs LoadSavedStrategies on a thread-pool thread and calls
                // LoadSavedStrategies_Finished when it completes, so the form shows at once while
                // the list loads.
                _LoadSavedStrategiesDelegate.BeginInvoke(LoadSavedStrategies_Finished, null);

            }
            catch (Exception ex)
            {
                // With setup failed, OK is disabled so the dialog can only be cancelled.
                CommonUtils.DisplayException(ex, this);
                _OKButton.Enabled = false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Handles the Click event of the _OKButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void _OKButton_Click(object sender, EventArgs e)
        {
            // Reached from the OK button and also from a double-click on the list box, which the
            // designer code wires to this same handler.
            if (_Mode == SavedStrategyFormMode.Save)
            {
                // IsNullOrEmpty lets a whitespace-only name through as a valid name.
                if (string.IsNullOrEmpty(_StrategyNameComboBox.Text))
                {
                    MessageBox.Show(this, "Strategy Name is required.", "Save Strategy", MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                    return;
                }

                // The saved strategies are not loaded yet, so a match cannot be checked.
                if (_StrategyList == null)
                    return;

                // The dictionary uses the default case-sensitive comparer, so typing "main" when
                // "Main" is saved counts as a new strategy and gets the default ID.
                if (_StrategyList.ContainsKey(_StrategyNameComboBox.Text))
                {
                    _StrategyID = _StrategyList[_StrategyNameComboBox.Text];
                }
                else
                {
                    // A new name takes the default ID, which also skips the overwrite prompt
                    // below.
                    _StrategyID = Strategy.DEFAULT_STRATEGY_ID;
                }

                _StrategyName = _StrategyNameComboBox.Text;

            }
            else
            {
                // With nothing selected the click does nothing and the dialog stays open.
                if (_StrategyNameListBox.SelectedIndex == -1)
                    return;

                _StrategyName = _StrategyNameListBox.Text;
                // Each item is a KeyValuePair displayed by its Key, so the list box Text is the
                // name and serves as the lookup key for the ID.
                _StrategyID = _StrategyList[_StrategyName];

            }

            // Save over an existing ID asks to overwrite and Delete asks to confirm, while Load
            // never prompts; answering No keeps the dialog open, although _StrategyID and
            // _StrategyName have already been updated.
            if ((_Mode == SavedStrategyFormMode.Save) && (_StrategyID != Strategy.DEFAULT_STRATEGY_ID))
            {
                if (MessageBox.Show(this, "Overwrite existing Strategy?", "Save Strategy", MessageBoxButtons.YesNo,
                                     MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }

            }
            else if ((_Mode == SavedStrategyFormMode.Delete)
                && (MessageBox.Show(this, "Delete saved Strategy: [" + _StrategyName + "]?", "Delete Strategy", MessageBoxButtons.YesNo,
                                     MessageBoxIcon.Question) == DialogResult.No))
            {
                return;
            }

            // OK only tells the caller to act on StrategyID and StrategyName; the form itself
            // saves, loads or deletes nothing.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        #endregion

        #region Operations

        /// <summary>
        /// Runs on a worker thread, so it touches no control directly and sends error display to
        /// the UI thread through DoOnUIThread.
        /// </summary>
        private void LoadSavedStrategies()
        {
            Dictionary<string, int> strategies = null;
            try
            {
                var strategiesTable = Strategy.GetStrategyList();

                strategies = new Dictionary<string, int>();

                foreach (System.Data.DataRow dr in strategiesTable.Rows)
                {
                    string name = dr["Name"].ToSafeString();
                    // The direct cast needs an int column; a DBNull or other type throws
                    // InvalidCastException, which the catch below reports.
                    int id = (int)dr["ID"];

                    // Add throws on a repeated name, which ends the loop; the finally block still
                    // publishes the partly filled dictionary.
                    strategies.Add(name, id);
                }
            }
            catch (Exception ex)
            {
                this.DoOnUIThread(delegate { CommonUtils.DisplayException(ex, this); }, false);
            }
            finally
            {
                // Assigning in finally makes the result visible to the callback even after an
                // error: null if the table fetch failed, partial if a row failed.
                _StrategyList = strategies;
            }
        }

        /// <summary>
        /// Populates the list box.
        /// </summary>
        private void LoadSavedStrategies_Finished(IAsyncResult ar)
        {
            // Still on the worker thread; LoadSavedStrategies catches its own exceptions, so none
            // of those surface from EndInvoke.
            _LoadSavedStrategiesDelegate.EndInvoke(ar);

            // Control updates are sent to the form's thread because this callback runs on the
            // worker thread.
            this.DoOnUIThread(delegate
            {
                try
                {
                    // With no list, the controls stay empty; in Save mode the user can still type
                    // a name, but OK then returns without closing.
                    if (_StrategyList == null) return;

                    //populate list or dropdown 

                    if ((_Mode == SavedStrategyFormMode.Load) || (_Mode == SavedStrategyFormMode.Delete))
                    {
                        // DisplayMember "Key" shows the name of each KeyValuePair, and the pair's
                        // Value keeps the ID for later lookup.
                        _StrategyNameListBox.DisplayMember = "Key";

                        foreach (var item in _StrategyList)
                        {
                            _StrategyNameListBox.Items.Add(item);
                        }
                    }
                    else
                    {
                        _StrategyNameComboBox.DisplayMember = "Key";

                        foreach (var item in _StrategyList)
                        {
                            _StrategyNameComboBox.Items.Add(item);
                        }
                    }

                }
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex, this);
                }
            }, true);
            // Cleared only after the UI work has been handed off, so the delegate stays referenced
            // for the whole asynchronous call.
            _LoadSavedStrategiesDelegate = null;
        }

        #endregion
    }
}
namespace VELVATEC.Roadsoft.Core 
{
    partial class SavedStrategyForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the tooltip component, so disposing it releases the tooltip along
            // with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._LabelStrategyName = new System.Windows.Forms.Label();
            this._StrategyNameComboBox = new System.Windows.Forms.ComboBox();
            this._OKButton = new System.Windows.Forms.Button();
            this._DividerPanel = new System.Windows.Forms.Panel();
            this._CancelButton = new System.Windows.Forms.Button();
            this._StrategyNameListBox = new System.Windows.Forms.ListBox();
            this._ToolTips = new System.Windows.Forms.ToolTip(this.components);
            this._TableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.AutoSize = true;
            this._TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanel.ColumnCount = 2;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.Controls.Add(this._LabelStrategyName, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._StrategyNameComboBox, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._OKButton, 1, 4);
            this._TableLayoutPanel.Controls.Add(this._DividerPanel, 0, 3);
            this._TableLayoutPanel.Controls.Add(this._CancelButton, 0, 4);
            this._TableLayoutPanel.Controls.Add(this._StrategyNameListBox, 0, 2);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 5;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40.21352F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(346, 355);
            this._TableLayoutPanel.TabIndex = 0;
            // 
            // _LabelStrategyName
            // 
            this._LabelStrategyName.AutoSize = true;
            this._LabelStrategyName.Location = new System.Drawing.Point(3, 0);
            this._LabelStrategyName.Name = "_LabelStrategyName";
            this._LabelStrategyName.Size = new System.Drawing.Size(77, 13);
            this._LabelStrategyName.TabIndex = 0;
            this._LabelStrategyName.Text = "Strategy Name:";
            // 
            // _StrategyNameComboBox
            // 
            this._TableLayoutPanel.SetColumnSpan(this._StrategyNameComboBox, 2);
            this._StrategyNameComboBox.FormattingEnabled = true;
            this._StrategyNameComboBox.Location = new System.Drawing.Point(3, 16);
            this._StrategyNameComboBox.Name = "_StrategyNameComboBox";
            this._StrategyNameComboBox.Size = new System.Drawing.Size(340, 21);
            this._StrategyNameComboBox.TabIndex = 1;
            // 
            // _OKButton
            // 
            this._OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._OKButton.AutoSize = true;
            this._OKButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._OKButton.Location = new System.Drawing.Point(275, 325);
            this._OKButton.Name = "_OKButton";
            this._OKButton.Padding = new System.Windows.Forms.Padding(5, 2, 5, 2);
            this._OKButton.Size = new System.Drawing.Size(68, 27);
            this._OKButton.TabIndex = 4;
            this._OKButton.Text = "&Save";
            this._OKButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._OKButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._OKButton.UseVisualStyleBackColor = true;
            this._OKButton.Click += new System.EventHandler(this._OKButton_Click);
            // 
            // _DividerPanel
            // 
            this._DividerPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._DividerPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._TableLayoutPanel.SetColumnSpan(this._DividerPanel, 2);
            this._DividerPanel.Location = new System.Drawing.Point(3, 255);
            this._DividerPanel.Name = "_DividerPanel";
            this._DividerPanel.Size = new System.Drawing.Size(340, 4);
            this._DividerPanel.TabIndex = 2;
            // 
            // _CancelButton
            // 
            this._CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._CancelButton.AutoSize = true;
            this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Location = new System.Drawing.Point(193, 325);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Padding = new System.Windows.Forms.Padding(5, 2, 5, 2);
            this._CancelButton.Size = new System.Drawing.Size(76, 27);
            this._CancelButton.TabIndex = 3;
            this._CancelButton.Text = "&Cancel";
            this._CancelButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _StrategyNameListBox
            // 
            this._StrategyNameListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._TableLayoutPanel.SetColumnSpan(this._StrategyNameListBox, 2);
            this._StrategyNameListBox.FormattingEnabled = true;
            this._StrategyNameListBox.Location = new System.Drawing.Point(3, 43);
            this._StrategyNameListBox.Name = "_StrategyNameListBox";
            this._StrategyNameListBox.Size = new System.Drawing.Size(340, 147);
            this._StrategyNameListBox.TabIndex = 5;
            this._StrategyNameListBox.DoubleClick += new System.EventHandler(this._OKButton_Click);
            // 
            // SavedStrategyForm
            // 
            this.AcceptButton = this._OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this._CancelButton;
            this.ClientSize = new System.Drawing.Size(346, 355);
            this.Controls.Add(this._TableLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = global::VELVATEC.Roadsoft.Core.Properties.Resources.database_save_icon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SavedStrategyForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Save Strategy to database";
            this.Load += new System.EventHandler(this.SaveStrategyForm_Load);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.Label _LabelStrategyName;
        private System.Windows.Forms.ComboBox _StrategyNameComboBox;
        private System.Windows.Forms.Button _OKButton;
        private System.Windows.Forms.Panel _DividerPanel;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.ToolTip _ToolTips;
        /// <summary>
        /// Double-clicking a name in this list box runs _OKButton_Click, so it acts like pressing
        /// OK, confirmation prompts included.
        /// </summary>
        private System.Windows.Forms.ListBox _StrategyNameListBox;
    }
}

namespace VELVATEC.Roadsoft.Core 
{
    /// <summary>
    /// Base for layers whose shapes can be archived; it adds an Archived column to the user feature
    /// table and combines "Archived&lt;&gt;1" with any filter so archived shapes stay hidden.
    /// </summary>
    public abstract class ArchivableMapLayer : BuiltinMapLayer
    {
        protected ArchivableMapLayer(DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType layer, string layername, int viewLayerID)
            : base(layer, layername, viewLayerID)
        {
        }

        /// <summary>
        /// {0} is the target table and {1} the source, matched on UID; a row is updated when ID,
        /// Label or Archived differs, and unmatched source rows are inserted. Because a null target
        /// Archived becomes -1 and a null source becomes 0, two nulls still count as different and
        /// cause an update.
        /// </summary>
        protected override string CopyUserFeaturesMergeSQL
        {
            get
            {
                return "MERGE {0} AS Target USING {1} AS Source ON Target.UID=Source.UID\r\nWHEN MATCHED AND (Target.ID<>Source.ID OR ISNULL(Target.Label,'')<>ISNULL(Source.Label,'') OR ISNULL(Target.Archived,-1)<>ISNULL(Source.Archived,0))\r\n   THEN UPDATE SET Target.ID=Source.ID, Target.Label=Source.Label, Target.Archived=Source.Archived\r\nWHEN NOT MATCHED BY TARGET\r\n   THEN INSERT (UID, ID, Label, Archived) VALUES (Source.UID, Source.ID, Source.Label, Source.Archived);";
            }
        }
        /// <summary>
        /// Writes to the stored layer first: deletes the old shape when editing, adds the new one
        /// with ID, Label and Archived=0, and saves; it then updates the user feature and selection
        /// and returns the stored shape's UID.
        /// </summary>
        public override int AddOrEditShape(DRAROVEL_Shape newPoint, int newID, int oldUID, string labelData)
        {
            using (var sqlMapLayer = VELVATEC.Tatuk.SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, SharedUtils.GetTatukLayerNameForLayer(RSLayerType)))
            {
                var layer = (DRAROVEL_LayerVector)sqlMapLayer;
                // An oldUID of 0 or less means a plain add with nothing to delete.
                if (oldUID > 0) layer.Delete(oldUID);
                // newPoint is replaced by the shape AddShape returns, so the Uid read later is the
                // one assigned in storage.
                newPoint = layer.AddShape(newPoint); newPoint.SetField("ID", newID);
                newPoint.SetField("Label", labelData); newPoint.SetField("Archived", 0);
                layer.SaveAll();
            }
            AddOrEditShape_UpdateUserFeatureAndSelection((int)newPoint.Uid, newID, oldUID);

            // This second delete removes the old shape from this layer object, separate from the
            // stored layer handled above.
            if (oldUID > 0)
            {
                ((DRAROVEL_LayerVector)this).Delete(oldUID);
            }

            return (int)newPoint.Uid;
        }
        /// <summary>
        /// Without a filter, or with filter ID 0, only archived rows are hidden, and the early
        /// return skips both setting FilterID and Update.
        /// </summary>
        public override void ApplyFilter(bool skipUpdateViewer)
        {
            if ((FilterBuilder == null) || (FilterBuilder.ID == 0))
            {
                ScopeFilter = "Archived<>1";
                return;
            }

            ScopeFilter = "Filtered=1 AND Archived<>1";

            FilterID = FilterBuilder.ID;

            // The viewer refreshes only when not told to skip, the layer is open and its
            // underlying layer exists.
            if (!skipUpdateViewer && IsOpen && (GetShallowDRAROVELLayer() != null))
                Update();
        }
        /// <summary>
        /// The base clear is told to skip its own refresh; the filter is then reapplied and
        /// Update() runs regardless of skipUpdateViewer.
        /// </summary>
        public override void ClearFilter(bool skipUpdateViewer)
        {
            using (new HushHelper(FilterIDHushSync))
            {
                base.ClearFilter(true);
            }

            OnFilterChanged();

            ApplyFilter(skipUpdateViewer);
            Update();
        }
        /// <summary>
        /// Builds one table per user; for a name "RSUser.X" the index is named "ix_X_ID", because
        /// the schema prefix is stripped from the index name.
        /// </summary>
        public override void CreateUserFeatureTable(int userID)
        {
            string tableName = UserFeatureTableNameForUserID(userID);

            string createSQL = "CREATE TABLE " + tableName
                + " (UID int NOT NULL PRIMARY KEY, ID int NOT NULL, Label varchar(254), UserLabel varchar(254), Filtered bit NOT NULL DEFAULT 0, CondVis int, LegendValue decimal(8,3), Selected bit, Archived bit);";
            string indexSQL = "CREATE INDEX ix_" + tableName.Replace("RSUser.", string.Empty) + "_ID ON " + tableName + " (ID ASC);";

            Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, createSQL + Environment.NewLine + indexSQL);
        }
        /// <summary>
        /// The base handler runs first, then the Archived flag in the user feature table is
        /// refreshed from dbo.SIGN_Support: for all rows on EntireSelection, for one UID on
        /// SingleShape, or for every support with the given PRNo on PR.
        /// </summary>
        protected override void OnLayerDataUpdated(LayerDataUpdatedEventArgs e)
        {
            base.OnLayerDataUpdated(e);

            string sql = string.Empty;
            int id = 0;

            switch (e.Type)
            {
                case LayerDataUpdatedEventArgs.UpdateType.EntireSelection:
                    UpdateShapeArchivedValue();
                    return;

                case LayerDataUpdatedEventArgs.UpdateType.SingleShape:
                    sql = "UPDATE shp SET shp.Archived=s.ArchiveInd FROM {0} shp INNER JOIN dbo.SIGN_Support s ON shp.ID=s.ID WHERE shp.UID=@ID";
                    id = e.ShapeUID;
                    break;

                case LayerDataUpdatedEventArgs.UpdateType.PR:
                    sql = "UPDATE shp SET shp.Archived=s.ArchiveInd FROM {0} shp INNER JOIN dbo.SIGN_Support s ON shp.ID=s.ID WHERE s.PRNo=@ID";
                    id = e.PRNo;
                    break;
            }

            // The {0} placeholder is filled with UserFeatureTableName, and the UID or PRNo chosen
            // above is bound as @ID.
            Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, sql.Replace("{0}", UserFeatureTableName), "@ID", id);
        }
        /// <summary>
        /// Archived flags are synced before the base opens the layer so the first load sees current
        /// values; the filter is then applied without a viewer refresh.
        /// </summary>
        public override void OpenLayer()
        {
            UpdateShapeArchivedValue();
            base.OpenLayer();
            ApplyFilter(true);
        }
        /// <summary>
        /// Base selection covers only rows the user feature table knows about; requested UIDs it
        /// missed are looked up in the layer's _FEA table and added when Archived=1.
        /// </summary>
        public override void SelectShapes(IEnumerable<int> UIDs, bool clearFirst)
        {
            using (new HushHelper(SelectedUIDs))
            using (new HushHelper(SelectionInfoHushSync))
            {
                base.SelectShapes(UIDs, clearFirst);

                //this hack catches any rows in the database that fall outside of the UsrFea database
                var missed = UIDs.Except(SelectedUIDs);
                // Example: with UIDs {5, 7} and the base selecting only 5, missed is {7}; UID 7 is
                // added if its _FEA row has Archived=1.
                if (missed.Count() > 0)
                {
                    string uidStr = string.Join(",", missed.Select(u => u.ToString()));
                    string feaTableName = SharedUtils.GetTatukLayerNameForLayer(RSLayerType) + "_FEA";
                    using (var dt = Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT UID FROM " + feaTableName + " WHERE UID IN (" + uidStr + ") AND Archived=1"))
                    {
                        foreach (DataRow row in dt.Rows)
                            SelectedUIDs.Add((int)row["UID"]);
                    }
                }

                // The selection table and selection info are rebuilt inside the HushHelper scopes,
                // and OnSelectionChanged is raised only after those scopes end.
                UpdateMapSelectionTable();
                UpdateSelectionInfoFromSelectionTable();
            }
            OnSelectionChanged();
        }
        /// <summary>
        /// Copies ArchiveInd from dbo.SIGN_Support onto every row of TatukFeatureTableName with a
        /// matching ID; rows with no matching support keep their current Archived value.
        /// </summary>
        private void UpdateShapeArchivedValue()
        {
            string sql = string.Format(
              "UPDATE shp SET shp.Archived=s.ArchiveInd FROM {0} shp INNER JOIN dbo.SIGN_Support s ON shp.ID=s.ID"
            , TatukFeatureTableName);
            Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, sql);
        }
    }
}
