/*
 * A drop-down picker for size values: symbol point sizes, line widths, real-world units,
 * aggregation sizes and snap distances, with optional by-renderer, custom and by-field entries.
 * Values are param strings that __Global.SplitParamAsText splits into val, nm and text. The val
 * part selects the item class: 's' for size, 'r' for renderer and 'f' for field. It does so both
 * when the helper converts a value and when a CustomEvent subscriber answers. The render handler
 * draws one line of text per row, chosen by that class. Callers pick one of the Fill methods to
 * populate the list. Only the default branch of Fill loads saved state and falls back to five
 * default sizes.
 */
#pragma warning disable 1591

namespace LorlaRel.RENNORIX.WinForms
{
    [System.ComponentModel.ToolboxItem(false)]
    public class DRAROVEL_SizeComboBox :
        System.Windows.Forms.ComboBox
    {
        /// <summary>
        /// Owns the items, Value and the state kept under Name + "_Size"; the LoadState call in
        /// Fill reads that state.
        /// </summary>
        internal DRAROVEL_ComboBoxHelper __helper;
        /// <summary>
        /// Combined CustomEvent subscribers; while this is null, __customActivate returns null.
        /// </summary>
        internal DRAROVEL_ComboBoxHelperCustomEvent __customEvent;

        /// <summary>
        /// Handler for the helper's ValueEvent. It splits the value and maps its val part to an
        /// item class, passing the whole value twice to PrepareItem.
        /// </summary>
        internal string __valueEvent(object _sender, DRAROVEL_ComboBoxHelperValueEventArgs _e)
        {
            string val = null, nm = null, text = null;
            try
            {
                LorlaRel.RENNORIX.__Global.SplitParamAsText(_e.Value, ref val, ref nm, ref text);
                // Only three kinds are accepted. "SIZE" and "FIELD" go to Lru as 's' and 'f'.
                // "RENDERER" goes to Top as 'r'. Any other val, or an exception while splitting or
                // preparing, yields "".
                switch (val)
                {
                    case "SIZE"    : return DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 's', DRAROVEL_ComboBoxHelperPosition.Lru, _e.Value, _e.Value);
                    case "RENDERER": return DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 'r', DRAROVEL_ComboBoxHelperPosition.Top, _e.Value, _e.Value);
                    case "FIELD"   : return DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 'f', DRAROVEL_ComboBoxHelperPosition.Lru, _e.Value, _e.Value);
                    default        : return "";
                }
            }
            catch (System.Exception /*ex*/)
            {
                return "";
            }
        }

        /// <summary>
        /// Asks the subscribers for a value, splits their answer and wraps it as an 's' or 'f' item
        /// at Lru. There is no "RENDERER" case, so such an answer, like any other unknown val,
        /// gives "". With no subscriber it returns null rather than "". With several subscribers,
        /// only the last one's result counts.
        /// </summary>
        internal string __customActivate(object _sender, DRAROVEL_ComboBoxHelperCustomEventArgs _e)
        {
            string res, val = null, nm = null, text = null;

            if (__customEvent != null)
                {
                res = __customEvent(this, _e);
                LorlaRel.RENNORIX.__Global.SplitParamAsText(res, ref val, ref nm, ref text);
                    switch (val)
                    {
                        case "SIZE": return DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 's', DRAROVEL_ComboBoxHelperPosition.Lru, res, res);
                        case "FIELD": return DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 'f', DRAROVEL_ComboBoxHelperPosition.Lru, res, res);
                        default : return "";
                    }
                }
            return null;
        }

        internal void __renderEvent(object _sender, DRAROVEL_ComboBoxHelperRenderEventArgs _e)
        {
            // Draws the row text in the row bounds, aligned to the reading direction.
            var sf = new System.Drawing.StringFormat();
            System.String str;
            string val = null, nm = null, text = null;

            // With RightToLeft set to Yes, text is aligned Far, the right edge; otherwise it is
            // aligned Near, the left edge.
            if (this.RightToLeft == System.Windows.Forms.RightToLeft.Yes)
                sf.Alignment = System.Drawing.StringAlignment.Far;
            else
                sf.Alignment = System.Drawing.StringAlignment.Near;

            // Only the background colour supplied by the helper is used; this handler picks no
            // highlight colours of its own.
            _e.Graphics.FillRectangle(new System.Drawing.SolidBrush(_e.BackColor), _e.Bounds);

            // The split parts feed the text choice below. val, nm and text start as null, so
            // whatever the split leaves unset stays null.
            LorlaRel.RENNORIX.__Global.SplitParamAsText(_e.Value, ref val, ref nm, ref text);
            switch (_e.ClassEx)
            {
                // Field rows show nm and text joined by " * ": nm "A" with text "B" gives "A * B".
                case 'f': str = nm + " * " + text;
                            break;
                // Renderer rows show their caption, not the "RENDERER" value.
                case 'r': str = _e.Caption;
                            break;
                default:
                        // Custom 'C' rows show their caption. Other rows show the nm part when it
                        // is non-empty, and otherwise fall back to the val part.
                        if (_e.ClassEx != 'C')
                        {
                            if (!LorlaRel.RTL.__Global.IsStringEmpty(nm))
                                str = nm;
                            else
                                str = val;
                        }
                        else{
                            str = _e.Caption;
                        }
                    break;
                }
            // The text box is inset from the bounds: bounds of 120 x 20 at (0,0) give a 116 x 18
            // box at (2,1), so the text stays clear of the row edges.
            _e.Graphics.DrawString(str, _e.Font,
                new System.Drawing.SolidBrush(_e.ForeColor),
                                new System.Drawing.RectangleF(_e.Bounds.Left + 2, _e.Bounds.Top + 1,
                                                            _e.Bounds.Width - 4,
                                                            _e.Bounds.Height - 2), sf);
        }

        internal string wrapperGetValue(
        )
        {
            string result = __helper.Value;
            return result;
        }

        /// <param name="_value">
        ///   new value
        /// </param>
        internal void wrapperSetValue(
           string   _value
        )
        {
            __helper.Value = _value;
        }

        /// <summary>
        ///   Constructor.
        /// </summary>
        public DRAROVEL_SizeComboBox()
              : base()
        {
            LorlaRel.RTL.__Global.ActivateExtensions(); // initialize some parts of RTL
            LorlaRel.RENNORIX.__Global.ActivateExtensions(); // initialize some parts of NET runtime

            // The state name ends in "_Size", apart from the font picker's "_Name".
            __helper = new DRAROVEL_ComboBoxHelper(this, this.Name + "_Size", 3, null);
            __helper.ValueEvent += __valueEvent ;
            __helper.CustomEvent += __customActivate ;
            __helper.RenderEvent += __renderEvent ;

            // Room for eight rows plus a margin: an ItemHeight of 15 gives 8 * 15 + 13 = 133
            // pixels.
            this.DropDownHeight = 8 * this.ItemHeight + 13;
            // DropDownList lets the user pick only listed entries. Other values come through the
            // custom entries and CustomEvent.
            this.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        }

        /// <summary>
        /// The flags choose the size list. _forSymbol wins over _forLine. With neither set, the
        /// list starts from "0 pt" plus saved state or defaults. _renderer, _field and the
        /// always-present custom entry are then appended at Bottom. EndFill runs in finally even if
        /// adding items throws.
        /// </summary>
        public void Fill(bool _forSymbol, bool _forLine, bool _field, bool _renderer) {
            var inst = this;
            __helper.BeginFill();
            try
            {
                // Point sizes for symbols. Each caption has a space ("8 pt"), while the value
                // built by ConstructParamAsText has none ("8pt"), with "SIZE" as its first part.
                if (_forSymbol)
                {
                    __helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(
                                       false, 's', DRAROVEL_ComboBoxHelperPosition.Top, "8 pt",
                                       LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE", "8pt", ""))) ;
                    __helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(
                                       false, 's', DRAROVEL_ComboBoxHelperPosition.Top, "10 pt",
                                       LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE", "10pt", ""))) ;
                    __helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(
                                       false, 's', DRAROVEL_ComboBoxHelperPosition.Top, "12 pt",
                                       LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE", "12pt", ""))) ;
                    __helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(
                                       false, 's', DRAROVEL_ComboBoxHelperPosition.Top, "16 pt",
                                       LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE", "16pt", ""))) ;
                    __helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(
                                       false, 's', DRAROVEL_ComboBoxHelperPosition.Top, "24 pt",
                                       LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE", "24pt", ""))) ;
                    __helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(
                                       false, 's', DRAROVEL_ComboBoxHelperPosition.Top, "32 pt",
                                       LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE", "32pt", ""))) ;
                }
                else if (_forLine)
                {
                    // Line widths: HAIR first, then 1, 2, 4, 6 and 10 pt, built the same way as
                    // the symbol sizes.
                    __helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(
                                       false, 's', DRAROVEL_ComboBoxHelperPosition.Top, "HAIR",
                                       LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE", "HAIR", ""))) ;
                    __helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(
                                       false, 's', DRAROVEL_ComboBoxHelperPosition.Top, "1 pt",
                                       LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE", "1pt", ""))) ;
                    __helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(
                                       false, 's', DRAROVEL_ComboBoxHelperPosition.Top, "2 pt",
                                       LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE", "2pt", ""))) ;
                    __helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(
                                       false, 's', DRAROVEL_ComboBoxHelperPosition.Top, "4 pt",
                                       LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE", "4pt", ""))) ;
                    __helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(
                                       false, 's', DRAROVEL_ComboBoxHelperPosition.Top, "6 pt",
                                       LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE", "6pt", ""))) ;
                    __helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(
                                       false, 's', DRAROVEL_ComboBoxHelperPosition.Top, "10 pt",
                                       LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE", "10pt", ""))) ;
                }
                else
                {
                    // "0 pt" is added before LoadState, so the count check below can tell whether
                    // loading added anything.
                    __helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(
                                        false, 's', DRAROVEL_ComboBoxHelperPosition.Top, "0 pt",
                                        LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE", "0pt", ""))) ;
                    __helper.LoadState();
                    // If the list still holds only the "0 pt" item after LoadState, five default
                    // sizes from 1 to 5 pt are added; otherwise the loaded items stand alone.
                    if (inst.Items.Count == 1)
                    { // insert defaults
                        __helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(
                                            false, 's', DRAROVEL_ComboBoxHelperPosition.Top, "1 pt",
                                            LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE", "1pt", "")));
                        __helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(
                                            false, 's', DRAROVEL_ComboBoxHelperPosition.Top, "2 pt",
                                            LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE", "2pt", "")));
                        __helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(
                                            false, 's', DRAROVEL_ComboBoxHelperPosition.Top, "3 pt",
                                            LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE", "3pt", "")));
                        __helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(
                                            false, 's', DRAROVEL_ComboBoxHelperPosition.Top, "4 pt",
                                            LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE", "4pt", "")));
                        __helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(
                                            false, 's', DRAROVEL_ComboBoxHelperPosition.Top, "5 pt",
                                            LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE", "5pt", "")));
                    }
                }
                // The by-renderer entry is an 'r' item at Bottom with the plain value "RENDERER".
                // The render handler shows its caption.
                if (_renderer)
                    __helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(
                                       false, 'r', DRAROVEL_ComboBoxHelperPosition.Bottom, LorlaRel.RENNORIX.__Global.GIS_RS_GENERAL_BYRENDERER, "RENDERER"));
                // The custom entry is always added, after the renderer entry and before the
                // optional field entry.
                __helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(
                                       true, 'C', DRAROVEL_ComboBoxHelperPosition.Bottom, LorlaRel.RENNORIX.__Global.GIS_RS_GENERAL_CUSTOM + "...", "CUSTOM"));
                // The by-field entry is a 'C' item with value "FIELD", placed last; it is added
                // only when _field is set.
                if (_field)
                    __helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(
                                       true, 'C', DRAROVEL_ComboBoxHelperPosition.Bottom, LorlaRel.RENNORIX.__Global.GIS_RS_GENERAL_BYFIELD + "...", "FIELD"));
            }
            finally
            {
                __helper.EndFill();
            }
        }

        /// <summary>
        /// Fills a metre-based list: "0 m", the custom entry and, when _field is set, the by-field
        /// entry. It adds no renderer entry and does not load saved state.
        /// </summary>
        public void FillRealWorldUnits(bool _field) {
            __helper.BeginFill();
            try
            {
                __helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(
                                    false, 's', DRAROVEL_ComboBoxHelperPosition.Top, "0 m",
                                    LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE", "0m", ""))) ;
                __helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(
                                    true, 'C', DRAROVEL_ComboBoxHelperPosition.Bottom, LorlaRel.RENNORIX.__Global.GIS_RS_GENERAL_CUSTOM + "...", "CUSTOM"));
                if (_field)
                    __helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(
                                        true, 'C', DRAROVEL_ComboBoxHelperPosition.Bottom, LorlaRel.RENNORIX.__Global.GIS_RS_GENERAL_BYFIELD + "...", "FIELD"));
            }
            finally
            {
                __helper.EndFill();
            }
        }

        /// <summary>
        /// Fills aggregation sizes from 20 to 80 pt in steps of 20, plus the custom entry. Here the
        /// value keeps the space of the caption, as in "20 pt".
        /// </summary>
        public void FillAggregation() {
            __helper.BeginFill();
            try
            {
                __helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(
                                    false, 's', DRAROVEL_ComboBoxHelperPosition.Top, "20 pt",
                                    LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE", "20 pt", ""))) ;
                __helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(
                                    false, 's', DRAROVEL_ComboBoxHelperPosition.Top, "40 pt",
                                    LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE", "40 pt", ""))) ;
                __helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(
                                    false, 's', DRAROVEL_ComboBoxHelperPosition.Top, "60 pt",
                                    LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE", "60 pt", ""))) ;
                __helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(
                                    false, 's', DRAROVEL_ComboBoxHelperPosition.Top, "80 pt",
                                    LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE", "80 pt", ""))) ;
                __helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(
                                    true, 'C', DRAROVEL_ComboBoxHelperPosition.Bottom, LorlaRel.RENNORIX.__Global.GIS_RS_GENERAL_CUSTOM + "...",
                                    "CUSTOM"));
            }
            finally
            {
                __helper.EndFill();
            }
        }

        /// <summary>
        /// Fills snap distances "0 cm" and "2 mm" plus the custom entry.
        /// </summary>
        public void FillSnap() {
            __helper.BeginFill();
            try
            {
                __helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(
                                    false, 's', DRAROVEL_ComboBoxHelperPosition.Top, "0 cm",
                                    LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE", "0cm", ""))) ;
                __helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(
                                    false, 's', DRAROVEL_ComboBoxHelperPosition.Top, "2 mm",
                                    LorlaRel.RENNORIX.__Global.ConstructParamAsText("SIZE", "2mm", ""))) ;
                __helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(
                                    true, 'C', DRAROVEL_ComboBoxHelperPosition.Bottom, LorlaRel.RENNORIX.__Global.GIS_RS_GENERAL_CUSTOM + "...",
                                    "CUSTOM"));
            }
            finally
            {
                __helper.EndFill();
            }
        }

        /// <summary>
        /// Combine and Remove keep one delegate in __customEvent. Removing the last subscriber sets
        /// it back to null, so __customActivate returns null again.
        /// </summary>
        public event DRAROVEL_ComboBoxHelperCustomEvent CustomEvent
        {
            add { __customEvent = System.Delegate.Combine(__customEvent, value) as DRAROVEL_ComboBoxHelperCustomEvent; }
            remove { __customEvent = System.Delegate.Remove(__customEvent, value) as DRAROVEL_ComboBoxHelperCustomEvent; }
        }
        #region properties
        /// <summary>
        ///   Current value.
        /// </summary>
        public string Value
        {
            // Reads and writes the helper's value directly; this class does no parsing or checking
            // of the param string.
            get
            {
                return wrapperGetValue();
            }
            set
            {
                wrapperSetValue(value);
            }
        }
        #endregion properties
    }
}
