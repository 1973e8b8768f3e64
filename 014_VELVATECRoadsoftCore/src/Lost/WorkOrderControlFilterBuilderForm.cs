using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// The filter step of work-order generation: it builds a filter on the layer and, on OK, leaves the assets it
    /// finds in the temporary table #Filter of the given connection (the layer's FilterBuilder.CreateFilterTempTable),
    /// which WorkOrderControl_GroupSelectFromFilterTempTable reads on the same connection. The layer's filter is
    /// put back as it was when the form closes.
    /// </summary>
    public class WorkOrderControlFilterBuilderForm : RSLDCBaseForm
    {
        private readonly ViewManager _ViewManager;
        private readonly BuiltinMapLayer _Layer;
        private readonly SqlConnection _Connection;
        private readonly short _StartFilterID;
        private FilterBuilderControl _FilterBuilderControl;
        private Button _OKButton;
        private Button _CancelButton;

        public WorkOrderControlFilterBuilderForm(ViewManager viewManager, BuiltinMapLayer layer, SqlConnection connection)
        {
            InitializeComponent();
            _ViewManager = viewManager;
            _Layer = layer;
            _Connection = connection;
            // Read before the user can change the filter, so OnFormClosed can put the layer's
            // filter back.
            _StartFilterID = layer.FilterBuilder.ID;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // In the designer there is no real layer to read.
            if (DesignMode)
                return;
            Text = _Layer.DisplayName + " Filter";
            _FilterBuilderControl.Initialize(_Layer.FilterBuilder);
        }

        /// <summary>Fills #Filter with the assets of the filter and closes with OK; a filter without criteria is refused.</summary>
        public bool CreateFilterTempTable()
        {
            // Without criteria no temp table is made and the form stays open.
            if (!_Layer.FilterBuilder.HasCriteria)
            {
                MessageBox.Show(this, "You must load a saved filter or add at least one criteria.", Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            // #Filter is a session temp table, so it exists only on _Connection and only while
            // that connection stays open.
            _Layer.FilterBuilder.CreateFilterTempTable(_Connection);
            // Setting DialogResult on a modal form closes it.
            DialogResult = DialogResult.OK;
            return true;
        }

        private void _OKButton_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // A false result needs no handling here, because the refusal has already been
                // shown.
                CreateFilterTempTable();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Runs after OK and after Cancel. The temp table was already filled from the filter as
            // the user left it.
            base.OnFormClosed(e);
            try
            {
                // A start ID of 0 is restored by clearing; any other ID by loading that saved
                // filter again.
                if (_StartFilterID == 0)
                    _Layer.FilterBuilder.Clear();
                else
                    _Layer.FilterBuilder.Load(_StartFilterID);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void InitializeComponent()
        {
            _FilterBuilderControl = new FilterBuilderControl();
            _OKButton = new Button();
            _CancelButton = new Button();
            var buttons = new FlowLayoutPanel();
            SuspendLayout();

            _FilterBuilderControl.Dock = DockStyle.Fill;
            _FilterBuilderControl.Name = "_FilterBuilderControl";
            _FilterBuilderControl.TabIndex = 0;

            _OKButton.Name = "_OKButton";
            _OKButton.Size = new System.Drawing.Size(75, 23);
            _OKButton.TabIndex = 1;
            _OKButton.Text = "OK";
            _OKButton.Click += _OKButton_Click;

            _CancelButton.DialogResult = DialogResult.Cancel;
            _CancelButton.Name = "_CancelButton";
            _CancelButton.Size = new System.Drawing.Size(75, 23);
            _CancelButton.TabIndex = 2;
            _CancelButton.Text = "Cancel";

            buttons.AutoSize = true;
            buttons.Dock = DockStyle.Bottom;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Controls.Add(_CancelButton);
            buttons.Controls.Add(_OKButton);

            AcceptButton = _OKButton;
            CancelButton = _CancelButton;
            ClientSize = new System.Drawing.Size(846, 660);
            Controls.Add(_FilterBuilderControl);
            Controls.Add(buttons);
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Filter";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
