using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace C1.TalreNex
{
	#region RenderArea class

	/// <summary>
	/// Encapsulates a rectangular area with child objects.
	/// By default the width of the area is the width of its parent object.
	/// </summary>
	class RenderArea : RenderObject
	{
		#region Private serialization fields and constants

		/// <summary>
		/// Both headers reference objects that the setters keep among this area's own children;
		/// they are serialized as object references under the ids below.
		/// </summary>
		[XmlAttribute("HeaderVert"), FieldMarker]
		private RenderObject _headerVert = null;
		[XmlAttribute("HeaderHorz"), FieldMarker]
		private RenderObject _headerHorz = null;
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal const int HeaderVertTag = 0x3e9;
		/// <summary>
		/// The ids are looked up in this class's property space; the base class handles every id
		/// not matched here. idHeaderVert equals HeaderVertTag.
		/// </summary>
		private const int idHeaderVert = 0x3e9;
		private const int idHeaderHorz = 0x3ea;
		#endregion Private serialization fields and constants

		/// <summary>
		/// Initializes a new instance of the <see cref="C1.TalreNex.RenderArea"/> class.
		/// </summary>
		public RenderArea()
			: this(null)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="C1.TalreNex.RenderArea"/> class.
		/// </summary>
		/// <param name="owner">The C1PrintDocument object which owns this render object.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderArea(C1PrintDocument owner) : base(owner)
		{
		}

		#region Serialization
		internal override void NS_Serialize(NativeWriter writer)
		{
			base.NS_Serialize(writer);
			// Each header is written with its id, so the reader matches values by id rather than
			// by the order they were written.
			writer.SerializedObject(idHeaderVert, this._headerVert);
			writer.SerializedObject(idHeaderHorz, this._headerHorz);
		}

		internal override void NS_DeserializeProp(NativeReader reader)
		{
			// Any id other than the two header ids goes to the base class, so base properties
			// still deserialize.
			switch (reader.Position)
			{
				case idHeaderVert:
					reader.ReadIntoObject(delegate(object v) { this._headerVert = (RenderObject)v; });
					break;
				case idHeaderHorz:
					reader.ReadIntoObject(delegate(object v) { this._headerHorz = (RenderObject)v; });
					break;
				default:
					base.NS_DeserializeProp(reader);
					break;
			}
		}
		#endregion Serialization

		#region Internal helpers

		/// <summary>
		/// Maps a header of obj to the child of this area at the same index. For example, if the
		/// source header is obj.Children[2], the result is this.Children[2]. The result is null
		/// when value is null, when this area has no children, or when the index is outside this
		/// area's children.
		/// </summary>
		private void AssignChildObject(RenderArea obj, RenderObject value, out RenderObject result)
		{
			if (value == null || !HasChildren)
			{
				result = null;
				return;
			}

			int index = obj.Children.IndexOf(value);
			if ((index >= 0) && (index < this.Children.Count))
				result = this.Children[index];
			else
				result = null;
		}
		#endregion Internal helpers

		#region Private RenderObject overrides

		protected override RenderObject CreateSame()
		{
			return new RenderArea(Document);
		}
		protected override int GetDefaultFlags()
		{
			// Adds flag bits 1 and 2 to the base defaults.
			return base.GetDefaultFlags() | 2 | 1;
		}
		protected override SplitBehaviorEnum DefaultSplitHorzBehavior()
		{
			return SplitBehaviorEnum.SplitIfNeeded;
		}
		protected override SplitBehaviorEnum GetDefaultSplitVertBehavior()
		{
			return SplitBehaviorEnum.SplitIfNeeded;
		}
		protected override C1.TalreNex.Unit GetDefaultWidth()
		{
			// By default the area is as wide as its parent.
			return new Unit((LengthBase)LengthRef.Predefined.ParentWidth);
		}
		#endregion (RenderObject overrides)

		#region Public methods overrides

		/// <summary>
		/// This method is used to assign property values from the specified RenderObject object
		/// to the current RenderObject object.
		/// Headers of the source area are mapped to the child objects of this area at the same positions.
		/// </summary>
		/// <param name="obj">The RenderObject to copy property values from.</param>
		public override void AssignFrom(
			RenderObject obj,
			bool newRefs, bool assignContent, bool assignStyle, bool assignName, bool assignAnchors,
			bool setContent)
		{
			// The base copy runs first. Header mapping then uses this area's children as they are
			// after that copy.
			base.AssignFrom(
				obj,
				newRefs, assignContent, assignStyle, assignName, assignAnchors, setContent);

			RenderArea source = obj as RenderArea;
			if (source != null)
			{
				AssignChildObject(source, source.VertHeader, out _headerVert);
				AssignChildObject(source, source.HorzHeader, out _headerHorz);
			}
		}
		#endregion Public methods overrides

		#region Public properties

		/// <summary>
		/// Gets or sets the child object used as the vertical header of this area.
		/// An object that is not yet a child of this area is added to its children.
		/// </summary>
		public RenderObject VertHeader
		{
			get
			{
				return _headerVert;
			}
			set
			{
				// Assigning the current header again does nothing, so the object is not added to
				// the children a second time.
				if (System.Object.ReferenceEquals(_headerVert, value))
					return;

				// An object that belongs to another parent is rejected. An object with no parent
				// is accepted and adopted below. Setting null clears the header but leaves the
				// previous object among the children.
				if (value != null && value.Parent != null && !System.Object.ReferenceEquals(value.Parent, this))
					throw new ArgumentException("Only child object of RenderArea can be specified as its header.");

				_headerVert = value;
				// The header is stored before it is added, so it is already set when Children.Add
				// runs.
				if (_headerVert != null && !System.Object.ReferenceEquals(_headerVert.Parent, this))
					Children.Add(_headerVert);
			}
		}

		/// <summary>
		/// Gets or sets the child object used as the horizontal header of this area.
		/// An object that is not yet a child of this area is added to its children.
		/// </summary>
		public RenderObject HorzHeader
		{
			get
			{
				return _headerHorz;
			}
			set
			{
				// Assigning the current header again does nothing, which avoids adding it twice.
				if (System.Object.ReferenceEquals(_headerHorz, value))
					return;

				// The same ownership rule applies as for VertHeader: only parentless objects or
				// this area's own children are allowed.
				if (value != null && value.Parent != null && !System.Object.ReferenceEquals(value.Parent, this))
					throw new ArgumentException("Only child object of RenderArea can be specified as its header.");

				_headerHorz = value;
				if (_headerHorz != null && !System.Object.ReferenceEquals(_headerHorz.Parent, this))
					Children.Add(_headerHorz);
			}
		}
		#endregion Public properties
	}
	#endregion (RenderArea class)
}
