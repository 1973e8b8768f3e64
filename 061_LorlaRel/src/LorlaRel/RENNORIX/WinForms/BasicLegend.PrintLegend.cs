/*
 * Renders a legend of a viewer's layers, or of its group hierarchy, into a bitmap. Draw scales the
 * text, icon and indent sizes from the PPI and builds a renderer and an icon factory for that call
 * only. It then clears the bitmap and draws either the viewer items through drawLayers or the
 * groups through drawHierarchy and drawGroup; both paths reach drawLayer. drawLayer draws a
 * caption, its sublayers and its params entries through drawVectorParams or drawPixelParams. A
 * running vertical position ("order") and a nesting level travel by ref or inside the state
 * structs. When a legend control is attached, the properties read its settings instead of the
 * local fields.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX.WinForms
{
	/// <summary>
	/// Class for drawing Legend.
	/// </summary>
	public class DRAROVEL_PrintLegend
	{
		#region public Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="_legend">ControlLegend component</param>
		/// <param name="_bitmap">Bitmap on which to draw</param>
		public DRAROVEL_PrintLegend( DRAROVEL_ControlLegend   _legend,
		                             DRAROVEL_Bitmap      _bitmap
		                          )
			: base()
		{
			// The legend must be non-null here because its viewer is read at once; the viewer
			// supplies the items and hierarchy that Draw walks.
			oLegend = _legend;
			oViewer = oLegend.GIS_Viewer;
			// The wrapper's native bitmap is cast, so it must hold a System.Drawing.Bitmap or the
			// cast throws.
			oImage = ( System.Drawing.Bitmap ) ( _bitmap.NativeBitmap );

			// Fallback settings that the property getters return only when oLegend is null.
			FMode = DRAROVEL_ControlLegendMode.Layers;
			FReverseOrder = false;
			FRightToLeft = false;
			// A clone, so this object holds its own font instance rather than the shared system
			// font.
			FFont = ( System.Drawing.Font ) ( System.Drawing.SystemFonts.MessageBoxFont.Clone() );
			FForeColor = System.Drawing.SystemColors.WindowText;
			FCompactView = false;
			FDrawIconStyle = DRAROVEL_LegendIconStyle.Default;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="_legend">ControlLegend component</param>
		/// <param name="_bitmap">Bitmap on which to draw</param>
		public DRAROVEL_PrintLegend( DRAROVEL_ControlLegend   _legend,
            Bitmap _bitmap
		                        )
			: base()
		{
			// Same setup as the other constructor, but the caller passes the System.Drawing bitmap
			// directly.
			oLegend = _legend;
			oViewer = oLegend.GIS_Viewer;
			oImage = _bitmap;

			FMode = DRAROVEL_ControlLegendMode.Layers;
			FReverseOrder = false;
			FRightToLeft = false;
			FFont = ( System.Drawing.Font ) ( System.Drawing.SystemFonts.MessageBoxFont.Clone() );
			FForeColor = System.Drawing.SystemColors.WindowText;
			FCompactView = false;
		}
		#endregion public Constructors

		#region private methods

		/// <summary>
		/// Draws one layer's caption and, if it is expanded, its sublayers and visible params
		/// entries, advancing _order by the pixels used. An _index of -1 draws _layer itself; any
		/// other value draws _layer's sublayer at that index. The finally block copies the state
		/// back, so the caller sees the new order even after an early return or an exception.
		/// </summary>
		private void drawLayer( DRAROVEL_Layer _layer ,
		                              int      _index,
		                     ref      int      _order,
		                     ref      int      _level
		                   )
		{
			TLayerState state = new TLayerState();
			state.tr = this;
			state._layer = _layer;
			state._level = _level;
			state._order = _order;
			try
			{
				// Ten chart strings that drawVectorParams picks by chart position; the first two
				// entries are empty.
				state.LOCAL_ARR_CHART = new string[] { "", "","::5::::::::", ":::5:::::::",
					"::::5::::::",":::::5:::::","::::::5::::",":::::::5:::",
					"::::::::5::",":::::::::5:"};

				DRAROVEL_Layer   LOCAL_layer;
				if ( _index == -1 )
				  LOCAL_layer = state._layer;
				else
				  LOCAL_layer = state._layer.SubLayers[_index] as DRAROVEL_Layer;

				string LOCAL_caption = ( LOCAL_layer ).Caption;

				// Nothing is drawn once the running position has passed the bottom of the bitmap;
				// later layers hit the same check and are skipped too.
				if ( state._order > oImage.Height ) return;

				// Applies the caption font and colour to the renderer before measuring; the size
				// is rounded to a whole number.
				oRenderer.CanvasFont.Name = Font.Name;
				oRenderer.CanvasFont.Size = (Int32)( LorlaRel.RTL.__Global.RoundS(Font.Size) );
				oRenderer.CanvasFont.Style = LorlaRel.RTL.__Global.GISFontStyle(Font.Style);
				oRenderer.CanvasFont.Color = LorlaRel.RTL.__Global.GISColor(ForeColor);


                // Only the X of the extent (the text width) is used, so that right-to-left
                // captions can be right-aligned.
                System.Drawing.Point bounds = oRenderer.CanvasTextExtent( LOCAL_caption );
                state.w = bounds.X;

				// The indent is level*2*iIndent from the chosen edge. For example, with width 200,
				// level 1, iIndent 8 and w 50, the RTL box spans 128..178 and the LTR box spans
				// 22..72.
				if ( RightToLeft ) {
					oRenderer.CanvasDrawText( LorlaRel.RTL.__Global.Rect( oImage.Width - 6 - state._level * 2 * iIndent - state.w,
							state._order + 3,
							oImage.Width - 6 - state._level * 2 * iIndent,
							state._order + 3 + iTextHeight
						),
						( LOCAL_caption )
					);
				}
				else {
					oRenderer.CanvasDrawText( LorlaRel.RTL.__Global.Rect( 6 + state._level * 2 * iIndent,
							state._order + 3,
							6 + state._level * 2 * iIndent + state.w,
							state._order + 3 + iTextHeight
						),
						( LOCAL_caption )
					);
				}


				// One text line of height is consumed by the caption.
				state._order += iTextHeight;

				// A collapsed layer shows only its caption. Without a legend control every layer
				// counts as expanded.
				if ( ( oLegend != null ) && ( !oLegend.IsExpanded( LOCAL_layer ) ) ) {
				  return;
				}

				DRAROVEL_LegendItemData LOCAL_data ;

				// Sublayers are drawn only when the legend shows sublayers. Without
				// a legend they are never drawn.
				if ( ( ( oLegend != null ) &&
						( ( (int)DRAROVEL_ControlLegendOption.ShowSubLayers &
							(int)oLegend.Options )
						!=0 )  &&
						( LOCAL_layer.SubLayers != null ) )
				   ) {
					// Sublayers sit one level deeper and recurse with this layer as parent; the
					// shared order and level are passed by ref so each child continues below the
					// previous one.
					state._level++;

					for(Int32 LOCAL_STEP = 0, LOCAL_STEP_END = LOCAL_layer.SubLayers.Count - 1; LOCAL_STEP<= LOCAL_STEP_END; LOCAL_STEP++) {
						drawLayer(   ( LOCAL_layer ),
								LOCAL_STEP ,
								ref  state._order,
								ref  state._level
								);
					}

					state._level--;
				}

				// Params entries are indented one level below the caption; the level is restored
				// afterwards.
				state._level++;

				for(Int32 LOCAL_STEP = 0, LOCAL_STEP_END = LOCAL_layer.ParamsList.Count - 1; LOCAL_STEP<= LOCAL_STEP_END; LOCAL_STEP++) {
				   // Params entries marked invisible produce no legend rows.
				   if ( !LOCAL_layer.ParamsList[LOCAL_STEP].Visible ) continue;

					LOCAL_data = new DRAROVEL_LegendItemData(
						LOCAL_layer.ParamsList[LOCAL_STEP],
						oViewer  );

					// The item data is freed after each entry, even if drawing it throws.
					try
					{
					  if ( LOCAL_data.IsVector ) {
					    drawVectorParams( ref state, LOCAL_data );
					  }
					  else
					  {
					    drawPixelParams( ref state, LOCAL_data );
					  }
					}
					finally
					{
					  object LOCAL_obj = LOCAL_data;
					  LorlaRel.RTL.__Global.FreeObject( ref LOCAL_obj );
					}
				}

				state._level--;
			}
			finally {
				_level = state._level;
				_order = state._order;
			}
		}

		/// <summary>
		/// Walks the viewer items from a zero order and level, skipping layers hidden from the
		/// legend or inactive. With ReverseOrder the items are drawn from index 0 upward; otherwise
		/// they are drawn from the last index down to 0. Each item is cast to DRAROVEL_Layer.
		/// </summary>
		private void drawLayers(  )
		{
			int LOCAL_order = 0;
			int LOCAL_level = 0;
			Int32 LOCAL_STEP;

			if ( ReverseOrder ) {
				for(LOCAL_STEP = 0; LOCAL_STEP<= oViewer.Items.Count - 1; LOCAL_STEP++) {
				    if ( ((DRAROVEL_Layer)oViewer.Items[LOCAL_STEP]).HideFromLegend ||
				         !((DRAROVEL_Layer)oViewer.Items[LOCAL_STEP]).Active ) continue;

					drawLayer(  ( (DRAROVEL_Layer)oViewer.Items[LOCAL_STEP] ), -1,
					        ref LOCAL_order, ref LOCAL_level  );
				}
			}
			else {
				for(LOCAL_STEP = oViewer.Items.Count - 1; LOCAL_STEP>= 0; LOCAL_STEP--) {
				    if ( ((DRAROVEL_Layer)oViewer.Items[LOCAL_STEP]).HideFromLegend ||
				         !((DRAROVEL_Layer)oViewer.Items[LOCAL_STEP]).Active ) continue;

					drawLayer(  ( (DRAROVEL_Layer)oViewer.Items[LOCAL_STEP] ), -1,
					             ref LOCAL_order, ref LOCAL_level  );
				}
			}
		}

		/// <summary>
		/// One TGroupState is passed by ref to every top-level group, so order and level carry over
		/// from group to group and through their recursion.
		/// </summary>
		private void drawHierarchy(  )
		{
			TGroupState state = new TGroupState();
			Int32 LOCAL_STEP;

			state.ts = this;
			state.ordr = 0;
			state.lvl = 0;
			for(LOCAL_STEP = 0; LOCAL_STEP<= oViewer.Hierarchy.GroupsCount - 1; LOCAL_STEP++) {
				drawGroup(  ref state,  oViewer.Hierarchy[LOCAL_STEP] );
			}
		}

		#endregion private methods

		#region internal

		/// <summary>
		/// oIcons and oRenderer are created at the start of Draw and released at its end. The F
		/// fields are fallbacks for when no legend is attached. The i fields are pixel metrics that
		/// Draw computes from the PPI.
		/// </summary>
		internal IGIS_Viewer oViewer;
		internal System.Drawing.Bitmap oImage;
		internal DRAROVEL_ControlLegend oLegend;
		internal DRAROVEL_LegendIconFactory oIcons;
		internal DRAROVEL_RendererAbstract oRenderer;
		internal DRAROVEL_ControlLegendMode FMode;
		internal Boolean FReverseOrder;
		internal Boolean FRightToLeft;
		internal System.Drawing.Font FFont;
		internal System.Drawing.Color FForeColor;
		internal Boolean FCompactView;
		internal DRAROVEL_LegendIconStyle FDrawIconStyle;
		internal Int32 iTextHeight;
		internal Int32 iIconHeight;
		internal Int32 iIconSpace;
		internal Int32 iIconWidth;
		internal Int32 iTextOffset;
		internal Int32 iMargin;
		internal Int32 iIndent;

		/// <summary>
		/// Each getter/setter pair follows one rule: the attached legend's value wins, and setters
		/// are ignored while a legend is attached.
		/// </summary>
		internal DRAROVEL_ControlLegendMode fget_Mode(  )
		{
			if ( oLegend != null )
			  return oLegend.Mode;
			else 
			  return FMode;
		}

		internal void fset_Mode( DRAROVEL_ControlLegendMode _value )
		{
			if ( oLegend == null )
			  FMode = _value;
		}

		internal Boolean fget_ReverseOrder(  )
		{
			if ( oLegend != null )
			  return oLegend.ReverseOrder;
			else
			  return FReverseOrder;
		}

		internal void fset_ReverseOrder( Boolean _value )
		{
			if ( oLegend == null )
			  FReverseOrder = _value;
		}

		internal Boolean fget_RightToLeft(  )
		{
			// Only RightToLeft.Yes counts as right-to-left; No and Inherit both give false.
			if ( oLegend != null )
			  return ( oLegend.RightToLeft == System.Windows.Forms.RightToLeft.Yes ) ;
			else
			  return FRightToLeft;
		}

		internal void fset_RightToLeft( Boolean _value )
		{
			if ( oLegend == null )
			    FRightToLeft = _value;
		}

		internal System.Drawing.Font fget_Font(  )
		{
			if ( oLegend != null )
			  return oLegend.Font;
			else
			  return FFont;
		}

		internal void fset_Font( System.Drawing.Font _value )
		{
			// Stores a copy of the given font; a null value throws on the Clone call.
			if ( oLegend == null )
			  FFont = _value.Clone() as System.Drawing.Font;
		}

		internal System.Drawing.Color fget_ForeColor(  )
		{
			if ( oLegend != null )
			  return oLegend.ForeColor;
			else
			  return FForeColor;
		}

		internal void fset_ForeColor( System.Drawing.Color _value )
		{
			if ( oLegend == null )
			  FForeColor = _value;
		}

		internal Boolean fget_CompactView(  )
		{
			if ( oLegend != null )
			  return oLegend.CompactView;
			else
			  return FCompactView;
		}

		/// <summary>
		/// A changed value rebuilds the icon factory from the current iIconWidth. Draw later
		/// creates its own factory, replacing this one.
		/// </summary>
		internal void fset_CompactView( Boolean _value )
		{
			if ( oLegend != null ) return;

			if ( FCompactView != _value ) {
				oIcons = new DRAROVEL_LegendIconFactory(
					iIconWidth,
					_value,
					FDrawIconStyle
				);

				FCompactView = _value;
			}
		}

		internal DRAROVEL_LegendIconStyle fget_DrawIconStyle(  )
		{
			if ( oLegend != null )
			  return oLegend.DrawIconStyle;
			else
			  return FDrawIconStyle;
		}

		internal void fset_DrawIconStyle( DRAROVEL_LegendIconStyle _value )
		{
			if ( oLegend != null ) return;

			// The old factory is freed before a new one is built with the new style.
			if ( FDrawIconStyle != _value ) {
				object LOCAL_obj = oIcons;
				LorlaRel.RTL.__Global.FreeObject( ref LOCAL_obj );
				oIcons = LOCAL_obj as DRAROVEL_LegendIconFactory;
				oIcons = new DRAROVEL_LegendIconFactory( iIconWidth, FCompactView, _value );

				FDrawIconStyle = _value;
			}
		}

		/// <summary>
		/// Draws a bitmap _left pixels in from the left edge, or mirrored _left pixels in from the
		/// right edge when right-to-left. For example, with image width 300, _left 22 and a 28-wide
		/// bitmap, the RTL rectangle spans 250..278.
		/// </summary>
		internal static void drawBitmap( ref TLayerState             _self,
                                     int                     _left,
                                     int                     _top,
			                         DRAROVEL_Bitmap             _bmp
		                        )
		{
			System.Drawing.Rectangle r;
			if ( _self.tr.RightToLeft ) {
				r = LorlaRel.RTL.__Global.Rect( _self.tr.oImage.Width - _left - _bmp.Width,  _top,
								   _self.tr.oImage.Width - _left, _top + _bmp.Height
				);
			} else {
				r = LorlaRel.RTL.__Global.Rect( _left,  _top, _left + _bmp.Width, _top + _bmp.Height );
			}

			_self.tr.oRenderer.CanvasDrawBitmap( _bmp, r );
		}

		/// <summary>
		/// Draws one icon-and-text row per render zone. With _reverse the count comes from ZonesEx
		/// and the zone indices run -1, -2, …; otherwise the count comes from Zones and they run 1,
		/// 2, …. Abs makes a negative count still yield rows. _top advances by iIconHeight per row,
		/// so Zones=3 moves it by 3*iIconHeight.
		/// </summary>
		internal static void drawZones( ref TLayerState               _self,
			                           DRAROVEL_ParamsSectionVector  _par,
		                               Int32                     _left,
		                               Int32                     _addLeft,
		                               ref Int32                 _top,
		                               Int32                     _addTop,
		                               Int32                     _height,
		                               Boolean                   _reverse
		                          )
		{
			string txt;
		    System.Drawing.Point bounds;
			System.Drawing.Rectangle r;
			Int32 LOCAL_STEP, LOCAL_STEP_END, LOCAL_STEP_VAL;

			if ( _reverse ) {
				LOCAL_STEP_END = _par.Render.ZonesEx      ;
				LOCAL_STEP_VAL = -1     ;
			}
			else {
				LOCAL_STEP_END = _par.Render.Zones      ;
				LOCAL_STEP_VAL = 1      ;
			}

			LOCAL_STEP = 1;
			while ( LOCAL_STEP <= LorlaRel.RTL.__Global.Abs( LOCAL_STEP_END ) ) {
				// If the factory cannot configure this zone, no icon is drawn and the row text
				// becomes a placeholder.
				if ( _self.tr.oIcons.SetParamsRenderer(
						_self.lv,
						_par.InternalIndex,
						LOCAL_STEP_VAL * LOCAL_STEP )
				   ) {
					drawBitmap( ref _self, _left,
							_top + 1,
				                     _self.tr.oIcons.GetBitmap() );

					txt = _self.tr.oIcons.Layer.Params.Legend;
				} else {
				  txt = "[ no data ]";
				}

				// In right-to-left mode the text box is measured so it ends at the mirrored
				// position; in left-to-right mode it runs to the image's right edge.
				if ( _self.tr.RightToLeft ) {
					bounds = _self.tr.oRenderer.CanvasTextExtent( txt );
					r = LorlaRel.RTL.__Global.Rect( _self.tr.oImage.Width - _left - _addLeft - bounds.X,
					                   _top + _addTop,
					                   _self.tr.oImage.Width - _left - _addLeft,
					                   _top + _addTop + _height );
				} else {
					r = LorlaRel.RTL.__Global.Rect( _left + _addLeft,
					                   _top + _addTop,
					                   _self.tr.oImage.Width,
					                   _top + _addTop + _height );
				}

				_self.tr.oRenderer.CanvasDrawText( r, txt );

				_top += _self.tr.iIconHeight;

				LOCAL_STEP++;
			}
		}

		/// <summary>
		/// Draws the normal and extended zone lists into the same running y. The normal zones come
		/// first when MinVal &lt; MinValEx or MaxVal &lt; MaxValEx; otherwise the extended zones
		/// come first.
		/// </summary>
		internal static void drawRenderZones( ref TLayerState               _self,
		                             DRAROVEL_ParamsSectionVector  _par,
	                             ref Int32                    _order
		                         )
		{
			if ( ( _par.Render.MinVal < _par.Render.MinValEx ) ||
			     ( _par.Render.MaxVal < _par.Render.MaxValEx ) ) {
				drawZones( ref _self, _par,
					_self.l0, _self.tr.iIconSpace, ref _order,
					_self.tr.iTextOffset, _self.tr.iTextHeight,
					false );

				drawZones( ref _self, _par,
					_self.l0, _self.tr.iIconSpace, ref _order,
					_self.tr.iTextOffset, _self.tr.iTextHeight,
					true );
			}
			else
			{
				drawZones( ref _self, _par,
					_self.l0, _self.tr.iIconSpace, ref _order,
					_self.tr.iTextOffset, _self.tr.iTextHeight,
					true );

				drawZones( ref _self, _par,
					_self.l0, _self.tr.iIconSpace, ref _order,
					_self.tr.iTextOffset, _self.tr.iTextHeight,
					false );
			}
		}

		/// <summary>
		/// Draws the legend rows of one vector params entry starting at the state's order, then
		/// advances the order by the height used. Entries whose data type is not Params are
		/// ignored. lv becomes null when the layer is not a vector layer.
		/// </summary>
		internal static void drawVectorParams( ref TLayerState          _self,
		                             DRAROVEL_LegendItemData  _data )
		{
			if ( _data.DataType != DRAROVEL_LegendItemType.Params )
			  return;

			_self.lv = _self._layer as DRAROVEL_LayerVector;

			Int32 ordr;
			Int32 x;
			Int32 y;

			DRAROVEL_ParamsSectionVector par;
			DRAROVEL_LegendIconFactory ico;

			x = 0;
			y = 0;

			if ( _data.RowCount >= 0 ) {
				// The params level is already one above the caption, so (level*2-1)*iIndent places
				// icons one indent past the caption. For example, caption level 0 and iIndent 8
				// give a caption at 6 and l0 = 6 + 1*8 = 14.
				_self.l0 = 6 + ( _self._level * 2 - 1 ) * _self.tr.iIndent;

				bool usedIcon;
				Int32 LOCAL_STEP;

				ordr = _self._order;

				ico = _self.tr.oIcons;

				par = _data.Params as
				         DRAROVEL_ParamsSectionVector;
				y = ordr;

				// White is set on the brush and on the icon factory before any icon is drawn.
				_self.tr.oRenderer.CanvasBrush.Color = DRAROVEL_Color.White;
				ico.SetColor( _self.tr.oRenderer.CanvasBrush.Color );

				// With a legend text and more than one feature, a text line is reserved above the
				// icons; the text is drawn there at the end.
				if ( !string.IsNullOrEmpty( par.Legend ) && _data.FeatureCount > 1 ) {
					y += _self.tr.iTextHeight;
				}

				usedIcon = false;

				// Marker, line and area each draw either a list of render zones or a single icon.
				// With _data.Render the single icons stack vertically; otherwise they sit side by
				// side, iIconSpace apart.
				if ( par.Marker.ShowLegend )
				{
					ico.IconType = DRAROVEL_LegendIconType.Marker;

					if ( _data.RenderMarker ) {
						drawRenderZones( ref _self, par,
						       ref y);
					}
					else {
						ico.SetParams( par );

						drawBitmap( ref _self, _self.l0 + x,
									  y + 1,  ico.GetBitmap() );

						if ( _data.Render ) {
							y += _self.tr.iIconHeight;
						} else {
							x += _self.tr.iIconSpace;
						}

						usedIcon = true;
					}
				}

				if ( par.Line.ShowLegend ) {
					ico.IconType = DRAROVEL_LegendIconType.Line;

					if ( _data.RenderLine ) {
						drawRenderZones( ref _self, par,
						       ref y);
					} else {
						ico.SetParams( par );

						drawBitmap( ref _self, _self.l0 + x,
						          y + 1,  ico.GetBitmap() );

						if ( _data.Render ) {
							y += _self.tr.iIconHeight;
						} else {
							x += _self.tr.iIconSpace;
						}

						usedIcon = true;
					}
				}

				if ( par.Area.ShowLegend )
				{
					ico.IconType = DRAROVEL_LegendIconType.Area;

					if ( _data.RenderArea ) {
						drawRenderZones( ref _self, par,
						       ref y);
					} else {
						ico.SetParams( par );

						drawBitmap( ref _self, _self.l0 + x,
						          y + 1,   ico.GetBitmap() );

						if ( _data.Render ) {
							y += _self.tr.iIconHeight;
						} else {
							x += _self.tr.iIconSpace;
						}

						usedIcon = true;
					}

				}

				if ( par.Labels.ShowLegend )
				{
					ico.IconType = DRAROVEL_LegendIconType.Label;

					if ( _data.RenderLabel ) {
						drawRenderZones( ref _self, par,
						       ref y);
					} else {
						// The label icon moves neither x nor y.
						ico.SetParams( par );

						drawBitmap( ref _self, _self.l0 + x,
						         y + 1,  ico.GetBitmap() );

						usedIcon = true;
					}

				}

				// One icon height is added once after any single icons, so the next rows start
				// below them.
				if ( usedIcon ) {
					y += _self.tr.iIconHeight;
				}

				// ChartMap holds one character per chart slot; only slots marked '1' draw an icon
				// and their ChartLegend text, each on its own row.
				if ( ( par.Chart.ShowLegend == true ) &&
				   ( !LorlaRel.RTL.__Global.IsStringEmpty( _data.ChartMap ) ) )  {

					ico.IconType = DRAROVEL_LegendIconType.Chart;
					ico.Layer.Params.Chart.ColorsInternal =
						par.Chart.ColorsInternal;
					Int32 LOCAL_STEP_END0=( ( _data.ChartMap.Length ) - 1);
					for(LOCAL_STEP = 0; LOCAL_STEP<= LOCAL_STEP_END0; LOCAL_STEP++) {
						ico.Layer.Params.Chart.Style = par.Chart.Style;

						if ( _data.ChartMap[LOCAL_STEP] == '1' ) {
							// Pie style appends "3" to the chosen chart string; other styles use
							// the string as it is.
							if ( par.Chart.Style == DRAROVEL_ChartStyle.Pie ) {
								ico.Layer.Params.Render.Chart = _self.LOCAL_ARR_CHART[LOCAL_STEP -
									1] + "3";
							} else {
								ico.Layer.Params.Render.Chart =
									_self.LOCAL_ARR_CHART[LOCAL_STEP - 1];
							}
						}
						else
						{
						    continue; // not visible
						}

						drawBitmap( ref _self, _self.l0,
						             y + 1, ico.GetBitmap() );

                        System.Drawing.Point bounds = _self.tr.oRenderer.CanvasTextExtent( _data.ChartLegend[LOCAL_STEP - 1] );
                        _self.w = bounds.X;

						_self.tr.oRenderer.CanvasDrawText( LorlaRel.RTL.__Global.Rect( _self.l0 +
						       _self.tr.iIconSpace, y + _self.tr.iTextOffset, _self.l0 +
						        _self.tr.iIconSpace + _self.w,
						        y + _self.tr.iTextOffset + _self.tr.iTextHeight ),
						                       _data.ChartLegend[LOCAL_STEP - 1] );

						y += _self.tr.iIconHeight;

					}

				}

				// The order grows by exactly the height consumed between ordr and y.
				_self._order = _self._order + ( y - ordr );

				// The legend text goes back to the first row. With one feature it sits beside the
				// icon, shifted by iIconSpace and iTextOffset; otherwise it fills the text line
				// reserved at the top.
				x = 0;
				y = 0;
				if ( _data.FeatureCount == 1 ) {
					x = _self.tr.iIconSpace;
					y = _self.tr.iTextOffset;
				}

				if ( !( LorlaRel.RTL.__Global.IsStringEmpty( _data.Params.Legend ) ) )
				{
                    System.Drawing.Point bounds = _self.tr.oRenderer.CanvasTextExtent( _data.Params.Legend );
                    _self.w = bounds.X;

					if ( _self.tr.RightToLeft ) {
						_self.tr.oRenderer.CanvasDrawText( LorlaRel.RTL.__Global.Rect( _self.tr.oImage.Width -
						       _self.l0 - x - _self.w,
						        ordr + y, _self.tr.oImage.Width - _self.l0 - x,
						        ordr + y + _self.tr.iTextHeight ), _data
						         .Params.Legend );
					}
					else {
						_self.tr.oRenderer.CanvasDrawText(
						   LorlaRel.RTL.__Global.Rect( _self.l0 + x,  ordr + y,  _self.l0 + x +
						         _self.w, ordr + y + _self.tr.iTextHeight ),
						             _data.Params.Legend );
					}
				}
			}
		}

		/// <summary>
		/// Draws one swatch-and-label row per pixel altitude zone, advancing the order by
		/// iTextHeight + iMargin per row. Nothing is drawn when the pixel legend is off or the data
		/// type is not Params. Each zone string is tokenized; entries with fewer than four tokens
		/// are skipped, token 2 gives the colour (None if it cannot be parsed) and token 3 the
		/// label.
		/// </summary>
		internal static void drawPixelParams( ref TLayerState          _self,
            DRAROVEL_LegendItemData  _data )
		{
			if ( _data.DataType != DRAROVEL_LegendItemType.Params )
			  return;

			Int32 LOCAL_left ;
			DRAROVEL_ParamsPixel par;
			DRAROVEL_Tokenizer LOCAL_tok;
			DRAROVEL_Color LOCAL_clr ;
			Int32 i;
			LOCAL_left = 6 + ( _self._level * 2 - 1 ) *
			              _self.tr.iIndent;
			par = ((DRAROVEL_ParamsSectionPixel)(_data.Params)).Pixel;

			if ( !( par.ShowLegend ) ) {
				return;
			}

			LOCAL_tok = new DRAROVEL_Tokenizer();

			try
			{
				for(i = 0; i<= ( par.AltitudeMapZones.Count - 1 ); i++) {
					LOCAL_tok.ExecuteEx( par.AltitudeMapZones[i] );

					if ( LOCAL_tok.Result.Count < 4 ) continue;

					LOCAL_clr = LorlaRel.RENNORIX.__Global.ParamColor( LOCAL_tok.Result[2], DRAROVEL_Color.None );

					_self.tr.oRenderer.CanvasPen.Color = LOCAL_clr;
					_self.tr.oRenderer.CanvasBrush.Color = LOCAL_clr;

					// The swatch is iIconWidth wide and iTextHeight tall, mirrored from the right
					// edge in right-to-left mode.
					if ( _self.tr.RightToLeft ) {
						_self.tr.oRenderer.CanvasDrawRectangle( LorlaRel.RTL.__Global.Rect(
						    _self.tr.oImage.Width - LOCAL_left - _self.tr.iIconWidth,
						      _self._order, _self.tr.oImage.Width - LOCAL_left,
						        _self._order + _self.tr.iTextHeight ) );
					} else {
						_self.tr.oRenderer.CanvasDrawRectangle( LorlaRel.RTL.__Global.Rect( LOCAL_left,
						   _self._order,  LOCAL_left + _self.tr.iIconWidth,
						    _self._order + _self.tr.iTextHeight ) );
					}
				    // Pen and brush are reset so the label text is not drawn in the zone colour.
				    _self.tr.oRenderer.CanvasPen.Color = DRAROVEL_Color.Black;
				    _self.tr.oRenderer.CanvasBrush.Color = DRAROVEL_Color.White;

	                System.Drawing.Point bounds = _self.tr.oRenderer.CanvasTextExtent( LOCAL_tok.Result[3] );
	                _self.w = bounds.X;
	                
					// The label starts iMargin past the swatch and is lowered by iMargin/3
					// rounded, which is 1 when iMargin is 3.
					if ( _self.tr.RightToLeft ) {
						_self.tr.oRenderer.CanvasDrawText( LorlaRel.RTL.__Global.Rect( _self.tr.oImage.Width
						        - LOCAL_left - _self.tr.iIconWidth -
						          _self.tr.iMargin - _self.w,
						       ( Int32 )( ( _self._order + LorlaRel.RTL.__Global.RoundS( _self.tr.iMargin /
						          3d ) ) ),  _self.tr.oImage.Width - LOCAL_left -
						            _self.tr.iIconWidth - _self.tr.iMargin,
						              ( Int32 )( ( _self._order + LorlaRel.RTL.__Global.RoundS( _self.tr.iMargin /
						              3d ) + _self.tr.iTextHeight ) ) ),
						                           LOCAL_tok.Result[3] );
					}
					else {
						_self.tr.oRenderer.CanvasDrawText( LorlaRel.RTL.__Global.Rect( LOCAL_left + _self.tr.iIconWidth +
						        _self.tr.iMargin, ( Int32 )( ( _self._order + LorlaRel.RTL.__Global.RoundS( _self.tr
						        .iMargin / 3d ) ) ),  LOCAL_left +
						          _self.tr.iIconWidth + _self.tr.iMargin + _self.w, ( Int32 )(
						            ( _self._order + LorlaRel.RTL.__Global.RoundS( _self.tr.iMargin / 3d ) +
						          _self.tr.iTextHeight ) ) ), LOCAL_tok.Result[3] );
					}

					_self._order = _self._order + _self.tr.iTextHeight + _self.tr.iMargin;
				}
			}
			finally {
				// The tokenizer is freed even if drawing throws.
				object LOCAL_obj = LOCAL_tok;
				LorlaRel.RTL.__Global.FreeObject( ref LOCAL_obj );
			}
		}

		/// <summary>
		/// Draws a group caption and, if the group is expanded, its subgroups and then its layers
		/// one level deeper. Layers that are hidden or inactive are skipped. Nothing is drawn once
		/// ordr is past the bitmap bottom. drawLayer receives ordr and lvl by ref, so layer rows
		/// advance the same running position that later groups use.
		/// </summary>
		internal static void drawGroup( ref TGroupState              _self,
			                         IGIS_HierarchyGroup  _group )
		{
			if ( _self.ordr > _self.ts.oImage.Height ) return;

			if ( _self.ts.RightToLeft ) {
				_self.w = _self.ts.oRenderer.CanvasTextExtent( _group.Caption ).X;
				_self.ts.oRenderer.CanvasDrawText( LorlaRel.RTL.__Global.Rect( _self.ts.oImage.Width - 6 -
				       _self.lvl * 2 * _self.ts.iIndent - _self.w, _self.ordr + 3,
				        _self.ts.oImage.Width - 6 - _self.lvl * 2 * _self.ts.iIndent,
				         _self.ordr + 3 + _self.ts.iTextHeight ), _group.Caption );
			}
			else {
				// In left-to-right mode the caption box runs to the image's right edge; only
				// right-to-left mode measures the caption.
				_self.ts.oRenderer.CanvasDrawText( LorlaRel.RTL.__Global.Rect( 6 + _self.lvl * 2 *
				    _self.ts.iIndent, _self.ordr + 3,  _self.ts.oImage.Width,
				      _self.ordr + 3 + _self.ts.iTextHeight ), _group.Caption );
			}

			_self.ordr = _self.ordr + _self.ts.iTextHeight;

			// Without a legend control, every group is treated as expanded.
			if ( ( _self.ts.oLegend != null ) && ( !_self.ts.oLegend.IsExpanded( _group ) ) ) {
				return;
			}

			Int32 LOCAL_STEP, LOCAL_STEP_END;

			_self.lvl++;
			for(LOCAL_STEP = 0, LOCAL_STEP_END = _group.GroupsCount - 1; LOCAL_STEP<= LOCAL_STEP_END; LOCAL_STEP++) {
				drawGroup(  ref _self,  _group[LOCAL_STEP] );
			}
			for(LOCAL_STEP = 0, LOCAL_STEP_END = _group.LayersCount - 1; LOCAL_STEP<= LOCAL_STEP_END; LOCAL_STEP++) {
			    if ( ( _group.get_Layers(LOCAL_STEP) as DRAROVEL_Layer ).HideFromLegend ||
			         !( _group.get_Layers(LOCAL_STEP) as DRAROVEL_Layer ).Active ) continue;

				_self.ts.drawLayer( ( _group.get_Layers(LOCAL_STEP) as DRAROVEL_Layer ), -1
				  ,  ref _self.ordr
				  , ref _self.lvl );
			}
			_self.lvl--;

		}

		#endregion internal

		#region public

		/// <summary>
		/// Release resources.
		/// </summary>
		protected internal void Dispose(  )
		{
		}

		/// <summary>
		/// Draw legend.
		/// </summary>
		public void Draw(  )
		{
			// A PPI of 0 makes Draw use the viewer's PPI.
			Draw( 0.0, 0  );
		}

		/// <summary>
		/// Draw legend with specific scale.
		/// </summary>
		/// <param name="_scale">drawing scale</param>
		/// <param name="_ppi">pixel per inch extent (0 for default)</param>
		public void Draw( double _scale , int _ppi)
		{
			// Without a viewer, nothing is drawn and the bitmap is left untouched.
			if ( oViewer == null ) return;

			Int32 f;
			double LOCAL_ratio;
			DRAROVEL_RendererContext LOCAL_context;
			int ppi ;
			if (_ppi == 0)
			    ppi = oViewer.PPI;
			else
			    ppi = _ppi;

			int fs = oViewer.FontScale;

			// Every metric scales from 96 PPI. For example, at 192 PPI with Font.Size 9 the ratio
			// is 2 and f is 18. That gives iTextHeight 36, iIconWidth 56, iIconHeight 64 (32
			// compact), iIconSpace 64, iMargin 6 and iIndent 18. iTextOffset is RoundS((56-18)/2)
			// - 18/3 = 19 - 6 = 13, or 4 in compact view.
			LOCAL_ratio = ppi / 96d;
			f = (Int32)(LorlaRel.RTL.__Global.RoundS(Font.Size * LOCAL_ratio));
			iTextHeight = (Int32)(f + LorlaRel.RTL.__Global.RoundS(Font.Size *
			              LOCAL_ratio));

			iIconWidth = (Int32)(LorlaRel.RTL.__Global.RoundS(28d *
			              LOCAL_ratio));
			if ( CompactView ) {
				iIconHeight = (Int32)(LorlaRel.RTL.__Global.RoundS(16d *
				              LOCAL_ratio));
			}
			else {
				iIconHeight = (Int32)(LorlaRel.RTL.__Global.RoundS(32d *
				              LOCAL_ratio));
			}

			iIconSpace = (Int32)(LorlaRel.RTL.__Global.RoundS(32d *
			              LOCAL_ratio));
			if ( CompactView ) {
				iTextOffset = (Int32)(LorlaRel.RTL.__Global.RoundS(2d * LOCAL_ratio));
			}
			else {
				iTextOffset = (Int32)(LorlaRel.RTL.__Global.RoundS( ( iIconWidth - f ) / 2d ) - f / 3);
			}
			iMargin = (Int32)(LorlaRel.RTL.__Global.RoundS(3d * LOCAL_ratio));
			iIndent = (Int32)(LorlaRel.RTL.__Global.RoundS(Font.Size *
			              LOCAL_ratio));

			// Both objects exist only for this call and are released in the finally block.
			oRenderer = new DRAROVEL_RendererWinForms();

			oIcons = new DRAROVEL_LegendIconFactory(
				iIconWidth,
				CompactView,
				DrawIconStyle
			);

			LOCAL_context = new DRAROVEL_RendererContext();
			try
			{
			    // The given bitmap becomes the base map, so all canvas drawing lands in oImage.
			    // The context spans the whole image at the chosen PPI and the viewer's font scale.
			    LOCAL_context.AssignBaseMap( oImage, false );
				oRenderer.CreateContext( (IGIS_ViewerParent)( null ),
				    (IGIS_Viewer)( null ),
				    LOCAL_context ,
				    LorlaRel.RTL.__Global.Point( 0, 0 ),
				    oImage.Width, oImage.Height,
				    ppi,
				    fs );

				oRenderer.PrepareDraw();

				// This font stays in effect until drawLayer applies the Font property, so group
				// captions drawn before any layer use it.
				oRenderer.CanvasFont.Name = "Tahoma";
				oRenderer.CanvasFont.Size = 8;
				oRenderer.CanvasPen.Color = DRAROVEL_Color.White;
				oRenderer.CanvasBrush.Color = DRAROVEL_Color.White;
				// The whole bitmap is filled white before any legend rows are drawn.
				oRenderer.CanvasDrawRectangle( LorlaRel.RTL.__Global.Rect( 0, 0, oImage.Width, oImage.Height ) );

				oIcons.CustomPPI = ppi;

				// Layers mode walks the viewer items; any other mode walks the group hierarchy.
				if ( Mode == DRAROVEL_ControlLegendMode.Layers ) drawLayers(  );

				else  drawHierarchy(  );

				oRenderer.AfterDraw();

			    oRenderer.ReleaseContext();
			}
			finally
			{
			    // FreeObject takes a ref, and its result is written back to the fields.
			    object LOCAL_obj = oIcons;
			    LorlaRel.RTL.__Global.FreeObject( ref LOCAL_obj );
			    oIcons = LOCAL_obj as DRAROVEL_LegendIconFactory;

			    LOCAL_obj = oRenderer;
			    LorlaRel.RTL.__Global.FreeObject( ref LOCAL_obj );
			    oRenderer = LOCAL_obj as DRAROVEL_RendererAbstract;

			    LOCAL_obj = LOCAL_context;
			    LorlaRel.RTL.__Global.FreeObject( ref LOCAL_obj );
			}
		}

		/// <summary>
		/// Gets or sets the map item mode.
		/// </summary>
		public DRAROVEL_ControlLegendMode Mode
		{
			get { return  fget_Mode(); }
			set { fset_Mode( value ); }
		}
		
		/// <summary>
		/// If true, then order list of map items in reverse direction.
		/// </summary>
		public Boolean ReverseOrder
		{
		    get { return  fget_ReverseOrder(); }
		    set { fset_ReverseOrder( value ); }
		}
		/// <summary>
		/// Gets or sets Right to Left reading order.
		/// </summary>
		public Boolean RightToLeft
		{
		    get { return  fget_RightToLeft(); }
		    set { fset_RightToLeft( value ); }
		}

		/// <summary>
		/// Font used to draw caption.
		/// </summary>
		public System.Drawing.Font Font
		{
			get { return  fget_Font(); }
			set { fset_Font( value ); }
		}
		
		/// <summary>
		/// Color used to draw caption.
		/// </summary>
		/// <remarks>Use this property to get control's ForeColor</remarks>
		public System.Drawing.Color ForeColor
		{
			get { return  fget_ForeColor(); }
			set { fset_ForeColor( value ); }
		}

		/// <summary>
		/// Gets or sets whether to use a compact view mode.
		/// </summary>
		public Boolean CompactView
		{
			get { return  fget_CompactView(); }
			set { fset_CompactView( value ); }
		}

		/// <summary>
		/// Gets or sets the icon drawing style.
		/// </summary>
		public DRAROVEL_LegendIconStyle DrawIconStyle
		{
			get { return  fget_DrawIconStyle(); }
			set { fset_DrawIconStyle( value ); }
		}

		#endregion public

		#region TLayerState

		/// <summary>
		/// Per-layer drawing state, passed by ref through the static helpers. tr is the owning
		/// printer, _order is the running y, _level is the nesting depth, l0 is the params left
		/// edge and w holds the last measured text width.
		/// </summary>
		internal struct TLayerState
		{
		  public DRAROVEL_PrintLegend tr;
		  public DRAROVEL_LayerVector lv;
		  public Int32 l0;
		  public DRAROVEL_Layer _layer;
		  public Int32 _level;
		  public Int32 _order;
		  public string[] LOCAL_ARR_CHART;
		  public Int32 w;
		}
		#endregion TLayerState

		#region TGroupState

		/// <summary>
		/// Hierarchy drawing state shared across recursive drawGroup calls: ordr is the running y,
		/// lvl the nesting depth, ts the owning printer and w scratch text width.
		/// </summary>
		internal struct TGroupState
		{
		  public Int32 ordr;
		  public DRAROVEL_PrintLegend ts;
		  public Int32 w;
		  public Int32 lvl;
		}
		#endregion TGroupState

	}
}
