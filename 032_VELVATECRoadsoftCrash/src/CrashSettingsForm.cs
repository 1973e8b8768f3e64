/*
 * A dialog for editing the crash module's intersection radius and UD10 service choice. The
 * constructor copies both values from the given CrashModuleSettings into this form's own
 * properties, so edits stay local. On Load the property grid binds to those properties, with the
 * radius choices read from the database. Save writes the values back, persists them and closes
 * with OK. Cancel closes without touching the settings object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Core;
using DALRINOR.Common.Extensions.PCL;
using VisualHint.SmartPropertyGrid;
using DALRINOR.Common.Utils;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.Core;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.Common.DB.PCL.DALUtils;

namespace VELVATEC.Roadsoft.Crash
{
    public partial class CrashSettingsForm : RSLDCBaseForm
    {
        private CrashModuleSettings _Settings;
        private decimal _RadiusInFeet;
        private List<decimal> _IntersectionRadiusList;
        private bool _UseMSPUD10Service;

        public bool UseMSPUD10Service
        {
            get { return _UseMSPUD10Service; }
            set { _UseMSPUD10Service = value; }
        }

        public decimal RadiusInFeet
        {
            get 
            {
                // Zero is treated as unset. A stored radius of 0 is replaced by 150 and kept, so
                // the grid shows 150 and Save writes 150.
                if (_RadiusInFeet == 0M) { _RadiusInFeet = 150; }
                return _RadiusInFeet; 
            }
            set { if (_RadiusInFeet != value) { _RadiusInFeet = value; } }
        }

        public CrashSettingsForm(CrashModuleSettings settings)
            : base()
        {
            InitializeComponent();

            _Settings = settings;
            // These are working copies. _Settings is only changed in the Save handler.
            _RadiusInFeet = _Settings.RadiusInFeet;
            _UseMSPUD10Service = _Settings.UseMSPUD10Service;

            this.Icon = global::VELVATEC.Roadsoft.Shared.Properties.Resources.Options_icon;
            _SaveButton.Image = (System.Drawing.Image)global::VELVATEC.Roadsoft.Shared.Properties.Resources.save;
            _CancelButton.Image = (System.Drawing.Image)global::VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;

            // The grid is filled in the Load handler, after construction, so the database query
            // for radius values runs only when the form is shown.
            this.Load += new EventHandler(CrashSettingsForm_Load);
            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
        }

        private void CrashSettingsForm_Load(object sender, EventArgs e)
        {
            try
            {
                PropertyEnumerator category = _SmartPropertyGrid.AppendRootCategory(0, "Safety Analysis Settings");

                PopulateIntersectionRadiusList();

                // The decimals are boxed into an object array for the display attribute that lists
                // the allowed values.
                object[] intersectionRadiusList = _IntersectionRadiusList
                    .Select(i => (object)i).ToArray();

                // The grid binds to this form by property name, so the string must match the
                // public RadiusInFeet property exactly.
                PropertyEnumerator groupingProperty = _SmartPropertyGrid.AppendProperty(category, 0,
                    "Radius (feet)",
                    this, "RadiusInFeet",
                    "The default radius to use in analysis for crashes around an intersection.",
                    new PropertyValueDisplayedAsAttribute(
                        false,
                        intersectionRadiusList));

                // The "list" feel shows the radius values above as a drop-down.
                groupingProperty.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("list");

                var usingMSPProperty = this._SmartPropertyGrid.AppendProperty(category, 0, 
                    "Use MSP UD10 Service", 
                    this, "UseMSPUD10Service",
                    "Whether to use the MSP web service to download UD10s. If not, will use the JALLETEC service.");

                usingMSPProperty.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("checkbox");
                (usingMSPProperty.Property.Value).Look = new PropertyCheckboxLook();
                // Replaces the text shown for the boolean value with Yes and No.
                usingMSPProperty.Property.Value.ResetDisplayedValues(new string[] { "Yes", "No" });

                // The label column is sized only after every property has been appended.
                _SmartPropertyGrid.AdjustLabelColumn();
                _SmartPropertyGrid.Refresh();
            }
            catch (Exception ex)
            {
                // A failure shows the error and leaves the form open with whatever the grid held
                // before the exception.
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _SaveButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The values are copied back before Save is called. If Save throws, _Settings
                // keeps the new values in memory and the dialog stays open.
                _Settings.RadiusInFeet = this.RadiusInFeet;
                _Settings.UseMSPUD10Service = this.UseMSPUD10Service;
                _Settings.Save();

                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _CancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void PopulateIntersectionRadiusList()
        {
            // A new list is built on each call, so repeated calls do not add values twice.
            _IntersectionRadiusList = new List<decimal>();
            using (DataTable table = Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.CRASH_GetRadiusValues", null))
            {
                if (table.Rows.Count > 0)
                {
                    foreach (DataRow row in table.Rows)
                    {
                        decimal radius;

                        // Rows that fail to parse are skipped, and so are repeated values. The
                        // first occurrence keeps its order. For example, rows 150, "abc", 150 and
                        // 250 give [150, 250].
                        if(decimal.TryParse(row["Radius"].ToSafeString(), out radius)
                            && !_IntersectionRadiusList.Contains(radius))
                        {
                            _IntersectionRadiusList.Add(radius);
                        }
                    }
                }
            }
        }
    }
}
