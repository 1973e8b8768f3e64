using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal {
	/// <summary>
	/// Group message that holds one of four nested messages and records which field was read last.
	/// </summary>
	internal class PbfQueryResult : FeatureServiceMessage {


	#region private variables
		internal const int cWcT = 1;
		internal const int eWc9 = 2;
		internal const int qWcM = 3;
		internal const int UWcs = 4;
		private int fLastField;
		private PbfFeatureResult fMessage1;
		private PbfCountResult fMessage2;
		private Gio fMessage3;
		private PbfExtentCountResult fMessage4;
	#endregion

		/// <summary>
		/// Each nested message gets its own sub-reader, freed in a finally block so a failed read
		/// does not leak it.
		/// </summary>
		protected internal override bool smso(DRAROVEL_GPBReader reader, int field, int wireType) {
			var result = base.smso(reader, field, wireType);
			if(result) return result;
			result = true;
			switch(field) {
				case cWcT:
					{
						var subReader = reader.CreateSubReader();
						try {
							fMessage1.Read(subReader);
						}
						finally {
							var obj = (object)(subReader);
							LorlaRel.RTL.__Global.FreeObject(ref obj); subReader = (DRAROVEL_GPBReader)(obj);
						}
						break;
					}

				case eWc9:
					{
						var subReader = reader.CreateSubReader();
						try {
							fMessage2.Read(subReader);
						}
						finally {
							var obj = (object)(subReader);
							LorlaRel.RTL.__Global.FreeObject(ref obj); subReader = (DRAROVEL_GPBReader)(obj);
						}
						break;
					}

				case qWcM:
					{
						var subReader = reader.CreateSubReader();
						try {
							fMessage3.Read(subReader);
						}
						finally {
							var obj = (object)(subReader);
							LorlaRel.RTL.__Global.FreeObject(ref obj); subReader = (DRAROVEL_GPBReader)(obj);
						}
						break;
					}

				case UWcs:
					{
						var subReader = reader.CreateSubReader();
						try {
							fMessage4.Read(subReader);
						}
						finally {
							var obj = (object)(subReader);
							LorlaRel.RTL.__Global.FreeObject(ref obj); subReader = (DRAROVEL_GPBReader)(obj);
						}
						break;
					}

				default:
					result = false;
					break;
			}
			// Set even for unrecognised fields, so mWcb reports the last field number seen, known
			// or not.
			fLastField = field;
			return result;
		}

		/// <summary>
		/// All four nested messages are created up front so any field can be read into them without
		/// a null check.
		/// </summary>
		public PbfQueryResult() {
			mbd.rbKt();
			fMessage1 = new PbfFeatureResult();
			fMessage2 = new PbfCountResult();
			fMessage3 = new Gio();
			fMessage4 = new PbfExtentCountResult();
		}

		public virtual void Destroy() {
			var obj = (object)(fMessage1);
			LorlaRel.RTL.__Global.FreeObject(ref obj); fMessage1 = (PbfFeatureResult)(obj);
			obj = (object)(fMessage2);
			LorlaRel.RTL.__Global.FreeObject(ref obj); fMessage2 = (PbfCountResult)(obj);
			obj = (object)(fMessage3);
			LorlaRel.RTL.__Global.FreeObject(ref obj); fMessage3 = (Gio)(obj);
			obj = (object)(fMessage4);
			LorlaRel.RTL.__Global.FreeObject(ref obj); fMessage4 = (PbfExtentCountResult)(obj);
		}

		public int mWcb() {
			return fLastField;
		}

		public PbfFeatureResult eWcQ() {
			return fMessage1;
		}

		public PbfCountResult YWcX() {
			return fMessage2;
		}

		public Gio hWcK() {
			return fMessage3;
		}

		public PbfExtentCountResult tWc6() {
			return fMessage4;
		}


	}
}
