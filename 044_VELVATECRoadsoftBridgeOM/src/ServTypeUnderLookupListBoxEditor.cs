/*
 * Drop-down list-box editor for ServTypeUnderLookupValue properties, fed from the shared
 * Lookups.ServTypeUnderLookup. The constructor loads the list box. EditValue selects the current
 * value, opens the drop-down and returns the user's pick, falling back to the original value.
 * Setting the static ItemsUpdated flag makes the next load refresh the lookup, after which the
 * flag resets to false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;

using DALRINOR.SmartPropertyGrid;
using DALRINOR.WinForms.Controls;


namespace VELVATEC.Roadsoft.Bridge.OM
{
	public class ServTypeUnderLookupListBoxEditor : ListBoxEditor
	{
		/// <summary>
		/// There is one flag per editor class, not per instance, and SetupListBoxItems clears it
		/// after every load.
		/// </summary>
		private static bool _ItemsUpdated = false;
		public static bool ItemsUpdated
		{
			get { return ServTypeUnderLookupListBoxEditor._ItemsUpdated; }
			set { if (ServTypeUnderLookupListBoxEditor._ItemsUpdated != value) { ServTypeUnderLookupListBoxEditor._ItemsUpdated = value; } }
		}

		public ServTypeUnderLookupListBoxEditor()
			: base()
		{
			SetupListBoxItems();
		}

		private void SetupListBoxItems()
		{
			if (ServTypeUnderLookupListBoxEditor._ItemsUpdated)
			{
				Lookups.ServTypeUnderLookup.Refresh();
			}

			int rowCount = Math.Min(10, Lookups.ServTypeUnderLookup.Count);

			this.ListBoxControl.SetFontForAllControls();
			// Height is capped at ten rows: 3 items at font height 16 give 48 pixels, and 40 items
			// give 160.
			this.ListBoxControl.Size = new System.Drawing.Size(0, this.ListBoxControl.Font.Height * rowCount);
			this.ListBoxControl.Items.Clear();
			this.ListBoxControl.Items.AddRange(Lookups.ServTypeUnderLookup.ToArray());
			this.ListBoxControl.DisplayMember = "Description";
			this.ListBoxControl.ValueMember = "ID";

			ServTypeUnderLookupListBoxEditor._ItemsUpdated = false;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			this.Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

			if (this.Service == null)
			{
				return value;
			}

			// A null value clears the selection.
			if (value != null)
			{
				if (ItemsUpdated)
				{
					SetupListBoxItems();
				}

				this.IgnoredSelectedIndexChanged = true;
				// The items were copied from this lookup in its own order, so the lookup index
				// doubles as the list box index.
				this.ListBoxControl.SelectedIndex = Lookups.ServTypeUnderLookup.IndexOf((ServTypeUnderLookupValue)value);
				this.IgnoredSelectedIndexChanged = false;
			}
			else
			{
				this.IgnoredSelectedIndexChanged = true;
				this.ListBoxControl.SelectedIndex = -1;
				this.IgnoredSelectedIndexChanged = false;
			}

			this.Service.DropDownControl(this.ListBoxControl);

			if (this.ListBoxControl.SelectedItem != null)
			{
				ServTypeUnderLookupValue returnValue = this.ListBoxControl.SelectedItem as ServTypeUnderLookupValue;
				if (returnValue != null)
				{
					return returnValue;
				}
			}

			return value;
		}
	}
}
