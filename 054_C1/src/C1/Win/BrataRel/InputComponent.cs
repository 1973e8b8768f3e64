namespace C1.Win.BrataRel
{
	using System;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Xml;

	using C1.Framework;
	using C1.Win.BrataRel.Localization;

	/// <summary>
	/// Whether a component is shown, hidden but keeping its room, or left out of the layout.
	/// </summary>
	public enum Visibility
	{
		/// <summary>The component is shown.</summary>
		Visible,
		/// <summary>The component is not shown but keeps its room.</summary>
		Hidden,
		/// <summary>The component is not shown and takes no room.</summary>
		Collapsed
	}

	/// <summary>
	/// Attribute groups that a component leaves out when it loads or saves the attributes common to all components.
	/// </summary>
	[Flags]
	internal enum SerialParts
	{
		None = 0, Text = 1, Appearance = 2, Layout = 4, Option3 = 8, Option5 = 16, Option6 = 32, Option9 = 64, Option12 = 128,
		Common = None, CommonCheckable = None
	}

	/// <summary>
	/// The base class of the components that an input panel hosts. Each component owns one
	/// <see cref="XInputElement"/> that the panel lays out and paints.
	/// </summary>
	[ToolboxItem(false)]
	[DesignTimeVisible(false)]
	public abstract class InputComponent : Component, IInputXmlSerializable, IBindableComponent
	{
		private BrataRel _inputPanel;
		private IInputComponent _owner;
		private InputStyleAdapter _style;
		private XInputElement _element;
		private string _name = string.Empty;
		private int _width = -1;
		private int _height = -1;
		private Visibility _visibility = Visibility.Visible;
		private bool _enabled = true;
		private bool _tabStop = true;
		private BreakType? _break;
		private Padding? _padding;
		private string _toolTipText = string.Empty;
		private object _tag;
		internal object boundDataSource;
		internal string dataFieldName = string.Empty;
		private bool _disposed;
		private BindingContext _bindingContext;
		private ControlBindingsCollection _dataBindings;
		private int _columnIndex, _rowIndex, _columnSpan = 1, _rowSpan = 1;

		/// <summary>
		/// Initializes a new instance of the <see cref="InputComponent"/> class and creates its element.
		/// </summary>
		protected InputComponent()
		{
			CreateElement();
		}

		#region Element

		/// <summary>Creates the element of this component and stores it in <see cref="XInputElement"/>.</summary>
		internal abstract void CreateElement();

		/// <summary>The element that shows this component on the panel.</summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public XInputElement XInputElement
		{
			get { return _element; }
			internal set { _element = value; }
		}

		/// <summary>The panel that hosts this component: its owner's panel, else the one it was attached to.</summary>
		[Browsable(false)]
		public BrataRel InputPanel
		{
			get { return _owner as BrataRel ?? (_owner as InputComponent)?.InputPanel ?? _inputPanel; }
			internal set
			{
				if (_inputPanel == value && InputPanel == value)
					return;
				_inputPanel = value;
				OnInputPanelChanged();
			}
		}

		/// <summary>Called after the component moved to another panel.</summary>
		internal virtual void OnInputPanelChanged()
		{
			RefreshToolTip();
		}

		/// <summary>The panel or component whose items hold this component; the collection sets it.</summary>
		internal IInputComponent Owner
		{
			get { return _owner; }
			set { _owner = value; }
		}

		/// <summary>The component that holds this component, or null when the panel holds it.</summary>
		[Browsable(false)]
		public InputComponent Parent
		{
			get { return _owner as InputComponent; }
		}

		/// <summary>The look of the component: its font, alignment and colours over the panel's style.</summary>
		internal InputStyleAdapter Style
		{
			get { return _style ?? (_style = new InputStyleAdapter(this)); }
		}

		/// <summary>The name the designer gives to a new component of this kind.</summary>
		internal string ComponentName
		{
			get { return GetType().Name; }
		}

		/// <summary>Joins the component to the panel and, when its element is in no layout yet, puts it in its owner's elements at the component's place.</summary>
		internal void AttachToPanel(BrataRel panel)
		{
			this.InputPanel = panel;
			if (_element != null && _element.Parent == null && _owner != null)
			{
				ElementList elements = _owner.GetElements();
				InputComponentCollection components = _owner.GetComponents();
				if (elements != null && components != null)
					elements.Insert(System.Math.Min(components.IndexOf(this), elements.Count), _element);
			}
		}

		/// <summary>Whether the panel or component that holds this one is between BeginInit and EndInit.</summary>
		internal bool IsInitializing
		{
			get { return _owner != null && _owner.Initializing; }
		}

		/// <summary>Whether the component has been disposed.</summary>
		internal bool IsDisposed
		{
			get { return _disposed; }
		}

		/// <summary>Set while the component changes its value itself, so that no change events are raised.</summary>
		internal bool SuppressNotifications { get; set; }

		/// <summary>The components this component holds, or null for a component that holds none.</summary>
		internal virtual InputComponentCollection GetComponents()
		{
			return null;
		}

		/// <summary>The element list that the elements of <see cref="GetComponents"/> go into, or null.</summary>
		internal virtual ElementList GetElements()
		{
			return null;
		}

		/// <summary>The kinds of component the collection editor offers for the items of this component.</summary>
		internal virtual NewItemType[] GetNewItemTypes()
		{
			return new NewItemType[0];
		}

		/// <summary>The index, in <see cref="GetNewItemTypes"/>, of the kind offered first.</summary>
		internal virtual int GetDefaultNewTypeIndex()
		{
			return 0;
		}

		/// <summary>The caption of the collection editor for the items of this component.</summary>
		internal virtual string GetEditorCaption()
		{
			return this.Name;
		}

		/// <summary>Marks the panel's layout dirty and repaints it.</summary>
		internal void ApplyLayout()
		{
			BrataRel panel = InputPanel;
			if (panel != null)
			{
				((Element)panel.XInputPanel).SetDirty();
				panel.Invalidate();
			}
		}

		/// <summary>Lays the component out again after a size or alignment change.</summary>
		internal virtual void ApplyPanelLayout()
		{
			ApplyLayout();
		}

		#endregion

		#region Text and value

		/// <summary>The text of the component.</summary>
		[C1Category("Appearance")]
		[Localizable(true)]
		[DefaultValue("")]
		public virtual string Text
		{
			get { return string.Empty; }
			set { }
		}

		/// <summary>Occurs when the <see cref="Text"/> changes.</summary>
		public event EventHandler TextChanged;

		/// <summary>Raises <see cref="TextChanged"/> and lays the panel out again.</summary>
		internal void RaiseTextChanged()
		{
			ApplyLayout();
			TextChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>The value this component shows from its data source.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual object BoundValue
		{
			get { return Text; }
			set { Text = value == null || value == DBNull.Value ? string.Empty : value.ToString(); }
		}

		/// <summary>Occurs when the value the component shows from its data source changes.</summary>
		public event EventHandler BoundValueChanged;

		/// <summary>Raises <see cref="BoundValueChanged"/>.</summary>
		internal void RaiseBoundValueChanged(EventArgs e)
		{
			BoundValueChanged?.Invoke(this, e);
		}

		/// <summary>The data source the component is bound to.</summary>
		[C1Category("Data")]
		[DefaultValue(null)]
		public virtual object DataSource
		{
			get { return boundDataSource; }
			set { boundDataSource = value; }
		}

		/// <summary>The field of the data source the component shows.</summary>
		[C1Category("Data")]
		[DefaultValue("")]
		public virtual string DataField
		{
			get { return dataFieldName; }
			set { dataFieldName = value ?? string.Empty; }
		}

		/// <summary>Whether the component is disabled while its data source has no rows.</summary>
		[DefaultValue(true)]
		public virtual bool DisableOnNoData { get; set; } = true;

		/// <summary>Whether the component follows the position of its binding.</summary>
		internal virtual bool TracksBindingPosition
		{
			get { return DataSource != null || DataField.Length > 0; }
		}

		/// <summary>Called when the panel's binding context changes.</summary>
		internal virtual void OnBindingContextChanged()
		{
		}

		/// <summary>Called when the data source is replaced by another one.</summary>
		internal virtual void RebindDataSource(object dataSource, object previousDataSource)
		{
		}

		/// <summary>The data bindings of the component.</summary>
		[ParenthesizePropertyName(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ControlBindingsCollection DataBindings
		{
			get { return _dataBindings ?? (_dataBindings = new ControlBindingsCollection(this)); }
		}

		/// <summary>The data bindings when any were asked for, else null.</summary>
		internal ControlBindingsCollection BindingsCollection
		{
			get { return _dataBindings; }
		}

		/// <summary>Whether one of the data bindings is bound to its source.</summary>
		internal bool HasActiveBinding
		{
			get
			{
				if (_dataBindings == null)
					return false;
				foreach (Binding binding in _dataBindings)
					if (binding.IsBinding)
						return true;
				return false;
			}
		}

		/// <summary>Whether the contents can't be changed: the panel is read-only (components with a read-only setting of their own add it).</summary>
		internal virtual bool IsReadOnly
		{
			get { return InputPanel != null && InputPanel.ReadOnly; }
		}

		/// <summary>Writes the component's bound values back to their sources (the bindings that update on a property change).</summary>
		internal void UpdateDataSource()
		{
			if (_dataBindings == null)
				return;
			foreach (Binding binding in _dataBindings)
				if (binding.IsBinding && binding.DataSourceUpdateMode == DataSourceUpdateMode.OnPropertyChanged)
					binding.WriteValue();
		}

		/// <summary>The binding context of the component: its own one, else the panel's.</summary>
		[Browsable(false)]
		public BindingContext BindingContext
		{
			get { return _bindingContext ?? InputPanel?.BindingContext; }
			set
			{
				_bindingContext = value;
				OnBindingContextChanged();
			}
		}

		/// <summary>The binding context set on the component itself, or null when it uses the panel's.</summary>
		internal BindingContext LocalBindingContext
		{
			get { return _bindingContext; }
		}

		/// <summary>Reads the bound values into the component again.</summary>
		internal void RefreshBindings()
		{
			if (_dataBindings == null)
				return;
			foreach (Binding binding in _dataBindings)
				binding.ReadValue();
		}

		/// <summary>The control whose text binding the component uses, if any.</summary>
		internal virtual Control TextControl
		{
			get { return null; }
		}

		/// <summary>The binding of <see cref="TextControl"/>'s text in the given bindings.</summary>
		internal virtual Binding GetTextBinding(ControlBindingsCollection bindings)
		{
			return bindings["Text"];
		}

		/// <summary>Applies the read-only state to the element.</summary>
		internal virtual void ApplyReadOnly()
		{
		}

		#endregion

		#region Layout

		/// <summary>The name of the component.</summary>
		[Browsable(false)]
		public string Name
		{
			get { return Site != null ? Site.Name : _name; }
			set { _name = value ?? string.Empty; }
		}

		/// <summary>Where the layout breaks the row around this component.</summary>
		[C1Category("Layout")]
		public virtual BreakType Break
		{
			get { return _break ?? DefaultBreakType; }
			set
			{
				if (_break != value)
				{
					_break = value;
					if (_element != null)
						_element.LineBreakMode = value;
					ApplyLayout();
				}
			}
		}

		/// <summary>The break the component has when none is set.</summary>
		protected virtual BreakType DefaultBreakType
		{
			get { return BreakType.None; }
		}

		/// <summary>The width of the component, or -1 for its natural width.</summary>
		[C1Category("Layout")]
		[DefaultValue(-1)]
		public virtual int Width
		{
			get { return _width < 0 ? DefaultWidth : _width; }
			set
			{
				if (_width != value)
				{
					_width = value;
					ApplyPanelLayout();
				}
			}
		}

		/// <summary>The width the component has when none is set.</summary>
		protected virtual int DefaultWidth
		{
			get { return -1; }
		}

		/// <summary>The height of the component, or -1 for its natural height.</summary>
		[C1Category("Layout")]
		[DefaultValue(-1)]
		public virtual int Height
		{
			get { return _height; }
			set
			{
				if (_height != value)
				{
					_height = value;
					ApplyPanelLayout();
				}
			}
		}

		/// <summary>The width of the inner element, or -1 for its natural width.</summary>
		[C1Category("Layout")]
		public virtual int ElementWidth
		{
			get { return _element != null && _element.ElementWidth >= 0 ? _element.ElementWidth : DefaultElementWidth; }
			set
			{
				if (_element != null)
					_element.ElementWidth = value;
				ApplyPanelLayout();
			}
		}

		/// <summary>The height of the inner element, or -1 for its natural height.</summary>
		[C1Category("Layout")]
		public virtual int ElementHeight
		{
			get { return _element != null && _element.ElementHeight >= 0 ? _element.ElementHeight : DefaultElementHeight; }
			set
			{
				if (_element != null)
					_element.ElementHeight = value;
				ApplyPanelLayout();
			}
		}

		/// <summary>The inner element's width when none is set.</summary>
		protected virtual int DefaultElementWidth
		{
			get { return -1; }
		}

		/// <summary>The inner element's height when none is set.</summary>
		protected virtual int DefaultElementHeight
		{
			get { return -1; }
		}

		/// <summary>Whether the width follows the content.</summary>
		[C1Category("Layout")]
		[DefaultValue(false)]
		public virtual bool AutoAdjustWidth { get; set; }

		/// <summary>Whether the component can be resized horizontally in the designer.</summary>
		[Browsable(false)]
		public virtual bool HorizontallySizable
		{
			get { return true; }
		}

		/// <summary>Set while a radio button's checked state is set without unchecking the rest of its group.</summary>
		internal bool _flag_SkipHandlingChecked;

		/// <summary>Whether the component can be resized vertically in the designer.</summary>
		[Browsable(false)]
		public virtual bool VerticallySizable
		{
			get { return true; }
		}

		/// <summary>Gives the component and its inner element their natural size again.</summary>
		internal void ResetSize()
		{
			_width = -1;
			_height = -1;
			if (_element != null)
			{
				_element.ElementWidth = -1;
				_element.ElementHeight = -1;
			}
			ApplyPanelLayout();
		}

		/// <summary>The space around the content of the component.</summary>
		[C1Category("Layout")]
		public Padding Padding
		{
			get { return _padding ?? DefaultPadding; }
			set
			{
				_padding = value;
				ApplyLayout();
			}
		}

		/// <summary>The padding the component has when none is set.</summary>
		protected virtual Padding DefaultPadding
		{
			get { return new Padding(2); }
		}

		/// <summary>Whether the font of the component adds padding around the text.</summary>
		[DefaultValue(false)]
		public virtual bool FontPadding
		{
			get { return Style.FontPadding; }
			set { Style.FontPadding = value; }
		}

		/// <summary>The font of the component, or null for the panel's font.</summary>
		[C1Category("Appearance")]
		[DefaultValue(null)]
		public Font Font
		{
			get { return Style.Font; }
			set { Style.Font = value; }
		}

		/// <summary>The text colour of the component, or empty for the panel's colour.</summary>
		[C1Category("Appearance")]
		public Color ForeColor
		{
			get { return Style.ForeColor; }
			set { Style.ForeColor = value; }
		}

		/// <summary>The horizontal alignment of the content.</summary>
		[C1Category("Layout")]
		[DefaultValue(InputContentAlignment.NotSet)]
		public virtual InputContentAlignment HorizontalAlign
		{
			get { return Style.HorizontalAlignment; }
			set { Style.HorizontalAlignment = value; }
		}

		/// <summary>The vertical alignment of the content.</summary>
		[C1Category("Layout")]
		[DefaultValue(InputContentAlignment.NotSet)]
		public InputContentAlignment VerticalAlign
		{
			get { return Style.VerticalAlignment; }
			set { Style.VerticalAlignment = value; }
		}

		/// <summary>The horizontal alignment the layout uses: the one set, else Near.</summary>
		internal InputContentAlignment EffectiveHorizontalAlign
		{
			get { return HorizontalAlign == InputContentAlignment.NotSet ? InputContentAlignment.Near : HorizontalAlign; }
		}

		/// <summary>The vertical alignment the layout uses: the one set, else the kind's own.</summary>
		internal InputContentAlignment EffectiveVerticalAlign
		{
			get { return VerticalAlign == InputContentAlignment.NotSet ? NotSetVerticalAlign : VerticalAlign; }
		}

		/// <summary>The vertical alignment the component has when none is set.</summary>
		protected virtual InputContentAlignment NotSetVerticalAlign
		{
			get { return InputContentAlignment.Center; }
		}

		/// <summary>Whether the designer may edit the alignment.</summary>
		internal virtual bool AllowsAlignEdit
		{
			get { return true; }
		}

		/// <summary>Whether the designer may edit the font.</summary>
		internal virtual bool AllowsFontEdit
		{
			get { return true; }
		}

		/// <summary>Whether the element draws its text itself.</summary>
		internal virtual bool UsesCustomTextRendering
		{
			get { return false; }
		}

		#endregion

		#region State

		/// <summary>The column of the grid panel cell the component sits in.</summary>
		[C1Category("Layout")]
		[DefaultValue(0)]
		public int ColumnIndex
		{
			get { return _columnIndex; }
			set { _columnIndex = value; ApplyLayout(); }
		}

		/// <summary>The row of the grid panel cell the component sits in.</summary>
		[C1Category("Layout")]
		[DefaultValue(0)]
		public int RowIndex
		{
			get { return _rowIndex; }
			set { _rowIndex = value; ApplyLayout(); }
		}

		/// <summary>How many grid panel columns the component spans.</summary>
		[C1Category("Layout")]
		[DefaultValue(1)]
		public int ColumnSpan
		{
			get { return _columnSpan; }
			set { _columnSpan = value; ApplyLayout(); }
		}

		/// <summary>How many grid panel rows the component spans.</summary>
		[C1Category("Layout")]
		[DefaultValue(1)]
		public int RowSpan
		{
			get { return _rowSpan; }
			set { _rowSpan = value; ApplyLayout(); }
		}

		/// <summary>Whether the component is shown.</summary>
		[C1Category("Behavior")]
		[DefaultValue(true)]
		public bool Visible
		{
			get { return _visibility == Visibility.Visible; }
			set { Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
		}

		/// <summary>How the layout treats the component: a collapsed component takes no room.</summary>
		[Browsable(false)]
		public Visibility Visibility
		{
			get { return _visibility; }
			set
			{
				if (_visibility != value)
				{
					_visibility = value;
					if (_element != null)
						_element.Visible = value == Visibility.Visible;
					ApplyLayout();
				}
			}
		}

		/// <summary>Whether the component takes input.</summary>
		[C1Category("Behavior")]
		[DefaultValue(true)]
		public virtual bool Enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled != value)
				{
					_enabled = value;
					if (_element != null)
						_element.Enabled = value;
					InputPanel?.Invalidate();
				}
			}
		}

		/// <summary>Whether the TAB key stops at the component.</summary>
		[C1Category("Behavior")]
		[DefaultValue(true)]
		public virtual bool TabStop
		{
			get { return _tabStop; }
			set { _tabStop = value; }
		}

		/// <summary>Any object kept with the component.</summary>
		[Browsable(false)]
		[DefaultValue(null)]
		public object Tag
		{
			get { return _tag; }
			set { _tag = value; }
		}

		/// <summary>Whether the element of the component has the focus.</summary>
		[Browsable(false)]
		public virtual bool Focused
		{
			get { return _element != null && _element.IsFocusedInView; }
		}

		/// <summary>Moves the focus to the element of the component.</summary>
		public virtual bool Focus()
		{
			if (_element == null || InputPanel == null)
				return false;
			InputPanel.Focus();
			_element.Focus();
			return Focused;
		}

		/// <summary>The control the tooltip of the component is shown for.</summary>
		internal virtual Control ToolTipTarget
		{
			get { return InputPanel; }
		}

		/// <summary>The tooltip text of the component.</summary>
		[C1Category("Behavior")]
		[DefaultValue("")]
		[Localizable(true)]
		public string ToolTipText
		{
			get { return _toolTipText; }
			set
			{
				_toolTipText = value ?? string.Empty;
				RefreshToolTip();
			}
		}

		/// <summary>Hands the tooltip text of the component to its element.</summary>
		internal void RefreshToolTip()
		{
			if (_element != null)
				_element.DefaultToolTipText = _toolTipText;
		}

		#endregion

		#region Events

		/// <summary>Occurs while the component validates its value.</summary>
		public event CancelEventHandler Validating;

		/// <summary>Occurs after the component validated its value.</summary>
		public event EventHandler Validated;

		internal void RaiseValidating(CancelEventArgs e)
		{
			Validating?.Invoke(this, e);
		}

		internal void RaiseValidated(EventArgs e)
		{
			// The validated value goes back to its source through the bindings that update on
			// validation (the default mode), as a control's bindings do when it is validated.
			if (_dataBindings != null)
				foreach (Binding binding in _dataBindings)
					if (binding.IsBinding && binding.DataSourceUpdateMode == DataSourceUpdateMode.OnValidation)
						binding.WriteValue();
			Validated?.Invoke(this, e);
		}

		/// <summary>Occurs when the component is clicked.</summary>
		public event EventHandler Click;

		/// <summary>Occurs when the component is double-clicked.</summary>
		public event EventHandler DoubleClick;

		/// <summary>Occurs when the component receives the focus.</summary>
		public event EventHandler GotFocus;

		/// <summary>Occurs when the component loses the focus.</summary>
		public event EventHandler LostFocus;

		/// <summary>Occurs when a key is pressed while the component has the focus.</summary>
		public event KeyEventHandler KeyDown;

		/// <summary>Occurs when a character is typed while the component has the focus.</summary>
		public event KeyPressEventHandler KeyPress;

		/// <summary>Occurs when a key is released while the component has the focus.</summary>
		public event KeyEventHandler KeyUp;

		/// <summary>Occurs when an edit of the value is committed.</summary>
		public event EventHandler ChangeCommitted;

		/// <summary>Occurs when an edit of the value is cancelled and the old value restored.</summary>
		public event EventHandler ChangeCanceled;

		/// <summary>Raises <see cref="Click"/>; a click that the user made also moves the focus to the panel.</summary>
		internal void RaiseClick(bool byUser)
		{
			if (byUser && InputPanel != null && !InputPanel.Focused && !InputPanel.ContainsFocus)
				InputPanel.Focus();
			Click?.Invoke(this, EventArgs.Empty);
		}

		internal void RaiseDoubleClick(bool byUser)
		{
			DoubleClick?.Invoke(this, EventArgs.Empty);
		}

		internal void RaiseGotFocus()
		{
			GotFocus?.Invoke(this, EventArgs.Empty);
		}

		internal void RaiseLostFocus()
		{
			LostFocus?.Invoke(this, EventArgs.Empty);
		}

		internal void RaiseKeyDown(KeyEventArgs e)
		{
			KeyDown?.Invoke(this, e);
		}

		internal void RaiseKeyPress(KeyPressEventArgs e)
		{
			KeyPress?.Invoke(this, e);
		}

		internal void RaiseKeyUp(KeyEventArgs e)
		{
			KeyUp?.Invoke(this, e);
		}

		internal void RaiseChangeCommitted()
		{
			ChangeCommitted?.Invoke(this, EventArgs.Empty);
		}

		internal void RaiseChangeCanceled()
		{
			ChangeCanceled?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>Occurs when the mouse moves over the component.</summary>
		public event MouseEventHandler MouseMove;

		/// <summary>Occurs when a mouse button is released over the component.</summary>
		public event MouseEventHandler MouseUp;

		/// <summary>Occurs when the mouse enters the component.</summary>
		public event EventHandler MouseEnter;

		/// <summary>Occurs when the mouse leaves the component.</summary>
		public event EventHandler MouseLeave;

		/// <summary>Occurs before the context menu of the component is shown.</summary>
		public event ContextMenuShowingEventHandler ContextMenuShowing;

		internal void RaiseMouseMove(MouseEventArgs e)
		{
			MouseMove?.Invoke(this, e);
		}

		internal void RaiseMouseUp(MouseEventArgs e)
		{
			MouseUp?.Invoke(this, e);
		}

		internal void RaiseMouseEnter(EventArgs e)
		{
			MouseEnter?.Invoke(this, e);
		}

		internal void RaiseMouseLeave(EventArgs e)
		{
			MouseLeave?.Invoke(this, e);
		}

		internal void RaiseContextMenuShowing(ContextMenuShowingEventArgs e)
		{
			ContextMenuShowing?.Invoke(this, e);
		}

		/// <summary>Occurs when a mouse button is pressed over the component.</summary>
		public event MouseEventHandler MouseDown;

		internal virtual void RaiseMouseDown(MouseEventArgs e)
		{
			MouseDown?.Invoke(this, e);
		}

		#endregion

		#region Design and serialization

		/// <summary>The kind of this component in the designer.</summary>
		public abstract NewItemType GetItemType();

		/// <summary>Gives a component that the designer adds its first values.</summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void InitializeNewItem(InputComponentCollection collection)
		{
		}

		/// <summary>Empties the items of the component on the design surface.</summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ClearCollectionOnDesignSurface(IComponentChangeService changeService)
		{
		}

		/// <summary>
		/// Makes an empty component of the kind an XML element names (the names that Save writes).
		/// Any other name is a control host: the panel's ControlHostFromXmlNode handlers build it.
		/// </summary>
		internal static InputComponent Create(XmlNode node, BrataRel panel)
		{
			switch (node.Name)
			{
				case "label": return new InputLabel();
				case "textBox": return new InputTextBox();
				case "numericBox": return new InputNumericBox();
				case "maskedTextBox": return new InputMaskedTextBox();
				case "checkBox": return new InputCheckBox();
				case "button": return new InputButton();
				case "comboBox": return new InputComboBox();
				case "menu": return new InputMenu();
				case "groupHeader": return new InputGroupHeader();
				case "htmlLabel": return new InputHtmlLabel();
				case "dataNavigator": return new InputDataNavigator();
				case "flowPanel": return new InputFlowPanel();
				case "gridPanel": return new InputGridPanel();
				case "separator": return new InputSeparator();
				case "image": return new InputImage();
				case "progressBar": return new InputProgressBar();
				case "option": return new InputOption();
				case "trackBar": return new InputTrackBar();
				case "timePicker": return new InputTimePicker();
				case "datePicker": return new InputDatePicker();
				case "radioButton": return new InputRadioButton();
				case "splitButton": return new InputSplitButton();
			}
			if (panel != null)
			{
				ControlHostFromXmlNodeEventArgs e = new ControlHostFromXmlNodeEventArgs(node);
				panel.OnControlHostFromXmlNode(e);
				if (e.ControlHost != null)
					return e.ControlHost;
			}
			throw new ArgumentException(string.Format(Strings.UnknownComponentType, node.Name));
		}

		/// <summary>Reads the component from its XML element.</summary>
		internal virtual void Load(XmlNode node)
		{
			LoadAttributes(node, SerialParts.None);
		}

		/// <summary>Writes the component as an XML element.</summary>
		internal virtual void Save(XmlWriter writer)
		{
		}

		void IInputXmlSerializable.Load(XmlNode node)
		{
			Load(node);
		}

		void IInputXmlSerializable.Save(XmlWriter writer)
		{
			Save(writer);
		}

		/// <summary>Reads the attributes common to all components, leaving out the given groups.</summary>
		internal void LoadAttributes(XmlNode node, SerialParts skip)
		{
			this.Name = XmlUtil.Read(node, "name", string.Empty);
			if ((skip & SerialParts.Text) == 0)
				this.Text = XmlUtil.Read(node, "text", string.Empty);
			if ((skip & SerialParts.Layout) == 0)
			{
				this.Width = XmlUtil.Read(node, "width", -1);
				this.Height = XmlUtil.Read(node, "height", -1);
				string breakStr = XmlUtil.Read(node, "break", string.Empty);
				if (breakStr.Length > 0)
					this.Break = (BreakType)Enum.Parse(typeof(BreakType), breakStr);
			}
			this.Visible = XmlUtil.Read(node, "visible", true);
			this.Enabled = XmlUtil.Read(node, "enabled", true);
			this.ToolTipText = XmlUtil.Read(node, "toolTipText", string.Empty);
		}

		/// <summary>Writes the attributes common to all components, leaving out the given groups.</summary>
		internal void SaveAttributes(XmlWriter writer, SerialParts skip)
		{
			XmlUtil.Write(writer, "name", this.Name, string.Empty);
			if ((skip & SerialParts.Text) == 0)
				XmlUtil.Write(writer, "text", this.Text, string.Empty);
			if ((skip & SerialParts.Layout) == 0)
			{
				XmlUtil.Write(writer, "width", _width, -1);
				XmlUtil.Write(writer, "height", _height, -1);
				if (_break.HasValue)
					writer.WriteAttributeString("break", _break.Value.ToString());
			}
			XmlUtil.Write(writer, "visible", this.Visible, true);
			XmlUtil.Write(writer, "enabled", _enabled, true);
			XmlUtil.Write(writer, "toolTipText", _toolTipText, string.Empty);
		}

		#endregion

		/// <summary>Releases the element of the component.</summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && !_disposed)
			{
				_disposed = true;
				ReleaseResources();
				_element?.ReleasePopup();
			}
			base.Dispose(disposing);
		}

		/// <summary>Releases what the component holds besides its element.</summary>
		internal virtual void ReleaseResources()
		{
		}
	}
}
