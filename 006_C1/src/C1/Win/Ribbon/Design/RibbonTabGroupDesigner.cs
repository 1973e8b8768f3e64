/*
 * Design-time support for a contextual tab group. When the component is a
 * RibbonContextualTabGroup, its sited tabs are reported as associated components. The list is
 * built lazily, so with no sited tab, or with another component type, the base result is returned
 * instead of an empty list.
 */
using System.Collections;
using System.ComponentModel.Design;
using System.ComponentModel;
namespace C1.Win.Ribbon.Design
{
	internal class RibbonTabGroupDesigner : ComponentDesigner
	{
		#region ctors


		#endregion

		#region public

		public override ICollection AssociatedComponents
		{
			get
			{
				ArrayList ar = null;
				RibbonContextualTabGroup tabGrp = Component as RibbonContextualTabGroup;
				if (tabGrp != null)
				{
					foreach (RibbonTab tab in tabGrp.Tabs)
					{
						if (tab.Site != null)
						{
							if (ar == null)
								ar = new ArrayList();
							ar.Add(tab);
						}
					}
				}
				if (ar == null)
					return base.AssociatedComponents;
				return ar;
			}
		}
		#endregion
	}
}
