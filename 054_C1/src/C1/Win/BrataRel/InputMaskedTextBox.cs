using System;
using System.ComponentModel;
using System.Xml;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using C1.Win.BrataRel.Design;
//using C1.Win.BrataRel.ComponentModel;
using C1.Win.BrataRel.Localization;

namespace C1.Win.BrataRel
{
    /// <summary>
    /// Wraps a WinForms MaskedTextBox hosted by an MaskedTextBoxElement. Nearly every property
    /// below reads or writes that control, so the element must exist before any of them are
    /// touched.
    /// </summary>
    [DefaultEvent("TextChanged")]
    public class InputMaskedTextBox : InputComponent
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InputMaskedTextBox"/> class.
        /// </summary>
        public InputMaskedTextBox()
        {
        }

        /// <summary>
        /// The element gets a reference back to this component. Every later cast of XInputElement
        /// to MaskedTextBoxElement depends on this exact type being created here.
        /// </summary>
        internal override void CreateElement()
        {
            // create native object
            XInputElement = new MaskedTextBoxElement(this);
        }

        /// <summary>
        /// Reads the attributes written by Save. Each missing attribute falls back to the same
        /// default that Save leaves out, so a round trip gives back the same settings. If you
        /// change a default here, change it in Save and in the DefaultValue attribute too.
        /// </summary>
        internal override void Load(XmlNode node)
        {
            // The shared attributes are loaded first, and then the masked-text settings are
            // applied on top of them.
            LoadAttributes(node, SerialParts.None);

            Mask                = C1.Framework.XmlUtil.Read(node, "mask", String.Empty);            
            // Only the first character of the attribute is used. An empty or missing value gives
            // '_', which is the value Save never writes.
            string s = C1.Framework.XmlUtil.Read(node, "promptChar", String.Empty);
            if (s.Length > 0)
                PromptChar          = s[0];
            else
                PromptChar          = '_';
            ResetOnPrompt       = C1.Framework.XmlUtil.Read(node, "resetOnPrompt", true);
            AllowPromptAsInput  = C1.Framework.XmlUtil.Read(node, "allowPromptAsInput", true);
            HidePromptOnLeave   = C1.Framework.XmlUtil.Read(node, "hidePromptOnLeave", false);
            AsciiOnly           = C1.Framework.XmlUtil.Read(node, "asciiOnly", false);
            BeepOnError         = C1.Framework.XmlUtil.Read(node, "beepOnError", false);
            // Enum.Parse matches names case-sensitively and throws for a name that is not defined.
            // An unknown value in the XML therefore stops the load instead of falling back to the
            // default.
            s = C1.Framework.XmlUtil.Read(node, "insertKeyMode", String.Empty);
            if (s.Length > 0)
                InsertKeyMode   = (InsertKeyMode) Enum.Parse(typeof(InsertKeyMode), s);
            else
                InsertKeyMode   = InsertKeyMode.Default;
            // ResetOnSpace falls back to true, its default, when the attribute is missing. It is
            // read after AllowPromptAsInput and AsciiOnly, because on Mono setting either one
            // replaces the mask provider and resets it.
            ResetOnSpace        = C1.Framework.XmlUtil.Read(node, "resetOnSpace", true);
            SkipLiterals        = C1.Framework.XmlUtil.Read(node, "skipLiterals", true);
            // CutCopyMaskFormat and TextMaskFormat share the same default, IncludeLiterals. A
            // missing attribute means IncludeLiterals.
            s = C1.Framework.XmlUtil.Read(node, "cutCopyMaskFormat", String.Empty);
            if (s.Length > 0)
                CutCopyMaskFormat   = (MaskFormat) Enum.Parse(typeof(MaskFormat), s);
            else
                CutCopyMaskFormat   = MaskFormat.IncludeLiterals;
            s = C1.Framework.XmlUtil.Read(node, "textMaskFormat", String.Empty);
            if (s.Length > 0)
                TextMaskFormat      = (MaskFormat) Enum.Parse(typeof(MaskFormat), s);
            else
                TextMaskFormat      = MaskFormat.IncludeLiterals;
            // This goes through the ReadOnly property, so the panel layout is reapplied only when
            // the value actually changes.
            ReadOnly            = C1.Framework.XmlUtil.Read(node, "readOnly", false);
            s = C1.Framework.XmlUtil.Read(node, "textAlign", String.Empty);
            if (s.Length > 0)
                TextAlign           = (HorizontalAlignment) Enum.Parse(typeof(HorizontalAlignment), s);
            else
                TextAlign           = HorizontalAlignment.Left;
        }

        /// <summary>
        /// Writes one "maskedTextBox" element. Settings equal to their default are left out, and
        /// Load restores those same defaults when it finds them missing.
        /// </summary>
        internal override void Save(XmlWriter writer)
        {
            // All settings are written as attributes. They have to be written while this element
            // is open, before WriteEndElement.
            writer.WriteStartElement("maskedTextBox");

            SaveAttributes(writer, SerialParts.None);

            // The last argument is the default. When the value equals it, the attribute is left
            // out.
            C1.Framework.XmlUtil.Write(writer, "mask", this.Mask, String.Empty);
            // PromptChar is written as a one-character string. Load reads back only its first
            // character.
            if (this.PromptChar != '_')
                writer.WriteAttributeString("promptChar", this.PromptChar.ToString());
            C1.Framework.XmlUtil.Write(writer, "resetOnPrompt", this.ResetOnPrompt, true);
            C1.Framework.XmlUtil.Write(writer, "resetOnSpace", this.ResetOnSpace, true);
            C1.Framework.XmlUtil.Write(writer, "allowPromptAsInput", this.AllowPromptAsInput, true);
            C1.Framework.XmlUtil.Write(writer, "hidePromptOnLeave", this.HidePromptOnLeave, false);
            C1.Framework.XmlUtil.Write(writer, "asciiOnly", this.AsciiOnly, false);
            C1.Framework.XmlUtil.Write(writer, "beepOnError", this.BeepOnError, false);
            // The enum values are written by name so Load can turn them back with Enum.Parse.
            if (this.InsertKeyMode != InsertKeyMode.Default)
                writer.WriteAttributeString("insertKeyMode", this.InsertKeyMode.ToString());
            C1.Framework.XmlUtil.Write(writer, "skipLiterals", this.SkipLiterals, true);
            if (this.CutCopyMaskFormat != MaskFormat.IncludeLiterals)
                writer.WriteAttributeString("cutCopyMaskFormat", this.CutCopyMaskFormat.ToString());
            if (this.TextMaskFormat != MaskFormat.IncludeLiterals)
                writer.WriteAttributeString("textMaskFormat", this.TextMaskFormat.ToString());
            C1.Framework.XmlUtil.Write(writer, "readOnly", this.ReadOnly, false);
            if (this.TextAlign != HorizontalAlignment.Left)
                writer.WriteAttributeString("textAlign", this.TextAlign.ToString());

            writer.WriteEndElement();
        }
 
        #region Properties

        /// <summary>
        /// Indicates whether the prompt character is valid as input.
        /// </summary>
        [
        C1Category("Behavior"),
        C1Description("InputMaskedTextBox.AllowPromptAsInput", "Indicates whether the prompt character is valid as input."),
        DefaultValue(true)
        ]
        public bool AllowPromptAsInput
        {
            get { return MaskedTextBox.AllowPromptAsInput; }
            set { MaskedTextBox.AllowPromptAsInput = value; }
        }

        /// <summary>
        /// Indicates whether only ASCII characters are accepted as valid input.
        /// </summary>
        [
        C1Category("Behavior"),
        C1Description("InputMaskedTextBox.AsciiOnly", "Indicates whether only ASCII characters are accepted as valid input."),
        DefaultValue(false),
        RefreshProperties(RefreshProperties.Repaint)
        ]
        public bool AsciiOnly
        {
            get { return MaskedTextBox.AsciiOnly; }
            set { MaskedTextBox.AsciiOnly = value; }
        }

        /// <summary>
        /// Indicates whether the masked text box will beep when an invalid character is typed.
        /// </summary>
        [
        C1Category("Behavior"),
        C1Description("InputMaskedTextBox.BeepOnError", "Indicates whether the masked text box will beep when an invalid character is typed."),
        DefaultValue(false)
        ]
        public bool BeepOnError
        {
            get { return MaskedTextBox.BeepOnError; }
            set { MaskedTextBox.BeepOnError = value; }
        }

        /// <summary>
        /// Indicates whether the text to be copied to the clipboard includes literals and/or prompt characters.
        /// </summary>
        [
        C1Category("Behavior"),
        C1Description("InputMaskedTextBox.CutCopyMaskFormat", "Indicates whether the text to be copied to the clipboard includes literals and/or prompt characters."),
        DefaultValue(MaskFormat.IncludeLiterals),
        RefreshProperties(RefreshProperties.Repaint)
        ]
        public MaskFormat CutCopyMaskFormat
        {
            get { return MaskedTextBox.CutCopyMaskFormat; }
            set { MaskedTextBox.CutCopyMaskFormat = value; }
        }

        /// <summary>
        /// Indicates whether the prompt characters in the input mask are hidden when the masked text box loses focus.
        /// </summary>
        [
        C1Category("Behavior"),
        C1Description("InputMaskedTextBox.HidePromptOnLeave", "Indicates whether the prompt characters in the input mask are hidden when the masked text box loses focus."),
        DefaultValue(false),
        RefreshProperties(RefreshProperties.Repaint)
        ]
        public bool HidePromptOnLeave
        {
            get { return MaskedTextBox.HidePromptOnLeave; }
            set { MaskedTextBox.HidePromptOnLeave = value; }
        }

        /// <summary>
        /// The text insertion mode of the masked text box.
        /// </summary>
        [
        C1Category("Behavior"),
        C1Description("InputMaskedTextBox.InsertKeyMode", "The text insertion mode of the masked text box."),
        DefaultValue(InsertKeyMode.Default)
        ]
        public InsertKeyMode InsertKeyMode
        {
            get { return MaskedTextBox.InsertKeyMode; }
            set { MaskedTextBox.InsertKeyMode = value; }
        }

        /// <summary>
        /// The input mask to use at run time.
        /// </summary>
        [
        C1Category("Behavior"),
        C1Description("InputMaskedTextBox.Mask", "The input mask to use at run time."),
        Editor(typeof(InputMaskPropertyEditor), typeof(UITypeEditor)),
        DefaultValue(""),
        Localizable(true)
        ]
        public string Mask
        {
            get { return MaskedTextBox.Mask; }
            set { MaskedTextBox.Mask = value; }
        }

        /// <summary>
        /// The character used to represent the absence of user input in <see cref="InputMaskedTextBox"/>.
        /// </summary>
        [
        C1Category("Behavior"),
        C1Description("InputMaskedTextBox.PromptChar", "The character used to represent the absence of user input in InputMaskedTextBox."),
        DefaultValue('_'),
        Localizable(true)
        ]
        public char PromptChar
        {
            get { return MaskedTextBox.PromptChar; }
            set { MaskedTextBox.PromptChar = value; }
        }

        /// <summary>
        /// Indicates whether the contents of the component can be changed.
        /// </summary>
        [
        C1Category("Behavior"),
        C1Description("InputMaskedTextBox.ReadOnly", "Indicates whether the contents of the component can be changed."),
        DefaultValue(false)
        ]
        public bool ReadOnly
        {
            // The value is kept on the element, not on the MaskedTextBox.
            get { return XInputElement.IsReadOnly; }
            set 
            {
                // The layout is reapplied only on a real change, so setting the same value twice
                // has no further effect.
                if (XInputElement.IsReadOnly != value)
                {
                    XInputElement.IsReadOnly = value;
                    // ApplyPanelLayout sets the element's read-only state from IsReadOnly. The
                    // value stored just above is therefore replaced by IsReadOnly.
                    ApplyPanelLayout();
                }
            }
        }

        /// <summary>
        /// Indicates whether the contents of the component can be changed.
        /// </summary>
        [
        C1Category("Behavior"),
        C1Description("InputMaskedTextBox.ResetOnPrompt", "Indicates whether the contents of the component can be changed."),
        DefaultValue(true)
        ]
        public bool ResetOnPrompt
        {
            get { return MaskedTextBox.ResetOnPrompt; }
            set { MaskedTextBox.ResetOnPrompt = value; }
        }

        /// <summary>
        /// Gets or sets a value that determines how a space input character should be handled. 
        /// </summary>
        [
        C1Category("Behavior"),
        C1Description("InputMaskedTextBox.ResetOnSpace", "Gets or sets a value that determines how a space input character should be handled."),
        DefaultValue(true)
        ]
        public bool ResetOnSpace
        {
            get { return MaskedTextBox.ResetOnSpace; }
            set { MaskedTextBox.ResetOnSpace = value; }
        }

        /// <summary>
        /// Indicates whether the user is allowed to reenter literal values.
        /// </summary>
        [
        C1Category("Behavior"),
        C1Description("InputMaskedTextBox.SkipLiterals", "Indicates whether the user is allowed to reenter literal values."),
        DefaultValue(true)
        ]
        public bool SkipLiterals
        {
            get { return MaskedTextBox.SkipLiterals; }
            set { MaskedTextBox.SkipLiterals = value; }
        }

        [
        Editor(typeof(InputMaskedTextEditor), typeof(UITypeEditor))
        ]
        public override string Text
        {
            get { return MaskedTextBox.Text; }
            // The getter returns MaskedTextBox.Text, so whether literals and prompts appear
            // depends on TextMaskFormat.
            set 
            {
                // Null is stored as an empty string. The text is set through the element and not
                // straight on the MaskedTextBox.
                if (value == null)
                    value = String.Empty;
                ((MaskedTextBoxElement)this.XInputElement).SetText(value);
            }
        }

        /// <summary>
        /// Indicates whether the string returned from the <see cref="Text"/> property includes literals and/or prompt characters.
        /// </summary>
        [
        C1Category("Behavior"),
        C1Description("InputMaskedTextBox.TextMaskFormat", "Indicates whether the string returned from the Text property includes literals and/or prompt characters."),
        DefaultValue(MaskFormat.IncludeLiterals),
        RefreshProperties(RefreshProperties.Repaint)
        ]
        public MaskFormat TextMaskFormat
        {
            get { return MaskedTextBox.TextMaskFormat; }
            set { MaskedTextBox.TextMaskFormat = value; }
        }

        /// <summary>
        /// Gets or sets how text is aligned in the <see cref="InputMaskedTextBox"/>.
        /// </summary>
        [
        C1Category("Appearance"),
        C1Description("InputMaskedTextBox.TextAlign", "Gets or sets how text is aligned in the InputMaskedTextBox."),
        DefaultValue(HorizontalAlignment.Left),
        Localizable(true)
        ]
        public HorizontalAlignment TextAlign
        {
            get
            {
                return ((MaskedTextBoxElement)this.XInputElement).TextAlignment;
            }
            set
            {
                ((MaskedTextBoxElement)this.XInputElement).TextAlignment = value;
            }
        }

        /// <summary>
        /// Gets the contents of the masked text box without any prompts or literals.
        /// </summary>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public string Content
        {
            // Always leaves out both prompts and literals, whatever TextMaskFormat is set to. For
            // example, with the mask "00-00" and the input 1234, Content is "1234", while Text
            // with IncludeLiterals is "12-34".
            get { return MaskedTextProvider.ToString(false, false); }
        }

        /// <summary>
        /// Gets or sets the shortcut menu associated with the control.
        /// </summary>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        EditorBrowsable(EditorBrowsableState.Advanced)
        ]
        public ContextMenuStrip ContextMenuStrip
        {
            get { return MaskedTextBox.ContextMenuStrip; }
            set { MaskedTextBox.ContextMenuStrip = value; }
        }

        /// <summary>
        /// Gets a value indicating whether the control is in insert or overwrite mode.
        /// </summary>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public bool IsOverwriteMode
        {
            get { return MaskedTextBox.IsOverwriteMode; }
        }

        /// <summary>
        /// Indicates whether all required inputs for the mask have been entered.
        /// </summary>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public bool MaskCompleted
        {
            get { return MaskedTextBox.MaskCompleted; }
        }

        /// <summary>
        /// Indicates whether all required and optional inputs for the mask have been entered.
        /// </summary>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public bool MaskFull
        {
            get { return MaskedTextBox.MaskFull; }
        }

        /// <summary>
        /// Gets the logical windows control instance contained in the component.
        /// </summary>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        EditorBrowsable(EditorBrowsableState.Advanced)
        ]
        public System.Windows.Forms.MaskedTextBox MaskedTextBox
        {
            // Throws InvalidCastException if XInputElement is not an MaskedTextBoxElement. Gives
            // a NullReferenceException if CreateElement has not run yet.
            get { return ((MaskedTextBoxElement)this.XInputElement).EditorControl; }
        }

        /// <summary>
        /// Gets the mask provider used by the contained masked text box.
        /// </summary>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        EditorBrowsable(EditorBrowsableState.Advanced)
        ]
        public MaskedTextProvider MaskedTextProvider
        {
            get { return MaskedTextBox.MaskedTextProvider; }
        }

        /// <summary>
        /// Gets or sets the <see cref="System.Type"/> used for validating the input of the <see cref="InputMaskedTextBox"/>.
        /// </summary>
        [
        Browsable(false),
        DefaultValue(null)
        ]
        public Type ValidatingType
        {
            get { return MaskedTextBox.ValidatingType; }
            set { MaskedTextBox.ValidatingType = value; }
        }
        #endregion

        #region Events handling

        #region MaskChanged
        /// <summary>
        /// Fires when the value of the <see cref="Mask"/> property changes.
        /// </summary>
        [C1Category("PropertyChanged", "Property Changed"),
        C1Description("InputMaskedTextBox.MaskChanged", "Fires when the value of the Mask property changes.")]
        public event EventHandler MaskChanged;

        /// <summary>
        /// Occurs when the value of the <see cref="Mask"/> property changes.
        /// </summary>
        protected virtual void OnMaskChanged(EventArgs e)
        {
            if (MaskChanged != null)
                MaskChanged(this, e);
        }

        /// <summary>
        /// The hosted element calls this to raise the public event. Once the component is disposed,
        /// nothing is raised, so handlers never see a disposed sender.
        /// </summary>
        internal void NotifyMaskChanged(EventArgs e)
        {
            // This disposal guard is the same in all four Notify methods.
            if (IsDisposed)
                return;
            OnMaskChanged(e);
        }
        #endregion

        #region IsOverwriteModeChanged
        /// <summary>
        /// Fires after the insert mode has changed.
        /// </summary>
        [C1Category("PropertyChanged", "Property Changed"),
        C1Description("InputMaskedTextBox.IsOverwriteModeChanged", "Fires after the insert mode has changed.")]
        public event EventHandler IsOverwriteModeChanged;

        /// <summary>
        /// Fires after the insert mode has changed.
        /// </summary>
        protected virtual void OnIsOverwriteModeChanged(EventArgs e)
        {
            if (IsOverwriteModeChanged != null)
                IsOverwriteModeChanged(this, e);
        }

        internal void NotifyIsOverwriteModeChanged(EventArgs e)
        {
            if (IsDisposed)
                return;
            OnIsOverwriteModeChanged(e);
        }
        #endregion

        #region MaskInputRejected
        /// <summary>
        /// Occurs when the input character or text does not comply with the mask specification.
        /// </summary>
        [
        C1Category("Behavior"),
        C1Description("InputMaskedTextBox.MaskInputRejected", "Occurs when the input character or text does not comply with the mask specification.")
        ]
        public event MaskInputRejectedEventHandler MaskInputRejected;

        /// <summary>
        /// Occurs when the input character or text does not comply with the mask specification.
        /// </summary>
        protected virtual void OnMaskInputRejected(MaskInputRejectedEventArgs e)
        {
            if (MaskInputRejected != null)
                MaskInputRejected(this, e);
        }

        internal void NotifyMaskInputRejected(MaskInputRejectedEventArgs e)
        {
            if (IsDisposed)
                return;
            OnMaskInputRejected(e);
        }
        #endregion

        #region TypeValidationCompleted
        /// <summary>
        /// Fires when <see cref="InputMaskedTextBox"/> has finished parsing the current value using the 
        /// <see cref="ValidatingType"/> property.
        /// </summary>
        [
        C1Category("Focus"),
        C1Description("InputMaskedTextBox.TypeValidationCompleted", "Fires when InputMaskedTextBox has finished parsing the current value using the ValidatingType property.")
        ]
        public event TypeValidationEventHandler TypeValidationCompleted;

        /// <summary>
        /// Fires when <see cref="InputMaskedTextBox"/> has finished parsing the current value using the 
        /// <see cref="ValidatingType"/> property.
        /// </summary>
        protected virtual void OnTypeValidationCompleted(TypeValidationEventArgs e)
        {
            if (TypeValidationCompleted != null)
                TypeValidationCompleted(this, e);
        }

        internal void NotifyTypeValidationCompleted(TypeValidationEventArgs e)
        {
            if (IsDisposed)
                return;
            OnTypeValidationCompleted(e);
        }
        #endregion

        #endregion

        /// <summary>
        /// Validates the text in <see cref="InputMaskedTextBox"/> using the <see cref="ValidatingType"/> property.
        /// </summary>
        /// <returns>The <see cref="ValidatingType"/> value that the text is parsed to.</returns>
        public object ValidateText()
        {
            return MaskedTextBox.ValidateText();
        }

        /// <summary>
        /// Pushes the effective read-only state, IsReadOnly, down to the element. The ReadOnly
        /// setter calls this after each change.
        /// </summary>
        internal override bool IsReadOnly
        {
            get { return XInputElement.IsReadOnly || base.IsReadOnly; }
        }

        internal override void ApplyPanelLayout()
        {
            ((MaskedTextBoxElement)this.XInputElement).ReadOnly = this.IsReadOnly;
        }

		[EditorBrowsable(EditorBrowsableState.Never)]
        public override NewItemType GetItemType()
        {
            return NewItemType.InputMaskedTextBox;
        }

        #region Override

        /// <summary>
        /// Gets the width of the new element.
        /// </summary>
        /// <returns>The width of the element.</returns>
        protected override int DefaultElementWidth
        {
            // DefaultElementWidth and DefaultWidth are both 100.
            get { return 100; }
        }

        /// <summary>
        /// Returns the width of the element.
        /// </summary>
        /// <returns>The width of the element.</returns>
        protected override int DefaultWidth
        {
            get { return 100; }
        }

        protected override InputContentAlignment NotSetVerticalAlign
        {
            get { return InputContentAlignment.Near; }
        }

        /// <summary>
        /// Tooltips are attached to the inner MaskedTextBox, which is the control that actually
        /// receives the mouse.
        /// </summary>
        internal override System.Windows.Forms.Control ToolTipTarget
        {
            get
            {
                return ((MaskedTextBoxElement)(this.XInputElement)).EditorControl;
            }
        }
        #endregion
    }
}
