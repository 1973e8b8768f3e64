/// <summary>
/// Three priority levels; Low is zero, so it is the default value.
/// </summary>
internal enum PriorityLevel
{
  Low,
  Medium,
  High,
}
