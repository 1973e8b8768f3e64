/// <summary>
/// Callback that takes one state object and returns nothing.
/// </summary>
internal delegate void ObjectHandler(object state);
