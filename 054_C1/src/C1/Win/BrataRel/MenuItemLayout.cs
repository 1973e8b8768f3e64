/*
 * On activation, selects the first popup entry through ProxyNode when the owner's drop-down is
 * open after base activation.
 */
using C1.Framework;
namespace C1.Win.BrataRel
{
	internal class MenuItemLayout : DropDownMouseHandler
	{
		internal MenuItemLayout(MenuItemElement a)
			: base(a)
		{
		}

		internal MenuItemElement Owner
		{
			get
			{
				return (MenuItemElement)owner;
			}
		}

		internal override void Activate()
		{
			base.Activate();
			if (owner.IsDropDownOpen)
			{
				Owner.ProxyNode.SelectFirst();
			}
		}
	}
}
