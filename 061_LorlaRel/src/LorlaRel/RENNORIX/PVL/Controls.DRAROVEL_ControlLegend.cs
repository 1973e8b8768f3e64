/*
 * Defines a base panel for pages of a legend form, holding references to the form and its MVC
 * object, which the constructor receives and stores. Subclasses override the virtual hooks for
 * loading data, saving data and preview, and HasPreview reports false unless fget_HasPreview is
 * overridden. A counter lets callers suspend updates in nested pairs. Place sets the panel's size
 * and position relative to sibling controls, with mirrored rules for right-to-left layouts. A
 * singleton MetaClass reports the type and builds new instances.
 */
using System;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using io = System.IO;
using ttkpl = LorlaRel.RENNORIX.PVL;

namespace LorlaRel.RENNORIX.PVL
{
	public class T_Panel : DRAROVEL_PvlPanel
	{
		#region Public

		/// <summary>
		/// Routed through the virtual getter so a subclass decides whether the panel shows a
		/// preview.
		/// </summary>
		public bool HasPreview { get { return fget_HasPreview(); } }
		#endregion

		#region Protected

		protected internal DRAROVEL_ControlLegendFormMVC oMVC;
		protected internal DRAROVEL_ControlLegendForm oForm;

		protected internal virtual void initData()
		{
		}

		protected internal virtual void saveData()
		{
		}

		protected internal virtual void PreparePreview(IGIS_Viewer _viewer)
		{
		}

		protected internal virtual void UpdatePreview()
		{
			T_Panel this_ = this;
			// The preview timer is stopped before the empty check, so an empty preview leaves it
			// stopped until a layer is present.
			this_.oForm.tmrLegendFormPreview.Enabled = false;

			if (this_.oForm.previewLayer.IsEmpty)
				return;

			this_.oForm.tmrLegendFormPreview.Enabled = true;
		}

		protected internal virtual System.Boolean fget_HasPreview()
		{
			bool result = default(bool);
			result = false;
			return result;
		}
		#endregion

		#region Private

		/// <summary>
		/// Number of lockUpdates calls not yet matched by unlockUpdates; updates count as blocked
		/// while it is above zero.
		/// </summary>
		internal int iLocks = 0;
		#endregion

		#region Internal

		protected internal void lockUpdates()
		{
			T_Panel this_ = this;
			this_.iLocks++;
		}

		protected internal void unlockUpdates()
		{
			T_Panel this_ = this;
			this_.iLocks--;
			// Clamping stops an extra unlock from leaving the count negative, which would make a
			// later lock fail to block.
			if (this_.iLocks < 0)
				this_.iLocks = 0;
		}

		protected internal bool blockedUpdates()
		{
			bool result = default(bool);
			T_Panel this_ = this;
			result = this_.iLocks > 0;
			return result;
		}

		protected internal void customComboBoxHeight(DRAROVEL_PvlCustomComboBox _combo)
		{
			T_Panel this_ = this;
			// Rescales from the combo's current height, so each call compounds: 20 * 1.25 * PPIFix
			// 1.5 = 37.5, floored to 37.
			_combo.Height = System.Convert.ToInt32(LorlaRel.RTL.__Global.FloorS(_combo.Height * 1.25 * this_.Context.PPIFix));
		}

		protected internal void rampComboBoxHeight(DRAROVEL_PvlColorRampComboBox _combo)
		{
			// Same 1.25 growth as customComboBoxHeight but without the PPI factor.
			_combo.Height = System.Convert.ToInt32(LorlaRel.RTL.__Global.FloorS(_combo.Height * 1.25));
		}

		internal protected override void doCreate(DRAROVEL_PvlContext _context)
		{
			T_Panel this_ = this;
			// The base creation runs first, then the context scale is set from the form's last PPI
			// factor.
			base.doCreate(_context);
			this_.Context.InternalScale = this_.oForm.fLastPPIFix;
			this_.Scrollable = false;
		}
		#endregion

		#region Constructor

		public T_Panel(DRAROVEL_PvlContext _context, DRAROVEL_ControlLegendFormMVC _mvc, DRAROVEL_ControlLegendForm _form) : base(_context)
		{
			oMVC = _mvc;
			oForm = _form;
		}
		#endregion

		#region Place

		public override void Place(int _width, int _height, DRAROVEL_PvlControl _xsibling, int _xdistance, DRAROVEL_PvlControl _ysibling, int _ydistance)
		{
			T_Panel this_ = this;
			this_.Context.Refresh();

			if (_width > 0)
				this_.Width = _width;

			if (_height > 0)
				this_.Height = _height;

			// A distance of -1 centres the panel vertically on the sibling: sibling Top 10 and
			// Height 20 with panel Height 30 give Top 10 - 5 = 5.
			if (_ydistance == -1)
				this_.Top = _ysibling.Top - (this_.Height - _ysibling.Height) / 2;
			else
			{
				if (_ysibling != null)
					this_.Top = _ysibling.Top + _ysibling.Height + _ydistance;
				else
					this_.Top = _ydistance;
			}

			// A zero distance overrides the position set above, stacking the panel VSpace below a
			// visible sibling or at a hidden sibling's top.
			if (_ysibling != null && _ydistance == 0)
			{
				if (_ysibling.Visible)
					this_.Top = _ysibling.Top + _ysibling.Height + this_.Context.VSpace;
				else
					this_.Top = _ysibling.Top;
			}

			if (!this_.Context.RightToLeft)
			{
				// A negative distance anchors the right edge: with ClientWidth 300, Width 100,
				// distance -10 and no sibling, Left is 190.
				if (_xdistance < 0)
				{
					if (_xsibling != null)
						this_.Left = _xsibling.Left - this_.Width + _xdistance;
					else
						this_.Left = this_.Context.ClientWidth() - this_.Width + _xdistance;
				}
				else
				{
					if (_xsibling != null)
						this_.Left = _xsibling.Left + _xsibling.Width + _xdistance;
					else
						this_.Left = _xdistance;

					// A negative width stretches to the client edge less that margin: Left 20 and
					// width -15 with ClientWidth 300 give Width 265.
					if (_width < 0)
						this_.Width = this_.Context.ClientWidth() - this_.Left + _width;
				}
			}
			else if (_xdistance < 0)
			{
				if (_xsibling != null)
					this_.Left = _xsibling.Left + _xsibling.Width - _xdistance;
				else
					this_.Left = -_xdistance;
			}
			else if (_xsibling != null)
			{
				// In right-to-left layouts a negative width becomes the left margin and the panel
				// fills the space up to the sibling.
				if (_width < 0)
				{
					this_.Left = -_width;
					this_.Width = _xsibling.Left - this_.Left - _xdistance;
				}
				else
					this_.Left = _xsibling.Left - this_.Width - _xdistance;
			}
			else if (_width < 0)
			{
				this_.Left = -_width;
				this_.Width = this_.Context.ClientWidth() - this_.Left - _xdistance;
			}
			else
				this_.Left = this_.Context.ClientWidth() - this_.Width - _xdistance;
		}
		#endregion

		#region GetMetaClass

		public override DRAROVEL_PvlControl.MetaClass GetMetaClass()
		{
			return T_Panel.MetaClass.Instance;
		}
		#endregion

		#region MetaClass for T_Panel

		public class MetaClass : DRAROVEL_PvlPanel.MetaClass
		{
			#region Instance Singleton

			public static readonly T_Panel.MetaClass Instance = new MetaClass();

			protected internal MetaClass() : base() {}
			#endregion

			#region ActualType

			public override Type ActualType()
			{
				return typeof(T_Panel);
			}
			#endregion

			#region Creators

			/// <summary>
			/// Takes the same arguments as the constructor, so the meta class can build panels
			/// without naming the type.
			/// </summary>
			public object @new(DRAROVEL_PvlContext _context, DRAROVEL_ControlLegendFormMVC _mvc, DRAROVEL_ControlLegendForm _form)
			{
				return new T_Panel(_context, _mvc, _form);
			}
			#endregion
		}
		#endregion
	}
}
