/*
 * EventMap for mouse moves, tagged DisplayMode.Compact. Resolve compares its modifiers exactly
 * with the tracked ones, without the Keys.None wildcard that button maps get.
 */
using System.Windows.Forms;
using System.ComponentModel;
using C1.Win.C1Chart3D;

[EditorBrowsable(EditorBrowsableState.Never)]
// EN: Event map for mouse moves
internal class MouseMoveEventMap : EventMap
{
	public MouseMoveEventMap() : base()
	{
		this.InputKind = DisplayMode.Compact;
	}
	public MouseMoveEventMap(Keys modifier, ActionEnum action) :
		base(DisplayMode.Compact, modifier, action)
	{
	}
	public MouseMoveEventMap(ActionEnum action) :
		base(DisplayMode.Compact, Keys.None, action)
	{
	}
}
