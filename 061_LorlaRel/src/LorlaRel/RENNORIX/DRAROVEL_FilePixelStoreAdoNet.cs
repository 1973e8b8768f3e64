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
	/// Class for ADO.NET pixel storage.
	/// </summary>
	public class DRAROVEL_FilePixelStoreAdoNet : DRAROVEL_FilePixelStoreAbstract
	{   
		/// <summary>
	    /// Metaclass instance.
	    /// </summary>
		new public class MetaClass : DRAROVEL_FilePixelStoreAbstract.MetaClass
		{
            /// <summary>
            /// Instance of metaclass.
            /// </summary>
			public static readonly DRAROVEL_FilePixelStoreAdoNet.MetaClass Instance ;
			
			static MetaClass(){
				Instance = new DRAROVEL_FilePixelStoreAdoNet.MetaClass();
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
			public override  System.Type ActualType() { return typeof( DRAROVEL_FilePixelStoreAdoNet ) ; }

			/// <summary>
			/// Create and return a new representing object.
			/// </summary>
			/// <returns>
			/// New created object.
			/// </returns>
			public override  object @new()
			{
				return new DRAROVEL_FilePixelStoreAdoNet() ;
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
                return new DRAROVEL_FilePixelStoreAdoNet( _path, _ext, _width, _height, _subformat, _ppi , _cs ) ;
			}
		}
		
		
		/// <summary>
		/// Clean up the current instance of the object.
		/// </summary>
		protected internal override  void doDestroy()
		{
			// The ADO.NET database object is freed before the base class runs its own teardown.
			System.Object obj = this.oGisDb;
			LorlaRel.RTL.__Global.FreeObject(ref obj);
			this.oGisDb = (DRAROVEL_DbAbstract)obj;
			base.doDestroy();
		}

		/// <summary>
		/// Default internal constructor.
		/// </summary>
		public DRAROVEL_FilePixelStoreAdoNet() : 
				base()
		{
			this.oGisDb = new DRAROVEL_DbAdoNet();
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
        public DRAROVEL_FilePixelStoreAdoNet(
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
            // The database object must exist before doCreateForWrite, because creation writes
            // through oGisDb.
            this.oGisDb = new DRAROVEL_DbAdoNet();
            this.doCreateForWrite(_path, _ext, _width, _height, _subformat, _ppi, _cs);
        }
        
        #region public

        /// <summary>
        /// Get the MetaClass object representing class.
        /// </summary>
        /// <returns>
        /// Current metaclass.
        /// </returns>
        override public DRAROVEL_FilePixel.MetaClass GetMetaClass()
        {
            return DRAROVEL_FilePixelStoreAdoNet.MetaClass.Instance;
        }
        #endregion public
        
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
            // The update is started with a select on the same filter before the parameterized
            // update command is opened. The order follows the calls to oGisDb.
            oGisDb.sqlUpdateStart(0, prepareSelectCommand(_table, _filter));
            
            oGisDb.sqlTableOpenWrite(0, prepareUpdateCommand(_table, _filter));

            // Parameters are attached after the command is opened, because they are bound to that
            // command.
            this.macroAppendParams( _table );
        }
        
        /// <summary>
        /// Append new table.
        /// </summary>
        /// <param name="_table">
        /// table name
        /// </param>
        protected internal override void sqlTableAppend(string _table)
        {
            // The first append prepares the insert command and attaches its parameters. Later
            // appends reuse the prepared command, so the parameters are not added twice.
            if (!oGisDb.sqlTablePrepared(0))
            {
                oGisDb.sqlTableAppend(0, prepareAppendParams(_table));

                this.macroAppendParams( _table );
            }
            else
            {
                oGisDb.sqlTableAppend(0, prepareAppendParams(_table));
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
            System.Object vb;
            byte[] buf = null;
            vb = LorlaRel.RTL.__Global.VarArrayCreate(
                new int[]{0, (int) (LorlaRel.RTL.TStreamExtender.Size( _blob ) )},
                LorlaRel.RTL.__Global.varByte
            );
            int size = (int) (LorlaRel.RTL.TStreamExtender.Size( _blob ) );
            System.Array.Resize<byte>( ref buf, size );
            // Only the written length of the stream is copied, not the whole internal buffer
            // behind Memory.
            System.Array.Copy(_blob.Memory, buf, LorlaRel.RTL.TStreamExtender.Size( _blob ) );
            vb = buf;
            oGisDb.sqlTableSetGeometry(0, _name, vb, (DRAROVEL_MemoryStream)null);
            vb = LorlaRel.RTL.__Global.Unassigned();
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
            // Code 4 identifies ADO.NET storage.
            result = (this.doPrerecognize(_path) == 4);
            return result;
        }
        #endregion public
	}	
}
