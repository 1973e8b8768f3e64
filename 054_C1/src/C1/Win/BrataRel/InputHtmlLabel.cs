using System;
using System.ComponentModel;
using System.Xml;
using System.Windows.Forms;
using C1.Win.BrataRel.Localization;
using C1.Framework;

namespace C1.Win.BrataRel
{
	/// <summary>
	/// Label that displays information in HTML format.
	/// </summary>
	[DefaultEvent("LinkClicked")]
	public class InputHtmlLabel : InputComponent, IInputMenuElement, AcceleratableComponent
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="InputHtmlLabel"/> class.
		/// </summary>
		public InputHtmlLabel()
		{
		}


		internal override void CreateElement()
		{
			// Every property of the label goes through LabelElement, whose cast depends on this
			// element type.
			this.XInputElement = new ApplyHtmlLabelElement(this);
			XInputElement.IsElementFlagSet = false;
		}


		/// <summary>
		/// Initializes the <see cref="Text"/> property of a newly instantiated 
		/// <see cref="InputHtmlLabel"/> object.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void InitializeNewItem(InputComponentCollection collection)
		{
			// set defaults from our resources
			Text = Strings.HtmlLabel;
		}


		//****************************************************************
		// serialization

		internal override void Load(XmlNode elem)
		{
			// Only the options covered by this mask round-trip, and it must match the one in Save.
			LoadAttributes(elem, 
				SerialParts.Option6);
		}


		internal override void Save(XmlWriter writer)
		{
			writer.WriteStartElement("htmlLabel");
			SaveAttributes(writer, 
				SerialParts.Option6);
			writer.WriteEndElement(/*htmlLabel*/);
		}


		/// <summary>
		/// Gets or sets the HTML text within the label.
		/// </summary>
		[Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public override string Text
		{
			get { return LabelElement.HtmlText; }
			set
			{
				// Null is stored as an empty string, and TextChanged fires only when the HTML text
				// really changes.
				if (value == null)
					value = string.Empty;
				if (Text != value)
				{
					LabelElement.HtmlText = value;
					RaiseTextChanged();
				}
			}
		}


		/// <summary>
		/// Deafult break type.
		/// </summary>
		[DefaultValue(BreakType.None)]
		public override BreakType Break
		{
			get
			{
				return base.Break;
			}
			set
			{
				base.Break = value;
			}
		}


		/// <summary>
		/// Gets default break type.
		/// </summary>
		protected override BreakType DefaultBreakType
		{
			get
			{
				return BreakType.None;
			}
		}


		public override bool FontPadding
		{
			get 
			{
				return base.FontPadding;
			}
			set 
			{
				// A padding change alters the text width, so the auto width is recomputed, but
				// only when the value actually changes.
				if (base.FontPadding != value) {
					base.FontPadding = value;
					LabelElement.RefreshAutoWidth();
				}
			}
		}


		/// <summary>
		/// Gets or sets a value indicating whether the label uses the style 
		/// specified in the HTML string style attribute.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("InputHtmlLabel.UseHtmlStyle", "Indicates whether the InputHtmlLabel uses the style specified in the HTML string style attribute.")]
		[DefaultValue(false)]
		public bool UseHtmlStyle
		{
			get {return LabelElement.SuppressStyle;}
			set {LabelElement.SuppressStyle = value;}
		}


		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool TabStop
		{
			get {return base.TabStop;}
			set {}
		}



		/// <summary>
		/// Fires when the user clicks a hyperlink within a <see cref="C1.Win.BrataRel.InputHtmlLabel"/> component.
		/// </summary>
		[C1Category("Action")]
		[C1Description("InputHtmlLabel.LinkClicked", "Fires when the user clicks a hyperlink within an InputHtmlLabel component.")]
		public event LinkClickedEventHandler LinkClicked;

		/// <summary>
		/// Raises the <see cref="LinkClicked"/> event.
		/// </summary>
		/// <param name="e">A <see cref="LinkClickedEventArgs"/> that contains the text of the link label.</param>
		protected virtual void OnLinkClicked(LinkClickedEventArgs e)
		{
			if (LinkClicked != null)
				LinkClicked(this, e);
		}


		internal void RaiseLinkClicked(LinkClickedEventArgs e)
		{
			if (!IsDisposed)
				OnLinkClicked(e);
		}


		/// <summary>
		/// InputHtmlLabel doesn't fire the Validating event.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new event CancelEventHandler Validating;

		/// <summary>
		/// InputHtmlLabel doesn't fire the Validated event.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new event EventHandler Validated;

		/// <summary>
		/// InputHtmlLabel doesn't fire the KeyDown event.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new event KeyEventHandler KeyDown;

		/// <summary>
		/// InputHtmlLabel doesn't fire the KeyPress event.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new event KeyPressEventHandler KeyPress;

		/// <summary>
		/// InputHtmlLabel doesn't fire the KeyUp event.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new event KeyEventHandler KeyUp;

		/// <summary>
		/// InputHtmlLabel doesn't fire the GotFocus event.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new event EventHandler GotFocus;

		/// <summary>
		/// InputHtmlLabel doesn't fire the LostFocus event.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new event EventHandler LostFocus;


		/// <summary>
		/// InputHtmlLabel doesn't fire the ChangeCommitted event.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new event EventHandler ChangeCommitted;

		/// <summary>
		/// InputHtmlLabel doesn't fire the ChangeCanceled event.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new event EventHandler ChangeCanceled;

		/// <summary>
		/// Supports the .NET Framework infrastructure and is not intended 
		/// to be used directly from your code.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override NewItemType GetItemType()
		{
			return NewItemType.InputHtmlLabel;
		}

		// used to handle link clicking
		internal override void RaiseMouseDown(MouseEventArgs e)
		{
			if (!IsDisposed)
			{
				C1.Framework.Element hit = null;
				// Hit testing is skipped when the element is disabled, so a disabled label never
				// reports a link click.
				if (XInputElement.IsEnabled)
					hit = InputPanel.HitTest();
				if (hit != null && hit.Parent != null)
				{
					C1.Framework.ElementList siblings = hit.Parent.Children;
					// The scan goes back from the hit element through its siblings. The first
					// hyperlink marker found decides: a start marker means the click fell inside
					// that link, and an end marker means it fell after a closed link.
					for (int pos = siblings.IndexOf(hit); pos >= 0; pos--)
					{
						C1.Framework.Html.HyperlinkElement link = siblings[pos] as C1.Framework.Html.HyperlinkElement;
						if (link != null)
						{
							if (!link.Start)
								break; // found end link -> not clicked
							RaiseLinkClicked(new LinkClickedEventArgs(e.Button, e.Location, link.HRef, link.Target));
							// Returning here stops any further mouse handling in this method once
							// a link click has been raised.
							return; // raised event -> do not fire mouse events
						}
					}
				}
			}

			// OnMouseDown is raised after the link check, so a press on a link raises only
			// LinkClicked.
			if (!IsDisposed)
				base.RaiseMouseDown(e);
		}


		//****************************************************************
		#region ** fields and properties

		private ApplyHtmlLabelElement LabelElement
		{
			get {return (ApplyHtmlLabelElement)XInputElement;}
		}

		#endregion ** fields and properties
	}
}
