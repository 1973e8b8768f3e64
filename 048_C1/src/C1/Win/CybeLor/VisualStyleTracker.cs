using System;
using System.Reflection;
using System.Windows.Forms;

namespace C1.Win.CybeLor
{
	/// <summary>
	/// Tracks whether a control's visual style property holds a value that it took from its
	/// container. A control whose style is still the default takes the style of the nearest
	/// container that has a property of the same name and type when it is placed; setting the
	/// property on the control itself, or Reset, ends the inheritance.
	/// </summary>
	internal class VisualStyleTracker
	{
		private readonly Control owner;
		private readonly PropertyInfo property;
		private readonly object defaultValue;
		private bool inherited;
		private bool applying;

		internal VisualStyleTracker(Control owner, string propertyName)
		{
			this.owner = owner;
			this.property = owner.GetType().GetProperty(propertyName);
			if (this.property == null)
				return;
			this.defaultValue = this.property.GetValue(owner, null);
			owner.ParentChanged += new EventHandler(this.OnParentChanged);
			EventInfo changed = owner.GetType().GetEvent(propertyName + "Changed");
			if (changed != null && changed.EventHandlerType == typeof(EventHandler))
				changed.AddEventHandler(owner, new EventHandler(this.OnValueChanged));
		}

		/// <summary>True while the value is the one taken from the container.</summary>
		internal bool IsInherited
		{
			get { return this.inherited; }
		}

		/// <summary>Marks the value as the control's own.</summary>
		internal void Reset()
		{
			this.inherited = false;
		}

		private void OnValueChanged(object sender, EventArgs e)
		{
			if (!this.applying)
				this.inherited = false;
		}

		private void OnParentChanged(object sender, EventArgs e)
		{
			if (!this.inherited && !object.Equals(this.property.GetValue(this.owner, null), this.defaultValue))
				return;
			for (Control parent = this.owner.Parent; parent != null; parent = parent.Parent)
			{
				PropertyInfo source = parent.GetType().GetProperty(this.property.Name);
				if (source == null || source.PropertyType != this.property.PropertyType || !source.CanRead)
					continue;
				this.applying = true;
				try
				{
					this.property.SetValue(this.owner, source.GetValue(parent, null), null);
				}
				finally
				{
					this.applying = false;
				}
				this.inherited = true;
				return;
			}
		}
	}
}
