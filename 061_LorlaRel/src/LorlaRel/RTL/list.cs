using System;
using System.Collections;               // IEnumerator
using System.Collections.Generic;       // List<T>

namespace LorlaRel.RTL
{
    /**
     * <summary>
     *   Implements a simple storage class.
     * </summary>
     */
    public class TListEx : IEnumerable
    {
        /// <summary>
        /// Backing store; every public member forwards to this list, so indexes and exceptions
        /// follow List&lt;object&gt;.
        /// </summary>
        protected internal List<Object> FList;

        /**
         * <summary>
         *   Creates an instance.
         * </summary>
         */
        public TListEx(
                  )
        {
            FList = new List<Object>(

                  );
        }

        /**
         * <summary>
         *   Returns the enumerator.
         * </summary>
         * 
         * <returns>
         *   enumerator
         * </returns>
         */
        public IEnumerator GetEnumerator(
                           )
        {
            IEnumerator result;
            // Enumerating while the list changes fails as List<T> enumerators do.
            result = FList.GetEnumerator(

                         ) as IEnumerator;

            return result;
        }

        internal int getCapacity(
                            )
        {
            Int32 result;
            result = FList.Capacity;

            return result;
        }

        internal void setCapacity(
                int _value
                )
        {
            // The capacity is set only when it differs; List<T> throws if it is set below Count.
            if (FList.Capacity != _value)
                FList.Capacity = _value;
        }

        internal int getCount(
                        )
        {
            Int32 result;
            result = FList.Count;

            return result;
        }

        internal object getItem(
                           int _index
                           )
        {
            Object result;
            result = FList[_index];

            return result;
        }

        internal void setItem(
                   int _index,
                   object _value
                   )
        {
            FList[_index] = _value;
        }

        /**
         * <summary>
         *   Clear list content.
         * </summary>
         */
        virtual public void Clear(
                           )
        {
            FList.Clear(

                   );
        }

        /**
         * <summary>
         *   Copy a list into itself.
         * </summary>
         *
         * <param name="_list">
         *   list to be copied
         * </param>
         */
        public void Assign(
                  TListEx _list
                  )
        {
            int i;
            FList.Clear(

                   );
            // Copies references, not items, so both lists share the same objects afterwards.
            for (i = 0; i <= _list.Count - 1; i++)
                FList.Add(

                        _list[i]
                        );
        }

        /**
         * <summary>
         *   Adds a new member to list.
         * </summary>
         *
         * <param name="_item">
         *   member to be added to the list
         * </param>
         * <returns>
         *   index of the newly inserted item
         * </returns>
         */
        public Int32 Add(
                 object _item
                 )
        {
            int result;
            FList.Add(

                  _item
                  );
            // The new item is always appended, so its index is Count - 1.
            result = this.Count - 1;

            return result;
        }

        /**
         * <summary>
         *   Inserts a new member to list.
         * </summary>
         *
         * <param name="_index">
         *   an index
         * </param>
         * <param name="_item">
         *   member to be added to the list
         * </param>
         */
        public void Insert(
               int _index,
               object _item
               )
        {
            FList.Insert(

                 _index,
                 _item
                 );
        }

        /**
         * <summary>
         *   Returns an index of specified item.
         * </summary>
         *
         * <param name="_item">
         *   item which index has to be found
         * </param>
         *
         * <returns>
         *   index of the specified item; -1 if not found
         * </returns>
         */
        public int IndexOf(
                 object _item
                 )
        {
            int result;
            result = FList.IndexOf(

                       _item
                       );

            return result;
        }

        /**
         * <summary>
         *   Exchanges the positions of two items in the list.
         * </summary>
         *
         * <param name="_index1">
         *   index of the element to be swapped with
         *   the element at the index <paramref name="_index2"/>
         * </param>
         * <param name="_index2">
         *   index of the element to swapped with
         *   the element at the index <paramref name="_index1"/>
         * </param>
         */
        public void Exchange(
                  int _index1,
                  int _index2
                  )
        {
            object item1;

            item1 = FList[
                        _index1
                        ];
            // Swapping an index with itself leaves the list unchanged.
            FList[_index1] = FList[

                               _index2
                               ];
            FList[_index2] = item1;
        }

        /**
         * <summary>
         *   Moves an item from one position to another.
         * </summary>
         * <param name="_from">
         *   item index to be moved
         * </param>
         * <param name="_to">
         *   target position
         * </param>
         */
        public void Move(
               int _from,
               int _to
               )
        {
            object item;

            // The item is removed before it is inserted, so _to counts positions in the shortened
            // list; moving from 0 to 2 in [a,b,c,d] gives [b,c,a,d].
            item = FList[
                       _from
                       ];
            FList.RemoveAt(

                  _from
                  );
            FList.Insert(

                 _to,
                 item
                 );
        }

        /**
         * <summary>
         *   Performs a sorting of the list.
         * </summary>
         *
         * <param name="_compare">
         *   compare function; if nil then default comparison will be used
         * </param>
         */
        public void Sort(
               TListSortCompare _compare
               )
        {
            // Lists of zero or one item are left alone; otherwise List<T>.Sort runs, which is not
            // stable, so equal items may change order.
            if (this.Count > 1)
                if (_compare != null)
                    FList.Sort(
                          new T_listSortCompareWrapper<Object>(
                                                          delegate (
                                                                 Object a,
                                                                 Object b
                                                                 )
                                                          {
                                                              return _compare(
                                                                            a,
                                                                            b
                                                                            );
                                                          }
                        )
                  );
                else
                    FList.Sort(

                     );
        }

        /**
         * <summary>
         *   Delete an item from the list.
         * </summary>
         *
         * <param name="_index">
         *   index of the element to delete
         * </param>
         */
        public void Delete(
               int _index
               )
        {
            FList.RemoveAt(

                  _index
                  );
        }

        /**
         * <summary>
         *   Remove an item from the list.
         * </summary>
         *
         * <param name="_item">
         *   item to remove
         * </param>
         */
        public int Remove(
               object _item
               )
        {
            Int32 result;
            result = FList.IndexOf(

                       _item
                       );
            // Only the first match is removed; the returned index is -1 when the item is absent.
            if (result > -1)
                FList.RemoveAt(

                      result
                      );

            return result;
        }

        /**
         * <summary>
         *   Return the last item from the list.
         * </summary>
         *
         * <returns>
         *   a last element
         * </returns>
         */
        public object Last(
                 )
        {
            Object result;
            // On an empty list null is returned instead of throwing, so null is also what a
            // trailing null item gives back.
            if (this.Count > 0)
                result = FList[
                             FList.Count - 1
                             ];
            else
                result = null;

            return result;
        }

        /**
         * <summary>
         *   Control number of elements the list is able to store.
         * </summary>
         */
        public int Capacity
        {
            get
            {
                return this.getCapacity(
                              );
            }
            set
            {
                this.setCapacity(
                     value
                     );
            }
        }

        /**
         * <summary>
         *   A number of elements.
         * </summary>
         */
        public int Count
        {
            get
            {
                return this.getCount(
                              );
            }
        }

        /**
         * <summary>
         *   Gets or sets an element from specified index.
         * </summary>
         *
         * <param name="_index">
         *   index of an element
         * </param>
         *
         * <returns>
         *   element from specified index
         * </returns>
         */
        [global::System.Runtime.CompilerServices.
        IndexerName(
                "Items"
                )
        ]
        public object this[int _index]
        {
            get
            {
                return this.getItem(
                           _index
                           );
            }

            set
            {
                this.setItem(
                     _index,
                     value
                     );
            }
        }
    }

    /**
     * <summary>
     *   Implements a class which may own its objects.
     * </summary>
     */
    public class TObjectListEx : TListEx, IDisposable
    {
        /// <summary>
        /// When true, Clear and Dispose release the items that support IDisposable.
        /// </summary>
        internal bool FOwnsObjects;

        /// <summary>
        /// Releases owned items by clearing; when nothing is owned the items are kept in the list.
        /// </summary>
        protected internal virtual void Dispose(
                           )
        {
            if (FOwnsObjects)
                Clear(

                );
        }

        /**
         * <summary>
         *   Destroys a class.
         * </summary>
         */
        void IDisposable.Dispose(
                         )
        {
            Dispose(
            );
        }

        /**
         * <summary>
         *   Creates a class instance.
         * </summary>
         *
         * <remarks>
         *   The class will not own it's pointers.
         * </remarks>
         */
        public TObjectListEx(
                        )
        {
            // By default items are not owned, so clearing only drops the references.
            FOwnsObjects = false;
        }

        /**
         * <summary>
         *   Creates a class instance with specified owner flag.
         * </summary>
         */
        public TObjectListEx(
                        bool _ownsobjects
                        )
        {
            FOwnsObjects = _ownsobjects;
        }

        /**
         * <summary>
         *   Clear list of items.
         * </summary>
         */
        override public void Clear(
                           )
        {
            // Items are disposed before the list is cleared, so each owned item is released
            // exactly once here. Items without IDisposable are just dropped.
            if (FOwnsObjects && FList != null)
            {
                foreach (object item in FList)
                {
                    IDisposable disposable = item as IDisposable;
                    if (disposable != null)
                        disposable.Dispose(


                        );
                }
            }

            FList.Clear(

               );
        }

        /// <summary>
        /// True if owns objects otherwise false.
        /// </summary>
        public bool OwnsObjects
        {
            get
            {
                return FOwnsObjects;
            }
            // Changing the flag affects only later Clear or Dispose calls.
            set
            {
                FOwnsObjects = value;
            }
        }
    }
}
