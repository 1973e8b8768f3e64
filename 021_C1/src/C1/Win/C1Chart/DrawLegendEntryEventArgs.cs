/*
 * Carries the element behind one legend entry and its label color to handlers of the chart's
 * legend-entry event. A handler may change TextColor, and SeriesLegend then draws that entry's
 * label in the new color.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;

using C1.Win.C1Chart;
using DA = System.Drawing.Drawing2D;

namespace C1.Win.C1Chart {
	public class DrawLegendEntryEventArgs : EventArgs {

		private object entry;
		private Color textColor;

		/// <summary>
		/// Created only inside the library. The entry is whatever FindElement resolved from the
		/// label, so it is null when no element matched.
		/// </summary>
		internal DrawLegendEntryEventArgs(object entry, Color textColor) {
			this.entry = entry;
			this.textColor = textColor;
		}

		[LocalizedDescription("Gets object which is the legend entry.")]
		public object Entry {
			get {
				return entry;
			}
		}

		[LocalizedDescription("Gets or sets a color of text for the legend entry.")]
		public Color TextColor {
			get {
				return textColor;
			}
			set {
				textColor = value;
			}
		}
	}
}
