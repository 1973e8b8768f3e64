/*
 * Carries the style that changed, a message, and the old and new values of the change to
 * StyleChangedHandler subscribers. The third constructor copies the change's name into Message and
 * also takes its values.
 */
using System;

namespace C1.Win.C1Chart3DBase
{
	internal class StyleChangedEventArgs : EventArgs
	{
		public readonly baseChartStyle Style;
		/// <summary>
		/// Stays empty unless a message or a change name is given.
		/// </summary>
		public readonly string Message = "";
		public readonly object OldValue;
		public readonly object NewValue;

		public StyleChangedEventArgs(baseChartStyle style)
		{
			this.Style = style;
		}
		public StyleChangedEventArgs(baseChartStyle style, string message)
		{
			this.Style = style;
			this.Message = message;
		}
		public StyleChangedEventArgs(baseChartStyle style, ValueChangedEventArgs args)
		{
			this.Style = style;
			this.Message = args.Name;
			this.OldValue = args.OldValue;
			this.NewValue = args.NewValue;
		}
	}

	/// <summary>
	/// Handles the change of a chart style.
	/// </summary>
	internal delegate void StyleChangedHandler(object sender, StyleChangedEventArgs e);
}
