/*
 * Copies one native Assimp mesh, read through a pointer, into managed lists of vertex data, faces
 * and bones, and frees those lists again on destroy. The constructor marshals the native struct
 * once. It fills each list only when its count is positive and its pointer valid, so absent parts
 * stay null, and every per-vertex channel reuses the vertex count as its length. The Has*
 * properties test those nulls, and doDestroy releases each list the constructor may have built
 * before calling the base class.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using LorlaRel.RTL;

    internal class T_AMesh : T_Unmanaged
    {
        public string Name;
        public Int32 PrimitiveTypes;
        public Int32 MaterialIndex ;
        public LorlaRel.RTL.TList<T_aiVector3D> Vertices;
        public LorlaRel.RTL.TList<T_aiVector3D> Normals;
        public LorlaRel.RTL.TList<T_aiVector3D> Tangents;
        public LorlaRel.RTL.TList<T_aiVector3D> BiTangents;
        /// <summary>
        /// One list per color set, where a null slot means the native set was absent; the whole
        /// array stays null when the mesh has no vertices.
        /// </summary>
        public LorlaRel.RTL.TList<T_aiColor4D>[] Colors ;
        public LorlaRel.RTL.TList<T_aiVector3D>[] TextureCoords ;
        /// <summary>
        /// Per texture-coordinate channel, the number of UV components copied straight from the
        /// native mesh; it is filled only when vertices were read.
        /// </summary>
        public UInt32[] TextureComponents ;
        public LorlaRel.RTL.TObjectList<T_Face> Faces;
        public LorlaRel.RTL.TObjectList<T_Bone> Bones;
        public LorlaRel.RTL.TObjectList<object> MeshAttachments;

        internal Boolean fget_HasNormals(  )
        {
          return (Normals != null) ;
        }

        internal Boolean fget_HasTextureCoords(  )
        {
          // Only channel 0 is tested, so a mesh whose coordinates sit in a later channel alone
          // reports false.
          return (TextureCoords != null) && (TextureCoords[0] != null) ;
        }

        internal Boolean fget_HasColors(  )
        {
          // As with texture coordinates, only color set 0 decides the answer.
          return (Colors != null) && (Colors[0] != null) ;
        }

        protected internal override void doDestroy()
        {
            int i;
            object o;

              // FreeObject takes a ref object, so each field passes through o and is then written
              // back with whatever FreeObject left in it.
              o = Vertices ;
              LorlaRel.RTL.__Global.FreeObject( ref o ) ;
              Vertices = (LorlaRel.RTL.TList<T_aiVector3D>)o ;
              o = Normals ;
              LorlaRel.RTL.__Global.FreeObject( ref o ) ;
              Normals = (LorlaRel.RTL.TList<T_aiVector3D>)o ;
              o = Tangents ;
              LorlaRel.RTL.__Global.FreeObject( ref o ) ;
              Tangents = (LorlaRel.RTL.TList<T_aiVector3D>)o ;
              o = BiTangents ;
              LorlaRel.RTL.__Global.FreeObject( ref o ) ;
              BiTangents = (LorlaRel.RTL.TList<T_aiVector3D>)o ;
              // A null array gives an upper bound of -1, so the loop body does not run.
              for( i = 0 ;i <= ( Colors != null ? Colors.Length : 0 ) - 1 ;i ++ )
              {
                o = Colors[i] ;
                LorlaRel.RTL.__Global.FreeObject( ref o ) ;
                Colors[i] = (LorlaRel.RTL.TList<T_aiColor4D>)o ;
              }
              for( i = 0 ;i <= ( TextureCoords != null ? TextureCoords.Length : 0 ) - 1 ;i ++ )
              {
                o = TextureCoords[i] ;
                LorlaRel.RTL.__Global.FreeObject( ref o ) ;
                TextureCoords[i] = (LorlaRel.RTL.TList<T_aiVector3D>)o ;
              }
              o = Faces ;
              LorlaRel.RTL.__Global.FreeObject( ref o ) ;
              Faces = (LorlaRel.RTL.TObjectList<T_Face>)o ;
              o = Bones ;
              LorlaRel.RTL.__Global.FreeObject( ref o ) ;
              Bones = (LorlaRel.RTL.TObjectList<T_Bone>)o ;
              o = MeshAttachments ;
              LorlaRel.RTL.__Global.FreeObject( ref o ) ;
              MeshAttachments = (LorlaRel.RTL.TObjectList<object>)o ;
              base.doDestroy();
        }

        public T_AMesh(IntPtr _ptr)
        :base()
        {
          // With an invalid pointer every list field keeps its default of null.
          if(!isValidPtr( _ptr ))
                  return;
          T_aiMesh ptr =  marshalStructure<T_aiMesh>(_ptr);
              Name = fromAiString( ptr.Name ) ;
              MaterialIndex = (Int32)ptr.MaterialIndex;
              PrimitiveTypes = 0 ;
        
              // Only the low four bits are kept, which in Assimp's primitive-type flags are point,
              // line, triangle and polygon; for example, a native value of 0x13 keeps bits 1 and 2
              // and yields 3.
              if( ( ptr.PrimitiveTypes & 1 ) == 1 ) PrimitiveTypes = PrimitiveTypes | 1 ;
              if( ( ptr.PrimitiveTypes & 2 ) == 2 ) PrimitiveTypes = PrimitiveTypes | 2 ;
              if( ( ptr.PrimitiveTypes & 4 ) == 4 ) PrimitiveTypes = PrimitiveTypes | 4 ;
              if( ( ptr.PrimitiveTypes & 8 ) == 8 ) PrimitiveTypes = PrimitiveTypes | 8 ;
        
              Vertices           = null ;
              Normals            = null ;
              Tangents           = null ;
              BiTangents         = null ;
              Colors             = null ;
              TextureCoords      = null ;
              Faces              = null ;
              Bones              = null ;
              MeshAttachments    = null ;
        
              // Every per-vertex channel below is read inside this block with NumVertices as its
              // length, so a mesh without vertices keeps normals, tangents, colors, texture
              // coordinates and TextureComponents all null.
              if( (ptr.NumVertices > 0) && isValidPtr(ptr.Vertices) )
              {
                Vertices  = new LorlaRel.RTL.TList<T_aiVector3D>() ;
                Vertices.AddRange( fromPtrArray<T_aiVector3D>(ptr.Vertices, (Int32)ptr.NumVertices) );
                if( isValidPtr( ptr.Normals ) )
                { 
                  Normals  = new LorlaRel.RTL.TList<T_aiVector3D>() ;
                  Normals.AddRange( fromPtrArray<T_aiVector3D>(ptr.Normals, (Int32)ptr.NumVertices) );
                }
                if( isValidPtr(ptr.Tangents) )
                {
                  Tangents  = new TList<T_aiVector3D>() ;
                  Tangents.AddRange( fromPtrArray<T_aiVector3D>(ptr.Tangents, (Int32)ptr.NumVertices));
                }
                if( isValidPtr(ptr.BiTangents) )
                {
                  BiTangents  = new TList<T_aiVector3D>() ;
                  BiTangents.AddRange( fromPtrArray<T_aiVector3D>(ptr.BiTangents, (Int32)ptr.NumVertices));
                }
                
                // The arrays are sized to the full channel limit even when few channels exist;
                // unused slots stay null, and those slots are what HasColors and HasTextureCoords
                // look at.
                Array.Resize( ref Colors, (Int32)T_aiLimit.SC_AI_MAX_NUMBER_OF_COLOR_SETS ) ;
                for( int s = 0; s <= (Int32)T_aiLimit.SC_AI_MAX_NUMBER_OF_TEXTURECOORDS - 1; s ++ )
                {
                  if( isValidPtr( ptr.Colors[s] ) )
                  {
                    Colors[s] = new TList<T_aiColor4D>() ;
                    Colors[s].AddRange( fromPtrArray<T_aiColor4D>(ptr.Colors[s], (Int32)ptr.NumVertices) );
                  }
                }
                
                Array.Resize( ref TextureCoords, (Int32)T_aiLimit.SC_AI_MAX_NUMBER_OF_TEXTURECOORDS ) ;
                for( int s = 0; s <= (Int32)T_aiLimit.SC_AI_MAX_NUMBER_OF_TEXTURECOORDS - 1; s ++ )
                {
                  if( isValidPtr( ptr.TextureCoords[s] ) )
                  {
                    TextureCoords[s] = new TList<T_aiVector3D>() ;
                    TextureCoords[s].AddRange( fromPtrArray<T_aiVector3D>(ptr.TextureCoords[s], (Int32)ptr.NumVertices) );
                  }
                }

                Array.Resize( ref TextureComponents, (Int32)T_aiLimit.SC_AI_MAX_NUMBER_OF_TEXTURECOORDS ) ;
                for( int s = 0; s <= (Int32)T_aiLimit.SC_AI_MAX_NUMBER_OF_TEXTURECOORDS - 1; s ++ )
                {
                  TextureComponents[s] =  ptr.NumUVComponents[s];
                }
              }
        
              if( (ptr.NumFaces > 0) && isValidPtr(ptr.Faces) )
              {
                Faces  = new TObjectList<T_Face>() ;
                // The last argument is false here but true for the bones below; in Assimp's layout
                // the face array holds the face structs in place, while the bone array holds
                // pointers to bones.
                Faces.AddRange( fromPtrArray<T_Face, T_aiFace>(ptr.Faces, (Int32)ptr.NumFaces, false ));
              }
        
              if( (ptr.NumBones > 0) && isValidPtr(ptr.Bones) )
              {
                Bones  = new LorlaRel.RTL.TObjectList<T_Bone>() ;
                Bones.AddRange( fromPtrArray<T_Bone, T_aiBone>(ptr.Bones, (Int32)ptr.NumBones, true ));
              }
        
              if( ( ptr.NumAniMeshes > 0 ) && isValidPtr( ptr.AniMeshes ) )
              {
              }
        }

        public Boolean HasNormals { 
            get {
                return fget_HasNormals();
            }
        }

        public Boolean HasTextureCoords { 
            get {
                return fget_HasTextureCoords();
            }
        }

        public Boolean HasColors { 
            get {
                return fget_HasColors();
            }
        }
    }
}
