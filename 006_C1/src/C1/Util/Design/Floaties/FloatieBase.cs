using System;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Util.Design.Floaties
{
	/// <summary>
	/// Base of the design-time floaties: a borderless tool window that is not activated, stands at its
	/// host's position, and asks its inheritor on each timer tick whether to show, hide or fade.
	/// </summary>
	abstract class FloatieBase : Form
	{
		private static FloatieBase s_tracking;

		private readonly IFloatieHost _owner;
		private readonly Timer _timer;
		private Form _shadow;
		private bool _inOwnerDropDown;

		protected FloatieBase(IFloatieHost owner)
		{
			_owner = owner;
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			AutoScaleMode = AutoScaleMode.None;
			_timer = new Timer();
			_timer.Interval = 50;
			_timer.Tick += new EventHandler(_timer_Tick);
		}

		/// <summary>
		/// Called by the inheritors at the end of their constructors: the floatie starts following its host.
		/// </summary>
		protected void FloatieConstructed()
		{
			_timer.Start();
		}

		/// <summary>The host that owns the floatie.</summary>
		public IFloatieHost FloatieOwner
		{
			get { return _owner; }
		}

		/// <summary>The strip holding the floatie's buttons.</summary>
		public abstract NoActivateToolStrip ToolStrip { get; }

		/// <summary>The items of the floatie's strip.</summary>
		public ToolStripItemCollection Items
		{
			get { return ToolStrip.Items; }
		}

		/// <summary>True while a drop-down or floatie form opened from this floatie is shown.</summary>
		public bool InOwnerDropDown
		{
			get { return _inOwnerDropDown; }
			set { _inOwnerDropDown = value; }
		}

		/// <summary>The floatie the mouse is in (or whose drop-down is open), if any.</summary>
		protected static FloatieBase TrackingFloatie
		{
			get { return s_tracking; }
		}

		/// <summary>True while the cursor is on the floatie or one of its drop-downs is open.</summary>
		protected bool IsTracking
		{
			get { return Visible && (_inOwnerDropDown || Bounds.Contains(Cursor.Position)); }
		}

		protected virtual bool IsMain
		{
			get { return false; }
		}

		protected virtual bool HasShadow
		{
			get { return false; }
		}

		/// <summary>The parts of the floatie (client coordinates) that cast the shadow.</summary>
		protected abstract Rectangle[] GetRectangles();

		protected abstract void OnTimerTick();

		/// <summary>
		/// The floatie may show while its host's control is shown and selected in the designer.
		/// </summary>
		protected bool CanShow()
		{
			if (IsDisposed || _owner == null)
				return false;
			Control c = _owner.Control;
			Form f = _owner.OwnerForm;
			return c != null && c.Visible && f != null && f.Visible && _owner.ControlSelected;
		}

		protected override bool ShowWithoutActivation
		{
			get { return true; }
		}

		protected override CreateParams CreateParams
		{
			get
			{
				const int WS_EX_TOOLWINDOW = 0x80;
				const int WS_EX_NOACTIVATE = 0x08000000;
				CreateParams cp = base.CreateParams;
				cp.ExStyle |= WS_EX_TOOLWINDOW | WS_EX_NOACTIVATE;
				return cp;
			}
		}

		/// <summary>Called after the floatie was hidden.</summary>
		protected virtual void OnHidden()
		{
			HideShadow();
			_inOwnerDropDown = false;
			if (s_tracking == this)
				s_tracking = null;
			_owner.OnFloatieHidden();
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			if (Visible)
			{
				if (Owner == null && _owner.OwnerForm != null)
					Owner = _owner.OwnerForm;
				_owner.OnFloatieShowing();
				Location = _owner.Position;
			}
			base.OnVisibleChanged(e);
			if (!Visible)
				OnHidden();
		}

		/// <summary>Shows the shadow under the floatie's rectangles (when it has one now).</summary>
		protected void DrawShadow()
		{
			if (!Visible || !HasShadow)
			{
				HideShadow();
				return;
			}
			if (_shadow == null)
			{
				_shadow = new ShadowForm();
			}
			Region r = new Region();
			r.MakeEmpty();
			foreach (Rectangle rc in GetRectangles())
				r.Union(rc);
			_shadow.Bounds = new Rectangle(Left + ShadowOffset, Top + ShadowOffset, Width, Height);
			_shadow.Region = r;
			if (!_shadow.Visible)
			{
				_shadow.Owner = Owner;
				_shadow.Show();
			}
		}

		protected void HideShadow()
		{
			if (_shadow != null && _shadow.Visible)
				_shadow.Hide();
		}

		private const int ShadowOffset = 3;

		private void _timer_Tick(object sender, EventArgs e)
		{
			if (IsDisposed)
				return;
			if (Visible)
			{
				Point pt = _owner.Position;
				if (Location != pt)
				{
					Location = pt;
					DrawShadow();
				}
			}
			OnTimerTick();
			if (IsTracking)
				s_tracking = this;
			else if (s_tracking == this)
				s_tracking = null;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_timer.Dispose();
				if (_shadow != null)
				{
					_shadow.Dispose();
					_shadow = null;
				}
				if (s_tracking == this)
					s_tracking = null;
			}
			base.Dispose(disposing);
		}

		/// <summary>The half-transparent dark form that stands behind the floatie as its shadow.</summary>
		private class ShadowForm : Form
		{
			public ShadowForm()
			{
				FormBorderStyle = FormBorderStyle.None;
				ShowInTaskbar = false;
				StartPosition = FormStartPosition.Manual;
				BackColor = Color.Black;
				Opacity = 0.3;
			}

			protected override bool ShowWithoutActivation
			{
				get { return true; }
			}
		}
	}
}
