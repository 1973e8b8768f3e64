/*
 * Wraps a LinkedList<T> and raises LinkedListChanged after each call that adds, removes or clears
 * items. Lookups, enumeration, copying and the collection and serialization interface members pass
 * straight to the inner list without raising the event. Each mutating method calls the inner list
 * first and only then notifies, so handlers read the updated state, and a call that throws raises
 * no event. Positions are found by walking from First: IndexOf returns a zero-based position, and
 * the indexer returns the node at such a position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace VELVATEC.Roadsoft.Core
{
    public class LinkedListNotifier<T> : ICollection<T>, ICollection, IReadOnlyCollection<T>, ISerializable, IDeserializationCallback
    {
        /// <summary>
        /// Inner store that every member delegates to; the parameterless constructor keeps this
        /// empty list, and the other two constructors replace it.
        /// </summary>
        private readonly LinkedList<T> _LinkedList = new LinkedList<T>();

        public int Count { get { return _LinkedList.Count; } }
        public LinkedListNode<T> First { get { return _LinkedList.First; } }
        public LinkedListNode<T> Last { get { return _LinkedList.Last; } }

        public LinkedListNotifier() { }

        /// <summary>
        /// Keeps the caller's list itself rather than a copy, so changes made on that list directly
        /// raise no LinkedListChanged.
        /// </summary>
        public LinkedListNotifier(LinkedList<T> linkedList)
        {
            _LinkedList = linkedList;
        }

        /// <summary>
        /// Copies the items into a new list in enumeration order; no event is raised for them.
        /// </summary>
        public LinkedListNotifier(IEnumerable<T> collection)
        {
            _LinkedList = new LinkedList<T>(collection);
        }

        public LinkedListNode<T> AddAfter(LinkedListNode<T> node, T value)
        {
            var result = _LinkedList.AddAfter(node, value);
            OnLinkedListChanged();
            return result;
        }

        /// <summary>
        /// As with LinkedList, a newNode that already belongs to a list, or a target node from
        /// another list, makes the call throw before the event is raised.
        /// </summary>
        public void AddAfter(LinkedListNode<T> node, LinkedListNode<T> newNode)
        {
            _LinkedList.AddAfter(node, newNode);
            OnLinkedListChanged();
        }

        public LinkedListNode<T> AddBefore(LinkedListNode<T> node, T value)
        {
            var result = _LinkedList.AddBefore(node, value);
            OnLinkedListChanged();
            return result;
        }

        public void AddBefore(LinkedListNode<T> node, LinkedListNode<T> newNode)
        {
            _LinkedList.AddBefore(node, newNode);
            OnLinkedListChanged();
        }

        public LinkedListNode<T> AddFirst(T value)
        {
            var result = _LinkedList.AddFirst(value);
            OnLinkedListChanged();
            return result;
        }

        public void AddFirst(LinkedListNode<T> node)
        {
            _LinkedList.AddFirst(node);
            OnLinkedListChanged();
        }

        public LinkedListNode<T> AddLast(T value)
        {
            var result = _LinkedList.AddLast(value);
            OnLinkedListChanged();
            return result;
        }

        public void AddLast(LinkedListNode<T> node)
        {
            _LinkedList.AddLast(node);
            OnLinkedListChanged();
        }

        public LinkedListNode<T> Find(T value)
        {
            return _LinkedList.Find(value);
        }

        public LinkedListNode<T> FindLast(T value)
        {
            return _LinkedList.FindLast(value);
        }

        public void Remove(LinkedListNode<T> node)
        {
            _LinkedList.Remove(node);
            OnLinkedListChanged();
        }

        public void RemoveFirst()
        {
            _LinkedList.RemoveFirst();
            OnLinkedListChanged();
        }

        public void RemoveLast()
        {
            _LinkedList.RemoveLast();
            OnLinkedListChanged();
        }

        #region InterfaceMethods

        public IEnumerator<T> GetEnumerator()
        {
            return _LinkedList.GetEnumerator();
        }

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable)_LinkedList).GetEnumerator();
        }

        /// <summary>
        /// The explicit ICollection&lt;T&gt;.Add appends at the end, like AddLast, and raises the
        /// event.
        /// </summary>
        void ICollection<T>.Add(T item)
        {
            ((ICollection<T>)_LinkedList).Add(item);
            OnLinkedListChanged();
        }

        public void Clear()
        {
            _LinkedList.Clear();
            OnLinkedListChanged();
        }

        public bool Contains(T item)
        {
            return _LinkedList.Contains(item);
        }

        /// <summary>
        /// This only copies out to the array and leaves the list unchanged, so it raises no
        /// LinkedListChanged.
        /// </summary>
        public void CopyTo(T[] array, int arrayIndex)
        {
            _LinkedList.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Raises the event even when no matching item was found and the result is false.
        /// </summary>
        public bool Remove(T item)
        {
            var result = _LinkedList.Remove(item);
            OnLinkedListChanged();
            return result;
        }

        public void CopyTo(Array array, int index)
        {
            ((ICollection)_LinkedList).CopyTo(array, index);
        }

        int ICollection.Count
        {
            get { return _LinkedList.Count; }
        }

        public object SyncRoot
        {
            get { return ((ICollection)_LinkedList).SyncRoot; }
        }

        public bool IsSynchronized
        {
            get { return ((ICollection)_LinkedList).IsSynchronized; }
        }

        int ICollection<T>.Count
        {
            get { return _LinkedList.Count; }
        }

        bool ICollection<T>.IsReadOnly
        {
            get { return ((ICollection<T>)_LinkedList).IsReadOnly; }
        }

        int System.Collections.Generic.IReadOnlyCollection<T>.Count
        {
            get { return _LinkedList.Count; }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            _LinkedList.GetObjectData(info, context);
        }

        public void OnDeserialization(object sender)
        {
            _LinkedList.OnDeserialization(sender);
        }

        #endregion InterfaceMethods

        public event EventHandler LinkedListChanged;

        /// <summary>
        /// The delegate is copied to a local before the null check, so a handler removed on another
        /// thread between check and call cannot cause a null invocation.
        /// </summary>
        protected virtual void OnLinkedListChanged()
        {
            var handler = LinkedListChanged;
            handler?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Compares each stored value's Equals against seekItem, starting at First, so the first of
        /// any duplicates wins. For items a, b, b, seeking b returns 1; an absent item returns -1.
        /// </summary>
        public int IndexOf(T seekItem)
        {
            var i = 0;
            var n = _LinkedList.First;

            while (n != null)
            {
                if (n.Value.Equals(seekItem))
                {
                    return (i);
                }

                i++;
                n = n.Next;
            }

            return (-1);
        }

        /// <summary>
        /// Walks from First counting positions, so the cost grows with the index. For Count 3,
        /// index 2 returns Last. Index 3 passes the first check, but the walk ends without a match
        /// and throws at the end, as does any negative index.
        /// </summary>
        public LinkedListNode<T> this[int index]
        {
            get
            {
                if (index > _LinkedList.Count)
                {
                    throw new IndexOutOfRangeException();
                }

                var i = 0;
                var n = First;

                while (n != null)
                {
                    if (i == index)
                    {
                        return (n);
                    }

                    n = n.Next;
                    i++;
                }

                throw new IndexOutOfRangeException();
            }
        }
    }
}
