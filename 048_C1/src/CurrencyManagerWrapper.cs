/*
 * Forwards row, edit, binding and event calls to the one CurrencyManager passed to its
 * constructor, so callers work through a narrow set of internal members. It holds no state beyond
 * that manager, and every member reads or changes the manager directly.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

/// <summary>
/// Wraps a <see cref="CurrencyManager"/>.
/// </summary>
internal class CurrencyManagerWrapper
{
    private CurrencyManager currencyManager;

    internal CurrencyManagerWrapper(CurrencyManager manager) {
        currencyManager = manager;
    }

    /// <summary>
    /// Compares with ==, which lets a caller tell whether this wrapper already wraps the given
    /// manager.
    /// </summary>
    internal bool IsSameManager(CurrencyManager manager) {
        return currencyManager == manager;
    }

    internal void AddNewRow() {
        currencyManager.AddNew();
    }

    internal void CancelEdit() {
        currencyManager.CancelCurrentEdit();
    }

    internal void EndEdit() {
        currencyManager.EndCurrentEdit();
    }

    internal PropertyDescriptorCollection GetItemProperties() {
        return currencyManager.GetItemProperties();
    }

    internal void Refresh() {
        currencyManager.Refresh();
    }

	internal void RemoveRow(int index) {
		currencyManager.RemoveAt(index);
	}

	internal void ResumeBinding() {
		currencyManager.ResumeBinding();
	}

	internal void SuspendBinding() {
		currencyManager.SuspendBinding();
	}

	internal BindingsCollection Bindings => currencyManager.Bindings;

	internal int Count => currencyManager.Count;

	internal object Current => currencyManager.Current;

	internal System.Collections.IList List => currencyManager.List;

	internal int Position {
		get => currencyManager.Position;
        set {
            // Assigns only when the position differs, so setting the current position makes no
            // call into the manager's setter.
            if (currencyManager.Position != value) {
                currencyManager.Position = value;
            }
        }
	}

	/// <summary>
	/// Each handler added here stays subscribed on the manager until the matching Remove method is
	/// called with the same delegate.
	/// </summary>
	internal void AddPositionChangedHandler(EventHandler handler) {
		currencyManager.PositionChanged += handler;
	}

	internal void RemovePositionChangedHandler(EventHandler handler) {
		currencyManager.PositionChanged -= handler;
	}

	internal void AddItemChangedHandler(ItemChangedEventHandler handler) {
		currencyManager.ItemChanged += handler;
	}

	internal void RemoveItemChangedHandler(ItemChangedEventHandler handler) {
		currencyManager.ItemChanged -= handler;
	}
}
