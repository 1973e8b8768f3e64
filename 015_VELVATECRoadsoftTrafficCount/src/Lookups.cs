/*
 * Provides a lookup of hour codes and descriptions, read from a table sorted by description over
 * the global user connection, and a drop-down list-box editor that picks one of them. The editor
 * fills its list box from the shared Lookups.CountHourAllLookup when it is constructed. The static
 * ItemsUpdated flag makes the next fill refresh that lookup first. EditValue preselects the
 * current value, shows the drop-down and returns the chosen item or the original value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DALRINOR.Common.DB.PCL;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Core;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.TrafficCount
{
	/// <summary>
	/// <see cref="Lookup{T}"/> of type <see cref="CountHourLookupValue"/>
	/// </summary>
	 
	public class CountHourAllLookup : Lookup<CountHourLookupValue>
	{
		 
		public CountHourAllLookup() : base("SELECT code, description FROM zlkTCount_Hours ORDER BY description", CoreUtils.GlobalUserInfo.ConnectionInfo)
		{
		}
	}

	/// <summary>
	/// Setup a <see cref="ListBox"/> to use the <see cref="CountHourAllLookup"/>
	/// </summary>
	 
    public class CountHourAllLookupListBoxEditor : ListBoxEditor
	{
		/// <summary>
		/// Static, so every editor instance shares it; one refresh resets it for all of them.
		/// </summary>
		private static bool _ItemsUpdated;

		/// <summary>
		/// When <c>True</c> refreshes list items
		/// </summary>
		public static bool ItemsUpdated
		{
			[DebuggerStepThrough]
			get { return _ItemsUpdated; }
			[DebuggerStepThrough]
			set
			{
				if (_ItemsUpdated != value)
				{
					_ItemsUpdated = value;
				}
			}
		}

		/// <summary>
		/// Instantiate editor setting drop down item count to maximum of 10
		/// </summary>
		public CountHourAllLookupListBoxEditor()
		{
			 

			SetupListBoxItems();
		}

		/// <summary>
		/// Fill <see cref="ListBox.Items"/>
		/// </summary>
		private void SetupListBoxItems()
		{

			if (_ItemsUpdated)
			{
				Lookups.CountHourAllLookup.Refresh();
			}

             // Caps the list height at 10 rows: 25 items with a 13-pixel font give 130 pixels, and
             // 3 items give 39.
             int maxRequirement = Math.Min(10, Lookups.CountHourAllLookup.Count);
			 
            DALRINOR.WinForms.Controls.Utilities.SetFontForAllControls(this.ListBoxControl);

            this.ListBoxControl.Size = new Size(0, ListBoxControl.Font.Height * maxRequirement);

			this.ListBoxControl.Items.Clear();
			this.ListBoxControl.Items.AddRange(Lookups.CountHourAllLookup.ToArray());


			this.ListBoxControl.DisplayMember = "Description";
			this.ListBoxControl.ValueMember = "ID";
			   
			// Cleared after filling, so later fills reuse the cached lookup until the flag is set
			// again.
			_ItemsUpdated = false;
		}


		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			this.Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (this.Service == null)
			{
				// With no editor service no drop-down can be shown, so the value is returned
				// unchanged.
				return value;
			}

			// A null value gets no refresh on this path, and the selection is cleared.
			if (value != null)
			{
				if (ItemsUpdated)
				{
					this.SetupListBoxItems();
				}
                
                this.IgnoredSelectedIndexChanged = true;
				this.ListBoxControl.SelectedIndex = Lookups.CountHourAllLookup.IndexOf((CountHourLookupValue)value);
                this.IgnoredSelectedIndexChanged = false;
            }



			// Blocks until the user closes the drop-down.
			this.Service.DropDownControl(this.ListBoxControl);

			if (this.ListBoxControl.SelectedItem != null)
			{
				var lookupValue = this.ListBoxControl.SelectedItem as CountHourLookupValue;
				if (lookupValue != null)
				{
					return lookupValue;
				}
			}
			else
			{
                this.IgnoredSelectedIndexChanged = true;
				// With nothing chosen, the selection is cleared and the original value is returned
				// below.
				this.ListBoxControl.SelectedIndex = -1;
                this.IgnoredSelectedIndexChanged = false;
			}
            
            return value;
		}
	}
}
