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
    /// Base writer for one map shape. The shape to write is BVNS; oVNT holds its extent in map
    /// units and EVNc the same box in the file's integer coordinates. The index fields (WVNO, BVNR,
    /// HVNt, vVNr) hold what the context returned for the pen, brush, symbol and font entries.
    /// </summary>
    internal class MapRecordWriter
    {
        internal int tVNq;
        internal int NVNN;
        internal LorlaRel .RENNORIX .DRAROVEL_Extent oVNT ;
        internal MapIntBox EVNc ;
        internal Point TVN1 ;
        internal LorlaRel .RENNORIX .DRAROVEL_Shape BVNS ;
        internal int WVNO = 0;
        internal LorlaRel .RENNORIX .DRAROVEL_TABPenDef vVNX ;
        internal int BVNR = 0;
        internal LorlaRel .RENNORIX .DRAROVEL_TABBrushDef RVNP ;
        internal int HVNt = 0;
        internal LorlaRel .RENNORIX .DRAROVEL_TABSymbolDef zVNo ;
        internal int vVNr = 0;
        internal LorlaRel .RENNORIX .DRAROVEL_TABFontDef jVNH ;
        /// <summary>
        /// Style defaults that apply until a setter runs: 1-pixel black pen with line pattern 2,
        /// pattern 1 black-on-white opaque fill, symbol 0x23 at size 12 in black, and Arial font.
        /// </summary>
        public MapRecordWriter ()
            : base()
        {
            unchecked
            {
                tVNq = 0;
                NVNN = 0;
                TVN1 = LorlaRel .RTL .__Global .Point (0 ,0 );
                EVNc.XMin = 0;
                EVNc.YMin = 0;
                EVNc.XMax = 0;
                EVNc.YMax = 0;
                BVNS = null;
                WVNO = 0;
                vVNX.nRefCount = 0;
                vVNX.nPixelWidth = 1;
                vVNX.nLinePattern = 2;
                vVNX.nPointWidth = 0;
                vVNX.rgbColor = DRAROVEL_Color.Black;
                BVNR = 0;
                RVNP.nRefCount = 0;
                RVNP.nFillPattern = 1;
                RVNP.bTransparentFill = 0;
                RVNP.rgbFGColor = DRAROVEL_Color.Black;
                RVNP.rgbBGColor = DRAROVEL_Color.White;
                HVNt = 0;
                zVNo.nRefCount = 0;
                zVNo.nSymbolNo = 0x23;
                zVNo.nPointSize = 0xc;
                zVNo.nUnknownValue = 0;
                zVNo.rgbColor = DRAROVEL_Color.Black;
                vVNr = 0;
                jVNH.nRefCount = 0;
                jVNH.szFontName = @"Arial" ;
                // Starts with an empty extent at the origin, so oVNT is never left unset before
                // mKCD runs.
                BVq0 (LorlaRel.RENNORIX .__Global .GisExtent (0 ,0 ,0 ,0 ));
            }
        }

        /// <summary>
        /// Stores the extent with min and max swapped where needed, so (10,5,2,8) becomes XMin 2,
        /// YMin 5, XMax 10, YMax 8.
        /// </summary>
        public void BVq0(DRAROVEL_Extent extent)
        {
            unchecked
            {
                oVNT.XMin = LorlaRel .RTL .__Global .Min (extent.XMin ,extent.XMax );
                oVNT.YMin = LorlaRel .RTL .__Global .Min (extent.YMin ,extent.YMax );
                oVNT.XMax = LorlaRel .RTL .__Global .Max (extent.XMin ,extent.XMax );
                oVNT.YMax = LorlaRel .RTL .__Global .Max (extent.YMin ,extent.YMax );
            }
        }

        public virtual void Write(mbI context,MapObjectRecord item)
        {
        }

        /// <summary>
        /// Base shapes have no record type. Returning 0 here marks the shape as not writable.
        /// </summary>
        public virtual int Validate(mbI context)
        {
            unchecked
            {
                tVNq = 0;
                return tVNq;
            }
        }

        /// <summary>
        /// Copies the shape's extent into oVNT. With a context it also converts the min and max
        /// corners into EVNc. With no shape nothing changes, and with a null context EVNc keeps its
        /// old values.
        /// </summary>
        public virtual void mKCD(mbI context)
        {
            unchecked
            {
                if (BVNS !=null )
                {
                    LorlaRel .RENNORIX .DRAROVEL_Extent extent =BVNS .Extent ;
                    oVNT = extent;
                    if (context !=null )
                    {
                        Point pt = context.mVVO(LorlaRel.RENNORIX .__Global .GisPoint (extent.XMin ,extent.YMin ),false );
                        EVNc.XMin = pt.X;
                        EVNc.YMin = pt.Y;
                        pt = context.mVVO(LorlaRel.RENNORIX .__Global .GisPoint (extent.XMax ,extent.YMax ),false );
                        EVNc.XMax = pt.X;
                        EVNc.YMax = pt.Y;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when both the width and height of the integer box are below 0x10000.
        /// It also stores the integer centre in TVN1, which later becomes the first buffer entry
        /// and the record's centre.
        /// </summary>
        public bool VVq3(mbI context)
        {
            unchecked
            {
                bool fits =false ;
                mKCD(context );
                // A width of 0x10000 or more fails, and so does a height of 0x10000 or more.
                if (!(EVNc.XMax -EVNc.XMin >=0x10000 )&& EVNc.YMax -EVNc.YMin <0x10000 )
                {
                    fits = true;
                }
                // Integer centre, for example (100 + 301) / 2 = 200.5, which the cast truncates to
                // 200.
                TVN1.X = (int)(1.0 * (EVNc.XMin + EVNc.XMax) / 2.0);
                TVN1.Y = (int)(1.0 * (EVNc.YMin + EVNc.YMax) / 2.0);
                // Record types come in pairs, as 8/7, 38/37 and 50/49. A type with remainder 2 mod
                // 3 drops by one when the box fits, and a type with remainder 1 rises by one when
                // it does not.
                if (fits && (tVNq % 3) == 2)
                {
                    tVNq--;
                }
                else if (!fits && (tVNq % 3) == 1)
                {
                    tVNq++;
                }
                return fits;
            }
        }
        public void pVqm(DRAROVEL_Color color)
        {
            unchecked
            {
                RVNP.rgbFGColor = color;
            }
        }

        public void NVq8(DRAROVEL_Color color)
        {
            unchecked
            {
                RVNP.rgbBGColor = color;
            }
        }

        public void aVqB(byte pattern)
        {
            unchecked
            {
                RVNP.nFillPattern = pattern;
            }
        }

        public void JVqi(byte transparent)
        {
            unchecked
            {
                RVNP.bTransparentFill = transparent;
            }
        }

        public void LVqe(DRAROVEL_Color color)
        {
            unchecked
            {
                vVNX.rgbColor = color;
            }
        }

        public void jVqQ(byte pattern)
        {
            unchecked
            {
                vVNX.nLinePattern = pattern;
            }
        }

        /// <summary>
        /// Widths up to 10 are pixel widths clamped to 1..7, and the point width is cleared. Widths
        /// above 10 are stored as width minus 10, capped at 0x7ef, with the pixel width set to 0.
        /// For example, 15 gives point width 5, 0 gives pixel width 1, and 9 gives pixel width 7.
        /// </summary>
        public void eVqK(int width)
        {
            unchecked
            {
                if (width > 10)
                {
                    vVNX.nPointWidth = LorlaRel .RTL .__Global .Min (width -10,0x7ef );
                    vVNX.nPixelWidth = 0;
                }
                else
                {
                    vVNX.nPixelWidth = (byte)(LorlaRel .RTL .__Global .Min (LorlaRel .RTL .__Global .Max (width ,1),7));
                    vVNX.nPointWidth = 0;
                }
            }
        }

        public void kVqz(ushort symbol)
        {
            unchecked
            {
                zVNo.nSymbolNo = symbol;
            }
        }

        public void HVNb(ushort size)
        {
            unchecked
            {
                zVNo.nPointSize = size;
            }
        }

        public void dVN5(DRAROVEL_Color color)
        {
            unchecked
            {
                zVNo.rgbColor = color;
            }
        }

        /// <summary>
        /// Returns the shape kind code set by each subclass's constructor.
        /// </summary>
        public int mVNp()
        {
            return NVNN;
        }

        public virtual MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        /// <summary>
        /// Metaclass used to get the runtime type and to create new instances without naming the
        /// class.
        /// </summary>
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
