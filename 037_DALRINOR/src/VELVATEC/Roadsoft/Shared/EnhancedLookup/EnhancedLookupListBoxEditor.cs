using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms.Design;

using DALRINOR.Common.DB.PCL;
using DALRINOR.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Shared.EnhancedLookup
{
	/// <summary>
	/// Drop-down editor of a property whose value is a lookup value: lists the lookup's values (at most ten rows
	/// high, longer lists scroll), selects the current one and gives back the value the user picks. A subclass
	/// names the lookup (LookupValues, Count), the list's members and how it takes the current value.
	/// </summary>
	public abstract class EnhancedLookupListBoxEditor : ListBoxEditor
	{
		/// <summary>
		/// Set after the values of a lookup were edited: the next drop-down reloads its lookup (Refresh) first.
		/// </summary>
		public static bool ItemsUpdated { get; set; }

		/// <summary>The value the property holds when the list drops down, as the subclass took it.</summary>
		protected object _SelectedItem;

		protected abstract string DisplayMember { get; }
		protected abstract string ValueMember { get; }
		protected abstract int Count { get; }
		protected abstract IEnumerable<EnhancedLookupValue> LookupValues { get; }
		protected abstract object SelectedItem { get; set; }

		/// <summary>Reloads the lookup from its table.</summary>
		protected abstract void Refresh();

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			var service = (IWindowsFormsEditorService)provider?.GetService(typeof(IWindowsFormsEditorService));
			if (service == null)
			{
				return value;
			}

			if (ItemsUpdated)
			{
				Refresh();
				ItemsUpdated = false;
			}

			SelectedItem = value;
			var current = SelectedItem as EnhancedLookupValue;
			IgnoredSelectedIndexChanged = true;
			try
			{
				ListBoxControl.Items.Clear();
				ListBoxControl.DisplayMember = DisplayMember;
				ListBoxControl.ValueMember = ValueMember;
				foreach (EnhancedLookupValue item in LookupValues)
				{
					ListBoxControl.Items.Add(item);
				}

				ListBoxControl.Size = new Size(0, ListBoxControl.ItemHeight * Math.Max(1, Math.Min(Count, 10)));
				ListBoxControl.SelectedItem = current == null ? null : LookupValues.FirstOrDefault(v => v.ID == current.ID);
			}
			finally
			{
				IgnoredSelectedIndexChanged = false;
			}

			Service = service;
			service.DropDownControl(ListBoxControl);
			return ListBoxControl.SelectedItem ?? value;
		}
	}
}
