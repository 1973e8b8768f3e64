namespace C1.Win.BrataRel
{
	using System;
	using System.ComponentModel;
	using System.Collections;
	using System.Windows.Forms;

	using C1.Win.BrataRel.Localization;
	using C1.Win.BrataRel.Design;

	using C1.Framework;

	/// <summary>
	/// Contains a collection of <see cref="InputComponent"/> objects.
	/// </summary>
	[Editor(typeof(C1.Win.BrataRel.Design.InputCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
	[ListBindable(false)]
	public class InputComponentCollection : System.Collections.CollectionBase
	{
		/// <summary>
		/// Owner assigned to every component added here; its element list is kept index-aligned
		/// with this collection.
		/// </summary>
		IInputComponent _parent;

		internal InputComponentCollection(IInputComponent parent)
		{
			_parent = parent;
		}

		/// <summary>
		/// A null panel is ignored, so components keep whatever panel they already had.
		/// </summary>
		internal virtual void SetInputPanel(BrataRel inputPanel)
		{
			if (inputPanel != null)
			{
				ArrayList items = this.InnerList;

				for (int i = 0; i < items.Count; i++)
				{
					((InputComponent)items[i]).InputPanel = inputPanel;
				}
			}
		}

		/// <summary>
		/// The component at the specified index.
		/// </summary>
		/// <param name="index">The index of the component.</param>
		/// <returns>The component at the specified index.</returns>
		public InputComponent this[int index]
		{
			get
			{
				return (InputComponent)this.InnerList[index];
			}
			set
			{
				// Goes through List rather than InnerList so OnValidate and OnSetComplete run and
				// the element list stays in step.
				this.List[index] = value;
			}
		}

		/// <summary>
		/// The element with the specified name.
		/// </summary>
		/// <param name="name">The name of the component.</param>
		/// <returns>The component with the specified name.</returns>
		public InputComponent this[string name]
		{
			get
			{
				// Matching is by exact, case-sensitive Name; the first match wins when names
				// repeat.
				int index = IndexOf(name);

				if (index >= 0)
					return (InputComponent)this.InnerList[index];
				else
					return null;
			}
		}

		/// <summary>
		/// Indicates whether the collection contains the specified component.
		/// </summary>
		/// <param name="component">The component to check.</param>
		/// <returns>true if the collection contains the specified component, otherwise false.</returns>
		public bool Contains(InputComponent component)
		{
			return this.InnerList.Contains(component);
		}

		/// <summary>
		/// Indicates whether the collection contains a component with the specified name.
		/// </summary>
		/// <param name="name">The name of the component to check for.</param>
		/// <returns>true if the collection contains a component with the specified name, otherwise false.</returns>
		public bool Contains(string name)
		{
			if (name != null)
			{
				ArrayList items = this.InnerList;

				for (int i = 0; i < items.Count; i++)
				{
					// Calling Equals on the argument means a component whose Name is null never
					// matches and never throws.
					if (name.Equals(((InputComponent)items[i]).Name))
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns the index of the specified component.
		/// </summary>
		/// <param name="component">The component to locate.</param>
		/// <returns>The zero-based index of the item in the collection if found; otherwise, -1. </returns>
		public int IndexOf(InputComponent component)
		{
			return this.InnerList.IndexOf(component);
		}

		/// <summary>
		/// Searches for the specified component and returns the zero-based index of the first occurrence
		/// within the collection.
		/// </summary>
		/// <param name="name">The name of the component to locate. </param>
		/// <returns>The zero-based index of the first opccurence of the component in the collection if found; otherwise, -1.</returns>
		public int IndexOf(string name)
		{
			if (name != null)
			{
				ArrayList items = this.InnerList;
				
				for (int i = 0; i < items.Count; i++)
				{
					if (name.Equals(((InputComponent)items[i]).Name))
						return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Adds a component to the end of the collection.
		/// </summary>
		/// <param name="component">The component to be added to the end of the collection.</param>
		/// <returns>he position into which the new component was inserted.</returns>
		public int Add(InputComponent component)
		{
			// Adding through List triggers OnValidate, so a non-InputComponent value throws
			// ArgumentException before anything is stored.
			return this.List.Add(component);
		}

		/// <summary>
		/// Inserts a component into the collection at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which the component should be inserted.</param>
		/// <param name="component">The component to insert.</param>
		public void Insert(int index, InputComponent component)
		{
			this.List.Insert(index, component);
		}

		/// <summary>
		/// Removes a component from the collection.
		/// </summary>
		/// <param name="component">The component to remove.</param>
		public void Remove(InputComponent component)
		{
			this.List.Remove(component);
		}

		/// <summary>
		/// Removes a component from the collection.
		/// </summary>
		/// <param name="name">The name of the component to remove.</param>
		public void Remove(string name)
		{
			// An unknown or null name is ignored rather than throwing.
			int index = IndexOf(name);
			if (index >= 0)
				RemoveAt(index);
		}

		/// <summary>
		/// Clears the collection.
		/// </summary>
		/// <param name="dispose">true to call dispose for each component that is removed from the collection, otherwise false.</param>
		public void Clear(bool dispose)
		{
			if (dispose)
			{
				if (this.Count > 0)
				{
					// The copy is taken before clearing because base.Clear empties InnerList;
					// disposing while iterating the live list would lose the items.
					ArrayList clone = (ArrayList)this.InnerList.Clone();
					// Components are detached and their elements removed first, so Dispose runs on
					// components that no longer belong to this collection.
					base.Clear();

					for (int i = 0; i < clone.Count; i++)
						((InputComponent)clone[i]).Dispose();
				}
			}
			else
				base.Clear();
		}

		#region ICollectionBase
		protected override void OnInsertComplete(int index, object value)
		{
			InputComponent component = (InputComponent)value;
			// The element is inserted at the same index as the component, so both lists keep the
			// same order; for example inserting at 2 in a list of 4 shifts elements 2 and 3 to 3
			// and 4.
			component.Owner = _parent;

			// A parent without an element list returns null, and then only the component list
			// changes.
			ArrayList elements = (ArrayList)_parent.GetElements();
			if (elements != null)
				elements.Insert(index, component.XInputElement);

			// Container registration and binding are skipped while the parent is initializing.
			AddToContainer(component);
			SetBindingContext(component);
			RefreshInputPanel();
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			((InputComponent)value).Owner = null;

			C1.Framework.ElementList elements = _parent.GetElements();
			// Removal by index relies on the element list having the same order as this
			// collection.
			if (elements != null)
				((ArrayList)elements).RemoveAt(index);

			RefreshInputPanel();
		}

		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			((InputComponent)oldValue).Owner = null;
			InputComponent newComponent = (InputComponent)newValue;
			newComponent.Owner = _parent;

			C1.Framework.ElementList elements = _parent.GetElements();
			if (elements != null)
				elements[index] = newComponent.XInputElement;

			AddToContainer(newComponent);
			SetBindingContext(newComponent);
			RefreshInputPanel();
		}

		/// <summary>
		/// Runs before the items are removed, while InnerList still holds them, so each can be
		/// detached.
		/// </summary>
		protected override void OnClear()
		{
			ArrayList items = this.InnerList;
			for (int i = items.Count - 1; i >= 0; i--)
			{
				((InputComponent)items[i]).Owner = null;
			}
		}

		protected override void OnClearComplete()
		{
			C1.Framework.ElementList elements = _parent.GetElements();
			if (elements != null)
				((ArrayList)elements).Clear();

			RefreshInputPanel();
		}

		protected override void OnValidate(object value)
		{
			// The parameter name passed is "item", not "value".
			if (!(value is C1.Win.BrataRel.InputComponent))
				throw new System.ArgumentException(Strings.NotDerivedFromInputComponent, "item");
		}
		#endregion

		#region Internals
		void SetBindingContext(InputComponent component)
		{
			// Only components without their own binding context pick up the inherited one, and not
			// during initialization.
			if (!_parent.Initializing && component.LocalBindingContext == null)
			{
				component.OnBindingContextChanged();
			}
		}

		internal void AddToContainer(InputComponent component)
		{
			// A component already sited, for example one created by the designer, is not added
			// again.
			if (component.Site == null && !_parent.Initializing)
			{
				IContainer container = _parent.Container;
				if (container != null)
				{
					// A unique name is generated so the container never receives a duplicate site
					// name.
					container.Add(component, InputUtil.CreateUniqueName(container, component.ComponentName));
				}
			}
		}

		internal void UpdateElements()
		{
			ArrayList items = this.InnerList;
			for (int i = 0; i < items.Count; i++)
			{
				InputComponent component = (InputComponent)items[i];

				// Children are updated after their parent, depth-first.
				component.XInputElement.OnLayoutChanged();

				// Recurse in components.
				InputComponentCollection components = component.GetComponents();
				if (components != null && components.Count > 0)
				{
					components.UpdateElements();
				}
			}
		}

		internal void ResetElements()
		{
			ArrayList items = this.InnerList;
			for (int i = 0; i < items.Count; i++)
			{
				InputComponent component = (InputComponent)items[i];

				component.ApplyPanelLayout();

				// Recurse in components.
				InputComponentCollection components = component.GetComponents();
				if (components != null && components.Count > 0)
				{
					components.ResetElements();
				}
			}
		}

		internal void RefreshInputPanel()
		{
			// Runs after every insert, remove, set and clear.
			InputLayoutPanelBase layoutPanel = _parent as InputLayoutPanelBase;
			if (layoutPanel != null)
			{
				layoutPanel.UpdateDisableOnNoData();
			}

			// A drop-down parent only has its text-changed flag reset; the panel layout is not
			// refreshed in that case.
			InputDropDown inputDropDown = _parent as InputDropDown;
			if (inputDropDown != null)
			{
				inputDropDown.XInputElement.IsTextChanged = false;
			}
			else
			{
				InputPanel?.RefreshLayout();
			}
		}

		internal IInputComponent Owner
		{
			get { return _parent; }
		}

		/// <summary>
		/// Indicates the parent panel containing the components.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public BrataRel InputPanel
		{
			get
			{
				// Walks one level up only: a parent that is neither panel nor component yields
				// null.
				BrataRel inputPanel = _parent as BrataRel;
				if (inputPanel == null)
				{
					InputComponent component = _parent as InputComponent;
					if (component != null)
						inputPanel = component.InputPanel as BrataRel;
				}

				return inputPanel;
			}
		}
		#endregion
	}

	/// <summary>
	/// Represent a collection of Text objects.
	/// </summary>
	public class InputComboBoxItemCollection : InputComponentCollection
	{
		internal InputComboBoxItemCollection(InputComboBox comboBox)
			: base(comboBox)
		{
		}

		/// <summary>
		/// Adds a text object to the end of the collection;
		/// </summary>
		/// <param name="text">The text to add.</param>
		/// <returns>The position into which the new text was inserted.</returns>
		public int AddText(string text)
		{
			// Each text is wrapped in a new InputOption, so adding the same text twice gives two
			// items.
			return this.List.Add(new InputOption(text));
		}

		/// <summary>
		/// Adds an array of text objects to the end of the collection;
		/// </summary>
		/// <param name="textItems">The text objects to add.</param>
		public void AddText(string[] textItems)
		{
			// A null array is ignored; null entries inside it are still added.
			if (textItems != null)
			{
				for (int i = 0; i < textItems.Length; i++)
					this.List.Add(new InputOption(textItems[i]));
			}
		}

		/// <summary>
		/// Inserts a new text object into the collection at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which the text should be inserted.</param>
		/// <param name="text">The text to insert.</param>
		public void InsertText(int index, string text)
		{
			this.List.Insert(index, new InputOption(text));
		}

		/// <summary>
		/// Removes a text object from the collection.
		/// </summary>
		/// <param name="text">The text to remove.</param>
		public void RemoveText(string text)
		{
			int index = IndexOfText(text);
			if (index >= 0)
				this.List.RemoveAt(index);
		}

		/// <summary>
		/// Indicates whether the collection contains the specified text.
		/// </summary>
		/// <param name="text">The text to check.</param>
		/// <returns>true if the collection contains the specified text, otherwise false.</returns>
		public bool ContainsText(string text)
		{
			if (text != null)
			{
				ArrayList items = this.InnerList;

				for (int i = 0; i < items.Count; i++)
				{
					// Items that are not InputOption are skipped, so other components in the list
					// never match text.
					if (items[i] is InputOption && text.Equals(((InputOption)items[i]).Text))
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Searches for the specified text and returns the zero-based index of the first occurrence
		/// within the collection.
		/// </summary>
		/// <param name="text">The text to locate. </param>
		/// <returns>The zero-based index of the first occurence of the text in the collection if found; otherwise, -1.</returns>
		public int IndexOfText(string text)
		{
			if (text != null)
			{
				ArrayList items = this.InnerList;

				for (int i = 0; i < items.Count; i++)
				{
					if (items[i] is InputOption && text.Equals(((InputOption)items[i]).Text))
						return i;
				}
			}
			return -1;
		}
	}
}
