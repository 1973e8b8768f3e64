using System;
using System.Drawing;
using System.Windows.Forms.VisualStyles;
using System.Windows.Forms;

/// <summary>
/// The class wraps on top of the .NET 2.0 <see cref="System.Windows.Forms.VisualStyles.VisualStyleRenderer"/>
/// class giving some implementation help.
/// </summary>
internal class VisualStyleHelper : IDisposable
{
	private VisualStyleRenderer _renderer;
	protected Control control;

	/// <summary>
	/// Initializes a new instance of the <see cref="VisualStyleHelper"/> class.
	/// </summary>
	/// <param name="owner">The control.</param>
	internal VisualStyleHelper(Control owner)
	{
		// The renderer is created only when visual styles are supported; otherwise _renderer stays
		// null until Renderer retries.
		if (VisualStylesSupported)
			_renderer = new VisualStyleRenderer(VisualStyleElement.Button.PushButton.Normal);
		control = owner;
	}

	/// <summary>
	/// Creates the helper only once; returns true only when a new instance was created.
	/// </summary>
	internal static bool CreateIfNull(Control owner, ref VisualStyleHelper vs)
	{
		if (vs == null)
		{
			vs = new VisualStyleHelper(owner);
			return true;
		}
		return false;
	}

	void IDisposable.Dispose()
	{
		ReleaseResources();
	}
	internal virtual void ReleaseResources()
	{
	}

	/// <summary>
	/// Gets a value indicating whether visual styles are supported.
	/// </summary>
	internal static bool VisualStylesSupported
	{
		get 
		{ 
			// IsSupported can throw on some platforms, so any exception is treated as unsupported.
			try
			{
				return VisualStyleRenderer.IsSupported; 
			}
			catch
			{
				return false;
			}
		}
	}

	/// <summary>
	/// Gets a value indicating whether theme is active.
	/// </summary>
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

	/// <summary>
	/// Gets the renderer.
	/// </summary>
	internal VisualStyleRenderer Renderer
	{
		get
		{
			// Retries creation lazily, so this property returns null while styles stay
			// unsupported. Draw methods then throw NullReferenceException.
			if (_renderer == null && VisualStylesSupported)
				_renderer = new VisualStyleRenderer(VisualStyleElement.Button.PushButton.Normal);
			return _renderer;
		}
	}

	/// <summary>
	/// Draws the button.
	/// </summary>
	internal void DrawButton(Graphics g, Rectangle rect, ButtonDrawState state)
	{
		// The clip bounds limit painting to the region being redrawn.
		Rectangle clipRect = Rectangle.Round(g.ClipBounds);
		Renderer.SetParameters("BUTTON", 1, (int)state);
		Renderer.DrawBackground(g, rect, clipRect);
	}

	/// <summary>
	/// Draws the dropdown button.
	/// </summary>
	internal void DrawComboBox(Graphics g, Rectangle rect, ButtonDrawState state)
	{
		Rectangle clipRect = Rectangle.Round(g.ClipBounds);
		Renderer.SetParameters("COMBOBOX", 1, (int)state);
		Renderer.DrawBackground(g, rect, clipRect);
	}

	/// <summary>
	/// Draws the plus minus.
	/// </summary>
	internal void DrawTreeViewGlyph(Graphics g, Rectangle rect, bool expanded)
	{
		Rectangle clipRect = Rectangle.Round(g.ClipBounds);
		// Part 2 is the glyph; state 2 when expanded and 1 when collapsed.
		Renderer.SetParameters("TREEVIEW", 2, expanded ? 2 : 1);
		Renderer.DrawBackground(g, rect, clipRect);
	}

	/// <summary>
	/// Draws the radio button.
	/// </summary>
	internal void DrawCheckBox(Graphics g, Rectangle rect, ButtonDrawState state, CheckState chk)
	{
		Rectangle clipRect = Rectangle.Round(g.ClipBounds);
		int i = (int)state;
		// Checked states follow the unchecked ones, offset by 4 (for example 1 becomes 5);
		// indeterminate is treated as unchecked.
		if (chk == CheckState.Checked)
			i += 4;
		Renderer.SetParameters("BUTTON", 2, i);
		Renderer.DrawBackground(g, rect, clipRect);
	}

	/// <summary>
	/// Draws the check button.
	/// </summary>
	internal void DrawTriStateCheckBox(Graphics g, Rectangle rect, ButtonDrawState state, CheckState chk)
	{
		Rectangle clipRect = Rectangle.Round(g.ClipBounds);
		int i = (int)state;
		// State groups: unchecked is the base state, checked is +4 and indeterminate is +8.
		if (chk == CheckState.Checked)
			i += 4;
		else if (chk == CheckState.Indeterminate)
			i += 8;
		Renderer.SetParameters("BUTTON", 3, i);
		Renderer.DrawBackground(g, rect, clipRect);
	}

	/// <summary>
	/// Draws the header.
	/// </summary>
	internal void DrawHeader(Graphics g, Rectangle rect, ButtonDrawState state)
	{
		Renderer.SetParameters("HEADER", 1, (int)state);
		Renderer.DrawBackground(g, rect);
	}

	/// <summary>
	/// Draws the edit.
	/// </summary>
	internal void DrawEdit(Graphics g, Rectangle rect, bool enabled, bool focused)
	{
		Rectangle clipRect = Rectangle.Round(g.ClipBounds);
		// First the background part is drawn, then the border part over it.
		Renderer.SetParameters("EDIT", 6, (enabled) ? 1 : 4);
		Renderer.DrawBackground(g, rect, clipRect);
		// This shrinks only the local clip rectangle; the rect being drawn stays the same.
		clipRect.Inflate(-1, -1);
		if (enabled)
			Renderer.SetParameters("EDIT", 1, (focused) ? 5 : 1);
		else
			Renderer.SetParameters("EDIT", 3, 3);
		Renderer.DrawBackground(g, rect, clipRect);
	}

	/// <summary>
	/// Gets the color.
	/// </summary>
	internal Color GetColor(ColorProperty colorProperty)
	{
		// Uses the field directly, not Renderer, so it throws if no renderer was created yet.
		VisualStyleRenderer r = _renderer;
		r.SetParameters("COMBOBOX", 1, 1);
		return r.GetColor(colorProperty);
	}
}
