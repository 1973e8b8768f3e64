/*
 * Builds a small modal prompt with a query label and two extra buttons placed beside the inherited
 * Cancel button, and hides the inherited OK and Help buttons. Both extra buttons end the dialog
 * with DialogResult.OK and differ only in the value they store in fSave, which the caller reads
 * through Save afterwards. Cancel leaves fSave at false, the value initControls sets, so Save only
 * tells the two choices apart when the result is OK. Sizes and offsets pass through ppiFix. The
 * nested MetaClass lets the form be created through the base form's descriptor.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Internal
{
    internal class DesignerCloseForm : LorlaRel.RENNORIX.WinForms.DRAROVEL_ModalForm
    {

    #region Properties
        /// <summary>
        /// True only after the Save button was clicked; Don't Save and Cancel both leave it false.
        /// </summary>
        public bool Save
        {
            get
            { return fSave; }
        }

    #endregion Properties

    #region Protected

        protected internal void doSaveClick
        (
            object _sender,
            System.EventArgs _event
        )
        {
            // Both handlers return OK, so the caller must check Save to tell the two choices
            // apart. On a form shown with ShowDialog, setting DialogResult closes it.
            fSave = true;
            this.DialogResult = DialogResult.OK;
        }

        protected internal void doDontSaveClick
        (
            object _sender,
            System.EventArgs _event
        )
        {
            fSave = false;
            this.DialogResult = DialogResult.OK;
        }

        /// <inheritdoc cref="DRAROVEL_FormAbstract.initForm()"/>
        protected internal override void initForm()
        {

            // The title is loaded from a resource string rather than written inline.
            this.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER);
            // Sizes pass through ppiFix so the form scales with DPI.
            this.Size = new System.Drawing.Size(this.ppiFix(306), this.ppiFix(124));
            this.Name = "T_CloseForm";
        }

        /// <inheritdoc cref="DRAROVEL_FormAbstract.initControls()"/>
        protected internal override void initControls()
        {
            this.fakeControl1 = new System.Windows.Forms.Label();
            this.lazarusDontSave = new System.Windows.Forms.Button();
            this.lazarusSave = new System.Windows.Forms.Button();
            // Layout stays suspended while the three controls are added and placed.
            // ResumeLayout(false) then resumes it without forcing an immediate layout pass.
            this.SuspendLayout();
            this.Controls.Add(this.fakeControl1);
            this.Controls.Add(this.lazarusDontSave);
            this.Controls.Add(this.lazarusSave);
            this.fakeControl1.Top = this.ppiFix(18);
            this.fakeControl1.Size = this.fakeControl1.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(this.RightToLeft, null, this.fakeControl1, this.ppiFix(25), this.ppiFix(100)); // Save changes?
            this.fakeControl1.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_CLOSE_SAVEQUERY);
            // Don't Save copies Cancel's top and height and is placed against btnCancel with a
            // -ppiFix(8) offset and Cancel's width. This means btnCancel from the base form must
            // already exist when initControls runs.
            this.lazarusDontSave.Top = this.btnCancel.Top;
            this.lazarusDontSave.Height = this.btnCancel.Height;
            this.lazarusDontSave.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_CLOSE_DONTSAVE);
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(this.RightToLeft, this.btnCancel, this.lazarusDontSave, -this.ppiFix(8), this.btnCancel.Width);
            this.lazarusDontSave.Click += new System.EventHandler(doDontSaveClick);
            this.lazarusSave.Top = this.btnCancel.Top;
            this.lazarusSave.Height = this.btnCancel.Height;
            this.lazarusSave.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_CLOSE_SAVE);
            // Save is placed against lazarusDontSave, so it has to be positioned after Don't Save.
            // The buttons chain outward from Cancel along the same row.
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(this.RightToLeft, this.lazarusDontSave, this.lazarusSave, -this.ppiFix(8), this.btnCancel.Width);
            this.lazarusSave.Click += new System.EventHandler(doSaveClick);
            this.lazarusSave.TabIndex = 0;
            // Of the inherited buttons, only Cancel stays visible.
            this.btnOK.Visible = false;
            this.btnHelp.Visible = false;
            this.ResumeLayout(false);
            // Resetting fSave here makes closing through Cancel report Save as false.
            fSave = false;
            // Focus starts on Save, which matches its TabIndex of 0.
            this.ActiveControl = this.lazarusSave;
        }

    #endregion Protected

    #region Properties
    private bool fSave;
    private System.Windows.Forms.Label fakeControl1;
	private System.Windows.Forms.Button lazarusSave;
	private System.Windows.Forms.Button lazarusDontSave;
    #endregion Properties

    #region DRAROVEL_ModalForm

        
        /// <inheritdoc />
        public override LorlaRel.RENNORIX.WinForms.DRAROVEL_ModalForm.MetaClass GetMetaClass()
        {
            // Returns this type's descriptor, so factory code working through the base descriptor
            // creates a DesignerCloseForm.
            return DesignerCloseForm.MetaClass.Instance;
        }

        #endregion DRAROVEL_ModalForm

        #region Constructor, Destructor

        public DesignerCloseForm()
            
        {
        }

        public DesignerCloseForm(bool _sizeable)
            : base(_sizeable)
        {
        }

        public new class MetaClass : LorlaRel.RENNORIX.WinForms.DRAROVEL_ModalForm.MetaClass
        {
            /// <summary>
            /// new hides the base Instance; this one is built once in the static constructor.
            /// </summary>
            new public static readonly MetaClass Instance;

            protected internal MetaClass()
                : base()
            {
            }

            static MetaClass()
            {
                Instance = new MetaClass();
            }

            public override Type ActualType()
            {
                return typeof(DesignerCloseForm);
            }

            public override object @new()
            {
                return new DesignerCloseForm();
            }

            /// <summary>
            /// Forwards the sizeable flag to the matching base constructor.
            /// </summary>
            public override object @new(
                bool _sizeable
            )
            {
                return new DesignerCloseForm(
                    _sizeable
                );
            }
        }
        #endregion Constructor, Destructor

    }
}
