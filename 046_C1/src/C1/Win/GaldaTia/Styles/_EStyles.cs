/*
 * Enumerations for the style layer: where an image sits in a cell, a bit mask with one bit per
 * style attribute, and which cell layers to paint.
 */
using System;

namespace C1.Win.GaldaTia.Styles
{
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
		Tile,
		Fill
	}

	/// <summary>
	/// Each member is a distinct power of two, from 0x1 to 0x1000000, so any set of the 25
	/// attributes fits in one int; for example, BackColor | Font is 0x0009.
	/// </summary>
	[Flags]
	internal enum AttributeFlags
	{
		BackColor = 0x0001,
		ForeColor = 0x0002,
		Opaque = 0x0004,
		Font = 0x0008,
		Trimming = 0x0010,
		Wrap = 0x0020,
		Margins = 0x0040,
		Padding = 0x0080,
		Border = 0x0100,
		AlignHorz = 0x0200,
		AlignVert = 0x0400,
		AlignImage = 0x0800,
		Spacing = 0x1000,
		BackgroundImage = 0x2000,
		ForegroundImage = 0x4000,
		ForegroundImagePos = 0x8000,
		Locked = 0x10000,
		CellCondition = 0x20000,
		RTL = 0x40000,
		BackColor2 = 0x80000,
		GammaCorrection = 0x100000,
		GradientMode = 0x200000,
		Alpha = 0x400000,
		WrapText = 0x800000,
		MarqueeBorderColor = 0x1000000,
	}

	[Flags()]
	public enum DrawCellFlags
	{
		None = 0,
		Background = 1,
		Border = 2,
		Content = 4,

		/// <summary>
		/// Border, Background, Content (default).
		/// </summary>
		All = Border | Background | Content
	}
}
