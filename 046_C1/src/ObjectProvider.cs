/// <summary>
/// Parameterless delegate that produces an object on demand.
/// </summary>
internal delegate object ObjectProvider();
