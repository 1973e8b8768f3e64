using System;
using System.ComponentModel;

namespace C1.TalreNex
{
    /// <summary>
    /// Stores int keys and their values in two parallel arrays that grow and shrink by one element
    /// per change. The flag set records which keys are present and gives a quick answer before the
    /// linear scan. Only the flags and the keys are serialized, never the values.
    /// </summary>
    internal abstract class PropsHashtable<T> : C1.TalreNex.NativeSerialization.IC1NativeSerializable
    {
        private FlagSet flagSet;
        private int[] keyArray;
        private T[] valueArray;

        internal FlagSet Flags
        {
            get
            {
                return this.flagSet;
            }
            set
            {
                this.flagSet = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal const int FlagsSerialKey = 1;

        private const int FlagsPropId = 1;

        private const int KeysPropId = 2;

        internal virtual bool ShouldSerialize()
        {
            // Reports true if flags are set or any key or value exists.
            if ((!this.flagSet.ShouldSerialize()) && (this.keyArray == null || this.keyArray.Length == 0)) {
                return this.valueArray != null && (this.valueArray.Length != 0);
            }
            return true;
        }

        internal virtual void NS_Serialize(NativeWriter ser)
        {
            // Field 1 is written only when the flag set has content. On reading, each field number
            // is matched to its case in NS_DeserializeProp.
            if (this.flagSet.ShouldSerialize())
                ser.WriteSerializableField<FlagSet>(1, this.flagSet);
            ser.WriteInt32ArrayField(2, this.keyArray);
        }

        internal virtual void NS_Deserialize(NativeReader dser)
        {
            while (dser.ReadFlag()) {
                this.NS_DeserializeProp(dser);
            }
        }

        internal virtual void NS_DeserializeProp(NativeReader dser)
        {
            switch (dser.Position) {
                case 1:
                    dser.ReadSerializable<FlagSet>(ref this.flagSet);
                    break;
                case 2:
                    this.keyArray = dser.ReadInt32Array();
                    break;
            }
        }

        /// <summary>
        /// Removes all values from hashtable.
        /// </summary>
        public void Clear2()
        {
            this.keyArray = null;
            this.valueArray = null;
            this.flagSet.RemoveAll();
        }

        /// <summary>
        /// Gets index of specified key.
        /// </summary>
        /// <param name="key">
        /// Key to find.
        /// </param>
        /// <returns>
        /// If key is not empty, returns index of specified key.
        /// If key is empty or specified key was not found, returns -1.
        /// </returns>
        public int IndexOf2(int key)
        {
            if (this.keyArray == null)
                return -1;
            // The flag check short-circuits missing keys, so an index is found only when the flag
            // and the key array agree.
            if (false == this.flagSet.IsSet(key))
                return -1;
            for (int i = 0; i < this.keyArray.Length; ++i) {
                if (this.keyArray[i] == key)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Adds the specified key and value to the hashtable. 
        /// </summary>
        /// <param name="key">The key of the value to add.</param>
        /// <param name="value">The value of the element to add.</param>
        public void SetValue(int key, T value)
        {
            // The flag is set first. If the key already exists, its value is replaced rather than
            // added twice. Otherwise the new key and value are appended together, so both arrays
            // keep the same length and order.
            this.flagSet.Set(key, true);
            if (this.keyArray == null) {
                this.keyArray = new int[] { key };
                this.valueArray = new T[] { value };
                return;
            }

            int idx = IndexOf2(key);
            if (-1 != idx) {
                this.valueArray[idx] = value;
                return;
            }

            // expand keys
            int[] keys = keyArray;
            this.keyArray = new int[keyArray.Length + 1];
            Array.Copy(keys, this.keyArray, keys.Length);
            keys = null;
            keyArray[keyArray.Length - 1] = key;

            // expand values
            T[] values = valueArray;
            this.valueArray = new T[valueArray.Length + 1];
            Array.Copy(values, this.valueArray, values.Length);
            values = null;
            valueArray[valueArray.Length - 1] = value;
        }

        /// <summary>
        /// Removes specified key and associated value from hashtable.
        /// </summary>
        /// <param name="key">Key to remove.</param>
        public virtual void Remove(int key)
        {
            int idx = IndexOf2(key);
            // nothing to remove
            if (-1 == idx)
                return;
            this.flagSet.Set(key, false);
            // become empty
            if (1 == keyArray.Length)
            {
                keyArray = null;
                valueArray = null;
                return;
            }

            // contract keys
            int[] keys = keyArray;
            keyArray = new int[keyArray.Length - 1];
            // move keys before idx
            Array.Copy(keys, 0, keyArray, 0, idx);
            // move keys after idx
            Array.Copy(keys, idx + 1, keyArray, idx, keys.Length - idx - 1);
            keys = null;

            // contract values
            T[] values = valueArray;
            valueArray = new T[valueArray.Length - 1];
            // move values before idx
            Array.Copy(values, 0, valueArray, 0, idx);
            // move values after idx
            Array.Copy(values, idx + 1, valueArray, idx, values.Length - idx - 1);
            values = null;
        }

        /// <summary>
        /// Determines whether the hashtable is empty.
        /// </summary>
        public bool IsEmpty()
        {
            return keyArray == null || keyArray.Length == 0;
        }

        /// <summary>
        /// Determines whether the hashtable contains a specific key.
        /// </summary>
        public bool ContainsFlag(int key)
        {
            return this.flagSet.IsSet(key);
        }

        /// <summary>
        /// Gets amount of elements in hashtable.
        /// </summary>
        public int Count
        {
            get
            {
                return keyArray == null ? 0 : keyArray.Length;
            }
        }

        /// <summary>
        /// Gets array of keys.
        /// </summary>
        public int[] Keys
        {
            get { return keyArray; }
            internal set { keyArray = value; }
        }

        /// <summary>
        /// Gets array of values.
        /// </summary>
        public T[] Values
        {
            get { return valueArray; }
            internal set { valueArray = value; }
        }

        void C1.TalreNex.NativeSerialization.IC1NativeSerializable.Serialize(NativeWriter ser)
        {
            NS_Serialize(ser);
        }

        void C1.TalreNex.NativeSerialization.IC1NativeSerializable.Deserialize(NativeReader dser)
        {
            NS_Deserialize(dser);
        }
    }
}
