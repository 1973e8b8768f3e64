/*
 * Builds the legend page that lists the layer's sections, one line each with visibility, scale
 * range and, on vector layers, the query. Double-clicking a line selects the matching node in the
 * form's tree. init creates the group box and list, and FillSections fills the list by stepping
 * the form's shared section index; Read and Write do nothing and there is no preview.
 */
using System;
using System.Windows.Forms;

using _Ref = LorlaRel.RENNORIX;

namespace Internal {
	internal class ControlLegendPageSection : LegendPanelAbstract {
		// Form designer fields
		protected System.Windows.Forms.GroupBox gpbSections;
		protected System.Windows.Forms.ListBox lstSections;

		// Protected methods

		protected internal override bool fget_HasPreview () {
			bool result;

			// This page never offers a preview.
			result = false;
			// default value
			return result;
		}
		protected void doSectionsDoubleClick( object sender, EventArgs e )
		{
			int i;
			int ind;
			TreeNode tn = null;
			
			// The loop leaves tn at Nodes[1].Nodes[SelectedIndex]: selecting the third line gives
			// ind 3 and picks child 2. With nothing selected, ind is 0, the loop is skipped and
			// the tree selection stays.
			ind = lstSections.SelectedIndex + 1;
			for ( i=0; i<ind;i++)
				tn = legendForm.tvwList.Nodes[1].Nodes[i];
			if ( tn != null)
				legendForm.tvwList.SelectedNode = tn;
		}

		protected internal override void init() {
			base.init();
			SetItemText( _Ref.__Global._rsrc( _Ref.__Global.GIS_RS_LEGEND_PAG_SECTIONS ) );
			AnchorStyles _rightAnchor;
			if ( legendForm.RightToLeft == RightToLeft.Yes) {
				_rightAnchor = AnchorStyles.Top | AnchorStyles.Right;
			}
			else {
				_rightAnchor = AnchorStyles.Top | AnchorStyles.Left;
			}
			#region Sections
			gpbSections = new System.Windows.Forms.GroupBox();
			// Layout of the group box is suspended while the list is added, and
			// ResumeLayout(false) ends the suspension without forcing an immediate layout pass.
			gpbSections.SuspendLayout();
			Panel.Controls.Add( gpbSections );
			gpbSections.Top = ScalePixels(4);
			gpbSections.Height = ScalePixels(200);
			_Ref.WinForms.__Global.PlaceControl(legendForm.RightToLeft, null, gpbSections, ScalePixels(8), ScalePixels(380)) ;
			gpbSections.Anchor = _rightAnchor;
			gpbSections.Text = _Ref.__Global._rsrc( _Ref.__Global.GIS_RS_LEGEND_PAG_SECTIONS );
			
			lstSections = new System.Windows.Forms.ListBox();
			gpbSections.Controls.Add( lstSections );
			// Top is measured inside the group box, because the list is its child rather than
			// Panel's.
			lstSections.Top = ScalePixels(24);
			lstSections.Height = ScalePixels(160);
			_Ref.WinForms.__Global.PlaceControl(legendForm.RightToLeft, null, lstSections, ScalePixels(16), ScalePixels(348)) ;
			lstSections.Anchor = _rightAnchor;
			lstSections.DoubleClick +=new System.EventHandler(doSectionsDoubleClick);
			gpbSections.ResumeLayout(false);
			#endregion
		}

		/// <summary>
		/// Section returns the section that SectionIndex points at, so the loop moves that shared
		/// index through 0 to SectionCount-1. The finally puts back the saved index even if a row
		/// fails.
		/// </summary>
		public void FillSections()
		{
			int i;
			_Ref.DRAROVEL_ControlLegendFormMVC_Section section;
			int isec = 0;
			String
				strQuery;
			try
			{
				lstSections.Items.Clear();
				isec = legendForm.cLFMVC.SectionIndex;
				for (i=0; i < legendForm.cLFMVC.SectionCount ; i++)
				{
					legendForm.cLFMVC.SectionIndex = i;
					section = legendForm.cLFMVC.Section;
					// Only vector sections show a query; other sections get an empty query column.
					if (legendForm.cLFMVC.IsVector)
						strQuery = section.Query;
					else
						strQuery = "";
					lstSections.Items.Add(_Ref.WinForms.__Global.lstParamsPrepare(
						section.Visible, 
						_Ref.WinForms.__Global.prepareScale(section.MinScale), 
						_Ref.WinForms.__Global.prepareScale(section.MaxScale), 
						strQuery, 
						"",
						"")
						);
				}
			}
			finally
			{
				legendForm.cLFMVC.SectionIndex = isec;
			}

		}

		public override void PreparePreview(_Ref.IGIS_Viewer _field) {
			base.PreparePreview(_field);
		}

		public override void UpdatePreview() {
			base.UpdatePreview();
		}

		public override void Read() {
		}

		public override void Write() {
		}

		// The page's designer part is lost; init(), run by the base constructor, builds all its
		// controls, so the designer hook has nothing left to do.
		private void InitializeComponent() {
		}

		public  ControlLegendPageSection( _Ref.WinForms.DRAROVEL_ControlLegendForm _owner )
			: base( _owner )
		{
			InitializeComponent();
		}
	}
}
