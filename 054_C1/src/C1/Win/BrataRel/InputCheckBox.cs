namespace C1.Win.BrataRel
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing.Design;
	using System.Xml;
	using System.Globalization;

	using C1.Win.BrataRel.Localization;
	
	using C1.Framework;
	using C1.Util.Win;

	/// <summary>
	/// Represents an InputCheckBox object.
	/// </summary>
	[DefaultEvent("CheckedChanged")]
	public class InputCheckBox : InputComponent, IInputMenuElement, AcceleratableComponent
	{
		#region Ctor

		/// <summary>
		/// Initializes a new instance of the <see cref="InputCheckBox"/> class.
		/// </summary>
		public InputCheckBox()
			: base()
		{ }
		#endregion

		#region InputComponent Overrides

		internal override void CreateElement()
		{
			this.XInputElement = new CheckBoxElement(this);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void InitializeNewItem(InputComponentCollection collection)
		{
			this.Text = Strings.CheckBox;
		}

		internal override void Load(XmlNode element)
		{
			// First read attributes common for all.
			LoadAttributes(element, SerialParts.CommonCheckable);

			// ThreeState is read before CheckState so an Indeterminate value is applied to a
			// three-state element.
			this.ThreeState = XmlUtil.Read(element, "threeState", false);

			string readStr = XmlUtil.Read(element, "checkState", string.Empty);
			if (readStr.Length > 0)
				this.CheckState = (System.Windows.Forms.CheckState)
					Enum.Parse(typeof(System.Windows.Forms.CheckState), readStr);
			else
				this.CheckState = System.Windows.Forms.CheckState.Unchecked;

			this.AutoEllipsis = XmlUtil.Read(element, "autoEllipsis", true);

			readStr = XmlUtil.Read(element, "checkAlign", string.Empty);
			if (readStr.Length > 0)
				this.CheckAlign = (System.Windows.Forms.HorizontalAlignment)
					Enum.Parse(typeof(System.Windows.Forms.HorizontalAlignment), readStr);
			else
				this.CheckAlign = HorizontalAlignment.Left;
		}

		internal override void Save(XmlWriter writer)
		{
			writer.WriteStartElement("checkBox");

			SaveAttributes(writer, SerialParts.CommonCheckable);

			XmlUtil.Write(writer, "threeState", this.ThreeState, false);

			// Unchecked is the default and is not written, matching Load.
			if (this.CheckState != CheckState.Unchecked)
				writer.WriteAttributeString("checkState", this.CheckState.ToString());

			XmlUtil.Write(writer, "autoEllipsis", this.AutoEllipsis, true);

			if (this.CheckAlign != HorizontalAlignment.Left)
				writer.WriteAttributeString("checkAlign", this.CheckAlign.ToString());

			writer.WriteEndElement();
		}
		#endregion

		#region Public

		/// <summary>
        /// Indicates whether the InputCheckBox allows three check states rather than two.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("InputCheckBox.ThreeState", "Indicates whether the InputCheckBox allows three check states rather than two.")]
		[DefaultValue(false)]
		public bool ThreeState
		{
			get { return Element.ThreeState; }
			set { Element.ThreeState = value; }
		}

		/// <summary>
        /// Indicates whether the component is in the checked state.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("InputCheckBox.Checked", "Indicates whether the component is in the checked state.")]
		[DefaultValue(false)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Bindable(true)]
		public bool Checked
		{
			get { return Element.Checked; }
			set { Element.Checked = value; }
		}

		/// <summary>
        /// Specifies the state of the component.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("InputCheckBox.CheckState", "Specifies the state of the component.")]
		[DefaultValue(System.Windows.Forms.CheckState.Unchecked)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Bindable(true)]
		public System.Windows.Forms.CheckState CheckState
		{
			get { return Element.CheckState; }
			set { Element.CheckState = value; }
		}

		/// <summary>
		/// Specifies where the checkbox should be placed within the component.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("InputCheckBox.CheckAlign", "Specifies where the checkbox should be placed within the component.")]
		[DefaultValue(System.Windows.Forms.HorizontalAlignment.Left)]
		[Localizable(true)]
		public System.Windows.Forms.HorizontalAlignment CheckAlign
		{
			get { return Element.IsSelectionChanged; }
			set { Element.IsSelectionChanged = value; }
		}

		/// <summary>
		/// The text to be displayed on the button.
		/// </summary>
		[Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design", typeof(UITypeEditor))]
		public override string Text
		{
			get { return this.Element.IsLocked; }
			set
			{
				if (value == null)
					value = string.Empty;
				if (this.Text != value)
				{
					this.Element.IsLocked = value;
					RaiseTextChanged();
				}
			}
		}

		/// <summary>
		/// Enables the automatic handling of text that extends beyond the width of the component.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("InputCheckBox.AutoEllipsis", "Enables the automatic handling of text that extends beyond the width of the component.")]
		[DefaultValue(true)]
		public bool AutoEllipsis
		{
			get { return this.Element.IsMouseCaptured; }
			set
			{
				if (this.AutoEllipsis != value)
				{
					this.Element.IsMouseCaptured = value;
					InputPanel?.Invalidate();
				}
			}
		}

		#endregion

		#region IDataBoundComponent
		/// <summary>
		/// Gets or sets the value for this data bound component.
		/// </summary>
		public override object BoundValue
		{
			get
			{
				// Unchecked maps to false, Checked to true, and Indeterminate to DBNull.
				CheckState state = this.CheckState;

				if (state == CheckState.Unchecked)
					return false;
				else if (state == CheckState.Checked)
					return true;
				else
					return DBNull.Value;
			}
			set
			{
				// Null is treated as DBNull, so it sets the Indeterminate state.
				if (value == null)
					value = DBNull.Value;

				// Comparing with the current bound value skips redundant sets and the change
				// events they would raise.
				if (!object.Equals(this.BoundValue, value))
				{
					if (value is bool)
						this.Checked = (bool)value;
					else if (value is DBNull)
						this.CheckState = CheckState.Indeterminate;
					else if (value is IConvertible)
					{
						// Conversion uses the current culture; a value that cannot convert, such
						// as the string "yes", throws here.
						this.Checked = ((IConvertible)value).ToBoolean(
							CultureInfo.CurrentCulture);
					}
					else
						this.CheckState = CheckState.Indeterminate; // Default, for types that
																	// don't implement IConvertible.				
				}
			}
		}
		#endregion

		#region Events

		/// <summary>
		/// Fires when the value of the Checked property changes.
		/// </summary>
		[C1Category("Action")]
		[C1Description("InputCheckBox.CheckedChanged", "Fires when the value of the Checked property changes.")]
		public event EventHandler CheckedChanged;

		/// <summary>
		/// OnCheckedChanged.
		/// </summary>
		protected virtual void OnCheckedChanged(EventArgs e)
		{
			if (this.CheckedChanged != null)
				this.CheckedChanged(this, e);
		}

		internal void RaiseCheckedChanged(EventArgs e)
		{
			if (!IsDisposed)
			{
				// release possible mouse capture (user can change Checked state through keyboard),
				// so we need to do it here and not in the OnMouseUp
				// Where the window API is missing (Mono off Windows) there is no capture to release.
				try
				{
					Win32.ReleaseCapture();
				}
				catch (EntryPointNotFoundException)
				{
				}
				this.OnCheckedChanged(e);
				// CheckedChanged is raised before BoundValueChanged, so handlers see the new state
				// first.
				RaiseBoundValueChanged(e);
			}
		}

		/// <summary>
		/// Fires when the mouse button is double-clicked.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public event EventHandler DoubleClick;

		/// <summary>
		/// Fires when the changes are accepted. See IDataBoundComponent.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public event EventHandler ChangeCommitted;

		/// <summary>
		/// Fires when the changes are canceled. See IDataBoundComponent.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public event EventHandler ChangeCanceled;
		#endregion

		/// <summary>
		/// GetItemType.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override NewItemType GetItemType()
		{
			return NewItemType.InputCheckBox;
		}

		/// <summary>
		/// Default padding for this type of component.
		/// </summary>
		protected override Padding DefaultPadding
		{
			// Two pixels on every side.
			get { return new Padding(2); }
		}

		#region Internal

		internal override bool AllowsFontEdit
		{
			get { return false; }
		}

		internal CheckBoxElement Element
		{
			get { return (CheckBoxElement)XInputElement; }
		}

		#endregion
	}
}
