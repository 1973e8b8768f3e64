namespace DALRINOR.Common.DB.PCL
{
	/// <summary>
	/// A model kept in association with an asset.
	/// </summary>
	public interface IAssociatedModel
	{
		/// <summary>The model a new association with the asset starts with.</summary>
		object DefaultModel(int assetID);
	}

	/// <summary>
	/// A model kept in association with an asset, that gives the model a new association starts with.
	/// </summary>
	public interface IAssociatedModel<T> : IAssociatedModel
	{
		T DefaultModel(int assocationID);
	}

	/// <summary>
	/// An item of a list from which some items are included.
	/// </summary>
	public interface IIncludeableList
	{
		bool IsIncluded { get; set; }
	}

	/// <summary>
	/// An item whose label is worked out from its values.
	/// </summary>
	public interface IDynamicLabel
	{
		string DisplayLabel { get; }
	}

	/// <summary>
	/// A model that is edited in place and written back by its own service: the IEditableObject
	/// members begin, undo and commit an edit.
	/// </summary>
	public interface IDatabaseModelService : System.ComponentModel.IEditableObject
	{
	}
}
