using System;
using System.Windows.Forms;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Asks for the completion date of the work orders being closed. For signs and culverts the close
    /// also takes a maintenance authorization and reason; the lists those come from are lost, so reading
    /// them raises NotSupportedException.
    /// </summary>
    public class WorkOrderControlCloseForm : RSLDCBaseForm
    {
        private readonly string _AssetType;
        private ViewManager _ViewManager;
        private Label _CompletionDateLabel;
        private DateTimePicker _CompletionDatePicker;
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
        }

        /// <summary>The day the work was completed.</summary>
        public DateTime CompletionDate
        {
            get { return _CompletionDatePicker.Value.Date; }
        }

        /// <summary>Lost: the sign and culvert authorization list is not known.</summary>
        public string MaintenanceAuthorization
        {
            get { throw new NotSupportedException("WorkOrderControlCloseForm.MaintenanceAuthorization is lost: the authorization list of " + (_AssetType ?? RoadsoftLayerType.Unknown.ToString()) + " work orders is not known."); }
        }

        /// <summary>Lost: the sign and culvert maintenance reason list is not known.</summary>
        public string MaintenanceReason
        {
            get { throw new NotSupportedException("WorkOrderControlCloseForm.MaintenanceReason is lost: the maintenance reason list of " + (_AssetType ?? RoadsoftLayerType.Unknown.ToString()) + " work orders is not known."); }
        }

        private void InitializeComponent()
        {
            _CompletionDateLabel = new Label();
            _CompletionDatePicker = new DateTimePicker();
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

            _OKButton.Text = "OK";
            _OKButton.DialogResult = DialogResult.OK;
            _OKButton.Location = new System.Drawing.Point(56, 70);
            _OKButton.Size = new System.Drawing.Size(75, 23);
            _OKButton.TabIndex = 1;

            _CancelButton.Text = "Cancel";
            _CancelButton.DialogResult = DialogResult.Cancel;
            _CancelButton.Location = new System.Drawing.Point(137, 70);
            _CancelButton.Size = new System.Drawing.Size(75, 23);
            _CancelButton.TabIndex = 2;

            AcceptButton = _OKButton;
            CancelButton = _CancelButton;
            ClientSize = new System.Drawing.Size(224, 105);
            Controls.Add(_CompletionDateLabel);
            Controls.Add(_CompletionDatePicker);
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
