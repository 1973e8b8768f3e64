using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Data.SqlClient;
using System.Drawing.Drawing2D;
using VELVATEC.Roadsoft.Shared;
using LorlaRel.RENNORIX;
using System.Runtime.CompilerServices;

using DALRINOR.Common.Utils;

namespace VELVATEC.Roadsoft.Core
{
	public partial class NearbyShapesDockContent
	{
		private System.ComponentModel.IContainer components = null;
		private SpatialReferenceShapesControl _SpatialReferenceShapesControl;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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
            this._SpatialReferenceShapesControl = new SpatialReferenceShapesControl();
            this.SuspendLayout();
            // 
            // _SpatialReferenceShapesControl
            // 
            this._SpatialReferenceShapesControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SpatialReferenceShapesControl.Location = new System.Drawing.Point(0, 0);
            this._SpatialReferenceShapesControl.Name = "_SpatialReferenceShapesControl";
            this._SpatialReferenceShapesControl.Size = new System.Drawing.Size(274, 501);
            this._SpatialReferenceShapesControl.SpatialMapSelection = null;
            this._SpatialReferenceShapesControl.TabIndex = 0;
            // 
            // NearbyShapesDockContent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(274, 501);
            this.Controls.Add(this._SpatialReferenceShapesControl);
            this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)(((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft)
                        | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight)));
            this.Name = "NearbyShapesDockContent";
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockRightAutoHide;
            this.Text = "Nearby Shapes";
            this.ResumeLayout(false);

		}

		#endregion
	}
}
