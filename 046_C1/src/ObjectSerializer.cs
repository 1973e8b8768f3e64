/*
 * Contract for type-specific serializers: WriteValue sends a value to a NativeWriter, and
 * ReadValue fills a value by ref.
 */
using System;

internal abstract class ObjectSerializer
{
	#region Member Types

	public abstract void WriteValue(NativeWriter writer, object value, bool serializing);

	public abstract void ReadValue(NativeReader reader, Type valueType, int dataVersion, ref object value);

	#endregion Member Types
}
