using System.Diagnostics.CodeAnalysis;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.BrataRel.Localization;

namespace C1.Win.BrataRel
{
	partial class BrataRel
	{
		#region Events delegation

		/// <summary>
		/// Occurs after the user clicks a hyperlink in the associated tooltip.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("BrataRel.ToolTipLinkClicked", "Occurs after the user clicks a hyperlink in the tooltip.")]
		public event ToolTipLinkClickedEventHandler ToolTipLinkClicked;

		/// <summary>
		/// Raises the ToolTipLinkClicked event.
		/// </summary>
		/// <param name="e">A <see cref="ToolTipLinkClickedEventArgs"/> that contains the event data.</param>
		protected virtual void OnToolTipLinkClicked(ToolTipLinkClickedEventArgs e)
		{
			// Raised from the inner tooltip's LinkClicked handler after tracking tooltips are
			// hidden.
			if (ToolTipLinkClicked != null)
			{
				ToolTipLinkClicked(this, e);
			}
		}

		/// <summary>Occurs before an InputControlHost starts loading from XML.</summary>
		[C1Category("Serialization")]
		[C1Description("BrataRel.ControlHostFromXmlNode", "Occurs before an InputControlHost starts loading from XML.")]
		public event EventHandler<ControlHostFromXmlNodeEventArgs> ControlHostFromXmlNode;

		/// <summary>
		/// Raises the ControlHostFromXmlNode event.
		/// </summary>
		/// <param name="e">A <see cref="ControlHostFromXmlNodeEventArgs"/> that contains the event data.</param>
		protected internal virtual void OnControlHostFromXmlNode(ControlHostFromXmlNodeEventArgs e)
		{
			// The handler is copied to a local first, so an unsubscribe on another thread cannot
			// null it between the check and the call.
			EventHandler<ControlHostFromXmlNodeEventArgs> eh = ControlHostFromXmlNode;
			if (eh != null)
			{
				eh(this, e);
			}
		}

		/// <summary>Occurs after the BrataRel has been deserialized from XML.</summary>
		[C1Category("Serialization")]
		[C1Description("BrataRel.InputPanelDeserialized", "Occurs when the BrataRel control is loaded from XML.")]
		public event EventHandler<EventArgs> InputPanelDeserialized;

		/// <summary>
		/// Raises the InputPanelDeserialized event.
		/// </summary>
		/// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
		protected virtual void OnInputPanelDeserialized(EventArgs e)
		{
			EventHandler<EventArgs> eh = InputPanelDeserialized;
			if (eh != null)
			{
				eh(this, e);
			}
		}

		/// <summary>Occurs after an InputComponent has been deserialized from XML.</summary>
		[C1Category("Serialization")]
		[C1Description("BrataRel.ItemDeserialized", "Occurs when an InputComponent is loaded from XML.")]
		public event EventHandler<ItemDeserializedEventArgs> ItemDeserialized;

		/// <summary>
		/// Raises the ItemDeserialized event.
		/// </summary>
		/// <param name="e">A <see cref="ItemDeserializedEventArgs"/> that contains the event data.</param>
		protected virtual void OnItemDeserialized(ItemDeserializedEventArgs e)
		{
			EventHandler<ItemDeserializedEventArgs> eh = ItemDeserialized;
			if (eh != null)
			{
				eh(this, e);
			}
		}

		/// <summary>Occurs after the layout has been completed.</summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public event EventHandler LayoutCompleted;

		internal void RaiseLayoutCompleted()
		{
			EventHandler eh = LayoutCompleted;
			if (eh != null)
			{
				eh(this, EventArgs.Empty);
			}
		}

		/// <summary>Occurs when a new control is added to the <see cref="BrataRelBase"/>.</summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public new event ControlEventHandler ControlAdded
		{
			// The accessors are empty, so subscribing to ControlAdded or ControlRemoved through
			// this control never receives a call.
			add { }
			remove { }
		}

		/// <summary>Occurs when a control is removed from the <see cref="BrataRelBase"/>.</summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public new event ControlEventHandler ControlRemoved
		{
			add { }
			remove { }
		}
		#endregion
	}
}
