namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  ///   Direct3D 9 mesh of the 3D renderer, made by __Global.CreateMeshFVF from its face and vertex
  ///   counts, vertex format, device and buffers. Only what its maker hands it is written here; the
  ///   renderer's own accessors come with the renderer.
  /// </summary>
  internal class Direct3DMesh
  {
    internal uint FaceCount ;
    internal uint VertexCount ;
    internal global::SharpDX.Direct3D9.VertexFormat VertexFormat ;
    internal global::SharpDX.Direct3D9.Device Device ;
    internal global::SharpDX.Direct3D9.VertexBuffer VertexBuffer ;
    internal global::SharpDX.Direct3D9.VertexBuffer VertexBufferExtra ;
    internal global::SharpDX.Direct3D9.IndexBuffer IndexBuffer ;

    internal Direct3DMesh( uint _faceCount, uint _vertexCount, global::SharpDX.Direct3D9.VertexFormat _fvf,
                  global::SharpDX.Direct3D9.Device _device,
                  global::SharpDX.Direct3D9.VertexBuffer _vertexBuffer,
                  global::SharpDX.Direct3D9.VertexBuffer _vertexBufferExtra,
                  global::SharpDX.Direct3D9.IndexBuffer _indexBuffer )
    {
      FaceCount         = _faceCount ;
      VertexCount       = _vertexCount ;
      VertexFormat      = _fvf ;
      Device            = _device ;
      VertexBuffer      = _vertexBuffer ;
      VertexBufferExtra = _vertexBufferExtra ;
      IndexBuffer       = _indexBuffer ;
    }
  }
}
