/*
 * Provides an owner-drawn drop-down list for picking fill patterns, line styles, markers or
 * shields, where each item is a string of three '|'-separated fields (a kind code, a display text
 * and a stored value). The Fill methods load a fixed set of stock entries followed by action
 * entries, and count those action entries in oCustomFieldsCount. When the list closes on an action
 * entry, MenuDown_Click opens a dialog and inserts the result just ahead of the action entries,
 * then selects it. DrawItem paints text for action entries and asks FGetBitmapEvent for preview
 * images of value entries, caching them in a shared cache. Selection changes are passed on to
 * FOnChange.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging ;
using System.ComponentModel;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.PVL;
using __Global = LorlaRel.RENNORIX.__Global;


namespace Internal
{
  internal class mAh : DRAROVEL_PvlCustomBitmapComboBox
   {
     public mAh(
       PvlContextWinForms _ctx
     ) : base (
       _ctx
     )
     {
       // The control is a non-editable list whose rows are all painted by DrawItem at ItemHeight.
       // Closing the drop-down runs MenuDown_Click and selection changes run OnChangeEvent.
       oControl = new ComboBox();
       (oControl as ComboBox).IntegralHeight = false;
       (oControl as ComboBox).DropDownStyle = ComboBoxStyle.DropDownList;
       (oControl as ComboBox).DrawMode = DrawMode.OwnerDrawFixed;
       (oControl as ComboBox).MaxDropDownItems = 5;
       (oControl as ComboBox).DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.DrawItem);
       (oControl as ComboBox).DropDownClosed += new EventHandler(this.MenuDown_Click);
       (oControl as ComboBox).SelectedValueChanged += new EventHandler(this.OnChangeEvent);
       (oControl as Control).Parent = _ctx.oParent as Control;
       // The parent is set before initControl runs.
       initControl();
     }

     // retrieve selected item
     override protected internal string fget_Value()
     {
       String res;
       // The stored value is the third field of the item string. With no selection, SelectedItem
       // is null and this line throws.
       res = (oControl as ComboBox).SelectedItem.ToString().Split('|')[2];

       return res;
     }

     // set selected item
     override protected internal void fset_Value( string _value )
     {
       // Turns a parameter string into a list item, adds it if it is not already there, and
       // selects it. STOCK values become 's' items at the Top position and other non-empty values
       // become 'B' items at the Lru position.
       String _val_name = null, _val_text = null, _val_value = null;

       // If splitting or building fails, the value becomes empty and the current selection is
       // kept.
       try
       {
         LorlaRel.RENNORIX.__Global.SplitParamAsText(_value, ref _val_name, ref _val_text, ref _val_value);

         // For a STOCK value, the split text part (for example SOLID) becomes the display text and
         // the whole parameter string is kept as the value.
         if (_val_name == "STOCK")
         {
           _value = PrepareItem(false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top, _val_text, _value);
         }
         else if (!LorlaRel.RTL.__Global.IsStringEmpty(_value))
         {
           _value =
             PrepareItem(false, 'B', DRAROVEL_PvlComboBoxHelperPosition.Lru, _val_text, _value);
         }
         else
         {
           _value = "";
         }
       }
       catch
       {
         _value = "";
       }

       // An empty result leaves the list and the selection as they are.
       if (!String.IsNullOrEmpty(_value))
       {
         // The new item goes at Count - oCustomFieldsCount so that it lands above the trailing
         // action entries. For example, with 10 items of which 2 are action entries, it is
         // inserted at index 8.
         if (!(oControl as ComboBox).Items.Contains(_value))
         {
           (oControl as ComboBox).BeginUpdate();
           (oControl as ComboBox).Items.Insert(
             (oControl as ComboBox).Items.Count - oCustomFieldsCount,
             _value
           );
           (oControl as ComboBox).EndUpdate();
         }

         (oControl as ComboBox).SelectedItem = _value;
       }
     }

     /// <summary>
     /// Item rows follow the control height, scaled for screen density and rounded. A height of 20
     /// with PPIFix 1.5 gives an ItemHeight of 30.
     /// </summary>
     override protected internal void fset_Height(int _Height)
     {
       base.fset_Height(_Height);

       // A zero or negative height leaves ItemHeight unchanged.
       if (_Height > 0)
       {
         (oControl as ComboBox).ItemHeight =
           (int)LorlaRel.RTL.__Global.RoundS(_Height * this.Context.PPIFix);
       }
     }

     /// <summary>
     /// Loads 8 stock hatch styles, then a TEXTURE action entry, plus a SYMBOL action entry when
     /// _AddCustom is true, and selects the first row.
     /// </summary>
     override public void FillPattern( bool _AddCustom )
     {
       (oControl as ComboBox).Items.Clear();
       // FType is part of the cache key in DrawItem and decides in MenuDown_Click whether the
       // symbol picker is limited to shields.
       FType = DRAROVEL_PvlCustomBitmapType.Fill;

       (oControl as ComboBox).BeginUpdate();
       (oControl as ComboBox).Items.Add(PrepareItem(
           false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
           "SOLID", LorlaRel.RENNORIX.__Global.ConstructParamAsText("STOCK" , "SOLID" , "")
           ));
       (oControl as ComboBox).Items.Add(PrepareItem(
           false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
           "TRANSPARENT", LorlaRel.RENNORIX.__Global.ConstructParamAsText("STOCK" , "TRANSPARENT" , "")
       ));
       (oControl as ComboBox).Items.Add(PrepareItem(
           false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
           "HORIZONTAL", LorlaRel.RENNORIX.__Global.ConstructParamAsText("STOCK" , "HORIZONTAL" , "")
       ));
       (oControl as ComboBox).Items.Add(PrepareItem(
           false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
           "VERTICAL", LorlaRel.RENNORIX.__Global.ConstructParamAsText("STOCK" , "VERTICAL" , "")
       ));
       (oControl as ComboBox).Items.Add(PrepareItem(
           false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
           "FDIAGONAL", LorlaRel.RENNORIX.__Global.ConstructParamAsText("STOCK" , "FDIAGONAL" , "")
       ));
       (oControl as ComboBox).Items.Add(PrepareItem(
           false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
           "BDIAGONAL", LorlaRel.RENNORIX.__Global.ConstructParamAsText("STOCK" , "BDIAGONAL" , "")
       ));
       (oControl as ComboBox).Items.Add(PrepareItem(
           false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
           "CROSS", LorlaRel.RENNORIX.__Global.ConstructParamAsText("STOCK" , "CROSS" , "")
       ));
       (oControl as ComboBox).Items.Add(PrepareItem(
           false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
           "DIAGCROSS", LorlaRel.RENNORIX.__Global.ConstructParamAsText("STOCK" , "DIAGCROSS" , "")
       ));

       // oCustomFieldsCount is incremented before each action entry is added, so the insert
       // position in fset_Value and MenuDown_Click stays above every action entry. Items.Clear
       // does not reset this count.
       ++oCustomFieldsCount;
       (oControl as ComboBox).Items.Add(
       PrepareItem(
            true, 'C', DRAROVEL_PvlComboBoxHelperPosition.Bottom,
            LorlaRel.RENNORIX.__Global._rsrcna(__Global.GIS_RS_LEGEND_PRM_BITMAP) + "...",
            "TEXTURE"
          ));

       // With _AddCustom the count rises by 2 in this call and the list holds 10 rows. Without it,
       // the count rises by 1 and the list holds 9 rows.
       if ( _AddCustom )
       {
         ++oCustomFieldsCount;
         (oControl as ComboBox).Items.Add(
         PrepareItem(
            true, 'C', DRAROVEL_PvlComboBoxHelperPosition.Bottom,
            LorlaRel.RENNORIX.__Global._rsrcna(__Global.GIS_RS_LEGEND_PRM_SYMBOL) + "...",
            "SYMBOL"
            ));

       }
       (oControl as ComboBox).EndUpdate();
       (oControl as ComboBox).SelectedIndex = 0;
     }

     /// <summary>
     /// Loads 6 stock line styles, then the action entries in this order: Editor (CODE) and SYMBOL
     /// when _AddCustom is true, then FIELD in every case.
     /// </summary>
     override public void FillStyle( bool _AddCustom )
     {
       (oControl as ComboBox).Items.Clear();
       FType = DRAROVEL_PvlCustomBitmapType.Outline;

       (oControl as ComboBox).BeginUpdate();
       (oControl as ComboBox).Items.Add(PrepareItem(
           false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
           "SOLID", LorlaRel.RENNORIX.__Global.ConstructParamAsText("STOCK" , "SOLID" , "")
           ));
       (oControl as ComboBox).Items.Add(PrepareItem(
           false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
           "DASH", LorlaRel.RENNORIX.__Global.ConstructParamAsText("STOCK" , "DASH" , "")
           ));
       (oControl as ComboBox).Items.Add(PrepareItem(
           false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
           "DOT", LorlaRel.RENNORIX.__Global.ConstructParamAsText("STOCK" , "DOT" , "")
           ));
       (oControl as ComboBox).Items.Add(PrepareItem(
           false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
           "DASHDOT", LorlaRel.RENNORIX.__Global.ConstructParamAsText("STOCK" , "DASHDOT" , "")
           ));
       (oControl as ComboBox).Items.Add(PrepareItem(
           false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
           "DASHDOTDOT", LorlaRel.RENNORIX.__Global.ConstructParamAsText("STOCK" , "DASHDOTDOT" , "")
           ));
       (oControl as ComboBox).Items.Add(PrepareItem(
           false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
           "CLEAR", LorlaRel.RENNORIX.__Global.ConstructParamAsText("STOCK" , "CLEAR" , "")
           ));

       // The two _AddCustom blocks together add CODE before SYMBOL, so FIELD is always the last
       // row.
       if ( _AddCustom )
       {
         ++this.oCustomFieldsCount;
         (oControl as ComboBox).Items.Add(
         PrepareItem(
            true, 'C', DRAROVEL_PvlComboBoxHelperPosition.Bottom,
            "Editor...",
            "CODE"
            ));
       }

       if ( _AddCustom )
       {
         ++oCustomFieldsCount;
         (oControl as ComboBox).Items.Add(
         PrepareItem(
            true, 'C', DRAROVEL_PvlComboBoxHelperPosition.Bottom,
            LorlaRel.RENNORIX.__Global._rsrcna(__Global.GIS_RS_LEGEND_PRM_SYMBOL) + "...",
            "SYMBOL"
            ));
       }
       // FIELD is counted whether or not _AddCustom is set, so this call raises the count by 1 or
       // by 3.
       ++oCustomFieldsCount;
       (oControl as ComboBox).Items.Add(
       PrepareItem(
            true, 'C', DRAROVEL_PvlComboBoxHelperPosition.Bottom,
            __Global.GIS_RS_GENERAL_BYFIELD + "...",
            "FIELD"
          ));

       (oControl as ComboBox).EndUpdate();
       (oControl as ComboBox).SelectedIndex = 0;
     }

     /// <summary>
     /// Loads 8 stock marker shapes, plus a SYMBOL action entry when _AddCustom is true.
     /// </summary>
     override public void FillMarker( bool _AddCustom )
     {
       (oControl as ComboBox).Items.Clear();
       FType = DRAROVEL_PvlCustomBitmapType.Marker;

       (oControl as ComboBox).BeginUpdate();
       (oControl as ComboBox).Items.Add(PrepareItem(
           false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
           "BOX", LorlaRel.RENNORIX.__Global.ConstructParamAsText("STOCK" , "BOX" , "")
           ));
       (oControl as ComboBox).Items.Add(PrepareItem(
           false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
           "CIRCLE", LorlaRel.RENNORIX.__Global.ConstructParamAsText("STOCK" , "CIRCLE" , "")
           ));
       (oControl as ComboBox).Items.Add(PrepareItem(
           false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
           "CROSS", LorlaRel.RENNORIX.__Global.ConstructParamAsText("STOCK" , "CROSS" , "")
           ));
       (oControl as ComboBox).Items.Add(PrepareItem(
           false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
           "DIAGCROSS", LorlaRel.RENNORIX.__Global.ConstructParamAsText("STOCK" , "DIAGCROSS" , "")
           ));
       (oControl as ComboBox).Items.Add(PrepareItem(
           false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
           "TRIANGLEUP", LorlaRel.RENNORIX.__Global.ConstructParamAsText("STOCK" , "TRIANGLEUP" , "")
           ));
       (oControl as ComboBox).Items.Add(PrepareItem(
           false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
           "TRIANGLEDOWN", LorlaRel.RENNORIX.__Global.ConstructParamAsText("STOCK" , "TRIANGLEDOWN" , "")
           ));
       (oControl as ComboBox).Items.Add(PrepareItem(
           false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
           "TRIANGLELEFT", LorlaRel.RENNORIX.__Global.ConstructParamAsText("STOCK" , "TRIANGLELEFT" , "")
           ));
       (oControl as ComboBox).Items.Add(PrepareItem(
           false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
           "TRIANGLERIGHT", LorlaRel.RENNORIX.__Global.ConstructParamAsText("STOCK" , "TRIANGLERIGHT" , "")
           ));

       if ( _AddCustom )
       {
         ++oCustomFieldsCount;
         (oControl as ComboBox).Items.Add(
         PrepareItem(
            true, 'C', DRAROVEL_PvlComboBoxHelperPosition.Bottom,
            LorlaRel.RENNORIX.__Global._rsrcna(__Global.GIS_RS_LEGEND_PRM_SYMBOL) + "...",
            "SYMBOL"
            ));
       }
       (oControl as ComboBox).EndUpdate();
       (oControl as ComboBox).SelectedIndex = 0;
     }

     /// <summary>
     /// The list holds a 'B' clear-brush entry with value "nil" and a SYMBOL action entry. Only
     /// SYMBOL is counted, so picked shields are inserted between the two.
     /// </summary>
     override public void FillShield()
     {
       (oControl as ComboBox).Items.Clear();
       FType = DRAROVEL_PvlCustomBitmapType.Shield;

       (oControl as ComboBox).BeginUpdate();

       (oControl as ComboBox).Items.Add(PrepareItem(
           true, 'B', DRAROVEL_PvlComboBoxHelperPosition.Bottom,
           __Global.GIS_RS_LEGEND_PRM_BRUSH_CLEAR,
           "nil"
           ));

       ++oCustomFieldsCount;
       (oControl as ComboBox).Items.Add(
         PrepareItem(
            true, 'C', DRAROVEL_PvlComboBoxHelperPosition.Bottom,
            LorlaRel.RENNORIX.__Global._rsrcna(__Global.GIS_RS_LEGEND_PRM_SYMBOL) + "...",
            "SYMBOL"
            ));

       (oControl as ComboBox).EndUpdate();
       (oControl as ComboBox).SelectedIndex = 0;
     }

     /// <summary>
     /// Passes focus to the inner ComboBox.
     /// </summary>
     override public void SetFocus()
     {
       (oControl as ComboBox).Focus() ;
     }

     // Private handler

     internal void MenuDown_Click(object sender, EventArgs e)
     {
       // Runs when the drop-down closes. If the selected row is an action entry, this opens the
       // matching dialog and turns its result into a parameter string in res.
       DRAROVEL_ControlSymbology frms ;
       DRAROVEL_ControlBitmap frmb ;
       DRAROVEL_ControlFieldFactor frm ;
       String res = "" ;
       String[] sels ;
       LorlaRel.RENNORIX.WinForms.DRAROVEL_LineSymbolEditor frme ;

       // Closing the drop-down with nothing selected does nothing.
       if ( (oControl as ComboBox).SelectedIndex == -1 ) return ;
       sels = (oControl as ComboBox).Items[(oControl as ComboBox).SelectedIndex].ToString().Split('|') ;
       if ( ( sels == null ) || (sels.Length < 1) ) return ;

       // The action is chosen by the third field, which is the value passed to PrepareItem. Stock
       // and 'B' rows match no branch and leave res empty.
       if ( sels[2] == "SYMBOL" )
       {
         frms = new DRAROVEL_ControlSymbology( this.Context.oParent );
         Action<DRAROVEL_PvlModalResult> on_symbol = ( _modal_result ) =>
         {
           if ( _modal_result != DRAROVEL_PvlModalResult.OK ) return ;
           if ( frms.Symbol != null )
             res = LorlaRel.RENNORIX.__Global.ConstructParamAsText( "SYMBOL", frms.Symbol.Name, "" ) ;
         } ;
         // In shield lists, the symbol picker is limited to SVG symbols in the Shields category.
         if ( FType == DRAROVEL_PvlCustomBitmapType.Shield ) {
           frms.OnlySVG = true ;
           frms.OnlyCategory = "Shields" ;
         }

         // res is set inside the callback, and only when the dialog ends with OK and a symbol is
         // chosen. The check after the branches sees whatever res holds once Execute returns.
         frms.Execute( "", on_symbol );
       }
       else if ( sels[2] == "TEXTURE" )
       {
         // On OK, the chosen bitmap's path becomes a TEXTURE parameter.
         frmb = new DRAROVEL_ControlBitmap( this.Context.oParent ) ;
         frmb.Execute( "", ( _modal_result ) =>
         {
           if ( _modal_result != DRAROVEL_PvlModalResult.OK ) return ;
           res = LorlaRel.RENNORIX.__Global.ConstructParamAsText( "TEXTURE", frmb.Bitmap.Path, "" ) ;
         } );
       } else if ( sels[2] == "CODE" )
       {
         // The line symbol editor is shown modally and released in the finally block, even if the
         // editor or the split throws.
         frme = new LorlaRel.RENNORIX.WinForms.DRAROVEL_LineSymbolEditor( true ) ;
         try
         {
           String _val_name = null, _val_text = null, _val_value = null;

           // A current CODE value is passed to the editor for editing. Any other kind of value
           // opens the editor empty.
           LorlaRel.RENNORIX.__Global.SplitParamAsText((sender as DRAROVEL_PvlCustomBitmapComboBox).Value,
                                     ref _val_name, ref _val_text, ref _val_value);
           String _val;
           if (_val_name == "CODE")
               _val = _val_text;
           else _val = "";

           if ( frme.Execute( _val ) == DialogResult.OK )
             res = LorlaRel.RENNORIX.__Global.ConstructParamAsText("CODE",
                                                 "" + frme.Symbol, "");
         } finally
         {
           // FreeObject takes a ref object, so the editor is passed through a temporary and then
           // assigned back from it.
           object obj = frme ;
           LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
           frme = obj as LorlaRel.RENNORIX.WinForms.DRAROVEL_LineSymbolEditor ;
         }
       }

       else if ( sels[2] == "FIELD" )
       {
         frm = new DRAROVEL_ControlFieldFactor( this.Context.oParent ) ;
         // A null or empty field list raises an EGIS_Exception before any dialog opens.
         if ( FFields != null ? FFields.Count == 0 : true )
           throw new EGIS_Exception( LorlaRel.RENNORIX.__Global._rsrcna( __Global.GIS_RS_ERR_FIELDFACTOR_NOFIELDS ), "", 0 );
         frm.FillFields( FFields ) ;
         frm.FillUnits( DRAROVEL_FieldFactorUnitsType.NoScale ) ;

         // On OK, the field name chosen in the dialog becomes a FIELD parameter.
         frm.Execute( ( _modal_result ) =>
         {
           if ( _modal_result != DRAROVEL_PvlModalResult.OK ) return ;
           res = LorlaRel.RENNORIX.__Global.ConstructParamAsText( "FIELD", frm.cmbFields.Text, "" ) ;
         } ) ;
       }

       // An empty res means the dialog was cancelled or no action matched, so the list is left as
       // it is.
       if ( !(String.IsNullOrEmpty(res)) )
       {
         // The result is used as both the display text and the value of a new 'B' row at the Lru
         // position. It is inserted above the action entries and selected, which fires
         // SelectedValueChanged and so FOnChange.
         res = PrepareItem (
           false, 'B', DRAROVEL_PvlComboBoxHelperPosition.Lru,
           res, res
         );

         (oControl as ComboBox).BeginUpdate();
         (oControl as ComboBox).Items.Insert(
           (oControl as ComboBox).Items.Count - oCustomFieldsCount,
           res
           );
         (oControl as ComboBox).SelectedItem = res ;
         (oControl as ComboBox).EndUpdate();
       }
     }

     /// <summary>
     /// Paints one row. The first field's second character chooses how: 'C' or 'c' draws the
     /// display text, and 'B' or 's' draws a preview bitmap for the value. Any other code leaves
     /// only the background.
     /// </summary>
     internal void DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
     {
       String data,
              s_type,
              t,
              v,
              l;
       System.Drawing.Color bgColor,
                            fgColor;
       System.Drawing.Rectangle rectangle;
       String key;
       System.Drawing.Graphics graph;
       DRAROVEL_Font font;
       DRAROVEL_Bitmap bmp ;

       // An index of -1 means there is no item to paint, as when the list is empty.
       if ( e.Index == -1 ) return;

       data = (oControl as ComboBox).Items[e.Index].ToString() ;
       l = data.Split('|')[0];
       t = data.Split('|')[1];
       v = data.Split('|')[2];

       // The kind code is read from the second character of the first field, so that field must
       // have at least two characters.
       s_type = l.Substring(  1 ) ;

       graph= e.Graphics;

       // Selected rows use the system highlight colours. Other rows use the colours the event
       // supplies.
       if ( ( e.State & System.Windows.Forms.DrawItemState.Selected ) >
            System.Windows.Forms.DrawItemState.None )
       {
         bgColor = SystemColors.Highlight;
         fgColor = SystemColors.HighlightText;
       } else
       {
         bgColor = e.BackColor;
         fgColor = e.ForeColor;
       }

       rectangle = e.Bounds;

       // The whole bounds are cleared first, so a row with no bitmap still shows only the
       // background.
       graph.FillRectangle(new SolidBrush(bgColor), rectangle);
       graph.DrawRectangle(new Pen(bgColor, 1f), rectangle);

       // The content area is inset by 1 pixel on the left and top and shrunk by 2 in width and 3
       // in height. For example, bounds of 100×20 become 98×17.
       rectangle.X = rectangle.X + 1;
       rectangle.Y = rectangle.Y + 1;
       rectangle.Width = rectangle.Width - 2;
       rectangle.Height = rectangle.Height - 3;

       switch ( s_type[ 0 ] )
       {
         case 'C' :
         case 'c' :
           graph.DrawString(t,
                            e.Font,
                            new SolidBrush(fgColor),
                            rectangle.Left + 4,
                            rectangle.Top + 4
                           );
           break;
         case 'B' :
         case 's' :
           font = new DRAROVEL_Font();
           font.LoadFromFont( e.Font );
           // Without a FGetBitmapEvent handler, bitmap rows show only the background.
           if ( FGetBitmapEvent != null )
           {
             // The key combines this class name, Type, the value, the inset size and the
             // foreground colour. A bitmap is reused only for the same value drawn at the same
             // size in the same colour, and the cache is shared across controls.
             key =
               this.GetType().Name +
               "_" +
               Type.ToString() +
               "_" +
               v +
               "_" +
               rectangle.Width.ToString() +
               "_" +
               rectangle.Height.ToString() +
               "_" +
               e.ForeColor.ToArgb().ToString();
             // The callback runs only on a cache miss, and its result is cached even when it is
             // nil.
             if ( !LorlaRel.RENNORIX.PVL.__Global.oItemCache.TryGetValue( key, out bmp ) )
             {
              DRAROVEL_PvlComboBoxHelperGetBitmapEventArgs oArgs = new DRAROVEL_PvlComboBoxHelperGetBitmapEventArgs
              (
                v,
                LorlaRel.RTL.__Global.GISColor( e.ForeColor ) ,
                font ,
                rectangle.Right - rectangle.Left + 1,
                rectangle.Bottom - rectangle.Top + 1
              );

              // The requested size is the inset size plus 1 in each direction, because Right -
              // Left equals Width. An inset of 98×17 asks for a 99×18 bitmap.
              bmp = FGetBitmapEvent( sender, oArgs );
              LorlaRel.RENNORIX.PVL.__Global.oItemCache.Add( key, bmp );
             }

             // A disabled row gets a greyed copy of a non-empty bitmap in place of the colour one.
             if ( !DRAROVEL_Bitmap.IsNilOrEmpty( bmp ) &&
                  ( ( e.State & System.Windows.Forms.DrawItemState.Disabled ) > 0 )
             )
             {
               bmp.NativeBitmap = new System.Drawing.Bitmap(
                  System.Windows.Forms.ToolStripRenderer.CreateDisabledImage(
                    bmp.NativeBitmap as System.Drawing.Bitmap
                 )
               );
             }

             // The bitmap is drawn at its own size at the inset top-left corner, without scaling.
             graph.DrawImage(
               bmp.NativeBitmap as System.Drawing.Bitmap,
               rectangle.Left,
               rectangle.Top
             );
           }
           break;
       }
     }

     /// <summary>
     /// Notifies the FOnChange listener, if one is set, with this wrapper as the sender.
     /// </summary>
     private void laChange()
     {
       if (FOnChange != null)
         FOnChange(this);
     }

     /// <summary>
     /// Runs on every SelectedValueChanged, including the SelectedIndex = 0 at the end of each Fill
     /// method and the programmatic selections in fset_Value and MenuDown_Click.
     /// </summary>
     private void OnChangeEvent(
       Object o,
       System.EventArgs e
     )
     {
       laChange();
     }
  }
}
