/*
 * A PropertyGrid with a context menu holding a Reset item and a Description item. Each time the
 * menu opens, CheckReset enables Reset only when the selected property can be reset. reset_Click
 * uses the same rules to pick the target object, resets the property between change-service
 * notifications, raises PropertyValueChanged and refreshes the grid. Description shows or hides
 * the help pane.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using C1.Win.BrataRel.Localization;

/// <summary>
/// Context menu property grid.
/// </summary>
internal class ResettablePropertyGrid : PropertyGrid
{
	ToolStripMenuItem _reset;
	ToolStripMenuItem _description;

	/// <summary>
	///  Initializes a new instance of the ResettablePropertyGrid class.
	/// </summary>
	public ResettablePropertyGrid()
	{
		this.ContextMenuStrip = InitContextMenu();
	}

	/// <summary>
	/// Initializes the context menu with reset menu item.
	/// </summary>
	/// <returns></returns>
	private ContextMenuStrip InitContextMenu()
	{
		ContextMenuStrip contextMenuStrip = new ContextMenuStrip();
		ToolStripSeparator tss = new ToolStripSeparator();
		_reset = new ToolStripMenuItem();
		_description = new ToolStripMenuItem();
		contextMenuStrip.Items.AddRange(new ToolStripItem[] { _reset, tss, _description });
		_reset.Text = DesignStrings.Misc.Reset;
		_description.Text = DesignStrings.Misc.Description;
		contextMenuStrip.Opening += new CancelEventHandler(contextMenuStrip_Opening);
		_reset.Click += new EventHandler(reset_Click);
		_description.Click += new EventHandler(Description_Click);
		return contextMenuStrip;
	}

	/// <summary>
	/// Determines wether to enable "Reset" and sets the "HelpVisible" checked menu item state.
	/// </summary>
	void CheckReset()
	{
		bool enabled = false;
		GridItem item = SelectedGridItem;
		if (item != null && item.GridItemType == GridItemType.Property)
		{
			GridItem parent = item.Parent;
			PropertyDescriptor pd = item.PropertyDescriptor;
			// A top-level property applies to the selected object, or to the whole array when
			// several objects are selected. A nested property applies to its parent item's value.
			if (parent.GridItemType == GridItemType.Root || parent.GridItemType == GridItemType.Category)
			{
				object[] selects = SelectedObjects;
				if (selects.Length == 1)
				{
					enabled = pd.CanResetValue(selects[0]);
				}
				else
				{
					enabled = pd.CanResetValue(selects);
				}
			}
			else if (parent.GridItemType == GridItemType.Property)
			{
				enabled = pd.CanResetValue(parent.Value);
			}
		}
		this._reset.Enabled = enabled;
		// The Description check mark follows the current state of the help pane.
		this._description.Checked = HelpVisible;
	}

	void contextMenuStrip_Opening(object sender, CancelEventArgs e)
	{
		CheckReset();
	}

	void reset_Click(object sender, EventArgs e)
	{
		GridItem item = SelectedGridItem;
		if (item != null && item.GridItemType == GridItemType.Property)
		{
			GridItem parent = item.Parent;
			PropertyDescriptor pd = item.PropertyDescriptor;
			object component = null;
			if (parent.GridItemType == GridItemType.Root || parent.GridItemType == GridItemType.Category)
			{
				object[] selects = SelectedObjects;
				if (selects.Length == 1)
				{
					component = selects[0];
				}
				else
				{
					component = selects;
				}
			}
			else if (parent.GridItemType == GridItemType.Property)
			{
				component = parent.Value;
			}
			if (component != null)
			{
				// The change service is taken from the grid's site. Without a site, the value is
				// reset with no change notifications.
				IComponentChangeService compChangeSvc = null;
				if (this.Site != null)
				{
					compChangeSvc = (IComponentChangeService)this.Site.GetService(typeof(IComponentChangeService));
				}
				if (compChangeSvc != null)
				{ compChangeSvc.OnComponentChanging(component, pd); }
				// The old value is read before the reset so it can be passed to both the changed
				// notification and the PropertyValueChanged event.
				object oldValue = pd.GetValue(component);
				pd.ResetValue(component);
				if (compChangeSvc != null)
				{ compChangeSvc.OnComponentChanged(component, pd, oldValue, pd.GetValue(component)); }
				OnPropertyValueChanged(new PropertyValueChangedEventArgs(item, oldValue));
			}
			// The grid is refreshed whenever a property item was selected, even if no target was
			// found.
			this.Refresh();
		}
	}

	void Description_Click(object sender, EventArgs e)
	{
		// Shows or hides the description pane; CheckReset updates the check mark the next time the
		// menu opens.
		this.HelpVisible = !this.HelpVisible;
	}
}
