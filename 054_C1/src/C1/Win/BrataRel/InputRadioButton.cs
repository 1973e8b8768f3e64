namespace C1.Win.BrataRel
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Xml;

	using C1.Win.BrataRel.Localization;

	using C1.Framework;

	/// <summary>
	/// Represents a radio button. The radio buttons held by one panel or layout panel form a group:
	/// checking one unchecks the others.
	/// </summary>
	[DefaultEvent("CheckedChanged")]
	public class InputRadioButton : InputComponent, AcceleratableComponent
	{
		private List<InputRadioButton> _children = new List<InputRadioButton>();
		private int _selectedIndex = -1;

		/// <summary>
		/// Initializes a new instance of the <see cref="InputRadioButton"/> class.
		/// </summary>
		public InputRadioButton()
			: base()
		{ }

		internal override void CreateElement()
		{
			this.XInputElement = new global::RadioButtonElement(this);
		}

		/// <summary>The kind of this component in the designer.</summary>
		public override NewItemType GetItemType()
		{
			return NewItemType.InputRadioButton;
		}

		internal override void Save(XmlWriter writer)
		{
			writer.WriteStartElement("radioButton");
			SaveAttributes(writer, SerialParts.Text);
			XmlUtil.Write(writer, "checked", this.Checked, false);
			writer.WriteEndElement();
		}

		internal override void Load(XmlNode node)
		{
			LoadAttributes(node, SerialParts.Text);
			// The group is not complete while loading, so the saved state is set without
			// unchecking the others.
			_flag_SkipHandlingChecked = true;
			try
			{
				this.Checked = XmlUtil.Read(node, "checked", false);
			}
			finally
			{
				_flag_SkipHandlingChecked = false;
			}
		}

		/// <summary>The text beside the button.</summary>
		public override string Text
		{
			get { return this.Element.LabelText; }
			set
			{
				if (value == null)
					value = string.Empty;
				if (this.Text != value)
				{
					this.Element.LabelText = value;
					RaiseTextChanged();
				}
			}
		}

		/// <summary>Whether the button is checked; checking it unchecks the other buttons of its group.</summary>
		[C1Category("Behavior")]
		[DefaultValue(false)]
		[Bindable(true)]
		public bool Checked
		{
			get { return this.Element.IsChecked2; }
			set
			{
				if (this.Element.IsChecked2 != value)
				{
					this.Element.IsChecked2 = value;
					Parse(true);
				}
			}
		}

		/// <summary>
		/// The checked state is the bound value.
		/// </summary>
		public override object BoundValue
		{
			get { return this.Checked; }
			set { this.Checked = value != null && value != DBNull.Value && Convert.ToBoolean(value); }
		}

		/// <summary>The name of the button's group: only the buttons of the collection with the same name make its group.</summary>
		[C1Category("Behavior")]
		[DefaultValue("")]
		public string GroupName
		{
			get { return _groupName; }
			set { _groupName = value ?? string.Empty; }
		}

		private string _groupName = string.Empty;

		/// <summary>Occurs when <see cref="Checked"/> changes.</summary>
		public event EventHandler CheckedChanged;

		/// <summary>
		/// Reports a change of the checked state: raises <see cref="CheckedChanged"/> and, when
		/// <paramref name="bound"/> is set, BoundValueChanged.
		/// </summary>
		internal void Parse(bool bound)
		{
			CheckedChanged?.Invoke(this, EventArgs.Empty);
			if (bound)
				RaiseBoundValueChanged(EventArgs.Empty);
		}

		/// <summary>The radio buttons of this button's group, in the order of their collection (filled by <see cref="InitElements"/>).</summary>
		internal List<InputRadioButton> Children
		{
			get { return _children; }
		}

		/// <summary>The index in <see cref="Children"/> of the checked button, or -1.</summary>
		internal int SelectedIndex
		{
			get { return _selectedIndex; }
		}

		/// <summary>
		/// Collects the group (the radio buttons of the collection that holds this one) and selects
		/// this button when it is checked, else the first checked one.
		/// </summary>
		internal void InitElements()
		{
			_children.Clear();
			InputComponentCollection items = this.Owner != null ? this.Owner.GetComponents() : null;
			if (items != null)
			{
				foreach (InputComponent component in items)
				{
					InputRadioButton radio = component as InputRadioButton;
					if (radio != null && radio.GroupName == this.GroupName)
						_children.Add(radio);
				}
			}
			else
				_children.Add(this);
			_selectedIndex = this.Checked ? _children.IndexOf(this) : -1;
			if (_selectedIndex < 0)
				UpdateSelection();
		}

		/// <summary>Finds the checked button of the group again.</summary>
		internal void UpdateSelection()
		{
			_selectedIndex = _children.FindIndex(r => r.Checked);
		}

		/// <summary>Styles the element again from the panel's current styles (its mark follows the checked state).</summary>
		internal void ApplyStyle()
		{
			BrataRel panel = this.InputPanel;
			if (panel == null)
				return;
			if (panel.IsStyleApplied)
				this.Element.ApplyStyles(panel.TooltipElement);
			else
				this.Element.ApplyStyles(panel.PointerState);
		}

		private global::RadioButtonElement Element
		{
			get { return (global::RadioButtonElement)this.XInputElement; }
		}
	}
}
