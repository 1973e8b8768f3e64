namespace C1.Win.BrataRel
{
	using System;
	using System.ComponentModel;

	using C1.Framework;

	/// <summary>
	/// The base class of the components that open a drop-down with items of their own
	/// (<see cref="InputComboBox"/>, <see cref="InputMenu"/>).
	/// </summary>
	public abstract class InputDropDown : InputComponent, IInputComponent
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="InputDropDown"/> class and creates its item collection.
		/// </summary>
		protected InputDropDown()
			: base()
		{
			CreateItemCollection();
		}

		/// <summary>Creates the collection that holds the items of the drop-down.</summary>
		internal abstract void CreateItemCollection();

		/// <summary>Removes all items of the drop-down.</summary>
		internal virtual void ClearItems()
		{
			GetComponents()?.Clear();
		}

		/// <summary>Occurs before the drop-down opens.</summary>
		public event EventHandler DropDownOpening;

		/// <summary>Occurs after the drop-down closed.</summary>
		public event EventHandler DropDownClosed;

		internal void RaiseDropDownOpening()
		{
			DropDownOpening?.Invoke(this, EventArgs.Empty);
		}

		internal void RaiseDropDownClosed()
		{
			DropDownClosed?.Invoke(this, EventArgs.Empty);
		}

		bool IInputComponent.Initializing
		{
			get { return this.IsInitializing; }
		}

		IContainer IInputComponent.Container
		{
			get { return this.Container; }
		}

		InputComponentCollection IInputComponent.GetComponents()
		{
			return GetComponents();
		}

		ElementList IInputComponent.GetElements()
		{
			return GetElements();
		}

		NewItemType[] IInputComponent.GetEditorNewItemTypes()
		{
			return GetNewItemTypes();
		}

		int IInputComponent.GetDefaultNewTypeIndex()
		{
			return GetDefaultNewTypeIndex();
		}

		string IInputComponent.GetEditorCaption()
		{
			return GetEditorCaption();
		}
	}

	/// <summary>
	/// Marks the components that can stand as items of an <see cref="InputMenu"/>.
	/// </summary>
	public interface IInputMenuElement
	{
	}

	/// <summary>
	/// Marks the components whose text carries an accelerator (a mnemonic character that clicks or
	/// focuses them); the designer's accelerator check lists these.
	/// </summary>
	internal interface AcceleratableComponent
	{
	}
}
