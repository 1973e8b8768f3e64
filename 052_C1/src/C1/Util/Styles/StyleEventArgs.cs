using System;

namespace C1.Util.Styles
{
	/// <summary>
	/// Provides information about changes to a <see cref="Style"/>.
	/// </summary>
	internal class StyleEventArgs : EventArgs
	{
		/// <summary>Gets the style where the event originated.</summary>
		public readonly Style style;

		/// <summary>Gets the name of the changed attribute.</summary>
		public readonly string attName;

		/// <summary>Gets the old value of the changed attribute.</summary>
		public readonly object oldValue;

		/// <summary>Gets the new value of the changed attribute.</summary>
		public readonly object newValue;

		/// <summary>
		/// Creates a new instance of the <see cref="StyleEventArgs"/> class.
		/// </summary>
		/// <param name="style">The style that originated the event.</param>
		/// <param name="attName">The name of the attribute that has changed.</param>
		/// <param name="oldValue">The old value of the attribute.</param>
		/// <param name="newValue">The new value of the attribute.</param>
		public StyleEventArgs(Style style, string attName, object oldValue, object newValue)
		{
			// Fields are readonly, so the values are fixed once the instance is built; handlers
			// can read them but cannot change them.
			this.style = style;
			this.attName = attName;
			this.oldValue = oldValue;
			this.newValue = newValue;
		}

		/// <summary>
		/// Creates a new instance of the <see cref="StyleEventArgs"/> class.
		/// </summary>
		public StyleEventArgs()
		{
			// All members are null here. Handlers must allow for a missing style, attribute name
			// and values.
			this.style = null;
			this.attName = null;
			this.oldValue = null;
			this.newValue = null;
		}

		/// <summary>
		/// Creates a new instance of the <see cref="StyleEventArgs"/> class.
		/// </summary>
		/// <param name="attName">The name of the attribute that has changed.</param>
		public StyleEventArgs(string attName)
		{
			// Only the attribute name is known; style and both values stay null, so handlers
			// cannot compare old and new values.
			this.style = null;
			this.attName = attName;
			this.oldValue = null;
			this.newValue = null;
		}
	}
}
namespace C1.Util.Styles
{
    internal delegate void StyleEventHandler(object sender, StyleEventArgs e);
}
