using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;

namespace VELVATEC.Roadsoft.Interchange {

    /// <summary>
    /// Represents an Element that participates in an <see cref="Interchange"/>.
    /// <para>This is an abstract class meant to be overridden in descendant classes.</para>
    /// </summary>
    /// <remarks>
    /// In order to use the IEditableObject/IRevertibleChangeTracking/IChangeTracking interface functionality on the 
    /// ElementBase, one must call <seealso cref="RegisterDetails"/> from within the descendant class's <seealso cref="ElementBase.InitializeDetails"/> method to 
    /// hook up the child <see cref="ElementDetailsBase"/>.
    /// <para>
    /// An element's Details class may implement INotifyPropertyChanged to automatically hook up change tracking from within the 
    /// <see cref="ElementBase"/>, otherwise the <seealso cref="Save"/> method will need to be used to save the changes.
    /// </para>
    /// <para>It's important to note that when an element fires off a PropertyChanged event, that the Element is always the sender (not necessarily the child Details class).</para>
    /// <para>Could also be useful to override the ToString() function to indicate an element in a human-readable format.</para>
    /// </remarks>
    public abstract class ElementBase : IEditableObject, IRevertibleChangeTracking, INotifyPropertyChanged, IComparable, IComparable<ElementBase> {

        //fields
        private Interchange _Interchange;
        /// <summary>
        /// The type is read once from the row and has no setter, so it can differ from
        /// Details.ElementType after that property is edited.
        /// </summary>
        private ElementTypeLookupValue _Type;
        protected List<int> _UIDs;

        //fields after BeginEdit call
        private bool _InEdit;
        /// <summary>
        /// This holds the snapshot taken in BeginEdit. It is non-null only while _InEdit is true,
        /// and CancelEdit and IsChanged compare against it.
        /// </summary>
        private ElementDetailsBase _DetailsClone; // used in Begin/End/Cancel Edit states

        //abstract members
        /// <summary>
        /// Gets or sets the beginning milepoint for the element.
        /// </summary>
        public abstract decimal BMP { get; set; }

        /// <summary>
        /// Gets or sets the number of the control section that the element starts on.
        /// </summary>
        public abstract int ControlSection { get; set; }

        /// <summary>
        /// The beginning milepoint of the element within the current control section (the element may span multiple control sections).
        /// </summary>
        public abstract decimal CSBMP { get; set; }

        /// <summary>
        /// Gets or sets the end milepoint of the element within the current control section (the element may span multiple control sections).
        /// </summary>
        public abstract decimal CSEMP { get; set; }

        /// <summary>
        /// Gets the details class associated with the current <see cref="ElementBase"/>.
        /// <para>It should never return null, and should be a child or derived class of <see cref="ElementDetailsBase"/>.</para>
        /// </summary>
        public abstract ElementDetailsBase Details { get; }

        /// <summary>
        /// Gets or sets the end milepoint of the element.
        /// </summary>
        public abstract decimal EMP { get; set; }

        /// <summary>
        /// Gets or sets the primary route designation (aka PR Number) that the element lies on.
        /// </summary>
        public abstract int PR { get; set; }

        /// <summary>
        /// Finish up the initialization process for the ElementBase by assigning the ElementDetails class that's returned to 
        /// the <see cref="Details"/> field, and register it using any class-specific storage methodology.
        /// </summary>
        /// <param name="row"></param>
        protected abstract void InitializeDetails(DataRow row);

        //events
        public event EventHandler Saved;

        protected virtual void OnSaved() {
            var temp = Saved;
            if (temp != null)
                temp(this, EventArgs.Empty);
        }

        /// <summary>
        /// Initializes a new instance of the ElementBase class.
        /// </summary>
        /// <param name="interchange"></param>
        /// <param name="row"></param>
        public ElementBase(Interchange interchange, DataRow row) {

            // The row is checked before use, because both the type lookup and InitializeDetails
            // read from it.
            if (row == null)
                throw new ArgumentNullException("row", "Parameter 'row' can not be null.");
            if (interchange == null)
                throw new ArgumentNullException("interchange", "Parameter 'interchange' can not be null.");

            _Interchange = interchange;
            // InitializeDetails is a virtual call made from the base constructor, so it runs
            // before the derived constructor body and before derived fields set there.
            _Type = Utils.ValidateLookupValue<ElementTypeLookupValue>(row, "ElementType", Lookups.ElementTypeLookup);

            //assign the Details property
            InitializeDetails(row);
        }

        /// <summary>
        /// Details changes made outside edit mode raise nothing, and even in edit mode only
        /// "IsChanged" is raised, with the element as the sender.
        /// </summary>
        private void elementDetails_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            if (_InEdit) {
                OnPropertyChanged("IsChanged");
            }
        }

        #region Properties

        /// <summary>
        /// Gets the element description (from the <see cref="Details"/> class).
        /// </summary>
        [ReadOnly(true)]
        public string Description {
            get { return Details.Description; }
        }

        /// <summary>
        /// Gets the interchange that owns the current <see cref="ElementBase"/>.
        /// </summary>
        public Interchange Interchange {
            get { return _Interchange; }
        }

        /// <summary>
        /// Gets the <see cref="ElementTypeLookupValue"/> for the <see cref="ElementBase"/>.
        /// </summary>
        [Category("Element")]
        [DisplayName("Element Type")]
        [ReadOnly(true)]
        public ElementTypeLookupValue Type {
            get { return _Type; }
        }

        /// <summary>
        /// The UIDs belonging to the current element.
        /// </summary>
        public List<int> UIDs {
            get { return _UIDs; }
            set {
                // The list is only replaced, never copied, so callers share the same List
                // instance.
                if (_UIDs != value)
                    _UIDs = value;
            }
        }

        #endregion

        /// <summary>
        /// Without this subscription, changes to the details never raise IsChanged on the element
        /// during an edit.
        /// </summary>
        protected void RegisterDetails(ElementDetailsBase elementDetails) {

            if (elementDetails == null)
                throw new ArgumentNullException("elementDetails", "Parameter 'elementDetails' can not be null.");

            // fire off property changed events in InEdit mode whenever the details of the element change
            elementDetails.PropertyChanged += elementDetails_PropertyChanged;
        }

        /// <summary>
        /// Saves the element changes in whichever way is supported by that element type, and exits edit mode.
        /// </summary>
        protected void Save() {
            // Saving is delegated to the details class, and Saved fires only if Details.Save
            // returns without throwing.
            Details.Save(this);

            OnSaved();
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// The <see cref="PropertyChanged"/> event can indicate all properties on the object have changed 
        /// by using either <see langword="null"/> or <seealso cref="String.Empty"/> as the <see cref="PropertyChangedEventArgs.PropertyName"/>.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Fires off a PropertyChanged event if there's an event handler.
        /// </summary>
        /// <param name="propertyName">
        /// Name of the property that changed. Use null for when the entire object changes.
        /// </param>
        protected virtual void OnPropertyChanged(string propertyName) {

            var ev = PropertyChanged;
            if (ev != null) {
                ev(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region IEditableObject implementation

        /// <summary>
        /// Is the element in edit mode?
        /// </summary>
        public bool InEdit {
            get { return _InEdit; }
        }

        /// <summary>
        /// Initializes an edit of an object's properties.
        /// <para>If <see cref="InEdit"/> is true as a result of calling this method, then you need to call either <seealso cref="AcceptChanges"/> or the <seealso cref="RejectChanges"/> methods to commit/finalize your work.</para>
        /// </summary>
        /// <remarks>
        /// See remarks from <see cref="ElementBase"/>.
        /// </remarks>
        public void BeginEdit() {
            // Repeated BeginEdit calls are ignored, so the snapshot always reflects the state at
            // the first call of an edit session.
            Trace.WriteLine("BeginEdit (Currently InEdit:" + _InEdit.ToString() + ") " + ToString(true), typeof(ElementBase).Name);
            if (_InEdit)
                return;

            _InEdit = true;
            // The snapshot is shallow (MemberwiseClone), so reference-type details fields share
            // objects with the live details.
            _DetailsClone = Details.Clone() as ElementDetailsBase;
        }

        /// <summary>
        /// Rejects all the changes made to the current <see cref="ElementBase"/> since the last time the element entered editing mode.
        /// </summary>
        public void CancelEdit() {
            Trace.WriteLine("CancelEdit (Currently InEdit:" + _InEdit.ToString() + ") " + ToString(true), typeof(ElementBase).Name);
            if (!_InEdit)
                return;

            // The flag is cleared before properties are restored, so the details' PropertyChanged
            // events fired during the restore do not raise IsChanged.
            _InEdit = false;

            // Restore all properties to previous values
            foreach (var property in Details.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                                  .Where(property => property.CanWrite).ToArray()) {

                var originalValue = property.GetValue(_DetailsClone, null);
                property.SetValue(Details, originalValue, null);
            }

            OnPropertyChanged("IsChanged");
        }

        /// <summary>
        /// Pushes changes since the last BeginEdit or EndEdit call into the element.
        /// </summary>
        public void EndEdit() {
            Trace.WriteLine("EndEdit (Currently InEdit:" + _InEdit.ToString() + ") " + ToString(true), typeof(ElementBase).Name);
            if (!_InEdit)
                return;

            // Save is called only when a field differs, and _InEdit is still true here because
            // IsChanged returns false outside edit mode.
            if (IsChanged) {
                Trace.WriteLine("EndEdit : Changed, calling Save()", typeof(ElementBase).Name);
                Save();
            }

            // If Save throws, the element stays in edit mode and keeps its snapshot, so a later
            // CancelEdit can still revert.
            _InEdit = false;
            _DetailsClone = null;

            OnPropertyChanged("IsChanged");
        }

        /// <summary>
        /// Reject changes made to the object since the last commit.
        /// </summary>
        public void RejectChanges() {
            Trace.WriteLine("RejectChanges (Currently InEdit:" + _InEdit.ToString() + ") " + ToString(true), typeof(ElementBase).Name);
            // Since CancelEdit does nothing outside edit mode, this rejects nothing unless
            // BeginEdit was called.
            CancelEdit();
        }

        /// <summary>
        /// Accept the changes since the last call to either <seealso cref="BeginEdit"/> or <see cref="AcceptChanges"/>.
        /// </summary>
        public void AcceptChanges() {
            Trace.WriteLine("AcceptChanges (Currently InEdit:" + _InEdit.ToString() + ") " + ToString(true), typeof(ElementBase).Name);
            // This commits only when in edit mode; outside edit mode nothing is saved.
            EndEdit();
        }

        /// <summary>
        /// Gets if the current element has changed since the last time <see cref="BeginEdit"/> was called.
        /// </summary>
        public bool IsChanged {
            get {
                Trace.WriteLine("IsChanged (Currently InEdit:" + _InEdit.ToString() + ") " + ToString(true), typeof(ElementBase).Name);
                var res = false;

                // Outside edit mode there is no snapshot to compare against, so the result is
                // always false.
                if (_InEdit) {

                    // Delegate-typed fields, such as the PropertyChanged backing field, are
                    // skipped so that subscribing or unsubscribing handlers does not count as a
                    // change.
                    var exclusions = typeof(Delegate);

                    var types = Details.GetType();
                    List<FieldInfo> list = new List<FieldInfo>();

                    // The loop walks up the type hierarchy, because GetFields does not return
                    // private fields declared in base types.
                    while (types != null) {
                        foreach (FieldInfo @field in types.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic)) {
                            if (exclusions.IsAssignableFrom(@field.FieldType))
                                continue;

                            list.Add(@field);
                        }

                        types = types.BaseType;
                    }

                    // Debug output
                    StringBuilder debugOut = new StringBuilder();
                    debugOut.AppendLine(string.Empty);
                    debugOut.AppendLine("\tField\tCurrent\tOriginal");
                    foreach (var @field in list) {
                        object orig = @field.GetValue(_DetailsClone);
                        object curr = @field.GetValue(Details);
                        debugOut.AppendLine("\t " + @field.Name + "\t" + Convert.ToString(curr) + "\t" + Convert.ToString(orig));

                        // A field counts as changed when it differs from the snapshot, including
                        // a change from or to null; comparison uses the static object.Equals
                        // method.
                        if (!object.Equals(orig, curr)) {
                            res = true;
                            // The loop stops at the first difference, so the debug table lists
                            // fields only up to the changed one.
                            break;
                        }
                    }

                    debugOut.AppendLine("\t * IsChanged: " + res.ToString());
                    Trace.WriteLine(debugOut.ToString(), typeof(ElementBase).Name);
                }//end InEdit

                return res;
            }
        }

        #endregion

        #region IComparable/IComparable<T>, and Equality methods

        /// <summary>
        /// Determines whether the current object precedes, follows, or occurs in the same position in the sort order as the specified object.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns>
        /// Less than zero if the current object precedes the obj. 
        /// Zero if this instance has the same position in the sort order as obj.
        /// Greater than zero if the current object follows obj.
        /// </returns>
        public int CompareTo(object obj) {
            // A null obj fails the type test, and then obj.GetType() throws a
            // NullReferenceException instead of the intended ArgumentException.
            if (!(obj is ElementBase))
                throw new ArgumentException("Argument 'obj' is not of type 'ElementBase'. It's a '" + obj.GetType().Name + "'.");

            return this.CompareTo(obj as ElementBase);
        }

        /// <summary>
        /// Determines whether the current object precedes, follows, or occurs in the same position in the sort order as the specified object.
        /// </summary>
        /// <remarks>
        /// Sort order is defined by Element Type (lower value is prefered) and then PR value.
        /// <para>If there are still ties, then order is determined by element length.</para>
        /// </remarks>
        /// <param name="other"></param>
        /// <returns>
        /// Less than zero if the current object precedes the obj. 
        /// Zero if this instance has the same position in the sort order as obj.
        /// Greater than zero if the current object follows obj.
        /// </returns>
        public int CompareTo(ElementBase other) {
            if (other == null)
                throw new ArgumentNullException("other", "Parameter 'other' can not be null.");

            // The comparison goes by type ID, then PR, then length (EMP − BMP). For example, two
            // elements of the same type on PR 10 spanning 1.0–1.5 and 2.0–2.8 compare as 0.5
            // against 0.8, so the first one sorts first.
            int ret = this.Type.ID.CompareTo(other.Type.ID);
            if (ret == 0) {
                ret = this.PR.CompareTo(other.PR);

                // Still tied? compare on length then
                if (ret == 0) {
                    var thisQ = (this.EMP - this.BMP);
                    var otherQ = (other.EMP - other.BMP);
                    ret = thisQ.CompareTo(otherQ);
                }
            }
            return ret;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj) {
            return (this.Equals(obj as ElementBase));
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(ElementBase other) {

            if (other == null)
                return false;

            // This is reference equality through object.Equals, so two elements loaded from the
            // same row are not equal.
            return (base.Equals(other));
        }

        /// <summary>
        /// ReferenceEquals is used for the null test, because comparing lhs == null here would call
        /// this operator again and recurse forever.
        /// </summary>
        public static bool operator ==(ElementBase lhs, ElementBase rhs) {
            // Be careful when doing == comparisons that itself doesn't go into a infinite recursion loop by trying to compare itself. Translate to the equality method instead.

            if (Object.ReferenceEquals(lhs, null)) {
                return Object.ReferenceEquals(rhs, null);
            }

            return lhs.Equals(rhs);
        }

        public static bool operator !=(ElementBase lhs, ElementBase rhs) {
            return !(lhs == rhs);
        }

        public override int GetHashCode() {
            // This stays consistent with Equals: both rely on object identity.
            return base.GetHashCode();
        }

        #endregion

        #region ToString

        /// <summary>
        /// Creates a human-readable description of the element.
        /// </summary>
        /// <returns></returns>
        public override string ToString() {
            return ToString(false);
        }

        /// <summary>
        /// Creates a human-readable description of the element.
        /// </summary>
        /// <param name="includeICN">If true, includes the parent interchange ICN in the human-readable string.</param>
        /// <returns></returns>
        public string ToString(bool includeICN) {

            // An empty description, or the literal text "null" in any case, is left out; otherwise
            // the trimmed description appears in parentheses.
            string userDesc = string.IsNullOrEmpty(Description) || (Description.Equals("null", StringComparison.OrdinalIgnoreCase)) ? ("") : ("(" + Description.Trim() + ")");
            string res = string.Empty;

            // No separator is added between the interchange text and the element text.
            if (includeICN)
                res += Interchange.ToString();

            res += string.Format("{0} : PR {1} from {2} to {3} {4}", new object[] { Type.Description, PR, BMP, EMP, userDesc });

            return res;
        }

        #endregion
    }
}
