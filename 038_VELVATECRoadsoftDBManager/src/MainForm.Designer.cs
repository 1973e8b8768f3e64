namespace VELVATEC.Roadsoft.DBManager
{
    partial class MainForm
    {
        #region Fields

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.Button _BackupDatabaseButton;
        private System.Windows.Forms.Button _RestoreDatabaseButton;
        private System.Windows.Forms.Button _ManageDatabaseButton;
        private DALRINOR.WinForms.Controls.ProgressSpinnerControl _ProgressSpinner;
        private System.Windows.Forms.ProgressBar _ProgressBar;
        private System.Windows.Forms.Button _ServerOptionsButton;
        private System.Windows.Forms.Button _ApplyHotfixButton;
        private System.Windows.Forms.Button _DatabaseDiognositcsButton;
        private System.Windows.Forms.Button _UpgradeDBCompatibilityButton;

        #endregion //Fields

        #region Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._ApplyHotfixButton = new System.Windows.Forms.Button();
            this._ServerOptionsButton = new System.Windows.Forms.Button();
            this._BackupDatabaseButton = new System.Windows.Forms.Button();
            this._RestoreDatabaseButton = new System.Windows.Forms.Button();
            this._ManageDatabaseButton = new System.Windows.Forms.Button();
            this._ProgressSpinner = new DALRINOR.WinForms.Controls.ProgressSpinnerControl(this.components);
            this._ProgressBar = new System.Windows.Forms.ProgressBar();
            this._DatabaseDiognositcsButton = new System.Windows.Forms.Button();
            this._UpgradeDBCompatibilityButton = new System.Windows.Forms.Button();
            this._TableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.AutoSize = true;
            this._TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanel.ColumnCount = 1;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.Controls.Add(this._UpgradeDBCompatibilityButton, 0, 2);
            this._TableLayoutPanel.Controls.Add(this._ApplyHotfixButton, 0, 5);
            this._TableLayoutPanel.Controls.Add(this._ServerOptionsButton, 0, 4);
            this._TableLayoutPanel.Controls.Add(this._BackupDatabaseButton, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._RestoreDatabaseButton, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._ManageDatabaseButton, 0, 3);
            this._TableLayoutPanel.Controls.Add(this._ProgressSpinner, 0, 7);
            this._TableLayoutPanel.Controls.Add(this._ProgressBar, 0, 8);
            this._TableLayoutPanel.Controls.Add(this._DatabaseDiognositcsButton, 0, 6);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 9;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.Size = new System.Drawing.Size(258, 583);
            this._TableLayoutPanel.TabIndex = 8;
            // 
            // _ApplyHotfixButton
            // 
            this._ApplyHotfixButton.AutoSize = true;
            this._ApplyHotfixButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ApplyHotfixButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ApplyHotfixButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._ApplyHotfixButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._ApplyHotfixButton.Location = new System.Drawing.Point(3, 256);
            this._ApplyHotfixButton.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this._ApplyHotfixButton.Name = "_ApplyHotfixButton";
            this._ApplyHotfixButton.Size = new System.Drawing.Size(252, 38);
            this._ApplyHotfixButton.TabIndex = 12;
            this._ApplyHotfixButton.Text = "Apply Hotfix";
            this._ApplyHotfixButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ApplyHotfixButton.UseVisualStyleBackColor = true;
            this._ApplyHotfixButton.Click += new System.EventHandler(this._ApplyHotfixButton_Click);
            // 
            // _ServerOptionsButton
            // 
            this._ServerOptionsButton.AutoSize = true;
            this._ServerOptionsButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ServerOptionsButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ServerOptionsButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._ServerOptionsButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._ServerOptionsButton.Location = new System.Drawing.Point(3, 206);
            this._ServerOptionsButton.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this._ServerOptionsButton.Name = "_ServerOptionsButton";
            this._ServerOptionsButton.Size = new System.Drawing.Size(252, 38);
            this._ServerOptionsButton.TabIndex = 11;
            this._ServerOptionsButton.Text = "Server Options";
            this._ServerOptionsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ServerOptionsButton.UseVisualStyleBackColor = true;
            this._ServerOptionsButton.Click += new System.EventHandler(this._ServerOptionsButton_Click);
            // 
            // _BackupDatabaseButton
            // 
            this._BackupDatabaseButton.AutoSize = true;
            this._BackupDatabaseButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._BackupDatabaseButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this._BackupDatabaseButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._BackupDatabaseButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._BackupDatabaseButton.Location = new System.Drawing.Point(3, 6);
            this._BackupDatabaseButton.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this._BackupDatabaseButton.Name = "_BackupDatabaseButton";
            this._BackupDatabaseButton.Size = new System.Drawing.Size(252, 38);
            this._BackupDatabaseButton.TabIndex = 1;
            this._BackupDatabaseButton.Text = "Backup Roadsoft Database";
            this._BackupDatabaseButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._BackupDatabaseButton.UseVisualStyleBackColor = true;
            this._BackupDatabaseButton.Click += new System.EventHandler(this._BackupDatabaseButton_Click);
            // 
            // _RestoreDatabaseButton
            // 
            this._RestoreDatabaseButton.AutoSize = true;
            this._RestoreDatabaseButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._RestoreDatabaseButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this._RestoreDatabaseButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._RestoreDatabaseButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._RestoreDatabaseButton.Location = new System.Drawing.Point(3, 56);
            this._RestoreDatabaseButton.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this._RestoreDatabaseButton.Name = "_RestoreDatabaseButton";
            this._RestoreDatabaseButton.Size = new System.Drawing.Size(252, 38);
            this._RestoreDatabaseButton.TabIndex = 2;
            this._RestoreDatabaseButton.Text = "Restore Roadsoft Database";
            this._RestoreDatabaseButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._RestoreDatabaseButton.UseVisualStyleBackColor = true;
            this._RestoreDatabaseButton.Click += new System.EventHandler(this._RestoreDatabaseButton_Click);
            // 
            // _ManageDatabaseButton
            // 
            this._ManageDatabaseButton.AutoSize = true;
            this._ManageDatabaseButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ManageDatabaseButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ManageDatabaseButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._ManageDatabaseButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._ManageDatabaseButton.Location = new System.Drawing.Point(3, 156);
            this._ManageDatabaseButton.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this._ManageDatabaseButton.Name = "_ManageDatabaseButton";
            this._ManageDatabaseButton.Size = new System.Drawing.Size(252, 38);
            this._ManageDatabaseButton.TabIndex = 3;
            this._ManageDatabaseButton.Text = "Delete Roadsoft Databases";
            this._ManageDatabaseButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ManageDatabaseButton.UseVisualStyleBackColor = true;
            this._ManageDatabaseButton.Click += new System.EventHandler(this._ManageDatabaseButton_Click);
            // 
            // _ProgressSpinner
            // 
            this._ProgressSpinner.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._ProgressSpinner.AnimationSpeed = ((short)(25));
            this._ProgressSpinner.BackColor = System.Drawing.SystemColors.Control;
            this._ProgressSpinner.CirclesColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(149)))), ((int)(((byte)(237)))));
            this._ProgressSpinner.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._ProgressSpinner.IsTransperant = false;
            this._ProgressSpinner.Location = new System.Drawing.Point(3, 350);
            this._ProgressSpinner.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this._ProgressSpinner.Name = "_ProgressSpinner";
            this._ProgressSpinner.Size = new System.Drawing.Size(252, 23);
            this._ProgressSpinner.TabIndex = 9;
            this._ProgressSpinner.Text = "Loading...";
            this._ProgressSpinner.Visible = false;
            // 
            // _ProgressBar
            // 
            this._ProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._ProgressBar.Location = new System.Drawing.Point(3, 469);
            this._ProgressBar.Name = "_ProgressBar";
            this._ProgressBar.Size = new System.Drawing.Size(252, 23);
            this._ProgressBar.TabIndex = 10;
            this._ProgressBar.Visible = false;
            // 
            // _DatabaseDiognositcsButton
            // 
            this._DatabaseDiognositcsButton.AutoSize = true;
            this._DatabaseDiognositcsButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._DatabaseDiognositcsButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DatabaseDiognositcsButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this._DatabaseDiognositcsButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._DatabaseDiognositcsButton.Location = new System.Drawing.Point(3, 303);
            this._DatabaseDiognositcsButton.Name = "_DatabaseDiognositcsButton";
            this._DatabaseDiognositcsButton.Size = new System.Drawing.Size(252, 38);
            this._DatabaseDiognositcsButton.TabIndex = 13;
            this._DatabaseDiognositcsButton.Text = "Database Diagnostics";
            this._DatabaseDiognositcsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._DatabaseDiognositcsButton.UseVisualStyleBackColor = true;
            this._DatabaseDiognositcsButton.Click += new System.EventHandler(this._DatabaseDiognositcsButton_Click);
            // 
            // _UpgradeDBCompatibilityButton
            // 
            this._UpgradeDBCompatibilityButton.AutoSize = true;
            this._UpgradeDBCompatibilityButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._UpgradeDBCompatibilityButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this._UpgradeDBCompatibilityButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._UpgradeDBCompatibilityButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._UpgradeDBCompatibilityButton.Location = new System.Drawing.Point(3, 106);
            this._UpgradeDBCompatibilityButton.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this._UpgradeDBCompatibilityButton.Name = "_UpgradeDBCompatibilityButton";
            this._UpgradeDBCompatibilityButton.Size = new System.Drawing.Size(252, 38);
            this._UpgradeDBCompatibilityButton.TabIndex = 14;
            this._UpgradeDBCompatibilityButton.Text = "Upgrade DB Compatibility";
            this._UpgradeDBCompatibilityButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._UpgradeDBCompatibilityButton.UseVisualStyleBackColor = true;
            this._UpgradeDBCompatibilityButton.Click += new System.EventHandler(this._UpgradeDBCompatibilityButton_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(258, 583);
            this.Controls.Add(this._TableLayoutPanel);
            this.Icon = global::VELVATEC.Roadsoft.DBManager.Properties.Resources.database_gear_icon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Roadsoft Database Manager";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion //Methods
    }
}
