/*
 * Carries a chart style change to StyleChangedHandler2 subscribers: the style, a message that
 * defaults to empty, and optional payload and context objects.
 */
using System;
using C1.Win.C1ChartBase;

#region ChartStyleEventArgs class definition

/// <summary>
/// Event argument object for chart style change notifications.
/// </summary>
internal class ChartStyleEventArgs : EventArgs
{
	public readonly baseChartStyle ChartStyle;
	public readonly object Payload;
	public readonly object Context;
	public readonly string Message = "";

	public ChartStyleEventArgs(baseChartStyle chartStyle)
	{
		ChartStyle = chartStyle;
	}

	public ChartStyleEventArgs(baseChartStyle chartStyle, string message)
	{
		ChartStyle = chartStyle;
		Message = message;
	}

	/// <summary>
	/// The mapping crosses over: the Name of args becomes Message, its Context becomes Payload, and
	/// its Data becomes Context.
	/// </summary>
	public ChartStyleEventArgs(baseChartStyle chartStyle, DataEventArgs args)
	{
		ChartStyle = chartStyle;
		Message = args.Name;
		Payload = args.Context;
		Context = args.Data;
	}
}
#endregion
internal delegate void StyleChangedHandler2(object sender, ChartStyleEventArgs e);
