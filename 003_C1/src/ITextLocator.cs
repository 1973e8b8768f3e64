/*
 * Declares how text is located and selected inside one render fragment: checking for text,
 * hit-testing a point, searching with a callback, building ranges between positions or around a
 * word, and applying or clearing a selection through a builder.
 */
using C1.Win.BeldaTor;
using C1.Win.BeldaTor.Util;
using C1.Win.Interop;
using System.ComponentModel;

[EditorBrowsable(EditorBrowsableState.Never)]
internal interface ITextLocator
{
  RenderFragment Fragment { get; }

  bool HasText(IC1TextMeasurementContext context);

  /// <summary>
  /// The point is matched only within the separate horizontal and vertical distance limits passed
  /// in.
  /// </summary>
  BeldaTorTextPosition GetNearestTextPosition(
    IC1TextMeasurementContext context,
    Point point,
    double maxDistanceX,
    double maxDistanceY);

  object FindText(IC1TextMeasurementContext context, C1FindTextParams findParams, FindTextCallback callback);

  BeldaTorRange GetRangeBetween(
    BeldaTorTextPosition start,
    BeldaTorTextPosition end,
    IC1TextMeasurementContext context);

  BeldaTorRange GetWordRange(
    BeldaTorTextPosition position,
    IC1TextMeasurementContext context);

  void ApplySelection(IC1TextSelectionBuilder builder);

  void ClearSelection(IC1TextSelectionBuilder builder);
}
