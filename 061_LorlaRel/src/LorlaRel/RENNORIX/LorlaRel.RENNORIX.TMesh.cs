/*
 * Holds a triangle mesh in arrays and draws it through a Direct3D 9 device, using vertex and index
 * buffers passed in by the caller. The arrays are per-face attribute ids, three 16-bit indices per
 * face, and vertices in either a textured or a color-only layout. The constructor sizes these
 * arrays from the face count, vertex count and vertex format, but does not fill them. SortIndices
 * groups faces by attribute id and stores each id's face count in subsets, and GetSubsetStart
 * turns those counts into index offsets. DrawSubset copies the whole vertex and index arrays into
 * the buffers on every call and then issues the draw.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Forms;
using System.Data.Common;
using LorlaRel.RTL;
using LorlaRel.D3D;


using SharpDX;
using device9 = SharpDX.Direct3D9.Device;
using device11 = SharpDX.Direct3D11.Device;
using adapter11 = SharpDX.DXGI.Adapter;
using SharpDX.Direct3D9;

namespace LorlaRel.RENNORIX
{
    internal class TMesh : DRAROVEL_ObjectDisposable
    {
        /// <summary>
        /// Used by DrawSubset for stream setup, FVF, index binding and the draw call.
        /// </summary>
        internal device9 device;
        /// <summary>
        /// Vertex format flags kept as a raw uint. Only Position|Normal|Diffuse|Texture1 and
        /// Position|Normal|Diffuse are recognised; any other value leaves both vertex arrays
        /// unallocated and gives a vertex count of 0.
        /// </summary>
        internal uint format;

        /// <summary>
        /// Attribute id of each face. SortIndices uses each value as an index into subsets, so
        /// every id must lie in 0.._num-1.
        /// </summary>
        internal int[]      faces;
        /// <summary>
        /// Vertices for the format with Texture1; DrawSubset copies them into pdataVB.
        /// </summary>
        internal DRAROVEL_Renderer3DTextureVertex[]   tvertices;
        /// <summary>
        /// Vertices for the format without texture coordinates; DrawSubset copies them into
        /// cdataVB.
        /// </summary>
        internal DRAROVEL_Renderer3DColorVertex[]     cvertices;
        /// <summary>
        /// Three indices per face, with face k at positions 3k to 3k+2. SortIndices moves each
        /// triple together with its face id.
        /// </summary>
        internal ushort[]   indices;
        /// <summary>
        /// Face count per attribute id, filled by SortIndices. While it is empty, DrawSubset draws
        /// the whole mesh and ignores the requested id.
        /// </summary>
        internal uint[]     subsets;
        
        internal VertexBuffer pdataVB;
        internal VertexBuffer cdataVB;
        internal IndexBuffer  idataIB;


        /// <summary>
        /// Empties only the arrays before the base destruction; the device and the three buffers
        /// are not touched here.
        /// </summary>
        protected internal override void doDestroy()
        {
            Array.Resize(ref faces, 0);
            Array.Resize(ref indices, 0);
            Array.Resize(ref tvertices, 0);
            Array.Resize(ref cvertices, 0);
            Array.Resize(ref subsets, 0);

            base.doDestroy();
        }

        /// <summary>
        /// Locks the whole buffer (offset and size 0) and returns the stream through _strm. Returns
        /// 0 on success, or -1 if the lock throws.
        /// </summary>
        protected internal int pdataVB_Lock(ref DataStream _strm)
        {
            try
            {
                pdataVB.Lock(0, 0, out _strm, LockFlags.None);

                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        protected internal int cdataVB_Lock(ref DataStream _strm)
        {
            try
            {
                cdataVB.Lock(0, 0, out _strm, LockFlags.None);

                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Writes _data only when it is non-empty, then unlocks. DrawSubset passes null after
        /// writing the vertices itself, so here the method only unlocks. Returns 0, or -1 if the
        /// unlock throws.
        /// </summary>
        protected internal int pdataVB_Unlock(ref DataStream _strm, ref DRAROVEL_Renderer3DTextureVertex[] _data)
        {
            if ((_data != null) && (_data.Length > 0))
            {
                _strm.WriteRange(_data);
            }

            try
            {
                pdataVB.Unlock();

                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        protected internal int cdataVB_Unlock(ref DataStream _strm, ref DRAROVEL_Renderer3DColorVertex[] _data)
        {
            if ((_data != null) && (_data.Length > 0))
            {
                _strm.WriteRange(_data);
            }

            try
            {
                cdataVB.Unlock();

                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }


        /// <summary>
        ///   Construct TMesh
        /// </summary>
        public TMesh(uint  _faces,
                     uint  _vertices,
                     global::SharpDX.Direct3D9.VertexFormat _format,
                     device9 _device,
                     VertexBuffer _pvb,
                     VertexBuffer _cvb,
                     IndexBuffer _iib)
        {
            device    = _device;
            pdataVB   = _pvb;
            cdataVB   = _cvb;
            idataIB   = _iib;
            format    = (uint)_format;

            // Example: 4 faces give 4 face ids and 12 indices. Subsets starts empty, so the mesh
            // draws as one piece until SortIndices runs.
            Array.Resize(ref faces, (int)(_faces));
            Array.Resize(ref indices, (int)(3 * _faces));
            Array.Resize(ref subsets, 0);

            if (format == (uint)(VertexFormat.Position | VertexFormat.Normal | VertexFormat.Diffuse | VertexFormat.Texture1))
            {
                Array.Resize(ref tvertices, (int)(_vertices));
            }
            else
            if (format == (uint)(VertexFormat.Position | VertexFormat.Normal | VertexFormat.Diffuse))
            {
                Array.Resize(ref cvertices, (int)(_vertices));
            }
        }

        /// <summary>
        /// Get no of faces.
        /// </summary>
        /// <returns>
        ///  number of faces
        /// </returns>
        public uint GetNumFaces()
        {
            // Returns 0 after destruction has emptied the array.
            return (uint)(faces == null ? 0 : faces.Length);
        }

        /// <summary>
        /// Get no of vertices.
        /// </summary>
        /// <returns>
        ///  number of vertices
        /// </returns>
        public uint GetNumVertices()
        {
            uint ret = 0;

            // Reads the length of whichever vertex array matches format; an unrecognised format
            // gives 0.
            if (format == (uint)(VertexFormat.Position | VertexFormat.Normal | VertexFormat.Diffuse | VertexFormat.Texture1))
                ret = (uint)(tvertices == null ? 0 : tvertices.Length);
            else
            if (format == (uint)(VertexFormat.Position | VertexFormat.Normal | VertexFormat.Diffuse))
                ret = (uint)(cvertices == null ? 0 : cvertices.Length);

            return ret;
        }


        /// <summary>
        /// Reorders faces so that all id-0 faces come first, then id 1 and so on, and records the
        /// face count per id in subsets. _num is the number of ids. With _num equal to 1 the method
        /// returns at once and leaves subsets as it was.
        /// </summary>
        public void SortIndices(int _num)
        {
            TMesh mesh = this;

            int i, j;
            int NumFaces = (int)mesh.GetNumFaces();
            int ss = 0;

            if (_num == 1)
                return;

            // subset size
            Array.Resize(ref subsets, _num);
            // First pass counts faces per id; an id outside 0.._num-1 throws
            // IndexOutOfRangeException.
            for (i = 0; i < NumFaces; i++) // count subsets
            {
                subsets[faces[i]] += 1;
            }

            int LastId  = 0;

            // Example: faces {1,0,1} with _num 2 give subsets {1,2}. At i=0 the id-0 face found at
            // j=1 is swapped in, giving {0,1,1}. Id 0 is then full, and the remaining faces
            // already carry id 1.
            for (i = 0; i < NumFaces; i++) // count
            {
                // Skips ids that have no faces, so LastId is always an id that still needs slots.
                while ((LastId < _num) && (subsets[LastId] == 0))
                    LastId++;
                if (LastId == _num)
                    break;
                // The face already belongs here; ss counts it, and once ss reaches the id's count
                // the next id starts.
                if (faces[i] == LastId) // no sorting required
                {
                    ss++;
                    // goto next id
                    if ((ss == subsets[LastId]) && (ss >= 0))
                    {
                        ss = 0;
                        LastId++;
                        if (LastId == _num)
                            break;
                    };
                }
                else // search for subset
                {
                    // Otherwise, scans ahead for the next face with LastId and swaps it, together
                    // with its three indices, into slot i.
                    for (j = i; j < NumFaces; j++) // count
                    {
                        if (faces[j] == LastId) // found the right place
                        {
                            // switch faces
                            SwitchFaces(i, j);
                            // switch indices
                            SwitchIndices(i, j);
                            // goto next face
                            ss ++;
                            // goto next id
                            if ((ss == subsets[LastId]) && (ss >= 0))
                            {
                                ss = 0;
                                LastId++;
                                if (LastId == _num)
                                    break;
                            };
                            break;
                        }
                    } // j
                }
            } // i
        }

        /// <summary>
        /// Draw mesh subset.
        /// </summary>
        /// <param name="AttribId">
        /// Attribute subset to render.
        /// </param>
        public int DrawSubset(uint AttribId)
        {
            // Uploads the vertex array for the current format and the full index array, then draws
            // all faces or only subset AttribId. Every path, including the early returns after a
            // failed lock, returns 0.
            TMesh mesh = this;
            DRAROVEL_Renderer3DTextureVertex[] aLock1 = null;
            DRAROVEL_Renderer3DColorVertex[] aLock2 = null;
            DataStream vb_ptr;
            DataStream pdataVB_strm = null;
            DataStream cdataVB_strm = null;
            int result = 0;
            int n_vertices;
            int n_faces;

            n_vertices = (int)mesh.GetNumVertices();
            n_faces    = (int)mesh.GetNumFaces();

            if (format == (uint)(VertexFormat.Position | VertexFormat.Normal | VertexFormat.Diffuse | VertexFormat.Texture1))
            {
                device.SetStreamSource(0, pdataVB, 0, Marshal.SizeOf(typeof(DRAROVEL_Renderer3DTextureVertex)));
                device.SetFVF(VertexFormat.Position | VertexFormat.Normal | VertexFormat.Diffuse | VertexFormat.Texture1);

                if (mesh.pdataVB_Lock(ref pdataVB_strm) != 0)
                    return result;

                pdataVB_strm.WriteRange(tvertices);

                // aLock1 is null, so the helper writes nothing more and only unlocks.
                mesh.pdataVB_Unlock(ref pdataVB_strm, ref aLock1);
            }
            else 
            if (format == (uint)(VertexFormat.Position | VertexFormat.Normal | VertexFormat.Diffuse))
            {
                device.SetStreamSource(0, cdataVB, 0, Marshal.SizeOf(typeof(DRAROVEL_Renderer3DColorVertex)));
                device.SetFVF(VertexFormat.Position | VertexFormat.Normal | VertexFormat.Diffuse);

                if (mesh.cdataVB_Lock(ref cdataVB_strm) != 0)
                    return result;

                cdataVB_strm.WriteRange(cvertices);

                mesh.cdataVB_Unlock(ref cdataVB_strm, ref aLock2);
            }

            // lock the index buffer
            if (idataIB.Lock(0, 0, out vb_ptr, LockFlags.None) != 0)
                return result;

            // write the index data
            vb_ptr.WriteRange(indices);
            // unlock
            idataIB.Unlock();

            // Indices are rewritten on every draw, so the order left by SortIndices is what gets
            // drawn.
            device.SetIndices(idataIB);

            // Without subsets, the whole mesh is drawn as one triangle list from index 0, one
            // primitive per face.
            if ((subsets == null) || (subsets.Length == 0))
            {
                device.DrawIndexedPrimitive(PrimitiveType.TriangleList,
                                            0, 0, (int)mesh.GetNumVertices(),
                                            (int)(0),
                                            (int)mesh.GetNumFaces());
            }
            else
            {
                // Starts at the subset's first index and draws subsets[AttribId] triangles;
                // AttribId must be below subsets.Length.
                device.DrawIndexedPrimitive(PrimitiveType.TriangleList,
                                            0, 0, (int)mesh.GetNumVertices(),
                                            (int)mesh.GetSubsetStart(AttribId),
                                            (int)subsets[AttribId]);
            }

            result = 0;
            return result;
        }

        /// <summary>
        /// Swaps the ids of two faces; SortIndices pairs it with SwitchIndices so ids and triangles
        /// stay matched.
        /// </summary>
        public void SwitchFaces(int _i, int _j)
        {
            uint id = (uint)faces[_i];
            faces[_i] = faces[_j];
            faces[_j] = (int)id;
        }

        public void SwitchIndices(int _i, int _j)
        {
            ushort i;
            // Face k's indices start at 3k; for example, faces 1 and 4 swap positions 3-5 with
            // 12-14.
            uint I = (uint)(_i * 3);
            uint J = (uint)(_j * 3);

            i = indices[I];
            indices[I] = indices[J];
            indices[J] = i;
            I ++;
            J ++;
            i = indices[I];
            indices[I] = indices[J];
            indices[J] = i;
            I ++;
            J ++;
            i = indices[I];
            indices[I] = indices[J];
            indices[J] = i;
        }

        /// <summary>
        /// Sums three indices per face over all earlier subsets. For example, subsets {2,3,1} with
        /// _id 2 give (2+3)*3 = 15. Id 0 returns 0 without reading subsets.
        /// </summary>
        public uint GetSubsetStart(uint _id)
        {
            int i;
            uint I;
            int k;
            uint Result;

            if (_id == 0)
                return 0;

            I = 0;
            k = (int)(_id - 1);
            for (i = 0; i <= k; i++)
                I = I + (subsets[i] * 3);

            Result = I;
            return Result;
        }
    }
}
