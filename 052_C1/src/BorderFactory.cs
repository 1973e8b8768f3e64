using System;
using System.Drawing;

using C1.Util.Styles.Borders;

/// <summary>
/// Creates borders of a given style.
/// </summary>
internal class BorderFactory
{
	/// <summary>
	/// Create a border with the given Style, color and thickness
	/// </summary>
	public static Border2 Create(BorderStyleEnum b, Color cl, int th)
	{
		switch (b)
		{
			// NotSet is treated the same as None.
			case BorderStyleEnum.NotSet:
			case BorderStyleEnum.None:
				return new Border2(BorderStyleEnum.None, cl, th);
			case BorderStyleEnum.Empty:
				return new EmptyBorder(cl, th);

			case BorderStyleEnum.Solid:
				return new Border2(cl, th);
                
			case BorderStyleEnum.Raised:
				return new RaisedBorder(cl, th);
                
			case BorderStyleEnum.Inset:
				return new InsetBorder(cl, th);
                
			case BorderStyleEnum.RaisedBevel:
				return new RaisedBevelBorder(cl, th);
                
			case BorderStyleEnum.InsetBevel:
				return new InsetBevelBorder(cl, th);
                
			case BorderStyleEnum.Groove:
				return new GrooveBorder(cl, th);
                
			case BorderStyleEnum.Fillet:
				return new FilletBorder(cl, th);
                
			case BorderStyleEnum.Double:
				return new DoubleBorder(cl, th);
                
			case BorderStyleEnum.Dashed:
				return new DashedBorder(cl, th);
                
			case BorderStyleEnum.Opaque:
				return new Border2(BorderStyleEnum.Opaque, cl, th);
                
			// Styles with no case of their own become a plain solid border.
			default:
				return new Border2(cl, th);
		}
	}

	/// <summary>
	/// Create a border of the given style with the color, width and corner radii of another border.
	/// </summary>
	public static Border2 CloneWithStyle(BorderStyleEnum b, Border2 border)
	{
		// create a border
		Border2 rc = Create(b, border.Color, border.Width);

		// set the corner radii
		rc.TopLeftRadius     = border.TopLeftRadius;
		rc.TopRightRadius    = border.TopRightRadius;
		rc.BottomRightRadius = border.BottomRightRadius;
		rc.BottomLeftRadius  = border.BottomLeftRadius;

		// and return
		return rc;
	}

	/// <summary>
	/// Create the border and set its corner radii
	/// </summary>
	/// <returns>Instanciated Border object </returns>
	public static Border2 CreateWithMargins(BorderStyleEnum b, Color color, int thickness, int ml, int mr, int mt, int mb)
	{
		// create a border
		Border2 rc = Create(b, color, thickness);
            
		// set the corner radii
		rc.TopLeftRadius     = ml;
		rc.TopRightRadius    = mr;
		rc.BottomRightRadius = mt;
		rc.BottomLeftRadius  = mb;

		// and return
		return rc;
	}
}
