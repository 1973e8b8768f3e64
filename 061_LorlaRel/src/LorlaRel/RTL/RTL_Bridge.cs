namespace LorlaRel.RTL
{
    using System;
    using System.Collections.Generic ;
    using System.Runtime.CompilerServices;
    using System.Threading;

    /// <summary>
    /// Generic typed list with ownership options. 
    /// </summary>
    public class TObjectList<T> : List<T>,IDisposable
    {
        /// <summary>
        /// When true, Clear disposes every item that implements IDisposable before emptying the
        /// list; when false, items are only dropped.
        /// </summary>
        internal bool   FOwnsObjects ;

        internal int getCount()
        {
            int result = base.Count;
            return result;
        }
        internal T getItem(
                   System.Int32 _index
        )
        {
            T result=base[_index] ;
            return result;
        }
        internal void setItem(
                   System.Int32 _index, T _item
        )
        {
            base[_index]=_item ;
            return;
        }

        /// <summary>
        /// {@link TObjectList} destructor.
        /// </summary>
         protected internal virtual  void Dispose(

        )
        {
              // Disposing a list that does not own its items leaves its contents in place; only an
              // owning list is emptied here.
              TObjectList<T> self = this;
              if (self.FOwnsObjects) {
                    self.Clear();
                  }

        }

        /// <summary>
        /// Explicit interface implementation so that a using block reaches the virtual Dispose
        /// above, which subclasses may override.
        /// </summary>
        void System.IDisposable.Dispose(
        )
        {
               this .Dispose();
        }

        /// <summary>
        ///   Create a new instance of TObjectList.
        /// </summary>
        public TObjectList()
        {
               avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
             global::Internal.cc6.VTki();
             FOwnsObjects=false;
            return;
        }

        /// <summary>
        /// Create a new instance of TObjectList.
        /// </summary>
        /// <param name="_ownsobjects">
        /// if true, when element is removed from the TObjectList, it will be also destroy
        /// </param>
        public TObjectList(System.Boolean _ownsobjects)
        {
               avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
             global::Internal.cc6.VTki();
             FOwnsObjects=_ownsobjects;
            return;
        }


        /// <summary>
        /// Assign a list content as copy of another list's content.
        /// </summary>
        /// <param name="_list">
        /// List for copy
        /// </param>
        public void Assign(
               TObjectList<T> _list
        )
        {
              // Clear runs before copying, so with OwnsObjects set the current items are disposed
              // even if the same instances also sit in the source list.
              TObjectList<T> self = this;
              self.Clear();
              int i=0;
              // The bound is Count-1, so an empty source gives -1 and the loop body never runs,
              // leaving this list empty.
              int stop418=(_list.Count-1);
              if ( i <= stop418)
              for ( int stop419=stop418+1 ; i!=stop419; i++) {
                    // Items are copied by reference, so with OwnsObjects set on both lists the
                    // same objects can end up disposed twice.
                    self.Add((_list[i]));
                  }
            return;

        }


        /// <summary>
        /// Add item to the end of the list.
        /// </summary>
        /// <param name="_item">
        /// Item to be add to the list.
        /// </param>
        /// <returns>
        /// Position of the new element
        /// </returns>
        public new  System.Int32 Add(T _item)
        {

              TObjectList<T> self = this;
              // Returns the new index to match the int-returning Add of the other list types; for
              // example, adding to a list of 3 returns 3.
              base.Add(_item);
            int result=(self.Count-1) ;
            return result;





        }


        /// <summary>
        /// Insert the item to a given position.
        /// </summary>
        /// <param name="_index">
        /// Position in the list.
        /// </param>
        /// <param name="_item">
        /// Item to be insert.
        /// </param>
        public new void Insert(
               System.Int32 _index,
               T _item
        )
        {
               // Hides List.Insert but adds nothing of its own; an index above Count throws from
               // the base list.
               base.Insert(_index,_item);


        }


        /// <summary>
        /// Removes references and clears the list. 
        /// </summary>
        public new void Clear(

        )
        {
               // The nested ifs make the null check apply only when the list owns its items;
               // otherwise the list is just emptied.
               if (FOwnsObjects)
               if( null != this )
                 foreach( T v in this )
                 {
                     // Boxing through object lets the IDisposable test work for any T, including
                     // value types.
                     object item = (object) v;
                     IDisposable disp_item= item as IDisposable ;
                     if( disp_item != null )
                         disp_item.Dispose();
                 }

             // The base list is emptied only after every owned item has been disposed; an
             // exception from one Dispose leaves the list unchanged.
             base.Clear();

        }


        /// <summary>
        /// Delete specific positon in the list. Of owns objects, destroy the object stored at given position.
        /// </summary>
        /// <param name="_index">
        /// Position do delete.
        /// </param>
        public void Delete(
               System.Int32 _index
        )
        {
               // RemoveAt never disposes, whatever OwnsObjects says, so the removed object stays
               // alive for the caller.
               this.RemoveAt(_index);

        }


        /// <summary>
        /// Exchange items in the list.
        /// </summary>
        /// <param name="_index1">
        /// Index of first item.
        /// </param>
        /// <param name="_index2">
        /// Index of second item
        /// </param>
        public void Exchange(
               System.Int32 _index1,
               System.Int32 _index2
        )
        {
              // Going through the Items indexer throws on either index out of range before
              // anything is written; equal indexes leave the list unchanged.
              T tmp = this[_index1];
              this[_index1]=this[_index2];
              this[_index2]=tmp;
            return ;

        }


        /// <summary>
        /// Return last item on the list.
        /// </summary>
        /// <returns>
        /// Item
        /// </returns>
        public T Last(

        )
        {

              TObjectList<T> self = this;
              T result;
              T stub0;
              // An empty list gives default(T), null for reference types, instead of throwing.
              if (self.Count>0) {
                    result=(self[self.Count-1]);
                  }
              else {
                    stub0=default(T);
                    result=(stub0);
                  }


            return result;



        }


        /// <summary>
        /// Move the item to a new position
        /// </summary>
        /// <param name="_from">
        /// Current index of the item.
        /// </param>
        /// <param name="_to">
        /// New index of the item.
        /// </param>
        public void Move(
               System.Int32 _from,
               System.Int32 _to
        )
        {
              TObjectList<T> self = this;
              // The item is removed before it is reinserted, so _to counts positions in the
              // shortened list; for example, moving index 0 to 2 in [a,b,c] gives [b,c,a].
              T t=self[_from];
              self.RemoveAt(_from);
              self.Insert(_to,t);

        }


        /// <summary>
        /// Remove given object from the list, findind it's index first.
        /// </summary>
        /// <param name="_item">
        /// Item do remove.
        /// </param>
        /// <returns>
        ///  The index of the item, or -1 if not found.
        /// </returns>
        public new  System.Int32 Remove(T _item)
        {
              int result=(-1);
              // A null item returns -1 without searching, so a null stored in the list cannot be
              // removed through this method.
              if ( null == _item )
                return result;
              result=IndexOf(_item);
              if ( result>=0 ) {
                    // Only the first match is removed, and it is never disposed, even when the
                    // list owns its items.
                    RemoveAt(result);
                  }

            return result;
        }

        /// <summary>
        /// Sort items in this list. If compare is assigned, then 
        /// use it for comparison; otherwise use the default comparer. 
        /// </summary>
        /// <param name="_compare">
        /// Custom coparator. Compare may be null. 
        /// </param>
        public void Sort(
               TListSortCompare _compare
        )
        {
              TObjectList<T> self = this;


              // required for anonymous methods
              TSortCompareClosure closure = new TSortCompareClosure() ;
            closure._compare=_compare;

              // Lists with fewer than two items are never passed to the base sort, so neither the
              // comparer nor the default comparer is called for them.
              if (self.Count>1) {
                    if ( null != closure._compare ) {
                          base.Sort((object) new T_listSortCompareWrapper <T> ( new TListSortCompare( closure.Compare ) ) as System.Collections.Generic.IComparer<T> );
                        }
                    else  {
                      // With no delegate the default comparer is used, which throws if T has no
                      // ordering.
                      base.Sort();
                      }
                  }

        }

        /// <summary>
        /// Returns the number of objects in the list.
        /// </summary>
        /// <value>Return the number of objects in the list.</value>
        public new int Count
        {
            get
            {
                TObjectList<T> self = this;
                int result;
                // Hides List.Count but returns the same value through getCount.
                result=(self.getCount());

                return result;
            }
        }

        /// <summary>
        /// Returns whether the list owns the objects it manages.If the list owns it's objects,
        /// the objects will be automatically destroyed when the Clear is called.
        /// </summary>
        public bool OwnsObjects
        {
            get
            {
                return FOwnsObjects;
            }
            set
            {
                FOwnsObjects=value;
            }
        }

        /// <summary>
        /// Nodal get/set from from the list
        /// </summary>
        [IndexerName("Items")]
         new public T this[int _index]
        {
            get
            {
                TObjectList<T> self = this;
                T result;
                result=(self.getItem(_index));

                return result;
            }
            set
            {
                TObjectList<T> self = this;
                // The indexer is renamed Items through IndexerName; an index out of range throws
                // from the base list.
                self.setItem(_index,value);

            }
        }




        internal sealed class TSortCompareClosure
        {
            public TListSortCompare _compare;

            public TSortCompareClosure()
            {
                avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
                global::Internal.cc6.VTki();
            }

             public int Compare(object _item1,object _item2)
            {

                    // Calls the delegate set by Sort; it is null when Sort was given no comparer,
                    // but Sort only wraps Compare when one was given.
                    return _compare(_item1, _item2);


            }

        }

    }

    /// <summary>
    /// Critical section.
    /// </summary>
    public class TCriticalSection
    {

        /// <summary>
        /// Acquire.
        /// </summary>

        public void Enter(

        )
        {

            // Locks on this instance, so any other code that locks the same object also contends
            // with this section.
            Monitor.Enter(this);

        }


        /// <summary> 
        /// Release. Must be used in conjunction with Enter.
        /// </summary>
        public void Leave(

        )
        {
            // Must run on the thread that called Enter; Monitor.Exit throws if the calling thread
            // does not hold the lock.
            Monitor.Exit(this);

        }


        

        /// <summary>
        /// Create an instance.
        /// </summary>
        public  TCriticalSection(

        )
        {
               avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
             global::Internal.cc6.VTki();
            return ;

        }
    }
 
}
