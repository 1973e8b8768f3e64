/*
 * Walks a parsed scene's node tree and turns each mesh a node references into one shape on a
 * vector layer. AtYW stores the target layer, makes sure the "name" and "parent" fields exist, and
 * starts ParseNode at the scene's ItIL node with the matrix from GTh.gtfb; ParseNode then recurses
 * into child nodes, passing each its own node matrix. Each point added is transformed by a matrix
 * built from the node matrices and the geoid vector, then scaled, offset and reordered by
 * AxisOrder. When AtY3 is true and a mesh becomes a multipatch, a ParseContext made for each
 * ParseNode call carries the scene, the shape and a material that ParseMaterial resets and fills
 * from color entries and textures. Scale, offset, geoid, axis order and the AtY3 flag are read
 * while parsing, so they must be set before AtYW is called.
 */
using System;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace Internal
{
	/// <summary>
	/// Builds shapes of a vector layer from a parsed 3D scene.
	/// </summary>
	internal class yTo
	{

        #region Types

            #region ParseContext
            /// <summary>
            /// State handed by ref to the static helpers so they can reach the scene, the material
            /// being built, the current multipatch and the owning instance without extra
            /// parameters.
            /// </summary>
            internal struct ParseContext
            {
                /// <summary>
                /// Material being assembled for the current mesh; ResetMaterial clears it before
                /// each ParseMaterial fills it.
                /// </summary>
                public LorlaRel.RENNORIX.DRAROVEL_Material material;
                public zTW _scene;
                /// <summary>
                /// The current shape as a multipatch, or null when the mesh became a point or arc
                /// shape; helpers test it for null before writing textures, normals, colors or
                /// materials.
                /// </summary>
                public LorlaRel.RENNORIX.DRAROVEL_ShapeMultiPatch mshp;
                /// <summary>
                /// Gives the static ParseAttributes access to the owner's layer field.
                /// </summary>
                public yTo owner;
            };
            #endregion
        #endregion

            #region Properties

            /// <summary>
            /// Only 0 and 1 are handled when points are added; with any other value the switch in
            /// ParseNode adds no point.
            /// </summary>
            int axisOrder;
            /// <summary>
            ///  Axis order X,Y,Z=0 or X,Z,Y=1.
            /// </summary>
            public int AxisOrder
            {
              get
              {
                return axisOrder;
              }
              set
              {
                axisOrder = value;
              }
            }

            /// <summary>
            /// Gates all material, texture, normal, vertex color and part descriptor output in
            /// ParseNode; with it false only geometry and fields are written.
            /// </summary>
            bool extrude3D;
            /// <summary>
            ///   3D meaning: True if extrude objects to 3D.
            /// </summary>
            /// <returns>
            ///   True if extrude objects to 3D.
            /// </returns>
            public bool AtY3(
            )
            {
              return extrude3D;
            }

            /// <summary>
            ///   3D meaning: True if extrude objects to 3D.
            /// </summary>
            /// <param name="a">
            ///   True if extrude objects to 3D.
            /// </param>
            public void vtYK(bool a)
            {
              extrude3D = a;
            }

            /// <summary>
            /// Multiplied into each transformed point component before offset is added, per axis of
            /// the output point.
            /// </summary>
            LorlaRel.RENNORIX.DRAROVEL_SingleVector scale;
            /// <summary>
            ///  Export scale vector.
            /// </summary>
            public LorlaRel.RENNORIX.DRAROVEL_SingleVector Scale
            {
              get
              {
                return scale;
              }
              set
              {
                scale = value;
              }
            }

            /// <summary>
            /// Added after scaling, so output = component * scale + offset; for example component 2
            /// with scale 0.5 and offset 100 gives 101.
            /// </summary>
            LorlaRel.RENNORIX.DRAROVEL_SingleVector offset;
            /// <summary>
            ///   Offset vector.
            /// </summary>
            /// <returns>
            ///  Offset vector.
            /// </returns>
            public LorlaRel.RENNORIX.DRAROVEL_SingleVector KtYT(
            )
            {
              return offset;
            }

            /// <summary>
            ///   Offset vector.
            /// </summary>
            /// <param name="a">
            ///   Offset vector.
            /// </param>
            public void UtY9(LorlaRel.RENNORIX.DRAROVEL_SingleVector a)
            {
              offset = a;
            }

            /// <summary>
            /// Turned into a matrix by GTh.Ctfe at the start of every ParseNode call and combined
            /// with that node's matrix.
            /// </summary>
            LorlaRel.RENNORIX.DRAROVEL_SingleVector geoid;
            /// <summary>
            ///   Geoid vector.
            /// </summary>
            /// <returns>
            ///  Geoid vector.
            /// </returns>
            public LorlaRel.RENNORIX.DRAROVEL_SingleVector AtYp(
            )
            {
              return geoid;
            }

            /// <summary>
            ///   Geoid vector.
            /// </summary>
            /// <param name="a">
            ///   Geoid vector.
            /// </param>
            public void WtY7(LorlaRel.RENNORIX.DRAROVEL_SingleVector a)
            {
              geoid = a;
            }
            #endregion

            #region Private

            /// <summary>
            /// Builds a byte color by scaling each float channel by 255 and truncating; for example
            /// 1.0 gives 255 and 0.5 gives 127.5, truncated to 127. BtfD goes to the first (alpha)
            /// argument of FromARGB, then wtfn, Rtf8 and ltfa.
            /// </summary>
            static LorlaRel.RENNORIX.DRAROVEL_Color ToColor(
            ref yTo.ParseContext context ,
            JTT value
            )
            {
              LorlaRel.RENNORIX.DRAROVEL_Color result=LorlaRel.RENNORIX.DRAROVEL_Color.FromARGB((byte)(LorlaRel.RTL.__Global.TruncS((value.BtfD*255f))),(byte)(LorlaRel.RTL.__Global.TruncS((value.wtfn*255f))),(byte)(LorlaRel.RTL.__Global.TruncS((value.Rtf8*255f))),(byte)(LorlaRel.RTL.__Global.TruncS((value.ltfa*255f))));
              return result;
            }

            /// <summary>
            /// Keeps the float channels unscaled, with the same channel mapping as ToColor, so BtfD
            /// again becomes alpha.
            /// </summary>
            static LorlaRel.RENNORIX.DRAROVEL_SingleColor ToSingleColor(
            ref yTo.ParseContext context ,
            JTT value
            )
            {
              LorlaRel.RENNORIX.DRAROVEL_SingleColor result;
              result.r=value.wtfn;
              result.g=value.Rtf8;
              result.b=value.ltfa;
              result.a=value.BtfD;
              return result;
            }

            /// <summary>
            /// Puts every material flag and value back to its default so nothing from a previous
            /// mesh leaks into the next one parsed with the same context.
            /// </summary>
            static void ResetMaterial(
            ref yTo.ParseContext context
            )
            {
              context.material.HasColor=false;
              context.material.Color=LorlaRel.RENNORIX.DRAROVEL_Color.White;
              context.material.HasEdgeColor=false;
              context.material.EdgeColor=LorlaRel.RENNORIX.DRAROVEL_Color.Black;
              context.material.HasEdgeWidth=false;
              context.material.EdgeWidth=0;
              context.material.HasTransparency=false;
              context.material.Transparency=0;
              context.material.HasShininess=false;
              context.material.Shininess=0;
              context.material.HasCullBackFaces=false;
              context.material.SharedTextureIndex=0;
              context.material.HasSharedTexture=false;
              context.material.Bpp=0;
              context.material.CompressionType=LorlaRel.RENNORIX.DRAROVEL_CompressionType.None;
              context.material.HasTextureMap=false;
              context.material.Width=0;
              context.material.Height=0;
              context.material.Size=0;
              context.material.Buffer=null;
              context.material.HasMaterialColor=false;
              // Array.Resize creates a six-slot array when MaterialColors is null, so the writes
              // to indices 0 to 5 below and in ParseColor always have room.
              System.Array.Resize(ref context.material.MaterialColors,6);
              context.material.MaterialColors[0]=LorlaRel.RENNORIX.__Global.GisSingleColor(0f,0f,0f,1f);
              context.material.MaterialColors[1]=LorlaRel.RENNORIX.__Global.GisSingleColor(0f,0f,0f,1f);
              context.material.MaterialColors[2]=LorlaRel.RENNORIX.__Global.GisSingleColor(0f,0f,0f,1f);
              context.material.MaterialColors[3]=LorlaRel.RENNORIX.__Global.GisSingleColor(0f,0f,0f,1f);
              context.material.MaterialColors[4]=LorlaRel.RENNORIX.__Global.GisSingleColor(0f,0f,0f,1f);
              context.material.MaterialColors[5]=LorlaRel.RENNORIX.__Global.GisSingleColor(0f,0f,0f,1f);
            }

            /// <summary>
            /// Returns the index of a texture in the scene's stIO list, or -1 when the list is null
            /// or nothing matches.
            /// </summary>
            static int FindTexture(
            ref yTo.ParseContext context ,
            string name
            )
            {
              int i;int result;
              result=-(1);
              if(context._scene.stIO==null)
               return result;
              // A name whose first character is '*' is read as an index: only the second character
              // is converted, so "*2" gives 2, and an index at or past the list count gives -1.
              if(LorlaRel.RTL.__Global.Pos((new string('*',1)),name)==0)
              {
                result=LorlaRel.RTL.__Global.StrToInt((new string(name[1],1)));
                if(result>=context._scene.stIO.Count)
                 result=-(1);
              }
              else
              {
                // Otherwise a linear search by exact name; the first match wins and an empty list
                // leaves the result at -1.
                int last=context._scene.stIO.Count-1;
                i=0;
                if(i<=last)
                {
                  last++;
                  do
                  {
                    if(context._scene.stIO[i].htIf==name)
                    {
                      result=i;
                      break;
                    }
                    i++;
                  }
                  while(i!=last);
                }
              }
              return result;
            }

            /// <summary>
            ///   Load texture from file.
            /// </summary>
            /// <param name="context">
            ///   3mx scene object
            /// </param>
            /// <param name="fileName">
            ///   file name
            /// </param>
            static void LoadTexture(
            ref yTo.ParseContext context ,
            string fileName
            )
            {
              string path;
              LorlaRel.RENNORIX.DRAROVEL_Bitmap bmp;
              int[] pixels=null;
              QTO texture;
              System.IO.MemoryStream stream;
              object obj;
              int size;
              // Surrounding blanks are stripped before lookup, and an empty name leaves the
              // material without a texture.
              fileName = LorlaRel.RTL.__Global.Trim(fileName);
              if (LorlaRel.RTL.__Global.IsStringEmpty(fileName))
                return;
              int index;
              index=FindTexture(ref context,fileName);
              // A texture held in the scene takes priority over any file on disk with the same
              // name.
              if(index>-1)
              {
                texture=context._scene.stIO[index];
                // When ktIa is false, etIr is copied as raw pixels of RtID * ktIF * 4 bytes; for
                // example a 2 by 3 texture copies 24 bytes.
                if(!texture.ktIa)
                {
                  context.material.Bpp=4;
                  context.material.Width=(int)(texture.RtID);
                  context.material.Height=(int)(texture.ktIF);
                  context.material.Size=(int)((texture.RtID*texture.ktIF*4));
                  size = (int)(texture.RtID * texture.ktIF * 4);
                  System.Array.Resize(ref context.material.Buffer, size);
                  Buffer.BlockCopy(texture.etIr, 0, context.material.Buffer, 0, (int)(texture.RtID*texture.ktIF*4));
                }
                else
                {
                  bmp=new LorlaRel.RENNORIX.DRAROVEL_Bitmap();
                  try
                  {
                    stream = new System.IO.MemoryStream();
                    try
                    {
                      // Otherwise the ntIS bytes are written to a memory stream and rewound to
                      // position 0 so the bitmap decoder reads them from the start.
                      LorlaRel.RTL.TStreamExtender.Write(stream, texture.ntIS, texture.ntIS != null ? ((System.Array)texture.ntIS).Length : 0);
                      stream.Position = 0L;
                      bmp.LoadFromStream(stream);
                    }
                    finally
                    {
                      obj = stream;
                      LorlaRel.RTL.__Global.FreeObject(ref obj);
                      stream = (System.IO.MemoryStream)obj;
                    }
                    context.material.Bpp=4;
                    context.material.Width=(int)(bmp.Width);
                    context.material.Height=(int)(bmp.Height);
                    context.material.Size=(int)((bmp.Width*bmp.Height*4));
                    size = (int)(bmp.Width * bmp.Height * 4);
                    System.Array.Resize(ref context.material.Buffer, size);
                    // The locked ARGB pixels are ints, so copying Width * Height * 4 bytes moves
                    // exactly one int per pixel.
                    bmp.LockPixels(ref pixels,false,LorlaRel.RENNORIX.DRAROVEL_BitmapFormat.ARGB,LorlaRel.RENNORIX.DRAROVEL_BitmapLinesOrder.Native);
                    try
                    {
                      Buffer.BlockCopy(pixels, 0, context.material.Buffer, 0, (int)(bmp.Width*bmp.Height*4));
                    }
                    finally{bmp.UnlockPixels();}
                  }
                  finally
                  {
                    obj = bmp;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    bmp=(LorlaRel.RENNORIX.DRAROVEL_Bitmap)obj;
                  }
                }
                // Both branches that use the scene's list end here and mark the material as
                // holding an uncompressed ARGB texture map.
                context.material.CompressionType=LorlaRel.RENNORIX.DRAROVEL_CompressionType.ARGB;
                context.material.HasTextureMap=true;
              }
              else
              {
                // A texture not found in the scene is looked up as a file relative to the folder
                // of the scene's htI2 path.
                path=LorlaRel.RENNORIX.__Global.GetPathAbsolute(LorlaRel.RENNORIX.__Global.GetFilePath(context._scene.htI2),fileName);
                if(!LorlaRel.RENNORIX.__Global.SafeFileExists(path))
                {
                  // When that path does not exist, the bare file name without its folder is tried
                  // instead.
                  path=LorlaRel.RENNORIX.__Global.GetFileName(fileName);
                }
                if(LorlaRel.RENNORIX.__Global.SafeFileExists(path))
                {
                  bmp=new LorlaRel.RENNORIX.DRAROVEL_Bitmap();
                  try
                  {
                    {
                      try
                      {
                        // Any exception while loading or copying is caught and dropped, so a bad
                        // file leaves HasTextureMap as false and parsing goes on.
                        bmp.LoadFromFile(path);
                        context.material.Bpp=4;
                        context.material.Width=(int)(bmp.Width);
                        context.material.Height=(int)(bmp.Height);
                        context.material.Size=(int)((bmp.Width*bmp.Height*4));
                        size = (int)(bmp.Width * bmp.Height * 4);
                        System.Array.Resize(ref context.material.Buffer, size);
                        bmp.LockPixels(ref pixels,false,LorlaRel.RENNORIX.DRAROVEL_BitmapFormat.ARGB,LorlaRel.RENNORIX.DRAROVEL_BitmapLinesOrder.Native);
                        try
                        {
                          Buffer.BlockCopy(pixels, 0, context.material.Buffer, 0, (int)(bmp.Width*bmp.Height*4));
                        }
                        finally{bmp.UnlockPixels();}
                        context.material.CompressionType=LorlaRel.RENNORIX.DRAROVEL_CompressionType.ARGB;
                        context.material.HasTextureMap=true;
                      }
                      catch(Exception)
                      {}
                    }
                  }
                  finally
                  {
                    obj = bmp;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    bmp=(LorlaRel.RENNORIX.DRAROVEL_Bitmap)obj;
                  }
                }
              }
            }

            /// <summary>
            ///   Parse color data.
            /// </summary>
            /// <param name="context">
            ///   3mx scene object
            /// </param>
            /// <param name="property">
            ///   material2Real block
            /// </param>
            static void ParseColor(
            ref yTo.ParseContext context ,
            TTm property
            )
            {
              // Matches the property key by substring, and only the first matching branch runs.
              // Indices 0 to 5 of MaterialColors hold diffuse, ambient, specular, emissive,
              // transparent and reflective colors.
              if(LorlaRel.RTL.__Global.Pos("$clr.diffuse,0,0",(property.xtIC))>=0)
              {
                context.material.HasMaterialColor=true;
                context.material.MaterialColors[0]=(ToSingleColor(ref context,property.WtIw()));
                context.material.HasColor=true;
                // The diffuse color is the only one also stored as the byte color used for Color.
                context.material.Color=(ToColor(ref context,property.WtIw()));
              }
              else
              if(LorlaRel.RTL.__Global.Pos("$clr.ambient,0,0",(property.xtIC))>=0)
              {
                context.material.HasMaterialColor=true;
                context.material.MaterialColors[1]=(ToSingleColor(ref context,property.WtIw()));
              }
              else
              if(LorlaRel.RTL.__Global.Pos("$clr.specular,0,0",(property.xtIC))>=0)
              {
                context.material.HasMaterialColor=true;
                context.material.MaterialColors[2]=(ToSingleColor(ref context,property.WtIw()));
              }
              else
              if(LorlaRel.RTL.__Global.Pos("$clr.emissive,0,0",(property.xtIC))>=0)
              {
                context.material.HasMaterialColor=true;
                context.material.MaterialColors[3]=(ToSingleColor(ref context,property.WtIw()));
              }
              else
              if(LorlaRel.RTL.__Global.Pos("$clr.transparent,0,0",(property.xtIC))>=0)
              {
                context.material.HasMaterialColor=true;
                context.material.MaterialColors[4]=(ToSingleColor(ref context,property.WtIw()));
              }
              else
              if(LorlaRel.RTL.__Global.Pos("$clr.reflective,0,0",(property.xtIC))>=0)
              {
                context.material.HasMaterialColor=true;
                context.material.MaterialColors[5]=(ToSingleColor(ref context,property.WtIw()));
              }
              else
              if(LorlaRel.RTL.__Global.Pos("$mat.opacity,0,0",(property.xtIC))>=0)
              {}
              else
              if(LorlaRel.RTL.__Global.Pos("$mat.shininess,0,0",(property.xtIC))>=0)
              {
                context.material.HasShininess=true;
                // Shininess is scaled by 100 and truncated, so 0.25 gives 25; the byte cast keeps
                // values in range only for inputs up to 2.55.
                context.material.Shininess=(byte)(LorlaRel.RTL.__Global.TruncS(property.GtIE()*100f));
              }
            }

            /// <summary>
            ///   Parse material object.
            /// </summary>
            /// <param name="context">
            ///   3mx scene object
            /// </param>
            /// <param name="material">
            ///   material object
            /// </param>
            static void ParseMaterial(
            ref yTo.ParseContext context ,
            WT9 material
            )
            {
              // A material without a property list leaves the context material and the shape's
              // materials unchanged.
              if(material.xtI8==null)
                return;
              ResetMaterial(ref context);
              if(material.xtI8!=null)
              {
                foreach (var o in material.xtI8)
                {
                  TTm property = o.Value;
                  // Properties are handled in list order, so a later color entry for the same slot
                  // overwrites an earlier one.
                  if (LorlaRel.RTL.__Global.Pos("$tex.file", property.xtIC) >= 0)
                    LoadTexture(ref context, property.itIq());
                  else
                    ParseColor(ref context, property);
                }
              }

              // The shape ends up with one material; its HasMaterials flag later gates writing
              // texture coordinates.
              context.mshp.HasMaterials = true;
              context.mshp.Materials.Resize(1);
              context.mshp.Materials[0] = context.material;
            }

            /// <summary>
            ///   Parse attributes.
            /// </summary>
            /// <param name="context">
            ///   3mx scene object
            /// </param>
            /// <param name="shape">
            ///   result shape
            /// </param>
            /// <param name="section">
            ///   store section
            /// </param>
            static void ParseAttributes(
            ref yTo.ParseContext context ,
            LorlaRel.RENNORIX.DRAROVEL_Shape shape ,
            wTK section
            )
            {
              // Each attribute key missing from the layer is first added as a string field so
              // SetField has a column to write.
              if(section.ctcL!=null)
              {
                foreach(var l in section.ctcL)
                {
                  if(context.owner.layer.FindField(l.Key)==-1)
                  {
                    context.owner.layer.AddFieldInternal(l.Key,LorlaRel.RENNORIX.DRAROVEL_FieldType.String,1,0);
                  }
                  shape.SetField(l.Key,l.Value.ptc2);
                }
              }
            }
            #endregion
            #region Corporeal

            /// <summary>
            ///   Parse nodes.
            /// </summary>
            /// <param name="scene">
            ///   3mx scene object
            /// </param>
            /// <param name="node">
            ///   store section
            /// </param>
            /// <param name="matrix">
            ///   matrix to apply
            /// </param>
            internal void ParseNode(
             zTW scene ,
             zTH node ,
             ref vTX matrix
            )
            {
                yTo self = this;
                // A fresh context for each call: the material and mshp do not carry over from a
                // parent node's call.
                ParseContext ctx = new ParseContext(); ctx._scene = scene; ctx.owner = this;
                LorlaRel.RENNORIX.DRAROVEL_ShapeType shapeType = default(LorlaRel.RENNORIX.DRAROVEL_ShapeType);
                LorlaRel.RENNORIX.DRAROVEL_PartType partType;
                int index,partCount,colorIndex,texIndex;
                lTR mesh;
                int vertexCount;
             uint vertex;

             LorlaRel.RENNORIX.DRAROVEL_Shape shape;
             LorlaRel.RENNORIX.DRAROVEL_Color color;
             yTa normal,texCoord,point;
             vTX nodeMatrix,geoidMatrix,fullMatrix;

              // A null node adds nothing and stops the recursion on that branch.
              if(node==null)
              return;
              // The node's own matrix utcv is combined with the matrix handed down by the parent.
              nodeMatrix = GTh.ktfV(node.utcv, matrix);
              geoidMatrix = GTh.Ctfe(geoid);
              // Points use fullMatrix, which also includes the geoid matrix; children receive
              // nodeMatrix, so the geoid matrix is not passed down the tree.
              fullMatrix = GTh.ktfV(nodeMatrix, geoidMatrix);
              if(node.Ttcz!=null)
              {
                foreach(var meshIndex in node.Ttcz)
                {
                  mesh =ctx._scene.htI5[(int)meshIndex];
                  // Flag bits are checked in order, so bit 1 wins over bit 2, and both win over
                  // bits 4 and 8.
                  if((mesh.VtI6&1)!=0)
                  {
                    shapeType=LorlaRel.RENNORIX.DRAROVEL_ShapeType.Point;
                  }
                  else
                  if((mesh.VtI6&2)!=0)
                  {
                    shapeType=LorlaRel.RENNORIX.DRAROVEL_ShapeType.Arc;
                  }
                  else
                  if(((mesh.VtI6&8)!=0)||((mesh.VtI6&4)!=0))
                  {
                    shapeType=LorlaRel.RENNORIX.DRAROVEL_ShapeType.MultiPatch;
                  }
                  if((mesh.VtI6&4)!=0)
                  {
                    partType=LorlaRel.RENNORIX.DRAROVEL_PartType.Triangle;
                  }
                  else
                  {
                    partType=LorlaRel.RENNORIX.DRAROVEL_PartType.Ring;
                  }
                  // A mesh without a primitive list yields no shape.
                  if(mesh.OtIx!=null)
                  {
                    shape=layer.CreateShape(shapeType);
                    shape.Lock(LorlaRel.RENNORIX.DRAROVEL_Lock.Projection);
                    shape.AddPart();
                    // Only multipatch shapes get mshp; point and arc shapes skip every material,
                    // texture, normal and color step.
                    if(shapeType==LorlaRel.RENNORIX.DRAROVEL_ShapeType.MultiPatch)
                    {
                      ctx.mshp = shape as LorlaRel.RENNORIX.DRAROVEL_ShapeMultiPatch;
                    }
                    else
                    {
                      ctx.mshp=null;
                    }
                    // The first part's type comes from the first primitive: three indices make it
                    // a triangle part, any other count a ring.
                    vertexCount=((mesh.OtIx[(0)].jtIi)!=null ? ((System.Array)(mesh.OtIx[(0)].jtIi)).Length : 0);
                    if(vertexCount==3)
                     partType=LorlaRel.RENNORIX.DRAROVEL_PartType.Triangle;
                    else
                     partType=LorlaRel.RENNORIX.DRAROVEL_PartType.Ring;
                    partCount=1;
                    shape.SetPartType(partCount-1,partType);
                    // Materials, textures, normals and vertex colors are set up only when AtY3 is
                    // true and the shape is a multipatch.
                    if((ctx.mshp!=null)&&(self.AtY3()))
                    {
                      ParseMaterial(ref ctx,(ctx._scene.DtIv[mesh.WtIl]));
                      if(mesh.DtIe())
                      {
                        ctx.mshp.HasTextures=true;
                        // Texture storage is sized from the primitive count and filled two values
                        // per vertex in the loop below.
                        ctx.mshp.Textures.Resize(1,(int)((12*mesh.OtIx.Count)),2);
                        ctx.mshp.Textures.SetPartOffset(0,0);
                      }
                      if(mesh.utIV())
                      {
                        ctx.mshp.HasNormals=true;
                        // The normals array is sized by the mesh normal list and filled from it by
                        // index.
                        ctx.mshp.Normals.Resize((int)(mesh.itI9.Count));
                        {int lastNormal = mesh.itI9.Count-1;for(index=0 ;index<=lastNormal;index++){
                          normal = mesh.itI9[(index)];
 
                          ctx.mshp.Normals[(index)]=LorlaRel.RENNORIX.__Global.GisSingleVector(normal.stfN,normal.itfA,normal.Rtfg)
                          ;
                        }}
                      }
                      if(mesh.ytI3())
                      {
                        ctx.mshp.HasVertexColors=true;
                        // Vertex color storage is also sized from the primitive count; the loop
                        // writes one color per vertex.
                        ctx.mshp.VertexColors.Resize(1,(int)((3*mesh.OtIx.Count)));
                        ctx.mshp.VertexColors.SetPartOffset(0,0);
                      }
                    }
                    // Both indexes run across all primitives of the mesh, so colors and texture
                    // coordinates follow the order the points are added.
                    colorIndex=0;
                    texIndex=0;
                    // The part added before the loop is used by the first primitive, so a ring
                    // only opens a new part when it is not the first.
                    bool firstPrimitive=true;
                    if(mesh.OtIx!=null)
                    {
                      foreach(var pm in mesh.OtIx)
                      {vertexCount=((pm.jtIi)!=null ? ((System.Array)(pm.jtIi)).Length : 0);
                        // Consecutive triangles share one part, while each ring after the first
                        // gets its own. For counts 4, 3, 3, 4 the parts are a ring, a triangle
                        // part holding two triangles, and a ring: three in all.
                        if(vertexCount==3)
                        {
                          if(partType!=LorlaRel.RENNORIX.DRAROVEL_PartType.Triangle)
                          {
                            partType=LorlaRel.RENNORIX.DRAROVEL_PartType.Triangle;
                            shape.AddPart();
                            partCount++;
                            shape.SetPartType(partCount-1,partType);
                          }
                        }
                        else
                        {
                          partType=LorlaRel.RENNORIX.DRAROVEL_PartType.Ring;
                          if(!firstPrimitive)
                          {
                            shape.AddPart();
                            partCount++;
                            shape.SetPartType(partCount-1,partType);
                          }
                        }
                        firstPrimitive=false;
                        {int lastVertex = vertexCount-1;for(index=0 ;index<=lastVertex;index++){
                          vertex=pm.jtIi[(index)];
                          if(self.AtY3())
                          {
                            if((ctx.mshp!=null)&&(mesh.ytI3()))
                            {
                              // Vertex colors and texture coordinates are read from the first set
                              // (index 0) at the vertex index.
                              color=(ToColor(ref ctx,mesh.ytIH[(0)][(int)(vertex)]));
                              ctx.mshp.VertexColors.SetVertexColor(colorIndex,color.ARGB);
                              colorIndex++;
                            }
                            if(((ctx.mshp!=null)&&(mesh.DtIe()))&&(ctx.mshp.HasMaterials))
                            {
                              texCoord = mesh.dtIp[(0)][(int)(vertex)];
 
                              ctx.mshp.Textures.SetTextureCoord(texIndex,texCoord.stfN);
                              texIndex++;
                              // Two coordinates are written per vertex, the second flipped as 1
                              // minus the value; for example 0.2 is stored as 0.8.
                              ctx.mshp.Textures.SetTextureCoord(texIndex,(1f-texCoord.itfA));
                              texIndex++;
                            }
                          }
                          // The vertex position is looked up by index in LtIT and transformed by
                          // fullMatrix before scale and offset.
                          point = GTh.FtfQ(fullMatrix, mesh.LtIT[(int)(vertex)]);
                          // Order 0 keeps the components as they are; order 1 swaps the second and
                          // third. For point (1,2,3), scale (1,1,1) and offset (10,0,0), order 0
                          // gives (11,2,3) and order 1 gives (11,3,2).
                          switch(self.AxisOrder){case 0 :                               shape.AddPoint3D(LorlaRel.RENNORIX.__Global.GisPoint3D
                            (
                             
                              (double)(
                              point.stfN*scale.X+offset.X
                              ),
                             
                              (double)(
                              point.itfA*scale.Y+offset.Y
                              ),
                             
                              (double)(
                              point.Rtfg*scale.Z+offset.Z
                              ),
                             0));break;case 1 :                               shape.AddPoint3D(LorlaRel.RENNORIX.__Global.GisPoint3D
                            (

                              (double)(
                              point.stfN*scale.X+offset.X
                              ),

                              (double)(
                              point.Rtfg*scale.Y+offset.Y
                              ),

                              (double)(
                              point.itfA*scale.Z+offset.Z
                             
                              ),
                             0));break;}
                        }}
                      }
                    }
                    // Fields are written after Unlock; "name" and "parent" must already exist on
                    // the layer, which AtYW ensures.
                    shape.Unlock();
                    shape.SetField("name",node.ctc5);
                    if(node.qtcU!=null)
                    {
                      shape.SetField("parent",node.qtcU.ctc5);
                    }
                    if((node.UtId)!=null)
                    {
                      ParseAttributes(ref ctx,shape,node.UtId);
                    }
                    // Part descriptors are written only when the multipatch carries colors,
                    // textures, normals or materials, one per part of the finished shape.
                    if((self.AtY3())&&((ctx.mshp!=null)))
                    {
                      if(mesh.ytI3()||mesh.DtIe()||mesh.utIV()||ctx.mshp.HasMaterials)
                      {
                        ctx.mshp.HasPartDescriptors=true;
                        ctx.mshp.PartDescriptors.Resize(shape.GetNumParts());
                        {int lastPart = shape.GetNumParts()-1;for(index=0 ;index<=lastPart;index++){
                          ctx.mshp.PartDescriptors[(index)]=LorlaRel.RENNORIX.__Global.GisPartDescriptor
                           (
                            6,0,0,0);
                        }}
                      }
                    }
                  }
                }
              }
              // Children are parsed after all of this node's meshes, depth first, so shapes are
              // added in the order of the tree.
              if(node.btcO!=null)
              {int lastChild = node.btcO.Count-1;for(index=0 ;index<=lastChild;index++){
                self.ParseNode(ctx._scene,(node.btcO[(index)]) ,ref nodeMatrix);
              }}
            }
            /// <summary>
            ///   Parse 3mx scene.
            /// </summary>
            /// <param name="scene">
            ///   3mx scene object
            /// </param>
            /// <param name="targetLayer">
            ///   layer to store data
            /// </param>
            public void AtYW(
             zTW scene ,
             LorlaRel.RENNORIX.DRAROVEL_LayerVector targetLayer
            )
            {
                yTo self = this;
                // ParseNode and ParseAttributes write through this field, so it has to be set
                // before the first ParseNode call.
                layer = targetLayer;
              // The starting matrix from GTh.gtfb is what the root node's matrix is combined with.
              vTX matrix=GTh.gtfb();
              // Each field is added only when FindField returns a negative result, so a second
              // call on the same layer adds no duplicate columns.
              if(layer.FindField("name")<0)
              {
                layer.AddFieldInternal("name",LorlaRel.RENNORIX.DRAROVEL_FieldType.String,1,0);
              }
              if(layer.FindField("parent")<0)
              {
                layer.AddFieldInternal("parent",LorlaRel.RENNORIX.DRAROVEL_FieldType.String,1,0);
              }
                self.ParseNode(scene,scene.ItIL,ref matrix);
            }
            #endregion

            #region Fields
            /// <summary>
            /// Target of every created shape and new field, and reached by the static helpers
            /// through ParseContext.owner.
            /// </summary>
            LorlaRel.RENNORIX.DRAROVEL_LayerVector layer;
            #endregion
	} // \yTo
}
