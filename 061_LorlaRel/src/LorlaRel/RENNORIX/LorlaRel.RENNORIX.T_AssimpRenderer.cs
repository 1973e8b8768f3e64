/*
 * Converts an imported scene graph into 3D shapes on a vector layer. Render makes sure the layer
 * has a "name" field, then walks the node tree from the root, starting with an identity matrix.
 * recursiveRender combines each node's transform with its parent's and creates one shape per valid
 * mesh. It splits the mesh's faces into triangle and ring parts and applies rotation, scale,
 * translation and axis order to every vertex. When UseMaterials is set and the shape is a
 * multipatch, ApplyMaterial, LoadTexture and ApplyMaterialProperty fill a per-node RenderContext
 * and attach its material, normals, vertex colors and texture coordinates to the shape.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using System.IO;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Windows.Threading;
    using System.Dynamic;
    using LorlaRel.RTL;

    internal class T_AssimpRenderer
    {
    /// <summary>
    /// Working state passed by ref between the static material helpers: the material being built,
    /// the scene being read, and the current shape as a multipatch, or null when the shape is not
    /// one.
    /// </summary>
    internal struct RenderContext
    {
    public DRAROVEL_Material material;
    public T_Scene _scene;

    public DRAROVEL_ShapeMultiPatch mshp;
    };

    /// <summary>
    /// Set by Render and used by recursiveRender as the factory for every created shape.
    /// </summary>
    internal DRAROVEL_LayerVector oLayer;

    /// <summary>
    /// Value 0 keeps x, y, z as they are; value 1 swaps the y and z source coordinates; any other
    /// value adds no points.
    /// </summary>
    internal int iAxisOrder;

    internal bool bUseMaterials;

    internal DRAROVEL_SingleVector vScale;

    internal DRAROVEL_SingleVector vTranslate;

    internal DRAROVEL_SingleVector vRotate;

    /// <summary>
    /// Draws every mesh referenced by _node, then recurses into its children. _mat is the
    /// accumulated parent transform and is only read here.
    /// </summary>
    internal void recursiveRender (T_Scene _scene, T_ANode _node, ref T_aiMatrix4x4 _mat)
    {

      T_AssimpRenderer br = this;
      // A fresh context per call, so each node's meshes start with a default material and no
      // multipatch.
      RenderContext rc = default(RenderContext);
      var ctx = rc;
      ctx._scene= _scene ;

      int j  ;

      int typesystem2_I;

      T_AMesh mesh ;
      int c;
      DRAROVEL_PartType curr_part_type;
      DRAROVEL_ShapeType shape_type = default( DRAROVEL_ShapeType);
      uint mesh_ind_index ; int i;

      DRAROVEL_Color Color;
      T_aiVector3D pp   , p ,  tex_coord ;
      DRAROVEL_Shape shp;
      uint ct;
      T_aiMatrix4x4  mat, rot_x  , buf_mat ;

      if ( _node == null ) return ;
      // World transform of this node, which is what the children receive.
      mat = T_aiMatrix4x4_Utils.Multiply(_node.Transformation, _mat) ;
      rot_x = T_aiMatrix4x4_Utils .Rotation( vRotate) ;


      // The user rotation is applied only to this node's vertex matrix; children get mat, not
      // buf_mat, so the rotation is not compounded down the tree.
      buf_mat = T_aiMatrix4x4_Utils.Multiply(mat, rot_x);

      if ( _node.MeshIndices   != null ) {

        foreach  (var  _mesh_ind_index in _node.MeshIndices  )
        {
          mesh_ind_index = _mesh_ind_index  ;
          // Mesh indices that point past the scene's mesh list are skipped rather than throwing.
          if ( mesh_ind_index >= ( uint ) ctx._scene.Meshes.Count )
          continue;
          mesh = ctx._scene.Meshes [ ( int  ) mesh_ind_index ];
          // Bit 0x01 maps to points, 0x02 to arcs, and 0x04 or 0x08 to multipatches; the earlier
          // tests win when several bits are set.
          if  ( (mesh.PrimitiveTypes & 0x01)  !=  0 ) {

            shape_type = DRAROVEL_ShapeType.Point ;
          }
          else if  ( (mesh.PrimitiveTypes & 0x02)  !=  0 ) {

            shape_type = DRAROVEL_ShapeType.Arc ;
          }
          else if ( ( (mesh.PrimitiveTypes & 0x08)  !=  0)  ||  ( (mesh.PrimitiveTypes & 0x04)  !=  0) )   {
            shape_type = DRAROVEL_ShapeType.MultiPatch ;
          }
          if  ( (mesh.PrimitiveTypes & 0x04)  !=  0 ) {

            curr_part_type = DRAROVEL_PartType.Triangle ;
          }
          else {

            curr_part_type = DRAROVEL_PartType.Ring ;
          }
          if  ( mesh.Faces   != null )
          {

            shp = oLayer.CreateShape (shape_type);
            // The shape stays locked while all its points are added and is unlocked after the face
            // loop.
            shp.Lock(DRAROVEL_Lock.Projection);
            shp.AddPart () ;
            if  (shape_type == DRAROVEL_ShapeType.MultiPatch) {
              ctx.mshp = shp  as DRAROVEL_ShapeMultiPatch;
            }
            else {
              ctx.mshp = null;
            }
            // The index count of the first face decides the type of the first part, replacing the
            // value chosen from the primitive bits.
            j = mesh.Faces [  0  ].Indices  !=   null ?  mesh.Faces [  0  ].Indices  .Length : 0;
            if  ( j == 3 ) {

              curr_part_type = DRAROVEL_PartType.Triangle ;
            }
            else {

              curr_part_type = DRAROVEL_PartType.Ring ;
            }
            i = 1 ;

            shp.SetPartType (i - 1, curr_part_type);
            // Normals, colors and texture buffers exist only on multipatches, so all of this needs
            // a multipatch and UseMaterials.
            if (ctx.mshp != null && br.UseMaterials )
            {
              ApplyMaterial (ref ctx , ctx._scene.Materials [ mesh .MaterialIndex ]);

              if  ( mesh.HasTextureCoords )
              {
                ctx.mshp.HasTextures = true ;
                ctx.mshp.Textures.Resize ( ( int  ) (1) , ( int  ) (   12 * mesh.Faces .Count ) , ( int  ) (2)) ;
                ctx.mshp.Textures.SetPartOffset ((int)(0), (int) (0)) ;
              }
              if  ( mesh.HasNormals )
              {
                ctx.mshp.HasNormals = true ;
                ctx.mshp.Normals.Resize ( ( int  ) (   mesh.Normals .Count ) ) ;
                // Normals are copied one-to-one by mesh index, not per face corner.
                for  ( typesystem2_I =   (int) (0) ; typesystem2_I <= ( int  ) ( mesh.Normals .Count -1) ; typesystem2_I++ )
                {
                  i = typesystem2_I ;
                  pp = mesh.Normals [  i  ];

                  ctx.mshp.Normals [  i  ]= __Global.GisSingleVector ( (float  ) (pp.x), (float  ) (pp.y), (float  ) (pp.z)) ;
                }
              }

              if  ( mesh.HasColors )
              {
                ctx.mshp.HasVertexColors = true ;
                ctx.mshp.VertexColors.Resize ( ( int  ) (1) , ( int  ) ( 3 *   mesh.Faces .Count)) ;
                ctx.mshp.VertexColors.SetPartOffset ((int)(0), (int) (0)) ;
              }
            }

            // vColorIndex and vTextCoordIndex advance once per written corner, so colors and
            // texture coordinates stay in the same order as the added points.
            c = 0 ;
            var vColorIndex = 0;
            var vTextCoordIndex = 0;
            var firstFace = true;
            if ( mesh.Faces != null )
            foreach  (var  _Face in mesh .Faces  )
            {
              T_Face Face = default( T_Face);
              Face = _Face  ;
              j = Face.Indices   != null ? Face.Indices.Length : 0 ;

              // Consecutive triangles share one Triangle part, and every non-triangle face after
              // the first opens its own Ring part. For example, faces tri, tri, quad, quad, tri
              // give four parts: Triangle(2), Ring, Ring, Triangle.
              if  ( j == 3 )
              {
                if  ( curr_part_type != DRAROVEL_PartType.Triangle )
                {

                  curr_part_type = DRAROVEL_PartType.Triangle ;

                  shp.AddPart () ;
                  i++ ;


                  shp.SetPartType (i - 1, curr_part_type);
                }
              }
              else
              {

                curr_part_type = DRAROVEL_PartType.Ring ;
                // The first face reuses the part created before the loop instead of adding a new
                // one.
                if ( !firstFace )
                {
                  shp.AddPart () ;
                  i++ ;


                  shp.SetPartType (i - 1, curr_part_type);
                }
              }
              firstFace = false;
              for  (typesystem2_I =  (int) (0) ; typesystem2_I <= ( int  ) ( j -1) ; typesystem2_I++ )
              {
                c = typesystem2_I ;
                ct = Face.Indices [  c ] ;
                // An out-of-range vertex index skips the whole corner, including its color and
                // texture coordinate, so those counters do not advance.
                if ( ct >= ( uint ) mesh.Vertices.Count )
                continue;
                if  ( br.UseMaterials )
                {

                  if  ( ctx.mshp != null && mesh.HasColors )
                  {

                    // Colors come only from the first color set and are converted to 8-bit ARGB.
                    Color = ToColor (ref ctx ,  mesh.Colors [0][ ( int ) ct ]) ;
                    ctx.mshp .VertexColors.SetVertexColor (vColorIndex, Color.ARGB);++vColorIndex;
                  }

                  if  ( ctx.mshp != null && mesh.HasTextureCoords  && ctx.mshp.HasMaterials)
                  {
                    tex_coord = mesh.TextureCoords [0][ ( int ) ct ] ;
                    ctx.mshp .Textures.SetTextureCoord (vTextCoordIndex, ( float  ) (tex_coord.x)) ;++vTextCoordIndex;

                    // The v coordinate is flipped (1 - v), so v = 0.25 is stored as 0.75.
                    ctx.mshp .Textures.SetTextureCoord (vTextCoordIndex, ( float  ) (1 - tex_coord.y)) ;++vTextCoordIndex;
                  }
                }

                // Transforms the vertex, then scales and translates it per axis. For p = (1, 2,
                // 3), scale (2, 2, 2) and translate (10, 0, 0), order 0 gives (12, 4, 6) and order
                // 1 gives (12, 6, 4).
                p = T_aiMatrix4x4_Utils .Multiply( buf_mat, mesh.Vertices [ ( int ) ct ]) ;
                switch  (br.AxisOrder)
                {
                  case 0 :
                  {

                  shp.AddPoint3D( __Global.GisPoint3D(  (p.x * vScale.X) +  vTranslate.X,  (p.y * vScale.Y) +  vTranslate.Y,  (p.z * vScale.Z) +  vTranslate.Z,0)) ;
                  break;
                  }
                  case 1 :
                  {

                  shp.AddPoint3D( __Global.GisPoint3D(  (p.x * vScale.X) +  vTranslate.X,  (p.z * vScale.Y) +  vTranslate.Y,  (p.y * vScale.Z) +  vTranslate.Z,0)) ;
                  break;
                  }
                }
              }
            }

            shp.Unlock () ;
            // Needs the "name" field that Render adds before recursing.
            shp.SetField ("name", _node.Name) ;
            if  ( ( br.UseMaterials )  &&  ( ctx.mshp != null ) )   {
              // Part descriptors are added only when both normals and either colors or texture
              // coordinates exist and a material was attached; every part gets the same
              // descriptor.
              if  ( ( ( mesh.  HasColors || mesh.  HasTextureCoords )  &&  mesh.  HasNormals )  &&  ( ctx.mshp.HasMaterials)  ) {
                ctx.mshp.HasPartDescriptors = true ;
                ctx.mshp.PartDescriptors.Resize ( ( int  ) ( shp.GetNumParts () )) ;
                for  ( typesystem2_I =   (int) (0) ; typesystem2_I <= ( int  ) ( shp.GetNumParts () -1) ; typesystem2_I++ )
                {
                  i = typesystem2_I ;
                  ctx.mshp.PartDescriptors [  i  ] =  __Global.GisPartDescriptor(6, 0, 0, 0) ;
                }
              }
            }

          }
        }
      }

      if  ( _node.Children   != null ) {
        for  ( typesystem2_I =   (int) (0) ; typesystem2_I <= ( int  ) ( _node.Children .Count -1) ; typesystem2_I++ )
        {
          j = typesystem2_I ;
          // Passes the node's world matrix, without the user rotation, as the parent transform.
          br.recursiveRender ( _scene , _node.Children [  j  ],  ref  mat      ) ;
        }
      }



    }

    /// <summary>
    /// Entry point: stores the target layer and renders the whole scene starting from the root node
    /// with an identity parent matrix.
    /// </summary>
    public void Render  ( T_Scene _scene , DRAROVEL_LayerVector _layer   )
    {

      T_AssimpRenderer br = this;
      oLayer = _layer  ;

      var mat = T_aiMatrix4x4_Utils .Indentity() ;

      // Adding the field only when FindField returns a negative value keeps repeated renders into
      // the same layer from creating duplicate fields.
      if  ( oLayer.FindField ("name") < 0 ) {

        oLayer.AddField ("name", DRAROVEL_FieldType.String, 1, 0) ;
      }

      br.recursiveRender ( _scene , _scene.RootNode ,  ref  mat      ) ;
    }

    public bool UseMaterials
    {

      get{ return bUseMaterials;}
      set{ bUseMaterials = value;}
    }
    public int AxisOrder
    {

      get{ return iAxisOrder;}
      set{ iAxisOrder = value;}
    }
    public DRAROVEL_SingleVector Translate
    {

      get{ return vTranslate;}
      set{ vTranslate = value;}
    }
    public DRAROVEL_SingleVector Scale
    {

      get{ return vScale;}
      set{ vScale = value;}
    }
    public DRAROVEL_SingleVector Rotate
    {

      get{ return vRotate;}
      set{ vRotate = value;}
    }
    /// <summary>
    /// Scales each 0 to 1 channel by 255 and truncates, in A, R, G, B order; 0.5 becomes 127.
    /// </summary>
    public static DRAROVEL_Color ToColor (ref RenderContext ctx ,    T_aiColor4D _color  )
    {
        DRAROVEL_Color Result = default( DRAROVEL_Color  ) ;

      Result = DRAROVEL_Color.FromARGB ((byte)LorlaRel.RTL.__Global.TruncS (_color.a * 255),(byte)LorlaRel.RTL.__Global.TruncS (_color.r * 255), (byte)LorlaRel.RTL.__Global.TruncS (_color.g * 255), (byte)LorlaRel.RTL.__Global.TruncS (_color.b * 255))  ;

      return Result;
    }

    /// <summary>
    /// Copies the float channels unchanged, for the material color slots.
    /// </summary>
    public static DRAROVEL_SingleColor ToSingleColor (ref RenderContext ctx ,    T_aiColor4D _color  )
    {
        DRAROVEL_SingleColor Result = default( DRAROVEL_SingleColor  ) ;

      Result .r=  _color.r;
      Result .g=  _color.g;
      Result .b=  _color.b;
      Result .a=  _color.a;
      return Result;
    }

    /// <summary>
    /// Restores default values before each material is built, so no property from an earlier mesh
    /// carries over. MaterialColors is sized to six slots, each opaque black.
    /// </summary>
    public static void ResetMaterial (ref RenderContext ctx  )
    {

      ctx.material.HasColor = false;
      ctx.material.Color = DRAROVEL_Color.White;
      ctx.material.HasEdgeColor = false;
      ctx.material.EdgeColor = DRAROVEL_Color.Black;
      ctx.material.HasEdgeWidth = false;
      ctx.material.EdgeWidth = 0;
      ctx.material.HasTransparency = false;
      ctx.material.Transparency = 0;
      ctx.material.HasShininess = false;
      ctx.material.Shininess = 0;
      ctx.material.HasCullBackFaces = false;
      ctx.material.SharedTextureIndex = 0;
      ctx.material.HasSharedTexture = false;
      ctx.material.Bpp = 0;
      ctx.material.CompressionType = DRAROVEL_CompressionType.None;
      ctx.material.HasTextureMap = false;
      ctx.material.Width = 0;
      ctx.material.Height = 0;
      ctx.material.Size = 0;
      ctx.material.Buffer = null;
      ctx.material.HasMaterialColor = false;
      Array.Resize(ref ctx.material.MaterialColors, 6);
      ctx.material.MaterialColors[0] = __Global.GisSingleColor(0, 0, 0, 1.0f);
      ctx.material.MaterialColors[ 1] = __Global .GisSingleColor ( 0, 0, 0, 1.0f) ;
      ctx.material.MaterialColors[ 2] = __Global .GisSingleColor ( 0, 0, 0, 1.0f) ;
      ctx.material.MaterialColors[ 3] = __Global .GisSingleColor ( 0, 0, 0, 1.0f) ;
      ctx.material.MaterialColors[ 4] = __Global .GisSingleColor ( 0, 0, 0, 1.0f) ;
      ctx.material.MaterialColors[ 5] = __Global .GisSingleColor ( 0, 0, 0, 1.0f) ;
    }

    /// <summary>
    /// Fills the texture map of ctx.material from either an embedded scene texture or an image
    /// file, as 32-bit ARGB pixels of width * height * 4 bytes.
    /// </summary>
    public static void LoadTexture (ref RenderContext ctx ,    string _name   )
    {
      int i , j ;
      int[] pix = null;
      string path_from ;
      string s;

      s = LorlaRel.RTL.__Global.Trim ( _name) ;
      if  (LorlaRel.RTL.__Global.IsStringEmpty ( s) )
      return ;
      // A name that starts with an asterisk refers to an embedded texture by index; only the
      // single character after the asterisk is parsed, so "*3" selects texture 3.
      if (LorlaRel.RTL.__Global.Pos("*", s) == 0)
      {
        if (s.Length < 2)
        return;
        i = LorlaRel.RTL.__Global.StrToInt(s[1].ToString());
        if ((ctx._scene.Textures != null) && (i >= 0) && (i < ctx._scene.Textures.Count))
        {
          var tex = ctx._scene .Textures[ i ];
          if ( !tex .IsCompressed )
          {
            ctx.material.Bpp = 4;
            ctx.material.Width = (int)(tex.Width);
            ctx.material.Height = (int)(tex.Height);
            // Uncompressed embedded data is copied directly as 4 bytes per pixel.
            ctx.material.Size = (int)(tex.Width * tex.Height * 4);
            j = (int)(tex.Width * tex.Height * 4);
            Array.Resize(ref ctx.material.Buffer, j);
            Buffer.BlockCopy(tex.NonCompressedData, 0, ctx.material.Buffer, 0, (int)(tex.Width * tex.Height * 4));
          }
          else
          {
            // Compressed embedded data is decoded through a bitmap loaded from a memory stream and
            // then read back as ARGB pixels.
            var bitmap = new DRAROVEL_Bitmap();
            try
            {
              using (var ms = new MemoryStream())
              {
                ms.Write(tex.CompressedData, tex.CompressedData != null ? tex.CompressedData.Length : 0);
                ms.Position = 0;
                bitmap.LoadFromStream(ms);
              }
              ctx.material.Bpp = 4;
              ctx.material.Width = bitmap.Width;
              ctx.material.Height = bitmap.Height;
              ctx.material.Size = bitmap.Width * bitmap.Height * 4 ;
              j = bitmap.Width * bitmap.Height * 4 ;
              Array.Resize(ref ctx.material.Buffer, j);
              bitmap.LockPixels(ref pix, false, DRAROVEL_BitmapFormat.ARGB, DRAROVEL_BitmapLinesOrder.Native);
              try
              {
                Buffer.BlockCopy(pix, 0, ctx.material.Buffer, 0, bitmap .Width * bitmap.Height * 4);
              }
              finally
              {
                bitmap.UnlockPixels();
              }
            }
            finally
            {
              // FreeObject takes an object by ref, so the bitmap is passed through a temporary
              // variable.
              object obj = bitmap;
              LorlaRel.RTL.__Global.FreeObject (ref obj) ;
              bitmap = obj as DRAROVEL_Bitmap;
            }
          }

          ctx.material.CompressionType = DRAROVEL_CompressionType.ARGB;
          ctx.material.HasTextureMap = true;
        }
      }
      else
      {

        // First looks for the file relative to the scene file's folder, then falls back to the
        // bare file name.
        path_from = __Global.GetPathAbsolute (__Global.GetFilePath ( ctx._scene .Path) ,  s) ;

        if  (  ! __Global.SafeFileExists ( path_from) )
        path_from = __Global.GetFileName ( s) ;
        if  (__Global.SafeFileExists ( path_from) )
        {
          var bitmap = new DRAROVEL_Bitmap();
          try
          {
            try
            {
              // Any exception while loading or copying is swallowed, so a broken file leaves
              // HasTextureMap as it was.
              bitmap.LoadFromFile(path_from);
              ctx.material.Bpp = 4;
              ctx.material.Width = bitmap.Width;
              ctx.material.Height = bitmap.Height;
              ctx.material.Size = bitmap.Width * bitmap.Height * 4 ;
              j = bitmap.Width * bitmap.Height * 4 ;
              Array.Resize(ref ctx.material.Buffer, j);
              bitmap.LockPixels(ref pix, false, DRAROVEL_BitmapFormat.ARGB, DRAROVEL_BitmapLinesOrder.Native);
              try
              {
                Buffer.BlockCopy(pix, 0, ctx.material.Buffer, 0, bitmap .Width * bitmap.Height * 4);
              }
              finally
              {
                bitmap.UnlockPixels();
              }
              ctx.material.CompressionType = DRAROVEL_CompressionType.ARGB;
              ctx.material.HasTextureMap = true;
            }
            catch (Exception)
            {
              ;
            }
          }
          finally
          {
            object obj = bitmap;
            LorlaRel.RTL.__Global.FreeObject (ref obj) ;
            bitmap = obj as DRAROVEL_Bitmap;
          }
        }
      }
    }

    /// <summary>
    /// Maps one property, matched by name substring, into ctx.material. The diffuse, ambient,
    /// specular, emissive, transparent and reflective colors fill MaterialColors slots 0 to 5.
    /// </summary>
    public static void ApplyMaterialProperty (ref RenderContext ctx ,    T_MaterialProperty _mp   )
    {

      // Diffuse also becomes the flat color of the material.
      if  (LorlaRel.RTL.__Global.Pos("$clr.diffuse,0,0", _mp .Name) >= 0 )
      {
          ctx.material.HasMaterialColor = true;
          ctx.material.MaterialColors[0] = ToSingleColor (ref ctx , _mp .AsColor()) ;
          ctx.material.HasColor = true;
          ctx.material.Color = ToColor (ref ctx , _mp .AsColor()) ;
      }
      else if  (LorlaRel.RTL.__Global.Pos("$clr.ambient,0,0", _mp .Name) >= 0 )
      {

          ctx.material.HasMaterialColor = true;
          ctx.material.MaterialColors[1] = ToSingleColor (ref ctx , _mp .AsColor()) ;
      }
      else if  (LorlaRel.RTL.__Global.Pos("$clr.specular,0,0", _mp .Name) >= 0 )
      {

          ctx.material.HasMaterialColor = true;
          ctx.material.MaterialColors[2] = ToSingleColor (ref ctx , _mp .AsColor()) ;
      }
      else if  (LorlaRel.RTL.__Global.Pos("$clr.emissive,0,0", _mp .Name) >= 0 )
      {

          ctx.material.HasMaterialColor = true;
          ctx.material.MaterialColors[3] = ToSingleColor (ref ctx , _mp .AsColor()) ;
      }
      else if  (LorlaRel.RTL.__Global.Pos("$clr.transparent,0,0", _mp .Name) >= 0 )
      {

          ctx.material.HasMaterialColor = true;
          ctx.material.MaterialColors[4] = ToSingleColor (ref ctx , _mp .AsColor()) ;
      }
      else if  (LorlaRel.RTL.__Global.Pos("$clr.reflective,0,0", _mp .Name) >= 0 )
      {

          ctx.material.HasMaterialColor = true;
          ctx.material.MaterialColors[5] = ToSingleColor (ref ctx , _mp .AsColor()) ;
      }
      else if  (LorlaRel.RTL.__Global.Pos("$mat.opacity,0,0", _mp .Name) >= 0 )
      {
      }
      else if  (LorlaRel.RTL.__Global.Pos("$mat.shininess,0,0", _mp .Name) >= 0 )
      {

          ctx.material.HasShininess = true;
          // Shininess is scaled by 100 and truncated, so 0.25 becomes 25.
          ctx.material.Shininess =   (byte) ( (LorlaRel.RTL.__Global.TruncS (_mp .AsFloat() * 100))) ;
      }
    }

    /// <summary>
    /// Rebuilds ctx.material from the material's properties and, for multipatches, stores it as the
    /// shape's only material.
    /// </summary>
    public static void ApplyMaterial (ref RenderContext ctx ,    T_Material _material   )
    {

      T_MaterialProperty mp;

      // A material without properties returns before the reset, so nothing is attached to the
      // shape.
      if  ( (_material.Properties == null) )
      return;

      ResetMaterial(ref ctx) ;
      if (_material.Properties != null)
      foreach (var _mp_tmp in _material.Properties)
      {
        mp = _mp_tmp.Value ;
        // Texture file properties go to LoadTexture; every other property goes to
        // ApplyMaterialProperty.
        if  (LorlaRel.RTL.__Global.Pos("$tex.file", mp .Name) >= 0 )
        {
          LoadTexture(ref ctx,  mp .AsString()) ;
        }
        else
        {
          ApplyMaterialProperty(ref ctx,  mp ) ;
        }

      }

      if  ( ctx.mshp != null)
      {
        ctx.mshp .HasMaterials = true ;
        ctx.mshp .Materials.Resize(1);

        ctx.mshp .Materials[0] = ctx.material;
      }
    }
}
}
