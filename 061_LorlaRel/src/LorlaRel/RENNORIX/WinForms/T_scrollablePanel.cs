/*
 * A scrollable WinForms panel that serves as a base for pages hosted in a legend form, kept in
 * oParentWindow. It provides callbacks for combo box helpers. The doCustom* handlers open a modal
 * dialog based on the chosen entry ("FIELD", "CUSTOM", "SYMBOL", and so on) and return the result
 * encoded as text, or "" when nothing is chosen. The doGetBitmap* handlers draw a small preview by
 * building a temporary off-screen map with one vector layer, drawing it, and copying the result
 * into a bitmap. Subclasses plug in through the empty virtual hooks init, Read, Write,
 * PreparePreview and UpdatePreview.
 */
using System.Drawing;
using System.Windows.Forms;

using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.PVL;
using DRAROVEL_RTL = LorlaRel.RTL;

namespace LorlaRel.RENNORIX.WinForms
{
	internal class T_scrollablePanel : Panel
	{
		/// <summary>
		/// Set to this instance by the constructor and returned by the Panel property.
		/// </summary>
		internal Panel pnlPanel ;
		internal int vShift ;
		internal int hShift ;
		/// <summary>
		/// Nesting depth of lockUpdates calls. Each lockUpdates needs a matching unlockUpdates,
		/// because blockedUpdates reports true only while the count is above zero.
		/// </summary>
		internal int iBlockUpdates ;
		internal string FItemText ;

		/// <summary>
		/// Supplies ppiFix, the field list in cLFMVC.FieldNames and helpEvent to every handler
		/// below. The constructor assigns it before init and Read run, so it must not be null.
		/// </summary>
		protected internal DRAROVEL_ControlLegendForm oParentWindow;

		/// <summary>
		/// Returns false here, so HasPreview is false unless a subclass overrides this.
		/// </summary>
		protected internal virtual bool fget_HasPreview()
		{
			bool result = false;
			return result;
		}

		/// <summary>
		/// Hook that the constructor calls before Read, while the subclass's own constructor body
		/// has not yet run.
		/// </summary>
		protected internal virtual void init()
		{
		}
		protected internal void lockUpdates()
		{
			iBlockUpdates++;
		}
		protected internal void unlockUpdates()
		{
			iBlockUpdates--;
		}
		protected internal bool blockedUpdates()
		{
			bool result = iBlockUpdates > 0;
			return result;
		}
		/// <summary>
		/// Delegates DPI scaling to the parent form, so the result depends on that form's current
		/// PPI.
		/// </summary>
		protected internal int ppiFix(int _value)
		{
			int result = oParentWindow.ppiFix(_value);
			return result;
		}
		/// <summary>
		/// "FIELD" opens the field-factor dialog with Size units and returns the field, factor and
		/// unit through ConstructNumberAsText. "CUSTOM" opens the size form, and its result is the
		/// prefix, the factor, a space, then the unit; for example "SIZE:" + "12" + " " + "pt"
		/// gives "SIZE:12 pt". Any other value, or a cancelled dialog, returns "".
		/// </summary>
		protected internal string doCustomSize(object _sender, DRAROVEL_ComboBoxHelperCustomEventArgs _e)
		{
			DRAROVEL_ControlSizeForm dlgSizes;
			DRAROVEL_ControlFieldFactor dlgFactor;
			string res = "";
			if( _e.Value == "FIELD" )
			{
				dlgFactor = new DRAROVEL_ControlFieldFactor();
				try
				{
					dlgFactor.FillFields(oParentWindow.cLFMVC.FieldNames);
					dlgFactor.FillUnits(DRAROVEL_FieldFactorUnitsType.Size);
					if( dlgFactor.Execute(oParentWindow.helpEvent) == System.Windows.Forms.DialogResult.OK )
					{
						res = LorlaRel.RENNORIX.__Global.ConstructNumberAsText(dlgFactor.cmbFields.Text, dlgFactor.edtFactor.Text, dlgFactor.cmbUnits.Text);
					}
				}
				finally
				{
					// The finally block frees the dialog even when filling or showing it throws.
					object oo = dlgFactor;
					DRAROVEL_RTL.__Global.FreeObject(ref oo);
				}
			}
			else if( _e.Value == "CUSTOM" )
			{
				// The prefix comes from the form's isRotation flag rather than from this handler,
				// so it can still read "ANGLE:".
				dlgSizes = new DRAROVEL_ControlSizeForm(this);
				try
				{
					dlgSizes.FillUnits(false);
					if( dlgSizes.Execute(oParentWindow.helpEvent, null) == DRAROVEL_PvlModalResult.OK )
						res = (dlgSizes.isRotation ? "ANGLE:" : "SIZE:") + dlgSizes.spnFactor.Text + " " + dlgSizes.cmbUnits.Text;
				}
				finally
				{
					object oo = dlgSizes;
					DRAROVEL_RTL.__Global.FreeObject(ref oo);
				}
			}
			return res;
		}
		/// <summary>
		/// Same flow as doCustomSize, with three differences: Measure units, FillRealWorldUnits in
		/// the custom form, and a field dialog shown with a null help event.
		/// </summary>
		protected internal string doCustomRWUnits(object _sender, DRAROVEL_ComboBoxHelperCustomEventArgs _e)
		{
			DRAROVEL_ControlSizeForm dlgSizes;
			DRAROVEL_ControlFieldFactor dlgFactor;
			string res = "";
			if( _e.Value == "FIELD" )
			{
				dlgFactor = new DRAROVEL_ControlFieldFactor();
				try
				{
					dlgFactor.FillFields(oParentWindow.cLFMVC.FieldNames);
					dlgFactor.FillUnits(DRAROVEL_FieldFactorUnitsType.Measure);
					if( dlgFactor.Execute(null) == System.Windows.Forms.DialogResult.OK )
					{
						res = LorlaRel.RENNORIX.__Global.ConstructNumberAsText(dlgFactor.cmbFields.Text, dlgFactor.edtFactor.Text, dlgFactor.cmbUnits.Text);
					}
				}
				finally
				{
					object oo = dlgFactor;
					DRAROVEL_RTL.__Global.FreeObject(ref oo);
				}
			}
			else if( _e.Value == "CUSTOM" )
			{
				dlgSizes = new DRAROVEL_ControlSizeForm(this);
				try
				{
					dlgSizes.FillRealWorldUnits();
					if( dlgSizes.Execute(oParentWindow.helpEvent, null) == DRAROVEL_PvlModalResult.OK )
						res = (dlgSizes.isRotation ? "ANGLE:" : "SIZE:") + dlgSizes.spnFactor.Text + " " + dlgSizes.cmbUnits.Text;
				}
				finally
				{
					object oo = dlgSizes;
					DRAROVEL_RTL.__Global.FreeObject(ref oo);
				}
			}
			return res;
		}
		/// <summary>
		/// Same flow as doCustomSize, but with Angular units for the field factor and
		/// FillUnits(true) for the custom form.
		/// </summary>
		protected internal string doCustomRotation(object _sender, DRAROVEL_ComboBoxHelperCustomEventArgs _e)
		{
			DRAROVEL_ControlSizeForm dlgSizes;
			DRAROVEL_ControlFieldFactor dlgFactor;
			string res = "";
			if( _e.Value == "FIELD" )
			{
				dlgFactor = new DRAROVEL_ControlFieldFactor();
				try
				{
					dlgFactor.FillFields(oParentWindow.cLFMVC.FieldNames);
					dlgFactor.FillUnits(DRAROVEL_FieldFactorUnitsType.Angular);
					if( dlgFactor.Execute(oParentWindow.helpEvent) == System.Windows.Forms.DialogResult.OK)
					{
						res = LorlaRel.RENNORIX.__Global.ConstructNumberAsText(
							dlgFactor.cmbFields.Text,
							dlgFactor.edtFactor.Text,
							dlgFactor.cmbUnits.Text
						);
					}
				}
				finally
				{
					object oo = dlgFactor;
					DRAROVEL_RTL.__Global.FreeObject(ref oo);
				}
			}
			else if( _e.Value == "CUSTOM" )
			{
				dlgSizes = new DRAROVEL_ControlSizeForm(this);
				try
				{
					dlgSizes.FillUnits(true);
					if( dlgSizes.Execute(oParentWindow.helpEvent, null) == DRAROVEL_PvlModalResult.OK )
						res = (dlgSizes.isRotation ? "ANGLE:" : "SIZE:") + dlgSizes.spnFactor.Text + " " + dlgSizes.cmbUnits.Text;
				}
				finally
				{
					object oo = dlgSizes;
					DRAROVEL_RTL.__Global.FreeObject(ref oo);
				}
			}
			return res;
		}
		/// <summary>
		/// Handles four entries: "SYMBOL", "TEXTURE", "CODE" and "FIELD". The first three return
		/// ConstructParamAsText(kind, value, "") with an empty third part. "FIELD" returns a number
		/// text built with NoScale units.
		/// </summary>
		protected internal string doCustomPattern(object _sender, DRAROVEL_ComboBoxHelperCustomEventArgs _e)
		{
			DRAROVEL_ControlSymbology dlgSymbol;
			DRAROVEL_ControlLegendBMP dlgBitmap;
			DRAROVEL_LineSymbolEditor dlgCode;
			DRAROVEL_ControlFieldFactor dlgFactor;
			string res = "";
			string _extra;
			string ovval = null, ovkind = null, _extra2 = null;

			if( _e.Value == "SYMBOL" )
			{
				dlgSymbol = new DRAROVEL_ControlSymbology(this);
				try
				{
					if( dlgSymbol.Execute("",oParentWindow.helpEvent, null) == DRAROVEL_PvlModalResult.OK )
					{
						// If the user clicks OK without picking a symbol, the result stays "".
						if( dlgSymbol.Symbol != null )
						{
							res = LorlaRel.RENNORIX.__Global.ConstructParamAsText("SYMBOL", dlgSymbol.Symbol.Name, "");
						}
					}
				}
				finally
				{
					object oo = dlgSymbol;
					DRAROVEL_RTL.__Global.FreeObject(ref oo);
				}
			}
			else if( _e.Value == "TEXTURE" )
			{
				dlgBitmap = new DRAROVEL_ControlLegendBMP();
				try
				{
					if( dlgBitmap.Execute("", oParentWindow.helpEvent) == System.Windows.Forms.DialogResult.OK )
					{
						// A texture is recorded by its bitmap path, not its pixels.
						if( dlgBitmap.Bitmap != null )
						{
							res = LorlaRel.RENNORIX.__Global.ConstructParamAsText("TEXTURE", dlgBitmap.Bitmap.Path, "");
						}
					}
				}
				finally
				{
					object oo = dlgBitmap;
					DRAROVEL_RTL.__Global.FreeObject(ref oo);
				}
			}
			else if( _e.Value == "CODE" )
			{
				dlgCode = new DRAROVEL_LineSymbolEditor(true);
				try
				{
					// The sender must be a DRAROVEL_PenStyleComboBox; any other sender makes the cast
					// null and throws here. The current value seeds the editor only when it
					// already holds a CODE entry.
					LorlaRel.RENNORIX.__Global.SplitParamAsText((_sender as DRAROVEL_PenStyleComboBox).Value, ref ovkind, ref ovval, ref _extra2);
					if( ovkind == "CODE" )
					{
						_extra = ovval;
					}
					else
					{
						_extra = "";
					}
					// The editor starts with the current CODE value, or empty; on OK the edited
					// symbol is turned into text by string concatenation.
					if( dlgCode.Execute(_extra, oParentWindow.helpEvent) == System.Windows.Forms.DialogResult.OK )
					{
						res = LorlaRel.RENNORIX.__Global.ConstructParamAsText("CODE", "" + dlgCode.Symbol, "");
					}
				}
				finally
				{
					object oo = dlgCode;
					DRAROVEL_RTL.__Global.FreeObject(ref oo);
				}
			}
			else if( _e.Value == "FIELD" )
			{
				dlgFactor = new DRAROVEL_ControlFieldFactor();
				try
				{
					dlgFactor.FillFields(oParentWindow.cLFMVC.FieldNames);
					dlgFactor.FillUnits(DRAROVEL_FieldFactorUnitsType.NoScale);
					if( dlgFactor.Execute(oParentWindow.helpEvent) == System.Windows.Forms.DialogResult.OK )
					{
						res = LorlaRel.RENNORIX.__Global.ConstructNumberAsText(dlgFactor.cmbFields.Text, dlgFactor.edtFactor.Text, dlgFactor.cmbUnits.Text);
					}
				}
				finally
				{
					object oo = dlgFactor;
					DRAROVEL_RTL.__Global.FreeObject(ref oo);
				}
			}
			return res;
		}
		/// <summary>
		/// "FIELD" returns only the chosen field name under the kind "FIELD"; the factor and unit
		/// typed in the dialog are not used. "CUSTOM" opens the colour dialog starting from white
		/// and returns the selected colour's ARGB value, cast to int and written in hex, under the
		/// kind "ARGB".
		/// </summary>
		protected internal string doCustomColor(object _sender, DRAROVEL_ComboBoxHelperCustomEventArgs _e)
		{
			DRAROVEL_ColorDialog dlg;
			DRAROVEL_ControlFieldFactor dlgFactor;
			string res = "";
			if( _e.Value == "FIELD" )
			{
				dlgFactor = new DRAROVEL_ControlFieldFactor();
				try
				{
					dlgFactor.FillFields(oParentWindow.cLFMVC.FieldNames);
					dlgFactor.FillUnits(DRAROVEL_FieldFactorUnitsType.NoScale);
					if( dlgFactor.Execute(oParentWindow.helpEvent) == System.Windows.Forms.DialogResult.OK )
					{
						res = LorlaRel.RENNORIX.__Global.ConstructParamAsText(
							"FIELD",
							dlgFactor.cmbFields.Text,
							""
						);
					}
				}
				finally
				{
					object oo = dlgFactor;
					DRAROVEL_RTL.__Global.FreeObject(ref oo);
				}
			}
			else if( _e.Value == "CUSTOM" )
			{
				dlg = new DRAROVEL_ColorDialog();
				try
				{
					if( dlg.Execute(DRAROVEL_Color.White, oParentWindow.helpEvent) == System.Windows.Forms.DialogResult.OK )
					{
						res = LorlaRel.RENNORIX.__Global.ConstructParamAsText(
							"ARGB",
							DRAROVEL_RTL.__Global.IntToHex(((int)dlg.AlphaColor.ARGB),2),
							""
						);
					}
				}
				finally
				{
					object oo = dlg;
					DRAROVEL_RTL.__Global.FreeObject(ref oo);
				}
			}
			return res;
		}
		/// <summary>
		/// Renders an area-fill sample of size _e.Width by _e.Height. The map's PPI is taken from
		/// this control's horizontal DPI, so symbol sizes match the screen. The polygon fills the
		/// box centred on the origin, with its bottom edge raised by 1. For w=40 and h=20 the
		/// corners are (-20,-9), (-20,10), (20,10) and (20,-9).
		/// </summary>
		protected internal DRAROVEL_Bitmap doGetBitmapAreaFill(object _sender, DRAROVEL_ComboBoxHelperGetBitmapEventArgs _e)
		{
			T_scrollablePanel pwnd = this;
			DRAROVEL_ViewerBmp map;
			DRAROVEL_LayerVector lv;
			DRAROVEL_Shape shp, lbl;
			int w = _e.Width;
			int h = _e.Height;

			map = new DRAROVEL_ViewerBmp(w, h);
			try
			{
				// CreateGraphics needs this control's window handle, and the Graphics object is
				// disposed as soon as the DPI has been read.
				Graphics graph = pwnd.CreateGraphics();
				map.CustomPPI = (int)DRAROVEL_RTL.__Global.RoundS(graph.DpiX);
				graph.Dispose();

				map.Color = DRAROVEL_Color.None;
				lv = new DRAROVEL_LayerVector();
				map.Add(lv);
				shp = lv.CreateShape(DRAROVEL_ShapeType.Polygon);

				shp.Lock(DRAROVEL_Lock.Extent);
				shp.AddPart();
				shp.AddPoint(LorlaRel.RENNORIX.__Global.GisPoint(-w/2.0, (-h/2.0)+1));
				shp.AddPoint(LorlaRel.RENNORIX.__Global.GisPoint(-w/2.0, h/2.0));
				shp.AddPoint(LorlaRel.RENNORIX.__Global.GisPoint(w/2.0, h/2.0));
				shp.AddPoint(LorlaRel.RENNORIX.__Global.GisPoint(w/2.0, (-h/2.0)+1));
				shp.Unlock();

				shp.Params.Area.OutlineWidth = 0;
				// Parsing the pattern text first fills in Pattern, Bitmap and Symbol, which the
				// size and label checks below read.
				shp.Params.Area.PatternAsText = _e.Value;
				shp.Params.Area.SymbolGap = 0;
				// A negative size is used, and it is rescaled below when the pattern resolves to a
				// symbol.
				shp.Params.Area.SymbolSize = -h;
				// A font symbol gets three quarters of the height; for h=20 the size is -15. Other
				// symbols scale by width over height; for h=20 and a 30x10 symbol the size is -60.
				if (shp.Params.Area.Symbol != null)
				{
					if (shp.Params.Area.Symbol is DRAROVEL_SymbolFont)
						shp.Params.Area.SymbolSize = (-h * 3) / 4;
					else
						shp.Params.Area.SymbolSize = (int)DRAROVEL_RTL.__Global.RoundS((double)(-h * shp.Params.Area.Symbol.Width) /
							shp.Params.Area.Symbol.Height);
				}
				shp.Params.Area.Color = DRAROVEL_RTL.__Global.GISColor(_e.ForeColor);

				// A plain clear or solid brush with no bitmap and no symbol would give an empty or
				// flat swatch, so a centred text label names it instead. Solid is redrawn as a
				// clear box with a 1-pixel outline and the label "solid".
				if (((shp.Params.Area.Pattern == DRAROVEL_BrushStyle.Clear) ||
					(shp.Params.Area.Pattern == DRAROVEL_BrushStyle.Solid)) &&
					DRAROVEL_Bitmap.IsNilOrEmpty(shp.Params.Area.Bitmap) &&
					(shp.Params.Area.Symbol == null))
				{
					lbl = lv.CreateShape(DRAROVEL_ShapeType.Point);
					lbl.Lock(DRAROVEL_Lock.Extent);
					lbl.AddPart();
					lbl.AddPoint(LorlaRel.RENNORIX.__Global.GisPoint(0, 0));
					lbl.Unlock();

					if (shp.Params.Area.Pattern == DRAROVEL_BrushStyle.Clear)
					{
						lbl.Params.Labels.Value = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_BRUSH_TRANSPARENT);
					}
					else
					{
						shp.Params.Area.OutlineWidth=1;
						shp.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
						lbl.Params.Labels.Value = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_BRUSH_SOLID);
					}
					lbl.Params.Labels.Position = DRAROVEL_LabelPosition.MiddleCenter;
					lbl.Params.Labels.FontName = _e.Font.Name;
					lbl.Params.Labels.FontSize = DRAROVEL_ParamsLabelFont.PtToFontSize((int)DRAROVEL_RTL.__Global.RoundS(_e.Font.Size));
					lbl.Params.Labels.Color = DRAROVEL_RTL.__Global.GISColor(_e.ForeColor);
					lbl.Params.Labels.FontColor = DRAROVEL_RTL.__Global.GISColor(_e.ForeColor);
					// A marker size of 0 makes the label point draw only its text.
					lbl.Params.Marker.Size = 0;
				}
				map.FullExtent();
				map.Draw();
				((System.Drawing.Bitmap)(map.Bitmap)).MakeTransparent();
				DRAROVEL_Bitmap bmp = new DRAROVEL_Bitmap();
				// The bitmap is copied before the finally block frees the map, and the map is
				// freed on both return and exception.
				bmp.LoadFromBitmap(map.Bitmap, _e.Value);
				return bmp;
			}
			finally
			{
				object oo = map;
				DRAROVEL_RTL.__Global.FreeObject(ref oo);
			}
		}
		/// <summary>
		/// Renders a line-style sample as a horizontal arc through y=0. Plain line symbols
		/// (DRAROVEL_SymbolLineEx or DRAROVEL_SymbolLine) and styles without a symbol span 70% of
		/// each half-width. Any other symbol runs from -0.35·w to the right edge and gets a width
		/// of -(h·4)/5; for h=20 that is -16. All other cases draw at "SIZE:2dip".
		/// </summary>
		protected internal DRAROVEL_Bitmap doGetBitmapAreaOutline(object _sender, DRAROVEL_ComboBoxHelperGetBitmapEventArgs _e)
		{
			T_scrollablePanel pwnd = this;
			DRAROVEL_ViewerBmp map;
			DRAROVEL_LayerVector lv;
			DRAROVEL_Shape shp, lbl;
			int w = _e.Width;
			int h = _e.Height;

			bool noStipple;

			map = new DRAROVEL_ViewerBmp(w, h);
			try
			{
				Graphics graph = pwnd.CreateGraphics();
				map.CustomPPI = (int)DRAROVEL_RTL.__Global.RoundS(graph.DpiX);
				graph.Dispose();

				map.Color = DRAROVEL_Color.None;
				lv = new DRAROVEL_LayerVector();
				map.Add(lv);
				shp = lv.CreateShape(DRAROVEL_ShapeType.Arc);
				shp.Params.Line.StyleAsText = _e.Value;

				noStipple = false;
				// Style text is parsed before this point, so the symbol test reflects _e.Value.
				if (shp.Params.Line.Symbol is DRAROVEL_SymbolLineEx)
					noStipple = true;
				else
				if (shp.Params.Line.Symbol is DRAROVEL_SymbolLine)
					noStipple = true;

				shp.Lock(DRAROVEL_Lock.Extent);
				shp.AddPart();
				if ((shp.Params.Line.Symbol != null) && !noStipple)
				{
					shp.AddPoint(LorlaRel.RENNORIX.__Global.GisPoint((-w/2.0) *0.7, 0));
					shp.AddPoint(LorlaRel.RENNORIX.__Global.GisPoint(w/2.0, 0));
				}
				else
				{
					shp.AddPoint(LorlaRel.RENNORIX.__Global.GisPoint((-w/2.0) *0.7, 0));
					shp.AddPoint(LorlaRel.RENNORIX.__Global.GisPoint((w/2.0) *0.7, 0));
				}
				shp.Unlock();

				shp.Params.Line.Color = DRAROVEL_RTL.__Global.GISColor(_e.ForeColor);
				shp.Params.Line.OutlineColor = DRAROVEL_RTL.__Global.GISColor(_e.ForeColor);
				if (shp.Params.Line.Symbol != null)
				{
					if (!noStipple)
						shp.Params.Line.Width = -(h * 4) / 5;
					else
						shp.Params.Line.WidthAsText = "SIZE:2dip";
				}
				else
					shp.Params.Line.WidthAsText = "SIZE:2dip";

				// A clear pen draws nothing, so a centred label is added in its place, styled like
				// the fill label.
				if (shp.Params.Line.Style == DRAROVEL_PenStyle.Clear)
				{
					lbl = lv.CreateShape(DRAROVEL_ShapeType.Point);
					lbl.Lock(DRAROVEL_Lock.Extent);
					lbl.AddPart();
					lbl.AddPoint(LorlaRel.RENNORIX.__Global.GisPoint(0, 0));
					lbl.Unlock();

					lbl.Params.Labels.Value = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_BRUSH_CLEAR);
					lbl.Params.Labels.Position = DRAROVEL_LabelPosition.MiddleCenter;
					lbl.Params.Labels.FontName = _e.Font.Name;
					lbl.Params.Labels.FontSize = DRAROVEL_ParamsLabelFont.PtToFontSize((int)DRAROVEL_RTL.__Global.RoundS(_e.Font.Size));
					lbl.Params.Labels.Color = DRAROVEL_RTL.__Global.GISColor(_e.ForeColor);
					lbl.Params.Labels.FontColor = DRAROVEL_RTL.__Global.GISColor(_e.ForeColor);
					lbl.Params.Marker.Size = 0;
				}
				// A fixed visible extent of half the bitmap height is used instead of FullExtent.
				// For h=20 the view spans y from -5 to 5, which keeps the zero-height arc centred.
				map.VisibleExtent = LorlaRel.RENNORIX.__Global.GisExtent(-w / 2.0, -h / 4.0, w / 2.0, h / 4.0);
				map.Draw();
				DRAROVEL_Bitmap bmp = new DRAROVEL_Bitmap();
				bmp.LoadFromBitmap(map.Bitmap, _e.Value);
				return bmp;
			}
			finally
			{
				object oo = map;
				DRAROVEL_RTL.__Global.FreeObject(ref oo);
			}
		}
		/// <summary>
		/// Renders a marker sample as one point at the origin. The layer extent is set to the whole
		/// bitmap box before FullExtent, so the view does not collapse onto the single point. The
		/// marker size starts at -h·3/4. A non-font symbol instead scales by width over height,
		/// with a zero height treated as 1; for h=20 and a 10x5 symbol the size is -40.
		/// </summary>
		protected internal DRAROVEL_Bitmap doGetBitmapMarkerStyle(object _sender, DRAROVEL_ComboBoxHelperGetBitmapEventArgs _e)
		{
			T_scrollablePanel pwnd = this;

			DRAROVEL_ViewerBmp map;
			DRAROVEL_LayerVector lv;
			DRAROVEL_Shape shp;
			int w = _e.Width;
			int h = _e.Height;
			int shpSize;


			map = new DRAROVEL_ViewerBmp(w, h);
			try
			{
				Graphics graph = pwnd.CreateGraphics();
				map.CustomPPI = (int)DRAROVEL_RTL.__Global.RoundS(graph.DpiX);
				graph.Dispose();

				map.Color = DRAROVEL_Color.None;
				lv = new DRAROVEL_LayerVector();
				map.Add(lv);
				lv.Extent = LorlaRel.RENNORIX.__Global.GisExtent(-w / 2.0, -h / 2.0, w / 2.0, h / 2.0);
				shp = lv.CreateShape(DRAROVEL_ShapeType.Point);
				shp.Lock(DRAROVEL_Lock.Extent);
				shp.AddPart();
				shp.AddPoint(LorlaRel.RENNORIX.__Global.GisPoint(0, 0));
				shp.Unlock();
				map.FullExtent();
				shp.Params.Marker.StyleAsText = _e.Value;
				shp.Params.Marker.Color = DRAROVEL_RTL.__Global.GISColor(_e.ForeColor);
				shp.Params.Marker.OutlineColor = DRAROVEL_RTL.__Global.GISColor(_e.ForeColor);
				shp.Params.Marker.Size = -h * 3 / 4;
				if (shp.Params.Marker.Symbol != null)
				{
					shpSize = shp.Params.Marker.Symbol.Height;
					if (shpSize == 0)
						shpSize = 1;
					if (shp.Params.Marker.Symbol is DRAROVEL_SymbolFont)
					{
						shp.Params.Marker.Size = (-h * 3) / 4;
						// Font markers draw with no outline.
						shp.Params.Marker.OutlineWidth = 0;
					}
					else
						shp.Params.Marker.Size = (int)DRAROVEL_RTL.__Global.RoundS((double)(-h * shp.Params.Marker.Symbol.Width) / shpSize);
				}
				map.Draw();
				DRAROVEL_Bitmap bmp = new DRAROVEL_Bitmap();
				bmp.LoadFromBitmap(map.Bitmap, _e.Value);
				return bmp;
			}
			finally
			{
				object oo = map;
				DRAROVEL_RTL.__Global.FreeObject(ref oo);
			}
		}
		/// <summary>
		/// Loads the page's values. The constructor calls it after init, and it does nothing in
		/// this class.
		/// </summary>
		public virtual void Read()
		{
		}
		/// <summary>
		/// Counterpart of Read for storing the page's values; it does nothing in this class.
		/// </summary>
		public virtual void Write()
		{
		}
		/// <summary>
		/// Preview hooks for subclasses; they do nothing in this class.
		/// </summary>
		public virtual void PreparePreview(IGIS_Viewer _viewer)
		{
		}
		public virtual void UpdatePreview()
		{
		}
		/// <summary>
		/// The order of steps matters: the parent form is stored before init and Read, because
		/// overrides can use it. Both hooks run from this base constructor, before any subclass
		/// constructor body. The panel starts at 256x256, borderless, with AutoScroll on.
		/// </summary>
		public T_scrollablePanel(DRAROVEL_ControlLegendForm _pwnd) : base()
		{
			AutoScroll = true;
			oParentWindow = _pwnd;
			Width = 256;
			Height = 256;
			BorderStyle = System.Windows.Forms.BorderStyle.None;
			vShift = 0;
			hShift = 0;
			pnlPanel = this;
			init();
			Read();
		}
			
		public Panel Panel
		{
			get
			{
				return pnlPanel;
			}
		}

		public string ItemText
		{
			get
			{
				return FItemText;
			}
			set
			{
				FItemText = value;
			}
		}

		/// <summary>
		/// Reads through the virtual fget_HasPreview, so a subclass override decides the value.
		/// </summary>
		public bool HasPreview
		{
			get
			{
				return fget_HasPreview();
			}
		}
	}	
}
