using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using C1.Win.BeldaTor.Util;

namespace C1.Win.BeldaTor
{
	/// <summary>
	/// A paragraph of text runs, each with its own style, wrapped to the width of the page.
	/// </summary>
	public class RenderParagraph : RenderObject
	{
		readonly ParagraphContent _content;

		public RenderParagraph()
		{
			_content = new ParagraphContent(this);
		}

		public RenderParagraph(string text)
			: this()
		{
			_content.Add(new RenderParagraphObject(text));
		}

		public ParagraphContent Content { get { return _content; } }

		public bool HasContent { get { return _content.Count > 0; } }

		/// <summary>
		/// One fragment a line: the whole text is laid out at the width and each line becomes a
		/// fragment over its characters.
		/// </summary>
		internal override void CreateFragments(Graphics g, double width, List<RenderFragment> result)
		{
			var whole = new RenderParagraphFragment(this) { FirstCharIndex = 0, Length = -1 };
			foreach (C1TextLayout.Line line in whole.BuildTextLayout().BreakLines(g, width))
				result.Add(new RenderParagraphFragment(this) { FirstCharIndex = line.Start, Length = line.Length, Height = line.Height });
			base.CreateFragments(g, width, result);
		}
	}

	/// <summary>
	/// The runs of a paragraph.
	/// </summary>
	public class ParagraphContent : Collection<RenderParagraphObject>
	{
		readonly RenderParagraph _owner;

		internal ParagraphContent(RenderParagraph owner)
		{
			_owner = owner;
		}

		protected override void InsertItem(int index, RenderParagraphObject item)
		{
			item.Owner = _owner;
			base.InsertItem(index, item);
		}
	}

	/// <summary>
	/// A run of text in a paragraph.
	/// </summary>
	public class RenderParagraphObject : IStyleOwner
	{
		readonly Style _style;

		public RenderParagraphObject(string text)
		{
			TextContent = text ?? string.Empty;
			_style = new Style();
			_style.Owner = this;
		}

		public RenderParagraph Owner { get; internal set; }

		public string TextContent { get; set; }

		public int TextContentLength { get { return TextContent.Length; } }

		public Style Style { get { return _style; } }

		public C1Hyperlink Hyperlink { get; set; }

		public string ToolTip { get; set; }

		Style IStyleOwner.GetAmbientParentStyle()
		{
			return Owner != null ? Owner.Style : null;
		}

		Dictionary IStyleOwner.Dictionary
		{
			get { return Owner != null ? ((IStyleOwner)Owner).Dictionary : null; }
		}
	}
}
