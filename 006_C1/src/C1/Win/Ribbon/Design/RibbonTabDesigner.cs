/*
 * Design-time support for a ribbon tab. When the component is a RibbonTab, its sited groups are
 * reported as associated components, so the designer treats them as part of the tab. With no sited
 * group, or with a component of another type, the base result is returned.
 */
using System.Collections;
using System.ComponentModel.Design;
using System.ComponentModel;
namespace C1.Win.Ribbon.Design
{
	internal class RibbonTabDesigner : ComponentDesigner
	{
		#region ctors


		#endregion

		#region public

		public override ICollection AssociatedComponents
		{
			get
			{
				ArrayList ar = null;
				RibbonTab tab = Component as RibbonTab;
				if (tab != null)
				{
					foreach (RibbonGroup grp in tab.Groups)
					{
						if (grp.Site != null)
						{
							if (ar == null)
								ar = new ArrayList();
							ar.Add(grp);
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
