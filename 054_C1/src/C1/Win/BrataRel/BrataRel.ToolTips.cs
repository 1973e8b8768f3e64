using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.BrataRel
{
	partial class BrataRel
	{
		/// <summary>Associates tooltip text with the specified control.</summary>
		public override void SetToolTip(Control control, string text)
		{
			// Text for the panel itself is stored on the root element, not in the tooltip
			// component.
			if (control == this)
			{
				_panel.ToolTip = text;
				return;
			}
			base.SetToolTip(control, text);
		}

		/// <summary>Retrieves the tooltip text associated with the specified control.</summary>
		public override string GetToolTip(Control control)
		{
			if (control == this)
				return _panel.ToolTip;
			return base.GetToolTip(control);
		}

		/// <summary>Displays a tooltip for the control specified.</summary>
		public void ShowToolTip(string text, Control control, Point pt)
		{
			EffectiveTooltip.Show(text, control, pt);
		}

		/// <summary>Displays a tooltip for the control specified.</summary>
		public void ShowToolTip(string text, Control control, Point pt, int duration)
		{
			EffectiveTooltip.Show(text, control, pt, duration);
		}

		/// <summary>Displays a tooltip for the control specified.</summary>
		public void ShowToolTip(string text, Control control, int x, int y)
		{
			EffectiveTooltip.Show(text, control, x, y);
		}

		/// <summary>Displays a tooltip for the control specified.</summary>
		public void ShowToolTip(string text, Control control, int x, int y, int duration)
		{
			EffectiveTooltip.Show(text, control, x, y, duration);
		}

		/// <summary>Displays the C1SuperTooltip dedicated to the BrataRelBase at a specified location.</summary>
		public void ShowToolTip(InputComponent inputComponent, Point pt)
		{
			// A duration of -1 is passed to the tooltip unchanged.
			ShowToolTip(inputComponent, pt, -1);
		}

		/// <summary>Displays a tooltip for InputComponent dedicated to BrataRelBase.</summary>
		public void ShowToolTip(InputComponent inputComponent, Point pt, int duration)
		{
			// Null components, and components that are hidden or hosted in another panel, show
			// nothing.
			if (inputComponent != null)
			{
				BrataRel icp = inputComponent.InputPanel;

				if (icp != null)
				{
					XInputElement ce = inputComponent.XInputElement;

					if (ce.IsVisible && ce.HostControl == icp)
					{
						// Text is chosen in this order: custom, then default, then fallback. Each
						// is used only if the one before it is empty.
						string s = ce.CustomToolTipText;
						if (s.Length == 0)
							s = ce.DefaultToolTipText;

						if (s.Length == 0)
							s = ce.FallbackToolTipText;
						// Shown in the component's own panel, not in this instance.
						EffectiveTooltip.Show(s, icp, pt, duration);
					}
				}
			}
		}

		/// <summary>Displays the C1SuperTooltip dedicated to the BrataRelBase at a specified location.</summary>
		public void ShowToolTip(InputComponent inputComponent, int x, int y)
		{
			ShowToolTip(inputComponent, new Point(x, y), -1);
		}

		/// <summary>Displays a tooltip for InputComponent dedicated to BrataRelBase.</summary>
		public void ShowToolTip(InputComponent inputComponent, int x, int y, int duration)
		{
			ShowToolTip(inputComponent, new Point(x, y), duration);
		}
	}
}
