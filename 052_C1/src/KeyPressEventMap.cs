/*
 * EventMap for typed characters, tagged DisplayMode.Custom. The base constructor stores the
 * character upper-cased, because isCaseSensitive is still false at that point.
 */
using System.ComponentModel;
using C1.Win.C1Chart3D;

[EditorBrowsable(EditorBrowsableState.Never)]
// EN: Event map for key presses
internal class KeyPressEventMap : EventMap
{
	public KeyPressEventMap() : base()
	{
		this.InputKind = DisplayMode.Custom;
	}
	public KeyPressEventMap(char keyPressed, ActionEnum action) :
		base(DisplayMode.Custom, keyPressed, action)
	{
	}
}
