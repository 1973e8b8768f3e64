/*
 * Wraps a platform 3D viewer object behind the IGIS_PvlControl3D interface and forwards every
 * setting and call to it. doCreate asks the context's platform for an object named "Control3D" and
 * keeps it in oPlatform, and PlatformControl casts it back to the interface. A setting can be
 * reached through a public property where one exists, or through the explicit interface member.
 * Both routes call the same protected internal fget_/fset_ method, and only that method talks to
 * the platform object, so this class stores no values itself. The nested MetaClass singleton
 * reports the type and builds new instances.
 */
using System;
using System.Windows.Forms;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.PVL
{
	/// <summary>
	/// Class for 3D control.
	/// </summary>
	public class DRAROVEL_PvlControl3D : DRAROVEL_PvlControl, IGIS_PvlControl3D
	{
		/// <inheritdoc/>
		protected internal override void doCreate(DRAROVEL_PvlContext _context)
		{
			// The same name is registered in __Global's static constructor with the WinForms 3D
			// control class. Every accessor below reads oPlatform, so none of them works before
			// this has run.
			oPlatform = _context.Platform.CreateObject(this, "Control3D");
		}

		/// <inheritdoc/>
		protected internal override void initControl()
		{
			base.initControl();
		}

		internal IGIS_PvlControl3D fget_PlatformControl()
		{
			// This is a plain cast. A platform object that lacks IGIS_PvlControl3D throws
			// InvalidCastException, and a null oPlatform comes back as null and fails at the first
			// forwarded call.
			return (IGIS_PvlControl3D)oPlatform;
		}

		/// <summary>
		/// It is declared with new, so it hides the base property only for references typed as this
		/// class.
		/// </summary>
		internal new IGIS_PvlControl3D PlatformControl
		{
			get
			{
				return fget_PlatformControl();
			}
		}

		/// <inheritdoc/>
		protected internal void fset_GIS_Viewer(
			DRAROVEL_PvlViewerWnd   _value
		)
		{
			// Nothing is cached or checked here: the value goes straight to the platform control,
			// and the matching getter reads it back from there.
			PlatformControl.fset_GIS_Viewer(_value);
		}

		/// <summary>
		/// Explicit interface members call the protected internal methods, so interface callers and
		/// the public properties share one forwarding path, and a change in the protected method
		/// covers both.
		/// </summary>
		void IGIS_PvlControl3D.fset_GIS_Viewer(
			DRAROVEL_PvlViewerWnd   _value
		)
		{
			fset_GIS_Viewer(_value);
		}

		/// <inheritdoc/>
		protected internal DRAROVEL_PvlViewerWnd fget_GIS_Viewer(
		)
		{
			DRAROVEL_PvlViewerWnd result = PlatformControl.fget_GIS_Viewer();

			return result;
		}

		DRAROVEL_PvlViewerWnd IGIS_PvlControl3D.fget_GIS_Viewer(
		)
		{
			return fget_GIS_Viewer();
		}

		/// <inheritdoc/>
		protected internal void fset_AutosizeEx(
			bool   _value
		)
		{
			PlatformControl.fset_AutosizeEx(_value);
		}

		void IGIS_PvlControl3D.fset_AutosizeEx(
			bool   _value
		)
		{
			fset_AutosizeEx(_value);
		}

		/// <inheritdoc/>
		protected internal bool fget_AutosizeEx(
		)
		{
			bool result = PlatformControl.fget_AutosizeEx();

			return result;
		}

		bool IGIS_PvlControl3D.fget_AutosizeEx(
		)
		{
			return fget_AutosizeEx();
		}

		/// <inheritdoc/>
		protected internal void fset_Mode(
			DRAROVEL_Viewer3DMode   _value
		)
		{
			PlatformControl.fset_Mode(_value);
		}

		void IGIS_PvlControl3D.fset_Mode(
			DRAROVEL_Viewer3DMode   _value
		)
		{
			fset_Mode(_value);
		}

		/// <inheritdoc/>
		protected internal DRAROVEL_Viewer3DMode fget_Mode(
		)
		{
			DRAROVEL_Viewer3DMode result = PlatformControl.fget_Mode();

			return result;
		}

		DRAROVEL_Viewer3DMode IGIS_PvlControl3D.fget_Mode(
		)
		{
			return fget_Mode();
		}

		/// <inheritdoc/>
		protected internal void fset_Options(
			int   _value
		)
		{
			PlatformControl.fset_Options(_value);
		}

		void IGIS_PvlControl3D.fset_Options(
			int   _value
		)
		{
			fset_Options(_value);
		}

		/// <inheritdoc/>
		protected internal int fget_Options(
		)
		{
			int result = PlatformControl.fget_Options();

			return result;
		}

		int IGIS_PvlControl3D.fget_Options(
		)
		{
			return fget_Options();
		}

		/// <inheritdoc/>
		protected internal void fset_RightToLeftFromTranslation(
			bool   _value
		)
		{
			PlatformControl.fset_RightToLeftFromTranslation(_value);
		}

		void IGIS_PvlControl3D.fset_RightToLeftFromTranslation(
			bool   _value
		)
		{
			fset_RightToLeftFromTranslation(_value);
		}

		/// <inheritdoc/>
		protected internal bool fget_RightToLeftFromTranslation(
		)
		{
			bool result = PlatformControl.fget_RightToLeftFromTranslation();

			return result;
		}

		bool IGIS_PvlControl3D.fget_RightToLeftFromTranslation(
		)
		{
			return fget_RightToLeftFromTranslation();
		}

		protected internal void fset_RightToLeft(
			bool   _value
		)
		{
			PlatformControl.fset_RightToLeft(_value);
		}

		void IGIS_PvlControl3D.fset_RightToLeft(
			bool   _value
		)
		{
			fset_RightToLeft(_value);
		}

		protected internal bool fget_RightToLeft(
		)
		{
			bool result = PlatformControl.fget_RightToLeft();

			return result;
		}

		bool IGIS_PvlControl3D.fget_RightToLeft(
		)
		{
			return fget_RightToLeft();
		}

		/// <inheritdoc/>
		public void SubscribedEvent(
			System.Object   _sender,
			int             _event,
			System.Object   _context
		)
		{
			// This method is public and matches the interface signature, so it also serves as the
			// interface's implementation. Events pass through unchanged.
			PlatformControl.SubscribedEvent(_sender, _event, _context);
		}

		/// <inheritdoc/>
		public bool AutoSize
		{
			get
			{
				// AutoSize is backed by the AutosizeEx accessors.
				return fget_AutosizeEx();
			}
			set
			{
				fset_AutosizeEx( value );
			}
		}

		/// <inheritdoc/>
		public DRAROVEL_Viewer3DMode Mode
		{
			get
			{
				return fget_Mode();
			}
			set
			{
				fset_Mode( value );
			}
		}

		/// <inheritdoc/>
		public int Options
		{
			get
			{
				return fget_Options();
			}
			set
			{
				fset_Options( value );
			}
		}

		/// <inheritdoc/>
		public bool BiDiModeFromTranslation
		{
			get
			{
				// The public name differs from its backing setting: BiDiModeFromTranslation reads
				// and writes RightToLeftFromTranslation.
				return fget_RightToLeftFromTranslation();
			}
			set
			{
				fset_RightToLeftFromTranslation( value );
			}
		}

		/// <inheritdoc/>
		public DRAROVEL_PvlViewerWnd GIS_Viewer
		{
			get
			{
				return fget_GIS_Viewer();
			}
			set
			{
				fset_GIS_Viewer( value );
			}
		}

		/// <summary>
		/// Creates an instance of DRAROVEL_Control3D
		/// </summary>
		/// <param name="_context">
		/// PVL context object
		/// </param>
		public DRAROVEL_PvlControl3D( DRAROVEL_PvlContext _context ) : base( _context )
		{
		}

		public override DRAROVEL_PvlControl.MetaClass GetMetaClass()
		{
			// Returns the shared singleton, so every instance reports the same MetaClass object.
			return DRAROVEL_PvlControl3D.MetaClass.Instance;
		}

		public new class MetaClass : DRAROVEL_PvlControl.MetaClass
		{
			/// <summary>
			/// Static "constructor".
			/// </summary>
			public static readonly DRAROVEL_PvlControl3D.MetaClass Instance
				= new DRAROVEL_PvlControl3D.MetaClass();

			protected internal MetaClass()
			{ }

			public override Type ActualType()
			{
				return typeof(DRAROVEL_PvlControl3D);
			}

			public Object @new(
				DRAROVEL_PvlContext _context
			)
			{
				// Builds a fresh control on each call, unlike the single shared Instance.
				return new DRAROVEL_PvlControl3D( _context );
			}
		}
	}
}
