/// <summary>
/// Names six document states; their numeric values count up from zero in the order declared.
/// </summary>
internal enum DocumentState
{
  Initial,
  Pending,
  Active,
  Closed,
  Archived,
  Deleted,
}
