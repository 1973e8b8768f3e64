/*
 * Wraps a WinForms drop-down list as a size picker whose items are '|'-separated strings: a marker
 * and type character, a display part and a value token. The Fill methods rebuild the list as
 * preset sizes followed by a trailing block of entries such as Custom, By field or renderer,
 * counted in oCustomFieldsCount so that new sizes can be inserted just above that block.
 * DoDrawItem paints each entry from its tokens. DoDropDownClosed either passes a plain item's
 * value token to Value or, for an '@' item, opens a size or field-factor dialog and inserts its
 * result. DoSelectedValueChanged remembers the last plain item and raises the change event.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
namespace Internal
{
  internal class WinFormsPvlSizeComboBox : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSizeComboBox {
    /// <summary>
    /// Text of the last selected item not starting with '@', used to restore the selection when a
    /// dialog yields no usable value.
    /// </summary>
    private string oLastItem=null;
    public WinFormsPvlSizeComboBox(PvlContextWinForms context):base(context) {
      context.controlHost.AddControl(this);
      context.controlHost.AddControl(this);
      // DropDownList stops free typing, so every value comes from an item or a dialog.
      // OwnerDrawFixed routes all painting to DoDrawItem.
      oControl=new ComboBox();
      (oControl as ComboBox).IntegralHeight=false;
      (oControl as ComboBox).DropDownStyle=ComboBoxStyle.DropDownList;
      (oControl as ComboBox).DrawMode=DrawMode.OwnerDrawFixed;
      (oControl as ComboBox).MaxDropDownItems=5;
      (oControl as ComboBox).DrawItem+=new DrawItemEventHandler(DoDrawItem);
      (oControl as ComboBox).DropDownClosed+=new EventHandler(DoDropDownClosed);
      (oControl as ComboBox).SelectedValueChanged+=new EventHandler(DoSelectedValueChanged);
      (oControl as Control).Parent=context.oParent as Control;
      // Called once the combo box exists, its handlers are attached and its parent is set.
      initControl();
    }
    protected internal override string fget_Value() {
      // Returns the third '|' token of the selected item. A selection is required, since
      // SelectedItem is null when nothing is selected.
      string result = (oControl as ComboBox).SelectedItem.ToString().Split(new char[]{'|'})[2];
      return result;
    }
    protected internal override void fset_Value(string value) {
      string prm=null;
      string iparam1=null;
      string iparam2=null;
      string si=null;
      try {
        // The parameter name picks the item type: RENDERER and SIZE items go to the Top position,
        // FIELD items to Lru. Any other name, or any exception while splitting or building, leaves
        // si empty and the list untouched.
        LorlaRel.RENNORIX.__Global.SplitParamAsText(value,ref prm,ref iparam1,ref iparam2);
        if (prm=="RENDERER") si=PrepareItem(false,'r',LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Top,iparam1,value);
        else if (prm=="SIZE") si=PrepareItem(false,'s',LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Top,iparam1,value);
        else if (prm=="FIELD") si=PrepareItem(false,'f',LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Lru,iparam1,value);
        else si="";
      }
      catch (Exception ) {
        si="";
      }
      if (!String.IsNullOrEmpty(si)) {
        // An item not yet in the list is inserted just before the trailing block. With nine items
        // and oCustomFieldsCount of 3, it lands at index 6. Selecting it then fires
        // DoSelectedValueChanged.
        if (!(oControl as ComboBox).Items.Contains(si)) {
          (oControl as ComboBox).BeginUpdate();
          (oControl as ComboBox).Items.Insert((oControl as ComboBox).Items.Count-oCustomFieldsCount,si);
          (oControl as ComboBox).EndUpdate();
        }
        (oControl as ComboBox).SelectedItem=si;
      }
    }
    protected internal override void fset_Height(int value) {
      base.fset_Height(value);
      // ItemHeight is scaled to screen density and rounded. A height of 20 with a PPIFix of 1.5
      // gives 30. Zero or negative heights leave ItemHeight unchanged.
      if (value>0) (oControl as ComboBox).ItemHeight=(int)LorlaRel.RTL.__Global.RoundS(value*Context.PPIFix);
    }
    /// <summary>
    /// The flags pick one preset set: isLine wins over allowHair, and with neither set a 0 to 5 pt
    /// range is used. The optional renderer, Custom and optional By field entries follow, each
    /// counted in oCustomFieldsCount.
    /// </summary>
    public override void Fill(bool isLine, bool allowHair, bool allowField, bool allowRenderer) {
      (oControl as ComboBox).Items.Clear();
      // Items is cleared before BeginUpdate, and the counter is reset so that insert positions
      // match the rebuilt list.
      oCustomFieldsCount=0;
      (oControl as ComboBox).BeginUpdate();
      if (isLine) {
        (oControl as ComboBox).Items.Add(PrepareItem(false,'s',LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Top,"8 pt",LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE","8pt","")));
        (oControl as ComboBox).Items.Add(PrepareItem(false,'s',LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Top,"10 pt",LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE","10pt","")));
        (oControl as ComboBox).Items.Add(PrepareItem(false,'s',LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Top,"12 pt",LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE","12pt","")));
        (oControl as ComboBox).Items.Add(PrepareItem(false,'s',LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Top,"16 pt",LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE","16pt","")));
        (oControl as ComboBox).Items.Add(PrepareItem(false,'s',LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Top,"24 pt",LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE","24pt","")));
        (oControl as ComboBox).Items.Add(PrepareItem(false,'s',LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Top,"32 pt",LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE","32pt","")));
      }
      else if (allowHair) {
        (oControl as ComboBox).Items.Add(PrepareItem(false,'s',LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Top,"HAIR",LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE","HAIR","")));
        (oControl as ComboBox).Items.Add(PrepareItem(false,'s',LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Top,"1 pt",LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE","1pt","")));
        (oControl as ComboBox).Items.Add(PrepareItem(false,'s',LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Top,"2 pt",LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE","2pt","")));
        (oControl as ComboBox).Items.Add(PrepareItem(false,'s',LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Top,"4 pt",LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE","4pt","")));
        (oControl as ComboBox).Items.Add(PrepareItem(false,'s',LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Top,"6 pt",LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE","6pt","")));
        (oControl as ComboBox).Items.Add(PrepareItem(false,'s',LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Top,"10 pt",LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE","10pt","")));
      }
      else {
        (oControl as ComboBox).Items.Add(PrepareItem(false,'s',LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Top,"0 pt",LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE","0pt","")));
        if ((oControl as ComboBox).Items.Count==1) {
          (oControl as ComboBox).Items.Add(PrepareItem(false,'s',LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Top,"1 pt",LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE","1pt","")));
          (oControl as ComboBox).Items.Add(PrepareItem(false,'s',LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Top,"2 pt",LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE","2pt","")));
          (oControl as ComboBox).Items.Add(PrepareItem(false,'s',LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Top,"3 pt",LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE","3pt","")));
          (oControl as ComboBox).Items.Add(PrepareItem(false,'s',LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Top,"4 pt",LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE","4pt","")));
          (oControl as ComboBox).Items.Add(PrepareItem(false,'s',LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Top,"5 pt",LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE","5pt","")));
        }
      }
      if (allowRenderer) {
        (oControl as ComboBox).Items.Add(PrepareItem(false,'r',LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Bottom,LorlaRel.RENNORIX.__Global.GIS_RS_GENERAL_BYRENDERER,"RENDERER"));
        // oCustomFieldsCount is reset when the list is cleared and counts the trailing block.
        oCustomFieldsCount++;
      }
      (oControl as ComboBox).Items.Add(PrepareItem(true,'C',LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Bottom,LorlaRel.RENNORIX.__Global.GIS_RS_GENERAL_CUSTOM+"...","CUSTOM"));
      // Custom is always counted, so oCustomFieldsCount is at least 1 after any Fill method.
      oCustomFieldsCount++;
      if (allowField) {
        (oControl as ComboBox).Items.Add(PrepareItem(true,'C',LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Bottom,LorlaRel.RENNORIX.__Global.GIS_RS_GENERAL_BYFIELD+"...","FIELD"));
        oCustomFieldsCount++;
      }
      (oControl as ComboBox).SelectedIndex=0;
      (oControl as ComboBox).EndUpdate();
    }
    /// <summary>
    /// Same layout as Fill, with four fixed aggregation sizes and Custom as the only trailing
    /// entry, so oCustomFieldsCount ends at 1.
    /// </summary>
    public override void FillAggregation() {
      (oControl as ComboBox).Items.Clear();
      oCustomFieldsCount=0;
      (oControl as ComboBox).BeginUpdate();
      (oControl as ComboBox).Items.Add(PrepareItem(false,'s',LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Top,"20 pt",LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE","20 pt","")));
      (oControl as ComboBox).Items.Add(PrepareItem(false,'s',LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Top,"40 pt",LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE","40 pt","")));
      (oControl as ComboBox).Items.Add(PrepareItem(false,'s',LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Top,"60 pt",LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE","60 pt","")));
      (oControl as ComboBox).Items.Add(PrepareItem(false,'s',LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Top,"80 pt",LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE","80 pt","")));
      (oControl as ComboBox).Items.Add(PrepareItem(true,'C',LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Bottom,LorlaRel.RENNORIX.__Global.GIS_RS_GENERAL_CUSTOM+"...","CUSTOM"));
      oCustomFieldsCount++;
      (oControl as ComboBox).SelectedIndex=0;
      (oControl as ComboBox).EndUpdate();
    }
    /// <summary>
    /// Offers a single 0 m preset, then Custom and optionally By field. With allowField,
    /// oCustomFieldsCount is 2, so inserted sizes go right after 0 m.
    /// </summary>
    public override void FillRealWorldUnits(bool allowField) {
      (oControl as ComboBox).Items.Clear();
      oCustomFieldsCount=0;
      (oControl as ComboBox).BeginUpdate();
      (oControl as ComboBox).Items.Add(PrepareItem(false,'s',LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Top,"0 m",LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE","0m","")));
      (oControl as ComboBox).Items.Add(PrepareItem(true,'C',LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Bottom,LorlaRel.RENNORIX.__Global.GIS_RS_GENERAL_CUSTOM+"...","CUSTOM"));
      oCustomFieldsCount++;
      if (allowField) {
        (oControl as ComboBox).Items.Add(PrepareItem(true,'C',LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Bottom,LorlaRel.RENNORIX.__Global.GIS_RS_GENERAL_BYFIELD+"...","FIELD"));
        oCustomFieldsCount++;
      }
      (oControl as ComboBox).SelectedIndex=0;
      (oControl as ComboBox).EndUpdate();
    }
    public override void SetFocus() {
      (oControl as ComboBox).Focus();
    }
    internal void DoDropDownClosed(object sender, EventArgs e) {
      string[] tokens;
      string value=null;
      LorlaRel.RENNORIX.PVL.DRAROVEL_ControlSizeForm frms=null;
      LorlaRel.RENNORIX.PVL.DRAROVEL_ControlFieldFactor frmf=null;
      string prm=null;
      string iparam1=null;
      string iparam2=null;
      string si=null;
      // Nothing is done when the list closes without a selection.
      if ((oControl as ComboBox).SelectedIndex==-1) return;
      tokens=(oControl as ComboBox).Items[(oControl as ComboBox).SelectedIndex].ToString().Split(new char[]{'|'});
      if (((tokens!=null) ? tokens.Length : 0)<1) return;
      // Items whose first token starts with '@' are actions rather than values. Any other item
      // passes its value token straight to Value.
      if (tokens[0][0]=='@') {
        if (tokens[2]=="FIELD") {
          frmf=new LorlaRel.RENNORIX.PVL.DRAROVEL_ControlFieldFactor(Context.Parent);
          try {
            // A null or empty field list raises an error before the dialog opens. The finally
            // block still frees the form.
            if (((FFields!=null) ? (FFields.Count==0) : (true))) 
              throw new LorlaRel.RENNORIX.EGIS_Exception(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_FIELDFACTOR_NOFIELDS),"",0);
            frmf.FillFields(Fields);
            frmf.FillUnits(LorlaRel.RENNORIX.PVL.DRAROVEL_FieldFactorUnitsType.Size);
            frmf.Execute((LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult _modal_result)=>{
              if (_modal_result!=LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult.OK) return;
              // Only an OK result fills value, built from the chosen field, factor and unit.
              // Cancelling leaves value null.
              value=LorlaRel.RENNORIX.__Global.ConstructNumberAsText(frmf.cmbFields.Text,frmf.spnFactor.Text,frmf.cmbUnits.Text);
            }
);
          }
          finally {
            {
              object obj=frmf;
              LorlaRel.RTL.__Global.FreeObject(ref obj);
              frmf=(LorlaRel.RENNORIX.PVL.DRAROVEL_ControlFieldFactor)obj;
            }
          }
        }
        else if (tokens[2]=="CUSTOM") {
          // The size form is created with FillUnits(false). Its result is written as SIZE:factor
          // unit, or as ANGLE:factor unit when isRotation is set.
          frms=new LorlaRel.RENNORIX.PVL.DRAROVEL_ControlSizeForm(Context.Parent);
          frms.FillUnits(false);
          frms.Execute((LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult _modal_result)=>{
            if (_modal_result!=LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult.OK) return;
            if (frms.isRotation) value="ANGLE:"+frms.spnFactor.Text+" "+frms.cmbUnits.Text;
            else value="SIZE:"+frms.spnFactor.Text+" "+frms.cmbUnits.Text;
          }
);
        }
        // The dialog result is turned back into an item the same way fset_Value does, except that
        // SIZE items go to Lru here. Any parameter name other than SIZE, RENDERER or FIELD leaves
        // value empty.
        LorlaRel.RENNORIX.__Global.SplitParamAsText(value,ref prm,ref iparam1,ref iparam2);
        if (prm=="SIZE") value=PrepareItem(false,'s',LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Lru,iparam1,value);
        else if (prm=="RENDERER") value=PrepareItem(false,'r',LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Top,iparam1,value);
        else if (prm=="FIELD") value=PrepareItem(false,'f',LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Lru,iparam1,value);
        else value="";
        // A usable result is inserted above the trailing block and selected. Otherwise the
        // selection returns to oLastItem if that item is still in the list, so the action entry
        // does not stay selected.
        if (!String.IsNullOrEmpty(value)) {
          (oControl as ComboBox).BeginUpdate();
          (oControl as ComboBox).Items.Insert((oControl as ComboBox).Items.Count-oCustomFieldsCount,value);
          (oControl as ComboBox).SelectedItem=value;
          (oControl as ComboBox).EndUpdate();
        }
        else if (oLastItem!=null && (oControl as ComboBox).Items.Contains(oLastItem)) (oControl as ComboBox).SelectedItem=oLastItem;
        if (si!="") Value=si;
      }
      else Value=tokens[2];
    }
    /// <summary>
    /// Paints one entry on a background filled with e.BackColor and aligns the text to the far edge
    /// when RightToLeft is Yes.
    /// </summary>
    internal void DoDrawItem(object sender, DrawItemEventArgs e) {
      string[] tokens;
      string atype, adescr, avalue;
      System.Drawing.StringFormat sf;
      string aprm=null;
      string aiparam1=null;
      string aiparam2=null;
      string si;
      // An index of -1 comes with no item to draw.
      if (e.Index==-1) return;
      tokens=(oControl as ComboBox).Items[e.Index].ToString().Split(new char[]{'|'});
      // The type character comes right after the first character of the first token.
      atype=tokens[0].Substring(1);
      adescr=tokens[1];
      avalue=tokens[2];
      sf=new System.Drawing.StringFormat();
      if ((oControl as ComboBox).RightToLeft==RightToLeft.Yes) sf.Alignment=System.Drawing.StringAlignment.Far;
      else sf.Alignment=System.Drawing.StringAlignment.Near;
      e.Graphics.FillRectangle(new System.Drawing.SolidBrush(e.BackColor),e.Bounds);
      // The display part is split like a parameter. Field items show "first * second", renderer
      // and action items show the raw text, and other items show the first parameter when it is
      // not empty.
      LorlaRel.RENNORIX.__Global.SplitParamAsText(adescr,ref aprm,ref aiparam1,ref aiparam2);
      if ((atype==new string('f',1))) si=aiparam1+" * "+aiparam2;
      else if ((atype==new string('r',1))) si=adescr;
      else if ((atype==new string('C',1))) si=adescr;
      else if (!LorlaRel.RTL.__Global.IsStringEmpty(aiparam1)) si=aiparam1;
      else si=adescr;
      // The text is inset by 2 pixels on each side and 1 pixel at top and bottom within the item
      // bounds.
      e.Graphics.DrawString(si,e.Font,new System.Drawing.SolidBrush(e.ForeColor),new System.Drawing.RectangleF(e.Bounds.Left+2,e.Bounds.Top+1,e.Bounds.Width-4,e.Bounds.Height-2),sf);
    }
    /// <summary>
    /// Raises FOnChange with this control as sender, if a handler is assigned.
    /// </summary>
    internal void DoChange(object sender) {
      if (FOnChange!=null) FOnChange(this);
    }
    /// <summary>
    /// Runs on every selection change, including ones made in code, such as Fill or the Value
    /// setter.
    /// </summary>
    internal void DoSelectedValueChanged(object o, EventArgs e) {
      object sel=(oControl as ComboBox).SelectedItem;
      // Action items are not remembered, so oLastItem always names a real value to fall back to.
      if (sel!=null && !sel.ToString().StartsWith("@")) oLastItem=sel.ToString();
      DoChange(o);
    }
  }
}
