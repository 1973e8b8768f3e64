using System.ComponentModel;
using C1.Win.BeldaTor.Serialization;

namespace C1.Win.BeldaTor
{
	/// <summary>
	/// Base class of the actions that a document's hyperlinks carry (open a report, sort, toggle an item...).
	/// An action stores itself through the properties table that <see cref="GetPropsTable"/> returns.
	/// </summary>
	public abstract class BeldaTorAction : IC1Serializable
	{
		/// <summary>
		/// Optional. Gets the C1PropsTable associated with the command.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual IC1PropsTable GetPropsTable()
		{
			return null;
		}

		void IC1Serializable.Serialize(C1WriterBase writer)
		{
			IC1PropsTable table = GetPropsTable();
			if (table != null)
				table.Serialize(writer, this);
		}

		void IC1Serializable.Deserialize(C1ReaderBase reader)
		{
			IC1PropsTable table = GetPropsTable();
			if (table != null)
				table.Deserialize(reader, this);
		}

		void IC1Serializable.ReadProp(C1ReaderBase reader)
		{
		}

		/// <summary>
		/// Properties table of an action type.
		/// </summary>
		internal abstract class PropsTable<T> : C1PropsTable<T> where T : BeldaTorAction
		{
		}
	}
}
