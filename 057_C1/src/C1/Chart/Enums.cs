using System;

namespace C1.Chart
{
	// Enumerations of the chart core whose declarations were missing; members are the ones the charts use.

	/// <summary>Kind of fit of a trend line.</summary>
	public enum FitType
	{
		Linear,
		Polynom,
		Fourier,
		MinX,
		MinY,
		MaxX,
		MaxY,
		AverageX,
		AverageY,
	}

	/// <summary>Kind of moving average.</summary>
	public enum MovingAverageType
	{
		Simple,
		Weighted,
		Exponential,
		Triangular,
	}

	/// <summary>How box plot quartiles are computed: with or without the median in both halves.</summary>
	public enum QuartileCalculation
	{
		InclusiveMedian,
		ExclusiveMedian,
	}

	/// <summary>Unit of a grid row or column length.</summary>
	public enum GridUnitType
	{
		Auto,
		Pixel,
		Star,
	}

	/// <summary>Where a series shows: in the plot, in the legend, both or neither.</summary>
	[Flags]
	public enum SeriesVisibility
	{
		Hidden = 0,
		Plot = 1,
		Legend = 2,
		Visible = Plot | Legend,
	}
}

namespace C1.Win.Chart.Interaction
{
	/// <summary>Axes along which a zoom or translate gesture acts.</summary>
	[System.Flags]
	public enum GestureMode
	{
		None = 0,
		X = 1,
		Y = 2,
		XY = X | Y,
	}
}
