using DALRINOR.Common.DB.PCL;
using DALRINOR.SmartPropertyGrid;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;

namespace VELVATEC.Roadsoft.Interchange {

    /// <summary>
    /// Represents the element details class for an interchange element.
    /// </summary>
    public abstract class ElementDetailsBase : DetailsBase {
        //fields
        private string _Description;
        /// <summary>
        /// This is set from the row separately from ElementBase's type, and it is the editable copy
        /// of the type.
        /// </summary>
        private ElementTypeLookupValue _ElementType;
        private int _FWSegsRepresented;

        /// <summary>
        /// Saves the member Element's details into the database.
        /// </summary>
        /// <param name="element">The Element whose details we want to save data for.</param>
        public abstract void Save(ElementBase element);

        public ElementDetailsBase(DataRow row) : base() {
            
            if(row == null) throw new ArgumentNullException("row", "Parameter 'row' can not be null.");

            _Description = row["ElementDescription"].ToString();
            _ElementType = Utils.ValidateLookupValue<ElementTypeLookupValue>(row, "ElementType", Lookups.ElementTypeLookup);
            // A direct cast is used, so a DBNull value or a non-int column type throws
            // InvalidCastException.
            _FWSegsRepresented = (int)row["NumberOfFWSegments"];
        }

        /// <summary>
        /// Gets/Sets the user-provided description of the element.
        /// </summary>
        [Category("Element")]
        [DisplayName("Element Description")]
        [Editor(typeof(TextBoxEditor), typeof(UITypeEditor))]
        public string Description {
            get {
                return _Description;
            }
            set {
                if (_Description != value) {
                    _Description = value;
                    OnPropertyChanged("Description");
                }
            }
        }

        /// <summary>
        /// Gets/Sets the user-provided element type of the element.
        /// </summary>
        [Category("Element")]
        [DisplayName("Element Type")]
        [Editor(typeof(ElementTypeLookupListBoxEditor), typeof(UITypeEditor))]
        public ElementTypeLookupValue ElementType {
            get {
                return _ElementType;
            }
            set {
                // Both sides are cast to LookupValue so that comparison uses LookupValue's
                // equality operator rather than reference equality on the derived type.
                if ((LookupValue)_ElementType != (LookupValue)value) {
                    _ElementType = value;
                    OnPropertyChanged("ElementType");
                }
            }
        }

        /// <summary>
        /// Gets the number of framework segments that are represented by a single <see cref="ElementBase"/>.
        /// </summary>
        protected int FWSegsRepresented {
            get {
                return _FWSegsRepresented;
            }
        }

        /// <summary>
        /// Ensures the returned <see cref="DataTable"/> validates that we saved the number of expected rows.
        /// </summary>
        /// <exception cref="UnexpectedElementDataSavedException"></exception>
        /// <param name="element"></param>
        /// <param name="table"></param>
        protected void ValidateSavedData(ElementBase element, DataTable table) {
            // The number of returned rows must equal the number of framework segments read at load
            // time; any mismatch throws, even when the update itself succeeded.
            if (table.Rows.Count != _FWSegsRepresented)
                throw new UnexpectedElementDataSavedException(string.Format("Updating the element ({0}) on Interchange #{1} appears to have succeeded, except the number of framework segments updated wasn't consistent with what we were expecting.{2}{2}{3} segment updates were expected, but {4} were actually updated.", new object[] { element.ToString().Trim(), element.Interchange.ICN, Environment.NewLine, FWSegsRepresented, table.Rows.Count}), element);
        }
    }
}
