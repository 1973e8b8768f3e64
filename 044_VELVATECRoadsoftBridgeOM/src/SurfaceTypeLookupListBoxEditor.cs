/*
 * Drop-down list box editor for SurfaceTypeLookupValue properties, filled from the shared
 * Lookups.SurfaceTypeLookup. The constructor fills the box. Each EditValue call selects the
 * current value without treating it as a user pick, shows the drop-down and returns the new choice
 * or the old value. The static ItemsUpdated flag asks the next fill, from any instance, to refresh
 * the lookup first.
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
	public class SurfaceTypeLookupListBoxEditor : ListBoxEditor
	{
		/// <summary>
		/// The flag is static, so setting it once affects all instances until a SetupListBoxItems
		/// call resets it.
		/// </summary>
		private static bool _ItemsUpdated = false;
		public static bool ItemsUpdated
		{
			get { return SurfaceTypeLookupListBoxEditor._ItemsUpdated; }
			set { if (SurfaceTypeLookupListBoxEditor._ItemsUpdated != value) { SurfaceTypeLookupListBoxEditor._ItemsUpdated = value; } }
		}

		public SurfaceTypeLookupListBoxEditor()
			: base()
		{
			SetupListBoxItems();
		}

		private void SetupListBoxItems()
		{
			if (SurfaceTypeLookupListBoxEditor._ItemsUpdated)
			{
				Lookups.SurfaceTypeLookup.Refresh();
			}

			int rowCount = Math.Min(10, Lookups.SurfaceTypeLookup.Count);

			this.ListBoxControl.SetFontForAllControls();
			// With 2 items and a font height of 13 the box is 26 pixels tall; at most ten rows of
			// height are allowed.
			this.ListBoxControl.Size = new System.Drawing.Size(0, this.ListBoxControl.Font.Height * rowCount);
			this.ListBoxControl.Items.Clear();
			this.ListBoxControl.Items.AddRange(Lookups.SurfaceTypeLookup.ToArray());
			this.ListBoxControl.DisplayMember = "Description";
			this.ListBoxControl.ValueMember = "ID";

			SurfaceTypeLookupListBoxEditor._ItemsUpdated = false;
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
				this.ListBoxControl.SelectedIndex = Lookups.SurfaceTypeLookup.IndexOf((SurfaceTypeLookupValue)value);
				this.IgnoredSelectedIndexChanged = false;
			}
			else
			{
				this.IgnoredSelectedIndexChanged = true;
				this.ListBoxControl.SelectedIndex = -1;
				this.IgnoredSelectedIndexChanged = false;
			}

			// The call returns once the drop-down closes, and the selected item is then read back.
			this.Service.DropDownControl(this.ListBoxControl);

			if (this.ListBoxControl.SelectedItem != null)
			{
				SurfaceTypeLookupValue returnValue = this.ListBoxControl.SelectedItem as SurfaceTypeLookupValue;
				if (returnValue != null)
				{
					return returnValue;
				}
			}

			return value;
		}
	}
}
