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
		/// settings.
		/// </summary>
		public void Generate()
		{
			_pages.Clear();
			using (GraphicsHolder gh = CreateGraphicsHolder())
			{
				C1PageSettings current = PageSettings;
				C1Page page = null;
				double y = 0;
				foreach (RenderObject ro in Body.Children)
				{
					var section = ro as RenderSection;
					C1PageSettings settings = current;
					if (section != null)
					{
						settings = section.PageLayouts.Default.PageSettings ?? PageSettings;
						page = null;
					}
					double width = settings.Width - settings.LeftMargin - settings.RightMargin;
					var fragments = new List<RenderFragment>();
					ro.CreateFragments(gh.Graphics, width, fragments);
					foreach (RenderFragment f in fragments)
					{
						if (page == null || (y + f.Height > settings.Height - settings.BottomMargin && page.Fragments.Count > 0))
						{
							page = new C1Page(this, _pages.Count, settings);
							_pages.Add(page);
							y = settings.TopMargin;
						}
						f.Bounds = new Rect(settings.LeftMargin, y, width, f.Height);
						page.Fragments.Add(f);
						y += f.Height;
					}
					current = settings;
				}
				if (_pages.Count == 0)
					_pages.Add(new C1Page(this, 0, PageSettings));
			}
		}
	}
}
