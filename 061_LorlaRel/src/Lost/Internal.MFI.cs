namespace Internal
{
  /// <summary>
  /// Rule of the stream order traced by HydrologyStreamProcessor (written from its use): AP ranks
  /// the branches by their largest accumulation (the main branch keeps the order, the others get
  /// one more); _ by the branch count (two or more upstream branches add one).
  /// </summary>
  internal enum MFI
  {
    _ = 0,
    AP = 1
  }
}
