/*
 * Draws buttons, combo boxes, tree-view glyphs, check boxes and headers with one
 * VisualStyleRenderer kept per instance. Each drawing method points that renderer at a theme
 * class, part and state with SetParameters, then draws inside the Graphics clip bounds, so the
 * renderer's settings always come from the most recent call. The renderer is created in the
 * constructor when visual styles are supported, or on first use through Renderer otherwise.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

/// <summary>
/// Draws themed parts of a control with a shared visual style renderer.
/// </summary>
internal class ThemedRenderer : IDisposable
{
	private VisualStyleRenderer renderer;
	protected Control control;

	internal ThemedRenderer(Control control)
	{
		if (IsSupported)
		{
			renderer = new VisualStyleRenderer(VisualStyleElement.Button.PushButton.Normal);
		}
		this.control = control;
	}

	/// <summary>
	/// Always succeeds, and always replaces whatever the reference held with a new renderer.
	/// </summary>
	internal static bool TryCreate(Control control, ref ThemedRenderer themedRenderer)
	{
		themedRenderer = new ThemedRenderer(control);
		return true;
	}

	void IDisposable.Dispose()
	{
		this.ReleaseResources();
	}

	/// <summary>
	/// Empty here; derived classes override it to free their own resources when this object is
	/// disposed.
	/// </summary>
	internal virtual void ReleaseResources()
	{
	}

	internal static bool IsSupported
	{
		get
		{
			// Any exception thrown while querying support is treated as unsupported.
			try
			{
				return VisualStyleRenderer.IsSupported;
			}
			catch {}
			return false;
		}
	}

	internal static bool IsVisualStylesEnabled()
	{
		try
		{
			return Application.RenderWithVisualStyles;
		}
		catch
		{
			return false;
		}
	}

	internal VisualStyleRenderer Renderer
	{
		get
		{
			if (renderer == null)
			{
				renderer = new VisualStyleRenderer(VisualStyleElement.Button.PushButton.Normal);
			}
			return renderer;
		}
	}

	internal void DrawButton(Graphics g, Rectangle bounds, LicenseLevel state)
	{
		Rectangle clip = Rectangle.Round(g.ClipBounds);
		// The state enum is cast straight to the theme's state number for the part.
		Renderer.SetParameters("BUTTON", 1, (int)state);
		Renderer.DrawBackground(g, bounds, clip);
	}

	internal void DrawComboBox(Graphics g, Rectangle bounds, LicenseLevel state)
	{
		Rectangle clip = Rectangle.Round(g.ClipBounds);
		Renderer.SetParameters("COMBOBOX", 1, (int)state);
		Renderer.DrawBackground(g, bounds, clip);
	}

	internal void DrawTreeNode(Graphics g, Rectangle bounds, bool collapsed)
	{
		Rectangle clip = Rectangle.Round(g.ClipBounds);
		Renderer.SetParameters("TREEVIEW", 2, collapsed ? 1 : 2);
		Renderer.DrawBackground(g, bounds, clip);
	}

	internal void DrawCheckBox(Graphics g, Rectangle bounds, LicenseLevel state, CheckState checkState)
	{
		Rectangle clip = Rectangle.Round(g.ClipBounds);
		// A checked box shifts the state by 4, so state 2 becomes 6.
		int themeState = (int)state;
		if (checkState == CheckState.Checked)
		{
			themeState += 4;
		}
		Renderer.SetParameters("BUTTON", 2, themeState);
		Renderer.DrawBackground(g, bounds, clip);
	}

	internal void DrawTriStateCheckBox(Graphics g, Rectangle bounds, LicenseLevel state, CheckState checkState)
	{
		Rectangle clip = Rectangle.Round(g.ClipBounds);
		// The state is offset by 4 when checked and by 8 when indeterminate, so state 1 gives 1, 5
		// or 9.
		int themeState = (int)state;
		if (checkState == CheckState.Checked)
		{
			themeState += 4;
		}
		else if (checkState == CheckState.Indeterminate)
		{
			themeState += 8;
		}
		Renderer.SetParameters("BUTTON", 3, themeState);
		Renderer.DrawBackground(g, bounds, clip);
	}

	internal void DrawHeader(Graphics g, Rectangle bounds, LicenseLevel state)
	{
		using (Region oldClip = g.Clip)
		{
			Rectangle drawBounds = bounds;
			// Applies only on OS major version 6 or later: with a bounds height of 20, the header
			// is drawn 21 pixels high and clipped to the 20 rows of bounds, so the theme's last
			// row falls outside the clip.
			if (IsSupported && Environment.OSVersion.Version.Major >= 6)
			{
				// draw one pixel taller and clip away the bottom line
				drawBounds.Height = drawBounds.Height + 1;
				using (Region clip = new Region(bounds))
				{
					clip.Intersect(bounds);
					clip.Exclude(new Rectangle(bounds.Left, bounds.Bottom, bounds.Width, 1));
					g.Clip = clip;
				}
			}
			Renderer.SetParameters("HEADER", 1, (int)state);
			Renderer.DrawBackground(g, drawBounds);
			// The saved clip is restored so that later drawing on g is not confined to this
			// header.
			g.Clip = oldClip;
		}
	}
}
