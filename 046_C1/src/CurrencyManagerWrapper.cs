/*
 * Forwards list-binding operations to the single WinForms CurrencyManager given at construction:
 * item count, current item, position, adding, editing, removing, refreshing, binding suspension
 * and change events. IsSameManager compares by reference, so a caller can tell whether a manager
 * is the wrapped one. A handler added through an Add method must be removed through the matching
 * Remove method with the same delegate.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

#nullable disable
internal class CurrencyManagerWrapper
{
  private CurrencyManager manager;

  internal CurrencyManagerWrapper(CurrencyManager manager) => this.manager = manager;

  internal bool IsSameManager(CurrencyManager other) => this.manager == other;

  internal BindingsCollection Bindings => this.manager.Bindings;

  internal void AddNew() => this.manager.AddNew();

  internal void CancelEdit() => this.manager.CancelCurrentEdit();

  internal int Count => this.manager.Count;

  internal object Current => this.manager.Current;

  internal void EndEdit() => this.manager.EndCurrentEdit();

  /// <summary>
  /// Does nothing when the current item does not implement IEditableObject.
  /// </summary>
  internal void EditBegin() => (this.manager.Current as IEditableObject)?.BeginEdit();

  internal PropertyDescriptorCollection GetItemProperties() => this.manager.GetItemProperties();

  internal void Refresh() => this.manager.Refresh();

  internal void RemoveItemAt(int index) => this.manager.RemoveAt(index);

  internal void ResumeBinding() => this.manager.ResumeBinding();

  internal void SuspendBinding() => this.manager.SuspendBinding();

  internal IList List => this.manager.List;

  internal int Position
  {
    get => this.manager.Position;
    set
    {
      // Assigning the current value returns early and leaves the manager untouched.
      if (this.manager.Position == value)
        return;
      this.manager.Position = value;
    }
  }

  internal void AddPositionChangedHandler(EventHandler handler) => this.manager.PositionChanged += handler;

  internal void RemovePositionChangedHandler(EventHandler handler) => this.manager.PositionChanged -= handler;

  internal void AddItemChangedHandler(ItemChangedEventHandler handler) => this.manager.ItemChanged += handler;

  internal void RemoveItemChangedHandler(ItemChangedEventHandler handler) => this.manager.ItemChanged -= handler;
}
