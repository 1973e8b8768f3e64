/*
 * Lays out the marker page of a legend form as three stacked blocks: a symbol group box at the
 * top, an outline group box below it, and an include-in-legend check box below that. Each builder
 * reads the parent's right-to-left setting and positions its controls through PlaceControl, using
 * offsets scaled by LocaleLength. The builders then attach combo box events to the page's click
 * and bitmap handlers. Each block's top is computed from the block above it, so the builders must
 * run in the order symbol, outline, marker, which is the order init uses. The TMarker field links
 * the page to the marker model.
 */
#pragma warning disable 1591
namespace Internal
{
	using System;
	using System.Windows.Forms;
	using LorlaRel.RENNORIX;
	using LorlaRel.RENNORIX.WinForms;
	using _Global = LorlaRel.RENNORIX.__Global;
	using __Global = LorlaRel.RENNORIX.WinForms.__Global;

	internal partial class DRAROVEL_ControlLegendFormPageMarker : Internal.DRAROVEL_ControlLegendFormPage
	{
	  #region PageContent

		/// <summary>
		/// Places the check box 8 scaled units below the outline group box, so GB_Outline must
		/// already exist and have its final height; if it is still null, this line throws a
		/// NullReferenceException.
		/// </summary>
		private void InitializeComponent_Marker()
		{
			RightToLeft _rtl = Parent.RightToLeft;

			Cb_Include = new System.Windows.Forms.CheckBox();
			Panel.Controls.Add( Cb_Include );
			Cb_Include.Top = GB_Outline.Top + GB_Outline.Height + base.LocaleLength( 8 );
			Cb_Include.Text = _Global._rsrc( _Global.GIS_RS_LEGEND_PRM_INCLUDEINLEGEND );
			// The preferred size is read after the localized caption is set, so its height fits
			// that text; PlaceControl then receives a left offset of 16 and a width of 182 scaled
			// units.
			Cb_Include.Size = Cb_Include.PreferredSize;
			__Global.PlaceControl( _rtl, null, Cb_Include, base.LocaleLength( 16 ), base.LocaleLength( 182 ) );
			// The anchor matches the side the layout starts from, so the control keeps its
			// distance from that edge when the panel is resized horizontally.
			if ( _rtl == RightToLeft.Yes )
				Cb_Include.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			else
				Cb_Include.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
		}

		/// <summary>
		/// Fills a three-column grid inside the symbol group box, with columns starting at 16, 136
		/// and 256 scaled units and each combo box 107 wide. Row one holds the style, color and
		/// pattern labels, row two their combo boxes, row three the size, rotation and smart-size
		/// labels, and row four their combo boxes.
		/// </summary>
		private void InitializeComponent_SymbolBox()
		{

			RightToLeft _rtl = Parent.RightToLeft;

			GB_Symbol = new System.Windows.Forms.GroupBox();
			Panel.Controls.Add( GB_Symbol );
			GB_Symbol.Top = base.LocaleLength( 4 );
			// This height is provisional and is overwritten at the end of the method with the
			// measured height of the content.
			GB_Symbol.Height = base.LocaleLength( 512 );
			__Global.PlaceControl( _rtl, null, GB_Symbol, base.LocaleLength( 8 ), base.LocaleLength( 380 ) );
			if ( _rtl == RightToLeft.Yes )
				GB_Symbol.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			else
				GB_Symbol.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
			GB_Symbol.Text = _Global._rsrc( _Global.GIS_RS_LEGEND_TAB_MARKER );

			Lb_Style = new System.Windows.Forms.Label();
			Lb_Color = new System.Windows.Forms.Label();
			Lb_Pattern = new System.Windows.Forms.Label();
			TC_Style = new DRAROVEL_SymbolComboBox();
			TC_Color = new DRAROVEL_ColorComboBox();
			TC_Pattern = new DRAROVEL_PatternComboBox();
			Lb_MaxSize = new System.Windows.Forms.Label();
			Lb_SymbolRotate = new System.Windows.Forms.Label();
			Lb_SmartSize = new System.Windows.Forms.Label();
			TC_MaxSize = new DRAROVEL_SizeComboBox();
			TC_SymbolRotate = new DRAROVEL_RotationComboBox();
			TC_SmartSize = new DRAROVEL_SizeComboBox();
			// GB_Symbol
			GB_Symbol.SuspendLayout();
			// All children are added while layout is suspended, so the parent does not relayout
			// once per child.
			GB_Symbol.Controls.Add( Lb_Style );
			GB_Symbol.Controls.Add( Lb_Color );
			GB_Symbol.Controls.Add( Lb_Pattern );
			GB_Symbol.Controls.Add( TC_Style );
			GB_Symbol.Controls.Add( TC_Color );
			GB_Symbol.Controls.Add( TC_Pattern );
			GB_Symbol.Controls.Add( Lb_MaxSize );
			GB_Symbol.Controls.Add( Lb_SymbolRotate );
			GB_Symbol.Controls.Add( Lb_SmartSize );
			GB_Symbol.Controls.Add( TC_MaxSize );
			GB_Symbol.Controls.Add( TC_SymbolRotate );
			GB_Symbol.Controls.Add( TC_SmartSize );
			// _top is the running vertical cursor inside the group box; it starts 24 scaled units
			// down to clear the group box caption.
			int _top = base.LocaleLength( 24 );


			// Lb_Style					
			Lb_Style.Top = _top;
			Lb_Style.Text = _Global._rsrc( _Global.GIS_RS_LEGEND_PRM_STYLE );
			Lb_Style.Size = Lb_Style.PreferredSize;
			__Global.PlaceControl( _rtl, null, Lb_Style, base.LocaleLength( 16 ), Lb_Style.Width );
			// Lb_Color					
			Lb_Color.Top = _top;
			Lb_Color.Text = _Global._rsrc( _Global.GIS_RS_LEGEND_PRM_COLOR );
			Lb_Color.Size = Lb_Color.PreferredSize;
			__Global.PlaceControl( _rtl, null, Lb_Color, base.LocaleLength( 136 ), Lb_Style.Width );
			// Lb_Pattern					
			Lb_Pattern.Top = _top;
			Lb_Pattern.Text = _Global._rsrc( _Global.GIS_RS_LEGEND_PRM_PATTERN );
			Lb_Pattern.Size = Lb_Pattern.PreferredSize;
			__Global.PlaceControl( _rtl, null, Lb_Pattern, base.LocaleLength( 256 ), Lb_Pattern.Width );

			// TC_Style				
			_top = _top + Lb_Style.Height + base.LocaleLength( 2 );
			// Row two sits 2 scaled units below the label row, measured from the style label's
			// height.
			TC_Style.Top = _top;
			__Global.PlaceControl( _rtl, null, TC_Style, base.LocaleLength( 16 ), base.LocaleLength( 107 ) );
			TC_Style.Fill( );
			// Style and pattern selections both go to cbStyle_Click, which calls
			// TMarker.DoPatternChange; the custom entry goes to cbUserFile_Click, and the item
			// images come from cbStyle_GetBitmap.
			TC_Style.SelectedIndexChanged += new EventHandler( cbStyle_Click );
			TC_Style.CustomEvent += new DRAROVEL_ComboBoxHelperCustomEvent( this.cbUserFile_Click );
			TC_Style.GetBitmapEvent += new DRAROVEL_ComboBoxHelperGetBitmapEvent( this.cbStyle_GetBitmap );
			// TC_Color
			TC_Color.Top = _top;
			__Global.PlaceControl( _rtl, null, TC_Color, base.LocaleLength( 136 ), base.LocaleLength( 107 ) );
			TC_Color.Fill( true, true ) ;			
			// Color, size, rotation and smart-size changes all go to cbPen_Click, which calls
			// TMarker.DoControlChange.
			TC_Color.SelectedIndexChanged += new EventHandler( cbPen_Click );
			TC_Color.CustomEvent += new DRAROVEL_ComboBoxHelperCustomEvent( cbCustomColor_Click );
			// TC_Pattern						
			TC_Pattern.Top = _top;
			__Global.PlaceControl( _rtl, null, TC_Pattern, base.LocaleLength( 256 ), base.LocaleLength( 107 ) );
			TC_Pattern.Fill( false );			
			TC_Pattern.SelectedIndexChanged += new EventHandler( cbStyle_Click );
			TC_Pattern.CustomEvent += new DRAROVEL_ComboBoxHelperCustomEvent( this.cbUserFile_Click );
			TC_Pattern.GetBitmapEvent += new DRAROVEL_ComboBoxHelperGetBitmapEvent( this.cbPattern_GetBitmap );

			// A 16-unit gap, measured from the pattern combo box's height, separates the first
			// pair of rows from the second.
			_top = _top + TC_Pattern.Height + base.LocaleLength( 16 );
			// Lb_MaxSize					
			Lb_MaxSize.Top = _top;
			Lb_MaxSize.Text = _Global._rsrc( _Global.GIS_RS_LEGEND_PRM_SIZE );
			Lb_MaxSize.Size = Lb_MaxSize.PreferredSize;
			__Global.PlaceControl( _rtl, null, Lb_MaxSize, base.LocaleLength( 16 ), Lb_MaxSize.Width );
			// Lb_SymbolRotate					
			Lb_SymbolRotate.Top = _top;
			Lb_SymbolRotate.Text = _Global._rsrc( _Global.GIS_RS_LEGEND_PRM_SYMBOLROTATE );
			Lb_SymbolRotate.Size = Lb_SymbolRotate.PreferredSize;
			__Global.PlaceControl( _rtl, null, Lb_SymbolRotate, base.LocaleLength( 136 ), Lb_SymbolRotate.Width );
			// Lb_SmartSize					
			Lb_SmartSize.Top = _top;
			Lb_SmartSize.Text = _Global._rsrc( _Global.GIS_RS_LEGEND_PRM_SMART_SIZE );
			Lb_SmartSize.Size = Lb_SmartSize.PreferredSize;
			__Global.PlaceControl( _rtl, null, Lb_SmartSize, base.LocaleLength( 256 ), Lb_SmartSize.Width );


			_top = _top + Lb_MaxSize.Height + base.LocaleLength( 2 );
			// TC_MaxSize					
			TC_MaxSize.Top = _top;
			__Global.PlaceControl( _rtl, null, TC_MaxSize, base.LocaleLength( 16 ), base.LocaleLength( 107 ) );
			TC_MaxSize.Fill( true, false, true, true ) ;
			TC_MaxSize.SelectedIndexChanged += new EventHandler( cbPen_Click );
			TC_MaxSize.CustomEvent += new DRAROVEL_ComboBoxHelperCustomEvent( this.cbCustomSize_Click );
			// TC_SymbolRotate			
			TC_SymbolRotate.Top = _top;
			__Global.PlaceControl( _rtl, null, TC_SymbolRotate, base.LocaleLength( 136 ), base.LocaleLength( 107 ) );
			TC_SymbolRotate.Fill( true );
			TC_SymbolRotate.SelectedIndexChanged += new EventHandler( cbPen_Click );
			TC_SymbolRotate.CustomEvent += new DRAROVEL_ComboBoxHelperCustomEvent( this.cbCustomRotate_Click );
			// TC_SmartSize
			TC_SmartSize.Top = _top;
			__Global.PlaceControl( _rtl, null, TC_SmartSize, base.LocaleLength( 256 ), base.LocaleLength( 107 ) );
			// Smart size is filled differently from max size; the meaning of the flags depends on
			// DRAROVEL_SizeComboBox.
			TC_SmartSize.Fill( false, false, true, false );
			// Smart-size changes also go to cbPen_Click, which calls DoControlChange rather than
			// DoSmartSizeFieldChange.
			TC_SmartSize.SelectedIndexChanged += new EventHandler( cbPen_Click );
			TC_SmartSize.CustomEvent += new DRAROVEL_ComboBoxHelperCustomEvent( this.cbCustomSize_Click );
			// Passing false resumes layout logic without forcing an immediate layout pass.
			GB_Symbol.ResumeLayout( false );
			// The final height is the bottom of the last combo row plus a 16-unit margin. For
			// example, with an unscaled LocaleLength, labels 13 high and combo boxes 21 high, the
			// cursor goes 24, then 39, then 76, then 91, and ends at 128.
			_top = _top + TC_SymbolRotate.Height + base.LocaleLength( 16 );
			// InitializeComponent_OutlineBox reads this height to place its own group box, so this
			// method must run first.
			GB_Symbol.Height = _top;
		}

		/// <summary>
		/// Builds the outline group box with the same column grid as the symbol box: style, color
		/// and pattern in two rows, then a width label and combo box in the first column only.
		/// </summary>
		private void InitializeComponent_OutlineBox()
		{
			RightToLeft _rtl = Parent.RightToLeft;

			GB_Outline = new System.Windows.Forms.GroupBox();
			Panel.Controls.Add( GB_Outline );
			// Placed 8 scaled units below the symbol group box, so it depends on that box's final
			// height.
			GB_Outline.Top = GB_Symbol.Top + GB_Symbol.Height + base.LocaleLength( 8 );
			GB_Outline.Height = base.LocaleLength( 512 );
			__Global.PlaceControl( _rtl, null, GB_Outline, base.LocaleLength( 8 ), base.LocaleLength( 380 ) );
			if ( _rtl == RightToLeft.Yes )
				GB_Outline.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			else
				GB_Outline.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
			GB_Outline.Text = _Global._rsrc( _Global.GIS_RS_LEGEND_TAB_OUTLINE );

			Lb_OStyle = new System.Windows.Forms.Label();
			Lb_OColor = new System.Windows.Forms.Label();
			Lb_OPattern = new System.Windows.Forms.Label();
			TC_OStyle = new DRAROVEL_PenStyleComboBox();
			TC_OColor = new DRAROVEL_ColorComboBox();
			TC_OPattern = new DRAROVEL_PatternComboBox();
			Lb_OWidth = new System.Windows.Forms.Label();
			TC_OWidth = new DRAROVEL_SizeComboBox();

			GB_Outline.SuspendLayout();

			GB_Outline.Controls.Add( Lb_OStyle );
			GB_Outline.Controls.Add( Lb_OColor );
			GB_Outline.Controls.Add( Lb_OPattern );
			GB_Outline.Controls.Add( TC_OStyle );
			GB_Outline.Controls.Add( TC_OColor );
			GB_Outline.Controls.Add( TC_OPattern );
			GB_Outline.Controls.Add( Lb_OWidth );
			GB_Outline.Controls.Add( TC_OWidth );
			int _top = base.LocaleLength( 24 );


			// Lb_OStyle					
			Lb_OStyle.Top = _top;
			Lb_OStyle.Text = _Global._rsrc( _Global.GIS_RS_LEGEND_PRM_STYLE );
			Lb_OStyle.Size = Lb_OStyle.PreferredSize;
			__Global.PlaceControl( _rtl, null, Lb_OStyle, base.LocaleLength( 16 ), Lb_OStyle.Width );
			// Lb_OColor					
			Lb_OColor.Top = _top;
			Lb_OColor.Text = _Global._rsrc( _Global.GIS_RS_LEGEND_PRM_COLOR );
			Lb_OColor.Size = Lb_OColor.PreferredSize;
			__Global.PlaceControl( _rtl, null, Lb_OColor, base.LocaleLength( 136 ), Lb_OColor.Width );
			// Lb_OPattern					
			Lb_OPattern.Top = _top;
			Lb_OPattern.Text = _Global._rsrc( _Global.GIS_RS_LEGEND_PRM_PATTERN );
			Lb_OPattern.Size = Lb_OPattern.PreferredSize;
			__Global.PlaceControl( _rtl, null, Lb_OPattern, base.LocaleLength( 256 ), Lb_OPattern.Width );

			// TC_OStyle				
			_top = _top + Lb_OStyle.Height + base.LocaleLength( 2 );
			TC_OStyle.Top = _top;
			__Global.PlaceControl( _rtl, null, TC_OStyle, base.LocaleLength( 16 ), base.LocaleLength( 107 ) );
			TC_OStyle.Fill( false ) ;
			// Outline style and outline pattern changes both go to cbOStyle_Click, which calls
			// TMarker.DoOPatternChange.
			TC_OStyle.SelectedIndexChanged += new EventHandler( cbOStyle_Click );
			TC_OStyle.CustomEvent += new DRAROVEL_ComboBoxHelperCustomEvent( this.cbUserFile_Click );
			TC_OStyle.GetBitmapEvent += new DRAROVEL_ComboBoxHelperGetBitmapEvent( this.cbOStyle_GetBitmap );
			// TC_OColor
			TC_OColor.Top = _top;
			__Global.PlaceControl( _rtl, null, TC_OColor, base.LocaleLength( 136 ), base.LocaleLength( 107 ) );
			TC_OColor.Fill( true, true ) ;
			TC_OColor.SelectedIndexChanged += new EventHandler( cbPen_Click );
			TC_OColor.CustomEvent += new DRAROVEL_ComboBoxHelperCustomEvent( cbCustomColor_Click );
			// TC_OPattern						
			TC_OPattern.Top = _top;
			__Global.PlaceControl( _rtl, null, TC_OPattern, base.LocaleLength( 256 ), base.LocaleLength( 107 ) );
			TC_OPattern.Fill( false );
			TC_OPattern.SelectedIndexChanged += new EventHandler( cbOStyle_Click );
			TC_OPattern.CustomEvent += new DRAROVEL_ComboBoxHelperCustomEvent( cbUserFile_Click );
			TC_OPattern.GetBitmapEvent += new DRAROVEL_ComboBoxHelperGetBitmapEvent( cbOPattern_GetBitmap );

			// Leaves a 16-unit gap below the pattern row before the width label.
			_top = _top + TC_OPattern.Height + base.LocaleLength( 16 );
			// Lb_OWidth					
			Lb_OWidth.Top = _top;
			Lb_OWidth.Text = _Global._rsrc( _Global.GIS_RS_LEGEND_PRM_WIDTH );
			Lb_OWidth.Size = Lb_OWidth.PreferredSize;
			__Global.PlaceControl( _rtl, null, Lb_OWidth, base.LocaleLength( 16 ), Lb_OWidth.Width );

			_top = _top + Lb_OWidth.Height + base.LocaleLength( 2 );
			// TC_OWidth					
			TC_OWidth.Top = _top;
			__Global.PlaceControl( _rtl, null, TC_OWidth, base.LocaleLength( 16 ), base.LocaleLength( 107 ) );
			// Width is filled with a different flag set from TC_MaxSize; the meaning of the flags
			// lies in DRAROVEL_SizeComboBox.
			TC_OWidth.Fill( false, true, true, true );
			TC_OWidth.SelectedIndexChanged += new EventHandler( cbPen_Click );
			TC_OWidth.CustomEvent += new DRAROVEL_ComboBoxHelperCustomEvent( cbCustomSize_Click );
			GB_Outline.ResumeLayout( false );
			// The final height is the bottom of the width combo box plus a 16-unit margin;
			// InitializeComponent_Marker places the check box from it.
			_top = _top + TC_OWidth.Height + base.LocaleLength( 16 );
			GB_Outline.Height = _top;
		}

	  #endregion //PageContent

		/// <summary>
		/// The marker model is assigned from Parent.MVC.Marker in init. Read and Write copy values
		/// between the controls and its ParamsMarker, and the combo box handlers call its Do
		/// methods.
		/// </summary>
		internal LorlaRel.RENNORIX.DRAROVEL_ControlLegendFormMVC_Marker TMarker ;
		private System.Windows.Forms.CheckBox Cb_Include;
		private System.Windows.Forms.GroupBox GB_Symbol;
		private System.Windows.Forms.GroupBox GB_Outline;
		private System.Windows.Forms.Label Lb_Style;
		private DRAROVEL_SymbolComboBox TC_Style;
		private System.Windows.Forms.Label Lb_Color;
		private DRAROVEL_ColorComboBox TC_Color;
		private System.Windows.Forms.Label Lb_Pattern;
		private DRAROVEL_PatternComboBox TC_Pattern;
		private System.Windows.Forms.Label Lb_MaxSize;
		private DRAROVEL_SizeComboBox TC_MaxSize;
		private System.Windows.Forms.Label Lb_SymbolRotate;
		private DRAROVEL_RotationComboBox TC_SymbolRotate;
		private System.Windows.Forms.Label Lb_SmartSize;
		private DRAROVEL_SizeComboBox TC_SmartSize;
		private System.Windows.Forms.Label Lb_OStyle;
		private DRAROVEL_PenStyleComboBox TC_OStyle;
		private System.Windows.Forms.Label Lb_OColor;
		private DRAROVEL_ColorComboBox TC_OColor;
		private System.Windows.Forms.Label Lb_OPattern;
		private DRAROVEL_PatternComboBox TC_OPattern;
		private System.Windows.Forms.Label Lb_OWidth;
		private DRAROVEL_SizeComboBox TC_OWidth;

		/// <summary>
		/// Forwards the model's answer. TMarker is assigned in init, so the page must be
		/// initialised before this is called.
		/// </summary>
		protected internal override bool fget_HasPreview()
		{
			bool val = TMarker.HasPreview;
			return val;
		}

	}
}
#pragma warning restore 1591
