/*
 * Provides a map scale-bar control whose font, colours, divider count, units and prepare event are
 * stored in, and read back from, a platform object. doCreate creates that object under the key
 * "Scale". The class declares no fields: each public property calls an fget_ or fset_ method,
 * which casts the inherited oPlatform to IGIS_PvlControlScale through getPlatform and calls the
 * member of the same name. Explicit interface members route back through those same methods. The
 * platform object is also cast to IGIS_PrintableControl for the internal name, copying and bitmap
 * printing. Units is reached only through IGIS_PvlControlScale, since no public property wraps it,
 * and MetaClass supplies a shared instance and a factory.
 */
using System;
using System.Drawing;
using System.Security.Permissions;

namespace LorlaRel.RENNORIX.PVL
{
	/// <summary>
	/// The class implements both IGIS_PvlControlScale and IGIS_PrintableControl, and the platform
	/// object is cast to each of them. It must support both for every member to work.
	/// </summary>
	public class DRAROVEL_PvlControlScale : DRAROVEL_PvlControl,
						 									   IGIS_PvlControlScale,
						 									   IGIS_PrintableControl
		{
		#region constructors
		public DRAROVEL_PvlControlScale( DRAROVEL_PvlContext _context ) : base( _context )
		{
		}
		#endregion constructors

		#region protected

		 protected internal override void doCreate( DRAROVEL_PvlContext _context ) {
			 // The platform object is created under the key "Scale". Every later getPlatform call
			 // casts it to IGIS_PvlControlScale and throws InvalidCastException if it does not
			 // implement that interface.
			 oPlatform = _context.Platform.CreateObject( this, "Scale" ) ;   // must be the last instruction
		 }

		protected internal override void initControl(
			)
		{
			base.initControl();
		}
		#endregion protected

		#region protected virtual

		#endregion protected virtual

		#region internal

		#endregion internal

		#region internal virtual

		#endregion internal virtual

		#region public

		#region IGIS_PrintableControl

			/// <inheritdoc/>
		public string InternalName
		{
			// The name lives in the platform object, reached through its IGIS_PrintableControl
			// view; this control holds no copy.
			get { return fget_InternalName(); }
			set { fset_InternalName(value); }
		}


		#endregion IGIS_PrintableControl

		#region properties

		#region IGIS_PvlControlScale
		/// <summary>
		/// The properties below cache nothing. Each get asks the platform again, and each set hands
		/// the value straight to it.
		/// </summary>
		public DRAROVEL_PvlViewerWnd GIS_Viewer {
			get { return fget_GIS_Viewer(); }
			set { fset_GIS_Viewer( value ); }
		}
		public DRAROVEL_Font Font {
			get { return fget_Font(); }
			set { fset_Font( value ); }
		}
		public Boolean Glow {
			get { return fget_Glow(); }
			set { fset_Glow( value ); }
		}
		public DRAROVEL_Color TextColor {
			get { return fget_TextColor(); }
			set { fset_TextColor( value ); }
		}
		/// <summary>
		/// The count is passed on as is. This class does no range check, so a zero or negative
		/// value reaches the platform unchanged.
		/// </summary>
		public int Dividers {
			get { return fget_Dividers(); }
			set { fset_Dividers( value ); }
		}
		public DRAROVEL_Color DividerColor1 {
			get { return fget_DividerColor1(); }
			set { fset_DividerColor1( value ); }
		}
		public DRAROVEL_Color DividerColor2 {
			get { return fget_DividerColor2(); }
			set { fset_DividerColor2( value ); }
		}
		public DRAROVEL_Color ShadowColor {
			get { return fget_ShadowColor(); }
			set { fset_ShadowColor( value ); }
		}
		/// <summary>
		/// The code is an integer passed unchanged to the platform. This class neither checks it
		/// nor relates it to the separate Units value, which is also read from the platform.
		/// </summary>
		public int UnitsEPSG {
			get { return fget_UnitsEPSG(); }
			set { fset_UnitsEPSG( value ); }
		}
		/// <summary>
		/// Assigning passes the new value to fset_PrepareEvent as a single replacement; this class
		/// does not combine it with any earlier value.
		/// </summary>
		public LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlScalePrepareEvent PrepareEvent {
			get { return fget_PrepareEvent(); }
			set { fset_PrepareEvent( value ); }
		}
		#endregion IGIS_PvlControlScale

		#endregion properties

		#region methods

		public override DRAROVEL_PvlControl.MetaClass GetMetaClass()
		{
			return DRAROVEL_PvlControlScale.MetaClass.Instance ;
		}

		/// <summary>
		/// The sender, event code and context are passed to the platform object unchanged, and
		/// nothing is filtered by event code here.
		/// </summary>
		public void SubscribedEvent(object _sender, int _event, object _context
									)
		{
			getPlatform().SubscribedEvent(_sender, _event, _context)   ;
		}


				
		#region IGIS_PrintableControl

		/// <inheritdoc/>
		public IGIS_PrintableControl CreateCopy()
		{
			// The result is whatever the platform object's CreateCopy returns. Each copy should be
			// handed back through FreeCopy on this control, which reaches the same platform
			// object.
			return     ( (IGIS_PrintableControl)getPlatform()).CreateCopy()
				;
		}
		/// <inheritdoc/>
		public void FreeCopy(IGIS_PrintableControl _control)
		{
			( (IGIS_PrintableControl )getPlatform()).FreeCopy( _control)
				;
		}

		/// <inheritdoc/>
		public void PrintBmp( DRAROVEL_Bitmap _bitmap ) {
        	( (IGIS_PrintableControl )getPlatform()).PrintBmp( _bitmap)   ;
        }

		#endregion IGIS_PrintableControl

		#endregion methods

		#endregion public

		#region lapping
		/// <summary>
		/// The inherited oPlatform is cast on every call. A null value surfaces as a
		/// NullReferenceException at the caller's member access, and a wrong type throws
		/// InvalidCastException.
		/// </summary>
		internal IGIS_PvlControlScale castPlatform(
										)
		{
			return (IGIS_PvlControlScale)(oPlatform)   ;
		}

		internal IGIS_PvlControlScale getPlatform(
										)
		{
			return castPlatform()   ;
		}

		internal string fget_InternalName()
		{
			// The platform object is cast here to IGIS_PrintableControl instead of
			// IGIS_PvlControlScale, so the same object has to implement both interfaces.
			return ( (IGIS_PrintableControl)getPlatform()).InternalName ;
		}
		string IGIS_PrintableControl.fget_InternalName()
		{
			return fget_InternalName() ;
		} 

		internal void fset_InternalName(string _value)
		{
			( (IGIS_PrintableControl)getPlatform()).InternalName = _value ;
		}
		void IGIS_PrintableControl.fset_InternalName(string _value)
			{
			fset_InternalName(_value) ;
		} 


		#region IGIS_PvlControlScale
		/// <summary>
		/// Each getter and setter pair below has the same shape: the protected internal method
		/// forwards to the platform, and the explicit interface member calls that method.
		/// </summary>
		protected internal void fset_GIS_Viewer( DRAROVEL_PvlViewerWnd  _value
											 )
		{
			getPlatform().fset_GIS_Viewer(_value)   ;
		}

		void IGIS_PvlControlScale.fset_GIS_Viewer( DRAROVEL_PvlViewerWnd  _value
												 )
		{
			fset_GIS_Viewer(_value)   ;
		} 

		protected internal DRAROVEL_PvlViewerWnd fget_GIS_Viewer(
																)
		{
			return getPlatform().fget_GIS_Viewer            (
													)   ;
		}

		DRAROVEL_PvlViewerWnd IGIS_PvlControlScale.fget_GIS_Viewer(
																)
		{
			return fget_GIS_Viewer()   ;
		} 

		protected internal void fset_Font( DRAROVEL_Font  _value )
		{
			getPlatform().fset_Font(_value)   ;
		}

		void IGIS_PvlControlScale.fset_Font( DRAROVEL_Font  _value )
		{
			fset_Font(_value)   ;
		} 

		protected internal DRAROVEL_Font fget_Font(
											)
		{
			return        getPlatform().fget_Font            (
													)   ;
		}

		DRAROVEL_Font IGIS_PvlControlScale.fget_Font(
											)
		{
			return fget_Font()   ;
		} 

		protected internal void fset_Glow( Boolean  _value )
		{
			getPlatform().fset_Glow(_value)   ;
		}

		void IGIS_PvlControlScale.fset_Glow( Boolean  _value )
		{
			fset_Glow(_value)   ;
		} 

		protected internal Boolean fget_Glow(
											)
		{
			return        getPlatform().fget_Glow            (
													)   ;
		}

		Boolean IGIS_PvlControlScale.fget_Glow(
											)
		{
			return fget_Glow()   ;
		} 

		protected internal void fset_TextColor( DRAROVEL_Color  _value )
		{
			getPlatform().fset_TextColor(_value)   ;
		}

		void IGIS_PvlControlScale.fset_TextColor( DRAROVEL_Color  _value )
		{
			fset_TextColor(_value)   ;
		} 

		protected internal DRAROVEL_Color fget_TextColor(
													)
		{
			return        getPlatform().fget_TextColor            (
														)   ;
		}

		DRAROVEL_Color IGIS_PvlControlScale.fget_TextColor(
													)
		{
			return fget_TextColor()   ;
		} 

		/// <summary>
		/// As with the other setters, nothing is validated before forwarding, and the platform
		/// decides what a given divider count means.
		/// </summary>
		protected internal void fset_Dividers( int  _value )
		{
			getPlatform().fset_Dividers(_value)   ;
		}

		void IGIS_PvlControlScale.fset_Dividers( int  _value )
		{
			fset_Dividers(_value)   ;
		} 

		protected internal int fget_Dividers(
											)
		{
			return getPlatform().fget_Dividers               (
														)   ;
		}

		int IGIS_PvlControlScale.fget_Dividers(
											)
		{
			return fget_Dividers()   ;
		} 

		protected internal void fset_DividerColor1( DRAROVEL_Color  _value )
		{
			getPlatform().fset_DividerColor1(_value)   ;
		}

		void IGIS_PvlControlScale.fset_DividerColor1( DRAROVEL_Color  _value )
		{
			fset_DividerColor1(_value)   ;
		} 

		protected internal DRAROVEL_Color fget_DividerColor1(
														)
		{
			return    getPlatform().fget_DividerColor1            (
														)   ;
		}

		DRAROVEL_Color IGIS_PvlControlScale.fget_DividerColor1(
														)
		{
			return fget_DividerColor1()   ;
		} 

		protected internal void fset_DividerColor2( DRAROVEL_Color  _value )
		{
			getPlatform().fset_DividerColor2(_value)   ;
		}

		void IGIS_PvlControlScale.fset_DividerColor2( DRAROVEL_Color  _value )
		{
			fset_DividerColor2(_value)   ;
		} 

		protected internal DRAROVEL_Color fget_DividerColor2(
														)
		{
			return    getPlatform().fget_DividerColor2            (
														)   ;
		}

		DRAROVEL_Color IGIS_PvlControlScale.fget_DividerColor2(
														)
		{
			return fget_DividerColor2()   ;
		} 

		protected internal void fset_ShadowColor( DRAROVEL_Color  _value )
		{
			getPlatform().fset_ShadowColor(_value)   ;
		}

		void IGIS_PvlControlScale.fset_ShadowColor( DRAROVEL_Color  _value )
		{
			fset_ShadowColor(_value)   ;
		} 

		protected internal DRAROVEL_Color fget_ShadowColor(
														)
		{
			return    getPlatform().fget_ShadowColor            (
														)   ;
		}

		DRAROVEL_Color IGIS_PvlControlScale.fget_ShadowColor(
														)
		{
			return fget_ShadowColor()   ;
		} 

		/// <summary>
		/// No public property wraps Units, so this pair is reached through IGIS_PvlControlScale,
		/// from the same assembly or from derived classes.
		/// </summary>
		protected internal DRAROVEL_CSUnits fget_Units(
													)
		{
			return  getPlatform().fget_Units                 (
														)   ;
		}

		DRAROVEL_CSUnits IGIS_PvlControlScale.fget_Units(
													)
		{
			return fget_Units()   ;
		} 

		protected internal void fset_Units( DRAROVEL_CSUnits  _value )
		{
			getPlatform().fset_Units(_value)   ;
		}

		void IGIS_PvlControlScale.fset_Units( DRAROVEL_CSUnits  _value )
		{
			fset_Units(_value)   ;
		} 

		/// <summary>
		/// This getter and setter pass the EPSG units code straight through to the platform, which
		/// is the only place it is stored.
		/// </summary>
		protected internal int fget_UnitsEPSG(
											)
		{
			return getPlatform().fget_UnitsEPSG              (
														)   ;
		}

		int IGIS_PvlControlScale.fget_UnitsEPSG(
											)
		{
			return fget_UnitsEPSG()   ;
		} 

		protected internal void fset_UnitsEPSG( int  _value )
		{
			getPlatform().fset_UnitsEPSG(_value)   ;
		}

		void IGIS_PvlControlScale.fset_UnitsEPSG( int  _value )
		{
			fset_UnitsEPSG(_value)   ;
		} 

		protected internal LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlScalePrepareEvent fget_PrepareEvent(
																			)
		{
			return getPlatform().fget_PrepareEvent           (
														)   ;
		}

		LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlScalePrepareEvent IGIS_PvlControlScale.fget_PrepareEvent(
																			)
		{
			return fget_PrepareEvent()   ;
		} 

		/// <summary>
		/// The value is handed to the platform object, which keeps it, so a later fget_PrepareEvent
		/// returns what the platform then holds.
		/// </summary>
		protected internal void fset_PrepareEvent( LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlScalePrepareEvent  _value
												)
		{
			getPlatform().fset_PrepareEvent(_value)   ;
		}

		void IGIS_PvlControlScale.fset_PrepareEvent( LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlScalePrepareEvent  _value
													)
		{
			fset_PrepareEvent(_value)   ;
		} 
		#endregion IGIS_PvlControlScale
		#endregion lapping

		#region class MetaClass
		   /// <summary>
		   /// Internal use only.
		   /// </summary>
		   public class MetaClass : DRAROVEL_PvlControl.MetaClass {
				#region constructors
					/// <summary>
					/// Internal use only.
					/// </summary>
					protected internal MetaClass(
										   ) : base(
										   )
								  {
			  }

					/// <summary>
					/// Construct an object out of meta description. Internal use only.
					/// </summary>
					static MetaClass()
                    {
					// The static constructor runs once, before any static member of MetaClass is
					// first used, so Instance is ready for GetMetaClass.
					Instance = new DRAROVEL_PvlControlScale.MetaClass() ;
				}
				#endregion constructors

				#region public

			   /// <summary>
			   /// Internal use only.
			   /// </summary>
			   public static readonly DRAROVEL_PvlControlScale.MetaClass
								   Instance ;

			   /// <summary>
			   /// Internal use only.
			   /// </summary>
			   /// <returns>
			   /// Type of an object.
			   /// </returns>
			   public override Type ActualType(
												)
			   {
				 return typeof( DRAROVEL_PvlControlScale ) ;
			   }

			   /// <summary>
			   /// Creates a new object.
			   /// </summary>
			   /// <param name="_context">
			   /// context
			   /// </param>
			   /// <returns>
			   /// New object
			   /// </returns>
			   public object @new(
								  DRAROVEL_PvlContext _context
								  )
			   {
					  // Each call builds a separate scale control with the given context and
					  // returns it typed as object.
					  return new DRAROVEL_PvlControlScale( _context) ;
			   }
				#endregion public
		} // MetaClass
		#endregion class MetaClass
	}
}
