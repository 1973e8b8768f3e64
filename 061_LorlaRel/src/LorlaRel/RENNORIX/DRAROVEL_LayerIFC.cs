/*
 * Loads an IFC file as a 3D layer. setUp initializes a DRAROVEL_FileIFC provider, opens the path,
 * reads a zipped stream and a data stream, and closes the file. If a data stream came back, it
 * rewinds it and parses it with IfcJsonReader into FIfcProject. The project's extent becomes
 * OffsetExtent before the WexBIM base setUp runs. The file object, reader, parser and both streams
 * are handed to FreeObject in finally blocks, and each busy notification is paired with a release.
 * doDestroy frees the project tree before the base teardown.
 */
using System;
using System.IO;


namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Implements the IFC as a layer.
	/// </summary>
	public class DRAROVEL_LayerIFC : DRAROVEL_LayerWexBIM
	{
		#region private

		internal DRAROVEL_IfcElement FIfcProject = null; // IFC project

		#endregion // private

		#region protected
		/// <summary>
		/// Order matters here: the provider is initialized before Open, and Read needs an open
		/// file. FinalizeProvider and freeing the file object run even when reading fails.
		/// </summary>
		protected internal override void setUp()
		{
            __Global.EnableEnterprise( this );

            DRAROVEL_FileIFC file = null;
			Stream sgZipped = null;
			Stream sgStream = null;
			object obj;

			try
			{
				// Every RaiseBusyPrepare in this method is matched by a RaiseBusyRelease in a
				// finally block, so a failed read still ends the busy state.
				RaiseBusyPrepare( this, LorlaRel.RTL.__Global.Format( __Global._rsrc( __Global.GIS_RS_BUSY_READ ), new object[] { Name } ) );
				try
				{
					file = new DRAROVEL_FileIFC( this );
					try
					{
						file.InitializeProvider();

						try
						{
							try
							{
								HourglassShake();								// show hourglass if operation is too long
								file.Open( Path );								// open file

								HourglassShake();								// show hourglass if operation is too long
								file.Read(
									ref sgZipped, ref sgStream
								);												// read binary data

								HourglassShake();								// show hourglass if operation is too long
								file.Close();									// close the file
							}
							catch ( EGIS_Exception )
							{
								// Exceptions already of the library's own type pass through
								// unchanged. Any other exception is wrapped with the bad-format
								// message, the file's last error text and Path.
								throw;
							}
							catch ( Exception )
							{
								throw new EGIS_Exception(
									   __Global._rsrc( __Global.GIS_RS_ERR_FILEBADFORMAT ) + "; " + file.GetLastErrorMessage(),
									   Path, 0
									   );
							}
						}
						finally
						{
							file.FinalizeProvider();
						}
					}
					finally
					{
						obj = file;
						LorlaRel.RTL.__Global.FreeObject( ref obj );
					}
				}
				finally
				{
					RaiseBusyRelease( this );
				}

				Stream = sgZipped; // stream could be meshZip, stored here so that it could be later released

				RaiseBusyPrepare( this, LorlaRel.RTL.__Global.Format( __Global._rsrc( __Global.GIS_RS_BUSY_DATA_LOAD ), new object[] { Name } ) );
				try
				{
					// When Read yields no data stream, parsing is skipped and FIfcProject keeps
					// its previous value, which is null after construction.
					if ( sgStream != null )
					{
						sgStream.Position = 0; // reset read position

                        var sR = new StreamReader(sgStream);
                        try
						{
                            var p3df = new global::Internal.IfcJsonReader();
                            try
                            {
                                FIfcProject = p3df.ParseElement<DRAROVEL_IfcElement>(sR);
                            }
                            finally
                            {
                                obj = p3df;
                                LorlaRel.RTL.__Global.FreeObject( ref obj );
                            }
						}
						finally
						{
							obj = sR;
							LorlaRel.RTL.__Global.FreeObject( ref obj );
						}
					}
				}
				finally
				{
					RaiseBusyRelease( this );
				}

				// OffsetExtent is assigned only when a project was parsed, and always before
				// base.setUp runs.
				if ( FIfcProject != null )
                    OffsetExtent = FIfcProject.Extent;

				base.setUp();
			}
			finally
			{
				// This finally runs whether setUp completes or throws, after the stream was also
				// kept in the Stream property.
				obj = sgZipped;
				LorlaRel.RTL.__Global.FreeObject( ref obj );
				obj = sgStream;
				LorlaRel.RTL.__Global.FreeObject( ref obj );
			}

			// Reached only when no exception escaped the block above.
			FFileInfo = "Industry Foundation Classes IFC";
		}

		protected internal override void doDestroy()
		{
			// The element tree is freed and the field cleared before base.doDestroy, so IFCProject
			// returns null afterwards.
			object obj = FIfcProject;
			LorlaRel.RTL.__Global.FreeObject( ref obj );

			FIfcProject = null;

			base.doDestroy();
		}

		#endregion // protected

		#region Constructors

		/// <summary>
		/// Constructs a new object DRAROVEL_LayerIFC. 
		/// </summary>
		public DRAROVEL_LayerIFC()
            : base()
		{
			// ORs bits into the subtype value already set by the WexBIM base constructor.
			FSubType    |= 5;
			FIfcProject  = null;
        }
		#endregion // Constructors

		#region Properties
		/// <summary>
		/// IFC Project.
		/// </summary>
		public DRAROVEL_IfcElement IFCProject
		{
			get
			{
				return FIfcProject;
			}
		}
		#endregion // Properties

		#region utils methods

		/// <inheritdoc/>
		public override DRAROVEL_Layer.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}
		#endregion // utils methods

		#region MetaClass

		/// <exclude/>
		public new class MetaClass : DRAROVEL_LayerWexBIM.MetaClass
		{
            /// <summary>
            /// Singleton.
            /// </summary>
            public static readonly MetaClass
                Instance;

            /// <summary>
            /// Constructor.
            /// </summary>
            protected internal MetaClass()
            {
            }

            /// <summary>
            /// The static constructor runs once per process, so Instance is one shared object used
            /// for registration and creation.
            /// </summary>
            static MetaClass()
            {
                Instance = new DRAROVEL_LayerIFC.MetaClass();
            }

			/// <inheritdoc/>
			public override System.Type ActualType()
			{
				return typeof( DRAROVEL_LayerIFC );
			}

			/// <inheritdoc/>
			public override object @new()
			{
				return new DRAROVEL_LayerIFC();
			}
		}
		#endregion // MetaClass
	}
}
