/*
 * A combo box whose items are drawn as previews of predefined line symbols, rendered by an
 * off-screen bitmap viewer. The constructor wires the helper's value and render events, creates
 * the symbol list and viewer, and builds a layer with one shape. Fill then creates one item per
 * symbol of the kind chosen with TypeSet. doRender draws each item by applying the symbol to that
 * shape, framing part of it and copying the viewer's bitmap into the item rectangle. The viewer,
 * layer and last-filled size are shared by these steps.
 */
namespace Internal
{
	using System;
	using System.Windows.Forms;
	using System.Drawing;
	using System.ComponentModel;
	using System.Runtime.CompilerServices;

	using LorlaRel.RENNORIX ;
	using LorlaRel.RENNORIX.WinForms ;
	using LorlaRel.RTL;

	[System.ComponentModel.ToolboxItem(false)
	]
	internal class nEf
		: System.Windows.Forms.ComboBox
	{
		private TGIS_ComboBoxHelper m_helper ;
		private TGIS_PredefinedLineSymbolList    m_symbols ;
		private TGIS_ViewerBmp   m_viewer       ;
		/// <summary>
		/// m_width and m_height hold the size Fill last built for; they start at 0, so the first
		/// Fill with a non-zero size always runs.
		/// </summary>
		private Int32            m_width        ;
		private Int32            m_height       ;
		private TGIS_LayerVector m_layer        ;
		private jEg              TypeSymbol     ;

		internal void prepareLayer()
		{
			// demo layer
			m_viewer.RestrictedDrag = false        ;
			m_layer = new TGIS_LayerVector()       ;
			m_layer.Name = "Symbol"                ;

			m_layer.Open()                         ;

			TGIS_Shape t_shp ;

			// A single horizontal arc from x -5 to x 5; the extents chosen in doRender frame its
			// left end, its whole length or its right end.
			t_shp = m_layer.CreateShape(TGIS_ShapeType.Arc, TGIS_DimensionType.XY ) ;
			t_shp.AddPart() ;
			t_shp.AddPoint(LorlaRel.RENNORIX.__Global.GisPoint(-5.0,0.0));
			t_shp.AddPoint(LorlaRel.RENNORIX.__Global.GisPoint( 5.0,0.0));


			m_viewer.Add( m_layer ) ;
			m_viewer.RecalcExtent() ;
			m_viewer.FullExtent()   ;
		}

		internal string doValue(Object _sender,
							 TGIS_ComboBoxHelperValueEventArgs _e)
		{
			return TGIS_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 'C', TGIS_ComboBoxHelperPosition.Bottom, _e.Value, _e.Value);
		}

		internal void doRender(Object _sender,
							  TGIS_ComboBoxHelperRenderEventArgs _e)
		{
			string symbolStr        ;
			TGIS_Extent extent      ;
			Color color        ;
			Int32 index        ;
			TGIS_Extent emptyExtent      ;

			emptyExtent = new TGIS_Extent();
			extent = emptyExtent;
			index = LorlaRel.RTL.__Global.StrToInt(_e.Value);


			switch (TypeGet())
			{
				case jEg.StartPoint:
					// Index 0 yields just "&"; other indexes prepare the symbol with the index at
					// the start position and 1 at the line position.
					if( index == 0 )
						 symbolStr = new string('&',1) ;
					else
						symbolStr = "&" + m_symbols.PrepareSymbol(index,1,0) ;

					m_layer.Params.Line.Symbol = LorlaRel.RENNORIX.__Global.SymbolList().Prepare(symbolStr);
					// x from -6 to -2.5 frames the left end of the arc at -5; the y range of 0.002
					// is centred on the arc.
					extent = LorlaRel.RENNORIX.__Global.GisExtent( -6, -0.001, -2.5, 0.001 ) ;
					break;
				case jEg.Line:

					symbolStr = "&" + m_symbols.PrepareSymbol(0,index,0) ;

					m_layer.Params.Line.Symbol = LorlaRel.RENNORIX.__Global.SymbolList().Prepare(symbolStr);

					extent = LorlaRel.RENNORIX.__Global.GisExtent(-5.5,-0.001   ,  5.5,  0.001) ;
					break;
				case jEg.EndPoint:
					if( index == 0 )
						 symbolStr = new string('&',1) ;
					else
						symbolStr = "&" + m_symbols.PrepareSymbol(0,1,index) ;

					m_layer.Params.Line.Symbol = LorlaRel.RENNORIX.__Global.SymbolList().Prepare(symbolStr);
					extent = LorlaRel.RENNORIX.__Global.GisExtent(  2.5, -0.001,     8,  0.001)   ;
					break;
			}

			m_viewer.VisibleExtent = extent ;

			// When the lowest bit of the state is set, the background is the system highlight
			// colour, otherwise the combo's BackColor; the alpha is carried into TGIS_Color.
			if( (1 & (int)_e.State) != 0)
				color = SystemColors.Highlight ;
			else
				color = this.BackColor ;

			m_viewer.Color = TGIS_Color.FromARGB(color.A,color.R,color.G,color.B);

			m_viewer.Draw() ;

			_e.Graphics.DrawImage(m_viewer.Bitmap as System.Drawing.Bitmap, _e.Bounds.X, _e.Bounds.Y) ;

		}
		#region Constructors
		public nEf()
			: base()
		{
			m_helper = new TGIS_ComboBoxHelper(this,"",0,null) ;
			m_helper.ValueEvent  += new TGIS_ComboBoxHelperValueEvent (doValue) ;
			m_helper.RenderEvent += new TGIS_ComboBoxHelperRenderEvent(doRender) ;

			m_symbols = new TGIS_PredefinedLineSymbolList() ;
			m_viewer = new TGIS_ViewerBmp()       ;
			m_viewer.Color = TGIS_Color.None  ;

			TypeSymbol = jEg.Line     ;
			m_width = 0 ;
			m_height = 0 ;

			// prepareLayer uses m_viewer, so it has to run after the viewer is created above.
			prepareLayer();
		}
		#endregion Constructors
		#region Properties
		public void Fill()
		{
			// Fill rebuilds only when the width or item height differs from the last build;
			// otherwise it returns at once, whatever TypeSet has changed since.
			if( ( m_width == this.Width ) && ( m_height == this.ItemHeight ) )
				return ;

			m_width = this.Width      ;
			m_height = this.ItemHeight ;

			m_viewer.SetSize( m_width, m_height ) ;

			Int32 IndexNr ;
			IndexNr = this.SelectedIndex;
			// A SelectedIndex of -1 (nothing selected) is restored as 0 after the rebuild.
			if( IndexNr < 0 )
				IndexNr = 0;

			Int32 Count = 0;
			switch( TypeGet() )
			{
				case jEg.StartPoint :
					Count = m_symbols.StartCount ;
					break ;
				case jEg.Line :
					Count = m_symbols.LineCount ;
					break ;
				case jEg.EndPoint :
					Count = m_symbols.EndCount ;
					break ;
			}

			this.BeginUpdate() ;
			this.Items.Clear() ;

			// i only counts Count iterations; the value passed is Items.Count read at each call,
			// which is 0 for the first call after Items.Clear.
			for (Int32 i = Count; i-- > 0; )
			{
				m_helper.SetItem(TGIS_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 'C', TGIS_ComboBoxHelperPosition.Bottom, LorlaRel.RTL.__Global.IntToStr(this.Items.Count), LorlaRel.RTL.__Global.IntToStr(this.Items.Count)));
			}

			this.EndUpdate() ;

			this.SelectedIndex = IndexNr ;
		}

		public String PrepareSymbol(Int32 _startPointIndex ,
							  Int32 _lineIndex       ,
							  Int32 _endPointIndex)
		{
			return  m_symbols.PrepareSymbol(_startPointIndex, _lineIndex, _endPointIndex );
		}
		#endregion Properties
		#region getter/setter
[SpecialName]
public jEg TypeGet()
{
   return TypeSymbol;
}

[SpecialName]
public void TypeSet(jEg _value)
{
	TypeSymbol = _value;
}
#endregion getter/setter
	}
}
