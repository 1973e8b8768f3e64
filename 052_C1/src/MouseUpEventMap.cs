/*
 * EventMap for mouse-button releases, tagged DisplayMode.Expanded. Resolve treats it like a press:
 * the button must match, and Keys.None modifiers match any modifier state.
 */
using System.Windows.Forms;
using System.ComponentModel;
using C1.Win.C1Chart3D;

[EditorBrowsable(EditorBrowsableState.Never)]
// EN: Event map for mouse button releases
internal class MouseUpEventMap : EventMap
{
	public MouseUpEventMap() : base()
	{
		this.InputKind = DisplayMode.Expanded;
	}
	public MouseUpEventMap(MouseButtons button, Keys modifiers, ActionEnum action) :
		base(DisplayMode.Expanded, button, modifiers, action)
	{
	}
	public MouseUpEventMap(MouseButtons button, ActionEnum action) :
		base(DisplayMode.Expanded, button, action)
	{
	}
}
