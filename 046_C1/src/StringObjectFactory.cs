/// <summary>
/// Delegate that creates an object from a string description.
/// </summary>
internal delegate object StringObjectFactory(string description);
