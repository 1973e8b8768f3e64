namespace C1.Win.BrataRel
{
	using System.ComponentModel;
	using System.Xml;

	/// <summary>
	/// Represents a menu whose face is a button of its own: a click on the face clicks the
	/// component, the arrow beside it opens the items.
	/// </summary>
	[DefaultEvent("Click")]
	public class InputSplitButton : InputMenu
	{
		internal override void CreateElement()
		{
			XInputElement = new SplitButtonItem(this);
		}

		/// <summary>The kind of this component in the designer.</summary>
		public override NewItemType GetItemType()
		{
			return NewItemType.InputSplitButton;
		}

		internal override void Save(XmlWriter writer)
		{
			writer.WriteStartElement("splitButton");
			SaveAttributes(writer);
			writer.WriteEndElement();
		}

		/// <summary>Opens (or closes) the drop-down with the items.</summary>
		internal void EnsurePopupOpen(bool open)
		{
			((SplitButtonItem)XInputElement).IsDropDownOpen = open;
		}
	}
}
