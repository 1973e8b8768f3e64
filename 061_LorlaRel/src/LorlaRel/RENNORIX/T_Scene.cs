/*
 * Builds a managed copy of a whole native Assimp scene: the root node, meshes, materials, embedded
 * textures and lights, each wrapped in its own managed object. The constructor reads the native
 * struct once and creates a collection only when its count is positive and its pointer valid,
 * leaving the others null. T_AssimpContext releases the native import as soon as this constructor
 * returns, so everything kept must be copied here. doDestroy later frees the root node and every
 * collection before the base class runs.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using LorlaRel.RTL;

    internal class T_Scene : T_Unmanaged
    {
        /// <summary>
        /// Not filled by the constructor; T_AssimpContext.ImportFile sets it afterwards to the path
        /// the caller asked for.
        /// </summary>
        public string Path ;
        /// <summary>
        /// Native scene flags, copied unchanged.
        /// </summary>
        public UInt32 Flags ;
        public LorlaRel.RENNORIX.T_ANode RootNode;
        public LorlaRel.RTL.TObjectList<T_AMesh> Meshes  ;
        public LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.T_Material> Materials  ;
        public LorlaRel.RTL.TObjectList<T_Animation> Animations  ;
        public LorlaRel.RTL.TObjectList<T_Texture> Textures  ;
        public LorlaRel.RTL.TObjectList<T_Light> Lights  ;
        public LorlaRel.RTL.TObjectList<T_Camera> Cameras  ;

        protected internal override void doDestroy()
        {
              object o ;

              // Each owned object goes through o because FreeObject takes a ref object, and its
              // field is written back afterwards; base.doDestroy runs only after all of them.
              o = RootNode ;
              LorlaRel.RTL.__Global.FreeObject( ref o ) ;
              RootNode = (LorlaRel.RENNORIX.T_ANode)o ;
              o = Meshes ;
              LorlaRel.RTL.__Global.FreeObject( ref o ) ;
              Meshes = (LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.T_AMesh>)o ;
              o = Materials ;
              LorlaRel.RTL.__Global.FreeObject( ref o ) ;
              Materials = (LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.T_Material>)o ;
              o = Animations ;
              LorlaRel.RTL.__Global.FreeObject( ref o ) ;
              Animations = (LorlaRel.RTL.TObjectList<T_Animation>)o ;
              o = Textures ;
              LorlaRel.RTL.__Global.FreeObject( ref o ) ;
              Textures = (LorlaRel.RTL.TObjectList<T_Texture>)o ;
              o = Lights ;
              LorlaRel.RTL.__Global.FreeObject( ref o ) ;
              Lights = (LorlaRel.RTL.TObjectList<T_Light>)o ;
              o = Cameras ;
              LorlaRel.RTL.__Global.FreeObject( ref o ) ;
              Cameras = (LorlaRel.RTL.TObjectList<T_Camera>)o ;
              base.doDestroy();
        }

        public T_Scene(IntPtr _ptr)
        :base()
        {
          // With an invalid pointer every collection stays null and Flags stays zero.
          if(!isValidPtr( _ptr ))
                  return;
          T_aiScene ptr =  marshalStructure<T_aiScene>(_ptr);
              Flags = ptr.Flags ;
        
              RootNode = null ;
              Meshes = null ;
              Meshes = null ;
              Materials = null ;
              Animations = null ;
              Textures = null ;
              Lights = null ;
              Cameras = null ;
        
              if( isValidPtr( ptr.RootNode ) )
              {
                RootNode = new T_ANode(ptr.RootNode) ;
                // The root node is given no parent.
                RootNode.Parent = null ;
              }
        
              if( (ptr.NumMeshes > 0) && isValidPtr(ptr.Meshes) )
              {
                Meshes  = new LorlaRel.RTL.TObjectList<T_AMesh>() ;
                // Each element becomes a T_AMesh through its own constructor; every pointer-array
                // field in this constructor passes true, matching Assimp, where these scene arrays
                // hold pointers.
                Meshes.AddRange( fromPtrArray<T_AMesh, T_aiMesh>(ptr.Meshes, (Int32)ptr.NumMeshes, true ));
              }
        
              if( (ptr.NumMaterials > 0) && isValidPtr(ptr.Materials) )
              {
                Materials  = new LorlaRel.RTL.TObjectList<T_Material>() ;
                Materials.AddRange( fromPtrArray<T_Material, T_aiMaterial>(ptr.Materials, (Int32)ptr.NumMaterials, true ));
              }
        
              if( ( ptr.NumAnimations > 0 ) && isValidPtr( ptr.Animations ) )
              {
              }
        
              if( (ptr.NumTextures > 0) && isValidPtr(ptr.Textures) )
              {
                Textures  = new LorlaRel.RTL.TObjectList<T_Texture>() ;
                // These are the embedded textures, and the T_Texture constructor decides for each
                // one whether its data is compressed.
                Textures.AddRange( fromPtrArray<T_Texture, T_aiTexture>(ptr.Textures, (Int32)ptr.NumTextures, true)) ;
              }
        
              if( (ptr.NumLights > 0) && isValidPtr(ptr.Lights) )
              {
                Lights  = new LorlaRel.RTL.TObjectList<T_Light>() ;
                Lights.AddRange( fromPtrArray<T_Light, T_aiLight>(ptr.Lights, (Int32)ptr.NumLights, true));
              }
        
              if( (ptr.NumCameras > 0) && isValidPtr(ptr.Cameras) )
              {
                Cameras  = new LorlaRel.RTL.TObjectList<T_Camera>() ;
              }
        }

    }
}
