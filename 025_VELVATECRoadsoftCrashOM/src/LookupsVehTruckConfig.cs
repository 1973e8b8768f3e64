using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using DALRINOR.Common.DB.PCL;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.WinForms.Controls;

namespace VELVATEC.Roadsoft.Crash.OM
{
	/// <summary>
	/// One coded truck configuration entry, holding an ID and a description.
	/// </summary>
	public class TruckConfigLookupValue : LookupValue
	{
		#region Constructors

		public TruckConfigLookupValue()
		{
			// no-op
		}

		public TruckConfigLookupValue(Int32 id, String desc)
			: base(id, desc)
		{
			// no-op
		}
		#endregion
	}

	/// <summary>
	/// Rows come back sorted by Description, so list indexes follow the text rather than the code.
	/// </summary>
	public class TruckConfigLookup : Lookup<TruckConfigLookupValue>
	{
		#region Constructor
		/// <summary>
		/// Reads DAL.OMDAL while the base constructor runs, so it must be assigned before the first
		/// instance is created.
		/// </summary>
		public TruckConfigLookup()
			: base("SELECT Code, Description FROM dbo.zlkCRASH_VehicleTruckConfig ORDER BY Description", DAL.OMDAL.ConnectionProvider)
		{
			// no-op
		}
		#endregion
	}

	/// <summary>
	/// A Smart Property Grid List Box property editor that allows for updating of the <see cref="TruckConfigLookup"/>.
	/// </summary>
	public class TruckConfigLookupListBoxEditor : ListBoxEditor
	{
		#region private static field declarations
			/// <summary>
			/// Static, so one flag is shared by every instance of this editor.
			/// </summary>
			private static bool _ItemsUpdated = false;
		#endregion

		#region static properties
		/// <summary>
		/// Gets or sets a value indicating whether the items in this editor should be updated.
		/// </summary>
		/// <value>
		///		<c>true</c> if the items need to be updated on the next <see cref="EditValue" /> call; otherwise, <c>false</c>.
		/// </value>
		public static bool ItemsUpdated
		{
			[DebuggerStepThrough]
			get
			{
				return _ItemsUpdated;
			}
			[DebuggerStepThrough]
			set
			{
				if (_ItemsUpdated != value)
					_ItemsUpdated = value;
			}
		}
		#endregion

		#region constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="TruckConfigLookupListBoxEditor" /> class.
		/// </summary>
		public TruckConfigLookupListBoxEditor()
		{
			// Items are filled at construction; an editor built before the lookup loads starts
			// empty until ItemsUpdated is set.
			SetupListBoxItems();
		}
		#endregion

		#region private methods
			private void SetupListBoxItems()
			{
				// if we are required to update the items, pull the fresh attributes
				if (_ItemsUpdated)
				{
					// Runs only when the flag is set; otherwise the list loaded earlier is reused.
					Lookups.TruckConfig.Refresh();
				}

				// determine how big the ListBox should be
				int rows = Math.Min(10, Lookups.TruckConfig.Count);

				// make sure the ListBox control uses the appropriate font
				Utilities.SetFontForAllControls(this.ListBoxControl);

				// set the size of the ListBox control
				this.ListBoxControl.Size = new Size(0, this.ListBoxControl.Font.Height * rows);

				// reset the items in the ListBox
				this.ListBoxControl.Items.Clear();
				// The ListBox gets the lookup's objects in the same order, so lookup indexes work
				// as ListBox indexes.
				this.ListBoxControl.Items.AddRange(Lookups.TruckConfig.ToArray());
				// These must match the LookupValue property names, or the list falls back to
				// ToString text.
				this.ListBoxControl.DisplayMember = "Description";
				this.ListBoxControl.ValueMember = "ID";
				// Cleared last, so a failed Refresh leaves the flag set for the next EditValue.
				_ItemsUpdated = false;
			}
		#endregion

		#region overrides
		/// <summary>
		/// Edits the specified <paramref name="value" />.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="provider">The provider.</param>
		/// <param name="value">The value.</param>
		/// <returns>
		/// The new value of the object.
		/// </returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// retrieve the editor service
			this.Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

			// if the retrieved editor service is null, we're done
			if (this.Service == null)
				return value;

			// since we got an editor service, check to see if the ListBoxControl's values are up to date
			if (value != null)
			{
				// Rebuilds only when flagged, before the selection below is computed.
				if (ItemsUpdated)
					SetupListBoxItems();

				// include ignore the index changed event as we reset the selected index on the control
				this.IgnoredSelectedIndexChanged = true;
				// IndexOf gives -1 for a value not in the lookup, which clears the selection; the
				// cast throws for another type.
				this.ListBoxControl.SelectedIndex = Lookups.TruckConfig.IndexOf((TruckConfigLookupValue)value);
				this.IgnoredSelectedIndexChanged = false;
			}
			else
			{
				this.IgnoredSelectedIndexChanged = true;
				this.ListBoxControl.SelectedIndex = -1;
				this.IgnoredSelectedIndexChanged = false;
			}

			// go ahead and drop the control, showing the contents of the ListBoxControl
			this.Service.DropDownControl(this.ListBoxControl);

			// once the DropDown API call is complete, check to see if an item was selected
			// if it was, return that item instead of the old value, which is returned only if no items are selected
			if (this.ListBoxControl.SelectedItem != null)
			{
				// here we grab the selected item, convert it to a TruckConfigLookupValue, which we are returning
				TruckConfigLookupValue retVal = this.ListBoxControl.SelectedItem as TruckConfigLookupValue;

				// if the cast was a success, retVal will not be null, so return it instead of the value passed in
				if (retVal != null)
					return retVal;
			}

			// since no items were selected in the list, return the current Value
			return value;
		}
		#endregion
	}
}
