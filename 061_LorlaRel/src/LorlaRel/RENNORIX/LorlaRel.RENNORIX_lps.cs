#pragma warning disable 1591

using LorlaRel.RENNORIX;
namespace LorlaRel.RENNORIX
{
    #region LayerPixelStoreAdo

    public class Unit_GisLayerPixelStoreAdo
    {
        /// <summary>
        /// Register layer type. Used by .NET Concept.
        /// </summary>
        public static void SelfRegisterLayer()
        {
            // All three back ends register under the same name, description, extensions and the
            // value 7, so the engine tells them apart only through the meta class instance passed
            // here.
            __Global.RegisterLayer(
                "DK-TTKPS",
                "LorlaRel PixelStore",
                DRAROVEL_LayerPixelStoreAdo.MetaClass.Instance,
                ".ttkps;.ttklayer",
                DRAROVEL_RegisteredLayerType.Pixel,
                DRAROVEL_RegisteredFormatType.Server,
                7,
                true);
        }

    }

    #region class DRAROVEL_LayerPixelStoreAdo

    /// <summary>
    /// Layer for support storing raster tiles.
    /// </summary>
    public class DRAROVEL_LayerPixelStoreAdo : DRAROVEL_LayerPixelStoreAbstract
	{
		#region Properties

		/// <summary>
		///   <para>
		///     Get or set SharedConnection.
		///   </para>
		/// </summary>
		public ADODB._Connection SharedConnection
		{
            get
		    {
		        // Both accessors forward to the store, so the layer keeps no copy of the
		        // connection; reading returns whatever the store currently holds.
		        return this.fget_SharedConnection( ) ;
		    }
            set
		    {
		        // The connection is handed to the store as it is, and the store, not the layer,
		        // holds it from then on.
		        this.fset_SharedConnection(value) ;
		    }
		}

		#endregion Properties

		#region Protected functions

		/// <summary>
		///   <para>
		///     Set SharedConnection.
		///   </para>
		/// </summary>
		/// <param name="_obj">
		///   <para>
		///     ADODB connection.
		///   </para>
		/// </param>
		protected internal void fset_SharedConnection(	ADODB._Connection _obj )		{
			( ( FStore as DRAROVEL_FilePixelStoreAdo ) ) . SharedConnection = _obj;
		}

		/// <summary>
		///   <para>
		///     Get SharedConnection. 
		///   </para>
		/// </summary>
		/// <returns>
		///   <para>
		///     ADODB connection.
		///   </para>
		/// </returns>
		protected internal ADODB._Connection fget_SharedConnection(		)		{
			// The cast yields null when FStore is not a DRAROVEL_FilePixelStoreAdo, so this line then
			// throws NullReferenceException; the constructor always assigns that type, so this
			// holds unless FStore is replaced later.
			ADODB._Connection Result = ( ( FStore as DRAROVEL_FilePixelStoreAdo ) ) . SharedConnection ;
			return Result;
		}

		#endregion Protected functions

		#region Constructor

		/// <summary>
		///   <para>
		///     Default constructor.
		///   </para>
		/// </summary>
		public DRAROVEL_LayerPixelStoreAdo()
		{
			// The store must exist before anything that reads FStore, and GetMetaClass,
			// PreRecognize and SharedConnection all rely on it.
			FStore = new DRAROVEL_FilePixelStoreAdo();
			// The back-link lets the store reach its owning layer; setting it here ties each store
			// to exactly one layer.
			FStore.GIS_Layer = this ;
		}

		#endregion Constructor

		#region Public functions

        /// <inheritdoc/>
        public override bool PreRecognize(
                        string _path,
                        ref string _new_path
                        )
        {
            // The path is checked by the store alone; _new_path is never assigned, so the caller's
            // value comes back unchanged.
            return Store.Prerecognize(_path);
        }

		#endregion Public functions

		#region Public routines

		/// <inheritdoc/>
		public override DRAROVEL_Layer.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}

		#endregion Public routines

		#region MetaClass

		/// <summary>
		/// Meta class type for DRAROVEL_LayerPixelStoreAdo.
		/// </summary>
		public new class MetaClass : DRAROVEL_LayerPixelStoreAbstract.MetaClass
		{
			/// <summary>
			/// Singleton instance.
			/// </summary>
			public static readonly DRAROVEL_LayerPixelStoreAdo.MetaClass Instance ;

			/// <inheritdoc/>
			protected internal MetaClass() :
				base()
			{
			}


			/// <summary>
			/// The static constructor runs once before the first use of Instance, so every caller
			/// gets the same meta class object.
			/// </summary>
			static MetaClass()
			{
				Instance = new DRAROVEL_LayerPixelStoreAdo.MetaClass() ;
			}


			/// <inheritdoc/>
			public override System.Type ActualType()
			{
				// Must name this exact class so the engine builds the matching layer type from the
				// registration.
				return typeof( DRAROVEL_LayerPixelStoreAdo );
			}


			/// <inheritdoc/>
			public override object @new()
			{
				// Factory used by the engine; each call returns a new layer with its own ADO
				// store.
				return new DRAROVEL_LayerPixelStoreAdo();
			}
		}

		#endregion MetaClass

	}
    
    #endregion class DRAROVEL_LayerPixelStoreAdo

    #endregion LayerPixelStoreAdo


    #region LayerPixelStoreAdoNet

    public class Unit_GisLayerPixelStoreAdoNet
    {
        /// <summary>
        /// Register layer type. Used by .NET Concept.
        /// </summary>
        public static void SelfRegisterLayer()
        {
            // Same registration as the ADO variant apart from the meta class; keep the shared
            // arguments in step across all three units.
            __Global.RegisterLayer(
                "DK-TTKPS",
                "LorlaRel PixelStore",
                DRAROVEL_LayerPixelStoreAdoNet.MetaClass.Instance,
                ".ttkps;.ttklayer",
                DRAROVEL_RegisteredLayerType.Pixel,
                DRAROVEL_RegisteredFormatType.Server,
                7,
                true);
        }

    }

    #region class DRAROVEL_LayerPixelStoreAdoNet

    /// <summary>
    /// Layer for support storing raster tiles.
    /// </summary>
    public class DRAROVEL_LayerPixelStoreAdoNet : DRAROVEL_LayerPixelStoreAbstract
	{
		#region Constructor

		/// <summary>
		///   <para>
		///     Default constructor.
		///   </para>
		/// </summary>
		public DRAROVEL_LayerPixelStoreAdoNet()
		{
			// The store type chosen here is the only thing that makes this the ADO.NET variant.
			FStore = new DRAROVEL_FilePixelStoreAdoNet();
			FStore.GIS_Layer = this ;
		}

		#endregion Constructor

		#region Public functions

        /// <inheritdoc/>
        public override bool PreRecognize(
                        string _path,
                        ref string _new_path
                        )
        {
            // The path is checked by the store alone; _new_path is never assigned.
            return Store.Prerecognize(_path);
        }

		#endregion Public functions

		#region Public routines

		/// <inheritdoc/>
		public override DRAROVEL_Layer.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}

		#endregion Public routines

		#region MetaClass

		/// <summary>
		/// Meta class type for DRAROVEL_LayerPixelStoreAdoNet.
		/// </summary>
		public new class MetaClass : DRAROVEL_LayerPixelStoreAbstract.MetaClass
		{
			/// <summary>
			/// Singleton instance.
			/// </summary>
			public static readonly DRAROVEL_LayerPixelStoreAdoNet.MetaClass Instance ;

			/// <inheritdoc/>
			protected internal MetaClass() :
				base()
			{
			}


			static MetaClass()
			{
				Instance = new DRAROVEL_LayerPixelStoreAdoNet.MetaClass() ;
			}


			/// <inheritdoc/>
			public override System.Type ActualType()
			{
				return typeof( DRAROVEL_LayerPixelStoreAdoNet );
			}


			/// <inheritdoc/>
			public override object @new()
			{
				// Each call returns a new layer with its own ADO.NET store.
				return new DRAROVEL_LayerPixelStoreAdoNet();
			}
		}

		#endregion MetaClass

	}
    
    #endregion class DRAROVEL_LayerPixelStoreAdoNet

    #endregion LayerPixelStoreAdoNet


    #region LayerPixelStoreSqlite

    public class Unit_GisLayerPixelStoreSqlite
    {
        /// <summary>
        /// Register layer type. Used by .NET Concept.
        /// </summary>
        public static void SelfRegisterLayer()
        {
            // Same registration as the other two variants apart from the meta class; keep the
            // shared arguments in step across all three units.
            __Global.RegisterLayer(
                "DK-TTKPS",
                "LorlaRel PixelStore",
                DRAROVEL_LayerPixelStoreSqlite.MetaClass.Instance,
                ".ttkps;.ttklayer",
                DRAROVEL_RegisteredLayerType.Pixel,
                DRAROVEL_RegisteredFormatType.Server,
                7,
                true);
        }

    }

    #region class DRAROVEL_LayerPixelStoreSqlite

    /// <summary>
    /// Layer for support storing raster tiles.
    /// </summary>
    public class DRAROVEL_LayerPixelStoreSqlite : DRAROVEL_LayerPixelStoreAbstract
	{
		#region Constructor

		/// <summary>
		///   <para>
		///     Default constructor.
		///   </para>
		/// </summary>
		public DRAROVEL_LayerPixelStoreSqlite()
		{
			// The store type chosen here is the only thing that makes this the SQLite variant.
			FStore = new DRAROVEL_FilePixelStoreSqlite();
			FStore.GIS_Layer = this ;
		}

		#endregion Constructor

		#region Public functions

        /// <inheritdoc/>
        public override bool PreRecognize(
                        string _path,
                        ref string _new_path
                        )
        {
            // The path is checked by the store alone; _new_path is never assigned.
            return Store.Prerecognize(_path);
        }

		#endregion Public functions

		#region Public routines

		/// <inheritdoc/>
		public override DRAROVEL_Layer.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}

		#endregion Public routines

		#region MetaClass

		/// <summary>
		/// Meta class type for DRAROVEL_LayerPixelStoreSqlite.
		/// </summary>
		public new class MetaClass : DRAROVEL_LayerPixelStoreAbstract.MetaClass
		{
			/// <summary>
			/// Singleton instance.
			/// </summary>
			public static readonly DRAROVEL_LayerPixelStoreSqlite.MetaClass Instance ;

			/// <inheritdoc/>
			protected internal MetaClass() :
				base()
			{
			}


			static MetaClass()
			{
				Instance = new DRAROVEL_LayerPixelStoreSqlite.MetaClass() ;
			}


			/// <inheritdoc/>
			public override System.Type ActualType()
			{
				return typeof( DRAROVEL_LayerPixelStoreSqlite );
			}


			/// <inheritdoc/>
			public override object @new()
			{
				// Each call returns a new layer with its own SQLite store.
				return new DRAROVEL_LayerPixelStoreSqlite();
			}
		}

		#endregion MetaClass

	}
    
    #endregion class DRAROVEL_LayerPixelStoreSqlite

    #endregion LayerPixelStoreSqlite
}
#pragma warning restore 1591
