using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Concurrent;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using LorlaRel.RTL;
namespace LorlaRel.RENNORIX.WinForms
{
	/// <summary>
	/// <para>
	///   Dialog for CS settings.
	/// </para>
	/// </summary>
	/// <example>
	/// <para>
	///   Display the dialog without an associated coordinate system.
	/// </para>
	/// <para>
	/// <code lang="CS">
	///   using LorlaRel.RENNORIX;
	///   using LorlaRel.RENNORIX.WinForms;
	/// 
	///   public void ChooseCS()
	///   {
	///       DRAROVEL_ControlCSSystem dialog = new DRAROVEL_ControlCSSystem();
	///       if ( dialog.Execute( null ) == DialogResult.OK )
	///       {
	///          DRAROVEL_CSCoordinateSystem cs = DRAROVEL_CSFactory.ByEPSG( dialog.CS.EPSG );
	///          DRAROVEL_Layer layer = DRAROVEL_Viewer1.Add( "mapinfo.tab", "layer", cs );
	///          DRAROVEL_Viewer1.FullExtent();
	///       }
	///   }
	/// </code>
	/// </para>
	/// <para>
	///   Display the dialog and set a default geographic coordinate system.
	/// </para>
	/// <code lang="CS">
	///   using LorlaRel.RENNORIX;
	///   using LorlaRel.RENNORIX.WinForms;
	/// 
	///   public void ChooseCS()
	///   {
	///       DRAROVEL_ControlCSSystem dialog = new DRAROVEL_ControlCSSystem();
	///       // available GCS list will be limited to those intersecting world extents
	///       if ( dialog.Execute( DRAROVEL_CSFactory.ByEPSG( 4326 ), 4326, DRAROVEL_Utils.GisWorld(), null ) == DialogResult.OK )
	///       {
	///          DRAROVEL_CSCoordinateSystem cs = DRAROVEL_CSFactory.ByEPSG( dialog.CS.EPSG );
	///          DRAROVEL_Layer layer = DRAROVEL_Viewer1.Add( "mapinfo.tab", "layer", cs );
	///          DRAROVEL_Viewer1.FullExtent();
	///       }
	///   }
	/// </code>
	/// </example>
	public class DRAROVEL_ControlCSSystem : DRAROVEL_ModalForm
	{
		/// <summary>
		///   Create a new dialog.
		/// </summary>
		public DRAROVEL_ControlCSSystem(
		) : base()
		{}

		/// <summary>
		///   Create a new dialog.
		/// </summary>
		/// <param name="_sizeable">
		///   true to allow resizing a dialog
		/// </param>
		public DRAROVEL_ControlCSSystem(
		   bool _sizeable
		) : base( _sizeable )
		{}

		/// <inheritdoc/>
		public new class MetaClass : DRAROVEL_ModalForm.MetaClass
		{
			/// <inheritdoc/>
			public new static readonly DRAROVEL_ControlCSSystem.MetaClass Instance;

			/// <inheritdoc/>
			protected internal MetaClass(
			) : base()
			{
			}
			/// <summary>
			/// The single shared instance is created once when the type is first used.
			/// </summary>
			static MetaClass()
			{
				Instance = new DRAROVEL_ControlCSSystem.MetaClass();
			}

			/// <inheritdoc/>
			public override Type ActualType()     { return typeof(DRAROVEL_ControlCSSystem); }
		/// <inheritdoc/>
		  public override Object @new() { return  new DRAROVEL_ControlCSSystem() ; }
		/// <inheritdoc/>
		  public override Object @new( bool _sizeable ) { return  new DRAROVEL_ControlCSSystem(    _sizeable ) ; }
		}


		internal System.Windows.Forms.Button btnProjSetup;
		internal System.Windows.Forms.Button btnGeogSetup;
		internal System.Windows.Forms.RadioButton rbProj;
		internal System.Windows.Forms.RadioButton rbGeog;
		internal System.Windows.Forms.ComboBox cbProj;
		internal System.Windows.Forms.ComboBox cbGeog;
		internal System.Windows.Forms.RadioButton rbUnknown;
		internal DRAROVEL_CSCoordinateSystem actualCS;
		internal DRAROVEL_CSAbstractListHelper helperGCS;
		internal DRAROVEL_CSAbstractListHelper helperPCS;

		internal void comboHelper_Click(Object _sender, EventArgs _event)
		{
			// The system passed to the setup dialog is taken from whichever option is checked, not
			// only from the geographic list, even though this handler belongs to the geographic
			// button.
			if (rbUnknown.Checked)
				actualCS = DRAROVEL_CSFactory.ByEPSG(0);
			else if (rbGeog.Checked)
				actualCS = DRAROVEL_CSFactory.ByEPSG(helperGCS.SelectedObject.EPSG);
			else if (rbProj.Checked)
				actualCS = DRAROVEL_CSFactory.ByEPSG(helperPCS.SelectedObject.EPSG);
			DRAROVEL_ControlCSSystemSetup cssdlg = new DRAROVEL_ControlCSSystemSetup();
			try
			{
				cssdlg.Execute(actualCS, helpEvent);
				actualCS = cssdlg.CS;
			}
			finally
			{
				object obj = cssdlg;
				// The setup dialog is freed even when Execute throws, so one instance never
				// outlives a click.
				LorlaRel.RTL.__Global.FreeObject(ref obj);
			}

			// A null result from the setup dialog falls back to the unknown system. Otherwise the
			// geographic list is moved to the returned code; the radio option is left unchanged.
			if (actualCS == null)
				actualCS = LorlaRel.RENNORIX.__Global.CSUnknownCoordinateSystem();
			else
			{
				helperGCS.ByEPSG(actualCS.EPSG);
			}
		}

		internal void comboHelper_Click_Proj(Object _sender, EventArgs _event)
		{
			if (rbUnknown.Checked)
				actualCS = DRAROVEL_CSFactory.ByEPSG(0);
			else if (rbGeog.Checked)
				actualCS = DRAROVEL_CSFactory.ByEPSG(helperGCS.SelectedObject.EPSG);
			else if (rbProj.Checked)
				actualCS = DRAROVEL_CSFactory.ByEPSG(helperPCS.SelectedObject.EPSG);
			DRAROVEL_ControlCSSystemSetup cssdlg = new DRAROVEL_ControlCSSystemSetup();
			try
			{
				cssdlg.Execute(actualCS, helpEvent);
				actualCS = cssdlg.CS;
			}
			finally
			{
				object obj = cssdlg;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
			}

			// As in the geographic handler, a null setup result falls back to the unknown
			// system. A code of zero or below switches the dialog to the unknown option
			// instead of searching the projected list.
			if (actualCS == null)
				actualCS = LorlaRel.RENNORIX.__Global.CSUnknownCoordinateSystem();
			if (actualCS.EPSG > 0)
			{
				helperPCS.ByEPSG(actualCS.EPSG);
			}
			else
				rbUnknown.Checked = true;
		}

		/// <summary>
		/// The three option handlers keep one rule: only the combo and setup button of the checked
		/// option are enabled, and unknown enables neither.
		/// </summary>
		internal void radioHelper_CheckedChanged_Unknown(Object _sender, EventArgs _event)
		{
			cbProj.Enabled = false;
			btnProjSetup.Enabled = false;
			cbGeog.Enabled = false;
			btnGeogSetup.Enabled = false;
		}

		internal void radioHelper_CheckedChanged_Geog(Object _sender, EventArgs _event)
		{
			cbProj.Enabled = false;
			btnProjSetup.Enabled = false;
			cbGeog.Enabled = true;
			btnGeogSetup.Enabled = true;
			this.ActiveControl = cbGeog;
		}

		internal void radioHelper_CheckedChanged_Proj(Object _sender, EventArgs _event)
		{
			cbProj.Enabled = true;
			btnProjSetup.Enabled = true;
			cbGeog.Enabled = false;
			btnGeogSetup.Enabled = false;
			this.ActiveControl = cbProj;
		}

		/// <inheritdoc/>
		protected internal override void initForm()
		{
			ClientSize = new System.Drawing.Size(ppiFix(426), ppiFix(158));
			Name = "DRAROVEL_ControlCSSystem";
			Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_CS_DLG);
		}

		/// <inheritdoc/>
		protected internal override void initControls()
		{
			btnProjSetup = new System.Windows.Forms.Button();
			btnGeogSetup = new System.Windows.Forms.Button();
			rbProj = new System.Windows.Forms.RadioButton();
			rbGeog = new System.Windows.Forms.RadioButton();
			cbProj = new System.Windows.Forms.ComboBox();
			cbGeog = new System.Windows.Forms.ComboBox();
			rbUnknown = new System.Windows.Forms.RadioButton();

			this.Controls.Add(this.btnProjSetup);
			this.Controls.Add(this.btnGeogSetup);
			this.Controls.Add(this.cbProj);
			this.Controls.Add(this.cbGeog);
			this.Controls.Add(this.rbUnknown);
			this.Controls.Add(this.rbProj);
			this.Controls.Add(this.rbGeog);

			// innerHgt is the running top edge used to stack the rows downward: option, combo with
			// its button, then a gap of six scaled units before the next option.
			int innerHgt = ppiFix(8);

			rbProj.Location = new System.Drawing.Point(rbProj.Location.X, innerHgt);
			rbProj.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_CS_PROJCS);
			rbProj.Size = rbProj.PreferredSize;
			__Global.PlaceControl (this.RightToLeft, null, rbProj, ppiFix(8), ppiFix(376));
			rbProj.TabIndex = 0;
			rbProj.Checked = true;
			rbProj.Click += radioHelper_CheckedChanged_Proj;
			innerHgt += rbProj.Height;

			cbProj.Location = new System.Drawing.Point(cbProj.Location.X, innerHgt);
			__Global.PlaceControl (this.RightToLeft, null, cbProj, ppiFix(8) + ppiFix(16), ppiFix(360));
			cbProj.TabIndex = 1;
			cbProj.Text = "";
			cbProj.DropDownHeight = ppiFix(110);

			btnProjSetup.Location = new System.Drawing.Point(btnProjSetup.Location.X, innerHgt);
			// The setup button takes the combo's height so the two line up on one row;
			// PlaceControl then positions it beside the combo.
			btnProjSetup.Size = new Size(btnProjSetup.Size.Width, cbProj.Height);

			__Global.PlaceControl (this.RightToLeft, cbProj, btnProjSetup, ppiFix(6), btnProjSetup.Size.Height + ppiFix(2));
			btnProjSetup.TabIndex = 2;
			btnProjSetup.Text = "...";
			btnProjSetup.Click += comboHelper_Click_Proj;

			innerHgt = innerHgt + cbProj.Height + ppiFix(6);

			rbGeog.Location = new System.Drawing.Point(rbGeog.Location.X, innerHgt);
			rbGeog.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_CS_GEOGCS);
			rbGeog.Size = rbGeog.PreferredSize;
			__Global.PlaceControl (this.RightToLeft, null, rbGeog, ppiFix(8), ppiFix(376));
			rbGeog.TabIndex = 3;
			rbGeog.Click += radioHelper_CheckedChanged_Geog;
			innerHgt += rbGeog.Height;

			cbGeog.Location = new System.Drawing.Point(cbGeog.Location.X, innerHgt);
			__Global.PlaceControl (this.RightToLeft, null, cbGeog, ppiFix(8) + ppiFix(16), ppiFix(360));
			cbGeog.TabIndex = 4;
			cbGeog.Text = "";
			cbGeog.DropDownHeight = ppiFix(110);

			btnGeogSetup.Location = new System.Drawing.Point(btnGeogSetup.Location.X, innerHgt);
			btnGeogSetup.Size = new Size(btnGeogSetup.Size.Width, cbGeog.Height);
			__Global.PlaceControl (this.RightToLeft, cbGeog, btnGeogSetup, ppiFix(6), btnGeogSetup.Size.Height + ppiFix(2));
			btnGeogSetup.TabIndex = 5;
			btnGeogSetup.Text = "...";
			btnGeogSetup.Click += comboHelper_Click;

			innerHgt = innerHgt + cbGeog.Height + ppiFix(6);

			rbUnknown.Location = new System.Drawing.Point(rbUnknown.Location.X, innerHgt);
			rbUnknown.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_CS_UNKNOWN);
			rbUnknown.Size = rbUnknown.PreferredSize;
			__Global.PlaceControl (this.RightToLeft, null, rbUnknown, ppiFix(8), ppiFix(376));
			rbUnknown.TabIndex = 6;
			rbUnknown.Click += radioHelper_CheckedChanged_Unknown;

			btnHelp.TabIndex = 7;
			// Help visibility is set again in Execute, because helpEvent is only supplied there.
			btnHelp.Visible = helpEvent != null;
			btnCancel.TabIndex = 9;
			btnOK.TabIndex = 8;
			this.AcceptButton = btnOK as IButtonControl;
			this.ActiveControl = btnOK;

			// The helpers are created after the combos exist and own filling them; Dispose frees
			// them.
			helperGCS = new DRAROVEL_CSAbstractListHelper(cbGeog, LorlaRel.RENNORIX.__Global.CSGeographicCoordinateSystemList());
			helperPCS = new DRAROVEL_CSAbstractListHelper(cbProj, LorlaRel.RENNORIX.__Global.CSProjectedCoordinateSystemList());
		}

		/// <inheritdoc/>
		protected internal override void doAfterInitForm()
		{
			var cSize = ClientSize;
			// The height is recomputed after layout, so it depends on where the last option ended
			// plus room for the button row, not on the initial 158 units.
			cSize.Height = rbUnknown.Location.Y + rbUnknown.Height + ppiFix(16) + btnCancel.Height + ppiFix(8);
			ClientSize = cSize;
		}

		/// <inheritdoc/>
		protected override void Dispose( bool _disposing )
		{
			// uponDestroy guards against freeing the helpers twice when Dispose runs more than
			// once. FreeObject is given the field through ref obj and the result is written back,
			// so the field ends up holding what FreeObject leaves.
			if ( !uponDestroy )
			{
				uponDestroy = true;
				object obj = helperGCS;
				LorlaRel.RTL.__Global.FreeObject( ref obj );
				helperGCS      = (DRAROVEL_CSAbstractListHelper)obj;
				obj = helperPCS;
				LorlaRel.RTL.__Global.FreeObject( ref obj );
				helperPCS      = (DRAROVEL_CSAbstractListHelper)obj;
			}
			if( _disposing )
			{
			}
			base.Dispose( _disposing );
		}

		/// <summary>
		///   Execute the dialog box.
		/// </summary>
		/// <param name="_cs">
		///  initial value
		/// </param>
		/// <param name="_onhelp">
		///  event procedure for help
		/// </param>
		/// <returns>
		///   DialogResult result from ShowModal
		/// </returns>
		public DialogResult Execute( DRAROVEL_CSCoordinateSystem _cs, DRAROVEL_HelpEvent _onhelp )
		{
			// Area code 0 with GisNoWorld is passed so the lists are not limited to any area.
			return Execute( _cs, 0, LorlaRel.RENNORIX.__Global.GisNoWorld(), _onhelp ) ;
		}

		/// <summary>
		///   Execute the dialog box.
		/// </summary>
		/// <param name="_cs">
		///  initial value
		/// </param>
		/// <returns>
		///   DialogResult result from ShowModal
		/// </returns>
		public DialogResult Execute( DRAROVEL_CSCoordinateSystem _cs )
		{
			return Execute( _cs, 0, LorlaRel.RENNORIX.__Global.GisNoWorld(), null ) ;
		}

		/// <summary>
		///   Execute the dialog box.
		/// </summary>
		/// <param name="_cs">
		///  initial value
		/// </param>
		/// <param name="_area_epsg">
		///   EPSG code of given extent
		/// </param>
		/// <param name="_area_extent">
		///  for limiting intersecting coordinate systems
		/// </param>
		/// <param name="_onhelp">
		///  event procedure for help
		/// </param>
		/// <returns>
		///   DialogResult result from ShowModal
		/// </returns>
		public DialogResult Execute( DRAROVEL_CSCoordinateSystem _cs, int _area_epsg, DRAROVEL_Extent _area_extent, DRAROVEL_HelpEvent _onhelp )
		{
			// helpEvent and the area filter are reset on every call, so reusing one dialog never
			// keeps a previous call's help handler or area.
			helpEvent = _onhelp;
			btnHelp.Visible = helpEvent != null;
			actualCS = _cs;
			helperGCS.AreaEPSG = _area_epsg;
			helperGCS.AreaExtent = _area_extent;
			helperPCS.AreaEPSG = _area_epsg;
			helperPCS.AreaExtent = _area_extent;

			// only for refresh helper's tables
			helperGCS.ByEPSG(4326);
			helperPCS.ByEPSG(3786);
			// Each helper is pointed at a fixed code twice after its area settings change, so its
			// list reflects the new area before the real selection below is applied; only the
			// final ByEPSG call for each helper decides what is shown.
			helperGCS.ByEPSG(4326);
			helperPCS.ByEPSG(3786);

			// The first branch tests actualCS and the second tests _cs; both hold the same value
			// here because actualCS was just set from _cs. A null or any other type falls through
			// to the unknown option.
			if (actualCS is DRAROVEL_CSGeographicCoordinateSystem)
			{
				rbGeog.Checked = true;
				// Setting Checked does not run the handler, because the handlers are attached to
				// Click, not CheckedChanged. It is called directly so the enabled controls and
				// focus match the chosen option.
				radioHelper_CheckedChanged_Geog(this, new EventArgs() );
				DRAROVEL_CSGeographicCoordinateSystem geocs = (DRAROVEL_CSGeographicCoordinateSystem)_cs;
				helperGCS.ByEPSG(geocs.EPSG);
			} else if (_cs is DRAROVEL_CSProjectedCoordinateSystem)
			{
				rbProj.Checked = true;
				radioHelper_CheckedChanged_Proj(this, new EventArgs() );
				DRAROVEL_CSProjectedCoordinateSystem projcs = (DRAROVEL_CSProjectedCoordinateSystem)_cs;
				// For a projected system the geographic list is also moved to its base system, so
				// switching to the geographic option afterwards starts from the datum of the
				// current projection.
				helperGCS.ByEPSG(projcs.Geocs.EPSG);
				helperPCS.ByEPSG(projcs.EPSG);
			}
			else
			{
				rbUnknown.Checked = true;
			}

			DialogResult res = ShowDialog();
			if (res == System.Windows.Forms.DialogResult.OK)
			{
				// The result is rebuilt from the current selection, so any system returned by the
				// advanced setup is replaced by the factory object for the selected list entry. On
				// Cancel, actualCS keeps whatever it last held, which may be a setup result rather
				// than the original _cs.
				if ( rbUnknown.Checked )
				{
					actualCS = DRAROVEL_CSFactory.ByEPSG( 0 );
				}
				else if ( rbGeog.Checked )
				{
					actualCS = DRAROVEL_CSFactory.ByEPSG( helperGCS.SelectedObject.EPSG ) ;
				}
				else if ( rbProj.Checked )
				{
					actualCS = DRAROVEL_CSFactory.ByEPSG( helperPCS.SelectedObject.EPSG ) ;
				}
			}

			return res ;
		}

		/// <summary>
		///   Selected coordinate system.
		/// </summary>
		public DRAROVEL_CSCoordinateSystem CS
		{
			get
			{
				return actualCS;
			}
		}

		/// <inheritdoc/>
		public override DRAROVEL_ModalForm.MetaClass GetMetaClass()
		{
			return DRAROVEL_ControlCSSystem.MetaClass.Instance ;
		}
	}

}
