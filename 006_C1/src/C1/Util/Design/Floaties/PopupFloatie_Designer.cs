/*
 * Builds the popup's controls: a no-activate tool strip with a hidden grip inside a bordered
 * panel, and a hidden, info-colored help label with a four-pixel top margin. The form is
 * borderless, kept out of the taskbar and positioned manually. Its magenta back color is also its
 * TransparencyKey, so any area not covered by controls is see-through.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace C1.Util.Design.Floaties
{
	/// <summary>
	/// Designer part of popup floatie
	/// </summary>
	partial class PopupFloatie
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		protected NoActivateToolStrip m_toolStrip;
		protected System.Windows.Forms.Label m_help;
		protected System.Windows.Forms.Panel m_toolStripPanel;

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
			this.m_toolStrip = new NoActivateToolStrip();
			this.m_help = new Label();
      this.m_toolStripPanel = new Panel();
			this.m_toolStripPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_toolStrip
			// 
			this.m_toolStrip.Dock = DockStyle.None;
			this.m_toolStrip.GripStyle = ToolStripGripStyle.Hidden;
      this.m_toolStrip.Location = new Point(14, 0);
      this.m_toolStrip.Name = "m_toolStrip";
      this.m_toolStrip.Padding = new Padding(2);
      this.m_toolStrip.RenderMode = ToolStripRenderMode.System;
      this.m_toolStrip.TabIndex = 0;
      this.m_toolStrip.Text = "m_toolStrip";
		  // 
			// m_help
			// 
      this.m_help.AutoSize = true;
      this.m_help.BackColor = SystemColors.Info;
      this.m_help.BorderStyle = BorderStyle.FixedSingle;
      this.m_help.ForeColor = SystemColors.InfoText;
      this.m_help.Location = new Point(131, 49);
      this.m_help.Name = "m_help";
      this.m_help.Padding = new Padding(2);
      this.m_help.TabIndex = 1;
      this.m_help.Visible = false;
      this.m_help.Margin = new Padding(0, 4, 0, 0);
			// 
			// m_toolStripPanel
			// 
      this.m_toolStripPanel.BackColor = SystemColors.Control;
      this.m_toolStripPanel.BorderStyle = BorderStyle.FixedSingle;
      this.m_toolStripPanel.Controls.Add(this.m_toolStrip);
      this.m_toolStripPanel.Location = new Point(0, 0);
      this.m_toolStripPanel.Margin = new Padding(5);
      this.m_toolStripPanel.Name = "m_toolStripPanel";
      this.m_toolStripPanel.Size = new Size(64, 61);
      this.m_toolStripPanel.TabIndex = 2;
      // 
      // PopupFloatie
      // 
      this.MinimumSize = new Size(1, 1);
		  AutoScaleMode = AutoScaleMode.None;
			BackColor = Color.Magenta;
			CausesValidation = false;
			ClientSize = new Size(1, 1);
			ControlBox = false;
      this.Controls.Add(this.m_toolStripPanel);
      this.Controls.Add(this.m_help);
      FormBorderStyle = FormBorderStyle.None;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "PopupFloatie";
			ShowIcon = false;
			ShowInTaskbar = false;
			SizeGripStyle = SizeGripStyle.Hide;
			StartPosition = FormStartPosition.Manual;
			TransparencyKey = Color.Magenta;
			m_toolStripPanel.ResumeLayout(false);
			m_toolStripPanel.PerformLayout();
			this.ResumeLayout(false);
      this.PerformLayout();
		}
		#endregion
	}
}
