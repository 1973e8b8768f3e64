/*
 * Gives SharpDX Direct3D10 meshes Direct3D 9 style accessors. Face and vertex counts are returned
 * directly. Each lock method maps one of the mesh's buffers into a DataStream and hands it back
 * through an out parameter. The lock methods return 0 on success, or -1 when an exception escapes
 * fetching or mapping the buffer, in which case the stream is null.
 */
using System ;
using SharpDX.Direct3D9;
using SharpDX.Direct3D10;

namespace LorlaRel.D3D
{
    public static class ID3DXMeshExtender
    {
        public static Int32 GetNumFaces( this SharpDX.Direct3D10.Mesh _obj)
        {
            var result = _obj.FaceCount ;
            return result;
        }

        public static Int32 GetNumVertices( this SharpDX.Direct3D10.Mesh _obj)
        {
            var result = _obj.VertexCount ;
            return result;
        }

        public static Int32 LockIndexBuffer( this SharpDX.Direct3D10.Mesh _obj,
                                             SharpDX.Direct3D9.LockFlags _opt,
                                             out SharpDX.DataStream _strm)
        {
            Int32 result = 0 ;
            _strm = null ;
            try
            {
                // Fetches the mesh's index buffer and maps it; an exception from either call is
                // caught below.
                _strm = _obj.GetIndexBuffer().Map();
            }
            catch (Exception)
            {
                result = -1 ;
            }
            return result;
        }

        public static Int32 LockVertexBuffer( this SharpDX.Direct3D10.Mesh _obj,
                                              SharpDX.Direct3D9.LockFlags _opt,
                                              out SharpDX.DataStream _strm)
        {
            Int32 result = 0 ;
            _strm = null ;
            try
            {
                // Only vertex buffer slot 0 is fetched and mapped.
                _strm = _obj.GetVertexBuffer(0).Map();
            }
            catch (Exception)
            {
                result = -1 ;
            }
            return result;
        }

        public static Int32 LockAttributeBuffer( this SharpDX.Direct3D10.Mesh _obj,
                                                 SharpDX.Direct3D9.LockFlags _opt,
                                                 out SharpDX.DataStream _strm)
        {
            Int32 result = 0 ;
            _strm = null ;
            try
            {
                // The attribute buffer is mapped the same way as the index buffer, and failures
                // are reported the same way.
                _strm = _obj.GetAttributeBuffer().Map();
            }
            catch (Exception)
            {
                result = -1 ;
            }
            return result;
        }
 }
}
