/*
 * A drop-down pane for ribbon groups: the groups sit in a row that fills a dock panel, with a
 * scroll arrow panel docked right, built from the ribbon's layout root. Only the Items list type
 * is exposed. Restyling covers the pane, each group button or group child, and the arrow panel
 * when it is visible.
 */
using C1.Framework;
using System.Windows.Forms;

namespace C1.Win.Ribbon
{
	internal class GroupsDropDownPane : XRibbonDropDownPane
	{
		#region Constructors
		internal GroupsDropDownPane(GroupsDropDown owner)
			: base(owner)
		{
			DockPanel dockContainer = new DockPanel();
			GroupPanel = new RowPanel();
			dockContainer.AddChild(GroupPanel, DockStyle.Fill);
			Children.Add(dockContainer);
			// The owner must belong to a MellaRa; any other control makes ribbon null and the
			// next line throws.
			MellaRa ribbon = owner.RibbonItem.RibbonControl as MellaRa;
			_Scrollbar = new TabArrowPanel2(ribbon.LayoutRoot);
			dockContainer.AddChild(_Scrollbar, DockStyle.Right);
		}
		#endregion

		#region Properties
		public RowPanel GroupPanel
		{
			get
			{
				return _rowPanel;
			}
			private set
			{
				_rowPanel = value;
			}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Every list type other than Items returns null, including ExtraItems.
		/// </summary>
		internal override ElementList GetItemList(ItemListType type)
		{
			switch (type)
			{
				case ItemListType.Items:
					return GroupPanel.Children;
				default:
					return null;
			}
		}

		internal override void ApplyStyleSet(XStyleSet styleSet)
		{
			Style = styleSet[XRibbonStyles.TabPopup];

			ElementList list = GroupPanel.Children;
			if (list != null)
			{
				// Children that are neither group buttons nor groups are not restyled.
				for (int i = 0; i < list.Count; ++i)
				{
					XRibbonGroupButton groupButton = list[i] as XRibbonGroupButton;
					if (groupButton != null)
					{
						groupButton.ApplyStyle2(styleSet);
					}
					else
					{
						XRibbonGroup group = list[i] as XRibbonGroup;
						if (group != null)
						{
							group.ApplyStyles(styleSet);
						}
					}
				}
			}
			if (_Scrollbar.Visible)
			{
				_Scrollbar.ApplyStyle(styleSet);
			}
		}
		#endregion

		#region Fields
		private RowPanel _rowPanel;
		private TabArrowPanel2 _Scrollbar;
		#endregion
	}
}
