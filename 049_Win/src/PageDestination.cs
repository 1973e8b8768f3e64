/*
 * Holds one navigation target: a page number, optionally an exact left/top point or a bounding
 * rectangle, or a link target, plus an optional document context. Only the two position-carrying
 * constructors set hasTarget.
 */
using C1.Util.DX;
using C1.Win.BeldaTor;
using C1.Win.FlexViewer;

#nullable disable
internal class PageDestination : INavigationTarget
{
  internal BeldaTorSourceContext documentContext;
  internal C1LinkTargetBase linkTarget;
  internal int pageNumber;
  internal float left;
  internal float top;
  internal RectF bounds;
  internal bool hasTarget;
  internal bool hasSpace;

  internal PageDestination()
  {
  }

  internal PageDestination(int pageNumber) => this.pageNumber = pageNumber;

  internal PageDestination(int pageNumber, float left, float top)
  {
    this.pageNumber = pageNumber;
    this.left = left;
    this.top = top;
    this.hasTarget = true;
  }

  internal PageDestination(int pageNumber, RectF bounds)
  {
    this.pageNumber = pageNumber;
    this.bounds = bounds;
    this.hasSpace = bounds.HasSpace;
    this.left = bounds.Left;
    this.top = bounds.Top;
    this.hasTarget = true;
  }

  internal PageDestination(C1LinkTargetBase linkTarget) => this.linkTarget = linkTarget;

  internal bool HasDocumentContext => this.documentContext != null;

  internal bool IsSameTarget(PageDestination other)
  {
    // Both destinations must carry a position, so page-only or link-only destinations never match,
    // even on the same page.
    return this.hasTarget && other.hasTarget && this.pageNumber == other.pageNumber && this.left == other.left && this.top == other.top;
  }

  internal PageDestination CloneWithoutContext()
  {
    // The clone keeps every field except the document context, which is set to null.
    PageDestination destination = (PageDestination) this.MemberwiseClone();
    destination.documentContext = null;
    return destination;
  }
}
