/*
 * Decodes a query response whose fields 1 to 4 each carry a different nested result: features, a
 * count, object ids, or an extent with a count. Each field is read through its own sub-reader into
 * one of four sub-objects that the constructor creates, and the sub-reader is freed in finally
 * even if that read throws. LastField records the last field number handled here. The accessors
 * return the sub-objects themselves, and Destroy frees all four.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal {
	internal class PbfQueryResult : FeatureServiceMessage {


	#region private variables
		internal const int FEATURE_RESULT_FIELD = 1;
		internal const int COUNT_RESULT_FIELD = 2;
		internal const int IDS_RESULT_FIELD = 3;
		internal const int EXTENT_COUNT_RESULT_FIELD = 4;
		private int fLastField;
		private PbfFeatureResult fFeatureResult;
		private PbfCountResult fCountResult;
		private PbfObjectIdsResult fIdsResult;
		private PbfExtentCountResult fExtentCountResult;
	#endregion

		protected internal override bool smso(DRAROVEL_GPBReader reader, int field, int wireType) {
			var result = base.smso(reader, field, wireType);
			// Fields the base class consumes return here, before fLastField is set, so they never
			// change LastField.
			if(result) return result;
			result = true;
			switch(field) {
				case FEATURE_RESULT_FIELD:
					{
						var subReader = reader.CreateSubReader();
						try {
							fFeatureResult.Read(subReader);
						}
						finally {
							var obj = (object)(subReader);
							LorlaRel.RTL.__Global.FreeObject(ref obj); subReader = (DRAROVEL_GPBReader)(obj);
						}
						break;
					}

				case COUNT_RESULT_FIELD:
					{
						var subReader = reader.CreateSubReader();
						try {
							fCountResult.Read(subReader);
						}
						finally {
							var obj = (object)(subReader);
							LorlaRel.RTL.__Global.FreeObject(ref obj); subReader = (DRAROVEL_GPBReader)(obj);
						}
						break;
					}

				case IDS_RESULT_FIELD:
					{
						var subReader = reader.CreateSubReader();
						try {
							fIdsResult.Read(subReader);
						}
						finally {
							var obj = (object)(subReader);
							LorlaRel.RTL.__Global.FreeObject(ref obj); subReader = (DRAROVEL_GPBReader)(obj);
						}
						break;
					}

				case EXTENT_COUNT_RESULT_FIELD:
					{
						var subReader = reader.CreateSubReader();
						try {
							fExtentCountResult.Read(subReader);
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
			// Set even for unrecognised fields, so LastField reports the last field number seen, known
			// or not.
			fLastField = field;
			return result;
		}

		/// <summary>
		/// All four sub-results are built up front, so every case has a target to read into. An
		/// accessor for a field that never arrived returns the object as the constructor left it.
		/// </summary>
		public PbfQueryResult() {
			mbd.rbKt();
			fFeatureResult = new PbfFeatureResult();
			fCountResult = new PbfCountResult();
			fIdsResult = new PbfObjectIdsResult();
			fExtentCountResult = new PbfExtentCountResult();
		}

		public virtual void Destroy() {
			var obj = (object)(fFeatureResult);
			LorlaRel.RTL.__Global.FreeObject(ref obj); fFeatureResult = (PbfFeatureResult)(obj);
			obj = (object)(fCountResult);
			LorlaRel.RTL.__Global.FreeObject(ref obj); fCountResult = (PbfCountResult)(obj);
			obj = (object)(fIdsResult);
			LorlaRel.RTL.__Global.FreeObject(ref obj); fIdsResult = (PbfObjectIdsResult)(obj);
			obj = (object)(fExtentCountResult);
			LorlaRel.RTL.__Global.FreeObject(ref obj); fExtentCountResult = (PbfExtentCountResult)(obj);
		}

		/// <summary>
		/// Stays 0 until smso handles a field that the base class did not take.
		/// </summary>
		public int LastField() {
			return fLastField;
		}

		public PbfFeatureResult FeatureResult() {
			return fFeatureResult;
		}

		public PbfCountResult CountResult() {
			return fCountResult;
		}

		public PbfObjectIdsResult IdsResult() {
			return fIdsResult;
		}

		public PbfExtentCountResult ExtentCountResult() {
			return fExtentCountResult;
		}


	}
}
