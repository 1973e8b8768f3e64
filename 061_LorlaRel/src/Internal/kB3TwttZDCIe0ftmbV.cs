/*
 * Supplies the WinForms pieces behind a modal wizard and two drawing controls. PvlWizardForm is
 * linked to its toolkit form in the constructor, then configured and DPI-measured in InitForm
 * before the wizard's setup hooks run. It maps Escape, Return and F1 to the cancel, OK and help
 * buttons, and brackets DPI changes with a counted redraw lock. PvlImageControl paints a bitmap at
 * natural size or fitted and centred, unless a PaintHandler takes over. PvlColorPanel paints a
 * colour swatch with an optional one-shot skip.
 */
using System;

using System.Windows.Forms;
using System.Drawing;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.PVL;

namespace Internal
{
	/// <summary>
	/// Win32 window adapter for a modal wizard; the owning toolkit form must be a
	/// DRAROVEL_PvlModalWizard for InitForm and OnShown to run its setup hooks.
	/// </summary>
	internal class PvlWizardForm : PvlFormBase
	{
		public PvlWizardForm(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGenericFormAbstract parentForm, LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGenericFormAbstract selfForm, System.Windows.Forms.Control owner ) : this( parentForm, selfForm, owner, false) { }

		/// <summary>
		/// Links both ways: this form keeps parentForm and becomes its Content. Window setup is
		/// left to InitForm.
		/// </summary>
		public PvlWizardForm(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGenericFormAbstract parentForm, LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGenericFormAbstract selfForm, System.Windows.Forms.Control owner, bool sizeable) : base()
		{
			ownerControl = owner;
			pvlForm = parentForm ;
			parentForm.Content = this;
		}

		/// <summary>
		/// Layout is suspended while the window properties are set, then resumed before DPI is
		/// measured from the form's own Graphics. ppiFix is the ratio to 96, so 144 dpi gives 1.5.
		/// The wizard hooks run after that, in the order form, buttons, placement, controls, and
		/// initialized is set only once all of them return.
		/// </summary>
		public void InitForm(bool sizeable)
		{
			PvlWizardForm form = this;
			redrawLockCount = 0 ;
			form.SuspendLayout();
			form.Left = 0 ;
			form.Top = 0 ;
			form.Size = new System.Drawing.Size(320,240);
			this.DoubleBuffered = true;
			this.ForeColor = System.Drawing.SystemColors.WindowText;
			form.KeyPreview = true;
			form.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			if( sizeable) {
				form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			} else {
				form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			}
			form.MaximizeBox = false;
			form.MinimizeBox = false;
			form.ShowInTaskbar = false;
			form.Icon = null;
			// Reading direction comes from the toolkit's global _rsbidi flag.
			if( LorlaRel.RENNORIX.__Global._rsbidi() ) {
				this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			} else {
				this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			}
			form.ResumeLayout(false);			
			System.Drawing.Graphics graphics = form.CreateGraphics();
			ppi = int.Parse(graphics.DpiX.ToString());
			graphics.Dispose();
			ppiFix = (float)(ppi / 96.0);
			(((object)pvlForm as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalWizard)).DoInitForm();
			(((object)pvlForm as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalWizard)).doInitButtons();
			(((object)pvlForm as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalWizard)).doPlaceButtons();
			(((object)pvlForm as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalWizard)).DoInitControls();
			initialized = true ;
		}

		/// <summary>
		/// The base handler runs first. Because InitForm sets KeyPreview, keys reach this handler
		/// before the focused child control.
		/// </summary>
		protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if( e.KeyCode == System.Windows.Forms.Keys.Escape)
			{
				// Escape with an open combo list is left alone, so closing the list does not also
				// cancel the wizard.
				if( (this.ActiveControl as System.Windows.Forms.ComboBox)?.DroppedDown == true )
				{
					return;
				}
				(pvlForm as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlInternalFormAbstract).btnCancel.OnClick.Invoke(this);
			}
			else if( e.KeyCode == System.Windows.Forms.Keys.Return )
			{
				// Return inside a multiline text box stays a line break instead of pressing OK.
				if( (this.ActiveControl as System.Windows.Forms.TextBox)?.Multiline == true )
				{
					return ;
				}
				(pvlForm as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlInternalFormAbstract).btnOK.OnClick.Invoke(this);
			}
			else if( e.KeyCode == System.Windows.Forms.Keys.F1 )
			{
				(pvlForm as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlInternalFormAbstract).btnHelp.OnClick.Invoke(this);
			}
		}

		/// <summary>
		/// Once the window is shown, doShowForm runs and the buttons are placed a second time after
		/// the placement done in InitForm.
		/// </summary>
		protected override void OnShown(System.EventArgs e)
		{
			base.OnShown(e);
			((object)pvlForm as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalWizard).doShowForm();
			((object)pvlForm as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalWizard).doPlaceButtons();
		}

		public virtual MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}

        /// <summary>
        /// ppi takes the new value before the BeforeDpiChange hook runs, and the redraw lock is
        /// taken after it. DoAfterDpiChange reverses the order, releasing the lock before
        /// AfterDpiChange.
        /// </summary>
        internal void DoBeforeDpiChange(object sender, int oldDpi, int newDpi)
        {
            PvlWizardForm form = this;
            ppi = newDpi;
            BeforeDpiChange();
            form.LockRedraw();
        }

        /// <summary>
        /// Counted lock: only the first lock on a visible form sends message 0x0a + 1 with 0 to the
        /// handle, and later calls just raise the count. On a hidden form the call does nothing and
        /// the count is unchanged.
        /// </summary>
        internal void LockRedraw()
        {
            PvlWizardForm form = this;
            if (!(form.Visible))
            {
                return;
            }
            if (redrawLockCount == 0)
            {
                LorlaRel.RTL.__Global.SendMessage(form.Handle, 0x0a + 1, 0, 0);
            }
            redrawLockCount++;
        }

        internal void DoAfterDpiChange(object sender, int oldDpi, int newDpi)
        {
            PvlWizardForm form = this;
            form.UnlockRedraw();
            AfterDpiChange();
        }

        /// <summary>
        /// Each call lowers the count, and nothing happens while it stays above zero. At zero or
        /// below, the message is sent with 1, the form repaints and the count resets to 0. Example:
        /// two locks give 2, the first unlock leaves 1 and returns, and the second reaches 0 and
        /// repaints. An unlock with no lock goes to -1, still repaints and resets to 0.
        /// </summary>
        internal void UnlockRedraw()
        {
            PvlWizardForm form = this;
            if (!(form.Visible))
            {
                return;
            }
            redrawLockCount--;
            if (redrawLockCount > 0)
            {
                return;
            }
            LorlaRel.RTL.__Global.SendMessage(form.Handle, 0x0a + 1, 1, 0);
            this.Refresh();
            redrawLockCount = 0;
        }

        /// <summary>
        /// Empty hooks for subclasses, called from DoBeforeDpiChange and DoAfterDpiChange.
        /// </summary>
        protected internal virtual void BeforeDpiChange()
        {
        }

        protected internal virtual void AfterDpiChange()
        {
        }

		/// <summary>
		/// Metaclass singleton that reports PvlWizardForm as its type, converts implicitly to
		/// System.Type and builds instances through either constructor.
		/// </summary>
		public class MetaClass
		{
			public static readonly MetaClass Instance = new MetaClass() ;

			protected internal MetaClass()
			{
			}
			
			public virtual System.Type ActualType()
			{
				return typeof(PvlWizardForm) ;
			}
			public static implicit operator System.Type(MetaClass aInst)
			{
				return (aInst as MetaClass).ActualType() ;
			}
			
			public object @new(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGenericFormAbstract _parent, LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGenericFormAbstract _self, System.Windows.Forms.Control _owner)
			{
				return new PvlWizardForm(_parent, _self, _owner);
			}

			public virtual object @new(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGenericFormAbstract _parent, LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGenericFormAbstract _self, System.Windows.Forms.Control _owner, bool _sizeable)
			{
				return new PvlWizardForm(_parent, _self, _owner, _sizeable);
			}
			
		}
	}
	
	internal class PvlImageControl : System.Windows.Forms.Control
	{

		public PvlImageControl(System.Windows.Forms.Control parent, string text, int left, int top, int width, int height) : base(parent, text, left, top, width, height)
		{
		}
		public PvlImageControl(System.Windows.Forms.Control parent, string text) : base(parent, text)
		{
		}

		public PvlImageControl(string text, int left, int top, int width, int height) : base(text, left, top, width, height)
		{
		}

		public PvlImageControl(string text) : base(text)
		{
		}

		public PvlImageControl() : base()
		{
			{
				DoubleBuffered = true;
			}
		}

		/// <summary>
		/// A non-null PaintHandler replaces all painting, including the base paint. Otherwise, with
		/// no Picture, only the base paint runs.
		/// </summary>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			PvlImageControl control = this;
			{
				if ((PaintHandler != null))
				{
					PaintHandler.Invoke(e);
				}
				else
				{
					base.OnPaint(e);
					if ((Picture != null))
					{
						System.Drawing.Brush brush = new System.Drawing.SolidBrush(BackColor);
						int imageWidth = Picture.Width;
						int imageHeight = Picture.Height;
						// Proportional mode keeps an image that fits at its natural size;
						// otherwise it scales by the larger overflow ratio, then centres the
						// result. Example: 400x200 in a 200x200 control gives ratios 2 and 1, so
						// it draws 200 wide and RoundS(200/400*200)=100 high, at (0, 50).
						if (Proportional)
						{
							int drawWidth;
							int drawHeight;
							if (imageWidth <= control.Width && imageHeight <= control.Height)
							{
								drawWidth = imageWidth;
								drawHeight = imageHeight;
							}
							else if (((double)(imageWidth) / (double)control.Width) > ((double)(imageHeight) / (double)control.Height))
							{
								drawWidth = control.Width;
								drawHeight = (int)(LorlaRel.RTL.__Global.RoundS((double)control.Width / (double)imageWidth * imageHeight));
							}
							else
							{
								drawWidth = (int)LorlaRel.RTL.__Global.RoundS((double)control.Height / (double)imageHeight * imageWidth);
								drawHeight = control.Height;
							}
							e.Graphics.FillRectangle(brush, 0, 0, control.Width, control.Height);
							e.Graphics.DrawImage(Picture, (int)(((double)(control.Width - drawWidth)) / 2.0), (int)((double)((control.Height - drawHeight)) / 2.0), drawWidth, drawHeight);
						}
						else
						{
							// Without Proportional, the image is drawn at the origin at natural
							// size over a BackColor fill of the image area only. Any part beyond
							// the control is clipped.
							e.Graphics.FillRectangle(brush, 0, 0, imageWidth, imageHeight);
							e.Graphics.DrawImage(Picture, 0, 0, imageWidth, imageHeight);
						}
					}
				}
			}
		}

		public System.Drawing.Bitmap Picture;
		public bool Proportional;
		public LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent PaintHandler;
	}

    internal class PvlColorPanel : System.Windows.Forms.Panel
    {
        public PvlColorPanel()
        {
            DoubleBuffered = true;
        }

        /// <summary>
        /// A set skipPaint suppresses one paint only when panelColor is None, and the flag is then
        /// cleared. With any other colour the flag stays set and painting goes ahead.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            PvlColorPanel panel = this;
            if (((skipPaint) && (panelColor == LorlaRel.RENNORIX.DRAROVEL_Color.None)))
            {
                skipPaint = false;
                return;
            }
            // None draws the control's BackColor, converted with GISColor, with no border. A real
            // colour is drawn with drawMode and the enabled state, then framed by a 1-pixel grey
            // border inset to Width-1 and Height-1 so it stays inside the client area.
            if (panelColor == LorlaRel.RENNORIX.DRAROVEL_Color.None)
            {
                LorlaRel.RENNORIX.WinForms.__Global.draw_color(e.Graphics, LorlaRel.RTL.__Global.GISColor(BackColor), LorlaRel.RTL.__Global.Rect(0, 0, panel.Width, panel.Height), drawMode, panel.Enabled);
            }
            else
            {
                LorlaRel.RENNORIX.WinForms.__Global.draw_color(e.Graphics, panelColor, LorlaRel.RTL.__Global.Rect(0, 0, panel.Width, panel.Height), drawMode, panel.Enabled);
                e.Graphics.DrawRectangle(new System.Drawing.Pen(System.Drawing.Color.FromArgb(100, 100, 100)), 0, 0, panel.Width - 1, panel.Height - 1);
            }
        }

        public virtual MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        public class MetaClass
        {
            public static readonly MetaClass Instance = new MetaClass();

            protected internal MetaClass()
            {
            }

            public virtual System.Type ActualType()
            {
                return typeof(PvlColorPanel);
            }
            public static implicit operator System.Type(MetaClass aInst)
            {
                return (aInst as MetaClass).ActualType();
            }

            public virtual object @new()
            {
                return new PvlColorPanel();
            }

        }

        internal int drawMode;
        internal LorlaRel.RENNORIX.DRAROVEL_Color panelColor;
        internal bool skipPaint;

    }
}
