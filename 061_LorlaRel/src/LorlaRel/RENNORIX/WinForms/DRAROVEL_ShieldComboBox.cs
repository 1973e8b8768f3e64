/*
 * A drop-down picker whose rows are drawn as images; Fill adds a clear-brush entry and a
 * custom-symbol entry. A DRAROVEL_ComboBoxHelper owns the items and Value and calls back three
 * handlers here. ValueEvent turns a value into an image item. CustomEvent asks this control's
 * CustomEvent subscribers for a value and wraps their answer the same way. RenderEvent paints each
 * row. Row images come from GetBitmapEvent subscribers and are cached in the shared oItemCache by
 * control type, value, size and colour, so each combination is requested only once.
 */
#pragma warning disable 1591

namespace LorlaRel.RENNORIX.WinForms
{
    [System.ComponentModel.ToolboxItem(false)]
    public class DRAROVEL_ShieldComboBox:
        System.Windows.Forms.ComboBox
    {
        /// <summary>
        /// Owns the items, Value and the state kept under Name + "_Shield"; all three handlers
        /// below are registered on it.
        /// </summary>
        internal DRAROVEL_ComboBoxHelper __helper    ;
        internal DRAROVEL_ComboBoxHelperCustomEvent __customEvent;
        /// <summary>
        /// Combined GetBitmapEvent subscribers. While this is null, image rows are painted with
        /// their background only.
        /// </summary>
        internal DRAROVEL_ComboBoxHelperGetBitmapEvent __getBitmapEvent;

        /// <summary>
        /// Handler for the helper's ValueEvent. A non-empty value becomes a 'B' image item at Lru,
        /// with the value passed twice. An empty value, or any exception, yields "".
        /// </summary>
        internal string __valueEvent(object _sender, DRAROVEL_ComboBoxHelperValueEventArgs _e)
        {
            string val = null, nm = null, text = null;
            try
            {
                LorlaRel.RENNORIX.__Global.SplitParamAsText(_e.Value, ref val, ref nm, ref text);
                    if (!LorlaRel.RTL.__Global.IsStringEmpty( _e.Value ))
                    return DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 'B', DRAROVEL_ComboBoxHelperPosition.Lru, _e.Value, _e.Value);
                else
                    return "";
            }
            catch (System.Exception /*ex*/)
            {
                return "";
            }
        }

        /// <summary>
        /// Returns null when nobody subscribed, which is kept apart from "" for a subscriber that
        /// answered with an empty string. With several subscribers, only the last one's return
        /// value is used, as with any multicast delegate.
        /// </summary>
        internal string __customActivate(object _sender, DRAROVEL_ComboBoxHelperCustomEventArgs _e)
        {
            string res;

            if (__customEvent != null)
                {
                res = __customEvent(this, _e);
                    if (!LorlaRel.RTL.__Global.IsStringEmpty( res ))
                        return DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 'B', DRAROVEL_ComboBoxHelperPosition.Lru, res, res);
                    else
                        return "";
                }
            return null;
        }

        /// <summary>
        /// Paints one row: background, then either the caption for a 'C' item or a cached bitmap
        /// for 'B' and 's' items. Other classes get only the background.
        /// </summary>
        internal void __renderEvent(object _sender, DRAROVEL_ComboBoxHelperRenderEventArgs _e)
        {
            var g = _e.Graphics;

            System.Drawing.Color bcolor, fcolor;
            // Selected rows use the system highlight colours; other rows use the colours passed in
            // by the helper.
            if ((_e.State & System.Windows.Forms.DrawItemState.Selected) != 0)
                {
                    bcolor = System.Drawing.SystemColors.Highlight;
                    fcolor = System.Drawing.SystemColors.HighlightText;
                }
                else
                {
                    bcolor = _e.BackColor;
                    fcolor = _e.ForeColor;
                }

            // Rectangle is a struct, so r is a copy, and the insets below leave _e.Bounds
            // unchanged.
            var r = _e.Bounds;

            // Filling and outlining in the same colour wipes the whole row, border included,
            // before anything is drawn on it.
            g.FillRectangle(new System.Drawing.SolidBrush(bcolor), r);
            g.DrawRectangle(new System.Drawing.Pen(bcolor, 1), r);

            // Inset for the content: bounds of 100 x 24 at (0,0) become 98 x 21 at (1,1).
            r.X += 1;
            r.Y += 1;
            r.Width -= 2;
            r.Height -= 3;

            switch (_e.ClassEx)
            {
                case 'C':   // custom item
                        g.DrawString(_e.Caption , _e.Font,
                                    new System.Drawing.SolidBrush(fcolor),
                                    r.Left + 4, r.Top + 4);
                    break;
                case 'B':   // image
                case 's':
                        if (__getBitmapEvent != null)
                            {
                                // Because the key holds the row size and _e.ForeColor, not the
                                // highlight colour, a selected row reuses the bitmap of the
                                // unselected one. A change of size or fore colour forces a new
                                // bitmap.
                                var key = this.GetType().Name + "_" + _e.Value + "_" + r.Width + "_" + r.Height + "_" + _e.ForeColor.ToArgb();
                                DRAROVEL_Bitmap bmp ;
                                // On a miss, the bitmap is requested with a width of r.Right -
                                // r.Left + 1, that is r.Width + 1 (98 gives 99). The result is
                                // cached even when it is empty, so a key that produced no image is
                                // not asked for again.
                                if (!(__Global.oItemCache.TryGetValue(key, out bmp)))
                                {
                                    bmp = __getBitmapEvent(_sender, new DRAROVEL_ComboBoxHelperGetBitmapEventArgs(_e.Value,
                                                                            _e.ForeColor, _e.Font,
                                                                            r.Right - r.Left + 1, r.Bottom - r.Top + 1));
                                    __Global.oItemCache.Add(key, bmp);
                                }

                                if (!DRAROVEL_Bitmap.IsNilOrEmpty(bmp))
                                    g.DrawImage(bmp.NativeBitmap as System.Drawing.Bitmap, r.Left, r.Top);
                            }
                    break;
            }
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
        public DRAROVEL_ShieldComboBox()
              : base()
        {
            LorlaRel.RTL.__Global.ActivateExtensions(); // initialize some parts of RTL
            LorlaRel.RENNORIX.__Global.ActivateExtensions(); // initialize some parts of NET runtime

            // The state name carries the "_Shield" suffix, apart from the font and size pickers'
            // suffixes.
            __helper = new DRAROVEL_ComboBoxHelper(this, this.Name + "_Shield", 3, null);
            __helper.ValueEvent += __valueEvent ;
            __helper.RenderEvent += __renderEvent ;
            __helper.CustomEvent += __customActivate ;

            // Rows are made half again as tall, using integer maths: 15 becomes 45 / 2 = 22. The
            // list then opens 7 * 22 + 3 = 157 pixels tall.
            this.ItemHeight = this.ItemHeight * 3 / 2;
            this.DropDownHeight = 7 * this.ItemHeight + 3;

            this.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        }

        /// <summary>
        /// Adds the two fixed entries at Bottom between BeginFill and EndFill. Unlike the font
        /// picker, it neither clears the list nor loads saved state.
        /// </summary>
        public void Fill() {
            __helper.BeginFill();
            try
            {
                // The clear-brush entry uses the literal value "nil" and is drawn through the 'B'
                // image path.
                __helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(
                                    true, 'B', DRAROVEL_ComboBoxHelperPosition.Bottom, LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_BRUSH_CLEAR, "nil")) ;
                // A 'C' entry with value "SYMBOL" whose caption is the symbol label followed by
                // "...". Its row is drawn as text, not as an image.
                __helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(
                                    true, 'C', DRAROVEL_ComboBoxHelperPosition.Bottom, LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SYMBOL + "...", "SYMBOL")) ;
            }
            finally
            {
                __helper.EndFill();
            }
        }

        /// <summary>
        /// Combine and Remove keep one delegate in __customEvent. Removing the last subscriber sets
        /// it back to null, after which __customActivate returns null again.
        /// </summary>
        public event DRAROVEL_ComboBoxHelperCustomEvent CustomEvent
        {
            add { __customEvent = System.Delegate.Combine(__customEvent, value) as DRAROVEL_ComboBoxHelperCustomEvent; }
            remove { __customEvent = System.Delegate.Remove(__customEvent, value) as DRAROVEL_ComboBoxHelperCustomEvent; }
        }

        public event DRAROVEL_ComboBoxHelperGetBitmapEvent GetBitmapEvent
        {
            add { __getBitmapEvent = System.Delegate.Combine(__getBitmapEvent, value) as DRAROVEL_ComboBoxHelperGetBitmapEvent; }
            remove { __getBitmapEvent = System.Delegate.Remove(__getBitmapEvent, value) as DRAROVEL_ComboBoxHelperGetBitmapEvent; }
        }
        #region properties
        /// <summary>
        ///   Current value.
        /// </summary>
        public string Value
        {
            // Reads and writes the helper's value directly, with no check against the listed
            // items.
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
