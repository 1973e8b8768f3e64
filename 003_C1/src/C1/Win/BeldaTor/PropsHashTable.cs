using System;
using System.ComponentModel;
using C1.Win.BeldaTor;

namespace C1.Win.BeldaTor
{
    /// <summary>
    /// Stores property values identified by integer keys.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class PropsHashTable<T>
	{
		/// <summary>
		/// A set bit is a quick "maybe present" test that avoids a search. Three words cover keys 0
		/// to 95 only. Keys outside that range index past the array, or use a negative index, and
		/// throw.
		/// </summary>
		private uint[] _flags = null;							// each bit corresponds to a specific property
		private int[] _keys = null;									// array of keys
		private T[] _values = null;						// array of property values
		
		const int FLAG_BITS = 32;			// number of bit flags in one uint value
		const int MAX_KEYS = 96;				// number of keys covered by the flags array
		
		public PropsHashTable()
		{
		}

		private bool CheckFlag(int propKey)
		{
			if (_flags == null) return false;
			// The shift is on int, so for key 31 the mask 1 << 31 is negative. In the & with uint
			// both sides widen to long, and the test still picks out bit 31.
			return (_flags[propKey / FLAG_BITS] & (1 << (propKey % FLAG_BITS))) != 0;
		}

		private void SetFlag(int propKey, bool flag)
		{
			if (flag)
			{
				if (_flags == null) _flags = new uint[3];
				_flags[propKey / FLAG_BITS] |= 1u << (propKey % FLAG_BITS);
			}
			else
			{
				if (_flags == null) return;
				_flags[propKey / FLAG_BITS] &= ~(1u << (propKey % FLAG_BITS));
			}
		}
		
		/// <summary>
		/// Clears the property values.
		/// </summary>
		public void Clear()
		{
			_flags = null;
			_keys = null;
			_values = null;
		}

		/// <summary>
		/// Determines the index of the property with the specified key in the list maintained internally.
		/// </summary>
		/// <param name="propKey">A key of the property.</param>
		public int GetPropIndex(int propKey)
		{
			int propIndex;
			// The flag test comes first so that an absent key skips the search. _keys must stay
			// sorted for Utils.FastFind, so entries are inserted in key order.
			if (_keys != null && CheckFlag(propKey) && Utils.FastFind(_keys, propKey, out propIndex))
			{
				return propIndex;
			}
			return -1;
		}

		/// <summary>
		/// Sets a property with the specified key to a new value into the internal list.
		/// </summary>
		/// <param name="propKey">A key of the property.</param>
		/// <param name="value">A new value of the property.</param>
		public void SetPropValue(int propKey, T value)
		{
			SetFlag(propKey, true);
			if (_keys == null)
			{
				_keys = new int[] { propKey };
				_values = new T[] { value };
				return;
			}

			int propIndex;
			// On a miss, propIndex must be the position where the key belongs, because the arrays
			// are rebuilt around that slot.
			if (Utils.FastFind(_keys, propKey, out propIndex))
			{
				_values[propIndex] = value;
				return;
			}

			int[] oldPropKeys = _keys;
			T[] oldPropValues = _values;
			// Each insert reallocates both arrays at one entry larger, so _keys and _values always
			// have the same length.
			_keys = new int[_keys.Length + 1];
			_values = new T[_values.Length + 1];

			if (propIndex > 0)
			{
				Array.Copy(oldPropKeys, _keys, propIndex);
				Array.Copy(oldPropValues, _values, propIndex);
			}
			_keys[propIndex] = propKey;
			_values[propIndex] = value;
			if (propIndex < _keys.Length - 1)
			{
				Array.Copy(oldPropKeys, propIndex, _keys, propIndex + 1, oldPropKeys.Length - propIndex);
				Array.Copy(oldPropValues, propIndex, _values, propIndex + 1, oldPropValues.Length - propIndex);
			}
		}

		/// <summary>
		/// Deletes a property with the specified key from the internal list.
		/// </summary>
		/// <param name="propKey">A key of the property.</param>
		public virtual void DeletePropValue(int propKey)
		{
			int propIndex = GetPropIndex(propKey);
			if (propIndex == -1)
			{
				return;
			}

			// Removing the last key resets the table to its empty null state, the same state Clear
			// produces.
			if (_keys.Length == 1)
			{
				_flags = null;
				_keys = null;
				_values = null;
				return;
			}

			SetFlag(propKey, false);

			int[] oldPropKeys = _keys;
			T[] oldPropValues = _values;
			_keys = new int[_keys.Length - 1];
			_values = new T[_values.Length - 1];

			if (propIndex > 0)
			{
				Array.Copy(oldPropKeys, _keys, propIndex);
				Array.Copy(oldPropValues, _values, propIndex);
			}
			if (propIndex < oldPropKeys.Length - 1)
			{
				Array.Copy(oldPropKeys, propIndex + 1, _keys, propIndex, oldPropKeys.Length - propIndex - 1);
				Array.Copy(oldPropValues, propIndex + 1, _values, propIndex, oldPropValues.Length - propIndex - 1);
			}
		}

        public bool IsEmpty()
		{
			return _keys == null || _keys.Length == 0;
		}

		public bool IsPropExists(int propKey)
		{
			return CheckFlag(propKey);
		}

		public int Count
		{
			get
			{
				return _keys == null ? 0 : _keys.Length;
			}
		}

        [CLSCompliant(false)]
        public uint[] Flags
		{
			get
			{
				return _flags;
			}
			internal set
			{
				_flags = value;
			}
		}

		public int[] Keys
		{
			get
			{
				return _keys;
			}
			internal set
			{
				_keys = value;
			}
		}

		public T[] Values
		{
			get
			{
				return _values;
			}
			internal set
			{
				_values = value;
			}
		}
		
	}
}
