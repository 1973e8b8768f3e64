/*
 * Mirrors native scene structures as sequential-layout C# structs and wraps some of them in
 * managed objects. T_aiMatrix4x4_Utils builds identity, product and rotation matrices and
 * transforms points. T_Unmanaged supplies the helpers that turn native pointers into managed data:
 * a zero check, byte-string decoding, and strided reading of counted arrays through
 * marshalStructure. T_ANode, T_Face and T_Bone each take a native pointer in their constructor,
 * copy the structure there into managed fields, and follow its count/pointer pairs into arrays.
 * T_ANode links each child back to itself as Parent, and doDestroy frees the lists each object
 * owns.
 */
using System;
using System.Collections.Generic;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Represents a 4x4 matrix, indexed by rows - columns.
    /// </summary>
    [CLSCompliantAttribute(false)]
    internal struct T_aiMatrix4x4
    {
        #pragma warning disable 1591

        /// <summary>
        /// Letters a–d name the rows and digits 1–4 the columns. The sixteen floats lie in memory
        /// in this declaration order, which the marshaller relies on, so the order must not change.
        /// </summary>
        public float a1;
        public float a2;
        public float a3;
        public float a4;
        public float b1;
        public float b2;
        public float b3;
        public float b4;
        public float c1;
        public float c2;
        public float c3;
        public float c4;
        public float d1;
        public float d2;
        public float d3;
        public float d4;

        #pragma warning restore 1591
    }

    /// <summary>
    /// Represets a two-dimensional vector.
    /// </summary>
    [CLSCompliantAttribute(false)]
    internal struct T_aiVector2D
    {
        #pragma warning disable 1591

        public float x;
        public float y;

        #pragma warning restore 1591
    }

    /// <summary>
    /// Represets a three-dimensional vector.
    /// </summary>
    [CLSCompliantAttribute(false)]
    internal struct T_aiVector3D
    {
        #pragma warning disable 1591

        public float x;
        public float y;
        public float z;

        #pragma warning restore 1591
    }

    /// <summary>
    /// Static helpers over T_aiMatrix4x4. Because the matrix is a struct, every argument and result
    /// is passed as a copy, and no caller's matrix is changed in place.
    /// </summary>
    internal class T_aiMatrix4x4_Utils
    {
        /// <summary>
        /// Gets identyty matrix;
        /// </summary>
        /// <returns>
        /// returns identity matrix
        /// </returns>
        public static T_aiMatrix4x4 Indentity()
        {
            // new on a struct already zeroes all sixteen fields, so only the four diagonal 1f
            // values change anything. The zero assignments spell out the full layout.
            T_aiMatrix4x4 result = new T_aiMatrix4x4();
            result.a1 = 1f;
            result.a2 = 0f;
            result.a3 = 0f;
            result.a4 = 0f;

            result.b1 = 0f;
            result.b2 = 1f;
            result.b3 = 0f;
            result.b4 = 0f;

            result.c1 = 0f;
            result.c2 = 0f;
            result.c3 = 1f;
            result.c4 = 0f;

            result.d1 = 0f;
            result.d2 = 0f;
            result.d3 = 0f;
            result.d4 = 1f;
            return result;
        }

        /// <summary>
        /// The result has n on the left: result[row][col] = sum over k of n[row][k] * m[k][col],
        /// with rows a–d and columns 1–4. For result.b1 that is n.b1*m.a1 + n.b2*m.b1 + n.b3*m.c1 +
        /// n.b4*m.d1. So Multiply(m, n) equals n·m in the usual notation, and passing the identity
        /// as either argument returns the other one.
        /// </summary>
        public static T_aiMatrix4x4 Multiply(T_aiMatrix4x4 m, T_aiMatrix4x4 n)
        {
            T_aiMatrix4x4 result = new T_aiMatrix4x4();
            result.a1 = m.a1 * n.a1 + m.b1 * n.a2 + m.c1 * n.a3 + m.d1 * n.a4;
            result.a2 = m.a2 * n.a1 + m.b2 * n.a2 + m.c2 * n.a3 + m.d2 * n.a4;
            result.a3 = m.a3 * n.a1 + m.b3 * n.a2 + m.c3 * n.a3 + m.d3 * n.a4;
            result.a4 = m.a4 * n.a1 + m.b4 * n.a2 + m.c4 * n.a3 + m.d4 * n.a4;

            result.b1 = m.a1 * n.b1 + m.b1 * n.b2 + m.c1 * n.b3 + m.d1 * n.b4;
            result.b2 = m.a2 * n.b1 + m.b2 * n.b2 + m.c2 * n.b3 + m.d2 * n.b4;
            result.b3 = m.a3 * n.b1 + m.b3 * n.b2 + m.c3 * n.b3 + m.d3 * n.b4;
            result.b4 = m.a4 * n.b1 + m.b4 * n.b2 + m.c4 * n.b3 + m.d4 * n.b4;

            result.c1 = m.a1 * n.c1 + m.b1 * n.c2 + m.c1 * n.c3 + m.d1 * n.c4;
            result.c2 = m.a2 * n.c1 + m.b2 * n.c2 + m.c2 * n.c3 + m.d2 * n.c4;
            result.c3 = m.a3 * n.c1 + m.b3 * n.c2 + m.c3 * n.c3 + m.d3 * n.c4;
            result.c4 = m.a4 * n.c1 + m.b4 * n.c2 + m.c4 * n.c3 + m.d4 * n.c4;

            result.d1 = m.a1 * n.d1 + m.b1 * n.d2 + m.c1 * n.d3 + m.d1 * n.d4;
            result.d2 = m.a2 * n.d1 + m.b2 * n.d2 + m.c2 * n.d3 + m.d2 * n.d4;
            result.d3 = m.a3 * n.d1 + m.b3 * n.d2 + m.c3 * n.d3 + m.d3 * n.d4;
            result.d4 = m.a4 * n.d1 + m.b4 * n.d2 + m.c4 * n.d3 + m.d4 * n.d4;

            return result;
        }

        /// <summary>
        /// Treats v as the point (x, y, z, 1). Each output coordinate is row a, b or c dotted with
        /// it, so a4, b4 and c4 act as a translation, row d is ignored, and there is no division by
        /// w. Example: the identity with a4 = 5 maps (1, 2, 3) to (6, 2, 3).
        /// </summary>
        public static T_aiVector3D Multiply(T_aiMatrix4x4 m, T_aiVector3D v)
        {
            T_aiVector3D result = new T_aiVector3D();
            result.x = m.a1 * v.x + m.a2 * v.y + m.a3 * v.z + m.a4;
            result.y = m.b1 * v.x + m.b2 * v.y + m.b3 * v.z + m.b4;
            result.z = m.c1 * v.x + m.c2 * v.y + m.c3 * v.z + m.c4;

            return result;
        }

        /// <summary>
        /// Composes one matrix per axis from the three angles in r. Because Multiply puts its
        /// second argument on the left, the chain below yields m3·m1·m2, so a point transformed by
        /// the result turns about Y first, then X, then Z.
        /// </summary>
        public static T_aiMatrix4x4 Rotation(DRAROVEL_SingleVector r)
        {
            T_aiMatrix4x4 m1 = T_aiMatrix4x4_Utils.Indentity();
            // m1 turns about X: the entries in rows b–c and columns 2–3 hold cos and ±sin, while
            // a1 and d4 stay 1.
            m1.b2 = (float)(LorlaRel.RTL.__Global.Cos(r.X));
            m1.c3 = m1.b2;
            m1.c2 = (float)(LorlaRel.RTL.__Global.Sin(r.X));
            m1.b3 = -m1.c2;

            T_aiMatrix4x4 m2 = T_aiMatrix4x4_Utils.Indentity();
            m2.a1 = (float)(LorlaRel.RTL.__Global.Cos(r.Y));
            m2.c3 = m2.a1;
            m2.a3 = (float)(LorlaRel.RTL.__Global.Sin(r.Y));
            m2.c1 = -m2.a3;

            T_aiMatrix4x4 m3 = T_aiMatrix4x4_Utils.Indentity();
            // m3 turns about Z. Example: with cos = 0 and sin = 1, a1 = b2 = 0, b1 = 1 and a2 =
            // -1, so Multiply(m3, (1, 0, 0)) gives (0, 1, 0).
            m3.a1 = (float)(LorlaRel.RTL.__Global.Cos(r.Z));
            m3.b2 = m3.a1;
            m3.b1 = (float)(LorlaRel.RTL.__Global.Sin(r.Z));
            m3.a2 = -m3.b1;

            // Starting from the identity makes the first product just m2. The order of the three
            // calls fixes the axis order; swapping them changes the result whenever more than one
            // angle is non-zero.
            T_aiMatrix4x4 m = T_aiMatrix4x4_Utils.Indentity();
            m = T_aiMatrix4x4_Utils.Multiply(m, m2);
            m = T_aiMatrix4x4_Utils.Multiply(m, m1);
            m = T_aiMatrix4x4_Utils.Multiply(m, m3);
            return m;
        }
    }

    /// <summary>
    /// Native node record read by T_ANode. Each IntPtr paired with a Num* count points to that many
    /// consecutive items; Parent is a raw address that T_ANode does not read.
    /// </summary>
    [CLSCompliantAttribute(false)]
    internal struct T_aiNode
    {
        #pragma warning disable 1591
        public T_aiString Name;

        public T_aiMatrix4x4 Transformation;
        public IntPtr Parent;
        public UInt32 NumChildren;
        public IntPtr Children;
        public UInt32 NumMeshes;
        public IntPtr Meshes;
        public IntPtr MetaData;
        #pragma warning restore 1591
    }

    [CLSCompliantAttribute(false)]
    internal struct T_aiScene
    {
        #pragma warning disable 1591
        public UInt32 Flags;
        public IntPtr RootNode;
        public UInt32 NumMeshes;
        public IntPtr Meshes;
        public UInt32 NumMaterials;
        public IntPtr Materials;
        public UInt32 NumAnimations;
        public IntPtr Animations;
        public UInt32 NumTextures;
        public IntPtr Textures;
        public UInt32 NumLights;
        public IntPtr Lights;
        public UInt32 NumCameras;
        public IntPtr Cameras;
        #pragma warning restore 1591
    }

    [CLSCompliantAttribute(false)]
    internal struct T_aiColor3D
    {
        #pragma warning disable 1591
        public float r;
        public float g;
        public float b;
        #pragma warning restore 1591
    }

    [CLSCompliantAttribute(false)]
    internal struct T_aiColor4D
    {
        #pragma warning disable 1591
        public float r;
        public float g;
        public float b;
        public float a;
        #pragma warning restore 1591
    }



    /// <summary>
    /// NumIndicies counts the UInt32 values stored at Indices. T_Face reads them with fromPtrArray.
    /// </summary>
    [CLSCompliantAttribute(false)]
    internal struct T_aiFace
    {
        #pragma warning disable 1591

        public UInt32 NumIndicies;
        public IntPtr Indices;

        #pragma warning restore 1591
    }

    /// <summary>
    /// The values are distinct powers of two, so they combine with OR: lines plus triangles is LINE
    /// | TRIANGLE = 6. T_aiMesh.PrimitiveTypes is UInt32 while these are Int32, so a test needs a
    /// cast, e.g. (PrimitiveTypes &amp; (uint)TRIANGLE) != 0.
    /// </summary>
    class T_aiPrimitiveTypes
    {
        #pragma warning disable 1591

        public const Int32 POINT = 0x1;
        public const Int32 LINE = 0x2;
        public const Int32 TRIANGLE = 0x4;
        public const Int32 POLYGON = 0x8;

        #pragma warning restore 1591
    }


    [CLSCompliantAttribute(false)]
    internal struct T_aiVertexWeight
    {
        #pragma warning disable 1591
        public UInt32 VertexId;
        public float Weight;
        #pragma warning restore 1591
    }

    /// <summary>
    /// Read by T_Bone, which copies Name, the NumWeights entries at Weights, and OffsetMatrix.
    /// Armature and Node are raw addresses that T_Bone does not follow.
    /// </summary>
    [CLSCompliantAttribute(false)]
    internal struct T_aiBone
    {
        #pragma warning disable 1591
        public T_aiString Name;
        public UInt32 NumWeights;
        public IntPtr Armature;
        public IntPtr Node;
        public IntPtr Weights;
        public T_aiMatrix4x4 OffsetMatrix;
        #pragma warning restore 1591
    }

    /// <summary>
    /// Represents a mesh.
    /// </summary>
    [CLSCompliantAttribute(false)]
    internal struct T_aiMesh
    {
        #pragma warning disable 1591
        public UInt32 PrimitiveTypes;
        public UInt32 NumVertices;
        public UInt32 NumFaces;
        public IntPtr Vertices;
        public IntPtr Normals;
        public IntPtr Tangents;
        public IntPtr BiTangents;
        /// <summary>
        /// ByValArray with SizeConst = 8 makes the marshaller read eight values stored inline in
        /// the structure, not a pointer to an array. Each of these three arrays therefore takes
        /// eight slots, which sets the offsets of every field after them.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(
            System.Runtime.InteropServices.UnmanagedType.ByValArray,
            SizeConst=8)]
        public IntPtr[] Colors;
        [System.Runtime.InteropServices.MarshalAs(
            System.Runtime.InteropServices.UnmanagedType.ByValArray, 
            SizeConst = 8)]
        public IntPtr[] TextureCoords;
        [System.Runtime.InteropServices.MarshalAs(
            System.Runtime.InteropServices.UnmanagedType.ByValArray, 
            SizeConst = 8)]
        public UInt32[] NumUVComponents;
        public IntPtr Faces;
        public UInt32 NumBones;
        public IntPtr Bones;		
        public UInt32 MaterialIndex;
        public T_aiString Name;
        public UInt32 NumAniMeshes;
        public IntPtr AniMeshes;

        #pragma warning restore 1591

        /// <summary>
        /// A parameterless struct constructor runs for new T_aiMesh() but not for default(T_aiMesh)
        /// or for array elements. In those cases these three arrays stay null.
        /// </summary>
        public T_aiMesh()
        {
            this.Colors = new IntPtr[8];
            this.TextureCoords = new IntPtr[8];
            this.NumUVComponents = new UInt32[8];
        }
    }

    [CLSCompliantAttribute(false)]
    internal struct T_aiMaterial
    {
        #pragma warning disable 1591
        public IntPtr Properties;
        public UInt32 NumProperties;
        public UInt32 NumAllocated;
        #pragma warning restore 1591
    }

    [CLSCompliantAttribute(false)]
    internal struct T_aiMaterialProperty
    {
        #pragma warning disable 1591
        public T_aiString Key;
        public UInt32 Semantic;
        public UInt32 Index;
        public UInt32 DataLength;
        public UInt32 PType;
        public IntPtr Data;
        #pragma warning restore 1591
    }

    [CLSCompliantAttribute(false)]
    internal struct T_aiTexel
    {
        #pragma warning disable 1591
        /// <summary>
        /// Field order fixes the byte order in memory as blue, green, red, alpha, four bytes per
        /// texel.
        /// </summary>
        public Byte b, g, r, a;
        #pragma warning restore 1591
    }

    [CLSCompliantAttribute(false)]
    internal struct T_aiTexture
    {
        #pragma warning disable 1591
        public UInt32 Width, Height;
        [System.Runtime.InteropServices.MarshalAs(
            System.Runtime.InteropServices.UnmanagedType.ByValArray,
            SizeConst = 3)]
        public Byte[] FormatHint;
        [System.Runtime.InteropServices.MarshalAs(
            System.Runtime.InteropServices.UnmanagedType.ByValArray,
            SizeConst = 7)]

        public Byte[] Gap;
        public IntPtr Data;
        public T_aiString FileName;
        #pragma warning restore 1591

        public T_aiTexture()
        {
            this.FormatHint = new Byte[4];
            this.Gap = new Byte[8];
        }
    }


    [CLSCompliantAttribute(false)]
    internal struct T_aiLight
    {
        #pragma warning disable 1591
        public T_aiString Name;
        public uint LightType;
        public T_aiVector3D Position;
        public T_aiVector3D Direction;
        public T_aiVector3D Up;
        public float AttenuationConstant;
        public float AttenuationLinear;
        public float AttenuationQuadratic;
        public T_aiColor3D ColorDiffuse;
        public T_aiColor3D ColorSpecular;
        public T_aiColor3D ColorAmbient;
        public float AngleInnerCone;
        public float AngleOuterCone;
        public T_aiVector2D Size;
        #pragma warning restore 1591
    }

    /// <summary>
    /// Allows a to a handle unmanaged structures.
    /// </summary>
    partial class T_Unmanaged : DRAROVEL_ObjectDisposable
    {
        //*
        //* Structures accessors
        //*
        protected internal bool isValidPtr( IntPtr _ptr )
        {
            // Only IntPtr.Zero counts as invalid. T_ANode and T_Bone return early on it before
            // reading a native structure.
            return ( _ptr != IntPtr.Zero );
        }

        /// <summary>
        /// Copies exactly Length bytes from Data and decodes them as UTF-8, so any bytes after
        /// Length are ignored. A zero Length returns an empty string without touching Data.
        /// </summary>
        protected internal string fromAiString(T_aiString _aiString)
        {
            byte[] arr = null;
            string result = "";
            if (_aiString.Length == 0) return result;

            var size = (int)_aiString.Length;
            // Array.Resize on a null array allocates a new array of that size.
            Array.Resize(ref arr, size);
            Buffer.BlockCopy(_aiString.Data, 0, arr, 0, (int)_aiString.Length) ;
            result = System.Text.Encoding.UTF8.GetString(arr, 0, ( int)_aiString.Length);
            if (result == null) result = "";
            return result;
        }

        /// <summary>
        /// Reads _count consecutive T values starting at _ptr, each at offset i *
        /// Marshal.SizeOf(T). For UInt32 (size 4), element 2 comes from _ptr + 8. A zero pointer
        /// yields null, while a valid pointer with _count 0 yields an empty array, so callers must
        /// handle both.
        /// </summary>
        protected internal T[] fromPtrArray<T>(IntPtr _ptr, int _count)
        {
            T[] result = null;

            if (isValidPtr(_ptr))
            {
                // Array.Resize throws ArgumentOutOfRangeException for a negative count. A UInt32
                // count above int.MaxValue becomes negative after the callers' (int) casts.
                Array.Resize(ref result, _count);

                var size = System.Runtime.InteropServices.Marshal.SizeOf(typeof(T));
                for (var i = 0; i < _count; i++)
                {
                    // ToInt64 keeps the address sum in 64 bits on any platform, though i * size
                    // itself is an int product.
                    IntPtr ptr = new IntPtr(_ptr.ToInt64() + (i * size));
                    result[i] = marshalStructure<T>(ptr); 
                }
            }
            else
            {
                result = null;
            }

            return result;
        }

    }

    class T_Metadata: T_Unmanaged
    {

    }


    /// <summary>
    /// Managed copy of one native node. Children is filled from the native child array and
    /// MeshIndices from the mesh index array.
    /// </summary>
    class T_ANode : T_Unmanaged
    {
        public string Name;
        public T_aiMatrix4x4 Transformation;
        public T_ANode Parent;
        public TObjectList<T_ANode> Children;
        public TList<uint> MeshIndices;
        public T_Metadata MetaData;

        /// <summary>
        /// FreeObject takes a ref object, so each owned field goes through an object local and is
        /// then written back with whatever FreeObject leaves in it. Parent is only a back-reference
        /// and is not freed here. The owned fields are released before base.doDestroy runs.
        /// </summary>
        protected internal override void doDestroy()
        {
            object obj = Children;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            Children = (TObjectList<T_ANode>)obj;
            obj = MeshIndices;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            MeshIndices = (TList<uint>)obj;
            obj = MetaData;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            MetaData = (T_Metadata)obj;
            base.doDestroy();
        }

        public T_ANode( IntPtr  _ptr ) : base()
        {
            // On a zero pointer the node stays empty: Name and all lists remain null, and
            // Transformation is all zeros, not the identity.
            if (!isValidPtr(_ptr))
                return;
            var node = marshalStructure<T_aiNode>(_ptr);

            Name = fromAiString(node.Name);
            Transformation = node.Transformation;
            Parent = null;
            MeshIndices = null;

            Children = null;
            // Children stays null, not empty, when the count or the pointer is zero, so code that
            // walks the tree must check for null.
            if ((node.NumChildren > 0) && (isValidPtr(node.Children)))
            {
                Children = new TObjectList<T_ANode>();
                Children.AddRange(fromPtrArray<T_ANode, T_aiNode>(node.Children, 
                                    (int)node.NumChildren, true));
                // Parent is set only after all children are built, so it is still null while they
                // are being constructed.
                for (var i = 0; i < Children.Count; i++)
                {
                    Children[i].Parent = this;
                }
            }

            if ((node.NumMeshes > 0) && (isValidPtr(node.Meshes)))
            {
                MeshIndices = new TList<uint>();
                // node.Meshes holds NumMeshes UInt32 values, which are copied by value into
                // MeshIndices.
                MeshIndices.AddRange(fromPtrArray<uint>(node.Meshes, (int)node.NumMeshes));
            }

            return;
        }
    }

    class T_Face: T_Unmanaged
    {
        public uint[] Indices;
        public T_Face(IntPtr _face): base()
        {
            var Face = marshalStructure<T_aiFace>(_face);
            // With NumIndicies 0 or a zero Indices pointer, Indices stays null rather than empty.
            // With NumIndicies = 3, three UInt32 values are read 4 bytes apart.
            if (Face.NumIndicies > 0)
            {
                Indices = fromPtrArray<UInt32>(Face.Indices, (int)Face.NumIndicies);
            }
        }
    }

    class T_Bone : T_Unmanaged
    {
        #pragma warning disable 1591
        public string Name;
        public TList<T_aiVertexWeight> Weights;
        public T_aiMatrix4x4 OffsetMatrix;
        protected internal override void doDestroy()
        {
            object obj = Weights;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            Weights = (TList<T_aiVertexWeight>)obj;
            base.doDestroy();
        }

        #pragma warning restore 1591

        public T_Bone(IntPtr _ptr)
        {
            // On a zero pointer every field keeps its default: Name and Weights are null, and
            // OffsetMatrix is all zeros.
            if (!isValidPtr(_ptr))
                return;

            var bone = marshalStructure<T_aiBone>(_ptr);
            Weights = null;
            Name = fromAiString(bone.Name);

            // Weights stays null when the bone has no weights. Each entry is a copied
            // T_aiVertexWeight, so edits to the list do not reach native memory.
            if ((bone.NumWeights > 0) && (isValidPtr(bone.Weights)))
            {
                Weights = new TList<T_aiVertexWeight>();
                Weights.AddRange(fromPtrArray<T_aiVertexWeight>(bone.Weights, (int)bone.NumWeights));
            }

            OffsetMatrix = bone.OffsetMatrix; 
        }
    }
}
