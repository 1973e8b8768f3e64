namespace VELVATEC.Roadsoft.Interchange
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Linq;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Diagnostics;

	using DALRINOR.SmartPropertyGrid;

	using VELVATEC.Roadsoft;
	using VELVATEC.Roadsoft.Forms;


	/// <summary>
	/// Drop-down list editor that lets a property grid pick a TrafficControlLookupValue, showing
	/// each item's Description and keeping its ID as the value.
	/// </summary>
	public class TrafficControlLookupListBoxEditor : ListBoxEditor
	{
		/// <summary>
		/// Shared across all editor instances; setting it true makes the next setup or edit reload
		/// the list from the lookup.
		/// </summary>
		private static bool _ItemsUpdated = false;
		public static bool ItemsUpdated
		{
			[DebuggerStepThrough]
			get { return _ItemsUpdated; }
			[DebuggerStepThrough]
			set
			{
				if( _ItemsUpdated != value )
				{
					_ItemsUpdated = value;
				}
			}
		}

		/// <summary>
		/// The list is filled once here, so later changes to the lookup only appear after
		/// ItemsUpdated is set.
		/// </summary>
		public TrafficControlLookupListBoxEditor()
		{ SetupListBoxItems(); }

		/// <summary>
		/// Refreshes the lookup only when flagged, then rebuilds the list and clears the flag so
		/// the refresh is not repeated.
		/// </summary>
		private void SetupListBoxItems()
		{
			if( _ItemsUpdated )
			{
				// Refresh the TrafficControlLookup.
				Lookups.TrafficControlLookup.Refresh();
			}

			// The max number of items we want to show at a time
			int numVisItems = Math.Min( 10, Lookups.TrafficControlLookup.Count );

			// Set the font for the ListBoxControl 
			DALRINOR.WinForms.Controls.Utilities.SetFontForAllControls( ListBoxControl );

			// In order to resize the listbox we gotta make sure the height % the font height = 0
			ListBoxControl.Size = new System.Drawing.Size( 0, ( ListBoxControl.Font.Height * numVisItems ) );

			// Clearing first keeps a rebuild from duplicating items already in the list.
			ListBoxControl.Items.Clear();
			ListBoxControl.Items.AddRange( Lookups.TrafficControlLookup.ToArray() );
			ListBoxControl.DisplayMember = "Description";
			ListBoxControl.ValueMember = "ID";

			// Cleared only after the items are reloaded, so a failure above leaves the flag set
			// for the next try.
			_ItemsUpdated = false;
		}

		public override object EditValue( ITypeDescriptorContext context, IServiceProvider provider, object value )
		{
			// First we need to try and get an IWindowsFormsEditorService instance to see if our editor can even run
			Service = ( IWindowsFormsEditorService )provider.GetService( typeof( IWindowsFormsEditorService ) );

			// This means our editor can't load, so we just init the value to what it was before
			if( Service == null ) return value;

			// Ok we got an IWindowsFormsEditorService instance, now if the passed in value is not null make sure it's
			// selected in the ListBoxControl when it shows up.
			if( value != null )
			{
				// The reload happens before the index is looked up, so the index matches the items
				// being shown.
				if( ItemsUpdated ) { SetupListBoxItems(); }
				// Setting SelectedIndex raises SelectedIndexChanged; the flag keeps that
				// preselection from being treated as a user choice.
				IgnoredSelectedIndexChanged = true;
				// IndexOf gives -1 when the value is not in the lookup, which leaves nothing
				// selected.
				ListBoxControl.SelectedIndex = Lookups.TrafficControlLookup.IndexOf( ( TrafficControlLookupValue )value );
				IgnoredSelectedIndexChanged = false;
			}
			else
			{
				IgnoredSelectedIndexChanged = true;
				ListBoxControl.SelectedIndex = -1;
				IgnoredSelectedIndexChanged = false;
			}

			Service.DropDownControl( ListBoxControl );

			// When we are here, the user is done with the editor, so we need to fetch the object in the selected index
			// and return that instead of the value we passed in since we've changed it
			if( ListBoxControl.SelectedItem != null )
			{
				// A selected item of another type falls through and the original value is
				// returned.
				TrafficControlLookupValue tclv = ListBoxControl.SelectedItem as TrafficControlLookupValue;
				if( tclv != null )
				{ return tclv; }
			}

			// When all else fails, return our value
			return value;
		}
	}
}
