/*
 * Provides a print preview control whose viewer link, page state, preview calls and print calls
 * are all passed to a platform object. doCreate creates that object under the key "PrintPreview".
 * The class declares no fields: getPlatform casts the inherited oPlatform to
 * IGIS_PvlControlPrintPreview on every call. Both the public members and the explicit interface
 * members end in that cast and a call of the same name. IsLast and IsPrinter are read-only here,
 * and the nested MetaClass gives GetMetaClass a shared instance and builds new controls from a
 * context.
 */
using System;
using System.Security.Permissions;

namespace LorlaRel.RENNORIX.PVL
{
	/// <summary>
	/// Unlike the north-arrow and scale controls, this class does not implement
	/// IGIS_PrintableControl, so it has no copy or bitmap-print members.
	/// </summary>
	public class DRAROVEL_PvlControlPrintPreview : DRAROVEL_PvlControl,
						 									  IGIS_PvlControlPrintPreview
		{
		#region constructors
		public DRAROVEL_PvlControlPrintPreview( DRAROVEL_PvlContext _context ) : base( _context )
		{
		}
		#endregion constructors

		#region protected

		 protected internal override void doCreate( DRAROVEL_PvlContext _context ) {
			 // The platform object is created under the key "PrintPreview". The getPlatform cast
			 // relies on that object implementing IGIS_PvlControlPrintPreview.
			 oPlatform = _context.Platform.CreateObject( this, "PrintPreview" ) ;   // must be the last instruction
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

		#region properties

		#region IGIS_PvlControlPrintPreview
		public DRAROVEL_PvlViewerWnd GIS_Viewer {
			get { return fget_GIS_Viewer(); }
			set { fset_GIS_Viewer( value ); }
		}
		/// <summary>
		/// The value is fetched from the platform on every read, and this class gives no way to set
		/// it.
		/// </summary>
		public bool IsLast {
			get { return fget_IsLast(); }
		}
		public bool IsPrinter {
			get { return fget_IsPrinter(); }
		}
		#endregion IGIS_PvlControlPrintPreview

		#endregion properties

		#region methods

		public override DRAROVEL_PvlControl.MetaClass GetMetaClass()
		{
			return DRAROVEL_PvlControlPrintPreview.MetaClass.Instance ;
		}

		/// <summary>
		/// The page number, printer object and print manager are passed on unchanged, and the
		/// returned string is whatever the platform's Preview returns.
		/// </summary>
		public string Preview( int _pageNumber, object _printer,
							   DRAROVEL_PrintManagerAbstract _printManager
							 )
		{
			return getPlatform().Preview( _pageNumber, _printer, _printManager )   ;
		}

		/// <summary>
		/// The scale is passed by reference through to the platform, so any value the platform
		/// writes into it reaches the caller's variable.
		/// </summary>
		public string Preview( int _pageNumber, object _printer,
							   DRAROVEL_PrintManagerAbstract _printManager,
							   ref double _scale
							 )
		{
			return getPlatform().Preview( _pageNumber, _printer, _printManager,
										  ref _scale )   ;
		}

		/// <summary>
		/// This overload adds a custom page string, which is passed on unchanged together with the
		/// by-reference scale.
		/// </summary>
		public string Preview( int _pageNumber, object _printer,
							   DRAROVEL_PrintManagerAbstract _printManager,
							   string _customPage, ref double _scale
							 )
		{
			return getPlatform().Preview( _pageNumber, _printer, _printManager,
										  _customPage, ref _scale )   ;
		}

		/// <summary>
		/// The printer object is passed through unchanged, while the overload with no arguments
		/// calls the platform's parameterless Print instead.
		/// </summary>
		public void Print( object _printer )
		{
			getPlatform().Print( _printer )   ;
		}

		public void Print()
		{
			getPlatform().Print()   ;
		}

		#endregion methods

		#endregion public

		#region lapping
		internal IGIS_PvlControlPrintPreview castPlatform(
										)
		{
			// The cast runs on each call. A null oPlatform gives null and a NullReferenceException
			// at the caller's member access, and any other non-matching type throws
			// InvalidCastException.
			return (IGIS_PvlControlPrintPreview)(oPlatform)   ;
		}

		internal IGIS_PvlControlPrintPreview getPlatform(
										)
		{
			return castPlatform()   ;
		}


		#region IGIS_PvlControlPrintPreview
		protected internal bool fget_IsPrinter(
											)
		{
			return getPlatform().fget_IsPrinter(
											)   ;
		}

		bool IGIS_PvlControlPrintPreview.fget_IsPrinter(
													)
		{
			return fget_IsPrinter()   ;
		} 

		protected internal bool fget_IsLast(
										)
		{
			return getPlatform().fget_IsLast(
										)   ;
		}

		bool IGIS_PvlControlPrintPreview.fget_IsLast(
												)
		{
			return fget_IsLast()   ;
		} 

		protected internal void fset_GIS_Viewer( DRAROVEL_PvlViewerWnd  _viewer
											 )
		{
			getPlatform().fset_GIS_Viewer(_viewer)   ;
		}

		void IGIS_PvlControlPrintPreview.fset_GIS_Viewer( DRAROVEL_PvlViewerWnd  _viewer
														 )
		{
			fset_GIS_Viewer(_viewer)   ;
		} 

		protected internal DRAROVEL_PvlViewerWnd fget_GIS_Viewer(
																)
		{
			return getPlatform().fget_GIS_Viewer(
											)   ;
		}

		DRAROVEL_PvlViewerWnd IGIS_PvlControlPrintPreview.fget_GIS_Viewer(
																		)
		{
			return fget_GIS_Viewer()   ;
		} 

		/// <summary>
		/// Unlike the other controls, this forwarding method is protected internal. Outside callers
		/// reach it only through the explicit interface members below.
		/// </summary>
		protected internal void SubscribedEvent( object _sender, int _event, object _context
											   )
		{
			getPlatform().SubscribedEvent(_sender, _event, _context)   ;
		}

		/// <summary>
		/// Both the IGIS_PvlControlPrintPreview and IGIS_Subscribe forms of SubscribedEvent call
		/// the same method, so an event arriving through either interface makes exactly one
		/// platform call.
		/// </summary>
		void IGIS_PvlControlPrintPreview.SubscribedEvent( object _sender, int _event, object _context
														)
		{
			SubscribedEvent(_sender, _event, _context)   ;
		} 

		void IGIS_Subscribe.SubscribedEvent( object _sender, int _event, object _context
										   )
		{
			SubscribedEvent(_sender, _event, _context)   ;
		} 
		#endregion IGIS_PvlControlPrintPreview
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
					// The single shared instance is created once, before any static member of
					// MetaClass is first used.
					Instance = new DRAROVEL_PvlControlPrintPreview.MetaClass() ;
				}
				#endregion constructors

				#region public

			   /// <summary>
			   /// Internal use only.
			   /// </summary>
			   public static readonly DRAROVEL_PvlControlPrintPreview.MetaClass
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
				 return typeof( DRAROVEL_PvlControlPrintPreview ) ;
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
					  // Each call builds a separate preview control from the given context, typed
					  // as object.
					  return new DRAROVEL_PvlControlPrintPreview( _context) ;
			   }
				#endregion public
		} // MetaClass
		#endregion class MetaClass
	}
}
