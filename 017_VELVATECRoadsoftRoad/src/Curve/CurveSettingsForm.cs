/*
 * Lets the user view and change the global curve settings in a modal property grid. On load, the
 * settings are read from the database into Values, and each entry becomes one grid category and
 * property bound to a public property of this form. Those public properties read and write through
 * Values. Choosing fiscal year for the rating year opens a date dialog to capture the fiscal year
 * end. Apply writes each setting as a string through a stored procedure, resets the cached
 * settings and closes the form.
 */
namespace VELVATEC.Roadsoft.Road.Curve
{
    using DALRINOR.Common.Utils;
    using DALRINOR.Roadsoft.Shared.PCL;
    using DALRINOR.SmartPropertyGrid;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;
    using VELVATEC.Roadsoft.Core;
    using VELVATEC.Roadsoft.Shared;
    using VELVATEC.Roadsoft.Shared.Properties;
    using VisualHint.SmartPropertyGrid;
    using VELVATEC.Common.DB.DALUtils;

    public class CurveSettingsForm : RSLDCBaseForm
    {
        #region Variable Declarations

        /// <summary>
        /// Display choices for the grid. For InferTreatments the position matters: the stored value
        /// is read back as an index into this list.
        /// </summary>
        private List<string> InferTreatmentsList = new List<string>() { "No", "Yes, after increase of 1", "Yes, after increase of 2" };
        private List<string> RatingYearList = new List<string>() { "Calendar", "One Year", "Fiscal Year" };
        /// <summary>
        /// These strings match bool.ToString() output, so a grid choice compares directly with the
        /// stored "True".
        /// </summary>
        private List<string> UseRoundingList = new List<string>() { "True", "False" };
        private List<string> InitialAgeList = new List<string>() { "Optimistic", "Pessimistic" };
        private List<string> SinglePointMethodList = new List<string>() { "New Method", "Legacy Method" };
        private IContainer components;
        private TableLayoutPanel _TableLayoutPanel;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SettingsGrid;
        private Button _ApplyButton;
        #endregion Variable Declarations

        #region Constructors

        /// <summary>
        /// The constructor is private, so the form is only reached through CurveSettings.
        /// </summary>
        private CurveSettingsForm()
        {
            this.InitializeComponent();
            this._ApplyButton.Image = Resources.accept;
            this._SettingsGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Shows the form modally over parentForm and disposes it when the dialog closes.
        /// </summary>
        public static void CurveSettings(IWin32Window parentForm)
        {
            using (var frm = new CurveSettingsForm())
            {
                frm.ShowDialog(parentForm);
            }
        }

        /// <summary>
        /// Holds the loaded settings. The public properties below forward to it, and the grid edits
        /// them by property name.
        /// </summary>
        public BRATETORSettings Values;
        public string InferTreatments
        {
            get { return this.Values.InferTreatments; }
            set { this.Values.InferTreatments = value; }
        }
        public string RatingYear
        {
            get { return this.Values.RatingYear; }
            set { this.Values.RatingYear = value; }
        }
        public DateTime FiscalEnd
        {
            get { return this.Values.FiscalEnd; }
            set { this.Values.FiscalEnd = value; }
        }
        public bool UseRounding
        {
            get { return this.Values.UseRounding; }
            set { this.Values.UseRounding = value; }
        }
        public bool InitialAge
        {
            get { return this.Values.InitialAge; }
            set { this.Values.InitialAge = value; }
        }
        public bool SinglePointMethod
        {
            get { return this.Values.SinglePointMethod; }
            set { this.Values.SinglePointMethod = value; }
        }
        /// <summary>
        /// Any failure while loading or parsing shows the error and disables both the grid and
        /// Apply, so settings that were never loaded cannot be written.
        /// </summary>
        private void Form_Load(object sender, EventArgs e)
        {
            try
            {
                PopulatePropertyGrid(BRATETOR.CurveSettingsFromDB(out Values));
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
                this._ApplyButton.Enabled = false;
                this._SettingsGrid.Enabled = false;
            }
        }
        /// <summary>
        /// The loop runs in enum order; enum members without a case here are skipped by the default
        /// branch. If one write throws, the later settings are not written. The cache reset and
        /// Close still run afterwards.
        /// </summary>
        private void _ApplyButton_Click(object sender, EventArgs e)
        {
            try
            {
                string query = String.Empty;
                string replaceValue = String.Empty;
                foreach (CurveSetting setting in Enum.GetValues(typeof(CurveSetting)))
                {
                    switch (setting)
                    {
                        case CurveSetting.InferTreatments:
                            // Keeps only the last word of the display text. "Yes, after increase
                            // of 2" is stored as "2" and "No" as "No". On load, "No" fails
                            // int.TryParse and falls back to index 0, so both forms round-trip.
                            replaceValue = this.InferTreatments.Split(' ').Last().Trim();
                            break;
                        case CurveSetting.RatingYear:
                            replaceValue = this.RatingYear;
                            break;
                        case CurveSetting.UseRounding:
                            replaceValue = this.UseRounding.ToString();
                            break;
                        case CurveSetting.InitialAge:
                            replaceValue = this.InitialAge.ToString();
                            break;
                        case CurveSetting.SinglePointMethod:
                            replaceValue = this.SinglePointMethod.ToString();
                            break;
                        default:
                            continue;
                    }
                    // Builds the key from the enum description with whitespace removed. For
                    // example, a description of "Rating Year" gives "Curve_Setting_RatingYear".
                    query = string.Join("_", "Curve_Setting", RemoveWhitespace(setting.GetDescription()));

                    Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo,
                        "SETTINGS_ChangeGlobalSetting",
                        "@newKey", query,
                        "@newValue", replaceValue);
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }

            BRATETOR.BRATETOR_ResetSettings();
            this.Close();
        }
        /// <summary>
        /// Splitting with a null separator splits on whitespace, and the empty entries are dropped.
        /// Joining the pieces removes every space, so "Fiscal Year" becomes "FiscalYear".
        /// </summary>
        private string RemoveWhitespace(string str)
        {
            var q3 = String.Join(string.Empty,
              str.Split(null as string[], StringSplitOptions.RemoveEmptyEntries));
            return q3;
        }
        private void PopulatePropertyGrid(Dictionary<string, string> curveSettings)
        {
            // The change handler is attached here rather than in InitializeComponent, so it only
            // exists once a load has started.
            this._SettingsGrid.PropertyChanged += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyChangedEventHandler(this._SettingsGrid_PropertyChanged);
            PropertyEnumerator root;
            string desc, rootDesc;
            List<string> list = null;
            // Each key must name a member of both CurveSetting and CurveSettingCaption, or
            // Enum.Parse throws into Form_Load's handler.
            foreach (string item in curveSettings.Keys)
            {
                var curveSetting = (CurveSetting)Enum.Parse(typeof(CurveSetting), item);
                rootDesc = curveSetting.GetDescription();
                desc = ((CurveSettingCaption)Enum.Parse(typeof(CurveSettingCaption), item)).GetDescription();

                root = this._SettingsGrid.AppendRootCategory(0, rootDesc);
                PropertyEnumerator property;
                switch (curveSetting)
                {
                    case CurveSetting.InferTreatments:
                        int index;
                        // A non-numeric value leaves index at 0. A number outside 0–2 makes the
                        // list lookup throw.
                        int.TryParse(curveSettings["InferTreatments"], out index);
                        this.InferTreatments = this.InferTreatmentsList[index];
                        list = InferTreatmentsList;
                        break;
                    case CurveSetting.RatingYear:
                        this.RatingYear = curveSettings["RatingYear"];
                        list = RatingYearList;
                        // The stored text has the form "<spec>" or "<spec> : MM/dd". The part
                        // before the colon, with spaces removed, must parse as a
                        // RatingYearSpecification.
                        var ratingSpec = curveSettings["RatingYear"].Split(':').First().Trim();
                        var ratingYear = VELVATEC.Roadsoft.Road.RatingYearSpecification.FiscalYear;
                        if ((RatingYearSpecification)Enum.Parse(
                          typeof(RatingYearSpecification),
                          this.RemoveWhitespace(ratingSpec)) == ratingYear)
                        {
                            // Only month and day are stored, so 1900 is appended as a year. For
                            // example, "06/30" becomes "06/30/1900", which "M/dd/yyyy" accepts
                            // because M takes one or two digits.
                            var dateText = curveSettings["RatingYear"].Split(':').Last().Trim() + "/1900";
                            this.FiscalEnd = DateTime.ParseExact(dateText, "M/dd/yyyy", CultureInfo.CurrentUICulture);
                        }
                        else
                        {
                            // Any other specification clears FiscalEnd to DateTime's default
                            // value.
                            this.FiscalEnd = new DateTime();
                        }
                        break;
                    case CurveSetting.UseRounding:
                        this.UseRounding = curveSettings["UseRounding"].Equals("True") ? true : false;
                        list = UseRoundingList;
                        break;
                    case CurveSetting.InitialAge:
                        this.InitialAge = curveSettings["InitialAge"].Equals("True") ? true : false;
                        list = InitialAgeList;
                        break;
                    case CurveSetting.SinglePointMethod:
                        this.SinglePointMethod = curveSettings["SinglePointMethod"].Equals("True") ? true : false;
                        list = SinglePointMethodList;
                        break;
                }
                // The property id is the enum's integer value, which the change handler checks.
                // The bound property name is the description without spaces, so the description
                // must match one of this form's property names. A key with no case above reuses
                // the previous setting's list.
                property =
                  this._SettingsGrid.AppendProperty(
                  root, (int)curveSetting, rootDesc, this, RemoveWhitespace(rootDesc), desc,
                  new PropertyValueDisplayedAsAttribute(false, list.ToArray()));
                this._SettingsGrid.EnableProperty(property, true);
                this._SettingsGrid.AdjustLabelColumn();
            }
        }
        /// <summary>
        /// Only the property with id 2 is handled. Its body works on RatingYear, which by now holds
        /// the newly chosen grid text.
        /// </summary>
        private void _SettingsGrid_PropertyChanged(object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
        {
            try
            {
                if (e.PropertyEnum.Property.Id == 2)
                {
                    var ratingSpec = this.RatingYear;
                    var type = VELVATEC.Roadsoft.Road.RatingYearSpecification.FiscalYear;
                    if ((RatingYearSpecification)Enum.Parse(typeof(RatingYearSpecification),
                      RemoveWhitespace(ratingSpec)) == type)
                    {
                        DateTime result;
                        var fiscalEnd = this.FiscalEnd;
                        // Round-trips FiscalEnd through the "M/dd/yyyy" format to seed the dialog.
                        // If the parse fails, the dialog starts at 1 January 0001.
                        if (!DateTime.TryParseExact(this.FiscalEnd.ToString("M/dd/yyyy", CultureInfo.CurrentUICulture),
                            "M/dd/yyyy",
                            CultureInfo.CurrentUICulture,
                            DateTimeStyles.AllowLeadingWhite,
                            out result))
                        {
                            fiscalEnd = new DateTime(0001, 1, 01);
                        }
                        else
                        {
                            fiscalEnd = result;
                        }
                        // Get a date from DateForm
                        using (var form = new FiscalYearEndDateForm(fiscalEnd))
                        {
                            // Cancelling restores the grid's previous text, so the rating year
                            // does not stay on fiscal year without an end date.
                            if (form.ShowDialog(this) == DialogResult.Cancel)
                            {
                                // If they cancel the Date Form, change it back to the old val
                                this.RatingYear = e.PropertyEnum.Property.Value.PreviousValue.ToString();
                            }
                            else
                            {
                                // Joining with a space yields text such as "Fiscal Year :  06/30".
                                // Form_Load splits this on the colon and trims it, so the extra
                                // spaces are ignored.
                                var param = " ";
                                var text = new object[] {
                                    this.RatingYear.Split(':').First().Trim(),
                                    ": ",
                                    form.FiscalEndDate.ToString("MM/dd", CultureInfo.CurrentUICulture)};
                                this.RatingYear = String.Join(param, text);
                                this.FiscalEnd = form.FiscalEndDate;
                            }
                        }
                    }
                    else
                    {
                        // A non-fiscal choice clears any fiscal end that was set earlier.
                        this.FiscalEnd = new DateTime();
                    }
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }
        /// <summary>
        /// Returns true only when the user's Road module permission is Full. If showMessage is set,
        /// a warning is shown first whenever it returns false.
        /// </summary>
        private bool GetWritePermissions(bool showMessage)
        {
            //if it is not a writeable layer (user set to "read only") error the feature is locked!
            if (CoreUtils.GlobalUserInfo[DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType.Road] != ModulePermissions.Full)
            {
                if (showMessage)
                    MessageBox.Show("You do not have write permissions for the Road Layer", "Permission Denied.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Disposes the designer component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// The grid fills the stretching first row and Apply sits in the auto-sized second row.
        /// Load and Click are wired here, which starts the load-then-apply sequence.
        /// </summary>
        private void InitializeComponent()
        {
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._SettingsGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._ApplyButton = new System.Windows.Forms.Button();
            this._TableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SettingsGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 1;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel.Controls.Add(this._SettingsGrid, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._ApplyButton, 0, 1);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Margin = new System.Windows.Forms.Padding(7, 8, 7, 8);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 2;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(864, 860);
            this._TableLayoutPanel.TabIndex = 24;
            // 
            // _SettingsGrid
            // 
            this._SettingsGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._SettingsGrid.CommentsHeight = 70;
            this._SettingsGrid.CommentsVisibility = true;
            this._SettingsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SettingsGrid.Location = new System.Drawing.Point(7, 8);
            this._SettingsGrid.Margin = new System.Windows.Forms.Padding(7, 8, 7, 8);
            this._SettingsGrid.Name = "_SettingsGrid";
            this._SettingsGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.NativeMode;
            this._SettingsGrid.Size = new System.Drawing.Size(850, 774);
            this._SettingsGrid.TabIndex = 23;
            this._SettingsGrid.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.NativeMode;
            this._SettingsGrid.Text = "propertyGrid1";
            // 
            // _ApplyButton
            // 
            this._ApplyButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this._ApplyButton.AutoSize = true;
            this._ApplyButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ApplyButton.Location = new System.Drawing.Point(736, 798);
            this._ApplyButton.Margin = new System.Windows.Forms.Padding(7, 8, 7, 8);
            this._ApplyButton.Name = "_ApplyButton";
            this._ApplyButton.Padding = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this._ApplyButton.Size = new System.Drawing.Size(121, 54);
            this._ApplyButton.TabIndex = 24;
            this._ApplyButton.Text = "Apply";
            this._ApplyButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ApplyButton.UseVisualStyleBackColor = true;
            this._ApplyButton.Click += new System.EventHandler(this._ApplyButton_Click);
            // 
            // CurveSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(16F, 31F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(864, 860);
            this.Controls.Add(this._TableLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Margin = new System.Windows.Forms.Padding(7, 8, 7, 8);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CurveSettingsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Curve Settings";
            this.Load += new System.EventHandler(this.Form_Load);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SettingsGrid)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion Methods
    }
}
