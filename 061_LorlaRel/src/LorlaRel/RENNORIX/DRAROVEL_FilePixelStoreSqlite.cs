namespace LorlaRel.RENNORIX
{
	using System;
	using System.Drawing.Imaging ;
	using System.IO ;
	using System.Drawing.Drawing2D ;
	using System.Security.Cryptography ;
	using System.Windows;
	using System.Windows.Controls ;
	using System.Windows.Threading ;
	using System.Xml.Serialization ;
	
	using LorlaRel.RTL ;
	
		
	/// <summary>
	/// Class for Sqlite pixel storage.
	/// </summary>
	public class DRAROVEL_FilePixelStoreSqlite : DRAROVEL_FilePixelStoreAbstract
	{   
		/// <summary>
	    /// Metaclass instance.
	    /// </summary>
		new public class MetaClass : DRAROVEL_FilePixelStoreAbstract.MetaClass
		{
            /// <summary>
            /// Instance of metaclass.
            /// </summary>
			public static readonly DRAROVEL_FilePixelStoreSqlite.MetaClass Instance ;
			
			static MetaClass(){
				Instance = new DRAROVEL_FilePixelStoreSqlite.MetaClass();
			}
			
			
			/// <summary>
	    	/// Internal constructor.
	   	 	/// </summary>
			protected internal MetaClass()
			{
			}
			   
			/// <summary>
			/// Get the actual type of representing class.
			/// </summary>
			/// <returns>
			/// Actual type of representing class.
			/// </returns>
			public override  System.Type ActualType() { return typeof( DRAROVEL_FilePixelStoreSqlite ) ; }

			/// <summary>
			/// Create and return a new representing object.
			/// </summary>
			/// <returns>
			/// New created object.
			/// </returns>
			public override  object @new()
			{
				return new DRAROVEL_FilePixelStoreSqlite() ;
			}
			
			/// <summary>
			/// Create and return a new representing object which is extent and resolution
			/// of stored informations.
			/// </summary>
			/// <param name="_path">
			/// path to the file; can be URL LorlaRel Connector or LorlaRel Native
			/// </param>
			/// <param name="_ext">
			/// maximum valid extent for new layer
			/// </param>
			/// <param name="_width">
			/// grid width
			/// </param>
			/// <param name="_height">
			/// grid height
			/// </param>
			/// <param name="_subformat">
			/// internal write file format
			/// </param>
			/// <param name="_ppi">
			/// PPI value (Pixel Per Inch)
			/// </param>
			/// <param name="_cs">
			/// coordinate system
			/// </param>
			/// <returns>
			/// New created object.
			/// </returns>
			public override  object @new(
									string                    _path   ,
									DRAROVEL_Extent               _ext    ,
									int                       _width  , 
									int                       _height ,
									DRAROVEL_LayerPixelSubFormat  _subformat , 
                                    Int32                     _ppi,
                                    DRAROVEL_CSCoordinateSystem   _cs
								)
			{
                return new DRAROVEL_FilePixelStoreSqlite( _path, _ext, _width, _height, _subformat, _ppi, _cs ) ;
			}
		}
		
		
		/// <summary>
		/// Clean up the current instance of the object.
		/// </summary>
		protected internal override  void doDestroy()
		{
			System.Object obj = this.oGisDb;
			LorlaRel.RTL.__Global.FreeObject(ref obj);
			this.oGisDb = (DRAROVEL_DbAbstract)obj;
			base.doDestroy();
		}

		/// <summary>
		/// Default internal constructor.
		/// </summary>
		public DRAROVEL_FilePixelStoreSqlite() : 
				base()
		{
			this.oGisDb = new DRAROVEL_DbSqlite();
		}

        /// <summary>
        /// Constructor initializing the instance of the class.
        /// </summary>
        /// <param name="_path">
        /// path to the file; can be URL LorlaRel Connector or LorlaRel Native
        /// </param>
        /// <param name="_ext">
        /// maximum valid extent for new layer
        /// </param>
        /// <param name="_width">
        /// grid width
        /// </param>
        /// <param name="_height">
        /// grid height
        /// </param>
        /// <param name="_subformat">
        /// internal write file format
        /// </param>
        /// <param name="_ppi">
        /// PPI value (Pixel Per Inch)
        /// </param>
        /// <param name="_cs">
        /// coordinate system
        /// </param>
        public DRAROVEL_FilePixelStoreSqlite(
                                string                    _path            ,
                                DRAROVEL_Extent               _ext             ,
                                int                       _width           ,
                                int                       _height          ,
                                DRAROVEL_LayerPixelSubFormat  _subformat       ,
                                Int32                     _ppi             ,
                                DRAROVEL_CSCoordinateSystem   _cs
                                       )
            :
            base( _path, _ext, _width, _height, _subformat , _ppi , _cs )
        {
            string layer = null;
            string prepared_layer;
            string sqlite = null;
            try
            {
                if (__Global.GetSQLParamFromPath(_path, "Layer", ref layer) == 1)
                {
                    // A layer that is already named in the path skips the config step. The finally
                    // block still creates the store.
                    if (!LorlaRel.RTL.__Global.IsStringEmpty(layer))
                        return;
                    if (__Global.SafeFileExists(sqlite))
                        return;

                    sqlite = __Global.GetPathAbsolute("", _path);
                    layer = __Global.GetFileName(__Global.GetPathNoExt(_path));
                    prepared_layer = DRAROVEL_Utils.GisCanonicalSQLName(layer);
                    // The SQLite path is stored relative to the config file's folder and always
                    // points at Layers.sqlite, whatever the layer is called.
                    sqlite = __Global.GetPathRelative(__Global.GetFilePath(sqlite), __Global.GetFilePath(sqlite) + "Layers.sqlite");

                    DRAROVEL_Config cfg = DRAROVEL_ConfigFactory.CreateConfig(null, _path);
                    try
                    {
                        // INI configs use the "LorlaRel Layer" section, and all other config
                        // formats use "Connector".
                        if (cfg.ConfigFormat == DRAROVEL_ConfigFormat.Ini)
                            cfg.Section = "LorlaRel Layer";
                        else
                            cfg.Section = "Connector";
                        cfg.WriteString("Storage", "PixelStore2", "");
                        cfg.WriteString("Layer", prepared_layer, "");
                        cfg.WriteString("Dialect", "SQLITE", "");
                        cfg.WriteString("Sqlite", sqlite, "");
                        cfg.WriteString("ENGINEOPTIONS", "16", "");
                    }
                    finally
                    {
                        // The config is saved and released in finally, even when writing an entry
                        // throws.
                        cfg.Save();
                        System.Object obj = cfg;
                        LorlaRel.RTL.__Global.FreeObject(ref obj);
                        cfg = (DRAROVEL_Config)obj;
                    }
                }
            }
            finally
            {
                // This runs in finally, so the SQLite database is created and the store is opened
                // for write even after an early return from the config step.
                this.oGisDb = new DRAROVEL_DbSqlite();
                this.doCreateForWrite(_path, _ext, _width, _height, _subformat, _ppi, _cs);
            }
        }
        
        #region protected
        
        /// <summary>
        /// Get cell.
        /// </summary>
        /// <param name="_name">
        /// cell name
        /// </param>
        /// <returns>
        /// Cell or null if cell cannot be found
        /// </returns>
        protected internal override System.IO.Stream sqlQueryGetCell(string _name)
        {
            System.IO.Stream result;
            result = this.oGisDb.sqlQueryGetBlob(_name, 0);
            return result;
        }
        
        /// <summary>
        /// Open table for update.
        /// </summary>
        /// <param name="_table">
        /// table name
        /// </param>
        /// <param name="_filter">
        /// filter for rows
        /// </param>
        protected internal override void sqlTableOpenWrite(string _table, string _filter)
        {
            // The update is started with a select on the filter before the update command itself
            // is opened.
            oGisDb.sqlUpdateStart(0, prepareSelectCommand(_table, _filter));

            oGisDb.sqlTableOpenWrite(0, prepareUpdateCommand(_table, _filter));
        }
        
        /// <summary>
        /// Append new table.
        /// </summary>
        /// <param name="_table">
        /// table name
        /// </param>
        protected internal override void sqlTableAppend(string _table)
        {
            if (!oGisDb.sqlTablePrepared(0))
            {
                // The insert command is built only on the first append. Later calls pass an empty
                // string and reuse the prepared command.
                oGisDb.sqlTableAppend(0, prepareAppendCommand(_table));
            }
            else
            {
                oGisDb.sqlTableAppend(0, "");
            }
        }
        
        /// <summary>
        /// Set cell.
        /// </summary>
        /// <param name="_name">
        /// cell name
        /// </param>
        /// <param name="_blob">
        /// table name
        /// </param>
        protected internal override void sqlTableSetCell(string _name, DRAROVEL_MemoryStream _blob)
        {
            // SQLite receives the stream directly, and the variant argument is left unassigned,
            // unlike the ADO classes, which copy the data into a byte array.
            oGisDb.sqlTableSetGeometry(0, _name, LorlaRel.RTL.__Global.Unassigned(), _blob);
        }
        #endregion protected
	    #region public 
        
        /// <summary>
        /// Check if prerecognize as readable by current DRAROVEL_FilePixel.
        /// Only a string pattern is examined and no reading or writing operation is done.
        /// </summary>
        /// <param name="_path">
        /// file name or URL
        /// </param>
        /// <returns>
        /// True if pixel store can be recognized.
        /// </returns>
        public override bool Prerecognize(
           String _path
        )
        {
            bool result;
            // Code 3 identifies SQLite storage.
            result = (this.doPrerecognize(_path) == 3);
            return result;
        }
        #endregion public
		
		#region properties externals
		
		/// <summary>
	    /// Get the MetaClass object representing class.
	    /// </summary>
	    /// <returns>
	    /// Current metaclass.
	    /// </returns>
	    override public DRAROVEL_FilePixel.MetaClass GetMetaClass()
	    {
	    	return DRAROVEL_FilePixelStoreSqlite.MetaClass.Instance ;
	    }
		#endregion properties externals
	}	
}
