using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using System.ComponentModel;
using System.Globalization;

namespace C1.Win.BrataRel
{
	/// <summary>
	/// Provides data for the BeforeContextMenuShow event.
	/// </summary>
	public class ContextMenuShowingEventArgs : System.EventArgs
	{
		private Point _location;
		private bool _handled;

		/// <summary>
		/// Initializes a new instance of the ContextMenuShowingEventArgs class.
		/// </summary>
		/// <param name="x">X position of the location point.</param>
		/// <param name="y">Y position of the location point.</param>
		public ContextMenuShowingEventArgs(int x, int y)
		{
			// The point is fixed at construction; X and Y only read from it, and no setter lets a
			// handler move the menu.
			_location = new Point(x, y);
		}
		#region Properties
		/// <summary>
		/// Returns location of the context menu.
		/// </summary>
		public Point Location
		{
			get { return _location; }
		}
		/// <summary>
		/// Returns X position of the context menu.
		/// </summary>
		public int X
		{
			get { return _location.X; }
		}
		/// <summary>
		/// Returns Y position of the context menu.
		/// </summary>
		public int Y
		{
			get { return _location.Y; }
		} 
		/// <summary>
		/// Gets or sets a value indicating whether the event is handled, and the control's standard event processing should not occur.
		/// </summary>
		public bool Handled
		{
			get { return _handled; }
			// Starts false; true tells the control not to show its own context menu.
			set { _handled = value; }
		}
		#endregion
	}
	/// <summary>
	/// Provides data for the ControlHostFromXmlNode event.
	/// </summary>
	public class ControlHostFromXmlNodeEventArgs : System.EventArgs
	{
		private System.Xml.XmlNode _sourceNode;
		private InputControlHost _destinationControlHost;

		/// <summary>
		/// Initializes a new instance of the ControlHostFromXmlNodeEventArgs class.
		/// </summary>
		public ControlHostFromXmlNodeEventArgs(System.Xml.XmlNode node)
		{
			_sourceNode = node;
		}
		#region Properties
		/// <summary>
		/// Returns the name of the XmlNode object being read.
		/// </summary>
		public string NodeName
		{
			// Reads the name from the stored node on each call, so this throws if the instance was
			// built with a null node.
			get { return _sourceNode.Name; }
		}

		/// <summary>
		/// Returns the XmlNode object being read.
		/// </summary>
		public System.Xml.XmlNode XmlNode
		{
			get { return _sourceNode; }
		}

		/// <summary>
		/// Gets or sets  the destination InputControlHost.
		/// </summary>
		public InputControlHost ControlHost
		{
			// Starts as null; a handler assigns the host built from the node, and null after the
			// event means no host was supplied.
			get { return _destinationControlHost; }
			set { _destinationControlHost = value; }
		}
		#endregion
	}
	/// <summary>
	/// Provides data for the InputNavigator events.
	/// </summary>
	public class InputNavigatorClickEventArgs : System.EventArgs
	{
		private InputNavigatorButton _button;
		private bool _handled;

		/// <summary>
		/// Initializes a new instance of the InputNavigatorClickEventArgs class.
		/// </summary>
		public InputNavigatorClickEventArgs(InputNavigatorButton button)
		{
			_button = button;
		}
	
		#region Properties
		/// <summary>
		/// Returns the button which was clicked.
		/// </summary>
		public InputNavigatorButton Button
		{
			get { return _button; }
		}
		/// <summary>
		/// Gets or sets a value indicating whether the event is handled, and the control's standard event processing should not occur.
		/// </summary>
		public bool Handled
		{
			get { return _handled; }
			// Starts false; setting it to true asks the control to skip its standard processing
			// for the clicked button.
			set { _handled = value; }
		}
		#endregion
	}
	/// <summary>
	/// Provides data for the RowIndexChanged event.
	/// </summary>
	public class InputNavigatorEditingEventArgs : System.EventArgs
	{
		private int _rowIndex;

		/// <summary>
		/// Initializes a new instance of the InputNavigatorEditingEventArgs class.
		/// </summary>
		public InputNavigatorEditingEventArgs(int rowIndex)
		{
			// The index is stored exactly as given, with no range check, so it may be any int.
			_rowIndex = rowIndex;
		}
	
		#region Properties
		/// <summary>
		/// Returns the index of the new active row.
		/// </summary>
		public int RowIndex
		{
			get { return _rowIndex; }
		}
		#endregion
	}
	/// <summary>
	/// Provides data for the ButtonError event.
	/// </summary>
	public class InputNavigatorErrorEventArgs : System.EventArgs
	{
		private InputNavigatorButton _button;
		private System.Exception _exception;
		private bool _handled;

		/// <summary>
		/// Initializes a new instance of the InputNavigatorErrorEventArgs class.
		/// </summary>
		public InputNavigatorErrorEventArgs(InputNavigatorButton button, System.Exception exception)
		{
			_button = button;
			_exception = exception;
		}

		#region Properties
		/// <summary>
		/// Returns the button which caused the error.
		/// </summary>
		public InputNavigatorButton Button
		{
			get { return _button; }
		}
		/// <summary>
		/// Returns the arguments of the error.
		/// </summary>
		public System.Exception Exception
		{
			// Holds whatever exception was passed to the constructor, with no null check.
			get { return _exception; }
		}
		/// <summary>
		/// Gets or sets a value indicating whether the event is handled, and the control's standard event processing should not occur.
		/// </summary>
		public bool Handled
		{
			get { return _handled; }
			// Setting this to true marks the exception as dealt with by the handler; it starts
			// false.
			set { _handled = value; }
		}
		#endregion//properties
	}
	/// <summary>
	/// Provides data for the ItemDeserialized event.
	/// </summary>
	public class ItemDeserializedEventArgs : System.EventArgs
	{
		private InputComponent _component;
		
		/// <summary>
		/// Initializes a new instance of the ItemDeserializedEventArgs class.
		/// </summary>
		public ItemDeserializedEventArgs(InputComponent component)
		{
			_component = component;
		}
		#region Properties
		/// <summary>
		/// Returns the component created by deserialization.
		/// </summary>
		public InputComponent Component
		{
			get { return _component; }
			// Unlike the other properties here this has a setter, so a handler can replace the
			// component that was deserialized.
			set { _component = value; }
		}
		#endregion
	}
	/// <summary>
	/// Provides data for the OnLinkClicked event.
	/// </summary>
	public class LinkClickedEventArgs : System.EventArgs
	{
		private System.Windows.Forms.MouseButtons _button; // the button that was pressed to initiate the event
		private string _hRef; // hypertext reference of the link
		private string _target; // specifies the target window or frame of the hyperlink
		private int _X;  // cursor's X location for the event handler
		private int _Y; // cursor's Y location for the event handler

		/// <summary>
		/// Initializes a new instance of the LinkClickedEventArgs class.
		/// </summary>
		public LinkClickedEventArgs( System.Windows.Forms.MouseButtons button, Point location, string hRef, string target )
		{
			_button = button;
			_hRef = hRef;
			_target = target;
			// Only the coordinates are kept, so Location returns a fresh copy each time.
			_X = location.X;
			_Y = location.Y;
		}
		#region Properties
		/// <summary>
		/// Gets the mouse button was pressed.
		/// </summary>
		public System.Windows.Forms.MouseButtons Button
		{
			get{ return _button; }
		}
		/// <summary>
		/// The location of the link clicked.
		/// </summary>
		public System.Drawing.Point Location
		{
			// A new Point is built on each call from the stored coordinates, so changing the
			// returned value does not alter this instance.
			get{ return new Point(_X,_Y); }
		}
		/// <summary>
		/// Gets or values X position of the link.
		/// </summary>
		public int X
		{
			get{ return _X; }
		}
		/// <summary>
		/// Gets or values Y position of the link.
		/// </summary>
		public int Y
		{
			get{ return _Y; }
		}
		/// <summary>
		/// Gets HREF attribute of the link.
		/// </summary>
		public string HRef
		{
			get { return _hRef; }
		}
		/// <summary>
		/// Gets TARGET attribute of the link.
		/// </summary>
		public string Target
		{
			get { return _target; }
		}
		#endregion
	}
	/// <summary>
	/// Provides data for the PrepareDateTimeFormat event.
	/// </summary>
	public class PrepareDateTimeFormatEventArgs : System.EventArgs
	{
		private System.Globalization.DateTimeFormatInfo _formatInfo;

		/// <summary>
		/// Only the library itself can create these, so the format object always comes from its own
		/// code.
		/// </summary>
		internal PrepareDateTimeFormatEventArgs(System.Globalization.DateTimeFormatInfo formatInfo)
		{
			_formatInfo = formatInfo;
		}
		#region Properties
		/// <summary>
		/// Returns the DateTimeFormatInfo that should be used to format dates.
		/// </summary>
		public System.Globalization.DateTimeFormatInfo DateTimeFormat
		{
			// Handlers change formatting by editing this object's properties in place; there is no
			// setter to swap in another instance.
			get { return _formatInfo; }
		}
		#endregion
	}
	/// <summary>
	/// Provides data for the PrepareNumberFormat event.
	/// </summary>
	public class PrepareNumberFormatEventArgs : System.EventArgs
	{
		private System.Globalization.NumberFormatInfo _formatInfo;

		internal PrepareNumberFormatEventArgs(System.Globalization.NumberFormatInfo formatInfo)
		{
			_formatInfo = formatInfo;
		}
		#region Properties
		/// <summary>
		/// Returns the NumberFormatInfo that should be used to format numbers.
		/// </summary>
		public System.Globalization.NumberFormatInfo NumberFormat
		{
			// As with dates, handlers edit this instance in place because the property has no
			// setter.
			get { return _formatInfo; }
		}
		#endregion
	}
	/// <summary>
	/// Provides data for the InputEditor events.
	/// </summary>
	public class SpinButtonClickEventArgs : System.EventArgs
	{
		private int _delta;
		private bool _handled;

		/// <summary>
		/// Initializes a new instance of the SpinButtonClickEventArgs class.
		/// </summary>
		public SpinButtonClickEventArgs(int delta)
		{
			// The sign and size are taken as given; nothing here limits the step to plus or minus
			// one.
			_delta = delta;
		}
		#region Properties
		/// <summary>
		/// Returns the delta of the spin.
		/// </summary>
		public int Delta
		{
			get { return _delta; }
		}
		/// <summary>
		/// Gets or sets a value indicating whether the event is handled, and the control's standard event processing should not occur.
		/// </summary>
		public bool Handled
		{
			get { return _handled; }
			// Starts false; set it to true to stop the control applying the delta itself.
			set { _handled = value; }
		}
		#endregion
	}
	/// <summary>
	/// ToolTipLinkClickedEventArgs
	/// </summary>
	public class ToolTipLinkClickedEventArgs : System.EventArgs
	{
		/// <summary>
		/// Same link data as LinkClickedEventArgs, but it carries no cursor position.
		/// </summary>
		private System.Windows.Forms.MouseButtons _button; // the button that was pressed to initiate the event
		private string _hRef; // hypertext reference of the link
		private string _target; // specifies the target window or frame of the hyperlink

		/// <summary>
		/// Initializes a new instance of the ToolTipLinkClickedEventArgs class.
		/// </summary>
		public ToolTipLinkClickedEventArgs( System.Windows.Forms.MouseButtons button, string hRef, string target )
		{
			_button = button;
			_hRef = hRef;
			_target = target;
		}
		#region Properties
		/// <summary>
		/// Gets the mouse button was pressed.
		/// </summary>
		public System.Windows.Forms.MouseButtons Button
		{
			get{ return _button; }
		}
		/// <summary>
		/// Gets HREF attribute of the link.
		/// </summary>
		public string HRef
		{
			get { return _hRef; }
		}

		/// <summary>
		/// Gets TARGET attribute of the link.
		/// </summary>
		public string Target
		{
			get { return _target; }
		}
		#endregion
	}
}
