/// <summary>
/// Delegate for grid events that carry StyleEventArgs.
/// </summary>
internal delegate void GridEventHandler(object sender, StyleEventArgs e);
