using System;
using System.Linq;
using System.Windows.Forms;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.PVL;
using LorlaRel.RENNORIX.WinForms;
using LorlaRel.RTL;


namespace Internal
{
	#if !LEVEL_RELEASE
	/// <summary>
	/// Internal. Default Legend setting ControlPanel.
	/// </summary>
	[System.ComponentModel.ToolboxItem(false)]
	internal class ControlLegendPanel : Panel
	{
#region externally published properties
		/// <summary>
		/// Panel for user DRAROVEL_ControlLegend.DefaultPage properties.
		/// </summary>
		internal Panel pnlDefault;

		/// <summary>
		/// Default page panel.
		/// </summary>
		public Panel DefaultPage
		{
			get { return pnlDefault; }
		}

		/// <summary>
		/// Name of the panel item.
		/// </summary>
		public string ItemName
		{
			get { return lname; }
			set { lname = value; }
		}

		/// <summary>
		/// True if the panel has a preview.
		/// </summary>
		public bool HasPreview
		{
			get { return fget_HasPreview(); }
		}
#endregion
#region fields
		internal int       lforrow      ;
		internal int       llefbot      ;
		internal int       lcontrolcount;
		internal string    lname        ;
		protected internal LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegendForm parentcontrol ;
#endregion
#region protected methods internal
		protected internal virtual bool fget_HasPreview()
		{
			return false;
		}

		protected internal virtual void init()
		{ }

		protected internal void incControlCount()
		{
			lcontrolcount++;
		}

		protected internal void decControlCount()
		{
			lcontrolcount--;
		}

		protected internal bool countControls() 
		{
			return lcontrolcount > 0;
		}

		protected internal int scaleUsingPixelsPerInch(int _val) 
		{
			return parentcontrol.s_(_val);
		}

		protected internal string comboBoxHelperCustomWithFieldFactor( Object _sender, DRAROVEL_ComboBoxHelperCustomEventArgs _e ) 
		{
			string result = "";

			if ( _e.Value == "FIELD" )
			{
				using ( LorlaRel.RENNORIX.PVL.DRAROVEL_ControlFieldFactor frm = new LorlaRel.RENNORIX.PVL.DRAROVEL_ControlFieldFactor( this ) )
				{
					frm.FillFields( parentcontrol.layer.FieldNames );
					frm.FillUnits( DRAROVEL_FieldFactorUnitsType.Size );
					frm.Execute(
						parentcontrol.viewer,
						(_modal_result) => {
							if (_modal_result != DRAROVEL_PvlModalResult.OK)
								return;
							result = LorlaRel.RENNORIX.__Global.ConstructNumberAsText( frm.cmbFields.Text, frm.spnFactor.Text, frm.cmbUnits.Text);
						}
					);
				}
			}
			else if ( _e.Value == "CUSTOM" )
			{
				DRAROVEL_ControlSizeForm dlg = new DRAROVEL_ControlSizeForm( this );
				dlg.FillUnits( false );
				dlg.Execute(
					parentcontrol.viewer,
					(_modal_result) => {
						if (_modal_result != DRAROVEL_PvlModalResult.OK)
							return;

						if ( dlg.isRotation )
							result = "ANGLE:" + dlg.spnFactor.Text + " " + dlg.cmbUnits.Text;
						else
							result = "SIZE:" + dlg.spnFactor.Text + " " + dlg.cmbUnits.Text;
					}
				);
			}
			return result;
		}

		protected internal string comboBoxHelperCustomWithSize( Object _sender, DRAROVEL_ComboBoxHelperCustomEventArgs _e ) 
		{
			string result = "";

			if ( _e.Value == "FIELD" )
			{
				using ( LorlaRel.RENNORIX.PVL.DRAROVEL_ControlFieldFactor frm = new LorlaRel.RENNORIX.PVL.DRAROVEL_ControlFieldFactor( this ) )
				{
					frm.FillFields( parentcontrol.layer.FieldNames );
					frm.FillUnits( DRAROVEL_FieldFactorUnitsType.Measure );
					frm.Execute(
						parentcontrol.viewer,
						(_modal_result) => {
							if (_modal_result != DRAROVEL_PvlModalResult.OK)
								return;
							result = LorlaRel.RENNORIX.__Global.ConstructNumberAsText( frm.cmbFields.Text, frm.spnFactor.Text, frm.cmbUnits.Text);
						}
					);
				}
			}
			else if ( _e.Value == "CUSTOM" )
			{
				DRAROVEL_ControlSizeForm dlg = new DRAROVEL_ControlSizeForm( this );
				dlg.FillRealWorldUnits();
				dlg.Execute(
					parentcontrol.viewer,
					(_modal_result) => {
						if (_modal_result != DRAROVEL_PvlModalResult.OK)
							return;

						if ( dlg.isRotation )
							result = "ANGLE:" + dlg.spnFactor.Text + " " + dlg.cmbUnits.Text;
						else
							result = "SIZE:" + dlg.spnFactor.Text + " " + dlg.cmbUnits.Text;
					});
			}
			return result;
		}

		protected internal string comboBoxHelperCustomWithRotation( Object _sender, DRAROVEL_ComboBoxHelperCustomEventArgs _e ) 
		{
			string result = "";

			if ( _e.Value == "FIELD" )
			{
				using ( LorlaRel.RENNORIX.PVL.DRAROVEL_ControlFieldFactor frm = new LorlaRel.RENNORIX.PVL.DRAROVEL_ControlFieldFactor( this ) )
				{
					frm.FillFields( parentcontrol.layer.FieldNames );
					frm.FillUnits( DRAROVEL_FieldFactorUnitsType.Angular );

					frm.Execute(
						parentcontrol.viewer,
						(_modal_result) => {
							if (_modal_result != DRAROVEL_PvlModalResult.OK)
								return;
							result = LorlaRel.RENNORIX.__Global.ConstructNumberAsText( frm.cmbFields.Text, frm.spnFactor.Text, frm.cmbUnits.Text);
						}
					);
				}
			}
			else if ( _e.Value == "CUSTOM" )
			{
				DRAROVEL_ControlSizeForm dlg = new DRAROVEL_ControlSizeForm( this );
				dlg.FillUnits( true );
				dlg.Execute(
					parentcontrol.viewer,
					(_modal_result) => {
						if (_modal_result != DRAROVEL_PvlModalResult.OK)
							return;

						if ( dlg.isRotation )
							result = "ANGLE:" + dlg.spnFactor.Text + " " + dlg.cmbUnits.Text;
						else
							result = "SIZE:" + dlg.spnFactor.Text + " " + dlg.cmbUnits.Text;
					}
				);
			}

			return result;
		}

		protected internal string comboBoxHelperCustomWithOutlineStyle( Object _sender, DRAROVEL_ComboBoxHelperCustomEventArgs _e ) 
		{
			string result = "";
			string type = null;
			string val = null;
			string sdum = null;

			if ( _e.Value == "SYMBOL" )
			{
				DRAROVEL_ControlLegendSYM frms = new DRAROVEL_ControlLegendSYM( this );
				frms.Execute(
					"",
					parentcontrol.viewer,
					(_modal_result) => {
						if (_modal_result != DRAROVEL_PvlModalResult.OK)
							return;
						if ( frms.Symbol != null) 
							result = LorlaRel.RENNORIX.__Global.ConstructParamAsText( "SYMBOL", frms.Symbol.Name, "") ;
					}
				);
			}
			else if ( _e.Value == "TEXTURE" )
			{
				DRAROVEL_ControlLegendBMP frmb = new DRAROVEL_ControlLegendBMP( this );
				frmb.Execute(
					"",
					parentcontrol.viewer,
					(_modal_result) => {
						if (_modal_result != DRAROVEL_PvlModalResult.OK)
							return;
						result = LorlaRel.RENNORIX.__Global.ConstructParamAsText( "TEXTURE", frmb.Bitmap.Path, "");
					}
				);
			}
			else if ( _e.Value == "CODE" )
			{
				using ( LorlaRel.RENNORIX.WinForms.DRAROVEL_LineSymbolEditor dlg = new LorlaRel.RENNORIX.WinForms.DRAROVEL_LineSymbolEditor(true) )
				{
					string symbol;
					LorlaRel.RENNORIX.__Global.SplitParamAsText( ((DRAROVEL_PenStyleComboBox)_sender).Value, ref type, ref val, ref sdum ) ;

					if ( type == "CODE" ) symbol = val ;
					else symbol = "" ;

					if ( dlg.Execute(symbol, parentcontrol.viewer) == DialogResult.OK )
						result = LorlaRel.RENNORIX.__Global.ConstructParamAsText( "CODE", dlg.Symbol, "");
				}					
			}
			else if ( _e.Value == "FIELD" )
			{
				using ( LorlaRel.RENNORIX.PVL.DRAROVEL_ControlFieldFactor frm = new LorlaRel.RENNORIX.PVL.DRAROVEL_ControlFieldFactor( this ) )
				{
					frm.FillFields( parentcontrol.layer.FieldNames );
					frm.FillUnits( DRAROVEL_FieldFactorUnitsType.NoScale );
					frm.Execute(
						parentcontrol.viewer,
						(_modal_result) => {
							if (_modal_result != DRAROVEL_PvlModalResult.OK)
								return;
							result = LorlaRel.RENNORIX.__Global.ConstructParamAsText( "FIELD", frm.cmbFields.Text, "");
						}
					);
				}
			}
			return result;
		}

		protected internal string comboBoxHelperCustomWithColor( Object _sender, DRAROVEL_ComboBoxHelperCustomEventArgs _e ) 
		{
			string result = "";

			if ( _e.Value == "FIELD" )
			{	
				using ( LorlaRel.RENNORIX.PVL.DRAROVEL_ControlFieldFactor frm = new LorlaRel.RENNORIX.PVL.DRAROVEL_ControlFieldFactor(this) )
				{
					frm.FillFields( parentcontrol.layer.FieldNames );
					frm.FillUnits( DRAROVEL_FieldFactorUnitsType.NoScale );
					frm.Execute(
						parentcontrol.viewer,
						(_modal_result) => {
							if (_modal_result != DRAROVEL_PvlModalResult.OK)
								return;
							 result = LorlaRel.RENNORIX.__Global.ConstructParamAsText( "FIELD", frm.cmbFields.Text, "");
						}
					);
				}
			}
			else if ( _e.Value == "CUSTOM" )
			{
				using ( DRAROVEL_ColorDialog dlg = new DRAROVEL_ColorDialog() )
				{
					DRAROVEL_Color color;
					if ( _sender is DRAROVEL_ColorComboBox )
						color = LorlaRel.RENNORIX.WinForms.__Global.convert_color( ((DRAROVEL_ColorComboBox)_sender).Value );
					else
						color = DRAROVEL_Color.White;

					if ( dlg.Execute( color, parentcontrol.viewer ) == System.Windows.Forms.DialogResult.OK )
					{
						String scolor = "ARGB";
						result = LorlaRel.RENNORIX.__Global.ConstructParamAsText( scolor, LorlaRel.RTL.__Global.IntToHex((int)(dlg.AlphaColor.ARGB),2), "");
					}
				}
			}

			return result;
		}

		protected internal DRAROVEL_Bitmap comboBoxHelperGetBitmapWithTexture( Object _sender, DRAROVEL_ComboBoxHelperGetBitmapEventArgs _e )
		{
			using ( DRAROVEL_ViewerBmp bmp = new DRAROVEL_ViewerBmp( _e.Width, _e.Height ) )
			{
                System.Drawing.Graphics gr = CreateGraphics();
				bmp.CustomPPI = (int)LorlaRel.RTL.__Global.RoundS( gr.DpiX );
				gr.Dispose();

				bmp.Color = DRAROVEL_Color.None;

				DRAROVEL_LayerVector vlayer = new DRAROVEL_LayerVector();
				bmp.Add( vlayer );
				DRAROVEL_Shape shp = vlayer.CreateShape( DRAROVEL_ShapeType.Polygon );
				shp.Lock( DRAROVEL_Lock.Extent );
				shp.AddPart();
				shp.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint( -_e.Width / 2.0, -_e.Height / 2.0 + 1 ) );
				shp.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint( -_e.Width / 2.0, _e.Height / 2.0 ) );
				shp.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint( _e.Width / 2.0, _e.Height / 2.0 ) );
				shp.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint( _e.Width / 2.0, -_e.Height / 2.0 + 1 ) );
				shp.Unlock();
				shp.Params.Area.OutlineWidth = 0;
				shp.Params.Area.PatternAsText = _e.Value;
				shp.Params.Area.SymbolGap = 0;
				shp.Params.Area.SymbolSize = -_e.Height;
				if ( shp.Params.Area.Symbol != null )
				{
					if ( shp.Params.Area.Symbol is DRAROVEL_SymbolFont )
						shp.Params.Area.SymbolSize = -( _e.Height * 3 ) / 4;
					else
						shp.Params.Area.SymbolSize = (int)LorlaRel.RTL.__Global.RoundS( (double)(-_e.Height * shp.Params.Area.Symbol.Width) /
											   (double)shp.Params.Area.Symbol.Height );
				}
				shp.Params.Area.Color = LorlaRel.RTL.__Global.GISColor(_e.ForeColor);

				if ( ( ( ( ( shp.Params.Area.Pattern == DRAROVEL_BrushStyle.Clear )
					||
					( shp.Params.Area.Pattern == DRAROVEL_BrushStyle.Solid )
				  )
				  &&
				  DRAROVEL_Bitmap.IsNilOrEmpty( shp.Params.Area.Bitmap )
				)
				  &&
				  ( shp.Params.Area.Symbol == null )
				) )
				{
					DRAROVEL_Shape shpLabel = vlayer.CreateShape( DRAROVEL_ShapeType.Point );
					shpLabel.Lock( DRAROVEL_Lock.Extent );
					shpLabel.AddPart();
					shpLabel.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint( 0, 0 ) );
					shpLabel.Unlock();

					if ( shp.Params.Area.Pattern == DRAROVEL_BrushStyle.Clear )
						shpLabel.Params.Labels.Value = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_BRUSH_TRANSPARENT );
					else
					{
						shp.Params.Area.OutlineWidth = 1;
						shp.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
						shpLabel.Params.Labels.Value = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_BRUSH_SOLID );
					}

					shpLabel.Params.Labels.Position = DRAROVEL_LabelPosition.MiddleCenter;
					shpLabel.Params.Labels.FontName = _e.Font.Name;
					shpLabel.Params.Labels.FontSize = DRAROVEL_ParamsLabelFont.PtToFontSize( (int)LorlaRel.RTL.__Global.RoundS( _e.Font.Size ) );
					shpLabel.Params.Labels.Color = LorlaRel.RTL.__Global.GISColor(_e.ForeColor);
					shpLabel.Params.Labels.FontColor = LorlaRel.RTL.__Global.GISColor(_e.ForeColor);
					shpLabel.Params.Marker.Size = 0;
				}

				bmp.FullExtent();
				bmp.Draw();
				(bmp.Bitmap  as System.Drawing.Bitmap).MakeTransparent() ;
				DRAROVEL_Bitmap result = new DRAROVEL_Bitmap();
				result.LoadFromBitmap( bmp.Bitmap, _e.Value );
				return result;
			}
		}

		protected internal DRAROVEL_Bitmap comboBoxHelperGetBitmapWithLine( Object _sender, DRAROVEL_ComboBoxHelperGetBitmapEventArgs _e )
		{
			using ( DRAROVEL_ViewerBmp bmp = new DRAROVEL_ViewerBmp( _e.Width, _e.Height ) )
			{
                System.Drawing.Graphics gr = CreateGraphics();
				bmp.CustomPPI = (int)LorlaRel.RTL.__Global.RoundS( gr.DpiX );
				gr.Dispose();

				bmp.Color = DRAROVEL_Color.None;

				DRAROVEL_LayerVector vlayer = new DRAROVEL_LayerVector();
				bmp.Add( vlayer );

				DRAROVEL_Shape shp = vlayer.CreateShape( DRAROVEL_ShapeType.Arc );
				shp.Params.Line.StyleAsText = _e.Value;
				bool use_solid_line_width = false;

				if ( shp.Params.Line.Symbol is DRAROVEL_SymbolLineEx) 
					use_solid_line_width = true ;
				else if ( shp.Params.Line.Symbol is DRAROVEL_SymbolLine ) 
					use_solid_line_width = true ;

				shp.Lock(DRAROVEL_Lock.Extent);
				shp.AddPart();


				if ( ( shp.Params.Line.Symbol != null)
					&& !use_solid_line_width )
				{
					shp.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint( (-_e.Width / 2.0)*0.7, 0 ) );
					shp.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint( _e.Width / 2.0, 0 ) );
				}
				else
				{
					shp.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint( (-_e.Width / 2.0)*0.7, 0 ) );
					shp.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint( (_e.Width / 2.0)*0.7, 0 ) );
				}
				shp.Unlock();

				shp.Params.Line.Color = LorlaRel.RTL.__Global.GISColor( _e.ForeColor );
				shp.Params.Line.OutlineColor = LorlaRel.RTL.__Global.GISColor( _e.ForeColor );
				if ( shp.Params.Line.Symbol != null )
				{
					if ( !use_solid_line_width )
						shp.Params.Line.Width = (-_e.Height*4)/5;
					else {
						shp.Params.Line.WidthAsText = "SIZE:2dip";
					}
				}

				else
					shp.Params.Line.WidthAsText = "SIZE:2dip";
				
				if ( shp.Params.Line.Style == DRAROVEL_PenStyle.Clear )
				{
					DRAROVEL_Shape shpLabel = vlayer.CreateShape( DRAROVEL_ShapeType.Point );
					shpLabel.Lock( DRAROVEL_Lock.Extent );
					shpLabel.AddPart();
					shpLabel.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint( 0, 0 ) );
					shpLabel.Unlock();
					shpLabel.Params.Labels.Value = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_BRUSH_CLEAR );
					shpLabel.Params.Labels.Position = DRAROVEL_LabelPosition.MiddleCenter;
					shpLabel.Params.Labels.FontName = _e.Font.Name;
					shpLabel.Params.Labels.FontSize = DRAROVEL_ParamsLabelFont.PtToFontSize( (int)LorlaRel.RTL.__Global.RoundS( _e.Font.Size ) );
					shpLabel.Params.Labels.Color = LorlaRel.RTL.__Global.GISColor(_e.ForeColor);
					shpLabel.Params.Labels.FontColor = LorlaRel.RTL.__Global.GISColor(_e.ForeColor);
					shpLabel.Params.Marker.Size = 0;
				}

				bmp.VisibleExtent = LorlaRel.RENNORIX.__Global.GisExtent( -_e.Width / 2.0, -_e.Height / 4.0, _e.Width / 2.0, _e.Height / 4.0 );
				bmp.Draw();
				DRAROVEL_Bitmap result = new DRAROVEL_Bitmap();
				result.LoadFromBitmap( bmp.Bitmap, _e.Value );
				return result;
			}
		}

		protected internal DRAROVEL_Bitmap comboBoxHelperGetBitmapWithMarker( Object _sender, DRAROVEL_ComboBoxHelperGetBitmapEventArgs _e )
		{
			using ( DRAROVEL_ViewerBmp bmp = new DRAROVEL_ViewerBmp( _e.Width, _e.Height ) )
			{
                System.Drawing.Graphics gr = CreateGraphics();
				bmp.CustomPPI = (int)LorlaRel.RTL.__Global.RoundS( gr.DpiX );
				gr.Dispose();

				bmp.Color = DRAROVEL_Color.None;

				DRAROVEL_LayerVector vlayer = new DRAROVEL_LayerVector();
				bmp.Add( vlayer );
				vlayer.Extent = LorlaRel.RENNORIX.__Global.GisExtent( -_e.Width / 2.0, -_e.Height / 2.0, _e.Width / 2.0, _e.Height / 2.0 );

                DRAROVEL_Shape shp = vlayer.CreateShape( DRAROVEL_ShapeType.Point );
				shp.Lock( DRAROVEL_Lock.Extent );
				shp.AddPart();
				shp.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint( 0, 0 ) );
				shp.Unlock();
				bmp.FullExtent();

				shp.Params.Marker.StyleAsText = _e.Value;
				shp.Params.Marker.Color = LorlaRel.RTL.__Global.GISColor(_e.ForeColor);
				shp.Params.Marker.OutlineColor = LorlaRel.RTL.__Global.GISColor(_e.ForeColor);
				shp.Params.Marker.Size = (-_e.Height * 3) / 4;

				if ( shp.Params.Marker.Symbol != null )
				{
					int sh = shp.Params.Marker.Symbol.Height;
					if ( sh == 0 ) 
						sh = 1 ;

					if ( shp.Params.Marker.Symbol is DRAROVEL_SymbolFont )
					{
						shp.Params.Marker.Size = (-_e.Height * 3) / 4;
						shp.Params.Marker.OutlineWidth = 0;
					}
					else
						shp.Params.Marker.Size = (int)LorlaRel.RTL.__Global.RoundS( (double)(-_e.Height * shp.Params.Marker.Symbol.Width) /
												(double)sh );
				}
				bmp.Draw();
				DRAROVEL_Bitmap  result = new DRAROVEL_Bitmap();
				result.LoadFromBitmap( bmp.Bitmap, _e.Value );
				return result;
			}
		}
#endregion
#region protected methods
		/// <summary>
		/// Read configuration from each Viewers leyer.
		/// </summary>
		public virtual void Read()
		{ }

		/// <summary>
		/// Write configuration to each Viewers layer.
		/// </summary>
		public virtual void Write()
		{ }

		/// <summary>
		/// Prepare preview for given <see cref="IGIS_Viewer"/>
		/// </summary>
		/// <param name="_viewer"> source viewer</param>
		public virtual void PreparePreview( IGIS_Viewer _viewer )
		{ }

		/// <summary>
        /// Update preview with a new legend settings.
		/// </summary>
		public virtual void UpdatePreview()
		{ }
#endregion

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parent">parent legend form</param>
		public ControlLegendPanel( LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegendForm parent )
		{
			this.AutoScroll = true ;
			parentcontrol = parent;
			Width = 256;
			Height = 256;
			BorderStyle = System.Windows.Forms.BorderStyle.None;
			lforrow = 0;
			llefbot = 0;
			pnlDefault = this;
			init();
			Read();
		}
 	}
 	#endif
}
