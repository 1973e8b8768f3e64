using System.Windows.Forms;
using C1.Framework;
using C1.Win.Ribbon;

	/// <summary>
	/// Popup pane hosting a single collapsed ribbon group as its first child.
	/// </summary>
	internal class GroupPopupPane : XRibbonDropDownPane
	{
		internal GroupPopupPane(XRibbonDropDownBase owner) : base(owner) { }

		// get item's element list
		// should be of XRibbonGroup, thus only ElementList.Children shoud be pickuped up
		internal override ElementList GetItemList(ItemListType type)
		{
			switch (type)
			{
				case ItemListType.Items:
					// The group's children are the pane's items; extra items do not exist here, so
					// other types return null.
					return this.Children;
			}

			return null;
		}

		// style this pane and child elements
		internal override void ApplyStyleSet(XStyleSet styleSet)
		{
			// set for best match
			this.Style = styleSet[XRibbonStyles.GroupPopup];

			// child
			XRibbonGroup ribbonGroup = this.Children[0] as XRibbonGroup;
			if (ribbonGroup != null)
				ribbonGroup.ApplyStyles(styleSet);
		}

	}
