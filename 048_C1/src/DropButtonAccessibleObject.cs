using System.Windows.Forms;
using System.Drawing;
using C1.Win.CybeLor;

// internal class, supports AccessibleObject for primary combo part (arrow)
/// <summary>
/// Represents the combo's drop button accessibility object.
/// </summary>
internal class DropButtonAccessibleObject : AccessibleObject
{
	internal ComboAccessibleObject ComboAccessible;

	internal DropButtonAccessibleObject(ComboAccessibleObject parent) : base()
	{
		ComboAccessible = parent;
	}

	internal C1Combo Combo
	{
		get { return ComboAccessible.Combo; }
	}

	// AccessibleObject members
	/// <summary>
	/// Gets the combo's parent control.
	/// </summary>
	public override AccessibleObject Parent
	{
		get { return ComboAccessible; }
	}

	/// <summary>
	/// Gets the combo's custom Role.
	/// </summary>
	public override AccessibleRole Role
	{
		get { return AccessibleRole.PushButton; }
	}

	/// <summary>
	/// Gets the combo's custom State.
	/// </summary>
	public override AccessibleStates State
	{
		get	{ return AccessibleStates.Default; }
	}

	/// <summary>
	/// Gets the combo's Bounds.
	/// </summary>
	public override Rectangle Bounds
	{
		get
		{
			Rectangle rectBtn = Combo.GetButtonRectangle();
			// GetDropButtonRectangle is in client coordinates, but accessibility bounds must be in
			// screen coordinates.
			return Combo.RectangleToScreen(rectBtn);
		}
	}

	/// <summary>
	/// Gets the combo's Name.
	/// </summary>
	public override string Name
	{
		get
		{
			// This fixed name is what screen readers announce for the button.
			return "Open";
		}
	}

	/// <summary>
	/// Gets the number of children.
	/// </summary>
	public override int GetChildCount()
	{
		// The button is a leaf in the accessibility tree.
		return 0;
	}
}
