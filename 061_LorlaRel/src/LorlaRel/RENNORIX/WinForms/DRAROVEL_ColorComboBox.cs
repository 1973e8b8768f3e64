/*
 * Implements a WinForms drop-down list of colors that hands item storage and drawing to a
 * DRAROVEL_ComboBoxHelper. The constructor subscribes onGetValue, onRender and onGetCustomValue to
 * the helper's three events. Fill then loads a fixed palette of ARGB hex strings through addColor,
 * followed by optional renderer, custom and field entries, all between BeginFill and EndFill. When
 * drawing, the helper calls onRender, which picks the drawing by the item's class character: a
 * swatch plus RGB hex text for 'c', a field name for 'f', and the plain caption otherwise. Value
 * and ItemHeight pass straight through to the helper and to the base combo box.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using RectangleF = System.Drawing.RectangleF;
using Point = System.Drawing.Point;
using PointF = System.Drawing.PointF;
using Rectangle = System.Drawing.Rectangle;
using Size = System.Drawing.Size;
using SizeF = System.Drawing.SizeF;
using TextFormatFlags = System.Windows.Forms.TextFormatFlags;

namespace LorlaRel.RENNORIX.WinForms
{
    /// <rtitle>
    /// ColorComboBox component
    /// </rtitle>
    [System.ComponentModel.ToolboxItem(false)]
    public class DRAROVEL_ColorComboBox : System.Windows.Forms.ComboBox
    {
        /// <summary>
        /// Owns the item list and the selected value; created in the constructor, so every other
        /// member assumes it is non-null.
        /// </summary>
        internal DRAROVEL_ComboBoxHelper helper;
        /// <summary>
        /// Subscribers to the public CustomEvent accumulate here as one multicast delegate;
        /// onGetCustomValue is the only reader.
        /// </summary>
        internal DRAROVEL_ComboBoxHelperCustomEvent customEvent;

        /// <summary>
        /// Turns a stored value string back into a helper item. The prefix picks the class:
        /// RENDERER gives 'r', ARGB gives 'c' (both at Top), and FIELD gives 'f' at Lru. Caption
        /// and value are both the raw string.
        /// </summary>
        internal string onGetValue(object _sender, DRAROVEL_ComboBoxHelperValueEventArgs _e)
        {
            string prefix = null;
            string name = null;
            string suffix = null;
            string retVal = default;
            try
            {
                LorlaRel.RENNORIX.__Global.SplitParamAsText(_e.Value, ref prefix, ref name, ref suffix);
                if (prefix == "RENDERER")
                    retVal = DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 'r', DRAROVEL_ComboBoxHelperPosition.Top,
                                              _e.Value, _e.Value);
                else if (prefix == "ARGB")
                    retVal =
                        DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 'c', DRAROVEL_ComboBoxHelperPosition.Top, _e.Value, _e.Value);
                else if (prefix == "FIELD")
                    retVal = DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 'f', DRAROVEL_ComboBoxHelperPosition.Lru, _e.Value,
                                              _e.Value);
            }
            catch (System.Exception)
            {
                // A failure while splitting or preparing yields an empty string. Any prefix not
                // listed above leaves retVal at its default of null instead.
                retVal = "";
            }

            return retVal;
        }

        internal string onGetCustomValue(object _sender, DRAROVEL_ComboBoxHelperCustomEventArgs _e)
        {
            string res;
            string prefix = null;
            string name = null;
            string suffix = null;

            string retVal = default;
            // With no subscribers the result stays null.
            if (customEvent != null)
            {
                // On a multicast delegate, only the last handler's return value is kept.
                res = customEvent(this, _e);
                LorlaRel.RENNORIX.__Global.SplitParamAsText(res, ref prefix, ref name, ref suffix);

                // Accepted custom results go to the Lru position rather than Top. Any other
                // prefix, including null, is rejected with an empty string.
                if (prefix == "ARGB")
                    retVal = DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 'c', DRAROVEL_ComboBoxHelperPosition.Lru, res, res);
                else if (prefix == "FIELD")
                    retVal = DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 'f', DRAROVEL_ComboBoxHelperPosition.Lru, res, res);
                else
                    retVal = "";
            }

            return retVal;
        }

        /// <summary>
        /// Draws one item into _e.Bounds. The background is always painted first, so each branch
        /// only adds foreground.
        /// </summary>
        internal void onRender(object _sender, DRAROVEL_ComboBoxHelperRenderEventArgs _e)
        {
            Rectangle rColor;
            System.Drawing.StringFormat format;
            byte a = default;
            byte r = default;
            byte g = default;
            byte b = default;
            SizeF tsize;
            string tres;
            string prefix = null;
            string name = null;
            string suffix = null;

            format = new System.Drawing.StringFormat();
            // Under RightToLeft, text is right-aligned and both swatch and text are mirrored to
            // the right edge.
            if (RightToLeft == System.Windows.Forms.RightToLeft.Yes)
                format.Alignment = System.Drawing.StringAlignment.Far;
            else
                format.Alignment = System.Drawing.StringAlignment.Near;

            RectangleF sr;

            var graphics = _e.Graphics;
            graphics.FillRectangle(
                    new System.Drawing.SolidBrush(_e.BackColor), _e.Bounds);

            switch (_e.ClassEx)
            {
                case 'c': // color
                    // Makes a square swatch inset 1 px. For example, bounds (0,0,100,24) give X=1,
                    // Y=1 and height 20.
                    rColor = _e.Bounds;
                    rColor.X += 1;
                    rColor.Y += 1;
                    rColor.Height -= 4;
                    // Width is still the full item width here, so in the example RTL moves X to
                    // 1+100-20-4=77. The 20 px swatch then ends at 97.
                    if (RightToLeft == System.Windows.Forms.RightToLeft.Yes)
                        rColor.X += rColor.Width - rColor.Height - 4;
                    rColor.Width = rColor.Height;
                    // Parses the item's ARGB hex. A malformed value throws from Convert here, and
                    // nothing in this method catches it.
                    hex2byte(_e.Value, out a, out r, out g, out b);
                    // Disabled items show a grey block instead of the real color.
                    if ((_e.State & System.Windows.Forms.DrawItemState.Disabled) != 0)
                    {
                        graphics.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.Gray), rColor);
                        graphics.DrawRectangle(new System.Drawing.Pen(System.Drawing.Color.Gray), rColor);
                    }
                    else
                    {
                        __Global.draw_color(_e.Graphics, DRAROVEL_Color.FromARGB(a, r, g, b), rColor, 4, true);
                        graphics.DrawRectangle(new System.Drawing.Pen(_e.ForeColor), rColor);
                    }

                    // Masking with 0xFFFFFF drops alpha, so the label shows only RGB. The result
                    // is non-negative, which keeps hex2string at six digits.
                    var iColor = (int)DRAROVEL_Color.FromRGB(r, g, b).ARGB & 0xFFFFFF;
                    tres = hex2string(iColor);
                    tsize = graphics.MeasureString(tres, _e.Font);

                    // The text sits 5 px outside the swatch on the reading side and is vertically
                    // centred on the rounded height difference.
                    if (RightToLeft == System.Windows.Forms.RightToLeft.Yes)
                        sr = new RectangleF(rColor.Left - 5 - tsize.Width,
                                          _e.Bounds.Top + LorlaRel.RTL.__Global.RoundS(_e.Bounds.Height - tsize.Height) / 2, tsize.Width,
                                          tsize.Height);
                    else
                        sr = new RectangleF(rColor.Right + 5,
                                          _e.Bounds.Top + LorlaRel.RTL.__Global.RoundS(_e.Bounds.Height - tsize.Height) / 2, tsize.Width,
                                          tsize.Height);

                    graphics.DrawString(tres, _e.Font, new System.Drawing.SolidBrush(_e.ForeColor), sr, format);

                    break;
                case 'f': // field
                    // The field caption is split, and its middle part is shown. When that part is
                    // empty the prefix is shown instead.
                    LorlaRel.RENNORIX.__Global.SplitParamAsText(_e.Caption, ref prefix, ref name, ref suffix);
                    if (LorlaRel.RTL.__Global.IsStringEmpty(name))
                        name = prefix;

                    tsize = graphics.MeasureString(name, _e.Font);
                    // Field and default captions are inset 4 px from the leading edge.
                    if (RightToLeft == System.Windows.Forms.RightToLeft.Yes)
                        sr = new RectangleF(_e.Bounds.Left + _e.Bounds.Width - 4 - tsize.Width,
                                         _e.Bounds.Top + LorlaRel.RTL.__Global.RoundS(_e.Bounds.Height - tsize.Height) / 2,
                                         tsize.Width,
                                         tsize.Height);
                    else
                        sr = new RectangleF(_e.Bounds.Left + 4, _e.Bounds.Top + LorlaRel.RTL.__Global.RoundS(_e.Bounds.Height - tsize.Height) / 2,
                                         tsize.Width,
                                         tsize.Height);

                    graphics.DrawString(name, _e.Font, new System.Drawing.SolidBrush(_e.ForeColor), sr, format);
                    break;
                default:
                    tsize = graphics.MeasureString(_e.Caption, _e.Font);
                    if (RightToLeft == System.Windows.Forms.RightToLeft.Yes)
                        sr = new RectangleF(_e.Bounds.Left + _e.Bounds.Width - 4 - tsize.Width,
                                         _e.Bounds.Top + LorlaRel.RTL.__Global.RoundS(_e.Bounds.Height - tsize.Height) / 2,
                                         tsize.Width,
                                         tsize.Height);
                    else
                        sr = new RectangleF(_e.Bounds.Left + 4, _e.Bounds.Top + LorlaRel.RTL.__Global.RoundS(_e.Bounds.Height - tsize.Height) / 2,
                                         tsize.Width,
                                         tsize.Height);

                    graphics.DrawString(_e.Caption, _e.Font, new System.Drawing.SolidBrush(_e.ForeColor), sr, format);
                    break;
            }

        }

        internal string getValue()
        {
            string retVal = helper.Value;
            return retVal;
        }

        internal void setValue(string _value)
        {
            helper.Value = _value;
        }

        internal int getItemHeight()
        {
            int retVal = base.ItemHeight;
            return retVal;
        }

        /// <summary>
        /// Also sizes the drop-down to eight items plus 3 px. For example, a height of 24 gives
        /// 8*24+3=195.
        /// </summary>
        internal void setItemHeight(int _value)
        {
            base.ItemHeight = _value;
            this.DropDownHeight = 8 * base.ItemHeight + 3;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public DRAROVEL_ColorComboBox()
        {
            // The helper's name is built from whatever Name the control has at construction time.
            helper = new DRAROVEL_ComboBoxHelper(this, this.Name + "_Color", 3, null);
            helper.ValueEvent += new DRAROVEL_ComboBoxHelperValueEvent(onGetValue);
            helper.RenderEvent += new DRAROVEL_ComboBoxHelperRenderEvent(onRender);
            helper.CustomEvent += new DRAROVEL_ComboBoxHelperCustomEvent(onGetCustomValue);
            // Goes through this class's ItemHeight, not the base one, so DropDownHeight is resized
            // at the same time. For example, a height of 16 becomes 24.
            ItemHeight = ItemHeight * 3 / 2;
            // DropDownList stops free typing, so values only come from items or the custom path.
            DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        }

        /// <summary>
        /// Standard colors.
        /// </summary>
        /// <param name="_field">if true, ability to choose color as a value of field</param>
        /// <param name="_renderer">if true, ability to choose color based on renderer settings.
        /// For internal use only.</param>
        public void Fill(bool _field, bool _renderer)
        {
            // EndFill sits in finally, so it runs even if adding an item throws.
            helper.BeginFill();
            try
            {
                this.addColor("FF000000");
                this.addColor("FF000080");
                this.addColor("FF0000FF");
                this.addColor("FF008000");
                this.addColor("FF00FF00");
                this.addColor("FF00FFFF");
                this.addColor("FF6BAED6");
                this.addColor("FF74C476");
                this.addColor("FF800000");
                this.addColor("FF808000");
                this.addColor("FF808080");
                this.addColor("FF9E9AC8");
                this.addColor("FFA4A0A0");
                this.addColor("FFA63603");
                this.addColor("FFB3CDE3");
                this.addColor("FFC0C0C0");
                this.addColor("FFC0C0FF");
                this.addColor("FFC0DCC0");
                this.addColor("FFC0FFC0");
                this.addColor("FFDF65B0");
                this.addColor("FFF0CAA6");
                this.addColor("FFFDBE85");
                this.addColor("FFFEEBE2");
                this.addColor("FFFF0000");
                this.addColor("FFFF00FF");
                this.addColor("FFFFC0C0");
                this.addColor("FFFFFF00");
                this.addColor("FFFFFFC0");
                this.addColor("FFFFFFFF");

                // The special entries are appended at Bottom in this order: renderer (optional),
                // custom, then field (optional). They are built with true and class 'C', unlike
                // the palette items.
                if (_renderer)
                    helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 'r', DRAROVEL_ComboBoxHelperPosition.Bottom,
                                                    LorlaRel.RENNORIX.__Global.GIS_RS_GENERAL_BYRENDERER, "RENDERER"));
                helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(true, 'C', DRAROVEL_ComboBoxHelperPosition.Bottom,
                                                LorlaRel.RENNORIX.__Global.GIS_RS_GENERAL_CUSTOM + "...", "CUSTOM"));

                if (_field)
                    helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(true, 'C', DRAROVEL_ComboBoxHelperPosition.Bottom,
                                                    LorlaRel.RENNORIX.__Global.GIS_RS_GENERAL_BYFIELD + "...", "FIELD"));
            }
            finally
            {
                helper.EndFill();
            }
        }
        
        /// <summary>
        /// Internal selected value.
        /// </summary>
        public string Value
        {
            // Reads and writes go straight to the helper; the combo box keeps no copy.
            get { return getValue(); }
            set { setValue(value); }
        }

        /// <summary>
        /// Item height.
        /// </summary>
        public int ItemHeight
        {
            get { return getItemHeight(); }
            set { setItemHeight(value); }
        }

        /// <summary>
        /// Custom value handler.
        /// </summary>
        public event DRAROVEL_ComboBoxHelperCustomEvent CustomEvent
        {
            // Custom accessors keep subscribers in the customEvent field rather than in an event
            // field generated by the compiler.
            add { customEvent = System.Delegate.Combine(customEvent, value) as DRAROVEL_ComboBoxHelperCustomEvent; }
            remove { customEvent = System.Delegate.Remove(customEvent, value) as DRAROVEL_ComboBoxHelperCustomEvent; }
        }

        /// <summary>
        /// Reads only the middle part of the split string. For example, "FF6BAED6" becomes
        /// 0xFF6BAED6, which DRAROVEL_Color breaks into its four bytes. It is parsed through UInt64
        /// and then cast to uint.
        /// </summary>
        internal static void hex2byte(string _value, out byte a, out byte r, out byte g, out byte b)
        {
            DRAROVEL_Color nClr;

            string prefix = null;
            string param = null;
            string suffix = null;
            LorlaRel.RENNORIX.__Global.SplitParamAsText(_value, ref prefix, ref param, ref suffix);
            nClr = DRAROVEL_Color.FromARGB((uint)System.Convert.ToUInt64(param, 16));
            a = nClr.A;
            r = nClr.R;
            g = nClr.G;
            b = nClr.B;
        }

        /// <summary>
        /// Convert gives lowercase hex without padding, so the result is upper-cased and then
        /// left-padded with zeros to six characters. For example, 0x00FF00 goes "ff00" → "FF00" →
        /// "00FF00".
        /// </summary>
        internal static string hex2string(int _value)
        {
            string retVal = System.Convert.ToString(_value, 16).ToUpper();
            int len = retVal.Length;
            if (len < 6)
                retVal = new string('0', 6 - len) + retVal;
            return retVal;
        }

        /// <summary>
        /// The caption is the bare hex string. The value is wrapped with the ARGB prefix so that
        /// onGetValue and hex2byte can split it again.
        /// </summary>
        internal void addColor(string _color)
        {
            helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 'c', DRAROVEL_ComboBoxHelperPosition.Top, _color,
                                            LorlaRel.RENNORIX.__Global.ConstructParamAsText("ARGB", _color, "")));
        }
    }
}
