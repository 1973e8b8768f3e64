/*
 * A legend editor page that shows a query search box and a legend text box for the current
 * section, stacked under the page's clear button. doCreate builds the four controls, Place lays
 * them out and resizes the group and the form's current panel, initData loads the section's query
 * and legend into them, and saveData writes them back. Section callbacks copy the query into the
 * legend until the legend has been edited by hand, and refresh the navigation node caption.
 */
namespace Internal {
#pragma warning disable 1591
	internal class LegendFormQueryPanel : LegendSectionPage {

		#region Private

		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblQuery ;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSearchBox srchQuery ;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblLegend ;
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEdit edtLegend ;
		/// <summary>
		/// Starts false and is only ever set to true in this class, so once set, later query
		/// changes no longer overwrite the legend.
		/// </summary>
		private bool legendModified ;

		#endregion

		#region PvlPanel1Base

		protected internal override void doCreate( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext context )
		{
			base.doCreate( context ) ;

			lblQuery = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel( grpSection.Context ) ;
			srchQuery = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSearchBox( grpSection.Context ) ;
			lblLegend = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel( grpSection.Context ) ;
			edtLegend = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEdit( grpSection.Context ) ;
		}

		public override void Place( int clientWidth           ,
									int clientHeight          ,
									LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl topParent,
									int topOffset             ,
									LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl leftParent,
								   int leftOffset
								 )
		{
			LegendFormQueryPanel self;

			self = this ;

			base.Place( clientWidth,
						clientHeight,
						topParent   ,
						topOffset   ,
						leftParent  ,
						leftOffset
					  ) ;

			// Each control takes the width of the one above it and sits VSpace below it; the first
			// one is VMargin below btnMaxClear, so the calls must run in this order.
			lblQuery.Place( grpSection.Width - 2 * grpSection.Context.HMargin, 0, null, grpSection.Context.HMargin, btnMaxClear, grpSection.Context.VMargin ) ;
			srchQuery.Place( lblQuery.Width, 0, null, grpSection.Context.HMargin, lblQuery, grpSection.Context.VSpace );
			lblLegend.Place( srchQuery.Width, 0, null, grpSection.Context.HMargin, srchQuery, grpSection.Context.VSpace );
			edtLegend.Place( lblLegend.Width, 0, null, grpSection.Context.HMargin, lblLegend, grpSection.Context.VSpace );

			// The group ends VMargin below the edit box: with Top 100, Height 20 and VMargin 8,
			// the height is 128.
			grpSection.Height = edtLegend.Top + edtLegend.Height + grpSection.Context.VMargin ;

			oForm.currentPanel.Height = grpSection.Top + grpSection.Height + self.Context.VMargin ;
		}

		#endregion

		#region form_base

		protected internal override void saveData()
		{
			base.saveData() ;

			// With no sections nothing is written back.
			if ( oMVC.SectionCount == 0 )
				return ;

			oSection.Query  = srchQuery.Text ;
			oSection.Legend = edtLegend.Text ;
		}

		protected internal override void initData()
		{
			LegendFormQueryPanel self;

			self = this ;

			base.initData() ;

			// The try/finally makes sure updates are unlocked even if loading throws.
			self.lockUpdates() ;
			try
			{
			   oSection.Callback = doCallback ;

			   lblQuery.Caption = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_QUERY  ) ;
			   lblLegend.Caption = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_LEGEND ) ;

			   srchQuery.OnChange = doQueryChange;
			   srchQuery.DropDownParent = oForm ;

			   oForm.fillSearchBox( srchQuery ) ;

			   edtLegend.Text     = "" ;
			   edtLegend.OnChange = doLegendChange ;

			   // The saved values are set only after both change handlers are attached.
			   srchQuery.Text = oSection.Query ;
			   edtLegend.Text = oSection.Legend ;

			   oSection.DoVisibleClick() ;
			}
			finally {
				self.unlockUpdates() ;
			}
		}

		protected internal void updateNodeCaption()
		{
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTreeNode nd ;

			nd = oForm.navigationPanel.Selected ;
			if ( nd == null ) return ;
			var parentNd = nd.Parent ;
			if ( parentNd == null ) return ;
			// Only direct children of the navigation root are renamed. An empty legend gives the
			// section label and a 1-based number (SectionIndex 0 shows as 1); otherwise the legend
			// text itself is used.
			if ( (object)parentNd == (object)oForm.navigationPanel.Root )
			   if ( LorlaRel.RTL.__Global.IsStringEmpty( edtLegend.Text ) )
				  nd.Caption = LorlaRel.RTL.__Global.Format( "%s %d",
										new object[] { LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_SECTION  ),
													   oForm.layerLegendMVC.SectionIndex + 1 } ) ;
			   else
				  nd.Caption = edtLegend.Text ;
		}

		protected internal override void doCallback(   object                                sender,
													  LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackEventArgs e
												 )
		{
			base.doCallback( sender, e ) ;

			// The base handler runs first; codes other than 0, 7 and 8 get no further handling
			// here.
			switch( e.Code ) {
				case 0 : doIgnore(); break ;
				case 7 : copyQueryToLegend(); break ;
				case 8 : updateLegendState(); break ;
			}
		}

		protected internal void doQueryChange(object _sender )
		{
			oSection.DoQueryChange();
		}

		protected internal void doLegendChange(object _sender )
		{
			oSection.DoLegendChange();
		}
		public LegendFormQueryPanel(   LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext              _context,
						   LorlaRel.RENNORIX.DRAROVEL_ControlLegendFormMVC _mvc,
						   LorlaRel.RENNORIX.PVL.DRAROVEL_ControlLegendForm _form
					   ) : base( _context, _mvc, _form )
		{
		}

		#endregion

		public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}

		#region Events

		internal void copyQueryToLegend()
		{
			// Keeps the legend in step with the query until it has been marked as modified.
			if( !legendModified )
				edtLegend.Text = srchQuery.Text ;
		}

		internal void updateLegendState()
		{
			LegendFormQueryPanel self;

			self = this;

			self.updateNodeCaption() ;

			// The flag latches once the texts differ: query "A" copied into the legend is not a
			// change, but editing the legend to "B" sets it for good.
			if( !legendModified )
				if( edtLegend.Text != srchQuery.Text )
					legendModified = true ;
		}

		internal void doIgnore()
		{
		}

		#endregion

		public new class MetaClass : LegendSectionPage.MetaClass {
			#region static_fields

			/// <summary>
			/// Single shared instance, created by the static constructor and returned by
			/// GetMetaClass.
			/// </summary>
			public new static readonly LegendFormQueryPanel.MetaClass Instance;
			#endregion static_fields

			protected internal MetaClass() : base() {}

			static MetaClass() {
				avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
				mbd.rbKt();
				Instance = new LegendFormQueryPanel.MetaClass() ;
			}

			public override System.Type ActualType() {
				return typeof( Internal.LegendFormQueryPanel) ;
			}

			public new object @new(  LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext              _context,
									 LorlaRel.RENNORIX.DRAROVEL_ControlLegendFormMVC _mvc,
									 LorlaRel.RENNORIX.PVL.DRAROVEL_ControlLegendForm _form
								  ) {
				// Lets code that holds only the meta class create a panel with the same three
				// arguments as the constructor.
				return  new LegendFormQueryPanel( _context, _mvc, _form ) ;
			}

		}
	};
#pragma warning restore 1591
}
