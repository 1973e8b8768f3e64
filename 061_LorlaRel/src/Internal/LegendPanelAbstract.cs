/*
 * Provides the base WinForms panel for a page of a legend editor, tied to the owning
 * DRAROVEL_ControlLegendForm passed to the constructor. The constructor stores that form, sizes
 * and styles the panel, then calls the virtual init and Read hooks, so subclass overrides run
 * before the subclass constructor body. The Custom*Value helpers answer a combo box's "custom"
 * request: they open a dialog for the chosen item and turn an OK result into parameter text, or
 * return an empty string. The Render*Bitmap helpers draw a sample of a style text into an
 * off-screen viewer and return it as a bitmap. A lock counter lets callers mark a span in which
 * updates are held back.
 */
namespace Internal {
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using LorlaRel.RENNORIX.WinForms;
using LorlaRel.RENNORIX.PVL;

/// <summary>
///   DRAROVEL_ControlLegendAbstract panel
/// </summary>
[ToolboxItem(false)]
internal class LegendPanelAbstract : System.Windows.Forms.Panel
{
    /// <summary>
    /// Returns the panel field, which the constructor sets to this instance, so callers get the
    /// panel itself.
    /// </summary>
    public System.Windows.Forms.Panel Panel {
        get { return panel; }
    }
    /// <summary>
    /// Default reports no preview; subclasses that draw a preview override this, and outside
    /// callers read it through GetHasPreview.
    /// </summary>
    virtual protected internal bool fget_HasPreview()
    {
        bool b = false;
        return b;
    }

    /// <summary>
    /// Hook called by the constructor before Read, after legendForm has been assigned; empty here.
    /// </summary>
    virtual protected internal void init()
    {
    }

    /// <summary>
    /// Locks nest: each LockUpdate adds one to lockCount and must be paired with one UnlockUpdate,
    /// since IsUpdateLocked only reports whether the count is above zero.
    /// </summary>
    protected internal void LockUpdate() {
        lockCount++;
    }

    /// <summary>
    /// There is no lower bound, so an UnlockUpdate without a matching LockUpdate takes the count
    /// below zero and the next LockUpdate leaves the panel unlocked.
    /// </summary>
    protected internal void UnlockUpdate() {
        lockCount--;
    }

    protected internal bool IsUpdateLocked() {
        return ( lockCount > 0 );
    }

    /// <summary>
    /// Scales a pixel count through the owning legend form's ppiFix, so it needs legendForm, which
    /// the constructor sets.
    /// </summary>
    protected internal int ScalePixels(int _Pixels) {
        return  legendForm.ppiFix( _Pixels ) ;
    }

    /// <summary>
    /// Builds the text for a size combo box's custom item. "FIELD" opens a field-factor dialog with
    /// size units, and "CUSTOM" opens a size dialog. Any other value returns an empty string. The
    /// callback writes the captured retV, and the method returns whatever retV holds once Execute
    /// returns. It stays empty unless the dialog ended with OK.
    /// </summary>
    protected internal string CustomSizeValue( Object sender, DRAROVEL_ComboBoxHelperCustomEventArgs e)
    {
        string retV = "" ;
        if (e.Value == "FIELD") {
            using (  var frmf = new LorlaRel.RENNORIX.PVL.DRAROVEL_ControlFieldFactor(this) ) {
              // The field list comes from the legend form's cLFMVC, so the dialog only offers
              // fields that the form's model exposes.
              frmf.FillFields( legendForm.cLFMVC.FieldNames ) ;
              frmf.FillUnits( DRAROVEL_FieldFactorUnitsType.Size ) ;

              frmf.Execute( legendForm.helpEvent,
                            _modal_result =>
                            {
                              if ( _modal_result != DRAROVEL_PvlModalResult.OK )
                                return ;

                              // Combines the chosen field, factor and unit into one number text,
                              // using the same builder as the measure and rotation helpers.
                              retV = LorlaRel.RENNORIX.__Global.ConstructNumberAsText( frmf.cmbFields.Text,
                                                                                  frmf.spnFactor.Text,
                                                                                  frmf.cmbUnits.Text
                                                                                ) ;
                            }
                          ) ;
            }
        }
        else if (e.Value == "CUSTOM") {
            var dlg = new DRAROVEL_ControlSizeForm(this);

            // FillUnits(false) loads the non-angular unit list; CustomRotationValue passes true
            // for the angular list.
            dlg.FillUnits(false);
            dlg.Execute( legendForm.helpEvent,
                         _modal_result =>
                         {
                           if ( _modal_result != DRAROVEL_PvlModalResult.OK )
                             return ;

                           // The prefix follows the dialog's isRotation flag, not the method name:
                           // factor "5" with unit "pt" gives "SIZE:5 pt", or "ANGLE:5 pt" when the
                           // flag is set.
                           if ( dlg.isRotation )
                             retV = "ANGLE:" + dlg.spnFactor.Text +
                                     " " + dlg.cmbUnits.Text ;
                           else
                             retV = "SIZE:" + dlg.spnFactor.Text +
                                     " " + dlg.cmbUnits.Text ;
                         }
                        ) ;
        }
        return retV ;
    }

    /// <summary>
    /// Same flow as CustomSizeValue, but "FIELD" offers measure units and "CUSTOM" loads real-world
    /// units instead of screen units; the result is empty unless OK is chosen.
    /// </summary>
    protected internal string CustomMeasureValue( Object sender, DRAROVEL_ComboBoxHelperCustomEventArgs e)
    {
        string retV = "" ;

        if (e.Value == "FIELD") {
            using ( var frmf = new LorlaRel.RENNORIX.PVL.DRAROVEL_ControlFieldFactor(this) ) {
              frmf.FillFields( legendForm.cLFMVC.FieldNames ) ;
              frmf.FillUnits( DRAROVEL_FieldFactorUnitsType.Measure ) ;

              frmf.Execute( legendForm.helpEvent,
                            _modal_result =>
                            {
                              if ( _modal_result != DRAROVEL_PvlModalResult.OK )
                                return ;

                              retV = LorlaRel.RENNORIX.__Global.ConstructNumberAsText( frmf.cmbFields.Text,
                                                                                  frmf.spnFactor.Text,
                                                                                  frmf.cmbUnits.Text
                                                                                ) ;
                            }
                          ) ;
            }
        }
        else if (e.Value == "CUSTOM") {
            var dlg = new DRAROVEL_ControlSizeForm(this);

            dlg.FillRealWorldUnits();
            dlg.Execute( legendForm.helpEvent,
                         _modal_result =>
                         {
                           if ( _modal_result != DRAROVEL_PvlModalResult.OK )
                             return ;

                           if ( dlg.isRotation )
                             retV = "ANGLE:" + dlg.spnFactor.Text +
                                     " " + dlg.cmbUnits.Text ;
                           else
                             retV = "SIZE:" + dlg.spnFactor.Text +
                                     " " + dlg.cmbUnits.Text ;
                         }
                        ) ;
        }
        return retV ;
    }

    /// <summary>
    /// Same flow as CustomSizeValue for rotation values: "FIELD" offers angular units and "CUSTOM"
    /// loads the angular list through FillUnits(true).
    /// </summary>
    protected internal string CustomRotationValue( Object sender, DRAROVEL_ComboBoxHelperCustomEventArgs e)
    {
        string retV = "";

        if (e.Value == "FIELD")
        {
            using (var frmf = new LorlaRel.RENNORIX.PVL.DRAROVEL_ControlFieldFactor(this))
            {
                frmf.FillFields(legendForm.cLFMVC.FieldNames);
                frmf.FillUnits(DRAROVEL_FieldFactorUnitsType.Angular);
                frmf.Execute(
                    legendForm.helpEvent,
                    _modal_result =>
                    {
                        if (_modal_result != DRAROVEL_PvlModalResult.OK)
                            return;
                        retV = LorlaRel.RENNORIX.__Global.ConstructNumberAsText(
                            frmf.cmbFields.Text,
                            frmf.spnFactor.Text,
                            frmf.cmbUnits.Text
                        );
                    }
                );
            }
        }
        else if ( e.Value == "CUSTOM" ) {
            var dlg = new DRAROVEL_ControlSizeForm(this);

            dlg.FillUnits(true);
            dlg.Execute( legendForm.helpEvent,
                         _modal_result =>
                         {
                           if ( _modal_result != DRAROVEL_PvlModalResult.OK )
                             return ;

                           // As in the other helpers, isRotation alone picks "ANGLE:" or "SIZE:",
                           // so the text depends on the dialog state after it closes.
                           if ( dlg.isRotation )
                             retV = "ANGLE:" + dlg.spnFactor.Text +
                                     " " + dlg.cmbUnits.Text ;
                           else
                             retV = "SIZE:" + dlg.spnFactor.Text +
                                     " " + dlg.cmbUnits.Text ;
                         }
                        ) ;
        }

        return retV ;
    }

    /// <summary>
    /// Builds the text for a pattern combo box. "SYMBOL", "TEXTURE" and "FIELD" each open a dialog
    /// and return a parameter text named after the choice. "CODE" opens a line symbol editor seeded
    /// with the current code. Any other value, or a cancelled dialog, gives an empty string.
    /// </summary>
    protected internal string CustomPatternValue( Object sender, DRAROVEL_ComboBoxHelperCustomEventArgs e)
    {
      string retV = "" ;
      string prefix = null;
      string val = null;
      string dummy = null;
      string symbol;

      if (e.Value == "SYMBOL") {
          var frms = new DRAROVEL_ControlSymbology(this);

          frms.Execute("",  legendForm.helpEvent,
                       _modal_result =>
                       {
                         if ( _modal_result != DRAROVEL_PvlModalResult.OK )
                           return ;

                         // If OK is chosen but no symbol is selected, the result stays empty.
                         if ( frms.Symbol != null )
                           retV = LorlaRel.RENNORIX.__Global.ConstructParamAsText( "SYMBOL", frms.Symbol.Name, "" ) ;
                       }
                      );
      }
      else if (e.Value == "TEXTURE") {
          var frmb = new DRAROVEL_ControlBitmap(this);

          frmb.Execute("", legendForm.helpEvent,
                       _modal_result =>
                       {
                         if ( _modal_result != DRAROVEL_PvlModalResult.OK )
                           return ;

                         // The texture parameter stores the chosen bitmap's path, not its pixels.
                         retV = LorlaRel.RENNORIX.__Global.ConstructParamAsText( "TEXTURE", frmb.Bitmap.Path, "" ) ;
                       }
                      );
      }
      else if (e.Value == "CODE") {
        using ( var dlg = new LorlaRel.RENNORIX.WinForms.DRAROVEL_LineSymbolEditor(true)) {

            // Precondition for "CODE": sender must be a DRAROVEL_PenStyleComboBox. Its current
            // Value is split into prefix, value and a third part that is ignored here.
            LorlaRel.RENNORIX.__Global.SplitParamAsText( ( sender as DRAROVEL_PenStyleComboBox ).Value, ref prefix, ref val, ref dummy);
            // Only an existing "CODE" value seeds the editor; any other current style starts it
            // with an empty code.
            if ( (prefix == "CODE") )
              symbol = val ;
            else
              symbol = "" ;

            // Unlike the other branches, this editor returns a DialogResult directly, and the
            // symbol is turned into text by concatenating it with an empty string.
            if ( dlg.Execute( symbol, legendForm.helpEvent ) == System.Windows.Forms.DialogResult.OK )
               retV = LorlaRel.RENNORIX.__Global.ConstructParamAsText( "CODE", "" + dlg.Symbol , "" ) ;
        }
      }
      else if (e.Value == "FIELD") {
        using ( var frmf = new LorlaRel.RENNORIX.PVL.DRAROVEL_ControlFieldFactor(this) ) {

          frmf.FillFields( legendForm.cLFMVC.FieldNames ) ;
          // NoScale units are loaded, but only the field name is kept in the result; factor and
          // units are dropped.
          frmf.FillUnits( DRAROVEL_FieldFactorUnitsType.NoScale ) ;

          frmf.Execute( legendForm.helpEvent,
                        _modal_result =>
                        {
                          if ( _modal_result != DRAROVEL_PvlModalResult.OK )
                            return ;

                          retV = LorlaRel.RENNORIX.__Global.ConstructParamAsText( "FIELD", frmf.cmbFields.Text, "" ) ;
                        }
                       ) ;
        }
      }
      return retV ;
    }

    /// <summary>
    /// Builds the text for a shield combo box. "SYMBOL" opens the symbology dialog limited to SVG
    /// symbols in the "Shields" category. "nil" is passed back unchanged as "nil". Any other value,
    /// a cancel, or OK with no symbol returns an empty string.
    /// </summary>
    protected internal string CustomShieldValue( Object sender, DRAROVEL_ComboBoxHelperCustomEventArgs e)
    {
      string retV = "" ;

      if (e.Value == "SYMBOL") {
          var frmf= new DRAROVEL_ControlSymbology(this);

          frmf.OnlySVG = true;
          frmf.OnlyCategory = "Shields";
          frmf.Execute("", legendForm.helpEvent,
                       _modal_result =>
                       {
                         if ( _modal_result != DRAROVEL_PvlModalResult.OK )
                           return ;

                         if ( frmf.Symbol != null )
                           retV = LorlaRel.RENNORIX.__Global.ConstructParamAsText( "SYMBOL", frmf.Symbol.Name, "" ) ;
                       }
                      );
      }
      else if (e.Value == "nil") {
        retV = "nil" ;
      }

      return retV ;
    }

    /// <summary>
    /// Builds the text for a color combo box. "FIELD" returns a field parameter carrying the chosen
    /// field and format text. "CUSTOM" opens a color dialog and returns an "ARGB" parameter holding
    /// the chosen color as hex. Other values or a cancel return an empty string.
    /// </summary>
    protected internal string CustomColorValue( Object sender, DRAROVEL_ComboBoxHelperCustomEventArgs e)
    {
      string retV = "" ;
      DRAROVEL_Color color;

      if (e.Value == "FIELD") {
          var frmf= new LorlaRel.RENNORIX.PVL.DRAROVEL_ControlFieldFactor(this);

          frmf.FillFields( legendForm.cLFMVC.FieldNames ) ;
          frmf.FillUnits( DRAROVEL_FieldFactorUnitsType.Color ) ;

          frmf.Execute( legendForm.helpEvent,
                        _modal_result =>
                        {
                          if ( _modal_result != DRAROVEL_PvlModalResult.OK )
                            return ;

                          retV = LorlaRel.RENNORIX.__Global.ConstructParamAsText( "FIELD", frmf.cmbFields.Text, frmf.cmbFormat.Text ) ;
                        }
                       ) ;
      }
      else if (e.Value == "CUSTOM") {
          var frmc = new DRAROVEL_ControlColor(this);

          // The dialog starts from the combo box's current value when the sender is a
          // DRAROVEL_ColorComboBox, and from white for any other sender.
          if ( sender is DRAROVEL_ColorComboBox ) {
              // get initial Color literal
              color = LorlaRel.RENNORIX.WinForms.__Global.convert_color( (sender as DRAROVEL_ColorComboBox).Value ) ;
          }
          else {
              color = DRAROVEL_Color.White ;
          }

          frmc.Execute( color, legendForm.helpEvent,
                        _modal_result =>
                        {
                          if ( _modal_result != DRAROVEL_PvlModalResult.OK )
                            return ;

                          // The ARGB value is cast to int before IntToHex turns it into hex text.
                          retV = LorlaRel.RENNORIX.__Global.ConstructParamAsText( "ARGB",
                                                                            LorlaRel.RTL.__Global.IntToHex((int)frmc.Color.ARGB, 2),
                                                                            ""
                                                                            ) ;
                        }
                       ) ;
      }

      return retV ;
    }

    /// <summary>
    /// Create sample bitmap for a brush style combobox
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">DRAROVEL_ComboBoxHelperGetBitmapEventArgs</param>
    /// <returns>Bitmap</returns>
    protected internal DRAROVEL_Bitmap RenderBrushBitmap( Object sender, DRAROVEL_ComboBoxHelperGetBitmapEventArgs e)
    {
        // The panel is only used to create a Graphics object so the sample is drawn at the
        // screen's horizontal DPI.
        var s = this;

        // The viewer is created at the combo item's pixel size. The finally block frees it on
        // every exit path, including exceptions.
        var vwr = new DRAROVEL_ViewerBmp( e.Width,e.Height)  ;
        try {
            using ( var gr = s.CreateGraphics() ) {
                vwr.CustomPPI = LorlaRel.RTL.__Global.RoundS( gr.DpiX ) ;
            }

            // A None background leaves the area outside the shape uncoloured.
            vwr.Color = DRAROVEL_Color.None ;

            DRAROVEL_LayerVector lv = new DRAROVEL_LayerVector() ;
            vwr.Add( lv );
            // The rectangle is centred on the origin and starts one unit above the bottom edge.
            // For a 40 by 20 item the corners are (-20,-9), (-20,10), (20,10) and (20,-9).
            DRAROVEL_Shape sl = lv.CreateShape(DRAROVEL_ShapeType.Polygon ) as DRAROVEL_Shape;
            sl. Lock ( DRAROVEL_Lock.Extent ) ;
                sl.AddPart() ;
                    sl.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint( -e.Width / 2.0, -e.Height / 2.0 + 1.0)) ;
                    sl.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint( -e.Width / 2.0, +e.Height / 2.0)) ;
                    sl.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint( +e.Width / 2.0, +e.Height / 2.0)) ;
                    sl.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint( +e.Width / 2.0, -e.Height / 2.0 + 1.0)) ;
            sl.Unlock() ;
              sl.Params.Area.OutlineWidth = 0;
              // Parsing the style text here sets Pattern, Bitmap and Symbol, which the size rules
              // below and the text-only test read.
              sl.Params.Area.PatternAsText = e.Value ;
              sl.Params.Area.SymbolGap = 0;
              // The default symbol size is the negated item height, and gap 0 packs symbols edge
              // to edge.
              sl.Params.Area.SymbolSize = -( e.Height );
              if ( sl.Params.Area.Symbol != null ) {
                  if ( sl.Params.Area.Symbol is DRAROVEL_SymbolFont ) {
                      // Font symbols get three quarters of the height with integer arithmetic.
                      // Height 20 gives -20*3 = -60, then -60/4 = -15.
                      sl.Params.Area.SymbolSize = (int)( -( e.Height ) *3/4) ;
                  }
                  else if ( sl.Params.Area.Symbol is DRAROVEL_SymbolHatch ) {
                      // Hatch symbols ignore the item size and use a fixed size of -2 with a gap
                      // of 1.
                      sl.Params.Area.SymbolSize = -2 ;
                      sl.Params.Area.SymbolGap = 1 ;
                  }
                  else {
                      // Other symbols are scaled by their width-to-height ratio. Height 20 with a
                      // 30 by 10 symbol gives -(20*30)/10 = -60.
                      sl.Params.Area.SymbolSize = (int)LorlaRel.RTL.__Global.RoundS(
                                                      (double)( -( e.Height )*sl.Params.Area.Symbol.Width)/(
                                                      (double)(sl.Params.Area.Symbol.Height))
                                                      ) ;
                  }
              }
              sl.Params.Area.Color = LorlaRel.RTL.__Global.GISColor( e.ForeColor ) ;

            // A plain clear or solid brush with no bitmap and no symbol would show nothing useful,
            // so a centred text label names the brush instead.
            if ( ( sl.Params.Area.Pattern == DRAROVEL_BrushStyle.Clear
                || sl.Params.Area.Pattern == DRAROVEL_BrushStyle.Solid
                 )
                 && DRAROVEL_Bitmap.IsNilOrEmpty( sl.Params.Area.Bitmap )
                 && ( sl.Params.Area.Symbol == null )
               ) {
                // text only
                var ptu = lv.CreateShape(DRAROVEL_ShapeType.Point) as DRAROVEL_Shape;
                ptu.Lock ( DRAROVEL_Lock.Extent ) ;
                    ptu.AddPart() ;
                        ptu.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint( 0, 0 )) ;
                ptu.Unlock() ;
                if ( sl.Params.Area.Pattern == DRAROVEL_BrushStyle.Clear ) {
                    ptu.Params.Labels.Value = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_BRUSH_TRANSPARENT  );
                }
                else {
                    // For a solid brush, the fill is switched to clear with a one-unit outline, so
                    // the sample shows a frame around the label instead of a filled block that
                    // would hide it.
                    sl.Params.Area.OutlineWidth = 1;
                    sl.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
                    ptu.Params.Labels.Value = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_BRUSH_SOLID ) ;
                }
                ptu.Params.Labels.Position = DRAROVEL_LabelPosition.MiddleCenter ;
                ptu.Params.Labels.FontName = e.Font.Name ;
                ptu.Params.Labels.FontSize = DRAROVEL_ParamsLabelFont.PtToFontSize( LorlaRel.RTL.__Global.RoundS( e.Font.Size ) ) ;
                ptu.Params.Labels.Color = LorlaRel.RTL.__Global.GISColor( e.ForeColor ) ;
                ptu.Params.Labels.FontColor = LorlaRel.RTL.__Global.GISColor( e.ForeColor ) ;
                // Marker size 0 keeps the point itself invisible so only its label is drawn.
                ptu.Params.Marker.Size = 0;
            }
            // FullExtent frames all shapes, including the label point, before drawing.
            vwr.FullExtent() ;
            vwr.Draw();

            ( vwr.Bitmap as System.Drawing.Bitmap ).MakeTransparent();

            // The rendered image is stored together with the style text e.Value that produced it.
            var retV = new DRAROVEL_Bitmap() ;
            retV.LoadFromBitmap( vwr.Bitmap, e.Value );
            return retV ;
        }
        finally {
            {
                // The viewer is passed by reference through an object variable so FreeObject can
                // release it and hand back the updated reference.
                object __temp_dispose_object = vwr;
                LorlaRel.RTL.__Global.FreeObject( ref __temp_dispose_object );
                vwr = (LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp)__temp_dispose_object;
            };
        }
    }

    /// <summary>
    /// Create sample bitmap for DRAROVEL_PenStyleComboBox
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">DRAROVEL_ComboBoxHelperGetBitmapEventArgs</param>
    /// <returns>Bitmap</returns>
    protected internal DRAROVEL_Bitmap RenderPenBitmap( Object sender, DRAROVEL_ComboBoxHelperGetBitmapEventArgs e)
    {
        // Draws a line sample for a pen style combo box, using the same viewer setup and cleanup
        // as RenderBrushBitmap.
        var s = this;

        var vwr = new DRAROVEL_ViewerBmp( e.Width,e.Height)  ;
        try {
            using ( var gr = s.CreateGraphics() ) {
                vwr.CustomPPI = LorlaRel.RTL.__Global.RoundS( gr.DpiX ) ;
            }
            vwr.Color = DRAROVEL_Color.None ;

            DRAROVEL_LayerVector lv = new DRAROVEL_LayerVector() ;
            vwr.Add( lv );
            DRAROVEL_Shape sl = lv.CreateShape(DRAROVEL_ShapeType.Arc ) as DRAROVEL_Shape;
              // The style text is parsed before any points are added, because the type of the
              // resulting symbol decides the line's length.
              sl.Params.Line.StyleAsText = e.Value ;
              bool custom = false;
              // DRAROVEL_SymbolLineEx and DRAROVEL_SymbolLine count as custom line symbols. Any
              // other symbol is treated as non-custom.
              if ( sl.Params.Line.Symbol is DRAROVEL_SymbolLineEx ) {
                custom = true;
              }
              else if ( sl.Params.Line.Symbol is DRAROVEL_SymbolLine ) {
                custom = true;
              }
            sl. Lock ( DRAROVEL_Lock.Extent ) ;
            sl.AddPart() ;
            // A non-custom symbol runs from 70% of the left half to the right edge. Otherwise the
            // line is symmetric. With width 100 that is -35 to 50 against -35 to 35.
            if ( ( sl.Params.Line.Symbol != null ) &&
                 ( !custom )
               ) {
                sl.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint( -e.Width / 2.0 * 0.7 , 0));
                sl.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint( +e.Width / 2.0 , 0));
            }
            else {
                sl.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint( -e.Width / 2.0 * 0.7 , 0));
                sl.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint( +e.Width / 2.0 * 0.7 , 0));
            }
            sl.Unlock() ;
              sl.Params.Line.Color = LorlaRel.RTL.__Global.GISColor( e.ForeColor ) ;
              sl.Params.Line.OutlineColor = LorlaRel.RTL.__Global.GISColor( e.ForeColor ) ;
              if ( sl.Params.Line.Symbol != null ) {
                  if ( !custom ) {
                      // Non-custom symbols take four fifths of the height, negated. Height 20
                      // gives -20*4/5 = -16.
                      sl.Params.Line.Width = -e.Height * 4/5;
                  }
                  else {
                      // Custom line symbols and plain styles share the fixed width text
                      // "SIZE:2dip".
                      sl.Params.Line.WidthAsText = "SIZE:2dip";
                  }
              }
              else {
                  sl.Params.Line.WidthAsText = "SIZE:2dip";
              }
            // A clear pen draws nothing, so a centred label naming it is added instead.
            if ( sl.Params.Line.Style == DRAROVEL_PenStyle.Clear ){
                // text only
                DRAROVEL_Shape ptu = lv.CreateShape(DRAROVEL_ShapeType.Point ) as DRAROVEL_Shape;
                ptu. Lock ( DRAROVEL_Lock.Extent ) ;
                    ptu.AddPart() ;
                    ptu.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint( 0, 0 )) ;
                ptu.Unlock() ;
                ptu.Params.Labels.Value = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_BRUSH_CLEAR ) ;
                ptu.Params.Labels.Position = DRAROVEL_LabelPosition.MiddleCenter;
                ptu.Params.Labels.FontName = e.Font.Name ;
                ptu.Params.Labels.FontSize = DRAROVEL_ParamsLabelFont.PtToFontSize( LorlaRel.RTL.__Global.RoundS( e.Font.Size ) ) ;
                ptu.Params.Labels.Color = LorlaRel.RTL.__Global.GISColor( e.ForeColor ) ;
                ptu.Params.Labels.FontColor = LorlaRel.RTL.__Global.GISColor( e.ForeColor ) ;
                ptu.Params.Marker.Size = 0;
            }
            // The visible area is set explicitly, not with FullExtent: full item width but only
            // half the height. A 100 by 20 item shows (-50,-5) to (50,5), which keeps the line
            // centred and scaled to the bitmap.
            vwr.VisibleExtent = LorlaRel.RENNORIX.__Global.GisExtent( -e.Width / 2.0, -e.Height / 4.0,e.Width / 2.0, e.Height / 4.0)  ;
            vwr.Draw();

            var retV = new DRAROVEL_Bitmap() ;
            retV.LoadFromBitmap( vwr.Bitmap, e.Value );
            return retV ;
        }
        finally {
            {
                object __temp_dispose_object = vwr;
                LorlaRel.RTL.__Global.FreeObject( ref __temp_dispose_object );
                vwr = (LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp)__temp_dispose_object;
            };
        }
    }

    /// <summary>
    /// Create sample bitmap for DRAROVEL_MarkerStyleComboBox
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">DRAROVEL_ComboBoxHelperGetBitmapEventArgs</param>
    /// <returns>Bitmap</returns>
    protected internal DRAROVEL_Bitmap RenderMarkerBitmap( Object sender, DRAROVEL_ComboBoxHelperGetBitmapEventArgs e)
    {
        // Draws a single marker for a marker style combo box. Its size depends on the parsed
        // symbol and on the aspect ratio of the item.
        var s = this;

        var vwr = new DRAROVEL_ViewerBmp( e.Width,e.Height)  ;
        DRAROVEL_Bitmap retV ;
        bool autocenter = false;
        int  dp;
        float fa;
        float fp;
        try {
            // dp keeps the item height as the default marker size used below.
            dp = e.Height;
            using ( var gr = s.CreateGraphics() ) {
                vwr.CustomPPI = LorlaRel.RTL.__Global.RoundS( gr.DpiX ) ;
            }
            vwr.Color = DRAROVEL_Color.None ;

            DRAROVEL_LayerVector lv = new DRAROVEL_LayerVector() ;
            vwr.Add( lv );
            // Fixing the layer extent to the item's box means FullExtent frames that whole box and
            // not just the single point at the origin.
            lv.Extent = LorlaRel.RENNORIX.__Global.GisExtent( -e.Width / 2.0, -e.Height / 2.0,e.Width / 2.0, e.Height / 2.0)  ;
            DRAROVEL_Shape sptu = lv.CreateShape(DRAROVEL_ShapeType.Point ) as DRAROVEL_Shape;
            sptu.Lock ( DRAROVEL_Lock.Extent ) ;
                sptu.AddPart() ;
                sptu.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint( 0, 0 )) ;
            sptu.Unlock() ;
            vwr.FullExtent() ;
              // The style text is applied after the extent is set; parsing it may create a Symbol,
              // which the sizing below reads.
              sptu.Params.Marker.StyleAsText = e.Value;
              sptu.Params.Marker.Color = LorlaRel.RTL.__Global.GISColor( e.ForeColor ) ;
              sptu.Params.Marker.OutlineColor = LorlaRel.RTL.__Global.GISColor( e.ForeColor ) ;
              // The starting size is three quarters of the height, negated. Height 20 gives -15.
              // This stays when the style has no symbol.
              sptu.Params.Marker.Size = -e.Height * 3 /4;
              if ( sptu.Params.Marker.Symbol != null ) {
                  // The symbol's own AutoCenter value is saved and forced on so the symbol is
                  // centred on the point while drawing. It is put back after Draw.
                  autocenter = sptu.Params.Marker.Symbol.AutoCenter ;
                  sptu.Params.Marker.Symbol.AutoCenter = true ;
                    fp = sptu.Params.Marker.Symbol.NativeHeight;
                    // Zero native sizes are replaced by 1 so the ratios below never divide by
                    // zero.
                    if ( fp == 0 ) fp = 1 ;
                    fa = sptu.Params.Marker.Symbol.NativeWidth ;
                    if ( fa == 0 ) fa = 1 ;
                  if ( sptu.Params.Marker.Symbol is DRAROVEL_SymbolFont ){
                      sptu.Params.Marker.Size = -e.Height * 3 /4;
                      sptu.Params.Marker.OutlineWidth = 0;
                  }
                  else {
                    // Tall or square symbols use the full height. Wide symbols are limited to 80%
                    // of the width. For a 40 by 20 item and a 300 by 100 symbol, 3*20 = 60 exceeds
                    // 32, so the size is -(32*100/300) = -10.67, rounded by RoundS.
                    if ( ( fp ) >= ( fa ) )
                        sptu.Params.Marker.Size = (int)LorlaRel.RTL.__Global.RoundS(
                                                 -(double)( dp  )) ;
                    else if ( ( fa / fp ) * (double)( dp  ) > ( 0.8 * e.Width ) )
                        sptu.Params.Marker.Size = (int)LorlaRel.RTL.__Global.RoundS(
                                                 -( ( 0.8 * e.Width ) * fp / fa )) ;
                    else
                        sptu.Params.Marker.Size = (int)LorlaRel.RTL.__Global.RoundS(
                                                 -(double)( dp  )) ;
                  }
              }
              vwr.Draw();
              // The saved AutoCenter value is put back only when there is a symbol, since only
              // then was it changed.
              if ( sptu.Params.Marker.Symbol != null )
                  sptu.Params.Marker.Symbol.AutoCenter = autocenter ;
              retV = new DRAROVEL_Bitmap() ;
              retV.LoadFromBitmap( vwr.Bitmap, e.Value );
              return retV ;
        }
        finally {
            {
                object __temp_dispose_object = vwr;
                LorlaRel.RTL.__Global.FreeObject( ref __temp_dispose_object );
                vwr = (LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp)__temp_dispose_object;
            };
        }
    }

    /// <summary>
    /// Create sample bitmap for DRAROVEL_MarkerStyleComboBox
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">DRAROVEL_ComboBoxHelperGetBitmapEventArgs</param>
    /// <returns>Bitmap</returns>
    protected internal DRAROVEL_Bitmap RenderShieldBitmap( Object sender, DRAROVEL_ComboBoxHelperGetBitmapEventArgs e)
    {
        // Draws a shield sample. It uses the same framing and the same wide-symbol sizing as
        // RenderMarkerBitmap, but with no font case and no AutoCenter change.
        var s = this;

        var vwr = new DRAROVEL_ViewerBmp( e.Width,e.Height)  ;
            DRAROVEL_Bitmap retV ;
        float fa;
        float fp;
        try {
            using ( var gr = s.CreateGraphics() ) {
                vwr.CustomPPI = LorlaRel.RTL.__Global.RoundS( gr.DpiX ) ;
            }
            vwr.Color = DRAROVEL_Color.None ;

            DRAROVEL_LayerVector lv = new DRAROVEL_LayerVector() ;
            vwr.Add( lv );
            lv.Extent = LorlaRel.RENNORIX.__Global.GisExtent( -e.Width / 2.0, -e.Height / 2.0,e.Width / 2.0, e.Height / 2.0)  ;
            DRAROVEL_Shape sptu = lv.CreateShape(DRAROVEL_ShapeType.Point ) as DRAROVEL_Shape;
            sptu.Lock ( DRAROVEL_Lock.Extent ) ;
                sptu.AddPart() ;
                sptu.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint( 0, 0 )) ;
            sptu.Unlock() ;
            vwr.FullExtent() ;
              sptu.Params.Marker.StyleAsText = e.Value ;
              sptu.Params.Marker.Color = LorlaRel.RTL.__Global.GISColor( e.ForeColor ) ;
              sptu.Params.Marker.OutlineColor = LorlaRel.RTL.__Global.GISColor( e.ForeColor ) ;
              sptu.Params.Marker.Size = -e.Height * 3 /4;
              if ( sptu.Params.Marker.Symbol != null ) {
                    fp = sptu.Params.Marker.Symbol.NativeHeight;
                    if ( fp == 0 ) fp = 1 ;
                    fa = sptu.Params.Marker.Symbol.NativeWidth ;
                    if ( fa == 0 ) fa = 1 ;
                    // Tall or square shields take the full height, negated. Wide shields are
                    // capped so their width stays within 80% of the item width.
                    if ( ( fp ) >= ( fa ) )
                        sptu.Params.Marker.Size = (int)LorlaRel.RTL.__Global.RoundS(
                                                 -(double)( e.Height  )) ;
                    else if ( ( fa / fp ) * (double)( e.Height  ) > ( 0.8 * e.Width ) )
                        sptu.Params.Marker.Size = (int)LorlaRel.RTL.__Global.RoundS(
                                                 -( ( 0.8 * e.Width ) * fp / fa )) ;
                    else
                        sptu.Params.Marker.Size = (int)LorlaRel.RTL.__Global.RoundS(
                                                 -(double)( e.Height  )) ;
              }
              else {
                // With no symbol, for example the "nil" choice, the point shows a centred text
                // label instead of a marker.
                sptu.Params.Labels.Value = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_BRUSH_CLEAR  );
                sptu.Params.Labels.Position = DRAROVEL_LabelPosition.MiddleCenter;
                sptu.Params.Labels.FontName = e.Font.Name ;
                sptu.Params.Labels.FontSize = DRAROVEL_ParamsLabelFont.PtToFontSize( LorlaRel.RTL.__Global.RoundS( e.Font.Size ) ) ;
                sptu.Params.Labels.Color = LorlaRel.RTL.__Global.GISColor( e.ForeColor ) ;
                sptu.Params.Labels.FontColor = LorlaRel.RTL.__Global.GISColor( e.ForeColor ) ;
                // Marker size 0 hides the point so only the label is seen.
                sptu.Params.Marker.Size = 0;
              }
              vwr.Draw();

              retV = new DRAROVEL_Bitmap() ;
              retV.LoadFromBitmap( vwr.Bitmap, e.Value );
              return retV ;
        }
        finally {
            {
                object __temp_dispose_object = vwr;
                LorlaRel.RTL.__Global.FreeObject( ref __temp_dispose_object );
                vwr = (LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp)__temp_dispose_object;
            };
        }
    }

    /// <summary>
    /// Hook called from the constructor right after init; subclasses override it to load their
    /// controls. Empty here.
    /// </summary>
    public virtual void Read() {
    }

    /// <summary>
    /// Counterpart hook to Read for subclasses that store their settings; empty here.
    /// </summary>
    public virtual void Write() {
    }

    /// <summary>
    /// Hook for subclasses that set up a preview on the given viewer; empty here.
    /// </summary>
    public virtual void PreparePreview( LorlaRel.RENNORIX.IGIS_Viewer _viewer ) {
    }

    /// <summary>
    /// Hook for subclasses to refresh their preview; empty here.
    /// </summary>
    public virtual void UpdatePreview() {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="_viewer">
    ///   control owner
    /// </param>
    public LegendPanelAbstract(
                LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegendForm _viewer
              ) : base()
    {
        // AutoScroll lets content larger than the 256 by 256 starting size be scrolled.
        AutoScroll = true;

        // legendForm must be assigned before init and Read below, because overrides and helpers
        // such as ScalePixels use it.
        legendForm   = _viewer ;

        Width  = 256;
        Height = 256;

        BorderStyle = BorderStyle.None;

        offsetX = 0;
        offsetY = 0;

        // The Panel property returns this field.
        panel = this;

        // Overrides of init and Read run here, before any derived constructor body. Derived fields
        // set only in that body are still unset when these calls run.
        init();
        Read();
    }

    private int offsetX;

    private int offsetY;

    private System.Windows.Forms.Panel panel ;

    /// <summary>
    /// Nesting depth for LockUpdate and UnlockUpdate; starts at 0, so the panel starts unlocked.
    /// </summary>
    private int lockCount ;

    /// <summary>
    /// Text stored and returned through SetItemText and GetItemText; it stays null until set.
    /// </summary>
    private string itemText ;

    /// <summary>
    /// The owning legend form. It supplies DPI scaling, the help event passed to every dialog, and
    /// the field names in cLFMVC.
    /// </summary>
    protected LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegendForm legendForm ;

    public string GetItemText() {
      return itemText ;
    }

    public void SetItemText( string value) {
      itemText = value ;
    }

    /// <summary>
    /// Public wrapper over the virtual fget_HasPreview, so callers outside the class hierarchy can
    /// ask whether a preview exists.
    /// </summary>
    public bool GetHasPreview() {
      return fget_HasPreview() ;
    }
}
}
