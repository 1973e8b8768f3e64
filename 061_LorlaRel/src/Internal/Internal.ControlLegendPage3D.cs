/*
 * Builds and drives the legend page that sets how a layer is treated in 3D: flat, as a DEM or as
 * 3D shapes. For every layer it sets Z normalization, scale and false offset, and on vector layers
 * it also sets the same for M plus terrain and basement adjustment. init creates every control in
 * code, stacks them down the panel and hooks the radio clicks and a callback on the form's 3D view
 * model. Read copies model values into the controls, Write copies them back, and the callback's
 * code picks which show method hides or reveals controls. M and terrain controls exist only on
 * vector layers and the DEM radio only on vector or grid layers, so each later use checks those
 * same flags.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using _Ref = LorlaRel.RENNORIX;

namespace Internal {
	internal sealed class ControlLegendPage3D : LegendPanelAbstract {
		// Form fields
		#pragma warning disable 169
		private _Ref.DRAROVEL_ControlLegendFormMVC_3D mvc ;

		// Form designer fields
		private System.Windows.Forms.RadioButton rbtnAs2D;
		/// <summary>
		/// Created only when isDemAllowed is true, so it stays null on layers that are neither
		/// vector nor grid.
		/// </summary>
		private System.Windows.Forms.RadioButton rbtnAsDem;
		private System.Windows.Forms.RadioButton rbtnAs3D;
		private System.Windows.Forms.Label lblNormalizedZ;
		/// <summary>
		/// This and the other M fields, plus cmbAdjustZ, cmbAdjustBasement and their labels, are
		/// created only for vector layers and stay null otherwise.
		/// </summary>
		private System.Windows.Forms.Label lblNormalizedM;
		private System.Windows.Forms.ComboBox cmbNormalizedZ;
		private System.Windows.Forms.ComboBox cmbNormalizedM;
		private System.Windows.Forms.Label lblScaleZ;
		private System.Windows.Forms.Label lblScaleM;
		private System.Windows.Forms.TextBox edtScaleZ;
		private System.Windows.Forms.TextBox edtScaleM;
		/// <summary>
		/// Wraps edtScaleZ; its Value holds the model's scale factor multiplied by 100, as Read and
		/// Write convert it.
		/// </summary>
		private _Ref.WinForms.IGIS_ValueValidator vvedtScaleZ;
		private _Ref.WinForms.IGIS_ValueValidator vvedtScaleM;
		private System.Windows.Forms.Label lblFalseZ;
		private System.Windows.Forms.Label lblFalseM;
		private _Ref.WinForms.DRAROVEL_SizeComboBox cmbFalseZ;
		private _Ref.WinForms.DRAROVEL_SizeComboBox cmbFalseM;
		private System.Windows.Forms.Label lblAdjustZ;
		private System.Windows.Forms.Label lblAdjustBasement;
		private System.Windows.Forms.ComboBox cmbAdjustZ;
		private System.Windows.Forms.ComboBox cmbAdjustBasement;
		#pragma warning restore 169
		// Private fields
		bool isDemAllowed;

		// Protected methods
		protected internal override bool fget_HasPreview () {
			bool result;

			// Whether a preview exists is decided by the 3D view model, not by this page.
			result = mvc.HasPreview;

			return result;
		}

		/// <summary>
		/// Builds the page top to bottom: _top holds the Y of the next row and grows by each row's
		/// height plus a gap of 2 between a label and its control, 10 after the radio buttons and
		/// 16 between groups. A Z control and its M partner share one Top, so each row holds a
		/// pair.
		/// </summary>
		protected internal override void init() {
			int _top;
			AnchorStyles _rightAnchor;

			base.init();

			// With right-to-left layout the controls anchor to the top-right corner, so on resize
			// they keep their place on the reading-start side.
			if ( legendForm.RightToLeft == RightToLeft.Yes) {
				_rightAnchor = AnchorStyles.Top | AnchorStyles.Right;
			}
			else {
				_rightAnchor = AnchorStyles.Top | AnchorStyles.Left;
			}

			SetItemText( _Ref.__Global._rsrc( _Ref.__Global.GIS_RS_LEGEND_PAG_3D ) );

			// fget_HasPreview, Read, Write and the click handlers all go through mvc, so none of
			// them may run before init has set it.
			mvc = legendForm.cLFMVC.View3D;

			// doCallback receives the model's callback codes and maps them to the show methods
			// that change visibility.
			mvc.Callback = doCallback;

			// DEM treatment is offered for vector and grid layers only; the flag also guards every
			// later use of rbtnAsDem.
			isDemAllowed = legendForm.cLFMVC.IsVector || legendForm.cLFMVC.IsGrid;

			#region dmensions
			_top = 16;
			#endregion

			#region 2D
			rbtnAs2D = new RadioButton();
			Panel.Controls.Add( rbtnAs2D );
			rbtnAs2D.Top = _top;
			rbtnAs2D.Text = _Ref.__Global._rsrc( _Ref.__Global.GIS_RS_LEGEND_PRM_TREAT_AS_2D );
			rbtnAs2D.Size = rbtnAs2D.PreferredSize;
			_Ref.WinForms.__Global.PlaceControl(legendForm.RightToLeft, null, rbtnAs2D, ScalePixels(16), ScalePixels(256)) ;
			// 2D is the starting selection, so a freshly built page counts as flat until Read
			// picks the layer's mode.
			rbtnAs2D.Checked = true;
			rbtnAs2D.Anchor = _rightAnchor;
			rbtnAs2D.Click += doAs2DClick;
			// The gap is 2 between radios but 10 after the last one, which leaves more room before
			// the Z/M rows.
			_top += rbtnAs2D.Height + ScalePixels(2);
			#endregion

			#region draping
			if (isDemAllowed) {
				rbtnAsDem = new RadioButton();
				Panel.Controls.Add( rbtnAsDem );
				rbtnAsDem.Top = _top;
				rbtnAsDem.Text = _Ref.__Global._rsrc( _Ref.__Global.GIS_RS_LEGEND_PRM_TREAT_AS_DEM );
				rbtnAsDem.Size = rbtnAsDem.PreferredSize;
				_Ref.WinForms.__Global.PlaceControl(legendForm.RightToLeft, null, rbtnAsDem, ScalePixels(16), ScalePixels(256)) ;
				rbtnAsDem.Anchor = _rightAnchor;
				rbtnAsDem.Click += doAsDEMClick;
				_top += rbtnAsDem.Height + ScalePixels(2);
			}
			#endregion

			#region 3DS
			rbtnAs3D = new RadioButton();
			Panel.Controls.Add( rbtnAs3D );
			rbtnAs3D.Top = _top;
			rbtnAs3D.Text = _Ref.__Global._rsrc( _Ref.__Global.GIS_RS_LEGEND_PRM_TREAT_AS_3DSHAPES );
			rbtnAs3D.Size = rbtnAs3D.PreferredSize;
			_Ref.WinForms.__Global.PlaceControl(legendForm.RightToLeft, null, rbtnAs3D, ScalePixels(16), ScalePixels(256)) ;
			rbtnAs3D.Anchor = _rightAnchor;
			rbtnAs3D.Click += doAs3DClick;
			_top += rbtnAs3D.Height + ScalePixels(10);
			#endregion

			#region normalized z/m
			lblNormalizedZ = new System.Windows.Forms.Label();
			// Setting Parent adds the label to Panel.Controls, the same as the Controls.Add used
			// for the other controls.
			lblNormalizedZ.Parent = Panel;
			lblNormalizedZ.Top = _top;
			_Ref.WinForms.__Global.PlaceControl(legendForm.RightToLeft, null, lblNormalizedZ, 2*ScalePixels(16), lblNormalizedZ.Width) ;
			lblNormalizedZ.Anchor = _rightAnchor;
			lblNormalizedZ.Text = _Ref.__Global._rsrc( _Ref.__Global.GIS_RS_LEGEND_PRM_NORMALIZED_Z_LBL );
			lblNormalizedZ.Size = lblNormalizedZ.PreferredSize;

			if (legendForm.cLFMVC.IsVector)
			{
				lblNormalizedM = new System.Windows.Forms.Label();
				lblNormalizedM.Parent = Panel;
				lblNormalizedM.Top = _top;
				_Ref.WinForms.__Global.PlaceControl(legendForm.RightToLeft, null, lblNormalizedM, ScalePixels(16)+ScalePixels(216), lblNormalizedM.Width) ;
				lblNormalizedM.Anchor = _rightAnchor;
				lblNormalizedM.Text = _Ref.__Global._rsrc( _Ref.__Global.GIS_RS_LEGEND_PRM_NORMALIZED_M_LBL );
				lblNormalizedM.Size = lblNormalizedM.PreferredSize;
			}
			// The row advance uses lblNormalizedZ's height for both labels on the row.
			_top += lblNormalizedZ.Height + ScalePixels(2);

			cmbNormalizedZ = new ComboBox();
			Panel.Controls.Add( cmbNormalizedZ );
			// DropDownList stops free typing, so once set, SelectedIndex points to one of the
			// listed items.
			cmbNormalizedZ.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbNormalizedZ.Top = _top;
			cmbNormalizedZ.Size = cmbNormalizedZ.PreferredSize;
			_Ref.WinForms.__Global.PlaceControl(legendForm.RightToLeft, null, cmbNormalizedZ, ScalePixels(32), cmbNormalizedZ.Width) ;
			cmbNormalizedZ.Anchor = _rightAnchor;
			// BeginUpdate and EndUpdate hold back redrawing while the items are added.
			cmbNormalizedZ.BeginUpdate();
			// Items are added in the same order as DRAROVEL_3DNormalizationType, because Read and
			// Write convert between SelectedIndex and the enum by a plain cast. Reordering these
			// items breaks that mapping.
			cmbNormalizedZ.Items.Add( _Ref.__Global._rsrcna( _Ref.__Global.GIS_RS_LEGEND_PRM_NORMALIZED_Z_OFF ) );
			cmbNormalizedZ.Items.Add( _Ref.__Global._rsrcna( _Ref.__Global.GIS_RS_LEGEND_PRM_NORMALIZED_Z_MAX ) );
			cmbNormalizedZ.Items.Add( _Ref.__Global._rsrcna( _Ref.__Global.GIS_RS_LEGEND_PRM_NORMALIZED_Z_RANGE ) );
			cmbNormalizedZ.EndUpdate();

			if (legendForm.cLFMVC.IsVector)
			{
				cmbNormalizedM = new ComboBox();
				Panel.Controls.Add( cmbNormalizedM );
				cmbNormalizedM.DropDownStyle = ComboBoxStyle.DropDownList;
				cmbNormalizedM.Top = _top;
				cmbNormalizedM.Size = cmbNormalizedM.PreferredSize;
				_Ref.WinForms.__Global.PlaceControl(legendForm.RightToLeft, null, cmbNormalizedM, ScalePixels(16)+ScalePixels(216), cmbNormalizedM.Width) ;
				cmbNormalizedM.Anchor = _rightAnchor;
				cmbNormalizedM.BeginUpdate();
				cmbNormalizedM.Items.Add( _Ref.__Global._rsrcna( _Ref.__Global.GIS_RS_LEGEND_PRM_NORMALIZED_M_OFF ) );
				cmbNormalizedM.Items.Add( _Ref.__Global._rsrcna( _Ref.__Global.GIS_RS_LEGEND_PRM_NORMALIZED_M_MAX ) );
				cmbNormalizedM.Items.Add( _Ref.__Global._rsrcna( _Ref.__Global.GIS_RS_LEGEND_PRM_NORMALIZED_M_RANGE ) );
				cmbNormalizedM.EndUpdate();
			}
			// A group ends with a gap of 16, against 2 between a label and its control.
			_top += cmbNormalizedZ.Height + ScalePixels(16);
			#endregion

			#region oversample
			lblScaleZ = new System.Windows.Forms.Label();
			Panel.Controls.Add( lblScaleZ );
			lblScaleZ.Top = _top;
			lblScaleZ.Text = _Ref.__Global._rsrc( _Ref.__Global.GIS_RS_LEGEND_PRM_SCALE_Z );
			lblScaleZ.Size = lblScaleZ.PreferredSize;
			_Ref.WinForms.__Global.PlaceControl(legendForm.RightToLeft, null, lblScaleZ, ScalePixels(32), lblScaleZ.Width) ;
			lblScaleZ.Anchor = _rightAnchor;

			if (legendForm.cLFMVC.IsVector)
			{
				lblScaleM = new System.Windows.Forms.Label();
				Panel.Controls.Add( lblScaleM );
				lblScaleM.Top = _top;
				lblScaleM.Text = _Ref.__Global._rsrc( _Ref.__Global.GIS_RS_LEGEND_PRM_SCALE_M );
				lblScaleM.Size = lblScaleM.PreferredSize;
				_Ref.WinForms.__Global.PlaceControl(legendForm.RightToLeft, null, lblScaleM, ScalePixels(232), lblScaleM.Width) ;
				lblScaleM.Anchor = _rightAnchor;
			}
			_top += lblScaleZ.Height + ScalePixels(2);

			edtScaleZ = new TextBox();
			Panel.Controls.Add( edtScaleZ );
			edtScaleZ.Top = _top;
			_Ref.WinForms.__Global.PlaceControl(legendForm.RightToLeft, null, edtScaleZ, ScalePixels(32), ScalePixels(107)) ;
			edtScaleZ.Anchor = _rightAnchor;
			// Read puts 100 times the model's ScaleZ into the edit and Write divides by 100, so a
			// factor of 2 shows as 200 and the limits of -999 and 999 apply to that multiplied
			// value.
			vvedtScaleZ = new _Ref.WinForms.DRAROVEL_ValueValidatorEditHelper(edtScaleZ) as _Ref.WinForms.IGIS_ValueValidator;
			vvedtScaleZ.MinVal = -999;
			vvedtScaleZ.MaxVal = 999;

			if (legendForm.cLFMVC.IsVector)
			{
				edtScaleM = new TextBox();
				Panel.Controls.Add( edtScaleM );
				edtScaleM.Top = _top;
				_Ref.WinForms.__Global.PlaceControl(legendForm.RightToLeft, null, edtScaleM, ScalePixels(232), ScalePixels(107)) ;
				edtScaleM.Anchor = _rightAnchor;
				vvedtScaleM = new _Ref.WinForms.DRAROVEL_ValueValidatorEditHelper(edtScaleM) as _Ref.WinForms.IGIS_ValueValidator;
				vvedtScaleM.MinVal = -999;
				vvedtScaleM.MaxVal = 999;
			}
			_top += edtScaleZ.Height + ScalePixels(16);
			#endregion

			#region false z/m
			lblFalseZ = new Label();
			Panel.Controls.Add( lblFalseZ );
			lblFalseZ.Top = _top;
			lblFalseZ.Text = _Ref.__Global._rsrc( _Ref.__Global.GIS_RS_LEGEND_PRM_FALSE_Z );
			lblFalseZ.Size = lblFalseZ.PreferredSize;
			_Ref.WinForms.__Global.PlaceControl(legendForm.RightToLeft, null, lblFalseZ, ScalePixels(32), lblFalseZ.Width) ;
			lblFalseZ.Anchor = _rightAnchor;

			if (legendForm.cLFMVC.IsVector)
			{
				lblFalseM = new Label();
				Panel.Controls.Add( lblFalseM );
				lblFalseM.Top = _top;
				lblFalseM.Text = _Ref.__Global._rsrc( _Ref.__Global.GIS_RS_LEGEND_PRM_FALSE_M );
				lblFalseM.Size = lblFalseM.PreferredSize;
				_Ref.WinForms.__Global.PlaceControl(legendForm.RightToLeft, null, lblFalseM, ScalePixels(232), lblFalseM.Width) ;
				lblFalseM.Anchor = _rightAnchor;
			}
			_top += lblFalseZ.Height + ScalePixels(2);

			cmbFalseZ = new _Ref.WinForms.DRAROVEL_SizeComboBox();
			Panel.Controls.Add( cmbFalseZ );
			cmbFalseZ.Top = _top;
			_Ref.WinForms.__Global.PlaceControl(legendForm.RightToLeft, null, cmbFalseZ, ScalePixels(32), ScalePixels(107)) ;
			cmbFalseZ.Anchor = _rightAnchor;
			cmbFalseZ.FillRealWorldUnits(legendForm.cLFMVC.IsVector);
			cmbFalseZ.CustomEvent += CustomMeasureValue;

			// Non-vector layers stop here, so cmbFalseM, the terrain-sample controls and the width
			// alignment below are never built; Read, Write and the show methods reach them only
			// behind IsVector checks.
			if ( !legendForm.cLFMVC.IsVector ) return;

			cmbFalseM = new _Ref.WinForms.DRAROVEL_SizeComboBox();
			Panel.Controls.Add( cmbFalseM );
			cmbFalseM.Top = _top;
			_Ref.WinForms.__Global.PlaceControl(legendForm.RightToLeft, null, cmbFalseM, ScalePixels(232), ScalePixels(107)) ;
			cmbFalseM.Anchor = _rightAnchor;
			cmbFalseM.FillRealWorldUnits(legendForm.cLFMVC.IsVector);
			cmbFalseM.CustomEvent += CustomMeasureValue;
			// _top moves past the False row only on vector layers, because only there do more rows
			// follow.
			_top += cmbFalseZ.Height + ScalePixels(16);
			#endregion

			#region Terrain sample
			lblAdjustZ = new System.Windows.Forms.Label();
			Panel.Controls.Add( lblAdjustZ );
			lblAdjustZ.Top = _top;
			lblAdjustZ.Text = _Ref.__Global._rsrc( _Ref.__Global.GIS_RS_LEGEND_PRM_ADJUST_Z );
			lblAdjustZ.Size = lblAdjustZ.PreferredSize;
			_Ref.WinForms.__Global.PlaceControl(legendForm.RightToLeft, null, lblAdjustZ, ScalePixels(32), lblAdjustZ.Width) ;
			lblAdjustZ.Anchor = _rightAnchor;
			lblAdjustBasement = new System.Windows.Forms.Label();
			Panel.Controls.Add( lblAdjustBasement );
			lblAdjustBasement.Top = _top;
			lblAdjustBasement.Text = _Ref.__Global._rsrc( _Ref.__Global.GIS_RS_LEGEND_PRM_ADJUST_BASEMENT );
			lblAdjustBasement.Size = lblAdjustBasement.PreferredSize;
			_Ref.WinForms.__Global.PlaceControl(legendForm.RightToLeft, null, lblAdjustBasement, ScalePixels(232), lblAdjustBasement.Width) ;
			lblAdjustBasement.Anchor = _rightAnchor;
			_top += lblAdjustZ.Height + ScalePixels(2);

			cmbAdjustZ = new ComboBox();
			Panel.Controls.Add( cmbAdjustZ );
			cmbAdjustZ.Top = _top;
			_Ref.WinForms.__Global.PlaceControl(legendForm.RightToLeft, null, cmbAdjustZ, ScalePixels(32), ScalePixels(107)) ;
			cmbAdjustZ.Anchor = _rightAnchor;
			cmbAdjustZ.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbAdjustZ.BeginUpdate();
			// Read and Write map indexes 0, 1 and 2 to AboveZero, AboveDem and OnDem through
			// explicit switches, so reordering these items needs matching edits there.
			cmbAdjustZ.Items.Add( _Ref.__Global._rsrcna( _Ref.__Global.GIS_RS_LEGEND_PRM_RELATIVE_0 ) );
			cmbAdjustZ.Items.Add( _Ref.__Global._rsrcna( _Ref.__Global.GIS_RS_LEGEND_PRM_RELATIVE_DEM ) );
			cmbAdjustZ.Items.Add( _Ref.__Global._rsrcna( _Ref.__Global.GIS_RS_LEGEND_PRM_EQUAL_DEM ) );
			// The default before Read is index 2, which the Read/Write mapping treats as OnDem.
			cmbAdjustZ.SelectedIndex = 2;
			cmbAdjustZ.EndUpdate();
			cmbAdjustBasement = new ComboBox();
			Panel.Controls.Add( cmbAdjustBasement );
			cmbAdjustBasement.Top = _top;
			_Ref.WinForms.__Global.PlaceControl(legendForm.RightToLeft, null, cmbAdjustBasement, ScalePixels(232), ScalePixels(107)) ;
			cmbAdjustBasement.Anchor = _rightAnchor;
			cmbAdjustBasement.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbAdjustBasement.BeginUpdate();
			// Indexes 0 and 1 stand for Off and Lowest in the switches of Read and Write; the
			// default of 0 means Off.
			cmbAdjustBasement.Items.Add( _Ref.__Global._rsrcna( _Ref.__Global.GIS_RS_LEGEND_PRM_OFF ) );
			cmbAdjustBasement.Items.Add( _Ref.__Global._rsrcna( _Ref.__Global.GIS_RS_LEGEND_PRM_LOWEST ) );
			cmbAdjustBasement.SelectedIndex = 0;
			cmbAdjustBasement.EndUpdate();
			#endregion

			#region align width
			// Each normalization combo takes the width of the scale edit in its column, so the Z
			// and M columns line up.
			cmbNormalizedZ.Width = edtScaleZ.Width;
			cmbNormalizedM.Width = edtScaleM.Width;
			#endregion
		}

		/// <summary>
		/// Loads the model into the controls in this order: the mode radio, then the Z settings,
		/// then, for vector layers only, the M settings and the two terrain combos.
		/// </summary>
		public override void Read() {
			// Read is bracketed by LockUpdate and UnlockUpdate in a try/finally, so the closing call still runs
			// if loading throws.
			LockUpdate();
			try {
				// Setting Checked from code does not raise Click, so each case calls the model's
				// matching click method itself, as the radio's Click handler would.
				switch ( mvc.TreatLayerAs ) {
					case _Ref.DRAROVEL_3DLayerType.Off:      rbtnAs2D.Checked                 = true;
					                                     mvc.DoAs2DClick();
					                                     break;
					// A Dem mode on a layer without the DEM radio checks nothing and leaves the
					// previous radio selected.
					case _Ref.DRAROVEL_3DLayerType.Dem:      if ( isDemAllowed ) {
					                                     rbtnAsDem.Checked                = true;
					                                     mvc.DoAsDEMClick();
					                                     }
					                                     break;
					case _Ref.DRAROVEL_3DLayerType.Shapes:   rbtnAs3D.Checked                 = true;
					                                     mvc.DoAs3DClick();
					                                     break;
				}
				cmbNormalizedZ.SelectedIndex = (int)( mvc.NormalizedZ );
				// For example, a ScaleZ of 2 shows as 200, and Write divides it back.
				vvedtScaleZ.Value = 100*mvc.ScaleZ;
				cmbFalseZ.Value = mvc.FalseZ;
				// Non-vector layers end here, since init never created their M and terrain
				// controls.
				if ( !legendForm.cLFMVC.IsVector ) return;
				cmbNormalizedM.SelectedIndex = (int)( mvc.NormalizedM );
				vvedtScaleM.Value = 100*mvc.ScaleM;
				cmbFalseM.Value = mvc.FalseM;
				cmbAdjustZ.BeginUpdate();
				// Explicit switches tie each combo index to its enum value; a value that matches
				// no case leaves the current selection in place.
				switch ( mvc.AdjustZ ) {
					case _Ref.DRAROVEL_3DGroundType.AboveZero: cmbAdjustZ.SelectedIndex = 0;
					                                       break;
					case _Ref.DRAROVEL_3DGroundType.AboveDem:  cmbAdjustZ.SelectedIndex = 1;
					                                       break;
					case _Ref.DRAROVEL_3DGroundType.OnDem:     cmbAdjustZ.SelectedIndex = 2;
					                                       break;
				}
				cmbAdjustZ.EndUpdate();
				cmbAdjustBasement.BeginUpdate();
				switch ( mvc.AdjustBasement ) {
					case _Ref.DRAROVEL_3DBasementType.Off:     cmbAdjustBasement.SelectedIndex = 0;
					                                       break;
					case _Ref.DRAROVEL_3DBasementType.Lowest:  cmbAdjustBasement.SelectedIndex = 1;
					                                       break;
				}
				cmbAdjustBasement.EndUpdate();
			}
			finally {
				UnlockUpdate();
			}
		}

		/// <summary>
		/// Works as the mirror of Read: the checked radio becomes TreatLayerAs, and if no listed
		/// radio is checked, TreatLayerAs keeps its value.
		/// </summary>
		public override void Write() {
			if ( rbtnAs2D.Checked ) {
				mvc.TreatLayerAs = _Ref.DRAROVEL_3DLayerType.Off;
			}
			else if ( isDemAllowed && rbtnAsDem.Checked ) {
				mvc.TreatLayerAs  = _Ref.DRAROVEL_3DLayerType.Dem;
			}
			else if ( rbtnAs3D.Checked ) {
				mvc.TreatLayerAs = _Ref.DRAROVEL_3DLayerType.Shapes;
			}
			mvc.NormalizedZ = (_Ref.DRAROVEL_3DNormalizationType)(cmbNormalizedZ.SelectedIndex );
			// Dividing by 100 undoes the scaling done in Read: 200 in the edit stores a factor of
			// 2.
			mvc.ScaleZ = vvedtScaleZ.Value/100;
			mvc.FalseZ = cmbFalseZ.Value;
			if ( legendForm.cLFMVC.IsVector ) {
				mvc.NormalizedM = (_Ref.DRAROVEL_3DNormalizationType)(cmbNormalizedM.SelectedIndex );
				mvc.ScaleM = vvedtScaleM.Value/100;
				mvc.FalseM = cmbFalseM.Value;
				// With nothing selected (index -1) no case matches and AdjustZ keeps its value,
				// and the same holds for AdjustBasement below.
				switch ( cmbAdjustZ.SelectedIndex ) {
					case 0:  mvc.AdjustZ = _Ref.DRAROVEL_3DGroundType.AboveZero;
					         break;
					case 1:  mvc.AdjustZ = _Ref.DRAROVEL_3DGroundType.AboveDem;
					         break;
					case 2:  mvc.AdjustZ = _Ref.DRAROVEL_3DGroundType.OnDem;
					         break;
				}
				switch ( cmbAdjustBasement.SelectedIndex ) {
					case 0: mvc.AdjustBasement = _Ref.DRAROVEL_3DBasementType.Off;
					        break;
					case 1: mvc.AdjustBasement = _Ref.DRAROVEL_3DBasementType.Lowest;
					        break;
				}
			}
		}
		/// <summary>
		/// Maps the model's callback codes to the layouts: 1 is flat, 2 is DEM and 3 is shapes; any
		/// other code changes nothing.
		/// </summary>
		protected void doCallback( object sender, _Ref.DRAROVEL_ControlLegendCallbackEventArgs e ) {
			switch ( e.Code ) {
				case  1  : showAs2D( );
				           break;
				case  2  : showAsDem( );
				           break;
				case 3: showAs3D( );
				           break;
			}
		}

		/// <summary>
		/// Each radio click only forwards to the model's matching method; the page changes
		/// visibility only through the show methods called from doCallback.
		/// </summary>
		protected void doAs2DClick( object sender, EventArgs e ) {
			mvc.DoAs2DClick();
		}

		protected void doAsDEMClick( object sender, EventArgs e ) {
			mvc.DoAsDEMClick();
		}

		protected void doAs3DClick( object sender, EventArgs e ) {
			mvc.DoAs3DClick();
		}

		// The page's designer part is lost; init(), run by the base constructor, builds all its
		// controls, so the designer hook has nothing left to do.
		private void InitializeComponent() {
		}

		public  ControlLegendPage3D( _Ref.WinForms.DRAROVEL_ControlLegendForm _owner )
			: base( _owner )
		{
			InitializeComponent();
		}
		/// <summary>
		/// Hides every 3D setting; the M and terrain controls are touched only on vector layers,
		/// where they exist.
		/// </summary>
		internal void showAs2D()
		{
			lblNormalizedZ.Visible = ( false );
			cmbNormalizedZ.Visible = ( false );
			lblScaleZ.Visible = ( false );
			edtScaleZ.Visible = ( false );
			lblFalseZ.Visible = ( false );
			cmbFalseZ.Visible = ( false );
			if ( legendForm.cLFMVC.IsVector )
			{
				lblNormalizedM.Visible = ( false );
				cmbNormalizedM.Visible = ( false );
				lblScaleM.Visible = ( false );
				edtScaleM.Visible = ( false );
				lblFalseM.Visible = ( false );
				cmbFalseM.Visible = ( false );
				lblAdjustZ.Visible = ( false );
				lblAdjustBasement.Visible = ( false );
				cmbAdjustZ.Visible = ( false );
				cmbAdjustBasement.Visible = ( false );
			}
		}
		/// <summary>
		/// DEM treatment shows only the Z settings and keeps the M and terrain controls hidden.
		/// </summary>
		internal void showAsDem()
		{
			lblNormalizedZ.Visible = ( true );
			cmbNormalizedZ.Visible = ( true );
			lblScaleZ.Visible = ( true );
			edtScaleZ.Visible = ( true );
			lblFalseZ.Visible = ( true );
			cmbFalseZ.Visible = ( true );
			if ( legendForm.cLFMVC.IsVector )
			{
				lblNormalizedM.Visible = ( false );
				cmbNormalizedM.Visible = ( false );
				lblScaleM.Visible = ( false );
				edtScaleM.Visible = ( false );
				lblFalseM.Visible = ( false );
				cmbFalseM.Visible = ( false );
				lblAdjustZ.Visible = ( false );
				lblAdjustBasement.Visible = ( false );
				cmbAdjustZ.Visible = ( false );
				cmbAdjustBasement.Visible = ( false );
			}
		}
		/// <summary>
		/// Shapes mode shows every control that init built for the layer.
		/// </summary>
		internal void showAs3D()
		{
			lblNormalizedZ.Visible = ( true );
			cmbNormalizedZ.Visible = ( true );
			lblScaleZ.Visible = ( true );
			edtScaleZ.Visible = ( true );
			lblFalseZ.Visible = ( true );
			cmbFalseZ.Visible = ( true );
			if ( legendForm.cLFMVC.IsVector )
			{
				lblNormalizedM.Visible = ( true );
				cmbNormalizedM.Visible = ( true );
				lblScaleM.Visible = ( true );
				edtScaleM.Visible = ( true );
				lblFalseM.Visible = ( true );
				cmbFalseM.Visible = ( true );
				lblAdjustZ.Visible = ( true );
				lblAdjustBasement.Visible = ( true );
				cmbAdjustZ.Visible = ( true );
				cmbAdjustBasement.Visible = ( true );
			}
		}
	}
}
