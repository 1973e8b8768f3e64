/*
 * Keeps a thread-locked collection of catalogue entries in insertion order, with one index by WKT
 * and one by code that Add keeps in step with the item list. Lookups by code or WKT follow an
 * entry's master code to the entry it aliases. Fix, AddAlias and Alias change entries already
 * stored, and uniqueWkt with splitSuffix derives a free WKT by numbering it. A list built from
 * another one shares that list's storage rather than copying it. Only the list that created the
 * storage frees it on destruction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    public abstract class DRAROVEL_CSAbstractList : DRAROVEL_ThreadClass, System.Collections.IEnumerable
    {
        /// <summary>
        /// True only when this list created its storage; a list that shares another's storage
        /// leaves the items and indexes alone on destruction.
        /// </summary>
        internal bool FOwnsItems;
        /// <summary>
        /// When set, Add throws on a code (or, for FUniqueWkt, a WKT) that is already indexed. When
        /// clear, the duplicate is still appended, but the index keeps pointing at the first entry.
        /// </summary>
        internal bool FUniqueId;
        internal bool FUniqueWkt;
        internal LorlaRel.RTL.TList<LorlaRel.RENNORIX.DRAROVEL_CSAbstract> FItems;
        internal LorlaRel.RTL.TDictionary<string, LorlaRel.RENNORIX.DRAROVEL_CSAbstract> FWktIndex;
        internal LorlaRel.RTL.TDictionary<int, LorlaRel.RENNORIX.DRAROVEL_CSAbstract> FEpsgIndex;

        /// <summary>
        /// Called by the constructors that create fresh storage, to fill the list; it runs inside
        /// the base constructor, before any derived constructor body.
        /// </summary>
        public abstract void Init();

        protected internal DRAROVEL_CSAbstract fget_WKTObject(int _idx)
        {
            DRAROVEL_CSAbstract res;

            LockThread();
            try
            {
                // The position is zero-based, in insertion order.
                res = FItems[_idx];
            }
            finally
            {
                UnlockThread();
            }

            return res;
        }

        /// <summary>
        /// A WKT that is taken gets a numbered suffix. For example, "X" taken gives "X_1", or
        /// "X_2" if "X_1" is taken too.
        /// </summary>
        protected internal string uniqueWkt(
          int _epsg,
          string _wkt
        )
        {
            int index = 0;
            string wkt1,
                   wkt2 = null;
            string res; // null not allowed

            if (ByWKT(_wkt) == null)
                return _wkt;

            // When the name has no usable suffix, splitSuffix returns the whole name and 1, so "X"
            // tries "X_1" first; with a recognised suffix, counting starts at that suffix's
            // number.
            DRAROVEL_CSAbstractList.splitSuffix(_wkt, ref wkt2, ref index);
            while (true)
            {
                // Each pass tries the next number, and the loop ends only when a candidate is
                // free.
                wkt1 = wkt2 + "_" + LorlaRel.RTL.__Global.IntToStr(index);
                if (ByWKT(wkt1) == null)
                {
                    res = wkt1;
                    break;
                }
                index = index + 1;
            }

            return res;
        }

        public DRAROVEL_CSAbstractList()
        {
            FUniqueId = true;
            FUniqueWkt = true;
            FItems = new LorlaRel.RTL.TList<DRAROVEL_CSAbstract>();
            // Names match ignoring case, so "ab" and "AB" are the same key.
            FWktIndex = new TDictionary<string, DRAROVEL_CSAbstract>(
                System.StringComparer.OrdinalIgnoreCase
            );
            FEpsgIndex = new TDictionary<int, DRAROVEL_CSAbstract>();
            FOwnsItems = true;
            // Init runs after all storage exists, so it can call Add.
            this.Init();
        }

        public DRAROVEL_CSAbstractList(
          DRAROVEL_CSAbstractList _lst
        )
        {
            FUniqueId = true;
            FUniqueWkt = true;
            if (_lst == null)
            {
                FItems = new LorlaRel.RTL.TList<DRAROVEL_CSAbstract>();
                // Unlike the other constructors, this WKT index is built without the ordinal
                // ignore-case comparer.
                FWktIndex = new TDictionary<string, DRAROVEL_CSAbstract>();
                FEpsgIndex = new TDictionary<int, DRAROVEL_CSAbstract>();
                FOwnsItems = true;
                this.Init();
            }
            else
            {
                // The storage is shared, not copied, so items added, fixed or cleared through
                // either list show in both.
                FItems = _lst.FItems;
                FWktIndex = _lst.FWktIndex;
                FEpsgIndex = _lst.FEpsgIndex;
                FOwnsItems = false;
            }
        }

        /// <summary>
        /// Works like the sharing constructor but takes the uniqueness flags from the caller; with
        /// shared storage the flags still govern only this list's own Add calls.
        /// </summary>
        public DRAROVEL_CSAbstractList(
          DRAROVEL_CSAbstractList _lst,
          bool _unique_id,
          bool _unique_wkt
        )
        {
            FUniqueId = _unique_id;
            FUniqueWkt = _unique_wkt;
            if (_lst == null)
            {
                FItems = new LorlaRel.RTL.TList<DRAROVEL_CSAbstract>();
                FWktIndex = new TDictionary<string, DRAROVEL_CSAbstract>(
                    System.StringComparer.OrdinalIgnoreCase
                );
                FEpsgIndex = new TDictionary<int, DRAROVEL_CSAbstract>();
                FOwnsItems = true;
                this.Init();
            }
            else
            {
                FItems = _lst.FItems;
                FWktIndex = _lst.FWktIndex;
                FEpsgIndex = _lst.FEpsgIndex;
                FOwnsItems = false;
            }
        }

        protected internal override void doDestroy()
        {
            string wkt;

            // Only the owner frees: the items are freed first, then the item list and both
            // indexes.
            if (FOwnsItems)
            {
                if (FItems != null)
                    foreach (DRAROVEL_CSAbstract item in FItems)
                    {
                        wkt = item.WKT;
                        LorlaRel.RTL.__Global.FreeObjectNotNil(item);
                    }

                // The object holder lets FreeObject take the field by ref, and the result is
                // written back to the field.
                object objHolder = FItems;
                LorlaRel.RTL.__Global.FreeObject(ref objHolder);
                FItems = (LorlaRel.RTL.TList<DRAROVEL_CSAbstract>)objHolder;

                objHolder = FWktIndex;
                LorlaRel.RTL.__Global.FreeObject(ref objHolder);
                FWktIndex = (LorlaRel.RTL.TDictionary<string, DRAROVEL_CSAbstract>)objHolder;

                objHolder = FEpsgIndex;
                LorlaRel.RTL.__Global.FreeObject(ref objHolder);
                FEpsgIndex = (LorlaRel.RTL.TDictionary<int, DRAROVEL_CSAbstract>)objHolder;
            }
            base.doDestroy();
        }

        public virtual DRAROVEL_CSAbstract Add(
            DRAROVEL_CSAbstract _obj
        )
        {
            DRAROVEL_CSAbstract res;

            LockThread();
            try
            {
                res = _obj;

                // The code is checked before anything is indexed. Because the WKT check below also
                // throws before adding, a rejected item leaves all three collections unchanged,
                // and with FUniqueId set the later code check never throws.
                if (FUniqueId && FEpsgIndex.ContainsKey(_obj.EPSG))
                    throw new Exception("Duplicated ID");

                // With WKT uniqueness off, a second entry with the same WKT is appended, but the
                // index keeps the first, so ByWKT never returns the newcomer.
                if (FWktIndex.ContainsKey(_obj.WKT))
                {
                    if (FUniqueWkt)
                    {
                        throw new Exception("Duplicated WKT");
                    }
                }
                else
                {
                    FWktIndex.Add(_obj.WKT, _obj);
                }

                // With code uniqueness off, a repeated code likewise leaves the index on the first
                // entry.
                if (FEpsgIndex.ContainsKey(_obj.EPSG))
                {
                    if (FUniqueId)
                        throw new Exception("Duplicated ID");
                }
                else
                {
                    FEpsgIndex.Add(_obj.EPSG, _obj);
                }

                // The item is always appended last, so its position is the old Count.
                FItems.Add(_obj);
            }
            finally
            {
                UnlockThread();
            }

            return res;
        }

        /// <summary>
        ///   Lists _wkt under the code _epsg.
        /// </summary>
        public DRAROVEL_CSAbstract Add(
            int _epsg,
            string _wkt
        )
        {
            // A negative code gets the next temporary code, so the first such call, Add(-1, "A"),
            // lists "A" under 7000000.
            return Add(new DRAROVEL_CSAbstract(_epsg, _wkt));
        }

        public virtual DRAROVEL_CSAbstract Fix(
            DRAROVEL_CSAbstract _obj
        )
        {
            DRAROVEL_CSAbstract res;

            LockThread();
            try
            {
                DRAROVEL_CSAbstract val;

                res = null;
                // The stored entry keeps its identity: it takes the code and WKT of _obj, is taken
                // out of all three collections and is re-added. The WKT index then holds it under
                // the new name, and it moves to the end of the list.
                if (FEpsgIndex.TryGetValue(_obj.EPSG, out val))
                {
                    val.Assign(_obj);
                    FItems.Remove(val);
                    FEpsgIndex.Remove(val.EPSG);
                    FWktIndex.Remove(val.WKT);
                    Add(val);
                    res = val;
                }
                else
                {
                    // Fix only replaces; a code that isn't present throws.
                    throw new Exception("Non existing item");
                }
            }
            finally
            {
                UnlockThread();
            }

            return res;
        }

        public virtual void AddAlias(
            int _epsg,
            string _wkt,
            int _master
        )
        {
            DRAROVEL_CSAbstract prj;

            LockThread();
            try
            {
                // uniqueWkt renames a taken WKT first, so an alias whose name is already in use is
                // stored under a numbered one instead of throwing Duplicated WKT.
                prj = Add(new DRAROVEL_CSAbstract(_epsg, uniqueWkt(_epsg, _wkt)));

                // prj.EPSG is used rather than _epsg, so a negative _epsg links the temporary code
                // that Add assigned. A master of zero or below leaves the entry standalone.
                if (_master > 0)
                    Alias(prj.EPSG, _master);
            }
            finally
            {
                UnlockThread();
            }
        }

        public virtual void Alias(
            int _epsg,
            int _master
        )
        {
            DRAROVEL_CSAbstract prj;

            // ByEPSG follows master codes, so if _epsg is already an alias, the master field that
            // gets set belongs to the entry it resolves to. A code below 1, or one not listed,
            // gives null, and the next line throws.
            prj = ByEPSG(_epsg);
            prj.FMasterEPSG = _master;
        }

        public void Clear()
        {

            LockThread();
            try
            {
                // Items are dropped, not freed, and a list sharing this storage is emptied too.
                FItems.Clear();
                FWktIndex.Clear();
                FEpsgIndex.Clear();
            }
            finally
            {
                UnlockThread();
            }
        }

        public int Count()
        {
            int res;

            LockThread();
            try
            {
                res = FItems.Count;
            }
            finally
            {
                UnlockThread();
            }

            return res;
        }

        public virtual DRAROVEL_CSAbstract ByEPSG(
             int _epsg
        )
        {
            DRAROVEL_CSAbstract res = null;

            // Codes of 0 and below never match.
            if (_epsg < 1)
                return res;

            if (FEpsgIndex.TryGetValue(_epsg, out res))
            {
                // Recurses to the master: with 100 aliased to 200, ByEPSG(100) returns entry 200,
                // or null when 200 isn't listed.
                if (res.MasterEPSG != 0)
                    res = ByEPSG(res.MasterEPSG);
            }
            else
            {
                res = null;
            }

            return res;
        }

        public virtual DRAROVEL_CSAbstract ByWKT(
             string _wkt
        )
        {
            string wkt;
            DRAROVEL_CSAbstract res = null;

            if (LorlaRel.RTL.__Global.IsStringEmpty(_wkt))
                return res;

            // The query is canonicalized the same way the constructor stores WKT, so both sides
            // compare in one form.
            wkt = LorlaRel.RENNORIX.__Global.CanonicalWKT(_wkt);
            if (FWktIndex.TryGetValue(wkt, out res))
            {
                // As in ByEPSG, an alias resolves to its master entry.
                if (res.MasterEPSG != 0)
                    res = ByEPSG(res.MasterEPSG);
            }
            else
            {
                res = null;
            }

            return res;
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            System.Collections.IEnumerator res;

            res = new DRAROVEL_CSAbstractListEnumerator(this);

            return res;
        }

        /// <summary>
        /// IndexerName makes the indexer appear as WKTObject to callers that use named indexers,
        /// matching fget_WKTObject.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("WKTObject")]
        public DRAROVEL_CSAbstract this[int _idx]
        {
            get { return this.fget_WKTObject(_idx); }
        }

        /// <summary>
        /// Splits a trailing "_number" off a name for uniqueWkt. The scan runs backward from
        /// StringLast down to index 2 and stops at the first underscore it meets.
        /// </summary>
        internal static void splitSuffix(
          string _s,
          ref string _prefix,
          ref int _val
        )
        {
            int i;
            string num;
            char z;
            bool pref;
            bool[] set = new bool[128];

            pref = false;
            num = "";
            for (i = LorlaRel.RTL.__Global.StringLast(_s); i >= 2; i--)
            {
                z = _s[i];
                set = __Global.PrepareCharSet(
                   new string[] { "09" }
                );
                // Digits are prepended, so reading "_12" backward builds "12"; other characters
                // neither stop the scan nor join num.
                if (__Global.InCharSet(z, set))
                    num = new string(z, 1) + num;
                else if (z == '_')
                {
                    // An underscore counts as a suffix marker only when at least one digit follows
                    // it, so "X_" yields no suffix.
                    if (num?.Length > 0)
                        pref = true;
                    break;
                }
            }

            // The leading "0" makes an empty num parse as 0.
            _val = LorlaRel.RTL.__Global.StrToInt("0" + num);

            // Numbers above 20 are treated as part of the name, so "X_25" keeps "X_25" whole and
            // counting restarts at 1.
            if (_val > 20)
                pref = false;

            // i still holds the underscore's position, so the prefix is the text before it.
            if (pref)
                _prefix = LorlaRel.RTL.__Global.Copy(
                   _s,
                   0,
                   i - 0
                );
            else
            {
                // Without a suffix, the whole string is the prefix and numbering starts at 1.
                _val = 1;
                _prefix = _s;
            }
        }
    }
}
