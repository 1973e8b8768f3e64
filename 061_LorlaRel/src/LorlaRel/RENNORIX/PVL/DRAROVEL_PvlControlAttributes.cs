/*
 * Wraps a platform attribute-table control behind IGIS_PvlControlAttributes and forwards every
 * setting and action to the object that doCreate obtains under the name "Attributes".
 * PlatformControl casts oPlatform to the interface. Each getter/setter pair is a protected
 * internal method that its explicit interface member calls, so outside code reaches the settings
 * only through the interface. Unlike the 3D control, this class has no public properties; only its
 * action methods, such as Clear, ShowShape and SaveChanges, are public. The nested MetaClass
 * singleton reports the type and creates instances.
 */
using System;
using System.Windows.Forms;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.PVL
{
	/// <summary>
	/// Class for attribute table control.
	/// </summary>
	public class DRAROVEL_PvlControlAttributes : DRAROVEL_PvlControl, IGIS_PvlControlAttributes
	{
		/// <inheritdoc/>
		protected internal override void doCreate(DRAROVEL_PvlContext _context)
		{
			// "Attributes" is registered in __Global's static constructor with the WinForms
			// attributes class. All members below read oPlatform, so they depend on this having
			// run first.
			oPlatform = _context.Platform.CreateObject(this, "Attributes");
		}

		/// <inheritdoc/>
		protected internal override void initControl()
		{
			base.initControl();
		}

		internal IGIS_PvlControlAttributes fget_PlatformControl()
		{
			// The cast throws InvalidCastException if the platform object lacks
			// IGIS_PvlControlAttributes. A null oPlatform passes through and fails at the first
			// forwarded call.
			return (IGIS_PvlControlAttributes)oPlatform;
		}

		/// <summary>
		/// The new modifier hides the base PlatformControl only for references typed as this class.
		/// </summary>
		internal new IGIS_PvlControlAttributes PlatformControl
		{
			get
			{
				return fget_PlatformControl();
			}
		}

		protected internal float fget_FieldNameColumnWidth(
		)
		{
			// The value is read from the platform control on each call; this class holds no copy
			// of any setting.
			float result = PlatformControl.fget_FieldNameColumnWidth();

			return result;
		}

		/// <summary>
		/// Explicit interface members call the protected internal methods rather than the platform
		/// directly, so both routes share one forwarding point.
		/// </summary>
		float IGIS_PvlControlAttributes.fget_FieldNameColumnWidth(
		)
		{
			return fget_FieldNameColumnWidth();
		}

		protected internal void fset_FieldNameColumnWidth(
			float   _value
		)
		{
			PlatformControl.fset_FieldNameColumnWidth(_value);
		}

		void IGIS_PvlControlAttributes.fset_FieldNameColumnWidth(
			float   _value
		)
		{
			fset_FieldNameColumnWidth(_value);
		}

		protected internal DRAROVEL_PvlAttibutesLayoutType fget_LayoutType(
		)
		{
			DRAROVEL_PvlAttibutesLayoutType result = PlatformControl.fget_LayoutType();

			return result;
		}

		DRAROVEL_PvlAttibutesLayoutType IGIS_PvlControlAttributes.fget_LayoutType(
		)
		{
			return fget_LayoutType();
		}

		protected internal void fset_LayoutType(
			DRAROVEL_PvlAttibutesLayoutType   _value
		)
		{
			PlatformControl.fset_LayoutType(_value);
		}

		void IGIS_PvlControlAttributes.fset_LayoutType(
			DRAROVEL_PvlAttibutesLayoutType   _value
		)
		{
			fset_LayoutType(_value);
		}

		protected internal bool fget_RightToLeft(
		)
		{
			bool result = PlatformControl.fget_RightToLeft();

			return result;
		}

		bool IGIS_PvlControlAttributes.fget_RightToLeft(
		)
		{
			return fget_RightToLeft();
		}

		protected internal void fset_RightToLeft(
			bool   _value
		)
		{
			PlatformControl.fset_RightToLeft(_value);
		}

		void IGIS_PvlControlAttributes.fset_RightToLeft(
			bool   _value
		)
		{
			fset_RightToLeft(_value);
		}

		protected internal bool fget_RightToLeftFromTranslation(
		)
		{
			bool result = PlatformControl.fget_RightToLeftFromTranslation();

			return result;
		}

		bool IGIS_PvlControlAttributes.fget_RightToLeftFromTranslation(
		)
		{
			return fget_RightToLeftFromTranslation();
		}

		protected internal void fset_RightToLeftFromTranslation(
			bool   _value
		)
		{
			PlatformControl.fset_RightToLeftFromTranslation(_value);
		}

		void IGIS_PvlControlAttributes.fset_RightToLeftFromTranslation(
			bool   _value
		)
		{
			fset_RightToLeftFromTranslation(_value);
		}

		protected internal bool fget_ReadOnly(
		)
		{
			bool result = PlatformControl.fget_ReadOnly();

			return result;
		}

		bool IGIS_PvlControlAttributes.fget_ReadOnly(
		)
		{
			return fget_ReadOnly();
		}

		protected internal void fset_ReadOnly(
			bool   _value
		)
		{
			PlatformControl.fset_ReadOnly(_value);
		}

		void IGIS_PvlControlAttributes.fset_ReadOnly(
			bool   _value
		)
		{
			fset_ReadOnly(_value);
		}

		protected internal bool fget_ShowBtnCancel(
		)
		{
			bool result = PlatformControl.fget_ShowBtnCancel();

			return result;
		}

		bool IGIS_PvlControlAttributes.fget_ShowBtnCancel(
		)
		{
			return fget_ShowBtnCancel();
		}

		protected internal void fset_ShowBtnCancel(
			bool   _value
		)
		{
			PlatformControl.fset_ShowBtnCancel(_value);
		}

		void IGIS_PvlControlAttributes.fset_ShowBtnCancel(
			bool   _value
		)
		{
			fset_ShowBtnCancel(_value);
		}

		protected internal bool fget_ShowBtnOk(
		)
		{
			bool result = PlatformControl.fget_ShowBtnOk();

			return result;
		}

		bool IGIS_PvlControlAttributes.fget_ShowBtnOk(
		)
		{
			return fget_ShowBtnOk();
		}

		protected internal void fset_ShowBtnOk(
			bool   _value
		)
		{
			PlatformControl.fset_ShowBtnOk(_value);
		}

		void IGIS_PvlControlAttributes.fset_ShowBtnOk(
			bool   _value
		)
		{
			fset_ShowBtnOk(_value);
		}

		protected internal DRAROVEL_CSUnits fget_Units(
		)
		{
			// Units and UnitsEPSG are forwarded as separate settings; this class does no
			// conversion between them.
			DRAROVEL_CSUnits result = PlatformControl.fget_Units();

			return result;
		}

		DRAROVEL_CSUnits IGIS_PvlControlAttributes.fget_Units(
		)
		{
			return fget_Units();
		}

		protected internal void fset_Units(
			DRAROVEL_CSUnits   _value
		)
		{
			PlatformControl.fset_Units(_value);
		}

		void IGIS_PvlControlAttributes.fset_Units(
			DRAROVEL_CSUnits   _value
		)
		{
			fset_Units(_value);
		}

		protected internal int fget_UnitsEPSG(
		)
		{
			int result = PlatformControl.fget_UnitsEPSG();

			return result;
		}

		int IGIS_PvlControlAttributes.fget_UnitsEPSG(
		)
		{
			return fget_UnitsEPSG();
		}

		protected internal void fset_UnitsEPSG(
			int   _value
		)
		{
			PlatformControl.fset_UnitsEPSG(_value);
		}

		void IGIS_PvlControlAttributes.fset_UnitsEPSG(
			int   _value
		)
		{
			fset_UnitsEPSG(_value);
		}

		protected internal DRAROVEL_Font fget_Font(
		)
		{
			DRAROVEL_Font result = PlatformControl.fget_Font();

			return result;
		}

		DRAROVEL_Font IGIS_PvlControlAttributes.fget_Font(
		)
		{
			return fget_Font();
		}

		protected internal void fset_Font(
			DRAROVEL_Font   _value
		)
		{
			PlatformControl.fset_Font(_value);
		}

		void IGIS_PvlControlAttributes.fset_Font(
			DRAROVEL_Font   _value
		)
		{
			fset_Font(_value);
		}

		/// <inheritdoc/>
		public void Clear()
		{
			// Public actions forward unchanged and return nothing, so no outcome reaches the
			// caller from this class.
			PlatformControl.Clear();
		}

		/// <inheritdoc/>
		public void Invalidate()
		{
			PlatformControl.Invalidate();
		}

		/// <inheritdoc/>
		public void NewShape( DRAROVEL_Shape _shape
		)
		{
			PlatformControl.NewShape(_shape);
		}

		/// <inheritdoc/>
		public void ShowShape( DRAROVEL_Shape _shape
		)
		{
			PlatformControl.ShowShape(_shape);
		}

		/// <inheritdoc/>
		public void ShowSelected( DRAROVEL_LayerVector _layer
		)
		{
			PlatformControl.ShowSelected(_layer);
		}

		/// <inheritdoc/>
		public void CancelChanges()
		{
			PlatformControl.CancelChanges();
		}

		/// <inheritdoc/>
		public bool SaveChanges()
		{
			// The bool comes straight from the platform control. This is the only action here that
			// returns a result.
			bool result = PlatformControl.SaveChanges();

			return result;
		}

		/// <summary>
		/// Unlike the public actions this one is protected internal, so outside code reaches it
		/// only through the interface.
		/// </summary>
		protected internal void CopyToClipboard()
		{
			PlatformControl.CopyToClipboard();
		}

		void IGIS_PvlControlAttributes.CopyToClipboard()
		{
			CopyToClipboard();
		}

		/// <summary>
		/// The two explicit members below send both IGIS_PvlControlAttributes and IGIS_Subscribe
		/// callers to this one method, so events arrive the same way whichever interface is used.
		/// </summary>
		protected internal void SubscribedEvent(
			System.Object   _sender,
			int             _event,
			System.Object   _context
		)
		{
			PlatformControl.SubscribedEvent(_sender, _event, _context);
		}

		void IGIS_PvlControlAttributes.SubscribedEvent(
			System.Object   _sender,
			int             _event,
			System.Object   _context
		)
		{
			SubscribedEvent(_sender, _event, _context);
		}
		
		void IGIS_Subscribe.SubscribedEvent(
			System.Object   _sender,
			int             _event,
			System.Object   _context
		)
		{
			SubscribedEvent(_sender, _event, _context);
		}

		/// <summary>
		/// Creates an instance of DRAROVEL_PvlControlAttributes
		/// </summary>
		/// <param name="_context">
		/// PVL context object
		/// </param>
		public DRAROVEL_PvlControlAttributes( DRAROVEL_PvlContext _context ) : base( _context )
		{
		}

		public override DRAROVEL_PvlControl.MetaClass GetMetaClass()
		{
			// Returns the shared singleton, typed as the base MetaClass.
			return DRAROVEL_PvlControlAttributes.MetaClass.Instance;
		}

		public new class MetaClass : DRAROVEL_PvlControl.MetaClass
		{
			/// <summary>
			/// Static "constructor".
			/// </summary>
			public static readonly DRAROVEL_PvlControlAttributes.MetaClass Instance
				= new DRAROVEL_PvlControlAttributes.MetaClass();

			protected internal MetaClass()
			{ }

			public override Type ActualType()
			{
				return typeof(DRAROVEL_PvlControlAttributes);
			}

			/// <summary>
			/// Creates a new control for the given context on each call.
			/// </summary>
			public Object @new(
				DRAROVEL_PvlContext _context
			)
			{
				return new DRAROVEL_PvlControlAttributes( _context );
			}
		}
	}
}
