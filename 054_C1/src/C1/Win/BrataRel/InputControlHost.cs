using System;
using C1.Framework;
using C1.Win.BrataRel.Localization;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Xml;
using System.Windows.Forms;
using System.Reflection;
namespace C1.Win.BrataRel
{
	/// <summary>
	/// Represents BrataRel host that contains Windows control (for example, TextBox, C1Combobox, CybeLor) .
	/// </summary>
	/// <seealso cref="InputControlHost.Control">The hosted control.</seealso>
	public class InputControlHost : InputComponent, IDisposable
	{
		#region Constructors

		/// <summary>
		/// Default class constructor.
		/// </summary>
		public InputControlHost()
			: this(new Control())
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="InputControlHost"/> class.
		/// </summary>
		/// <param name="control">The control instance</param>
		/// <exception cref="System.ArgumentNullException"><b>control</b> is a null (<b>Nothing</b> in Visual Basic) reference.</exception>
		public InputControlHost(Control control)
		{
			if (control == null)
			{
				throw new ArgumentNullException("control");
			}
			// init control
			_c.HostedControl = control;

			SubscribeControl(control);

			// The control is taken out of the form's tab order, presumably so that tab navigation
			// goes through the panel's elements rather than straight to the hosted control.
			control.TabStop = false;
		}
		#endregion

		#region internal members

		/// <summary>
		/// The element created here is what _c casts to ControlInputElement. Anything assigned to
		/// XInputElement must be of that type, or every member that uses _c will throw.
		/// </summary>
		internal override void CreateElement()
		{
			XInputElement = new ControlInputElement(this);
		}
		#endregion
	

		#region Persistence
		/// <summary>
		/// Gets name of the InputControlHost node in layout.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public virtual string ControlHostNodeName
		{
			get
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Loads the properties specific for InputControlHost from the given xml node.
		/// </summary>
		/// <param name="node">XmlNode that corresponds to InputControlHost control and contains its layout description.</param>
		protected virtual void LoadControlHostProperties(XmlNode node)
		{
			// Load reads Text and Appearance, while Save writes Layout and Text. The two sets are
			// not symmetric, so whatever is saved is not necessarily what is read back.
			this.LoadAttributes(node, SerialParts.Text | SerialParts.Appearance);
		}

		/// <summary>
		/// Saves the properties specific for InputControlHost to the given xml writer.
		/// </summary>
		/// <param name="writer">An XML writer where properties of InputControlHost will be serialized.</param>
		protected virtual void SaveControlHostProperties(XmlWriter writer)
		{
			this.SaveAttributes(writer, SerialParts.Layout | SerialParts.Text);
		}

		/// <summary>
		/// Loading delegates directly to the virtual hook, with no node-name check, unlike Save.
		/// </summary>
		internal override void Load(XmlNode node)
		{
			LoadControlHostProperties(node);
		}

		/// <summary>
		/// Nothing is written when ControlHostNodeName is null or empty, which is the base class
		/// default. Only subclasses that supply a node name take part in layout saving.
		/// </summary>
		internal override void Save(XmlWriter writer)
		{
			string name = ControlHostNodeName;
			if (!string.IsNullOrEmpty(name))
			{
				writer.WriteStartElement(name);
				// The name is written as an attribute before the subclass properties, so it is the
				// first attribute inside the element.
				XmlUtil.Write(writer, "name", this.Name, string.Empty);
				SaveControlHostProperties(writer);
				writer.WriteEndElement();
			}
		}
		#endregion

		#region InputComponent properties and methods

		/// <summary>
		/// Gets the control hosted by the current instance. 
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Control Control
		{
			get { return _c.HostedControl; }
		}

	
		/// <summary>
		/// Gets or sets the background color of the control.
		/// </summary>
		/// <remarks>
		/// <b>BackColor</b> property is synchronized with <see cref="Control.BackColor"/> property of the 
		/// hosted control.
		/// </remarks>
		[C1Category("Appearance")]
		[C1Description("InputControlHost.BackColor", "The background color of the hosted control.")]
		public virtual Color BackColor
		{
			get
			{
				return Control.BackColor;
			}
			set
			{
				Control.BackColor = value;
			}
		}

		/// <summary>
		/// Indicates whether the BackColor property should be persisted.
		/// </summary>
		/// <returns>Returns true, if the  BackColor property should be serialized. Otherwise returns false.</returns>
		protected virtual bool ShouldSerializeBackColor()
		{
			BrataRel panel = this.InputPanel;
			return !this.BackColor.Equals( panel != null ? panel.BackColor : Control.DefaultBackColor );
		}

		/// <summary>
		/// Resets the BackColor property to its default value.
		/// </summary>
		protected virtual void ResetBackColor()
		{
			Control.ResetBackColor();
		}

		/// <summary>
		/// Gets or sets the background image displayed in the hosted control.
		/// </summary>
		/// <remarks>
		/// <b>BackgroundImage</b> property is synchronized with <see cref="Control.BackgroundImage"/> property of the 
		/// hosted control.
		/// </remarks>
		[C1Category("Appearance")]
		[C1Description("InputControlHost.BackgroundImage", "The background image used for the hosted control.")]
		[Localizable( true )]
		[DefaultValue( null )]
		public virtual Image BackgroundImage
		{
			get
			{
				return Control.BackgroundImage;
			}
			set
			{
				Control.BackgroundImage = value;
			}
		}

		/// <summary>
		/// Gets or sets the background image layout as defined in the <see cref="T:System.Windows.Forms.ImageLayout"/> enumeration.
		/// </summary>
		/// <remarks>
		/// <b>BackgroundImageLayout</b> property is synchronized with <see cref="Control.BackgroundImageLayout"/> property of the 
		/// hosted control.
		/// </remarks>
		[C1Category("Appearance")]
		[C1Description("InputControlHost.BackgroundImageLayout", "The background image layout used for the hosted control.")]
		[Localizable( true )]
		[DefaultValue( ImageLayout.Tile )]
		public virtual ImageLayout BackgroundImageLayout
		{
			get
			{
				return Control.BackgroundImageLayout;
			}
			set
			{
				Control.BackgroundImageLayout = value;
			}
		}

		/// <summary>
		/// Gets or sets the font of the text displayed by the control.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("InputControlHost.Font", "The font used to display text in the hosted control.")]
		[Localizable(true)]
		public virtual Font Font
		{
			get
			{
				return Control.Font;
			}
			set
			{
				Control.Font = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the hosted control draws right-to-left.
		/// </summary>
		/// <remarks>
		/// <b>RightToLeft</b> property is synchronized with <see cref="Control.RightToLeft"/> property of the 
		/// hosted control.
		/// </remarks>
		[C1Category("Appearance")]
		[C1Description("InputControlHost.RightToLeft", "Indicates whether the hosted control should draw right-to-left for RTL languages.")]
		[Localizable(true)]
		public virtual RightToLeft RightToLeft
		{
			get
			{
				return Control.RightToLeft;
			}
			set
			{
				Control.RightToLeft = value;
			}
		}
		/// <summary>
		/// Indicates whether the Font property should be persisted.
		/// </summary>
		/// <returns>Returns true, if the  Font property should be serialized. Otherwise returns false.</returns>
		protected virtual bool ShouldSerializeFont()
		{
			BrataRel panel = this.InputPanel;
			return !this.Font.Equals(panel != null ? panel.Font : Control.DefaultFont);
		}

		/// <summary>
		/// Resets the Font property to its default value.
		/// </summary>
		protected virtual void ResetFont()
		{
			Control.ResetFont();
		}

 

		/// <summary>
		/// Resets the RightToLeft property to its default value.
		/// </summary>
		protected virtual void ResetRightToLeft()
		{
			Control.ResetRightToLeft();
		}

		/// <summary>
		/// Indicates whether the RightToLeft property should be persisted.
		/// </summary>
		/// <returns>Returns true, if the  RightToLeft property should be serialized. Otherwise returns false.</returns>
		protected virtual bool ShouldSerializeRightToLeft()
		{
			BrataRel panel = this.InputPanel;
			return !this.RightToLeft.Equals(panel != null ? panel.RightToLeft : RightToLeft.No);
		}

		
		/// <summary>
		/// Gets or sets the foreground color of the control.
		/// </summary>
		/// <remarks>
		/// <b>ForeColor</b> property is synchronized with <see cref="Control.ForeColor"/> property of the 
		/// hosted control.
		/// </remarks>
		[C1Category("Appearance")]
		[C1Description("InputControlHost.ForeColor", "The foreground color of the hosted control, which is used to display text.")]
		public virtual Color ForeColor
		{
			get
			{
				return Control.ForeColor;
			}
			set
			{
				Control.ForeColor = value;
			}
		}
		/// <summary>
		/// Indicates whether the ForeColor property should be persisted.
		/// </summary>
		/// <returns>Returns true, if the  ForeColor property should be serialized. Otherwise returns false.</returns>
		protected virtual bool ShouldSerializeForeColor()
		{
			BrataRel panel = this.InputPanel;
			return !this.ForeColor.Equals( panel != null ? panel.ForeColor : Control.DefaultForeColor );
		}

		/// <summary>
		/// Resets the ForeColor property to its default value.
		/// </summary>
		protected virtual void ResetForeColor()
		{
			Control.ResetForeColor();
		}

		/// <summary>
		/// Gets or sets a value indicating whether the hosted control can accept data that the user drags
		/// onto it.
		/// </summary>
		/// <remarks>
		/// <b>AllowDrop</b> property is synchronized with <see cref="Control.AllowDrop"/> property of the 
		/// hosted control.
		/// </remarks>
		[C1Category("Behavior")]
		[C1Description("InputControlHost.AllowDrop", "Indicates whether the hosted control can accept data that the user drags onto it.")]
		[DefaultValue(false)]
		public virtual bool AllowDrop
		{
			get
			{
				return Control.AllowDrop;
			}
			set
			{
				Control.AllowDrop = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the hosted control raises validation events.
		/// </summary>
		/// <remarks>
		/// <see cref="InputControlHost.CausesValidation"/> property is synchronized with <see cref="Control.CausesValidation"/> property of the 
		/// hosted control.
		/// </remarks>
		[C1Category("Focus")]
		[C1Description("InputControlHost.CausesValidation", "Indicates whether the hosted control raises validation events.")]
		[DefaultValue(true)]
		public bool CausesValidation
		{
			get { return Control.CausesValidation; }
			set { Control.CausesValidation = value; }
		}
		
		/// <summary>
		/// Gets a value indicating whether the control can receive focus.
		/// </summary>
		/// <remarks>
		/// <see cref="InputControlHost.CanFocus"/> property is equal to <see cref="Control.CanFocus"/> property of the 
		/// hosted control.
		/// </remarks>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool CanFocus
		{
			get { return Control.CanFocus; }
		}

		/// <summary>
		/// Gets a value indicating whether the control can be selected.
		/// </summary>
		/// <remarks>
		/// <see cref="InputControlHost.CanSelect"/> property is equal to <see cref="Control.CanSelect"/> property of the 
		/// hosted control.
		/// </remarks>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool CanSelect
		{
			get { return Control.CanSelect; }
		}
		
		/// <summary>
		/// Indicates whether the host control has input focus.
		/// </summary>
		/// <returns> true if the control has focus; otherwise, false.</returns>
		/// <remarks>
		/// <see cref="InputControlHost.Focused"/> property is equal to <see cref="Control.Focused"/> property of the 
		/// hosted control.
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override bool Focused
		{
			get { return Control.Focused; }
		}

		/// <summary>
		/// Gets or sets the text of the hosted control.
		/// </summary>
		public override string Text
		{
			get { return Control.Text; }
			set { Control.Text = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the panel scrolls to the hosted control when it gets the focus.
		/// </summary>
		[C1Category("Focus")]
		[C1Description("InputControlHost.SupportScrollAfterFocus", "Indicates whether the C1IputPanel should scroll the hosted control when it gets the focus.")]
		[DefaultValue(true)]
		public bool SupportScrollAfterFocus
		{
			// This is stored in the element's ForwardsFocus flag.
			get { return _c.ForwardsFocus; }
			set { _c.ForwardsFocus = value; }
		}

		/// <summary>
		/// This property is not used by the hosted control.
		/// </summary>
		[Bindable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override object BoundValue
		{
			// The setter is empty, so assigned values are discarded and the getter always reports
			// the base value. Data binding of the hosted control goes through its own DataBindings
			// instead.
			get { return base.BoundValue; }
			set { }
		}

		/// <summary>
		/// This property is not used by the hosted control.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override object DataSource
		{
			get { return base.DataSource; }
			set { }
		}

		/// <summary>
		/// This property is not used by the hosted control.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override string DataField
		{
			get { return base.DataField; }
			set { }
		}

		/// <summary>
		/// This property is not used by the hosted control.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override bool DisableOnNoData
		{
			get { return base.DisableOnNoData; }
			set { }
		}

		/// <summary>
		/// This property is not used by the hosted control.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Localizable(false)]
		public override bool FontPadding
		{
			get { return base.FontPadding; }
			set { }
		}
		#endregion

		#region Control's events

		/// <summary>
		/// Occurs when the hosted control is resized.
		/// </summary>
		/// <remarks>This is <i>hidden</i> element event.</remarks>
		[C1Category("Layout")]
		[C1Description("InputControlHost.Resize", "Fires when the hosted control is resized.")]
		public event EventHandler Resize;

		/// <summary>
		/// Raises the <see cref="InputControlHost.Resize"/> event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected virtual void OnResize(EventArgs e)
		{
			if (Resize != null)
				Resize(this, e);
		}
		/// <summary>
		/// Occurs when the value of the <see cref="InputControlHost.BackColor"/> property changes.
		/// </summary>
		/// <remarks>This event is delegated from <see cref="Control"/>. <see cref="InputControlHost.BackColor"/> is synchronized with <see cref="Control.BackColor"/>. Occurs when the value of the BackColor property changes.</remarks>
		[C1Category("PropertyChanged", "Property Changed")]
		[C1Description("InputControlHost.BackColorChanged", "Fires when the value of the BackColor property changes.")]
		public event EventHandler BackColorChanged;

		/// <summary>
		/// Raises the <see cref="BackColorChanged"/> event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected virtual void OnBackColorChanged(EventArgs e)
		{
			if (this.BackColorChanged != null)
				this.BackColorChanged(this, e);
		}
		/// <summary>
		/// Occurs when the value of the <see cref="InputControlHost.ForeColor"/> property changes.
		/// </summary>
		/// <remarks>This event is delegated from <see cref="Control"/>. <see cref="InputControlHost.ForeColor"/> is synchronized with <see cref="Control.ForeColor"/></remarks>
		[C1Category("PropertyChanged", "Property Changed")]
		[C1Description("InputControlHost.ForeColorChanged", "Fires when the value of the ForeColor property changes.")]
		public event EventHandler ForeColorChanged;

		/// <summary>
		/// Raises the <see cref="ForeColorChanged"/> event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected virtual void OnForeColorChanged(EventArgs e)
		{
			if (this.ForeColorChanged != null)
				this.ForeColorChanged(this, e);
		}
		/// <summary>
		/// Occurs when the value of the <see cref="InputControlHost.RightToLeft"/> property changes.
		/// </summary>
		/// <remarks>This event is delegated from <see cref="Control"/>. <see cref="InputControlHost.RightToLeft"/> is synchronized with <see cref="Control.RightToLeft"/>.</remarks>
		[C1Category("PropertyChanged", "Property Changed")]
		[C1Description("InputControlHost.RightToLeftChanged", "Fires when the value of the RightToLeft property changes.")]
		public event EventHandler RightToLeftChanged;

		/// <summary>
		/// Raises the <see cref="RightToLeftChanged"/> event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected virtual void OnRightToLeftChanged(EventArgs e)
		{
			if (this.RightToLeftChanged != null)
				this.RightToLeftChanged(this, e);
		}
		/// <summary>
		/// Occurs when the hosted control is entered.
		/// </summary>
		/// <remarks>This event is delegated from <see cref="Control"/>. <see cref="InputControlHost.Enter"/> is equal to <see cref="Control.Enter"/>. Occurs when the hosted control is entered.</remarks>
		[C1Category("Focus")]
		[C1Description("InputControlHost.Enter", "Fires when the hosted control is entered.")]
		public event EventHandler Enter;

		/// <summary>
		/// Raises the <see cref="Enter"/> event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected virtual void OnEnter(EventArgs e)
		{
			if (this.Enter != null)
				this.Enter(this, e);
		}
		/// <summary>
		/// Occurs when the input focus leaves the hosted control.
		/// </summary>
		/// <remarks>This event is delegated from <see cref="Control"/>. <see cref="InputControlHost.Leave"/> is equal to <see cref="Control.Leave"/>. Occurs when the input focus leaves the hosted control.</remarks>
		[C1Category("Focus")]
		[C1Description("InputControlHost.Leave", "Fires when the input focus leaves the hosted control.")]
		public event EventHandler Leave;

		/// <summary>
		/// Raises the <see cref="Leave"/> event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected virtual void OnLeave(EventArgs e)
		{
			if (this.Leave != null)
				this.Leave(this, e);
		}
		/// <summary>
		/// Occurs when the mouse pointer hovers over the hosted control.
		/// </summary>
		/// <remarks>This event is delegated from <see cref="Control"/>. <see cref="InputControlHost.MouseHover"/> is equal to <see cref="Control.MouseHover"/>. Occurs when the mouse pointer hovers over the hosted control.</remarks>
		[C1Category("Mouse")]
		[C1Description("InputControlHost.MouseHover", "Fires when the mouse pointer hovers over the hosted control.")]
		public event EventHandler MouseHover;

		/// <summary>
		/// Raises the <see cref="MouseHover"/> event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected virtual void OnMouseHover(EventArgs e)
		{
			if (this.MouseHover != null)
				this.MouseHover(this, e);
		}
		/// <summary>
		/// Occurs when the hosted control is redrawn.
		/// </summary>
		/// <remarks>This event is delegated from <see cref="Control"/>.  <see cref="InputControlHost.Paint"/> is equal to <see cref="System.Windows.Forms.Control.Paint"/> . Occurs when the hosted control is redrawn.</remarks>
		[C1Category("Appearance")]
		[C1Description("InputControlHost.Paint", "Fires when the hosted control is redrawn.")]
		public event PaintEventHandler Paint;

		/// <summary>
		/// Raises the <see cref="Paint"/> event.
		/// </summary>
		/// <param name="e">A PaintEventArgs that contains the event data.</param>
		protected virtual void OnPaint(PaintEventArgs e)
		{
			if (this.Paint != null)
				this.Paint(this, e);
		}
		/// <summary>
		/// Occurs when the value of the <see cref="InputControlHost.Visible"/> property changes.
		/// </summary>
		/// <remarks>This event is delegated from <see cref="Control"/>. <see cref="InputControlHost.Visible"/> is synchronized with <see cref="Control.Visible"/>. Occurs when the value of the Visible property changes.</remarks>
		[C1Category("PropertyChanged", "Property Changed")]
		[C1Description("InputControlHost.VisibleChanged", "Fires when the value of the Visible property changes.")]
		public event EventHandler VisibleChanged;
		/// <summary>
		/// Raises the <see cref="VisibleChanged"/> event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected virtual void OnVisibleChanged(EventArgs e)
		{
			if (this.VisibleChanged != null)
				this.VisibleChanged(this, e);
		}
		/// <summary>
		/// Occurs when the value of the <see cref="InputControlHost.Enabled"/> property changes.
		/// </summary>
		/// <remarks>This event is delegated from <see cref="Control"/>. <see cref="InputControlHost.Enabled"/> is synchronized with <see cref="Control.Enabled"/>. Occurs when the value of the Enabled property changes.</remarks>
		[C1Category("PropertyChanged", "Property Changed")]
		[C1Description("InputControlHost.EnabledChanged", "Fires when the value of the Enabled property changes.")]
		public event EventHandler EnabledChanged;
		/// <summary>
		/// Raises the <see cref="EnabledChanged"/> event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected virtual void OnEnabledChanged(EventArgs e)
		{
			if (this.EnabledChanged != null)
				this.EnabledChanged(this, e);
		}
		/// <summary>
		/// Occurs when the user drags an item and the user releases the
		/// mouse button, indicating that the item
		/// should be dropped into the hosted control.
		/// </summary>
		/// <remarks>This event is delegated from <see cref="Control"/>.  <see cref="InputControlHost.DragDrop"/> is equal to <see cref="System.Windows.Forms.Control.DragDrop"/>. </remarks>
		[C1Category("DragDrop", "Drag Drop")]
		[C1Description("InputControlHost.DragDrop", "Fires when the user drags an item and the user releases the mouse button, indicating that the item should be dropped into the hosted control.")]
		public event DragEventHandler DragDrop;

		/// <summary>
		/// Raises the <see cref="DragDrop"/> event.
		/// </summary>
		/// <param name="e">A DragEventArgs that contains the event data.</param>
		protected virtual void OnDragDrop(DragEventArgs e)
		{
			if (this.DragDrop != null)
				this.DragDrop(this, e);
		}
		/// <summary>
		/// Occurs when the user drags an item into the client area of the host control.
		/// </summary>
		/// <remarks>This event is delegated from <see cref="Control"/>.  <see cref="InputControlHost.DragEnter"/> is equal to <see cref="System.Windows.Forms.Control.DragEnter"/>. </remarks>
		[C1Category("DragDrop", "Drag Drop")]
		[C1Description("InputControlHost.DragEnter", "Fires when the user drags an item into the client area of the hosted control.")]
		public event DragEventHandler DragEnter;

		/// <summary>
		/// Raises the <see cref="DragEnter"/> event.
		/// </summary>
		/// <param name="e">A DragEventArgs that contains the event data.</param>
		protected virtual void OnDragEnter(DragEventArgs e)
		{
			if (this.DragEnter != null)
				this.DragEnter(this, e);
		}
		/// <summary>
		/// Occurs when the user drags an item and the mouse pointer is no
		/// longer over the client area of the control.
		/// </summary>
		/// <remarks>This event is delegated from <see cref="Control"/>.  <see cref="InputControlHost.DragLeave"/> is equal to <see cref="System.Windows.Forms.Control.DragLeave"/>. </remarks>
		[C1Category("DragDrop", "Drag Drop")]
		[C1Description("InputControlHost.DragLeave", "Fires when the user drags an item and the mouse pointer is no longer over the client area of the hosted control.")]
		public event EventHandler DragLeave;

		/// <summary>
		/// Raises the <see cref="DragLeave"/> event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected virtual void OnDragLeave(EventArgs e)
		{
			if (this.DragLeave != null)
				this.DragLeave(this, e);
		}
		/// <summary>
		/// Occurs when the user drags an item over the client area of the host control.
		/// </summary>
		/// <remarks>This event is delegated from <see cref="Control"/>.  <see cref="InputControlHost.DragOver"/> is equal to <see cref="System.Windows.Forms.Control.DragOver"/>. </remarks>
		[C1Category("DragDrop", "Drag Drop")]
		[C1Description("InputControlHost.DragOver", "Fires when the user drags an item over the client area of the hosted control.")]
		public event DragEventHandler DragOver;

		/// <summary>
		/// Raises the <see cref="DragOver"/> event.
		/// </summary>
		/// <param name="e">A DragEventArgs that contains the event data.</param>
		protected virtual void OnDragOver(DragEventArgs e)
		{
			if (this.DragOver != null)
				this.DragOver(this, e);
		}
		/// <summary>
		/// Occurs during a drag-and-drop operation and allows the drag source
		/// to determine whether the drag-and-drop operation should be canceled.
		/// </summary>
		/// <remarks>This event is delegated from <see cref="Control"/>.  <see cref="InputControlHost.QueryContinueDrag"/> is equal to <see cref="System.Windows.Forms.Control.QueryContinueDrag"/>. </remarks>
		[C1Category("DragDrop", "Drag Drop")]
		[C1Description("InputControlHost.QueryContinueDrag", "Fires during a drag-and-drop operation and allows the drag source to determine whether the drag-and-drop operation should be canceled.")]
		public event QueryContinueDragEventHandler QueryContinueDrag;

		/// <summary>
		/// Raises the <see cref="QueryContinueDrag"/> event.
		/// </summary>
		/// <param name="e">A QueryContinueDragEventArgs that contains the event data.</param>
		protected virtual void OnQueryContinueDrag(QueryContinueDragEventArgs e)
		{
			if (this.QueryContinueDrag != null)
				this.QueryContinueDrag(this, e);
		}
		/// <summary>
		/// Occurs during a drag operation.
		/// </summary>
		/// <remarks>This event is delegated from <see cref="Control"/>.  <see cref="InputControlHost.GiveFeedback"/> is equal to <see cref="System.Windows.Forms.Control.GiveFeedback"/>.</remarks>
		[C1Category("DragDrop", "Drag Drop")]
		[C1Description("InputControlHost.GiveFeedback", "Fires during a drag operation.")]
		public event GiveFeedbackEventHandler GiveFeedback;

		/// <summary>
		/// Raises the <see cref="GiveFeedback"/> event.
		/// </summary>
		/// <param name="e">A GiveFeedbackEventArgs that contains the event data.</param>
		protected virtual void OnGiveFeedback(GiveFeedbackEventArgs e)
		{
			if (this.GiveFeedback != null)
				this.GiveFeedback(this, e);
		}

		#endregion

		#region Internal events

		/// <summary>
		/// Occurs when the <see cref="BoundValue"/> property changes.
		/// </summary>
		/// <remarks>This is <i>hidden</i> element event.</remarks>
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public event EventHandler BoundValueChanged;

		/// <summary>
		/// Occurs when editing is complete.
		/// </summary>
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public event EventHandler ChangeCommitted;

		/// <summary>
		/// Occurs when editing is aborted.
		/// </summary>
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public event EventHandler ChangeCanceled;

		#endregion

		#region Private and internal members
		/// <summary>
		/// Sets the input focus to the hosted control.
		/// </summary>
		/// <returns>true if the input focus request was successful; otherwise, false.</returns>
		/// <seealso cref="InputControlHost.Control">The Control property.</seealso>
		public override bool Focus()
		{
			return Control.Focus();
		}

		/// <summary>
		/// Attach any events to the hosted control.
		/// </summary>
        /// <param name="control">A control to subscribe events.</param>
		protected virtual void OnSubscribeControlEvents(Control control)
		{
			control.Click += new EventHandler(OnControl_Click);
			control.BackColorChanged += new EventHandler(OnControl_BackColorChanged);
			control.DoubleClick += new EventHandler(OnControl_DoubleClick);
			control.DragDrop += new DragEventHandler(OnControl_DragDrop);
			control.DragEnter += new DragEventHandler(OnControl_DragEnter);
			control.DragLeave += new EventHandler(OnControl_DragLeave);
			control.DragOver += new DragEventHandler(OnControl_DragOver);
			control.Enter += new EventHandler(OnControl_Enter);
			control.EnabledChanged += new EventHandler(OnControl_EnabledChanged);
			control.ForeColorChanged += new EventHandler(OnControl_ForeColorChanged);
			control.GiveFeedback += new GiveFeedbackEventHandler(OnControl_GiveFeedback);
			control.GotFocus += new EventHandler(OnControl_GotFocus);
			control.Leave += new EventHandler(OnControl_Leave);
			control.LostFocus += new EventHandler(OnControl_LostFocus);
			control.KeyDown += new KeyEventHandler(OnControl_KeyDown);
			control.KeyPress += new KeyPressEventHandler(OnControl_KeyPress);
			control.KeyUp += new KeyEventHandler(OnControl_KeyUp);
			control.MouseDown += new MouseEventHandler(OnControl_MouseDown);
			control.MouseEnter += new EventHandler(OnControl_MouseEnter);
			control.MouseHover += new EventHandler(OnControl_MouseHover);
			control.MouseLeave += new EventHandler(OnControl_MouseLeave);
			control.MouseMove += new MouseEventHandler(OnControl_MouseMove);
			control.MouseUp += new MouseEventHandler(OnControl_MouseUp);
			control.Paint += new PaintEventHandler(OnControl_Paint);
			control.QueryContinueDrag += new QueryContinueDragEventHandler(OnControl_QueryContinueDrag);
			control.Resize += new EventHandler(OnControl_Resize);
			control.RightToLeftChanged += new EventHandler(OnControl_RightToLeftChanged);
			control.TextChanged += new EventHandler( OnControl_TextChanged );
			control.VisibleChanged += new EventHandler(OnControl_VisibleChanged);
			control.Validating += new CancelEventHandler(OnControl_Validating);
			control.Validated += new EventHandler(OnControl_Validated);
		}

		/// <summary>
		/// Discontinue monitoring events of the hosted control.
		/// </summary>
        /// <param name="control">A control to unsubscribe events.</param>
		protected virtual void OnUnsubscribeControlEvents(Control control)
		{
			control.Click -= new EventHandler(OnControl_Click);
			control.BackColorChanged -= new EventHandler(OnControl_BackColorChanged);
			control.DoubleClick -= new EventHandler(OnControl_DoubleClick);
			control.DragDrop -= new DragEventHandler(OnControl_DragDrop);
			control.DragEnter -= new DragEventHandler(OnControl_DragEnter);
			control.DragLeave -= new EventHandler(OnControl_DragLeave);
			control.DragOver -= new DragEventHandler(OnControl_DragOver);
			control.Enter -= new EventHandler(OnControl_Enter);
			control.EnabledChanged -= new EventHandler(OnControl_EnabledChanged);
			control.ForeColorChanged -= new EventHandler(OnControl_ForeColorChanged);
			control.GiveFeedback -= new GiveFeedbackEventHandler(OnControl_GiveFeedback);
			control.GotFocus -= new EventHandler(OnControl_GotFocus);
			control.Leave -= new EventHandler(OnControl_Leave);
			control.LostFocus -= new EventHandler(OnControl_LostFocus);
			control.KeyDown -= new KeyEventHandler(OnControl_KeyDown);
			control.KeyPress -= new KeyPressEventHandler(OnControl_KeyPress);
			control.KeyUp -= new KeyEventHandler(OnControl_KeyUp);
			control.MouseDown -= new MouseEventHandler(OnControl_MouseDown);
			control.MouseEnter -= new EventHandler(OnControl_MouseEnter);
			control.MouseHover -= new EventHandler(OnControl_MouseHover);
			control.MouseLeave -= new EventHandler(OnControl_MouseLeave);
			control.MouseMove -= new MouseEventHandler(OnControl_MouseMove);
			control.MouseUp -= new MouseEventHandler(OnControl_MouseUp);
			control.Paint -= new PaintEventHandler(OnControl_Paint);
			control.QueryContinueDrag -= new QueryContinueDragEventHandler(OnControl_QueryContinueDrag);
			control.Resize -= new EventHandler(OnControl_Resize);
			control.RightToLeftChanged -= new EventHandler(OnControl_RightToLeftChanged);
			control.TextChanged -= new EventHandler( OnControl_TextChanged );
			control.VisibleChanged -= new EventHandler(OnControl_VisibleChanged);
			control.Validating -= new CancelEventHandler(OnControl_Validating);
			control.Validated -= new EventHandler(OnControl_Validated);
		}
		/// <summary>
		/// The false argument is passed to the base raise method for clicks that come from the
		/// hosted control.
		/// </summary>
		private void OnControl_Click(object sender, EventArgs e)
		{
			RaiseClick(false); 
		}

		/// <summary>
		/// Most forwarders check IsDisposed, so that events raised by the control during or after
		/// the host's disposal do not reach subscribers of a disposed host. The Raise* forwarders
		/// below do not check.
		/// </summary>
		private void OnControl_BackColorChanged(object sender, EventArgs e)
		{
			if (!IsDisposed)
				OnBackColorChanged(e);
		}

		private void OnControl_DoubleClick(object sender, EventArgs e)
		{
			RaiseDoubleClick(false);
		}

		private void OnControl_DragDrop(object sender, DragEventArgs e) 
		{
			if (!IsDisposed)
				OnDragDrop(e);
		}

		private void OnControl_DragEnter(object sender, DragEventArgs e) 
		{
			if (!IsDisposed)
				OnDragEnter(e);
		}

		private void OnControl_DragLeave(object sender, EventArgs e) 
		{
			if (!IsDisposed)
				OnDragLeave(e);
		}

		private void OnControl_DragOver(object sender, DragEventArgs e) 
		{
			if (!IsDisposed)
				OnDragOver(e);
		}

		private void OnControl_Enter(object sender, EventArgs e) 
		{
			if (!IsDisposed)
				OnEnter(e);
		}

		private void OnControl_EnabledChanged(object sender, EventArgs e) 
		{
			if (!IsDisposed)
				OnEnabledChanged(e);
		}

		private void OnControl_ForeColorChanged(object sender, EventArgs e) 
		{
			if (!IsDisposed)
				OnForeColorChanged(e);
		}

		private void OnControl_GiveFeedback(object sender, GiveFeedbackEventArgs e) 
		{
			if (!IsDisposed)
				OnGiveFeedback(e);
		}

		/// <summary>
		/// GotFocus from the hosted control has to be matched with the panel's notion of the
		/// focused element. This order keeps the panel and the control from passing focus back and
		/// forth.
		/// </summary>
		private void OnControl_GotFocus(object sender, EventArgs e) 
		{
			if (IsDisposed)
				return;

			// IsFocusRequested is true while this element is moving focus into its own control.
			// Returning here stops the GotFocus that this focus move causes from running the logic
			// again and recursing.
			ControlInputElement el = _c;
			if (el.IsFocusRequested)
				return;

			// Another hosted element is still the panel's active host, so focus is given back to
			// it instead of being taken. The panel is focused first with HandleElementFocus turned
			// off, so the panel does not react to its own focus change by picking an element. The
			// saved value is then restored, and the active host is refocused.
			if (InputPanel != null && InputPanel.inputHostElement != null && InputPanel.inputHostElement != this.XInputElement)
			{
				bool old = InputPanel.HandleElementFocus;
				InputPanel.HandleElementFocus = false;
				InputPanel.Focus();
				InputPanel.HandleElementFocus = old;

				InputPanel.inputHostElement.Focus();
				return;
			}
			// The element is told it has focus only when it does not already contain it. The flag
			// is raised around el.Focus() so the nested GotFocus returns early at the check above.
			// It is cleared again so that later user focus changes are handled normally.
			if (!el.ContainsFocus)
			{
				el.IsFocusRequested = true;
				el.Focus();
				el.IsFocusRequested = false;
			}
			RaiseGotFocus(); 
		}

		private void OnControl_Leave(object sender, EventArgs e) 
		{
			if (!IsDisposed)
				OnLeave(e);
		}

		private void OnControl_LostFocus(object sender, EventArgs e) 
		{
			RaiseLostFocus();
		}

		private void OnControl_KeyDown(object sender, KeyEventArgs e) 
		{
			RaiseKeyDown(e);
		}

		private void OnControl_KeyPress(object sender, KeyPressEventArgs e) 
		{
			RaiseKeyPress(e);
		}

		private void OnControl_KeyUp(object sender, KeyEventArgs e)
		{
			RaiseKeyUp(e);
		}

		private void OnControl_MouseDown(object sender, MouseEventArgs e) 
		{
			RaiseMouseDown(e);
		}

		private void OnControl_MouseEnter(object sender, EventArgs e) 
		{
			RaiseMouseEnter(e);
		}

		private void OnControl_MouseHover(object sender, EventArgs e) 
		{
			if (!IsDisposed)
				OnMouseHover(e);
		}

		private void OnControl_MouseLeave(object sender, EventArgs e) 
		{ 
			RaiseMouseLeave(e);
		}

		private void OnControl_MouseMove(object sender, MouseEventArgs e) 
		{
			RaiseMouseMove(e);
		}

        private void OnControl_MouseUp(object sender, MouseEventArgs e) 
		{ 
			RaiseMouseUp(e);
		}

		private void OnControl_Paint(object sender, PaintEventArgs e) 
		{
			if (!IsDisposed)
				OnPaint(e);
		}

		private void OnControl_QueryContinueDrag(object sender, QueryContinueDragEventArgs e) 
		{
			if (!IsDisposed)
				OnQueryContinueDrag(e);
		}

		private void OnControl_Resize(object sender, EventArgs e) 
		{
			if (!IsDisposed)
				OnResize(e);
		}

		private void OnControl_RightToLeftChanged(object sender, EventArgs e) 
		{
			if (!IsDisposed)
				OnRightToLeftChanged(e);
		}

		private void OnControl_TextChanged(object sender, EventArgs e)
		{
			RaiseTextChanged();
		}

		/// <summary>
		/// VisibleChanged is forwarded only when the element's own IsVisible state matches the
		/// control's and ConsumeVisibilityChange accepts it. Visibility changes made by the panel's
		/// layout therefore do not show up as user-visible events. The order matters:
		/// ConsumeVisibilityChange is evaluated only after the first two conditions pass.
		/// </summary>
		private void OnControl_VisibleChanged(object sender, EventArgs e) 
		{
			if (!IsDisposed && (_c.IsVisible == Control.Visible) && _c.ConsumeVisibilityChange())
				OnVisibleChanged(e);
		}

		/// <summary>
		/// The Validated flag is set before the check and cleared only when a handler cancels. A
		/// validation pass that runs during a focus request, or after disposal, still counts as
		/// passed even though no Validating event is raised to subscribers.
		/// </summary>
		private void OnControl_Validating(object sender, CancelEventArgs e)
		{
			_c.Validated = true;
			// Validation events from the hosted control are suppressed while the element is moving
			// focus itself. Without this guard, the internal focus hand-off would fire Validating
			// on user code.
			if (!IsDisposed && !((XInputElement)_c).IsFocusRequested)
			{
				RaiseValidating(e);
				if (e.Cancel)
				{
					_c.Validated = false;
				}
			}
		}

		private void OnControl_Validated(object sender, EventArgs e)
		{
			if (!IsDisposed && !((XInputElement)_c).IsFocusRequested)
			{
				RaiseValidated(e);
			}
		}
		/// <summary>
		/// Gets the type of the item represented by this component.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override NewItemType GetItemType()
		{
			return NewItemType.InputControlHost;
		}
			
		/// <summary>
		/// Default height. Used as height of an element, in case no gridPos assigned to this control.
		/// </summary>
		protected override int DefaultElementHeight
		{
			get
			{
				ControlInputElement e = _c;
				if (e == null || ((XInputElement)e).LayoutElement == null)
					return -1;
				int h = ((ControlInputElement.HostedControlElement)((XInputElement)e).LayoutElement).DefaultHeight;
				BrataRel p = InputPanel;
				if (p != null && h > 0)
					h = p.Unzoom(h);
				return h;
			}
		}

		/// <summary>
		/// Default width. Used as width of an element, in case no gridPos assigned to this control.
		/// </summary>
		protected override int DefaultElementWidth
		{
			get
			{
				ControlInputElement e = _c;
				if (e == null || ((XInputElement)e).LayoutElement == null)
					return -1;
				int w = ((ControlInputElement.HostedControlElement)((XInputElement)e).LayoutElement).DefaultWidth;
				BrataRel p = InputPanel;
				if (p != null && w > 0)
					w = p.Unzoom(w);
				return w;
			}
		}

		/// <summary>
		/// Tooltips are attached to the hosted control itself, because it receives the mouse input
		/// over its area.
		/// </summary>
		internal override Control ToolTipTarget
		{
			get
			{
				return Control;
			}
		}

		/// <summary>
		/// Hosted controls do not follow the panel's binding position.
		/// </summary>
		internal override bool TracksBindingPosition
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// The font and alignment editors are turned off because those values come from the hosted
		/// control's own properties.
		/// </summary>
		internal override bool AllowsFontEdit
		{
			get
			{
				return false;
			}
		}

		internal override bool AllowsAlignEdit
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// The panel's read-only state is pushed to any hosted control that has a writable bool
		/// ReadOnly property. Reflection is used because Control itself has no such property.
		/// </summary>
		internal override void ApplyPanelLayout()
		{
			Control ctrl = Control;
			if (ctrl != null)
			{
				// Any exception from the reflective setter is swallowed, so a control that rejects
				// the value leaves layout application unaffected.
				try
				{
					PropertyInfo p = ctrl.GetType().GetProperty("ReadOnly", typeof(bool));
					if (p != null && p.CanWrite)
					{
						// An empty index array is passed because ReadOnly is a plain, non-indexed
						// property.
						p.SetValue(ctrl, IsReadOnly, new object[] { });
					}
				}
				catch
				{
				}
			}
		}
		#endregion

		#region Databinding handling methods
		/// <summary>
		/// The control gets the panel's BindingContext only when it has no DataBindings of its own.
		/// A control that already has bindings keeps its current context, so those bindings are not
		/// moved to other currency managers.
		/// </summary>
		internal override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();

			Control ctrl = Control;
			BrataRel p = InputPanel;
			if (ctrl != null && p != null && ctrl.DataBindings.Count == 0)
			{
				ctrl.BindingContext = p.BindingContext;
			}
		}

		internal void SubscribeControl(Control control)
		{
			OnSubscribeControlEvents(control);
		}

		internal void UnsubscribeControl(Control control)
		{
			OnUnsubscribeControlEvents(control);
		}

		/// <summary>
		/// This property casts XInputElement on every access and throws if it holds another type.
		/// It returns null only when XInputElement is null.
		/// </summary>
		private ControlInputElement _c { get { return (ControlInputElement)XInputElement; } }
		#endregion

	}
}
