using System;
using System.Drawing;
using C1.Win.BeldaTor.Util;
using C1.Win.Interop;
using Point = C1.Win.Interop.Point;

namespace C1.Win.BeldaTor
{
	/// <summary>
	/// Where and how a fragment is drawn: its content area in pixels of the target.
	/// </summary>
	public struct FragmentDrawParams
	{
		public Rect ContentBoundsPx;
	}

	/// <summary>
	/// What lies at a point of a fragment.
	/// </summary>
	public class HitTestInfo
	{
		public C1Hyperlink Hyperlink { get; set; }
		public string ToolTip { get; set; }

		/// <summary>
		/// The fragment at the point, or null.
		/// </summary>
		public RenderFragment Fragment { get; set; }

		/// <summary>
		/// The character at the point, or null off text.
		/// </summary>
		public BeldaTorTextPosition TextPosition { get; set; }

		public bool IsInsideText { get; set; }

		public PageArea PageArea { get; set; }

		/// <summary>
		/// Whether the other point lies on the same fragment and link (a press and its release).
		/// </summary>
		public bool IsSameArea(HitTestInfo other)
		{
			return other != null && other.Fragment == Fragment && other.Hyperlink == Hyperlink;
		}
	}

	/// <summary>
	/// The part of a render object placed on one page.
	/// </summary>
	public abstract class RenderFragment
	{
		readonly RenderObject _renderObject;

		protected RenderFragment(RenderObject renderObject)
		{
			_renderObject = renderObject;
		}

		public RenderObject RenderObject { get { return _renderObject; } }

		/// <summary>
		/// The fragment's place on its page, in document units.
		/// </summary>
		public Rect Bounds { get; internal set; }

		/// <summary>
		/// The height the fragment takes, set when it is made.
		/// </summary>
		internal double Height { get; set; }

		public abstract RenderFragment CreateSame();

		protected abstract void DrawContent(C1Graphics graphics, ref FragmentDrawParams fdp);

		/// <summary>
		/// Fills the background, draws the highlights over it and the content at the fragment's bounds
		/// moved by the offset.
		/// </summary>
		internal void Draw(C1Graphics graphics, Point offset, Action drawHighlights = null)
		{
			var fdp = new FragmentDrawParams { ContentBoundsPx = new Rect(Bounds.Left + offset.X, Bounds.Top + offset.Y, Bounds.Width, Bounds.Height) };
			graphics.FillRectangle(_renderObject.Style.BackColor, fdp.ContentBoundsPx);
			drawHighlights?.Invoke();
			DrawContent(graphics, ref fdp);
		}
	}

	/// <summary>
	/// A fragment showing the characters FirstCharIndex.. of a text object (Length -1: to its end).
	/// </summary>
	public abstract class RenderTextFragment : RenderFragment
	{
		protected RenderTextFragment(RenderObject renderObject)
			: base(renderObject)
		{
			Length = -1;
		}

		public int FirstCharIndex { get; internal set; }

		public int Length { get; internal set; }

		protected abstract void InternalBuildTextLayout(C1TextLayout tl);

		protected virtual void CalcHitTest(HitTestInfo hti, C1TextLayout.HitTestInfo tlht)
		{
		}

		public abstract bool HasText();

		public abstract string GetText();

		internal C1TextLayout BuildTextLayout()
		{
			var tl = new C1TextLayout();
			InternalBuildTextLayout(tl);
			return tl;
		}

		protected override void DrawContent(C1Graphics graphics, ref FragmentDrawParams fdp)
		{
			graphics.DrawTextLayout(BuildTextLayout(), fdp.ContentBoundsPx);
		}

		/// <summary>
		/// Tells what lies at a point given in the fragment's content area.
		/// </summary>
		public HitTestInfo HitTest(Graphics g, Point pt)
		{
			var hti = new HitTestInfo { ToolTip = RenderObject.ToolTip, Hyperlink = RenderObject.Hyperlink };
			int pos = BuildTextLayout().HitTest(g, pt.X);
			if (pos >= 0)
				CalcHitTest(hti, new C1TextLayout.HitTestInfo { TextPosition = FirstCharIndex + pos });
			return hti;
		}
	}
}
