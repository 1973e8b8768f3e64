/*
 * Connects a vector layer to shapes and attributes that user code supplies through events, not
 * through a file reader. The layer works in one of two modes, chosen by InMemory before setUp
 * runs. In in-memory mode, setUp walks cursor 0 once, using the move-first, move-next, geometry,
 * field and EOF events, and copies every shape and field value into the base layer; after that the
 * inherited cursor and lookup code serves all requests. In the other mode, each cursor call raises
 * the events again and rebuilds the current record in reusable per-cursor shape objects kept in
 * cursorUdf, indexed by cursor id. Handlers must be attached before setUp, since setUp already
 * fires the structure and reading events, and most entry points hold the layer's thread lock while
 * they run.
 */
namespace LorlaRel.RENNORIX
{
	using System ;
	using LorlaRel.RTL ;
	
	/// <summary>
	///	Arguments for DRAROVEL_LayerVectorUDF.GetShapeFieldEvent event.
	/// </summary>
	public class DRAROVEL_GetShapeFieldEventArgs : EventArgs
	{
		/// <summary>
		/// Backing fields are internal, so the layer can read them after the handler returns; only
		/// Value can be changed by the handler.
		/// </summary>
		internal string pFields ;
		internal long pUid ;
		internal int pCursor ;
		internal object pValue ;
		
		public DRAROVEL_GetShapeFieldEventArgs(
			string _field ,
			long _uid ,
			int _cursor
		)
		{
			pFields = _field ;
			pUid    = _uid ;
			pCursor = _cursor ;
			// Value starts out as the RTL's unassigned marker, so a handler that does not set it
			// gives back that marker as the field value, not null.
			pValue  = LorlaRel.RTL.__Global.Unassigned() ;
		}
		
		/// <summary>
		///	Name of the field.
		/// </summary>
		public string Field {
			get {
				return pFields ;
			}			
		}
		
		/// <summary>
		///	Shape UID.
		/// </summary>
		public long Uid {
			get {
				return pUid ;
			}			
		}
		
		/// <summary>
		///	Cursor identifier.
		/// </summary>
		public int Cursor {
			get {
				return pCursor ;
			}			
		}
		
		/// <summary>
		///	The value of the field.
		///  <remarks>
		///		This value should be set by the Event handler. 
		///	</remarks>
		/// </summary>
		public object Value {
			// The layer reads this in a finally block after the handler runs, so whatever was
			// assigned before an exception is still used.
			get {
				return pValue ;
			}			
			set {
				pValue = value ;
			}			
		}
	}
	
	/// <summary>
	///	Arguments for DRAROVEL_LayerVectorUDF.LayerMoveFirstEvent event. 
	/// </summary>
	public class DRAROVEL_LayerMoveFirstEventArgs : EventArgs
	{
		/// <summary>
		/// Only read-only properties expose these values: handlers see the request the cursor was
		/// opened with but cannot change it.
		/// </summary>
		internal int pCursor             ;
		internal DRAROVEL_Extent pExtent     ;
		internal string pQuery           ;
		internal DRAROVEL_Shape pShape       ;
		internal string pDe9i            ;
		internal bool pSkipDeleted       ;
		
		public DRAROVEL_LayerMoveFirstEventArgs(
			int _cursor ,
			DRAROVEL_Extent _extent ,
			string _query ,
			DRAROVEL_Shape _shape ,
			string _de9i ,
			bool _skipDeleted
		)
		{
			pCursor         = _cursor ;
			pExtent         = _extent ;
			pQuery          = _query  ;
			pShape          = _shape  ;
			pDe9i           = _de9i   ;
			pSkipDeleted    = _skipDeleted  ;
		}
		
		/// <summary>
		///	Cursor identifier.
		/// </summary>
		public int Cursor {
			get {
				return pCursor ;
			}			
		}
		
		/// <summary>
		///	Requested extent.
		/// </summary>
		public DRAROVEL_Extent Extent {
			get {
				return pExtent ;
			}
		}
		
		/// <summary>
		///	Requested query.
		/// </summary>
		public string Query {
			get {
				return pQuery ;
			}
		}
		
		/// <summary>
		///	Requested shape.
		/// </summary>
		public DRAROVEL_Shape Shape {
			get {
				return pShape ;
			}
		}
		
		/// <summary>
		///	Requested DE-9IM.
		/// </summary>
		public string De9i {
			get {
				return pDe9i ;
			}
		}
		
		/// <summary>
		///	Skip deleted.
		/// </summary>
		public bool SkipDeleted {
			get {
				return pSkipDeleted ;
			}
		}
	}

	/// <summary>
	///	Arguments for DRAROVEL_LayerVectorUDF.LayerMoveNextEvent event.
	/// </summary>
	public class DRAROVEL_LayerMoveNextEventArgs : EventArgs
	{
		internal int pCursor ;
		
		public DRAROVEL_LayerMoveNextEventArgs(
			int _cursor
		)
		{
			pCursor = _cursor ;
		}
		
		/// <summary>
		///	Cursor identifier.
		/// </summary>
		public int Cursor {
			get {
				return pCursor ;
			}			
		}
	}

	/// <summary>
	///	Arguments for DRAROVEL_LayerVectorUDF.LayerEofEvent event.
	/// </summary>
	public class DRAROVEL_LayerEofEventArgs : EventArgs
	{
		internal int pCursor ;
		internal bool pEof ;

		public DRAROVEL_LayerEofEventArgs(
			int _cursor
		)
		{
			pCursor = _cursor ;
			// False by default, so a handler that ignores the flag never ends a walk on its own;
			// the walk then ends only when no geometry comes back.
			pEof    = false ;
		}
		
		/// <summary>
		///	Cursor identifier.
		/// </summary>
		public int Cursor {
			get {
				return pCursor ;
			}			
		}
		
		/// <summary>
		///	End of file. Default false. This value should be set in the Event handler.
		///	Typically, this flag is set to true when currently read shape is null.
		/// </summary>
		public bool Eof {
			get {
				return pEof ;
			}			
			set {
				pEof = value ;
			}			
		}
	}
	
	/// <summary>
	///	Arguments for DRAROVEL_LayerVectorUDF.GetShapeObjectEvent event.
	/// </summary>
	public class DRAROVEL_GetShapeObjectEventArgs : EventArgs
	{
		internal long pUid ;
		internal int pCursor ;
		internal DRAROVEL_Shape pShape ;
		
		public DRAROVEL_GetShapeObjectEventArgs(
			long _uid ,
			int _cursor
		)
		{
			pUid     = _uid ;
			pCursor  = _cursor ;
			// Null by default, and GetShape treats null as a request to fall back to its own
			// lookup steps.
			pShape   = null ;
		}
		
		/// <summary>
		///	Requested UID.
		/// </summary>
		public long Uid {
			get {
				return pUid ;
			}			
		}
		
		/// <summary>
		///	Internal cursor id.
		/// </summary>
		public int Cursor {
			get {
				return pCursor ;
			}			
		}
		
		/// <summary>
		///	Returned shape. Default null. This value should be set by the Event handler.
		///	If Shape will not be set, the procedure will work it's way throgh usual code.
		/// </summary>
		public DRAROVEL_Shape Shape {
			get {
				return pShape ;
			}			
			set {
				pShape = value ;
			}			
		}
	}
	
	
	/// <summary>
	///	Arguments for DRAROVEL_LayerVectorUDF.GetLayerLastShapeUidEvent event.
	/// </summary>
	public class DRAROVEL_GetLayerLastShapeUidEventArgs : EventArgs
	{
		internal long pUid ;
		
		public DRAROVEL_GetLayerLastShapeUidEventArgs (
			long _uid
		) : base ()
		{
			// The layer seeds this with its cached last UID, so a handler that leaves Uid alone
			// keeps the cached value.
			pUid = _uid ;
		}
		
		/// <summary>
		///	Largest UID.
		/// </summary>
		public long Uid {
			get {
				return pUid ;
			}
			set {
				pUid = value ;
			}
		}
	}
	
	/// <summary>
	/// Layer for integration with user defined data format.
	/// </summary>
	public class DRAROVEL_LayerVectorUDF : DRAROVEL_LayerVector
	{
		/// <summary>
		/// Per-cursor read state. currUid is not a stream offset in the code below: it is the UID
		/// handed to the geometry handler and given to the next shape, reset to 1 by cursorFirst
		/// and raised by one after each non-null read. Because this is a struct, copying an element
		/// copies these fields but shares the shape objects they point to.
		/// </summary>
		public struct T_cursorUdf
		{
			/// <summary>
			/// Cleared by cursorClose; cursorClose uses it to cut unused slots from the end of the
			/// array.
			/// </summary>
			public bool curInUse ;
			/// <summary>
			/// Set when a read gives back no shape or an exception escapes cursorNext; cursorEof
			/// combines it with the EOF handler's answer.
			/// </summary>
			public bool isEof ;
			// holds current shape during cursor walk or created during GetShape
			public DRAROVEL_Shape  currShape  ;
			// local shapes used during walktrough
			public DRAROVEL_ShapePoint currPoint ;
			/// <summary>
			/// The four typed shapes are created once per cursor in cursorOpen and refilled by
			/// Recreate on each read, so walking does not allocate a shape per record.
			/// </summary>
			public DRAROVEL_ShapeArc currArc ;
			public DRAROVEL_ShapePolygon currPolygon ;
			public DRAROVEL_ShapeMultiPoint currMultipoint ;
			// stream pointer to currently hold record
			public long currUid  ;
		}

		/// <summary>
		///	Event fired when shape should be returned with data.
		/// </summary>
		public event DRAROVEL_GetShapeGeometryEvent GetShapeGeometryEvent
		{
			add
			{
				onGetShapeGeometryEvent = ( DRAROVEL_GetShapeGeometryEvent )System.Delegate.Combine( onGetShapeGeometryEvent, value ) ;
			}
			remove
			{
				onGetShapeGeometryEvent = ( DRAROVEL_GetShapeGeometryEvent )System.Delegate.Remove( onGetShapeGeometryEvent, value ) ;
			}
		}
		/// <summary>
		/// Each event keeps its subscribers in an internal delegate field like this one, updated
		/// through Delegate.Combine and Delegate.Remove. The layer calls the field directly after a
		/// null check, so having no subscriber means the built-in fallback runs.
		/// </summary>
		internal DRAROVEL_GetShapeGeometryEvent onGetShapeGeometryEvent ;
	
		/// <summary>
		///	Event fired to ask about layer extent.
		/// </summary>
		public event DRAROVEL_GetLayerExtentEvent GetLayerExtentEvent
		{
			add
			{
				onGetLayerExtentEvent = ( DRAROVEL_GetLayerExtentEvent )System.Delegate.Combine( onGetLayerExtentEvent, value ) ;
			}
			remove
			{
				onGetLayerExtentEvent = ( DRAROVEL_GetLayerExtentEvent )System.Delegate.Remove( onGetLayerExtentEvent, value ) ;
			}
		}
		/// <summary>
		/// Used only by RecalcExtent, and only when the layer holds no items.
		/// </summary>
		internal DRAROVEL_GetLayerExtentEvent onGetLayerExtentEvent ;

		/// <summary>
		///	Event fired when field of object is requested.
		/// </summary>
		public event DRAROVEL_GetShapeFieldEvent GetShapeFieldEvent
		{
			add
			{
				onGetShapeFieldEvent = ( DRAROVEL_GetShapeFieldEvent )System.Delegate.Combine( onGetShapeFieldEvent, value ) ;
			}
			remove
			{
				onGetShapeFieldEvent = ( DRAROVEL_GetShapeFieldEvent )System.Delegate.Remove( onGetShapeFieldEvent, value ) ;
			}
		}
		/// <summary>
		/// Raised both by setUp, once per field of every shape, and by getFieldInternal when not in
		/// memory.
		/// </summary>
		internal DRAROVEL_GetShapeFieldEvent onGetShapeFieldEvent ;

		/// <summary>
		///	Event fired. Procedure has been invoked for the first shape in the layer.
		/// </summary>
		public event DRAROVEL_LayerMoveFirstEvent LayerMoveFirstEvent
		{
			add
			{
				onLayerMoveFirstEvent = ( DRAROVEL_LayerMoveFirstEvent )System.Delegate.Combine( onLayerMoveFirstEvent, value ) ;
			}
			remove
			{
				onLayerMoveFirstEvent = ( DRAROVEL_LayerMoveFirstEvent )System.Delegate.Remove( onLayerMoveFirstEvent, value ) ;
			}
		}
		/// <summary>
		/// Raised once per walk: by setUp with cursor 0 and the whole world, or by cursorFirst with
		/// the caller's filter.
		/// </summary>
		internal DRAROVEL_LayerMoveFirstEvent onLayerMoveFirstEvent ;
		
		/// <summary>
		///	Event fired. Procedure has been invoked for the next shape in the layer.
		/// </summary>
		public event DRAROVEL_LayerMoveNextEvent LayerMoveNextEvent
		{
			add
			{
				onLayerMoveNextEvent = ( DRAROVEL_LayerMoveNextEvent )System.Delegate.Combine( onLayerMoveNextEvent, value ) ;
			}
			remove
			{
				onLayerMoveNextEvent = ( DRAROVEL_LayerMoveNextEvent )System.Delegate.Remove( onLayerMoveNextEvent, value ) ;
			}
		}
		internal DRAROVEL_LayerMoveNextEvent onLayerMoveNextEvent ;
		
		/// <summary>
		///	Event fired. End of file is tested. EOF should be set in event handler.
		/// </summary>
		public event DRAROVEL_LayerEofEvent LayerEofEvent
		{
			add
			{
				onLayerEofEvent = ( DRAROVEL_LayerEofEvent )System.Delegate.Combine( onLayerEofEvent, value ) ;
			}
			remove
			{
				onLayerEofEvent = ( DRAROVEL_LayerEofEvent )System.Delegate.Remove( onLayerEofEvent, value ) ;
			}
		}
		/// <summary>
		/// Asked both inside the setUp loop and on every cursorEof call outside memory mode.
		/// </summary>
		internal DRAROVEL_LayerEofEvent onLayerEofEvent ;
		
		/// <summary>
		///	Event fired. Object should be returned for tested id. 
		/// </summary>
		public event DRAROVEL_GetShapeObjectEvent GetShapeObjectEvent
		{
			add
			{
				onGetShapeObjectEvent = ( DRAROVEL_GetShapeObjectEvent )System.Delegate.Combine( onGetShapeObjectEvent, value ) ;
			}
			remove
			{
				onGetShapeObjectEvent = ( DRAROVEL_GetShapeObjectEvent )System.Delegate.Remove( onGetShapeObjectEvent, value ) ;
			}
		}
		internal DRAROVEL_GetShapeObjectEvent onGetShapeObjectEvent ;
		
		/// <summary>
		///	Event fired when largest shape UID is requested.
		/// </summary>
		public event DRAROVEL_GetLayerLastShapeUidEvent GetLayerLastShapeUidEvent
		{
			add
			{
				onGetLayerLastShapeUidEvent = ( DRAROVEL_GetLayerLastShapeUidEvent )System.Delegate.Combine( onGetLayerLastShapeUidEvent, value ) ;
			}
			remove
			{
				onGetLayerLastShapeUidEvent = ( DRAROVEL_GetLayerLastShapeUidEvent )System.Delegate.Remove( onGetLayerLastShapeUidEvent, value ) ;
			}
		}
		/// <summary>
		/// When subscribed, this replaces the scan in GetLastUid completely.
		/// </summary>
		internal DRAROVEL_GetLayerLastShapeUidEvent onGetLayerLastShapeUidEvent ;
		
		/// <summary>
		///	Event fired when layer structure is requested.
		/// </summary>
		public event DRAROVEL_LayerGetStructureEvent GetLayerStructureEvent
		{
			add
			{
				onLayerGetStructureEvent = ( DRAROVEL_LayerGetStructureEvent )System.Delegate.Combine( onLayerGetStructureEvent, value ) ;
			}
			remove
			{
				onLayerGetStructureEvent = ( DRAROVEL_LayerGetStructureEvent )System.Delegate.Remove( onLayerGetStructureEvent, value ) ;
			}
		}
		internal DRAROVEL_LayerGetStructureEvent onLayerGetStructureEvent ;
		
		/// <summary>
		///	One shape per cursor.
		/// </summary>
		protected internal T_cursorUdf[] cursorUdf ;

		/// <summary>
		///	UID of last read shape.
		/// </summary>
		protected internal long lastUid ;

		/// <summary>
		///	In-memory layer or WhiteBox layer.
		/// </summary>
		protected internal bool FInMemory = true ;
		

		///<inheritdoc/>
		protected internal void readShape(
		  int _cursor
		)
		{
			// Reads one record for the cursor. It asks the geometry handler for the shape with UID
			// currUid. In memory mode it adds that shape to the layer and records its UID in
			// lastUid; otherwise it copies the shape into the cursor's reusable object of the same
			// type. The handler's shape is freed after being copied or added. For example, with
			// currUid 1, the first read yields UID 1 and leaves currUid at 2.
			DRAROVEL_LayerVectorUDF l  = this ;

			DRAROVEL_Shape o    = null ;
			object obj ;
			if ( onGetShapeGeometryEvent != null )
			{
				try
				{
					DRAROVEL_GetShapeGeometryEventArgs r_args = new DRAROVEL_GetShapeGeometryEventArgs(
						cursorUdf[_cursor].currUid,
						FInMemory,
						_cursor
					) ;
					try
					{
						onGetShapeGeometryEvent( this, r_args ) ;
					}
					finally
					{
						// Taken in finally so a shape set before an exception is still kept; the
						// args object is always freed.
						o = r_args.Shape ;
						obj = r_args ;
						LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
					}
				}
				catch( Exception )
				{
					obj = o ;
					LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
					o = ( DRAROVEL_Shape )obj ;
				}
			}

			// No shape ends the read without advancing currUid; callers treat a null currShape as
			// end of data.
			if ( o == null )
			{
				return ;
			}

			// recycle local shape
			if ( l.InMemory )
			{
				// AddShape returns the layer's own stored shape, which replaces the handler's
				// object as the current shape.
				cursorUdf[_cursor].currShape = l.AddShape( o ) ;
				obj = o ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				o = ( DRAROVEL_Shape )obj ;
				lastUid    = cursorUdf[_cursor].currShape.Uid ;
			}
			else
			{
				switch( o.ShapeType )
				{
					case DRAROVEL_ShapeType.Point:
						// Recreate copies the handler's geometry into the cursor's point, gives it
						// UID currUid and this layer, and keeps all four dimensions.
						cursorUdf[_cursor].currPoint.Recreate(o, null, true, cursorUdf[_cursor].currUid, this, DRAROVEL_DimensionType.XYZM );
						obj = o ;
						LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
						o = ( DRAROVEL_Shape )obj ;
						cursorUdf[_cursor].currShape = cursorUdf[_cursor].currPoint ;
						break;
					case DRAROVEL_ShapeType.MultiPoint:
						cursorUdf[_cursor].currMultipoint.Recreate(o, null, true, cursorUdf[_cursor].currUid, this, DRAROVEL_DimensionType.XYZM );
						obj = o ;
						LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
						o = ( DRAROVEL_Shape )obj ;
						cursorUdf[_cursor].currShape = cursorUdf[_cursor].currMultipoint  ;
						break;
					case DRAROVEL_ShapeType.Arc:
						cursorUdf[_cursor].currArc.Recreate(o, null, true, cursorUdf[_cursor].currUid, this, DRAROVEL_DimensionType.XYZM );
						obj = o ;
						LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
						o = ( DRAROVEL_Shape )obj ;
						cursorUdf[_cursor].currShape = cursorUdf[_cursor].currArc ;
						break;
					case DRAROVEL_ShapeType.Polygon:
						cursorUdf[_cursor].currPolygon.Recreate(o, null, true, cursorUdf[_cursor].currUid, this, DRAROVEL_DimensionType.XYZM );
						obj = o ;
						LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
						o = ( DRAROVEL_Shape )obj ;
						cursorUdf[_cursor].currShape = cursorUdf[_cursor].currPolygon ;
						break;
					default:
						// Shape types other than point, multipoint, arc and polygon leave no
						// current shape, and callers then treat the read as end of data.
						cursorUdf[_cursor].currShape = null ;
						break;
				}
				// getEdited may replace the freshly read shape with the layer's edited version of
				// the same UID.
				cursorUdf[_cursor].currShape = l.getEdited( cursorUdf[_cursor].currShape );
			}
			cursorUdf[_cursor].currUid = cursorUdf[_cursor].currUid + 1 ;
		}
		
		///<inheritdoc/>
		protected internal override object getFieldInternal(
			long  _uid        ,
			string _name      ,
			int    _cursor
		)
		{
			// In memory mode, field values were stored on the shapes during setUp, so the base
			// class answers. Otherwise each request goes to the field handler, and without a
			// handler the unassigned marker is returned.
			DRAROVEL_LayerVectorUDF l = this;

			l.lockThread();
			try
			{
				object result ;

				if ( l.InMemory )
					result = base.getFieldInternal( _uid, _name, _cursor );
				else if ( onGetShapeFieldEvent != null )
				{
					DRAROVEL_GetShapeFieldEventArgs r_args = new DRAROVEL_GetShapeFieldEventArgs(
						_name,
						_uid,
						_cursor
					) ;
					try
					{
						onGetShapeFieldEvent( this, r_args ) ;
					}
					finally
					{
						result = r_args.Value ;
						object obj = r_args ;
						LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
					}
				}
				else
					result = LorlaRel.RTL.__Global.Unassigned();

				return result ;
			}
			finally
			{
				l.unlockThread();
			}
		}

		///<inheritdoc/>
		protected internal override void setUp()
		{
			DRAROVEL_LayerVectorUDF l = this;

			// The R-tree is switched off before base setup, and lastUid is set to -1 so GetLastUid
			// knows it has not been worked out yet.
			FUseRTree = false;
			lastUid = -1;
			base.setUp();

			// performs read structure   
			if (onLayerGetStructureEvent!=null)
				onLayerGetStructureEvent(this, new System.EventArgs()) ;

			// Slot 0 of cursorUdf must exist here, since this whole read uses cursor 0 directly
			// and not through cursorFirst.
			if( l.FInMemory )
			{
				// in-memory readup of whole data
				FSubType |= (int)DRAROVEL_LayerSubType.InMemory ;
				// After this full read the layer is marked read-only and in memory, so later
				// cursor and field calls go to the base implementation.
				FSubType |= (int)DRAROVEL_LayerSubType.ReadOnly ;

				cursorUdf[0].currShape = null ;
				cursorUdf[0].isEof     = false ;
				// UIDs for the copied shapes start at 1, and lastUid starts at 0 so an empty
				// source reports 0.
				cursorUdf[0].currUid   = 1 ;
				lastUid   = 0 ;

			    if ( onLayerMoveFirstEvent != null )
			        onLayerMoveFirstEvent( this, new DRAROVEL_LayerMoveFirstEventArgs(  0, __Global.GisWholeWorld(), "", null, "", true ) ) ;

				// The loop ends when readShape gives no shape or when the EOF handler sets Eof
				// after a record has been stored; without an EOF handler only the null geometry
				// stops it.
				while( ! cursorUdf[0].isEof )
				{
					cursorUdf[0].currShape = null ;
					if ( onLayerMoveNextEvent != null )
						onLayerMoveNextEvent( this, new DRAROVEL_LayerMoveNextEventArgs( 0 ) ) ;

					readShape( 0 ) ;

					// end
					if ( cursorUdf[0].currShape == null ) {
						cursorUdf[0].isEof = true ;
						break;
					}

					// store fields values
					for( int i = 0; i <= ( l.Fields.Count - 1 ); i++)
					{
						object v ;
						if ( onGetShapeFieldEvent != null )
						{
							DRAROVEL_GetShapeFieldEventArgs r_args = new DRAROVEL_GetShapeFieldEventArgs(
								l.Fields[i].Name,
								cursorUdf[0].currShape.Uid,
								0
							) ;
							try
							{
								onGetShapeFieldEvent( this, r_args ) ;
							}
							finally
							{
								v = r_args.Value ;
								object obj = r_args ;
								LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
							}
						}
						else
							v = LorlaRel.RTL.__Global.Unassigned();

						cursorUdf[0].currShape.SetField( l.Fields[i].Name, v ) ;
					}

					if(onLayerEofEvent != null)
					{
						DRAROVEL_LayerEofEventArgs r_args = new DRAROVEL_LayerEofEventArgs(
							0
						) ;
						try
						{
							onLayerEofEvent( this, r_args ) ;
						}
						finally
						{
							cursorUdf[0].isEof = r_args.Eof ;
							object obj = r_args ;
							LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
						}
					}
				}
			}
			else
			{
				// simulate whitebox
				FSubType |= (int)DRAROVEL_LayerSubType.WhiteBox ;

				// Outside memory mode nothing is read now; marking the fields as saved keeps the
				// structure from setup as it is.
				for(int i=0; i<=(l.Fields.Count-1); i++)
					l.Fields[i].Saved = true ;
			}

			FFileInfo = "LorlaRel User Defined Vector layer" ;
		}
		
		///<inheritdoc/>
		protected internal override int cursorOpen()
		{
			DRAROVEL_LayerVectorUDF l = this;

			l.lockThread();
			try
			{
				int result;

				// The base class chooses the cursor id; the array grows to id + 1 only when that
				// id lies past its end. For example, length 2 and id 2 give length 3.
				result = base.cursorOpen();
				if ( result >= ( cursorUdf != null ? cursorUdf.Length : 0 ) ) {
					int c = result + 1;
					System.Array.Resize(ref cursorUdf, c);
				}

				cursorUdf[result].curInUse  = true ;
				// Each open cursor gets its own four empty shapes, with UID -1 and no layer, which
				// readShape later refills.
				cursorUdf[result].currPoint = new DRAROVEL_ShapePoint( null, null, false, -1, null, DRAROVEL_DimensionType.XYZM);
				cursorUdf[result].currMultipoint = new DRAROVEL_ShapeMultiPoint( null, null, false, -1, null, DRAROVEL_DimensionType.XYZM);
				cursorUdf[result].currArc = new DRAROVEL_ShapeArc( null, null, false, -1, null, DRAROVEL_DimensionType.XYZM);
				cursorUdf[result].currPolygon = new DRAROVEL_ShapePolygon( null, null, false, -1, null, DRAROVEL_DimensionType.XYZM);

				return result;
			}
			finally
			{
				l.unlockThread();
			}
		}
		
		///<inheritdoc/>
		protected internal override void cursorClose(
			int _cursor
		)
		{
			DRAROVEL_LayerVectorUDF l = this;

			l.lockThread();
			try
			{
				// The slot is marked free and its reusable shapes are released before the trimming
				// below.
				cursorUdf[_cursor].curInUse = false;
				object obj = cursorUdf[_cursor].currPoint ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				cursorUdf[_cursor].currPoint = ( DRAROVEL_ShapePoint )obj ;
				obj = cursorUdf[_cursor].currMultipoint ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				cursorUdf[_cursor].currMultipoint = ( DRAROVEL_ShapeMultiPoint )obj ;
				obj = cursorUdf[_cursor].currArc ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				cursorUdf[_cursor].currArc = ( DRAROVEL_ShapeArc )obj ;
				obj = cursorUdf[_cursor].currPolygon ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				cursorUdf[_cursor].currPolygon = ( DRAROVEL_ShapePolygon )obj ;

				// strip unnecessary cursors
				for (int i = ( cursorUdf != null ? cursorUdf.Length : 0 ) - 1; i >= 0; i-- )
				{
					if ( !cursorUdf[i].curInUse )
						System.Array.Resize(ref cursorUdf, i);
					else
						break;
				}

				base.cursorClose(_cursor);
			}
			finally
			{
				l.unlockThread();
			}
		}
		
		///<inheritdoc/>
		protected internal override void cursorFirst(
			int     _cursor         ,
			bool    _viewerCS       ,
			DRAROVEL_Extent   _extent         ,
			string _query          ,
			DRAROVEL_Shape _shape        ,
			string _de9im          ,
			bool _skipDeleted
		) 
		{
			// Starts a walk. An extent that is "no world" only clears the current shape and
			// returns, leaving the EOF flag and UID counter as they were. Otherwise the UID
			// counter restarts at 1. Outside memory mode the base cursor state is set up, the
			// move-first handler hears the filter, and cursorNext moves to the first shape that
			// passes.
			DRAROVEL_LayerVectorUDF l = this;

			l.lockThread();
			try
			{
				// clean last shape
				cursorUdf[_cursor].currShape = null;

				if ( __Global.GisIsNoWorld( _extent ) )
					return;

				cursorUdf[_cursor].isEof   = false ;
				cursorUdf[_cursor].currUid = 1 ;
				if ( l.InMemory )
				{
					base.cursorFirst(_cursor, _viewerCS, _extent, _query, _shape, _de9im, _skipDeleted);
				}
				else
				{
					cursorFirstInternal( _cursor, _viewerCS, _extent, _query, _shape, _de9im, _skipDeleted);
					// let know outside about start
					if ( onLayerMoveFirstEvent != null )
						onLayerMoveFirstEvent( this, new DRAROVEL_LayerMoveFirstEventArgs(  _cursor, _extent, _query, _shape, _de9im, _skipDeleted ) ) ;

					cursorNext(_cursor);
				}
			}
			finally
			{
				l.unlockThread();
			}

		}
		
		///<inheritdoc/>
		protected internal override void cursorNext(
			int _cursor
		) 
		{
			DRAROVEL_LayerVectorUDF l = this;

			l.lockThread();
			try
			{
				// Outside memory mode this raises move-next once, then reads records until one
				// passes the deleted and scope tests, the data ends, or the user interrupts.
				if ( l.InMemory )
				{
					base.cursorNext(_cursor);
				}
				else
				{
					// return next shape until OK or EOF
						// let know outside about start
						if ( onLayerMoveNextEvent != null )
							onLayerMoveNextEvent( this, new DRAROVEL_LayerMoveNextEventArgs( _cursor ) );

					// Every 1000 reads the hourglass is checked; when it asks to stop, the loop
					// ends with no current shape and without setting EOF.
					int timecnt = 0;
						while( ! cursorEof( _cursor ) )
						{
							++timecnt;
							if ( ( timecnt % 1000 == 0 ) && ( l.HourglassShake() ) )
							{
								// outside requested an interest break
								cursorUdf[_cursor].currShape = null ;
								break ;
							}

							// clean last shape
							cursorUdf[_cursor].currShape = null ;
							// Each pass first clears the shape so that a null after readShape
							// surely means end of data.
							l.readShape( _cursor ) ;

							// end
							if ( cursorUdf[_cursor].currShape == null )
							{
								cursorUdf[_cursor].isEof   = true ;
								return ;
							}

							// we are deleted and loop again
							if ( cursorState[_cursor].curSkipDeleted && cursorUdf[_cursor].currShape.IsDeleted )
							{
							}
							else
							{
								// scope test
								if ( ( cursorUdf[_cursor].currShape.IsEditable || cursorState[_cursor].curShape != null )
									 ||
									 ( ( l.Viewer != null ) && l.Viewer.Ref.InPaint && ( cursorUdf[_cursor].currShape.SmartSize != 0 ) )
								) {
									// The scope test runs only when the shape is editable, the
									// cursor has a filter shape, or a viewer is painting and the
									// shape has a nonzero SmartSize; in all other cases a read
									// shape is returned without the test.
									if ( !isInScope( cursorUdf[_cursor].currShape, _cursor ) )  {  continue;  }
								}
								return ;
							}
						}
				}//else from if ( InMemory )
			}
			catch( Exception )
			{
				// set as EOF for escape problems
				cursorUdf[_cursor].isEof   = true ;
			}
			finally
			{
				l.unlockThread();
			}

		}
		
		///<inheritdoc/>
		protected internal override bool cursorEof(
			int _cursor
		) 
		{
			// Outside memory mode the EOF handler can force the end but cannot undo an EOF already
			// set locally: handler false with isEof true still gives true. Without a handler only
			// the local flag counts.
			DRAROVEL_LayerVectorUDF l = this;
			bool result ;

            if ( l.InMemory )
                result = base.cursorEof( _cursor );
			else
				if ( onLayerEofEvent != null )
				{
					DRAROVEL_LayerEofEventArgs r_args = new DRAROVEL_LayerEofEventArgs(
						_cursor
					) ;
					try
					{
						onLayerEofEvent( this, r_args ) ;
					}
					finally
					{
						result = r_args.Eof ? true :  cursorUdf[_cursor].isEof ;
						object obj = r_args ;
						LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
					}
				}
				else
					result = cursorUdf[_cursor].isEof ;

			return result ;
		}

		///<inheritdoc/>
		protected internal override DRAROVEL_Shape cursorShape(
			int _cursor
		)
		{
			DRAROVEL_LayerVectorUDF l = this;

			if ( l.InMemory )
				return base.cursorShape( _cursor );
			else
			{
				// The buffered record comes first; the base cursor shape is used only when no
				// record is held.
				if( cursorUdf[_cursor].currShape != null )
					return cursorUdf[_cursor].currShape ;
				else
					return base.cursorShape( _cursor );
			}
		}

		///<inheritdoc/>
		protected internal override void doDestroy()
		{
			// No cleanup of its own: cursor shapes are released in cursorClose.
			base.doDestroy() ;
		}

		/// <summary>
		///  Create an instance of layer.
		/// </summary>
        public DRAROVEL_LayerVectorUDF(
        ) : base()
		{
			// Every dimension kind is listed as supported, to match the XYZM shapes the reusable
			// cursor objects are built with.
			FSupportedDimensions = DRAROVEL_DimensionType.Unknown
				 | DRAROVEL_DimensionType.XY 
				 | DRAROVEL_DimensionType.XYZ
				 | DRAROVEL_DimensionType.XYM
				 | DRAROVEL_DimensionType.XYZM
			;
		}

		///<inheritdoc/>
		public override void RecalcExtent()
		{
			DRAROVEL_LayerVectorUDF l  = this ;

			// A layer with items uses the base calculation. Otherwise the extent handler is
			// offered "no world"; if it gives back the same value, the base calculation runs, and
			// any other value becomes the layer extent directly.
			DRAROVEL_Extent newExtent = __Global.GisNoWorld() ;
			if( l.Items.Count > 0 )
				base.RecalcExtent();
			else if ( onGetLayerExtentEvent != null )
			{
				DRAROVEL_GetLayerExtentEventArgs r_args = new DRAROVEL_GetLayerExtentEventArgs( newExtent ) ;
				try
				{
					onGetLayerExtentEvent( this, r_args ) ;
				}
				finally
				{
					newExtent = r_args.Extent ;
					object obj = r_args ;
					LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				}

				if( __Global.GisIsSameExtent( newExtent, __Global.GisNoWorld() ) )
					base.RecalcExtent();
				else
					l.Extent = newExtent ;
			}
			else
				base.RecalcExtent();
		}


		///<inheritdoc/>
		public override DRAROVEL_Shape GetShape(
			long _uid,
			int  _cursor
		)
		{
			// Lookup by UID outside memory mode tries, in order: the shape-object handler, the
			// base lookup, the cursor's buffered shape, and last a full walk of the cursor over
			// the whole world. UIDs of zero or below return null without any of these.
			DRAROVEL_LayerVectorUDF l = this;

			l.lockThread();
			try
			{
				DRAROVEL_Shape result;

				if ( l.InMemory )
					return base.GetShape( _uid, _cursor );
				else
				{
					result = null;
					if ( _uid <= 0 ) {
						return result;
					}

					// we set cursor outside
					if ( onGetShapeObjectEvent != null )
					{
						DRAROVEL_GetShapeObjectEventArgs r_args = new DRAROVEL_GetShapeObjectEventArgs(
							_uid,
							_cursor
						) ;
						try
						{
							onGetShapeObjectEvent( this, r_args ) ;
						}
						finally
						{
							result = r_args.Shape ;
							object obj = r_args ;
							LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
						}
					}
					if ( result != null ) {
						return result;
					}

					// ok, do our best
					result = base.GetShape(_uid, _cursor);
					if ( result != null ) {
						return result;
					}
						
					// check our local buffer
					if ( ( cursorUdf[_cursor].currShape != null ) && ( cursorUdf[_cursor].currShape.Uid == _uid ) ) {
						result = cursorUdf[_cursor].currShape;
						return result;
					}
						
					// ok that is too much to ask so let's loop throgh all shapes
					base.cursorStateSave(_cursor) ;
					// The base state and a struct copy of this cursor's slot are kept so the walk
					// below does not disturb a walk the caller may have going on the same cursor.
					T_cursorUdf udfState = cursorUdf[_cursor] ;
					try
					{
						// The whole world is walked with deleted shapes skipped; reaching EOF
						// without a match falls through to return null.
						cursorFirst(_cursor, false, __Global.GisWholeWorld(), "", null, "", true);
						while( ! cursorEof( _cursor ) )
						{
							if ( cursorShape( _cursor ).Uid == _uid ) {
								result = cursorShape( _cursor );
								return result;
							}

							cursorNext( _cursor ) ;
						};
					}
					finally
					{
						// Restored in finally, so a match returned from inside the loop also gets
						// the cursor back to where it was.
						base.cursorStateRestore(_cursor) ;
						cursorUdf[_cursor] = udfState ;
					}
				}
			}
			finally
			{
				l.unlockThread();
			}

			return null;
		}

		/// <inheritdoc/>
		public override Int64 GetLastUid()
		{
			DRAROVEL_LayerVectorUDF l = this;

			l.lockThread();
			try
			{
				// A subscribed handler always decides the value, seeded with the cached lastUid;
				// only without a handler is the UID worked out here.
				if ( onGetLayerLastShapeUidEvent != null )
				{
					DRAROVEL_GetLayerLastShapeUidEventArgs r_args = new DRAROVEL_GetLayerLastShapeUidEventArgs(
							lastUid
					) ;
					try
					{
						onGetLayerLastShapeUidEvent( this, r_args ) ;
					}
					finally
					{
						lastUid = r_args.Uid ;
						object obj = r_args ;
						LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
					}
				}
				else
				{
					// The scan runs on cursor 0 and may change Scope, so Scope is saved here and
					// put back in finally.
					string scope = l.Scope ;
					try
					{
						// The scan happens only while lastUid is negative; its result is cached,
						// so later calls return it at once. An empty layer caches 0.
						if ( lastUid < 0 )
						{
							DRAROVEL_Shape last_shape = null ;
							cursorFirst( 0, false, __Global.GisWholeWorld(), "", null, "", true ) ;
							while( ! cursorEof( 0 ) )
							{
								last_shape = cursorShape( 0 ) ;
								cursorNext( 0 ) ;
							};
							if ( last_shape != null )
								lastUid   = last_shape.Uid ;
							else
								lastUid   = 0 ;
						}
					}
					finally
					{
						l.Scope = scope ;
					}
				}

				return lastUid ;
			}
			finally
			{
				l.unlockThread();
			}
		}
		
		///<inheritdoc/>
		public override void RevertShapes()
		{
			// The buffered shapes of cursor slots 0 and 1 are dropped so they are not served after
			// the revert; this expects cursorUdf to hold at least two slots.
			base.RevertShapes();
			for( int j=0; j<=1; j++)
				cursorUdf[j].currShape = null ;
		}
		
		/// <summary>
		///	In-memory layer or WhiteBox layer.
		/// </summary>
		public bool InMemory
		{
			// Read at setUp, so changing it afterwards changes which path the cursor methods take
			// but does not redo the initial read.
			get { return FInMemory;  }
			set { FInMemory = value; }
		}
		
		
		///<inheritdoc cref="LorlaRel.RENNORIX.DRAROVEL_Layer.MetaClass "/>
		public override DRAROVEL_Layer.MetaClass GetMetaClass()
		{
			return DRAROVEL_LayerVectorUDF.MetaClass.Instance ;
		}
		
		/// <summary>
		///	Internal meta information class.
		/// </summary>
		public new class MetaClass : DRAROVEL_LayerVector.MetaClass
		{
			/// <summary>
			/// Created once in the static constructor and returned by GetMetaClass, so every layer
			/// of this type shares one meta-class object.
			/// </summary>
			public static readonly DRAROVEL_LayerVectorUDF.MetaClass Instance ;
			
			protected internal MetaClass(
			)
			{
			}
			
			static MetaClass()
			{
				Instance = new MetaClass() ;
			}
			
			///<inheritdoc/>
			public override System.Type ActualType()
			{
				return typeof(DRAROVEL_LayerVectorUDF) ;
			}
			
			///<inheritdoc/>
			public override object @new()
			{
				// Factory hook: builds a layer in its default state, with InMemory true.
				return new DRAROVEL_LayerVectorUDF() ;
			}
		}
}

/// <summary>
/// Holds a registration hook for a different layer type, DRAROVEL_LayerVPF, not for the UDF layer
/// above.
/// </summary>
public class Unit_GisLayerVPF
	{
		/// <summary>
		/// Register DK VPF layers to the system factory.
		/// </summary>
		public static void SelfRegisterLayer(
		)
		{
			// Registers the VPF layer's meta-class with the layer factory under the given name and
			// description, with a semicolon-separated list as the third text argument, as a local
			// vector format.
			__Global.RegisterLayer( "DK-VPF",
				"Vector Product Format VPF",
				DRAROVEL_LayerVPF.MetaClass.Instance,
			    "DHT;LHT",
			    DRAROVEL_RegisteredLayerType.Vector,
			    DRAROVEL_RegisteredFormatType.Local,
			    1,
			    false
			) ;
		}
	}
}
