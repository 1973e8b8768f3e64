namespace C1.Win.BeldaTor
{
	/// <summary>
	/// Represents a collection of <see cref="Parameter"/> objects.
	/// </summary>
	public class ParameterCollection : NamedCollection<Parameter>
	{
		/// <summary>
		/// Determines whether the collection contains at least one parameter which should not be hidden.
		/// </summary>
		/// <returns>True if the collection contains at least one parameter which is not hidden; otherwise, false.</returns>
		public bool ContainsVisibleParameters()
		{
			// An empty collection returns false, so callers can skip prompting when every
			// parameter is hidden or none exist.
			foreach (var p in this)
			{
				if (!p.Hidden)
					return true;
			}
			return false;
		}
	}
}
