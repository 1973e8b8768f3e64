/*
 * Wraps three WinForms map widgets (a north arrow, a print preview and a scale bar) behind the
 * platform-neutral PVL control interfaces, so callers use an IGIS_Pvl interface while the work
 * happens in a native Control. Each wrapper builds its native control in doCreate and parents it
 * to the context's native parent. After that, every accessor reaches the control through the
 * inherited oControl field, cast with as to the concrete WinForms type. Explicit interface members
 * and public properties both forward to the class's own fget_/fset_ methods, so both paths share
 * one implementation. Each class exposes a singleton MetaClass whose @new builds an instance of
 * that class.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.PVL;
using LorlaRel.RENNORIX.WinForms;

namespace Internal {
	#region PvlNorthArrowWinForms

	/// <summary>
	/// Adapter for the WinForms north arrow. All state lives in the native control except the
	/// viewer wrapper. The wrapper is kept here because the control only receives the unwrapped
	/// DRAROVEL_ViewerWnd, and fget_GIS_Viewer returns this field instead of asking the control.
	/// </summary>
	internal class PvlNorthArrowWinForms : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlWinForms, LorlaRel.RENNORIX.PVL.IGIS_PvlControlNorthArrow {
		#region Private

		/// <summary>
		/// PVL viewer last passed to fset_GIS_Viewer, null until then; GIS_Viewer returns it and
		/// doDestroy hands it to FreeObject.
		/// </summary>
		DRAROVEL_PvlViewerWnd viewer;

		#endregion Private

		#region Protected

			/// <summary>
			/// Creates the native control and sets its Parent so it sits inside the host container.
			/// Every accessor below casts oControl, so none may run before this. If NativeParent is
			/// not a WinForms Control, the as-cast yields null and the control is left without a
			/// parent.
			/// </summary>
			protected  internal override void doCreate(  DRAROVEL_PvlContext _context) {
			oControl = new DRAROVEL_ControlNorthArrow()  ;
				((oControl) as System.Windows.Forms.Control).Parent = ((_context.NativeParent) as System.Windows.Forms.Control);
		}

			/// <summary>
			/// The local object variable is needed because a ref parameter of type object cannot
			/// bind to a field typed DRAROVEL_PvlViewerWnd. Whatever FreeObject leaves in obj is
			/// cast back into the field, and this happens before base.doDestroy runs.
			/// </summary>
			protected  internal override void doDestroy() {
			object obj = viewer;
			 LorlaRel.RTL.__Global.FreeObject(ref obj);
			viewer = (DRAROVEL_PvlViewerWnd)obj;
			base.doDestroy();
		}

		#region  prop accessors

			/// <summary>
			/// Reads straight from the native control each time. If oControl is null or of another
			/// type, the as-cast yields null and the property access throws NullReferenceException.
			/// </summary>
			internal string fget_InternalName() {
				string result__ = ((oControl) as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlNorthArrow).InternalName;
				return result__;
			}
			internal void fset_InternalName( string _val ) {
				((oControl) as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlNorthArrow).InternalName = _val;
			}

			/// <summary>
			/// Stores the wrapper first, then gives the control the native window by hard-casting
			/// _val.NativeControl to DRAROVEL_ViewerWnd. A null _val throws NullReferenceException
			/// and a NativeControl of another type throws InvalidCastException; in either case the
			/// field already holds _val.
			/// </summary>
			protected  internal void fset_GIS_Viewer( DRAROVEL_PvlViewerWnd _val ) {
				viewer = _val;
				((oControl) as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlNorthArrow).GIS_Viewer=((LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd)_val.NativeControl) ;
			}

		/// <summary>
		/// Explicit interface members like this one only forward to the class's own accessor, so
		/// behaviour changes belong in the fget_/fset_ methods.
		/// </summary>
		void LorlaRel.RENNORIX.PVL.IGIS_PvlControlNorthArrow.fset_GIS_Viewer( DRAROVEL_PvlViewerWnd _val ) {
			this.fset_GIS_Viewer( _val ) ;
		}
			 /// <summary>
			 /// Returns the stored wrapper rather than a value read back from the native control,
			 /// so it reflects only what fset_GIS_Viewer last received.
			 /// </summary>
			 protected  internal  DRAROVEL_PvlViewerWnd fget_GIS_Viewer() {
			DRAROVEL_PvlViewerWnd result__ = viewer;
			return result__;
			}

		LorlaRel.RENNORIX.PVL.DRAROVEL_PvlViewerWnd LorlaRel.RENNORIX.PVL.IGIS_PvlControlNorthArrow.fget_GIS_Viewer(  ) {
			return this.fget_GIS_Viewer(  );
		}

			/// <summary>
			/// Passes the flag straight to the native control; fget_Glow reads it back from there,
			/// and no copy is kept in the adapter.
			/// </summary>
			protected  internal void fset_Glow(  bool _val ) {
				((oControl) as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlNorthArrow).Glow=(_val) ;
			}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlControlNorthArrow.fset_Glow( bool _val ) {
			this.fset_Glow( _val ) ;
		}
			 protected  internal  bool fget_Glow() {
			bool result__ = ((oControl) as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlNorthArrow).Glow;
			return result__;
			}

		bool LorlaRel.RENNORIX.PVL.IGIS_PvlControlNorthArrow.fget_Glow(  ) {
			return this.fget_Glow(  );
		}

			/// <summary>
			/// Converts the PVL color to a WinForms color on the way in. fget_Color1 converts back
			/// with GISColor, so a read yields the value after both conversions.
			/// </summary>
			protected  internal void fset_Color1(  DRAROVEL_Color _val ) {
				((oControl) as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlNorthArrow).Color1=(LorlaRel.RTL.__Global.WinFormsColor( _val )) ;
			}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlControlNorthArrow.fset_Color1( DRAROVEL_Color _val ) {
			this.fset_Color1( _val ) ;
		}
			 protected  internal  DRAROVEL_Color fget_Color1() {
			DRAROVEL_Color result__ = (LorlaRel.RTL.__Global.GISColor( ((oControl) as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlNorthArrow).Color1 ));
			return result__;
			}

		LorlaRel.RENNORIX.DRAROVEL_Color LorlaRel.RENNORIX.PVL.IGIS_PvlControlNorthArrow.fget_Color1(  ) {
			return this.fget_Color1(  );
		}

			/// <summary>
			/// Same two-way conversion as Color1, applied to the native Color2 property.
			/// </summary>
			protected  internal void fset_Color2(  DRAROVEL_Color _val ) {
				((oControl) as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlNorthArrow).Color2=(LorlaRel.RTL.__Global.WinFormsColor( _val )) ;
			}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlControlNorthArrow.fset_Color2( DRAROVEL_Color _val ) {
			this.fset_Color2( _val ) ;
		}
			 protected  internal  DRAROVEL_Color fget_Color2() {
			DRAROVEL_Color result__ = (LorlaRel.RTL.__Global.GISColor( ((oControl) as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlNorthArrow).Color2 ));
			return result__;
			}

		LorlaRel.RENNORIX.DRAROVEL_Color LorlaRel.RENNORIX.PVL.IGIS_PvlControlNorthArrow.fget_Color2(  ) {
			return this.fget_Color2(  );
		}

			protected  internal void fset_Path(  string _val ) {
				((oControl) as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlNorthArrow).Path=(_val) ;
			}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlControlNorthArrow.fset_Path( string _val ) {
			this.fset_Path( _val ) ;
		}
			 protected  internal  string fget_Path() {
			string result__ = ((oControl) as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlNorthArrow).Path;
			return result__;
			}

		string LorlaRel.RENNORIX.PVL.IGIS_PvlControlNorthArrow.fget_Path(  ) {
			return this.fget_Path(  );
		}

			protected  internal void fset_Style(  LorlaRel.RENNORIX.DRAROVEL_ControlNorthArrowStyle _val ) {
				((oControl) as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlNorthArrow).Style=(_val) ;
			}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlControlNorthArrow.fset_Style( LorlaRel.RENNORIX.DRAROVEL_ControlNorthArrowStyle _val ) {
			this.fset_Style( _val ) ;
		}
			 protected  internal  LorlaRel.RENNORIX.DRAROVEL_ControlNorthArrowStyle fget_Style() {
			LorlaRel.RENNORIX.DRAROVEL_ControlNorthArrowStyle result__ = ((oControl) as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlNorthArrow).Style;
			return result__;
			}

		LorlaRel.RENNORIX.DRAROVEL_ControlNorthArrowStyle LorlaRel.RENNORIX.PVL.IGIS_PvlControlNorthArrow.fget_Style(  ) {
			return this.fget_Style(  );
		}
		#endregion

		#endregion Protected

		#region - public

		#region DRAROVEL_ControlNorthArrow

			/// <summary>
			/// Forwards subscription notifications unchanged to the native control; how each _event
			/// code is handled is left entirely to it.
			/// </summary>
			public  void SubscribedEvent( object _sender , int _event , object _params ) {
				((oControl) as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlNorthArrow).SubscribedEvent(  _sender ,  _event ,  _params );
			}

			/// <summary>
			/// The copy is produced by the native control, not by this adapter; FreeCopy passes a
			/// copy back to the same native control.
			/// </summary>
			public  LorlaRel.RENNORIX.IGIS_PrintableControl CreateCopy() {
				LorlaRel.RENNORIX.IGIS_PrintableControl result__ = ((oControl) as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlNorthArrow).CreateCopy(  );
				return result__;
			}

			public  void FreeCopy( LorlaRel.RENNORIX.IGIS_PrintableControl _copy ) {
				((oControl) as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlNorthArrow).FreeCopy(  _copy );
			}

			/// <summary>
			/// Delegates bitmap printing to the native control without converting _bmp.
			/// </summary>
			public  void PrintBmp( LorlaRel.RENNORIX.DRAROVEL_Bitmap _bmp ) {
				((oControl) as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlNorthArrow).PrintBmp(  _bmp );
			}
		#endregion
		/// <summary>
		/// Both accessors go through fget_/fset_GIS_Viewer, so assigning here also pushes the
		/// native viewer into the control.
		/// </summary>
		public LorlaRel.RENNORIX.PVL.DRAROVEL_PvlViewerWnd  GIS_Viewer {
			get {
				return fget_GIS_Viewer();
			}
			set {
				fset_GIS_Viewer(value) ;
			}
		}
			/// <summary>
			/// Control Glow.
			/// </summary>
			/// <includesubchapters>False</includesubchapters>
			/// <overloads>False</overloads>
		public bool  Glow {
			get {
				return fget_Glow();
			}
			set {
				fset_Glow( value );
			}
		}
			/// <summary>
			/// Color 1.
			/// </summary>
			/// <includesubchapters>False</includesubchapters>
			/// <overloads>False</overloads>
		public LorlaRel.RENNORIX.DRAROVEL_Color  Color1 {
			get {
				return fget_Color1(  );
			}
			set {
				fset_Color1(  value );
			}
		}
			/// <summary>
			/// Color 2.
			/// </summary>
			/// <includesubchapters>False</includesubchapters>
			/// <overloads>False</overloads>
		public LorlaRel.RENNORIX.DRAROVEL_Color  Color2 {
			get {
				return fget_Color2(  );
			}
			set {
				fset_Color2(  value );
			}
		}
			/// <summary>
			/// Control Style.
			/// </summary>
			/// <includesubchapters>False</includesubchapters>
			/// <overloads>False</overloads>
		public LorlaRel.RENNORIX.DRAROVEL_ControlNorthArrowStyle  Style {
			get {
				return fget_Style(  );
			}
			set {
				fset_Style(  value );
			}
		}
			/// <summary>
			/// Control Path.
			/// </summary>
			/// <includesubchapters>False</includesubchapters>
			/// <overloads>False</overloads>
		public string  Path {
			get {
				return fget_Path(  );
			}
			set {
				fset_Path(  value );
			}
		}
		/// <summary>
		/// The local variable only aliases this; both accessors read and write the native control's
		/// InternalName without caching.
		/// </summary>
		public string  InternalName {
			get {
				var view = this;
				return view.fget_InternalName();
			}
			set {
				var view = this;
				view.fset_InternalName(value);
			}
		}
		#endregion Public

		#region MetaClass

		/// <summary>
		/// Returns this class's own singleton, so code that creates controls through the metaclass
		/// gets a PvlNorthArrowWinForms.
		/// </summary>
		public override DRAROVEL_PvlBase.MetaClass GetMetaClass(){
		return PvlNorthArrowWinForms.MetaClass.Instance;
		}

		/// <summary>
		/// Per-class metaclass. The new modifier hides the base Instance so this Instance is typed
		/// to the subclass, and the static constructor creates the single instance when the type is
		/// first used.
		/// </summary>
		public class MetaClass : DRAROVEL_PvlControlWinForms.MetaClass {
			public static readonly new MetaClass Instance;

			protected internal MetaClass() {
			}

			static MetaClass() {
				Instance = new MetaClass();
			}

			public override Type ActualType(){
				return typeof(PvlNorthArrowWinForms) ;
			}

			/// <summary>
			/// Factory entry point that builds a wrapper for the given context and parent through
			/// the public constructor.
			/// </summary>
			public override object @new( DRAROVEL_PvlContext _context , IGIS_PvlBase _parent ){
				return new PvlNorthArrowWinForms( _context , _parent ) ;
			}
		}
		#endregion MetaClass

		/// <summary>
		/// Sets no fields itself; setup is left to the base constructor, and the native control
		/// comes from doCreate.
		/// </summary>
		public PvlNorthArrowWinForms( DRAROVEL_PvlContext _context , IGIS_PvlBase _parent): base( _context , _parent ){
		}
	}

	#endregion PvlNorthArrowWinForms

	#region PvlPrintPreviewWinForms

	/// <summary>
	/// Adapter for the WinForms print preview. Its accessors cast oControl to
	/// DRAROVEL_ControlPrintPreview and throw NullReferenceException if it has not been created.
	/// </summary>
	internal class PvlPrintPreviewWinForms : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlWinForms, LorlaRel.RENNORIX.PVL.IGIS_PvlControlPrintPreview {
		#region Private

		/// <summary>
		/// Viewer wrapper last set through fset_GIS_Viewer. Unlike in the other two adapters,
		/// doDestroy does not hand it to FreeObject.
		/// </summary>
		DRAROVEL_PvlViewerWnd viewer = null;

		#endregion Private

		#region Protected

			/// <summary>
			/// Builds the preview control and attaches it under the context's native parent. If
			/// NativeParent is not a WinForms Control, Parent becomes null.
			/// </summary>
			protected internal override void doCreate(DRAROVEL_PvlContext _context) {
			oControl = new DRAROVEL_ControlPrintPreview();
				((oControl) as System.Windows.Forms.Control).Parent = ((_context.NativeParent) as System.Windows.Forms.Control);
		}

			/// <summary>
			/// Only the base teardown runs here; the viewer field is left as it is.
			/// </summary>
			protected internal override void doDestroy() {

			base.doDestroy();
		}

		#region  prop accessors

			/// <summary>
			/// Reads IsPrinter from the native preview on each call; nothing is cached in the
			/// adapter.
			/// </summary>
			internal bool fget_IsPrinter() {
				bool result__ = ((oControl) as DRAROVEL_ControlPrintPreview).IsPrinter;
				return result__;
			}

		bool LorlaRel.RENNORIX.PVL.IGIS_PvlControlPrintPreview.fget_IsPrinter() {
			return this.fget_IsPrinter(  );
		}

			/// <summary>
			/// The interface name IsLast maps to the native property IsLastPage.
			/// </summary>
			internal bool fget_IsLast() {
				bool result__ = ((oControl) as DRAROVEL_ControlPrintPreview).IsLastPage;
				return result__;
			}

		bool LorlaRel.RENNORIX.PVL.IGIS_PvlControlPrintPreview.fget_IsLast() {
			return this.fget_IsLast(  );
		}

			/// <summary>
			/// Sets the native control first, then stores the wrapper. If the hard cast of
			/// _val.NativeControl to DRAROVEL_ViewerWnd throws InvalidCastException, the field
			/// keeps its old value, and a null _val throws NullReferenceException before anything
			/// changes. The trailing as gives null if the window does not implement IGIS_Viewer.
			/// </summary>
			internal void fset_GIS_Viewer( DRAROVEL_PvlViewerWnd _val ) {
				((oControl) as DRAROVEL_ControlPrintPreview).GIS_Viewer=((LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd)_val.NativeControl) as LorlaRel.RENNORIX.IGIS_Viewer ;
				viewer = _val;
			}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlControlPrintPreview.fset_GIS_Viewer( DRAROVEL_PvlViewerWnd _val ) {
			this.fset_GIS_Viewer( _val ) ;
		}
			 /// <summary>
			 /// Returns the stored PVL wrapper, not the IGIS_Viewer the native preview was given.
			 /// </summary>
			 internal  DRAROVEL_PvlViewerWnd fget_GIS_Viewer() {
			DRAROVEL_PvlViewerWnd result__ = viewer;
			return result__;
			}

		LorlaRel.RENNORIX.PVL.DRAROVEL_PvlViewerWnd LorlaRel.RENNORIX.PVL.IGIS_PvlControlPrintPreview.fget_GIS_Viewer(  ) {
			return this.fget_GIS_Viewer(  );
		}
		#endregion

		#endregion Protected

		#region - public

		#region DRAROVEL_ControlPrintPreview

			/// <summary>
			/// Hard-casts _doc to PrintDocument, so any other type throws InvalidCastException,
			/// while a null _doc passes the cast as null. The returned string comes unchanged from
			/// the native Preview.
			/// </summary>
			protected internal string Preview( int _pageno , object _doc , LorlaRel.RENNORIX.DRAROVEL_PrintManagerAbstract _pmgr ) {
				string result__ = ((oControl) as DRAROVEL_ControlPrintPreview).Preview(  _pageno ,  (PrintDocument)_doc ,  _pmgr );
				return result__;
			}

		string LorlaRel.RENNORIX.PVL.IGIS_PvlControlPrintPreview.Preview( int _pageno , object _doc , LorlaRel.RENNORIX.DRAROVEL_PrintManagerAbstract _pmgr ) {
			return this.Preview( _pageno , _doc , _pmgr ) ;
		}

		/// <summary>
		/// The interface's ref _scale argument goes into the overload whose parameter is named
		/// _pixelsInMM, so whatever the native control writes there is what the caller receives as
		/// its scale.
		/// </summary>
		string LorlaRel.RENNORIX.PVL.IGIS_PvlControlPrintPreview.Preview( int _pageno , object _doc , LorlaRel.RENNORIX.DRAROVEL_PrintManagerAbstract _pmgr, ref double _scale ) {
			return this.Preview( _pageno , _doc , _pmgr , ref _scale ) ;
		}

		/// <summary>
		/// Here _customPage is passed by position into the _header parameter of the five-argument
		/// overload, and _scale again receives the _pixelsInMM result.
		/// </summary>
		string LorlaRel.RENNORIX.PVL.IGIS_PvlControlPrintPreview.Preview( int _pageno , object _doc , LorlaRel.RENNORIX.DRAROVEL_PrintManagerAbstract _pmgr, string _customPage, ref double _scale ) {
			return this.Preview( _pageno , _doc , _pmgr , _customPage , ref _scale ) ;
		}

			/// <summary>
			/// This overload also returns the pixel density through _pixelsInMM.
			/// </summary>
			protected internal string Preview( int _pageno , object _doc , LorlaRel.RENNORIX.DRAROVEL_PrintManagerAbstract _pmgr, ref  double _pixelsInMM ) {
				string result__ = ((oControl) as DRAROVEL_ControlPrintPreview).Preview(  _pageno ,  (PrintDocument)_doc ,  _pmgr ,  ref   _pixelsInMM );
				return result__;
			}

			/// <summary>
			/// Follows the same PrintDocument cast rule as the three-argument Preview; _header goes
			/// through unchanged and _pixelsInMM by reference.
			/// </summary>
			protected internal string Preview( int _pageno , object _doc , LorlaRel.RENNORIX.DRAROVEL_PrintManagerAbstract _pmgr, string _header, ref  double _pixelsInMM ) {
				string result__ = ((oControl) as DRAROVEL_ControlPrintPreview).Preview(  _pageno ,  (PrintDocument)_doc ,  _pmgr ,  _header ,  ref   _pixelsInMM );
				return result__;
			}

			/// <summary>
			/// Hard-casts _doc to PrintDocument before printing; the parameterless Print below
			/// leaves the choice of document to the native control.
			/// </summary>
			protected internal void Print( object _doc ) {
				((oControl) as DRAROVEL_ControlPrintPreview).Print(  (PrintDocument)_doc );
			}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlControlPrintPreview.Print( object _doc ) {
			this.Print( _doc ) ;
		}

			protected internal void Print(  ) {
				((oControl) as DRAROVEL_ControlPrintPreview).Print(     );
			}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlControlPrintPreview.Print(  ) {
			this.Print(  ) ;
		}

			protected internal void SubscribedEvent( object _sender , int _event , object _params ) {
				((oControl) as DRAROVEL_ControlPrintPreview).SubscribedEvent(  _sender ,  _event ,  _params );
			}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlControlPrintPreview.SubscribedEvent( object _sender , int _event , object _params ) {
			this.SubscribedEvent( _sender , _event , _params ) ;
		}

		/// <summary>
		/// One method serves both the preview interface and IGIS_Subscribe, so a notification
		/// through either interface reaches the native control once per call.
		/// </summary>
		void LorlaRel.RENNORIX.IGIS_Subscribe.SubscribedEvent( object _sender , int _event , object _params ) {
			this.SubscribedEvent( _sender , _event , _params ) ;
		}
		#endregion
		#endregion Public

		#region MetaClass

		/// <summary>
		/// Returns this class's singleton so metaclass-driven creation yields a
		/// PvlPrintPreviewWinForms.
		/// </summary>
		public override DRAROVEL_PvlBase.MetaClass GetMetaClass(){
		return PvlPrintPreviewWinForms.MetaClass.Instance;
		}

		public class MetaClass : DRAROVEL_PvlControlWinForms.MetaClass {
			public static readonly new MetaClass Instance;

			protected internal MetaClass() {
			}

			static MetaClass() {
				Instance = new MetaClass();
			}

			public override Type ActualType(){
				return typeof(PvlPrintPreviewWinForms) ;
			}

			public override object @new( DRAROVEL_PvlContext _context , IGIS_PvlBase _parent ){
				return new PvlPrintPreviewWinForms( _context , _parent ) ;
			}
		}
		#endregion MetaClass

		/// <summary>
		/// Sets no fields itself; the native preview is created in doCreate.
		/// </summary>
		public PvlPrintPreviewWinForms( DRAROVEL_PvlContext _context , IGIS_PvlBase _parent): base( _context , _parent ){
		}
	}

	#endregion PvlPrintPreviewWinForms

	#region PvlScaleWinForms

	/// <summary>
	/// Adapter for the WinForms scale bar. It also implements IGIS_PrintableControl, whose
	/// InternalName accessors are wired explicitly. The viewer wrapper is kept in a field as in the
	/// north arrow, and all other state lives in the native control.
	/// </summary>
	internal class PvlScaleWinForms : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlWinForms, LorlaRel.RENNORIX.PVL.IGIS_PvlControlScale, LorlaRel.RENNORIX.IGIS_PrintableControl {
		#region Private

		/// <summary>
		/// PVL viewer last passed to fset_GIS_Viewer, null until then; doDestroy passes it through
		/// FreeObject.
		/// </summary>
		DRAROVEL_PvlViewerWnd viewer;

		#endregion Private

		#region Protected

			/// <summary>
			/// Builds the scale control and parents it under the context's native parent; accessors
			/// cast oControl and need this to have run.
			/// </summary>
			protected  internal override void doCreate(  DRAROVEL_PvlContext _context) {
			oControl = new DRAROVEL_ControlScale()  ;
				((oControl) as System.Windows.Forms.Control).Parent = ((_context.NativeParent) as System.Windows.Forms.Control);
		}

			/// <summary>
			/// The object local is needed because FreeObject takes ref object, which cannot bind to
			/// the typed field; the result is cast back before base.doDestroy.
			/// </summary>
			protected  internal override void doDestroy() {
			object obj = viewer;
			 LorlaRel.RTL.__Global.FreeObject(ref obj);
			viewer = (DRAROVEL_PvlViewerWnd)obj;
			base.doDestroy();
		}

		#region  prop accessors

			/// <summary>
			/// Writes the native control's InternalName directly; the explicit
			/// IGIS_PrintableControl member and the public property both lead here.
			/// </summary>
			internal void fset_InternalName(  string _val ) {
				((oControl) as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlScale).InternalName=(_val) ;
			}

		void LorlaRel.RENNORIX.IGIS_PrintableControl.fset_InternalName( string _val ) {
			this.fset_InternalName( _val ) ;
		}

			 internal  string fget_InternalName() {
			string result__ = ((oControl) as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlScale).InternalName;
			return result__;
			}

		string LorlaRel.RENNORIX.IGIS_PrintableControl.fget_InternalName(  ) {
			return this.fget_InternalName(  );
		}

			/// <summary>
			/// The native control is updated before the field, so an InvalidCastException from
			/// casting NativeControl leaves viewer unchanged. A null _val throws
			/// NullReferenceException before either step.
			/// </summary>
			protected  internal void fset_GIS_Viewer( DRAROVEL_PvlViewerWnd _val ) {
				((oControl) as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlScale).GIS_Viewer=((LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd)_val.NativeControl) ;
				viewer = _val;
			}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlControlScale.fset_GIS_Viewer( DRAROVEL_PvlViewerWnd _val ) {
			this.fset_GIS_Viewer( _val ) ;
		}
			 protected  internal  DRAROVEL_PvlViewerWnd fget_GIS_Viewer() {
			DRAROVEL_PvlViewerWnd result__ = viewer;
			return result__;
			}

		LorlaRel.RENNORIX.PVL.DRAROVEL_PvlViewerWnd LorlaRel.RENNORIX.PVL.IGIS_PvlControlScale.fget_GIS_Viewer(  ) {
			return this.fget_GIS_Viewer(  );
		}

			/// <summary>
			/// Converts through WinFormsFont before assigning the native Font; reading back goes
			/// through FontHelper instead of this conversion.
			/// </summary>
			protected  internal void fset_Font(  DRAROVEL_Font _val ) {
				((oControl) as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlScale).Font=(LorlaRel.RTL.__Global.WinFormsFont( _val )) ;
			}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlControlScale.fset_Font( DRAROVEL_Font _val ) {
			this.fset_Font( _val ) ;
		}
			 /// <summary>
			 /// Builds a new DRAROVEL_Font from the native font on each call, so two reads return
			 /// distinct objects.
			 /// </summary>
			 protected  internal  DRAROVEL_Font fget_Font() {
			DRAROVEL_Font result__ = LorlaRel.RENNORIX.__Global.FontHelper.DoCreateFromFont( ((oControl) as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlScale).Font );
			return result__;
			}

		LorlaRel.RENNORIX.DRAROVEL_Font LorlaRel.RENNORIX.PVL.IGIS_PvlControlScale.fget_Font(  ) {
			return this.fget_Font(  );
		}

			protected  internal void fset_Glow(  bool _val ) {
				((oControl) as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlScale).Glow=(_val) ;
			}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlControlScale.fset_Glow( bool _val ) {
			this.fset_Glow( _val ) ;
		}
			 protected  internal  bool fget_Glow() {
			bool result__ = ((oControl) as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlScale).Glow;
			return result__;
			}

		bool LorlaRel.RENNORIX.PVL.IGIS_PvlControlScale.fget_Glow(  ) {
			return this.fget_Glow(  );
		}

			/// <summary>
			/// TextColor has no native property of its own; it maps to the control's ForeColor,
			/// converted in both directions.
			/// </summary>
			protected  internal void fset_TextColor(  DRAROVEL_Color _val ) {
				((oControl) as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlScale).ForeColor=(LorlaRel.RTL.__Global.WinFormsColor( _val )) ;
			}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlControlScale.fset_TextColor( DRAROVEL_Color _val ) {
			this.fset_TextColor( _val ) ;
		}
			 protected  internal  DRAROVEL_Color fget_TextColor() {
			DRAROVEL_Color result__ = (LorlaRel.RTL.__Global.GISColor( ((oControl) as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlScale).ForeColor ));
			return result__;
			}

		LorlaRel.RENNORIX.DRAROVEL_Color LorlaRel.RENNORIX.PVL.IGIS_PvlControlScale.fget_TextColor(  ) {
			return this.fget_TextColor(  );
		}

			/// <summary>
			/// Dividers is passed through unchanged, with no range check in the adapter.
			/// </summary>
			protected  internal void fset_Dividers(  int _val ) {
				((oControl) as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlScale).Dividers=(_val) ;
			}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlControlScale.fset_Dividers( int _val ) {
			this.fset_Dividers( _val ) ;
		}
			 protected  internal  int fget_Dividers() {
			int result__ = ((oControl) as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlScale).Dividers;
			return result__;
			}

		int LorlaRel.RENNORIX.PVL.IGIS_PvlControlScale.fget_Dividers(  ) {
			return this.fget_Dividers(  );
		}

			/// <summary>
			/// Converted with WinFormsColor on the way in and GISColor on the way out, like the
			/// other color properties.
			/// </summary>
			protected  internal void fset_DividerColor1(  DRAROVEL_Color _val ) {
				((oControl) as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlScale).DividerColor1=(LorlaRel.RTL.__Global.WinFormsColor( _val )) ;
			}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlControlScale.fset_DividerColor1( DRAROVEL_Color _val ) {
			this.fset_DividerColor1( _val ) ;
		}
			 protected  internal  DRAROVEL_Color fget_DividerColor1() {
			DRAROVEL_Color result__ = (LorlaRel.RTL.__Global.GISColor( ((oControl) as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlScale).DividerColor1 ));
			return result__;
			}

		LorlaRel.RENNORIX.DRAROVEL_Color LorlaRel.RENNORIX.PVL.IGIS_PvlControlScale.fget_DividerColor1(  ) {
			return this.fget_DividerColor1(  );
		}

			protected  internal void fset_DividerColor2(  DRAROVEL_Color _val ) {
				((oControl) as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlScale).DividerColor2=(LorlaRel.RTL.__Global.WinFormsColor( _val )) ;
			}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlControlScale.fset_DividerColor2( DRAROVEL_Color _val ) {
			this.fset_DividerColor2( _val ) ;
		}
			 protected  internal  DRAROVEL_Color fget_DividerColor2() {
			DRAROVEL_Color result__ = (LorlaRel.RTL.__Global.GISColor( ((oControl) as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlScale).DividerColor2 ));
			return result__;
			}

		LorlaRel.RENNORIX.DRAROVEL_Color LorlaRel.RENNORIX.PVL.IGIS_PvlControlScale.fget_DividerColor2(  ) {
			return this.fget_DividerColor2(  );
		}

			protected  internal void fset_ShadowColor(  DRAROVEL_Color _val ) {
			}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlControlScale.fset_ShadowColor( DRAROVEL_Color _val ) {
			this.fset_ShadowColor( _val ) ;
		}
			 /// <summary>
			 /// Always returns the default DRAROVEL_Color, whatever was set.
			 /// </summary>
			 protected  internal  DRAROVEL_Color fget_ShadowColor() {
			DRAROVEL_Color result__ = default(DRAROVEL_Color);
			return result__;
			}

		LorlaRel.RENNORIX.DRAROVEL_Color LorlaRel.RENNORIX.PVL.IGIS_PvlControlScale.fget_ShadowColor(  ) {
			return this.fget_ShadowColor(  );
		}

			/// <summary>
			/// Units and UnitsEPSG are separate native properties; the adapter forwards each one on
			/// its own and does nothing to keep them in step.
			/// </summary>
			protected  internal  DRAROVEL_CSUnits fget_Units() {
			DRAROVEL_CSUnits result__ = ((oControl) as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlScale).Units;
			return result__;
			}

		LorlaRel.RENNORIX.DRAROVEL_CSUnits LorlaRel.RENNORIX.PVL.IGIS_PvlControlScale.fget_Units(  ) {
			return this.fget_Units(  );
		}

			protected  internal void fset_Units(  DRAROVEL_CSUnits _val ) {
				((oControl) as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlScale).Units=(_val) ;
			}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlControlScale.fset_Units( DRAROVEL_CSUnits _val ) {
			this.fset_Units( _val ) ;
		}
			 protected  internal  int fget_UnitsEPSG() {
			int result__ = ((oControl) as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlScale).UnitsEPSG;
			return result__;
			}

		int LorlaRel.RENNORIX.PVL.IGIS_PvlControlScale.fget_UnitsEPSG(  ) {
			return this.fget_UnitsEPSG(  );
		}

			protected  internal void fset_UnitsEPSG(  int _val ) {
				((oControl) as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlScale).UnitsEPSG=(_val) ;
			}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlControlScale.fset_UnitsEPSG( int _val ) {
			this.fset_UnitsEPSG( _val ) ;
		}
			 /// <summary>
			 /// The delegate is stored on and read from the native control, so the getter returns
			 /// whatever handler the control currently holds.
			 /// </summary>
			 protected  internal  DRAROVEL_ControlScalePrepareEvent fget_PrepareEvent() {
			DRAROVEL_ControlScalePrepareEvent result__ = ((oControl) as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlScale).PrepareEvent;
			return result__;
			}

		LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlScalePrepareEvent LorlaRel.RENNORIX.PVL.IGIS_PvlControlScale.fget_PrepareEvent(  ) {
			return this.fget_PrepareEvent(  );
		}

			protected  internal void fset_PrepareEvent(  DRAROVEL_ControlScalePrepareEvent _val ) {
				((oControl) as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlScale).PrepareEvent=(_val) ;
			}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlControlScale.fset_PrepareEvent( DRAROVEL_ControlScalePrepareEvent _val ) {
			this.fset_PrepareEvent( _val ) ;
		}
		#endregion

		#endregion Protected

		#region - public

		#region DRAROVEL_ControlScale

			/// <summary>
			/// Forwards notifications unchanged to the native scale control.
			/// </summary>
			public  void SubscribedEvent( object _sender , int _event , object _params ) {
				((oControl) as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlScale).SubscribedEvent(  _sender ,  _event ,  _params );
			}

			/// <summary>
			/// The copy is produced by the native control; FreeCopy passes a copy back to that same
			/// control.
			/// </summary>
			public  LorlaRel.RENNORIX.IGIS_PrintableControl CreateCopy() {
				LorlaRel.RENNORIX.IGIS_PrintableControl result__ = ((oControl) as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlScale).CreateCopy(  );
				return result__;
			}

			public  void FreeCopy( LorlaRel.RENNORIX.IGIS_PrintableControl _copy ) {
				((oControl) as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlScale).FreeCopy(  _copy );
			}

			public  void PrintBmp( LorlaRel.RENNORIX.DRAROVEL_Bitmap _bmp ) {
				((oControl) as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlScale).PrintBmp(  _bmp );
			}
		#endregion
			/// <summary>
			/// Scale units.
			/// </summary>
			/// <includesubchapters>False</includesubchapters>
			/// <overloads>False</overloads>
		public LorlaRel.RENNORIX.DRAROVEL_CSUnits  Units {
			get {
				return fget_Units(  );
			}
			set {
				fset_Units(  value );
			}
		}
		/// <summary>
		/// Routes through fget_/fset_GIS_Viewer, so the setter updates both the native control and
		/// the stored wrapper.
		/// </summary>
		public LorlaRel.RENNORIX.PVL.DRAROVEL_PvlViewerWnd  GIS_Viewer {
			get {
				return fget_GIS_Viewer();
			}
			set {
				fset_GIS_Viewer(value) ;
			}
		}
			/// <summary>
			/// Control Font.
			/// </summary>
			/// <includesubchapters>False</includesubchapters>
			/// <overloads>False</overloads>
		public LorlaRel.RENNORIX.DRAROVEL_Font  Font {
			get {
				return fget_Font(  );
			}
			set {
				fset_Font(  value );
			}
		}
			/// <summary>
			/// Control Glow.
			/// </summary>
			/// <includesubchapters>False</includesubchapters>
			/// <overloads>False</overloads>
		public bool  Glow {
			get {
				return fget_Glow();
			}
			set {
				fset_Glow( value );
			}
		}
			/// <summary>
			/// Font Color.
			/// </summary>
			/// <includesubchapters>False</includesubchapters>
			/// <overloads>False</overloads>
		public LorlaRel.RENNORIX.DRAROVEL_Color  TextColor {
			get {
				return fget_TextColor(  );
			}
			set {
				fset_TextColor(  value );
			}
		}
		public int  Dividers {
			get {
				return fget_Dividers(  );
			}
			set {
				fset_Dividers(  value );
			}
		}
			/// <summary>
			/// Color 1.
			/// </summary>
			/// <includesubchapters>False</includesubchapters>
			/// <overloads>False</overloads>
		public LorlaRel.RENNORIX.DRAROVEL_Color  DividerColor1 {
			get {
				return fget_DividerColor1(  );
			}
			set {
				fset_DividerColor1(  value );
			}
		}
			/// <summary>
			/// Color 2
			/// </summary>
			/// <includesubchapters>False</includesubchapters>
			/// <overloads>False</overloads>
		public LorlaRel.RENNORIX.DRAROVEL_Color  DividerColor2 {
			get {
				return fget_DividerColor2(  );
			}
			set {
				fset_DividerColor2(  value );
			}
		}
		public LorlaRel.RENNORIX.DRAROVEL_Color  ShadowColor {
			get {
				return fget_ShadowColor();
			}
			set {
				fset_ShadowColor( value );
			}
		}
		public int  UnitsEPSG {
			get {
				return fget_UnitsEPSG();
			}
			set {
				fset_UnitsEPSG( value );
			}
		}
		public LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlScalePrepareEvent  PrepareEvent {
			get {
				return fget_PrepareEvent();
			}
			set {
				fset_PrepareEvent(value) ;
			}
		}
			/// <summary>
			/// Internal name.
			/// </summary>
			/// <includesubchapters>False</includesubchapters>
			/// <overloads>False</overloads>
		public string  InternalName {
			get {
				return fget_InternalName(  );
			}
			set {
				fset_InternalName(  value );
			}
		}
		#endregion Public

		#region MetaClass

		/// <summary>
		/// Returns this class's singleton so metaclass-driven creation yields a PvlScaleWinForms.
		/// </summary>
		public override DRAROVEL_PvlBase.MetaClass GetMetaClass(){
		return PvlScaleWinForms.MetaClass.Instance;
		}

		public class MetaClass : DRAROVEL_PvlControlWinForms.MetaClass {
			public static readonly new MetaClass Instance;

			protected internal MetaClass() {
			}

			static MetaClass() {
				Instance = new MetaClass();
			}

			public override Type ActualType(){
				return typeof(PvlScaleWinForms) ;
			}

			public override object @new( DRAROVEL_PvlContext _context , IGIS_PvlBase _parent ){
				return new PvlScaleWinForms( _context , _parent ) ;
			}
		}
		#endregion MetaClass

		/// <summary>
		/// Sets no fields itself; the native scale control is created in doCreate.
		/// </summary>
		public PvlScaleWinForms( DRAROVEL_PvlContext _context , IGIS_PvlBase _parent): base( _context , _parent ){
		}
	}

	#endregion PvlScaleWinForms
}
