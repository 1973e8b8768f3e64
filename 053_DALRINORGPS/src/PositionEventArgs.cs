/*
 * Wraps a single Coordinate for event handlers and rejects a null one at construction.
 */
using System;
using System.Diagnostics;

namespace DALRINOR.GPS {
	public class PositionEventArgs : EventArgs {
		private readonly Coordinate _Position;

		public Coordinate Position {
			[DebuggerStepThrough]
			get { return _Position; }
		}

		/// <summary>
		/// The null test uses Coordinate's overloaded ==, which is true only for a real null
		/// reference, so Coordinate.Empty is accepted.
		/// </summary>
		public PositionEventArgs(Coordinate position) {
			if (position == null) {
				throw new ArgumentNullException("position", "Parameter 'position' can not be null.");
			}

			this._Position = position;
		}
	}
}
