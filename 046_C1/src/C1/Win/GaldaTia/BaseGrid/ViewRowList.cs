/*
 * Holds the ViewRow objects of one View and keeps that owner informed. Adding, inserting, removing
 * and clearing rows through this class call the owner's ResetTopBottomRow. Rows added here get
 * their RowList set to this list, and that back-pointer is how a row reports visibility changes
 * and auto-size requests to the owning View.
 */
namespace C1.Win.GaldaTia.BaseGrid
{
    using System;
    using System.Collections;

    public class ViewRowList : CollectionBase
    {
        /// <summary>
        /// May be null; each call to the owner below is skipped when no View is set.
        /// </summary>
        private View owner;

        public View Owner
        {
            get
            {
                return this.owner;
            }
        }

        /// <summary>
        /// Storing the owner and resetting its range in one place keeps both constructors
        /// consistent.
        /// </summary>
        private void SetOwner(View view)
        {
            this.owner = view;
            this.ResetOwnerRange();
        }

        private void ResetOwnerRange()
        {
            if (this.owner != null)
            {
                this.owner.ResetTopBottomRow();
            }
        }

        internal ViewRowList(View view)
        {
            this.SetOwner(view);
        }

        /// <summary>
        /// Builds an independent copy for another view: each source row is cloned, and only the
        /// clone is re-pointed to this list, so the source rows keep their own RowList.
        /// </summary>
        internal ViewRowList(View view, ViewRowList source)
        {
            this.SetOwner(view);
            for (int i = 0; i < source.Count; i++)
            {
                this.AddViewRow(source[i].Clone());
            }
        }

        internal void NotifyRowVisibilityChanged(ViewRow row)
        {
            if (this.owner != null)
            {
                this.owner.RowVisibilityChanged(row);
            }
        }

        internal void RefreshOwner()
        {
            if (this.owner != null)
            {
                this.owner.RecalculateLayout(false);
                this.owner.InvalidateClientBounds();
            }
        }

        /// <summary>
        /// CollectionBase calls OnClear from Clear and OnRemove from RemoveAt before the inner list
        /// changes, so the owner's range is reset while the old rows are still present.
        /// </summary>
        protected override void OnClear()
        {
            base.OnClear();
            this.ResetOwnerRange();
        }

        protected override void OnRemove(int index, object value)
        {
            base.OnRemove(index, value);
            this.ResetOwnerRange();
        }

        /// <summary>
        /// An index at or past Count reads as null, and a write there is ignored; a negative index
        /// still reaches ArrayList and throws. The setter writes the inner list directly, so it
        /// neither sets the row's RowList nor resets the owner range.
        /// </summary>
        public ViewRow this[int index]
        {
            get
            {
                if (index < base.InnerList.Count)
                {
                    return (ViewRow)base.InnerList[index];
                }
                return null;
            }
            set
            {
                if (index < base.InnerList.Count)
                {
                    base.InnerList[index] = value;
                }
            }
        }

        /// <summary>
        /// The back-pointer is set before the row is stored; the return value is the new row's
        /// index from ArrayList.Add.
        /// </summary>
        internal int AddViewRow(ViewRow row)
        {
            row.RowList = this;
            this.ResetOwnerRange();
            return base.InnerList.Add(row);
        }

        /// <summary>
        /// The rows are re-pointed to this list but also stay in the other list, so both lists then
        /// share the same row objects.
        /// </summary>
        internal void InsertRowList(int index, ViewRowList rows)
        {
            for (int i = 0; i < rows.Count; i++)
            {
                rows[i].RowList = this;
            }
            base.InnerList.InsertRange(index, rows.InnerList);
            this.ResetOwnerRange();
        }

        internal void InsertRow(int index, ViewRow row)
        {
            row.RowList = this;
            base.InnerList.Insert(index, row);
            this.ResetOwnerRange();
        }

        internal int IndexOfRow(ViewRow row)
        {
            return base.InnerList.IndexOf(row);
        }

        /// <summary>
        /// When the row is not in this list, IndexOf gives -1 and that value is passed to the
        /// owner.
        /// </summary>
        internal void AutoSizeRow(ViewRow row)
        {
            if (this.owner != null)
            {
                this.owner.AutoSizeRow(this.IndexOfRow(row));
            }
        }
    }
}
