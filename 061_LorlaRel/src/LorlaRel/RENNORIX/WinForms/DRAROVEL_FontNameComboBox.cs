/*
 * A drop-down font picker that lists font family names and exposes the chosen name as Value. A
 * DRAROVEL_ComboBoxHelper, created in the constructor, owns the items and the value. Its
 * ValueEvent calls back into this class to turn a font name into an item string. Fill rebuilds the
 * list from the installed fonts, and also from the RTL's own FontCollection when that is loaded.
 * Value reads and writes straight through to the helper.
 */
#pragma warning disable 1591

namespace LorlaRel.RENNORIX.WinForms
{
    [System.ComponentModel.ToolboxItem(false)]
    public class DRAROVEL_FontNameComboBox :
        System.Windows.Forms.ComboBox
    {
        /// <summary>
        /// Owns the list items, the current value and the state kept under the name given in the
        /// constructor; Fill and Value both work only through it.
        /// </summary>
        internal DRAROVEL_ComboBoxHelper __helper;
        internal DRAROVEL_ComboBoxHelperCustomEvent __customEvent;
        internal LorlaRel.RTL.TNotifyEvent __changeEvent;
        /// <summary>
        /// Handler for the helper's ValueEvent: it builds an 's' item at position Lru, passing the
        /// font name twice just as Fill does, and returns "" if PrepareItem throws, so a bad name
        /// yields no item instead of an exception.
        /// </summary>
        internal string __valueEvent(object _sender, DRAROVEL_ComboBoxHelperValueEventArgs _e)
        {
            try {
                return DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 's', DRAROVEL_ComboBoxHelperPosition.Lru, _e.Value, _e.Value);
            }
            catch (System.Exception /*ex*/)
            {
                return "";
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
        public DRAROVEL_FontNameComboBox()
              : base()
        {
            LorlaRel.RTL.__Global.ActivateExtensions(); // initialize some parts of RTL
            LorlaRel.RENNORIX.__Global.ActivateExtensions(); // initialize some parts of NET runtime

            // The state name ends in "_Name", so it stays apart from the size picker's "_Size".
            __helper = new DRAROVEL_ComboBoxHelper(this, this.Name + "_Name", 3, null);
            __helper.ValueEvent += __valueEvent;

            // Room for eight rows plus a margin: with an ItemHeight of 15 the list opens 8 * 15 +
            // 13 = 133 pixels tall.
            this.DropDownHeight = 8 * this.ItemHeight + 13;
            // DropDownList lets the user pick only a listed font; free text cannot be typed.
            this.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        }

        /// <summary>
        /// Call after construction to populate the list. BeginFill and EndFill bracket every
        /// change, and the finally block makes sure EndFill runs even when reading the fonts
        /// throws.
        /// </summary>
        public void Fill() {
            var inst = this;
            __helper.BeginFill();
            try
            {
                // The list is emptied first, so calling Fill again rebuilds it rather than
                // appending duplicates.
                inst.Items.Clear();
                var okFonts = new System.Drawing.Text.InstalledFontCollection();
                int i ; string fname ;
                for (i = 0; i <= okFonts.Families.Length - 1; ++i)
                {
                    fname = okFonts.Families[i].Name;
                    __helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 's', DRAROVEL_ComboBoxHelperPosition.Top, fname, fname));
                }
                // The RTL's private font collection, when it exists, adds more families. Sorted is
                // turned on only in this case, so the list is alphabetical only when the two
                // sources are mixed.
                if (LorlaRel.RTL.__Global.FontCollection != null)
                {
                    inst.Sorted = true;
                    for (i = 0; i <= LorlaRel.RTL.__Global.FontCollection.Families.Length - 1; ++i)
                    {
                        fname = LorlaRel.RTL.__Global.FontCollection.Families[i].Name;
                        __helper.SetItem(DRAROVEL_ComboBoxHelper.MetaClass.Instance.PrepareItem(false, 's', DRAROVEL_ComboBoxHelperPosition.Top, fname, fname));
                    }
                }
            }
            finally
            {
                __helper.EndFill();
            }
        }
        #region properties
        /// <summary>
        ///   Custom item handler.
        /// </summary>
        public DRAROVEL_ComboBoxHelperCustomEvent CustomEvent
        {
            get { return __customEvent; }
            set { __customEvent = value; }
        }

        /// <summary>
        ///   Current value.
        /// </summary>
        public string Value
        {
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
