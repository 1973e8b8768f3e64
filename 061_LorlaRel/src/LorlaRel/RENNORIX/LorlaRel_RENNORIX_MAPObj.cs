/*
 * Defines map object records, each of which writes its fields in a fixed order into a
 * T_BlockObject through WriteObj. Each class has a nested MetaClass singleton that reports the
 * concrete type and builds a new instance through @new, and GetMetaClass hands back that
 * singleton, so code holding only a metaclass can identify and create objects. Every record that
 * writes anything starts with WriteObjTypeAndId. IsCompressedType then chooses the coordinate
 * encoding: either 16-bit offsets from an origin plus the 32-bit origin itself, or full 32-bit
 * values. The order of the writes is the record layout, so reordering them changes the output.
 */
namespace LorlaRel.RENNORIX {
	#pragma warning disable 1591
	internal class T_MAPObjNone : T_Object 
	{
		
		#region Stuff

			public class MetaClass : LorlaRel.RENNORIX.T_Object.MetaClass
				{
					public static readonly MetaClass Instance = new MetaClass();
					
					public override System.Type ActualType()
						{ return typeof(T_MAPObjNone); }

					protected internal MetaClass() : base() { }
					
					public override object @new()
						{
						return new T_MAPObjNone();
						}
				}
		#endregion
		
		#region All Methods and Agents

			public override void WriteObj( T_BlockObject _block )
			{
			}

		#endregion
			
		/// <summary>
		/// Returns the static singleton, so all objects of this class share one metaclass and can
		/// be compared by reference.
		/// </summary>
		public override T_Object.MetaClass GetMetaClass()
			{  return T_MAPObjNone.MetaClass.Instance; }
	}
}namespace LorlaRel.RENNORIX {
	#pragma warning disable 1591
	internal class T_MAPObjPoint : T_Object 
	{public System.Drawing.Point Pos;
		public byte nSymbolId;
		
		#region Stuff

			public class MetaClass : LorlaRel.RENNORIX.T_Object.MetaClass
				{
					public static readonly MetaClass Instance = new MetaClass();
					
					public override System.Type ActualType()
						{ return typeof(T_MAPObjPoint); }

					protected internal MetaClass() : base() { }
					
					public override object @new()
						{
						return new T_MAPObjPoint();
						}
				}
		#endregion
		
		#region All Methods and Agents

			public override void WriteObj( T_BlockObject _block )
			{
			   // The type and id come before the payload, followed by the coordinate and then the
			   // symbol byte.
			   WriteObjTypeAndId( _block );
			   _block.WriteIntCoord( Pos, IsCompressedType());
			   _block.WriteByte( nSymbolId );
			}

		#endregion
			
		public override T_Object.MetaClass GetMetaClass()
			{  return T_MAPObjPoint.MetaClass.Instance; }
	}
}namespace LorlaRel.RENNORIX {
	#pragma warning disable 1591
	internal class T_MAPObjFontPoint : T_Object 
	{
		
		#region Stuff

			public class MetaClass : LorlaRel.RENNORIX.T_Object.MetaClass
				{
					public static readonly MetaClass Instance = new MetaClass();
					
					public override System.Type ActualType()
						{ return typeof(T_MAPObjFontPoint); }

					protected internal MetaClass() : base() { }
					
					public override object @new()
						{
						return new T_MAPObjFontPoint();
						}
				}
		#endregion
		
		#region All Methods and Agents

			public override void WriteObj( T_BlockObject _block )
			{
			}

		#endregion
			
		public override T_Object.MetaClass GetMetaClass()
			{  return T_MAPObjFontPoint.MetaClass.Instance; }
	}
}namespace LorlaRel.RENNORIX {
	#pragma warning disable 1591
	internal class T_MAPObjCustomPoint : T_Object 
	{
		
		#region Stuff

			public class MetaClass : LorlaRel.RENNORIX.T_Object.MetaClass
				{
					public static readonly MetaClass Instance = new MetaClass();
					
					public override System.Type ActualType()
						{ return typeof(T_MAPObjCustomPoint); }

					protected internal MetaClass() : base() { }
					
					public override object @new()
						{
						return new T_MAPObjCustomPoint();
						}
				}
		#endregion
		
		#region All Methods and Agents

			public override void WriteObj( T_BlockObject _block )
			{
			}

		#endregion
			
		public override T_Object.MetaClass GetMetaClass()
			{  return T_MAPObjCustomPoint.MetaClass.Instance; }
	}
}namespace LorlaRel.RENNORIX {
	#pragma warning disable 1591
	internal class T_MAPObjLine : T_Object 
	{public System.Drawing.Point A;
		public System.Drawing.Point B;
		public byte PenId;
		
		#region Stuff

			public class MetaClass : LorlaRel.RENNORIX.T_Object.MetaClass
				{
					public static readonly MetaClass Instance = new MetaClass();
					
					public override System.Type ActualType()
						{ return typeof(T_MAPObjLine); }

					protected internal MetaClass() : base() { }
					
					public override object @new()
						{
						return new T_MAPObjLine();
						}
				}
		#endregion
		
		#region All Methods and Agents

			public override void WriteObj( T_BlockObject _poObjBlock )
			{
			   WriteObjTypeAndId( _poObjBlock );
			   // Both endpoints use the same IsCompressedType() result, so the two coordinates in
			   // a record always share one encoding.
			   _poObjBlock.WriteIntCoord( A, IsCompressedType());
			   _poObjBlock.WriteIntCoord( B, IsCompressedType());
			   _poObjBlock.WriteByte( PenId );
			}

		#endregion
			
		public override T_Object.MetaClass GetMetaClass()
			{  return T_MAPObjLine.MetaClass.Instance; }
	}
}namespace LorlaRel.RENNORIX {
	#pragma warning disable 1591
	/// <summary>
	/// Uses nCoordBlockPtr, nCoordDataSize, nType and FBoundingRect from T_MAPObjectWithCoord. This
	/// record stores only a pointer to the coordinate data and its size, not the vertices
	/// themselves.
	/// </summary>
	internal class T_MAPObjPLine : T_MAPObjectWithCoord 
	{public ushort LineSections;
		public System.Drawing.Point LabelPos;
		/// <summary>
		/// ComprOrg is the origin that the compressed label and bounding-box offsets are measured
		/// from. It is written once, between the label and the box.
		/// </summary>
		public System.Drawing.Point ComprOrg;
		public byte PenId;
		public byte BrushId;
		public bool Smooth;
		
		#region Stuff

			public class MetaClass : LorlaRel.RENNORIX.T_MAPObjectWithCoord.MetaClass
				{
					public static readonly MetaClass Instance = new MetaClass();
					
					public override System.Type ActualType()
						{ return typeof(T_MAPObjPLine); }

					protected internal MetaClass() : base() { }
					
					public override object @new()
						{
						return new T_MAPObjPLine();
						}
				}
		#endregion
		
		#region All Methods and Agents

			public override void WriteObj( T_BlockObject _poObjBlock )
			{
				WriteObjTypeAndId( _poObjBlock );
				// The coordinate block pointer goes first, followed by the data size with the
				// Smooth flag folded in.
				_poObjBlock.WriteInt32( nCoordBlockPtr );
				// Smooth sets the top bit of the size. For example, a size of 40 (0x28) becomes
				// 0x80000028, which is written as -2147483608. The unchecked context lets the
				// literal 0x80000000 be cast to int.
				if (Smooth == true)
					_poObjBlock.WriteInt32(unchecked((int)(nCoordDataSize | (int)0x80000000)));
				else
					_poObjBlock.WriteInt32( (int)nCoordDataSize );
						
				// LineSections is written for every type except 7 and 8, so the records of those
				// two types are two bytes shorter.
				if( ((nType == 7) || (nType == 8)) == false)
				{
					_poObjBlock.WriteInt16( (short)LineSections );
				}
				// When compressed, the label is written as 16-bit offsets from ComprOrg. For
				// example, LabelPos (1000,2000) with ComprOrg (900,1500) writes 100 and 500. The
				// short cast keeps only the low 16 bits, so offsets must fit in -32768..32767.
				if (IsCompressedType () == true)
				{
					_poObjBlock.WriteInt16( (short)( LabelPos.X - ComprOrg.X));
					_poObjBlock.WriteInt16( (short)( LabelPos.Y - ComprOrg.Y));
					_poObjBlock.WriteInt32( ComprOrg.X);
					_poObjBlock.WriteInt32( ComprOrg.Y);
				}
				else
				{
					_poObjBlock.WriteInt32( LabelPos.X);
					_poObjBlock.WriteInt32( LabelPos.Y);
				}
			
				// The bounding box uses the same scheme as the label and reuses the ComprOrg
				// written just before it, with XMin, YMin, XMax, YMax in that order.
				if (IsCompressedType () == true)
				{
					_poObjBlock.WriteInt16( (short)(FBoundingRect.XMin - ComprOrg.X));
					_poObjBlock.WriteInt16( (short)(FBoundingRect.YMin - ComprOrg.Y));
					_poObjBlock.WriteInt16( (short)(FBoundingRect.XMax - ComprOrg.X));
					_poObjBlock.WriteInt16( (short)(FBoundingRect.YMax - ComprOrg.Y));
				}
				else
				{
					_poObjBlock.WriteInt32( FBoundingRect.XMin);
					_poObjBlock.WriteInt32( FBoundingRect.YMin);
					_poObjBlock.WriteInt32( FBoundingRect.XMax);
					_poObjBlock.WriteInt32( FBoundingRect.YMax);
				}
				_poObjBlock.WriteByte( PenId );
				// BrushId is written only for types 13, 14, 46 and 47. For any other type the
				// record ends at PenId.
				if (((((nType == 14) || (nType == 13)) || (nType == 47)) || (nType == 46)) == true)
				{
					_poObjBlock.WriteByte( BrushId );
				}
			}

		#endregion
			
		public override T_Object.MetaClass GetMetaClass()
			{  return T_MAPObjPLine.MetaClass.Instance; }
	}
}namespace LorlaRel.RENNORIX {
	#pragma warning disable 1591
	internal class T_MAPObjArc : T_Object 
	{
		
		#region Stuff

			public class MetaClass : LorlaRel.RENNORIX.T_Object.MetaClass
				{
					public static readonly MetaClass Instance = new MetaClass();
					
					public override System.Type ActualType()
						{ return typeof(T_MAPObjArc); }

					protected internal MetaClass() : base() { }
					
					public override object @new()
						{
						return new T_MAPObjArc();
						}
				}
		#endregion
		
		#region All Methods and Agents

			public override void WriteObj( T_BlockObject _block )
			{
			}

		#endregion
			
		public override T_Object.MetaClass GetMetaClass()
			{  return T_MAPObjArc.MetaClass.Instance; }
	}
}namespace LorlaRel.RENNORIX {
	#pragma warning disable 1591
	internal class T_MAPObjRectEllipse : T_Object 
	{
		
		#region Stuff

			public class MetaClass : LorlaRel.RENNORIX.T_Object.MetaClass
				{
					public static readonly MetaClass Instance = new MetaClass();
					
					public override System.Type ActualType()
						{ return typeof(T_MAPObjRectEllipse); }

					protected internal MetaClass() : base() { }
					
					public override object @new()
						{
						return new T_MAPObjRectEllipse();
						}
				}
		#endregion
		
		#region All Methods and Agents

			public override void WriteObj( T_BlockObject _block )
			{
			}

		#endregion
			
		public override T_Object.MetaClass GetMetaClass()
			{  return T_MAPObjRectEllipse.MetaClass.Instance; }
	}
}namespace LorlaRel.RENNORIX {
	#pragma warning disable 1591
	internal class T_MAPObjText : T_MAPObjectWithCoord 
	{public short nTextAlignment;
		public int nAngle;
		public short nFontStyle;
		public byte nFGColorR;
		public byte nFGColorG;
		public byte nFGColorB;
		public byte nBGColorR;
		public byte nBGColorG;
		public byte nBGColorB;
		public int nLineEndX;
		public int nLineEndY;
		public int nHeight;
		public byte nFontId;
		public byte nPenId;
		
		#region Stuff

			public class MetaClass : LorlaRel.RENNORIX.T_MAPObjectWithCoord.MetaClass
				{
					public static readonly MetaClass Instance = new MetaClass();
					
					public override System.Type ActualType()
						{ return typeof(T_MAPObjText); }

					protected internal MetaClass() : base() { }
					
					public override object @new()
						{
						return new T_MAPObjText();
						}
				}
		#endregion
		
		#region All Methods and Agents

			/// <summary>
			/// The layout is: coordinate pointer, 16-bit size, alignment, angle, style, foreground
			/// RGB, background RGB, line end, height, font id, bounding box, then pen id.
			/// </summary>
			public override void WriteObj( T_BlockObject _poObjBlock )
			{
			WriteObjTypeAndId( _poObjBlock );
			_poObjBlock.WriteInt32( nCoordBlockPtr );
			// nCoordDataSize is cut to 16 bits here, unlike the 32-bit size in the polyline
			// record.
			_poObjBlock.WriteInt16( (short)nCoordDataSize );
			_poObjBlock.WriteInt16( nTextAlignment );
			// The int angle is truncated to its low 16 bits, so only values in -32768..32767
			// survive unchanged.
			_poObjBlock.WriteInt16( (short)nAngle );
			_poObjBlock.WriteInt16( nFontStyle );
			_poObjBlock.WriteByte( nFGColorR );
			_poObjBlock.WriteByte( nFGColorG );
			_poObjBlock.WriteByte( nFGColorB );
			_poObjBlock.WriteByte( nBGColorR );
			_poObjBlock.WriteByte( nBGColorG );
			_poObjBlock.WriteByte( nBGColorB );
			// nLineEndX and nLineEndY are packed into a Point so that they share the coordinate
			// encoding used elsewhere.
			_poObjBlock.WriteIntCoord(LorlaRel.RTL.__Global.Point(nLineEndX, nLineEndY), IsCompressedType());
			// The height's width follows the compressed flag just like the coordinates: 16 bits
			// when compressed and 32 when not.
			if (this.IsCompressedType () == true)
			{
				_poObjBlock.WriteInt16( (short)nHeight );
			}
			else
			{
				_poObjBlock.WriteInt32( nHeight );
			}
			_poObjBlock.WriteByte( nFontId );
			// WriteIntMBRCoord writes the whole bounding box in one call with the compressed flag,
			// instead of the field-by-field writes used by the polyline.
			_poObjBlock.WriteIntMBRCoord( FBoundingRect, IsCompressedType());
			_poObjBlock.WriteByte( nPenId );
			}

		#endregion
			
		public override T_Object.MetaClass GetMetaClass()
			{  return T_MAPObjText.MetaClass.Instance; }
	}
}namespace LorlaRel.RENNORIX {
	#pragma warning disable 1591
	internal class TABMAPObjMultiPoint : T_MAPObjectWithCoord 
	{public int nNumPoints;
		public System.Drawing.Point ComprOrg;
		public byte nSymbolId;
		public int nLabelX;
		public int nLabelY;
		
		#region Stuff

			public class MetaClass : LorlaRel.RENNORIX.T_MAPObjectWithCoord.MetaClass
				{
					public static readonly MetaClass Instance = new MetaClass();
					
					public override System.Type ActualType()
						{ return typeof(TABMAPObjMultiPoint); }

					protected internal MetaClass() : base() { }
					
					public override object @new()
						{
						return new TABMAPObjMultiPoint();
						}
				}
		#endregion
		
		#region All Methods and Agents

			public override void WriteObj( T_BlockObject _poObjBlock )
			{
			WriteObjTypeAndId( _poObjBlock );
			_poObjBlock.WriteInt32( nCoordBlockPtr );
			_poObjBlock.WriteInt32( nNumPoints );
			// Three zero int32 values and three zero bytes fill fixed positions before nSymbolId,
			// and one more zero byte follows it. Their count fixes where the label starts.
			_poObjBlock.WriteInt32( 0 );
			_poObjBlock.WriteInt32( 0 );
			_poObjBlock.WriteInt32( 0 );
			_poObjBlock.WriteByte( 0 );
			_poObjBlock.WriteByte( 0 );
			_poObjBlock.WriteByte( 0 );
			_poObjBlock.WriteByte( nSymbolId );
			_poObjBlock.WriteByte( 0 );
			// When compressed, the label offsets, the 32-bit origin and the bounding-box offsets
			// are all written together. When not, the label and box are written as plain 32-bit
			// values. No pen byte follows in either case.
			if (this.IsCompressedType () == true)
			{
			// Offsets are relative to ComprOrg and truncated to 16 bits. For example, nLabelX 5000
			// with ComprOrg.X 4000 writes 1000.
			_poObjBlock.WriteInt16( (short)( nLabelX - ComprOrg.X));
			_poObjBlock.WriteInt16( (short)( nLabelY - ComprOrg.Y));
			_poObjBlock.WriteInt32( ComprOrg.X);
			_poObjBlock.WriteInt32( ComprOrg.Y);
			_poObjBlock.WriteInt16( (short)(FBoundingRect.XMin - ComprOrg.X));
			_poObjBlock.WriteInt16( (short)(FBoundingRect.YMin - ComprOrg.Y));
			_poObjBlock.WriteInt16( (short)(FBoundingRect.XMax - ComprOrg.X));
			_poObjBlock.WriteInt16( (short)(FBoundingRect.YMax - ComprOrg.Y));
			}
			else
			{
			_poObjBlock.WriteInt32( nLabelX);
			_poObjBlock.WriteInt32( nLabelY);
			_poObjBlock.WriteInt32( FBoundingRect.XMin);
			_poObjBlock.WriteInt32( FBoundingRect.YMin);
			_poObjBlock.WriteInt32( FBoundingRect.XMax);
			_poObjBlock.WriteInt32( FBoundingRect.YMax);
			}

			}

		#endregion
			
		/// <summary>
		/// Returns the shared singleton, so the metaclass identity is the same for every multipoint
		/// object.
		/// </summary>
		public override T_Object.MetaClass GetMetaClass()
			{  return TABMAPObjMultiPoint.MetaClass.Instance; }
	}
}
