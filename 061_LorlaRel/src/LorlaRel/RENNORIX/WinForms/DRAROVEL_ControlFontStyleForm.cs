namespace LorlaRel.RENNORIX.WinForms {
  using System;
  using System.Drawing ;
  using System.Windows.Forms ;

  using LorlaRel.RENNORIX;
  using LorlaRel.RENNORIX.WinForms;


  /// <summary>
  ///   Form for selecting a font style.
  /// </summary>
  public class DRAROVEL_ControlFontStyleForm : DRAROVEL_ModalForm {
    #region Fields

    internal CheckBox chkBold;
    internal CheckBox chkUnderline;
    internal CheckBox chkItalic;
    internal CheckBox chkStrikeout;
    #endregion

    #region Constructors

    /// <summary>
    ///   Creates the form.
    /// </summary>
    public DRAROVEL_ControlFontStyleForm() {
    }

    /// <summary>
    ///   Creates the form.
    /// </summary>
    /// <param name="_sizeable">
    ///   if true, the form can be resized
    /// </param>
    public DRAROVEL_ControlFontStyleForm(bool _sizeable) : base(_sizeable) {
    }
    #endregion

    #region Properties

    /// <summary>
    /// Builds the flag set from the four check boxes; with none ticked the result is the default,
    /// empty style.
    /// </summary>
    DRAROVEL_FontStyle fontStyle(){
      DRAROVEL_FontStyle retval;

      retval = default(DRAROVEL_FontStyle);

      if (chkBold.Checked)
        retval |= DRAROVEL_FontStyle.Bold;
      if (chkItalic.Checked)
        retval |= DRAROVEL_FontStyle.Italic;
      if (chkUnderline.Checked)
        retval |= DRAROVEL_FontStyle.Underline;
      if (chkStrikeout.Checked)
        retval |= DRAROVEL_FontStyle.StrikeOut;

      return retval;
    }

    /// <summary>
    /// Each check box reflects one flag independently, so any combination of styles round-trips
    /// through the FontStyle property.
    /// </summary>
    void fontStyle(DRAROVEL_FontStyle value) {
      chkBold .Checked = 0 != (value & DRAROVEL_FontStyle.Bold     )       ;
      chkItalic   .Checked = 0 != (value & DRAROVEL_FontStyle.Italic   )       ;
      chkUnderline.Checked = 0 != (value & DRAROVEL_FontStyle.Underline)       ;
      chkStrikeout.Checked = 0 != (value & DRAROVEL_FontStyle.StrikeOut)       ;
    }
    #endregion

    #region Private methods

    /// <summary>
    ///   Initializes Form components.
    /// </summary>
    protected internal override void initForm() {
      Size         = new System.Drawing.Size(this.ppiFix(307), this.ppiFix(127));
      Name         = "DRAROVEL_ControlPrintTemplateFontStyle";
      Text         = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FONTSTYLE);
    }

    /// <summary>
    ///   Initializes Form components.
    /// </summary>
    protected internal override void initControls(){
      chkBold = new CheckBox();
      chkUnderline = new CheckBox();
      chkItalic = new CheckBox();
      chkStrikeout = new CheckBox();

      // Layout is suspended while the check boxes are sized and placed, and resumed without
      // forcing a layout pass.
      this.SuspendLayout();

      // add controls to form
      this.Controls.Add(chkBold);
      this.Controls.Add(chkUnderline);
      this.Controls.Add(chkItalic);
      this.Controls.Add(chkStrikeout);

      int top;
      int left;
      int leftU;

      // All offsets go through ppiFix so the fixed pixel layout follows the form's scaling.
      top   = this.ppiFix(12);
      left  = this.ppiFix(16);
      leftU = this.ppiFix(136);

      // Size to content
      chkBold.Top            = top;
      chkBold.Text           = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGFONT_CHKBOLD);
      // Each box is sized after its text is set, because PreferredSize depends on the localized
      // caption.
      chkBold.Size           = chkBold.PreferredSize ;
      // PlaceControl receives the left offset and width so it can mirror the position when
      // RightToLeft is set.
      __Global.PlaceControl(RightToLeft, null, chkBold, left, chkBold.Width)           ;

      // Size to content
      chkUnderline.Top       = top;
      chkUnderline.Text      = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGFONT_CHKUNDERLINE);
      chkUnderline.Size      = chkUnderline.PreferredSize ;
      // Underline shares the first row with Bold, in a second column at leftU.
      __Global.PlaceControl(RightToLeft, null, chkUnderline, leftU, chkUnderline.Width) ;

      // The second row starts below Bold's height plus a small scaled gap; Bold alone sets the row
      // height.
      top     = top + chkBold.Height + this.ppiFix(4);

      // Size to content
      chkItalic.Top          = top;
      chkItalic.Text         = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGFONT_CHKITALIC);
      chkItalic.Size         = chkItalic.PreferredSize ;
      __Global.PlaceControl(RightToLeft, null, chkItalic, left, chkItalic.Width)       ;

      // Size to content
      chkStrikeout.Top       = top;
      chkStrikeout.Text      = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGFONT_STRIKEOUT);
      chkStrikeout.Size      = chkStrikeout.PreferredSize ;
      __Global.PlaceControl(RightToLeft, null, chkStrikeout, leftU, chkStrikeout.Width) ;

      // Resume Layout
      this.ResumeLayout(false);
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Invokes a form.
    /// </summary>
    /// <returns>
    ///   Form return code.
    /// </returns>
    public System.Windows.Forms.DialogResult Execute() {
      return Execute(null);
    }

    /// <summary>
    /// Invokes a form.
    /// </summary>
    /// <param name="_help">
    ///   callback when help is available
    /// </param>
    /// <returns>
    ///   Form return code.
    /// </returns>
    public DialogResult Execute(DRAROVEL_HelpEvent _help) {
      // The help button is shown only when a help callback is supplied; Execute() with no argument
      // hides it.
      helpEvent = _help;
      btnHelp.Visible = helpEvent != null ;
      return ShowDialog() ;
    }

    #endregion

    #region Public properties

    /// <summary>
    ///  Font style.
    /// </summary>
    public DRAROVEL_FontStyle FontStyle {
      get {
        return fontStyle();
      }
      set {
        fontStyle(value) ;
      }
    }
    #endregion

    #region Class
        /// <summary>
        /// Lets code create this form through the DRAROVEL_ModalForm meta class, choosing the sizeable
        /// or default constructor.
        /// </summary>
        public class MetaClass : DRAROVEL_ModalForm.MetaClass {
            public static readonly MetaClass Instance = new MetaClass();
            protected internal MetaClass() { }
            public override Type ActualType() { return typeof(DRAROVEL_ControlFontStyleForm); }
            public override object @new() { return new DRAROVEL_ControlFontStyleForm(); }
            public override object @new(bool _sizeable) { return new DRAROVEL_ControlFontStyleForm(_sizeable); }
        }
        public override DRAROVEL_ModalForm.MetaClass GetMetaClass() { return MetaClass.Instance; }
    #endregion
  }
}
