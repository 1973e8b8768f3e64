namespace LorlaRel.RENNORIX
{
	using System.IO.Compression;
	using System;

	using LorlaRel.RTL;
	using LorlaRel.XML;

	/// <summary>
	/// LorlaRel layer Registration helper.
	/// </summary>
	public class DRAROVEL_RegistredLayers
	{
	#region Public Methods

			/// <summary>
			/// Create a new layer based on a registered layer with given path.
			/// </summary>
			/// <param name="_name">
			/// layer name
			/// </param>
			/// <param name="_path">
			/// path to the file that should be associated with a layer
			/// </param>
			/// <returns>
			/// layer object if a path exists on disk or if storage is recognized;
			/// null otherwise
			/// </returns>
			public static DRAROVEL_Layer GisCreateLayer(
				       string _name,
				       string _path
				   ) { 
				// Returns whatever the global factory produces, including null when the path is
				// neither on disk nor a recognized storage.
				DRAROVEL_Layer lay = __Global.GisCreateLayer( _name, _path ) ;
				return lay as DRAROVEL_Layer ;
			}

			/// <summary>
			///  Return a string of supported extensions for opening or saving.
			/// </summary>
			/// <param name="_mode">
			/// list mode
			/// </param>
			/// <param name="_save">
			/// true if extensions list is requested for saving; false for opening;
			/// </param>
			/// <returns>
			/// string of supported extensions
			/// </returns>
			public static string GisSupportedFiles(
				DRAROVEL_FileType _mode,
				bool _save
			)
			{
				// Both overloads pass straight through to the global registry, so the returned
				// list reflects only drivers registered so far.
				return __Global.GisSupportedFiles( _mode, _save ) ;
			}

			/// <summary>
			///  Return a string of supported formats for opening or saving.
			/// </summary>
			/// <param name="_mode">
			/// list mode
			/// </param>
			/// <param name="_save">
			/// true if extensions list is requested for saving; false for opening;
			/// </param>
			/// <param name="_fileformats">
			/// list of individual formats or complete extensions list
			/// </param>
			/// <returns>
			/// string of supported formats
			/// </returns>
			public static string GisSupportedFiles(
				DRAROVEL_FileType _mode,
				bool _save,
				bool _fileformats
			)
			{
				return __Global.GisSupportedFiles( _mode, _save, _fileformats ) ;
			}

		   /// <summary>
		   /// Register a new layer class. If such name exists, it will be replaced.
		   /// </summary>
		   /// <param name="_driverName">
		   /// driver name
		   /// </param>
		   /// <param name="_driverInfo">
		   /// driver info
		   /// </param>
		   /// <param name="_class">
		   /// class to be registered
		   /// </param>
		   /// <param name="_extensions">
		   /// semicolon separated list of extensions (.shp;.wld) that class will
		   /// recognize
		   /// </param>
		   /// <param name="_layerType">
		   /// keep a display priority in particular class
		   /// </param>
		   /// <param name="_formatType">
		   /// type of format
		   /// </param>
		   /// <param name="_operations">
		   /// supported operation
		   /// </param>
		   public static void RegisterLayer(string _driverName,
										   string _driverInfo,
										   DRAROVEL_Layer.MetaClass _class,
										   string _extensions,
										   DRAROVEL_RegisteredLayerType _layerType,
										   DRAROVEL_RegisteredFormatType _formatType,
										   int _operations)
		   {
			   // Shorter overloads let the global registry supply the common flag and priority
			   // they omit.
			   __Global.RegisterLayer(_driverName, _driverInfo, _class, _extensions, _layerType, _formatType, _operations) ;
		   }

		   /// <summary>
		   /// Register a new layer class. If such name exists, it will be replaced.
		   /// </summary>
		   /// <param name="_driverName">
		   /// driver name
		   /// </param>
		   /// <param name="_driverInfo">
		   /// driver info
		   /// </param>
		   /// <param name="_class">
		   /// class to be registered
		   /// </param>
		   /// <param name="_extensions">
		   /// semicolon separated list of extensions (.shp;.wld) that class will
		   /// recognize
		   /// </param>
		   /// <param name="_layerType">
		   /// keep a display priority in particular class
		   /// </param>
		   /// <param name="_formatType">
		   /// type of format
		   /// </param>
		   /// <param name="_operations">
		   /// supported operation
		   /// </param>
		   /// <param name="_common">
		   /// if common then layer is not visible explicitly in menus
		   /// </param>
		   public static void RegisterLayer(string _driverName,
										   string _driverInfo,
										   DRAROVEL_Layer.MetaClass _class,
										   string _extensions,
										   DRAROVEL_RegisteredLayerType _layerType,
										   DRAROVEL_RegisteredFormatType _formatType,
										   int _operations,
										   bool _common)
		   {
			   __Global.RegisterLayer(_driverName, _driverInfo, _class, _extensions, _layerType, _formatType, _operations, _common) ;
		   }

		   /// <summary>
		   /// Register a new layer class. If such name exists, it will be replaced.
		   /// </summary>
		   /// <param name="_driverName">
		   /// driver name
		   /// </param>
		   /// <param name="_driverInfo">
		   /// driver info
		   /// </param>
		   /// <param name="_class">
		   /// class to be registered
		   /// </param>
		   /// <param name="_extensions">
		   /// semicolon separated list of extensions (.shp;.wld) that class will
		   /// recognize
		   /// </param>
		   /// <param name="_layerType">
		   /// keep a display priority in particular class
		   /// </param>
		   /// <param name="_formatType">
		   /// type of format
		   /// </param>
		   /// <param name="_operations">
		   /// supported operation
		   /// </param>
		   /// <param name="_priority">
			/// internal priority used while registering multiple layers
			/// dealing with the same file extesion
		   /// </param>
		   /// <param name="_common">
		   /// if common then layer is not visible explicitly in menus
		   /// </param>
		   public static void RegisterLayer(string _driverName,
										   string _driverInfo,
										   DRAROVEL_Layer.MetaClass _class,
										   string _extensions,
										   DRAROVEL_RegisteredLayerType _layerType,
										   DRAROVEL_RegisteredFormatType _formatType,
										   int _operations,
										   int _priority,
										   bool _common)
		   {
			   // Priority only matters when more than one registered class claims the same
			   // extension.
			   __Global.RegisterLayer(_driverName, _driverInfo, _class, _extensions, _layerType, _formatType, _operations, _priority, _common) ;
		   }

		   /// <summary>
		   /// Change priority for a given driver.
		   /// </summary>
		   /// <param name="_driverName">
		   /// driver name
		   /// </param>
		   /// <param name="_priority">
		   /// new priority to be set
		   /// </param>
		   public static void SetDriverPriority(string _driverName,
											   int _priority
		   )
		   {
			   // Affects later lookups only; layers already created keep the class they were made
			   // with.
			   __Global.SetDriverPriority(_driverName, _priority) ;
		   }

	#endregion Public Methods
	}

	/// <summary>
	/// Registered class.
	/// </summary>
	public class DRAROVEL_RegistredLayer
	{
	#region Fields

			/// <summary>
			/// Metaclass
			/// </summary>
			public DRAROVEL_Layer.MetaClass LayerClass ;

		
			/// <summary>
			/// Class reference
			/// </summary>
			public Type LayerClassEx ;

			/// <summary> 
			/// Semicolon separated list of extensions (.shp;.wld) that class will
			/// recognize.
			/// </summary>
			public string Extensions ;

			/// <summary>
			/// Default layer type.
			/// </summary>
			public DRAROVEL_RegisteredLayerType LayerType;

			/// <summary>
			/// Type of format.
			/// </summary>
			public DRAROVEL_RegisteredFormatType FormatType;

			/// <summary>
			/// Supported operation
			/// </summary>
			public int Operations;

			/// <summary>
			/// Driver name
			/// </summary>
			public string DriverName;

			/// <summary>
			/// More human readable information
			/// </summary>
			public string DriverInfo;

			/// <summary>
			/// Internal priority used while registering multiple layers dealing
			/// with the same file extesion
			/// </summary>
			public int Priority; 

			/// <summary>
			/// If common then layer is not visible explicitly in menus.
			/// </summary>
			public bool Common;

	#endregion Fields
	}

	
	#region DRAROVEL_RendererContext

		/// <summary>
		///   Class contains all cached result of operations and data, like synced
		///   temporary bitmaps or progressive (temporary) drawing status.
		/// </summary>
		public class DRAROVEL_RendererContext : DRAROVEL_BaseObjectDisposable {

			#region internal fields

				/// <summary>
				///   This is a helper class that contains all information about the
				///   progressive updates.
				/// </summary>
				internal DRAROVEL_ViewerHelperRun progressiveHelper ;

				/// <summary>
				///   This is base map renderered from LayerBase.
				/// </summary>
				internal object baseMap ;

				/// <summary>
				///   Free BaseMap flag.
				/// </summary>
				internal bool baseMapOwned ;

				/// <summary>
				///   This is selection renderered from all SelectionLayers.
				/// </summary>
				internal object selection ;

				/// <summary>
				///   Free Selection flag.
				/// </summary>
				internal bool selectionOwned ;

				/// <summary>
				///   This is Charts renderered from ChartsLayers.
				/// </summary>
				internal object charts ;

				/// <summary>
				///   Free Charts flag.
				/// </summary>
				internal bool chartsOwned ;

				/// <summary>
				///   This is Labels renderered from LabelsLayers.
				/// </summary>
				internal object labels ;

				/// <summary>
				///   Free Labels flag.
				/// </summary>
				internal bool labelsOwned ;

				/// <summary>
				///   Native drawing context.
				/// </summary>
				internal object nativeContext ;

				/// <summary>
				///   Internal drawing context factory.
				/// </summary>
				internal object contextFactory ;

				/// <summary>
				///   Source drawing context.
				/// </summary>
				internal object sourceContext ;

			#endregion internal fields


		#region Constructors

				/// <summary>
				/// Create an empty context.
				/// </summary>
				public DRAROVEL_RendererContext()
				{
					// Goes through the property setter, which casts to the helper type, so any
					// other object type ends up stored as null.
					ProgressiveHelper = null ;
					baseMap = null ;
					baseMapOwned = false ;
					selection = null ;
					selectionOwned = false ;
					charts = null ;
					chartsOwned = false ;
					labels = null ;
					labelsOwned = false ;
				}

		#endregion Constructors

		#region Internal Methods

				/// <summary>
				/// A buffer counts as on demand when the context owns the slot but holds no bitmap,
				/// e.g. after AssignBaseMap(null, true); owned and null means it must be
				/// regenerated each sync.
				/// </summary>
				internal bool baseMapOnDemand()
				{
					return ( ( baseMap == null ) && ( baseMapOwned ) ) ;
				}

				internal bool selectionOnDemand()
				{
					return ( ( selection == null ) && ( selectionOwned ) ) ;
				}

				internal bool chartsOnDemand()
				{
					return ( ( charts == null ) && ( chartsOwned ) ) ;
				}

				internal bool labelsOnDemand()
				{
					return ( ( labels == null ) && ( labelsOwned ) ) ;
				}

		#endregion Internal Methods

		#region Public Methods

				/// <summary>
				/// Clear a context.
				/// </summary>
				public void Clear(
				)
				{
					// Resetting the flag after freeing keeps a second Clear, or a Clear before
					// destroy, from freeing the same object twice.
					if( baseMapOwned ) {
						LorlaRel.RTL.__Global.FreeObject( ref baseMap ) ;
						baseMapOwned = false ;
					} else 
						baseMap = null ;

					if( selectionOwned ) {
						LorlaRel.RTL.__Global.FreeObject( ref selection ) ;
						selectionOwned = false ;
					} else 
						selection = null ;

					if( chartsOwned ) {
						LorlaRel.RTL.__Global.FreeObject( ref charts ) ;
						chartsOwned = false ;
					} else 
						charts = null ;

					if( labelsOwned ) {
						LorlaRel.RTL.__Global.FreeObject( ref labels ) ;
						labelsOwned = false ;
					} else 
						labels = null ;
				}

				/// <summary>
				/// Set base map bitmap to the context.
				/// </summary>
				/// <param name="_bitmap">
				/// compatible bitmap
				/// </param>
				/// <param name="_own">
				/// if true, bitmap will be freed by destroy;
				/// </param>
				public void AssignBaseMap(
					object _bitmap,
					bool _own
					)
				{
					// The previous bitmap is freed only if it was owned; assigning the same owned
					// object again frees it before it is stored.
					if( baseMapOwned ) {
						LorlaRel.RTL.__Global.FreeObject( ref baseMap ) ;
					}
				
					baseMap = _bitmap ;
					baseMapOwned = _own ;
				}

				/// <summary>
				/// Set selected map bitmap to the context.
				/// </summary>
				/// <param name="_bitmap">
				/// compatible bitmap
				/// </param>
				/// <param name="_own">
				/// if true, bitmap will be freed by destroy;
				/// </param>
				public void AssignSelection(
					object _bitmap,
					bool _own
					)
				{
					// Same ownership rule as the base map: a borrowed old bitmap is replaced
					// without being freed.
					if( selectionOwned ) {
						LorlaRel.RTL.__Global.FreeObject( ref selection ) ;
					}
				
					selection = _bitmap ;
					selectionOwned = _own ;
				}

				/// <summary>
				/// Set charts bitmap to the context.
				/// </summary>
				/// <param name="_bitmap">
				/// compatible bitmap
				/// </param>
				/// <param name="_own">
				/// if true, bitmap will be freed by destroy;
				/// </param>
				public void AssignCharts(
					object _bitmap,
					bool _own
					)
				{
					// Same ownership rule as the base map: a borrowed old bitmap is replaced
					// without being freed.
					if( chartsOwned ) {
						LorlaRel.RTL.__Global.FreeObject( ref charts ) ;
					}
				
					charts = _bitmap ;
					chartsOwned = _own ;
				}

				/// <summary>
				/// Set labels bitmap to the context.
				/// </summary>
				/// <param name="_bitmap">
				/// compatible bitmap
				/// </param>
				/// <param name="_own">
				/// if true, bitmap will be freed by destroy;
				/// </param>
				public void AssignLabels(
					object _bitmap,
					bool _own
					)
				{
					// Same ownership rule as the base map: a borrowed old bitmap is replaced
					// without being freed.
					if( labelsOwned ) {
						LorlaRel.RTL.__Global.FreeObject( ref labels ) ;
					}
				
					labels = _bitmap ;
					labelsOwned = _own ;
				}

				/// <summary>
				/// Synchronize the progressive helper, if one is assigned.
				/// </summary>
				public void DoProgressiveUpdate(
				) {
					// Passes false to the helper on every call; without a helper assigned this
					// does nothing.
					if( progressiveHelper != null )
						progressiveHelper.DoSynchronize( false ) ;
				}

				/// <inheritdoc/>
				protected internal override void doDestroy(
				)
				{
					// Frees owned bitmaps before the base teardown runs; drawing contexts are
					// never freed here because the context never owns them.
					Clear() ;

					base.doDestroy();
				}

				/// <summary>
				/// Assign native drawing contexts.
				/// </summary>
				/// <param name="_factory">
				/// factory for contexts
				/// </param>
				/// <param name="_nativeContext">
				/// base drawing context
				/// </param>
				/// <param name="_sourceContext">
				/// source device drawing context 
				/// </param>
				public void AssignDrawContext(
					object _factory,
					object _nativeContext,
					object _sourceContext
				) {
					// Stores references only; the caller keeps ownership, and Clear does not touch
					// these fields.
					contextFactory = _factory  ;
					nativeContext = _nativeContext ;
					sourceContext = _sourceContext ;
				}

				/// <summary>
				/// Clear internal settings.
				/// </summary>
				public void ClearDrawContext() {
					// Drops references without freeing, matching AssignDrawContext, which never
					// takes ownership.
					contextFactory = null ;
					nativeContext = null ;
					sourceContext = null ;
				}

		#endregion Public Methods

		#region Public Properties

				/// <summary>
				/// Gets or sets the progressive helper.
				/// </summary>
				/// <value>
				/// The progressive helper.
				/// </value>
				 public object ProgressiveHelper
				{
					get
					{
						return progressiveHelper;
					}
					set
					{
						// Accepts any object, but anything that is not a DRAROVEL_ViewerHelperRun
						// becomes null and disables progressive updates.
						progressiveHelper = value as DRAROVEL_ViewerHelperRun;
					}
				}

			/// <summary>
			/// This is base map renderered from LayerBase.
			/// </summary>
			 public object BaseMap
			{
				get {
					return baseMap ;
				}
			}

			/// <summary>
			/// This is selection renderered from all SelectionLayers.
			/// </summary>
			 public object Selection
			{
				get {
					return selection ;
				}
			}

			/// <summary>
			/// This is Charts renderered from ChartsLayers.
			/// </summary>
			 public object Charts
			{
				get {
					return charts ;
				}
			}

			/// <summary>
			/// This is Labels renderered from LabelsLayers.
			/// </summary>
			 public object Labels
			{
				get {
					return labels ;
				}
			}

			/// <summary>
			/// True if buffer is generated on demand (will be always regenerated each 
			/// sync call). This is a special mode needed by Overview.
			/// </summary>
			public bool BaseMapOnDemand
			{
				get {
					return baseMapOnDemand() ;
				}
			}

			/// <summary>
			/// True if buffer is generated on demand (will be always regenerated each 
			/// sync call). This is a special mode needed by Overview.
			/// </summary>
			public bool SelectionOnDemand
			{
				get {
					return selectionOnDemand() ;
				}
			}
	
			/// <summary>
			/// True if buffer is generated on demand (will be always regenerated each 
			/// sync call). This is a special mode needed by Overview.
			/// </summary>
			public bool ChartsOnDemand
			{
				get {
					return chartsOnDemand() ;
				}
			}
			
			/// <summary>
			/// True if buffer is generated on demand (will be always regenerated each 
			/// sync call). This is a special mode needed by Overview.
			/// </summary>
			public bool LabelsOnDemand
			{
				get {
					return labelsOnDemand() ;
				}
			}

			/// <summary>
			/// Native drawing context.
			/// </summary>
			 public object NativeDrawContext
			{
				get {
					return nativeContext ;
				}
			}

			/// <summary>
			/// Factory for drawing contexts.
			/// </summary>
			 public object DrawContextFactory
			{
				get {
					return contextFactory ;
				}
			}


			/// <summary>
			/// Source drawing context (usually Device Drawing Context).
			/// </summary>
			 public object SourceDrawContext
			{
				get {
					return sourceContext ;
				}
			}
		#endregion Public Properties
	}
#endregion DRAROVEL_RendererContext

}
