/// <summary>
/// Tests whether a reference-type item matches the given x and y coordinates.
/// </summary>
internal delegate bool PositionMatcher<T>(T item, double x, double y) where T : class;
