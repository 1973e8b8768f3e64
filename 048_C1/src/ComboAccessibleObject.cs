using System;
using System.Windows.Forms;
using C1.Win.CybeLor;

// internal class
/// <summary>
/// Represents the C1Combo Accessibility Object.
/// </summary>
internal class ComboAccessibleObject : System.Windows.Forms.Control.ControlAccessibleObject
{
	public ComboAccessibleObject(C1Combo owner) : base(owner)
	{
	}

	internal C1Combo Combo
	{
		get { return Owner as C1Combo; }
	}

	// methods overriden from ControlAccessibleObject

	/// <summary>
	/// Number of children - Edit, Popup, Arrow
	/// </summary>
	public override int GetChildCount()
	{
		// This count must match the cases handled by GetChild.
		return 3;
	}

	/// <summary>
	/// Gets a specific child option, including the edit and arrow buttons.
	/// </summary>
	/// <param name="index">
	/// Edit = 0, Arrow = 1, Popup = 2
	/// </param>
	public override AccessibleObject GetChild(int index)
	{
		switch (index)
		{
			case 0:	// edit
				// The child order is edit, arrow, popup, which differs from the order in the
				// GetChildCount summary.
				return Combo.EditorControl.AccessibilityObject;
			case 1:	// combo arrow
				// A new object is built on each call, so callers cannot rely on getting the same
				// instance back.
				return new DropButtonAccessibleObject(this);
			case 2:	// popup list
				return Combo._dropDownList.AccessibilityObject;
			default:
				// An index outside 0 to 2 returns null, not an exception.
				return null;
		}
	}

	/// <summary>
	/// Runtime determined focus (access of Focused property, evaluated at runtime).
	/// </summary>
	public override AccessibleObject GetFocused()
	{
		// The edit is checked before the list, so it wins if both report focus. If neither is
		// focused, the result is null.
		if (Combo.EditorControl.Focused)
			return Combo.EditorControl.AccessibilityObject;
		if (Combo._dropDownList.Focused)
			return Combo._dropDownList.AccessibilityObject;

		return null;
	}

	/// <summary>
	/// Runtime determined selection (access of Focused property, evaluated at runtime).
	/// </summary>
	public override AccessibleObject GetSelected()
	{
		return GetFocused();
	}
}
