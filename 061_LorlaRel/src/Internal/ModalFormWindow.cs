/*
 * Backs a modal dialog with a WinForms form that keeps its wrapper in zmNR, turns Escape, Return
 * and F1 into clicks on the wrapper's Cancel, OK and Help buttons, and on first show has the
 * wrapper set focus and lay out its buttons. InitForm applies the default size and style, reads
 * the screen DPI into CmNu and the scale factor smN4, then runs the wrapper's setup hooks in a
 * fixed order. lockWindow and unlockWindow nest through the XmNP counter, so only the outermost
 * pair sends message 11. The PPI-change handlers wrap that lock with the overridable suspend and
 * resume hooks.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using LorlaRel.RENNORIX.PVL;
using LorlaRel.RTL;

namespace Internal
{
    /// <summary>
    ///   Modal's form window.
    /// </summary>
    internal class ModalFormWindow : PvlFormWindow
    {
        /// <summary>
        /// Stores the new DPI in CmNu before anything else, so fget_PPI on the wrapper reports the
        /// new value during the change. The suspend hook then runs before the window is locked.
        /// </summary>
        internal void doBeforePPIChange(object _sender, int _oldPPI, int _newPPI)
        {
            ModalFormWindow d = this;
            CmNu = _newPPI;
            doSuspendDrawing();
            d.lockWindow();
        }

        /// <summary>
        /// Runs in the reverse order of doBeforePPIChange, unlocking first and then resuming, so
        /// the two handlers nest like brackets.
        /// </summary>
        internal void doAfterPPIChange(object _sender, int _oldPPI, int _newPPI)
        {
            ModalFormWindow d = this;
            d.unlockWindow();
            doResumeDrawing();
        }

        /// <summary>
        /// Nested lock. While the window is hidden nothing is counted, so a lock and unlock on a
        /// hidden window leave XmNP unchanged.
        /// </summary>
        internal void lockWindow()
        {
            ModalFormWindow a = this;
            if (!((Control)a).Visible)
            {
                return;
            }

            // Only the first lock, when the counter goes from 0 to 1, sends message 11 with 0.
            // Deeper locks only raise the count.
            if (XmNP == 0)
            {
                LorlaRel.RTL.__Global.SendMessage(((Control)a).Handle, 11U, 0, 0);
            }

            XmNP++;
        }

        /// <summary>
        /// Undoes one lockWindow. For example, two locks leave XmNP at 2. The first unlock drops it
        /// to 1 and returns, and the second drops it to 0, sends message 11 with 1 and repaints.
        /// </summary>
        internal void unlockWindow()
        {
            ModalFormWindow a = this;
            if (!((Control)a).Visible)
            {
                return;
            }

            // Inner unlocks only decrement the counter. Message 11 with 1 is sent once the count
            // is no longer positive.
            XmNP--;
            if (XmNP > 0)
            {
                return;
            }

            LorlaRel.RTL.__Global.SendMessage(((Control)a).Handle, 11U, 1, 0);

            // Repaints everything that changed while the window was locked.
            Refresh();
            // Puts the counter back to 0 even if an unmatched unlock drove it to -1, so the next
            // lockWindow sends message 11 again.
            XmNP = 0;
        }

        /// <summary>
        ///   Suspend drawing changes to the control from data loading.
        /// </summary>
        protected internal virtual void doSuspendDrawing()
        {
        }

        /// <summary>
        ///   Resume drawing changes to the control from data loading.
        /// </summary>
        protected internal virtual void doResumeDrawing()
        {
        }

        /// <inheritdoc/>
        protected override void OnKeyDown(KeyEventArgs a)
        {
            // The base call comes first, so KeyDown subscribers see the key before the built-in
            // button handling. Because InitForm sets KeyPreview, this also fires for keys typed
            // into child controls.
            base.OnKeyDown(a);

            // hardcoded buttons in modalforms
            if (a.KeyCode == Keys.Escape)
            {
                // When a combo box list is open, Escape is left to close that list and does not
                // cancel the dialog.
                if ((
                    (ActiveControl is ComboBox)
                    ? (ActiveControl as ComboBox).DroppedDown
                    : false
                    ) ==
                    (true)
                    )
                {
                    return;
                }

                (zmNR as DRAROVEL_PvlInternalFormAbstract).btnCancel.OnClick(this);
            }
            else if (a.KeyCode == Keys.Return)
            {
                // In a multiline text box, Return stays a line break and does not trigger OK.
                if ((
                        (ActiveControl is TextBox)
                            ? (ActiveControl as TextBox).Multiline
                            : false
                    ) ==
                    (true)
                )
                {
                    return;
                }

                // An open combo box list is closed first, and then OK is still clicked on the same
                // Return press.
                if ((
                        (ActiveControl is ComboBox)
                            ? (ActiveControl as ComboBox).DroppedDown
                            : false
                    ) ==
                    (true)
                )
                {
                    (ActiveControl as ComboBox).DroppedDown = false;
                }

                (zmNR as DRAROVEL_PvlInternalFormAbstract).btnOK.OnClick(this);
            }
            else if (a.KeyCode == Keys.F1)
            {
                (zmNR as DRAROVEL_PvlInternalFormAbstract).btnHelp.OnClick(this);
            }
        }

        /// <inheritdoc/>
        protected override void OnShown(EventArgs a)
        {
            // The base call runs first, so Shown subscribers fire before the wrapper sets focus
            // and places the buttons again. InitForm already placed them once.
            base.OnShown(a);
            (zmNR as DRAROVEL_ModalForm).DoShowForm();
            (zmNR as DRAROVEL_ModalForm).DoPlaceButtons();
        }

        /// <summary>
        ///   Constructor.
        /// </summary>
        /// <param name="_parent">
        ///   Parent control. Used for proper class destruction.
        /// </param>
        /// <param name="_self">
        ///   Self pointer (this pointer was not supplied by default)
        /// </param>
        /// <param name="_owner">
        ///   Pointer to otherwise uncatchable control handle which will receive double click clone
        /// </param>
        public ModalFormWindow(
            DRAROVEL_PvlGenericFormAbstract _parent
            , DRAROVEL_PvlGenericFormAbstract _self
            , Control _owner
        ) : this(_parent, _self, _owner, false)
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.VT0LXwSZPKJ6joXXZh();
            wdr.Amo9();
        }

        /// <summary>
        ///   Constructor.
        /// </summary>
        /// <param name="_parent">
        ///   Parent control. Used for proper class destruction.
        /// </param>
        /// <param name="_self">
        ///   Self pointer (this pointer was not supplied by default)
        /// </param>
        /// <param name="_owner">
        ///   Pointer to otherwise uncatchable control handle which will receive double click clone
        /// </param>
        /// <param name="_sizeable">
        ///   True if form is shizeable
        /// </param>
        public ModalFormWindow(
            DRAROVEL_PvlGenericFormAbstract _parent
            , DRAROVEL_PvlGenericFormAbstract _self
            , Control _owner
            , bool _sizeable
        )
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.VT0LXwSZPKJ6joXXZh();
            wdr.Amo9();

            HmNb = _owner;
            zmNR = _parent;

            // Hands this window to the wrapper as its Content. DoInitContext later builds the
            // wrapper's context from it.
            _parent.Content = this;
        }

        /// <summary>
        ///   Initialize the form.
        /// </summary>
        /// <param name="_sizeable">
        ///   True if form should be sizeable
        /// </param>
        public void InitForm(bool _sizeable)
        {
            ModalFormWindow f = this;
            // Resets the lock counter before setup, so earlier lock calls do not carry over.
            XmNP = 0;

            // Layout stays suspended while the properties below change. ResumeLayout(false) at the
            // end does not force an immediate layout pass.
            f.SuspendLayout();

            f.Left = 0;

            f.Top = 0;

            // Default client size in pixels, before the DoInitForm hook can change it.
            f.Size = new Size(320, 240);

            this.DoubleBuffered = true;

            ((Control)this).ForeColor = SystemColors.WindowText;

            // KeyPreview is what lets OnKeyDown above see keys pressed in child controls.
            f.KeyPreview = true;

            f
                .StartPosition = FormStartPosition.CenterParent;

            // DoCreate on the wrapper passes false, so forms built through it get the fixed dialog
            // border.
            if (_sizeable)
            {
                f
                    .FormBorderStyle = FormBorderStyle.Sizable;
            }
            else
            {
                f
                    .FormBorderStyle = FormBorderStyle.FixedDialog;
            }

            f.MaximizeBox = false;

            f.MinimizeBox = false;

            f.ShowInTaskbar = false;

            f.Icon = null;

            // The same flag is read back by fget_RightToLeft on the wrapper.
            if (LorlaRel.RENNORIX.__Global._rsbidi() == true)
            {
                this.RightToLeft = RightToLeft.Yes;
            }
            else
            {
                this.RightToLeft = RightToLeft.No;
            }

            f.ResumeLayout(false);

            // Reads the horizontal DPI into CmNu. For example, DpiX 144 gives CmNu 144 and smN4
            // 1.5.
            Graphics _g = f.CreateGraphics();
            CmNu = int.Parse(_g.DpiX.ToString());
            _g.Dispose();
            // smN4 must be set before the hooks below, because DoPlaceButtons reads ClientHeight,
            // which divides by PPIFix. The hook order also matters: DoInitContext creates the
            // context, DoInitButtons builds buttons from it, and DoPlaceButtons positions them.
            smN4 = (float)(CmNu / 96.0);

            (zmNR as DRAROVEL_PvlModalForm).DoInitForm();

            (zmNR as DRAROVEL_PvlModalForm).DoInitContext();

            (zmNR as DRAROVEL_PvlModalForm).DoInitButtons();

            (zmNR as DRAROVEL_PvlModalForm).DoPlaceButtons();

            (zmNR as DRAROVEL_PvlModalForm).DoInitControls();

            // smNv is set only after every setup hook has returned.
            smNv = true;
        }

        /// <summary>
        ///   The meta class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual MetaClass GetMetaClass()
        {
            // Every window shares the single static MetaClass instance.
            return MetaClass.Instance;
        }

        /// <summary>
        ///   The meta class instances.
        /// </summary>
        public class MetaClass
        {
            /// <summary>
            /// Filled in once by the static constructor below.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            public static readonly MetaClass Instance;

            /// <summary>
            ///   Constructor.
            /// </summary>
            protected internal MetaClass()
            {
                avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.VT0LXwSZPKJ6joXXZh();
                wdr.Amo9();
            }

            [EditorBrowsable(EditorBrowsableState.Never)]
            static MetaClass()
            {
                avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.VT0LXwSZPKJ6joXXZh();
                wdr.Amo9();
                Instance = new ModalFormWindow.MetaClass();
            }

            /// <inheritdoc/>
            [EditorBrowsable(EditorBrowsableState.Never)]
            public virtual Type ActualType()
            {
                // This is also the value returned by the implicit Type conversion below.
                return typeof(ModalFormWindow);
            }

            /// <summary>
            ///   The meta class metod
            /// </summary>
            /// <param name="aInst">
            ///   instance
            /// </param>
            [EditorBrowsable(EditorBrowsableState.Never)]
            public static implicit operator Type(MetaClass aInst)
            {
                // Lets a MetaClass be passed where a Type is expected, giving the type from
                // ActualType.
                return aInst.ActualType();
            }

            /// <summary>
            ///   Constructor.
            /// </summary>
            public object @new(
                DRAROVEL_PvlGenericFormAbstract _parent
                ,
                DRAROVEL_PvlGenericFormAbstract _self
                , Control _owner
            )
            {
                // Uses the three-argument constructor, which chains to the four-argument one with
                // _sizeable set to false.
                return new global::Internal.ModalFormWindow(
                    _parent
                    , _self
                    , _owner
                );
            }

            /// <summary>
            ///   Constructor.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            public virtual object @new(
                DRAROVEL_PvlGenericFormAbstract _parent
                , DRAROVEL_PvlGenericFormAbstract _self
                , Control _owner
                , bool _sizeable
            )
            {
                // Factory that matches the four-argument constructor.
                return new global::Internal.ModalFormWindow(
                    _parent
                    , _self
                    , _owner
                    , _sizeable
                );
            }
        }
    }
}
