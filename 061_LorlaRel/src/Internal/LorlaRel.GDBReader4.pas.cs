/*
 * Writes map objects into fixed 512-byte blocks and converts between world coordinates and the
 * header's integer grid. PrepareObject must precede WriteObject. It updates the header's type
 * counters and FileVersion, and moves to a new object block at an address from BlockManager.lWyo
 * when the current one lacks room. It then records the object's offset in IdIndex and readies a
 * coordinate block where the header requires one. CommitObjectBlock writes both blocks and adds
 * the object block's bounds to the spatial index. CloseMap commits everything in order and frees
 * it. TabMapObject is the object base type.
 */
using System;
using System.Linq;

using LorlaRel.RENNORIX;

namespace Internal {
	internal partial class TabMapFile : LorlaRel.RENNORIX.DRAROVEL_BufferedFileStream {
		/// <summary>
		/// No-op without a header; otherwise hands the extent to the header by reference and
		/// refreshes the cached extents.
		/// </summary>
		public void SetBounds(ref LorlaRel.RENNORIX.DRAROVEL_Extent aExtent)
		{
			if ( Header == null)
			  return ;
		  Header .oWxP ( ref aExtent ) ;
		  UpdateExtent();
		}


		/// <summary>
		/// Both corners are converted before sorting, and integers and doubles are sorted
		/// separately. A conversion that flips an axis therefore still gives ExtentMin at or below
		/// ExtentMax: y 100→5.0 and 200→2.0 leave ExtentMin.Y at 2.0.
		/// </summary>
		public void UpdateExtent()
		{
		  LorlaRel.RENNORIX.DRAROVEL_Point  oPt ;
		  LorlaRel.RENNORIX.DRAROVEL_Point  oPt2 ;
			MinX = Header .EWyW;
			MinY = Header .TWyN;
			MaxX = Header .CWyA;
			MaxY = Header .RWyg;
		  oPt = IntToCoord (LorlaRel.RTL.__Global.Point(MinX, MinY ) ) ;
		  oPt2 = IntToCoord (LorlaRel.RTL.__Global.Point(MaxX, MaxY ) ) ;
		   SortInts(ref  MinX, ref  MaxX ) ;
		   SortInts(ref  MinY, ref  MaxY ) ;
		   SortDoubles(ref  oPt.X , ref  oPt2 .X ) ;
		   SortDoubles(ref  oPt.Y , ref  oPt2 .Y ) ;
		  ExtentMin = oPt ;
		  ExtentMax = oPt2 ;
		}

		/// <summary>
		/// Without a header the result is the default point (0, 0).
		/// </summary>
		public LorlaRel.RENNORIX.DRAROVEL_Point IntToCoord(System.Drawing.Point aIn)
		{
			LorlaRel.RENNORIX.DRAROVEL_Point Result = default(LorlaRel.RENNORIX.DRAROVEL_Point);
		  if ( Header != null) {
			 Result = Header .fWxL (aIn ) ;
			 return Result;
			}
			return Result;
		}


		/// <summary>
		/// Type 0 gets offset 0 in IdIndex and takes no block space. For other types the order
		/// matters: EnsureObjectBlock may switch blocks and drop CoordBlock before aWkQ yields the
		/// offset and EnsureCoordBlock links a coordinate block.
		/// </summary>
		public void PrepareObject(TabMapObject aShape )
		{
		  ObjectOffset = -1 ;
		  ObjectId = -1 ;
		  ObjectType = -1 ;
		  if (aShape .ObjectType == 0) {
			 ObjectType = aShape .ObjectType ;
			 ObjectId = aShape .ObjectId ;
			 ObjectOffset = 0 ;
			 IdIndex .IWkZ (ObjectId, 0 ) ;
			 return;
			}
		  CountObjectType(aShape .ObjectType ) ;
		  EnsureObjectBlock(aShape );
		  ObjectOffset = ObjectBlock .aWkQ (aShape );
		  ObjectType = aShape .ObjectType ;
		  ObjectId = aShape .ObjectId ;
		  IdIndex .IWkZ (ObjectId, ObjectOffset ) ;
		  EnsureCoordBlock(ObjectType , ObjectBlock , ref  CoordBlock );
		}


		/// <summary>
		/// Relies on PrepareObject having set ObjectBlock for this object.
		/// </summary>
		public void WriteObject(TabMapObject aShape )
		{
		  ObjectBlock .JWkV (aShape );
		}

		/// <summary>
		/// Adds one to one of four header counters by type group; types such as 0, 55 and 56 change
		/// none. FileVersion only rises. It becomes 450 for 46, 47, 49 and 50, and 650 for 52, 53,
		/// 55 and 56. For example, version 300 with type 53 becomes 650.
		/// </summary>
		public void CountObjectType(byte aType)
		{
		  switch (aType) {
			 case 2 :
			 case 41 :
			 case 44 :
			 case 53 :
			 case 1 :
			 case 40 :
			 case 43 :
			 case 52 :
				Header .mWyX = Header .mWyX + 1 ;
				break;
			 case 5 :
			 case 8 :
			 case 38 :
			 case 50 :
			 case 11 :
			 case 4 :
			 case 7 :
			 case 37 :
			 case 49 :
			 case 10 :
				Header .iWy3 = Header .iWy3 + 1 ;
				break;
			 case 14 :
			 case 47 :
			 case 20 :
			 case 23 :
			 case 26 :
			 case 13 :
			 case 46 :
			 case 19 :
			 case 22 :
			 case 25 :
				Header .zWyK = Header .zWyK + 1 ;
				break;
			 case 17 :
			 case 16 :
				Header .kWy0 = Header .kWy0 + 1 ;
				break;
			default :
			  break;
		  }//switch
		  if (FileVersion < 450) {
			 switch (aType) {
				case 47 :
				case 50 :
				case 46 :
				case 49 :
				   FileVersion = 450 ;
				   break;
				}//switch
			}
		  if (FileVersion < 650) {
			 switch (aType) {
				case 53 :
				case 52 :
				case 56 :
				case 55 :
				   FileVersion = 650 ;
				   break;
				}//switch
			}
		}


		/// <summary>
		/// The first call starts the object block and stores its offset in Header.zWyV. If free
		/// space is below the header's size for this type, the block is committed, restarted at a
		/// new address, and CoordBlock is freed so the next coordinate block links to the new
		/// object block.
		/// </summary>
		public void EnsureObjectBlock(TabMapObject aShape )
		{
		  int zSize ;

		  if (ObjectBlock == null) {
			 ObjectBlock = new srX (AccessMode, true );
			 zSize = BlockManager .lWyo () ;
			 ObjectBlock .InitNewBlock(OutputStream , 512, zSize ) ;
			 Header .zWyV = zSize ;
			}
		  zSize = Header .pWxv (aShape .ObjectType ) ;
		  if (ObjectBlock .FreeSpace () < zSize) {
			 CommitObjectBlock ( false ) ;
			 ObjectBlock .InitNewBlock(OutputStream , 512, BlockManager .lWyo ()) ;
			 LorlaRel.RTL.__Global.FreeObject( ref CoordBlock ) ;
			}
		}

		/// <summary>
		/// Acts only for types the header's kWxU accepts. A new block is read-write when the file
		/// is write-only, and its offset is registered with the index block. When fewer than 4
		/// bytes remain, the next address is passed through SW7A, the block is committed and
		/// restarted there.
		/// </summary>
		public void EnsureCoordBlock(Int32 aType ,
					   srX aIndexblock ,
					   ref wES aDataBlock )
		{
		  if (Header .kWxU(aType)) {
			 if (aDataBlock == null) {
				if (AccessMode == YE1 .emWrite) {
				   aDataBlock = new wES (YE1 .emReadWrite , true );
				  }
				 else {
				   aDataBlock = new wES (AccessMode , true );
				  }
				aDataBlock .InitNewBlock(OutputStream , 512, BlockManager .lWyo () ) ;
				aDataBlock .SW7N (BlockManager );
				aIndexblock .qWkX (aDataBlock .FileOffset ) ;
			  }
			 if (aDataBlock .FreeSpace () < 4) {
				int nextBlock = BlockManager .lWyo () ;
				aDataBlock .SW7A (nextBlock ) ;
				aDataBlock .CommitToFile ();
				aDataBlock .InitNewBlock(OutputStream , 512, nextBlock ) ;
			  }
			 // Puts the cursor at the end of the written data so new coordinates are appended.
			 aDataBlock .CurrentPos = aDataBlock .DataSize;
			}
		}
		/// <summary>
		/// Without a header the result is the default point (0, 0).
		/// </summary>
		public System.Drawing.Point CoordToInt(LorlaRel.RENNORIX.DRAROVEL_Point aPt, bool aGlobal)
		{
			System.Drawing.Point Result = default(System.Drawing.Point);
		  if ( Header == null)
			 return Result;
		  Result = Header .MWx5(aPt, aGlobal ) ;
		  return Result;
		}


		/// <summary>
		/// Returns early only when both the output stream and the header are absent. From version
		/// 450 the header's RWy6 is capped at 524288. The header is committed last, after the
		/// object, tool and spatial blocks, so it records their final addresses and bounds.
		/// </summary>
		public void CloseMap()
		{
		  if ( (OutputStream == null) && (Header == null) )
			  return ;
		  CommitObjectBlock (false );
		  WriteToolBlock();
		  CommitSpatialIndex ();
		  if (Header != null) {
			 if (FileVersion >= 450) {
				Header .RWy6 = LorlaRel.RTL.__Global.Min (Header .RWy6 , 524288 ) ;
			  }
			 Header .OWyQ = BlockManager .CWyR () ;
			 Header .CommitToFile ();
		    }
		  
		  LorlaRel.RTL.__Global.FreeObject( ref Header ) ;
		  if (IdIndex != null) {
			 IdIndex .GWkj ();
				  LorlaRel.RTL.__Global.FreeObject( ref IdIndex ) ;
			}
		  if (ObjectBlock != null) {
				  LorlaRel.RTL.__Global.FreeObject( ref ObjectBlock ) ;
			 ObjectOffset = -1 ;
			 ObjectType = -1 ;
			 ObjectId = -1 ;
			}
		  LorlaRel.RTL.__Global.FreeObject( ref CoordBlock ) ;
		  LorlaRel.RTL.__Global.FreeObject( ref SpatialIndex ) ;
		  LorlaRel.RTL.__Global.FreeObject( ref ToolDefs ) ;
		  MapPath = "";
		}


		/// <summary>
		/// Keeps Header.RWy6 at the largest vW7e × 512 seen, e.g. 3 gives 1536. The object block
		/// stores the coordinate block's offset before either is committed. The spatial index is
		/// created on first use, replacing Header.zWyV with its offset. Passing true frees both
		/// blocks.
		/// </summary>
		public void CommitObjectBlock(bool afinishContinue)
		{
		  int vSize;
		  AEZ vMbr;
		  if (ObjectBlock == null) {
			 return ;
			}
		  if (CoordBlock != null) {
			 vSize = CoordBlock .vW7e * 512;
			 if (vSize > Header .RWy6) {
				Header .RWy6 = vSize ;
			  }
			 ObjectBlock .qWkX (CoordBlock .FileOffset ) ;
			 CoordBlock .CommitToFile ();
			 if (afinishContinue) {
						LorlaRel.RTL.__Global.FreeObject( ref CoordBlock ) ;
				}
			}
		  ObjectBlock .CommitToFile ();
		  if (SpatialIndex == null) {
			 SpatialIndex = new Urj (AccessMode , true );
			 SpatialIndex .InitNewBlock(OutputStream , 512, BlockManager .lWyo () ) ;
			 SpatialIndex .YWyO = BlockManager ;
			 Header .zWyV = SpatialIndex .FileOffset;
			}
		  vMbr = ObjectBlock .UWk0;
		  SpatialIndex .zWyS (vMbr , ObjectBlock .FileOffset , false ) ;
		  // Keeps KWyT at least one more than the spatial index's RWyP.
		  Header .KWyT = (Byte )LorlaRel.RTL.__Global.Max ((Int32 )Header .KWyT , SpatialIndex .RWyP () + 1 ) ;
		  if (afinishContinue) {
					LorlaRel.RTL.__Global.FreeObject( ref ObjectBlock ) ;
			}
		}

		/// <summary>
		/// Delegates to ToolDefs, which InitToolDefs must have created, and returns its result;
		/// AddBrush, AddSymbol and AddFont follow the same pattern.
		/// </summary>
		public int AddPen(LorlaRel.RENNORIX.DRAROVEL_TABPenDef aPen)
		{
			int Result = 0;
		  Result = ToolDefs .jWkC (aPen ) ;
		  return Result;
		}

		public int AddBrush(LorlaRel.RENNORIX.DRAROVEL_TABBrushDef aBrush)
		{
			int Result = 0;
		  Result = ToolDefs .RWkh (aBrush ) ;
		  return Result;
		}

		public int AddSymbol(LorlaRel.RENNORIX.DRAROVEL_TABSymbolDef aSymbol)
		{
			int Result = 0;
		  Result = ToolDefs .cWkG (aSymbol ) ;
		  return Result;
		}


		public int AddFont(LorlaRel.RENNORIX.DRAROVEL_TABFontDef aFont)
		{
			int Result = 0;
		  Result = ToolDefs .bWko (aFont ) ;
		  return Result;
		}

		/// <summary>
		/// Copies the index's overall bounds into the header fields that UpdateExtent reads as the
		/// integer extent.
		/// </summary>
		public void CommitSpatialIndex()
		{
		  AEZ vMbr;
		  if (Header == null) {
			 return ;
			}
		  if (SpatialIndex == null) {
			 return ;
			}
		  Header .KWyT = (byte)LorlaRel.RTL.__Global.Max((int)Header.KWyT, SpatialIndex.RWyP() + 1);
		  vMbr = SpatialIndex .RWy4 () ;
		  Header .EWyW = vMbr .rW7a ;
		  Header .TWyN = vMbr .QW7D ;
		  Header .CWyA = vMbr .vW7F ;
		  Header .RWyg = vMbr .kW7r ;

		  SpatialIndex .CommitToFile ();
		}


		/// <summary>
		/// Builds a temporary tool block at a new address, records its offset, the four tool counts
		/// and its OWkw in the header, and has ToolDefs fill it before it is freed. Each count is
		/// cut to a byte.
		/// </summary>
		public void WriteToolBlock()
		{
		  zr7 vTB;
		  if (Header == null) {
			 return ;
			}
		  if (ToolDefs == null) {
			 return ;
			}
		  vTB = new zr7 (AccessMode, true );
		  vTB .InitNewBlock(OutputStream , 512, BlockManager .lWyo () ) ;
		  vTB .aWk7 (BlockManager );
		  Header .KWye = vTB .FileOffset ;
		  Header .wWyp = (Byte )ToolDefs .lWkR ;
		  Header .zWy7 = (Byte )ToolDefs .kWk8 ;
		  Header .oWyy = (Byte )ToolDefs .eWkF ;
		  Header .qWyx = (Byte )ToolDefs .cWka ;
		  ToolDefs .kWku (vTB ) ;
		  Header .GWyk = (UInt16 )vTB .OWkw ;
		            LorlaRel.RTL.__Global.FreeObject( ref vTB ) ;
		}

		/// <summary>
		/// Needs a header; a second call keeps the existing definitions.
		/// </summary>
		public void InitToolDefs()
		{
		  if (Header == null) {
			 return ;
			}
		  if (ToolDefs != null) {
			 return ;
			}
		  ToolDefs = new Mra();
		}
		/// <summary>
		/// Scales by the header's per-axis factors and truncates, with no origin offset; 2.5 with a
		/// factor of 1000 gives 2500.
		/// </summary>
		public System.Drawing.Point DistanceToInt(LorlaRel.RENNORIX.DRAROVEL_Point aPt)
		{
			System.Drawing.Point Result = default(System.Drawing.Point);
		  if (Header == null)
			 return Result;
		  Result.X = (int)LorlaRel.RTL.__Global.TruncS ( ( aPt.X * Header.nWyq ) )  ;
		  Result.Y = (int)LorlaRel.RTL.__Global.TruncS ( ( aPt.Y * Header.oWyw ) )  ;
		  return Result;
		}

		/// <summary>
		/// Swaps so that a ≤ b; equal values are left as they are.
		/// </summary>
		internal static void SortInts(ref int a, ref int b)
		{
		  int tempa;

		  if (b < a) {
			 tempa = b;
			 b = a;
			 a = tempa;
			}
		}


		internal static void SortDoubles(ref double a, ref double b)
		{
		  double tempa;

		  if (b < a) {
			 tempa = b;
			 b = a;
			 a = tempa;
			}
		}

	}

	internal class TabMapObject {
		public byte ObjectType;
		public int ObjectId;
		public AEZ Mbr;

		/// <summary>
		/// Delegates to CreateInstance, so unknown codes yield null.
		/// </summary>
		public static TabMapObject Create (byte aType, int aId )
		{
			TabMapObject Result = default(TabMapObject);
			Result = CreateInstance ( TabMapObject.MetaClass.Instance, aType, aId)  ;
			return Result;

		}

		/// <summary>
		/// The base type writes nothing.
		/// </summary>
		public virtual void WriteTo(srX aStream)
		{
		}

		/// <summary>
		/// Stores the box with minimum and maximum per axis, e.g. rW7a 10 and vW7F 2 become 2 and
		/// 10.
		/// </summary>
		public void SetMbr(AEZ aMBR)
		{
		  Mbr.rW7a =LorlaRel.RTL.__Global.Min (aMBR.rW7a, aMBR.vW7F);
			Mbr.QW7D =LorlaRel.RTL.__Global.Min (aMBR.QW7D, aMBR.kW7r);
			Mbr.vW7F =LorlaRel.RTL.__Global.Max (aMBR.rW7a, aMBR.vW7F);
			Mbr.kW7r =LorlaRel.RTL.__Global.Max (aMBR.QW7D, aMBR.kW7r);
		}


		/// <summary>
		/// Writes 5 bytes: the type as 1 byte, then the id as a 4-byte integer.
		/// </summary>
		public void WriteHeader(srX aStream)
		{
		  aStream .WriteByte (ObjectType ) ;
		  aStream .WriteInt (ObjectId ) ;
		}//procedure WriteHdr

		public bool IsCompressed()
		{
			bool Result = false;
		  // True for codes 1, 4, 7, 13, 40 and others that leave remainder 1 when divided by 3;
		  // false for 2, 5, 8 and 0.
		  Result = ObjectType % 3 == 1 ;
		  return Result;
		}
		public virtual TabMapObject.MetaClass GetMetaClass()
		{
			return TabMapObject.MetaClass.Instance;
		}

		/// <summary>
		/// Paired codes map to one subclass, e.g. 1 and 2 both give hrT. Unlisted codes such as 3
		/// or 6 return null. Otherwise the object gets its type, its id and a zero bounding box.
		/// </summary>
		public static TabMapObject CreateInstance(TabMapObject.MetaClass aMeta, byte aType, int aId)
		{
			TabMapObject Result = null;
		  switch (aType) {
			 case 0 :
				Result = new Qrq();
				break;
			 case 1 :
			 case 2 :
				Result = new hrT();
				break;
			 case 4 :
			 case 5 :
				Result = new SrE();
				break;
			 case 7 :
			 case 8 :
			 case 13 :
			 case 14 :
			 case 37 :
			 case 38 :
			 case 46 :
			 case 47 :
			 case 49 :
			 case 50 :
				Result = new frr();
				break;
			 case 10 :
			 case 11 :
				Result = new Ori();
				break;
			 case 16 :
			 case 17 :
				Result = new wrA();
				break;
			 case 19 :
			 case 20 :
			 case 22 :
			 case 23 :
			 case 25 :
			 case 26 :
				Result = new krC();
				break;
			 case 40 :
			 case 41 :
				Result = new mrP();
				break;
			 case 43 :
			 case 44 :
				Result = new lrg();
				break;
			 case 52 :
			 case 53 :
				Result = new Mr8();
				break;
			 case 55 :
			 case 56 :
				Result = new frL();
				break;
			default :
			  break;
		  }//switch
		  if (Result != null) {
			 Result.ObjectType = aType ;
			 Result.ObjectId = aId ;
			 Result.Mbr = LorlaRel.RENNORIX.__Global.zWw(0, 0, 0, 0) ;
			}
		  return Result;
		}

public class MetaClass
{
  public static readonly TabMapObject.MetaClass Instance;
  static MetaClass()
  {
    Instance = new TabMapObject.MetaClass();
      
  }

  protected internal MetaClass()
  {
  }

  public virtual Type ActualType()
  {
    return typeof (TabMapObject);
  }
  
  public static implicit operator Type(TabMapObject.MetaClass aInst)
  {
    return aInst.ActualType();
  }

  public virtual TabMapObject NewObj(byte _nNewObjType, int _nId)
  {
    return TabMapObject.CreateInstance ( this, _nNewObjType, _nId);
  }
public object @new(  )
  {
    return new TabMapObject();
  }
}
	}
}
