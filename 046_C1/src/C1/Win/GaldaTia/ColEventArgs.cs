using System;

namespace C1.Win.GaldaTia
{
	/// <summary>
	/// Provides data for the column events of the grid (ColEdit, AfterColUpdate, ColWidthChanged ...).
	/// </summary>
	public class ColEventArgs : EventArgs
	{
		private int _colIndex;
		private C1DisplayColumn _column;

		internal ColEventArgs(int colIndex, C1DisplayColumn column)
		{
			_colIndex = colIndex;
			_column = column;
		}

		/// <summary>
		/// Gets the index of the column.
		/// </summary>
		public int ColIndex
		{
			get { return _colIndex; }
		}

		/// <summary>
		/// Gets the column.
		/// </summary>
		public C1DisplayColumn Column
		{
			get { return _column; }
		}
	}

	/// <summary>
	/// Provides data for the ColResize event; a handler can cancel the resize.
	/// </summary>
	public class ColResizeEventArgs : ColEventArgs
	{
		private bool _cancel;

		internal ColResizeEventArgs(int colIndex, C1DisplayColumn column)
			: base(colIndex, column)
		{
		}

		/// <summary>
		/// Gets or sets whether the resize is cancelled.
		/// </summary>
		public bool Cancel
		{
			get { return _cancel; }
			set { _cancel = value; }
		}
	}

	/// <summary>
	/// Provides data for the BeforeColUpdate event; a handler can cancel the update.
	/// </summary>
	public class BeforeColUpdateEventArgs : ColEventArgs
	{
		private object _oldValue;
		private bool _cancel;

		internal BeforeColUpdateEventArgs(int colIndex, object oldValue, C1DisplayColumn column)
			: base(colIndex, column)
		{
			_oldValue = oldValue;
		}

		/// <summary>
		/// Gets or sets the value the cell held before the edit.
		/// </summary>
		public object OldValue
		{
			get { return _oldValue; }
			set { _oldValue = value; }
		}

		/// <summary>
		/// Gets or sets whether the update is cancelled.
		/// </summary>
		public bool Cancel
		{
			get { return _cancel; }
			set { _cancel = value; }
		}
	}

	/// <summary>
	/// Provides data for the BeforeColEdit event; a handler can cancel the edit.
	/// </summary>
	public class BeforeColEditEventArgs : ColEventArgs
	{
		private char _keyChar;
		private bool _cancel;

		internal BeforeColEditEventArgs(int colIndex, char keyChar, C1DisplayColumn column)
			: base(colIndex, column)
		{
			_keyChar = keyChar;
		}

		/// <summary>
		/// Gets the character that started the edit ('\0' when none).
		/// </summary>
		public char KeyChar
		{
			get { return _keyChar; }
		}

		/// <summary>
		/// Gets or sets whether the edit is cancelled.
		/// </summary>
		public bool Cancel
		{
			get { return _cancel; }
			set { _cancel = value; }
		}
	}
}
