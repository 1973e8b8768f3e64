/*
 * A typed list of anchors over CollectionBase that adds lookup by name.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace C1.TalreNex
{
    class C1AnchorCollection : CollectionBase
    {
        /// <summary>
        /// Returns the new item's index, which is Count - 1 after the append. Writing to InnerList
        /// bypasses CollectionBase's OnInsert and OnValidate hooks.
        /// </summary>
        public int Add(C1Anchor anchor)
        {
            this.InnerList.Add(anchor);
            return this.InnerList.Count - 1;
        }

        public void Insert(int index, C1Anchor anchor)
        {
            this.InnerList.Insert(index, anchor);
        }

        public void Remove(C1Anchor anchor)
        {
            this.InnerList.Remove(anchor);
        }

        public int IndexOf(C1Anchor anchor)
        {
            return this.InnerList.IndexOf(anchor);
        }

        public C1Anchor FindByName(string name)
        {
            foreach (C1Anchor a in this)
            {
                // Name never returns null, so searching for null finds nothing, while searching
                // for an empty string finds anchors whose name is null or empty. The first match
                // wins.
                if (a != null && a.Name == name)
                    return a;
            }

            return null;
        }

        public C1Anchor this[int index]
        {
            get
            {
                return (C1Anchor)this.InnerList[index];
            }
            set
            {
                this.InnerList[index] = value;
            }
        }
    }
}
