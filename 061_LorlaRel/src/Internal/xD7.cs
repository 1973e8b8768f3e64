/*
 * Builds the WinForms page that edits one legend section: a group box with a visibility check box
 * and minimum and maximum scale combos. Each scale combo has a button that takes the current map
 * scale and a clear button, and the subclass adds a query combo and a legend text box. Read copies
 * the section object's values into the controls, and Write copies them back, parsing the scale
 * texts. User events are forwarded to the section object, and its Callback comes back through
 * doCallback, whose codes set control texts or enable states and then call updateNode to rebuild
 * the summary text. init must run before Read, Write or any callback, because it creates the
 * controls and takes the section object.
 */
using System;
using System.Windows.Forms;
using System.Drawing;


namespace Internal {
	/// <summary>
	/// Base section page; init stores the section object and registers doCallback, which is
	/// virtual, so a subclass override receives every callback code.
	/// </summary>
	internal class SectionPanel : ceZ {

		/// <summary>
		/// Null until init assigns it from EgxM.ag7Q.Section; Read, Write and every event handler
		/// go through it.
		/// </summary>
		protected LorlaRel.RENNORIX.DRAROVEL_ControlLegendFormMVC_Section sectionMvc;

		protected GroupBox grpSection;
		protected CheckBox chkVisible;
		protected Label lblMaxScale;
		protected Button btnMaxScale;
		protected Button btnMaxScaleClear;
		protected Label lblMinScale;
		protected Button btnMinScale;
		protected ComboBox cmbMaxScale;
		protected Button btnMinScaleClear;
		protected ComboBox cmbMinScale;

		protected internal override bool fget_HasPreview() {
			// Preview availability comes from the section object, not from any control state.
			bool result = sectionMvc.HasPreview;
			return result;
		}
		

		protected internal override void init(
		){
				SectionPanel me = this;

		base.init();
		me.LabelCaption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_SEC_VISIBLE );

		sectionMvc = EgxM.ag7Q.Section;

		// Hooking the callback here makes the section object's events reach this panel's
		// doCallback, or the override when the panel is a SectionQueryPanel.
		sectionMvc.Callback = new LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackEvent( 
			doCallback
		);


		grpSection = new GroupBox();
		me.Panel.Controls.Add( grpSection );
		int tp;

		RightToLeft rtl = EgxM.RightToLeft;
		AnchorStyles ancs;

		// In right-to-left layout controls anchor to the top right instead of the top left, and
		// rtl is also passed to each PlaceControl call.
		if ( rtl == RightToLeft.Yes )
			ancs = AnchorStyles.Top | AnchorStyles.Right;
		else
			ancs = AnchorStyles.Top | AnchorStyles.Left;

		grpSection.Top = me.ScaleUp(  4 );
		// Provisional height; it is recomputed once all rows have been placed.
		grpSection.Height = me.ScaleUp( 200 );
		LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( rtl, null, grpSection, me.ScaleUp( 8 ), me.ScaleUp( 380 ) );
		grpSection.Anchor = ancs;
		grpSection.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_SECTION );

		chkVisible = new CheckBox();
		lblMinScale = new Label();
		cmbMinScale = new ComboBox();
		btnMinScale = new Button();
		btnMinScaleClear = new Button();
		lblMaxScale = new Label();
		cmbMaxScale = new ComboBox();
		btnMaxScale = new Button();
		btnMaxScaleClear = new Button();

		// Layout is suspended while children are added and placed, then resumed with false at the
		// end so no immediate layout pass runs.
		grpSection.SuspendLayout();
		grpSection.Controls.Add( chkVisible );
		grpSection.Controls.Add( cmbMinScale );
		grpSection.Controls.Add( btnMinScale );
		grpSection.Controls.Add( btnMinScaleClear );
		grpSection.Controls.Add( lblMinScale );
		grpSection.Controls.Add( cmbMaxScale );
		grpSection.Controls.Add( btnMaxScale );
		grpSection.Controls.Add( btnMaxScaleClear );
		grpSection.Controls.Add( lblMaxScale );

		// tp is the running top of the next row, and each row adds the previous control's height
		// plus a small scaled gap. If ScaleUp returns its argument and the check box is 17 high,
		// the minimum label lands at 24 + 17 + 1 = 42.
		tp = me.ScaleUp(  24 );
		chkVisible.Top = tp;
		chkVisible.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_VISIBLE );
		chkVisible.Size = chkVisible.PreferredSize;
		LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( rtl, null, chkVisible, me.ScaleUp( 16 ), me.ScaleUp( 182 ) );
		// Default state before Read runs; Checked is set before the Click handler is attached.
		chkVisible.Checked = true;
		chkVisible.Click += doVisibleClick;

		tp = tp + chkVisible.Height + me.ScaleUp( 1 );
		lblMinScale.Top = tp;
		lblMinScale.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MINSCALE );
		lblMinScale.Size = lblMinScale.PreferredSize;
		LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( rtl, null, lblMinScale, me.ScaleUp( 16 ), lblMinScale.Width );

		tp = tp + lblMinScale.Height + me.ScaleUp( 2 );

			// The combo sits one pixel below tp, while its buttons start at tp and are two pixels
			// taller, which centres it. With combo height h the buttons span tp to tp + h + 2 and
			// the combo spans tp + 1 to tp + h + 1.
			cmbMinScale.Top = tp + 1;
			LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( rtl, null, cmbMinScale,     me.ScaleUp( 16 ), me.ScaleUp( 107 ) );
			cmbMinScale.Text = "";
		cmbMinScale.BeginUpdate(); // fast AddItem
		// Both combos get the same preset ratios, and the user can also type any text, which Write
		// parses.
		cmbMinScale.Items.Add( "1:500" );
		cmbMinScale.Items.Add( "1:1000" );
		cmbMinScale.Items.Add( "1:2500" );
		cmbMinScale.Items.Add( "1:5000" );
		cmbMinScale.Items.Add( "1:10 000" );
		cmbMinScale.Items.Add( "1:12 000" );
		cmbMinScale.Items.Add( "1:25 000" );
		cmbMinScale.Items.Add( "1:50 000" );
		cmbMinScale.Items.Add( "1:100 000" );
		cmbMinScale.Items.Add( "1:250 000" );
		cmbMinScale.Items.Add( "1:500 000" );
		cmbMinScale.Items.Add( "1:1 000 000" );
		cmbMinScale.Items.Add( "1:2 000 000" );
		cmbMinScale.Items.Add( "1:5 000 000" );
		cmbMinScale.Items.Add( "1:10 000 000" );
		cmbMinScale.Items.Add( "1:25 000 000" );
		cmbMinScale.Items.Add( "1:50 000 000" );
		cmbMinScale.Items.Add( "1:100 000 000" );
		cmbMinScale.EndUpdate(); // fast AddItem
		cmbMinScale.DropDownHeight = 105;
		// Attached only after the presets and empty Text are set, so filling the list does not
		// reach DoMinChange.
		cmbMinScale.TextChanged += doMinScaleChange;

			btnMinScale.Top = tp;
			btnMinScale.Height = cmbMinScale.Height + me.ScaleUp( 2 );
			LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( rtl, cmbMinScale,     btnMinScale, me.ScaleUp( 2 ), me.ScaleUp( 70 ) );
			btnMinScale.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SCALE_CURRENT );
			btnMinScale.Click += doMinScaleClick;

			btnMinScaleClear.Top = tp;
			btnMinScaleClear.Height = cmbMinScale.Height + me.ScaleUp( 2 );
			// The clear button is placed after the set button with the combo height plus 2 as its
			// size argument, the same value as its Height.
			LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( rtl, btnMinScale, btnMinScaleClear,    me.ScaleUp( 2 ), cmbMinScale.Height + me.ScaleUp( 2 ) );
			btnMinScaleClear.Click += doMinScaleClear;
			btnMinScaleClear.ImageList = EgxM.yg7K;
			btnMinScaleClear.ImageIndex = 1;

		// Moves past the combo, including its one-pixel offset, plus a gap of 7 before the maximum
		// label.
		tp = tp + 1 + cmbMinScale.Height + me.ScaleUp( 7 );
		lblMaxScale.Top = tp;
		lblMaxScale.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MAXSCALE );
		lblMaxScale.Size = lblMaxScale.PreferredSize;
		LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( rtl, null, lblMaxScale, me.ScaleUp( 16 ), lblMaxScale.Width );

		tp = tp + lblMaxScale.Height + me.ScaleUp( 2 );

			cmbMaxScale.Top = tp + 1;
			LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( rtl, null, cmbMaxScale,     me.ScaleUp( 16 ), me.ScaleUp( 107 ) );
			cmbMaxScale.Text = "";
		cmbMaxScale.BeginUpdate(); // fast AddItem
		cmbMaxScale.Items.Add( "1:500" );
		cmbMaxScale.Items.Add( "1:1000" );
		cmbMaxScale.Items.Add( "1:2500" );
		cmbMaxScale.Items.Add( "1:5000" );
		cmbMaxScale.Items.Add( "1:10 000" );
		cmbMaxScale.Items.Add( "1:12 000" );
		cmbMaxScale.Items.Add( "1:25 000" );
		cmbMaxScale.Items.Add( "1:50 000" );
		cmbMaxScale.Items.Add( "1:100 000" );
		cmbMaxScale.Items.Add( "1:250 000" );
		cmbMaxScale.Items.Add( "1:500 000" );
		cmbMaxScale.Items.Add( "1:1 000 000" );
		cmbMaxScale.Items.Add( "1:2 000 000" );
		cmbMaxScale.Items.Add( "1:5 000 000" );
		cmbMaxScale.Items.Add( "1:10 000 000" );
		cmbMaxScale.Items.Add( "1:25 000 000" );
		cmbMaxScale.Items.Add( "1:50 000 000" );
		cmbMaxScale.Items.Add( "1:100 000 000" );
		cmbMaxScale.EndUpdate(); // fast AddItem
		cmbMaxScale.DropDownHeight = 105;
		cmbMaxScale.TextChanged += doMaxScaleChange;

			btnMaxScale.Top = tp;
			btnMaxScale.Height = cmbMaxScale.Height + me.ScaleUp( 2 );
			LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( rtl, cmbMaxScale,     btnMaxScale, me.ScaleUp( 2 ), me.ScaleUp( 70 ) );
			btnMaxScale.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SCALE_CURRENT );
			btnMaxScale.Click += doMaxScaleClick;

			btnMaxScaleClear.Top = tp;
			btnMaxScaleClear.Height = cmbMaxScale.Height + me.ScaleUp( 2 );
			LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( rtl, btnMaxScale, btnMaxScaleClear,    me.ScaleUp( 2 ), cmbMaxScale.Height + me.ScaleUp( 2 ) );
			btnMaxScaleClear.Click += doMaxScaleClear;
			btnMaxScaleClear.ImageList = EgxM.yg7K;
			btnMaxScaleClear.ImageIndex = 1;
		grpSection.ResumeLayout( false );
		// Final group height is the top of the last row plus the combo height and a 16 margin; the
		// subclass init overwrites it after adding its rows.
		grpSection.Height = tp + cmbMaxScale.Height + me.ScaleUp( 16 );

		}
		

		/// <summary>
		/// Builds the summary from the current control values rather than from the section object,
		/// so it shows unsaved edits. The three trailing empty strings fill parameters this page
		/// does not edit.
		/// </summary>
		protected internal virtual void updateNode() {
			EgxM.hg79.Text = LorlaRel.RENNORIX.WinForms.__Global.lstParamsPrepare(
				chkVisible.Checked, cmbMinScale.Text, cmbMaxScale.Text, "", "", ""
			);
			EgxM.Rg7T.Refresh();
		}
		

		public override void Read(
		){
				SectionPanel me = this;

		// ActionEnter and ActionExit bracket the load, and finally keeps them paired if an
		// assignment or a handler throws.
		me.ActionEnter();
		try{
			chkVisible.Checked = sectionMvc.Visible;
			cmbMinScale.Text = LorlaRel.RENNORIX.WinForms.__Global.prepareScale(sectionMvc.MinScale);
			cmbMaxScale.Text = LorlaRel.RENNORIX.WinForms.__Global.prepareScale(sectionMvc.MaxScale);
			// TextChanged fires only when the text actually differs, so these direct calls make
			// the change handlers run even when the loaded values match what was shown.
			sectionMvc.DoMinChange();
			sectionMvc.DoMaxChange();
		}finally{
			me.ActionExit();
		}
		}
		

		public override void Write(
		){
		sectionMvc.Visible = chkVisible.Checked;
		// Both scale texts go through prepareScale with different second arguments: 0 for the
		// minimum and 1.7e+308, close to double.MaxValue, for the maximum.
		sectionMvc.MinScale = LorlaRel.RENNORIX.WinForms.__Global.prepareScale(cmbMinScale.Text,0);
		sectionMvc.MaxScale = LorlaRel.RENNORIX.WinForms.__Global.prepareScale(cmbMaxScale.Text,1.7e+308);
		}
		

		protected internal virtual void doCallback(
			object sender ,
			LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackEventArgs e
		){
				SectionPanel me = this;

		// Each listed code maps to one callback method; other codes, such as the query codes, fall
		// to default here and are handled by the subclass override.
		switch( e.Code ){
			case LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackEventCode.UpdateNodeText:
				me.callbackUpdateNodeText();
				break;
			case LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackEventCode.EnableMinSet:
				me.callbackEnableMinSet();
				break;
			case LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackEventCode.EnableMinClear:
				me.callbackEnableMinClear();
				break;
			case LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackEventCode.EnableMinText:
				me.callbackEnableMinText();
				break;
			case LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackEventCode.EnableMaxSet:
				me.callbackEnableMaxSet();
				break;
			case LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackEventCode.EnableMaxClear:
				me.callbackEnableMaxClear();
				break;
			case LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackEventCode.EnableMaxText:
				me.callbackEnableMaxText();
				break;
			default:break;
		}
		}
		

		protected internal void doVisibleClick(
			object sender ,
			EventArgs e
		){
		// Like every handler below, this only forwards to the matching section object method and
		// changes no control itself.
		sectionMvc.DoVisibleClick();
		}
		

		protected internal void doMinScaleClick(
			object sender ,
			EventArgs e
		){
		sectionMvc.DoMinClick();
		}
		

		protected internal void doMinScaleClear(
			object sender ,
			EventArgs e
		){
		sectionMvc.DoMinClear();
		}
		

		protected internal void doMinScaleChange(
			object sender ,
			EventArgs e
		){
		// Runs on each TextChanged of the minimum combo, whether the text was typed or set by Read
		// or a callback.
		sectionMvc.DoMinChange();
		}
		

		protected internal void doMaxScaleClick(
			object sender ,
			EventArgs e
		){
		sectionMvc.DoMaxClick();
		}
		

		protected internal void doMaxScaleClear(
			object sender ,
			EventArgs e
		){
		sectionMvc.DoMaxClear();
		}
		

		protected internal void doMaxScaleChange(
			object sender ,
			EventArgs e
		){
		sectionMvc.DoMaxChange();
		}
		

		/// <summary>
		/// Passes the legend form to the base constructor; the controls are created later, in init.
		/// </summary>
		public SectionPanel( 
			LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegendForm _parent
		)
			: base( _parent )
		{	avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
	mbd.rbKt(); 

		}
		

		internal void callbackUpdateNodeText(
		){
			SectionPanel me = this;

			me.updateNode();
		}
		

		internal void callbackEnableMinSet(
		){
			SectionPanel me = this;

			// Fills the minimum from the current scale times 0.99, so a ScaleAsFloat of 0.001
			// gives 0.00099, just below the current value. If the text changes, TextChanged also
			// forwards to DoMinChange.
			me.cmbMinScale.Text = LorlaRel.RENNORIX.WinForms.__Global.prepareScale(EgxM.mg7c.ScaleAsFloat * 0.99);
			me.btnMinScaleClear.Enabled = true;
			me.updateNode();
		}
		

		internal void callbackEnableMinClear(
		){
			SectionPanel me = this;

			// Empties the text and disables the clear button, so the button is enabled only while
			// there is a value to clear.
			me.cmbMinScale.Text = "";
			me.btnMinScaleClear.Enabled = false;
			me.updateNode();
		}
		

		internal void callbackEnableMinText(
		){
			SectionPanel me = this;

			// The clear button's enabled state follows whether the combo text is empty, as judged
			// by IsStringEmpty.
			me.btnMinScaleClear.Enabled = !LorlaRel.RTL.__Global.IsStringEmpty(me.cmbMinScale.Text);
			me.updateNode();
		}
		

		internal void callbackEnableMaxSet(
		){
			SectionPanel me = this;

			// Mirrors the minimum case with factor 1.01, so 0.001 gives 0.00101, just above the
			// current value.
			me.cmbMaxScale.Text = LorlaRel.RENNORIX.WinForms.__Global.prepareScale(EgxM.mg7c.ScaleAsFloat * 1.01);
			me.btnMaxScaleClear.Enabled = true;
			me.updateNode();
		}
		

		internal void callbackEnableMaxClear(
		){
			SectionPanel me = this;

			me.cmbMaxScale.Text = "";
			me.btnMaxScaleClear.Enabled = false;
			me.updateNode();
		}
		

		internal void callbackEnableMaxText(
		){
			SectionPanel me = this;

			me.btnMaxScaleClear.Enabled = !LorlaRel.RTL.__Global.IsStringEmpty(me.cmbMaxScale.Text);
			me.updateNode();
		}
		


	}

	/// <summary>
	/// Extends the section page with a query combo and a legend text box; the legend copies the
	/// query text until legendModified is set.
	/// </summary>
	internal class SectionQueryPanel : SectionPanel {

		protected Label lblQuery;
		/// <summary>
		/// Set to false in init and to true only in callbackEnableQueryText. Once the legend has
		/// diverged from the query, query changes no longer overwrite it.
		/// </summary>
		protected bool legendModified;
		protected Label lblLegend;
		protected TextBox edtLegend;
		protected ComboBox cmbQuery;

		protected internal override void init(
		){
				SectionQueryPanel me = this;

		// The base init must run first, because the new rows are positioned from btnMaxScale.
		base.init();

		int tp;
		RightToLeft rtl = EgxM.RightToLeft;

		me.LabelCaption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_SEC_VISIBLE );
		lblQuery = new Label();
		cmbQuery = new ComboBox();
		lblLegend = new Label();
		edtLegend = new TextBox();

		grpSection.SuspendLayout();
		grpSection.Controls.Add( cmbQuery );
		grpSection.Controls.Add( lblQuery );
		grpSection.Controls.Add( edtLegend );
		grpSection.Controls.Add( lblLegend );

		// Starts below the maximum set button, the tallest control in the last base row, plus a
		// gap of 16.
		tp = btnMaxScale.Top + btnMaxScale.Height + me.ScaleUp( 16 );
		lblQuery.Top = tp;
		lblQuery.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_QUERY );
		lblQuery.Size = lblQuery.PreferredSize;
		LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( rtl, null, lblQuery, me.ScaleUp( 16 ), lblQuery.Width );

		tp = tp + lblQuery.Height + me.ScaleUp( 2 );
		cmbQuery.Top = tp;
		LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( rtl, null, cmbQuery,     me.ScaleUp( 16 ), -1 );
		cmbQuery.SelectedIndex = -1;
		cmbQuery.TextChanged += doQueryChange;
		cmbQuery.DropDownHeight = 105;

		EgxM.rgpB( cmbQuery );

		tp = tp + cmbQuery.Height + me.ScaleUp( 8 );
		lblLegend.Top = tp;
		lblLegend.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_LEGEND );
		lblLegend.Size = lblLegend.PreferredSize;
		LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( rtl, null, lblLegend, me.ScaleUp( 16 ), lblLegend.Width );

		tp = tp + lblLegend.Height + me.ScaleUp( 2 );
		edtLegend.Top = tp;
		LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( rtl, null, edtLegend,     me.ScaleUp( 16 ), -1 );
		edtLegend.Text = "";
		edtLegend.TextChanged += doLegendChange;

		legendModified = false;
		grpSection.ResumeLayout( false );
		// Replaces the height the base init set, so the group now ends below the legend text box.
		grpSection.Height = tp + edtLegend.Height + me.ScaleUp( 16 );
		}
		

		/// <summary>
		/// Builds the same summary as the base, with the query text as the fourth parameter. It
		/// also sets LabelCaption to the legend text, or, when that is empty, to the section
		/// resource string plus the one-based index; index 0 shows 1.
		/// </summary>
		protected internal override void updateNode(
		){
				SectionQueryPanel me = this;

		if( LorlaRel.RTL.__Global.IsStringEmpty( me.edtLegend.Text ) )
			me.LabelCaption = LorlaRel.RTL.__Global.Format("%s %d",
					new object[]{
							LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_SECTION ),
							EgxM.ag7Q.SectionIndex + 1
					}
				)
			;
		else
			me.LabelCaption = me.edtLegend.Text

			;

		EgxM.hg79.Text = LorlaRel.RENNORIX.WinForms.__Global.lstParamsPrepare(
			chkVisible.Checked, cmbMinScale.Text, cmbMaxScale.Text, cmbQuery.Text , "",  ""
		);
		EgxM.Rg7T.Refresh();
		}
		

		protected internal void updateTreeNodeText(
		){
			SectionQueryPanel me = this;

			// Renames only the selected tree node, and only when it sits at level 1 directly under
			// a root; any other selection is left as it is.
			TreeNode node = EgxM.rg7s.SelectedNode;
			if ( node == null )
				return;

			TreeNode pn = node.Parent;
			if ( pn == null )
				return;

			if ( ( pn.Level == 0 ) && ( node.Level == 1 ) ) {
				if( LorlaRel.RTL.__Global.IsStringEmpty( me.edtLegend.Text ) )
					node.Text = LorlaRel.RTL.__Global.Format("%s %d",
							new object[]{
									LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_SECTION ),
									EgxM.ag7Q.SectionIndex + 1
							}
						)
					;
				else
					node.Text = me.edtLegend.Text
					;
			}
		}
		

		public override void Read(
		){
				SectionQueryPanel me = this;

		// The base read loads visibility and scales inside its own ActionEnter and ActionExit
		// pair; this second pair covers the query and legend.
		base.Read();

		me.ActionEnter();
		try{
			cmbQuery.Text = sectionMvc.Query;
			edtLegend.Text = sectionMvc.Legend;
			sectionMvc.DoVisibleClick();
		}finally{
			me.ActionExit();
		}
		}
		

		public override void Write(
		){
		base.Write();
		sectionMvc.Query = cmbQuery.Text;
		sectionMvc.Legend = edtLegend.Text;
		}
		

		protected internal override void doCallback(
			object sender ,
			LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackEventArgs e
		){
				SectionQueryPanel me = this;

		// The base switch runs first, so for UpdateNodeText the overridden updateNode runs once
		// through callbackUpdateNodeText and again through callbackDoLegendChange.
		base.doCallback( sender,e );

		switch( e.Code ){
			case LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackEventCode.UpdateNodeText:
				me.callbackDoLegendChange();
				break;
			case LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackEventCode.EnableQuerySet:
				me.callbackEnableQuerySet();
				break;
			case LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackEventCode.EnableQueryText:
				me.callbackEnableQueryText();
				break;
			default:break;
		}
		}
		

		protected internal void doQueryChange(
			object sender ,
			EventArgs e
		){
		sectionMvc.DoQueryChange();
		}
		

		protected internal void doLegendChange(
			object sender ,
			EventArgs e
		){
		sectionMvc.DoLegendChange();
		}
		

		public SectionQueryPanel( 
			LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegendForm _parent
		)
			: base( _parent )
		{	avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
	mbd.rbKt(); 

		}
		

		internal void callbackEnableQuerySet(
		){
			SectionQueryPanel me = this;

			// The legend copies the query only while legendModified is false; that copy raises the
			// legend's TextChanged, which forwards to DoLegendChange.
			if( !me.legendModified )
				me.edtLegend.Text = me.cmbQuery.Text;

			me.updateNode();
		}
		

		internal void callbackEnableQueryText(
		){
			SectionQueryPanel me = this;

			// The tree node is renamed before the early return, so it keeps updating after the
			// legend is marked modified.
			me.updateTreeNodeText();
			if( me.legendModified )
				return;

			// A legend that differs from the query marks it modified from then on. With query A
			// and legend B the flag is set, and later query changes stop copying into the legend.
			if( me.edtLegend.Text != me.cmbQuery.Text )
				me.legendModified = true;

			me.updateNode();
		}
		

		internal void callbackDoLegendChange(
		){
			SectionQueryPanel me = this;

			// Handles UpdateNodeText for this class by rerunning the overridden updateNode.
			me.updateNode();
		}
		


	}
}
