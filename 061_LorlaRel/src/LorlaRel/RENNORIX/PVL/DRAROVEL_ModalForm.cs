/*
 * Wraps a ModalFormWindow held in oForm, exposing its name, caption, client size, DPI and text
 * direction as properties, with client sizes scaled by PPIFix. It creates the OK, Cancel and Help
 * buttons and places them along the bottom. Their clicks go to ModalInstance callbacks and then
 * set the window's DialogResult. DoCreate calls InitForm, which runs DoInitForm, DoInitContext,
 * DoInitButtons, DoPlaceButtons and DoInitControls in that order. The window's OnShown later calls
 * DoShowForm and DoPlaceButtons. Most hooks do their own part first and then forward to
 * ModalInstance or GenericFormInstance.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using LorlaRel.RTL;
using Internal;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    ///   Implementation of modal form.
    /// </summary>
    public class DRAROVEL_ModalForm : DRAROVEL_PvlInternalFormAbstract
    {
        /// <summary>
        /// The three button fields stay null until DoInitButtons runs, so btnOK, btnCancel and
        /// btnHelp return null before then.
        /// </summary>
        internal DRAROVEL_PvlModalButton oBtnOK;
        internal DRAROVEL_PvlModalButton oBtnCancel;
        internal DRAROVEL_PvlModalButton oBtnHelp;
        /// <summary>
        /// DoInitButtons resets this to null, so a help handler assigned before DoInitButtons is
        /// dropped.
        /// </summary>
        internal DRAROVEL_HelpEvent oOnHelp = null;
        internal bool modalFlag = false;

        /// <inheritdoc/>
        protected internal override string fget_Name()
        {
            string result = (oForm as ModalFormWindow).Name;

            return result;
        }

        /// <inheritdoc/>
        protected internal override void fset_Name(
            string _value
        )
        {
            (oForm as ModalFormWindow).Name = _value;
        }

        /// <inheritdoc/>
        protected internal override string fget_Caption()
        {
            string result = (oForm as ModalFormWindow).Text;

            return result;
        }

        /// <inheritdoc/>
        protected internal override void fset_Caption(
            string _value
        )
        {
            (oForm as ModalFormWindow).Text = _value;
        }

        /// <inheritdoc/>
        protected internal override int fget_ClientHeight()
        {
            // Converts pixels to logical units by dividing by PPIFix and rounding with RoundS. For
            // example, 360 pixels at PPIFix 1.5 gives 240.
            var ht_3 = this;
            int result = (int)(
                (
                LorlaRel.RTL.__Global.RoundS(
                    (oForm as ModalFormWindow).ClientSize.Height / (double)ht_3
                    .PPIFix))
                );
            return result;
        }

        /// <inheritdoc/>
        protected internal override void fset_ClientHeight(
            int _value
        )
        {
            // This is the inverse of the getter: 240 at PPIFix 1.5 becomes 360 pixels. The width
            // is copied unchanged from the current ClientSize.
            var aw_3 = this;
            Size s = (oForm as ModalFormWindow).ClientSize;
            s.Height = (int)(
                (
                LorlaRel.RTL.__Global.RoundS(_value * (double)aw_3
                    .PPIFix))
                );
            (oForm as ModalFormWindow).ClientSize = s;
        }

        /// <inheritdoc/>
        protected internal override int fget_ClientWidth()
        {
            // Same conversion as fget_ClientHeight, applied to the width.
            var ky_3 = this;
            int result = (int)(
                (
                LorlaRel.RTL.__Global.RoundS(
                    (oForm as ModalFormWindow).ClientSize.Width / (double)ky_3
                    .PPIFix))
                );
            return result;
        }

        /// <inheritdoc/>
        protected internal override void fset_ClientWidth(
            int _value
        )
        {
            // Same conversion as fset_ClientHeight, applied to the width. The height is kept.
            var aw_3 = this;
            Size s = (oForm as ModalFormWindow).ClientSize;
            s.Width = (int)(
                (
                LorlaRel.RTL.__Global.RoundS(_value * (double)aw_3
                    .PPIFix))
                );
            (oForm as ModalFormWindow).ClientSize = s;
        }

        /// <inheritdoc/>
        protected internal override float fget_CanvasScale()
        {
            // Always 1.0 here. DPI scaling of sizes goes through PPIFix in the client-size
            // accessors.
            float result = 1.0f;

            return result;
        }

        /// <inheritdoc/>
        protected internal override int fget_PPI()
        {
            // Reads CmNu from the window. InitForm sets it from the screen DPI, and
            // doBeforePPIChange updates it.
            int result = (oForm as ModalFormWindow).CmNu;

            return result;
        }

        /// <inheritdoc/>
        protected internal override float fget_PPIFix()
        {
            // This is CmNu / 96 as computed in InitForm, so it is 1.0 at 96 DPI.
            float result = (oForm as ModalFormWindow).smN4;

            return result;
        }

        /// <inheritdoc/>
        protected internal override bool fget_RightToLeft()
        {
            // Only RightToLeft.Yes counts as true. Inherit and No both give false.
            bool result = (oForm as ModalFormWindow).RightToLeft == System.Windows.Forms.RightToLeft.Yes;

            return result;
        }

        /// <inheritdoc/>
        protected internal override DRAROVEL_PvlModalButton fget_btnOK()
        {
            DRAROVEL_PvlModalButton result = oBtnOK;

            return result;
        }

        /// <inheritdoc/>
        protected internal override DRAROVEL_PvlModalButton fget_btnCancel()
        {
            DRAROVEL_PvlModalButton result = oBtnCancel;

            return result;
        }

        /// <inheritdoc/>
        protected internal override DRAROVEL_PvlModalButton fget_btnHelp()
        {
            DRAROVEL_PvlModalButton result = oBtnHelp;

            return result;
        }

        /// <inheritdoc/>
        protected internal override DRAROVEL_HelpEvent fget_evnOnHelp()
        {
            DRAROVEL_HelpEvent result = oOnHelp;

            return result;
        }

        /// <inheritdoc/>
        protected internal override void fset_evnOnHelp(
            DRAROVEL_HelpEvent _value
        )
        {
            oOnHelp = _value;
        }

        /// <inheritdoc/>
        public override void btnOKClick(
            Object _sender
        )
        {
            // The ModalInstance callback runs first. On a form shown modally, setting DialogResult
            // closes the dialog, so a callback that hides the OK button keeps the dialog open.
            var bh_3 = this;
            bh_3.ModalInstance.btnOKClick(_sender);
            if (bh_3.btnOK.Visible)
            {
                (oForm as ModalFormWindow).DialogResult = DialogResult.OK;
            }
        }

        /// <inheritdoc/>
        public override void btnCancelClick(
            Object _sender
        )
        {
            // Same pattern as btnOKClick. Hiding the Cancel button inside the callback keeps the
            // dialog open.
            var bh_3 = this;
            bh_3.ModalInstance.btnCancelClick(_sender);
            if (bh_3.btnCancel.Visible)
            {
                (oForm as ModalFormWindow).DialogResult = DialogResult.Cancel;
            }
        }

        /// <inheritdoc/>
        public override void btnHelpClick(
            Object _sender
        )
        {
            // After the ModalInstance callback, the help handler, if one is set, receives this
            // form's Name in its event arguments.
            var arp_e = this;
            arp_e.ModalInstance.btnHelpClick(_sender);

            if (oOnHelp != null)
            {
                oOnHelp(
                    this
                    , new DRAROVEL_HelpEventArgs(arp_e.Name)
                );
            }
        }

        /// <summary>
        ///   Constructor.
        /// </summary>
        /// <param name="_owner">
        ///   Parent form.
        /// </param>
        /// <param name="_self">
        ///   Self instance of corresponding DRAROVEL_Control wrapper.
        /// </param>
        public DRAROVEL_ModalForm(
            object _owner
            , DRAROVEL_PvlGenericFormAbstract _self
        ) : base(_owner, _self)
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.VT0LXwSZPKJ6joXXZh();
            global::Internal.wdr.Amo9();

            // Chooses which control owns the window. A modal form owner uses that form's window, a
            // wizard owner uses the wizard's window, and any other owner is passed through as a
            // Control, which is null if it is not one.
            if (_owner is DRAROVEL_PvlModalForm)
            {
                oForm = new ModalFormWindow(
                    (DRAROVEL_PvlGenericFormAbstract)this
                    , (DRAROVEL_PvlGenericFormAbstract)((object)_self as DRAROVEL_PvlModalForm)
                    ,
                    ((
                    (_owner as DRAROVEL_PvlGenericFormAbstract)
                    .GenericFormInstance as DRAROVEL_ModalForm)
                    .oForm as Control)
                )
                ;
            }
            else if (_owner is DRAROVEL_PvlModalWizard)
            {
                oForm = new ModalFormWindow(
                    (DRAROVEL_PvlGenericFormAbstract)this
                    , _self
                    ,
                    ((
                    (_owner as DRAROVEL_PvlModalWizard)
                    .WizardInstance as DRAROVEL_ModalWizard)
                    .oForm as Control)
                )
                ;
            }
            else
            {
                oForm = new ModalFormWindow(
                    (DRAROVEL_PvlGenericFormAbstract)this
                    , _self
                    , _owner as Control
                )
                ;
            }
        }

        /// <inheritdoc/>
        public override void DoInitForm()
        {
            var bh_3 = this;
            bh_3.ModalInstance.DoInitForm();
        }

        /// <inheritdoc/>
        public override void DoUpdateGUI()
        {
            // Pumps the message queue so pending paints and input are handled while long work
            // runs.
            Application.DoEvents();
        }

        /// <inheritdoc/>
        public override void DoInitContext()
        {
            // Builds the context from Content, which the ModalFormWindow constructor set to
            // itself. The same context is handed to GenericFormInstance before its own
            // DoInitContext runs, so both use one context.
            var _bg = this;
            _bg.Context = new DRAROVEL_PvlContext(
                _bg
                .Content
                , this
            );
            _bg.GenericFormInstance.Context = _bg.Context;

            _bg.GenericFormInstance.DoInitContext();
        }

        /// <inheritdoc/>
        public override void DoInitButtons()
        {
            var bh_3 = this;

            // Each button is built from Context, so DoInitContext must run first, as InitForm
            // ensures. Help, Cancel and OK are created in that order, with captions taken from
            // resource strings.
            oBtnHelp = new DRAROVEL_PvlModalButton(bh_3.Context);

            bh_3.btnHelp.Caption = LorlaRel.RENNORIX.__Global._rsrc(
                LorlaRel.RENNORIX.__Global.GIS_RS_BTN_HELP);

            bh_3.btnHelp.OnClick = new DRAROVEL_PvlEvent(btnHelpClick);

            oOnHelp = null;

            oBtnCancel = new DRAROVEL_PvlModalButton(bh_3.Context);

            bh_3.btnCancel.Caption = LorlaRel.RENNORIX.__Global._rsrc(
                LorlaRel.RENNORIX.__Global.GIS_RS_BTN_CANCEL);

            bh_3.btnCancel.OnClick = new DRAROVEL_PvlEvent(btnCancelClick);

            oBtnOK = new DRAROVEL_PvlModalButton(bh_3.Context);

            bh_3.btnOK.Caption = LorlaRel.RENNORIX.__Global._rsrc(
                LorlaRel.RENNORIX.__Global.GIS_RS_BTN_OK);

            // Only OK is marked as the default button.
            bh_3.btnOK.Default = true;

            bh_3.btnOK.OnClick = new DRAROVEL_PvlEvent(btnOKClick);

            // ModalInstance runs after the defaults are set, so it can change captions, handlers
            // or visibility.
            bh_3.ModalInstance.DoInitButtons();
        }

        /// <inheritdoc/>
        public override void DoPlaceButtons()
        {
            var bh_3 = this;

            // Help takes HMargin, while Cancel takes its negative. Each button's last argument is
            // ClientHeight minus a button height minus VMargin, in logical units. For example, 240
            // − 25 − 8 gives 207.
            bh_3.btnHelp.Place(
                75
                , 0
                , null
                , bh_3.Context.HMargin
                , null
                , bh_3.ClientHeight - bh_3.btnHelp.Height - bh_3.Context.VMargin
            );

            bh_3.btnCancel.Place(
                75
                , 0
                , null
                , -bh_3.Context.HMargin
                , null
                , bh_3.ClientHeight - bh_3.btnCancel.Height - bh_3.Context.VMargin
            );

            // OK is placed relative to btnCancel with a gap of −HSpace, so it follows wherever
            // Cancel is placed. It uses btnCancel's height for its last argument.
            bh_3.btnOK.Place(
                75
                , 0
                , bh_3.btnCancel
                , -bh_3.Context.HSpace
                , null
                , bh_3.ClientHeight - bh_3.btnCancel.Height - bh_3.Context.VMargin
            );

            // Runs last, so ModalInstance can move the default buttons.
            bh_3.ModalInstance.DoPlaceButtons();
        }

        /// <inheritdoc/>
        public override void DoInitControls()
        {
            var bh_3 = this;
            bh_3.ModalInstance.DoInitControls();
        }

        /// <inheritdoc/>
        public override void DoShowForm()
        {
            var akb_4 = this;

            // Focus goes to OK if it is visible and enabled, otherwise to Cancel under the same
            // test, and otherwise stays where it is. The user-level DoShowForm runs after that.
            if (akb_4.btnOK.Visible && akb_4.btnOK.Enabled)
            {
                akb_4.btnOK.SetFocus();
            }
            else
            if (akb_4.btnCancel.Visible && akb_4.btnCancel.Enabled)
            {
                akb_4.btnCancel.SetFocus();
            }

            (akb_4.GenericFormInstance as DRAROVEL_PvlModalForm).DoShowForm();
        }

        /// <inheritdoc/>
        public override void DoCreate()
        {

            (oForm as ModalFormWindow).InitForm(false);
        }

        /// <inheritdoc/>
        public override void LockWindow()
        {
            (oForm as ModalFormWindow).lockWindow();
        }

        /// <inheritdoc/>
        public override void UnlockWindow()
        {
            (oForm as ModalFormWindow).unlockWindow();
        }

        /// <inheritdoc/>
        protected internal override void doDestroy()
        {

        }

        /// <inheritdoc/>
        public override DRAROVEL_PvlGenericFormAbstract.MetaClass GetMetaClass()
        {
            // Gives the MetaClass of this derived type, so factory code creates a DRAROVEL_ModalForm.
            return MetaClass.Instance;
        }

        /// <summary>
        ///   The meta class instances.
        /// </summary>
        public new class MetaClass : DRAROVEL_PvlInternalFormAbstract.MetaClass
        {
            /// <summary>
            /// Hides the base Instance with one of this derived type. The static constructor below
            /// creates it.
            /// </summary>
            public static readonly DRAROVEL_ModalForm.MetaClass Instance;

            /// <summary>
            ///   Constructor.
            /// </summary>
            protected internal MetaClass()
            {
                avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.VT0LXwSZPKJ6joXXZh();
                global::Internal.wdr.Amo9();
            }

            /// <inheritdoc/>
            static MetaClass() {
                avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.VT0LXwSZPKJ6joXXZh();
                global::Internal.wdr.Amo9();
                Instance = new DRAROVEL_ModalForm.MetaClass();
            }

            /// <inheritdoc/>
            public override Type ActualType()
            {
                // Makes the implicit Type conversion inherited from the base MetaClass give
                // DRAROVEL_ModalForm.
                return typeof(DRAROVEL_ModalForm);
            }

            /// <summary>
            ///   Constructor.
            /// </summary>
            public override object @new(
                object _owner
                ,
                DRAROVEL_PvlGenericFormAbstract _self
            )
            {
                // Creation through the meta class therefore runs this class's constructor, which
                // also builds the ModalFormWindow.
                return new DRAROVEL_ModalForm(
                    _owner
                    , _self
                );
            }
        }
    }
}
