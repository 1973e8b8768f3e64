/*
 * Defines the four concrete interaction actions. Each passes a fixed name and ActionResult,
 * together with the caller's button and modifier, to the base Action constructor. The names must
 * match those that Action's Clone switches on.
 */
using System;
using System.Windows.Forms;

internal class TranslateAction : C1.Win.C1Chart.Action
{
	public TranslateAction(MouseButtons allowedMouseButton, Keys allowedModifier) 
		: base("Translate", allowedMouseButton, allowedModifier, ActionResult.Translate) { }
}

internal class ScaleAction : C1.Win.C1Chart.Action
{
	public ScaleAction(MouseButtons allowedMouseButton, Keys allowedModifier) 
		: base("Scale", allowedMouseButton, allowedModifier, ActionResult.Scale) { }
}

internal class ZoomAction : C1.Win.C1Chart.Action
{
	public ZoomAction(MouseButtons allowedMouseButton, Keys allowedModifier) 
		: base("Zoom", allowedMouseButton, allowedModifier, ActionResult.Zoom) { }
}

internal class RotateAction : C1.Win.C1Chart.Action
{
	public RotateAction(MouseButtons allowedMouseButton, Keys allowedModifier) 
		: base("Rotate", allowedMouseButton, allowedModifier, ActionResult.Rotate) { }
}
