/*
 * Builds a base modal dialog with a DPI-scaled size, bottom-edge Help, Cancel and OK buttons
 * mirrored for right-to-left layouts, and keyboard shortcuts that go through the same click
 * handlers as the buttons. The constructor runs the virtual hooks initForm, initButtons and
 * initControls inside one suspended layout, then doAfterInitForm, so subclasses add their controls
 * through overrides. lockWindow and unlockWindow share a nesting counter so that paired calls can
 * nest. MetaClass gives each form type a singleton that reports the type and creates instances.
 */
namespace LorlaRel.RENNORIX.WinForms {
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using LorlaRel.RENNORIX;
    using LorlaRel.RTL;

    public class DRAROVEL_ModalForm : Form
    {
        /// <summary>
        /// Nesting depth of lockWindow calls; only the 0 to 1 step sends the lock message, and only
        /// the drop back to 0 sends the unlock message and repaints.
        /// </summary>
        internal int lockUpdateCount;
        protected internal bool uponDestroy;
        protected internal Button btnOK;
        protected internal Button btnCancel;
        protected internal Button btnHelp;
        internal DRAROVEL_HelpEvent helpEvent;

        internal void lockWindow(
            )
        {
            // Both methods do nothing while the form is hidden, so the counter does not change
            // then.
            if (!this.Visible)
                return;

            // Only the outermost lock sends the message, so two nested locks need two unlocks
            // before the form repaints.
            if (lockUpdateCount == 0)
                LorlaRel.RTL.__Global.SendMessage(
                    this.Handle, 11, 0, 0
                    );

            lockUpdateCount = lockUpdateCount + 1;
        }

        internal void unlockWindow(
            )
        {
            if (!this.Visible)
                return;

            lockUpdateCount = lockUpdateCount - 1;

            if (lockUpdateCount > 0)
                return;

            LorlaRel.RTL.__Global.SendMessage(
                this.Handle, 11, 1, 0
                );

            this.Refresh();

            // Resets the counter to zero even if extra unlock calls took it below zero.
            lockUpdateCount = 0;
        }

        internal int ppiFix(
            int _value
            )
        {
            // Scales a 96-DPI pixel value to the form's horizontal DPI and rounds it with RoundS;
            // for example, 24 at 144 DPI gives 24 * 144 / 96 = 36, and 8 at 120 DPI gives 10.
            Graphics gr = this.CreateGraphics();
            int res = (int)LorlaRel.RTL.__Global.RoundS(_value * gr.DpiX / 96f);
            gr.Dispose();
            return res;
        }

        protected internal virtual void initForm()								//##JNSKIPNET
        {                                                                       //##JNSKIPNET
        }                                                                       //##JNSKIPNET

        protected internal void initButtons()
        {
            AnchorStyles ansl, ansr;

            // In right-to-left layouts the anchors swap, so Help sits on the right and Cancel and
            // OK on the left.
            if (this.RightToLeft == RightToLeft.Yes)
            {
                ansl = AnchorStyles.Bottom | AnchorStyles.Right;
                ansr = AnchorStyles.Bottom | AnchorStyles.Left;
            }
            else
            {
                ansl = AnchorStyles.Bottom | AnchorStyles.Left;
                ansr = AnchorStyles.Bottom | AnchorStyles.Right;
            }

            btnHelp = new Button();
            this.Controls.Add(btnHelp);
            btnHelp.Anchor = ansl;
            btnHelp.Height = ppiFix(24);
            // Puts the button's bottom edge a scaled 8 pixels above the client area's bottom, for
            // example at 96 DPI Top = client height - 24 - 8.
            btnHelp.Top = this.ClientRectangle.Height - btnHelp.Height - ppiFix(8);
            __Global.PlaceControl(
                RightToLeft, null, btnHelp, ppiFix(8), ppiFix(80)
           );

            btnHelp.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BTN_HELP);

            btnHelp.Click += new System.EventHandler(btnHelpClick);

            // This clears any help handler attached before initButtons ran, for example one
            // attached in an initForm override.
            helpEvent = null;

            btnCancel = new Button();
            this.Controls.Add(btnCancel);
            btnCancel.Anchor = ansr;
            btnCancel.Height = ppiFix(24);
            btnCancel.Top = this.ClientRectangle.Height - btnCancel.Height - ppiFix(8);
            __Global.PlaceControl(
                RightToLeft, null, btnCancel, -ppiFix(8), ppiFix(80)
           );

            btnCancel.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BTN_CANCEL);

            btnCancel.Click += new System.EventHandler(btnCancelClick);

            btnOK = new Button();
            this.Controls.Add(btnOK);
            btnOK.Anchor = ansr;
            btnOK.Height = ppiFix(24);
            btnOK.Top = this.ClientRectangle.Height - btnOK.Height - ppiFix(8);
            // OK is placed relative to btnCancel, so Cancel must already exist and be placed
            // before this call.
            __Global.PlaceControl(
                RightToLeft, btnCancel, btnOK, -ppiFix(8), ppiFix(80)
           );

            btnOK.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BTN_OK);

            btnOK.Click += new System.EventHandler(btnOKClick);
        }

        protected internal virtual void initControls()                          //##JNSKIPNET
        {                                                                       //##JNSKIPNET
        }                                                                       //##JNSKIPNET

        protected internal virtual void doAfterInitForm()						//##JNSKIPNET
        {                                                                       //##JNSKIPNET
            // Focuses OK if it can take input, otherwise Cancel; if neither can, focus is left
            // alone.
            if (btnOK.Visible && btnOK.Enabled)                                 //##JNSKIPNET
                btnOK.Focus();                                                  //##JNSKIPNET
            else if (btnCancel.Visible && btnCancel.Enabled)                    //##JNSKIPNET
                btnCancel.Focus();                                              //##JNSKIPNET
        }                                                                       //##JNSKIPNET

        protected internal virtual void btnOKClick(
            object _sender, EventArgs _e
        )
        {
            // The visibility check matters because OnKeyDown calls this handler directly, so Enter
            // cannot confirm through a hidden OK button; setting DialogResult closes a form shown
            // modally.
            if (btnOK.Visible)
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        protected internal virtual void btnCancelClick(
            object _sender, EventArgs _e
        )
        {
            if (btnCancel.Visible)
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }
        protected internal virtual void btnHelpClick(
            object _sender, EventArgs _e
        )
        {
            // The help handler receives the form's Name so it can choose which help to show.
            if (helpEvent != null)
                helpEvent(_sender, new DRAROVEL_HelpEventArgs(this.Name));
        }

        // Common form routine to handle key events
        //
        // _e
        //   event arguments
        protected override void OnKeyDown(
            KeyEventArgs _e
            )
        {
            base.OnKeyDown(_e);

            if (_e.KeyCode == Keys.Escape)
            {
                // Escape is left to an open combo box list so it closes the list rather than the
                // dialog.
                if (this.ActiveControl is ComboBox)
                    if ((this.ActiveControl as ComboBox).DroppedDown)
                        return;
                btnCancelClick(this, new EventArgs());
            }
            else if (_e.KeyCode == Keys.Return)
            {
                // Enter in a multiline text box is left to insert a line break instead of
                // confirming.
                if (this.ActiveControl is TextBox)
                    if ((this.ActiveControl as TextBox).Multiline)
                        return;
                btnOKClick(this, new EventArgs());
            }

            else if (_e.KeyCode == Keys.F1)                                     //##JNNATVCL
                btnHelpClick(this, new EventArgs());                            //##JNNATVCL
        }

        public DRAROVEL_ModalForm(
        ) : this(
            false
        )
        {
        }

        public DRAROVEL_ModalForm(
            bool _sizeable
        )
        {
            // Virtual hooks called below run before a derived constructor's body, so derived
            // fields set there are not yet assigned when the overrides run.
            lockUpdateCount = 0;

            this.SuspendLayout();

            this.Left = 0;
            this.Top = 0;
            // The starting size of 320 by 240 is given at 96 DPI and scaled by ppiFix.
            this.Size = new Size(ppiFix(320), ppiFix(240));
            this.DoubleBuffered = true;
            this.ForeColor = SystemColors.WindowText;

            // KeyPreview makes the form's OnKeyDown see keys before the focused control does,
            // which the Escape, Enter and F1 handling depends on.
            KeyPreview = true;
            StartPosition = FormStartPosition.CenterParent;

            if (_sizeable)
                FormBorderStyle = FormBorderStyle.Sizable;
            else
                FormBorderStyle = FormBorderStyle.FixedDialog;

            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            Icon = null;

            // The layout direction is set before initButtons runs because that method reads it to
            // choose the anchors.
            if (LorlaRel.RENNORIX.__Global._rsbidi())
                this.RightToLeft = RightToLeft.Yes;
            else
                this.RightToLeft = RightToLeft.No;

            initForm();
            initButtons();
            initControls();

            // Layout resumes before doAfterInitForm, so focus is set after all controls have been
            // added.
            this.ResumeLayout(false);

            doAfterInitForm();

            uponDestroy = false;
        }

        public virtual MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        public class MetaClass
        {
            /// <summary>
            /// Set once in the static constructor, so every call to GetMetaClass returns the same
            /// object.
            /// </summary>
            public static readonly MetaClass Instance;

            protected internal MetaClass()
            {
            }

            static MetaClass()
            {
                Instance = new MetaClass();
            }

            public virtual Type ActualType()
            {
                return typeof(DRAROVEL_ModalForm);
            }

            /// <summary>
            /// Lets a MetaClass be used wherever a Type is expected, giving the result of
            /// ActualType.
            /// </summary>
            public static implicit operator Type(MetaClass aInst)
            {
                return aInst.ActualType();
            }

            /// <summary>
            /// Factory methods that match the two public constructors, so callers can create the
            /// form through the MetaClass.
            /// </summary>
            public virtual object @new()
            {
                return new DRAROVEL_ModalForm();
            }

            public virtual object @new(bool _sizeable)
            {
                return new DRAROVEL_ModalForm(_sizeable);
            }
        }
    }
}
