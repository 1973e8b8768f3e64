/*
 * Moves marker settings between the page's controls and TMarker.ParamsMarker, drives the preview,
 * and enables or disables controls according to the kind of symbol selected. init connects the
 * model's callback to cbHandler and then builds the three layout blocks. When the model raises the
 * callback, cbHandler writes the controls back and refreshes the preview unless the form is
 * closing. It then re-runs the enable rules chosen by the event code. The combo box click handlers
 * each forward to a single Do method on the model.
 */
#pragma warning disable 1591
namespace Internal
{
	using System;
	using System.Windows.Forms;
	using System.Drawing;

	using LorlaRel.RENNORIX;

	internal partial class DRAROVEL_ControlLegendFormPageMarker : Internal.DRAROVEL_ControlLegendFormPage
	{
		#region WritePage
		/// <summary>
		/// Every value is stored in its text form, taken from each combo box's Value. The include
		/// box is the one value copied as a bool.
		/// </summary>
		public override void Write()
		{
			TMarker.ParamsMarker.ShowLegend     = Cb_Include.Checked      ;
			TMarker.ParamsMarker.StyleAsText    = TC_Style.Value    ;
			TMarker.ParamsMarker.ColorAsText    = TC_Color.Value    ;
			TMarker.ParamsMarker.PatternAsText  = TC_Pattern.Value  ;
			TMarker.ParamsMarker.SymbolRotateAsText = TC_SymbolRotate.Value;
			TMarker.ParamsMarker.SizeAsText     = TC_MaxSize.Value     ;
			TMarker.ParamsMarker.OutlineStyleAsText     = TC_OStyle.Value     ;
			TMarker.ParamsMarker.OutlineWidthAsText    = TC_OWidth.Value    ;
			TMarker.ParamsMarker.OutlineColorAsText     = TC_OColor.Value     ;
			TMarker.ParamsMarker.OutlinePatternAsText   = TC_OPattern.Value   ;
			TMarker.ParamsMarker.SmartSizeAsText     = TC_SmartSize.Value     ;
		}
		#endregion //WritePage

		#region ReadPage

		/// <summary>
		/// Fill GUI controls from marker parameters.
		/// </summary>
		public override void Read()
		{
			// The finally block makes Read_Leave run even if an assignment throws, so the two
			// calls always stay paired.
			Read_Enter();
			try
			{
				Cb_Include.Checked      = TMarker.ParamsMarker.ShowLegend      ;
				TC_Style.Value    = TMarker.ParamsMarker.StyleAsText    ;
				TC_Color.Value    = TMarker.ParamsMarker.ColorAsText    ;
				TC_Pattern.Value  = TMarker.ParamsMarker.PatternAsText  ;
				TC_SymbolRotate.Value = TMarker.ParamsMarker.SymbolRotateAsText;
				TC_MaxSize.Value  = TMarker.ParamsMarker.SizeAsText  ;
				TC_OStyle.Value     = TMarker.ParamsMarker.OutlineStyleAsText     ;
				TC_OWidth.Value    = TMarker.ParamsMarker.OutlineWidthAsText    ;
				TC_OColor.Value     = TMarker.ParamsMarker.OutlineColorAsText     ;
				TC_OPattern.Value   = TMarker.ParamsMarker.OutlinePatternAsText   ;
				TC_SmartSize.Value     = TMarker.ParamsMarker.SmartSizeAsText     ;
				// These model steps run only after all eleven values are loaded, so each one sees
				// the complete set of loaded values.
				TMarker.DoPatternChange        () ;
				TMarker.DoOPatternChange       () ;
				TMarker.DoSmartSizeFieldChange () ;
			}

			finally
			{
				Read_Leave();
			}
		}

		#endregion //ReadPage

		#region PreparePreview
		public override void PreparePreview( LorlaRel.RENNORIX.IGIS_Viewer _viewer )
		{
			TMarker.PreparePreview( _viewer );
		}
		#endregion //PreparePreview


		#region UpdatePreview
		/// <summary>
		/// Turns the preview off and leaves it off when the root layer is empty. Otherwise it
		/// copies the marker settings into the first layer and resolves their text values. It
		/// expects item 0 to be a DRAROVEL_Layer whose Params is a DRAROVEL_ParamsSectionVector;
		/// either cast otherwise yields null and the next use throws.
		/// </summary>
		public override void UpdatePreview(   )
		{
			Parent.Pb_Preview.Enabled = false      ;
			if ( Parent.TRootLayer.IsEmpty )
				return;

			Parent.Pb_Preview.Enabled = true  ;
			DRAROVEL_Layer _layer    = Parent.TRootLayer .Items[ 0 ] as DRAROVEL_Layer ;
			DRAROVEL_ParamsSectionVector _params;

			_params = _layer.Params as DRAROVEL_ParamsSectionVector;

			TMarker.SectionWrite(_params) ;

			// Blanks the label, chart and query settings of the preview layer after the marker
			// section is written.
			_params.Labels.Value = "" ;
			_params.Labels.Field = "" ;
			_params.Render.Chart = ""  ;
			_params.Chart.Values = ""  ;
			_params.Query        = ""  ;
			DRAROVEL_ParamsSection _params2 = _layer.Params;
			
			// A range from 0 to 1.7e+308, close to the largest double, keeps the layer within its
			// zoom and scale limits at any view.
			_params2.MinZoom  = 0           ;
			_params2.MaxZoom  = 1.7e+308   ;
			_params2.MinScale = 0           ;
			_params2.MaxScale = 1.7e+308   ;

			// Converts the text values back into the colour, size, width and angle used for
			// drawing. The two size calls pass the root layer as the viewer, with 480 and 180 as
			// their last arguments.
			_params.Marker.Color   = LorlaRel.RENNORIX.WinForms.__Global.normalize_color( _params.Marker.Color  , _params.Marker.ColorAsText  ) ;
			_params.Marker.OutlineColor = LorlaRel.RENNORIX.WinForms.__Global.normalize_color( _params.Marker.OutlineColor, _params.Marker.OutlineColorAsText) ;
			_params.Marker.Size = LorlaRel.RENNORIX.WinForms.__Global.normalize_size( Parent.TRootLayer as LorlaRel.RENNORIX.IGIS_Viewer, _params.Marker.Size, _params.Marker.SizeAsText, 480 ) ;
			_params.Marker.OutlineWidth  = LorlaRel.RENNORIX.WinForms.__Global.normalize_size( Parent.TRootLayer as LorlaRel.RENNORIX.IGIS_Viewer, _params.Marker.OutlineWidth , _params.Marker.OutlineWidthAsText , 180 ) ;
			_params.Marker.SymbolRotate = LorlaRel.RENNORIX.WinForms.__Global.normalize_angle( _params.Marker.SymbolRotate, _params.Marker.SymbolRotateAsText );
		}
		#endregion //UpdatePreview

		#region Event_PROC

		/// <summary>
		/// Runs whenever the model raises its callback.
		/// </summary>
		protected internal void cbHandler( object sender, DRAROVEL_ControlLegendCallbackEventArgs e )
		{

			if ( !fget_Closing() )
			{
				Write () ;
				UpdatePreview () ;
			}


			// Code 60 calls cbStyle_Change, code 100 updates both the symbol controls and the
			// outline controls, and code 130 updates only the outline controls. Any other code
			// only writes and refreshes the preview.
			switch ( e.Code )
			{
				case 60 :
					cbStyle_Change() ;
				break ;
				case 100 :
					cbPen_Change() ;
					cbBrush_Change() ;
				break ;
				case 130 :
					cbBrush_Change() ;
				break ;
			}
		}

		protected internal void cbStyle_Click( object sender, EventArgs e )
		{
			TMarker.DoPatternChange() ;
		}

		protected internal void cbSize_Click( object sender, EventArgs e )
		{
			TMarker.DoSmartSizeFieldChange() ;
		}

		protected internal void cbPen_Click( object sender, EventArgs e )
		{
			TMarker.DoControlChange( );
		}

		protected internal void cbOStyle_Click( object sender, EventArgs e )
		{
			TMarker.DoOPatternChange() ;
		}

		#endregion //EventProc

		public DRAROVEL_ControlLegendFormPageMarker( LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegendForm _parent )
			: base( _parent )
		{
		}

		/// <summary>
		/// The callback is connected before the controls are built. The three builders must run in
		/// this order because each one positions its block from the block above it.
		/// </summary>
		protected internal override void init()
		{
			base.init();
			SetCaption( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_MARKER ) );
			TMarker = Parent.MVC.Marker;
			TMarker.Callback = new DRAROVEL_ControlLegendCallbackEvent( cbHandler );
			InitializeComponent_SymbolBox();
			InitializeComponent_OutlineBox();
			InitializeComponent_Marker();
		}

		#region Enabled/Disabled
		internal void cbStyle_Change()
		{
		}

		/// <summary>
		/// Enables the symbol controls by checking symbol kind in priority order: font, CGM, SVG or
		/// line first, then picture, then a non-empty marker bitmap, then the default case. A
		/// picture symbol with a bitmap therefore takes the picture branch, which disables color
		/// and pattern but keeps rotation enabled.
		/// </summary>
		internal void cbPen_Change()
		{
			bool _isfont   , _iscgm, _issvg, _ispicture, _isline   ;
			DRAROVEL_SymbolAbstract _symbol  = TMarker.ParamsMarker.Symbol    ;
			_isfont    = ( _symbol is DRAROVEL_SymbolFont      ) ;
			_iscgm     = ( _symbol is DRAROVEL_SymbolCGM       ) ;
			_issvg     = ( _symbol is DRAROVEL_SymbolSVG       ) ;
			_ispicture = ( _symbol is DRAROVEL_SymbolPicture   ) ;
			_isline    = ( _symbol is DRAROVEL_SymbolLine      ||
												 _symbol is   DRAROVEL_SymbolLineEx     ) ;
			// The bitmap only matters when the symbol is none of the checked kinds.
			bool _bitmap = !DRAROVEL_Bitmap.IsNilOrEmpty(TMarker.ParamsMarker.Bitmap ) ; 
		
			if ( ( _isfont || _iscgm || _issvg ) || _isline )
			{	
				Lb_Color  .Enabled = true ;
				TC_Color  .Enabled = true ;
				Lb_Pattern.Enabled = false ;
				TC_Pattern.Enabled = false ;
				Lb_SymbolRotate.Enabled = true ;
				TC_SymbolRotate.Enabled = true ;
			}
			else
			if ( _ispicture )
			{
				Lb_Color  .Enabled = false ;
				TC_Color  .Enabled = false ;
				Lb_Pattern.Enabled = false ;
				TC_Pattern.Enabled = false  ;
				Lb_SymbolRotate.Enabled = true ;
				TC_SymbolRotate.Enabled = true ;
			}
			else
			if ( _bitmap )
			{
				Lb_Color  .Enabled = false ;
				TC_Color  .Enabled = false  ;
				Lb_Pattern.Enabled = true  ;
				TC_Pattern.Enabled = true  ;
				Lb_SymbolRotate.Enabled = false ;
				TC_SymbolRotate.Enabled = false ;
			}
			else
			{
				Lb_Color  .Enabled = true  ;
				TC_Color  .Enabled = true  ;
				Lb_Pattern.Enabled = true  ;
				TC_Pattern.Enabled = true  ;
				Lb_SymbolRotate.Enabled = false ;
				TC_SymbolRotate.Enabled = false ;
			}
		}

		/// <summary>
		/// Applies the same priority to the outline controls, testing OutlineBitmap instead. Font,
		/// CGM, SVG or line symbols leave only color enabled, and a picture disables everything. An
		/// outline bitmap enables everything except color, and the default case enables everything.
		/// </summary>
		internal void cbBrush_Change()
		{
			bool _isfont   , _iscgm, _issvg, _ispicture, _isline   ;
			DRAROVEL_SymbolAbstract _symbol = TMarker.ParamsMarker.Symbol    ;

			_isfont    = ( _symbol is DRAROVEL_SymbolFont      ) ;
			_iscgm     = ( _symbol is DRAROVEL_SymbolCGM       ) ;
			_issvg     = ( _symbol is DRAROVEL_SymbolSVG       ) ;
			_ispicture = ( _symbol is DRAROVEL_SymbolPicture   ) ;
			_isline    = ( _symbol is DRAROVEL_SymbolLine      ||
												 _symbol is   DRAROVEL_SymbolLineEx     ) ;
			bool _bitmap = !DRAROVEL_Bitmap.IsNilOrEmpty(TMarker.ParamsMarker.OutlineBitmap ) ; 

			if ( ( _isfont || _iscgm || _issvg ) || _isline )
			{
				Lb_OStyle.Enabled = false  ;
				TC_OStyle.Enabled = false  ;
				Lb_OColor.Enabled = true  ;
				TC_OColor.Enabled = true  ;
				Lb_OPattern.Enabled = false ;
				TC_OPattern.Enabled = false  ;
				Lb_OWidth.Enabled  = false ;
				TC_OWidth.Enabled  = false  ;
			}
			else
			if ( _ispicture )
			{
				Lb_OStyle.Enabled = false  ;
				TC_OStyle.Enabled = false  ;
				Lb_OColor.Enabled = false  ;
				TC_OColor.Enabled = false  ;
				Lb_OPattern.Enabled = false ;
				TC_OPattern.Enabled = false  ;
				Lb_OWidth.Enabled  = false ;
				TC_OWidth.Enabled  = false  ;
			}
			else
			if ( _bitmap )
			{
				Lb_OStyle.Enabled = true   ;
				TC_OStyle.Enabled = true   ;
				Lb_OColor.Enabled = false  ;
				TC_OColor.Enabled = false  ;
				Lb_OPattern.Enabled = true  ;
				TC_OPattern.Enabled = true   ;
				Lb_OWidth.Enabled  = true  ;
				TC_OWidth.Enabled  = true   ;
			}
			else
			{
				Lb_OStyle.Enabled = true   ;
				TC_OStyle.Enabled = true   ;
				Lb_OColor.Enabled = true   ;
				TC_OColor.Enabled = true   ;
				Lb_OPattern.Enabled = true  ;
				TC_OPattern.Enabled = true   ;
				Lb_OWidth.Enabled  = true  ;
				TC_OWidth.Enabled  = true   ;
			}
		}
#endregion //Enabled/Disabled


	}
}
#pragma warning restore 1591
