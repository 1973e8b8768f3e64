/*
 * Keeps an ordered, typed list of Chart3DAxisLabel objects on top of NotifiersCollection, whose
 * List holds the items and whose owner comes from the constructor. Labels can be found by position
 * or by text. They can be added ready-made, as new default labels, or built from a value and text.
 * Most members pass straight through to List.
 */
using System;
using System.Collections.Generic;

namespace C1.Win.C1Chart3D {
    [System.ComponentModel.Editor(typeof(Chart3DAxisLabelsCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public class Chart3DAxisLabelsCollection : NotifiersCollection {
        /// <summary>
        /// Passes a null owner to the base; the internal constructor supplies an owner instead.
        /// </summary>
        public Chart3DAxisLabelsCollection() : base(null) { }

        internal Chart3DAxisLabelsCollection(INotifyChanges owner) : base(owner) { }

        public Chart3DAxisLabel this[int index] {
            get {
                return (Chart3DAxisLabel)List[index];
            }
            set {
                List[index] = value;
            }
        }
        public Chart3DAxisLabel this[string text] {
            get {
                // Scans from index 0, so when several labels share a text the earliest one wins;
                // the comparison is ordinal string equality, and no match gives null.
                for (int count = Count, i = 0; i < count; i++) {
                    Chart3DAxisLabel label = this[i];
                    if (label.Text == text) {
                        return label;
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// Returns the label after it is already in the list, so the caller can set its properties
        /// in place.
        /// </summary>
        public Chart3DAxisLabel AddNewLabel() {
            Chart3DAxisLabel label = new Chart3DAxisLabel();
            List.Add(label);
            return label;
        }
        public int Add(Chart3DAxisLabel label) {
            return List.Add(label);
        }
        /// <summary>
        /// Returns the index reported by List.Add, as the other Add overload does.
        /// </summary>
        public int Add(double value, string text) {
            Chart3DAxisLabel label = new Chart3DAxisLabel();
            label.Value = value;
            label.Text = text;
            return List.Add(label);
        }
        public bool Contains(Chart3DAxisLabel lbl) {
            return List.Contains(lbl);
        }
        public void CopyTo(Chart3DAxisLabel[] array, int index) {
            List.CopyTo(array, index);
        }
        public int IndexOf(Chart3DAxisLabel lbl) {
            return List.IndexOf(lbl);
        }
        public void Insert(int index, Chart3DAxisLabel lbl) {
            List.Insert(index, lbl);
        }
        public void Remove(Chart3DAxisLabel lbl) {
            List.Remove(lbl);
        }
    }
}
