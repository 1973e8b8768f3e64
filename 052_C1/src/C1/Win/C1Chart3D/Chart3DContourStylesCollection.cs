namespace C1.Win.C1Chart3D
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Windows.Forms;
	using System.Drawing.Design;

	/// <summary>
	/// Represents the collection of contour styles which define the way that Chart3D renders contour maps.
	/// </summary>
	[Editor(typeof(Chart3DContourStylesCollectionEditor), typeof(UITypeEditor))]
	public class Chart3DContourStylesCollection : CollectionBase
	{
		#region ** fields
		private int _count = 100;
		//
		internal Color MaxColor = Color.Red;
		internal Color MinColor = Color.Black;
		internal Chart3DContour Contour;
		internal C1.Win.C1Chart3D.Chart3DColorsCollection Colors;
		//
		internal bool NotificationsEnabled = true;

		#endregion
		#region ** internal stuffs
		/// <summary>
		/// Interpolates straight between MinColor (pos 0) and MaxColor (pos 1).
		/// </summary>
		private Color ComputeColorLinear (double pos)
		{
			return ComputeColorLinear(pos, MinColor, MaxColor);
		}
		/// <summary>
		/// pos is clamped to 0..1, so the result never leaves the range between the two colours.
		/// Each ARGB channel is interpolated on its own; for example, halfway from Black to Red
		/// gives alpha 255, red about 128, green 0 and blue 0.
		/// </summary>
		private Color ComputeColorLinear (double pos, Color color1, Color color2)
		{
			if (pos<0)
				pos = 0;
			if (pos>1)
				pos = 1;

			int posa = color1.A;
			int posr = color1.R;
			int posg = color1.G;
			int posbl = color1.B;
			int colora = color2.A;
			int colorr = color2.R;
			int colorg = color2.G;
			int colorbl = color2.B;
			return Color.FromArgb(
				NumericHelpers.DoubleToInt(posa+(colora-posa)*pos),
				NumericHelpers.DoubleToInt(posr+(colorr-posr)*pos),
				NumericHelpers.DoubleToInt(posg+(colorg-posg)*pos),
				NumericHelpers.DoubleToInt(posbl+(colorbl-posbl)*pos));
		}
		/// <summary>
		/// Returns one RGB channel from the two HSL bounds. posHue is wrapped by only one turn, so
		/// input must lie within -360..720. The channel rises from hue1 to hue2 over 0..60, holds
		/// at hue2 until 180, falls back over 180..240, and stays at hue1 from there on.
		/// </summary>
		private float s_hueStep(float hue1, float hue2, float posHue) {
			if (posHue>360)
				posHue -= 360;
			if (posHue<0)
				posHue += 360;
				
			if (posHue<60)
				return hue1+((hue2-hue1)*posHue/60);
			if (posHue<180)
				return hue2;
			if (posHue<240)
				return hue1+((hue2-hue1)*(240-posHue)/60);
			else 
				return hue1;
		}
		/// <summary>
		/// Interpolates hue, saturation and brightness between MinColor and MaxColor, then converts
		/// from HSL to RGB. Red is sampled at hue+120 and blue at hue-120. The alpha channel is not
		/// carried over.
		/// </summary>
		private Color ComputeColorHue (double pos)
		{
			if (pos<0)
				pos = 0;
			if (pos>1)
				pos = 1;

			float hue=MinColor.GetHue()+((MaxColor.GetHue()-MinColor.GetHue())*(float)pos);
			float saturate = MinColor.GetSaturation()+((MaxColor.GetSaturation()-MinColor.GetSaturation())*(float)pos);
			float lum = MinColor.GetBrightness()+((MaxColor.GetBrightness()-MinColor.GetBrightness())*(float)pos);

			// colorMax and colorMin are the upper and lower channel bounds of the standard HSL
			// conversion.
			float colorMax;
			if (lum<=0.5)
				colorMax = (lum*(1+saturate));
			else
				colorMax = (lum+saturate-lum*saturate);
			
			float colorMin = 2*lum-colorMax;
			return Color.FromArgb((int)(s_hueStep(colorMin, colorMax, hue+120)*255+0.5),
				(int)(s_hueStep(colorMin, colorMax, hue)*255+0.5),
				(int)(s_hueStep(colorMin, colorMax, hue-120)*255+0.5));
		}
		#endregion
		#region ** constructor
	    /// <summary>
		/// Initializes a new instance of the Chart3DContourStylesCollection class.
		/// </summary>
        internal Chart3DContourStylesCollection()
		{
		}
		#endregion
		#region ** object model

		/// <summary>Gets a <see cref="Chart3DContourStyle"/> from Chart3D at a specific index.</summary>
		/// <param name="i">Index of the chart styles to be returned.</param>
		/// <returns>The <see cref="Chart3DContourStyle"/> at the specified index.</returns>
		public Chart3DContourStyle this[int i]
		{
			get 
			{
				return (Chart3DContourStyle)List[i];
			}
		}

		/// <summary>
		/// Appends a <see cref="Chart3DContourStyle"/> to the collection.
		/// </summary>
		/// <param name="style">The Chart3DContourStyle to be added to the collection.</param>
		public int Add(Chart3DContourStyle style) 
		{
            return this.List.Add(style);
		}

        /// <summary>
        /// Performs additional custom processes after inserting a new element into the <see cref="CollectionBase"/> instance.
        /// </summary>
        /// <param name="index">The zero-based index at which to insert value.</param>
        /// <param name="value">The new value of the element at index.</param>
		protected override void OnInsertComplete(int index, object value)
		{
					
			base.OnInsertComplete(index, value);
			Chart3DContourStyle cnt = value as Chart3DContourStyle;
			if (cnt!=null)
				cnt.Changed += new EventHandler(Item_Changed);
		}

		/// <summary>
		/// Inverts the effect of the <see cref="CollectionBase.OnInsertComplete"/> method and is invoked during the removal of an element.
		/// </summary>
		/// <param name="index">The zero-based starting index of the removal.</param>
		/// <param name="value">The element to remove from the collection.</param>
		protected override void OnRemoveComplete(int index, object value)
		{
			base.OnRemoveComplete(index, value);
			Chart3DContourStyle cnt = value as Chart3DContourStyle;
			if (cnt!=null)
				cnt.Changed -= new EventHandler(Item_Changed);
		}
		#endregion

		#region ** internal
		/// <summary>
		/// Appends a <see cref="Chart3DContourStyle"/> array to the end of the collection.
		/// </summary>
		/// <remarks>
		/// This internal method should not be accessible to the user (interfaces members only).
		/// </remarks>
		internal void AddRange(Chart3DContourStyle[] items)
		{
			// Adding through InnerList skips OnInsertComplete, so these items are not hooked to
			// Item_Changed.
			InnerList.AddRange(items);
		}
        /// <summary>
        /// Splits _count styles into Colors.Count-1 bands, one band per pair of adjacent palette
        /// colours. The palette needs at least two colours, because the code divides by
        /// Colors.Count-1 and reads Colors[hue+1].
        /// </summary>
        private void Compute()
        {
            // Notifications are suppressed while every FillColor is rewritten, so a style change
            // does not invalidate the chart once per item. The caller raises a single change
            // afterwards.
            this.NotificationsEnabled = false;
            int lastHue = -1;
            int countPerHue = 0;
            double fStep;

            // fStep is the number of styles per band. For example, 100 styles over 3 colours gives
            // 50, so the position in a band runs 0, 0.02, ... toward 1.
            fStep = this._count / (this.Colors.Count - 1f);
            for (int i = 0; i < this._count; i++)
            {
                int hue = NumericHelpers.FloatToInt(i * (this.Colors.Count - 1f) / this._count);
                if (hue != lastHue)
                {
                    countPerHue = 0;
                    lastHue = hue;
                }
                else
                {
                    // countPerHue counts the styles already placed in the current band; it is
                    // reset to zero when the band changes.
                    countPerHue++;
                }

                this[i].FillColor = this.ComputeColorLinear(countPerHue / fStep, (Color)this.Colors[hue], (Color)this.Colors[hue + 1]);
				this[i].LineStyle.NotifyChanges();
            }

            this.NotificationsEnabled = true;
        }
		internal void Rebuild()
		{
			// Styles are recreated only when the count differs. Otherwise the existing objects are
			// kept and only recoloured.
			if (this.Count != this._count)
			{
				this.Clear();
				for (int i = 0; i < this._count; i++)
				{
					this.Add(new Chart3DContourStyle());
				}
			}
			// Must run before Compute, because Compute relies on the palette having enough
			// colours.
			Colors.EnsureMinimumColors();
			Compute();
            InvokeChanged();
		}
		/// <summary>
		/// Unlike Rebuild, this always restores 100 fresh styles, even when the count already
		/// matches.
		/// </summary>
		internal void Reset()
		{
			this._count = 100;
			this.Clear();
			for (int i = 0; i < this._count; i++)
			{
				this.Add(new Chart3DContourStyle());
			}
			Colors.EnsureMinimumColors();
			Compute();
            InvokeChanged();
		}
		#endregion

		#region ** event handlers
		/// <summary>
		/// Repaints only. Calls are ignored while Compute runs or when no contour owns the
		/// collection.
		/// </summary>
		private void Item_Changed(object sender, EventArgs e)
		{
			if (NotificationsEnabled && Contour != null)
				Contour.InvalidateChart();
		}
		private void InvokeChanged()
		{
			if (NotificationsEnabled && Contour != null)
				Contour.NotifyChanges();
		}
		#endregion
		#region ** properties
		/// <summary>
		/// Repeats the banding in Compute step by step. The result is true only when every style
		/// has exactly the computed fill and a black solid line, which is the state Compute leaves
		/// behind. A palette of fewer than two colours counts as out of date.
		/// </summary>
		internal bool IsUpToDate
		{
			get
			{
				if (this.Count != this._count || Colors.Count < 2)
					return false;

				int lastHue = -1;
				int countPerHue = 0;
				double fStep;

				fStep = this._count / (this.Colors.Count - 1f);
				for (int i = 0; i < this._count; i++)
				{
					int hue = NumericHelpers.FloatToInt(i * (this.Colors.Count - 1f) / this._count);
					if (!hue.Equals(lastHue))
					{
						countPerHue = 0;
						lastHue = hue;
					}
					else
					{
						countPerHue++;
					}
					Color c = this[i].FillColor;
					Color c2 = this.ComputeColorLinear(countPerHue / fStep, (Color)this.Colors[hue], (Color)this.Colors[hue + 1]);
					if (c != c2)
						return false;
					if (!this[i].IsBlackSolidLine)
						return false;
				}
				return true;
			}
		}
		#endregion

		#region ** Collection interfaces members
		#region ** IList implementation
        /// <summary>Determines whether a <see cref="Chart3DContourStyle"/> is in the collection.</summary>
        /// <param name="style">The Chart3D to locate in the collection.</param>
        /// <returns>True if the style is found in the collection. False otherwise.</returns>
        public bool Contains(Chart3DContourStyle style)
		{
			return this.List.Contains(style);
		}

		/// <summary>Copies all the elements in the collection to a one-dimensional array, starting at the specified index.</summary>
		/// <param name="array">One-dimensional array that is the destination of the elements copied from collection. The array must have zero-based indexing.</param>
		/// <param name="index">The zero-based index of the array at which copying begins.</param>
		public void CopyTo(Chart3DContourStyle[] array, int index)
		{
			this.List.CopyTo(array, index);
		}

		/// <summary>Returns the index of a specific <see cref="Chart3DContourStyle"/> style.</summary>
		/// <param name="style">The <see cref="Chart3DContourStyle"/> element to locate.</param>
		/// <returns>The zero-based index of the element or -1 if not found.</returns>
		public int IndexOf(Chart3DContourStyle style)
		{
			return this.List.IndexOf(style);
		}

		/// <summary>Inserts an element into the collection at the specified index.</summary>
		/// <param name="index">The zero-based index at which the style should be inserted.</param>
		/// <param name="style">The <see cref="Chart3DContourStyle"/> style to insert.</param>
		public void Insert(int index, Chart3DContourStyle style) 
		{
			this.List.Insert(index, style);
		}

		/// <summary>Removes the first occurrence of a specific style from the collection.</summary>
		/// <param name="style">The <see cref="Chart3DContourStyle"/> element to remove from the collection.</param>
		public void Remove(Chart3DContourStyle style)
		{
			List.Remove(style);
		}
		#endregion
		#endregion
	}
}
