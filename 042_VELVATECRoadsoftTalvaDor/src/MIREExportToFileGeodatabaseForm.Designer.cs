using DALRINOR.Common.WinForms;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Shared;
using System;

#region Imports
//Resharper disable RedundantUsingDirective
using System.Windows.Forms;
using System.Drawing;
using System.Data.SqlClient;
using System.IO;
using System.ComponentModel;
using System.Diagnostics;

using DALRINOR.WinForms.Controls.VirtualTreeView;

using ICSharpCode.SharpZipLib.Zip;


using LorlaRel.RENNORIX;
using ProgressBar = System.Windows.Forms.ProgressBar;
#endregion

namespace VELVATEC.Roadsoft.TalvaDor
{
    public partial class MIREExportToFileGeodatabaseForm
    {
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.FlowLayoutPanel _FlowLayoutPanel;
        private System.Windows.Forms.RadioButton _RoadRadioButton;
        private System.Windows.Forms.RadioButton _IntersectionRadioButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox _YearComboBox;
        private System.Windows.Forms.Panel _DividerPanel;

        private System.ComponentModel.IContainer components = null;

        #region Methods (1)

        #region Protected Methods (1)

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Protected Methods

        #endregion Methods

        #region fields

        private DALRINOR.WinForms.Controls.ResponsiveControl.Button _ExportButton;
        private DALRINOR.WinForms.Controls.ResponsiveControl.Button _CancelButton;
        private FileDirectoryChooser _FolderBrowser;

        #endregion

        #region implementation

        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent() 
        {
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._FlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._RoadRadioButton = new System.Windows.Forms.RadioButton();
            this._IntersectionRadioButton = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this._YearComboBox = new System.Windows.Forms.ComboBox();
            this._DividerPanel = new System.Windows.Forms.Panel();
            this._ExportButton = new DALRINOR.WinForms.Controls.ResponsiveControl.Button();
            this._CancelButton = new DALRINOR.WinForms.Controls.ResponsiveControl.Button();
            this._FolderBrowser = new FileDirectoryChooser();
            this._TableLayoutPanel.SuspendLayout();
            this._FlowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 2;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.Controls.Add(this._FlowLayoutPanel, 0, 0);
            this._TableLayoutPanel.Controls.Add(this.label1, 0, 2);
            this._TableLayoutPanel.Controls.Add(this._YearComboBox, 0, 3);
            this._TableLayoutPanel.Controls.Add(this._DividerPanel, 0, 5);
            this._TableLayoutPanel.Controls.Add(this._ExportButton, 0, 6);
            this._TableLayoutPanel.Controls.Add(this._CancelButton, 1, 6);
            this._TableLayoutPanel.Controls.Add(this._FolderBrowser, 0, 4);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 7;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(585, 166);
            this._TableLayoutPanel.TabIndex = 0;
            // 
            // _FlowLayoutPanel
            // 
            this._FlowLayoutPanel.AutoSize = true;
            this._FlowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._FlowLayoutPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._TableLayoutPanel.SetColumnSpan(this._FlowLayoutPanel, 2);
            this._FlowLayoutPanel.Controls.Add(this._RoadRadioButton);
            this._FlowLayoutPanel.Controls.Add(this._IntersectionRadioButton);
            this._FlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._FlowLayoutPanel.Location = new System.Drawing.Point(3, 2);
            this._FlowLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._FlowLayoutPanel.Name = "_FlowLayoutPanel";
            this._FlowLayoutPanel.Size = new System.Drawing.Size(579, 29);
            this._FlowLayoutPanel.TabIndex = 0;
            // 
            // _RoadRadioButton
            // 
            this._RoadRadioButton.AutoSize = true;
            this._RoadRadioButton.Checked = true;
            this._RoadRadioButton.Location = new System.Drawing.Point(3, 2);
            this._RoadRadioButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._RoadRadioButton.Name = "_RoadRadioButton";
            this._RoadRadioButton.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this._RoadRadioButton.Size = new System.Drawing.Size(126, 21);
            this._RoadRadioButton.TabIndex = 0;
            this._RoadRadioButton.TabStop = true;
            this._RoadRadioButton.Text = "Road Segment Data";
            this._RoadRadioButton.UseVisualStyleBackColor = true;
            // 
            // _IntersectionRadioButton
            // 
            this._IntersectionRadioButton.AutoSize = true;
            this._IntersectionRadioButton.Location = new System.Drawing.Point(135, 2);
            this._IntersectionRadioButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._IntersectionRadioButton.Name = "_IntersectionRadioButton";
            this._IntersectionRadioButton.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this._IntersectionRadioButton.Size = new System.Drawing.Size(110, 21);
            this._IntersectionRadioButton.TabIndex = 1;
            this._IntersectionRadioButton.Text = "Intersection Data";
            this._IntersectionRadioButton.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 42);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.label1.Size = new System.Drawing.Size(32, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "Year:";
            // 
            // _YearComboBox
            // 
            this._YearComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._YearComboBox.FormattingEnabled = true;
            this._YearComboBox.Location = new System.Drawing.Point(3, 61);
            this._YearComboBox.Name = "_YearComboBox";
            this._YearComboBox.Size = new System.Drawing.Size(69, 21);
            this._YearComboBox.TabIndex = 2;
            // 
            // _DividerPanel
            // 
            this._DividerPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._DividerPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._TableLayoutPanel.SetColumnSpan(this._DividerPanel, 2);
            this._DividerPanel.Location = new System.Drawing.Point(3, 126);
            this._DividerPanel.Name = "_DividerPanel";
            this._DividerPanel.Size = new System.Drawing.Size(579, 4);
            this._DividerPanel.TabIndex = 3;
            // 
            // _ExportButton
            // 
            this._ExportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._ExportButton.AutoSize = true;
            this._ExportButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ExportButton.Location = new System.Drawing.Point(371, 136);
            this._ExportButton.Name = "_ExportButton";
            this._ExportButton.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this._ExportButton.Size = new System.Drawing.Size(151, 27);
            this._ExportButton.TabIndex = 4;
            this._ExportButton.Text = "Export and Upload to Cloud";
            this._ExportButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ExportButton.UseVisualStyleBackColor = true;
            this._ExportButton.Click += new System.EventHandler(this._ExportButton_Click);
            // 
            // _CancelButton
            // 
            this._CancelButton.AutoSize = true;
            this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this._CancelButton.Location = new System.Drawing.Point(528, 136);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this._CancelButton.Size = new System.Drawing.Size(54, 27);
            this._CancelButton.TabIndex = 5;
            this._CancelButton.Text = "Cancel";
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this._CancelButton.UseVisualStyleBackColor = true;
            // 
            // _FolderBrowser
            // 
            this._FolderBrowser.BrowseCaption = "Select a folder to export to:";
            this._FolderBrowser.BrowseType = DALRINOR.WinForms.Controls.FileDirectoryChooser.BrowsingType.Directory;
            this._TableLayoutPanel.SetColumnSpan(this._FolderBrowser, 2);
            this._FolderBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this._FolderBrowser.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._FolderBrowser.Label = "Output Path:";
            this._FolderBrowser.Location = new System.Drawing.Point(3, 88);
            this._FolderBrowser.MinimumSize = new System.Drawing.Size(128, 30);
            this._FolderBrowser.Name = "_FolderBrowser";
            this._FolderBrowser.Size = new System.Drawing.Size(579, 32);
            this._FolderBrowser.TabIndex = 6;
            this._FolderBrowser.PathChanged += new System.EventHandler(this._FolderBrowser_PathChanged);
            // 
            // MIREExportToFileGeodatabaseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = _CancelButton;
            this.ClientSize = new System.Drawing.Size(585, 166);
            this.Controls.Add(this._TableLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = global::VELVATEC.Roadsoft.TalvaDor.Properties.Resources.road_8477;
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MIREExportToFileGeodatabaseForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Export MIRE Data to File Geodatabase";
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            this._FlowLayoutPanel.ResumeLayout(false);
            this._FlowLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
