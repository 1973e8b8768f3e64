/*
 * Holds the Direct3D 9 geometry of one mesh and the textures made from bitmaps. __VertexBuffer
 * keeps CPU-side vertex, triangle-index and per-triangle attribute arrays, groups triangles by
 * attribute with SetAttribute, and in Draw copies the arrays into its device buffers before
 * issuing indexed triangle-list draws. Each draw covers either every triangle or one attribute's
 * contiguous range. The vertex format given to the constructor decides which vertex array and
 * which device vertex buffer are used. __TextureManager keys each texture by the string of its
 * bitmap's hash code in a sorted list whose entries are __TextureObject wrappers, which release
 * their texture when destroyed.
 */
namespace Internal {
using System ;

using LorlaRel.RENNORIX ;

#pragma warning disable 1591
/// <summary>
/// Triangle t uses the three vertex indices at indices[3t..3t+2] and carries the attribute id
/// Rr3DObjectIndices[t]; reordering moves both together so they stay paired.
/// </summary>
internal class __VertexBuffer
    : LorlaRel.RTL.DRAROVEL_ObjectDisposable
{
    internal SharpDX.Direct3D9.Device   _device ;
    /// <summary>
    /// Vertex format from the constructor as a raw flag value; the switches handle only
    /// position|normal|diffuse|texture1 and position|normal|diffuse, and any other value leaves
    /// both vertex arrays unallocated, so GetNoOfVertices returns 0.
    /// </summary>
    internal uint                      _fvf;
    /// <summary>
    /// Three vertex indices per triangle, written as int values into _irIndices by Draw.
    /// </summary>
    internal int[] indices;

    /// <summary>
    /// Vertices for the textured format; Draw uploads them into _iridescence1.
    /// </summary>
    internal LorlaRel.RENNORIX.DRAROVEL_Renderer3DVertex[] Rr3DObjectVertices ;
    /// <summary>
    /// Vertices for the untextured format; Draw uploads them into _iridescence2.
    /// </summary>
    internal LorlaRel.RENNORIX.DRAROVEL_Renderer3DVertex[] Rr3DObjectTVertices ;

    /// <summary>
    /// One attribute id per triangle; its length is the triangle count that GetNoOfTriangles
    /// reports.
    /// </summary>
    internal int[] Rr3DObjectIndices ;
    /// <summary>
    /// Number of triangles per attribute id, filled by SetAttribute; while it is empty, Draw
    /// renders every triangle whatever attribute is asked for.
    /// </summary>
    internal uint[] Rr3DObjectAttributes ;

    internal SharpDX.Direct3D9.VertexBuffer _iridescence1;
    internal SharpDX.Direct3D9.VertexBuffer _iridescence2;
    internal SharpDX.Direct3D9.IndexBuffer _irIndices;
    /// <summary>
    /// While false, the next Draw copies the vertex and index arrays into the device buffers; Draw
    /// sets it true after drawing attribute 0 or a mesh without attributes, and Invalidate clears
    /// it.
    /// </summary>
    internal bool _iridescenceDirty;

    /// <inheritdoc/>
    protected internal override void doDestroy()
    {
        // Empties the CPU-side arrays so the triangle and vertex counts read 0 afterwards.
        System.Array.Resize<int>( ref Rr3DObjectIndices, 0 ) ;
        System.Array.Resize<int>( ref indices, 0 ) ;

        System.Array.Resize<DRAROVEL_Renderer3DVertex>(
            ref Rr3DObjectVertices, 0
        ) ;

        System.Array.Resize<DRAROVEL_Renderer3DVertex>(
            ref Rr3DObjectTVertices, 0
        ) ;

        System.Array.Resize<uint>(
            ref Rr3DObjectAttributes , 0
        ) ;

        // The device buffers came in through the constructor; this method only drops the
        // references.
        _iridescence2 = null;
        _irIndices = null;

        base.doDestroy();
    }

///
/// This function locks a vertex buffer.
/// @return 0 or error code
    protected internal int LockVertexBuffer(
        ref SharpDX.DataStream _DS
    )
    {
        // Offset 0 and size 0 lock the whole buffer in Direct3D 9; the extender's own return value
        // is not checked, so only an exception is reported, as -1.
        try
        {
            LorlaRel.RTL.SharpDX.IDirect3DVertexBuffer9Extender.Lock(
                _iridescence1, 0, 0, out _DS, SharpDX.Direct3D9.LockFlags.None
            ) ;

            return 0 ;
        }
        catch( Exception )
        {
            return -1 ;
        }
    }

///
/// This function locks the second vertex buffer.
/// @return 0 or error code
    protected internal int LockVertexBufferD(
        ref SharpDX.DataStream _DS
    )
    {
        // Same as LockVertexBuffer but on _iridescence2, the buffer used by the untextured format.
        try
        {
            LorlaRel.RTL.SharpDX.IDirect3DVertexBuffer9Extender.Lock(
                _iridescence2, 0, 0, out _DS, SharpDX.Direct3D9.LockFlags.None
            ) ;

            return 0 ;
        }
        catch( Exception )
        {
            return -1 ;
        }
    }

///
/// This function writes the vertices passed and unlocks a vertex buffer.
/// @return 0 or error code
    protected internal int UnLockVertexBuffer(
        ref SharpDX.DataStream _DS,
        ref DRAROVEL_Renderer3DVertex[] _vertices
    )
    {
        // Vertices are written at the stream's current position, so a caller that already wrote
        // through _DS passes null or an empty array, as Draw does, to only unlock.
        if( _vertices != null && _vertices.Length > 0 )
        {
            _DS.WriteRange<LorlaRel.RENNORIX.DRAROVEL_Renderer3DVertex>( _vertices ) ;
        }

        try
        {
            _iridescence1.Unlock() ;

            return 0 ;
        }
        catch( Exception )
        {
            return -1 ;
        }
    }

///
/// This function writes the vertices passed and unlocks the second
/// vertex buffer.
/// @return 0 or error code
    protected internal int UnLockVertexBufferD(
        ref SharpDX.DataStream _DS,
        ref DRAROVEL_Renderer3DVertex[] _vertices
    )
    {
        // Same write-then-unlock as UnLockVertexBuffer, applied to _iridescence2.
        if( _vertices != null && _vertices.Length > 0 )
        {
            _DS.WriteRange<LorlaRel.RENNORIX.DRAROVEL_Renderer3DVertex>( _vertices ) ;
        }

        try
        {
            _iridescence2.Unlock() ;

            return 0 ;
        }
        catch( Exception )
        {
            return -1 ;
        }
    }

    /// <summary>
    /// Draw writes the whole arrays into the given buffers, so these need room for _numOfVertices
    /// vertices of the chosen format and 3 * _numOfTriangles int indices.
    /// </summary>
    public __VertexBuffer(
        uint                  _numOfTriangles,
        uint                  _numOfVertices,
        SharpDX.Direct3D9.VertexFormat _vertexFormat,
        SharpDX.Direct3D9.Device  _d,
        SharpDX.Direct3D9.VertexBuffer _vertexBuffer1,
        SharpDX.Direct3D9.VertexBuffer _vertexBuffer2,
        SharpDX.Direct3D9.IndexBuffer  _indexBuffer
    )
    {
        _device = _d ;
        _iridescence1  = _vertexBuffer1;
        _iridescence2  = _vertexBuffer2;
        _irIndices     = _indexBuffer;

        _fvf = (uint)_vertexFormat;

    // One attribute slot and three vertex indices per triangle, for example 4 triangles give 4 and
    // 12 entries, all starting at 0.
    System.Array.Resize<int>( ref Rr3DObjectIndices,  (int)_numOfTriangles ) ;
    System.Array.Resize<int>( ref indices,  (int)(3 * _numOfTriangles) ) ;

    // No attributes until SetAttribute runs, so a fresh buffer draws all its triangles.
    System.Array.Resize<uint>(
      ref Rr3DObjectAttributes , 0
    ) ;

    // Only the array matching the format gets _numOfVertices entries; the other stays null.
    switch( _fvf )
    {
      case (uint)( SharpDX.Direct3D9.VertexFormat.Position |
                   SharpDX.Direct3D9.VertexFormat.Normal   |
                   SharpDX.Direct3D9.VertexFormat.Diffuse  |
                   SharpDX.Direct3D9.VertexFormat.Texture1 ) :
           System.Array.Resize<DRAROVEL_Renderer3DVertex>( ref Rr3DObjectVertices, (int)_numOfVertices ) ;
      break ;
      case (uint)( SharpDX.Direct3D9.VertexFormat.Position |
                   SharpDX.Direct3D9.VertexFormat.Normal   |
                   SharpDX.Direct3D9.VertexFormat.Diffuse ) :
          System.Array.Resize<DRAROVEL_Renderer3DVertex>( ref Rr3DObjectTVertices, (int)_numOfVertices ) ;
      break ;

    }
  }

///
/// Gets the number of triangles
	public uint GetNoOfTriangles()
  {
	  uint nTriangles;

    // Counts triangles through the per-triangle attribute array, so the result is 0 once doDestroy
    // has emptied it.
    nTriangles = (uint)( Rr3DObjectIndices != null ? Rr3DObjectIndices.Length : 0 );

    return nTriangles ;
  }

///
/// Gets the number of vertices
	public uint GetNoOfVertices()
  {
    uint nVertices = 0;

    // Reads the vertex array belonging to the format, matching the constructor's choice.
    switch( _fvf )
    {
      case (uint)( SharpDX.Direct3D9.VertexFormat.Position |
                   SharpDX.Direct3D9.VertexFormat.Normal   |
                   SharpDX.Direct3D9.VertexFormat.Diffuse  |
                   SharpDX.Direct3D9.VertexFormat.Texture1 ) :
              nVertices = (uint)( Rr3DObjectVertices != null ? Rr3DObjectVertices.Length : 0 );
              break;

      case (uint)( SharpDX.Direct3D9.VertexFormat.Position |
                   SharpDX.Direct3D9.VertexFormat.Normal   |
                   SharpDX.Direct3D9.VertexFormat.Diffuse ) :
              nVertices = (uint)( Rr3DObjectTVertices != null ? Rr3DObjectTVertices.Length : 0 );
              break;

    }

    return nVertices ;
  }

///
/// Sets attributes to all triangles of the buffer and groups
/// the triangles by attribute
	public void SetAttribute(
      uint _attr
  )
  {
		// A single attribute needs no grouping, and leaving the counts empty makes Draw render the
		// whole mesh.
		if( _attr == 1 )
      return;

    // One counter per attribute id; every triangle's id must be below _attr, or the counting loop
    // throws IndexOutOfRangeException.
    System.Array.Resize<uint>(
      ref Rr3DObjectAttributes , (int)_attr
    ) ;

    var numOfIndices   = (int)GetNoOfTriangles();
    var nOfAttributes  = _attr;

    for( int i = 0; i < numOfIndices; i++ )
    {
      Rr3DObjectAttributes[Rr3DObjectIndices[i]]++ ;
    }

		// More than two attributes use the general grouping; the branch below handles exactly two.
		if( nOfAttributes > 2 )
			ReorderByAttribute( nOfAttributes );
    else
    {
      // If either attribute has no triangles, the triangles are already grouped.
      if( Rr3DObjectAttributes[0] == 0 || Rr3DObjectAttributes[1] == 0 )
        return;

      uint at    = 0 ;
			int  sCnt  = 0 ;

			// The search for misplaced attribute-0 triangles starts past the first count0 slots,
			// because those slots are the region that must end up holding attribute 0.
			int number = (int)Rr3DObjectAttributes[at];

      int numOfIndicesCnt = (int)Rr3DObjectAttributes[0] - 1 ;

      // Example: ids [1,0,1,0] give counts [2,2]; at i=0 the search from 2 finds 0 at slot 3, the
      // swap gives [0,0,1,1], number becomes 4 and the loop ends.
      for( int i = 0; i <= numOfIndicesCnt ; i++ )
      {
        if( Rr3DObjectIndices[i] == at )
        {
          sCnt += 1 ;
        }
        else
        {
          var numberCnt = numOfIndices -1 ;
          // The search resumes after the last swap partner, since zeros before it in the tail were
          // already moved forward.
          for( int j = number; j <= numberCnt ; j++ )
          {
            if( Rr3DObjectIndices[j] == at )
            {
              // The attribute id and the vertex indices move together so each triangle keeps its
              // own geometry.
              SwapIndices( i, j ) ;
              SwapVertices( (uint)i, (uint)j ) ;
              sCnt += 1 ;
              number = j + 1 ;
              break ;
            }
          }
        }

        // Once the search has reached the end of the array, no attribute-0 triangle is left
        // outside the front region.
        if( number == numOfIndices )
          break ;
      }

      return ;

    }
  }

///
/// Uploads the buffers if needed and draws all triangles or those
/// of a single attribute
/// @return 0
  public unsafe int Draw(
      uint _attr
  )
  {
    // noVertices stays null so the unlock helpers write nothing more after the whole array was
    // written directly.
    DRAROVEL_Renderer3DVertex[] noVertices = null ;
    SharpDX.DataStream dsIndices ;
    SharpDX.DataStream dsTVertices = null ;
    SharpDX.DataStream dsVertices = null ;
    int res = 0 ;

    // The format picks both the device buffer bound to stream 0 and the array uploaded; the stride
    // is sizeof the vertex struct, which needs the unsafe context.
    switch( _fvf )
    {
      case (uint)( SharpDX.Direct3D9.VertexFormat.Position |
                   SharpDX.Direct3D9.VertexFormat.Normal   |
                   SharpDX.Direct3D9.VertexFormat.Diffuse  |
                   SharpDX.Direct3D9.VertexFormat.Texture1 ) :
              _device.SetStreamSource(
                0, _iridescence1, 0, sizeof( DRAROVEL_Renderer3DVertex )
              ) ;
              LorlaRel.RTL.SharpDX.IDirect3DDevice9Extender.SetFVF(
                _device,
                SharpDX.Direct3D9.VertexFormat.Position |
                SharpDX.Direct3D9.VertexFormat.Normal   |
                SharpDX.Direct3D9.VertexFormat.Diffuse  |
                SharpDX.Direct3D9.VertexFormat.Texture1
              ) ;
              if( !_iridescenceDirty )
              {
                // A failed lock returns 0 without drawing, so the result does not tell it apart
                // from success.
                if( LockVertexBuffer( ref dsVertices ) != 0 )
                  return res ;
                dsVertices.WriteRange<DRAROVEL_Renderer3DVertex>( Rr3DObjectVertices ) ;
                UnLockVertexBuffer( ref dsVertices, ref noVertices ) ;
              }
              break;

      case (uint)( SharpDX.Direct3D9.VertexFormat.Position |
                   SharpDX.Direct3D9.VertexFormat.Normal   |
                   SharpDX.Direct3D9.VertexFormat.Diffuse ) :
              _device.SetStreamSource(
                0, _iridescence2, 0, sizeof( DRAROVEL_Renderer3DVertex )
              ) ;
              LorlaRel.RTL.SharpDX.IDirect3DDevice9Extender.SetFVF(
                _device,
                SharpDX.Direct3D9.VertexFormat.Position |
                SharpDX.Direct3D9.VertexFormat.Normal   |
                SharpDX.Direct3D9.VertexFormat.Diffuse
              ) ;
              if( !_iridescenceDirty )
              {
                if( LockVertexBufferD( ref dsTVertices ) != 0 )
                  return res ;
                dsTVertices.WriteRange<DRAROVEL_Renderer3DVertex>( Rr3DObjectTVertices ) ;
                UnLockVertexBufferD( ref dsTVertices, ref noVertices ) ;
              }
              break;

    }

    // Indices are uploaded under the same flag as the vertices, so both arrays reach the device
    // together.
    if( !_iridescenceDirty )
    {
      // Unlike the vertex path, the extender's result is checked here, and any nonzero value skips
      // the draw.
      if( LorlaRel.RTL.SharpDX.IDirect3DIndexBuffer9Extender.Lock(
            _irIndices, 0, 0, out dsIndices, SharpDX.Direct3D9.LockFlags.None
          ) != 0
        )
        return res ;

      dsIndices.WriteRange<int>( indices ) ;
      _irIndices.Unlock() ;
    }

    LorlaRel.RTL.SharpDX.IDirect3DDevice9Extender.SetIndices( _device, _irIndices ) ;

    // Counts stay empty when SetAttribute never ran with more than one attribute.
    bool noAttributes = Rr3DObjectAttributes == null || Rr3DObjectAttributes.Length == 0 ;

    // Both calls use base vertex 0 and min index 0 over the whole vertex array; with attributes,
    // startIndex is the index count of all lower attributes and primitiveCount is this attribute's
    // triangle count, which needs the triangles grouped by SetAttribute and _attr below the
    // attribute count.
    if( noAttributes )
      _device.DrawIndexedPrimitive(
        SharpDX.Direct3D9.PrimitiveType.TriangleList, 0, 0,
        (int)GetNoOfVertices(), 0, (int)GetNoOfTriangles()
      ) ;
    else
      _device.DrawIndexedPrimitive(
        SharpDX.Direct3D9.PrimitiveType.TriangleList, 0, 0,
        (int)GetNoOfVertices(), (int)GetAttributeOffset( _attr ),
        (int)Rr3DObjectAttributes[(int)_attr]
      ) ;

    res = 0 ;

    // Marking the buffers uploaded after attribute 0 lets a pass drawing 0, 1, 2 in order upload
    // once; drawing a higher attribute first uploads again when 0 follows.
    if( _attr == 0 || noAttributes )
      _iridescenceDirty = true ;

    return res ;
  }

///
/// Forces the buffers to be uploaded again on the next draw
  public void Invalidate()
  {
    // Call after changing vertices, indices or attributes so the next Draw copies them again.
    _iridescenceDirty = false ;
  }

  /// <summary>
  /// Swaps the attribute ids of triangles a and b.
  /// </summary>
  internal void SwapIndices(
      int a, int b
  )
  {
      uint tmpIdx;
      int a_ = a;
      int b_ = b;

      tmpIdx          = (uint)Rr3DObjectIndices[a_];
      Rr3DObjectIndices[a_]     = Rr3DObjectIndices[b_];
      Rr3DObjectIndices[b_]     = (int)tmpIdx;
  }

  /// <summary>
  /// Swaps the three vertex indices of triangles a and b, for example a=1 and b=3 exchange
  /// indices[3..5] with indices[9..11].
  /// </summary>
  internal void SwapVertices(
			uint a, uint b
  )
  {
	  uint tmpIdx ;

      int a_ = (int)( a * 3 + 0 );
      int b_ = (int)( b * 3 + 0 );

      tmpIdx          = (uint)indices[a_];
      indices[a_] = indices[b_];
      indices[b_] = (int)tmpIdx;
      a_++;
      b_++;

      tmpIdx          = (uint)indices[a_];
      indices[a_] = indices[b_];
      indices[b_] = (int)tmpIdx;
			a_++ ;
      b_++;

      tmpIdx        = (uint)indices[a_];
      indices[a_] = indices[b_];
      indices[b_] = (int)tmpIdx;
  }

  /// <summary>
  /// Groups triangles by ascending attribute id in place: at is the attribute being placed and sCnt
  /// how many of it already sit in front, and each slot either already holds at or is swapped with
  /// the next triangle of at found later.
  /// </summary>
  internal void ReorderByAttribute(
    uint _attr
  )
  {
    // Example: ids [2,0,1,0] with counts [2,1,1] become [0,2,1,0] and then [0,0,1,2]; slots 2 and
    // 3 already hold 1 and 2, and at reaching 3 ends the loop.
    uint at           = 0 ;
    int sCnt          = 0 ;
    var numOfIndices  = GetNoOfTriangles() ;

    var numOfIndicesCnt = (int)numOfIndices - 1;

    for( int i = 0; i <= numOfIndicesCnt; i++ )
    {
      // Skips attribute ids with no triangles; running past the last id ends the pass.
      while( at < _attr && Rr3DObjectAttributes[at] == 0 )
        at += 1 ;
      if( at == _attr )
        break ;
      if( Rr3DObjectIndices[i] == at )
      {
        sCnt += 1 ;
        // This attribute's quota is full, so the following slots belong to the next id.
        if( (uint)sCnt == Rr3DObjectAttributes[at] )
        {
          sCnt = 0 ;
          at += 1 ;
          if( at == _attr )
            break ;
        }
      }
      else
      {
        var numOfIndicesForLoop = (int)numOfIndices - 1;
        // Everything before slot i is final, so the first match from i on is the nearest triangle
        // still to place.
        for( int j = i; j <= numOfIndicesForLoop; j++ )
        {
          if( Rr3DObjectIndices[j] == at )
          {
            SwapIndices( i, j ) ;
            SwapVertices( (uint)i, (uint)j );
            sCnt += 1 ;
            if( (uint)sCnt == Rr3DObjectAttributes[at] )
            {
              sCnt = 0 ;
              at += 1 ;
              if( at == _attr )
                break ;
            }
            break ;
          }
        }
      }
    }
  }

  /// <summary>
  /// Sums three indices per triangle over all lower attributes; with counts [2,1,1], attribute 2
  /// starts at (2+1)*3 = 9.
  /// </summary>
  internal uint GetAttributeOffset(
    uint _attr
  )
  {
    uint offset = 0 ;

    if( _attr == 0 )
      return offset ;

    for( int i = 0; i <= (int)( _attr - 1 ); i++ )
    {
      offset += Rr3DObjectAttributes[i] * 3 ;
    }

    return offset ;
  }
}
#pragma warning restore 1591


#pragma warning disable 1591
internal class __TextureManager
    : LorlaRel.RENNORIX.DRAROVEL_BaseObjectDisposable
{

  /// <summary>
  /// Kept sorted so Find can locate a key; each entry's object is a __TextureObject that this
  /// manager frees.
  /// </summary>
  private LorlaRel.RTL.TStringList _textures ;

  /// <inheritdoc/>
  protected internal override void doDestroy()
  {
    // Textures are freed before the list that holds them.
    __ReleaseTextures() ;

    object obj =  (object)_textures;
    LorlaRel.RTL.__Global.FreeObject(ref obj);
    _textures = (LorlaRel.RTL.TStringList)obj;

    base.doDestroy();
  }

  ///<summary>
  ///  Constructor
  /// </summary>
  public __TextureManager()
  {
    _textures = new LorlaRel.RTL.TStringList();
    _textures.Sorted = true;
  }

///
/// This function creates textures, references to textures are kept
/// by their hash
/// @param _d is a pointer to a graphics device
/// @return returns a hashcode of a texture
  public string AddDBitmapTexture(
    SharpDX.Direct3D9.Device _d,
    DRAROVEL_Bitmap _bmp
  )
  {
    // An empty string is returned for a null bitmap or when no texture was created.
    string res = "" ;
    int idx = 0 ;

    if( _bmp == null )
      return res ;

    DRAROVEL_Bitmap b = _bmp ;
    // The key is the decimal string of the bitmap's GetHashCode, so a later call whose bitmap has
    // the same hash code finds the entry instead of creating another texture.
    string hash = ( b.GetHashCode() ).ToString();

    if( _textures.Find( hash, ref idx ) )
    {
      res = hash ;
    }
    else
    {
      SharpDX.Direct3D9.Texture texture;
      texture = LorlaRel.RENNORIX.__Global.Dq9( _d, b );
      if( texture != null )
        res = hash;
      else
        res = "" ;

      // The entry is added whether or not a texture came back.
      __TextureObject textureObj ;
      textureObj = new __TextureObject();
      textureObj._texture = texture;
      _textures.AddObject(
       hash, textureObj
     );
    }

    return res ;
  }

  ///<summary>
  ///  Gets a texture based on the hash
  /// </summary>
  public SharpDX.Direct3D9.Texture GetTextureFromHash(
    string _hash
  )
  {
    int idx = 0 ;
    __TextureObject texObject;
    SharpDX.Direct3D9.Texture texture = null;

    // Keys are never empty, so the empty string from a failed add always gives null here.
    if( _textures.Find( _hash, ref idx ) )
    {
      texObject = _textures.get_Objects( idx ) as __TextureObject;
      texture = texObject._texture;
    }

    return texture;
  }

  ///<summary>
  ///  Release all textures
  /// </summary>
  public void __ReleaseTextures()
  {
    int i ;
    // Each wrapper is freed through FreeObject, then the list is emptied so no key refers to a
    // freed entry.
    for( i = 0; i <= _textures.Count - 1; i++ )
    {
      var  textureObj
          = ( _textures.get_Objects( i ) as __TextureObject ) ;
      object obj = (object)textureObj;
      LorlaRel.RTL.__Global.FreeObject(
          ref obj
      );
      textureObj = (__TextureObject)obj;
    }

    _textures.Clear();
  }
}
#pragma warning restore 1591

#pragma warning disable 1591
 /// <summary>
 /// Holds one texture for the manager's list; destroying it releases the texture interface.
 /// </summary>
 internal class __TextureObject
    : LorlaRel.RENNORIX.DRAROVEL_BaseObjectDisposable
{
  internal SharpDX.Direct3D9.Texture _texture;

  /// <inheritdoc/>
  protected internal override void doDestroy()
  {
    // The result is written back so the field holds whatever reference ReleaseInterface leaves.
    object obj = (object)_texture;
    LorlaRel.RTL.__Global.ReleaseInterface(
      ref obj
    );
    _texture = (SharpDX.Direct3D9.Texture)obj;

    base.doDestroy();
  }
}
#pragma warning restore 1591

}
