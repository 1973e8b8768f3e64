/*
 * Empties the panel's item collection at design time. Without designer services, everything is
 * cleared. With them, sited items are cleared through the change service and the removal is
 * reported as one change. When any unsited item exists it is kept, and the method returns true.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;
using System.Windows.Forms;
using C1.Framework;
using C1.Util.Win;

namespace C1.Win.BrataRel
{
	partial class BrataRel
	{
		/// <summary>
		/// Removes the input components from the panel at design time.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool PurgeItemsAtDesignTime(bool selectPanel)
		{
			System.ComponentModel.ISite site = this.Site;
			IComponentChangeService ccs = null;

			ISelectionService ss = null;

			bool result = false;

			if (site != null)
			{
				ccs = (IComponentChangeService)site.GetService(typeof(IComponentChangeService));

				ss = (ISelectionService)site.GetService(typeof(ISelectionService));
			}

			if (ccs == null || ss == null)
			{
				_items.Clear(true);
			}
			else
			{

				if (selectPanel)
				{
					ss.SetSelectedComponents(new IComponent[] { this }); // first reset selection to the parenting control
				}

				foreach (InputComponent iComp in _items)
				{
					if (iComp.Site != null)
					{
						iComp.ClearCollectionOnDesignSurface(ccs);
					}
					else
					{
						result = true;
					}
				}

				PropertyDescriptor prop = TypeDescriptor.GetProperties(this).Find("Items", false);

				ccs.OnComponentChanging(this, prop);

				// If every item was sited, the whole collection is cleared. Otherwise only sited
				// items are removed and disposed, walking back to front so indexes stay valid, and
				// unsited ones remain.
				if (!result)
					_items.Clear(true);
				else
				{
					for (int i = _items.Count - 1; i >= 0; i--)
					{
						InputComponent iComp = _items[i];
						if (iComp.Site != null)
						{
							_items.RemoveAt(i);
							iComp.Dispose();
						}
					}
				}

				ccs.OnComponentChanged(this, prop, null, null);
			}
			return result;
		}
	}
}
