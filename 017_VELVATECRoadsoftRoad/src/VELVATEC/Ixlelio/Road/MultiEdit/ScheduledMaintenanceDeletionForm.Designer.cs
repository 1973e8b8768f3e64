namespace VELVATEC.Roadsoft.Road.MultiEdit
{
    partial class ScheduledMaintenanceDeletionForm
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._SMDataViewGrid = new System.Windows.Forms.DataGridView();
            this._DeleteButton = new System.Windows.Forms.Button();
            this._CancelButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SMDataViewGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 76.4881F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 23.51191F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this._SMDataViewGrid, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._DeleteButton, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this._CancelButton, 2, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 89.13043F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10.86957F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(431, 300);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // _SMDataViewGrid
            // 
            this._SMDataViewGrid.AllowUserToAddRows = false;
            this._SMDataViewGrid.AllowUserToDeleteRows = false;
            this._SMDataViewGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this._SMDataViewGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.tableLayoutPanel1.SetColumnSpan(this._SMDataViewGrid, 3);
            this._SMDataViewGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SMDataViewGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this._SMDataViewGrid.Location = new System.Drawing.Point(3, 3);
            this._SMDataViewGrid.MultiSelect = false;
            this._SMDataViewGrid.Name = "_SMDataViewGrid";
            this._SMDataViewGrid.ReadOnly = true;
            this._SMDataViewGrid.RowHeadersVisible = false;
            this._SMDataViewGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._SMDataViewGrid.Size = new System.Drawing.Size(425, 261);
            this._SMDataViewGrid.TabIndex = 0;
            // 
            // _DeleteButton
            // 
            this._DeleteButton.Location = new System.Drawing.Point(273, 270);
            this._DeleteButton.Name = "_DeleteButton";
            this._DeleteButton.Size = new System.Drawing.Size(74, 23);
            this._DeleteButton.TabIndex = 1;
            this._DeleteButton.Text = "Delete";
            this._DeleteButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._DeleteButton.UseVisualStyleBackColor = true;
            this._DeleteButton.Click += new System.EventHandler(this._SaveButton_Click);
            // 
            // _CancelButton
            // 
            this._CancelButton.Location = new System.Drawing.Point(355, 270);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Size = new System.Drawing.Size(73, 23);
            this._CancelButton.TabIndex = 2;
            this._CancelButton.Text = "Cancel";
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // ScheduledMaintenanceDeletionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(431, 300);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ScheduledMaintenanceDeletionForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._SMDataViewGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.DataGridView _SMDataViewGrid;
        private System.Windows.Forms.Button _DeleteButton;
        private System.Windows.Forms.Button _CancelButton;
    }
}
