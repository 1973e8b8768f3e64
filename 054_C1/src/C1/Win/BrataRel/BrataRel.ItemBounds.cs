using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using C1.Framework;
using C1.Util.Win;

namespace C1.Win.BrataRel
{
	partial class BrataRel
	{
		/// <summary>
		/// Gets Rectangle object representing the part of the image that displayed by the InputComponent.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Rectangle GetItemRectangle(InputComponent inputComponent)
		{
			return GetItemBounds(inputComponent);
		}

		/// <summary>
		/// Gets Rectangle object representing the part of the image that displayed by the InputComponent.
		/// </summary>
		public Rectangle GetItemBounds(InputComponent inputComponent)
		{
			Rectangle rc = Rectangle.Empty;

			if (inputComponent != null)
			{
				BrataRel icp = inputComponent.InputPanel;

				if (icp != null)
				{
					XInputElement ce = inputComponent.XInputElement;

					// Empty rectangle when the component is null, hidden, or not hosted in its own
					// panel.
					if (ce.IsVisible && ce.HostControl == icp)
						rc = icp.GetBounds(ce);
				}
			}

			return rc;
		}

		/// <summary>
		/// Gets Rectangle object representing the specified part of the image that displayed by the InputComponent.
		/// </summary>
		public Rectangle GetItemBounds(InputComponent inputComponent, InputElementType elementType)
		{
			Rectangle rc = Rectangle.Empty;

			if (inputComponent != null)
			{
				BrataRel icp = inputComponent.InputPanel;

				if (icp != null)
				{
					Element el = inputComponent.XInputElement;

					if (el.IsVisible && el.HostControl == icp)
					{
						// The content element maps to the layout element, the tooltipped element to
						// the anchor, and any other type to the whole element.
						if (elementType == InputElementType.ContentElement)
							el = ((XInputElement)el).LayoutElement;
						else if (elementType == InputElementType.ToolTippedElement)
							el = ((XInputElement)el).AnchorElement;

						rc = icp.GetBounds(el);
					}
				}
			}

			return rc;
		}
	}
}
