/*
 * Holds the state shared by every map shape writer and the two steps each subclass overrides.
 * Validate picks a numeric record type from featureShape, and Write fills a MapObjectRecord using
 * the context. UpdateBoundingRect and ValidateCoordType are the helpers that Validate overrides
 * call. They convert the shape's extent to integer coordinates, compute the compression origin and
 * switch between paired type codes. The constructor supplies default pen, brush, symbol and font
 * definitions, which the setters change before writing. Subclasses pass these definitions to the
 * context to obtain index values.
 */
using LorlaRel.RENNORIX.Internal;
using System ;
using System .Xml ;
using System .Data ;
using System .Drawing ;
using System .IO ;
using System .Collections .Generic ;
using System .Runtime .CompilerServices ;
using System .ComponentModel ;
using System .Reflection ;
using System .Windows .Forms ;
using System .Windows .Media ;
using System .Runtime .ExceptionServices ;
using System .Threading .Tasks ;
using System .Runtime .InteropServices ;
using System .Linq ;
using System .Security .Permissions ;
using Microsoft .Win32 ;
using LorlaRel .RTL ;
using LorlaRel .RENNORIX ;

namespace Internal
{
    using System;

    using LorlaRel.RENNORIX;
    using LorlaRel.RTL;

    /// <summary>
    /// Base writer for one map shape. The shape to write is featureShape; featureExtent holds its extent in map
    /// units and boundingRect the same box in the file's integer coordinates. The index fields (penDefIndex, brushDefIndex,
    /// symbolDefIndex, fontDefIndex) hold what the context returned for the pen, brush, symbol and font entries.
    /// </summary>
    internal class MapRecordWriter
    {
        /// <summary>
        /// mapInfoType of 0 means nothing to write. Validate sets it, Write branches on it, and
        /// ValidateCoordType may move it by one.
        /// </summary>
        internal int mapInfoType;
        /// <summary>
        /// Each subclass constructor sets featureClass: 1 for points, 4 for text, 5 for polylines
        /// and 10 for multipoints.
        /// </summary>
        internal int featureClass;
        internal LorlaRel .RENNORIX .DRAROVEL_Extent featureExtent ;
        internal MapIntBox boundingRect ;
        /// <summary>
        /// ValidateCoordType recomputes compressionOrigin. Writers that never call it keep the 0,0
        /// set in the constructor.
        /// </summary>
        internal Point compressionOrigin ;
        internal LorlaRel .RENNORIX .DRAROVEL_Shape featureShape ;
        internal int penDefIndex = 0;
        internal LorlaRel .RENNORIX .DRAROVEL_TABPenDef penDef ;
        internal int brushDefIndex = 0;
        internal LorlaRel .RENNORIX .DRAROVEL_TABBrushDef brushDef ;
        internal int symbolDefIndex = 0;
        internal LorlaRel .RENNORIX .DRAROVEL_TABSymbolDef symbolDef ;
        internal int fontDefIndex = 0;
        internal LorlaRel .RENNORIX .DRAROVEL_TABFontDef fontDef ;
        public MapRecordWriter ()
            : base()
        {
            unchecked
            {
                mapInfoType = 0;
                featureClass = 0;
                compressionOrigin = LorlaRel .RTL .__Global .Point (0 ,0 );
                boundingRect.XMin = 0;
                boundingRect.YMin = 0;
                boundingRect.XMax = 0;
                boundingRect.YMax = 0;
                featureShape = null;
                penDefIndex = 0;
                // The default pen has pixel width 1, pattern 2, colour black and no point width.
                // These stay in effect until a setter such as SetPenWidth changes them.
                penDef.nRefCount = 0;
                penDef.nPixelWidth = 1;
                penDef.nLinePattern = 2;
                penDef.nPointWidth = 0;
                penDef.rgbColor = DRAROVEL_Color.Black;
                brushDefIndex = 0;
                brushDef.nRefCount = 0;
                brushDef.nFillPattern = 1;
                brushDef.bTransparentFill = 0;
                brushDef.rgbFGColor = DRAROVEL_Color.Black;
                brushDef.rgbBGColor = DRAROVEL_Color.White;
                symbolDefIndex = 0;
                symbolDef.nRefCount = 0;
                symbolDef.nSymbolNo = 0x23;
                symbolDef.nPointSize = 0xc;
                symbolDef.nUnknownValue = 0;
                symbolDef.rgbColor = DRAROVEL_Color.Black;
                fontDefIndex = 0;
                fontDef.nRefCount = 0;
                fontDef.szFontName = @"Arial" ;
                // Starts with an empty extent at the origin, so featureExtent is never left unset before
                // UpdateBoundingRect runs.
                SetExtent (LorlaRel.RENNORIX .__Global .GisExtent (0 ,0 ,0 ,0 ));
            }
        }

        /// <summary>
        /// Stores the extent with each axis in order, so a reversed input such as XMin 5, XMax 1
        /// becomes XMin 1, XMax 5. Y is handled the same way.
        /// </summary>
        public void SetExtent(DRAROVEL_Extent extent)
        {
            unchecked
            {
                featureExtent.XMin = LorlaRel .RTL .__Global .Min (extent.XMin ,extent.XMax );
                featureExtent.YMin = LorlaRel .RTL .__Global .Min (extent.YMin ,extent.YMax );
                featureExtent.XMax = LorlaRel .RTL .__Global .Max (extent.XMin ,extent.XMax );
                featureExtent.YMax = LorlaRel .RTL .__Global .Max (extent.YMin ,extent.YMax );
            }
        }

        /// <summary>
        /// The base Write does nothing, so item is left unchanged unless a subclass overrides it.
        /// </summary>
        public virtual void Write(mbI context,MapObjectRecord item)
        {
        }

        /// <summary>
        /// 0 is also the value that every subclass uses for shapes it cannot write.
        /// </summary>
        public virtual int Validate(mbI context)
        {
            unchecked
            {
                mapInfoType = 0;
                return mapInfoType;
            }
        }

        /// <summary>
        /// Copies the shape's extent into featureExtent. With a context it also converts the min and max
        /// corners into boundingRect. With no shape nothing changes, and with a null context boundingRect keeps its
        /// old values.
        /// </summary>
        public virtual void UpdateBoundingRect(mbI context)
        {
            unchecked
            {
                if (featureShape !=null )
                {
                    LorlaRel .RENNORIX .DRAROVEL_Extent extent =featureShape .Extent ;
                    featureExtent = extent;
                    if (context !=null )
                    {
                        Point pt = context.mVVO(LorlaRel.RENNORIX .__Global .GisPoint (extent.XMin ,extent.YMin ),false );
                        boundingRect.XMin = pt.X;
                        boundingRect.YMin = pt.Y;
                        pt = context.mVVO(LorlaRel.RENNORIX .__Global .GisPoint (extent.XMax ,extent.YMax ),false );
                        boundingRect.XMax = pt.X;
                        boundingRect.YMax = pt.Y;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when both the width and height of the integer box are below 0x10000.
        /// It also stores the integer centre in compressionOrigin, which later becomes the first buffer entry
        /// and the record's centre.
        /// </summary>
        public bool ValidateCoordType(mbI context)
        {
            unchecked
            {
                bool fits =false ;
                UpdateBoundingRect(context );
                // Width and height must each be below 0x10000. XMin 0 with XMax 65535 fits, while
                // XMax 65536 does not. The callers shown discard the return value and rely on
                // mapInfoType instead.
                if (!(boundingRect.XMax -boundingRect.XMin >=0x10000 )&& boundingRect.YMax -boundingRect.YMin <0x10000 )
                {
                    fits = true;
                }
                // The centre is the midpoint of the integer box, truncated toward zero by the int
                // cast. XMin 10 with XMax 21 gives 15, and XMin -3 with XMax 4 gives 0.
                compressionOrigin.X = (int)(1.0 * (boundingRect.XMin + boundingRect.XMax) / 2.0);
                compressionOrigin.Y = (int)(1.0 * (boundingRect.YMin + boundingRect.YMax) / 2.0);
                // Type codes pair as n and n+1 where n % 3 == 1. A fitting box moves the upper
                // code down (53 to 52, 8 to 7, 38 to 37, 50 to 49), and a box that does not fit
                // moves the lower code up. A code with remainder 0, such as 0, never changes.
                if (fits && (mapInfoType % 3) == 2)
                {
                    mapInfoType--;
                }
                else if (!fits && (mapInfoType % 3) == 1)
                {
                    mapInfoType++;
                }
                return fits;
            }
        }
        public void SetBrushFGColor(DRAROVEL_Color color)
        {
            unchecked
            {
                brushDef.rgbFGColor = color;
            }
        }

        public void SetBrushBGColor(DRAROVEL_Color color)
        {
            unchecked
            {
                brushDef.rgbBGColor = color;
            }
        }

        public void SetBrushPattern(byte pattern)
        {
            unchecked
            {
                brushDef.nFillPattern = pattern;
            }
        }

        public void SetBrushTransparent(byte transparent)
        {
            unchecked
            {
                brushDef.bTransparentFill = transparent;
            }
        }

        public void SetPenColor(DRAROVEL_Color color)
        {
            unchecked
            {
                penDef.rgbColor = color;
            }
        }

        public void SetPenPattern(byte pattern)
        {
            unchecked
            {
                penDef.nLinePattern = pattern;
            }
        }

        /// <summary>
        /// Widths above 10 become a point width of width - 10, capped at 0x7ef (2031), with pixel
        /// width 0, so 15 gives point width 5. Smaller widths become a pixel width clamped to 1..7,
        /// with point width 0, so 0 gives 1 and 9 gives 7.
        /// </summary>
        public void SetPenWidth(int width)
        {
            unchecked
            {
                if (width > 10)
                {
                    penDef.nPointWidth = LorlaRel .RTL .__Global .Min (width -10,0x7ef );
                    penDef.nPixelWidth = 0;
                }
                else
                {
                    penDef.nPixelWidth = (byte)(LorlaRel .RTL .__Global .Min (LorlaRel .RTL .__Global .Max (width ,1),7));
                    penDef.nPointWidth = 0;
                }
            }
        }

        public void SetSymbolNo(ushort symbol)
        {
            unchecked
            {
                symbolDef.nSymbolNo = symbol;
            }
        }

        public void SetSymbolSize(ushort size)
        {
            unchecked
            {
                symbolDef.nPointSize = size;
            }
        }

        public void SetSymbolColor(DRAROVEL_Color color)
        {
            unchecked
            {
                symbolDef.rgbColor = color;
            }
        }

        public int GetFeatureClass()
        {
            return featureClass;
        }

        public virtual MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        public class MetaClass
        {
            public static readonly MetaClass Instance;

            protected internal MetaClass()
            {
                unchecked { }
            }

            static MetaClass()
            {
                unchecked
                {
                    Instance = new MapRecordWriter.MetaClass();
                }
            }

            public virtual Type ActualType()
            {
                return typeof(MapRecordWriter);
            }

            /// <summary>
            /// Lets a descriptor stand wherever a Type is expected, yielding ActualType, which is
            /// the subclass type for a subclass descriptor.
            /// </summary>
            public static implicit operator Type(MetaClass aInst)
            {
                return aInst.ActualType();
            }

            public virtual object @new()
            {
                return new MapRecordWriter();
            }
        }
    }
}
