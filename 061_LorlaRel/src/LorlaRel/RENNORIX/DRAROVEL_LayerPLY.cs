using System;
using System.IO;
using LorlaRel.RTL;
using static LorlaRel.RTL.__Global;
using static LorlaRel.RENNORIX.__Global;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// PLY file format implementation
	/// </summary>
	public class DRAROVEL_LayerPLY : DRAROVEL_LayerVector  // T
	{
		/// <summary>
		/// Parse state shared by the helper methods. It is a struct, so it is passed by ref; a
		/// by-value copy would lose the indices and shapes the helpers set. An index of -1 means
		/// the property is absent.
		/// </summary>
		internal struct TParseContext  // T
		{
			public global::Internal.PLY_Element velem;           // T
			public int xindex;                      // T
			public int yindex;                      // T
			public int zindex;                      // T
			public int nxindex;                     // T
			public int nyindex;                     // T
			public int nzindex;                     // T
			public int rindex;                      // T
			public int gindex;                      // T
			public int bindex;                      // T
			public int aindex;                      // T
			public bool has_normals;                // T
			public bool has_colors;                 // T
			public DRAROVEL_Extent3D vbbox;             // T
			public DRAROVEL_LayerPLY nx;                // T
			public double scalex;                   // T
			public double scaley;                   // T
			public double scalez;                   // T
			public bool must_scale;                 // T
			public global::Internal.PLY_Element felem;           // T
			public bool has_tcoord;                 // T
			public int tindex;                      // T
			public DRAROVEL_PartType ptype;             // T
			public global::Internal.PLY_Internal ply;             // T
			public DRAROVEL_ShapeMultiPatch mshp;       // T
		}

		//=========================================================================================
		#region MetaClass

		/// <summary>
		/// MetaObject.
		/// </summary>
		new public class MetaClass : DRAROVEL_LayerVector.MetaClass // U C
		{
			/// <summary>
			/// MetaObject.
			/// </summary>
			public static readonly MetaClass Instance  // M
				= new MetaClass();

			/// <summary>
			/// MetaObject.
			/// </summary>
			protected internal MetaClass(
			) // M
			{}

			/// <inheritdoc/>
			public override Type ActualType(// U N
			) // U N
			{
				return typeof(DRAROVEL_LayerPLY);
			}  // ActualType

			/// <inheritdoc/>
			public override object @new(// U N
			) // U N
			{
				return new DRAROVEL_LayerPLY();
			} // new
		}
		#endregion

		/// <summary>
		/// This selects point-cloud loading even for files with faces.
		/// </summary>
		internal bool FAsPointCloud;                             // T

		/// <summary>
		/// Filled by `readBoxFile` from the .box sidecar; it stays "no world" and zero when there
		/// is no such file.
		/// </summary>
		internal DRAROVEL_Extent3D FBoxExtent;                        // T
		internal DRAROVEL_Point3D FBoxOffset;                         // T
		/// <summary>
		/// Elements are handled in file order. The face, tristrips and range_grid branches read
		/// `_ctx.velem`, so the vertex element has to come before them. `_reader` must be a
		/// `PLY_Internal`.
		/// </summary>
		internal void buildShapes(                             // T
			object _reader                                    // T
		)                                               // T
		{                                               // T
			var sctx  = new TParseContext();                      // T
			sctx.nx = this;                             // T
			sctx.ply = _reader as global::Internal.PLY_Internal;                 // T
			// x, y, z and the texture offset default to column 0. Optional properties start at -1,
			// meaning absent.
			sctx.xindex = 0;                            // T
			sctx.yindex = 0;                            // T
			sctx.zindex = 0;                            // T
			sctx.tindex = 0;                            // T
			sctx.nxindex = -1;                          // T
			sctx.nyindex = -1;                          // T
			sctx.nzindex = -1;                          // T
			sctx.rindex = -1;                           // T
			sctx.gindex = -1;                           // T
			sctx.bindex = -1;                           // T
			sctx.aindex = -1;                           // T
			sctx.has_tcoord = false;                    // T
			sctx.has_normals = false;                   // T
			sctx.has_colors = false;                    // T
			sctx.must_scale = false;                    // T

			if( sctx.ply.elements!= null )                  // T
			{                                           // T
				foreach( var elem in                    // T
					sctx.ply.elements
				   )                                    // T
				{                                       // T
					if( elem.name == "vertex" )         // T
					{                                   // T
						parseVertexElement( ref sctx, elem );         // T
						// A file holding only a vertex element becomes one point shape per vertex.
						// If a vertex element sits beside only unrecognised elements, no shape is
						// built.
						if( sctx.ply.elements.Count == 1 )  // T
						{                               // T
							buildPoints( ref sctx );           // T
						}                               // T
					}                                   // T
					else if( elem.name == "face" )      // T
					{                                   // T
						parseFaceElement( ref sctx, elem );         // T
						// A face element with no faces, or a layer opened with the "?v" suffix,
						// yields a point cloud instead of a mesh.
						if( sctx.felem.count == 0 || FAsPointCloud )  // T
						{                               // T
							buildPointCloud( ref sctx );           // T
						}                               // T
						else                            // T
						{                               // T
							buildMultiPatch( ref sctx, elem );     // T
							// `loadTexture` writes into `_ctx.mshp`, so it must follow
							// `buildMultiPatch`.
							loadTexture( ref sctx );           // T
						}                               // T
					}                                   // T
					else if( elem.name == "tristrips" ) // T
					{                                   // T
						parseFaceElement( ref sctx, elem );         // T
						convertTristrips( ref sctx, elem );         // T
						buildMultiPatch( ref sctx, elem );         // T
						loadTexture( ref sctx );               // T
					}                                   // T
					else if( elem.name == "range_grid" )  // T
					{                                   // T
						parseFaceElement( ref sctx, elem );         // T
						convertRangeGrid( ref sctx, elem );         // T
						buildMultiPatch( ref sctx, elem );         // T
						loadTexture( ref sctx );               // T
					}                                   // T
				}
			}
		}                                               // T

		/// <summary>
		/// This reads the optional sidecar file with the same base name and a .box extension, for
		/// example model.ply → model.box in the same folder. Without that file, the extent stays
		/// "no world" and the offset stays zero, so no scaling happens.
		/// </summary>
		internal void readBoxFile(                             // T
		)                                               // T
		{                                               // T
			FBoxExtent = GisNoWorld3D();                      // T
			FBoxOffset = GisPoint3D( 0, 0, 0 );               // T
			var path =                                  // T
				GetPathDirSep(                          // T
					GetFileDir( Path )                  // T
				) +                                     // T
				  GetFileNameNoExt( Path ) +            // T
				  ".box";                               // T
			if( !__Global.SafeFileExists( path ) )               // T
			{                                           // T
				return;                                 // T
			}                                           // T

			var box = new TStringList();                // T
			try                                         // T
			{                                           // T
				box.LoadFromFile( path );               // T

				var tkn = new DRAROVEL_Tokenizer();         // T
				try                                     // T
				{                                       // T
					for( int i = 0;                     // T
						 i <= box.Count - 1;            // T
						 i++                            // T
					   )                                // T
					{                                   // T
						tkn.Execute( box[ i ],          // T
							new char[]                  // T
							     { ' ' }                // T
						);                              // T
						// Only lines with a keyword plus at least three values are used. A later
						// line with the same keyword overwrites an earlier one.
						if( tkn.Result.Count > 3 )      // T
						{                               // T
							if( CompareText( tkn.Result[ 0 ], "bb_min_f" ) == 0 )  // T
							{                           // T
								FBoxExtent.XMin = DotStrToFloat( tkn.Result[ 1 ] );  // T
								FBoxExtent.YMin = DotStrToFloat( tkn.Result[ 2 ] );  // T
								FBoxExtent.ZMin = DotStrToFloat( tkn.Result[ 3 ] );  // T
							}                           // T
							else if( CompareText( tkn.Result[ 0 ], "bb_max_f") == 0 )  // T
							{                           // T
								FBoxExtent.XMax = DotStrToFloat( tkn.Result[ 1 ] );  // T
								FBoxExtent.YMax = DotStrToFloat( tkn.Result[ 2 ] );  // T
								FBoxExtent.ZMax = DotStrToFloat( tkn.Result[ 3 ] );  // T
							}                           // T
							else if( CompareText( tkn.Result[ 0 ], "offset" ) == 0 )  // T
							{                           // T
								FBoxOffset.X = DotStrToFloat( tkn.Result[ 1 ] );     // T
								FBoxOffset.Y = DotStrToFloat( tkn.Result[ 2 ] );     // T
								FBoxOffset.Z = DotStrToFloat( tkn.Result[ 3 ] );     // T
							}                           // T
						}                               // T
					}                                   // T
				}                                       // T
				finally                                 // T
				{                                       // T
					FreeObjectNotNil( tkn );                  // T
				}                                       // T
			}                                           // T
			finally                                     // T
			{                                           // T
				FreeObjectNotNil( box );                      // T
			}                                           // T
		}                                               // T

		/// <inheritdoc/>
		override protected internal void fset_UseRTree(
			bool _value
        ) {
		}

		/// <inheritdoc/>
		override protected internal void setUp(
		) {
			base.setUp() ;
			FSupportedShapes = DRAROVEL_ShapeType.MultiPatch |
							   DRAROVEL_ShapeType.Point |
							   DRAROVEL_ShapeType.MultiPoint;
            FSupportedDimensions = DRAROVEL_DimensionType.XYZM | DRAROVEL_DimensionType.XYZ;
			FUnSupportedOperations |= DRAROVEL_OperationType.Select | DRAROVEL_OperationType.Edit;
				
			// Parsing is done only for an existing file. The lock and the busy notice are always
			// released in the finally block, even if parsing throws.
			if( !IsStringEmpty( Path ) && __Global.SafeFileExists( Path ) )  // T
			{                                           // T
				RaiseBusyPrepare( this,                 // T
					Format( _rsrc( GIS_RS_BUSY_READ ), new object[] { Name } )  // T
				);                                      // T
				Lock();                                 // T
				try                                     // T
				{                                       // T
					var plyi = new global::Internal.PLY_Internal( Path,  // T
					                       this  );     // T

					try                                 // T
					{
						plyi.parseFile();                    // T
						// The box file must be read before `buildShapes`. `parseVertexElement`
						// reads `FBoxExtent` to decide on scaling, and the builders add
						// `FBoxOffset`.
						readBoxFile();                         // T
						buildShapes( plyi );                   // T
						// The comments are read before `plyi` is freed in the finally block below.
						FFileInfo = "PLY Polygon File Format\r\n" + // T
									plyi.comments.Text; // T
					}                                   // T
					finally
					{                                   // T
						FreeObjectNotNil( plyi );              // T
					}                                   // T
				}                                       // T
				finally                                 // T
				{                                       // T
					Unlock();                           // T
					RaiseBusyRelease( this );           // T
				}                                       // T
			}                                           // T
			// The file age is taken whenever the file exists, independently of the parse above.
			if( __Global.SafeFileExists( Path ) )                // T
			{
				FAge = GisFileAge( Path );
			}
		}                                               // T

		override protected internal void doDestroy()
		{
			base.doDestroy();
		}

		/// <summary>
		/// Default constructor.
		/// </summary>
		public DRAROVEL_LayerPLY(
			) :  // T
			base()                                  // T
		{                                           // T
			FSubType |= 5 ;  // T
			// This is false by default; `PreRecognize` sets it from a "?v" path suffix.
			FAsPointCloud = false;                           // T
			SupportsAutoStyle = false;              // T
		}	                                           // T

		/// <inheritdoc/>
		public override bool DrawEx(  // T
			DRAROVEL_Extent _extent                 // T
		) {                                         // T
			// Only the layer extent is drawn, as an unfilled rectangle. A fresh shape is created
			// per call and freed afterwards. The method returns false when the layer is not
			// visible.
			var result = IsVisible(_extent);        // T
			if( !result )                           // T
			{                                       // T
				return result;                      // T
			}

			DRAROVEL_Shape shp = new DRAROVEL_ShapePolygon( null , null , false , -1 , this );                // T
			try
			{
				shp.Lock(DRAROVEL_Lock.Internal);

				shp.AddPart();
				shp.AddPoint( GisPoint( Extent.XMin , Extent.YMin ));
				shp.AddPoint( GisPoint( Extent.XMax , Extent.YMin ));
				shp.AddPoint( GisPoint( Extent.XMax , Extent.YMax ));
				shp.AddPoint( GisPoint( Extent.XMin , Extent.YMax ));
				shp.Unlock();
            
				shp.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
				
				shp.Draw() ;
			}
			finally
			{
				FreeObjectNotNil( shp );
			}

			return result;
		}                                           // T

		/// <inheritdoc/>
		public override bool PreRecognize(          // T
			 string _path                          // T
			, ref string _new_path                  // T
		)                                           // T
		{                                           // T
			// The text after the first '?' is the suffix. For a server path there is never a
			// suffix.
			var result = base.PreRecognize( _path, ref _new_path );  // T

			string suffix;
			if(!IsServerPath(_path) )                   // T
			{
				// `Pos` returns 0 when there is no '?'. For "model.ply?v" it returns 10, and the
				// copy from 11 gives "v".
				int pos = Pos(new string('?',1), _path);  // T
				if( pos == 0 )                        // T
				{
					suffix = "";                       // T
				}
				else                                // T
				{
					suffix = Copy(                     // T
						_path,                      // T
						pos + 1,                        // T
						32767                           // T
						);                              // T
				}
			}
			else                                        // T
			{                                           // T
				suffix = "";                            // T
			}                                           // T

			// The suffix "v" forces point-cloud loading. This only ever sets the flag; it never
			// clears it.
			if( CompareText( suffix, new string('v',1) ) == 0 )  // T
			{                                           // T
				FAsPointCloud = true;                            // T
			}                                           // T

			return result;                              // T
		}                                               // T

		/// <inheritdoc/>
		public override DRAROVEL_Layer.MetaClass GetMetaClass(
		) {
			return MetaClass.Instance;
		}

		internal static void parseVertexElement(                                 // T
			ref TParseContext _ctx,                                 // T
			global::Internal.PLY_Element _elem                         // T
		)                                               // T
		{                                               // T
			_ctx.velem = _elem;                                // T

			// `idx` counts every property, including unrecognised ones, so each index is the
			// column of that value within a data row.
			int idx = 0;                                // T
			if( _ctx.velem.properties != null )                  // T
			{                                           // T
				foreach( var e in                       // T
					_ctx.velem.properties
				   )                                    // T
				{                                       // T
					if( e.name == new string('x',1) )     // T
					{                                   // T
						_ctx.xindex = idx;                 // T
					}                                   // T
					else if( e.name == new string('y',1) )  // T
					{                                   // T
						_ctx.yindex = idx;                 // T
					}                                   // T
					else if( e.name == new string('z',1) )  // T
					{                                   // T
						_ctx.zindex = idx;                 // T
					}                                   // T
					else if( e.name == "nx" )           // T
					{                                   // T
						_ctx.nxindex = idx;                // T
					}                                   // T
					else if( e.name == "ny" )           // T
					{                                   // T
						_ctx.nyindex = idx;                // T
					}                                   // T
					else if( e.name == "nz" )           // T
					{                                   // T
						_ctx.nzindex = idx;                // T
					}                                   // T
					else if( e.name == "red" ||         // T
							 e.name == "diffuse_red" )  // T
					{                                   // T
						_ctx.rindex = idx;                 // T
					}                                   // T
					else if( e.name == "green" ||       // T
							 e.name == "diffuse_green"  )  // T
					{                                   // T
						_ctx.gindex = idx;                 // T
					}                                   // T
					else if( e.name == "blue" ||        // T
							 e.name == "diffuse_blue"  )  // T
					{                                   // T
						_ctx.bindex = idx;                 // T
					}                                   // T
					else if( e.name == "alpha" )         // T
					{                                   // T
						_ctx.aindex = idx;                 // T
					}                                   // T
					idx++;                              // T
				}                                       // T
			}                                           // T

			// Normals count only when all three components are present.
			if( _ctx.nxindex != -1  &&                     // T
				_ctx.nyindex != -1  &&                     // T
				_ctx.nzindex != -1      )                  // T
			{                                           // T
				_ctx.has_normals = true;                   // T
			}                                           // T

			// Colours need red, green and blue; alpha is optional and defaults to 255 when absent.
			if( _ctx.rindex != -1   &&                     // T
				_ctx.gindex != -1   &&                     // T
				_ctx.bindex != -1      )                   // T
			{                                           // T
				_ctx.has_colors = true;                   // T
			}                                           // T

			// Starting from about ±float max makes the first vertex set both min and max. With no
			// vertices the box stays inverted.
			_ctx.vbbox.XMin = 3.4e38;                      // T
			_ctx.vbbox.YMin = 3.4e38;                      // T
			_ctx.vbbox.ZMin = 3.4e38;                      // T
			_ctx.vbbox.XMax = -3.4e38;                     // T
			_ctx.vbbox.YMax = -3.4e38;                     // T
			_ctx.vbbox.ZMax = -3.4e38;                     // T

			for( int i = 0;                             // T
				 i <= _ctx.velem.count - 1;                 // T
				 i++                                    // T
			   )                                        // T
			{                                           // T
				if( _ctx.velem.data[ i ][ _ctx.xindex ] <     // T
					_ctx.vbbox.XMin )                      // T
				{                                       // T
					_ctx.vbbox.XMin =                      // T
						_ctx.velem.data[ i ][ _ctx.xindex ];  // T
				}                                       // T
				if( _ctx.velem.data[ i ][ _ctx.xindex ] >     // T
					_ctx.vbbox.XMax )                      // T
				{                                       // T
					_ctx.vbbox.XMax =                      // T
						_ctx.velem.data[ i ][ _ctx.xindex ];  // T
				}                                       // T
				if( _ctx.velem.data[ i ][ _ctx.yindex ] <     // T
					_ctx.vbbox.YMin )                      // T
				{                                       // T
					_ctx.vbbox.YMin =                      // T
						_ctx.velem.data[ i ][ _ctx.yindex ];  // T
				}                                       // T
				if( _ctx.velem.data[ i ][ _ctx.yindex ] >     // T
					_ctx.vbbox.YMax )                      // T
				{                                       // T
					_ctx.vbbox.YMax =                      // T
						_ctx.velem.data[ i ][ _ctx.yindex ];  // T
				}                                       // T
				if( _ctx.velem.data[ i ][ _ctx.zindex ] <     // T
					_ctx.vbbox.ZMin )                      // T
				{                                       // T
					_ctx.vbbox.ZMin =                      // T
						_ctx.velem.data[ i ][ _ctx.zindex ];  // T
				}                                       // T
				if( _ctx.velem.data[ i ][ _ctx.zindex ] >     // T
					_ctx.vbbox.ZMax )                      // T
				{                                       // T
					_ctx.vbbox.ZMax =                      // T
						_ctx.velem.data[ i ][ _ctx.zindex ];  // T
				}                                       // T
			}                                           // T

            // Scaling is switched on only when a .box extent was read and the vertex box is valid.
            // The builders shown then add `FBoxOffset` to every point.
            if ( !GisIsNoWorld3D( _ctx.nx.FBoxExtent ) && !GisIsNoWorld3D( _ctx.vbbox ) )  // T
			{                                           // T
				// The ratio is taken on the axis with the largest vertex span; ties go to Z, and X
				// wins over Y on a tie. For example, a vertex X span of 2 against a box X span of
				// 10 gives a scale of 5. A zero span gives an infinite or NaN ratio in double
				// arithmetic rather than an exception.
				if( (_ctx.vbbox.YMax - _ctx.vbbox.YMin) > (_ctx.vbbox.XMax - _ctx.vbbox.XMin ))  // T
				{                                       // T
					if( (_ctx.vbbox.YMax - _ctx.vbbox.YMin) > (_ctx.vbbox.ZMax - _ctx.vbbox.ZMin ))  // T
					{                                   // T
						_ctx.scalex = (_ctx.nx.FBoxExtent.YMax - _ctx.nx.FBoxExtent.YMin) / (_ctx.vbbox.YMax - _ctx.vbbox.YMin);  // T
					}                                   // T
					else                                // T
					{                                   // T
						_ctx.scalex = (_ctx.nx.FBoxExtent.ZMax - _ctx.nx.FBoxExtent.ZMin) / (_ctx.vbbox.ZMax - _ctx.vbbox.ZMin);  // T
					}                                   // T
				}                                       // T
				else if( (_ctx.vbbox.XMax - _ctx.vbbox.XMin) > (_ctx.vbbox.ZMax - _ctx.vbbox.ZMin ))  // T
				{                                       // T
					_ctx.scalex = (_ctx.nx.FBoxExtent.XMax - _ctx.nx.FBoxExtent.XMin) / (_ctx.vbbox.XMax - _ctx.vbbox.XMin);  // T
				}                                       // T
				else                                    // T
				{                                       // T
					_ctx.scalex = (_ctx.nx.FBoxExtent.ZMax - _ctx.nx.FBoxExtent.ZMin) / (_ctx.vbbox.ZMax - _ctx.vbbox.ZMin);  // T
				}                                       // T
				// The same factor is used on all three axes, so proportions are kept.
				_ctx.scaley = _ctx.scalex;                    // T
				_ctx.scalez = _ctx.scalex;                    // T
				_ctx.must_scale = true;                    // T
			}                                           // T

		}                                               // T

		internal static void parseFaceElement(                                 // T
			ref TParseContext _ctx,                                 // T
			global::Internal.PLY_Element _elem                         // T
		)                                               // T
		{                                               // T
			_ctx.felem = _elem;                                // T

			if( _ctx.felem.properties != null )                  // T
			{                                           // T
				foreach( var e in                       // T
					_ctx.felem.properties
				   )                                    // T
				{                                       // T
					if( e.name == "texcoord" )         // T
					{                                   // T
						_ctx.has_tcoord = true;            // T
						// The texture offset is the property's `offset`, not its position in the
						// list, and is added to each coordinate index in `buildMultiPatch`.
						_ctx.tindex = e.offset;              // T
					}                                   // T
					else if( e.name == "vertex_indices"  ||  // T
							 e.name == "vertex_index"       )  // T
					{                                   // T
						// The part type is fixed here, before any conversion. A tristrips list is
						// longer than 3 before `convertTristrips` runs, so it is forced to
						// Triangle explicitly rather than by the length test.
						if( _ctx.felem.name == "tristrips" )  // T
						{
							_ctx.ptype = DRAROVEL_PartType.Triangle;  // T
						}                               // T
						else if( e.length > 3 )           // T
						{                               // T
							_ctx.ptype = DRAROVEL_PartType.Ring;  // T
						}                                   // T
						else                                // T
						{                               // T
							_ctx.ptype = DRAROVEL_PartType.Triangle;  // T
						}                                   // T
					}                                   // T
				}                                       // T
			}                                           // T
		}                                               // T

		/// <summary>
		/// One point shape per vertex. Colours default to opaque black when the file has none.
		/// </summary>
		internal static void buildPoints(                         // T
			ref TParseContext _ctx                                  // T
		)                                               // T
		{                                               // T
			// The marker size is set on the layer parameters, not per shape.
			_ctx.nx.Params.Marker.Size = 20 ;           // T

			for( int idx = 0;                           // T
				 idx <= _ctx.velem.count - 1;               // T
				 idx++                                  // T
			   )                                        // T
			{                                           // T
				var pnt = (DRAROVEL_ShapePoint)_ctx.nx.CreateShape
						   (DRAROVEL_ShapeType.Point);      // T
				pnt.AddPart();                          // T

				byte ca = 255;                          // T
				byte cr = 0;                            // T
				byte cg = 0;                            // T
				byte cb = 0;                            // T

				var pt = DRAROVEL_Utils.GisPoint3D(_ctx.velem.data[ idx ][ _ctx.xindex ], _ctx.velem.data[ idx ][ _ctx.yindex ], _ctx.velem.data[ idx ][ _ctx.zindex ], 0.0);  // T
				// The box offset is added only when scaling was switched on in
				// `parseVertexElement`.
				if( _ctx.must_scale )                      // T
                    pt = GisPoint3D(pt.X + _ctx.nx.FBoxOffset.X, pt.Y + _ctx.nx.FBoxOffset.Y, pt.Z + _ctx.nx.FBoxOffset.Z);
				pnt.AddPoint3D( pt );	                        // T

				if( _ctx.has_colors )                      // T
				{                                       // T
					cr = (byte)TruncS(_ctx.velem.data[ idx ][ _ctx.rindex ]);  // T
					cg = (byte)TruncS(_ctx.velem.data[ idx ][ _ctx.gindex ]);  // T
					cb = (byte)TruncS(_ctx.velem.data[ idx ][ _ctx.bindex ]);  // T
					if( _ctx.aindex != -1 )                // T
					{                                   // T
						ca = (byte)TruncS(_ctx.velem.data[ idx ][ _ctx.aindex ]);  // T
					}                                   // T
					else                                // T
					{                                   // T
						ca = 255;                       // T
					}                                   // T
				}                                       // T
				pnt.Params.Marker.Color =               // T
					DRAROVEL_Color.FromARGB( ca, cr, cg, cb );  // T
			}                                           // T
		}                                               // T

		/// <summary>
		/// All vertices go into a single point-cloud shape. Coloured vertices are added with their
		/// colour, and the rest as plain points.
		/// </summary>
		internal static void buildPointCloud(                             // T
			ref TParseContext _ctx                                  // T
		)                                               // T
		{                                               // T
			_ctx.nx.Params.Marker.Size = 20 ;            // T

			var pnt = (DRAROVEL_ShapePointCloud)_ctx.nx.CreateShape
					   (DRAROVEL_ShapePointCloud.MetaClass.Instance);  // T
			pnt.AddPart();                              // T

			for( int idx = 0;                           // T
				 idx <= _ctx.velem.count - 1;               // T
				 idx++                                  // T
			   )                                        // T
			{                                           // T
				byte ca = 255;                          // T
				byte cr = 0;                            // T
				byte cg = 0;                            // T
				byte cb = 0;                            // T

				var pt = DRAROVEL_Utils.GisPoint3D(_ctx.velem.data[ idx ][ _ctx.xindex ], _ctx.velem.data[ idx ][ _ctx.yindex ], _ctx.velem.data[ idx ][ _ctx.zindex ], 0.0);  // T
				if( _ctx.must_scale )                      // T
                    pt = GisPoint3D( pt.X + _ctx.nx.FBoxOffset.X, pt.Y + _ctx.nx.FBoxOffset.Y, pt.Z + _ctx.nx.FBoxOffset.Z );  // T

				if( _ctx.has_colors )                      // T
				{                                       // T
					cr = (byte)TruncS(_ctx.velem.data[ idx ][ _ctx.rindex ]);  // T
					cg = (byte)TruncS(_ctx.velem.data[ idx ][ _ctx.gindex ]);  // T
					cb = (byte)TruncS(_ctx.velem.data[ idx ][ _ctx.bindex ]);  // T
					if( _ctx.aindex != -1 )                // T
					{                                   // T
						ca = (byte)TruncS(_ctx.velem.data[ idx ][ _ctx.aindex ]);  // T
					}                                   // T
					else                                // T
					{                                   // T
						ca = 255;                       // T
					}                                   // T

					pnt.AddVertex( pt, DRAROVEL_Color.FromARGB( ca, cr, cg, cb ) );  // T
				}                                       // T
				else                                    // T
				{                                       // T
					pnt.AddPoint3D( pt );               // T
				}                                       // T
			}                                           // T
		}                                               // T

		internal static void loadTexture(                             // T
			ref TParseContext _ctx                                  // T
		)                                               // T
		{                                               // T
			foreach( var iline in                       // T
				_ctx.ply.comments
			   )                                        // T
			{                                           // T
				if( Ggv( iline, "TextureFile" ) )    // T
				{                                       // T
					// `Pos` is 1-based and "TextureFile" is 11 characters long, so +12 also skips
					// one separator. For "TextureFile tex.png", `Pos` is 1 and the copy starts at
					// 13, giving "tex.png".
					var v = Copy(                 // T
								iline,         // T
								Pos(                    // T
									"TextureFile",          // T
									iline                  // T
								) + 12,                    // T
								32767                      // T
							);                          // T
					// The texture name is resolved against the PLY file's own path.
					var path =                           // T
						GetFilePath( _ctx.nx.Path ) +      // T
						Trim( v );                      // T

					// Only a texture file that exists is loaded. Every matching comment overwrites
					// material slot 0, so the last one that exists wins.
					if( __Global.SafeFileExists(path) )           // T
					{                                   // T
						_ctx.mshp.HasMaterials = true;     // T
						_ctx.mshp.Materials.Resize( 1 );   // T
						_ctx.mshp.Materials.CompressionType =  // T
							DRAROVEL_CompressionType.ARGB;  // T

						var mtl = new DRAROVEL_Material();    // T
						mtl.HasColor = false;             // T
						mtl.Color = DRAROVEL_Color.White;     // T
						mtl.HasEdgeColor = false;         // T
						mtl.EdgeColor = DRAROVEL_Color.Black; // T
						mtl.HasEdgeWidth = false;         // T
						mtl.EdgeWidth = 0;                // T
						mtl.HasTransparency = false;      // T
						mtl.Transparency = 0;             // T
						mtl.HasShininess = false;         // T
						mtl.Shininess = 0;                // T
						mtl.HasCullBackFaces = false;     // T
						mtl.SharedTextureIndex = 0;       // T
						mtl.HasSharedTexture = false;     // T
						mtl.Bpp = 4;                      // T
						mtl.CompressionType =             // T
							DRAROVEL_CompressionType.ARGB;    // T

						var bmp = new DRAROVEL_Bitmap();      // T
						try                               // T
						{                                 // T
							bmp.LoadFromFile( path );     // T
							mtl.Width = bmp.Width;        // T
							mtl.Height = bmp.Height;      // T
							// Four bytes per ARGB pixel, so a 2 x 3 bitmap needs 24 bytes.
							mtl.Size = mtl.Width * mtl.Height * 4;  // T
							mtl.Buffer = new byte[  // T
									(mtl.Width * mtl.Height) * 4]; // T

							int[] scanline = null;      // T
							bmp.LockPixels( ref scanline,  // T
								false, DRAROVEL_BitmapFormat.ARGB,  // T
								DRAROVEL_BitmapLinesOrder.Native );  // T
							try                         // T
							{                           // T
								// `Buffer.BlockCopy` counts in bytes, so W × H × 4 bytes copies
								// exactly W × H 32-bit pixels from the int scanline.
								Buffer.BlockCopy( scanline,  // T
									0,                  // T
									mtl.Buffer,      // T
									0,                  // T
									bmp.Width * bmp.Height * 4 );  // T
							}                           // T
							finally                     // T
							{                           // T
								bmp.UnlockPixels();     // T
							}                           // T
						}                               // T
						finally                         // T
						{                               // T
							FreeObjectNotNil( bmp );          // T
						}                               // T
						mtl.HasTextureMap = true;       // T

						_ctx.mshp.Materials[ 0 ] = mtl;    // T
					}                                   // T
				}                                       // T
			}                                           // T
		}                                               // T

		internal static void buildMultiPatch(                         // T
			ref TParseContext _ctx,
			global::Internal.PLY_Element _elem                        // T
		)                                               // T
		{                                               // T
			_ctx.mshp = (DRAROVEL_ShapeMultiPatch)_ctx.nx.CreateShape
					   (DRAROVEL_ShapeType.MultiPatch);     // T

			_ctx.mshp.Lock( DRAROVEL_Lock.Internal );          // T
			_ctx.mshp.AddPart();                           // T
			// The whole mesh is one part, of the type chosen in `parseFaceElement`.
			_ctx.mshp.SetPartType( 0, _ctx.ptype );           // T

			if( _ctx.has_tcoord )                          // T
			{                                           // T
				_ctx.mshp.HasTextures = true;              // T
				// (24/2) gives 12 per face, so 10 faces reserve 120.
				_ctx.mshp.Textures.Resize( 1,              // T
					(24/2) * _elem.count, 2 );               // T
				_ctx.mshp.Textures.SetPartOffset( 0, 0 );  // T
			}                                           // T

			if( _ctx.has_normals )                         // T
			{                                           // T
				_ctx.mshp.HasNormals = true;               // T
				// Normals are stored per source vertex, not per emitted face corner.
				_ctx.mshp.Normals.Resize( _ctx.velem.count );  // T

				for( int idx = 0;                       // T
					 idx <= _ctx.velem.count - 1;           // T
					 idx++                              // T
				   )                                    // T
				{                                       // T
					_ctx.mshp.Normals[ idx ] =             // T
						GisSingleVector(                // T
							(float)_ctx.velem.data[ idx ][ _ctx.nxindex ],  // T
							(float)_ctx.velem.data[ idx ][ _ctx.nyindex ],  // T
							(float)_ctx.velem.data[ idx ][ _ctx.nzindex ] );  // T
				}                                       // T
			}                                           // T

			if( _ctx.has_colors )                          // T
			{                                           // T
				_ctx.mshp.HasVertexColors = true;          // T
				// Room is reserved for three colours per face.
				_ctx.mshp.VertexColors.Resize( 1,          // T
					_elem.count * 3 );                       // T
				_ctx.mshp.VertexColors.SetPartOffset( 0, 0 );  // T
			}                                           // T

			if( _ctx.has_tcoord  ||  _ctx.has_colors )       // T
			{                                           // T
				_ctx.mshp.HasPartDescriptors = true;       // T
				_ctx.mshp.PartDescriptors.Resize( 1 );     // T
				// Part type 6 marks a mesh with texture coordinates or vertex colours, as the Assimp
				// reader writes it.
				_ctx.mshp.PartDescriptors[ 0 ] = __Global.GisPartDescriptor(   6,0,0,0);  // T
			}                                           // T

			// `tidx` and `cidx` run on across all faces; they are not reset per face.
			int tidx = 0;                              // T
			int cidx = 0;                              // T

			for( int idx = 0;                           // T
				 idx <= (_elem.count) - 1;          // T
				 idx++                                  // T
			   )                                        // T
			{                                           // T
				int fcnt = 0;                           // T
				if( _elem.properties != null )                    // T
				{                                       // T
					foreach( var elem in                // T
						_elem.properties
					   )                                  // T
					{                                   // T
						if( elem.name  == "vertex_indices"  ||  // T
							elem.name == "vertex_index")  // T
						{                               // T
							for( int iidx = 0;          // T
								 iidx <= elem.length - 1;  // T
								 iidx++                 // T
							   )                        // T
							{                           // T
								// A face's vertex indices are read from columns 0 to `length`-1 of
								// its record.
								fcnt = (int)(TruncS(_elem.data[ idx ][ iidx ]));  // T
								// An index outside the vertex list is skipped, so neither a point
								// nor a colour is emitted for it.
								if( fcnt >= 0 &&         // T
									fcnt < _ctx.velem.data.Length )  // T
								{                       // T
									var pt = DRAROVEL_Utils.GisPoint3D(_ctx.velem.data[ fcnt ][ _ctx.xindex ], _ctx.velem.data[ fcnt ][ _ctx.yindex ], _ctx.velem.data[ fcnt ][ _ctx.zindex ], 0.0);  // T
									if( _ctx.must_scale )  // T
										pt = GisPoint3D(pt.X + _ctx.nx.FBoxOffset.X, pt.Y + _ctx.nx.FBoxOffset.Y, pt.Z + _ctx.nx.FBoxOffset.Z);  // T

									_ctx.mshp.AddPoint3D( pt );  // T
									
									if( _ctx.has_colors )  // T
									{                               // T
										byte ca = 255;  // T
										byte cr = 0;    // T
										byte cg = 0;    // T
										byte cb = 0;    // T

										// Each channel is checked on its own. An absent channel
										// stays 0, and an absent alpha stays 255.
										if( _ctx.rindex >= 0 )  // T
										{                       // T
											cr = (byte)TruncS(_ctx.velem.data[ fcnt ][ _ctx.rindex ]);  // T
										}                       // T
										if( _ctx.gindex >= 0 )  // T
										{                       // T
											cg = (byte)TruncS(_ctx.velem.data[ fcnt ][ _ctx.gindex ]);  // T
										}                       // T
										if( _ctx.bindex >= 0 )  // T
										{                       // T
											cb = (byte)TruncS(_ctx.velem.data[ fcnt ][ _ctx.bindex ]);  // T
										}                       // T
										if( _ctx.aindex >= 0 )  // T
										{                       // T
											ca = (byte)TruncS(_ctx.velem.data[ fcnt ][ _ctx.aindex ]);  // T
										}                       // T

										_ctx.mshp.VertexColors.SetVertexColor(
												cidx,
												DRAROVEL_Color.FromARGB(
													ca,
													cr, cg, cb ).ARGB );  // T
										++cidx;          // T
									}                       // T
								}                           // T
							}                               // T
						}                                   // T
						else if( elem.name == "texcoord" )  // T
						{                                   // T
							for( int iidx = 0;              // T
								 iidx <= elem.length - 1;  // T
								 iidx++                 // T
							   )                            // T
							{                               // T
								// Coordinates alternate u, v. The v value is stored as 1 - v, so
								// (0.25, 0.2) becomes (0.25, 0.8).
								if( iidx % 2 == 0 )           // T
								{                           // T
									_ctx.mshp.Textures.SetTextureCoord(  // T
										tidx,                // T
										(float)_elem.data[ idx ][ _ctx.tindex + iidx ]  // T
									);                      // T
								}                           // T
								else                        // T
								{                           // T
									_ctx.mshp.Textures.SetTextureCoord(  // T
										tidx,                // T
										(float)(1.0 - _elem.data[ idx ][ _ctx.tindex + iidx ])  // T
									);                      // T
								}                           // T
								++tidx;                     // T
							}                               // T
						}                                   // T
					}                                       // T
				}                                           // T
			}                                           // T
			_ctx.mshp.Unlock();                            // T
		}                                               // T


		/// <summary>
		/// Only the first record (`data[0]`) is read as the strip. It must run after
		/// `parseFaceElement` and before `buildMultiPatch`.
		/// </summary>
		internal static void convertTristrips(                             // T
			ref TParseContext _ctx,                                 // T
			global::Internal.PLY_Element _elem                         // T
		)                                               // T
		{                                               // T
			int result;                                 // T
			int cnt;                                    // T
			int idx;                                    // T
			int iidx;                                   // T
			double[][] darr = null;                     // T
			if( _elem.properties != null )                        // T
			{                                           // T
				foreach( var elem in _elem.properties            // T
					   )                                // T
				{                                       // T
					if( elem.name == "vertex_indices" ||    // T
						elem.name == "vertex_index")    // T
					{                                   // T
						cnt = 0;                        // T
						result = 0;                     // T
						// The first pass only counts triangles: each run of indices between -1
						// separators yields run length minus 2. For example, 0 1 2 3 -1 4 5 6
						// gives runs of 4 and 3, so cnt = 2 + 1 = 3.
						for( var ii = 0;                // T
								ii <= elem.length - 1;      // T
								++ii )                      // T
						{                               // T
							idx = (int)TruncS(_elem.data[ 0 ][ ii ]);  // T
							if( idx == -1 )             // T
							{                           // T
								result = 0;             // T
							}                           // T
							else                        // T
							{                           // T
								++result;               // T
								if( result >= 3 )       // T
								{                       // T
									++cnt;              // T
								}                       // T
							}                           // T
						}                               // T

						Array.Resize(ref darr , cnt);  // T

						iidx = 0;                       // T
						result = 0;                     // T
						// The second pass resets `result` at every -1, so a triangle is emitted
						// only once three indices of the same run have been seen. Indices from
						// either side of a separator are never joined.
						for( var ii = 0;                // T
								ii <= elem.length - 1;      // T
								++ii )                      // T
						{                               // T
							if( _elem.data[ 0 ][ ii ] == -1.0 )  // T
							{                           // T
								result = 0;             // T
							}                           // T
							else                        // T
							{                           // T
								++result;               // T
								if( result >= 3 )       // T
								{                       // T
									Array.Resize(ref darr[ iidx ] , 3);  // T
									// Strip triangles alternate their winding: on an odd run
									// position the order is (ii-2, ii-1, ii), on an even one the
									// first two are swapped. For the strip 0 1 2 3 this gives
									// (0,1,2) then (2,1,3), so both faces keep the same
									// orientation.
									if( (result % 2) > 0 )  // T
									{                   // T
										darr[ iidx ][ 0 ] = _elem.data[ 0 ][ ii - 2 ];  // T
										darr[ iidx ][ 1 ] = _elem.data[ 0 ][ ii - 1 ];  // T
									}                   // T
									else                // T
									{                   // T
										darr[ iidx ][ 0 ] = _elem.data[ 0 ][ ii - 1 ];  // T
										darr[ iidx ][ 1 ] = _elem.data[ 0 ][ ii - 2 ];  // T
									}                   // T
									darr[ iidx ][ 2 ] =  // T
										_elem.data[ 0 ][ ii ];  // T
									++iidx;             // T
								}                       // T
							}                           // T
						}                               // T
						// The strip is replaced in place by one 3-index row per triangle, and
						// `length` becomes 3. This lets `buildMultiPatch` read it like an ordinary
						// triangle face list.
						_elem.data = darr;              // T
						_elem.count = cnt;               // T

						elem.length = 3;            // T
					}                                   // T
				}                                       // T
			}                                           // T
		}                                               // T

		internal static void convertRangeGrid(                             // T
			ref TParseContext _ctx,                                 // T
			global::Internal.PLY_Element _elem                         // T
		)                                               // T
		{                                               // T
			var result1 = false;                        // T

			int c;                                      // T
			int r;                                      // T
			int j;                                      // T
			int cnt;                                    // T
			double[][] darr = null;                     // T

			int c0r0;                                 // T
			int c1r0;                                 // T
			int c0r1;                                 // T
			int c1r1;                                 // T
			int width;                                  // T
			int hight;                                  // T
			int[] i_data = null;                          // T
			if( _elem.properties != null )                        // T
			{                                           // T
				foreach( var elem in _elem.properties            // T
					   )                                // T
				{                                       // T
					if( elem.name == "vertex_indices" ||    // T
						elem.name == "vertex_index")    // T
					{                                   // T
						// The grid size comes from the num_cols and num_rows header comments. If
						// either is 1 or less, the quad loops below do not run and the element
						// ends up with no faces.
						width = (int)TruncS(_ctx.ply.getValueByComment( "num_cols" ));  // T
						hight = (int)TruncS(_ctx.ply.getValueByComment( "num_rows" ));  // T
						Array.Resize(ref i_data , width * hight);  // T
						// Records beyond width × height are ignored. Cells with no record keep the
						// 0 that `Array.Resize` fills in.
						for( var ii = 0;                // T
								ii <= _elem.count - 1 &&       // T
								ii < i_data.Length;           // T
								++ii )                      // T
						{                               // T
							// A first value of 0 marks the grid cell as empty (-1). Any other
							// value is taken as the vertex index for that cell.
							if( _elem.data[ ii ][ 0 ] == 0 )  // T
							{                           // T
								i_data[ ii ] = -1;       // T
							}                           // T
							else                        // T
							{                           // T
								i_data[ ii ] =           // T
									(int)TruncS(_elem.data[ ii ][ 0 ]);  // T
							}                           // T
						}                               // T

						cnt = width * hight;          // T
						// This reserves three slots per grid cell, which is more than the two
						// triangles per quad that can be produced. For a 3 x 2 grid that is 18
						// slots for at most 4 triangles; the array is trimmed to `j` afterwards.
						Array.Resize(ref darr , cnt * 3  );  // T
						result1 = false;                  // T
						j = 0;                          // T
						// One quad is visited for each pair of neighbouring rows and columns,
						// giving (hight-1) × (width-1) quads.
						for( r = 0;                     // T
								r <= hight - 2;             // T
								++r )                       // T
						{                               // T
							for( c = 0;                 // T
									c <= width - 2;           // T
									++c )                       // T
							{                           // T
								c0r0 =  // T
									i_data[ ((r + 0) * width + c + 0) ];  // T
								c1r0 =  // T
									i_data[ ((r + 0) * width + c + 1) ];  // T
								c0r1 =  // T
									i_data[ ((r + 1) * width + c + 0) ];  // T
								c1r1 =  // T
									i_data[ ((r + 1) * width + c + 1) ];  // T
								result1 = false;     // T

								// A quad is first split along the c0r0–c1r1 diagonal. Each
								// triangle is added only when all three of its corners hold a
								// vertex, so a quad with one empty corner still yields one
								// triangle.
								if( (c0r0 >= 0) &&  // T
									((c0r1 >= 0)) &&  // T
									((c1r1 >= 0)) )  // T
								{                   // T
									Array.Resize(ref darr[ j ] , 3);  // T
									darr[ j ][ 0 ] = c1r1;  // T
									darr[ j ][ 1 ] = c0r1;  // T
									darr[ j ][ 2 ] = c0r0;  // T
									result1 = true;  // T
									++j;            // T
								}                   // T

								if( (((c0r0 >= 0) &&  // T
									  (c1r0 >= 0)) &&  // T
									 (c1r1 >= 0))  )  // T
								{                   // T
									Array.Resize(ref darr[ j ] , 3);  // T
									darr[ j ][ 0 ] = c0r0;  // T
									darr[ j ][ 1 ] = c1r0;  // T
									darr[ j ][ 2 ] = c1r1;  // T
									result1 = true;  // T
									++j;            // T
								}                   // T
								// The other diagonal is tried only when neither triangle on the
								// first diagonal was possible. At most two triangles come from one
								// quad.
								if( result1 == false )  // T
								{                   // T
									if( ((c0r1 >= 0) &&  // T
										 (c0r0 >= 0)) &&  // T
										(c1r0 >= 0)  )  // T
									{               // T
										Array.Resize(ref darr[ j ] , 3);  // T
										darr[ j ][ 0 ] = c0r1;  // T
										darr[ j ][ 1 ] = c0r0;  // T
										darr[ j ][ 2 ] = c1r0;  // T
										result1 = true;  // T
										++j;        // T
									}               // T
									if( (((c1r0 >= 0) &&  // T
										  (c1r1 >= 0)) &&  // T
										 (c0r1 >= 0))  )  // T
									{               // T
										Array.Resize(ref darr[ j ] , 3);  // T
										darr[ j ][ 0 ] = c1r0;  // T
										darr[ j ][ 1 ] = c1r1;  // T
										darr[ j ][ 2 ] = c0r1;  // T
										result1 = true;  // T
										++j;        // T
									}               // T
								}                   // T
							}                       // T
						}                           // T

						// The array is trimmed to the triangles actually produced, and the element
						// is then rewritten as 3-index faces.
						Array.Resize(ref darr , j);
						_elem.data = darr;              // T
						_elem.count = j;                 // T

						elem.length = 3;            // T
					}                                   // T
				}                                       // T
			}                                           // T

		}                                               // T
	}
}
