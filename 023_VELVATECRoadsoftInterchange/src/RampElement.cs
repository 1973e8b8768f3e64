/*
 * Wraps one ramp row of an interchange as a segment element. The constructor reads RampID and
 * RampTerminalMP from the row, and the InitializeDetails override builds and registers a
 * RampElementDetails that the Details property returns.
 */
using System;
using System.Data;
using System.Diagnostics;

namespace VELVATEC.Roadsoft.Interchange
{
    public sealed class RampElement : SegmentElement
    {
        private string _RampID;
        private decimal _RampTerminalMP;
        private RampElementDetails _Details;

        public RampElement(System.Data.SqlClient.SqlConnection connection, Interchange interchange, DataRow row)
            : base(connection, interchange, row)
        {
            if (row == null)
                throw new ArgumentNullException("row", "Parameter 'row' can not be null.");

            if (interchange == null)
                throw new ArgumentNullException("interchange", "Parameter 'interchange' can not be null.");

            // These direct casts throw InvalidCastException if either column holds DBNull or a
            // value of another type.
            _RampID = (string)row["RampID"];
            _RampTerminalMP = (decimal)row["RampTerminalMP"];
        }

        /// <summary>
        /// Returns null until InitializeDetails has assigned the field.
        /// </summary>
        public override ElementDetailsBase Details
        {
            [DebuggerStepThrough]
            get { return _Details; }
        }

        public string RampID
        {
            [DebuggerStepThrough]
            get { return _RampID; }
        }

        public decimal RampTerminalMP
        {
            [DebuggerStepThrough]
            get { return _RampTerminalMP; }
        }

        protected override void InitializeDetails(DataRow row)
        {
            _Details = new RampElementDetails(row);

            // The details are registered with the base class right after they are built from the
            // row.
            RegisterDetails(_Details);
        }
    }
}
