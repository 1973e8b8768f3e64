/*
 * Reads OpenStreetMap data from an XML or PBF file into a compound layer with three vector
 * sublayers: polygons at index 0, lines at 1 and points at 2. setUp creates the sublayers and
 * scratch storage and picks a parser by file extension. It then drops hidden shapes, sorts the
 * polygons and recomputes the extent. The Start methods create shapes, and AddTag and AddShapeTag
 * attach tags, with the tag filter deciding which keys are dropped and how the rest are named.
 * Scratch streams and lists exist only while setUp runs; the tag list and filter last until
 * doDestroy.
 */
namespace LorlaRel.RENNORIX
{
	using System;
	using System.IO ;

	using System.Windows.Forms;
	using System.Runtime.CompilerServices;


	using LorlaRel.RTL;
	using Internal;
	using OsmTagFilter = global::Internal.OsmTagFilter;

	/// <summary>
	/// Main class for OSM layer. Class forward layer's initialization and parsing to XML_or PBF parser.
	/// Layer has first containing all polygons parsed from OSM file, next lines and next points in composition mode.
	/// </summary>
	public class DRAROVEL_LayerOSM : DRAROVEL_LayerCompoundVector
	{
		/// <summary>
		/// MetaClass for DRAROVEL_LayerOSM
		/// </summary>
		public new class MetaClass : DRAROVEL_LayerCompoundVector.MetaClass
		{
			/// <summary>
			/// Only instance of the current MetaClass.
			/// </summary>
			public static readonly  DRAROVEL_LayerOSM.MetaClass Instance;
			static MetaClass()
			{
				Instance = new DRAROVEL_LayerOSM.MetaClass();

			}

			protected internal MetaClass()
			{
			}
			
			/// <summary>
			/// Retrieves the actual type of the current layer.
			/// </summary>
			/// <returns>
			/// Actual type.
			/// </returns>
			public override System.Type ActualType()
			{
				return typeof(DRAROVEL_LayerOSM);
			}
			
			/// <summary>
			/// <para>Return a new instance of the current layer's type.</para>
			/// </summary>
			public override Object @new()
			{
				return new DRAROVEL_LayerOSM();
			}


		}


        internal Boolean additionalNodes ;
        internal Boolean skipShape ;
        internal Boolean addingObject ;
		internal String currentKey ;
		internal String currentValue ;
		internal UInt32 nodeCount;
		internal UInt32 wayCount;
		internal TList<OsmTag> tagList ;
		internal DRAROVEL_Shape currentShape ;
		internal DRAROVEL_Point currentPoint ;
		internal Int64 currentId ;
		internal Int64 lastId ;
		internal Int64 wayId ;
		internal Int64 relationId ;
		internal Int32 partIndex ;
		internal TStringList memberList ;
		/// <summary>
		/// Scratch streams backed by temporary files; they are created at the start of setUp and
		/// freed in its finally block, so they are null outside parsing.
		/// </summary>
		internal DRAROVEL_TemporaryFileStream nodeStream ;
		internal DRAROVEL_TemporaryFileStream wayStream ;
		internal DRAROVEL_PointList pointList ;
		/// <summary>
		/// Always an OsmTagFilter, created in the constructor; every use casts it back.
		/// </summary>
		internal Object tagFilter ;
        /// <summary>
        /// Linear, case-insensitive search of tagList by key, returning the index of the first
        /// match or -1, also when the list is empty. The found flag is needed because a loop that
        /// finishes leaves i equal to Count.
        /// </summary>
        internal Int32 FindTag(String _key)
        {
            Boolean  found = false;
            Int32    i ;
            Int32 _STAT_FOR_2_TO = (tagList.Count - 1);
            for( i = 0 ; i <= _STAT_FOR_2_TO; i++)
            {
                 OsmTag _d = tagList[ i ];
                if (LorlaRel.RTL.__Global.UpperCase(_d.jVMx) == LorlaRel.RTL.__Global.UpperCase(_key))
                {
                    found = true;
                    break;
                }
            }
            if (found)
                return i;
            else
                return -1;
        }

        /// <summary>
        /// Like FindTag, but key and value must both match, ignoring case; for example, key HIGHWAY
        /// with value Primary matches a stored highway=primary.
        /// </summary>
        internal Int32 FindTagValue(String _key, String _value)
        {
            Boolean  found = false;
            Int32    i ;
            Int32 _STAT_FOR_3_TO = (tagList.Count - 1);
            for( i = 0 ; i <= _STAT_FOR_3_TO; i++)
            {
                OsmTag _d = tagList[ i];
                if  ((LorlaRel.RTL.__Global.UpperCase(_d.jVMx) == LorlaRel.RTL.__Global.UpperCase(_key)) &&
                    (LorlaRel.RTL.__Global.UpperCase( tagList[ i].jVMl) == LorlaRel.RTL.__Global.UpperCase(_value))
                    )
                {
                    found = true;
                    break;
                }
            }
            if (found)
                return i;
            else
                return -1;
        }
        /// <summary>
        /// Starts a point shape in sublayer 2 with one empty part and its osm_id field set, and
        /// leaves it in currentShape. The projection lock is released in finally even if setting
        /// the field throws.
        /// </summary>
        internal void StartPoint(Int64 _id)
        {
			DRAROVEL_LayerOSM self = this ;
            currentShape = (self[2] as DRAROVEL_LayerVector).CreateShape(DRAROVEL_ShapeType.Point);
			currentShape.Lock(DRAROVEL_Lock.Projection );
			try
			{
			currentShape.Reset();
            currentShape.AddPart();
            currentShape.SetField("osm_id", _id);
		}
		finally
		{
		currentShape.Unlock() ;
		}
		}
		/// <summary>
		/// Same as StartPoint, but creates an arc in the Lines sublayer at index 1.
		/// </summary>
		internal void StartLine(Int64 _id)
		{
			DRAROVEL_LayerOSM self = this ;
            currentShape = (self[1] as DRAROVEL_LayerVector).CreateShape(DRAROVEL_ShapeType.Arc);
			currentShape.Lock(DRAROVEL_Lock.Projection );
			try
			{
            currentShape.Reset();
            currentShape.AddPart();
            currentShape.SetField("osm_id", _id);
		}
		finally
		{
		currentShape.Unlock() ;
		}
		}
		/// <summary>
		/// Same as StartPoint, but creates a polygon in the Polygons sublayer at index 0.
		/// </summary>
		internal void StartPolygon(Int64 _id)
		{
			DRAROVEL_LayerOSM self = this ;
			currentShape = (self[0] as DRAROVEL_LayerVector).CreateShape(DRAROVEL_ShapeType.Polygon );
			currentShape.Lock(DRAROVEL_Lock.Projection );
			try
			{
			currentShape.Reset() ;
			currentShape.AddPart();
			currentShape.SetField("osm_id", _id);
		}
		finally
		{
		currentShape.Unlock() ;
		}

		}
        /// <summary>
        /// Writes one tag straight to a shape; ignored keys, a null shape and an empty or null
        /// value are all skipped.
        /// </summary>
        internal void AddShapeTag(String _key, String _value, DRAROVEL_Shape _shape)
        {
            if ((tagFilter as OsmTagFilter).IsIgnored(_key))
                return;
            if (_shape != null)
            {
                Int32    field ;
                String  val;
                String  name = (tagFilter as OsmTagFilter).NormalizeFieldName(_key);
                {
                    val = _value;
                    if (!String.IsNullOrEmpty(val))
                    {
                        field = _shape.Layer.FindField(name);
                        // A normalized name with no matching field, or one that resolves to index
                        // 0, is appended to the tags field instead. For example, surface=asphalt
                        // with no surface field turns a tags value of name=X; into
                        // name=X;surface=asphalt;.
                        if ((field == -1) || (field == 0))
                            _shape.SetField("tags", LorlaRel.RTL.__Global.VarToString(_shape.GetField("tags")) + name + "=" + val + ";" );
                        else
                            _shape.SetField(name, val);
                    }
                }
            }
        }
        /// <summary>
        /// Buffers a tag in tagList for later lookup; empty keys and ignored keys are dropped,
        /// while an empty value is kept.
        /// </summary>
        internal void AddTag(String _key, String _value)
        {

            if ((!String.IsNullOrEmpty(_key)) && (!(tagFilter as OsmTagFilter).IsIgnored(_key)))
                {
                    OsmTag _tmp = new OsmTag();
                    _tmp.jVMx = _key ;
                    _tmp.jVMl = _value ;
                    tagList.Add( _tmp );
                }
        }
        internal void ParseOsm()
        {
			DRAROVEL_LayerOSM self = this ;
            // The SAX handler receives this layer, and it is freed even if loading throws.
            T_OsmSaxMemHdl parser = new T_OsmSaxMemHdl(this);
			try
			{
            parser.LoadFromFile(self.Path);
            }
			finally
			{
				Object obj = parser;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
			}
        }
        internal void ParsePbf()
        {
			DRAROVEL_LayerOSM self = this ;
			DRAROVEL_PBFParser parser = new DRAROVEL_PBFParser();
			Object obj;
			try
			{
				// The handler is bound to this layer, and its methods are wired to the parser's
				// node, way, relation and extent events before Parse runs. The nested finally
				// blocks free the handler first and then the parser, even on failure.
				global::Internal.OSMLayerHandler handler = new global::Internal.OSMLayerHandler(this);
				try
				{
	                parser.NodeEvent = new DRAROVEL_OnNodeEvent(handler.AddNode);
	                parser.WayEvent = new DRAROVEL_OnWayEvent(handler.AddWay);
	                parser.RelationEvent = new DRAROVEL_OnRelationEvent(handler.AddRelation);
	                parser.ExtentEvent = new DRAROVEL_OnExtentEvent(handler.SetExtent);
	                parser.Parse(self.Path);
				}
				finally
				{
					obj = handler;
					LorlaRel.RTL.__Global.FreeObject(ref obj);
				}
            }
			finally
			{
				obj = parser;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
			}
        }
		
        /// <summary>
        /// Called internally. To be omitted.
        /// </summary>
		protected internal override void setUp ()
		{
			DRAROVEL_LayerOSM self = this;
			base.setUp();

            // Both temporary streams are created from the layer path, and they are freed in the
            // finally block below along with the point and member lists.
            nodeStream = new DRAROVEL_TemporaryFileStream(self.Path);
            wayStream = new DRAROVEL_TemporaryFileStream(self.Path);
            pointList = new DRAROVEL_PointList();
            memberList = new TStringList();

            DRAROVEL_LayerVector l1 = new DRAROVEL_LayerVector ();
			l1.Name = "Polygons";
			l1.CS = self.CS;
			self.Add(
						l1
					);
			TVC.LV75(l1);
            l1.Collapsed = true ;
		    DRAROVEL_LayerVector l = l1 ;
            l.SupportedShapes = DRAROVEL_ShapeType.Polygon;

		    DRAROVEL_LayerVector l2 = new DRAROVEL_LayerVector ();
			l2.Name = "Lines";
			l2.CS = self.CS;
			self.Add(
						l2
					);
			TVC.AV7b(l2);
            l2.Collapsed = true ;
			l = l2 ;
            l.SupportedShapes = DRAROVEL_ShapeType.Arc;

			
		    DRAROVEL_LayerVector l3 = new DRAROVEL_LayerVector ();
			l3.Name = "Points";
			l3.CS = self.CS;
			self.Add(
						l3
					);
			TVC.rVaz(l3);
            l3.Collapsed = true ;
			l = l3 ;
            l.SupportedShapes = DRAROVEL_ShapeType.Point;

			// Busy state is raised before Lock and released in the finally block after Unlock.
			this.RaiseBusyPrepare( this, LorlaRel.RTL.__Global.Format( __Global._rsrc( __Global.GIS_RS_BUSY_READ ), new Object[] { self.Name } ) );
			Lock();
			try
			{
				if (!String.IsNullOrEmpty(self.Path))
				{
					try
					{
                        // A path that is neither an existing file nor a server path is not parsed
                        // at all, which leaves the sublayers empty.
                        if (__Global.SafeFileExists(self.Path) || (__Global.IsServerPath(self.Path)))
                        {
                            // Only a .pbf extension, in any case, selects the binary parser;
                            // anything else goes to the XML parser.
                            if (String.Compare(LorlaRel.RTL.__Global.UpperCase(__Global.GetFileExt(self.Path)), ".PBF") == 0)
                            {
                                self.ParsePbf();
                            }
                            else
                                self.ParseOsm();
                        }

                    }
					catch( EGIS_Exception )
					{
						// Library exceptions pass through unchanged; any other exception becomes a
						// bad-format EGIS_Exception that carries the path.
						throw ;
					}
					catch( System.Exception ex )
					{
						throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEBADFORMAT ) + "; " + ex.Message, self.Path, 0 ) ;
					}
				}

				// Walks backwards so each Delete only shifts entries that have already been
				// visited.
				for (Int32 i = (self[0] as DRAROVEL_LayerVector).Items.Count - 1; i >= 0; i--)
					if ((self[0] as DRAROVEL_LayerVector).Items[i].IsHidden)
						(self[0] as DRAROVEL_LayerVector).Items.Delete(i);

				(self[0] as DRAROVEL_LayerVector).Items.Sort(new Comparison<DRAROVEL_Shape>(__Global.xTM));
				(self[0] as DRAROVEL_LayerVector).ReorderShapeUids();

				// Lines get the same hidden-shape pass but are not sorted; points get neither.
				for (Int32 i = (self[1] as DRAROVEL_LayerVector).Items.Count - 1; i >= 0; i--)
					if ((self[1] as DRAROVEL_LayerVector).Items[i].IsHidden)
						(self[1] as DRAROVEL_LayerVector).Items.Delete(i);

				// File age is recorded only for a local file; a server path leaves FAge as it was.
				if (__Global.SafeFileExists(self.Path))
					FAge = __Global.GisFileAge(self.Path);
				FFileInfo = "OpenStreetMap Format (OSM)";
				(this as DRAROVEL_LayerCompoundAbstract).RecalcExtent();
				ClearModified();
			}
			finally
			{
				Unlock();
				// Scratch objects are freed and set to null even when parsing throws, so none of
				// them outlive setUp.
				Object obj = nodeStream;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
				nodeStream = null;
				obj = wayStream;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
				wayStream = null;
				obj = pointList;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
				pointList = null;
				obj = memberList;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
				memberList = null;
				self.RaiseBusyRelease(this);
			}
		}

		/// <summary>
		/// Called internally. To be omitted.
		/// </summary>
		protected internal override void fset_CS (DRAROVEL_CSCoordinateSystem _value)
		{
            //NOP
        }
        		
		/// <summary>
		/// Called internally. To be omitted.
		/// </summary>
		protected internal override void doDestroy()
		{
			// Frees the tag list and tag filter created by the constructor before the base class
			// tears down the rest.
			Object obj = tagList;
			LorlaRel.RTL.__Global.FreeObject(ref obj);
			tagList = null;
			obj = tagFilter;
			LorlaRel.RTL.__Global.FreeObject(ref obj);
			tagFilter = null;
			base.doDestroy();
		}
		
		/// <summary>
		/// Create a new instance of the layer.
		/// </summary>
		public DRAROVEL_LayerOSM ()
			:base( )
		{
			// Marks the layer as classic, composite and file-based by OR-ing these flags into any
			// set by the base constructor.
			FSubType |= (Int32)DRAROVEL_SubTypes.Classic | (Int32)DRAROVEL_SubTypes.Composite
					     | (Int32)DRAROVEL_SubTypes.VectorFile
						;
            currentShape = null;
            partIndex = -1;
            lastId = -1;
            tagList = new TList<OsmTag>();
            nodeCount = 0;
            wayCount = 0;
            additionalNodes = true;
            skipShape = false;
			tagFilter = new OsmTagFilter();
			// Coordinates are taken as EPSG 4326, and fset_CS is overridden to do nothing.
			FCS = DRAROVEL_CSFactory.ByEPSG( 4326 );
		}
		
		/// <summary>
		/// <para>Test, if layer can be recognized by the Layer factory for a given</para>
		/// <para>Path.</para>
		/// </summary>
		/// <param name="_path">
		/// file path
		/// </param>
		/// <returns>
		/// true, if layer can be opened
		/// </returns>
		public override bool PreRecognize (String _path, ref String _new_path)
		{

            // An existing file ending in .osm is accepted at once, without asking the base class.
            // Any other existing file is accepted only if the bytes O, S, M appear in a row within
            // its first 1024 bytes, as in the OSMHeader block name of a PBF file, and the base
            // class also agrees. A missing path is left to the base class alone.
            byte[] buf = null ;
            Boolean res = false ;
			if (__Global.SafeFileExists(_path))
			{
				if (String.Compare(LorlaRel.RTL.__Global.UpperCase(__Global.GetFileExt(_path)), ".OSM") == 0)
					return true;

                DRAROVEL_BufferedFileStream s = new DRAROVEL_BufferedFileStream(_path, DRAROVEL_StreamMode.Read);
				try
				{
                    Array.Resize<byte>(ref buf, 1024);
					s.Read(buf, 1024);
					for (Int32 i = 0; i < 1023; i++)
						if ((buf[i] == 'O') && (buf[i + 1] == 'S') && (buf[i+2] == 'M'))
						{
							res = true;
							break;
						}
				}
				finally
				{
					Object obj = s;
					LorlaRel.RTL.__Global.FreeObject(ref obj);
				}
            }
            else
                res = true;
			return base.PreRecognize(_path, ref _new_path) && res;
		}

		/// <summary>
		/// Additional nodes processing. If true additional node points non part of any line
		/// will be placed on points layer of OSM.
		/// </summary>
		public Boolean AdditionalNodes 
		{
			get {
				return 	additionalNodes ;
			}
			set {
				additionalNodes = value ;
			}
		}
		
		/// <pasref name="GetMetaClass"/>
		public override DRAROVEL_Layer.MetaClass GetMetaClass()
		{
			return DRAROVEL_LayerOSM.MetaClass.Instance ;
		}
	}
}
