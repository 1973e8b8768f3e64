/*
 * Shows a drop-down list of colours whose entries are pipe-separated strings and whose value is a
 * parameter string. Fill loads the colour entries and then appends the fixed entries at the
 * bottom, counting those in oCustomFieldsCount. Later entries, from the Value setter or a dialog,
 * are inserted just above that bottom block. Closing the list either adopts the chosen entry's
 * value or, for dialog entries, opens a field or colour dialog and adds its result. doDrawItem
 * paints each entry from the same string, and lastValue keeps the last accepted value so a
 * cancelled dialog can restore it.
 */
using System;
using System.Linq;

namespace Internal {
    internal class PvlColorComboBoxWin : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorComboBox {
        /// <summary>
        /// Last value read back from Value after a set or a drop-down choice; it seeds the colour
        /// dialog and is restored when a dialog returns nothing.
        /// </summary>
        private string lastValue;
        public PvlColorComboBoxWin(PvlContextWinForms a) : base(a) {
            a.controlHost.AddControl(this);
            a.controlHost.AddControl(this);
            // The list style blocks typed text, and the owner-draw mode hands all item painting to
            // doDrawItem, which parses each item string itself.
            oControl = new System.Windows.Forms.ComboBox();
            ((System.Windows.Forms.ComboBox)oControl).IntegralHeight = false;
            ((System.Windows.Forms.ComboBox)oControl).DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            ((System.Windows.Forms.ComboBox)oControl).DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            ((System.Windows.Forms.ComboBox)oControl).MaxDropDownItems = 5;
            ((System.Windows.Forms.ComboBox)oControl).DrawItem += new System.Windows.Forms.DrawItemEventHandler(doDrawItem);
            ((System.Windows.Forms.ComboBox)oControl).DropDownClosed += new System.EventHandler(doDropDownClosed);
            ((System.Windows.Forms.ComboBox)oControl).SelectedValueChanged += new System.EventHandler(doSelectedValueChanged);
            ((System.Windows.Forms.Control)oControl).Parent = a.oParent as System.Windows.Forms.Control;
            initControl();
        }
        /// <summary>
        /// Returns the third pipe-separated part of the selected item, which holds the parameter
        /// string given to PrepareItem.
        /// </summary>
        protected internal override string fget_Value() {
            string result = ((System.Windows.Forms.ComboBox)oControl).SelectedItem.ToString().Split(new char[] { '|' })[2];
            return result;
        }
        /// <summary>
        /// Maps the parameter's kind to an item: RENDERER and ARGB items go to the Top position and
        /// FIELD items to the Lru position; any other kind leaves f null and nothing is selected.
        /// </summary>
        protected internal override void fset_Value(string a) {
            PvlColorComboBoxWin b = this;
            string c = null;
            string d = null;
            string e = null;
            string f = null;
            try
            {
                // Splits the parameter into kind, value and a third part; c is then compared
                // against the three known kinds.
                LorlaRel.RENNORIX.__Global.SplitParamAsText(a, ref c, ref d, ref e);
                if (c == "RENDERER") {
                    f = PrepareItem(false, 'r', LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Top, d, a);
                }
                else {
                    if (c == "ARGB") {
                        f = PrepareItem(false, 'c', LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Top, d, a);
                    }
                    else {
                        if (c == "FIELD") {
                            f = PrepareItem(false, 'f', LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Lru, d, a);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any exception while splitting or building the item is swallowed, and the empty f
                // skips the list update below.
                f = "";
            }
            if (!string.IsNullOrEmpty(f)) {
                // The new item is inserted only when no equal string is in the list, so setting
                // the same value twice adds one entry. With 10 colours and 3 bottom entries, Count
                // 13 minus 3 gives index 10, just above the bottom block.
                if (!((System.Windows.Forms.ComboBox)oControl).Items.Contains(f)) {
                    ((System.Windows.Forms.ComboBox)oControl).BeginUpdate();
                    ((System.Windows.Forms.ComboBox)oControl).Items.Insert(((System.Windows.Forms.ComboBox)oControl).Items.Count - oCustomFieldsCount, f);
                    ((System.Windows.Forms.ComboBox)oControl).EndUpdate();
                }
                ((System.Windows.Forms.ComboBox)oControl).SelectedItem = f;
            }
            // Reads back through the Value getter, so lastValue records what the list now shows
            // rather than the raw argument.
            lastValue = b.Value;
        }
        /// <summary>
        /// The base height is always set, but ItemHeight is only scaled when the height is
        /// positive; for example 20 with a PPIFix of 1.5 gives an ItemHeight of 30.
        /// </summary>
        protected internal override void fset_Height(int a) {
            PvlColorComboBoxWin b = this;
            base.fset_Height(a);
            if (a > 0) {
                ((System.Windows.Forms.ComboBox)oControl).ItemHeight = (int)LorlaRel.RTL.__Global.RoundS(a * b.Context.PPIFix);
            }
        }
        /// <summary>
        /// The first flag adds the by-field entry, the second adds the by-renderer entry, and the
        /// list holds the colour values added as ARGB items.
        /// </summary>
        public override void Fill(bool a, bool b, LorlaRel.RTL.TStringList c) {
            PvlColorComboBoxWin f = this;
            ((System.Windows.Forms.ComboBox)oControl).Items.Clear();
            // Reset together with Items.Clear so the count matches only the bottom entries
            // appended in this call.
            oCustomFieldsCount = 0;
            ((System.Windows.Forms.ComboBox)oControl).BeginUpdate();
            for (int d = 0, e = c.Count - 1; d <= e; d++) {
                addColor(c[d]);
            }
            if (b) {
                // Fill resets oCustomFieldsCount when Items is cleared and adds one for each
                // bottom entry, so later inserts land above them.
                oCustomFieldsCount += 1;
                ((System.Windows.Forms.ComboBox)oControl).Items.Add(f.PrepareItem(false, 'r', LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Bottom, LorlaRel.RENNORIX.__Global.GIS_RS_GENERAL_BYRENDERER, "RENDERER"));
            }
            // The custom entry is always appended, so oCustomFieldsCount ends between 1 and 3.
            oCustomFieldsCount += 1;
            ((System.Windows.Forms.ComboBox)oControl).Items.Add(f.PrepareItem(true, 'C', LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Bottom, LorlaRel.RENNORIX.__Global.GIS_RS_GENERAL_CUSTOM + "...", "CUSTOM"));
            // SelectedIndex 0 below picks the first colour, or the renderer entry or custom entry
            // when the colour list is empty.
            if (a) {
                oCustomFieldsCount += 1;
                ((System.Windows.Forms.ComboBox)oControl).Items.Add(f.PrepareItem(true, 'C', LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Bottom, LorlaRel.RENNORIX.__Global.GIS_RS_GENERAL_BYFIELD + "...", "FIELD"));
            }
            ((System.Windows.Forms.ComboBox)oControl).SelectedIndex = 0;
            ((System.Windows.Forms.ComboBox)oControl).EndUpdate();
        }
        public override void SetFocus() {
            ((System.Windows.Forms.ComboBox)oControl).Focus();
        }
        /// <summary>
        /// Handles a choice once the list closes: plain items set Value, and items whose first
        /// character is '@' open a dialog whose result becomes a new item.
        /// </summary>
        internal void doDropDownClosed(object a, System.EventArgs b) {
            PvlColorComboBoxWin r = this;
            PvlColorComboBoxWin.DialogState g = new PvlColorComboBoxWin.DialogState();
            LorlaRel.RENNORIX.DRAROVEL_Color c;
            System.Action<LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult> d;
            // A closed list with no selection changes nothing, and lastValue is left as it was.
            if (((System.Windows.Forms.ComboBox)oControl).SelectedIndex == -1) {
                return;
            }
            string[] e = ((System.Windows.Forms.ComboBox)oControl).Items[((System.Windows.Forms.ComboBox)oControl).SelectedIndex].ToString().Split(new char[] { '|' });
            if ((e == null ? 0 : e.Length) < 1) {
                return;
            }
            // Only items marked with '@' in their first part lead to a dialog; every other item
            // goes to the else branch below.
            if (e[0][0] == '@') {
                object frmf;
                string f = "";
                string h = null;
                string i = null;
                string j = null;
                string k = null;
                if (e[2] == "FIELD") {
                    g.frmf = new LorlaRel.RENNORIX.PVL.DRAROVEL_ControlFieldFactor(r.Context.oParent);
                    try
                    {
                        // With no fields to choose from, the exception leaves this handler, after
                        // the finally block has freed the dialog.
                        if ((FFields == null ? true : FFields.Count == 0)) {
                            throw new LorlaRel.RENNORIX.EGIS_Exception(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_FIELDFACTOR_NOFIELDS), "", 0);
                        }
                        g.frmf.FillFields(FFields);
                        g.frmf.FillUnits(LorlaRel.RENNORIX.PVL.DRAROVEL_FieldFactorUnitsType.NoScale);
                        g.frmf.FillFields(FFields);
                        g.frmf.FillUnits(LorlaRel.RENNORIX.PVL.DRAROVEL_FieldFactorUnitsType.NoScale);
                        d = new System.Action<LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult>(g.doFieldFactorResult);
                        // g.val is read right after Execute, so the code relies on the callback
                        // having run by then; it stays null unless the dialog ended with OK.
                        g.frmf.Execute(d);
                        h = g.val;
                    }
                    finally
                    {
                        // The dialog is freed through a local object reference and the result
                        // written back, so g.frmf holds whatever FreeObject leaves in the
                        // reference.
                        frmf = g.frmf;
                        LorlaRel.RTL.__Global.FreeObject(ref frmf);
                        g.frmf = (LorlaRel.RENNORIX.PVL.DRAROVEL_ControlFieldFactor)frmf;
                    }
                }
                else {
                    if (e[2] == "CUSTOM") {
                        g.frmc = new LorlaRel.RENNORIX.PVL.DRAROVEL_ControlColor(r.Context.Parent);
                        try
                        {
                            // The colour dialog starts from the last accepted value, or gray when
                            // that value is not of the ARGB kind.
                            c = paramToColor(lastValue);
                            d = new System.Action<LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult>(g.doColorResult);
                            g.frmc.Execute(c, d);
                            h = g.val;
                        }
                        finally
                        {
                            frmf = g.frmc;
                            LorlaRel.RTL.__Global.FreeObject(ref frmf);
                            g.frmc = (LorlaRel.RENNORIX.PVL.DRAROVEL_ControlColor)frmf;
                        }
                    }
                }
                // A null or unknown result falls to the final else, which clears h and restores
                // lastValue.
                LorlaRel.RENNORIX.__Global.SplitParamAsText(h, ref i, ref j, ref k);
                // Dialog results are placed at the Lru position, unlike Fill's entries at Top and
                // Bottom.
                if (i == "ARGB") {
                    h = r.PrepareItem(false, 'c', LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Lru, j, h);
                }
                else {
                    if (i == "FIELD") {
                        h = r.PrepareItem(false, 'f', LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Lru, j, h);
                    }
                    else {
                        // f becomes lastValue only on this path, so a successful dialog result is
                        // never overwritten by the restore step below.
                        h = "";
                        f = lastValue;
                    }
                }
                // Unlike the Value setter, this path inserts without first checking for an equal
                // item already in the list.
                if (!string.IsNullOrEmpty(h)) {
                    ((System.Windows.Forms.ComboBox)oControl).BeginUpdate();
                    ((System.Windows.Forms.ComboBox)oControl).Items.Insert(((System.Windows.Forms.ComboBox)oControl).Items.Count - oCustomFieldsCount, h);
                    ((System.Windows.Forms.ComboBox)oControl).SelectedItem = h;
                    ((System.Windows.Forms.ComboBox)oControl).EndUpdate();
                }
                // f holds the previous value when the dialog gave no result, so the previous
                // selection is restored here.
                if (f != "") {
                    r.Value = f;
                }
            }
            else {
                // Setting Value runs fset_Value, which finds or inserts the matching item and
                // selects it.
                r.Value = e[2];
            }
            // Recorded after either branch, so a cancelled dialog leaves lastValue on the restored
            // value.
            lastValue = r.Value;
        }
        /// <summary>
        /// Paints one item from its string: a colour swatch and label, a field name, or plain label
        /// text, each mirrored when the control is right-to-left.
        /// </summary>
        internal void doDrawItem(object a, System.Windows.Forms.DrawItemEventArgs b) {
            string[] c;
            string d, e, f;
            System.Drawing.StringFormat g;
            System.Drawing.Rectangle h;
            byte i, j, k, l;
            System.Drawing.SizeF n;
            string o = null;
            string p = null;
            string r = null;
            if (b.Index == -1) {
                return;
            }
            c = ((System.Windows.Forms.ComboBox)oControl).Items[b.Index].ToString().Split(new char[] { '|' });
            // The first character of the first part is dropped, so the remaining code selects the
            // drawing style.
            d = c[0].Substring(1);
            e = c[1];
            f = c[2];
            g = new System.Drawing.StringFormat();
            if (((System.Windows.Forms.Control)oControl).RightToLeft == System.Windows.Forms.RightToLeft.Yes) {
                g.Alignment = System.Drawing.StringAlignment.Far;
            }
            else {
                g.Alignment = System.Drawing.StringAlignment.Near;
            }
            System.Drawing.RectangleF s;
            System.Drawing.Rectangle t;
            System.Drawing.Graphics u = b.Graphics;
            // The item background is cleared first, because each branch below draws only the
            // swatch and text.
            u.FillRectangle(new System.Drawing.SolidBrush(b.BackColor), b.Bounds);
            // Kinds cT, c and cL are colour items and get a swatch; they differ only in the
            // position given to PrepareItem.
            if (string.Equals(d, "cT") || string.Equals(d, new string('c', 1)) || string.Equals(d, "cL")) {
                // The swatch is a square inset from the item bounds. For bounds (0,0,200,20) it
                // becomes 16 by 16 at (1,1).
                h = b.Bounds;
                h.X = h.X + 1;
                h.Y = h.Y + 1;
                h.Height = h.Height - 4;
                if (((System.Windows.Forms.Control)oControl).RightToLeft == System.Windows.Forms.RightToLeft.Yes) {
                    // This runs while h.Width still equals the item width, so the same bounds move
                    // the swatch to X = 1 + 200 - 16 - 4 = 181.
                    h.X = h.X + h.Width - h.Height - 4;
                }
                h.Width = h.Height;
                // The parameter part of the item is split here. Its second part must be hex
                // digits, or Convert.ToUInt64 throws while painting.
                itemToARGB(f, out i, out j, out k, out l);
                // Disabled items get a plain gray swatch in place of the item's colour.
                if ((b.State & System.Windows.Forms.DrawItemState.Disabled) != 0) {
                    u.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.Gray), h);
                    u.DrawRectangle(new System.Drawing.Pen(System.Drawing.Color.Gray), h);
                }
                else {
                    LorlaRel.RENNORIX.PVL.__Global.draw_color(b.Graphics, LorlaRel.RENNORIX.DRAROVEL_Color.FromARGB(i, j, k, l), h, 4, true);
                    u.DrawRectangle(new System.Drawing.Pen(b.ForeColor), h);
                }
                // The label sits 5 pixels beside the swatch and is centred vertically by half the
                // rounded spare height. With the swatch above, a left-to-right label starts at 17
                // + 5 = 22.
                n = u.MeasureString(e, b.Font);
                if (((System.Windows.Forms.Control)oControl).RightToLeft == System.Windows.Forms.RightToLeft.Yes) {
                    float v = h.Left - 5 - n.Width;
                    t = b.Bounds;
                    long w = (long)t.Top;
                    t = b.Bounds;
                    s = new System.Drawing.RectangleF(v, (float)(w + LorlaRel.RTL.__Global.RoundS(t.Height - n.Height) / 2), n.Width, n.Height);
                }
                else {
                    float x = h.Right + 5;
                    t = b.Bounds;
                    long y = (long)t.Top;
                    t = b.Bounds;
                    s = new System.Drawing.RectangleF(x, (float)(y + LorlaRel.RTL.__Global.RoundS(t.Height - n.Height) / 2), n.Width, n.Height);
                }
                u.DrawString(e, b.Font, new System.Drawing.SolidBrush(b.ForeColor), s, g);
            }
            else {
                // Field items store a parameter as their label, and its second part is shown, or
                // its first part when the second is empty.
                if (string.Equals(d, new string('f', 1))) {
                    LorlaRel.RENNORIX.__Global.SplitParamAsText(e, ref o, ref p, ref r);
                    if (LorlaRel.RTL.__Global.IsStringEmpty(p)) {
                        p = o;
                    }
                    n = u.MeasureString(p, b.Font);
                    if (((System.Windows.Forms.Control)oControl).RightToLeft == System.Windows.Forms.RightToLeft.Yes) {
                        t = b.Bounds;
                        int z = t.Left;
                        t = b.Bounds;
                        float al = z + t.Width - 4 - n.Width;
                        t = b.Bounds;
                        long ap = (long)t.Top;
                        t = b.Bounds;
                        s = new System.Drawing.RectangleF(al, (float)(ap + LorlaRel.RTL.__Global.RoundS(t.Height - n.Height) / 2), n.Width, n.Height);
                    }
                    else {
                        t = b.Bounds;
                        float ar = t.Left + 4;
                        t = b.Bounds;
                        long @as = (long)t.Top;
                        t = b.Bounds;
                        s = new System.Drawing.RectangleF(ar, (float)(@as + LorlaRel.RTL.__Global.RoundS(t.Height - n.Height) / 2), n.Width, n.Height);
                    }
                    u.DrawString(p, b.Font, new System.Drawing.SolidBrush(b.ForeColor), s, g);
                }
                else {
                    // Any other kind, such as the renderer and custom entries, shows its label 4
                    // pixels in from the leading edge.
                    n = u.MeasureString(e, b.Font);
                    if (((System.Windows.Forms.Control)oControl).RightToLeft == System.Windows.Forms.RightToLeft.Yes) {
                        t = b.Bounds;
                        int av = t.Left;
                        t = b.Bounds;
                        float ax = av + t.Width - 4 - n.Width;
                        t = b.Bounds;
                        long ay = (long)t.Top;
                        t = b.Bounds;
                        s = new System.Drawing.RectangleF(ax, (float)(ay + LorlaRel.RTL.__Global.RoundS(t.Height - n.Height) / 2), n.Width, n.Height);
                    }
                    else {
                        t = b.Bounds;
                        float az = t.Left + 4;
                        t = b.Bounds;
                        long bb = (long)t.Top;
                        t = b.Bounds;
                        s = new System.Drawing.RectangleF(az, (float)(bb + LorlaRel.RTL.__Global.RoundS(t.Height - n.Height) / 2), n.Width, n.Height);
                    }
                    u.DrawString(e, b.Font, new System.Drawing.SolidBrush(b.ForeColor), s, g);
                }
            }
        }
        /// <summary>
        /// Calls FOnChange only when a handler is assigned.
        /// </summary>
        internal void doChange(object a) {
            if (FOnChange != null) {
                FOnChange(this);
            }
        }
        /// <summary>
        /// Raised for every selection change, including those made by Fill and the Value setter, so
        /// FOnChange also fires for changes made in code.
        /// </summary>
        internal void doSelectedValueChanged(object a, System.EventArgs b) {
            PvlColorComboBoxWin c = this;
            c.doChange(a);
        }
        /// <summary>
        /// Builds a Top colour item whose label is the raw colour text and whose value is the ARGB
        /// parameter for it.
        /// </summary>
        internal void addColor(string a) {
            PvlColorComboBoxWin b = this;
            ((System.Windows.Forms.ComboBox)oControl).Items.Add(b.PrepareItem(false, 'c', LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBoxHelperPosition.Top, a, LorlaRel.RENNORIX.__Global.ConstructParamAsText("ARGB", a, "")));
        }
        /// <summary>
        /// Turns an ARGB parameter into a colour, and any other kind, including an empty or null
        /// value, into gray.
        /// </summary>
        internal static LorlaRel.RENNORIX.DRAROVEL_Color paramToColor(string a) {
            string c = null;
            string d = null;
            string e = null;
            LorlaRel.RENNORIX.__Global.SplitParamAsText(a, ref c, ref d, ref e); LorlaRel.RENNORIX.DRAROVEL_Color b;
            if (c == "ARGB") {
                // The value part is parsed with a '$' prefix and truncated to 32 bits before
                // building the colour.
                b = LorlaRel.RENNORIX.DRAROVEL_Color.FromARGB((uint)(LorlaRel.RTL.__Global.StrToInt64("$" + d)));
            }
            else {
                b = LorlaRel.RENNORIX.DRAROVEL_Color.Gray;
            }
            return b;
        }
        /// <summary>
        /// Splits the item's parameter and returns the colour's alpha, red, green and blue bytes in
        /// that order.
        /// </summary>
        internal static void itemToARGB(string a, out byte b, out byte c, out byte d, out byte e) {
            LorlaRel.RENNORIX.DRAROVEL_Color f;
            string g = null;
            string h = null;
            string i = null;
            LorlaRel.RENNORIX.__Global.SplitParamAsText(a, ref g, ref h, ref i);
            // The value part is read as base-16 text and then truncated to 32 bits.
            f = LorlaRel.RENNORIX.DRAROVEL_Color.FromARGB((uint)System.Convert.ToUInt64(h, 16));
            b = f.A;
            c = f.R;
            d = f.G;
            e = f.B;
        }
        /// <summary>
        /// Formats the number as uppercase hex padded to at least six digits. For example, 255
        /// gives "ff", then "FF", and then "0000FF".
        /// </summary>
        internal static string colorToHex(int a) {
            string b = System.Convert.ToString(a, 16).ToUpper();
            int c = b.Length;
            if (c < 6) {
                b = new System.String('0', 6 - c) + b;
            }
            string result = b;
            return result;
        }
        /// <summary>
        /// Holds the open dialog and its result so that the modal callbacks and doDropDownClosed
        /// share one object.
        /// </summary>
        internal sealed class DialogState {
            /// <summary>
            /// Null until a callback runs with an OK result; doDropDownClosed treats null as no
            /// result.
            /// </summary>
            public string val;
            public LorlaRel.RENNORIX.PVL.DRAROVEL_ControlFieldFactor frmf;
            public LorlaRel.RENNORIX.PVL.DRAROVEL_ControlColor frmc;
            public DialogState() {
            }
            public void doFieldFactorResult(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult _modal_result) {
                // Any result other than OK leaves val unchanged, so cancelling a dialog produces
                // no new item.
                if (_modal_result != LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult.OK) {
                    return;
                }
                val = LorlaRel.RENNORIX.__Global.ConstructParamAsText("FIELD", frmf.cmbFields.Text, "");
            }
            public void doColorResult(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult _modal_result) {
                if (_modal_result != LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult.OK) {
                    return;
                }
                // The colour is written as eight hex digits under the ARGB kind, the form that
                // paramToColor and itemToARGB read back.
                val = LorlaRel.RENNORIX.__Global.ConstructParamAsText("ARGB", LorlaRel.RTL.__Global.IntToHex((int)frmc.Color.ARGB, 8), "");
            }
        }
    }
}
