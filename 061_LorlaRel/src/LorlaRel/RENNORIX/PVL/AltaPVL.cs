/*
 * Wraps WinForms controls (a radio button, a plain panel, a render canvas, a preview panel and a
 * group box) behind the platform-neutral IGIS_Pvl* interfaces. Each class builds its native
 * control in doCreate, stores it in oControl and attaches it to the context's NativeParent; its
 * getters and setters then cast oControl back to the concrete control and read or write native
 * properties. Explicit interface members only forward to same-named protected internal methods.
 * Callbacks flow outward: a radio button Click goes through OnClick to the group and the user
 * callbacks, and the canvas's after-paint hook goes through onNativeRender. Each class also has a
 * nested MetaClass singleton that reports the concrete type and acts as its factory.
 */
using System;
using System.Windows.Forms;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;

namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    /// RadioButton component Proxy module class.
    /// </summary>
    internal class DRAROVEL_PvlRadioButtonNative : DRAROVEL_PvlControlWinForms, IGIS_PvlRadioButton
    {
        /// <summary>
        /// Change callback set through fset_OnChange; while it is null, OnClick skips that step.
        /// </summary>
        private DRAROVEL_PvlEvent OnChangeEvent = null;
        /// <summary>
        /// Holds the handler object so OnClick can detach and reattach this same delegate around
        /// the callbacks.
        /// </summary>
        private EventHandler OnClickEv;

        /// <inheritdoc/>
        protected internal override void doCreate(DRAROVEL_PvlContext _context)
        {
            // The caption is set before Size is read, so PreferredSize fits the default text; the
            // size is taken once here, and fset_Caption later changes only Text.
            oControl = new RadioButton();

            (oControl as Control).Parent = _context.NativeParent as Control;
            (oControl as RadioButton).Text = "for height calculations";
            (oControl as RadioButton).Size = (oControl as RadioButton).PreferredSize;

            // Stored in OnClickEv so the handler added here is the one that OnClick removes and
            // restores.
            OnClickEv = new EventHandler(OnClick);
            (oControl as RadioButton).Click += OnClickEv;
        }

        /// <summary>
        /// Handles every native Click: it clears the other buttons of the group through the neutral
        /// wrapper, then fires the click and change callbacks in that order.
        /// </summary>
        internal void OnClick(object _sender, EventArgs _e)
        {
            // The Click handler is removed while the callbacks run, so a Click raised from inside
            // them does not re-enter this method; the finally block puts it back even if a
            // callback throws.
            try
            {
                (oControl as RadioButton).Click -= OnClickEv;
                (oParent as DRAROVEL_PvlRadioButton).UncheckGroup(oParent as DRAROVEL_PvlRadioButton); //here is call to UnCheckGroup
                // The OnClick callback runs before OnChangeEvent, and both receive oParent, the
                // platform-neutral wrapper, not the native RadioButton.
                if(fget_OnClick() != null )
                    fget_OnClick()(oParent);
                // Fires on every click, not only when Checked actually changes, because nothing
                // here compares old and new state.
                if (OnChangeEvent != null)
                    OnChangeEvent(oParent);
            }
            finally
            {
                (oControl as RadioButton).Click += OnClickEv;
            }
        }
        #region IGIS_PvlCheckBox
        /// <inheritdoc/>
        protected internal bool fget_Checked()
        {
            bool value;

            // Checked is read from the native control each time; no copy is kept in this class.
            value = (oControl as RadioButton).Checked;

            return value;
        }

        /// <summary>
        /// The Checked, Caption, OnChange and font members are implemented explicitly for
        /// IGIS_PvlCheckBox, which compiles only because IGIS_PvlRadioButton inherits that
        /// interface.
        /// </summary>
        bool IGIS_PvlCheckBox.fget_Checked()
        {
            return fget_Checked();
        }

        /// <inheritdoc/>
        protected internal void fset_Checked(bool _value)
        {
            (oControl as RadioButton).Checked = _value;
        }


        void IGIS_PvlCheckBox.fset_Checked(bool _value)
        {
            fset_Checked(_value);
        }

        #endregion
        #region IGIS_PvlRadioButton

        /// <inheritdoc/>
        protected internal string fget_Group()
        {
            string value;

            value = null;

            return value;
        }

        string IGIS_PvlRadioButton.fget_Group()
        {
            return fget_Group();
        }

        /// <inheritdoc/>
        protected internal void fset_Group(string _value)
        {
        }

        void IGIS_PvlRadioButton.fset_Group(string _value)
        {
            fset_Group(_value);
        }

        #endregion
        /// <inheritdoc/>
        protected internal DRAROVEL_PvlEvent fget_OnChange()
        {
            // Returns the stored callback unchanged, which may be null.
            DRAROVEL_PvlEvent value;

            value = OnChangeEvent;

            return value;
        }

        DRAROVEL_PvlEvent IGIS_PvlCheckBox.fget_OnChange()
        {
            return fget_OnChange();
        }

        /// <inheritdoc/>
        protected internal void fset_OnChange(DRAROVEL_PvlEvent _value)
        {
            // Replaces any earlier callback; passing null turns the change notification off.
            OnChangeEvent = _value;
        }


        void IGIS_PvlCheckBox.fset_OnChange(DRAROVEL_PvlEvent _value)
        {
            fset_OnChange(_value);
        }

        /// <inheritdoc/>
        protected internal string fget_Caption()
        {
            string value;

            // The caption is the native Text, so it also includes any value set directly on the
            // RadioButton.
            value = (oControl as RadioButton).Text;

            return value;
        }

        string IGIS_PvlCheckBox.fget_Caption()
        {
            return fget_Caption();
        }

        /// <inheritdoc/>
        protected internal void fset_Caption(string _value)
        {
            (oControl as RadioButton).Text = _value;
        }


        void IGIS_PvlCheckBox.fset_Caption(string _value)
        {
            fset_Caption(_value);
        }

        /// <inheritdoc/>
        protected internal int fget_FontSize()
        {
            int value;

            // Font.Size is a float in points and is rounded by RoundS before the int cast, so
            // fractional sizes lose their fraction on read.
            value = (int)LorlaRel.RTL.__Global.RoundS((oControl as RadioButton).Font.Size);

            return value;
        }

        int IGIS_PvlCheckBox.fget_FontSize()
        {
            return fget_FontSize();
        }

        /// <inheritdoc/>
        protected internal void fset_FontSize(int _value)
        {
            (oControl as RadioButton).Font = new System.Drawing.Font(
                (oControl as RadioButton).Font.Name,
                (float)(_value),
                (oControl as RadioButton).Font.Style);
        }

        /// <summary>
        /// fset_FontSize assigns a new Font that keeps the current name and style and changes only
        /// the size; the int becomes the float em-size.
        /// </summary>
        void IGIS_PvlCheckBox.fset_FontSize(int _value)
        {
            fset_FontSize(_value);
        }

        /// <inheritdoc/>
        protected internal DRAROVEL_FontStyle fget_FontStyle()
        {
            DRAROVEL_FontStyle value;
            // Starts with no style bits; each System.Drawing style bit found in the current font
            // is mapped to its DRAROVEL_FontStyle flag, so a Regular font returns zero.
            value = (DRAROVEL_FontStyle)0;

            // Each test masks the current style with one System.Drawing flag; for a Bold and
            // Underline font, only the first and third tests succeed.
            if ((((int)System.Drawing.FontStyle.Bold) & ((int)((oControl as RadioButton).Font.Style))) != 0)
                value = value | DRAROVEL_FontStyle.Bold;

            if ((((int)(System.Drawing.FontStyle.Italic)) & ((int)((oControl as RadioButton).Font.Style))) != 0)
                value = value | DRAROVEL_FontStyle.Italic;

            if ((((int)(System.Drawing.FontStyle.Underline)) & ((int)((oControl as RadioButton).Font.Style))) != 0)
                value = value | DRAROVEL_FontStyle.Underline;

            if ((((int)(System.Drawing.FontStyle.Strikeout)) & ((int)((oControl as RadioButton).Font.Style))) != 0)
                value = value | DRAROVEL_FontStyle.StrikeOut;

            return value;
        }

        DRAROVEL_FontStyle IGIS_PvlCheckBox.fget_FontStyle()
        {
            return fget_FontStyle();
        }


        /// <inheritdoc/>
        protected internal void fset_FontStyle(DRAROVEL_FontStyle _value)
        {
            // Flags are added to Regular, which is zero, so each set DRAROVEL_FontStyle bit adds
            // exactly one distinct System.Drawing bit; Bold plus Italic gives Bold | Italic.
            System.Drawing.FontStyle nvalue = System.Drawing.FontStyle.Regular;

            if ((((int)DRAROVEL_FontStyle.Bold) & ((int)_value)) != 0)
                nvalue += (int)System.Drawing.FontStyle.Bold;

            if ((((int)(DRAROVEL_FontStyle.Italic)) & ((int)_value)) != 0)
                nvalue += (int)System.Drawing.FontStyle.Italic;

            if ((((int)(DRAROVEL_FontStyle.Underline)) & ((int)_value)) != 0)
                nvalue += (int)System.Drawing.FontStyle.Underline;

            if ((((int)(DRAROVEL_FontStyle.StrikeOut)) & ((int)_value)) != 0)
                nvalue += (int)System.Drawing.FontStyle.Strikeout;

            (oControl as RadioButton).Font = new System.Drawing.Font((oControl as RadioButton).Font.Name,
                (oControl as RadioButton).Font.Size, nvalue);
        }

        /// <summary>
        /// fset_FontStyle keeps the current font name and size and only replaces the style, so
        /// setting Italic alone removes an existing Bold.
        /// </summary>
        void IGIS_PvlCheckBox.fset_FontStyle(DRAROVEL_FontStyle _value)
        {
            fset_FontStyle(_value);
        }

        /// <inheritdoc/>
        protected internal string fget_FontFamily()
        {
            string value;

            // The family is read back as the font's Name, whatever family string was used to build
            // it.
            value = (oControl as RadioButton).Font.Name;

            return value;
        }

        string IGIS_PvlCheckBox.fget_FontFamily()
        {
            return fget_FontFamily();
        }

        /// <inheritdoc/>
        protected internal void fset_FontFamily(string _value)
        {
            (oControl as RadioButton).Font = new System.Drawing.Font(_value,
                (oControl as RadioButton).Font.Size, (oControl as RadioButton).Font.Style);
        }

        /// <summary>
        /// fset_FontFamily builds a new Font with the given name while keeping the current size and
        /// style.
        /// </summary>
        void IGIS_PvlCheckBox.fset_FontFamily(string _value)
        {
            fset_FontFamily(_value);
        }

  
        /// <inheritdoc/>
        public override void SetFocus()
        {
            (oControl as RadioButton).Focus();
        }

        /// <inheritdoc/>
        public void UncheckGroup(DRAROVEL_PvlRadioButton _sender)
        {
        }

        #region MetaClass

        /// <inheritdoc/>
        public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
        {
            // Every instance returns the same shared MetaClass object.
            return MetaClass.Instance;
        }

        /// <summary>
        /// Meta-Class of DRAROVEL_PvlRadioButtonNative.
        /// </summary>
        public new class MetaClass : DRAROVEL_PvlControlWinForms.MetaClass
        {
            /// <summary>
            /// Instance of the Meta-Class.
            /// </summary>
            public static readonly MetaClass Instance = new MetaClass();

            /// <summary>
            /// Protected constructor to make non-creatable instance.
            /// </summary>
            protected internal MetaClass()
            {
            }

            /// <inheritdoc/>
            public override Type ActualType()
            {
                // Reports the concrete class, so callers that only hold the MetaClass can still
                // find out which type it builds.
                return typeof(DRAROVEL_PvlRadioButtonNative);
            }

            /// <inheritdoc/>
            public override object @new(DRAROVEL_PvlContext _context, IGIS_PvlBase _parent)
            {
                // Factory used through the MetaClass; it just calls the public constructor with
                // the same context and parent.
                return new DRAROVEL_PvlRadioButtonNative(_context, _parent);
            }
        }

        #endregion

        /// <summary>
        /// Forwards to the base constructor; the native control itself is built in doCreate.
        /// </summary>
        public DRAROVEL_PvlRadioButtonNative(DRAROVEL_PvlContext _context, IGIS_PvlBase _parent)
                            : base(_context, _parent)
        {}

    }

    /// <summary>
    /// Panel component Proxy module class.
    /// </summary>
    internal class DRAROVEL_PvlPanelNative : DRAROVEL_PvlControlWinForms, IGIS_PvlPanel
    {
        /// <inheritdoc/>
        protected internal override void doCreate(DRAROVEL_PvlContext _context)
        {
            // The panel starts with BorderStyle None, so fget_Border reads false until
            // fset_Border(true) is called.
            oControl = new Panel();
            (oControl as Panel).BorderStyle = BorderStyle.None;
            (oControl as Control).Parent = _context.NativeParent as Control;
        }

        /// <inheritdoc/>
        protected internal override void doDestroy()
        {
            // Passes teardown to the base class without doing anything extra.
            base.doDestroy();
        }

        #region IGIS_PvlPanel

        /// <inheritdoc/>
        protected internal bool fget_Scrollable()
        {
            bool value;

            // Scrollable maps straight onto AutoScroll, so scroll bars show up only when children
            // extend past the client area.
            value = (oControl as Panel).AutoScroll;

            return value;
        }

        bool IGIS_PvlPanel.fget_Scrollable()
        {
            return fget_Scrollable();
        }

        /// <inheritdoc/>
        protected internal void fset_Scrollable(bool _value)
        {
            (oControl as Panel).AutoScroll = _value;
        }

        void IGIS_PvlPanel.fset_Scrollable(bool _value)
        {
            fset_Scrollable(_value);
        }

        /// <inheritdoc/>
        protected internal bool fget_Border()
        {
            bool value;

            // True only for FixedSingle; a Fixed3D border set directly on the native panel would
            // read as false.
            value = (oControl as Panel).BorderStyle == BorderStyle.FixedSingle;

            return value;
        }

        bool IGIS_PvlPanel.fget_Border()
        {
            return fget_Border();
        }

        /// <inheritdoc/>
        protected internal void fset_Border(bool _value)
        {
            // true maps to FixedSingle and false to None, which are the only two styles this class
            // ever sets.
            if (_value)
                (oControl as Panel).BorderStyle = BorderStyle.FixedSingle;
            else
                (oControl as Panel).BorderStyle = BorderStyle.None;
        }

        void IGIS_PvlPanel.fset_Border(bool _value)
        {
            fset_Border(_value);
        }

        /// <inheritdoc/>
        public void  RemoveAllComponents()
        {
 	        (oControl as Panel).Controls.Clear();
        }

        #endregion

        #region MetaClass
        /// <inheritdoc/>
        public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        /// <summary>
        /// Meta-Class of DRAROVEL_PvlPanelNative.
        /// </summary>
        public new class MetaClass : DRAROVEL_PvlControlWinForms.MetaClass
        {
            /// <summary>
            /// Instance of the Meta-Class.
            /// </summary>
            public static readonly MetaClass Instance = new MetaClass();

            /// <summary>
            /// Protected constructor to make non-creatable instance.
            /// </summary>
            protected internal MetaClass()
            {
            }

            /// <inheritdoc/>
            public override Type ActualType()
            {
                return typeof(DRAROVEL_PvlPanelNative);
            }

            /// <inheritdoc/>
            public override object @new(DRAROVEL_PvlContext _context, IGIS_PvlBase _parent)
            {
                return new DRAROVEL_PvlPanelNative(_context, _parent);
            }
        }

        #endregion

        public DRAROVEL_PvlPanelNative(DRAROVEL_PvlContext _context, IGIS_PvlBase _parent)
                            : base(_context, _parent)
        {}

    }

    /// <summary>
    /// Canvas component Proxy module class.
    /// </summary>
    internal class DRAROVEL_PvlCanvasNative: DRAROVEL_PvlControlWinForms, IGIS_PvlCanvas
    {
        /// <summary>
        /// Render callback supplied through fset_OnRender and called from onNativeRender after each
        /// paint.
        /// </summary>
        private DRAROVEL_PvlRendererEvent FOnRender;

        /// <inheritdoc/>
        protected internal override void doCreate(DRAROVEL_PvlContext _context)
        {
            // The viewer window is created disabled, so WinForms delivers it no mouse or keyboard
            // input; its after-paint hook is bound to onNativeRender.
            oControl = new DRAROVEL_ViewerWnd();
            (oControl as DRAROVEL_ViewerWnd).Parent = _context.NativeParent as Control;
            (oControl as DRAROVEL_ViewerWnd).Enabled = false ;
            (oControl as DRAROVEL_ViewerWnd).FOnAfterPaintRenderer = new DRAROVEL_RendererEvent(onNativeRender);
        }

        #region IGIS_PvlCanvas

        /// <inheritdoc/>
        protected internal DRAROVEL_PvlRendererEvent fget_OnRender()
        {
            DRAROVEL_PvlRendererEvent value;

            // Returns the stored render callback, which is null until fset_OnRender has been
            // called.
            value = FOnRender;

            return value;
        }

        DRAROVEL_PvlRendererEvent IGIS_PvlCanvas.fget_OnRender()
        {
            return fget_OnRender();
        }

        /// <inheritdoc/>
        protected internal void fset_OnRender(DRAROVEL_PvlRendererEvent _value)
        {
            // Replaces the render callback; null makes onNativeRender do nothing.
            FOnRender = _value;
        }

        void IGIS_PvlCanvas.fset_OnRender(DRAROVEL_PvlRendererEvent _value)
        {
            fset_OnRender(_value);
        }
        #endregion

        /// <summary>
        /// Unpacks the native event arguments into the renderer and draw mode and passes them on
        /// along with the original sender.
        /// </summary>
        internal void onNativeRender(object sender, DRAROVEL_RendererEventArgs e)
        {
            // If no render callback is set, the paint event is ignored.
            if (FOnRender != null)
                FOnRender(sender, e.Renderer, e.DrawMode);
        }

        #region MetaClass
        /// <inheritdoc/>
        public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
        {
            // Every canvas returns the same shared MetaClass object.
            return MetaClass.Instance;
        }

        /// <summary>
        /// Meta-Class of DRAROVEL_PvlCanvas.
        /// </summary>
        public new class MetaClass : DRAROVEL_PvlControlWinForms.MetaClass
        {
            /// <summary>
            /// Instance of the Meta-Class.
            /// </summary>
            public static readonly MetaClass Instance = new MetaClass();

            /// <summary>
            /// Protected constructor to make non-creatable instance.
            /// </summary>
            protected internal MetaClass()
            {
            }

            /// <inheritdoc/>
            public override Type ActualType()
            {
                return typeof(DRAROVEL_PvlCanvasNative);
            }

            /// <inheritdoc/>
            public override object @new(DRAROVEL_PvlContext _context, IGIS_PvlBase _parent)
            {
                return new DRAROVEL_PvlCanvasNative(_context, _parent);
            }
        }

        #endregion

        public DRAROVEL_PvlCanvasNative(DRAROVEL_PvlContext _context, IGIS_PvlBase _parent)
                            : base(_context, _parent)
        {}
    }

    /// <summary>
    /// PreviewPanel component Proxy module class.
    /// </summary>
    internal class DRAROVEL_PvlPreviewPanelNative : DRAROVEL_PvlControlWinForms, IGIS_PvlPreviewPanel
    {
        /// <summary>
        /// Colour returned as the styled-area colour; doCreate and DoRedraw keep it equal to the
        /// system WindowText colour.
        /// </summary>
        private DRAROVEL_Color clr;
        /// <summary>
        /// True only after fset_Bitmap received a value whose NativeBitmap is a
        /// System.Drawing.Bitmap; Invalidate uses it to decide whether the picture or the label is
        /// shown.
        /// </summary>
        private Boolean isPicture;

        /// <inheritdoc/>
        protected internal override void doCreate(DRAROVEL_PvlContext _context)
        {
            // Local alias of this, through which the wrapper's size and style methods are called.
            DRAROVEL_PvlPreviewPanelNative self = this;
            // The panel hosts two overlaid children, a label for the caption and a picture box for
            // the image, and Invalidate keeps only one of them visible.
            oControl = new Panel();

            // The label does not size itself to its text; it is sized to the whole control and
            // centres the text both ways.
            LblAux = new System.Windows.Forms.Label();
            LblAux.Parent = (oControl as Panel);
            LblAux.Visible = false;
            LblAux.AutoSize = false;
            LblAux.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // The picture box stretches any image to fill its own size, ignoring the aspect ratio.
            PbAux = new System.Windows.Forms.PictureBox();
            PbAux.Parent = (oControl as Panel);
            PbAux.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            PbAux.Visible = false;

            (oControl as Control).Parent = _context.NativeParent as Control;

            // The children are sized from the wrapper's width and height after the panel has been
            // parented.
            LblAux.Width = self.fget_Width();
            LblAux.Height = self.fget_Height();

            PbAux.Width = self.fget_Width();
            PbAux.Height = self.fget_Height();
            // Right after creation the empty picture box is visible and the label is hidden, until
            // the first Invalidate swaps them.
            PbAux.Visible = true;
            // This red value is replaced two lines later when doUpdateStyle reads WindowText.
            clr = DRAROVEL_Color.Red;

            self.doUpdateStyle();

          
        }

        /// <summary>
        /// Refreshes clr from the current system WindowText colour; it runs at creation and on
        /// every DoRedraw, so a change to the system colour shows up at the next redraw.
        /// </summary>
        internal void doUpdateStyle()
        {
            clr = LorlaRel.RTL.__Global.GISColor(System.Drawing.SystemColors.WindowText);
        }

        #region overrides

        /// <inheritdoc/>
        protected internal override bool fget_IsStyled()
        {
            // Always reports the control as styled.
            bool value = true;

            return value;
        }

        #region IGIS_PvlPreviewPanel

        /// <inheritdoc/>
        protected internal string fget_Caption()
        {
            string value;

            // The caption lives only in the auxiliary label, not in the panel's own Text.
            value = LblAux.Text;

            return value;
        }

        string IGIS_PvlPreviewPanel.fget_Caption()
        {
            return fget_Caption();
        }

        /// <inheritdoc/>
        protected internal virtual void fset_Caption(string _value)
        {
            // The label is resized to the wrapper's size and then Invalidate resizes it again to
            // the panel's size; if an image is active, the new caption stays hidden.
            LblAux.Text = _value;
            LblAux.Width = fget_Width();
            LblAux.Height = fget_Height();

            Invalidate();
        }

        void IGIS_PvlPreviewPanel.fset_Caption(string _value)
        {
            fset_Caption(_value);
        }

        /// <inheritdoc/>
        protected internal int fget_FontSize()
        {
            int value;

            // Font size is read from the label's font, so it is the caption's size and is rounded
            // as in the radio button.
            value = (int)LorlaRel.RTL.__Global.RoundS(LblAux.Font.Size);

            return value;
        }

        int IGIS_PvlPreviewPanel.fget_FontSize()
        {
            return fget_FontSize();
        }

        /// <inheritdoc/>
        protected internal void fset_FontSize(int _value)
        {
            // Only the caption label's font changes; the panel and picture box keep their own.
            LblAux.Font = new System.Drawing.Font(LblAux.Font.Name, (float)(_value), LblAux.Font.Style);
        }

        void IGIS_PvlPreviewPanel.fset_FontSize(int _value)
        {
            fset_FontSize(_value);
        }

        /// <inheritdoc/>
        protected internal DRAROVEL_FontStyle fget_FontStyle()
        {
            DRAROVEL_FontStyle value;
            // Same flag mapping as the radio button, applied to the label's font style.
            value = (DRAROVEL_FontStyle)0;

            if ((((int)System.Drawing.FontStyle.Bold) & ((int)(LblAux.Font.Style))) != 0)
                value = value | DRAROVEL_FontStyle.Bold;

            if ((((int)(System.Drawing.FontStyle.Italic)) & ((int)(LblAux.Font.Style))) != 0)
                value = value | DRAROVEL_FontStyle.Italic;

            if ((((int)(System.Drawing.FontStyle.Underline)) & ((int)(LblAux.Font.Style))) != 0)
                value = value | DRAROVEL_FontStyle.Underline;

            if ((((int)(System.Drawing.FontStyle.Strikeout)) & ((int)(LblAux.Font.Style))) != 0)
                value = value | DRAROVEL_FontStyle.StrikeOut;

            return value;
        }

        DRAROVEL_FontStyle IGIS_PvlPreviewPanel.fget_FontStyle()
        {
            return fget_FontStyle();
        }


        /// <inheritdoc/>
        protected internal void fset_FontStyle(DRAROVEL_FontStyle _value)
        {
            // Bits are added onto Regular (zero), so every requested flag adds its own
            // System.Drawing bit before the label font is rebuilt.
            System.Drawing.FontStyle nvalue = System.Drawing.FontStyle.Regular;
            if ((((int)DRAROVEL_FontStyle.Bold) & ((int)_value)) != 0)
                nvalue += (int)System.Drawing.FontStyle.Bold;
            if ((((int)(DRAROVEL_FontStyle.Italic)) & ((int)_value)) != 0)
                nvalue += (int)System.Drawing.FontStyle.Italic;
            if ((((int)(DRAROVEL_FontStyle.Underline)) & ((int)_value)) != 0)
                nvalue += (int)System.Drawing.FontStyle.Underline;
            if ((((int)(DRAROVEL_FontStyle.StrikeOut)) & ((int)_value)) != 0)
                nvalue += (int)System.Drawing.FontStyle.Strikeout;

            // The label gets a new Font with the same name and size and the combined style.
            LblAux.Font = new System.Drawing.Font(LblAux.Font.Name, LblAux.Font.Size, nvalue);
        }

        void IGIS_PvlPreviewPanel.fset_FontStyle(DRAROVEL_FontStyle _value)
        {
            fset_FontStyle(_value);
        }

        /// <inheritdoc/>
        protected internal string fget_FontFamily()
        {
            string value;

            // The family is the label font's Name.
            value = LblAux.Font.Name;

            return value;
        }

        string IGIS_PvlPreviewPanel.fget_FontFamily()
        {
            return fget_FontFamily();
        }

        /// <inheritdoc/>
        protected internal void fset_FontFamily(string _value)
        {
            // The label gets a new Font with the given family, keeping its size and style.
            LblAux.Font = new System.Drawing.Font(_value, LblAux.Font.Size, LblAux.Font.Style);
        }

        void IGIS_PvlPreviewPanel.fset_FontFamily(string _value)
        {
            fset_FontFamily(_value);
        }

        /// <inheritdoc/>
        protected internal bool fget_Border()
        {
            bool value;

            // Same border rule as the plain panel: true only for FixedSingle on the host panel.
            value = (oControl as Panel).BorderStyle == BorderStyle.FixedSingle;

            return value;
        }

        bool IGIS_PvlPreviewPanel.fget_Border()
        {
            return fget_Border();
        }

        /// <inheritdoc/>
        protected internal void fset_Border(bool _value)
        {
            // The border belongs to the host panel, so it frames both the label and the picture
            // box.
            if (_value)
                (oControl as Panel).BorderStyle = BorderStyle.FixedSingle;
            else
                (oControl as Panel).BorderStyle = BorderStyle.None;
        }

        void IGIS_PvlPreviewPanel.fset_Border(bool _value)
        {
            fset_Border(_value);
        }

        /// <inheritdoc/>
        protected internal DRAROVEL_Bitmap fget_Bitmap()
        {
            // A new DRAROVEL_Bitmap is built from the current image on each read, so repeated reads
            // give separate wrapper objects.
            DRAROVEL_Bitmap value = new DRAROVEL_Bitmap();
            // Each read wraps whatever image the picture box currently holds, with an empty string
            // as the second argument.
            value.LoadFromBitmap(PbAux.Image, "");

            DRAROVEL_Bitmap val = value;
            return val;
        }

        DRAROVEL_Bitmap IGIS_PvlPreviewPanel.fget_Bitmap()
        {
            return fget_Bitmap();
        }

        /// <inheritdoc/>
        protected internal virtual void fset_Bitmap(DRAROVEL_Bitmap _value)
        {
            // A null value is ignored: the previous image and isPicture stay as they were.
            if (_value != null)
            {
                PbAux.Width = fget_Width();
                PbAux.Height = fget_Height();
                // isPicture is cleared first, so a value whose NativeBitmap is not a
                // System.Drawing.Bitmap leaves the old image in PbAux but makes Invalidate show
                // the label instead.
                isPicture = false;
                if (_value.NativeBitmap is System.Drawing.Bitmap)
                {
                    // The native bitmap is assigned as the picture box's image without being
                    // copied here, so it is shared with the DRAROVEL_Bitmap passed in.
                    PbAux.Image = (System.Drawing.Image)(_value.NativeBitmap as System.Drawing.Bitmap);
                    isPicture = true;
                }
                // Calls this class's own Invalidate, which resizes the chosen child and sets which
                // child is visible.
                Invalidate();
            }
        }

        void IGIS_PvlPreviewPanel.fset_Bitmap(DRAROVEL_Bitmap _value)
        {
            fset_Bitmap(_value);
        }

        /// <inheritdoc/>
        protected internal DRAROVEL_Color fget_Color()
        {
            DRAROVEL_Color value;

            // The colour is the host panel's BackColor, converted to DRAROVEL_Color by GISColor.
            value = LorlaRel.RTL.__Global.GISColor((oControl as Panel).BackColor);

            return value;
        }

        DRAROVEL_Color IGIS_PvlPreviewPanel.fget_Color()
        {
            return fget_Color();
        }

        /// <inheritdoc/>
        protected internal void fset_Color(DRAROVEL_Color _value)
        {
            (oControl as Panel).BackColor = LorlaRel.RTL.__Global.WinFormsColor(_value);
        }

        void IGIS_PvlPreviewPanel.fset_Color(DRAROVEL_Color _value)
        {
            fset_Color(_value);
        }

        /// <inheritdoc/>
        protected internal DRAROVEL_Color fget_StyledAreaColor()
        {
            DRAROVEL_Color value;

            // Returns the cached WindowText-based colour, not the panel's background.
            value = clr;

            return value;
        }

        DRAROVEL_Color IGIS_PvlPreviewPanel.fget_StyledAreaColor()
        {
            return fget_StyledAreaColor();
        }

        /// <inheritdoc/>
        public void Invalidate()
        {
            // Sizes the active child to the panel and hides the other one. Example: with a 200×100
            // panel and isPicture true, PbAux becomes 200×100 and shows the stretched image, and
            // the label is hidden.
            if (isPicture)
            {
                PbAux.Width = (oControl as Panel).Width;
                PbAux.Height = (oControl as Panel).Height;
                LblAux.Visible = false;
                PbAux.Visible = true;
            }
            else
            {
                LblAux.Width = (oControl as Panel).Width;
                LblAux.Height = (oControl as Panel).Height;
                LblAux.Visible = true;
                PbAux.Visible = false;
            }
        }

        #endregion

        /// <inheritdoc/>
        protected internal override void DoRedraw()
        {
            // A redraw only refreshes clr; it does not resize the children or switch which one is
            // visible.
            DRAROVEL_PvlPreviewPanelNative self = this;
            self.doUpdateStyle();
        }

        /// <inheritdoc/>
        public override void SetFocus()
        {
            (oControl as Panel).Focus();
        }

        #endregion

        #region MetaClass
        /// <inheritdoc/>
        public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
        {
            // Every preview panel returns the same shared MetaClass object.
            return MetaClass.Instance;
        }

        /// <summary>
        /// Meta-Class of DRAROVEL_PvlPreviewPanel.
        /// </summary>
        public new class MetaClass : DRAROVEL_PvlControlWinForms.MetaClass
        {
            /// <summary>
            /// Instance of the Meta-Class.
            /// </summary>
            public static readonly MetaClass Instance = new MetaClass();

            /// <summary>
            /// Protected constructor to make non-creatable instance.
            /// </summary>
            protected internal MetaClass()
            {
            }

            /// <inheritdoc/>
            public override Type ActualType()
            {
                return typeof(DRAROVEL_PvlPreviewPanelNative);
            }

            /// <inheritdoc/>
            public override object @new(DRAROVEL_PvlContext _context, IGIS_PvlBase _parent)
            {
                return new DRAROVEL_PvlPreviewPanelNative(_context, _parent);
            }
        }

        #endregion

        /// <summary>
        /// Forwards to the base constructor; LblAux and PbAux are created later, in doCreate.
        /// </summary>
        public DRAROVEL_PvlPreviewPanelNative( DRAROVEL_PvlContext _context, IGIS_PvlBase _parent )
                            : base(_context, _parent)
        { }

        #region Propeties

        /// <summary>
        /// Label template.
        /// </summary>
        protected System.Windows.Forms.Label LblAux;

        /// <summary>
        /// PictureBox template.
        /// </summary>
        protected System.Windows.Forms.PictureBox PbAux;

        
       #endregion

    }

    /// <summary>
    /// GroupBox component Proxy module class.
    /// </summary>
    internal class DRAROVEL_PvlGroupBoxNative : DRAROVEL_PvlControlWinForms, IGIS_PvlGroupBox
    {
        /// <inheritdoc/>
        protected internal override void doCreate(DRAROVEL_PvlContext _context)
        {
            // The group box gets only its parent here; its caption comes from fset_Caption.
            oControl = new GroupBox();
            (oControl as Control).Parent = _context.NativeParent as Control;
        }

        #region IGIS_PvlGroupBox

        /// <inheritdoc/>
        protected internal string fget_Caption()
        {
            string value;

            // The caption is the GroupBox's native Text.
            value = (oControl as GroupBox).Text;

            return value;
        }

        string IGIS_PvlGroupBox.fget_Caption()
        {
            return fget_Caption();
        }

        /// <inheritdoc/>
        protected internal void fset_Caption(string _value)
        {
            (oControl as GroupBox).Text = _value;
        }

        void IGIS_PvlGroupBox.fset_Caption(string _value)
        {
            fset_Caption(_value);
        }

        #endregion

        #region MetaClass
        /// <inheritdoc/>
        public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        /// <summary>
        /// Meta-Class of DRAROVEL_PvlGroupBoxNative.
        /// </summary>
        public new class MetaClass : DRAROVEL_PvlControlWinForms.MetaClass
        {
            /// <summary>
            /// Instance of the Meta-Class.
            /// </summary>
            public static readonly MetaClass Instance = new MetaClass();

            /// <summary>
            /// Protected constructor to make non-creatable instance.
            /// </summary>
            protected internal MetaClass()
            {
            }

            /// <inheritdoc/>
            public override Type ActualType()
            {
                return typeof(DRAROVEL_PvlGroupBoxNative);
            }

            /// <inheritdoc/>
            public override object @new(DRAROVEL_PvlContext _context, IGIS_PvlBase _parent)
            {
                return new DRAROVEL_PvlGroupBoxNative(_context, _parent);
            }
        }

        #endregion

        /// <summary>
        /// Forwards to the base constructor; the native GroupBox is created in doCreate.
        /// </summary>
        public DRAROVEL_PvlGroupBoxNative(DRAROVEL_PvlContext _context, IGIS_PvlBase _parent)
                            : base(_context, _parent)
        { }
    }
}
