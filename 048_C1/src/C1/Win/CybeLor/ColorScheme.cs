using System;
using System.Drawing;
using System.Windows.Forms;
////////////////////////////////////////////////////////////////////////////////
namespace C1.Win.CybeLor
{
	/// <summary>
	/// Represents the colors of the CybeLor based on the Control.BackColor.
	/// </summary>
	[Serializable]
	internal class ColorScheme: ICloneable
	{
		internal Color BackColor;
		internal Color ForeColor;
		internal Color BorderColor;
		internal Color DimBackColor;
		internal Color Shade;
		internal Color Light;
		internal Color DimLight;

		/// <summary>
		/// The parameter order is fore, back, border, so the default scheme has ControlText text
		/// and border on a Control background.
		/// </summary>
		internal ColorScheme(): this(SystemColors.ControlText, SystemColors.Control, SystemColors.ControlText) 
		{

		}

		internal float BrightnessFactor = .5F;
		internal float Lighter = 1.2F;
		internal float Darker = .9F;

		internal ColorScheme(Color fore, Color back, Color border)
		{
			ForeColor = fore;
			BackColor = back;
			BorderColor = border;
			this.ComputeShades();
		}

		/// <summary>
		/// Computes the colors for the ColorScheme.
		/// </summary>
		internal virtual void ComputeShades()
		{
			bool highContrast = SystemInformation.HighContrast;

			// back, shade, light
			if (BackColor == SystemColors.Control)
			{
				Shade = SystemColors.ControlDark;
				Light = SystemColors.ControlLightLight;
			}
			else
			{
				// A custom background gets its shade and light from ControlPaint, so they follow
				// that color instead of the system palette.
				Shade = ControlPaint.Dark(BackColor);
				Light = ControlPaint.LightLight(BackColor);
			}


			// the first thing we have to determine is if we're trying to lighten or darken our control.
			// this decision is defined by the current brightness of the control.
			float Multiplier = Darker;
			// Brightness runs from 0 to 1. Below 0.5 the color is brightened by 1.2, otherwise it
			// is darkened by 0.9.
			if (BackColor.GetBrightness() < BrightnessFactor)
				// if the control is dark, we'll want to lighten it.
				Multiplier = Lighter;

			// now we have to use the multiplier to calculate our new color.
			DimBackColor = Color.FromArgb(ScaleChannel(Multiplier, BackColor.R), ScaleChannel(Multiplier, BackColor.G), ScaleChannel(Multiplier, BackColor.B));

			// the first thing we have to determine is if we're trying to lighten or darken our control.
			// this decision is defined by the current brightness of the control.
			Multiplier = Darker;
			// This test uses Light, not BackColor, so DimLight can go the other way from
			// DimBackColor.
			if (Light.GetBrightness() < BrightnessFactor)
				// if the control is dark, we'll want to lighten it.
				Multiplier = Lighter;

			// now we have to use the multiplier to calculate our new color.
			DimLight = Color.FromArgb(ScaleChannel(Multiplier, Light.R), ScaleChannel(Multiplier, Light.G), ScaleChannel(Multiplier, Light.B));

			// This runs only after DimLight is computed from the original Light, so the swap
			// cannot feed back into it.
			if (highContrast && BackColor == SystemColors.Control)
				Light = DimLight;
		}

		/// <summary>
		/// Computes the specified color of the color scheme.
		/// </summary>
		protected virtual int ScaleChannel(float Multiplier, int Original)
		{	
			// The cast truncates, so 200 * 0.9 = 180 and 100 * 1.2 = 120. Only the upper bound
			// needs a clamp, since the channel and multiplier are never negative.
			int Result = (int)(Multiplier * Original);

			// 240 * 1.2 = 288 is clamped to 255, which keeps Color.FromArgb from throwing.
			if (Result > 255)
				return 255;

			return Result;
		}

		/// <summary>
		/// Returns a new ColorScheme with the properties of the formed ColorScheme.
		/// </summary>
		/// <returns>An ICloneable that represents this ColorScheme.</returns>
		public Object Clone()
		{
			// Color is a value type, so the clone gets its own copy of every color and factor.
			return MemberwiseClone();
		}
	}
}
