/*
 * Carries the kind of GPS event and the raw sentence text to RawGpsData handlers; unlike the other
 * event-argument types here, both values can be replaced after construction.
 */
using System;
using System.Diagnostics;

namespace DALRINOR.GPS {
	internal class GpsEventArgs : EventArgs {
		private GpsEventType _EventType;
		private string _RawSentence;
        public GpsEventArgs(GpsEventType eventType, string rawSentence) {
			_EventType = eventType;
			_RawSentence = rawSentence;
		}

		public string RawSentence {
			[DebuggerStepThrough]
			get { return _RawSentence; }
			set { if (_RawSentence != value) _RawSentence = value; }
		}

		public GpsEventType EventType {
			[DebuggerStepThrough]
			get { return _EventType; }
			set { if (_EventType != value) _EventType = value; }
		}
	}
}
