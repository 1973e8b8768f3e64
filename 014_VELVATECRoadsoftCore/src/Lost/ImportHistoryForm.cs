using System;
using System.Data;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// The list of the data imports made into the Roadsoft database: the rows that the imports write through
    /// dbo.DBImportHistory_Insert (the file or source imported, the data types, whether it came from the data
    /// collector, the Roadsoft user), read from the table that procedure fills (name chosen: dbo.DBImportHistory).
    /// </summary>
    public class ImportHistoryForm : RSLDCBaseForm
    {
        private DataGridView _Grid;
        private Button _CloseButton;

        public ImportHistoryForm()
        {
            InitializeComponent();
        }

        /// <summary>The imports listed.</summary>
        public DataTable History { get; private set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (DesignMode)
                return;
            try
            {
                History = Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT * FROM dbo.DBImportHistory");
                _Grid.DataSource = History;
                _Grid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void InitializeComponent()
        {
            _Grid = new DataGridView();
            _CloseButton = new Button();
            SuspendLayout();

            _Grid.AllowUserToAddRows = false;
            _Grid.AllowUserToDeleteRows = false;
            _Grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _Grid.Location = new System.Drawing.Point(12, 12);
            _Grid.Name = "_Grid";
            _Grid.ReadOnly = true;
            _Grid.RowHeadersVisible = false;
            _Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _Grid.Size = new System.Drawing.Size(600, 300);
            _Grid.TabIndex = 0;

            _CloseButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _CloseButton.DialogResult = DialogResult.Cancel;
            _CloseButton.Location = new System.Drawing.Point(537, 322);
            _CloseButton.Size = new System.Drawing.Size(75, 23);
            _CloseButton.TabIndex = 1;
            _CloseButton.Text = "Close";

            CancelButton = _CloseButton;
            ClientSize = new System.Drawing.Size(624, 357);
            Controls.Add(_Grid);
            Controls.Add(_CloseButton);
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Import History";
            ResumeLayout(false);
        }
    }
}
