using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.WinForms.EntityMirroring;
using DALRINOR.Entity.Storage;
using VisualHint.SmartPropertyGrid;
using Xunit;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;

namespace Tests.EntityView
{
	public class Sign : IDefaultableType
	{
		[View(ViewType.String), Required]
		public string Name { get; set; } = "Stop";

		[View(ViewType.Numeric)]
		public int Height { get; set; }

		[View(ViewType.ListView)]
		public List<string> Photos { get; set; }

		[View(ViewType.String), ExcludeFromDefaults]
		public string Serial { get; set; }

		[View(ViewType.String), System.ComponentModel.ReadOnly(true)]
		public string Code { get; set; }

		public int Saves;
		public int ID { get; set; }
		public bool IsDatabaseStateInitialized => false;
		public void DatabaseStateInitialized() { }
		public IDefaultableType Defaults => this;
		public bool UseDefaults { get; set; }
		public void SaveDefaults() => Saves++;
		public void ApplyDefaultsToModel() { }
	}

	public class DefaultsTests
	{
		/// <summary>
		/// Depth-first search: direct children of type T first, then each child's subtree. Returns
		/// null when nothing matches.
		/// </summary>
		private static T Find<T>(Control parent) where T : Control =>
			parent.Controls.OfType<T>().Concat(parent.Controls.Cast<Control>().Select(Find<T>)).FirstOrDefault(c => c != null);

		/// <summary>
		/// Walks the rows from the first until the display name matches.
		/// </summary>
		private static PropertyEnumerator Row(PropertyGrid grid, string name)
		{
			var row = grid.FirstProperty;
			while (row.Property.DisplayName != name) row.MoveNext();
			return row;
		}

		/// <summary>
		/// OnClick is protected, so it is invoked by reflection to run the control's click
		/// handlers.
		/// </summary>
		private static void Click(Control control) =>
			typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });

		[Fact]
		public void DefaultsWindowListsTheDefaultablePropertiesAndSavesANewDefault()
		{
			var sign = new Sign { UseDefaults = true };
			using (var content = new DefaultValuesDockContent())
			{
				content.Defaultable = sign;
				var grid = Find<PropertyGrid>(content);

				// Of the properties marked View, Photos (list view), Serial (ExcludeFromDefaults)
				// and Code (read-only) are not listed.
				Assert.Equal(new[] { "Name", "Height" }, grid.AllProperties().Where(p => p.Tag is PropertyMetaData).Select(p => p.DisplayName));
				// UseDefaults is true here, and the check box must show it as checked.
				Assert.True(Find<CheckBox>(content).Checked);

				Assert.True(grid.CommitValue(Row(grid, "Height"), 7));
				Assert.Equal(7, sign.Height);
				// The first button found is expected to save. Saves counts the calls to
				// SaveDefaults.
				Click(Find<Button>(content));
				Assert.Equal(1, sign.Saves);
			}
		}

		[Fact]
		public void SaveIsEnabledOnlyWhileTheDefaultsValidate()
		{
			using (var content = new DefaultValuesDockContent())
			{
				content.Defaultable = new Sign();
				var grid = Find<PropertyGrid>(content);
				var save = Find<Button>(content);

				// Name is Required, so an empty name must disable saving until a valid name is
				// entered.
				grid.CommitValue(Row(grid, "Name"), "");
				Assert.False(save.Enabled);
				grid.CommitValue(Row(grid, "Name"), "Yield");
				Assert.True(save.Enabled);
			}
		}

		[Fact]
		public void IncludeManagerIncludesAndExcludesAProperty()
		{
			// A row is enabled when its wrapper's IncludeInCopyPaste is true. Enabling or
			// disabling a row writes back to the wrapper.
			var name = new PropertyDefinitionWrapper(typeof(Sign).GetProperty("Name")) { IncludeInCopyPaste = true };
			var height = new PropertyDefinitionWrapper(typeof(Sign).GetProperty("Height"));
			using (var content = new PropertyIncludeManagerockContent(new[] { name, height }))
			{
				var grid = Find<PropertyGrid>(content);
				Assert.True(Row(grid, "Name").Property.Enabled);
				Assert.False(Row(grid, "Height").Property.Enabled);

				grid.EnableProperty(Row(grid, "Height"), true);
				Assert.True(height.IncludeInCopyPaste);
				grid.EnableProperty(Row(grid, "Name"), false);
				Assert.False(name.IncludeInCopyPaste);

				// "Select All" in the grid's context menu must include every property.
				grid.ContextMenuStrip.Items.Cast<ToolStripItem>().First(i => i.Text == "Select All").PerformClick();
				Assert.True(name.IncludeInCopyPaste && height.IncludeInCopyPaste);
			}
		}
	}
}
