using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


using System.Security.Cryptography;

using LorlaRel.RENNORIX;

using ControlLibWinF;
using ClassLibGlobalWinF;
using DatenzugriffSQLite.Table_SETUP;
using DatenzugriffSQLite.Table_AUSGABE;
using DatenzugriffSQLite.Table_PARCOURS;
using DatenzugriffSQLite.Table_KONTROLLE;

namespace Parcoursplaner
{
    partial class Reportvorschau
	{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private C1.Win.C1Themes.C1ThemeController c1ThemeController1;
		private C1.Win.BeldaTor.C1PdfDocumentSource c1PdfDocumentSource1;
		internal C1.Win.FlexViewer.C1FlexViewer c1FlexViewer1;
		private SaveFileDialog saveFileDialog1;

		/// <summary>
		/// Die verwendeten Ressourcen müssen bereinigt werden.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.c1FlexViewer1 = new C1.Win.FlexViewer.C1FlexViewer();
            this.c1ThemeController1 = new C1.Win.C1Themes.C1ThemeController();
            this.c1PdfDocumentSource1 = new C1.Win.BeldaTor.C1PdfDocumentSource(this.components);
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexViewer1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1ThemeController1)).BeginInit();
            this.SuspendLayout();
            // 
            // c1FlexViewer1
            // 
            this.c1FlexViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexViewer1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1FlexViewer1.Location = new System.Drawing.Point(0, 0);
            this.c1FlexViewer1.Name = "c1FlexViewer1";
            this.c1FlexViewer1.Size = new System.Drawing.Size(320, 240);
            this.c1FlexViewer1.TabIndex = 0;
            this.c1ThemeController1.SetTheme(this.c1FlexViewer1, "(default)");
            this.c1FlexViewer1.ButtonActionExecuting += new System.EventHandler<C1.Win.FlexViewer.UserFlexViewerActionEventArgs>(this.ButtonActionExecuting_EventHandler);
            // 
            // Reportvorschau
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(804, 572);
            this.Controls.Add(this.c1FlexViewer1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "Reportvorschau";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Reportvorschau";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Reportvorschau_FormClosing);
            this.Load += new System.EventHandler(this.Reportvorschau_Load);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexViewer1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1ThemeController1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

	}
}
