using System;
using System.Collections.Generic;
using C1.Win.Interop;

namespace C1.Win.BeldaTor
{
	public partial class BeldaTor
	{
		readonly List<C1Page> _pages = new List<C1Page>();

		/// <summary>
		/// The pages made by the last <see cref="Generate"/>.
		/// </summary>
		public IList<C1Page> Pages { get { return _pages; } }

		/// <summary>
		/// Gets or sets the page size and margins of content that no section gives its own.
		/// </summary>
		public C1PageSettings PageSettings { get; set; } = new C1PageSettings();

		/// <summary>
		/// Lays the body's objects out from top to bottom onto pages: a fragment that does not fit
		/// below the ones before it starts a new page, and a section starts one with its own page
		/// settings, page header and page footer (from its default page layout), which each of its
		/// pages repeats at the top and the bottom.
		/// </summary>
		public void Generate()
		{
			_pages.Clear();
			using (GraphicsHolder gh = CreateGraphicsHolder())
			{
				C1PageSettings settings = PageSettings;
				PageLayout layout = null;
				C1Page page = null;
				double y = 0, bottom = 0;
				int frameCount = 0;
				foreach (RenderObject ro in Body.Children)
				{
					var section = ro as RenderSection;
					if (section != null)
					{
						layout = section.PageLayouts.Default;
						settings = layout.PageSettings ?? PageSettings;
						page = null;
					}
					double width = settings.Width - settings.LeftMargin - settings.RightMargin;
					var fragments = new List<RenderFragment>();
					ro.CreateFragments(gh.Graphics, width, fragments);
					foreach (RenderFragment f in fragments)
					{
						if (page == null || (y + f.Height > bottom && page.Fragments.Count > frameCount))
						{
							page = new C1Page(this, _pages.Count, settings);
							_pages.Add(page);
							y = settings.TopMargin;
							bottom = settings.Height - settings.BottomMargin;
							if (layout != null)
								y = Place(page, gh, layout.PageHeader, settings.LeftMargin, y, width);
							if (layout != null && layout.PageFooter != null)
							{
								var footer = new List<RenderFragment>();
								layout.PageFooter.CreateFragments(gh.Graphics, width, footer);
								foreach (RenderFragment ff in footer)
									bottom -= ff.Height;
								Place(page, footer, settings.LeftMargin, bottom, width);
							}
							frameCount = page.Fragments.Count;
						}
						y = Place(page, new[] { f }, settings.LeftMargin, y, width);
					}
				}
				if (MaxPages > 0 && _pages.Count > MaxPages)
					_pages.RemoveRange(MaxPages, _pages.Count - MaxPages);
				if (_pages.Count == 0)
					_pages.Add(new C1Page(this, 0, PageSettings));
			}
		}

		/// <summary>
		/// The page and bounds of the first fragment made by the object or one of its children on
		/// the generated pages, or null when it has none.
		/// </summary>
		public C1BookmarkPosition FindPosition(RenderObject ro)
		{
			foreach (C1Page page in _pages)
			{
				foreach (RenderFragment f in page.Fragments)
				{
					for (RenderObject owner = f.RenderObject; owner != null; owner = owner.Parent)
					{
						if (owner == ro)
							return new C1BookmarkPosition(page.PageIndex, f.Bounds);
					}
				}
			}
			return null;
		}

		static double Place(C1Page page, GraphicsHolder gh, RenderObject ro, double x, double y, double width)
		{
			if (ro == null)
				return y;
			var fragments = new List<RenderFragment>();
			ro.CreateFragments(gh.Graphics, width, fragments);
			return Place(page, fragments, x, y, width);
		}

		static double Place(C1Page page, IEnumerable<RenderFragment> fragments, double x, double y, double width)
		{
			foreach (RenderFragment f in fragments)
			{
				f.Bounds = new Rect(x, y, width, f.Height);
				page.Fragments.Add(f);
				y += f.Height;
			}
			return y;
		}
	}
}
