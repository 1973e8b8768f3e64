using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Asks for the completion date of the work orders being closed. For signs and culverts the close
    /// also takes the maintenance authorization and reason that the maintenance records get: for signs the
    /// authorizations given before (typed freely, as the sign activity form offers them) and a work reason
    /// (zlkSIGN_WorkReason), for culverts a work authorization (zlkCULV_WorkAuthorization) and an activity
    /// type (zlkCULV_ActivityType, which the culvert maintenance form edits as its work reasons).
    /// </summary>
    public class WorkOrderControlCloseForm : RSLDCBaseForm
    {
        private readonly string _AssetType;
        private ViewManager _ViewManager;
        private Label _CompletionDateLabel;
        private DateTimePicker _CompletionDatePicker;
        private Label _AuthorizationLabel;
        private ComboBox _AuthorizationComboBox;
        private Label _ReasonLabel;
        private ComboBox _ReasonComboBox;
        private Button _OKButton;
        private Button _CancelButton;

        public WorkOrderControlCloseForm()
            : this(null, null)
        {
        }

        /// <summary>
        /// assetType is the name of the layer type whose work orders are closed.
        /// </summary>
        public WorkOrderControlCloseForm(ViewManager viewManager, string assetType)
        {
            InitializeComponent();
            _ViewManager = viewManager;
            _AssetType = assetType;
            _CompletionDatePicker.Value = DateTime.Today;
            if (_AssetType == RoadsoftLayerType.Sign.ToString())
            {
                _AuthorizationComboBox.DropDownStyle = ComboBoxStyle.DropDown;
                using (DataTable tbl = Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, true, "SIGN_Maint_Get_WorkAuthorizationByMaxDate"))
                {
                    _AuthorizationComboBox.Items.AddRange(tbl.Rows.Cast<DataRow>().Where(row => !row.IsNull(0)).Select(row => (object)row[0].ToString()).ToArray());
                }
                FillLookup(_ReasonComboBox, "zlkSIGN_WorkReason");
            }
            else if (_AssetType == RoadsoftLayerType.Culvert.ToString())
            {
                FillLookup(_AuthorizationComboBox, "zlkCULV_WorkAuthorization");
                FillLookup(_ReasonComboBox, "zlkCULV_ActivityType");
            }
            else
            {
                // Other asset types close with the completion date alone.
                _AuthorizationLabel.Visible = _AuthorizationComboBox.Visible = false;
                _ReasonLabel.Visible = _ReasonComboBox.Visible = false;
                _OKButton.Top = _CancelButton.Top = 70;
                ClientSize = new System.Drawing.Size(224, 105);
            }
        }

        private static void FillLookup(ComboBox comboBox, string tableName)
        {
            comboBox.Items.AddRange(DropDownLookupValue.GetDropDownList(tableName).ToArray<object>());
            if (comboBox.Items.Count > 0)
                comboBox.SelectedIndex = 0;
        }

        /// <summary>The code of the chosen lookup value, or the text chosen or typed; empty when none.</summary>
        private static string ValueOf(ComboBox comboBox)
        {
            DropDownLookupValue lookupValue = comboBox.SelectedItem as DropDownLookupValue;
            if (lookupValue != null)
                return lookupValue.ID.ToString();
            return comboBox.Text;
        }

        /// <summary>The day the work was completed.</summary>
        public DateTime CompletionDate
        {
            get { return _CompletionDatePicker.Value.Date; }
        }

        /// <summary>Who authorized the work (signs: the text; culverts: the code of the work authorization).</summary>
        public string MaintenanceAuthorization
        {
            get { return ValueOf(_AuthorizationComboBox); }
        }

        /// <summary>The code of the work reason (signs) or activity type (culverts) of the maintenance.</summary>
        public string MaintenanceReason
        {
            get { return ValueOf(_ReasonComboBox); }
        }

        /// <summary>Lays out a caption and, below it, its drop-down list.</summary>
        private static void LayOutList(Label label, string text, ComboBox comboBox, string name, int top, int tabIndex)
        {
            label.AutoSize = true;
            label.Location = new System.Drawing.Point(12, top);
            label.Text = text;

            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox.Name = name;
            comboBox.Location = new System.Drawing.Point(12, top + 20);
            comboBox.Size = new System.Drawing.Size(200, 21);
            comboBox.TabIndex = tabIndex;
        }

        private void InitializeComponent()
        {
            _CompletionDateLabel = new Label();
            _CompletionDatePicker = new DateTimePicker();
            _AuthorizationLabel = new Label();
            _AuthorizationComboBox = new ComboBox();
            _ReasonLabel = new Label();
            _ReasonComboBox = new ComboBox();
            _OKButton = new Button();
            _CancelButton = new Button();
            SuspendLayout();

            _CompletionDateLabel.AutoSize = true;
            _CompletionDateLabel.Location = new System.Drawing.Point(12, 15);
            _CompletionDateLabel.Text = "Completion Date";

            _CompletionDatePicker.Format = DateTimePickerFormat.Short;
            _CompletionDatePicker.Location = new System.Drawing.Point(12, 35);
            _CompletionDatePicker.Size = new System.Drawing.Size(200, 20);
            _CompletionDatePicker.TabIndex = 0;

            LayOutList(_AuthorizationLabel, "Authorized By", _AuthorizationComboBox, "_AuthorizationComboBox", 65, 1);
            LayOutList(_ReasonLabel, "Reason", _ReasonComboBox, "_ReasonComboBox", 115, 2);

            _OKButton.Text = "OK";
            _OKButton.DialogResult = DialogResult.OK;
            _OKButton.Location = new System.Drawing.Point(56, 170);
            _OKButton.Size = new System.Drawing.Size(75, 23);
            _OKButton.TabIndex = 3;

            _CancelButton.Text = "Cancel";
            _CancelButton.DialogResult = DialogResult.Cancel;
            _CancelButton.Location = new System.Drawing.Point(137, 170);
            _CancelButton.Size = new System.Drawing.Size(75, 23);
            _CancelButton.TabIndex = 4;

            AcceptButton = _OKButton;
            CancelButton = _CancelButton;
            ClientSize = new System.Drawing.Size(224, 205);
            Controls.Add(_CompletionDateLabel);
            Controls.Add(_CompletionDatePicker);
            Controls.Add(_AuthorizationLabel);
            Controls.Add(_AuthorizationComboBox);
            Controls.Add(_ReasonLabel);
            Controls.Add(_ReasonComboBox);
            Controls.Add(_OKButton);
            Controls.Add(_CancelButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Close Work Orders";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
