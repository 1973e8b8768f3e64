using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;

namespace C1.Win.BeldaTor
{
	/// <summary>
	/// An object of a document's content; the paginator lays its fragments out on pages.
	/// </summary>
	public abstract class RenderObject : IStyleOwner, IRenderObjectOwner, IDocumentObjectOwner
	{
		readonly Style _style;
		RenderObjectCollection _children;

		protected RenderObject()
		{
			_style = new Style();
			_style.Owner = this;
		}

		public string Name { get; set; }

		/// <summary>
		/// The document, layout or render object holding this object.
		/// </summary>
		public object Owner { get; set; }

		public RenderObject Parent { get { return Owner as RenderObject; } }

		public Style Style { get { return _style; } }

		/// <summary>
		/// The object's place inside a <see cref="RenderArea"/>, in document units; a width of 0
		/// takes the rest of the area's width.
		/// </summary>
		public double Left { get; set; }

		public double Top { get; set; }

		public double Width { get; set; }

		public C1Hyperlink Hyperlink { get; set; }

		public string ToolTip { get; set; }

		public RenderObjectCollection Children
		{
			get
			{
				if (_children == null)
					_children = new RenderObjectCollection(this);
				return _children;
			}
		}

		public BeldaTor Document
		{
			get
			{
				var owner = Owner as IDocumentObjectOwner;
				return owner != null ? owner.Document : null;
			}
		}

		/// <summary>
		/// Searches the children, depth first, for an object with the given name.
		/// </summary>
		public RenderObject FindChildObject(string name)
		{
			if (_children == null)
				return null;
			foreach (RenderObject ro in _children)
			{
				if (ro.Name == name)
					return ro;
				RenderObject found = ro.FindChildObject(name);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>
		/// Makes the fragments of this object for a width, each of which the paginator keeps whole
		/// on one page, with their heights. Children follow the object's own fragments.
		/// </summary>
		internal virtual void CreateFragments(Graphics g, double width, List<RenderFragment> result)
		{
			if (_children != null)
				foreach (RenderObject ro in _children)
					ro.CreateFragments(g, width, result);
		}

		#region IStyleOwner

		Style IStyleOwner.GetAmbientParentStyle()
		{
			var owner = Owner as IStyleOwner;
			if (owner != null)
				return owner.Style;
			BeldaTor doc = Document;
			return doc != null ? doc.Style : null;
		}

		Dictionary IStyleOwner.Dictionary
		{
			get
			{
				BeldaTor doc = Document;
				return doc != null ? doc.Dictionary : null;
			}
		}

		#endregion
	}

	/// <summary>
	/// The child objects of a render object; each added object gets the parent as owner.
	/// </summary>
	public class RenderObjectCollection : Collection<RenderObject>
	{
		readonly RenderObject _owner;

		internal RenderObjectCollection(RenderObject owner)
		{
			_owner = owner;
		}

		protected override void InsertItem(int index, RenderObject item)
		{
			if (item.Owner != null)
				throw new ArgumentException(Strings.ObjectAlreadyAddedToDocument);
			item.Owner = _owner;
			base.InsertItem(index, item);
		}

		protected override void RemoveItem(int index)
		{
			this[index].Owner = null;
			base.RemoveItem(index);
		}

		protected override void ClearItems()
		{
			foreach (RenderObject ro in this)
				ro.Owner = null;
			base.ClearItems();
		}
	}

	/// <summary>
	/// The body of a document: its objects follow one another from the top of the first page.
	/// </summary>
	public class DocumentBody : RenderObject
	{
		public void Clear()
		{
			Children.Clear();
		}
	}

	/// <summary>
	/// A part of a document that starts on a new page and has its own page layouts.
	/// </summary>
	public class RenderSection : RenderObject
	{
		readonly PageLayouts _pageLayouts;

		public RenderSection()
		{
			_pageLayouts = new PageLayouts();
			_pageLayouts.Owner = this;
		}

		public PageLayouts PageLayouts { get { return _pageLayouts; } }
	}
}
