namespace LorlaRel.RENNORIX
{
	using System;
	using System.Drawing ;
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
	/// Class for ADO pixel storage.
	/// </summary>
	public class DRAROVEL_FilePixelStoreAdo : DRAROVEL_FilePixelStoreAbstract
	{   
		/// <summary>
	    /// Metaclass instance.
	    /// </summary>
		new public class MetaClass : DRAROVEL_FilePixelStoreAbstract.MetaClass
		{
            /// <summary>
            /// Instance of metaclass.
            /// </summary>
			public static readonly DRAROVEL_FilePixelStoreAdo.MetaClass Instance ;
			
			static MetaClass(){
				Instance = new DRAROVEL_FilePixelStoreAdo.MetaClass();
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
			public override  System.Type ActualType() { return typeof( DRAROVEL_FilePixelStoreAdo ) ; }

			/// <summary>
			/// Create and return a new representing object.
			/// </summary>
			/// <returns>
			/// New created object.
			/// </returns>
			public override  object @new()
			{
				return new DRAROVEL_FilePixelStoreAdo() ;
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
                return new DRAROVEL_FilePixelStoreAdo( _path, _ext, _width, _height, _subformat, _ppi , _cs ) ;
			}
		}
		
		
		/// <summary>
		/// Clean up the current instance of the object.
		/// </summary>
		protected internal override  void doDestroy()
		{
			System.Object obj = this.oGisDb;
			// The database object is freed before base.doDestroy, so it is released while the rest
			// of the base state is still in place.
			LorlaRel.RTL.__Global.FreeObject(ref obj);
			this.oGisDb = (DRAROVEL_DbAbstract)obj;
			base.doDestroy();
		}

		/// <summary>
		/// Default internal constructor.
		/// </summary>
		public DRAROVEL_FilePixelStoreAdo() : 
				base()
		{
			this.oGisDb = new DRAROVEL_DbAdo();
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
        public DRAROVEL_FilePixelStoreAdo(
                            string                    _path            ,
                            DRAROVEL_Extent               _ext             ,
                            int                       _width           ,
                            int                       _height          ,
                            DRAROVEL_LayerPixelSubFormat  _subformat       ,
                            Int32                     _ppi             ,
                            DRAROVEL_CSCoordinateSystem   _cs
                                   )
            :
            base( _path, _ext, _width, _height, _subformat, _ppi, _cs )
        {
            string layer = null;
            string prepared_layer;
            string sMDB = null;
            try
            {
                // The config file is written only when the path yields a Layer parameter and the
                // parameter-reading call returns 1.
                if (__Global.GetSQLParamFromPath(_path, "Layer", ref layer) == 1)
                {
                    // A layer that is already named in the path leaves the config untouched and
                    // returns early, but the finally block still creates the store.
                    if (!LorlaRel.RTL.__Global.IsStringEmpty(layer))
                        return;
                    if (__Global.SafeFileExists(sMDB))
                        return;

                    sMDB = __Global.GetPathAbsolute("", _path);
                    layer = __Global.GetFileName(__Global.GetPathNoExt(_path));
                    prepared_layer = DRAROVEL_Utils.GisCanonicalSQLName(layer);

                    // An existing Layers.mdb in the same folder is reused. Otherwise a database
                    // named after the layer is created next to the path.
                    if (__Global.SafeFileExists(__Global.GetFilePath(sMDB) + "Layers.mdb"))
                    {
                        sMDB = __Global.CreateMSJET(__Global.GetFilePath(sMDB) + "Layers.mdb");
                    }
                    else
                    {
                        sMDB = __Global.GetFilePath(sMDB) + LorlaRel.RTL.__Global.Format("%s.mdb", new System.Object[]{layer});
                        sMDB = __Global.CreateMSJET(sMDB);
                    }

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
                        cfg.WriteString("Dialect", "MSJET", "");
                        cfg.WriteString("ADO", sMDB, "");
                        cfg.WriteString("ADO64", sMDB, "");
                    }
                    finally
                    {
                        // The config is saved and freed in finally, so it is released even when a
                        // write throws.
                        cfg.Save();
                        System.Object obj = cfg;
                        LorlaRel.RTL.__Global.FreeObject(ref obj);
                        cfg = (DRAROVEL_Config)obj;
                    }
                }
            }
            finally
            {
                // This runs in finally, so the ADO database is created and the store is opened for
                // write even when the config step returns early or fails.
                this.oGisDb = new DRAROVEL_DbAdo();
                this.doCreateForWrite(_path, _ext, _width, _height, _subformat, _ppi, _cs);
                // Text parameters are turned off after doCreateForWrite, so the setting applies to
                // the writes that follow creation.
                this.oGisDb.UseTextParameters = false;
            }
        }
        
        #region proteced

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
             oGisDb.sqlTableOpenWrite(0, prepareSelectCommand(_table, _filter));
        }
        
        /// <summary>
        /// Append new table.
        /// </summary>
        /// <param name="_table">
        /// table name
        /// </param>
        protected internal override void sqlTableAppend(string _table)
        {
            // The filter on cell -1,-1,-1 is meant to select no existing rows, so the append
            // starts from an empty result set.
            String sQ =  prepareSelectCommand(_table, prepareFilterCell(-1, -1, -1));
            this.oGisDb.sqlTableAppend(0, sQ);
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
            System.Object vb;
            byte[] buf = null;
            // The copy needs a byte array exactly the length of the stream, because Memory can be
            // longer than the data written to it.
            vb = LorlaRel.RTL.__Global.VarArrayCreate(
                new int[]{0, (int) (LorlaRel.RTL.TStreamExtender.Size( _blob ) )},
                LorlaRel.RTL.__Global.varByte
            );
            int size = (int) (LorlaRel.RTL.TStreamExtender.Size( _blob ) );
            System.Array.Resize<byte>( ref buf, size );
            // Only Size bytes are copied from the stream's buffer. Bytes past the end of the
            // written data are excluded.
            System.Array.Copy(_blob.Memory, buf, LorlaRel.RTL.TStreamExtender.Size(_blob));
            vb = buf;
            oGisDb.sqlTableSetGeometry(0, _name, vb, (DRAROVEL_MemoryStream)null);
            // The local variant is reset once the bytes have been handed to the database layer.
            vb = LorlaRel.RTL.__Global.Unassigned();
        }
        
        #endregion protected
        
        #region externals

        /// <summary>
        /// Get SharedConnection.
        /// </summary>
        protected internal ADODB._Connection fget_SharedConnection()
        {
            ADODB._Connection result;
            // This cast assumes oGisDb is a DRAROVEL_DbAdo, which both constructors of this class set
            // up.
            result = ((DRAROVEL_DbAdo)(this.oGisDb)).SharedConnection;
            return result;
        }

        /// <summary>
        /// Set SharedConnection.
        /// </summary>
        protected internal void fset_SharedConnection(ADODB._Connection _obj)
        {
            ((DRAROVEL_DbAdo)(this.oGisDb)).SharedConnection = _obj;
        }
        #endregion externals

        #region properties externals
        
        /// <summary>
        /// Specifies a shared connection object in DRAROVEL_DbAdo connection mode.
        /// </summary>
        /// <remarks>
        /// This parameter must be set before the first connection.
        /// </remarks>
        public ADODB._Connection SharedConnection
        {
            get {return fget_SharedConnection();}
            set {fset_SharedConnection(value);}
        }
        #endregion properties externals
        #region public
		
		/// <summary>
	    /// Get the MetaClass object representing class.
	    /// </summary>
	    /// <returns>
	    /// Current metaclass.
	    /// </returns>
	    override public DRAROVEL_FilePixel.MetaClass GetMetaClass()
	    {
	    	return DRAROVEL_FilePixelStoreAdo.MetaClass.Instance ;
	    }
	    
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
	    public override  bool Prerecognize(
			String   _path
		)
	    {
	    	bool result ;
	    	// Code 1 identifies ADO storage. ADO.NET uses 4 and SQLite uses 3.
	    	result = ( this.doPrerecognize( _path ) == 1 );
	    	return result;
	    }
        #endregion public
	}	
}
