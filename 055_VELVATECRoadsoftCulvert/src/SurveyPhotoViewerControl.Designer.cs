using System;
using System.Windows.Forms;

namespace VELVATEC.Roadsoft.Culvert
{
	public partial class SurveyPhotoViewerControl
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(Boolean disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            this._RootTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._ButtonsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._ModifyAssociationsButton = new System.Windows.Forms.Button();
            this._AssociateButton = new System.Windows.Forms.Button();
            this._NoPhotosTextBox = new System.Windows.Forms.TextBox();
            this._PSListView = new VELVATEC.Roadsoft.Shared.FileStore.PhotoStoreListView();
            this._RootTableLayoutPanel.SuspendLayout();
            this._ButtonsTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _RootTableLayoutPanel
            // 
            this._RootTableLayoutPanel.ColumnCount = 1;
            this._RootTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._RootTableLayoutPanel.Controls.Add(this._ButtonsTableLayoutPanel, 0, 2);
            this._RootTableLayoutPanel.Controls.Add(this._NoPhotosTextBox, 0, 0);
            this._RootTableLayoutPanel.Controls.Add(this._PSListView, 0, 1);
            this._RootTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._RootTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._RootTableLayoutPanel.Name = "_RootTableLayoutPanel";
            this._RootTableLayoutPanel.RowCount = 3;
            this._RootTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._RootTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._RootTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._RootTableLayoutPanel.Size = new System.Drawing.Size(299, 295);
            this._RootTableLayoutPanel.TabIndex = 0;
            // 
            // _ButtonsTableLayoutPanel
            // 
            this._ButtonsTableLayoutPanel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._ButtonsTableLayoutPanel.AutoSize = true;
            this._ButtonsTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ButtonsTableLayoutPanel.ColumnCount = 3;
            this._ButtonsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._ButtonsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._ButtonsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._ButtonsTableLayoutPanel.Controls.Add(this._ModifyAssociationsButton, 1, 0);
            this._ButtonsTableLayoutPanel.Controls.Add(this._AssociateButton, 2, 0);
            this._ButtonsTableLayoutPanel.Location = new System.Drawing.Point(25, 255);
            this._ButtonsTableLayoutPanel.Margin = new System.Windows.Forms.Padding(1);
            this._ButtonsTableLayoutPanel.Name = "_ButtonsTableLayoutPanel";
            this._ButtonsTableLayoutPanel.RowCount = 1;
            this._ButtonsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._ButtonsTableLayoutPanel.Size = new System.Drawing.Size(273, 39);
            this._ButtonsTableLayoutPanel.TabIndex = 1;
            // 
            // _ModifyAssociationsButton
            // 
            this._ModifyAssociationsButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._ModifyAssociationsButton.AutoSize = true;
            this._ModifyAssociationsButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ModifyAssociationsButton.Location = new System.Drawing.Point(3, 3);
            this._ModifyAssociationsButton.Name = "_ModifyAssociationsButton";
            this._ModifyAssociationsButton.Padding = new System.Windows.Forms.Padding(5);
            this._ModifyAssociationsButton.Size = new System.Drawing.Size(136, 33);
            this._ModifyAssociationsButton.TabIndex = 1;
            this._ModifyAssociationsButton.Text = "Modify Associations";
            this._ModifyAssociationsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ModifyAssociationsButton.UseVisualStyleBackColor = true;
            this._ModifyAssociationsButton.Click += new System.EventHandler(this._ModifyAssociationsButton_Click);
            // 
            // _AssociateButton
            // 
            this._AssociateButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._AssociateButton.AutoSize = true;
            this._AssociateButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._AssociateButton.Location = new System.Drawing.Point(145, 3);
            this._AssociateButton.Name = "_AssociateButton";
            this._AssociateButton.Padding = new System.Windows.Forms.Padding(5);
            this._AssociateButton.Size = new System.Drawing.Size(125, 33);
            this._AssociateButton.TabIndex = 0;
            this._AssociateButton.Text = "Associate Photos";
            this._AssociateButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._AssociateButton.UseVisualStyleBackColor = true;
            this._AssociateButton.Click += new System.EventHandler(this._AssociateButton_Click);
            // 
            // _NoPhotosTextBox
            // 
            this._NoPhotosTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._NoPhotosTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._NoPhotosTextBox.Location = new System.Drawing.Point(10, 10);
            this._NoPhotosTextBox.Margin = new System.Windows.Forms.Padding(10);
            this._NoPhotosTextBox.Multiline = true;
            this._NoPhotosTextBox.Name = "_NoPhotosTextBox";
            this._NoPhotosTextBox.ReadOnly = true;
            this._NoPhotosTextBox.Size = new System.Drawing.Size(279, 33);
            this._NoPhotosTextBox.TabIndex = 7;
            this._NoPhotosTextBox.Text = "Currently there are no photos associated with this survey.";
            // 
            // _PSListView
            // 
            this._PSListView.AllowDrop = true;
            this._PSListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._PSListView.Location = new System.Drawing.Point(3, 56);
            this._PSListView.Name = "_PSListView";
            this._PSListView.ShowGroups = false;
            this._PSListView.ShowNonTaggedGroupFirst = false;
            this._PSListView.Size = new System.Drawing.Size(293, 195);
            this._PSListView.TabIndex = 8;
            this._PSListView.UseCompatibleStateImageBehavior = false;
            this._PSListView.DoubleClick += new System.EventHandler(this.PSListView_DoubleClick);
            // 
            // SurveyPhotoViewerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._RootTableLayoutPanel);
            this.Name = "SurveyPhotoViewerControl";
            this.Size = new System.Drawing.Size(299, 295);
            this._RootTableLayoutPanel.ResumeLayout(false);
            this._RootTableLayoutPanel.PerformLayout();
            this._ButtonsTableLayoutPanel.ResumeLayout(false);
            this._ButtonsTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

		}
		private TableLayoutPanel _RootTableLayoutPanel;
		private TextBox _NoPhotosTextBox;
		private TableLayoutPanel _ButtonsTableLayoutPanel;
		private Button _ModifyAssociationsButton;
		private Button _AssociateButton;
		private Shared.FileStore.PhotoStoreListView _PSListView;
	}
}
