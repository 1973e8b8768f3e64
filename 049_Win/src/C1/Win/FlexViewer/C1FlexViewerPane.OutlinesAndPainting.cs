/*
 * Part of the viewer pane that moves the view to bookmarks, link targets and page destinations,
 * works out which loaded page counts as current, runs the outline and parameter side panels, holds
 * the Direct2D graphics wrapper, and applies per-pass layout. A jump to a page outside the loaded
 * page set [currentPage, lastPageIndex] is parked in pendingLocation and a relayout is requested.
 * ApplyLayout later takes pendingLocation and hands it to ScrollToLocation or ScrollToPosition,
 * which may park it again if the page still has no bounds. Side panels are shown by setting column
 * widths in the root CommandElement grid and hidden by collapsing those columns; the column
 * numbers depend on Near or Far alignment. The outline scroll viewer and its ThumbnailPanel
 * scrollbar mirror each other, with isClickPending and isHovering guards so each update does not
 * echo back.
 */
using C1.Util.DX;
using C1.Win.BeldaTor;
using C1.Win.BeldaTor.Util;
using C1.Win.BrataRel;
using C1.Win.C1Themes.Shared;
using C1.Win.DxToolkit;
using C1.Win.FlexViewer.Localization;
using DWrite = C1.Util.DX.DirectWrite;
using D2D = C1.Util.DX.Direct2D;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.FlexViewer
{
	public partial class C1FlexViewerPane : DxControl, ISupportInitialize, INotifyPropertyChanged, IC1HighlightingManager, IC1ThemeControl
	{
#region scroll operations
		/// <summary>
		/// Ignores a null position and a page index at or past pageCount. In page view it converts
		/// the bookmark's page bounds into view coordinates and jumps to the top edge, using the
		/// left edge or, in right-to-left layout, the right edge. It records history, passing tview
		/// as the "from" location; ScrollToPosition computes the current location when tview is
		/// null.
		/// </summary>
		internal void NavigateToBookmark(C1BookmarkPosition pos, PageDestination tview)
		{
			if (pos != null)
			{
				int pgidx = pos.PageIndex;
				if (pgidx < pageCount)
				{
					if (!this.ThumbViewActive)
					{
						RectF posRect = ConvertRect(documentSource.Document, pos.PageBounds);
						this.ScrollToPosition(new PageDestination(pgidx, !documentView.IsRightToLeft ? posRect.Left : posRect.Right, posRect.Top), true, tview);
						return;
					}
					// Thumbnail view has no point scrolling, so the bookmark only selects the
					// page's thumbnail and brings it into view.
					thumbGrid.SelectedThumbnailIndex = pgidx;
					this.ScrollToPage(pgidx);
				}
			}
		}

		/// <summary>
		/// File targets are opened and nothing scrolls. A target with a document action runs it
		/// through the document source. Page targets, and local targets that carry a bookmark, are
		/// resolved to a position and navigated to. Any other target does nothing.
		/// </summary>
		internal void FollowLinkTarget(C1LinkTargetBase linkTarget)
		{
			if (linkTarget == null) return;

			if (linkTarget is C1LinkTargetFile)
			{
				((C1LinkTargetFile)linkTarget).Open();
				return;
			}

			var linkTargetLocal = linkTarget as C1LinkTarget;
			var linkTargetPage = linkTarget as C1LinkTargetPage;

			var da = linkTarget.DocumentAction;
			if (da != null)
			{
				// The location is captured before the action runs, because the action may change
				// the document. It serves as the history "from" entry and as the place to return
				// to if no position comes back.
				PageDestination anchor = GetCurrentLocation(false);
				C1BookmarkPosition pos = null;

				// The action runs inside a busy section. An exception is reported through
				// OnOperationError as a CustomAction failure instead of propagating, which leaves
				// pos null.
				using (new BusySection(this))
				{
					try
					{
						pos = documentSource.ExecuteAction(da);
					}
					catch (Exception exc)
					{
						OnOperationError(new OperationErrorEventArgs(this, exc, FlexViewerErrorOperation.CustomAction));
					}
				}

				if (pos != null)
				{
					NavigateToBookmark(pos, anchor);
					return;
				}
				// A null result, whether returned or caused by a failure, scrolls back to the
				// captured anchor without a history entry.
				ScrollToPosition(anchor, false, null);
				return;
			}
			// && binds tighter than ||, so this reads: a page target, or a local target whose
			// Bookmark is set.
			if (linkTargetPage != null || linkTargetLocal != null && linkTargetLocal.Bookmark != null)
			{
				var pos = documentSource.GetLinkTargetPosition(linkTarget);
				if (pos != null) NavigateToBookmark(pos, null);
			}
		}
#endregion

#region navigation API

		/// <summary>
		/// Handles destinations that carry a rectangle (hasSpace). Without one, or with a page
		/// index out of range, it defers to ScrollToPosition, which clamps the index. A page
		/// outside the loaded set is parked for ApplyLayout. Otherwise the rectangle is rotated to
		/// the view's orientation and scrolled into view with a linkOverpanSize margin.
		/// </summary>
		internal void ScrollToLocation(PageDestination pos)
		{
			int pgidx = pos.pageNumber;
			if (!pos.hasSpace || pgidx >= pageCount || pgidx < 0)
			{
				this.ScrollToPosition(pos, false, null);
				return;
			}

			if (pgidx < this.currentPage || pgidx > this.lastPageIndex)
			{
				pendingLocation = pos;
				this.UpdatePageLayout(true);
				this.OnPropertyChanged("PageSetIndex");
				return;
			}

			// Elements holds only the loaded pages, so the page index is made relative to
			// currentPage. The range check above keeps this index within the collection.
			PageRenderer pv = (PageRenderer)((ElementBase)((ElementContainer)documentView).Elements[pgidx - this.currentPage]).Child;
			RectF bounds = pos.bounds;
			RectF rotated;
			PageView pg = pv.Page;
			// The rectangle is mapped into the rotated page's coordinates. For 90° clockwise,
			// width and height swap and x becomes PageHeight - Bottom. For example, a page 600
			// wide and 800 high with bounds left 10, top 20, width 100, height 50 gives Bottom 70.
			// The arguments become (730, 10, 50, 100).
			switch (EffectiveRotateView)
			{
				case FlexViewerRotateView.Rotation90Clockwise:
					rotated = new RectF(pg.PageHeight - bounds.Bottom, bounds.Left, bounds.Height, bounds.Width);
					break;
				case FlexViewerRotateView.Rotation90CounterClockwise:
					rotated = new RectF(bounds.Top, pg.PageWidth - bounds.Right, bounds.Height, bounds.Width);
					break;
				case FlexViewerRotateView.Rotation180:
					rotated = new RectF(pg.PageWidth - bounds.Right, pg.PageHeight - bounds.Bottom, bounds.Width, bounds.Height);
					break;
				default:
					rotated = bounds;
					break;
			}

			pageView.ScrollIntoViewClipped(pv, rotated, linkOverpanSize.Width, linkOverpanSize.Height, -1f, -1f);
			// currentPage2 is the index reported as the current page. PageIndex is raised only
			// when it actually changes.
			if (this.currentPage2 != pgidx)
			{
				this.currentPage2 = pgidx;
				this.OnPropertyChanged("PageIndex");
			}
		}

		/// <summary>
		/// flag asks for history entries. A destination bound to another document context switches
		/// the source to that context and reapplies it. The destination is kept in pageContext,
		/// without its context, in place of scrolling now.
		/// </summary>
		internal void ScrollToPosition(PageDestination pos, bool flag, PageDestination anchor)
		{
			if (pos.documentContext != null)
			{
				// The entry is taken before the switch, while the current location still belongs
				// to the old context.
				if (flag)
					this.AddHistoryEntry(this.GetCurrentLocation(true), null);
				pageContext = pos.CloneWithoutContext();
				documentSource.SetContext(pos.documentContext);
				this.ApplyDocumentSource(documentSource);
				return;
			}

			if (flag && anchor == null)
				anchor = this.GetCurrentLocation(false);

			int pgidx = pos.pageNumber;

			// Out-of-range pages are clamped, and the target point and rectangle are dropped so
			// the view lands on the page's corner. For example, pageCount 5 and page 7 give page
			// 4. With pageCount 0 the first clamp gives -1 and the second gives 0.
			if (pgidx >= pageCount)
			{
				pos.hasSpace = false;
				pos.hasTarget = false;
				pgidx = pageCount - 1;
			}
			if (pgidx < 0)
			{
				pos.hasSpace = false;
				pos.hasTarget = false;
				pgidx = 0;
			}

			// The page is not loaded yet, so only the anchor goes into history. The clamped
			// destination is parked and a relayout is requested.
			if (pgidx < this.currentPage || pgidx > this.lastPageIndex)
			{
				if (flag)
					this.AddHistoryEntry(anchor, null);

				this.pendingLocation = pos;
				this.UpdatePageLayout(true);
				this.OnPropertyChanged("PageSetIndex");
				return;
			}

			var ph = pageView;
			float zoomFactor = ph.ZoomFactor;

			PageRenderer pv = (PageRenderer)((ElementBase)((ElementContainer)documentView).Elements[pgidx - this.currentPage]).Child;
			RectF pr;
			// GetBoundsIn fails when the page element has no laid-out bounds yet. The destination
			// is parked so a later ApplyLayout pass retries it.
			if (!this.documentView.GetBoundsIn(pv, false, out pr))
			{
				this.pendingLocation = pos;
				return;
			}

			float x;
			// The x origin is the page's left edge. In right-to-left layout it is measured from
			// the document's right side instead.
			if (!this.documentView.IsRightToLeft) x = pr.Left + ph.ContentOriginX;
			else x = this.documentView.ActualWidth - pr.Right + ph.LayoutHelper;
			float y = pr.Top + ph.ContentOriginY;
			// The target point is in page units. It is rotated like the rectangle in
			// ScrollToLocation, backed off by linkOverpanSize, and scaled by zoom. For example,
			// zoom 2, left 100 and margin width 10 with no rotation add 180 to x.
			if (pos.hasTarget)
			{
				var pg = pv.Page;
				float offsetX, offsetY;
				switch (EffectiveRotateView)
				{
					case FlexViewerRotateView.Rotation90Clockwise:
						offsetX = pg.PageHeight - pos.top;
						offsetY = pos.left;
						break;
					case FlexViewerRotateView.Rotation90CounterClockwise:
						offsetX = pos.top;
						offsetY = pg.PageWidth - pos.left;
						break;
					case FlexViewerRotateView.Rotation180:
						offsetX = pg.PageWidth - pos.left;
						offsetY = pg.PageHeight - pos.top;
						break;
					default:
						offsetX = pos.left;
						offsetY = pos.top;
						break;
				}
				x += (offsetX - linkOverpanSize.Width) * zoomFactor;
				y += (offsetY - linkOverpanSize.Height) * zoomFactor;
			}
			else
			{
				// With no target point, the view backs off from the page corner by
				// pageOverpanSize, scaled by zoom.
				x -= pageOverpanSize.Width * zoomFactor;
				y -= pageOverpanSize.Height * zoomFactor;
			}

			ph.SetOffsets(x, y);

			// This runs after SetOffsets, so the second location in the entry reflects where the
			// view landed.
			if (flag)
				this.AddHistoryEntry(anchor, this.GetCurrentLocation(false));

			if (this.currentPage2 != pgidx)
			{
				this.currentPage2 = pgidx;
				this.OnPropertyChanged("PageIndex");
			}
		}

		/// <summary>
		/// Pushes lastRequestedLocation to history when it names a different page, then parks the
		/// new page. A relayout is requested only for an unloaded page. For a loaded page, the next
		/// ApplyLayout pass consumes pendingLocation.
		/// </summary>
		internal void GoToPage(int pgidx)
		{
			if (this.lastRequestedLocation != null && this.lastRequestedLocation.pageNumber != pgidx)
				this.AddHistoryEntry(this.lastRequestedLocation, null);
			this.pendingLocation = new PageDestination(pgidx);
			if (pgidx < this.currentPage || pgidx > this.lastPageIndex)
			{
				this.UpdatePageLayout(true);
				this.OnPropertyChanged("PageSetIndex");
			}
		}

		/// <summary>
		/// Maps a page index to the index of the page set that holds it. Without pagination the
		/// page index is returned as is. Continuous mode and indexes of 0 or less give 0.
		/// </summary>
		private int GetPageSetIndex(int pgidx)
		{
			if (!Paginated) return pgidx;
			if (this.continuousMode || pgidx <= 0) return 0;
			if (this.facingMode)
			{
				// Facing mode, worked with pageColumns 1: page 1 → 1, page 2 → 1, page 3 → 2. Page
				// 0 has already returned 0 above, so it sits alone.
				return (pgidx + 1) / (this.pageColumns * 2);
			}
			if (!this.hasWidePages || !this.isCoverPage || this.columnCount > 1)
			{
				// Regular grid: for example, columnCount 2 and pageColumns 1 put page 5 in set 2.
				return pgidx / (this.columnCount * this.pageColumns);
			}
			// When pages vary in width and a single column has a cover page, sets cannot be
			// computed. The code walks back to the nearest page with a LoadedPage and divides its
			// row Y by pageColumns. Index 0 is not examined, so if no such page is found the
			// result is 0.
			if (pgidx >= pageList.Count) pgidx = pageList.Count - 1;
			for (; pgidx > 0; pgidx--)
			{
				var p = pageList[pgidx].LoadedPage;
				if (p != null) return p.Y / pageColumns;
			}
			return 0;
		}

		/// <summary>
		/// Picks the current page among the loaded elements from what is visible. It relies on
		/// elements being ordered top to bottom. Two binary searches find the visible range, then
		/// row and overlap tests pick one element. PageIndex is raised only when the result
		/// differs.
		/// </summary>
		private void UpdateCurrentPageIndex()
		{
			var items = ((ElementContainer)this.documentView).Elements;
			int count = items.Count;
			if (count == 0 || documentView.IsEmpty)
			{
				this.currentPage2 = 0;
				return;
			}

			// The search starts from the page already reported as current, made relative to
			// currentPage and capped at the last element.
			int pos = this.currentPage2 - this.currentPage;
			if (pos >= count) pos = count - 1;

			float vyTop = ((ViewElement)this.documentView).OffsetY;
			float vxLeft = this.documentView.OffsetX;
			float vyBottom = this.pageView.ActualHeight;
			// Despite its name, ph here is the viewport width.
			float ph = this.pageView.ActualWidth;

			int vis1 = 0, vis2 = count - 1;
			int currentVis = 0, lastVis = count - 1;
			// The first search finds the first element whose bottom lies below the viewport top,
			// after adding the document's vertical offset.
			while (currentVis <= lastVis)
			{
				int pp = (currentVis + lastVis) / 2;
				if (items[pp].Bottom + vyTop > 0f) lastVis = pp - 1;
				else currentVis = pp + 1;
			}
			currentVis = lastVis + 1;
			vis1 = currentVis;

			lastVis = count - 1;
			// The second search continues from vis1 and finds the last element whose top lies
			// above the viewport bottom.
			while (currentVis <= lastVis)
			{
				int pp = (currentVis + lastVis) / 2;
				if (items[pp].OffsetY + vyTop < vyBottom) currentVis = pp + 1;
				else lastVis = pp - 1;
			}
			vis2 = lastVis;

			// No element is vertically visible, so the current page stays unchanged.
			if (vis1 > vis2)
				return;

			// A lone visible element becomes current only if more than half the viewport width, or
			// more than half its own width, shows. For example, viewport 800 and page 600 wide
			// with 350 visible gives 350 > 300, so the page is chosen.
			if (vis1 == vis2)
			{
				ViewElement page = items[vis1];
				float overlap = Math.Min(page.RightEdge + vxLeft, ph) - Math.Max(page.OffsetX + vxLeft, 0f);
				if (overlap > ph / 2f || overlap > page.ActualWidth / 2f)
					pos = vis1;
			}
			else
			{
				// Elements with equal OffsetY form one row. The loop marks the range
				// greaterVis1..greaterVis2 of elements that are more than half visible vertically,
				// measured against the viewport or their own height. An element in the same row as
				// the last marked one extends the range. A same-row element is skipped while
				// nothing is marked. In any other case a same-row element ends the scan.
				// greaterVis2 starts at -2 so the extend test cannot match before anything is
				// marked.
				int greaterVis1 = -1, greaterVis2 = -2;
				bool changePos;
				float lastTop = float.MaxValue;
				for (int idx = vis1; idx <= vis2; idx++)
				{
					ViewElement o = items[idx];

					if (o.OffsetY == lastTop)
					{
						if (greaterVis2 == idx - 1)
						{
							greaterVis2 = idx;
							continue;
						}
						if (greaterVis2 < 0)
							continue;
						break;
					}

					lastTop = o.OffsetY;

					float overlap = Math.Min(o.Bottom + vyTop, vyBottom) - Math.Max(lastTop + vyTop, 0f);
					if (overlap > vyBottom / 2f || overlap > o.ActualHeight / 2f)
					{
						if (greaterVis1 < 0)
							greaterVis1 = idx;

						greaterVis2 = idx;
					}
				}

				// The current page keeps its place if it lies in the marked range and passes the
				// horizontal half-visible test. Otherwise the first marked element that passes
				// takes over. If nothing was marked, the range is -1..-2, so both checks skip and
				// pos stays unchanged.
				changePos = false;
				if (pos >= greaterVis1 && pos <= greaterVis2)
				{
					ViewElement page = items[pos];
					float overlap = Math.Min(page.RightEdge + vxLeft, ph) - Math.Max(page.OffsetX + vxLeft, 0f);
					if (overlap > ph / 2f || overlap > page.ActualWidth / 2f)
						changePos = true;
				}
				if (!changePos)
				{
					for (int idx = greaterVis1; idx <= greaterVis2; idx++)
					{
						ViewElement page = items[idx];
						float overlap = Math.Min(page.RightEdge + vxLeft, ph) - Math.Max(page.OffsetX + vxLeft, 0f);
						if (overlap > ph / 2f || overlap > page.ActualWidth / 2f)
						{
							pos = idx;
							break;
						}
					}
				}
			}

			// Converts back from the element index to the absolute page index.
			pos += currentPage;
			if (this.currentPage2 != pos)
			{
				this.currentPage2 = pos;
				this.OnPropertyChanged("PageIndex");
			}
		}
#endregion

#region provisional properties related to painting
		internal DxScrollViewer OutlineArea { get { return outlineArea; } }

		internal OutlineSelection OutlineRenderer { get { return outlinePresenter; } }

		internal ThumbnailPanel OutlineTree { get { return outlineTree; } }

		/// <summary>
		/// Indicates if the Outlines panel can be displayed.
		/// </summary>
		[C1Description("C1FlexViewerPane.CanShowOutlines", "Indicates if the Outlines panel can be displayed.")]
		[C1Category("Outlines")]
		[DefaultValue(true)]
		public bool CanShowOutlines
		{
			// The outline panel shows only when HasOutlines, CanShowOutlines and ShowOutlines are
			// all true. Each setter therefore toggles visibility only when the other two
			// conditions already hold.
			get { return canShowOutlinesFlag; }
			set
			{
				if (canShowOutlinesFlag != value)
				{
					canShowOutlinesFlag = value;
					if (HasOutlines && ShowOutlines)
						OutlinePanelVisible = value;
					OnPropertyChanged("CanShowOutlines");
				}
			}
		}

		/// <summary>
		/// Indicates if the Outlines panel should be displayed whenever possible.
		/// </summary>
		[C1Description("C1FlexViewerPane.ShowOutlines", "Indicates if the Outlines panel should be displayed whenever possible.")]
		[C1Category("Outlines")]
		[DefaultValue(false)]
		public bool ShowOutlines
		{
			get { return isNavigating; }
			set
			{
				if (isNavigating != value)
				{
					isNavigating = value;
					if (HasOutlines && CanShowOutlines)
						OutlinePanelVisible = value;
					OnPropertyChanged("ShowOutlines");
				}
			}
		}

		/// <summary>
		/// Gets or sets the flag indicating if the Outlines panel should be displayed.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool OutlinePanelVisible
		{
			// Hiding saves outlineArea.InputSource and sets isZoomAnimating so ApplyLayout
			// restores the value on the next show. It then collapses the panel, scrollbar and
			// splitter columns and returns focus to the document or thumbnail grid. Near uses
			// columns 2, 3 and 4, with the splitter at 4; Far uses 9, 10 and 8, with the splitter
			// at 8.
			get { return isDrawingOverlay; }
			internal set
			{
				if (isDrawingOverlay != value)
				{
					isDrawingOverlay = value;
					var ps = (CommandElement)base.RootLayer.Child;
					bool isNear = outlinePanelAlignmentValue == FlexViewerPanelAlignment.Near;
					if (!value)
					{
						savedSplitRatio = outlineArea.InputSource;
						isZoomAnimating = true;
						outlineArea.IsVisible = false;
						outlineTree.IsVisible = false;
						outlineSplitter.IsVisible = false;
						ps.CollapseColumn(isNear ? 2 : 9);
						ps.CollapseColumn(isNear ? 3 : 10);
						ps.CollapseColumn(isNear ? 4 : 8);
						if (!ThumbViewActive)
							documentView.Focus();
						else
							thumbGrid.Focus();
					}
					else
					{
						// The tree scrollbar is shown only when DirectX is supported. Its column
						// width is the system vertical scrollbar width divided by
						// DisplayScale.Factor.
						if (this.IsDxSupported)
							outlineTree.IsVisible = true;
						outlineArea.IsVisible = true;
						outlineSplitter.IsVisible = true;
						ps.SetColumnWidth(isNear ? 2 : 9, this.OutlinePanelWidth);
						ps.SetColumnWidth(isNear ? 3 : 10, SystemInformation.VerticalScrollBarWidth / DisplayScale.Factor);
						ps.SetColumnWidth(isNear ? 4 : 8, this.SplitterWidth);
						// Outline items are built lazily, on the first show after pages exist.
						// savedSplitRatio is reset to 0 so a newly built tree starts from zero
						// rather than from a value saved earlier.
						if (this.hasPages && ((ElementBase)outlineArea).Child == null)
						{
							RebuildOutlineNodes();
							((ElementBase)outlineArea).Child = outlinePresenter;
							savedSplitRatio = 0f;
						}
						outlinePresenter.Focus();
					}
					OnPropertyChanged("OutlinePanelVisible");
				}
			}
		}
		/// <summary>
		/// Specifies the alignment for the Outlines panel.
		/// </summary>
		[C1Description("C1FlexViewerPane.OutlinePanelAlignment", "Specifies the alignment for the Outlines panel.")]
		[C1Category("Outlines")]
		[DefaultValue(FlexViewerPanelAlignment.Far)]
		public FlexViewerPanelAlignment OutlinePanelAlignment
		{
			get { return outlinePanelAlignmentValue; }
			set
			{
				if (outlinePanelAlignmentValue != value)
				{
					// The panel is hidden through ShowOutlines before the columns move, so the
					// collapse uses the old column numbers. It is shown again afterwards so widths
					// are set on the new ones.
					var shw = OutlinePanelVisible;
					if (shw)
						ShowOutlines = false;
					outlinePanelAlignmentValue = value;
					var ps = (CommandElement)base.RootLayer.Child;
					bool isNear = value == FlexViewerPanelAlignment.Near;
					ps.SetPosition(outlineArea, 0, isNear ? 2 : 9);
					ps.SetPosition(outlineTree, 0, isNear ? 3 : 10);
					ps.SetPosition(outlineSplitter, 0, isNear ? 4 : 8);
					if (shw) ShowOutlines = true;
					OnPropertyChanged("OutlinePanelAlignment");
				}
			}
		}

		/// <summary>
		/// Specifies the width of the outline panel.
		/// </summary>
		[C1Description("C1FlexViewerPane.OutlinePanelWidth", "Specifies the width of the outline panel.")]
		[C1Category("Outlines")]
		[DefaultValue(190)]
		public int OutlinePanelWidth
		{
			get { return outlinePanelWidthValue; }
			set
			{
				// Widths below DefaultPrintDpi are raised to it. A hidden panel keeps only the
				// value, which is applied on the next show.
				if (value < DefaultPrintDpi)
					value = DefaultPrintDpi;
				if (outlinePanelWidthValue != value)
				{
					outlinePanelWidthValue = value;
					if (OutlinePanelVisible)
					{
						var ps = (CommandElement)base.RootLayer.Child;
						bool isNear = outlinePanelAlignmentValue == FlexViewerPanelAlignment.Near;
						ps.SetColumnWidth(isNear ? 2 : 9, value);
					}
					OnPropertyChanged("OutlinePanelWidth");
				}
			}
		}

		/// <summary>
		/// The amount of spacing to the right of the outline text.
		/// </summary>
		[C1Description("C1FlexViewerPane.OutlineRightPadding", "The amount of spacing to the right of the outline text.")]
		[C1Category("Outlines")]
		[DefaultValue(6)]
		public int OutlineRightPadding
		{
			get { return outlineRightPaddingValue; }
			set
			{
				if (outlineRightPaddingValue != value)
				{
					outlineRightPaddingValue = value;
					OnPropertyChanged("OutlineRightPadding");
					// Padding changes relayout the outline items. The indent properties below call
					// ApplyIndents instead.
					outlinePresenter.Relayout();
				}
			}
		}

		/// <summary>
		/// The amount of spacing above and below the outline text.
		/// </summary>
		[C1Description("C1FlexViewerPane.OutlineVerticalPadding", "The amount of spacing above and below the outline text.")]
		[C1Category("Outlines")]
		[DefaultValue(10)]
		public int OutlineVerticalPadding
		{
			get { return outlineVerticalPaddingValue; }
			set
			{
				if (outlineVerticalPaddingValue != value)
				{
					outlineVerticalPaddingValue = value;
					OnPropertyChanged("OutlineVerticalPadding");
					outlinePresenter.Relayout();
				}
			}
		}

		/// <summary>
		/// The amount of horizontal spacing before the text of the root node in the outline tree.
		/// </summary>
		[C1Description("C1FlexViewerPane.OutlineIndent_0", "The amount of horizontal spacing before the text of the root node in the outline tree.")]
		[C1Category("Outlines")]
		[DefaultValue(10)]
		public int OutlineIndent_0
		{
			get { return outlineIndent0Value; }
			set
			{
				if (outlineIndent0Value != value)
				{
					outlineIndent0Value = value;
					outlinePresenter.ApplyIndents();
					OnPropertyChanged("OutlineIndent_0");
				}
			}
		}

		/// <summary>
		/// The amount of horizontal spacing before the text of the first nested node in the outline tree.
		/// </summary>
		[C1Description("C1FlexViewerPane.OutlineIndent_1", "The amount of horizontal spacing before the text of the first nested node in the outline tree.")]
		[C1Category("Outlines")]
		[DefaultValue(40)]
		public int OutlineIndent_1
		{
			get { return outlineIndent1Value; }
			set
			{
				if (outlineIndent1Value != value)
				{
					outlineIndent1Value = value;
					outlinePresenter.ApplyIndents();
					OnPropertyChanged("OutlineIndent_1");
				}
			}
		}

		/// <summary>
		/// The horizontal offset of the nested node text in the outline tree.
		/// </summary>
		[C1Description("C1FlexViewerPane.OutlineIndentStep", "The horizontal offset of the nested node text in the outline tree.")]
		[C1Category("Outlines")]
		[DefaultValue(20)]
		public int OutlineIndentStep
		{
			get { return outlineIndentStepValue; }
			set
			{
				if (outlineIndentStepValue != value)
				{
					outlineIndentStepValue = value;
					outlinePresenter.ApplyIndents();
					OnPropertyChanged("OutlineIndentStep");
				}
			}
		}

		/// <summary>
		/// The gap between the vertical line and text in nested nodes of the outline tree.
		/// </summary>
		[C1Description("C1FlexViewerPane.OutlineLineGap", "The gap between the vertical line and text in nested nodes of the outline tree.")]
		[C1Category("Outlines")]
		[DefaultValue(10)]
		public int OutlineLineGap
		{
			get { return outlineLineGapValue; }
			set
			{
				if (outlineLineGapValue != value)
				{
					outlineLineGapValue = value;
					OnPropertyChanged("OutlineLineGap");
					outlinePresenter.Relayout();
				}
			}
		}

		// OutlinePanel

		private void BuildOutlinePanel(CommandElement ps)
		{
			outlineTree = new ThumbnailPanel();
			outlineTree.IsEnabled = false;
			outlineTree.IsVisible = false;
			outlineTree.ValueChanged += new EventHandler<SizeChangeEventArgs>(this.HandleOutlineTreeSelected);

			outlineArea = new DxScrollViewer();
			outlineArea.BackgroundColor = new ColorF(OutlineAreaBackColor);
			outlineArea.UseTileCache = false;
			outlineArea.HorizontalAlignment = DisplayMode.Full;
			outlineArea.IsVisible = false;
			outlineArea.ZoomEnabled = false;
			outlineArea.OffsetChanged += new EventHandler(this.HandleOutlineAreaScrolled);
			outlineArea.ExtentChanged += new EventHandler(this.HandleOutlineAreaResized);
			bool isNear = outlinePanelAlignmentValue == FlexViewerPanelAlignment.Near;
			ps.AddAt(outlineArea, 0, isNear ? 2 : 9);
			ps.SetSpan(outlineArea, 3, 1);

			outlinePresenter = new OutlineSelection(this);
			((ViewerPanelBase)outlinePresenter).ItemMode = ItemSelectionMode.Single;
			outlinePresenter.HorizontalAlignment = DisplayMode.Full;
			outlineTree.ScrollTarget = outlinePresenter;
			ps.AddAt(outlineTree, 0, isNear ? 3 : 10);
			ps.SetSpan(outlineTree, 3, 1);

			// Draggable border area to resize the outline panel
			outlineSplitter = new PanelSplitter(false);
			outlineSplitter.IsVisible = false;
			ps.AddAt(outlineSplitter, 0, isNear ? 4 : 8);
			ps.SetSpan(outlineSplitter, 3, 1);
		}

		/// <summary>
		/// Copies the scroll viewer's extent, viewport, page step and offset into the scrollbar, or
		/// disables the scrollbar when there is nothing to scroll. isClickPending stops the Value
		/// assignment from being routed back through HandleOutlineTreeSelected.
		/// </summary>
		private void HandleOutlineAreaResized(object sender, EventArgs e)
		{
			isClickPending = true;
			if (!outlineArea.HasVerticalScroll)
			{
				outlineTree.IsEnabled = false;
			}
			else
			{
				outlineTree.IsEnabled = true;
				outlineTree.Maximum = outlineArea.ExtentHeight;
				outlineTree.ViewportSize = outlineArea.ActualHeight;
				outlineTree.LargeChange = outlineArea.VerticalPageStep;
				outlineTree.Value = outlineArea.VerticalOffset;
			}
			isClickPending = false;
		}

		/// <summary>
		/// While isHovering is set, the scrollbar is driving the viewer, so the offset is not
		/// copied back.
		/// </summary>
		private void HandleOutlineAreaScrolled(object sender, EventArgs e)
		{
			if (!isHovering)
			{
				isClickPending = true;
				if (outlineArea.HasVerticalScroll)
					outlineTree.Value = outlineArea.VerticalOffset;
				isClickPending = false;
			}
		}

		/// <summary>
		/// The scrollbar's new value, carried in e.Horizontal, becomes the viewer's vertical offset
		/// unless the change came from the viewer itself.
		/// </summary>
		private void HandleOutlineTreeSelected(object sender, SizeChangeEventArgs e)
		{
			if (!isClickPending)
			{
				isHovering = true;
				outlineArea.VerticalOffset = e.Horizontal;
				isHovering = false;
			}
		}

		/// <summary>
		/// Flattens the document outline depth-first into one element list. Each item gets its
		/// depth and its position in the flat list. For example, root A with children B and C,
		/// followed by root D, gives A(0,0), B(1,1), C(1,2), D(0,3). Old items are released before
		/// the list is cleared.
		/// </summary>
		private void RebuildOutlineNodes()
		{
			outlinePresenter.ReleaseItems();
			var items = ((ElementContainer)outlinePresenter).Elements;
			items.Clear();
			var outlines = this.documentSource.Document.Outlines;
			int count = outlines.Count;
			for (int i = 0; i < count; i++)
			{
				var item = outlines[i];
				bool hasChildren = item.HasChildren;
				items.Add(new OutlineItem(0, items.Count, hasChildren, item.Caption, item.LinkTarget));
				if (hasChildren)
					AddChildOutlineNodes(item, items, 1);
			}
		}

		/// <summary>
		/// Recursion depth follows outline nesting. Children are appended right after their parent,
		/// so the flat index order matches tree order.
		/// </summary>
		private void AddChildOutlineNodes(OutlineNode node, ElementCollection items, int level)
		{
			var children = node.Children;
			int count = children.Count;
			for (int i = 0; i < count; i++)
			{
				var item = children[i];
				bool isParent = item.HasChildren;
				items.Add(new OutlineItem(level, items.Count, isParent, item.Caption, item.LinkTarget));
				if (isParent)
					AddChildOutlineNodes(item, items, level + 1);
			}
		}

#endregion

#region device resources and control overrides
		internal C1DXGraphics DxGraphics
		{
			get { return dxGraphics; }
		}

		/// <summary>
		/// The graphics wrapper is built from the control's device and its Direct2D, imaging and
		/// DirectWrite factories, with a null device context. DiscardDeviceResources disposes it
		/// before the base discards the device.
		/// </summary>
		protected override void CreateDeviceResources()
		{
			base.CreateDeviceResources();
			IGraphicsContext context = this;
			dxGraphics = new C1DXGraphics((D2D.DeviceContext)null, context.Device, context.Direct2DFactory, context.ImagingFactory, (DWrite.Factory)context.TextFactory);
		}

		protected override void DiscardDeviceResources()
		{
			if (dxGraphics != null)
			{
				((C1Graphics)dxGraphics).Dispose();
				dxGraphics = null;
			}
			base.DiscardDeviceResources();
		}

		protected override Size DefaultSize
		{
			get { return new Size(400, 250); }
		}

		protected override bool ScaleChildren
		{
			get { return false; }
		}

		/// <summary>
		/// ScaleChildren returns false, so child controls are not scaled automatically. The
		/// parameter input panel is scaled here explicitly instead.
		/// </summary>
		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			base.ScaleControl(factor, specified);
			InputPanel.Scale(factor);
		}

		/// <summary>
		/// Pan and no-move cursors follow HitState. Otherwise the hovered element's CursorKind, or
		/// Default, is looked up in customCursors. The setter replaces only the Default entry.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Cursor Cursor
		{
			get
			{
				switch (base.HitState)
				{
					case DrawParameters.Both:
						return Cursors.NoMove2D;
					case DrawParameters.Horizontal:
						return Cursors.NoMoveHoriz;
					case DrawParameters.Vertical:
						return Cursors.NoMoveVert;
					case DrawParameters.Right:
						return Cursors.PanEast;
					case DrawParameters.UpRight:
						return Cursors.PanNE;
					case DrawParameters.Up:
						return Cursors.PanNorth;
					case DrawParameters.UpLeft:
						return Cursors.PanNW;
					case DrawParameters.DownRight:
						return Cursors.PanSE;
					case DrawParameters.Down:
						return Cursors.PanSouth;
					case DrawParameters.DownLeft:
						return Cursors.PanSW;
					case DrawParameters.Left:
						return Cursors.PanWest;
					default:
						ViewElement element = base.HoverTarget;
						FlexViewerCursor cursorKind = element != null ? (FlexViewerCursor)element.CursorKind : FlexViewerCursor.Default;
						return customCursors[cursorKind];
				}
			}
			set
			{
				customCursors[FlexViewerCursor.Default] = value;
			}
		}

		/// <summary>
		/// Regaining focus restores the element remembered in OnLostFocus. Hiding the control
		/// clears that element and isDxReady, so the next ApplyLayout with pages focuses the active
		/// panel again.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			this.FocusActivePanel(true);
			base.OnGotFocus(e);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			focusedElement = base.FocusTarget;
			base.OnLostFocus(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			this.ClearHotElement();
			base.OnMouseLeave(e);
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			if (!Visible)
			{
				focusedElement = null;
				isDxReady = false;
			}
			base.OnVisibleChanged(e);
		}

		/// <summary>
		/// Without DirectX support, the control clears to ForeColor and draws a platform-update
		/// message centered and word-wrapped in BackColor.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			if (!IsDxSupported)
			{
				e.Graphics.Clear(ForeColor);
				TextFormatFlags flags = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak;
				TextRenderer.DrawText(e.Graphics, this.MiscStrings.RequiresWindows7PlatformUpdate, Font, ClientRectangle, BackColor, flags);
			}
			base.OnPaint(e);
		}
#endregion

#region painting
		/// <summary>
		/// Applies the zoom mode, the pending navigation and the side panel layout before rendering.
		/// </summary>
		/// <param name="diff">Amount of milliseconds elapsed since the last call.</param>
		internal override void ApplyLayout(int diff)
		{
			if (!isDxReady && this.hasPages)
			{
				isDxReady = true;
				this.FocusActivePanel(false);
			}
			RectF toolBounds;
			if (diff == 0 && !ThumbViewActive)
			{
				bool zoomChanged = false;
				if (ZoomMode == FlexViewerZoomMode.ActualSize)
				{
					this.isSearching = true;
					zoomChanged = pageView.SetZoomFactor(1f);
					this.isSearching = false;
				}

				// paginated -- pages might vary in size; only apply to FitXx modes, not to custom zoom
				else if (ZoomMode == FlexViewerZoomMode.WholePage)
				{
					var pgs = ((ElementContainer)documentView).Elements;
					if (pgs.Count > 0 && !documentView.IsEmpty)
					{
						var mv = pageView;
						// WholePage takes the smaller of the width and height ratios. For example,
						// viewport 800×600 and document 1000×1000 with no padding give 0.8 and
						// 0.6, so 0.6 is used. In continuous mode the height ratio is taken per
						// visible page instead of for the whole document.
						float zFactor = ((ViewElement)mv).ActualWidth / (((ViewElement)documentView).ActualWidth + ((ElementBase)mv).Padding.HorizontalSum);
						if (!this.continuousMode)
						{
							float zFactor1 = ((ViewElement)mv).ActualHeight / (((ViewElement)documentView).ActualHeight + ((ElementBase)mv).Padding.VerticalSum);
							if (zFactor > zFactor1) zFactor = zFactor1;
						}
						else
						{
							for (int i = 0; i < pgs.Count; i++)
							{
								var p = pgs[i];
								if (!p.IsCollapsed)
								{
									float zFactor1 = ((ViewElement)mv).ActualHeight / (p.ActualHeight + ((ElementBase)mv).Padding.VerticalSum);
									if (zFactor > zFactor1) zFactor = zFactor1;
								}
							}
						}
						this.isSearching = true;
						zoomChanged = mv.SetZoomFactor(zFactor);
						this.isSearching = false;
					}
				}
				else if (ZoomMode == FlexViewerZoomMode.PageWidth && this.hasPages && !documentView.IsEmpty)
				{
					var mv = pageView;
					this.isSearching = true;
					zoomChanged = mv.SetZoomFactor(((ViewElement)mv).ActualWidth / (((ViewElement)documentView).ActualWidth + ((ElementBase)mv).Padding.HorizontalSum));
					this.isSearching = false;
				}

				if (zoomChanged)
					return;
			}

			// update parameter panel position
			if (paramPanel.IsVisible && this.ComputeBounds(paramPanel, false, out toolBounds))
				inputPanel.SetBounds((int)(toolBounds.Left + 0.5f), (int)(toolBounds.Top + 0.5f), (int)(toolBounds.Width + 0.5f), (int)(toolBounds.Height + 0.5f));

			if (!ThumbViewActive)
			{
				if (pendingLocation != null && this.hasPages)
				{
					// A destination with a rectangle goes through ScrollToLocation, which clips it
					// into view; otherwise it scrolls to a point. pendingLocation is cleared
					// first, so a location parked again by the scroll is retried on a later pass.
					var location = pendingLocation;
					pendingLocation = null;
					if (location.hasSpace)
						this.ScrollToLocation(location);
					else
						this.ScrollToPosition(location, false, null);
				}
				if (activeZoomDialog != null)
				{
					activeZoomDialog.SyncFromViewer();
				}
			}
			// for ThumbView
			else
			{
				// In thumbnail view, a pending destination only selects its page. lastPageIndex2
				// holds the page for one pass and -1 means none.
				if (pendingLocation != null)
				{
					lastPageIndex2 = pendingLocation.pageNumber;
					pendingLocation = null;
				}
				if (lastPageIndex2 >= 0)
				{
					int pageIndex = lastPageIndex2;
					lastPageIndex2 = -1;
					thumbGrid.SelectedThumbnailIndex = pageIndex;
					ScrollToPage(pageIndex);
				}
			}

			// update UI sidebar width
			if (this.OutlinePanelVisible && isZoomAnimating)
			{
				isZoomAnimating = false;
				outlineArea.InputSource = savedSplitRatio;
			}

			base.ApplyLayout(diff);
		}

		/// <summary>
		/// With visualFlagOnly set, the remembered element gets focus if there is one. Otherwise
		/// focus goes to the thumbnail grid or the page grid, whichever view is active.
		/// </summary>
		internal void FocusActivePanel(bool visualFlagOnly)
		{
			if (visualFlagOnly && focusedElement != null)
			{
				focusedElement.Focus();
				return;
			}
			if (ThumbViewActive)
			{
				ThumbGrid.Focus();
				return;
			}
			PageGridAccess.Focus();
		}
#endregion

		/// <summary>
		/// Gets the input panel that prompts the user for all the
		/// document parameter values before generating the initial document rendering.
		/// </summary>
		internal C1.Win.BrataRel.BrataRel InputPanel
		{
			get { return inputPanel; }
		}

		/// <summary>
		/// Gets the button used to execute the document on the <see cref="InputPanel"/>.
		/// </summary>
		internal InputButton InputButton
		{
			get { return inputButton; }
		}
		#region Parameters

		/// <summary>
		/// Indicates if the <see cref="InputPanel"/> can be displayed.
		/// </summary>
		[C1Description("C1FlexViewerPane.CanShowParameters", "Indicates if the Parameters panel can be displayed.")]
		[C1Category("Parameters")]
		[DefaultValue(true)]
		public bool CanShowParameters
		{
			// The parameter panel follows the same three-way rule as the outlines, needing
			// HasParameters, CanShowParameters and ShowParameters. It also gives focus to the
			// input panel when shown.
			get { return this.canShowParametersFlag; }
			set
			{
				if (this.canShowParametersFlag != value)
				{
					this.canShowParametersFlag = value;
					if (this.HasParameters && this.ShowParameters)
					{
						this.ParamPanelVisible = value;
						if (value)
						{
							this.inputPanel.Focus();
						}
					}
					OnPropertyChanged("CanShowParameters");
				}
			}
		}

		/// <summary>
		/// Indicates if the <see cref="InputPanel"/> should be displayed whenever possible.
		/// </summary>
		[C1Description("C1FlexViewerPane.ShowParameters", "Indicates if the Parameters panel should be displayed whenever possible.")]
		[C1Category("Parameters")]
		[DefaultValue(false)]
		public bool ShowParameters
		{
			get { return this.isPrintPending; }
			set
			{
				if (this.isPrintPending != value)
				{
					this.isPrintPending = value;
					if (this.HasParameters && this.CanShowParameters)
					{
						this.ParamPanelVisible = value;
						if (value)
						{
							this.inputPanel.Focus();
						}
					}
					OnPropertyChanged("ShowParameters");
				}
			}
		}

		/// <summary>
		/// Gets or sets the flag indicating if the <see cref="InputPanel"/> should be displayed.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ParamPanelVisible
		{
			// Near places the panel in column 0 and the splitter in column 1; Far uses the
			// ActionSearch and ActionSave columns. The input panel is a separate control, so
			// showing it only sets Visible. Its bounds follow paramPanel in ApplyLayout.
			get { return this.isLayoutDirty; }
			internal set
			{
				if (this.isLayoutDirty != value)
				{
					this.isLayoutDirty = value;
					var ps = (CommandElement)base.RootLayer.Child;
					bool isNear = this.panelAlignment == FlexViewerPanelAlignment.Near;
					if (!value)
					{
						this.inputPanel.Visible = false;
						this.paramPanel.IsVisible = false;
						this.paramSplitter.IsVisible = false;
						ps.CollapseColumn(isNear ? 1 : ActionSave);
						ps.CollapseColumn(isNear ? 0 : ActionSearch);
						if (!this.ThumbViewActive)
							this.documentView.Focus();
						else
							this.thumbGrid.Focus();
					}
					else
					{
						if (this.IsDxSupported)
							this.inputPanel.Visible = true;
						this.paramPanel.IsVisible = true;
						this.paramSplitter.IsVisible = true;
						ps.SetColumnWidth(isNear ? 0 : ActionSearch, this.ParamPanelWidth);
						ps.SetColumnWidth(isNear ? 1 : ActionSave, this.SplitterWidth);
					}
					OnPropertyChanged("ParamPanelVisible");
				}
			}
		}

		/// <summary>
		/// Specifies the alignment for the <see cref="InputPanel"/>.
		/// </summary>
		[C1Description("C1FlexViewerPane.ParamPanelAlignment", "Specifies the alignment for the Parameters panel.")]
		[C1Category("Parameters")]
		[DefaultValue(FlexViewerPanelAlignment.Near)]
		public FlexViewerPanelAlignment ParamPanelAlignment
		{
			get { return this.panelAlignment; }
			set
			{
				if (this.panelAlignment != value)
				{
					// Same hide, move and reshow sequence as OutlinePanelAlignment, so collapse
					// and width setting each use the right columns.
					var shw = this.ParamPanelVisible;
					if (shw)
						this.ShowParameters = false;
					this.panelAlignment = value;
					var ps = (CommandElement)base.RootLayer.Child;
					bool isNear = value == FlexViewerPanelAlignment.Near;
					ps.SetPosition(this.paramSplitter, 0, isNear ? 1 : ActionSave);
					ps.SetPosition(this.paramPanel, 0, isNear ? 0 : ActionSearch);
					if (shw)
						this.ShowParameters = true;
					OnPropertyChanged("ParamPanelAlignment");
				}
			}
		}

		/// <summary>
		/// Specifies the width of the Parameters panel.
		/// </summary>
		[C1Description("C1FlexViewerPane.ParamPanelWidth", "Specifies the width of the Parameters panel.")]
		[C1Category("Parameters")]
		[DefaultValue(190)]
		public int ParamPanelWidth
		{
			get { return this.paramPanelWidthValue; }
			set
			{
				// Widths below MinParamPanelWidth are raised to it. A hidden panel keeps only the
				// value until it is shown.
				if (value < MinParamPanelWidth)
					value = MinParamPanelWidth;
				if (this.paramPanelWidthValue != value)
				{
					this.paramPanelWidthValue = value;
					if (this.ParamPanelVisible)
					{
						var ps = (CommandElement)base.RootLayer.Child;
						bool isNear = this.panelAlignment == FlexViewerPanelAlignment.Near;
						ps.SetColumnWidth(isNear ? 0 : ActionSearch, value);
					}
					OnPropertyChanged("ParamPanelWidth");
				}
			}
		}

#endregion
	}
}
