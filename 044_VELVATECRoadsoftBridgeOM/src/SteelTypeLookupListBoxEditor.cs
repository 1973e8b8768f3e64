/*
 * Shows the shared Lookups.SteelTypeLookup in a drop-down list box so a SteelTypeLookupValue can
 * be chosen. The box is filled when the editor is built. EditValue then preselects the incoming
 * value, drops the box down and returns the selected item, or the incoming value if none fits. A
 * static flag shared by every instance requests one lookup refresh at the next fill.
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
	public class SteelTypeLookupListBoxEditor : ListBoxEditor
	{
		private static bool _ItemsUpdated = false;
		public static bool ItemsUpdated
		{
			get { return SteelTypeLookupListBoxEditor._ItemsUpdated; }
			set { if (SteelTypeLookupListBoxEditor._ItemsUpdated != value) { SteelTypeLookupListBoxEditor._ItemsUpdated = value; } }
		}

		public SteelTypeLookupListBoxEditor()
			: base()
		{
			SetupListBoxItems();
		}

		/// <summary>
		/// Refreshes the lookup only when the flag is set, then rebuilds the items, sizes the box
		/// and clears the flag.
		/// </summary>
		private void SetupListBoxItems()
		{
			if (SteelTypeLookupListBoxEditor._ItemsUpdated)
			{
				Lookups.SteelTypeLookup.Refresh();
			}

			int rowCount = Math.Min(10, Lookups.SteelTypeLookup.Count);

			this.ListBoxControl.SetFontForAllControls();
			// A font height of 14 with 12 items gives 140 pixels, because the row count is capped
			// at ten.
			this.ListBoxControl.Size = new System.Drawing.Size(0, this.ListBoxControl.Font.Height * rowCount);
			this.ListBoxControl.Items.Clear();
			this.ListBoxControl.Items.AddRange(Lookups.SteelTypeLookup.ToArray());
			this.ListBoxControl.DisplayMember = "Description";
			this.ListBoxControl.ValueMember = "ID";

			SteelTypeLookupListBoxEditor._ItemsUpdated = false;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			this.Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

			// Without the editor service no drop-down can be shown, so the value passes through
			// unchanged.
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
				this.ListBoxControl.SelectedIndex = Lookups.SteelTypeLookup.IndexOf((SteelTypeLookupValue)value);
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
				SteelTypeLookupValue returnValue = this.ListBoxControl.SelectedItem as SteelTypeLookupValue;
				if (returnValue != null)
				{
					return returnValue;
				}
			}

			return value;
		}
	}
}
