using System;

namespace C1.Util.Styles
{
	/// <summary>
	/// Names of the style attributes; the name string is the attribute key.
	/// </summary>
	internal enum StyleAttributesEnum
	{
		/// <summary>
		/// Each member's name is its attribute key, so renaming a member changes the key it is
		/// stored under.
		/// </summary>
		BackColor,
		BackColor2,
		ForeColor,
		Font,
		Border,
		Margins,
		Padding,
		Spacing,
		Opaque,
		Wrap,
		Trimming,
		VerticalText,
		AlignHorz,
		AlignVert,
		AlignImage,
		Rotation,
		GradientStyle,
		HatchStyle
	}

	/// <summary>
	/// Horizontal alignment of text; Default is resolved from the text itself.
	/// </summary>
	internal enum AlignHorzEnum
	{
		General,
		Near,
		Center,
		Far,
		Justify,
		Default
	}

	/// <summary>
	/// Vertical alignment of text.
	/// </summary>
	internal enum AlignVertEnum
	{
		Top,
		Center,
		Bottom
	}

	/// <summary>
	/// Placement of the background image.
	/// </summary>
	internal enum AlignImageEnum
	{
		Hide,
		Left,
		Right,
		Top,
		Bottom,
		Center,
		Scale,
		Stretch,
		Tile
	}

	/// <summary>
	/// Text rotation in steps of 90 degrees.
	/// </summary>
	internal enum RotationEnum
	{
		/// <summary>
		/// Members count quarter turns from 0. The degrees are the value times 90, so Rotate270 is
		/// 3 and 3 × 90 = 270.
		/// </summary>
		Rotate0,
		Rotate90,
		Rotate180,
		Rotate270
	}

	/// <summary>
	/// Background hatch of a style; the values other than None match System.Drawing.Drawing2D.HatchStyle.
	/// </summary>
	internal enum HatchStyleEnum
	{
		/// <summary>
		/// -1 lies outside the HatchStyle numbers, which start at 0 with Horizontal, so None never
		/// collides with a pattern.
		/// </summary>
		None = -1,
		/// <summary>
		/// The other members take HatchStyle's own numbers, so a cast between the two enums keeps
		/// the pattern. Only None has no HatchStyle.
		/// </summary>
		Horizontal = System.Drawing.Drawing2D.HatchStyle.Horizontal,
		Vertical = System.Drawing.Drawing2D.HatchStyle.Vertical,
		ForwardDiagonal = System.Drawing.Drawing2D.HatchStyle.ForwardDiagonal,
		BackwardDiagonal = System.Drawing.Drawing2D.HatchStyle.BackwardDiagonal,
		Cross = System.Drawing.Drawing2D.HatchStyle.Cross,
		DiagonalCross = System.Drawing.Drawing2D.HatchStyle.DiagonalCross,
		Percent05 = System.Drawing.Drawing2D.HatchStyle.Percent05,
		Percent10 = System.Drawing.Drawing2D.HatchStyle.Percent10,
		Percent20 = System.Drawing.Drawing2D.HatchStyle.Percent20,
		Percent25 = System.Drawing.Drawing2D.HatchStyle.Percent25,
		Percent30 = System.Drawing.Drawing2D.HatchStyle.Percent30,
		Percent40 = System.Drawing.Drawing2D.HatchStyle.Percent40,
		Percent50 = System.Drawing.Drawing2D.HatchStyle.Percent50,
		Percent60 = System.Drawing.Drawing2D.HatchStyle.Percent60,
		Percent70 = System.Drawing.Drawing2D.HatchStyle.Percent70,
		Percent75 = System.Drawing.Drawing2D.HatchStyle.Percent75,
		Percent80 = System.Drawing.Drawing2D.HatchStyle.Percent80,
		Percent90 = System.Drawing.Drawing2D.HatchStyle.Percent90,
		LightDownwardDiagonal = System.Drawing.Drawing2D.HatchStyle.LightDownwardDiagonal,
		LightUpwardDiagonal = System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal,
		DarkDownwardDiagonal = System.Drawing.Drawing2D.HatchStyle.DarkDownwardDiagonal,
		DarkUpwardDiagonal = System.Drawing.Drawing2D.HatchStyle.DarkUpwardDiagonal,
		WideDownwardDiagonal = System.Drawing.Drawing2D.HatchStyle.WideDownwardDiagonal,
		WideUpwardDiagonal = System.Drawing.Drawing2D.HatchStyle.WideUpwardDiagonal,
		LightVertical = System.Drawing.Drawing2D.HatchStyle.LightVertical,
		LightHorizontal = System.Drawing.Drawing2D.HatchStyle.LightHorizontal,
		NarrowVertical = System.Drawing.Drawing2D.HatchStyle.NarrowVertical,
		NarrowHorizontal = System.Drawing.Drawing2D.HatchStyle.NarrowHorizontal,
		DarkVertical = System.Drawing.Drawing2D.HatchStyle.DarkVertical,
		DarkHorizontal = System.Drawing.Drawing2D.HatchStyle.DarkHorizontal,
		DashedDownwardDiagonal = System.Drawing.Drawing2D.HatchStyle.DashedDownwardDiagonal,
		DashedUpwardDiagonal = System.Drawing.Drawing2D.HatchStyle.DashedUpwardDiagonal,
		DashedHorizontal = System.Drawing.Drawing2D.HatchStyle.DashedHorizontal,
		DashedVertical = System.Drawing.Drawing2D.HatchStyle.DashedVertical,
		SmallConfetti = System.Drawing.Drawing2D.HatchStyle.SmallConfetti,
		LargeConfetti = System.Drawing.Drawing2D.HatchStyle.LargeConfetti,
		ZigZag = System.Drawing.Drawing2D.HatchStyle.ZigZag,
		Wave = System.Drawing.Drawing2D.HatchStyle.Wave,
		DiagonalBrick = System.Drawing.Drawing2D.HatchStyle.DiagonalBrick,
		HorizontalBrick = System.Drawing.Drawing2D.HatchStyle.HorizontalBrick,
		Weave = System.Drawing.Drawing2D.HatchStyle.Weave,
		Plaid = System.Drawing.Drawing2D.HatchStyle.Plaid,
		Divot = System.Drawing.Drawing2D.HatchStyle.Divot,
		DottedGrid = System.Drawing.Drawing2D.HatchStyle.DottedGrid,
		DottedDiamond = System.Drawing.Drawing2D.HatchStyle.DottedDiamond,
		Shingle = System.Drawing.Drawing2D.HatchStyle.Shingle,
		Trellis = System.Drawing.Drawing2D.HatchStyle.Trellis,
		Sphere = System.Drawing.Drawing2D.HatchStyle.Sphere,
		SmallGrid = System.Drawing.Drawing2D.HatchStyle.SmallGrid,
		SmallCheckerBoard = System.Drawing.Drawing2D.HatchStyle.SmallCheckerBoard,
		LargeCheckerBoard = System.Drawing.Drawing2D.HatchStyle.LargeCheckerBoard,
		OutlinedDiamond = System.Drawing.Drawing2D.HatchStyle.OutlinedDiamond,
		SolidDiamond = System.Drawing.Drawing2D.HatchStyle.SolidDiamond
	}
}

namespace C1.Util.Styles.Borders
{
	/// <summary>
	/// Border style of a style; the public BorderStyleEnum values are cast to it by number.
	/// </summary>
	internal enum BorderStyleEnum
	{
		/// <summary>
		/// The public enum is cast to this one by number, so the members must keep the same order
		/// and values as there. NotSet is 0, the value of an unset field.
		/// </summary>
		NotSet,
		None,
		Empty,
		Solid,
		Raised,
		Inset,
		/// <summary>
		/// Sunken shares Inset's value 5, and RaisedBevel continues at 6. The two names cannot be
		/// told apart, and ToString may give either one for 5.
		/// </summary>
		Sunken = Inset,
		RaisedBevel,
		InsetBevel,
		Groove,
		Fillet,
		Double,
		Dashed,
		Opaque
	}
}
