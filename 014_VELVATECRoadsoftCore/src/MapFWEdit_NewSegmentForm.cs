/*
 * Builds a new FWSegment record from an existing one in a small dialog with three mode buttons and
 * a property grid. The constructor keeps the result of Copy() as a reference and rewrites the
 * passed instance in place as the working segment. It then checks the begin or end button, whose
 * CheckedChanged handler parses the button's Tag into a mode and refills the working segment's
 * route number, points, mileposts, descriptions and names from the reference. The grid is bound to
 * the working segment, so edits in its editable rows write straight to that object, which callers
 * read back through FWSegment.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Core.Properties;
using VELVATEC.Roadsoft.Shared;
using VisualHint.SmartPropertyGrid;
using DALRINOR.Common.Utils;
using DALRINOR.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Core
{
    public class MapFWEdit_NewSegmentForm : RSLDCBaseForm
    {
        /// <summary>
        /// Every mode copies from this reference rather than from the working segment, so switching
        /// modes back and forth always starts from the same values.
        /// </summary>
        private FWSegment _OriginalFWSegment;
        private FWSegment _FWSegment;
        /// <summary>
        /// Used only by the NewPR mode.
        /// </summary>
        private int _NewPRNo;
        private string _NewPRName;
        /// <summary>
        /// These values must match the button Tag strings "1", "2" and "3" set in
        /// InitializeComponent.
        /// </summary>
        private enum RadioButtonMode { NewPR = 1, AddBeginning = 2, AddEnding = 3 }

        #region Construction

        public MapFWEdit_NewSegmentForm(FWSegment fwSegment, int newFWSegID, int newPRNo, bool atEnd, string newPRName)
        {
            InitializeComponent();

            _OriginalFWSegment = fwSegment.Copy();
            _FWSegment = fwSegment;
            _NewPRNo = newPRNo;
            _NewPRName = newPRName;
            // The mode handler never touches ID or UID, so these two values survive every mode
            // switch.
            _FWSegment.ID = newFWSegID;
            _FWSegment.UID = -1;
            // The handler later overwrites these begin-from-end values. AddEnding sets the same
            // BPT, BMP and FromDescription, while AddBeginning replaces them.
            _FWSegment.BPT = _FWSegment.EPT;
            _FWSegment.EPT = string.Empty;
            _FWSegment.BMP = _FWSegment.EMP;
            _FWSegment.FromDescription = _FWSegment.ToDescription;
            _FWSegment.ToDescription = string.Empty;
            // The button goes from unchecked to checked, so CheckedChanged fires here and applies
            // that mode before the PopulateData call below. The grid is therefore built twice.
            if (atEnd)
                _AtEndButton.Checked = true;
            else
                _AtBeginningButton.Checked = true;

            PopulateData();
        }
        #endregion

        #region Properties
        public FWSegment FWSegment
        {
            get { return _FWSegment; }
            // Only swaps the reference; the grid stays bound to the previous object until
            // PopulateData runs again.
            set { if (_FWSegment != value) { _FWSegment = value; } }
        }
        #endregion 

        #region Methods

        private void PopulateData()
        {
            _SmartPropertyGrid.Clear();

            // A null segment shows a placeholder category and returns before the label-width
            // adjustment below.
            if (_FWSegment == null)
            {
                _SmartPropertyGrid.AppendRootCategory(0, "No Segment Shape Selected");
                return;
            }
            else
            {
                PropertyEnumerator category = _SmartPropertyGrid.AppendRootCategory(0, "FW Segment");
                _SmartPropertyGrid.AppendProperty(category, 0, "FWSegID", _FWSegment, "ID", "").SetPropertyReadOnly();
                _SmartPropertyGrid.AppendProperty(category, 0, "FullName", _FWSegment, "FullName", "").SetPropertyReadOnly();
                // Prefix, alias, type, suffix and both descriptions are the only editable rows;
                // all other rows are read-only.
                _SmartPropertyGrid.AppendProperty(category, 0, "Prefix", _FWSegment, "AliasPrefix", "");
                _SmartPropertyGrid.AppendProperty(category, 0, "Alias", _FWSegment, "Alias", "");
                _SmartPropertyGrid.AppendProperty(category, 0, "Type", _FWSegment, "AliasType", "");
                _SmartPropertyGrid.AppendProperty(category, 0, "Suffix", _FWSegment, "AliasSuffix", "");
                _SmartPropertyGrid.AppendProperty(category, 0, "PRNo", _FWSegment, "PRNo", "").SetPropertyReadOnly();
                _SmartPropertyGrid.AppendProperty(category, 0, "BPT", _FWSegment, "BPT", "").SetPropertyReadOnly();
                _SmartPropertyGrid.AppendProperty(category, 0, "EPT", _FWSegment, "EPT", "").SetPropertyReadOnly();
                _SmartPropertyGrid.AppendProperty(category, 0, "BMP", _FWSegment, "BMP", "").SetPropertyReadOnly();
                _SmartPropertyGrid.AppendProperty(category, 0, "EMP", _FWSegment, "EMP", "").SetPropertyReadOnly();
                _SmartPropertyGrid.AppendProperty(category, 0, "FromDesc", _FWSegment, "FromDescription", "");
                _SmartPropertyGrid.AppendProperty(category, 0, "ToDesc", _FWSegment, "ToDescription", "");
                _SmartPropertyGrid.AppendProperty(category, 0, "NFC", _FWSegment, "FunctionClassNFC", "").SetPropertyReadOnly();
                _SmartPropertyGrid.AppendProperty(category, 0, "Act51", _FWSegment, "LegalSystemAct51", "").SetPropertyReadOnly();
                _SmartPropertyGrid.AppendProperty(category, 0, "CountyL", _FWSegment, "CountyLeft", "").SetPropertyReadOnly();
                _SmartPropertyGrid.AppendProperty(category, 0, "CountyR", _FWSegment, "CountyRight", "").SetPropertyReadOnly();
                _SmartPropertyGrid.AppendProperty(category, 0, "CityTwpL", _FWSegment, "CityTwpLeft", "").SetPropertyReadOnly();
                _SmartPropertyGrid.AppendProperty(category, 0, "CityTwpR", _FWSegment, "CityTwpRight", "").SetPropertyReadOnly();
            }

            _SmartPropertyGrid.AdjustLabelColumn();
            // Caps an over-wide label column after auto-fitting, so 0.6 drops to 0.4 while 0.5 is
            // left as is.
            if (_SmartPropertyGrid.LabelColumnWidthRatio > 0.5)
                _SmartPropertyGrid.LabelColumnWidthRatio = 0.4;
        }

        private void MapFWEdit_NewSegmentForm_MouseEnter(object sender, EventArgs e)
        {
            // Re-fits the label column without the 0.5 cap that PopulateData applies.
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        private void _SmartPropertyGrid_MouseEnter(object sender, EventArgs e)
        {
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        private void _RadioButton_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // A sender that is not a RadioButton, or a null or non-numeric Tag, throws here
                // and is reported through DisplayException instead of propagating.
                RadioButton rb = (RadioButton)sender;
                if (rb.Checked)
                {
                    // A Tag outside 1–3 matches no case, so no fields change, but the grid is
                    // still rebuilt.
                    RadioButtonMode mode = (RadioButtonMode)Int16.Parse(rb.Tag.ToString());
                    rb.BackColor = Color.DodgerBlue;

                    switch (mode)
                    {
                        // Starts a fresh route. Points are cleared, mileposts are zeroed, both
                        // descriptions take the reference's FullName and the alias takes the new
                        // name.
                        case RadioButtonMode.NewPR:
                            _FWSegment.PRNo = _NewPRNo;
                            _FWSegment.BPT = string.Empty;
                            _FWSegment.EPT = string.Empty;
                            _FWSegment.BMP = 0;
                            _FWSegment.EMP = 0;
                            _FWSegment.FromDescription = _OriginalFWSegment.FullName;
                            _FWSegment.ToDescription = _OriginalFWSegment.FullName;
                            _FWSegment.FullName = string.Empty;
                            _FWSegment.Alias = _NewPRName;
                            _FWSegment.AliasType = string.Empty;
                            _FWSegment.AliasPrefix = string.Empty;
                            _FWSegment.AliasSuffix = string.Empty;
                            break;
                        // Places the segment before the reference. Mileposts run from 0 to the
                        // reference's BMP, so a reference of 1.0–2.5 gives 0–1.0, and the
                        // segment's end point and ToDescription join the reference's start.
                        case RadioButtonMode.AddBeginning:
                            _FWSegment.PRNo = _OriginalFWSegment.PRNo;
                            _FWSegment.BPT = string.Empty;
                            _FWSegment.EPT = _OriginalFWSegment.BPT;
                            _FWSegment.BMP = 0;
                            _FWSegment.EMP = _OriginalFWSegment.BMP;
                            _FWSegment.FromDescription = string.Empty;
                            _FWSegment.ToDescription = _OriginalFWSegment.FromDescription;
                            _FWSegment.FullName = _OriginalFWSegment.FullName;
                            _FWSegment.Alias = _OriginalFWSegment.Alias;
                            _FWSegment.AliasType = _OriginalFWSegment.AliasType;
                            _FWSegment.AliasPrefix = _OriginalFWSegment.AliasPrefix;
                            _FWSegment.AliasSuffix = _OriginalFWSegment.AliasSuffix;
                            break;
                        // Places the segment after the reference. BPT and FromDescription join the
                        // reference's end, and both mileposts take the reference's EMP, so a
                        // reference of 1.0–2.5 gives 2.5–2.5.
                        case RadioButtonMode.AddEnding:
                            _FWSegment.PRNo = _OriginalFWSegment.PRNo;
                            _FWSegment.BPT = _OriginalFWSegment.EPT;
                            _FWSegment.EPT = string.Empty;
                            _FWSegment.BMP = _OriginalFWSegment.EMP;
                            _FWSegment.EMP = _OriginalFWSegment.EMP;
                            _FWSegment.FromDescription = _OriginalFWSegment.ToDescription;
                            _FWSegment.ToDescription = string.Empty;
                            _FWSegment.FullName = _OriginalFWSegment.FullName;
                            _FWSegment.Alias = _OriginalFWSegment.Alias;
                            _FWSegment.AliasType = _OriginalFWSegment.AliasType;
                            _FWSegment.AliasPrefix = _OriginalFWSegment.AliasPrefix;
                            _FWSegment.AliasSuffix = _OriginalFWSegment.AliasSuffix;
                            break;
                    }
                    PopulateData();
                }
                else
                {
                    // WinForms unchecks the sibling buttons in the same container automatically,
                    // and each of them reaches this branch to drop its highlight.
                    rb.BackColor = SystemColors.Control;
                }

            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        #endregion

        #region Designer

        private System.ComponentModel.IContainer components;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
        private RadioButton _NewPRButton;
        private RadioButton _AtBeginningButton;
        private RadioButton _AtEndButton;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each button's Tag is what the CheckedChanged handler parses into RadioButtonMode, and
        /// all three buttons share that one handler.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapFWEdit_NewSegmentForm));
            this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._NewPRButton = new RadioButton();
            this._AtBeginningButton = new RadioButton();
            this._AtEndButton = new RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // _SmartPropertyGrid
            // 
            this._SmartPropertyGrid.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this._SmartPropertyGrid.BorderStyle = BorderStyle.None;
            this._SmartPropertyGrid.CommentsHeight = 70;
            this._SmartPropertyGrid.DisabledForeColor = Color.RoyalBlue;
            this._SmartPropertyGrid.ForeColor = Color.DarkBlue;
            this._SmartPropertyGrid.GridColor = Color.LightSteelBlue;
            this._SmartPropertyGrid.LabelColumnWidthRatio = 0.33;
            this._SmartPropertyGrid.Location = new Point(0, 27);
            this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
            this._SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.ArrowKeys;
            this._SmartPropertyGrid.PropertyLabelBackColor = Color.WhiteSmoke;
            this._SmartPropertyGrid.PropertyValueBackColor = SystemColors.Window;
            this._SmartPropertyGrid.SelectedNotFocusedBackColor = Color.LightSteelBlue;
            this._SmartPropertyGrid.Size = new Size(296, 361);
            this._SmartPropertyGrid.TabIndex = 0;
            this._SmartPropertyGrid.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.Standard;
            this._SmartPropertyGrid.Text = "propertyGrid1";
            this._SmartPropertyGrid.MouseEnter += new EventHandler(this._SmartPropertyGrid_MouseEnter);
            // 
            // _NewPRButton
            // 
            this._NewPRButton.Appearance = Appearance.Button;
            this._NewPRButton.Location = new Point(0, 0);
            this._NewPRButton.Name = "_NewPRButton";
            this._NewPRButton.Size = new Size(86, 21);
            this._NewPRButton.TabIndex = 4;
            this._NewPRButton.Tag = "1";
            this._NewPRButton.Text = "New PR";
            this._NewPRButton.TextAlign = ContentAlignment.MiddleCenter;
            this._NewPRButton.UseVisualStyleBackColor = true;
            this._NewPRButton.CheckedChanged += new EventHandler(this._RadioButton_CheckedChanged);
            // 
            // _AtBeginningButton
            // 
            this._AtBeginningButton.Appearance = Appearance.Button;
            this._AtBeginningButton.Location = new Point(92, 0);
            this._AtBeginningButton.Name = "_AtBeginningButton";
            this._AtBeginningButton.Size = new Size(112, 21);
            this._AtBeginningButton.TabIndex = 5;
            this._AtBeginningButton.Tag = "2";
            this._AtBeginningButton.Text = "Add to Beginning";
            this._AtBeginningButton.TextAlign = ContentAlignment.MiddleCenter;
            this._AtBeginningButton.UseVisualStyleBackColor = true;
            this._AtBeginningButton.CheckedChanged += new EventHandler(this._RadioButton_CheckedChanged);
            // 
            // _AtEndButton
            // 
            this._AtEndButton.Appearance = Appearance.Button;
            this._AtEndButton.Location = new Point(210, 0);
            this._AtEndButton.Name = "_AtEndButton";
            this._AtEndButton.Size = new Size(86, 21);
            this._AtEndButton.TabIndex = 6;
            this._AtEndButton.Tag = "3";
            this._AtEndButton.Text = "Add to Ending";
            this._AtEndButton.TextAlign = ContentAlignment.MiddleCenter;
            this._AtEndButton.UseVisualStyleBackColor = true;
            this._AtEndButton.CheckedChanged += new EventHandler(this._RadioButton_CheckedChanged);
            // 
            // MapFWEdit_NewSegmentForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(296, 388);
            this.ControlBox = false;
            this.Controls.Add(this._AtEndButton);
            this.Controls.Add(this._AtBeginningButton);
            this.Controls.Add(this._NewPRButton);
            this.Controls.Add(this._SmartPropertyGrid);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MapFWEdit_NewSegmentForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "New Segment Data";
            this.MouseEnter += new EventHandler(this.MapFWEdit_NewSegmentForm_MouseEnter);
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
