using System.Collections;
using C1.Win.C1Chart3D;

[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
// EN: Collection of event maps
internal class EventMapCollection : CollectionBase
{
	internal EventMapCollection() : base()
	{
	}

	// Represents the entry at the specified index of the EventMapCollection
	[System.Runtime.CompilerServices.IndexerName("a")]
	public EventMap this[int i]
	{
		get { return ((EventMap)(List[i])); }
	}

	#region Methods

	// EN: Add an event map
	internal void AddMap(EventMap value)
	{
		this.List.Add(value);
	}

	// Finds the action corresponding to an event
	internal ActionEnum ResolveAction(InputContext context, bool dragging)
	{
		foreach (EventMap map in this.List)
		{
			ActionEnum action = map.Resolve(context);
			// While a drag is active a start match is skipped and the search continues, so a later
			// map can still claim the event.
			if (action == ActionEnum.ModifyStart & dragging) continue;
			// First non-None match wins, so list order decides precedence.
			if (action != ActionEnum.None) return action;
		}
		return ActionEnum.None;
	}

	// Checks whether an event map exists in the collection.
	public bool ContainsMap(EventMap value)
	{
		return List.Contains(value);
	}

	// Copies the event maps to an array, starting at a particular array index.
	public void CopyMapsTo(EventMap[] array, int index)
	{
		this.List.CopyTo(array, index);
	}

	// Returns the index of an event map in the collection.
	public int IndexOfMap(EventMap value)
	{
		return this.List.IndexOf(value);
	}

	// Inserts an event map at a particular index.
	public void InsertMap(int index, EventMap value)
	{
		this.List.Insert(index, value);
	}

	// Adds an event map to the end of the collection and returns its index.
	public int Append(EventMap value)
	{
		return this.List.Add(value);
	}

	// Removes an event map from the collection.
	public void RemoveMap(EventMap valuem)
	{
		this.List.Remove(valuem);
	}

	#endregion
}
