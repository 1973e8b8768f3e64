/*
 * Bridges SQLite user-defined function calls to managed code, holds SQL templates for a pixel
 * store's master and cell tables, and keeps a most-recently-used cache of serialized tiles.
 * DbCreateFunction reads each native argument into a managed object by its type code, calls
 * InvokeFnc, and passes the returned value back through the matching sqlite3_result call.
 * T_lruList keeps T_lruItem entries with the most recent at index 0 and evicts from the end. Fetch
 * loads a cached stream into the owning store's grid or bitmap, and Update saves the store's
 * current grid or bitmap into an entry, so both need FPixelStore set.
 */
using System;
using System.Text;
using System.Drawing;
using System.Runtime.InteropServices;


using LorlaRel.RENNORIX;
using DRAROVEL_ObjectDisposable = LorlaRel.RTL.DRAROVEL_ObjectDisposable;


namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Pairs a callback delegate with the managed DRAROVEL_DbFunction that DbCreateFunction
	/// forwards each call to.
	/// </summary>
	internal class DRAROVEL_SqliteFunction
	{ // DRAROVEL_SqliteFunction
		/// <summary>
		/// Type codes compared against sqlite3_value_type. Codes 1 to 5 are SQLite's fundamental
		/// types, and 6 and 7 are further codes that the argument switch also handles as text.
		/// </summary>
		private const int SQLITE_INTEGER  = 1 ;
		private const int SQLITE_FLOAT    = 2 ;
		private const int SQLITE_TEXT     = 3 ;
		private const int SQLITE_BLOB     = 4 ;
		private const int SQLITE_NULL     = 5 ;
		private const int SQLITE_DATETIME = 6 ;
		private const int SQLITE_BOOLEAN  = 7 ;

		public Tsqlite3_func_callback CallbackFnc  ;
		public DRAROVEL_DbFunction InvokeFnc;
		public int NArg ;
		public object[] Args   ;

		/// <summary>
		/// The signature is SQLite's scalar function shape: the result context, the argument count,
		/// and a pointer to an array of sqlite3_value pointers. A return value whose variant type
		/// the final switch does not list gets no sqlite3_result call here.
		/// </summary>
		public unsafe void DbCreateFunction( IntPtr _ctx, int _nArgs , IntPtr _args ){
			object vv = null ;
			int vType  ;
			IntPtr p  ;
			DateTime dt  ;
			IntPtr dp  ;
			String vs  ;
			object retVal  ;
			object[] pArgs  ;

			pArgs = null  ;
			// Resizing a null array creates one of length _nArgs. With zero arguments the array is
			// empty, the loop does not run, and InvokeFnc still receives an empty array.
			Array.Resize<object>(ref pArgs , _nArgs)  ;
			for ( int i = 0 ; i <= _nArgs - 1 ; i ++ ){
				// Each argv element is a pointer, so argument i sits at offset i times the pointer
				// size. On a 64-bit process the third argument is read at offset 16.
				p = Marshal.ReadIntPtr( _args , i * sizeof(IntPtr)) ;
				vType = __Global.sqlite3_value_type( p )  ;
				switch( vType ){
					case   SQLITE_INTEGER : {
						// Integers are read as 64-bit and boxed as long, so values beyond the int
						// range keep their value.
						vv = __Global.sqlite3_value_int64( p )  ;
						break ;
					}
					case   SQLITE_FLOAT : {
						vv = __Global.sqlite3_value_double( p )  ;
						break ;
					}
					case   SQLITE_TEXT : {
						vv = __Global.utf8ArrayToStr( __Global.sqlite3_value_text( p ) )  ;
						break ;
					}
					case   SQLITE_BLOB : {
						int len;
						// A zero length or a null data pointer yields an unassigned value instead
						// of an empty byte array.
						len = __Global.sqlite3_value_bytes( p ) ;
						dp = __Global.sqlite3_value_blob( p ) ;
						if ( ( len > 0 ) && ( dp != IntPtr.Zero ) ) {
							// The variant byte array has bounds 0 to len - 1, and len bytes are
							// copied from dp.
							vv = LorlaRel.RTL.__Global.VarArrayCreate( new int[] { 0 , len - 1 } , 5 ) ;
							LorlaRel.RTL.__Global.VarFromPtr( vv, dp , len ) ;
						}
						else
							vv = LorlaRel.RTL.__Global.Unassigned() ;
						break ;
					}
					case   SQLITE_NULL : {
						// SQL NULL becomes a boxed int 0, while integer arguments arrive as boxed
						// long, so only the boxed type tells the two apart.
						vv = 0 ;
						break ;
					}
					case   SQLITE_DATETIME : {
						// Dates arrive as text. An empty string gives an unassigned value. Text
						// that DateTime.TryParse accepts becomes a DateTime, and anything else is
						// passed through VarAsType with the date type code 7.
						vs =  __Global.utf8ArrayToStr( __Global.sqlite3_value_text( p ) )  ;
						if ( LorlaRel.RTL.__Global.IsStringEmpty( vs ) )
							vv = LorlaRel.RTL.__Global.Unassigned() ;
						else if ( DateTime.TryParse ( vs , out dt ) ) {
							vv = dt ;
						}
						else {
							vv = vs  ;
							vv = LorlaRel.RTL.__Global.VarAsType( vv , 7 );
						}
						break ;
					}
					case   SQLITE_BOOLEAN : {
						vs = __Global.utf8ArrayToStr( __Global.sqlite3_value_text( p ) )  ;
						// Boolean arguments come in as text and are converted by VarToBoolean.
						vv = LorlaRel.RTL.__Global.VarToBoolean( vs ) ;
						break ;
					}
				}
				pArgs[i] = vv ;
			}
			// The managed function sees the converted arguments in the order SQLite passed them.
			retVal = InvokeFnc( _nArgs , pArgs ) ;
			DRAROVEL_VariantType type = __Global.GetVariantType( retVal );

			switch( type ){
				case DRAROVEL_VariantType.Nothing :
				{
					__Global.sqlite3_result_null( _ctx ) ;
					break ;
				}
				case DRAROVEL_VariantType.AnsiString :
				case DRAROVEL_VariantType.WideString :
				{
					// A NUL is appended and the length is given as -1, so SQLite reads up to the
					// first zero byte, and text with an embedded NUL ends there. SQLITE_TRANSIENT
					// makes SQLite copy the bytes before the call returns, so the managed array
					// need not outlive it.
					byte[] dbStr = Encoding.UTF8.GetBytes( LorlaRel.RTL.__Global.VarToString( retVal ) + "\0" )  ;
					__Global.sqlite3_result_text( _ctx , dbStr , -1 , __Global.SQLITE_TRANSIENT ) ;
					break ;
				}
				case DRAROVEL_VariantType.Boolean :
				{
					// SQLite has no boolean storage class, so booleans are returned as the
					// integers 1 and 0.
					if ( LorlaRel.RTL.__Global.VarToBoolean( retVal ) )
						__Global.sqlite3_result_int( _ctx , 1) ;
					else
						__Global.sqlite3_result_int( _ctx , 0) ;
					break ;
				}
				case DRAROVEL_VariantType.Int   :
				case DRAROVEL_VariantType.UInt  :
				{
					int i = LorlaRel.RTL.__Global.VarToInt32( retVal ) ;
					__Global.sqlite3_result_int( _ctx , i ) ;
					break ;
				}
				case DRAROVEL_VariantType.Int64   :
				case DRAROVEL_VariantType.UInt64  :
				{
					long i = LorlaRel.RTL.__Global.VarToInt64( retVal ) ;
					__Global.sqlite3_result_int64( _ctx , i ) ;
					break ;
				}
				case DRAROVEL_VariantType.Float :
				{
					double d = LorlaRel.RTL.__Global.VarToDouble( retVal ) ;
					__Global.sqlite3_result_double( _ctx , d ) ;
					break ;
				}
				case DRAROVEL_VariantType.DateTime :
				{
					// Date results go back as text in whatever form VarToString produces, with the
					// same NUL terminator and copy semantics as strings.
					byte[] dbStr = Encoding.UTF8.GetBytes( LorlaRel.RTL.__Global.VarToString( retVal ) + "\0" )  ;
					__Global.sqlite3_result_text( _ctx , dbStr , -1 , __Global.SQLITE_TRANSIENT ) ;
					break ;
				}
			}
		}
	}
	/// <summary>
	/// SQL templates with printf-style %s and %d slots and &lt;#...#&gt; tokens that this class
	/// does not resolve. Each template has an ID constant, numbered 0 to 39 without gaps. The
	/// master table name is the %s prefix followed by the &lt;#dorreFenPixelStore2#&gt; token.
	/// </summary>
	internal class T_SQLPS
	{ // T_SQLPS
		public const int ID_BEGIN      =  0           ;
		/// <summary>
		/// One master row per stored layer: a name, four double columns, a pixel size, three
		/// small-integer columns and a 2048-character text column.
		/// </summary>
		public const String CREATE_MASTER =     "CREATE TABLE %s<#dorreFenPixelStore2#> ( <#NAME#> <#VARCHAR#>(64),"+
		                                                         "<#XMIN#> <#DOUBLE#>, <#XMAX#> <#DOUBLE#>,"+
		                                                         "<#YMIN#> <#DOUBLE#>, <#YMAX#> <#DOUBLE#>,"+
		                                                         "<#PIXELSIZE#> <#DOUBLE#>, <#IMAGETYPE#> <#SMALLINT#>,"+
		                                                         "<#NCOMPRESS#> <#SMALLINT#>, <#NLEVEL#> <#SMALLINT#>,"+
                                                                 "<#SRTEXT#> <#VARCHAR(2048)#>)"                         ;  // Table name
		public const int ID_CREATE_MASTER =  0           ;
		/// <summary>
		/// One row per tile blob, keyed by level, row and column. CREATE_INDEX_PK makes that triple
		/// unique.
		/// </summary>
		public const String CREATE_TABLE_CELL = "CREATE TABLE %s ("+
		                                                         "<#NLEVEL#> <#INTEGER#>, <#NROW#> <#INTEGER#>, <#NCOL#> <#INTEGER#>,"+
                                                                 "<#CELL#> <#BLOB#> )"                                   ;  // Table name
		public const int ID_CREATE_TABLE_CELL = 1           ;
		public const String DROP_TABLE    = "DROP TABLE <#IF_EXISTS#> %s"                                   ;  // Table name
		public const int ID_DROP_TABLE   =  2           ;
		public const String CREATE_INDEX_NAME = "CREATE UNIQUE INDEX "	+"<#dorreFenPixelStore2#><#_IDX_#><#NAME#> ON %s<#dorreFenPixelStore2#> (<#NAME#>)"   ;
		public const int ID_CREATE_INDEX_NAME =  3          ;
		public const String CREATE_INDEX_PK = "CREATE UNIQUE INDEX "	+"%s<#_IDX_#><#PK#> ON %s (<#NLEVEL#>,<#NROW#>,<#NCOL#>)"   ;
		public const int ID_CREATE_INDEX_PK =  4          ;
		public const String CREATE_INDEX_LEVEL = "CREATE INDEX "	+"%s<#_IDX_#><#NLEVEL#> ON %s (<#NLEVEL#>)"   ;
		public const int ID_CREATE_INDEX_LEVEL =  5          ;
		public const String CREATE_INDEX_ROW = "CREATE INDEX "	+"%s<#_IDX_#><#NROW#> ON %s (<#NROW#>)"   ;
		public const int ID_CREATE_INDEX_ROW =  6          ;
		public const String CREATE_INDEX_COL = "CREATE INDEX "	+"%s<#_IDX_#><#NCOL#> ON %s (<#NCOL#>)"   ;
		public const int ID_CREATE_INDEX_COL =  7          ;
		/// <summary>
		/// After the table prefix there are ten value slots: a quoted name, five %s numbers, three
		/// %d integers and a quoted text. That is the same ten columns, in the same order, that
		/// CREATE_MASTER declares.
		/// </summary>
		public const String INSERT_MASTER = "INSERT INTO %s<#dorreFenPixelStore2#> VALUES('%s',%s,%s,%s,%s,%s,%d,%d,%d,'%s')" ;
		public const int ID_INSERT_MASTER =  8          ;
		public const String UPDATE_MASTER = "UPDATE %s<#dorreFenPixelStore2#> SET <#NLEVEL#>=%D WHERE <#NAME#>='%s'"   ;  // Table name
		public const int ID_UPDATE_MASTER =  9          ;
		public const String SELECT_MASTER = "SELECT * FROM %s<#dorreFenPixelStore2#> WHERE <#NAME#>='%s'"   ;  // Table name
		public const int ID_SELECT_MASTER =  10         ;
		public const String SELECT_MASTER_ALL = "SELECT <#NAME#> FROM %s<#dorreFenPixelStore2#> " ;
		public const int ID_SELECT_MASTER_ALL =  11         ;
		public const String DELETE_TABLE  = "DELETE FROM %s<#dorreFenPixelStore2#> WHERE <#NAME#>='%s'"   ;  // Table name
		public const int ID_DELETE_TABLE =  12         ;
		public const String SELECT_TABLE_ALL = "SELECT * FROM %s"                                      ;  // Table name
		public const int ID_SELECT_TABLE_ALL =  13          ;
		public const String SELECT_TABLE_ALL_EX = "SELECT %s FROM %s"                                   ;  // Table name
		public const int ID_SELECT_TABLE_ALL_EX = 14        ;
		public const String SELECT_TABLE_WHERE = "SELECT * FROM %s WHERE %s"                           ;  // Table name
		public const int ID_SELECT_TABLE_WHERE =  15        ;
		public const String SELECT_TABLE_WHERE_EX = "SELECT %s FROM %s WHERE %s"                        ;  // Table name
		public const int ID_SELECT_TABLE_WHERE_EX = 16      ;
		public const String INSERT_DBX_CELL_VALUE = "<#NLEVEL#>,<#NROW#>,<#NCOL#>,<#CELL#>"            ;
		public const int ID_INSERT_DBX_CELL_VALUE = 17      ;
		public const String INSERT_DBX_CELL_PARAM = ":<#NLEVEL#>,:<#NROW#>,:<#NCOL#>,<#:CELL#>"        ;
		public const int ID_INSERT_DBX_CELL_PARAM = 18      ;
		/// <summary>
		/// Slots in order: table, column list, value list, and a trailing %s for an optional extra
		/// clause. The column and value lists have the shape of INSERT_DBX_CELL_VALUE and
		/// INSERT_DBX_CELL_PARAM.
		/// </summary>
		public const String INSERT_DBX = "INSERT INTO %s ( %s ) VALUES ( %s ) %s"                                      ;
		public const int ID_INSERT_DBX = 19        ;
		public const String SELECT_DB_AND_USER = "SELECT CURRENT_DATABASE() <#F_TABLE_CATALOG#>,CURRENT_SCHEMA <#F_TABLE_SCHEMA#>" ;
		public const int ID_SELECT_DB_AND_USER = 20 ;
		public const String UPDATE_DBX_CELL = "<#NLEVEL#>=:<#NLEVEL#>,<#NROW#>=:<#NROW#>,"+
		                                                         "<#NCOL#>=:<#NCOL#>,<#CELL#>=:<#CELL#>" ;
		public const int ID_UPDATE_DBX_CELL = 21           ;
		/// <summary>
		/// Positional $1 to $4 placeholders, in the same column order as the named parameters of
		/// UPDATE_DBX_CELL.
		/// </summary>
		public const String UPDATE_CELL    = "<#NLEVEL#>=$1,<#NROW#>=$2,"+
		                                                         "<#NCOL#>=$3,<#CELL#>=$4";
		public const int ID_UPDATE_CELL =    22           ;
		public const String UPDATE_DBX_ORA = "returning <#CELL#> into :<#CELL#>"                       ;
		public const int ID_UPDATE_DBX_ORA =  23           ;
		public const String UPDATE_DBX     = "UPDATE %s SET %s WHERE %s"                                ;  // Table name
		public const int ID_UPDATE_DBX   =   24           ;
		/// <summary>
		/// Selects exactly one tile, since level, row and column together are unique under
		/// CREATE_INDEX_PK.
		/// </summary>
		public const String FILTER_CELL    = "(<#NLEVEL#>=%d) AND (<#NROW#>=%d) "+
		                                                  "AND (<#NCOL#>=%d)"                                       ;
		public const int ID_FILTER_CELL  =   25           ;
		/// <summary>
		/// Bare table and column tokens, for queries assembled piece by piece.
		/// </summary>
		public const String MASTERLAYER    =  "<#dorreFenPixelStore2#>"                                        ;
		public const int ID_MASTERLAYER =    26           ;
		public const String NAME          =  "<#NAME#>"                                               ;
		public const int ID_NAME        =    27           ;
		public const String XMIN          =  "<#XMIN#>"                                               ;
		public const int ID_XMIN        =    28           ;
		public const String XMAX          =  "<#XMAX#>"                                               ;
		public const int ID_XMAX        =    29           ;
		public const String YMIN          =  "<#YMIN#>"                                               ;
		public const int ID_YMIN        =    30           ;
		public const String YMAX          =  "<#YMAX#>"                                               ;
		public const int ID_YMAX        =    31           ;
		public const String PIXELSIZE    =   "<#PIXELSIZE#>"                                           ;
		public const int ID_PIXELSIZE  =     32           ;
		public const String IMAGETYPE    =   "<#IMAGETYPE#>"                                           ;
		public const int ID_IMAGETYPE  =     33           ;
		public const String COMPRESS     =   "<#NCOMPRESS#>"                                           ;
		public const int ID_COMPRESS   =     34           ;
		public const String LEVEL         =  "<#NLEVEL#>"                                             ;
		public const int ID_LEVEL       =    35           ;
		public const String WKT           = "<#SRTEXT#>"                                              ;
		public const int ID_WKT         =    36           ;
		public const String COL           =  "<#NCOL#>"                                               ;
		public const int ID_COL         =    37           ;
		public const String ROW           =  "<#NROW#>"                                               ;
		public const int ID_ROW         =    38           ;
		public const String CELL          =  "<#CELL#>"                                               ;
		public const int ID_CELL        =    39           ;
		/// <summary>
		/// ID_END equals the last ID, so the range ID_BEGIN to ID_END is inclusive.
		/// </summary>
		public const int ID_END         =    39           ;
	}
	/// <summary>
	/// One cached tile: ScopeFactor and ScopePos form the lookup key, and objStream holds the
	/// serialized grid or bitmap.
	/// </summary>
	internal class T_lruItem : DRAROVEL_ObjectDisposable
	{ // T_lruItem
		public int ScopeFactor ;
		public Point ScopePos   ;
		public DRAROVEL_MemoryStream objStream   ;

		protected internal override void doDestroy()
		{ // doDestroy
			// FreeObject takes a ref object, so the field is copied into a local, freed, and
			// assigned back. The as cast leaves the field null if FreeObject cleared the local.
			object obj = objStream ;
			LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			objStream = obj as DRAROVEL_MemoryStream ;
			base.doDestroy();
		} // doDestroy

		public T_lruItem()
		{ // T_lruItem
			// The stream is created up front so storeItem can write into a new item at once.
			objStream = new DRAROVEL_MemoryStream() ;
			ScopePos = LorlaRel.RTL.__Global.Point( 0 , 0 ) ;
		} // T_lruItem
	}
	internal class T_lruList : LorlaRel.RTL.TList<T_lruItem>, IDisposable
	{ // T_lruList
		internal int FMaxSize;
		internal DRAROVEL_FilePixelStoreAbstract FPixelStore   ;
		/// <summary>
		/// A negative size is clamped to 0, and items past the new size are freed from the end. For
		/// example, 20 items with a new size of 15 free indices 19 down to 15, and a size of 0
		/// empties the list.
		/// </summary>
		internal void fset_MaxSize( int _value )
		{ // fset_MaxSize
			if( _value < 0 )
				FMaxSize = 0 ;
			else
				FMaxSize = _value ;
			for ( int i = Count - 1; i >= MaxSize ; i-- ){
				T_lruItem itm = this[i]  ;
				object obj = itm ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				RemoveAt(i) ;
			}
		} // fset_MaxSize

		/// <summary>
		/// Moves an item to the front, shifting the items before it down by one. Index 0 is already
		/// the front and is left alone.
		/// </summary>
		internal void moveTop( int _idx )
		{ // moveTop
			T_lruItem o   ;
			if( _idx == 0 )
				return;
			o = this[_idx] ;
			RemoveAt(_idx) ;
			Insert( 0, o ) ;
		} // moveTop

		void IDisposable.Dispose()
		{ // Dispose
			this.Dispose();
		} // Dispose

		/// <summary>
		/// Frees every item from back to front and empties the list.
		/// </summary>
		protected internal virtual void Dispose()
		{ // Dispose
			T_lruItem itm  ;
			for ( int i = Count - 1; i >= 0 ; i-- ){
				itm = this[i]  ;
				object obj = itm ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				RemoveAt(i) ;
			}
			GC.SuppressFinalize( this ) ;
		} // Dispose

		public T_lruList( DRAROVEL_FilePixelStoreAbstract _pixelStore )
		{ // T_lruList

			FPixelStore =_pixelStore ;
			// Capacity is twice the number of 512-pixel tiles needed to cover the screen width and
			// height plus one in each direction, with a floor of 15. At 1920 by 1080 that is
			// (4+1)*(3+1)*2 = 40, and at 640 by 480 it is (2+1)*(1+1)*2 = 12, raised to 15. The
			// field is set directly because the new list is empty and needs no trimming.
			FMaxSize = Math.Max( 15, ( LorlaRel.RTL.__Global.Ceil( (double)LorlaRel.RTL.__Global.GetSystemMetrics(0) / 512 ) + 1 ) * ( LorlaRel.RTL.__Global.Ceil( (double)LorlaRel.RTL.__Global.GetSystemMetrics(1) / 512 ) + 1 ) * 2 ) ;
		} // T_lruList

		/// <summary>
		/// Linear search on the key. On a hit the stream is rewound and loaded into the store, and
		/// the item moves to the front. On a miss it returns false and leaves the store unchanged.
		/// </summary>
		public bool Fetch( int _scopeFactor , Point _scopePos )
		{ // Fetch
			int _count = Count ;
			int i  ;
			T_lruItem itm  ;
			bool Result = false ;
			for ( i = 0; i <= _count - 1 ; i++ ){
				itm = this[i] ;
				if ( ( itm.ScopeFactor == _scopeFactor) && ( itm.ScopePos.X == _scopePos.X) && ( itm.ScopePos.Y == _scopePos.Y) ){
					if ( FPixelStore.IsGrid ) {
						itm.objStream.Position = 0 ;
						FPixelStore.oGrid.LoadFromStream( itm.objStream ) ;
					}
					else{
						// The store's previous bitmap is freed before a new one is created and
						// loaded from the cached stream.
						object bmp = FPixelStore.oBitmap ;
						LorlaRel.RTL.__Global.FreeObject( ref bmp ) ;
						FPixelStore.oBitmap = bmp as DRAROVEL_Bitmap ;
						FPixelStore.oBitmap = new DRAROVEL_Bitmap();
						itm.objStream.Position = 0 ;
						FPixelStore.oBitmap.LoadFromStream( itm.objStream ) ;
					}
					moveTop(i) ;
					Result = true ;
					return Result ;
				}
			}
			return Result ;
		} // Fetch

		/// <summary>
		/// Copies the key and writes the store's current grid or bitmap into the item's stream.
		/// Callers pass a new stream each time, so writing starts at position 0.
		/// </summary>
		public static void storeItem(ref T_scopeRec rec, T_lruItem itm)
		{
			itm.ScopeFactor = rec._scopeFactor;
			itm.ScopePos.X = rec._scopePos.X;
			itm.ScopePos.Y = rec._scopePos.Y;
			if ( rec.owner.FPixelStore.IsGrid )
				rec.owner.FPixelStore.oGrid.SaveToStream( itm.objStream ) ;
			else
				rec.owner.FPixelStore.oBitmap.SaveToStream( itm.objStream ) ;
		}

		/// <summary>
		/// Returns true only when an entry with the same key was overwritten, and false when a new
		/// entry was added at the front. When the list is full the last, least recently used item
		/// is freed first. With MaxSize 0 the last item is still evicted before the insert, so the
		/// list holds one entry.
		/// </summary>
		public bool Update( int _scopeFactor , Point _scopePos )
		{ // Update
			T_lruItem itm  ;
			T_scopeRec rec  ;
			bool Result ;

			rec = new T_scopeRec();
			rec._scopeFactor= _scopeFactor;
			rec._scopePos   = _scopePos   ;
			rec.owner       = this        ;

			Result = false ;
			for ( int i =  0 ; i <= Count - 1 ; i++ ){
				itm = this[i] ;
				if ( ( itm.ScopeFactor == rec._scopeFactor) && ( itm.ScopePos.X == rec._scopePos.X) && ( itm.ScopePos.Y == rec._scopePos.Y) ){
					// Reused entries get a fresh stream before the tile is written.
					object oldStream = itm.objStream ;
					LorlaRel.RTL.__Global.FreeObject( ref oldStream ) ;
					itm.objStream = new DRAROVEL_MemoryStream() ;
					storeItem(ref rec, itm);
					Result = true ;
					moveTop(i) ;
					return Result ;
				}
			}
			if ( ( Count > 0 ) && ( Count >= MaxSize ) ){
				itm = this[Count-1] ;
				object obj = itm ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				RemoveAt( Count - 1 ) ;
			}
			itm = new T_lruItem() ;
			storeItem(ref rec, itm);
			Insert( 0, itm ) ;
			return Result;
		} // Update

		public int MaxSize
		{
			get{
				return FMaxSize;
			}
			set{
				fset_MaxSize( value ) ;
			}
		}
		/// <summary>
		/// Bundles the key with the owning list, so storeItem can reach the pixel store without
		/// another parameter.
		/// </summary>
		internal struct T_scopeRec
		{ // T_scopeRec
			public int _scopeFactor   ;
			public Point _scopePos   ;
			public T_lruList owner        ;
		} // T_scopeRec
	}

}
