using C1.Win.BrataRel;

/// <summary>
/// An input element that edits its text in parts of its own: the hosted text box hands the
/// clipboard commands (copy, cut, paste, delete) to it instead of editing its text directly.
/// </summary>
internal abstract class EditableInputElement : XInputElement
{
	internal EditableInputElement(InputComponent component)
		: base(component)
	{
	}

	/// <summary>Whether the text can't be changed; cut, paste and delete are then left to the text box.</summary>
	internal abstract bool ReadOnly { get; }

	/// <summary>Copies the selected text to the clipboard.</summary>
	internal abstract void EditCopy();

	/// <summary>Replaces the selected text by the clipboard's text.</summary>
	internal abstract void EditPaste();

	/// <summary>Removes the selected text.</summary>
	internal abstract void EditDelete();
}
