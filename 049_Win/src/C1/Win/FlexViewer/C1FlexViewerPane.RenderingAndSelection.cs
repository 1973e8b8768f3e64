#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using C1.Util;
using C1.Util.DX;
using C1.Win.BeldaTor;
using C1.Win.BeldaTor.Util;
using C1.Win.DxToolkit;
using C1.Win.FlexViewer.Design;
using C1.Win.FlexViewer.Localization;
using C1.Win.Interop;

#endregion

namespace C1.Win.FlexViewer
{
  /// <summary>
  /// Represents a control showing the preview of the associated document.
  /// </summary>
  public partial class C1FlexViewerPane : DxControl, ISupportInitialize, INotifyPropertyChanged, IC1HighlightingManager, C1.Win.C1Themes.Shared.IC1ThemeControl
  {
    internal void ResizeSwapChainBuffers()
    {
      // hasParameterPanel is true only between StartRenderTask and this method. It keeps the
      // handlers from being detached twice and requires documentSource to be non-null while it is
      // set.
      if (hasParameterPanel)
      {
        Busy = false;

        isInitialized = false;
        pageView.UseTileCache = true;
        thumbArea.UseTileCache = true;
        inputPanel.Enabled = true;
        if (inputPanel.Items.Count > 0)
        {
          ParamPanelVisible = false;
          ClearParameterEditors();
          OnPropertyChanged("HasParameters");
        }
        // DisposeTextSearchManager clears isExporting. So ResetSearch, called from ResetView
        // below, never reaches the manager that is now null.
        DisposeTextSearchManager();
        documentSource.PageCountChanged -= OnPageCountChanged;
        documentSource.PagesLoaded -= OnPagesLoaded;
        documentSource.BusyStateChanged -= OnBusyStateChanged;
        documentSource.LongOperation -= OnDocumentLongOperation;
        documentSource.GenerateCompleted -= OnGenerateCompleted;
        documentSource.ExecuteActionCompleted -= OnExecuteActionCompleted;
        documentSource.ExportCompleted -= OnExportCompleted;

        // This is cleared before ResetView so that a later StartRenderTask subscribes again.
        hasParameterPanel = false;

        ResetView();
      }
    }

    internal void StartRenderTask()
    {
      if (!hasParameterPanel)
      {
        isCustomLayout = false;
        if (pageList == null)
        {
          pageList = new List<PageView>();
        }
        // Handlers are attached before IsBusy is read below. A busy-state change that happens
        // after the read still arrives through OnBusyStateChanged.
        documentSource.PageCountChanged += OnPageCountChanged;
        documentSource.PagesLoaded += OnPagesLoaded;
        documentSource.BusyStateChanged += OnBusyStateChanged;
        documentSource.LongOperation += OnDocumentLongOperation;
        documentSource.GenerateCompleted += OnGenerateCompleted;
        documentSource.ExecuteActionCompleted += OnExecuteActionCompleted;
        documentSource.ExportCompleted += OnExportCompleted;
        CreateTextSearchManager();
        hasParameterPanel = true;

        if (documentSource.Paginated == paginatedValue)
        {
          paginatedOverridden = false;
        }
        else if (!paginatedOverridden)
        {
          paginatedValue = documentSource.Paginated;
          ApplyPaginatedMode();
        }

        // While the source is busy, its Paginated value is not written. A supported override is
        // kept and pushed in UpdateBusyState once the source is idle. An unsupported one is
        // dropped here, and the source's value is taken.
        if (documentSource.IsBusy)
        {
          isInitialized = true;
          pageView.UseTileCache = false;
          thumbArea.UseTileCache = false;
          inputPanel.Enabled = false;
          if (!busySetting)
          {
            Busy = true;
          }

          if (!paginatedOverridden || (paginatedValue && !documentSource.Features.SupportsPaginated || !paginatedValue && !documentSource.Features.SupportsNonPaginated))
          {
            paginatedOverridden = false;
            paginatedValue = documentSource.Paginated;
            if (documentSource.PageCount > 0)
            {
              LoadPages();
            }
          }
        }
        else
        {
          // An override is written to the source only when the source supports that mode.
          // Otherwise the viewer falls back to the source's current mode. In both cases the
          // override flag is cleared, so the next attach starts fresh.
          if (paginatedOverridden)
          {
            paginatedOverridden = false;
            if (paginatedValue && !documentSource.Features.SupportsPaginated || !paginatedValue && !documentSource.Features.SupportsNonPaginated)
            {
              paginatedValue = documentSource.Paginated;
            }
            else
            {
              ApplyPaginatedMode();

              documentSource.Paginated = paginatedValue;
            }
          }

          // CheckParameters runs before any generation is started. Validation errors block
          // generation and may open the parameter panel instead.
          if (CheckParameters())
          {
            if (documentSource.PageCount == 0 || documentSource.Dirty)
            {
              WaitRenderTask();
            }
            else
            {
              // paginated flipped while document is not busy
              LoadPages();
            }
          }
        }
      }
    }

    internal void WaitRenderTask()
    {
      // The asynchronous path reports failures through OnGenerateCompleted. The synchronous path
      // reports them from the catch below.
      if (_asyncGenerate)
      {
        documentSource.GenerateAsync();
      }
      else
      {
        try
        {
          documentSource.Generate();
        }
        catch (Exception ex)
        {
          OnOperationError(new OperationErrorEventArgs(this, ex, FlexViewerErrorOperation.Generate));
        }
      }
    }

    void OnPageCountChanged(object sender, EventArgs e)
    {
      // Invoke blocks the source's thread until the UI thread has handled the change.
      Invoke(new Action(() => RefreshPageCount()));
    }

    private void RefreshPageCount()
    {
      if (IsDisposed || documentSource == null || documentSource.IsDisposed)
      {
        return;
      }

      int pageCount = documentSource.PageCount;
      if (pageCount > 0)
      {
        // notify about new pages only on every page increment
        if (pageCount % _pageIncrement == 0)
        {
          LoadPages();
        }
      }
      else if (hasPages)
      {
        ResetView();
      }
    }

    void OnPagesLoaded(object sender, PagesLoadedEventArgs e)
    {
      Invoke(new Action<int, int>((startIndex, pageCount) => UpdatePageItems(startIndex, pageCount)), e.StartIndex, e.Count);
    }

    private void UpdatePageItems(int startIndex, int count)
    {
      if (IsDisposed || documentSource == null || documentSource.IsDisposed)
      {
        return;
      }

      // The scan starts at whichever is lower: the first page not yet scanned or the reported
      // start. So pages added since the last call also get a load attempt. For example, with
      // pendingCount 5, StartIndex 8 and 12 page views, pages 5 to 11 are tried, and pendingCount
      // becomes 12.
      int index = Math.Min(pendingCount, startIndex);
      pendingCount = pageList.Count;
      for (; index < pendingCount; index++)
      {
        pageList[index].TryLoadPage();
      }
    }

    void OnBusyStateChanged(object sender, EventArgs e)
    {
      Invoke(new Action(() => UpdateBusyState()));
    }

    private void UpdateBusyState()
    {
      // Busy changes made by the viewer itself are ignored here, to avoid reacting to its own
      // updates.
      if (busySetting || documentSource == null)
      {
        return;
      }

      // The source or the pane was disposed while the event was on its way. The handlers are
      // detached instead of updating the view.
      if (IsDisposed || documentSource.IsDisposed)
      {
        ResizeSwapChainBuffers();
      }
      else
      {
        BeldaTorSourceBusyState busyState = documentSource.BusyState;
        bool isBusy = (busyState != BeldaTorSourceBusyState.None);

        if (busyState == BeldaTorSourceBusyState.Generating)
        {
          isInitialized = true;
          pageView.UseTileCache = false;
          thumbArea.UseTileCache = false;
          inputPanel.Enabled = false;

          ClearHover();
        }

        // busy state can be changed by viewer only to avoid:
        // 1) multiple changes to BusyIndicator animation
        // 2) update IsBusy twice - on begin and on complete
        if (Busy != isBusy)
        {
          Busy = isBusy;
        }

        // handle completion of asynchronous busy state
        if (!isBusy)
        {
          // CheckParameters is called before the paginated handling. Its result decides whether a
          // pushed mode change regenerates.
          bool generate = CheckParameters();

          // update parameters
          if (documentSource.Paginated == paginatedValue)
          {
            paginatedOverridden = false;
          }
          else if (!paginatedOverridden)
          {
            paginatedValue = documentSource.Paginated;
            ApplyPaginatedMode();
          }
          else if (paginatedValue && !documentSource.Features.SupportsPaginated || !paginatedValue && !documentSource.Features.SupportsNonPaginated)
          {
            paginatedOverridden = false;
            paginatedValue = documentSource.Paginated;
          }
          else
          {
            paginatedOverridden = false;

            ApplyPaginatedMode();

            documentSource.Paginated = paginatedValue;
            // Regenerating starts a new busy cycle, which ends in this method again. The viewer
            // refresh below is skipped, because this cycle's pages are about to be replaced.
            if (generate)
            {
              WaitRenderTask();
              return;
            }
          }

          // update viewer
          if (pageCount < documentSource.PageCount || (hasWidePages && isCoverPage && !facingMode && columnCount == 1))
          {
            LoadPages();
          }
          isInitialized = false;
          pageView.UseTileCache = true;
          thumbArea.UseTileCache = true;
          inputPanel.Enabled = true;
          UpdateOutlines(true);
          if (ThumbViewActive)
          {
            thumbGrid.Invalidate();
          }
          else
          {
            documentView.Invalidate();
          }
        }
      }
    }

    void OnDocumentLongOperation(object sender, LongOperationEventArgs e)
    {
      Invoke(new Action<LongOperationEventArgs>((args) => OnLongOperation(args)), e);
    }

    void OnGenerateCompleted(object sender, AsyncCompletedEventArgs e)
    {
      // ignore cancelled and succesfully completed requests
      // IsDisposed is necessary since if C1FlexViewerPane is disposed, then attempt to 
      // Invoke *inside* event handler will result in InvalidOperationException since
      //
      //    The invoked method has completed. The current IAsyncResult cannot be released.
      //
      // (threads will happily wait all lifetime while over async exceptions are thrown :))
      if (e.Error != null && !IsDisposed)
      {
        // need to use Invoke to avoid cross-thread operation
        Invoke(new Action<OperationErrorEventArgs>((args) => OnOperationError(args)),
          new OperationErrorEventArgs(this, e.Error, FlexViewerErrorOperation.Generate));
      }
    }

    void OnExecuteActionCompleted(object sender, ExecuteActionCompletedEventArgs e)
    {
      // ignore cancelled and succesfully completed requests
      // IsDisposed is necessary since if C1FlexViewerPane is disposed, then attempt to 
      // Invoke *inside* event handler will result in InvalidOperationException since
      //
      //    The invoked method has completed. The current IAsyncResult cannot be released.
      //
      // (threads will happily wait all lifetime while over async exceptions are thrown :))
      if (e.Error != null && !IsDisposed)
      {
        // need to use Invoke to avoid cross-thread operation
        Invoke(new Action<OperationErrorEventArgs>((args) => OnOperationError(args)), 
          new OperationErrorEventArgs(this, e.Error, FlexViewerErrorOperation.CustomAction));
      }
    }

    void OnExportCompleted(object sender, ExportCompletedEventArgs e)
    {
      // ignore cancelled and succesfully completed requests
      // IsDisposed is necessary since if C1FlexViewerPane is disposed, then attempt to 
      // Invoke *inside* event handler will result in InvalidOperationException since
      //
      //    The invoked method has completed. The current IAsyncResult cannot be released.
      //
      // (threads will happily wait all lifetime while over async exceptions are thrown :))
      if (e.Error != null && !IsDisposed)
      {
        // need to use Invoke to avoid cross-thread operation
        Invoke(new Action<OperationErrorEventArgs>((args) => OnOperationError(args)),
          new OperationErrorEventArgs(this, e.Error, FlexViewerErrorOperation.Export));
      }
    }

    private void ResetView()
    {
      // ClearSelection acts only while hasPages is true. It has to run before hasPages is cleared
      // below, or the selection would survive the reset.
      ClearSelection();
      ResetSearch();

      // The value is captured before it is cleared, so the change notifications at the end are
      // raised only if pages were actually shown.
      bool pageCountChanged = hasPages;

      hasPages = false;
      hasWidePages = false;

      ClearHover();
      pageCount = 0;
      visibleItemCount = 0;
      pendingCount = 0;
      currentPage2 = 0;
      isFitPending = false;

      ClearThumbnailView(false);

      if (hasOutlines)
      {
        hasOutlines = false;
        OnPropertyChanged("HasOutlines");
        ClearOutlineView();
      }

      pageView.SetScrollPositions(0f, 0f);
      pendingLocation = null;

      documentView.Elements.Reset(true);
      documentView.Clear();
      documentView.ResetLayout();

      // The page views are disposed and the list is kept, so LoadPages can refill it from index 0.
      if (pageList != null)
      {
        for (int i = 0; i < pageList.Count; i++)
        {
          pageList[i].Dispose();
        }
        pageList.Clear();
      }

      if (pageCountChanged)
      {
        OnPropertyChanged("HasPages");
        OnPropertyChanged("PageSetCount");
        OnPropertyChanged("PageCount");
      }
    }

    private void LoadPages()
    {
      // The old values are captured before pageCount changes. PageSetCount is read again at the
      // end to detect a change.
      int oldDocPageCount = pageCount;
      int oldDocPageSetNo = PageSetCount;
      pageCount = documentSource.PageCount;
      bool wasPreviewVisibile = hasPages;
      hasPages = true;

      // resolve the pending link target now that pages are available
      if (pendingLocation?.linkTarget != null)
      {
        C1BookmarkPosition tocDestPosition = documentSource.GetLinkTargetPosition(pendingLocation.linkTarget);
        RectF tocDestBounds = ConvertRect(documentSource.Document, tocDestPosition.PageBounds);
        pendingLocation = new PageDestination(tocDestPosition.PageIndex, tocDestBounds);
      }

      // don't allow Select Mouse Mode if text selection isn't supported, but DocumentSource is paginated
      if (SelectMouseMode && Paginated && !documentSource.Features.SupportsTextSelectionInPaginatedMode)
      {
        SelectMouseMode = false;
      }

      // Only missing page views are appended. Existing ones, and their loaded pages, are kept.
      for (int i = pageList.Count; i < pageCount; i++)
      {
        pageList.Add(new PageView(this, i));
      }

      UpdatePageLayout(false);
      if (Paginated)
      {
        if (ThumbViewActive)
        {
          PopulatePages();
        }
        else if (ShowThumbnails && CanShowThumbnails)
        {
          ThumbViewActive = true;
        }
      }

      UpdateOutlines(false);

      // update page sets count
      if (!wasPreviewVisibile)
      {
        OnPropertyChanged("HasPages");
      }
      if (oldDocPageSetNo != PageSetCount)
      {
        OnPropertyChanged("PageSetCount");
      }
      if (oldDocPageCount != pageCount)
      {
        OnPropertyChanged("PageCount");
      }
    }

    private void ApplyPaginatedMode()
    {
      if (Paginated)
      {
        // prepare to view paginated document
        pageView.BackgroundColor = new ColorF(PageAreaBackColor);
        pageView.HorizontalAlignment = DisplayMode.Wide;
      }
      else
      {
        // prepare to view incremental result
        pageView.BackgroundColor = new ColorF(PageFillColor);

        ApplyContentAlignment();

        // hide thumbnails automatically for non-paginated documents
        ClearThumbnailView(true);
      }
      OnPropertyChanged("Paginated");
    }

    private void ClearThumbnailView(bool refresh)
    {
      if (ThumbViewActive)
      {
        thumbArea.SetScrollPositions(0f, 0f);
        ThumbViewActive = false;
      }

      // make sure all delayed updates are done
      if (thumbArea.Child != null)
      {
        // Clearing RenderFragments marks the thumbnails as flushed. The block runs once until they
        // are built again.
        thumbArea.Child = null;
        ElementCollection elements = thumbGrid.Elements;
        if (refresh)
        {
          ResetPageStates(elements);
        }
        elements.Reset(true);
        scrollOffset = 0f;
        lastRequestedLocation = null;
      }
    }

    private void ClearOutlineView()
    {
      if (OutlinePanelVisible)
      {
        outlineArea.SetScrollPositions(0f, 0f);
        OutlinePanelVisible = false;
      }
      if (outlineArea.Child != null)
      {
        outlinePresenter.SelectedIndex = -1;
        isZoomAnimating = false;
        outlineArea.Child = null;
        outlinePresenter.ReleaseItems();
        outlinePresenter.Elements.Clear();
      }
    }

    // update hasOutlines and the outline panel
    private void UpdateOutlines(bool outlineVisualsCleared)
    {
      // initialize HasOutlines property
      bool oldHasOutline = hasOutlines;
      // A change in whether outlines exist forces a rebuild, even if the caller said the visuals
      // were intact.
      hasOutlines = documentSource.Document.Outlines.Count > 0;
      if (hasOutlines != oldHasOutline)
      {
        OnPropertyChanged("HasOutlines");
        outlineVisualsCleared = true;
      }

      if (hasOutlines)
      {
        // trigger show outlines if necessary
        if (outlineVisualsCleared)
        {
          if (OutlinePanelVisible)
          {
            // update now if appropriate
            RebuildOutlineNodes();
          }
          else if (ShowOutlines && CanShowOutlines)
          {
            OutlinePanelVisible = true;
          }
        }
      }
      else if (oldHasOutline)
      {
        ClearOutlineView();
      }
    }

    // return true if we need to generate
    bool CheckParameters()
    {
      bool generate = true;
      // Validation and the panel rebuild run once per attach, because StartRenderTask clears
      // isCustomLayout. Later calls return true without validating again.
      if (!isCustomLayout)
      {
        isCustomLayout = true;

        List<ParameterValidationError> errors = documentSource.ValidateParameters();

        if (errors != null && errors.Count > 0)
        {
          generate = false;
        }

        if (documentSource.Parameters.ContainsVisibleParameters())
        {
          RebuildParameterPanel();

          if (CanShowParameters)
          {
            if (ShowParameters)
            {
              ParamPanelVisible = true;
            }
            else if (!generate)
            {
              // show parameters panel if necessary
              ShowParameters = true;
            }
          }
          OnPropertyChanged("HasParameters");
        }
      }
      return generate;
    }

    /// <summary>
    /// Occurs when a property of the <see cref="C1FlexViewerPane"/> that is not inherited 
    /// from the base class changes.
    /// </summary>
    [C1Category("Viewer")]
    [C1Description("C1FlexViewerPane.PropertyChanged", "Occurs when a property of the C1FlexViewerPane that is not inherited from the base class changes.")]
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Raises the PropertyChanged event.
    /// </summary>
    /// <param name="propertyName">
    /// A <see cref="string"/> containing the name of the property whose value was changed.
    /// It can be <see langword="null"/> or empty to indicate that multiple properties 
    /// have changed.
    /// </param>
    protected internal virtual void OnPropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    /// <summary>
    /// Occurs when the user right-clicked <see cref="C1FlexViewerPane"/> to display the context menu.
    /// </summary>
    [C1Category("Viewer")]
    [C1Description("C1FlexViewerPane.ContextMenuPopup", "Occurs when the user right-clicked C1FlexViewerPane to display the context menu.")]
    public event EventHandler<ContextMenuPopupEventArgs> ContextMenuPopup;

    /// <summary>
    /// Raises the <see cref="ContextMenuPopup"/> event.
    /// </summary>
    /// <param name="fromKeyboard">
    /// <see langword="true"/> if the context menu has been opened with keyboard shortcut,
    /// otherwise <see langword="false"/>.
    /// </param>
    /// <param name="x">
    /// If the <see cref="ContextMenuPopup"/> event has been opened from mouse, then 
    /// a number representing horizontal position of the right-clicked point, 
    /// otherwise zero value.
    /// </param>
    /// <param name="y">
    /// If the <see cref="ContextMenuPopup"/> event has been opened with mouse, then 
    /// a number representing vertical position of the right-clicked point, 
    /// otherwise zero value.
    /// </param>
    protected internal virtual void OnContextMenuPopup(bool fromKeyboard, int x, int y)
    {
      ContextMenuPopupEventArgs e;
      // A popup opened from the keyboard carries no position.
      if (!fromKeyboard)
      {
        e = new ContextMenuPopupEventArgs(x, y);
      }
      else
      {
        e = new ContextMenuPopupEventArgs();
      }
      if (ContextMenuPopup != null)
      {
        ContextMenuPopup(this, e);
      }
    }

    internal bool ShowSelectionMenu()
    {
      return ContextMenuPopup != null;
    }

    /// <summary>
    /// Occurs periodically when a long operation is in progress.
    /// </summary>
    [C1Category("Viewer")]
    [C1Description("C1FlexViewerPane.LongOperation", "Occurs periodically when a long operation is in progress.")]
    public event LongOperationEventHandler LongOperation;

    /// <summary>
    /// Raises the <see cref="LongOperation"/> event.
    /// </summary>
    /// <param name="e">A <see cref="LongOperationEventArgs"/> that contains the event data.</param>
    protected virtual void OnLongOperation(LongOperationEventArgs e)
    {
      if (IsDisposed)
      {
        return;
      }

      // While needsRefresh is set, a cancellable operation is cancelled without notifying
      // subscribers. A non-cancellable one clears the flag and is reported as usual.
      if (needsRefresh)
      {
        if (e.CanCancel)
        {
          e.Cancel = true;
          return;
        }
        needsRefresh = false;
        OnPropertyChanged("c");
      }

      if (LongOperation != null)
      {
        LongOperation(this, e);
      }
    }

    /// <summary>
    /// Occurs in case of an exception thrown during a report operation, such as Generate or Export.
    /// </summary>
    [C1Category("Viewer")]
    [C1Description("C1FlexViewerPane.OperationError", "Occurs in case of an exception thrown during a report operation, such as Generate or Export.")]
    public event EventHandler<OperationErrorEventArgs> OperationError;

    /// <summary>
    /// Raises the <see cref="OperationError"/> event.
    /// </summary>
    /// <param name="e">A <see cref="OperationErrorEventArgs"/> that contains the event data.</param>
    protected internal virtual void OnOperationError(OperationErrorEventArgs e)
    {
      if (IsDisposed)
      {
        return;
      }

      // notify subscribers first
      if (OperationError != null)
      {
        OperationError(this, e);
      }

      // then process operation failure being throw or set preview error message
      if (!e.Handled)
      {
        // From WaitRenderTask this exception reaches its caller. Through Invoke, it is raised on
        // the thread that raised the document event.
        if (e.ThrowException)
        {
          throw e.Exception;
        }
        StatusText = e.StatusText;
      }
    }

    /// <summary>
    /// Occurs when the user clicked some active element, such as a hyperlink or expanding/collapsing icon.
    /// </summary>
    [C1Category("Viewer")]
    [C1Description("C1FlexViewerPane.HyperlinkClicked", "Occurs when the user clicked some active element, such as a hyperlink or expanding/collapsing icon.")]
    public event EventHandler<HyperlinkClickedEventArgs> HyperlinkClicked;

    /// <summary>
    /// Raises the <see cref="HyperlinkClicked"/> event.
    /// </summary>
    /// <param name="e">A <see cref="HyperlinkClickedEventArgs"/> that contains the event data.</param>
    protected internal virtual void OnHyperlinkClicked(HyperlinkClickedEventArgs e)
    {
      if (HyperlinkClicked != null)
      {
        HyperlinkClicked(this, e);
      }
    }

    /// <summary>
    /// Occurs when the mouse pointer hovered some active element, such as a hyperlink or expanding/collapsing icon.
    /// </summary>
    [C1Category("Viewer")]
    [C1Description("C1FlexViewerPane.HyperlinkHovered", "Occurs when the mouse pointer hovered some active element, such as a hyperlink or expanding/collapsing icon.")]
    public event EventHandler<HyperlinkHoveredEventArgs> HyperlinkHovered;

    /// <summary>
    /// Raises the <see cref="HyperlinkHovered"/> event.
    /// </summary>
    /// <param name="e">A <see cref="HyperlinkHoveredEventArgs"/> that contains the event data.</param>
    protected internal virtual void OnHyperlinkHovered(HyperlinkHoveredEventArgs e)
    {
      if (HyperlinkHovered != null)
      {
        HyperlinkHovered(this, e);
      }
    }

    /// <summary>
    /// Occurs when the user clicked an outline element.
    /// </summary>
    [C1Category("Viewer")]
    [C1Description("C1FlexViewerPane.OutlineClicked", "Occurs when the user clicked an outline element.")]
    public event EventHandler<OutlineClickedEventArgs> OutlineClicked;

    /// <summary>
    /// Raises the <see cref="OutlineClicked"/> event.
    /// </summary>
    /// <param name="e">A <see cref="OutlineClickedEventArgs"/> that contains the event data.</param>
    protected internal virtual void OnOutlineClicked(OutlineClickedEventArgs e)
    {
      if (OutlineClicked != null)
      {
        OutlineClicked(this, e);
      }
    }

    void OnZoomFactorChanged(object sender, EventArgs e)
    {
      // only update zoom mode property when scale has been changed by end user modifying zoom scale
      if (!isSearching)
      {
        // Zoom within 0.005 of 1 counts as actual size. For example, 0.997 gives ActualSize and
        // 0.99 gives Custom. While searching, the mode is not touched, so zoom caused by scrolling
        // to a match keeps the user's mode.
        if (Math.Abs(pageView.ZoomFactor - 1f) < 0.005f)
        {
          ZoomMode = FlexViewerZoomMode.ActualSize;
        }
        else
        {
          ZoomMode = FlexViewerZoomMode.Custom;
        }
      }
      OnPropertyChanged("ZoomFactor");
    }

    void OnMinMaxZoomChanged(object sender, EventArgs e)
    {
      OnPropertyChanged("MinMaxZoomChanged");
    }

    void SyncViewSettings(object sender, EventArgs e)
    {
      isPreviewing = true;

      // isPreviewing is set while the scrollbars are written, so OnScrollXChanged and
      // OnScrollYChanged ignore the values they receive back from them.
      DxScrollViewer activePageView = ThumbViewActive ? thumbArea : pageView;
      if (!activePageView.HasVerticalScroll)
      {
        primaryHost.IsEnabled = false;
      }
      else
      {
        primaryHost.IsEnabled = true;
        primaryHost.Maximum = activePageView.ExtentHeight;
        primaryHost.ViewportSize = activePageView.ViewportHeight;
        primaryHost.LargeChange = activePageView.VerticalPageStep;
        primaryHost.Value = activePageView.VerticalOffset;
      }

      if (!activePageView.HasHorizontalScroll)
      {
        horizontalScroller.IsEnabled = false;
      }
      else
      {
        horizontalScroller.IsEnabled = true;
        horizontalScroller.Maximum = activePageView.ExtentWidth;
        horizontalScroller.ViewportSize = activePageView.ViewportWidth;
        horizontalScroller.LargeChange = activePageView.HorizontalPageStep;
        horizontalScroller.Value = activePageView.HorizontalOffset;
      }

      isPreviewing = false;

      // While a pending location is being scrolled to, the current page index is left alone, so
      // that it isn't updated from an intermediate position.
      if (pendingLocation == null && !ThumbViewActive)
      {
        UpdateCurrentPageIndex();
      }
    }

    void SyncSelectionSettings(object sender, EventArgs e)
    {
      // isDirtyLayout is set only while a scrollbar value is being pushed into the view. Skipping
      // the sync then avoids writing the same value back to the scrollbar.
      if (!isDirtyLayout)
      {
        isPreviewing = true;
        DxScrollViewer activePageView = ThumbViewActive ? thumbArea : pageView;
        if (activePageView.HasVerticalScroll)
        {
          primaryHost.Value = activePageView.VerticalOffset;
        }
        if (activePageView.HasHorizontalScroll)
        {
          horizontalScroller.Value = activePageView.HorizontalOffset;
        }
        isPreviewing = false;
      }

      if (ThumbViewActive)
      {
        scrollOffset = thumbArea.HorizontalScrollPosition;
      }
      else if (pendingLocation == null)
      {
        UpdateCurrentPageIndex();
      }
    }

    void OnScrollXChanged(object sender, SizeChangeEventArgs e)
    {
      if (!isPreviewing)
      {
        DxScrollViewer activePageView = ThumbViewActive ? thumbArea : pageView;
        isDirtyLayout = true;
        activePageView.VerticalOffset = e.Horizontal;
        isDirtyLayout = false;
      }
    }

    void OnScrollYChanged(object sender, SizeChangeEventArgs e)
    {
      if (!isPreviewing)
      {
        DxScrollViewer activePageView = ThumbViewActive ? thumbArea : pageView;
        isDirtyLayout = true;
        activePageView.HorizontalOffset = e.Horizontal;
        isDirtyLayout = false;
      }
    }

    #region Highlighting Support
    #region IC1HighlightingManager

    void CreateHighlightAttributes()
    {
      searchHighlight = new C1HighlightAttrs()
      {
        BackColor = FindMatchHighlightColor,
        ForeColor = System.Drawing.Color.Transparent, // prohibit applying foreground color when highlighted
      };
      currentHighlight = new C1HighlightAttrs()
      {
        BackColor = ActiveFindMatchHighlightColor,
        ForeColor = System.Drawing.Color.Transparent, // prohibit applying foreground color when highlighted
      };
      selectionHighlight = new C1HighlightAttrs()
      {
        BackColor = SelectionHighlightColor,
        ForeColor = System.Drawing.Color.Transparent, // prohibit applying foreground color when highlighted
      };
    }

    IList<C1FragmentHighlight> IC1HighlightingManager.GetFragmentHighlight(RenderFragment fragment)
    {
      // Null is returned when there is neither a selection nor a found match, so no list is
      // allocated for each fragment.
      if (isDpiAware || (selectionRange == null && (textSearchManager == null || !textSearchManager.HasFoundPositions())))
      {
        return null;
      }

      List<C1FragmentHighlight> result = new List<C1FragmentHighlight>();
      if (textSearchManager != null)
      {
        textSearchManager.GetFragmentHighligh(result, fragment, searchHighlight, currentHighlight);
      }
      if (selectionRange != null)
      {
        object range = selectionRange.GetFragmentRange(fragment);
        if (range != null)
        {
          result.Add(new C1FragmentHighlight(range, selectionHighlight));
        }
      }
      return result;
    }
    #endregion

    #region Search Selection

    /// <summary>
    /// Gets or sets a value indicating whether searched text should be limited to the current page.
    /// </summary>
    [C1Category("Behavior")]
    [C1Description("C1FlexViewerPane.LimitSearchToCurrentPage", "Indicates whether the text search should be limited to current page.")]
    [DefaultValue(false)]
    public bool LimitSearchToCurrentPage
    {
      get { return isSelecting; }
      set
      {
        if (isSelecting != value)
        {
          isSelecting = value;
          OnPropertyChanged("LimitSearchToCurrentPage");
        }
      }
    }

    /// <summary>
    /// Gets value indicating whether document's text is selected.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool HasSelection
    {
      get { return hasPages && selectionRange != null; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether quick text selection mode is enabled.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool SelectMouseMode
    {
      get { return isZooming; }
      set
      {
        // don't allow Select Mouse Mode if text selection isn't supported, but DocumentSource is paginated
        if (value && HasPages && Paginated && !documentSource.Features.SupportsTextSelectionInPaginatedMode)
        {
          value = false;
        }

        if (isZooming != value)
        {
          isZooming = value;
          OnPropertyChanged("SelectMouseMode");

          // Triggers a redraw.
          base.DeviceSurfaces();
        }
      }
    }

    /// <summary>
    /// Gets value indicating whether text search has been started at leat once. 
    /// It doesn't mean that search is still in progress or some match have been found.
    /// This value is reset by <see cref="ResetSearch"/>.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool SearchStarted
    {
      get { return isExporting; }
    }

    /// <summary>
    /// Selects all document text, or the text of the current page if the document isn't paginated.
    /// </summary>
    public void SelectAll()
    {
      if (hasPages && dxGraphics != null)
      {
        BeldaTorRange range = null;
        // In paginated mode, the whole document is selected only when the source supports
        // paginated text selection. Otherwise nothing happens.
        if (documentSource.Paginated)
        {
          if (documentSource.Features.SupportsTextSelectionInPaginatedMode)
          {
            range = documentSource.GetWholeDocumentRange(dxGraphics);
          }
        }
        else if (currentPage2 < pageList.Count)
        {
          var fragment = pageList[currentPage2];
          // A page that has not loaded yet has no range, so nothing is selected.
          if (fragment.LoadedPage != null)
          {
            range = documentSource.GetPageDocumentRange(fragment.LoadedPage, dxGraphics);
          }
        }
        if (range != null)
        {
          documentView.ClearSelectionState();
          this.CurrentSelection = range;
        }
      }
    }

    /// <summary>
    /// Gets the selected text.
    /// </summary>
    /// <returns>String representation of the selection, or empty string if no current selection, or no report assigned.</returns>
    public string GetSelectionAsText()
    {
      if (HasSelection)
      {
        return selectionRange.GetText();
      }
      return string.Empty;
    }

    /// <summary>
    /// Copies the selected text to the clipboard.
    /// </summary>
    public void CopySelectionToClipboard()
    {
      if (HasSelection)
      {
        string text = selectionRange.GetText();
        Clipboard.SetText(text, TextDataFormat.UnicodeText);
      }
    }

    /// <summary>
    /// Removes text selection.
    /// </summary>
    public void ClearSelection()
    {
      if (hasPages && selectionRange != null)
      {
        selectionRange = null;
        documentView.ClearSelectionState();
        documentView.Invalidate();

        OnPropertyChanged("HasSelection");
      }
    }

    /// <summary>
    /// Resets the text search. All the search match highlighting will be removed.
    /// </summary>
    /// <returns>true if any action has been done, or retun false if nothing changed</returns>
    public bool ResetSearch()
    {
      // While a search is running, the highlights are left in place and an empty lastSearchText is
      // only a cancel request. OnFindPositionFound sees the empty string when the running search
      // reports back, and does the real reset then. In this case the method returns true even
      // though nothing visible has changed yet.
      if (textSearchManager != null && textSearchManager.IsSearching())
      {
        // cancel searching as soon as possible
        lastSearchText = string.Empty;
        return true;
      }

      StatusText = string.Empty;

      lastSearchText = null;
      isThumbScrolling = false;
      findParams = null;
      _limitedSearchPageIndex = -1;

      if (isExporting)
      {
        textSearchManager.Reset();
        bool selectionChanged = selectionRange != null;
        selectionRange = null;
        documentView.ClearSelectionState();
        isExporting = false;
        documentView.Invalidate();
        if (selectionChanged)
        {
          OnPropertyChanged("HasSelection");
        }
        return true;
      }
      return false;
    }

    /// <summary>
    /// Searches for the specified text, and scrolls selection to the next occurance of the text in document.
    /// </summary>
    /// <param name="text">Text to search for.</param>
    /// <param name="matchWholeWord">Value indicating whether to search for the text as a complete word or 
    /// as a part of the word in the document.</param>
    /// <param name="matchCase">Value indicating whether to search for the text as is specified in the <paramref name="text"/> parameter
    /// or perform case-insensitive text search.</param>
    /// <param name="searchUp">Value indicating whether to program should search next occurance of the text up or down.</param>
    /// <remarks>To remove text search results use <see cref="ResetSearch"/> method.</remarks>
    public void SearchText(string text, bool matchWholeWord, bool matchCase, bool searchUp)
    {
      if (string.IsNullOrEmpty(text))
      {
        return;
      }

      if (hasPages && !ThumbViewActive) // thumb doesn't support search text yet
      {
        if (!Paginated || documentSource.Features.SupportsTextSearchInPaginatedMode)
        {
          // While a search is running, the request is only stored. OnFindPositionFound replays it
          // when the running search reports back.
          if (textSearchManager.IsSearching())
          {
            // cancel current search
            lastSearchText = text;
            isOutlineOpen = matchWholeWord;
            isContextOpen = matchCase;
            isUpdating = searchUp;
            return;
          }

          // execute search
          ResetSearch();

          // isThumbScrolling holds the direction. For an upward search, the first hit triggers
          // FindPreviousAsync from that hit instead of being shown.
          isThumbScrolling = searchUp;
          findParams = new C1FindTextParams(text, matchWholeWord, matchCase);
          int startPageIndex = 0;
          SearchScope scope = Paginated ? SearchScope.WholeDocument : SearchScope.WholeDocument;
          // The search is limited to the current page only when that option is on and pages exist.
          // _limitedSearchPageIndex records that page, so that Next and Previous can detect a page
          // change.
          if (isSelecting && currentPage2 >= 0 && pageCount > 0)
          {
            scope = SearchScope.SinglePage;
            startPageIndex = currentPage2;
            _limitedSearchPageIndex = startPageIndex;
          }
          textSearchManager.FindStartAsync(startPageIndex, scope, findParams, false);
          StatusText = MiscStrings.Searching;
        }
      }
    }

    /// <summary>
    /// Searches next occurence of text from the last search.
    /// </summary>
    public void SearchNext()
    {
      if (isExporting && !textSearchManager.IsSearching())
      {
        // On the same page, or when the search isn't limited to one page, the search continues
        // from the active match. After the user moves to another page, the search restarts there
        // with the same parameters.
        if (!isSelecting || _limitedSearchPageIndex < 0 || currentPage2 == _limitedSearchPageIndex || textSearchManager.ActiveFoundPosition == null)
        {
          textSearchManager.FindNextAsync(textSearchManager.ActiveFoundPosition, false);
        }
        else
        {
          if (currentPage2 >= 0)
          {
            // search in the new page
            C1FindTextParams state = findParams;
            ResetSearch();
            findParams = state;
            _limitedSearchPageIndex = currentPage2;
            textSearchManager.FindStartAsync(currentPage2, SearchScope.SinglePage, state, false);
            StatusText = MiscStrings.Searching;
          }
        }
      }
    }

    /// <summary>
    /// Searches previous occurence of text from the last search.
    /// </summary>
    public void SearchPrevious()
    {
      if (isExporting && !textSearchManager.IsSearching())
      {
        if (!isSelecting || _limitedSearchPageIndex < 0 || currentPage2 == _limitedSearchPageIndex)
        {
          // search in the same page
          textSearchManager.FindPreviousAsync(textSearchManager.ActiveFoundPosition, false);
        }
        else
        {
          if (currentPage2 >= 0)
          {
            // search in a new page
            C1FindTextParams state = findParams;
            ResetSearch();
            // ResetSearch clears the direction flag. Setting it afterwards makes the first hit on
            // the new page lead on to the previous match.
            isThumbScrolling = true;
            findParams = state;
            _limitedSearchPageIndex = currentPage2;
            textSearchManager.FindStartAsync(currentPage2, SearchScope.SinglePage, state, false);
            StatusText = MiscStrings.Searching;
          }
        }
      }
    }

    internal bool IsHyperlinkHovered
    {
      get
      {
        return isRotating;
      }
      set
      {
        if (isRotating != value)
        {
          isRotating = value;
          base.DeviceSurfaces();
        }
      }
    }

    // show hyperlink target in status text
    internal void ProcessHover(HitTestInfo hitTest)
    {
      if (!hasPages || IsBusyOrSetting)
      {
        ClearHover();
        return;
      }

      C1Hyperlink hyperlink = hitTest.Hyperlink;
      if (hyperlink == null)
      {
        IsHyperlinkHovered = false;
      }
      else
      {
        IsHyperlinkHovered = true;
        HyperlinkHoveredEventArgs args = new HyperlinkHoveredEventArgs(hyperlink);
        OnHyperlinkHovered(args);
        if (!string.IsNullOrEmpty(hyperlink.StatusText))
        {
          isPrinting = true;
          StatusText = hyperlink.StatusText;
          return;
        }
      }
      // Status text is cleared only if a hyperlink set it. Other messages, such as "Searching",
      // stay.
      if (isPrinting)
      {
        isPrinting = false;
        StatusText = " ";
      }
    }

    internal void ClearHover()
    {
      if (isRotating)
      {
        IsHyperlinkHovered = false;
        if (isPrinting)
        {
          isPrinting = false;
          StatusText = " ";
        }
      }
    }

    internal C1TextSearchManager TextSearchManager
    {
      get { return textSearchManager; }
    }

    internal BeldaTorRange CurrentSelection
    {
      get { return selectionRange; }
      set
      {
        // HasSelection is raised only when the selection changes between null and non-null. A
        // redraw happens on every assignment.
        bool oldStatus = (selectionRange != null);
        selectionRange = value;

        bool newStatus = (value != null);

        documentView.Invalidate();

        if (oldStatus != newStatus)
        {
          OnPropertyChanged("HasSelection");
        }
      }
    }

    internal void SelectWordAt(ClickHitInfo hitTestInfo)
    {
      if (hitTestInfo.hitInfo.IsInsideText)
      {
        CurrentSelection = documentSource.GetWordDocumentRange(hitTestInfo.hitInfo.TextPosition, DxGraphics);
      }
      else
      {
        ClearSelection();
      }
    }

    internal ClickHitInfo DragStartHit
    {
      get { return layoutEngine; }
      set
      {
        // Assigning a start point ends any drag selection in progress.
        EndDragSelection();
        layoutEngine = value;
      }
    }

    internal void ExtendSelectionDrag(ClickHitInfo hitTestInfo)
    {
      BeldaTorTextPosition pos = hitTestInfo.hitInfo.TextPosition;
      if (!isScrolling && layoutEngine != null && pos != null && layoutEngine.hitInfo.TextPosition != null)
      {
        int xd = layoutEngine.offsetX;
        int yd = layoutEngine.offsetY;
        // Dragging selects only after the pointer leaves the double-click box around the start
        // point. For example, if the half width were 4, moving 5 pixels sideways would start the
        // selection.
        if (Math.Abs(hitTestInfo.offsetX - xd) > DoubleClickTolerance.DoubleClickHalfWidth || Math.Abs(hitTestInfo.offsetY - yd) > DoubleClickTolerance.DoubleClickHalfHeight)
        {
          isScrolling = true;
        }
      }

      if (isScrolling && pos != null)
      {
        CurrentSelection = documentSource.GetDocumentRange(layoutEngine.hitInfo.TextPosition, pos, dxGraphics);
      }
    }

    internal void EndDragSelection()
    {
      // A click that never left the double-click box keeps its start point.
      if (isScrolling)
      {
        isScrolling = false;
        layoutEngine = null;
      }
    }

    #endregion
    #region Implementation

    void CreateTextSearchManager()
    {
      textSearchManager = new C1TextSearchManager(documentSource);
      textSearchManager.FindActionCompleted += OnFindActionCompleted;
    }
    void DisposeTextSearchManager()
    {
      isExporting = false;
      textSearchManager.FindActionCompleted -= OnFindActionCompleted;
      textSearchManager.Dispose();
      textSearchManager = null;
    }
    void OnFindActionCompleted(object sender, FindActionCompletedEventArgs e)
    {
      // Cancelled searches are ignored. After disposal, Invoke would throw.
      if (!e.Cancelled && !IsDisposed)
      {
        if (e.Error != null)
        {
          Invoke(new Action<OperationErrorEventArgs>((args) => OnOperationError(args)),
            new OperationErrorEventArgs(this, e.Error, FlexViewerErrorOperation.FindAction));
        }
        else
        {
          Invoke(new Action<C1FoundPosition>((fp) => OnFindPositionFound(fp)), e.Position);
        }
      }
    }

    void OnFindPositionFound(C1FoundPosition position)
    {
      // redo search user could change search text during search in progress
      if (lastSearchText != null)
      {
        // A non-empty value means SearchText was called during the search. The stored parameters
        // replay that call now that the manager is idle. An empty value comes from ResetSearch
        // during the search: isExporting is forced on so that ResetSearch goes through its
        // clearing branch.
        if (lastSearchText.Length > 0)
        {
          SearchText(lastSearchText, isOutlineOpen, isContextOpen, isUpdating);
        }
        else
        {
          isExporting = true; // emulate searching has started
          ResetSearch(); // reset active and old search results
        }
        // processed in above lines
        return;
      }

      bool searchUp = isThumbScrolling;
      isThumbScrolling = false;
      if (position == null)
      {
        StatusText = MiscStrings.NoMatchesFound;
      }
      else
      {
        // isExporting is set only when a match exists. With no match, SearchNext and
        // SearchPrevious stay inactive.
        isExporting = true;
        if (searchUp)
        {
          textSearchManager.FindPreviousAsync(position, false);
        }
        else
        {
          // show highlighted match
          SelectFoundPosition(position);
          StatusText = string.Empty;
        }
      }
    }

    #endregion
    #endregion

    #region SearchReplace Support

    internal void SelectFoundPosition(C1FoundPosition position)
    {
      textSearchManager.ActiveFoundPosition = position;

      C1Page page = position.GetPage();
      Rect startAbs = position.GetStart().PageCoords.GetBounds();
      Rect endAbs = position.GetEnd().PageCoords.GetBounds();
      // The scroll target is the union of the first and last character boxes. For example, a start
      // box of (10,20,5,12) and an end box of (60,20,5,12) give (10,20,55,12). A match spanning
      // two lines covers both of them.
      double minX = Math.Min(startAbs.Left, endAbs.Left);
      double minY = Math.Min(startAbs.Top, endAbs.Top);
      double maxX = Math.Max(startAbs.Right, endAbs.Right);
      double maxY = Math.Max(startAbs.Bottom, endAbs.Bottom);
      Rect bounds = new Rect(minX, minY, maxX - minX, maxY - minY);
      ScrollToLocation(new PageDestination(page.PageIndex, ConvertRect(page.Document, bounds)));

      documentView.Invalidate();
    }

    #endregion
  }
}
