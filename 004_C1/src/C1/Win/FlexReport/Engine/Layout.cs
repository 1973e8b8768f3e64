using System;
using System.Drawing;
using C1.Win.BeldaTor;

namespace C1.Win.FlexReport
{
	/// <summary>
	/// The page layout of a report, in twips (1/1440 inch): letter-size pages in the orientation,
	/// with the margins; <see cref="Width"/> is the width that the report's fields are laid out in.
	/// </summary>
	public class Layout
	{
		const double LetterWidth = 12240, LetterHeight = 15840;

		public double Width { get; set; }
		public OrientationEnum Orientation { get; set; }
		public double MarginLeft { get; set; } = 1440;
		public double MarginTop { get; set; } = 1440;
		public double MarginRight { get; set; } = 1440;
		public double MarginBottom { get; set; } = 1440;

		internal C1PageSettings ToPageSettings()
		{
			bool landscape = Orientation == OrientationEnum.Landscape;
			return new C1PageSettings
			{
				Width = C1FlexReport.TwipsToDocument(landscape ? LetterHeight : LetterWidth),
				Height = C1FlexReport.TwipsToDocument(landscape ? LetterWidth : LetterHeight),
				LeftMargin = C1FlexReport.TwipsToDocument(MarginLeft),
				TopMargin = C1FlexReport.TwipsToDocument(MarginTop),
				RightMargin = C1FlexReport.TwipsToDocument(MarginRight),
				BottomMargin = C1FlexReport.TwipsToDocument(MarginBottom),
			};
		}
	}

	/// <summary>
	/// The font of a field, which its properties change.
	/// </summary>
	public class FontHolder
	{
		public string Name { get; set; } = "Arial";
		public float Size { get; set; } = 10f;
		public bool Bold { get; set; }

		internal Font ToFont()
		{
			return new Font(Name, Size, Bold ? FontStyle.Bold : FontStyle.Regular);
		}
	}
}
