/*
 * Describes a change to page numbering as a mode and an integer value. Apply turns the running
 * page number into the new one. ToString and Parse convert to and from the text "mode,value" used
 * by the nested type converter. The native serializer writes the mode as a variable-length integer
 * followed by the value as a 32-bit integer.
 */
using System;
using System.ComponentModel;
using C1.TalreNex.NativeSerialization;

namespace C1.TalreNex
{
	[TypeConverterAttribute(typeof(PageNumberingChange.PageNumberingChangeConverter))]
	internal class PageNumberingChange : IC1NativeSerializable
	{
		private PageNumberingChangeModeEnum	_mode;
		private int							_value;

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal const int SerialVersion = 1;

		internal PageNumberingChange()
		{
		}

		public PageNumberingChange(PageNumberingChangeModeEnum mode, int val)
		{
			_mode = mode;
			_value = val;
		}

		internal virtual void NS_Serialize(NativeWriter serializer)
		{
			// Fields are written without ids, so NS_Deserialize must read them in this same order.
			serializer.WriteVarInt64((int)_mode);
			serializer.WriteInt32(_value);
		}

		internal virtual void NS_Deserialize(NativeReader deserializer)
		{
			_mode = (PageNumberingChangeModeEnum)(int)deserializer.ReadVarInt64();
			_value = deserializer.ReadInt32();
		}

		public int Apply(int num)
		{
			// Restart replaces the number: Restart,1 applied to 7 gives 1. Increment adds to it:
			// Increment,2 applied to 7 gives 9. Any other mode returns the number unchanged.
			switch (_mode)
			{
				case PageNumberingChangeModeEnum.Restart:
					return _value;

				case PageNumberingChangeModeEnum.Increment:
					return num + _value;

				default:
					return num;
			}
		}

		public override string ToString()
		{
			return string.Format("{0},{1}", _mode, _value);
		}

		public static PageNumberingChange Parse(string s, bool throwException)
		{
			// Exactly one comma is required, as in "Restart,5"; text with none or with two is
			// rejected the same way as an unknown mode name or a non-integer value.
			var strs = s.Split(',');
			if (strs.Length != 2)
			{
				if (throwException)
					throw new Exception(string.Format("String [{0}] does not represent an instance of type [{1}].", s, typeof(PageNumberingChange).Name));
				else
					return null;
			}

			try
			{
				var mode = (PageNumberingChangeModeEnum)Enum.Parse(typeof(PageNumberingChangeModeEnum), strs[0]);
				var val = int.Parse(strs[1]);
				return new PageNumberingChange(mode, val);
			}
			catch
			{
				if (throwException)
					throw new Exception(string.Format("String [{0}] does not represent an instance of type [{1}].", s, typeof(PageNumberingChange).Name));
				else
					return null;
			}
		}

		public PageNumberingChangeModeEnum Mode
		{
			get { return _mode; }
		}

		public int Value
		{
			get { return _value; }
		}

		#region IC1NativeSerializable
		void IC1NativeSerializable.Serialize(NativeWriter serializer)
		{
			NS_Serialize(serializer);
		}

		void IC1NativeSerializable.Deserialize(NativeReader deserializer)
		{
			NS_Deserialize(deserializer);
		}
		#endregion

		public class PageNumberingChangeConverter : TypeConverterBase
		{
			public PageNumberingChangeConverter()
			{
			}

			protected override object ObjFromString(ITypeDescriptorContext context, string value)
			{
				// Passing true makes invalid text throw instead of yielding null.
				return PageNumberingChange.Parse(value, true);
			}

			protected override string StringFromObj(ITypeDescriptorContext context, object value)
			{
				if (value != null)
					return value.ToString();
				// A null value is shown as an empty string.
				return string.Empty;
			}
		}
	}
}
