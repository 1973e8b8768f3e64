/*
 * Read-only bundle of one input event for EventMap.Resolve. It holds the DisplayMode kind, the raw
 * EventArgs, and the modifier keys tracked by Chart3DInteraction at that moment.
 */
using System;
using System.Windows.Forms;

internal class InputContext
{
	protected DisplayMode kind;
	protected EventArgs args;
	protected Keys modifiers;

	internal InputContext(DisplayMode type, EventArgs eventArgs, Keys modifiers)
	{
		this.kind = type;
		this.args = eventArgs;
		this.modifiers = modifiers;
	}
	public DisplayMode Kind { get { return this.kind; } }
	public EventArgs Args { get { return this.args; } }
	public Keys Modifiers { get { return this.modifiers; } }

}
