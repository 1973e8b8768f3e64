using System;
using System.Resources;

using LorlaRel.RTL;
using LorlaRel.RTL.XML;
using RectF = System.Drawing.RectangleF;

namespace LorlaRel.RTL

{
    /// <summary>
    ///   RGB triple.
    /// </summary>
    public struct TRGBTriple
    {
        /// <summary>
        /// Fields are declared blue, green, red rather than red, green, blue, so the in-memory byte
        /// order puts blue at the lowest offset. Code that copies a triple from raw pixel bytes
        /// relies on this order; swapping the fields would swap the red and blue channels.
        /// </summary>
        public byte rgbtBlue;
        /// <summary>
        /// Each channel is a byte, so values run from 0 to 255, and arithmetic on a channel must be
        /// clamped or it wraps around.
        /// </summary>
        public byte rgbtGreen;
        /// <summary>
        /// The struct holds exactly three bytes with no alpha channel, so a 32-bit pixel does not
        /// map onto one triple.
        /// </summary>
        public byte rgbtRed;
    }

    /// <summary>
    ///   Replace flags.
    /// </summary>
    public enum TReplaceFlag
    {
        /// <summary>
        /// Replace all in the whole string.
        /// </summary>
        rfReplaceAll,

        /// <summary>
        /// Ignore case.
        /// </summary>
        rfIgnoreCase
    }
	
    /// <summary>
    ///   Small point (coordinates).
    /// </summary>
    public struct TSmallPoint
    {
        /// <summary>
        /// X Coordinate.
        /// </summary>
        public short x;

        /// <summary>
        /// Y Coordinate.
        /// </summary>
        public short y;
    }

    /// <summary>
    ///   Rectangle.
    /// </summary>
    public struct TSystemRect
    {
        /// <summary>
        /// Left.
        /// </summary>
        public int Left;

        /// <summary>
        /// Top.
        /// </summary>
        public int Top;

        /// <summary>
        /// Right.
        /// </summary>
        public int Right;

        /// <summary>
        /// Bottom.
        /// </summary>
        public int Bottom;
    }
}
namespace LorlaRel.RTL.XML
{
    /// <summary>
    ///   Tags of Node object field.
    /// </summary>
    public enum TNodeType
    {
        /// <summary>
        ///  Reserved (for any spiecial use, will be ignored).
        /// </summary>
        ntReserved,

        /// <summary>
        /// Element.
        /// </summary>
        ntElement,

        /// <summary>
        /// Attribute.
        /// </summary>
        ntAttribute,

        /// <summary>
        /// Text.
        /// </summary>
        ntText,

        /// <summary>
        /// CDATA.
        /// </summary>
        ntCData,

        /// <summary>
        /// Entity Reference.
        /// </summary>
        ntEntityRef,

        /// <summary>
        /// Entity.
        /// </summary>
        ntEntity,

        /// <summary>
        ///  Processing instruction.
        /// </summary>
        ntProcessingInstr,

        /// <summary>
        /// Comment.
        /// </summary>
        ntComment,

        /// <summary>
        /// Document.
        /// </summary>
        ntDocument,

        /// <summary>
        /// Document type.
        /// </summary>
        ntDocType,

        /// <summary>
        /// Document fragment.
        /// </summary>
        ntDocFragment,

        /// <summary>
        ///  Notation.
        /// </summary>
        ntNotation,
    }

    /// <summary>
    ///   Parsing options.
    /// </summary>
    public enum TParseOption
    {
        /// <summary>
        ///  Resolve externals - to DTD and etc.
        /// </summary>
        poResolveExternals,

        /// <summary>
        ///  Validate on parse.
        /// </summary>
        poValidateOnParse,

        /// <summary>
        ///  Preserve white spaces.
        /// </summary>
        poPreserveWhiteSpace,

        /// <summary>
        ///  Async load.
        /// </summary>
        poAsyncLoad,
    }

    /// <summary>
    ///   Options of XML Document behaviors.
    /// </summary>
    public enum TXMLDocOption
    {
        /// <summary>
        /// Auto-create nodes specified with name
        ///  when nodes are requested via Nodes property.
        /// </summary>
        doNodeAutoCreate,

        /// <summary>
        /// Nodes created automatically will sadd nodes used
        /// to nest them inside outher nodes.
        /// </summary>
        doNodeAutoIndent,

        /// <summary>
        /// Return Null Object instead of raising exceptions
        /// when requested attributes are missing.
        /// </summary>
        doAttrNull,

        /// <summary>
        /// Prefix node names additionally if they are in
        /// default namespace.
        /// </summary>
        doAutoPrefix,

        /// <summary>
        /// Save namespace used at the top of document (or node) to file.
        /// </summary>
        doNamespaceDecl,

        /// <summary>
        /// Setting doAutoSave to TRUE will force the XML to auto-save
        /// everytime there is a change.
        /// </summary>
        doAutoSave,
    }

    /// <summary>
    ///   XML encoding types.
    /// </summary>
    public enum TXMLEncodingType
    {
        /// <summary>
        /// No encoding found.
        /// </summary>
        xetUnknown,

        /// <summary>
        /// No encoding - big 4 byte encoding.
        /// </summary>
        xetUCS_4BE,

        /// <summary>
        /// No encoding - little 4 byte encoding.
        /// </summary>
        xetUCS_4LE,

        /// <summary>
        /// No encoding - unusual 4 byte and order.
        /// </summary>
        xetUCS_4Order2134,

        /// <summary>
        /// No encoding - unusual 4 byte and order.
        /// </summary>
        xetUCS_4Order3412,

        /// <summary>
        /// No encoding - big 2 bytes with byte order mark.
        /// </summary>
        xetUTF_16BE,

        /// <summary>
        /// No encoding - little 2 byte with byte order mark.
        /// </summary>
        xetUTF_16LE,

        /// <summary>
        /// No encoding - UTF-8 with byte order mark.
        /// </summary>
        xetUTF_8,

        /// <summary>
        /// No encoding - big 4 bytes without byte order mark.
        /// </summary>
        xetUCS_4Like,

        /// <summary>
        /// No encoding - big 2 bytes without byte order mark.
        /// </summary>
        xetUTF_16BELike,

        /// <summary>
        /// No encoding - little 2 bytes without byte order mark.
        /// </summary>
        xetUTF_16LELike,

        /// <summary>
        /// No encoding - UTF-8 without byte order mark.
        /// </summary>
        xetUTF_8Like,

        /// <summary>
        /// No encoding - EBCDIC character sequence.
        /// </summary>
        xetEBCDICLike,
    }
}
