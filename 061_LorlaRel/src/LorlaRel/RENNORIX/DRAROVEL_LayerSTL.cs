/*
 * Reads STL triangle meshes into a single multipatch shape and writes vector layers out as binary
 * STL. On open, setUp checks the first non-space characters with detectBinary, then runs either
 * the readAscii state machine or readBinary. If ASCII parsing fails, it clears the items and
 * retries the file as binary. Both readers share one TReadState passed by reference. Export
 * through ImportLayerEx streams each polygon or multipatch through writeShape into a temporary
 * file, patches the face count into the header, swaps the temporary file into Path while keeping a
 * backup, and reopens the layer.
 */
using System;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

#pragma warning disable 1591

namespace LorlaRel.RENNORIX
{

    /// <summary>
    /// <para>
    /// STL (standard tesselation language) file layer class, which manages STL format.
    ///</para>
    /// </summary>
    public class DRAROVEL_LayerSTL : DRAROVEL_LayerVector       
    {
		#region doc-template

		#region meta

		/// <summary>
		/// Meta object.
		/// </summary>
		public new class MetaClass : DRAROVEL_LayerVector.MetaClass
		{
			#region meta

			/// <summary>
            /// Constructor.
			/// </summary>
			protected internal MetaClass():base()
            {
            }
            public static readonly DRAROVEL_LayerSTL.MetaClass Instance = new DRAROVEL_LayerSTL.MetaClass(); //!<Instance of the object
            /// <inheritdoc/>
            public override Type   ActualType() { return typeof( DRAROVEL_LayerSTL ); }
            /// <inheritdoc/>
            public override object @new() { return new DRAROVEL_LayerSTL(); }
			#endregion meta
		}
		#endregion

		#endregion
        #region Init

        /// <summary>
        /// Public constructor.
        /// </summary>
        public DRAROVEL_LayerSTL(
		                    ): base()   {
            FSubType |= 7 ;
        }
        #endregion Init

        #region Public

        /// <summary>
        /// Set by detectBinary, and forced true when ASCII parsing falls back to binary; setUp uses
        /// it to label FFileInfo.
        /// </summary>
        internal bool FIsBinary;

        /// <inheritdoc/>
        public override void Build( String  _path,
                       DRAROVEL_Extent _extent,
                       DRAROVEL_ShapeType    _type,
                       DRAROVEL_DimensionType _dim
                       )
        {
          base.Build(_path, _extent,_type,_dim);
          // Build refuses to overwrite an existing file, so it only ever creates a new, empty file
          // at _path.
          if ( __Global.SafeFileExists(_path) == true )
	        {
		      throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEEXIST), _path, 0) ;
	        }
          // Saving an empty string list creates the file with no content at _path.
          using ( TStringList ttl = new TStringList() )          
          {
            ttl.SaveToFile( _path );
          }
        }
        /// <inheritdoc/>
        public override void ImportLayerEx( DRAROVEL_LayerVector _layer,
                              DRAROVEL_Extent _extent,
                              DRAROVEL_ShapeType _type,
                              String _scope,
                              DRAROVEL_Shape _shape,
                              String _de9im,
                              Boolean _truncated
                              )
        {
          if ( _layer == null )
            return;

          // Write access to Path is checked before any work, so a read-only target fails before a
          // temporary file is created.
          if ( __Global.CheckFileWriteAccessEx( Path, true, true, true ) == false )
            throw new EGIS_Exception(__Global._rsrc( __Global.GIS_RS_ERR_LAYERSAVERROR ), Path, 0 );

          // Counts the polygon and multipatch shapes that are kept; the busy-callback throttle
          // below uses it.
          uint file_count = 0;

          var last_uid = _layer.GetLastUid() ;
          Boolean request_terminate = false ;

          RaiseBusyPrepare( _layer, String.Format( __Global._rsrc( __Global.GIS_RS_BUSY_SAVE ), Name ) );

          try
          {
            // Absolute paths are compared case-insensitively. When the source layer reads the same
            // file as this layer, its Scope is cleared for the loop and restored in the finally
            // block.
            var reset_scope = LorlaRel.RTL.__Global.CompareText( __Global.GetPathAbsolute( "", Path ), __Global.GetPathAbsolute( "", _layer.Path ) ) == 0 ;
            // Only shapes inside the overlap of the source extent and _extent are visited.
            var ext = __Global.GisCommonExtent( _layer.Extent, _extent ) ;

            TWriteState au_stl = new TWriteState();
            try
            {
              // Output goes to a temporary name, so the existing file at Path stays intact until
              // writing has finished.
              au_stl.shape_file = new DRAROVEL_BufferedFileStream( __Global.GetTemporaryName( Path ), DRAROVEL_StreamMode.Create );
            }
            catch
            {
              throw new EGIS_Exception(
                                        __Global._rsrc( __Global.GIS_RS_ERR_FILEWRITE ),
                                        __Global.GetTemporaryName( Path ),
                                        LorlaRel.RTL.__Global.GetLastError()
                                      ) ;
            }
            // Reserves the 80-byte binary STL header. The face count that follows is written as 0
            // now and patched at offset 80 once all faces are known.
            au_stl.shape_file.WriteStringCnt("", 80);
            au_stl.num_faces = 0;
            au_stl.shape_file.WriteInteger(au_stl.num_faces);



            var scp = _layer.Scope;
            if ( reset_scope == true )
              _layer.Scope = "";


            try
            {

              foreach ( DRAROVEL_Shape shp in _layer.Loop( ext, _scope ) )
              {

                // Only polygons and multipatches have surfaces to triangulate; other shape types
                // are skipped and not counted.
                if ( (shp.ShapeType != DRAROVEL_ShapeType.Polygon) &&
                      (shp.ShapeType != DRAROVEL_ShapeType.MultiPatch) )
                  continue ;

                writeShape( ref au_stl, shp );

                // Progress is reported when file_count is 1, 101, 201 and so on. A true result
                // from RaiseBusyShake stops the export and causes the output to be discarded.
                if ( ( file_count % 100 ) == 1 )
                {
                  request_terminate = RaiseBusyShake( _layer, shp.Uid, last_uid ) ;
                  if ( request_terminate == true )
                    break ;
                }
                ++file_count ;
              }

            }
            catch
            {
              // Marking the run as terminated makes the finally block delete the partial temporary
              // file before the exception propagates.
              request_terminate = true ;
              throw ;
            }
            finally
            {
              // Overwrites the placeholder count at offset 80 with the total accumulated by
              // writeShape, even when the run is being abandoned.
              au_stl.shape_file.Position = 80;
              au_stl.shape_file.WriteInteger(au_stl.num_faces);
              _layer.Scope = scp ;
              if ( request_terminate == true )
              {
                // The stream is freed before deleting, so the temporary file is no longer held
                // open.
                LorlaRel.RTL.__Global.FreeObject( ref au_stl.shape_file );
                LorlaRel.RTL.__Global.DeleteFile( __Global.GetTemporaryName( Path ) );
              }
              else
              {
                LorlaRel.RTL.__Global.FreeObject( ref au_stl.shape_file );
                // The order matters: the old backup is removed, the current file becomes the
                // backup, and then the temporary file takes Path.
                LorlaRel.RTL.__Global.DeleteFile( __Global.GetBackupName( Path ) ) ;
                LorlaRel.RTL.__Global.RenameFile( Path, __Global.GetBackupName( Path ) ) ;
                try
                {
                  if (!LorlaRel.RTL.__Global.RenameFile(__Global.GetTemporaryName(Path), Path))
                    throw new EGIS_Exception(
                                              __Global._rsrc(__Global.GIS_RS_ERR_FILEWRITE),
                                              Path,
                                              LorlaRel.RTL.__Global.GetLastError()
                                            );
                }
                catch
                {
                  // If the temporary file cannot take Path, the backup is renamed back so the
                  // previous file is restored before rethrowing.
                  LorlaRel.RTL.__Global.RenameFile( __Global.GetBackupName( Path ), Path ) ;
                  throw ;
                }
              }
            }

            // Drops the in-memory shapes and fields and marks the layer closed, so base.Open
            // starts again from the newly written file.
            Items.Clear();
            Fields.Clear();
            FIsModified = false;
            FIsOpened = false;
            base.Open();

          }
          finally
          {
            // Runs whether or not the export succeeded, pairing the RaiseBusyPrepare call above.
            RaiseBusyRelease(_layer);
          }
        }

        /// <inheritdoc/>
        public override Boolean PreRecognize( String  _path,
                                 ref String _new_path
                               )
        {
          // No STL-specific checks are made; the base result is returned unchanged.
          var res  = base.PreRecognize(_path, ref _new_path);

          return res ;
        }

        /// <inheritdoc/>
        public override DRAROVEL_Layer.MetaClass GetMetaClass()
        {
          return DRAROVEL_LayerSTL.MetaClass.Instance ;
        }

        #endregion //Public

        #region Properties

        /// <summary>
        /// If true, STL file will be saved in the binary mode.
        /// </summary>
        public bool SaveBinary
        {
            get { return FSaveBinary; }
            set { FSaveBinary = value; }
        }
        internal bool FSaveBinary;

        #endregion //Properties

        #region Class internals

        /// <summary>
        /// Working objects shared by setUp, readAscii and readBinary. They are passed by reference,
        /// so a failed ASCII pass and the binary retry use the same context and layer.
        /// </summary>
        internal struct TReadState
        {
            public bool err;
            public TStringList lst;
            public DRAROVEL_LayerSTL layer;
            public DRAROVEL_Tokenizer tkn;
            public DRAROVEL_Shape shp;
            public Single[] sng;
            public String str;
            public DRAROVEL_Point3D pt3;
            public DRAROVEL_FileStream strm;
            public Byte[] buf;
            public UInt32 cnt;
        }
        /// <summary>
        /// num_faces totals the faces across all shapes written to shape_file; writeShape takes it
        /// by reference so the count accumulates.
        /// </summary>
        internal struct TWriteState
        {
            public Int32 num_faces;
            public DRAROVEL_BufferedStream shape_file;
        }
        #endregion //Class internals

        #region Internal

        /// <summary>
        /// Decides the format from the start of the file. Leading spaces are skipped and the next
        /// five characters are collected; only a case-insensitive match with SOLID marks the file
        /// as ASCII. For example, '  solid cube' gives 'solid' and ASCII, while any other header
        /// keeps FIsBinary true.
        /// </summary>
        internal void detectBinary()
        {
            byte bt = 0 ;
            using ( DRAROVEL_FileStream s = new DRAROVEL_FileStream( Path, 32u ) )
            {
              FIsBinary = true ;
              char znk ;
              String hdr = "" ;
              Boolean fobt = false ;
              int pc = 0 ;
              do
              {
                s.ReadByte(ref bt, 1) ;
                znk = (char)bt ;
                if (znk != ' ')
                  fobt = true ;
                if (fobt)
                {
                  hdr += new string( znk, 1 );
                  ++ pc ;
                }
                // Stops after five collected characters, the length of SOLID.
                if ( pc == 5 ) break ;
              }
              while (true) ;
              hdr = LorlaRel.RTL.__Global.Trim( hdr ) ;
              if ( LorlaRel.RTL.__Global.UpperCase(hdr) == "SOLID" )
                FIsBinary = false ;
            }
        }

        /// <inheritdoc/>
        protected internal override void
          setUp() { unchecked {

          // Fresh state for this load; layer is set so the static readers can reach Path, Name and
          // CreateShape.
          TReadState ctx = new TReadState();
          ctx.layer = this;

          base.setUp();

          // The readers produce only multipatch shapes with XYZM coordinates.
          FSupportedShapes = DRAROVEL_ShapeType.MultiPatch ;
          FSupportedDimensions = DRAROVEL_DimensionType.XYZM ;

          DefaultShapeType = DRAROVEL_ShapeType.MultiPatch ;
          DefaultDimension = DRAROVEL_DimensionType.XYZM ;

          if ( !LorlaRel.RTL.__Global.IsStringEmpty( Path ) )
          {
            RaiseBusyPrepare(this, String.Format(__Global._rsrc(__Global.GIS_RS_BUSY_READ), Name)) ;
            // Lock and Unlock bracket the read, and the finally block releases the lock and the
            // busy state even when reading throws.
            Lock() ;
            try
            {
              detectBinary();
              if (FIsBinary == false)
              {
                readAscii(ref ctx);
                // readAscii leaves err true on any unexpected line. A file that starts with solid
                // but does not parse is therefore cleared and read again as binary.
                if (ctx.err)
                {
                  Items.Clear();
                  FIsBinary = true;
                  readBinary(ref ctx);
                }
              }
              else
                readBinary(ref ctx);
            }
            finally
            {
              Unlock();
              RaiseBusyRelease(this);
            }
          }
          if (__Global.SafeFileExists(Path))
          {
            // File age is recorded only when the file exists; an empty Path still gets the format
            // description below.
            FAge = __Global.GisFileAge(Path);
          }
          FFileInfo = "Standard Tessellation Language (STL)";
          if ( FIsBinary == true )
            FFileInfo += ", binary" ;
          else
            FFileInfo += ", ASCII" ;
        }}

        /// <inheritdoc/>
        protected internal override void doDestroy() { unchecked {
          base.doDestroy();
        }}
        #endregion Internal

        #region Private

        internal static void readAscii( ref TReadState ctx )
        {
          // err stays true for every early return and is cleared only after the whole file has
          // parsed.
          ctx.err = true ;
          int state = 0 ;
          ctx.lst = new TStringList() ;
          try
          {
            ctx.lst.LoadFromFile( ctx.layer.Path ) ;
            // Nine lines is the smallest complete file: solid, facet, outer loop, three vertices,
            // endloop, endfacet and endsolid. Shorter lists return as errors.
            if ( ctx.lst.Count < 9 )
              return ;

            ctx.tkn = new DRAROVEL_Tokenizer() ;
            try
            {
              // All facets go into one multipatch shape, with one triangle part per facet.
              ctx.shp = ctx.layer.CreateShape( DRAROVEL_ShapeType.MultiPatch ) ;
              ctx.shp.Lock( DRAROVEL_Lock.Projection ) ;
              try
              {
                ( ctx.shp as DRAROVEL_ShapeMultiPatch ).HasNormals = true ;
                Array.Resize<Single>(ref ctx.sng, 3) ;
                bool finished = false ;
                for ( int i = 0; i != ctx.lst.Count; i++ )
                {
                  ctx.str = LorlaRel.RTL.__Global.Trim( ctx.lst[i] ) ;
                  if ( ctx.str == "" ) continue ;
                  ctx.tkn.Execute(ctx.str, new char[] { ' ' }) ;

                  // Line-by-line state machine. State 0 expects solid with an optional name, 1 a
                  // facet normal or endsolid, 2 outer loop, 3 to 5 one vertex each, 6 endloop or
                  // an extra vertex, and 7 endfacet, which returns to 1. Any token count other
                  // than the expected one returns with err still set.
                  switch( state )
                  {
                    case 0 :
                      if ( ctx.tkn.Result.Count > 1 )
                        ctx.layer.Name = LorlaRel.RTL.__Global.Trim( ctx.tkn.Result[1] ) ;
                      ++state ;
                    break;
                    case 1 :
                      if ( (ctx.tkn.Result.Count == 1) ||
                           (ctx.tkn.Result.Count == 2) )
                      {
                        // A one- or two-token line here must be endsolid. The break leaves only
                        // the switch, and the finished check after it ends the loop.
                        if (LorlaRel.RTL.__Global.UpperCase(ctx.tkn.Result[0]) == "ENDSOLID" )
                        {
                          finished = true ;
                          break ;
                        }
                        else
                          return ;
                      }

                      if ( ctx.tkn.Result.Count != 5 ) return;

                      // Tokens 0 and 1 are the facet and normal keywords; the three normal
                      // components follow them.
                      ctx.sng[0] = (float)LorlaRel.RTL.__Global.DotStrToFloat(ctx.tkn.Result[2]);
                      ctx.sng[1] = (float)LorlaRel.RTL.__Global.DotStrToFloat(ctx.tkn.Result[3]);
                      ctx.sng[2] = (float)LorlaRel.RTL.__Global.DotStrToFloat(ctx.tkn.Result[4]);

                      (ctx.shp as DRAROVEL_ShapeMultiPatch).Normals.Resize(
                        (ctx.shp as DRAROVEL_ShapeMultiPatch ).Normals.NumNormals + 1
                      );


                      ( ctx.shp as DRAROVEL_ShapeMultiPatch ).Normals[
                        (ctx.shp as DRAROVEL_ShapeMultiPatch ).Normals.NumNormals - 1
                      ] = __Global.GisSingleVector( ctx.sng[0], ctx.sng[1], ctx.sng[2] );

                      ++state ;
                    break ;

                    case 2 :
                      if ( ctx.tkn.Result.Count != 2 ) return;
                      // A new part holds this facet's vertices.
                      ctx.shp.AddPart() ;
                      ++state ;
                    break ;

                    case 3 :
                    case 4 :
                    case 5 :
                      if ( ctx.tkn.Result.Count != 4 ) return;
                        // Token 0 is the vertex keyword; the coordinates follow it.
                        ctx.pt3.X = LorlaRel.RTL.__Global.DotStrToFloat( ctx.tkn.Result[1] ) ;
                        ctx.pt3.Y = LorlaRel.RTL.__Global.DotStrToFloat( ctx.tkn.Result[2] ) ;
                        ctx.pt3.Z = LorlaRel.RTL.__Global.DotStrToFloat( ctx.tkn.Result[3] ) ;
                        ctx.shp.AddPoint3D( ctx.pt3 ) ;

                      ++state ;
                    break ;

                    case 6 :
                      ( ctx.shp as DRAROVEL_Shape ).SetPartType(
                                       ( ctx.shp as DRAROVEL_Shape ).GetNumParts() - 1,
                                        DRAROVEL_PartType.Triangle
                                      );

                      // A fourth vertex fans the facet. A new triangle is built from the previous
                      // part's vertex 2, the new vertex and the previous part's vertex 0, with a
                      // copy of the last normal. For vertices A, B, C, D this gives parts ABC and
                      // CDA, and the state stays at 6 for further vertices.
                      if ( ctx.tkn.Result.Count == 4 )
                      {
                        ctx.shp.AddPart() ;

                        // After AddPart, the previous part is at index GetNumParts() - 2.
                        ctx.shp.AddPoint3D( ctx.shp.GetPoint3D( ctx.shp.GetNumParts() - 2, 2 ) );

                        ctx.pt3.X = LorlaRel.RTL.__Global.DotStrToFloat( ctx.tkn.Result[1] ) ;
                        ctx.pt3.Y = LorlaRel.RTL.__Global.DotStrToFloat( ctx.tkn.Result[2] ) ;
                        ctx.pt3.Z = LorlaRel.RTL.__Global.DotStrToFloat( ctx.tkn.Result[3] ) ;
                        ctx.pt3.M = 0.0 ;
                        ctx.shp.AddPoint3D( ctx.pt3 ) ;

                        ctx.shp.AddPoint3D( ctx.shp.GetPoint3D( ctx.shp.GetNumParts() - 2, 0 ) );

                        ( ctx.shp as DRAROVEL_ShapeMultiPatch ).Normals.Resize(
                           (ctx.shp as DRAROVEL_ShapeMultiPatch).Normals.NumNormals + 1
                        );

                        ( ctx.shp as DRAROVEL_ShapeMultiPatch ).Normals[
                          (ctx.shp as DRAROVEL_ShapeMultiPatch).Normals.NumNormals - 1
                        ] = ( ctx.shp as DRAROVEL_ShapeMultiPatch ).Normals[
                              (ctx.shp as DRAROVEL_ShapeMultiPatch).Normals.NumNormals - 2
                            ] ;

                        continue ;
                      }
                      // Only a one-token endloop line may end the vertex list.
                      if ( ctx.tkn.Result.Count != 1 ) return;
                      ++state ;
                      continue ;
                    case 7 :
                      if ( ctx.tkn.Result.Count != 1 ) return;
                      state = 1;
                      continue ;
                  }
                  if ( finished ) break ;
                }
              }
              finally
              {
                ctx.shp.Unlock();
              }
            }
            finally
            {
              LorlaRel.RTL.__Global.FreeObject( ref ctx.tkn );
            }
          }
          finally
          {
            LorlaRel.RTL.__Global.FreeObject( ref ctx.lst );
          }
          // Reached only when the loop ends without an early return.
          ctx.err = false;
        }

        internal static void readBinary( ref TReadState ctx )
        {
          ctx.strm = new DRAROVEL_FileStream( ctx.layer.Path, 32u ) ;
          try
          {
            Array.Resize<Byte>( ref ctx.buf, 80) ;
            // Skips the 80-byte header; the 4-byte face count follows it.
            ctx.strm.Read( ctx.buf, 80 ) ;
            ctx.strm.ReadCardinal(ref ctx.cnt, 4) ;
            // The count is clamped to what the file can hold, 50 bytes per face after the 84-byte
            // header. For example, a 184-byte file yields at most 2 faces, and a file under 84
            // bytes yields 0.
            long max_faces = ( new System.IO.FileInfo( ctx.layer.Path ).Length - 84 ) / 50 ;
            if ( max_faces < 0 )
              max_faces = 0 ;
            if ( ctx.cnt > max_faces )
              ctx.cnt = (UInt32)max_faces ;
            Array.Resize<Byte>( ref ctx.buf, 50);
            Array.Resize<Single>( ref ctx.sng, 3 );

            ctx.shp = ctx.layer.CreateShape( DRAROVEL_ShapeType.MultiPatch ) ;
            ctx.shp.Lock( DRAROVEL_Lock.Projection ) ;
            try
            {
              ( ctx.shp as DRAROVEL_ShapeMultiPatch ).HasNormals = true ;
              ( ctx.shp as DRAROVEL_ShapeMultiPatch ).Normals.Resize( (int)ctx.cnt ) ;
              // Normals were sized to the face count above, so each face's normal is stored at
              // index j.
              for ( int j = 0; j != ctx.cnt; j++ )
              {
                ctx.strm.Read( ctx.buf, 50 );
                ctx.shp.AddPart() ;
                // Each record holds four float triples: i = 0 is the normal and 1 to 3 are the
                // triangle's vertices. The last 2 bytes of the 50 are not used.
                for ( int i = 0; i != 4; i++ )
                {
                  for ( int k = 0; k != 3; k++ )
                  {
                    // Offset i * 12 + k * 4 selects component k of triple i; BitConverter reads in
                    // the machine's byte order.
                    ctx.sng[k] = BitConverter.ToSingle( ctx.buf, i * 12 + k * 4 ) ;
                  }
                  if ( i > 0 )
                  {
                    ctx.pt3.X = ctx.sng[0] ;
                    ctx.pt3.Y = ctx.sng[1] ;
                    ctx.pt3.Z = ctx.sng[2] ;
                    ctx.pt3.M = 0.0 ;
                    ctx.shp.AddPoint3D(ctx.pt3) ;
                  }
                  else
                    ( ctx.shp as DRAROVEL_ShapeMultiPatch ).Normals[j] = __Global.GisSingleVector(
                                                       ctx.sng[0],
                                                       ctx.sng[1],
                                                       ctx.sng[2]
                                                     ) ;
                }
                ( ctx.shp as DRAROVEL_Shape ).SetPartType(
                                          ( ctx.shp as DRAROVEL_Shape ).GetNumParts() - 1,
                                           DRAROVEL_PartType.Triangle
                                         );
              }
            }
            finally
            {
              ctx.shp.Unlock();
            }
          }
          finally
          {
            LorlaRel.RTL.__Global.FreeObject( ref ctx.strm );
          }
        }

        /// <summary>
        /// Triangulates one shape with DRAROVEL_MultiPatchBuilder and appends each face as a
        /// 50-byte binary STL record: the normal, three vertices and two zero bytes.
        /// </summary>
        internal static void writeShape( ref TWriteState ctx, DRAROVEL_Shape shp )
        {
          DRAROVEL_MultiPatchBuilder mesh ;
          int f1, f2, f3 ;
          DRAROVEL_SingleVector normal, v1, v2, v3 ;
          f1 = 0 ;
          f2 = 0 ;
          f3 = 0 ;
          normal =  default( DRAROVEL_SingleVector ) ;
          v1 =  default( DRAROVEL_SingleVector ) ;
          v2 =  default( DRAROVEL_SingleVector ) ;
          v3 =  default( DRAROVEL_SingleVector ) ;

          mesh = new DRAROVEL_MultiPatchBuilder();
          try
          {
            mesh.BuildMesh( shp ) ;
            // This running total is what ImportLayerEx patches into the header.
            ctx.num_faces = ctx.num_faces + mesh.FacesCount;
            for ( int i = 0; i <= mesh.FacesCount - 1; i++ )
            {
              mesh.GetFaceNormal( i, ref normal);
              ctx.shape_file.WriteSingle((float)normal.X);
              ctx.shape_file.WriteSingle((float)normal.Y);
              ctx.shape_file.WriteSingle((float)normal.Z);
              mesh.GetFace( i, ref f1, ref f2, ref f3 );
              // Face indices are used minus one, so they are 1-based. Vertices are written in
              // reverse order: f3, f2, f1.
              mesh.GetVertex( f3 - 1, ref v1 );
              mesh.GetVertex( f2 - 1, ref v2 );
              mesh.GetVertex( f1 - 1, ref v3 );
              ctx.shape_file.WriteSingle((float)v1.X);
              ctx.shape_file.WriteSingle((float)v1.Y);
              ctx.shape_file.WriteSingle((float)v1.Z);
              ctx.shape_file.WriteSingle((float)v2.X);
              ctx.shape_file.WriteSingle((float)v2.Y);
              ctx.shape_file.WriteSingle((float)v2.Z);
              ctx.shape_file.WriteSingle((float)v3.X);
              ctx.shape_file.WriteSingle((float)v3.Y);
              ctx.shape_file.WriteSingle((float)v3.Z);
              // Two zero bytes fill the attribute field, completing the 50 bytes per face.
              ctx.shape_file.WriteByte(0);
              ctx.shape_file.WriteByte(0);
            }
          }
          finally
          {
            LorlaRel.RTL.__Global.FreeObject( ref mesh );
          }
        }
        #endregion //Private
    }
}

#pragma warning restore 1591
