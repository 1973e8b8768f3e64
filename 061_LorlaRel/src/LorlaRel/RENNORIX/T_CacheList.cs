/*
 * Keeps a most-recently-used list of cached raster blocks for one georaster store, each keyed by
 * scope factor, block position and band. Update saves the store's current band data into a
 * matching item, or into a new item placed first, and evicts the last item when the list is full.
 * Fetch looks up the same key and reads the saved data back into a band of the store, which may
 * differ from the key band. Both move a hit to index 0, so older items drift toward the end. Grid
 * stores move float cells row by row; others move the raw cell buffer.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    internal class T_CacheList : LorlaRel.RTL.TListEx
    {
        /// <summary>
        /// Upper bound on item count; Update evicts once Count reaches it and setting MaxSize trims
        /// to it. Never negative.
        /// </summary>
        internal int FMaxSize;
        internal DRAROVEL_FileGeoraster FGeoraster;

        /// <summary>
        /// Negative values clamp to 0. Surplus items are freed and deleted from the end, walking
        /// downward so each index stays valid; for example, 20 items and a new size of 15 removes
        /// indices 19 down to 15.
        /// </summary>
        internal void fset_MaxSize(int _value)
        {
            T_CacheList list = this;
            if (_value < 0)
            {
                list.FMaxSize = 0;
            }
            else
            {
                list.FMaxSize = _value;
            }
            int lastIndex = list.Count - 1;
            int maxSize = list.MaxSize;
            for (int i = lastIndex; i >= maxSize; i += -1)
            {
                LorlaRel.RTL.__Global.FreeObjectNotNil(list[i]);
                list.Delete(i);
            }
        }

        /// <summary>
        /// Moving means delete then insert at 0, which shifts the items before _idx down by one;
        /// index 0 is left alone.
        /// </summary>
        internal void moveTop(int _idx)
        {
            T_CacheList list = this;
            if (_idx != 0)
            {
                T_CacheItem item = list[_idx] as T_CacheItem;
                list.Delete(_idx);
                list.Insert(0, item);
            }
        }

        public T_CacheList(DRAROVEL_FileGeoraster _pixelStore)
        {
            this.FGeoraster = _pixelStore;
            // Default size is two per 256-pixel tile of the GetSystemMetrics(0) by
            // GetSystemMetrics(1) area, at least 15: values 1920 and 1080 give ceil(7.5) = 8 by
            // ceil(4.22) = 5, times 2, so 80.
            this.FMaxSize = Math.Max(15, LorlaRel.RTL.__Global.Ceil(LorlaRel.RTL.__Global.GetSystemMetrics(0) / 256d) * LorlaRel.RTL.__Global.Ceil(LorlaRel.RTL.__Global.GetSystemMetrics(1) / 256d) * 2);
        }

        /// <summary>
        /// Returns false and changes nothing when no item matches all four keys. On a hit the
        /// item's stream is rewound, its data is read into band _descBand (1-based), and the item
        /// moves to the front.
        /// </summary>
        public bool Fetch(int _scopeFactor, Point _scopePos, int _scopeBand, int _descBand)
        {
            T_CacheList list = this;
            bool found = false;
            int lastIndex = list.Count - 1;
            for (int i = 0; i <= lastIndex; i++)
            {
                T_CacheItem item = list[i] as T_CacheItem;
                if ((((item.ScopeFactor == _scopeFactor) && (item.ScopeBand == _scopeBand)) && (item.ScopePos.X == _scopePos.X)) && (item.ScopePos.Y == _scopePos.Y))
                {
                    item.ObjStream.Position = 0L;
                    if (this.FGeoraster.IsGrid)
                    {
                        int lastRow = this.FGeoraster.RowBlockSize - 1;
                        for (int row = 0; row <= lastRow; row++)
                        {
                            int lastColumn = this.FGeoraster.ColumnBlockSize - 1;
                            for (int column = 0; column <= lastColumn; column++)
                            {
                                item.ObjStream.ReadSingle(ref this.FGeoraster[_descBand - 1].CellGrid[row][column], 4);
                            }
                        }
                    }
                    else
                    {
                        item.ObjStream.ReadBytesCnt(this.FGeoraster[_descBand - 1].CellBuffer, this.FGeoraster.CellBufferSize);
                    }
                    list.moveTop(i);
                    found = true;
                    return found;
                }
            }
            return found;
        }

        /// <summary>
        /// Writes the key and the band's data at the stream's current position, so a reused stream
        /// has to be rewound first. Static, so the owning list comes in through state.owner.
        /// </summary>
        public static void writeItem(ref UpdateState state, T_CacheItem itm)
        {
            itm.ScopeFactor = state._scopeFactor;
            itm.ScopePos.X = state._scopePos.X;
            itm.ScopePos.Y = state._scopePos.Y;
            itm.ScopeBand = state._scopeBand;
            if (state.owner.FGeoraster.IsGrid)
            {
                int lastRow = state.owner.FGeoraster.RowBlockSize - 1;
                for (int row = 0; row <= lastRow; row++)
                {
                    int lastColumn = state.owner.FGeoraster.ColumnBlockSize - 1;
                    for (int column = 0; column <= lastColumn; column++)
                    {
                        itm.ObjStream.WriteDouble((double)state.owner.FGeoraster[state._scopeBand - 1].CellGrid[row][column], 4);
                    }
                }
            }
            else
            {
                itm.ObjStream.Write(state.owner.FGeoraster[state._scopeBand - 1].CellBuffer, state.owner.FGeoraster.CellBufferSize);
            }
        }

        /// <summary>
        /// Returns true only when an existing item was overwritten; false means a new item was
        /// created and inserted at the front.
        /// </summary>
        public bool Update(int _scopeFactor, Point _scopePos, int _scopeBand)
        {
            T_CacheList list = this;
            UpdateState state = default(UpdateState);
            state._scopeFactor = _scopeFactor;
            state._scopePos = _scopePos;
            state._scopeBand = _scopeBand;
            state.owner = this;
            bool found = false;
            int lastIndex = list.Count - 1;
            for (int i = 0; i <= lastIndex; i++)
            {
                T_CacheItem itm = list[i] as T_CacheItem;
                if ((((itm.ScopeFactor == state._scopeFactor) && (itm.ScopeBand == state._scopeBand)) && (itm.ScopePos.X == state._scopePos.X)) && (itm.ScopePos.Y == state._scopePos.Y))
                {
                    itm.ObjStream.Position = 0L;
                    writeItem(ref state, itm);
                    found = true;
                    list.moveTop(i);
                    return found;
                }
            }
            // The last, least recently used item is freed and removed before the new item is
            // inserted.
            if ((list.Count > 0) && (list.Count >= list.MaxSize))
            {
                LorlaRel.RTL.__Global.FreeObjectNotNil(list[list.Count - 1]);
                list.Delete(list.Count - 1);
            }
            T_CacheItem item = new T_CacheItem();
            writeItem(ref state, item);
            list.Insert(0, item);
            return found;
        }

        public int MaxSize
        {
            get
            {
                return this.FMaxSize;
            }
            set
            {
                T_CacheList list = this;
                list.fset_MaxSize(value);
            }
        }

        /// <summary>
        /// Carries the lookup key and the owning list into the static writeItem.
        /// </summary>
        internal struct UpdateState
        {
            public int _scopeFactor;
            public Point _scopePos;
            public int _scopeBand;
            public T_CacheList owner;
        }
    }
}
