/*
 * Decodes binary records from a Cly reader into typed objects: two yDu-derived objects, and a
 * DwgEntity hierarchy whose subclasses reuse inherited fields such as Point, EndPoint, Thickness
 * and Extrusion. Most entity Read overrides follow one pipeline. TpDL must succeed first, then the
 * type's own fields are read in a fixed order, then ReadCommonHandles reads the handle section,
 * and a final BpM4 call supplies the return value. Which fields are present, and how they are
 * encoded, depends on the Vl0 mode through __Global.cTz and lcb tests and on flag bytes.
 * Constructor defaults remain in any field a mode or flag leaves unread.
 */
using System;
using LorlaRel.RTL;

using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
    using Internal;
}

namespace LorlaRel.RENNORIX
{
    #region WKSDXFSubTypes

    namespace Internal
    {
        /// <summary>
        /// Holds one color record; zKLn fills Color and WpaZ and consumes the rest of the handle
        /// section.
        /// </summary>
        internal class DwgColorObject : yDu
        {
            internal Ali Color;

            /// <summary>
            /// Dpax must succeed before anything else is read; on failure the method returns at
            /// once with no further reads. When cTz(mode, HEADER) holds, the reader is moved to the
            /// position in Jpaj before the handles are read; otherwise the handles follow Color
            /// directly.
            /// </summary>
            internal override bool zKLn(Vl0 mode, Cly reader, uint size = 0u)
            {
                // Null is passed as Dpax's third reader, unlike DwgMTextAttribute, which may pass
                // a separate copy.
                bool success = Dpax(mode, reader, null, size);
                int index;
                Ulj ownerHandle, reactorHandle, dictionaryHandle;
                bool result;
                if (!success)
                {
                    result = success;
                    return result;
                }
                Color = reader.ppMh(mode);
                if (LorlaRel.RENNORIX.__Global.cTz(mode, Vl0.HEADER))
                {
                    // Jpaj is split into a quotient and a remainder by 8. For Jpaj = 1234, PpjK
                    // gets 154 and rpM5 gets 2, since 154 * 8 + 2 = 1234.
                    reader.PpjK(Jpaj >> 3);
                    reader.rpM5((byte) (Jpaj & 7u));
                }
                // The owner handle is read with upMW using hpak as its argument, and only its Cpja
                // value is kept, in WpaZ.
                ownerHandle = reader.upMW(hpak);
                WpaZ = ownerHandle.Cpja;
                // Reads Dpa9 handles in sequence. With Dpa9 = 3, last is 2 and then 3 after the
                // increment, so index runs 0, 1, 2 and three handles are read. With Dpa9 = 0, last
                // is -1 and the loop is skipped.
                int last = Dpa9 - 1;
                index = 0;
                if (index <= last)
                {
                    last++;
                    do
                    {
                        reactorHandle = reader.zpMG();
                        index++;
                    }
                    while (index != last);
                }
                // One further handle follows unless xpa4 equals 1.
                if (xpa4 != 1)
                {
                    dictionaryHandle = reader.zpMG();
                }
                // BpM4 decides the return value, so a false result here still leaves every field
                // above assigned.
                result = reader.BpM4();
                return result;
            }

            public DwgColorObject() : base()
            {
                #region -- 001 --

                avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
                cc6.VTki();

                #endregion -- 001 --
            }
        }
    }


    #endregion  // WKSDXFSubTypes
}

namespace LorlaRel.RENNORIX
{
	using Internal;
}

namespace LorlaRel.RENNORIX
{
    #region WKSDXFSubTypes

	namespace Internal
	{
		/// <summary>
		/// Reads a long record of text settings, geometry and handles. When cTz(mode, HEADER)
		/// holds, its string fields come from a second reader built from the input.
		/// </summary>
		internal class DwgMTextAttribute : yDu
		{
			
			internal string StyleName;
			internal string Text;
			internal uint Flags;
			internal double Height;
			internal double WidthFactor;
			internal double Angle;
            internal double ObliqueAngle;
            internal double CharacterSpacing;
            internal double FitWidth;
            internal String FitText;
            internal Hl1 AlignmentOffset;
			
		
			internal uint FirstCode; 
			internal uint SecondCode; 
			internal uint ThirdCode; 

			internal Hl1 BasePoint;
			internal Hl1 AlignmentPoint;
			
			
			internal string StyleId;
			
			internal  double PageWidth;
			internal  double PageHeight;

			
			internal string GenerationType;
      
			
			internal uint FieldFlags; 

			internal double FieldLength;

		    internal Hl1 TopLeft;
									

			internal uint FourthCode; 
			internal uint FifthCode; 
			internal uint SixthCode; 
		


						 
			internal string LocationText;
			internal uint LineSpacingStyle;
			internal uint LineSpacingFactor;

			internal Hl1 InsertionPoint;
			internal Hl1 ArrowLengths;
			internal Hl1 XAxis;
			internal Hl1 UprightAxis;
			internal Hl1 SupportHeight;
			internal Hl1 SupportWidth;
			internal double TotalWidth;
			internal uint SubClass;
			internal Hl1 TangentDirection;
			internal Hl1 SurfaceNormal;
			internal uint CustomTagCount;
			internal Ulj StyleHandle;
			internal Ulj ActiveTextHandle;
			internal Ulj AnchorHandle;
			internal Ulj FieldHandle;
			internal Ulj ExtraHandle;
			internal Ulj MarkHandle;

			/// <summary>
			/// Created in the constructor. zKLn only appends to it, and only when cTz(mode, STYLE)
			/// holds and CustomTagCount is above zero.
			/// </summary>
			internal LorlaRel.RTL.TList<Ulj> CustomTagHandles;
			
			
			/// <summary>
			/// Every numeric field and every handle comes from reader. Every string comes from
			/// stringReader, which is reader itself unless cTz(mode, HEADER) holds, in which case
			/// it is the copy. Both readers are handed to Dpax first, and nothing else is read if
			/// Dpax fails.
			/// </summary>
			internal override bool zKLn(Vl0 mode, Cly reader, uint size = 0u) 
			{
				bool success;
				bool result;
			
				// The copy is made before the try block, so the finally block releases it on every
				// exit path, including the early return after Dpax fails and any exception.
				Cly copy = new Cly( reader );
				Cly stringReader;
				try
				{
					stringReader = reader;
					if( LorlaRel.RENNORIX.__Global.cTz( mode, Vl0.HEADER ) ) 
						stringReader = copy;

					success = Dpax( mode, reader, stringReader, size ); 
					
					if( !success ) return success;
				
					StyleName = stringReader.JpME( mode, false ); 
					Text = stringReader.JpME( mode, false ); 
					Flags = ( uint )reader.HpMS();
					Height = reader.XpMR();
					WidthFactor = reader.XpMR();
					Angle = reader.XpMR();
                    ObliqueAngle = reader.XpMR();
                    CharacterSpacing = reader.XpMR();
                    FitWidth = reader.XpMR();
                    FitText = stringReader.JpME(mode, false);
					// AlignmentOffset, BasePoint, AlignmentPoint and TopLeft are assigned only
					// spjl and Jpjk here; their SpjZ members are not touched.
					AlignmentOffset.spjl = reader.XpMR();
					AlignmentOffset.Jpjk = reader.XpMR();

                    
					
					FirstCode = ( uint )reader.HpMS();
					SecondCode = ( uint )reader.HpMS();
					ThirdCode = ( uint )reader.HpMS();

					
					BasePoint.spjl = reader.XpMR();
					BasePoint.Jpjk = reader.XpMR();
					 
					 
					AlignmentPoint.spjl = reader.XpMR();
					AlignmentPoint.Jpjk = reader.XpMR();
					

					// StyleId is read only when lcb(mode, HEADER) holds; otherwise it keeps its
					// prior value.
					if( LorlaRel.RENNORIX.__Global.lcb( mode, Vl0.HEADER ) )
						StyleId = stringReader.JpME( mode, false );
					

					PageWidth = reader.XpMR();
					PageHeight = reader.XpMR();
					

					GenerationType = stringReader.JpME( mode, false ); 
					
					
					FieldFlags = ( uint )reader.HpMS();

					
					FieldLength = reader.XpMR();

					
		
					TopLeft.spjl = reader.XpMR();
					TopLeft.Jpjk = reader.XpMR();
					
					
					// FourthCode through SixthCode are read only when cTz(mode, STYLE) holds. The
					// same test later decides whether CustomTagCount and StyleHandle are read and
					// whether the tag loop runs, so these checks must stay in step.
					if( LorlaRel.RENNORIX.__Global.cTz( mode, Vl0.STYLE ) )
					{
						FourthCode = ( uint )reader.HpMS();
						FifthCode = ( uint )reader.HpMS();
						SixthCode = ( uint )reader.HpMS();
					}
					
					
					LocationText = stringReader.JpME( mode, false ); 
					
				
					LineSpacingStyle = ( uint )reader.HpMS();
					LineSpacingFactor = ( uint )reader.HpMS();
					// Unlike the earlier points, InsertionPoint and the vectors after it also get
					// SpjZ. ArrowLengths and XAxis are read with gpMr rather than XpMR.
					InsertionPoint.spjl = reader.XpMR();
					InsertionPoint.Jpjk = reader.XpMR();
					InsertionPoint.SpjZ = reader.XpMR();
					ArrowLengths.spjl = reader.gpMr();
					ArrowLengths.Jpjk = reader.gpMr();
					XAxis.spjl = reader.gpMr();
					XAxis.Jpjk = reader.gpMr();
					UprightAxis.spjl = reader.XpMR();
					UprightAxis.Jpjk = reader.XpMR();
					UprightAxis.SpjZ = reader.XpMR();
					SupportHeight.spjl = reader.XpMR();
					SupportHeight.Jpjk = reader.XpMR();
					SupportHeight.SpjZ = reader.XpMR();
					SupportWidth.spjl = reader.XpMR();
					SupportWidth.Jpjk = reader.XpMR();
					SupportWidth.SpjZ = reader.XpMR();
					TotalWidth = reader.XpMR();
					SubClass = ( uint )reader.HpMS();
					TangentDirection.spjl = reader.XpMR();
					TangentDirection.Jpjk = reader.XpMR();
					TangentDirection.SpjZ = reader.XpMR();
					SurfaceNormal.spjl = reader.XpMR();
					SurfaceNormal.Jpjk = reader.XpMR();
					SurfaceNormal.SpjZ = reader.XpMR();
					// CustomTagCount is set only here. When the test fails it keeps its prior
					// value, but the tag loop below is gated by the same test, so that value is
					// never used for reading.
					if( LorlaRel.RENNORIX.__Global.cTz( mode, Vl0.STYLE ) ) 
					{
						CustomTagCount = ( uint )reader.qpMO();
					}
					
					// The handle section starts at the position held in Jpaj, split as in
					// DwgColorObject: Jpaj = 17 gives PpjK(2) and rpM5(1).
					if( LorlaRel.RENNORIX.__Global.cTz( mode, Vl0.HEADER ) ) 
					{
						reader.PpjK( Jpaj >> 3 );
						reader.rpM5( ( byte )( Jpaj & 7u ) );
					}
					
					
					
					
					
					
					// Here the owner handle comes from zpMG rather than upMW, and its Cpja value
					// goes to WpaZ.
					Ulj ownerHandle = reader.zpMG();
					WpaZ = ownerHandle.Cpja;
					// This is the same count loop as in DwgColorObject: Dpa9 handles are read, and
					// none when Dpa9 is 0 or negative.
					int last = Dpa9 - 1;
					int index = 0;
					if( index <= last ) 
					{
						last++;
						do 
						{
							Ulj reactorHandle = reader.zpMG();
							index++;
						}
						while( index != last );
					}
					if( xpa4 != 1 ) 
					{
						Ulj dictionaryHandle = reader.zpMG();
					}
					// StyleHandle and ActiveTextHandle depend on mode tests. AnchorHandle,
					// FieldHandle, ExtraHandle and MarkHandle are read in every mode, in this
					// fixed order.
					if( LorlaRel.RENNORIX.__Global.cTz( mode, Vl0.STYLE ) )
						StyleHandle = reader.zpMG();
					if( LorlaRel.RENNORIX.__Global.cTz( mode, Vl0.HEADER ) )
						ActiveTextHandle = reader.zpMG();
					AnchorHandle = reader.zpMG();
					FieldHandle = reader.zpMG();
					
					
					ExtraHandle = reader.zpMG();
					MarkHandle = reader.zpMG();
					
					// With CustomTagCount = 2, last becomes 1 and then 2, so handles at index 0
					// and 1 are appended to CustomTagHandles in stream order.
					if( ( LorlaRel.RENNORIX.__Global.cTz( mode, Vl0.STYLE ) && CustomTagCount > 0u ) ) 
					{
						last = ( int )( CustomTagCount - 1u );
						index = 0;
						if( index <= last ) 
						{
							last++;
							do 
							{
								CustomTagHandles.Add( reader.zpMG() );
								index++;
							}
							while( index != last );
						}
					}
					result = reader.BpM4();
				} finally {
					object obj = copy;
					LorlaRel.RTL.__Global.FreeObject( ref obj );
					copy = ( Cly ) obj;}
				return result;
			}
			
			/// <summary>
			/// Sets Rpal before calling the base kKLW, so the base runs with Rpal already in place.
			/// The constructor calls this before CustomTagHandles is created.
			/// </summary>
			internal override void kKLW()
			{
				Rpal = Kl5.MTextCustomScale;
				base.kKLW();
			}

            public DwgMTextAttribute() : base()
			{
				#region -- 001 --
				
				avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
				cc6.VTki();
				kKLW();
				// The list must exist before zKLn runs, because the tag loop adds to it directly.
				CustomTagHandles = new LorlaRel.RTL.TList<Ulj>();
				
				#endregion -- 001 --
			}
		}
	}


	#endregion  // WKSDXFSubTypes
}

namespace LorlaRel.RENNORIX
{
	using Internal;
}

namespace LorlaRel.RENNORIX
{
    #region WKSDXFSubTypes

	namespace Internal
	{
		
		/// <summary>
		/// Adds no fields and no reading of its own. kKLW only defers to the base, and reading uses
		/// whatever yDu provides.
		/// </summary>
		internal class DwgGenericObject : yDu
		{
			
			internal override void kKLW()
			{
				base.kKLW();
				
			}

            public DwgGenericObject() : base()
			{
				#region -- 001 --
				
				avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
				cc6.VTki();
				
				#endregion -- 001 --
			}
		}
	}


	#endregion  // WKSDXFSubTypes
}

namespace LorlaRel.RENNORIX
{
	using Internal;
}

namespace LorlaRel.RENNORIX
{
	#region WKSDXFSubTypes

	namespace Internal
	{
        #region Virtual classes

		internal partial class DwgEntity 
		{
			/// <summary>
			/// When zero, ReadCommonHandles reads the previous and next links from the stream. Any
			/// other value derives both links from Handle.
			/// </summary>
			internal byte LinkFlags; 
			/// <summary>
			/// PlotStyleFlags, LineTypeFlags, MaterialFlags and ShadowFlags each gate one extra
			/// handle in ReadCommonHandles, which is read only when that flag equals 3.
			/// </summary>
			internal byte PlotStyleFlags; 
			internal byte LineTypeFlags; 
			internal byte MaterialFlags; 
			internal byte ShadowFlags; 
			 
			internal Ulj LineTypeHandle; 
			internal Ulj LayerHandle; 
			 
			 
			 
			 
			 
			internal ulong NextEntity; 
			internal ulong PreviousEntity; 
			 
			 
			 
			/// <summary>
			/// When false, ReadCommonHandles reads no owner handle, and OwnerHandle keeps its
			/// value, 0 from the constructor.
			/// </summary>
			internal bool HasOwnerHandle; 
			/// <summary>
			/// Any value other than 1 makes ReadCommonHandles read one more handle after the
			/// reactors.
			/// </summary>
			internal byte XDictionaryMissing; 
			 
			/// <summary>
			/// The number of handles ReadCommonHandles reads right after the owner handle.
			/// </summary>
			internal int ReactorCount; 
			 
			 
			/// <summary>
			/// The position of the handle section. ReadCommonHandles splits it into a quotient and
			/// a remainder by 8 before reading any handle.
			/// </summary>
			internal uint HandleStreamPosition; 
			 
			 
			 
			 
			 
			 
			 
			 
			 
			 
			 
			 
			 
			 
			 
			 
			 
			 
			internal short TypeCode; 
			private Hl1 lowerExtent;
			private Hl1 upperExtent;
			 
			private object userData; 
			
            public CDD EntityType;
            public ulong Handle;
            public ulong OwnerHandle;
            public yDl Kind;
            public string LayerName;
            public string LineTypeName;
            public uint Attributes;
            public Ali Color;
            public int LineWeight;
            public double LineTypeScale;
            public bool Visible;
            public int Transparency;
            public string Name;
            public string Description;
            public int Level;
            public int Group;
            public int Order;
            public LorlaRel.RTL.TStringList Properties;
			
			
			
			/// <summary>
			/// Returns false here. Each entity type overrides it; DwgTraceEntity reaches
			/// DwgSolidEntity's override through base.Read, and DwgTableEntity inherits
			/// DwgSegmentEntity's.
			/// </summary>
			internal virtual bool Read(Vl0 mode, Cly reader, uint size = 0u) 
			{
                bool result = false;
				
				return result;
			}


			/// <summary>
			/// Must run after the entity's own fields, because under cTz(mode, HEADER) it moves the
			/// reader to HandleStreamPosition. The handle order is fixed: owner, reactors,
			/// dictionary, layer and line type, links, color, then material, shadow and plot style.
			/// Each is present only under its mode test or flag. Returns the final BpM4 result.
			/// </summary>
			internal bool ReadCommonHandles(Vl0 mode, Cly reader)
			{
				if(LorlaRel.RENNORIX.__Global.cTz(mode, Vl0.HEADER))
				{
					// HandleStreamPosition = 1000 gives PpjK(125) and rpM5(0); 1003 gives 125 and
					// 3.
					reader.PpjK((uint)( HandleStreamPosition >> 3));
					reader.rpM5((byte)(HandleStreamPosition & 0x7u)); 
				
					
				}

				if( HasOwnerHandle ) {
					// This handle and the later upMW reads pass the entity's own Handle as
					// argument. OwnerHandle keeps only the Cpja value.
					Ulj ownerHandle = reader.upMW(Handle);
					OwnerHandle = ownerHandle.Cpja;

				}

                // Reads ReactorCount handles. With ReactorCount = 2, last goes from 1 to 2 and
                // index takes 0 and 1. A count of zero or less reads none.
                int last = ReactorCount - 1;
                int index = 0;
                if (index <= last) {
                    last++;
                    do {
                        Ulj reactorHandle = reader.zpMG();
                        index++;
                    } while (index != last);
                }
                if (XDictionaryMissing != 1) {
                    Ulj dictionaryHandle = reader.zpMG();
                }

				if( LorlaRel.RENNORIX.__Global.lcb( mode, Vl0.STYLE ) ) 
				{
                    LayerHandle = reader.upMW( Handle );

					// LineTypeHandle is read only when LineTypeFlags is 3; for any other value it
					// keeps its prior value.
					if( LineTypeFlags == 3 )
					    LineTypeHandle = reader.upMW( Handle );
				}

				if( LorlaRel.RENNORIX.__Global.lcb( mode, Vl0.HEADER ) )
				{
					// When LinkFlags is 0, the previous and then the next handle come from the
					// stream. Otherwise both are derived from Handle: Handle = 0x50 gives
					// NextEntity 0x51 and PreviousEntity 0x4F.
					if( LinkFlags == 0 ) {
						Ulj linkHandle = reader.upMW( Handle );
					    PreviousEntity = linkHandle.Cpja;

						linkHandle = reader.upMW( Handle );
					    NextEntity = linkHandle.Cpja;
					}
					else {
						NextEntity = Handle + 1;
						PreviousEntity = Handle - 1; 
					}
				}

				
                // A color handle is present only when Color.epjm equals blR.Handle. Its Cpja value
                // is cast to uint, which keeps the low 32 bits.
                if (LorlaRel.RENNORIX.__Global.cTz(mode, Vl0.STYLE) && Color.epjm == blR.Handle)
                {
                    Ulj colorHandle = reader.upMW(Handle);
                    Color.vpj8 = (uint)colorHandle.Cpja;
                }
		
				if( LorlaRel.RENNORIX.__Global.cTz( mode, Vl0.APPID ) )
				{
                    LayerHandle = reader.upMW( Handle );

					if( LineTypeFlags == 3 )
					    LineTypeHandle = reader.upMW( Handle );
				}
				
				// Material and shadow handles need both the APPID and the HEADER test, while the
				// plot style handle needs only APPID. Each is read only when its flag equals 3.
				if( LorlaRel.RENNORIX.__Global.cTz( mode, Vl0.APPID ) )
				{
					if( LorlaRel.RENNORIX.__Global.cTz( mode, Vl0.HEADER ) )
					{
					    if( MaterialFlags == 3 ) {
						    Ulj materialHandle = reader.upMW( Handle );
					    }
					    if( ShadowFlags == 3 ) {
						    Ulj shadowHandle = reader.upMW( Handle );
					    }

					}

					if( PlotStyleFlags == 3 ) {
						Ulj plotStyleHandle = reader.upMW( Handle );
					}

				}
			 
				bool result = reader.BpM4();
			 
				return result;
			}
			 
			
			/// <summary>
			/// These defaults remain in any field that no reader assigns: layer "0", line type
			/// "BYLAYER", color Ali(blR.Index, 256), line type scale 1, visible, no owner handle,
			/// no reactors and zero links.
			/// </summary>
			public DwgEntity() : base()
			{
				#region -- 001 --
				
				avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
				cc6.VTki();
				EntityType = CDD.LINE;
				Handle = 0;
				OwnerHandle = 0;
				Kind = yDl.Default;
				LayerName = new string( '0', 1 );
				LineTypeName = "BYLAYER";
				Attributes = 0u;
				Color = new Ali( blR.Index, 256 );
				LineWeight = 0;
				LineTypeScale = 1;
				Visible = true;
				Transparency = 0;
				Name = "";
				Level = 0;
				Group = 0;
				Order = 0;
                NextEntity = 0;
                PreviousEntity = 0;
				HasOwnerHandle = false;
				XDictionaryMissing = 0;
				ReactorCount = 0;
				#endregion -- 001 --
			}
		}
		#endregion


		#region Entities

		/// <summary>
		/// Adds a point, thickness and extrusion, which several subclasses below reuse.
		/// </summary>
		internal class DwgPointEntity : DwgEntity
		{
			public Hl1 Point; 
			public double Thickness; 
			public Hl1 Extrusion; 
			/// <summary>
			/// TpDL must succeed first; if it fails, the method returns before any geometry is
			/// read. Thickness and extrusion are read through dpMZ and xpMl, each given the
			/// cTz(mode, APPID) result as its argument.
			/// </summary>
			internal override bool Read(Vl0 mode, Cly reader, uint size = 0u) 
			{
                bool result = TpDL(mode, reader, null, size);
				if(!result) {return result;}
				Point.spjl = reader.XpMR();
				Point.Jpjk = reader.XpMR();
				Point.SpjZ = reader.XpMR();
				
				Thickness = reader.dpMZ( LorlaRel.RENNORIX.__Global.cTz( mode, Vl0.APPID ) );
				Extrusion = reader.xpMl( LorlaRel.RENNORIX.__Global.cTz( mode, Vl0.APPID ) );
			


                double angle = reader.XpMR();
			 
				result = ReadCommonHandles(mode, reader);
				if(!result) {return result;}
				
				result = reader.BpM4();
				return result;
			}
			

			/// <summary>
			/// Extrusion defaults to (0, 0, 1) and Point.SpjZ to 0, so subclasses that skip these
			/// in some modes still hold defined values.
			/// </summary>
			public DwgPointEntity() : base()
			{
				#region -- 001 --
				
				avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
				cc6.VTki();
			
				EntityType = CDD.RAY;
				Point.SpjZ = 0;
				Extrusion.spjl = 0;
				Extrusion.Jpjk = 0;
				Extrusion.SpjZ = 1;
				Thickness = 0;
				
				#endregion -- 001 --
			}
		}
		#endregion

		#region ExtrusionEntities

		internal class DwgLineEntity : DwgPointEntity
		{
			public Hl1 EndPoint; 
			 
			 
			
			/// <summary>
			/// Coordinates come in one of two layouts. Under lcb(mode, STYLE) they are six XpMR
			/// values, start point then end point. Under cTz(mode, APPID) a flag byte comes first,
			/// then interleaved values where each end coordinate is read via bpMk with the matching
			/// start coordinate as argument. If neither test holds, both points keep their prior
			/// values.
			/// </summary>
			internal override bool Read(Vl0 mode, Cly reader, uint size = 0u)
			{
                bool result = TpDL(mode, reader, null, size);
				if(!result) {return result;}
				
				if( LorlaRel.RENNORIX.__Global.lcb( mode, Vl0.STYLE ) )
				{
					Point.spjl = reader.XpMR();
					Point.Jpjk = reader.XpMR();
					Point.SpjZ = reader.XpMR();
					EndPoint.spjl = reader.XpMR();
					EndPoint.Jpjk = reader.XpMR();
					EndPoint.SpjZ = reader.XpMR();
				}
				
				if( LorlaRel.RENNORIX.__Global.cTz( mode, Vl0.APPID ) )
				{
                    // A flatFlag other than 0 skips both Z values, leaving Point.SpjZ and
                    // EndPoint.SpjZ at their prior values, which are 0 on a fresh object from the
                    // constructors.
                    byte flatFlag = reader.dpMq();

					Point.spjl = reader.gpMr();
					EndPoint.spjl = reader.bpMk( Point.spjl );
					Point.Jpjk = reader.gpMr();
					EndPoint.Jpjk = reader.bpMk( Point.Jpjk );
					if( flatFlag == 0 )
					{
						Point.SpjZ = reader.gpMr();
						EndPoint.SpjZ = reader.bpMk( Point.SpjZ );
					}
				}
				
				Thickness = reader.dpMZ( LorlaRel.RENNORIX.__Global.cTz( mode, Vl0.APPID ) );
				Extrusion = reader.xpMl( LorlaRel.RENNORIX.__Global.cTz( mode, Vl0.APPID ) );
			
				 
				result = ReadCommonHandles(mode, reader);
				if(!result) {return result;}
				
				result = reader.BpM4();
				return result;
			}
			

			public DwgLineEntity() : base()
			{
				#region -- 001 --
				
				avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
				cc6.VTki();
				
				EntityType = CDD.NSPAPOLYLINE;
				EndPoint.SpjZ = 0;
				
				#endregion -- 001 --
			}
		}


		internal class DwgSegmentEntity : DwgLineEntity
		{
			
			/// <summary>
			/// Always reads both points as six XpMR values, with no mode test. It reads no
			/// thickness or extrusion, so those keep the constructor defaults of 0 and (0, 0, 1).
			/// </summary>
			internal override bool Read(Vl0 mode, Cly reader, uint size = 0u)
			{
                bool result = TpDL(mode, reader, null, size);
				if(!result) return result;
			
			    Point.spjl = reader.XpMR();
			    Point.Jpjk = reader.XpMR();
			    Point.SpjZ = reader.XpMR();
				 
			    EndPoint.spjl = reader.XpMR();
			    EndPoint.Jpjk = reader.XpMR();
			    EndPoint.SpjZ = reader.XpMR();
				
				result = ReadCommonHandles(mode, reader);
                if (!result) return result;
			 
				result = reader.BpM4();
				 
				return result;
			}
			
			public DwgSegmentEntity() : base()
			{
				#region -- 001 --
				avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
				cc6.VTki();
				EntityType = CDD.THREE;
				#endregion -- 001 --
			}
		}


		/// <summary>
		/// Adds no fields and inherits DwgSegmentEntity.Read; only EntityType differs.
		/// </summary>
		internal class DwgTableEntity : DwgSegmentEntity
		{
			public DwgTableEntity() : base()
			{
				#region -- 001 --
				
				avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
				cc6.VTki();
				EntityType = CDD.TABLE;
				
				#endregion -- 001 --
			}
		}
		#endregion

		#region CircularEntities

		internal class DwgCircleEntity : DwgPointEntity
		{
			public double Radius; 
			
			
			/// <summary>
			/// Reads the center, then Radius, then thickness and extrusion. The order matches
			/// DwgPointEntity, with Radius inserted after the point.
			/// </summary>
			internal override bool Read(Vl0 mode, Cly reader, uint size = 0u)
			{
                bool result = TpDL(mode, reader, null, size);
				if(!result) return result;
				
				Point.spjl = reader.XpMR();
				Point.Jpjk = reader.XpMR();
				Point.SpjZ = reader.XpMR();
				
				Radius = reader.XpMR();

				Thickness = reader.dpMZ( LorlaRel.RENNORIX.__Global.cTz( mode, Vl0.APPID ) );
				Extrusion = reader.xpMl( LorlaRel.RENNORIX.__Global.cTz( mode, Vl0.APPID ) );
			

				result = ReadCommonHandles(mode, reader);
				if(!result) return result;
				
				result = reader.BpM4();
				return result;
			}
			
			public DwgCircleEntity() : base()
			{
				#region -- 001 --
				
				avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
				cc6.VTki();
				
				EntityType = CDD.CIRCLE;
				#endregion -- 001 --
			}
		}


		internal class DwgArcEntity : DwgCircleEntity
		{
			public double StartAngle; 
			
			public double EndAngle; 
			 
			public int Direction; 
			
			/// <summary>
			/// Repeats DwgCircleEntity's reads instead of calling base.Read. The angles must come
			/// after the extrusion and before the common handles, and base.Read would already have
			/// run ReadCommonHandles and BpM4.
			/// </summary>
			internal override bool Read(Vl0 mode, Cly reader, uint size = 0u)
			{
                bool result = TpDL(mode, reader, null, size);
				if(!result) return result;
				
				Point.spjl = reader.XpMR();
				Point.Jpjk = reader.XpMR();
				Point.SpjZ = reader.XpMR();
				Radius = reader.XpMR();

				Thickness = reader.dpMZ( LorlaRel.RENNORIX.__Global.cTz( mode, Vl0.APPID ) );
				Extrusion = reader.xpMl( LorlaRel.RENNORIX.__Global.cTz( mode, Vl0.APPID ) );
			

				StartAngle = reader.XpMR();
				EndAngle = reader.XpMR();
			 
				result = ReadCommonHandles(mode, reader);
				if(!result) return result;
				
				result = reader.BpM4();
				return result;
			}
			
			public DwgArcEntity() : base()
			{
				#region -- 001 --
				
				avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
				cc6.VTki();
				EntityType = CDD.ELLIPSE;
				// Direction is never read from the stream, so it stays 1.
				Direction = 1;
				
				#endregion -- 001 --
			}
		}

		internal class DwgEllipseEntity : DwgLineEntity
		{
			public double StartParameter; 
			public double EndParameter; 
			public double AxisRatio; 
			public int Mode; 
			
			/// <summary>
			/// Point, EndPoint and Extrusion are each read whole through UpMP. Three scalars follow
			/// in the order AxisRatio, StartParameter, EndParameter. No thickness is read, and Mode
			/// keeps its constructor value of 1.
			/// </summary>
			internal override bool Read(Vl0 mode, Cly reader, uint size = 0u)
			{
                bool result = TpDL(mode, reader, null, size);
				if(!result) return result;
				
				Point = reader.UpMP();
				EndPoint = reader.UpMP();
				Extrusion = reader.UpMP();
				
				
				AxisRatio = reader.XpMR();
				StartParameter = reader.XpMR();
				EndParameter = reader.XpMR();

			    result = ReadCommonHandles(mode, reader);
                if (!result) return result;
			 
				result = reader.BpM4();
				return result;
			}
			
			public DwgEllipseEntity() : base()
			{
				#region -- 001 --
				
				avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
				cc6.VTki();
				
				EntityType = CDD.POINT;
				Mode = 1;   
				
				#endregion -- 001 --
			}
		}

		#endregion

		#region 3DExtrusionEntities

		internal class DwgSolidEntity : DwgLineEntity
		{
			public Hl1 ThirdPoint; 
			public Hl1 FourthPoint; 
			

			/// <summary>
			/// Thickness comes first, then one shared Z value read with XpMR, then x and y for four
			/// corners via gpMr. EndPoint, ThirdPoint and FourthPoint copy Point.SpjZ, so all four
			/// corners lie at the same Z. Extrusion is read after the corners.
			/// </summary>
			internal override bool Read(Vl0 mode, Cly reader, uint size = 0u)
			{
                bool result = TpDL(mode, reader, null, size);
				if(!result) return result;
				
				Thickness = reader.dpMZ( LorlaRel.RENNORIX.__Global.cTz( mode, Vl0.APPID ) );
				
				Point.SpjZ = reader.XpMR();
				Point.spjl = reader.gpMr();
				Point.Jpjk = reader.gpMr();
				EndPoint.spjl = reader.gpMr();
				EndPoint.Jpjk = reader.gpMr();
				EndPoint.SpjZ = Point.SpjZ;
				ThirdPoint.spjl = reader.gpMr();
				ThirdPoint.Jpjk = reader.gpMr();
				ThirdPoint.SpjZ = Point.SpjZ;
				FourthPoint.spjl = reader.gpMr();
				FourthPoint.Jpjk = reader.gpMr();
				FourthPoint.SpjZ = Point.SpjZ;

				Extrusion = reader.xpMl( LorlaRel.RENNORIX.__Global.cTz( mode, Vl0.APPID ) );
			
				 
				result = ReadCommonHandles(mode, reader);
				if(!result) return result;
				
				result = reader.BpM4();
				return result;
			}
			
			public DwgSolidEntity() : base()
			{
				#region -- 001 --
				
				avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
				cc6.VTki();
				EntityType = CDD.FACE;
				ThirdPoint.SpjZ = 0;
				FourthPoint.SpjZ = 0;
				
				#endregion -- 001 --
			}
		}

		internal class DwgTraceEntity : DwgSolidEntity
		{
			/// <summary>
			/// Delegates entirely to DwgSolidEntity.Read, so both types read the same layout.
			/// </summary>
			internal override bool Read(Vl0 mode, Cly reader, uint size = 0u)
			{
                bool result = base.Read(mode, reader, size);
				
				return result;
			}
			
			public DwgTraceEntity() : base()
			{
				#region -- 001 --
				
				avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
				cc6.VTki();
				EntityType = CDD.SOLID3D;
				
				#endregion -- 001 --
			}
		}

		internal class DwgFace3DEntity : DwgSolidEntity
		{
			public int InvisibleEdges; 
			
			/// <summary>
			/// Under lcb(mode, STYLE) the four corners are twelve XpMR values, followed by
			/// InvisibleEdges. Otherwise two flag bytes come first, and each corner is read via
			/// bpMk with the previous corner's matching coordinate, so the corners must be read in
			/// this order.
			/// </summary>
			internal override bool Read(Vl0 mode, Cly reader, uint size = 0u)
			{
                bool result = TpDL(mode, reader, null, size);
				if(!result) return result;
			
			    if( LorlaRel.RENNORIX.__Global.lcb( mode, Vl0.STYLE ) ) 
			    {
				    Point.spjl = reader.XpMR();
				    Point.Jpjk = reader.XpMR();
				    Point.SpjZ = reader.XpMR();

				    EndPoint.spjl = reader.XpMR();
				    EndPoint.Jpjk = reader.XpMR();
				    EndPoint.SpjZ = reader.XpMR();
				    
				    ThirdPoint.spjl = reader.XpMR();
				    ThirdPoint.Jpjk = reader.XpMR();
				    ThirdPoint.SpjZ = reader.XpMR();

				    FourthPoint.spjl = reader.XpMR();
				    FourthPoint.Jpjk = reader.XpMR();
				    FourthPoint.SpjZ = reader.XpMR();
				    
				    InvisibleEdges = reader.IpM1();

			    } else
				{
                    byte noEdgeFlags = reader.dpMq();
                    byte flatFlag = reader.dpMq();


					Point.spjl = reader.gpMr();
				    Point.Jpjk = reader.gpMr();
					// flatFlag = 1 sets Point.SpjZ to 0 without reading it. The later Z values
					// still go through bpMk, starting from that 0.
					if( flatFlag == 1)
						Point.SpjZ = 0;
					else
                		Point.SpjZ = reader.gpMr();
					
				    EndPoint.spjl = reader.bpMk( Point.spjl );
				    EndPoint.Jpjk = reader.bpMk( Point.Jpjk );
				    EndPoint.SpjZ = reader.bpMk( Point.SpjZ );
				    
				    ThirdPoint.spjl = reader.bpMk( EndPoint.spjl );
				    ThirdPoint.Jpjk = reader.bpMk( EndPoint.Jpjk );
				    ThirdPoint.SpjZ = reader.bpMk( EndPoint.SpjZ );
				    
				    FourthPoint.spjl = reader.bpMk( ThirdPoint.spjl );
				    FourthPoint.Jpjk = reader.bpMk( ThirdPoint.Jpjk );
				    FourthPoint.SpjZ = reader.bpMk( ThirdPoint.SpjZ );
				    
				    // noEdgeFlags = 1 sets InvisibleEdges to 0 instead of reading it; any other
				    // value reads it with IpM1.
				    if( noEdgeFlags == 1)
					    InvisibleEdges = 0;
					else
				        InvisibleEdges = reader.IpM1();

			    }
			 
				
				result = ReadCommonHandles(mode, reader);
                if (!result) return result;
			 
				result = reader.BpM4();
				return result;
			}
			
			public DwgFace3DEntity() : base()
			{
				#region -- 001 --
				
				avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
				cc6.VTki();
				EntityType = CDD.FACE3D;
				InvisibleEdges = 0;
				
				#endregion -- 001 --
			}
		}
		#endregion

		#region TextEntities

		internal class DwgInsertEntity : DwgPointEntity
		{
			public string Value;
            public double ScaleX;
			
			public double ScaleY; 
			public double ScaleZ; 
			public double Rotation; 
			public int ColumnCount; 
			public int RowCount; 
			public double ColumnSpacing; 
			public double RowSpacing; 
			 
			 
			
			public Ulj BlockHeaderHandle; 
			public Ulj SequenceEndHandle; 
			
			/// <summary>
			/// After the insertion point come the scales, rotation, extrusion and an attribute
			/// flag, and array values only when TypeCode is 8. Then come the common handles, the
			/// block header handle and the attribute handles. The ReadCommonHandles result is held
			/// and checked only after those extra handles are read.
			/// </summary>
			internal override bool Read(Vl0 mode, Cly reader, uint size = 0u)
			{
                bool result = TpDL(mode, reader, null, size);
				if(!result) return result;

				Point.spjl = reader.XpMR();
				Point.Jpjk = reader.XpMR();
				Point.SpjZ = reader.XpMR();
					
				
				if( LorlaRel.RENNORIX.__Global.lcb( mode, Vl0.STYLE ) ) 
				{
					ScaleX = reader.XpMR();
					ScaleY = reader.XpMR();
					ScaleZ = reader.XpMR();

					
				} else {
					// scaleFlag selects the scale layout. Flag 3 reads nothing and keeps the
					// current scales, 1, 1, 1 on a fresh object. Flag 1 keeps ScaleX and reads Y
					// and Z via bpMk against it. Flag 2 reads one value for all three axes, so a
					// value of 2.5 gives 2.5 on every axis. Any other value reads ScaleX, then Y
					// and Z via bpMk against the new ScaleX.
					byte scaleFlag = reader.WpMT();
					if( scaleFlag != 3 ) {
						if( scaleFlag == 1 )  {
							ScaleY = reader.bpMk( ScaleX );
							ScaleZ = reader.bpMk( ScaleX );

						} else if( scaleFlag == 2 ) {
							ScaleX = reader.gpMr();
							ScaleY = ScaleX;
							ScaleZ = ScaleX;

						} else {
							ScaleX = reader.gpMr();
							ScaleY = reader.bpMk( ScaleX );
							ScaleZ = reader.bpMk( ScaleX );

						}
					}

				}
				
				
				Rotation = reader.XpMR();
				
				
				
				// Here xpMl is called with false, not with the cTz(mode, APPID) result the other
				// entities pass.
				Extrusion = reader.xpMl( false );
				
				
				byte hasAttributes = reader.dpMq();
				// attributeCount is read from the stream only when hasAttributes is 1 and
				// cTz(mode, STYLE) holds; otherwise it is 0.
				int attributeCount = ( ( ( hasAttributes == 1 ) && LorlaRel.RENNORIX.__Global.cTz( mode, Vl0.STYLE ) ) ? ( reader.qpMO() ) : ( 0 ) );


				// TypeCode 8 adds column and row counts and spacings. With any other code these
				// keep the constructor values: one column, one row, zero spacing.
				if( TypeCode == 8 ) 
				{

					ColumnCount = reader.IpM1();
					RowCount = reader.IpM1();
						
					ColumnSpacing = reader.XpMR();
					RowSpacing = reader.XpMR();

				}
				
				result = ReadCommonHandles(mode, reader);
			 
				BlockHeaderHandle = reader.zpMG();
				
				// When hasAttributes is 1, lcb(mode, HEADER) reads exactly two attribute handles;
				// otherwise attributeCount handles are read, for example three for a count of 3.
				// SequenceEndHandle follows in both cases.
				if( hasAttributes == 1 ) {
					if( LorlaRel.RENNORIX.__Global.lcb( mode, Vl0.HEADER ) ) {
						Ulj attributeHandle = reader.zpMG();
						attributeHandle = reader.zpMG();

					} else if( attributeCount > 0 ) {
						int last = attributeCount - 1;
						int index = 0;
						if( index <= last ) 
						{
							last++;
							do 
							{
								Ulj attributeHandle = reader.zpMG();
								index++;
							}
							while( index != last );
						}

					}
					
					SequenceEndHandle = reader.zpMG();

				}
				
				if(!result) return result;
				
				result = reader.BpM4();
				return result;
			}
			
			public DwgInsertEntity() : base()
			{
				#region -- 001 --
				
				avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
				cc6.VTki();
				EntityType = CDD.TEXT;
				ScaleX = 1;
				ScaleY = 1;
				ScaleZ = 1;
				Rotation = 0;
				ColumnCount = 1;
				RowCount = 1;
				ColumnSpacing = 0;
				RowSpacing = 0;
				 
				
				#endregion -- 001 --
			}
		}
		#endregion

		#region PolylineEntities

		internal class DwgLwPolylineEntity : DwgEntity
		{
			public int VertexCount; 
			public uint BulgeCount; 
			public int Flags; 
			public double ConstantWidth; 
			public double Elevation; 
			public double Thickness; 
			 
			public Hl1 Normal; 
			 
			public ulX CurrentVertex; 
			public LorlaRel.RTL.TList<ulX> Vertices;
			
			/// <summary>
			/// Header fields are read in a fixed order, each gated by one flag bit: 4 gives
			/// ConstantWidth, 8 Elevation, 2 Thickness, 1 Normal. Next come the vertex count and
			/// the optional bulge, vertex-id and width counts. Then the vertices, bulges, ids and
			/// widths follow in that order, and the common handles come last.
			/// </summary>
			internal override bool Read(Vl0 mode, Cly reader, uint size = 0u)
			{
                uint widthCount;
                int vertexIdCount, vertexId, index;
                ulX previous;
                double bulge, startWidth, endWidth;
                bool result = TpDL(mode, reader, null, size);
				
				if(!result) return result;                
				
                Flags = reader.IpM1();


				if( ( Flags & 4 ) != 0 )
					ConstantWidth = reader.XpMR(); 

				if( ( Flags & 8 ) != 0 )
					Elevation = reader.XpMR(); 

				if( ( Flags & 2 ) != 0 ) 
					Thickness = reader.XpMR(); 

				if( ( Flags & 1 ) != 0 )
					Normal = reader.xpMl( false );

		        VertexCount = reader.qpMO(); 
				// A negative count ends the read with false before any vertex or handle is read.
				if( VertexCount < 0 ) return false;
				

		        BulgeCount = 0u; 
				if( ( Flags & 16 ) != 0 )
				    BulgeCount = ( uint )reader.qpMO(); 
                vertexIdCount = 0;
		        if( LorlaRel.RENNORIX.__Global.cTz( mode, Vl0.TINORDER ) && ( Flags & 1024 ) != 0 ) 
				    vertexIdCount = reader.qpMO(); 

				widthCount = 0u; 
				if( ( Flags & 32 ) != 0 )
				    widthCount = ( uint )reader.qpMO(); 

				// Bit 512 is moved into bit 0, then only bits 0 and 7 are kept. For Flags = 516
				// (512 + 4), bit 4 has already caused ConstantWidth to be read; 516 | 1 = 517, and
				// 517 & 129 = 1. The mask must stay after every bit test above, because it clears
				// those bits.
				if( ( Flags & 512 ) != 0 )
					Flags |= 1; 
				else Flags &= ~1; 

				Flags &= 129;  

				
				if( VertexCount > 0 ) 
				{ 
					
					// The first vertex always comes from two gpMr values. Later vertices use gpMr
					// under lcb(mode, STYLE), and otherwise bpMk with the previous vertex's
					// coordinate, so previous must be updated on every pass.
					CurrentVertex = new ulX();
					CurrentVertex.upjh = reader.gpMr();
					CurrentVertex.hpjw = reader.gpMr();
					Vertices.Add( CurrentVertex );  
					
					previous = CurrentVertex; 
					
					// This loop starts at index 1 and so runs VertexCount - 1 times. For 4
					// vertices, last is 3 and then 4, and index takes 1, 2 and 3.
					int last = VertexCount - 1;
						index = 1;
						if( index <= last ) 
						{
							last++;
							do 
							{
                        		CurrentVertex = new ulX();

								if( LorlaRel.RENNORIX.__Global.lcb( mode, Vl0.STYLE ) )
								{
									CurrentVertex.upjh = reader.gpMr();
									CurrentVertex.hpjw = reader.gpMr();
								}
								else
								{
									CurrentVertex.upjh = reader.bpMk( previous.upjh );
									CurrentVertex.hpjw = reader.bpMk( previous.hpjw );
								}
								previous = CurrentVertex; 
								Vertices.Add( CurrentVertex ); 
								index++;
							}
							while( index != last );
						}
					// Bulges attach to Vertices by position. A bulge whose index has no vertex is
					// still read but not stored.
					if( BulgeCount > 0 ) 
					{
						last = ( int )( BulgeCount - 1u );
					index = 0;
						if( index <= last ) 
						{
							last++;
							do 
							{
								bulge = reader.XpMR();

								if( Vertices.Count > index )
								    Vertices[ index ].tpj9 = bulge;

								index++;
							}
							while( index != last );
						}
					}
					// vertexIdCount is 0 unless cTz(mode, TINORDER) held and bit 1024 was set; in
					// that case this loop reads that many qpMO values.
					if( LorlaRel.RENNORIX.__Global.cTz( mode, Vl0.TINORDER ) ) 
					{
						last = vertexIdCount - 1;
					index = 0;
						if( index <= last ) 
						{
							last++;
							do 
							{
								vertexId = reader.qpMO();
								index++;
							}
							while( index != last );
						}
					}
			
					// Each width entry is a start and end pair. Entry i goes to vertex i when that
					// vertex exists, and the pair is read either way.
					if( widthCount > 0 ) 
					{
						last = ( int )( widthCount - 1u );
					index = 0;
                        if( index <= last ) 
					    {
						    last++;
						    do 
						    {
							    startWidth = reader.XpMR();
							    endWidth = reader.XpMR();

								if( Vertices.Count > index ) {
							        Vertices[ index ].Epjn = startWidth;
							        Vertices[ index ].Mpj4 = endWidth;
							    }
							    index++;
						    }
						    while( index != last );
                        }
					}
				}
				
				
				// Runs even when VertexCount is 0, so a polyline with no vertices still reads its
				// handle section.
				result = ReadCommonHandles(mode, reader);
				if(!result) return result;
				
				result = reader.BpM4();
				return result;
			}
			

			/// <summary>
			/// Normal defaults to (0, 0, 1) and is replaced only when flag bit 1 is set. Vertices
			/// is created here because Read adds to it directly.
			/// </summary>
			public DwgLwPolylineEntity() : base()
			{
				#region -- 001 --
				
				avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
				cc6.VTki();
				EntityType = CDD.POLYLINE;
				Elevation = 0;
				Thickness = 0;
				ConstantWidth = 0;
				Flags = 0;
				Normal.spjl = 0;
				Normal.Jpjk = 0;
				Normal.SpjZ = 1;
				
				
				Vertices = new LorlaRel.RTL.TList<ulX>(); 
				
				#endregion -- 001 --
			}
		}
		#endregion

	}


	#endregion  // WKSDXFSubTypes
}
