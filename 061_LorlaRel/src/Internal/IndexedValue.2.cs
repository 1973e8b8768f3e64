/*
 * Holds an index, a count and a value, and Clone copies all three into a new instance.
 */
namespace Internal {
    #region IndexedValue
        internal class IndexedValue {
            /// <summary>
            /// Every field is a value type, so the copy shares nothing with its source.
            /// </summary>
            public IndexedValue Clone() {
                IndexedValue result = new IndexedValue();
                result.Index = this.Index;
                result.Count = this.Count;
                result.Value = this.Value;
                return result;
            }
            public int Index;
            public int Count;
            public double Value;
        }
    #endregion
}
