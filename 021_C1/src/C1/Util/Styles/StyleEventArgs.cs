/*
 * Declares the internal handler signature for events that carry StyleEventArgs.
 */
namespace C1.Util.Styles
{
	internal delegate void StyleEventHandler(object sender, StyleEventArgs e);
}
