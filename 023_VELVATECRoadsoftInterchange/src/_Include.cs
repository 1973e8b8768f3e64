// RoadwayClassificationLookup.cs

using System;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.SmartPropertyGrid;
using System.Linq;
using System.Drawing;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.Interchange
{
	/// <summary>
	/// Represents a lookup value for [RoadwayClassification].
	/// </summary>
	public class RoadwayClassificationLookupValue : LookupValue
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RoadwayClassificationLookupValue"/> class.
		/// </summary>
		public RoadwayClassificationLookupValue()
		{
		}
	
		/// <summary>
		/// Initializes a new instance of the <see cref="RoadwayClassificationLookupValue"/> class.
		/// </summary>
		/// <param name="id">The <see cref="Lookup{T}"/> ID of the <see cref="RoadwayClassificationLookupValue"/> object.</param>
		/// <param name="desc">The description of the <see cref="RoadwayClassificationLookupValue"/> object.</param>
		public RoadwayClassificationLookupValue(int id, string desc)
			: base(id, desc)
		{
		}
	}
}
 // RoadwayClassificationLookup.cs

namespace VELVATEC.Roadsoft.Interchange
{
	/// <summary>
	/// Represents the <see cref="Lookup{RoadwayClassificationLookupValue}"/> for [RoadwayClassification].
	/// </summary>
	public class RoadwayClassificationLookup : Lookup<RoadwayClassificationLookupValue>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RoadwayClassificationLookup"/> class.
		/// </summary>
		public RoadwayClassificationLookup()
			: base("SELECT code, description FROM zlkINTCHG_RoadwayClass ORDER BY description", CoreUtils.GlobalUserInfo.ConnectionInfo)
		{
		}
	}
}
 // RoadwayClassificationLookupListBoxEditor.cs

namespace VELVATEC.Roadsoft.Interchange
{
	/// <summary>
	/// Provides a ListBox editor for RoadwayClassificationLookup lookup.
	/// </summary>
	public class RoadwayClassificationLookupListBoxEditor : ListBoxEditor
	{
		/// <summary>
		/// Shared by every instance of this editor, so one flag set anywhere marks the list as
		/// stale for all of them.
		/// </summary>
		private static bool _ItemsUpdated = false;
		/// <summary>
		/// Indicates if the ListBox items need to be changed from RoadwayClassificationLookup.
		/// </summary>
		public static bool ItemsUpdated
		{
			get { return _ItemsUpdated; }
			set
			{
				if (_ItemsUpdated != value)
					_ItemsUpdated = value;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RoadwayClassificationLookupListBoxEditor"/> class.
		/// </summary>
		public RoadwayClassificationLookupListBoxEditor()
			: base()
		{
			// The list is filled once, when the editor is built; after that it is rebuilt only
			// when ItemsUpdated has been set.
			SetupListBoxItems();
		}
	
		private void SetupListBoxItems()
		{
			// Reloads the lookup from the database only when flagged, so opening the drop-down
			// does not query the table each time.
			if (_ItemsUpdated)
				Lookups.RoadwayClassificationLookup.Refresh();
	
			// The drop-down shows at most ten rows and scrolls past that. With 25 codes and a
			// 13-pixel font the height is 10 * 13 = 130; with 3 codes it is 3 * 13 = 39; an empty
			// table gives a height of 0.
			int lookupCount = Math.Min(10, Lookups.RoadwayClassificationLookup.Count);
			// The font is applied before Font.Height is read below, so the height matches the font
			// actually drawn.
			ListBoxControl.SetFontForAllControls();
			ListBoxControl.Size = new Size(0, ListBoxControl.Font.Height * lookupCount);
			// Cleared first so a rebuild after a refresh does not append a second copy of every
			// code.
			ListBoxControl.Items.Clear();
			// The items come from the lookup in its own order (sorted by description), so a lookup
			// index is also a list index.
			ListBoxControl.Items.AddRange(Lookups.RoadwayClassificationLookup.ToArray());
			ListBoxControl.DisplayMember = "Description";
			ListBoxControl.ValueMember = "ID";
			// Cleared only after the items are reloaded, so a failure above leaves the flag set
			// and the next edit tries again.
			_ItemsUpdated = false;
		}
	
		/// <summary>
		/// Edit value.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="provider">The provider.</param>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// Without the editor service there is nothing to drop down, so the value is handed
			// back unchanged.
			Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (Service == null)
				return value;
	
			// A null value skips the refresh, and the list opens with nothing selected.
			if (value != null)
			{
				// The refresh must come before IndexOf, or the index would come from the reloaded
				// lookup while the list still holds the old items.
				if (ItemsUpdated)
					SetupListBoxItems();
	
				// Set around the assignment so the base editor can tell this selection came from
				// code, not from the user.
				IgnoredSelectedIndexChanged = true;
				// The cast throws if value is not a RoadwayClassificationLookupValue. When the
				// value is not found, IndexOf gives -1, which leaves nothing selected.
				ListBoxControl.SelectedIndex = Lookups.RoadwayClassificationLookup.IndexOf((RoadwayClassificationLookupValue)value);
				IgnoredSelectedIndexChanged = false;
			}
			else
			{
				IgnoredSelectedIndexChanged = true;
				ListBoxControl.SelectedIndex = -1;
				IgnoredSelectedIndexChanged = false;
			}
	
			// Blocks until the drop-down closes.
			Service.DropDownControl(ListBoxControl);
	
			// When nothing is selected, the original value is kept, so closing the drop-down
			// without picking changes nothing.
			if (ListBoxControl.SelectedItem != null)
			{
				RoadwayClassificationLookupValue val = ListBoxControl.SelectedItem as RoadwayClassificationLookupValue;
				if (val != null)
					return val;
			}
	
			return value;
		}
	}
}
 // ShoulderTypeLookup.cs

namespace VELVATEC.Roadsoft.Interchange
{
	/// <summary>
	/// Represents a lookup value for [ShoulderType].
	/// </summary>
	public class ShoulderTypeLookupValue : LookupValue
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ShoulderTypeLookupValue"/> class.
		/// </summary>
		public ShoulderTypeLookupValue()
		{
		}
	
		/// <summary>
		/// Initializes a new instance of the <see cref="ShoulderTypeLookupValue"/> class.
		/// </summary>
		/// <param name="id">The <see cref="Lookup{T}"/> ID of the <see cref="ShoulderTypeLookupValue"/> object.</param>
		/// <param name="desc">The description of the <see cref="ShoulderTypeLookupValue"/> object.</param>
		public ShoulderTypeLookupValue(int id, string desc)
			: base(id, desc)
		{
		}
	}
}
 // ShoulderTypeLookup.cs

namespace VELVATEC.Roadsoft.Interchange
{
	/// <summary>
	/// Represents the <see cref="Lookup{ShoulderTypeLookupValue}"/> for [ShoulderType].
	/// </summary>
	public class ShoulderTypeLookup : Lookup<ShoulderTypeLookupValue>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ShoulderTypeLookup"/> class.
		/// </summary>
		public ShoulderTypeLookup()
			: base("SELECT code, description FROM zlkINTCHG_ShoulderType ORDER BY description", CoreUtils.GlobalUserInfo.ConnectionInfo)
		{
		}
	}
}
 // ShoulderTypeLookupListBoxEditor.cs

namespace VELVATEC.Roadsoft.Interchange
{
	/// <summary>
	/// Provides a ListBox editor for ShoulderTypeLookup lookup.
	/// </summary>
	public class ShoulderTypeLookupListBoxEditor : ListBoxEditor
	{
		/// <summary>
		/// Shared by every instance of this editor; setting it from anywhere marks the list as
		/// stale for all of them.
		/// </summary>
		private static bool _ItemsUpdated = false;
		/// <summary>
		/// Indicates if the ListBox items need to be changed from ShoulderTypeLookup.
		/// </summary>
		public static bool ItemsUpdated
		{
			get { return _ItemsUpdated; }
			set
			{
				if (_ItemsUpdated != value)
					_ItemsUpdated = value;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ShoulderTypeLookupListBoxEditor"/> class.
		/// </summary>
		public ShoulderTypeLookupListBoxEditor()
			: base()
		{
			// Filled once when built; rebuilt later only when ItemsUpdated is set.
			SetupListBoxItems();
		}
	
		private void SetupListBoxItems()
		{
			// Queries the database again only when flagged.
			if (_ItemsUpdated)
				Lookups.ShoulderTypeLookup.Refresh();
	
			// At most ten rows are shown. With 25 codes and a 13-pixel font the height is 130; an
			// empty table gives 0.
			int lookupCount = Math.Min(10, Lookups.ShoulderTypeLookup.Count);
			// Must precede the Font.Height read below.
			ListBoxControl.SetFontForAllControls();
			ListBoxControl.Size = new Size(0, ListBoxControl.Font.Height * lookupCount);
			// Prevents duplicate codes on a rebuild.
			ListBoxControl.Items.Clear();
			ListBoxControl.Items.AddRange(Lookups.ShoulderTypeLookup.ToArray());
			ListBoxControl.DisplayMember = "Description";
			ListBoxControl.ValueMember = "ID";
			// Reset only after a successful reload.
			_ItemsUpdated = false;
		}
	
		/// <summary>
		/// Edit value.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="provider">The provider.</param>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// No editor service means no drop-down; the value is returned unchanged.
			Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (Service == null)
				return value;
	
			if (value != null)
			{
				// Refresh before IndexOf so the lookup index and the list index refer to the same
				// items.
				if (ItemsUpdated)
					SetupListBoxItems();
	
				// Flags the next selection as coming from code, not from the user.
				IgnoredSelectedIndexChanged = true;
				// Throws if value is another type. A code that is not found gives -1, which leaves
				// nothing selected.
				ListBoxControl.SelectedIndex = Lookups.ShoulderTypeLookup.IndexOf((ShoulderTypeLookupValue)value);
				IgnoredSelectedIndexChanged = false;
			}
			else
			{
				IgnoredSelectedIndexChanged = true;
				ListBoxControl.SelectedIndex = -1;
				IgnoredSelectedIndexChanged = false;
			}
	
			Service.DropDownControl(ListBoxControl);
	
			// With no selection, the original value is returned.
			if (ListBoxControl.SelectedItem != null)
			{
				ShoulderTypeLookupValue val = ListBoxControl.SelectedItem as ShoulderTypeLookupValue;
				if (val != null)
					return val;
			}
	
			return value;
		}
	}
}
 // TerminalTrafficTypeLookup.cs

namespace VELVATEC.Roadsoft.Interchange
{
	/// <summary>
	/// Represents a lookup value for [TerminalTrafficType].
	/// </summary>
	public class TerminalTrafficTypeLookupValue : LookupValue
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="TerminalTrafficTypeLookupValue"/> class.
		/// </summary>
		public TerminalTrafficTypeLookupValue()
		{
		}
	
		/// <summary>
		/// Initializes a new instance of the <see cref="TerminalTrafficTypeLookupValue"/> class.
		/// </summary>
		/// <param name="id">The <see cref="Lookup{T}"/> ID of the <see cref="TerminalTrafficTypeLookupValue"/> object.</param>
		/// <param name="desc">The description of the <see cref="TerminalTrafficTypeLookupValue"/> object.</param>
		public TerminalTrafficTypeLookupValue(int id, string desc)
			: base(id, desc)
		{
		}
	}
}
 // TerminalTrafficTypeLookup.cs

namespace VELVATEC.Roadsoft.Interchange
{
	/// <summary>
	/// Represents the <see cref="Lookup{TerminalTrafficTypeLookupValue}"/> for [TerminalTrafficType].
	/// </summary>
	public class TerminalTrafficTypeLookup : Lookup<TerminalTrafficTypeLookupValue>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="TerminalTrafficTypeLookup"/> class.
		/// </summary>
		public TerminalTrafficTypeLookup()
			: base("SELECT code, description FROM zlkINTCHG_TerminalTrafficType ORDER BY description", CoreUtils.GlobalUserInfo.ConnectionInfo)
		{
		}
	}
}
 // TerminalTrafficTypeLookupListBoxEditor.cs

namespace VELVATEC.Roadsoft.Interchange
{
	/// <summary>
	/// Provides a ListBox editor for TerminalTrafficTypeLookup lookup.
	/// </summary>
	public class TerminalTrafficTypeLookupListBoxEditor : ListBoxEditor
	{
		/// <summary>
		/// Shared by all instances of this editor.
		/// </summary>
		private static bool _ItemsUpdated = false;
		/// <summary>
		/// Indicates if the ListBox items need to be changed from TerminalTrafficTypeLookup.
		/// </summary>
		public static bool ItemsUpdated
		{
			get { return _ItemsUpdated; }
			set
			{
				if (_ItemsUpdated != value)
					_ItemsUpdated = value;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TerminalTrafficTypeLookupListBoxEditor"/> class.
		/// </summary>
		public TerminalTrafficTypeLookupListBoxEditor()
			: base()
		{
			// Filled once at construction.
			SetupListBoxItems();
		}
	
		private void SetupListBoxItems()
		{
			// Reloads from the database only when flagged.
			if (_ItemsUpdated)
				Lookups.TerminalTrafficTypeLookup.Refresh();
	
			// At most ten rows; for example 4 codes with a 15-pixel font gives a height of 60.
			int lookupCount = Math.Min(10, Lookups.TerminalTrafficTypeLookup.Count);
			// Applied before Font.Height is read.
			ListBoxControl.SetFontForAllControls();
			ListBoxControl.Size = new Size(0, ListBoxControl.Font.Height * lookupCount);
			// Avoids duplicate items on a rebuild.
			ListBoxControl.Items.Clear();
			ListBoxControl.Items.AddRange(Lookups.TerminalTrafficTypeLookup.ToArray());
			ListBoxControl.DisplayMember = "Description";
			ListBoxControl.ValueMember = "ID";
			// Reset after the reload.
			_ItemsUpdated = false;
		}
	
		/// <summary>
		/// Edit value.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="provider">The provider.</param>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// Without the service, the value is returned unchanged.
			Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (Service == null)
				return value;
	
			if (value != null)
			{
				// Refresh before IndexOf to keep the lookup and list indexes aligned.
				if (ItemsUpdated)
					SetupListBoxItems();
	
				// Marks the following selection as programmatic.
				IgnoredSelectedIndexChanged = true;
				// A code that is not found gives -1, which leaves nothing selected; any other
				// value type makes the cast throw.
				ListBoxControl.SelectedIndex = Lookups.TerminalTrafficTypeLookup.IndexOf((TerminalTrafficTypeLookupValue)value);
				IgnoredSelectedIndexChanged = false;
			}
			else
			{
				IgnoredSelectedIndexChanged = true;
				ListBoxControl.SelectedIndex = -1;
				IgnoredSelectedIndexChanged = false;
			}
	
			Service.DropDownControl(ListBoxControl);
	
			// With no selection, the original value is kept.
			if (ListBoxControl.SelectedItem != null)
			{
				TerminalTrafficTypeLookupValue val = ListBoxControl.SelectedItem as TerminalTrafficTypeLookupValue;
				if (val != null)
					return val;
			}
	
			return value;
		}
	}
}
 // RoadsideDevelopmentLookup.cs

namespace VELVATEC.Roadsoft.Interchange
{
	/// <summary>
	/// Represents a lookup value for [RoadsideDevelopment].
	/// </summary>
	public class RoadsideDevelopmentLookupValue : LookupValue
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RoadsideDevelopmentLookupValue"/> class.
		/// </summary>
		public RoadsideDevelopmentLookupValue()
		{
		}
	
		/// <summary>
		/// Initializes a new instance of the <see cref="RoadsideDevelopmentLookupValue"/> class.
		/// </summary>
		/// <param name="id">The <see cref="Lookup{T}"/> ID of the <see cref="RoadsideDevelopmentLookupValue"/> object.</param>
		/// <param name="desc">The description of the <see cref="RoadsideDevelopmentLookupValue"/> object.</param>
		public RoadsideDevelopmentLookupValue(int id, string desc)
			: base(id, desc)
		{
		}
	}
}
 // RoadsideDevelopmentLookup.cs

namespace VELVATEC.Roadsoft.Interchange
{
	/// <summary>
	/// Represents the <see cref="Lookup{RoadsideDevelopmentLookupValue}"/> for [RoadsideDevelopment].
	/// </summary>
	public class RoadsideDevelopmentLookup : Lookup<RoadsideDevelopmentLookupValue>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RoadsideDevelopmentLookup"/> class.
		/// </summary>
		public RoadsideDevelopmentLookup()
			: base("SELECT code, description FROM zlkINTCHG_RoadsideDevelopment ORDER BY description", CoreUtils.GlobalUserInfo.ConnectionInfo)
		{
		}
	}
}
 // RoadsideDevelopmentLookupListBoxEditor.cs

namespace VELVATEC.Roadsoft.Interchange
{
	/// <summary>
	/// Provides a ListBox editor for RoadsideDevelopmentLookup lookup.
	/// </summary>
	public class RoadsideDevelopmentLookupListBoxEditor : ListBoxEditor
	{
		/// <summary>
		/// Shared by all instances of this editor.
		/// </summary>
		private static bool _ItemsUpdated = false;
		/// <summary>
		/// Indicates if the ListBox items need to be changed from RoadsideDevelopmentLookup.
		/// </summary>
		public static bool ItemsUpdated
		{
			get { return _ItemsUpdated; }
			set
			{
				if (_ItemsUpdated != value)
					_ItemsUpdated = value;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RoadsideDevelopmentLookupListBoxEditor"/> class.
		/// </summary>
		public RoadsideDevelopmentLookupListBoxEditor()
			: base()
		{
			// Filled once at construction.
			SetupListBoxItems();
		}
	
		private void SetupListBoxItems()
		{
			// Reloads from the database only when flagged.
			if (_ItemsUpdated)
				Lookups.RoadsideDevelopmentLookup.Refresh();
	
			// At most ten rows are shown; an empty table gives a height of 0.
			int lookupCount = Math.Min(10, Lookups.RoadsideDevelopmentLookup.Count);
			// Applied before Font.Height is read.
			ListBoxControl.SetFontForAllControls();
			ListBoxControl.Size = new Size(0, ListBoxControl.Font.Height * lookupCount);
			// Avoids duplicates on a rebuild.
			ListBoxControl.Items.Clear();
			ListBoxControl.Items.AddRange(Lookups.RoadsideDevelopmentLookup.ToArray());
			ListBoxControl.DisplayMember = "Description";
			ListBoxControl.ValueMember = "ID";
			// Reset after the reload.
			_ItemsUpdated = false;
		}
	
		/// <summary>
		/// Edit value.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="provider">The provider.</param>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// Without the service, the value is returned unchanged.
			Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (Service == null)
				return value;
	
			if (value != null)
			{
				// Refresh before IndexOf to keep the indexes aligned.
				if (ItemsUpdated)
					SetupListBoxItems();
	
				// Marks the following selection as programmatic.
				IgnoredSelectedIndexChanged = true;
				// A code that is not found gives -1, which leaves nothing selected; the cast
				// throws for another type.
				ListBoxControl.SelectedIndex = Lookups.RoadsideDevelopmentLookup.IndexOf((RoadsideDevelopmentLookupValue)value);
				IgnoredSelectedIndexChanged = false;
			}
			else
			{
				IgnoredSelectedIndexChanged = true;
				ListBoxControl.SelectedIndex = -1;
				IgnoredSelectedIndexChanged = false;
			}
	
			Service.DropDownControl(ListBoxControl);
	
			// With no selection, the original value is kept.
			if (ListBoxControl.SelectedItem != null)
			{
				RoadsideDevelopmentLookupValue val = ListBoxControl.SelectedItem as RoadsideDevelopmentLookupValue;
				if (val != null)
					return val;
			}
	
			return value;
		}
	}
}
 // RampTerminalLaneageTypeLookup.cs

namespace VELVATEC.Roadsoft.Interchange
{
	/// <summary>
	/// Represents a lookup value for [RampTerminalLaneageType].
	/// </summary>
	public class RampTerminalLaneageTypeLookupValue : LookupValue
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RampTerminalLaneageTypeLookupValue"/> class.
		/// </summary>
		public RampTerminalLaneageTypeLookupValue()
		{
		}
	
		/// <summary>
		/// Initializes a new instance of the <see cref="RampTerminalLaneageTypeLookupValue"/> class.
		/// </summary>
		/// <param name="id">The <see cref="Lookup{T}"/> ID of the <see cref="RampTerminalLaneageTypeLookupValue"/> object.</param>
		/// <param name="desc">The description of the <see cref="RampTerminalLaneageTypeLookupValue"/> object.</param>
		public RampTerminalLaneageTypeLookupValue(int id, string desc)
			: base(id, desc)
		{
		}
	}
}
 // RampTerminalLaneageTypeLookup.cs

namespace VELVATEC.Roadsoft.Interchange
{
	/// <summary>
	/// Represents the <see cref="Lookup{RampTerminalLaneageTypeLookupValue}"/> for [RampTerminalLaneageType].
	/// </summary>
	public class RampTerminalLaneageTypeLookup : Lookup<RampTerminalLaneageTypeLookupValue>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RampTerminalLaneageTypeLookup"/> class.
		/// </summary>
		public RampTerminalLaneageTypeLookup()
			: base("SELECT code, description FROM zlkINTCHG_RampTerminalLaneageType ORDER BY description", CoreUtils.GlobalUserInfo.ConnectionInfo)
		{
		}
	}
}
 // RampTerminalLaneageTypeLookupListBoxEditor.cs

namespace VELVATEC.Roadsoft.Interchange
{
	/// <summary>
	/// Provides a ListBox editor for RampTerminalLaneageTypeLookup lookup.
	/// </summary>
	public class RampTerminalLaneageTypeLookupListBoxEditor : ListBoxEditor
	{
		/// <summary>
		/// Shared by all instances of this editor.
		/// </summary>
		private static bool _ItemsUpdated = false;
		/// <summary>
		/// Indicates if the ListBox items need to be changed from RampTerminalLaneageTypeLookup.
		/// </summary>
		public static bool ItemsUpdated
		{
			get { return _ItemsUpdated; }
			set
			{
				if (_ItemsUpdated != value)
					_ItemsUpdated = value;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RampTerminalLaneageTypeLookupListBoxEditor"/> class.
		/// </summary>
		public RampTerminalLaneageTypeLookupListBoxEditor()
			: base()
		{
			// Filled once at construction.
			SetupListBoxItems();
		}
	
		private void SetupListBoxItems()
		{
			// Reloads from the database only when flagged.
			if (_ItemsUpdated)
				Lookups.RampTerminalLaneageTypeLookup.Refresh();
	
			// At most ten rows; 12 codes with a 13-pixel font still gives a height of 130.
			int lookupCount = Math.Min(10, Lookups.RampTerminalLaneageTypeLookup.Count);
			// Applied before Font.Height is read.
			ListBoxControl.SetFontForAllControls();
			ListBoxControl.Size = new Size(0, ListBoxControl.Font.Height * lookupCount);
			// Avoids duplicates on a rebuild.
			ListBoxControl.Items.Clear();
			ListBoxControl.Items.AddRange(Lookups.RampTerminalLaneageTypeLookup.ToArray());
			ListBoxControl.DisplayMember = "Description";
			ListBoxControl.ValueMember = "ID";
			// Reset after the reload.
			_ItemsUpdated = false;
		}
	
		/// <summary>
		/// Edit value.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="provider">The provider.</param>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// Without the service, the value is returned unchanged.
			Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (Service == null)
				return value;
	
			if (value != null)
			{
				// Refresh before IndexOf to keep the indexes aligned.
				if (ItemsUpdated)
					SetupListBoxItems();
	
				// Marks the following selection as programmatic.
				IgnoredSelectedIndexChanged = true;
				// A code that is not found gives -1, which leaves nothing selected; the cast
				// throws for another type.
				ListBoxControl.SelectedIndex = Lookups.RampTerminalLaneageTypeLookup.IndexOf((RampTerminalLaneageTypeLookupValue)value);
				IgnoredSelectedIndexChanged = false;
			}
			else
			{
				IgnoredSelectedIndexChanged = true;
				ListBoxControl.SelectedIndex = -1;
				IgnoredSelectedIndexChanged = false;
			}
	
			Service.DropDownControl(ListBoxControl);
	
			// With no selection, the original value is kept.
			if (ListBoxControl.SelectedItem != null)
			{
				RampTerminalLaneageTypeLookupValue val = ListBoxControl.SelectedItem as RampTerminalLaneageTypeLookupValue;
				if (val != null)
					return val;
			}
	
			return value;
		}
	}
}
 // RampTypeSALookup.cs

namespace VELVATEC.Roadsoft.Interchange
{
	/// <summary>
	/// Represents a lookup value for [RampTypeSA].
	/// </summary>
	public class RampTypeSALookupValue : LookupValue
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RampTypeSALookupValue"/> class.
		/// </summary>
		public RampTypeSALookupValue()
		{
		}
	
		/// <summary>
		/// Initializes a new instance of the <see cref="RampTypeSALookupValue"/> class.
		/// </summary>
		/// <param name="id">The <see cref="Lookup{T}"/> ID of the <see cref="RampTypeSALookupValue"/> object.</param>
		/// <param name="desc">The description of the <see cref="RampTypeSALookupValue"/> object.</param>
		public RampTypeSALookupValue(int id, string desc)
			: base(id, desc)
		{
		}
	}
}
 // RampTypeSALookup.cs

namespace VELVATEC.Roadsoft.Interchange
{
	/// <summary>
	/// Represents the <see cref="Lookup{RampTypeSALookupValue}"/> for [RampTypeSA].
	/// </summary>
	public class RampTypeSALookup : Lookup<RampTypeSALookupValue>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RampTypeSALookup"/> class.
		/// </summary>
		public RampTypeSALookup()
			: base("SELECT code, description FROM zlkINTCHG_RampTypeSA ORDER BY description", CoreUtils.GlobalUserInfo.ConnectionInfo)
		{
		}
	}
}
 // RampTypeSALookupListBoxEditor.cs

namespace VELVATEC.Roadsoft.Interchange
{
	/// <summary>
	/// Provides a ListBox editor for RampTypeSALookup lookup.
	/// </summary>
	public class RampTypeSALookupListBoxEditor : ListBoxEditor
	{
		/// <summary>
		/// Shared by all instances of this editor.
		/// </summary>
		private static bool _ItemsUpdated = false;
		/// <summary>
		/// Indicates if the ListBox items need to be changed from RampTypeSALookup.
		/// </summary>
		public static bool ItemsUpdated
		{
			get { return _ItemsUpdated; }
			set
			{
				if (_ItemsUpdated != value)
					_ItemsUpdated = value;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RampTypeSALookupListBoxEditor"/> class.
		/// </summary>
		public RampTypeSALookupListBoxEditor()
			: base()
		{
			// Filled once at construction.
			SetupListBoxItems();
		}
	
		private void SetupListBoxItems()
		{
			// Reloads from the database only when flagged.
			if (_ItemsUpdated)
				Lookups.RampTypeSALookup.Refresh();
	
			// At most ten rows are shown.
			int lookupCount = Math.Min(10, Lookups.RampTypeSALookup.Count);
			// Applied before Font.Height is read.
			ListBoxControl.SetFontForAllControls();
			ListBoxControl.Size = new Size(0, ListBoxControl.Font.Height * lookupCount);
			// Avoids duplicates on a rebuild.
			ListBoxControl.Items.Clear();
			ListBoxControl.Items.AddRange(Lookups.RampTypeSALookup.ToArray());
			ListBoxControl.DisplayMember = "Description";
			ListBoxControl.ValueMember = "ID";
			// Reset after the reload.
			_ItemsUpdated = false;
		}
	
		/// <summary>
		/// Edit value.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="provider">The provider.</param>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// Without the service, the value is returned unchanged.
			Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (Service == null)
				return value;
	
			if (value != null)
			{
				// Refresh before IndexOf to keep the indexes aligned.
				if (ItemsUpdated)
					SetupListBoxItems();
	
				// Marks the following selection as programmatic.
				IgnoredSelectedIndexChanged = true;
				// A code that is not found gives -1, which leaves nothing selected; the cast
				// throws for another type.
				ListBoxControl.SelectedIndex = Lookups.RampTypeSALookup.IndexOf((RampTypeSALookupValue)value);
				IgnoredSelectedIndexChanged = false;
			}
			else
			{
				IgnoredSelectedIndexChanged = true;
				ListBoxControl.SelectedIndex = -1;
				IgnoredSelectedIndexChanged = false;
			}
	
			Service.DropDownControl(ListBoxControl);
	
			// With no selection, the original value is kept.
			if (ListBoxControl.SelectedItem != null)
			{
				RampTypeSALookupValue val = ListBoxControl.SelectedItem as RampTypeSALookupValue;
				if (val != null)
					return val;
			}
	
			return value;
		}
	}
}
 // RampTypeLookup.cs

namespace VELVATEC.Roadsoft.Interchange
{
	/// <summary>
	/// Represents a lookup value for [RampType].
	/// </summary>
	public class RampTypeLookupValue : LookupValue
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RampTypeLookupValue"/> class.
		/// </summary>
		public RampTypeLookupValue()
		{
		}
	
		/// <summary>
		/// Initializes a new instance of the <see cref="RampTypeLookupValue"/> class.
		/// </summary>
		/// <param name="id">The <see cref="Lookup{T}"/> ID of the <see cref="RampTypeLookupValue"/> object.</param>
		/// <param name="desc">The description of the <see cref="RampTypeLookupValue"/> object.</param>
		public RampTypeLookupValue(int id, string desc)
			: base(id, desc)
		{
		}
	}
}
 // RampTypeLookup.cs

namespace VELVATEC.Roadsoft.Interchange
{
	/// <summary>
	/// Represents the <see cref="Lookup{RampTypeLookupValue}"/> for [RampType].
	/// </summary>
	public class RampTypeLookup : Lookup<RampTypeLookupValue>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RampTypeLookup"/> class.
		/// </summary>
		public RampTypeLookup()
			: base("SELECT code, description FROM zlkINTCHG_RampType ORDER BY description", CoreUtils.GlobalUserInfo.ConnectionInfo)
		{
		}
	}
}
 // RampTypeLookupListBoxEditor.cs

namespace VELVATEC.Roadsoft.Interchange
{
	/// <summary>
	/// Provides a ListBox editor for RampTypeLookup lookup.
	/// </summary>
	public class RampTypeLookupListBoxEditor : ListBoxEditor
	{
		/// <summary>
		/// Shared by all instances of this editor.
		/// </summary>
		private static bool _ItemsUpdated = false;
		/// <summary>
		/// Indicates if the ListBox items need to be changed from RampTypeLookup.
		/// </summary>
		public static bool ItemsUpdated
		{
			get { return _ItemsUpdated; }
			set
			{
				if (_ItemsUpdated != value)
					_ItemsUpdated = value;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RampTypeLookupListBoxEditor"/> class.
		/// </summary>
		public RampTypeLookupListBoxEditor()
			: base()
		{
			// Filled once at construction.
			SetupListBoxItems();
		}
	
		private void SetupListBoxItems()
		{
			// Reloads from the database only when flagged.
			if (_ItemsUpdated)
				Lookups.RampTypeLookup.Refresh();
	
			// At most ten rows are shown.
			int lookupCount = Math.Min(10, Lookups.RampTypeLookup.Count);
			// Applied before Font.Height is read.
			ListBoxControl.SetFontForAllControls();
			ListBoxControl.Size = new Size(0, ListBoxControl.Font.Height * lookupCount);
			// Avoids duplicates on a rebuild.
			ListBoxControl.Items.Clear();
			ListBoxControl.Items.AddRange(Lookups.RampTypeLookup.ToArray());
			ListBoxControl.DisplayMember = "Description";
			ListBoxControl.ValueMember = "ID";
			// Reset after the reload.
			_ItemsUpdated = false;
		}
	
		/// <summary>
		/// Edit value.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="provider">The provider.</param>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// Without the service, the value is returned unchanged.
			Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (Service == null)
				return value;
	
			if (value != null)
			{
				// Refresh before IndexOf to keep the indexes aligned.
				if (ItemsUpdated)
					SetupListBoxItems();
	
				// Marks the following selection as programmatic.
				IgnoredSelectedIndexChanged = true;
				// A code that is not found gives -1, which leaves nothing selected; the cast
				// throws for another type.
				ListBoxControl.SelectedIndex = Lookups.RampTypeLookup.IndexOf((RampTypeLookupValue)value);
				IgnoredSelectedIndexChanged = false;
			}
			else
			{
				IgnoredSelectedIndexChanged = true;
				ListBoxControl.SelectedIndex = -1;
				IgnoredSelectedIndexChanged = false;
			}
	
			Service.DropDownControl(ListBoxControl);
	
			// With no selection, the original value is kept.
			if (ListBoxControl.SelectedItem != null)
			{
				RampTypeLookupValue val = ListBoxControl.SelectedItem as RampTypeLookupValue;
				if (val != null)
					return val;
			}
	
			return value;
		}
	}
}
 // RampPassageTypeLookup.cs

namespace VELVATEC.Roadsoft.Interchange
{
	/// <summary>
	/// Represents a lookup value for [RampPassageType].
	/// </summary>
	public class RampPassageTypeLookupValue : LookupValue
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RampPassageTypeLookupValue"/> class.
		/// </summary>
		public RampPassageTypeLookupValue()
		{
		}
	
		/// <summary>
		/// Initializes a new instance of the <see cref="RampPassageTypeLookupValue"/> class.
		/// </summary>
		/// <param name="id">The <see cref="Lookup{T}"/> ID of the <see cref="RampPassageTypeLookupValue"/> object.</param>
		/// <param name="desc">The description of the <see cref="RampPassageTypeLookupValue"/> object.</param>
		public RampPassageTypeLookupValue(int id, string desc)
			: base(id, desc)
		{
		}
	}
}
 // RampPassageTypeLookup.cs

namespace VELVATEC.Roadsoft.Interchange
{
	/// <summary>
	/// Represents the <see cref="Lookup{RampPassageTypeLookupValue}"/> for [RampPassageType].
	/// </summary>
	public class RampPassageTypeLookup : Lookup<RampPassageTypeLookupValue>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RampPassageTypeLookup"/> class.
		/// </summary>
		public RampPassageTypeLookup()
			: base("SELECT code, description FROM zlkINTCHG_RampPassageType ORDER BY description", CoreUtils.GlobalUserInfo.ConnectionInfo)
		{
		}
	}
}
 // RampPassageTypeLookupListBoxEditor.cs

namespace VELVATEC.Roadsoft.Interchange
{
	/// <summary>
	/// Provides a ListBox editor for RampPassageTypeLookup lookup.
	/// </summary>
	public class RampPassageTypeLookupListBoxEditor : ListBoxEditor
	{
		/// <summary>
		/// Shared by all instances of this editor.
		/// </summary>
		private static bool _ItemsUpdated = false;
		/// <summary>
		/// Indicates if the ListBox items need to be changed from RampPassageTypeLookup.
		/// </summary>
		public static bool ItemsUpdated
		{
			get { return _ItemsUpdated; }
			set
			{
				if (_ItemsUpdated != value)
					_ItemsUpdated = value;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RampPassageTypeLookupListBoxEditor"/> class.
		/// </summary>
		public RampPassageTypeLookupListBoxEditor()
			: base()
		{
			// Filled once at construction.
			SetupListBoxItems();
		}
	
		private void SetupListBoxItems()
		{
			// Reloads from the database only when flagged.
			if (_ItemsUpdated)
				Lookups.RampPassageTypeLookup.Refresh();
	
			// At most ten rows are shown; the height uses the list box's current font.
			int lookupCount = Math.Min(10, Lookups.RampPassageTypeLookup.Count);
			ListBoxControl.Size = new Size(0, ListBoxControl.Font.Height * lookupCount);
			// Avoids duplicates on a rebuild.
			ListBoxControl.Items.Clear();
			ListBoxControl.Items.AddRange(Lookups.RampPassageTypeLookup.ToArray());
			ListBoxControl.DisplayMember = "Description";
			ListBoxControl.ValueMember = "ID";
			// Reset after the reload.
			_ItemsUpdated = false;
		}
	
		/// <summary>
		/// Edit value.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="provider">The provider.</param>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// Without the service, the value is returned unchanged.
			Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (Service == null)
				return value;
	
			if (value != null)
			{
				// Refresh before IndexOf to keep the indexes aligned.
				if (ItemsUpdated)
					SetupListBoxItems();
	
				// Marks the following selection as programmatic.
				IgnoredSelectedIndexChanged = true;
				// A code that is not found gives -1, which leaves nothing selected; the cast
				// throws for another type.
				ListBoxControl.SelectedIndex = Lookups.RampPassageTypeLookup.IndexOf((RampPassageTypeLookupValue)value);
				IgnoredSelectedIndexChanged = false;
			}
			else
			{
				IgnoredSelectedIndexChanged = true;
				ListBoxControl.SelectedIndex = -1;
				IgnoredSelectedIndexChanged = false;
			}
	
			Service.DropDownControl(ListBoxControl);
	
			// With no selection, the original value is kept.
			if (ListBoxControl.SelectedItem != null)
			{
				RampPassageTypeLookupValue val = ListBoxControl.SelectedItem as RampPassageTypeLookupValue;
				if (val != null)
					return val;
			}
	
			return value;
		}
	}
}
 // LightingLookup.cs

namespace VELVATEC.Roadsoft.Interchange
{
	/// <summary>
	/// Represents a lookup value for [Lighting].
	/// </summary>
	public class LightingLookupValue : LookupValue
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="LightingLookupValue"/> class.
		/// </summary>
		public LightingLookupValue()
		{
		}
	
		/// <summary>
		/// Initializes a new instance of the <see cref="LightingLookupValue"/> class.
		/// </summary>
		/// <param name="id">The <see cref="Lookup{T}"/> ID of the <see cref="LightingLookupValue"/> object.</param>
		/// <param name="desc">The description of the <see cref="LightingLookupValue"/> object.</param>
		public LightingLookupValue(int id, string desc)
			: base(id, desc)
		{
		}
	}
}
 // LightingLookup.cs

namespace VELVATEC.Roadsoft.Interchange
{
	/// <summary>
	/// Represents the <see cref="Lookup{LightingLookupValue}"/> for [Lighting].
	/// </summary>
	public class LightingLookup : Lookup<LightingLookupValue>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="LightingLookup"/> class.
		/// </summary>
		public LightingLookup()
			: base("SELECT code, description FROM zlkINTCHG_Lighting ORDER BY description", CoreUtils.GlobalUserInfo.ConnectionInfo)
		{
		}
	}
}
 // LightingLookupListBoxEditor.cs

namespace VELVATEC.Roadsoft.Interchange
{
	/// <summary>
	/// Provides a ListBox editor for LightingLookup lookup.
	/// </summary>
	public class LightingLookupListBoxEditor : ListBoxEditor
	{
		/// <summary>
		/// Shared by all instances of this editor.
		/// </summary>
		private static bool _ItemsUpdated = false;
		/// <summary>
		/// Indicates if the ListBox items need to be changed from LightingLookup.
		/// </summary>
		public static bool ItemsUpdated
		{
			get { return _ItemsUpdated; }
			set
			{
				if (_ItemsUpdated != value)
					_ItemsUpdated = value;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LightingLookupListBoxEditor"/> class.
		/// </summary>
		public LightingLookupListBoxEditor()
			: base()
		{
			// Filled once at construction.
			SetupListBoxItems();
		}
	
		private void SetupListBoxItems()
		{
			// Reloads from the database only when flagged.
			if (_ItemsUpdated)
				Lookups.LightingLookup.Refresh();
	
			// At most ten rows are shown.
			int lookupCount = Math.Min(10, Lookups.LightingLookup.Count);
			// Applied before Font.Height is read.
			ListBoxControl.SetFontForAllControls();
			ListBoxControl.Size = new Size(0, ListBoxControl.Font.Height * lookupCount);
			// Avoids duplicates on a rebuild.
			ListBoxControl.Items.Clear();
			ListBoxControl.Items.AddRange(Lookups.LightingLookup.ToArray());
			ListBoxControl.DisplayMember = "Description";
			ListBoxControl.ValueMember = "ID";
			// Reset after the reload.
			_ItemsUpdated = false;
		}
	
		/// <summary>
		/// Edit value.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="provider">The provider.</param>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// Without the service, the value is returned unchanged.
			Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (Service == null)
				return value;
	
			if (value != null)
			{
				// Refresh before IndexOf to keep the indexes aligned.
				if (ItemsUpdated)
					SetupListBoxItems();
	
				// Marks the following selection as programmatic.
				IgnoredSelectedIndexChanged = true;
				// A code that is not found gives -1, which leaves nothing selected; the cast
				// throws for another type.
				ListBoxControl.SelectedIndex = Lookups.LightingLookup.IndexOf((LightingLookupValue)value);
				IgnoredSelectedIndexChanged = false;
			}
			else
			{
				IgnoredSelectedIndexChanged = true;
				ListBoxControl.SelectedIndex = -1;
				IgnoredSelectedIndexChanged = false;
			}
	
			Service.DropDownControl(ListBoxControl);
	
			// With no selection, the original value is kept.
			if (ListBoxControl.SelectedItem != null)
			{
				LightingLookupValue val = ListBoxControl.SelectedItem as LightingLookupValue;
				if (val != null)
					return val;
			}
	
			return value;
		}
	}
}
 // LaneageTypeLookup.cs

namespace VELVATEC.Roadsoft.Interchange
{
	/// <summary>
	/// Represents a lookup value for [LaneageType].
	/// </summary>
	public class LaneageTypeLookupValue : LookupValue
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="LaneageTypeLookupValue"/> class.
		/// </summary>
		public LaneageTypeLookupValue()
		{
		}
	
		/// <summary>
		/// Initializes a new instance of the <see cref="LaneageTypeLookupValue"/> class.
		/// </summary>
		/// <param name="id">The <see cref="Lookup{T}"/> ID of the <see cref="LaneageTypeLookupValue"/> object.</param>
		/// <param name="desc">The description of the <see cref="LaneageTypeLookupValue"/> object.</param>
		public LaneageTypeLookupValue(int id, string desc)
			: base(id, desc)
		{
		}
	}
}
 // LaneageTypeLookup.cs

namespace VELVATEC.Roadsoft.Interchange
{
	/// <summary>
	/// Represents the <see cref="Lookup{LaneageTypeLookupValue}"/> for [LaneageType].
	/// </summary>
	public class LaneageTypeLookup : Lookup<LaneageTypeLookupValue>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="LaneageTypeLookup"/> class.
		/// </summary>
		public LaneageTypeLookup()
			: base("SELECT code, description FROM zlkINTCHG_LaneageType ORDER BY description", CoreUtils.GlobalUserInfo.ConnectionInfo)
		{
		}
	}
}
