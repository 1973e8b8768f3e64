/*
 * Pairs an arbitrary value with a display label, and keeps such pairs in a read-only list whose
 * IndexOfValue finds a value's position; Empty is a shared list with no items.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace C1.Win.BeldaTor
{
	public class LabeledValue
	{
		public LabeledValue(object value, string label)
		{
			this._value = value;
			this._label = label;
		}

		public object Value
		{
			get { return _value; }
		}

		public string Label
		{
			get { return _label; }
		}

		private object _value;
		private string _label;
	}

	public class LabeledValues : ReadOnlyCollection<LabeledValue>
	{
		public LabeledValues(IList<LabeledValue> items)
			: base(items)
		{
		}

		/// <summary>
		/// The first matching position wins; returns -1 when nothing matches.
		/// </summary>
		public int IndexOfValue(object value)
		{
			for (int i = 0; i < this.Count; i++)
			{
				if (Utils.AreObjectsEqual(this[i].Value, value))
					return i;
			}
			return -1;
		}

		public static readonly LabeledValues Empty = new LabeledValues(new LabeledValue[] { });
	}
}
