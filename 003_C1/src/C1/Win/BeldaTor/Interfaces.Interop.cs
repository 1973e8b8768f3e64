using System;
using System.ComponentModel;

namespace C1.Win.BeldaTor
{
	#region Interop interfaces

	[EditorBrowsable(EditorBrowsableState.Never)]
	public interface IStyleOwner  // __xamldoc
	{
		Style GetAmbientParentStyle();
		Style Style { get; }
		Dictionary Dictionary { get; }
	}

	/// <summary>
	/// Represents a class that is "owned" by some object,
	/// that is it not a stand -alone object, but part of a larger document.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public interface IOwnedObject // __xamldoc
	{
		/// <summary>
		/// Object that owns the current instance of the class.
		/// </summary>
		object Owner { get; set; }
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public interface IPageObject : ICloneableObject // __xamldoc
	{
		/// <summary>
		/// Gets the parent object of the current element.
		/// </summary>
		IPageObject Parent { get; }
	}

	public interface INotifyCollection
	{
		event NotifyCollectionEventHandler CollectionChanging;
		event NotifyCollectionEventHandler CollectionChanged;
	}

	public interface INotifyObject
	{
		event PropertyNotifyEventHandler PropertyChanging;
		event PropertyNotifyEventHandler PropertyChanged;
	}

	public delegate void NotifyCollectionEventHandler(object sender, NotifyCollectionEventArgs e);
	public delegate void PropertyNotifyEventHandler(object sender, PropertyNotifyEventArgs e);
	public delegate void PagesLoadedEventHandler(object sender, PagesLoadedEventArgs e);
	public delegate void SecurityErrorEventHandler(object sender, SecurityErrorEventArgs e);

	#endregion Interop interfaces
}
