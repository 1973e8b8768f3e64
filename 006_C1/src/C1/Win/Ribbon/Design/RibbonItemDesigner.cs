/*
 * Design-time support for ribbon items. The designer keeps the edited item from Initialize,
 * reports the item's sited sub-items as associated components, and replaces the item's QAT-related
 * properties with ones declared on this designer. Those replacement properties (CanBeAddedToQat,
 * ShowInQat and ShowInQatMenu) are read and written through the members below. The property grid
 * therefore edits the item's own flag or the owner's Qat collections, not a value stored in the
 * designer. Initialize must run before either path, since both read _item.
 */
using System;
using System.Collections;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using C1.Win.Ribbon.Localization;

namespace C1.Win.Ribbon.Design
{
	/// <summary>
	/// This class implements designer functionality for all classes that implement IRibbonItem interface.
	/// </summary>
	internal class RibbonItemDesigner : ComponentDesigner
	{
		/// <summary>
		/// Set once in Initialize; every other member reads the item through it.
		/// </summary>
		private RibbonItem _item;

		public override void Initialize(IComponent c)
		{
			// The cast throws if the designer is attached to a component that is not a RibbonItem.
			_item = (RibbonItem)c;
			base.Initialize(c);
		}

		public override ICollection AssociatedComponents
		{
			get
			{
				ArrayList ar = null;
				IRibbonItem iItem = (IRibbonItem)_item;
				RibbonItemCollectionBase coll;

				// Font combo boxes and color pickers skip their Items list, so those entries are
				// not associated components; their RightPaneItems and ExtraItems are still
				// scanned.
				if (!(iItem is RibbonFontComboBox) && !(iItem is RibbonColorPicker))
				{
					coll = iItem.GetItems(ItemListType.Items);
					if (coll != null)
					{
						foreach (RibbonItem subCtrl in coll)
						{
							// Only sited sub-items are returned; unsited ones are not in the
							// design container and are left out.
							if (subCtrl.Site != null)
							{
								if (ar == null)
									ar = new ArrayList();
								ar.Add(subCtrl);
							}
						}
					}
				}

				coll = iItem.GetItems(ItemListType.RightPaneItems);
				if (coll != null)
				{
					foreach (RibbonItem subCtrl in coll)
					{
						if (subCtrl.Site != null)
						{
							if (ar == null)
								ar = new ArrayList();
							ar.Add(subCtrl);
						}
					}
				}

				coll = iItem.GetItems(ItemListType.ExtraItems);
				if (coll != null)
				{
					foreach (RibbonItem subCtrl in coll)
					{
						if (subCtrl.Site != null)
						{
							if (ar == null)
								ar = new ArrayList();
							ar.Add(subCtrl);
						}
					}
				}

				// The list is created lazily, so an item with no sited sub-item in any of the
				// three lists gets the base result rather than an empty list.
				if (ar == null)
					return base.AssociatedComponents;
				return ar;
			}
		}

		protected override void PostFilterProperties(IDictionary props)
		{
			base.PostFilterProperties(props);

			// Only types that expose ShowInQat have their entries redirected; each CreateProperty
			// binds the grid entry to the same-named property on this designer.
			if (props["ShowInQat"] != null)
			{
				props["CanBeAddedToQat"] = TypeDescriptor.CreateProperty(typeof(RibbonItemDesigner),
					"CanBeAddedToQat",
					typeof(bool),
					new Attribute[] {
						CategoryAttribute.Behavior,
						new C1DescriptionAttribute("RibbonItem.CanBeAddedToQat", "Indicates whether the user can add this RibbonItem to the Quick Access Toolbar at runtime."),
						DesignOnlyAttribute.No,
						new DefaultValueAttribute(true)
				});
				// ShowInQat and ShowInQatMenu are design-only and hidden from serialization, so
				// their state lives only in the owner's Qat collections; CanBeAddedToQat is not
				// design-only and defaults to true.
				props["ShowInQat"] = TypeDescriptor.CreateProperty(typeof(RibbonItemDesigner),
					"ShowInQat",
					typeof(bool),
					new Attribute[] {
						CategoryAttribute.Design,
						new C1DescriptionAttribute("RibbonItem.ShowInQat", "Gets or sets whether the item should appear in the Quick Access Toolbar."),
						DesignOnlyAttribute.Yes,
						new DefaultValueAttribute(false),
						new DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)
				});
				// Separators get no ShowInQatMenu entry, so the grid offers them for the QAT but
				// not for its menu.
				if (!(_item is RibbonSeparator))
				{
					props["ShowInQatMenu"] = TypeDescriptor.CreateProperty(typeof(RibbonItemDesigner),
						"ShowInQatMenu",
						typeof(bool),
						new Attribute[] {
							CategoryAttribute.Design,
							new C1DescriptionAttribute("RibbonItem.ShowInQatMenu", "Gets or sets whether the item should appear in the \"Customize QAT\" menu."),
							DesignOnlyAttribute.Yes,
							new DefaultValueAttribute(false),
							new DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)
					});
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the user can add the item to the Quick Access Toolbar at runtime.
		/// </summary>
		public bool CanBeAddedToQat
		{
			get { return _item.CanBeAddedToQat; }
			set { _item.CanBeAddedToQat = value; }
		}
		
		/// <summary>
		/// Gets or sets whether the item should appear in the Quick Access Toolbar.
		/// </summary>
		public bool ShowInQat
		{
			get
			{
				// An item not owned by a MellaRa is never in the QAT, and the setter does nothing
				// for it.
				MellaRa r = _item.OwnerControl as MellaRa;
				return r != null && r.Qat.Items.Contains(_item);
			}
			set
			{
				MellaRa r = _item.OwnerControl as MellaRa;
				if (r == null)
					return;

				RibbonQatItemCollection coll = r.Qat.Items;
				// Adding is skipped when the item is already present, so setting true twice still
				// leaves one entry.
				int idx = coll.IndexOf(_item);
				if (value)
				{
					if (idx < 0)
						coll.Add(_item);
				}
				else
				{
					if (idx >= 0)
					{
						// The stored entry is deselected in the client designer, detached, removed
						// and then disposed, in that order, so deselection happens before
						// disposal.
						RibbonItem item = coll[idx];
						IRibbonClientDesigner designer = ((IRibbonControl)r).ClientDesigner;
						if (designer != null)
							designer.DeselectQatItem(item);
						item.Detach();
						coll.RemoveAt(idx);
						item.Dispose();
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the item should appear in the "Customize QAT" menu.
		/// </summary>
		public bool ShowInQatMenu
		{
			get
			{
				MellaRa r = _item.OwnerControl as MellaRa;
				return r != null && r.Qat.MenuItems.Contains(_item);
			}
			set
			{
				MellaRa r = _item.OwnerControl as MellaRa;
				if (r != null)
				{
					RibbonQatItemCollection coll = r.Qat.MenuItems;
					int idx = coll.IndexOf(_item);
					if (value)
					{
						if (idx < 0)
							coll.Add(_item);
					}
					else
					{
						if (idx >= 0)
						{
							// Same removal sequence as in ShowInQat, without the designer
							// deselection step.
							RibbonItem item = coll[idx];
							item.Detach();
							coll.RemoveAt(idx);
							item.Dispose();
						}
					}
				}
			}
		}
	}
}
