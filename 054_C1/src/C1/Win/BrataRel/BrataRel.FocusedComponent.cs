using System.ComponentModel;
using C1.Framework;

namespace C1.Win.BrataRel
{
	partial class BrataRel
	{
		/// <summary>
		/// Gets reference to a component which is focused within this control.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public InputComponent FocusedComponent
		{
			get
			{
				if (this.ContainsFocus)
				{
					// Goes up from the focused element to the first one that belongs to an input
					// component.
					for (Element e = FocusedElement; e != null; e = e.Parent)
					{
						XInputElement xIcp = e as XInputElement;
						if (xIcp != null)
							return xIcp.InputComponent;
					}
				}

				return null;
			}
		}
	}
}
