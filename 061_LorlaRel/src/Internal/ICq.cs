/*
 * Provides a borderless, auto-scrolling WinForms panel that acts as a base page for legend
 * parameters and is owned by a DRAROVEL_ControlLegendForm. Its combo-box callbacks open a
 * field-factor, size, symbol, texture, code or colour dialog and turn the user's confirmed choice
 * into parameter text. Its bitmap generators draw each combo item's preview swatch: they build a
 * temporary off-screen viewer with one vector layer, add a shape styled from the item's text, draw
 * it and copy the result into a new DRAROVEL_Bitmap. The constructor stores the owner before
 * calling init and then Read, and subclasses override those along with Write, PreparePreview and
 * UpdatePreview.
 */
namespace Internal {
  #region ICq

  using System;
  using System.Drawing;
  using System.IO;
  using System.Windows.Forms;
  using System.Windows.Media;

  using LorlaRel.RTL;
  using LorlaRel.RENNORIX;
  using LorlaRel.RENNORIX.WinForms;

  /// <summary>
  ///   Container for symbols.
  /// </summary>
  [System.ComponentModel.ToolboxItem(false)]
  internal class ICq : Panel
  {
      #region

      // Start hidden

      public System.Windows.Forms.Panel oKGz() { return OKXy; }
      /// <summary>
      /// Getter and setter pair for the text held in yKXs; neither checks the value, so null passes
      /// through unchanged.
      /// </summary>
      public System.String cKX9() { return yKXs; }
      public void RKXl(System.String value) { yKXs = value; }
      // is HasPreview virtual
      public System.Boolean kKX0() { return fget_HasPreview(); }
      
        /// <summary>
        /// Set to the panel itself in the constructor, so oKGz returns this same instance.
        /// </summary>
        internal System.Windows.Forms.Panel OKXy;
        internal int cKX7;
        internal int tKXt;
        /// <summary>
        /// Counts nested repaint blocks. PKG2 adds one, NKGo removes one, and tKGH tests whether
        /// the count is above zero.
        /// </summary>
        internal int JKXr;
        internal string yKXs;
        /// <summary>
        ///   Parent control panel.
        /// </summary>
        protected internal DRAROVEL_ControlLegendForm pKXY;
        
        #endregion // hidden

        #region protected

        // is HasPreview virtual
        protected internal virtual bool fget_HasPreview() { bool __result = false; return __result; }

        // Initialize the panel elements
        protected internal virtual void init() { }

        // Block repainting
        protected internal void PKG2() {
          // Calls nest: two PKG2 calls need two NKGo calls before the count is back to zero.
          JKXr ++;
        }

        // allow repainting
        protected internal void NKGo() {
          // Nothing stops the count going below zero, so each call should pair with an earlier
          // PKG2.
          JKXr --;
        }

        // Is repainting allowed
        protected internal bool tKGH() {
          // Compares the counter with zero. After PKG2, PKG2, NKGo the count is 1, so this returns
          // true.
          bool __result = JKXr > 0;
          return __result;
        }

        // Convert pr to px
        protected internal int AKG1(int val) {
          // Delegates the conversion to the owner form, so pKXY must already be set, which the
          // constructor does before init and Read run.
          int __result = pKXY.WKcT(val);
          return __result;
        }

        /// <summary>
        ///   Custom onclick size.
        /// </summary>
        /// <param name="sender">
        ///   calling object.
        /// </param>
        /// <param name="e"> 
        ///   event class
        /// </param> 
        /// <returns>
        ///   Return selected item
        /// </returns>
        protected internal string vKGT(object sender, DRAROVEL_ComboBoxHelperCustomEventArgs e)
        { 
          string __result;
          __result = "";
          // Only "FIELD" and "CUSTOM" open a dialog. Any other value, or a cancelled dialog,
          // returns the empty string set just above.
          if (e.Value == "FIELD") {
            DRAROVEL_ControlFieldFactor cff = new DRAROVEL_ControlFieldFactor();
            try {
              cff.FillFields(pKXY.zKGK.FieldNames);
              cff.FillUnits(DRAROVEL_FieldFactorUnitsType.Size);
              // The result is built from the dialog's field, factor and units texts only when the
              // user confirms with OK.
              if (cff.Execute(pKXY.AKcb) == System.Windows.Forms.DialogResult.OK) {
                __result = LorlaRel.RENNORIX.__Global.ConstructNumberAsText(
                  cff.cmbFields.Text, cff.edtFactor.Text, cff.cmbUnits.Text
                );
              }
            } finally {
              // The dialog goes to FreeObject in a finally block, so it is released even if
              // filling or showing it throws.
              object obj = cff;
              LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
          }
          else if (e.Value == "CUSTOM")
          {
            // Size units are listed with FillUnits(false). The angle handler SKGb uses true and
            // the position handler uses FillRealWorldUnits. The dialog's Execute result is
            // returned directly.
            DRAROVEL_ControlSizeForm csf = new DRAROVEL_ControlSizeForm();
            try {
              csf.FillUnits(false);
              __result = csf.Execute(pKXY.AKcb);
            } finally {
              object obj = csf;
              LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
          }
          return __result;
        }

        /// <summary>
        ///   Custom onclick position.
        /// </summary>
        /// <param name="sender">
        ///   calling object
        /// </param>
        /// <param name="e"> 
        ///   event class
        /// </param> 
        /// <returns>
        ///   Return selected item
        /// </returns>
        protected internal string qKGL(object sender, DRAROVEL_ComboBoxHelperCustomEventArgs e)
        { 
          string __result;
          __result = "";
          // Same flow as the size handler, but the field-factor dialog lists Measure units and is
          // shown with null in place of the owner's AKcb.
          if (e.Value == "FIELD") {
            DRAROVEL_ControlFieldFactor cff = new DRAROVEL_ControlFieldFactor();
            try {
              cff.FillFields(pKXY.zKGK.FieldNames);
              cff.FillUnits(DRAROVEL_FieldFactorUnitsType.Measure);
              if (cff.Execute(null) == System.Windows.Forms.DialogResult.OK) {
                __result = LorlaRel.RENNORIX.__Global.ConstructNumberAsText(
                  cff.cmbFields.Text, cff.edtFactor.Text, cff.cmbUnits.Text
                );
              }
            } finally {
              object obj = cff;
              LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
          }
          else if (e.Value == "CUSTOM")
          {
            // For a custom position the dialog lists real-world units instead of calling
            // FillUnits.
            DRAROVEL_ControlSizeForm csf = new DRAROVEL_ControlSizeForm();
            try {
              csf.FillRealWorldUnits();
              __result = csf.Execute(pKXY.AKcb);
            } finally {
              object obj = csf;
              LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
          }
          return __result;
        }

        /// <summary>
        ///   Custom onclick angle.
        /// </summary>
        /// <param name="sender">
        ///   calling object
        /// </param>
        /// <param name="e"> 
        ///   event class
        /// </param> 
        /// <returns>
        ///   Return selected item
        /// </returns>
        protected internal string SKGb(object sender, DRAROVEL_ComboBoxHelperCustomEventArgs e)
        { 
          string __result;
          __result = "";
          // Same flow as the size handler, with Angular units for a field value and
          // FillUnits(true) for a custom value.
          if (e.Value == "FIELD") {
            DRAROVEL_ControlFieldFactor cff = new DRAROVEL_ControlFieldFactor();
            try {
              cff.FillFields(pKXY.zKGK.FieldNames);
              cff.FillUnits(DRAROVEL_FieldFactorUnitsType.Angular);
              if (cff.Execute(pKXY.AKcb) == System.Windows.Forms.DialogResult.OK) {
                __result = LorlaRel.RENNORIX.__Global.ConstructNumberAsText(
                  cff.cmbFields.Text, cff.edtFactor.Text, cff.cmbUnits.Text
                );
              }
            } finally {
              object obj = cff;
              LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
          }
          else if (e.Value == "CUSTOM")
          {
            DRAROVEL_ControlSizeForm csf = new DRAROVEL_ControlSizeForm();
            try {
              csf.FillUnits(true);
              __result = csf.Execute(pKXY.AKcb);
            } finally {
              object obj = csf;
              LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
          }
          return __result;
        }

        /// <summary>
        ///   Custom onclick symbol.
        /// </summary>
        /// <param name="sender">
        ///   calling object
        /// </param>
        /// <param name="e"> 
        ///   event class
        /// </param> 
        /// <returns>
        ///   Return selected item
        /// </returns>
        protected internal string tKGO(object sender, DRAROVEL_ComboBoxHelperCustomEventArgs e)
        { 
          string __result;
          String sType, sContent, sWidth, line_type ;
          // The value returned is line_type, not __result. In the "CODE" branch __result only
          // carries the code text that is handed to the editor.
          __result = null;
          sType = null;
          sContent = null;
          sWidth = null;
          // Stays empty unless a dialog is confirmed, so a cancel or an unrecognised e.Value
          // returns "".
          line_type = "" ;

          // A symbol choice counts only if the dialog returns OK and a symbol is actually
          // selected. The text is built from "SYMBOL", the symbol's name and an empty third part.
          if (e.Value == "SYMBOL") {
            DRAROVEL_ControlLegendSYM csm = new DRAROVEL_ControlLegendSYM();
            try {
              if (csm.Execute("", pKXY.AKcb) == System.Windows.Forms.DialogResult.OK &&
                   csm.Symbol != null ) {
                line_type = LorlaRel.RENNORIX.__Global.ConstructParamAsText(
                  "SYMBOL",
                  csm.Symbol.Name,
                  ""
                );
              }
            } finally {
              object obj = csm;
              LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
          }
          else if (e.Value == "TEXTURE")
          {
            // Same pattern as the symbol branch, but it stores the chosen bitmap's Path under
            // "TEXTURE".
            DRAROVEL_ControlLegendBMP clb = new DRAROVEL_ControlLegendBMP();
            try {
              if (clb.Execute("", pKXY.AKcb) == System.Windows.Forms.DialogResult.OK &&
                   clb.Bitmap != null ) {
                line_type = LorlaRel.RENNORIX.__Global.ConstructParamAsText(
                  "TEXTURE",
                  clb.Bitmap.Path,
                  ""
                );
              }
            } finally {
              object obj = clb;
              LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
          }
          else if (e.Value == "CODE")
          {
            DRAROVEL_LineSymbolEditor lsd = new DRAROVEL_LineSymbolEditor(true);
            try {
              // The current value of the combo box is split so an existing code symbol is opened
              // for editing; any other type starts the editor empty. The sender must be a
              // DRAROVEL_PenStyleComboBox here.
              LorlaRel.RENNORIX.__Global.SplitParamAsText((sender as DRAROVEL_PenStyleComboBox).Value, ref sType, ref sContent, ref sWidth);
              if (sType == "CODE")
                __result = sContent;
              else
                __result = "";
              if (lsd.Execute(__result, pKXY.AKcb) == System.Windows.Forms.DialogResult.OK) {
                // Concatenating with "" turns lsd.Symbol into its string form, and gives "" when
                // it is null.
                line_type = LorlaRel.RENNORIX.__Global.ConstructParamAsText("CODE", "" + lsd.Symbol, "");
              }
            } finally {
              object obj = lsd;
              LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
          }
          else if (e.Value == "FIELD")
          {
            // A field choice for a line uses NoScale units and is built as number text, like the
            // size handlers.
            DRAROVEL_ControlFieldFactor cff = new DRAROVEL_ControlFieldFactor();
            try {
              cff.FillFields(pKXY.zKGK.FieldNames);
              cff.FillUnits(DRAROVEL_FieldFactorUnitsType.NoScale);
              if (cff.Execute(pKXY.AKcb) == System.Windows.Forms.DialogResult.OK) {
                  line_type = LorlaRel.RENNORIX.__Global.ConstructNumberAsText(
                      cff.cmbFields.Text,
                      cff.edtFactor.Text,
                      cff.cmbUnits.Text
                  );
              }
            } finally {
              object obj = cff;
              LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
          }
          return line_type;
        }

        /// <summary>
        ///   Custom onclick color.
        /// </summary>
        /// <param name="sender">
        ///   calling object
        /// </param>
        /// <param name="e"> 
        ///   event class
        /// </param> 
        /// <returns>
        ///   Return selected item
        /// </returns>
        protected internal string LKGh(object sender, DRAROVEL_ComboBoxHelperCustomEventArgs e)
        { 
          string __result;
          __result = "";
          // For colour, a field choice keeps only the field name under "FIELD". The factor and
          // units typed in the dialog are not used, even though NoScale units are filled.
          if (e.Value == "FIELD") {
            DRAROVEL_ControlFieldFactor cff = new DRAROVEL_ControlFieldFactor();
            try {
              cff.FillFields(pKXY.zKGK.FieldNames);
              cff.FillUnits(DRAROVEL_FieldFactorUnitsType.NoScale);
              if (cff.Execute(pKXY.AKcb) == System.Windows.Forms.DialogResult.OK) {
                  __result = LorlaRel.RENNORIX.__Global.ConstructParamAsText(
                      "FIELD", cff.cmbFields.Text, ""
                  );
              }
            } finally {
              object obj = cff;
              LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
          }
          else if (e.Value == "CUSTOM")
          {
            DRAROVEL_ColorDialog cd = new DRAROVEL_ColorDialog();
            try {
              DRAROVEL_Color clr;
              // The dialog starts from the combo box's current colour when the sender is a
              // DRAROVEL_ColorComboBox, and from white otherwise.
              if(sender is DRAROVEL_ColorComboBox)
                clr = LorlaRel.RENNORIX.WinForms.__Global.convert_color((sender as DRAROVEL_ColorComboBox).Value);  
              else 
                clr = DRAROVEL_Color.White;
              if (cd.Execute(clr, pKXY.AKcb) == System.Windows.Forms.DialogResult.OK) {
                  // The confirmed colour is stored as "ARGB" with the hex text of its ARGB value
                  // cast to int.
                  __result = LorlaRel.RENNORIX.__Global.ConstructParamAsText(
                      "ARGB",
                       LorlaRel.RTL.__Global.IntToHex((int)cd.AlphaColor.ARGB, 2),
                      ""
                  );
              }
            } finally {
              object obj = cd;
              LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
          }
          return __result;
        }

        /// <summary>
        ///   Bitmap generator.
        /// </summary>
        /// <param name="sender">
        ///   calling object.
        /// </param>
        /// <param name="e">
        ///   event parameter
        /// </param>
        /// <returns>
        ///   Created bitmap
        /// </returns>
        protected internal DRAROVEL_Bitmap yKGI(object sender, DRAROVEL_ComboBoxHelperGetBitmapEventArgs e)
        {
          DRAROVEL_Bitmap __result;
          DRAROVEL_ViewerBmp bit;
          DRAROVEL_LayerVector lay;
          DRAROVEL_Shape shp1;
          DRAROVEL_Shape shp2;
          int w;
          int h;

          // Area swatch generator: a polygon that fills the item rectangle and is centred on the
          // origin. With w=40 and h=20 its corners are (-20,-9), (-20,10), (20,10) and (20,-9).
          w = e.Width;
          h = e.Height;
          // The off-screen viewer is the exact size of the requested swatch. It is released in the
          // finally block once its bitmap has been copied into the result.
          bit = new DRAROVEL_ViewerBmp(w,h);
          try {
            // Uses the panel's horizontal screen DPI, rounded, so DPI-dependent sizes match the
            // screen. The Graphics object is disposed at once.
            using (Graphics gr = this.CreateGraphics())
                bit.CustomPPI = (int)(LorlaRel.RTL.__Global.RoundS(gr.DpiX));
            // Gives the viewer a None background. After drawing, this method also calls
            // MakeTransparent on the bitmap.
            bit.Color = DRAROVEL_Color.None;

            lay = new DRAROVEL_LayerVector();
            bit.Add(lay);

            shp1 = lay.CreateShape( DRAROVEL_ShapeType.Polygon );
            shp1.Lock(DRAROVEL_Lock.Extent);
            shp1.AddPart();
            // The lower edge sits at -h/2 + 1 instead of -h/2, so the polygon is one unit shorter
            // than the swatch.
            shp1.AddPoint(LorlaRel.RENNORIX.__Global.GisPoint( (-w) / 2.0,      -h / 2.0 + 1));
            shp1.AddPoint(LorlaRel.RENNORIX.__Global.GisPoint( (-w) / 2.0,       h / 2.0    ));
            shp1.AddPoint(LorlaRel.RENNORIX.__Global.GisPoint( (w)  / 2.0,       h / 2.0    ));
            shp1.AddPoint(LorlaRel.RENNORIX.__Global.GisPoint( (w)  / 2.0,      -h / 2.0 + 1));
            shp1.Unlock();
            
            shp1.Params.Area.OutlineWidth = 0;
            shp1.Params.Area.PatternAsText = e.Value;
            shp1.Params.Area.SymbolGap = 0;
            // Default symbol size equals the negated height. Assigning PatternAsText above fills
            // Params.Area.Symbol, which the next checks test.
            shp1.Params.Area.SymbolSize = -h;
            
            // A font symbol is sized at three quarters of the height: with h=20, -20*3/4 gives
            // -15, since integer division truncates toward zero.
            if ( shp1.Params.Area.Symbol is DRAROVEL_SymbolFont ) {
              shp1.Params.Area.SymbolSize = -h*3/4;
            }
            else if (shp1.Params.Area.Symbol != null) {
              // Any other symbol keeps its aspect ratio: width 30 and height 10 with h=20 give
              // round(-20*30/10) = -60.
              shp1.Params.Area.SymbolSize = (int)LorlaRel.RTL.__Global.RoundS(( -h * shp1.Params.Area.Symbol.Width ) / (double)shp1.Params.Area.Symbol.Height);
            }

            shp1.Params.Area.Color = LorlaRel.RTL.__Global.GISColor(e.ForeColor);

            // A plain Clear or Solid brush with no bitmap and no symbol would show nothing
            // distinctive. A centred point labelled with a resource string is added instead.
            if ((shp1.Params.Area.Pattern == DRAROVEL_BrushStyle.Clear || 
                shp1.Params.Area.Pattern == DRAROVEL_BrushStyle.Solid) &&
                DRAROVEL_Bitmap.IsNilOrEmpty(shp1.Params.Area.Bitmap) &&
                shp1.Params.Area.Symbol == null )
            {
              shp2 = lay.CreateShape( DRAROVEL_ShapeType.Point );
              shp2.Lock(DRAROVEL_Lock.Extent);
              shp2.AddPart();
              shp2.AddPoint(LorlaRel.RENNORIX.__Global.GisPoint(0,0));
              shp2.Unlock();

              // A Clear pattern keeps its fill and only gets the "transparent" label.
              if (shp1.Params.Area.Pattern == DRAROVEL_BrushStyle.Clear) {
                shp2.Params.Labels.Value = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_BRUSH_TRANSPARENT);
              }
              else {
                // A Solid pattern is drawn as a one-unit outline with a Clear fill, and the
                // "solid" label is written inside it.
                shp1.Params.Area.OutlineWidth = 1;
                shp1.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear;
                shp2.Params.Labels.Value = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_BRUSH_SOLID);
              }
              shp2.Params.Labels.Position = DRAROVEL_LabelPosition.MiddleCenter;
              shp2.Params.Labels.FontName = e.Font.Name;
              shp2.Params.Labels.FontSize = DRAROVEL_ParamsLabelFont.PtToFontSize((int)LorlaRel.RTL.__Global.RoundS(e.Font.Size) );
              shp2.Params.Labels.Color = LorlaRel.RTL.__Global.GISColor(e.ForeColor);
              shp2.Params.Labels.FontColor   = LorlaRel.RTL.__Global.GISColor(e.ForeColor);
              shp2.Params.Marker.Size = 0;
            }

            // FullExtent zooms to the shapes before Draw renders them. The label point shape adds
            // no extent beyond the origin.
            bit.FullExtent();
            bit.Draw();
            (bit.Bitmap as System.Drawing.Bitmap).MakeTransparent();

            __result = new DRAROVEL_Bitmap();
            // The result keeps e.Value next to the rendered image.
            __result.LoadFromBitmap(bit.Bitmap, e.Value);
          } finally {
            object obj = bit;
            LorlaRel.RTL.__Global.FreeObject( ref obj);
          }
          return __result;
        }

        /// <summary>
        ///   Bitmap generator.
        /// </summary>
        /// <param name="sender">
        ///   calling object.
        /// </param>
        /// <param name="e">
        ///   event parameter
        /// </param>
        /// <returns>
        ///   Created bitmap
        /// </returns>
        protected internal DRAROVEL_Bitmap vKGE(object sender, DRAROVEL_ComboBoxHelperGetBitmapEventArgs e)
        {
          DRAROVEL_Bitmap __result ;
          DRAROVEL_ViewerBmp bit;
          DRAROVEL_LayerVector lay;
          DRAROVEL_Shape shp1;
          DRAROVEL_Shape shp2;
          int w;
          int h;
          Boolean show_mark;

          w = e.Width;
          h = e.Height;
          bit = new DRAROVEL_ViewerBmp(w,h);
          try {
            using (Graphics gr = this.CreateGraphics())
                bit.CustomPPI = (int)(LorlaRel.RTL.__Global.RoundS(gr.DpiX));
            bit.Color = DRAROVEL_Color.None;

            lay = new DRAROVEL_LayerVector();
            bit.Add(lay);

            // Line swatch generator: an arc styled from e.Value. Its Symbol, filled by
            // StyleAsText, decides the length and width.
            shp1 = lay.CreateShape( DRAROVEL_ShapeType.Arc );
            shp1.Params.Line.StyleAsText = e.Value;

            // Both DRAROVEL_SymbolLineEx and DRAROVEL_SymbolLine set show_mark. Other symbol
            // types, or none, leave it false.
            show_mark = false;
            if ( shp1.Params.Line.Symbol is DRAROVEL_SymbolLineEx )
              show_mark = true;
            else if ( shp1.Params.Line.Symbol is DRAROVEL_SymbolLine )
              show_mark = true;
            
            shp1.Lock(DRAROVEL_Lock.Extent);
            shp1.AddPart();

            // A non-line symbol runs from 70% of the left half to the right edge, while other
            // cases stop at 70% of the right half. With w=40 that is -14 to 20, or -14 to 14.
            if (shp1.Params.Line.Symbol != null && !show_mark) {
              shp1.AddPoint(LorlaRel.RENNORIX.__Global.GisPoint(( (-w) / 2.0 ) * 0.7, 0) );
              shp1.AddPoint(LorlaRel.RENNORIX.__Global.GisPoint(w/ 2.0,  0));
            }
            else {
              shp1.AddPoint(LorlaRel.RENNORIX.__Global.GisPoint(( (-w) / 2.0 ) * 0.7, 0));
              shp1.AddPoint(LorlaRel.RENNORIX.__Global.GisPoint(( w/ 2.0) * 0.7,    0));
            }
            shp1.Unlock();
            
            shp1.Params.Line.Color        = LorlaRel.RTL.__Global.GISColor(e.ForeColor);
            shp1.Params.Line.OutlineColor = LorlaRel.RTL.__Global.GISColor(e.ForeColor);
            
            // A non-line symbol gets width -h*4/5, which is -16 for h=20. Line symbols and
            // no-symbol styles get the text width "SIZE:2dip".
            if (shp1.Params.Line.Symbol != null ) {
              if (!show_mark ) {
                shp1.Params.Line.Width = -h * 4 / 5;
              }
              else {
                shp1.Params.Line.WidthAsText = "SIZE:2dip";
              }
            }
            else {
                shp1.Params.Line.WidthAsText = "SIZE:2dip";
            }

            // A Clear pen draws nothing, so a centred point carries the "clear" label instead,
            // styled from the item's font and fore colour.
            if (shp1.Params.Line.Style == DRAROVEL_PenStyle.Clear) {
                shp2 = lay.CreateShape(DRAROVEL_ShapeType.Point);
                shp2.Lock(DRAROVEL_Lock.Extent);
                shp2.AddPart();
                shp2.AddPoint(LorlaRel.RENNORIX.__Global.GisPoint(0, 0));
                shp2.Unlock();
                shp2.Params.Labels.Value = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_BRUSH_CLEAR);
                shp2.Params.Labels.Position = DRAROVEL_LabelPosition.MiddleCenter;
                shp2.Params.Labels.FontName = e.Font.Name;
                shp2.Params.Labels.FontSize = DRAROVEL_ParamsLabelFont.PtToFontSize((int)LorlaRel.RTL.__Global.RoundS(e.Font.Size));
                shp2.Params.Labels.Color = LorlaRel.RTL.__Global.GISColor(e.ForeColor);
                shp2.Params.Labels.FontColor = LorlaRel.RTL.__Global.GISColor(e.ForeColor);
                shp2.Params.Marker.Size = 0;
            }

            // The view is fixed rather than fitted to the shapes: with w=40 and h=20 it spans
            // (-20,-5) to (20,5), so the line is shown as through a band half the swatch's height.
            bit.VisibleExtent = LorlaRel.RENNORIX.__Global.GisExtent( (-w)/2.0, -h/4.0, w/2.0, h/4.0);
            bit.Draw();

            __result = new DRAROVEL_Bitmap();
            __result.LoadFromBitmap(bit.Bitmap, e.Value);
          } finally {
            object obj = bit;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
          }
          return __result;
        }

        /// <summary>
        ///   Bitmap generator.
        /// </summary>
        /// <param name="sender">
        ///   calling object
        /// </param>
        /// <param name="e">
        ///   event parameter
        /// </param>
        /// <returns>
        ///   Created bitmap
        /// </returns>
        protected internal DRAROVEL_Bitmap RKGj(object sender, DRAROVEL_ComboBoxHelperGetBitmapEventArgs e)
        {
          DRAROVEL_Bitmap __result;
          DRAROVEL_ViewerBmp bit;
          DRAROVEL_LayerVector lay;
          DRAROVEL_Shape shp;
          int w;
          int h;
          int iheight;

          w = e.Width;
          h = e.Height;
          bit = new DRAROVEL_ViewerBmp(w,h);
          try {
            using (Graphics gr = this.CreateGraphics())
                bit.CustomPPI = (int)(LorlaRel.RTL.__Global.RoundS(gr.DpiX));
            bit.Color = DRAROVEL_Color.None;

            lay = new DRAROVEL_LayerVector();
            bit.Add(lay);

            // Marker swatch generator: the layer extent is set to the full swatch, centred on the
            // origin, before a single point is placed at (0,0).
            lay.Extent = LorlaRel.RENNORIX.__Global.GisExtent((-w) / 2.0, (-h) / 2.0, w / 2.0, h / 2.0);
            shp = lay.CreateShape( DRAROVEL_ShapeType.Point );
            shp.Lock(DRAROVEL_Lock.Extent);
            shp.AddPart();
            shp.AddPoint(LorlaRel.RENNORIX.__Global.GisPoint(0,0));
            shp.Unlock();
            bit.FullExtent();

            // Setting StyleAsText fills Params.Marker.Symbol, which decides the final size below.
            shp.Params.Marker.StyleAsText = e.Value ;
            shp.Params.Marker.Color       = LorlaRel.RTL.__Global.GISColor(e.ForeColor);
            shp.Params.Marker.OutlineColor= LorlaRel.RTL.__Global.GISColor(e.ForeColor);
            // Default size is three quarters of the height, negated: h=20 gives -15.
            shp.Params.Marker.Size        = -h * 3 / 4 ;

            if (shp.Params.Marker.Symbol != null ) {
              iheight = shp.Params.Marker.Symbol.Height;
              // A zero symbol height is replaced by 1 so the width-to-height division below never
              // uses zero.
              if (iheight == 0) iheight = 1;
              if (shp.Params.Marker.Symbol is DRAROVEL_SymbolFont) {
                shp.Params.Marker.Size = - h * 3 / 4;
                shp.Params.Marker.OutlineWidth = 0;
              }
              else {
                // Non-font symbols keep their aspect ratio: width 8 and height 4 with h=20 give
                // round(-20*8/4) = -40. A font symbol keeps -h*3/4 and gets no outline.
                shp.Params.Marker.Size = (int)LorlaRel.RTL.__Global.RoundS(
                  (-h * shp.Params.Marker.Symbol.Width) / (double)iheight);
              }
            }

            // Here FullExtent was already applied before styling, so Draw uses the layer extent
            // set above.
            bit.Draw();

            __result = new DRAROVEL_Bitmap();
            __result.LoadFromBitmap(bit.Bitmap, e.Value);
          } finally {
            object obj = bit;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
          }
          return __result;
        }
        #endregion // protected

        #region public

        /// <summary>
        ///   Read all parameters.
        /// </summary>
        public virtual void Read() { }

        /// <summary>
        ///   Write all parameters.
        /// </summary>
        public virtual void Write() { }

        /// <summary>
        ///   Update the given preview based on parameters.
        /// </summary>
        ///  <param name="pv">
        ///   Preview
        /// </param>
        public virtual void PreparePreview(IGIS_Viewer pv) { }

        /// <summary>
        ///   Draw preview.
        /// </summary>
        public virtual void UpdatePreview() { }
        
        #region constructor

        /// <summary>
        ///   Constructor.
        /// </summary>
        /// <param name="owner">
        ///   Owner of the pageline
        /// </param>
        public ICq(DRAROVEL_ControlLegendForm owner)
        {
          // Scrolls when a subclass adds content beyond the default 256 by 256 size.
          this.AutoScroll = true ;
          // The owner is stored first because AKG1 and all the dialog handlers read pKXY, and init
          // or Read may call them.
          pKXY = owner;
          this.Width = 256;
          this.Height = 256;
          this.BorderStyle = System.Windows.Forms.BorderStyle.None;
          cKX7 = 0;
          tKXt = 0;
          // cKX7 and tKXt are cleared, and OKXy points at this panel before the virtual setup
          // runs.
          OKXy = this;
          // Calls the virtual init and then Read, so a subclass override runs before that
          // subclass's own constructor body. Read can rely on what init has set up.
          init();
          Read();
        }
        #endregion //constructor
        #endregion // public
    }
    #endregion
}
