/*
 * Brush helpers: FillStyleBrush defers to a fill style for real brushes, and ShadeBrush scales a
 * brush's colours by a factor and can put them back.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Brush that wraps a fill style and creates the actual brushes from it.
/// </summary>
internal class FillStyleBrush : Brush
{
	protected C1.Win.C1Chart.FillStyle Style;
	private bool _isVolatile;
	private FillStyleBrush() {}
	public FillStyleBrush(C1.Win.C1Chart.FillStyle bs) {
		Style = bs;
	}
	/// <summary>
	/// A clone deep-copies the style and is marked volatile, so ReleaseClone disposes only a
	/// clone's own style.
	/// </summary>
	public override object Clone() {
		C1.Win.C1Chart.FillStyle newbs = new C1.Win.C1Chart.FillStyle();
		newbs.CopyFrom(Style);
		FillStyleBrush result = new FillStyleBrush(newbs);
		result._isVolatile = true;
		return result;
	}

	public void ReleaseClone() {
		if (_isVolatile)
			Style.Dispose();
	}

	public Brush GetBrush() {
		return Style.GetSolidBrush();
	}

	public Brush GetBrush(RectangleF r) {
		return Style.GetBrush(r);
	}

}

internal class ShadeBrush {
	private Brush _fillBrush = null;
	private Color[] _fillColors = null;
	
	/// <summary>
	/// Snapshots the solid or gradient colours; Apply always shades from this snapshot, so repeated
	/// calls do not compound.
	/// </summary>
	public ShadeBrush(Brush brush) {
		_fillBrush = brush;
		if (_fillBrush is SolidBrush) {
			SolidBrush sb = (SolidBrush)brush;
			_fillColors = new Color[] { sb.Color };
		}
		else if (_fillBrush is LinearGradientBrush) {
			LinearGradientBrush lb = (LinearGradientBrush)_fillBrush;
			_fillColors = (Color[])lb.LinearColors.Clone();
		}

	}
	public Brush Brush { 
		get { return _fillBrush; } 
	}

	private bool _enabled = true;
	public void Restore() {
		if (_fillBrush is SolidBrush)
			((SolidBrush)_fillBrush).Color = _fillColors[0];
		else if (_fillBrush is LinearGradientBrush)
			((LinearGradientBrush)_fillBrush).LinearColors = _fillColors;
	}

	public bool Enabled {
		get { return _enabled; }
		set { _enabled = value; }
	}

	/// <summary>
	/// Scales R, G and B by alpha, clamped to 0..255, keeping A; with alpha 0.5, RGB (200, 100, 40)
	/// becomes (100, 50, 20).
	/// </summary>
	private Color GetShadedColor(Color c, float alpha) {
		return Color.FromArgb(c.A, ConstrainInRange((int)(c.R * alpha),0,255),
			ConstrainInRange((int)(c.G * alpha),0,255), 
			ConstrainInRange((int)(c.B * alpha),0,255));
	}

	private int ConstrainInRange(int x, int min, int max) {
		if (x < min) return min;
		if (x > max) return max;
		return x;
	}

	/// <summary>
	/// Hatch brushes yield a new brush the caller owns (a solid one of the shaded background when
	/// disabled); solid and linear brushes are recoloured in place until Restore.
	/// </summary>
	public Brush Apply(float alpha) {
		if (_fillBrush is HatchBrush)
		{
			HatchBrush hb = (HatchBrush)_fillBrush;		
			if (_enabled) {
				return new HatchBrush(hb.HatchStyle,
					GetShadedColor(hb.ForegroundColor, alpha),
					GetShadedColor(hb.BackgroundColor, alpha));
			}
			return new SolidBrush(GetShadedColor(hb.BackgroundColor, alpha));
		}
		else if (_fillBrush is SolidBrush)
		{
			((SolidBrush)_fillBrush).Color = 
				GetShadedColor(_fillColors[0], alpha);
		}
		else if (_fillBrush is LinearGradientBrush)
		{
			LinearGradientBrush lb = (LinearGradientBrush)_fillBrush;
			Color[] shaded = new Color[lb.LinearColors.Length];
			for (int i = 0; i < shaded.Length; i++) 
				shaded[i] = GetShadedColor(_fillColors[i], alpha);
			lb.LinearColors = shaded;
		}
		return _fillBrush;
	}
}
