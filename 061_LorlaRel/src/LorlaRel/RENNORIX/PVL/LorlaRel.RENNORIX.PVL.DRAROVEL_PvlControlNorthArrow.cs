/*
 * Provides a north-arrow map control that keeps none of its settings itself and passes them to a
 * platform object. doCreate asks the context's platform to create that object under the key
 * "NorthArrow", with this control as owner, and stores it in the inherited oPlatform. After that,
 * each public property calls an fget_ or fset_ method, which gets the object through getPlatform
 * and calls the member of the same name on it. Explicit interface members call those same internal
 * methods, so calls through the interface and calls through the class take one path. The nested
 * MetaClass supplies the shared instance that GetMetaClass returns and a factory that builds new
 * controls from a context.
 */
using System;
using System.IO;
using System.Security.Permissions;

namespace LorlaRel.RENNORIX.PVL
{
	/// <summary>
	/// The class implements both IGIS_PvlControlNorthArrow and IGIS_PrintableControl, and its
	/// members cast the platform object to each of them. That object must support both interfaces
	/// for every member here to work.
	/// </summary>
	public class DRAROVEL_PvlControlNorthArrow : DRAROVEL_PvlControl,
						 									   IGIS_PvlControlNorthArrow,
						 									   IGIS_PrintableControl
		{
		#region constructors
		/// <summary>
		/// The constructor only passes the context to the base class; the platform object is
		/// assigned by the doCreate override below.
		/// </summary>
		public DRAROVEL_PvlControlNorthArrow( DRAROVEL_PvlContext _context ) : base( _context )
		{
		}
		#endregion constructors

		#region protected

		 /// <summary>
		 /// The platform object is created under the key "NorthArrow" and stored in oPlatform.
		 /// Every later getPlatform call casts this value, so a returned object that does not
		 /// implement IGIS_PvlControlNorthArrow makes those calls throw InvalidCastException.
		 /// </summary>
		 protected internal override void doCreate( DRAROVEL_PvlContext _context ) {
			 oPlatform = _context.Platform.CreateObject( this, "NorthArrow" ) ;   // must be the last instruction
		 }

		/// <summary>
		/// This only runs the base initialisation, because all north-arrow settings are held by the
		/// platform object.
		/// </summary>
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
			// The name is read from and written to the platform object, viewed as
			// IGIS_PrintableControl, so this control keeps no copy of its own.
			get { return fget_InternalName(); }
			set { fset_InternalName(value); }
		}


		#endregion IGIS_PrintableControl

		#region properties

		#region IGIS_PvlControlNorthArrow
		/// <summary>
		/// Each property below reads and writes only through the platform object and caches
		/// nothing, so a get returns whatever the platform holds at that moment.
		/// </summary>
		public DRAROVEL_PvlViewerWnd GIS_Viewer {
			get { return fget_GIS_Viewer(); }
			set { fset_GIS_Viewer( value ); }
		}
		public DRAROVEL_Color Color1 {
			get { return fget_Color1(); }
			set { fset_Color1( value ); }
		}
		public DRAROVEL_Color Color2 {
			get { return fget_Color2(); }
			set { fset_Color2( value ); }
		}
		public DRAROVEL_ControlNorthArrowStyle Style {
			get { return fget_Style(); }
			set { fset_Style( value ); }
		}
		public string Path {
			get { return fget_Path(); }
			set { fset_Path( value ); }
		}
		public bool Glow {
			get { return fget_Glow(); }
			set { fset_Glow( value ); }
		}
		#endregion IGIS_PvlControlNorthArrow

		#endregion properties

		#region methods

		/// <summary>
		/// This returns the single shared MetaClass instance set by its static constructor, not a
		/// new object per call.
		/// </summary>
		public override DRAROVEL_PvlControl.MetaClass GetMetaClass()
		{
			return DRAROVEL_PvlControlNorthArrow.MetaClass.Instance ;
		}

		/// <summary>
		/// The sender, event code and context are handed to the platform object unchanged; this
		/// control does not look at the event code.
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
			// The platform object makes the copy, so the copy is of its platform type and not a
			// DRAROVEL_PvlControlNorthArrow. A copy is released with FreeCopy on this control, which
			// again passes to the platform object.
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
		/// The inherited oPlatform is cast again on every call. If it is null, the cast yields null
		/// and the caller's member access throws NullReferenceException; if it is of another type,
		/// the cast throws InvalidCastException.
		/// </summary>
		internal IGIS_PvlControlNorthArrow castPlatform(
										)
		{
			return (IGIS_PvlControlNorthArrow)(oPlatform)   ;
		}

		/// <summary>
		/// Every forwarding method goes through this one accessor, which adds nothing to
		/// castPlatform.
		/// </summary>
		internal IGIS_PvlControlNorthArrow getPlatform(
										)
		{
			return castPlatform()   ;
		}

		internal string fget_InternalName()
		{
			// The platform object is cast here to IGIS_PrintableControl rather than to the
			// north-arrow interface, so the same object must implement both.
			return ( (IGIS_PrintableControl)getPlatform()).InternalName ;
		}
		/// <summary>
		/// This explicit interface member calls the internal method, so InternalName read through
		/// the interface and through the public property takes the same path.
		/// </summary>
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


		#region IGIS_PvlControlNorthArrow
		/// <summary>
		/// Each getter and setter pair below has one shape: the protected internal method forwards
		/// to the platform, and the explicit interface member calls that method.
		/// </summary>
		protected internal void fset_GIS_Viewer( DRAROVEL_PvlViewerWnd  _value
											 )
		{
			getPlatform().fset_GIS_Viewer(_value)   ;
		}

		void IGIS_PvlControlNorthArrow.fset_GIS_Viewer( DRAROVEL_PvlViewerWnd  _value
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

		DRAROVEL_PvlViewerWnd IGIS_PvlControlNorthArrow.fget_GIS_Viewer(
																	)
		{
			return fget_GIS_Viewer()   ;
		} 

		protected internal void fset_Color1( DRAROVEL_Color  _value )
		{
			getPlatform().fset_Color1(_value)   ;
		}

		void IGIS_PvlControlNorthArrow.fset_Color1( DRAROVEL_Color  _value )
		{
			fset_Color1(_value)   ;
		} 

		protected internal DRAROVEL_Color fget_Color1(
												)
		{
			return        getPlatform().fget_Color1            (
														)   ;
		}

		DRAROVEL_Color IGIS_PvlControlNorthArrow.fget_Color1(
														)
		{
			return fget_Color1()   ;
		} 

		protected internal void fset_Color2( DRAROVEL_Color  _value )
		{
			getPlatform().fset_Color2(_value)   ;
		}

		void IGIS_PvlControlNorthArrow.fset_Color2( DRAROVEL_Color  _value )
		{
			fset_Color2(_value)   ;
		} 

		protected internal DRAROVEL_Color fget_Color2(
												)
		{
			return        getPlatform().fget_Color2            (
														)   ;
		}

		DRAROVEL_Color IGIS_PvlControlNorthArrow.fget_Color2(
														)
		{
			return fget_Color2()   ;
		} 

		protected internal void fset_Path( String  _value )
		{
			getPlatform().fset_Path(_value)   ;
		}

		void IGIS_PvlControlNorthArrow.fset_Path( String  _value )
		{
			fset_Path(_value)   ;
		} 

		protected internal String fget_Path(
											)
		{
			return        getPlatform().fget_Path            (
													)   ;
		}

		String IGIS_PvlControlNorthArrow.fget_Path(
												)
		{
			return fget_Path()   ;
		} 

		protected internal void fset_Style( DRAROVEL_ControlNorthArrowStyle  _value
											)
		{
			getPlatform().fset_Style(_value)   ;
		}

		void IGIS_PvlControlNorthArrow.fset_Style( DRAROVEL_ControlNorthArrowStyle  _value
												)
		{
			fset_Style(_value)   ;
		} 

		protected internal DRAROVEL_ControlNorthArrowStyle fget_Style(
																)
		{
			return getPlatform().fget_Style                  (
														)   ;
		}

		DRAROVEL_ControlNorthArrowStyle IGIS_PvlControlNorthArrow.fget_Style(
																		)
		{
			return fget_Style()   ;
		} 

		protected internal void fset_Glow( Boolean  _value )
		{
			getPlatform().fset_Glow(_value)   ;
		}

		void IGIS_PvlControlNorthArrow.fset_Glow( Boolean  _value )
		{
			fset_Glow(_value)   ;
		} 

		protected internal Boolean fget_Glow(
											)
		{
			return        getPlatform().fget_Glow            (
													)   ;
		}

		Boolean IGIS_PvlControlNorthArrow.fget_Glow(
												)
		{
			return fget_Glow()   ;
		} 
		#endregion IGIS_PvlControlNorthArrow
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
					// first used, so Instance is set before GetMetaClass can return it.
					Instance = new DRAROVEL_PvlControlNorthArrow.MetaClass() ;
				}
				#endregion constructors

				#region public

			   /// <summary>
			   /// Internal use only.
			   /// </summary>
			   public static readonly DRAROVEL_PvlControlNorthArrow.MetaClass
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
				 // This reports the control type that the metadata describes, which is the outer
				 // class rather than MetaClass itself.
				 return typeof( DRAROVEL_PvlControlNorthArrow ) ;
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
					  // Each call builds a separate control with the given context; the result is
					  // typed object, so callers must cast it.
					  return new DRAROVEL_PvlControlNorthArrow( _context) ;
			   }
				#endregion public
		} // MetaClass
		#endregion class MetaClass
	}
}
