/*
 * Reads and writes vector layers stored as a MIF/MID text pair: the MIF file holds the header,
 * column definitions, geometry and style lines, and the MID file holds one delimited attribute
 * record per geometry object. Opening runs setUp, which walks the MIF file line by line and passes
 * each line to a read* method chosen by its first token. Each read* method that builds a shape
 * then pairs it with the next MID line through addShapeAttributes. Style, font, angle and justify
 * lines that follow a geometry line change lastShape. Saving goes through ImportLayerEx, which
 * writes the header and then calls writeShape for each source shape into temporary files, and
 * swaps those files in while keeping backups. The static helpers take small argument structs that
 * carry the state shared between one caller and its helpers.
 */
using System;
using System.IO;
using LorlaRel.RENNORIX;
#pragma warning disable 1591

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Vector MIF/MID layer.
	/// </summary>
	/// <remarks>
	/// Easy to use 2D/3D interchange format. The complete documentation is available
	/// in MapInfo MITAB/MIF Reference manual at:
	/// http://www.mapinfo.com/website.nsf/pubs/freepubs_informationpacks.
	/// </remarks>
	public class DRAROVEL_LayerMIF : DRAROVEL_LayerVector
	{
		/// <summary>
		/// Reader over the MIF file. It is set only while setUp runs and is released in setUp's
		/// finally block, so the read* methods work only from inside that loop.
		/// </summary>
		internal DRAROVEL_BufferedFileStream mifFile;
		/// <summary>
		/// Count of MIF lines read so far. It is reported as the line number in structure errors
		/// and paces the progress events.
		/// </summary>
		internal int mifLineNo;
		/// <summary>
		/// Reader over the MID file. It is null when that file does not exist, and then shapes get
		/// no attribute values.
		/// </summary>
		internal DRAROVEL_BufferedFileStream midFile;
		/// <summary>
		/// Count of MID lines read so far, reported in attribute structure errors.
		/// </summary>
		internal int midLineNo;
		/// <summary>
		/// Separator for MID records. setUp sets it to a comma, and a Delimiter header line
		/// replaces it; only its first character is used when splitting.
		/// </summary>
		internal string delimiter;
		/// <summary>
		/// Shape made by the most recent geometry line. Later Pen, Brush, Symbol, Font, Angle and
		/// Justify lines change it, and any unrecognised line sets it to null so stray style lines
		/// are ignored.
		/// </summary>
		internal DRAROVEL_Shape lastShape;
		#pragma warning disable 1591
		/// <summary>
		/// Class-level factory: one shared instance reports the layer type and creates new layers.
		/// </summary>
		public class MetaClass : DRAROVEL_LayerVector.MetaClass
		{
			public static readonly MetaClass Instance;

			protected internal MetaClass()
			{
			}

			static MetaClass()
			{
				Instance = new MetaClass();
			}

			public override System.Type ActualType()
			{
				return typeof(DRAROVEL_LayerMIF);
			}

			public
				override
				object
				@new
			(
			)
			{
				return new DRAROVEL_LayerMIF();
			}
		}

		public override DRAROVEL_Layer.MetaClass GetMetaClass()
		{
			return DRAROVEL_LayerMIF.MetaClass.Instance;
		}

		/// <summary>
		/// Returns the base path unchanged; PathMIF reads through this method, so the MIF path is
		/// the layer path itself.
		/// </summary>
		protected internal override string fget_Path()
		{
			string Result = base.fget_Path() ;
			return Result;
		}
		#pragma warning restore 1591

		/// <summary>
		/// MIF file path.
		/// </summary>
		public  string PathMIF{get{ return fget_Path() ; }}

		/// <summary>
		/// MID file path.
		/// </summary>
		protected internal virtual  string fget_PathMID()
		{
			// Replaces the extension of the layer path with the MID extension, so a path ending in
			// roads.mif gives roads.mid.
			DRAROVEL_LayerMIF THIS=this;
			string Result = __Global.GetPathNoExt( THIS.Path) + getFileExtMID() ;
			return Result;
		}

		/// <summary>
		/// MID file path.
		/// </summary>
		public  string PathMID{get{ return fget_PathMID() ; }}

		/// <summary>
		/// Get MID file extension.
		/// </summary>
		/// <returns>
		/// MID file extension
		/// </returns>
		protected internal virtual  string getFileExtMID(
		)
		{
			
			string Result = ".mid" ;
			return Result;
		}

		/// <summary>
		/// Read next line from MIF file.
		/// </summary>
		internal string readMifLine(
		)
		{
			DRAROVEL_LayerMIF THIS=this;
			

			bool bb ;

			// Each call advances one line. A progress event goes out on the 1st, 101st, 201st line
			// and so on, carrying the byte position against the file size.
			string Result = this.mifFile.ReadLine() ;
			++this.mifLineNo ;
			if (this.mifLineNo % 100 == 1)
				bb = RaiseBusyShake(this, this.mifFile.Position, this.mifFile.Size ) ; ;
			return Result;
		}

		/// <summary>
		/// Read next line from MID file.
		/// </summary>
		internal string readMidLine(
		)
		{
			DRAROVEL_LayerMIF THIS=this;
			
			string Result;
			// Unlike the MIF reader, this sends no progress event; the counter only feeds error
			// messages.
			Result = this.midFile.ReadLine() ;
			++this.midLineNo ;
			return Result;
		}

		/// <summary>
		/// Store shape and fill it's attributes.
		/// </summary>
		internal void addShapeAttributes(
			 DRAROVEL_Shape _shape
		)
		{
			DRAROVEL_LayerMIF THIS=this;
			
			
			// Without a MID file the shape gets no attributes and the extent is not seeded here;
			// the geometry readers seed it after this call.
			if (this.midFile == null  )
				return  ;
			try
			{
				// Once the first shape has been added, the layer extent starts from that shape's
				// extent.
				if (Items.Count == 1 )
					Extent =_shape.Extent ;
				// When there are more geometry objects than MID lines, the extra shapes get no
				// values.
				if (this.midFile.Eof()  )
					return  ;
				int j;
				string line = THIS.readMidLine() ;
				DRAROVEL_Tokenizer tkn = new DRAROVEL_Tokenizer() ;
				try
				{
					// Splits the record on the first delimiter character, using double quote as
					// the quote character. Token j is assigned to field j in field order.
					tkn.ExecuteEx( line,  this.delimiter[0],  '"') ;
					string s;
					DateTime dt;
					int i;
					// Loops over the tokens, not over the fields, so a short record leaves its
					// trailing fields unset.
					for( int reallocate_17 = tkn.Result.Count - 1, _j = 0; _j <= reallocate_17 ; ++_j )
					{
						j = _j;
						try
						{
							switch (FieldInfo( j ).FieldType) 
							{case DRAROVEL_FieldType.Number  :
							case DRAROVEL_FieldType.Float  :
							case DRAROVEL_FieldType.Boolean  :
								// Numeric and logical values are passed on as text. An empty
								// token, or one starting with an asterisk, becomes null.
								if ( tkn.Result[j].Length == 0  || tkn.Result[j][0] == '*' )
									_shape.SetField( FieldInfo( j ).NewName, RTL.__Global.NullVar() ) ;
								else
									_shape.SetField( FieldInfo( j ).NewName, tkn.Result[j] ) ;
									break ;
							case DRAROVEL_FieldType.Date  :
								// Dates are read as eight digits: characters 0 to 3 give the year,
								// 4 to 5 the month and 6 to 7 the day. An empty token becomes
								// null.
								if ( tkn.Result[j].Length > 0  )
								{
									dt = RTL.__Global.EncodeDate( (ushort)RTL.__Global.StrToInt( RTL.__Global.Copy( tkn.Result[j], 0, 4 ) ),  (ushort)RTL.__Global.StrToInt( RTL.__Global.Copy( tkn.Result[j], 4, 2 ) ),  (ushort)RTL.__Global.StrToInt( RTL.__Global.Copy( tkn.Result[j], 6, 2 ) ) ) ;
									_shape.SetField( FieldInfo( j ).NewName, dt ) ;
								}
								else
									_shape.SetField( FieldInfo( j ).NewName, RTL.__Global.NullVar() ) ;
									break ;

							default :
								i = 1;
								// Text fields turn each two-character backslash-n sequence back
								// into a carriage return, which reverses quoteText. An empty
								// result becomes null.
								s = RTL.__Global.StringReplace( tkn.Result[j], "\\n", new String( '\r',1 ), i); ;
								if (s.Length == 0 )
									_shape.SetField( FieldInfo( j ).NewName, RTL.__Global.NullVar() ) ;
								else
									_shape.SetField( FieldInfo( j ).NewName, s ) ;
									break ;
							}
						}
						catch ( Exception )
						{
							// A token that fails to convert sets only its own field to null, so
							// the rest of the record still loads.
							_shape.SetField( FieldInfo( j ).NewName, RTL.__Global.NullVar() ) ;
						}
					}
				}
				finally
				{
					object obj = tkn ;
					RTL.__Global.FreeObject( ref obj ) ;
				}
			}
			catch ( Exception )
			{
				// Any other failure is rethrown as a structure error naming the MID file and its
				// current line count.
				throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_TXTFILESTRUCT ) ,  THIS.PathMID, this.midLineNo ); 
			}
		}

		/// <summary>
		/// Read Delimiter parameter.
		/// </summary>
		internal void readCoordSys(
			 string _line
		)
		{
			DRAROVEL_LayerMIF THIS=this;
			

			string s;
			// A CoordSys line that already carries Bounds is complete. Otherwise the following
			// lines are appended until one whose trimmed upper-case text begins with COLUMNS.
			if (RTL.__Global.Pos( "Bounds", _line ) < 0  )
			{
				s = _line;
				while (!this.mifFile.Eof()  )
				{
					long l = this.mifFile.Position;
					string line = THIS.readMifLine() ;
					if (RTL.__Global.Pos( "COLUMNS", RTL.__Global.UpperCase( RTL.__Global.Trim( line ) ) ) == 0 )
					{
						// Rewinds to the start of the Columns line so that the main loop in setUp
						// reads it and calls readColumns.
						this.mifFile.Position = l;
						break ;
					}
					// The lines are joined with no separator between them.
					s += line;
				}
			}
			else
				s = _line;
			try
			{
				// If the text cannot be turned into a coordinate system, CS is set to the unknown
				// system and the exception then propagates out of setUp.
				this.CS = DRAROVEL_CSFactoryMapInfo.BuildCs( s ) ;
			}
			catch ( Exception )
			{
				this.CS = __Global.CSUnknownCoordinateSystem() ;
				throw;
			}
		}

		/// <summary>
		/// Read Columns parameter.
		/// </summary>
		internal void readColumns(
			 string _params
		)
		{
			DRAROVEL_LayerMIF THIS=this;
			
			ColumnsArgs args = default(ColumnsArgs) ;
			args.owner =this;
			int j;
			int i;
			string line;
			string n;
			int sw;
			int p;
			try
			{
				// The Columns parameter is the number of column lines that follow; reading stops
				// early at end of file.
				j = RTL.__Global.StrToInt( _params ) ;
				DRAROVEL_Tokenizer tkn = new DRAROVEL_Tokenizer() ;
				try
				{
					for( int reallocate_2 = j, _i = 1; _i <= reallocate_2 ; ++_i )
					{
						i = _i;
						if (this.mifFile.Eof() )
							break ;
						line = THIS.readMifLine() ;
						// Parentheses and commas count as separators. So Value Decimal (10,2)
						// gives the tokens Value, Decimal, 10, 2, and Name Char(20) gives Name,
						// Char, 20.
						tkn.Execute( line,  new char[] { ' ', '\t', '(', ')', ','}) ;
						n = "" ;
						sw = 0;
						p = 0;
						if (tkn.Result.Count == 0 )
						{
						}
						else
						{
							// Token 0 is the field name, 1 the type, 2 the width and 3 the
							// decimals. A missing width or decimals value stays 0.
							if (tkn.Result.Count > 0 )
								n = tkn.Result[0] ;
							if (tkn.Result.Count > 1 )
								args.ftype = tkn.Result[1] ;
							if (tkn.Result.Count > 2 )
								sw = RTL.__Global.StrToInt( tkn.Result[2] ) ;
							if (tkn.Result.Count > 3 )
								p = RTL.__Global.StrToInt( tkn.Result[3] ) ;
								// Maps the type name to a field. Decimal keeps the declared width
								// and decimals, Char keeps the width, and the others get fixed
								// sizes: Smallint 4, Integer 10, Float 20 with 5 decimals, Date 8,
								// Logical 1. An unrecognised type adds no field.
								if  (isFieldType(ref args, "Decimal" ))
									AddFieldInternal( n, DRAROVEL_FieldType.Number,  sw, p ) ;
								else if  (isFieldType(ref args, "Logical" ))
									AddFieldInternal( n, DRAROVEL_FieldType.Boolean,  1, 0 ) ;
								else if  (isFieldType(ref args, "Smallint" ))
									AddFieldInternal( n, DRAROVEL_FieldType.Number,  4, 0 ) ;
								else if  (isFieldType(ref args, "Integer" ))
									AddFieldInternal( n, DRAROVEL_FieldType.Number,  10, 0 ) ;
								else if  (isFieldType(ref args, "Float" ))
									AddFieldInternal( n, DRAROVEL_FieldType.Float,  20, 5 ) ;
								else if  (isFieldType(ref args, "Char" ))
									AddFieldInternal( n, DRAROVEL_FieldType.String,  sw, 0 ) ;
								else if  (isFieldType(ref args, "Date" ))
									AddFieldInternal( n, DRAROVEL_FieldType.Date,  8, 0 ) ;
						}
					}
					// Adds the helper fields that readStyle and readText fill: the pen pattern
					// code, the symbol shape code and the text label. Fields that already exist
					// under those names are reused.
					if (FindField( "MIF_LINE" )<0 )
						AddFieldInternal( "MIF_LINE", DRAROVEL_FieldType.Number,  5, 0 ) ;
					if (FindField( "MIF_SYMBOL" )<0 )
						AddFieldInternal( "MIF_SYMBOL", DRAROVEL_FieldType.Number,  5, 0 ) ;
					if (FindField( "MIF_LABEL" )<0 )
						AddFieldInternal( "MIF_LABEL", DRAROVEL_FieldType.String,  1, 0 ) ;
					// Hides the _DUMMY placeholder that ensureDummyField adds when a layer with no
					// columns is saved.
					deleteDummyField(ref args); ;
				}
				finally
				{
					object obj = tkn ;
					RTL.__Global.FreeObject( ref obj ) ;
				}
			}
			catch ( Exception )
			{
				// Any parse failure becomes a structure error with the MIF path and the line
				// count.
				throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_TXTFILESTRUCT ) ,  PathMIF, this.mifLineNo ); 
			}
		}

		/// <summary>
		/// Read Region parameter.
		/// </summary>
		internal void readRegion(
			 string _params
		)
		{
			DRAROVEL_LayerMIF THIS=this;
			
			int v;
			int i;
			DRAROVEL_Tokenizer tkn;
			DRAROVEL_Shape shp;
			try
			{
				// A Region becomes one polygon shape. Its parameter is the number of polygons;
				// each polygon is a vertex-count line followed by that many x y lines, and each
				// becomes one part.
				shp = THIS.CreateShape(DRAROVEL_ShapeType.Polygon ) ;
				string line;
				int hh = RTL.__Global.StrToInt( _params ) ;
				// Geometry is added under a projection lock, which the finally block releases.
				shp.Lock( DRAROVEL_Lock.Projection ) ;
				tkn = new DRAROVEL_Tokenizer() ;
				try
				{
					int v_0;
					for( int reallocate_3 = hh, _i = 1; _i <= reallocate_3 ; ++_i )
					{
						i = _i;
						if (this.mifFile.Eof() )
							break ;
						line = THIS.readMifLine() ;
						try
						{
							// An unreadable count line counts as 0, and a zero count adds no part.
							v_0 = RTL.__Global.StrToInt( RTL.__Global.Trim( line ) ) ;
						}
						catch ( Exception )
						{
							v_0 = 0;
						}
						v = v_0;
						if (v == 0 )
							continue  ;
						shp.AddPart() ;
						for( int re3 = v, _k = 1; _k <= re3 ; ++_k )
						{
							i = _k;
							if (this.mifFile.Eof() )
								break ;
							line = THIS.readMifLine() ;
							tkn.Execute( line,  new char[] { ' ', '\t'}) ;
							// A vertex line without exactly two tokens ends the region. The
							// finally block still stores the shape as lastShape, but the method
							// returns, so the attribute read below does not run.
							if (tkn.Result.Count != 2 )
								return  ;
							// Coordinates are parsed with a dot as the decimal separator.
							shp.AddPoint( __Global.GisPoint( RTL.__Global.DotStrToFloat( tkn.Result[0] ),  RTL.__Global.DotStrToFloat( tkn.Result[1] ) ) ) ;
						}
					}
				}
				finally
				{
					object obj = tkn ;
					RTL.__Global.FreeObject( ref obj ) ;
					shp.Unlock() ;
				lastShape =shp ;
				}
			}
			catch ( Exception )
			{
				throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_TXTFILESTRUCT ) ,  PathMIF, this.mifLineNo ); 
			}
			// Attributes are read only after the geometry has been read, so the MID line consumed
			// belongs to this object.
			addShapeAttributes(shp);
			// Seeds the layer extent when this is the first shape; addShapeAttributes does the
			// same, but only when a MID file exists.
			if (Items.Count == 1 )
				Extent =shp.Extent ;
		}

		/// <summary>
		/// Read Rect parameter.
		/// </summary>
		internal void readRect(
			 string _param1,  string _param2,  string _param3,  string _param4
		)
		{
			DRAROVEL_LayerMIF THIS=this;
			
			DRAROVEL_Shape shp;
			try
			{
				// Rect and RoundRect both become a four-vertex polygon built from two corners: 0 0
				// 10 5 gives (0,0), (10,0), (10,5), (0,5). The first point is not repeated at the
				// end.
				shp = THIS.CreateShape(DRAROVEL_ShapeType.Polygon ) ;
				try
				{
					shp.Lock( DRAROVEL_Lock.Projection ) ;
					shp.AddPart() ;
					shp.AddPoint( __Global.GisPoint( RTL.__Global.DotStrToFloat( _param1 ),  RTL.__Global.DotStrToFloat( _param2 ) ) ) ;
					shp.AddPoint( __Global.GisPoint( RTL.__Global.DotStrToFloat( _param3 ),  RTL.__Global.DotStrToFloat( _param2 ) ) ) ;
					shp.AddPoint( __Global.GisPoint( RTL.__Global.DotStrToFloat( _param3 ),  RTL.__Global.DotStrToFloat( _param4 ) ) ) ;
					shp.AddPoint( __Global.GisPoint( RTL.__Global.DotStrToFloat( _param1 ),  RTL.__Global.DotStrToFloat( _param4 ) ) ) ;
				}
				finally
				{
					shp.Unlock() ;
				lastShape =shp ;
				}
			}
			catch ( Exception )
			{
				throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_TXTFILESTRUCT ) ,  PathMIF, this.mifLineNo ); 
			}
			addShapeAttributes(shp);
			if (Items.Count == 1 )
				Extent =shp.Extent ;
		}

		/// <summary>
		/// Read PLine parameter.
		/// </summary>
		internal void readPLine(
			 string _param1,  string _param2
		)
		{
			DRAROVEL_LayerMIF THIS=this;
			
			int i;
			DRAROVEL_Tokenizer tkn;
			DRAROVEL_Shape shp;
			try
			{
				// PLine becomes an arc shape, and each section becomes one part read by
				// readPLinePart.
				shp = THIS.CreateShape(DRAROVEL_ShapeType.Arc ) ;
				shp.Lock( DRAROVEL_Lock.Projection ) ;
				try
				{
					string line;
					int hh;
					// With Multiple, the second parameter is the section count, and each section
					// starts with its own vertex-count line: PLine Multiple 2, then 3 and three
					// points, then 4 and four points.
					if (RTL.__Global.CompareText( _param1,  "Multiple" ) == 0 )
					{
						int c2 = RTL.__Global.StrToInt( _param2 ) ;
						tkn = new DRAROVEL_Tokenizer() ;
						try
						{
							for( int reallocate_4 = c2, _i = 1; _i <= reallocate_4 ; ++_i )
							{
								i = _i;
								if (this.mifFile.Eof() )
									break ;
								line = THIS.readMifLine() ;
								hh = RTL.__Global.StrToInt( RTL.__Global.Trim( line ) ) ;
								THIS.readPLinePart( shp,  hh ) ;
							}
						}
						finally
						{
							object obj = tkn ;
							RTL.__Global.FreeObject( ref obj ) ;
						}
					}
					else
					{
						// Otherwise the vertex count is either on the PLine line itself or, when
						// it is missing there, on the next line.
						if (_param1.Length > 0 )
							hh = RTL.__Global.StrToInt( _param1 ) ;
						else
							hh = RTL.__Global.StrToInt( RTL.__Global.Trim( THIS.readMifLine() ) ) ;
						THIS.readPLinePart( shp,  hh ) ;
					}
				}
				finally
				{
					shp.Unlock() ;
				lastShape =shp ;
				}
			}
			catch ( Exception )
			{
				throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_TXTFILESTRUCT ) ,  THIS.PathMIF, this.mifLineNo ); 
			}
			THIS.addShapeAttributes(shp);
			if (THIS.Items.Count == 1 )
				THIS.Extent =shp.Extent ;
		}

		internal void readPLinePart(
			 DRAROVEL_Shape _shape,  int _np_count
		)
		{
			DRAROVEL_LayerMIF THIS=this;
			
			// A part is always added, even when the count is zero or end of file comes first.
			_shape.AddPart() ;
			int i;
			DRAROVEL_Tokenizer tkn = new DRAROVEL_Tokenizer() ;
			try
			{
				string line;
				// Reads up to the given number of x y lines. A line without exactly two tokens
				// ends the part early without an error.
				for( int reallocate_5 = _np_count, _i = 1; _i <= reallocate_5 ; ++_i )
				{
					i = _i;
					if (this.mifFile.Eof() )
						break ;
					line = THIS.readMifLine() ;
					tkn.Execute( line,  new char[] { ' ', '\t'}) ;
					if (tkn.Result.Count != 2 )
						return  ;
					_shape.AddPoint( __Global.GisPoint( RTL.__Global.DotStrToFloat( tkn.Result[0] ),  RTL.__Global.DotStrToFloat( tkn.Result[1] ) ) ) ;
				}
			}
			finally
			{
				object obj = tkn ;
				RTL.__Global.FreeObject( ref obj ) ;
			}
		}

		/// <summary>
		/// Read Line parameter.
		/// </summary>
		internal void readLine(
			 string _param1,  string _param2,  string _param3,  string _param4
		)
		{
			DRAROVEL_LayerMIF THIS=this;
			
			DRAROVEL_Shape shp;
			try
			{
				// Line becomes a two-point arc shape from (param1, param2) to (param3, param4).
				shp = THIS.CreateShape(DRAROVEL_ShapeType.Arc ) ;
				shp.Lock( DRAROVEL_Lock.Projection ) ;
				try
				{
					shp.AddPart() ;
					shp.AddPoint( __Global.GisPoint( RTL.__Global.DotStrToFloat( _param1 ),  RTL.__Global.DotStrToFloat( _param2 ) ) ) ;
					shp.AddPoint( __Global.GisPoint( RTL.__Global.DotStrToFloat( _param3 ),  RTL.__Global.DotStrToFloat( _param4 ) ) ) ;
				}
				finally
				{
					shp.Unlock() ;
				lastShape =shp ;
				}
			}
			catch ( Exception )
			{
				throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_TXTFILESTRUCT ) ,  THIS.PathMIF, this.mifLineNo ); 
			}
			THIS.addShapeAttributes(shp);
			if (THIS.Items.Count == 1 )
				THIS.Extent =shp.Extent ;
		}

		/// <summary>
		/// Read Text parameter.
		/// </summary>
		internal void readText(
			 string _param
		)
		{
			DRAROVEL_LayerMIF THIS=this;
			
			DRAROVEL_Shape shp;
			try
			{
				// Text becomes a point shape whose label comes from the MIF_LABEL field, with its
				// marker size set to 0.
				shp = THIS.CreateShape(DRAROVEL_ShapeType.Point ) ;
				shp.Params.Marker.Size = 0 ;
				shp.Lock( DRAROVEL_Lock.Projection ) ;
				try
				{
					shp.AddPart() ;
					DRAROVEL_Tokenizer tkn = new DRAROVEL_Tokenizer() ;
					try
					{
						// At end of file the shape gets no point. The finally blocks still unlock
						// it and store it as lastShape, and the attribute read is skipped.
						if (this.mifFile.Eof() )
							return  ;
						string line = THIS.readMifLine() ;
						string l_0 = _param;
						int l;
						// _param is the whole Text line. A line shorter than five characters holds
						// only the keyword, so the quoted text is on the next line and the
						// coordinates on the line after that. Otherwise the text is inside this
						// line and the next line holds the coordinates.
						l = l_0 != null ? l_0.Length : 0;
						string t;
						if (l < 5 )
						{
							t = RTL.__Global.Trim( line ) ;
							line = THIS.readMifLine() ;
						}
						else
							t = "" ;
						tkn.Execute( line,  new char[] { ' '}) ;
						if (tkn.Result.Count < 2 )
							return  ;
						// The coordinate line is split on spaces, and the point is built from the
						// first and fourth tokens.
						shp.AddPoint( __Global.GisPoint( RTL.__Global.DotStrToFloat( tkn.Result[0] ),  RTL.__Global.DotStrToFloat( tkn.Result[3] ) ) ) ;
						shp.Params.Labels.Field = "MIF_LABEL" ;
						shp.Params.Labels.Alignment = DRAROVEL_LabelAlignment.LeftJustify ;
						shp.Params.Labels.Color = shp.Params.Labels.FontColor;
						shp.Params.Labels.Position = DRAROVEL_LabelPosition.DownRight ;
						// Strips the quotes. For a keyword line the text starts after six
						// characters (Text, a space and the opening quote), so for Text "Hi" (9
						// characters) Copy(6, 2) gives Hi. A separate text line is trimmed and
						// loses its first and last character.
						if (RTL.__Global.IsStringEmpty( t ) )
							line = RTL.__Global.Copy( _param,  6,  _param.Length - 7 ) ;
						else
							line = RTL.__Global.Copy( t,  1,  t.Length - 2 ) ;
						int lh = 1;
						// Turns backslash-n sequences into carriage returns, as addShapeAttributes
						// does for MID text.
						line = RTL.__Global.StringReplace( line, "\\n", new String( '\r',1 ), lh); ;
						shp.SetField( "MIF_LABEL", line ) ;
					}
					finally
					{
						object obj = tkn ;
						RTL.__Global.FreeObject( ref obj ) ;
					}
				}
				finally
				{
					shp.Unlock() ;
				lastShape =shp ;
				}
			}
			catch ( Exception )
			{
				throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_TXTFILESTRUCT ) ,  THIS.PathMIF, this.mifLineNo ); 
			}
			THIS.addShapeAttributes(shp);
			if (THIS.Items.Count == 1 )
				THIS.Extent =shp.Extent ;
		}

		/// <summary>
		/// Read Arc parameter.
		/// </summary>
		internal void readArc(
			 string _param
		)
		{
			DRAROVEL_LayerMIF THIS=this;
			
			DRAROVEL_Shape shp;
			DRAROVEL_Tokenizer tkn;
			double x_distance, y_distance;
			double dx, dy, x1, y1, y2, x2, start, finish, delta, dalpha;
			DRAROVEL_Point3D p;
			int i;
			double lsa = 0;
			double lca = 0;
			try
			{
				// Arc becomes an arc shape traced through 90 points on the ellipse inside the
				// bounding box x1 y1 x2 y2, between start and end angles given in degrees.
				shp = THIS.CreateShape(DRAROVEL_ShapeType.Arc ) ;
				try
				{
					shp.AddPart() ;
					tkn = new DRAROVEL_Tokenizer() ;
					try
					{
						// _param is the whole line, so token 0 is the keyword, and tokens 1 to 6
						// are the box and the two angles.
						tkn.ExecuteEx( _param,  ' ') ;
						x1 = RTL.__Global.DotStrToFloat( tkn.Result[1] );
						y1 = RTL.__Global.DotStrToFloat( tkn.Result[2] );
						x2 = RTL.__Global.DotStrToFloat( tkn.Result[3] );
						y2 = RTL.__Global.DotStrToFloat( tkn.Result[4] );
						start = RTL.__Global.DotStrToFloat( tkn.Result[5] );
						finish = RTL.__Global.DotStrToFloat( tkn.Result[6] );
					}
					finally
					{
						object obj = tkn ;
						RTL.__Global.FreeObject( ref obj ) ;
					}
					// The centre is the middle of the box and the radii are half its width and
					// height: box 0 0 4 2 gives centre (2,1) and radii 2 and 1.
					p = __Global.GisPoint3D(  ( x1 + x2 ) / 2,  ( y1 + y2 ) / 2,  0 ) ;
					x_distance = RTL.__Global.Abs( p.X - x1 ) ;
					y_distance = RTL.__Global.Abs( p.Y - y1 ) ;
					start = RTL.__Global.DegToRad( start ) ;
					finish = RTL.__Global.DegToRad( finish ) ;
					// An end angle below the start is moved up by a full turn, so the sweep always
					// runs counter-clockwise: start 270 and finish 90 sweep 180 degrees.
					if (finish < start )
						finish += 2 * Math.PI;
					// The sweep is split into 90 steps and points are made for steps 0 to 89. So
					// start 0 and finish 90 give points from 0 to 89 degrees, one degree apart.
					delta = ( finish - start ) / 90 ;
					for( int reallocate_6 = 89, _i = 0; _i <= reallocate_6 ; ++_i )
					{
						i = _i;
						dalpha = start + i * delta;
						RTL.__Global.SinCos( dalpha, ref lsa, ref lca);
						// x uses the cosine and y the sine of the angle, each scaled by its
						// radius, so angles are measured from the positive x axis.
						dx = x_distance * lca;
						dy = y_distance * lsa;
						shp.AddPoint( __Global.GisPoint( p.X + dx,  p.Y + dy ) ) ;
					}
				}
				finally
				{
				lastShape =shp ;
				}
			}
			catch ( Exception )
			{
				throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_TXTFILESTRUCT ) ,  THIS.PathMIF, this.mifLineNo ); 
			}
			THIS.addShapeAttributes(shp);
			if (THIS.Items.Count == 1 )
				THIS.Extent =shp.Extent ;
		}

		/// <summary>
		/// Read Point parameter.
		/// </summary>
		internal void readPoint(
			 string _param1,  string _param2
		)
		{
			DRAROVEL_LayerMIF THIS=this;
			
			DRAROVEL_Shape shp;
			try
			{
				shp = THIS.CreateShape(DRAROVEL_ShapeType.Point ) ;
				shp.Lock( DRAROVEL_Lock.Projection ) ;
				try
				{
					shp.AddPart() ;
					// A Point line with coordinates uses them. A bare Point keyword reads them
					// from the next line, and a missing or malformed line leaves the shape without
					// a point.
					if (_param1.Length != 0 )
						shp.AddPoint( __Global.GisPoint( RTL.__Global.DotStrToFloat( _param1 ),  RTL.__Global.DotStrToFloat( _param2 ) ) ) ;
					else
					{
						DRAROVEL_Tokenizer tkn = new DRAROVEL_Tokenizer() ;
						try
						{
							if (this.mifFile.Eof() )
								return  ;
							string line = THIS.readMifLine() ;
							tkn.Execute( line,  new char[] { ' ', '\t'}) ;
							if (tkn.Result.Count != 2 )
								return  ;
							shp.AddPoint( __Global.GisPoint( RTL.__Global.DotStrToFloat( tkn.Result[0] ),  RTL.__Global.DotStrToFloat( tkn.Result[1] ) ) ) ;
						}
						finally
						{
							object obj = tkn ;
							RTL.__Global.FreeObject( ref obj ) ;
						}
					}
				}
				finally
				{
					shp.Unlock() ;
				lastShape =shp ;
				}
			}
			catch ( Exception )
			{
				throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_TXTFILESTRUCT ) ,  THIS.PathMIF, this.mifLineNo ); 
			}
			THIS.addShapeAttributes(shp);
			if (THIS.Items.Count == 1 )
				THIS.Extent =shp.Extent ;
		}

		/// <summary>
		/// Read Ellipse parameter.
		/// </summary>
		internal void readEllipse(
			 string _param1,  string _param2,  string _param3,  string _param4
		)
		{
			DRAROVEL_LayerMIF THIS=this;
			
			DRAROVEL_Shape shp;
			try
			{
				shp = THIS.CreateShape(DRAROVEL_ShapeType.Arc ) ;
				try
				{
					double x_distance, y_distance;
					// Ellipse takes its centre and radii from the bounding box in the same way as
					// readArc, then strokes a full turn from 0 to 2 pi.
					DRAROVEL_Point3D p = __Global.GisPoint3D(  ( RTL.__Global.DotStrToFloat( _param1 ) + RTL.__Global.DotStrToFloat( _param3 ) ) / 2,  ( RTL.__Global.DotStrToFloat( _param2 ) + RTL.__Global.DotStrToFloat( _param4 ) ) / 2,  0 ) ;
					x_distance = RTL.__Global.Abs( p.X - RTL.__Global.DotStrToFloat( _param1 ) ) ;
					y_distance = RTL.__Global.Abs( p.Y - RTL.__Global.DotStrToFloat( _param2 ) ) ;
					shp.StrokeArc( p,  x_distance,  y_distance,  0,  2 * Math.PI,  0,  90 ) ;
				}
				finally
				{
				lastShape =shp ;
				}
			}
			catch ( Exception )
			{
				throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_TXTFILESTRUCT ) ,  THIS.PathMIF, this.mifLineNo ); 
			}
			THIS.addShapeAttributes(shp);
			if (THIS.Items.Count == 1 )
				THIS.Extent =shp.Extent ;
		}

		/// <summary>
		/// Write MIF header.
		/// </summary>
		internal void writeHeader(
			 DRAROVEL_Stream _mifstrm,  DRAROVEL_Extent _extent,  DRAROVEL_CSCoordinateSystem _cs
		)
		{
			DRAROVEL_LayerMIF THIS=this;
			
			int i;
			DRAROVEL_FieldInfo ptfield;
			string s = null;
			// Fixed header lines: version, neutral charset and a comma delimiter. The comma
			// matches the separator that writeMidRecord puts between values.
			_mifstrm.WriteLine( "Version 300" ) ;
			_mifstrm.WriteLine( "Charset \"Neutral\"" ) ;
			_mifstrm.WriteLine( "Delimiter \",\"" ) ;
			// The coordinate-system text is followed by Bounds taken from the given extent,
			// written with dot decimals.
			_mifstrm.WriteLine( RTL.__Global.Format( "%s Bounds (%s, %s) (%s, %s)",  new object[] {
				DRAROVEL_CSFactoryMapInfo.CsToText( _cs ), RTL.__Global.DotFloatToStr( _extent.XMin ), RTL.__Global.DotFloatToStr( _extent.YMin ),
				RTL.__Global.DotFloatToStr( _extent.XMax ), RTL.__Global.DotFloatToStr( _extent.YMax ) } )) ;
			// A first pass counts the fields that will be written, skipping deleted and temporary
			// ones, so the Columns count matches the definitions that follow.
			int fc = 0;
			for( int reallocate_7 = this.Fields.Count - 1, _i = 0; _i <= reallocate_7 ; ++_i )
			{
				i = _i;
				ptfield = FieldInfo( i ) ;
				if (ptfield.Deleted )
					continue  ;
				if (ptfield.Temporary )
					continue  ;
				++fc ;
			}
			_mifstrm.WriteLine( RTL.__Global.Format( "Columns %d",  new object[] {
				fc }) ) ;
			for( int reallocate_8 = this.Fields.Count - 1, _i1 = 0; _i1 <= reallocate_8 ; ++_i1 )
			{
				i = _i1;
				ptfield = FieldInfo( i ) ;
				if (ptfield.Deleted )
					continue  ;
				if (ptfield.Temporary )
					continue  ;
				// readColumns reverses this type mapping: String is written as Char(width), Number
				// as Decimal (width,decimals), plus Date, Logical and Float.
				switch (ptfield.FieldType) 
				{
				case DRAROVEL_FieldType.String:
					s = RTL.__Global.Format( " %s %s(%d)",  new object[] {
						ptfield.ExportName, "Char", ptfield.NewWidth }) ;
					break ;
				case DRAROVEL_FieldType.Date:
					s = RTL.__Global.Format( " %s %s",  new object[] {
						ptfield.ExportName, "Date" }) ;
					break ;
				case DRAROVEL_FieldType.Boolean:
					s = RTL.__Global.Format( " %s %s",  new object[] {
						ptfield.ExportName, "Logical" }) ;
					break ;
				case DRAROVEL_FieldType.Number:
					s = RTL.__Global.Format( " %s %s (%d,%d)",  new object[] {
						ptfield.ExportName, "Decimal", ptfield.NewWidth, ptfield.NewDecimal }) ;
					break ;
				case DRAROVEL_FieldType.Float:
					s = RTL.__Global.Format( " %s %s",  new object[] {
						ptfield.ExportName, "Float" }) ;
					break ;
				}
				_mifstrm.WriteLine( s ) ;
			}
			// The Data line separates the header from the objects, and a blank line follows it.
			_mifstrm.WriteLine( "Data" ) ;
			_mifstrm.WriteLine( "" ) ;
		}

		/// <summary>
		/// Write MIF definitions.
		/// </summary>
		internal void writeShape(
			 DRAROVEL_Stream _mifstrm,  DRAROVEL_Shape _mifshp,  DRAROVEL_Stream _midstrm,  DRAROVEL_Shape _midshp
		)
		{
			DRAROVEL_LayerMIF THIS=this;
			
			WriteArgs args = default(WriteArgs) ;
			args._mifstrm =_mifstrm;
			args.owner =this;
			args._midstrm =_midstrm;
			args._midshp =_midshp;
			args._mifshp =_mifshp;
			int i;
			int j;
			int l;
			DRAROVEL_Point pt;
			DRAROVEL_Extent ext = new DRAROVEL_Extent();
			string tmp;
			// The part count chooses between a single and a Multiple polyline, and gives the
			// Region polygon count.
			int prts = args._mifshp.GetNumParts();
			args._mifshp.Lock( DRAROVEL_Lock.Projection ) ;
			try
			{
				if (args._mifshp is DRAROVEL_ShapePoint  )
				{
					pt = args._mifshp.GetPoint( 0, 0 ) ;
					// A point labelled from MIF_LABEL is written back as a Text object, the form
					// readText builds it from; other points are written as Point x y.
					if (args._mifshp.Params.Labels.Field == "MIF_LABEL" )
					{
						tmp = quoteText( ref args, args._mifshp.GetField( args._mifshp.Params.Labels.Field ) ) ;
						writeMifLine( ref args, "Text", new object[0] ) ;
						writeMifLine( ref args, "\"%s\"", new object[] {
							tmp }) ;
						// The Text box is estimated by labelBox and written in the order XMin YMax
						// XMax YMin.
						labelBox( ref args, pt,  tmp,  args._mifshp.Params.Labels.Rotate, ref ext ) ;
						writeMifLine( ref args, "%s %s %s %s",  new object[] {
							RTL.__Global.DotFloatToStr( ext.XMin ), RTL.__Global.DotFloatToStr( ext.YMax ), RTL.__Global.DotFloatToStr( ext.XMax ), RTL.__Global.DotFloatToStr( ext.YMin ) }) ;
						// Font is written as name, style code, 0 and RGB color; when readFont
						// reads that 0 as the size, it leaves the font size unchanged.
						writeMifLine( ref args, "%s (\"%s\",%d,%d,%d)",  new object[] {
							"Font", args._mifshp.Params.Labels.FontName, fontStyleCode( ref args), 0, args._mifshp.Params.Labels.FontColor.ToRGB() }) ;
						// Angle is written only for rotated labels, converted to degrees with its
						// sign flipped, which is the inverse of readAngle.
						if (args._mifshp.Params.Labels.Rotate != 0 )
							writeMifLine( ref args, "%s %f",  new object[] {
								"Angle", - RTL.__Global.RadToDeg( args._mifshp.Params.Labels.Rotate ) }) ;
						writeMifLine( ref args, "%s %s",  new object[] {
							"Justify", justifyText( ref args) }) ;
					}
					else
						writeMifLine( ref args, "%s %s %s",  new object[] {
							"Point", RTL.__Global.DotFloatToStr( pt.X ), RTL.__Global.DotFloatToStr( pt.Y ) }) ;
					// Each object written gets its own MID line, so MIF objects and MID lines stay
					// paired in order.
					writeStyle( ref args, 2) ;
					writeMidRecord( ref args) ;
				}
				else if (args._mifshp is DRAROVEL_ShapeMultiPoint  )
				{
					// A multipoint is split into separate Point objects taken from part 0, each
					// with its own MID line repeating the shape attributes. One SYMBOL line
					// follows the last point.
					l = args._mifshp.GetPartSize( 0 ) ;
					for( int reallocate_9 = l - 1, _i = 0; _i <= reallocate_9 ; ++_i )
					{
						i = _i;
						pt = args._mifshp.GetPoint( 0, i ) ;
						writeMifLine( ref args, "%s %s %s", new object[] {
							"Point", RTL.__Global.DotFloatToStr( pt.X ), RTL.__Global.DotFloatToStr( pt.Y ) }) ;
						writeMidRecord( ref args) ;
					}
					writeStyle( ref args, 2) ;
				}
				else if (args._mifshp is DRAROVEL_ShapeArc  )
				{
					// A one-part arc is a plain PLine with its vertex count. Several parts use
					// PLine Multiple with a count line before each part, the forms readPLine
					// accepts.
					if (prts == 1 )
					{
						l = args._mifshp.GetPartSize( 0 ) ;
						writeMifLine( ref args, "%s %d",  new object[] {
							"PLine", l }) ;
						for( int reallocate_10 = l - 1, _i1 = 0; _i1 <= reallocate_10 ; ++_i1 )
						{
							i = _i1;
							pt = args._mifshp.GetPoint( 0, i ) ;
							writeMifLine( ref args, "%s %s",  new object[] {
								RTL.__Global.DotFloatToStr( pt.X ), RTL.__Global.DotFloatToStr( pt.Y ) }) ;
						}
						writeMidRecord( ref args) ;
					}
					else
					{
						writeMifLine( ref args, "%s %s %d",  new object[] {
							"PLine", "Multiple", prts }) ;
						for( int reallocate_11 = prts - 1, _i2 = 0; _i2 <= reallocate_11 ; ++_i2 )
						{
							j = _i2;
							l = args._mifshp.GetPartSize( j ) ;
							writeMifLine( ref args, "%d",  new object[] {
								l }) ;
							for( int reallocate_12 = l - 1, _i3 = 0; _i3 <= reallocate_12 ; ++_i3 )
							{
								i = _i3;
								pt = args._mifshp.GetPoint( j, i ) ;
								writeMifLine( ref args, "%s %s",  new object[] {
									RTL.__Global.DotFloatToStr( pt.X ), RTL.__Global.DotFloatToStr( pt.Y ) }) ;
							}
						}
						writeMidRecord( ref args) ;
					}
					writeStyle( ref args, 0) ;
				}
				else if (args._mifshp is DRAROVEL_ShapePolygon  || args._mifshp is DRAROVEL_ShapeMultiPatch  )
				{
					// Polygons and multipatches become a Region with one count line per part, then
					// a PEN line for the outline and a BRUSH line for the fill.
					writeMifLine( ref args, "%s %d",  new object[] {
						"Region", prts }) ;
					for( int reallocate_13 = prts - 1, _j = 0; _j <= reallocate_13 ; ++_j )
					{
						j = _j;
						l = args._mifshp.GetPartSize( j ) ;
						writeMifLine( ref args, "%d",  new object[] {
							l }) ;
						for( int reallocate_14 = l - 1, _i4 = 0; _i4 <= reallocate_14 ; ++_i4 )
						{
							i = _i4;
							pt = args._mifshp.GetPoint( j, i ) ;
							writeMifLine( ref args, "%s %s",  new object[] {
								RTL.__Global.DotFloatToStr( pt.X ), RTL.__Global.DotFloatToStr( pt.Y ) }) ;
						}
					}
					writeMidRecord( ref args) ;
					writeStyle( ref args, 0) ;
					writeStyle( ref args, 1) ;
				}
				else
					RTL.__Global.Abort();
			}
			finally
			{
				// The lock taken above is released even when writing fails.
				args._mifshp.Unlock() ;
			}
		}

		/// <summary>
		/// Read Brush/Pen parameter.
		/// </summary>
		internal void readStyle(
			 string _param,  int _typ
		)
		{
			DRAROVEL_LayerMIF THIS=this;
			
			int pp, ptn, clr, sz, mkr;
			// Styles apply only to the shape from the preceding geometry line.
			if (lastShape == null  )
				return  ;
			int q = 1;
			// Removes all spaces, then strips the keyword and both parentheses. Type 0 drops 6
			// leading characters, type 1 drops 4 and type 2 drops 7; for example Pen (1,2,0)
			// becomes 1,2,0.
			string line = RTL.__Global.StringReplace( _param, new String( ' ',1), "", q) ;
			if (_typ == 0 )
				line = RTL.__Global.Copy( line,  6,  line.Length - 7 ) ;
			else if (_typ == 1 )
				line = RTL.__Global.Copy( line,  4,  line.Length - 5 ) ;
			else
				line = RTL.__Global.Copy( line,  7,  line.Length - 8 ) ;
			DRAROVEL_Tokenizer tkn;
			int i;
			ptn = 0;
			pp = 1;
			sz = 1;
			i = 2;
			mkr = 0;
			tkn = new DRAROVEL_Tokenizer() ;
			try
			{
				// The token order depends on the type: Brush gives pattern then color, Symbol
				// gives shape, color and size, and Pen gives width, pattern and color. Unreadable
				// numbers become 0.
				tkn.ExecuteEx( line, ',');
				if (_typ == 0 )
				{
					clr = RTL.__Global.StrToIntDef( tkn.Result[1], 0 );
					ptn = RTL.__Global.StrToIntDef( tkn.Result[0], 0 );
				}
				else if (_typ == 2 )
				{
					clr = RTL.__Global.StrToIntDef( tkn.Result[1], 0 );
					sz = RTL.__Global.StrToIntDef( tkn.Result[2], 0 );
					mkr = RTL.__Global.StrToIntDef( tkn.Result[0], 0 );
				}
				else
				{
					clr = RTL.__Global.StrToIntDef( tkn.Result[2], 0 );
					pp = RTL.__Global.StrToIntDef( tkn.Result[0], 0 );
					i = RTL.__Global.StrToIntDef( tkn.Result[1], 0 );
				}
				if (THIS.Viewer != null  )
					lastShape.Params.Area.Color =THIS.Viewer.Ref.Color;
				if (_typ == 0 )
				{
					// Brush patterns 1 to 8 map to clear, solid, horizontal, vertical, forward
					// diagonal, backward diagonal, cross and diagonal cross. Other codes keep the
					// current pattern.
					lastShape.Params.Area.Color = DRAROVEL_Color.FromRGB( (uint)clr ) ;
					switch (ptn) 
					{
						case 1:
							lastShape.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
							break ;
						case 2:
							lastShape.Params.Area.Pattern = DRAROVEL_BrushStyle.Solid ;
							break ;
						case 3:
							lastShape.Params.Area.Pattern = DRAROVEL_BrushStyle.Horizontal ;
							break ;
						case 4:
							lastShape.Params.Area.Pattern = DRAROVEL_BrushStyle.Vertical ;
							break ;
						case 5:
							lastShape.Params.Area.Pattern = DRAROVEL_BrushStyle.FDiagonal ;
							break ;
						case 6:
							lastShape.Params.Area.Pattern = DRAROVEL_BrushStyle.BDiagonal ;
							break ;
						case 7:
							lastShape.Params.Area.Pattern = DRAROVEL_BrushStyle.Cross ;
							break ;
						case 8:
							lastShape.Params.Area.Pattern = DRAROVEL_BrushStyle.DiagCross ;
							break ;
					}
				}
				else if (_typ == 1 )
				{
					lastShape.Params.Line.Color = DRAROVEL_Color.FromRGB( (uint)clr ) ;
					lastShape.Params.Area.OutlineColor = DRAROVEL_Color.FromRGB( (uint)clr ) ;
					// Pen widths of 11 or more go through (pp - 10) / 10 * 72 / 1440 with a
					// minimum of 1, so 210 gives 1 and 410 gives 2. Smaller widths are stored
					// negated, so 1 becomes -1.
					if (pp >= 11 )
						pp = (int)Math.Max( 1, RTL.__Global.RoundS( ( pp - 10.0 ) / 10.0 * 72 / 1440 ) );
					else
						pp = - pp;
					lastShape.Params.Line.Width = pp ;
					// Pen pattern codes fall into solid, dot, dash, dash-dot and dash-dot-dot
					// groups. Code 193 instead sets width 30 and outline width 1, and unlisted
					// codes keep the current style. The raw code is always stored in MIF_LINE.
					switch (i) 
					{
						case 2:
							lastShape.Params.Line.Style = DRAROVEL_PenStyle.Solid ;
							break ;
						case 3:
						case 4:
						case 10:
							lastShape.Params.Line.Style = DRAROVEL_PenStyle.Dot ;
							break ;
						case 5:
						case 6:
						case 7:
						case 8:
						case 9:
						case 11:
						case 12:
						case 13:
							lastShape.Params.Line.Style = DRAROVEL_PenStyle.Dash ;
							break ;
						case 14:
						case 15:
						case 23:
						case 25:
							lastShape.Params.Line.Style = DRAROVEL_PenStyle.DashDot ;
							break ;
						case 20:
						case 21:
						case 24:
							lastShape.Params.Line.Style = DRAROVEL_PenStyle.DashDotDot ;
							break ;
						case 193:
							lastShape.Params.Line.Width = 30 ;
							lastShape.Params.Line.OutlineWidth = 1 ;
							break ;
					}
					lastShape.SetField( "MIF_LINE", (Object)i) ;
				}
				else
				{
					lastShape.Params.Marker.Color = DRAROVEL_Color.FromRGB( (uint)clr ) ;
					// The symbol size is multiplied by 20 and the shape code is stored in
					// MIF_SYMBOL; writeStyle divides by 20 on the way out.
					lastShape.Params.Marker.Size = sz * 20 ;
					lastShape.SetField( "MIF_SYMBOL", (Object)mkr) ;
				}
			}
			finally
			{
				object obj = tkn ;
				RTL.__Global.FreeObject( ref obj ) ;
			}
		}

		/// <summary>
		/// Read Angle parameter.
		/// </summary>
		internal void readAngle(
			 string _param
		)
		{
			DRAROVEL_LayerMIF THIS=this;
			
			if (lastShape == null  )
				return  ;
			try
			{
				// Converts degrees to radians and negates them; writeShape negates again when
				// writing.
				lastShape.Params.Labels.Rotate = -  RTL.__Global.DegToRad( RTL.__Global.DotStrToFloat( _param ) );
			}
			catch ( Exception )
			{
				throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_TXTFILESTRUCT ) ,  THIS.PathMIF, this.mifLineNo ); 
			}
		}

		/// <summary>
		/// Read Justify parameter.
		/// </summary>
		internal void readJustify(
			 string _param
		)
		{
			DRAROVEL_LayerMIF THIS=this;
			
			JustifyArgs args = default(JustifyArgs) ;
			args._param =_param;
			if (lastShape == null  )
				return  ;
			try
			{
				// An unknown or missing justify value falls back to Single alignment.
				if  (isJustify(ref args, "Center" ))
					lastShape.Params.Labels.Alignment = DRAROVEL_LabelAlignment.Center ;
				else if  (isJustify(ref args, "Left" ))
					lastShape.Params.Labels.Alignment = DRAROVEL_LabelAlignment.LeftJustify ;
				else if  (isJustify(ref args, "Right" ))
					lastShape.Params.Labels.Alignment = DRAROVEL_LabelAlignment.RightJustify ;
				else
					lastShape.Params.Labels.Alignment = DRAROVEL_LabelAlignment.Single ;
			}
			catch ( Exception )
			{
				throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_TXTFILESTRUCT ) ,  THIS.PathMIF, this.mifLineNo ); 
			}
		}

		/// <summary>
		/// Read Font parameter.
		/// </summary>
		internal void readFont(
			 string _line
		)
		{
			DRAROVEL_LayerMIF THIS=this;
			
			if (lastShape == null  )
				return  ;
			string line;
			string name = "" ;
			int style;
			int attr = 8;
			int color = 0;
			int back = 0;
			style = 0;
			try
			{
				line = RTL.__Global.Trim( _line ) ;
				// Trims the line, then drops the six leading characters (Font, a space and the
				// parenthesis) and the closing parenthesis. This leaves the comma list of name,
				// style, size, fore color and back color.
				line = RTL.__Global.Copy( line,  6,  line.Length - 7 ) ;
				DRAROVEL_Tokenizer tkn = new DRAROVEL_Tokenizer() ;
				try
				{
					tkn.ExecuteEx( line, ',');
					if (tkn.Result.Count > 0 )
						name = tkn.Result[0] ;
					if (tkn.Result.Count > 1 )
						style = RTL.__Global.StrToInt( tkn.Result[1] ) ;
					if (tkn.Result.Count > 2 )
						attr = RTL.__Global.StrToInt( tkn.Result[2] ) ;
					if (tkn.Result.Count > 3 )
						color = RTL.__Global.StrToInt( tkn.Result[3] ) ;
					if (tkn.Result.Count > 4 )
						back = RTL.__Global.StrToInt( tkn.Result[4] ) ;
				}
				finally
				{
					object obj = tkn ;
					RTL.__Global.FreeObject( ref obj ) ;
				}
				lastShape.Params.Labels.FontName = name ;
				// The size is multiplied by 20, so a size of 0 or less leaves the font size as it
				// was. The default size of 8 applies when the list has fewer than three items.
				if (attr > 0 )
					lastShape.Params.Labels.FontSize = attr * 20 ;
				lastShape.Params.Labels.FontColor = DRAROVEL_Color.FromRGB( (uint)color ) ;
				if (back != 0 )
					lastShape.Params.Labels.Color = DRAROVEL_Color.FromRGB( (uint)color ) ;
				else
					lastShape.Params.Labels.Color = DRAROVEL_Color.FromRGB( (uint)color ) ;
				// Style 1 is bold, 2 italic and 4 underline; 3 and any other code leave the style
				// unchanged.
				switch (style) 
				{
					case 1:
						lastShape.Params.Labels.FontStyle = DRAROVEL_FontStyle.Bold ;
						break ;
					case 2:
						lastShape.Params.Labels.FontStyle = DRAROVEL_FontStyle.Italic ;
						break ;
					case 3:
						break ;
					case 4:
						lastShape.Params.Labels.FontStyle = DRAROVEL_FontStyle.Underline ;
						break ;
				}
			}
			catch ( Exception )
			{
				throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_TXTFILESTRUCT ) ,  THIS.PathMIF, this.mifLineNo ); 
			}
		}

		protected internal override void  setUp(
		)
		{
			DRAROVEL_LayerMIF THIS=this;
			
			SetUpArgs args = default(SetUpArgs) ;
			string v1, v2, v3, v4;
			// The base setup runs first, then the supported shape set is narrowed to points, arcs
			// and polygons.
			base.setUp() ;
			FSupportedShapes =( DRAROVEL_ShapeType)0;
			FSupportedShapes |= DRAROVEL_ShapeType.Point;
			FSupportedShapes |= DRAROVEL_ShapeType.Arc;
			FSupportedShapes |= DRAROVEL_ShapeType.Polygon;
			// With an empty path nothing is read, but the file age and format description below
			// are still set.
			if (!RTL.__Global.IsStringEmpty( THIS.PathMIF) )
			{
				this.mifFile = new DRAROVEL_BufferedFileStream( THIS.PathMIF, DRAROVEL_StreamMode.Read ) ;
				// The MID file is optional and is read with the layer code page.
				if (__Global.SafeFileExists( THIS.PathMID )  )
				{
					this.midFile = new DRAROVEL_BufferedFileStream( THIS.PathMID, DRAROVEL_StreamMode.Read ) ;
					this.midFile.CodePage = THIS.CodePage;
				}
				this.delimiter = new String( ',',1);
				args.tkn = new DRAROVEL_Tokenizer() ;
				RaiseBusyPrepare( this,  RTL.__Global.Format( __Global._rsrc( __Global.GIS_RS_BUSY_READ ), new object[] {
					THIS.Name }) ) ;
				// Shapes are added between Lock and Unlock. The finally block always unlocks,
				// clears the modified flag, ends the busy state and releases both readers, even
				// when a read method throws.
				Lock() ;
				try
				{
					if (this.mifFile != null  )
					{
						while (!this.mifFile.Eof()  )
						{
							args.line = THIS.readMifLine() ;
							// Every line is split on spaces and tabs. v1 to v4 hold tokens 1 to 4
							// as parameters, or empty strings when they are absent, and empty
							// lines are skipped.
							args.tkn.Execute( args.line,  new char[] { ' ', '\t'}) ;
							v1 = "" ;
							v2 = "" ;
							v3 = "" ;
							v4 = "" ;
							if (args.tkn.Result.Count == 0 )
							{
							}
							else
							{
								if (args.tkn.Result.Count > 1 )
									v1 = args.tkn.Result[1] ;
								if (args.tkn.Result.Count > 2 )
									v2 = args.tkn.Result[2] ;
								if (args.tkn.Result.Count > 3 )
									v3 = args.tkn.Result[3] ;
								if (args.tkn.Result.Count > 4 )
									v4 = args.tkn.Result[4] ;
								// Most keywords are compared with token 0 through CompareText,
								// while BRUSH, SYMBOL and PEN are found anywhere in the
								// upper-cased line. The order of this chain therefore decides
								// which test wins, and any other line clears lastShape.
								if  (isKeyword(ref args, "Delimiter" ))
									this.delimiter = v1;
								else
								if  (isKeyword(ref args, "CoordSys" ))
									THIS.readCoordSys( args.line);
								else
								if  (isKeyword(ref args, "Columns" ))
									THIS.readColumns( v1);
								else
								if  (isKeyword(ref args, "Region" ))
									THIS.readRegion( v1);
								else
								if  (isKeyword(ref args, "Rect" ))
									THIS.readRect( v1, v2, v3, v4);
								else
								if  (isKeyword(ref args, "RoundRect" ))
									THIS.readRect( v1, v2, v3, v4);
								else
								if  (isKeyword(ref args, "PLine" ))
									THIS.readPLine( v1, v2);
								else
								if  (isKeyword(ref args, "Line" ))
									THIS.readLine( v1, v2, v3, v4);
								else
								if  (isKeyword(ref args, "Ellipse" ))
									THIS.readEllipse( v1, v2, v3, v4);
								else
								if  (isKeyword(ref args, "Point" ))
									THIS.readPoint( v1, v2);
								else
								if  (isKeyword(ref args, "Text" ))
									THIS.readText( args.line);
								else
								if  (isKeyword(ref args, "Arc" ))
									THIS.readArc( args.line);
								else
								if  (containsKeyword(ref args, "BRUSH" ))
									THIS.readStyle( args.line, 0);
								else
								if  (containsKeyword(ref args, "SYMBOL" ))
									THIS.readStyle( args.line, 2);
								else
								if  (isKeyword(ref args, "Angle" ))
									THIS.readAngle( v1);
								else
								if  (isKeyword(ref args, "Justify" ))
									THIS.readJustify( v1);
								else
								if  (containsKeyword(ref args, "PEN" ))
									THIS.readStyle( args.line, 1);
								else
								if  (isKeyword(ref args, "Font" ))
									THIS.readFont( args.line);
								else
									lastShape = null;
							}
						}
					}
				}
				finally
				{
					Unlock() ;
				FIsModified =false;
					RaiseBusyRelease( this) ;
					object obj = args.tkn ;
					RTL.__Global.FreeObject( ref obj ) ;
					args.tkn = (DRAROVEL_Tokenizer)obj ;
					obj = this.mifFile ;
					RTL.__Global.FreeObject( ref obj ) ;
					this.mifFile = (DRAROVEL_BufferedFileStream)obj ;
					obj = this.midFile ;
					RTL.__Global.FreeObject( ref obj ) ;
					this.midFile = (DRAROVEL_BufferedFileStream)obj ;
				}
			}
			// Stores the age of the MIF file in FAge when the file exists.
			if (__Global.SafeFileExists( THIS.PathMIF ) )
				FAge = __Global.GisFileAge( THIS.PathMIF ) ;
			FFileInfo = "MapInfo Interchange Format (MIF/MID)" ;
		}

		/// <summary>
		/// Create an empty DRAROVEL_LayerMIF object. Should be followed by Build() to
		/// create a new disk file or by Open() to open existing one.
		/// </summary>
		public DRAROVEL_LayerMIF(
		)
		{
			// Sets the three lowest bits of FSubType (value 7) and turns off automatic styling; no
			// file is touched until Build or Open.
			FSubType |= 1 << 0 | 1 << 1 | 1 << 2;
			SupportsAutoStyle = false ;
		}

		protected internal override void  doDestroy(
		)
		{

			// Only the base cleanup runs; setUp has already released both file readers.
			base.doDestroy() ;
		}

		/// <summary>
		/// Create new disk files.
		/// </summary>
		/// <param name="_path">
		/// path to the MIF layer (without extension)
		/// </param>
		/// <param name="_extent">
		/// layer extent
		/// </param>
		/// <param name="_type">
		/// layer shape type
		/// </param>
		/// <param name="_dim">
		/// layer type
		/// </param>
		public override void  Build(
			 String _path,
			 DRAROVEL_Extent _extent,
			 DRAROVEL_ShapeType _type,
			 DRAROVEL_DimensionType _dim
		)
		{
			DRAROVEL_LayerMIF THIS=this;
			
			// The base Build runs before the existence checks. If either file already exists, a
			// file-exists error is raised with that path.
			base.Build(_path,_extent,_type,_dim) ;
			var path1 = __Global.GetPathNoExt( _path) + getFileExtMID();
			if (__Global.SafeFileExists( _path ) )
				throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEEXIST ) ,  _path, 0 ); 
			if (__Global.SafeFileExists( path1 ) )
				throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEEXIST ) ,  path1, 0 ); 
			// Writes an initial pair of files by exporting the layer into itself with the
			// whole-world extent and no type or scope filter.
			THIS.ImportLayer( this,  __Global.GisWholeWorld(),  DRAROVEL_ShapeType.Unknown,  "",  false) ;
		}

		/// <summary>
		/// Export layer to MIF/MID files.
		/// </summary>
		/// <param name="_layer">
		/// source layer for export
		/// </param>
		/// <param name="_extent">
		/// clip extent
		/// </param>
		/// <param name="_type">
		/// clip shape type
		/// </param>
		/// <param name="_scope">
		/// clip expression
		/// </param>
		/// <param name="_shape">
		/// clip shape reference
		/// </param>
		/// <param name="_de9im">
		/// clip spatial query
		/// </param>
		/// <param name="_truncated">
		/// should truncate points to 1.05242879e-6 precision
		/// </param>
		public override void  ImportLayerEx(
			 DRAROVEL_LayerVector _layer,
			 DRAROVEL_Extent _extent,
			 DRAROVEL_ShapeType _type,
			 String _scope,
			 DRAROVEL_Shape _shape,
			 String _de9im,
			 bool _truncated
		)
		{
			DRAROVEL_LayerMIF THIS=this;
			
			ImportArgs args = default(ImportArgs) ;
			args.owner =this;
			args._layer =_layer;
			// A null source does nothing.
			if (args._layer == null )
				return  ;
			// Both target files must pass the write-access check before anything is created.
			if (! ( __Global.CheckFileWriteAccessEx( THIS.Path, true, true, true ) && __Global.CheckFileWriteAccessEx( THIS.PathMID, true, true, true ) ) )
				throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_LAYERSAVERROR ) ,  THIS.Path, 0 ); 
			uint  cnt = 0;
			long  lastuid;
			lastuid = args._layer.GetLastUid() ;
			bool bFail = false;
			RaiseBusyPrepare( args._layer, RTL.__Global.Format( __Global._rsrc( __Global.GIS_RS_BUSY_SAVE ), new object[] {
				THIS.Name }) ) ;
			try
			{
				// Copies the source field structure, makes sure at least one exportable column
				// exists, prepares export names with the argument 32 and writes the field rules.
				ImportStructure( args._layer) ;
				ensureDummyField( ref args) ;
				PrepareExportFieldNames( 32) ;
				ExportStructureToFLD() ;
				DRAROVEL_BufferedFileStream mifstrm;
				try
				{
					// Both files are first written under temporary names. A failure to create
					// either one is reported with that temporary name and the last OS error.
					mifstrm = new DRAROVEL_BufferedFileStream( __Global.GetTemporaryName( THIS.PathMIF), DRAROVEL_StreamMode.Create ) ;
				}
				catch ( Exception )
				{
					throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEWRITE ) ,  __Global.GetTemporaryName( THIS.PathMIF ),  RTL.__Global.GetLastError() ); 
				}
				DRAROVEL_BufferedFileStream midstrm;
				try
				{
					midstrm = new DRAROVEL_BufferedFileStream( __Global.GetTemporaryName( THIS.PathMID), DRAROVEL_StreamMode.Create ) ;
					midstrm.CodePage = THIS.CodePage;
				}
				catch ( Exception )
				{
					throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEWRITE ) ,  __Global.GetTemporaryName( THIS.PathMID ),  RTL.__Global.GetLastError() ); 
				}
				// Bounds are the overlap of the source extent and the clip extent, converted into
				// this layer's system when the source system can convert to it.
				DRAROVEL_Extent ext2 = __Global.GisCommonExtent( args._layer.Extent,  _extent ) ;
				if (args._layer.CS.CanConvert( THIS.CS )  )
					ext2 = args._layer.CS.ExtentToCS( THIS.CS,  ext2) ;
				THIS.writeHeader( mifstrm, ext2, THIS.CS) ;
				string oldscope = null;
				try
				{
					// The source scope is cleared and its selection count set to 0 for the loop;
					// the finally block restores the scope.
					oldscope = args._layer.Scope;
					
					args._layer.Scope = "";
					args._layer.ParamsList.Selected = 0;
					DRAROVEL_LayerVectorEnumeratorFactory ef = args._layer.Loop(_extent, _scope, _shape, _de9im);
					if (ef != null)
					{
						var en = ef.GetEnumerator();
						if (en != null)
						{
							using (en)
							{
								while (en.MoveNext())
								{
									var srcShp = (DRAROVEL_Shape)en.Current;
									// Each shape is converted into this layer's system and
									// clipped. A null or deleted result, or one of another type,
									// is skipped; with Unknown every type passes.
									DRAROVEL_Shape tmpShp = srcShp.PrepareExportShape(THIS.CS, _extent, _truncated, true);
									try
									{
										if ((tmpShp != null) && (!tmpShp.IsDeleted) && ((_type == tmpShp.ShapeType) || (_type == DRAROVEL_ShapeType.Unknown)))
										{
											// Geometry and style come from the converted shape,
											// attribute values from the source shape.
											THIS.writeShape(mifstrm, tmpShp, midstrm, srcShp);
										}
									}
									finally
									{
										// The converted copy is freed only when it is a separate
										// object from the source.
										if (!ReferenceEquals(srcShp, tmpShp))
										{
											object shpObj = tmpShp;
											RTL.__Global.FreeObject(ref shpObj);
										}
									}
									// Progress fires when the counter is 1, 101, 201 and so on,
									// before it is incremented. A true result cancels the export.
									if (cnt % 100 == 1)
									{
										bFail = THIS.RaiseBusyShake(args._layer, srcShp.Uid, lastuid);
										if (bFail)
											break;
									}
									cnt++;
								}
							}
						}
					}
				}
				finally
				{
					args._layer.Scope = oldscope;
					object strmObj = mifstrm;
					RTL.__Global.FreeObject(ref strmObj);
					strmObj = midstrm;
					RTL.__Global.FreeObject(ref strmObj);
					// On cancel the temporary files are deleted and the existing files stay as
					// they were.
					if (bFail)
					{
						RTL.__Global.DeleteFile(__Global.GetTemporaryName(THIS.PathMIF));
						RTL.__Global.DeleteFile(__Global.GetTemporaryName(THIS.PathMID)); //delete previously created PathMID when fail
					}
					else
					{
						// On success, old backups are removed, the current files are renamed to
						// backups and the temporary files are renamed into place. If a rename into
						// place fails, both backups are restored and the exception is rethrown.
						RTL.__Global.DeleteFile(__Global.GetBackupName(THIS.PathMIF));
						RTL.__Global.DeleteFile(__Global.GetBackupName(THIS.PathMID));
						RTL.__Global.RenameFile(THIS.PathMIF, __Global.GetBackupName(THIS.PathMIF));
						RTL.__Global.RenameFile(THIS.PathMID, __Global.GetBackupName(THIS.PathMID));
						try
						{
							if (!RTL.__Global.RenameFile(__Global.GetTemporaryName(THIS.PathMIF), THIS.PathMIF))
								throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEWRITE ) ,  THIS.PathMIF, RTL.__Global.GetLastError() );
							if (!RTL.__Global.RenameFile(__Global.GetTemporaryName(THIS.PathMID), THIS.PathMID))
								throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEWRITE ) ,  THIS.PathMID, RTL.__Global.GetLastError() );
						}
						catch (Exception)
						{
							RTL.__Global.RenameFile(__Global.GetBackupName(THIS.PathMIF), THIS.PathMIF);
							RTL.__Global.RenameFile(__Global.GetBackupName(THIS.PathMID), THIS.PathMID);
							throw;
						}
					}

					// A layer that is not open clears its items and fields and reloads itself from
					// the new files.
					if (!IsOpened)
					{
						Items.Clear();
						Fields.Clear();
						Open();
					}
				}
			}
			finally
			{
				// The busy state ends whatever happened above.
				THIS.RaiseBusyRelease( args._layer) ;
			}
		}

		public override void SaveData()
		{
			DRAROVEL_LayerMIF THIS=this;
			
			// Field rules are saved first. The data files are rewritten, by exporting the layer
			// into itself, only when MustSave reports that a save is needed.
			SaveFieldRules();
			if (MustSave())
				THIS.ImportLayer( this,  __Global.GisWholeWorld(),  DRAROVEL_ShapeType.Unknown,  "",  false) ;
			base.SaveData() ;
		}

		/// <summary>
		/// Argument structs pass a caller's state to its static helpers by reference. ColumnsArgs
		/// carries the type name of the current column from readColumns.
		/// </summary>
		internal struct ColumnsArgs
		{
			public string ftype;
			public DRAROVEL_LayerMIF owner;
		}
		/// <summary>
		/// Holds the current MIF line and its tokens for the keyword tests in setUp.
		/// </summary>
		internal struct SetUpArgs
		{
			public DRAROVEL_Tokenizer tkn;
			public string line;
		}
		/// <summary>
		/// Holds this layer and the export source for ensureDummyField.
		/// </summary>
		internal struct ImportArgs
		{
			public DRAROVEL_LayerMIF owner;
			public DRAROVEL_LayerVector _layer;
		}
		internal struct JustifyArgs
		{
			public string _param;
		}
		/// <summary>
		/// Carries the streams and shapes of one writeShape call: _mifshp supplies geometry and
		/// style, _midshp supplies attribute values.
		/// </summary>
		internal struct WriteArgs
		{
			public DRAROVEL_Stream _mifstrm;
			public DRAROVEL_LayerMIF owner;
			/// <summary>
			/// Whether a value has already been written in the current MID record, so each later
			/// value is preceded by a comma.
			/// </summary>
			public bool was_field;
			public DRAROVEL_Stream _midstrm;
			public DRAROVEL_Shape _midshp;
			public DRAROVEL_Shape _mifshp;
		}
		internal static bool isFieldType( ref ColumnsArgs args, string atype)
		{
			bool Result =  RTL.__Global.CompareText( args.ftype, atype) == 0;
			return Result;
		}
		/// <summary>
		/// Marks _DUMMY as deleted when it exists, so it is neither listed nor written.
		/// </summary>
		internal static void deleteDummyField( ref ColumnsArgs args)
		{
			
			int d = args.owner.FindField( "_DUMMY") ;
			if (d >= 0 )
			{
				DRAROVEL_FieldInfo ptfield = args.owner.FieldInfo( d) ;
				ptfield.Deleted = true;
			}
		}

		/// <summary>
		/// Quote proper.
		/// </summary>
		internal static string quoteText( ref WriteArgs args, Object v)
		{
			int q;
			string Result;
			// Null becomes an empty string. Double quotes become single quotes so they cannot end
			// the quoted value, carriage returns become backslash-n and line feeds are dropped; so
			// a, CR, LF, b becomes a, backslash, n, b.
			if (RTL.__Global.VarIsNull( v ) )
				Result = "";
			else
			{
				Result = RTL.__Global.VarToString( v ) ;
				q = 1;
				Result = RTL.__Global.StringReplace( Result, new String( '"',1), new String( '\'',1), q);
				Result = RTL.__Global.StringReplace( Result, new String( '\r',1), "\\n", q);
				Result = RTL.__Global.StringReplace( Result, new String( '\n',1), "", q);
			}
			return Result;
		}
		internal static void writeMifLine( ref WriteArgs args, string _format,  Object[] _values)
		{
			// Formats the values with the shared format routine and ends the line.
			args._mifstrm.WriteLine( RTL.__Global.Format( _format, _values ) ) ;
		}
		internal static void writeMidRecord( ref WriteArgs args)
		{
			
			int i;
			DRAROVEL_FieldInfo ptfield;
			string tmp;
			DateTime dt;
			bool ln;
			double d;
			Object v;
			// Writes one MID line from the non-deleted, non-temporary fields in field order, the
			// same filter and order that writeHeader uses for the Columns list.
			args.was_field = false;
			for( int reallocate_16 = args.owner.Fields.Count - 1, _i1 = 0; _i1 <= reallocate_16 ; ++_i1 )
			{
				i = _i1;
				ptfield = args.owner.FieldInfo( i) ;
				if (ptfield.Deleted )
					continue  ;
				if (ptfield.Temporary )
					continue  ;
				if (args.was_field )
					args._midstrm.WriteString( new String( ',',1)) ;
				args.was_field = true;
				v = args._midshp.GetFieldEx( ptfield.NewName) ;
				// Strings are always quoted, even when null. Null dates, booleans and numbers
				// write nothing, which leaves an empty slot between commas.
				switch (ptfield.FieldType) 
				{case DRAROVEL_FieldType.String :
					args._midstrm.WriteString( RTL.__Global.Format( "\"%s\"", new object[] {
						quoteText( ref args, v) }) ) ;
						break ;
				case DRAROVEL_FieldType.Date :
					if (!RTL.__Global.VarIsNull( v ) )
					{
						dt = RTL.__Global.VarToDateTime( v ) ;
						// Dates are written as quoted yyyyMMdd, the eight-digit form that
						// addShapeAttributes parses.
						args._midstrm.WriteString( "\"" + RTL.__Global.FormatDateTime( "yyyyMMdd", dt) + "\"") ;
					}
						break ;
				case DRAROVEL_FieldType.Boolean :
					if (!RTL.__Global.VarIsNull( v ) )
					{
						try
						{
							ln = RTL.__Global.VarToBoolean( v ) ;
						}
						catch ( Exception )
						{
							ln = false;
						}
						// Booleans become 1 or 0, and a value that fails to convert is written as
						// 0.
						args._midstrm.WriteString( RTL.__Global.IntToStr( ln ? 1 : 0)) ;
					}
						break ;
				case DRAROVEL_FieldType.Number :
					if (!RTL.__Global.VarIsNull( v ) )
					{
						try
						{
							d = RTL.__Global.VarToDouble( v ) ;
						}
						catch ( Exception )
						{
							d = 0;
						}
						// Numbers are formatted to the field width and decimals, trimmed, and any
						// comma is replaced by a dot; width 10, decimals 2 and value 3.5 give
						// 3.50. A value that fails to convert is written as 0 in that format.
						tmp = RTL.__Global.Trim( RTL.__Global.Format( "%*.*f",  new object[] {
							ptfield.NewWidth, ptfield.NewDecimal, d }) );
						tmp = RTL.__Global.StringReplace( tmp, new String( ',',1), new String( '.',1), 0);
						args._midstrm.WriteString( tmp) ;
					}
						break ;
				case DRAROVEL_FieldType.Float :
					if (!RTL.__Global.VarIsNull( v ) )
					{
						try
						{
							d = RTL.__Global.VarToDouble( v ) ;
						}
						catch ( Exception )
						{
							d = 0;
						}
						args._midstrm.WriteString( RTL.__Global.DotFloatToStr( d)) ;
					}
						break ;

				default :
					// A field type outside these five stops the write with a wrong-field error.
					throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_WRONGFIELD ) ,  "", 0 ); 
				}
			}
			args._midstrm.WriteLine( "") ;
		}
		internal static int fontStyleCode( ref WriteArgs args)
		{
			int Result;
			// Only one style code is returned: bold is checked first, then italic, then underline,
			// so bold plus italic gives 1.
			if ((int)DRAROVEL_FontStyle.Bold == ( ((int)args._mifshp.Params.Labels.Font.Style) & (int)DRAROVEL_FontStyle.Bold) )
				Result = 1;
			else if ((int)DRAROVEL_FontStyle.Italic == ( ((int)args._mifshp.Params.Labels.Font.Style) & (int)DRAROVEL_FontStyle.Italic) )
				Result = 2;
			else if ((int)DRAROVEL_FontStyle.Underline == ( ((int)args._mifshp.Params.Labels.Font.Style) & (int)DRAROVEL_FontStyle.Underline) )
				Result = 4;
			else
				Result = 0;
			return Result;
		}
		internal static string justifyText( ref WriteArgs args)
		{
			string Result;
			// Any alignment other than center and right, including Single, is written as Left.
			switch (args._mifshp.Params.Labels.Alignment) 
			{case DRAROVEL_LabelAlignment.LeftJustify :
				Result = "Left";
					break ;
			case DRAROVEL_LabelAlignment.Center :
				Result = "Center";
					break ;
			case DRAROVEL_LabelAlignment.RightJustify :
				Result = "Right";
					break ;

			default :
				Result = "Left";
				break ;
			}
			return Result;
		}

		/// <summary>
		/// Write Brush/Pen parameter or symbol marker.
		/// </summary>
		/// <param name="_typ">0-PEN, 1-BRUSH, 2-SYMBOL</param>
		internal static string writeStyle( ref WriteArgs args, int _typ)
		{
			string Result = default(string);
			int pp, ptn, clr, clr2, sz;
			// PEN writes width, pattern and color, with defaults of width 1, pattern 2 and black.
			// Polygons take their outline settings and arcs their line settings, and widths are
			// written as absolute values.
			if (_typ == 0 )
			{
				pp = 1;
				ptn = 2;
				clr = (int)DRAROVEL_Color.Black.ToRGB();
				switch (args._mifshp.ShapeType) 
				{case DRAROVEL_ShapeType.Polygon :
					pp = Math.Abs( args._mifshp.Params.Area.OutlineWidth);
					// Pen style codes are solid 2, dash 5, dot 3, dash-dot 14, dash-dot-dot 20 and
					// clear 1; any other style keeps 2.
					switch (args._mifshp.Params.Area.OutlineStyle) 
					{
						case DRAROVEL_PenStyle.Solid:
							ptn = 2;
							break ;
						case DRAROVEL_PenStyle.Dash:
							ptn = 5;
							break ;
						case DRAROVEL_PenStyle.Dot:
							ptn = 3;
							break ;
						case DRAROVEL_PenStyle.DashDot:
							ptn = 14;
							break ;
						case DRAROVEL_PenStyle.DashDotDot:
							ptn = 20;
							break ;
						case DRAROVEL_PenStyle.Clear:
							ptn = 1;
							break ;
					}
					clr = (int)args._mifshp.Params.Area.OutlineColor.ToRGB();
					break ;
				case DRAROVEL_ShapeType.Arc :
					pp = Math.Abs( args._mifshp.Params.Line.Width);
					switch (args._mifshp.Params.Line.Style) 
					{
						case DRAROVEL_PenStyle.Solid:
							ptn = 2;
							break ;
						case DRAROVEL_PenStyle.Dash:
							ptn = 5;
							break ;
						case DRAROVEL_PenStyle.Dot:
							ptn = 3;
							break ;
						case DRAROVEL_PenStyle.DashDot:
							ptn = 14;
							break ;
						case DRAROVEL_PenStyle.DashDotDot:
							ptn = 20;
							break ;
						case DRAROVEL_PenStyle.Clear:
							ptn = 1;
							break ;
					}
					clr = (int)args._mifshp.Params.Line.Color.ToRGB();
					break ;
				}
				writeMifLine( ref args, "%s (%d,%d,%d)",  new object[] {
					"PEN", pp, ptn, clr }) ;
			}
			else if (_typ == 1 )
			{
				ptn = 1;
				// BRUSH writes the pattern, the fill color and white as the background color; a
				// pattern not listed keeps code 1.
				clr = (int)args._mifshp.Params.Area.Color.ToRGB();
				clr2 = (int)DRAROVEL_Color.White.ToRGB();
				switch (args._mifshp.Params.Area.Pattern) 
				{case DRAROVEL_BrushStyle.Clear :
					ptn = 1;
						break ;
				case DRAROVEL_BrushStyle.Solid :
					ptn = 2;
						break ;
				case DRAROVEL_BrushStyle.Horizontal :
					ptn = 3;
						break ;
				case DRAROVEL_BrushStyle.Vertical :
					ptn = 4;
						break ;
				case DRAROVEL_BrushStyle.FDiagonal :
					ptn = 6;
						break ;
				case DRAROVEL_BrushStyle.BDiagonal :
					ptn = 5;
						break ;
				case DRAROVEL_BrushStyle.Cross :
					ptn = 7;
						break ;
				case DRAROVEL_BrushStyle.DiagCross :
					ptn = 8;
						break ;
				}
				writeMifLine( ref args, "%s (%d,%d,%d)",  new object[] {
					"BRUSH", ptn, clr, clr2 }) ;
			}
			else if (_typ == 2 )
			{
				// The SYMBOL size is the marker size divided by 20 with integer division and
				// capped at 12: 200 gives 10, 400 gives 12, and a zero or negative size gives 12.
				// The symbol code is always 35.
				if (args._mifshp.Params.Marker.Size > 0 )
					sz = Math.Min( 12,  RTL.__Global.Abs( args._mifshp.Params.Marker.Size / 20 ) );
				else
					sz = 12;
				clr = (int)args._mifshp.Params.Marker.Color.ToRGB();
				writeMifLine( ref args, "%s (%d,%d,%d)",  new object[] {
					"SYMBOL", 35, clr, sz }) ;
			}
			return Result;
		}

		/// <summary>
		/// Get position of substring.
		/// </summary>
		internal static int posEx( ref WriteArgs args, string target, string s, int substringStartPosition = 0)
		{
			char ch;
			int i, j, tLen, sLen;
			// Returns the index of target in s at or after the start index, or -1. Empty inputs or
			// a start outside 0 to the length of s also give -1; searching for backslash-n in ab,
			// backslash, n, cd from 0 gives 2.
			int resultPosition = -1;
			tLen = target != null ? target.Length : 0;
			sLen = s != null ? s.Length : 0;
			if (sLen == 0 )
				return resultPosition;
			if (tLen == 0 )
				return resultPosition;
			if (substringStartPosition < 0 || substringStartPosition > sLen )
				return resultPosition;
			ch = target[0];
			// Tries each position up to sLen - tLen, and compares character by character only
			// where the first character matches.
			for( int SVi = substringStartPosition, Vmax = sLen - tLen; SVi <= Vmax; ++SVi )
			{
				i = SVi;
				if (s[i] == ch )
				{
					for( int TVi = 0, Vmax1 = tLen - 1; TVi <= Vmax1; ++TVi )
					{
						j = TVi;
						if (s[i + j] != target[j] )
							break ;
						if (j == tLen - 1 )
						{
							resultPosition = i;
							return resultPosition;
						}
					}
				}
			}
			return resultPosition;
		}

		/// <summary>
		/// Calculate a box which sufficiently encompass the label.
		/// </summary>
		/// <param name="args">Shared write state</param>
		/// <param name="position">Origin point of text</param>
		/// <param name="label">Text string</param>
		/// <param name="rotate">Label rotation</param>
		/// <param name="box_out">Resulting box</param>
		internal static void labelBox( ref WriteArgs args, DRAROVEL_Point position,  string label,  double rotate,  ref DRAROVEL_Extent box_out)
		{
			int i;
			int prv;
			double x = 0.0, y = 0.0;
			double acc, red;
			double[] tabx = new double[4];
			double[] taby = new double[4];
			acc = position.X;
			red = position.Y;
			// The box starts as the bare origin point and grows to take in each rotated corner.
			box_out.XMin = position.X;
			box_out.YMin = position.Y;
			box_out.XMax = position.X;
			box_out.YMax = position.Y;
			// x receives the sine and y the cosine of the rotation, the same order readArc relies
			// on.
			RTL.__Global.SinCos(rotate, ref x, ref y);
			int len = 1;
			i = 0;
			// Without a backslash-n, the width count is the label length plus 1, and the height fc
			// stays 10.
			prv = RTL.__Global.Pos( "\\n", label);
			if (prv == -1)
			{
				string l_0 = label;
				int l;
				l = l_0 != null ? l_0.Length : 0;
				len = l + 1;
			}
			double h;
			double fc = 10.0;
			// Each backslash-n doubles the height and widens len to the longest segment measured
			// so far. The search resumes two characters after each marker.
			while (prv > -1)
			{
				fc *= 2;
				len = Math.Max(len, RTL.__Global.Copy( label, i, prv - i).Length);
				i = prv;
				prv = posEx( ref args, "\\n", label, prv + 2);
			}
			// The width is 1.6 per character, so Hello gives len 6, width 9.6 and, unrotated, a
			// box from the origin to 9.6 by 10 above and right of it.
			h = 1.6 * len;
			tabx[0] = acc;
			taby[0] = red;
			tabx[1] = acc + h;
			taby[1] = red;
			tabx[2] = acc + h;
			taby[2] = red + fc;
			tabx[3] = acc;
			taby[3] = red + fc;
			int loopTo = 3;
			for ( var j = 0;  j <= loopTo;  j++)
			{
				double rx, ry;
				// Rotates each corner counter-clockwise about the origin by the rotation angle
				// before extending the box.
				rx = acc + ( ( tabx[j] - acc ) * y - ( taby[j] - red ) * x);
				ry = red + ( ( tabx[j] - acc ) * x + ( taby[j] - red ) * y);
				if (rx < box_out.XMin )
					box_out.XMin = rx;
				if (rx > box_out.XMax )
					box_out.XMax = rx;
				if (ry < box_out.YMin )
					box_out.YMin = ry;
				if (ry > box_out.YMax )
					box_out.YMax = ry;
			}
			return ;
		}
		internal static bool isJustify( ref JustifyArgs args, string _type)
		{
			// Compares the Justify parameter with one alignment name through CompareText.
			bool Result =  RTL.__Global.CompareText( args._param, _type) == 0;
			return Result;
		}
		internal static bool isKeyword( ref SetUpArgs args, string compareString)
		{
			// Compares the first token of the current line with a keyword; setUp calls it only
			// when the line has at least one token.
			bool Result =  RTL.__Global.CompareText( args.tkn.Result[0], compareString) == 0;
			return Result;
		}
		internal static bool containsKeyword( ref SetUpArgs args, string compareString)
		{
			// Tests whether the upper-cased line contains the keyword anywhere, which is why the
			// order of keyword tests in setUp matters.
			bool Result =  RTL.__Global.Pos( compareString,  RTL.__Global.UpperCase( args.line)) >= 0;
			return Result;
		}
		internal static void ensureDummyField( ref ImportArgs args)
		{
			int j;
			DRAROVEL_FieldInfo ptfield;
			// Counts the exportable fields. When there are none, it revives or adds a
			// one-character _DUMMY string field so the header lists at least one column;
			// readColumns hides that field again on reading.
			int count = 0;
			for( int reallocate_18 = args.owner.Fields.Count - 1, _j = 0; _j <= reallocate_18 ; ++_j )
			{
				j = _j;
				ptfield = args.owner.FieldInfo( j) ;
				if (ptfield.Temporary )
					continue  ;
				if (ptfield.Deleted )
					continue  ;
				++count ;
			}
			if (count > 0 )
				return  ;
			j = args.owner.FindField( "_DUMMY") ;
			if (j >= 0 )
			{
				ptfield = args._layer.FieldInfo( j) ;
				ptfield.Deleted = false;
			}
			else
					args.owner.AddFieldInternal("_DUMMY", DRAROVEL_FieldType.String, 1, 0);
		}
	}
}
