using System.ComponentModel;
using System.Xml.Serialization;

namespace C1.TalreNex
{
	#region RenderEmpty class

	/// <summary>
	/// Encapsulates an empty object which can be used as a space/page breaker.
	/// </summary>
	class RenderEmpty : RenderObject
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="C1.TalreNex.RenderEmpty"/> class.
		/// </summary>
		/// <overload>C1.TalreNex.RenderEmpty.#ctor</overload>
		public RenderEmpty()
			: this((C1PrintDocument)null)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="C1.TalreNex.RenderEmpty"/> class
		/// with the given size.
		/// </summary>
		/// <param name="width">Width of the new empty object.</param>
		/// <param name="height">Height of the new empty object.</param>
		/// <overload>C1.TalreNex.RenderEmpty.#ctor(Unit width, Unit height)</overload>
		public RenderEmpty(Unit width, Unit height)
			: this((C1PrintDocument)null)
		{
			// Width and height are set after the ownerless constructor has run, so a sized spacer
			// has no document until it is added to one.
			Width = width;
			Height = height;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="C1.TalreNex.RenderEmpty"/> class
		/// with the given height.
		/// </summary>
		/// <param name="height">Height of the new empty object.</param>
		/// <overload>C1.TalreNex.RenderEmpty.#ctor(Unit height)</overload>
		public RenderEmpty(Unit height)
			: this((C1PrintDocument)null)
		{
			// Only the height is set; the width stays at the default.
			Height = height;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="C1.TalreNex.RenderEmpty"/> class
		/// with the given owner object.
		/// </summary>
		/// <param name="owner">The C1PrintDocument object which owns this render object.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderEmpty(C1PrintDocument owner) : base(owner)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="C1.TalreNex.RenderEmpty"/> class
		/// with the given break behavior.
		/// </summary>
		/// <param name="breakType">Break behavior after the empty object.</param>
		/// <overload>C1.TalreNex.RenderEmpty.#ctor(BreakEnum breakType)</overload>
		public RenderEmpty(BreakEnum breakType)
			: this((C1PrintDocument)null)
		{
			// The break is applied after this object, which lets an empty object serve as a page
			// breaker.
			this.BreakAfter = breakType;
		}

		#region RenderObject overrides

		/// <summary>
		/// The copy is created in the same document as this object.
		/// </summary>
		protected override RenderObject CreateSame()
		{
			return new RenderEmpty(Document);
		}
		#endregion (RenderObject overrides)
	}
	#endregion (RenderEmpty class)
}
