using System;
using System.Collections.Generic;
using System.Drawing;
using C1.Win.BeldaTor.Util;
using C1.Win.Interop;

namespace C1.Win.BeldaTor
{
	/// <summary>
	/// A block of fixed height whose children sit at their own <see cref="RenderObject.Left"/>,
	/// <see cref="RenderObject.Top"/> and <see cref="RenderObject.Width"/>; it is kept whole on one page.
	/// </summary>
	public class RenderArea : RenderObject
	{
		public RenderArea(double height)
		{
			Height = height;
		}

		public double Height { get; set; }

		internal override void CreateFragments(Graphics g, double width, List<RenderFragment> result)
		{
			var fragment = new RenderAreaFragment(this) { Height = Height };
			foreach (RenderObject child in Children)
			{
				var childFragments = new List<RenderFragment>();
				child.CreateFragments(g, child.Width > 0 ? child.Width : width - child.Left, childFragments);
				double y = child.Top;
				foreach (RenderFragment f in childFragments)
				{
					f.Bounds = new Rect(child.Left, y, child.Width > 0 ? child.Width : width - child.Left, f.Height);
					fragment.Children.Add(f);
					y += f.Height;
				}
			}
			result.Add(fragment);
		}
	}

	/// <summary>
	/// The fragment of a render area: its children's fragments, placed relative to its top left corner.
	/// </summary>
	public class RenderAreaFragment : RenderFragment
	{
		readonly List<RenderFragment> _children = new List<RenderFragment>();

		public RenderAreaFragment(RenderArea renderObject)
			: base(renderObject)
		{
		}

		public IList<RenderFragment> Children { get { return _children; } }

		public override RenderFragment CreateSame()
		{
			return new RenderAreaFragment((RenderArea)RenderObject);
		}

		protected override void DrawContent(C1Graphics graphics, ref FragmentDrawParams fdp)
		{
			foreach (RenderFragment f in _children)
				f.Draw(graphics, new C1.Win.Interop.Point(fdp.ContentBoundsPx.Left, fdp.ContentBoundsPx.Top));
		}
	}
}
