namespace VELVATEC.Roadsoft.Crash
{
    partial class CollisionDiagramSymbolKeyForm
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CollisionDiagramSymbolKeyForm));
            _SymbolDataGridView = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(_SymbolDataGridView)).BeginInit();
            SuspendLayout();
            // 
            // _SymbolDataGridView
            // 
            _SymbolDataGridView.AllowUserToAddRows = false;
            _SymbolDataGridView.AllowUserToDeleteRows = false;
            _SymbolDataGridView.AllowUserToResizeRows = false;
            _SymbolDataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            _SymbolDataGridView.BackgroundColor = System.Drawing.Color.Gray;
            _SymbolDataGridView.ColumnHeadersHeight = 40;
            _SymbolDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            _SymbolDataGridView.Location = new System.Drawing.Point(0, 0);
            _SymbolDataGridView.MultiSelect = false;
            _SymbolDataGridView.Name = "_SymbolDataGridView";
            _SymbolDataGridView.ReadOnly = true;
            _SymbolDataGridView.RowHeadersVisible = false;
            _SymbolDataGridView.RowHeadersWidth = 21;
            _SymbolDataGridView.RowTemplate.Height = 40;
            _SymbolDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            _SymbolDataGridView.ShowEditingIcon = false;
            _SymbolDataGridView.Size = new System.Drawing.Size(290, 697);
            _SymbolDataGridView.TabIndex = 27;
            // 
            // CollisionDiagramSymbolKeyForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(290, 697);
            Controls.Add(_SymbolDataGridView);
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            Name = "CollisionDiagramSymbolKeyForm";
            Text = "Crash Type Symbol Key";
            Shown += CollisionDiagramSymbolKeyForm_Shown;
            ((System.ComponentModel.ISupportInitialize)(_SymbolDataGridView)).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.DataGridView _SymbolDataGridView;
    }
}
