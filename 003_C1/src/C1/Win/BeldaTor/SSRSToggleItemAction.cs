using System.ComponentModel;

namespace C1.Win.BeldaTor
{
    public class SSRSToggleItemAction : BeldaTorAction
    {
        string _toggleID = null;

        internal SSRSToggleItemAction()
        {
        }
        /// <summary>
        /// Creates a instance of the <see cref="SSRSToggleItemAction"/> class.
        /// </summary>
        public SSRSToggleItemAction(string toggleID)
        {
            _toggleID = toggleID;
        }
        /// <summary>
        /// Optional. Gets the C1PropsTable associated with the command.
        /// </summary>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override C1.Win.BeldaTor.Serialization.IC1PropsTable GetPropsTable()
        {
            return _propsTable;
        }

        /// <summary>
        /// One static table is shared by all instances, since it holds only the read and write
        /// delegates.
        /// </summary>
        private static readonly ToggleItemPropsTable _propsTable = new ToggleItemPropsTable();

        private class ToggleItemPropsTable : PropsTable<SSRSToggleItemAction>
        {
            private const string Name_ID = "TID";
            public ToggleItemPropsTable()
            {
                // An empty ID is not written, so on load it stays null. An empty ID therefore
                // comes back as null.
                RegisterProp(Name_ID, (w, o) => w.WriteIfNotNullOrEmpty(Name_ID, o._toggleID), (r, o) => o._toggleID = r.ReadString());
            }
        }

        public override bool Equals(object obj)
        {
            SSRSToggleItemAction a = obj as SSRSToggleItemAction;
            if (a == null)
                return false;

            // Comparison goes by toggle ID alone, and two actions with null IDs are equal.
            return _toggleID == a._toggleID;
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // A null ID hashes to 0, which keeps the hash consistent with Equals.
            if (_toggleID != null)
                return _toggleID.GetHashCode();
            return 0;
        }

        /// <summary>
        /// Gets the identifier of the item to toggle.
        /// </summary>
        public string ToggleID { get { return _toggleID; } }
    }
}
