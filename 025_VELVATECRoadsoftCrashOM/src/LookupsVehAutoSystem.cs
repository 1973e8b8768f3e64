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
	/// One coded vehicle automation system entry, holding an ID and a description.
	/// </summary>
	public class AutoSystemLookupValue : LookupValue
	{
		#region Constructors

		public AutoSystemLookupValue()
		{
			// no-op
		}

		public AutoSystemLookupValue(Int32 id, String desc)
			: base(id, desc)
		{
			// no-op
		}
		#endregion
	}

	/// <summary>
	/// Rows come back sorted by Description, so list order, and hence list indexes, follow the text
	/// rather than the code.
	/// </summary>
	public class AutoSystemLookup : Lookup<AutoSystemLookupValue>
	{
		#region Constructor
		/// <summary>
		/// Reads DAL.OMDAL while the base constructor runs, so DAL.OMDAL must be assigned before
		/// the first instance is created.
		/// </summary>
		public AutoSystemLookup()
			: base("SELECT Code, Description FROM dbo.zlkCRASH_VehicleAutoSystem ORDER BY Description", DAL.OMDAL.ConnectionProvider)
		{
			// no-op
		}
		#endregion
	}

	/// <summary>
	/// A Smart Property Grid List Box property editor that allows for updating of the <see cref="AutoSystemLookup"/>.
	/// </summary>
	public class AutoSystemLookupListBoxEditor : ListBoxEditor
	{
		#region private static field declarations
			/// <summary>
			/// Static, so one flag is shared by every instance of this editor; clearing it in one
			/// instance clears it for all.
			/// </summary>
			private static bool _ItemsUpdated = false;
		#endregion

		#region static properties
		/// <summary>
		/// Gets or sets a value indicating whether the items in this editor should be updated.
		/// <remarks>
		/// <para>
		/// This editor is backed by a <see cref="AutoSystemLookup"/> class that inherits from <see cref="System.Collections.ObjectModel.ObservableCollection{T}"/>, meaning the contents are dynamic and loaded from the underlying RoadSoft database. Due to the concept of a single connection, the contents are only loaded once the connection is opened. 
		/// </para>
		/// <para>
		/// A large majority of the time, it is expected that Road Soft applications will have at least one connection before attempting to display a property that would use this editor; however, that cannot be guaranteed. In the a property may try to use this editor before a connection is established, the editor has to reset the items on each <see cref="EditValue"/> call instead of just once.
		/// </para>
		/// <para>
		/// Effectively, this implies that once the connection is open - and therefore all possible attributes loaded into the designated lookup, all Road Soft applications need to call the <see cref="ItemsUpdated"/> property and set its value to <see langword="true"/>, indicating that the next time an <see cref="EditValue"/> call is run, it should update the items in the <see cref="ListBoxControl"/> before showing them.
		/// </para>
		/// </remarks>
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
		/// Initializes a new instance of the <see cref="AutoSystemLookupListBoxEditor" /> class.
		/// </summary>
		public AutoSystemLookupListBoxEditor()
		{
			// Items are filled at construction, so an editor built before the lookup loads starts
			// with an empty list until ItemsUpdated is set.
			SetupListBoxItems();
		}
		#endregion

		#region private methods
			private void SetupListBoxItems()
			{
				// if we are required to update the items, pull the fresh attributes
				if (_ItemsUpdated)
				{
					// Runs only when the flag is set, so a list loaded when the editor was built
					// is otherwise reused as it stands.
					Lookups.AutoSystem.Refresh();
				}

				// determine how big the ListBox should be
				int rows = Math.Min(10, Lookups.AutoSystem.Count);

				// make sure the ListBox control uses the appropriate font
				Utilities.SetFontForAllControls(this.ListBoxControl);

				// set the size of the ListBox control
				this.ListBoxControl.Size = new Size(0, this.ListBoxControl.Font.Height * rows);

				// reset the items in the ListBox
				this.ListBoxControl.Items.Clear();
				// The ListBox gets the same objects in the same order as the lookup, which lets
				// EditValue use a lookup index as a ListBox index.
				this.ListBoxControl.Items.AddRange(Lookups.AutoSystem.ToArray());
				// These names must match the LookupValue property names, or the list shows the
				// objects' ToString text instead.
				this.ListBoxControl.DisplayMember = "Description";
				this.ListBoxControl.ValueMember = "ID";
				// Cleared last, so a Refresh that throws leaves the flag set and the next
				// EditValue tries again.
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
			// Rebuilds only when flagged; otherwise the items loaded earlier are shown as they
			// are.
			if (ItemsUpdated)
				SetupListBoxItems();

			if (value != null)
			{
				// include ignore the index changed event as we reset the selected index on the control
				this.IgnoredSelectedIndexChanged = true;
				// IndexOf gives -1 when the value is not in the lookup, which leaves nothing
				// selected; the cast throws if value is of another type.
				this.ListBoxControl.SelectedIndex = Lookups.AutoSystem.IndexOf((AutoSystemLookupValue)value);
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
				// here we grab the selected item, convert it to a AutoSystemLookupValue, which we are returning
				AutoSystemLookupValue retVal = this.ListBoxControl.SelectedItem as AutoSystemLookupValue;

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
