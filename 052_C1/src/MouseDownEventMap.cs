/*
 * EventMap for mouse-button presses, tagged DisplayMode.Default. Resolve requires a matching
 * button, and a map whose modifiers are Keys.None matches any modifier state through
 * ModifiersMatch.
 */
using System.Windows.Forms;
using System.ComponentModel;
using C1.Win.C1Chart3D;

[EditorBrowsable(EditorBrowsableState.Never)]
// EN: Event map for mouse button presses
internal class MouseDownEventMap : EventMap
{
	public MouseDownEventMap() : base()
	{
		this.InputKind = DisplayMode.Default;
	}
	public MouseDownEventMap(MouseButtons button, Keys modifiers, ActionEnum action) :
		base(DisplayMode.Default, button, modifiers, action)
	{
	}
	public MouseDownEventMap(MouseButtons button, ActionEnum action) :
		base(DisplayMode.Default, button, action)
	{
	}
}
