//------------------------------------------------------------------------------
// Renderer3D class for Direct3D Graphic Include Native Engine
//------------------------------------------------------------------------------
namespace Internal {

	using System;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;

	using SharpDX;
	using SharpDX.Direct3D9;

	using LorlaRel.RENNORIX;
	using LorlaRel.RTL;
	using LorlaRel.RTL.SharpDX;

	#pragma warning disable 1591

		/// <summary>
		/// Holds one mesh for a Direct3D 9 device: a vertex array of one kind, three indices per
		/// triangle in triangulation, and a material number per triangle in groups. On every call,
		/// render copies these arrays into the device buffers and then draws them. It draws either
		/// all triangles at once or one material run, once sortByColorIndexExtremly has grouped the
		/// triangles by material.
		/// </summary>
		internal class Renderer3DVertexBuffer : LorlaRel.RTL.DRAROVEL_ObjectDisposable {

		#region public

		   /// <summary>
		   /// The constructor, VertexCount and render choose the textured or colored path by
		   /// comparing vertexFormat with these two values. Any other format gets no vertex array,
		   /// so VertexCount returns 0 for it.
		   /// </summary>
		   internal const uint TEXTURE_VERTEX_FVF = 338 ;
		   internal const uint COLOR_VERTEX_FVF   = 82 ;

		   internal SharpDX.Direct3D9.Device device ;
		   internal uint vertexFormat;

		   /// <summary>
		   /// Material number of each triangle. Entry i belongs to triangulation[3*i] through
		   /// triangulation[3*i+2]. Each value must be below the materialCount given to
		   /// sortByColorIndexExtremly, because it indexes drawingLists there.
		   /// </summary>
		   internal int[] groups;

		   internal DRAROVEL_Renderer3DTextureVertex[] textureVertices;
		   internal DRAROVEL_Renderer3DColorVertex[] colorVertices;

		   /// <summary>
		   /// Three vertex indices per triangle. They are stored as 16-bit values, so an index
		   /// above 65535 cannot be stored.
		   /// </summary>
		   internal ushort[] triangulation;

		   /// <summary>
		   /// Triangle count per material after sorting. While this array is empty, render draws
		   /// every triangle in one call and ignores its argument.
		   /// </summary>
		   internal uint[] drawingLists;

		   internal SharpDX.Direct3D9.VertexBuffer vertexBufferTexture;
		   internal SharpDX.Direct3D9.VertexBuffer vertexBufferColor;
		   internal SharpDX.Direct3D9.IndexBuffer indexBuffer;
		#endregion

		#region Destructor
		   /// <summary>
		   /// Shrinks the CPU-side arrays to zero length before the base teardown runs.
		   /// </summary>
		   protected internal override void doDestroy()
		   {

			  Array.Resize(ref groups, 0);
			  Array.Resize(ref triangulation, 0);

			  Array.Resize(ref textureVertices, 0);
			  Array.Resize(ref colorVertices, 0);
			  Array.Resize(ref drawingLists, 0);

			  base.doDestroy();

		   }
		#endregion

		#region Internals

		#region Locks


		   /// <summary>
		   /// Locks the whole textured vertex buffer (offset and size 0) and passes the stream back
		   /// through ds. Returns 0 on success and -1 if Lock throws.
		   /// </summary>
		   protected internal int lockTexturedBuffer( ref DataStream ds
			)
		   {
			  try
			  {
				 vertexBufferTexture.Lock( 0, 0, out ds, LockFlags.None ) ;
				 return 0;
			  }
			  catch(Exception)
			  {
				 return -1;
			  }
		   }

		   /// <summary>
		   /// Colored counterpart of lockTexturedBuffer, with the same return codes.
		   /// </summary>
		   protected internal int lockColoredBuffer( ref DataStream ds
			)
		   {
			  try
			  {
				 vertexBufferColor.Lock( 0, 0, out ds, LockFlags.None ) ;
				 return 0;
			  }
			  catch(Exception)
			  {
				 return -1;
			  }
		   }
		#endregion

		#region Unlocks

		   /// <summary>
		   /// Writes vertices into the locked stream only when the array is non-empty, then
		   /// unlocks. Returns 0, or -1 if Unlock throws. The write has to come before Unlock,
		   /// because a Direct3D buffer's stream is usable only while the buffer is locked.
		   /// </summary>
		   protected internal int unlockTexturedBuffer( ref DataStream ds,
			   ref DRAROVEL_Renderer3DTextureVertex[] vertices
			)
		   {
			  if( (vertices?.Length ?? 0) > 0 )
				  ds.WriteRange( vertices ) ;
			  try
			  {
				 vertexBufferTexture.Unlock() ;
				 return 0;
			  }
			  catch(Exception)
			  {
				 return -1;
			  }
		   }

		   /// <summary>
		   /// Colored counterpart of unlockTexturedBuffer, with the same write-then-unlock order
		   /// and return codes.
		   /// </summary>
		   protected internal int unlockColoredBuffer( ref DataStream ds,
			   ref DRAROVEL_Renderer3DColorVertex[] vertices
			)
		   {
			  if( (vertices?.Length ?? 0) > 0 )
				  ds.WriteRange( vertices );
			  try
			  {
				 vertexBufferColor.Unlock() ;
				 return 0;
			  }
			  catch(Exception)
			  {
				 return -1;
			  }
		   }
		#endregion

		#endregion

		#region public
		/// <summary>
		/// Create new instance.
		/// </summary>
		/// <param name="groupCount">
		///  group count
		/// </param>
		/// <param name="vertexCount">
		///  vertex count
		/// </param>
		/// <param name="fmt">
		///  vertex format (colored or textured)
		/// </param>
		/// <param name="parDevice">
		///  device
		/// </param>
		/// <param name="pdxVertexBufferTexture">
		///  texture vertex buffer
		/// </param>
		/// <param name="pdxVertexBufferColor">
		///  color vertex buffer
		/// </param>
		/// <param name="pdxIndexBuffer">
		///  index vertex buffer
		/// </param>
		public Renderer3DVertexBuffer(
		 UInt32 groupCount,
		 UInt32 vertexCount,
		 VertexFormat fmt,
		 Device parDevice,
		 VertexBuffer pdxVertexBufferTexture,
		 VertexBuffer pdxVertexBufferColor,
		 IndexBuffer pdxIndexBuffer
		)
		 {
			device             = parDevice              ;
			vertexBufferTexture = pdxVertexBufferTexture ;
			vertexBufferColor  = pdxVertexBufferColor   ;
			indexBuffer        = pdxIndexBuffer         ;

			 // Kept as uint so it can be switched on against the two format constants.
			 vertexFormat = (uint)fmt;

			 //create, resize and clear necessary arrays

			 //group array
			 Array.Resize( ref groups, (int)groupCount ) ;

			 //indices
			 Array.Resize( ref triangulation, (int)(3*groupCount) );

			 // Starts empty, so render draws everything until a sort with more than one material
			 // fills it.
			 Array.Resize( ref drawingLists, 0 );

			 // Only the array that matches the format is allocated; the other one stays null.
			 switch( vertexFormat )
			 {
				case TEXTURE_VERTEX_FVF:
								Array.Resize( ref textureVertices, (int)vertexCount ) ;
								break;
				case COLOR_VERTEX_FVF:
								Array.Resize( ref colorVertices, (int)vertexCount )   ;
								break;
			 }
		 }

		/// <summary>
		/// Access groups.Count - count of the chaotic triangle groups in this
		/// buffer.
		/// </summary>
		public UInt32 GroupCount()
		{
		  // A null groups array counts as 0 groups.
		  UInt32 result = (uint)(groups  as System.Array  != null ?  (groups as System.Array).Length  : 0);

		  return result;
		}

		/// <summary>
		   /// Access textureVertices.Count/colorVertices.Count - count
		   /// of the vertices in this buffer.
		   /// </summary>
		public UInt32 VertexCount()
		{
		   UInt32 result = 0;
		   // An unknown format leaves result at 0.
		   switch( vertexFormat )
		   {
			  case TEXTURE_VERTEX_FVF:
						  result = (uint)(textureVertices as System.Array  != null ?  (textureVertices as System.Array).Length  : 0);
						  break;

			  case COLOR_VERTEX_FVF:
						  result = (uint)(colorVertices as System.Array  != null ?  (colorVertices as System.Array).Length  : 0);
						  break;
		   }
		   return result;
		}
		/// <summary>
		/// Reorders triangles so that material 0 comes first, then material 1, and so on. It keeps
		/// groups and triangulation aligned by swapping both at the same positions; vertices are
		/// never moved. With materialCount 1 nothing changes. Example: groups [1,0,1,0] gives
		/// counts [2,2] and ends as [0,0,1,1].
		/// </summary>
		public void sortByColorIndexExtremly(Int32 materialCount)
		{
		  Renderer3DVertexBuffer b = this;
		   if( materialCount != 1 )
		   {
			  Array.Resize( ref drawingLists, materialCount );

			  //determine number of triangles per material
			  int groupRunner, materialRunner;
			  // When groups is empty, GroupCount() - 1 wraps to uint.MaxValue and the int cast
			  // gives -1, so the loop below is skipped.
			  int endLoop = (int)(b.GroupCount() - 1) ;
			  {
				  int stop = endLoop;
				  groupRunner = 0;
				  // The guard plus stop++ and the do-while make groupRunner run from 0 through
				  // endLoop inclusive. This is the same loop shape used throughout this file.
				  if( groupRunner <= stop )
				  {
					  stop ++;
					  do
					  {

						 // Each triangle adds one to its material's count. A group value outside 0
						 // to materialCount-1 throws IndexOutOfRangeException here.
						 drawingLists[groups[groupRunner]] = drawingLists[groups[groupRunner]] + 1;
					  } while( ++groupRunner != stop ) ;
				  }
			  }


			  //the sorting itself

			  materialRunner = 0;
			  // The first run starts at the lowest material that has any triangles.
			  while( materialRunner < materialCount && drawingLists[materialRunner] == 0 )
				 materialRunner ++;

			  // Counts the triangles of the current material already in their final place. When it
			  // reaches that material's count, the next material's run begins.
			  int currMatCnt = 0;

			  endLoop = (int)(b.GroupCount() - 1) ;
			  {
				  int stop = endLoop;
				  groupRunner = 0;
				  if( groupRunner <= stop )
				  {
					  stop ++;
					  do
					  {
						 // This triangle already belongs to the current run, so it stays where it
						 // is.
						 if( groups[groupRunner] == materialRunner )
						 {
							currMatCnt ++;
							if( currMatCnt == (int)drawingLists[materialRunner] )
							{
							   currMatCnt = 0;
							   materialRunner ++;
							   while( materialRunner < materialCount && drawingLists[materialRunner] == 0 )
								  materialRunner ++;
							   // Every material has been placed, so scanning stops.
							   if( materialRunner == materialCount )
								  break;
							}

						 }
						 else
						 {
							// Searches forward from the current position for a triangle of the
							// current material and swaps it into place. Positions before
							// groupRunner are final and are never touched again. Trace for
							// [1,0,1,0]: at 0 the search finds index 1, giving [0,1,1,0]; at 1 it
							// finds index 3, giving [0,0,1,1], which completes material 0.
							int endLoop2 = (int)(b.GroupCount() - 1) ;
							for( int jj = groupRunner;
							jj <=  endLoop2;
							jj++)
							   if( groups[jj] == materialRunner )
							   {
								   // Both swaps are needed; otherwise a material number would no
								   // longer match its three indices.
								   b.swapGroupValues( groupRunner, jj );
								   b.swapIndeces( groupRunner, jj );

								  currMatCnt ++;
								  // Materials whose count is zero are skipped, so the next run
								  // starts at a material that has triangles.
								  if( currMatCnt == (int)drawingLists[materialRunner] )
								  {
									 currMatCnt = 0;
									 materialRunner ++;
									 while( materialRunner < materialCount && drawingLists[materialRunner] == 0 )
										materialRunner ++;
									 if( materialRunner == materialCount )
										break;
								  }
								  // Only one triangle is moved per position, so the search ends at
								  // the first match.
								  break;
							   }
						 }
					  } while( ++groupRunner != stop ) ;
				  }
			  }


		   }


		}

		/// <summary>
		/// Render specific buffer.
		/// </summary>
		public int render( uint jj
			)
		{
			   // Uploads the vertex and index arrays, then draws them. When drawingLists is
			   // non-empty, jj selects the material run to draw and must be below
			   // drawingLists.Length.
			   Renderer3DVertexBuffer k = this;
			   // These locals stay null, so the unlock calls below write nothing more. The
			   // instance arrays are written explicitly through this.textureVertices and
			   // this.colorVertices.
			   DRAROVEL_Renderer3DTextureVertex[] textureVertices = null;

			   DRAROVEL_Renderer3DColorVertex[] colorVertices = null;

			   DataStream indexDataStream;
			   DataStream vertexStreamColor = null;
			   DataStream vertexStreamTexture = null;

			   Int32 vertexCount, groupCount;
			   int State = 0;

			   vertexCount = (int)k.VertexCount();
			   groupCount = (int)k.GroupCount() ;

			   switch( vertexFormat )
			   {
				  case TEXTURE_VERTEX_FVF :
										  // The stride is the marshalled size of one vertex
										  // struct. The FVF set next declares position, normal,
										  // diffuse color and one texture coordinate set.
										  device.SetStreamSource( 0, k.vertexBufferTexture, 0, System.Runtime.InteropServices.Marshal.SizeOf(typeof(DRAROVEL_Renderer3DTextureVertex)) )  ;

										  device.SetFVF( VertexFormat.Position |
												 VertexFormat.Normal |
												 VertexFormat.Diffuse |
												 VertexFormat.Texture1
										  )  ;


										  // The whole vertex array is copied into the device
										  // buffer on every render call.
										  k.lockTexturedBuffer( ref vertexStreamTexture );
										  vertexStreamTexture.WriteRange( this.textureVertices );
										  k.unlockTexturedBuffer( ref vertexStreamTexture, ref textureVertices );


										  break;

				  case COLOR_VERTEX_FVF :
										  // Same steps as the textured path, but the FVF has no
										  // texture coordinates.
										  device.SetStreamSource( 0, vertexBufferColor, 0, System.Runtime.InteropServices.Marshal.SizeOf(typeof(DRAROVEL_Renderer3DColorVertex)) )  ;

										  device.SetFVF( VertexFormat.Position |
												  VertexFormat.Normal |
												  VertexFormat.Diffuse
										  ) ;

										  k.lockColoredBuffer( ref vertexStreamColor );
										  vertexStreamColor.WriteRange( this.colorVertices );
										  k.unlockColoredBuffer( ref vertexStreamColor, ref colorVertices );
										  break ;
				}   //end switch

			   // The whole index buffer is refilled from triangulation on each call, so any
			   // reordering done by the sort reaches the device.
			   if( indexBuffer.Lock( 0, 0, out indexDataStream, LockFlags.None ) != 0 )
				  return State;

			   indexDataStream.WriteRange( triangulation );
			   indexBuffer.Unlock();

			   device.SetIndices( indexBuffer ) ;

				  uint[] lists = drawingLists;
				  // A null drawingLists counts as empty.
				  int listsLen = (lists as System.Array  != null ?  (lists as System.Array).Length  : 0);
				  if (listsLen == 0)
				  {
					  // Unsorted case: one call draws GroupCount triangles starting at index 0.
					  device.DrawIndexedPrimitive( PrimitiveType.TriangleList,
						 0,//baseVertexIndex	: int
						 0,//minIndex			: int
						 (int)k.VertexCount(), //NumVertices	: int
						 0, //startIndex		: int
						 (int)k.GroupCount() ); //primCount	: int
					}
					else
					{
					   // Sorted case: draws drawingLists[jj] triangles starting at
					   // drawingListOffset(jj). Example: with drawingLists [2,3,1] and jj 1, the
					   // start index is 6 and three triangles are drawn.
					   device.DrawIndexedPrimitive( PrimitiveType.TriangleList,
						 0,//baseVertexIndex	: int
						 0,//minIndex			: int
						 (int)k.VertexCount(), //NumVertices	: int
						 (int)drawingListOffset( jj ), //startIndex		: int
						 (int)drawingLists[(int)jj] );
					}
					State = 0 ;
			   return State;
		}

		#endregion

		#region private

		/// <summary>
		/// Swaps the material numbers of two triangles. It must be paired with swapIndeces at the
		/// same two positions.
		/// </summary>
		internal void swapGroupValues( Int32 currentIndex
										 , Int32 swapIndex )
		{
		  UInt32 temp = (uint)groups[currentIndex];
		  groups[currentIndex] = groups[swapIndex];
		  groups[swapIndex] = (Int32)temp;
		}

		/// <summary>
		/// Swaps all three indices of triangle currentIndex with those of triangle swapIndex.
		/// Triangle i occupies triangulation[3*i] through triangulation[3*i+2].
		/// </summary>
		internal void swapIndeces( Int32 currentIndex
									, Int32 swapIndex )
		{
			UInt16 temp;

			UInt32 currentTriangle = (uint)(currentIndex*3);
			UInt32 swapTriangle = (uint)(swapIndex*3);

			temp = triangulation[(int) currentTriangle];
			triangulation[(int) currentTriangle] = triangulation[(int) swapTriangle];
			triangulation[(int) swapTriangle] = temp;

			currentTriangle ++;
			swapTriangle ++;

			temp = triangulation[(int) currentTriangle];
			triangulation[(int) currentTriangle] = triangulation[(int) swapTriangle];
			triangulation[(int) swapTriangle] = temp;

			currentTriangle ++;
			swapTriangle ++;

			temp = triangulation[(int) currentTriangle];
			triangulation[(int) currentTriangle] = triangulation[(int) swapTriangle];
			triangulation[(int) swapTriangle] = temp;
		}

		/// <summary>
		/// Returns the index where run drawLst begins: three times the total triangle count of all
		/// earlier materials. Example: with drawingLists [2,3,1], drawLst 2 gives (2+3)*3 = 15, and
		/// drawLst 0 gives 0.
		/// </summary>
		internal UInt32 drawingListOffset( UInt32 drawLst
		)
		 {
			UInt32 result;

			int matRunner;
			UInt32 offset;
			int endLoopMat;

			if( drawLst != 0 )
			{
				offset = 0;
				endLoopMat = (int)(drawLst - 1) ;
				{
					int stop = endLoopMat;
					matRunner = 0;
					if( matRunner <= stop )
					{
						stop ++;
						do
						{

							offset += drawingLists[matRunner]*3;
						} while( ++matRunner != stop ) ;
					}
				}
				result = offset;

			}
			else
				result = 0;

			return result;
		  }
		#endregion


	}

		/// <summary>
		/// Caches one Direct3D texture per bitmap object. The key is the decimal string of the
		/// bitmap's hash code, held in a sorted string list whose objects are texture entries.
		/// </summary>
		internal class DRAROVEL_Renderer3DTextureManager : LorlaRel.RENNORIX.DRAROVEL_BaseObjectDisposable {
		#region Instance variables

		  private TStringList texturList;
		#endregion
		#region Destructor
		  protected internal override void doDestroy()
		  {

			 DRAROVEL_Renderer3DTextureManager z = this;

			 // Entries are freed before the list itself, because deleteAllEntries reaches them
			 // through texturList.
			 z.deleteAllEntries();

			 {object __obj = texturList; LorlaRel.RTL.__Global.FreeObject( ref __obj ) ; texturList = (TStringList) __obj;}
			 base.doDestroy();
		  }
		#endregion
		#region public

		 /// <summary>
		 /// Create new instance.
		 /// </summary>
		 public DRAROVEL_Renderer3DTextureManager()
		 {
			texturList = new TStringList() ;
			texturList.Sorted = true ;
		 }
		/// <summary>
		   /// This method creates a new DX9-texture if it
		   /// has not been created so far.
		   /// </summary>
		   /// <param name="device">
		   /// current DX9 device
		   /// </param>
		   /// <param name="bitmap">
		   /// bitmap for the texture
		   /// </param>
		   /// <returns>
		   /// a string - uniquely identifying the texture
		   /// </returns>
		public string TryAddTexture( SharpDX.Direct3D9.Device device,
		DRAROVEL_Bitmap bitmap )
		{
		   string result = "";

			if(  bitmap == null )
			return result;

		   DRAROVEL_Bitmap bmp = bitmap;

		   // The same bitmap object always produces the same key, so its texture is created once
		   // and then reused.
		   string idStr = bmp.GetHashCode().ToString();

		   int searchIndex = 0;
		   // For a known key, the key is returned and no texture is created.
		   if( texturList.Find(idStr, ref searchIndex) )
		   {
		   result = idStr;
		   } else
		   {
			   SharpDX.Direct3D9.Texture tex = LorlaRel.RENNORIX.__Global.Renderer3DTextureFromBitmap( device, bmp ) ;
			  // An empty result tells the caller that texture creation returned null.
			  if( tex != null )
				result = idStr;
			  else
				result = "";


			  // The entry is stored even when tex is null. A later call with the same bitmap then
			  // finds the key and returns it, while getTexturePointerFromRegisteredId returns null
			  // for it.
			  DRAROVEL_Renderer3DTextureEntry ent = new DRAROVEL_Renderer3DTextureEntry();
			  ent._texture = tex;

			  texturList.AddObject(idStr, ent);
		   }

		   return result;
		}
		/// <summary>
		/// Method delivers the texture for the texture key (argument),
		/// returns 'nil' if no texture was found.
		/// </summary>
		/// <param name="searchKey">
		///  Textuer key we are looking for
		/// </param>
		/// <returns>
		///  texture for the texture key (argument),
		///  returns 'nil' if no texture was found
		/// </returns>
		public SharpDX.Direct3D9.Texture getTexturePointerFromRegisteredId( string searchKey
		)
		{
		   int index = 0;
		   DRAROVEL_Renderer3DTextureEntry entry;

		   SharpDX.Direct3D9.Texture tex = null;

		   // Returns null when the key is not registered.
		   if(texturList.Find(searchKey, ref index) )
		   {
			  entry = texturList.get_Objects(index) as DRAROVEL_Renderer3DTextureEntry;

			  tex = entry._texture;
		   }

		   return tex;
		}
		/// <summary>
		/// Method deletes all saved texture-IDs and textures.
		/// as well as all bitmaps. Calls the destructor of all objects
		/// in the list
		/// </summary>
		public void deleteAllEntries()
		{
		   int runner;
		   DRAROVEL_Renderer3DTextureEntry entry;
		   // Frees every entry object (each entry's doDestroy releases its texture), then empties
		   // the list. On an empty list endLoop is -1, so the loop is skipped.
		   int endLoop = texturList.Count - 1 ;
		   {
				int stop = endLoop;
				runner = 0;
				if( runner <= stop )
			  {
					stop ++;
					do
					{

					entry = texturList.get_Objects(runner) as DRAROVEL_Renderer3DTextureEntry;
				 {object __obj = entry; LorlaRel.RTL.__Global.FreeObject( ref __obj ) ; entry = (DRAROVEL_Renderer3DTextureEntry) __obj;}

				  } while( ++runner != stop ) ;
			  }
		   }

		   // Clearing only after freeing means no freed entry stays in the list.
		   texturList.Clear() ;
		}
		#endregion
	}

		/// <summary>
		/// Owns one texture. doDestroy releases the texture's interface and stores back the
		/// reference returned through ref.
		/// </summary>
		internal class DRAROVEL_Renderer3DTextureEntry : LorlaRel.RENNORIX.DRAROVEL_BaseObjectDisposable {
		#region Class-AUX-texture

		internal SharpDX.Direct3D9.Texture _texture;

		protected internal override void doDestroy()
		{
			{object __obj = _texture; LorlaRel.RTL.__Global.ReleaseInterface( ref __obj ) ; _texture = (SharpDX.Direct3D9.Texture) __obj;}

			base.doDestroy();
		}
		#endregion

		public DRAROVEL_Renderer3DTextureEntry()
		{
		}
	}

		/// <summary>
		/// A named layer with two sorted string maps. The constructor creates neither map, so init
		/// must run before grpMap or actMap is used.
		/// </summary>
		internal class DRAROVEL_Renderer3DLayer : LorlaRel.RTL.DRAROVEL_ObjectDisposable {
		#region public:

		 public String name ;
		 public String src;

		 public TStringList grpMap;
		 public TStringList actMap;

		protected internal override void doDestroy()
		{
					DRAROVEL_Renderer3DLayer a = this;
					a.deleteAllEntries();
					base.doDestroy();
		}
		#region constructor/destructor

		 public DRAROVEL_Renderer3DLayer()
		 {
		 }

		#endregion


		public void  init()
		{
			 grpMap = new TStringList();
			 grpMap.Sorted = true;
			 // With dupIgnore, adding a key that already exists leaves the map unchanged.
			 grpMap.Duplicates = TDuplicates.dupIgnore;

			 actMap = new TStringList();
			 actMap.Sorted = true;
			 actMap.Duplicates = TDuplicates.dupIgnore;
		}

		/// <summary>
		/// Works whether or not init ran. Objects held in grpMap are not freed one by one. The
		/// objects in actMap are string lists, and each is freed before actMap itself.
		/// </summary>
		public void deleteAllEntries()
		{
		   if(grpMap != null)

		   {                            
			  object __obj = grpMap; LorlaRel.RTL.__Global.FreeObject( ref __obj ) ; grpMap = (TStringList) __obj;
		  }


			if(actMap != null)
			{
			  int runner;

			  {
					int stop = actMap.Count - 1;
				  runner = 0;
				  if( runner <= stop )
				  {
						stop ++;
					  do
			  {
					{ LorlaRel.RTL.__Global.FreeObjectNotNil( actMap.get_Objects(runner) as TStringList );
					}        
			  } while( ++runner != stop ) ;
				  }
				}

			 {object __obj = actMap; LorlaRel.RTL.__Global.FreeObject( ref __obj ) ; actMap = (TStringList) __obj;}

		  }
		}
		#endregion
	}

		/// <summary>
		/// doDestroy frees nothing of its own, so the layer referenced by oLay is not freed
		/// together with the action.
		/// </summary>
		internal class DRAROVEL_Renderer3DAction : LorlaRel.RTL.DRAROVEL_Object {
		public DRAROVEL_Renderer3DLayer oLay;
		public String oTyp;


		protected internal override void doDestroy()
		{
			base.doDestroy();

		}
		public DRAROVEL_Renderer3DAction()
		{
		}
	}

		/// <summary>
		/// Owns its actions: doDestroy frees each action, then the list that holds them.
		/// </summary>
		internal class DRAROVEL_Renderer3DActorGroup : LorlaRel.RTL.DRAROVEL_ObjectDisposable {
		   public String uid  ;

		   public TList<DRAROVEL_Renderer3DAction> actLst  ;

		   public String name  ;

		protected internal override void doDestroy()
		{
			{

			   if( actLst != null )
			   {
				  int runner;
				  {
					  int stop = actLst.Count - 1;
					  runner = 0;
					  if( runner <= stop )
					  {
						  stop ++;
						  do
						  {
							 { LorlaRel.RTL.__Global.FreeObjectNotNil( actLst[runner] ); }
						 } while( ++runner != stop ) ;
					  }
				  }

				 {object __obj = actLst; LorlaRel.RTL.__Global.FreeObject( ref __obj ) ; actLst = (TList<DRAROVEL_Renderer3DAction>) __obj;}
			  }

			}
			base.doDestroy();

	}

		public DRAROVEL_Renderer3DActorGroup()
		{
			actLst = new TList<DRAROVEL_Renderer3DAction>();
		}
	}

		/// <summary>
		/// Collects object uids and keeps a Position and Offset. Subclasses decide how Position
		/// follows the points passed to Add; the base Add stores only the uid and ignores the
		/// point.
		/// </summary>
		internal class DRAROVEL_Object3DListEntry : LorlaRel.RTL.DRAROVEL_Object {
		private DRAROVEL_Point position_;
		private DRAROVEL_Point offset_;

		internal TList< Int64> unique_List;
		internal IGIS_Viewer iOwner;

		internal int fget_Count() {
		  int result = unique_List.Count;

		  return result;
		}

		internal virtual void fset_Position( DRAROVEL_Point _value )
		{
			position_ = _value;
		}


		protected internal override void doDestroy()
		{
			object __obj = unique_List; LorlaRel.RTL.__Global.FreeObject( ref __obj ) ; unique_List = (TList< Int64>) __obj;

			base.doDestroy();
		}

		public DRAROVEL_Object3DListEntry()
		{
			unique_List = new TList< Int64>();

			// Position and offset both start at (0,0).
			position_ = LorlaRel.RENNORIX.__Global.GisPoint( 0.0, 0.0 );
			offset_ = LorlaRel.RENNORIX.__Global.GisPoint( 0.0, 0.0 );
		}

		/// <summary>
		///  This method is called to add objects, stored in the
		///  tile's index, to your list.
		/// </summary>
		/// <param name="ptg">
		///  projected coordinates of the point position
		/// </param>
		/// <param name="objUid">
		///  primary shape uid
		/// </param>
		public virtual void Add(
		 DRAROVEL_Point   ptg,
		 Int64        objUid
		)
		{
		  unique_List.Add(objUid);
		}
		/// <summary>
		/// Count of elements in the list .
		/// </summary>
			public int Count
		{
			get
			{
				DRAROVEL_Object3DListEntry a = this;
				return a.fget_Count();
			}
		}
		public DRAROVEL_Point Position
		{
			get
			{
				return position_;
			}
			set
			{
				position_ = value;
			}
		}
		[SpecialName]
		public DRAROVEL_Point fget_Offset()
		{
			return offset_ ;
		}
		[SpecialName]
		public void fset_Offset(DRAROVEL_Point _value)
		{
			offset_ = _value;
		}
	}

		internal class DRAROVEL_Object3DListCenterPointSSTP : DRAROVEL_Object3DListEntry {
		/// <summary>
		/// Keeps Position at the running mean of every point added. The first point is taken as it
		/// is, since Count is 1 after base.Add.
		/// </summary>
		public override void Add(
			DRAROVEL_Point   ptg,
			Int64        objUid
		)
		{
			DRAROVEL_Object3DListCenterPointSSTP list = this;
		  base.Add( ptg, objUid );

		  if( list.Count == 1 )
		  {
			 list.Position = ptg;
		  }
		  else
		  {
			 double x; double y;
			 x = list.Position.X;
			 y = list.Position.Y;
			 // This is the incremental mean new = old + (p - old) / n. Example: after (0,0) and
			 // (4,2) the mean is (2,1). Adding (2,4) gives x = 2 + 0/3 = 2 and y = 1 + 3/3 = 2,
			 // the mean of all three points.
			 x += (ptg.X - x) / list.Count;
			 y += (ptg.Y - y) / list.Count;

			 list.Position = LorlaRel.RENNORIX.__Global.GisPoint( x, y );
		  }

		}

		public DRAROVEL_Object3DListCenterPointSSTP()
		{
		}
	}

		internal class DRAROVEL_Object3DListFirstPointSSTP : DRAROVEL_Object3DListEntry {

		/// <summary>
		/// Keeps only the first point and uid. Later calls drop both, so Count never goes above 1.
		/// </summary>
		public override void Add(
		 DRAROVEL_Point   ptg,
		 Int64        objUid
		 )
		{
		  DRAROVEL_Object3DListFirstPointSSTP list = this;
		  if( list.Count == 0 )
		  {
			 base.Add( ptg, objUid );
			 list.Position = ptg;
		  }
		}

		public DRAROVEL_Object3DListFirstPointSSTP()
		{
		}
	}

		/// <summary>
		/// Uses the base Add, so Position stays at (0,0) unless it is set through the property.
		/// </summary>
		internal class DRAROVEL_Object3DListDoesNotChangePositionSSTP : DRAROVEL_Object3DListEntry {

		public DRAROVEL_Object3DListDoesNotChangePositionSSTP()
		{
		}
	}

		/// <summary>
		/// Each constructor fills only one of the two fields; the other keeps its default value.
		/// </summary>
		internal class DRAROVEL_Renderer3DUniqueEntry {
		private object unique_;
		private DRAROVEL_Point3D point_;

		public DRAROVEL_Renderer3DUniqueEntry( object _unique )
		{
			unique_ = _unique;
		}

		public DRAROVEL_Renderer3DUniqueEntry( double _x, double _y, double _z, double _m )
		{
			point_ = LorlaRel.RENNORIX.__Global.GisPoint3D( _x, _y, _z, _m );
		}

		public object Unique
		{
			get
			{
				return unique_;
			}
			set
			{
				unique_ = value;
			}
		}
		[SpecialName]
		public DRAROVEL_Point3D fget_Point()
		{
			return point_ ;
		}
		[SpecialName]
		public void fset_Point(DRAROVEL_Point3D _value)
		{
			point_ = _value;
		}
	}

		/// <summary>
		/// Every field is static. Each new instance for the same T therefore replaces the
		/// comparison, data and average seen by all existing instances for that T. Compare only
		/// calls the stored comparison; Data and Average are merely exposed.
		/// </summary>
		internal class DRAROVEL_Renderer3DComparer<T> : IComparer<T> {

			#region Fields
		private static double[] average;

		// Specifies the data set including all vectors.
		private static double[][] data;

		private static System.Comparison<T> comparison;
		#endregion

			#region Class methods

		/// <summary>
		/// Specifies the average vector.
		/// </summary>
		/// <value> The average. </value>
		public static double[] Average { get { return average; } }

		/// <summary>
		/// Specifies the data set including all vectors.
		/// </summary>
		/// <value> The data. </value>
		public static double[][] Data { get { return data; } }
		#endregion

			#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="DRAROVEL_Renderer3DComparer{T}"/> class.
		/// </summary>
		/// <param name="_comparison">The comparison.</param>
		/// <param name="_data">The data.</param>
		/// <param name="_average">The average.</param>
		public DRAROVEL_Renderer3DComparer(Comparison<T> _comparison, double[][] _data, double[] _average) {
			average = _average;
			data = _data;
			comparison = _comparison;
		}
		#endregion

			#region Public methods

		/// <summary>
		/// Compares the specified x.
		/// </summary>
		/// <param name="x">The x.</param>
		/// <param name="y">The y.</param>
		/// <returns> Result of the comparison. </returns>
		public int Compare(T x, T y) { return comparison(x, y) ; }
		#endregion
	}

	#pragma warning restore 1591
} // namespace Internal
//==================================== END =====================================
