/*
 * Holds one paragraph tab stop (a position, an alignment and a fill character) and writes and
 * reads it through the native serializer. Serialization always writes the position, but writes the
 * alignment and fill character only when they differ from Left and a space. Deserialization reads
 * fields one by one and dispatches each on its field id. The public constructors and the Position
 * setter reject auto units.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace C1.TalreNex
{
	/// <summary>
	/// Represents a <see cref="ParaStyle"/> tab position.
	/// </summary>
	[ClassSerialization(true)]
	internal class TabPosition : NativeSerialization.IC1NativeSerializable
	{
		/// <summary>
		/// Sets only the default alignment and fill character; _position keeps its default Unit
		/// value, and the auto check done by the public constructors is skipped.
		/// </summary>
		internal TabPosition()
		{
			_alignment = TabAlignmentEnum.Left;
			_fillChar = c_DefFillChar;
		}

		public TabPosition(Unit position)
			: this(position, TabAlignmentEnum.Left)
		{
		}

		public TabPosition(Unit position, TabAlignmentEnum alignment)
			: this(position, alignment, c_DefFillChar)
		{
		}

		public TabPosition(Unit position, TabAlignmentEnum alignment, char fillChar)
		{
			// This check and the one in the Position setter keep auto units out of _position on
			// these paths.
			if (position.IsAuto)
				throw new Exception("The tab position can't be specified as auto.");
			this._position = position;
			_alignment = alignment;
			_fillChar = fillChar;
		}

		#region serialization

		[XmlAttribute("Position")]
		private Unit _position;

		internal const TabAlignmentEnum c_DefTabAlignment = TabAlignmentEnum.Left;
		[XmlAttribute("Alignment"), DefaultValue(TabAlignmentEnum.Left)]
		private TabAlignmentEnum _alignment;

		internal const char c_DefFillChar = ' ';
		[XmlAttribute("FillChar"), DefaultValue(c_DefFillChar)]
		private char _fillChar;

		internal virtual void NS_Serialize(NativeWriter writer)
		{
			// For example, a Center tab with a space fill writes the position and alignment fields
			// but not the fill character.
			writer.WriteSerializableField(c_pidPosition, _position);

			writer.WriteVarInt64FieldIfChanged(c_pidAlignment, (int)_alignment, (int)c_DefTabAlignment);

			writer.WriteCharFieldIfChanged(c_pidFillChar, _fillChar, c_DefFillChar);
		}

		internal virtual void NS_Deserialize(NativeReader reader)
		{
			// Keeps reading fields until ReadFlag returns false.
			while (reader.ReadFlag())
				NS_DeserializeProp(reader);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal const int c_pidFirst = 1;
		#region private prop handling
		private const int c_pidPosition = 1;
		private const int c_pidAlignment = 2;
		private const int c_pidFillChar = 3;
		#endregion private prop handling
		internal virtual void NS_DeserializeProp(NativeReader reader)
		{
			// Ids with no matching case are left unread by this method and do not change any
			// field.
			switch (reader.Position)
			{
				case c_pidPosition:
					reader.ReadSerializable(ref _position);
					break;
				case c_pidAlignment:
					_alignment = (TabAlignmentEnum)(int)reader.ReadVarInt64();
					break;
				case c_pidFillChar:
					_fillChar = reader.ReadChar();
					break;
			}
		}

		#region IC1NativeSerializable Members

		void NativeSerialization.IC1NativeSerializable.Serialize(NativeWriter writer)
		{
			NS_Serialize(writer);
		}

		void NativeSerialization.IC1NativeSerializable.Deserialize(NativeReader reader)
		{
			NS_Deserialize(reader);
		}

		#endregion
		#endregion serialization

		/// <summary>
		/// Copies all three fields directly, without the auto check; source must not be null.
		/// </summary>
		public void AssignFrom(TabPosition source)
		{
			this._position = source._position;
			_alignment = source._alignment;
			this._fillChar = source._fillChar;
		}

		#region public properties

		public Unit Position
		{
			get
			{
				return _position;
			}
			set
			{
				if (value.IsAuto)
					throw new Exception("The tab position can't be specified as auto.");
				this._position = value;
			}
		}

		public TabAlignmentEnum Alignment
		{
			get
			{
				return _alignment;
			}
			set
			{
				_alignment = value;
			}
		}

		public char FillChar
		{
			get
			{
				return _fillChar;
			}
			set
			{
				this._fillChar = value;
			}
		}

		#endregion public properties
	}
}
