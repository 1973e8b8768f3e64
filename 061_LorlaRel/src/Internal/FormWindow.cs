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
    ///   Generic form window.
    /// </summary>
    internal class FormWindow : PvlFormWindow
    {
        /// <summary>
        /// Called before a screen-density change; records the new PPI in CmNu at once so anything
        /// that reads it during the suspended redraw sees the new value.
        /// </summary>
        internal void doBeforePPIChange(object _sender, int _oldPPI, int _newPPI)
        {
            FormWindow d = this;
            CmNu = _newPPI;
            doSuspendDrawing();
            d.lockWindow();
        }

        /// <summary>
        /// Mirror of doBeforePPIChange in reverse order: unlock the window first, then resume
        /// drawing, so each call pairs with one lock and one suspend.
        /// </summary>
        internal void doAfterPPIChange(object _sender, int _oldPPI, int _newPPI)
        {
            FormWindow d = this;
            d.unlockWindow();
            doResumeDrawing();
        }

        /// <summary>
        /// Nestable redraw lock. Only the first call (XmNP going from 0 to 1) sends message 11 with
        /// wParam 0, so nested calls only raise the count.
        /// </summary>
        internal void lockWindow()
        {
            FormWindow a = this;
            // A hidden window is neither counted nor locked, so a lock taken while hidden must not
            // be matched by an unlock after it becomes visible, or the count goes below zero.
            if (!((Control)a).Visible)
            {
                return;
            }

            if (XmNP == 0)
            {
                LorlaRel.RTL.__Global.SendMessage(((Control)a).Handle, 11U, 0, 0);
            }

            XmNP++;
        }

        /// <summary>
        /// Releases one level of lockWindow; drawing is re-enabled and the window repainted only
        /// when the last level is released.
        /// </summary>
        internal void unlockWindow()
        {
            FormWindow a = this;
            // Hidden windows skip the count, matching lockWindow, so lock and unlock must be
            // called with the same visibility.
            if (!((Control)a).Visible)
            {
                return;
            }

            XmNP--;
            if (XmNP > 0)
            {
                return;
            }

            // Same message 11 as lockWindow but with wParam 1, undoing the earlier call; Refresh
            // then repaints what changed while drawing was off.
            LorlaRel.RTL.__Global.SendMessage(((Control)a).Handle, 11U, 1, 0);
            Refresh();
            // Resets the count so an extra unlock that drove XmNP below zero does not leave later
            // locks unbalanced.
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
        protected override void OnShown(EventArgs a)
        {
            // internal form OnShow event handler support
            if (((((zmNR as DRAROVEL_PvlForm).GenericFormInstance as DRAROVEL_PvlForm)
                    .OnShow
                )
                is null
                )
                == (false)
            )
            {
                ((zmNR as DRAROVEL_PvlForm).GenericFormInstance as DRAROVEL_PvlForm).OnShow.Invoke(this);
            }

            // The OnShow handler runs before the base OnShown, so it runs before any Shown event
            // subscribers.
            base.OnShown(a);
        }

        /// <inheritdoc/>
        protected override void OnFormClosed(FormClosedEventArgs a)
        {
            // internal form OnClose event handler support
            if (((((zmNR as DRAROVEL_PvlForm).GenericFormInstance as DRAROVEL_PvlForm)
                    .OnClose
                )
                is null
                )
                == (false)
            )
            {
                ((zmNR as DRAROVEL_PvlForm).GenericFormInstance as DRAROVEL_PvlForm).OnClose.Invoke(this);
            }

            // The OnClose handler runs before the base OnFormClosed, so it runs before any
            // FormClosed event subscribers.
            base.OnFormClosed(a);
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
        public FormWindow(
            DRAROVEL_PvlGenericFormAbstract _parent
            , DRAROVEL_PvlGenericFormAbstract _self
            , Control _owner
        ) : this(_parent, _self, _owner, false)
        {
            // The chained four-argument constructor has already run these same two calls, so here
            // they run a second time.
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
        public FormWindow(
            DRAROVEL_PvlGenericFormAbstract _parent
            , DRAROVEL_PvlGenericFormAbstract _self
            , Control _owner
            , bool _sizeable
        )
        {
            // These two calls run before any field is assigned.
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.VT0LXwSZPKJ6joXXZh();
            wdr.Amo9();

            // _sizeable is not read here; InitForm decides the border style on its own.
            HmNb = _owner;
            zmNR = _parent;

            // Registers this window as the wrapper's Content, which later code reads through the
            // wrapper, for example to build the PVL context.
            _parent.Content = this;
        }

        /// <summary>
        ///   Initialize the form.
        /// </summary>
        /// <param name="_centerToParent">
        ///   True if form should be centered to Parent
        /// </param>
        public void InitForm(bool _centerToParent)
        {
            // Must be called after construction, because it reads HmNb to centre the window.
            FormWindow f = this;
            // A new form starts with no redraw lock held.
            XmNP = 0;

            // Layout is suspended while size and style are set, so all of it is applied in one
            // pass at ResumeLayout.
            f.SuspendLayout();

            f.Left = 0;

            f.Top = 0;

            f.Size = new Size(320, 240);

            this.DoubleBuffered = true;

            ((Control)this).ForeColor = SystemColors.WindowText;

            // KeyPreview lets the form see key presses before the focused child control does.
            f.KeyPreview = true;
            // When centring on the owner, the position is worked out here and StartPosition is set
            // to Manual so Windows Forms does not move the window again.
            if (_centerToParent)
            {
                var g = HmNb
                    ;

                f
                    .FormBorderStyle = FormBorderStyle.Sizable;

                f
                    .StartPosition = FormStartPosition.Manual;

                // With no owner control the Manual start position keeps the Left/Top of 0, 0 set
                // above.
                if (
                    ((g)
                    == (null))
                    == (false)
                )
                {
                    // Centre on the owner: for an owner at X 100 and 800 wide, and this form 320
                    // wide, X = 100 + (800 - 320) / 2 = 340.
                    f.Location = new Point(
                        (int)(
                        LorlaRel.RTL.__Global.RoundS(
                            g.Location.X + (g.Width - f.Width) / 2.0))
                        , (int)(
                        LorlaRel.RTL.__Global.RoundS(
                            g.Location.Y + (g.Height - f.Height) / 2.0)));
                }
            }
            else
            {
                // Without centring the choice is left to Windows Forms, which centres on the
                // parent, and the border is a fixed dialog border.
                f
                    .StartPosition = FormStartPosition.CenterParent;

                f
                    .FormBorderStyle = FormBorderStyle.FixedDialog;
            }

            f.MaximizeBox = false;

            f.MinimizeBox = false;

            f.ShowInTaskbar = false;

            f.Icon = null;

            // Layout direction follows the library-wide right-to-left setting, not the system
            // locale.
            if (
                ((LorlaRel.RENNORIX.__Global._rsbidi())
                == (true)
                )
                == (true)
            )
            {
                ((Control)this).RightToLeft = RightToLeft.Yes;
            }
            else
            {
                ((Control)this).RightToLeft = RightToLeft.No;
            }

            // false: the layout is not forced now; it happens later when the form is shown.
            f.ResumeLayout(false);

            // A graphics object is created only to read the screen density; it is released at
            // once.
            Graphics _g = f.CreateGraphics();
            // The horizontal DPI is parsed from its text form, so a fractional DpiX value would
            // make int.Parse throw.
            CmNu = int.Parse(_g.DpiX.ToString());
            _g.Dispose();
            // Scale factor relative to 96 PPI: 120 PPI gives 1.25, 144 gives 1.5.
            smN4 = (float)(CmNu / 96.0);

            // Set last, so smNv is true only after the whole setup has completed.
            smNv = true;
        }

        /// <summary>
        ///   The meta class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        /// <summary>
        ///   The meta class instances.
        /// </summary>
        public class MetaClass
        {
            /// <summary>
            /// One shared instance per type, created by the static constructor.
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
                Instance = new FormWindow.MetaClass();
            }

            /// <inheritdoc/>
            [EditorBrowsable(EditorBrowsableState.Never)]
            public virtual Type ActualType()
            {
                return typeof(FormWindow);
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
                // Lets a MetaClass be used wherever a Type is expected, giving the window type it
                // creates.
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
                // The three-argument form goes through the constructor that passes _sizeable as
                // false.
                return new global::Internal.FormWindow(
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
                return new global::Internal.FormWindow(
                    _parent
                    , _self
                    , _owner
                    , _sizeable
                );
            }
        }
    }
}
