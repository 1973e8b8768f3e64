/*
 * Builds Direct3D 9 meshes from buffered triangle lists, draws textured label quads and drives the
 * per-frame preparation of DEM and vector geometry for the 3D renderer. Triangles enter the shared
 * mpatchBufT buffer through addToMPatchBufT. When that buffer is flushed, saveMPatchBufT turns it
 * into a mesh with addVectMeshTileT, appends it to S63 and starts a new per-tile subset row in
 * q69. prepareVertexBuffersToDraw places the vector pass before or after the DEM pass according to
 * the transparency priority, and measures the frame time. The lock and unlock pairs map the S6d
 * and Q6y vertex buffers to a DataStream, and drawLabel pairs pdataVB_Lock with pdataVB_Unlock
 * before it draws.
 */
namespace LorlaRel.RENNORIX
{
    using System;

    using LorlaRel.RTL;
    using LorlaRel.RTL.SharpDX;

    /// <summary>
    ///   <para>
    ///     LorlaRel DK Renderer3D class to visualize 3D scenes.
    ///   </para>
    /// </summary>
    public partial class DRAROVEL_Renderer3DDirectX9 : DRAROVEL_Renderer3DDirectXAbstract
    {
        /// <summary>
        ///   To add a tile of the vector mesh.
        /// </summary>
        /// <param name="_count">
        ///   Number of tiles.
        /// </param>
        /// <param name="_mesh">
        ///   Array to store meshes.
        /// </param>
        /// <param name="_buf">
        ///   One tile of the mesh to add.
        /// </param>
        /// <param name="_tri">
        ///   Number of triangles in the tile.
        /// </param>
        protected internal int addVectMeshTileC( ref int _count, ref DRAROVEL_Object[] _mesh, ref DRAROVEL_Renderer3DColorTriangleListBuffer _buf, UInt32 _tri )
        {
            // Builds one colour-only mesh from the first _tri triangles of _buf, appends it to
            // _mesh and increments _count. It returns 0 on success, or the nonzero code from
            // buffer or mesh creation, and in that case _mesh and _count are left unchanged.
            // transp is the value that mark is compared with at the end, so optimisation runs only
            // for a tile that has a translucent triangle.
            bool transp = true ;

            int ret, i ;
            UInt32 es, j ;
            byte t ;
            bool mark ;
            T_D3DXMesh mp ;
            SharpDX.Direct3D9.VertexBuffer vertBuffer ;
            SharpDX.Direct3D9.IndexBuffer indBuffer ;

            // Buffers are sized from the number of buffered points, and a failure here returns
            // before anything is added.
            ret = createVertexBuffers( ( UInt32 )_buf.NumPoints, out vertBuffer, out indBuffer ) ;
            if( ret != 0 ) return ret ;

            // The mesh gets _tri faces and three vertices per face, because each triangle owns its
            // three vertices in TriLst; the vertex layout is position, normal and diffuse colour.
            ret = __Global.D3DXCreateMeshFVF( _tri, _tri * 3, SharpDX.Direct3D9.MeshFlags.SystemMemory, SharpDX.Direct3D9.VertexFormat.Position
                                    | SharpDX.Direct3D9.VertexFormat.Normal | SharpDX.Direct3D9.VertexFormat.Diffuse, e6J, out mp, null, vertBuffer, indBuffer ) ;
            if( ret != 0 )
            {
                // If mesh creation fails, freeMeshStore is called and the error code is returned
                // without touching _count.
                freeMeshStore() ;
                return ret ;
            }

            // Array.Resize sets the length to _count, so afterwards _mesh.Length equals _count and
            // the new mesh sits in the last slot; existing entries are kept.
            _count++ ;
            System.Array.Resize<DRAROVEL_Object>( ref _mesh, _count ) ;

            _mesh[_count - 1] = mp ;

            // es is the vertex count reported by the new mesh, and that many vertices are copied
            // from the start of TriLst.
            es = ( _mesh[_count - 1] as T_D3DXMesh ).VertexCount() ;
            System.Array.Copy( _buf.TriLst, ( _mesh[_count - 1] as T_D3DXMesh ).pVertices, ( long )( es ) );

            // Indices are sequential but swap the second and third vertex of each triangle, which
            // reverses its winding: triangle 1 gets indices 3, 5, 4.
            j = 0 ;
            for( i = 0 ; i <= ( Int32 )( _tri ) - 1 ; i++ )
            {
                ( _mesh[_count - 1] as T_D3DXMesh ).pIndices[j] = ( Int32 )( j );
                ( _mesh[_count - 1] as T_D3DXMesh ).pIndices[j + 1] = ( Int32 )( j + 2 );
                ( _mesh[_count - 1] as T_D3DXMesh ).pIndices[j + 2] = ( Int32 )( j + 1 );
                j = j + 3 ;
            }
            // Each triangle's attribute comes from the alpha byte of its first vertex colour. 255
            // gives attribute 0; anything lower gives 1 and sets mark. For a colour of 0x80FF0000
            // the alpha byte is 0x80, so that triangle gets attribute 1.
            mark = false ;
            for( i = 0 ; i <= ( Int32 )( _tri ) - 1 ; i++ )
            {
                t = ( byte )( _buf.TriLst[3 * i].Color >> 24 ) ;
                if( t == 255 )
                    ( _mesh[_count - 1] as T_D3DXMesh ).Attributes[i] = 0 ;
                else
                {
                    mark = true ;
                    ( _mesh[_count - 1] as T_D3DXMesh ).Attributes[i] = 1 ;
                }
            }
            // Optimise runs with two attribute groups only when at least one triangle got
            // attribute 1, so a fully opaque tile is not optimised.
            if( mark == transp )
                ( _mesh[_count - 1] as T_D3DXMesh ).Optimise( 2 ) ;
            // ret is 0 here, because both creation steps succeeded.
            return ret ;
        }

        /// <summary>
        ///   To add a tile of the vector mesh.
        /// </summary>
        /// <param name="_count">
        ///   Number of tiles.
        /// </param>
        /// <param name="_mesh">
        ///   Array to store meshes.
        /// </param>
        /// <param name="_buf">
        ///   One tile of the mesh to add.
        /// </param>
        /// <param name="_tri">
        ///   Number of triangles in the tile.
        /// </param>
        protected internal int addVectMeshTileT( ref int _count, ref DRAROVEL_Object[] _mesh, ref DRAROVEL_Renderer3DTextureTriangleListBuffer _buf, UInt32 _tri )
        {
            // Textured counterpart of addVectMeshTileC. _mesh and _count grow the same way and
            // errors return the same way, but the vertex layout adds one texture coordinate set,
            // and each triangle's attribute is its subset number from _buf.Subset.
            int ret, i ;
            UInt32 es, j, attCount ;
            T_D3DXMesh mp ;
            SharpDX.Direct3D9.VertexBuffer vertBuffer ;
            SharpDX.Direct3D9.IndexBuffer indBuffer ;

            ret = createVertexBuffers( (UInt32)_buf.NumPoints, out vertBuffer, out indBuffer );
            if( ret != 0 ) return ret ;

            // The mesh gets _tri faces with three vertices each, and the Texture1 flag matches the
            // Tu and Tv fields that the buffered vertices carry.
            ret = __Global.D3DXCreateMeshFVF( _tri, _tri * 3, SharpDX.Direct3D9.MeshFlags.SystemMemory, SharpDX.Direct3D9.VertexFormat.Position
                                    | SharpDX.Direct3D9.VertexFormat.Normal | SharpDX.Direct3D9.VertexFormat.Diffuse
                                    | SharpDX.Direct3D9.VertexFormat.Texture1, e6J, out mp, vertBuffer, null, indBuffer ) ;
            if( ret != 0 )
            {
                freeMeshStore() ;
                return ret ;
            }

            _count++ ;
            System.Array.Resize<DRAROVEL_Object>( ref _mesh, _count ) ;

            _mesh[_count - 1] = mp ;

            es = ( _mesh[_count - 1] as T_D3DXMesh ).VertexCount() ;
            // es vertices are copied from the start of TriLst into the mesh's VBuffer.
            System.Array.Copy( _buf.TriLst, ( _mesh[_count - 1] as T_D3DXMesh ).VBuffer, ( long )( es ) );

            // The index pattern is the same as in the colour tile: j, j + 2, j + 1 for each
            // triangle, so the winding is reversed.
            j = 0;
            for( i = 0; i <= ( Int32 )( _tri ) - 1; i++ )
            {
                ( _mesh[_count - 1] as T_D3DXMesh ).pIndices[j] = ( Int32 )( j );
                ( _mesh[_count - 1] as T_D3DXMesh ).pIndices[j + 1] = ( Int32 )( j + 2 );
                ( _mesh[_count - 1] as T_D3DXMesh ).pIndices[j + 2] = ( Int32 )( j + 1 );
                j = j + 3 ;
            }

            // attCount tracks the highest subset number seen, and the tile is always optimised
            // with attCount + 1 groups. Subsets 0, 2, 1 give attCount 2 and Optimise(3); all-zero
            // subsets give Optimise(1). A negative subset never raises attCount.
            attCount = 0 ;
            for( i = 0 ; i <= ( Int32 )( _tri ) - 1 ; i++ )
            {
                ( _mesh[_count - 1] as T_D3DXMesh ).Attributes[i] = _buf.Subset[i] ;
                if( _buf.Subset[i] > ( Int32 )( attCount ) ) attCount = ( UInt32 )( _buf.Subset[i] ) ;
            }

            ( _mesh[_count - 1] as T_D3DXMesh ).Optimise( attCount + 1 );
            return ret ;
        }

        /// <summary>
        ///   To draw a label of the vector mesh.
        /// </summary>
        /// <param name="_k">
        ///   Number of label.
        /// </param>
        protected internal void drawLabel( int _k )
        {
            // Draws label _k as a textured quad at the feature centroid, lifted to LabelZ and
            // turned against the camera spin. It returns without drawing when the label has no
            // texture, when its screen point lies outside the window plus margin and captureScreen
            // is false, or when the vertex buffer cannot be locked.
            System.Drawing.Point ext ;
            DRAROVEL_Point3D pt ;
            DRAROVEL_Point p ;
            DRAROVEL_Renderer3DVertex[] v = null ;
            SharpDX.DataStream pData = null ;

            if( X6k[_k].LabelTextureDX == null ) return ;

            // C6I is assigned before the later early returns, so it keeps this label's texture
            // even when nothing is drawn. saveMPatchBufT also reads C6I when it fills q69.
            C6I = X6k[_k].LabelTextureDX ;

            double wdth, hght, xc, yc, zc, labelZ ;
            SharpDX.Matrix matR1, matR2, matWorld, matTrans, matScale, matFinal, matView ;
            SharpDX.Viewport viewport ;
            SharpDX.Mathematics.Interop.RawVector3 pos, vSrc ;
            int mrg = oGIS.OverlappedExtentMargin ;

            // The centroid is mapped into Direct3D space with Z and M at zero, and then Y is
            // negated; the translation below uses this flipped Y.
            p = X6k[_k].Centroid ;
            pt.X = p.X ;
            pt.Y = p.Y ;
            pt.Z = 0 ;
            pt.M = 0 ;
            pt = mapToD3D( pt ) ;
            pt.Y = -pt.Y ;

            labelZ = X6k[_k].LabelZ ;
            // The culling test uses the unflipped centroid projected at LabelZ. With a margin of
            // 20 and a window 800 wide, X values from -20 through 819 pass.
            ext = mapToScreen2( p, labelZ ) ;
            if( ( ( ext.X < -mrg ) || ( ext.Y < -mrg ) ||
                  ( ext.X >= windowWidth + mrg ) ||
                  ( ext.Y >= windowHeight + mrg ) ) &&
                ( captureScreen == false ) ) return ;

            // The quad is written into the S6d vertex buffer, the same buffer that pdataVB_Unlock
            // releases below; a failed lock skips the label.
            if( pdataVB_Lock( ref pData ) != 0 ) return ;

            System.Array.Resize<DRAROVEL_Renderer3DVertex>( ref v, 4 );

            xc = 0 ;
            yc = 0 ;
            zc = 0 ;
            // wdth and hght are half the quad's size in scene units, because the quad spans 2 *
            // wdth by 2 * hght.
            wdth = ( X6k[_k].LabelSize.X ) * c6z ;
            hght = ( X6k[_k].LabelSize.Y ) * c6z ;

            pos.X = ( float )( -wdth - c6z );
            pos.Y = ( float )( -hght - c6z );
            pos.Z = 0 ;
            int type ;

            // The position flags are tested in a fixed order, so when several bits are set the
            // first match wins, with MiddleCenter tested first; no matching bit falls back to type
            // 2. The type numbers follow a 3 by 3 grid read row by row: 1 to 3 up, 4 to 6 middle
            // and 7 to 9 down, each row going left, centre, right.
            if( ( ( X6k[_k].LabelPos & DRAROVEL_LabelPosition.MiddleCenter ) != 0 ) )
                type = 5 ;
            else if( ( ( X6k[_k].LabelPos & DRAROVEL_LabelPosition.MiddleRight ) != 0 ) )
                type = 6 ;
            else if( ( ( X6k[_k].LabelPos & DRAROVEL_LabelPosition.MiddleLeft ) != 0 ) )
                type = 4 ;
            else  if( ( ( X6k[_k].LabelPos & DRAROVEL_LabelPosition.UpCenter ) != 0 ) )
                type = 2 ;
            else  if( ( ( X6k[_k].LabelPos & DRAROVEL_LabelPosition.DownCenter ) != 0 ) )
                type = 8 ;
            else  if( ( ( X6k[_k].LabelPos & DRAROVEL_LabelPosition.UpRight ) != 0 ) )
                type = 3 ;
            else  if( ( ( X6k[_k].LabelPos & DRAROVEL_LabelPosition.UpLeft ) != 0 ) )
                type = 1 ;
            else  if( ( ( X6k[_k].LabelPos & DRAROVEL_LabelPosition.DownRight ) != 0 ) )
                type = 9 ;
            else  if( ( ( X6k[_k].LabelPos & DRAROVEL_LabelPosition.DownLeft ) != 0 ) )
                type = 7 ;
            else
                type = 2 ;

            // Each case moves the quad corner relative to the anchor. X is -2 * wdth for left,
            // -wdth for centre and 0 for right; Y is -2 * hght for up, -hght for middle and 0 for
            // down. For MiddleCenter with wdth 10 and hght 4, the corner is (-10, -4), which
            // centres a 20 by 8 quad on the anchor.
            switch( type )
            {
                case 1: // lpUpLeft
                    {
                        pos.X = ( float )( -2 * wdth );
                        pos.Y = ( float )( -2 * hght );
                    }
                    break ;

                case 2: // lpUpCenter
                    {
                        pos.X = ( float )( -1 * wdth );
                        pos.Y = ( float )( -2 * hght );
                    }
                    break ;

                case 3: // lpUpRight
                    {
                        pos.X = ( float )( 0 * wdth );
                        pos.Y = ( float )( -2 * hght );
                    }
                    break ;

                case 4: // lpMiddleLeft
                    {
                        pos.X = ( float )( -2 * wdth );
                        pos.Y = ( float )( -1 * hght );
                    }
                    break ;

                case 5: // lpMiddleCenter
                    {
                        pos.X = ( float )( -1 * wdth );
                        pos.Y = ( float )( -1 * hght );
                    }
                    break ;

                case 6: // lpMiddleRight
                    {
                        pos.X = ( float )( 0 * wdth );
                        pos.Y = ( float )( -1 * hght );
                    }
                    break ;

                case 7: // lpDownLeft
                    {
                        pos.X = ( float )( -2 * wdth );
                        pos.Y = ( float )( 0 * hght );
                    }
                    break ;

                case 8: // lpDownCenter
                    {
                        pos.X = ( float )( -1 * wdth );
                        pos.Y = ( float )( 0 * hght );
                    }
                    break ;

                case 9: // lpDownRight
                    {
                        pos.X = ( float )( 0 * wdth );
                        pos.Y = ( float )( 0 * hght );
                    }
                    break ;
            }

            // The current viewport and world matrix are read so that the label can be projected,
            // and so that the world transform can be restored after drawing.
            LorlaRel.RTL.SharpDX.
			IDirect3DDevice9Extender.GetViewport( e6J, out viewport ) ;
            LorlaRel.RTL.SharpDX.
			IDirect3DDevice9Extender.GetTransform( e6J, SharpDX.Direct3D9.TransformState.World, out matWorld ) ;
            //font should be north up all the time according to a certain point
            //of view in space

            __Global.D3DXMatrixRotationX( out matR1,
			   ( float )( RTL.__Global.DegToRad( -spinX ) ) ) ;
            // The rotations undo spinX about X and spinZ about Z. The translation puts the quad
            // origin at the centroid, raised by hght above LabelZ.
            __Global.D3DXMatrixRotationZ( out matR2,
			   ( float )( RTL.__Global.DegToRad( -spinZ ) ) ) ;
            __Global.D3DXMatrixTranslation( out matTrans,
			   ( float )( pt.X ), ( float )( pt.Y ),
			   ( float )( labelZ + hght ) ) ;

            // matScale is the identity. matFinal = matScale * (matR1 * matR2 * matTrans) *
            // matWorld, so the rotations apply first, then the move to the label point, then the
            // current world transform.
            __Global.D3DXMatrixScaling( out matScale, 1.0f, 1.0f, 1.0f ) ;
            __Global.D3DXMatrixMultiply( out matView, matR1, matR2 ) ;
            __Global.D3DXMatrixMultiply( out matFinal, matView,
			    matTrans ) ;
            __Global.D3DXMatrixMultiply( out matFinal, matScale,
			    matFinal ) ;
            __Global.D3DXMatrixMultiply( out matFinal, matFinal,
			    matWorld ) ;
            //project label text point into screen coordinates
            __Global.D3DXVec3Project( out vSrc, pos, viewport,
			   W6F, h62, matFinal ) ;
            //reduce error
            vSrc.X = RTL.__Global.RoundS( vSrc.X ) ;
            // Projecting the corner, rounding it to whole pixels and unprojecting it back snaps
            // the corner onto the pixel grid. A screen X of 101.6, for example, becomes 102 before
            // it is mapped back.
            vSrc.Y = RTL.__Global.RoundS( vSrc.Y ) ;
            //get 2D in pixels
            __Global.D3DXVec3Unproject( out pos, vSrc, viewport,
			   W6F, h62, matFinal ) ;

            // The four vertices form a triangle strip. v0 is the snapped corner shifted by -c6z,
            // v1 is 2 * hght further along Y, v2 is 2 * wdth further along X, and v3 is the
            // opposite corner. Strip order 0-1-2 and 1-2-3 gives the two triangles drawn below.
            // All four are opaque white with a normal along +Y.
            v[0].P.X = ( float )( pos.X - c6z );
            v[0].P.Y = ( float )( pos.Y - c6z );
            v[0].P.Z = ( float )( zc );
            v[0].N = __Global.D3DXVECTOR3( 0.0f, 1.0f, 0.0f ) ;
            v[0].Tu = 0 ;
            v[0].Tv = 0 ;
            v[0].Color = ( UInt32 )RTL.SharpDX.__Global.D3DCOLOR_ARGB( 255, 255, 255, 255 ) ;

            v[1].P.X = v[0].P.X;
            v[1].P.Y = ( float )( v[0].P.Y + 2 * hght );
            v[1].P.Z = ( float )( zc );
            v[1].N = __Global.D3DXVECTOR3( 0.0f, 1.0f, 0.0f ) ;
            v[1].Tu =  0 ;
            // Texture coordinates stop at LabelSize / BitmapSize, so only the part of the bitmap
            // that holds the label is shown: a label 100 pixels wide in a 128 pixel bitmap gives
            // Tu 0.78125.
            v[1].Tv = ( float )( ( ( double )( X6k[_k].LabelSize.Y ) /
			 ( double )( X6k[_k].BitmapSize.Y ) ) ) ;

            v[1].Color = ( UInt32 )RTL.SharpDX.__Global.D3DCOLOR_ARGB( 255, 255, 255, 255 ) ;

            v[2].P.X = ( float )( v[0].P.X + 2 * wdth );
            v[2].P.Y = v[0].P.Y ;
            v[2].P.Z = ( float )( zc ) ;
            v[2].N = __Global.D3DXVECTOR3( 0.0f, 1.0f, 0.0f ) ;
            v[2].Tu = ( float )( ( ( double )( X6k[_k].LabelSize.X ) /
			 ( double )( X6k[_k].BitmapSize.X ) ) ) ;

            v[2].Tv = 0 ;
            v[2].Color = ( UInt32 )RTL.SharpDX.__Global.D3DCOLOR_ARGB( 255, 255, 255, 255 ) ;

            v[3].P.X = ( float )( v[0].P.X + 2 * wdth );
            v[3].P.Y = ( float )( v[0].P.Y + 2 * hght );
            v[3].P.Z = ( float )( zc ) ;
            v[3].N = __Global.D3DXVECTOR3( 0.0f, 1.0f, 0.0f ) ;
            v[3].Tu = ( float )( ( ( double )( X6k[_k].LabelSize.X ) /
			 ( double )( X6k[_k].BitmapSize.X ) ) ) ;

            v[3].Tv = ( float )( ( ( double )( X6k[_k].LabelSize.Y ) /
			 ( double )( X6k[_k].BitmapSize.Y ) ) ) ;

            v[3].Color = ( UInt32 )RTL.SharpDX.__Global.D3DCOLOR_ARGB( 255, 255, 255, 255 ) ;
            // Writes the four vertices at the start of the locked stream and unlocks S6d before
            // the draw call uses the buffer.
            pdataVB_Unlock( ref pData, ref v ) ;

            // The quad is drawn with matFinal as the world transform, two strip primitives from
            // vertex 0. matWorld is then put back so that later drawing keeps the previous
            // transform.
            e6J.SetTexture( 0, C6I ) ;
            e6J.SetTransform( SharpDX.Direct3D9.TransformState.World,
             ( SharpDX.Mathematics.Interop.RawMatrix )( matFinal ) ) ;

            LorlaRel.RTL.SharpDX.
			IDirect3DDevice9Extender.DrawPrimitive( e6J,
             SharpDX.Direct3D9.PrimitiveType.TriangleStrip, 0, 2 ) ;

            e6J.SetTransform( SharpDX.Direct3D9.TransformState.World,
             ( SharpDX.Mathematics.Interop.RawMatrix )( matWorld ) ) ;
        }

        /// <summary>
        ///   To add a triangle and it's existance info to a vector mesh tile.
        /// </summary>
        /// <param name="_ptg1">
        ///   First triangle's point.
        /// </param>
        /// <param name="_ptg2">
        ///   Second triangle's point.
        /// </param>
        /// <param name="_ptg3">
        ///   Third triangle's point.
        /// </param>
        /// <param name="_subs">
        ///   Subset and texture index.
        /// </param>
        protected internal void addToMPatchBufT( DRAROVEL_Renderer3DVertex _ptg1, DRAROVEL_Renderer3DVertex _ptg2,
                                                DRAROVEL_Renderer3DVertex _ptg3, int _subs )
        {
            // Appends one triangle of subset _subs to mpatchBufT, and grows the buffer or flushes
            // it into a mesh tile when it is full. TriLst holds three vertices per triangle, and
            // Subset holds one entry per triangle, indexed by NumObjects.
            // q69[meshMPatchTilesCounterT] must already have an entry for the subset used, because
            // that entry's Count is incremented.
            DRAROVEL_Renderer3DVertex ptg1, ptg2, ptg3 ;
            int cnt ;

            // On first use, TriLst is allocated at initVideoVBSize vertices and Subset at one slot
            // per whole triangle plus one: 3000 vertices give 1001 slots.
            if( ( mpatchBufT.TriLst == null ) || ( mpatchBufT.TriLst.Length == 0 ) )
                System.Array.Resize<DRAROVEL_Renderer3DVertex>( ref mpatchBufT.TriLst, initVideoVBSize ) ;

            if( ( mpatchBufT.Subset == null ) || ( mpatchBufT.Subset.Length == 0 ) )
                System.Array.Resize<Int32>(
                   ref mpatchBufT.Subset,
                   Convert.ToInt32( RTL.__Global.TruncS( ( mpatchBufT.TriLst.Length ) / 3 ) ) + 1 ) ;

            ptg1 = _ptg1 ;
            ptg2 = _ptg2 ;
            ptg3 = _ptg3 ;

            // Because the test is strict, a triangle is taken in place only while NumPoints is
            // below the current buffer length - 3. With a length of 3000, NumPoints must be at most 2996.
            if( ( mpatchBufT.NumPoints + 3 ) < mpatchBufT.TriLst.Length )
            {
                mpatchBufT.TriLst[mpatchBufT.NumPoints] = ptg1;
                // -= -1 adds one, so NumPoints ends three higher after the triangle and NumObjects
                // ends one higher.
                mpatchBufT.NumPoints -=-1;
                mpatchBufT.TriLst[mpatchBufT.NumPoints] = ptg2;
                mpatchBufT.NumPoints -=-1;
                mpatchBufT.TriLst[mpatchBufT.NumPoints] = ptg3;
                mpatchBufT.Subset[mpatchBufT.NumObjects] = _subs;
                q69[meshMPatchTilesCounterT][_subs].Count ++ ;
                mpatchBufT.NumPoints++;
                mpatchBufT.NumObjects++;
            }
            else
            {
                // When safeRendering is set or TriLst has reached maxVertexBufferSize, the
                // buffered triangles become a mesh tile and the buffer restarts at
                // initVideoVBSize. Otherwise TriLst grows by videoVBIncrement and Subset is
                // resized to match, and Array.Resize keeps the data already stored.
                if( safeRendering ||
                    ( mpatchBufT.TriLst.Length >= maxVertexBufferSize ) )
                {
                    // saveMPatchBufT resets NumPoints and NumObjects and starts a new q69 row
                    // holding subset 0, so the append below writes at position 0 of the fresh
                    // buffer. If the mesh cannot be built, saveMPatchBufT throws and this triangle
                    // is not added.
                    saveMPatchBufT() ;

                    System.Array.Resize<DRAROVEL_Renderer3DVertex>( ref mpatchBufT.TriLst, initVideoVBSize ) ;
                    System.Array.Resize<Int32>(
                      ref mpatchBufT.Subset,
                      Convert.ToInt32( RTL.__Global.TruncS( ( mpatchBufT.TriLst.Length ) / 3 ) ) + 1 ) ;
                }
                else
                {
                    cnt = mpatchBufT.TriLst.Length + videoVBIncrement ;

                    System.Array.Resize<DRAROVEL_Renderer3DVertex>( ref mpatchBufT.TriLst, cnt ) ;
                    System.Array.Resize<Int32>(
                      ref mpatchBufT.Subset,
                      Convert.ToInt32( RTL.__Global.TruncS( ( mpatchBufT.TriLst.Length ) / 3 ) ) + 1 ) ;
                }

                // In this path the triangle is recorded under mpatchSubsetCounter, not _subs, and
                // subsetTexMP is set to that counter.
                mpatchBufT.TriLst[mpatchBufT.NumPoints] = ptg1;
                mpatchBufT.NumPoints -= -1;
                mpatchBufT.TriLst[mpatchBufT.NumPoints] = ptg2;
                mpatchBufT.NumPoints -= -1;
                mpatchBufT.TriLst[mpatchBufT.NumPoints] = ptg3;
                mpatchBufT.Subset[mpatchBufT.NumObjects] = mpatchSubsetCounter ;
                q69[meshMPatchTilesCounterT][mpatchSubsetCounter].Count ++ ;
                mpatchBufT.NumPoints++;
                mpatchBufT.NumObjects++;
                subsetTexMP = mpatchSubsetCounter ;
            }
        }

        /// <summary>
        ///   Save a vector mesh tile to buffer.
        /// </summary>
        protected internal int saveMPatchBufT()
        {
            // Turns the buffered triangles into a textured mesh appended to S63, then empties the
            // buffer and prepares per-tile state for the next tile. It returns 0, including when
            // nothing is buffered. Failures are raised as EGIS_Exception instead of being returned
            // as a code.
            int ret ;

            if( mpatchBufT.NumObjects == 0 )
            {
                return 0 ;
            }

            // On success addVectMeshTileT increments meshMPatchTilesCounterT, so from here on
            // meshMPatchTilesCounterT - 1 is the index of the tile just added.
            ret = addVectMeshTileT( ref meshMPatchTilesCounterT, ref S63, ref mpatchBufT, Convert.ToUInt32( mpatchBufT.NumObjects ) ) ;

            if( ret != 0 )
            {
                // On failure, safeRendering is set, which makes addToMPatchBufT flush rather than
                // grow from then on, and the buffer is emptied before the exception is thrown.
                // 0x8007000E is the Windows out-of-memory HRESULT and gets its own message.
                safeRendering = true ;

                mpatchBufT.NumPoints = 0 ;
                mpatchBufT.NumObjects = 0 ;
                System.Array.Resize<DRAROVEL_Renderer3DVertex>( ref mpatchBufT.TriLst, 0 );

                if( ret == unchecked( ( int )0x8007000E ) )
                    throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_3D_FAIL ), "Out of memory", 2 ) ;
                else
                    throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_3D_FAIL ), "saveMPatchBufT", 2 ) ;
            }

            mpatchBufT.NumPoints = 0 ;
            mpatchBufT.NumObjects = 0 ;
            System.Array.Resize<DRAROVEL_Renderer3DVertex>( ref mpatchBufT.TriLst, 0 );
            // transpInfo.MPT keeps one entry per tile. The new entry is the layer Transparency,
            // read as a value out of 100 and scaled to 0..255: 50 gives 127.5, truncated to 127.
            System.Array.Resize<UInt32>( ref transpInfo.MPT, meshMPatchTilesCounterT ) ;
            transpInfo.MPT[meshMPatchTilesCounterT - 1] =
			 Convert.ToUInt32( RTL.__Global.TruncS( currentVL.Transparency / 100.0 * 255.0 ) ) ;

            // The subset counter restarts at 0 for the next tile. q69 gets a row for that tile
            // with one entry for subset 0, whose texture is the current C6I, and addToMPatchBufT
            // increments the Count entries in this row.
            mpatchSubsetCounter = -1 ;

            mpatchSubsetCounter ++ ;
            System.Array.Resize<T_texTileInfo[]>( ref q69,
			  meshMPatchTilesCounterT + 1 ) ;
            System.Array.Resize<T_texTileInfo>(
			  ref q69[meshMPatchTilesCounterT],
			  mpatchSubsetCounter + 1 ) ;

            q69[meshMPatchTilesCounterT][mpatchSubsetCounter]
               .Subset = mpatchSubsetCounter ;
            q69[meshMPatchTilesCounterT][mpatchSubsetCounter].TexDX
               = C6I ;

            addVectorTilesInfo( 10, meshMPatchTilesCounterT - 1 ) ;

            return 0 ;
        }

        /// <summary>
        ///   To release all database and application resources.
        /// </summary>
        protected internal void releaseAllInterfaces()
        {
            // Releases the held textures, then the vertex buffers and the index buffer, then the
            // device e6J, then y6u, and finally frees arBitmap_w; null fields are skipped. Each
            // field passes through an object local, because a ref parameter of type object cannot
            // take a field of another type. The field is then reassigned from temp, so it ends up
            // holding whatever the release helper leaves there.
            object temp ;

            if( C6W != null )
            {
                temp = C6W ;
                RTL.__Global.ReleaseInterface( ref temp ) ;
                C6W = ( SharpDX.Direct3D9.Texture )temp ;
            }

            if( R6E != null )
            {
                temp = R6E ;
                RTL.__Global.ReleaseInterface( ref temp ) ;
                R6E = ( SharpDX.Direct3D9.Texture )temp ;
            }

            if( L6Y != null )
            {
                temp = L6Y ;
                RTL.__Global.ReleaseInterface( ref temp ) ;
                L6Y = ( SharpDX.Direct3D9.Texture )temp ;
            }

            if( C6I != null )
            {
                temp = C6I ;
                RTL.__Global.ReleaseInterface( ref temp ) ;
                C6I = ( SharpDX.Direct3D9.Texture )temp ;
            }

            if( h6C != null )
            {
                temp = h6C ;
                RTL.__Global.ReleaseInterface( ref temp ) ;
                h6C = ( SharpDX.Direct3D9.Texture )temp ;
            }

            if( o6f != null )
            {
                temp = o6f ;
                RTL.__Global.ReleaseInterface( ref temp ) ;
                o6f = ( SharpDX.Direct3D9.Texture )temp ;
            }

            if( S6x != null )
            {
                temp = S6x ;
                RTL.__Global.ReleaseInterface( ref temp ) ;
                S6x = ( SharpDX.Direct3D9.Texture )temp ;
            }

            if( H6l != null )
            {
                temp = H6l ;
                RTL.__Global.ReleaseInterface( ref temp ) ;
                H6l = ( SharpDX.Direct3D9.Texture )temp ;
            }

            if( S6d != null )
            {
                temp = S6d ;
                RTL.__Global.ReleaseInterface( ref temp ) ;
                S6d = ( SharpDX.Direct3D9.VertexBuffer )temp ;
            }

            if( Q6y != null )
            {
                temp = Q6y ;
                RTL.__Global.ReleaseInterface( ref temp ) ;
                Q6y = ( SharpDX.Direct3D9.VertexBuffer )temp ;
            }

            if( V6G != null )
            {
                temp = V6G ;
                RTL.__Global.ReleaseInterface( ref temp ) ;
                V6G = ( SharpDX.Direct3D9.IndexBuffer )temp ;
            }

            if( e6J != null )
            {
                temp = e6J ;
                RTL.__Global.ReleaseInterface( ref temp ) ;
                e6J = ( SharpDX.Direct3D9.Device )temp ;
            }

            if( y6u != null )
            {
                temp = y6u ;
                RTL.__Global.ReleaseInterface( ref temp ) ;
                y6u = ( RTL.SharpDX.IDirect3D9 )temp ;
            }

            // arBitmap_w goes through FreeObject, not ReleaseInterface.
            if( arBitmap_w != null )
            {
                temp = arBitmap_w ;
                RTL.__Global.FreeObject( ref temp ) ;
                arBitmap_w = ( DRAROVEL_Bitmap )temp ;
            }
        }

        /// <summary>
        ///   To release DEM vertex buffer.
        /// </summary>
        /// <param name="_strm">
        ///   Data stream to write data.
        /// </param>
        /// <param name="_data">
        ///   Array from which to get data.
        /// </param>
        protected internal override int pdataVB_Unlock( ref global::SharpDX.DataStream _strm, ref DRAROVEL_Renderer3DVertex[] _data )
        {
            // Copies _data into the locked stream from offset 0, then unlocks S6d. It returns 0,
            // or -1 if Unlock throws; a null or empty _data only unlocks. Only Unlock is inside
            // the try, so an error while writing reaches the caller.
            if( ( _data != null ) && ( _data.Length > 0 ) )
            {
                _strm.Seek( 0, System.IO.SeekOrigin.Begin );
                _strm.WriteRange( _data );
            }

            try
            {
                S6d.Unlock() ;
                return 0 ;
            }
            catch( System.Exception )
            {
                return -1 ;
            }
        }

        /// <summary>
        ///   To release Vector vertex buffer.
        /// </summary>
        /// <param name="_strm">
        ///   Data stream to write data.
        /// </param>
        /// <param name="_data">
        ///   Array from which to get data.
        /// </param>
        protected internal override int cdataVB_Unlock( ref global::SharpDX.DataStream _strm, ref DRAROVEL_Renderer3DVertex[] _data )
        {
            // Works like pdataVB_Unlock, but for Q6y, the buffer that cdataVB_Lock maps.
            if( ( _data != null ) && ( _data.Length > 0 ) )
            {
                _strm.Seek( 0, System.IO.SeekOrigin.Begin );
                _strm.WriteRange( _data );
            }

            try
            {
                Q6y.Unlock() ;
                return 0 ;
            }
            catch( System.Exception )
            {
                return -1 ;
            }
        }

        /// <summary>
        ///   To lock a DEM vertex buffer.
        /// </summary>
        /// <param name="_strm">
        ///   Data stream to store data.
        /// </param>
        protected internal override int pdataVB_Lock( ref global::SharpDX.DataStream _strm )
        {
            // Locks all of S6d, since offset 0 and size 0 select the whole buffer in Direct3D 9,
            // and returns the mapped stream in _strm. Exceptions become -1, so callers test for a
            // nonzero result before writing, as drawLabel does.
            try
            {
                RTL.SharpDX.IDirect3DVertexBuffer9Extender.Lock( S6d, 0, 0, out _strm, SharpDX.Direct3D9.LockFlags.None ) ;
                return 0 ;
            }
            catch( System.Exception )
            {
                return -1 ;
            }
        }

        /// <summary>
        ///   To lock a Vector vertex buffer.
        /// </summary>
        /// <param name="_strm">
        ///   Data stream to store data.
        /// </param>
        protected internal override int cdataVB_Lock( ref global::SharpDX.DataStream _strm )
        {
            // Works like pdataVB_Lock, but for Q6y; pair it with cdataVB_Unlock.
            try
            {
                RTL.SharpDX.IDirect3DVertexBuffer9Extender.Lock( Q6y, 0, 0, out _strm, SharpDX.Direct3D9.LockFlags.None ) ;
                return 0 ;
            }
            catch( System.Exception )
            {
                return -1 ;
            }
        }

        /// <summary>
        ///   To release all used resources.
        /// </summary>
        protected internal override void doDestroy()
        {
            // The Direct3D objects are released before the base class runs its own cleanup.
            releaseAllInterfaces() ;
            base.doDestroy();
        }

        /// <summary>
        ///   All the vertices and indices are created.
        /// </summary>
        /// <remarks>
        ///   <list type="table">
        ///     <listheader>
        ///         <description>Pseudo-code:</description>
        ///     </listheader>
        ///     <item>
        ///         <description>DEM Vertex buffer is created</description>
        ///     </item>
        ///     <item>
        ///         <description>Texture is loaded</description>
        ///     </item>
        ///     <item>
        ///         <description>Indices for DEM vertex buffer</description>
        ///     </item>
        ///     <item>
        ///         <description>Vertices are converted from World geometry to View space(Eye space)</description>
        ///     </item>
        ///     <item>
        ///         <description>Vertices are converted to Screen space</description>
        ///     </item>
        ///     <item>
        ///         <description>Vector mesh for DEM contour lines is created</description>
        ///     </item>
        ///     <item>
        ///         <description>DEM buffers are filled with data</description>
        ///     </item>
        ///     <item>
        ///         <description>Renders DEM</description>
        ///     </item>
        ///     <item>
        ///         <description>Vector Vertex buffer is created</description>
        ///     </item>
        ///     <item>
        ///         <description>Vector Meshes are saved</description>
        ///     </item>
        ///     <item>
        ///         <description>Vector buffers are filled with data</description>
        ///     </item>
        ///     <item>
        ///         <description>Rendering 2D geometry scene: fonts, labels, hotspot and selected object highlight</description>
        ///     </item>
        ///     <item>
        ///         <description>Renders Vector layers</description>
        ///     </item>
        ///     <item>
        ///         <description>FPS counters</description>
        ///     </item>
        ///   </list>
        /// </remarks>
        protected internal override void prepareVertexBuffersToDraw()
        {
            // Rebuilds the DEM and vector geometry for a frame and records the frame rate in iFps.
            // It does nothing when e6J is null, when generalLock is positive, or when a call is
            // already in progress, which inPaint1 marks.
            bool rest = true ;
            int locresize ;
     
            if( e6J == null ) return ;

            // errorMsg is cleared before the lock checks, so it is reset even when the frame is
            // skipped.
            errorMsg = "" ;

            if( generalLock > 0 ) return ;

            if( inPaint1 ) return ;

            try
            {
                setDefaultZ() ;

                iFps = 0 ;

                // inPaint1 blocks re-entry, and the finally block clears it and reRenderCall even
                // when an exception escapes.
                inPaint1 = true ;

                reRenderCall = true ;
                lockReadingData = 0 ;

                // rest is true, so this test holds when noImg or noDem is false; DemCachedSize is
                // then set from enDemCachedSize.
                if( enDemCachedSize == DRAROVEL_Viewer3DDemCacheSize.Window )
                {
                    if( ( noImg != rest ) ||
                        ( noDem != rest ) )
                    {
                        DemCachedSize = enDemCachedSize ;
                    }
                }

                // wndXSize = windowWidth * dRadius * tan(cameraHalfViewAngle) / windowHeight. For
                // an 800 by 600 window, dRadius 1000 and a 45 degree half angle, tan is 1 and
                // wndXSize is about 1333.3.
                wndXSize = windowWidth
                          * dRadius
                          * Math.Tan( RTL.__Global.DegToRad( cameraHalfViewAngle ) )
                          / windowHeight ;

                // The eye is placed dRadius along Z, and DEM transparency starts each frame at
                // 255.
                basicEyeAt.Z = ( float )( dRadius ) ;
                eyeAt = basicEyeAt ;
                eyeTo = basicEyeTo ;
                demTransparency = 255 ;
                curDemTransp = 255 ;

                updateLayerExistance() ;
                setIgnoreCutValues() ;
                updateCameraParams() ;
                traceReferenceLevel( bTrace ) ;

                // The cut and ignore levels become scaled scene heights: zScaleFactor * (level -
                // zLevel) / zUnit. With zScaleFactor 2, dIgnoreAbove 500, zLevel 100 and zUnit 10,
                // sglIgnoreAbove is 80.
                sglIgnoreAbove = ( float )( zScaleFactor * ( dIgnoreAbove - zLevel ) / zUnit );
                sglIgnoreBelow = ( float )( zScaleFactor * ( dIgnoreBelow - zLevel ) / zUnit );
                sglCutBelow = ( float )( zScaleFactor * ( dCutBelow - zLevel ) / zUnit );

                // Time0 keeps the frame's start tick for the FPS figure, while timeStart is reset
                // before each stage.
                timeStart = ( long )RTL.__Global.GetTickCount() ;
                long Time0 = timeStart ;

                setD3D_Data() ;
                setInitialLevel() ;
                updateLayerExistance() ;

                setLod() ;

                // lodInd is the largest whole number for which lodInd * lodStep stays below
                // demFrameSize. 256 / 32 gives 8, and because 8 * 32 reaches 256 it drops to 7;
                // 250 / 32 gives 7, which stays.
                int lodInd = Convert.ToInt32( RTL.__Global.TruncS( 1.0 * demFrameSize / lodStep ) ) ;
                if( ( lodInd * lodStep ) >= demFrameSize ) lodInd-- ;

                // Vector layers transparency :-(; dem < vector
                if( ( ( transpPrior == DRAROVEL_Viewer3DTransparencyPriority.Auto )
                      && ( demTransparency != 255 ) )
                      || ( transpPrior == DRAROVEL_Viewer3DTransparencyPriority.Dem ) )
                {
                    // Vectors are drawn before the DEM when the priority is Dem, or when it is
                    // Auto and demTransparency, as left by the setup calls above, is not 255. A
                    // nonzero result from draw3DVector ends the method early, which also skips
                    // firstScene = false.
                    timeStart = ( long )RTL.__Global.GetTickCount() ;
                    if( draw3DVector() != 0 ) return ;
                }

                // DEM transparency :-( dem is transparent
                if( ( demTransparency != 255 ) )
                {
                    setTextureOperations() ;
                }

                lockReadingData = 1 ;

                timeStart = ( long )RTL.__Global.GetTickCount() ;

                // Rendering start

                if( firstScene )
                {
                    // On the first scene with preciseSwitch set and checkExtent true, the DEM is
                    // built twice: doRender(lodInd, false), then doRender(lodInd, true) after
                    // setEmptyWindow. Between the two passes, meshDemDetailIndex takes
                    // meshDemTilesCounter as it stands after the first pass.
                    if( preciseSwitch )
                    {
                        if( checkExtent() )
                        {
                            setEmptyWindow();
                            locresize = doRender( ( UInt32 )lodInd, false );
                        
                            meshDemDetailIndex = meshDemTilesCounter ;

                            locresize = doRender( ( UInt32 )lodInd, true );
                            demMeshExists = true ;
                        }
                        else
                        {
                            // Without a second pass, xMin1 through yMax1 are zeroed before the
                            // single doRender(lodInd, false).
                            xMin1 = 0 ;
                            xMax1 = 0 ;
                            yMin1 = 0 ;
                            yMax1 = 0 ;

                            locresize = doRender( ( UInt32 )lodInd, false );
                            meshDemDetailIndex = meshDemTilesCounter ;
                            demMeshExists = true;
                        }
                    }
                    else
                    {
                        xMin1 = 0 ;
                        xMax1 = 0 ;
                        yMin1 = 0 ;
                        yMax1 = 0 ;

                        locresize = doRender( ( UInt32 )lodInd, false );
                        meshDemDetailIndex = meshDemTilesCounter ;
                        demMeshExists = true;
                    }
                }
                else if( preciseSwitch )
                {
                    if( reRenderCall )
                    {
                        if( checkExtent() )
                        {
                            setEmptyWindow() ;
                            locresize = doRender( ( UInt32 )lodInd, false );

                            meshDemDetailIndex = meshDemTilesCounter ;

                            locresize = doRender( ( UInt32 )lodInd, true );
                            demMeshExists = true ;
                        }
                        else
                        {
                            xMin1 = 0 ;
                            xMax1 = 0 ;
                            yMin1 = 0 ;
                            yMax1 = 0 ;

                            locresize = doRender( ( UInt32 )lodInd, false );
                            meshDemDetailIndex = meshDemTilesCounter ;
                            demMeshExists = true ;
                        }
                    }
                    else
                    {
                        // For the detail-only pass, roughCoeff temporarily takes detailCoeff.
                        // detWnd is built from demFrameSize - lodStep and lodInd, the xMin..yMax
                        // extent comes from detailExtent, and doRender runs with true. roughCoeff
                        // is restored once doRender returns.
                        double tmp = roughCoeff;
                        roughCoeff = detailCoeff;

                        detWnd = RTL.__Global.Rect( 0, -1, demFrameSize - lodStep, lodInd ) ;

                        xMin = detailExtent.XMin ;
                        yMin = detailExtent.YMin ;
                        xMax = detailExtent.XMax ;
                        yMax = detailExtent.YMax ;

                        locresize = doRender( ( UInt32 )lodInd, true );
                        demMeshExists = true ;

                        roughCoeff = tmp;
                    }
                }
                else
                {
                    xMin1 = 0 ;
                    xMax1 = 0 ;
                    yMin1 = 0 ;
                    yMax1 = 0 ;

                    locresize = doRender( ( UInt32 )lodInd, false );
                    meshDemDetailIndex = meshDemTilesCounter ;
                    demMeshExists = true ;
                }

                // Rendering end

                saveWTLBufT() ;

                // DEM transparency :-((; vector < dem
                if( ( ( transpPrior == DRAROVEL_Viewer3DTransparencyPriority.Auto )
                      && ( demTransparency == 255 ) )
                      || ( transpPrior == DRAROVEL_Viewer3DTransparencyPriority.Vector ) )
                {
                    // After the DEM pass, the vector layers are drawn when the priority is Vector,
                    // or when it is Auto and demTransparency is 255, tested against its value at
                    // this point.
                    timeStart = ( long )RTL.__Global.GetTickCount() ;
                    if( draw3DVector() != 0 ) return ;
                }

                // timeStart is stamped just before timeEnd, so only Time0 measures the frame's
                // duration.
                timeStart = ( long )RTL.__Global.GetTickCount() ;

                timeEnd = ( long )RTL.__Global.GetTickCount() ;
                // iFps is 1000 divided by the milliseconds elapsed since Time0, truncated, so 40
                // ms gives 25. A difference of zero is reported as 1000 instead of dividing.
                if( timeEnd - Time0 == 0 )
                    iFps = 1000 ;
                else
                    iFps = Convert.ToInt32(
                       RTL.__Global.TruncS( 1000.0 / ( timeEnd - Time0 ) ) ) ;

            }
            finally{
              inPaint1 = false ;
              reRenderCall = false ;
            }
            // firstScene is cleared only when a pass reaches this line. Early returns inside the
            // try, and exceptions, leave it set, so the next call takes the first-scene path
            // again.
            firstScene = false ;
        }
    }
}
