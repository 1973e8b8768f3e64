/*
 * Applies a theme to the scrollbar's two scroll buttons, or clears it from them, and then passes
 * the same theme on to the embedded range slider. A non-null theme is applied to each button
 * through ButtonThemeApplier. A null theme restores each button's colors, background image and
 * flat-appearance settings to their defaults.
 */
using System.ComponentModel;
using C1.Chart;
using System.Drawing;
using C1.Win.Chart.Interaction;
using System.Windows.Forms;

namespace C1.Win.Chart.Interaction
{
	/// <summary>
	/// AxisRange Control theme service.
	/// </summary>	
	public partial class AxisScrollbar
	{
		/// <summary>
		/// INTERNAL USE ONLY.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ThemeChanged(object theme)
		{
			if (theme != null)
			{
				// Apply the new Theme
				ButtonThemeApplier ext = new ButtonThemeApplier(theme);
				ext.ApplyThemeToObject(this.btnScrollLeft);
				ext.ApplyThemeToObject(this.btnScrollRight);
			}
			else
			{
				// No theme. Reset all the updated properties
				ResetTheme(this.btnScrollLeft);
				ResetTheme(this.btnScrollRight);
			}

			// The slider gets the theme in both branches, null included.
			this.rangeSlider.ThemeChanged(theme);
		}

		private void ResetTheme(ButtonBase btn)
		{
			btn.ResetForeColor();
			btn.ResetBackColor();
			btn.BackgroundImage = null;
			btn.BackgroundImageLayout = ImageLayout.Tile;
			btn.FlatAppearance.BorderColor = Color.Empty;
			btn.FlatAppearance.BorderSize = 1;
			btn.FlatAppearance.CheckedBackColor = Color.Empty;
			btn.FlatAppearance.MouseDownBackColor = Color.Empty;
			btn.FlatAppearance.MouseOverBackColor = Color.Empty;
		}
	}
}
