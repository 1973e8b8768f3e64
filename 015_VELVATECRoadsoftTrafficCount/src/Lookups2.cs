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
	/// A lookup value for a lane of travel, offering an <see cref="UndefinedValue"/> with an <c>ID</c> equal to <c>0</c>
	/// and description of <c>Undefined</c>
	/// </summary>
	public class CountLaneOfTravelLookupValue : LookupValue
	{
		/// <summary>
		/// Instantiate an instance of <see cref="CountLaneOfTravelLookupValue"/>
		/// </summary>
		public CountLaneOfTravelLookupValue()
		{
		}

	    /// <summary>
	    /// Create an instance of <see cref="CountLaneOfTravelLookupValue"/>
	    /// </summary>
	    /// <param name="id">ID for instance</param>
	    /// <param name="desc">Description for instance</param>
	    public CountLaneOfTravelLookupValue(int id, string desc) : base(id, desc)
	    {
	    }


		/// <summary>
		/// An instance with a description of <c>Undefined</c> and <c>ID</c> set to <c>0</c>
		/// </summary>
		public static readonly CountLaneOfTravelLookupValue UndefinedValue = new CountLaneOfTravelLookupValue(0, "Undefined");

	}

	/// <summary>
	/// <see cref="Lookup{T}"/> of type <see cref="CountLaneOfTravelLookupValue"/>
	/// </summary>
	
	public class CountLaneOfTravelLookup : Lookup<CountLaneOfTravelLookupValue>
	{
		
		/// <summary>
		/// Rows come back ordered by description. The list order, and therefore the index used for
		/// preselection, follows that ordering.
		/// </summary>
		public CountLaneOfTravelLookup() : base("SELECT code, description FROM zlkTCOUNT_LaneOfTravel ORDER BY description", CoreUtils.GlobalUserInfo.ConnectionInfo)
		{
		}
	}

	/// <summary>
	/// Setup a <see cref="ListBox"/> to use the <see cref="CountLaneOfTravelLookup"/>
	/// </summary>
	
    public class CountLaneOfTravelLookupListBoxEditor : ListBoxEditor
	{
		/// <summary>
		/// This flag is static and shared by every lane editor. Setting it true makes the next
		/// drop-down reload the shared lane lookup from the database.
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
				// The value is only assigned on change. No event is raised, so nothing is notified
				// when the flag flips.
				if (_ItemsUpdated != value)
				{
					_ItemsUpdated = value;
				}
			}
		}

		/// <summary>
		/// Instantiate editor setting drop down item count to maximum of 10
		/// </summary>
		public CountLaneOfTravelLookupListBoxEditor()
		{
			 

			SetupListBoxItems();
		}

		/// <summary>
		/// Fill <see cref="ListBox.Items"/>
		/// </summary>
		private void SetupListBoxItems()
		{

			// The lookup is refreshed only when flagged. Otherwise the cached rows are reused,
			// which avoids a query on every open.
			if (_ItemsUpdated)
			{
				Lookups.CountLaneOfTravelLookup.Refresh();
			}

             // The drop-down shows at most ten rows. For example, 4 lanes gives 4 rows and 25
             // gives 10 with scrolling. An empty lookup gives zero height.
             int maxRequirement = Math.Min(10, Lookups.CountLaneOfTravelLookup.Count);
			 
            // The font is applied first because the height computed next uses Font.Height.
            DALRINOR.WinForms.Controls.Utilities.SetFontForAllControls(this.ListBoxControl);

            // Height is the font height times the rows, for example 13 px × 4 = 52 px.
            this.ListBoxControl.Size = new Size(0, ListBoxControl.Font.Height * maxRequirement);

			// The list is cleared first so that a refreshed lookup does not leave duplicate items.
			this.ListBoxControl.Items.Clear();
			this.ListBoxControl.Items.AddRange(Lookups.CountLaneOfTravelLookup.ToArray());


			this.ListBoxControl.DisplayMember = "Description";
			this.ListBoxControl.ValueMember = "ID";
			   
			// The flag is cleared after loading, so the next open will not reload again unless it
			// is set.
			_ItemsUpdated = false;
		}


		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// If no editor service is available, the value is returned unchanged.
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
					this.SetupListBoxItems();
				}
                
                // Selection-change handling is suppressed while the current value is preselected,
                // so this is not treated as a user choice. A value missing from the lookup yields
                // index -1 and no selection.
                this.IgnoredSelectedIndexChanged = true;
				this.ListBoxControl.SelectedIndex = Lookups.CountLaneOfTravelLookup.IndexOf((CountLaneOfTravelLookupValue)value);
                this.IgnoredSelectedIndexChanged = false;
            }



			// This blocks until the user closes the drop-down.
			this.Service.DropDownControl(this.ListBoxControl);

			// If nothing is selected, or the item is not a lane value, the incoming value is
			// returned.
			if (this.ListBoxControl.SelectedItem != null)
			{
				var lookupValue = this.ListBoxControl.SelectedItem as CountLaneOfTravelLookupValue;
				if (lookupValue != null)
				{
					return lookupValue;
				}
			}
			else
			{
                this.IgnoredSelectedIndexChanged = true;
				this.ListBoxControl.SelectedIndex = -1;
                this.IgnoredSelectedIndexChanged = false;
			}
            
            return value;
		}
	}
}
