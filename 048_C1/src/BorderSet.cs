using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing;


#pragma warning disable 1591


// Holds the border lines used for painting
internal class BorderSet
{
	// Borders
	public BorderLine OuterBorder
	{
		get{return outerBorder;}
	}
	public BorderLine SecondBorder
	{
		get{return secondBorder;}
	}
	public BorderLine ThirdBorder
	{
		get{return thirdBorder;}
	}
	public BorderLine FourthBorder
	{
		get{return fourthBorder;}
	}
	public BorderLine FifthBorder
	{
		get{return fifthBorder;}
	}

	// Returns the largest width of the visible lines
	internal int GetMaxThickness()
	{
		// Starts at zero, so a set with no visible line reports a thickness of zero.
		int width = 0;
		if (OuterBorder.Visible)
			width = Math.Max(width, OuterBorder.Width);
		if (SecondBorder.Visible)
			width = Math.Max(width, SecondBorder.Width);
		if (ThirdBorder.Visible)
			width = Math.Max(width, ThirdBorder.Width);
		if (FourthBorder.Visible)
			width = Math.Max(width, FourthBorder.Width);
		if (FifthBorder.Visible)
			width = Math.Max(width, FifthBorder.Width);
		return width;
	}

	// Fields
	private readonly BorderLine outerBorder = new BorderLine();
	private readonly BorderLine secondBorder = new BorderLine();
	private readonly BorderLine thirdBorder = new BorderLine();
	private readonly BorderLine fourthBorder = new BorderLine();
	private readonly BorderLine fifthBorder = new BorderLine();
}

// Each border line has a width and a color
internal class BorderLine
{
	// Fields
	int width;
	public int Width
	{
		get {return width;}
		set {width = value;}
	}

	/// <summary>
	/// New lines start transparent, so they are not painted until a color is set.
	/// </summary>
	Color color = Color.Transparent;
	public Color Color
	{
		get {return color;}
		set {color = value;}
	}

	// Returns TRUE if we need to paint this border line (doesn't look at neighbours)
	internal bool Visible
	{
		get
		{
			// A line counts as visible only with a nonzero width and a color that is neither empty
			// nor transparent.
			if ((this.Width == 0))
				return false;
			if (this.Color.IsEmpty)
				return false;
			return this.Color != Color.Transparent;
		}
	}
}

#pragma warning restore 1591
