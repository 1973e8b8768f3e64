/*
 * Provides two fixed-size stacks of 512 slots for the SQL code. T_ItemStack holds T_SqlItem
 * values, including operators encoded as items, while T_OperatorStack holds bare T_SqlOperator
 * values. Both move a count over a preallocated array, and Clear only resets that count. Overflow
 * clamps the count to 512 and calls Abort. T_ItemStack calls Abort on Top or Pop when empty,
 * whereas T_OperatorStack's Pop returns opUNKNOWN instead.
 */
using System;

using LorlaRel.RTL;

#pragma warning disable 1591

namespace LorlaRel.RENNORIX
{
    internal class T_ItemStack
    {
        internal T_SqlItem[] itemStore;
        internal int itemCount;

        public T_ItemStack()
        {
            int sz = 512;

            // Resizing the null field allocates the 512-slot array once. This size must match the
            // 512 limit checked in every push.
            Array.Resize<T_SqlItem>(ref itemStore, sz);
            Clear();
        }

        public void Clear()
        {
            // Old entries stay in the array until later pushes overwrite them.
            itemCount = 0;
        }

        public bool IsEmpty()
        {
            bool result;
            result = (itemCount <= 0);

            return result;
        }

        public void Push(T_SqlItem _item)
        {
            // The count is raised before the check, so it equals the new top's index plus one. On
            // overflow it is set back to 512 before Abort, so it never exceeds the array length.
            itemCount++;
            if (itemCount > 512)
            {
                itemCount = 512;
                LorlaRel.RTL.__Global.Abort();
            }

            // Stores a new T_SqlItem built from the caller's type and value rather than the
            // caller's instance.
            itemStore[itemCount - 1] = new T_SqlItem(_item.ItemType, _item.Value);
        }

        public void PushValue(Object _val)
        {
            itemCount++;
            if (itemCount > 512)
            {
                itemCount = 512;
                LorlaRel.RTL.__Global.Abort();
            }

            itemStore[itemCount - 1] = new T_SqlItem(T_SqlItemType.itValue, _val);
        }

        public void PushOperator(T_SqlOperator _op)
        {
            itemCount++;
            if (itemCount > 512)
            {
                itemCount = 512;
                LorlaRel.RTL.__Global.Abort();
            }

            // Operators share this stack by storing their ordinal as the value, with type
            // itOperator.
            itemStore[itemCount - 1] = new T_SqlItem(T_SqlItemType.itOperator, __Global.Ord_SqlOperator(_op));
        }

        public T_SqlItem Top()
        {
            if (itemCount < 1)
                LorlaRel.RTL.__Global.Abort();

            T_SqlItem result = itemStore[itemCount - 1];

            return result;
        }

        public T_SqlItem Pop()
        {
            if (itemCount < 1)
                LorlaRel.RTL.__Global.Abort();

            // Decrementing before the read makes the returned slot the old top. The item stays in
            // the array until it is overwritten.
            itemCount--;

            T_SqlItem result = itemStore[itemCount];

            return result;
        }

        public int Count
        {
            get { return itemCount; }
        }
    }

    internal class T_OperatorStack
    {
        internal T_SqlOperator[] itemStore;
        internal int itemCount;

        public T_OperatorStack()
        {
            int sz = 512;

            Array.Resize<T_SqlOperator>(ref itemStore, sz);
            Clear();
        }

        public void Clear()
        {
            itemCount = 0;
        }

        public bool IsEmpty()
        {
            bool result;
            result = (itemCount <= 0);

            return result;
        }

        public void Push(T_SqlOperator _item)
        {
            itemCount++;
            if (itemCount > 512)
            {
                itemCount = 512;
                LorlaRel.RTL.__Global.Abort();
            }

            itemStore[itemCount - 1] = _item;
        }

        public T_SqlOperator Top()
        {
            T_SqlOperator result = itemStore[itemCount - 1];
            return result;
        }

        /// <summary>
        /// Popping an empty stack gives opUNKNOWN and leaves the count at zero. IsEmpty
        /// stays true afterwards.
        /// </summary>
        public T_SqlOperator Pop()
        {
            itemCount--;
            T_SqlOperator result;

            if (itemCount >= 0)
                result = itemStore[itemCount];
            else
            {
                itemCount = 0;
                result = T_SqlOperator.opUNKNOWN;
            }

            return result;
        }

        public int Count
        {
            get { return itemCount; }
        }
    }
}
