using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;

namespace VELVATEC.Roadsoft.Interchange {

    /// <summary>
    /// Abstract class that represents the associated details of a <seealso cref="ElementBase"/> class.
    /// <para>The <seealso cref="ICloneable.Clone"/> function can be used to create a shallow clone of the current object.</para>
    /// </summary>
    public abstract class DetailsBase : INotifyPropertyChanged, ICloneable {

        /// <summary>
        /// Writes modified row data to the application's trace log.
        /// </summary>
        /// <param name="table"></param>
        protected void OutputModifiedRows(DataTable table) {

            // Builds a comma-separated dump of every column caption and every row value for the
            // trace log; nothing is written back to the table.
            System.Text.StringBuilder csv = new System.Text.StringBuilder();
            csv.AppendLine("Segment Data Modified:");
            csv.AppendLine("-------------------------------------");

            // Output Column Captions
            foreach (DataColumn column in table.Columns) {
                // Each caption is followed by a comma, so every line ends with a trailing comma,
                // and captions that contain commas are not quoted.
                csv.Append(column.Caption + ",");
            }
            csv.Append(Environment.NewLine);

            // Output Row Data
            foreach (DataRow row in table.Rows) {
                foreach (object item in row.ItemArray) {
                    // Calling ToString on a DBNull value gives an empty string, so null cells
                    // appear as empty fields between commas.
                    csv.Append(item.ToString() + ",");
                }
                csv.Append(Environment.NewLine);
            }

            csv.AppendLine("-------------------------------------");

            // The category is the runtime type name, so trace entries name the concrete details
            // class rather than DetailsBase.
            Trace.WriteLine(csv.ToString(), this.GetType().Name);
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
            // The handler is copied to a local first, so a subscriber that unsubscribes between
            // the null check and the call cannot cause a null invocation.
            var temp = PropertyChanged;
            if (temp != null) {
                temp(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns></returns>
        public object Clone() {
            // MemberwiseClone is shallow: reference-type fields in the clone share their objects
            // with the original.
            return MemberwiseClone();
        }

        #endregion
    }
}
