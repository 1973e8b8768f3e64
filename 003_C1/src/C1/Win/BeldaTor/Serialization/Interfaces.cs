/*
 * Contracts for the serializer: an object writes itself to a writer and reads itself from a
 * reader, or a separate property table does either for it, and a collection takes read items
 * through Add.
 */
using System.ComponentModel;

namespace C1.Win.BeldaTor.Serialization
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public interface IC1FormatVersionProvider
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		C1FormatVersion GetFormatVersion();
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public interface IC1PropsTable
	{
		/// <summary>
		/// The object comes in as an argument, so one table instance can handle many objects.
		/// </summary>
		void Serialize(C1WriterBase writer, IC1Serializable obj);
		void Deserialize(C1ReaderBase reader, IC1Serializable obj);
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public interface IC1Serializable
	{
		void Serialize(C1WriterBase writer);
		void Deserialize(C1ReaderBase reader);
		void ReadProp(C1ReaderBase reader);
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public interface IC1SerializableCollection
	{
		void Add(object obj);
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public delegate object ReadUnknownObjectDelegate(C1ReaderBase reader, string typeName);
}
