/*
 * Builds GIS fonts on .NET. DoCreate copies a name, size, style and color into a new
 * DRAROVEL_Font. DoCreateFromFont reads a System.Drawing.Font, maps its four style flags one by
 * one onto DRAROVEL_FontStyle, rounds its size to an int, and delegates to DoCreate with black as
 * the color.
 */
namespace LorlaRel.RTL {
    using System;
    using System.Drawing;
    using System.Drawing.Text;

    using LorlaRel.RENNORIX;

/// <summary>
/// .NET implementation of GIS font factory.
/// </summary>
public class DRAROVEL_FontFactoryCLR : LorlaRel.RENNORIX.DRAROVEL_FontFactory
{

    /// <inherits-doc/>
    override public DRAROVEL_Font DoCreate( String _name, int _size, DRAROVEL_FontStyle _style, DRAROVEL_Color _color )
    {
        DRAROVEL_Font f = new DRAROVEL_Font();
        f.Name  = _name;
        f.Size  = _size;
        f.Style = _style;
        f.Color = _color;
        return f;
    }

    /// <inherits-doc/>
    override public DRAROVEL_Font DoCreateFromFont( Object _font )
    {

        DRAROVEL_FontStyle stl;

        // The `as` cast yields null for anything other than a System.Drawing.Font, and the Style
        // read below then throws NullReferenceException.
        Font fnt = _font as Font;

        stl = DRAROVEL_FontStyle.Regular;
        if ((int)(FontStyle.Bold & fnt.Style) != 0) stl |= DRAROVEL_FontStyle.Bold;
        if ((int)(FontStyle.Italic & fnt.Style) != 0) stl |= DRAROVEL_FontStyle.Italic;
        if ((int)(FontStyle.Underline & fnt.Style) != 0) stl |= DRAROVEL_FontStyle.Underline;
        if ((int)(FontStyle.Strikeout & fnt.Style) != 0) stl |= DRAROVEL_FontStyle.StrikeOut;
        // Convert.ToInt32 rounds to the nearest integer with ties to even, so 10.5 becomes 10 and
        // 11.5 becomes 12.
        DRAROVEL_Font result = DoCreate(fnt.Name, Convert.ToInt32(fnt.Size), stl, __Global.GISColor(Color.Black));
        return result;
    }

    /// <summary>
    /// Class <c>DRAROVEL_FontFactoryCLR</c> constructor.
    /// </summary>
    public DRAROVEL_FontFactoryCLR(
      ) : base()
    {
        unchecked
        {
        }
    }
}
}
