using System.Drawing;

namespace C1.TalreNex
{
	/// <summary>
	/// Marks the context in which a style property is looked up (passed through the lookups, may be null).
	/// </summary>
	internal class PropertyContext
	{
	}

	/// <summary>
	/// An object that owns a <see cref="Style"/>: style lookups ask it for property values and climb to
	/// its ambient parent for ambient properties.
	/// </summary>
	internal interface IStyleOwner
	{
		bool HasStyle { get; }
		Style Style { get; }
		IStyleOwner AmbientParent { get; }
		Dictionary Dictionary { get; }
		object GetProp(int propKey, PropertyContext context);
		object GetAmbientPropValue(int propKey, PropertyContext context);
		object GetNonAmbientPropValue(int propKey, PropertyContext context);
	}

	/// <summary>
	/// Owner of an owned collection: told before and after each change of the collection.
	/// </summary>
	internal interface ICollectionOwner
	{
		void OnClear(object collection);
		void OnClearComplete(object collection);
		void OnInsert(object collection, int index, object item);
		void OnInsertComplete(object collection, int index, object item);
		void OnRemove(object collection, int index, object item);
		void OnRemoveComplete(object collection, int index, object item);
		void OnSet(object collection, int index, object oldItem, object newItem);
		void OnSetComplete(object collection, int index, object oldItem, object newItem);
	}

	/// <summary>An item of an owned collection; the collection sets its owner on insert and clears it on remove.</summary>
	internal interface IOwnedCollectionItem
	{
		object Owner { get; set; }
	}

	/// <summary>A place in a document that a link or an outline node can point at.</summary>
	public interface IDocumentLocation
	{
	}

	/// <summary>An object whose dictionary items (images, icons) are looked up by name.</summary>
	internal interface IDictionaryItemLinkOwner
	{
		Dictionary Dictionary { get; }
	}

	/// <summary>The children list of a render object.</summary>
	internal interface IRenderObjectList
	{
		RenderObject Owner { get; }
		int Count { get; }
		RenderObject this[int index] { get; }
		int IndexOf(RenderObject ro);
		void Register(RenderObject ro, string name);
	}

	/// <summary>Image alignment properties of a style; each can be unset (inherited) and reset.</summary>
	internal interface IImageAlign
	{
		ImageAlignHorzEnum AlignHorz { get; set; }
		string AlignHorzExpr { get; set; }
		ImageAlignVertEnum AlignVert { get; set; }
		string AlignVertExpr { get; set; }
		bool BestFit { get; set; }
		bool KeepAspectRatio { get; set; }
		string KeepAspectRatioExpr { get; set; }
		bool StretchHorz { get; set; }
		string StretchHorzExpr { get; set; }
		bool StretchVert { get; set; }
		string StretchVertExpr { get; set; }
		bool TileHorz { get; set; }
		string TileHorzExpr { get; set; }
		bool TileVert { get; set; }
		string TileVertExpr { get; set; }
		bool HasAlignHorz { get; }
		bool HasAlignVert { get; }
		bool HasKeepAspectRatio { get; }
		bool HasStretchHorz { get; }
		bool HasStretchVert { get; }
		bool HasTileHorz { get; }
		bool HasTileVert { get; }
		void ResetAlignHorz();
		void ResetAlignVert();
		void ResetKeepAspectRatio();
		void ResetStretchHorz();
		void ResetStretchVert();
		void ResetTileHorz();
		void ResetTileVert();
		void ResetAll();
	}

	/// <summary>Grid lines of a style; each can be unset (inherited) and reset.</summary>
	internal interface IGridLines
	{
		LineDef All { set; }
		LineDef Bottom { get; set; }
		string BottomExpr { get; set; }
		LineDef Horz { get; set; }
		string HorzExpr { get; set; }
		LineDef Left { get; set; }
		string LeftExpr { get; set; }
		LineDef Right { get; set; }
		string RightExpr { get; set; }
		LineDef Top { get; set; }
		string TopExpr { get; set; }
		LineDef Vert { get; set; }
		string VertExpr { get; set; }
		bool HasLeft { get; }
		bool HasTop { get; }
		bool HasRight { get; }
		bool HasBottom { get; }
		bool HasVert { get; }
		bool HasHorz { get; }
		void ResetLeft();
		void ResetTop();
		void ResetRight();
		void ResetBottom();
		void ResetVert();
		void ResetHorz();
		void ResetAll();
	}

	/// <summary>Borders of a style; each can be unset (inherited) and reset.</summary>
	internal interface IBorders
	{
		LineDef All { set; }
		LineDef Bottom { get; set; }
		string BottomExpr { get; set; }
		LineDef Left { get; set; }
		string LeftExpr { get; set; }
		Unit RadiusX { get; set; }
		Unit RadiusY { get; set; }
		LineDef Right { get; set; }
		string RightExpr { get; set; }
		LineDef Top { get; set; }
		string TopExpr { get; set; }
		bool HasLeft { get; }
		bool HasTop { get; }
		bool HasRight { get; }
		bool HasBottom { get; }
		bool HasRadiusX { get; }
		bool HasRadiusY { get; }
		void ResetLeft();
		void ResetTop();
		void ResetRight();
		void ResetBottom();
		void ResetRadiusX();
		void ResetRadiusY();
		void ResetAll();
	}

	/// <summary>Shadow of a style; each property can be unset (inherited) and reset.</summary>
	internal interface IShadow
	{
		float Angle { get; set; }
		string AngleExpr { get; set; }
		Color Color { get; set; }
		string ColorExpr { get; set; }
		Unit Distance { get; set; }
		string DistanceExpr { get; set; }
		float Size { get; set; }
		string SizeExpr { get; set; }
		float Transparency { get; set; }
		string TransparencyExpr { get; set; }
		bool HasAngle { get; }
		bool HasColor { get; }
		bool HasDistance { get; }
		bool HasSize { get; }
		bool HasTransparency { get; }
		void ResetAngle();
		void ResetColor();
		void ResetDistance();
		void ResetSize();
		void ResetTransparency();
		void ResetAll();
	}

	/// <summary>Offsets (padding, spacing) of a style; each side can be unset (inherited) and reset.</summary>
	internal interface IOffsets
	{
		Unit All { set; }
		Unit Bottom { get; set; }
		string BottomExpr { get; set; }
		Unit Left { get; set; }
		string LeftExpr { get; set; }
		Unit Right { get; set; }
		string RightExpr { get; set; }
		Unit Top { get; set; }
		string TopExpr { get; set; }
		bool HasLeft { get; }
		bool HasTop { get; }
		bool HasRight { get; }
		bool HasBottom { get; }
		void ResetLeft();
		void ResetTop();
		void ResetRight();
		void ResetBottom();
		void ResetAll();
	}
}

/// <summary>An object that writes its format version ahead of its data.</summary>
internal interface IFormatVersioned
{
	VersionPair GetVersionNumberValue();
}
