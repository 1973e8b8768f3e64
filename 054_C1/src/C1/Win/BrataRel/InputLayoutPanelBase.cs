namespace C1.Win.BrataRel
{
	using System.ComponentModel;
	using System.Drawing;
	using System.Xml;

	using C1.Win.BrataRel.Localization;

	using C1.Framework;

	/// <summary>
	/// The base class of the components that lay out other components inside the input panel.
	/// </summary>
	public abstract class InputLayoutPanelBase : InputComponent, IInputComponent
	{
		private InputComponentCollection _items;

		/// <summary>
		/// Initializes a new instance of the <see cref="InputLayoutPanelBase"/> class.
		/// </summary>
		protected InputLayoutPanelBase()
			: base()
		{
			_items = new InputComponentCollection(this);
		}

		/// <summary>
		/// The components that the panel lays out.
		/// </summary>
		[C1Category("Behavior")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public InputComponentCollection Items
		{
			get { return _items; }
		}

		/// <summary>
		/// A layout panel has no text.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override string Text
		{
			get { return string.Empty; }
			set { }
		}

		/// <summary>
		/// Disables the items that are disabled while the panel's data source has no rows.
		/// </summary>
		internal void UpdateDisableOnNoData()
		{
			BrataRel panel = this.InputPanel;
			if (panel == null)
				return;
			bool noData = panel.DataSource != null && panel.BindingContext != null
				&& panel.BindingContext[panel.DataSource, panel.DataMember].Count == 0;
			foreach (InputComponent component in _items)
			{
				if (component.DisableOnNoData && component.TracksBindingPosition)
					component.Enabled = !noData;
			}
		}

		internal override InputComponentCollection GetComponents()
		{
			return _items;
		}

		internal override ElementList GetElements()
		{
			return null;
		}

		internal override void OnInputPanelChanged()
		{
			base.OnInputPanelChanged();
			_items.SetInputPanel(this.InputPanel);
		}

		bool IInputComponent.Initializing
		{
			get { return this.IsInitializing; }
		}

		IContainer IInputComponent.Container
		{
			get { return this.Container; }
		}

		InputComponentCollection IInputComponent.GetComponents()
		{
			return GetComponents();
		}

		ElementList IInputComponent.GetElements()
		{
			return GetElements();
		}

		NewItemType[] IInputComponent.GetEditorNewItemTypes()
		{
			return GetNewItemTypes();
		}

		int IInputComponent.GetDefaultNewTypeIndex()
		{
			return GetDefaultNewTypeIndex();
		}

		string IInputComponent.GetEditorCaption()
		{
			return GetEditorCaption();
		}

		/// <summary>Reads the items from the element's child elements (the ones Save writes after the attributes).</summary>
		internal void LoadItems(XmlNode node)
		{
			_items.Clear(true);
			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.NodeType == XmlNodeType.Element)
				{
					InputComponent component = InputComponent.Create(child, this.InputPanel);
					_items.Add(component);
					component.Load(child);
				}
			}
		}

		/// <summary>Releases the items with the panel.</summary>
		internal override void ReleaseResources()
		{
			foreach (InputComponent component in _items)
				component.Dispose();
		}
	}

	/// <summary>
	/// A layout panel that places its items one after another and wraps them onto new rows.
	/// </summary>
	public class InputFlowPanel : InputLayoutPanelBase
	{
		private Size _childSpacing = new Size(4, 4);

		/// <summary>
		/// Initializes a new instance of the <see cref="InputFlowPanel"/> class.
		/// </summary>
		public InputFlowPanel()
			: base()
		{ }

		internal override void CreateElement()
		{
			this.XInputElement = new FlowPanelElement(this);
		}

		/// <summary>The kind of this component in the designer.</summary>
		public override NewItemType GetItemType()
		{
			return NewItemType.InputFlowPanel;
		}

		/// <summary>
		/// The space between the items, across and down.
		/// </summary>
		[C1Category("Layout")]
		public Size ChildSpacing
		{
			get { return _childSpacing; }
			set
			{
				_childSpacing = value;
				ApplyLayout();
			}
		}

		internal override ElementList GetElements()
		{
			return ((FlowPanelElement)this.XInputElement).GetChildElements2();
		}

		internal override void Load(XmlNode node)
		{
			LoadAttributes(node, SerialParts.None);
			LoadItems(node);
		}

		internal override void Save(XmlWriter writer)
		{
			writer.WriteStartElement("flowPanel");
			SaveAttributes(writer, SerialParts.None);
			foreach (InputComponent component in this.Items)
				component.Save(writer);
			writer.WriteEndElement();
		}
	}
}
