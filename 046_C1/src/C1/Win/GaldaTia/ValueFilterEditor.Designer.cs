using System;
using C1.Win.GaldaTia.Localization;
using C1.Win.Localization;

namespace C1.Win.GaldaTia
{
	partial class ValueFilterEditor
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

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._lbValues = new CheckBoxListBox();
			this._lbSelectAll = new CheckBoxListBox();

			this.SuspendLayout();

			this._lbValues.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._lbValues.Dock = System.Windows.Forms.DockStyle.Fill;
			this._lbValues.IntegralHeight = false;
			this._lbValues.ItemHeight = 22;
			this._lbValues.Location = new System.Drawing.Point(0, 22);
			this._lbValues.Margin = new System.Windows.Forms.Padding(4);
			this._lbValues.Name = "_lbValues";
			this._lbValues.ShowCheckBoxes = true;
			this._lbValues.Size = new System.Drawing.Size(392, 161);
			this._lbValues.TabIndex = 0;
			this._lbValues.ItemCheck2 += new FilterChangedHandler(this._lbValues_ItemCheck);
			this._lbValues.Leave += new System.EventHandler(this._lbSelectAll_Leave);

			this._lbSelectAll.BackColor = System.Drawing.SystemColors.Control;
			this._lbSelectAll.BoldCheckedItems = false;
			this._lbSelectAll.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._lbSelectAll.Dock = System.Windows.Forms.DockStyle.Top;
			this._lbSelectAll.IntegralHeight = false;
			this._lbSelectAll.ItemHeight = 22;
			this._lbSelectAll.Items.AddRange(new object[] { "(Select All)" });
			this._lbSelectAll.Location = new System.Drawing.Point(0, 0);
			this._lbSelectAll.Margin = new System.Windows.Forms.Padding(4);
			this._lbSelectAll.Name = "_lbSelectAll";
			this._lbSelectAll.ShowCheckBoxes = true;
			this._lbSelectAll.Size = new System.Drawing.Size(392, 22);
			this._lbSelectAll.TabIndex = 1;
			this._lbSelectAll.TabStop = false;
			this._lbSelectAll.ItemCheck2 += new FilterChangedHandler(this._lbSelectAll_ItemCheck);
			this._lbSelectAll.Leave += new System.EventHandler(this._lbSelectAll_Leave);

			this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this._lbValues);
			this.Controls.Add(this._lbSelectAll);
			this.Name = "ValueFilterEditor";
			this.Size = new System.Drawing.Size(420, 183);

			this.ResumeLayout(false);
		}

		#endregion

		CheckBoxListBox _lbValues;
		CheckBoxListBox _lbSelectAll;
	}
}
