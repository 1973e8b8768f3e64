/*
 * Gives container elements that hold other input components a shared base. It reports itself as a
 * layout panel. While panel layout hit testing is on, it draws a dashed outline around its bounds.
 * When styles are applied, it attaches any child component that has no parent yet to the panel,
 * then passes the same styles on to that child.
 */
#region Using directives

using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using C1.Framework;
using C1.Win.BrataRel;

#endregion

// BrataRel container elements for XInputComponent

#region Private Base Definitions

internal abstract class LayoutPanelElement : XInputElement
{
	#region Members

	/// <summary>
	/// The component passed to the constructor; its Items are walked on each ApplyStyles call.
	/// </summary>
	private InputLayoutPanelBase m_inputPanel;

	#endregion

	#region Protected

	internal abstract List<Element> GetChildElements();

	#endregion

	#region Public

	internal LayoutPanelElement(InputLayoutPanelBase component)
		: base(component)
	{
		m_inputPanel = component;
	}

	public override bool IsLayoutPanel
	{
		get
		{
			return true;
		}
	}

	public override void Render(Graphics g, Rectangle clientRectangle)
	{
		base.Render(g, clientRectangle);

		if (IsPanelLayoutHitTest)
		{
			C1.Win.BrataRel.BrataRel inputPanel = this.InputComponent.InputPanel;

			// The clip is saved and cleared because the outline lies one zoomed pixel outside the
			// element bounds, where clipping would hide it; the clip is put back once the border
			// is drawn.
			Region clip = g.Clip;
			g.ResetClip();
			Rectangle r = this.InputComponent.InputPanel.GetBounds(this);
			int zoom = inputPanel.Zoom(1);
			r.Inflate(zoom, zoom);

			ControlPaint.DrawBorder(g, r,
				SystemColors.ControlDark, ButtonBorderStyle.Dashed);
			g.Clip = clip;
		}
	}

	/// <summary>
	/// Both overloads follow the same pattern and differ only in the style source they pass on to
	/// each child.
	/// </summary>
	internal override void ApplyStyles(InputPanelStyles templateStyles)
	{
		// Init and append children per component type
		foreach (InputComponent c in m_inputPanel.Items)
		{
			// Auto-append children to layout panel component
			if (c.XInputElement.Parent == null)
				c.AttachToPanel(m_inputPanel.InputPanel);

			c.XInputElement.ApplyStyles(templateStyles);
		}
	}

	internal override void ApplyStyles(StyleHost.StyleSet coreThemeManager)
	{
		// Init and append children per component type
		foreach (InputComponent c in m_inputPanel.Items)
		{
			// Auto-append children to layout panel component
			if (c.XInputElement.Parent == null)
				c.AttachToPanel(m_inputPanel.InputPanel);

			c.XInputElement.ApplyStyles(coreThemeManager);
		}
	}

	#endregion
}

#endregion
